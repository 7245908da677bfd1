using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Security;

namespace IBM.Data.Prireria
{
  /// <summary>
  /// Represents a collection of IfxParameter objects
  /// for the IfxCommand objects of this provider.
  /// </summary>
  /// <remarks>
  /// <para>
  /// For the odbc_cli scenario, a consecutive memory block is allocated for the parameter
  /// collection, and it is released again when the collection is disposed or rebuilt.
  /// </para>
  /// </remarks>
  [ListBindable(false)]
  [SecuritySafeCritical]
  public sealed class IfxParameterCollection : DbParameterCollection
  {
    /// <summary>
    /// Constructs a IfxParameterCollection object for IfxCommand.
    ///
    /// The IfxParameterCollection will only be accessable from the IfxCommand object.
    /// </summary>
    /// <param name="parent">The parent IfxCommand</param>
    internal IfxParameterCollection(IfxCommand parent)
    {
      pdFncEntry(414);
      this.parent = parent;
      pdFncData1(414, 10, PD_TYPE_STRING, 0, parent.IfxTypeOutput);
      pdFncExit(414);
    }

    /// <summary>
    /// IfxParameterCollection destructor, release the native memory allocated.
    /// </summary>
    ~IfxParameterCollection()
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
    /// Gets a value that indicates whether the IfxParameterCollection is synchronized.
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
    /// Gets an object that can be used to synchronize access to the IfxParameterCollection.
    /// </summary>
    /// <remarks>
    /// This is inherited from DbParameterCollection.
    /// </remarks>
    /// <value>
    /// Gets the IfxParameterCollection Object.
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
    /// Gets the Ifx connection associated with this statement
    /// </summary>
    internal IfxConnection Connection
    {
      get
      {
        return parent.Connection;
      }
    }

    /// <summary>
    /// Gets the Ifx statement associated with this statement
    /// </summary>
    internal IfxCommand Command
    {
      get
      {
        return parent;
      }
    }

    /// <summary>
    /// Gets the number of parameters in the IfxParameterCollection.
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
    /// Sets Ifx type output.
    /// </summary>
    /// <value>True, or False.</value>
    internal bool IfxTypeOutput
    {
      set
      {
        pdFncEntry1(1248, PD_TYPE_BOOL, 0, value);
        // Pushes the setting down to every parameter already in the collection. Count is 0 when
        // the list was never created, so the loop is skipped.
        for (int i = Count - 1; i >= 0; i--)
        {
          items[i].IfxTypeOutput = value;
        }
        pdFncExit(1248);
      }
    }

    private Type ItemType
    {
      get
      {
        return typeof(IfxParameter);
      }
    }

    /// <summary>
    /// Gets the IfxParameter with a specified index.
    /// </summary>
    /// <value>
    /// The specified <see cref="IfxParameter"/> in the collection.
    /// </value>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IfxParameter this[int index]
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
        Replace(index, value);
        pdApiExit(420);
      }
    }

    /// <summary>
    /// Gets the IfxParameter with a specified name.
    /// </summary>
    /// <value>
    /// The specified <see cref="IfxParameter"/> in the collection.
    /// </value>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IfxParameter this[string parameterName]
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
        Replace(index, value);
        pdApiExit1(422, 0, PD_TYPE_SINT, 0, index);
      }
    }

    #endregion

    #region private stuff

    private IfxCommand parent;
    private List<IfxParameter> items;

    private Dictionary<string, int> htParams = new Dictionary<string, int>();

    private bool _collectionIsBound;
    //  set to false during initialization
    private bool _bindingIsValid;  //  set to false during initialization
    private IfxParamInfo[] m_rgParamInfo;

    private IntPtr m_pBlockBuffer = IntPtr.Zero;

    // indicate there are items using datatAtExec in the IfxParameterCollection. In this
    // case pMemUntilNextCommand has to to be preserved till after SQLExecute.
    internal bool _bDataAtExecParams;
    internal const int DEFAULT_BUFFER_SIZE = 512;
    private const int DEFAULT_TOTAL_NATIVE_BUFFER_SIZE = DEFAULT_BUFFER_SIZE +
      (2 * sizeof(double));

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
    /// Get IfxParameter List.
    ///
    /// In this method, we will construct the native parameter buffers
    /// once and reuse them untill we need to reconstruct the command object.
    /// For odbc_cli, we also allocate memory consecutively for parameter collection.
    /// </summary>
    /// <param name="chainBegin">If it's begin of a chain.</param>
    /// <returns>Array of IfxParamInfo</returns>
    [SecuritySafeCritical]
    internal unsafe IfxParamInfo[] GetParamInfoList(bool chainBegin = false)
    {
      int i;
      // This overload maps native position i straight to items[i]. Callers rely on the item order
      // matching the statement's parameter markers.
      if (m_rgParamInfo == null || items.Count > m_rgParamInfo.Length)
      {
        // reallocate memory
        IfxParamInfo[] oNewParamInfo = new IfxParamInfo[items.Count];
        byte* pMemBlock = null;

        if (m_pBlockBuffer != IntPtr.Zero)
        {
          IntPtr pTemp = m_pBlockBuffer;
          m_pBlockBuffer = IntPtr.Zero;
          UnsafeNativeMethods.Ifx32.nmpFreeMem(pTemp);
        }

        // Every parameter gets a slice of one native block (no array binding in this provider).
        int iExtraBuffers = items.Count;

        if (iExtraBuffers > 0 &&
          UnsafeNativeMethods.Ifx32.nmpAllocMem(IfxConnPool._hEnvMemPool,
          (iExtraBuffers * DEFAULT_TOTAL_NATIVE_BUFFER_SIZE), ref m_pBlockBuffer) !=
          0)
        {
          throw ADP.TraceException(new OutOfMemoryException());
        }

        if (m_rgParamInfo != null)
        { // copy old, then populate new
          pMemBlock = (byte*)m_pBlockBuffer;
          for (i = oNewParamInfo.Length - 1; i >= m_rgParamInfo.Length; i--)
          {
            oNewParamInfo[i].iIfxParamInfoSize = sizeof(IfxParamInfo);
            {
              oNewParamInfo[i].UseNativeBuffer(ref pMemBlock, DEFAULT_BUFFER_SIZE);
              oNewParamInfo[i].bHasOwnMemory = 0; // not allocated
            }
            items[i].GetParamInfo(i, ref oNewParamInfo[i]);
          }

          for (i = m_rgParamInfo.Length - 1; i >= 0; i--)
          { // only copy if the parameter collection has really changed
            oNewParamInfo[i].iIfxParamInfoSize = sizeof(IfxParamInfo);
            if (m_rgParamInfo[i].NativeBuffer != IntPtr.Zero && m_rgParamInfo[i].bHasOwnMemory != 0)
            {
              oNewParamInfo[i].ReUseNativeBuffer(ref m_rgParamInfo[i]);
            }
            else
            {
              {
              oNewParamInfo[i].UseNativeBuffer(ref pMemBlock, DEFAULT_BUFFER_SIZE);
              oNewParamInfo[i].bHasOwnMemory = 0; // not allocated
            }
            }
            items[i].GetParamInfo(i, ref oNewParamInfo[i]);
          }
        }
        else
        { // populate new
          pMemBlock = (byte*)m_pBlockBuffer;
          for (i = oNewParamInfo.Length - 1; i >= 0; i--)
          {
            oNewParamInfo[i].iIfxParamInfoSize = sizeof(IfxParamInfo);
            {
              oNewParamInfo[i].UseNativeBuffer(ref pMemBlock, DEFAULT_BUFFER_SIZE);
              oNewParamInfo[i].bHasOwnMemory = 0; // not allocated
            }
            items[i].GetParamInfo(i, ref oNewParamInfo[i]);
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
          items[i].GetParamInfo(i, ref m_rgParamInfo[i]);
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
      if (IfxConnPool._hEnvMemPool != IntPtr.Zero)
      {
        if (m_pBlockBuffer != IntPtr.Zero)
        {
          IntPtr pTemp = m_pBlockBuffer;
          m_pBlockBuffer = IntPtr.Zero;
          UnsafeNativeMethods.Ifx32.nmpFreeMem(pTemp);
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
    /// Adds a IfxParameter object to the IfxParameterCollection.
    /// </summary>
    /// <remarks>
    /// This is inherited from DbParameterCollection.
    /// </remarks>
    /// <param name="value">The IfxParameter to be added to the collection</param>
    /// <returns>
    /// The index of the new <see cref="IfxParameter"/> object.</returns>
    public override int Add(object value)
    {
      ValidateType(value);
      Add((IfxParameter)value);

      // The parameter was appended, so its position is the last index.
      return Count - 1;
    }

    /// <summary>
    /// Adds a IfxParameter object to the IfxParameterCollection.
    /// </summary>
    /// <remarks>
    /// This is inherited from DbParameterCollection.
    /// </remarks>
    /// <param name="value">The IfxParameter to be added to the collection.</param>
    /// <returns>The new IfxParameter object.</returns>
    public IfxParameter Add(IfxParameter value)
    {
      pdApiEntry1(1350, PD_TYPE_STRING, 0, value);
      OnSchemaChanging();
      AddWithoutEvents(value);
      pdApiExit(1350);
      return value;
    }

    /// <summary>
    /// Adds an instance of the IfxParameter class with the parameter name and the
    /// parameter value to the IfxParameterCollection.
    /// </summary>
    /// <overloads>
    /// Overloaded. The IfxParameter value specified can be of any type.
    /// </overloads>
    /// <param name="parameterName">The name of parameter. This name must conform to
    /// the rules for marking parameters in the document being submitted.</param>
    /// <param name="value">The value of the IfxParameter to be added to the collection.</param>
    /// <returns>The new IfxParameter object.</returns>
    public IfxParameter Add(string parameterName, object value)
    {
      return this.Add(new IfxParameter(parameterName, value));
    }

    /// <summary>
    /// Adds an instance of the IfxParameter class with the parameter name and the
    /// value of the enumerated type to the IfxParameterCollection.
    /// </summary>
    /// <overloads>
    /// Overloaded. The IfxParameter data type is inferred from the enumerated value.
    /// <see cref="IfxType"/> shows the type mappings between the union enumerator
    /// information.
    /// </overloads>
    /// <param name="parameterName">The name of parameter. This name must conform to
    /// the rules for marking parameters in the document being submitted.</param>
    /// <param name="ifxType">One of the <see cref="IfxType"/>
    /// values.</param>
    /// <returns>The new IfxParameter object.</returns>
    /// <seealso cref="IfxType"/>
    public IfxParameter Add(string parameterName, IfxType ifxType)
    {
      return this.Add(new IfxParameter(parameterName, ifxType));
    }

    private void AddWithoutEvents(IfxParameter value)
    {
      Validate(-1, value);
      value.Parent = this;
      // A parameter that has no output setting of its own inherits the command's setting when it
      // joins the collection.
      if (value.IfxTypeOutputNotSet)
      {
        value.IfxTypeOutput = parent.IfxTypeOutput;
      }
      int count = ((IList)ArrayList()).Add(value);
      // Names are stored upper-cased with the invariant culture, so lookup ignores case. The
      // stored value is the position, which must stay in step with items whenever parameters are
      // inserted or removed.
      htParams.Add(value.ParameterName.ToUpperInvariant(), count);
      this.BindingIsValid = false;
    }

    /// <summary>
    /// Gets the list of the IfxParameters.
    /// </summary>
    /// <returns>The list of parameters.</returns>
    private List<IfxParameter> ArrayList()
    {
      if (null == items)
      {
        items = new List<IfxParameter>();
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
    /// Copies all the elements of the current IfxParameterCollection to the specified one-dimensional
    /// <see cref="Array"/> starting at the specified destination <see cref="Array"/> index.
    /// </summary>
    /// <remarks>
    /// This is inherited from DbParameterCollection.
    /// </remarks>
    /// <param name="array">The one-dimensional <see cref="Array"/> that is the destination of the elements
    /// copied from <see cref="IfxParameterCollection"/>.</param>
    /// <param name="index">The zero-based index in array at which copying must begin.</param>
    public override void CopyTo(Array array, int index)
    {
      pdApiEntry(1730);
      ((ICollection)ArrayList()).CopyTo(array, index);
      pdApiExit(1730);
    }

    /// <summary>
    /// Returns an iterator that iterates through the IfxParameterCollection.
    /// </summary>
    /// <returns>An enumerator over the parameters.</returns>
    public override IEnumerator GetEnumerator()
    {
      return ((ICollection)ArrayList()).GetEnumerator();
    }

    /// <summary>
    /// Returns the index of the IfxParameter for the given name.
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
    /// Returns the index of the IfxParameter for the given IfxParameter.
    /// </summary>
    /// <param name="value">The IfxParameter.</param>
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
            // Items are compared by reference.
            if (value == items[i])
            {
              index = i;
              break;
            }
          }
        }
      }
      pdApiExit1(1732, 0, PD_TYPE_SINT, 0, index);
      return index;
    }

    /// <summary>
    /// Inserts the specified index of the IfxParameter with the specified name into the collection
    /// at the specified index.
    /// </summary>
    /// <remarks>
    /// This is inherited from DbParameterCollection.
    /// </remarks>
    /// <param name="index">The index where the parameter is to inserted within the collection.</param>
    /// <param name="value">The IfxParameter object to be inserted.</param>
    public override void Insert(int index, object value)
    {
      pdApiEntry2(1733, PD_TYPE_SINT, 0, index,
        PD_TYPE_STRING, 0, value);

      OnSchemaChanging();
      ValidateType(value);
      IfxParameter oNewParam = (IfxParameter)value;
      Validate(-1, oNewParam);
      oNewParam.Parent = this;
      ArrayList().Insert(index, oNewParam);
      // The new name is recorded at the insert position before every later entry is shifted up by
      // one. This keeps each stored position equal to the list index. A duplicate name has already
      // been rejected by Validate.
      htParams.Add(oNewParam.ParameterName.ToUpperInvariant(), index);
      for (int i = index + 1; i < items.Count; i++)
      {
        string paramName = items[i].ParameterName.ToUpperInvariant();
        htParams[paramName] = htParams[paramName] + 1;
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
      IfxCommand cmd = this.parent;
      if (cmd != null)
      {
        cmd.OnSchemaChanging();
      }
    }

    internal void OnSchemaChangingAllowActiveCommand()
    {
      this.BindingIsValid = false;
      IfxCommand cmd = this.parent;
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
        throw ADP.ParametersSourceIndex(parameterName, this, typeof(IfxParameter));
      }
      return index;
    }

    /// <summary>
    /// Removes the <see cref="IfxParameter"/> object from the <see cref="IfxParameterCollection"/>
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
    /// Removes the IfxParameter object with this index from the collection.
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
        htParams[paramName] = htParams[paramName] - 1;
      }
      items.RemoveAt(index);
      this.BindingIsValid = false;
    }

    /// <summary>
    /// Removes the IfxParameter from the collection at the specified parameter name.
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
    /// Removes the specified <see cref="IfxParameter"/> from the collection.
    /// </summary>
    /// <remarks>
    /// This is inherited from DbParameterCollection.
    /// </remarks>
    /// <param name="value">The IfxParameter object to remove from the collection</param>
    public override void Remove(object value)
    {
      pdApiEntry1(1735, PD_TYPE_STRING, 0, value);
      OnSchemaChanging();
      ValidateType(value);
      // Removal matches by reference, or by sentinel for Default and Unassigned. A parameter whose
      // name is in the collection but which is a different object is not found.
      int index = IndexOf((IfxParameter)value);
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
        throw ADP.ParametersIsParent(typeof(IfxParameter), szNewName, this);
      }
      int index = IndexOf(szOldName);
      // Only the lookup key changes. The parameter keeps its position in items.
      htParams.Remove(szOldName.ToUpperInvariant());
      htParams.Add(szNewName.ToUpperInvariant(), index);
    }

    private void Replace(int index, IfxParameter newValue)
    {
      if (items == null || 0 > index || index >= Count)
      {
        ADP.TraceException(new Exception("Replace, invalid"));
      }
      // Validate gets the target index, so a parameter already in this collection may be set back
      // into its own slot without counting as a duplicate.
      Validate(index, newValue);
      IfxParameter oldValue = items[index];
      oldValue.Parent = null;
      newValue.Parent = this;
      if (newValue.IfxTypeOutputNotSet)
      {
        newValue.IfxTypeOutput = parent.IfxTypeOutput;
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

    private void Validate(int index, IfxParameter value)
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
          throw ADP.ParametersIsNotParent(typeof(IfxParameter), value.ParameterName, this);
        }
        else if (index != IndexOf(value))
        {
          throw ADP.ParametersIsParent(typeof(IfxParameter), value.ParameterName, this);
        }
      }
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
            throw ADP.ParametersIsParent(typeof(IfxParameter), value.ParameterName, this);
          }
        }
      }
    }

    /// <summary>
    /// Adds an array of items with the IfxType and size to the IfxParameterCollection.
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
      foreach (IfxParameter value in values)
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
      this[index] = (IfxParameter)value;
    }

    protected override DbParameter GetParameter(string parameterName)
    {
      int index = RangeCheck(parameterName);
      return GetParameter(index);
    }

    protected override void SetParameter(string parameterName, DbParameter value)
    {
      int index = RangeCheck(parameterName);
      this[index] = (IfxParameter)value;
    }

    #endregion

    #region Trace Methods

    internal static uint ECF_ID_CAT_INTERNAL_API = (uint)2;
    internal static uint ECF_ID_CAT_EXTERNAL_API = (uint)3;
    internal static uint PROD_ID = (uint)3;
    internal static uint SQLT_NMP = (uint)84;
    internal static uint ECF_ID_CAT_SHIFT = 16;
    internal static uint ECF_ID_COMP_SHIFT = 19;
    internal static uint ECF_ID_PROD_SHIFT = 27;

    internal static uint PD_TYPE_BOOL = 34;
    internal static uint PD_TYPE_STRING = 6;
    internal static uint PD_TYPE_SINT = 13;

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
      return (ECF_ID_PACK(PROD_ID, SQLT_NMP,
        ECF_ID_CAT_EXTERNAL_API, fnc));
    }

    internal static uint NMP_FNC_ID(uint fnc)
    {
      return (ECF_ID_PACK(PROD_ID, SQLT_NMP,
        ECF_ID_CAT_INTERNAL_API, fnc));
    }

    internal static void pdApiEntry(uint fnc)
    {
      IfxTrace.PDEntry(NMP_API_ID(fnc));
    }

    internal static void pdApiEntry1(uint fnc, uint t1, int s1, object d1)
    {
      IfxTrace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1);
    }

    internal static void pdApiEntry2(uint fnc, uint t1, int s1, object d1,
      uint t2, int s2, object d2)
    {
      IfxTrace.PDEntry2(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2);
    }

    internal static void pdApiExit(uint fnc)
    {
      // These trace exits pass no driver handle.
      ulong hDrvr = 0;
      IfxTrace.PDExit(NMP_API_ID(fnc), 0, hDrvr);
    }

    internal static void pdApiExitRC(uint fnc, int rc)
    {
      ulong hDrvr = 0;
      IfxTrace.PDExit(NMP_API_ID(fnc), rc, hDrvr);
    }

    internal static void pdApiExit1(uint fnc, int rc, uint t1, int s1, object d1)
    {
      ulong hDrvr = 0;
      IfxTrace.PDExit1(NMP_API_ID(fnc), rc, hDrvr, t1, s1, d1);
    }

    internal static void pdFncEntry(uint fnc)
    {
      IfxTrace.PDEntry(NMP_FNC_ID(fnc));
    }

    internal static void pdFncEntry1(uint fnc, uint t1, int s1, object oData1)
    {
      // Internal functions are traced under the internal-API category. The pdApi helpers use the
      // external-API category.
      IfxTrace.PDEntry1(NMP_FNC_ID(fnc), t1, s1, oData1);
    }

    internal static void pdFncExit(uint fnc)
    {
      ulong hDrvr = 0;
      IfxTrace.PDExit(NMP_FNC_ID(fnc), 0, hDrvr);
    }

    internal static void pdFncData1(uint fnc, uint probe, uint t1, int s1, object d1)
    {
      IfxTrace.PDData1(NMP_FNC_ID(fnc), probe, t1, s1, d1);
    }

    #endregion
  }
}
