/*
 * Write counterpart of IIfxGetTypedData with fourteen setters. It has no setter for Blob, Clob,
 * RowId or XsrObjectId, which can only be read through IIfxGetTypedData.
 */
namespace IBM.Data.Prireria
{
public interface IIfxSetTypedData
{
void SetIfxBinary(int i, IfxBinary value);
void SetIfxDate(int i, IfxDate value);
void SetIfxDecimal(int i, IfxDecimal value);
void SetIfxDouble(int i, IfxDouble value);
void SetIfxInt16(int i, IfxInt16 value);
void SetIfxInt32(int i, IfxInt32 value);
void SetIfxInt64(int i, IfxInt64 value);
void SetIfxReal(int i, IfxReal value);
void SetIfxReal370(int i, IfxReal370 value);
void SetIfxString(int i, IfxString value);
void SetIfxTime(int i, IfxTime value);
void SetIfxDateTime(int i, IfxDateTime value);
void SetIfxDecimalFloat(int i, IfxDecimalFloat value);
void SetIfxXml(int i, IfxXml value);



}
}
