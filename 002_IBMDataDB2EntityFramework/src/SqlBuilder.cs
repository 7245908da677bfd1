/*
 * Collects SQL as an ordered list of strings and nested fragments, then WriteSql writes them out
 * in order and recurses into the nested fragments. The list is created only when sqlFragments is
 * first read, so a builder that was never appended to holds no list and reports IsEmpty.
 * GetStringValue and GetSqlStatement look at the first one or two entries to get back a single
 * string or a select statement held inside the builder.
 */
namespace IBM.Data.DB2.EntityFramework
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;

    /// <summary>
    /// Class that wraps a SQL statement and keeps track of nested sets 
    /// that are used for writing a select statement.
    /// </summary>
    internal sealed class SqlBuilder : ISqlFragment
    {
        /// <summary>
        /// Stays null until the sqlFragments property is first read.
        /// </summary>
        private List<object> _sqlFragments;

        internal List<object> sqlFragments
        {
            get
            {
                if (null == _sqlFragments)
                {
                    _sqlFragments = new List<object>();
                }
                return (_sqlFragments);
            }
        }

        #region ISqlFragment Members

        public void Append(object s)
        {
            Debug.Assert(null != s);
            sqlFragments.Add(s);
        }

        public void AppendLine()
        {
            // Adds a CRLF string fragment, which is written out as-is like any other string.
            sqlFragments.Add("\r\n");
        }

        public bool IsEmpty
        {
            get { return (null == _sqlFragments) || (0 == _sqlFragments.Count); }
        }

        public void WriteSql(SqlWriter writer, SqlGenerator sqlGenerator)
        {
            if (null != _sqlFragments)
            {
                foreach (object fragment in _sqlFragments)
                {

                    // Strings are written as they are; anything else must be an ISqlFragment, and
                    // any other object type makes the loop throw InvalidOperationException.
                    string sqlString = fragment as string;
                    if (null != sqlString)
                    {
                        writer.Write(sqlString);
                        continue;
                    }

                    ISqlFragment sqlFragment = fragment as ISqlFragment;
                    if (null != sqlFragment)
                    {
                        sqlFragment.WriteSql(writer, sqlGenerator);
                        continue;
                    }

                    throw new InvalidOperationException();
                }
            }
        }

        public string GetStringValue()
        {
            // Only a list with one entry gives a value: a string is returned directly, a nested
            // SqlBuilder is unwrapped recursively, and anything else gives null.
            if (_sqlFragments.Count == 1)
            {
                if (_sqlFragments[0] is string)
                {
                    return _sqlFragments[0] as string;
                }
                if (_sqlFragments[0] is SqlBuilder)
                {
                    return ((_sqlFragments[0]) as SqlBuilder).GetStringValue();
                }
                
            }
            return null;
        }

        public SqlSelectStatement GetSqlStatement()
        {
            if (!this.IsEmpty)
            {
                if (_sqlFragments[0] is SqlSelectStatement)
                {
                    return _sqlFragments[0] as SqlSelectStatement;
                }
                // Handles a first string that contains an opening parenthesis and is followed by a
                // select statement, e.g. ["(", stmt], and returns the statement in second
                // position.
                if (_sqlFragments[0] is string)
                {
                    // find select statement in the sqlFragments list
                    if ((_sqlFragments[0] as string).IndexOf("(") != -1 
                            && _sqlFragments.Count > 1 
                            && _sqlFragments[1] is SqlSelectStatement)
                    {
                        return _sqlFragments[1] as SqlSelectStatement;
                    }
                }
            }
            return null;
        }
        #endregion

    }

}
