using System;
using System.Globalization;
using System.Resources;

namespace IBM.Data
{
  /// <summary>
  /// Message lookup for both provider families. A key is looked up in the assembly's resource
  /// table (IBM.Data.DB2.Resource); the arguments fill the text's placeholders. A key the table
  /// does not hold comes back as the key itself, followed by its arguments.
  /// </summary>
  internal static class Res
  {
    internal static string GetString(string name, params object[] args)
    {
      return GetString(null, name, args);
    }

    internal static string GetString(CultureInfo culture, string name, params object[] args)
    {
      string text = null;
      try
      {
        text = IBM.Data.DB2.Resource.ResourceManager.GetString(name, culture);
      }
      catch (MissingManifestResourceException)
      {
      }
      bool noArgs = (args == null) || (args.Length == 0);
      if (text == null)
        return noArgs ? name : name + ": " + string.Join(", ", args);
      return noArgs ? text : string.Format(culture ?? CultureInfo.CurrentCulture, text, args);
    }
  }
}
