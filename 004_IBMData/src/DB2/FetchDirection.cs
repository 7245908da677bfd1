/*
 * Six fetch positions numbered 0 to 5. They do not share FetchType's numbering.
 */
namespace IBM.Data.DB2
{
  #region Enumerated Types
  internal enum FetchDirection
  { 
    First              = 0,
    Last               = 1,
    Next               = 2,
    Previous           = 3,
    Relative           = 4,
    Absolute           = 5
  }
  #endregion
}
