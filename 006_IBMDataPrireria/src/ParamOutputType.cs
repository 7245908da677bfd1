namespace IBM.Data.Prireria
{
/// <summary>
/// Selects which type family an output parameter reports, with Default at zero for an unset field.
/// </summary>
internal enum ParamOutputType
{
Default = 0,
DbType = 1,
IfxType = 2,
NetType = 3 // IfxParameter.IfxTypeOutput set false: the .NET type
}}
