/*
 * Fills a caller-owned native array of CSM_LOBPOSN entries, one per XML column, to describe where
 * each value is placed. Each Add call writes the slot at m_iUsed and moves on, always with row 1
 * and a 1-based column number. NumLobs counts only the entries added by AddXml and AddZeroLenXml,
 * so it can be lower than the number of filled slots. Reset must be called before the same object
 * fills the array again; it does not change the pointer or the entries already written.
 */
using System;
using System.Security;
using System.Security.Permissions;

namespace IBM.Data.Prireria
{
    [SecuritySafeCritical]
    internal sealed class IfxCsmLobPosnInfo
    {
        const uint IfxUC_CCB_LOBPOSN_BUFFER_CSM = 0x00000001;
        const uint IfxUC_CCB_LOBPOSN_PROCESSED = 0x00000002;
        const uint IfxUC_CCB_LOBPOSN_ZERO_LENGTH = 0x00000004;
        
        uint m_uiNumNonNullLobs;
        /// <summary>
        /// Index of the next free slot; the array behind m_pCsmLobPosn must have room for one entry
        /// per Add call.
        /// </summary>
        int m_iUsed;

        unsafe internal CSM_LOBPOSN* m_pCsmLobPosn = null;
        
        internal unsafe IfxCsmLobPosnInfo (CSM_LOBPOSN *pCsmLobPosn)
        {                                                    
            bool flagOn01 = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong flow01 = 0;
            if(flagOn01) 
                IfxTrace.PDEntry(0x1aa2029c);
            
            CsmLobPosnInfoPtr = pCsmLobPosn;
            
            if(flagOn01)
                IfxTrace.PDExit(0x1aa2029c, 0, flow01);
        }

        internal unsafe CSM_LOBPOSN *CsmLobPosnInfoPtr
        {
            get
            {
                return m_pCsmLobPosn;
            }
            set
            {
                m_pCsmLobPosn = value;
            }
        }

        internal void Reset()
        {                       
            //Reset all variables used by CsmLobPosnInfo
            m_iUsed = 0;
            m_uiNumNonNullLobs = 0;
        }

        internal uint NumLobs
        {
            get
            {               
                bool flagOn2 = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong flow2 = 0;
                if(flagOn2) 
                    IfxTrace.PDEntry1(0x1aa202a0, 3, 0, (object)m_uiNumNonNullLobs);

                if(flagOn2)
                    IfxTrace.PDExit(0x1aa202a0, 0, flow2);
                return m_uiNumNonNullLobs;
            }
        }
        
        internal unsafe void AddXml(int column)
        {                        
            bool flagOn3 = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong flow3 = 0;
            if(flagOn3) 
                IfxTrace.PDEntry1(0x1aa2029d, 13, 0, (object)column);

            // Column 0 is stored as 1, since the entries use 1-based column numbers.
            m_pCsmLobPosn[m_iUsed].iRow = 1;
            m_pCsmLobPosn[m_iUsed].iColumn = (uint)(column + 1);
            m_pCsmLobPosn[m_iUsed].bfFlags = IfxUC_CCB_LOBPOSN_BUFFER_CSM;           
            m_uiNumNonNullLobs++;
            m_iUsed++;                      

            if(flagOn3)
                IfxTrace.PDExit1(0x1aa2029d, 0, flow3, 13, 0, (object)m_iUsed);
        }

        //This is XML type - XDR size is 0
        internal unsafe void AddZeroLenXml(int column)
        {
            bool flagOn4 = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong flow4 = 0;
            if(flagOn4) 
                IfxTrace.PDEntry1(0x1aa2029e, 13, 0, (object)column);

            m_pCsmLobPosn[m_iUsed].iRow = 1;
            m_pCsmLobPosn[m_iUsed].iColumn = (uint)(column + 1);
            // Same as AddXml plus the zero-length flag, and it still counts toward NumLobs.
            m_pCsmLobPosn[m_iUsed].bfFlags = IfxUC_CCB_LOBPOSN_BUFFER_CSM | IfxUC_CCB_LOBPOSN_ZERO_LENGTH;                        
            m_uiNumNonNullLobs++;
            m_iUsed++;
            if(flagOn4)
                IfxTrace.PDExit1(0x1aa2029e, 0, flow4, 13, 0, (object)m_iUsed);
        }

        internal unsafe void AddNullXml(int column)
        {
            bool flagOn5 = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong flow5 = 0;
            if(flagOn5)                
                IfxTrace.PDEntry1(0x1aa2029f, 13, 0, (object)column);
            
            m_pCsmLobPosn[m_iUsed].iRow = 1;
            m_pCsmLobPosn[m_iUsed].iColumn = (uint)(column + 1);
            // A null value gets a slot with no flags and is left out of the non-null count, so
            // after AddXml, AddNullXml and AddXml m_iUsed is 3 but NumLobs is 2.
            m_pCsmLobPosn[m_iUsed].bfFlags = 0;
            m_iUsed++;
            if(flagOn5)
                IfxTrace.PDExit1(0x1aa2029f, 0, flow5, 13, 0, (object)m_iUsed);
        }
    }
}
