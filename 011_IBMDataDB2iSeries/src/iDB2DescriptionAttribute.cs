/*
 * Lets designer-facing description and category text be given as resource keys that
 * MPResourceManager turns into display text. The description attribute replaces its stored text
 * once, on the first read of Description. The category attribute leaves that to the base class,
 * which calls GetLocalizedString when it needs the text.
 */
using System;
using System.ComponentModel;

namespace IBM.Data.DB2.iSeries
{
    /// <summary>
    /// Description text is used as a resource key and swapped for its text on first access.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    internal sealed class iDB2DescriptionAttribute : DescriptionAttribute
    {
        private bool replaced = false;

        public iDB2DescriptionAttribute(string description)
            : base(description)
        {
        }

        public override string Description
        {
            get
            {
                if (!replaced)
                {
                    // The flag is set before the lookup, so if the lookup throws it is not
                    // retried, and later reads return the key unchanged.
                    replaced = true;
                    DescriptionValue = MPResourceManager.GetString(base.Description);
                }
                return base.Description;
            }
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    internal sealed class iDB2CategoryAttribute : CategoryAttribute
    {
        public iDB2CategoryAttribute(string category)
            : base(category)
        {
        }

        protected override string GetLocalizedString(string value)
        {
            return MPResourceManager.GetString(value);
        }
    }
}
