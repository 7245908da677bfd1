/*
 * Holds one diagnostic record: message, SQLSTATE, native error code and the row number of the
 * failing statement. The constructor stores and traces each value and turns a blank state into
 * null. Small predicates classify the record by native code and message text or by state.
 * IfxErrorCollection scans its errors with these predicates.
 */
using System;
using System.Data.Common;

namespace IBM.Data.Prireria 
{
  /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxError"]/IfxError/*'/>
  [Serializable]
  public sealed class IfxError
  {
    internal string _message;
    internal string _state;
    internal int _nativeerror;
    /// <summary>
    /// -1 when unknown. It is internal so IfxErrorCollection.Add can shift it by the collection's
    /// offset.
    /// </summary>
    internal int _iRowNumber;

    internal IfxError(
      string message, string state, int nativeerror, int rownumber)
    {
      IfxTrace.FncEntry(148);
      _message = message;
      _state = state;
      _nativeerror = nativeerror;
      _iRowNumber = rownumber;

      IfxTrace.FncData(148, 10, _message);
      IfxTrace.FncData(148, 20, _state);

      // A state of five blanks carries no SQLSTATE, so it is stored as null and SQLState returns
      // null.
      if (_state == "     ")
      {
        _state = null;
        IfxTrace.FncData(148, 21, "");
      }

      IfxTrace.FncData(148, 30, _nativeerror);
      IfxTrace.FncData(148, 40, _iRowNumber);

      IfxTrace.FncRetcode(148);
    }

    internal IfxError(
      string message, string state, int nativeerror)
      : this(message, state, nativeerror, -1)
    {
    }
    
    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxError"]/Message/*'/>
    public string Message
    {
      get
      {
        // Never returns null; a missing message reads as an empty string.
        return (_message != null) ? _message : String.Empty;
      }
    }

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxError"]/SQLState/*'/>
    public string SQLState
    {
      get
      {
        return _state;
      }
    }

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxError"]/NativeError/*'/>
    public int NativeError
    {
      get
      {
        return _nativeerror;
      }
    }

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxError"]/Source/*'/>
    public string Source
    {
      get
      {
        // returns the name of the provider that generated the error!
        return "IBM.Data.Prireria";
      }
    }

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxError"]/RowNumber/*'/>
    public int RowNumber
    {
      // This is the row number of the SQL statement in the buffer that contained the error.
      get
      {
        return _iRowNumber;
      }
    }

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxError"]/ToString/*'/>
    public override string ToString()
    {
      return Message;
    }

    internal bool IsFunctionNotSupportedError(int reasonCode)
    {
      // Example: reasonCode 63 matches only when the native error is -270 and the message contains
      // the text (Reason code = "63".
      return _nativeerror == -270 &&
             _message.IndexOf(String.Format("(Reason code = \"{0}\"", reasonCode)) != -1;
    }

    internal bool IsACanNotGetScrollableCursorError
    {
      get
      {
        return IsFunctionNotSupportedError(63);
      }
    }

    internal bool IsUpdateDeleteConcurrencyViolation
    {
      get
      {
        return _state == "24512";
      }
    }

    internal bool IsProcessingCanceled
    {
      get
      {
        // Either state counts as a cancellation; ContainsProcessingCanceled in the collection
        // depends on this list.
        switch (_state)
        {
          case "57014":
          case "HY008":
            return true;
        }
        return false;
      }
    }
  }// IfxError
}
