using System;
using System.Data.Common;
using System.Runtime.InteropServices;

namespace IBM.Data
{
  /// <summary>
  /// One entry of a native data descriptor: the fixed record (DD* fields, filled by the data
  /// descriptor's reader) and the extension data (names, key, mode and generation fields). Fields
  /// rather than properties, because readers take their address. Type codes are the DDTypes codes
  /// that both providers share; the low bit of a code marks a nullable value.
  /// </summary>
  internal sealed class DDEntry
  {
    internal int DDExtent;
    internal uint DDlen;
    internal UInt16 DDtype;
    internal UInt16 DDcodepage;
    internal UInt16 DDExtDtaLenSize;
    internal UInt16 DDstringUnitBits;
    internal uint DDflags;

    internal int ExtOffset = -1;
    internal string Name;
    internal string Label;
    internal string Comment;
    internal UInt16 UserDefinedTypeCode;
    internal string TypeName;
    internal string TypeSchema;
    internal string TypeModule;
    internal string TypeCatalog;
    internal UInt16 GeneratedColumn;
    internal bool KeyMember;
    internal UInt16 ParameterMode;
    internal bool Updatable;
    internal bool Unnamed;
    internal byte OptLock;
    internal string BaseColumnName;
    internal string ColumnTableCorrelationName;
    internal string BaseTableOrProcName;
    internal string Schema;
    internal string Module;
    internal string Catalog;
    internal UInt32 ParmOrdinalPos;

    // GeneratedColumn values of the extension data.
    private const UInt16 GeneratedExpression = 1;
    private const UInt16 GeneratedIdentity = 2;
    private const UInt16 GeneratedIdentityDefault = 4;

    /// <summary>
    /// Entries are made per descriptor of a connection; the entry itself keeps nothing of it.
    /// </summary>
    internal DDEntry(DbConnection connection)
    {
    }

    internal DDEntry ShallowCopy()
    {
      return (DDEntry)MemberwiseClone();
    }

    // The type code without its nullable bit.
    private int BaseType
    {
      get { return DDtype & ~1; }
    }

    /// <summary>LOB data (102 to 108) or a LOB locator (48 to 52).</summary>
    internal bool IsLob
    {
      get { return (BaseType >= 102 && BaseType <= 108) || (BaseType >= 48 && BaseType <= 52); }
    }

    /// <summary>XML with internal (112) or external (114) encoding, or binary XML (130).</summary>
    internal bool IsXml
    {
      get { return BaseType == 112 || BaseType == 114 || BaseType == 130; }
    }

    /// <summary>A column whose length counts 32-bit code units carries a length prefix.</summary>
    internal bool IsCodeUnits32Column
    {
      get { return DDstringUnitBits == 32; }
    }

    internal bool IsExpressionColumn
    {
      get { return GeneratedColumn == GeneratedExpression; }
    }

    internal bool IsIdentityColumn
    {
      get { return GeneratedColumn == GeneratedIdentity || GeneratedColumn == GeneratedIdentityDefault; }
    }

    /// <summary>
    /// A value that a .NET type holds only in part: a decimal float (116), or a timestamp (60;
    /// with time zone 132) with more than the 7 fraction digits of a DateTime. The digit count
    /// follows the length rule of the data buffer: DDlen - 20, and DDlen - 148 with a zone.
    /// </summary>
    internal bool IsHighPrecisionType
    {
      get
      {
        switch (BaseType)
        {
          case 116: return true;
          case 60: return (long)DDlen - 20 > 7;
          case 132: return DDlen != 147 && (long)DDlen - 148 > 7;
          default: return false;
        }
      }
    }
  }

  /// <summary>
  /// Header of a descriptor's extension block. An array of Int32 offsets, one per entry, starts
  /// at its last field; each offset points into the data area (-1: the entry has no extension).
  /// A class, so that a descriptor without extensions holds null.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
  internal sealed class DDExtHeader
  {
    internal IntPtr pDataArea;
    internal UInt32 keyType;
    internal Int32 firstExtOffset;
  }
}
