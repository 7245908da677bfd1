/*
 * Provides this provider's command builder: it generates insert, update and delete commands,
 * quotes identifiers and fills a command's parameter collection from the server. Command
 * generation and the quote prefix and suffix go to a lazily created inner CommandBuilder. The base
 * DbCommandBuilder holds the same adapter, so it can hook the adapter's RowUpdating event through
 * SetRowUpdatingHandler and the _rowUpdatingHandler field. DeriveParameters checks the command and
 * its open connection, then picks one of four derivation routines by command type and by the
 * connection's _bIsU2ServerType flag. It copies the array that routine returns into the command's
 * Parameters.
 */
namespace IBM.Data.Prireria
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Runtime.InteropServices;
	using System.Text;

	using System.Data;
	using System.Data.Common;

	/// <summary>
	/// Keeps two references to the adapter, one in the inner builder and one in the base class; the
	/// DataAdapter setter keeps them in step.
	/// </summary>
	public sealed class IfxCommandBuilder : DbCommandBuilder
	{
		/// <summary>
		/// Created on first access through Builder and released in Dispose; only those two members
		/// touch the field directly.
		/// </summary>
		CommandBuilder cmdBuilder;
		
		public IfxCommandBuilder() : base()
		{
		}
		
		/// <summary>
		/// Assigning through the DataAdapter property rather than a field registers the adapter
		/// with both the inner builder and the base class.
		/// </summary>
		public IfxCommandBuilder(IfxDataAdapter adapter) : this()
		{
			this.DataAdapter = adapter;
		}
		
		/// <summary>
		/// Creates the inner builder on first use, so the parameterless constructor allocates
		/// nothing, and a builder used after Dispose gets a fresh inner one.
		/// </summary>
		private CommandBuilder Builder
		{
			get
			{
				if (null == cmdBuilder)
					cmdBuilder = new CommandBuilder();
				return cmdBuilder;
			}
		}
		
		[
		IfxDescription("IfxCommandBuilder_DataAdapter"),
		DefaultValue(null)
		]
		public new IfxDataAdapter DataAdapter
		{
			get
			{
				return (IfxDataAdapter)Builder.DataAdapter;
			}
			set
			{
				// The inner builder is updated first and unconditionally; the base class is
				// touched only when the adapter actually changes.
				Builder.DataAdapter = value;

				IfxDataAdapter adapter = (IfxDataAdapter)base.DataAdapter;

				// When an adapter is replaced, the handler is detached from the old one and
				// cleared before the base setter runs, so a later SetRowUpdatingHandler call for
				// the old adapter finds no handler to remove.
				if (adapter != (IfxDataAdapter)value)
				{
					if (adapter != null)
					{
						adapter.RowUpdating -= _rowUpdatingHandler;
						_rowUpdatingHandler = null;
					}
					base.DataAdapter = (DbDataAdapter)value;
				}
			}
		}
		
		[
		Browsable(false),		
		IfxDescription("IfxCommandBuilder_QuotePrefix"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public override string QuotePrefix
		{
			get
			{
				return Builder.QuotePrefix;
			}
			set
			{
				Builder.QuotePrefix = value;
			}
		}

		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		IfxDescription("IfxCommandBuilder_QuoteSuffix")
		]
		public override string QuoteSuffix
		{
			get
			{
				return Builder.QuoteSuffix;
			}
			set
			{
				Builder.QuoteSuffix = value;
			}
		}
		
		/// <summary>
		/// Disposes and forgets the inner builder only when disposing is true; the base class is
		/// disposed in both cases.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing)
			{
				if (null != cmdBuilder)
				{
					cmdBuilder.Dispose();
					cmdBuilder = null;
				}
			}
			base.Dispose(disposing);
			System.GC.SuppressFinalize(this);
		}

		public static void DeriveParameters(IfxCommand command)
		{
			IfxTrace.ApiEntry(114);
				
			// The permission demand comes before any argument check, so a caller without it fails
			// even when passing a null command.
			IfxConnection.IfxPermission.Demand();

            // A command is required.
			if (null == command)
				throw ADP.ArgumentNull("command");

            // We can derive parameters only for text and stored procedure
            // command types.
            switch (command.CommandType)
			{
                case CommandType.Text:
                    break;

                case CommandType.StoredProcedure:
                    break;

				case CommandType.TableDirect:
					throw ADP.DeriveParametersNotSupported(command);

				default:
					throw ADP.InvalidCommandType(command.CommandType);
			}

			if (ADP.IsEmpty(command.CommandText))
				throw ADP.CommandTextRequired("DeriveParameters");

            // Connection object must be present and its state has to be Open to
            // derive the parameters..
			IfxConnection connection = command.Connection;
            if (null == connection)
                throw ADP.ConnectionRequired("DeriveParameters");

			ConnectionState dbConnectionClosed = connection.State;
			if (ConnectionState.Open != dbConnectionClosed)
				throw ADP.OpenConnectionRequired("DeriveParameters", dbConnectionClosed);

			IfxParameter[] returnParameters = null;

			// Text commands are prepared so their markers can be read, and stored procedures are
			// looked up by name; within each kind, the _bIsU2ServerType flag selects the routine
			// that works through the UCI statement wrapper.
			if (command.CommandType == CommandType.Text)
			{
				if (command.Connection._connSettings._bIsU2ServerType == false)
				{
					returnParameters = DeriveParametersFromCommandText(connection, command);
				}
				else
				{
					returnParameters = DeriveParametersFromCommandTextUci(connection, command);
				}
			}
			else
			{
				if (command.Connection._connSettings._bIsU2ServerType == false)
				{
					returnParameters = DeriveParametersFromStoredProcedure(connection, command);
				}
				else
				{
					returnParameters = DeriveParametersFromStoredProcedureUci(connection, command);
				}
			}

			// The collection is cleared only after derivation has returned. This also drops the
			// six helper parameters that DeriveParametersFromStoredProcedureUci adds to this same
			// collection while it queries the map.
			IfxParameterCollection destinationCollection = command.Parameters;
			destinationCollection.Clear();
			

			// Loop through returnset after pounding into Parameter object..		
			int count = returnParameters.Length;
			// An empty array leaves the collection empty; parameters are added in array order, so
			// index 0 is the return-value slot whenever a routine produced one.
			if (0 < count)
			{
				for (int i = 0; i < returnParameters.Length; i++)
				{
					destinationCollection.Add(returnParameters[i]);
				}
			}
			IfxTrace.ApiRetcode(114);
		}
		
		/// <summary>
		/// Prepares the adjusted command text on the command's own statement handle and turns the
		/// server's descriptors for its markers into parameters, with an integer return-value
		/// parameter first when the command recorded one.
		/// </summary>
		private static IfxParameter[] DeriveParametersFromCommandText(IfxConnection con, IfxCommand cmd)
		{
			IfxTrace.ApiEntry(452);
			
			Ifx32.RETCODE retcode = Ifx32.RETCODE.SUCCESS;

			IntPtr stmt = IntPtr.Zero;
			IntPtr numOfCols = IntPtr.Zero;
			nint columns = IntPtr.Zero;
						
			nint hstmt = cmd.GetStatementHandle();
			IfxParameter retValParam = null;

			string sqlText = cmd.AdjustedCommandText;
			bool retValFound = cmd._bRetValFound;
			ArrayList namedParams = cmd._namedParamList;

			// The third argument depends only on whether the server type is Ifx_390; the command's
			// timeout is passed through.
			retcode = (Ifx32.RETCODE)(UnsafeNativeMethods.Ifx32.SQLPrepareADONET(
							hstmt,
							sqlText,
							(cmd.Connection.eServerType == IfxServerTypes.Ifx_390) ? 536870912 : 268435456,
							cmd.CommandTimeout));
			if (retcode != Ifx32.RETCODE.SUCCESS)
			{
				con.HandleError(hstmt, Ifx32.SQL_HANDLE.STMT, retcode);
			}

            // The return value is named from the first entry of the command's named-parameter list
            // when that list exists, and is always a non-nullable 4-byte Integer.
            if (retValFound)
            {
				retValParam = new IfxParameter();
				if (null != namedParams)
				{
					retValParam.ParameterName = (string)namedParams[0];
				}
				retValParam.Size = 4;
				retValParam.IfxType = IfxType.Integer;
				retValParam.IsNullable = false;
				retValParam.Direction = ParameterDirection.ReturnValue;
			}

			IfxParameter[] ifxParams;

			IfxDataDescriptor dataDescriptor = null;
			try
			{
				IntPtr dds = IntPtr.Zero;
				IntPtr pError = IntPtr.Zero;
				// The statement stays latched while its descriptor pointer is wrapped. The finally
				// block unlatches it even if wrapping throws, but only when the call produced a
				// statement pointer.
				UnsafeNativeMethods.Ifx32.SQLLatchStmtAndGetDDsADONET(
					hstmt,
					4,
					out stmt,
					out dds,
					out numOfCols,
					out columns,
					out pError);
				
				// A zero descriptor pointer leaves dataDescriptor null; the else branch below then
				// returns just the return-value slot or an empty array.
				if (columns != IntPtr.Zero)
				{
					dataDescriptor = new IfxDataDescriptor(columns);
				}
			}
			finally
			{
				if (stmt != IntPtr.Zero)
					UnsafeNativeMethods.Ifx32.SQLUnlatchStmtADONET(stmt);
			}
			
			if (null != dataDescriptor)
			{
				int offset;
				// offset moves descriptor slots past the return value. With a return value and two
				// markers the array has three entries: descriptor 0 goes to index 1 and is named
				// namedParams[1], and descriptor 1 goes to index 2 as namedParams[2].
				if (retValFound)
				{				
					ifxParams = new IfxParameter[dataDescriptor.numVals + 1];
					ifxParams[0] = retValParam;
					offset = 1;
				}
				else
				{				
					ifxParams = new IfxParameter[dataDescriptor.numVals];
					offset = 0;
				}

				for (int i = 0 ; i < dataDescriptor.numVals; i++)
				{
					IfxParameter p = new IfxParameter();
					// namedParams, when present, must hold numVals plus offset names; with fewer,
					// the indexer throws.
					if (null != namedParams)
					{
						p.ParameterName = (string)namedParams[i + offset];
					}
					p.Size = (int)dataDescriptor[i].DDlen;
					p.IfxType = IfxDataDescriptor.DDTypeToIfxType(dataDescriptor[i].DDtype);
					// Nullability is taken from the lowest bit of the descriptor type.
					p.IsNullable = (dataDescriptor[i].DDtype & 1) == 1;
					p.Direction = IfxDataDescriptor.GetParameterDirection(dataDescriptor[i]);
					// For Decimal and Numeric, precision and scale are decoded from DDlen, and
					// Size is then replaced with 16.
					if (p.IfxType == IfxType.Decimal || p.IfxType == IfxType.Numeric)
					{
						byte precision;
						byte scale;
						
						IfxDataDescriptor.GetPrecisionAndScale(dataDescriptor[i].DDlen, 
															out precision,
															out scale);
						p.Precision = precision;
						p.Scale = scale;
						p.Size = 16;
					}
					ifxParams[i + offset] = p;
				}
			}
			else
			{
				if (retValFound)
				{
					ifxParams = new IfxParameter[1];
					ifxParams[0] = retValParam;
				}
				else
					ifxParams = new IfxParameter[0];
			}

			// Marks the command prepared, since its statement handle now holds the prepared text.
			cmd._isPrepared = true;

			IfxTrace.ApiRetcode(452);
			return ifxParams;
		}

		/// <summary>
		/// Prepares the text through the UCI statement wrapper but derives no marker parameters;
		/// the result holds only a return-value parameter built as in the routine above, or is
		/// empty.
		/// </summary>
		private static IfxParameter[] DeriveParametersFromCommandTextUci(IfxConnection con, IfxCommand cmd)
		{
			IfxTrace.ApiEntry(453);

			IfxParameter retValParam = null;

			nmpU2Class.UciStatementWrapper uciStmt = cmd.GetStatementHandleUci();

			string sqlText = cmd.AdjustedCommandText;
			bool retValFound = cmd._bRetValFound;
			ArrayList namedParams = cmd._namedParamList;
			IfxParameter[] ifxParams=null;

			try
			{
				uciStmt.Prepare(sqlText);
				
				if (retValFound)
				{
					ifxParams = new IfxParameter[1];
					retValParam = new IfxParameter();
					if (null != namedParams)
					{
						retValParam.ParameterName = (string)namedParams[0];
					}
					retValParam.Size = 4;
					retValParam.IfxType = IfxType.Integer;
					retValParam.IsNullable = false;
					retValParam.Direction = ParameterDirection.ReturnValue;
					ifxParams[0] = retValParam;
				}
				else
					ifxParams = new IfxParameter[0];
			}
			catch (Exception ex)
			{
				string sMsg = ex.Message;
				throw;
			}

			cmd._isPrepared = true;

			IfxTrace.ApiRetcode(453);
			return ifxParams;
		}

		/// <summary>
		/// Reads the procedure's parameters from a procedure-columns catalog call on the command's
		/// statement handle and returns them behind a RETURN slot. When the name is unqualified on
		/// a non-IDS server, it keeps only the rows from the schema that comes first in the current
		/// function path.
		/// </summary>
		static IfxParameter[] DeriveParametersFromStoredProcedure(
			IfxConnection connection, IfxCommand command)
		{
			ArrayList paramList = new ArrayList();
			IfxParameter param;

			bool tracingOn = IfxTrace.IsTraceOn();
			ulong pde = 0;

			if (tracingOn)
				IfxTrace.PDEntry(PDPROBES.SNIA.PROBE_446824563);

			nint hStmt = command.GetStatementHandle();
			int results;
			Ifx32.RETCODE retcode;

			IntPtr numOfCols = IntPtr.Zero;
			IntPtr dataDescriptor = IntPtr.Zero;
			IntPtr functionPathPtr = IntPtr.Zero;

			string functionPath = null;
			string[] function_list = null;
			string current_schemaName = null;
			string sColName = null;
			int iCurrentSpFromSchemaCount = 0;
			int iSpFromSchemaCount = 0;
			int colctr = 0;
			bool bSchemaSystem = false;

			bool bFound = false;

			IfxParameter[] parameters;

			//Split the Procedure name into catalog, schema, procedure name using
			//the "." separator
			string qualifiedSPName = command.CommandText;

			//Unless the SP name is quoted, fold it to the server's default case.
			if (!(qualifiedSPName.StartsWith("\"")))
			{
				// IDS folds to lower case and other servers to upper case, so MyProc becomes
				// myproc or MYPROC; a name starting with a double quote keeps its case.
				if (connection.eServerType == IfxServerTypes.Ifx_IDS)
				{
					qualifiedSPName = qualifiedSPName.ToLower();
				}
				else
				{
					qualifiedSPName = qualifiedSPName.ToUpper();
				}
			}

			string catalogName = null;
			string schemaName = null;
			// Dots split the folded name: db.owner.proc gives catalog db, schema owner and name
			// proc, and owner.proc gives schema owner. Anything after a second dot stays in the
			// procedure name, so a.b.c.d gives the name c.d.
			int i = qualifiedSPName.IndexOf(".");
			int j;
			if (-1 != i)
			{
				j = qualifiedSPName.IndexOf(".", i + 1);
				if (-1 != j)
				{
					// database, schema and procedure name.
					catalogName = qualifiedSPName.Substring(0, i);
					schemaName = qualifiedSPName.Substring(i + 1, j - i - 1);
					qualifiedSPName = qualifiedSPName.Substring(j + 1);
				}
				else
				{
					// schema and procedure names.
					schemaName = qualifiedSPName.Substring(0, i);
					qualifiedSPName = qualifiedSPName.Substring(i + 1);
				}
			}
			else
			{
				if (tracingOn)
					pde |= 16;

				// An unqualified name on a non-IDS server is resolved through the current function
				// path; on IDS, the connected user id serves as the schema instead.
				if (connection.eServerType != IfxServerTypes.Ifx_IDS)
				{
					try
					{
						retcode = (Ifx32.RETCODE)(UnsafeNativeMethods.Ifx32.SQLGetCurrentFunctionPathADONET(hStmt, out functionPathPtr));
						if (retcode != Ifx32.RETCODE.SUCCESS)
						{
							connection.HandleError(hStmt, Ifx32.SQL_HANDLE.STMT, retcode);
						}

						if (functionPathPtr != IntPtr.Zero)
						{
							// Quotes are stripped and the path is split on commas, so a path of
							// "S2","S1" gives the list S2, S1 in priority order.
							functionPath = Marshal.PtrToStringAnsi(functionPathPtr);
							functionPath = functionPath.Replace("\"", "");
							function_list = functionPath.Split(',');
						}

						if (null != functionPath)
						{
							bFound = true;
							if (tracingOn)
								IfxTrace.PDData1(PDPROBES.SNIA.PROBE_446824563, PDPROBES.SNIA.DATA_PROBE_50, 
								PDPROBES.SNIA.DATA_TYPE_Char, 0, functionPath);
						}
					}
					catch (Exception e)
					{
						// Failures while reading the path are passed to the pool's unknown-error
						// handler instead of going straight out of this method.
						IfxConnPool.HandleUnknownErrors("IfxDeriveParametersFromStoredProcedure", e, true);
					}
				}
				else
				{
					schemaName = connection.UserId;
				}
			}

			// Any name part that was not given is passed as null with length 0.
			retcode = (Ifx32.RETCODE)(UnsafeNativeMethods.Ifx32.SQLProcedureColumnsW(hStmt,
																			   catalogName,
																			   (short)(catalogName == null ? 0 : catalogName.Length),
																			   schemaName,
																			   (short)(schemaName == null ? 0 : schemaName.Length),
																			   qualifiedSPName,
																			   -3,
																			   null,
																			   0));

			// The statement handle now carries a catalog result set instead of the command's text,
			// so the command is marked unprepared.
			command.Prepared = false;

			if (retcode != Ifx32.RETCODE.SUCCESS)
			{
				connection.HandleError(hStmt, Ifx32.SQL_HANDLE.STMT, retcode);
			}

			// create the first parameter spot for Return Value and default to null for Return Values
			param = new IfxParameter();	
			param.ParameterName = "RETURN";
			param.Direction = ParameterDirection.ReturnValue;
			param.IfxType = IfxType.Integer;
			param.Size = 4;
			param.OrdinalPosition = 0;	//return value will have an ordinal position of 0
			paramList.Add(param);

			// The catalog result's descriptor is wrapped in a data reader over the same handle, so
			// its rows are read with ordinary reader calls.
			retcode = (Ifx32.RETCODE)(UnsafeNativeMethods.Ifx32.SQLGetDataDescriptorADONET(hStmt, out numOfCols, out dataDescriptor));
			if (retcode != Ifx32.RETCODE.SUCCESS)
			{
				connection.HandleError(hStmt, Ifx32.SQL_HANDLE.STMT, retcode);
			}

			IfxDataReader reader = new IfxDataReader(hStmt, IntPtr.Zero, command, CommandBehavior.Default,
				command._cmdWrapper, numOfCols, dataDescriptor);
			reader.FirstResult();

			results = reader.FieldCount;

			int minOrdinalPos = int.MaxValue;
			int maxOrdinalPos = int.MinValue;

            // Columns are read by zero-based position in the ODBC procedure-columns layout: 1
            // schema, 3 parameter name, 4 parameter kind, 5 SQL type, 7 size, 9 decimal digits, 11
            // nullable and 17 ordinal position.
            while (reader.Read())
			{
				param = new IfxParameter();
				colctr++;
				param.ParameterName = reader.GetString(3);
				// A kind value outside these four cases leaves the parameter's default direction.
				switch ((Ifx32.SQL_PARAM)reader.GetInt16(4))
				{
					case Ifx32.SQL_PARAM.INPUT:
						param.Direction = ParameterDirection.Input;
						break;
					case Ifx32.SQL_PARAM.OUTPUT:
						param.Direction = ParameterDirection.Output;
						break;
					case Ifx32.SQL_PARAM.INPUT_OUTPUT:
						param.Direction = ParameterDirection.InputOutput;
						break;
					case Ifx32.SQL_PARAM.RETURN_VALUE:
						param.Direction = ParameterDirection.ReturnValue;
						break;
				}

				// set the ODBC type and convert it
				Int16 parmType = (Int16)Convert.ChangeType(
							reader.GetValue(5), typeof(Int16));

				param.IfxType = TypeMap.FromSqlType((Ifx32.SQL_TYPE)parmType)._db2Type;
				param.Size = reader.GetInt32(7); //column size

				// set the nullability of the parameter
				param.IsNullable = (reader.GetInt16(11) == 1 ? true : false); // nullable
                param.OrdinalPosition = reader.GetInt32(17);

				// The lowest and highest ordinals seen are kept for the IDS reordering after the
				// loop.
				if (param.OrdinalPosition < minOrdinalPos)
                    minOrdinalPos = param.OrdinalPosition;
				if (param.OrdinalPosition > maxOrdinalPos)
                    maxOrdinalPos = param.OrdinalPosition;

                switch (param.IfxType)
                {
					// For Decimal, the column size gives the precision and the decimal digits give
					// the scale.
					case IfxType.Decimal:
						param.Scale = (byte)Convert.ChangeType(
									reader.GetValue(9), typeof(byte));
						param.Precision = (byte)reader.GetInt32(7);
						break;
				}

			    //Multiple schemas of the same name can exist. A user can exist
			    //in multiple schemas and can execute SP's that the user has 
			    //access to outside a particular schema. Confused ? The following
			    //example might help.

			    //a. schemas test1 and test2 each have a different sp1
			    //b. user named X can execute both test1.sp1 and test2.sp1
			    //c. If user X is connected to schema test1, he can also execute
			    //   test2.sp1 without any problems.

			    //Now we need a way to figure out that if there are multiple
			    //sp's with the same name, which one do we chose. We choose the
			    //sp from the schema that comes first in the function path.
				if (bFound)
				{
					current_schemaName = reader.GetString(1);
					if (tracingOn)
						IfxTrace.PDData2(PDPROBES.SNIA.PROBE_446824563, PDPROBES.SNIA.DATA_PROBE_50, 
						PDPROBES.SNIA.DATA_TYPE_Char, 0, current_schemaName, 
						PDPROBES.SNIA.DATA_TYPE_Int32, 0, colctr);

					//`function_list` is the set of all the user + system schemas. We have to check if
					//the current SP resultset is from one of those schemas. If yes, then add
					bSchemaSystem = false;
					// The schema must equal a path entry under String.Compare's default
					// comparison. Rows from schemas outside the path are still added to paramList
					// but are never selected.
					for (int x = 0; x < function_list.Length; x++)
					{
						if (String.Compare(current_schemaName, function_list[x]) == 0)
						{
							bSchemaSystem = true;
							break;
						}
					}

					if (bSchemaSystem)
					{
						// colctr is the row's 1-based count, which is also its index in paramList
						// because index 0 holds RETURN; iSpFromSchemaCount therefore marks where
						// the chosen schema's rows begin.
						if (sColName == null)
						{
							sColName = current_schemaName;
							iCurrentSpFromSchemaCount = 1;
							iSpFromSchemaCount = colctr;
						}
						else
						{
							//Another parameter of the same schema, increment the parameter count
							if (current_schemaName == sColName)
							{
								// Counting assumes the rows of one schema arrive together, since
								// only a start index and a count are kept.
								iCurrentSpFromSchemaCount++;
							}
							else
							{
								//Take the schema that appears most left in the functionPath
								//That schema wins.
								if (functionPath.IndexOf(current_schemaName) < functionPath.IndexOf(sColName))
								{
									iCurrentSpFromSchemaCount = 1;
									iSpFromSchemaCount = colctr;
									sColName = current_schemaName;
								}
							}
						}
					}	//if (bSchemaSystem)
				}

				paramList.Add(param);
			}	//while (reader.Read()

			// Closes the catalog cursor on the statement handle the command shares.
			retcode = (Ifx32.RETCODE)(UnsafeNativeMethods.Ifx32.SQLCloseCursor(hStmt));

			// bFound is true only for an unqualified name on a non-IDS server whose function path
			// was read, so qualified names and every IDS lookup take this branch.
			if (!bFound)
			{
				// IDS parameters must be in ordinalposition order in the list to get "indexed" properly.

				i = 0;

				if (connection.eServerType != IfxServerTypes.Ifx_IDS)
				{
					// Other servers keep the rows in the order the catalog returned them, after
					// RETURN.
					parameters = new IfxParameter[paramList.Count];
					for (i = 0; i < paramList.Count; i++) 
						parameters[i] = (IfxParameter)paramList[i];  
				}
				else
				{
					// With only RETURN, min and max would still be int.MaxValue and int.MinValue;
					// forcing them to 1 and 0 makes the size expression below equal 1, leaving
					// just the RETURN slot.
					if (paramList.Count == 1) // stored procedure takes no parameters, just a "return value"
					{
						minOrdinalPos = 1;
						maxOrdinalPos = 0;
					}

					// N.B. - Take note of this. We need to have an array that is at least 
					// as big as the obtained order number (+1 to be conservative) because we then 
					// use it to index directly into the array when ordering it correctly.
					parameters = new IfxParameter[maxOrdinalPos - minOrdinalPos + 1 + 1];
					parameters[0] = (IfxParameter)paramList[0];

					for (i = 1; i < paramList.Count; ++i)
						parameters[((IfxParameter)paramList[i]).OrdinalPosition - minOrdinalPos + 1] = (IfxParameter)paramList[i];

					// Renumbering makes each OrdinalPosition equal its array index; gaps in the
					// server's ordinals leave null slots, which this loop skips.
					for (i = 0; i < parameters.Length; i++)
                    {
						if (parameters[i] == null)
						{
							continue;
						}
						else
						{
							parameters[i].OrdinalPosition = i;
						}
                    }
				}
			}
			else
            {
				//Save the parameters of the chosen schema.
				if (tracingOn)
					IfxTrace.PDData1(PDPROBES.SNIA.PROBE_446824563, PDPROBES.SNIA.DATA_PROBE_150, PDPROBES.SNIA.DATA_TYPE_Int32, 0, iCurrentSpFromSchemaCount);

				//iCurrentSpFromSchemaCount represents the number of parameters
				parameters = new IfxParameter[iCurrentSpFromSchemaCount + 1];
				parameters[0] = (IfxParameter)paramList[0];

				//Add the parameters
				if (iCurrentSpFromSchemaCount > 0)
				{
					// Rows are copied from paramList starting at the first row of the chosen
					// schema.
					for (i = 1, j = iSpFromSchemaCount; i <= iCurrentSpFromSchemaCount; i++, j++)
						parameters[i] = (IfxParameter)paramList[j];
				}
			}

			if (tracingOn)
				IfxTrace.PDExit(PDPROBES.SNIA.PROBE_446824563, 0, pde);

			return parameters;
		}

		/// <summary>
		/// Counts the procedure's arguments from server map information and borrows the command
		/// itself for the lookup. Every argument becomes an InputOutput VarChar of size 255, and no
		/// return-value slot is added.
		/// </summary>
		static IfxParameter[] DeriveParametersFromStoredProcedureUci(
			IfxConnection connection, IfxCommand command)
		{
			bool tracingOn = IfxTrace.IsTraceOn();
			ulong pde = 0;

			if (tracingOn)
				IfxTrace.PDEntry(PDPROBES.SNIA.PROBE_446824564);

			IfxDataReader reader = null;
			// CommandText is saved because the lookup overwrites it; the finally block puts it
			// back.
			string originalSpName = command.CommandText;
			ArrayList paramList = new ArrayList();
			IfxParameter param;
			int colctr = 0;
			IfxParameter[] parameters = null;
			String procName = command.CommandText;
			int argcount = 0;

			nmpU2Class.UciStatementWrapper uciStmt = command.GetStatementHandleUci();

			try
			{
				// Split the Procedure name into schema, procedure name using
				// the "." separator
				string schemaName = string.Empty;

				// Only the first dot splits: owner.proc gives schema owner and name proc, and
				// without a dot the schema stays an empty string.
				int i = procName.IndexOf(".");
				if (-1 != i)    // there's a schema that we have to extract
				{
					schemaName = procName.Substring(0, i);
					procName = procName.Substring(i + 1);
				}

				// ServerType is upper-cased before comparing, so the match ignores case. This
				// branch reads the argument count from a query over the map, with single quotes in
				// the name doubled.
				if (connection.ServerType.ToUpper() == "UNIVERSE")
				{
					string strSql = "SELECT NAME AS PROCNAME,WHO AS PROCSCHEMA,VAR,ARGS AS PARM_COUNT,CONSTANTS FROM &MAP&";
					string strWhere = " where NAME = '" + procName.Replace("'", "''") + "'";
					string strSqlWhere = strSql + strWhere;
					command.CommandText = strSqlWhere;
					command.CommandType = CommandType.Text;

					reader = command.ExecuteReader();
					reader.FirstResult();
					
					// When several rows match, the count from the last row read is kept.
					while (reader.Read())
					{
						// The cast requires PARM_COUNT to arrive as a boxed int.
						argcount = (int)reader["PARM_COUNT"];
						param = new IfxParameter();
						colctr++;
					}
				}
				else
				{
					argcount = 0;
					//not Universe
					command.CommandText = "CALL GETXMLSUB(?,?,?,?,?,?)";
					command.CommandType = CommandType.StoredProcedure;

					IfxParameter param1 = new IfxParameter("@cmd", IfxType.VarChar);
					param1.Direction = ParameterDirection.Input;
					param1.Value = "LIST _MAP_ ALL";
					IfxParameter param2 = new IfxParameter("@options", IfxType.VarChar);
					param2.Direction = ParameterDirection.Input;
					param2.Value = "";
					IfxParameter param3 = new IfxParameter("@xmlstr", IfxType.VarChar);
					param3.Direction = ParameterDirection.InputOutput;
					param3.Value = "";
					IfxParameter param4 = new IfxParameter("@xsdstr", IfxType.VarChar);
					param4.Direction = ParameterDirection.InputOutput;
					param4.Value = "";
					IfxParameter param5 = new IfxParameter("@retcode", IfxType.VarChar);
					param5.Direction = ParameterDirection.InputOutput;
					param5.Value = "";
					IfxParameter param6 = new IfxParameter("@errmsg", IfxType.VarChar);
					param6.Direction = ParameterDirection.InputOutput;
					param6.Value = "";

					// These six parameters remain in command.Parameters after the call;
					// DeriveParameters clears that collection once this method returns.
					command.Parameters.Add(param1);
					command.Parameters.Add(param2);
					command.Parameters.Add(param3);
					command.Parameters.Add(param4);
					command.Parameters.Add(param5);
					command.Parameters.Add(param6);

					command.ExecuteNonQuery();

					string sMapXml = (string)command.Parameters["@xmlstr"].Value;
					//Get a schema first
					System.Data.DataSet myDataSet = new DataSet();
					System.IO.StringReader tr = new System.IO.StringReader(sMapXml);
					// The XML is loaded into a DataSet, and its first table is filtered on _ID and
					// WHO with single quotes doubled; for an unqualified name, WHO is compared
					// with an empty string.
					myDataSet.ReadXml(tr);
					DataRow[] drcol = null;
					string queryPart = "_ID = '" + procName.Replace("'", "''") + "' AND WHO = '" + schemaName.Replace("'", "''") + "'";
					if (myDataSet.Tables[0] != null)
					{
						drcol = myDataSet.Tables[0].Select(queryPart);
						if (drcol.Length > 0)
						{
							// should only match one row, so only check the first.
							object columnValue = drcol[0]["ARG"];
							// ARG of the first match gives the argument count; with no match the
							// count stays 0 and no parameters are built.
							argcount = System.Convert.ToInt32(columnValue);
						}
					}
					else
					{
						argcount = 0;
					}
				}

				// An argcount of 3 gives pArgument1 to pArgument3 with ordinals 0, 1 and 2.
				for (int j = 0; j < argcount; j++)
				{
					param = new IfxParameter();
					param.ParameterName = "pArgument" + (j + 1);
					param.Direction = ParameterDirection.InputOutput;
					param.IfxType = IfxType.VarChar;
					param.Size = 255;
					param.IsNullable = false;
					param.OrdinalPosition = j;  //starting with a 0 ordinal..
					paramList.Add(param);
				}

				if (null != reader)
				{
					reader.Close();
				}

				parameters = new IfxParameter[paramList.Count];
				for (int f = 0; f < paramList.Count; f++)
				{
					parameters[f] = (IfxParameter)paramList[f];
				}
			}
			catch (Exception ex)
			{
				string sMsg = ex.Message;
				throw;
			}
			finally
			{
				// Closing and restoring run whether or not the lookup failed; CommandType goes
				// back to StoredProcedure, the only type that reaches this method.
				if (null != reader)
				{
					reader.Close();
				}

				command.CommandText = originalSpName;
				command.CommandType = CommandType.StoredProcedure;
			}

			if (tracingOn)
				IfxTrace.PDData1(PDPROBES.SNIA.PROBE_446824564, PDPROBES.SNIA.DATA_PROBE_150, PDPROBES.SNIA.DATA_TYPE_Int32, 0, argcount);

			if (tracingOn)
				IfxTrace.PDExit(PDPROBES.SNIA.PROBE_446824564, 0, pde);

			return parameters;
		}
        
		/// <summary>
		/// Each generator delegates to the inner builder and casts its result to IfxCommand.
		/// </summary>
		public IfxCommand GetInsertCommand()
		{
			return (IfxCommand)Builder.GetInsertCommand();
		}

        /// <summary>
        /// Overload taking column indexes, which are passed unchanged to the inner builder.
        /// </summary>
        internal IfxCommand GetInsertCommand(int[] columns)
        {
            return (IfxCommand)Builder.GetInsertCommand(columns);
        }
		
		public IfxCommand GetUpdateCommand()
		{
			return (IfxCommand)Builder.GetUpdateCommand();

		}
		
		public IfxCommand GetDeleteCommand()
		{
			return (IfxCommand)Builder.GetDeleteCommand();

		}
		
		/// <summary>
		/// Refreshes only the inner builder's schema.
		/// </summary>
		public override void RefreshSchema()
		{
			Builder.RefreshSchema();
		}

		/// <summary>
		/// Catalog names always come first in qualified names, and the setter always throws
		/// NotSupportedException.
		/// </summary>
		public override CatalogLocation CatalogLocation
		{
			get
			{
				return System.Data.Common.CatalogLocation.Start;
			}
			set
			{
				throw new NotSupportedException();
			}
		}

		public override string CatalogSeparator
		{
			get
			{
				// A colon is used only when the adapter's select command has a connection whose
				// ServerType starts with IDS; a missing adapter, command, connection or server
				// type gives a dot.
				if (base.DataAdapter != null && ((IfxDataAdapter)base.DataAdapter).SelectCommand != null &&
					((IfxDataAdapter)base.DataAdapter).SelectCommand.Connection != null &&
					((IfxDataAdapter)base.DataAdapter).SelectCommand.Connection.ServerType != null &&
					((IfxDataAdapter)base.DataAdapter).SelectCommand.Connection.ServerType.StartsWith("IDS"))
				{
					return ":";
				}
				else
				{
					return ".";
				}
			}
			set
			{
				throw new NotSupportedException();
			}
		}
		
		public override string SchemaSeparator
		{
			get
			{
				return ".";
			}
			set
			{
				throw new NotSupportedException();
			}
		}
						
		/// <summary>
		/// Fills a generated parameter's type, precision and scale from its schema-table row.
		/// </summary>
		protected override void ApplyParameterInfo(DbParameter p, DataRow row, StatementType st, bool whereClause)
		{
			bool tracingOn = IfxTrace.IsTraceOn();
			ulong pde = 0;

			if (tracingOn)
				IfxTrace.PDEntry(PDPROBES.SNIA.PROBE_446825107);

			IfxParameter param = (IfxParameter)p;
			object providerType = row[SchemaTableColumn.ProviderType, DataRowVersion.Default];
            
			// A boxed int provider type is taken directly as the IfxType. Otherwise the CLR
			// DataType is mapped, and when TypeMap rejects it with ArgumentException the
			// parameter's type is reset instead.
			if (providerType is int)
			{
				param.IfxType = (IfxType)providerType;
			}
			else
			{
				try
				{
					object datatype = row[SchemaTableColumn.DataType, DataRowVersion.Default];
					param.IfxType = TypeMap.FromSystemType((Type)datatype)._db2Type;
				}
				catch (ArgumentException e)
				{
					if (tracingOn)
						IfxTrace.PDData1(PDPROBES.SNIA.PROBE_446825107,
							PDPROBES.SNIA.DATA_PROBE_100, PDPROBES.SNIA.DATA_TYPE_Char, 0, e.ToString());
					param.ResetDbType();
				}
			}

			object value = row[SchemaTableColumn.NumericPrecision, DataRowVersion.Default];
			if (value != System.DBNull.Value)
			{
				// The value must be a boxed short. 255 is stored as 0 and other values as they
				// are, so 10 stays 10; DBNull leaves the field untouched.
				byte p1 = (byte)(((short)value));
				param.m_iPrecision = (p1 != (byte)255 ? p1 : (byte)0);
			}

			value = row[SchemaTableColumn.NumericScale, DataRowVersion.Default];
			if (value != System.DBNull.Value)
			{
				byte p1 = (byte)(((short)value));
				param.m_iScale = (p1 != (byte)255 ? p1 : (byte)0);
			}
			if (tracingOn)
				IfxTrace.PDExit(PDPROBES.SNIA.PROBE_446825107, 0, pde);
		}
		
		protected override string GetParameterName(int paramOrdinal)
		{
			bool tracingOn = IfxTrace.IsTraceOn();
			ulong pde = 0;

			if (tracingOn)
				IfxTrace.PDEntry1(PDPROBES.SNIA.PROBE_446825111, PDPROBES.SNIA.DATA_TYPE_Int32, 0, paramOrdinal);

			if (tracingOn)
				IfxTrace.PDExit(PDPROBES.SNIA.PROBE_446825111, 0, pde);

			return ("@p" + paramOrdinal.ToString());
		}

		protected override string GetParameterName(string parameterName)
		{
			bool tracingOn = IfxTrace.IsTraceOn();
			ulong pde = 0;

			if (tracingOn)
				IfxTrace.PDEntry1(PDPROBES.SNIA.PROBE_446825110, PDPROBES.SNIA.DATA_TYPE_Char, 0, parameterName);

			if (tracingOn)
				IfxTrace.PDExit(PDPROBES.SNIA.PROBE_446825110, 0, pde);

			return parameterName;
		}

		/// <summary>
		/// Every placeholder is the same ? whatever the ordinal.
		/// </summary>
		protected override string GetParameterPlaceholder(int paramOrdinal)
		{
			bool tracingOn = IfxTrace.IsTraceOn();
			ulong pde = 0;

			if (tracingOn)
				IfxTrace.PDEntry1(PDPROBES.SNIA.PROBE_446825112, PDPROBES.SNIA.DATA_TYPE_Int32, 0, paramOrdinal);

			if (tracingOn)
				IfxTrace.PDExit(PDPROBES.SNIA.PROBE_446825112, 0, pde);

			return ("?");
		}
		
		/// <summary>
		/// Passing the adapter the base class already holds detaches and clears the handler. Any
		/// other adapter has the current handler removed from it, then gets a fresh one attached.
		/// </summary>
		protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
		{
			bool tracingOn = IfxTrace.IsTraceOn();
			ulong pde = 0;

			if (tracingOn)
				IfxTrace.PDEntry(PDPROBES.SNIA.PROBE_446825113);

			IfxDataAdapter ifxDataAdapter = (IfxDataAdapter)adapter;
			if (ifxDataAdapter != null)
			{
				if (ifxDataAdapter == base.DataAdapter)
				{
					if (_rowUpdatingHandler != null)
					{
						ifxDataAdapter.RowUpdating -= _rowUpdatingHandler;
					}
					_rowUpdatingHandler = null;
				}
				else
				{
					if (_rowUpdatingHandler != null)
					{
						ifxDataAdapter.RowUpdating -= _rowUpdatingHandler;
					}
					_rowUpdatingHandler = new IfxRowUpdatingEventHandler(IfxRowUpdatingHandler);
					ifxDataAdapter.RowUpdating += _rowUpdatingHandler;
				}
			}
			if (tracingOn)
				IfxTrace.PDExit(PDPROBES.SNIA.PROBE_446825113, 0, pde);
		}
		
		/// <summary>
		/// The delegate is kept so the same instance can be removed later, here or in the
		/// DataAdapter setter.
		/// </summary>
		IfxRowUpdatingEventHandler _rowUpdatingHandler;
		/// <summary>
		/// Forwards each RowUpdating event to the base class's RowUpdatingHandler.
		/// </summary>
		void IfxRowUpdatingHandler(object sender, IfxRowUpdatingEventArgs ruevent)
		{
			RowUpdatingHandler(ruevent);
		}

		/// <summary>
		/// With _iQuoteBehavior 0, the identifier is wrapped in the quote prefix and suffix, each
		/// falling back to a double quote when empty, and embedded double quotes are doubled, so
		/// my"col becomes "my""col". Any other setting returns the identifier unchanged.
		/// </summary>
		public override string QuoteIdentifier(string unquotedIdentifier)
		{
			bool tracingOn = IfxTrace.IsTraceOn();
			ulong pde = 0;

			if (tracingOn)
				IfxTrace.PDEntry1(PDPROBES.SNIA.PROBE_446890644, PDPROBES.SNIA.DATA_TYPE_Char, 0,  unquotedIdentifier == null ? "<NULL>" : unquotedIdentifier);

			string sQuotedString = string.Empty;

			//this one must be checked -- unquotedIdentifier can't be null.
			ADP.CheckArgumentNull(unquotedIdentifier, "QuoteIdentifier");

            StringBuilder sb = new StringBuilder();

			if (IfxConnPool._iQuoteBehavior == 0)
			{
			    if (Builder.QuotePrefix == String.Empty)
    				sb.Append("\"");
			    else
	    			sb.Append(Builder.QuotePrefix);

				sb.Append(unquotedIdentifier.Replace("\"", "\"\""));

			    if (Builder.QuoteSuffix == String.Empty)
				    sb.Append("\"");
			    else
				    sb.Append(Builder.QuoteSuffix);
			}
			else
			{
				sb.Append(unquotedIdentifier);
			}

			sQuotedString = sb.ToString();
			if (tracingOn)
				IfxTrace.PDExit1(PDPROBES.SNIA.PROBE_446890644, 0, pde, PDPROBES.SNIA.DATA_TYPE_Char, 0, sQuotedString);
			return sQuotedString;
		}

		/// <summary>
		/// Accepts only identifiers of at least two characters that start and end with a double
		/// quote, whatever QuotePrefix holds. The ends are removed and doubled quotes collapsed, so
		/// "a""b" becomes a"b and "" becomes an empty string.
		/// </summary>
		public override string UnquoteIdentifier(string quotedIdentifier)
		{
			bool tracingOn = IfxTrace.IsTraceOn();
			ulong pde = 0;

			if (tracingOn)
				IfxTrace.PDEntry1(PDPROBES.SNIA.PROBE_446890645, PDPROBES.SNIA.DATA_TYPE_Char, 0, quotedIdentifier == null ? "<NULL>" : quotedIdentifier);

			string unQuotedString = string.Empty;

			ADP.CheckArgumentNull(quotedIdentifier, "UnquoeIdentifier");

			if ((quotedIdentifier.Length < 2) || 
				(quotedIdentifier[0] != '"') ||
				(quotedIdentifier[quotedIdentifier.Length - 1] != '"'))
				throw ADP.IdentifierIsNotQuoted();
			
			unQuotedString = quotedIdentifier.Substring(1, quotedIdentifier.Length - 2).Replace("\"\"", "\"");
			if (tracingOn)
				IfxTrace.PDExit1(PDPROBES.SNIA.PROBE_446890645, 0, pde, PDPROBES.SNIA.DATA_TYPE_Char, 0, unQuotedString);
			return unQuotedString;
		}
	}
}
