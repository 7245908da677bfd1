/*
 * Implicit values 0 to 3; Insert is the default.
 */
namespace IBM.Data.Prireria
{
internal enum ParamsForOp
{
Insert,
DeleteDynamic,
UpdateWCO,
UpdateDynamic
}}
