/*
 * Event arguments that expose, read-only, the error collection handed to the internal constructor.
 */
using System;

namespace IBM.Data.DB2 {
    public sealed class DB2InfoMessageEventArgs : EventArgs {
        internal DB2ErrorCollection _errors;

        internal DB2InfoMessageEventArgs(DB2ErrorCollection errors) {
                _errors = errors;
        }
        public DB2ErrorCollection Errors {
            get {
                return _errors;
            }
        }
    }
}
