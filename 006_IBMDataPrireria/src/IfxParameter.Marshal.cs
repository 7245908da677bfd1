using System;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using DecimalContext = IBM.Data.DB2Types.DecimalContext;

namespace IBM.Data.Prireria
{
    // Marshalling of a parameter value into its native buffer, and the data-at-execute streaming
    // (no array binding).
    public sealed partial class IfxParameter
    {
		[System.Security.SecuritySafeCritical]  // auto-generated
		private unsafe void MarshalToNative(ref IfxParamInfo paramInfo)
		{
			pdFncEntry1(1090u, PD_TYPE_STRING, 0, m_oValue);
			// This provider keeps no C type of a previous column, so no value is sent as a string
			// on its account.
			bool wasDecimalLongStringPrevColumn = false;

			// Only traced; execution carries on, and MarshalToNative later dereferences Parent.
			if (Parent == null)
			{
				ADP.TraceException(new Exception("MarshalToNative on a parameter outside a collection"));
			}

			Type valueType = null;
			if (m_oValue != null)
				valueType = m_oValue.GetType();
			pdFncData3(1090u, 10u, PD_TYPE_SINT, 0, paramInfo.cType, PD_TYPE_STRING, 0, valueType.ToString(), PD_TYPE_PTR, 0 , Parent );

			switch ((CTypes)paramInfo.cType)
			{
				case CTypes.CLI_C_LONG:
					// The buffer is grown only when the parameter owns its memory; otherwise pData
					// is taken to already point at enough space.
					if (paramInfo.bHasOwnMemory != 0) paramInfo.EnsureAlloc(IfxConnPool._hEnvMemPool, sizeof(Int32));

					if (valueType == typeof(IfxInt32))
					{
						Int32 iTmp = ((IfxInt32)m_oValue).Value;
						*(Int32*)paramInfo.pData = iTmp;
					}
					else
					{
						*(Int32*)paramInfo.pData = (Int32) m_oValue;
					}
					paramInfo.iDataLength = 4;
					break;

				case CTypes.CLI_C_BIGINT:
					if (paramInfo.bHasOwnMemory != 0) paramInfo.EnsureAlloc(IfxConnPool._hEnvMemPool, sizeof(Int64));

					if (valueType == typeof(IfxInt64))
					{
						*(Int64*)paramInfo.pData = ((IfxInt64)m_oValue).Value;
					}
					else
					{
						*(Int64*)paramInfo.pData = (Int64) m_oValue;
					}
					paramInfo.iDataLength = 8;
					break;

				case CTypes.CLI_C_SHORT:
					if (valueType == typeof(IfxInt16))
					{
						*(Int16*)paramInfo.pData = ((IfxInt16)m_oValue).Value;
					}
					else if (valueType == typeof(bool))
					{
						//Allow use of booleans in input parameters
						if (paramInfo.bHasOwnMemory != 0) paramInfo.EnsureAlloc(IfxConnPool._hEnvMemPool, sizeof(Int16));
						//Until System.Data.Boolean is supported, we only accept booleans that are explicitly set with ifx type as Boolean.
						if (Parent.Connection != null && (Parent.Connection.eServerType == IfxServerTypes.Ifx_UW) )
							*(Int16*)paramInfo.pData = Convert.ToInt16((bool)m_oValue);
						else
							throw ADP.InvalidCast();
					}
					// Fix 59229
					// If the previous column was a decimal sent as a string, this value is sent as a string too.
					else if (wasDecimalLongStringPrevColumn)
					{
						// Convert data into a string and use chars
						string strBuffer = m_oValue.ToString();
						int iLen = strBuffer.Length;
						// Since we're using CTypes.CLI_C_WCHAR, we must use 2 bytes for each char
						fixed (char * q = strBuffer)
						{
							char* p = (char*)paramInfo.pData;
							for(int i = iLen - 1; 0 <= i; --i )
								p[i] = q[i]; 
						}
						paramInfo.iDataLength = iLen * sizeof(char);
					}
					else
					{
						*(Int16*)paramInfo.pData = (Int16) m_oValue;
						paramInfo.iDataLength = sizeof(Int16);
					}
					break;

				case CTypes.CLI_C_FLOAT:
					if (paramInfo.bHasOwnMemory != 0) paramInfo.EnsureAlloc(IfxConnPool._hEnvMemPool, sizeof(float));

					if (valueType == typeof(IfxReal))
					{
						*(float*)paramInfo.pData = ((IfxReal)m_oValue).Value;
					}
					else
					{
						*(float*)paramInfo.pData = (float)m_oValue;
					}
					paramInfo.iDataLength = 4;
					break;

				case CTypes.CLI_C_DOUBLE:
					if (paramInfo.bHasOwnMemory != 0) paramInfo.EnsureAlloc(IfxConnPool._hEnvMemPool, sizeof(double));

					if (valueType == typeof(IfxDouble))
					{
						*(double*)paramInfo.pData = (double)((IfxDouble)m_oValue).Value;
					}
					else if(valueType == typeof(IfxReal370))
					{
						*(double*)paramInfo.pData = ((IfxReal370)m_oValue).Value;
					}
					// Fix 59229
					// If the previous column was a decimal sent as a string, this value is sent as a string too.
					else if (wasDecimalLongStringPrevColumn)
					{
						// Convert data into a string and use chars
						string strBuffer = m_oValue.ToString();
						int iLen = strBuffer.Length;
						// Since we're using CTypes.CLI_C_WCHAR, we must use 2 bytes for each char
						fixed (char * q = strBuffer)
						{
							char* p = (char*)paramInfo.pData;
							for(int i = iLen - 1; 0 <= i; --i )
								p[i] = q[i]; 
						}
						paramInfo.iDataLength = iLen * sizeof(char);
					}
					else
					{
						*(double*)paramInfo.pData = (double)m_oValue;
						paramInfo.iDataLength = 8;
					}
					break;

				case CTypes.CLI_C_DECIMAL_OLEDB:

					if (paramInfo.bHasOwnMemory != 0) paramInfo.EnsureAlloc(IfxConnPool._hEnvMemPool, 16);
					pdTraceCodePath(10u);
					
					*(decimal*)paramInfo.pData = (decimal)m_oValue;
					// A System.Decimal is 16 bytes and is copied as is.
					paramInfo.iDataLength = 16;

					break;
				case CTypes.CLI_C_TYPE_DATE:
				{
					if (paramInfo.bHasOwnMemory != 0) paramInfo.EnsureAlloc(IfxConnPool._hEnvMemPool, 6);

					DateTime dt1;
					if (valueType == typeof(IfxDate))
						dt1 = ((IfxDate)m_oValue).Value;
					else
						dt1 = (DateTime)m_oValue;

					//Fix 60897
					short* p = (short*)paramInfo.pData;
					*p = (short)dt1.Year;
					*(p+1) = (short)dt1.Month;
					*(p+2) = (short)dt1.Day;

					paramInfo.iDataLength = 6;
					break;
				}

				case CTypes.CLI_C_TYPE_TIME:
				{
					if (paramInfo.bHasOwnMemory != 0) paramInfo.EnsureAlloc(IfxConnPool._hEnvMemPool, 6);

					TimeSpan tm;
					if (valueType == typeof(IfxTime))
						tm = ((IfxTime)m_oValue).Value;
					else
						tm = (TimeSpan)m_oValue;

					// SQL extension notation of time cannot be used, because it accepts 00-23 hours only.
					//
					short* p = (short*)paramInfo.pData;
					// A TimeSpan of exactly one day has Hours = 0 and Days = 1, so 24:00:00 would
					// otherwise be written as 00:00:00. It is spelled out as hour 24 instead.
					if (tm.TotalHours != 24)
					{
						*p = (short)tm.Hours;
						*(p+1) = (short)tm.Minutes;
						*(p+2) =  (short)tm.Seconds;
					}
					else
					{
						*p = 24;
						*(p+1) = (short)0;
						*(p+2) = (short)0;
					}

					paramInfo.iDataLength = 6;
					break;
				}

				case CTypes.CLI_C_TYPE_TIMESTAMP:
				{
					bool is24hour = false;
					if (paramInfo.bHasOwnMemory != 0) paramInfo.EnsureAlloc(IfxConnPool._hEnvMemPool, 16);

					// User can pass in either IfxDateTime or string
					DateTime dt;
					if (valueType == typeof(IfxDateTime) || valueType == typeof(IfxDateTimeOffset))
					{
						IfxDateTime tm = IfxDateTime.Null;
						if (valueType == typeof(IfxDateTimeOffset))
							tm = ((IfxDateTimeOffset)m_oValue).IntenalIfxDateTime;
						else
							tm = ((IfxDateTime)m_oValue);
						is24hour = tm.Is24hrFormat;
						dt = tm.InternalDateTime;
					}
					else if (valueType == typeof(IfxDateTime))
					{
						// For Ifx_IDS servers, Fix 59374
						if (Parent.Connection != null && (Parent.Connection.eServerType == IfxServerTypes.Ifx_IDS || (int)Parent.Connection.eServerType == 0) )
						{
							IfxDateTime tm = (IfxDateTime)m_oValue;
							is24hour = tm.Is24hrFormat;
							dt = tm.InternalDateTime;
						}
						else
						{
							pdFncData3(1090u, 17u, PD_TYPE_SINT, 0, paramInfo.cType, PD_TYPE_STRING, 0, valueType.ToString(), PD_TYPE_SINT, 0, (int) Parent.Connection.eServerType);
							throw ADP.InvalidCast();
						}
					}
					else if (valueType == typeof(DateTimeOffset)) //new data type added to 3.0
					{
						DateTimeOffset datetimeoffsetValue = (DateTimeOffset)m_oValue;
						// Only the local clock fields of a DateTimeOffset are sent; its offset is
						// dropped.
						dt = datetimeoffsetValue.DateTime;
					}
					else
						dt = (DateTime)m_oValue;

					// Fix 60897
					short* p = (short*)paramInfo.pData;
					// Buffer layout: six shorts (year, month, day, hour, minute, second) in bytes
					// 0-11, then the nanosecond uint at byte 12, for 16 bytes in all. q must point
					// at p + 6 shorts, not p + 6 bytes.
					uint* q = (uint*)(p + 6);
					*p = (short)dt.Year;
					*(p + 1) = (short)dt.Month;
					*(p + 2) = (short)dt.Day;
					*(p + 3) = (short)dt.Hour;
					*(p + 4) = (short)dt.Minute;
					*(p + 5) = (short)dt.Second;
					// For 24 hour, the fraction doesn't matter, they don't want to use it.
					if (!is24hour)
					{
						// Fix 59281
						// Only the ticks below a second matter: subtract a DateTime built from
						// year, month, day, hour, minute and second, and the remainder is the fraction.
						// A new DateTime is built so that the `Kind` of `m_oValue` does not matter.
						DateTime dt1 = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
						long ticks = dt.Ticks - dt1.Ticks;
						// Convert Ticks to Nanoseconds
						*q = (uint)(ticks * 100);
					}
					else
					{
						*(p + 3) = (short)24;
						*q = 0;
					}
					paramInfo.iDataLength = 16;
					break;
				}

				case CTypes.CLI_C_TYPE_TIMESTAMP_EXT:
				{
					bool is24hour = false;
					if (paramInfo.bHasOwnMemory != 0) paramInfo.EnsureAlloc(IfxConnPool._hEnvMemPool, 20);

					// User can pass in either IfxDateTime or string
					DateTime dt;

					short* p = (short*)paramInfo.pData;
					// Extended layout: six shorts in bytes 0-11, then two uints at bytes 12-19.
					// The first holds the first nine fraction digits and the second holds the
					// digits beyond nine, for 20 bytes.
					uint* q = (uint*)(p+6);
					if (valueType == typeof(IfxDateTime) || valueType == typeof(IfxDateTimeOffset))
					{
						IfxDateTime tm = IfxDateTime.Null;
						if (valueType == typeof(IfxDateTimeOffset))
							tm = ((IfxDateTimeOffset)m_oValue).IntenalIfxDateTime;
						else
							tm = (IfxDateTime)m_oValue;
						is24hour = tm.Is24hrFormat;
						dt = tm.InternalDateTime;
						// For Precision up to 9, the fraction digits are scaled by the tsPOW entry
						// for 9 - Precision so that they fill the nine-digit nanosecond field, and
						// the second uint stays 0.
						if(tm.Precision <= 9)
						{
							//Fix 84264 multiplying so that it gets filled correctly
							uint val = uint.Parse(tm.Fraction) * (uint)IfxDateTime.tsPOW [9 - tm.Precision];
							*q = val;
							*(q+1) = (uint)0;
						}
						else
						{
							*q = uint.Parse(tm.Fraction.Substring(0, 9)); 							
							// For Precision above 9, the first nine digits go into the first uint
							// and the remaining Precision - 9 digits, scaled by the tsPOW entry
							// for 12 - Precision, go into the second. Example: Precision 12 puts
							// digits 1-9 in q and digits 10-12 in q+1.
							uint val = (uint)(uint.Parse(tm.Fraction.Substring(9, tm.Precision-9)) * IfxDateTime.tsPOW[12 - tm.Precision]);
							*(q+1) = val;
						}
						// The precision is passed through iScale so the native side knows how many
						// fraction digits are meaningful.
						paramInfo.iScale = (byte)tm.Precision;
					}
					else
					{
						dt = (DateTime)m_oValue;
						// Fix 59281
						// Only the ticks below a second matter: subtract a DateTime built from
						// year, month, day, hour, minute and second, and the remainder is the fraction.
						// A new DateTime is built so that the `Kind` of `m_oValue` does not matter.
						DateTime dt1 = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
						long ticks = dt.Ticks - dt1.Ticks;
						// Convert Ticks to Nanoseconds
						*q = (uint)(ticks * 100);
						*(q+1) = 0;
					}
					//Fix 60897
					*p = (short)dt.Year;
					*(p + 1) = (short)dt.Month;
					*(p + 2) = (short)dt.Day;
					*(p + 3) = (short)dt.Hour;
					*(p + 4) = (short)dt.Minute;
					*(p + 5) = (short)dt.Second;
					// For 24 hour, the fraction doesn't matter, they don't want to use it.
					if (is24hour)
					{
						*(p+3) = (short)24;
						*q = 0;
						*(q+1) = 0;
					}
					paramInfo.iDataLength = 20;
					break;
				}

				case CTypes.CLI_C_TYPE_TIMESTAMP_EXT_TZ:
				{
					bool is24hour = false;
					if (paramInfo.bHasOwnMemory != 0) paramInfo.EnsureAlloc(IfxConnPool._hEnvMemPool, 24);
					DateTimeOffset dto;
					TimeSpan ts = new TimeSpan();
					// User can pass in either IfxDateTime or string

					short* p = (short*)paramInfo.pData;
					// Time-zone layout: as the extended timestamp in bytes 0-19, then the offset
					// hours and minutes as shorts 10 and 11 (bytes 20-23), for 24 bytes.
					uint* q = (uint*)(p+6);
					if (valueType == typeof(IfxDateTimeOffset) || valueType == typeof(IfxDateTime))
					{
						IfxDateTimeOffset tm = IfxDateTimeOffset.Null;
						if (valueType == typeof(IfxDateTime))
							tm = new IfxDateTimeOffset((IfxDateTime)m_oValue, TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now));
						else
							tm = (IfxDateTimeOffset)m_oValue;
						ts = tm.TimeZoneOffset;
						IfxDateTime interim = tm.IntenalIfxDateTime;
						is24hour = interim.Is24hrFormat;
						dto = (DateTimeOffset)interim.InternalDateTime;

						if(interim.Precision <= 9)
						{
							//Fix 82271
							uint val = uint.Parse(interim.Fraction) * (uint)IfxDateTime.tsPOW [9 - interim.Precision];
							*q = val;
							*(q+1) = (uint)0;

						}
						else
						{
							//Fix 60897
							*q = uint.Parse(interim.Fraction.Substring(0, 9)); 
							uint val = (uint)(uint.Parse(interim.Fraction.Substring(9, interim.Precision-9)) * IfxDateTime.tsPOW[12 - interim.Precision]);
							*(q+1) = val;
						}
						paramInfo.iScale = (byte)interim.Precision;
					}
					else
					{
						if (valueType == typeof (DateTime))
							dto = new DateTimeOffset((DateTime)m_oValue, TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now)) ;
						else
							dto = (DateTimeOffset)m_oValue;

						ts = dto.Offset;
						// Only the ticks below a second matter: subtract a value built from
						// year, month, day, hour, minute and second, and the remainder is the fraction.
						DateTimeOffset dtoi = new DateTimeOffset(dto.Year, dto.Month, dto.Day, dto.Hour, dto.Minute, dto.Second, TimeSpan.Zero);
						long ticks = dto.Ticks - dtoi.Ticks;
						// Convert Ticks to Nanoseconds
						*q = ((uint)(ticks * 100)) ;
						*(q+1) = 0;
					}

					*p = (short)dto.Year;
					*(p+1) = (short)dto.Month;
					*(p+2) = (short)dto.Day;
					*(p+3) = (short)dto.Hour;
					*(p+4) = (short)dto.Minute;
					*(p+5) = (short)dto.Second ;
					// For 24 hour, the fraction doesn't matter, they don't want to use it.
					if (is24hour)
					{
						*(p+3) = 24;
						*q = 0;
						*(q+1) = 0;
					}
					paramInfo.iDataLength = 24;
					*(p + 10) = (short)ts.Hours;
					*(p + 11) = (short)ts.Minutes;
					break;

				}

				case CTypes.CLI_C_WCHAR:
					pdTraceCodePath(40u);

					// Fix 39267
					if (Type.GetTypeCode(m_oValue.GetType()) == TypeCode.Char)
					{
						char* p = (char*)paramInfo.pData;
						*p = (char)m_oValue;
						paramInfo.iDataLength = sizeof(char);
					}
					else
					{
						pdTraceCodePath(41u);

						// The value's length is not measured here; the PutData decision is based
						// on the parameter's Size.
						int iValueByteLength = Size;
						if (m_oValue is TextReader)
						{
							// A TextReader's length is unknown without reading it, so it is pushed
							// over the threshold to prefer streaming.
							iValueByteLength = USEPUTDATA_THRESHOLD + 1;
						}

						// Special case when passing in a String, IfxString, char array, IfxClob or TextReader:
						// large values use the PutData mechanism.
						if (iValueByteLength > USEPUTDATA_THRESHOLD &&
								m_bEnablePutData &&
								Parent.Connection._bParamStreaming &&
								!Parent.Connection._bChainStarted
								&& paramInfo.ddType != (short)DDTypes.SQLDD_NXMLSTR_EXTENC
								&& paramInfo.ddType != (short)DDTypes.SQLDD_NXMLSTR_INTENC
								&& (valueType == typeof(IfxString) ||
									valueType == typeof(char[]) ||
									valueType == typeof(string) ||
									valueType == typeof(IfxClob) ||
									m_oValue is TextReader)
							)
						{
							// Data is supplied at execute time; the length passed is Size in bytes
							// (2 per unit).
							paramInfo.SetDataAtExec(m_parent, m_iSize * 2);
						}
						else
						{
							string stringValue;
							if (valueType == typeof(IfxString))
							{
								IfxString ifxstring = (IfxString)m_oValue;
								stringValue = ifxstring.Value;
							}
							else if (valueType == typeof(IfxDecimal))
							{
								IfxDecimal ifxdecimal = (IfxDecimal)m_oValue;
								stringValue = ifxdecimal.ToString();
							}
							else if (valueType == typeof(char[]))
							{
								stringValue = new string((char[])m_oValue);
							}
							else if (valueType == typeof(IfxClob))
							{
								stringValue = ((IfxClob)m_oValue).Value;
							}
							else if (m_oValue is TextReader)
							{
								// When not streamed, the reader is consumed in full, so it cannot
								// be read again afterwards.
								stringValue = ((TextReader)m_oValue).ReadToEnd();
							}
							else
							{
								stringValue = m_oValue.ToString();
							}

							//An xml string is sent in UTF-16: a declaration with a UTF-8 encoding attribute
							//has that attribute stripped, and a fragment without a declaration is wrapped in one.
							pdTraceCodePath(42u);

							// XML text goes out as UTF-16, so a UTF-8 encoding attribute in the
							// declaration is stripped, and a fragment without a declaration gets
							// one.
							if (paramInfo.ddType == (short)DDTypes.SQLDD_NXMLSTR_EXTENC || paramInfo.ddType == (short)DDTypes.SQLDD_NXMLSTR_INTENC)
							{

								// To check XML doc has an XML declaration while inserting string into XML type param by
								// casting string type param

								string leftBracket = "<?";
								string rightBracket = "?>";
								int firstIndex = stringValue.IndexOf(leftBracket);
								//Strip utf8, utf-8 from encoding attribute and wrap it to make it UTF16
								if( (stringValue.IndexOf(rightBracket) > firstIndex) && stringValue.StartsWith(leftBracket) )
								{
									pdTraceCodePath(43u);
									stringValue = IfxConnPool.StripUTF8EncAttribFromXmlDecl(stringValue);
								}
								else
								{
									//assume that the user passed the xml fragment as string and wrap it with XML declaration.
									stringValue = "<?xml version='1.0' ?>" + stringValue;
								}
							}

							int length = stringValue.Length;

							// Similar to blobs, we must reserve the max size if we are doing an InOut parameter
							// larger than the value.
							if (m_direction == ParameterDirection.InputOutput && m_iSize > length)
							{
								paramInfo.EnsureAlloc(IfxConnPool._hEnvMemPool, m_iSize * 2);
							}
							else
							{
								paramInfo.EnsureAlloc(IfxConnPool._hEnvMemPool, length * 2);
							}

							// Copy a C# string to an SQLWCHAR array
							fixed (char * q = stringValue)
							{
								char * p = (char*)paramInfo.pData;
								for(int i = length - 1; 0 <= i; --i )
									p[i] = q[i];
							}

							paramInfo.iDataLength = length * sizeof(char);
						}
					}
					break;
				case CTypes.CLI_C_BINARY:
				case CTypes.CLI_C_BINARYXML:

					pdFncData3(1090u, 11u, PD_TYPE_SINT, 0, paramInfo.ddType, PD_TYPE_STRING, 0, valueType.ToString(), PD_TYPE_PTR, 0 , m_oValue );
					//Remove nullable flag from the ddtype in order to find out isXml type param to use specialized marshal method
					short actualDDType = IfxDataDescriptor.DDTypeIsNullable((ushort)paramInfo.ddType) ? (short)(paramInfo.ddType - 1) : paramInfo.ddType;

					if( ( IfxDataDescriptor.DDTypeValidForXmlReader( (DDTypes)actualDDType )
									&& ( ( valueType == typeof(IfxXml) )
												|| ( (valueType == typeof(System.Xml.XmlReader)) || (m_oValue is System.Xml.XmlReader)) )
									)
							)
					{
						if (m_oValue == null)
						{
							ADP.TraceException(new Exception("We shouldn't be marshalling to native for nulls"));
						}

						// Streams always go data-at-exec, with Size as the length; they are never
						// read into the buffer here.
						if ((valueType == typeof(Stream)) || m_oValue is Stream)
						{
							if (!((Stream)m_oValue).CanRead)
							{
								throw ADP.InvalidCast();
							}
							paramInfo.SetDataAtExec(m_parent, m_iSize);
						}
						else if( (valueType == typeof(IfxXml))
							|| (m_oValue is byte[]) )
						{
							// Copy the data if small and use putdata if large
							int bufLen;
							IfxXml xmlVal = IfxXml.Null;
							if(valueType == typeof(IfxXml))
							{
								xmlVal = (IfxXml)m_oValue;
								bufLen = xmlVal.Length;
							}
							else
							{
								bufLen = ((byte[])m_oValue).Length;
							}

							// If the data is larger than the threshold, or streaming is forced, send the data via PutData.
							if (bufLen > USEPUTDATA_THRESHOLD || _bForceStream)
							{
								//Note this will be marshaled with pNative set to NULL and then streamed within CLI.Execute()
								paramInfo.SetDataAtExec(m_parent, m_iSize);
							}
							else
							{
								byte[] serialData = null;
								if(valueType == typeof(IfxXml))
								{
									serialData = xmlVal.GetBytes();
								}
								else
								{
									serialData = (byte[])m_oValue;
								}

								if (serialData == null)
								{
									ADP.TraceException(new Exception("No xml data buffer?"));
								}

								pdFncData3(1090u, 300u, PD_TYPE_STRING, 0, bufLen.ToString(), PD_TYPE_PTR, 0, serialData, PD_TYPE_STRING, 0, (serialData != null ? IfxConnPool.ToHexString(serialData) : ""));

								// An empty value allocates nothing and sends length 0.
								if (bufLen > 0)
								{
									//Fix 63318, In and In/Out the parameterLength would carry true parameter length

									if ((m_direction == ParameterDirection.InputOutput && m_iSize > bufLen))
									{
										paramInfo.EnsureAlloc(IfxConnPool._hEnvMemPool, m_iSize);
									}
									else
									{
										paramInfo.EnsureAlloc(IfxConnPool._hEnvMemPool, bufLen);
									}


									fixed (byte* ptrSerialData = serialData)
									{
										byte* p = (byte*)paramInfo.pData;
										for (int i = bufLen - 1; 0 <= i; --i)
											p[i] = ptrSerialData[i];
									}

								}

								paramInfo.iDataLength = bufLen;
							}
						}
						else if( (valueType == typeof(System.Xml.XmlReader)) || (m_oValue is System.Xml.XmlReader) ||
										(valueType == typeof(System.Xml.XmlDocument)) || (m_oValue is System.Xml.XmlDocument) ||
										(valueType == typeof(System.Xml.Schema.XmlSchema)) || (m_oValue is System.Xml.Schema.XmlSchema)
						)
						{  // we need to convert Xml to Binary now and apply the same rules
							// forceStream says to not convert and just setDataAtExec
							if (_bForceStream)
							{
								paramInfo.SetDataAtExec(m_parent, m_iSize);
							}
							else
							{
								byte[] serialData = null;
								System.IO.MemoryStream mem = new System.IO.MemoryStream();

								// XmlDocument doesn't implement IXPathNavigable but does implement XmlNode, could be a performance hit
								if ((valueType == typeof (System.Xml.XmlReader)) || (m_oValue is System.Xml.XmlReader))
								{
									System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
									xmldoc.Load((System.Xml.XmlReader) m_oValue );
									xmldoc.Save(mem);
								}
								else if ((valueType == typeof (System.Xml.XmlDocument)) || (m_oValue is System.Xml.XmlDocument))
								{
									((System.Xml.XmlDocument)m_oValue).Save(mem);
								}
								else if ((valueType == typeof (System.Xml.Schema.XmlSchema)) || (m_oValue is System.Xml.Schema.XmlSchema))
								{
									(m_oValue as System.Xml.Schema.XmlSchema).Write(mem);
								}
								else
								{
									ADP.TraceException(new Exception("programming error, invalid type"));
								}

								// Trim off extra empty bytes at the end. the buffer we're grabbing uses a fixed allocation, which can be a lot more
								//   than the XML. So, we specify a capacity
								if (mem.Length > 0 && mem.Capacity > mem.Length)
								{
									mem.Capacity = (int)mem.Length;
								}
								serialData = mem.GetBuffer();

								if (serialData == null)
								{
									ADP.TraceException(new Exception("No xml data buffer?"));
								}

								int bufLen = serialData.Length;

								pdFncData3(1090u, 350u, PD_TYPE_STRING, 0, bufLen.ToString(), PD_TYPE_PTR, 0, serialData, PD_TYPE_STRING, 0, (serialData != null ? IfxConnPool.ToHexString(serialData) : ""));
								if (bufLen > 0)
								{
									//Fix 63318, In and In/Out the parameterLength would carry true parameter length

									if ((m_direction == ParameterDirection.InputOutput && m_iSize > bufLen))
									{
										paramInfo.EnsureAlloc(IfxConnPool._hEnvMemPool, m_iSize);
									}
									else
									{
										paramInfo.EnsureAlloc(IfxConnPool._hEnvMemPool, bufLen);
									}

									fixed (byte* ptrSerialData = serialData)
									{
										byte* p = (byte*)paramInfo.pData;
										for (int i = bufLen - 1; 0 <= i; --i)
											p[i] = ptrSerialData[i];
									}
								}

								paramInfo.iDataLength = bufLen;
							}
						} // Xml-Object==TypeOf
						else
						{
							pdFncData2(1090u, 19u, PD_TYPE_SINT, 0, paramInfo.cType, PD_TYPE_STRING, 0, valueType.ToString());
							throw ADP.InvalidCast();
						}
					} // XmlValueType
					// Fix 25204 - streaming optimization
					else if (!m_bEnablePutData ||
									!Parent.Connection._bParamStreaming ||
									Parent.Connection._bChainStarted ||
									m_iSize < USEPUTDATA_THRESHOLD)
					{
						byte[] bValue;

						// Fix 65338
						if (valueType == typeof(IfxBinary))
						{
							IfxBinary binValue = (IfxBinary)m_oValue;
							bValue = binValue.Value;
						}
						else if (valueType == typeof(IfxBlob))
						{
							IfxBlob blobValue = (IfxBlob)m_oValue;
							bValue = blobValue.Value;
						}
						else if (valueType == typeof(IfxRowId))
						{
							IfxRowId rowIdValue = (IfxRowId)m_oValue;
							bValue = rowIdValue.Value;
						}
						else // Stream
						{
							if(valueType == typeof(Stream) || m_oValue is Stream)
							{
								pdFncData1(1090u, 97u, PD_TYPE_BOOL, 0, ((Stream)m_oValue).CanRead);
								//Fix 68981 if stream cant be read throw an error
								if (!((Stream)m_oValue).CanRead)
								{
									ADP.TraceException(new Exception("Must be able to read from stream"));
								}
								paramInfo.SetDataAtExec(m_parent, m_iSize);
								// A stream goes data-at-exec even on the inline path.
								break;
							}

							bValue = (byte[])m_oValue;
						}

						// Fix 25972: Don't do this for xml columns, only legacy LOB binary
						int length = bValue.Length;

						// Similar to blobs, we must reserve the max size if we are doing an InOut parameter
						// larger than the value.
						if (length > 0)
						{
							if (m_direction == ParameterDirection.InputOutput && m_iSize > length)
							{
								paramInfo.EnsureAlloc(IfxConnPool._hEnvMemPool,  m_iSize);
							}
							else
							{
								paramInfo.EnsureAlloc(IfxConnPool._hEnvMemPool,  length);
							}

							fixed (byte* source = bValue)
							{
								byte* p = (byte*)paramInfo.pData;
								for(int i = length - 1; 0 <= i; --i )
									p[i] = source[i]; 
							}
						}

						paramInfo.iDataLength = length;
					}
					else
					{
						// Streamed XML & LOBs
						paramInfo.SetDataAtExec(m_parent, m_iSize);
					}
					break;

				case CTypes.CLI_C_USHORT:
					if (paramInfo.bHasOwnMemory != 0) paramInfo.EnsureAlloc(IfxConnPool._hEnvMemPool, sizeof(UInt16));

					*(UInt16*)paramInfo.pData = (ushort)m_oValue;

					paramInfo.iDataLength = 2;
					break;

				case CTypes.CLI_C_ULONG:
					if (paramInfo.bHasOwnMemory != 0) paramInfo.EnsureAlloc(IfxConnPool._hEnvMemPool, sizeof(UInt32));

					*(UInt32*)paramInfo.pData = (UInt32) m_oValue;
					paramInfo.iDataLength = 4;
					break;

				case CTypes.CLI_C_UBIGINT:
					if (paramInfo.bHasOwnMemory != 0) paramInfo.EnsureAlloc(IfxConnPool._hEnvMemPool, sizeof(UInt64));

					*(UInt64*)paramInfo.pData = (UInt64) m_oValue;
					paramInfo.iDataLength = 8;
					break;

				case CTypes.CLI_C_DECIMAL64:
				case CTypes.CLI_C_DECIMAL128:
				{
					IfxDecimalFloat df = (IfxDecimalFloat)m_oValue;

					byte[] array  = df.RawValue;

					int len = (array!=null?array.Length:0);

					pdFncData1(1090u, 98u, PD_TYPE_SINT, 0, len );

					if (paramInfo.bHasOwnMemory != 0) paramInfo.EnsureAlloc(IfxConnPool._hEnvMemPool, len);

					
					if (len <= 0)
					{
						ADP.TraceException(new Exception("iValueLength should always be greater than 0. Current value is " + len.ToString()));
					}

					// we have to reverse them... 
					byte* p = (byte*)paramInfo.pData;
					
					// A IfxDecimalFloat with a null RawValue gives len 0; this is only traced, and
					// the copy below then writes nothing.
					fixed (byte* pv = array)
					{
						for(int i =len-1;0<=i;--i)
							p[i] = pv[len -1- i]; 
					}
						
					paramInfo.iDataLength = len;
					break;
				}

				default:
					pdFncData1(1090u, 99u, PD_TYPE_SINT, 0, paramInfo.cType);
					throw ADP.InvalidCast();
			}

			// Clears the user-size flag after every bind, so the next Size read is derived from
			// the value again.
			m_bUserSpecifiedSize = false;

			pdFncExit(1090u);
		}

		[System.Security.SecuritySafeCritical]  // auto-generated
		internal void StreamData()
		{
			// Requires the parameter to be in a collection with a connection and command.
			StreamData(m_parent.Connection, m_parent.Command, m_oValue);
		}

		[System.Security.SecuritySafeCritical]  // auto-generated
		internal static unsafe void StreamData(IfxConnection con, IfxCommand cmd, Object oValue)
		{
			pdFncEntry(1295u);

			Ifx32.RETCODE rc = Ifx32.RETCODE.SUCCESS;

			// This method will stream into stmtHandle
			nint stmtHandle = cmd.StatementHandle;
			// A zero handle is only traced; the SQLPutData calls below still receive it.
			if (stmtHandle == IntPtr.Zero)
			{
				ADP.TraceException(new Exception("Null statement handle"));
			}

			Type valueType = null;

			if (oValue != null)
			{
				valueType = oValue.GetType();
			}
			else
			{
				ADP.TraceException(new Exception("We should not be streaming NULLs"));
			}
			pdFncData3(1295u, 10u, PD_TYPE_PTR, 0, oValue, PD_TYPE_BOOL, 0, stmtHandle != IntPtr.Zero, PD_TYPE_STRING, 0, valueType.ToString() );
			// Streams are checked first, so a value that is both a Stream and another listed type
			// is sent as a stream.
			if (valueType == typeof(Stream) || oValue is Stream)
			{
				pdTraceCodePath(1u);

				int bytesRead = 0;
				int totalBytesRead = 0;
				byte[] readBuffer = cmd.InputStreamingBuffer;
				Stream textStream = (Stream)oValue;
				// The loop sends chunk by chunk until Read returns 0; that last call still issues
				// SQLPutData with 0 bytes.
				do
				{
					try
					{
						bytesRead = textStream.Read(readBuffer, 0, readBuffer.Length);
						totalBytesRead += bytesRead;
					}
					catch (System.Exception e)
					{
						pdTraceCodePath(6u);

						pdFncData4(1295u, 20u, PD_TYPE_SINT, 0, bytesRead, PD_TYPE_SINT, 0, readBuffer.Length, PD_TYPE_SINT, 0, totalBytesRead, PD_TYPE_STRING, 0, e.ToString());

						// An ArgumentException from Read ends the stream as if it were exhausted;
						// any other exception is rethrown.
						if (e is System.ArgumentException)
						{
							pdTraceCodePath(7u);

							// Fix 64341, Stream.Read incorrectly throws an ArgumentException whenever
							// we read data into an already exhausted stream.
							break;
						}
						else
						{
							pdTraceCodePath(8u);
							throw ADP.TraceException(e);
						}
					}

					fixed (byte* ptrReadBuffer = readBuffer)
					{
						rc = (Ifx32.RETCODE) UnsafeNativeMethods.Ifx32.SQLPutData(stmtHandle, (IntPtr)ptrReadBuffer, bytesRead);
						if (rc != Ifx32.RETCODE.SUCCESS)
						{
							con.HandleError(stmtHandle, Ifx32.SQL_HANDLE.STMT, rc);
						}
					}
				}
				while (bytesRead > 0);

				pdFncData1(1295u, 30u, PD_TYPE_SINT, 0, totalBytesRead);
			}
			else if (valueType == typeof(TextReader) || oValue is TextReader)
			{
				pdTraceCodePath(11u);

				int charsRead = 0;
				int totalCharsRead = 0;
				char[] charReadBuffer = cmd.InputStreamingCharBuffer;
				TextReader textStream = (TextReader)oValue;
				do
				{
					try
					{
						charsRead = textStream.Read(charReadBuffer, 0, charReadBuffer.Length);
						totalCharsRead += charsRead;
					}
					catch (System.Exception e)
					{
						pdTraceCodePath(12u);

						pdFncData4(1295u, 21u, PD_TYPE_SINT, 0, charsRead, PD_TYPE_SINT, 0, charReadBuffer.Length, PD_TYPE_SINT, 0, totalCharsRead, PD_TYPE_STRING, 0, e.ToString());

						if (e is System.ArgumentException)
						{
							pdTraceCodePath(13u);

							// Fix 64341, read above for more info
							break;
						}
						else
						{
							pdTraceCodePath(14u);

							throw ADP.TraceException(e);
						}
					}

					// Readers skip the empty last chunk, unlike Streams.
					if (charsRead > 0)
					{
						fixed (char * ptrCharReadBuffer = charReadBuffer)
						{

							// The length is in bytes: 2 per UTF-16 unit. Example: 4096 chars are
							// sent as 8192 bytes.
							rc = (Ifx32.RETCODE) UnsafeNativeMethods.Ifx32.SQLPutData(stmtHandle, (IntPtr)ptrCharReadBuffer, charsRead * 2);
							if (rc != Ifx32.RETCODE.SUCCESS)
							{
								con.HandleError(stmtHandle, Ifx32.SQL_HANDLE.STMT, rc);
							}
						}
					}
				}
				while (charsRead > 0);


				pdFncData1(1295u, 31u, PD_TYPE_SINT, 0, totalCharsRead);
			}
			else if (valueType == typeof(IfxBlob))
			{
				pdTraceCodePath(30u);

				// Fix 19158
				IfxBlob blob = (IfxBlob)oValue;
				// Fix 19159
				if (blob.CacheData)
				{
					// A blob with cached data goes out in one call; otherwise it is read in chunks
					// from offset totalBytesRead.
					fixed (byte * ptr = blob.InternalBytes)
					{
						rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLPutData(stmtHandle, (IntPtr)ptr, blob.Length);
						if (rc != Ifx32.RETCODE.SUCCESS)
						{
							con.HandleError(stmtHandle, Ifx32.SQL_HANDLE.STMT, rc);
						}
					}
				}
				else
				{
					int bytesRead = 0;
					int totalBytesRead = 0;
					byte[] readBuffer = cmd.InputStreamingBuffer;
					do
					{
						try
						{
							bytesRead = (int)blob.GetBytes(totalBytesRead, readBuffer, 0, readBuffer.Length);
							totalBytesRead += bytesRead;
						}

						catch (System.Exception e)
						{
							pdTraceCodePath(6u);

							pdFncData4(1295u, 22u, PD_TYPE_SINT, 0, bytesRead, PD_TYPE_SINT, 0, readBuffer.Length, PD_TYPE_SINT, 0, totalBytesRead, PD_TYPE_STRING, 0, e.ToString());

							if (e is System.ArgumentException)
							{
								pdTraceCodePath(7u);

								// Fix 64341, read above for more info
								break;
							}
							else
							{
								pdTraceCodePath(8u);

								throw ADP.TraceException(e);
							}
						}
	
						fixed (byte * ptr = readBuffer)
						{
							rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLPutData(stmtHandle, (IntPtr)ptr, bytesRead);
							if (rc != Ifx32.RETCODE.SUCCESS)
							{
								con.HandleError(stmtHandle, Ifx32.SQL_HANDLE.STMT, rc);
							}
						}
					}
					while (bytesRead > 0);
				}
			}
			else if (valueType == typeof(IfxClob))
			{
				// Fix 19160
				IfxClob clob = (IfxClob)oValue;
				// Fix 19160
				if (clob.CacheData)
				{
					fixed(char * ptr = clob.Value)
					{
						// Clob lengths are in UTF-16 units, so they are doubled into bytes.
						rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLPutData(stmtHandle, (IntPtr)ptr, (clob.Length * 2));
						if (rc != Ifx32.RETCODE.SUCCESS)
						{
							con.HandleError(stmtHandle, Ifx32.SQL_HANDLE.STMT, rc);
						}
					}
				}
				else
				{
					pdTraceCodePath(31u);

					int charsRead = 0;
					int totalCharsRead = 0;
					char[] charReadBuffer = cmd.InputStreamingCharBuffer;
					do
					{
						try
						{
							charsRead = (int)clob.GetChars(totalCharsRead, charReadBuffer, 0, charReadBuffer.Length);
							totalCharsRead += charsRead;
						}
						catch (System.Exception e)
						{
							pdTraceCodePath(6u);

							pdFncData4(1295u, 23u, PD_TYPE_SINT, 0, charsRead, PD_TYPE_SINT, 0, charReadBuffer.Length, PD_TYPE_SINT, 0, totalCharsRead, PD_TYPE_STRING, 0, e.ToString());

							if (e is System.ArgumentException)
							{
								pdTraceCodePath(7u);

								// Fix 64341, read above for more info
								break;
							}
							else
							{
								pdTraceCodePath(8u);

								throw ADP.TraceException(e);
							}
						}
	
						fixed (char * ptr = charReadBuffer)
						{
							rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLPutData(stmtHandle, (IntPtr)ptr, (charsRead * 2));
							if (rc != Ifx32.RETCODE.SUCCESS)
							{
								con.HandleError(stmtHandle, Ifx32.SQL_HANDLE.STMT, rc);
							}
						}
					}
					while (charsRead > 0);
				}
			}
			else if (valueType == typeof(String) || oValue is String)
			{
				pdTraceCodePath(33u);

				String sval = (String) oValue;

				fixed (char * ptrString = sval)
				{
					rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLPutData(stmtHandle, (IntPtr)ptrString, (sval.Length * 2));
					if (rc != Ifx32.RETCODE.SUCCESS)
					{
						con.HandleError(stmtHandle, Ifx32.SQL_HANDLE.STMT, rc);
					}
				}
			}
			else if (valueType == typeof(IfxString) || oValue is IfxString)
			{
				pdTraceCodePath(34u);

				string sval;
				IfxString tval = (IfxString) oValue;
				sval = tval.Value;
				fixed (char * ptrString = sval)
				{
					rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLPutData(stmtHandle, (IntPtr)ptrString, (sval.Length * 2 ));
					if (rc != Ifx32.RETCODE.SUCCESS)
					{
						con.HandleError(stmtHandle, Ifx32.SQL_HANDLE.STMT, rc);
					}
				}
			}
			else
				if (valueType == typeof(IfxBinary) || oValue is IfxBinary)
			{
				pdTraceCodePath(39u);

				byte[] serialData;
				IfxBinary dval = (IfxBinary) oValue;
				serialData = dval.InternalBytes;
				fixed (byte * ptrSerialData = serialData)
				{
					rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLPutData(stmtHandle, (IntPtr)ptrSerialData, serialData.Length);
					if (rc != Ifx32.RETCODE.SUCCESS)
					{
						con.HandleError(stmtHandle, Ifx32.SQL_HANDLE.STMT, rc);
					}
				}
			}
			else if (valueType == typeof(IfxXml))
			{
				pdTraceCodePath(2u);

				byte[] readBuffer = cmd.InputStreamingBuffer;
				byte[] serialData = ((IfxXml)oValue).GetBytes();
					fixed(byte * ptrSerialData = serialData)
					{
						rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLPutData(stmtHandle, (IntPtr)ptrSerialData, serialData.Length);
						if (rc != Ifx32.RETCODE.SUCCESS)
						{
							con.HandleError(stmtHandle, Ifx32.SQL_HANDLE.STMT, rc);
						}
					}
			}
			// Fix 25204 - streaming optimization
			else if ((valueType == typeof(System.Xml.XmlReader)) || (oValue is System.Xml.XmlReader) ||
							(valueType == typeof(System.Xml.XmlDocument)) || (oValue is System.Xml.XmlDocument) ||
							(valueType == typeof(System.Xml.Schema.XmlSchema)) || (oValue is System.Xml.Schema.XmlSchema) )
			{
				// Fix 25205
				pdTraceCodePath(3u);

				byte[] serialData = null;
				System.IO.MemoryStream mem = new System.IO.MemoryStream();
				if ((valueType == typeof(System.Xml.XmlReader)) || (oValue is System.Xml.XmlReader))
				{
					System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
					xmldoc.Load((System.Xml.XmlReader) oValue );
					xmldoc.Save(mem);
				}
				else if ((valueType == typeof(System.Xml.XmlDocument)) || (oValue is System.Xml.XmlDocument))
				{
					((System.Xml.XmlDocument)oValue).Save(mem);
				}
				else if ((valueType == typeof(System.Xml.Schema.XmlSchema)) || (oValue is System.Xml.Schema.XmlSchema))
				{
					(oValue as System.Xml.Schema.XmlSchema).Write(mem);
				}
				else
				{
					ADP.TraceException(new Exception("programming error, invalid type"));
				}

				// Trim off extra empty bytes at the end. the buffer we're grabbing uses a fixed allocation, which can be a lot more
				//   than the XML. So, we specify a capacity
				if (mem.Length > 0 && mem.Capacity > mem.Length)
				{
					mem.Capacity = (int)mem.Length;
				}
				serialData = mem.GetBuffer();

				pdFncData1(1295u, 30u, PD_TYPE_PTR, 0, serialData);

				// Pass the rest of the bytes here
				if (serialData == null)
				{
					ADP.TraceException(new Exception("No xml data buffer??"));
				}
			
				fixed(byte* ptrReadBuffer = serialData)
				{
					rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLPutData(stmtHandle, (IntPtr)ptrReadBuffer, ( serialData.Length ) );
					if (rc != Ifx32.RETCODE.SUCCESS)
					{
						con.HandleError(stmtHandle, Ifx32.SQL_HANDLE.STMT, rc);
					}
				}
			}
			else if (valueType == typeof(Byte[]) || oValue is Byte[])
			{
				pdTraceCodePath(35u);

				Byte[] serialData = (Byte[]) oValue;
				fixed(byte * ptrSerialData = serialData)
				{
					rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLPutData(stmtHandle, (IntPtr)ptrSerialData, serialData.Length);
					if (rc != Ifx32.RETCODE.SUCCESS)
					{
						con.HandleError(stmtHandle, Ifx32.SQL_HANDLE.STMT, rc);
					}
				}
			}
			else if (valueType == typeof(Char[]) || oValue is Char[])
			{
				pdTraceCodePath(36u);

				Char[] cval = (Char[]) oValue;
				fixed(char * ptrChar = cval)
				{
					rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLPutData(stmtHandle, (IntPtr)ptrChar, (cval.Length * 2));
					if (rc != Ifx32.RETCODE.SUCCESS)
					{
						con.HandleError(stmtHandle, Ifx32.SQL_HANDLE.STMT, rc);
					}
				}
			}
			else
			{
				pdTraceCodePath(4u);

				// Only the types listed above can be streamed; any other value is an invalid cast.
				throw ADP.InvalidCast();
			}

			pdFncExit(1295u);
		}
 
    
		#region Trace helpers
		internal static uint PD_TYPE_BOOL = 34;
		internal static uint PD_TYPE_STRING = 6;
		internal static uint PD_TYPE_SINT = 13;
		internal static uint PD_TYPE_PTR = 1;

		// Internal functions: category 2 of the provider's trace component (0x1AA2xxxx).
		private static uint NMP_FNC_ID(uint fnc)
		{
			return fnc | (2u << 16) | (84u << 19) | (3u << 27);
		}

		private static void pdFncEntry(uint fnc) { IfxTrace.PDEntry(NMP_FNC_ID(fnc)); }
		private static void pdFncEntry1(uint fnc, uint t1, int s1, object d1) { IfxTrace.PDEntry1(NMP_FNC_ID(fnc), t1, s1, d1); }
		private static void pdFncExit(uint fnc) { IfxTrace.PDExit(NMP_FNC_ID(fnc), 0, 0ul); }
		private static void pdFncData1(uint fnc, uint probe, uint t1, int s1, object d1) { IfxTrace.PDData1(NMP_FNC_ID(fnc), probe, t1, s1, d1); }
		private static void pdFncData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2) { IfxTrace.PDData2(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2); }
		private static void pdFncData3(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3) { IfxTrace.PDData3(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3); }
		private static void pdFncData4(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4) { IfxTrace.PDData4(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4); }
		// Code-path bits are not recorded.
		private static void pdTraceCodePath(uint nbit) { }
		#endregion
    }
}
