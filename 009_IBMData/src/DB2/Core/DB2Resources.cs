using System.Collections.Generic;
using System.Globalization;

namespace IBM.Data.DB2
{
   /// <summary>
   /// This is a binding class for string resource  management. This class can get
   /// the strings from a resource file. This is a sealed class, because performance
   /// is critical for this class as it is used in all other internal classes. We do
   /// not expect this class being used by other vendor and being extened in the future.
   /// </summary>
   public sealed partial class DB2Resources
   {
      /// <summary>
      /// The resource file name. Every instance starts with this name in m_resFileName.
      /// </summary>
      private const string DB2NMP_RESOURCE_FILE = "db2nmp.xml";
      private string m_resFileName = DB2NMP_RESOURCE_FILE;
      private Dictionary<CultureInfo, DB2Resource> m_resourceTable = new Dictionary<CultureInfo, DB2Resource>();
      /// <summary>
      /// Evaluated when each instance is created, so a parameterless instance keeps the thread
      /// culture current at construction. Later changes to CultureInfo.CurrentCulture do not affect
      /// it.
      /// </summary>
      private CultureInfo m_defaultCulture = CultureInfo.CurrentCulture;
      private DB2Resource resource = new DB2Resource();
      private DB2Resource resWithCulture = new DB2Resource();

      /// <summary>
      /// Default contruct. Note that its m_resFileName is "db2nmp.xml".
      /// </summary>
      public DB2Resources()
      {
      }

      /// <summary>
      /// This constructor enables to set DB2Resource specific culture information.
      /// </summary>
      /// <param name="cultureInfo">specific culture information</param>
      public DB2Resources(CultureInfo cultureInfo)
      {
         // The entry and exit trace records are keyed with function number 1749. The culture
         // object is logged as a string with size 0.
         pdApiEntry1(1749u, PD_TYPE_STRING, 0, cultureInfo);
         // This replaces the CurrentCulture default. The culture then applies to every GetString
         // overload that takes no CultureInfo.
         m_defaultCulture = cultureInfo;
         pdApiExit(1749u);
      }

      /// <summary>
      /// Get string value from resource file.
      /// </summary>
      /// <param name="stringID">the target string.</param>
      /// <returns>The string paired with stringID</returns>
      public string GetString(string stringID)
      {
         // A new DB2Resource is built for the default culture on every call and stored in the
         // shared resWithCulture field. Nothing is cached between calls.
         resWithCulture = new DB2Resource(m_defaultCulture);
         // Passing null tokens selects the overload's no-substitution form.
         return resWithCulture.ReadLocalResourceString(stringID, null);
      }

      /// <summary>
      /// Get string value from resource file.
      /// </summary>
      /// <param name="stringID">the target string.</param>
      /// <param name="tokens">an array of substitution tokens</param>
      /// <returns>The string paired with stringID</returns>
      public string GetString(string stringID, string[] tokens)
      {
         // Tokens are handed through unchanged. Their count and order must match the placeholders
         // of the message for stringID.
         resWithCulture = new DB2Resource(m_defaultCulture);
         return resWithCulture.ReadLocalResourceString(stringID, tokens);
      }

      /// <summary>
      /// Get string value from resource file.
      /// </summary>
      /// <param name="cultureInfo">specific culture information you want to work on</param>
      /// <param name="stringID">the target string.</param>
      /// <returns>The string paired with stringID</returns>
      public string GetString(CultureInfo cultureInfo, string stringID)
      {
         // The supplied culture applies to this call only. m_defaultCulture is left unchanged.
         resWithCulture = new DB2Resource(cultureInfo);
         return resWithCulture.ReadLocalResourceString(stringID, null);
      }

      /// <summary>
      /// Get string value from resource file.
      /// </summary>
      /// <param name="cultureInfo">specific culture information you want to work on</param>
      /// <param name="stringID">the target string.</param>
      /// <param name="tokens">an array of substitution tokens</param>
      /// <returns>The string paired with stringID</returns>
      public string GetString(CultureInfo cultureInfo, string stringID, string[] tokens)
      {
         // Per-call culture plus tokens. Like the other overloads, this overwrites resWithCulture,
         // so the field holds only the most recent lookup.
         resWithCulture = new DB2Resource(cultureInfo);
         return resWithCulture.ReadLocalResourceString(stringID, tokens);
      }
   }
}
