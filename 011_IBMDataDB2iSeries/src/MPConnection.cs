/*
 * Wraps one native database connection handle: Connect copies every connection-string setting into
 * a connection block, creates and opens the handle, and keeps the server version and job CCSID it
 * reports. Until Connect succeeds, and again after Disconnect, the handle is zero, and IsAlive,
 * ResetConnection and Disconnect all check that first. ActivateConnection marks a holder and
 * counts uses; ResetConnection rolls back open work through a short-lived request and flags the
 * connection for recycling when that fails. Dispose runs Disconnect once and keeps its exceptions
 * from escaping.
 */
namespace IBM.Data.DB2.iSeries
{
    using System;
    using System.Collections;
    using System.Data;

    /// <summary>
    /// One native connection to the server. Pooled ones are handed from iDB2Connection to
    /// iDB2Connection by MPConnectionManager; the connection string they were made with stays.
    /// </summary>
    internal sealed class MPConnection : IDisposable
    {
        internal Queue m_freeQueue;                 // free queue of the subpool, null when not pooled
        internal int m_connectionOwned;             // 1 while an iDB2Connection holds it
        private readonly iDB2ConnectionStringBuilder m_builder;
        /// <summary>
        /// Zero before Connect, after a failed Connect and after Disconnect; non-zero only while a
        /// native connection exists.
        /// </summary>
        private IntPtr m_dcHandle = IntPtr.Zero;
        private int m_serverVersion;
        private UInt16 m_jobCCSID;
        private bool m_inUse;
        /// <summary>
        /// Set by ResetConnection when the request or rollback fails, cleared by a successful
        /// Connect; while set, ResetConnection does nothing.
        /// </summary>
        private bool m_needsRecycle;
        private bool m_waitingForDistTrans;
        private bool m_disposed;
        /// <summary>
        /// Incremented by each ActivateConnection and reset to zero only by Disconnect, so it
        /// counts holders of the current native connection.
        /// </summary>
        private int m_useCount;

        internal MPConnection(iDB2Connection owner)
        {
            m_builder = owner.Builder;
        }

        internal IntPtr DcHandle { get { return m_dcHandle; } }
        internal int ServerVersion { get { return m_serverVersion; } }
        internal UInt16 JobCCSID { get { return m_jobCCSID; } }
        internal bool InUse { get { return m_inUse; } set { m_inUse = value; } }
        internal bool ConnectionNeedsToBeRecycled { get { return m_needsRecycle; } set { m_needsRecycle = value; } }
        internal bool WaitingForDistTransToEnd { get { return m_waitingForDistTrans; } set { m_waitingForDistTrans = value; } }
        internal bool CheckConnectionOnOpen { get { return m_builder.CheckConnectionOnOpen; } }
        internal bool Pooling { get { return m_builder.Pooling; } }
        internal int UseCount { get { return m_useCount; } }
        internal int MaximumUseCount { get { return m_builder.MaximumUseCount; } }
        internal bool Disposed { get { return m_disposed; } }

        /// <summary>
        /// The provider takes part in no distributed transaction, so a released connection is
        /// never held back for one.
        /// </summary>
        internal bool DistributedTransactionActive()
        {
            return false;
        }

        /// <summary>Hands the connection to an iDB2Connection; counts toward MaximumUseCount.</summary>
        internal void ActivateConnection(iDB2Connection owner)
        {
            m_inUse = true;
            m_useCount++;
        }

        internal void Connect()
        {
            iDB2ConnectionStringBuilder b = m_builder;
            // Every builder setting is copied into the block passed by reference; boolean options
            // become 0 or 1 and enums their integer values.
            MpDcConnection parms = new MpDcConnection();
            parms.ConnectionTimeout = b.ConnectionTimeout;
            parms.Database = b.Database;
            parms.DataSource = b.DataSource;
            parms.UserID = b.UserID;
            parms.Password = b.Password;
            parms.SSL = b.SSL ? 1 : 0;
            parms.DataCompression = b.DataCompression ? 1 : 0;
            parms.SortSequence = (int)b.SortSequence;
            parms.SortLanguageId = b.SortLanguageId;
            parms.SortTableLib = b.SortTableLib;
            parms.SortTableFile = b.SortTableFile;
            parms.HexParserOption = (int)b.HexParserOption;
            parms.MaximumDecimalPrecision = b.MaximumDecimalPrecision;
            parms.MaximumDecimalScale = b.MaximumDecimalScale;
            parms.MinimumDivideScale = b.MinimumDivideScale;
            parms.DefaultCollection = b.DefaultCollection;
            parms.NamingConvention = (int)b.Naming;
            parms.NumericErrorOption = b.NumericErrorOption;
            parms.LobThreshold = b.MaximumInlineLobSize;
            parms.LibraryList = b.LibraryList;
            // FirstBlock and FullQuery map to their native counterparts; any other setting is sent
            // as Unspecified.
            parms.QueryOptimizeGoal = (int)(b.QueryOptimizeGoal == iDB2QueryOptimizeGoal.FirstBlock ? DcQueryOptimizeGoal.FirstBlock
                                          : b.QueryOptimizeGoal == iDB2QueryOptimizeGoal.FullQuery ? DcQueryOptimizeGoal.FullQuery
                                          : DcQueryOptimizeGoal.Unspecified);
            parms.QueryStorageLimit = b.QueryStorageLimit;
            parms.DecfloatRoundingMode = (int)b.DecfloatRoundingMode;
            parms.DecfloatErrorOption = b.DecfloatErrorOption;
            parms.ApplicationName = b.ApplicationName;
            parms.ClientAccounting = b.ClientAccounting;
            parms.ClientUserID = b.ClientUserID;
            parms.ClientWorkstation = b.ClientWorkstation;
            parms.ClientProgramID = b.ClientProgramID;
            parms.ClientVersionLevel = iDB2ProviderSettings.ProviderVersion;
            parms.AutocommitIsoLevel = iDB2Transaction.MapSystemDataIsoLevelToDcIsoLevel(b.AutocommitIsolationLevel);
            parms.concurrentAccessResolution = (short)b.ConcurrentAccessResolution;
            parms.XmlStripWhitespace = (UInt16)(b.XmlStripWhitespace ? 1 : 0);
            parms.iPrompt = (short)(b.Prompt ? 1 : 0);

            // The handle must exist before Connect; parms is passed by ref so the native call can
            // return ServerVersion and JobCCSID in it.
            m_dcHandle = CwbDc.CreateConnection();
            int rc = CwbDc.Connect(m_dcHandle, ref parms);
            // Zero or a host warning code counts as success, so a connection that warns still
            // proceeds.
            if (rc != 0 && !mpReturnCodes.isHostWarning(rc))
            {
                MpDcErrorInfo errInfo = new MpDcErrorInfo();
                errInfo.returnCode = rc;
                // Error details are read while the handle still exists, then the handle is
                // destroyed and zeroed so no later call uses it, before throwDcException reports
                // those details.
                CwbDc.GetConnectionErrorInfo(m_dcHandle, ref errInfo);
                CwbDc.DestroyConnection(m_dcHandle);
                m_dcHandle = IntPtr.Zero;
                if (iDB2Trace.Tracing) iDB2Trace.Trace(this, "Connect failed, return code " + rc.ToString());
                iDB2Exception.throwDcException(errInfo);
            }
            m_serverVersion = parms.ServerVersion;
            m_jobCCSID = parms.JobCCSID;
            // A fresh connection clears any recycle mark left by ResetConnection.
            m_needsRecycle = false;
            // The connection block has no place for the Trace options; they go to the provider's trace.
            if (iDB2Trace.Tracing && b.Trace != iDB2TraceOptions.Default)
                iDB2Trace.Trace(this, "Connected with Trace options: " + b.Trace.ToString());
        }

        internal bool IsAlive()
        {
            return m_dcHandle != IntPtr.Zero && CwbDc.IsAlive(m_dcHandle) == 0;
        }

        internal void Disconnect()
        {
            // Returns early when already disconnected, so repeated calls are harmless.
            if (m_dcHandle == IntPtr.Zero)
                return;
            try
            {
                CwbDc.Disconnect(m_dcHandle);
            }
            finally
            {
                // The handle is destroyed and zeroed and the use count reset even if the native
                // disconnect throws.
                CwbDc.DestroyConnection(m_dcHandle);
                m_dcHandle = IntPtr.Zero;
                m_useCount = 0;
            }
        }

        /// <summary>Readies a pooled connection for its next holder: work left open is rolled back.</summary>
        internal void ResetConnection()
        {
            // No handle, or a connection already marked for recycling, gets no rollback.
            if (m_dcHandle == IntPtr.Zero || m_needsRecycle)
                return;
            MpDcCreateRequest req = new MpDcCreateRequest();
            // The rollback needs a request handle; failing to create one marks the connection for
            // recycling instead.
            if (CwbDc.CreateRequest(m_dcHandle, ref req) != 0)
            {
                m_needsRecycle = true;
                return;
            }
            MpDcTransaction t = new MpDcTransaction();
            // The rollback carries autocommit on and the connection string's autocommit isolation
            // level.
            t.autoCommitMode = DcAutoCommitMode.On;
            t.IsoLevel = iDB2Transaction.MapSystemDataIsoLevelToDcIsoLevel(m_builder.AutocommitIsolationLevel);
            int rc = CwbDc.Rollback(req.request, ref t);
            if (rc != 0 && !mpReturnCodes.isHostWarning(rc))
                m_needsRecycle = true;
            // The request is destroyed whatever the rollback returned.
            MpDcDestroyRequest d = new MpDcDestroyRequest();
            d.request = req.request;
            CwbDc.DestroyRequest(m_dcHandle, ref d);
        }

        public void Dispose()
        {
            if (m_disposed)
                return;
            // Marked before Disconnect, so a second Dispose returns at once even when the first
            // one's disconnect failed.
            m_disposed = true;
            try
            {
                Disconnect();
            }
            catch (Exception e)
            {
                // Disconnect errors are only traced, never thrown from Dispose.
                if (iDB2Trace.Tracing) iDB2Trace.Trace(this, "Disconnect failed: " + e.Message);
            }
        }
    }
}
