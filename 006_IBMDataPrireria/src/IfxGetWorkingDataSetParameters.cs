/*
 * Gathers one statement handle with several pointers, including those to CLI_GETDATAINFO,
 * CLIENT_LOCATOR_INFO and CLI_COLUMNMASK, into one block. It leads with a 32-bit size field and
 * uses default sequential layout, so field order fixes the offsets.
 */
using System;
using db2UCDataInfoList = IBM.Data.DB2.db2UCDataInfoList;

namespace IBM.Data.Prireria
{
internal unsafe struct IfxGetWorkingDataSetParameters
{
internal Int32 iSize;
internal IntPtr hStmt;
internal IntPtr pStmtInfoOut;
internal IntPtr pOutputDD;
internal IntPtr pszCursorName;
internal CLI_GETDATAINFO* pGetDataInfo;
internal CLIENT_LOCATOR_INFO* pLocatorInfo;
internal CLI_COLUMNMASK* pGetDataColMask;
internal db2UCDataInfoList* pDataInfoList;
internal Sqlocvcbx* pConvCB;
internal byte* pScratchBuffer;
internal byte* pBigScratchBuffer;

}}
