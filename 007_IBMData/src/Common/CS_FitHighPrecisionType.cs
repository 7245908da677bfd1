namespace IBM.Data
{
  // How high-precision values (timestamps, decimal floats) are fitted: the FitHighPrecisionType
  // keyword, parsed by name in nmpUtils; UnInitialized when the keyword is not given.
  internal enum CS_FitHighPrecisionType
  {
    UnInitialized,
    None,
    WithTruncate,
    AsString
  }
}
