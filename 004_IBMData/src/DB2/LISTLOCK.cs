/*
 * Byte offsets for three 8-byte slots laid end to end, so Size works out to 24.
 */
using System.Transactions;

namespace IBM.Data.DB2
{
	internal sealed class LISTLOCK 
	{
		internal const int oRefcount = 0;
		internal const int oListLock = (oRefcount + 8);
		internal const int oDisposeConnFlag = (oListLock + 8);
		internal const int Size = (oDisposeConnFlag + 8);
	}
}
