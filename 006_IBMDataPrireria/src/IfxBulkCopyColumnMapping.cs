/*
 * Describes one bulk-copy column mapping, where the source and destination columns are each given
 * by a name, an ordinal or both, and an unset ordinal is held as -1. The setters normalize names
 * through StripQuotes and reject negative ordinals. SameSource and SameDestination compare two
 * mappings and, on a match, write the matching property and value into both objects, where
 * MatchingProperty and MatchingValue read them back. Equals builds on those two checks, so two
 * mappings are equal when either their sources or their destinations coincide. Each public member
 * opens with a trace entry call and, on normal return, makes a matching exit call with an id
 * packed by ECF_ID_PACK.
 */
using System;
using System.Text;
using System.Data.Common;
using System.Runtime.Versioning;

namespace IBM.Data.Prireria
{
    public sealed class IfxBulkCopyColumnMapping : MarshalByRefObject
    {
        private string m_srcColName;
        private string m_destColName;
        /// <summary>
        /// Stays null until SameSource or SameDestination finds a match, which sets it on both
        /// compared mappings; m_matchingValue follows the same rule.
        /// </summary>
        private string m_matchingProperty;
        private string m_matchingValue;
        /// <summary>
        /// -1 means no ordinal was given, and ToString, SameSource and SameDestination treat it as
        /// absent; the setters reject negatives, so once an ordinal is set it cannot return to -1.
        /// </summary>
        private int    m_srcOrdinal = -1;
        private int    m_destOrdinal = -1;

        public IfxBulkCopyColumnMapping ()
        {
          pdApiEntry (706u);
          pdApiExit  (706u);
        }

        /// <summary>
        /// A name wrapped in double quotes loses the quotes and keeps its case, while any other
        /// name is upper-cased invariantly: "\"MyCol\"" gives MyCol and myCol gives MYCOL; null
        /// stays null.
        /// </summary>
        internal string StripQuotes (string columnName)
        {
          if (columnName != null)
          {
            if (columnName.StartsWith ("\"") && columnName.EndsWith ("\""))
              return columnName.Substring (1, columnName.Length-2);
            else
              return columnName.ToUpperInvariant ();
          }
          else
            return null;
        }

        public string SourceColumn
        {
          get
          {
            pdApiEntry  (1522u);
            pdApiExit1  (1522u, 0,
                         PD_TYPE_STRING, 0, m_srcColName);
            return m_srcColName;
          }

          set
          {
            pdApiEntry1 (718u,
                         PD_TYPE_STRING, 0, value);
            // The normalized form is what gets stored, so the getter returns MYCOL after setting
            // myCol.
            m_srcColName = StripQuotes(value);
            pdApiExit   (718u);
          }
        }

        public int SourceOrdinal
        {
          get
          {
            pdApiEntry  (1523u);
            pdApiExit1  (1523u, 0,
                         PD_TYPE_SINT, 0, m_srcOrdinal);
            return m_srcOrdinal;
          }

          set
          {
            pdApiEntry1 (719u,
                         PD_TYPE_SINT, 0, value);

            // The exception is thrown after the entry trace, so no exit trace is written for a
            // rejected value.
            if (value < 0)
              throw ADP.ArgumentOutOfRange ("value");

            m_srcOrdinal = value;
            pdApiExit   (719u);
          }
        }

        public string DestinationColumn
        {
          get
          {
            pdApiEntry  (1524u);
            pdApiExit1  (1524u, 0,
                         PD_TYPE_STRING, 0, m_destColName);
            return m_destColName;
          }

          set
          {
            pdApiEntry1 (711u,
                         PD_TYPE_STRING, 0, value);
            m_destColName = StripQuotes(value);
            pdApiExit   (711u);
          }
        }

        public int DestinationOrdinal
        {
          get
          {
            pdApiEntry  (1525u);
            pdApiExit1  (1525u, 0,
                         PD_TYPE_SINT, 0, m_destOrdinal);
            return m_destOrdinal;
          }

          set
          {
            pdApiEntry1 (712u,
                         PD_TYPE_SINT, 0, value);
            if (value < 0)
              throw ADP.ArgumentOutOfRange ("value");

            m_destOrdinal = value;
            pdApiExit   (712u);
          }
        }

        internal string MatchingProperty
        {
          get
          {
            return m_matchingProperty;
          }
        }

        internal string MatchingValue
        {
          get
          {
            return m_matchingValue;
          }
        }

        public override string ToString ()
        {
          pdApiEntry (1526u);

          StringBuilder retVal = new StringBuilder ();
          retVal.Append ("Source = ");
          // A name and an ordinal both set give "(ID,2)", an ordinal alone gives "2", a name alone
          // gives "ID", and neither gives "null"; the destination part below follows the same
          // rules.
          if (m_srcColName != null &&
              m_srcOrdinal != -1)
            retVal.Append (string.Format ("({0},{1})", m_srcColName, m_srcOrdinal));
          else if (m_srcOrdinal != -1)
            retVal.Append (m_srcOrdinal);
          else if (m_srcColName != null)
            retVal.Append (m_srcColName);
          else
            retVal.Append ("null");

          retVal.Append (", Destination = ");

          if (m_destColName != null &&
              m_destOrdinal != -1)
            retVal.Append (string.Format ("({0},{1})", m_destColName, m_destOrdinal));
          else if (m_destOrdinal != -1)
            retVal.Append (m_destOrdinal);
          else if (m_destColName != null)
            retVal.Append (m_destColName);
          else
            retVal.Append ("null");

          string str = retVal.ToString ();
          pdApiExit1 (1526u, 0,
                      PD_TYPE_STRING, 0, str);
          return str;
        }

        internal bool SameSource (IfxBulkCopyColumnMapping other)
        {
          bool  retVal = false;

          // The name is checked first with string.Compare, which is case-sensitive, so the stored
          // names must match exactly after StripQuotes; ordinals are tried only when the names do
          // not match.
          if (m_srcColName != null &&
              other.m_srcColName != null &&
              string.Compare (m_srcColName, other.m_srcColName) == 0)
          {
            retVal = true;
            m_matchingProperty = "SourceColumn";
            m_matchingValue    = m_srcColName;
            // The result is copied to the other mapping too, so either object can report why they
            // matched, for example in the duplicate error raised when a mapping is added to a
            // collection.
            other.m_matchingProperty = m_matchingProperty;
            other.m_matchingValue = m_matchingValue;
          }

          if (!retVal &&
              m_srcOrdinal != -1 &&
              other.m_srcOrdinal != -1 &&
              m_srcOrdinal == other.m_srcOrdinal)
          {
            retVal = true;
            m_matchingProperty = "SourceOrdinal";
            m_matchingValue = m_srcOrdinal.ToString ();
            other.m_matchingProperty = m_matchingProperty;
            other.m_matchingValue = m_matchingValue;
          }

          return retVal;
        }

        internal bool SameDestination (IfxBulkCopyColumnMapping other)
        {
          bool retVal = false;

          if (m_destColName != null &&
              other.m_destColName != null &&
              string.Compare (m_destColName, other.m_destColName) == 0)
          {
            retVal = true;
            m_matchingProperty = "DestinationColumn";
            m_matchingValue    = m_destColName;
            other.m_matchingProperty = m_matchingProperty;
            other.m_matchingValue = m_matchingValue;
          }

          // The ordinal check runs only when the destination names did not match, so the recorded
          // property names the first rule that succeeded.
          if (!retVal &&
              m_destOrdinal != -1 &&
              other.m_destOrdinal != -1 &&
              m_destOrdinal == other.m_destOrdinal)
          {
            retVal = true;
            m_matchingProperty = "DestinationOrdinal";
            m_matchingValue = m_destOrdinal.ToString ();
            other.m_matchingProperty = m_matchingProperty;
            other.m_matchingValue = m_matchingValue;
          }

          return retVal;
        }

        public override int GetHashCode ()
        {
          pdApiEntry (1527u);

          // The hash is built from the source side only, by joining the ordinal text with the
          // name: ordinal -1 and name ID hash the string "-1ID".
          string str = m_srcOrdinal.ToString ();
          if (m_srcColName != null)
            str += m_srcColName;

          int code = str.GetHashCode ();
          pdApiExit1 (1527u, 0,
                      PD_TYPE_SINT, 0, code);
          return code;
        }

        public override bool Equals (object inValue)
        {
          pdApiEntry1 (1528u,
                       PD_TYPE_STRING, 0, inValue);

          IfxBulkCopyColumnMapping other = inValue as IfxBulkCopyColumnMapping;
          // The && and || short-circuit, so SameDestination runs only when SameSource fails, and
          // neither runs for null or a non-mapping; because both can write matching fields,
          // calling Equals can change both objects.
          bool retVal = other != null &&
                        (SameSource (other) ||
                         SameDestination (other));

          pdApiExit1 (1528u, 0,
                      PD_TYPE_BOOL, 0, retVal);
          return retVal;
        }


        internal static uint ECF_ID_CAT_EXTERNAL_API = 3;

        internal static uint PROD_ID = 3;
        internal static uint SQLT_NMP = 84;


        /// <summary>
        /// The category is shifted by 16, the component by 19 and the product by 27, then the
        /// function is ORed in. For NMP_API_ID(706) this gives 402653184 + 44040192 + 196608 + 706
        /// = 446890690, provided each part fits below the next shift.
        /// </summary>
        internal static uint ECF_ID_PACK ( uint prod, uint comp,
                                           uint cat, uint func )
        {
          return
            (uint)( (cat << 16) |
                   (comp << 19) |
                   (prod << 27) |
                   func );
        }

        internal static uint PD_TYPE_BOOL          = 34;
        internal static uint PD_TYPE_STRING        = 6;
        internal static uint PD_TYPE_SINT          = 13;

        internal static uint NMP_API_ID ( uint fnc )
        {
          return ECF_ID_PACK ( PROD_ID, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc);
        }


        internal static void pdApiEntry ( uint fnc )
        {
          IfxTrace.PDEntry ( NMP_API_ID(fnc) );
        }

        internal static void pdApiEntry1 ( uint fnc, uint t1, int s1, object d1 )
        {
          IfxTrace.PDEntry1 ( NMP_API_ID(fnc), t1, s1, d1 );
        }

        internal static void pdApiExit ( uint fnc)
        {
          // The exit trace always reports return code 0 and time 0.
          IfxTrace.PDExit   ( NMP_API_ID(fnc), 0, 0);
        }

        internal static void pdApiExit1 ( uint fnc, int rc,
                                                     uint t1, int s1, object d1 )
        {
          // The time is passed as 0, and the caller supplies the return code and the single traced
          // value with its type tag.
          IfxTrace.PDExit1   ( NMP_API_ID(fnc), rc, 0, t1, s1, d1);
        }


   }
}
