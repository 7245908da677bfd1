/*
 * Holds compile-time version constants. Being const, each value is copied into code that reads it
 * at compile time, so changes reach that code only when it is rebuilt.
 */
namespace IBM.Data.U2.Ucinet
{
    /// <summary>provides Assembly level version strings</summary>
    public sealed class NMPConstants
    {
        /// <summary>
        /// Suffixes 10, 11, 20 and 35 map to fourth parts 0 through 3.
        /// </summary>
        internal const string ASSEMBLY_VERSION10 = "9.0.0.0";
        internal const string ASSEMBLY_VERSION11 = "9.0.0.1";
        internal const string ASSEMBLY_VERSION20 = "9.0.0.2";
        internal const string ASSEMBLY_VERSION35 = "9.0.0.3";
        /// <summary>
        /// Equals MAJOR_VERSION, MINOR_VERSION and FIXPACK_NUM joined by dots.
        /// </summary>
        internal const string SPECF_ASSEMBLY_FILE_VERSION = "9.5.1";
        internal const string SPECF_ASSEMBLY_FILE_VERSION10 = "9.5.1.0";
        internal const string SPECF_ASSEMBLY_FILE_VERSION11 = "9.5.1.1";
        internal const string SPECF_ASSEMBLY_FILE_VERSION20 = "9.5.1.2";
        internal const string SPECF_ASSEMBLY_FILE_VERSION35 = "9.5.1.3";
        internal const string SPECF_ASSEMBLY_VERSION10 = "9.5.1.0";
        internal const string SPECF_ASSEMBLY_VERSION11 = "9.5.1.1";
        internal const string SPECF_ASSEMBLY_VERSION20 = "9.5.1.2";
        internal const string SPECF_ASSEMBLY_VERSION35 = "9.5.1.3";
        internal const string ASSEMBLY_BUILD_LEVEL = "20080328";
        /// <summary>
        /// Keep equal to ASSEMBLY_BUILD_LEVEL; nothing here ties them together.
        /// </summary>
        internal const int ASSEMBLY_BUILD_LEVEL_INT = 20080328;
        internal const int FIXPACK_NUM = 1;
        internal const int MAJOR_VERSION = 9;
        internal const int MINOR_VERSION = 5;
    }
}
