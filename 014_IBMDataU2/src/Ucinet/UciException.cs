/*
 * Exception type of this layer. CreateConnection throws it for an invalid server type and wraps
 * RPC failures as its inner exception.
 */
using System;
namespace IBM.Data.U2.Ucinet
{
    public class UciException : Exception
    {
        public UciException()
            : base()
        {
        }

        public UciException(string message)
        : base(message)
               {
               }
        public UciException(string message, Exception inner)
        : base(message, inner)
               {
               }
    }
}
