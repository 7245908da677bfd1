using System;
using System.Data.Common;

namespace IBM.Data.DB2
{
    /// <summary>
    /// XQuery Type
    /// </summary>
    public enum DB2XmlCommandType
    {
        /// <summary>
        /// XQuery type
        /// </summary>
        XQuery = 1,

        /// <summary>
        /// XPath type
        /// </summary>
        XPath = 2
    }
}
