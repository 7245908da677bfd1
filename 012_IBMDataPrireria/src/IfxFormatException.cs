namespace IBM.Data.Prireria
{
    using System.Runtime.CompilerServices;

    public class IfxFormatException : IfxTypeException
    {
        /// <summary>
        /// Message text comes from the resources under the Prireria_InvalidFormat key.
        /// </summary>
        internal IfxFormatException() : base(Res.GetString("Prireria_InvalidFormat"))
        {
        }

        internal IfxFormatException(string message) : base(message)
        {
        }
    }
}
