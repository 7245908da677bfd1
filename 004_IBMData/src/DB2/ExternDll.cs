/*
 * Native library file names as string constants; the class holds no state.
 */
namespace IBM.Data.DB2
{
  internal class ExternDll
  {
    public ExternDll()
    {
    }

    public const string Kernel = "kernel32.dll";
    public const string DB2APP = "db2app.dll";
    public const string DB2Locale = "db2locale.dll";
    public const string DB2Sys = "db2sys.dll";
    public const string DB2OLEDB = "ibmdadb2.dll";
    public const string Advapi = "advapi32.dll";
  }
}
