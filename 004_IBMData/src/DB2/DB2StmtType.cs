/*
 * Numbered statement kinds. The values have gaps, and some names are aliases of others.
 */
namespace IBM.Data.DB2
{
  #region Enumerated Types
  internal enum DB2StmtType
  {
    Undefined          = 0,
    Delete             = 8,
    /// <summary>
    /// This is an alias of Delete (both are 8). Likewise, UpdateSearched equals Update (19).
    /// </summary>
    DeleteSearched     = 8, 

    Insert             = 15,

    Select             = 18,
    
    Update             = 19,
    UpdateSearched     = 19,
    UpdatePositioned   = 20,

    Call               = 24
  };

  #endregion
}
