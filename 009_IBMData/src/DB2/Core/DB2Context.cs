/*
 * Keeps a per-thread context that hands out DB2Command objects over one unpooled connection, and
 * wraps the trace calls used across the driver. SetupInternalContext must run first on a thread:
 * it finds or creates the DB2ContextInternal for a native thread ID and binds the current managed
 * thread to that same object. GetCommand then reaches the context through the managed thread and
 * opens its connection on first use. The clear and destroy methods reset, unbind or drop the
 * context. The pd* helpers pack a function number into a trace ID and forward it to DB2Trace.
 */
using System;
using System.Collections;
using System.Security.Permissions;
using System.Collections.Generic;
using System.Threading;

namespace IBM.Data.DB2
{
	public sealed class DB2Context
	{
		/// <summary>
		/// Contexts keyed by native thread ID. An entry stays after ClearNativeInternalContext and
		/// goes only in DestroyInternalContext.
		/// </summary>
		private static Dictionary<IntPtr, DB2ContextInternal> hashNativeContext;
		/// <summary>
		/// Maps each managed thread to the same DB2ContextInternal object that is stored under its
		/// native ID, so a change made through either map is seen through both.
		/// </summary>
		private static Dictionary<Thread, DB2ContextInternal> hashManagedContext;
		/// <summary>
		/// Set by ForceGCOnExit, reset to false by every DB2ContextInternal.GetCommand and read by
		/// NeedGCOnExit.
		/// </summary>
		private static bool _bGCOnExit = false;
		internal static uint ECF_ID_CAT_INTERNAL_API = 2;
		internal static uint ECF_ID_CAT_EXTERNAL_API = 3;
		internal static uint PROD_DB2 = 3; // db2
		internal static uint SQLT_NMP = 84; // net component 
		/// <summary>
		/// Bit positions used by ECF_ID_PACK: category at bit 16, component at bit 19, product at
		/// bit 27.
		/// </summary>
		internal static uint ECF_ID_CAT_SHIFT = 16;
		internal static uint ECF_ID_COMP_SHIFT = 19;
		internal static uint ECF_ID_PROD_SHIFT = 27;
		// pure code from sql1028c.h
		internal static uint PD_TYPE_BOOL = 34;
		internal static uint PD_TYPE_STRING = 6;
		internal static uint PD_TYPE_SINT = 13;
		internal static uint PD_TYPE_UINT = 3;
		internal static uint PD_TYPE_PTR = 1;
		internal static uint PD_TYPE_HEXDUMP = 4;
		internal static uint PD_TYPE_DECIMAL = 35;
		internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 178257923; // pdNMPConnectionString

		static DB2Context()
		{
			hashNativeContext = new Dictionary<IntPtr, DB2ContextInternal>();
			hashManagedContext = new Dictionary<Thread, DB2ContextInternal>();
		}

		/// <summary>
		/// Reuses an existing context for the native thread, so a repeated setup keeps its
		/// connection and tracked readers; only the TrackReaders flag is overwritten.
		/// </summary>
		public static void SetupInternalContext(IntPtr nativeThreadID, bool trackReaders)
		{
			DB2Context.pdApiEntry2(230, PD_TYPE_PTR, 0, nativeThreadID, PD_TYPE_BOOL, 0, trackReaders);
			DB2Context.DB2ContextInternal ctx = null;
			// The native map is locked and released before the managed map is locked, so this
			// method never holds both locks at once.
			lock (((ICollection)hashNativeContext).SyncRoot)
			{
				if (hashNativeContext.ContainsKey(nativeThreadID))
					ctx = hashNativeContext[nativeThreadID];

				if (ctx == null)
				{
					ctx = new DB2ContextInternal();
					hashNativeContext[nativeThreadID] = ctx;
				}
			}

			lock (((ICollection)hashManagedContext).SyncRoot)
				hashManagedContext[Thread.CurrentThread] = ctx;
			ctx.TrackReaders = trackReaders;

			DB2Context.pdApiExit(230);
		}

		public static bool NeedGCOnExit()
		{
			DB2Context.pdApiEntry(436);
			DB2Context.pdApiExit1(436, 0, PD_TYPE_BOOL, 0, _bGCOnExit);
			return _bGCOnExit;
		}

		public static void ForceGCOnExit()
		{
			DB2Context.pdApiEntry(437);
			_bGCOnExit = true;
			DB2Context.pdApiExit(437);
		}

		/// <summary>
		/// Only unbinds the calling managed thread; the native-ID entry stays, so the context can
		/// still be reached by its native thread ID.
		/// </summary>
		public static void ClearManagedInternalContext()
		{
			DB2Context.pdApiEntry(239);
			lock (((ICollection)hashManagedContext).SyncRoot)
			{
				if (hashManagedContext.ContainsKey(Thread.CurrentThread))
				{
					DB2ContextInternal ctx = hashManagedContext[Thread.CurrentThread];
					// When readers are tracked, the context is left untouched here, so its readers
					// and connection stay open after the thread is unbound;
					// ClearNativeInternalContext or DestroyInternalContext closes them later.
					if (!ctx.TrackReaders) ctx.Clear();
					hashManagedContext.Remove(Thread.CurrentThread);
					ctx = null;
				}
			}
			DB2Context.pdApiExit(239);
		}

		/// <summary>
		/// Closes tracked readers and the connection but keeps the entry and its connection object,
		/// so a later GetCommand on the same context reopens that connection.
		/// </summary>
		public static void ClearNativeInternalContext(IntPtr nativeThreadID)
		{
			DB2Context.pdApiEntry(238);
			lock (((ICollection)hashNativeContext).SyncRoot)
			{
				if (hashNativeContext.ContainsKey(nativeThreadID))
				{
					DB2ContextInternal ctx = hashNativeContext[nativeThreadID];
					ctx.Clear();
					ctx.TrackReaders = false;
				}
			}
			DB2Context.pdApiExit(238);
		}

		/// <summary>
		/// Unlike ClearNativeInternalContext, Close also drops the connection reference, and the
		/// entry is removed. Any managed thread still bound to this context keeps its reference in
		/// the managed map.
		/// </summary>
		public static void DestroyInternalContext(IntPtr nativeThreadID)
		{
			DB2Context.pdApiEntry1(438, PD_TYPE_PTR, 0, nativeThreadID);
			lock (((ICollection)hashNativeContext).SyncRoot)
			{
				if (hashNativeContext.ContainsKey(nativeThreadID))
				{
					DB2ContextInternal ctx = hashNativeContext[nativeThreadID];
					ctx.Close();
					ctx.TrackReaders = false;
					hashNativeContext.Remove(nativeThreadID);
				}
			}
			DB2Context.pdApiExit(438);
		}

		public static DB2Command GetCommand()
		{
			DB2Context.pdApiEntry(229);
			DB2ContextInternal ctx;
			lock (((ICollection)hashManagedContext).SyncRoot)
				ctx = hashManagedContext[Thread.CurrentThread];
			DB2Command cmd = ctx.GetCommand();
			DB2Context.pdApiExit(229);
			return cmd;
		}

		// Trace buffer entry/exit/data for external/internal API/functions
		//
		// API ID for probes
		internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func)
		{
			// Example: NMP_API_ID(230) is 3<<27 (402653184) | 84<<19 (44040192) | 3<<16 (196608) |
			// 230, giving 446890214. Fields only stay apart while func is below 65536 and cat
			// below 8.
			return (((((prod) << (int)ECF_ID_PROD_SHIFT) |
				((comp) << (int)ECF_ID_COMP_SHIFT)) |
				((cat) << (int)ECF_ID_CAT_SHIFT)) | (func));
		}

		// external API functions, have component = SQLT_NMP and cat = ECF_ID_CAT_EXTERNAL_API
		internal static uint NMP_API_ID(uint fnc)
		{
			// Differs from NMP_FNC_ID only in the category, 3 here against 2, so an API and a
			// function with the same number get different trace IDs.
			return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc);
		}
		internal static uint NMP_FNC_ID(uint fnc)
		{
			return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc);
		}

		// external API. It uses external API ID and can access driver diagnostic buffer.
		internal static void pdApiEntry(uint fnc)
		{
			DB2Trace.PDEntry(NMP_API_ID(fnc));
		}
		internal static void pdApiEntry1(uint fnc, uint t1, int s1, Object d1)
		{
			DB2Trace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1);
		}
		internal static void pdApiEntry2(uint fnc, uint t1, int s1, Object d1, uint t2, int s2, Object d2)
		{
			DB2Trace.PDEntry2(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2);
		}
		internal static void pdApiEntry3(uint fnc, uint t1, int s1, Object d1, uint t2, int s2, Object d2, uint t3, int s3, Object d3)
		{
			DB2Trace.PDEntry3(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3);
		}
		internal static void pdApiEntry4(uint fnc, uint t1, int s1, Object d1, uint t2, int s2, Object d2, uint t3, int s3, Object d3, uint t4, int s4, Object d4)
		{
			DB2Trace.PDEntry4(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
		}
		internal static void pdApiEntry5(uint fnc, uint t1, int s1, Object d1, uint t2, int s2, Object d2, uint t3, int s3, Object d3, uint t4, int s4, Object d4, uint t5, int s5, Object d5)
		{
			DB2Trace.PDEntry5(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
		}
		internal static void pdApiEntry7(uint fnc, uint t1, int s1, Object d1, uint t2, int s2, Object d2, uint t3, int s3, Object d3, uint t4, int s4, Object d4, uint t5, int s5, Object d5, uint t6, int s6, Object d6, uint t7, int s7, Object d7)
		{
			DB2Trace.PDEntry7(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5, t6, s6, d6, t7, s7, d7);
		}
		internal static void pdApiExit(uint fnc)
		{
			ulong nullPtr = 0;
			// Exit probes without a return code report 0 and a zero pointer.
			DB2Trace.PDExit(NMP_API_ID(fnc), 0, nullPtr);
		}
		internal static void pdApiExitRC(uint fnc, int rc)
		{
			ulong nullPtr = 0;
			DB2Trace.PDExit(NMP_API_ID(fnc), rc, nullPtr);
		}
		internal static void pdApiExit1(uint fnc, int rc, uint t1, int s1, Object d1)
		{
			ulong nullPtr = 0;
			DB2Trace.PDExit1(NMP_API_ID(fnc), rc, nullPtr, t1, s1, d1);
		}
		internal static void pdApiExit2(uint fnc, int rc, uint t1, int s1, Object d1, uint t2, int s2, Object d2)
		{
			ulong nullPtr = 0;
			DB2Trace.PDExit2(NMP_API_ID(fnc), rc, nullPtr, t1, s1, d1, t2, s2, d2);
		}
		internal static void pdApiExit3(uint fnc, int rc, uint t1, int s1, Object d1, uint t2, int s2, Object d2, uint t3, int s3, Object d3)
		{
			ulong nullPtr = 0;
			DB2Trace.PDExit3(NMP_API_ID(fnc), rc, nullPtr, t1, s1, d1, t2, s2, d2, t3, s3, d3);
		}
		internal static void pdApiData(uint fnc, uint probe)
		{
			// A probe with no payload still sends one string item, the empty string.
			DB2Trace.PDData1(NMP_API_ID(fnc), probe, PD_TYPE_STRING, 0, String.Empty);
		}
		internal static void pdApiData1(uint fnc, uint probe, uint t1, int s1, Object d1)
		{
			DB2Trace.PDData1(NMP_API_ID(fnc), probe, t1, s1, d1);
		}
		internal static void pdApiData2(uint fnc, uint probe, uint t1, int s1, Object d1, uint t2, int s2, Object d2)
		{
			DB2Trace.PDData2(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
		}
		internal static void pdApiData3(uint fnc, uint probe, uint t1, int s1, Object d1, uint t2, int s2, Object d2, uint t3, int s3, Object d3)
		{
			DB2Trace.PDData3(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
		}
		internal static void pdApiData4(uint fnc, uint probe, uint t1, int s1, Object d1, uint t2, int s2, Object d2, uint t3, int s3, Object d3, uint t4, int s4, Object d4)
		{
			DB2Trace.PDData4(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
		}


		// internal function. It uses internal function ID and cannot access driver diagonstic buffer.
		internal static void pdFncEntry(uint fnc)
		{
			DB2Trace.PDEntry(NMP_FNC_ID(fnc));
		}
		internal static void pdFncEntry1(uint fnc, uint t1, int s1, Object oData1)
		{
			DB2Trace.PDEntry1(NMP_FNC_ID(fnc), t1, s1, oData1);
		}
		internal static void pdFncEntry2(uint fnc, uint t1, int s1, Object oData1, uint t2, int s2, Object oData2)
		{
			DB2Trace.PDEntry2(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2);
		}
		internal static void pdFncEntry3(uint fnc, uint t1, int s1, Object oData1, uint t2, int s2, Object oData2, uint t3, int s3, Object oData3)
		{
			DB2Trace.PDEntry3(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3);
		}
		internal static void pdFncEntry4(uint fnc, uint t1, int s1, Object oData1, uint t2, int s2, Object oData2, uint t3, int s3, Object oData3, uint t4, int s4, Object oData4)
		{
			DB2Trace.PDEntry4(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4);
		}
		internal static void pdFncEntry5(uint fnc, uint t1, int s1, Object oData1, uint t2, int s2, Object oData2, uint t3, int s3, Object oData3, uint t4, int s4, Object oData4, uint t5, int s5, Object oData5)
		{
			DB2Trace.PDEntry5(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4, t5, s5, oData5);
		}
		internal static void pdFncExit(uint fnc)
		{
			ulong nullPtr = 0;
			DB2Trace.PDExit(NMP_FNC_ID(fnc), 0, nullPtr);
		}
		internal static void pdFncExitRC(uint fnc, int rc)
		{
			ulong nullPtr = 0;
			DB2Trace.PDExit(NMP_FNC_ID(fnc), rc, nullPtr);
		}
		internal static void pdFncExit1(uint fnc, int rc, uint t1, int s1, Object d1)
		{
			ulong nullPtr = 0;
			DB2Trace.PDExit1(NMP_FNC_ID(fnc), rc, nullPtr, t1, s1, d1);
		}
		internal static void pdFncExit2(uint fnc, int rc, uint t1, int s1, Object d1, uint t2, int s2, Object d2)
		{
			ulong nullPtr = 0;
			DB2Trace.PDExit2(NMP_FNC_ID(fnc), rc, nullPtr, t1, s1, d1, t2, s2, d2);
		}
		internal static void pdFncExit3(uint fnc, int rc, uint t1, int s1, Object d1, uint t2, int s2, Object d2, uint t3, int s3, Object d3)
		{
			ulong nullPtr = 0;
			DB2Trace.PDExit3(NMP_FNC_ID(fnc), rc, nullPtr, t1, s1, d1, t2, s2, d2, t3, s3, d3);
		}
		internal static void pdFncData(uint fnc, uint probe)
		{
			// Unlike pdApiData, the payload-less function probe sends the text "PROBE ONLY".
			DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, PD_TYPE_STRING, 0, "PROBE ONLY");
		}
		internal static void pdFncData1(uint fnc, uint probe, uint t1, int s1, Object d1)
		{
			DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, t1, s1, d1);
		}
		internal static void pdFncData2(uint fnc, uint probe, uint t1, int s1, Object d1, uint t2, int s2, Object d2)
		{
			DB2Trace.PDData2(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
		}
		internal static void pdFncData3(uint fnc, uint probe, uint t1, int s1, Object d1, uint t2, int s2, Object d2, uint t3, int s3, Object d3)
		{
			DB2Trace.PDData3(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
		}
		internal static void pdFncData4(uint fnc, uint probe, uint t1, int s1, Object d1, uint t2, int s2, Object d2, uint t3, int s3, Object d3, uint t4, int s4, Object d4)
		{
			DB2Trace.PDData4(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
		}
		internal static void pdFncData5(uint fnc, uint probe, uint t1, int s1, Object d1, uint t2, int s2, Object d2, uint t3, int s3, Object d3, uint t4, int s4, Object d4, uint t5, int s5, Object d5)
		{
			DB2Trace.PDData5(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
		}
		internal static void pdFncStackTrace(uint fnc, uint probe)
		{
			DB2Trace.PDStackTrace(NMP_API_ID(fnc), probe);
		}
		internal static void pdTraceCodePath(uint nbit)
		{
		}

		/// <summary>
		/// Holds one connection, its open state and, when TrackReaders is on, the readers created
		/// on it.
		/// </summary>
		internal sealed class DB2ContextInternal
		{
			private DB2Connection conn;
			private DB2ConnPool poolhdl;
			private ArrayList drList;
			private bool trackReaders;
			private bool connIsOpen;

			internal DB2ContextInternal()
			{
				DB2Context.pdFncEntry(231);
				// These are static DB2ConnPool fields, so creating any context turns pooling off
				// for every later user of those fields, not just for this pool.
				DB2ConnPool._bTimerNotNeeded = true;
				DB2ConnPool._bPooling = false;
				DB2ConnPool._bPoolingDisable = true;
				poolhdl = new DB2ConnPool();
				DB2Context.pdFncExit(231);
			}

			// Reader tracking required for implicit results
			public bool TrackReaders
			{
				get { return trackReaders; }
				set { trackReaders = value; }
			}

			public DB2Command GetCommand()
			{
				DB2Context.pdFncEntry(232);
				// connIsOpen is set only after OpenNull returns, so if opening throws, the next
				// call retries with the same stored connection.
				if (!connIsOpen)
				{
					if (conn == null)
					{
						DB2Connection newConn = new DB2Connection();
						// Checked until a connection is stored; a stored, reused connection skips
						// this check.
						if (DB2ConnPool._mInitException != null) throw (DB2ConnPool._mInitException);
						conn = newConn;
						// Runs once per stored connection; a connection kept by Clear is reopened
						// without this step.
						conn._dbcWrapper.InitDBCWrapper();
					}
					// Passes this context to the connection.
					conn.OpenNull(this);
					connIsOpen = true;
				}

				DB2Command dbCommand = conn.CreateCommand();
				// Any command handed out cancels an earlier ForceGCOnExit.
				DB2Context._bGCOnExit = false;
				DB2Context.pdFncExit(232);
				return dbCommand;
			}

			// support for ClearConext
			public void Close()
			{
				DB2Context.pdFncEntry(240);
				// Closes readers and the connection first, then drops the reference so the next
				// GetCommand builds a fresh DB2Connection.
				Clear();

				//Close proc sp connection
				if (conn != null)
				{
					conn = null;
				}
				DB2Context.pdFncExit(240);
			}

			// something without dispose
			public void Clear()
			{
				DB2Context.pdFncEntry(439);
				if (drList != null)
				{
					IEnumerator enumrdrs = drList.GetEnumerator();
					enumrdrs.Reset();
					while (enumrdrs.MoveNext())
					{
						((DB2DataReader)enumrdrs.Current).CloseSP();
					}
					drList.Clear();
					drList = null;
				}

				if (connIsOpen)
				{
					connIsOpen = false;
					conn.Close();
				}
				DB2Context.pdFncExit(439);
			}

			public void AddResult(DB2DataReader dr)
			{
				DB2Context.pdFncEntry(255);
				// With tracking off the reader is not recorded, so Clear will not close it.
				if (trackReaders)
				{
					if (drList == null)
					{
						// The list is created lazily and set back to null by Clear.
						drList = new ArrayList();
					}
					drList.Add(dr);
				}
				DB2Context.pdFncExit(255);
			}

			public void DelResult(DB2DataReader dr)
			{
				DB2Context.pdFncEntry(256);
				if (drList != null)
				{
					// ArrayList.Remove does nothing when the reader is not in the list.
					drList.Remove(dr);
				}
				DB2Context.pdFncExit(256);
			}
		}
	}
}
