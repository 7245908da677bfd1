/*
 * Four fetch kinds with gapped numbers. First is 2 here but 0 in FetchDirection.
 */
namespace IBM.Data.DB2
{
  #region Enumerated Types
  internal enum FetchType
  { 
    First              = 2,
    Last               = 3,
    Absolute           = 5,
    Relative           = 6
  }
  #endregion
}
