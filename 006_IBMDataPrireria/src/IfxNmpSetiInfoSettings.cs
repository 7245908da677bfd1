namespace IBM.Data.Prireria
{
/// <remarks>Used as part of <see cref="IfxNmpSetiInfo"/>
/// </remarks>
internal enum IfxNmpSetiInfoSettings
{
// no settings
NO_SETIINFO     = 0x0,

// sets the client user
CLIENTUSER      = 0x1,

// sets the workstation name
WRKSTNNAME      = 0x2,

// sets the account string
ACCTSTR         = 0x4,

// sets the program name
APPLNAME        = 0x8
}}
