using System;

namespace IBM.Data.DB2.EntityFramework
{
    /// <summary>
    /// Argument checks for the provider services entry points.
    /// </summary>
    internal static class Check
    {
        internal static T NotNull<T>(T value, string parameterName) where T : class
        {
            if (value == null)
            {
                throw new ArgumentNullException(parameterName);
            }
            return value;
        }
    }
}
