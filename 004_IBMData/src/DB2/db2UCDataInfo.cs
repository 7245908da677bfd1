/*
 * A node with two separate next pointers, so it can sit on two singly linked chains at once, and a
 * list head that keeps first and last pointers for each chain.
 */
using System;

namespace IBM.Data.DB2
{
  internal struct db2UCDataInfo
  {
    unsafe internal db2UCDataInfo* pNextExtDta;
    unsafe internal db2UCDataInfo* pNextBoundPrgRef;

    internal db2UCDataSourceInfo sourceInfo;
    internal db2UCDataAppInfo appInfo;
  }

internal struct db2UCDataInfoList
{
  unsafe internal db2UCDataInfo* pFirstExtDta;
  unsafe internal db2UCDataInfo* pLastExtDta;

  unsafe internal db2UCDataInfo* pFirstBoundPrgRef;
  unsafe internal db2UCDataInfo* pLastBoundPrgRef;
  internal Int32    iAllocated;
  internal Int32    iUsed;
  internal Int32    iCurrent;

  internal db2UCDataInfo info;
}
}
