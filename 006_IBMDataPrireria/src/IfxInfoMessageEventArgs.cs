/*
 * Event data that hands an IfxErrorCollection to info-message handlers; the constructor stores the
 * reference it receives, not a copy.
 */
using System;

namespace IBM.Data.Prireria
{
  /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxInfoMessageEventArgs"]/IfxInfoMessageEventArgs/*'/>
  public sealed class IfxInfoMessageEventArgs : EventArgs
  {
    internal IfxInfoMessageEventArgs(IfxErrorCollection errors)
    {
      _errors = errors;
    }

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxInfoMessageEventArgs"]/Errors/*'/>
    public IfxErrorCollection Errors
    {
      get
      {
        return _errors;
      }
    }

    internal IfxErrorCollection _errors;
  }
}
