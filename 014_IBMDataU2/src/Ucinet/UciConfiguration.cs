/*
 * Builds a sorted table of default settings for one U2 database type. GetUciConfiguration fills
 * the instance's list with UniVerse or UniData defaults and returns that same list; for any other
 * type, the list comes back empty. Every value is a string, numbers included, so readers must
 * parse them. The two fill methods add the same keys and differ only in the UPDATE and EODCODE
 * values.
 */
using System.Collections;
using System.Collections.Generic;

namespace IBM.Data.U2.Ucinet
{
    internal sealed class UciConfiguration : UniRoot
    {
        /// <summary>
        /// Created once per instance and filled by whichever fill method runs. SortedList keeps the
        /// keys in sorted order, and Add rejects a key that is already present.
        /// </summary>
        SortedList<string, string> m_DefaultConfig;
        public UciConfiguration()
        {
             m_DefaultConfig = new SortedList<string, string>();
        }

        /// <summary>
        /// Call this only once per instance for UniVerse or UniData: a second call adds the same
        /// keys again, and SortedList.Add throws ArgumentException on the first duplicate.
        /// </summary>
        public SortedList<string,string> GetUciConfiguration(U2DatabaseType databaseType)
        {
             if(databaseType == U2DatabaseType.Universe)
             {

             this.FillUniverseConfiguration();
             }
             else if (databaseType == U2DatabaseType.Unidata)
            {
                this.FillUnidataConfiguration();
            }
             else
        {

}
// The list returned is the instance's own list, not a copy, so changes made by a caller are
// visible through this object too.
return m_DefaultConfig;
}
        private void FillUniverseODBCErrors()
        {


        }
        private void FillUniverseConfiguration()
        {
            // Keys and values are case-sensitive strings stored exactly as written. Numeric limits
            // such as "65536" stay text until a reader parses them.
            m_DefaultConfig.Add("MAXFETCHBUFF", "65536");
            m_DefaultConfig.Add("MAXFETCHCOLS", "400");
            m_DefaultConfig.Add("MAXCHAR", "255");
            m_DefaultConfig.Add("MAXVARCHAR", "255");
            m_DefaultConfig.Add("MAXLONGVARCHAR", "4096");
            m_DefaultConfig.Add("SMINTPREC", "5");
            m_DefaultConfig.Add("INTPREC", "10");
            m_DefaultConfig.Add("BIGINTPREC", "20");
            m_DefaultConfig.Add("FLOATPREC", "15");
            m_DefaultConfig.Add("REALPREC", "7");
            m_DefaultConfig.Add("DBLPREC", "15");
            m_DefaultConfig.Add("DATEFORM", "D-YMD[4,2,2]");
            m_DefaultConfig.Add("PRECISION", "YES");
            m_DefaultConfig.Add("SCALE", "YES");
            m_DefaultConfig.Add("NULLABLE", "YES");
            m_DefaultConfig.Add("DSPSIZE", "YES");
            m_DefaultConfig.Add("UNSIGNED", "YES");
            m_DefaultConfig.Add("MONEY", "YES");
            // UniVerse gets "NO" here, while UniData gets "YES"; this is one of only two keys
            // whose values differ between the two methods.
            m_DefaultConfig.Add("UPDATE", "NO");
            m_DefaultConfig.Add("AUTOINC", "NO");
            m_DefaultConfig.Add("CASE", "YES");
            m_DefaultConfig.Add("SEARCH", "YES");
            m_DefaultConfig.Add("TYPENAME", "YES");
            m_DefaultConfig.Add("MARKERNAME", "NO");
            m_DefaultConfig.Add("TXSTART", "NONE");
            m_DefaultConfig.Add("TXROLL", "NONE");
            m_DefaultConfig.Add("TXCOMMIT", "NONE");
            m_DefaultConfig.Add("TXBEHAVIOR", "1");
            m_DefaultConfig.Add("SSPPORTNUMBER", "2000");
            m_DefaultConfig.Add("USETGITX", "YES");
            m_DefaultConfig.Add("DESCB4EXEC", "YES");
            // EODCODE differs by database type: UniData uses "-1" instead. Every other key matches
            // the UniData method.
            m_DefaultConfig.Add("EODCODE", "930115");
            m_DefaultConfig.Add("DATEPREC", "10");
            m_DefaultConfig.Add("DATEFETCH", "10");
        }
        private void FillUnidataConfiguration()
        {
            m_DefaultConfig.Add("MAXFETCHBUFF", "65536");
            m_DefaultConfig.Add("MAXFETCHCOLS", "400");
            m_DefaultConfig.Add("MAXCHAR", "255");
            m_DefaultConfig.Add("MAXVARCHAR", "255");
            m_DefaultConfig.Add("MAXLONGVARCHAR", "4096");
            m_DefaultConfig.Add("SMINTPREC", "5");
            m_DefaultConfig.Add("INTPREC", "10");
            m_DefaultConfig.Add("BIGINTPREC", "20");
            m_DefaultConfig.Add("FLOATPREC", "15");
            m_DefaultConfig.Add("REALPREC", "7");
            m_DefaultConfig.Add("DBLPREC", "15");
            m_DefaultConfig.Add("DATEFORM", "D-YMD[4,2,2]");
            m_DefaultConfig.Add("PRECISION", "YES");
            m_DefaultConfig.Add("SCALE", "YES");
            m_DefaultConfig.Add("NULLABLE", "YES");
            m_DefaultConfig.Add("DSPSIZE", "YES");
            m_DefaultConfig.Add("UNSIGNED", "YES");
            m_DefaultConfig.Add("MONEY", "YES");
            // UniData's UPDATE default is "YES", against "NO" for UniVerse.
            m_DefaultConfig.Add("UPDATE", "YES");
            m_DefaultConfig.Add("AUTOINC", "NO");
            m_DefaultConfig.Add("CASE", "YES");
            m_DefaultConfig.Add("SEARCH", "YES");
            m_DefaultConfig.Add("TYPENAME", "YES");
            m_DefaultConfig.Add("MARKERNAME", "NO");
            m_DefaultConfig.Add("TXSTART", "NONE");
            m_DefaultConfig.Add("TXROLL", "NONE");
            m_DefaultConfig.Add("TXCOMMIT", "NONE");
            m_DefaultConfig.Add("TXBEHAVIOR", "1");
            m_DefaultConfig.Add("SSPPORTNUMBER", "2000");
            m_DefaultConfig.Add("USETGITX", "YES");
            m_DefaultConfig.Add("DESCB4EXEC", "YES");
            // This is the second of the two values that differ from the UniVerse defaults.
            m_DefaultConfig.Add("EODCODE", "-1");
            m_DefaultConfig.Add("DATEPREC", "10");
            m_DefaultConfig.Add("DATEFETCH", "10");
        }
    }
}
