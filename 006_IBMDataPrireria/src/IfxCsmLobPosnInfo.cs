/*
 * Fills a caller-supplied CSM_LOBPOSN array with one entry per XML column of row 1, and counts the
 * entries that hold non-null values. The array is attached through the constructor or the pointer
 * property. Each Add method writes the slot at m_iUsed (row, one-based column, flags) and then
 * advances that index. Reset rewinds the index and the count so the same array can be filled
 * again, and the array must have room for every entry added before then.
 */
using System;
using System.Security.Permissions;

namespace IBM.Data.Prireria
{
  internal sealed class IfxCsmLobPosnInfo
  {

    private const uint IfxUC_CCB_LOBPOSN_BUFFER_CSM = 1;
    private const uint IfxUC_CCB_LOBPOSN_PROCESSED  = 2;
    private const uint IfxUC_CCB_LOBPOSN_ZERO_LENGTH  = 4;

    /// <summary>
    /// Only AddXml and AddZeroLenXml raise this count, so NumLobs can be smaller than the number of
    /// entries written.
    /// </summary>
    private UInt32 m_uiNumNonNullLobs=0;
    /// <summary>
    /// Index of the next free slot in the array, which is also the number of entries written since
    /// the last Reset.
    /// </summary>
    private int m_iUsed=0;
    unsafe internal CSM_LOBPOSN *m_pCsmLobPosn=null;

    unsafe internal IfxCsmLobPosnInfo(CSM_LOBPOSN *pCsmLobPosn)
    {
      bool bOn = IfxTrace.IsTraceOn();
      ulong ulTimeStart=0; 
      if(bOn)
      {
        IfxTrace.PDEntry(446825114);
      }
      CsmLobPosnInfoPtr=pCsmLobPosn;
      if(bOn)
      {
        IfxTrace.PDExit(446825114, 0, ulTimeStart);
      }
    }

    internal unsafe CSM_LOBPOSN *CsmLobPosnInfoPtr
    {
      get {
        return m_pCsmLobPosn;
      }
      set {
        m_pCsmLobPosn=value;
      }
    }

    internal void Reset()
    {
      m_iUsed=0;
      m_uiNumNonNullLobs=0;
    }

    internal UInt32 NumLobs
    {
      get
      {
        bool bOn = IfxTrace.IsTraceOn();
        ulong ulTimeStart=0; 
        if(bOn)
        {
          IfxTrace.PDEntry1(446825118, 
            3, 
            0, m_uiNumNonNullLobs);
        }
        if(bOn)
        {
          IfxTrace.PDExit(446825118, 0, ulTimeStart);
        }
        return m_uiNumNonNullLobs;
      }
    }

    unsafe internal void AddXml(int column)
    {
      bool bOn = IfxTrace.IsTraceOn();
      ulong ulTimeStart=0; 
      if(bOn)
      {
        IfxTrace.PDEntry1(446825115, 
          13, 
          0, column);
      }
      m_pCsmLobPosn[m_iUsed].iRow=1;
      // The column is stored one-based, so column 0 is written as 1.
      m_pCsmLobPosn[m_iUsed].iColumn=(uint)(column+1);
      m_pCsmLobPosn[m_iUsed].bfFlags=IfxUC_CCB_LOBPOSN_BUFFER_CSM;
      m_uiNumNonNullLobs++;
      m_iUsed++;
      if(bOn)
      {
        IfxTrace.PDExit1(446825115, 0, ulTimeStart, 13, 0,
          m_iUsed);
      }
    }

    unsafe internal void AddZeroLenXml(int column)
    {
      bool bOn = IfxTrace.IsTraceOn();
      ulong ulTimeStart=0; 
      if(bOn)
      {
        IfxTrace.PDEntry1(446825116, 
          13, 
          0, column);
      }
      m_pCsmLobPosn[m_iUsed].iRow=1;
      m_pCsmLobPosn[m_iUsed].iColumn=(uint)(column+1);
      // A zero-length value sets both bits, giving flags 1|4 = 5.
      m_pCsmLobPosn[m_iUsed].bfFlags=(IfxUC_CCB_LOBPOSN_BUFFER_CSM|IfxUC_CCB_LOBPOSN_ZERO_LENGTH);
      m_uiNumNonNullLobs++;
      m_iUsed++;
      if(bOn)
      {
        IfxTrace.PDExit1(446825116, 0, ulTimeStart, 13, 0,
          m_iUsed);
      }
    }

    unsafe internal void AddNullXml(int column)
    {
      bool bOn = IfxTrace.IsTraceOn();
      ulong ulTimeStart=0; 
      if(bOn)
      {
        IfxTrace.PDEntry1(446825117, 
          13, 
          0, column);
      }
      m_pCsmLobPosn[m_iUsed].iRow=1;
      m_pCsmLobPosn[m_iUsed].iColumn=(uint)(column+1);
      // A null entry has no flags and is left out of the non-null count.
      m_pCsmLobPosn[m_iUsed].bfFlags=0;
      m_iUsed++;
      if(bOn)
      {
        IfxTrace.PDExit1(446825117, 0, ulTimeStart, 13, 0,
          m_iUsed);
      }
    }
  };
}
