using System;
using System.Collections;


namespace IBM.Data.DB2
{
    /// <summary>
    /// Container for list of DB2Error objects
    /// </summary>
	[Serializable]
    public sealed class DB2ErrorCollection : ICollection
    {
        private const int API_DB2ERRORCOL_CTOR = 191;

        ArrayList _items = new ArrayList();
        /// <summary>
        /// Added to each error's row number when the error is added, so row numbers can be shifted
        /// for a batch.
        /// </summary>
        int _iRowNumberOffset = 0;

        internal DB2ErrorCollection()
        {
            DB2Trace.ApiEntry(API_DB2ERRORCOL_CTOR);
            DB2Trace.ApiRetcode(API_DB2ERRORCOL_CTOR);
        }

        internal int RowNumberOffset
        {
            set { _iRowNumberOffset = value; }
        }

        object ICollection.SyncRoot
        {
            get { return this; }
        }

        bool ICollection.IsSynchronized
        {
            get { return false; }
        }

        /// <summary>
        /// The number of DB2Error objects in this collection
        /// </summary>
        public Int32 Count
        {
            get { return _items.Count; }
        }

        /// <summary>
        /// Accesses the errors inside the collection
        /// </summary>
        public DB2Error this[int i]
        {
            get { return (DB2Error)_items[i]; }
        }

        /// <summary>
        /// The offset is added to the error object itself, so adding the same error twice shifts it
        /// twice. An error with row -1 comes out as offset - 1.
        /// </summary>
        internal void Add(DB2Error error)
        {
            error._iRowNumber += _iRowNumberOffset;
            _items.Add(error);
        }

        /// <summary>
        /// Copies all contained items fromt his collection
        /// </summary>
        public void CopyTo(Array array, Int32 i)
        {
            _items.CopyTo(array, i);
        }

        /// <summary>
        /// Creates an enumerator that will enumerate all items in the collection
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        /// <summary>
        /// Empties the collection
        /// </summary>
        public void Clear()
        {
            // Clearing also resets the offset, so errors added afterwards are not shifted.
            _iRowNumberOffset = 0;
            _items.Clear();
        }

		/// <summary>
		/// Verify if error collection contains an error indicating that a function not
        /// supported error was received because cursor is not dynamic.
		/// </summary>
		/// <returns></returns>
		internal Boolean ContainsCanNotGetScrollableCursorError
		{
			get 
			{
				// Each Contains* property is true if any one stored error matches; an empty
				// collection gives false.
				foreach (DB2Error dbce in this) 
				{
					if (dbce.IsACanNotGetScrollableCursorError ) 
						return true;
				}
				return false;
			}
		}

        internal Boolean ContainsUpdateDeleteConcurrencyViolation
        {
            get
            {
                foreach (DB2Error dbce in this)
                {
                    if (dbce.IsUpdateDeleteConcurrencyViolation)
                        return true;
                }
                return false;
            }
        }

        internal Boolean ContainsProcessingCanceled
        {
            get
            {
                foreach (DB2Error dbce in this)
                {
                    if (dbce.IsProcessingCanceled)
                        return true;
                }
                return false;
            }

        }
    }
}
