using System;

namespace IBM.Data.DB2
{
    /// <summary>
    /// Represents a DB2 error.
    /// </summary>
	[Serializable]
    public sealed class DB2Error
    {
        private const int FUNC_DB2ERROR_CTOR = 147;

        internal string _message;// error text
		internal string _state;	// sql state
        internal int _nativeerror;// native error code
        internal int _iRowNumber;

        internal DB2Error(string message, string state, int nativeerror, int rownumber)
        {
            DB2Trace.FncEntry(FUNC_DB2ERROR_CTOR);
            _message = message;
            _state = state;
            _nativeerror = nativeerror;
            _iRowNumber = rownumber;
            DB2Trace.FncData(FUNC_DB2ERROR_CTOR, 10, _message);
            DB2Trace.FncData(FUNC_DB2ERROR_CTOR, 20, _state);
            // An SQL state of five spaces means no state, so SQLState returns null for it.
            if (_state == "     ")
            {
                _state = null;
                DB2Trace.FncData(FUNC_DB2ERROR_CTOR, 21, "");
            }

            DB2Trace.FncData(FUNC_DB2ERROR_CTOR, 30, _nativeerror);
            DB2Trace.FncData(FUNC_DB2ERROR_CTOR, 40, _iRowNumber);
            DB2Trace.FncRetcode(FUNC_DB2ERROR_CTOR);
        }

        /// <summary>
        /// Row number -1 means the error is not tied to a row.
        /// </summary>
        internal DB2Error(string message, string state, int nativeerror)
            : this(message, state, nativeerror, -1)
        {
        }

        /// <summary>
        /// Gets the text description of the error
        /// </summary>
        public string Message
        {
            // Never returns null, which ToString relies on.
            get { return (_message != null) ? _message : String.Empty; }
        }

        /// <summary>
        /// Gets the SQL State for the error
        /// </summary>
        public string SQLState
        {
            get { return _state; }
        }

        /// <summary>
        /// Gets the native error code for the error
        /// </summary>
        public int NativeError
        {
            get { return _nativeerror; }
        }

        /// <summary>
        /// Gets the source of the error. For DB2 this is IBM.Data.DB2
        /// </summary>
        public string Source
        {
            get { return "IBM.Data.DB2"; }
        }

        /// <summary>
        /// The row number where the error occured
        /// </summary>
        public int RowNumber
        {
            get { return _iRowNumber; }
        }

        public override string ToString()
        {
            return Message;
        }

        /// <summary>
        /// Matches native error -270 whose text contains the given reason code in the form (Reason
        /// code = "63". A null message with code -270 throws.
        /// </summary>
        internal bool IsFunctionNotSupportedError(int reasonCode)
        {
            return (_nativeerror == -270 && _message.IndexOf(
                String.Format("(Reason code = \"{0}\"", reasonCode)) != -1);
        }

        internal bool IsACanNotGetScrollableCursorError
        {
                
            get { return IsFunctionNotSupportedError(63); }
        }

        internal bool IsUpdateDeleteConcurrencyViolation
        {
            // SQL state 24512 marks an update or delete concurrency violation.
            get { return _state == "24512"; }
        }

        internal bool IsProcessingCanceled
        {
            // SQL state 57014 marks processing that was canceled.
            get { return _state == "57014"; }
        }
    }
}
