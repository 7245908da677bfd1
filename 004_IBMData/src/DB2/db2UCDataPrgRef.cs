/*
 * Eight single-byte fields instead of an array keep the value inline and blittable inside
 * db2UCDataSourceInfo.
 */
using System;

namespace IBM.Data.DB2
{
  internal struct db2UCDataPrgRef
  {
    internal Byte element0;
    internal Byte element1;
    internal Byte element2;
    internal Byte element3;
    internal Byte element4;
    internal Byte element5;
    internal Byte element6;
    internal Byte element7;
  }
}
