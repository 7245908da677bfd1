using System;

namespace IBM.Data.Prireria
{
  /// <summary>
  /// One row of the descriptor type table: the provider type, its SQL name and .NET type, the
  /// data wrapper type, how the value is fetched (long, locator, LOB or XML data) and the
  /// precision and scale reported for it.
  /// </summary>
  internal sealed class DDTypeInfo
  {
    internal readonly IfxType IfxType;
    internal readonly string TypeName;
    internal readonly Type DataType;
    internal readonly DWTypes DWType;
    internal readonly Int16 Precision;
    internal readonly Int16 Scale;
    private readonly bool isLong;
    private readonly bool isLocator;
    private readonly bool isLobOrXml;

    internal DDTypeInfo(IfxType ifxType, string typeName, Type dataType, DWTypes dwType,
                        bool isLong, bool isLocator, bool isLobOrXml, Int16 precision, Int16 scale)
    {
      IfxType = ifxType;
      TypeName = typeName;
      DataType = dataType;
      DWType = dwType;
      this.isLong = isLong;
      this.isLocator = isLocator;
      this.isLobOrXml = isLobOrXml;
      Precision = precision;
      Scale = scale;
    }

    internal bool IsLong() { return isLong; }
    internal bool IsLocator() { return isLocator; }
    internal bool IsLobOrXml() { return isLobOrXml; }
  }
}
