/*
 * Internal constants holding the assembly's version and build identifiers. The four-part strings
 * come in groups whose names end in 10, 11, 20 and 35, and they differ only in the last component.
 * The integer fields repeat parts of these strings, so MAJOR_VERSION, MINOR_VERSION and
 * FIXPACK_NUM match SPECF_ASSEMBLY_FILE_VERSION.
 */
namespace IBM.Data.DB2
{
  public sealed class NMPConstants
  {
    internal const string ASSEMBLY_VERSION10    = "9.0.0.0";
    internal const string ASSEMBLY_VERSION11    = "9.0.0.1";
    internal const string ASSEMBLY_VERSION20    = "9.0.0.2";
    internal const string ASSEMBLY_VERSION35    = "9.0.0.3";

    internal const string SPECF_ASSEMBLY_FILE_VERSION   = "9.1.4";
    internal const string SPECF_ASSEMBLY_FILE_VERSION10 = "9.1.4.0";
    internal const string SPECF_ASSEMBLY_FILE_VERSION11 = "9.1.4.1";
    internal const string SPECF_ASSEMBLY_FILE_VERSION20 = "9.1.4.2";
    internal const string SPECF_ASSEMBLY_FILE_VERSION35 = "9.1.4.3";

    internal const string SPECF_ASSEMBLY_VERSION10      = "9.1.4.0";
    internal const string SPECF_ASSEMBLY_VERSION11      = "9.1.4.1";
    internal const string SPECF_ASSEMBLY_VERSION20      = "9.1.4.2";
    internal const string SPECF_ASSEMBLY_VERSION35      = "9.1.4.3";
    /// <summary>
    /// The string and integer forms carry the same digits, so a change to one must also be made to
    /// the other.
    /// </summary>
    internal const string ASSEMBLY_BUILD_LEVEL = "20071029";
    internal const int    ASSEMBLY_BUILD_LEVEL_INT = 20071029;
    internal const int    FIXPACK_NUM = 4;
    internal const int    MAJOR_VERSION = 9;
    internal const int    MINOR_VERSION = 1;
  }

}
