/*
 * Holds a statement's columns and finds a column's position by name, ignoring case with ordinal
 * comparison. The name is stored in a field first, because the predicate reads it from there.
 */
using System;
using System.Collections.Generic;

namespace IBM.Data.U2.Ucinet
{
    internal sealed class UciColumnCollection : List<UciColumn>
    {
        private string m_ColName = string.Empty;

        public delegate void Action<UciColumn>(UciColumn obj);

        public int FindColumnIndex(string pColName)
        {
            this.m_ColName = pColName;
            return this.FindIndex(new Predicate<UciColumn>(this.FindPredicate));
        }

        public bool FindPredicate(UciColumn obj)
        {
            // A column whose Name is null throws NullReferenceException here. Otherwise, FindIndex
            // returns -1 when no column matches.
            if (obj.Name.Equals(this.m_ColName, StringComparison.OrdinalIgnoreCase))  
            {
                return true;
            }
            return false;
        }
    }
}
