/*
 * Implements an ADO.NET transaction on top of one native request handle created from the
 * connection's DcHandle. The constructor creates the request and starts a transaction with
 * autocommit off at the mapped isolation level. Commit and Rollback reset that request, finish the
 * work while switching the connection back to autocommit at its AutocommitIsolationLevel, destroy
 * the request, clear the pending flag and call the connection's CleanupTransaction. Return codes
 * in the host warning range are traced and ignored, and other nonzero codes are turned into
 * exceptions. Dispose rolls back unfinished work, while the finalizer only releases the native
 * request.
 */
namespace IBM.Data.DB2.iSeries
{
    using System;
    using System.Data;
    using System.Data.Common;

    public sealed class iDB2Transaction : DbTransaction
    {

        /// <summary>
        /// Owning connection; Dispose sets it to null, and Commit and Rollback check m_Disposed
        /// before they use it.
        /// </summary>
        private iDB2Connection m_iDB2Connection;
        /// <summary>
        /// Level requested at construction; Dispose overwrites it with the connection's autocommit
        /// level.
        /// </summary>
        private IsolationLevel m_IsolationLevel;
        /// <summary>
        /// True from construction until a Commit or Rollback completes. It gates IsolationLevel,
        /// DbConnection, Commit and Rollback, and it stays true when those fail.
        /// </summary>
        private bool m_TransactionPending;
        /// <summary>
        /// Native request handle, where IntPtr.Zero means none is held. Every path that destroys
        /// the handle zeroes it, so a later Dispose does not destroy it again.
        /// </summary>
        private IntPtr m_DcRequestHandle;
        private bool m_Disposed;

        /// <summary>
        /// Throws once the transaction is finished instead of returning a stale level.
        /// </summary>
        public override IsolationLevel IsolationLevel
        {
            get
            {
                if (!m_TransactionPending)
                {
                    if (iDB2Trace.Logging)
                    {
                        iDB2Trace.Log(this, "iDB2Transaction.IsolationLevel - No longer in Transaction mode.");
                    }
                    throw new System.NotSupportedException(MPResourceManager.NoLongerInTransactionMode);
                }
                return m_IsolationLevel;
            }
        }

        /// <summary>
        /// Returns null after Commit or Rollback, so a finished transaction reports no connection.
        /// </summary>
        protected override DbConnection DbConnection
        {
            get
            {
                if (!m_TransactionPending)
                {
                    return null;
                }
                return m_iDB2Connection;
            }
        }

        /// <summary>
        /// Delegates to DbConnection, so it also becomes null once the transaction is finished.
        /// </summary>
        new public iDB2Connection Connection
        {
            get
            {
                return((iDB2Connection)DbConnection);
            }
        }


        // This property allows the connection to check if the transaction is still hooked up to the connection.
        // This is to avoid the case where the connection still thinks the transaction is assigned to the connection.  However,
        // the transaction has been set to null and is unreachable and will be GC'ed.
        // The protected DbConnection property above has already been overridden to return null - but the
        // connection may call this property for an unrooted transaction to still check it's reference.
        internal iDB2Connection privateConnection
        {
            get
            {
                return m_iDB2Connection;
            }
        }

        /// <summary>
        /// Lets the connection ask whether this transaction is still open.
        /// </summary>
        internal bool TransactionPending
        {
            get
            {
                return m_TransactionPending;
            }
        }

        internal iDB2Transaction(iDB2Connection connection, IsolationLevel IsoLevel)
        {
            string strConnectionHashCode;

            if (iDB2Trace.Tracing)
            {
                // Tracing tolerates a null connection and prints "null" in place of a hash code.
                strConnectionHashCode = ((connection != null) ? connection.GetHashCode().ToString() : "null");
                iDB2Trace.Trace(this, "associating with iDB2Connection(" + strConnectionHashCode + "),  isoLevel: " + IsoLevel.ToString());
            }

            // The pending flag is set before any native call, and the handle starts at zero, so if
            // CreateRequest fails a finalizer finds nothing to destroy.
            m_iDB2Connection = connection;
            m_TransactionPending = true;
            m_DcRequestHandle = IntPtr.Zero;
            m_IsolationLevel = IsoLevel;

            int rc;
            MpDcCreateRequest requestInfo = new MpDcCreateRequest();

            try
            {
                // A null connection makes DcHandle throw, and the catch below wraps that exception
                // in iDB2DCFunctionErrorException.
                rc = CwbDc.CreateRequest(m_iDB2Connection.DcHandle, ref requestInfo);
            }
            catch (System.Exception e)
            {
                String errString = "Exception calling CreateRequest from iDB2Transaction constructor.";
                throw new iDB2DCFunctionErrorException(e, errString);
            }

            // The exception carries only the return code, because no request exists that could be
            // asked for details.
            if (rc != 0)
            {
                MpDcErrorInfo dcErrInfo = new MpDcErrorInfo();
                dcErrInfo.returnCode = rc;
                if (iDB2Trace.Tracing)
                {
                    iDB2Trace.Trace(this, "ERROR:  unable to create a request for starting the transaction.");
                }
                throw new iDB2DCFunctionErrorException(dcErrInfo);
            }

            // The handle is stored before StartTransaction. If a later step throws, the handle is
            // left for Dispose or the finalizer to destroy.
            m_DcRequestHandle = requestInfo.request;
            MpDcTransaction transaction = new MpDcTransaction();
            // Turning autocommit off is what opens the transaction. The mapping throws
            // ArgumentException for levels it does not handle, such as Snapshot or Unspecified.
            transaction.autoCommitMode = DcAutoCommitMode.Off;
            transaction.IsoLevel = iDB2Transaction.MapSystemDataIsoLevelToDcIsoLevel(IsoLevel);

            try
            {
                rc = CwbDc.StartTransaction(m_DcRequestHandle, ref transaction);
            }
            catch (System.Exception e)
            {
                String errString = "Exception calling CwbDc.StartTransaction from iDB2Transaction constructor.";
                throw new iDB2DCFunctionErrorException(e, errString);
            }

            // A return code of 32050 falls in the warning range, so it is traced and the
            // constructor returns normally. A code of 32100 takes the else branch, which fills
            // errInfo and throws.
            if (rc != 0)
            {
                if (mpReturnCodes.isHostWarning(rc))
                {
                    MpDcErrorCodeInfo errorCodeInfo = new MpDcErrorCodeInfo();
                    try
                    {
                        CwbDc.GetErrorCodeAndClass(m_DcRequestHandle, ref errorCodeInfo);
                    }
                    catch (System.Exception e)
                    {
                        String errString = "Exception calling CwbDc.GetErrorCodeAndClass from iDB2Transaction constructor.";
                        throw new iDB2DCFunctionErrorException(e, errString);
                    }
                    if (iDB2Trace.Tracing)
                    {
                        iDB2Trace.Trace(this, "Received server warning of: " + rc.ToString() + ", Error Class: " + errorCodeInfo.errorClass.ToString() + ", Error Code: " + errorCodeInfo.errorCode.ToString() + ".");
                    }
                    // Just ignore the warning since we've got no info messages to display...
                }
                else
                {
                    MpDcErrorInfo errInfo = new MpDcErrorInfo();
                    errInfo.returnCode = rc;
                    try
                    {
                        CwbDc.RequestErrorInfo(m_DcRequestHandle, ref errInfo);

                    }
                    catch (System.Exception e)
                    {
                        if (iDB2Trace.Tracing)
                        {
                            iDB2Trace.Trace(this, "unable to start the transaction.");
                        }
                        String errString = "Exception calling CwbDc.RequestErrorInfo from iDB2Transaction constructor.";
                        throw new iDB2DCFunctionErrorException(e, errString);
                    }

                    if (iDB2Trace.Tracing)
                    {
                        iDB2Trace.Trace(this, "unable to start the transaction.");
                    }

                    // mpc stays null when there is no connection, and it is passed to
                    // throwDcException anyway.
                    MPConnection mpc = null;
                    if (m_iDB2Connection != null)
                    {
                        mpc = m_iDB2Connection.GetMPConnection();
                    }
                    iDB2Exception.throwDcException(errInfo, mpc);
                }
            }

        }

        public override void Commit()
        {
            if (iDB2Trace.Tracing)
            {
                iDB2Trace.Trace(this, "entry");
            }

            // The disposed check comes before the pending check, so a disposed transaction reports
            // ObjectDisposedException rather than NotSupportedException.
            if (m_Disposed)
            {
                if (iDB2Trace.Logging)
                {
                    iDB2Trace.Log(this, "This operation is invalid when the object has been Disposed.");
                }
                throw new ObjectDisposedException(this.ToString(), MPResourceManager.InvalidMethodCallOnDisposedObject);
            }

            int rc = 0;

            // Calling Commit a second time, or after Rollback, ends here.
            if (!m_TransactionPending)
            {
                if (iDB2Trace.Logging)
                {
                    iDB2Trace.Log(this, "Transaction was already committed or rolled back.");
                }
                throw new System.NotSupportedException(MPResourceManager.NoLongerInTransactionMode);
            }

            try
            {
                // The request that started the transaction is reused for the commit, so it is
                // reset first.
                CwbDc.ResetRequest(m_DcRequestHandle);
            }
            catch (System.Exception e)
            {
                String errString = "Exception calling CwbDc.ResetRequest from iDB2Transaction.Commit.";
                throw new iDB2DCFunctionErrorException(e, errString);
            }

            try
            {
                MpDcTransaction transaction = new MpDcTransaction();
                // The commit also returns the connection to autocommit at its configured level, so
                // commands issued afterwards run outside any transaction.
                transaction.autoCommitMode = DcAutoCommitMode.On;
                transaction.IsoLevel = iDB2Transaction.MapSystemDataIsoLevelToDcIsoLevel(m_iDB2Connection.AutocommitIsolationLevel);
                rc = CwbDc.Commit(m_DcRequestHandle, ref transaction);
            }
            catch (System.Exception e)
            {
                String errString = "Exception calling CwbDc.Commit from iDB2Transaction.Commit.";
                throw new iDB2DCFunctionErrorException(e, errString);
            }

            // Warnings and errors are split as in the constructor. An error throws before the code
            // below runs, so the handle and the pending flag survive and the caller can still roll
            // back or dispose.
            if (rc != 0)
            {
                if (mpReturnCodes.isHostWarning(rc))
                {
                    MpDcErrorCodeInfo errorCodeInfo = new MpDcErrorCodeInfo();
                    try
                    {
                        CwbDc.GetErrorCodeAndClass(m_DcRequestHandle, ref errorCodeInfo);
                    }
                    catch (System.Exception e)
                    {
                        String errString = "Exception calling CwbDc.GetErrorCodeAndClass from iDB2Transaction.Commit().";
                        throw new iDB2DCFunctionErrorException(e, errString);
                    }
                    if (iDB2Trace.Tracing)
                    {
                        iDB2Trace.Trace(this, "Received server warning of: " + rc.ToString() + ", Error Class: " + errorCodeInfo.errorClass.ToString() + ", Error Code: " + errorCodeInfo.errorCode.ToString() + ".");
                    }
                    // Just ignore the warning since we've got no info messages to display...
                }
                else
                {
                    MpDcErrorInfo errInfo = new MpDcErrorInfo();
                    errInfo.returnCode = rc;

                    try
                    {
                        CwbDc.RequestErrorInfo(m_DcRequestHandle, ref errInfo);
                    }
                    catch (System.Exception e)
                    {
                        String errString = "Exception calling CwbDc.RequestErrorInfo from iDB2Transaction.Commit.";
                        throw new iDB2DCFunctionErrorException(e, errString);
                    }

                    if (iDB2Trace.Tracing)
                    {
                        iDB2Trace.Trace(this, "unable to commit the transaction.");
                    }
                    MPConnection mpc = null;
                    if (m_iDB2Connection != null)
                    {
                        mpc = m_iDB2Connection.GetMPConnection();
                    }
                    iDB2Exception.throwDcException(errInfo, mpc);
                }
            }

            // The request is destroyed against the connection's DcHandle, the same handle it was
            // created from.
            MpDcDestroyRequest reqDestroy = new MpDcDestroyRequest();
            reqDestroy.request = m_DcRequestHandle;
            try
            {
                CwbDc.DestroyRequest(m_iDB2Connection.DcHandle, ref reqDestroy);
            }
            catch (System.Exception e)
            {
                String errString = "Exception calling CwbDc.DestroyRequest from iDB2Transaction.Commit.";
                throw new iDB2DCFunctionErrorException(e, errString);
            }
            // Zeroing the handle stops Dispose from destroying the request a second time.
            m_DcRequestHandle = IntPtr.Zero;

            // The flag is cleared and the handle released before the connection is told through
            // CleanupTransaction.
            m_TransactionPending = false;
            m_iDB2Connection.CleanupTransaction();
            if (iDB2Trace.Tracing)
            {
                iDB2Trace.Trace(this, "exit");
            }


        }

        /// <summary>
        /// Follows the same steps as Commit, with CwbDc.Rollback in place of CwbDc.Commit.
        /// </summary>
        public override void Rollback()
        {
            if (iDB2Trace.Tracing)
            {
                iDB2Trace.Trace(this, "entry");
            }

            if (m_Disposed)
            {
                if (iDB2Trace.Logging)
                {
                    iDB2Trace.Log(this, "This operation is invalid when the object has been Disposed.");
                }
                throw new ObjectDisposedException(this.ToString(), MPResourceManager.InvalidMethodCallOnDisposedObject);
            }

            int rc = 0;

            if (!m_TransactionPending)
            {
                if (iDB2Trace.Logging)
                {
                    iDB2Trace.Log(this, "Transaction was already committed or rolled back.");
                }
                throw new System.NotSupportedException(MPResourceManager.NoLongerInTransactionMode);
            }

            try
            {
                // The start request is reset before it is reused for the rollback.
                CwbDc.ResetRequest(m_DcRequestHandle);
            }
            catch (System.Exception e)
            {
                String errString = "Exception calling CwbDc.ResetRequest from iDB2Transaction.Rollback.";
                throw new iDB2DCFunctionErrorException(e, errString);
            }

            try
            {
                MpDcTransaction transaction = new MpDcTransaction();
                // A rollback also switches the connection back to autocommit at its
                // AutocommitIsolationLevel.
                transaction.autoCommitMode = DcAutoCommitMode.On;
                transaction.IsoLevel = iDB2Transaction.MapSystemDataIsoLevelToDcIsoLevel(m_iDB2Connection.AutocommitIsolationLevel);
                rc = CwbDc.Rollback(m_DcRequestHandle, ref transaction);
            }
            catch (System.Exception e)
            {
                String errString = "Exception calling CwbDc.Rollback from iDB2Transaction.Rollback.";
                throw new iDB2DCFunctionErrorException(e, errString);
            }

            // A warning-range code is ignored. Any other nonzero code throws and leaves the
            // transaction pending with its handle intact.
            if (rc != 0)
            {
                if (mpReturnCodes.isHostWarning(rc))
                {
                    MpDcErrorCodeInfo errorCodeInfo = new MpDcErrorCodeInfo();
                    try
                    {
                        CwbDc.GetErrorCodeAndClass(m_DcRequestHandle, ref errorCodeInfo);
                    }
                    catch (System.Exception e)
                    {
                        String errString = "Exception calling CwbDc.GetErrorCodeAndClass from iDB2Transaction.Rollback().";
                        throw new iDB2DCFunctionErrorException(e, errString);
                    }
                    if (iDB2Trace.Tracing)
                    {
                        iDB2Trace.Trace(this, "Received server warning of: " + rc.ToString() + ", Error Class: " + errorCodeInfo.errorClass.ToString() + ", Error Code: " + errorCodeInfo.errorCode.ToString() + ".");
                    }
                    // Just ignore the warning since we've got no info messages to display...
                }
                else
                {
                    MpDcErrorInfo errInfo = new MpDcErrorInfo();
                    errInfo.returnCode = rc;
                    try
                    {
                        CwbDc.RequestErrorInfo(m_DcRequestHandle, ref errInfo);
                    }
                    catch (System.Exception e)
                    {
                        String errString = "Exception calling CwbDc.RequestErrorInfo from iDB2Transaction.Rollback.";
                        throw new iDB2DCFunctionErrorException(e, errString);
                    }

                    if (iDB2Trace.Tracing)
                    {
                        iDB2Trace.Trace(this, "unable to Rollback the transaction.");
                    }
                    MPConnection mpc = null;
                    if (m_iDB2Connection != null)
                    {
                        mpc = m_iDB2Connection.GetMPConnection();
                    }
                    iDB2Exception.throwDcException(errInfo, mpc);
                }
            }

            // This point is reached only on success or a warning, so the request can be released.
            MpDcDestroyRequest reqDestroy = new MpDcDestroyRequest();
            reqDestroy.request = m_DcRequestHandle;
            try
            {
                CwbDc.DestroyRequest(m_iDB2Connection.DcHandle, ref reqDestroy);
            }
            catch (System.Exception e)
            {
                String errString = "Exception calling CwbDc.DestroyRequest from iDB2Transaction.Rollback.";
                throw new iDB2DCFunctionErrorException(e, errString);
            }
            m_DcRequestHandle = IntPtr.Zero;

            // After this, IsolationLevel throws, and Connection and DbConnection return null.
            m_TransactionPending = false;
            m_iDB2Connection.CleanupTransaction();
            if (iDB2Trace.Tracing)
            {
                iDB2Trace.Trace(this, "exit");
            }
        }

        /// <summary>
        /// Runs only when Dispose was never called, because Dispose suppresses finalization.
        /// Through Dispose(false) it destroys any remaining native request but skips the rollback
        /// and CleanupTransaction.
        /// </summary>
        ~iDB2Transaction()
        {

            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }

        protected override void Dispose(bool disposing)
        {
            // The m_Disposed guard makes repeated calls do nothing.
            if (!m_Disposed)
            {
                try
                {
                    if (disposing)
                    {
                        // This is what we do for managed resources.
                        // The Dispose method is user callable so we
                        // can free both managed and unmanaged resources.
                        //
                        if (iDB2Trace.Tracing)
                        {
                            iDB2Trace.Trace(this, "iDB2Transaction.Dispose");
                        }

                        // Rollback destroys the handle and calls CleanupTransaction itself. The
                        // call below still runs when nothing was pending or when Rollback threw.
                        if (m_TransactionPending)
                        {
                            Rollback();
                        }
                        m_iDB2Connection.CleanupTransaction();
                    }

                    // Release of unmanaged resources
                    // happens both in user and GC threads
                    //
                    // Release object.
                    //
                    if (m_DcRequestHandle != IntPtr.Zero)
                    {
                        MpDcDestroyRequest reqDestroy = new MpDcDestroyRequest();
                        reqDestroy.request = m_DcRequestHandle;
                        CwbDc.DestroyRequest(m_iDB2Connection.DcHandle, ref reqDestroy);
                        m_DcRequestHandle = IntPtr.Zero;
                    }
                }
                catch
                {
                    // Ignore
                }

                // Exceptions inside the try are swallowed, so these steps still run when Rollback
                // or DestroyRequest fails. They reset the level to the connection's autocommit
                // level, drop the connection and mark the object disposed.
                m_IsolationLevel = m_iDB2Connection.AutocommitIsolationLevel;
                m_iDB2Connection = null;
                m_Disposed = true;
                // After an explicit Dispose the finalizer no longer runs, so the request is not
                // released twice.
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Maps ADO.NET levels to native levels. For example, ReadCommitted gives CursorStability,
        /// ReadUncommitted gives Change, RepeatableRead gives All, and Chaos gives None, the same
        /// as the initial value. Any other level is logged and rejected with ArgumentException.
        /// </summary>
        internal static DcIsoLevel MapSystemDataIsoLevelToDcIsoLevel(IsolationLevel isolevel)
        {
            DcIsoLevel dcIso = DcIsoLevel.None;

            switch (isolevel)
            {
                case IsolationLevel.Chaos:
                    dcIso = DcIsoLevel.None;
                    break;
                case IsolationLevel.ReadCommitted:
                    dcIso = DcIsoLevel.CursorStability;
                    break;
                case IsolationLevel.ReadUncommitted:
                    dcIso = DcIsoLevel.Change;
                    break;
                case IsolationLevel.RepeatableRead:
                    dcIso = DcIsoLevel.All;
                    break;
                case IsolationLevel.Serializable:
                    dcIso = DcIsoLevel.Serializable;
                    break;
                default:
                    if (iDB2Trace.Logging)
                    {
                        iDB2Trace.Log("iDB2Transaction - Invalid IsolationLevel specified: ", isolevel.ToString());
                    }
                    throw new System.ArgumentException(MPResourceManager.InvalidIsolationLevel(isolevel.ToString()));
            }

            return dcIso;
        }
    }
}
