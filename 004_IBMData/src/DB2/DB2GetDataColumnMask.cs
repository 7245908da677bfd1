using System.Data.Common;
using System.Security;

namespace IBM.Data.DB2 {
	/// <summary>
	/// Only wraps a native pointer; this class never allocates or frees the memory behind it.
	/// </summary>
	internal sealed class DB2GetDataColumnMask {
    private unsafe CLI_COLUMNMASK* m_pGetDataColMask = null;

    unsafe internal DB2GetDataColumnMask (CLI_COLUMNMASK* pGetDataColMask)
    {
      this.GetDataColMaskPtr = pGetDataColMask;
    }

    unsafe internal CLI_COLUMNMASK * GetDataColMaskPtr
    {
      set {m_pGetDataColMask = value;}
    }
    // Clears the column bits before the next row; iSize, the native struct size, stays.
    unsafe internal void Reset()
    {
      m_pGetDataColMask->info = 0;
    }
 }
}
