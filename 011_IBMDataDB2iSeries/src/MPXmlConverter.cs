using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace IBM.Data.DB2.iSeries
{
	/// <summary>
	/// This class intermediates XML data coming in the multiple path connection protocol data stream for
	/// distributed data management(DRDA) clients such as Java and .NET clients.
	/// </summary>
	internal class MPXmlConverter
	{
		/// <summary>
		/// Gets the string representing the XML object returned from the iSeries.
		/// </summary>
		/// <param name="column">the column to get.</param>
		/// <param name="cmd">the command associated with this DataReader.</param>
		/// <param name="hostcolinfo">holds the column meta data that was retrieved when the command executed.</param>
		/// <param name="ds">a little struct that holds the the datalink and indicator for the variable length value.</param>
		/// <param name="xmlBlockSize">the maximum size of each block of XML data.</param>
		/// <returns>the string representing the XML object returned from the iSeries.</returns>
		internal static string getString(int column, iDB2Command cmd, MPHostCol hostcolinfo,
			ref MpDcData ds, UInt32 xmlBlockSize, Boolean allowUnsupportedChar)
		{
			// A null value cannot become a string, so this throws, unlike the typed getters below,
			// which return their own Null value.
			if (ds.indicator == DataFieldDescriptor.INDICATOR_NULL)
			{
				if (iDB2Trace.Logging)
					iDB2Trace.Log("MPXmlConverter.getString : Data is null - column {0}.", column);
				throw new iDB2ConversionException(MPResourceManager.CannotGetNULLValue);
			}

			return readCharXmlData(column, cmd, ds.uint_t, xmlBlockSize, hostcolinfo, allowUnsupportedChar);
		}

		/// <summary>
		/// Gets an iDB2Binary object representing the XML object returned from the iSeries.
		/// </summary>
		/// <param name="column">the column to get.</param>
		/// <param name="cmd">the command associated with this DataReader.</param>
		/// <param name="hostcolinfo">holds the column meta data that was retrieved when the command executed.</param>
		/// <param name="ds">a little struct that holds the the datalink and indicator for the variable length value.</param>
		/// <param name="xmlBlockSize">the maximum size of each block of XML data.</param>
		/// <returns>an iDB2Binary object representing the XML object returned from the iSeries.</returns>
		internal static iDB2Binary getiDB2Binary(int column, iDB2Command cmd, MPHostCol hostcolinfo,
			ref MpDcData ds, UInt32 xmlBlockSize)
		{
			if (ds.indicator == DataFieldDescriptor.INDICATOR_NULL)
				return iDB2Binary.Null;

			return new iDB2Binary(true, readBinaryXmlData(cmd, ds.uint_t, xmlBlockSize, hostcolinfo.m_xmlIsDoubleByte));
		}

		/// <summary>
		/// Gets an iDB2VarBinary object representing the XML object returned from the iSeries.
		/// </summary>
		/// <param name="column">the column to get.</param>
		/// <param name="cmd">the command associated with this DataReader.</param>
		/// <param name="hostcolinfo">holds the column meta data that was retrieved when the command executed.</param>
		/// <param name="ds">a little struct that holds the the datalink and indicator for the variable length value.</param>
		/// <param name="xmlBlockSize">the maximum size of each block of XML data.</param>
		/// <returns>an iDB2VarBinary object representing the XML object returned from the iSeries.</returns>
		internal static iDB2VarBinary getiDB2VarBinary(int column, iDB2Command cmd, MPHostCol hostcolinfo,
			ref MpDcData ds, UInt32 xmlBlockSize)
		{
			if (ds.indicator == DataFieldDescriptor.INDICATOR_NULL)
				return iDB2VarBinary.Null;

			return new iDB2VarBinary(true, readBinaryXmlData(cmd, ds.uint_t, xmlBlockSize, hostcolinfo.m_xmlIsDoubleByte));
		}

		/// <summary>
		/// Gets an iDB2Graphic object representing the XML object returned from the iSeries.
		/// </summary>
		/// <param name="column">the column to get.</param>
		/// <param name="cmd">the command associated with this DataReader.</param>
		/// <param name="hostcolinfo">holds the column meta data that was retrieved when the command executed.</param>
		/// <param name="ds">a little struct that holds the the datalink and indicator for the variable length value.</param>
		/// <param name="xmlBlockSize">the maximum size of each block of XML data.</param>
		/// <returns>an iDB2Graphic object representing the XML object returned from the iSeries.</returns>
		internal static iDB2Graphic getiDB2Graphic(int column, iDB2Command cmd, MPHostCol hostcolinfo,
			ref MpDcData ds, UInt32 xmlBlockSize, Boolean allowUnsupportedChar)
		{
			if (ds.indicator == DataFieldDescriptor.INDICATOR_NULL)
				return iDB2Graphic.Null;

			return new iDB2Graphic(readCharXmlData(column, cmd, ds.uint_t, xmlBlockSize, hostcolinfo,
				allowUnsupportedChar));
		}

		/// <summary>
		/// Gets an iDB2VarGraphic object representing the XML object returned from the iSeries.
		/// </summary>
		/// <param name="column">the column to get.</param>
		/// <param name="cmd">the command associated with this DataReader.</param>
		/// <param name="hostcolinfo">holds the column meta data that was retrieved when the command executed.</param>
		/// <param name="ds">a little struct that holds the the datalink and indicator for the variable length value.</param>
		/// <param name="xmlBlockSize">the maximum size of each block of XML data.</param>
		/// <returns>an iDB2VarGraphic object representing the XML object returned from the iSeries.</returns>
		internal static iDB2VarGraphic getiDB2VarGraphic(int column, iDB2Command cmd, MPHostCol hostcolinfo,
			ref MpDcData ds, UInt32 xmlBlockSize, Boolean allowUnsupportedChar)
		{
			if (ds.indicator == DataFieldDescriptor.INDICATOR_NULL)
				return iDB2VarGraphic.Null;

			return new iDB2VarGraphic(readCharXmlData(column, cmd, ds.uint_t, xmlBlockSize, hostcolinfo,
				allowUnsupportedChar));
		}

		/// <summary>
		/// Gets an iDB2Char object representing the XML object returned from the iSeries.
		/// </summary>
		/// <param name="column">the column to get.</param>
		/// <param name="cmd">the command associated with this DataReader.</param>
		/// <param name="hostcolinfo">holds the column meta data that was retrieved when the command executed.</param>
		/// <param name="ds">a little struct that holds the the datalink and indicator for the variable length value.</param>
		/// <param name="xmlBlockSize">the maximum size of each block of XML data.</param>
		/// <returns>an iDB2Char object representing the XML object returned from the iSeries.</returns>
		internal static iDB2Char getiDB2Char(int column, iDB2Command cmd, MPHostCol hostcolinfo,
			ref MpDcData ds, UInt32 xmlBlockSize, Boolean allowUnsupportedChar)
		{
			if (ds.indicator == DataFieldDescriptor.INDICATOR_NULL)
				return iDB2Char.Null;

			return new iDB2Char(readCharXmlData(column, cmd, ds.uint_t, xmlBlockSize, hostcolinfo,
				allowUnsupportedChar));
		}

		/// <summary>
		/// Gets an iDB2VarChar object representing the XML object returned from the iSeries.
		/// </summary>
		/// <param name="column">the column to get.</param>
		/// <param name="cmd">the command associated with this DataReader.</param>
		/// <param name="hostcolinfo">holds the column meta data that was retrieved when the command executed.</param>
		/// <param name="ds">a little struct that holds the the datalink and indicator for the variable length value.</param>
		/// <param name="xmlBlockSize">the maximum size of each block of XML data.</param>
		/// <returns>an iDB2VarChar object representing the XML object returned from the iSeries.</returns>
		internal static iDB2VarChar getiDB2VarChar(int column, iDB2Command cmd, MPHostCol hostcolinfo,
			ref MpDcData ds, UInt32 xmlBlockSize, Boolean allowUnsupportedChar)
		{
			if (ds.indicator == DataFieldDescriptor.INDICATOR_NULL)
				return iDB2VarChar.Null;

			return new iDB2VarChar(readCharXmlData(column, cmd, ds.uint_t, xmlBlockSize, hostcolinfo,
				allowUnsupportedChar));
		}

		/// <summary>
		/// Gets an iDB2DataLink object representing the XML object returned from the iSeries.
		/// </summary>
		/// <param name="column">the column to get.</param>
		/// <param name="cmd">the command associated with this DataReader.</param>
		/// <param name="hostcolinfo">holds the column meta data that was retrieved when the command executed.</param>
		/// <param name="ds">a little struct that holds the the datalink and indicator for the variable length value.</param>
		/// <param name="xmlBlockSize">the maximum size of each block of XML data.</param>
		/// <returns>an iDB2DataLink object representing the XML object returned from the iSeries.</returns>
		internal static iDB2DataLink getiDB2DataLink(int column, iDB2Command cmd, MPHostCol hostcolinfo,
			ref MpDcData ds, UInt32 xmlBlockSize, Boolean allowUnsupportedChar)
		{
			if (ds.indicator == DataFieldDescriptor.INDICATOR_NULL)
				return iDB2DataLink.Null;

			return new iDB2DataLink(readCharXmlData(column, cmd, ds.uint_t, xmlBlockSize, hostcolinfo,
				allowUnsupportedChar));
		}

		/// <summary>
		/// Gets an iDB2CharBitData object representing the XML object returned from the iSeries.
		/// </summary>
		/// <param name="column">the column to get.</param>
		/// <param name="cmd">the command associated with this DataReader.</param>
		/// <param name="hostcolinfo">holds the column meta data that was retrieved when the command executed.</param>
		/// <param name="ds">a little struct that holds the the datalink and indicator for the variable length value.</param>
		/// <param name="xmlBlockSize">the maximum size of each block of XML data.</param>
		/// <returns>an iDB2CharBitData object representing the XML object returned from the iSeries.</returns>
		internal static iDB2CharBitData getiDB2CharBitData(int column, iDB2Command cmd, MPHostCol hostcolinfo,
			ref MpDcData ds, UInt32 xmlBlockSize)
		{
			if (ds.indicator == DataFieldDescriptor.INDICATOR_NULL)
				return iDB2CharBitData.Null;

			return new iDB2CharBitData(true, readBinaryXmlData(cmd, ds.uint_t, xmlBlockSize, hostcolinfo.m_xmlIsDoubleByte));
		}

		/// <summary>
		/// Gets an iDB2VarCharBitData object representing the XML object returned from the iSeries.
		/// </summary>
		/// <param name="column">the column to get.</param>
		/// <param name="cmd">the command associated with this DataReader.</param>
		/// <param name="hostcolinfo">holds the column meta data that was retrieved when the command executed.</param>
		/// <param name="ds">a little struct that holds the the datalink and indicator for the variable length value.</param>
		/// <param name="xmlBlockSize">the maximum size of each block of XML data.</param>
		/// <returns>an iDB2VarCharBitData object representing the XML object returned from the iSeries.</returns>
		internal static iDB2VarCharBitData getiDB2VarCharBitData(int column, iDB2Command cmd, MPHostCol hostcolinfo,
			ref MpDcData ds, UInt32 xmlBlockSize)
		{
			if (ds.indicator == DataFieldDescriptor.INDICATOR_NULL)
				return iDB2VarCharBitData.Null;

			return new iDB2VarCharBitData(true, readBinaryXmlData(cmd, ds.uint_t, xmlBlockSize, hostcolinfo.m_xmlIsDoubleByte));
		}

		/// <summary>
		/// Gets the specified number of bytes from the specified field in the iSeries database and gives it
		/// to the caller in the provided buffer.  Neither the specified field nor the returned bytes are translated
		/// in any way.
		/// </summary>
		/// <param name="column">the column to get.</param>
		/// <param name="cmd">the command associated with this DataReader.</param>
		/// <param name="hostcolinfo">holds the column meta data that was retrieved when the command executed.</param>
		/// <param name="ds">a little struct that holds the the datalink and indicator for the variable length value.</param>
		/// <param name="fieldOffset">The offset into the XML object where the bytes will start being read.</param>
		/// <param name="buffer">The buffer where the retrieved bytes will be placed.</param>
		/// <param name="bufferOffset">The offset in the provided buffer where the retrieved bytes will be placed.</param>
		/// <param name="length">The number of buffer to get.</param>
		/// <param name="actualXmlSize">will hold the actual size of the XML.</param>
		/// <param name="actualXmlSizeObtained">indicates whether or not actualXmlSize has been set or not.</param>
		/// <returns>Returns the number of bytes that were actually retrieved.</returns>
		internal static long getBytes(int column, iDB2Command cmd, MPHostCol hostcolinfo, ref MpDcData ds,
			long fieldOffset, ref byte[] buffer, int bufferOffset,
			int length, ref UInt32 actualXmlSize, ref Boolean actualXmlSizeObtained)
		{
			if (ds.indicator == DataFieldDescriptor.INDICATOR_NULL)
			{
				if (iDB2Trace.Logging)
					iDB2Trace.Log("MPXmlConverter.getBytes : Data is null - column {0}.", column);
				throw new iDB2ConversionException(MPResourceManager.CannotGetNULLValue);
			}

			if (length < 0)
			{
				if (iDB2Trace.Logging)
					iDB2Trace.Log("MPXmlConverter.GetBytes - the specified length (" + length.ToString() + ") must be greater than or equal to zero.");
				throw new System.ArgumentException(MPResourceManager.InvalidLength);
			}
			if (fieldOffset < 0)
			{
				if (iDB2Trace.Logging)
					iDB2Trace.Log("MPXmlConverter.GetBytes - the specified field offset (" + fieldOffset.ToString() + ") must be greater than or equal to zero.");
				throw new System.ArgumentException(MPResourceManager.InvalidOffset);
			}
			if (bufferOffset < 0)
			{
				if (iDB2Trace.Logging)
					iDB2Trace.Log("MPXmlConverter.GetBytes - the specified buffer offset (" + bufferOffset.ToString() + ") must be greater than or equal to zero.");
				throw new System.ArgumentException(MPResourceManager.InvalidOffset);
			}

			// The size costs a separate call to the data access layer, so it is fetched once and
			// cached through the ref parameters for later calls on the same value.
			if(actualXmlSizeObtained==false)
			{
				actualXmlSize = getXmlSize(cmd, ds.uint_t, hostcolinfo.m_xmlIsDoubleByte);
				actualXmlSizeObtained=true;
			}

			// if the buffer is null, we return the number of available bytes in the field. (DBNET rule).
			if (buffer == null)
				return actualXmlSize;

			// Both remainders can be zero or negative; a negative fieldLeft (offset past the end)
			// is caught by the zero-length check below before it is used as a length.
			long bufferLeft = buffer.Length - bufferOffset;
			long fieldLeft = actualXmlSize - fieldOffset;

			// the xml size cannot be greater than the buffer left, otherwise the caller will throw an exception.
			if (bufferOffset + length > buffer.Length)
			{
				// A request running past the end of the buffer is only an error when the rest of
				// the field would not fit anyway; otherwise length shrinks to what is left in the
				// field.
				if (fieldLeft > bufferLeft)
				{
					if (iDB2Trace.Logging)
						iDB2Trace.Log("MPXmlConverter.GetBytes - the specified buffer offset (" + bufferOffset.ToString() + ") + length (" + length.ToString() + ") is past the end of the buffer.");
					throw new System.ArgumentException(MPResourceManager.BufferTooSmall);
				}
				else	// the left of the field is not greater than the buffer left, so we're just going to
					// stuff up to the end of the field in the buffer.
					length = (int)fieldLeft;
			}

			// if the buffer is zero length, return 0.
			if (bufferLeft == 0 || length == 0 || fieldOffset >= actualXmlSize)
				return 0;

			// Clamp so the read never asks for bytes past the end of the XML, e.g. size 100,
			// offset 90, length 20 reads 10.
			if (length > fieldLeft)
				length = (int)fieldLeft;

			if(length > fieldLeft)
				length = (int)fieldLeft;

			if (length == 0)
				return 0;

			// make a data broker call.
			MpDcReadXml dcData = new MpDcReadXml();
			// No CCSID is given for source or destination, so the bytes come back untranslated.
			dcData.length = (uint)length;
			dcData.offset = (uint)fieldOffset;
			// The XML locator, not the column number, identifies the value to the data access
			// layer.
			dcData.columnNumber = 0;
			dcData.xmlLocator = ds.uint_t;
			dcData.destCcsid = MPIPCS.CCSID_NONE;
			dcData.sourceCcsid = MPIPCS.CCSID_NONE;
			dcData.xmlIsDoubleByte = hostcolinfo.m_xmlIsDoubleByte;
			int rc;
			try
			{
				rc = CwbDc.ReadXmlData(cmd.m_dcRequest, ref dcData);
			}
			catch (Exception e) 
			{
				String s = "Exception calling CwbDc.ReadXmlData from MPXmlConverter.getBytes.";
				throw new iDB2DCFunctionErrorException(e, s);
			}
			if (rc != 0)
			{
				if (iDB2Trace.Tracing)
					iDB2Trace.Trace("Return code " + rc.ToString() + " received from CwbDc.ReadXmlData in MPXmlConverter.getBytes.");
				// Failures are handed to the command to report; the copy below assumes a zero
				// return code left valid data.
				cmd.reportDCError(rc);
			}
			
			// copy the data from the unmanaged pointer into the provided buffer.
			Marshal.Copy(dcData.data, buffer, bufferOffset, (int)dcData.dataLength);

			// free the memory associated with the data locator.
			CwbDc.FreeXmlData(cmd.m_dcRequest);

			// This can be less than the requested length if the server returns fewer bytes.
			return dcData.dataLength;
		}

		/// <summary>
		/// Gets the specified number of characters from the specified field in the iSeries database and gives them
		/// to the caller in the provided buffer.  Neither the specified field nor the returned characters are translated
		/// in any way.
		/// </summary>
		/// <param name="column">the column to get.</param>
		/// <param name="cmd">the command associated with this DataReader.</param>
		/// <param name="hostcolinfo">holds the column meta data that was retrieved when the command executed.</param>
		/// <param name="ds">a little struct that holds the the datalink and indicator for the variable length value.</param>
		/// <param name="fieldOffset">The offset into the XML object where the characters will start being read.</param>
		/// <param name="buffer">The buffer where the retrieved characters will be placed.</param>
		/// <param name="bufferOffset">The offset in the provided buffer where the retrieved characters will be placed.</param>
		/// <param name="length">The number of buffer to get.</param>
		/// <param name="actualXmlSize">will hold the actual size of the XML.</param>
		/// <param name="actualXmlSizeObtained">indicates whether or not actualXmlSize has been set or not.</param>
		/// <returns>Returns the number of characters that were actually retrieved.</returns>
		internal static long getChars(int column, iDB2Command cmd, MPHostCol hostcolinfo, ref MpDcData ds, long fieldOffset,
			ref char[] buffer, int bufferOffset, int length,
			ref UInt32 actualXmlSize, ref Boolean actualXmlSizeObtained, Boolean allowUnsupportedChar)
		{
			if (ds.indicator == DataFieldDescriptor.INDICATOR_NULL)
			{
				if (iDB2Trace.Logging)
					iDB2Trace.Log("MPXmlConverter.getChars : Data is null - column {0}.", column);
				throw new iDB2ConversionException(MPResourceManager.CannotGetNULLValue);
			}

			// the number of bytes per character, either 1 or 2.
			int charByteSize = 1;
			// Lengths and offsets from the caller are in characters, while the data access layer
			// works in bytes; charByteSize converts between them.
			if (hostcolinfo.m_xmlIsDoubleByte)
				charByteSize = 2;

			if (length < 0)
			{
				if (iDB2Trace.Logging)
					iDB2Trace.Log("MPXmlConverter.GetChars - the specified length (" + length.ToString() + ") must be greater than or equal to zero.");
				throw new System.ArgumentException(MPResourceManager.InvalidLength);
			}
			if (fieldOffset < 0)
			{
				if (iDB2Trace.Logging)
					iDB2Trace.Log("MPXmlConverter.GetChars - the specified field offset (" + fieldOffset.ToString() + ") must be greater than or equal to zero.");
				throw new System.ArgumentException(MPResourceManager.InvalidOffset);
			}
			if (bufferOffset < 0)
			{
				if (iDB2Trace.Logging)
					iDB2Trace.Log("MPXmlConverter.GetChars - the specified buffer offset (" + bufferOffset.ToString() + ") must be greater than or equal to zero.");
				throw new System.ArgumentException(MPResourceManager.InvalidOffset);
			}

			// subtract 1 character from XML strings that come back in CCSID 1200 to account for the byte-order mark that the server sends.
			int bom = (hostcolinfo.m_ccsid == 1200 ? 1 : 0);

			// The BOM is subtracted only when the size is first fetched, so a cached size is
			// already in characters past the BOM, times charByteSize.
			if(actualXmlSizeObtained == false)
			{
				actualXmlSize = getXmlSize(cmd, ds.uint_t, hostcolinfo.m_xmlIsDoubleByte);
				actualXmlSizeObtained=true;

				// dll doesn't return it, so we do it ourself.  if the size is less than charByteSize,
				// there's no BOM.
				if (actualXmlSize >= charByteSize)
					actualXmlSize -= (uint) (bom * charByteSize);
			}

			// if the buffer is null, we return the number of available characters in the field. (DBNET rule).
			if (buffer == null)
				return actualXmlSize / charByteSize;

			long bufferLeft = buffer.Length - bufferOffset;
			// Remaining characters, e.g. 200 bytes double-byte, offset 30 gives 200 / 2 - 30 = 70.
			long fieldLeft = actualXmlSize / charByteSize - fieldOffset;

			// the xml size cannot be greater than the buffer left, otherwise the caller will throw an exception.
			if (bufferOffset + length > buffer.Length)
			{
				if (fieldLeft > bufferLeft)
				{
					if (iDB2Trace.Logging)
						iDB2Trace.Log("MPXmlConverter.GetChars - the specified buffer offset (" + bufferOffset.ToString() + ") + length (" + length.ToString() + ") is past the end of the buffer.");
					throw new System.ArgumentException(MPResourceManager.BufferTooSmall);
				}
				else	// the left of the field is not greater than the buffer left, so we're just going to
					// stuff up to the end of the field in the buffer.
					length = (int)fieldLeft;
			}

			// if the buffer is zero length, return 0.
			if (bufferLeft == 0 || length == 0 || fieldOffset >= (actualXmlSize / charByteSize))
				return 0;

			if (length > fieldLeft)
				length = (int)fieldLeft;

			if (length == 0)
				return 0;

			// make a data broker call.
			MpDcReadXml dcData = new MpDcReadXml();
			dcData.length = (uint)(length * charByteSize);
			dcData.offset = (uint)((fieldOffset + bom) * charByteSize);
			dcData.columnNumber = 0;
			dcData.xmlLocator = ds.uint_t;
			// The target CCSID 1202 is the little-endian form .NET chars use, so data can be
			// copied straight into the char buffer.
			dcData.destCcsid = 1202;
			dcData.sourceCcsid = hostcolinfo.m_ccsid;
			dcData.xmlIsDoubleByte = hostcolinfo.m_xmlIsDoubleByte;
			dcData.allowUnsupportedChar = allowUnsupportedChar;

			int rc;
			try
			{
				rc = CwbDc.ReadXmlData(cmd.m_dcRequest, ref dcData);
			}
			catch (Exception e) 
			{
				String s = "Exception calling CwbDc.ReadXmlData from MPXmlConverter.getChars.";
				throw new iDB2DCFunctionErrorException(e, s);
			}
			// Return code 32400 marks a conversion failure and becomes a conversion exception
			// naming the one-based column.
			if (rc == 32400)
			{
				if (iDB2Trace.Tracing)
					iDB2Trace.Trace("Data Conversion Error received from CwbDc.ReadXmlData in MPXmlConverter.getChars.");
				throw new iDB2ConversionException(rc, 1, column + 1);
			}
			if (rc != 0)
			{
				if (iDB2Trace.Tracing)
					iDB2Trace.Trace("Return code " + rc.ToString() + " received from CwbDc.ReadXmlData in MPXmlConverter.getChars.");
				cmd.reportDCError(rc);
			}

			// copy the data from the unmanaged pointer into the provided buffer.
			Marshal.Copy(dcData.data, buffer, bufferOffset, (int)(dcData.amountRead / charByteSize));

			// free the memory associated with the data locator.
			CwbDc.FreeXmlData(cmd.m_dcRequest);

			// return the number characters retrieved.
			return dcData.amountRead / charByteSize;
		}

		/// <summary>
		/// Gets an iDB2Blob object from the XML object returned from the iSeries.
		/// </summary>
		/// <param name="column">the column to get.</param>
		/// <param name="cmd">the command associated with this DataReader.</param>
		/// <param name="hostcolinfo">holds the column meta data that was retrieved when the command executed.</param>
		/// <param name="ds">a little struct that holds the the datalink and indicator for the variable length value.</param>
		/// <param name="xmlBlockSize">the maximum size of each block of XML data.</param>
		/// <returns>an iDB2Blob object from the XML object returned from the iSeries.</returns>
		internal static iDB2Blob getiDB2Blob(int column, iDB2Command cmd, MPHostCol hostcolinfo,
			ref MpDcData ds, UInt32 xmlBlockSize)
		{
			if (ds.indicator == DataFieldDescriptor.INDICATOR_NULL)
				return iDB2Blob.Null;

			return new iDB2Blob(true, readBinaryXmlData(cmd, ds.uint_t, xmlBlockSize, hostcolinfo.m_xmlIsDoubleByte));
		}

		/// <summary>
		/// Gets an iDB2Clob object from the XML object returned from the iSeries.
		/// </summary>
		/// <param name="column">the column to get.</param>
		/// <param name="cmd">the command associated with this DataReader.</param>
		/// <param name="hostcolinfo">holds the column meta data that was retrieved when the command executed.</param>
		/// <param name="ds">a little struct that holds the the datalink and indicator for the variable length value.</param>
		/// <param name="xmlBlockSize">the maximum size of each block of XML data.</param>
		/// <returns>an iDB2Clob object from the XML object returned from the iSeries.</returns>
		internal static iDB2Clob getiDB2Clob(int column, iDB2Command cmd, MPHostCol hostcolinfo,
			ref MpDcData ds, UInt32 xmlBlockSize, Boolean allowUnsupportedChar)
		{
			if (ds.indicator == DataFieldDescriptor.INDICATOR_NULL)
				return iDB2Clob.Null;

			return new iDB2Clob(readCharXmlData(column, cmd, ds.uint_t, xmlBlockSize, hostcolinfo, allowUnsupportedChar));
		}

		/// <summary>
		/// Gets an iDB2DbClob object from the XML object returned from the iSeries.
		/// </summary>
		/// <param name="column">the column to get.</param>
		/// <param name="cmd">the command associated with this DataReader.</param>
		/// <param name="hostcolinfo">holds the column meta data that was retrieved when the command executed.</param>
		/// <param name="ds">a little struct that holds the the datalink and indicator for the variable length value.</param>
		/// <param name="xmlBlockSize">the maximum size of each block of XML data.</param>
		/// <returns>an iDB2DbClob object from the XML object returned from the iSeries.</returns>
		internal static iDB2DbClob getiDB2DbClob(int column, iDB2Command cmd, MPHostCol hostcolinfo,
			ref MpDcData ds, UInt32 xmlBlockSize, Boolean allowUnsupportedChar)
		{
			if (ds.indicator == DataFieldDescriptor.INDICATOR_NULL)
				return iDB2DbClob.Null;

			return new iDB2DbClob(readCharXmlData(column, cmd, ds.uint_t, xmlBlockSize, hostcolinfo, allowUnsupportedChar));
		}

		/// <summary>
		/// Gets a string object representing the XML object returned from the iSeries.
		/// </summary>
		/// <param name="column">the column to get.</param>
		/// <param name="cmd">the command associated with this DataReader.</param>
		/// <param name="hostcolinfo">holds the column meta data that was retrieved when the command executed.</param>
		/// <param name="ds">a little struct that holds the the datalink and indicator for the variable length value.</param>
		/// <param name="xmlBlockSize">the maximum size of each block of XML data.</param>
		/// <returns>a string object representing the XML object returned from the iSeries.</returns>
		internal static Object getDotNetObject(int column, iDB2Command cmd, MPHostCol hostcolinfo,
			ref MpDcData ds, UInt32 xmlBlockSize, Boolean allowUnsupportedChar)
		{
			if (ds.indicator == DataFieldDescriptor.INDICATOR_NULL)
			{
				if (iDB2Trace.Tracing)
					iDB2Trace.Trace("MPXmlConverter.getDotNetObject : Data is null - column {0}.", column);
				return DBNull.Value;
			}

			return readCharXmlData(column, cmd, ds.uint_t, xmlBlockSize, hostcolinfo, allowUnsupportedChar);
		}

		/// <summary>
		/// Gets an iDB2Xml object representing the XML object returned from the iSeries.
		/// </summary>
		/// <param name="column">the column to get.</param>
		/// <param name="cmd">the command associated with this DataReader.</param>
		/// <param name="hostcolinfo">holds the column meta data that was retrieved when the command executed.</param>
		/// <param name="ds">a little struct that holds the the datalink and indicator for the variable length value.</param>
		/// <param name="xmlBlockSize">the maximum size of each block of XML data.</param>
		/// <returns>an iDB2Xml object representing the XML object returned from the iSeries.</returns>
		internal static Object getiDB2Object(int column, iDB2Command cmd, MPHostCol hostcolinfo,
			ref MpDcData ds, UInt32 xmlBlockSize)
		{
			// Assume XML is being retrieved
			iDB2DbTypeUtility.NormalizeSqlType(ds.hostType);

			if (ds.indicator == DataFieldDescriptor.INDICATOR_NULL)
				return iDB2Xml.Null;
			// The raw bytes keep the column CCSID so the iDB2Xml value can decode them later.
			return new iDB2Xml(true, readBinaryXmlData(cmd, ds.uint_t, xmlBlockSize, hostcolinfo.m_xmlIsDoubleByte), hostcolinfo.m_ccsid);
		}


		/// <summary>
		/// Retrieve the actual size of the XML stored in the database.
		/// </summary>
		/// <param name="cmd">the command all of the XML originated from.</param>
		/// <param name="xmlLocator">the XML locator.</param>
		/// <param name="xmlIsDoubleByte">Whether or not the XML is is double-byte characters.</param>
		/// <returns>the actual size of the XML stored in the database.</returns>
		internal static UInt32 getXmlSize(iDB2Command cmd, uint xmlLocator, Boolean xmlIsDoubleByte)
		{
			int rc = 0;
			MpDcReadXml dcData = new MpDcReadXml();
			// Length and offset of zero ask only for the size; actualSize is the one field used
			// from the reply.
			dcData.length = 0;
			dcData.offset = 0;
			dcData.columnNumber = 0;
			dcData.xmlLocator = xmlLocator;
			dcData.destCcsid = MPIPCS.CCSID_NONE;
			dcData.sourceCcsid = MPIPCS.CCSID_NONE;
			dcData.xmlIsDoubleByte = xmlIsDoubleByte;
			dcData.allowUnsupportedChar = false;
			try
			{
				rc = CwbDc.ReadXmlData(cmd.m_dcRequest, ref dcData);
			}
			catch (Exception e) 
			{
				String s = "Exception calling CwbDc.ReadXmlData to get the actual XML size from MPXmlConverter.getXmlSize.";
				throw new iDB2DCFunctionErrorException(e, s);
			}
			if (rc != 0)
			{
				if (iDB2Trace.Tracing)
					iDB2Trace.Trace("Return code " + rc.ToString() + " received from CwbDc.ReadXMlData to get the actual XML size in MPXmlConverter.getXmlSize.");
				cmd.reportDCError(rc);
			}

			// This is a byte count, not a character count.
			return dcData.actualSize;
		}

		/// <summary>
		/// Reads XML data from the data broker and converts it to a byte array.
		/// </summary>
		/// <param name="cmd">the command the XML origninated from.</param>
		/// <param name="xmlLocator">the XML locator.</param>
		/// <param name="xmlBlockSize">the maximum size of each block of XML data.</param>
		/// <returns>the byte array representing the read XML data.</returns>
		internal static Byte[] readBinaryXmlData(iDB2Command cmd, uint xmlLocator, uint xmlBlockSize, Boolean xmlIsDoubleByte)
		{
			MpDcReadXml dcData = new MpDcReadXml();
			// The first call reads one block and also reports the full size in actualSize, which
			// sizes the result array.
			dcData.length = xmlBlockSize;
			dcData.offset = 0;
			dcData.columnNumber = 0;
			dcData.xmlLocator = xmlLocator;
			dcData.destCcsid = MPIPCS.CCSID_NONE;
			dcData.sourceCcsid = MPIPCS.CCSID_NONE;
			dcData.xmlIsDoubleByte = xmlIsDoubleByte;
			int rc;
			try
			{
				rc = CwbDc.ReadXmlData(cmd.m_dcRequest, ref dcData);
			}
			catch (Exception e) 
			{
				String s = "Exception calling CwbDc.ReadXmlData from MPXmlConverter.readXmlData.  XML locator: " + xmlLocator.ToString();
				throw new iDB2DCFunctionErrorException(e, s);
			}
			if (rc != 0)
			{
				if (iDB2Trace.Tracing)
					iDB2Trace.Trace("Return code " + rc.ToString() + " received from CwbDc.ReadXmlData in MPXmlConverter.readXmlData.  XML locator: " + xmlLocator.ToString());
				cmd.reportDCError(rc);
			}

			// the actual size is the size of all of the blocks added together.
			UInt32 actualXmlSize = dcData.actualSize;

			// allocate an array big enough all of the blocks.
			byte[] returnData = new byte[actualXmlSize];

			// copy the data from the unmanaged pointer into the provided buffer.
			UInt32 copyLength = dcData.dataLength;
			Marshal.Copy(dcData.data, returnData, 0, (int)copyLength);

			// how much data is left?
			UInt32 dataLeft = actualXmlSize - copyLength;
			dcData.offset = copyLength;
			UInt32 retOffset = copyLength;
			// Each later call resumes at dcData.offset; the loop ends when the byte counts reach
			// the reported size, so a short block simply costs another round.
			while (dataLeft > 0)
			{
				try
				{
					rc = CwbDc.ReadXmlData(cmd.m_dcRequest, ref dcData);
				}
				catch (Exception e) 
				{
					String s = "Exception calling CwbDc.ReadXmlData from MPXmlConverter.readXmlData.  XML locator: " + xmlLocator.ToString();
					throw new iDB2DCFunctionErrorException(e, s);
				}
				if (rc != 0)
				{
					if (iDB2Trace.Tracing)
						iDB2Trace.Trace("Return code " + rc.ToString() + " received from CwbDc.ReadXmlData in MPXmlConverter.readXmlData.  XML locator: " + xmlLocator.ToString());
					cmd.reportDCError(rc);
				}

				// copy the data from the unmanaged pointer into the byte array.
				Marshal.Copy(dcData.data, returnData, (int)retOffset, (int)dcData.dataLength);

				// setup the next iteration.
				copyLength = dcData.dataLength;
				dcData.offset += copyLength;
				retOffset += copyLength;

				// update the amount of data left.
				dataLeft -= copyLength;
			}

			// free the memory associated with the data locator.
			CwbDc.FreeXmlData(cmd.m_dcRequest);

			return returnData;
		}

		/// <summary>
		/// Reads XML data from the data broker and converts it to a string.
		/// </summary>
		/// <param name="column">the column we are reading - the index is zero-based.</param>
		/// <param name="cmd">the command the XML originated from.</param>
		/// <param name="xmlLocator">the XML locator.</param>
		/// <param name="xmlBlockSize">the maximum size of each block of XML data.</param>
		/// <returns>the string representing the read XML data.</returns>
		internal static String readCharXmlData(int column, iDB2Command cmd, uint xmlLocator, uint xmlBlockSize,
			MPHostCol hostcolinfo, Boolean allowUnsupportedChar)
		{
			// For mixed CCSIDs the converted length cannot be predicted from block boundaries, so
			// the whole value is read in one call sized by getXmlSize.
			Boolean needToBuffer = hostcolinfo.isMixedCcsid(hostcolinfo.m_ccsid);
			MpDcReadXml  dcData = new MpDcReadXml();
			dcData.columnNumber = 0;
			dcData.offset = 0;
			dcData.xmlLocator = xmlLocator;
			// convert the data to UCS-2 Little-endian, which is .NET's machine CCSID.
			dcData.destCcsid = 1202;
			dcData.sourceCcsid = hostcolinfo.m_ccsid;
			dcData.xmlIsDoubleByte = hostcolinfo.m_xmlIsDoubleByte;
			dcData.allowUnsupportedChar = allowUnsupportedChar;
			int rc;

			// if we can't count on static conversions, we need to buffer.  figure out how big so we can do that.
			if(needToBuffer)
			{
				UInt32 bufSize = getXmlSize(cmd, xmlLocator, hostcolinfo.m_xmlIsDoubleByte);
				dcData.length = bufSize;
			}
			else
			{
				dcData.length = xmlBlockSize;
			}

			try
			{
				rc = CwbDc.ReadXmlData(cmd.m_dcRequest, ref dcData);
			}
			catch (Exception e) 
			{
				String s = "Exception calling CwbDc.ReadXmlData from MPXmlConverter.readCharXmlData.  XML locator: " + xmlLocator.ToString();
				throw new iDB2DCFunctionErrorException(e, s);
			}
			if (rc == 32400)
			{
				if (iDB2Trace.Tracing)
					iDB2Trace.Trace("Data Conversion Error received from CwbDc.ReadXmlData in MPXmlConverter.readCharXmlData.  XML Locator: " + xmlLocator.ToString());
				throw new iDB2ConversionException(rc, 1, column + 1);
			}
			if (rc != 0)
			{
				if (iDB2Trace.Tracing)
					iDB2Trace.Trace("Return code " + rc.ToString() + " received from CwbDc.ReadXmlData in MPXmlConverter.readCharXmlData.  XML locator: " + xmlLocator.ToString());
				cmd.reportDCError(rc);
			}

			// the number of bytes per character, either 1 or 2.
			int charByteSize = 1;
			if (hostcolinfo.m_xmlIsDoubleByte)
				charByteSize = 2;

			// allocate a string large enough to hold all the data.
			int charSize = (int)(dcData.dataLength / 2);

			// the actual size is the size of all of the blocks added together.
			char[]  charArray;
			// When one call returned everything, no block loop is needed.
			if (dcData.actualSize == dcData.amountRead)
			{
				charArray = new char[charSize];
				Marshal.Copy(dcData.data, charArray, 0, charSize);

				// free the memory associated with the data locator.
				CwbDc.FreeXmlData(cmd.m_dcRequest);

				return stripXmlHeader(ref charArray);
			}
			// The array is sized from the source byte count divided by the source char width, e.g.
			// 10000 single-byte bytes give 10000 chars.
			UInt32 actualCharSize = (uint)(dcData.actualSize / charByteSize);
			charArray = new char[actualCharSize];

			// copy the data from the unmanaged pointer into the char array.
			Marshal.Copy(dcData.data, charArray, 0, charSize);

			// buffer as we go.
			UInt32 bufferOffset = xmlBlockSize;
			UInt32 charBufferOffset = (uint)(xmlBlockSize / charByteSize);
			// Blocks still to read after the first, e.g. 10000 bytes in blocks of 4096 gives 2; an
			// exact multiple like 8192 gives 2 - 1 = 1.
			int numBlocks = (int)(dcData.actualSize / xmlBlockSize);

			// is there an extra block that is full?
			if ((dcData.actualSize % xmlBlockSize) == 0)
				-- numBlocks;

			for (int i=0; i<numBlocks; ++i)
			{
				// setup the next iteration.
				try
				{
					// Offsets are in source bytes while charBufferOffset advances in chars by one
					// block each time, so every block lands after the previous one.
					dcData.offset = bufferOffset;
					rc = CwbDc.ReadXmlData(cmd.m_dcRequest, ref dcData);
				}
				catch (Exception e) 
				{
					String s = "Exception calling CwbDc.ReadXmlData from MPXmlConverter.readCharXmlData.  XML locator: " + xmlLocator.ToString();
					throw new iDB2DCFunctionErrorException(e, s);
				}
				if (rc == 32400)
				{
					if (iDB2Trace.Tracing)
						iDB2Trace.Trace("Data Conversion Error received from CwbDc.ReadXmlData in MPXmlConverter.readCharXmlData.  XML Locator: " + xmlLocator.ToString());
					throw new iDB2ConversionException(rc, 1, column + 1);
				}
				if (rc != 0)
				{
					if (iDB2Trace.Tracing)
						iDB2Trace.Trace("Return code " + rc.ToString() + " received from CwbDc.ReadXmlData in MPXmlConverter.readCharXmlData.  XML locator: " + xmlLocator.ToString());
					cmd.reportDCError(rc);
				}

				// copy the data from the unmanaged pointer into the char array (converted to UCS-2,
				// so two bytes a char whatever the source width).
				Marshal.Copy(dcData.data, charArray, (int)charBufferOffset, (int)dcData.dataLength / 2);

				// setup for next iteration.
				bufferOffset += xmlBlockSize;
				charBufferOffset += (uint)(xmlBlockSize / charByteSize);
			}

			// free the memory associated with the data locator.
			CwbDc.FreeXmlData(cmd.m_dcRequest);

			// strip the <?xml> tag here.
			return stripXmlHeader(ref charArray);
		}

		/// <summary>
		/// Strips the <?xml?> tag from the char array, making a String instead.
		/// </summary>
		/// <param name="charArray">the char array.</param>
		/// <returns>the string.</returns>
		private static String stripXmlHeader(ref char[] charArray)
		{
			int totalLen = charArray.Length;
			// Only the first 200 chars are searched for a header, which keeps the scan short on
			// large documents.
			int len = totalLen < 200 ? totalLen : 200;

			// does this string have a header?
			String temp = new String(charArray);
			int hasHeader = temp.IndexOf("<?xml", 0, len);

			// more expensive...find the length of the header.
			int hasHeaderEnd = temp.IndexOf(">", 0, len);

			// we need to strip it off.
			if (hasHeader >= 0 && hasHeaderEnd >= 0 && hasHeader < hasHeaderEnd && totalLen > hasHeaderEnd)
			{
				temp = temp.Substring(hasHeaderEnd + 1);
			}

			return temp;
		}
	} // class
} // namespace
