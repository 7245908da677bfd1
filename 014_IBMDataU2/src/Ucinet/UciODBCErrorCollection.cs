/*
 * Builds a sorted lookup from error code strings to UciODBCError objects, filled in the
 * constructor according to the database type passed in. Each entry pairs a code with a message and
 * is stored under that same code, so a caller can index or search by a code string. Keys are
 * ordered by the default string comparer of SortedList, and every key has the same prefix and
 * length.
 */
using System;

namespace IBM.Data.U2.Ucinet
{
	/// <summary>
	/// List of ODBC errors known for a database type, keyed by error code
	/// </summary>
	internal class UciODBCErrorCollection : System.Collections.Generic.SortedList<string, UciODBCError>
	{
		/// <summary>
		/// Only two members of U2DatabaseType are tested. Any other value skips both fill calls and
		/// leaves the collection empty, so every lookup on it finds nothing.
		/// </summary>
		public UciODBCErrorCollection(U2DatabaseType pType)
		{
			if ( pType == U2DatabaseType.Universe ) {
				FillUniverseODBCError();
			} else 	if ( pType == U2DatabaseType.Unidata ) {
				FillUnidataODBCError();
			}
		}
		void FillUnidataODBCError()
		{
		}

		/// <summary>
		/// Adds one entry per code in ascending order. Every key is nine characters with the same
		/// five-character prefix, so string order matches numeric order, each Add lands at the end
		/// of the SortedList, and no existing entries are shifted.
		/// </summary>
		void FillUniverseODBCError()
		{
			// One variable is reused for every entry. Each Add stores the object just created, so
			// reassigning the variable afterwards leaves earlier entries unchanged.
			UciODBCError lo_Error = null;
			// The same literal is given to the constructor and used as the key, so each key
			// matches the first argument of the object stored under it. Changing one without the
			// other breaks that pairing.
			lo_Error = new UciODBCError("ODB930000", "Successful completion");
			// SortedList.Add throws ArgumentException when the key is already present, so each
			// code may appear only once in this method. A repeated code would make the whole
			// constructor fail.
			Add("ODB930000", lo_Error);
			lo_Error = new UciODBCError("ODB930001", "Disconnect failure");
			Add("ODB930001", lo_Error);
			lo_Error = new UciODBCError("ODB930002", "Connection already established");
			Add("ODB930002", lo_Error);
			lo_Error = new UciODBCError("ODB930003", "Connection is not established");
			Add("ODB930003", lo_Error);
			lo_Error = new UciODBCError("ODB930004", "Invalid parameter length");
			Add("ODB930004", lo_Error);
			lo_Error = new UciODBCError("ODB930005", "Unsupported data type");
			Add("ODB930005", lo_Error);
			lo_Error = new UciODBCError("ODB930006", "The data source is not in the configuration file");
			Add("ODB930006", lo_Error);
			lo_Error = new UciODBCError("ODB930007", "Invalid cursor state");
			Add("ODB930007", lo_Error);
			lo_Error = new UciODBCError("ODB930008", "Character string truncation");
			Add("ODB930008", lo_Error);
			lo_Error = new UciODBCError("ODB930009", "Numeric value out of range");
			Add("ODB930009", lo_Error);
			lo_Error = new UciODBCError("ODB930010", "Not all parameter markers have been resolved");
			Add("ODB930010", lo_Error);
			lo_Error = new UciODBCError("ODB930011", "Function call is illegal at this point");
			Add("ODB930011", lo_Error);
			lo_Error = new UciODBCError("ODB930012", "Data has been truncated");
			Add("ODB930012", lo_Error);
			lo_Error = new UciODBCError("ODB930013", "An invalid column number was specified");
			Add("ODB930013", lo_Error);
			lo_Error = new UciODBCError("ODB930014", "Unsupported function");
			Add("ODB930014", lo_Error);
			lo_Error = new UciODBCError("ODB930015", "Invalid transaction code");
			Add("ODB930015", lo_Error);
			lo_Error = new UciODBCError("ODB930016", "An invalid data type has been requested");
			Add("ODB930016", lo_Error);
			lo_Error = new UciODBCError("ODB930017", "Disconnect with an active transaction is illegal");
			Add("ODB930017", lo_Error);
			lo_Error = new UciODBCError("ODB930018", "An illegal network type was specified.");
			Add("ODB930018", lo_Error);
			lo_Error = new UciODBCError("ODB930019", "There is no configuration file, or an error was found in the file");
			Add("ODB930019", lo_Error);
			lo_Error = new UciODBCError("ODB930020", "An illegal configuration option was found");
			Add("ODB930020", lo_Error);
			lo_Error = new UciODBCError("ODB930021", "Connect failure,UniVerse user limit on server has been reached, try again later.");
			Add("ODB930021", lo_Error);
			lo_Error = new UciODBCError("ODB930022", "An illegal connect parameter was detected");
			Add("ODB930022", lo_Error);
			lo_Error = new UciODBCError("ODB930023", "A SequeLink middleware error was detected");
			Add("ODB930023", lo_Error);
			lo_Error = new UciODBCError("ODB930024", "An invalid cursor name was specified");
			Add("ODB930024", lo_Error);
			lo_Error = new UciODBCError("ODB930025", "A duplicate cursor name was specified");
			Add("ODB930025", lo_Error);
			lo_Error = new UciODBCError("ODB930026", "No cursor name was specified");
			Add("ODB930026", lo_Error);
			lo_Error = new UciODBCError("ODB930027", "An error occurred at the data source");
			Add("ODB930027", lo_Error);
			lo_Error = new UciODBCError("ODB930028", "An illegal SQL data type was supplied");
			Add("ODB930028", lo_Error);
			lo_Error = new UciODBCError("ODB930029", "A 0 or empty pointer was specified");
			Add("ODB930029", lo_Error);
			lo_Error = new UciODBCError("ODB930030", "An unsupported attribute was specified");
			Add("ODB930030", lo_Error);
			lo_Error = new UciODBCError("ODB930031", "An illegal parameter number was specified");
			Add("ODB930031", lo_Error);
			lo_Error = new UciODBCError("ODB930032", "An unsupported SQL data type was encountered");
			Add("ODB930032", lo_Error);
			lo_Error = new UciODBCError("ODB930033", "An illegal option value was specified");
			Add("ODB930033", lo_Error);
			lo_Error = new UciODBCError("ODB930034", "Fractional truncation");
			Add("ODB930034", lo_Error);
			lo_Error = new UciODBCError("ODB930035", "An unknown DBMS type has been specified");
			Add("ODB930035", lo_Error);
			// This message has the same text as ODB930033 under a different key. Uniqueness is
			// enforced on keys only, so both entries are kept and found separately.
			lo_Error = new UciODBCError("ODB930036", "An illegal option value was specified");
			Add("ODB930036", lo_Error);
			lo_Error = new UciODBCError("ODB930037", "Non-numeric data was found where numeric required");
			Add("ODB930037", lo_Error);
			lo_Error = new UciODBCError("ODB930038", "Transaction commit failure");
			Add("ODB930038", lo_Error);
			// Numbering jumps from ODB930038 to ODB930040 with no entry for the code between. For
			// that code, TryGetValue returns false and the indexer throws KeyNotFoundException.
			lo_Error = new UciODBCError("ODB930040", "Failed opening SequeLink cursor");
			Add("ODB930040", lo_Error);
			lo_Error = new UciODBCError("ODB930041", "Illegal date/time value");
			Add("ODB930041", lo_Error);
			// Codes ODB930042 through ODB930050, and ODB930052 just below, have no entries, so a
			// lookup for any of them finds nothing.
			lo_Error = new UciODBCError("ODB930051", "Row exceeds maximum allowable width.");
			Add("ODB930051", lo_Error);
			lo_Error = new UciODBCError("ODB930053", "Information type out of range.");
			Add("ODB930053", lo_Error);
			lo_Error = new UciODBCError("ODB930054", "Only a single environment variable may be allocated.");
			Add("ODB930054", lo_Error);
			lo_Error = new UciODBCError("ODB930055", "Multi-valued data present. Single result returned");
			Add("ODB930055", lo_Error);
			lo_Error = new UciODBCError("ODB930056", "Memory allocation failure.");
			Add("ODB930056", lo_Error);
			lo_Error = new UciODBCError("ODB930057", "Improper MAPERROR option.");
			Add("ODB930057", lo_Error);
			lo_Error = new UciODBCError("ODB930058", "Improper SQLTYPE option.");
			Add("ODB930058", lo_Error);
			lo_Error = new UciODBCError("ODB930059", "Error in Remote Procedure Call interface.");
			Add("ODB930059", lo_Error);
			lo_Error = new UciODBCError("ODB930060", "Connections to non-uniVerse data sources is not allowed.");
			Add("ODB930060", lo_Error);
			lo_Error = new UciODBCError("ODB930061", "Nested transactional operations to non-uniVerse databases are not permitted.");
			Add("ODB930061", lo_Error);
			lo_Error = new UciODBCError("ODB930062", "Communications link failed during operation.");
			Add("ODB930062", lo_Error);
			lo_Error = new UciODBCError("ODB930063", "Remote user id is required.");
			Add("ODB930063", lo_Error);
			lo_Error = new UciODBCError("ODB930064", "Remote password is required.");
			Add("ODB930064", lo_Error);
			lo_Error = new UciODBCError("ODB930065", "UniVerse user limit on server has been reached, try again later.");
			Add("ODB930065", lo_Error);
			lo_Error = new UciODBCError("ODB930066", "The uniVerse on the server has expired.");
			Add("ODB930066", lo_Error);
			lo_Error = new UciODBCError("ODB930067", "SQLGetData on column bound as multi-valued is illegal.");
			Add("ODB930067", lo_Error);
			lo_Error = new UciODBCError("ODB930068", "SQLBindMvCol/SQLBindMvParam illegal on 1NF connection.");
			Add("ODB930068", lo_Error);
			lo_Error = new UciODBCError("ODB930069", "Function type out of range.");
			Add("ODB930069", lo_Error);
			lo_Error = new UciODBCError("ODB930070", "Multi-valued parameter binding for CALL not allowed.");
			Add("ODB930070", lo_Error);
			lo_Error = new UciODBCError("ODB930071", "UCI connections to non UniVerse databases is not allowed.");
			Add("ODB930071", lo_Error);
			lo_Error = new UciODBCError("ODB930072", "Driver does not support this function.");
			Add("ODB930072", lo_Error);
			lo_Error = new UciODBCError("ODB930073", "Invalid string or buffer length.");
			Add("ODB930073", lo_Error);
			lo_Error = new UciODBCError("ODB930074", "OUTPUT parameter markers are only valid with procedure calls.");
			Add("ODB930074", lo_Error);
			lo_Error = new UciODBCError("ODB930075", "Parameter marker text size exceeds allocated space.");
			Add("ODB930075", lo_Error);
			lo_Error = new UciODBCError("ODB930076", "Operation invalid at this time.");
			Add("ODB930076", lo_Error);
			lo_Error = new UciODBCError("ODB930077", "NLS is not enabled.");
			Add("ODB930077", lo_Error);
			lo_Error = new UciODBCError("ODB930078", "NLS item not found.");
			Add("ODB930078", lo_Error);
			lo_Error = new UciODBCError("ODB930079", "NLS locale category entry is invalid.");
			Add("ODB930079", lo_Error);
			lo_Error = new UciODBCError("ODB930080", "NLS locale support is not enabled.");
			Add("ODB930080", lo_Error);
			lo_Error = new UciODBCError("ODB930081", "NLS locale name is not loaded into shared memory.");
			Add("ODB930081", lo_Error);
			lo_Error = new UciODBCError("ODB930082", "NLS locale category number is invalid.");
			Add("ODB930082", lo_Error);
			lo_Error = new UciODBCError("ODB930083", "NLS multivalued locale array is incomplete.");
			Add("ODB930083", lo_Error);
			lo_Error = new UciODBCError("ODB930084", "NLS internal error.");
			Add("ODB930084", lo_Error);
			// ODB930085 is skipped here, between ODB930084 and ODB930086, and has no entry.
			lo_Error = new UciODBCError("ODB930086", "Unable to get UCI configuration file from Registry.");
			Add("ODB930086", lo_Error);
			lo_Error = new UciODBCError("ODB930087", "Unable to access specified UCI configuration file.");
			Add("ODB930087", lo_Error);
			// This is the highest key, so it sits last in the sorted list. After this Add, a
			// Universe collection holds 77 entries: codes 000 to 038, 040, 041, 051, 053 to 084,
			// and 086 to 088.
			lo_Error = new UciODBCError("ODB930088", "Illegal value for fetch direction.");
			Add("ODB930088", lo_Error);
		}
	}
}
