/*
 * Provider exception that carries the IfxErrorCollection and the return code of the failed call.
 * Message builds one localized line per error from the return code, SQLSTATE and message. When
 * there are no errors, it gives a fallback line with only the return code. GetObjectData and the
 * serialization constructor store and read the same two keys, so both must change together.
 */
using System;
using System.Runtime.Serialization;
using System.Data.Common;

namespace IBM.Data.Prireria 
{
  /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxException"]/IfxException/*'/>
  [Serializable]
  public class IfxException : DbException
  {
    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxException"]/New1/*'/>
    internal IfxException(IfxErrorCollection errors, Ifx32.RETCODE retcode)
    {
      IfxTrace.FncEntry(149);
      db2Errors = errors;
      _retcode = retcode;
      IfxTrace.FncRetcode(149, 0);
    }

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxException"]/IfxException/*'/>
    internal IfxException(
      IfxErrorCollection errors,
      Ifx32.RETCODE retcode,
      string message,
      Exception inner) : base(message, inner)
    {
      IfxTrace.FncEntry(557);
      db2Errors = errors;
      _retcode = retcode;
      IfxTrace.FncRetcode(557);
    }


    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxException"]/New2/*'/>
    internal IfxException(SerializationInfo si, StreamingContext sc) : base(si, sc)
    {
      IfxTrace.FncEntry(150);
      // Keys must match those written by GetObjectData, or deserialization fails.
      _retcode = (Ifx32.RETCODE)si.GetValue("db2Retcode", typeof(Ifx32.RETCODE));
      db2Errors = (IfxErrorCollection)si.GetValue("db2Errors", typeof(IfxErrorCollection));
      IfxTrace.FncRetcode(150, 0);
    }

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxException"]/Errors/*'/>
    public IfxErrorCollection Errors
    {
      get
      {
        return db2Errors;
      }
    }

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxException"]/Message/*'/>
    public override string Message
    {
      get
      {
        IfxTrace.FncEntry(394);
        int err_count = Errors.Count;
        if (0 < err_count)
        {
          System.Text.StringBuilder str_message = new System.Text.StringBuilder();
          for (int i = 0; i < err_count; i++)
          {
            IfxError err = db2Errors[i];
            if (i > 0)
            {
              // Lines are joined with CR LF, so two errors give two formatted lines with no
              // trailing break.
              str_message.Append("\r\n");
            }
            str_message.Append(Res.GetString("Ifx_ExceptionMessage", Ifx32.ConvertRetcodeToString(_retcode),
                                                                     err.SQLState,
                                                                     err.Message));
          }
          // The final string is built a second time only when tracing is on.
          if (IfxTrace.IsTraceOn())
          {
            IfxTrace.FncData(394, 20, str_message.ToString());
            IfxTrace.FncRetcode(394);
          }
          return str_message.ToString();
        }
        else
        {
          IfxTrace.FncRetcode(394);
          // With an empty collection, only the return code is formatted into the message.
          return Res.GetString("Ifx_ExceptionNoInfoMsg", Ifx32.ConvertRetcodeToString(_retcode));
        }
      }
    }

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxException"]/GetObjectData/*'/>
    override public void GetObjectData(SerializationInfo si, StreamingContext context)
    { 
      if (null == si)
      {
        throw new ArgumentNullException("si");
      }
      si.AddValue("db2Retcode", _retcode, typeof(Ifx32.RETCODE));
      si.AddValue("db2Errors", db2Errors, typeof(IfxErrorCollection));
      // Added after the provider's own values; the base call stores the standard exception fields.
      base.GetObjectData(si, context);
    }

    private Ifx32.RETCODE _retcode;
    /// <summary>
    /// This initializer runs before every constructor body, so Errors starts as an empty collection
    /// until a constructor replaces it.
    /// </summary>
    private IfxErrorCollection db2Errors = new IfxErrorCollection();
  }
}
