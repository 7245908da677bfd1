/*
 * Declares typed getters keyed by column ordinal, each returning a structure from
 * IBM.Data.DB2Types. GetDB2Value returns one column as an object, and GetDB2Values fills a
 * caller-supplied array and returns an int.
 */
using System.Data.Common;
using System.Data.SqlTypes;

using IBM.Data.DB2Types;

namespace IBM.Data.DB2
{
  #region IDB2GetTypedData

	/// <summary>
	/// Specifies typed accessor methods
	/// </summary>

  public interface IDB2GetTypedData
	{ 
		DB2Binary GetDB2Binary(int i);
		DB2Blob GetDB2Blob(int i);
		DB2Clob GetDB2Clob(int i);
		DB2Date GetDB2Date(int i);
		DB2Decimal GetDB2Decimal(int i);
		DB2DecimalFloat GetDB2DecimalFloat(int i);
		DB2Double GetDB2Double(int i);
		DB2Int16 GetDB2Int16(int i);
		DB2Int32 GetDB2Int32(int i);
		DB2Int64 GetDB2Int64(int i);
		DB2Real GetDB2Real(int i);
		DB2Real370 GetDB2Real370(int i);
		DB2RowId GetDB2RowId(int i);
		DB2String GetDB2String(int i);
		DB2Time GetDB2Time(int i);
		DB2TimeStamp GetDB2TimeStamp(int i);
		DB2Xml GetDB2Xml(int i);
		/// <summary>
		/// Takes the same ordinal argument as the others, only under the name column.
		/// </summary>
		DB2XsrObjectId GetDB2XsrObjectId(int column);
		int GetDB2Values(object[] values);
		object GetDB2Value(int i);
	}
  #endregion
}
