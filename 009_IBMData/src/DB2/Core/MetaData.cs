using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Security;

namespace IBM.Data.DB2
{
    /////////////////////////////////////////////////////////////////////////////
    /// <include file='../../main/A_DotNetDB2Provider/doc/ClassMetaData.xml' path='doc/members/member[@name="FNC_Class_MetaData"]/*' />
    sealed internal class MetaData
    {
        /// <include file='../../main/A_DotNetDB2Provider/doc/ClassMetaData.xml' path='doc/members/member[@name="FNC_MetaData_ordinal"]/*' />
        internal int    ordinal;
        /// <include file='../../main/A_DotNetDB2Provider/doc/ClassMetaData.xml' path='doc/members/member[@name="FNC_MetaData_typemap"]/*' />
        internal TypeMap typemap;
        /// <include file='../../main/A_DotNetDB2Provider/doc/ClassMetaData.xml' path='doc/members/member[@name="FNC_MetaData_size"]/*' />
        internal int    size;
        /// <include file='../../main/A_DotNetDB2Provider/doc/ClassMetaData.xml' path='doc/members/member[@name="FNC_MetaData_precision"]/*' />
        internal Int16  precision;
        /// <include file='../../main/A_DotNetDB2Provider/doc/ClassMetaData.xml' path='doc/members/member[@name="FNC_MetaData_scale"]/*' />
        internal Int16  scale;
        /// <include file='../../main/A_DotNetDB2Provider/doc/ClassMetaData.xml' path='doc/members/member[@name="FNC_MetaData_isAutoIncrement"]/*' />
        internal bool   isAutoIncrement;
        /// <include file='../../main/A_DotNetDB2Provider/doc/ClassMetaData.xml' path='doc/members/member[@name="FNC_MetaData_isUnique"]/*' />
        internal bool   isUnique;
        /// <include file='../../main/A_DotNetDB2Provider/doc/ClassMetaData.xml' path='doc/members/member[@name="FNC_MetaData_isReadOnly"]/*' />
        internal bool   isReadOnly;
        /// <include file='../../main/A_DotNetDB2Provider/doc/ClassMetaData.xml' path='doc/members/member[@name="FNC_MetaData_isNullable"]/*' />
        internal bool   isNullable;
        /// <include file='../../main/A_DotNetDB2Provider/doc/ClassMetaData.xml' path='doc/members/member[@name="FNC_MetaData_isRowVersion"]/*' />
        internal bool   isRowVersion;
        /// <include file='../../main/A_DotNetDB2Provider/doc/ClassMetaData.xml' path='doc/members/member[@name="FNC_MetaData_isLong"]/*' />
        internal bool   isLong;
        /// <include file='../../main/A_DotNetDB2Provider/doc/ClassMetaData.xml' path='doc/members/member[@name="FNC_MetaData_isIdentity"]/*' />
        internal bool   isIdentity;
        /// <include file='../../main/A_DotNetDB2Provider/doc/ClassMetaData.xml' path='doc/members/member[@name="FNC_MetaData_isKeyColumn"]/*' />
        internal bool   isKeyColumn;
        /// <include file='../../main/A_DotNetDB2Provider/doc/ClassMetaData.xml' path='doc/members/member[@name="FNC_MetaData_baseSchemaName"]/*' />
        internal string baseSchemaName;
        /// <include file='../../main/A_DotNetDB2Provider/doc/ClassMetaData.xml' path='doc/members/member[@name="FNC_MetaData_baseCatalogName"]/*' />
        internal string baseCatalogName;
        /// <include file='../../main/A_DotNetDB2Provider/doc/ClassMetaData.xml' path='doc/members/member[@name="FNC_MetaData_baseTableName"]/*' />
        internal string baseTableName;
        /// <include file='../../main/A_DotNetDB2Provider/doc/ClassMetaData.xml' path='doc/members/member[@name="FNC_MetaData_baseColumnName"]/*' />
        internal string baseColumnName;
        /// <include file='../../main/A_DotNetDB2Provider/doc/ClassMetaData.xml' path='doc/members/member[@name="FNC_MetaData_optLock"]/*' />
        internal Byte   optLock;
        /////////////////////////////////////////////////////////////////////////
        /// <include file='../../main/A_DotNetDB2Provider/doc/ClassMetaData.xml' path='doc/members/member[@name="FNC_MetaData_isGenerated"]/*' />
        internal bool isGenerated
        {
            get
            {
                // Null and empty base table names both count as generated, so an expression column
                // with an empty name is never used to locate rows.
                return ((null == baseTableName) || (baseTableName.Length == 0));
            }
        }
        /////////////////////////////////////////////////////////////////////////
        /// <include file='../../main/A_DotNetDB2Provider/doc/ClassMetaData.xml' path='doc/members/member[@name="FNC_MetaData_ColumnCanBeUsedInWhereClause"]/*' />
        internal bool ColumnCanBeUsedInWhereClause
        {
            // A column qualifies only when all three tests pass: it is not REAL or DOUBLE, not a
            // long column, and it has a base table. Failing any single test excludes it.
            get
            {
                // REAL/DOUBLE columns cannot be included in the Where clause;
                // otherwise, comparisons will fail because they are not actual
                // reflections of current data and vice-versa.
                if ((this.typemap._dbType != DbType.Single) &&
                    (this.typemap._dbType != DbType.Double) &&
                    // LONGVAR columns cannot be included in the Where clause.
                    !this.isLong &&
                    // Columns not having a base table name, like expressions,
                    // generated columns etc, won't be part of our where clause.
                    !isGenerated)
                {
                    // The column can be compared against the server's current value when locating
                    // a row for update.
                    return true;
                }
                else
                {
                    // Floating point, long and generated columns are left out, so a row is located
                    // by its remaining columns only.
                    return false;
                }
            }
        }
    } // class MetaData
} // namespace IBM.Data.DB2
