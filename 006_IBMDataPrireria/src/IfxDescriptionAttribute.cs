using System;

namespace IBM.Data.Prireria
{
    /// <summary>
    /// Description and category whose texts are resource keys, looked up through Res (see
    /// ResDescriptionAttribute and ResCategoryAttribute).
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    internal sealed class IfxDescriptionAttribute : ResDescriptionAttribute
    {
        public IfxDescriptionAttribute(string description) : base(description)
        {
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    internal sealed class IfxCategoryAttribute : ResCategoryAttribute
    {
        public IfxCategoryAttribute(string category) : base(category)
        {
        }
    }
}
