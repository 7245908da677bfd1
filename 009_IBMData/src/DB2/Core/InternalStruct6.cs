using System;
using IBM.Data.DB2Types;

namespace IBM.Data.DB2
{
  /// <summary>
  /// Structure holding the metadata restriction values.
  /// </summary>
  public struct InternalStruct6 : IComparable, INullable
  {
    /// <summary>
    /// Version
    /// </summary>
    public string Version;

    /// <summary>
    /// To know if the structure has been initialised or not
    /// </summary>
    public bool Initialized;

    /// <summary>
    /// To exclude the system schema's or not in the list
    /// </summary>
    public bool ExcludeSystemSchemas;

    /// <summary>
    /// To refresh the schema elements in the IDE's
    /// </summary>
    public bool RefreshOnIDELoad;

    /// <summary>
    /// To discover the result set information
    /// </summary>
    public bool DiscoverResultSets;

    /// <summary>
    /// Users can optionally specify a schema filter, which can be employed by all collections, except for schemas settings.
    /// </summary>
    public string SchemaFilter;
   
    /// <summary>
    /// Users can optionally specify a table type filter to restrict the query.
    /// </summary>
    public string TableTypesFilter;

    /// <summary>
    /// To get the Table list
    /// </summary>
    public string TablesFilter;

    /// <summary>
    /// To get the View list
    /// </summary>
    public string ViewsFilter;

    /// <summary>
    /// To get the Procedures list
    /// </summary>
    public string ProceduresFilter;
   
    /// <summary>
    /// To get the Functions list
    /// </summary>
    public string FunctionsFilter;

    /// <summary>
    /// To get the XML schema list
    /// </summary>
    public string XMLSchemasFilter;

    /// <summary>
    /// To get the web services list
    /// </summary>
    public string WebServicesFilter;

    /// <summary>
    /// To get the Database name list
    /// </summary>
    public string DbNameFilter;


    /// <summary>
    /// To get the new structure which will be initialised with default restriction
    /// </summary>
    /// <returns></returns>
    public static InternalStruct6 GetNew()
    {
      // Schema and database name filters start as empty strings, while the other filters start as
      // null, so Equals treats a fresh value and a defaulted one as different.
      InternalStruct6 RestrictionValues = new InternalStruct6();
      RestrictionValues.Version = "1.0";
      // Initialized stays false here, so IsNull is true until SetDefault runs.
      RestrictionValues.Initialized = false;
      RestrictionValues.ExcludeSystemSchemas = false;
      RestrictionValues.RefreshOnIDELoad     = false;
      RestrictionValues.DiscoverResultSets   = false;
      RestrictionValues.SchemaFilter = "";
      RestrictionValues.TableTypesFilter = null;
      RestrictionValues.TablesFilter = null;
      RestrictionValues.ViewsFilter = null;
      RestrictionValues.ProceduresFilter = null;
      RestrictionValues.FunctionsFilter = null;
      RestrictionValues.XMLSchemasFilter = null;
      RestrictionValues.WebServicesFilter = null;
      RestrictionValues.DbNameFilter = "";
      return RestrictionValues;
    }


    /// <summary>
    ///   To get a set of default restriction values.
    ///   You can get the restriction type for which the restriction values should
    ///   be set.The default values for metadata restrictions are as follows -
    ///   T,H,S,U,N(LUW),T(iSeries),T,G,X,N(zOS) for TableTypeFilter.
    ///   "" for Table Filter, View Filter, Procedure Filter and Function Filter.
    ///   Exclude the system schema's.
    /// </summary>
    internal void SetDefault()
    {
      // Only the table, view, procedure and function filters get defaults; schema, XML schema, web
      // service and database name filters keep their values.
      TableTypesFilter   = "T,H,S,U,N(LUW),T(iSeries),T,G,X,N(zOS)";
      TablesFilter       = "";
      ViewsFilter        = "";
      ProceduresFilter   = "";
      FunctionsFilter    = "";
      ExcludeSystemSchemas = true;
      // Setting Initialized makes IsNull false from here on.
      Initialized          = true;
    }

    /// <summary>
    ///   To check the equility of the two objects.
    /// </summary>
    /// <param name="x">Object x.</param>
    /// <param name="y">Object y.</param>
    /// <returns>True if both are same else false.</returns>
    public static bool Equals(InternalStruct6 x, InternalStruct6 y)
    {
      bool bRC = true;
      
      // A mismatch here is not short-circuited; the chain below still runs, but it can only set
      // false again.
      if(x.Initialized != y.Initialized)
        bRC = false;

      // String fields compare by value with the string operator, and null differs from "".
      if(x.Version != y.Version)
        bRC = false;
      else if(x.ExcludeSystemSchemas != y.ExcludeSystemSchemas)
        bRC = false;
      else if(x.SchemaFilter != y.SchemaFilter)
        bRC = false;
      else if(x.TableTypesFilter != y.TableTypesFilter)
        bRC = false;
      else if(x.RefreshOnIDELoad != y.RefreshOnIDELoad)
        bRC = false;
      else if(x.DiscoverResultSets != y.DiscoverResultSets)
        bRC = false;
      else if(x.TablesFilter != y.TablesFilter)
        bRC = false;
      else if(x.ViewsFilter != y.ViewsFilter)
        bRC = false;
      else if(x.ProceduresFilter != y.ProceduresFilter)
        bRC = false;
      else if(x.FunctionsFilter != y.FunctionsFilter)
        bRC = false;
      else if(x.XMLSchemasFilter != y.XMLSchemasFilter)
        bRC = false;
      else if(x.WebServicesFilter != y.WebServicesFilter)
        bRC = false;
      else if(x.DbNameFilter != y.DbNameFilter)
        bRC = false;

      return bRC;
    }


    /// <summary>
    /// To compare the objects whether equal or not.
    /// </summary>
    /// <param name="obj">Object.</param>
    /// <returns>1 if not equal 0 if equal</returns>
    public int CompareTo(object obj)
    {
      // The unboxing cast throws for null or for any object that is not an InternalStruct6; there
      // is no ordering, only 0 for equal and 1 otherwise.
      InternalStruct6 otherStruct = (InternalStruct6) obj;
      int iRC = 1;

      if(Equals(this, otherStruct))
        iRC = 0;
      
      return iRC;    
    }

    /// <summary>
    /// To check the equility of the two objects.
    /// </summary>
    /// <param name="obj">Object.</param>
    /// <returns>True if both are same else false.</returns>
    public override bool Equals(object obj)
    {
      // The same cast rule applies, so Equals throws instead of returning false for a foreign type
      // or for null.
      InternalStruct6 otherStruct = (InternalStruct6)obj;
      return (this == otherStruct);
    }

    /// <summary>
    /// To check the equility of the two objects.
    /// </summary>
    /// <param name="x">Object x.</param>
    /// <param name="y">Object y.</param>
    /// <returns>True if both are same else false.</returns>
    public static bool operator ==(InternalStruct6 x, InternalStruct6 y)
    {
      return Equals(x, y);
    }

    /// <summary>
    /// To check the equility of the two objects.
    /// </summary>
    /// <param name="x">Object x.</param>
    /// <param name="y">Object y.</param>
    /// <returns>True if both are not same else false.</returns>
    public static bool operator !=(InternalStruct6 x, InternalStruct6 y)
    {
      return !Equals(x, y);
    } 

    /// <summary>
    /// To get the hash code value.
    /// </summary>
    /// <returns>Hash code value.</returns>
    public override int GetHashCode()
    {
      // using hash code from ToString since this is a value type.
      return this.ToString().GetHashCode();
    }

    /// <summary>
    ///   To check whether it is null.Success in explicitly setting a structure to 
    ///   null will result in IsNull returning true.
    /// </summary>
    /// <returns>True if this structure is null otherwise false.</returns>
    public bool IsNull
    {
      get
      {
        // Null-ness depends only on Initialized, not on whether any filter holds a value.
        return !Initialized;
      }
    }

    /// <summary>
    /// To get the string representation.
    /// </summary>
    /// <returns>String.</returns>
    public override string ToString()
    {
      System.Text.StringBuilder sb = new System.Text.StringBuilder();
      // GetHashCode hashes this text, so any field added to Equals must also appear here to keep
      // equal values hashing equal.
      sb.Append("InternalStruct6").Append("\n");
      sb.Append("{").Append("\n");
      sb.Append("  Version = ").Append(Version).Append("\n");
      sb.Append("  Initialized = ").Append(Initialized).Append("\n");
      sb.Append("  ExcludeSystemSchemas = ").Append(ExcludeSystemSchemas).Append("\n");
      sb.Append("  RefreshOnIDELoad = ").Append(RefreshOnIDELoad).Append("\n");
      sb.Append("  DiscoverResultSets = ").Append(DiscoverResultSets).Append("\n");
      sb.Append("  SchemaFilter = ").Append(SchemaFilter == null ? "<NULL>" : SchemaFilter).Append("\n");
      sb.Append("  TableTypesFilter = ").Append(TableTypesFilter == null ? "<NULL>" : TableTypesFilter).Append("\n");
      sb.Append("  TablesFilter = ").Append(TablesFilter == null ? "<NULL>" : TablesFilter).Append("\n");
      sb.Append("  ViewsFilter = ").Append(ViewsFilter == null ? "<NULL>" : ViewsFilter).Append("\n");
      sb.Append("  ProceduresFilter = ").Append(ProceduresFilter == null ? "<NULL>" : ProceduresFilter).Append("\n");
      sb.Append("  FunctionsFilter = ").Append(FunctionsFilter == null ? "<NULL>" : FunctionsFilter).Append("\n");
      sb.Append("  XMLSchemasFilter = ").Append(XMLSchemasFilter == null ? "<NULL>" : XMLSchemasFilter).Append("\n");
      sb.Append("  WebServicesFilter = ").Append(WebServicesFilter == null ? "<NULL>" : WebServicesFilter).Append("\n");
      sb.Append("  DbNameFilter = ").Append(DbNameFilter == null ? "<NULL>" : DbNameFilter).Append("\n");
      sb.Append("}");
      return sb.ToString();
    }
  }
}
