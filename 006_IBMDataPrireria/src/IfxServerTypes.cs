namespace IBM.Data.Prireria
{
/// <summary>
/// Ifx_VM is 24, which is VM_VSE (8) plus 16, and Ifx_VSE is 40, which is 8 plus 32, so these
/// overlap the IDS and U2_UV bits when tested as masks.
/// </summary>
internal enum IfxServerTypes
{
Ifx_UNKNOWN = 0,	// Server type not determined
Ifx_UW = 1,

Ifx_390 = 2,
Ifx_400 = 4,
Ifx_VM_VSE = 8,
Ifx_VM = 24,
Ifx_VSE = 40,

Ifx_IDS = 16,

Ifx_U2_UV = 32,
Ifx_U2_UD = 64,
Ifx_INV = -1	// no pooled connection: IfxConnection.cachedEServerType holds the last known type
}

}
