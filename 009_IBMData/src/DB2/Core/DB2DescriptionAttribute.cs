using System;

namespace IBM.Data.DB2
{
  /// <summary>
  /// Description whose text is a resource key, looked up on first read (see ResDescriptionAttribute).
  /// </summary>
  [AttributeUsage(AttributeTargets.All)]
  internal sealed class DB2DescriptionAttribute : ResDescriptionAttribute
  {
    public DB2DescriptionAttribute(string description) : base(description)
    {
    }
  }
}
