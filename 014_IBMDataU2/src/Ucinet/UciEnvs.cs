/*
 * Linked list of UciEnv objects, with no members beyond its constructor.
 */
using System.Collections.Generic;

namespace IBM.Data.U2.Ucinet
{
    public class UciEnvs : System.Collections.Generic.LinkedList<UciEnv>
    {
        public UciEnvs()
            : base()
        {

        }
    }
}
