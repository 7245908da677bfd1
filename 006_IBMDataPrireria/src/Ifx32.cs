/*
 * Collects the numeric codes the provider exchanges with the native CLI layer, such as return
 * codes, C and SQL type codes, and attribute, descriptor, diagnostic and catalog identifiers, plus
 * two routines that read diagnostics back. GetDiagErrors reads the diagnostic records of a handle
 * one by one through UnsafeNativeMethods.Ifx32.SQLGetDiagRecADONET and turns each into an
 * IfxError. GetDiagField reads a single diagnostic field through SQLGetDiagFieldW into a string.
 * Both allocate CNativeBuffer memory for the native call to fill and treat SUCCESS and
 * SUCCESS_WITH_INFO as a usable result. Enum values are cast to Int16 or short where they are
 * passed to native code.
 */
using System;
using System.Runtime.InteropServices;

namespace IBM.Data.Prireria
{
	/// <summary>
	/// Holds no instance state; every member is a constant, a nested enum or type, or a static
	/// method.
	/// </summary>
	internal sealed class Ifx32 {
		/// <summary>
		/// Results of native calls. GetDiagErrors keeps reading records only while the call returns
		/// SUCCESS or SUCCESS_WITH_INFO. GetDiagField also lets TOLERATED_ERROR through, and any
		/// other value there goes to the connection's HandleError.
		/// </summary>
		public enum RETCODE: int		{
			SUCCESS				= 0,
			SUCCESS_WITH_INFO	= 1,
			ERROR				= -1,
			INVALID_HANDLE		= -2,
			SQL_NEED_DATA		= 99,
			NO_DATA				= 100,
			TOLERATED_ERROR		= 20383,
			ENLIST_INUSE		= 999
		}

		/// <summary>
		/// Bases for the integer C type codes below: SLONG is -20+4 = -16, SSHORT is -20+5 = -15,
		/// and UTINYINT uses the unsigned base, -22-6 = -28.
		/// </summary>
		public const int SIGNED_OFFSET	= -20;
		public const int UNSIGNED_OFFSET= -22;
		public enum SQL_C: int {
			CHAR			= ( 1),
			WCHAR			= (-8),
			SLONG			= (SIGNED_OFFSET+4),
			SSHORT			= (SIGNED_OFFSET+5),
			REAL			= ( 7),
			DOUBLE			= ( 8),
			BIT				= (-7),
			UTINYINT		= (UNSIGNED_OFFSET-6),
			SBIGINT			= ((-25)),
			BINARY			= (-2),
			TYPE_DATE		= ( 91),
			TYPE_TIME		= ( 92),
			TYPE_TIMESTAMP	= ( 93),
			NUMERIC			= (  2),
			GUID            = (-11),
			DEFAULT         = ( 99),
			ARD_TYPE		= (-99),

			DECIMAL_OLEDB	= (2514),
			DECIMAL_IBM		= (  3),
			/// <summary>
			/// DECIMAL64 has the same number, -360, as SQL_TYPE.DECFLOAT.
			/// </summary>
			DECIMAL64       = (-360),
			DECIMAL128      = (-361)
		}
		/// <summary>
		/// Several identifiers are written as a base plus an offset: APP_ROW_DESC is 10000+10 =
		/// 10010, ENLIST_IN_DTC is 1200+7 = 1207 and DEFERRED_PREPARE is 1200+77 = 1277.
		/// </summary>
		public enum SQL_ATTR: int {
			QUERY_TIMEOUT			= (0),
			APP_ROW_DESC			= (10000+10),
			APP_PARAM_DESC			= (10000+11),
			IMP_ROW_DESC			= (10000+12),
			IMP_PARAM_DESC			= (10000+13),
			METADATA_ID				= (10014),
			AUTOCOMMIT				= (102),
			TXN_ISOLATION			= (108),
			CURRENT_CATALOG			= (109),
			LOGIN_TIMEOUT			= (103),
			ODBC_VERSION			= (200),
			CONNECTION_POOLING		= (201),
			ENLIST_IN_DTC			= (1200+7),
			CONNECTION_DEAD			= (1209),
			DEFERRED_PREPARE		= (1200+77),

			INFO_USERID				= (1281),
			INFO_WRKSTNNAME			= (1282),
			INFO_APPLNAME			= (1283),
			INFO_ACCTSTR			= (1284),
			INFO_PROGRAMID			= (2511),
			APP_TYPE				= (2473),
			DESCRIBE_OUTPUT_LEVEL	= (2506),
			PREPARE_BATCH_ONLY		= (2510),
			ENLIST_IN_DTC_DOTNET	= (2515),
			XML_DECLARATION			= (2552),
			CURRENT_IMPLICIT_XMLPARSE_OPTION = (2553),
			ARM_CORRELATOR			= (2554),
			CLIENT_DEBUGINFO		= (2556),
			USE_TRUSTED_CONTEXT		= (2561),
			TRUSTED_CONTEXT_USERID	= (2562),
			TRUSTED_CONTEXT_PASSWORD= (2563),
			DECFLOAT_ROUNDING_MODE	= (2565),
			SQL_Ifx_DRIVER_TYPE = (2567),
			CLI_INTERNAL_ATTRIBUTES1= (2569)

		}

		public enum SQL_CA_SS: int {
			BASE				= (1200),
			COLUMN_HIDDEN		= (1211),
			COLUMN_KEY			= (1212),
			VARIANT_TYPE		= (1215),
			VARIANT_SQL_TYPE	= (1216),
			VARIANT_SERVER_TYPE	= (1217)
		}

		public enum SQL_SS: int {
			VARIANT				= (-150)
		}

		public enum STMT: int {
			CLOSE				= (0),
			DROP				= (1),
			UNBIND				= (2),
			RESET_PARAMS		= (3)
		}

		public enum SQL_LEN: int {
			NULL_DATA			= (-1),
			DATA_AT_EXEC		= (-2)
		}

		/// <summary>
		/// These classes carry only a SIZEOF constant, the byte size of the native date, time and
		/// timestamp structures; the timestamp's 16 is 6 × 2 + 4.
		/// </summary>
		public sealed class SQL_DATE_STRUCT {
			public const int SIZEOF = 6;	// year, month, day: three 16-bit fields
		}

		public sealed class SQL_TIME_STRUCT {
			public const int SIZEOF = 6;	// hour, minute, second: three 16-bit fields
		}

		public sealed class SQL_TIMESTAMP_STRUCT {
			public const int SIZEOF = 16;	// six 16-bit fields and a 32-bit fraction
		}

		public enum SQL_APP_TYPE: int
		{
			ADONET = 4
		}
		public enum SQL_PARAM: int {
			TYPE_UNKNOWN		= (0),
			INPUT				= (1),
			INPUT_OUTPUT		= (2),
			RESULT_COL			= (3),
			OUTPUT				= (4),
			RETURN_VALUE		= (5)
		}

		/// <summary>
		/// DATE, TIME and TIMESTAMP (9, 10, 11) and TYPE_DATE, TYPE_TIME and TYPE_TIMESTAMP (91,
		/// 92, 93) are distinct values, so code matching date and time types sees two codes for
		/// each.
		/// </summary>
		public enum SQL_TYPE: int {
			CHAR				= (  1),
			VARCHAR				= ( 12),
			LONGVARCHAR			= ( -1),
			WCHAR				= ( -8),
			WVARCHAR			= ( -9),
			WLONGVARCHAR		= (-10),
			DECIMAL				= (  3),
			NUMERIC				= (  2),
			SMALLINT			= (  5),
			INTEGER				= (  4),
			REAL				= (  7),
			FLOAT				= (  6),
			DOUBLE				= (  8),
			BIT					= ( -7),
			TINYINT				= ( -6),
			BIGINT				= ( -5),
			BINARY				= ( -2),
			VARBINARY			= ( -3),
			LONGVARBINARY		= ( -4),
			XML					= (-370),
			// datetime
			DATE				= (  9),
			TIME				= ( 10),
			TIMESTAMP			= ( 11),
			TYPE_DATE			= ( 91),
			TYPE_TIME			= ( 92),
			TYPE_TIMESTAMP		= ( 93),
			//guid
			GUID				= (-11),
			//G
			GRAPHIC				= (-95),
			VARGRAPHIC			= (-96),
			LONGVARGRAPHIC		= (-97),
			//LOB
			BLOB				= (-98),
			CLOB				= (-99),
			DBCLOB				= (-350),
			DATALINK			= (-400),
			DATALINK_70			= ( 70),
			// row
			ROWID				= (-100),
			// distinct
			DISTINCT			= (2001),
			// decfloat
			DECFLOAT			= (-360)
		}

		/// <summary>
		/// Uses the same numbers as the matching SQL_TYPE members, for example SQL_VARCHAR 12 and
		/// SQL_WCHAR -8, and adds SQL_STRING = 13, which SQL_TYPE does not define.
		/// </summary>
		public enum U2SqlType: int {
			SQL_CHAR			= (  1),
			SQL_NUMERIC			= (  2),
			SQL_DECIMAL			= (  3),
			SQL_INTEGER			= (  4),
			SQL_SMALLINT		= (  5),
			SQL_FLOAT			= (  6),
			SQL_REAL			= (  7),
			SQL_DOUBLE			= (  8),
			SQL_DATE			= (  9),
			SQL_TIME			= ( 10),
			SQL_TIMESTAMP		= ( 11),
			SQL_VARCHAR			= ( 12),
			SQL_STRING			= ( 13),
			SQL_LONGVARCHAR		= ( -1),
			SQL_BINARY			= ( -2),
			SQL_VARBINARY		= ( -3),
			SQL_LONGVARBINARY	= ( -4),
			SQL_BIGINT			= ( -5),
			SQL_TINYINT			= ( -6),
			SQL_BIT				= ( -7),
			SQL_WCHAR			= ( -8),
			SQL_WVARCHAR		= ( -9),
			SQL_WLONGVARCHAR	= (-10)
		}
		public enum SQL_NULLABILITY: int {
			NO_NULLS			= (0),
			NULLABLE			= (1),
			UNKNOWN				= (2)
		}
		public enum SQL_UNNAMED: int {
			NAMED				= (0),
			UNNAMED				= (1)
		}
		public enum SQL_UPDATABLE: int {
			READONLY			= (0),
			WRITE				= (1),
			READWRITE_UNKNOWN	= (2)
		}
		public enum SQL_SCOPE: int {
			CURROW				= (0),
			TRANSACTION			= (1),
			SESSION				= (2)
		}
		public enum SQL_SPECIALCOLS: int {
			BEST_ROWID			= (1),
			ROWVER				= (2)
		}
		public enum SQL_HANDLE: int {
			ENV					= ( 1),
			DBC					= ( 2),
			STMT				= ( 3),
			DESC				= ( 4),
		}
		public enum HANDLER: int {
			IGNORE				= ( 0),
			THROW				= ( 1),
		}

		/// <summary>
		/// SQL_NULL_DATA and SQL_DATA_AT_EXEC repeat the values of SQL_LEN.NULL_DATA (-1) and
		/// SQL_LEN.DATA_AT_EXEC (-2) as plain ints.
		/// </summary>
		public const int SQL_HANDLE_NULL	= 0;
		public const int SQL_NULL_DATA		= -1;
		public const int SQL_DEFAULT_PARAM	= -5;
		public const int SQL_DATA_AT_EXEC	= -2;

		public enum SQL_COLUMN: int {
			COUNT				= ( 0),
			NAME				= ( 1),
			TYPE				= ( 2),
			LENGTH				= ( 3),
			PRECISION			= ( 4),
			SCALE				= ( 5),
			DISPLAY_SIZE		= ( 6),
			NULLABLE			= ( 7),
			UNSIGNED			= ( 8),
			MONEY				= ( 9),
			UPDATABLE			= (10),
			AUTO_INCREMENT		= (11),
			CASE_SENSITIVE		= (12),
			SEARCHABLE			= (13),
			TYPE_NAME			= (14),
			TABLE_NAME			= (15),
			OWNER_NAME			= (16),
			QUALIFIER_NAME		= (17),
			LABEL				= (18)
		};

		public enum SQL_CONVERT: int {
			BIGINT				= (53),
			BINARY				= (54),
			BIT					= (55),
			CHAR				= (56),
			DATE				= (57),
			DECIMAL				= (58),
			DOUBLE				= (59),
			FLOAT				= (60),
			INTEGER				= (61),
			LONGVARCHAR			= (62),
			NUMERIC				= (63),
			REAL				= (64),
			SMALLINT			= (65),
			TIME				= (66),
			TIMESTAMP			= (67),
			TINYINT				= (68),
			VARBINARY			= (69),
			VARCHAR				= (70),
			LONGVARBINARY		= (71)
		}

		/// <summary>
		/// Each member is a distinct single bit, so several can be combined with bitwise OR and
		/// tested with AND; CHAR | INTEGER, for example, is 0x00000009.
		/// </summary>
		public enum SQL_CVT: int {
			CHAR				= (0x00000001),
			NUMERIC				= (0x00000002),
			DECIMAL				= (0x00000004),
			INTEGER				= (0x00000008),
			SMALLINT			= (0x00000010),
			FLOAT				= (0x00000020),
			REAL				= (0x00000040),
			DOUBLE				= (0x00000080),
			VARCHAR				= (0x00000100),
			LONGVARCHAR			= (0x00000200),
			BINARY				= (0x00000400),
			VARBINARY			= (0x00000800),
			BIT					= (0x00001000),
			TINYINT				= (0x00002000),
			BIGINT				= (0x00004000),
			DATE				= (0x00008000),
			TIME				= (0x00010000),
			TIMESTAMP			= (0x00020000),
			LONGVARBINARY		= (0x00040000),
			INTERVAL_YEAR_MONTH	= (0x00080000),
			INTERVAL_DAY_TIME	= (0x00100000),
			WCHAR				= (0x00200000),
			WLONGVARCHAR		= (0x00400000),
			WVARCHAR			= (0x00800000),
			GUID				= (0x01000000)
		}

		public enum SQL_INDEX: int {
			UNIQUE				= (0),
			ALL					= (1)
		}

		public enum SQL_STATISTICS: int {
			CATALOGNAME			= (1),
			SCHEMANAME			= (2),
			TABLENAME			= (3),
			NONUNIQUE			= (4),
			INDEXQUALIFIER		= (5),
			INDEXNAME			= (6),
			TYPE				= (7),
			ORDINAL_POSITION	= (8),
			COLUMN_NAME			= (9),
			ASC_OR_DESC			= (10),
			CARDINALITY			= (11),
			PAGES				= (12),
			FILTER_CONDITION	= (13)
		}

		public enum SQL_PRIMARYKEYS: int {
			CATALOGNAME			= (1),
			SCHEMANAME			= (2),
			TABLENAME			= (3),
			COLUMNNAME			= (4),
			KEY_SEQ				= (5),
			PKNAME				= (6)
		}

		public enum SQL_STATISTICS_RESERVED: int {
			QUICK				= (0),
			ENSURE				= (1)
		}

		public enum SQL_SPECIALCOLUMNSET: int {
			SCOPE				= (1),
			COLUMN_NAME			= (2),
			DATA_TYPE			= (3),
			TYPE_NAME			= (4),
			COLUMN_SIZE			= (5),
			BUFFER_LENGTH		= (6),
			DECIMAL_DIGITS		= (7),
			PSEUDO_COLUMN		= (8)
		}

		public const int PROCEDURE_SCHEMA			=  2;
		public const int COLUMN_NAME				=  4;
		public const int COLUMN_TYPE				=  5;
		public const int DATA_TYPE					=  6;
		public const int COLUMN_SIZE				=  8;
		public const int DECIMAL_DIGITS				= 10;
		public const int NUM_PREC_RADIX				= 11;
		public const int NULLABLE					= 12;
		public const int ORDINAL_POSITION			= 18;

		public enum SQL_INFO: int {
			DATA_SOURCE_NAME	= (  2),
			DRIVER_NAME			= (  6),
			DRIVER_VER			= (  7),
			ODBC_VER			= ( 10),
			SERVER_NAME			= ( 13),
			DATABASE_NAME		= ( 16),
			DBMS_VER			= ( 18),
			DBMS_NAME			= ( 17),
			DRIVER_ODBC_VER		= ( 77),
		}

		public enum SQL_IS: int {
			POINTER	=-4,
			INTEGER	=-6,
			UINTEGER=-5,
			SMALLINT=-8
		}

		public const int SQL_DESCRIBE_NONE		= 0;
		public const int SQL_DESCRIBE_LIGHT		= 1;
		public const int SQL_DESCRIBE_REGULAR	= 2;
		public const int SQL_DESCRIBE_EXTENDED	= 3;

		public const int SQLO_OK				= 0;
		public const int SQLO_CHAR_IN_DNG		= -2029059894;
		public const int SQLO_DBCSTRUNC			= -2029059904;
		public const int SQLO_BUFFSMALL			= -2029059908;

		/// <summary>
		/// Generic descriptor fields sit at 1001 and above. The second group reuses small numbers
		/// that also appear in SQL_COLUMN: COLUMN_NAME 1 equals SQL_COLUMN.NAME, and TYPE_NAME 14
		/// equals SQL_COLUMN.TYPE_NAME.
		/// </summary>
		public enum SQL_DESC: int {
			//Generic Desc
			COUNT				= (1001),
			TYPE				= (1002),
			LENGTH				= (1003),
			OCTET_LENGTH_PTR	= (1004),
			PRECISION			= (1005),
			SCALE				= (1006),
			DATETIME_INTERVAL_CODE = (1007),
			NULLABLE			= (1008),
			INDICATOR_PTR		= (1009),
			DATA_PTR			= (1010),
			NAME				= (1011),
			UNNAMED				= (1012),
			OCTET_LENGTH		= (1013),
			ALLOC_TYPE			= (1099),

			//Irdo Desc
			CONCISE_TYPE		= (2),
			UNSIGNED			= (8),
			TYPE_NAME			= (14),
			UPDATABLE			= (10),
			AUTO_UNIQUE_VALUE	= (11),
			COLUMN_NAME			= (1),
			COLUMN_TABLE_NAME	= (15),
			COLUMN_OWNER_NAME	= (16),
			COLUMN_CATALOG_NAME	= (17),
			BASE_COLUMN_NAME	= (22),
			BASE_TABLE_NAME		= (23)
		}

		/// <summary>
		/// Mixes one field identifier, CLIENT_SYSPLEX (2524), with record numbers 1 to 6.
		/// GetDiagField takes both its record number and its field identifier as this type.
		/// </summary>
		public enum SQL_DIAG: int {
			CLIENT_SYSPLEX					= (2524),
			CLIENT_SYSPLEX_WLB_SETTINGS		= (1),
			CLIENT_SYSPLEX_ACR_SETTINGS		= (2),
			CLIENT_SYSPLEX_SERVER_LIST		= (3),
			CLIENT_SYSPLEX_TRANSPORT_POOL	= (4),
			CLIENT_SYSPLEX_TRANSPORT		= (5),
			CLIENT_SYSPLEX_ACR				= (6)
		}

		public const int SQL_CD_TRUE = 1;
		public const int SQL_CD_FALSE = 0;

		public const int SQL_CP_OFF = 0;
		public const int SQL_CP_ONE_PER_DRIVER = 1;
		public const int SQL_CP_ONE_PER_HENV = 2;

		/* CLI timeout value constants */
		public const int CLI_TIMEOUT_CONNECT_DEFAULT = 0;
		/// <summary>
		/// 32767 is Int16.MaxValue.
		/// </summary>
		public const int CLI_TIMEOUT_CONNECT_MAX = 32767;

		public const int SQL_LENGTH_UNLIMITED = Int32.MaxValue;

		/* define maxLenConnectionString */
		public const int MAX_CONNECTION_STRING_LENGTH = 1024;

		/// <summary>
		/// Default byte size of the buffer GetDiagField allocates.
		/// </summary>
		public const int SQLE_MAX_ARM_CRL_SIZE = 255;

		public enum SQL_DRIVER: int {
			NOPROMPT				= 0,
			COMPLETE				= 1,
			PROMPT					= 2,
			COMPLETE_REQUIRED		= 3
		}

		public enum SQL_HC: int {
			OFF						= 0,
			ON						= 1
		}

		/// <summary>
		/// SQJ_DSSLRSZ and DRDA_QRYROWSET_MAX share the value 32767, which is Int16.MaxValue.
		/// </summary>
		public enum SQL_MAX: int {
			NUMERIC_LEN				=16,
			CURSORNAME_LEN			=128,

			SQJ_DSSLRSZ				=32767,
			DRDA_QRYROWSET_MAX = 32767
		}

		/// <summary>
		/// Each level is its own power of two, one bit per level.
		/// </summary>
		public enum SQL_ISOLATION: int {
			READ_UNCOMMITTED		=1,
			READ_COMMITTED			=2,
			REPEATABLE_READ			=4,
			SERIALIZABLE			=8,
			TIMESTAMP				=16
		}

		public enum SQL_TXN: int {
			COMMIT					=0,
			ROLLBACK				=1
		}

		/// <summary>
		/// Spells out the five listed codes. Any other value falls to Enum.ToString, which gives
		/// the member name for a defined value (NO_DATA yields NO_DATA) and the decimal number for
		/// an undefined one (7 yields 7).
		/// </summary>
		public static string ConvertRetcodeToString(Ifx32.RETCODE retcode) {
			switch (retcode) {
				case Ifx32.RETCODE.SUCCESS:			return "SUCCESS";
				case Ifx32.RETCODE.SUCCESS_WITH_INFO:return "SUCCESS_WITH_INFO";
				case Ifx32.RETCODE.ERROR:			return "ERROR";
				case Ifx32.RETCODE.INVALID_HANDLE:	return "INVALID_HANDLE";
				case Ifx32.RETCODE.ENLIST_INUSE:	return "ENLIST_INUSE";
			}
			return retcode.ToString();
		}

		/// <summary>
		/// Starts a fresh IfxErrorCollection and fills it through the four-argument overload, so
		/// that overload's null return for SUCCESS and its exception for INVALID_HANDLE pass
		/// straight through.
		/// </summary>
		public static IfxErrorCollection GetDiagErrors(nint hHandle, SQL_HANDLE hType, RETCODE retcode) {
			IfxTrace.FncEntry(functionId.Ifx32GetDiagErrors);

			IfxErrorCollection errors = GetDiagErrors(hHandle, hType, retcode, new IfxErrorCollection());

			IfxTrace.FncRetcode(functionId.Ifx32GetDiagErrors);
			return errors;
		}

		/// <summary>
		/// Appends to the collection passed in, so a caller can gather records from several handles
		/// into one. For SUCCESS it returns null instead of that collection, and for INVALID_HANDLE
		/// it throws without reading any record. Any other code, including ERROR and NO_DATA, leads
		/// to the record loop.
		/// </summary>
		public static IfxErrorCollection GetDiagErrors(nint hHandle, SQL_HANDLE hType, RETCODE retcode, IfxErrorCollection errors) {
			IfxTrace.FncEntry(functionId.Ifx32GetDiagErrors2);

			switch(retcode) {
				case RETCODE.SUCCESS:
					IfxTrace.FncRetcode(functionId.Ifx32GetDiagErrors2);
					return null;
				case RETCODE.INVALID_HANDLE:
					throw ODC.InvalidHandle();
			}
			int NativeError=0;
			int errorInfo=0;
			Int16 TextLength = 0;
			Int16 d = 0;
			CNativeBuffer buffer = null;
			CNativeBuffer sqlstate =null;
			try {
				// Twelve bytes hold a five-character SQLSTATE plus its terminator as two-byte
				// characters. The message buffer's limit is passed as half its Length, 512 for the
				// 1024 allocation, because the text comes back as WCHAR.
				sqlstate = new CNativeBuffer(12);
				buffer = new CNativeBuffer(1024);
				bool moreData = true;
				// Record numbers start at 1, since d is incremented before use, and rise by one
				// per pass. The first result other than SUCCESS or SUCCESS_WITH_INFO, such as
				// NO_DATA after the last record or ERROR, ends the loop without adding an entry,
				// so a handle with no records yields an empty collection.
				for (;moreData;) {
					Int16 recNum=++d;
					retcode = (RETCODE)UnsafeNativeMethods.Ifx32.SQLGetDiagRecADONET((Int16)hType, hHandle, recNum, sqlstate.Ptr, out NativeError, buffer.Ptr, (Int16)(buffer.Length/2), out TextLength, out errorInfo);
					IfxTrace.FncData(functionId.Ifx32GetDiagErrors2, 10, retcode);
					moreData = retcode == RETCODE.SUCCESS || retcode == RETCODE.SUCCESS_WITH_INFO;
					if (moreData) {
						// Both strings are read as null-terminated (SQL_NTS) wide text; the native
						// error number and errorInfo go into the IfxError as returned.
						errors.Add(new IfxError((string) buffer.MarshalToManaged(SQL_C.WCHAR, SQL_NTS), (string) sqlstate.MarshalToManaged(SQL_C.WCHAR, SQL_NTS), NativeError, errorInfo));
					}
				}
			}
			finally {
				// Runs even when the native call or Add throws; the null checks cover a
				// constructor that failed before its buffer was assigned.
				if (null != sqlstate) {
					sqlstate.Dispose();
				}
				if (null != buffer) {
					buffer.Dispose();
				}
			}
			IfxTrace.FncRetcode(functionId.Ifx32GetDiagErrors2);
			return errors;
		}

		/// <summary>
		/// Length value that marks a string as null-terminated, as used by the marshaling calls in
		/// GetDiagErrors.
		/// </summary>
		public const int SQL_NTS = -3;

		/// <summary>
		/// Reads one diagnostic field of a handle into a CNativeBuffer. It returns the field as a
		/// string only for CLIENT_SYSPLEX; for any other identifier the result is null.
		/// </summary>
		internal static object GetDiagField(IfxConnection conn, SQL_HANDLE hType, nint hHandle, SQL_DIAG iRecNumber, SQL_DIAG fDiagIdentifier)
		{
			IfxTrace.FncEntry(functionId.Ifx32GetDiagField);
			int maxLength = SQLE_MAX_ARM_CRL_SIZE;
			int stringLength=0;
			Object fieldValue=null;

			// Use larger buffer if getting max server list or transport pool values.
			if ((SQL_DIAG.CLIENT_SYSPLEX == fDiagIdentifier) && ((SQL_DIAG.CLIENT_SYSPLEX_SERVER_LIST == iRecNumber) || (SQL_DIAG.CLIENT_SYSPLEX_TRANSPORT_POOL == iRecNumber)))
			{
				maxLength = 4000;
			}

			CNativeBuffer buffer = new CNativeBuffer(maxLength);
			RETCODE rc = (RETCODE)UnsafeNativeMethods.Ifx32.SQLGetDiagFieldW((short) hType, hHandle, (short) iRecNumber, (short) fDiagIdentifier, buffer.Ptr, buffer.Length, out stringLength);
			IfxTrace.FncData(functionId.Ifx32GetDiagField, 10, rc);
			IfxTrace.FncData(functionId.Ifx32GetDiagField, 20, (int)iRecNumber, (int)fDiagIdentifier);
			IfxTrace.FncData(functionId.Ifx32GetDiagField, 40, buffer.Ptr);

			// A TOLERATED_ERROR result skips HandleError and still goes on to read the buffer.
			if ((RETCODE.SUCCESS != rc) && (RETCODE.SUCCESS_WITH_INFO != rc) && (RETCODE.TOLERATED_ERROR != rc)) {
				conn.HandleError(hHandle, hType, rc);
			}

			switch (fDiagIdentifier)
			{ 
				// The byte count is capped at Length - 2 so the read stays inside the buffer and
				// short of its last two-byte slot. For example, stringLength 6000 with a 4000-byte
				// buffer gives min(6000, 3998) = 3998 bytes, or 1999 characters, while
				// stringLength 40 gives 20 characters.
				case SQL_DIAG.CLIENT_SYSPLEX:
					// stringLength is the size in bytes. We are dealing with utf-16 strings; so divide by two.
					fieldValue = System.Runtime.InteropServices.Marshal.PtrToStringUni(buffer.Ptr, Math.Min(stringLength, buffer.Length - 2)/2);
					IfxTrace.FncData(functionId.Ifx32GetDiagField, 30, (string)fieldValue);
					break;
			}
			IfxTrace.FncRetcode(functionId.Ifx32GetDiagField);
			return fieldValue;
		} // GetDiagField
	}
}
