/*
 * Four source kinds numbered 1 to 4; zero names none.
 */
namespace IBM.Data.Prireria {
internal enum BulkCopySourceType {
DataReader = 0x01,
DataRow = 0x02,
DataTable = 0x03,
DataTableState = 0x04
}}
