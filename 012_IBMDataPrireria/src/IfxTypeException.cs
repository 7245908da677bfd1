/*
 * Defines the base exception for value type errors, passing only a message to SystemException.
 */
namespace IBM.Data.Prireria
{
    using System;
    using System.Runtime.CompilerServices;

    public class IfxTypeException : System.SystemException
    {
        internal IfxTypeException(string message) : base(message)
        {
        }
    }
}
