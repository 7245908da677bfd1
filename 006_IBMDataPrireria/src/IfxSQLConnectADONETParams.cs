using System;
using System.Runtime.InteropServices;
using System.Security;

namespace IBM.Data.Prireria {

	/// <summary>
	/// Sequential layout keeps the field order that native code expects, so fields must not be
	/// reordered, added or removed here.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal unsafe struct IfxSQLConnectADONETParams
    {
			internal Int32		iSize;			// Size of this structure
			internal char*		pszConnStrIn;	// Connection String, can be NULL
			internal Int32		iIfxTrace;		// Ifx Trace
			internal Int32		iConnectTimeout;// Connect Timeout
			internal Int32		iServerCP;		// Code Page of server
			internal Int32		iIsolationLevel;// Isolation Level
			internal Int32      iInXA;          // In XA?
            internal IntPtr		pszDBMS;		// DBMS NAME
			internal IntPtr		pCLISchema;		// CLI2 SCHEMA
			internal IntPtr		pSysSchema;		// system schema
			internal IntPtr		pDbName;		// PRIRERIA database name
			internal IntPtr		pTableType;		// TABLE_TYPE(s)
			internal IntPtr		pSchemaList;	// Schema list
			internal Int32		iConvertToLong;	// convert to long?
			internal Int32		iGraphic;		// convert graphic to WChar if 1
			internal Int32      iMapDate;		// Map Ifx Date to Char if 1, Data is default
			internal Int32		iMapTime;		// Map Ifx DateTime to Time if 1, Datetime is default
			internal Int32		iMapTimeStamp;	// Map Ifx Timestamp to Datetime if 1, Timestamp is default
			internal byte       bConnStrPwdEncrypt;// Is connection string password encrypted?
			internal IntPtr		pARMCorrelator;	// ARM Correlator
			internal Int32		iARMCorrelatorLength; // ARM Correlator Length
			internal Int32		iTrusted;		// Bitwise trusted mask
		// Initialized to default application parameters
		public IfxSQLConnectADONETParams(
			bool	bInit ) {
				// C# requires struct constructors to take a parameter. bInit only exists to
				// satisfy that and does not affect the values.
				bInit = true;							// Dummy to make sure bInit serves a purpose
				// The native side reads iSize to learn the structure's size, so it must be
				// computed from the actual layout.
				iSize				= sizeof(IfxSQLConnectADONETParams);
				pszConnStrIn		= null;
				// -99999 marks a setting as not supplied, which is distinct from a real 0 or 1
				// value.
				iIfxTrace			= -99999;
				iConnectTimeout		= -99999;
				iServerCP			= -99999;
				iIsolationLevel		= -99999;
				iInXA               = 0;
				pszDBMS				= IntPtr.Zero;
				pCLISchema			= IntPtr.Zero;
				pSysSchema			= IntPtr.Zero;
				pDbName				= IntPtr.Zero;
				pTableType			= IntPtr.Zero;
				pSchemaList			= IntPtr.Zero;
				iConvertToLong		= -99999;
				iGraphic			= -99999;
				iMapDate			= -99999;
				iMapTime			= -99999;
				iMapTimeStamp		= -99999;
				// This defaults to 1, which marks the connection-string password as encrypted, not
				// plain text.
				bConnStrPwdEncrypt	= 1;
				pARMCorrelator		= IntPtr.Zero;
				iARMCorrelatorLength= 0;
				iTrusted            = 0;
    	}
	}
}//namespace IBM.Data.Prireria
