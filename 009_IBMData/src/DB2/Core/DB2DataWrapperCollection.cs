/*
 * Builds and manages the per-column value wrappers for a command's rows, and turns the changed
 * values into a parameterized INSERT, UPDATE or DELETE statement. The row count is set first
 * through Initialize or SetDataType, which grow the wrapper array through Length. GetParamInfoList
 * then counts dirty, default and original values, sizes a shared native block buffer to match, and
 * fills one DB2ParamInfo per `?` marker in the generated SQL. After a successful update,
 * UpdatePostProcessing clears the dirty flags. Dispose frees the parameter memory and the block
 * buffer. The static pd* helpers pack a function number into a trace id and forward it to
 * DB2Trace.
 */
using System;
using System.Text;
using System.Security;
using System.Security.Permissions;

namespace IBM.Data.DB2
{
    /// <summary>
    /// Owns the m_rgParamInfo array and the native block buffer behind it. Callers get the same
    /// array back from each GetParamInfoList call, so they must not keep it past the next call or
    /// past Dispose.
    /// </summary>
    sealed internal class DB2DataWrapperCollection
    {
        /// <summary>
        /// The command these wrappers belong to. It is only stored and returned through the Command
        /// property here.
        /// </summary>
        internal DB2Command m_command;

        private bool m_bCacheData;

        /// <summary>
        /// Connection that is asked whether the server supports variable-length timestamps. When it
        /// is null, timestamp columns keep the plain DB2TimeStamp wrapper type.
        /// </summary>
        internal DB2Connection m_typeConn = null;
        /// <summary>
        /// Size handed to each parameter's UseNativeBuffer when it takes a slice of the block
        /// buffer.
        /// </summary>
        private const int DEFAULT_BUFFER_SIZE = 512; // internaly enforced buffer minimum per parameter
        /// <summary>
        /// Per-parameter allocation size for the block buffer. For example, 3 parameters allocate 3
        /// * 528 = 1584 bytes, although each entry is handed 512.
        /// </summary>
        private const int DEFAULT_TOTAL_NATIVE_BUFFER_SIZE = 512 + 16; // 528
        private const int DB2DATAWRAPPERCOLLECTION_DEFAULT_SIZE = 20; // DB2DataWrapperCollection default size

        /// <summary>
        /// Backing array. It only grows, so its Length can exceed m_iUsed, and entries past m_iUsed
        /// stay allocated for reuse.
        /// </summary>
        private DB2DataWrapper[] m_rgDataWrappers;
        /// <summary>
        /// Parameter descriptors reused across GetParamInfoList calls. The array is reallocated
        /// only when more parameters are needed than it holds.
        /// </summary>
        private DB2ParamInfo[] m_rgParamInfo;
        /// <summary>
        /// Number of wrappers in use. The indexer and all row loops go up to this value, not up to
        /// the array length.
        /// </summary>
        private int m_iUsed; // array population up to

        /// <summary>
        /// Parameter marker used in place of a bare `?` for RowId columns, in INSERT values, SET
        /// assignments and WHERE comparisons.
        /// </summary>
        private const string CastAsRID = "ROWID( CAST(? AS VARCHAR(40)))";

        // Trace function numbers
        private const uint C_DATAWRAPPER_COLLECTION_CLOSE = 777;
        private const uint C_DATAWRAPPER_GET_PARAMINFO = 778;
        private const uint C_DATAWRAPPER_COLLECTION_INIT_FOR_RS = 779;
        private const uint C_DATAWRAPPER_COLLECTION_INITIALIZE = 780;
        private const uint C_GET_NORIGVAL = 782;
        private const uint C_DATAWRAPPER_COLLECTION_SET_DATATYPE = 783;
        private const uint C_UPDATE_POST_PROC = 784;
        private const uint C_GET_NDIRTY = 1272;
        private const uint PD_TRACE_RETIO = 100;

        /// <summary>
        /// Passed with a numeric tag to every native alloc and free call in this class.
        /// </summary>
        private const string SOURCE_FILE = "C:\\DBCTSource\\Core31_3.1.0.600\\CoreDrivers\\src\\IBM.Data.DB2\\nmpDataWrapper.cs";

        /// <summary>
        /// Creates the default 20 wrappers through the sized constructor.
        /// </summary>
        internal DB2DataWrapperCollection(DB2Connection conn) : this(DB2DATAWRAPPERCOLLECTION_DEFAULT_SIZE, conn)
        {
            m_typeConn = conn;
        }

        /// <summary>
        /// Single native block from which parameter buffers are carved. It is freed and reallocated
        /// when the parameter array grows, and freed in Dispose.
        /// </summary>
        private IntPtr m_pBlockBuffer = IntPtr.Zero;
        /// <summary>
        /// Creates iSize wrappers up front, each told its own index, and marks all of them as in
        /// use.
        /// </summary>
        internal DB2DataWrapperCollection(int iSize, DB2Connection conn)
        {
            // allocate necessary array space
            m_typeConn = conn;
            m_rgDataWrappers = new DB2DataWrapper[iSize];
            m_iUsed = iSize;
            for (int i = 0; i < iSize; i++)
            {
                m_rgDataWrappers[i] = new DB2DataWrapper(this, i); // first inited with collection level constructor
            }
        }
        /// <summary>
        /// The finalizer runs the same cleanup as Dispose and swallows only
        /// ObjectDisposedException; any other exception from Dispose propagates.
        /// </summary>
        ~DB2DataWrapperCollection()
        {
            try
            {
                Dispose();
            }
            catch (ObjectDisposedException)
            {
                // No Trace.
            }
        }

        /// <summary>
        /// Releases native memory. Parameter buffers are freed first and the block buffer last;
        /// each field is cleared before its memory is freed, so a second call finds nothing to
        /// release.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        public void 
        Dispose()
        { 

            pdFncEntry(C_DATAWRAPPER_COLLECTION_CLOSE ); 

            try
            { 
                // Free parameters native memory.
                
                if (m_rgParamInfo != null)
                {

                    // Each entry decides in FreeNativeMemory what it releases; entries that use
                    // the block buffer are covered by the block free below.
                    for (int iUsed = m_rgParamInfo.Length - 1; iUsed >= 0; iUsed--)
                        m_rgParamInfo[iUsed].FreeNativeMemory();

                    m_rgParamInfo = null;

                }
                // Free allocated block buffer.
                
                if (m_pBlockBuffer != IntPtr.Zero)
                {
                    // The field is copied and zeroed before the free call, so the block is not
                    // freed twice if Dispose runs again, for example from the finalizer.
                    IntPtr pBlockBuffer = m_pBlockBuffer;

                    m_pBlockBuffer = IntPtr.Zero;

                    UnsafeNativeMethods.DB232.nmpFreeMem(pBlockBuffer, SOURCE_FILE, 2869u);
                }
            }
            catch (Exception Ex)
            {
                // Any failure is rethrown through ADP.TraceException, and the finally block still
                // records the trace exit.
                throw ADP.TraceException(Ex);
            }
            finally
            {
                pdFncExit(C_DATAWRAPPER_COLLECTION_CLOSE);
            }
        }

        /// <summary>
        /// Passes DisposeLob to every allocated wrapper, including those past m_iUsed.
        /// </summary>
        internal void DisposeLob() 
        {
            if (m_rgDataWrappers != null)
            {
                for (int i = m_rgDataWrappers.Length - 1; i >= 0; i--)
                    m_rgDataWrappers[i].DisposeLob();
            }
        }

        internal DB2Command Command { set { m_command = value; } get { return m_command; } }
        internal bool CacheData { set { m_bCacheData = value; } get { return m_bCacheData; } }

        /// <summary>
        /// Prepares the wrappers for the columns of outputDD. Length is set first so the array is
        /// grown before indexing. The type of each wrapper comes from the descriptor, and
        /// keepOriginal is applied to every non-long column.
        /// </summary>
        internal void Initialize(DB2DataDescriptor outputDD, bool keepOriginal)
        {
            pdFncEntry(C_DATAWRAPPER_COLLECTION_INITIALIZE); 

            Length = outputDD.numVals;
            for (int i = 0; i < outputDD.numVals; i++)
            {
                // Translates the descriptor's type code into the wrapper type used for storing
                // values.
                m_rgDataWrappers[i].DWType = DB2DataDescriptor.DDTypeToDWType((DDTypes)outputDD[i].DDtype);

                // Timestamp columns become DB2TimeStampExt only when a connection is present and
                // it reports variable-length timestamp support.
                if (m_rgDataWrappers[i].DWType == DWTypes.DB2TimeStamp && m_typeConn != null)
                {
                    if (m_typeConn.ServerSupports(DB2ServerFeatures.VARIABLE_LEN_TIMESTAMP))
                    {
                        m_rgDataWrappers[i].DWType = DWTypes.DB2TimeStampExt;
                    }
                }
                // Long types never keep an original, so they are never counted by
                // GetNumOriginalValues and never appear in a WHERE clause built from originals.
                if (DB2DataDescriptor.GetDDTypeInfo(outputDD[i].DDtype).IsLong())
                    m_rgDataWrappers[i].KeepOriginal = false;
                else
                    m_rgDataWrappers[i].KeepOriginal = keepOriginal;
            }
            pdFncExit(C_DATAWRAPPER_COLLECTION_INITIALIZE); 
        }


        /// <summary>
        /// Resets every allocated wrapper, not just the used ones, for a new result set. Dynamic
        /// cursors get their own reset path.
        /// </summary>
        internal void InitForResultSet(DB2CursorType cursorType)
        {
            pdFncEntry(C_DATAWRAPPER_COLLECTION_INIT_FOR_RS); 
            int i = 0;
            if (cursorType != DB2CursorType.Dynamic)
            {
                for (i = (m_rgDataWrappers.Length - 1); i >= 0; i--)
                    m_rgDataWrappers[i].InitForResultSet();
            }
            else
            {
                for (i = (m_rgDataWrappers.Length - 1); i >= 0; i--)
                    m_rgDataWrappers[i].InitForResultSetDynCursor();
            }
            pdFncExit(C_DATAWRAPPER_COLLECTION_INIT_FOR_RS); 
        }

        /// <summary>
        /// Like Initialize, it maps each column type and applies the timestamp upgrade, but it
        /// resets every wrapper to its default instead of setting KeepOriginal.
        /// </summary>
        internal void SetDataType(DB2DataDescriptor colInfoDD)
        {
            pdFncEntry(C_DATAWRAPPER_COLLECTION_SET_DATATYPE) ; 

            Length = colInfoDD.numVals;
            for (int i = 0; i < colInfoDD.numVals; i++)
            {
                m_rgDataWrappers[i].DWType = DB2DataDescriptor.DDTypeToDWType((DDTypes)colInfoDD[i].DDtype);

                if (m_rgDataWrappers[i].DWType == DWTypes.DB2TimeStamp && m_typeConn != null)
                {
                    if (m_typeConn.ServerSupports(DB2ServerFeatures.VARIABLE_LEN_TIMESTAMP))
                    {
                        m_rgDataWrappers[i].DWType = DWTypes.DB2TimeStampExt;
                    }
                }
                // Runs after DWType is set, so the default applies to the final wrapper type.
                m_rgDataWrappers[i].SetDefault(); // Default values for all data wrappers.
            }
            pdFncExit(C_DATAWRAPPER_COLLECTION_SET_DATATYPE); 
        }

        /// <summary>
        /// Sets the number of wrappers in use and grows the array when needed; it never shrinks it.
        /// For example, with 20 allocated, setting 25 copies the 20 existing wrappers and creates 5
        /// new ones at indices 20 to 24, then sets m_iUsed to 25.
        /// </summary>
        internal int Length
        {
            set
            {
                if (m_rgDataWrappers.Length < value)
                {
                    int i;
                    // New wrappers copy KeepOriginal from wrapper 0, so the whole collection
                    // shares one setting.
                    bool def = m_rgDataWrappers[0].KeepOriginal;
                    DB2DataWrapper[] newWrappers = new DB2DataWrapper[value];
                    // get existing population block move
                    for (i = 0; i < m_rgDataWrappers.Length; i++)
                        newWrappers[i] = m_rgDataWrappers[i];
                    // plus expansion 
                    for (; i < value; i++)
                    {
                        // Each wrapper gets its own index, the same way as in the constructor.
                        newWrappers[i] = new DB2DataWrapper(this, i);
                        newWrappers[i].KeepOriginal = def; // keep original same for all wrappers
                    }

                    m_rgDataWrappers = newWrappers;
                }

                m_iUsed = value;
            }

            get
            {
                return m_iUsed;
            }
        }

        /// <summary>
        /// Read-only access limited to the used range. An index at or past m_iUsed throws
        /// ADP.IndexOutOfRange, even when the array has a wrapper there.
        /// </summary>
        internal DB2DataWrapper this[int i]
        {
            get
            {
                if (i > (m_iUsed - 1)) 
                    throw ADP.IndexOutOfRange(i);
  
                return m_rgDataWrappers[i];
            }
        }

        // Count the dirty wrappers and those of them set as default
        internal void GetNumDirtyAndSetAsDefault(MetaData[] metaData, out int numDirty, out int numDefaults)
        {
            // numDirty counts changed columns that are not generated. numDefaults counts the
            // subset of those set to the column default, which take the SQL `default` keyword
            // rather than a parameter.
            pdFncEntry(C_GET_NDIRTY); 

            numDirty = 0;
            numDefaults = 0;
            for (int i = 0; i < m_iUsed; i++)
            {
                // metaData must have at least m_iUsed entries, indexed in the same order as the
                // wrappers.
                if ((m_rgDataWrappers[i].Dirty) && !metaData[i].isGenerated)
                {
                    numDirty++;
                    if (m_rgDataWrappers[i].IsSetAsDefault())
                        numDefaults++;
                }
            }

            pdFncExit2(C_GET_NDIRTY, 0, PD_TYPE_SINT, 0, numDirty, PD_TYPE_SINT, 0, numDefaults); 
        }
        // Get the number of original values in the wrappers
        internal int GetNumOriginalValues(MetaData[] metaData)
        {
            // Counts the WHERE-clause parameters: columns that keep an original, whose original is
            // not null, and that may appear in a WHERE clause. A null original is written as IS
            // NULL and needs no parameter.
            pdFncEntry(C_GET_NORIGVAL); 

            int numOrigs = 0;
            for (int i = 0; i < m_iUsed; i++)
            {
                // And keeping original on a column that can not be part of where clause...
                if (m_rgDataWrappers[i].KeepOriginal && !m_rgDataWrappers[i].OriginalValue.DBNull && metaData[i].ColumnCanBeUsedInWhereClause)
                    numOrigs++;
            }
            pdFncExit(C_GET_NORIGVAL); 
            return numOrigs;
        }

        /// <summary>
        /// Builds the SQL text and parameter list for one operation. Insert, UpdateWCO and
        /// UpdateDynamic return early with numParams 0 and null outputs when nothing is dirty. The
        /// parameter array is then sized, and the text and parameters are filled in marker order:
        /// SET or VALUES parameters come first in column order, then WHERE-clause originals in
        /// column order.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        // Returns the list of DB2ParamInfos structs for dirty data wrappers that will be used to do an update or insert 
        internal void GetParamInfoList(ParamsForOp operation, MetaData[] metaData, string tableName, out int numParams, out DB2ParamInfo[] rgParamInfo, out StringBuilder outCmdTxt)
        {
            StringBuilder SBCmdTxt = new StringBuilder();
            // Holds the " VALUES (...)" half of an INSERT while the column list is built in
            // SBCmdTxt. It is appended at the end.
            StringBuilder SBSecondHalf = null;
            int numDirty = 0;
            int numDefaults = 0;
            int numOrigs = 0;
            numParams = 0;
            rgParamInfo = null;
            outCmdTxt = null;

            pdFncEntry1(C_DATAWRAPPER_GET_PARAMINFO, PD_TYPE_SINT, 0, (int)operation); 
 
            try
            {
                // DeleteDynamic skips the dirty count, so its numDirty and numDefaults stay 0 and
                // only originals become parameters.
                switch (operation)
                {
                    case ParamsForOp.Insert:
                    case ParamsForOp.UpdateWCO:
                    case ParamsForOp.UpdateDynamic: // here if SetUpCommand after successful pre-read
                        GetNumDirtyAndSetAsDefault(metaData, out numDirty, out numDefaults);
                        if (numDirty == 0)
                            return;// nothing to update
                        break;
                }
                // Only the dynamic operations compare against original values. UpdateWCO relies on
                // the cursor position, so its numOrigs stays 0.
                if ((operation == ParamsForOp.UpdateDynamic) || (operation == ParamsForOp.DeleteDynamic))
                    numOrigs = GetNumOriginalValues(metaData);

                // One parameter per dirty non-default column plus one per non-null original. For
                // example, an UpdateDynamic with 4 dirty columns, 1 of them default, and 3 usable
                // originals needs 4 - 1 + 3 = 6 parameters.
                numParams = (numDirty - numDefaults) + numOrigs;

                if (numParams != 0)
                {
                    // The array is reused when it is already big enough. The existing native
                    // buffers are then kept as they are and overwritten by FillParamInfo.
                    if ((m_rgParamInfo == null) || (numParams > m_rgParamInfo.Length))
                    {
                        DB2ParamInfo[] rgParamInfoNew = new DB2ParamInfo[numParams];
                        // The old block is freed before the new one is allocated. Every reused
                        // entry that pointed into it must therefore take a slice of the new block,
                        // which the loops below do.
                        if (m_pBlockBuffer != IntPtr.Zero)
                        {
                            IntPtr pBlockBuffer = m_pBlockBuffer;

                            m_pBlockBuffer = IntPtr.Zero;

                            UnsafeNativeMethods.DB232.nmpFreeMem(pBlockBuffer, SOURCE_FILE, 3161u);
                        }
                        
                        // A nonzero return is treated as a failed allocation. The parameter array
                        // is dropped and an OutOfMemoryException is thrown through the trace
                        // wrapper.
                        if (( UnsafeNativeMethods.DB232.nmpAllocMem( IntPtr.Zero , 
                                                                    (numParams * DB2DataWrapperCollection.DEFAULT_TOTAL_NATIVE_BUFFER_SIZE), 
                                                                     ref m_pBlockBuffer, 
                                                                     SOURCE_FILE, 
                                                                     3164u ) != 0) )
                        {
                            m_rgParamInfo = null;
                            throw ADP.TraceException(new OutOfMemoryException()) ;
                        }
                        unsafe
                        {
                            // pBuffer is a moving cursor into the new block. Each UseNativeBuffer
                            // call takes it by ref, so successive entries get successive slices.
                            byte* pBuffer = (byte*)m_pBlockBuffer.ToPointer(); // IntPtr does not allow for arithmetic

                            // For example, when growing from 2 to 5 entries, indices 4, 3 and 2
                            // are new and take block slices. Indices 1 and 0 keep their own memory
                            // if they had any; otherwise they also take a block slice.
                            if (m_rgParamInfo != null)
                            {
                                // Entries beyond the old length are new and start with no buffer
                                // of their own.
                                for (int pidx = (rgParamInfoNew.Length - 1); pidx >= m_rgParamInfo.Length; pidx--)
                                {
                                    rgParamInfoNew[pidx].iDb2ParamInfoSize = sizeof(DB2ParamInfo);
                                    // Newly allocated memory beyond formerly used
                                    rgParamInfoNew[pidx].UseNativeBuffer(ref pBuffer, DB2DataWrapperCollection.DEFAULT_BUFFER_SIZE);
                                    // Zero marks the buffer as part of the block, so it is
                                    // released with the block rather than by the entry.
                                    rgParamInfoNew[pidx].bHasOwnMemory = (byte)0; // memory belongs to the block buffer
                                }
                                for (int pidx = (m_rgParamInfo.Length - 1); pidx >= 0; pidx--)
                                {
                                    rgParamInfoNew[pidx].iDb2ParamInfoSize = sizeof(DB2ParamInfo);
                                    // Reuse parameter buffers that own their memory, otherwise take from the new block.
                                    if ((m_rgParamInfo[pidx].NativeBuffer != IntPtr.Zero) && (m_rgParamInfo[pidx].bHasOwnMemory != (byte)0))
                                    {
                                        // Only entries that allocated their own memory keep it;
                                        // the buffer is carried over into the new entry.
                                        rgParamInfoNew[pidx].ReUseNativeBuffer(ref m_rgParamInfo[pidx]);
                                    }
                                    else
                                    {
                                        // An entry without its own memory pointed into the block
                                        // freed above, so it is given a fresh slice.
                                        rgParamInfoNew[pidx].UseNativeBuffer(ref pBuffer, DB2DataWrapperCollection.DEFAULT_BUFFER_SIZE);
                                        rgParamInfoNew[pidx].bHasOwnMemory = (byte)0;
                                    }
                                }

                            }
                            else
                            {
                                // On first use, every entry takes a slice of the new block.
                                for (int pidx = (rgParamInfoNew.Length - 1); pidx >= 0; pidx--)
                                {
                                    rgParamInfoNew[pidx].iDb2ParamInfoSize = sizeof(DB2ParamInfo);
                                    rgParamInfoNew[pidx].UseNativeBuffer(ref pBuffer, DB2DataWrapperCollection.DEFAULT_BUFFER_SIZE);
                                    rgParamInfoNew[pidx].bHasOwnMemory = (byte)0;
                                }
                            }
                        }
                        m_rgParamInfo = rgParamInfoNew;
                    }
                }

                // Writes the statement head. The column list or SET list is added in the next
                // step, and the WHERE clause after that.
                switch (operation)
                {
                    case ParamsForOp.Insert:
                        SBCmdTxt.Append("INSERT INTO ");
                        SBCmdTxt.Append(tableName);         // INSERT INTO " + tableName + " ( "
                        SBSecondHalf = new StringBuilder(" VALUES (");
                        break;
                    case ParamsForOp.UpdateWCO:
                    case ParamsForOp.UpdateDynamic:
                        SBCmdTxt.Append("UPDATE ");         // UPDATE " + tableName + " SET "
                        SBCmdTxt.Append(tableName);
                        SBCmdTxt.Append(" SET ");
                        break;
                    case ParamsForOp.DeleteDynamic:         // DELETE FROM " + tableName
                        SBCmdTxt.Append("DELETE FROM ");
                        SBCmdTxt.Append(tableName);
                        break;
                }

                // iIndex is the next parameter slot. It must end at numParams, so the conditions
                // in the loops below must match those used in the counts above.
                int iIndex = 0;
                // Part 1 of working with the main list of DataWrappers
                switch (operation)
                {
                    case ParamsForOp.Insert:
                    case ParamsForOp.UpdateWCO:
                    case ParamsForOp.UpdateDynamic:
                        if (operation == ParamsForOp.Insert)
                            SBCmdTxt.Append(" ( ");
                        
                        for (int iUsed = 0; iUsed < m_iUsed; iUsed++)
                        {
                            // Generated columns are skipped here as in GetNumDirtyAndSetAsDefault;
                            // the parameter count depends on the two tests agreeing.
                            if (m_rgDataWrappers[iUsed].Dirty && !metaData[iUsed].isGenerated && metaData[iUsed].baseColumnName != null && metaData[iUsed].baseColumnName.Length != 0)
                            {
                                if (!m_rgDataWrappers[iUsed].IsSetAsDefault())
                                {
                                    // This is a value that has been changed
                                    if (operation == ParamsForOp.Insert)
                                    {
                                        // For example, an insert of column A with a value and
                                        // column B as default builds "INSERT INTO T ( A, B, " and
                                        // " VALUES ( ?,  default, ". The trimming below turns
                                        // these into "INSERT INTO T ( A, B ) VALUES ( ?,  default
                                        // )".
                                        SBCmdTxt.Append(string.Format("{0}, ", metaData[iUsed].baseColumnName));

                                        if (metaData[iUsed].typemap._db2Type != DB2Type.RowId)
                                            SBSecondHalf.Append(" ?, ");
                                        else
                                            SBSecondHalf.Append(string.Format(" {0}, ", CastAsRID)); 

                                    }
                                    else // UPDATE
                                    {
                                        // For example, A with a value and B as default give
                                        // "UPDATE T SET A=?,B=default," before the trailing comma
                                        // is removed.
                                        SBCmdTxt.Append(metaData[iUsed].baseColumnName);

                                        if (metaData[iUsed].typemap._db2Type != DB2Type.RowId)
                                            SBCmdTxt.Append("=?,");
                                        else
                                            SBCmdTxt.Append(string.Format("={0},", CastAsRID));
                                    }
                                    // Copies the current value into the parameter slot, and iCol
                                    // records which column the slot came from. WHERE-clause slots
                                    // below do not set iCol.
                                    DB2DataWrapper.FillParamInfo(m_rgDataWrappers[iUsed], metaData[iUsed], ref  m_rgParamInfo[iIndex]);
                                    m_rgParamInfo[iIndex].iCol = iUsed;
                                    iIndex++;
                                }
                                else
                                {
                                    // Default columns still appear in the column list but use no
                                    // parameter slot.
                                    if (operation == ParamsForOp.Insert)
                                    {
                                        SBCmdTxt.Append(string.Format("{0}, ", metaData[iUsed].baseColumnName));
                                        SBSecondHalf.Append(" default, ");
                                    }
                                    else
                                    {
                                        SBCmdTxt.Append(metaData[iUsed].baseColumnName);
                                        SBCmdTxt.Append("=default,");
                                    }
                                }
                            }
                        }

                        if (operation == ParamsForOp.Insert)
                        {
                            // Both halves end with ", " after their last item, so two characters
                            // are trimmed from each before the closing parentheses are added.
                            SBCmdTxt.Remove(SBCmdTxt.Length - 2, 2);  // table_names first ends +", "
                            SBSecondHalf.Remove(SBSecondHalf.Length - 2, 2);  // value_names second +", "
                            SBCmdTxt.Append(" )");
                            SBSecondHalf.Append(" )");
                        }
                        else
                            SBCmdTxt.Remove(SBCmdTxt.Length - 1, 1);  // value_names first ends +","
                        
                        break;// out of switch (operation)
                }// switch (operation)

                // Part 2 of working with the main list of DataWrappers
                if ((operation == ParamsForOp.DeleteDynamic)
                    || (operation == ParamsForOp.UpdateDynamic)
                    )
                {
                    // Every matching column adds "<col> = ? ) AND ( " or "<col> IS NULL ) AND ( ".
                    // For example, one key column K gives " WHERE ( K = ? ) AND ( ", which trims
                    // to " WHERE ( K = ? )".
                    SBCmdTxt.Append(" WHERE ( ");
                    for (int iUsed = 0; iUsed < m_iUsed; iUsed++)
                    {
                        // And keeping original on a column that can not be part of where clause...
                        if (m_rgDataWrappers[iUsed].KeepOriginal && metaData[iUsed].ColumnCanBeUsedInWhereClause)
                        {
                            // The "orig" versions
                            SBCmdTxt.Append(metaData[iUsed].baseColumnName);// underlying database column name
                            // A null original cannot be matched with "=", so it is written as IS
                            // NULL and uses no parameter, which matches GetNumOriginalValues.
                            if (!m_rgDataWrappers[iUsed].OriginalValue.DBNull)
                            {
                                if (metaData[iUsed].typemap._db2Type != DB2Type.RowId)
                                    SBCmdTxt.Append(" = ? ) AND ( ");
                                else
                                    SBCmdTxt.Append(string.Format(" = {0} ) AND ( ", CastAsRID));

                                // These slots follow the SET parameters, so the WHERE values are
                                // bound after the new values, in the order their markers appear.
                                DB2DataWrapper.FillParamInfo(m_rgDataWrappers[iUsed].OriginalValue, metaData[iUsed], ref  m_rgParamInfo[iIndex]);
                                iIndex++;
                            }
                            else
                                SBCmdTxt.Append(" IS NULL ) AND ( ");
                        }
                    }
                    // Seven characters is exactly the length of the trailing " AND ( " left by the
                    // last clause.
                    SBCmdTxt.Remove(SBCmdTxt.Length - 7, 7);  // Each added clause has additional ending " AND ( ", remove
                }
                // Finish part 2 of working with the main list of DataWrappers
                switch (operation)
                {
                    case ParamsForOp.Insert:
                        SBCmdTxt.Append(SBSecondHalf);
                        break;
                    case ParamsForOp.UpdateWCO:
                        // The text ends after "WHERE CURRENT OF ", so the cursor name still has to
                        // be appended.
                        SBCmdTxt.Append(" WHERE CURRENT OF ");
                        break;

                }


                // Returns the shared array, not a copy. It may be longer than numParams when
                // reused, so only the first numParams entries are valid.
                rgParamInfo = m_rgParamInfo;
                outCmdTxt = SBCmdTxt; // only needed in _updateHelper / _insertHelper / _deleteHelper
            }
            catch (Exception Ex)
            {
                throw ADP.TraceException(Ex);
            }
            finally
            {
                if (DB2Trace.IsTraceOn())
                {
                    // Records the three counts when tracing is on. They are still 0 if an
                    // exception was thrown before they were computed.
                    pdFncData3(C_DATAWRAPPER_GET_PARAMINFO,
                               PD_TRACE_RETIO,
                               PD_TYPE_SINT, 0, numDirty,
                               PD_TYPE_SINT, 0, numDefaults,
                               PD_TYPE_SINT, 0, numOrigs);

                    pdFncExit(C_DATAWRAPPER_GET_PARAMINFO); 
                }
            }



        } // GetParamInfoList 


        // Clears the dirty flags and saves the original values after an update
        internal void UpdatePostProcessing()
        {
            // Run after an update has been applied. It clears the dirty flags so the next
            // GetParamInfoList sees only new changes. Columns that keep originals save their
            // current value, so the next dynamic WHERE clause compares against what was just
            // written.
            pdFncEntry( C_UPDATE_POST_PROC ); 

            try
            {
                for (int i = 0; i < m_iUsed; i++)
                {
                    DB2DataWrapper dw = m_rgDataWrappers[i];
                    if (dw.Dirty)
                    {
                        dw.Dirty = false;
                        if (dw.KeepOriginal)
                            dw.SaveOriginal();
                    }
                }
            }
            finally
            {
                pdFncExit(C_UPDATE_POST_PROC); 
            }
        }

        /******************************************************************************* 
         * Utility functions to be used in pd trace calls
         * *******************************************************************************/
        internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func) 
        { 
            // Packs the four fields into one id: the function number in the low bits, the category
            // from bit 16, the component from bit 19 and the product from bit 27. For example,
            // NMP_FNC_ID(777) gives 777 | 2<<16 | 84<<19 | 3<<27 = 446825225.
            return ( ( (uint)(func))  |  ( (uint)(cat) << (int)ECF_ID_CAT_SHIFT ) | ( (uint)(comp)  << (int)ECF_ID_COMP_SHIFT) | ( (uint)(prod) << (int)ECF_ID_PROD_SHIFT ) ) ; 
        }

        // Generate a new pd function ID by coding the applicable ECF product, component,
        // category, and the specified function number
        internal static uint NMP_API_ID( uint fnc ) 
        { 
            // External-API ids use category 3; the NMP_FNC_ID ids below use category 2. The two
            // families differ only in that field.
            return (ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, (fnc))) ; 
        }
        internal static uint NMP_FNC_ID( uint fnc ) 
        { 
            return (ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, (fnc))) ; 
        }

        /// <summary>
        /// The pdApi* wrappers trace with the external-API id; the pdFnc* wrappers below do the
        /// same with the internal-API id.
        /// </summary>
        internal static void
        pdApiEntry(uint fnc ) 
        { 
          DB2Trace.PDEntry(NMP_API_ID(fnc)); 
        }
        internal static void pdApiEntry1(uint fnc, uint t1,	int s1,	object d1 ) 
        { 
          DB2Trace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1 ); 
        }
        internal static void pdApiEntry2(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2 ) 
        { 
          DB2Trace.PDEntry2(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2 ); 
        }
        internal static void pdApiEntry3(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3 ) 
        { 
          DB2Trace.PDEntry3(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3 ); 
        }
        internal static void pdApiEntry4(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4 ) 
        { 
          DB2Trace.PDEntry4(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4 ); 
        }
        internal static void pdApiEntry5(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5 ) 
        { 
          DB2Trace.PDEntry5(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5 ); 
        }
        internal static void pdApiEntry7(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5, uint t6, int s6, object d6, uint t7, int s7, object d7 ) 
        { 
          DB2Trace.PDEntry7(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5, t6, s6, d6, t7, s7, d7 ); 
        }

        /// <summary>
        /// Each exit wrapper passes a tick count of 0 to DB2Trace.
        /// </summary>
        internal static void pdApiExit(uint fnc ) 
        { 
          ulong numticks = 0 ; 
          DB2Trace.PDExit(NMP_API_ID(fnc), 0, numticks ); 
        }

        /// <summary>
        /// Same as pdApiExit, but it reports the given return code instead of 0.
        /// </summary>
        internal static void pdApiExitRC(uint fnc, int rc ) 
        { 
          ulong numticks = 0 ; 
          DB2Trace.PDExit(NMP_API_ID(fnc), rc, numticks ); 
        }
        internal static void pdApiExit1(uint fnc, int rc, uint t1, int s1, object d1 ) 
        { 
          ulong numticks = 0 ; 
          DB2Trace.PDExit1(NMP_API_ID(fnc), rc, numticks, t1, s1, d1 ); 
        }
        internal static void pdApiExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2 ) 
        { 
          ulong numticks = 0 ; 
          DB2Trace.PDExit2(NMP_API_ID(fnc), rc, numticks, t1, s1, d1, t2, s2, d2 ); 
        }
        internal static void pdApiExit3(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3 ) 
        { 
          ulong numticks = 0 ; 
          DB2Trace.PDExit3(NMP_API_ID(fnc), rc, numticks, t1, s1, d1, t2, s2, d2, t3, s3, d3 ); 
        }

        internal static void pdApiData(uint fnc, uint probe ) 
        { 
          DB2Trace.PDData1(NMP_API_ID(fnc), probe, PD_TYPE_STRING, 0, string.Empty) ; 
        }

        internal static void pdApiData1(uint fnc, uint probe, uint t1, int s1, object d1 ) 
        { 
          DB2Trace.PDData1(NMP_API_ID(fnc), probe, t1, s1, d1 ); 
        }

        internal static void pdApiData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2 ) 
        { 
          DB2Trace.PDData2(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2 ); 
        }
        internal static void pdApiData3(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3 ) 
        { 
          DB2Trace.PDData3(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3 ); 
        }
        internal static void pdApiData4(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4 ) 
        { 
          DB2Trace.PDData4(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4 ); 
        }

        /// <summary>
        /// Used by this class's methods, which bracket their work with pdFncEntry and a matching
        /// pdFncExit.
        /// </summary>
        internal static void
        pdFncEntry(uint fnc ) 
        { 
          DB2Trace.PDEntry(NMP_FNC_ID(fnc)); 
        }
        internal static void pdFncEntry1(uint fnc, uint t1,	int s1,	object oData1 ) 
        { 
          DB2Trace.PDEntry1(NMP_FNC_ID(fnc), t1, s1, oData1 ); 
        }
        internal static void pdFncEntry2(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2 ) 
        { 
          DB2Trace.PDEntry2(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2 ); 
        }
        internal static void pdFncEntry3(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3 ) 
        { 
          DB2Trace.PDEntry3(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3 ); 
        }
        internal static void pdFncEntry4(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4 ) 
        { 
          DB2Trace.PDEntry4(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4 ); 
        }
        internal static void pdFncEntry5(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4, uint t5, int s5, object oData5 ) 
        { 
          DB2Trace.PDEntry5(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4, t5, s5, oData5 ); 
        }

        /// <summary>
        /// Reports return code 0. Use pdFncExitRC to record a failure code.
        /// </summary>
        internal static void
        pdFncExit(uint fnc ) 
        { 
          ulong numticks = 0 ; 
          DB2Trace.PDExit(NMP_FNC_ID(fnc), 0, numticks ); 
        }

        internal static void pdFncExitRC(uint fnc, int rc ) 
        { 
          ulong numticks = 0 ; 
          DB2Trace.PDExit(NMP_FNC_ID(fnc), rc, numticks ); 
        }
        internal static void pdFncExit1(uint fnc, int rc, uint t1, int s1, object d1 ) 
        { 
          ulong numticks = 0 ; 
          DB2Trace.PDExit1(NMP_FNC_ID(fnc), rc, numticks, t1, s1, d1 ); 
        }
        internal static void pdFncExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2 ) 
        { 
          ulong numticks = 0 ; 
          DB2Trace.PDExit2(NMP_FNC_ID(fnc), rc, numticks, t1, s1, d1, t2, s2, d2 ); 
        }
        internal static void pdFncExit3(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3 ) 
        { 
          ulong numticks = 0 ; 
          DB2Trace.PDExit3(NMP_FNC_ID(fnc), rc, numticks, t1, s1, d1, t2, s2, d2, t3, s3, d3 ); 
        }
        /// <summary>
        /// A probe with no payload of its own, sent as a fixed string.
        /// </summary>
        internal static void pdFncData(uint fnc, uint probe ) 
        { 
          DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, PD_TYPE_STRING, 0, "PROBE ONLY") ; 
        }
        internal static void pdFncData1(uint fnc, uint probe, uint t1, int s1, object d1 ) 
        { 
          DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, t1, s1, d1 ); 
        }
        internal static void pdFncData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2 ) 
        { 
          DB2Trace.PDData2(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2 ); 
        }
        internal static void pdFncData3(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3 ) 
        { 
          DB2Trace.PDData3(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3 ); 
        }
        internal static void pdFncData4(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4 )
        { 
          DB2Trace.PDData4(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4 ); 
        }
        internal static void pdFncData5(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5 ) 
        { 
          DB2Trace.PDData5(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5 ); 
        }
        internal static void pdFncStackTrace(uint fnc, uint probe ) 
        { 
          DB2Trace.PDStackTrace(NMP_API_ID(fnc), probe); 
        }
        internal static void pdTraceCodePath(uint nbit ) 
        { 
        }

        /// <summary>
        /// Category and component values placed into trace ids by ECF_ID_PACK.
        /// </summary>
        internal static uint ECF_ID_CAT_INTERNAL_API  = 2   ; // 0x02 
        internal static uint ECF_ID_CAT_EXTERNAL_API  = 3   ; // 0x03
        internal static uint PROD_DB2                 = 3   ; // 0x03 
        internal static uint SQLT_NMP                 = 84  ; // 0x54 
        /// <summary>
        /// Bit positions used by ECF_ID_PACK. The category field spans bits 16 to 18, so function
        /// numbers must stay below 65536 to avoid overlapping it.
        /// </summary>
        internal static uint ECF_ID_CAT_SHIFT         = 16  ; // 0x10 
        internal static uint ECF_ID_COMP_SHIFT        = 19  ; // 0x13 
        internal static uint ECF_ID_PROD_SHIFT        = 27  ; // 0x1b 
        // Datatype values for pd functions:
        internal static uint PD_TYPE_BOOL             = 34; // for bool 
        /// <summary>
        /// Type tags that tell DB2Trace how to format each traced value. GetParamInfoList and
        /// GetNumDirtyAndSetAsDefault pass PD_TYPE_SINT for their counts.
        /// </summary>
        internal static uint PD_TYPE_STRING           = 6 ; // for const char * 
        internal static uint PD_TYPE_SINT             = 13; // for signed integer
        internal static uint PD_TYPE_UINT             = 3 ; // for unsigned integer
        internal static uint PD_TYPE_PTR              = 1 ; // for void *
        internal static uint PD_TYPE_HEXDUMP          = 4 ; // hex dump (buffers) 
        internal static uint PD_TYPE_DECIMAL          = 35; // decimal
        internal static uint PD_TYPE_NMP_CONNECTIONSTRING  = 178257923; // Input connection string parameter

    } // class DB2DataWrapperCollection
} // namespace 
