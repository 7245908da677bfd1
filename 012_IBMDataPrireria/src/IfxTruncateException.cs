namespace IBM.Data.Prireria
{
    using System.Runtime.CompilerServices;

    public class IfxTruncateException : IfxTypeException
    {
        /// <summary>
        /// Message text comes from the resources under the Prireria_TruncateValue key.
        /// </summary>
        internal IfxTruncateException() : base(Res.GetString("Prireria_TruncateValue")) 
        {
        }

        internal IfxTruncateException(string message) : base(message)
        {
        }

    }
}
