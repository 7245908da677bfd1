/*
 * Sequential, Unicode-marshalled struct that gathers the connection settings into one block for
 * native code. The field order and types define the unmanaged layout, so reordering, inserting or
 * retyping a field changes what the native side reads at every later offset. Because of
 * CharSet.Unicode, the string fields marshal as pointers to wide-character strings.
 */
namespace IBM.Data.DB2.iSeries
{
    using System;
    using System.Data.Common;
    using System.Data.SqlTypes;
    using System.Runtime.InteropServices;

	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
	internal struct MpDcConnection
	{
		internal int ConnectionTimeout;
		internal string Database;
		internal string DataSource;
		internal string UserID;
		internal string Password;
		internal int SSL;
		internal int DataCompression;
		internal int SortSequence;
		internal string SortLanguageId;
		internal string SortTableLib;
		internal string SortTableFile;
		internal int HexParserOption;
		internal int MaximumDecimalPrecision;
		internal int MaximumDecimalScale;
		internal int MinimumDivideScale;
		internal string DefaultCollection;
		internal int NamingConvention;
		internal int NumericErrorOption;
		internal int LobThreshold;
		internal string LibraryList;
		internal int ServerVersion;
		/// <summary>
		/// Marshalled as one byte instead of the default four-byte Win32 BOOL, which shifts the
		/// offset of every field after it.
		/// </summary>
		[MarshalAs(UnmanagedType.U1)]
		internal bool isKerberos;
		internal string JobName;
		internal int QueryOptimizeGoal;
		internal int QueryStorageLimit;
		internal int DecfloatRoundingMode;
		internal int DecfloatErrorOption;
		internal string ApplicationName;
		internal string ClientAccounting;
		internal string ClientUserID;
		internal string ClientWorkstation;
		internal string ClientProgramID;
		internal string ClientVersionLevel;
		internal UInt16 JobCCSID;
		/// <summary>
		/// Marshalled with the size of DcIsoLevel's underlying type, so changing that enum's base
		/// type would change this layout.
		/// </summary>
		internal DcIsoLevel AutocommitIsoLevel;
		// Concurrent access
		internal short concurrentAccessResolution;
		// XML
		internal UInt16 XmlCCSID;
		internal UInt16 XmlStripWhitespace;
		internal short XmlDeclarationOption;
		internal short iPrompt;
	}
}
