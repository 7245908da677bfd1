/*
 * Exceptions thrown by the DB2Types structs: DB2TypeException derives from SystemException, and
 * its three subclasses load default messages from resource keys through Res.GetString.
 */
using System;
using System.Text;
using IBM.Data.DB2;

namespace IBM.Data.DB2Types
{
    /// <summary>
    /// All constructors are internal, so code outside this assembly can catch these exceptions but
    /// cannot create them.
    /// </summary>
    public class DB2TypeException : SystemException
    {
        internal DB2TypeException(string message) : base(message) { }
    }

    public class DB2NullValueException : DB2TypeException
    {
        internal DB2NullValueException() : base(Res.GetString("DB2Types_NullValue")) { }
        internal DB2NullValueException(string message) : base(message) { }
    }

    public class DB2TruncateException : DB2TypeException
    {
        internal DB2TruncateException() : base(Res.GetString("DB2Types_TruncateValue")) { }
        internal DB2TruncateException(string message) : base(message) { }
    }

    public class DB2FormatException : DB2TypeException
    {
        internal DB2FormatException() : base(Res.GetString("DB2Types_InvalidFormat")) { }
        internal DB2FormatException(string message) : base(message) { }
    }
}
