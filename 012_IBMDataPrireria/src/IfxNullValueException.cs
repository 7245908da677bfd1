namespace IBM.Data.Prireria
{
    using System.Runtime.CompilerServices;

    public class IfxNullValueException : IfxTypeException
    {
        /// <summary>
        /// Message text comes from the library's resources under the Prireria_NullValue key.
        /// </summary>
        internal IfxNullValueException() : base(Res.GetString("Prireria_NullValue"))
        {
        }


        internal IfxNullValueException(string message) : base(message)
        {
        }
    }
}
