/*
 * Keeps a command's parameters in one ordered list and exposes them by position and by name.
 * Adding, inserting and setting through object or DbParameter go through Cast, which rejects
 * anything that is not an iDB2Parameter. The indexers and both RemoveAt overloads go through
 * RangeCheck, which turns a bad index or unknown name into IndexOutOfRangeException. Name lookups
 * scan the list linearly through IndexOf(string), so position in the list is the only stored
 * state.
 */
namespace IBM.Data.DB2.iSeries
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.Common;

    /// <summary>
    /// The parameters of an iDB2Command; they are bound to @name markers by name, to ? markers by
    /// position.
    /// </summary>
    [ListBindable(false)]
    public sealed class iDB2ParameterCollection : DbParameterCollection
    {
        /// <summary>
        /// Order here is the order Add and Insert produce, and the indexes returned by Add and
        /// IndexOf are positions in this list.
        /// </summary>
        private List<iDB2Parameter> items = new List<iDB2Parameter>();

        public iDB2ParameterCollection()
        {
        }

        public override int Count { get { return items.Count; } }
        public override bool IsFixedSize { get { return false; } }
        public override bool IsReadOnly { get { return false; } }
        public override bool IsSynchronized { get { return false; } }
        /// <summary>
        /// SyncRoot is the collection itself while IsSynchronized is false, so callers sharing it
        /// across threads must lock it themselves.
        /// </summary>
        public override object SyncRoot { get { return this; } }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new iDB2Parameter this[int index]
        {
            // RangeCheck throws IndexOutOfRangeException with the provider message instead of the
            // ArgumentOutOfRangeException the list would throw.
            get { return items[RangeCheck(index)]; }
            set { items[RangeCheck(index)] = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new iDB2Parameter this[string parameterName]
        {
            // With duplicate names, only the first match is read or replaced.
            get { return items[RangeCheck(parameterName)]; }
            set { items[RangeCheck(parameterName)] = value; }
        }

        public iDB2Parameter Add(iDB2Parameter value)
        {
            // Duplicates are not checked, so adding the same object or name twice keeps both
            // entries.
            if (value == null)
                throw new ArgumentNullException("value");
            items.Add(value);
            return value;
        }

        public iDB2Parameter Add(string parameterName, object value)
        {
            return Add(new iDB2Parameter(parameterName, value));
        }

        public override int Add(object value)
        {
            Add(Cast(value));
            // The new item is last, so after adding a third item the index returned is 2.
            return items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            // Items are added one at a time, so a bad element throws after the earlier elements
            // have already been added.
            foreach (object v in values)
                Add(Cast(v));
        }

        public override void Clear()
        {
            items.Clear();
        }

        public override bool Contains(object value)
        {
            return IndexOf(value) >= 0;
        }

        public override bool Contains(string value)
        {
            return IndexOf(value) >= 0;
        }

        public override void CopyTo(Array array, int index)
        {
            ((ICollection)items).CopyTo(array, index);
        }

        public override IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        public override int IndexOf(object value)
        {
            iDB2Parameter p = value as iDB2Parameter;
            // A null or non-parameter value yields -1 instead of throwing.
            return (p == null) ? -1 : items.IndexOf(p);
        }

        /// <summary>Names compare without case, as the server treats unquoted names.</summary>
        public override int IndexOf(string parameterName)
        {
            for (int i = 0; i < items.Count; i++)
            {
                // The first match wins, so with "@ID" and "@id" both present only the earlier one
                // is found.
                if (String.Compare(items[i].ParameterName, parameterName, StringComparison.OrdinalIgnoreCase) == 0)
                    return i;
            }
            return -1;
        }

        public override void Insert(int index, object value)
        {
            // No RangeCheck here; an index equal to Count appends, and a larger one makes the list
            // throw ArgumentOutOfRangeException.
            items.Insert(index, Cast(value));
        }

        public override void Remove(object value)
        {
            int i = IndexOf(value);
            // A value that is not present is an error here, unlike List.Remove, which just returns
            // false.
            if (i < 0)
                throw new ArgumentException(MPResourceManager.ParameterOutOfRange, "value");
            items.RemoveAt(i);
        }

        public override void RemoveAt(int index)
        {
            items.RemoveAt(RangeCheck(index));
        }

        public override void RemoveAt(string parameterName)
        {
            items.RemoveAt(RangeCheck(parameterName));
        }

        protected override DbParameter GetParameter(int index)
        {
            return this[index];
        }

        protected override DbParameter GetParameter(string parameterName)
        {
            return this[parameterName];
        }

        protected override void SetParameter(int index, DbParameter value)
        {
            // Cast runs before the indexer, so a wrong type throws InvalidCastException even when
            // the index is also bad.
            this[index] = Cast(value);
        }

        protected override void SetParameter(string parameterName, DbParameter value)
        {
            this[parameterName] = Cast(value);
        }

        private static iDB2Parameter Cast(object value)
        {
            iDB2Parameter p = value as iDB2Parameter;
            // Null also fails the as-cast, so through these paths null is reported as a wrong
            // type, not with ArgumentNullException.
            if (p == null)
                throw new InvalidCastException(MPResourceManager.ObjectTypeNotCorrect(typeof(iDB2Parameter).ToString()));
            return p;
        }

        private int RangeCheck(int index)
        {
            if (index < 0 || index >= items.Count)
                throw new IndexOutOfRangeException(MPResourceManager.ParameterOutOfRange);
            return index;
        }

        private int RangeCheck(string parameterName)
        {
            int i = IndexOf(parameterName);
            if (i < 0)
                throw new IndexOutOfRangeException(MPResourceManager.ParameterOutOfRange);
            return i;
        }
    }
}
