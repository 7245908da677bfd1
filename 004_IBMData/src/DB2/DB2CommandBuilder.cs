/*
 * Builds commands for a data adapter and derives a command's parameter list from the server.
 * Instance members forward to a CommandBuilder created on first use, so adapter, quoting and
 * Get*Command calls share one builder until Dispose drops it. The static DeriveParameters
 * validates the command and its open connection, then takes one of two routes. For text, it
 * prepares the text and turns the returned parameter descriptors into DB2Parameter objects. For a
 * procedure, it reads a procedure-columns catalog result through a DB2DataReader. For an
 * unqualified procedure name it also fetches the current function path and keeps only the rows of
 * the schema listed earliest in that path.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Text;

namespace IBM.Data.DB2{
  /// <include file='Export.doc.xml' path='docs/members[@name="DB2CommandBuilder"]/DB2CommandBuilder/*'/>
  public sealed class DB2CommandBuilder : Component
  {
    /// <summary>
    /// Created lazily by Builder; it is null until first use and again after Dispose.
    /// </summary>
    CommandBuilder  cmdBuilder = null;

    /// <include file='Export.doc.xml' path='docs/members[@name="DB2CommandBuilder"]/ctor/*'/>
    public DB2CommandBuilder()
    {}

    /// <include file='Export.doc.xml' path='docs/members[@name="DB2CommandBuilder"]/ctor2/*'/>
    public DB2CommandBuilder(DB2DataAdapter adapter)
    {
      this.DataAdapter = adapter;
    }

    private CommandBuilder Builder
    {
      get
      {
        if (cmdBuilder == null)
          cmdBuilder = new CommandBuilder();
        return cmdBuilder;
      }
    }

    /// <include file='Export.doc.xml' path='docs/members[@name="DB2CommandBuilder"]/DataAdapter/*'/>
    [DefaultValue((string)null)]
    [DB2Description("DB2CommandBuilder_DataAdapter")]
    public DB2DataAdapter DataAdapter
    {
      // Reading or writing the adapter creates the builder if none exists yet.
      get { return (DB2DataAdapter) Builder.DataAdapter; }
      set { Builder.DataAdapter = value; }
    }

    /// <include file='Export.doc.xml' path='docs/members[@name="DB2CommandBuilder"]/QuotePrefix/*'/>
    [DB2Description("DB2CommandBuilder_QuotePrefix")]
    [Browsable(false), 
    DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
    public string QuotePrefix
    {
      get { return Builder.QuotePrefix; }
      set { Builder.QuotePrefix = value; }
    }

    /// <include file='Export.doc.xml' path='docs/members[@name="DB2CommandBuilder"]/QuoteSuffix/*'/>
    [DB2Description("DB2CommandBuilder_QuoteSuffix")]
    [Browsable(false), 
    DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
    public string QuoteSuffix
    {
      get { return Builder.QuoteSuffix; }
      set { Builder.QuoteSuffix = value; }
    }
	
    /// <include file='Export.doc.xml' path='docs/members[@name="DB2CommandBuilder"]/Dispose/*'/>
    protected override void Dispose(bool disposing)
    {
      // The builder is disposed only on an explicit Dispose call.
      if (disposing)
      {
        if (cmdBuilder != null)
        {
          cmdBuilder.Dispose();
          cmdBuilder = null;
        }
      }
      base.Dispose(disposing);
      GC.SuppressFinalize(this);
    }
    
    /// <include file='Export.doc.xml' path='docs/members[@name="DB2CommandBuilder"]/DeriveParameters/*'/>
    public static void DeriveParameters(DB2Command command)
    {
      DB2Trace.pdApiEntry(114);
      
      // The permission demand runs before any argument check, so a caller lacking permission fails
      // even when passing a null command.
      DB2Connection.DB2Permission.Demand();
      
      if (null == command) 
      {
        throw ADP.ArgumentNull("command");
      }
      // Only Text and StoredProcedure pass. TableDirect gets its own not-supported error, and any
      // other value gets an invalid-type error.
      switch (command.CommandType)
      {				
	case CommandType.Text:
	case CommandType.StoredProcedure:
	  break;
	case CommandType.TableDirect:
	  throw ADP.DeriveParametersNotSupported(command);
	default:
		throw ADP.InvalidCommandType(command.CommandType);
      }
      if (ADP.IsEmpty(command.CommandText))
      {
        throw ADP.CommandTextRequired("DeriveParameters");
      }

      DB2Connection connection = command.Connection;
      if (null == connection)
      {
        throw ADP.ConnectionRequired("DeriveParameters");
      }
      ConnectionState state = connection.State;		
      if (ConnectionState.Open != state)
      {			
        throw ADP.OpenConnectionRequired("DeriveParameters", state);
      }

      // Text commands are prepared and described by the server; stored procedures are looked up in
      // the catalog.
      DB2Parameter[] p = null;
      if(command.CommandType == CommandType.Text)
          p = DeriveParametersFromCommandText(connection, command);
      else
          p = DeriveParametersFromStoredProcedure(connection, command);

      // Existing parameters are cleared only after derivation succeeded, so an exception above
      // leaves them untouched. The derived parameters are then added in array order.
      DB2ParameterCollection parameters = command.Parameters;
      parameters.Clear();

      int length = p.Length;
      if (0 < length)
      {
        for(int index = 0; index < p.Length; index++)
        {
          parameters.Add(p[index]);
        }
      }
      DB2Trace.pdApiExit(114);
    }

    /// <summary>
    /// Prepares the adjusted text on the command's own statement handle and builds one parameter
    /// per descriptor entry. When the command's parsing found a return value, a return value
    /// parameter comes first. The command is marked prepared at the end.
    /// </summary>
    private static DB2Parameter[] DeriveParametersFromCommandText(DB2Connection con, DB2Command cmd)
    {
		DB2Trace.pdApiEntry(450);
        DB232.RETCODE rc = DB232.RETCODE.SUCCESS;
        IntPtr stmt = IntPtr.Zero; // final stmt handle 
        IntPtr stmtList = IntPtr.Zero; // linked list of statments 
        IntPtr ddTable = IntPtr.Zero; // linked descriptor table 
        IntPtr dataDescriptorTable = cmd.GetStatementHandle();
        DB2Parameter returnVal = null;
        String cmdText = cmd.AdjustedCommandText;
        //attach "limit result rows/records" to select string
		if(con.eServerType == DB2ServerTypes.DB2_390)
		{
			 // The flag passed to the prepare call differs for a DB2_390 server type. Any code
			 // other than SUCCESS is handed to HandleError.
			 rc=(DB232.RETCODE)UnsafeNativeMethods.DB232.SQLPrepareADONET
				 (dataDescriptorTable, cmdText, 536870912, cmd.CommandTimeout);
		}
		else
		{
			 rc=(DB232.RETCODE)UnsafeNativeMethods.DB232.SQLPrepareADONET
				 (dataDescriptorTable,cmdText, 268435456, cmd.CommandTimeout);
		}
        
		if (rc != DB232.RETCODE.SUCCESS)
        {
          con.HandleError(dataDescriptorTable, DB232.SQL_HANDLE.STMT, rc);
        }
        // When a return value was found, names list entry 0 is its name and descriptor names start
        // at entry 1; otherwise descriptor names start at entry 0.
        bool retVal = cmd._bRetValFound;
        ArrayList paraList = cmd._namedParamList;
        if (retVal == true) 
        {
          // The return value parameter is always a non-nullable 4-byte Integer with Output and
          // ReturnValue direction.
          returnVal = new DB2Parameter();
          if(paraList != null)
             returnVal.ParameterName = (string)paraList[0];
          returnVal.Size = 4;
          returnVal.DB2Type = DB2Type.Integer;
          returnVal.IsNullable = false;
          returnVal.Direction = ParameterDirection.Output | ParameterDirection.ReturnValue;
        }
        DB2DataDescriptor descriptor = null;
        try 
        {
          IntPtr colEnqHandle = IntPtr.Zero;
          IntPtr rowEnqHandle = IntPtr.Zero;
          // Latching yields the statement and its descriptor table. The statement is unlatched in
          // the finally even if wrapping the table throws, and a zero table leaves descriptor
          // null.
          UnsafeNativeMethods.DB232.SQLLatchStmtAndGetDDsADONET
            (dataDescriptorTable,4,
             out stmt,out rowEnqHandle,out stmtList,out ddTable,out colEnqHandle);
          if(ddTable != IntPtr.Zero)
		  {
            descriptor = new DB2DataDescriptor (ddTable, con);
		  }
        } 
		finally 
		{
          if (stmt != IntPtr.Zero)
		  {
		    UnsafeNativeMethods.DB232.SQLUnlatchStmtADONET(stmt);
		  }
        } 
        DB2Parameter[] paramArray;
        // With a return value, slot 0 holds it and descriptor i goes to slot i+1, so 2 descriptors
        // give an array of 3. Without a descriptor table, the result is just the return value or
        // an empty array.
        if (descriptor != null) 
        {
          int off;
          if (retVal == true) 
          {
            paramArray = new DB2Parameter[descriptor.numVals + 1];
            paramArray[0] = returnVal;
            off = 1;
          } 
          else 
          {
            paramArray = new DB2Parameter[descriptor.numVals];
            off = 0;
          }
          for (int i = 0; i < descriptor.numVals; i++) 
          {
            DB2Parameter param = new DB2Parameter();
            // Names are assigned only when the command kept a name list.
            if(paraList != null)
              param.ParameterName = (string)paraList[i+off];
            param.Size = (int) descriptor[i].DDlen;
            param.DB2Type = DB2DataDescriptor.DDTypeToDB2Type(descriptor[i].DDtype); 
            // The low bit of the descriptor type marks nullability, so an odd type code gives
            // IsNullable true.
            param.IsNullable = ((descriptor[i].DDtype & 0x01) == 1);
            param.Direction = DB2DataDescriptor.GetParameterDirection(descriptor[i]);
            // For Decimal and Numeric, DDlen packs precision and scale, which are unpacked here,
            // and Size is then fixed at 16.
            if (param.DB2Type == DB2Type.Decimal || param.DB2Type == DB2Type.Numeric) 
            {
              byte precision, scale;
              DB2DataDescriptor.GetPrecisionAndScale (descriptor[i].DDlen, out precision, out scale);
              param.Precision = precision;
              param.Scale = scale;
              param.Size = 16;
            }
            paramArray[i + off] = param;
          }
        }
        else if(retVal == true)
        {
          paramArray = new DB2Parameter[1];
          paramArray[0] = returnVal;
        }
        else
        {
          paramArray = new DB2Parameter[0];
        }
        cmd._isPrepared = true;
		DB2Trace.pdApiExit(450);
        return paramArray;
    }
	
   /// <summary>
   /// Builds the list from the procedure-columns catalog result: a RETURN Integer parameter first,
   /// then one parameter per result row. When a function path is known, the list is narrowed to one
   /// schema's rows.
   /// </summary>
   private static DB2Parameter[] DeriveParametersFromStoredProcedure(DB2Connection connection, DB2Command command)
    {   
      ArrayList paramList = new ArrayList();
      DB2Parameter param = null;
      DB232.RETCODE rc = DB232.RETCODE.SUCCESS;
      bool bTracing = DB2Trace.IsTraceOn();
      ulong TraceCookie = 0;
	  if(bTracing) DB2Trace.PDEntry(446824563u);

      IntPtr stmt = command.GetStatementHandle();             
      int nCols;
      DB232.RETCODE rcResult=DB232.RETCODE.SUCCESS;
      IntPtr pDescriptorTable=IntPtr.Zero;
      IntPtr pStmtList = IntPtr.Zero;
      IntPtr pFuncPath =IntPtr.Zero;
      String functionPath = null;
      
      String[] fullFuncPath=null;
      String qualifier=null;
      String funcName = null;
      int rowCount=0;
      int firstMatchRow=0;
      int numMatches=0;
      bool foundMatch=false, funcPathFound = false;

      String procedureName = command.CommandText;

      // Unquoted names are uppercased before the lookup. A name starting with a double quote is
      // used as typed, quotes included.
      if (!procedureName.StartsWith("\"")) // do the match for non-Delim`ed procs, case-sensitively
        procedureName = procedureName.ToUpper(); //but uppercase everything else
      String  schema=null, unQuotedProcName=null;
      // 'X.Y.PROC' gives schema X, unQuotedProcName Y and procedureName PROC. 'Y.PROC' gives only
      // unQuotedProcName Y. A name with no period keeps both null and looks up the function path
      // below.
      int firstPeriod = procedureName.IndexOf(".");

      if ( firstPeriod != -1 ) 
      {
        int secondPeriod = procedureName.IndexOf( ".", firstPeriod + 1 );
        if ( secondPeriod != -1 ) 
        {
          schema = procedureName.Substring( 0, firstPeriod );
          unQuotedProcName= procedureName.Substring( firstPeriod+1,secondPeriod - firstPeriod - 1);
          
          procedureName = procedureName.Substring( secondPeriod+1);
        } 
        else 
        {
          unQuotedProcName = procedureName.Substring( 0, firstPeriod );
          procedureName = procedureName.Substring( firstPeriod+1 );
        }
      } 
      else 
      {
		if(bTracing)
		  TraceCookie |= 0x10;
		  // The path comes back as text, has its double quotes stripped and is split on commas, so
		  // quoted A, quoted B yields entries A and B. Any exception here is passed to
		  // HandleUnknownErrors.
		  try
		  {
		    // get the current function path
		    rcResult = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetCurrentFunctionPathADONET(stmt,
		    out pFuncPath);
		    if (rcResult!= DB232.RETCODE.SUCCESS)
		      connection.HandleError (stmt, DB232.SQL_HANDLE.STMT, rcResult);
		    //if a function path was found, extract it
		    if (pFuncPath!=IntPtr.Zero)
		    {
		      functionPath = Marshal.PtrToStringAnsi(pFuncPath);
		      functionPath = functionPath.Replace("\"","");
		      fullFuncPath = functionPath.Split(',');
		    }
		    //Function path is found, flag it.
		    if (functionPath != null)
		    {
		      // Set only when a path string came back; without it every catalog row is kept.
		      funcPathFound = true;
		      if(bTracing)
			DB2Trace.PDData1(446824563u, 50u, 5u, 0, functionPath);
		    }
		  }
		  catch (Exception e) 
		  {
		    string strProcedure = "DB2DeriveParametersFromStoredProcedure";
        	    DB2ConnPool.HandleUnknownErrors( strProcedure, e, true);
		  }
      }                           
      rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLProcedureColumnsW( stmt, schema, (short)(schema==null? 0:schema.Length),
                                               unQuotedProcName, (short) (unQuotedProcName==null?0:unQuotedProcName.Length),
                                               procedureName, -3, null, 0);
      // The catalog query reuses the command's statement handle, so the command is marked
      // unprepared afterwards.
      command.Prepared = false;
      if (rc != DB232.RETCODE.SUCCESS)
              connection.HandleError (stmt, DB232.SQL_HANDLE.STMT, rc);      

      // RETURN always sits at index 0, so catalog row n (counting from 1) lands at paramList index
      // n.
      param = new DB2Parameter();
      param.ParameterName = "RETURN";
      param.Direction = ParameterDirection.Output | ParameterDirection.ReturnValue;
      param.DB2Type = DB2Type.Integer;
      param.Size = 4;
      paramList.Add(param);
      rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetDataDescriptorADONET (stmt,out pStmtList,out pDescriptorTable);
      if (rc != DB232.RETCODE.SUCCESS)
          connection.HandleError (stmt, DB232.SQL_HANDLE.STMT, rc);
		
      // The reader walks the catalog result using the command's wrapper and the statement list and
      // descriptor table fetched just above.
      DB2DataReader colReader=new DB2DataReader (stmt,IntPtr.Zero,command,CommandBehavior.Default, 
        command._cmdWrapper,pStmtList,pDescriptorTable);	// pass data descriptor table to DataReader 
      colReader.FirstResult();

      nCols=colReader.FieldCount;
      while (colReader.Read()) 
      {
        param = new DB2Parameter();
        rowCount++;

        // Columns follow the ODBC procedure-columns layout: 3 name, 4 parameter kind, 5 SQL type,
        // 7 size, 9 decimal digits, 11 nullable. A kind outside the four handled cases leaves
        // Direction unset here.
        param.ParameterName = colReader.GetString(3);	//COLUMN_NAME column
        switch ((DB232.SQL_PARAM) colReader. GetInt16(4)) 
        { 
            case DB232.SQL_PARAM.INPUT: 
                param.Direction = ParameterDirection.Input;
                break; 
            case DB232.SQL_PARAM.OUTPUT: 
                param.Direction = ParameterDirection.Output;
                break; 
            case DB232.SQL_PARAM.INPUT_OUTPUT: 
                param.Direction = ParameterDirection.Input | ParameterDirection.Output;
                break; 
            case DB232.SQL_PARAM.RETURN_VALUE: 
                param.Direction = ParameterDirection.Output | ParameterDirection.ReturnValue;
                break; 
        }
        short sqlType = (short) Convert.ChangeType(colReader.GetValue(5),typeof(short));
        param.DB2Type = TypeMap.FromSqlType((DB232.SQL_TYPE)(sqlType), connection)._db2Type;
        param.Size = colReader.GetInt32(7);
        param.IsNullable = colReader.GetInt16(11) == 1 ? true : false;

          switch (param.DB2Type)
          {
		  case DB2Type.Decimal:
			// For Decimal, precision comes from the size column and scale from the decimal-digits
			// column.
			param.Scale = (byte) Convert.ChangeType(colReader.GetValue(9),typeof(byte));
			param.Precision = (byte) colReader.GetInt32(7);
			break;
		  default:
			break;
              }
		if (funcPathFound)
		{
		  // Column 1 is the row's schema, which must equal a path entry exactly to count.
		  funcName = colReader.GetString(1);
		  if(bTracing)  
		    DB2Trace.PDData2(446824563u, 50u, 5u, 0, funcName, 11u, 0, rowCount);
		  foundMatch = false;
		  for ( int i = 0; i < fullFuncPath.Length; i++ )
		    if(string.Compare(funcName,fullFuncPath[i])==0)
		  {
		    foundMatch = true;
		    break;
		  }
		  // Only one schema is tracked. The first matching schema starts the run, and further rows
		  // of it raise numMatches. A schema appearing earlier in the path string replaces it and
		  // restarts the count at this row. For example, path 'A,B' with rows B, B, A ends with
		  // qualifier A, numMatches 1 and firstMatchRow 3.
		  if ( foundMatch )
		  {
		    if (qualifier == null)
		    {
		       qualifier = funcName;
		       numMatches = 1;
		       firstMatchRow = rowCount;
		    }
		    else if(funcName == qualifier)
		       numMatches++;
		    else
		    {
		      if (functionPath.IndexOf(funcName) < functionPath.IndexOf(qualifier))
		      {
		        numMatches = 1;
		        firstMatchRow = rowCount;
		        qualifier = funcName;
		      }
		    }
		  }
		 }
		  paramList.Add(param);
 	}
        // Closes the catalog cursor on the shared statement handle before building the result.
        rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLCloseCursor( stmt );
	// if stored procedure function path is not found.
	if (!funcPathFound)
	{
	  // Without a function path, every collected parameter is returned, with RETURN first.
	  int index=0; 
	  DB2Parameter[] paramArray = new DB2Parameter[paramList.Count];
	  for (int i=0;i < paramList.Count; i++)
	        paramArray[index++] = (DB2Parameter)paramList[i];
	  if(bTracing) DB2Trace.PDExit(446824563u, 0, TraceCookie);
          return(paramArray);
	}
	//if a stored procedure in schema
	if(bTracing)
	  DB2Trace.PDData1(446824563u, 150u, 11u, 0, numMatches);
	// The result is RETURN followed by numMatches consecutive rows starting at firstMatchRow, so
	// it relies on a schema's rows being adjacent. In the 'A,B' example this gives RETURN and
	// paramList[3]. If no row matched, only RETURN is returned.
	DB2Parameter[] ResultParamArray = new DB2Parameter[numMatches+1];
	int resultIndex  = 0;
	ResultParamArray[resultIndex++] = (DB2Parameter)paramList[0];
	if (numMatches > 0)
	{
	  int iStart = 1;
	  int stopRow = firstMatchRow;
	  for (int i = iStart, j = stopRow; i <=numMatches; i++,j++)
	    ResultParamArray[resultIndex++] = (DB2Parameter)paramList[j];
	}
	if(bTracing) DB2Trace.PDExit(446824563u, 0, TraceCookie);
	return ResultParamArray;				    	
    }

	/// <include file='Export.doc.xml' path='docs/members[@name="DB2CommandBuilder"]/GetInsertCommand/*'/>
    public DB2Command GetInsertCommand()
    {
      return (DB2Command) Builder.GetInsertCommand();
    }
	
    /// <summary>
    /// Internal overload that passes a column selection through to the builder.
    /// </summary>
    internal DB2Command GetInsertCommand(int[] columns)
    {
      return (DB2Command) Builder.GetInsertCommand(columns);
    }

	/// <include file='Export.doc.xml' path='docs/members[@name="DB2CommandBuilder"]/GetUpdateCommand/*'/>
    public DB2Command GetUpdateCommand()
    {
      return (DB2Command) Builder.GetUpdateCommand();
    }
	
	/// <include file='Export.doc.xml' path='docs/members[@name="DB2CommandBuilder"]/GetDeleteCommand/*'/>
    public DB2Command GetDeleteCommand()
    {
      return (DB2Command) Builder.GetDeleteCommand();
    }
	/// <include file='Export.doc.xml' path='docs/members[@name="DB2CommandBuilder"]/RefreshSchema/*'/>
    public void RefreshSchema()
    {
      Builder.RefreshSchema();
    }
    
  } // end sealed class DB2CommandBuilder       
} // end name space
