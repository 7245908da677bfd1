/*
 * Writes the wrapper's current value into the parameter's native buffer at paramInfo.pData, in the
 * layout chosen by m_dwType, and records the byte count in iDataLength. A few cases also set
 * cType. Fixed-size values go straight into the existing buffer. Variable-length text and byte
 * values first call EnsureAlloc on the shared pool so pData has room for them. An unexpected type
 * is only traced, and paramInfo keeps whatever it already held.
 */
using System;
using System.Runtime.Versioning;
using System.Security;

namespace IBM.Data.Prireria
{
  // Marshalling of a wrapped value into a parameter's native buffer.
  internal sealed partial class IfxDataWrapper
  {
    [ResourceExposure(ResourceScope.None)]
    [SecuritySafeCritical]
    internal void MarshalToNative(ref IfxParamInfo paramInfo)
    {
      unsafe
      {
        switch (m_dwType)
        {
          case DWTypes.Int32:
            {
              *(int*)paramInfo.pData = m_Int32Value;
              paramInfo.iDataLength = sizeof(int);
              break;
            }
          case DWTypes.Int16:
            {
              *(short*)paramInfo.pData = m_Int16Value;
              paramInfo.iDataLength = sizeof(short);
              break;
            }
          case DWTypes.IfxDecimal:
            // Below precision 30 the value is written as a 16-byte .NET decimal and cType is set
            // to 26. Otherwise it is sent as UTF-16 text.
            if (m_IfxDecimalValue.Precision < 30)
            {
              *(decimal*)paramInfo.pData = (decimal)m_IfxDecimalValue;
              paramInfo.iDataLength = sizeof(decimal);
              paramInfo.cType = 26;
            }
            else
            {
              String decimalString = m_IfxDecimalValue.ToString();
              // The length is in chars, while iDataLength is in bytes. For example, "123.45" is 6
              // chars, so it takes 12 bytes. No terminator is written.
              int cValueLength = decimalString.Length;
              //Ensures memory space of length cValueLength * sizeof(char) is allocated at locator paramInfo.pData.  
              //Overwrites any previously allocated data
              paramInfo.EnsureAlloc(IfxConnPool._hEnvMemPool, cValueLength * sizeof(char));
              char* dest = (char*)paramInfo.pData;
              fixed (char* chfixed = decimalString)
              {
                for (int i = cValueLength - 1; i >= 0; i--)
                  (dest)[i] = chfixed[i];
              }
              paramInfo.iDataLength = cValueLength * sizeof(char);
            }
            break;
          case DWTypes.IfxDecimalFloat:
            byte[] decimalBytes = m_IfxDecimalFloatValue.RawValue;
            int iValueLength = 0;
            if (decimalBytes != null)
              iValueLength = decimalBytes.Length;
            // The exception is only traced, not thrown. With a null or empty RawValue the copy
            // loop does nothing and iDataLength ends as 0.
            if (iValueLength <= 0)
              ADP.TraceException(new Exception("iValueLength should always be greater than 0. Current value is " + iValueLength));
            byte* decimalFloatDestination = (byte*)paramInfo.pData;
            fixed (byte* byteValue = decimalBytes)
            {
              // The bytes are reversed. Destination byte i gets source byte iValueLength-1-i, so
              // the last RawValue byte lands first.
              for (int i = iValueLength - 1; i >= 0; i--)
                decimalFloatDestination[i] = byteValue[iValueLength - 1 - i];
            }
            paramInfo.iDataLength = iValueLength;
            break;
          case DWTypes.Int64:
            {
              *(long*)paramInfo.pData = m_Int64Value;
              paramInfo.iDataLength = sizeof(long);
              break;
            }
          case DWTypes.Double:
            {
              *(double*)paramInfo.pData = m_DoubleValue;
              paramInfo.iDataLength = sizeof(double);
              break;
            }
          case DWTypes.IfxReal370:
            {
              //Assignment for union fields is somehow not working, hence casting it to double and then assigning
              *(double*)paramInfo.pData = (double)m_IfxReal370Value;
              paramInfo.iDataLength = sizeof(double);
              paramInfo.cType = 15;
              break;
            }
          case DWTypes.Single:
            {
              *(float*)paramInfo.pData = m_SingleValue;
              paramInfo.iDataLength = sizeof(float);
              break;
            }
          case DWTypes.DateTime:
            {
              // Only year, month and day are written, as three shorts (6 bytes), and the time part
              // is dropped. The value comes from m_IfxDateTimeValue.
              DateTime tmp = (DateTime)m_IfxDateTimeValue;
              short* dest = (short*)paramInfo.pData;
              *dest = (short)tmp.Year;
              *(dest + 1) = (short)tmp.Month;
              *(dest + 2) = (short)tmp.Day;
              paramInfo.iDataLength = 6;
              break;
            }
          case DWTypes.IfxDateTime:
            {
              DateTime tmp = (DateTime)m_IfxDateTimeValue;
              DateTime newDate = new DateTime(tmp.Year, tmp.Month, tmp.Day, tmp.Hour, tmp.Minute, tmp.Second);
              // diff is the sub-second part in 100 ns ticks, and multiplying by 100 gives
              // nanoseconds. For example, 0.5 s is 5,000,000 ticks, which becomes 500,000,000.
              long diff = tmp.Ticks - newDate.Ticks;
              short* destTs = (short*)paramInfo.pData;
              // Six shorts fill bytes 0–11, and the uint fraction sits at byte 12, for 16 bytes in
              // all.
              uint* fractionPtr = (uint*)(destTs + 6);
              *destTs = (short)tmp.Year;
              *(destTs + 1) = (short)tmp.Month;
              *(destTs + 2) = (short)tmp.Day;
              *(destTs + 3) = (short)tmp.Hour;
              *(destTs + 4) = (short)tmp.Minute;
              *(destTs + 5) = (short)tmp.Second;
              *(fractionPtr) = (uint)(diff * 100);
              paramInfo.iDataLength = 16;
              break;
            }
          case DWTypes.IfxDateTimeExt:
            {
              bool is24hrTime = m_IfxDateTimeValue.Is24hrFormat;
              DateTime tmp = m_IfxDateTimeValue.InternalDateTime;
              short* destTsExt = (short*)paramInfo.pData;
              // The layout is six shorts followed by two uints, for 20 bytes. The second uint
              // carries digits beyond the sixth fractional place.
              uint* fractionPtrExt = (uint*)(destTsExt + 6);
              //!!! Please refer to http://en.wikipedia.org/wiki/Microseconds before changing the logic involving double.Parse for computations 
              if (m_IfxDateTimeValue.Precision < 7)
              {
                // The digits are scaled up to nanoseconds. For example, with Precision 3 and
                // Fraction "123", 123×1000 = 123000, and ×10^3 gives 123,000,000.
                uint fraction = uint.Parse(m_IfxDateTimeValue.Fraction) * 1000;
                if (m_IfxDateTimeValue.Precision < 6)
                  fraction = (uint)((fraction * Math.Pow(10, 6 - m_IfxDateTimeValue.Precision)));
                *fractionPtrExt = fraction;
                *(fractionPtrExt + 1) = 0;
              }
              else
              {
                *fractionPtrExt = uint.Parse(m_IfxDateTimeValue.Fraction.Substring(0, 6)) * 1000;
                // The digits past the sixth are scaled the same way against 12 places. For
                // example, with Precision 9 and Fraction "123456789", the first word is 123456000
                // and the second is 789×1000×10^3 = 789,000,000.
                uint f2 = uint.Parse(m_IfxDateTimeValue.Fraction.Substring(6, m_IfxDateTimeValue.Precision - 6)) * 1000;
                if (m_IfxDateTimeValue.Precision < 12)
                  f2 = (uint)((f2 * Math.Pow(10, 12 - m_IfxDateTimeValue.Precision)));
                *(fractionPtrExt + 1) = f2;
              }
              *destTsExt = (short)tmp.Year;
              *(destTsExt + 1) = (short)tmp.Month;
              *(destTsExt + 2) = (short)tmp.Day;
              *(destTsExt + 3) = (short)tmp.Hour;
              *(destTsExt + 4) = (short)tmp.Minute;
              *(destTsExt + 5) = (short)tmp.Second;

              // In 24-hour-end form the hour is overwritten with 24 and both fraction words are
              // zeroed, while the minutes and seconds keep what was written above.
              if (is24hrTime == true)
              {
                *(destTsExt + 3) = (short)24;
                //reset succeeding values
                *(fractionPtrExt) = (uint)0;
                *(fractionPtrExt + 1) = (uint)0;
              }
              paramInfo.iDataLength = 20;
              break;
            }

          case DWTypes.TimeSpan:
            {
              // Only the Hours, Minutes and Seconds components are written. Days is dropped, so 1
              // day 2 hours is sent as hour 2.
              TimeSpan tmp = m_TimeSpanValue;
              short* dest = (short*)paramInfo.pData;
              *dest = (short)tmp.Hours;
              *(dest + 1) = (short)tmp.Minutes;
              *(dest + 2) = (short)tmp.Seconds;
              paramInfo.iDataLength = 6;
              break;
            }
          case DWTypes.String:
            {
              // m_IfxClob must be set before marshaling a String type. Its Value is dereferenced
              // with no null check.
              String tmp = m_IfxClob.Value;
              // A single char is written into the existing buffer with no EnsureAlloc. Every other
              // length, including 0, goes through EnsureAlloc first.
              if (tmp.Length == 1)
              {
                char* dest = (char*)paramInfo.pData;
                *dest = tmp[0];
                paramInfo.iDataLength = sizeof(char);
              }
              else
              {
                int cValueLength = tmp.Length;
                //Ensures memory space of length cValueLength * sizeof(char) is allocated at locator paramInfo.pData.  
                //Overwrites any previously allocated data
                paramInfo.EnsureAlloc(IfxConnPool._hEnvMemPool, cValueLength * sizeof(char));
                char* dest = (char*)paramInfo.pData;
                fixed (char* chfixed = tmp)              // pinning the string inside fixed block
                {
                  for (int i = cValueLength - 1; i >= 0; i--)
                    (dest)[i] = chfixed[i];
                }
                paramInfo.iDataLength = cValueLength * sizeof(char);
              }
              break;
            }
          case DWTypes.Bytes:
          case DWTypes.RowId:
            {
              byte[] tmp = m_IfxBlob.InternalBytes;
              int cValueLength = tmp.Length;
              // An empty array skips both the allocation and the copy, which leaves iDataLength at
              // 0.
              if (cValueLength > 0)
              {
                paramInfo.EnsureAlloc(IfxConnPool._hEnvMemPool, cValueLength);
                byte* dest = (byte*)paramInfo.pData;
                fixed (byte* b = tmp)
                {
                  for (int i = cValueLength - 1; i >= 0; i--)
                    (dest)[i] = b[i];
                }
              }
              paramInfo.iDataLength = cValueLength;
              break;
            }
          default:
            // The exception is traced but not thrown, so binding goes on with paramInfo unchanged.
            ADP.TraceException(new Exception("IfxDataWrapper.MarshalToNative encountered an unexpected DWTypes: " + m_dwType.ToString()));
            break;
        }
      }
    }
  
  }
}
