/*
 * Stores the DB2Error objects reported by a database operation and the DB2Exception types that
 * carry them to callers. The collection shifts each error's row number by an offset when the error
 * is added, so RowNumberOffset must be set before Add to take effect. Clear empties the list and
 * resets that offset. DB2Exception keeps a reference to one collection and a return code, and
 * builds its Message by formatting every error together with that code. It also round-trips both
 * values through serialization. Each class has its own copy of static trace helpers, which pack a
 * numeric function ID and forward entry, exit and data events to DB2Trace.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace IBM.Data.DB2
{
    /// <summary>
    /// A collection of DB2 error objects
    /// </summary>
    [Serializable]
    public sealed class DB2ErrorCollection : ICollection
    {
        /// <summary>
        /// Only emits an entry and an exit trace event under internal function number 194; the
        /// backing list is already created by its field initializer.
        /// </summary>
        internal DB2ErrorCollection()
        {
            //@ENTRY
            pdFncEntry(194);
            //@EXIT
            pdFncExit(194);
        }
        /// <summary>
        /// Added to an error's row number at the moment Add runs, so errors already stored keep the
        /// offset that was current when they were added.
        /// </summary>
        private int _iRowNumberOffset = 0;
        /// <summary>
        /// Write-only, and it changes nothing already stored. Example: with the offset set to 10,
        /// an error reporting row 3 is stored as row 13; setting the offset to 20 afterwards leaves
        /// it at 13.
        /// </summary>
        internal int RowNumberOffset
        {
            //@SET
            set
            {
                _iRowNumberOffset = value;
            }
        }

        /// <summary>
        /// Keeps errors in the order they were added; the indexer, CopyTo and the enumerator all
        /// read this list directly.
        /// </summary>
        private List<DB2Error> _items = new List<DB2Error>();

        #region ICollection Members

        /// <summary>
        /// Returns the collection itself as the lock object; since IsSynchronized reports false,
        /// callers sharing a collection across threads must lock on SyncRoot themselves.
        /// </summary>
        object ICollection.SyncRoot
        {
            get { return this; }
        }
        bool ICollection.IsSynchronized
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the number of error messages resulting from a DB2 operation.
        /// </summary>
        public int Count
        {
            //@GET
            get
            {
                // Writes the entry event, then an exit event that logs the current count as a
                // signed integer, and only then returns that count.
                pdApiEntry(1714);
                pdApiExit1(1714, 0, PD_TYPE_SINT, 0, _items.Count);
                return _items.Count;
            }
        }

        /// <summary>
        /// The Error element (item i) of the collection.
        /// </summary>
        public DB2Error this[int i]
        {
            //@GET
            get
            {
                // The index is traced before it is used. An index outside 0 to Count-1 throws
                // ArgumentOutOfRangeException from the list, after the exit event has already been
                // written.
                pdApiEntry1(1715, PD_TYPE_SINT, 0, i);
                pdApiExit(1715);
                return _items[i];
            }
        }
        //@METHOD_INTERNAL
        internal void Add(DB2Error error)
        {
            // Changes the caller's error object in place before storing it. Adding the same object
            // twice stores two references and applies the offset twice, and a null argument throws
            // NullReferenceException here before anything is stored.
            error._iRowNumber = error._iRowNumber + _iRowNumberOffset;
            _items.Add(error);
        }
        //@METHOD_PUBLIC
        public void CopyTo(Array array, int i)
        {
            // The target array is logged with the string type tag. Copying goes through the list's
            // non-generic ICollection.CopyTo, so a null array, a bad index or too little room
            // throws from the list after the entry event, and no exit event is written.
            pdApiEntry2(1716, PD_TYPE_STRING, 0, array, PD_TYPE_SINT, 0, i);
            ((ICollection)_items).CopyTo(array, i);
            pdApiExit(1716);
        }

        //@METHOD_PUBLIC
        public IEnumerator GetEnumerator()
        {
            // Returns the list's own enumerator. Adding to or clearing the collection while that
            // enumerator is in use makes its next MoveNext throw InvalidOperationException.
            pdApiEntry(1717);
            pdApiExit(1717);
            return _items.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Clears the collection.
        /// </summary>
        public void Clear()
        {
            pdApiEntry(1718);
            // The offset is reset together with the items, so a reused collection starts again
            // with no row shift on the next Add.
            _iRowNumberOffset = 0;
            _items.Clear();
            pdApiExit(1718);
        }


        /// <summary>
        /// Walks the errors in insertion order and stops at the first match. An empty collection
        /// yields false.
        /// </summary>
        internal bool ContainsCanNotGetScrollableCursorError
        {
            get
            {
                // foreach over this calls the public GetEnumerator, so every scan also writes that
                // method's trace events.
                foreach (DB2Error error in this)
                {
                    if (error.IsACanNotGetScrollableCursorError)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Same first-match scan as the property above, testing each error's update/delete
        /// concurrency flag; empty gives false.
        /// </summary>
        internal bool ContainsUpdateDeleteConcurrencyViolation
        {
            get
            {
                foreach (DB2Error error in this)
                {
                    if (error.IsUpdateDeleteConcurrencyViolation)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Same first-match scan again, testing each error's processing-canceled flag; empty gives
        /// false.
        /// </summary>
        internal bool ContainsProcessingCanceled
        {
            get
            {
                foreach (DB2Error error in this)
                {
                    if (error.IsProcessingCanceled)
                        return true;
                }
                return false;
            }
        }

        #region Trace helpers

        /// <summary>
        /// Shift binds tighter than OR, so each part sits in its own bit range: func in bits 0-15,
        /// cat from bit 16, comp from bit 19, prod from bit 27. Example for NMP_API_ID(1714):
        /// 3&lt;&lt;27 = 402653184, 84&lt;&lt;19 = 44040192, 3&lt;&lt;16 = 196608, and OR-ing in
        /// 1714 gives 446891698. A func of 65536 or more would spill into the cat bits.
        /// </summary>
        internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func)
        {
            return func | cat << 16 | comp << 19 | prod << 27;
        }

        /// <summary>
        /// Tags the ID with category 3 (external API). Every pdApi* helper goes through this.
        /// </summary>
        internal static uint NMP_API_ID(uint fnc)
        {
            return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc);
        }

        /// <summary>
        /// Tags the ID with category 2 (internal API). Every pdFnc* helper goes through this, so
        /// the same fnc number gives a different ID here than in NMP_API_ID.
        /// </summary>
        internal static uint NMP_FNC_ID(uint fnc)
        {
            return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc);
        }

        /// <summary>
        /// The pdApiEntry variants differ only in how many arguments they log. Each argument is a
        /// triple of a PD_TYPE_* tag, an int (0 at every call shown here) and the value, passed
        /// through unchanged.
        /// </summary>
        internal static void pdApiEntry(uint fnc)
        {
            DB2Trace.PDEntry(NMP_API_ID(fnc));
        }

        internal static void pdApiEntry1(uint fnc, uint t1, int s1, object d1)
        {
            DB2Trace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1);
        }

        internal static void pdApiEntry2(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            DB2Trace.PDEntry2(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2);
        }

        internal static void pdApiEntry3(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
        {
            DB2Trace.PDEntry3(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }

        internal static void pdApiEntry4(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
        {
            DB2Trace.PDEntry4(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
        }

        internal static void pdApiEntry5(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5)
        {
            DB2Trace.PDEntry5(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
        }

        internal static void pdApiEntry7(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5, uint t6, int s6, object d6, uint t7, int s7, object d7)
        {
            DB2Trace.PDEntry7(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5, t6, s6, d6, t7, s7, d7);
        }

        /// <summary>
        /// Exit helpers always pass an error code of 0. This one and the other non-RC exits also
        /// report return code 0, while the RC and numbered variants pass the caller's rc.
        /// </summary>
        internal static void pdApiExit(uint fnc)
        {
            ulong errorCode = 0;
            DB2Trace.PDExit(NMP_API_ID(fnc), 0, errorCode);
        }

        internal static void pdApiExitRC(uint fnc, int rc)
        {
            ulong errorCode = 0;
            DB2Trace.PDExit(NMP_API_ID(fnc), rc, errorCode);
        }

        internal static void pdApiExit1(uint fnc, int rc, uint t1, int s1, object d1)
        {
            ulong errorCode = 0;
            DB2Trace.PDExit1(NMP_API_ID(fnc), rc, errorCode, t1, s1, d1);
        }

        internal static void pdApiExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            ulong errorCode = 0;
            DB2Trace.PDExit2(NMP_API_ID(fnc), rc, errorCode, t1, s1, d1, t2, s2, d2);
        }

        internal static void pdApiExit3(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
        {
            ulong errorCode = 0;
            DB2Trace.PDExit3(NMP_API_ID(fnc), rc, errorCode, t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }

        /// <summary>
        /// Logs a bare probe point under the API ID with an empty string as its one argument.
        /// </summary>
        internal static void pdApiData(uint fnc, uint probe)
        {
            DB2Trace.PDData1(NMP_API_ID(fnc), probe, PD_TYPE_STRING, 0, string.Empty);
        }

        /// <summary>
        /// Numbered data helpers log a probe number plus one to four argument triples under the
        /// external-API ID.
        /// </summary>
        internal static void pdApiData1(uint fnc, uint probe, uint t1, int s1, object d1)
        {
            DB2Trace.PDData1(NMP_API_ID(fnc), probe, t1, s1, d1);
        }

        internal static void pdApiData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            DB2Trace.PDData2(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
        }

        internal static void pdApiData3(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
        {
            DB2Trace.PDData3(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }

        internal static void pdApiData4(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
        {
            DB2Trace.PDData4(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
        }

        /// <summary>
        /// The pdFnc* variants mirror the pdApi* ones but use the internal-category ID from
        /// NMP_FNC_ID.
        /// </summary>
        internal static void pdFncEntry(uint fnc)
        {
            DB2Trace.PDEntry(NMP_FNC_ID(fnc));
        }

        internal static void pdFncEntry1(uint fnc, uint t1, int s1, object oData1)
        {
            DB2Trace.PDEntry1(NMP_FNC_ID(fnc), t1, s1, oData1);
        }

        internal static void pdFncEntry2(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2)
        {
            DB2Trace.PDEntry2(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2);
        }

        internal static void pdFncEntry3(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3)
        {
            DB2Trace.PDEntry3(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3);
        }

        internal static void pdFncEntry4(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4)
        {
            DB2Trace.PDEntry4(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4);
        }

        internal static void pdFncEntry5(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4, uint t5, int s5, object oData5)
        {
            DB2Trace.PDEntry5(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4, t5, s5, oData5);
        }

        /// <summary>
        /// Reports return code 0 and error code 0, matching pdFncEntry for constructor traces such
        /// as number 194.
        /// </summary>
        internal static void pdFncExit(uint fnc)
        {
            ulong errorCode = 0;
            DB2Trace.PDExit(NMP_FNC_ID(fnc), 0, errorCode);
        }

        internal static void pdFncExitRC(uint fnc, int rc)
        {
            ulong errorCode = 0;
            DB2Trace.PDExit(NMP_FNC_ID(fnc), rc, errorCode);
        }

        internal static void pdFncExit1(uint fnc, int rc, uint t1, int s1, object d1)
        {
            ulong errorCode = 0;
            DB2Trace.PDExit1(NMP_FNC_ID(fnc), rc, errorCode, t1, s1, d1);
        }

        internal static void pdFncExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            ulong errorCode = 0;
            DB2Trace.PDExit2(NMP_FNC_ID(fnc), rc, errorCode, t1, s1, d1, t2, s2, d2);
        }

        internal static void pdFncExit3(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
        {
            ulong errorCode = 0;
            DB2Trace.PDExit3(NMP_FNC_ID(fnc), rc, errorCode, t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }

        /// <summary>
        /// Unlike pdApiData, the bare probe carries the literal text "PROBE ONLY" as its argument.
        /// </summary>
        internal static void pdFncData(uint fnc, uint probe)
        {
            DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, PD_TYPE_STRING, 0, "PROBE ONLY");
        }

        internal static void pdFncData1(uint fnc, uint probe, uint t1, int s1, object d1)
        {
            DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, t1, s1, d1);
        }

        internal static void pdFncData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            DB2Trace.PDData2(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
        }

        internal static void pdFncData3(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
        {
            DB2Trace.PDData3(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }

        internal static void pdFncData4(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
        {
            DB2Trace.PDData4(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
        }

        internal static void pdFncData5(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5)
        {
            DB2Trace.PDData5(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
        }

        /// <summary>
        /// Builds its ID with NMP_API_ID, so the stack trace is tagged with the external-API
        /// category like the pdApi helpers.
        /// </summary>
        internal static void pdFncStackTrace(uint fnc, uint probe)
        {
            DB2Trace.PDStackTrace(NMP_API_ID(fnc), probe);
        }

        internal static void pdTraceCodePath(uint nbit)
        {
        }

        /// <summary>
        /// These static fields are not readonly; the ID and category values are read on every
        /// NMP_API_ID or NMP_FNC_ID call, and the PD_TYPE_* values are the type tags in trace
        /// argument triples.
        /// </summary>
        internal static uint ECF_ID_CAT_INTERNAL_API = 2;
        internal static uint ECF_ID_CAT_EXTERNAL_API = 3;
        internal static uint PROD_DB2 = 3;
        internal static uint SQLT_NMP = 84;
        internal static uint ECF_ID_CAT_SHIFT = 16;
        internal static uint ECF_ID_COMP_SHIFT = 19;
        internal static uint ECF_ID_PROD_SHIFT = 27;
        internal static uint PD_TYPE_BOOL = 34;
        internal static uint PD_TYPE_STRING = 6;
        internal static uint PD_TYPE_SINT = 13;
        internal static uint PD_TYPE_UINT = 3;
        internal static uint PD_TYPE_PTR = 1;
        internal static uint PD_TYPE_HEXDUMP = 4;
        internal static uint PD_TYPE_DECIMAL = 35;
        internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 178257923;

        #endregion

    }//@CLASS_END

    /// <summary>
    /// A base exception for the DB2 exceptions.
    /// </summary>
    /// <include file='doc/DB2Exception.cs.xdoc' path='docs/doc[@for="DB2Exception.DB2Exception"]/*' />
    [Serializable]
    public class DB2Exception : System.Data.Common.DbException
    {
        /// <summary>
        /// Return code from the failing call; it is written into every line of Message and is
        /// serialized under "db2Retcode".
        /// </summary>
        private DB232.RETCODE _retcode;
        /// <summary>
        /// The field initializer's empty collection is replaced by every constructor. The two
        /// internal constructors keep the caller's collection by reference, so a later Clear or Add
        /// on it changes what this exception reports.
        /// </summary>
        private DB2ErrorCollection db2Errors = new DB2ErrorCollection();

        /// <include file='doc/DB2Exception.cs.xdoc' path='docs/doc[@for="DB2Exception.DB2Exception4"]/*' />
        internal DB2Exception(DB2ErrorCollection errors, DB232.RETCODE retcode)
        {
            //@ENTRY
            pdFncEntry(151);
            // No null check: a null collection is stored as given, and Message then throws
            // NullReferenceException when it reads Errors.Count.
            this.db2Errors = errors;
            this._retcode = retcode;
            //@EXIT
            pdFncExit(151);
        }

        /// <include file='doc/DB2Exception.cs.xdoc' path='docs/doc[@for="DB2Exception.DB2Exception3"]/*' />
        internal DB2Exception(DB2ErrorCollection errors, DB232.RETCODE retcode, string message, Exception inner)
            : base(message, inner)
        {
            //@ENTRY
            pdFncEntry(559);
            // The message and inner exception go to DbException. Message below is overridden and
            // never reads the base message, so the text passed here does not show up through
            // Message.
            this.db2Errors = errors;
            this._retcode = retcode;
            //@EXIT
            pdFncExit(559);
        }

        /// <include file='doc/DB2Exception.cs.xdoc' path='docs/doc[@for="DB2Exception.DB2Exception1"]/*' />
        internal DB2Exception(System.Runtime.Serialization.SerializationInfo si, System.Runtime.Serialization.StreamingContext sc)
            : base(si, sc)
        {
            //@ENTRY
            pdFncEntry(152);
            // The keys must match the ones GetObjectData writes. The collection is [Serializable],
            // so its list and its row offset come back with it.
            _retcode = (DB232.RETCODE)si.GetValue("db2Retcode", typeof(DB232.RETCODE));
            db2Errors = (DB2ErrorCollection)si.GetValue("db2Errors", typeof(DB2ErrorCollection));
            //@EXIT
            pdFncExit(152);
        }


        /// <summary>
        /// A collection of errors returning from the database operation.
        /// </summary>
        public DB2ErrorCollection Errors
        {
            //@GET
            get
            {
                pdApiEntry(1719);
                pdApiExit(1719);
                // Returns the live collection, not a copy.
                return db2Errors;
            }
        }

        /// <summary>
        /// Gets a description of each error that occurred, one per line.
        /// </summary>
        public override string Message
        {
            //@GET
            get
            {
                pdApiEntry(396);
                // Reading the count through Errors and Count writes trace events for both getters.
                int count = Errors.Count;
                if (0 < count)
                {
                    StringBuilder msgBuilder = new StringBuilder();
                    // One formatted line per error, joined with CRLF and with none after the last.
                    // Example: two errors give "line0\r\nline1", each line being the
                    // DB2_ExceptionMessage resource filled with the return-code text, the error's
                    // SQLState and its message.
                    for (int i = 0; i < count; i++)
                    {
                        // Reads the field directly, skipping the traced Errors getter used for the
                        // count.
                        DB2Error err = this.db2Errors[i];
                        if (i > 0)
                        {
                            msgBuilder.Append("\r\n");
                        }
                        msgBuilder.Append(Res.GetString("DB2_ExceptionMessage", new string[3] { DB232.ConvertRetcodeToString(_retcode), err.SQLState, err.Message }));
                    }

                    // The joined text is only built an extra time for the trace when tracing is
                    // on, and the exit event is written only inside this branch.
                    if (DB2Trace.IsTraceOn()) // pdtrcchk
                    {
                        pdApiData1(396, 20, PD_TYPE_STRING, 0, msgBuilder.ToString());
                        pdApiExit(396);
                    }
                    return msgBuilder.ToString();
                }
                else
                {
                    pdApiExit(396);
                    // With no errors, the text comes from the DB2_ExceptionNoInfoMsg resource,
                    // filled with the return-code text alone.
                    return Res.GetString("DB2_ExceptionNoInfoMsg", new string[1] { DB232.ConvertRetcodeToString(_retcode) });
                }
            }
        }

        /// <summary>
        /// See GetObjectData overriden method.
        /// </summary>
        [System.Security.SecurityCritical]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo si, System.Runtime.Serialization.StreamingContext context)
        {
            // Checked before anything is added, so a null argument leaves no partial data.
            if (si == null)
            {
                throw new ArgumentNullException("si");
            }
            // Both values are written under the keys the serialization constructor reads, and then
            // the base class adds its own exception data.
            si.AddValue("db2Retcode", _retcode, typeof(DB232.RETCODE));
            si.AddValue("db2Errors", db2Errors, typeof(DB2ErrorCollection));
            base.GetObjectData(si, context);
        }

        #region Trace helpers

        /// <summary>
        /// Identical to the packing in DB2ErrorCollection. The two copies are separate, so a change
        /// to one is not seen by the other, and both must produce the same IDs for a given function
        /// number.
        /// </summary>
        internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func)
        {
            return func | cat << 16 | comp << 19 | prod << 27;
        }

        /// <summary>
        /// External-API category, used by the Errors and Message getters (1719 and 396).
        /// </summary>
        internal static uint NMP_API_ID(uint fnc)
        {
            return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc);
        }

        /// <summary>
        /// Internal category, used by the constructor traces (151, 559, 152).
        /// </summary>
        internal static uint NMP_FNC_ID(uint fnc)
        {
            return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc);
        }

        /// <summary>
        /// Forwards to DB2Trace exactly as the collection's helpers of the same name do.
        /// </summary>
        internal static void pdApiEntry(uint fnc)
        {
            DB2Trace.PDEntry(NMP_API_ID(fnc));
        }

        internal static void pdApiEntry1(uint fnc, uint t1, int s1, object d1)
        {
            DB2Trace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1);
        }

        internal static void pdApiEntry2(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            DB2Trace.PDEntry2(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2);
        }

        internal static void pdApiEntry3(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
        {
            DB2Trace.PDEntry3(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }

        internal static void pdApiEntry4(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
        {
            DB2Trace.PDEntry4(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
        }

        internal static void pdApiEntry5(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5)
        {
            DB2Trace.PDEntry5(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
        }

        internal static void pdApiEntry7(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5, uint t6, int s6, object d6, uint t7, int s7, object d7)
        {
            DB2Trace.PDEntry7(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5, t6, s6, d6, t7, s7, d7);
        }

        /// <summary>
        /// Same zero return-code and zero error-code exit as the collection's version.
        /// </summary>
        internal static void pdApiExit(uint fnc)
        {
            ulong errorCode = 0;
            DB2Trace.PDExit(NMP_API_ID(fnc), 0, errorCode);
        }

        internal static void pdApiExitRC(uint fnc, int rc)
        {
            ulong errorCode = 0;
            DB2Trace.PDExit(NMP_API_ID(fnc), rc, errorCode);
        }

        internal static void pdApiExit1(uint fnc, int rc, uint t1, int s1, object d1)
        {
            ulong errorCode = 0;
            DB2Trace.PDExit1(NMP_API_ID(fnc), rc, errorCode, t1, s1, d1);
        }

        internal static void pdApiExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            ulong errorCode = 0;
            DB2Trace.PDExit2(NMP_API_ID(fnc), rc, errorCode, t1, s1, d1, t2, s2, d2);
        }

        internal static void pdApiExit3(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
        {
            ulong errorCode = 0;
            DB2Trace.PDExit3(NMP_API_ID(fnc), rc, errorCode, t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }

        /// <summary>
        /// Bare API probe carrying an empty string.
        /// </summary>
        internal static void pdApiData(uint fnc, uint probe)
        {
            DB2Trace.PDData1(NMP_API_ID(fnc), probe, PD_TYPE_STRING, 0, string.Empty);
        }

        internal static void pdApiData1(uint fnc, uint probe, uint t1, int s1, object d1)
        {
            DB2Trace.PDData1(NMP_API_ID(fnc), probe, t1, s1, d1);
        }

        internal static void pdApiData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            DB2Trace.PDData2(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
        }

        internal static void pdApiData3(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
        {
            DB2Trace.PDData3(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }

        internal static void pdApiData4(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
        {
            DB2Trace.PDData4(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
        }

        internal static void pdFncEntry(uint fnc)
        {
            DB2Trace.PDEntry(NMP_FNC_ID(fnc));
        }

        internal static void pdFncEntry1(uint fnc, uint t1, int s1, object oData1)
        {
            DB2Trace.PDEntry1(NMP_FNC_ID(fnc), t1, s1, oData1);
        }

        internal static void pdFncEntry2(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2)
        {
            DB2Trace.PDEntry2(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2);
        }

        internal static void pdFncEntry3(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3)
        {
            DB2Trace.PDEntry3(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3);
        }

        internal static void pdFncEntry4(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4)
        {
            DB2Trace.PDEntry4(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4);
        }

        internal static void pdFncEntry5(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4, uint t5, int s5, object oData5)
        {
            DB2Trace.PDEntry5(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4, t5, s5, oData5);
        }

        internal static void pdFncExit(uint fnc)
        {
            ulong errorCode = 0;
            DB2Trace.PDExit(NMP_FNC_ID(fnc), 0, errorCode);
        }

        internal static void pdFncExitRC(uint fnc, int rc)
        {
            ulong errorCode = 0;
            DB2Trace.PDExit(NMP_FNC_ID(fnc), rc, errorCode);
        }

        internal static void pdFncExit1(uint fnc, int rc, uint t1, int s1, object d1)
        {
            ulong errorCode = 0;
            DB2Trace.PDExit1(NMP_FNC_ID(fnc), rc, errorCode, t1, s1, d1);
        }

        internal static void pdFncExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            ulong errorCode = 0;
            DB2Trace.PDExit2(NMP_FNC_ID(fnc), rc, errorCode, t1, s1, d1, t2, s2, d2);
        }

        internal static void pdFncExit3(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
        {
            ulong errorCode = 0;
            DB2Trace.PDExit3(NMP_FNC_ID(fnc), rc, errorCode, t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }

        /// <summary>
        /// Bare internal probe carrying the literal "PROBE ONLY".
        /// </summary>
        internal static void pdFncData(uint fnc, uint probe)
        {
            DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, PD_TYPE_STRING, 0, "PROBE ONLY");
        }

        internal static void pdFncData1(uint fnc, uint probe, uint t1, int s1, object d1)
        {
            DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, t1, s1, d1);
        }

        internal static void pdFncData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            DB2Trace.PDData2(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
        }

        internal static void pdFncData3(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
        {
            DB2Trace.PDData3(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }

        internal static void pdFncData4(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
        {
            DB2Trace.PDData4(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
        }

        internal static void pdFncData5(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5)
        {
            DB2Trace.PDData5(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
        }

        /// <summary>
        /// Uses the API ID, as in the collection's copy.
        /// </summary>
        internal static void pdFncStackTrace(uint fnc, uint probe)
        {
            DB2Trace.PDStackTrace(NMP_API_ID(fnc), probe);
        }

        internal static void pdTraceCodePath(uint nbit)
        {
        }

        /// <summary>
        /// A second, separate set of mutable statics with the same values as those in
        /// DB2ErrorCollection.
        /// </summary>
        internal static uint ECF_ID_CAT_INTERNAL_API = 2;
        internal static uint ECF_ID_CAT_EXTERNAL_API = 3;
        internal static uint PROD_DB2 = 3;
        internal static uint SQLT_NMP = 84;
        internal static uint ECF_ID_CAT_SHIFT = 16;
        internal static uint ECF_ID_COMP_SHIFT = 19;
        internal static uint ECF_ID_PROD_SHIFT = 27;
        internal static uint PD_TYPE_BOOL = 34;
        internal static uint PD_TYPE_STRING = 6;
        internal static uint PD_TYPE_SINT = 13;
        internal static uint PD_TYPE_UINT = 3;
        internal static uint PD_TYPE_PTR = 1;
        internal static uint PD_TYPE_HEXDUMP = 4;
        internal static uint PD_TYPE_DECIMAL = 35;
        internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 178257923;

        #endregion

    }//@CLASS_END

    /// <summary>
    /// An exception is thrown when the operation requires a transaction, 
    /// but the connection is not in a local transaction.
    /// </summary>
    [Serializable]
    public sealed class DB2NotInTransactionException : DB2Exception
    {
        /// <summary>
        /// Adds no state; the errors and return code are handled by DB2Exception.
        /// </summary>
        internal DB2NotInTransactionException(DB2ErrorCollection errors, DB232.RETCODE retcode)
            : base(errors, retcode)
        {
        }

        /// <summary>
        /// Private, yet still reached when the type is deserialized, since .NET serialization looks
        /// this constructor up by its signature.
        /// </summary>
        private DB2NotInTransactionException(System.Runtime.Serialization.SerializationInfo si, System.Runtime.Serialization.StreamingContext sc)
            : base(si, sc)
        {
        }


        /// <summary>
        /// Gets the not-in-transaction notice followed by the description of each error.
        /// </summary>
        public override string Message
        {
            //@GET
            get
            {
                pdApiEntry(1720);
                // The resource is looked up for the culture returned by ODC.GetCultureInfo. Its
                // text is joined by one space to the full per-error text from the base, e.g.
                // notice + " " + "line0\r\nline1"; with no errors, the base's no-info text follows
                // instead.
                string msg = Res.GetString(ODC.GetCultureInfo(), "DB2_NotInTransaction") + " " + base.Message;
                pdApiExit1(1720, 0, PD_TYPE_STRING, 0, msg);
                return msg;
            }
        }

    }//@CLASS_END

    /// <summary>
    /// An exception is thrown when the rounding mode of the connection is different
    /// from the rounding mode of the database server.
    /// </summary>
    [Serializable]
    public sealed class DB2RoundingModeException : DB2Exception
    {
        /// <summary>
        /// Adds no members; Message and serialization are inherited unchanged from DB2Exception.
        /// </summary>
        internal DB2RoundingModeException(DB2ErrorCollection errors, DB232.RETCODE retcode)
            : base(errors, retcode)
        {
        }//@CTOR_END

        /// <summary>
        /// Needed so that deserialization can rebuild this subtype through the base constructor.
        /// </summary>
        private DB2RoundingModeException(System.Runtime.Serialization.SerializationInfo si, System.Runtime.Serialization.StreamingContext sc)
            : base(si, sc)
        {
        }//@CTOR_END
    }
}
