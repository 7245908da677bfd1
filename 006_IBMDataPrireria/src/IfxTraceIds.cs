/*
 * Holds the numeric ids that traced code passes to IfxTrace: packed 0x1AA2xxxx function ids, plain
 * decimal function and probe numbers, data type codes and one flag bit, grouped by the caller that
 * uses them. Nearly all members are constants or enum values, so changing a value changes what
 * every compiled caller writes to the trace. The IfxTrace adapters PDEntry and PDExit take the
 * metadata factory's loose argument list, count its type/size/value triples and pass them to the
 * fixed forms PDEntry1 to PDEntry4 and PDExit1 to PDExit3. TraceID.TraceStr turns a function id
 * into a console label.
 */
using System;

namespace IBM.Data.Prireria
{
    // Trace ids and trace data type codes of the Prireria provider, written from their callers.
    // Function ids are packed as the native trace expects (0x1AA2xxxx, as the ids written inline
    // in the other files); data type codes are those the native trace reads (the PD_TYPE values:
    // 1 pointer, 3 unsigned, 4 hex dump, 6 string, 13 signed, 34 bool); probe ids are the numbers
    // their names carry where they carry one.

    internal static class IfxTraceEvent
    {
        /// <summary>
        /// The updatable record's ids run without a gap from 0x1AA20700 to 0x1AA2075A, one per
        /// traced member; IFX_TRACE.CTOR starts at 0x1AA20780, so new members here fit from
        /// 0x1AA2075B up to 0x1AA2077F without reusing an id.
        /// </summary>
        internal const uint IfxUpdatableRecord_Constructor = 0x1AA20700;
        internal const uint IfxUpdatableRecord_Dispose = 0x1AA20701;
        internal const uint IfxUpdatableRecord_get_FieldCount = 0x1AA20702;
        internal const uint IfxUpdatableRecord_IDataRecord_GetData = 0x1AA20703;
        internal const uint IfxUpdatableRecord_idx_get = 0x1AA20704;
        internal const uint IfxUpdatableRecord_idx_get1 = 0x1AA20705;
        internal const uint IfxUpdatableRecord_IDataRecord_GetDataTypeName = 0x1AA20706;
        internal const uint IfxUpdatableRecord_IDataRecord_GetFieldType = 0x1AA20707;
        internal const uint IfxUpdatableRecord_IDataRecord_GetName = 0x1AA20708;
        internal const uint IfxUpdatableRecord_IDataRecord_GetOrdinal = 0x1AA20709;
        internal const uint IfxUpdatableRecord_IDataRecord_GetValue = 0x1AA2070A;
        internal const uint IfxUpdatableRecord_IDataRecord_GetValues = 0x1AA2070B;
        internal const uint IfxUpdatableRecord_GetIfxValue = 0x1AA2070C;
        internal const uint IfxUpdatableRecord_GetIfxValues = 0x1AA2070D;
        internal const uint IfxUpdatableRecord_IsDBNull = 0x1AA2070E;
        internal const uint IfxUpdatableRecord_SetNull = 0x1AA2070F;
        internal const uint IfxUpdatableRecord_IsSetAsDefault = 0x1AA20710;
        internal const uint IfxUpdatableRecord_IDataRecord_GetByte = 0x1AA20711;
        internal const uint IfxUpdatableRecord_IDataRecord_GetChar = 0x1AA20712;
        internal const uint IfxUpdatableRecord_IDataRecord_GetInt16 = 0x1AA20713;
        internal const uint IfxUpdatableRecord_IDataRecord_GetInt32 = 0x1AA20714;
        internal const uint IfxUpdatableRecord_IDataRecord_GetInt64 = 0x1AA20715;
        internal const uint IfxUpdatableRecord_IDataRecord_GetBoolean = 0x1AA20716;
        internal const uint IfxUpdatableRecord_IDataRecord_GetFloat = 0x1AA20717;
        internal const uint IfxUpdatableRecord_IDataRecord_GetDate = 0x1AA20718;
        internal const uint IfxUpdatableRecord_IDataRecord_GetDateTime = 0x1AA20719;
        internal const uint IfxUpdatableRecord_IDataRecord_GetDecimal = 0x1AA2071A;
        internal const uint IfxUpdatableRecord_GetIfxDecimal = 0x1AA2071B;
        internal const uint IfxUpdatableRecord_GetIfxDecimalFloat = 0x1AA2071C;
        internal const uint IfxUpdatableRecord_IDataRecord_GetDouble = 0x1AA2071D;
        internal const uint IfxUpdatableRecord_IDataRecord_GetGuid = 0x1AA2071E;
        internal const uint IfxUpdatableRecord_IDataRecord_GetString = 0x1AA2071F;
        internal const uint IfxUpdatableRecord_GetIfxString = 0x1AA20720;
        internal const uint IfxUpdatableRecord_IDataRecord_GetTime = 0x1AA20721;
        internal const uint IfxUpdatableRecord_IDataRecord_GetTimeSpan = 0x1AA20722;
        internal const uint IfxUpdatableRecord_GetBytes = 0x1AA20723;
        internal const uint IfxUpdatableRecord_GetIfxBinary = 0x1AA20724;
        internal const uint IfxUpdatableRecord_GetIfxRowId = 0x1AA20725;
        internal const uint IfxUpdatableRecord_GetChars = 0x1AA20726;
        internal const uint IfxUpdatableRecord_GetIfxXml = 0x1AA20727;
        internal const uint IfxUpdatableRecord_GetIfxDate = 0x1AA20728;
        internal const uint IfxUpdatableRecord_GetIfxDouble = 0x1AA20729;
        internal const uint IfxUpdatableRecord_GetIfxInt16 = 0x1AA2072A;
        internal const uint IfxUpdatableRecord_GetIfxInt32 = 0x1AA2072B;
        internal const uint IfxUpdatableRecord_GetIfxInt64 = 0x1AA2072C;
        internal const uint IfxUpdatableRecord_GetIfxReal = 0x1AA2072D;
        internal const uint IfxUpdatableRecord_GetIfxReal370 = 0x1AA2072E;
        internal const uint IfxUpdatableRecord_GetIfxTime = 0x1AA2072F;
        internal const uint IfxUpdatableRecord_GetIfxDateTime = 0x1AA20730;
        internal const uint IfxUpdatableRecord_GetIfxClob = 0x1AA20731;
        internal const uint IfxUpdatableRecord_GetIfxBlob = 0x1AA20732;
        internal const uint IfxUpdatableRecord_GetXmlReader = 0x1AA20733;
        internal const uint IfxUpdatableRecord_GetXmlSaxReader = 0x1AA20734;
        internal const uint IfxUpdatableRecord_GetXmlSchemaSet = 0x1AA20735;
        internal const uint IfxUpdatableRecord_GetXmlSchemaSet1 = 0x1AA20736;
        internal const uint IfxUpdatableRecord_GetXmlSchemaSet2 = 0x1AA20737;
        internal const uint IfxUpdatableRecord_GetIfxXsrObjectId = 0x1AA20738;
        /// <summary>
        /// Setter ids start at 0x39, right after the last getter id 0x38, so getters and setters
        /// share one run of values.
        /// </summary>
        internal const uint IfxUpdatableRecord_SetValue = 0x1AA20739;
        internal const uint IfxUpdatableRecord_SetValues = 0x1AA2073A;
        internal const uint IfxUpdatableRecord_SetDefault = 0x1AA2073B;
        internal const uint IfxUpdatableRecord_SetByte = 0x1AA2073C;
        internal const uint IfxUpdatableRecord_SetChar = 0x1AA2073D;
        internal const uint IfxUpdatableRecord_SetInt16 = 0x1AA2073E;
        internal const uint IfxUpdatableRecord_SetInt32 = 0x1AA2073F;
        internal const uint IfxUpdatableRecord_SetInt64 = 0x1AA20740;
        internal const uint IfxUpdatableRecord_SetBoolean = 0x1AA20741;
        internal const uint IfxUpdatableRecord_SetFloat = 0x1AA20742;
        internal const uint IfxUpdatableRecord_SetDate = 0x1AA20743;
        internal const uint IfxUpdatableRecord_SetDateTime = 0x1AA20744;
        internal const uint IfxUpdatableRecord_SetDecimal = 0x1AA20745;
        internal const uint IfxUpdatableRecord_SetDouble = 0x1AA20746;
        internal const uint IfxUpdatableRecord_SetGuid = 0x1AA20747;
        internal const uint IfxUpdatableRecord_SetString = 0x1AA20748;
        internal const uint IfxUpdatableRecord_SetIfxString = 0x1AA20749;
        internal const uint IfxUpdatableRecord_SetTime = 0x1AA2074A;
        internal const uint IfxUpdatableRecord_SetTimeSpan = 0x1AA2074B;
        internal const uint IfxUpdatableRecord_SetBytes = 0x1AA2074C;
        internal const uint IfxUpdatableRecord_SetIfxBinary = 0x1AA2074D;
        internal const uint IfxUpdatableRecord_SetChars = 0x1AA2074E;
        internal const uint IfxUpdatableRecord_SetIfxDate = 0x1AA2074F;
        internal const uint IfxUpdatableRecord_SetIfxDecimal = 0x1AA20750;
        internal const uint IfxUpdatableRecord_SetIfxDecimalFloat = 0x1AA20751;
        internal const uint IfxUpdatableRecord_SetIfxXml = 0x1AA20752;
        internal const uint IfxUpdatableRecord_SetIfxDouble = 0x1AA20753;
        internal const uint IfxUpdatableRecord_SetIfxInt16 = 0x1AA20754;
        internal const uint IfxUpdatableRecord_SetIfxInt32 = 0x1AA20755;
        internal const uint IfxUpdatableRecord_SetIfxInt64 = 0x1AA20756;
        internal const uint IfxUpdatableRecord_SetIfxReal = 0x1AA20757;
        internal const uint IfxUpdatableRecord_SetIfxReal370 = 0x1AA20758;
        internal const uint IfxUpdatableRecord_SetIfxTime = 0x1AA20759;
        internal const uint IfxUpdatableRecord_SetIfxDateTime = 0x1AA2075A;
    }

    internal static class IFX_TRACE
    {
        /// <summary>
        /// Metadata factory ids take 0x80 to 0xA9 of the 0x1AA207xx block; the bulk copy ids built
        /// from Trace_PD take 0xC0 to 0xD7, leaving 0xAA to 0xBF free between them.
        /// </summary>
        internal const uint CTOR = 0x1AA20780;
        internal const uint GET_SCHEMAPROCOPTIONS = 0x1AA20781;
        internal const uint GET_SCHEMA = 0x1AA20782;
        internal const uint GET_METADATACOLLECTIONS = 0x1AA20783;
        internal const uint GET_DATASOURCEINFO = 0x1AA20784;
        internal const uint GET_RESERVEDWORDS = 0x1AA20785;
        internal const uint GET_RESTRICTIONS = 0x1AA20786;
        internal const uint ADD_RESROW = 0x1AA20787;
        internal const uint GET_TABLES = 0x1AA20788;
        internal const uint GET_TABLES_UCI = 0x1AA20789;
        internal const uint GET_COLUMNS = 0x1AA2078A;
        internal const uint GET_COLUMNS_UCI = 0x1AA2078B;
        internal const uint GET_SCHEMAS = 0x1AA2078C;
        internal const uint GET_SCHEMAS_UCI = 0x1AA2078D;
        internal const uint GET_CATALOGS = 0x1AA2078E;
        internal const uint GET_COLUMNPRIVS = 0x1AA2078F;
        internal const uint GET_COLUMNPRIVS_UCI = 0x1AA20790;
        internal const uint GET_TABLEPRIVS = 0x1AA20791;
        internal const uint GET_TABLEPRIVS_UCI = 0x1AA20792;
        internal const uint GET_PRIMARYKEYS = 0x1AA20793;
        internal const uint GET_PRIMARYKEYS_UCI = 0x1AA20794;
        internal const uint GET_FOREIGNKEYS = 0x1AA20795;
        internal const uint GET_FOREIGNKEYS_UCI = 0x1AA20796;
        internal const uint GET_INDEXES = 0x1AA20797;
        internal const uint GET_INDEXES_UCI = 0x1AA20798;
        internal const uint GET_DATATYPES = 0x1AA20799;
        internal const uint GET_DATATYPES_UCI = 0x1AA2079A;
        internal const uint GET_PROCEDURES = 0x1AA2079B;
        internal const uint GET_PROCEDURES_UCI = 0x1AA2079C;
        internal const uint GET_PROCPARMS = 0x1AA2079D;
        internal const uint GET_PROCPARMS_UCI = 0x1AA2079E;
        internal const uint GET_DATATABLE_FOR_CMD = 0x1AA2079F;
        internal const uint GET_DATATABLE_FOR_PROCCOLS = 0x1AA207A0;
        internal const uint FILL_DATATABLE_FROM_DATAREADER_FOR_PROCCOLS = 0x1AA207A1;
        internal const uint FILL_DATATABLE_FROM_DATAREADER = 0x1AA207A2;
        internal const uint SETUP_CMD = 0x1AA207A3;
        internal const uint HANDLE_2MANY_RESTRICTS = 0x1AA207A4;
        internal const uint HANDLE_CATALOGRESTRICT = 0x1AA207A5;
        internal const uint HANDLE_SCHEMARESTRICT = 0x1AA207A6;
        internal const uint HANDLE_DEFAULTVALUE = 0x1AA207A7;
        internal const uint VAL_RESTRICTS = 0x1AA207A8;
        internal const uint FIXUP_RESTRREFVALUE = 0x1AA207A9;
    }

    /// <summary>
    /// Only the top bit of the 64-bit code path is used (1UL &lt;&lt; 63), so OR-ing it into a
    /// pdCodePath leaves the lower 63 bits for other path bits; read as a long, a value with this
    /// bit set is negative.
    /// </summary>
    internal static class IFX_TRACE_FLAGS
    {
        // Code-path bit that marks a trace flow entered from another traced function.
        internal const ulong FLOW_SECONDARY = 0x8000000000000000UL;
    }

    internal static class IFX_TRACE_DATATYPES
    {
        /// <summary>
        /// IFXSTRING, IFXJAVA_OBJECT_ARRAY and IFXOBJECT_STRING all carry 6, and IFXINT and
        /// SIGNED32 both carry 13, so a written code does not tell which name a caller used; the
        /// same numbers recur in IfxTraceDataType, PDPROBES.SNIA and BaseCmd.CollectionT.
        /// </summary>
        internal const uint IFXSTRING = 6;
        internal const uint IFXJAVA_OBJECT_ARRAY = 6;
        internal const uint IFXOBJECT_STRING = 6;
        internal const uint IFXINT = 13;
        internal const uint SIGNED32 = 13;
    }

    /// <summary>
    /// Declared int, unlike the uint function ids above; 0x1AA20000 is below int.MaxValue, so the
    /// OR with a point id keeps a positive value.
    /// </summary>
    internal static class Trace_PD
    {
        // OR-ed with an IfxTrace.IfxBulkCopyPointId to give the function id.
        internal const int Trace_IfxBulkCopy = 0x1AA20000;
    }

    /// <summary>
    /// Ret, Object and Value are all 0, as T_UNKNOW is 0; only Bool differs, at 34. These are int
    /// constants, while PDEntry and PDExit unbox a type slot only as uint, so they must be cast to
    /// uint before they are boxed into a triple.
    /// </summary>
    internal static class TRC_TYPE
    {
        internal const int Ret = 0;
        internal const int Object = (int)BaseCmd.CollectionT.T_UNKNOW;
        internal const int Value = (int)BaseCmd.CollectionT.T_UNKNOW;
        internal const int Bool = (int)BaseCmd.CollectionT.T_BOOL;
    }

    internal static class BaseCmd
    {
        // T_UNKNOW lets IfxTrace.PDFixUp pick the code from the value.
        internal enum CollectionT : uint
        {
            T_UNKNOW = 0,
            T_STRING = 4,
            /// <summary>
            /// T_INT32 and T_INT16 share 13, and T_STRING and T_FLOAT share 4, so ToString of such
            /// a value can give either name, and a switch on CollectionT cannot list both names of
            /// a pair as separate cases.
            /// </summary>
            T_INT32 = 13,
            T_INT16 = 13,
            T_BOOL = 34,
            T_FLOAT = 4
        }
    }

    internal static class PDPROBES
    {
        internal static class SNIA
        {
            /// <summary>
            /// Each PROBE_ constant holds the number in its name; the DATA_TYPE_ members hold the
            /// same codes as IFX_TRACE_DATATYPES for char and 32-bit values.
            /// </summary>
            internal const uint PROBE_446824563 = 446824563;
            internal const uint DATA_PROBE_50 = 50;
            internal const uint DATA_TYPE_Char = 6;
            internal const uint DATA_TYPE_Int32 = 13;
            internal const uint DATA_PROBE_150 = 150;
            internal const uint PROBE_446824564 = 446824564;
            internal const uint PROBE_446825107 = 446825107;
            internal const uint DATA_PROBE_100 = 100;
            internal const uint PROBE_446825111 = 446825111;
            internal const uint PROBE_446825110 = 446825110;
            internal const uint PROBE_446825112 = 446825112;
            internal const uint PROBE_446825113 = 446825113;
            internal const uint PROBE_446890644 = 446890644;
            internal const uint PROBE_446890645 = 446890645;
        }
    }

    /// <summary>
    /// Plain decimal ids, not packed ones; the connection pool groups sit in tens: 1800 to 1807
    /// here, 1810 to 1812 in IDX_PARAMS, 1820 to 1822 in Ifx_Function, 1830 to 1834 in FuncTrace,
    /// 1840 to 1842 in functionId, then the reader at 1850 and the U2 wrappers from 1900.
    /// </summary>
    internal enum TRACEID
    {
        CONNPOOL_ENCSTRPWD = 1800,
        CONNPOOL_DECSTRPWD = 1801,
        CONNPOOL_DECSTR = 1802,
        IFXCONNPOOL_CHECKCLOSE = 1803,
        IFXCONNPOOL_PURGEPOOL = 1804,
        IFXCONNPOOL_VALIDATELINKLIST = 1805,
        IFXCONNPOOL_ISHDBCINANYPOOL = 1806,
        IFXCONNPOOL_HANDLEUNKNOWNERRORS = 1807,
    }

    internal static class IDX_PARAMS
    {
        internal enum FUNCID
        {
            CONNPOOL_OPEN = 1810,
            CONNPOOL_CLOSE = 1811,
            CONNPOOL_REALCLOSE = 1812,
        }
    }

    internal static class TRC_PARAMS
    {
        /// <summary>
        /// Probe numbers inside one function step by ten (10 to 110 here), so a new probe between
        /// two existing ones can take a free value such as 15 without renumbering the others.
        /// </summary>
        internal enum CONNPOOL_OPEN
        {
            USERID_FROM_OS = 10,
            USERID_EQUALS = 20,
            COMPARE_CONSTR = 30,
            COMPARE_CONSTR_XA = 40,
            CONSTR = 50,
            POOLCONNS_FREECONNS = 60,
            LOOKING_FOR_PHYS_CONN = 70,
            CALL_ENLISTINDTC = 80,
            MAXSIZE_EXCEEDED = 90,
            XID = 100,
            RETCODE_ENLISTINDTC = 110,
        }

        internal enum CONNPOOL_CLOSE
        {
            HDBC = 10,
            BOOLROLLBACKONDISCONNECT = 20,
            BEFORE_RESORTING_THE_POOL = 30,
            AFTER_RESORTING_THE_POOL = 40,
        }
    }

    internal static class Ifx_Function
    {
        internal const int IFX_F_GETIFXCONNPOOL = 1820;
        internal const int IFX_F_FREEIFXCONNPOOL = 1821;
        internal const int IFX_F_CHECKINTRANSACTION = 1822;
    }

    internal static class Ifx_TraceData
    {
        /// <summary>
        /// The same step-of-ten scheme, 10 to 150, as int constants rather than an enum, so they
        /// need no cast where an int is expected.
        /// </summary>
        internal const int ENHANCED_DEBUGGING_OPENING = 10;
        internal const int ENHANCED_DEBUGGING_NOT_SET = 20;
        internal const int BEFORE_INITIALIZE_ADONET = 30;
        internal const int AFTER_INITIALIZE_ADONET = 40;
        internal const int AFTER_INITIALIZE_ADONET_MEMPOOL = 50;
        internal const int LOADED_DRIVER_BUILD_MISMATCH = 60;
        internal const int PERF_COUNTERS_OFF = 70;
        internal const int HENV_AND_REFCOUNT = 80;
        internal const int CLOSING_HENV = 90;
        internal const int FINAL_REFCOUNT = 100;
        internal const int IS_DOT_NET_TXN = 110;
        internal const int SKIP_ENLIST = 120;
        internal const int TRANSACTION_ID = 130;
        internal const int ENLISTED_TXN_IUNKNOWN = 140;
        internal const int ISO_LEVEL_UNAKNOWN = 150;
    }

    internal enum FuncTrace
    {
        IfxConnPool_Ctor = 1830,
        IfxConnPool_Dtor = 1831,
        IfxConnPool_GetFileMappingBaselineSecurityDescriptorSDDL = 1832,
        IfxConnPool_GetEventBaselineSecurityDescriptorSDDL = 1833,
        IfxConnPool_GetAndSetRemoteDebugString = 1834,
    }

    internal static class functionId
    {
        internal const int Ifx32GetDiagErrors = 1840;
        internal const int Ifx32GetDiagErrors2 = 1841;
        internal const int Ifx32GetDiagField = 1842;
    }

    internal enum IfxTraceCat
    {
        PROBE_ONLY = 10,
        PROBE_BAD_CODEBASE = 20,
        PROBE_BAD_SIGNATURE = 30,
        FNCDATA = 40,
        PARMS = 50,
        CHK_CLOSE = 60,
        CHK_CLOSE_CONN = 70,
        CALLERS_BUFFER = 80,
        FREEALLCONN = 90,
        PURGE_POOL = 100,
        PURGE_POOL_CONN = 110,
        INNER_EXCEPTIONS = 120,
    }

    internal enum PROBE
    {
        /// <summary>
        /// Packed like the other 0x1AA2xxxx ids but in the 0x1AA208xx block, above every 0x1AA207xx
        /// id in this file.
        /// </summary>
        IFXCONNPOOL_ISCALLEDTOOLS = 0x1AA20800,
        IFXCONNPOOL_PARSETOOLSOPTIONS = 0x1AA20801,
        IFXCONNPOOL_LOADTOOLSASSEMBLY = 0x1AA20802,
        IFXCONNPOOL_INTERNALTOOLSOPTIONS = 0x1AA20803,
    }

    internal static class TraceID
    {
        // Console-trace label of a function id. No table of function names stands in this
        // provider, so the label is the id itself.
        internal static readonly FunctionLabels TraceStr = new FunctionLabels();

        internal sealed class FunctionLabels
        {
            /// <summary>
            /// Takes a long, so any int or uint id converts to it implicitly; the invariant culture
            /// keeps the digits the same on every machine: 1850 gives "fnc 1850" and -1 gives "fnc
            /// -1".
            /// </summary>
            internal string this[long fnc] => "fnc " + fnc.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    // Function ids of the U2 wrappers (nmpU2Class), one per traced wrapper call.
    internal static class IN
    {
        /// <summary>
        /// Ids 1900 to 1913, one per wrapper call, declared several to a line; each must stay
        /// distinct from the reader's 1850 + n ids.
        /// </summary>
        internal const int NMP_ENVIRON_CREATE_CONNECTION = 1900, NMP_ENVIRON_CLOSE = 1901;
        internal const int NMP_CONNECTION_CREATECOMMAND = 1902, NMP_CONNECTION_CLOSEALLSTMTS = 1903, NMP_CONNECTION_DISCONNECTSERVER = 1904;
        internal const int NMP_COMMAND_PREPARE = 1905, NMP_COMMAND_EXECUTEDIRECT = 1906, NMP_COMMAND_CREATERESULTSET = 1907;
        internal const int NMP_COMMAND_GETPARAMCOLLECTION = 1908, NMP_COMMAND_OUTPUTPARAMSVAL = 1909, NMP_COMMAND_CLOSE = 1910;
        internal const int NMP_RESULT_FETCH = 1911, NMP_TRANSACTION_COMMIT = 1912, NMP_TRANSACTION_ROLLBACK = 1913;
    }

    internal enum SqlRC
    {
        /// <summary>
        /// Only success (0) and -1 are named; IfxTrace.ReturnValues uses the same two numbers.
        /// </summary>
        RC_Success = 0,
        RC_Initialization_failed = -1,
    }

    /// <summary>
    /// READER + n stays below the U2 wrapper ids only while n is under 50, since IN starts at 1900.
    /// </summary>
    internal static class TRACING
    {
        // Function ids of the data reader; READER + n are its other traced functions.
        internal const int READER = 1850;
    }

    /// <summary>
    /// Same values as IFX_TRACE_DATATYPES.IFXSTRING and TRC_TYPE.Bool, held in a uint enum so they
    /// cast straight to the uint type slot of a triple.
    /// </summary>
    internal enum IfxTraceDataType : uint
    {
        BOOL = 34,
        STRING = 6,
    }

    internal enum IfxMessage
    {
        WSE_ODBC_CORRUPT = 10,
        WSE_RCV_ODBC_DATA = 20,
        WSE_LISTVALIDATE = 30,
        /// <summary>
        /// PROBE_500 and PROBE_501 carry their number in the name; OK is listed last but is still
        /// explicitly 0.
        /// </summary>
        PROBE_500 = 500,
        PROBE_501 = 501,
        OK = 0,
    }

    internal enum Probes
    {
        /// <summary>
        /// Each value equals the probe number at the end of its name.
        /// </summary>
        IFXCONPOOL_CHECKCLOSE_PROBE25 = 25,
        IFXCONNPOOL_PURGEPOOL_PROBE23 = 23,
    }

    public partial class IfxTrace
    {
        // Public members of IfxString (1644 to 1649, external API ids).
        internal static class ProbeIDs
        {
            /// <summary>
            /// The low part is the decimal API id in hex, 0x66C being 1644 and 0x671 being 1649,
            /// under 0x1AA30000, a separate block from the 0x1AA2xxxx function ids.
            /// </summary>
            internal const uint IfxString_Constructor = 0x1AA3066C;
            internal const uint IfxString_Get_Value = 0x1AA3066D;
            internal const uint IfxString_Get_IsNull = 0x1AA3066E;
            internal const uint IfxString_Explicit = 0x1AA3066F;
            internal const uint IfxString_Implicit = 0x1AA30670;
            internal const uint IfxString_ToString = 0x1AA30671;
        }

        internal static class TraceType
        {
            /// <summary>
            /// Always holds 6 and False holds 34, the same numbers as the string and bool type
            /// codes.
            /// </summary>
            internal const uint Always = 6;
            internal const uint False = 34;
        }

        internal enum ReturnValues
        {
            /// <summary>
            /// The same two numbers as SqlRC, 0 and -1.
            /// </summary>
            SUCCESS = 0,
            IfxNullValueException = -1
        }

        // The metadata factory's form: function id, an unused slot, return code, code path, then
        // type/size/value triples (none to four).
        static internal void PDEntry(uint fnc, object unused, int rc, ulong pdCodePath, params object[] data)
        {
            // The triple count is data.Length / 3 with integer division, so one or two trailing
            // items are ignored: 7 items give 2 triples from items 0 to 5. Four or more triples
            // all go to PDEntry4, which takes only items 0 to 11. The unused slot, rc and
            // pdCodePath are not passed on, so an entry records only the function id and the data.
            switch (data.Length / 3)
            {
                case 0: PDEntry(fnc); break;
                // Each type slot must hold a boxed uint and each size slot a boxed int; unboxing
                // any other type, even a boxed int in the type slot, throws InvalidCastException.
                case 1: PDEntry1(fnc, (uint)data[0], (int)data[1], data[2]); break;
                case 2: PDEntry2(fnc, (uint)data[0], (int)data[1], data[2], (uint)data[3], (int)data[4], data[5]); break;
                case 3: PDEntry3(fnc, (uint)data[0], (int)data[1], data[2], (uint)data[3], (int)data[4], data[5], (uint)data[6], (int)data[7], data[8]); break;
                default: PDEntry4(fnc, (uint)data[0], (int)data[1], data[2], (uint)data[3], (int)data[4], data[5], (uint)data[6], (int)data[7], data[8], (uint)data[9], (int)data[10], data[11]); break;
            }
        }

        static internal void PDExit(uint fnc, object unused, int rc, ulong pdCodePath, params object[] data)
        {
            // Unlike PDEntry, the exit forwards rc and pdCodePath, and stops at three triples: 12
            // items give 4 by the division, yet the default case still uses only items 0 to 8.
            switch (data.Length / 3)
            {
                case 0: PDExit(fnc, rc, pdCodePath); break;
                case 1: PDExit1(fnc, rc, pdCodePath, (uint)data[0], (int)data[1], data[2]); break;
                case 2: PDExit2(fnc, rc, pdCodePath, (uint)data[0], (int)data[1], data[2], (uint)data[3], (int)data[4], data[5]); break;
                default: PDExit3(fnc, rc, pdCodePath, (uint)data[0], (int)data[1], data[2], (uint)data[3], (int)data[4], data[5], (uint)data[6], (int)data[7], data[8]); break;
            }
        }

        /// <summary>
        /// Worked example: ctor_1I is 0x7C0, and Trace_PD.Trace_IfxBulkCopy | 0x7C0 gives
        /// 0x1AA207C0; all point ids are below 0x10000, so the OR never touches the 0x1AA2 part.
        /// </summary>
        internal enum IfxBulkCopyPointId
        {
            ctor_1I = 0x7C0,
            ctor_2I = 0x7C1,
            ctor_3I = 0x7C2,
            ctor_4I = 0x7C3,
            Dispose = 0x7C4,
            get_DestinationTableName = 0x7C5,
            set_BulkCopyTimeout = 0x7C6,
            set_ColumnMappings = 0x7C7,
            set_NotifyAfter = 0x7C8,
            add_IfxRowsCopied = 0x7C9,
            remove_IfxRowsCopied = 0x7CA,
            get_Errors = 0x7CB,
            OnRowsCopied = 0x7CC,
            WriteToServer_DataRowI = 0x7CD,
            WriteToServer_DataTableI = 0x7CE,
            WriteToServer_DataTableI2 = 0x7CF,
            WriteToServer_DataReaderI = 0x7D0,
            Close = 0x7D1,
            ReadSource_S = 0x7D2,
            Cancel_S = 0x7D3,
            AbortBulkCopy_S = 0x7D4,
            SetAbortTimer_S = 0x7D5,
            BuildInternalColumnMapping = 0x7D6,
            GetParameters = 0x7D7,
        }

        internal enum U2Tracepoint
        {
            /// <summary>
            /// Each tracepoint value equals the number in its name.
            /// </summary>
            IFX_1026 = 1026,
            IFX_1027 = 1027,
        }
    }
}
