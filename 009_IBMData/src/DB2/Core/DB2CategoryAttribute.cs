/*
 * Marks any code element with a designer category whose shown name is looked up through
 * Res.GetString.
 */
using System;
using System.ComponentModel;

namespace IBM.Data.DB2
{
  [AttributeUsage(AttributeTargets.All)]
  internal sealed class DB2CategoryAttribute : CategoryAttribute
  {
    public DB2CategoryAttribute(string category) : base(category)
    {
    }

    protected override string GetLocalizedString(string value)
    {
      // CategoryAttribute keeps the raw category key when this returns null.
      return Res.GetString(value);
    }
  }
}
