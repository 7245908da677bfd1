/*
 * Copies one native column or parameter description into managed fields, so the data outlives the
 * native buffer it came from. The constructor copies scalar fields as they are, casts the raw
 * codes into the Dc* enumerations, and reads each name pointer through ReadName. It must therefore
 * run while the request still owns those pointers. isMixedCcsid tests a code page against the
 * fixed list of varying-width CCSIDs.
 */
namespace IBM.Data.DB2.iSeries
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Managed copy of one column or parameter description (MpDcHostColumnInfo) of a prepared
    /// request; the name pointers are read while the request still holds them.
    /// </summary>
    internal sealed class MPHostCol
    {
        // Mixed CCSIDs, whose characters take a varying number of bytes: single/double-byte EBCDIC
        // (shift states) and UTF-8 (1208).
        private static readonly UInt16[] s_mixedCcsids = { 930, 933, 935, 937, 939, 1208, 1364, 1371, 1388, 1399, 5026, 5035 };

        internal DcSqlTypes m_sqlType;
        internal bool m_isNullable;
        internal UInt32 m_length;
        internal UInt16 m_scale;
        internal UInt16 m_precision;
        internal UInt16 m_ccsid;
        internal DcParameterType m_pmType;
        internal UInt32 m_lobLocator;
        internal bool m_isOptimisticUpdateColumn;
        internal UInt32 m_maxLobSize;
        /// <summary>
        /// Never null. ReadName gives an empty string when the driver sent no name, and trailing
        /// blanks are removed.
        /// </summary>
        internal string m_colName;
        internal DcUpdatable m_updateable;
        internal DcSearchable m_searchable;
        internal DcIdentity m_identity;
        internal DcGenerationMode m_generationMode;
        internal DcPartOfUniqueIndex m_partOfUniqueIndex;
        internal DcLoneUniqueIndex m_loneUniqueIndex;
        internal DcSqlTypes m_xmlLocatorType;
        internal bool m_xmlIsDoubleByte;
        internal string m_labelName;
        internal string m_baseColumnName;
        internal string m_baseTableName;
        internal string m_baseLibraryName;

        internal MPHostCol(ref MpDcHostColumnInfo info)
        {
            m_sqlType = info.sqlType;
            m_isNullable = info.isNullable;
            m_length = info.length;
            m_scale = info.scale;
            m_precision = info.precision;
            m_ccsid = info.ccsid;
            m_pmType = info.pmType;
            m_lobLocator = info.lobLocator;
            m_isOptimisticUpdateColumn = info.isOptimisticUpdateColumn;
            m_maxLobSize = info.maxLobSize;
            m_colName = ReadName(info.colName);
            // The native fields are plain numbers. An enum cast keeps any value, even one that has
            // no named member.
            m_updateable = (DcUpdatable)info.updateable;
            m_searchable = (DcSearchable)info.searchable;
            m_identity = (DcIdentity)info.identity;
            m_generationMode = (DcGenerationMode)info.generationMode;
            m_partOfUniqueIndex = (DcPartOfUniqueIndex)info.partOfUniqueIndex;
            m_loneUniqueIndex = (DcLoneUniqueIndex)info.loneUniqueIndex;
            m_xmlLocatorType = info.xmlLocatorType;
            m_xmlIsDoubleByte = info.xmlIsDoubleByte;
            m_labelName = ReadName(info.labelName);
            m_baseColumnName = ReadName(info.baseColumnName);
            m_baseTableName = ReadName(info.baseTableName);
            m_baseLibraryName = ReadName(info.baseLibraryName);
        }

        private static string ReadName(IntPtr p)
        {
            // A null pointer gives String.Empty rather than null, so callers can use every name
            // without a null check. TrimEnd drops trailing white space, so "CUSTNO    " becomes
            // "CUSTNO".
            return (p == IntPtr.Zero) ? String.Empty : Marshal.PtrToStringUni(p).TrimEnd();
        }

        internal bool isMixedCcsid(UInt16 ccsid)
        {
            // This is a linear search over the twelve entries. It tests the ccsid argument, not
            // this column's own m_ccsid.
            return Array.IndexOf(s_mixedCcsids, ccsid) >= 0;
        }
    }
}
