/*
 * Holds compile-time version values as constants: dotted four-part version strings, a build-level
 * string and integer, and separate integer version parts.
 */
namespace IBM.Data.Prireria
{
    using System.Reflection;

    [Obfuscation(Exclude=true)]
    public sealed class NMPConstants
    {
        /// <summary>
        /// Because these are const, each use is copied into the compiled calling code, so a changed
        /// value takes effect there only after that code is rebuilt.
        /// </summary>
        internal const string ASSEMBLY_VERSION10 = "9.0.0.0";
        internal const string ASSEMBLY_VERSION11 = "9.0.0.1";
        internal const string ASSEMBLY_VERSION20 = "9.0.0.2";
        internal const string ASSEMBLY_VERSION35 = "9.0.0.3";
        internal const string ASSEMBLY_VERSION40 = "9.7.4.4";
        internal const string EF_V60_ASSEMBLY_VERSION40 = "10.5.5.6";
        internal const string SPECF_ASSEMBLY_FILE_VERSION = "10.5.5";
        internal const string SPECF_ASSEMBLY_FILE_VERSION10 = "10.5.5.0";
        /// <summary>
        /// Only these four are public; each equals the SPECF_ASSEMBLY_VERSION member with the same
        /// suffix, as SPECF_ASSEMBLY_FILE_VERSION10 does too.
        /// </summary>
        public const string SPECF_ASSEMBLY_FILE_VERSION11 = "10.5.5.1";
        public const string SPECF_ASSEMBLY_FILE_VERSION20 = "10.5.5.2";
        public const string SPECF_ASSEMBLY_FILE_VERSION35 = "10.5.5.3";
        public const string SPECF_ASSEMBLY_FILE_VERSION40 = "10.5.5.4";
        internal const string SPECF_ASSEMBLY_VERSION10 = "10.5.5.0";
        internal const string SPECF_ASSEMBLY_VERSION11 = "10.5.5.1";
        internal const string SPECF_ASSEMBLY_VERSION20 = "10.5.5.2";
        internal const string SPECF_ASSEMBLY_VERSION35 = "10.5.5.3";
        internal const string SPECF_ASSEMBLY_VERSION40 = "10.5.5.4";
        internal const string ASSEMBLY_BUILD_LEVEL = "s141128";
        internal const int ASSEMBLY_BUILD_LEVEL_INT = 20141128;
        /// <summary>
        /// These integers, 10, 5 and 5, match the parts of SPECF_ASSEMBLY_FILE_VERSION, "10.5.5",
        /// so changing one set without the other leaves them disagreeing.
        /// </summary>
        internal const int FIXPACK_NUM = 5;
        internal const int MAJOR_VERSION = 10;
        internal const int MINOR_VERSION = 5;
    }
}
