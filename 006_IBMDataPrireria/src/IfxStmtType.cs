/*
 * Delete and DeleteSearched share 0x0008, and Update and UpdateSearched share 0x0013.
 */
namespace IBM.Data.Prireria
{
internal enum IfxStmtType {
Undefined = 0x0000,
Delete  = 0x0008,
DeleteSearched  = 0x0008,
Insert  = 0x000f,
Select  = 0x0012,
Update  = 0x0013,
UpdateSearched  = 0x0013,
UpdatePositioned  = 0x0014,
Call            = 0x0018


}}
