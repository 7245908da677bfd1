namespace IBM.Data.DB2
{
  // -------------------------------------------------------------------------------------------
  // LLIST (struct) : LinkedList item
  //

  internal sealed class LLIST
  {
    /// <summary>
    /// Byte offsets into a native list item; the 8-byte stride assumes pointer-sized fields on a
    /// 64-bit layout, so these must match the native struct exactly.
    /// </summary>
    internal const int opNext      = 0;     /* next item in list        */
    internal const int opPrev      = 8;     /* prev item in list        */
    internal const int oValue      = 16;    /* (Connection) item data   */

    /// <summary>
    /// Three 8-byte slots: next, prev and value, so 3 * 8 = 24.
    /// </summary>
    internal const int listItemSize   = 24;
  }


  // -------------------------------------------------------------------------------------------
  // LISTLOCK (struct)
  //

  internal sealed class LISTLOCK
  {
    /// <summary>
    /// Offsets follow the same 8-byte stride as LLIST; an int field still occupies a full slot
    /// here.
    /// </summary>
    internal const int oRefcount                  = 0;     // int    -- global ref count
    internal const int oListLock                  = 8;     /* (Env/Connection) list item / lock */
    internal const int oDisposeConnFlag           = 16;    // int    /* dispose connections listed */

    internal const int Size                       = 24;
  }
}
