/*
 * Two enums numbered from 0 without gaps. ParamsForOp names four operation kinds, and
 * ParamOutputType chooses among Default, DbType and DB2Type.
 */
namespace IBM.Data.DB2
{
   #region ParamsForOp enum
  internal enum ParamsForOp
  {
    Insert             = 0,
    DeleteDynamic      = 1,
    UpdateWCO          = 2,
    UpdateDynamic      = 3
  };
  #endregion

  #region ParamOutputType enum
  internal enum ParamOutputType
  {
    Default            = 0,
    DbType             = 1,
    DB2Type            = 2,
  }
  #endregion  
}
