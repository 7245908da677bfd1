/*
 * Names of the metadata collections, each string equal to its member name. The first five are
 * const, so their values are copied into any code that uses them when it is compiled; the rest are
 * static readonly fields, read when the program runs.
 */
using System;

namespace IBM.Data.DB2 {
  public sealed class DB2MetaDataCollectionNames {
    public const String MetaDataCollections   = "MetaDataCollections";
    public const String DataSourceInformation = "DataSourceInformation";
    public const String DataTypes             = "DataTypes";
    public const String Restrictions          = "Restrictions";
    public const String ReservedWords         = "ReservedWords";
    /// <summary>
    /// From here on, the fields are static readonly rather than const.
    /// </summary>
    public static readonly String Procedures          = "Procedures";
    public static readonly String ProcedureParameters = "ProcedureParameters";
    public static readonly String Tables              = "Tables";
    public static readonly String Columns             = "Columns";
    public static readonly String ColumnPrivileges    = "ColumnPrivileges";
    public static readonly String TablePrivileges     = "TablePrivileges";
    public static readonly String PrimaryKeys         = "PrimaryKeys";
    public static readonly String ForeignKeys         = "ForeignKeys";
    public static readonly String Indexes             = "Indexes";
    public static readonly String Schemas             = "Schemas";
    public static readonly String Catalogs            = "Catalogs";    
  }
}
