/*
 * Holds errors reported by the iSeries provider. Each iDB2Error keeps a message, details, a
 * numeric code and a SQLSTATE, all fixed when it is built. iDB2ErrorCollection stores them in an
 * ArrayList that callers can count, index, enumerate and copy, but only internal code can add to.
 * Adding an error also logs it when logging is on.
 */
namespace IBM.Data.DB2.iSeries
{
	using System;
	using System.Data.Common;
	using System.Collections;

	[ Serializable()]
	public sealed class iDB2Error
	{
		private string m_Message;
		private string m_MessageDetails;
		private int m_MessageCode;
		private string m_SQLSTATE;

		internal iDB2Error ( string message, string messageDetails, int messageCode )
		{   
			m_Message = message;
			m_MessageDetails = messageDetails;
			m_MessageCode = messageCode;
			// This constructor stores an empty SQLSTATE rather than null, so SqlState gives "" for
			// errors created without one.
			m_SQLSTATE = "";
		}

		internal iDB2Error ( string message, string messageDetails, int messageCode, string SQLSTATE )
		{
			m_Message = message;
			m_MessageDetails = messageDetails;
			m_MessageCode = messageCode;
			m_SQLSTATE = SQLSTATE;
		}

		// Message property.
		public string Message
		{
			get 
			{
				return m_Message;
			}
		}

		// MessageDetails property.
		public string MessageDetails
		{
			get 
			{
				return m_MessageDetails;
			}
		}

		// message code property.
		public int MessageCode
		{
			get 
			{
				return m_MessageCode;
			}
		}

		// SQLState code property.
		public string SqlState
		{
			get 
			{
				return m_SQLSTATE;
			}
		}



	}

	[ Serializable() ]
	public sealed class iDB2ErrorCollection: ICollection
	{
		private ArrayList myArray = new ArrayList ( 1 );

		internal iDB2ErrorCollection()
		{
		}

		// ICollection implementation.
		public int Count 
		{
			get 
			{
				return myArray.Count;
			}
		}

		public iDB2Error this [ int index ]
		{
			get 
			{
				// An index outside 0 to Count-1 makes the ArrayList throw
				// ArgumentOutOfRangeException.
				return ( iDB2Error ) myArray [ index ];
			}
		}               

		bool ICollection.IsSynchronized
		{
			get  
			{
				return myArray.IsSynchronized;
			}
		}

		object ICollection.SyncRoot
		{
			get 
			{
				return myArray.SyncRoot;
			}
		}

		//IEnumerable Implementation
		public IEnumerator GetEnumerator()
		{
			return myArray.GetEnumerator();
		}

		public void CopyTo ( Array array, int index)
		{
			myArray.CopyTo(array, index);
		}

		// our method to add errors to the collection.
		internal void Add ( iDB2Error myError )
		{
			if ( iDB2Trace.Logging )
			{
				// The log line records message, details and code, but not the SQLSTATE.
				iDB2Trace.Log ( this, "MESSAGE: "
									  + myError.Message
									  + " MESSAGE DETAILS: " 
									  + myError.MessageDetails
									  + " MESSAGE CODE: "
									  + myError.MessageCode
							  );
			}
			myArray.Add ( myError );
		}
	}
}
