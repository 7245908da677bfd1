/*
 * Exposes a server connection as an ADO.NET DbConnection, built from a connection string and a
 * native MPConnection. Setting ConnectionString parses it into an iDB2ConnectionStringBuilder, and
 * most internal settings are read from that builder. Open gets m_mpConnection from
 * MPConnectionManager and Close returns it, so the server version, job CCSID and handle exist only
 * between those two calls. At most one transaction is tracked at a time; iDB2Transaction clears it
 * through CleanupTransaction, or Close disposes it. Feature checks compare the open server's
 * version with the iDB2Constants thresholds.
 */
namespace IBM.Data.DB2.iSeries
{
    using System;
    using System.Data;
    using System.Data.Common;

    /// <summary>
    /// A connection to the server. Open takes a native connection from MPConnectionManager
    /// (pooled or not, as the connection string says); Close hands it back.
    /// </summary>
    public sealed class iDB2Connection : DbConnection, ICloneable
    {
        /// <summary>Whether the server offers a feature; Unknown until the connection is open.</summary>
        internal enum Supported
        {
            Unknown,
            Yes,
            No
        }

        /// <summary>
        /// Replaced each time ConnectionString is set; until then it holds the builder created
        /// here.
        /// </summary>
        private iDB2ConnectionStringBuilder m_builder = new iDB2ConnectionStringBuilder(0);
        private string m_connectionString = String.Empty;
        /// <summary>
        /// Null while closed: Open assigns it and Close clears it, so members that read it need an
        /// open connection.
        /// </summary>
        private MPConnection m_mpConnection;
        /// <summary>
        /// The transaction most recently begun here; null after CleanupTransaction or Close.
        /// </summary>
        private iDB2Transaction m_transaction;
        private ConnectionState m_state = ConnectionState.Closed;

        public iDB2Connection()
        {
        }

        public iDB2Connection(string connectionString)
        {
            // Goes through the setter, so the string is parsed now; a new connection is Closed, so
            // the state check cannot throw.
            ConnectionString = connectionString;
        }

        object ICloneable.Clone()
        {
            // Only the connection string is copied: the clone starts Closed and has no native
            // connection or transaction.
            return new iDB2Connection(m_connectionString);
        }

        public override string ConnectionString
        {
            get { return m_connectionString; }
            set
            {
                // The builder must keep matching the settings the open native connection was
                // obtained with, so changes are refused until Close.
                if (m_state != ConnectionState.Closed)
                    throw new InvalidOperationException(MPResourceManager.ConnectionAlreadyOpen);
                // A null value becomes empty, so the getter and OriginalConnectionString never
                // return null.
                string s = (value == null) ? String.Empty : value;
                // The builder is built before the field is assigned, so if parsing throws, the old
                // string and builder both stay in place.
                m_builder = new iDB2ConnectionStringBuilder(s);
                m_connectionString = s;
            }
        }

        /// <summary>The connection string as given; pooled connections are grouped by it.</summary>
        internal string OriginalConnectionString { get { return m_connectionString; } }
        internal iDB2ConnectionStringBuilder Builder { get { return m_builder; } }

        public override int ConnectionTimeout { get { return m_builder.ConnectionTimeout; } }
        public override string Database { get { return m_builder.Database; } }
        public override string DataSource { get { return m_builder.DataSource; } }
        public override ConnectionState State { get { return m_state; } }

        public override string ServerVersion
        {
            // Goes through HostVersion, so reading it on a closed connection throws
            // InvalidOperationException.
            get { return ServerVersionUtilities.ServerVersionToString(HostVersion); }
        }

        /// <summary>Version and release of the open connection's server, as in iDB2Constants.VRM_*.</summary>
        internal int HostVersion
        {
            get
            {
                MethodInvalidIfClosed();
                return m_mpConnection.ServerVersion;
            }
        }

        /// <summary>
        /// These read m_mpConnection directly, without the open check HostVersion makes, so callers
        /// must have the connection open.
        /// </summary>
        internal UInt16 JobCCSID { get { return m_mpConnection.JobCCSID; } }
        internal IntPtr DcHandle { get { return m_mpConnection.DcHandle; } }
        internal IsolationLevel AutocommitIsolationLevel { get { return m_builder.AutocommitIsolationLevel; } }
        internal bool Pooling { get { return m_builder.Pooling; } }
        internal int MaximumPoolSize { get { return m_builder.MaximumPoolSize; } }
        internal int MinimumPoolSize { get { return m_builder.MinimumPoolSize; } }
        internal bool CharBitDataAsString { get { return m_builder.CharBitDataAsString; } }
        internal int CharBitDataCcsid { get { return m_builder.CharBitDataCcsid; } }
        internal bool DateTimeAsString { get { return m_builder.DateTimeAsString; } }
        internal bool DecNumericAsString { get { return m_builder.DecNumericAsString; } }
        internal iDB2NamingConvention Naming { get { return m_builder.Naming; } }
        /// <summary>
        /// The builder holds kilobytes; for example, 32 becomes 32768 bytes.
        /// </summary>
        internal uint LobBlockSize { get { return (uint)m_builder.LobBlockSize * 1024; } }      // bytes
        internal bool AllowUnsupportedChar { get { return m_builder.AllowUnsupportedChar; } }

        /// <summary>Separator between schema and object: '.' under SQL naming, '/' under system naming.</summary>
        internal char NameSeparator
        {
            get { return (m_builder.Naming == iDB2NamingConvention.SQL) ? '.' : '/'; }
        }

        /// <summary>The SchemaSearchList entries, trimmed; empty when none is given.</summary>
        internal string[] ParsedSchemaSearchList
        {
            get
            {
                System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
                // For example, " LIB1,,LIB2 " yields ["LIB1", "LIB2"]: entries are trimmed and
                // blank ones are dropped.
                foreach (string s in m_builder.SchemaSearchList.Split(','))
                {
                    if (s.Trim().Length > 0)
                        list.Add(s.Trim());
                }
                return list.ToArray();
            }
        }

        // Server releases from which the schema catalog view (V5R2), the row change token and
        // RID columns (V6R1) and the unassigned indicator value (V7R1) are offered.
        internal Supported ServerSupportsSqlschemas { get { return SupportedFrom(iDB2Constants.VRM_V5R2); } }
        internal Supported ServerSupportsOptimisticUpdateColumns { get { return SupportedFrom(0x060100); } }
        internal Supported ServerSupportsUnassignedIndicatorValue { get { return SupportedFrom(iDB2Constants.VRM_V7R1); } }

        /// <summary>
        /// Returns Unknown rather than throwing when closed. For example, an open server reporting
        /// 0x050400 checked against VRM_V5R2 (0x050200) gives Yes.
        /// </summary>
        private Supported SupportedFrom(int version)
        {
            if (m_state != ConnectionState.Open)
                return Supported.Unknown;
            return (m_mpConnection.ServerVersion >= version) ? Supported.Yes : Supported.No;
        }

        /// <summary>
        /// Returns null while the connection is closed.
        /// </summary>
        internal MPConnection GetMPConnection()
        {
            return m_mpConnection;
        }

        public override void Open()
        {
            if (m_state != ConnectionState.Closed)
                throw new InvalidOperationException(MPResourceManager.ConnectionAlreadyOpen);
            if (iDB2Trace.Tracing) iDB2Trace.Trace(this, "Open");
            // The state changes only after GetConnection returns, so a failed open leaves the
            // connection Closed and raises no StateChange.
            m_mpConnection = MPConnectionManager.GetConnection(this);
            m_state = ConnectionState.Open;
            OnStateChange(new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open));
        }

        /// <summary>Rolls back a pending transaction and hands the native connection back.</summary>
        public override void Close()
        {
            // Closing twice does nothing, so Dispose after Close is harmless.
            if (m_state == ConnectionState.Closed)
                return;
            if (iDB2Trace.Tracing) iDB2Trace.Trace(this, "Close");
            // The finally block releases the native connection and resets the state even if
            // disposing the transaction throws.
            try
            {
                if (m_transaction != null)
                    m_transaction.Dispose();
            }
            finally
            {
                m_transaction = null;
                // Passed by ref so the manager can reset the field; the next line nulls it
                // regardless of what the manager does.
                MPConnectionManager.ReleaseConnection(ref m_mpConnection);
                m_mpConnection = null;
                m_state = ConnectionState.Closed;
                OnStateChange(new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
            base.Dispose(disposing);
        }

        public new iDB2Transaction BeginTransaction()
        {
            // Unspecified is replaced by the builder's DefaultIsolationLevel in
            // BeginDbTransaction.
            return (iDB2Transaction)BeginDbTransaction(IsolationLevel.Unspecified);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            MethodInvalidIfClosed();
            // A transaction that is still referenced but has ended does not block a new one; only
            // a pending one does.
            if (m_transaction != null && m_transaction.TransactionPending)
                throw new InvalidOperationException(MPResourceManager.TransactionFailedMessage);
            if (isolationLevel == IsolationLevel.Unspecified)
                isolationLevel = m_builder.DefaultIsolationLevel;
            m_transaction = new iDB2Transaction(this, isolationLevel);
            return m_transaction;
        }

        /// <summary>Called by iDB2Transaction when it ends.</summary>
        internal void CleanupTransaction()
        {
            // Clearing the reference lets BeginTransaction start another one and keeps Close from
            // disposing an ended transaction.
            m_transaction = null;
        }

        /// <summary>The server's relational database is fixed by the connection string.</summary>
        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException(MPResourceManager.HostDoesNotSupportThisFeature);
        }

        public new iDB2Command CreateCommand()
        {
            // Creates a command with empty text, bound to this connection.
            return new iDB2Command(String.Empty, this);
        }

        protected override DbCommand CreateDbCommand()
        {
            return CreateCommand();
        }

        public override DataTable GetSchema()
        {
            return GetSchema(DbMetaDataCollectionNames.MetaDataCollections, null);
        }

        public override DataTable GetSchema(string collectionName)
        {
            return GetSchema(collectionName, null);
        }

        public override DataTable GetSchema(string collectionName, string[] restrictionValues)
        {
            // Every collection needs an open connection, including MetaDataCollections.
            MethodInvalidIfClosed();
            // The standard collections are answered here, the driver's by iDB2Schemas.GetSchema.
            if (0 == string.Compare(collectionName, DbMetaDataCollectionNames.MetaDataCollections, true))
                return iDB2Schemas.MetaDataCollections();
            if (0 == string.Compare(collectionName, DbMetaDataCollectionNames.DataSourceInformation, true))
                return iDB2Schemas.DataSourceInformation(this);
            if (0 == string.Compare(collectionName, DbMetaDataCollectionNames.DataTypes, true))
                return iDB2Schemas.DataTypes(this);
            if (0 == string.Compare(collectionName, DbMetaDataCollectionNames.Restrictions, true))
                return iDB2Schemas.Restrictions(this);
            if (0 == string.Compare(collectionName, DbMetaDataCollectionNames.ReservedWords, true))
                return iDB2Schemas.ReservedWords(this);
            // The checks above ignore case (the third argument is true), so "datatypes" matches
            // DataTypes; any other name goes to iDB2Schemas.GetSchema.
            return iDB2Schemas.GetSchema(collectionName, restrictionValues, this);
        }

        private void MethodInvalidIfClosed()
        {
            if (m_state != ConnectionState.Open)
                throw new InvalidOperationException(MPResourceManager.ConnectionNotOpen);
        }
    }
}
