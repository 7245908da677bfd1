using System;

namespace IBM.Data.Prireria
{
  /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataCollectionNames"]/IfxMetaDataCollectionNames/*'/>
  public sealed class IfxMetaDataCollectionNames
  {
    /// <summary>
    /// Only used internally - not part of public API.
    /// </summary>
    public IfxMetaDataCollectionNames()
    {
    }

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataCollectionNames"]/MetaDataCollections/*'/>
    public static readonly String MetaDataCollections = System.Data.Common.DbMetaDataCollectionNames.MetaDataCollections;

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataCollectionNames"]/DataSourceInformation/*'/>
    public static readonly String DataSourceInformation = System.Data.Common.DbMetaDataCollectionNames.DataSourceInformation;

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataCollectionNames"]/DataTypes/*'/>
    public static readonly String DataTypes = System.Data.Common.DbMetaDataCollectionNames.DataTypes;

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataCollectionNames"]/Restrictions/*'/>
    public static readonly String Restrictions = System.Data.Common.DbMetaDataCollectionNames.Restrictions;

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataCollectionNames"]/ReservedWords/*'/>
    public static readonly String ReservedWords = System.Data.Common.DbMetaDataCollectionNames.ReservedWords;
    

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataCollectionNames"]/Procedures/*'/>
    public static readonly String Procedures = "Procedures";

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataCollectionNames"]/ProcedureParameters/*'/>
    public static readonly String ProcedureParameters = "ProcedureParameters";

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataCollectionNames"]/Tables/*'/>
    public static readonly String Tables = "Tables";

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataCollectionNames"]/Columns/*'/>
    public static readonly String Columns = "Columns";

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataCollectionNames"]/ColumnPrivileges/*'/>
    public static readonly String ColumnPrivileges = "ColumnPrivileges";

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataCollectionNames"]/TablePrivileges/*'/>
    public static readonly String TablePrivileges = "TablePrivileges";

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataCollectionNames"]/PrimaryKeys/*'/>
    public static readonly String PrimaryKeys = "PrimaryKeys";

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataCollectionNames"]/ForeignKeys/*'/>
    public static readonly String ForeignKeys = "ForeignKeys";

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataCollectionNames"]/Indexes/*'/>
    public static readonly String Indexes = "Indexes";

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataCollectionNames"]/Schemas/*'/>
    public static readonly String Schemas = "Schemas";

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataCollectionNames"]/Catalogs/*'/>
    public static readonly String Catalogs = "Catalogs";
  }
}
