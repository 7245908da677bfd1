using System;
using System.Data;
using System.Data.Common;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using IBM.Data.DB2.iSeries;

namespace IBM.Data.DB2.iSeries
{
	/// <summary>
	/// Automatically generates single-table commands used to reconcile changes made to a DataSet with
	/// the associated iDB2 Server database. This class cannot be inherited.
	/// </summary>
	/// <remarks>
	/// <para>
	/// Represents an generator of single-table commands that are used to
	/// reconcile changes made to a DataSet with the associated iDB2 Server database
	/// instance. This class cannot be inherited.
	/// </para>
	/// <para>
	/// The <B>iDB2CommandBuilder</B> object can generate the commands needed to update a 
	/// database based on a Select statement. The <B>iDB2CommandBuilder</B> will 
	/// register itself as a listener for <see cref="iDB2DataAdapter.RowUpdating"/>
	/// events whenever you set the <b>DataAdapter</b> property. You can only have one
	/// <b>iDB2DataAdapter</b> and <b>iDB2CommandBuilder</b> object associated with each other at one 
	/// time.
	/// </para><para>
	/// For example, to automatically generate <B>iDB2DataAdapter.InsertCommand</B>, <B>iDB2DataAdapter.UpdateCommand</B>
	/// , and <B>iDB2DataAdapter.DeleteCommand</B> and then performs an update. An <B>iDB2DataAdapter</B>
	/// object is created without using the <B>iDB2CommandBuilder</B>. The
	/// <B>Command</B> property of the <B>iDB2DataAdapter</B>
	/// object must be set because it is used to create new <B>Command</B> objects. This is used only
	/// when the <B>DataSet</B> has been filled with informaion to be updated.
	/// </para><para>
	/// The <B>iDB2CommandBuilder</B> registers itself as a listener for the <b>RowUpdating</b> event of the
	/// <b>iDB2DataAdapter</b> object so that it can generate the SQL commands dynamically at runtime.
	/// </para>
	/// <para>
	/// The <B>iDB2CommandBuilder</B> can <b>not</b> be used to generate SQL commands for 
	/// SELECT statements that:
	/// <list type="bullet">
	/// <item><description>
	/// contain multiple tables in the FROM clause
	/// </description></item>
	/// <item><description>
	/// do not begin with SELECT or do not contain a FROM clause
	/// </description></item>
	/// </list></para>
	/// </remarks>
	/// <example>This example uses the .Net Framework Data Provider for iSeries.
	/// The connection string that is used to connect to the iDB2 Server database
	/// is set using the C# language.
	/// <code>
	/// public class iDB2CommandBuilderSample {
	///   public static void Main() {
	///     try {
	///       string connNew  = "Host=LocalHost;UserID=YourUserID;Password=YourPassword;Default Qualified Collection=Sample;";
	///       Update(connNew,"Select * from Sample.Customer");
	///     }
	///     catch (iDB2Exception) {
	///     }
	///   }
	///   public static void Update(string connectionString, string commandText) {
	///     using (iDB2Connection conn = new iDB2Connection(connectionString))
	///     {
	///       iDB2DataAdapter dAdapter = new iDB2DataAdapter(commandText, conn);
	///       iDB2CommandBuilder cBuilder = new iDB2CommandBuilder(dAdapter);
	///       DataSet dSet = new DataSet();
	///       dAdapter.Fill(dSet, "Customers");
	///       DataTable custTable = dSet.Tables["Customers"];
	///       custTable.Rows[0]["CreditLimit"]=1234.12;
	///       dAdapter.Update(dSet, "Customers");
	///     }
	///   }
	/// }
	/// </code>
	/// </example>
	[iDB2Description("PropertyDescription_iDB2CommandBuilder")]
	public sealed class iDB2CommandBuilder : DbCommandBuilder
	{
		private iDB2Command m_insertCommand = null;
		private iDB2Command m_updateCommand = null;
		private iDB2Command m_deleteCommand = null;
		private iDB2DataAdapter m_dataAdapter = null;
		private string m_baseSchemaName = string.Empty;
		private string m_baseTableName  = string.Empty;
		private DataTable m_DataTable = null;
		private object m_LockObject = new Object();
		private bool m_Disposed = false;

		private ConflictOption m_ConflictOption = ConflictOption.CompareRowVersion;

        /// <summary>
        /// Initializes a new instance of the <see cref="iDB2CommandBuilder"/> class.
        /// </summary>
		public iDB2CommandBuilder() : base()
		{
			if ( iDB2Trace.Tracing )
      {
        iDB2Trace.Trace(this, "entry/exit");
      }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="iDB2CommandBuilder"/> class 
        /// and sets the <see cref="iDB2CommandBuilder.DataAdapter"/> property to the specified 
        /// <see cref="iDB2DataAdapter" />.
        /// </summary>
        /// <param name="dataAdapter"><B>iDB2DataAdapter</B>, an
        /// <B>iDB2DataAdapter</B> object.</param>
        public iDB2CommandBuilder(iDB2DataAdapter dataAdapter) : base()
		{
			commonConstructor(dataAdapter);
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="iDB2CommandBuilder"/> class 
        /// and sets the <see cref="iDB2CommandBuilder.DataAdapter"/> property to the specified 
        /// <see cref="iDB2DataAdapter" />.
        /// </summary>
        /// <param name="dataAdapter"><B>IDataAdapter</B>, an
        /// <B>IDataAdapter</B> object.</param>
        public iDB2CommandBuilder(IDataAdapter dataAdapter) : base()
		{
			// This is a direct cast, so an adapter that is not an iDB2DataAdapter throws
			// InvalidCastException here.
			commonConstructor((iDB2DataAdapter)dataAdapter);
		}

        /// <summary>
        /// Common code for the constructors that take a data adapter.
        /// </summary>
        /// <param name="dataAdapter">The data adapter.</param>
		private
		void commonConstructor(iDB2DataAdapter dataAdapter)
		{
			if ( iDB2Trace.Tracing )
			{
				string adapterHashCode = (dataAdapter!=null) ? dataAdapter.GetHashCode().ToString() : "null";
				iDB2Trace.Trace(this, "iDB2DataAdapter(" + adapterHashCode + ")");
			}

			SetRowUpdatingHandler(dataAdapter);
		}

        /// <summary>
        /// Gets or sets the <see cref="iDB2DataAdapter" /> object.
        /// </summary>
        /// <value>The data adapter.</value>
		///<remarks>Gets or sets a
		///<B>iDB2DataAdapter</B> object for which SQL statements are automatically generated.
		///</remarks>
		[iDB2Description("PropertyDescription_DataAdapter")]
		public 
		iDB2DataAdapter DataAdapter 
		{
			get 
			{
				return m_dataAdapter;
			}

			set 
			{
				PropertySetInvalidIfDisposed();

				if (iDB2Trace.Tracing)
				{
					string hashCode = (value != null) ? ("(" + value.GetHashCode() + ")") : "(null DataAdapter)";
					iDB2Trace.Trace(this, hashCode);
				}
				
				SetRowUpdatingHandler(value);
			}
		}

        /// <summary>
        /// Represents the I_BEGIN_QUOTE character sequence found in the schema tables.
        /// </summary>
		[Browsable(false)]
		public override string QuotePrefix
		{
			// An empty prefix and suffix match QuoteIdentifier, which leaves names unquoted.
			get { return string.Empty; }
		}

        /// <summary>
        /// Represents the I_END_QUOTE character sequence found in the schema tables.
        /// </summary>
		[Browsable(false)]
		public override string QuoteSuffix
		{
			get { return string.Empty; }
		}

        /// <summary>
        /// Derives the parameters for the specified iDB2Command.
        /// </summary>
        /// <param name="command">The iDB2Command for which to derive parameters</param>
		public static
		void DeriveParameters(iDB2Command command)
		{
			if ( iDB2Trace.Tracing )
      {
        iDB2Trace.Trace(command, "entry");
      }
        command.DeriveParameters();
			if ( iDB2Trace.Tracing )
			{
        iDB2Trace.Trace(command, "exit");
			}
        }

        /// <summary>
        /// Derives the parameters for the specified IDbCommand.
        /// </summary>
        /// <param name="command">The IDbCommand for which to derive parameters</param>
        public static
		void DeriveParameters(IDbCommand command)
		{
			DeriveParameters((iDB2Command)command);
        }

        /// <summary>
        /// Refreshes the database schema information used to generate INSERT, UPDATE, or DELETE statements.
        /// </summary>
        public override void RefreshSchema()
		{
			if ( iDB2Trace.Tracing )
				iDB2Trace.Trace(this, "entry");

			MethodInvalidIfDisposed();

			// All three commands and the schema are cleared together, so the next Get call
			// re-reads the schema and rebuilds that command.
			m_insertCommand = null;
			m_updateCommand = null;
			m_deleteCommand = null;
			m_DataTable     = null;
			m_baseSchemaName = null;
			m_baseTableName  = null;

			if ( iDB2Trace.Tracing )
			{
        iDB2Trace.Trace(this, "exit");
      }
		}

        /// <summary>
        /// Gets the automatically generated <see cref="iDB2Command"/> object required to perform insertions
        /// at the data source. This command, including parameters, is generated based on 
        /// <see cref="iDB2CommandBuilder.GetInsertCommand()"/>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Returns the <see cref="iDB2Command"/> object that is automatically generated by the 
        /// <see cref="iDB2CommandBuilder"/> and used for inserts only.
        /// </para><para>
        /// The GetInsertCommand method returns the iDB2Command that was automatically
        /// generated by the UpdateCommand's iDB2CommandBuilder object; however, if you initially call
        /// GetUpdateCommand, GetDeleteCommand, or GetInsertCommand, the
        /// iDB2CommandBuilder object uses this method to obtain the commands. Subsequent calls
        /// to GetInsertCommand retrieves this command of the cached statements unless there
        /// is a change made to the iDB2DataAdapter's SelectCommand property. If the
        /// iDB2DataAdapter's SelectCommand property is modified or, the object is
        /// disposed, and the <see cref="iDB2CommandBuilder.RefreshSchema"/> method is called, the command is regenerated. 
        /// </para>
        /// <para>
        /// <see cref="iDB2CommandBuilder.GetInsertCommand" /> can be used to examine the command or
        /// to change properties such as the connection, transaction, or timeout. Generally, however, GetInsertCommand
        /// is used by the <see cref="iDB2CommandBuilder.GetInsertCommand()" /> method.
        /// </para>
        /// </remarks>
        /// <returns>
        /// The iDB2Command object that was generated by this iDB2CommandBuilder object.
        /// </returns>
		public 
		iDB2Command GetInsertCommand( bool useColumnsForParameterNames )
		{
			// The flag is ignored; placeholders are always numbered "@pN".
			return GetInsertCommand();
		}

        /// <summary>
        /// Gets the automatically generated <see cref="iDB2Command" /> object required to perform insertions
        /// at the data source. This command, including parameters, is generated based on 
        /// <see cref="iDB2CommandBuilder.GetInsertCommand()"/>.
        /// </summary>
        /// <returns>
        /// The iDB2Command object that was generated by this iDB2CommandBuilder object.
        /// </returns>
		public 
		iDB2Command GetInsertCommand()
		{
			if ( iDB2Trace.Tracing )
      {
        iDB2Trace.Trace(this, "entry");
      }
        
			MethodInvalidIfDisposed();

			// The cached command is returned until RefreshSchema clears it, even if ConflictOption
			// or SetAllValues has changed since it was built.
			if (m_insertCommand != null )
			{
				if ( iDB2Trace.Tracing )
        {
          iDB2Trace.Trace(this, "exit, we already have an insert command.");
        }
				return m_insertCommand;
			}

			// The SELECT command is the only source of the schema, the connection and the
			// transaction for the generated command.
			if (m_dataAdapter==null||m_dataAdapter.SelectCommand==null)
			{
				if ( iDB2Trace.Logging )
				{
					if (m_dataAdapter==null) 
					{
						iDB2Trace.Log(this, "iDB2CommandBuilder.GetInsertCommand() - the DataAdapter property is null.");
					} 
					else 
					{
						iDB2Trace.Log(this, "iDB2CommandBuilder.GetInsertCommand() - the DataAdapter's SelectCommand property is null.");
					}
				}
				throw new InvalidOperationException(MPResourceManager.DataAdapterNotInitialized);
			}
			
			// Analyze the statement..verify the select and 
			// get the table definition
			bool containsKey = false;
			bool containsOptimisticUpdateColumns = false;
			VerifySelectStatement(ref containsKey, ref containsOptimisticUpdateColumns );

			// Each row of the schema table describes one column of the SELECT, so this is a column
			// count.
			int numRows = m_DataTable.Rows.Count;

			StringBuilder InsertStatement = new StringBuilder("INSERT INTO ");
			AddSchemaAndTableToStatement( InsertStatement, m_baseSchemaName, m_baseTableName );

			// Do columns
			bool isFirst   = false;

			// Add all the column names first
			for (int i = 0; i < numRows; i++)
			{
				// Hidden columns, the row change token and RID, never appear in the INSERT column
				// list.
				if (!(bool)m_DataTable.Rows[i]["IsHidden"])
				{
					if(!isFirst)
					{
						InsertStatement.Append(" (");
						isFirst  = true;
					}
					else
					{
						InsertStatement.Append(", ");
					}

					InsertStatement.Append(m_DataTable.Rows[i]["BaseColumnName"]);
				}
			}
			InsertStatement.Append(") VALUES(");
			int  arrCount = 0;
			isFirst  = false;
			iDB2ParameterCollection parameters = new iDB2ParameterCollection();

			// Now add the values
			for (int i = 0; i < numRows; i++)
			{
				// This loop must skip exactly the same hidden columns as the column-name loop, so
				// the VALUES list lines up one to one with the column list.
				if (!(bool)m_DataTable.Rows[i]["IsHidden"])
				{
					// A generated column still holds a slot in the column list but receives
					// DEFAULT instead of a parameter. This means the number of parameters can be
					// smaller than the number of columns.
					if (IsFieldUpdatable(m_DataTable.Rows[i]))
					{
						if(isFirst)
						{
							InsertStatement.Append(", ");
						}
						else
						{
							isFirst  = true;
						}
						// Placeholders are numbered only for columns that get a parameter. With
						// columns A, B (generated) and C, the list is "@p1, DEFAULT, @p2".
						arrCount++;

						string parameterName = GetParameterPlaceholder(arrCount);

						DbType DB2Type = (DbType)m_DataTable.Rows[i]["DbType"];
						iDB2DbType providerType = (iDB2DbType)m_DataTable.Rows[i]["ProviderType"];
						iDB2Parameter parm = new iDB2Parameter(parameterName, providerType);
						parm.Direction = ParameterDirection.Input;
						parm.IsNullable = (bool)m_DataTable.Rows[i]["AllowDBNull"];
						parm.SourceColumn = (string)m_DataTable.Rows[i]["ColumnName"];
						parm.SourceColumnNullMapping = false;
						parm.SourceVersion = DataRowVersion.Current;
						parm.DbType = (DbType)m_DataTable.Rows[i]["DbType"];

						if ( iDB2DbType.iDB2Rowid == providerType )
						{
							// A ROWID column is inserted through ROWID(CAST(@pN AS VARCHAR(40)
							// CCSID 65535)), with the value bound as varchar bit data.
							InsertStatement
							  .Append("ROWID(CAST(")
							  .Append(parameterName)
							  .Append(" AS VARCHAR(40) CCSID 65535))");

							providerType = iDB2DbType.iDB2VarCharBitData;
							DB2Type = DbType.Binary;
						}
						else if ( iDB2DbType.iDB2DataLink == providerType )
						{
							// The VARCHAR length is two less than the reported ColumnSize. For
							// example, a ColumnSize of 202 produces "AS VARCHAR(200)".
							int size = (int)m_DataTable.Rows[i]["ColumnSize"] - 2;

							InsertStatement
							  .Append("DLVALUE(CAST(")
							  .Append(parameterName)
							  .Append(" AS VARCHAR(" + size.ToString() + ")))");

							providerType = iDB2DbType.iDB2VarChar;
							DB2Type = DbType.String;
						}
						else
						{
							InsertStatement.Append(parameterName);
						}

						parm.setDbTypeAndiDB2Type(DB2Type,providerType);
						parameters.Add(parm);
					}
					else
					{
						if (isFirst)
						{
							InsertStatement.Append(", ");
						}
						else
						{
							isFirst = true;
						}
						InsertStatement.Append("DEFAULT");
					}
				}
			}
			InsertStatement.Append(")");

			m_insertCommand = new iDB2Command(InsertStatement.ToString(), 
				m_dataAdapter.SelectCommand.Connection,
				m_dataAdapter.SelectCommand.Transaction);

			// A timeout of 0 means the generated statement waits without a time limit.
			m_insertCommand.CommandTimeout = 0;

			for(int i=0; i < parameters.Count; i++)
			{
				m_insertCommand.Parameters.Add(parameters[i]);
			}

			parameters.Clear();

			// No results from the INSERT are written back into the DataRow.
			m_insertCommand.UpdatedRowSource = UpdateRowSource.None;

			if ( iDB2Trace.Tracing )
      {
        iDB2Trace.Trace(this, "exit");
      }
			return m_insertCommand;
		}

        /// <summary>
        /// Gets the automatically generated <see cref="iDB2Command" /> object required to perform deletions 
        /// at the data source. This command, including parameters, is generated based on 
        /// <see cref="iDB2CommandBuilder.GetInsertCommand()"/>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Returns the <see cref="iDB2Command"/> object that is automatically generated by the 
        /// <see cref="iDB2CommandBuilder"/> and used for deletes only.
        /// </para>
        /// <para>
        /// The GetDeleteCommand method returns the iDB2Command that was automatically
        /// generated by the UpdateCommand's iDB2CommandBuilder object; however, if you initially call
        /// GetUpdateCommand, GetDeleteCommand, or GetInsertCommand, the
        /// iDB2CommandBuilder object uses this method to obtain the commands. Subsequent calls
        /// to GetInsertCommand retrieves this command of the cached statements unless there
        /// is a change made to the iDB2DataAdapter's SelectCommand property. If the
        /// iDB2DataAdapter's SelectCommand property is modified or, the object is
        /// disposed, and the <see cref="iDB2CommandBuilder.RefreshSchema"/> method is called, the command is regenerated. 
        /// </para><para>
        /// <see cref="GetDeleteCommand()" /> can be used to examine the command or
        /// to change properties such as the connection, transaction, or timeout. Generally, however, GetDeleteCommand
        /// is used by the <see cref="iDB2CommandBuilder.GetDeleteCommand()" /> method.
        /// </para>
        /// </remarks>
        /// <returns>
        /// The iDB2Command object that was generated by the last iDB2CommandBuilder object.
        /// </returns>
        public
		iDB2Command GetDeleteCommand( bool useColumnsForParameterNames )
		{
			return GetDeleteCommand();
		}

        /// <summary>
        /// Gets the automatically generated <see cref="iDB2Command"/> object required to perform deletions
        /// at the data source. This command, including parameters, is generated based on 
        /// <see cref="iDB2CommandBuilder.GetDeleteCommand()"/>.
        /// </summary>
        /// <returns>
        /// The iDB2Command object that was generated by the last iDB2CommandBuilder object.
        /// </returns>
        public
		iDB2Command GetDeleteCommand()
		{
			if ( iDB2Trace.Tracing )
      {
        iDB2Trace.Trace(this, "entry");
      }
        
			MethodInvalidIfDisposed();

			if (m_deleteCommand != null)
			{
				if ( iDB2Trace.Tracing )
        {
          iDB2Trace.Trace(this, "exit, we already have a delete command");
        }
				return m_deleteCommand;
			}

			if (m_dataAdapter==null||m_dataAdapter.SelectCommand==null)
			{
				if ( iDB2Trace.Logging )
				{
					if (m_dataAdapter==null) 
					{
						iDB2Trace.Log(this, "iDB2CommandBuilder.GetDeleteCommand() - the DataAdapter property is null.");
					} 
					else 
					{
						iDB2Trace.Log(this, "iDB2CommandBuilder.GetDeleteCommand() - the DataAdapter's SelectCommand property is null.");
					}
				}
				throw new InvalidOperationException(MPResourceManager.DataAdapterNotInitialized);
			}

			// Analyze the statement..verify the select and 
			// get the table definition
			bool containsKey = false;
			bool containsOptimisticUpdateColumns = false;
			VerifySelectStatement(ref containsKey, ref containsOptimisticUpdateColumns );

			ConflictOption cOption = this.ConflictOption;

			// Row-version checking needs both hidden columns in the schema. Without them, the
			// statement falls back to comparing all searchable values, and that fallback then
			// needs a key.
			if ( (cOption==ConflictOption.CompareRowVersion) && (!containsOptimisticUpdateColumns) )
			{
				if ( iDB2Trace.Tracing )
				{
					iDB2Trace.Trace(this, "ConflictOption.CompareRowVersion cannot be used because the schema information did not return optimistic update columns.  Behavior will revert to CompareAllSearchableValues.");
				}
				cOption = ConflictOption.CompareAllSearchableValues;
			}

			// Both key-only and all-searchable modes refuse to run when the table shows no key or
			// unique column, and they throw rather than build an unbounded DELETE or UPDATE.
			if ( (cOption!=ConflictOption.CompareRowVersion) && (!containsKey) )
			{
				if ( iDB2Trace.Logging )
				{
					iDB2Trace.Log(this, "The table specified in the iDB2DataAdapter's SelectCommand does not contain a unique key.");
				}
				throw new InvalidOperationException(MPResourceManager.StatementDoesNotContainKey);
			}

			StringBuilder DeleteStatement = new StringBuilder("DELETE FROM ");
			AddSchemaAndTableToStatement( DeleteStatement, m_baseSchemaName, m_baseTableName );
			
			string whereClause = null;
			iDB2ParameterCollection parameters = new iDB2ParameterCollection();
			if ( cOption==ConflictOption.CompareAllSearchableValues )
			{
				whereClause = BuildWhereClauseUsingAllSearchable( ref parameters );
			}
			else if ( cOption==ConflictOption.CompareRowVersion )
			{
				whereClause = BuildWhereClauseUsingOptimisticUpdateColumns( ref parameters );
			}
			else
			{
				whereClause = BuildWhereClauseUsingKeyValuesOnly( ref parameters );
			}

			m_deleteCommand = new iDB2Command(DeleteStatement.Append(whereClause.ToString()).ToString(), 
				m_dataAdapter.SelectCommand.Connection,
				m_dataAdapter.SelectCommand.Transaction);

			m_deleteCommand.CommandTimeout = 0;

			for (int i = 0; i < parameters.Count; i++)
			{
				m_deleteCommand.Parameters.Add(parameters[i]);
			}

			m_deleteCommand.UpdatedRowSource = UpdateRowSource.None;

			if ( iDB2Trace.Tracing )
      {
        iDB2Trace.Trace(this, "exit");
      }
			return m_deleteCommand;
		}

        /// <summary>
        /// Gets the automatically generated <see cref="iDB2Command" /> object required to perform updates
        /// at the data source. This command, including parameters, is generated based on 
        /// <see cref="iDB2CommandBuilder.GetInsertCommand()"/>.
        /// </summary>
        /// <param name="useColumnsForParameterNames">Ignored; parameters are always named
        /// <B>@p1</B>, <B>@p2</B>, and so on.</param>
        /// <remarks>
        /// <para>
        /// Returns the <see cref="iDB2Command"/> object that is automatically generated by the 
        /// <see cref="iDB2CommandBuilder"/> and used for updates only.
        /// </para><para>
        /// The GetUpdateCommand method returns the iDB2Command that was automatically
        /// generated by the UpdateCommand's iDB2CommandBuilder object; however, if you initially call
        /// GetUpdateCommand, GetDeleteCommand, or GetInsertCommand, the
        /// iDB2CommandBuilder object uses this method to obtain the commands. Subsequent calls
        /// to GetInsertCommand retrieves this command of the cached statements unless there
        /// is a change made to the iDB2DataAdapter's SelectCommand property. If the
        /// iDB2DataAdapter's SelectCommand property is modified or, the object is
        /// disposed, and the <see cref="iDB2CommandBuilder.RefreshSchema"/> method is called, the command is regenerated. 
        /// </para><para>
        /// <see cref="GetUpdateCommand()" /> can be used to examine the command or
        /// to change properties such as the connection, transaction, or timeout. Generally, however, GetUpdateCommand
        /// is used by the <see cref="iDB2CommandBuilder.GetDeleteCommand()" /> method.
        /// </para>
        /// </remarks>
        /// <returns>
        /// The iDB2Command object that was generated by the last iDB2CommandBuilder object.
        /// </returns>
        public
		iDB2Command GetUpdateCommand( bool useColumnsForParameterNames )
		{
			return GetUpdateCommand();
		}

        /// <summary>
        /// Gets the automatically generated <see cref="iDB2Command"/> object required to perform updates
        /// at the data source. This command, including parameters, is generated based on 
        /// <see cref="iDB2CommandBuilder.GetInsertCommand()"/>.
        /// </summary>
        /// <returns>
        /// The iDB2Command object that was generated by the last iDB2CommandBuilder object.
        /// </returns>
		public 
		iDB2Command GetUpdateCommand()
		{
			if ( iDB2Trace.Tracing )
      {
        iDB2Trace.Trace(this, "entry");
      }
        
			MethodInvalidIfDisposed();

			// When SetAllValues is false, unchanged-column optimisation is enabled on the
			// generated command. It is turned off again below if a ROWID or DataLink column
			// appears in the SET list.
			bool setAllValuesReset = ! SetAllValues; 

			if (m_updateCommand != null)
			{
				if ( iDB2Trace.Tracing )
				{
          iDB2Trace.Trace(this, "exit, we already have an update command");
				}
        return m_updateCommand;
			}

			if (m_dataAdapter==null||m_dataAdapter.SelectCommand==null)
			{
				if ( iDB2Trace.Logging )
				{
					if (m_dataAdapter==null) 
					{
						iDB2Trace.Log(this, "The DataAdapter property is null.");
					} 
					else 
					{
						iDB2Trace.Log(this, "The DataAdapter's SelectCommand property is null.");
					}
				}
				throw new InvalidOperationException(MPResourceManager.DataAdapterNotInitialized);
			}

			// Analyze the statement..verify the select and 
			// get the table definition
			bool containsKey = false;
			bool containsOptimisticUpdateColumns = false;
			VerifySelectStatement(ref containsKey, ref containsOptimisticUpdateColumns );

			ConflictOption cOption = this.ConflictOption;

			if ( (cOption==ConflictOption.CompareRowVersion) && (!containsOptimisticUpdateColumns) )
			{
				if ( iDB2Trace.Tracing )
				{
					iDB2Trace.Trace(this, "ConflictOption.CompareRowVersion cannot be used because the schema information did not return optimistic update columns.  Behavior will revert to CompareAllSearchableValues.");
				}
				cOption = ConflictOption.CompareAllSearchableValues;
			}

			if ( (cOption!=ConflictOption.CompareRowVersion) && (!containsKey) )
			{
				if ( iDB2Trace.Logging )
				{
					iDB2Trace.Log(this, "The table specified in the iDB2DataAdapter's SelectCommand does not contain a unique key.");
				}
				throw new InvalidOperationException(MPResourceManager.StatementDoesNotContainKey);
			}

			int numRows = m_DataTable.Rows.Count;

			StringBuilder UpdateStatement = new StringBuilder("UPDATE ");
			AddSchemaAndTableToStatement( UpdateStatement, m_baseSchemaName, m_baseTableName );

			UpdateStatement.Append(" SET ");

			StringBuilder SetClause= new StringBuilder(string.Empty);

			// Construct the update statements
			int argCount = 0;

			iDB2ParameterCollection parameters = new iDB2ParameterCollection();
			iDB2Parameter parm = null;

			//////////////////////////////////
			// build update statement
			//////////////////////////////////
			for (int i= 0; i < numRows; i++)
			{
				if (IsFieldUpdatable(m_DataTable.Rows[i]))
				{
					argCount++;
					string columnName     = (string)m_DataTable.Rows[i]["ColumnName"];
					string baseColumnName = (string)m_DataTable.Rows[i]["BaseColumnName"];
					DbType DB2Type        = (DbType)m_DataTable.Rows[i]["DbType"];
					iDB2DbType providerType = (iDB2DbType)m_DataTable.Rows[i]["ProviderType"];
					bool isNullable       = (bool)m_DataTable.Rows[i]["AllowDBNull"];
					string parameterName  = GetParameterPlaceholder(argCount);

					parm = new iDB2Parameter(parameterName, providerType);
					parm.Direction = ParameterDirection.Input;
					parm.IsNullable = isNullable;
					parm.SourceColumn = columnName;
					parm.SourceColumnNullMapping = false;
					parm.SourceVersion = DataRowVersion.Current;
					// This flag lets OnRowUpdating tell SET values apart from WHERE values when it
					// marks unchanged columns.
					parm.ParameterIsASetValue = true;

					if (SetClause.Length!=0)
					{
						SetClause.Append(", ");
					}
					
					if ( iDB2DbType.iDB2Rowid == providerType )
					{
						SetClause
						  .Append(baseColumnName)
						  .Append(" = ROWID(CAST(")
						  .Append(parameterName)
						  .Append(" AS VARCHAR(40) CCSID 65535))");

						providerType = iDB2DbType.iDB2VarCharBitData;
						DB2Type = DbType.Binary;

						// A SET expression that wraps the parameter in ROWID(CAST(...)) prevents
						// the unassigned-value optimisation, so every value is sent for this
						// command.
						setAllValuesReset = false;  // do not optimize this query
					}
					else if ( iDB2DbType.iDB2DataLink == providerType )
					{
						int size = (int)m_DataTable.Rows[i]["ColumnSize"] - 2;

						SetClause
						  .Append(baseColumnName)
						  .Append(" = DLVALUE(CAST(")
						  .Append(parameterName)
						  .Append(" AS VARCHAR(" + size.ToString() + ")))");

						providerType = iDB2DbType.iDB2VarChar;
						DB2Type = DbType.String;

						// The DLVALUE wrapper prevents the unassigned-value optimisation in the
						// same way as ROWID.
						setAllValuesReset = false;  // do not optimize this query
					}
					else
					{
						SetClause.Append(baseColumnName).Append(" = ").Append(parameterName);
					}

					parm.setDbTypeAndiDB2Type(DB2Type, providerType);
					parameters.Add(parm);
				}
			}

			// An UPDATE with an empty SET list is rejected. This happens when every column is
			// hidden or generated.
			if (SetClause.Length==0) 
			{
				if ( iDB2Trace.Logging )
				{
					iDB2Trace.Log(this, "The table specified in the iDB2DataAdapter's SelectCommand does not contain any updatable columns.");
				}
				throw new InvalidOperationException(MPResourceManager.CannotUpdateReadOnlyTable);
			}
			UpdateStatement.Append(SetClause.ToString());			

			string whereClause = null;
			if ( cOption==ConflictOption.CompareAllSearchableValues )
			{
				whereClause = BuildWhereClauseUsingAllSearchable( ref parameters );
			}
			else if ( cOption==ConflictOption.CompareRowVersion )
			{
				whereClause = BuildWhereClauseUsingOptimisticUpdateColumns( ref parameters );
			}
			else
			{
				whereClause = BuildWhereClauseUsingKeyValuesOnly( ref parameters );
			}

			m_updateCommand = new iDB2Command(UpdateStatement.Append(whereClause.ToString()).ToString(),
				m_dataAdapter.SelectCommand.Connection,
				m_dataAdapter.SelectCommand.Transaction);

			m_updateCommand.CommandTimeout = 0;

			for (int i = 0; i < parameters.Count; i++)
			{
				m_updateCommand.Parameters.Add(parameters[i]);
			}

			// The command keeps its own SetAllValues value unless optimisation is still permitted;
			// OnRowUpdating reads it through e.Command.
			if (setAllValuesReset == true)
			{
				m_updateCommand.SetAllValues = false;
			}

			m_updateCommand.UpdatedRowSource = UpdateRowSource.None;

			if ( iDB2Trace.Tracing )
      {
        iDB2Trace.Trace(this, "exit");
      }
			return m_updateCommand;
		}

        /// <summary>
        /// Builds the where clause using all searchable.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns></returns>
		private
		string BuildWhereClauseUsingAllSearchable(ref iDB2ParameterCollection parameters)
		{
			int numRows = m_DataTable.Rows.Count;
			StringBuilder WhereClause = new StringBuilder(string.Empty);
			// Numbering continues from the parameters already in the collection, so WHERE
			// placeholders follow the SET placeholders. For example, after three SET parameters
			// @p1 to @p3, the first WHERE parameter is @p4.
			int argCount = parameters.Count;
			iDB2Parameter parm = null;
		
			for (int i = 0; i < numRows; i++)
			{
				if ( IsFieldSearchable( m_DataTable.Rows[i] ) )
				{
					argCount++;
					string columnName     = (string)m_DataTable.Rows[i]["ColumnName"];
					string baseColumnName = (string)m_DataTable.Rows[i]["BaseColumnName"];
					iDB2DbType providerType = (iDB2DbType)m_DataTable.Rows[i]["ProviderType"];
					bool isNullable       = (bool)m_DataTable.Rows[i]["AllowDBNull"];
					string parameterName  = GetParameterPlaceholder(argCount);
					DbType DB2Type        = (DbType)m_DataTable.Rows[i]["DbType"];

					if (WhereClause.Length != 0)
					{
						WhereClause.Append(" AND");
					}
					if (!isNullable)
					{
						parm = new iDB2Parameter(parameterName, providerType);
						parm.Direction = ParameterDirection.Input;
						// The parameter may be nullable even though the column is not; the IS NULL
						// form is only generated for nullable columns.
						parm.IsNullable = true;
						parm.SourceColumn = columnName;
						parm.SourceColumnNullMapping = false;
						// WHERE values use the Original version so the statement only affects the
						// row if it still holds the values that were read.
						parm.SourceVersion = DataRowVersion.Original;
						if ( iDB2DbType.iDB2Rowid == providerType )
						{
							// ROWID values are compared as VARCHAR(40) CCSID 65535 on both sides,
							// and the parameter is sent as varchar bit data to match.
							WhereClause
							  .Append(" (CAST(")
							  .Append(baseColumnName)
							  .Append(" AS VARCHAR(40) CCSID 65535) = CAST(")
							  .Append(parameterName)
							  .Append(" AS VARCHAR(40) CCSID 65535))");

							providerType = iDB2DbType.iDB2VarCharBitData;
							DB2Type = DbType.Binary;
						}
						else
						{
							WhereClause.Append(" (").Append(baseColumnName).Append(" = ").Append(parameterName).Append(")");
						}
    				parm.setDbTypeAndiDB2Type(DB2Type, providerType);
						parameters.Add(parm);
					}
					else
					{
						// A nullable column takes two placeholders, an integer null indicator and
						// the original value. With argCount at 3, this emits "((@p3 = 1 AND C IS
						// NULL) OR (C = @p4))", and the next column starts at @p5.
						WhereClause.Append(" ((").Append(parameterName).Append(" = 1 AND ").Append(baseColumnName).Append(" IS NULL) OR (");

						// Add the IS NULL parameter
						parm = new iDB2Parameter(parameterName, iDB2DbType.iDB2Integer);
						parm.Direction = ParameterDirection.Input;
						parm.IsNullable = true;
						parm.SourceColumn = columnName;
						// This flag is how OnRowUpdating recognises the indicator parameter and
						// fills it with 1 or 0 from the original row.
						parm.SourceColumnNullMapping = true;
						// The indicator's value is assigned in OnRowUpdating, not read from the
						// row through SourceVersion.
						parm.SourceVersion = DataRowVersion.Current;
						parm.DbType = DbType.Int32;
						parameters.Add(parm);

						argCount++;
						parameterName = GetParameterPlaceholder(argCount);
						WhereClause.Append(baseColumnName).Append(" = ").Append(parameterName).Append("))");

						// Add the parameter
						parm = new iDB2Parameter(parameterName, providerType);
						parm.Direction = ParameterDirection.Input;
						parm.IsNullable = true;
						parm.SourceColumn = columnName;
						parm.SourceColumnNullMapping = false;
						parm.SourceVersion = DataRowVersion.Original;
  					parm.setDbTypeAndiDB2Type(DB2Type, providerType);
						parameters.Add(parm);
					}
				}
			}
			return " WHERE (" + WhereClause.ToString() + " )";
		}

        /// <summary>
        /// Builds the where clause using optimistic update columns.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns></returns>
		private
		string BuildWhereClauseUsingOptimisticUpdateColumns(ref iDB2ParameterCollection parameters)
		{
			int argCount = parameters.Count;
			string schemaName  = ( ((string)m_DataTable.Rows[0]["BaseSchemaName"]).Length > 0) ? (string)m_DataTable.Rows[0]["BaseSchemaName"] : string.Empty;
			string tableName   = (string)m_DataTable.Rows[0]["BaseTableName"];
			string qualifiedTableName = tableName;
			// Under SQL naming the token and RID functions get a schema-qualified table name.
			// Under any other naming only the bare table name is used.
			if ( ((iDB2NamingConversion)m_dataAdapter.SelectCommand.Connection.Naming)==iDB2NamingConversion.SQL )
			{
				if (schemaName != string.Empty)
				{
					qualifiedTableName = schemaName + m_dataAdapter.SelectCommand.Connection.NameSeparator + tableName;
				}
			}

			// Both indexes default to 0 and are updated by the scan. This method is only reached
			// with row-version checking, after both columns were found.
			int rowChangeTokenColumnIdx = 0;
			int ridColumnIdx = 0;
			for (int i = 0; i < m_DataTable.Rows.Count; i++)
			{
				if ( (bool)m_DataTable.Rows[i]["IsRowChangeToken"] )
				{
					rowChangeTokenColumnIdx = i;
				}
				else if ( (bool)m_DataTable.Rows[i]["IsRID"] )
				{
					ridColumnIdx = i;
				}
			}


			////////////////////////////
			// Setup the ROW CHANGE TOKEN parameter
			////////////////////////////
			argCount++;
			// The result has the form "( (ROW CHANGE TOKEN FOR T = @pN) AND (RID(T) = @pN+1) )".
			// For example, after three SET parameters it uses @p4 and @p5.
			StringBuilder WhereClause = new StringBuilder("( (ROW CHANGE TOKEN FOR ");
			WhereClause.Append(qualifiedTableName);
			WhereClause.Append(" = ");
			WhereClause.Append(GetParameterPlaceholder(argCount)).Append(")");

			iDB2DbType providerType = (iDB2DbType)m_DataTable.Rows[rowChangeTokenColumnIdx]["ProviderType"];
			DbType     DB2Type      = (DbType)m_DataTable.Rows[rowChangeTokenColumnIdx]["DbType"];
			iDB2Parameter parm = new iDB2Parameter(GetParameterPlaceholder(argCount), providerType);
			parm.Direction = ParameterDirection.Input;
			parm.IsNullable = false;
			parm.SourceColumn = (string)m_DataTable.Rows[rowChangeTokenColumnIdx]["ColumnName"];
			parm.SourceColumnNullMapping = false;
			parm.SourceVersion = DataRowVersion.Original;
  		parm.setDbTypeAndiDB2Type(DB2Type, providerType);
			parameters.Add(parm);


			////////////////////////////
			// Setup the RID parameter
			////////////////////////////
			argCount++;
			WhereClause.Append(" AND (RID(");
			WhereClause.Append(qualifiedTableName);
			WhereClause.Append(") = ");
			WhereClause.Append(GetParameterPlaceholder(argCount)).Append(") )");

			providerType = (iDB2DbType)m_DataTable.Rows[ridColumnIdx]["ProviderType"];
			DB2Type      = (DbType)m_DataTable.Rows[ridColumnIdx]["DbType"];
			parm = new iDB2Parameter(GetParameterPlaceholder(argCount), providerType);
			parm.Direction = ParameterDirection.Input;
			parm.IsNullable = false;
			parm.SourceColumn = (string)m_DataTable.Rows[ridColumnIdx]["ColumnName"];
			parm.SourceColumnNullMapping = false;
			parm.SourceVersion = DataRowVersion.Original;
  		parm.setDbTypeAndiDB2Type(DB2Type, providerType);
			parameters.Add(parm);

			return " WHERE (" + WhereClause.ToString() + " )";
		}

        /// <summary>
        /// Builds the where clause using key values only.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns></returns>
		private
		string BuildWhereClauseUsingKeyValuesOnly(ref iDB2ParameterCollection parameters)
		{
			int numRows = m_DataTable.Rows.Count;
			StringBuilder WhereClause = new StringBuilder(string.Empty);
			int argCount = parameters.Count;
			iDB2Parameter parm = null;

			// The last column flagged IsUnique wins. If no column is unique, every IsKey column is
			// compared, which covers a composite key.
			int uniqueKeyPosition = -1;
			for (int i = 0; i < numRows; i++)
			{
				if ( (bool)m_DataTable.Rows[i]["IsUnique"] )
				{
					uniqueKeyPosition = i;
				}
			}
			for (int i = 0; i < numRows; i++)
			{
				if ( (uniqueKeyPosition < 0) || (i == uniqueKeyPosition) )  // Use the unique key if we have one
				{
					if ( (uniqueKeyPosition >= 0) || (bool)m_DataTable.Rows[i]["IsKey"] )
					{
						argCount++;
						string columnName = (string)m_DataTable.Rows[i]["ColumnName"];
						string baseColumnName = (string)m_DataTable.Rows[i]["BaseColumnName"];
						iDB2DbType providerType = (iDB2DbType)m_DataTable.Rows[i]["ProviderType"];
						DbType DB2Type = (DbType)m_DataTable.Rows[i]["DbType"];
						bool isNullable = (bool)m_DataTable.Rows[i]["AllowDBNull"];
						string parameterName = GetParameterPlaceholder(argCount);

						if (WhereClause.Length!=0)
						{
							WhereClause.Append(" AND");
						}
						if (!isNullable)
						{
							parm = new iDB2Parameter(parameterName, providerType);
							parm.Direction    = ParameterDirection.Input;
							parm.IsNullable   = true;
							parm.SourceColumn = columnName;
							parm.SourceColumnNullMapping = false;
							parm.SourceVersion           = DataRowVersion.Original;
							if ( iDB2DbType.iDB2Rowid == providerType )
							{
								WhereClause
								  .Append(" (CAST(")
								  .Append(baseColumnName)
								  .Append(" AS VARCHAR(40) CCSID 65535) = CAST(")
								  .Append(parameterName)
								  .Append(" AS VARCHAR(40) CCSID 65535))");

								providerType = iDB2DbType.iDB2VarCharBitData;
								DB2Type = DbType.Binary;
							}
							else
							{
								WhereClause.Append(" (").Append(baseColumnName).Append(" = ").Append(parameterName).Append(")");
							}
							parm.setDbTypeAndiDB2Type(DB2Type,providerType);
							parameters.Add(parm);
						}
						else
						{
							WhereClause.Append(" ((").Append(parameterName).Append(" = 1 AND ").Append(baseColumnName).Append(" IS NULL) OR (");
							// Add the IS NULL parameter
							parm = new iDB2Parameter(parameterName, iDB2DbType.iDB2Integer);
							parm.Direction    = ParameterDirection.Input;
							parm.IsNullable   = true;
							parm.SourceColumn = columnName;
							parm.SourceColumnNullMapping = true;
							parm.SourceVersion           = DataRowVersion.Current;
							parm.DbType                  = DbType.Int32;
							parameters.Add(parm);

							argCount++;
							parameterName = GetParameterPlaceholder(argCount);
							WhereClause.Append(baseColumnName).Append(" = ").Append(parameterName).Append("))");	
				
							// Add the parameter
							parm = new iDB2Parameter(parameterName, providerType);
							parm.Direction    = ParameterDirection.Input;
							parm.IsNullable   = true;
							parm.SourceColumn = columnName;
							parm.SourceColumnNullMapping = false;
							parm.SourceVersion           = DataRowVersion.Original;
							parm.setDbTypeAndiDB2Type(DB2Type, providerType);
							parameters.Add(parm);
						}
					}
				}
			} 
			return " WHERE (" + WhereClause.ToString() + " )";
		}

        /// <summary>
        /// Checks that the statement is valid for the command builder.
        /// </summary>
        /// <param name="commandText">The command text.</param>
		private
		void StatementValidForCommandBuilder(string commandText)
		{
			// The check is case-insensitive and ignores surrounding whitespace.
			string command = commandText.Trim().ToUpper();
			if (command.StartsWith("SELECT") == false)
			{
				if ( iDB2Trace.Logging )
				{
					iDB2Trace.Log(this, "iDB2CommandBuilder.StatementValidForCommandBuilder() - the iDB2DataAdapter's SelectCommand does not contain a valid Select statement.");
				}
				throw new InvalidOperationException(MPResourceManager.CommandTypeNotSelect);
			}

			// This is a substring search that starts after the SELECT keyword. Any "FROM" in the
			// remaining text satisfies it, including one inside a longer word.
			int fromPos = command.IndexOf("FROM", "SELECT".Length);

			if (fromPos == -1)
			{
				if ( iDB2Trace.Logging )
				{
					iDB2Trace.Log(this, "iDB2CommandBuilder.StatementValidForCommandBuilder() - the iDB2DataAdapter's SelectCommand does not contain a valid From clause.");
				}
				throw new InvalidOperationException(MPResourceManager.CommandNotInCorrectFormat);
			}
		}

        /// <summary>
        /// Verifies the select statement.
        /// </summary>
        /// <param name="containsKey">if set to <c>true</c> [contains key].</param>
        /// <param name="containsOptimisticUpdateColumns">if set to <c>true</c> [contains optimistic update columns].</param>
        private
		void VerifySelectStatement(ref bool containsKey, ref bool containsOptimisticUpdateColumns)
		{
			containsKey = false;
			containsOptimisticUpdateColumns = false;
			int hiddenColumnCount = 0;

			bool containsRowChangeToken = false;
			bool containsRid = false;

			if (m_dataAdapter==null || m_dataAdapter.SelectCommand==null)
			{
				if ( iDB2Trace.Logging )
				{
					if (m_dataAdapter==null) 
					{
						iDB2Trace.Log(this, "The DataAdapter property is null.");
					} 
					else 
					{
						iDB2Trace.Log(this, "The DataAdapter's SelectCommand property is null.");
					}
				}
				throw new InvalidOperationException(MPResourceManager.DataAdapterNotInitialized);
			}

			// The text check runs before any metadata query, so a non-SELECT never reaches the
			// server.
			StatementValidForCommandBuilder(m_dataAdapter.SelectCommand.hostCommandText);
			// The schema table is cached in m_DataTable, and GetSchemaTable may return the cached
			// copy for the SelectCommand.
			m_DataTable = GetSchemaTable( m_dataAdapter.SelectCommand ); 

			int numRows = m_DataTable.Rows.Count;

			// Pull out some useful information on this data table
			for (int i = 0; i < numRows; i++)
			{
				// These checks form an else-if chain. A column flagged as the token or the RID
				// never counts as a key here, even if it is also flagged unique or key.
				if ( (bool)m_DataTable.Rows[i]["IsRowChangeToken"] )
				{
					containsRowChangeToken = true;
				}
				else if ( (bool)m_DataTable.Rows[i]["IsRID"] )
				{
					containsRid = true;
				}
				else if ( ((bool)m_DataTable.Rows[i]["IsUnique"]) || ((bool)m_DataTable.Rows[i]["IsKey"]) )
				{
					containsKey = true;
				}
				if ( (bool)m_DataTable.Rows[i]["IsHidden"] )
				{
					hiddenColumnCount++;
				}
			}
			if (containsRowChangeToken)
			{
				if (containsRid)
				{
					// Optimistic columns count only when both the token and the RID are present
					// and exactly two columns are hidden.
					if (hiddenColumnCount==2)
					{
						containsOptimisticUpdateColumns = true;
					}
				}
			}

			//////////////////////////////////////////////////////////
			// Make sure we have some columns to work with
			//////////////////////////////////////////////////////////
			if (hiddenColumnCount == numRows) 
			{
				if ( iDB2Trace.Logging )
				{
					iDB2Trace.Log(this, "The iDB2DataAdapter's SelectCommand did not return any column information.");
				}
				throw new InvalidOperationException(MPResourceManager.CommandReturnedNoColumnInformation);
			}

			//////////////////////////////////////////////////////////
			// Verify that we are dealing with a single table - also store
			// the schema and table name in the member variables
			//////////////////////////////////////////////////////////
			DataRow row = m_DataTable.Rows[0];
			string schemaName = (string)row["BaseSchemaName"];
			string tableName = (string)row["BaseTableName"]; 
			// The first column must name both a schema and a table; the other columns are compared
			// against it.
			if ( (schemaName == null) || (schemaName == string.Empty) )
			{
				if ( iDB2Trace.Logging )
				{
					iDB2Trace.Log(this, "The iDB2DataAdapter's SelectCommand did not return base schema information.");
				}
				throw new InvalidOperationException(MPResourceManager.BaseTableInformationNotFound);
			}
			if ( (tableName == null) || (tableName == string.Empty) )
			{
				if ( iDB2Trace.Logging )
				{
					iDB2Trace.Log(this, "The iDB2DataAdapter's SelectCommand did not return base table information.");
				}
				throw new InvalidOperationException(MPResourceManager.BaseTableInformationNotFound);
			}

			// The loop starts at 1 because row 0 is the reference. Any column from a different
			// schema or table makes the statement a multi-table one and is rejected.
			for (int i=1; i < numRows; i++)
			{
				row = m_DataTable.Rows[i];
				string baseSchemaName = (string)row["BaseSchemaName"];
				string baseTableName = (string)row["BaseTableName"];
				if (baseSchemaName == null)
				{
					if ( iDB2Trace.Logging )
					{
						iDB2Trace.Log(this, "The iDB2DataAdapter's SelectCommand did not return base schema information.");
					}
					throw new InvalidOperationException(MPResourceManager.BaseTableInformationNotFound);
				}
				if (baseTableName == null)
				{
					if ( iDB2Trace.Logging )
					{
						iDB2Trace.Log(this, "The iDB2DataAdapter's SelectCommand did not return base table information.");
					}
					throw new InvalidOperationException(MPResourceManager.BaseTableInformationNotFound);
				}
				if ((baseSchemaName.CompareTo(schemaName) != 0) || (baseTableName.CompareTo(tableName) != 0))
				{
					if ( iDB2Trace.Logging )
					{
						iDB2Trace.Log(this, "The iDB2CommandBuilder does not support creating statements for SELECT commands which return data from multiple base tables.");
					}
					throw new InvalidOperationException(MPResourceManager.CmdBuilderDoesNotSupportMultipleBaseTables);
				}
			}
			m_baseSchemaName = schemaName;
			m_baseTableName = tableName;			
		}

		private
		void AddSchemaAndTableToStatement(StringBuilder commandText, string baseLibraryName, string baseTableName)
		{
			// An empty schema name leaves the table unqualified. The separator comes from the
			// connection, because it differs by naming mode.
			if (baseLibraryName.Length > 0)
			{
				commandText.Append(baseLibraryName);
				commandText.Append(m_dataAdapter.SelectCommand.Connection.NameSeparator);
			}
			commandText.Append(baseTableName);
		}

		internal
		void detachDataAdapter(iDB2DataAdapter da)
		{
			// The lock makes the check and the clearing of m_dataAdapter happen together when the
			// adapter detaches from its side.
			lock (m_LockObject)
			{
				if ( iDB2Trace.Tracing )
				{
					iDB2Trace.Trace(this, "entry");
				}
		
				if (m_dataAdapter == da)
				{
					m_dataAdapter = null;
				}
				else
				{
					if ( iDB2Trace.Tracing )
					{
						iDB2Trace.Trace(this, "The passed-in DataAdapter is not the one currently attached to the CommandBuilder");
					}
				}

				if ( iDB2Trace.Tracing )
				{
					iDB2Trace.Trace(this, "exit");
				}
			}
		}

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Data.Common.DbCommandBuilder" />
        /// and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// If true, this method also detaches this <see cref="iDB2CommandBuilder"/> from its
        /// <see cref="iDB2DataAdapter"/>.
        /// </param>
        protected 
		override 
		void Dispose( bool disposing )
		{
			// Repeated Dispose calls do nothing after the first.
			if( !m_Disposed ) 
			{ 
				try 
				{
          if ( disposing )
          {
            if ( iDB2Trace.Tracing )
            {
              iDB2Trace.Trace(this, "iDB2CommandBuilder.Dispose");
            }
					  // Get rid of managed resources
					  if (m_dataAdapter != null)
					  {
						  m_dataAdapter.DetachCommandBuilder(this);
						  m_dataAdapter = null;
					  }
          }
					// Get rid of unmanaged resources
					base.Dispose (disposing); 
				} 
				catch {}

				// The object is marked disposed even when the base Dispose throws, because that
				// exception is swallowed.
				m_Disposed = true;
				// tell the GC that the Finalize process no longer needs to be run for this object.
				GC.SuppressFinalize(this);
			}
		}

		private 
		static
		void OnRowUpdating(object sender, iDB2RowUpdatingEventArgs e)
		{
			iDB2DataAdapter adapter = (iDB2DataAdapter)sender;
			iDB2ParameterCollection temp = null;

			if (e.StatementType == StatementType.Delete)
			{
				temp = adapter.DeleteCommand.Parameters;
				// Only parameters flagged with SourceColumnNullMapping are the IS NULL indicators
				// the builder added. Every other parameter is left for the adapter to fill from
				// its SourceColumn and SourceVersion.
				foreach (iDB2Parameter p in temp)
				{
					if (p.SourceColumnNullMapping)
					{
						// The original value decides the indicator, because the WHERE clause must
						// match the row as it was read. A null original sets 1, so the "@pN = 1
						// AND column IS NULL" branch matches; otherwise 0, so the equality branch
						// is used.
						object o = e.Row[p.SourceColumn, DataRowVersion.Original];

						if (o is DBNull)
						{
							p.Value = 1;
						}
						else
						{
							p.Value = 0;
						}
					}
				}
			}
			else if (e.StatementType == StatementType.Update)
			{
				temp = adapter.UpdateCommand.Parameters;
				// When SetAllValues is true, every SET parameter is sent with its value and no
				// unchanged column is marked as unassigned.
				bool optimize = e.Command.SetAllValues;
				// Unchanged SET columns are marked only when the connection reports the server
				// supports the unassigned indicator; on any other answer they are always sent.
				bool optimizeAllowed = (e.Command.Connection.ServerSupportsUnassignedIndicatorValue == iDB2Connection.Supported.Yes) ? true : false;

				foreach (iDB2Parameter p in temp)
				{
					// The flag is cleared first on every parameter. The same parameter objects are
					// reused for every row, so a mark left from the previous row would otherwise
					// carry over.
					p.UseUnassignedIndicatorValue = false;

					if (p.SourceColumnNullMapping)
					{
						// Figure out if we need null indicator parameter
						object o = e.Row[p.SourceColumn, DataRowVersion.Original];
						if (o is DBNull)
						{
							p.Value = 1;
						}
						else
						{
							p.Value = 0;
						}
					}
					else if (p.ParameterIsASetValue && (!optimize))
					{							
						// This is a parameter for a column that will be set, like "UPDATE X SET name = ?"
						// as opposed to data that will be used to find rows to update, like
						// "UPDATE X SET ... WHERE ID = ?".
						if (optimizeAllowed)
						{
							// Check to see if the value has changed.  If it hasn't, then the server
							// can remove it from the SET list.
							// Use object.Equals because deep DBNull and byte[] array comparison is required.
							object original = e.Row[p.SourceColumn, DataRowVersion.Original];
							object current  = e.Row[p.SourceColumn, DataRowVersion.Current];
							// object.Equals is used, so DBNull compares equal to DBNull, and the
							// value types compare by value rather than by reference.
							if (object.Equals(original, current))
							{
								p.UseUnassignedIndicatorValue = true;
							}
						}
					}
				}
			}
		}

		private static bool IsFieldUpdatable(DataRow row)
		{
			// The token and RID are used only for matching rows, so they are never written.
			if ( ((bool)row["IsRowChangeToken"]) || 
				 ((bool)row["IsRID"]) 
				) 
			{
				return false; // These are the hidden columns
			}

			try
			{
				// Only a null GenerationMode or a value of 1 counts as updatable; any other value
				// gets DEFAULT on insert and is left out of SET.
				if ( (row["GenerationMode"] == DBNull.Value) || ((int)row["GenerationMode"] == 1) )
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			catch (InvalidCastException)
			{
				// If we don't have valid schema information, just return 'true' as
				// we cannot be sure the field is not updatable
				return true;
			}
		}

		protected
		override
		void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause)
		{
			// Set the type information - overridden for iDB2
			iDB2DbType providerType = (iDB2DbType)row["ProviderType"];
			// Both the DbType and the provider type are set from the schema row so the two stay
			// consistent.
			DbType     DB2Type      = (DbType)row["DbType"];
			((iDB2Parameter)parameter).setDbTypeAndiDB2Type(DB2Type, providerType);
		}

		protected
		override
		string GetParameterName(int parameterOrdinal)
		{
			// Names and placeholders share the same "@pN" form, so a parameter name always matches
			// its text in the statement.
			return "@p" + parameterOrdinal.ToString();
		}

		protected
		override
		string GetParameterName(string parameterName)
		{
			return "@" + parameterName;
		}

		protected
		override
		string GetParameterPlaceholder(int parameterOrdinal)
		{
			return "@p" + parameterOrdinal.ToString();
		}

		protected
		override
		void SetRowUpdatingHandler(DbDataAdapter adapter)
		{
			if ( iDB2Trace.Tracing )
			{
				string adapterHashCode = (adapter!=null) ? adapter.GetHashCode().ToString() : "null";
				iDB2Trace.Trace(this, "adapter(" + adapterHashCode + ")");
			}

			// Passing the adapter that is already attached detaches it, so setting the same
			// adapter twice leaves none attached.
			if (adapter == m_dataAdapter)
			{
				if (m_dataAdapter != null)
				{
					// Same adapter passed again - detach it
					m_dataAdapter.RowUpdating -= new iDB2RowUpdatingEventHandler(OnRowUpdating);
					m_dataAdapter.DetachCommandBuilder(this);
					m_dataAdapter = null;
					return;
				}
			}
			else
			{
				// The previous adapter loses the handler and its link back to the builder before
				// the new one is attached, so at most one adapter is attached at a time.
				if (m_dataAdapter != null)
				{
					// Detach the current data adapter
					m_dataAdapter.RowUpdating -= new iDB2RowUpdatingEventHandler(OnRowUpdating);
					m_dataAdapter.DetachCommandBuilder(this);
					m_dataAdapter = null;
				}

				if (adapter != null)
				{
					// Record only the last data adapter used
					m_dataAdapter = (iDB2DataAdapter)adapter;
					m_dataAdapter.AttachCommandBuilder(this);
					// The handler is static, so removing it with a new delegate instance matches
					// the one added here.
					m_dataAdapter.RowUpdating += new iDB2RowUpdatingEventHandler(OnRowUpdating);
				}
			}
		}

		/// <summary>
		/// Returns the quoted version of an unquoted identifier.
		/// </summary>
		/// <param name="unquotedIdentifier">An unquoted identifier</param>
		/// <returns>The identifier, unchanged.</returns>
		public
		override
		string QuoteIdentifier(string unquotedIdentifier)
		{
			MethodInvalidIfDisposed();

			return unquotedIdentifier;
		}

		/// <summary>
		/// Returns the unquoted version of a quoted identifier.
		/// </summary>
		/// <param name="quotedIdentifier">The quoted version of an identifier</param>
		/// <returns>The unquoted version of an identifier.</returns>
		public 
		override 
		string UnquoteIdentifier(string quotedIdentifier)
		{
			MethodInvalidIfDisposed();
			// Unquoting is handed to the data reader's rule for removing quotes or uppercasing,
			// while QuoteIdentifier returns names unchanged.
			return iDB2DataReader.RemoveQuotesOrUppercase(quotedIdentifier);
		}

		protected
		override
		DataTable GetSchemaTable(DbCommand sourceCommand)
		{
			if ( iDB2Trace.Tracing )
      {
        iDB2Trace.Trace(this, "Entry");
      }

			DataTable dt = null;

			//////////////////////////////////////////////////////////
			// For iDB2 we only support the GetSchemaTable if sourceCommand is the SelectCommand
			//////////////////////////////////////////////////////////

			//////////////////////////////////////////////////////////
			// Disallow null commands
			//////////////////////////////////////////////////////////
			if (sourceCommand == null)
			{
				if ( iDB2Trace.Logging )
				{
					iDB2Trace.Log(this, "Unable to get schema information for a null command.");
				}
				throw new InvalidOperationException(MPResourceManager.NullCommand);
			}
			else if (sourceCommand.Connection == null)
			{
				if ( iDB2Trace.Logging )
				{
					iDB2Trace.Log(this, "Unable to get schema information for the command because the connection is null.");
				}
				throw new InvalidOperationException(MPResourceManager.NullConnection);
			}

			//////////////////////////////////////////////////////////
			// On an iDB2 server we can't call GetSchemaTable on any
			// command but the SelectCommand.  Return the dataTable 
			// we fetched when we prepared the SelectCommand if the 
			// SelectCommand equals the sourceCommand.
			//////////////////////////////////////////////////////////
			if ( (m_dataAdapter != null) && ((object)m_dataAdapter.SelectCommand == (object)sourceCommand) )
			{
				dt = m_DataTable;
			}
			else
			{
				if ( iDB2Trace.Tracing )
				{
					iDB2Trace.Trace(this, "The passed-in sourceCommand does not match the DataAdapter's SelectCommand.  Generating metadata.");
				}
			}
			if (dt != null)
			{
				// Found metadata for the passed-in command - now check to see if the metadata
				// was obtained with the correct ConflictOption
				int hiddenColumnCount = 0;
				for (int i = 0; i < m_DataTable.Rows.Count; i++)
				{
					if ( (bool)m_DataTable.Rows[i]["IsHidden"] )
					{
						hiddenColumnCount++;
					}
				}
				bool containsOptimisticUpdateColumns = false;
				if (hiddenColumnCount == 2)
				{
					containsOptimisticUpdateColumns = true;
				}
				// The cached schema is rebuilt when its hidden columns do not match the current
				// ConflictOption. Exactly two hidden columns is read as having the token and RID.
				if ( (this.ConflictOption != ConflictOption.CompareRowVersion) && (containsOptimisticUpdateColumns==true) )
				{
					dt = null; // Do not use dt - regenerate the schema information
				}
				else if ( (this.ConflictOption == ConflictOption.CompareRowVersion) && (containsOptimisticUpdateColumns==false) && (((iDB2Connection)sourceCommand.Connection).ServerSupportsOptimisticUpdateColumns!=iDB2Connection.Supported.No) )
				{
					dt = null; // Do not use dt - regenerate the schema information
				}
			}

			if (dt != null)
			{
				// Found metadata for the passed-in command, return it
				if ( iDB2Trace.Tracing )
				{
					iDB2Trace.Trace(this, "The passed-in sourceCommand matches the DataAdapter's SelectCommand.  Returning cached metadata.");
				}
				return dt;
			}

			//////////////////////////////////////////////////////////
			// If the connection is not open, go ahead and open it.  It
			// will be closed after getting the schema table.
			//////////////////////////////////////////////////////////
			bool wasNotOpen = false;
			// A connection opened here is closed again by CloseConnection when the reader closes.
			// A connection that was already open stays open.
			if (sourceCommand.Connection.State == ConnectionState.Closed)
			{
				try
				{
					sourceCommand.Connection.Open();
					wasNotOpen = true;
				}
				catch
				{
					if ( iDB2Trace.Logging )
					{
						iDB2Trace.Log(this, "Unable to get schema information for the command because the connection cannot be opened.");
					}
					throw;
				}
			}

			//////////////////////////////////////////////////////////
			// Now generate the metadata
			//////////////////////////////////////////////////////////
			try
			{
				// The optimistic-column request on the SELECT command is set before the metadata
				// query, so the schema reflects the current ConflictOption. It is left unchanged
				// when support is unknown or absent.
				if (this.ConflictOption != ConflictOption.CompareRowVersion)
				{
					((iDB2Command)sourceCommand).UseOptimisticUpdateColumns = false;
				}
				else if (((iDB2Connection)sourceCommand.Connection).ServerSupportsOptimisticUpdateColumns==iDB2Connection.Supported.Yes)
				{
					((iDB2Command)sourceCommand).UseOptimisticUpdateColumns = true;
				}

				CommandBehavior behavior = CommandBehavior.SchemaOnly | CommandBehavior.KeyInfo;
				if (wasNotOpen)
				{
					behavior |= CommandBehavior.CloseConnection;
				}
				DbDataReader dataReader = sourceCommand.ExecuteReader(behavior);
				dt = dataReader.GetSchemaTable();
				dataReader.Close();
			}
			catch
			{
				if ( iDB2Trace.Logging )
				{
					iDB2Trace.Log(this, "The command {0} did not return any column information.", (sourceCommand == null) ? "<null>" : sourceCommand.CommandText);
				}
				// Any failure while reading metadata, including a failed execute, is reported as
				// missing column information.
				throw new InvalidOperationException(MPResourceManager.CommandReturnedNoColumnInformation);
			}
			// This result is returned without being stored. VerifySelectStatement is the caller
			// that stores it in m_DataTable.
			return dt; // We don't save the metadata here
        }

		public
		override
		CatalogLocation CatalogLocation
		{
			get
			{
				return CatalogLocation.Start;
			}
		}

		public
		override
		string CatalogSeparator
		{
			get
			{
				if (m_dataAdapter == null || m_dataAdapter.SelectCommand == null || m_dataAdapter.SelectCommand.Connection == null)
				{
					// With no connection to ask, "." is returned as the separator.
					return '.'.ToString();
				}
				return m_dataAdapter.SelectCommand.Connection.NameSeparator.ToString();
			}
		}

		public
		override
		ConflictOption ConflictOption
		{
			get
			{
				return m_ConflictOption;
			}
			set
			{
				this.m_ConflictOption = value;
				// The setter pushes the choice onto the SelectCommand so that the next schema read
				// asks for, or omits, the optimistic columns. Commands already built are not
				// rebuilt.
				if ( (m_dataAdapter != null) && (m_dataAdapter.SelectCommand != null) )
				{
					iDB2Command command = m_dataAdapter.SelectCommand;
					if (value == ConflictOption.CompareRowVersion)
					{
						command.UseOptimisticUpdateColumns = true;
					}
					else
					{
						command.UseOptimisticUpdateColumns = false;
					}
				}
			}
		}
		public
		override
		string SchemaSeparator
		{
			get
			{
				if (m_dataAdapter == null || m_dataAdapter.SelectCommand == null || m_dataAdapter.SelectCommand.Connection == null)
				{
					return '.'.ToString();
				}
				return m_dataAdapter.SelectCommand.Connection.NameSeparator.ToString();
			}
		}

		private
		static
		bool IsFieldSearchable(DataRow row)
		{
			// Columns that are unsearchable or searchable only with LIKE are left out of the
			// all-values WHERE clause.
			if ( ((iDB2Searchable)row["Searchability"] == iDB2Searchable.Never) || ((iDB2Searchable)row["Searchability"] == iDB2Searchable.OnlyWithLike) )
			{
				return false;
			}
			return true;
		}

		internal void MethodInvalidIfDisposed()
		{
			if ( m_Disposed )
			{
				if ( iDB2Trace.Logging )
				{
					iDB2Trace.Log(this, "This operation is invalid when the object has been Disposed.");
				}
				throw new ObjectDisposedException(this.ToString(), MPResourceManager.InvalidMethodCallOnDisposedObject);
			}
		}

		internal void PropertySetInvalidIfDisposed()
		{
			if ( m_Disposed )
			{
				if ( iDB2Trace.Logging )
				{
					iDB2Trace.Log(this, "This operation is invalid when the object has been Disposed.");
				}
				throw new ObjectDisposedException(this.ToString(), MPResourceManager.InvalidOperationOnDisposedObject);
			}
		}
  }
}
