/*
 * Keeps a DB2Command's DB2Parameter objects in an ArrayList, with a Hashtable that maps each
 * upper-cased parameter name to its list position so that name lookups skip a scan. Every add,
 * insert, replace, remove and clear updates that map, sets or clears the parameter's Parent, and
 * marks the binding invalid; most of them first tell the owning command that its schema is
 * changing. Before execution, GetParamInfoList fills an array of DB2ParamInfo slots backed by one
 * native memory block. After execution, GetOutputValues reads results back through those same
 * slots, so the calls must come in that order. Dispose frees the slots and the block, and
 * DB2ParameterConverter describes a parameter as a constructor call.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;



namespace IBM.Data.DB2 
{
   //
   // .NET Data provider 
   //

   //
   // DB2ParameterCollection
   //
   /**
	* <include file='../../Common/include/IBM.Data.DB2/doc.DB2ParameterCollection.xml' path='docs/members[@name="DB2ParameterCollection"]/DB2ParameterCollection/*'/>
	*/
    [ListBindable(false)]
    public sealed class DB2ParameterCollection : MarshalByRefObject, IDataParameterCollection
    {
        /// <summary>
        /// Bytes each parameter slot asks for when it takes space from the shared native block
        /// through UseNativeBuffer.
        /// </summary>
        private const int DEFAULT_BUFFER_SIZE = 512;
        /// <summary>
        /// Bytes reserved per parameter when the shared block is sized, so n slots allocate n * 528
        /// bytes; with 3 parameters the block is 1584 bytes, and each slot asks for 512 of it.
        /// </summary>
        private const int DEFAULT_TOTAL_NATIVE_BUFFER_SIZE = 528;
        private DB2Command parent;
        /// <summary>
        /// Parameters in position order; it stays null until ArrayList() first creates it, so
        /// members that read it directly check for null first.
        /// </summary>
        private ArrayList items;
        /// <summary>
        /// Maps an upper-cased ParameterName to an index in items. Every mutation rewrites the
        /// affected entries so that each value equals that parameter's current position; a stale
        /// value would make a name lookup return the wrong parameter.
        /// </summary>
        private Hashtable htParams = new Hashtable();

        /// <summary>
        /// Native binding slots from the last GetParamInfoList call, which GetOutputValues reads.
        /// It is only replaced by a longer array or set to null by Dispose, so it can hold more
        /// entries than the current parameter count.
        /// </summary>
        private DB2ParamInfo[] m_rgParamInfo = null;
        /// <summary>
        /// Single block from nmpAllocMem, taken from the connection pool's environment memory pool.
        /// Slots that do not own their memory point into it, so it is freed only when the slot
        /// array is rebuilt or in Dispose.
        /// </summary>
        private IntPtr m_pBlockBuffer = IntPtr.Zero;

        /// <summary>
        /// Set to false by Dispose; no other member of this class writes it.
        /// </summary>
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
        /// Set to false by every add, insert, replace, remove, clear, schema-change notification
        /// and by Dispose, so it can be true only if something set it after the last such change.
        /// </summary>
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



        // constructor
        internal DB2ParameterCollection(DB2Command parent)
        {
            DB2Trace.FncEntry(DB2Function.DB2ParameterCollection);
            // The parent also supplies the DB2TypeOutput default that AddWithoutEvents and Replace
            // copy onto any parameter that has not set its own.
            this.parent = parent;

            // these allow us to convert all binary to param data with correct type and
            // char output and LOB type and LOB col length            
            DB2Trace.FncData(DB2Function.DB2ParameterCollection, DB2Trace.IN, parent.DB2TypeOutput);
            DB2Trace.FncRetcode(DB2Function.DB2ParameterCollection);
        }

        /// <summary>
        /// Does the same cleanup as Dispose() when the collection is never disposed. Dispose()
        /// suppresses this finalizer, and a repeat call finds nothing to free because the fields
        /// are already null or zero.
        /// </summary>
        ~DB2ParameterCollection()
        {
            DB2Trace.FncEntry(DB2Function.UseTheDisposeMethod);
            Dispose(false);
            DB2Trace.FncRetcode(DB2Function.UseTheDisposeMethod);
        }
        bool ICollection.IsSynchronized
        {
            get
            {
                return false;
            }
        }
        object ICollection.SyncRoot
        {
            get
            {
                return this;
            }
        }
        bool IList.IsReadOnly
        {
            get
            {
                return false;
            }
        }
        bool IList.IsFixedSize
        {
            get
            {
                return false;
            }
        }

        /**
		 * <include file='../../Common/include/IBM.Data.DB2/doc.DB2ParameterCollection.xml' path='docs/members[@name="DB2ParameterCollection"]/Item/*'/>
		 */
        object IList.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                // ValidateType throws on null or on a value that is not a DB2Parameter, so the
                // cast that follows cannot fail.
                ValidateType(value);
                this[index] = (DB2Parameter)value;
            }
        }
        object IDataParameterCollection.this[string index]
        {
            get
            {
                return this[index];
            }
            set
            {
                ValidateType(value);
                this[index] = (DB2Parameter)value;
            }
        }

        internal DB2Connection Connection
        {
            get
            {
                return parent.Connection;
            }
        }

        internal DB2Command Command
        {
            get
            {
                return parent;
            }
        }

        /**
		 * <include file='../../Common/include/IBM.Data.DB2/doc.DB2ParameterCollection.xml' path='docs/members[@name="DB2ParameterCollection"]/Count/*'/>
		 */
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public int Count
        {
            get
            {
                bool trace_on = DB2Trace.IsTraceOn();
                UInt64 cookie = 0;

                if (trace_on)
                {
                    DB2Trace.PDEntry(DB2Function.get_Count|DB2Function.DB2ParameterCollection);
                }

                // items is created lazily, so a collection that has never held a parameter reports
                // 0 instead of throwing.
                int cnt = (items != null) ? items.Count : 0;

                if (trace_on)
                {
                    DB2Trace.PDExit1(DB2Function.get_Count |DB2Function.DB2ParameterCollection, 
                                    0, 
                                    cookie,
                                    DB2Trace.INT,
                                    0,
                                    cnt);
                }
                return cnt;
            }
        }

        /// <summary>
        /// Copies the setting onto every parameter present now. Parameters added later take the
        /// parent command's value in AddWithoutEvents or Replace, and only when their own setting
        /// is unset.
        /// </summary>
        internal bool DB2TypeOutput
        {
            set
            {

                bool trace_on = DB2Trace.IsTraceOn();
                UInt64 cookie = 0;

                if (trace_on)
                {
                     DB2Trace.PDEntry1(DB2Function.set_DB2TypeOutput | DB2Function.DB2ParameterCollection, 
                                       DB2Trace.BOOL, 
                                       0, 
                                       value);

                }

                // Counting down from Count - 1 means that an empty or never-filled collection
                // skips the loop and never touches the null items list.
                int i = Count - 1;

                while (i >= 0)
                {
                    ((DB2Parameter)items[i]).DB2TypeOutput = value;
                    i--;
                }
                
                if (trace_on)
                {
                    DB2Trace.PDExit(DB2Function.set_DB2TypeOutput | DB2Function.DB2ParameterCollection, 
                                    0, 
                                    cookie);
                }
            }
	    }

        private Type ItemType
        {
            get
            {
                return typeof(DB2Parameter);
            }
        }

        /**
		 * <include file='../../Common/include/IBM.Data.DB2/doc.DB2ParameterCollection.xml' path='docs/members[@name="DB2ParameterCollection"]/Item/*'/>
		 */
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public DB2Parameter this[int index]
        {
            get {
              DB2Trace.FncEntry(DB2Function.get_Item);
              DB2Trace.FncData(DB2Function.get_Item, DB2Trace.IN, index);
              // Throws unless 0 <= index < Count; on an empty collection every index throws.
              RangeCheck(index);
              DB2Trace.FncRetcode(DB2Function.get_Item);
              return (DB2Parameter)items[index]; }
            set 
            {
              DB2Trace.FncEntry(DB2Function.set_Item);
              DB2Trace.FncData(DB2Function.set_Item, DB2Trace.IN, index);
              // The schema change is signalled before the range check, so an out-of-range set
              // still invalidates the binding and notifies the command before it throws.
              OnSchemaChanging();
              RangeCheck(index);
              Replace(index, value);
              DB2Trace.FncRetcode(DB2Function.set_Item);
            }
        }

        /**
		 * <include file='../../Common/include/IBM.Data.DB2/doc.DB2ParameterCollection.xml' path='docs/members[@name="DB2ParameterCollection"]/ItemString/*'/>
		 */
        [
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public DB2Parameter this[string parameterName]
        {
            get 
            {
                DB2Trace.FncEntry(DB2Function.get_ItemString);
                // The lookup ignores case by using the upper-cased map; an unknown name throws
                // instead of returning null.
                int index = RangeCheck(parameterName);
                DB2Trace.FncData(DB2Function.get_ItemString, DB2Trace.IN, index);                
                DB2Trace.FncRetcode(DB2Function.get_ItemString);
                return (DB2Parameter)items[index]; 
            }
            set 
            {
                DB2Trace.FncEntry(DB2Function.set_ItemString);
                // Replacing by name keeps the old parameter's position. The new parameter may
                // carry a different name, and Replace re-keys the map for it.
                int index = RangeCheck(parameterName);
                DB2Trace.FncData(DB2Function.set_ItemString, DB2Trace.IN, index);
                OnSchemaChanging();
                Replace(index, value);
                DB2Trace.FncRetcode(DB2Function.set_ItemString);
            }
        }

        // Helpers                                        

        // Extracr the paramater info from the DB2Parameter.  
        // If the _namedParamList has param count larger than the allocated
        // info structures, allocate more
        //
        // Get a list of param info structures for the current SQL statement
        internal unsafe DB2ParamInfo[] GetParamInfoList(ArrayList namedParamList)
        {
                                
            // Slot i of the result is filled from the parameter whose name is entry i of
            // namedParamList, so the order of the collection does not matter and a repeated name
            // fills several slots from the same parameter.
            int number_named=namedParamList.Count;                
            int number_items = 0;

            // The array is rebuilt only when none exists or the list needs more slots than it has;
            // otherwise the existing slots and their native memory are reused. For example, an
            // earlier array of 2 with a list of 3 causes a rebuild, while a list of 1 only
            // refreshes slot 0.
            if (m_rgParamInfo == null || namedParamList.Count > m_rgParamInfo.Length)
            {                
                DB2ParamInfo [] new_rgParamInfo = new DB2ParamInfo[namedParamList.Count];

                int res;

                // Free old memory
                if (m_pBlockBuffer != System.IntPtr.Zero)
                {
                    // The old block is released before a new one is requested, which is why every
                    // old slot that pointed into it must take new space below.
                    UnsafeNativeMethods.DB232.nmpFreeMem(m_pBlockBuffer);
                    m_pBlockBuffer = System.IntPtr.Zero;
                }
                           
                // Allocate memory 
                res = UnsafeNativeMethods.DB232.nmpAllocMem(DB2ConnPool._hEnvMemPool, number_named * DEFAULT_TOTAL_NATIVE_BUFFER_SIZE, ref m_pBlockBuffer);

                // nmpAllocMem reports success with 0; any other code is turned into an
                // OutOfMemoryException.
                if ( res != 0)
                    throw ADP.TraceException( new OutOfMemoryException() );

                // With an earlier array, the slots beyond its length are set up first and the old
                // slots after them. Both loops take space from the same cursor p, so the highest
                // new indexes get the first spans of the block.
                if (m_rgParamInfo != null)
                {
                    byte*  p =  (byte*)m_pBlockBuffer;
                    
                    //Newly added params
                    int i = new_rgParamInfo.Length - 1;
                        
                    // Runs only over indexes past the old length; for example, old length 2 and
                    // new length 4 gives i = 3, then 2.
                    for(; i >= m_rgParamInfo.Length; --i)                   
                    {
                        // Each slot records sizeof(DB2ParamInfo) and is marked as not owning
                        // memory, because its buffer lies inside m_pBlockBuffer, which Dispose
                        // frees separately from the slots.
                        new_rgParamInfo[i].iDb2ParamInfoSize = sizeof(DB2ParamInfo);

                        new_rgParamInfo[i].UseNativeBuffer(ref p, DEFAULT_BUFFER_SIZE);                     
                        new_rgParamInfo[i].bHasOwnMemory = ODBC32.SQL_FALSE;

                        // RangeCheck throws if a listed name has no parameter in the collection,
                        // so every name the statement uses must be added first.
                        number_items = RangeCheck((string)namedParamList[i]);            
                        ((DB2Parameter)items[number_items]).GetParamInfo(i,ref new_rgParamInfo[i]);              
                    }
                    
                    // old params
                    i = m_rgParamInfo.Length - 1;
                    for(; i >= 0; --i)
                    {
                        new_rgParamInfo[i].iDb2ParamInfoSize = sizeof(DB2ParamInfo);

                        // An old slot that owns a native buffer keeps that memory through
                        // ReUseNativeBuffer. Any other old slot pointed into the block that was
                        // just freed, so it takes a new span.
                        if (m_rgParamInfo[i].NativeBuffer != IntPtr.Zero 
                            && m_rgParamInfo[i].bHasOwnMemory != ODBC32.SQL_FALSE)
                            new_rgParamInfo[i].ReUseNativeBuffer(ref m_rgParamInfo[i]);
                        else                            
                        {
                            new_rgParamInfo[i].UseNativeBuffer(ref p, DEFAULT_BUFFER_SIZE);                     
                            new_rgParamInfo[i].bHasOwnMemory = ODBC32.SQL_FALSE;
                        }

                        number_items = RangeCheck((string)namedParamList[i]);            
                        ((DB2Parameter)items[number_items]).GetParamInfo(i,ref new_rgParamInfo[i]);                      
                    }
                }
                else
                {
                    byte*  p =  (byte*)m_pBlockBuffer;              
                    
                    // All new params  
                    int i = new_rgParamInfo.Length - 1;

                    for(; i >= 0; --i)
                    {
                        new_rgParamInfo[i].iDb2ParamInfoSize = sizeof(DB2ParamInfo);

                        new_rgParamInfo[i].UseNativeBuffer(ref p, DEFAULT_BUFFER_SIZE);                     
                        new_rgParamInfo[i].bHasOwnMemory = ODBC32.SQL_FALSE;

                        number_items = RangeCheck((string)namedParamList[i]);            
                        ((DB2Parameter)items[number_items]).GetParamInfo(i,ref new_rgParamInfo[i]);                      
                    }
                }                
                m_rgParamInfo = new_rgParamInfo;
            }
            else
            {                 
                // Enough slots already exist, so only slots 0 to count - 1 are refreshed from
                // current parameter values; any slots past that keep their earlier contents and
                // stay in the returned array.
                int i = number_named - 1;
                for(;i >= 0; --i)
                {   
                    number_items = RangeCheck((string)namedParamList[i]);            
                    ((DB2Parameter)items[number_items]).GetParamInfo(i,ref m_rgParamInfo[i]);                  
                }
            }
                    
            return m_rgParamInfo;            
        }

        // Get a list of param info structures for the current SQL statement
        internal unsafe DB2ParamInfo[] GetParamInfoList()
        {
            // Uses the same growth and buffer scheme as the name-driven overload, but slot i binds
            // items[i] directly, so collection order is the binding order and every parameter gets
            // a slot.
            int number_items = items.Count;

            if (m_rgParamInfo == null || number_items > m_rgParamInfo.Length)
            {                
                DB2ParamInfo[] new_rgParamInfo = new DB2ParamInfo[items.Count];
                int res;

                // Free old memory
                if (m_pBlockBuffer != System.IntPtr.Zero)
                {
                    UnsafeNativeMethods.DB232.nmpFreeMem(m_pBlockBuffer);
                    m_pBlockBuffer = System.IntPtr.Zero;
                }

                // Allocate memory 
                res = UnsafeNativeMethods.DB232.nmpAllocMem(DB2ConnPool._hEnvMemPool, number_items * DEFAULT_TOTAL_NATIVE_BUFFER_SIZE, ref m_pBlockBuffer);               
 
                if ( res != 0)
                    throw ADP.TraceException( new OutOfMemoryException() );

                if (m_rgParamInfo != null)
                {
                    byte*  p =  (byte*)m_pBlockBuffer;

                    //Newly added params
                    int i = new_rgParamInfo.Length - 1;                   
                        
                    // Only slots added since the last build; with an old array of 1 and 3 items
                    // this runs for i = 2, then 1.
                    for(; i >= m_rgParamInfo.Length; --i)                   
                    {
                        new_rgParamInfo[i].iDb2ParamInfoSize = sizeof(DB2ParamInfo);

                        new_rgParamInfo[i].UseNativeBuffer(ref p, DEFAULT_BUFFER_SIZE);                     
                        new_rgParamInfo[i].bHasOwnMemory = ODBC32.SQL_FALSE;
                        ((DB2Parameter)items[i]).GetParamInfo(i,ref new_rgParamInfo[i]);               
                    }
                    
                    // Old params
                    i = m_rgParamInfo.Length - 1;
                    for(; i >= 0; --i)
                    {
                        new_rgParamInfo[i].iDb2ParamInfoSize = sizeof(DB2ParamInfo);

                        // As in the other overload, buffers a slot owns survive the rebuild, and
                        // the rest move into the new block.
                        if (m_rgParamInfo[i].NativeBuffer != IntPtr.Zero 
                            && m_rgParamInfo[i].bHasOwnMemory != ODBC32.SQL_FALSE)
                            new_rgParamInfo[i].ReUseNativeBuffer(ref m_rgParamInfo[i]);
                        else                            
                        {
                            new_rgParamInfo[i].UseNativeBuffer(ref p, DEFAULT_BUFFER_SIZE);                     
                            new_rgParamInfo[i].bHasOwnMemory = ODBC32.SQL_FALSE;
                        }
                        ((DB2Parameter)items[i]).GetParamInfo(i,ref new_rgParamInfo[i]);                      
                    }
                }
                else
                {               
                    byte*  p =  (byte*)m_pBlockBuffer;                       

                    int i = new_rgParamInfo.Length - 1;

                    for(; i >= 0; --i)
                    {
                        new_rgParamInfo[i].iDb2ParamInfoSize = sizeof(DB2ParamInfo);
                        new_rgParamInfo[i].UseNativeBuffer(ref p, DEFAULT_BUFFER_SIZE);                     
                        new_rgParamInfo[i].bHasOwnMemory = ODBC32.SQL_FALSE;
                        ((DB2Parameter)items[i]).GetParamInfo(i,ref new_rgParamInfo[i]);                      
                    }
                }                
                m_rgParamInfo = new_rgParamInfo;
            }
            else
            {                 
                // Every item already has a slot, so values are refreshed in place and no native
                // memory is allocated or freed.
                int i = number_items - 1;
                for(;i >= 0; --i)
                {
                    // Refersh the buffer values
                    ((DB2Parameter)items[i]).GetParamInfo(i,ref m_rgParamInfo[i]);                      
                }              
            }
                    
            return m_rgParamInfo;            
        }

        // gather output parameter values
        internal void GetOutputValues()
        {            
            // Reads each parameter's output from slot i, matching the positional
            // GetParamInfoList(). That overload must have built m_rgParamInfo since the last
            // change, with at least items.Count slots.
            int i = items.Count - 1;
            while (i >= 0)
            {
                ((DB2Parameter)items[i]).GetOutputValue(ref m_rgParamInfo[i]);
                i--;
            }
        }

        // gather output parameter values      
        internal void GetOutputValues(ArrayList namedParamList)
        {
            // Mirrors the name-driven GetParamInfoList: slot i is read into the parameter named by
            // entry i, so the same list must be passed to both calls for the slots to line up.
            int number_named=namedParamList.Count;                
            int number_items=0;

            int i = number_named - 1;
           
            while (i >= 0)
            {            
                number_items = RangeCheck((string)namedParamList[i]);
                ((DB2Parameter)items[number_items]).GetOutputValue(ref m_rgParamInfo[i]);
                i--;
            }
        }


        /**
		 * <include file='../../Common/include/IBM.Data.DB2/doc.DB2ParameterCollection.xml' path='docs/members[@name="DB2ParameterCollection"]/Dispose/*'/>
		 */
        internal void Dispose(bool disposing)
        {            
            // The disposing flag is not read, so the finalizer and an explicit call do the same
            // work.
            CollectionIsBound = false;
            BindingIsValid = false;

            // Each slot first frees any memory it owns. The array is then dropped so that the next
            // GetParamInfoList builds every slot from scratch.
            if (m_rgParamInfo != null)
            {
                int i = m_rgParamInfo.Length - 1;
                while (i >= 0)
                {
                    m_rgParamInfo[i].FreeNativeMemory();                                            
                    --i;
                }           
                m_rgParamInfo = null;           
            }

            // For the Native Buffer.  Allocated directly for the collection
            // and is not owned by the DB2PatamInfo
            if (DB2ConnPool._hEnvMemPool != IntPtr.Zero)
            {
                // The block is returned only while the environment memory pool handle is non-zero;
                // otherwise the pointer is left unchanged.
                if (m_pBlockBuffer != IntPtr.Zero)
                    UnsafeNativeMethods.DB232.nmpFreeMem(m_pBlockBuffer);
                m_pBlockBuffer = IntPtr.Zero;
            }
            
        }
        /**
		 * <include file='../../Common/include/IBM.Data.DB2/doc.DB2ParameterCollection.xml' path='docs/members[@name="DB2ParameterCollection"]/Dispose/*'/>
		 */
        public void Dispose()
        {            
            Dispose(true);
            GC.SuppressFinalize(this);
        }
		
		private bool _collectionIsBound = false;
		private bool _bindingIsValid = false;

        /**
		 * <include file='../../Common/include/IBM.Data.DB2/doc.DB2ParameterCollection.xml' path='docs/members[@name="DB2ParameterCollection"]/Add/*'/>
		 */
        public int Add(object value)
        {
            // Add always appends, so Count - 1 is the position of the parameter just added.
            ValidateType(value);
            Add((DB2Parameter)value);
            return Count - 1;
        }

        /**
		 * <include file='../../Common/include/IBM.Data.DB2/doc.DB2ParameterCollection.xml' path='docs/members[@name="DB2ParameterCollection"]/AddValue/*'/>
		 */
        public DB2Parameter Add(DB2Parameter value) {
            DB2Trace.FncEntry(DB2Function.Add);
            // The command is told about the change before validation, so a rejected parameter
            // still invalidates the binding.
            OnSchemaChanging();
            AddWithoutEvents(value);
            DB2Trace.FncRetcode(DB2Function.Add);
            return value; 
        }

        /**
		 * <include file='../../Common/include/IBM.Data.DB2/doc.DB2ParameterCollection.xml' path='docs/members[@name="DB2ParameterCollection"]/AddValue/*'/>
		 */
        public DB2Parameter Add(string parameterName, object value) 
        {            
            // These convenience overloads build a new DB2Parameter and pass it through
            // Add(DB2Parameter), so the naming, parent and duplicate rules apply to them in the
            // same way.
            return Add(new DB2Parameter(parameterName, value));
        }

        /**
		 * <include file='../../Common/include/IBM.Data.DB2/doc.DB2ParameterCollection.xml' path='docs/members[@name="DB2ParameterCollection"]/AddWithValue/*'/>
		 */
        public DB2Parameter Add(string parameterName, DB2Type db2Type) 
        {            
            return Add(new DB2Parameter(parameterName, db2Type));
        }

        /**
		 * <include file='../../Common/include/IBM.Data.DB2/doc.DB2ParameterCollection.xml' path='docs/members[@name="DB2ParameterCollection"]/AddWithValue/*'/>
		 */
        public DB2Parameter Add(string parameterName, DB2Type db2Type, int size) 
        {            
            return Add(new DB2Parameter(parameterName, db2Type, size));
        }

        /**
		 * <include file='../../Common/include/IBM.Data.DB2/doc.DB2ParameterCollection.xml' path='docs/members[@name="DB2ParameterCollection"]/AddWithValue/*'/>
		 */
        public DB2Parameter Add(string parameterName, DB2Type db2Type, int size, string sourceColumn) 
        {            
            return Add(new DB2Parameter(parameterName, db2Type, size, sourceColumn));
        }

        private void AddWithoutEvents(DB2Parameter value) {
            // Index -1 rejects null, a parameter that any collection already owns, and a name
            // already in use. It also gives an unnamed parameter a generated name before that name
            // is used as a map key.
            Validate(-1, value); // will throw InvalidCastException
            value.Parent = this;

            // each parameter will need the output char conversion setting
            if (value.DB2TypeOutputNotSet)
              value.DB2TypeOutput = parent.DB2TypeOutput;

            // ArrayList.Add returns the new last position, which becomes the map value; for
            // example, adding to a collection of 2 stores 2 under the upper-cased name.
            int index = ArrayList().Add(value);
            htParams.Add(value.ParameterName.ToUpper(), index);
            BindingIsValid = false;
        }
        /**
		 * <include file='../../Common/include/IBM.Data.DB2/doc.DB2ParameterCollection.xml' path='docs/members[@name="DB2ParameterCollection"]/ArrayList/*'/>
		 */
        private ArrayList ArrayList()
        {
            // Created on first use so that CopyTo, GetEnumerator and the add paths need no null
            // check; Count and IndexOf check items directly instead.
            if (items == null)
                items = new ArrayList();            
            return items;
        }
        /**
		 * <include file='../../Common/include/IBM.Data.DB2/doc.DB2ParameterCollection.xml' path='docs/members[@name="DB2ParameterCollection"]/Contains/*'/>
		 */
        public bool Contains(string value)
        {
            // Ignores case, because IndexOf(string) goes through the upper-cased map.
            return (-1 != IndexOf(value));
        }
        /**
		 * <include file='../../Common/include/IBM.Data.DB2/doc.DB2ParameterCollection.xml' path='docs/members[@name="DB2ParameterCollection"]/Contains/*'/>
		 */
        public bool Contains(object value)
        {
            // Matches by reference through IndexOf(object): null gives false, and any object that
            // is not a DB2Parameter throws.
            return (-1 != IndexOf(value));
        }
        /**
		 * <include file='../../Common/include/IBM.Data.DB2/doc.DB2ParameterCollection.xml' path='docs/members[@name="DB2ParameterCollection"]/Clear/*'/>
		 */
        public void Clear()
        {
            DB2Trace.FncEntry(DB2Function.Clear);

            // An empty collection returns without notifying the command. Otherwise Clear uses the
            // notification variant that allows an active command, unlike the other mutators.
            if (0 < Count)
            {
                OnSchemaChangingAllowActiveCommand();
                ClearWithoutEvents();
            }
            DB2Trace.FncRetcode(DB2Function.Clear);
        }
        private void ClearWithoutEvents() {
            if (items != null) {
                int count = items.Count;
                // Each parameter is detached so it can join another collection afterwards;
                // Validate rejects a parameter whose Parent is some other collection.
                for (int i = 0; i < count; ++i) {
                    ((DB2Parameter)items[i]).Parent = null;
                }
                items.Clear();
                htParams.Clear();
                BindingIsValid = false;
            }
        }
        /**
		 * <include file='../../Common/include/IBM.Data.DB2/doc.DB2ParameterCollection.xml' path='docs/members[@name="DB2ParameterCollection"]/CopyTo/*'/>
		 */
        public void CopyTo(Array array, int index) 
        {
            // Copies in position order; if items is still null, an empty list is created first.
            ArrayList().CopyTo(array, index);
        }
        /**
		 * <include file='../../Common/include/IBM.Data.DB2/doc.DB2ParameterCollection.xml' path='docs/members[@name="DB2ParameterCollection"]/GetEnumerator/*'/>
		 */
        public IEnumerator GetEnumerator() 
        {
            return ArrayList().GetEnumerator();
        }
        /**
		 * <include file='../../Common/include/IBM.Data.DB2/doc.DB2ParameterCollection.xml' path='docs/members[@name="DB2ParameterCollection"]/IndexOf/*'/>
		 */
        public int IndexOf(string parameterName)
        {
            // Upper-cases with the current culture, the same way keys are stored, so "@id" and
            // "@ID" find the same entry; null gives -1.
            if (parameterName != null)            
            {
                string uppercaseParameterName = parameterName.ToUpper();
                if (htParams.Contains(uppercaseParameterName))
                    return (int)htParams[uppercaseParameterName];
                else
                    return -1;        
            }
            return -1;
        }
        /**
		 * <include file='../../Common/include/IBM.Data.DB2/doc.DB2ParameterCollection.xml' path='docs/members[@name="DB2ParameterCollection"]/IndexOf/*'/>
		 */
        public int IndexOf(object value) 
        {
            // Compares references with ==, so a distinct DB2Parameter with the same name is not
            // found. Null returns -1 without reaching ValidateType, while any other type throws.
            if (null != value) {
                ValidateType(value);
                if (items != null) {
                    int count = items.Count;
                    for (int i = 0; i < count; ++i) {
                        if (value == items[i]) {
                            return i;
                        }
                    }
                }
            }
            return -1;
        }
        /**
		 * <include file='../../Common/include/IBM.Data.DB2/doc.DB2ParameterCollection.xml' path='docs/members[@name="DB2ParameterCollection"]/Insert/*'/>
		 */
        public void Insert(int index, object value) 
        {
            // index is not range-checked here; ArrayList.Insert accepts 0 to Count and throws for
            // anything else before the map is updated.
            OnSchemaChanging();
            ValidateType(value);
            DB2Parameter parameter = (DB2Parameter)value;
            Validate(-1, parameter);

            parameter.Parent = this;
            ArrayList().Insert(index, parameter);

            // adjust parameters from index+1 by 1
            htParams.Add(parameter.ParameterName.ToUpper(), index);

            // Every parameter after the insertion point moved up one, so its map value goes up by
            // one; inserting X at 1 into A,B,C gives A=0, X=1, B=2, C=3. X is added before the
            // loop, which starts at index + 1, so X is not incremented.
            int count = items.Count;
            for (int i = index + 1; i < count; ++i)
            {
                string tmp = ((DB2Parameter)items[i]).ParameterName.ToUpper();
                htParams[tmp] = ((int)htParams[tmp]) + 1;
            }
            BindingIsValid = false;

        }
        internal void OnSchemaChanging() 
        {
            BindingIsValid = false;

            if (null != parent)
            {
                parent.OnSchemaChanging();
            }
        }
        
        /// <summary>
        /// Called here only by Clear; it forwards to the command's method of the same name instead
        /// of OnSchemaChanging.
        /// </summary>
        internal void OnSchemaChangingAllowActiveCommand() 
        {
            BindingIsValid = false;
            if (null != parent) {
                parent.OnSchemaChangingAllowActiveCommand();
            }
        }
        private void RangeCheck(int index) 
        {
            if ((index < 0) || (Count <= index))
                throw ADP.ParametersMappingIndex(index, this);
        }
        private int RangeCheck(string parameterName) 
        {
            // Turns a missing name into an exception, so callers can use the returned index
            // directly into items.
            int index = IndexOf(parameterName);
            if (index < 0) 
                throw ADP.ParametersSourceIndex(parameterName, this, typeof(DB2Parameter));
            
            return index;
        }
        /**
		 * <include file='../../Common/include/IBM.Data.DB2/doc.DB2ParameterCollection.xml' path='docs/members[@name="DB2ParameterCollection"]/Remove/*'/>
		 */
        public void RemoveAt(int index) 
        {
            OnSchemaChanging();
            RangeCheck(index);
            RemoveIndex(index);
        }
        private void RemoveIndex(int index) 
        {
            ((DB2Parameter)items[index]).Parent = null;

            // adjust parameters from index+1 by -1
            htParams.Remove(((DB2Parameter)items[index]).ParameterName.ToUpper());

            // Entries after the removed one move down one place; removing B from A,B,C gives A=0,
            // C=1. The map is updated before items.RemoveAt so that items[i] still names the
            // parameters being adjusted.
            int count = items.Count;
            for (int i = index + 1; i < count; ++i)
            {
                string tmp = ((DB2Parameter)items[i]).ParameterName.ToUpper();
                htParams[tmp] = ((int)htParams[tmp]) -1;
            }

            items.RemoveAt(index);
            BindingIsValid = false;
        }
        /**
		 * <include file='../../Common/include/IBM.Data.DB2/doc.DB2ParameterCollection.xml' path='docs/members[@name="DB2ParameterCollection"]/Remove/*'/>
		 */
        public void RemoveAt(string parameterName) 
        {
            OnSchemaChanging();
            int index = RangeCheck(parameterName);
            RemoveIndex(index);
        }
        /**
		 * <include file='../../Common/include/IBM.Data.DB2/doc.DB2ParameterCollection.xml' path='docs/members[@name="DB2ParameterCollection"]/Remove/*'/>
		 */
        public void Remove(object value) 
        {
            // Removal is by reference; a DB2Parameter that is not in this collection throws
            // instead of being ignored.
            OnSchemaChanging();
            ValidateType(value);
            int index = IndexOf((DB2Parameter)value);
            if (-1 != index)
            {
                RemoveIndex(index);
            }
            else 
            {
                throw ADP.CollectionRemoveInvalidObject(ItemType, this);
            }
        }

        // a change in parameter name renames the parameter
        internal void Rename(string szOldName, string szNewName)
        {
            // Even though the underlying engine will throw an exception for duplicate parameter names    
            // let us pre-empt that and throw a more appropriate exception.
            if (-1 != IndexOf(szNewName))
                throw ADP.ParametersIsParent(typeof(DB2Parameter), szNewName , this);

            // The parameter keeps its position; only the map key moves from the old upper-cased
            // name to the new one.
            int index = IndexOf(szOldName);
            htParams.Remove(szOldName.ToUpper());
            htParams.Add(szNewName.ToUpper(), index);
        }

        private void Replace(int index, DB2Parameter newValue) 
        {
            // Passing the target index lets the new parameter reuse the replaced parameter's name,
            // because that name maps to the same index, and lets a parameter be set back into its
            // own slot; any other clash throws.
            Validate(index, newValue); // will throw InvalidCastException
            DB2Parameter item = (DB2Parameter)items[index];

            item.Parent = null;
            newValue.Parent = this;
            // each parameter will need the output char conversion setting
            if (newValue.DB2TypeOutputNotSet)
              newValue.DB2TypeOutput = parent.DB2TypeOutput;

            // The old key is removed before the new one is added, so reusing the same name does
            // not collide in the Hashtable.
            htParams.Remove(item.ParameterName.ToUpper());
            htParams.Add(newValue.ParameterName.ToUpper(), index);

            items[index] = newValue;
            BindingIsValid = false;
        }

        private void ValidateType(object value) 
        {
            if (null == value) {
              throw ADP.ParameterNull("value", this, ItemType);
            }
            else if (!ItemType.IsInstanceOfType(value)) {
              throw ADP.InvalidParameterType(this, ItemType, value);
            }
        }        

        private void Validate(int index, DB2Parameter value) 
        {
            if (value == null) {
                throw ADP.ParameterNull("value", this, ItemType);
            }
            // A parameter owned by another collection is rejected. One owned by this collection
            // passes only at its own position, so adding it again with index -1 throws.
            if (value.Parent != null) {
                if (this != value.Parent) {
                    throw ADP.ParametersIsNotParent(typeof(DB2Parameter), value.ParameterName, this);                
                }
                if (index != IndexOf(value)) {
                    throw ADP.ParametersIsParent(typeof(DB2Parameter), value.ParameterName, this);
                }
            }

            string name = value.ParameterName;
            // When ADP.IsEmpty reports the name as empty, the parameter gets the first free
            // Parameter<n>, counting from 1; with Parameter1 and Parameter2 taken, it becomes
            // Parameter3. index serves as the counter here, so generated names skip the clash
            // check below.
            if (ADP.IsEmpty(name)) { // generate a name
                index = 1; // 1 based
                do {
                    name = "Parameter" + index.ToString();
                    index++;
                } while (-1 != IndexOf(name));
                value.ParameterName = name;
            }
            else { // ensure no name conflicts                
                // count is the position where the name is already used; a clash is allowed only at
                // the position being validated, which is how Replace can keep the same name.
                int count = IndexOf(name);
                if (-1 != count && count != index) {
                   throw ADP.ParametersIsParent(typeof(DB2Parameter), value.ParameterName, this);
                }
            }            
        }
	}

	/// <summary>
	/// Lets design-time serialization describe a DB2Parameter as a constructor plus arguments,
	/// choosing the shortest public constructor that carries every property set away from its
	/// default.
	/// </summary>
	sealed internal class DB2ParameterConverter :  ExpandableObjectConverter 
	{
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) 
        {
            DB2Trace.ApiEntry(DB2Api.CanConvertTo);
            DB2Trace.ApiData(DB2Api.CanConvertTo, DB2Trace.IN, destinationType);
            
            bool result;
            
            // InstanceDescriptor is accepted in addition to whatever ExpandableObjectConverter
            // already supports.
            if (destinationType == typeof(InstanceDescriptor))
            {
                result = true;
            }
            else 
            {
                result = base.CanConvertTo(context, destinationType);
            }

            DB2Trace.ApiRetcode(DB2Api.CanConvertTo, result);    
            return result;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) 
        {                         
            object result = null;
            DB2Trace.ApiEntry(DB2Api.ConvertTo);
            DB2Trace.ApiData(DB2Api.ConvertTo, DB2Trace.IN, destinationType);
            if (null == destinationType) 
            {
                throw ADP.ArgumentNull("destinationType");
            }
            if ((destinationType == typeof(InstanceDescriptor)) && (value is DB2Parameter)) 
            {
            
                DB2Parameter p = (DB2Parameter)value;
                // Bits mark properties away from their defaults: 1 a type other than Char, 2 a
                // non-zero size, 4 a source column, 8 a value, and 16 any change to direction,
                // nullability, precision, scale or source version.
                int flags = 0;    
                if (DB2Type.Char != p.DB2Type)      flags |= 1;
                if (0 != p.Size)                    flags |= 2;
                if (!ADP.IsEmpty(p.SourceColumn))   flags |= 4;
                if (null != p.Value)                flags |= 8;    
                if ((ParameterDirection.Input != p.Direction) ||
                    p.IsNullable || p.Precision != 0 || p.Scale != 0 ||
                    DataRowVersion.Current != p.SourceVersion)
                                                    flags |= 16;
                
                Type[] ctorParams;                    
                object[] ctorValues;
                // Each case picks the shortest constructor that covers the set bits. A type of
                // Integer with Size 4 gives 1|2 = 3, so (name, type, size); a value alone with
                // type Char gives 8, so (name, value). A value plus a non-Char type gives 9, and
                // any flags with bit 16 go to the ten-argument default.
                switch(flags)
                {
                case 0:
                case 1:
                    ctorParams = new Type[] { typeof(string), typeof(DB2Type) };
                    ctorValues = new object[] { p.ParameterName, p.DB2Type };
                    break;
                case 2:
                case 3:
                    ctorParams = new Type[] { typeof(string), typeof(DB2Type), typeof(int) };
                    ctorValues = new object[] { p.ParameterName, p.DB2Type, p.Size };
                    break;
                case 4:
                case 5:
                case 6:
                case 7:
                    ctorParams = new Type[] { typeof(string), typeof(DB2Type), 
                                              typeof(int), typeof(string) };
                    ctorValues = new object[] { p.ParameterName, p.DB2Type, p.Size, 
                                                p.SourceColumn };
                    break;
                case 8:
                    ctorParams = new Type[] { typeof(string), typeof(object) };
                    ctorValues = new object[] { p.ParameterName, p.Value };
                    break;
                default:
                    ctorParams = new Type[] { typeof(string), typeof(DB2Type),
                                              typeof(int), 
                                              typeof(ParameterDirection), typeof(bool),
                                              typeof(byte), typeof(byte),
                                              typeof(string),
                                              typeof(DataRowVersion), typeof(object) };
                    ctorValues = new object[] { p.ParameterName, p.DB2Type,
                                                p.Size, 
                                                p.Direction, p.IsNullable, 
                                                p.Precision, p.Scale, 
                                                p.SourceColumn, 
                                                p.SourceVersion, p.Value };
                    break;                        
                }

                // GetConstructor returns null when DB2Parameter has no public constructor with
                // exactly these types; result then stays null, and the base conversion is used
                // instead.
                ConstructorInfo ctor = typeof(DB2Parameter).GetConstructor(ctorParams);
                if (null != ctor) 
                {
                    result = new InstanceDescriptor(ctor, ctorValues);
                }
            }

            if (null == result) 
            {
                result = base.ConvertTo(context, culture, value, destinationType);
            }

            DB2Trace.ApiRetcode(DB2Api.ConvertTo); 
            return result;
        }

	}
}
