/*
 * Converts parameter values into the typed fields and unmanaged buffers of an MpDcData record that
 * gets bound to a statement. normalizeData first reduces a value to a base .NET type or reports
 * database NULL. convertToIntermediateType coerces a value to the .NET type that suits a declared
 * iDB2DbType. The set methods then switch on ds.pcType, often refined by ds.hostType after
 * NormalizeSqlType, and either fill one numeric field or allocate memory into ds.pointer with its
 * byte count in ds.length. Packed and zoned targets go through NormalizeNumericString and
 * applyPrecisionScale, binary string targets go through ConvertStringToPtr, and locator targets
 * stream their data in lobBlockSize chunks through CwbDc.WriteLobData before the locator number is
 * stored in ds.
 */
using System;
using System.Text;
using System.Data;
using System.Runtime.InteropServices;
using System.Globalization;

namespace IBM.Data.DB2.iSeries
{
  /// <summary>
  /// Holds no state and every member is static. A set method expects ds.pcType and ds.hostType to
  /// be filled in already and, for locator targets, expects cmd.m_paramColInfo to hold the locator
  /// for the parameter index.
  /// </summary>
  internal class MPParamConverter
  {

    //---------------------------------------------------------------------
    // normalizeData 
    //
    // Purpose: To convert parameter data to a supported type and implements
    //          the logic for writing a DBNull into the database.
    //
    // Parameters:
    //   IN data - parameter to be converted
    //
    // Returns:
    //   bool - true if the value is database NULL
    //          false if the value is a non-NULL value
    //
    //---------------------------------------------------------------------    
    //
    internal static bool normalizeData(ref Object data)
    {
      // A null reference counts as database NULL, so data stays null and true is returned with no
      // further checks.
      if (data == null)
      {
        return true;
      }

      // Every test below compares the exact runtime type, so derived types and enum values match
      // no branch. An enum value such as a DayOfWeek falls through to the NotSupportedException at
      // the end rather than being read as its underlying integer.
      Type t = data.GetType();

      //
      // Basic value types
      //
      if (t == typeof(char) ||
          t == typeof(string) ||
          t == typeof(decimal) ||
          t == typeof(double) ||
          t == typeof(float) ||
          t == typeof(byte) ||
          t == typeof(byte[]) ||
          t == typeof(Int16) ||
          t == typeof(Int32) ||
          t == typeof(Int64) ||
          t == typeof(DateTime) ||
          t == typeof(bool))
      {
        // These types are returned unchanged with false; they match the parameter types that the
        // set methods below accept directly.
        return false;
      }
      if (t == typeof(UInt16))
      {
        // Unsigned values are narrowed to the signed type of the same width, and Convert checks
        // the range, so a UInt16 of 40000 raises OverflowException instead of wrapping to a
        // negative number.
        data = Convert.ToInt16(data);
        return false;
      }
      if (t == typeof(UInt32))
      {
        // Likewise, a UInt32 above 2147483647 raises OverflowException here.
        data = Convert.ToInt32(data);
        return false;
      }
      if (t == typeof(UInt64))
      {
        // A UInt64 above Int64.MaxValue raises OverflowException here.
        data = Convert.ToInt64(data);
        return false;
      }
      if (t == typeof(char[]))
      {
        // A char array is replaced by the string made of its characters, so any later step handles
        // it as a string.
        data = charArrayToString((Char[])data);
        return false;
      }
      if (t == typeof(sbyte))
      {
        // Convert.ToByte rejects negative sbyte values: -1 raises OverflowException, while 0 to
        // 127 keep their value.
        data = Convert.ToByte(data);
        return false;
      }
      if (t == typeof(sbyte[]))
      {
        // Each element gets the same range check, so one negative element makes the whole array
        // fail.
        data = convertSByteArray((sbyte[])data);
        return false;
      }
      //
      // DBNull
      //
      if (t == typeof(DBNull))
      {
        // DBNull means database NULL, and data is left holding the DBNull instance.
        return true;
      }

      //
      // iDB2Types
      //
      if (t == typeof(iDB2BigInt))
      {
        // Each wrapper branch tests IsNull before reading the payload. A null wrapper therefore
        // reports NULL and leaves data holding the wrapper itself.
        iDB2BigInt d = (iDB2BigInt)data;
        if (d.IsNull) return true;
        // A non-null wrapper is replaced by its Value, so later stages see only the plain .NET
        // value.
        data = ((iDB2BigInt)data).Value;
        return false;
      }
      if (t == typeof(iDB2Integer))
      {
        iDB2Integer d = (iDB2Integer)data;
        if (d.IsNull) return true;
        data = ((iDB2Integer)data).Value;
        return false;
      }
      if (t == typeof(iDB2SmallInt))
      {
        iDB2SmallInt d = (iDB2SmallInt)data;
        if (d.IsNull) return true;
        data = ((iDB2SmallInt)data).Value;
        return false;
      }
      if (t == typeof(iDB2Decimal))
      {
        iDB2Decimal d = (iDB2Decimal)data;
        if (d.IsNull) return true;
        // The decimal, numeric and decimal floating point wrappers are replaced by their ToString
        // text instead of Value, so any later step sees a string for these four types.
        data = ((iDB2Decimal)data).ToString();
        return false;
      }
      if (t == typeof(iDB2Numeric))
      {
        iDB2Numeric d = (iDB2Numeric)data;
        if (d.IsNull) return true;
        data = ((iDB2Numeric)data).ToString();
        return false;
      }
      if (t == typeof(iDB2DecFloat16))
      {
        iDB2DecFloat16 d = (iDB2DecFloat16)data;
        if (d.IsNull) return true;
        data = ((iDB2DecFloat16)data).ToString();
        return false;
      }
      if (t == typeof(iDB2DecFloat34))
      {
        iDB2DecFloat34 d = (iDB2DecFloat34)data;
        if (d.IsNull) return true;
        data = ((iDB2DecFloat34)data).ToString();
        return false;
      }
      if (t == typeof(iDB2Boolean))
      {
        iDB2Boolean d = (iDB2Boolean)data;
        if (d.IsNull) return true;
        data = ((iDB2Boolean)data).Value;
        return false;
      }
      if (t == typeof(iDB2Char))
      {
        iDB2Char d = (iDB2Char)data;
        if (d.IsNull) return true;
        data = ((iDB2Char)data).Value;
        return false;
      }

      if (t == typeof(iDB2VarChar))
      {
        iDB2VarChar d = (iDB2VarChar)data;
        if (d.IsNull) return true;
        data = ((iDB2VarChar)data).Value;
        return false;
      }

      if (t == typeof(iDB2Graphic))
      {
        iDB2Graphic d = (iDB2Graphic)data;
        if (d.IsNull) return true;
        data = ((iDB2Graphic)data).Value;
        return false;
      }
      if (t == typeof(iDB2VarGraphic))
      {
        iDB2VarGraphic d = (iDB2VarGraphic)data;
        if (d.IsNull) return true;
        data = ((iDB2VarGraphic)data).Value;
        return false;
      }
      if (t == typeof(iDB2DataLink))
      {
        iDB2DataLink d = (iDB2DataLink)data;
        if (d.IsNull) return true;
        data = ((iDB2DataLink)data).Value;
        return false;
      }
      if (t == typeof(iDB2CharBitData))
      {
        iDB2CharBitData d = (iDB2CharBitData)data;
        if (d.IsNull) return true;
        data = ((iDB2CharBitData)data).Value;
        return false;
      }
      if (t == typeof(iDB2VarCharBitData))
      {
        iDB2VarCharBitData d = (iDB2VarCharBitData)data;
        if (d.IsNull) return true;
        data = ((iDB2VarCharBitData)data).Value;
        return false;
      }
      if (t == typeof(iDB2Rowid))
      {
        iDB2Rowid d = (iDB2Rowid)data;
        if (d.IsNull) return true;
        data = ((iDB2Rowid)data).Value;
        return false;
      }


      if (t == typeof(iDB2Date))
      {
        iDB2Date d = (iDB2Date)data;
        if (d.IsNull) return true;
        // Date, time and timestamp wrappers are replaced by whatever ToNativeFormat returns, not
        // by Value.
        data = ((iDB2Date)data).ToNativeFormat();
        return false;
      }
      if (t == typeof(iDB2Time))
      {
        iDB2Time d = (iDB2Time)data;
        if (d.IsNull) return true;
        data = ((iDB2Time)data).ToNativeFormat();
        return false;
      }
      if (t == typeof(iDB2TimeStamp))
      {
        iDB2TimeStamp d = (iDB2TimeStamp)data;
        if (d.IsNull) return true;
        data = ((iDB2TimeStamp)data).ToNativeFormat();
        return false;
      }
      if (t == typeof(iDB2Real))
      {
        iDB2Real d = (iDB2Real)data;
        if (d.IsNull) return true;
        data = ((iDB2Real)data).Value;
        return false;
      }
      if (t == typeof(iDB2Double))
      {
        iDB2Double d = (iDB2Double)data;
        if (d.IsNull) return true;
        data = ((iDB2Double)data).Value;
        return false;
      }
      if (t == typeof(iDB2Binary))
      {
        iDB2Binary d = (iDB2Binary)data;
        if (d.IsNull) return true;
        data = ((iDB2Binary)data).Value;
        return false;
      }

      if (t == typeof(iDB2VarBinary))
      {
        iDB2VarBinary d = (iDB2VarBinary)data;
        if (d.IsNull) return true;
        data = ((iDB2VarBinary)data).Value;
        return false;
      }
      if (t == typeof(iDB2Blob))
      {
        iDB2Blob d = (iDB2Blob)data;
        if (d.IsNull) return true;
        data = ((iDB2Blob)data).Value;
        return false;
      }
      if (t == typeof(iDB2Clob))
      {
        iDB2Clob d = (iDB2Clob)data;
        if (d.IsNull) return true;
        data = ((iDB2Clob)data).Value;
        return false;
      }
      if (t == typeof(iDB2DbClob))
      {
        iDB2DbClob d = (iDB2DbClob)data;
        if (d.IsNull) return true;
        data = ((iDB2DbClob)data).Value;
        return false;
      }
      if (t == typeof(iDB2Xml))
      {
        iDB2Xml d = (iDB2Xml)data;
        if (d.IsNull) return true;
        data = ((iDB2Xml)data).Value;
        return false;
      }


      //
      // Unrecognized type
      //
      if (iDB2Trace.Logging)
        iDB2Trace.Log("MPParamConverter.normalizeData - invalid data type: " + t);

      // A type not handled above is named in an optional log line and then rejected with
      // NotSupportedException, so the method never returns for such input.
      throw new NotSupportedException(MPResourceManager.DataTypeInvalid);
    }


    //---------------------------------------------------------------------
    // convertToIntermediateType 
    //
    // Purpose: To convert parameter data of a non-iDB2 type to an appropriate
    //          normalized type for binding to the statement.
    //
    // Parameters:
    //   IN data  - parameter to be converted
    //   IN theiDB2Type - iDB2 type for the parameter, used to determine the conversion
    //
    // Returns:
    //   Object - The converted object
    //
    //---------------------------------------------------------------------    
    internal static Object convertToIntermediateType(Object data, iDB2DbType theiDB2Type)
    {
      if (iDB2Trace.Tracing)
        iDB2Trace.Trace("MPParamConverter.convertToIntermediateType - iDB2Type = " + theiDB2Type);

      // The switch is driven by the declared iDB2DbType, not by the runtime type of data. For
      // example, an Int32 declared as iDB2VarChar comes back as its string form.
      switch (theiDB2Type)
      {
        case iDB2DbType.iDB2Date:
        case iDB2DbType.iDB2Time:
        case iDB2DbType.iDB2TimeStamp:
          // Date and time targets receive the current-culture string of the value, so a DateTime
          // becomes text in the thread's date format rather than a fixed layout.
          return Convert.ToString(data);
        case iDB2DbType.iDB2Char:
        case iDB2DbType.iDB2VarChar:
        case iDB2DbType.iDB2Graphic:
        case iDB2DbType.iDB2VarGraphic:
        case iDB2DbType.iDB2Clob:
        case iDB2DbType.iDB2DbClob:
        case iDB2DbType.iDB2DataLink:
          // Character, graphic, character LOB and datalink targets also receive the string form of
          // the value.
          return Convert.ToString(data);
        case iDB2DbType.iDB2Real:
          // Convert.ToSingle parses strings with the current culture and raises FormatException
          // for text that is not a number.
          return Convert.ToSingle(data);
        case iDB2DbType.iDB2Decimal:
        case iDB2DbType.iDB2Numeric:
        case iDB2DbType.iDB2DecFloat16:
        case iDB2DbType.iDB2DecFloat34:
          // Decimal-style targets are carried as strings, like the matching wrappers in
          // normalizeData.
          return Convert.ToString(data);
        case iDB2DbType.iDB2Boolean:
          // Boolean is carried as a 16-bit integer, so true becomes 1 and false becomes 0. A
          // string such as "true" is parsed as a number and raises FormatException.
          return Convert.ToInt16(data);
        case iDB2DbType.iDB2Double:
          return Convert.ToDouble(data);
        case iDB2DbType.iDB2BigInt:
          return Convert.ToInt64(data);
        case iDB2DbType.iDB2Integer:
          // Integer targets use Convert's checked narrowing. A value out of range raises
          // OverflowException, and a fractional value is rounded to the nearest integer with
          // halves going to the even neighbour: 2.5 gives 2 and 3.5 gives 4.
          return Convert.ToInt32(data);
        case iDB2DbType.iDB2SmallInt:
          return Convert.ToInt16(data);
        case iDB2DbType.iDB2CharBitData:
        case iDB2DbType.iDB2VarCharBitData:
        case iDB2DbType.iDB2Rowid:
        case iDB2DbType.iDB2Binary:
        case iDB2DbType.iDB2VarBinary:
        case iDB2DbType.iDB2Blob:
        case iDB2DbType.iDB2Xml:

          // A byte array is returned as is for every binary, rowid and XML target.
          if (data.GetType() == typeof(Byte[]))
          {
            return (Byte[])data;
          }
          else if (data.GetType() == typeof(String))
          {
            // For the two bit-data types a string stays a string, which leaves its encoding to a
            // later step.
            if (theiDB2Type == iDB2DbType.iDB2CharBitData ||
                theiDB2Type == iDB2DbType.iDB2VarCharBitData)
            {
              return Convert.ToString(data);
            }


            // Other binary targets get the UTF-16 little-endian bytes of the string, so "AB"
            // becomes the four bytes 41 00 42 00.
            Byte[] b = System.Text.Encoding.Unicode.GetBytes((string)data);
            return b;
          }

          // Any other value is reduced to one byte through Convert.ToByte: an Int32 of 200 gives
          // the byte 200, while 300 raises OverflowException.
          return Convert.ToByte(data);

        // iDB2DbType members not listed above end here with InvalidCastException.
        default:
          if (iDB2Trace.Logging)
            iDB2Trace.Log("MPParamConverter.convertToIntermediateType -- error, unsupported data type mapping");
          throw (new System.InvalidCastException(MPResourceManager.UnsupportedDataType));
      }
    }    

    //---------------------------------------------------------------------
    // setString 
    //
    // Purpose: Converts a String to the data conversion type specified
    //          in the pcType bound variable.  The converted data is
    //          written to the database
    //
    // Parameters:
    //   IN parameterIndex  - parameter index of the parameter being set
    //   IN parmname - parameter name if one exists
    //   IN cmd - iDB2Command object for the current command
    //   IN str - String data to be modified
    //   INOUT ds - buffer to store the converted parameter
    //   IN jobccsid - the client's job's ccsid
    //   IN size - Size attribute if specified, otherwise -1
    //   IN precision - Precision attribute if specified, otherwise -1
    //   IN scale - Scale attribute if specified, otherwise -1
    //   IN lobBlockSize - the lob block size retrieved from CwbDc.
    //
    // Returns:
    //
    //---------------------------------------------------------------------    
    internal static void setString(int parameterIndex, string parmname, iDB2Command cmd, string str, ref MpDcData ds, UInt16 jobccsid, int size, byte precision, byte scale, uint lobBlockSize)
    {
      
      // The host type is normalized once, so every case below compares against the same DcSqlTypes
      // value.
      DcSqlTypes sqlType = iDB2DbTypeUtility.NormalizeSqlType(ds.hostType);

      // ds.pcType picks the form the value is bound in. Each case fills either a single numeric
      // field of ds or the pointer and length pair.
      switch (ds.pcType)
      {
        case DcPcTypes.CWBDC_C_WCHAR:

          // Packed and zoned targets need the text validated as a number and fitted to precision
          // and scale. Other wide-character targets are only truncated to size.
          if (sqlType == DcSqlTypes.CWBDC_SQLPacked ||
              sqlType == DcSqlTypes.CWBDC_SQLZoned)
          {
            string convertToCultureFormat = string.Empty;
            bool bRoundFlag = false;

            // NormalizeNumericString writes its result into convertToCultureFormat. Judging by the
            // exceptions below, return code 1 means the text is not a number and 2 means it does
            // not fit. The fourth argument is true here, while setDecimal, setSingle and setDouble
            // pass false.
            int rc = iDB2DecNumeric.NormalizeNumericString(str, ref convertToCultureFormat, iDB2DecNumeric.MaxPrecision, true, ref bRoundFlag);

            switch (rc)
            {
              case 1:
                if (iDB2Trace.Logging)
                  iDB2Trace.Log("MPParamConverter.setString: The string value is not recognized as a valid decimal or numeric number.  Value: " + str);

                throw (new System.FormatException(MPResourceManager.InvalidNumberFormat));
              case 2:
                if (iDB2Trace.Logging)
                  iDB2Trace.Log("MPParamConverter.setString: The string value cannot fit into this data type.  Value: " + str);

                throw (new ArgumentOutOfRangeException(MPResourceManager.InvalidDecimalRange));
            }

            // The normalized text is turned into invariant form before applyPrecisionScale,
            // because that method recognizes only '.' as the decimal point.
            convertToCultureFormat = numericHelperMethods.cultureSpecificToInvariant(convertToCultureFormat);


            // Fraction digits beyond scale are cut off, and a value with too many digits for
            // precision and scale raises OverflowException.
            str = applyPrecisionScale(convertToCultureFormat, precision, scale);
          }
          else if ((size > 0) && (size < str.Length))
          {
            // Size attribute was set and the string
            // length exceeds size, truncate the string
             str = str.Substring(0, size);
          }

          // ds.length counts UTF-16 bytes without the terminator, so "12.5" gives 8 even though
          // StringToHGlobalUni also writes a trailing null character.
          ds.length = (uint)((str.Length) * 2);
          ds.pointer = Marshal.StringToHGlobalUni(str);
          break;
        case DcPcTypes.CWBDC_C_BIGINT:
          // Convert.ToInt64 parses with the current culture. Text such as "12.5" or "abc" raises
          // FormatException, and digits beyond the Int64 range raise OverflowException.
          ds.int64_t = Convert.ToInt64(str);
          break;
        case DcPcTypes.CWBDC_C_LONG:
          // For CLOB and DBCLOB locators, the text is first streamed through CwbDc.WriteLobData
          // using the locator already held in m_paramColInfo. Only after that is the locator
          // number itself bound as the parameter value.
          if (sqlType == DcSqlTypes.CWBDC_SQLCLOBLocator ||
              sqlType == DcSqlTypes.CWBDC_SQLDBCLOBLocator)
          {
            writeCharLobData(str, cmd, parameterIndex, 
                    cmd.m_paramColInfo[parameterIndex].m_lobLocator, 
                    sqlType, 
                    lobBlockSize);
            ds.uint_t = (uint) cmd.m_paramColInfo[parameterIndex].m_lobLocator;

          }
          else if (sqlType == DcSqlTypes.CWBDC_SQLXMLLocator)
          {
            // XML locators go through writeCharXmlData, which may prepend an XML declaration and
            // uses m_xmlLocatorType as the SQL type of every chunk.
            writeCharXmlData(str, cmd, parameterIndex,
                    cmd.m_paramColInfo[parameterIndex].m_lobLocator,
                    cmd.m_paramColInfo[parameterIndex].m_xmlLocatorType,
                    lobBlockSize);
            ds.uint_t = (uint) cmd.m_paramColInfo[parameterIndex].m_lobLocator;

          }
          else
          {
            // Any other LONG target is parsed as a 32-bit integer with the current culture.
            ds.int_t = Convert.ToInt32(str);
          }
          break;
        case DcPcTypes.CWBDC_C_SHORT:
          ds.short_t = Convert.ToInt16(str);
          break;
        case DcPcTypes.CWBDC_C_DOUBLE:
          ds.double_t = Convert.ToDouble(str);
          break;
        case DcPcTypes.CWBDC_C_FLOAT:
          ds.float_t = Convert.ToSingle(str);
          break;
        case DcPcTypes.CWBDC_C_BOOLEAN:
          // The text is parsed by iDB2Boolean and bound as 1 for true and 0 for false.
          iDB2Boolean b = new iDB2Boolean(str);
          if (b.Value)
            ds.short_t = 1;
          else
            ds.short_t = 0;

          break;
        case DcPcTypes.CWBDC_C_BINARY:
          // Binary binding of a string is accepted only for the three string SQL types. The text
          // is converted into a CCSID rather than copied as UTF-16.
          if (sqlType == DcSqlTypes.CWBDC_SQLString ||
              sqlType == DcSqlTypes.CWBDC_SQLLongVaryingString ||
              sqlType == DcSqlTypes.CWBDC_SQLVaryingString)
          {
            if ((size > 0) && (size < str.Length))
            {
              // size attribute has been set, and the string length exceeds 
              // specified size, truncate the string
              str = str.Substring(0, size);
            }

            // The job CCSID is the default. When the connection treats char bit data as strings
            // and sets a CharBitDataCcsid other than -1, that CCSID is used instead.
            UInt16 ccsid = jobccsid;

            if (cmd.Connection.CharBitDataAsString)
            {
              // Check if a ccsid is specified for the iDB2CharBitData values
              if(cmd.Connection.CharBitDataCcsid != -1)
                ccsid = (UInt16) cmd.Connection.CharBitDataCcsid;
            }

            // ConvertStringToPtr sets ds.length to the converted byte count, which is not tied to
            // the UTF-16 length.
            ds.pointer = ConvertStringToPtr(str, ref ds.length, ccsid);
          }
          else
          {
            if (iDB2Trace.Logging)
              iDB2Trace.Log("MPParamConverter.setString - Unsupported type mapping.  ds.pcType = CWBDC_C_BINARY, sqlType = " + sqlType);

            // Binary binding to any SQL type other than the three string types is refused.
            throw (new System.InvalidCastException(MPResourceManager.UnsupportedTypeMapping));
          }

          break;
        default:
          if (iDB2Trace.Logging)
            iDB2Trace.Log("MPParamConverter.setString - Unsupported type mapping.  ds.pcType = " + ds.pcType);

          // Any pcType without a case above is refused after an optional log line.
          throw (new System.InvalidCastException(MPResourceManager.UnsupportedTypeMapping));
      }
    }

    /// <summary>
    /// Cuts a plain decimal string down to scale fraction digits without rounding, then checks it
    /// against precision. For "123.4567" with precision 7 and scale 2, four fraction digits exceed
    /// 2, so two characters go and "123.45" remains. Its integer part has 3 significant digits and
    /// its total is 5, both within the limits, so "123.45" is returned. With scale 0 the point is
    /// removed as well, so "12.34" becomes "12".
    /// </summary>
    internal static string applyPrecisionScale(string decStr, byte precision, byte scale)
    {
      // The untrimmed input is kept for the log messages.
      string origValue = decStr;
      int decimalCounter = 0;
      int decimalPos = decStr.IndexOf('.');

      // Trimming runs only when the point has at least one character before it.
      if (decimalPos > 0)
      {
        decimalCounter = decStr.Length - decimalPos - 1;
        if (decimalCounter > scale)
        {
          // For scale 0 one extra character is removed, so the result does not end in a bare
          // point.
          if(scale == 0)
            decStr = decStr.Substring(0, decStr.Length -(decimalCounter - scale + 1));
          else
            decStr = decStr.Substring(0, decStr.Length - (decimalCounter - scale));
        }
      }

      // A precision of 0 returns the trimmed string with no range check at all.
      if (precision > 0)
      {
        int wholeCounter = 0;
        int significantDigits = 0;
        int trailingDigits = 0;
        int decimalCheckPos = decStr.IndexOf('.');

        if (decimalCheckPos >= 0)
        {
          // find whole number part of decimal number
          String wholeStr = decStr.Substring(0, decimalCheckPos);
          for (int i = 0; i < wholeStr.Length; i++)
          {
            // The loop finds the first non-zero digit, so signs and leading zeros before it are
            // not counted. In "-0012.5" the integer part counts 2 significant digits.
            if (wholeStr[i] >= '0' && wholeStr[i] <= '9' && wholeStr[i] != '0')
            {
              significantDigits = wholeStr.Length - i;
              break;
            }
          }

          //find trailing digits (digits after decimal)
          if (decimalCheckPos + 1 <= decStr.Length)
          {
            // Fraction digits are counted after the trimming above.
            trailingDigits = decStr.Length - decimalCheckPos - 1;
          }  
          // The total ignores leading zeros but counts trailing ones, so "0.50" with scale 2
          // counts 2 digits.
          wholeCounter = significantDigits + trailingDigits;

        }
        else {
          // Without a point, every character from the first non-zero digit onward counts toward
          // both totals.
          for (int i = 0; i < decStr.Length; i++)
          {
            if (decStr[i] >= '0' && decStr[i] <= '9' && decStr[i] != '0')
            {
              wholeCounter = decStr.Length - i;
              significantDigits = wholeCounter;
              break;
            }
          }
        }

        

        // Example: "12345.6" with precision 5 and scale 1 has 5 integer digits and 1 fraction
        // digit, 6 in all, so OverflowException is raised.
        if (wholeCounter > precision)
        {
          if (iDB2Trace.Logging)
          {
            iDB2Trace.Log("MPParamConverter.applyPrecisionScale -- the parameter value (" + origValue + ") is not in the range of valid values for the specified precision(" + precision.ToString() + ") and scale(" + scale.ToString() + ").");
          }

          throw new OverflowException(MPResourceManager.ParameterOutOfRange);
        }

        // The integer part may hold at most precision minus scale digits. With precision 5 and
        // scale 2, "1234" has 4 and fails. If scale exceeds precision the limit is negative, so
        // any non-zero integer part fails.
        int significantDigitsAfterScale = precision - scale;

        if (significantDigits > significantDigitsAfterScale)
        {
          if (iDB2Trace.Logging)
          {
            iDB2Trace.Log("MPParamConverter.applyPrecisionScale -- the parameter value (" + origValue + ") is not in the range of valid values for the specified precision(" + precision.ToString() + ") and scale(" + scale.ToString() + ").");
          }

          throw new OverflowException(MPResourceManager.ParameterOutOfRange);
        }

      }
      // The returned string may be shorter than the input, but it is never rounded or padded.
      return decStr;
    }

    //---------------------------------------------------------------------
    // setDecimal 
    //
    // Purpose: Converts a decimal to the data conversion type specified
    //          in the pcType bound variable.  The converted data is
    //          written to the database
    //
    // Parameters:
    //   IN dec - decimal data to be modified
    //   INOUT ds - buffer to store the converted parameter
    //   IN jobccsid - the client's job's ccsid
    //   IN precision - Precision attribute if specified, otherwise -1
    //   IN scale - Scale attribute if specified, otherwise -1
    //
    // Returns:
    //
    //---------------------------------------------------------------------    
    internal static void setDecimal(decimal dec, ref MpDcData ds, UInt16 jobccsid, byte precision, byte scale)
    {
      // Uses the same dispatch as setString but has no BOOLEAN case, so a boolean pcType ends in
      // the default InvalidCastException.
      switch (ds.pcType)
      {
        case DcPcTypes.CWBDC_C_WCHAR:
          // Non-packed wide-character targets get current-culture text, so the decimal separator
          // may be a comma.
          string decStr = dec.ToString();

          DcSqlTypes sqlType = iDB2DbTypeUtility.NormalizeSqlType(ds.hostType);
          if (sqlType == DcSqlTypes.CWBDC_SQLPacked ||
              sqlType == DcSqlTypes.CWBDC_SQLZoned)
          {
            // Packed and zoned targets use invariant text, so applyPrecisionScale sees '.' as the
            // separator.
            decStr = dec.ToString(NumberFormatInfo.InvariantInfo);

            string convertToCultureFormat = string.Empty;
            bool bRoundFlag = false;

            iDB2DecNumeric.NormalizeNumericString(decStr, ref convertToCultureFormat, iDB2DecNumeric.MaxPrecision, false, ref bRoundFlag);
            decStr = applyPrecisionScale(convertToCultureFormat, precision, scale);
          }

          // The byte length is twice the character count.
          ds.length = (uint)((decStr.Length) * 2);
          ds.pointer = Marshal.StringToHGlobalUni(decStr);
          break;
        case DcPcTypes.CWBDC_C_BIGINT:
          // Convert rounds halves to the even neighbour, so 2.5 binds as 2 and 3.5 as 4. Values
          // outside the target range raise OverflowException.
          ds.int64_t = Convert.ToInt64(dec);
          break;
        case DcPcTypes.CWBDC_C_LONG:
          ds.int_t = Convert.ToInt32(dec);
          break;
        case DcPcTypes.CWBDC_C_SHORT:
          ds.short_t = Convert.ToInt16(dec);
          break;
        case DcPcTypes.CWBDC_C_DOUBLE:
          ds.double_t = Convert.ToDouble(dec);
          break;
        case DcPcTypes.CWBDC_C_FLOAT:
          ds.float_t = Convert.ToSingle(dec);
          break;
        case DcPcTypes.CWBDC_C_BINARY:
          sqlType = iDB2DbTypeUtility.NormalizeSqlType(ds.hostType);
          if (sqlType == DcSqlTypes.CWBDC_SQLString ||
              sqlType == DcSqlTypes.CWBDC_SQLLongVaryingString ||
              sqlType == DcSqlTypes.CWBDC_SQLVaryingString)
          {
            // The current-culture text is converted into the job CCSID.
            ds.pointer = ConvertStringToPtr(dec.ToString(), ref ds.length, jobccsid);
          }
          else
          {
            if (iDB2Trace.Logging)
              iDB2Trace.Log("MPParamConverter.setDecimal - Unsupported type mapping.  ds.pcType = CWBDC_C_BINARY, sqlType = " + sqlType);

            throw (new System.InvalidCastException(MPResourceManager.UnsupportedTypeMapping));
          }

          break;
        default:
          if (iDB2Trace.Logging)
            iDB2Trace.Log("MPParamConverter.setDecimal - Unsupported type mapping.  ds.pcType = " + ds.pcType);

          throw (new System.InvalidCastException(MPResourceManager.UnsupportedTypeMapping));
      }
    }

    //---------------------------------------------------------------------
    // setDateTime 
    //
    // Purpose: Converts a DateTime to the data conversion type specified
    //          in the pcType bound variable.  The converted data is
    //          written to the database.
    //
    // Parameters:
    //   IN dec - DateTime data to be modified
    //   INOUT ds - buffer to store the converted parameter
    //   IN jobccsid - the client's job's ccsid
    //
    // Returns:
    //
    //---------------------------------------------------------------------    
    internal static void setDateTime(DateTime dt, ref MpDcData ds, UInt16 jobccsid)
    {
      // Only the wide-character case formats the value according to the SQL type.
      switch (ds.pcType)
      {
        case DcPcTypes.CWBDC_C_WCHAR:
          string str;
          DcSqlTypes sqlType = iDB2DbTypeUtility.NormalizeSqlType(ds.hostType);
          // The format follows the SQL target: dates use year-month-day with hyphens, and times
          // use hour.minute.second with periods on a 24-hour clock.
          if (sqlType == DcSqlTypes.CWBDC_SQLDate)
          {
            str = dt.ToString("yyyy-MM-dd");
          }
          else if (sqlType == DcSqlTypes.CWBDC_SQLTime)
          {
            // Seconds are the finest unit, so a time of 14:05:09.750 becomes "14.05.09".
            str = dt.ToString("HH.mm.ss");
          }
          else if (sqlType == DcSqlTypes.CWBDC_SQLTimeStamp)
          {
            // Timestamps join the date and time with a hyphen and then add a six-digit fraction.
            string s1 = dt.ToString("yyyy-MM-dd-HH.mm.ss");
            
            // Only milliseconds survive: 123 ms gives 123000, formatted as "123000", and any finer
            // ticks are dropped.
            int t1 = dt.Millisecond * 1000;       // microsecond conversion
            string s2 = String.Format("{0:000000}", t1);
            
            str = s1 + "." + s2;
          }
          else
          {
            // Any other SQL type gets the current-culture default text of the DateTime.
            str = dt.ToString();
          }
          ds.length = (uint)((str.Length) * 2);
          ds.pointer = Marshal.StringToHGlobalUni(str);
          break;
        case DcPcTypes.CWBDC_C_BIGINT:
          ds.int64_t = Convert.ToInt64(dt);
          break;
        case DcPcTypes.CWBDC_C_LONG:
          ds.int_t = Convert.ToInt32(dt);
          break;
        case DcPcTypes.CWBDC_C_SHORT:
          ds.short_t = Convert.ToInt16(dt);
          break;
        case DcPcTypes.CWBDC_C_DOUBLE:
          ds.double_t = Convert.ToDouble(dt);
          break;
        case DcPcTypes.CWBDC_C_FLOAT:
          ds.float_t = Convert.ToSingle(dt);
          break;
        case DcPcTypes.CWBDC_C_BINARY:
          sqlType = iDB2DbTypeUtility.NormalizeSqlType(ds.hostType);
          if (sqlType == DcSqlTypes.CWBDC_SQLString ||
              sqlType == DcSqlTypes.CWBDC_SQLLongVaryingString ||
              sqlType == DcSqlTypes.CWBDC_SQLVaryingString)
          {
            // Binary targets of a string SQL type get the current-culture default text, converted
            // into the job CCSID.
            string date = dt.ToString();
            ds.pointer = ConvertStringToPtr(date, ref ds.length, jobccsid);
          }
          else
          {
            if (iDB2Trace.Logging)
              iDB2Trace.Log("MPParamConverter.setDateTime - Unsupported type mapping.  ds.pcType = CWBDC_C_BINARY, sqlType = " + sqlType);

            throw (new System.InvalidCastException(MPResourceManager.UnsupportedTypeMapping));
          }

          break;
        default:
          if (iDB2Trace.Logging)
            iDB2Trace.Log("MPParamConverter.setDateTime - Unsupported type mapping.  ds.pcType = " + ds.pcType);

          throw (new System.InvalidCastException(MPResourceManager.UnsupportedTypeMapping));
      }
    }

    //---------------------------------------------------------------------
    // setSingle 
    //
    // Purpose: Converts a Single to the data conversion type specified
    //          in the pcType bound variable.  The converted data is
    //          written to the database.
    //
    // Parameters:
    //   IN dec - Single data to be modified
    //   INOUT ds - buffer to store the converted parameter
    //   IN jobccsid - the client's job's ccsid
    //   IN precision - Precision attribute if specified, otherwise -1
    //   IN scale - Scale attribute if specified, otherwise -1
    //
    // Returns:
    //
    //---------------------------------------------------------------------    
    internal static void setSingle(Single num, ref MpDcData ds, UInt16 jobccsid, byte precision, byte scale)
    {
      // Mirrors setDecimal and adds a BOOLEAN case.
      switch (ds.pcType)
      {
        case DcPcTypes.CWBDC_C_WCHAR:
          // Non-packed targets get current-culture text of the float.
          string numStr = num.ToString();

          DcSqlTypes sqlType = iDB2DbTypeUtility.NormalizeSqlType(ds.hostType);
          if (sqlType == DcSqlTypes.CWBDC_SQLPacked ||
              sqlType == DcSqlTypes.CWBDC_SQLZoned)
          {
            // Invariant text keeps '.' as the separator. Very large or very small values come out
            // in exponent form, such as 1E+20.
            numStr = num.ToString(NumberFormatInfo.InvariantInfo);

            string convertToCultureFormat = string.Empty; 
            bool bRoundFlag = false;

            // This possible methods return values are of no concern because this routine will alway
            //   be handling a valid float value.
            iDB2DecNumeric.NormalizeNumericString(numStr, ref convertToCultureFormat, iDB2DecNumeric.MaxPrecision, false, ref bRoundFlag);
            numStr = applyPrecisionScale(convertToCultureFormat, precision, scale);
          }

          ds.length = (uint)((numStr.Length) * 2);
          ds.pointer = Marshal.StringToHGlobalUni(numStr);
          break;
        case DcPcTypes.CWBDC_C_BIGINT:
          // Convert rounds to the nearest integer with halves going to the even neighbour, and
          // raises OverflowException outside the target range.
          ds.int64_t = Convert.ToInt64(num);
          break;
        case DcPcTypes.CWBDC_C_LONG:
          ds.int_t = Convert.ToInt32(num);
          break;
        case DcPcTypes.CWBDC_C_SHORT:
          ds.short_t = Convert.ToInt16(num);
          break;
        case DcPcTypes.CWBDC_C_DOUBLE:
          ds.double_t = Convert.ToDouble(num);
          break;
        case DcPcTypes.CWBDC_C_FLOAT:
          // The float is stored unchanged.
          ds.float_t = num;
          break;
        case DcPcTypes.CWBDC_C_BOOLEAN:
          // The value is rounded before the test, so 0.4 binds as false and 0.6 binds as true.
          Int64 tmpnum = Convert.ToInt64(num);
          if (tmpnum == 0)
          {
            ds.short_t = 0;
          }
          else
          {
            ds.short_t = 1;
          }
          break;
        case DcPcTypes.CWBDC_C_BINARY:
          sqlType = iDB2DbTypeUtility.NormalizeSqlType(ds.hostType);
          if (sqlType == DcSqlTypes.CWBDC_SQLString ||
              sqlType == DcSqlTypes.CWBDC_SQLLongVaryingString ||
              sqlType == DcSqlTypes.CWBDC_SQLVaryingString)
          {
            // The current-culture text is converted into the job CCSID.
            ds.pointer = ConvertStringToPtr(num.ToString(), ref ds.length, jobccsid);
          }
          else
          {
            if (iDB2Trace.Logging)
              iDB2Trace.Log("MPParamConverter.setSingle - Unsupported type mapping.  ds.pcType = CWBDC_C_BINARY, sqlType = " + sqlType);

            throw (new System.InvalidCastException(MPResourceManager.UnsupportedTypeMapping));
          }

          break;
        default:
          if (iDB2Trace.Logging)
            iDB2Trace.Log("MPParamConverter.setSingle - Unsupported type mapping.  ds.pcType = " + ds.pcType);

          throw (new System.InvalidCastException(MPResourceManager.UnsupportedTypeMapping));
      }
    }

        //---------------------------------------------------------------------
    // setDouble 
    //
    // Purpose: Converts a Double to the data conversion type specified
    //          in the pcType bound variable.  The converted data is
    //          written to the database.
    //
    // Parameters:
    //   IN dec - Double data to be modified
    //   INOUT ds - buffer to store the converted parameter
    //   IN jobccsid - the client's job's ccsid
    //   IN precision - Precision attribute if specified, otherwise -1
    //   IN scale - Scale attribute if specified, otherwise -1
    //
    // Returns:
    //
    //---------------------------------------------------------------------    
    internal static void setDouble(Double num, ref MpDcData ds, UInt16 jobccsid, byte precision, byte scale)
    {
      // Same as setSingle, except that the normalization return code is checked and there is no
      // BOOLEAN case.
      switch (ds.pcType)
      {
        case DcPcTypes.CWBDC_C_WCHAR:
          string numStr = num.ToString();

          DcSqlTypes sqlType = iDB2DbTypeUtility.NormalizeSqlType(ds.hostType);
          if (sqlType == DcSqlTypes.CWBDC_SQLPacked ||
              sqlType == DcSqlTypes.CWBDC_SQLZoned)
          {
            numStr = num.ToString(NumberFormatInfo.InvariantInfo);

            string convertToCultureFormat = string.Empty;
            bool bRoundFlag = false;

            // As in setString, return code 1 leads to FormatException and 2 leads to
            // ArgumentOutOfRangeException.
            int rc = iDB2DecNumeric.NormalizeNumericString(numStr, ref convertToCultureFormat, iDB2DecNumeric.MaxPrecision, false, ref bRoundFlag);

            switch (rc)
            {
              case 1:
                if (iDB2Trace.Logging)
                  iDB2Trace.Log("MPParamConverter.setDouble: The string value is not recognized as a valid decimal or numeric number.  Value: " + num);

                throw (new System.FormatException(MPResourceManager.InvalidNumberFormat));
              case 2:
                if (iDB2Trace.Logging)
                  iDB2Trace.Log("MPParamConverter.setDouble: The string value cannot fit into this data type.  Value: " + num);

                throw (new ArgumentOutOfRangeException(MPResourceManager.InvalidDecimalRange));
            }

            // Fraction digits beyond scale are cut off, and the precision checks run on the
            // normalized text.
            numStr = applyPrecisionScale(convertToCultureFormat, precision, scale);
          } 

          ds.length = (uint)((numStr.Length) * 2);
          ds.pointer = Marshal.StringToHGlobalUni(numStr);
          break;
        case DcPcTypes.CWBDC_C_BIGINT:
          ds.int64_t = Convert.ToInt64(num);
          break;
        case DcPcTypes.CWBDC_C_LONG:
          ds.int_t = Convert.ToInt32(num);
          break;
        case DcPcTypes.CWBDC_C_SHORT:
          ds.short_t = Convert.ToInt16(num);
          break;
        case DcPcTypes.CWBDC_C_DOUBLE:
          // The double is stored unchanged.
          ds.double_t = num;
          break;
        case DcPcTypes.CWBDC_C_FLOAT:
          // Narrowing keeps only about seven significant digits, and a value past the float range
          // becomes infinity.
          ds.float_t = Convert.ToSingle(num);
          break;
        case DcPcTypes.CWBDC_C_BINARY:
          sqlType = iDB2DbTypeUtility.NormalizeSqlType(ds.hostType);
          if (sqlType == DcSqlTypes.CWBDC_SQLString ||
              sqlType == DcSqlTypes.CWBDC_SQLLongVaryingString ||
              sqlType == DcSqlTypes.CWBDC_SQLVaryingString)
          {
            // The current-culture text is converted into the job CCSID.
            ds.pointer = ConvertStringToPtr(num.ToString(), ref ds.length, jobccsid);
          }
          else
          {
            if (iDB2Trace.Logging)
              iDB2Trace.Log("MPParamConverter.setDouble - Unsupported type mapping.  ds.pcType = CWBDC_C_BINARY, sqlType = " + sqlType);

            throw (new System.InvalidCastException(MPResourceManager.UnsupportedTypeMapping));
          }

          break;
        default:
          if (iDB2Trace.Logging)
            iDB2Trace.Log("MPParamConverter.setDouble - Unsupported type mapping.  ds.pcType = " + ds.pcType);

          throw (new System.InvalidCastException(MPResourceManager.UnsupportedTypeMapping));
      }
    }
   
        //---------------------------------------------------------------------
    // setInt64 
    //
    // Purpose: Converts an Int64 to the data conversion type specified
    //          in the pcType bound variable.  The converted data is
    //          written to the database.
    //
    // Parameters:
    //   IN dec - Int64 data to be modified
    //   INOUT ds - buffer to store the converted parameter
    //   IN jobccsid - the client's job's ccsid
    //   IN precision - Precision attribute if specified, otherwise -1
    //   IN scale - Scale attribute if specified, otherwise -1
    //
    // Returns:
    //
    //---------------------------------------------------------------------    
    internal static void setInt64(Object num, ref MpDcData ds, UInt16 jobccsid, byte precision, byte scale)
    {
      // The value arrives as Object, so any type that Convert can turn into an Int64 is accepted.
      // The cases mirror the other numeric setters and include BOOLEAN.
      switch (ds.pcType)
      {
        case DcPcTypes.CWBDC_C_WCHAR:
          // Integer text has no decimal separator, so applyPrecisionScale skips its trimming step.
          string numStr = num.ToString();

          DcSqlTypes sqlType = iDB2DbTypeUtility.NormalizeSqlType(ds.hostType);
          if (sqlType == DcSqlTypes.CWBDC_SQLPacked ||
              sqlType == DcSqlTypes.CWBDC_SQLZoned)
          {
            // Without a point, only the precision checks run. 123456 fails precision 5, and with
            // precision 5 and scale 2, 1234 fails because only 3 integer digits are allowed.
            numStr = numStr = applyPrecisionScale(numStr, precision, scale);
          }

          ds.length = (uint)((numStr.Length) * 2);
          ds.pointer = Marshal.StringToHGlobalUni(numStr);
          break;
        case DcPcTypes.CWBDC_C_BIGINT:
          ds.int64_t = Convert.ToInt64(num);
          break;
        case DcPcTypes.CWBDC_C_LONG:
          ds.int_t = Convert.ToInt32(num);
          break;
        case DcPcTypes.CWBDC_C_SHORT:
          ds.short_t = Convert.ToInt16(num);
          break;
        case DcPcTypes.CWBDC_C_DOUBLE:
          ds.double_t = Convert.ToDouble(num);
          break;
        case DcPcTypes.CWBDC_C_FLOAT:
          ds.float_t = Convert.ToSingle(num);
          break;
        case DcPcTypes.CWBDC_C_BINARY:
          sqlType = iDB2DbTypeUtility.NormalizeSqlType(ds.hostType);
          if (sqlType == DcSqlTypes.CWBDC_SQLString ||
              sqlType == DcSqlTypes.CWBDC_SQLLongVaryingString ||
              sqlType == DcSqlTypes.CWBDC_SQLVaryingString)
          {
            ds.pointer = ConvertStringToPtr(num.ToString(), ref ds.length, jobccsid);
          }
          else
          {
            if (iDB2Trace.Logging)
              iDB2Trace.Log("MPParamConverter.setInt64 - Unsupported type mapping.  ds.pcType = CWBDC_C_BINARY, sqlType = " + sqlType);

            throw (new System.InvalidCastException(MPResourceManager.UnsupportedTypeMapping));
          }
          break;

        case DcPcTypes.CWBDC_C_BOOLEAN:
          // Any non-zero value binds as 1 and zero binds as 0.
          Int64 tmpnum = Convert.ToInt64(num);
          if (tmpnum == 0)
          {
            ds.short_t = 0;
          }
          else
          {
            ds.short_t = 1;
          }
          break;

        default:
          if (iDB2Trace.Logging)
            iDB2Trace.Log("MPParamConverter.setInt64 - Unsupported type mapping.  ds.pcType = " + ds.pcType);

          throw (new System.InvalidCastException(MPResourceManager.UnsupportedTypeMapping));
      }
    }

    /// <summary>
    /// Same mapping and checks as setInt64, including BOOLEAN; only the logged method name differs.
    /// </summary>
    internal static void setInt32(Object num, ref MpDcData ds, UInt16 jobccsid, byte precision, byte scale)
    {
      switch (ds.pcType)
      {
        case DcPcTypes.CWBDC_C_WCHAR:
          string numStr = num.ToString();

          DcSqlTypes sqlType = iDB2DbTypeUtility.NormalizeSqlType(ds.hostType);
          if ( sqlType == DcSqlTypes.CWBDC_SQLPacked ||
               sqlType == DcSqlTypes.CWBDC_SQLZoned)

          {
            // Only the precision checks apply, because integer text has no point.
            numStr = applyPrecisionScale(numStr, precision, scale);
          }

          ds.length = (uint)((numStr.Length) * 2);
          ds.pointer = Marshal.StringToHGlobalUni(numStr);
          break;
        case DcPcTypes.CWBDC_C_BIGINT:
          ds.int64_t = Convert.ToInt64(num);
          break;
        case DcPcTypes.CWBDC_C_LONG:
          // Convert goes through the boxed value's own conversion, so an Int64 outside the Int32
          // range raises OverflowException.
          ds.int_t = Convert.ToInt32(num);
          break;
        case DcPcTypes.CWBDC_C_SHORT:
          ds.short_t = Convert.ToInt16(num);
          break;
        case DcPcTypes.CWBDC_C_DOUBLE:
          ds.double_t = Convert.ToDouble(num);
          break;
        case DcPcTypes.CWBDC_C_FLOAT:
          ds.float_t = Convert.ToSingle(num);
          break;
        case DcPcTypes.CWBDC_C_BINARY:
          sqlType = iDB2DbTypeUtility.NormalizeSqlType(ds.hostType);
          if (sqlType == DcSqlTypes.CWBDC_SQLString ||
              sqlType == DcSqlTypes.CWBDC_SQLLongVaryingString ||
              sqlType == DcSqlTypes.CWBDC_SQLVaryingString)
          {
            ds.pointer = ConvertStringToPtr(num.ToString(), ref ds.length, jobccsid);
          }
          else
          {
            if (iDB2Trace.Logging)
              iDB2Trace.Log("MPParamConverter.setInt32 - Unsupported type mapping.  ds.pcType = CWBDC_C_BINARY, sqlType = " + sqlType);

            throw (new System.InvalidCastException(MPResourceManager.UnsupportedTypeMapping));
          }
          break;

        case DcPcTypes.CWBDC_C_BOOLEAN:
          Int64 tmpnum = Convert.ToInt64(num);
          if (tmpnum == 0)
          {
            ds.short_t = 0;
          }
          else
          {
            ds.short_t = 1;
          }
          break;

        default:
          if (iDB2Trace.Logging)
            iDB2Trace.Log("MPParamConverter.setInt32 - Unsupported type mapping.  ds.pcType = " + ds.pcType);

          throw (new System.InvalidCastException(MPResourceManager.UnsupportedTypeMapping));
      }
    }

    /// <summary>
    /// Same mapping and checks as setInt64 and setInt32.
    /// </summary>
    internal static void setInt16(Object num, ref MpDcData ds, UInt16 jobccsid, byte precision, byte scale)
    {
      switch (ds.pcType)
      {
        case DcPcTypes.CWBDC_C_WCHAR:
          string numStr = num.ToString();

          DcSqlTypes sqlType = iDB2DbTypeUtility.NormalizeSqlType(ds.hostType);
          if (sqlType == DcSqlTypes.CWBDC_SQLPacked ||
              sqlType == DcSqlTypes.CWBDC_SQLZoned)
          {
            numStr = applyPrecisionScale(numStr, precision, scale);
          }

          ds.length = (uint)((numStr.Length) * 2);
          ds.pointer = Marshal.StringToHGlobalUni(numStr);
          break;
        case DcPcTypes.CWBDC_C_BIGINT:
          ds.int64_t = Convert.ToInt64(num);
          break;
        case DcPcTypes.CWBDC_C_LONG:
          ds.int_t = Convert.ToInt32(num);
          break;
        case DcPcTypes.CWBDC_C_SHORT:
          // A value such as 40000 does not fit in 16 bits and raises OverflowException.
          ds.short_t = Convert.ToInt16(num);
          break;
        case DcPcTypes.CWBDC_C_DOUBLE:
          ds.double_t = Convert.ToDouble(num);
          break;
        case DcPcTypes.CWBDC_C_FLOAT:
          ds.float_t = Convert.ToSingle(num);
          break;
        case DcPcTypes.CWBDC_C_BOOLEAN:
          Int64 tmpnum = Convert.ToInt64(num);
          if (tmpnum == 0)
          {
            ds.short_t = 0;
          }
          else
          {
            ds.short_t = 1;
          }
          break;
        case DcPcTypes.CWBDC_C_BINARY:
          sqlType = iDB2DbTypeUtility.NormalizeSqlType(ds.hostType);
          if (sqlType == DcSqlTypes.CWBDC_SQLString ||
              sqlType == DcSqlTypes.CWBDC_SQLLongVaryingString ||
              sqlType == DcSqlTypes.CWBDC_SQLVaryingString)
          {
            ds.pointer = ConvertStringToPtr(num.ToString(), ref ds.length, jobccsid);
          }
          else
          {
            if (iDB2Trace.Logging)
              iDB2Trace.Log("MPParamConverter.setInt16 - Unsupported type mapping.  ds.pcType = CWBDC_C_BINARY, sqlType = " + sqlType);

            throw (new System.InvalidCastException(MPResourceManager.UnsupportedTypeMapping));
          }
          break;

        default:
          if (iDB2Trace.Logging)
            iDB2Trace.Log("MPParamConverter.setInt16 - Unsupported type mapping.  ds.pcType = " + ds.pcType);

          throw (new System.InvalidCastException(MPResourceManager.UnsupportedTypeMapping));
      }
    }

    /// <summary>
    /// Binds a single character with no numeric formatting or precision checks.
    /// </summary>
    internal static void setChar(char mychar, ref MpDcData ds, UInt16 jobccsid)
    {
      switch (ds.pcType)
      {
        case DcPcTypes.CWBDC_C_WCHAR:
          // One UTF-16 unit takes 2 bytes.
          ds.length = (uint)((1 * 2));
          ds.pointer = Marshal.StringToHGlobalUni(mychar.ToString());
          break;
        case DcPcTypes.CWBDC_C_BIGINT:

          // The integer forms bind the character's UTF-16 code, so 'A' binds as 65.
          ds.int64_t = Convert.ToInt64(mychar);
          break;
        case DcPcTypes.CWBDC_C_LONG:
          ds.int_t = Convert.ToInt32(mychar);
          break;
        case DcPcTypes.CWBDC_C_SHORT:
          ds.short_t = Convert.ToInt16(mychar);
          break;
        case DcPcTypes.CWBDC_C_DOUBLE:
          ds.double_t = Convert.ToDouble(mychar);
          break;
        case DcPcTypes.CWBDC_C_FLOAT:
          ds.float_t = Convert.ToSingle(mychar);
          break;
        case DcPcTypes.CWBDC_C_BINARY:
          DcSqlTypes sqlType = iDB2DbTypeUtility.NormalizeSqlType(ds.hostType);
          if (sqlType == DcSqlTypes.CWBDC_SQLString ||
              sqlType == DcSqlTypes.CWBDC_SQLLongVaryingString ||
              sqlType == DcSqlTypes.CWBDC_SQLVaryingString)
          {
            // The one-character string is converted into the job CCSID for string SQL types.
            ds.pointer = ConvertStringToPtr(mychar.ToString(), ref ds.length, jobccsid);
          }
          else
          {
            if (iDB2Trace.Logging)
              iDB2Trace.Log("MPParamConverter.setChar - Unsupported type mapping.  ds.pcType = CWBDC_C_BINARY, sqlType = " + sqlType);

            throw (new System.InvalidCastException(MPResourceManager.UnsupportedTypeMapping));
          }
          break;
        default:
          if (iDB2Trace.Logging)
            iDB2Trace.Log("MPParamConverter.setChar - Unsupported type mapping.  ds.pcType = " + ds.pcType);

          throw (new System.InvalidCastException(MPResourceManager.UnsupportedTypeMapping));
      }
    }

    /// <summary>
    /// Builds a string with the array's characters in order; an empty array gives an empty string.
    /// </summary>
    private static string charArrayToString(char[] mychararray)
    {
      StringBuilder myStrBldr = new StringBuilder(mychararray.Length);
      for (int i=0;i<mychararray.Length;i++)
        myStrBldr.Append(mychararray[i]);
      return myStrBldr.ToString();
    }

    internal static void setBoolean(bool mybool, ref MpDcData ds, UInt16 jobccsid)
    {
      switch (ds.pcType)
      {
        case DcPcTypes.CWBDC_C_WCHAR:
          string boolean=null;
          DcSqlTypes sqlType = iDB2DbTypeUtility.NormalizeSqlType(ds.hostType);
          if (sqlType == DcSqlTypes.CWBDC_SQLPacked ||
              sqlType == DcSqlTypes.CWBDC_SQLZoned)
          {
            // Packed and zoned targets get "1" or "0".
            boolean = Convert.ToInt16(mybool).ToString();
          }
          else
          {
            // Other wide-character targets get "True" or "False".
            boolean = mybool.ToString();
          }

          ds.length = (uint)((boolean.Length) * 2);
          ds.pointer = Marshal.StringToHGlobalUni(boolean);
          break;
        case DcPcTypes.CWBDC_C_BIGINT:
          ds.int64_t = Convert.ToInt64(mybool);
          break;
        case DcPcTypes.CWBDC_C_LONG:
          ds.int_t = Convert.ToInt32(mybool);
          break;
        case DcPcTypes.CWBDC_C_SHORT:
          ds.short_t = Convert.ToInt16(mybool);
          break;
        case DcPcTypes.CWBDC_C_DOUBLE:
          ds.double_t = Convert.ToDouble(mybool);
          break;
        case DcPcTypes.CWBDC_C_FLOAT:
          ds.float_t = Convert.ToSingle(mybool);
          break;
        case DcPcTypes.CWBDC_C_BINARY:
          sqlType = iDB2DbTypeUtility.NormalizeSqlType(ds.hostType);
          // Unlike the other setters, binary binding here requires a binary SQL type rather than a
          // string type.
          if (sqlType == DcSqlTypes.CWBDC_SQLBinary ||
              sqlType == DcSqlTypes.CWBDC_SQLVaryingBinary)
          {
            // The bound value is one byte, 1 for true or 0 for false, with length 1.
            byte[] b = new byte[1];
            b[0] = Convert.ToByte(mybool);
            ds.length = 1;
            ds.pointer = Marshal.AllocHGlobal(1);
            Marshal.Copy(b, 0, ds.pointer, 1);
            break;
          }
          else
          {
            if (iDB2Trace.Logging)
              iDB2Trace.Log("MPParamConverter.setBoolean - Unsupported type mapping.  ds.pcType = CWBDC_C_BINARY, sqlType = " + sqlType);

            throw (new System.InvalidCastException(MPResourceManager.UnsupportedTypeMapping));
          }
        case DcPcTypes.CWBDC_C_BOOLEAN:
          // The BOOLEAN form is 1 or 0 in short_t.
          if (mybool)
            ds.short_t = 1;
          else
            ds.short_t = 0;
          break;
        default:
          if (iDB2Trace.Logging)
            iDB2Trace.Log("MPParamConverter.setBoolean - Unsupported type mapping.  ds.pcType = " + ds.pcType);

          throw (new System.InvalidCastException(MPResourceManager.UnsupportedTypeMapping));
      }
    }

    internal static void setByte(byte mybyte, ref MpDcData ds, UInt16 jobccsid)
    {
      switch (ds.pcType)
      {
        case DcPcTypes.CWBDC_C_WCHAR:
          // The byte is bound as decimal text, so 255 becomes "255" with a length of 6 bytes.
          string byteStr = mybyte.ToString();
          ds.length = (uint)((byteStr.Length) * 2);
          ds.pointer = Marshal.StringToHGlobalUni(byteStr);
          break;
        case DcPcTypes.CWBDC_C_BIGINT:
          ds.int64_t = Convert.ToInt64(mybyte);
          break;
        case DcPcTypes.CWBDC_C_LONG:
          ds.int_t = Convert.ToInt32(mybyte);
          break;
        case DcPcTypes.CWBDC_C_SHORT:
          ds.short_t = Convert.ToInt16(mybyte);
          break;
        case DcPcTypes.CWBDC_C_DOUBLE:
          ds.double_t = Convert.ToDouble(mybyte);
          break;
        case DcPcTypes.CWBDC_C_FLOAT:
          ds.float_t = Convert.ToSingle(mybyte);
          break;
        case DcPcTypes.CWBDC_C_BINARY:
          // A binary target always receives one raw byte, whatever the SQL type.
          ds.length = 1;
          ds.pointer = Marshal.AllocHGlobal(1);
          Marshal.WriteByte(ds.pointer, mybyte);
          break;
        case DcPcTypes.CWBDC_C_BOOLEAN:
          // Zero binds as false and any other byte binds as true.
          if (mybyte == 0)
            ds.short_t = 0;
          else
            ds.short_t = 1;
          break;
        default:
          if (iDB2Trace.Logging)
            iDB2Trace.Log("MPParamConverter.setByte - Unsupported type mapping.  ds.pcType = " + ds.pcType);

          throw (new System.InvalidCastException(MPResourceManager.UnsupportedTypeMapping));
      }
    }


    internal static void setByteArray(int parameterIndex, string parmname, iDB2Command cmd, byte[] mybytearray, ref MpDcData ds, UInt16 jobccsid, int size, uint lobBlockSize)
    {
      DcSqlTypes sqlType = iDB2DbTypeUtility.NormalizeSqlType(ds.hostType);

      switch (ds.pcType)
      {
        case DcPcTypes.CWBDC_C_BIGINT:
          ds.int64_t = Convert.ToInt64(mybytearray);
          break;
        case DcPcTypes.CWBDC_C_LONG:
          // BLOB and XML locators are both streamed with writeBinaryLobData, which tags every
          // chunk with the same fixed SQL type code. Afterwards the locator number is bound.
          if (sqlType == DcSqlTypes.CWBDC_SQLBLOBLocator ||
              sqlType == DcSqlTypes.CWBDC_SQLXMLLocator)
          {
            writeBinaryLobData(
                              mybytearray,
                              cmd,
                              cmd.m_paramColInfo[parameterIndex].m_lobLocator,
                              lobBlockSize);

            ds.uint_t = (uint) cmd.m_paramColInfo[parameterIndex].m_lobLocator;
          }
          else
          {
            ds.int_t = Convert.ToInt32(mybytearray);
          }
          break;
        case DcPcTypes.CWBDC_C_SHORT:
          ds.short_t = Convert.ToInt16(mybytearray);
          break;
        case DcPcTypes.CWBDC_C_DOUBLE:
          ds.double_t = Convert.ToDouble(mybytearray);
          break;
        case DcPcTypes.CWBDC_C_FLOAT:
          ds.float_t = Convert.ToSingle(mybytearray);
          break;
        case DcPcTypes.CWBDC_C_WCHAR:
        case DcPcTypes.CWBDC_C_BINARY:
          // A size of zero or less, or larger than the array, means the whole array. Otherwise
          // only the first size bytes are sent, for example 3 bytes of a 10-byte array.
          if ((size <= 0) || (size > mybytearray.Length))
            size = mybytearray.Length;

          ds.length = (uint)size;
          ds.pointer = Marshal.AllocHGlobal(size);
          // Wide-character targets also receive these raw bytes without any conversion.
          for (int i = 0; i < size; i++)
           Marshal.WriteByte(ds.pointer, i, mybytearray[i]);


          break;
        default:
          if (iDB2Trace.Logging)
            iDB2Trace.Log("MPParamConverter.setByteArray - Unsupported type mapping.  ds.pcType = " + ds.pcType);

          throw (new System.InvalidCastException(MPResourceManager.UnsupportedTypeMapping));
      }
    }

    /// <summary>
    /// Returns a new array of the same length. A negative element such as -5 raises
    /// OverflowException.
    /// </summary>
    private static byte[] convertSByteArray(sbyte[] mysbytearray)
    {
      Byte[] newBytes = new Byte[mysbytearray.Length];
      for (int i = 0; i < mysbytearray.Length; i++)
        newBytes[i] = Convert.ToByte(mysbytearray[i]);
      return newBytes;
    }


    //---------------------------------------------------------------------
    // ConvertStringToPtr 
    //
    // Purpose: Converts a string to a pointer for use in binding.  This methods
    //          makes the assumption that the length paramater is of type out and
    //          updates the length accordingly.
    //
    // Parameters:
    //   IN str - string to be converted
    //   INOUT length - Length of the the string passed in and the returned pointer 
    //            with the exception that the conversion will return 0 for the 
    //            length if the input string has zero length.
    //   IN theCcsid - ccsid of the job on the server
    //
    // Returns:
    //   IntPtr - Pointer for the converted string
    //
    //---------------------------------------------------------------------    
    private static IntPtr ConvertStringToPtr(string str, ref uint length, UInt16 theCcsid)
    {
      // Empty strings skip the conversion: length becomes 0, and an allocated empty Unicode string
      // is returned.
      if (str.Length == 0)
      {
        length = 0;
        return Marshal.StringToHGlobalUni(String.Empty);
      }

      // The destination buffer has as many bytes as the UTF-16 source, so "ABC" gets 6 bytes, and
      // the converted text has to fit in that space.
      int len = str.Length * 2;
      uint numInvalidCharacters = 0;
      uint error_Offset = 0;
      uint dest_bytes_returned = 0;

      // The conversion reads its source from unmanaged memory, so the string is copied there
      // first.
      IntPtr src = Marshal.StringToHGlobalUni(str);
      IntPtr dest = Marshal.AllocHGlobal(len);
      uint rc;

      try
      {
        // Converts from the client Unicode code page into theCcsid. The count of invalid
        // characters and the position of the first error come back for the log.
        rc = CwbCore.cwbNL_ConvertCodePagesEx(
        (uint)(iDB2Constants.CWBNL_CP_CLIENT_UNICODE),                // codePageSrcId    
        (uint)(theCcsid),                                 // codePageDestId   
        (uint)(len),                                      // src_length         
        (uint)(len),                                      // dest_size          
        src,                                              // src_data           
        dest,                                             // dest_data          
        ref numInvalidCharacters,                         // no_valid_chars     
        ref error_Offset,                                 // error_position     
        ref dest_bytes_returned,                          // dest_bytes_written
        IntPtr.Zero);
      }
      catch (Exception e)
      {
        string message = "Exception calling cwbNL_ConvertCodePagesEx from MPParamConverter.ConvertStringToPtr.";
        throw new iDB2DCFunctionErrorException(e, message);
      }

      // Free the memory for the string
      Marshal.FreeHGlobal(src);

      // On a non-zero return code the destination is freed and zeroed before the throw, so no
      // buffer is handed back.
      if (rc != 0)
      {
        Marshal.FreeHGlobal(dest);
        dest = System.IntPtr.Zero;

        if (iDB2Trace.Logging)
        {
          iDB2Trace.Log("MPParamConverter.ConvertStringToPtr - Conversion error: rc = " + rc + ", number of errors = " + numInvalidCharacters + ", position of first error = " + error_Offset);
        }
        throw (new System.InvalidCastException(MPResourceManager.StringToBinaryConversionError));
      }
      else
      {
        // length becomes the bytes actually written, which is 3 for "ABC" in a single-byte target.
        length = dest_bytes_returned;
        return dest;
      }
    }


    //---------------------------------------------------------------------
    // writeBinaryLobData 
    //
    // Purpose: Writes a byte array into the database for use with any binary LOB type.
    //
    // Parameters:
    //   IN byteArray - Byte[] used to write into the database
    //   IN cmd - iDB2Command object for the current command
    //   IN lobLocator - lob Locator to use in the call out to the DC API 
    //   IN lobBlockSize - blocksize to be used when making the call out to the DC API 
    //
    // Returns:
    //
    //---------------------------------------------------------------------    
    private static void writeBinaryLobData(Byte[] byteArray, iDB2Command cmd, uint lobLocator, uint lobBlockSize)
    {
      // Sends the array in lobBlockSize chunks at increasing offsets. For example, 10 bytes with a
      // block of 4 go as 4 bytes at offset 0, 4 at offset 4 and 2 at offset 8. An empty array
      // makes no call.
      uint totalByteLen = (uint)byteArray.Length;
      uint byteIndex = 0;

      MpDcWriteLob writeLobData = new MpDcWriteLob();
      writeLobData.lobLocator = lobLocator;
      // The binary CCSID tags each chunk as bytes, not text.
      writeLobData.ccsid = (ushort)CCSID_Constants.ccsid_binary;
      writeLobData.sqlType = 960;
      // Every chunk starts as a full block; only the last chunk is shortened to what remains.
      writeLobData.length = lobBlockSize;

      // Allocate the buffer and copy just the chars over from MaxCharsAllowed
      while (totalByteLen > 0)
      {
        if (totalByteLen < lobBlockSize)
        {
          // Reset to write only the remaining values
          writeLobData.length = totalByteLen;
        }

        writeLobData.offset = byteIndex;
        // Each chunk gets its own unmanaged buffer, which is freed after the call on both the
        // success and the exception path.
        writeLobData.data = System.Runtime.InteropServices.Marshal.AllocHGlobal(
                                              (int)writeLobData.length);
        for (int i = 0; i < (long)writeLobData.length; i++)
        {
          // byteIndex moves once per copied byte, so after the loop it already equals the next
          // chunk's offset.
          System.Runtime.InteropServices.Marshal.WriteByte(writeLobData.data, i, byteArray[byteIndex]);
          byteIndex++;
        }

        int rc;

        try
        {
          rc = CwbDc.WriteLobData(cmd.m_dcRequest, ref writeLobData);
        }
        catch (Exception e)
        {
          // We are no longer going to use LOB data in this fashion so free the memory
          System.Runtime.InteropServices.Marshal.FreeHGlobal(writeLobData.data);
          string message = "Exception calling CwbDc.WriteLobData from MPParamConverter.writeBinaryLobData for lob locator: " + lobLocator.ToString() + ".";
          throw new iDB2DCFunctionErrorException(e, message);
        }

        // We are no longer going to use LOB data in this fashion so free the memory
        System.Runtime.InteropServices.Marshal.FreeHGlobal(writeLobData.data);

        if (rc != 0)
        {
          if (iDB2Trace.Tracing)
            iDB2Trace.Trace("Return code " + rc + " received from CwbDc.WriteLobData in MPParamConverter.writeBinaryLobData for lob locator: " + lobLocator.ToString() + ".");

          // Other non-zero codes go to reportDCError, and the loop moves on to the next chunk once
          // that call returns.
          cmd.reportDCError(rc);
        }

        totalByteLen -= writeLobData.length;
      }
    }


    private static void writeCharLobData(String str, iDB2Command cmd, int parameterIndex, uint lobLocator, DcSqlTypes sqltype, uint lobBlockSize)
    {
      // The column CCSID from m_paramColInfo tags every chunk.
      UInt16 ccsid = cmd.m_paramColInfo[parameterIndex].m_ccsid;

      uint totalByteLen = (uint) (str.Length * 2);
      uint byteIndex = 0;
      int charBlockIndex = 0;
      // firstTime forces at least one pass, so empty text still sends a single zero-length chunk.
      int firstTime = 1;

      MpDcWriteLob writeLobData = new MpDcWriteLob();
      writeLobData.lobLocator = lobLocator;
      writeLobData.ccsid = ccsid;
      writeLobData.sqlType = (ushort)sqltype;
      // Chunk sizes are in UTF-16 bytes. With lobBlockSize 1000, CLOB chunks carry 2000 bytes
      // (1000 characters) and DBCLOB chunks carry 1000 bytes (500 characters).
      if (sqltype == DcSqlTypes.CWBDC_SQLDBCLOBLocator)
        writeLobData.length = lobBlockSize;
      else
        writeLobData.length = lobBlockSize * 2;

      // Allocate the buffer and copy just the chars over from MaxCharsAllowed
      while (firstTime == 1 || totalByteLen > 0)
      {
        firstTime = 0;
        
        // The comparison uses the current chunk length, which only shrinks, so once the tail is
        // reached it stays equal to the remainder.
        if (totalByteLen < writeLobData.length)
        {
          // Reset to write only the remaining values
          writeLobData.length = totalByteLen;
        }

        writeLobData.offset = byteIndex;

        // Each chunk takes length / 2 characters starting at charBlockIndex.
        int charCount = (int)(writeLobData.length / 2);
        
        writeLobData.data = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(
                                    str.Substring(charBlockIndex, charCount));

        int rc;

        try
        {
          rc = CwbDc.WriteLobData(cmd.m_dcRequest, ref writeLobData);
        }
        catch (Exception e)
        {
          // We are no longer going to use LOB data in this fashion so free the memory
          System.Runtime.InteropServices.Marshal.FreeHGlobal(writeLobData.data);
          string message = "Exception calling CwbDc.WriteLobData from MPParamConverter.writeCharLobData for lob locator: " + lobLocator.ToString() + ".";
          throw new iDB2DCFunctionErrorException(e, message);
        }

        // We are no longer going to use LOB data in this fashion so free the memory
        System.Runtime.InteropServices.Marshal.FreeHGlobal(writeLobData.data);

        // These two return codes are raised as iDB2ConversionException with the parameter number
        // counted from 1.
        if ((rc == 32400) ||
            (rc == 32313))
        {
          if (iDB2Trace.Tracing)
            iDB2Trace.Trace("Data Conversion Error received from CwbDc.WriteLobData in MPParamConverter.writeCharLobData for lob locator: " + lobLocator.ToString() + ".");

          throw (new iDB2ConversionException(parameterIndex + 1, rc));
        }
        else if (rc != 0)
        {
          if (iDB2Trace.Tracing)
            iDB2Trace.Trace("Return code " + rc + " received from CwbDc.WriteLobData in MPParamConverter.writeCharLobData for lob locator: " + lobLocator.ToString() + ".");

          // Other non-zero codes go to reportDCError, and the loop continues once that call
          // returns.
          cmd.reportDCError(rc);
        }

        totalByteLen -= writeLobData.length;
        // The write offset advances by the writeLen that the call leaves in writeLobData, not by
        // the UTF-16 bytes sent, while the string position advances by characters.
        byteIndex = (uint) (byteIndex + writeLobData.writeLen);
        charBlockIndex = (int)(charBlockIndex + charCount);
      }
    }


    private static void writeCharXmlData(String str, iDB2Command cmd, int parameterIndex, uint lobLocator, DcSqlTypes sqltype, uint lobBlockSize)
    {
      UInt16 ccsid = cmd.m_paramColInfo[parameterIndex].m_ccsid;

      // Check if the xml has a version statement as the start tag
      if (!str.StartsWith("<?xml version="))
      {
        String xmlversion = "<?xml version=\"1.0\"?>";
        str = xmlversion + str;
      }

      uint totalByteLen = (uint)(str.Length * 2);
      uint byteIndex = 0;
      int charBlockIndex = 0;

      MpDcWriteLob writeLobData = new MpDcWriteLob();
      writeLobData.lobLocator = lobLocator;
      // Each chunk is tagged with this fixed CCSID rather than the column CCSID read above.
      writeLobData.ccsid = 65535;
      writeLobData.sqlType = (ushort)sqltype;
      // The block is lobBlockSize bytes, so each full chunk carries lobBlockSize / 2 characters.
      writeLobData.length = lobBlockSize;

      // Allocate the buffer and copy just the chars over from MaxCharsAllowed
      while (totalByteLen > 0)
      {

        // The comparison is against lobBlockSize itself, so only the final chunk is shortened.
        if (totalByteLen < lobBlockSize)
        {
          // Reset to write only the remaining values
          writeLobData.length = totalByteLen;
        }

        writeLobData.offset = byteIndex;

        int charCount = (int)(writeLobData.length / 2);

        writeLobData.data = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(
                                    str.Substring(charBlockIndex, charCount));

        int rc;

        try
        {
          rc = CwbDc.WriteLobData(cmd.m_dcRequest, ref writeLobData);
        }
        catch (Exception e)
        {
          // We are no longer going to use LOB data in this fashion so free the memory
          System.Runtime.InteropServices.Marshal.FreeHGlobal(writeLobData.data);
          string message = "Exception calling CwbDc.WriteLobData from MPParamConverter.writeCharXmlData for XML locator: " + lobLocator.ToString() + ".";
          throw new iDB2DCFunctionErrorException(e, message);
        }

        // We are no longer going to use LOB data in this fashion so free the memory
        System.Runtime.InteropServices.Marshal.FreeHGlobal(writeLobData.data);

        // Only this code is raised as a conversion error; other non-zero codes go to
        // reportDCError.
        if (rc == 32400)
        {
          if (iDB2Trace.Tracing)
            iDB2Trace.Trace("Data Conversion Error received from CwbDc.WriteLobData in MPParamConverter.writeCharXmlData for lob locator: " + lobLocator.ToString() + ".");

          throw (new iDB2ConversionException(parameterIndex + 1, rc));
        }
        else if (rc != 0)
        {
          if (iDB2Trace.Tracing)
            iDB2Trace.Trace("Return code " + rc + " received from CwbDc.WriteLobData in MPParamConverter.writeCharLobData for lob locator: " + lobLocator.ToString() + ".");

          cmd.reportDCError(rc);
        }

        totalByteLen -= writeLobData.length;
        // As with character LOBs, the offset follows writeLen while the string position follows
        // characters.
        byteIndex = (uint)(byteIndex + writeLobData.writeLen);
        charBlockIndex = (int)(charBlockIndex + charCount);
      }
    }


    /// <summary>
    /// Uses the same chunking as writeBinaryLobData; only the fixed SQL type code on each chunk
    /// differs.
    /// </summary>
    private static void writeBinaryXmlData(Byte[] byteArray, iDB2Command cmd, uint lobLocator, uint lobBlockSize)
    {
      uint totalByteLen = (uint)byteArray.Length;
      uint byteIndex = 0;

      MpDcWriteLob writeLobData = new MpDcWriteLob();
      writeLobData.lobLocator = lobLocator;
      writeLobData.ccsid = (ushort)CCSID_Constants.ccsid_binary;
      writeLobData.sqlType = 2452;
      // Each chunk starts as a full block and only the last one is shortened.
      writeLobData.length = lobBlockSize;

      // Allocate the buffer and copy just the chars over from MaxCharsAllowed
      while (totalByteLen > 0)
      {
        if (totalByteLen < lobBlockSize)
        {
          // Reset to write only the remaining values
          writeLobData.length = totalByteLen;
        }

        writeLobData.offset = byteIndex;
        writeLobData.data = System.Runtime.InteropServices.Marshal.AllocHGlobal(
                                              (int)writeLobData.length);
        for (int i = 0; i < (long)writeLobData.length; i++)
        {
          System.Runtime.InteropServices.Marshal.WriteByte(writeLobData.data, i, byteArray[byteIndex]);
          byteIndex++;
        }

        int rc;

        try
        {
          rc = CwbDc.WriteLobData(cmd.m_dcRequest, ref writeLobData);
        }
        catch (Exception e)
        {
          // We are no longer going to use LOB data in this fashion so free the memory
          System.Runtime.InteropServices.Marshal.FreeHGlobal(writeLobData.data);
          string message = "Exception calling CwbDc.WriteLobData from MPParamConverter.writeBinaryXmlData for XML locator: " + lobLocator.ToString() + ".";
          throw new iDB2DCFunctionErrorException(e, message);
        }

        // We are no longer going to use LOB data in this fashion so free the memory
        System.Runtime.InteropServices.Marshal.FreeHGlobal(writeLobData.data);

        if (rc != 0)
        {
          if (iDB2Trace.Tracing)
            iDB2Trace.Trace("Return code " + rc + " received from CwbDc.WriteLobData in MPParamConverter.writeBinaryXmlData for XML locator: " + lobLocator.ToString() + ".");

          cmd.reportDCError(rc);
        }

        totalByteLen -= writeLobData.length;
      }
    }
  }
}
