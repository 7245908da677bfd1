/*
 * Byte offsets for two 8-byte slots, a reference count at 0 and a value at 8, totalling 16.
 */
using System.Transactions;

namespace IBM.Data.DB2
{
	internal sealed class HENVENVELOPE 
	{
		internal const int oRefcount = 0;
		internal const int oValue = (oRefcount + 8);
		internal const int Size = (oValue + 8);
	}

}
