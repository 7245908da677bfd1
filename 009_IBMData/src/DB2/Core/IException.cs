namespace IBM.Data.DB2
{
  /// <summary>
  /// Codes that DB2ConnPool.GetDB2ConnPool adds to the return code it reports through
  /// ADP.InitializationFailed: a structure size the native side does not share, or a native
  /// version other than the one expected (the same codes the Prireria pool reports).
  /// </summary>
  internal static class IException
  {
    internal enum MSG
    {
      CLIENT_OBJ_ERROR = ADP.SIZED_STRUCT_UNEXPECTED_IfxSQLInitializeADONETParams_Size,
      DB2_INITIALIZATION_FAILED = ADP.LOADED_DRIVER_VERSION_MISMATCH
    }
  }
}
