/*
 * Defines the exceptions the iSeries DB2 provider throws and how native error records become them.
 * The base class keeps a collection of errors, and Message, MessageDetails, MessageCode, SqlState
 * and ToString all read its first entry. throwDcException picks a sealed subclass from a native
 * record's error type and class, throws it, and for some errors first marks the connection for
 * recycling. Each subclass constructor fills m_errColl with one error built from native UTF-16
 * pointers, resource strings or its arguments. GetObjectData writes four named values, and every
 * subclass's serialization constructor reads those same names back to rebuild a one-entry
 * collection, so the keys on both sides must stay in step.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Runtime.Serialization;

namespace IBM.Data.DB2.iSeries
{
	// iDB2Exception class
	[Serializable] 
	public class iDB2Exception : DbException
	{
		// Member variables
		internal iDB2ErrorCollection m_errColl;  
		
		/// <summary>
		/// These base constructors leave m_errColl unset. Each subclass constructor must assign it
		/// and add at least one error, because every property below indexes entry 0.
		/// </summary>
		internal iDB2Exception() : base() {}

		internal iDB2Exception(String s) : base(s) {}

		internal iDB2Exception(SerializationInfo info, StreamingContext context) : base(info, context) {}

		/// <summary>
		/// The arguments are swapped when passed on, so e becomes the InnerException and S the base
		/// message text.
		/// </summary>
		internal iDB2Exception(Exception e, String S) : base(S, e) 
		{
		}

		/// <summary>
		/// Passes i to DbException as its integer error code, which is separate from the
		/// MessageCode reported by the error collection.
		/// </summary>
		internal iDB2Exception(String S, Int32 i) : base(S, i) 
		{	
		}

		/// <summary>
		/// This is the only way to reach entries after the first, such as those appended by
		/// iDB2ConversionException.AddError.
		/// </summary>
		public iDB2ErrorCollection Errors
		{
			get
			{
				return m_errColl;
			}
		}

		/// <summary>
		/// Replaces the text given to the base constructor with the first error's message, so the
		/// string passed to base(s) or base(S, e) is not what callers see here.
		/// </summary>
		public override String Message
		{
			get
			{
				return m_errColl[0].Message;
			}
		}

		public String MessageDetails
		{
			get
			{
				return m_errColl[0].MessageDetails;
			}
		}

		public Int32 MessageCode
		{
			get
			{
				return m_errColl[0].MessageCode;
			}
		}

		public String SqlState
		{
			get
			{
				return m_errColl[0].SqlState;
			}
		}

		// Function to return the error text of the Exception
		public override String ToString()
		{
			// Unlike the default Exception.ToString, this returns only the first error's text,
			// with no type name, stack trace or inner exception.
			return m_errColl[0].Message;
		}

		// Function to serialize the iDB2Exception in order to send the Exception in case of a RemoteException.
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// The base call runs first so the standard exception fields are stored. The message
			// goes under "MyMessage" because the base call has already stored a value named
			// Message, and SerializationInfo rejects a second value under an existing name.
			base.GetObjectData(info, context);
			// Only entry 0 is written, so an exception with several errors comes back from
			// deserialization holding just the first.
			info.AddValue("MyMessage", m_errColl[0].Message);
			info.AddValue("MessageDetails", m_errColl[0].MessageDetails);
			info.AddValue("MessageCode", m_errColl[0].MessageCode);
			info.AddValue("SqlState", m_errColl[0].SqlState);
		}

		// Internal method to check error codes for errors and throw the appropriate Exception.
		// This method will throw an iDB2Exception
		internal static void throwDcException(MpDcErrorInfo mpEI)
		{
			// With no connection, no recycle flag can be set, even for communication errors or
			// system errors on the server.
			throwDcException(mpEI, null);
		}
		/// <summary>
		/// Never returns normally: every branch ends in a throw. For example, type 3, class 1 and
		/// code -901 with a connection sets the recycle flag and throws iDB2SQLErrorException. Type
		/// 3 with class 5 throws iDB2HostErrorException, and type 1 or any other unlisted type
		/// throws iDB2DCFunctionErrorException.
		/// </summary>
		internal static void throwDcException(MpDcErrorInfo mpEI, MPConnection conn)
		{
			int errorType = mpEI.errorType;
			if (errorType == 2) // communication error
			{
				// Any communication error marks the connection, whatever its error code, so it
				// will not be reused as is.
				if (conn != null)
					conn.ConnectionNeedsToBeRecycled=true;

				throw new iDB2CommErrorException(mpEI);
			}
			else if (errorType == 3) // server error
			{
				int errorClass = mpEI.errorClass;
				if (errorClass == 1) // SQL error
				{
					// Only code -901 marks the connection. Any other SQL error leaves the
					// connection usable.
					if (conn != null)
						if (mpEI.errorCode == -901) //error code for system error on i side
							conn.ConnectionNeedsToBeRecycled=true;
					
					throw new iDB2SQLErrorException(mpEI);
				}
				else if (errorClass == 2) // SQL parameter error
				{
					throw new iDB2SQLParameterErrorException(mpEI);
				}
				else if (errorClass == 8) // exit program error
				{
					throw new iDB2ExitProgramErrorException(mpEI);
				}
				else
				{
					throw new iDB2HostErrorException(mpEI);
				}
			}
			else if (errorType == 4) // conversion error
			{
				throw new iDB2ConversionException(mpEI);
			}
			else
			{
				throw new iDB2DCFunctionErrorException(mpEI);
			}
		}
	}

	// iDB2SQLErrorException class
	[Serializable]
	public sealed class iDB2SQLErrorException : iDB2Exception
	{
		/// <summary>
		/// Builds the single error from native pointers, keeping both the server error code and the
		/// SQLSTATE.
		/// </summary>
		internal iDB2SQLErrorException(MpDcErrorInfo mpEI)
		{
			m_errColl = new iDB2ErrorCollection();
			// A managed string, when present, takes precedence over the native first-level text
			// pointer.
			string firstLevelMessageText = (mpEI.firstLevelMessageTextAsManagedString != null) ? mpEI.firstLevelMessageTextAsManagedString : System.Runtime.InteropServices.Marshal.PtrToStringUni(mpEI.firstLevelMessageText);
			// The message is the message id, a space, then the first-level text. If the id pointer
			// is zero, PtrToStringUni returns null, the concatenation treats it as empty, and the
			// message starts with a space.
			string myMessage = System.Runtime.InteropServices.Marshal.PtrToStringUni(mpEI.messageId) + " " + firstLevelMessageText;
			string messageDetails = System.Runtime.InteropServices.Marshal.PtrToStringUni(mpEI.secondLevelMessageText);
			string sqlState = System.Runtime.InteropServices.Marshal.PtrToStringUni(mpEI.sqlState); 
			// The trace string is built only when logging is on, so the concatenation costs
			// nothing otherwise.
			if (iDB2Trace.Logging) iDB2Trace.Log(this, "iDB2SQLErrorException - RETURN CODE: " + mpEI.returnCode.ToString() + ", TYPE: " + mpEI.errorType.ToString() + ", CODE: " + mpEI.errorCode.ToString() + ", CLASS: " + mpEI.errorClass.ToString()+ ", SQLSTATE: " + sqlState);
			m_errColl.Add(new iDB2Error(myMessage, messageDetails, mpEI.errorCode,sqlState));
		}

		/// <summary>
		/// base(info, context) restores the standard exception fields. The error itself is rebuilt
		/// from the four keys written by GetObjectData.
		/// </summary>
		internal iDB2SQLErrorException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			m_errColl = new iDB2ErrorCollection();

			string myMessage = info.GetString("MyMessage");
			string messageDetails = info.GetString("MessageDetails");
			int messageCode = info.GetInt32("MessageCode");
			string sqlState= info.GetString("SqlState");

			m_errColl.Add(new iDB2Error(myMessage, messageDetails, messageCode, sqlState));
		}
	}

	// iDB2SQLParameterErrorException class
	[Serializable] 
	public sealed class iDB2SQLParameterErrorException : iDB2Exception
	{
		/// <summary>
		/// Builds its error exactly as the SQL error constructor does. Only the exception type and
		/// the trace label differ.
		/// </summary>
		internal iDB2SQLParameterErrorException(MpDcErrorInfo mpEI)
		{
			m_errColl = new iDB2ErrorCollection();
			string firstLevelMessageText = (mpEI.firstLevelMessageTextAsManagedString != null) ? mpEI.firstLevelMessageTextAsManagedString : System.Runtime.InteropServices.Marshal.PtrToStringUni(mpEI.firstLevelMessageText);
			string myMessage = System.Runtime.InteropServices.Marshal.PtrToStringUni(mpEI.messageId) + " " + firstLevelMessageText;
			string messageDetails = System.Runtime.InteropServices.Marshal.PtrToStringUni(mpEI.secondLevelMessageText);
			string sqlState= System.Runtime.InteropServices.Marshal.PtrToStringUni(mpEI.sqlState);
			
			if (iDB2Trace.Logging) iDB2Trace.Log(this, "iDB2SQLParameterErrorException - RETURN CODE: " + mpEI.returnCode.ToString() + ", TYPE: " + mpEI.errorType.ToString() + ", CODE: " + mpEI.errorCode.ToString() + ", CLASS: " + mpEI.errorClass.ToString() + ", SQLSTATE: " + sqlState);
			m_errColl.Add(new iDB2Error(myMessage, messageDetails, mpEI.errorCode, sqlState));
		}
		internal iDB2SQLParameterErrorException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			m_errColl = new iDB2ErrorCollection();

			string myMessage = info.GetString("MyMessage");
			string messageDetails = info.GetString("MessageDetails");
			int messageCode = info.GetInt32("MessageCode");
			string sqlState= info.GetString("SqlState");

			m_errColl.Add(new iDB2Error(myMessage, messageDetails, messageCode, sqlState));
		}
	}

	// iDB2HostErrorException class
	[Serializable] 
	public sealed class iDB2HostErrorException : iDB2Exception
	{
		/// <summary>
		/// Host errors record MessageCode as 0 and no SQLSTATE, even when the native record carries
		/// a nonzero code.
		/// </summary>
		internal iDB2HostErrorException(MpDcErrorInfo mpEI)
		{
			m_errColl = new iDB2ErrorCollection();
			string firstLevelMessageText = (mpEI.firstLevelMessageTextAsManagedString != null) ? mpEI.firstLevelMessageTextAsManagedString : System.Runtime.InteropServices.Marshal.PtrToStringUni(mpEI.firstLevelMessageText);
			string myMessage = System.Runtime.InteropServices.Marshal.PtrToStringUni(mpEI.messageId) + " " + firstLevelMessageText;
			string messageDetails = System.Runtime.InteropServices.Marshal.PtrToStringUni(mpEI.secondLevelMessageText);
			string sqlState= System.Runtime.InteropServices.Marshal.PtrToStringUni(mpEI.sqlState);

			// For example, class 0, code 0 and first-level text "   " mean the server sent nothing
			// useful, so the native errorText becomes the message instead of the id and text.
			if (mpEI.errorClass == 0 && mpEI.errorCode == 0 && firstLevelMessageText.Trim() == String.Empty)
			{
				myMessage = System.Runtime.InteropServices.Marshal.PtrToStringUni(mpEI.errorText);
				if (iDB2Trace.Logging) iDB2Trace.Log(this, "iDB2HostErrorException - no meaningful error info returned.  Examine a comm trace to get the full error details.");
			}
			else
			{
				if (iDB2Trace.Logging) iDB2Trace.Log(this, "iDB2HostErrorException - RETURN CODE: " + mpEI.returnCode.ToString() + ", TYPE: " + mpEI.errorType.ToString() + ", CODE: " + mpEI.errorCode.ToString() + ", CLASS: " + mpEI.errorClass.ToString() + ", SQLSTATE: " + sqlState);
			}
			// The three-argument iDB2Error is used here, so the SqlState read above appears only
			// in the trace.
			m_errColl.Add(new iDB2Error(myMessage, messageDetails, 0));			
		}
		internal iDB2HostErrorException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			m_errColl = new iDB2ErrorCollection();

			string myMessage = info.GetString("MyMessage");
			string messageDetails = info.GetString("MessageDetails");
			int messageCode = info.GetInt32("MessageCode");
			string sqlState= info.GetString("SqlState");

			m_errColl.Add(new iDB2Error(myMessage, messageDetails, messageCode, sqlState));
		}
	}

	// iDB2ExitProgramErrorException class
	[Serializable] 
	public sealed class iDB2ExitProgramErrorException : iDB2Exception
	{
		/// <summary>
		/// Built like the SQL error, but the stored code is 0 and the SQLSTATE is only traced.
		/// </summary>
		internal iDB2ExitProgramErrorException(MpDcErrorInfo mpEI)
		{
			m_errColl = new iDB2ErrorCollection();
			string firstLevelMessageText = (mpEI.firstLevelMessageTextAsManagedString != null) ? mpEI.firstLevelMessageTextAsManagedString : System.Runtime.InteropServices.Marshal.PtrToStringUni(mpEI.firstLevelMessageText);
			string myMessage = System.Runtime.InteropServices.Marshal.PtrToStringUni(mpEI.messageId) + " " + firstLevelMessageText;
			string messageDetails = System.Runtime.InteropServices.Marshal.PtrToStringUni(mpEI.secondLevelMessageText);
			string sqlState = System.Runtime.InteropServices.Marshal.PtrToStringUni(mpEI.sqlState); 
			if (iDB2Trace.Logging) iDB2Trace.Log(this, "iDB2ExitProgramErrorException - RETURN CODE: " + mpEI.returnCode.ToString() + ", TYPE: " + mpEI.errorType.ToString() + ", CODE: " + mpEI.errorCode.ToString() + ", CLASS: " + mpEI.errorClass.ToString() + ", SQLSTATE: " + sqlState);
			m_errColl.Add(new iDB2Error(myMessage, messageDetails, 0));
		}
		internal iDB2ExitProgramErrorException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			m_errColl = new iDB2ErrorCollection();

			string myMessage = info.GetString("MyMessage");
			string messageDetails = info.GetString("MessageDetails");
			int messageCode = info.GetInt32("MessageCode");
			string sqlState= info.GetString("SqlState");

			m_errColl.Add(new iDB2Error(myMessage, messageDetails, messageCode, sqlState));
		}
	}

	// iDB2MaximumPoolSizeExceededException class
	[Serializable] 
	public sealed class iDB2MaximumPoolSizeExceededException : iDB2Exception
	{
		/// <summary>
		/// Takes no native record. The message comes from a resource string, with empty details and
		/// code 0.
		/// </summary>
		internal iDB2MaximumPoolSizeExceededException()
		{
			if (iDB2Trace.Logging) iDB2Trace.Log(this, "iDB2MaximumPoolSizeExceededException thrown");
			m_errColl = new iDB2ErrorCollection();
			m_errColl.Add(new iDB2Error(MPResourceManager.MaximumPoolSizeExceeded, "", 0));
		}
		internal iDB2MaximumPoolSizeExceededException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			m_errColl = new iDB2ErrorCollection();

			string myMessage = info.GetString("MyMessage");
			string messageDetails = info.GetString("MessageDetails");
			int messageCode = info.GetInt32("MessageCode");
			string sqlState= info.GetString("SqlState");

			m_errColl.Add(new iDB2Error(myMessage, messageDetails, messageCode, sqlState));
		}
	}

	// iDB2ConnectionFailedException class
	[Serializable] 
	public sealed class iDB2ConnectionFailedException : iDB2Exception
	{
		/// <summary>
		/// The caller's details are kept as MessageDetails under the fixed connection-failed
		/// message.
		/// </summary>
		internal iDB2ConnectionFailedException(string messageDetails)
		{
			if (iDB2Trace.Logging) iDB2Trace.Log(this, "iDB2ConnectionFailedException thrown");
			m_errColl = new iDB2ErrorCollection();
			m_errColl.Add(new iDB2Error(MPResourceManager.ConnectionFailed, messageDetails, 0));
		}
		internal iDB2ConnectionFailedException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			m_errColl = new iDB2ErrorCollection();

			string myMessage = info.GetString("MyMessage");
			string messageDetails = info.GetString("MessageDetails");
			int messageCode = info.GetInt32("MessageCode");
			string sqlState= info.GetString("SqlState");

			m_errColl.Add(new iDB2Error(myMessage, messageDetails, messageCode, sqlState));
		}
	}

	// iDB2ConnectionTimeoutException class
	[Serializable] 
	public sealed class iDB2ConnectionTimeoutException : iDB2Exception
	{
		/// <summary>
		/// Same pattern as the pool-size exception: a fixed resource message, empty details and
		/// code 0.
		/// </summary>
		internal iDB2ConnectionTimeoutException()
		{
			if (iDB2Trace.Logging) iDB2Trace.Log(this, "iDB2ConnectionTimeoutException thrown");
			m_errColl = new iDB2ErrorCollection();
			m_errColl.Add(new iDB2Error(MPResourceManager.ConnectionTimeout, "", 0));
		}
		internal iDB2ConnectionTimeoutException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			m_errColl = new iDB2ErrorCollection();

			string myMessage = info.GetString("MyMessage");
			string messageDetails = info.GetString("MessageDetails");
			int messageCode = info.GetInt32("MessageCode");
			string sqlState= info.GetString("SqlState");

			m_errColl.Add(new iDB2Error(myMessage, messageDetails, messageCode, sqlState));
		}
	}

	// iDB2UnsupportedHostVersionException class
	[Serializable] 
	public sealed class iDB2UnsupportedHostVersionException : iDB2Exception
	{
		/// <summary>
		/// Also built from a fixed resource message with empty details and code 0.
		/// </summary>
		internal iDB2UnsupportedHostVersionException()
		{
			if (iDB2Trace.Logging) iDB2Trace.Log(this, "iDB2UnsupportedHostVersionException thrown");
			m_errColl = new iDB2ErrorCollection();
			m_errColl.Add(new iDB2Error(MPResourceManager.UnsupportedHostVersion, "", 0));
		}
		internal iDB2UnsupportedHostVersionException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			m_errColl = new iDB2ErrorCollection();

			string myMessage = info.GetString("MyMessage");
			string messageDetails = info.GetString("MessageDetails");
			int messageCode = info.GetInt32("MessageCode");
			string sqlState= info.GetString("SqlState");

			m_errColl.Add(new iDB2Error(myMessage, messageDetails, messageCode, sqlState));
		}
	}

	// iDB2DCFunctionErrorException class
	[Serializable] 
	public sealed class iDB2DCFunctionErrorException : iDB2Exception
	{
		/// <summary>
		/// The message and details are fixed resource strings. The native return code becomes
		/// MessageCode, and errorText appears only in the trace.
		/// </summary>
		internal iDB2DCFunctionErrorException(MpDcErrorInfo mpEI)
		{
			m_errColl = new iDB2ErrorCollection();
			string myMessage = MPResourceManager.InternalDCError;
			string text = System.Runtime.InteropServices.Marshal.PtrToStringUni(mpEI.errorText);
			if (iDB2Trace.Logging) iDB2Trace.Log(this, "iDB2DCFunctionErrorException - RETURN CODE: " + mpEI.returnCode.ToString() + ", TEXT: " + text);
			m_errColl.Add(new iDB2Error(myMessage, MPResourceManager.InternalDCErrorDetails, mpEI.returnCode));
		}
		/// <summary>
		/// Same as the record-based constructor, but takes the return code directly and writes no
		/// trace.
		/// </summary>
		internal iDB2DCFunctionErrorException(int rc)
		{
			m_errColl = new iDB2ErrorCollection();
			string myMessage = MPResourceManager.InternalDCError;
			m_errColl.Add(new iDB2Error(myMessage, MPResourceManager.InternalDCErrorDetails, rc));
		}
		/// <summary>
		/// Keeps e as InnerException through the base constructor. The message is formatted from
		/// e's type name and message, and s becomes the details.
		/// </summary>
		internal iDB2DCFunctionErrorException(Exception e, String s) : base(e, s) 
		{
			m_errColl = new iDB2ErrorCollection();
			if (iDB2Trace.Logging) iDB2Trace.Log(this, "iDB2DCFunctionErrorException - Unexpected Exception.  Type: " + e.GetType().ToString() + ", Message: " + e.Message + " Details: " + s);
			m_errColl.Add(new iDB2Error(MPResourceManager.UnexpectedException(e.GetType().ToString(), e.Message), s, 0));
		}

		/// <summary>
		/// Used for unexpected conditions that have no underlying exception. s becomes the details
		/// and the code is 0.
		/// </summary>
		internal iDB2DCFunctionErrorException(String s)
		{
			m_errColl = new iDB2ErrorCollection();
			if (iDB2Trace.Logging) iDB2Trace.Log(this, "iDB2DCFunctionErrorException - Unexpected Error.  Details: " + s);
			m_errColl.Add(new iDB2Error(MPResourceManager.UnexpectedError, s, 0));
		}
		internal iDB2DCFunctionErrorException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			m_errColl = new iDB2ErrorCollection();

			string myMessage = info.GetString("MyMessage");
			string messageDetails = info.GetString("MessageDetails");
			int messageCode = info.GetInt32("MessageCode");
			string sqlState= info.GetString("SqlState");

			m_errColl.Add(new iDB2Error(myMessage, messageDetails, messageCode, sqlState));
		}
	}

	// iDB2ConversionException class
	[Serializable] 
	public sealed class iDB2ConversionException : iDB2Exception
	{
		/// <summary>
		/// The failing parameter number goes into the details, and the conversion error code
		/// becomes MessageCode.
		/// </summary>
		internal iDB2ConversionException(MpDcErrorInfo mpEI)
		{
			m_errColl = new iDB2ErrorCollection();
			if (iDB2Trace.Logging) iDB2Trace.Log(this, "iDB2ConversionException - Parameter: " + mpEI.paramNumber.ToString() + ", Conversion error code: " + mpEI.errorCode.ToString());
			m_errColl.Add(new iDB2Error(MPResourceManager.ConversionError, MPResourceManager.ParameterConversionError(mpEI.paramNumber.ToString()), mpEI.errorCode));
		}
		/// <summary>
		/// Same as the record-based constructor, but with the parameter index and code passed
		/// directly.
		/// </summary>
		internal iDB2ConversionException(int parameterIndex, int rc)
		{
			m_errColl = new iDB2ErrorCollection();
			if (iDB2Trace.Logging) iDB2Trace.Log(this, "iDB2ConversionException - Parameter: " + parameterIndex.ToString() + ", Conversion error code: " + rc.ToString());
			m_errColl.Add(new iDB2Error(MPResourceManager.ConversionError, MPResourceManager.ParameterConversionError(parameterIndex.ToString()), rc));
		}
		/// <summary>
		/// For result data: the row and column go into the details, and the data's errorNum, cast
		/// to int, becomes MessageCode.
		/// </summary>
		internal iDB2ConversionException(ref MpDcData data, int row, int col)
		{
			m_errColl = new iDB2ErrorCollection();
			if (iDB2Trace.Logging) iDB2Trace.Log(this, "iDB2ConversionException - Row: " + row.ToString() + ", Column: " + col.ToString() + ", Conversion error code: " + data.errorNum.ToString());
			string detail=MPResourceManager.ResultDataConversionError(row.ToString(), col.ToString());
			m_errColl.Add(new iDB2Error(MPResourceManager.ConversionError, detail, (int)data.errorNum));
		}
		/// <summary>
		/// Same as the MpDcData constructor, with the return code supplied directly.
		/// </summary>
		internal iDB2ConversionException(int rc, int row, int col)
		{
			m_errColl = new iDB2ErrorCollection();
			if (iDB2Trace.Logging) iDB2Trace.Log(this, "iDB2ConversionException - Row: " + row.ToString() + ", Column: " + col.ToString() + ", Conversion error code: " + rc.ToString());
			string detail=MPResourceManager.ResultDataConversionError(row.ToString(), col.ToString());
			m_errColl.Add(new iDB2Error(MPResourceManager.ConversionError, detail, rc));
		}
		/// <summary>
		/// Here the roles are reversed: msg is the message, the generic conversion-error resource
		/// text is the details, and the code is 0.
		/// </summary>
		internal iDB2ConversionException(String msg)
		{
			m_errColl = new iDB2ErrorCollection();
			if (iDB2Trace.Logging) iDB2Trace.Log(this, "iDB2ConversionException - : " + msg );
			m_errColl.Add(new iDB2Error(msg, MPResourceManager.ConversionError, 0));
		}

		internal iDB2ConversionException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			m_errColl = new iDB2ErrorCollection();

			string myMessage = info.GetString("MyMessage");
			string messageDetails = info.GetString("MessageDetails");
			int messageCode = info.GetInt32("MessageCode");
			string sqlState= info.GetString("SqlState");

			m_errColl.Add(new iDB2Error(myMessage, messageDetails, messageCode, sqlState));
		}
		/// <summary>
		/// Appends a further row and column error to an exception that already exists. Properties
		/// still report the first entry, so later ones are visible only through Errors, and
		/// serialization keeps only the first.
		/// </summary>
		internal void AddError(ref MpDcData data, int row, int col)
		{
			string detail=MPResourceManager.ResultDataConversionError(row.ToString(), col.ToString());
			m_errColl.Add(new iDB2Error(MPResourceManager.ConversionError, detail, (int)data.errorNum));
		}
	}

	// iDB2CommErrorException class
	[Serializable] 
	public sealed class iDB2CommErrorException : iDB2Exception
	{
		/// <summary>
		/// Communication errors use a fixed resource message, put the first-level text in the
		/// details, and keep errorCode as MessageCode. No message id or SQLSTATE is used.
		/// </summary>
		internal iDB2CommErrorException(MpDcErrorInfo mpEI)
		{
			m_errColl = new iDB2ErrorCollection();
			string firstLevelMessageText = (mpEI.firstLevelMessageTextAsManagedString != null) ? mpEI.firstLevelMessageTextAsManagedString : System.Runtime.InteropServices.Marshal.PtrToStringUni(mpEI.firstLevelMessageText);
			if (iDB2Trace.Logging) iDB2Trace.Log(this, "iDB2CommErrorException - RETURN CODE: " + mpEI.returnCode.ToString() + ", TYPE: " + mpEI.errorType.ToString() + ", CODE: " + mpEI.errorCode.ToString());
			m_errColl.Add(new iDB2Error(MPResourceManager.CommError, firstLevelMessageText, mpEI.errorCode));
		}
		internal iDB2CommErrorException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			m_errColl = new iDB2ErrorCollection();

			string myMessage = info.GetString("MyMessage");
			string messageDetails = info.GetString("MessageDetails");
			int messageCode = info.GetInt32("MessageCode");
			string sqlState= info.GetString("SqlState");

			m_errColl.Add(new iDB2Error(myMessage, messageDetails, messageCode, sqlState));
		}
	}

	// iDB2InvalidConnectionStringException class
	[Serializable] 
	public sealed class iDB2InvalidConnectionStringException : iDB2Exception
	{
		/// <summary>
		/// The caller's details are kept under the fixed invalid-connection-string message, with
		/// code 0.
		/// </summary>
		internal iDB2InvalidConnectionStringException(String messageDetails)
		{
			if (iDB2Trace.Logging) iDB2Trace.Log(this, "iDB2InvalidConnectionStringException thrown");
			m_errColl = new iDB2ErrorCollection();
			m_errColl.Add(new iDB2Error(MPResourceManager.InvalidConnectionString, messageDetails, 0));
		}
		/// <summary>
		/// Same as above, but also keeps e as the InnerException.
		/// </summary>
		internal iDB2InvalidConnectionStringException(Exception e, String messageDetails) : base(e, messageDetails)
		{
			if (iDB2Trace.Logging) iDB2Trace.Log(this, "iDB2InvalidConnectionStringException thrown");
			m_errColl = new iDB2ErrorCollection();
			m_errColl.Add(new iDB2Error(MPResourceManager.InvalidConnectionString, messageDetails, 0));
		}
		internal iDB2InvalidConnectionStringException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			m_errColl = new iDB2ErrorCollection();

			string myMessage = info.GetString("MyMessage");
			string messageDetails = info.GetString("MessageDetails");
			int messageCode = info.GetInt32("MessageCode");
			string sqlState= info.GetString("SqlState");

			m_errColl.Add(new iDB2Error(myMessage, messageDetails, messageCode, sqlState));
		}
	}

	// iDB2NullValueException class
	[Serializable] 
	public sealed class iDB2NullValueException : iDB2Exception
	{
		/// <summary>
		/// objtype is formatted into the message itself, and the details are empty.
		/// </summary>
		internal iDB2NullValueException(String objtype)
		{
			if (iDB2Trace.Logging) iDB2Trace.Log(this, "iDB2NullValueException thrown");
			m_errColl = new iDB2ErrorCollection();
			m_errColl.Add(new iDB2Error(MPResourceManager.NullValueException(objtype), String.Empty, 0));
		}
		internal iDB2NullValueException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			m_errColl = new iDB2ErrorCollection();

			string myMessage = info.GetString("MyMessage");
			string messageDetails = info.GetString("MessageDetails");
			int messageCode = info.GetInt32("MessageCode");
			string sqlState= info.GetString("SqlState");

			m_errColl.Add(new iDB2Error(myMessage, messageDetails, messageCode, sqlState));
		}
	}

	// iDB2TransactionFailedException class
	[Serializable] 
	public sealed class iDB2TransactionFailedException : iDB2Exception
	{
		/// <summary>
		/// rc becomes MessageCode under the fixed transaction-failed message.
		/// </summary>
		internal iDB2TransactionFailedException(String messageDetails, int rc)
		{
			if (iDB2Trace.Logging) iDB2Trace.Log(this, "iDB2TransactionFailedException thrown");
			m_errColl = new iDB2ErrorCollection();
			m_errColl.Add(new iDB2Error(MPResourceManager.TransactionFailedMessage, messageDetails, rc));
		}
		/// <summary>
		/// textToTrace is written only to the trace and is never stored in the error.
		/// </summary>
		internal iDB2TransactionFailedException(String messageDetails, string textToTrace, int rc)
		{
			if (iDB2Trace.Logging) 
			{
				iDB2Trace.Log(this, "iDB2TransactionFailedException thrown");
				iDB2Trace.Log(this, textToTrace);
			}
			m_errColl = new iDB2ErrorCollection();
			m_errColl.Add(new iDB2Error(MPResourceManager.TransactionFailedMessage, messageDetails, rc));
		}
		/// <summary>
		/// No details and code 0, for failures without further information.
		/// </summary>
		internal iDB2TransactionFailedException()
		{
			if (iDB2Trace.Logging) iDB2Trace.Log(this, "iDB2TransactionFailedException thrown");			
			m_errColl = new iDB2ErrorCollection();			
			m_errColl.Add(new iDB2Error(MPResourceManager.TransactionFailedMessage, "", 0));
		}
		internal iDB2TransactionFailedException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			m_errColl = new iDB2ErrorCollection();

			string myMessage = info.GetString("MyMessage");
			string messageDetails = info.GetString("MessageDetails");
			int messageCode = info.GetInt32("MessageCode");
			string sqlState= info.GetString("SqlState");

			m_errColl.Add(new iDB2Error(myMessage, messageDetails, messageCode, sqlState));
		}
	}
}
