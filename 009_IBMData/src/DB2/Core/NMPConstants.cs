/*
 * Holds constant version strings and release numbers for the assembly, kept as const so they are
 * usable in attribute arguments.
 */
using System.Reflection;
using System.Security.Cryptography;


namespace IBM.Data.DB2
{
  [System.Reflection.Obfuscation(Exclude=true)]
  public sealed class NMPConstants
  {
#region assembly version values

    /// Contains the assembly version string which needs to be compliler-merge-able and thus needs to 
    /// be constant
    internal const string ASSEMBLY_VERSION10 = "9.0.0.0";
    internal const string ASSEMBLY_VERSION11 = "9.0.0.1";
    internal const string ASSEMBLY_VERSION20 = "9.0.0.2";
    internal const string ASSEMBLY_VERSION35 = "9.0.0.3";
    internal const string ASSEMBLY_VERSION40 = "9.7.4.4";

    internal const string  EF_V60_ASSEMBLY_VERSION40 = "10.5.5.6";

    // FORMAT FOR BLDLVL_INT: YYYYMMDD   
    
    internal const string SPECF_ASSEMBLY_FILE_VERSION = "11.1.3030";
    internal const string SPECF_ASSEMBLY_FILE_VERSION10 = "11.1.3030.0";
    /// <summary>
    /// Public const values are copied into any assembly that compiles against them, so a change
    /// here is only seen there after that assembly is rebuilt.
    /// </summary>
    public const string SPECF_ASSEMBLY_FILE_VERSION11 = "11.1.3030.1";
    public const string SPECF_ASSEMBLY_FILE_VERSION20 = "11.1.3030.2";
    public const string SPECF_ASSEMBLY_FILE_VERSION35 = "11.1.3030.3";
    public const string SPECF_ASSEMBLY_FILE_VERSION40 = "11.1.3030.4"; 
    
    /// <summary>
    /// These values equal the file version strings above, so both sets need the same edit.
    /// </summary>
    internal const string SPECF_ASSEMBLY_VERSION10 = "11.1.3030.0";
    internal const string SPECF_ASSEMBLY_VERSION11 = "11.1.3030.1";
    internal const string SPECF_ASSEMBLY_VERSION20 = "11.1.3030.2";
    internal const string SPECF_ASSEMBLY_VERSION35 = "11.1.3030.3";
    internal const string SPECF_ASSEMBLY_VERSION40 = "11.1.3030.4";

    /// _ Contains build level as of Feb 20 2018
    internal const string ASSEMBLY_BUILD_LEVEL = "n1802200100"; 
    /// <summary>
    /// Carries the same build digits as ASSEMBLY_BUILD_LEVEL with a four-digit year, so the two
    /// should change together.
    /// </summary>
    internal const int ASSEMBLY_BUILD_LEVEL_INT = 20180220;         

    internal const int MODLEVEL = 3;
    internal const int FIXPACK_NUM = 3;
    /// <summary>
    /// MAJOR_VERSION and MINOR_VERSION match the leading 11.1 of the SPECF version strings.
    /// </summary>
    internal const int MAJOR_VERSION = 11;
    internal const int MINOR_VERSION = 1;
#endregion

  }


}
