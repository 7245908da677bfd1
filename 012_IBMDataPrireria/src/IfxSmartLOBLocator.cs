/*
 * Declares an obsolete public class with no members or behaviour.
 */
namespace IBM.Data.Prireria
{
  using System;
  using System.Data.Common;

  [Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
  public class IfxSmartLOBLocator
  {
  }
}
