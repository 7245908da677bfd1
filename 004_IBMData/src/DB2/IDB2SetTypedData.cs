/*
 * Setter counterpart to IDB2GetTypedData: each method writes a typed IBM.Data.DB2Types value at
 * ordinal i. Blob, Clob, RowId and XsrObjectId have getters but no setters here, so those kinds
 * cannot be written through this interface.
 */
using System.Data.Common;
using System.Data.SqlTypes;

using IBM.Data.DB2Types;

namespace IBM.Data.DB2
{
  #region IDB2SetTypedData
  /// <summary>
  /// Specifies typed accessor methods
  /// </summary>

  public interface IDB2SetTypedData
  {
    /// <summary>
    /// The parameters use fully qualified type names even though IBM.Data.DB2Types is imported;
    /// both forms name the same types.
    /// </summary>
    void SetDB2Binary(int i, IBM.Data.DB2Types.DB2Binary value);
    void SetDB2Date(int i, IBM.Data.DB2Types.DB2Date value);
    void SetDB2Decimal(int i, IBM.Data.DB2Types.DB2Decimal value);
    void SetDB2DecimalFloat(int i, IBM.Data.DB2Types.DB2DecimalFloat value);
    void SetDB2Double(int i, IBM.Data.DB2Types.DB2Double value);
    void SetDB2Int16(int i, IBM.Data.DB2Types.DB2Int16 value);
    void SetDB2Int32(int i, IBM.Data.DB2Types.DB2Int32 value);
    void SetDB2Int64(int i, IBM.Data.DB2Types.DB2Int64 value);
    void SetDB2Real(int i, IBM.Data.DB2Types.DB2Real value);
    void SetDB2Real370(int i, IBM.Data.DB2Types.DB2Real370 value);
    void SetDB2String(int i, IBM.Data.DB2Types.DB2String value);
    void SetDB2Time(int i, IBM.Data.DB2Types.DB2Time value);
    void SetDB2TimeStamp(int i, IBM.Data.DB2Types.DB2TimeStamp value);
    void SetDB2Xml(int i, IBM.Data.DB2Types.DB2Xml value);
  }
    #endregion
}
