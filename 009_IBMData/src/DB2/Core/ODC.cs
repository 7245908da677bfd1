/*
 * Builds the exceptions the DB2 provider raises. Each factory looks up a named resource message
 * for the current culture, fills in any placeholder from its argument, and wraps the text with an
 * inherited ADP helper: Argument, InvalidOperation, DataProvider or ArgumentOutOfRange. The
 * factories return the exception rather than throwing it, so callers write throw ODC.Name().
 */
using System;
using System.Globalization;
using System.Resources;

// Odbc Driver

namespace IBM.Data.DB2
{
  internal sealed class ODC : ADP
  {
    /// <summary>
    /// Built from the current culture's name, so every message below is localized to the caller's
    /// current culture.
    /// </summary>
    internal static CultureInfo GetCultureInfo() 
    {
      // Each call makes a new CultureInfo from the current culture's name, and every factory below
      // calls this once per message.
      return new CultureInfo(System.Globalization.CultureInfo.CurrentCulture.Name);
    }

    internal const string Pwd = "pwd";

    internal static Exception UnknownSQLType(DB232.SQL_TYPE sqltype)
    { 
      return Argument(Res.GetString(GetCultureInfo(), "DB2_UnknownSQLType", new string[] { sqltype.ToString() })); 
    }
    internal static Exception ConnectionStringTooLong()
    { 
      // The limit in the message is the literal 1024.
      return Argument(Res.GetString(GetCultureInfo(), "DB2Connection_ConnectionStringTooLong", new string[] { 1024.ToString() })); 
    }
    internal static Exception UnknownURTType(Type type)
    { 
      return Argument(Res.GetString(GetCultureInfo(), "DB2_UnknownURTType")); 
    }
    internal static Exception InvalidXmlCommandType(DB2XmlCommandType value)
    { 
      // Casting to int puts the number into the message, so a value of 2 shows as "2", not as an
      // enum member name.
      return Argument(Res.GetString(GetCultureInfo(), "DB2_InvalidXmlCommandType", new string[] { ((int)value).ToString() })); 
    }
    internal static Exception InvalidHandle()
    { 
      return Argument(Res.GetString(GetCultureInfo(), "DB2_InvalidHandle")); 
    }
    internal static Exception UnsupportedCommandTypeTableDirect()
    { 
      return Argument(Res.GetString(GetCultureInfo(), "DB2_UnsupportedCommandTypeTableDirect")); 
    }

    internal static Exception NegativeArgument()
    { 
      return Argument(Res.GetString(GetCultureInfo(), "DB2_NegativeArgument")); 
    }
    internal static Exception InvalidArgument()
    { 
      return Argument(Res.GetString(GetCultureInfo(), "DB2_InvalidArgument")); 
    }
    internal static Exception CantSetPropertyOnOpenConnection()
    { 
       return InvalidOperation(Res.GetString(GetCultureInfo(), "DB2_CantSetPropertyOnOpenConnection")); 
    }
    internal static Exception UnsupportedIsolationLevel(System.Data.IsolationLevel isolevel)
    { 
      return Argument(Res.GetString(GetCultureInfo(), "DB2_UnsupportedIsolationLevel", new string[] { isolevel.ToString() })); 
    }
    internal static Exception CantEnableConnectionpooling(DB232.RETCODE retcode)
    { 
      // DB232.ConvertRetcodeToString turns the return code into text before it goes into the
      // message.
      return ADP.DataProvider(Res.GetString(GetCultureInfo(), "DB2_CantEnableConnectionpooling", new string[] { DB232.ConvertRetcodeToString(retcode) })); 
    }
    internal static Exception CantAllocateEnvironmentHandle(DB232.RETCODE retcode)
    { 
      return DataProvider(Res.GetString(GetCultureInfo(), "DB2_CantAllocateEnvironmentHandle", new string[] { DB232.ConvertRetcodeToString(retcode) })); 
    }
    /// <summary>
    /// Uses the same resource key as the System.Data.IsolationLevel overload but is wrapped as a
    /// DataProvider error, not an Argument error, so a caller catching by exception type sees the
    /// two differently.
    /// </summary>
    internal static Exception UnsupportedIsolationLevel(DB232.SQL_ISOLATION isolevel)
    { 
      return DataProvider(Res.GetString(GetCultureInfo(), "DB2_UnsupportedIsolationLevel", new string[] { isolevel.ToString() })); 
    }
    internal static Exception NotInTransaction()
    { 
      return InvalidOperation(Res.GetString(GetCultureInfo(), "DB2_NotInTransaction")); 
    }

    internal static Exception UnknownSQLCType(DB232.SQL_C sqlctype)
    { 
      return Argument(Res.GetString(GetCultureInfo(), "DB2_UnknownSQLCType", new string[] { sqlctype.ToString() })); 
    }

    /// <summary>
    /// Unlike the other unknown-type factories, this one is wrapped as ArgumentOutOfRange, and the
    /// enum is shown as its numeric value.
    /// </summary>
    internal static Exception UnknownDB2Type(DB2Type db2type)
    { 
      return ArgumentOutOfRange(Res.GetString(GetCultureInfo(), "DB2_UnknownDB2Type", new string[] { ((int)db2type).ToString() })); 
    }
  } // ODC

} // IBM.Data.DB2
