namespace IBM.Data.Prireria
{
  /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataColumnNames"]/IfxMetaDataColumnNames/*'/>
  public sealed class IfxMetaDataColumnNames
  {
    /// <summary>
    /// Only used internally - not part of public API.
    /// </summary>
    public IfxMetaDataColumnNames()
    {
    }

    // Columns for MetaDataCollections 
    // Note: this is already defined in System.Data.Common.DbMetaDataColumnNames

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataColumnNames"]/CollectionName/*'/>
    public static readonly string CollectionName = System.Data.Common.DbMetaDataColumnNames.CollectionName;

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataColumnNames"]/NumberOfRestrictions/*'/>
    public static readonly string NumberOfRestrictions = System.Data.Common.DbMetaDataColumnNames.NumberOfRestrictions;

    // Columns for DataSourceInformation
    // Note: this is already defined in System.Data.Common.DbMetaDataColumnNames

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataColumnNames"]/CompositeIdentifierSeparatorPattern/*'/>
    public static readonly string CompositeIdentifierSeparatorPattern = System.Data.Common.DbMetaDataColumnNames.CompositeIdentifierSeparatorPattern;

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataColumnNames"]/DataSourceProductName/*'/>
    public static readonly string DataSourceProductName = System.Data.Common.DbMetaDataColumnNames.DataSourceProductName;

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataColumnNames"]/DataSourceProductVersion/*'/>
    public static readonly string DataSourceProductVersion = System.Data.Common.DbMetaDataColumnNames.DataSourceProductVersion;

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataColumnNames"]/DataSourceProductVersionNormalized/*'/>
    public static readonly string DataSourceProductVersionNormalized = System.Data.Common.DbMetaDataColumnNames.DataSourceProductVersionNormalized;

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataColumnNames"]/GroupByBehavior/*'/>
    public static readonly string GroupByBehavior = System.Data.Common.DbMetaDataColumnNames.GroupByBehavior;

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataColumnNames"]/IdentifierPattern/*'/>
    public static readonly string IdentifierPattern = System.Data.Common.DbMetaDataColumnNames.IdentifierPattern;

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataColumnNames"]/IdentifierCase/*'/>
    public static readonly string IdentifierCase = System.Data.Common.DbMetaDataColumnNames.IdentifierCase;

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataColumnNames"]/OrderByColumnsInSelect/*'/>
    public static readonly string OrderByColumnsInSelect = System.Data.Common.DbMetaDataColumnNames.OrderByColumnsInSelect;

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataColumnNames"]/ParameterMarkerFormat/*'/>
    public static readonly string ParameterMarkerFormat = System.Data.Common.DbMetaDataColumnNames.ParameterMarkerFormat;

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataColumnNames"]/ParameterMarkerPattern/*'/>
    public static readonly string ParameterMarkerPattern = System.Data.Common.DbMetaDataColumnNames.ParameterMarkerPattern;

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataColumnNames"]/ParameterNameMaxLength/*'/>
    public static readonly string ParameterNameMaxLength = System.Data.Common.DbMetaDataColumnNames.ParameterNameMaxLength;

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataColumnNames"]/ParameterNamePattern/*'/>
    public static readonly string ParameterNamePattern = System.Data.Common.DbMetaDataColumnNames.ParameterNamePattern;

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataColumnNames"]/QuotedIdentifierPattern/*'/>
    public static readonly string QuotedIdentifierPattern = System.Data.Common.DbMetaDataColumnNames.QuotedIdentifierPattern;

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataColumnNames"]/QuotedIdentifierCase/*'/>
    public static readonly string QuotedIdentifierCase = System.Data.Common.DbMetaDataColumnNames.QuotedIdentifierCase;

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataColumnNames"]/StatementSeparatorPattern/*'/>
    public static readonly string StatementSeparatorPattern = System.Data.Common.DbMetaDataColumnNames.StatementSeparatorPattern;

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataColumnNames"]/StringLiteralPattern/*'/>
    public static readonly string StringLiteralPattern = System.Data.Common.DbMetaDataColumnNames.StringLiteralPattern;

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataColumnNames"]/SupportedJoinOperators/*'/>
    public static readonly string SupportedJoinOperators = System.Data.Common.DbMetaDataColumnNames.SupportedJoinOperators;

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataColumnNames"]/ReservedWord/*'/>
    public static readonly string ReservedWord = System.Data.Common.DbMetaDataColumnNames.ReservedWord;

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataColumnNames"]/TableCatalog/*'/>
    public static readonly string TableCatalog = "TABLE_CATALOG";
    
    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataColumnNames"]/TableSchema/*'/>
    public static readonly string TableSchema = "TABLE_SCHEMA";

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataColumnNames"]/TableName/*'/>
    public static readonly string TableName = "TABLE_NAME";
    
    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataColumnNames"]/TableType/*'/>
    public static readonly string TableType = "TABLE_TYPE";

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataColumnNames"]/Remarks/*'/>
    public static readonly string Remarks = "REMARKS";

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataColumnNames"]/PKCATALOG_NAME/*'/>
    public static readonly string PKCATALOG_NAME = "PKCATALOG_NAME";
    
    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataColumnNames"]/PKSCHEMA_NAME/*'/>
    public static readonly string PKSCHEMA_NAME = "PKSCHEMA_NAME";
    
    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataColumnNames"]/PKTABLE_NAME/*'/>
    public static readonly string PKTABLE_NAME = "PKTABLE_NAME";

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataColumnNames"]/FKCATALOG_NAME/*'/>
    public static readonly string FKCATALOG_NAME = "FKCATALOG_NAME";
    
    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataColumnNames"]/FKSCHEMA_NAME/*'/>
    public static readonly string FKSCHEMA_NAME = "FKSCHEMA_NAME";
    
    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxMetaDataColumnNames"]/FKTABLE_NAME/*'/>
    public static readonly string FKTABLE_NAME = "FKTABLE_NAME";
  }
}
