using System;
using System.Runtime.CompilerServices;


namespace IBM.Data.DB2Types
{
  /// <summary> 
  /// The DB2SMARTLOBLocator structure is included for your convenience when you work with DB2 for z/OS.
  /// It represents a locator for a LOB value. To make use of smart LOBs, the XML schema of the table must
  /// be registered. The IBM.Data.DB2.SMARTLOB class must be used to manipulate the data pointed
  /// to by the locator value.
  /// <list>
  /// <item> Note: The LOB locator can also be queried as an XML document.
  /// </item>
  /// </list>
  /// <code> Example:</code>
  /// <code> select smartlob from table</code>
  /// <code> returns this locator that points to a smart LOB that can be manipulated with IBM.Data.DB2.SMARTLOB class</code>
  /// </summary>
  [ Obsolete( "Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
  public class DB2SmartLOBLocator
  {    
  }
}
