/*
 * Holds version strings and build-level values as compile-time constants, one version per targeted
 * .NET Framework release, plus major, minor and fix-pack numbers.
 */
using System.Reflection;
using System.Resources;
namespace IBM.Data.DB2 {
[System.Reflection.Obfuscation(Exclude=true)]
public sealed class NMPConstants {
  internal const string ASSEMBLY_VERSION10  = "9.0.0.0"; // .Net Framework 1.0
  internal const string ASSEMBLY_VERSION11  = "9.0.0.1"; // .Net Framework 1.1
  internal const string ASSEMBLY_VERSION20  = "9.0.0.2"; // .Net Framework 2.0
  internal const string ASSEMBLY_VERSION35  = "9.0.0.3"; // .Net Framework 3.5
  internal const string ASSEMBLY_VERSION40  = "9.7.4.4"; // .Net Framework 4.0
  internal const string EF_V60_ASSEMBLY_VERSION40 = "10.5.5.6"; // EF 6.0
  internal const string SPECF_ASSEMBLY_FILE_VERSION =  "11.1.0";
  internal const string SPECF_ASSEMBLY_FILE_VERSION10 =  "11.1.0.0"; // .Net Framework 1.0
  /// <summary>
  /// From here the file versions are public, so other assemblies copy these const values in at
  /// compile time and keep them until rebuilt.
  /// </summary>
  public const string SPECF_ASSEMBLY_FILE_VERSION11 =  "11.1.0.1"; // .Net Framework 1.1
  public const string SPECF_ASSEMBLY_FILE_VERSION20 =  "11.1.0.2"; // .Net Framework 2.0
  public const string SPECF_ASSEMBLY_FILE_VERSION35 =  "11.1.0.3"; // .Net Framework 3.5
  public const string SPECF_ASSEMBLY_FILE_VERSION40 =  "11.1.0.4"; // .Net Framework 4.0
  internal const string SPECF_ASSEMBLY_VERSION10 =  "11.1.0.0"; // .Net Framework 1.0
  internal const string SPECF_ASSEMBLY_VERSION11 =  "11.1.0.1"; // .Net Framework 1.1
  internal const string SPECF_ASSEMBLY_VERSION20 =  "11.1.0.2"; // .Net Framework 2.0
  internal const string SPECF_ASSEMBLY_VERSION35 =  "11.1.0.3"; // .Net Framework 3.5
  internal const string SPECF_ASSEMBLY_VERSION40 =  "11.1.0.4"; // .Net Framework 4.0
  /// <summary>
  /// The build level is kept as two separate literals, a string and an integer, and nothing here
  /// keeps them in step.
  /// </summary>
  internal const string ASSEMBLY_BUILD_LEVEL = "s1606081100";
  internal const int    ASSEMBLY_BUILD_LEVEL_INT = 20160609;
  internal const int FIXPACK_NUM  = 0; 
  /// <summary>
  /// These match the first two parts of the SPECF strings, 11 and 1, but must be updated
  /// separately.
  /// </summary>
  internal const int MAJOR_VERSION  = 11; 
  internal const int MINOR_VERSION  = 1; 
}
}
