/*
 * Supplies description and category attributes whose constructor string is a key passed to
 * Res.GetString, so the text shown is the lookup's result.
 */
using System;
using System.ComponentModel;

namespace IBM.Data
{
    [AttributeUsage(AttributeTargets.All)]
    internal class ResDescriptionAttribute : DescriptionAttribute
    {
        private bool replaced = false;

        public ResDescriptionAttribute(string description)
            : base(description)
        {
        }
        
        public override string Description
        {
            get
            {
                // The flag makes the lookup run once; without it, a second read would feed the
                // already looked-up text back into Res.GetString as a key.
                if (!replaced)
                {
                    replaced = true;
                    DescriptionValue = Res.GetString(base.Description);
                }
                return base.Description;
            }
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    internal class ResCategoryAttribute : CategoryAttribute
    {
        public ResCategoryAttribute(string category)
            : base(category)
        {
        }

        protected override string GetLocalizedString(string value)
        {
            return Res.GetString(value);
        }
    }
}
