/*
 * Read contract for a row that returns each column as an Ifx provider type rather than as a plain
 * .NET type. GetIfxValues fills a caller-supplied object array and returns an int, and GetIfxValue
 * returns a single column as an object.
 */
namespace IBM.Data.Prireria
{
public interface IIfxGetTypedData
{
IfxBinary GetIfxBinary(int i);
IfxBlob GetIfxBlob(int i);
IfxClob GetIfxClob(int i);
IfxDate GetIfxDate(int i);
IfxDecimal GetIfxDecimal(int i);
IfxDouble GetIfxDouble(int i);
IfxInt16 GetIfxInt16(int i);
IfxInt32 GetIfxInt32(int i);
IfxInt64 GetIfxInt64(int i);
IfxReal GetIfxReal(int i);
IfxReal370 GetIfxReal370(int i);
IfxRowId GetIfxRowId(int i);
IfxString GetIfxString(int i);
IfxTime GetIfxTime(int i);
IfxDateTime GetIfxDateTime(int i);
IfxDecimalFloat GetIfxDecimalFloat(int i);
IfxXml GetIfxXml(int i);
IfxXsrObjectId GetIfxXsrObjectId(int column);

int GetIfxValues(object[] values);
object GetIfxValue(int i);

}
}
