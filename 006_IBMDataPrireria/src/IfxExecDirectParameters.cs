using System;
using System.Runtime.InteropServices;

namespace IBM.Data.Prireria
{
#region IfxExecDirectParameters

// DANGER! Do NOT move anything around in this struct as it is mapped to an
// unmanaged memory layout.
[StructLayout(LayoutKind.Sequential)]
unsafe internal struct IfxExecDirectParameters
{
//
// Fields
//

    internal int iSize;
    /// <summary>
    /// The memory layout is sequential, so every field here must match the native declaration in
    /// order and width.
    /// </summary>
    internal IntPtr hStmt;
    internal char* pszStatementText;
    internal int iNumParams;
    /// <summary>
    /// Points to iNumParams consecutive records, and must stay pinned until the native call
    /// returns.
    /// </summary>
    internal IfxParamInfo* pParamInfo;

    // Values require special handling to be passed to CLI via the CF Wrapper.
    internal int bfCommandBehavior;
    /// <summary>
    /// Held as int rather than IfxCursorType so that the field width stays fixed for the native
    /// side.
    /// </summary>
    internal int cursorType;
    internal int bfCmdProperties;

    internal int commandTimeoutValue;

    internal int iMaxRows;
    /// <summary>
    /// Filled in by the native side after execution; any input value is overwritten.
    /// </summary>
    internal int iRowsAffected; // Out

    // A bit field which stores several binary values controlling this opearation.
    //   For example: this is where we tell the CLI wrapper that the SQL command
    //                about to be executed is a batch.
    internal int bfFlags;
}//---- IfxExecDirectParameters ----

#endregion
}//----- namespace IBM.Data.Prireria ----
