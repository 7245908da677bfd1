using System;

namespace IBM.Data.DB2
{
    // DbSchemaInfo
    //
    // This class provides the schema information and datatype information
    // that is converted to CLI type in the binding step.
    //
    // An array of dbSchemaInfo is created in DB2Command. The array is the
    // same size as @PARAM::Direction, the user supplied array of param objects.
    //
    internal sealed class DbSchemaInfo
    {
        public string _name = null; // name of the typemap string, i.e. "GUID"
        public string _typename = null; // name of type if param.typename is used
        public System.Type _type = null; // the type info taken from value, if any
        public object _dbtype = null; // the db2 specific typeid

        /// <summary>
        /// Every field starts null and the constructor sets none of them, so any field may still be
        /// null when read.
        /// </summary>
        public DbSchemaInfo()
        {
        }
    }
}
