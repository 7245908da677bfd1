/*
 * Linked list of UciError objects with only a parameterless constructor; UciEnv's Init creates
 * one.
 */
using System.Collections.Generic;


namespace IBM.Data.U2.Ucinet
{
    internal sealed class UciErrorCollection : System.Collections.Generic.LinkedList<UciError>
    {
        public UciErrorCollection()
            : base()
        {

        }
    } // UciErrorCollection
}
