/*
 * Gives a linked list of UciConnection objects its own type name; the class adds no members.
 */
using System.Collections.Generic;

namespace IBM.Data.U2.Ucinet
{
    sealed class UciConnectionCollection : LinkedList<UciConnection>
    {
    }
}
