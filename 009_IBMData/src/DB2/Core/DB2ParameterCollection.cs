using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Security;

namespace IBM.Data.DB2
{
  /// <summary>
  /// Represents a collection of DB2Parameter objects
  /// for the DB2Command objects in the IBM DB2 .NET Data Provider.
  /// </summary>
  /// <remarks>
  /// <para>
  /// For the odbc_cli scenario, a consecutive memory block is allocated for the parameter
  /// collection, and it is released again when the collection is disposed or rebuilt.
  /// </para>
  /// </remarks>
  [ListBindable(false)]
  [SecuritySafeCritical]
  public sealed class DB2ParameterCollection : DbParameterCollection
  {
    /// <summary>
    /// Constructs a DB2ParameterCollection object for DB2Command.
    ///
    /// The DB2ParameterCollection will only be accessable from the DB2Command object.
    /// </summary>
    /// <param name="parent">The parent DB2Command</param>
    internal DB2ParameterCollection(DB2Command parent)
    {
      pdFncEntry(414);
      this.parent = parent;
      pdFncData1(414, 10, PD_TYPE_STRING, 0, parent.DB2TypeOutput);
      pdFncExit(414);
    }

    /// <summary>
    /// DB2ParameterCollection destructor, release the native memory allocated.
    /// </summary>
    ~DB2ParameterCollection()
    {
      // The finalizer passes false so that only native memory is released. An
      // ObjectDisposedException raised during finalization is swallowed, so it never escapes the
      // finalizer thread.
      pdFncEntry(416);

      // Do not call Dispose(), but Dispose(false)
      try
      {
        Dispose(false);
      }
      catch (ObjectDisposedException) { }
      pdFncExit(416);
    }

    #region properties

    /// <summary>
    /// Gets a value that indicates whether the DB2ParameterCollection is synchronized.
    /// </summary>
    /// <remarks>
    /// This is inherited from DbParameterCollection.
    /// </remarks>
    /// <value>true if the collection is synchronized; otherwise, false.</value>
    public override bool IsSynchronized
    {
      get { return false; }
    }

    /// <summary>
    /// Gets an object that can be used to synchronize access to the DB2ParameterCollection.
    /// </summary>
    /// <remarks>
    /// This is inherited from DbParameterCollection.
    /// </remarks>
    /// <value>
    /// Gets the DB2ParameterCollection Object.
    /// </value>
    public override object SyncRoot
    {
      get { return this; }
    }

    /// <summary>
    /// Gets a value indicating whether the parameter collection is Readonly.
    ///
    /// IsReadOnly always returns false.
    /// </summary>
    /// <remarks>
    /// This is inherited from DbParameterCollection.
    /// </remarks>
    /// <value>
    /// This method always returns false.
    /// </value>
    public override bool IsReadOnly
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// Gets a value indicating whether the parameter collection has fixed size.
    /// </summary>
    /// <remarks>
    /// This is inherited from DbParameterCollection.
    /// </remarks>
    /// <value>
    /// This method always returns false.
    /// </value>
    public override bool IsFixedSize
    {
      get
      {
        return false;
      }
    }

    /// <summary>
    /// Gets the DB2 connection associated with this statement
    /// </summary>
    internal DB2Connection Connection
    {
      get
      {
        return parent.Connection;
      }
    }

    /// <summary>
    /// Gets the DB2 statement associated with this statement
    /// </summary>
    internal DB2Command Command
    {
      get
      {
        return parent;
      }
    }

    /// <summary>
    /// Gets the number of parameters in the DB2ParameterCollection.
    /// </summary>
    /// <value>
    /// The number of parameters in the collection.
    /// </value>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override int Count
    {
      get
      {
        pdApiEntry(418);
        // The list is created lazily on the first add, so Count reports 0 until then.
        int count = (null != items) ? items.Count : 0;
        pdApiExit1(418, 0, PD_TYPE_SINT, 0, count);
        return count;
      }
    }

    /// <summary>
    /// Sets DB2 type output.
    /// </summary>
    /// <value>True, or False.</value>
    internal bool DB2TypeOutput
    {
      set
      {
        pdFncEntry1(1248, PD_TYPE_BOOL, 0, value);
        // Pushes the setting down to every parameter already in the collection. Count is 0 when
        // the list was never created, so the loop is skipped.
        for (int i = Count - 1; i >= 0; i--)
        {
          items[i].DB2TypeOutput = value;
        }
        pdFncExit(1248);
      }
    }

    private Type ItemType
    {
      get
      {
        return typeof(DB2Parameter);
      }
    }

    /// <summary>
    /// Gets the DB2Parameter with a specified index.
    /// </summary>
    /// <value>
    /// The specified <see cref="DB2Parameter"/> in the collection.
    /// </value>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DB2Parameter this[int index]
    {
      get
      {
        pdApiEntry1(419, PD_TYPE_SINT, 0, index);
        this.RangeCheck(index);
        pdApiExit(419);
        return items[index];
      }
      set
      {
        pdApiEntry2(420, PD_TYPE_SINT, 0, index,
          PD_TYPE_STRING, 0, value);
        OnSchemaChanging();
        RangeCheck(index);
        Replace(index, (DB2Parameter)value);
        pdApiExit(420);
      }
    }

    /// <summary>
    /// Gets the DB2Parameter with a specified name.
    /// </summary>
    /// <value>
    /// The specified <see cref="DB2Parameter"/> in the collection.
    /// </value>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public DB2Parameter this[string parameterName]
    {
      get
      {
        pdApiEntry1(421, PD_TYPE_STRING, 0, parameterName);
        int i = RangeCheck(parameterName);
        pdApiExit1(421, 0, PD_TYPE_SINT, 0, i);
        return items[i];
      }
      set
      {
        pdApiEntry2(422, PD_TYPE_STRING, 0, parameterName,
          PD_TYPE_STRING, 0, value);
        int index = RangeCheck(parameterName);
        OnSchemaChanging();
        Replace(index, (DB2Parameter)value);
        pdApiExit1(422, 0, PD_TYPE_SINT, 0, index);
      }
    }

    #endregion

    #region private stuff

    private DB2Command parent;
    private List<DB2Parameter> items;

    private Dictionary<string, int> htParams = new Dictionary<string, int>();

    private bool _collectionIsBound;
    //  set to false during initialization
    private bool _bindingIsValid;  //  set to false during initialization
    private DB2ParamInfo[] m_rgParamInfo;

    private IntPtr m_pBlockBuffer = IntPtr.Zero;

    // indicate there are items using datatAtExec in the DB2ParameterCollection. In this
    // case pMemUntilNextCommand has to to be preserved till after SQLExecute.
    internal bool _bDataAtExecParams;
    internal const int DEFAULT_BUFFER_SIZE = 512;
    private const int DEFAULT_TOTAL_NATIVE_BUFFER_SIZE = DEFAULT_BUFFER_SIZE +
      (2 * sizeof(double));

    // odbc_cli need to use parameter valuelength mechanism to input parameters
    // being used in batch execute mode. so we need to save the parameter values
    // internally until command execution, and generate a list for each batch execute.
    internal object[,] _oArrayDataAtExec;

    /// <summary>
    /// Gets/Sets CollectionIsBound value.
    /// </summary>
    /// <value>True or False</value>
    internal bool CollectionIsBound
    {
      get
      {
        return _collectionIsBound;
      }
      set
      {
        _collectionIsBound = value;
      }
    }

    /// <summary>
    /// Gets/Sets BindingIsValid value.
    /// </summary>
    /// <value>True or False</value>
    internal bool BindingIsValid
    {
      get
      {
        return _bindingIsValid;
      }
      set
      {
        _bindingIsValid = value;
      }
    }

    /// <summary>
    /// Get DB2Parameter List.
    ///
    /// In this method, we will construct the native parameter buffers
    /// once and reuse them untill we need to reconstruct the command object.
    /// For odbc_cli, we also allocate memory consecutively for parameter collection.
    /// </summary>
    /// <param name="namedParamList">named parameter list</param>
    /// <returns>Array of DB2ParamInfo</returns>
    [SecuritySafeCritical]
    internal unsafe DB2ParamInfo[] GetParamInfoList(List<string> namedParamList)
    {
      // In the odbc_cli array fetching, we will generate paramvalue
      // for each batch, and the size of the data array can be changed,
      // so we create one more level of data matrix.
      if (this.Command != null && this.Command.ArrayBindCount >= 2)
      {
        // The data-at-exec matrix is indexed [row of the array bind, parameter position]. It is
        // only ever replaced by a larger one and is never shrunk.
        if ((_oArrayDataAtExec == null) ||
          (_oArrayDataAtExec.GetLength(0) < Command.ArrayBindCount) ||
          (_oArrayDataAtExec.GetLength(1) < namedParamList.Count))
        {
          _oArrayDataAtExec = new object[Command.ArrayBindCount, namedParamList.Count];
        }
      }

      int i, index;
      // The parameter info array and its native block are rebuilt only when there is no array yet
      // or the named list has grown past it. Otherwise the existing entries are refreshed in
      // place, so a shrinking list keeps the larger array and its buffers.
      if (m_rgParamInfo == null || namedParamList.Count > m_rgParamInfo.Length)
      {
        // reallocate memory
        DB2ParamInfo[] oNewParamInfo = new DB2ParamInfo[namedParamList.Count];
        byte* pMemBlock = null;

        // The old block is freed before a new one is allocated. Any old entry that pointed into it
        // must be given a slice of the new block below; only entries with their own memory may
        // carry their buffer over.
        if (m_pBlockBuffer != IntPtr.Zero)
        {
          IntPtr pTemp = m_pBlockBuffer;
          m_pBlockBuffer = IntPtr.Zero;
          UnsafeNativeMethods.DB232.nmpFreeMem(pTemp, DB2ConnPool.m_DB2SourceDir +
            "nmpParameterCollection.cs", 329);
        }

        // determine how many extra native buffers we need
        // if we are in ODBC array fetching we allocate memory on the fly
        int iExtraBuffers =
          (Command != null && Command.ArrayBindCount >= 2) ? (0) : namedParamList.Count;

        // Each name is resolved with RangeCheck, so an unknown name throws here, before any memory
        // is allocated.
        for (i = 0; i < namedParamList.Count; i++)
        {
          index = RangeCheck(namedParamList[i]);
          if (items[index].ArrayLength > 0)
          {
            iExtraBuffers--;
          }
        }

        // When no parameter needs a slot, the allocation is skipped and m_pBlockBuffer stays zero.
        if (iExtraBuffers > 0 &&
          UnsafeNativeMethods.DB232.nmpAllocMem(DB2ConnPool._hEnvMemPool,
          (iExtraBuffers * DEFAULT_TOTAL_NATIVE_BUFFER_SIZE), ref m_pBlockBuffer,
          DB2ConnPool.m_DB2SourceDir +
          "nmpParameterCollection.cs", 353) !=
          0)
        {
          throw ADP.TraceException(new OutOfMemoryException());
        }

        if (m_rgParamInfo != null)
        { // copy old, then populate new
          // The slots are handed out walking from the last position to the first, so the highest
          // position takes the first slice of the block.
          pMemBlock = (byte*)m_pBlockBuffer;
          // Entries past the old array length are new and never had a buffer, so each only takes a
          // block slice when it is neither array-bound nor in array-bind mode.
          for (i = oNewParamInfo.Length - 1; i >= m_rgParamInfo.Length; i--)
          {
            oNewParamInfo[i].iDb2ParamInfoSize = sizeof(DB2ParamInfo);
            index = RangeCheck(namedParamList[i]);
            if (items[index].ArrayLength == 0
              && Command.ArrayBindCount < 2)
            {
              oNewParamInfo[i].UseNativeBuffer(ref pMemBlock, DEFAULT_BUFFER_SIZE);
              oNewParamInfo[i].bHasOwnMemory = 0; // not allocated
            }
            // Position i in the native array follows the order of namedParamList, not the order of
            // items. The parameter is found by name and told its native position.
            items[index].GetParamInfo(i, ref oNewParamInfo[i], false);
          }

          // Existing entries keep a buffer they own. Any other entry is re-pointed into the new
          // block, because its former slice belonged to the block freed above.
          for (i = m_rgParamInfo.Length - 1; i >= 0; i--)
          { // only copy if the parameter collection has really changed
            index = RangeCheck(namedParamList[i]);
            oNewParamInfo[i].iDb2ParamInfoSize = sizeof(DB2ParamInfo);
            if (m_rgParamInfo[i].NativeBuffer != IntPtr.Zero && m_rgParamInfo[i].bHasOwnMemory != 0)
            {
              oNewParamInfo[i].ReUseNativeBuffer(ref m_rgParamInfo[i]);
            }
            else
            {
              if (items[index].ArrayLength == 0
                && Command.ArrayBindCount < 2)
              {
                oNewParamInfo[i].UseNativeBuffer(ref pMemBlock, DEFAULT_BUFFER_SIZE);
                oNewParamInfo[i].bHasOwnMemory = 0; // not allocated
              }
            }
            items[index].GetParamInfo(i, ref oNewParamInfo[i], false);
          }
        }
        else
        { // populate new
          pMemBlock = (byte*)m_pBlockBuffer;
          for (i = oNewParamInfo.Length - 1; i >= 0; i--)
          {
            oNewParamInfo[i].iDb2ParamInfoSize = sizeof(DB2ParamInfo);
            index = RangeCheck(namedParamList[i]);

            if (items[index].ArrayLength == 0
              && Command.ArrayBindCount < 2)
            {
              oNewParamInfo[i].UseNativeBuffer(ref pMemBlock, DEFAULT_BUFFER_SIZE);
              oNewParamInfo[i].bHasOwnMemory = 0; // not allocated
            }
            items[index].GetParamInfo(i, ref oNewParamInfo[i], false);
          }
        }

        m_rgParamInfo = oNewParamInfo;
      }
      else
      { // go through all of the parameters to refresh values
        // The sizes are unchanged here, so only the values are copied into the already prepared
        // entries.
        for (i = namedParamList.Count - 1; i >= 0; i--)
        {
          index = RangeCheck(namedParamList[i]);
          items[index].GetParamInfo(i, ref m_rgParamInfo[i], false);
        }
      }

      return m_rgParamInfo;
    }

    /// <summary>
    /// Get DB2Parameter List.
    ///
    /// In this method, we will construct the native parameter buffers
    /// once and reuse them untill we need to reconstruct the command object.
    /// For odbc_cli, we also allocate memory consecutively for parameter collection.
    /// </summary>
    /// <param name="chainBegin">If it's begin of a chain.</param>
    /// <returns>Array of DB2ParamInfo</returns>
    [SecuritySafeCritical]
    internal unsafe DB2ParamInfo[] GetParamInfoList(bool chainBegin = false)
    {
      // In the odbc_cli array fetching, we will generate paramvalue
      // for each batch, and the size of the data array can be changed,
      // so we create one more level of data matrix.
      if (this.Command != null && this.Command.ArrayBindCount >= 2)
      {
        // Same growth rule as the named overload, but the column count is the whole collection
        // rather than the named subset.
        if ((_oArrayDataAtExec == null) ||
          (_oArrayDataAtExec.GetLength(0) < Command.ArrayBindCount) ||
          (_oArrayDataAtExec.GetLength(1) < items.Count))
        {
          _oArrayDataAtExec = new object[Command.ArrayBindCount, items.Count];
        }
      }

      int i;
      // This overload maps native position i straight to items[i]. Callers rely on the item order
      // matching the statement's parameter markers.
      if (m_rgParamInfo == null || items.Count > m_rgParamInfo.Length)
      {
        // reallocate memory
        DB2ParamInfo[] oNewParamInfo = new DB2ParamInfo[items.Count];
        byte* pMemBlock = null;

        if (m_pBlockBuffer != IntPtr.Zero)
        {
          IntPtr pTemp = m_pBlockBuffer;
          m_pBlockBuffer = IntPtr.Zero;
          UnsafeNativeMethods.DB232.nmpFreeMem(pTemp, DB2ConnPool.m_DB2SourceDir +
            "nmpParameterCollection.cs", 489);
        }

        // determine how many extra native buffers we need
        // if we are in ODBC array fetching we allocate memory on the fly
        int iExtraBuffers =
          (Command != null && Command.ArrayBindCount >= 2) ? (0) : items.Count;

        for (i = 0; i < items.Count; i++)
        {
          if (items[i].ArrayLength > 0)
          {
            iExtraBuffers--;
          }
        }

        if (iExtraBuffers > 0 &&
          UnsafeNativeMethods.DB232.nmpAllocMem(DB2ConnPool._hEnvMemPool,
          (iExtraBuffers * DEFAULT_TOTAL_NATIVE_BUFFER_SIZE), ref m_pBlockBuffer,
          DB2ConnPool.m_DB2SourceDir +
          "nmpParameterCollection.cs", 513) !=
          0)
        {
          throw ADP.TraceException(new OutOfMemoryException());
        }

        if (m_rgParamInfo != null)
        { // copy old, then populate new
          pMemBlock = (byte*)m_pBlockBuffer;
          for (i = oNewParamInfo.Length - 1; i >= m_rgParamInfo.Length; i--)
          {
            oNewParamInfo[i].iDb2ParamInfoSize = sizeof(DB2ParamInfo);
            if (items[i].ArrayLength == 0
              && Command.ArrayBindCount < 2)
            {
              oNewParamInfo[i].UseNativeBuffer(ref pMemBlock, DEFAULT_BUFFER_SIZE);
              oNewParamInfo[i].bHasOwnMemory = 0; // not allocated
            }
            // chainBegin is passed through to every parameter, both when building new entries and
            // when refreshing existing ones.
            items[i].GetParamInfo(i, ref oNewParamInfo[i], chainBegin);
          }

          for (i = m_rgParamInfo.Length - 1; i >= 0; i--)
          { // only copy if the parameter collection has really changed
            oNewParamInfo[i].iDb2ParamInfoSize = sizeof(DB2ParamInfo);
            if (m_rgParamInfo[i].NativeBuffer != IntPtr.Zero && m_rgParamInfo[i].bHasOwnMemory != 0)
            {
              oNewParamInfo[i].ReUseNativeBuffer(ref m_rgParamInfo[i]);
            }
            else
            {
              if (items[i].ArrayLength == 0
                && Command.ArrayBindCount < 2)
              {
                oNewParamInfo[i].UseNativeBuffer(ref pMemBlock, DEFAULT_BUFFER_SIZE);
                oNewParamInfo[i].bHasOwnMemory = 0; // not allocated
              }
            }
            items[i].GetParamInfo(i, ref oNewParamInfo[i], chainBegin);
          }
        }
        else
        { // populate new
          pMemBlock = (byte*)m_pBlockBuffer;
          for (i = oNewParamInfo.Length - 1; i >= 0; i--)
          {
            oNewParamInfo[i].iDb2ParamInfoSize = sizeof(DB2ParamInfo);
            if (items[i].ArrayLength == 0
              && Command.ArrayBindCount < 2)
            {
              oNewParamInfo[i].UseNativeBuffer(ref pMemBlock, DEFAULT_BUFFER_SIZE);
              oNewParamInfo[i].bHasOwnMemory = 0; // not allocated
            }
            items[i].GetParamInfo(i, ref oNewParamInfo[i], chainBegin);
          }
        }

        m_rgParamInfo = oNewParamInfo;
      }
      else
      { // go through all of the parameters to refresh values
        // This reuse path runs when the collection has the same number of parameters or fewer than
        // the array holds; the extra trailing entries are left untouched.
        for (i = items.Count - 1; i >= 0; i--)
        {
          items[i].GetParamInfo(i, ref m_rgParamInfo[i], chainBegin);
        }
      }

      return m_rgParamInfo;
    }

    internal void GetOutputValues()
    {
      // Reads back from m_rgParamInfo by position, so it must follow a GetParamInfoList call made
      // with the same ordering. Before that call the array is null.
      for (int i = items.Count - 1; i >= 0; i--)
      {
        items[i].GetOutputValue(ref m_rgParamInfo[i]);
      }
    }

    internal void GetOutputValues(List<string> namedParamList)
    {
      // Native position i corresponds to namedParamList[i]. That is the same mapping the named
      // GetParamInfoList used to fill the array.
      for (int i = namedParamList.Count - 1; i >= 0; i--)
      {
        int index = RangeCheck(namedParamList[i]);
        items[index].GetOutputValue(ref m_rgParamInfo[i]);
      }
    }

    /// <summary>
    /// Counts cursor output parameters whose value is still DBNull. A null list means every item is
    /// considered, in collection order.
    /// </summary>
    internal int GetNullCursorOutputParamCount(List<string> namedParamList)
    {
      DB2Parameter oParam;
      int count = 0;
      if (namedParamList == null) // it's an execute not a prepexec with parameters
      {
        for (int i = 0; i < items.Count; i++)
        {
          oParam = items[i];
          if (oParam.Direction == ParameterDirection.Output &&
            oParam.DB2Type == DB2Type.Cursor &&
            oParam.m_oValue is DBNull)
          {
            count++;
          }
        }
      }
      else
      {
        for (int i = 0; i < namedParamList.Count; i++)
        {
          int index = RangeCheck(namedParamList[i]);
          oParam = items[index];
          if (oParam.Direction == ParameterDirection.Output &&
            oParam.DB2Type == DB2Type.Cursor &&
            oParam.m_oValue is DBNull)
          {
            count++;
          }
        }
      }

      return count;
    }

    /// <summary>
    /// Readers are handed out in order to the cursor output parameters whose value is not DBNull.
    /// The array must hold at least as many readers as there are such parameters, or indexing
    /// throws.
    /// </summary>
    internal void SetCursorOutputParams(List<string> namedParamList, DB2DataReader[] readers)
    {
      pdFncEntry(1478);
      DB2Parameter oParam;
      int count = 0;
      if (namedParamList == null) // it's an execute not a prepexec with parameters
      {
        for (int i = 0; i < items.Count; i++)
        {
          oParam = items[i];
          if (oParam.Direction == ParameterDirection.Output &&
            oParam.DB2Type == DB2Type.Cursor &&
            !(oParam.m_oValue is DBNull))
          {
            pdFncData(1478, 1);
            oParam.m_dr = readers[count];
            count++;
          }
        }
      }
      else
      {
        for (int i = 0; i < namedParamList.Count; i++)
        {
          int index = RangeCheck(namedParamList[i]);
          oParam = items[index];
          if (oParam.Direction == ParameterDirection.Output &&
            oParam.DB2Type == DB2Type.Cursor &&
            !(oParam.m_oValue is DBNull))
          {
            pdFncData(1478, 2);
            oParam.m_dr = readers[count];
            count++;
          }
        }
      }
      pdFncExit(1478);
    }

    /// <summary>
    /// Clears the reader attached to each cursor parameter in the same scope that
    /// SetCursorOutputParams used.
    /// </summary>
    internal void ResetCursorOutputParamDR(List<string> namedParamList)
    {
      if (namedParamList == null) // it's an execute not a prepexec with parameters
      {
        for (int i = items.Count - 1; i >= 0; i--)
        {
          items[i].m_dr = null;
        }
      }
      else
      {
        for (int i = namedParamList.Count - 1; i >= 0; i--)
        {
          int index = RangeCheck(namedParamList[i]);
          items[index].m_dr = null;
        }
      }
    }

    /// <summary>
    /// Release resources.
    /// </summary>
    /// <param name="disposing">Set it when releasing managed resources.</param>
    [SecuritySafeCritical]
    internal void Dispose(bool disposing)
    {
      // The binding is marked invalid first, so any later use of the command rebuilds it instead
      // of pointing at freed memory.
      CollectionIsBound = false;
      BindingIsValid = false;

      if (null != m_rgParamInfo)
      {
        // Each entry frees the memory it owns before the shared block goes. Entries whose buffer
        // is only a slice of the block own nothing separately.
        for (int i = m_rgParamInfo.Length - 1; i >= 0; i--)
        {
          m_rgParamInfo[i].FreeNativeMemory();
        }
        m_rgParamInfo = null;
      }

      // The block is released only while the environment memory pool handle is non-zero. Otherwise
      // the pointer is kept as it is.
      if (DB2ConnPool._hEnvMemPool != IntPtr.Zero)
      {
        if (m_pBlockBuffer != IntPtr.Zero)
        {
          IntPtr pTemp = m_pBlockBuffer;
          m_pBlockBuffer = IntPtr.Zero;
          UnsafeNativeMethods.DB232.nmpFreeMem(pTemp, DB2ConnPool.m_DB2SourceDir +
            "nmpParameterCollection.cs", 766);
        }
        m_pBlockBuffer = IntPtr.Zero;
      }
    }

    /// <summary>
    /// Releases the native resources used by the collection.
    /// </summary>
    public void Dispose()
    {
      pdApiEntry(1728);
      Dispose(true);
      // After an explicit Dispose the finalizer is skipped, so the native block is not freed
      // twice.
      GC.SuppressFinalize(this);
      pdApiExit(1728);
    }
    #endregion

    #region DbParameterCollection members implemented here

    /// <summary>
    /// Adds a DB2Parameter object to the DB2ParameterCollection.
    /// </summary>
    /// <remarks>
    /// This is inherited from DbParameterCollection.
    /// </remarks>
    /// <param name="value">The DB2Parameter to be added to the collection</param>
    /// <returns>
    /// The index of the new <see cref="DB2Parameter"/> object.</returns>
    public override int Add(object value)
    {
      ValidateType(value);
      Add((DB2Parameter)value);

      // The parameter was appended, so its position is the last index.
      return Count - 1;
    }

    /// <summary>
    /// Adds a DB2Parameter object to the DB2ParameterCollection.
    /// </summary>
    /// <remarks>
    /// This is inherited from DbParameterCollection.
    /// </remarks>
    /// <param name="value">The DB2Parameter to be added to the collection.</param>
    /// <returns>The new DB2Parameter object.</returns>
    public DB2Parameter Add(DB2Parameter value)
    {
      pdApiEntry1(1350, PD_TYPE_STRING, 0, value);
      OnSchemaChanging();
      AddWithoutEvents(value);
      pdApiExit(1350);
      return value;
    }

    /// <summary>
    /// Adds an instance of the DB2Parameter class with the parameter name and the
    /// parameter value to the DB2ParameterCollection.
    /// </summary>
    /// <overloads>
    /// Overloaded. The DB2Parameter value specified can be of any type.
    /// </overloads>
    /// <param name="parameterName">The name of parameter. This name must conform to
    /// the rules for marking parameters in the document being submitted.</param>
    /// <param name="value">The value of the DB2Parameter to be added to the collection.</param>
    /// <returns>The new DB2Parameter object.</returns>
    public DB2Parameter Add(string parameterName, object value)
    {
      return this.Add(new DB2Parameter(parameterName, value));
    }

    /// <summary>
    /// Adds an instance of the DB2Parameter class with the parameter name and the
    /// value of the enumerated type to the DB2ParameterCollection.
    /// </summary>
    /// <overloads>
    /// Overloaded. The DB2Parameter data type is inferred from the enumerated value.
    /// <see cref="DB2Type"/> shows the type mappings between the union enumerator
    /// information.
    /// </overloads>
    /// <param name="parameterName">The name of parameter. This name must conform to
    /// the rules for marking parameters in the document being submitted.</param>
    /// <param name="db2Type">One of the <see cref="DB2Type"/>
    /// values.</param>
    /// <returns>The new DB2Parameter object.</returns>
    /// <seealso cref="DB2Type"/>
    public DB2Parameter Add(string parameterName, DB2Type db2Type)
    {
      return this.Add(new DB2Parameter(parameterName, db2Type));
    }

    /// <summary>
    /// Adds an instance of the DB2Parameter class with the parameter name, the
    /// value of the enumerated type, and the size to the DB2ParameterCollection.
    /// </summary>
    /// <overloads>
    /// Overloaded. Adds a DB2Parameter to the collection taking the DB2Type and
    /// the size of the parameter value.
    /// </overloads>
    /// <param name="parameterName">The name of parameter.</param>
    /// <param name="db2Type">One of the <see cref="DB2Type"/>
    /// values.</param>
    /// <param name="size">The length of the parameter.</param>
    /// <returns>The new DB2Parameter object.</returns>
    /// <seealso cref="DB2Type"/>
    public DB2Parameter Add(string parameterName, DB2Type db2Type, int size)
    {
      return this.Add(new DB2Parameter(parameterName, db2Type, size));
    }

    /// <summary>
    /// Adds an instance of the DB2Parameter class with the parameter name, the
    /// value of the enumerated type , the size, and the source column name to the
    /// DB2ParameterCollection.
    /// </summary>
    /// <overloads>
    /// Overloaded. Adds a DB2Parameter to the collection taking the DB2Type, the
    /// size of the parameter value, and source column name.
    /// </overloads>
    /// <param name="parameterName">The name of parameter.</param>
    /// <param name="db2Type">One of the <see cref="DB2Type"/>
    /// values.</param>
    /// <param name="size">The length of the parameter.</param>
    /// <param name="sourceColumn">The source column.</param>
    /// <returns>The new DB2Parameter object.</returns>
    /// <seealso cref="DB2Type"/>
    public DB2Parameter Add(string parameterName, DB2Type db2Type, int size, string sourceColumn)
    {
      return this.Add(new DB2Parameter(parameterName, db2Type, size, sourceColumn));
    }

    private void AddWithoutEvents(DB2Parameter value)
    {
      Validate(-1, value);
      // Validate runs before the sentinel is replaced. It leaves the shared Default and Unassigned
      // objects unnamed, and the replacement gets its own generated name.
      value = HandleDefaultOrUnassigned(value);
      value.Parent = this;
      // A parameter that has no output setting of its own inherits the command's setting when it
      // joins the collection.
      if (value.DB2TypeOutputNotSet)
      {
        value.DB2TypeOutput = parent.DB2TypeOutput;
      }
      int count = ((IList)ArrayList()).Add(value);
      // Names are stored upper-cased with the invariant culture, so lookup ignores case. The
      // stored value is the position, which must stay in step with items whenever parameters are
      // inserted or removed.
      htParams.Add(value.ParameterName.ToUpperInvariant(), count);
      this.BindingIsValid = false;
    }

    /// <summary>
    /// Gets the list of the DB2Parameters.
    /// </summary>
    /// <returns>The list of parameters.</returns>
    private List<DB2Parameter> ArrayList()
    {
      if (null == items)
      {
        items = new List<DB2Parameter>();
      }
      return items;
    }

    /// <summary>
    /// This method is intended to find out the occurence of a particular object or not.
    /// This checks for an specific type of value. If found returns true else false.
    /// </summary>
    /// <param name="value">The Object value to be looked for.</param>
    /// <returns>boolean whether the specified object is present or not.</returns>
    public override bool Contains(string value)
    {
      pdApiEntry1(1729, PD_TYPE_STRING, 0,
        value);
      bool contains = (-1 != IndexOf(value));
      pdApiExit1(1729, 0, PD_TYPE_BOOL, 0, contains);
      return contains;
    }

    /// <summary>
    /// This method is intended to find out the occurence of a particular object or not.
    /// This checks for an specific type of value. If found returns true else false.
    /// </summary>
    public override bool Contains(object value)
    {
      pdApiEntry1(1729, PD_TYPE_STRING, 0,
        value);
      bool contains = (-1 != IndexOf(value));
      pdApiExit1(1729, 0, PD_TYPE_BOOL, 0, contains);
      return contains;
    }

    /// <summary>
    /// Clear the parameter list.
    /// </summary>
    public override void Clear()
    {
      pdApiEntry(1349);
      if (0 < Count)
      {
        // This variant of the notification is used so that clearing is permitted while the command
        // is active. Nothing is signalled when the collection is already empty.
        OnSchemaChangingAllowActiveCommand();
        ClearWithoutEvents();
      }
      pdApiExit(1349);
    }

    private void ClearWithoutEvents()
    {
      if (null != items)
      {
        int tmp = items.Count;
        // Parents are detached first so the removed parameters can be added to another collection
        // afterwards.
        for (int i = 0; i < tmp; ++i)
        {
          items[i].Parent = null;
        }
        items.Clear();
        htParams.Clear();
        this.BindingIsValid = false;
      }
    }

    /// <summary>
    /// Copies all the elements of the current DB2ParameterCollection to the specified one-dimensional
    /// <see cref="Array"/> starting at the specified destination <see cref="Array"/> index.
    /// </summary>
    /// <remarks>
    /// This is inherited from DbParameterCollection.
    /// </remarks>
    /// <param name="array">The one-dimensional <see cref="Array"/> that is the destination of the elements
    /// copied from <see cref="DB2ParameterCollection"/>.</param>
    /// <param name="index">The zero-based index in array at which copying must begin.</param>
    public override void CopyTo(Array array, int index)
    {
      pdApiEntry(1730);
      ((ICollection)ArrayList()).CopyTo(array, index);
      pdApiExit(1730);
    }

    /// <summary>
    /// Returns an iterator that iterates through the DB2ParameterCollection.
    /// </summary>
    /// <returns>An enumerator over the parameters.</returns>
    public override IEnumerator GetEnumerator()
    {
      return ((ICollection)ArrayList()).GetEnumerator();
    }

    /// <summary>
    /// Returns the index of the DB2Parameter for the given name.
    /// </summary>
    /// <param name="parameterName">The name of parameter to locate.</param>
    /// <returns>If it was found, returns the index. Else, returns -1.</returns>
    public override int IndexOf(string parameterName)
    {
      pdApiEntry1(1731, PD_TYPE_STRING, 0,
        parameterName);
      int index;
      if (null != parameterName)
      {
        // A name with one leading '@' or ':' matches the stored name without the prefix. For
        // example, "@id" finds "ID". A name that is only the prefix character never matches.
        string parameterUpper = parameterName.ToUpperInvariant();
        if (htParams.ContainsKey(parameterUpper))
        {
          index = htParams[parameterUpper];
        }
        else
        {
          if (parameterUpper.Length > 1)
          {
            if (parameterUpper.Substring(0, 1) == "@" ||
              parameterUpper.Substring(0, 1) == ":")
            {
              if (htParams.ContainsKey(parameterUpper.Substring(1)))
              {
                index = htParams[parameterUpper.Substring(1)];
              }
              else
              {
                index = -1;
              }
            }
            else
            {
              index = -1;
            }
          }
          else
          {
            index = -1;
          }
        }
      }
      else
      {
        index = -1;
      }
      pdApiExit1(1731, 0, PD_TYPE_SINT, 0, index);
      return index;
    }

    /// <summary>
    /// Returns the index of the DB2Parameter for the given DB2Parameter.
    /// </summary>
    /// <param name="value">The DB2Parameter.</param>
    /// <returns>If it was found, returns the index. Else, returns -1.</returns>
    public override int IndexOf(object value)
    {
      pdApiEntry1(1732, PD_TYPE_STRING, 0,
        value);
      int index = -1;
      if (null != value)
      {
        ValidateType(value);
        if (null != items)
        {
          int count = items.Count;
          for (int i = 0; i < count; ++i)
          {
            // Items are compared by reference. The Default and Unassigned sentinels also match the
            // first item wrapped from them, because the sentinel itself is never stored.
            if (value == items[i])
            {
              index = i;
              break;
            }
            else
            {
              if ((value == DB2Parameter.Default && items[i].IsDefault) ||
                (value == DB2Parameter.Unassigned && items[i].IsUnassigned))
              {
                index = i;
                break;
              }
            }
          }
        }
      }
      pdApiExit1(1732, 0, PD_TYPE_SINT, 0, index);
      return index;
    }

    /// <summary>
    /// Inserts the specified index of the DB2Parameter with the specified name into the collection
    /// at the specified index.
    /// </summary>
    /// <remarks>
    /// This is inherited from DbParameterCollection.
    /// </remarks>
    /// <param name="index">The index where the parameter is to inserted within the collection.</param>
    /// <param name="value">The DB2Parameter object to be inserted.</param>
    public override void Insert(int index, object value)
    {
      pdApiEntry2(1733, PD_TYPE_SINT, 0, index,
        PD_TYPE_STRING, 0, value);

      OnSchemaChanging();
      ValidateType(value);
      DB2Parameter oNewParam = (DB2Parameter)value;
      Validate(-1, oNewParam);
      oNewParam = HandleDefaultOrUnassigned(oNewParam);
      oNewParam.Parent = this;
      ArrayList().Insert(index, oNewParam);
      // The new name is recorded at the insert position before every later entry is shifted up by
      // one. This keeps each stored position equal to the list index. A duplicate name has already
      // been rejected by Validate.
      htParams.Add(oNewParam.ParameterName.ToUpperInvariant(), index);
      for (int i = index + 1; i < items.Count; i++)
      {
        string paramName = items[i].ParameterName.ToUpperInvariant();
        htParams[paramName] = (int)htParams[paramName] + 1;
      }
      this.BindingIsValid = false;
      pdApiExit(1733);
    }

    /// <summary>
    /// Any structural change invalidates the current binding and notifies the owning command.
    /// </summary>
    internal void OnSchemaChanging()
    {
      this.BindingIsValid = false;
      DB2Command cmd = this.parent;
      if (cmd != null)
      {
        cmd.OnSchemaChanging();
      }
    }

    internal void OnSchemaChangingAllowActiveCommand()
    {
      this.BindingIsValid = false;
      DB2Command cmd = this.parent;
      if (cmd != null)
      {
        cmd.OnSchemaChangingAllowActiveCommand();
      }
    }

    /// <summary>
    /// Valid positions are 0 through Count - 1. An empty collection rejects every index.
    /// </summary>
    private void RangeCheck(int index)
    {
      if ((index < 0) || (Count <= index))
      {
        throw ADP.ParametersMappingIndex(index, this);
      }
    }

    /// <summary>
    /// This is IndexOf with the same prefix and case rules, but an unknown name throws instead of
    /// returning -1.
    /// </summary>
    private int RangeCheck(string parameterName)
    {
      int index = IndexOf(parameterName);
      if (index < 0)
      {
        throw ADP.ParametersSourceIndex(parameterName, this, typeof(DB2Parameter));
      }
      return index;
    }

    /// <summary>
    /// Removes the <see cref="DB2Parameter"/> object from the <see cref="DB2ParameterCollection"/>
    /// at the specified index.
    /// </summary>
    /// <remarks>
    /// This is inherited from DbParameterCollection.
    /// </remarks>
    /// <param name="index">The index of the parameter to remove the collection.</param>
    public override void RemoveAt(int index)
    {
      pdApiEntry1(1734, PD_TYPE_SINT, 0, index);
      OnSchemaChanging();
      RangeCheck(index);
      RemoveIndex(index);
      pdApiExit(1734);
    }

    /// <summary>
    /// Removes the DB2Parameter object with this index from the collection.
    /// </summary>
    /// <param name="index">The index.</param>
    private void RemoveIndex(int index)
    {
      if (null == items || 0 > index || index >= Count)
      {
        ADP.TraceException(new Exception("RemoveIndex, invalid"));
      }
      items[index].Parent = null;
      // The removed name is dropped and every later entry is shifted down by one before the item
      // leaves the list, while items still holds the names to look up.
      htParams.Remove(items[index].ParameterName.ToUpperInvariant());
      for (int i = index + 1; i < items.Count; i++)
      {
        string paramName = items[i].ParameterName.ToUpperInvariant();
        htParams[paramName] = (int)htParams[paramName] - 1;
      }
      items.RemoveAt(index);
      this.BindingIsValid = false;
    }

    /// <summary>
    /// Removes the DB2Parameter from the collection at the specified parameter name.
    /// </summary>
    /// <remarks>
    /// This is inherited from DbParameterCollection.
    /// </remarks>
    /// <param name="parameterName">The name of the parameter to remove the collection.</param>
    public override void RemoveAt(string parameterName)
    {
      pdApiEntry1(1734, PD_TYPE_STRING, 0,
        parameterName);
      OnSchemaChanging();
      int index = RangeCheck(parameterName);
      RemoveIndex(index);
      pdApiExit1(1734, 0, PD_TYPE_SINT, 0, index);
    }

    internal void RemoveAt_NoSchemaChanging(string parameterName)
    {
      RemoveIndex(RangeCheck(parameterName));
    }

    /// <summary>
    /// Removes the specified <see cref="DB2Parameter"/> from the collection.
    /// </summary>
    /// <remarks>
    /// This is inherited from DbParameterCollection.
    /// </remarks>
    /// <param name="value">The DB2Parameter object to remove from the collection</param>
    public override void Remove(object value)
    {
      pdApiEntry1(1735, PD_TYPE_STRING, 0, value);
      OnSchemaChanging();
      ValidateType(value);
      // Removal matches by reference, or by sentinel for Default and Unassigned. A parameter whose
      // name is in the collection but which is a different object is not found.
      int index = IndexOf((DB2Parameter)value);
      if (-1 != index)
      {
        RemoveIndex(index);
      }
      else
      {
        pdApiExitRC(1735, -1);
        // The exit trace is written with -1 before throwing, so the trace still shows the failed
        // call.
        throw ADP.CollectionRemoveInvalidObject(this.ItemType, this);
      }
      pdApiExit(1735);
    }

    internal void Rename(string szOldName, string szNewName)
    {
      // Renaming to a name the same parameter already answers to is allowed. Renaming onto another
      // parameter's name throws.
      if ((-1 != IndexOf(szNewName)) && (IndexOf(szNewName) != IndexOf(szOldName)))
      {
        throw ADP.ParametersIsParent(typeof(DB2Parameter), szNewName, this);
      }
      int index = IndexOf(szOldName);
      // Only the lookup key changes. The parameter keeps its position in items.
      htParams.Remove(szOldName.ToUpperInvariant());
      htParams.Add(szNewName.ToUpperInvariant(), index);
    }

    private void Replace(int index, DB2Parameter newValue)
    {
      if (items == null || 0 > index || index >= Count)
      {
        ADP.TraceException(new Exception("Replace, invalid"));
      }
      // Validate gets the target index, so a parameter already in this collection may be set back
      // into its own slot without counting as a duplicate.
      Validate(index, newValue);
      newValue = HandleDefaultOrUnassigned(newValue);
      DB2Parameter oldValue = items[index];
      oldValue.Parent = null;
      newValue.Parent = this;
      if (newValue.DB2TypeOutputNotSet)
      {
        newValue.DB2TypeOutput = parent.DB2TypeOutput;
      }
      // The old name is removed before the new one is added. This allows the replacement to reuse
      // the old parameter's name.
      htParams.Remove(oldValue.ParameterName.ToUpperInvariant());
      htParams.Add(newValue.ParameterName.ToUpperInvariant(), index);
      items[index] = newValue;
      this.BindingIsValid = false;
    }

    private void ValidateType(object value)
    {
      if (null == value)
      {
        throw ADP.ParameterNull("value", this, this.ItemType);
      }
      else if (!ItemType.IsInstanceOfType(value))
      {
        throw ADP.InvalidParameterType(this, this.ItemType, value);
      }
    }

    private void Validate(int index, DB2Parameter value)
    {
      if (null == value)
      {
        throw ADP.ParameterNull("value", this, this.ItemType);
      }
      // A parameter belongs to at most one collection. One owned elsewhere is rejected, and one
      // already here is only accepted at its own index. Index -1 means a new addition.
      if (null != value.Parent)
      {
        if (this != value.Parent)
        {
          throw ADP.ParametersIsNotParent(typeof(DB2Parameter), value.ParameterName, this);
        }
        else if (index != IndexOf(value))
        {
          throw ADP.ParametersIsParent(typeof(DB2Parameter), value.ParameterName, this);
        }
      }
      if ((value != DB2Parameter.Default) && (value != DB2Parameter.Unassigned))
      {
        string name = value.ParameterName;
        // An empty name or "?" is replaced with the first unused "ParameterN", counting from 1.
        // For example, if Parameter1 exists, the parameter becomes Parameter2.
        if (ADP.IsEmpty(name) || name == "?")
        {
          int i = 1;
          do
          {
            name = "Parameter" + i++.ToString();
          }
          while (-1 != IndexOf(name));
          value.ParameterName = name;
        }
        else
        {
          int tmp = IndexOf(name);
          if ((-1 != tmp) && (tmp != index))
          {
            throw ADP.ParametersIsParent(typeof(DB2Parameter), value.ParameterName, this);
          }
        }
      }
    }

    /// <summary>
    /// Adds an array of items with the DB2Type and size to the DB2ParameterCollection.
    /// </summary>
    /// <remarks>
    /// This is inherited from DbParameterCollection.
    /// </remarks>
    /// <param name="values">The Array of items to be added.</param>
    public override void AddRange(Array values)
    {
      pdApiEntry(1736);
      if (null == values)
      {
        throw ADP.ArgumentNull("values");
      }
      // Every element is type-checked before any is added, so a wrong-typed element leaves the
      // collection unchanged.
      foreach (object value in values)
      {
        ValidateType(value);
      }
      // Elements are added without raising the command's schema-changing notification.
      foreach (DB2Parameter value in values)
      {
        // Add won't generate a notification
        AddWithoutEvents(value);
      }
      pdApiExit(1736);
    }

    protected override DbParameter GetParameter(int index)
    {
      RangeCheck(index);
      return items[index];
    }

    protected override void SetParameter(int index, DbParameter value)
    {
      // Both range checks run before the public indexer, whose setter checks the index again.
      RangeCheck(index);
      this[index] = (DB2Parameter)value;
    }

    protected override DbParameter GetParameter(string parameterName)
    {
      int index = RangeCheck(parameterName);
      return GetParameter(index);
    }

    protected override void SetParameter(string parameterName, DbParameter value)
    {
      int index = RangeCheck(parameterName);
      this[index] = (DB2Parameter)value;
    }

    internal DB2Parameter GetDB2Parameter(string parameterName)
    {
      return (DB2Parameter)GetParameter(parameterName);
    }

    internal DB2Parameter GetDB2Parameter(int index)
    {
      return (DB2Parameter)GetParameter(index);
    }

    private DB2Parameter HandleDefaultOrUnassigned(DB2Parameter value)
    {
      // The shared sentinels are never stored. Each one is wrapped in a new parameter with a
      // generated unused name and the sentinel as its value.
      if ((value == DB2Parameter.Default) || (value == DB2Parameter.Unassigned))
      {
        int i = 1;
        string parameterName;
        do
        {
          parameterName = "Parameter" + i++.ToString();
        } while (-1 != IndexOf(parameterName));
        return new DB2Parameter(parameterName, (object)value);
      }
      return value;
    }

    #endregion

    #region Trace Methods

    internal static uint ECF_ID_CAT_INTERNAL_API = (uint)2;
    internal static uint ECF_ID_CAT_EXTERNAL_API = (uint)3;
    internal static uint PROD_DB2 = (uint)3;
    internal static uint SQLT_NMP = (uint)84;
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
    internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 0xAA00003;

    /// <summary>
    /// Packs a trace identifier into one 32-bit value. The function number sits in the low bits,
    /// the category is shifted left 16, the component left 19 and the product left 27. For example,
    /// function 414 with category 2, component 84 and product 3 gives 0x18000000 | 0x2A00000 |
    /// 0x20000 | 0x19E = 0x1AA2019E.
    /// </summary>
    internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func)
    {
      return (func | (cat << (int)ECF_ID_CAT_SHIFT) | (comp << (int)ECF_ID_COMP_SHIFT) |
        (prod << (int)ECF_ID_PROD_SHIFT));
    }

    internal static uint NMP_API_ID(uint fnc)
    {
      return (ECF_ID_PACK(PROD_DB2, SQLT_NMP,
        ECF_ID_CAT_EXTERNAL_API, fnc));
    }

    internal static uint NMP_FNC_ID(uint fnc)
    {
      return (ECF_ID_PACK(PROD_DB2, SQLT_NMP,
        ECF_ID_CAT_INTERNAL_API, fnc));
    }

    internal static void pdApiEntry(uint fnc)
    {
      DB2Trace.PDEntry(NMP_API_ID(fnc));
    }

    internal static void pdApiEntry1(uint fnc, uint t1, int s1, object d1)
    {
      DB2Trace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1);
    }

    internal static void pdApiEntry2(uint fnc, uint t1, int s1, object d1,
      uint t2, int s2, object d2)
    {
      DB2Trace.PDEntry2(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2);
    }

    internal static void pdApiEntry3(uint fnc, uint t1, int s1, object d1,
      uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
      DB2Trace.PDEntry3(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    internal static void pdApiEntry4(uint fnc, uint t1, int s1, object d1,
      uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
    {
      DB2Trace.PDEntry4(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }

    internal static void pdApiEntry5(uint fnc, uint t1, int s1, object d1,
      uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4,
      uint t5, int s5, object d5)
    {
      DB2Trace.PDEntry5(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4,
        t5, s5, d5);
    }

    internal static void pdApiEntry7(uint fnc, uint t1, int s1, object d1,
      uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4,
      uint t5, int s5, object d5, uint t6, int s6, object d6, uint t7, int s7, object d7)
    {
      DB2Trace.PDEntry7(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4,
        t5, s5, d5, t6, s6, d6, t7, s7, d7);
    }

    internal static void pdApiExit(uint fnc)
    {
      // These trace exits pass no driver handle.
      ulong hDrvr = 0;
      DB2Trace.PDExit(NMP_API_ID(fnc), (int)0, hDrvr);
    }

    internal static void pdApiExitRC(uint fnc, int rc)
    {
      ulong hDrvr = 0;
      DB2Trace.PDExit(NMP_API_ID(fnc), rc, hDrvr);
    }

    internal static void pdApiExit1(uint fnc, int rc, uint t1, int s1, object d1)
    {
      ulong hDrvr = 0;
      DB2Trace.PDExit1(NMP_API_ID(fnc), (int)rc, hDrvr, t1, s1, d1);
    }

    internal static void pdApiExit2(uint fnc, int rc, uint t1, int s1, object d1,
      uint t2, int s2, object d2)
    {
      ulong hDrvr = 0;
      DB2Trace.PDExit2(NMP_API_ID(fnc), (int)rc, hDrvr, t1, s1, d1, t2, s2, d2);
    }

    internal static void pdApiExit3(uint fnc, int rc, uint t1, int s1, object d1,
      uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
      ulong hDrvr = 0;
      DB2Trace.PDExit3(NMP_API_ID(fnc), (int)rc, hDrvr, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    internal static void pdApiData(uint fnc, uint probe)
    {
      DB2Trace.PDData1(NMP_API_ID(fnc), (uint)probe, PD_TYPE_STRING, 0, string.Empty);
    }

    internal static void pdApiData1(uint fnc, uint probe, uint t1, int s1, object d1)
    {
      DB2Trace.PDData1(NMP_API_ID(fnc), (uint)probe, t1, s1, d1);
    }

    internal static void pdApiData2(uint fnc, uint probe, uint t1, int s1, object d1,
      uint t2, int s2, object d2)
    {
      DB2Trace.PDData2(NMP_API_ID(fnc), (uint)probe, t1, s1, d1, t2, s2, d2);
    }

    internal static void pdApiData3(uint fnc, uint probe, uint t1, int s1, object d1,
      uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
      DB2Trace.PDData3(NMP_API_ID(fnc), (uint)probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    internal static void pdApiData4(uint fnc, uint probe, uint t1, int s1, object d1,
      uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
    {
      DB2Trace.PDData4(NMP_API_ID(fnc), (uint)probe, t1, s1, d1, t2, s2, d2, t3, s3, d3,
        t4, s4, d4);
    }

    internal static void pdFncEntry(uint fnc)
    {
      DB2Trace.PDEntry(NMP_FNC_ID(fnc));
    }

    internal static void pdFncEntry1(uint fnc, uint t1, int s1, object oData1)
    {
      // Internal functions are traced under the internal-API category. The pdApi helpers use the
      // external-API category.
      DB2Trace.PDEntry1(NMP_FNC_ID(fnc), t1, s1, oData1);
    }

    internal static void pdFncEntry2(uint fnc, uint t1, int s1, object oData1,
      uint t2, int s2, object oData2)
    {
      DB2Trace.PDEntry2(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2);
    }

    internal static void pdFncEntry3(uint fnc, uint t1, int s1, object oData1,
      uint t2, int s2, object oData2, uint t3, int s3, object oData3)
    {
      DB2Trace.PDEntry3(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3);
    }

    internal static void pdFncEntry4(uint fnc, uint t1, int s1, object oData1, uint t2,
      int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4)
    {
      DB2Trace.PDEntry4(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3,
        t4, s4, oData4);
    }

    internal static void pdFncEntry5(uint fnc, uint t1, int s1, object oData1,
      uint t2, int s2, object oData2, uint t3, int s3, object oData3,
      uint t4, int s4, object oData4, uint t5, int s5, object oData5)
    {
      DB2Trace.PDEntry5(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3,
        t4, s4, oData4, t5, s5, oData5);
    }

    internal static void pdFncExit(uint fnc)
    {
      ulong hDrvr = 0;
      DB2Trace.PDExit(NMP_FNC_ID(fnc), (int)0, hDrvr);
    }

    internal static void pdFncExitRC(uint fnc, int rc)
    {
      ulong hDrvr = 0;
      DB2Trace.PDExit(NMP_FNC_ID(fnc), rc, hDrvr);
    }

    internal static void pdFncExit1(uint fnc, int rc, uint t1, int s1, object d1)
    {
      ulong hDrvr = 0;
      DB2Trace.PDExit1(NMP_FNC_ID(fnc), (int)rc, hDrvr, t1, s1, d1);
    }

    internal static void pdFncExit2(uint fnc, int rc, uint t1, int s1, object d1,
      uint t2, int s2, object d2)
    {
      ulong hDrvr = 0;
      DB2Trace.PDExit2(NMP_FNC_ID(fnc), (int)rc, hDrvr, t1, s1, d1, t2, s2, d2);
    }

    internal static void pdFncExit3(uint fnc, int rc, uint t1, int s1, object d1,
      uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
      ulong hDrvr = 0;
      DB2Trace.PDExit3(NMP_FNC_ID(fnc), (int)rc, hDrvr, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    internal static void pdFncData(uint fnc, uint probe)
    {
      DB2Trace.PDData1(NMP_FNC_ID(fnc), (uint)probe, PD_TYPE_STRING, 0, "PROBE ONLY");
    }

    internal static void pdFncData1(uint fnc, uint probe, uint t1, int s1, object d1)
    {
      DB2Trace.PDData1(NMP_FNC_ID(fnc), (uint)probe, t1, s1, d1);
    }

    internal static void pdFncData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2,
      int s2, object d2)
    {
      DB2Trace.PDData2(NMP_FNC_ID(fnc), (uint)probe, t1, s1, d1, t2, s2, d2);
    }

    internal static void pdFncData3(uint fnc, uint probe, uint t1, int s1, object d1,
      uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
      DB2Trace.PDData3(NMP_FNC_ID(fnc), (uint)probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    internal static void pdFncData4(uint fnc, uint probe, uint t1, int s1, object d1,
      uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
    {
      DB2Trace.PDData4(NMP_FNC_ID(fnc), (uint)probe, t1, s1, d1, t2, s2, d2, t3, s3, d3,
        t4, s4, d4);
    }

    internal static void pdFncData5(uint fnc, uint probe, uint t1, int s1, object d1, uint t2,
      int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4,
      uint t5, int s5, object d5)
    {
      DB2Trace.PDData5(NMP_FNC_ID(fnc), (uint)probe, t1, s1, d1, t2, s2, d2, t3, s3, d3,
        t4, s4, d4, t5, s5, d5);
    }

    internal static void pdFncStackTrace(uint fnc, uint probe)
    {
      // This uses the external-API identifier even though the helper is in the Fnc group.
      DB2Trace.PDStackTrace(NMP_API_ID(fnc), (uint)probe);
    }

    internal static void pdTraceCodePath(uint nbit)
    {
    }
    #endregion
  }
}
