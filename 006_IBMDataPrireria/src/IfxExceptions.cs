/*
 * Two exception types that add no state to IfxException, so callers can catch them by type. The
 * not-in-transaction variant places a localized prefix before the base message. Each has a private
 * serialization constructor that forwards to the base, so deserialization restores the return code
 * and errors.
 */
using System;
using System.Runtime.Serialization;
using System.Text;

namespace IBM.Data.Prireria 
{
  /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxNotInTransactionException"]/IfxNotInTransactionException/*'/>
  [Serializable]
  public sealed class IfxNotInTransactionException : IfxException
  {
    internal IfxNotInTransactionException(IfxErrorCollection errors, Ifx32.RETCODE retcode)
     : base(errors, retcode)
    {
    }

    // Need to implement this constructor for SerializationException
    private IfxNotInTransactionException(SerializationInfo si,
                                         StreamingContext sc)
      : base(si, sc)
    {
    }

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxNotInTransactionException"]/Message/*'/>
    public override string Message
    {
      get
      {
        // Prefixes the localized text and a space to the base message, which already lists every
        // error.
        string message = Res.GetString(ODC.GetCultureInfo(), "Ifx_NotInTransaction") + " " + base.Message;
        return message;
      }
    }
  }

  /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxRoundingModeException"]/IfxRoundingModeException/*'/>
  [Serializable]
  public sealed class IfxRoundingModeException : IfxException
  {
    /// <summary>
    /// Differs from IfxException only by type; Message and Errors come from the base unchanged.
    /// </summary>
    internal IfxRoundingModeException(IfxErrorCollection errors, Ifx32.RETCODE retcode)
     : base(errors, retcode)
    {
      // Default implementation
    }

    // Need to implement this constructor for SerializationException
    private IfxRoundingModeException(SerializationInfo si,
                                     StreamingContext sc)
      : base(si, sc)
    {
      // Default implementation
    }
  }
}
