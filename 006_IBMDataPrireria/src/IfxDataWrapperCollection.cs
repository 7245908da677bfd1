using System;
using System.Text;
using System.Globalization;

using PrireriaDataDescriptor = IBM.Data.Prireria.IfxDataDescriptor;
namespace IBM.Data.Prireria
{
    /// <summary>
    /// <para>This class is used by IfxDataAdapter. </para>
    /// <para> This class holds the IfxDataWrappers, which points to the actual row of data. </para>
    /// </summary>
    /// <exclude/>
    sealed internal class IfxDataWrapperCollection
    {
        /// <summary>
        /// Allocate 512 bytes per Param. Memory will be allocated and deallocated on the fly, if the value exceeds 512 bytes.
        /// Hence we will not incur too much overhead only when we have big param values.
        /// </summary>
        const int DEFAULT_BUFFER_SIZE = 512;
        /// <summary>
        /// This is the size of each parameter's slice in m_pBlockBuffer: the 512-byte data buffer
        /// plus 16 bytes. The block is always allocated as numParams times this value.
        /// </summary>
        const int DEFAULT_TOTAL_NATIVE_BUFFER_SIZE = 512 + 16;

        const int IfxDATAWRAPPERCOLLECTION_DEFAULT_SIZE = 20;
        IfxCommand m_command;
        // The connection of the command the collection serves (IfxDataWrapper reads it).
        internal IfxConnection m_typeConn => m_command != null ? m_command.Connection : null;

        /// <summary>
        /// This replaces "?" for RowId columns but still holds one marker, so the parameter count
        /// and jj are unchanged.
        /// </summary>
        const string CastAsRID = "ROWID( CAST(? AS VARCHAR(40)))";

        const uint TRACE_DISPOSE = 446825218u;
        const uint TRACE_GETPARAMINFOLIST = 446825219u;
        const uint TRACE_INITFORRESULTSET = 446825220u;
        const uint TRACE_INITIALIZE = 446825221u;
        const uint TRACE_GETNUMORIGINALVALUES = 446825223u;
        const uint TRACE_SETDATATYPE = 446825224u;
        const uint TRACE_GETNUMDIRTYANDSETASDEFAULT = 446825713u;

        const uint TRACEPOINTPREFIX_INFO = 10u;
        const uint TRACEPOINTPREFIX_FINE = 100u;
        const uint SYSERRTYPE_CHAR = 5u;
        const uint SYSERRTYPE_INT32 = 11u;

        /// <summary>
        /// If true, then data will be saved in data set or data table.
        /// </summary>
        bool m_bCacheData;
        IfxDataWrapper[] m_rgDataWrappers;

        IfxParamInfo[] m_rgParamInfo;
        /// <summary>
        /// The used components in the data wrapper collection. This can be smaller than the size of m_rgDataWrappers.
        /// </summary>
        int m_iUsed;

        /// <summary>
        /// Constructor
        /// </summary>
        internal IfxDataWrapperCollection()
            : this(IfxDATAWRAPPERCOLLECTION_DEFAULT_SIZE)
        {
        }

        IntPtr m_pBlockBuffer = IntPtr.Zero;

        /// <summary>
        /// Constructor
        /// </summary>
        internal IfxDataWrapperCollection(int iSize)
        {
            m_rgDataWrappers = new IfxDataWrapper[iSize];
            // All wrappers count as used until Length is set.
            m_iUsed = iSize;
            for (int i = 0; i < iSize; i++)
                m_rgDataWrappers[i] = new IfxDataWrapper(this, i);
        }

        /// <summary>
        /// IfxDataWrapperCollection destructor.
        /// </summary>
        ~IfxDataWrapperCollection()
        {
            Dispose();
        }

        /// <summary>
        /// IfxDataWrapperCollection.Dispose
        /// </summary>
        public void Dispose()
        {
            bool bTracingEnabled = IfxTrace.IsTraceOn();

            UInt64 tid = 0;
            if (bTracingEnabled)
                IfxTrace.PDEntry(TRACE_DISPOSE);

            try
            {
                // If the native eventing buffer is used once, then it will be available to subsequent calls
                // until GC occurs.
                if (m_pBlockBuffer != IntPtr.Zero)
                {
                    UnsafeNativeMethods.Ifx32.nmpFreeMem(m_pBlockBuffer);
                    // Zeroing the pointer keeps a second Dispose, including the one from the
                    // finalizer, from freeing the block twice.
                    m_pBlockBuffer = IntPtr.Zero;
                }
            }
            catch (Exception ex)
            {
                if (bTracingEnabled)
                {
                    IfxTrace.PDData1(TRACE_DISPOSE, TRACEPOINTPREFIX_INFO, SYSERRTYPE_CHAR, ex.Message.Length, ex.Message);
                }
                throw ex;
            }
            finally
            {
                if (bTracingEnabled)
                {
                    IfxTrace.PDExit(TRACE_DISPOSE, 0, tid);
                }
            }
        }

        /// <summary>
        /// Called to free lob buffer (after it was written as param data
        /// </summary>
        internal void DisposeLob()
        {
            if (m_rgDataWrappers != null)
            {
                // This runs over the whole array, including wrappers past m_iUsed.
                for (int i = m_rgDataWrappers.Length - 1; i >= 0; i--)
                {
                    m_rgDataWrappers[i].DisposeLob();
                }
            }
        }

        /// <summary>
        /// Gets or sets the IfxCommand of this IfxConnection that will be used by this IfxDataWrapperCollection.
        /// </summary>
        internal IfxCommand Command
        {
            get { return m_command; }
            set { m_command = value; }
        }

        /// <summary>
        /// Gets or sets the cacheData flag...
        /// </summary>
        internal bool CacheData
        {
            get { return m_bCacheData; }
            set { m_bCacheData = value; }
        }

        /// <summary>
        /// Gets or sets the DataWrapper data types to the coresponding types in DataDescriptor.
        /// </summary>
        internal void Initialize(PrireriaDataDescriptor outputDD, bool keepOriginal)
        {
            bool bTracingEnabled = IfxTrace.IsTraceOn();
            UInt64 tid = 0;
            if (bTracingEnabled)
                IfxTrace.PDEntry(TRACE_INITIALIZE);

            // Length is set first so the array has grown to numVals before it is indexed.
            Length = outputDD.numVals;
            for (int i = 0; i < outputDD.numVals; i++)
            {
                m_rgDataWrappers[i].DWType = PrireriaDataDescriptor.DDTypeToDWType((DDTypes)outputDD[i].DDtype);
                // Long types never keep an original value, so they never take part in the WHERE
                // clause or in GetNumOriginalValues.
                if (PrireriaDataDescriptor.GetDDTypeInfo(outputDD[i].DDtype).IsLong())
                    m_rgDataWrappers[i].KeepOriginal = false;
                else
                    m_rgDataWrappers[i].KeepOriginal = keepOriginal;
            }
            if (bTracingEnabled)
            {
                IfxTrace.PDExit(TRACE_INITIALIZE, 0, tid);
            }
        }

        /// <summary>
        /// Sets the usage of each data wrapper to be either DynCursor or a particular range.
        /// </summary>
        internal void InitForResultSet(IfxCursorType cursorType)
        {
            bool bTracingEnabled = IfxTrace.IsTraceOn();
            UInt64 tid = 0;
            if (bTracingEnabled)
                IfxTrace.PDEntry(TRACE_INITFORRESULTSET);

            // All allocated wrappers are reset, not only those below m_iUsed.
            if (cursorType != IfxCursorType.Dynamic)
            {
                for (int i = m_rgDataWrappers.Length - 1; i >= 0; i--)
                {
                    m_rgDataWrappers[i].InitForResultSet();
                }
            }
            else
            {
                for (int i = m_rgDataWrappers.Length - 1; i >= 0; i--)
                {
                    m_rgDataWrappers[i].InitForResultSetDynCursor();
                }
            }

            if (bTracingEnabled)
            {
                IfxTrace.PDExit(TRACE_INITFORRESULTSET, 0, tid);
            }
        }

        /// <summary>
        /// Sets the usage of the DataWrappers to be default and it sets the DataWrapper data types to be the coresponding types as in the colInfoDD:DataDecriptor
        /// </summary>
        internal void SetDataType(PrireriaDataDescriptor colInfoDD)
        {
            bool bTracingEnabled = IfxTrace.IsTraceOn();
            UInt64 tid = 0;
            if (bTracingEnabled)
                IfxTrace.PDEntry(TRACE_SETDATATYPE);

            Length = colInfoDD.numVals;
            for (int i = 0; i < colInfoDD.numVals; i++)
            {
                m_rgDataWrappers[i].DWType = PrireriaDataDescriptor.DDTypeToDWType((DDTypes)colInfoDD[i].DDtype);
                m_rgDataWrappers[i].SetDefault();
            }

            if (bTracingEnabled)
            {
                IfxTrace.PDExit(TRACE_SETDATATYPE, 0, tid);
            }
        }

        /// <summary>
        /// Gets or sets the used length of the data wrapper collection.
        /// </summary>
        internal int Length
        {
            get { return m_iUsed; }
            set
            {
                // Length only grows the array. Lowering it keeps the wrappers and only reduces
                // m_iUsed. New wrappers copy KeepOriginal from element 0, so the array must not be
                // empty when it grows.
                if (m_rgDataWrappers.Length < value)
                {
                    bool tmp = m_rgDataWrappers[0].KeepOriginal;
                    IfxDataWrapper[] newDw = new IfxDataWrapper[value];
                    int i = 0;
                    for (; i < m_rgDataWrappers.Length; i++)
                        newDw[i] = m_rgDataWrappers[i];
                    // in case m_rgDataWrappers.Length > m_iUsed, we don't want to creat another IfxDataWrapper objs
                    for (; i < value; i++)
                    {
                        // A wrapper's index always equals its position in the array.
                        newDw[i] = new IfxDataWrapper(this, i);
                        newDw[i].KeepOriginal = tmp;
                    }
                    m_rgDataWrappers = newDw;
                }
                m_iUsed = value;
            }
        }

        /// <summary>
        /// Gets the data wrapper specified by the index.
        /// </summary>
        internal IfxDataWrapper this[int i]
        {
            get
            {
                // Only the upper bound against m_iUsed is checked. A negative index reaches the
                // array access and throws there.
                if (i > m_iUsed - 1)
                    throw ADP.IndexOutOfRange(i);
                return m_rgDataWrappers[i];
            }
        }

        /// <summary>
        /// Dirty generated columns are not counted. Defaults are counted both as dirty and as
        /// defaults, so the caller subtracts them. metaData needs at least m_iUsed entries.
        /// </summary>
        internal void GetNumDirtyAndSetAsDefault(MetaData[] metaData, out int numDirty, out int numDefaults)
        {
            bool bTracingEnabled = IfxTrace.IsTraceOn();
            UInt64 tid = 0;
            if (bTracingEnabled)
                IfxTrace.PDEntry(TRACE_GETNUMDIRTYANDSETASDEFAULT);

            numDirty = 0;
            numDefaults = 0;
            for (int i = 0; i < m_iUsed; i++)
            {
                if (m_rgDataWrappers[i].Dirty)
                {
                    // Skip generated columns
                    if (metaData[i].isGenerated != true)
                    {
                        numDirty++;

                        if (m_rgDataWrappers[i].IsSetAsDefault())
                        {
                            numDefaults++;
                        }
                    }
                }
            }
            if (bTracingEnabled)
            {
                IfxTrace.PDExit2(TRACE_GETNUMDIRTYANDSETASDEFAULT, 0, tid, SYSERRTYPE_INT32, 0, numDirty, SYSERRTYPE_INT32, 0, numDefaults);
            }
        }

        /// <summary>
        /// This counts exactly the markers the WHERE clause will bind. The conditions must stay in
        /// step with the WHERE loop in GetParamInfoList.
        /// </summary>
        internal int GetNumOriginalValues(MetaData[] metaData)
        {
            bool bTracingEnabled = IfxTrace.IsTraceOn();
            UInt64 tid = 0;
            if (bTracingEnabled)
                IfxTrace.PDEntry(TRACE_GETNUMORIGINALVALUES);

            // Non-blob's and keepOriginal	
            int numOrgs = 0;
            for (int i = 0; i < m_iUsed; i++)
            {
                if (m_rgDataWrappers[i].KeepOriginal
                    && !m_rgDataWrappers[i].OriginalValue.DBNull
                    && metaData[i].ColumnCanBeUsedInWhereClause)
                {
                    numOrgs++;
                }
            }

            if (bTracingEnabled)
            {
                IfxTrace.PDExit(TRACE_GETNUMORIGINALVALUES, 0, tid);
            }

            return numOrgs;
        }

        internal unsafe void GetParamInfoList(ParamsForOp operation, MetaData[] metaData, string tableName,
                                              out int numParams, out IfxParamInfo[] rgParamInfo, out StringBuilder outCmdTxt)
        {
            bool bTracingEnabled = IfxTrace.IsTraceOn();
            UInt64 tid = 0;
            if (bTracingEnabled)
                IfxTrace.PDEntry1(TRACE_GETPARAMINFOLIST, SYSERRTYPE_INT32, 0, (int)operation);

            StringBuilder sbCmd = new StringBuilder();
            StringBuilder sbCmdVals = null;
            int numDirty = 0;
            int numDefaults = 0;
            int numOrgs = 0;

            // Initialize the out parameters
            numParams = 0;
            rgParamInfo = null;
            outCmdTxt = null;

            try
            {

                int ii;
                int jj = 0;

                if (operation == ParamsForOp.Insert || operation == ParamsForOp.UpdateWCO || operation == ParamsForOp.UpdateDynamic)
                {
                    // insert command with null inserts, do not set parameters 

                    //Count Columns for params to determine if no parameters are required
                    GetNumDirtyAndSetAsDefault(metaData, out numDirty, out numDefaults);

                    // Leave this function - no params
                    if (numDirty == 0)
                        return;
                }

                // Compute number of orgs
                if (operation == ParamsForOp.UpdateDynamic || operation == ParamsForOp.DeleteDynamic)
                {
                    numOrgs = GetNumOriginalValues(metaData);
                }

                // Each marker becomes one parameter. Defaults are written as the literal "default"
                // and take no marker. For example, 5 dirty columns with 1 default and 3 non-null
                // originals give 4 + 3 = 7 parameters. Delete has no dirty count and UpdateWCO no
                // originals.
                numParams = numDirty - numDefaults + numOrgs;

                if (numParams != 0)
                {
                    // The array only ever grows and is reused while large enough. rgParamInfo can
                    // therefore be longer than numParams, and callers must stop at numParams.
                    if (m_rgParamInfo == null || numParams > m_rgParamInfo.Length)
                    {

                        // Create parameter info array of this length
                        IfxParamInfo[] newParamInfo = new IfxParamInfo[numParams];

                        // Free the native buffer, allocated for the previous parameter array
                        if (m_pBlockBuffer != IntPtr.Zero)
                        {
                            // The old block is freed before the new one is allocated, so every
                            // entry of the new array must get a slice of the new block. The block
                            // is sized for all numParams entries, so the two loops below may hand
                            // out at most numParams slices in total.
                            UnsafeNativeMethods.Ifx32.nmpFreeMem(m_pBlockBuffer);
                            m_pBlockBuffer = IntPtr.Zero;
                        }
                        // Get a set of buffers from new source (just process wide)
                        // Optimization: Get a block of memory. This block, will then be divided into smaller chunks of size DEFAULT_TOTAL_NATIVE_BUFFER_SIZE

                        int retVal = UnsafeNativeMethods.Ifx32.nmpAllocMem(IntPtr.Zero, numParams * DEFAULT_TOTAL_NATIVE_BUFFER_SIZE, ref m_pBlockBuffer);

                        // On failure m_pBlockBuffer is already zero and m_rgParamInfo still holds
                        // the previous array, so nothing points into freed memory from this
                        // object.
                        if (retVal != 0)
                        {
                            throw ADP.TraceException(new OutOfMemoryException());
                        }
                        else
                        {
                            // Reassign the allocated native buffers to the parameters of the current command.

                            if (m_rgParamInfo != null)
                            {
                                // First use the new set of buffers for the new parameters created
                                byte* pAllocatedBuffer = (byte*)m_pBlockBuffer;
                                // pAllocatedBuffer is shared by both loops, so slices are handed
                                // out from the highest index down. Together the loops visit each
                                // index exactly once.
                                for (ii = newParamInfo.Length - 1; ii >= m_rgParamInfo.Length; ii--)
                                {
                                    newParamInfo[ii].iIfxParamInfoSize = sizeof(IfxParamInfo);
                                    newParamInfo[ii].UseNativeBuffer(ref pAllocatedBuffer, DEFAULT_BUFFER_SIZE);
                                    // Follow a convention, another place where this buffer is allocated sets bNeedToDeallocate to 1.
                                    newParamInfo[ii].bHasOwnMemory = 0;
                                }
                                // If there exists an old set of buffers associated with params, use it for new param infos
                                for (ii = m_rgParamInfo.Length - 1; ii >= 0; ii--)
                                {
                                    newParamInfo[ii].iIfxParamInfoSize = sizeof(IfxParamInfo);
                                    if (m_rgParamInfo[ii].NativeBuffer != IntPtr.Zero && m_rgParamInfo[ii].bHasOwnMemory != 0)
                                    {
                                        // Reuse the old native buffer that is owned by the parameter.
                                        newParamInfo[ii].ReUseNativeBuffer(ref m_rgParamInfo[ii]);
                                    }
                                    else
                                    {
                                        // Use the newly allocated set of buffers.
                                        newParamInfo[ii].UseNativeBuffer(ref pAllocatedBuffer, DEFAULT_BUFFER_SIZE);
                                        // Follow a convention, another place where this buffer is allocated sets bHasOwnMemory to 1.
                                        newParamInfo[ii].bHasOwnMemory = 0;
                                    }
                                }
                            }
                            else
                            {
                                // Use the new set of buffers for the new parameters created
                                byte* pAllocatedBuffer = (byte*)m_pBlockBuffer;
                                for (ii = newParamInfo.Length - 1; ii >= 0; ii--)
                                {
                                    newParamInfo[ii].iIfxParamInfoSize = sizeof(IfxParamInfo);
                                    newParamInfo[ii].UseNativeBuffer(ref pAllocatedBuffer, DEFAULT_BUFFER_SIZE);
                                    // Follow a convention, another place where this buffer is allocated sets bNeedToDeallocate to 1.
                                    newParamInfo[ii].bHasOwnMemory = 0;
                                }
                            }
                        }

                        // Reset member variable
                        m_rgParamInfo = newParamInfo;
                    }
                }


                // Set up the text command and params
                switch (operation)
                {
                    case ParamsForOp.Insert:
                        sbCmd.Append("INSERT INTO ");
                        sbCmd.Append(tableName);
                        sbCmdVals = new StringBuilder(" VALUES (");
                        break;
                    case ParamsForOp.UpdateWCO:
                    case ParamsForOp.UpdateDynamic:
                        sbCmd.Append("UPDATE ");
                        sbCmd.Append(tableName);
                        sbCmd.Append(" SET ");
                        break;
                    case ParamsForOp.DeleteDynamic:
                        sbCmd.Append("DELETE FROM ");
                        sbCmd.Append(tableName);
                        break;
                }


                jj = 0;
                // Set out param stuff...
                if (operation == ParamsForOp.Insert || operation == ParamsForOp.UpdateWCO || operation == ParamsForOp.UpdateDynamic)
                {
                    if (operation == ParamsForOp.Insert)
                        sbCmd.Append(" ( ");


                    // Set out cmd string...
                    for (ii = 0; ii < m_iUsed; ii++)
                    {
                        // Dirty columns with no base column name are left out of the statement.
                        if (m_rgDataWrappers[ii].Dirty &&
                            metaData[ii].baseColumnName != null &&
                            metaData[ii].baseColumnName.Length != 0)
                        {
                            if (!m_rgDataWrappers[ii].IsSetAsDefault())
                            {
                                if (operation == ParamsForOp.Insert)
                                {
                                    sbCmd.Append(string.Format(CultureInfo.InvariantCulture, "{0}, ", metaData[ii].baseColumnName));
                                    if (metaData[ii].typemap._db2Type != IfxType.RowId)
                                        sbCmdVals.Append(" ?, ");
                                    else
                                        sbCmdVals.Append(string.Format(CultureInfo.InvariantCulture, " {0}, ", CastAsRID));
                                }
                                else
                                {
                                    // Update items end in a single ",", so exactly one character
                                    // is trimmed after the loop.
                                    sbCmd.Append(metaData[ii].baseColumnName);
                                    if (metaData[ii].typemap._db2Type != IfxType.RowId)
                                        sbCmd.Append("=?,");
                                    else
                                        sbCmd.Append(string.Format(CultureInfo.InvariantCulture, "={0},", CastAsRID));

                                }

                                // jj advances only for bound markers, so default columns leave no
                                // gap in m_rgParamInfo. iCol keeps the source column index.
                                IfxDataWrapper.FillParamInfo(m_rgDataWrappers[ii], metaData[ii], ref m_rgParamInfo[jj]);

                                m_rgParamInfo[jj].iCol = ii;
                                jj++;
                            }
                            else if (operation == ParamsForOp.Insert)
                            {
                                sbCmd.Append(string.Format(CultureInfo.InvariantCulture, "{0}, ", metaData[ii].baseColumnName));
                                sbCmdVals.Append(" default, ");
                            }
                            else // updates
                            {
                                sbCmd.Append(metaData[ii].baseColumnName);
                                sbCmd.Append("=default,");
                            }
                        }
                    }

                    // Take care of closing braces and removing extra ,'s
                    if (operation == ParamsForOp.Insert)
                    {
                        // Both lists end with ", ", so 2 characters are trimmed from each. For
                        // example, "INSERT INTO T ( A, B" + " )" is followed by " VALUES ( ?,  ?
                        // )".
                        sbCmd.Remove(sbCmd.Length - 2, 2);
                        sbCmdVals.Remove(sbCmdVals.Length - 2, 2);
                        sbCmd.Append(" )"); // space to separate " ) VALUES ( "
                        sbCmdVals.Append(" )");
                    }
                    else
                        sbCmd.Remove(sbCmd.Length - 1, 1);
                }

                // Do update and delete dynamic
                if (operation == ParamsForOp.DeleteDynamic || operation == ParamsForOp.UpdateDynamic)
                {
                    // Each condition ends with " AND ( ", which is 7 characters. Trimming turns "
                    // WHERE ( A = ? ) AND ( B IS NULL ) AND ( " into " WHERE ( A = ? ) AND ( B IS
                    // NULL )".
                    sbCmd.Append(" WHERE ( ");

                    for (ii = 0; ii < m_iUsed; ii++)
                    {
                        // Don't set original values for blobs
                        if (m_rgDataWrappers[ii].KeepOriginal && metaData[ii].ColumnCanBeUsedInWhereClause)
                        {
                            sbCmd.Append(metaData[ii].baseColumnName);
                            // A null original becomes IS NULL, because "col = ?" never matches a
                            // null in SQL. It binds no parameter, which agrees with
                            // GetNumOriginalValues skipping DBNull originals.
                            if (!m_rgDataWrappers[ii].OriginalValue.DBNull)
                            {
                                if (metaData[ii].typemap._db2Type != IfxType.RowId)
                                    sbCmd.Append(" = ? ) AND ( ");
                                else
                                    sbCmd.Append(string.Format(CultureInfo.InvariantCulture, " = {0} ) AND ( ", CastAsRID));
                                // WHERE parameters follow the SET parameters in m_rgParamInfo
                                // because jj carries on from the SET loop. This matches the order
                                // of the markers in the text.
                                IfxDataWrapper.FillParamInfo(m_rgDataWrappers[ii].OriginalValue, metaData[ii], ref m_rgParamInfo[jj]);

                                jj++;
                            }
                            else
                            {
                                sbCmd.Append(" IS NULL ) AND ( ");
                            }
                        }
                    }

                    // take care of whitespace (7 to remove the trailing " AND ( ")
                    sbCmd.Remove(sbCmd.Length - 7, 7);
                }
                // Do insert

                if (operation == ParamsForOp.Insert)
                {
                    sbCmd.Append(sbCmdVals);
                }
                else
                {
                    // The text ends with " WHERE CURRENT OF " and is returned without a cursor
                    // name.
                    if (operation == ParamsForOp.UpdateWCO)
                    {
                        // Do update
                        sbCmd.Append(" WHERE CURRENT OF ");
                    }
                }


                // This returns the cached member array itself, so the next call can overwrite its
                // entries.
                rgParamInfo = m_rgParamInfo;
                outCmdTxt = sbCmd;
            }
            catch (Exception ex)
            {
                if (bTracingEnabled)
                {
                    IfxTrace.PDData1(TRACE_GETPARAMINFOLIST, TRACEPOINTPREFIX_INFO, SYSERRTYPE_CHAR, ex.Message.Length, ex.Message);
                }
                throw ex;
            }
            finally
            {
                if (IfxTrace.IsTraceOn())
                {
                    if (bTracingEnabled)
                    {
                        IfxTrace.PDData3(TRACE_GETPARAMINFOLIST, TRACEPOINTPREFIX_FINE, SYSERRTYPE_INT32, 0, numDirty, SYSERRTYPE_INT32, 0, numDefaults, SYSERRTYPE_INT32, 0, numOrgs);
                    }
                    if (bTracingEnabled)
                    {
                        IfxTrace.PDExit(TRACE_GETPARAMINFOLIST, 0, tid);
                    }
                }
            }
        }

    }
}
