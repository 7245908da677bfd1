/*
 * Holds the provider's assembly version strings and its numeric major, minor, fix pack and build
 * constants as compile-time values.
 */
namespace IBM.Data.Prireria
{
    [System.Reflection.Obfuscation(Exclude=true)]
    public sealed class NMPConstants
    {
        /// <summary>
        /// These four strings differ only in their last part, 0 to 3.
        /// </summary>
        internal const string ASSEMBLY_VERSION10 = "9.0.0.0";	
        internal const string ASSEMBLY_VERSION11 = "9.0.0.1";
        internal const string ASSEMBLY_VERSION20 = "9.0.0.2"; 
        internal const string ASSEMBLY_VERSION35 = "9.0.0.3"; 
        internal const string SPECF_ASSEMBLY_FILE_VERSION = "9.5.3"; 
        internal const string SPECF_ASSEMBLY_FILE_VERSION10 = "9.5.3.0";
        internal const string SPECF_ASSEMBLY_FILE_VERSION11 = "9.5.3.1";
        internal const string SPECF_ASSEMBLY_FILE_VERSION20 = "9.5.3.2";
        internal const string SPECF_ASSEMBLY_FILE_VERSION35 = "9.5.3.3"; 
        internal const string SPECF_ASSEMBLY_VERSION10 = "9.5.3.0";
        internal const string SPECF_ASSEMBLY_VERSION11 = "9.5.3.1";
        internal const string SPECF_ASSEMBLY_VERSION20 = "9.5.3.2";
        internal const string SPECF_ASSEMBLY_VERSION35 = "9.5.3.3"; 
        /// <summary>
        /// The string and int forms hold the same digits and must be changed together.
        /// </summary>
        internal const string ASSEMBLY_BUILD_LEVEL = "20081118";
        internal const int ASSEMBLY_BUILD_LEVEL_INT = 20081118;
        /// <summary>
        /// The major, minor and fix pack numbers match the "9.5.3" file version above.
        /// </summary>
        internal const int FIXPACK_NUM = 3;
        internal const int MAJOR_VERSION = 9;
        internal const int MINOR_VERSION = 5;
    }
}
