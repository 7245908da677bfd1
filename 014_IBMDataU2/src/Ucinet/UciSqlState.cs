/*
 * Maps symbolic error names to pairs made of a five-character SQLSTATE and a second code string
 * that begins with "ODB". UciSqlState is one such pair and cannot be changed once built.
 * UciSqlStateCollection is a sorted dictionary that fills itself from one fixed table when it is
 * constructed. The constructor picks a fill method by database type, and both the Universe and the
 * Unidata method call the same FillSqlState, so either type gets identical entries while any other
 * type leaves the collection empty. Callers look entries up by the symbolic key, such as
 * "SS_NOT_CONNECTED".
 */
using System;
using System.Collections.Generic;

namespace IBM.Data.U2.Ucinet
{
    #region UciSqlState class
    /// <summary>
    /// Holds one table entry. Both fields are assigned only in the constructor and exposed through
    /// getters only, so an entry cannot change after it is added to a collection.
    /// </summary>
    internal sealed class UciSqlState : UniRoot
    {

        /// <summary>
        /// Five-character state code, for example "08003" for the SS_NOT_CONNECTED entry. Several
        /// entries share a state, so this value alone does not identify one entry.
        /// </summary>
        private string m_SqlState;
        public string SqlState
        {
            get { return m_SqlState; }
        }

        /// <summary>
        /// Companion code paired with the state. Within the table below, each entry has its own
        /// value, so this code tells apart entries that share a state.
        /// </summary>
        private string m_ODBCCode;
        public string ODBCCode
        {
            get { return m_ODBCCode; }
        }

        /// <summary>
        /// Stores both strings exactly as given, with no validation; null or empty values are kept
        /// as they are.
        /// </summary>
        public UciSqlState(string pSqlState, string pODBCCode)
        {
            m_SqlState = pSqlState;
            m_ODBCCode = pODBCCode;
        }


    }
    #endregion

    #region UciSqlStateCollection class
    /// <summary>
    /// Because it inherits SortedList, entries are kept and enumerated in key order under the
    /// default string comparer, not in the order FillSqlState adds them. Add throws on a key that
    /// is already present.
    /// </summary>
    internal class UciSqlStateCollection : SortedList<String, UciSqlState>
    {
        #region UciSqlStateCollection

        /// <summary>
        /// Only Universe and Unidata trigger a fill. Any other U2DatabaseType value produces an
        /// empty collection, so every lookup on it finds nothing.
        /// </summary>
        public UciSqlStateCollection(U2DatabaseType pType)
        {

            if (pType == U2DatabaseType.Universe) { FillUniverseSqlState(); }
            else if (pType == U2DatabaseType.Unidata) { FillUnidataSqlState(); }

        }

        /// <summary>
        /// Delegates to the shared table; Universe gets no entries of its own here.
        /// </summary>
        private void FillUniverseSqlState()
        {

            FillSqlState();
           
        }

        /// <summary>
        /// Adds every entry with SortedList.Add, which throws ArgumentException on a duplicate key.
        /// Each key in the table must therefore be distinct, and this method can run only once per
        /// collection; the constructor calls it exactly once through one of the two fill methods.
        /// </summary>
        private void FillSqlState()
        {

            // One variable is reused for every entry. Each Add stores a reference to the object
            // just created, and the next assignment creates a new object, so earlier entries are
            // not overwritten.
            UciSqlState s;
            s = new UciSqlState("00000", "ODB930000");

            #region Add
            Add("SS_SUCCESS", s);

            s = new UciSqlState("01002", "ODB930001");
            Add("SS_DISCONNECT_ERR", s);

            s = new UciSqlState("08002", "ODB930002");
            Add("SS_ALREADY_CONNECTED", s);

            s = new UciSqlState("08003", "ODB930003");
            Add("SS_NOT_CONNECTED", s);

            s = new UciSqlState("S1090", "ODB930004");
            Add("SS_INVALID_LENGTH", s);

            s = new UciSqlState("07006", "ODB930005");
            Add("SS_RESTRICTED_DATA", s);

            s = new UciSqlState("IM002", "ODB930006");
            Add("SS_NO_DSN", s);

            s = new UciSqlState("24000", "ODB930007");
            Add("SS_INVALID_CURSOR", s);

            s = new UciSqlState("22001", "ODB930008");
            Add("SS_STRING_TRUNCATED", s);

            s = new UciSqlState("22003", "ODB930009");
            Add("SS_OUT_OF_RANGE", s);

            s = new UciSqlState("07001", "ODB930010");
            Add("SS_INSUFF_PARAMS", s);

            s = new UciSqlState("S1010", "ODB930011");
            Add("SS_FUNC_SEQ_ERR", s);

            s = new UciSqlState("01004", "ODB930012");
            Add("SS_DATA_TRUNC", s);

            s = new UciSqlState("S1002", "ODB930013");
            Add("SS_INVALID_COLUMN", s);

            s = new UciSqlState("IM001", "ODB930014");
            Add("SS_NOT_SUPPORTED", s);

            s = new UciSqlState("S1012", "ODB930015");
            Add("SS_INVALID_XACT_CODE", s);

            s = new UciSqlState("S1C00", "ODB930016");
            Add("SS_NOT_CAPABLE", s);

            s = new UciSqlState("25000", "ODB930017");
            Add("SS_INVALID_XACT_STATE", s);

            s = new UciSqlState("IM999", "ODB930018");
            Add("SS_BAD_NET", s);

            s = new UciSqlState("IM998", "ODB930019");
            Add("SS_CFGFILE_ERR", s);

            s = new UciSqlState("IM997", "ODB930020");
            Add("SS_ILL_CFG_OPTION", s);

            s = new UciSqlState("08001", "ODB930021");
            Add("SS_MW_CNCT_FAIL", s);

            s = new UciSqlState("IM995", "ODB930022");
            Add("SS_MW_BAD_CNCT_PARAM", s);

            s = new UciSqlState("IM994", "ODB930023");
            Add("SS_SQLINK", s);

            s = new UciSqlState("34000", "ODB930024");
            Add("SS_INVALID_CURSOR_NAME", s);

            s = new UciSqlState("3C000", "ODB930025");
            Add("SS_DUPLICATE_CURSOR", s);

            s = new UciSqlState("S1015", "ODB930026");
            Add("SS_NO_CURSOR_NAME", s);

            s = new UciSqlState("S1000", "ODB930027");
            Add("SS_SERVER", s);

            s = new UciSqlState("S1003", "ODB930028");
            Add("SS_BAD_DATA_TYPE", s);

            s = new UciSqlState("S1009", "ODB930029");
            Add("SS_NULL_PTR", s);

            s = new UciSqlState("S1091", "ODB930030");
            Add("SS_ILLEGAL_DESCRIPTOR", s);

            s = new UciSqlState("S1093", "ODB930031");
            Add("SS_ILLEGAL_PARAMETER", s);

            s = new UciSqlState("S1004", "ODB930032");
            Add("SS_INVALID_SQL_TYPE", s);

            s = new UciSqlState("S1092", "ODB930033");
            Add("SS_ILL_OPT", s);

            // Shares state "22001" with SS_STRING_TRUNCATED but has its own key and companion
            // code, so both entries coexist in the collection.
            s = new UciSqlState("22001", "ODB930034");
            Add("SS_FRACTION_TRUNCATED", s);

            s = new UciSqlState("IM003", "ODB930035");
            Add("SS_UNCONFIG_SOURCE", s);

            // Same state "S1009" as SS_NULL_PTR; the keys differ, so Add accepts both.
            s = new UciSqlState("S1009", "ODB930036");
            Add("SS_ILL_OPT_VAL", s);

            s = new UciSqlState("22005", "ODB930037");
            Add("SS_BAD_DATA", s);

            s = new UciSqlState("08007", "ODB930038");
            Add("SS_XACT_COMM_FAIL", s);

            s = new UciSqlState("IM996", "ODB930039");
            Add("SS_ILLEGAL_VARIABLE", s);

            s = new UciSqlState("IM993", "ODB930040");
            Add("SS_MW_CURSOR_FAIL", s);

            s = new UciSqlState("22008", "ODB930041");
            Add("SS_BAD_DATE", s);

            s = new UciSqlState("IM992", "ODB930042");
            Add("SS_USERS_EXCEEDED", s);

            s = new UciSqlState("IM991", "ODB930043");
            Add("SS_LICENSE_EXPIRED", s);

            s = new UciSqlState("IM990", "ODB930044");
            Add("SS_NOT_AUTHORIZED", s);

            s = new UciSqlState("IM989", "ODB930045");
            Add("SS_BAD_EXP_DATE", s);

            s = new UciSqlState("IM988", "ODB930051");
            Add("SS_ROW_TOO_BIG", s);

            s = new UciSqlState("S1095", "ODB930069");
            Add("SS_FUNC_OUT_OF_RANGE", s);

            s = new UciSqlState("S1096", "ODB930053");
            Add("SS_INFO_OUT_OF_RANGE", s);

            s = new UciSqlState("IM982", "ODB930054");
            Add("SS_UV_SINGLE_ENV", s);

            s = new UciSqlState("IM981", "ODB930055");
            Add("SS_UV_MV_TRUNCATED", s);

            s = new UciSqlState("S1001", "ODB930056");
            Add("SS_MEM_ALLOC_FAIL", s);

            s = new UciSqlState("IM987", "ODB930057");
            Add("SS_BAD_MAPERROR", s);

            s = new UciSqlState("IM986", "ODB930058");
            Add("SS_BAD_SQLTYPE", s);

            s = new UciSqlState("IM985", "ODB930059");
            Add("SS_RPC_ERR", s);

            s = new UciSqlState("IM984", "ODB930060");
            Add("SS_NO_SQLINK", s);

            s = new UciSqlState("IM983", "ODB930061");
            Add("SS_ILLEGAL_NEST", s);

            // State "IM982" also appears under SS_UV_SINGLE_ENV, so a search by state rather than
            // by key would match both entries.
            s = new UciSqlState("IM982", "ODB930063");
            Add("SS_NEED_UID", s);

            s = new UciSqlState("IM980", "ODB930064");
            Add("SS_NEED_PWD", s);

            s = new UciSqlState("IM979", "ODB930067");
            Add("SS_COLUMN_MV", s);

            s = new UciSqlState("IM978", "ODB930068");
            Add("SS_1NF_CONN", s);

            s = new UciSqlState("08S01", "ODB930062");
            Add("SS_COMM_FAIL_DISCON", s);

            s = new UciSqlState("IM977", "ODB930070");
            Add("SS_NO_MV_PARAM", s);

            s = new UciSqlState("IM976", "ODB930071");
            Add("SS_NO_ODBC", s);

            // Reuses the state "S1C00" of SS_NOT_CAPABLE under a new key and its own companion
            // code.
            s = new UciSqlState("S1C00", "ODB930072");
            Add("SS_NOT_CAPABLE2", s);

            s = new UciSqlState("S1090", "ODB930073");
            Add("SS_INVALID_SB_LENGTH", s);

            s = new UciSqlState("IM975", "ODB930074");
            Add("SS_ILLEGAL_OUT_PARAM", s);

            s = new UciSqlState("IM974", "ODB930075");
            Add("SS_WIDE_VARIABLE", s);

            s = new UciSqlState("S1011", "ODB930076");
            Add("SS_INVALID_OP", s);

            s = new UciSqlState("IM960", "ODB930077");
            Add("SS_NLS_OFF", s);

            s = new UciSqlState("IM961", "ODB930078");
            Add("SS_NLS_ITEM_NOTFOUND", s);

            s = new UciSqlState("IM962", "ODB930079");
            Add("SS_NLS_INVALID_CATEGORY_ENTRY", s);

            s = new UciSqlState("IM963", "ODB930080");
            Add("SS_NLS_LOCALE_OFF", s);

            s = new UciSqlState("IM964", "ODB930081");
            Add("SS_NLS_LOCALE_NAME_NOT_LOADED", s);

            s = new UciSqlState("IM965", "ODB930082");
            Add("SS_NLS_LOCALE_CAT_NUM_INVALID", s);

            s = new UciSqlState("IM966", "ODB930083");
            Add("SS_NLS_MV_LOCALE_ARRAY_BAD", s);

            s = new UciSqlState("IM967", "ODB930084");
            Add("SS_NLS_INTERNAL_ERROR", s);

            s = new UciSqlState("IM968", "ODB930187");
            Add("SS_NLS_NO_MAP_GIVEN", s);

            s = new UciSqlState("S1010", "ODB930181");
            Add("SS_NO_COLS_YET", s);

            s = new UciSqlState("IA001", "ODB930086");
            Add("SS_ILL_REG_VAL", s);

            s = new UciSqlState("IA002", "ODB930087");
            Add("SS_FILE_NO_ACCESS", s);

            s = new UciSqlState("IA003", "ODB930088");
            Add("SS_ILL_FETCH_DIR", s);

            // Three keys carry state "IM001": SS_NOT_SUPPORTED and the two PARAMOPT entries. Only
            // the companion code tells them apart.
            s = new UciSqlState("IM001", "ODB930183");
            Add("SS_ILL_CMD_FOR_PARAMOPT", s);

            s = new UciSqlState("IM001", "ODB930184");
            Add("SS_ILL_PARAMTYPE_FOR_PARAMOPT", s);
            #endregion

        }

        /// <summary>
        /// Delegates to the same shared table as the Universe method, so both database types
        /// produce identical collections.
        /// </summary>
        private void FillUnidataSqlState()
        {

            FillSqlState();

        }

        #endregion
    }
    #endregion
}
