namespace IBM.Data.DB2
{
  #region Enumerated Types
  /// <summary>
  /// DB2_VM and DB2_VSE both include the DB2_VM_VSE bit, 0x0018 = 0x0010 | 0x0008 and 0x0028 =
  /// 0x0020 | 0x0008, so a test on 0x0008 matches either one.
  /// </summary>
  internal enum DB2ServerTypes
  {
    DB2_UNKNOWN =  0,
    DB2_UW =       0x0001,
    DB2_390 =      0x0002,
    DB2_400 =      0x0004,
    DB2_VM_VSE =   0x0008,                              // VM or VSE, look in correlation field to see if it is VM or VSE
    DB2_VM =       0x0018,
    DB2_VSE =      0x0028,
    DB2_IDS =      0x0040,
    DB2_JCC =      0x0080,
    AS400 =        DB2_400,
    None =         DB2_UNKNOWN,                         // server type not known (yet)
    UNKNOWN =      DB2_UNKNOWN
  }
  #endregion
}
