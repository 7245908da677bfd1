/*
 * Explicit-layout struct that stores the selector at offset 0 and overlays every attribute value
 * at offset 8, so only the member chosen by whichAttribute has meaning at a time.
 */
namespace IBM.Data.DB2.iSeries
{
    using System;
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Explicit, CharSet = CharSet.Unicode)]
    internal struct MpDcApplyAttributes
    {
        [FieldOffset(0)]
        internal short whichAttribute;
        /// <summary>
        /// Placing the overlay at offset 8 keeps the pointer members 8-byte aligned on 64-bit
        /// processes.
        /// </summary>
        [FieldOffset(8)]
        internal IntPtr eWLMcorrelator;
        [FieldOffset(8)]
        internal IntPtr specialRegisterValue;
        [FieldOffset(8)]
        internal short concurrentAccessResolution;
        [FieldOffset(8)]
        internal UInt16 xmlCCSID;
        /// <summary>
        /// Marshalled as a single byte, so only the first byte at offset 8 is written.
        /// </summary>
        [FieldOffset(8)]
        [MarshalAs(UnmanagedType.U1)]
        internal bool xmlWhitespaceOption;
        [FieldOffset(8)]
        internal short xmlDeclarationOption;
    }
}
