using System;
using System.Collections;
using System.Xml;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using Microsoft.Win32;
using System.IO;
using System.Text;
using System.Globalization;
using IBM.Data.DB2;

namespace IBM.Data.DB2
{
  // Summary:
  //    DB2Resource is wrapper arround XmlReader used to read the nls xml file. by default the CurrentCulture is used for the locale
  // Usage:
  //      DB2Resource resource = new DB2Resource();
  //	    string id = resource.GetString("SQL0401");
  // <seealso cref="DB2Resource.GetString"/>
  public class DB2Resource : IEnumerator
  {
    internal const String DB2_PATH_KEY = "SOFTWARE\\IBM\\DB2";

    private const String DEFAULT_RESOURCE_FILE_NAME = "db2vsnls.xml";

    public DB2Resource() : this(CultureInfo.CurrentCulture, null, null)
    {
    }

    public DB2Resource(String szResFileName) : this(CultureInfo.CurrentCulture, szResFileName, null)
    {
    }

    public DB2Resource(String szResFileName, String szMsgPath)
        : this(CultureInfo.CurrentCulture, szResFileName, szMsgPath)
    {
    }

    public DB2Resource(CultureInfo cultureInfo, String szResFileName)
        : this(cultureInfo, szResFileName, null)
    {
    }

    // This is the top node of the "node" tree
    private XmlNode m_topNode = null;

    // This is the current nodenode in the node tree
    private XmlNode m_currNode = null;

    public DB2Resource(CultureInfo cultureInfo, String szResFileName, String szMsgPath)
    {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong time = 0;
      if (bTrace)
        DB2Trace.PDEntry2(446825621u,
          5u, 0, szResFileName,
          5u, 0, szMsgPath);

      if (szResFileName == null)
        szResFileName = DEFAULT_RESOURCE_FILE_NAME;

      if (szMsgPath == null)
        szMsgPath = GetMsgPath(cultureInfo, szResFileName);

      String fileName = Path.Combine(szMsgPath, szResFileName);

      FileStream fst = null;
      FileIOPermission filePermission =
        new FileIOPermission(
        FileIOPermissionAccess.Read,
        fileName);
      // The assert covers only reading this one file and is reverted in the finally block below,
      // whether or not loading succeeds.
      filePermission.Assert();

      try
      {
        try
        {
          fst = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
        }
        catch (IOException)
        {
          // Only IOException is remapped to SQL0035N; other failures such as access denied
          // propagate unchanged.
          throw new IOException("SQL0035N  " +
            "The file \"" + fileName + "\" cannot be opened.");
        }

        XmlDocument doc = new XmlDocument();
        // With no resolver, external DTDs and entities referenced by the file are never fetched.
        doc.XmlResolver = null;
        doc.Load(fst);
        // The stream is closed only after a successful load; if Load throws, it stays open.
        fst.Close();

        String s = "/NLS_STRINGS";
        // Null when the root element is not NLS_STRINGS; the constructor still succeeds, and later
        // GetString calls fail.
        m_topNode = doc.SelectSingleNode(s);
        m_currNode = m_topNode;
      }
      finally
      {
        CodeAccessPermission.RevertAssert();
        if (bTrace)
          DB2Trace.PDExit(446825621u, 0, time);
      }

      return;
    }

    internal static String GetRegistryValue(String subKey, String keyName)
    {
      RegistryKey lmKey = Registry.LocalMachine;
      RegistryKey k = null;
      String returnValue = null;
      String rootLocation = lmKey.Name + "\\" + subKey;

      // Read access is asserted only for this subtree of HKEY_LOCAL_MACHINE and reverted in the
      // finally block. Null is returned when the key is missing.
      new RegistryPermission(RegistryPermissionAccess.Read,
        rootLocation).Assert();

      try
      {
        k = lmKey.OpenSubKey(subKey);
        if (k != null)
        {
          // The cast throws if the value exists but is not a string; it is null when the value is
          // absent.
          returnValue = (String)k.GetValue(keyName);
          k.Close();
        }
      }
      finally
      {
        CodeAccessPermission.RevertAssert();
      }

      return returnValue;
    }

    internal static String[] GetRegistryKeys(String subKey)
    {
      RegistryKey lmKey = Registry.LocalMachine;
      RegistryKey k = null;
      String[] keyNames = null;
      String rootLocation = lmKey.Name + "\\" + subKey;
      new RegistryPermission(RegistryPermissionAccess.Read,
        rootLocation).Assert();
      try
      {
        k = lmKey.OpenSubKey(subKey);
        if (k != null)
        {
          // Null is returned when the key does not exist, never an empty array.
          keyNames = k.GetSubKeyNames();
          k.Close();
        }
      }
      finally
      {
        CodeAccessPermission.RevertAssert();
      }

      return keyNames;
    }

    // Get the DB2 installation directory from the registry.
    //Once that is obtained, navigate down the \msg
    // directory that has the message files.  We will assume that if the locale does not exist
    // then by default it will be en_US.
    private String GetMsgPath(CultureInfo cultureInfo, String szResFileName)
    {
      String msgFilePath;
      String coreInstallLocation = null;

      bool bTrace = DB2Trace.IsTraceOn();
      ulong time = 0;
      if (bTrace)
        DB2Trace.PDEntry(446825622u);

      // An install path already set by the interop layer is used in place of the registry value.
      if (UnsafeNativeMethods.DB2Interop.szLoadedDB2Path != null)
        coreInstallLocation = UnsafeNativeMethods.DB2Interop.szLoadedDB2Path;
      else
        coreInstallLocation = GetRegistryValue(DB2_PATH_KEY, "DB2 Path Name");

      if (bTrace)
        DB2Trace.PDData1(446825622u, 10u,
          5u, 0, coreInstallLocation);

      if (coreInstallLocation != null)
      {
        // Ensures a trailing separator so "msg" is appended as a subdirectory rather than joined
        // onto the last folder name.
        if (!coreInstallLocation.EndsWith("\\"))
          coreInstallLocation += Path.DirectorySeparatorChar;

        SecurityPermission secPerm =
          new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
        secPerm.Assert();

        try
        {
          // LCID is narrowed to short for the native call. The returned pointer is read as an ANSI
          // string and not freed here.
          IntPtr normalizedLang = UnsafeNativeMethods.DB2Locale.sqloGetNormalizedLangFromLangId((short)cultureInfo.LCID);
          String langID = Marshal.PtrToStringAnsi(normalizedLang);
          // The message directory is <install>\msg\<normalized language>. It falls back to en_US
          // only when the resource file is absent for that language; the en_US file is not checked
          // here.
          msgFilePath = coreInstallLocation + "msg" + Path.DirectorySeparatorChar + langID;

          if (!File.Exists(Path.Combine(msgFilePath, szResFileName)))
          {
            msgFilePath = coreInstallLocation + "msg" + Path.DirectorySeparatorChar + "en_US";
          }
        }
        finally
        {
          CodeAccessPermission.RevertAssert();
        }
      }
      else
        msgFilePath = "";

      if (bTrace)
        DB2Trace.PDExit1(446825622u, 0, time, 5u, 0, msgFilePath);
      return msgFilePath;
    }

    public String GetString(String stringID) =>
        GetString(stringID, null);

    public String GetString(String stringID, String[] subStrings)
    {
      try
      {
        // Throws (and is rethrown below as SQL10007N) when stringID matches no node under the top
        // node, or when the file had no NLS_STRINGS root so m_topNode is null. The id is an XPath
        // evaluated relative to the top node, so "SQL0401" selects its child element of that name.
        String retVal = m_topNode.SelectSingleNode(stringID).InnerText.Trim();
        if (retVal != null)
          retVal = retVal.Replace("\r\n", "");

        if (subStrings == null)
          return retVal;

        for (int i = 0; i < subStrings.Length; i++)
        {
          String target = subStrings[i];
          // Placeholders are 1-based: subStrings[0] replaces "%1", subStrings[1] replaces "%2".
          // Replace is plain text, so with ten or more tokens "%1" also matches the start of
          // "%10"; e.g. "%10" with tokens[0]="x" becomes "x0" before "%10" is reached.
          retVal = retVal.Replace("%" + (i + 1),
            target);
        }
        return retVal;
      }
      catch (Exception)
      {
        // Any failure, including a bad XPath or a null token passed to Replace, is reported as
        // this one message with reason code 4; the original exception is dropped.
        throw new Exception("SQL10007N" + " Message \"" +
          stringID + "\" could not be retrieved.  Reason code: \"" + 4 + "\".");
      }
    }

    // This method is required by the interface IEnumerator.
    public Object Current
    {
      get
      {
        // The reader is positioned before the first entry after construction or Reset (current
        // node is the top node) and past the end once MoveNext returns false (null); both states
        // are invalid for Current.
        if (m_currNode == m_topNode || m_currNode == null)
          throw new InvalidOperationException();

        return m_currNode.Name + ": " + m_currNode.InnerText.Trim();
      }
    }

    // This method is required by the interface IEnumerator.
    public bool MoveNext()
    {
      if (m_currNode != null)
      {
        // The first call steps from the top node to its first child; later calls move to the next
        // sibling.
        if (m_currNode != m_topNode)
          m_currNode = m_currNode.NextSibling;
        else
          m_currNode = m_topNode.FirstChild;

        // Comment nodes in the file are skipped so only message entries are enumerated. Whitespace
        // nodes are not skipped here.
        while (m_currNode != null && m_currNode.Name == "#comment")
          m_currNode = m_currNode.NextSibling;

        if (m_currNode != null)
          return true;
        else
          return false;
      }
      else
        return false;
    }

    // This method is required by the interface IEnumerator.
    public void Reset() => m_currNode = m_topNode;
    /// <summary>
    /// Returns this same instance, so every foreach over one DB2Resource shares a single position
    /// and no Reset happens between loops.
    /// </summary>
    public IEnumerator GetEnumerator() => this;
  }

  // This is a static class to get NLS string resources
  //
  // Usage:
  //      CNLS.SetLocaleFileName(m_localeFileName);
  //	    string id = CNLS.loadString("SQL0401");
  public class CNLS
  {
    // this is the resource that gets initialized when any one of the loadStrings() is called first
    public static DB2Resource m_resource = null;

    // this is the locale set through SetLocale, a culture name
    private static String m_locale = null;

    // this is the nls xml file set through SetLocaleFileName
    private static String m_localeFileName = null;

    // this is the location path set through SetLocaleFileLocation
    private static String m_location = null;

    // set the locale if user wants to use a different locale other than current culture
    public static void SetLocale(String locale) => m_locale = locale;

    // set the nls file name
    public static void SetLocaleFileName(String fileName) => m_localeFileName = fileName;

    // set the location of the nls file
    public static void SetLocaleFileLocation(String location) => m_location = location;

    public static void Initialize()
    {
      // Creates the shared resource once. Later calls to SetLocale, SetLocaleFileName or
      // SetLocaleFileLocation have no effect after that, and the check is not locked.
      if (m_resource == null)
      {
        if (m_locale == null)
          m_resource = new DB2Resource(m_localeFileName, m_location);
        else
          m_resource = new DB2Resource(new CultureInfo(m_locale),
            m_localeFileName, m_location);
      }
    }

    // return the string paring up with the given stringID inside of the locale xml file
    public static String loadString(String stringID)
    {
      // check to see whether 0the resource file is initialized/or whether the resulting parsed file and trees don't exist yet
      // if m_resouce has not been initlize, then call Initialize to initialize it for the first time
      if (m_resource == null)
        Initialize();

      // the string returned based on the '#' stringID passed in
      String stringValue = null;

      try
      {
        // the resource file has been parsed already prior to calling this method
        stringValue = m_resource.GetString(stringID);
      }
      catch
      {
        // Any lookup failure, including a null resource, yields the literal "UnknownID" instead of
        // an exception.
        stringValue = "UnknownID";
      }

      return stringValue;
    }

    public static String loadString(String stringID, String[] subStrings) {
      if (m_resource == null)
        Initialize();

      // the string returned based on the '#' stringID passed in
      String stringValue = null;

      try
      {
        // the resource file has been parsed already prior to calling this method
        stringValue = m_resource.GetString(stringID, subStrings);
      }
      catch
      {
        stringValue = "UnknownID";
      }
      return stringValue;
    }

    public static String loadStringControlText(String stringID, System.Windows.Forms.Control control)
    {
      if (m_resource == null)
        Initialize();
      try
      {
        control.Text = m_resource.GetString(stringID);
      }
      catch
      {
        // The control receives the fallback text too, so the returned value always matches
        // control.Text.
        control.Text = "UnknownID";
      }
      return control.Text;
    }
  }

  // ****************************************
  // DB2 .Net Data Provider
  // DB2Resources is a class that returns message from the db2nmp.xml file
  // based on the following:
  // 1) passed in culture info culture
  // 2) passed in xml file name,
  // 3) current culture info
  // 4) en_US
  public class DB2Resources : IEnumerator
  {
    private const String DB2NMP_RESOURCE_FILE = "db2nmp.xml";

    // This is the private member indicating the resource file name
    String m_resFileName = DB2NMP_RESOURCE_FILE;

    // This is a hastable to be filled up by GetResource(CultureInfo)
    // The hashtable will keep all cached resources
    private Hashtable m_resourceTable = new Hashtable();

    // This is the default culture specified by user through constructor
    // By default it will be CurrentCulture
    private CultureInfo m_defaultCulture = CultureInfo.CurrentCulture;

    public DB2Resources() { }

    public DB2Resources(CultureInfo cultureInfo) => m_defaultCulture = cultureInfo;

    /// <summary>
    /// The culture stays CurrentCulture as captured when this object was constructed, not when each
    /// call is made.
    /// </summary>
    public DB2Resources(String resFileName) => m_resFileName = resFileName;

    public String GetString(String stringID) =>
        GetResource(m_defaultCulture).GetString(stringID, null);

    public String GetString(String stringID, String[] tokens) =>
        GetResource(m_defaultCulture).GetString(stringID, tokens);

    public String GetString(CultureInfo cultureInfo, String stringID) =>
        GetResource(cultureInfo).GetString(stringID, null);

    public String GetString(CultureInfo cultureInfo,
                            String stringID,
                            String[] tokens) =>
                GetResource(cultureInfo).GetString(stringID, tokens);

    private DB2Resource GetResource(CultureInfo cultureInfo)
    {
      DB2Resource resource;
      // Hashtable allows one writer with concurrent readers, so the unlocked check is a fast path;
      // the second check under the lock stops two threads that both missed from each loading the
      // same culture, where the second Add would throw a duplicate-key exception.
      if (m_resourceTable.Contains(cultureInfo))
        resource = (DB2Resource)m_resourceTable[cultureInfo];
      else
      {
        lock (this)
        {
          if (m_resourceTable.Contains(cultureInfo))
            resource = (DB2Resource)m_resourceTable[cultureInfo];
          else
          {
            // Each culture loads its file once and stays cached for the life of this object.
            resource = new DB2Resource(cultureInfo, m_resFileName);
            m_resourceTable.Add(cultureInfo, resource);
          }
        }
      }
      return resource;
    }

    // This method is required by the interface IEnumerator.
    public Object Current =>
        GetResource(m_defaultCulture).Current;

    // This method is required by the interface IEnumerator.
    public bool MoveNext() =>
        GetResource(m_defaultCulture).MoveNext();

    // This method is required by the interface IEnumerator.
    public void Reset() => GetResource(m_defaultCulture).Reset();
    public IEnumerator GetEnumerator() => this;
  }
}
