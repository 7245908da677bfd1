/*
 * Holds UciStatement objects in a doubly linked list and adds no members of its own.
 */
namespace IBM.Data.U2
{
	namespace Ucinet
    {
    internal sealed class UciStatementCollection : System.Collections.Generic.LinkedList<UciStatement>
    {
      public UciStatementCollection()
      {
      }
    }
    }
}
