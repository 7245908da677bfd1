/*
 * Turns LOB locator values held in MpDcData into .NET strings, byte arrays and the iDB2 wrapper
 * types by reading the LOB contents through CwbDc.ReadLobData on the command's m_dcRequest. Each
 * converter first checks the null indicator (-1). It then normalizes the host type and passes the
 * locator either to readBlobData for binary data or to readCharLobData for character data.
 * getBytes and getChars instead read one slice chosen by the caller, and the caller keeps the
 * total size in actualLobSize/actualLobSizeObtained between calls. getLobSize reads zero bytes
 * only to learn a LOB's total size, while the content readers finish by calling CwbDc.FreeLobData.
 */
using System;
using System.Runtime.InteropServices;

namespace IBM.Data.DB2.iSeries
{
    /// <summary>
    /// MPLobConverter - This class can be used to convert a LOB (Large Object) to its .NET type
    /// </summary>
    internal class MPLobConverter
    {
        // Convert value returned to a string
        internal static string getString(int column, iDB2Command cmd, MPHostCol hostcolinfo, ref MpDcData ds,
            uint lobBlockSize, bool allowUnsupportedChar)
        {
            // An indicator of -1 marks SQL NULL. A string result has no null form here, so this
            // converter throws instead of returning a sentinel.
            if (ds.indicator == -1)
            {
                if (iDB2Trace.Logging)
                {
                    iDB2Trace.Log("MPLobConverter.getString : Data is null - column {0}.", column);
                }
                throw new iDB2ConversionException(MPResourceManager.CannotGetNULLValue);
            }

            // The normalized locator kind tells readCharLobData whether the server counts sizes as
            // one or two bytes per character.
            DcSqlTypes sqltype = iDB2DbTypeUtility.NormalizeSqlType(ds.hostType);
            return readCharLobData(column, cmd, ds.uint_t, sqltype, lobBlockSize, hostcolinfo, allowUnsupportedChar);
        }

        // Convert value returned to an iDB2Binary
        internal static iDB2Binary getiDB2Binary(int column, iDB2Command cmd, MPHostCol hostcolinfo, ref MpDcData ds, uint lobBlockSize)
        {
            if (ds.indicator == -1)
            {
                // Unlike getString, a NULL value yields the type's Null sentinel instead of an
                // exception.
                return iDB2Binary.Null;
            }

            // readBlobData returns the whole LOB, reading it in blocks of lobBlockSize until the
            // server's actual size has been copied.
            return new iDB2Binary(true, readBlobData(cmd, ds.uint_t, lobBlockSize, hostcolinfo.m_maxLobSize));
        }

        // Convert value returned to an iDB2VarBinary
        internal static iDB2VarBinary getiDB2VarBinary(int column, iDB2Command cmd, MPHostCol hostcolinfo, ref MpDcData ds, uint lobBlockSize)
        {
            if (ds.indicator == -1)
            {
                return iDB2VarBinary.Null;
            }

            // Uses the same full-content BLOB read as getiDB2Binary; only the wrapper type
            // differs.
            return new iDB2VarBinary(true, readBlobData(cmd, ds.uint_t, lobBlockSize, hostcolinfo.m_maxLobSize));
        }

        // Convert value returned to an iDB2Graphic
        internal static iDB2Graphic getiDB2Graphic(int column, iDB2Command cmd, MPHostCol hostcolinfo, ref MpDcData ds, uint lobBlockSize, bool allowUnsupportedChar)
        {
            if (ds.indicator == -1)
            {
                return iDB2Graphic.Null;
            }

            DcSqlTypes sqltype = iDB2DbTypeUtility.NormalizeSqlType(ds.hostType);
            // Graphic values come from a character locator, so the text is decoded by
            // readCharLobData and then wrapped.
            return new iDB2Graphic(readCharLobData(column, cmd, ds.uint_t, sqltype, lobBlockSize, hostcolinfo, allowUnsupportedChar));
        }

        // Convert value returned to an iDB2VarGraphic
        internal static iDB2VarGraphic getiDB2VarGraphic(int column, iDB2Command cmd, MPHostCol hostcolinfo, ref MpDcData ds, uint lobBlockSize, bool allowUnsupportedChar)
        {
            if (ds.indicator == -1)
            {
                return iDB2VarGraphic.Null;
            }

            DcSqlTypes sqltype = iDB2DbTypeUtility.NormalizeSqlType(ds.hostType);
            return new iDB2VarGraphic(readCharLobData(column, cmd, ds.uint_t, sqltype, lobBlockSize, hostcolinfo, allowUnsupportedChar));
        }

        // Convert value returned to an iDB2Char
        internal static iDB2Char getiDB2Char(int column, iDB2Command cmd, MPHostCol hostcolinfo, ref MpDcData ds, uint lobBlockSize, bool allowUnsupportedChar)
        {
            if (ds.indicator == -1)
            {
                return iDB2Char.Null;
            }

            DcSqlTypes sqltype = iDB2DbTypeUtility.NormalizeSqlType(ds.hostType);
            // The fixed and varying character wrappers here are built from the complete decoded
            // LOB string.
            return new iDB2Char(readCharLobData(column, cmd, ds.uint_t, sqltype, lobBlockSize, hostcolinfo, allowUnsupportedChar));
        }

        // Convert value returned to an iDB2VarChar
        internal static iDB2VarChar getiDB2VarChar(int column, iDB2Command cmd, MPHostCol hostcolinfo, ref MpDcData ds, uint lobBlockSize, bool allowUnsupportedChar)
        {
            if (ds.indicator == -1)
            {
                return iDB2VarChar.Null;
            }

            DcSqlTypes sqltype = iDB2DbTypeUtility.NormalizeSqlType(ds.hostType);
            return new iDB2VarChar(readCharLobData(column, cmd, ds.uint_t, sqltype, lobBlockSize, hostcolinfo, allowUnsupportedChar));
        }

        // Convert value returned to an iDB2DataLink
        internal static iDB2DataLink getiDB2DataLink(int column, iDB2Command cmd, MPHostCol hostcolinfo, ref MpDcData ds, uint lobBlockSize, bool allowUnsupportedChar)
        {
            if (ds.indicator == -1)
            {
                return iDB2DataLink.Null;
            }

            DcSqlTypes sqltype = iDB2DbTypeUtility.NormalizeSqlType(ds.hostType);
            // DataLink values are read as character LOB text in the same way as the other
            // character wrappers.
            return new iDB2DataLink(readCharLobData(column, cmd, ds.uint_t, sqltype, lobBlockSize, hostcolinfo, allowUnsupportedChar));
        }

        // Convert value returned to an iDB2CharBitData
        internal static iDB2CharBitData getiDB2CharBitData(int column, iDB2Command cmd, MPHostCol hostcolinfo, ref MpDcData ds, uint lobBlockSize, bool allowUnsupportedChar)
        {
            if (ds.indicator == -1)
            {
                return iDB2CharBitData.Null;
            }

            DcSqlTypes sqltype = iDB2DbTypeUtility.NormalizeSqlType(ds.hostType);
            // Bit data can arrive as a BLOB locator. In that case the raw bytes are wrapped, and
            // no character conversion is attempted.
            if (sqltype == DcSqlTypes.CWBDC_SQLBLOBLocator)
            {
                return new iDB2CharBitData(true, readBlobData(cmd, ds.uint_t, lobBlockSize, hostcolinfo.m_maxLobSize));
            }
            // Any other locator kind is treated as character data and decoded to a string before
            // wrapping.
            return new iDB2CharBitData(readCharLobData(column, cmd, ds.uint_t, sqltype, lobBlockSize, hostcolinfo, allowUnsupportedChar));
        }

        // Convert value returned to an iDB2VarCharBitData
        internal static iDB2VarCharBitData getiDB2VarCharBitData(int column, iDB2Command cmd, MPHostCol hostcolinfo, ref MpDcData ds, uint lobBlockSize, bool allowUnsupportedChar)
        {
            if (ds.indicator == -1)
            {
                return iDB2VarCharBitData.Null;
            }

            DcSqlTypes sqltype = iDB2DbTypeUtility.NormalizeSqlType(ds.hostType);
            if (sqltype == DcSqlTypes.CWBDC_SQLBLOBLocator)
            {
                // Same BLOB-versus-character split as getiDB2CharBitData, producing the
                // varying-length wrapper.
                return new iDB2VarCharBitData(true, readBlobData(cmd, ds.uint_t, lobBlockSize, hostcolinfo.m_maxLobSize));
            }
            return new iDB2VarCharBitData(readCharLobData(column, cmd, ds.uint_t, sqltype, lobBlockSize, hostcolinfo, allowUnsupportedChar));
        }

        /// <summary>
        /// This Converter method gets a binary value from a BLOB Lob column (column is zero-based)
        /// </summary>
        internal static long getBytes(int column, iDB2Command cmd, MPHostCol hostcolinfo, ref MpDcData ds, long fieldOffset,
            ref byte[] buffer, int bufferOffset, int length, ref uint actualLobSize, ref bool actualLobSizeObtained)
        {
            // Follows the GetBytes pattern: a null buffer returns the total LOB length, and
            // otherwise up to length bytes starting at fieldOffset are copied into buffer at
            // bufferOffset.
            if (ds.indicator == -1)
            {
                if (iDB2Trace.Logging)
                {
                    iDB2Trace.Log("MPLobConverter.getBytes : Data is null - column {0}.", column);
                }
                throw new iDB2ConversionException(MPResourceManager.CannotGetNULLValue);
            }

            if (length < 0)
            {
                if (iDB2Trace.Logging)
                {
                    iDB2Trace.Log("MPLobConverter.GetBytes - the specified length (" + length.ToString() + ") must be greater than or equal to zero.");
                }
                throw new ArgumentException(MPResourceManager.InvalidLength);
            }

            if (fieldOffset < 0)
            {
                if (iDB2Trace.Logging)
                {
                    iDB2Trace.Log("MPLobConverter.GetBytes - the specified field offset (" + fieldOffset.ToString() + ") must be greater than or equal to zero.");
                }
                throw new ArgumentException(MPResourceManager.InvalidOffset);
            }

            if (bufferOffset < 0)
            {
                if (iDB2Trace.Logging)
                {
                    iDB2Trace.Log("MPLobConverter.GetBytes - the specified buffer offset (" + bufferOffset.ToString() + ") must be greater than or equal to zero.");
                }
                throw new ArgumentException(MPResourceManager.InvalidOffset);
            }

            // The size is fetched from the server once per value. After that, the caller's ref
            // flag stays true, so repeated chunked reads don't each cost an extra size request.
            if (!actualLobSizeObtained)
            {
                actualLobSize = getLobSize(cmd, ds.uint_t, DcSqlTypes.CWBDC_SQLBLOBLocator);
                actualLobSizeObtained = true;
            }

            // With no buffer the caller only wants the total size in bytes, which is returned
            // without reading any data.
            if (buffer == null)
            {
                return actualLobSize;
            }

            // Both remainders are in bytes; fieldRemaining is negative when fieldOffset lies past
            // the end of the LOB.
            long bufferRemaining = buffer.Length - bufferOffset;
            long fieldRemaining = actualLobSize - fieldOffset;

            // An overrun of the buffer is only an error if the rest of the field would not fit
            // either. Example: buffer 100, bufferOffset 90, length 20, size 50, fieldOffset 45
            // gives remainders 10 and 5, so length becomes 5. With fieldOffset 30 the field
            // remainder is 20, which is more than 10, so this throws.
            if (bufferOffset + length > buffer.Length)
            {
                if (fieldRemaining > bufferRemaining)
                {
                    if (iDB2Trace.Logging)
                    {
                        iDB2Trace.Log("iDB2LobConverter.GetBytes - the specified buffer offset (" + bufferOffset.ToString() + ") + length (" + length.ToString() + ") is past the end of the buffer.");
                    }
                    throw new ArgumentException(MPResourceManager.BufferTooSmall);
                }
                else
                {
                    length = (int)fieldRemaining;
                }
            }

            // An empty buffer, a zero length or a start at or past the end reads nothing. This
            // also keeps a negative fieldRemaining from reaching the casts below.
            if (bufferRemaining == 0 || length == 0 || fieldOffset >= actualLobSize)
            {
                return 0;
            }

            // Clamps the request to the end of the LOB. Example: size 50, fieldOffset 40, length
            // 30 gives length 10.
            if (length > fieldRemaining)
            {
                length = (int)fieldRemaining;
            }

            if (length > fieldRemaining)
            {
                length = (int)fieldRemaining;
            }

            if (length == 0)
            {
                return 0;
            }


            // Get the LOB chunk

            MpDcReadLob dcLob = new MpDcReadLob();
            // Offset and length are sent as 32-bit byte counts at the caller's position in the
            // LOB.
            dcLob.length = (uint)length;
            dcLob.offset = (uint)fieldOffset;
            dcLob.columnNumber = 0;
            dcLob.lobLocator = ds.uint_t;
            // The request uses the column's own SQL type from hostcolinfo, not the normalized
            // locator type.
            dcLob.sqlType = (UInt16)hostcolinfo.m_sqlType;

            int rc;

            try
            {
                // Any exception from the native call is wrapped with text naming this method, so
                // failures can be told apart from the other ReadLobData callers.
                rc = CwbDc.ReadLobData(cmd.m_dcRequest, ref dcLob);
            }
            catch (Exception e)
            {
                string info = "Exception calling CwbDc.ReadLobData from MPLobConverter.getBytes.";
                throw new iDB2DCFunctionErrorException(e, info);
            }

            if (rc != 0)
            {
                if (iDB2Trace.Tracing)
                {
                    iDB2Trace.Trace("Return code " + rc.ToString() + " received from CwbDc.ReadLobData in MPLobConverter.getBytes.");
                }
                // A nonzero return code goes to the command's error reporting along with the code.
                cmd.reportDCError(rc);
            }

            // Copies exactly the dataLength bytes the server returned, which may be fewer than
            // requested, into buffer at bufferOffset.
            System.Runtime.InteropServices.Marshal.Copy(dcLob.data, buffer, bufferOffset, (int)dcLob.dataLength);

            // Free the LOB Locator
            CwbDc.FreeLobData(cmd.m_dcRequest);

            // The result is the byte count actually delivered, so callers move their field offset
            // forward by this value.
            return dcLob.dataLength;

        }//getBytes

        /// <summary>
        /// This Converter method gets the string value from a character LOB column (column is zero-based)
        /// </summary>
        internal static long getChars(int column, iDB2Command cmd, MPHostCol hostcolinfo, ref MpDcData ds, long fieldOffset,
            ref char[] buffer, int bufferOffset, int length, ref uint actualLobSize, ref bool actualLobSizeObtained, bool allowUnsupportedChar)
        {
            if (ds.indicator == -1)
            {
                if (iDB2Trace.Logging)
                {
                    iDB2Trace.Log("MPLobConverter.getChars : Data is null - column {0}.", column);
                }
                throw new iDB2ConversionException(MPResourceManager.CannotGetNULLValue);
            }

            // A DBCLOB holds two bytes per character. Server sizes and offsets are in bytes, while
            // the caller's are in characters, so they are divided or multiplied by charDiv.
            // Example: 200 bytes gives 100 characters, and fieldOffset 10 with length 5 asks for
            // 10 bytes at byte offset 20.
            int charDiv = 1;
            DcSqlTypes sqltype = iDB2DbTypeUtility.NormalizeSqlType(ds.hostType);
            if (sqltype == DcSqlTypes.CWBDC_SQLDBCLOBLocator)
            {
                charDiv = 2; // Move 2 bytes instead of 1
            }

            if (length < 0)
            {
                if (iDB2Trace.Logging)
                {
                    iDB2Trace.Log("MPLobConverter.GetChars - the specified length (" + length.ToString() + ") must be greater than or equal to zero.");
                }
                throw new ArgumentException(MPResourceManager.InvalidLength);
            }

            if (fieldOffset < 0)
            {
                if (iDB2Trace.Logging)
                {
                    iDB2Trace.Log("MPLobConverter.GetChars - the specified field offset (" + fieldOffset.ToString() + ") must be greater than or equal to zero.");
                }
                throw new ArgumentException(MPResourceManager.InvalidOffset);
            }

            if (bufferOffset < 0)
            {
                if (iDB2Trace.Logging)
                {
                    iDB2Trace.Log("MPLobConverter.GetChars - the specified buffer offset (" + bufferOffset.ToString() + ") must be greater than or equal to zero.");
                }
                throw new ArgumentException(MPResourceManager.InvalidOffset);
            }

            if (!actualLobSizeObtained)
            {
                // The cached total is kept in characters, so all the range checks below work in
                // character units.
                actualLobSize = (uint)(getLobSize(cmd, ds.uint_t, sqltype) / charDiv);
                actualLobSizeObtained = true;
            }

            if (buffer == null)
            {
                return actualLobSize;
            }

            // These remainders are character counts, matching buffer, bufferOffset and length.
            long bufferRemaining = buffer.Length - bufferOffset;
            long fieldRemaining = actualLobSize - fieldOffset;

            // Same overrun rule as getBytes: throw only if the rest of the field cannot fit in the
            // rest of the buffer, and otherwise shrink length to the field's remainder.
            if (bufferOffset + length > buffer.Length)
            {
                if (fieldRemaining > bufferRemaining)
                {
                    if (iDB2Trace.Logging)
                    {
                        iDB2Trace.Log("iDB2LobConverter.GetChars - the specified buffer offset (" + bufferOffset.ToString() + ") + length (" + length.ToString() + ") is past the end of the buffer.");
                    }
                    throw new ArgumentException(MPResourceManager.BufferTooSmall);
                }
                else
                {
                    length = (int)fieldRemaining;
                }
            }

            if (bufferRemaining == 0 || length == 0 || fieldOffset >= actualLobSize)
            {
                return 0;
            }

            if (length > fieldRemaining)
            {
                length = (int)fieldRemaining;
            }

            if (length == 0)
            {
                return 0;
            }


            // Get the LOB chunk

            MpDcReadLob dcLob = new MpDcReadLob();
            // Converts the character range back to bytes for the server request.
            dcLob.length = (uint)(length * charDiv);
            dcLob.offset = (uint)(fieldOffset * charDiv);
            dcLob.columnNumber = 0;
            dcLob.lobLocator = ds.uint_t;
            dcLob.sqlType = (UInt16)hostcolinfo.m_sqlType;
            // Passes the caller's unsupported-character setting to the native conversion.
            dcLob.allowUnsupportedChar = allowUnsupportedChar;

            int rc;

            try
            {
                rc = CwbDc.ReadLobData(cmd.m_dcRequest, ref dcLob);
            }
            catch (Exception e)
            {
                string info = "Exception calling CwbDc.ReadLobData from MPLobConverter.getChars.";
                throw new iDB2DCFunctionErrorException(e, info);
            }

            // The trace text labels this return code a data conversion error. It is raised as
            // iDB2ConversionException with a one-based column number.
            if (rc == 32400)
            {
                if (iDB2Trace.Tracing)
                {
                    iDB2Trace.Trace("Data Conversion Error received from CwbDc.ReadLobData in MPLobConverter.getChars.");
                }
                throw new iDB2ConversionException(rc, 1, (column + 1));
            }
            else if (rc != 0)
            {
                if (iDB2Trace.Tracing)
                {
                    iDB2Trace.Trace("Return code " + rc.ToString() + " received from CwbDc.ReadLobData in MPLobConverter.getChars.");
                }
                cmd.reportDCError(rc);
            }

            // The amount read is divided by charDiv to get the number of characters copied into
            // buffer and returned.
            System.Runtime.InteropServices.Marshal.Copy(dcLob.data, buffer, bufferOffset, (int)(dcLob.amountRead / charDiv));
            // Free the LOB Locator
            CwbDc.FreeLobData(cmd.m_dcRequest);

            return dcLob.amountRead / charDiv;

        }//getChars

        // Convert value returned to an iDB2Blob
        internal static iDB2Blob getiDB2Blob(int column, iDB2Command cmd, MPHostCol hostcolinfo, ref MpDcData ds, uint lobBlockSize)
        {
            if (ds.indicator == -1)
            {
                return iDB2Blob.Null;
            }

            return new iDB2Blob(true, readBlobData(cmd, ds.uint_t, lobBlockSize, hostcolinfo.m_maxLobSize));
        }

        // Convert value returned to an iDB2Clob
        internal static iDB2Clob getiDB2Clob(int column, iDB2Command cmd, MPHostCol hostcolinfo, ref MpDcData ds, uint lobBlockSize, bool allowUnsupportedChar)
        {
            if (ds.indicator == -1)
            {
                return iDB2Clob.Null;
            }

            DcSqlTypes sqltype = iDB2DbTypeUtility.NormalizeSqlType(ds.hostType);
            return new iDB2Clob(readCharLobData(column, cmd, ds.uint_t, sqltype, lobBlockSize, hostcolinfo, allowUnsupportedChar));
        }

        // Convert value returned to an iDB2DbClob
        internal static iDB2DbClob getiDB2DbClob(int column, iDB2Command cmd, MPHostCol hostcolinfo, ref MpDcData ds, uint lobBlockSize, bool allowUnsupportedChar)
        {
            if (ds.indicator == -1)
            {
                return iDB2DbClob.Null;
            }

            DcSqlTypes sqltype = iDB2DbTypeUtility.NormalizeSqlType(ds.hostType);
            return new iDB2DbClob(readCharLobData(column, cmd, ds.uint_t, sqltype, lobBlockSize, hostcolinfo, allowUnsupportedChar));
        }

        // Convert Lob Locator value to .NET type
        internal static Object getDotNetObject(int column, iDB2Command cmd, MPHostCol hostcolinfo, ref MpDcData ds, uint lobBlockSize, bool allowUnsupportedChar)
        {
            // NULL maps to DBNull.Value, which is the ADO.NET convention for an untyped result.
            if (ds.indicator == -1)
            {
                if (iDB2Trace.Tracing)
                {
                    iDB2Trace.Trace("MPLobConverter.getDotNetObject : Data is null - column {0}.", column);
                }
                return System.DBNull.Value;
            }

            DcSqlTypes sqltype = iDB2DbTypeUtility.NormalizeSqlType(ds.hostType);
            // Only the three locator kinds are handled: a BLOB becomes byte[], and a CLOB or
            // DBCLOB becomes string. Any other kind throws UnsupportedTypeMapping.
            switch (sqltype)
            {
                case DcSqlTypes.CWBDC_SQLBLOBLocator:
                    return readBlobData(cmd, ds.uint_t, lobBlockSize, hostcolinfo.m_maxLobSize);

                case DcSqlTypes.CWBDC_SQLCLOBLocator:
                case DcSqlTypes.CWBDC_SQLDBCLOBLocator:
                    return readCharLobData(column, cmd, ds.uint_t, sqltype, lobBlockSize, hostcolinfo, allowUnsupportedChar);

                default:
                    if (iDB2Trace.Logging)
                    {
                        iDB2Trace.Log("MPLobConverter.getDotNetObject - Unexpected data type.  ds.sqlType - " + sqltype.ToString());
                    }
                    throw new ArgumentException(MPResourceManager.UnsupportedTypeMapping);
            }
        }

        // Convert Lob Locator value to iDB2 type
        internal static Object getiDB2Object(int column, iDB2Command cmd, MPHostCol hostcolinfo, ref MpDcData ds, uint lobBlockSize, bool allowUnsupportedChar)
        {
            // The type is normalized before the null check because the Null sentinel returned
            // depends on the locator kind.
            DcSqlTypes sqltype = iDB2DbTypeUtility.NormalizeSqlType(ds.hostType);

            // Check indicator
            if (ds.indicator == -1)
            {
                // A NULL value of any other kind matches none of these cases. It falls through to
                // the second switch and throws in its default branch.
                switch (sqltype)
                {
                    case DcSqlTypes.CWBDC_SQLBLOBLocator:
                        return iDB2Blob.Null;
                    case DcSqlTypes.CWBDC_SQLCLOBLocator:
                        return iDB2Clob.Null;
                    case DcSqlTypes.CWBDC_SQLDBCLOBLocator:
                        return iDB2DbClob.Null;
                }
            }

            // Non-null values are read in full and wrapped in the iDB2 type that matches their
            // locator kind.
            switch (sqltype)
            {
                case DcSqlTypes.CWBDC_SQLBLOBLocator:
                    return new iDB2Blob(true, readBlobData(cmd, ds.uint_t, lobBlockSize, hostcolinfo.m_maxLobSize));

                case DcSqlTypes.CWBDC_SQLCLOBLocator:
                    return new iDB2Clob(readCharLobData(column, cmd, ds.uint_t, sqltype, lobBlockSize, hostcolinfo, allowUnsupportedChar));

                case DcSqlTypes.CWBDC_SQLDBCLOBLocator:
                    return new iDB2DbClob(readCharLobData(column, cmd, ds.uint_t, sqltype, lobBlockSize, hostcolinfo, allowUnsupportedChar));

                default:
                    if (iDB2Trace.Logging)
                    {
                        iDB2Trace.Log("MPLobConverter.getiDB2Object - Unexpected data type.  ds.sqlType - " + sqltype.ToString());
                    }
                    throw new ArgumentException(MPResourceManager.UnsupportedTypeMapping);
            }
        }

        // Get the total size of a LOB
        internal static uint getLobSize(iDB2Command cmd, uint lobLocator, DcSqlTypes sqltype)
        {
            // A request with length 0 at offset 0 returns no data, only actualSize. That size is
            // in bytes, which is why getChars divides it for DBCLOBs.
            int rc = 0;
            MpDcReadLob dcLob = new MpDcReadLob();
            dcLob.length = 0;
            dcLob.offset = 0;
            dcLob.columnNumber = 0;
            dcLob.lobLocator = lobLocator;
            dcLob.sqlType = (UInt16)sqltype;
            // No characters are converted in a zero-length read, so the unsupported-character
            // setting is irrelevant and fixed at false.
            dcLob.allowUnsupportedChar = false;

            try
            {
                rc = CwbDc.ReadLobData(cmd.m_dcRequest, ref dcLob);
            }
            catch (Exception e)
            {
                string info = "Exception calling CwbDc.ReadLobData to get the actual Lob size from MPLobConverter.getLobSize.";
                throw new iDB2DCFunctionErrorException(e, info);
            }

            if (rc != 0)
            {
                if (iDB2Trace.Tracing)
                {
                    iDB2Trace.Trace("Return code " + rc.ToString() + " received from CwbDc.ReadLobData to get the actual Lob size in MPLobConverter.getLobSize.");
                }
                // If reportDCError returns, the method still returns whatever actualSize the
                // request holds.
                cmd.reportDCError(rc);
            }

            return dcLob.actualSize;

        }//getLobSize

        #region LOB read methods

        // Get the binary value for a BLOB Lob Locator
        internal static byte[] readBlobData(iDB2Command cmd, uint lobLocator, uint lobBlockSize, uint maxLobSize)
        {
            MpDcReadLob dcLob = new MpDcReadLob();
            // The first request asks for one block of lobBlockSize bytes from the start of the
            // LOB.
            dcLob.length = lobBlockSize;
            dcLob.offset = 0;
            dcLob.columnNumber = 0;
            dcLob.lobLocator = lobLocator;
            // A fixed SQL type number is sent here regardless of the column's own type.
            dcLob.sqlType = 960;
            int rc;

            try
            {
                rc = CwbDc.ReadLobData(cmd.m_dcRequest, ref dcLob);
            }
            catch (Exception e)
            {
                string info = "Exception calling CwbDc.ReadLobData from MPLobConverter.readBlobData.  LOB locator: " + lobLocator.ToString();
                throw new iDB2DCFunctionErrorException(e, info);
            }

            if (rc != 0)
            {
                if (iDB2Trace.Tracing)
                {
                    iDB2Trace.Trace("Return code " + rc.ToString() + " received from CwbDc.ReadLobData in MPLobConverter.readBlobData.  LOB locator: " + lobLocator.ToString());
                }
                cmd.reportDCError(rc);
            }

            // The first chunk was retrieved.  See if there is more data
            uint lobTotSize = dcLob.actualSize;

            // If the first chunk has all the data, use it
            byte[] byteArray = new byte[lobTotSize];

            // Copies the first block into an array already sized to the LOB's full actualSize.
            uint dataRead = dcLob.dataLength;
            Marshal.Copy(dcLob.data, byteArray, 0, (int)dataRead);

            // Example: actualSize 10000 with block 4096 leaves 5904 after the first read. The loop
            // then reads 4096 and 1808 bytes, and dataRemaining reaches 0.
            uint dataRemaining = lobTotSize - dataRead;
            dcLob.offset = dataRead;
            uint curPos = dataRead;

            // Each pass keeps requesting lobBlockSize bytes at dcLob.offset and copies whatever
            // dataLength comes back to the matching position in byteArray.
            while (dataRemaining > 0)
            {
                try
                {
                     rc = CwbDc.ReadLobData(cmd.m_dcRequest, ref dcLob);
                }
                catch (Exception e)
                {
                    string info = "Exception calling CwbDc.ReadLobData from MPLobConverter.readBlobData.  LOB locator: " + lobLocator.ToString();
                    throw new iDB2DCFunctionErrorException(e, info);
                }

                if (rc != 0)
                {
                    if (iDB2Trace.Tracing)
                    {
                        iDB2Trace.Trace("Return code " + rc.ToString() + " received from CwbDc.ReadLobData in MPLobConverter.readBlobData.  LOB locator: " + lobLocator.ToString());
                    }
                    cmd.reportDCError(rc);
                }

                Marshal.Copy(dcLob.data, byteArray, (int)curPos, (int)dcLob.dataLength);

                // Update the amount of data retrieved for next iteration
                dataRead = dcLob.dataLength;
                // The server offset and the array position move forward together, by the amount
                // just returned.
                dcLob.offset += dataRead;
                curPos += dataRead;
                dataRemaining -= dataRead;
            }

            // Free the LOB Locator
            CwbDc.FreeLobData(cmd.m_dcRequest);

            // The array holds every byte from offset 0 to actualSize, because each read is copied
            // directly after the previous one.
            return byteArray;

        }//readBlobData

        // Get the string for a character Lob Locator
        internal static string readCharLobData(int column, iDB2Command cmd, uint lobLocator, DcSqlTypes sqltype, uint lobBlockSize, MPHostCol hostcolinfo, bool allowUnsupportedChar)
        {
            // With a mixed CCSID the whole LOB is fetched in one request sized by getLobSize, so a
            // multi-byte sequence is never split across two block reads.
            bool mixedCcsid = hostcolinfo.isMixedCcsid(hostcolinfo.m_ccsid);

            MpDcReadLob dcLob = new MpDcReadLob();
            dcLob.columnNumber = 0;
            dcLob.offset = 0;
            dcLob.lobLocator = lobLocator;
            dcLob.sqlType = (UInt16)sqltype;
            dcLob.allowUnsupportedChar = allowUnsupportedChar;

            if (mixedCcsid)
            {
                // If mixed CCSID, must get the total size to get all
                // the data and cast it correctly - otherwise, part of
                // string could be cut off.
                uint totalSize = getLobSize(cmd, lobLocator, sqltype);
                // This single request covers the full size, so the first read has amountRead equal
                // to actualSize and takes the early-return branch below.
                dcLob.length = totalSize;
            }
            else
            {
                // Otherwise, the CCSID is consistent throughout, so
                // get the first chunk, and only more chunks if
                // necessary
                dcLob.length = lobBlockSize;
            }

            int rc;

            try
            {
                rc = CwbDc.ReadLobData(cmd.m_dcRequest, ref dcLob);
            }
            catch (Exception e)
            {
                string info = "Exception calling CwbDc.ReadLobData from MPLobConverter.readCharLobData.  LOB locator: " + lobLocator.ToString();
                throw new iDB2DCFunctionErrorException(e, info);
            }

            if (rc == 32400)
            {
                if (iDB2Trace.Tracing)
                {
                    iDB2Trace.Trace("Data Conversion Error received from CwbDc.ReadLobData in MPLobConverter.readCharLobData.  LOB Locator: " + lobLocator.ToString());
                }
                throw new iDB2ConversionException(rc, 1, (column + 1));
            }
            else if (rc != 0)
            {
                if (iDB2Trace.Tracing)
                {
                    iDB2Trace.Trace("Return code " + rc.ToString() + " received from CwbDc.ReadLobData in MPLobConverter.readCharLobData.  LOB locator: " + lobLocator.ToString());
                }
                cmd.reportDCError(rc);
            }

            // The converted data comes back as two-byte characters, so dataLength divided by 2 is
            // the number of characters in this block.
            int byteArrayLength = (int)(dcLob.dataLength / 2);
            char[] byteArray;

            // Check if the entire LOB was already read
            if (dcLob.actualSize == dcLob.amountRead)
            {
                // When the first read covered the whole LOB, its characters are the complete
                // result.
                byteArray = new char[byteArrayLength];
                // An empty LOB skips the copy and produces an empty string.
                if (byteArrayLength > 0)
                {
                    Marshal.Copy(dcLob.data, byteArray, 0, byteArrayLength);
                }

                // Free the LOB Locator
                CwbDc.FreeLobData(cmd.m_dcRequest);

                // The locator data is freed before the string is returned.
                return new string(byteArray);
            }

            int sizeDiv;
            // CLOB sizes are taken as one unit per character and all other kinds as two, so
            // actualSize divided by sizeDiv becomes the character capacity of the result array.
            if (sqltype == DcSqlTypes.CWBDC_SQLCLOBLocator)
            {
                sizeDiv = 1;
            }
            else
            {
                sizeDiv = 2;
            }

            // Example: a DBCLOB with actualSize 10000 gives a 5000-character array, and a CLOB of
            // 10000 gives 10000.
            uint totalBytes = dcLob.actualSize / (uint)sizeDiv;

            byteArray = new char[totalBytes];

            // The LOB data is returned as binary because it may
            // be in any CCSID (specified or mixed)
            Marshal.Copy(dcLob.data, byteArray, 0, byteArrayLength);

            // Check if there is more data to retrieve.
            UInt32 lobBlockSizeChar = (uint)(lobBlockSize / sizeDiv);
            // rcvSize is the next server offset in LOB units, and rcvSizeChar is where the next
            // block lands in the character array. Both advance once per block.
            UInt32 rcvSize = lobBlockSize;
            UInt32 rcvSizeChar = lobBlockSizeChar;
            // Counts the reads left after the first block. Example: actualSize 10000 with block
            // 4096 gives 2, remainder nonzero, so reads at 4096 and 8192. An actualSize of 8192
            // gives 2, then minus one for a single read at 4096.
            int totalLobIterations = (int)(dcLob.actualSize / lobBlockSize);
            // If there is a chance the remainder is 0 - the number
            // of iterations was just over counted
            if ((dcLob.actualSize % lobBlockSize) == 0)
            {
                totalLobIterations--;
            }

            // Start at the 2nd lob block
            for (int i = 0; i < totalLobIterations; i++)
            {
                try
                {
                    // The offset is set before each read, so the request continues exactly where
                    // the previous block ended.
                    dcLob.offset = rcvSize;
                    rc = CwbDc.ReadLobData(cmd.m_dcRequest, ref dcLob);
                }
                catch (Exception e)
                {
                    string info = "Exception calling CwbDc.ReadLobData from MPLobConverter.readCharLobData.  LOB locator: " + lobLocator.ToString();
                    throw new iDB2DCFunctionErrorException(e, info);
                }

                // A conversion error on a later block also aborts the whole read, with the same
                // one-based column number as the first read.
                if (rc == 32400)
                {
                    if (iDB2Trace.Tracing)
                    {
                        iDB2Trace.Trace("Data Conversion Error received from CwbDc.ReadLobData in MPLobConverter.readCharLobData.  LOB Locator: " + lobLocator.ToString());
                    }
                    throw new iDB2ConversionException(rc, 1, (column + 1));
                }
                else if (rc != 0)
                {
                    if (iDB2Trace.Tracing)
                    {
                        iDB2Trace.Trace("Return code " + rc.ToString() + " received from CwbDc.ReadLobData in MPLobConverter.readCharLobData.  LOB locator: " + lobLocator.ToString());
                    }
                    cmd.reportDCError(rc);
                }

                // Copy data falls here
                // All returned in binary since it could be in
                // either the specified CCSID or the mixed CCSID
                Marshal.Copy(dcLob.data, byteArray, (int)rcvSizeChar, (int)dcLob.dataLength / 2);

                // Both offsets advance by one full block, because every block except the last is
                // full.
                rcvSize += lobBlockSize;
                rcvSizeChar += lobBlockSizeChar;
            }

            // Free the LOB Locator
            CwbDc.FreeLobData(cmd.m_dcRequest);

            // The result is built from the full character array, one block after another from the
            // start of the LOB.
            return new string(byteArray);

        }//readCharLobData

        #endregion
    }//class
}//namespace
