using System;

namespace IBM.Data.Prireria
{
	/// <summary>
	/// The exception that is thrown when an Prireria type has invalid data.
	/// </summary>
	public class IfxTypeException : SystemException
	{
        /// <summary>
        /// Base type for the type exceptions here, so callers can catch them all as
        /// IfxTypeException.
        /// </summary>
        internal IfxTypeException(String message)
            : base(message)
        {
        }
    }

	/// <summary>
	/// The exception that is thrown when Value is called on a null instance.
	/// </summary>
	public class IfxNullValueException : IfxTypeException
	{
        /// <summary>
        /// The message is a localized resource text looked up by key.
        /// </summary>
        internal IfxNullValueException()
            : base(Res.GetString("Prireria_NullValue"))
        {
        }

        internal IfxNullValueException(String message)
            : base(message)
        {
        }
    }

	/// <summary>
	/// The exception that is thrown when an IfxString is truncated when 
	/// setting the Value property.
	/// </summary>
	public class IfxTruncateException : IfxTypeException
	{
        internal IfxTruncateException()
            : base(Res.GetString("Prireria_TruncateValue"))
        {
        }

        internal IfxTruncateException(String message)
            : base(message)
        {
        }
    }

	/// <summary>
	/// The exception that is thrown when Parse fails because the string is in an invalid format.
	/// </summary>
	public class IfxFormatException : IfxTypeException
	{
        internal IfxFormatException()
            : base(Res.GetString("Prireria_InvalidFormat"))
        {
        }

        internal IfxFormatException(String message)
            : base(message)
        {
        }
    }
}
