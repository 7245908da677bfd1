namespace IBM.Data.DB2Types
{
  #region Enumerated Types

	// type of decimal
  internal enum DecimalType
	{
		/// <summary>
		/// The values start at 1, so a zero value of this type is not a valid decimal type.
		/// </summary>
		Packed 	= 0x0001,   // packed decimal
    Zoned	  = 0x0002,   // character decimal
    Zoned2	= 0x0003,
	}

  #endregion
}
