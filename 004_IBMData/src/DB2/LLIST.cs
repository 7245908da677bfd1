/*
 * Byte offsets for next, previous and value slots, each 8 bytes wide, so listItemSize is 24.
 */
using System.Transactions;

namespace IBM.Data.DB2
{
	internal sealed class LLIST
	{
		internal const int opNext = 0;
		internal const int opPrev = (opNext + 8);
		internal const int oValue = (opPrev + 8);
		internal const int listItemSize = (oValue + 8);
	}
}
