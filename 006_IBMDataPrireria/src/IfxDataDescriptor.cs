/*
 * Turns a native descriptor block, reached through a pointer, into managed per-column entries, and
 * maps the block's numeric type codes to driver types. The constructor copies the fixed header and
 * allocates one DDEntry per value. FillDDInfo then walks the 16-byte entry records in order. When
 * the header points at an extension area, it also follows a per-entry offset table into
 * variable-length records whose fields are present or absent by bit mask. The static helpers index
 * g_DDTypeInfo by half the type code, and the code's low bit marks nullability.
 * CreateInsertedRowsDD and UpdateInsertedRowsDD overlay a second set of flowed descriptions onto
 * the entries, on a copy or in place.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Security;

namespace IBM.Data.Prireria
{
  [SuppressUnmanagedCodeSecurity]
  [SecuritySafeCritical]
  internal sealed partial class IfxDataDescriptor
  {
    #region Constructors

    #region ctor

    /// <summary>
    /// Every entry object is built before FillDDInfo runs, because the readers only fill fields of
    /// existing DDEntry instances; reading first would hit null array elements. The header is
    /// copied once by Marshal.PtrToStructure, so m_header does not follow later changes to the
    /// native block.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe IfxDataDescriptor(IntPtr pSqldd, IfxConnection Connection = null)
    {
      // Entry and exit are traced with the same function number 0xde, which NMP_FNC_ID packs into
      // one id; keep the pair matched if the constructor gains another exit path.
      pdFncEntry(0xde);
      conn = Connection;

      // read the header
      m_header = (DDHeader)Marshal.PtrToStructure(pSqldd, typeof(DDHeader));

      // create the entries
      m_rgEntries = new DDEntry[m_header.numVals];
      for (int i = 0; i < m_header.numVals; i++)
      {
        // Each entry receives the connection, which is null when the caller passed none.
        m_rgEntries[i] = new DDEntry(conn);
      }

      // read out the data
      FillDDInfo(pSqldd);
      pdFncExit(0xde);
    }

    #endregion ctor

    #endregion Constructors

    #region Public properties

    #region HasKeys

    /// <summary>
    /// True only when an extension header was read and its key type is nonzero; a descriptor
    /// without extensions always reports no keys.
    /// </summary>
    internal bool HasKeys
    {
      get
      {
        return (KeyType != 0);
      }
    }

    #endregion HasKeys

    #region NumKeys

    #endregion NumKeys

    #region KeyType

    /// <summary>
    /// m_extHeader is assigned only in FillDDInfo, and only when the native header carries an
    /// extension pointer; otherwise this stays 0.
    /// </summary>
    internal uint KeyType
    {
      get
      {
        if (null != m_extHeader)
          return m_extHeader.keyType;
        else
        {
          // no extensions, so return 0 (no keys)
          return 0;
        }
      }
    }

    #endregion KeyType

    #endregion Public properties

    #region Internal properties

    #region this[i]

    /// <summary>
    /// Returns the stored entry object itself, so changes made through it change this descriptor;
    /// an index outside 0..numVals-1 throws from the array.
    /// </summary>
    internal DDEntry this[int i]
    {
      get
      {
        return m_rgEntries[i];
      }
    }

    #endregion this[i]

    #region numVals

    /// <summary>
    /// Reads the count from the copied header and casts it to int; it equals the length of
    /// m_rgEntries, which was sized from the same field.
    /// </summary>
    internal int numVals
    {
      get
      {
        return (int)m_header.numVals;
      }
    }

    #endregion numVals

    #region typDefNam

    #endregion typDefNam

    #endregion Internal properties

    #region Methods

    #region DDTypeToDWType

    /// <summary>
    /// Integer division by two folds each pair of codes onto one table row, dropping the nullable
    /// bit. For example, codes 6 and 7 both read row 3, SMALLINT, giving Int16. A code whose half
    /// lies past the table end throws IndexOutOfRangeException from the array.
    /// </summary>
    internal static DWTypes DDTypeToDWType(DDTypes ddType)
    {
      return g_DDTypeInfo[((UInt16)ddType) / 2].DWType;
    }

    #endregion DDTypeToDWType

    #region DDTypeToIfxType

    internal static IfxType DDTypeToIfxType(UInt16 ddType)
    {
      if (ddType < 0 || ddType / 2 > g_DDTypeInfo.Length)
      {
        ADP.TraceException(new Exception("DDTypeToIfxType called with invalid UInt16 ddType - " + ddType.ToString()));
      }
      // As in the other lookups, the low bit is discarded, so codes 6 and 7 return the same
      // IfxType.
      return g_DDTypeInfo[((int)ddType) / 2].IfxType;
    }

    #endregion DDTypeToIfxType

    #region GetDDTypeInfo

    /// <summary>
    /// Returns the whole table row, so the caller gets the name, CLR type, DW type and the
    /// remaining columns in one lookup; indexing follows the same code/2 rule as DDTypeToDWType.
    /// </summary>
    internal static DDTypeInfo GetDDTypeInfo(UInt16 ddType)
    {
      if (ddType < 0 || ddType / 2 > g_DDTypeInfo.Length)
      {
        ADP.TraceException(new Exception("GetDDTypeInfo called with invalid UInt16 ddType - " + ddType.ToString()));
      }


      return g_DDTypeInfo[((int)ddType)/2];
    }

    #endregion GetDDTypeInfo

    #region DDTypeIsNullable

    internal static bool DDTypeIsNullable(UInt16 ddType)
    {
      if (ddType < 0 || ddType / 2 > g_DDTypeInfo.Length)
      {
        ADP.TraceException(new Exception("DDTypeIsNullable called with invalid UInt16 ddType - " + ddType.ToString()));
      }
      // Only bit 0 decides nullability. Code 7 is nullable and code 6 is not, even though both
      // share the SMALLINT row.
      return ((ddType & 0x0001) == 0x0001);
    }

    #endregion DDTypeIsNullable

    #region DDTypeValidForXmlReader

    /// <summary>
    /// Compares only the bits kept by UNCODED_MASK, so codes that differ just in masked-out bits
    /// are treated alike. Every code accepted by DDTypeValidForStream is accepted here too, plus
    /// the internally encoded XML string and the character and character-LOB codes.
    /// </summary>
    internal static bool DDTypeValidForXmlReader(DDTypes DDType)
    {
      // Checks if this is a valid type to get an XML reader for
      if ((DDType & DDTypes.UNCODED_MASK) == DDTypes.SQLDD_XMLSTR_EXTENC ||
          (DDType & DDTypes.UNCODED_MASK) == DDTypes.SQLDD_XMLSTR_INTENC ||
          (DDType & DDTypes.UNCODED_MASK) == DDTypes.SQLDD_FBYTES ||
          (DDType & DDTypes.UNCODED_MASK) == DDTypes.SQLDD_VBYTES ||
          (DDType & DDTypes.UNCODED_MASK) == DDTypes.SQLDD_LVBYTES ||
          (DDType & DDTypes.UNCODED_MASK) == DDTypes.SQLDD_FCSBCS ||
          (DDType & DDTypes.UNCODED_MASK) == DDTypes.SQLDD_VCSBCS ||
          (DDType & DDTypes.UNCODED_MASK) == DDTypes.SQLDD_LVCSBCS ||
          (DDType & DDTypes.UNCODED_MASK) == DDTypes.SQLDD_FCMIXED ||
          (DDType & DDTypes.UNCODED_MASK) == DDTypes.SQLDD_VCMIXED ||
          (DDType & DDTypes.UNCODED_MASK) == DDTypes.SQLDD_LVCMIXED ||
          (DDType & DDTypes.UNCODED_MASK) == DDTypes.SQLDD_LOBBYTES ||
          (DDType & DDTypes.UNCODED_MASK) == DDTypes.SQLDD_LOBCMIXED ||
          (DDType & DDTypes.UNCODED_MASK) == DDTypes.SQLDD_LOBCSBCS ||
          (DDType & DDTypes.UNCODED_MASK) == DDTypes.SQLDD_LOBCLOC ||
          (DDType & DDTypes.UNCODED_MASK) == DDTypes.SQLDD_LOBBLOC ||
          (DDType & DDTypes.UNCODED_MASK) == DDTypes.SQLDD_BINARY ||
          (DDType & DDTypes.UNCODED_MASK) == DDTypes.SQLDD_VARBINARY)
      {
        return true;
      }
      else
      {
        return false;
      }
    }

    #endregion

    #region DDTypeValidForStream

    /// <summary>
    /// Accepts only the byte-oriented codes and the externally encoded XML string; character codes
    /// are rejected here although DDTypeValidForXmlReader accepts them.
    /// </summary>
    internal static bool DDTypeValidForStream(DDTypes DDType)
    {
      // Checks if this is a valid type to get a stream reader for
      if ((DDType & DDTypes.UNCODED_MASK) == DDTypes.SQLDD_XMLSTR_EXTENC ||
          (DDType & DDTypes.UNCODED_MASK) == DDTypes.SQLDD_FBYTES ||
          (DDType & DDTypes.UNCODED_MASK) == DDTypes.SQLDD_VBYTES ||
          (DDType & DDTypes.UNCODED_MASK) == DDTypes.SQLDD_LVBYTES ||
          (DDType & DDTypes.UNCODED_MASK) == DDTypes.SQLDD_LOBBYTES ||
          (DDType & DDTypes.UNCODED_MASK) == DDTypes.SQLDD_LOBBLOC ||
          (DDType & DDTypes.UNCODED_MASK) == DDTypes.SQLDD_BINARY ||
          (DDType & DDTypes.UNCODED_MASK) == DDTypes.SQLDD_VARBINARY)
      {
        return true;
      }
      else
      {
        return false;
      }
    }

    #endregion

    #region GetPrecisionAndScale

    /// <summary>
    /// Takes the bytes at memory offsets 2 and 3 of the 32-bit length, so the result follows
    /// machine byte order. On a little-endian machine, DDlen 0x02050000 lies in memory as 00 00 05
    /// 02, which gives precision 5 and scale 2.
    /// </summary>
    internal static unsafe void GetPrecisionAndScale(uint DDlen, out byte precision, out byte scale)
    {
      // get the pointer to the DDlen
      byte* pBytes = (byte*)&DDlen;
      // move forward to the 3rd byte
      pBytes += 2;
      // dereference the pointer, and we have the precision
      precision = *pBytes;
      // move forward to the 4th byte
      pBytes++;
      // dereference the pointer, and we have the scale
      scale = *pBytes;
    }

    #endregion GetPrecisionAndScale

    #region GetParameterDirection

    /// <summary>
    /// PARAMETER_OUTPUT is 4, not 3, so a mode of 3 or any other unlisted value reaches default.
    /// Default reports Input, the same as NONE (0) and INPUT (1).
    /// </summary>
    internal static ParameterDirection GetParameterDirection(DDEntry dd)
    {
      switch (dd.ParameterMode)
      {
        case SQLDDEXT_PARAMETER_NONE:
        case SQLDDEXT_PARAMETER_INPUT:
          return ParameterDirection.Input;

        case SQLDDEXT_PARAMETER_INPUT_OUTPUT:
          return ParameterDirection.InputOutput;

        case SQLDDEXT_PARAMETER_OUTPUT:
          return ParameterDirection.Output;

        default:
          return ParameterDirection.Input;
      }
    }

    #endregion GetParameterDirection

    #region CreateInsertedRowsDD
    
    /// <summary>
    /// Builds a copy of this descriptor whose entries take extent, length, type, code page and
    /// length-size from the flowed descriptions. It returns true only when every flowed entry had a
    /// nonzero type. flowDDs is indexed from 0 to numVals-1, so it must hold at least numVals
    /// elements.
    /// </summary>
    internal unsafe bool CreateInsertedRowsDD(DDValue[] flowDDs, out IfxDataDescriptor insertedRowsDD)
    {
      bool needOutputValues = true;
      // MemberwiseClone copies each field as is, so reference fields such as m_extHeader and conn
      // point at the same objects. The entry array is replaced next, so filling the clone's slots
      // does not overwrite this descriptor's array.
      insertedRowsDD = (IfxDataDescriptor)this.MemberwiseClone();
      insertedRowsDD.m_rgEntries = new DDEntry[this.numVals];

      for (int i = 0; i < this.numVals; i++)
      {
        DDEntry e = m_rgEntries[i].ShallowCopy();
        // A zero type in the flowed descriptor means the server sent no description for that
        // column. In that case the input type is derived from the existing Ifx type, with code
        // page 1200, and the result reports that output values are not all available.
        if (flowDDs[i].DDtype != 0)
        {
          e.DDExtent = flowDDs[i].DDExtent;
          e.DDlen = flowDDs[i].DDlen;
          e.DDtype = flowDDs[i].DDtype;
          e.DDcodepage = flowDDs[i].DDcodepage;
          e.DDExtDtaLenSize = flowDDs[i].DDExtDtaLenSize;
        }
        else
        {
          // At this point e.DDtype still holds this descriptor's own code. It is mapped to an
          // IfxType, and TypeMap.FromIfxType supplies that type's input code in its place. Extent,
          // length and length-size keep the values copied from the original entry.
          e.DDtype = (ushort)TypeMap.FromIfxType(DDTypeToIfxType(e.DDtype))._inputDDtype;
          e.DDcodepage = 1200;
          // One missing description is enough to make the whole result false. The loop still runs
          // to the end, so every slot of the copy is filled.
          needOutputValues = false;
        }
        insertedRowsDD.m_rgEntries[i] = e;
      }

      return needOutputValues;
    }
    
    #endregion

    #region UpdateInsertedRowsDD
    
    /// <summary>
    /// Applies the same overlay as CreateInsertedRowsDD, but to this descriptor's own entries. An
    /// entry whose flowed type is zero is left exactly as it was, with no type or code-page
    /// rewrite, and only turns the result false. flowDDs must hold at least numVals elements.
    /// </summary>
    internal unsafe bool UpdateInsertedRowsDD(DDValue[] flowDDs)
    {
      bool needOutputValues = true;

      for (int i = 0; i < numVals; i++)
      {
        if (flowDDs[i].DDtype != 0)
        {
          m_rgEntries[i].DDExtent = flowDDs[i].DDExtent;
          m_rgEntries[i].DDlen = flowDDs[i].DDlen;
          m_rgEntries[i].DDtype = flowDDs[i].DDtype;
          m_rgEntries[i].DDcodepage = flowDDs[i].DDcodepage;
          m_rgEntries[i].DDExtDtaLenSize = flowDDs[i].DDExtDtaLenSize;
        }
        else
        {
          needOutputValues = false;
        }
      }
      return needOutputValues;
    }

    #endregion

    #endregion Methods

    #region Private members

    #region Private methods

    #region ReadDDValue

    /// <summary>
    /// Reads one fixed 16-byte entry record, laid out as DDValue, and leaves the pointer on the
    /// next one: 4 extent, 4 length, 2 type, 2 codepage, 2 extended data length size, 2 pad. The
    /// field order and widths must match the native layout exactly, or every following entry is
    /// misread.
    /// </summary>
    private static unsafe void ReadDDValue(ref byte* pDataBuffer, DDEntry ddEntry)
    {
      // our read expects to start on a 4-byte boundary, so check alignment
      if (((int)pDataBuffer & 0x03) != 0)
      {
        ADP.TraceException(new Exception("pDataBuffer is not byte-aligned"));
      }

      ddEntry.DDExtent = *((int*)pDataBuffer); pDataBuffer += 4;
      ddEntry.DDlen = *((uint*)pDataBuffer); pDataBuffer += 4;
      ddEntry.DDtype = *((UInt16*)pDataBuffer); pDataBuffer += 2;
      ddEntry.DDcodepage = *((UInt16*)pDataBuffer); pDataBuffer += 2;
      ddEntry.DDExtDtaLenSize = *((UInt16*)pDataBuffer); pDataBuffer += 2;
      // The pad bytes must still be skipped, because FillDDInfo relies on this method leaving
      // pDataBuffer at the start of the next entry.
      pDataBuffer += 2;
    }

    #endregion ReadDDValue

    #endregion Private methods

    #region ReadDDExtDataArea

    /// <summary>
    /// Decodes one extension record: a 32-bit presence mask, followed only by the fields whose bits
    /// are set, in the order the reads below follow, which is not bit-value order. Skipping a set
    /// field or reading one out of order shifts every later field. The pointer is taken by value,
    /// so the caller's position does not move; FillDDInfo locates each record by offset instead.
    /// </summary>
    private unsafe void ReadDDExtDataArea(byte* pDataBuffer, DDEntry ddEntry)
    {
      // our read expects to start on a 4-byte boundary, so check alignment
      if (((int)pDataBuffer & 0x03) != 0)
      {
        ADP.TraceException(new Exception("pDataBuffer is not byte-aligned"));
      }

      // The mask comes first in the record and alone decides which of the following reads consume
      // bytes.
      UInt32 mask1 = GetUInt32AndAdvance(ref pDataBuffer);
      if ((mask1 & SQLDDEXT_MASK1_NAME) == SQLDDEXT_MASK1_NAME)
      {
        ddEntry.Name = GetStringAndAdvance(ref pDataBuffer);
      }

      if ((mask1 & SQLDDEXT_MASK1_LABEL) == SQLDDEXT_MASK1_LABEL)
      {
        ddEntry.Label = GetStringAndAdvance(ref pDataBuffer);
      }

      if ((mask1 & SQLDDEXT_MASK1_COMMENT) == SQLDDEXT_MASK1_COMMENT)
      {
        ddEntry.Comment = GetStringAndAdvance(ref pDataBuffer);
      }

      // The four type-name strings are read only inside this block, so their bits are ignored
      // unless UDTCODE is also set. Within it, TYPEMODULE (0x400000) is read before TYPECATALOG
      // (0x40), following the record layout rather than bit value.
      if ((mask1 & SQLDDEXT_MASK1_UDTCODE) == SQLDDEXT_MASK1_UDTCODE)
      {
        ddEntry.UserDefinedTypeCode = GetUInt16AndAdvance(ref pDataBuffer);
        if ((mask1 & SQLDDEXT_MASK1_TYPENAME) == SQLDDEXT_MASK1_TYPENAME)
        {
          ddEntry.TypeName = GetStringAndAdvance(ref pDataBuffer);
        }

        if ((mask1 & SQLDDEXT_MASK1_TYPESCHEMA) == SQLDDEXT_MASK1_TYPESCHEMA)
        {
          ddEntry.TypeSchema = GetStringAndAdvance(ref pDataBuffer);
        }

        if ((mask1 & SQLDDEXT_MASK1_TYPEMODULE) == SQLDDEXT_MASK1_TYPEMODULE)
        {
          ddEntry.TypeModule = GetStringAndAdvance(ref pDataBuffer);
        }

        if ((mask1 & SQLDDEXT_MASK1_TYPECATALOG) == SQLDDEXT_MASK1_TYPECATALOG)
        {
          ddEntry.TypeCatalog = GetStringAndAdvance(ref pDataBuffer);
        }
      }

      if ((mask1 & SQLDDEXT_MASK1_GENERATEDCOLUMN) == SQLDDEXT_MASK1_GENERATEDCOLUMN)
      {
        ddEntry.GeneratedColumn = GetUInt16AndAdvance(ref pDataBuffer);
      }

      // KEYMEMBER, UPDATABLE and UNNAMED are pure flags that consume no bytes, so the pointer does
      // not move for them.
      if ((mask1 & SQLDDEXT_MASK1_KEYMEMBER) == SQLDDEXT_MASK1_KEYMEMBER)
      {
        ddEntry.KeyMember = true;
      }

      if ((mask1 & SQLDDEXT_MASK1_PARAMETERMODE) == SQLDDEXT_MASK1_PARAMETERMODE)
      {
        ddEntry.ParameterMode = GetUInt16AndAdvance(ref pDataBuffer);
      }

      if ((mask1 & SQLDDEXT_MASK1_UPDATABLE) == SQLDDEXT_MASK1_UPDATABLE)
      {
        ddEntry.Updatable = true;
      }

      if ((mask1 & SQLDDEXT_MASK1_UNNAMED) == SQLDDEXT_MASK1_UNNAMED)
      {
        ddEntry.Unnamed = true;
      }

      // If both lock bits are set, TOKEN wins. With neither set, OptLock is still assigned NO, so
      // every entry decoded here ends with an explicit lock value.
      if ((mask1 & SQLDDEXT_MASK1_OPT_LCK_TOKEN) == SQLDDEXT_MASK1_OPT_LCK_TOKEN)
      {
        ddEntry.OptLock = SQLDDEXT_OPT_LCK_TOKEN;
      }
      else if ((mask1 & SQLDDEXT_MASK1_OPT_LCK_RID) == SQLDDEXT_MASK1_OPT_LCK_RID)
      {
        ddEntry.OptLock = SQLDDEXT_OPT_LCK_RID;
      }
      else
      {
        ddEntry.OptLock = SQLDDEXT_OPT_LCK_NO;
      }

      if ((mask1 & SQLDDEXT_MASK1_BASECOLUMNNAME) == SQLDDEXT_MASK1_BASECOLUMNNAME)
      {
        ddEntry.BaseColumnName = GetStringAndAdvance(ref pDataBuffer);
      }
      if ((mask1 & SQLDDEXT_MASK1_COLUMNTABLECORRNAME) == SQLDDEXT_MASK1_COLUMNTABLECORRNAME)
      {
        ddEntry.ColumnTableCorrelationName = GetStringAndAdvance(ref pDataBuffer);
      }
      if ((mask1 & SQLDDEXT_MASK1_BASETABLEORPROCNAME) == SQLDDEXT_MASK1_BASETABLEORPROCNAME)
      {
        ddEntry.BaseTableOrProcName = GetStringAndAdvance(ref pDataBuffer);
      }
      if ((mask1 & SQLDDEXT_MASK1_SCHEMA) == SQLDDEXT_MASK1_SCHEMA)
      {
        ddEntry.Schema = GetStringAndAdvance(ref pDataBuffer);
      }
      // MODULE (0x800000) sits between SCHEMA and CATALOG in the record despite its higher bit
      // value.
      if ((mask1 & SQLDDEXT_MASK1_MODULE) == SQLDDEXT_MASK1_MODULE)
      {
        ddEntry.Module = GetStringAndAdvance(ref pDataBuffer);
      }
      if ((mask1 & SQLDDEXT_MASK1_CATALOG) == SQLDDEXT_MASK1_CATALOG)
      {
        ddEntry.Catalog = GetStringAndAdvance(ref pDataBuffer);
      }
      if ((mask1 & SQLDDEXT_MASK1_PARMORDINALPOS) == SQLDDEXT_MASK1_PARMORDINALPOS)
      {
        ddEntry.ParmOrdinalPos = GetUInt32AndAdvance(ref pDataBuffer);
      }


      // Applied after all fields are read. An entry with no schema string and no base table or
      // procedure name is marked updatable, even when the UPDATABLE bit was clear, unless
      // GeneratedColumn equals SQLDDEXT_GENERATED_EXPRESSION (1).
      if (ddEntry.Schema == null && 
          ddEntry.BaseTableOrProcName == null &&
          ddEntry.GeneratedColumn != SQLDDEXT_GENERATED_EXPRESSION)
      {
        ddEntry.Updatable = true;
      }
    }

    #endregion ReadDDExtDataArea

    #region Align2

    /// <summary>
    /// Rounds up to the next even number so the next field starts on a 2-byte boundary: 5 becomes
    /// 6, 6 stays 6, 0 stays 0. The sum is computed as int, so 65535 gives 65536 without wrapping.
    /// </summary>
    private static int Align2(UInt16 uiLength)
    {
      return (uiLength + 1) & ~1;
    }

    #endregion Align2

    #region FillDDInfo

    /// <summary>
    /// Entry records begin directly after the marshalled header size and are read strictly in
    /// order, because ReadDDValue advances the shared pointer. With an extension area, the offset
    /// table is walked in step with the entries: one Int32 per entry, where -1 means the entry has
    /// no extension record.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe void FillDDInfo(IntPtr pSqldd)
    {
      // move to the data area
      byte* pDataBuffer = (byte*)pSqldd + Marshal.SizeOf(typeof(DDHeader));

      // The offset table begins at the extension header's last Int32 field, hence the subtraction
      // below: that field already holds the first entry's offset. m_extHeader stays null when
      // pExtension is zero.
      if (m_header.pExtension != IntPtr.Zero)
      {
        // we have entries with extensions

        // get extension header
        m_extHeader = (DDExtHeader)Marshal.PtrToStructure(m_header.pExtension, typeof(DDExtHeader)); ;

        // set up buffer for extension offsets
        byte* pExtOffsets = (byte*)m_header.pExtension +
                          Marshal.SizeOf(typeof(DDExtHeader)) -
                          Marshal.SizeOf(typeof(Int32));

        // Offsets in the table are relative to pDataArea, not to the extension header; for
        // example, offset 40 decodes the record at pDataArea + 40.
        byte* pStartExtArea = (byte*)m_extHeader.pDataArea;

        //loop through the types to get the data
        for (int i = 0; i < m_header.numVals; i++)
        {
          ReadDDValue(ref pDataBuffer, m_rgEntries[i]);
          m_rgEntries[i].ExtOffset = *((Int32*)pExtOffsets);
          // The table pointer advances by 4 for every entry, including entries marked -1, so slot
          // i always belongs to entry i.
          pExtOffsets += 4;

          if (m_rgEntries[i].ExtOffset != -1)
          {
            ReadDDExtDataArea(pStartExtArea + m_rgEntries[i].ExtOffset, m_rgEntries[i]);
          }
        }
      }
      else
      {
        // no entries with extensions

        //loop through the types to get the data
        for (int i = 0; i < m_header.numVals; i++)
        {
          ReadDDValue(ref pDataBuffer, m_rgEntries[i]);
        }
      }
    }

    #endregion FillDDInfo

    #region GetStringAndAdvance

    /// <summary>
    /// Reads a 2-byte byte count and that many bytes of UTF-8 text, then moves on to the next even
    /// offset (Align2), where the following field starts.
    /// </summary>
    private static unsafe string GetStringAndAdvance(ref byte* pDataBuffer)
    {
      UInt16 uiLength = GetUInt16AndAdvance(ref pDataBuffer);
      string retval = System.Text.Encoding.UTF8.GetString(pDataBuffer, uiLength);
      // For a length of 5, five bytes are decoded and the pointer moves 6 here, so it moves 8 in
      // all with the 2-byte length prefix.
      pDataBuffer += Align2(uiLength);
      return retval;
    }

    #endregion GetStringAndAdvance

    #region GetUInt16AndAdvance

    /// <summary>
    /// Reads two bytes in machine byte order at the current position and moves past them;
    /// GetStringAndAdvance uses this for its length prefix.
    /// </summary>
    private static unsafe UInt16 GetUInt16AndAdvance(ref byte* pDataBuffer)
    {
      UInt16 retval = *((UInt16*)pDataBuffer); pDataBuffer += 2;
      return retval;
    }

    #endregion GetUInt16AndAdvance

    #region GetUInt32AndAdvance

    /// <summary>
    /// Same as GetUInt16AndAdvance but for four bytes; ReadDDExtDataArea uses it for the presence
    /// mask and the ordinal position.
    /// </summary>
    private static unsafe UInt32 GetUInt32AndAdvance(ref byte* pDataBuffer)
    {
      UInt32 retval = *((UInt32*)pDataBuffer); pDataBuffer += 4;
      return retval;
    }

    #endregion GetUInt32AndAdvance

    #endregion Private members

    #region ECF definitions
    /// <summary>
    /// These three values feed NMP_FNC_ID as category, product and component, so every trace id
    /// built here shares the same upper bits.
    /// </summary>
    internal static UInt32 ECF_ID_CAT_INTERNAL_API = 2;

    internal static UInt32 PROD_ID = 3;
    internal static UInt32 SQLT_NMP = 84;



    #endregion ECF definitions

    #region PD_TRACE

    /// <summary>
    /// Places func in bits 0-15, cat from bit 16, comp from bit 19 and prod from bit 27. The parts
    /// are ORed without masking, so each must fit its slot. Example NMP_FNC_ID(0xde): 3&lt;&lt;27
    /// is 0x18000000, 84&lt;&lt;19 is 0x2A00000, 2&lt;&lt;16 is 0x20000, giving 0x1AA200DE.
    /// </summary>
    internal static uint ECF_ID_PACK(UInt32 prod,UInt32 comp,UInt32 cat, UInt32 func)
    {
      uint id;

      id = (uint)(
          (func)      |
          ((cat)  << 16)    |
          ((comp) << 19)   |
          ((prod) << 27)
          );

      return id;
    }

    /// <summary>
    /// Only the function number varies; product, component and category come from the static fields
    /// above.
    /// </summary>
    internal static uint NMP_FNC_ID(UInt32 fnc)
    {
      return ECF_ID_PACK(PROD_ID, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc);
    }

    internal static void pdFncEntry(UInt32 fnc)
    {
      IfxTrace.PDEntry(NMP_FNC_ID(fnc));
    }

    /// <summary>
    /// The exit trace passes the same packed id as the matching entry call, with zero for both
    /// remaining arguments.
    /// </summary>
    internal static void pdFncExit(UInt32 fnc)
    {
      UInt32 offset = 0;
      IfxTrace.PDExit(NMP_FNC_ID(fnc), 0, offset);
    }

    #endregion PD_TRACE

    #region Extraneous Constants

    /// <summary>
    /// Presence bits in the mask that begins each extension record. A bit says whether a field is
    /// present, not where it sits; the read order in ReadDDExtDataArea fixes the position.
    /// </summary>
    const uint SQLDDEXT_MASK1_NAME = 0x00000001;
    const uint SQLDDEXT_MASK1_LABEL = 0x00000002;
    const uint SQLDDEXT_MASK1_COMMENT = 0x00000004;
    const uint SQLDDEXT_MASK1_UDTCODE = 0x00000008;
    const uint SQLDDEXT_MASK1_TYPENAME = 0x00000010;
    const uint SQLDDEXT_MASK1_TYPESCHEMA = 0x00000020;
    const uint SQLDDEXT_MASK1_TYPECATALOG = 0x00000040;
    const uint SQLDDEXT_MASK1_BASECOLUMNNAME = 0x00000080;
    const uint SQLDDEXT_MASK1_COLUMNTABLECORRNAME = 0x00000100;
    const uint SQLDDEXT_MASK1_BASETABLEORPROCNAME = 0x00000200;
    const uint SQLDDEXT_MASK1_SCHEMA = 0x00000400;
    const uint SQLDDEXT_MASK1_CATALOG = 0x00000800;
    const uint SQLDDEXT_MASK1_GENERATEDCOLUMN = 0x00001000;
    const uint SQLDDEXT_MASK1_KEYMEMBER = 0x00002000;
    const uint SQLDDEXT_MASK1_PARAMETERMODE = 0x00004000;
    const uint SQLDDEXT_MASK1_UPDATABLE = 0x00008000;
    const uint SQLDDEXT_MASK1_UNNAMED = 0x00010000;
    const uint SQLDDEXT_MASK1_PARMORDINALPOS = 0x00020000;
    const uint SQLDDEXT_MASK1_OPT_LCK_TOKEN = 0x00040000;
    const uint SQLDDEXT_MASK1_OPT_LCK_RID = 0x00080000;
    const uint SQLDDEXT_MASK1_TYPEMODULE = 0x00400000;
    const uint SQLDDEXT_MASK1_MODULE = 0x00800000;

    /// <summary>
    /// Compared against GeneratedColumn when ReadDDExtDataArea decides whether to force an entry
    /// updatable.
    /// </summary>
    internal const UInt16 SQLDDEXT_GENERATED_EXPRESSION = 1;

    /// <summary>
    /// Parameter mode values read from the extension record and mapped by GetParameterDirection;
    /// there is no value 3.
    /// </summary>
    const UInt16 SQLDDEXT_PARAMETER_NONE = 0;
    const UInt16 SQLDDEXT_PARAMETER_INPUT = 1;
    const UInt16 SQLDDEXT_PARAMETER_INPUT_OUTPUT = 2;
    const UInt16 SQLDDEXT_PARAMETER_OUTPUT = 4;

    /// <summary>
    /// Values stored in DDEntry.OptLock by ReadDDExtDataArea, one of which is always chosen for
    /// each decoded extension record.
    /// </summary>
    internal const byte SQLDDEXT_OPT_LCK_NO = 0;
    internal const byte SQLDDEXT_OPT_LCK_TOKEN = 1;
    internal const byte SQLDDEXT_OPT_LCK_RID = 2;

    #endregion Extraneous Constants

    #region Private fields

    /// <summary>
    /// Copied from the native block once in the constructor; its numVals sizes m_rgEntries and
    /// bounds every loop here.
    /// </summary>
    private DDHeader m_header;
    /// <summary>
    /// Null unless the native header carried an extension pointer; HasKeys and KeyType depend on
    /// that.
    /// </summary>
    private DDExtHeader m_extHeader;
    /// <summary>
    /// One entry per value, in the same order as the native entry records and the extension offset
    /// table.
    /// </summary>
    private DDEntry[] m_rgEntries;
    /// <summary>
    /// Handed to every DDEntry at construction and may be null.
    /// </summary>
    private IfxConnection conn;

    #endregion Private fields

    #region TypeMap

    #region g_DDTypeInfo

    /// <summary>
    /// Row i describes type codes 2i and 2i+1, where the low bit only marks nullability, so the
    /// rows must stay in this order: inserting or removing one shifts every later code onto the
    /// wrong row. Invalid rows fill code pairs with no mapping. Several IfxTypes occupy more than
    /// one row; rows 1 and 2 are both INTEGER, so codes 2 through 5 all map to Integer.
    /// </summary>
    private static DDTypeInfo[] g_DDTypeInfo = 
    {
new DDTypeInfo(IfxType.Invalid,             null,           null,           DWTypes.Invalid,        false,  false,      false,      0, 0),
new DDTypeInfo(IfxType.Integer,             "INTEGER",      typeof (int),   DWTypes.Int32,          false,  false,      false,      10, 0),
new DDTypeInfo(IfxType.Integer,             "INTEGER",      typeof (int),   DWTypes.Int32,          false,  false,      false,      10, 0),
new DDTypeInfo(IfxType.SmallInt,            "SMALLINT",     typeof (short), DWTypes.Int16,          false,  false,      false,      5, 0),
new DDTypeInfo(IfxType.SmallInt,            "SMALLINT",     typeof (short), DWTypes.Int16,          false,  false,      false,      5, 0),
new DDTypeInfo(IfxType.Invalid,             null,           null,           DWTypes.Invalid,        false,  false,      false,      0, 0),
new DDTypeInfo(IfxType.Invalid,             null,           null,           DWTypes.Invalid,        false,  false,      false,      0, 0),
new DDTypeInfo(IfxType.Invalid,             null,           null,           DWTypes.Invalid,        false,  false,      false,      0, 0),
new DDTypeInfo(IfxType.Invalid,             null,           null,           DWTypes.Invalid,        false,  false,      false,      0, 0),
new DDTypeInfo(IfxType.Invalid,             null,           null,           DWTypes.Invalid,        false,  false,      false,      0, 0),
new DDTypeInfo(IfxType.Double,              "DOUBLE PRECISION",typeof(double), DWTypes.Double,      false,  false,      false,      15, 0),
new DDTypeInfo(IfxType.Double,              "DOUBLE PRECISION",typeof(double), DWTypes.Double,      false,  false,      false,      15, 0),
new DDTypeInfo(IfxType.Double,              "DOUBLE PRECISION",typeof(double), DWTypes.Double,      false,  false,      false,      15, 0),
new DDTypeInfo(IfxType.Real370,             "REAL",         typeof (double), DWTypes.IfxReal370,    false,  false,      false,      15, 0),
new DDTypeInfo(IfxType.Real,                "REAL",         typeof (float),  DWTypes.Single,        false,  false,      false,      7, 0),
new DDTypeInfo(IfxType.Real,                "REAL",         typeof (float),  DWTypes.Single,        false,  false,      false,      7, 0),
new DDTypeInfo(IfxType.Decimal,             "DECIMAL",      typeof (decimal), DWTypes.IfxDecimal,   false,  false,      false,      0, 0),
new DDTypeInfo(IfxType.Numeric,             "NUMERIC",      typeof (decimal),DWTypes.IfxDecimal,    false,  false,      false,      0, 0),
new DDTypeInfo(IfxType.Numeric,             "NUMERIC",      typeof (decimal),DWTypes.IfxDecimal,    false,  false,      false,      0, 0),
new DDTypeInfo(IfxType.Invalid,             null,           null,           DWTypes.Invalid,        false,  false,      false,      0, 0),
new DDTypeInfo(IfxType.Invalid,             null,           null,           DWTypes.Invalid,        false,  false,      false,      0, 0),
new DDTypeInfo(IfxType.Invalid,             null,           null,           DWTypes.Invalid,        false,  false,      false,      0, 0),
new DDTypeInfo(IfxType.BigInt,              "BIGINT",       typeof (Int64), DWTypes.Int64,         false,  false,      false,      19, 0),
new DDTypeInfo(IfxType.BigInt,              "BIGINT",       typeof (Int64), DWTypes.Int64,         false,  false,      false,      19, 0),
new DDTypeInfo(IfxType.Blob,             "BLOB",         typeof (byte[]), DWTypes.BinaryStream,    true,   true,      false,               0, 0),
new DDTypeInfo(IfxType.Clob,             "CLOB",         typeof (string), DWTypes.CharacterStream, true,   true,      false,               0, 0),
new DDTypeInfo(IfxType.DbClob,           "DBCLOB",       typeof (string), DWTypes.CharacterStream, true,   true,      false,               0, 0),
new DDTypeInfo(IfxType.RowId,            "ROWID",        typeof (byte[]), DWTypes.RowId,           false,  false,      false,               0, 0),
new DDTypeInfo(IfxType.Date,                "DATE",         typeof (DateTime), DWTypes.DateTime,    false,  false,      false,      10, 0),
new DDTypeInfo(IfxType.Time,                "TIME",         typeof (TimeSpan), DWTypes.TimeSpan,    false,  false,      false,      8, 0),
new DDTypeInfo(IfxType.Timestamp,           "TIMESTAMP",    typeof (DateTime),  DWTypes.IfxDateTime,false,  false,      false,      23, 3),
new DDTypeInfo(IfxType.Binary,              "CHAR () FOR BIT DATA",typeof (byte[]),  DWTypes.Bytes,         false,  false,      false,      0, 0),
new DDTypeInfo(IfxType.VarBinary,           "VARCHAR () FOR BIT DATA",typeof (byte[]),  DWTypes.Bytes,         false,  false,      false,      0, 0),
new DDTypeInfo(IfxType.LongVarBinary,       "LONG VARCHAR FOR BIT DATA",typeof (byte[]),  DWTypes.Bytes,         true,  false,      false,      0, 0),
new DDTypeInfo(IfxType.Invalid,             null,           null,           DWTypes.Invalid,        false,  false,      false,      0, 0),
new DDTypeInfo(IfxType.Invalid,             null,           null,           DWTypes.Invalid,        false,  false,      false,      0, 0),
new DDTypeInfo(IfxType.Char,                "CHAR",         typeof (string),DWTypes.String,        false,  false,      false,      0, 0),
new DDTypeInfo(IfxType.VarChar,             "VARCHAR",      typeof (string),DWTypes.String,        false,  false,      false,      0, 0),
new DDTypeInfo(IfxType.LongVarChar,         "LONG VARCHAR", typeof (string),DWTypes.String,        true,  false,      false,      0, 0),
new DDTypeInfo(IfxType.Graphic,             "GRAPHIC",      typeof (string),DWTypes.String,        false,  false,      false,      0, 0),
new DDTypeInfo(IfxType.VarGraphic,          "VARGRAPHIC",   typeof (string),DWTypes.String,        false,  false,      false,      0, 0),
new DDTypeInfo(IfxType.LongVarGraphic,      "LONG VARGRAPHIC",typeof (string),DWTypes.String,      true,  false,      false,      0, 0),
new DDTypeInfo(IfxType.Char,                "CHAR",         typeof (string),DWTypes.String,        false,  false,      false,      0, 0),
new DDTypeInfo(IfxType.VarChar,             "VARCHAR",      typeof (string),DWTypes.String,        false,  false,      false,      0, 0),
new DDTypeInfo(IfxType.LongVarChar,         "LONG VARCHAR", typeof (string),DWTypes.String,        true,  false,      false,      0, 0),
new DDTypeInfo(IfxType.Invalid,             null,           null,           DWTypes.Invalid,        false,  false,      false,      0, 0),
new DDTypeInfo(IfxType.Invalid,             null,           null,           DWTypes.Invalid,        false,  false,      false,      0, 0),
new DDTypeInfo(IfxType.Invalid,             null,           null,           DWTypes.Invalid,        false,  false,      false,      0, 0),
new DDTypeInfo(IfxType.Invalid,             null,           null,           DWTypes.Invalid,        false,  false,      false,      0, 0),
new DDTypeInfo(IfxType.Datalink,            "DATALINK",      typeof (string),DWTypes.String,        false,  false,      false,      0, 0),
new DDTypeInfo(IfxType.Datalink,            "DATALINK",      typeof (string),DWTypes.String,        false,  false,      false,      0, 0),
new DDTypeInfo(IfxType.Blob,             "BLOB",         typeof (byte[]), DWTypes.BinaryStream,    true,   false,      true,               0, 0),
new DDTypeInfo(IfxType.Clob,             "CLOB",         typeof (string), DWTypes.CharacterStream, true,   false,      true,               0, 0),
new DDTypeInfo(IfxType.DbClob,           "DBCLOB",       typeof (string), DWTypes.CharacterStream, true,   false,      true,               0, 0),
new DDTypeInfo(IfxType.Clob,             "CLOB",      typeof (string), DWTypes.CharacterStream, true,   false,      true,               0, 0),
new DDTypeInfo(IfxType.Invalid,             null,           null,           DWTypes.Invalid,        false,  false,      false,      0, 0),
new DDTypeInfo(IfxType.Xml,                 "XML",          typeof (byte[]),DWTypes.XmlBytes,       true,   false,      true,               0, 0),
new DDTypeInfo(IfxType.Xml,                 "XML",          typeof (String),DWTypes.XmlBytes,       true,   false,      true,               0, 0),
new DDTypeInfo(IfxType.DecimalFloat,        "DECFLOAT",     typeof (decimal), DWTypes.IfxDecimalFloat,   false,  false,      false,      0, 0),
new DDTypeInfo(IfxType.Binary,              "BINARY",       typeof (byte[]),DWTypes.Bytes,          false,  false,      false,      0, 0),
new DDTypeInfo(IfxType.VarBinary,           "VARBINARY",    typeof (byte[]),DWTypes.Bytes,          false,  false,      false,      0, 0),
    };

    #endregion g_DDTypeInfo
    #endregion TypeMap
  }
}
