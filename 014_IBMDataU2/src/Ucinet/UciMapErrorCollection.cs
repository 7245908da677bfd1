/*
 * Maps numeric server error codes to SQLSTATE values for UciError.ServerCode. The constructor
 * fills it for UniVerse and for Unidata through the same FillMapError, so both get identical
 * entries; any other type leaves it empty and every lookup misses. Because it is a SortedList
 * keyed by Int32, lookups use binary search whatever the insertion order. An unknown key makes the
 * indexer throw rather than return null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
namespace IBM.Data.U2.Ucinet
{
    /// <summary>
    /// Keys must be unique: SortedList.Add throws ArgumentException on a repeated key. That
    /// exception would come out of the first UciError constructor, which builds this table.
    /// </summary>
    internal class UciMapErrorCollection : System.Collections.Generic.SortedList<Int32, UciMapError>
    {
        public UciMapErrorCollection(U2DatabaseType pType)
            : base()
        {
            if (pType == U2DatabaseType.Universe)
                FillUniverseMapError();
            else if (pType == U2DatabaseType.Unidata)
                FillUnidataMapError();
        }

        /// <summary>
        /// Calls the shared filler, so Unidata gets exactly the UniVerse entries.
        /// </summary>
        private void FillUnidataMapError()
        {
            FillMapError();
        }

        private void FillUniverseMapError()
        {
            FillMapError();
        }

        /// <summary>
        /// Entries are grouped by SQLSTATE, not sorted by key; SortedList puts them in key order as
        /// they are added. Each entry repeats its key as the native code, so NativeErrorCode equals
        /// the code that was looked up. Example: code 950311 gives SQLSTATE S0002 and native code
        /// 950311.
        /// </summary>
        private void FillMapError()
        {
            // Key -1 is present, so a negative code can also be found; it gives 08001.
            Add(-1, new UciMapError("08001", -1));
            Add(930129, new UciMapError("08001", 930129));
            Add(930133, new UciMapError("08004", 930133));
            Add(930127, new UciMapError("08004", 930127));
            Add(930137, new UciMapError("08004", 930137));
            Add(950059, new UciMapError("21S01", 950059));
            Add(950415, new UciMapError("21S02", 950415));
            Add(950417, new UciMapError("21S02", 950417));
            Add(950043, new UciMapError("22005", 950043));
            Add(950121, new UciMapError("22005", 950121));
            Add(950122, new UciMapError("22005", 950122));
            Add(950169, new UciMapError("22005", 950169));
            Add(950617, new UciMapError("22005", 950617));
            Add(923012, new UciMapError("23000", 923012));
            Add(923013, new UciMapError("23000", 923013));
            Add(950136, new UciMapError("23000", 950136));
            Add(950568, new UciMapError("23000", 950568));
            Add(950645, new UciMapError("23000", 950645));
            // Several codes share one SQLSTATE; these three, from different numeric ranges, all
            // give 40000.
            Add(40065, new UciMapError("40000", 40065));
            Add(909046, new UciMapError("40000", 909046));
            Add(950604, new UciMapError("40000", 950604));
            Add(930157, new UciMapError("40001", 930157));
            Add(950251, new UciMapError("40001", 950251));
            Add(950259, new UciMapError("40001", 950259));
            Add(950260, new UciMapError("40001", 950260));
            Add(950261, new UciMapError("40001", 950261));
            // The 42000 group is the largest and mixes small codes such as 1397 with codes in the
            // 950000 range.
            Add(1397, new UciMapError("42000", 1397));
            Add(1422, new UciMapError("42000", 1422));
            Add(1423, new UciMapError("42000", 1423));
            Add(1424, new UciMapError("42000", 1424));
            Add(20142, new UciMapError("42000", 20142));
            Add(36010, new UciMapError("42000", 36010));
            Add(950072, new UciMapError("42000", 950072));
            Add(950076, new UciMapError("42000", 950076));
            Add(950078, new UciMapError("42000", 950078));
            Add(950131, new UciMapError("42000", 950131));
            Add(950303, new UciMapError("42000", 950303));
            Add(950304, new UciMapError("42000", 950304));
            Add(950305, new UciMapError("42000", 950305));
            Add(950306, new UciMapError("42000", 950306));
            Add(950338, new UciMapError("42000", 950338));
            Add(950343, new UciMapError("42000", 950343));
            Add(950350, new UciMapError("42000", 950350));
            Add(950352, new UciMapError("42000", 950352));
            Add(950361, new UciMapError("42000", 950361));
            Add(950362, new UciMapError("42000", 950362));
            Add(950365, new UciMapError("42000", 950365));
            Add(950391, new UciMapError("42000", 950391));
            Add(950392, new UciMapError("42000", 950392));
            Add(950393, new UciMapError("42000", 950393));
            Add(950394, new UciMapError("42000", 950394));
            Add(950395, new UciMapError("42000", 950395));
            Add(950398, new UciMapError("42000", 950398));
            Add(950405, new UciMapError("42000", 950405));
            Add(950406, new UciMapError("42000", 950406));
            Add(950407, new UciMapError("42000", 950407));
            Add(950408, new UciMapError("42000", 950408));
            Add(950409, new UciMapError("42000", 950409));
            Add(950534, new UciMapError("42000", 950534));
            Add(950538, new UciMapError("42000", 950538));
            Add(950539, new UciMapError("42000", 950539));
            Add(950540, new UciMapError("42000", 950540));
            Add(950541, new UciMapError("42000", 950541));
            Add(950546, new UciMapError("42000", 950546));
            Add(950548, new UciMapError("42000", 950548));
            Add(950563, new UciMapError("42000", 950563));
            Add(950588, new UciMapError("42000", 950588));
            Add(950590, new UciMapError("42000", 950590));
            Add(950607, new UciMapError("42000", 950607));
            Add(950609, new UciMapError("42000", 950609));
            Add(950458, new UciMapError("S0001", 950458));
            Add(950459, new UciMapError("S0001", 950459));
            Add(950528, new UciMapError("S0001", 950528));
            Add(950529, new UciMapError("S0001", 950529));
            Add(950311, new UciMapError("S0002", 950311));
            Add(950313, new UciMapError("S0002", 950313));
            Add(950316, new UciMapError("S0002", 950316));
            Add(950390, new UciMapError("S0002", 950390));
            Add(950455, new UciMapError("S0002", 950455));
            Add(950545, new UciMapError("S0002", 950545));
            Add(950596, new UciMapError("S0002", 950596));
            Add(950597, new UciMapError("S0002", 950597));
            Add(950598, new UciMapError("S0002", 950598));
            Add(950599, new UciMapError("S0002", 950599));
            Add(950416, new UciMapError("S0021", 950416));
            Add(950570, new UciMapError("S0021", 950570));
            Add(950418, new UciMapError("S0022", 950418));
            Add(950425, new UciMapError("S0022", 950425));
            Add(950428, new UciMapError("S0022", 950428));
            Add(950522, new UciMapError("S0022", 950522));
            Add(950523, new UciMapError("S0022", 950523));
            // 50003 is the only code that gives S1008.
            Add(50003, new UciMapError("S1008", 50003));
            Add(950663, new UciMapError("S0011", 950663));
            Add(950664, new UciMapError("S0012", 950664));
            Add(950667, new UciMapError("S0022", 950667));
            // Last entry; 950051 is the only code that gives IA000.
            Add(950051, new UciMapError("IA000", 950051));
        }
    }//UciMapErrorCollection
}
