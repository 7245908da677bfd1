/*
 * Mirrors a native structure in sequential layout packed to 8, so field order and types fix every
 * byte offset that native code reads. It holds a buffer pointer with 64-bit byte counters, eight
 * single-byte dangling fields with a 16-bit count, locator and code-page fields, and an embedded
 * CLI_GETDATA_NOTOTAL_SPLIT. Because the eight bytes are separate fields rather than an array,
 * they stay inline in the struct.
 */
using System;
using System.Runtime.InteropServices;

namespace IBM.Data
{
[StructLayout(LayoutKind.Sequential, Pack = 8, CharSet=CharSet.Ansi)]
internal struct CLI_GETDATAINFO
{
internal Int32 fState;
internal unsafe byte * pszBuffer;
internal Int64 iBufferSize;
internal Int64 iTotalBytes;
internal Int64 iTotalBytesOut;
internal Int64 iBytesProcessed;
internal Int64 iBytesReturned;
internal Byte szDanglingBytes1;
internal Byte szDanglingBytes2;
internal Byte szDanglingBytes3;
internal Byte szDanglingBytes4;
internal Byte szDanglingBytes5;
internal Byte szDanglingBytes6;
internal Byte szDanglingBytes7;
internal Byte szDanglingBytes8;
internal Int16 iDanglingBytes;
internal Int32 iLocatorValue;
internal Int32 iLocatorLength;
internal Int32 iLocatorStart;
internal Int32 iLocatorRange;
internal Int16 fCTypeLocator;
internal Int64 iRowGetData;
internal Int64 iColGetData;
internal Int32 uiXMLDeclByteLen;
internal unsafe byte * pszXMLDecl;
internal Int16 fCTypeGetData;
internal Int32 iSourceCodePage;
internal Int32 iTargetCodePage;
internal Int32 cbNullTerminate;
internal Byte fConvFile;
internal Byte fCPConv;
internal Byte fHexConv;
internal Byte fNoTotal;
internal Double dConvFactor;
private CLI_GETDATA_NOTOTAL_SPLIT NoTotalDangling;
}}
