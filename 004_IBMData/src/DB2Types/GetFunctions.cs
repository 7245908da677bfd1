/*
 * Numbered retrieval modes. Undefined is an alias of None, and both are 0.
 */
using System.Data.Common;
using System.Data.SqlTypes;

namespace IBM.Data.DB2Types
{
  #region Enumerated Types
  internal enum GetFunctions
  {
    None = 0,
    Undefined = None,
    Streaming = 1,
    NonStreaming = 2,
    GetBytes = 3,
    GetString = 4,
    GetXmlReader = 5,
  }
  #endregion
}
