/*
 * Carries a DB2 failure as an exception: the DB2ErrorCollection and the CLI return code given to
 * the constructor. Message builds one line per error from a resource format filled with the return
 * code text, that error's SQLState and its message, joined with "\r\n", and falls back to a
 * no-information text when the collection is empty. GetObjectData writes the return code and
 * errors under two keys, and the serialization constructor reads them back, so the two keys must
 * stay in step. DB2NotInTransactionException reuses all of this and puts a localized prefix before
 * the message.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Odbc;
using System.Data.Common;
using System.Runtime.Serialization;
namespace IBM.Data.DB2 {
    [Serializable]
    public class DB2Exception : SystemException
    {
      private DB2ErrorCollection db2Errors = new DB2ErrorCollection();
      private DB232.RETCODE _retcode;
      internal DB2Exception(DB2ErrorCollection errors, DB232.RETCODE retcode)
      {
        DB2Trace.FncEntry(148);
        db2Errors = errors;
        _retcode = retcode;
        DB2Trace.FncRetcode(148, 0);
      }

      internal DB2Exception (DB2ErrorCollection errors, DB232.RETCODE retcode, string message, Exception inner) 
      : base(message, inner)
      {
        DB2Trace.FncEntry(554);
        db2Errors = errors;
        _retcode = retcode;
        DB2Trace.FncRetcode(554);

      }

      internal DB2Exception (SerializationInfo si, StreamingContext sc)
        : base (si, sc)
      {
        DB2Trace.FncEntry(149);
        // These keys must match the ones written by GetObjectData, or deserialization fails to
        // find the values.
        _retcode = (DB232.RETCODE) si.GetValue ("db2Retcode", typeof (DB232.RETCODE));
        db2Errors = (DB2ErrorCollection) si.GetValue ("db2Errors", typeof (DB2ErrorCollection));
        DB2Trace.FncRetcode(149, 0);
      }

      public DB2ErrorCollection Errors {
        get { return db2Errors; }
      }

      public override string Message{
        get {
          DB2Trace.FncEntry(392);
          int iErrorCount = Errors.Count;

          if (iErrorCount > 0)
          {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < iErrorCount; i++)
            {
              DB2Error error = db2Errors[i];
              if (i > 0)
                sb.Append("\r\n");
              // The return code text is the same on every line; only the SQLState and message
              // change from error to error.
              sb.Append(Res.GetString("DB2_ExceptionMessage", DB232.ConvertRetcodeToString(_retcode), error.SQLState, error.Message));
            }
            // The trace data and return trace are written only when tracing is on.
            if (DB2Trace.IsTraceOn())
            {
              DB2Trace.FncData(392, 20, sb.ToString());
              DB2Trace.FncRetcode(392);
            }
            return sb.ToString();
          }
          else
          {
            DB2Trace.FncRetcode(392);
            return Res.GetString("DB2_ExceptionNoInfoMsg", DB232.ConvertRetcodeToString(_retcode)); 
          }
        }
      }

      override public void GetObjectData(SerializationInfo si, StreamingContext context)
      {
        if (null == si)
            throw new ArgumentNullException ("si");
        // Both values are added before the base call, which then adds the standard exception
        // fields.
        si.AddValue ("db2Retcode", _retcode, typeof (DB232.RETCODE));
        si.AddValue ("db2Errors", db2Errors, typeof (DB2ErrorCollection)); 

        base.GetObjectData (si, context);
      }

    }

    [Serializable]
    public sealed class DB2NotInTransactionException : DB2Exception
	{
	  internal DB2NotInTransactionException(DB2ErrorCollection errors, DB232.RETCODE retcode) 
        : base(errors, retcode)
	  {
	  }

      /// <summary>
      /// Private because the class is sealed; the runtime calls it during deserialization.
      /// </summary>
      private DB2NotInTransactionException (SerializationInfo si, StreamingContext sc)
        : base (si, sc)
      {
      }

      public override string Message{
        get{
          // The result is the localized not-in-transaction text, one space, then the full base
          // message with every error line.
          string sMessage = Res.GetString(ODC.GetCultureInfo(), "DB2_NotInTransaction") + " " +
             base.Message;
          return sMessage;
        }
      }
    }
}
