/*
 * Maps Entity Framework's EDM primitive types to DB2 store types and back for four server
 * families, and serves the store schema XML that Entity Framework reads to reverse-engineer a
 * database. The constructor parses the manifest token in three ways: the prefix picks the server
 * family, fixed character positions give the version, and later comma fields give a feature bit
 * mask, an index into DB2ProviderServices.FilterInfoSList and a case-sensitivity flag. GetEdmType
 * and GetStoreType use those flags, the per-family size limits and the StoreSupports predicates to
 * choose type names and facets. GetDbInformation returns either the mapping resource unchanged or
 * a schema definition resource that GetXmlResource rewrites line by line, replacing each @@@@@
 * marker with SQL filter text built from the filter info. Most methods bracket their work with pd*
 * trace calls, which do nothing unless DB2 tracing is on for this component.
 */
using System;
using System.IO;
using System.Xml;
using System.Reflection;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using IBM.Data.DB2;
using System.Text;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core;
using System.Data.Entity.Core.Metadata.Edm;

namespace IBM.Data.DB2.EntityFramework
{
  /// <summary>
  /// A manifest for DB2 provider containing type mapping information for the provider.
  /// </summary>
  class DB2ProviderManifest : DbXmlEnabledProviderManifest
  {
    #region Constructor
    /// <summary>
    /// A sample token in the format the constructor parses. Its prefix is not "IDS", "AS," or
    /// "DB2,", so it selects LUW. Traced: the text from the first ", " is ", 10.05.0005, 4684447,
    /// 0,true", which gives version 10, minor 5, revision 5, feature mask 4684447, filter index 0
    /// and case sensitivity true.
    /// </summary>
    internal const string DefaultLUWToken = "DB2/NT64, 10.05.0005, 4684447, 0,true";
    /// <summary>
    /// Marker that tags a line of a schema definition resource for rewriting. GetXmlResource reads
    /// the six characters after it as the tag type, and each Process* method builds its key as this
    /// marker plus that type, so both sides must use the same spelling.
    /// </summary>
    private const string SqlTokenReplaceKey = "@@@@@";
    /// <summary>
    /// The full manifest token as the constructor received it. GetFilterInfo splits it again later
    /// to find the filter index, so it must keep the comma layout the constructor parsed.
    /// </summary>
    internal string _token = string.Empty;
    /// <summary>
    /// Longest bounded string that GetStoreType maps to varchar. Longer bounded strings become
    /// lvarchar (IDS, non-Unicode only) or clob. The constructor overrides all three limits for
    /// IDS, AS400 and OS390, so these initial values remain only for LUW.
    /// </summary>
    private int varcharMaxSize = 32672;
    /// <summary>
    /// Upper length for lvarchar on the IDS non-Unicode path of GetStoreType. No other path reads
    /// it, so the values assigned to it for the other families have no effect on the mapping.
    /// </summary>
    private int longVarcharMaxSize = 32700;
    /// <summary>
    /// GetStoreType turns a bounded variable-length binary longer than this into blob without a
    /// length. IDS sets it to 0, but IDS takes the blob branch before this comparison is reached.
    /// </summary>
    private int varBinaryMaxSize = 32672;

    /// <summary>
    /// Server family passed to GetXmlResource and to every Process* method, so that each emits that
    /// family's catalog column and alias names. The constructor records the same choice in the m_b*
    /// flags, and GetStoreSchemaDescription converts the flags into this value.
    /// </summary>
    internal enum DbServerType
    {
      AS400 = 1,
      IDS = 2,
      LUW = 3,
      OS390 = 4
    };

    /// <summary>
    /// Escape character that SupportsEscapingLikeArgument reports. likeEscapeString must hold the
    /// same single character, because EscapeLikeArgument inserts the string form while callers are
    /// told the char form.
    /// </summary>
    private const char likeEscapeCharacter = '\\';
    private const string likeEscapeString = @"\";

    /// <summary>
    /// Category codes that ECF_ID_PACK places from bit 16 up. EF_API_ID uses the external value and
    /// EF_FNC_ID the internal one, so a trace can tell public entry points from helper calls with
    /// the same function number.
    /// </summary>
    internal static UInt32
    ECF_ID_CAT_INTERNAL_API = 2,
    ECF_ID_CAT_EXTERNAL_API = 3;

    /// <summary>
    /// Product and component codes for the packed trace identifiers. SQLT_EF is also the component
    /// that isTraceOn asks DB2Trace about, so it switches every trace call in this class on or off
    /// at once.
    /// </summary>
    internal static UInt32
      PROD_DB2 = 3,
      SQLT_EF = 193;

    /// <summary>
    /// Bit positions of the category, component and product fields in a packed trace identifier;
    /// these are the same amounts that ECF_ID_PACK shifts by.
    /// </summary>
    internal static UInt32
      ECF_ID_CAT_SHIFT = 16,
      ECF_ID_COMP_SHIFT = 19,
      ECF_ID_PROD_SHIFT = 27;

    /// <summary>
    /// Type tags handed to DB2Trace with each traced value to say how it is formatted. Callers pass
    /// the tag that matches the traced object, for example PD_TYPE_BOOL with m_bIDSSupportLateral
    /// and PD_TYPE_HEXDUMP with facet numbers.
    /// </summary>
    internal static UInt32
      PD_TYPE_BOOL = 34,
      PD_TYPE_STRING = 6,
      PD_TYPE_SINT = 13,
      PD_TYPE_UINT = 3,
      PD_TYPE_PTR = 1,
      PD_TYPE_HEXDUMP = 4,
      PD_TYPE_DECIMAL = 35,
      PD_TYPE_NMP_CONNECTIONSTRING = 178257923;

    /// <summary>
    /// Lazy caches filled by the first GetStoreTypes or GetStoreFunctions call. Later calls return
    /// the same collection without asking the base class again.
    /// </summary>
    private ReadOnlyCollection<PrimitiveType> _primitiveTypes = null;
    private ReadOnlyCollection<EdmFunction> _functions = null;

    /// <summary>
    /// The constructor sets exactly one of the four family flags, chosen by the token prefix. The
    /// type mapping, the resource selection and the StoreSupports fallbacks all branch on these
    /// flags.
    /// </summary>
    internal bool m_bIDS = false;
    internal bool m_bAS400 = false;
    internal bool m_bOS390 = false;
    internal bool m_bLUW = false;
    /// <summary>
    /// Version parts read from fixed positions in the token. After construction they always hold
    /// parsed values, because a token that cannot be parsed makes the constructor throw before an
    /// instance exists.
    /// </summary>
    internal int m_majorVersion = -1;
    internal int m_minorVersion = -1;
    internal int m_revisionVersion = -1;
    /// <summary>
    /// Feature bit mask from the third token field. When it is non-zero, each StoreSupports
    /// predicate asks DB2Connection.ServerSupports; when it is zero, because the field is absent or
    /// holds 0, the predicates fall back to rules on family and version.
    /// </summary>
    internal ulong serverSupportBitMask1 = 0;
    /// <summary>
    /// Set only for IDS, from the version test in the constructor, which also writes it to the
    /// trace.
    /// </summary>
    internal bool m_bIDSSupportLateral = false;
    /// <summary>
    /// True only when the fifth token field is exactly "true". That field is not trimmed, so a
    /// value of " true" with a leading space leaves the flag false.
    /// </summary>
    internal bool isEFCaseSensitive = false;

    /// <summary>
    /// Construct for DB2ProviderManifest taking manifest token. manifestToken is version
    /// </summary>
    public DB2ProviderManifest(string manifestToken)
      : base(GetProviderManifest(manifestToken))
    {
      // GetProviderManifest has already run through the base constructor call, so a null or empty
      // token has thrown before this point and the token can be used safely below.
      pdApiEntry1(11, PD_TYPE_STRING, 0, manifestToken);
      _token = manifestToken;
      // Takes the text from the first ", " onward, for example ", 10.05.0005, 4684447, 0,true" for
      // DefaultLUWToken. A token without ", " gives IndexOf -1, and Substring then throws
      // ArgumentOutOfRangeException.
      string lServerVersion = _token.Substring(manifestToken.IndexOf(", "));
      // Positions 2 to 11 must exist for the three fixed-width version fields read next, so
      // anything shorter than 12 characters is rejected here instead of failing inside Substring.
      if (lServerVersion.Length < 12)
      {
        throw new ArgumentException("manifestToken could not be used to determine the correct store type and version");
      }

      // Fixed columns: characters 2-3 hold the major version, 5-6 the minor and 8-11 the revision,
      // so "10.05.0005" gives 10, 5 and 5. A non-digit in any of these fields makes int.Parse
      // throw FormatException out of the constructor.
      m_majorVersion = int.Parse(lServerVersion.Substring(2, 2));
      m_minorVersion = int.Parse(lServerVersion.Substring(5, 2));
      m_revisionVersion = int.Parse(lServerVersion.Substring(8, 4));

      // These prefix tests must match the ones in GetProviderManifest, so that the XML manifest
      // and the flags describe the same family. "DB2/NT64" does not start with "DB2," and
      // therefore falls through to LUW.
      if (_token.StartsWith("IDS"))
      { // IDS
        m_bIDS = true;
        // IDS limits: varchar only up to 255, lvarchar up to 32739, and varBinaryMaxSize 0. As a
        // result, GetStoreType sends a bounded non-Unicode string of 256 to 32739 characters to
        // lvarchar and anything longer to clob.
        varcharMaxSize = 255;
        longVarcharMaxSize = 32739;
        varBinaryMaxSize = 0;

        // Set LateralDerivedTableSupported
        if (((m_majorVersion == 11) && (m_minorVersion >= 70) && ((m_revisionVersion >= 7300) || (m_revisionVersion >= 8000))) ||
          ((m_majorVersion == 12) && (m_minorVersion >=10) && (m_revisionVersion >=2000)) || (m_majorVersion > 12))
        {
          // The test holds for 11.70 or a higher minor with revision at least 7300, for 12.10 or a
          // higher minor with revision at least 2000, and for any major above 12. For example,
          // 12.10.2000 qualifies and 12.10.1999 does not.
          m_bIDSSupportLateral = true;
        }
        pdFncData1(11, 0, PD_TYPE_BOOL, 0, m_bIDSSupportLateral);
      }
      else if (_token.StartsWith("AS,"))
      { // iSeries
        m_bAS400 = true;
        // AS400 uses 32740 and OS390 uses 32704 for all three limits, so on those families
        // varchar, lvarchar bounds and varbinary share one threshold.
        varcharMaxSize = 32740;
        longVarcharMaxSize = 32740;
        varBinaryMaxSize = 32740;
      }
      else if (_token.StartsWith("DB2,"))
      { // z/OS
        m_bOS390 = true;
        varcharMaxSize = 32704;
        longVarcharMaxSize = 32704;
        varBinaryMaxSize = 32704;
      }
      else
        m_bLUW = true;

      // Splits into at most five fields, so anything after the fourth comma stays in the last
      // field. Field 0 holds the server name and the version, field 2 the feature mask, field 3
      // the filter index that GetFilterInfo reads, and field 4 the case flag.
      string[] manifestTokenArray = _token.Split(new char[] { ',' }, 5);
      if (manifestTokenArray.Length > 2)
      {
        // Trimmed, then parsed as ulong, so " 4684447" from the default token becomes the mask. A
        // non-numeric field throws FormatException from the constructor.
        serverSupportBitMask1 = ulong.Parse(manifestTokenArray[2].Trim());
        // With only three or four fields the case flag stays false, while the mask is still read.
        if (manifestTokenArray.Length > 4)
        {
          if (manifestTokenArray[4] == "true")
            isEFCaseSensitive = true;
        }
      }
      // When an exception leaves the constructor this exit call is skipped, so a trace shows an
      // entry with no matching exit for a rejected token.
      pdApiExit(11);
    }
    #endregion

    #region Overriden methods

    /// <summary>
    /// Returns an XmlReader to the provider manifest based on the version
    /// </summary>
    /// <param name="manifestToken">Version of the provider manifest to return</param>
    /// <returns>XmlReader over the provider manifest</returns>
    internal static XmlReader GetProviderManifest(string manifestToken)
    {
      // Static because the constructor passes its result to the base constructor before any
      // instance state exists. For the same reason it tests the prefix itself instead of using the
      // m_b* flags.
      pdFncEntry1(12, PD_TYPE_STRING, 0, manifestToken);
      // This is the first code to touch the token during construction, so this check also protects
      // the constructor's own parsing from a null value.
      if (String.IsNullOrEmpty(manifestToken))
      {
        throw new ArgumentException("manifestToken should not be null/empty");
      }
      else
      {
        //return a manifest according to server

        XmlReader xmlreader;
        // Each family has its own embedded manifest, chosen by the same prefix rules as the
        // constructor. The reader comes straight from the assembly resource, without the marker
        // rewriting applied to schema definitions.
        if (manifestToken.StartsWith("IDS"))
          xmlreader = GetXmlResource("IBM.Data.DB2.EntityFramework.DB2ProviderManifestForIDS.xml");
        else if (manifestToken.StartsWith("AS,"))
          xmlreader = GetXmlResource("IBM.Data.DB2.EntityFramework.DB2ProviderManifestForAS400.xml");
        else if (manifestToken.StartsWith("DB2,"))
          xmlreader = GetXmlResource("IBM.Data.DB2.EntityFramework.DB2ProviderManifestForOS390.xml");
        else
          xmlreader = GetXmlResource("IBM.Data.DB2.EntityFramework.DB2ProviderManifestForLUW.xml");

        pdFncExit(12);

        return xmlreader;
      }
    }

    /// <summary>
    /// Returns an XmlReader to the storage schema description 
    /// </summary>
    /// <param name="informationType">Type of information</param>
    /// <returns>XmlReader over the storage schema description</returns>
    override protected XmlReader GetDbInformation(string informationType)
    {
      pdApiEntry1(13, PD_TYPE_STRING, 0, informationType);

      XmlReader result;
      // Only the two store schema information types are served. The definition goes through filter
      // rewriting in GetStoreSchemaDescription, while the mapping is returned as stored.
      if (informationType == DbProviderManifest.StoreSchemaDefinition)
      {
        result = GetStoreSchemaDescription();
      }
      else if (informationType == DbProviderManifest.StoreSchemaMapping)
      {
        result = GetStoreSchemaMapping();
      }
      else
      {
        // Any other information type fails with an exception here, so this method never returns
        // null.
        throw new ProviderIncompatibleException(string.Format("The provider returned null for the informationType '{0}'.", informationType));
      }

      pdApiExit(13);

      return result;
    }

    public override ReadOnlyCollection<PrimitiveType> GetStoreTypes()
    {
      pdApiEntry(14);

      // Computed on first use and then kept. base.GetStoreTypes builds the list from the manifest
      // XML that was handed to the base constructor, so the list depends on the token's family.
      if (_primitiveTypes == null)
      {
        _primitiveTypes = base.GetStoreTypes();
      }

      pdApiExit1(14, 0, PD_TYPE_STRING, 0, _primitiveTypes);

      return _primitiveTypes;
    }

    /// <summary>
    /// Returns store-specific function metadata.
    /// </summary>
    public override ReadOnlyCollection<EdmFunction> GetStoreFunctions()
    {
      pdApiEntry(15);

      if (_functions == null)
      {
        _functions = base.GetStoreFunctions();
      }

      pdApiExit1(15, 0, PD_TYPE_STRING, 0, _functions);

      return _functions;
    }

    public override TypeUsage GetEdmType(TypeUsage storeType)
    {
      pdApiEntry1(16, PD_TYPE_STRING, 0, storeType);

      if (storeType == null)
      {
        throw new ArgumentNullException("storeType");
      }

      TypeUsage edmType = null;
      // Lower-cased with the invariant culture, so both the dictionary lookup and the case labels
      // below compare against the lower-case form regardless of how the store type name was spelt.
      String storeTypeName = storeType.EdmType.Name.ToLowerInvariant();

      // The name must be a store type listed in the provider manifest XML; the base class keys its
      // dictionary by store type name. An unknown name fails here with ArgumentException before
      // the switch is reached.
      if (! StoreTypeNameToEdmPrimitiveType.ContainsKey(storeTypeName))
      {
        throw new ArgumentException(String.Format("The underlying provider does not support the type '{0}'.", storeTypeName));
      }

      // The EDM primitive type that the manifest pairs with this store type. The switch only
      // decides which facets to attach to it, not which primitive type to use.
      var primitiveType = StoreTypeNameToEdmPrimitiveType[storeTypeName];

      // some default values in case the facets weren't set
      int maxLength = 0;
      bool unicode = true;
      bool fixedLength = false;
      // True means that no bounded length was found: the cases below store the negation of
      // TryGetMaxLength's result here. The second switch passes maxLength only when this is false.
      bool maxLengthDefined = true;
      PrimitiveTypeKind primitiveTypeKind = default(PrimitiveTypeKind);

      pdApiData1(16, 10, PD_TYPE_STRING, 0, storeTypeName);
      // Cases that set edmType directly are finished after the switch. Cases that only set
      // primitiveTypeKind and the string or binary facets leave edmType null, and the switch after
      // this one completes them. Any name that is not listed throws NotSupportedException.
      switch (storeTypeName)
      {

        // ////////////////////////////////////
        // some types have variable length
        // ////////////////////////////////////
        // integer types

        case "smallint":
        case "int":
        case "integer":
        case "serial":
        case "int8":
        case "serial8":
        case "boolean":
          // Fixed-size numeric and boolean types need no facets, so the default usage of the
          // manifest's primitive type is used as it is.
          edmType = TypeUsage.CreateDefaultTypeUsage(primitiveType);
          break;
        case "bigint":
        case "bigserial":
          // bigint and bigserial are accepted only when StoreSupportsBigint holds. Without a
          // feature mask, that fails only for OS390 before version 9.
          if (StoreSupportsBigint())
          {
            edmType = TypeUsage.CreateDefaultTypeUsage(primitiveType);
          }
          else
          {
            throw new System.NotSupportedException(string.Format("The underlying store does not support the type '{0}'.", storeTypeName));
          }
          break;

        // floating point types
        case "real":
        case "smallfloat":
        case "float":
        case "double":
        case "double precision":
          edmType = TypeUsage.CreateDefaultTypeUsage(primitiveType);
          break;

        // decimals
        case "decimal":
        case "dec":
        case "numeric":
        case "money":
          byte precision, scale;
          // Precision and scale are copied only when both are present and bounded. If either one
          // is missing, the usage is created with unbounded precision and scale instead of a mix
          // of copied and default facets.
          if (TypeHelpers.TryGetPrecision(storeType, out precision) && TypeHelpers.TryGetScale(storeType, out scale))
          {
            edmType = TypeUsage.CreateDecimalTypeUsage(primitiveType, precision, scale);
          }
          else
          {
            edmType = TypeUsage.CreateDecimalTypeUsage(primitiveType);
          }

          break;

        case "decfloat":
          // decfloat follows the same precision and scale rule as decimal, but only when
          // StoreSupportsDecfloat holds; otherwise it throws NotSupportedException.
          if (StoreSupportsDecfloat())
          {
            byte pr, sc;
            if (TypeHelpers.TryGetPrecision(storeType, out pr) && TypeHelpers.TryGetScale(storeType, out sc))
            {
              edmType = TypeUsage.CreateDecimalTypeUsage(primitiveType, pr, sc);
            }
            else
            {
              edmType = TypeUsage.CreateDecimalTypeUsage(primitiveType);
            }
          }
          else
          {
            throw new System.NotSupportedException(string.Format("The underlying store does not support the type '{0}'.", storeTypeName));
          }
          break;

        // DateTime types
        case "datetime":
          // A null precision leaves the DateTime precision facet unset.
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, null);
          break;

        case "timestamp":
        case "timestmp":

          // timestamp and its short spelling timestmp both get precision 6.
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, (byte)6);
          break;

        case "date":
          // IDS passes 80 as the precision for date; the other families pass 0.
          if (m_bIDS)
            edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, (byte)80);
          else
            edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, (byte)0);

          break;

        case "time":
          edmType = TypeUsage.CreateTimeTypeUsage(primitiveType, null); // Since it's default, leave it null
          break;

        case "timestz":
        case "timestamp with time zone":
          // Mapped to DateTimeOffset only where StoreSupportsTimestampWithTimezone holds; without
          // a feature mask, that is OS390 above version 9.
          if (StoreSupportsTimestampWithTimezone())
          {
            edmType = TypeUsage.CreateDateTimeOffsetTypeUsage(primitiveType, null); // Since it's default, leave it null
          }
          else
          {
            throw new System.NotSupportedException(string.Format("The underlying store does not support the type '{0}'.", storeTypeName));
          }
          break;

        //Binary
        case "char for bit data":
        case "character for bit data":
          {
            // Fixed-length binary with Unicode off. A bounded MaxLength from the store type is
            // carried over, so char(16) for bit data becomes a fixed Binary with MaxLength 16;
            // without a bounded facet the binary usage has no length.
            primitiveTypeKind = PrimitiveTypeKind.Binary;
            unicode = false;
            fixedLength = true;
            maxLengthDefined = !TypeHelpers.TryGetMaxLength(storeType, out maxLength);
            break;
          }

        case "binary":
          if (StoreSupportsBinary())
          {
            primitiveTypeKind = PrimitiveTypeKind.Binary;
            unicode = false;
            fixedLength = true;
            maxLengthDefined = !TypeHelpers.TryGetMaxLength(storeType, out maxLength);
          }
          else
          {
            throw new System.NotSupportedException(string.Format("The underlying store does not support the type '{0}'.", storeTypeName));
          }
          break;

        case "varchar for bit data":
        case "character varying for bit data":
        case "blob":
        case "binary large object":
          // Variable-length binary, including the large-object names. A bounded MaxLength is kept;
          // otherwise the usage is created without a length.
          primitiveTypeKind = PrimitiveTypeKind.Binary;
          unicode = false;
          fixedLength = false;
          maxLengthDefined = !TypeHelpers.TryGetMaxLength(storeType, out maxLength);
          break;

        case "varbinary":
        case "varbin":
        case "binary varying":
          if (StoreSupportsBinary())
          {
            primitiveTypeKind = PrimitiveTypeKind.Binary;
            unicode = false;
            fixedLength = false;
            maxLengthDefined = !TypeHelpers.TryGetMaxLength(storeType, out maxLength);
          }
          else
          {
            throw new System.NotSupportedException(string.Format("The underlying store does not support the type '{0}'.", storeTypeName));
          }
          break;

        case "long varchar for bit data":
        case "byte":
        case "bit":
        case "varbit":
          primitiveTypeKind = PrimitiveTypeKind.Binary;
          // These names never look up MaxLength. maxLengthDefined stays true, so the usage is
          // created without a length even if the store type carried one.
          maxLengthDefined = true;
          unicode = false;
          fixedLength = false;
          break;

        // string types
        case "char":
        case "character":
        case "graphic":
          // Fixed-length character types are marked non-Unicode, graphic included. nchar below is
          // the only fixed-length string in this switch marked Unicode.
          primitiveTypeKind = PrimitiveTypeKind.String;
          fixedLength = true;
          unicode = false;
          maxLengthDefined = !TypeHelpers.TryGetMaxLength(storeType, out maxLength);
          break;

        case "nchar":
          primitiveTypeKind = PrimitiveTypeKind.String;
          fixedLength = true;
          unicode = true;
          maxLengthDefined = !TypeHelpers.TryGetMaxLength(storeType, out maxLength);
          break;

        case "varchar":
        case "char varying":
        case "character varying":
        case "vargraphic":
        case "varg":
        case "graphic varying":
        case "lvarchar":
        case "idssecuritylabel":
        case "clob":
        case "char large object":
        case "character large object":
        case "dbclob":
        case "double-byte character large object":
        case "DB2DynArray":
          // Variable-length strings and character large objects share one non-Unicode mapping,
          // with the length copied when the store type has a bounded one.
          primitiveTypeKind = PrimitiveTypeKind.String;
          fixedLength = false;
          unicode = false;
          maxLengthDefined = !TypeHelpers.TryGetMaxLength(storeType, out maxLength);
          break;

        case "interval":
          // interval is returned as a Unicode variable-length string rather than as a time type.
          primitiveTypeKind = PrimitiveTypeKind.String;
          fixedLength = false;
          unicode = true;
          maxLengthDefined = !TypeHelpers.TryGetMaxLength(storeType, out maxLength);
          break;

        case "datalink":
          if (StoreSupportsDatalink())
          {
            primitiveTypeKind = PrimitiveTypeKind.String;
            fixedLength = false;
            unicode = false;
            maxLengthDefined = !TypeHelpers.TryGetMaxLength(storeType, out maxLength);
          }
          else
          {
            throw new System.NotSupportedException(string.Format("The underlying store does not support the type '{0}'.", storeTypeName));
          }

          break;

        case "nvarchar":
        case "nvarchar2":
        case "text":
          primitiveTypeKind = PrimitiveTypeKind.String;
          fixedLength = false;
          unicode = true;
          maxLengthDefined = !TypeHelpers.TryGetMaxLength(storeType, out maxLength);
          break;

        case "long varchar":
        case "long vargraphic":
        case "longvar":
        case "longvarg":
          primitiveTypeKind = PrimitiveTypeKind.String;
          // The long types keep no length and are non-Unicode. nvarchar(max) and xml below are the
          // Unicode counterparts, also without length.
          maxLengthDefined = true;
          fixedLength = false;
          unicode = false;
          break;

        case "nvarchar(max)":
          primitiveTypeKind = PrimitiveTypeKind.String;
          maxLengthDefined = true;
          fixedLength = false;
          unicode = true;
          break;

        case "xml":
          if (StoreSupportsXml())
          {
            primitiveTypeKind = PrimitiveTypeKind.String;
            maxLengthDefined = true;
            fixedLength = false;
            unicode = true;
          }
          else
          {
            throw new System.NotSupportedException(string.Format("The underlying store does not support the type '{0}'.", storeTypeName));
          }

          break;

        case "rowid":
          // rowid becomes a fixed-length binary usage with length 40. It is set directly, so the
          // second switch is skipped.
          edmType = TypeUsage.CreateBinaryTypeUsage(primitiveType, true, 40);
          break;

        // datetime regional subtypes
        case "datetime second to second":
          // The Prireria datetime qualifiers map to Time when no date part is involved, otherwise
          // to DateTime. Each has its own precision value.
          edmType = TypeUsage.CreateTimeTypeUsage(primitiveType, 1);
          break;
        case "datetime second to fraction":
          // By the code, Time is used only for ranges that start at hour, minute or second and do
          // not end in fraction. Every range ending in fraction, and every range starting at day
          // or above, becomes DateTime. Each qualifier passes its own number through unchanged as
          // the precision argument.
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 2);
          break;
        case "datetime second to fraction(1)":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 4);
          break;
        case "datetime second to fraction(2)":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 5);
          break;
        case "datetime second to fraction(3)":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 6);
          break;
        case "datetime second to fraction(4)":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 7);
          break;
        case "datetime second to fraction(5)":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 8);
          break;
        case "datetime minute to second":
          edmType = TypeUsage.CreateTimeTypeUsage(primitiveType, 9);
          break;
        case "datetime minute to minute":
          edmType = TypeUsage.CreateTimeTypeUsage(primitiveType, 10);
          break;
        case "datetime minute to fraction":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 11);
          break;
        case "datetime minute to fraction(1)":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 12);
          break;
        case "datetime minute to fraction(2)":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 13);
          break;
        case "datetime minute to fraction(3)":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 14);
          break;
        case "datetime minute to fraction(4)":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 15);
          break;
        case "datetime minute to fraction(5)":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 16);
          break;
        case "datetime hour to second":
          edmType = TypeUsage.CreateTimeTypeUsage(primitiveType, 17);
          break;
        case "datetime hour to minute":
          edmType = TypeUsage.CreateTimeTypeUsage(primitiveType, 18);
          break;
        case "datetime hour to hour":
          edmType = TypeUsage.CreateTimeTypeUsage(primitiveType, 19);
          break;
        case "datetime hour to fraction":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 20);
          break;
        case "datetime hour to fraction(1)":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 21);
          break;
        case "datetime hour to fraction(2)":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 22);
          break;
        case "datetime hour to fraction(3)":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 23);
          break;
        case "datetime hour to fraction(4)":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 24);
          break;
        case "datetime hour to fraction(5)":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 25);
          break;
        case "datetime day to second":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 26);
          break;
        case "datetime day to minute":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 27);
          break;
        case "datetime day to hour":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 28);
          break;
        case "datetime day to day":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 29);
          break;
        case "datetime day to fraction":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 30);
          break;
        case "datetime day to fraction(1)":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 31);
          break;
        case "datetime day to fraction(2)":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 32);
          break;
        case "datetime day to fraction(3)":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 33);
          break;
        case "datetime day to fraction(4)":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 34);
          break;
        case "datetime day to fraction(5)":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 35);
          break;
        case "datetime month to second":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 36);
          break;
        case "datetime month to minute":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 37);
          break;
        case "datetime month to hour":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 38);
          break;
        case "datetime month to day":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 39);
          break;
        case "datetime month to month":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 40);
          break;
        case "datetime month to fraction":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 41);
          break;
        case "datetime month to fraction(1)":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 42);
          break;
        case "datetime month to fraction(2)":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 43);
          break;
        case "datetime month to fraction(3)":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 44);
          break;
        case "datetime month to fraction(4)":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 45);
          break;
        case "datetime month to fraction(5)":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 46);
          break;
        case "datetime year to second":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 47);
          break;
        case "datetime year to minute":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 48);
          break;
        case "datetime year to hour":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 49);
          break;
        case "datetime year to day":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 50);
          break;
        case "datetime year to month":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 51);
          break;
        case "datetime year to year":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 52);
          break;
        case "datetime year to fraction":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 53);
          break;
        case "datetime year to fraction(1)":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 54);
          break;
        case "datetime year to fraction(2)":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 55);
          break;
        case "datetime year to fraction(3)":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 56);
          break;
        case "datetime year to fraction(4)":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 57);
          break;
        case "datetime year to fraction(5)":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 58);
          break;
        case "datetime fraction to fraction":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 59);
          break;
        case "datetime fraction to fraction(1)":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 60);
          break;
        case "datetime fraction to fraction(2)":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 61);
          break;
        case "datetime fraction to fraction(3)":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 62);
          break;
        case "datetime fraction to fraction(4)":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 63);
          break;
        case "datetime fraction to fraction(5)":
          edmType = TypeUsage.CreateDateTimeTypeUsage(primitiveType, 64);
          break;

        default:
          // Names that are present in the manifest dictionary but not listed above end here, so
          // adding a store type to the XML also needs a matching case.
          throw new System.NotSupportedException(string.Format("The underlying provider does not support the type '{0}'.", storeTypeName));
      }
      // Only the string and binary cases reach this point with edmType still null; every other
      // case either set it or threw.
      if (edmType == null)
      {
        switch (primitiveTypeKind)
        {
          case PrimitiveTypeKind.String:
            // A bounded length from the store type is passed on. For example, varchar(100) gives a
            // non-Unicode variable String with MaxLength 100, while clob without a length facet
            // gives one with no length.
            if (!maxLengthDefined)
            {
              edmType = TypeUsage.CreateStringTypeUsage(primitiveType, unicode, fixedLength, maxLength);
            }
            else
            {
              edmType = TypeUsage.CreateStringTypeUsage(primitiveType, unicode, fixedLength);
            }
            break;

          case PrimitiveTypeKind.Binary:
            // Same rule for binary: char(8) for bit data yields a fixed Binary with MaxLength 8,
            // while blob without a bounded facet yields one with no length.
            if (!maxLengthDefined)
            {
              edmType = TypeUsage.CreateBinaryTypeUsage(primitiveType, fixedLength, maxLength);
            }
            else
            {
              edmType = TypeUsage.CreateBinaryTypeUsage(primitiveType, fixedLength);
            }
            break;

          default:
            throw new System.NotSupportedException(string.Format("The underlying provider does not support the type '{0}'.", storeTypeName));
        }
      }

      pdApiExit1(16, 0, PD_TYPE_STRING, 0, edmType);
      return edmType;
    }

    /// <summary>
    /// Returns the name of the default storage type for the given EDM type.
    /// </summary>
    /// <param name="edmType">EDM type for which to return storage type.</param>
    /// <returns><see cref="TypeUsage"/> object representing the storage type for the given EDM type.</returns>
    public override TypeUsage GetStoreType(TypeUsage edmType)
    {
      pdApiEntry1(17, PD_TYPE_STRING, 0, edmType);

      if (edmType == null)
      {
        throw new ArgumentNullException("edmType");
      }

      // Only primitive EDM types can be mapped. A non-primitive type trips the assertion in debug
      // builds and the argument check below in all builds.
      Debug.Assert(edmType.EdmType.BuiltInTypeKind == BuiltInTypeKind.PrimitiveType);
      PrimitiveType primitiveType = edmType.EdmType as PrimitiveType;
      if (primitiveType == null)
      {
        throw new ArgumentException(string.Format("The underlying provider does not support the type '{0}'.", edmType));
      }

      // The Binary and String branches read FixedLength, MaxLength and Unicode through the
      // indexer, so those facets must exist on the incoming usage or the lookup fails.
      ReadOnlyMetadataCollection<Facet> facets = edmType.Facets;

      TypeUsage storeType;
      switch (primitiveType.PrimitiveTypeKind)
      {
        case PrimitiveTypeKind.Boolean:
          // Booleans become the native boolean column where it is supported, and smallint
          // otherwise. Without a feature mask, only IDS gets boolean.
          storeType = TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType[StoreSupportsBoolean() ? "boolean" : "smallint"]);
          break;

        case PrimitiveTypeKind.Int16:
          storeType = TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType["smallint"]);
          break;

        case PrimitiveTypeKind.Int32:
          storeType = TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType["int"]);
          break;

        case PrimitiveTypeKind.Int64:
          if (StoreSupportsBigint())
          {
            // IDS names its 64-bit integer int8; the other families use bigint.
            storeType = TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType[m_bIDS ? "int8" : "bigint"]);
          }
          else
          {
            throw new System.NotSupportedException(string.Format("There is no store type corresponding to the EDM type '{0}' of primitive type '{1}'.", edmType, primitiveType.PrimitiveTypeKind));
          }
          break;

        case PrimitiveTypeKind.Single:
          storeType = TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType["real"]);
          break;

        case PrimitiveTypeKind.Double:
          storeType = TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType["float"]);
          break;

        case PrimitiveTypeKind.Decimal:
          byte precision;
          // A missing precision defaults to 16 on IDS and 5 elsewhere; a missing scale defaults to
          // 2 on IDS and 0 elsewhere. So an unfaceted Decimal becomes decimal(5,0) on LUW.
          if (!TypeHelpers.TryGetPrecision(edmType, out precision))
          {
            precision = (byte)(m_bIDS ? 16 : 5);
          }

          byte scale;
          if (!TypeHelpers.TryGetScale(edmType, out scale))
          {
            scale = (byte)(m_bIDS ? 2 : 0);
          }

          // decfloat is chosen only for precision exactly 34, on a server that supports it, and
          // never on OS390. For example, Decimal(34,0) on LUW 10.5 without a mask becomes
          // decfloat(34,0), while Decimal(18,2) stays decimal(18,2).
          string storeTypeName = (precision == 34 && StoreSupportsDecfloat() && !m_bOS390) ? "decfloat" : "decimal";
          storeType = TypeUsage.CreateDecimalTypeUsage(StoreTypeNameToStorePrimitiveType[storeTypeName], precision, scale);
          break;

        case PrimitiveTypeKind.DateTime:
          {
            var preserveSeconds = true;
            Facet precisionFacet;
            // PreserveSeconds is looked up ignoring case and defaults to true when it is absent or
            // null. Only an explicit false maps to date, which drops the time of day.
            if (edmType.Facets.TryGetValue("PreserveSeconds", true, out precisionFacet) &&
                precisionFacet.Value != null)
            {
              preserveSeconds = (bool)precisionFacet.Value;
            }

            // With seconds kept, IDS uses datetime and the other families use timestamp.
            storeType = TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType[preserveSeconds ? (m_bIDS ? "datetime" : "timestamp") : "date"]);
          }
          break;

        case PrimitiveTypeKind.Time:
          // IDS has no separate time mapping here, so Time also becomes datetime on that family.
          storeType = TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType[m_bIDS ? "datetime" : "time"]);
          break;

        case PrimitiveTypeKind.DateTimeOffset:
          if (StoreSupportsTimestampWithTimezone())
          {
            storeType = TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType["timestamp with time zone"]);
          }
          else
          {
            throw new System.NotSupportedException(string.Format("There is no store type corresponding to the EDM type '{0}' of primitive type '{1}'.", edmType, primitiveType.PrimitiveTypeKind));
          }
          break;

        case PrimitiveTypeKind.Binary:
          // A FixedLength facet with a null value counts as variable length.
          bool fixedLength = facets["FixedLength"].Value != null && (bool)facets["FixedLength"].Value;

          Facet maxLengthFacet = facets["MaxLength"];
          // An unbounded length is marked with Int32.MinValue. That value is never passed on, so a
          // fixed-length binary with no length gets a type usage without a length.
          bool isMaxLength = (maxLengthFacet.IsUnbounded || maxLengthFacet.Value == null);
          int maxLength = !isMaxLength ? (int)maxLengthFacet.Value : Int32.MinValue;

          // Fixed-length binary prefers binary where StoreSupportsBinary holds, and char for bit
          // data otherwise, with the length added when it is bounded.
          if (fixedLength)
          {
            storeType = isMaxLength
              ? TypeUsage.CreateBinaryTypeUsage(StoreTypeNameToStorePrimitiveType[StoreSupportsBinary() ? "binary" : "char for bit data"], fixedLength)
              : TypeUsage.CreateBinaryTypeUsage(StoreTypeNameToStorePrimitiveType[StoreSupportsBinary() ? "binary" : "char for bit data"], fixedLength, maxLength);
          }
          else if (isMaxLength)
          {
            // Unbounded variable binary becomes byte on IDS and long varchar for bit data
            // elsewhere, both without length.
            storeType = TypeUsage.CreateBinaryTypeUsage(StoreTypeNameToStorePrimitiveType[m_bIDS ? "byte" : "long varchar for bit data"], fixedLength);
          }
          else if (m_bIDS)
          {
            // On IDS every bounded variable binary becomes blob, whatever its length.
            storeType = TypeUsage.CreateBinaryTypeUsage(StoreTypeNameToStorePrimitiveType["blob"], fixedLength);
          }
          else if (maxLength > varBinaryMaxSize)
          {
            // Traced for LUW: MaxLength 40000 exceeds 32672 and becomes blob without a length,
            // while MaxLength 100 goes to the next branch as varbinary(100) or varchar(100) for
            // bit data.
            storeType = TypeUsage.CreateBinaryTypeUsage(StoreTypeNameToStorePrimitiveType["blob"], fixedLength);
          }
          else
          {
            storeType = TypeUsage.CreateBinaryTypeUsage(StoreTypeNameToStorePrimitiveType[StoreSupportsBinary() ? "varbinary" : "varchar for bit data"],
                    fixedLength, maxLength);
          }
          break;

        case PrimitiveTypeKind.String:
          // A Unicode facet with a null value counts as Unicode, so strings default to the Unicode
          // branch.
          bool isUnicode = (facets["Unicode"].Value == null || (bool)facets["Unicode"].Value);
          bool fixedLengthStr = facets["FixedLength"].Value != null && (bool)facets["FixedLength"].Value;

          Facet maxLengthFacetStr = facets["MaxLength"];

          bool isMaxLengthStr = (maxLengthFacetStr.IsUnbounded || maxLengthFacetStr.Value == null);
          int maxLengthStr = !isMaxLengthStr ? (int)maxLengthFacetStr.Value : Int32.MinValue;

          // On the Unicode path IDS uses the n-types, while the other families fall back to char,
          // varchar, long varchar and clob with the Unicode facet still set to true.
          if (isUnicode)
          {
            if (fixedLengthStr)
            {
              storeType = isMaxLengthStr
                ? TypeUsage.CreateStringTypeUsage(StoreTypeNameToStorePrimitiveType[m_bIDS ? "nchar" : "char"], isUnicode, fixedLengthStr)
                : TypeUsage.CreateStringTypeUsage(StoreTypeNameToStorePrimitiveType[m_bIDS ? "nchar" : "char"], isUnicode, fixedLengthStr, maxLengthStr);
            }
            else if (isMaxLengthStr)
            {
              // IDS has no unbounded Unicode target in this mapping, so it throws instead of
              // choosing a type.
              if (m_bIDS)
              {
                throw new System.NotSupportedException(string.Format("There is no store type corresponding to the EDM type '{0}' of primitive type '{1}'.", edmType, primitiveType.PrimitiveTypeKind));
              }
              else
              {
                storeType = TypeUsage.CreateStringTypeUsage(StoreTypeNameToStorePrimitiveType["long varchar"], isUnicode, fixedLengthStr);
              }
            }
            else if (m_bIDS)
            {
              storeType = TypeUsage.CreateStringTypeUsage(StoreTypeNameToStorePrimitiveType["nvarchar"], isUnicode, fixedLengthStr, maxLengthStr);
            }
            else if (maxLengthStr <= varcharMaxSize)
            {
              // A bounded Unicode string up to varcharMaxSize on a family other than IDS becomes
              // varchar(n). On OS390, for example, MaxLength 32704 gives varchar(32704) and 32705
              // gives clob without length.
              storeType = TypeUsage.CreateStringTypeUsage(StoreTypeNameToStorePrimitiveType["varchar"], isUnicode, fixedLengthStr, maxLengthStr);
            }
            else
            {
              storeType = TypeUsage.CreateStringTypeUsage(StoreTypeNameToStorePrimitiveType["clob"], isUnicode, fixedLengthStr);
            }
          }
          else
          {
            if (fixedLengthStr)
            {
              storeType = isMaxLengthStr
                ? TypeUsage.CreateStringTypeUsage(StoreTypeNameToStorePrimitiveType["char"], isUnicode, fixedLengthStr)
                : TypeUsage.CreateStringTypeUsage(StoreTypeNameToStorePrimitiveType["char"], isUnicode, fixedLengthStr, maxLengthStr);
            }
            else if (isMaxLengthStr)
            {
              // Unbounded non-Unicode strings become text on IDS and long varchar elsewhere.
              storeType = TypeUsage.CreateStringTypeUsage(StoreTypeNameToStorePrimitiveType[m_bIDS ? "text" : "long varchar"], isUnicode, fixedLengthStr);
            }
            else if (maxLengthStr <= varcharMaxSize)
            {
              storeType = TypeUsage.CreateStringTypeUsage(StoreTypeNameToStorePrimitiveType["varchar"], isUnicode, fixedLengthStr, maxLengthStr);
            }
            else if (m_bIDS && (maxLengthStr <= longVarcharMaxSize))
            {
              // Only IDS has this middle step. MaxLength 1000 exceeds its 255 varchar limit but
              // fits 32739, so it becomes lvarchar(1000); anything above 32739 becomes clob.
              storeType = TypeUsage.CreateStringTypeUsage(StoreTypeNameToStorePrimitiveType["lvarchar"], isUnicode, fixedLengthStr, maxLengthStr);
            }
            else
            {
              storeType = TypeUsage.CreateStringTypeUsage(StoreTypeNameToStorePrimitiveType["clob"], isUnicode, fixedLengthStr);
            }
          }
          break;

        default:
          throw new System.NotSupportedException(string.Format("There is no store type corresponding to the EDM type '{0}' of primitive type '{1}'.", edmType, primitiveType.PrimitiveTypeKind));
      }

      pdApiExit1(16, 0, PD_TYPE_STRING, 0, storeType);
      return storeType;
    }

    private XmlReader GetStoreSchemaMapping()
    {
      pdFncEntry(18);
      pdFncExit(18);

      // One mapping resource serves all families and is returned without marker rewriting.
      return GetXmlResource("IBM.Data.DB2.EntityFramework.DB2StoreSchemaMappingForAll.msl");
    }

    private XmlReader GetStoreSchemaDescription()
    {
      pdFncEntry(19);

      // Test which server to pick schema from & further filter
      pdFncData4(19, 10, PD_TYPE_BOOL, 0, m_bIDS, PD_TYPE_BOOL, 0, m_bAS400, PD_TYPE_BOOL, 0, m_bOS390, PD_TYPE_BOOL, 0, m_bLUW);

      XmlReader result;
      // Each family has its own definition resource, which GetXmlResource rewrites with the
      // matching DbServerType so that the filter text uses that family's column names.
      if (m_bIDS)
      {
        result = GetXmlResource("IBM.Data.DB2.EntityFramework.DB2StoreSchemaDefinitionForIDS.ssdl", DbServerType.IDS);
      }
      else if (m_bAS400)
      {

        // iSeries only
        if (m_majorVersion < 6)
        {
          // AS400 before version 6 uses a separate definition. The constraint filters also switch
          // their column names at the same version.
          result = GetXmlResource("IBM.Data.DB2.EntityFramework.DB2StoreSchemaDefinitionForAS400_V5.ssdl", DbServerType.AS400);
        }
        else
          result = GetXmlResource("IBM.Data.DB2.EntityFramework.DB2StoreSchemaDefinitionForAS400.ssdl", DbServerType.AS400);
      }
      else if (m_bOS390)  // OS390
      {
        // OS390 before version 9 uses its own definition; version 9 and later share the general
        // OS390 one.
        if (m_majorVersion < 9)
          result = GetXmlResource("IBM.Data.DB2.EntityFramework.DB2StoreSchemaDefinitionForOS390_V8.ssdl", DbServerType.OS390);
        else
          result = GetXmlResource("IBM.Data.DB2.EntityFramework.DB2StoreSchemaDefinitionForOS390.ssdl", DbServerType.OS390);
      }
      else
      { // LUW
        // LUW 10.5 and later, such as the default token's 10.05, get the V105 definition; 10.1 and
        // 9.7 take the general one.
        if (((m_majorVersion == 10) && (m_minorVersion >= 5)) || (m_majorVersion > 10))
        {
          result = GetXmlResource("IBM.Data.DB2.EntityFramework.DB2StoreSchemaDefinitionForLUW_V105.ssdl", DbServerType.LUW);
        }
        else
          result = GetXmlResource("IBM.Data.DB2.EntityFramework.DB2StoreSchemaDefinitionForLUW.ssdl", DbServerType.LUW);
      }

      pdFncExit(19);
      return result;
    }

    internal XmlReader GetXmlResource(string resourceName, DbServerType dbs)
    {
      pdFncEntry2(20, PD_TYPE_STRING, 0, resourceName, PD_TYPE_STRING, 0, dbs);

      Assembly assembly = Assembly.GetExecutingAssembly();
      // If no resource has this name, GetManifestResourceStream returns null and the StreamReader
      // constructor below throws ArgumentNullException.
      Stream stream = assembly.GetManifestResourceStream(resourceName);
      StringBuilder sb = new StringBuilder();

      // The reader, and with it the resource stream, is disposed when this block ends, after every
      // line has been copied into sb.
      using (StreamReader sr = new StreamReader(stream))
      {
        // The filter info is read once per resource, before any line is processed, so every marker
        // in one resource sees the same filters.
        InternalStruct6 filter = GetFilterInfo();
        string SchemaFilter = filter.SchemaFilter;
        string DbNameFilter = filter.DbNameFilter;
        // Turns the table type list into the quoted form for this family, for example " 'T' " from
        // the default "T(LUW),T(iSeries),T(zOS)". For IDS it is always empty.
        string TableTypeForV9 = GetTableType(filter.TableTypesFilter, dbs);

        // ReadLine drops line ends, and the lines are appended with no separator. The rebuilt XML
        // is therefore one long line, and every replacement text carries its own leading and
        // trailing spaces to stay apart from its neighbours.
        while (sr.Peek() >= 0)
        {
          string strLine = sr.ReadLine();
          // Only the first marker on a line decides which handler runs.
          int sqlKeyOffset = strLine.IndexOf(SqlTokenReplaceKey);
          if (sqlKeyOffset >= 0)
          {
            // The six characters after the marker name the tag. A marker closer than six
            // characters to the end of its line makes Substring throw ArgumentOutOfRangeException.
            string SqlKeyType = strLine.Substring((sqlKeyOffset + SqlTokenReplaceKey.Length), 6);
            // Each handler returns the whole new line. Some keep the line and replace only the
            // marker; others return just a predicate, a single space or an empty string, which
            // discards the original text.
            if (SqlKeyType == "SF_TBL")
            {
              // The schema handlers receive SchemaFilter untrimmed and test only its length,
              // whereas the name handlers further down trim their own filters before testing.
              strLine = ProcessSchemaFilterTag_Table(dbs, SchemaFilter, filter.ExcludeSystemSchemas, strLine);
            }
            else if (SqlKeyType == "SF_VIE")
              strLine = ProcessSchemaFilterTag_View(dbs, SchemaFilter, filter.ExcludeSystemSchemas, strLine);
            else if (SqlKeyType == "SF_PRO")
              strLine = ProcessSchemaFilterTag_Procedure(dbs, SchemaFilter, filter.ExcludeSystemSchemas, strLine);
            else if (SqlKeyType == "SF_FUN")
              strLine = ProcessSchemaFilterTag_Function(dbs, SchemaFilter, filter.ExcludeSystemSchemas, strLine);
            else if (SqlKeyType == "SF_TCL")
              strLine = ProcessSchemaFilterTag_TableColumns(dbs, SchemaFilter, filter.ExcludeSystemSchemas, strLine);
            else if (SqlKeyType == "SF_VCL")
              strLine = ProcessSchemaFilterTag_ViewColumns(dbs, SchemaFilter, filter.ExcludeSystemSchemas, strLine);
            else if (SqlKeyType == "SF_F_P")
              strLine = ProcessSchemaFilterTag_FunctionParameters(dbs, SchemaFilter, filter.ExcludeSystemSchemas, strLine);
            else if (SqlKeyType == "SF_P_P")
              strLine = ProcessSchemaFilterTag_ProcedureParameters(dbs, SchemaFilter, filter.ExcludeSystemSchemas, strLine);

            // This second chain is separate from the schema chain above. The two cover different
            // tag types, so a line passes through at most one handler, and a tag in neither chain
            // is appended with its marker intact.
            if (SqlKeyType == "DF_TBL")
              strLine = ProcessDbNameFilterTag_Table(dbs, DbNameFilter, strLine);
            else if (SqlKeyType == "TT_FLR")
              strLine = ProcessTableTypeTag(dbs, TableTypeForV9, strLine);
            else if (SqlKeyType == "TT_TCL")
              strLine = ProcessTableColumnInfo_TableTypeTag(dbs, TableTypeForV9, strLine);
            else if (SqlKeyType == "ON_TBL")
              strLine = ProcessObjectNameFilterTag_Table(dbs, filter.TablesFilter, strLine);
            else if (SqlKeyType == "ON_TCL")
              strLine = ProcessObjectNameFilterTag_TableColumn(dbs, SchemaFilter, filter.TablesFilter, filter.ExcludeSystemSchemas, strLine);
            else if (SqlKeyType == "ON_VIE")
              strLine = ProcessObjectNameFilterTag_View(dbs, SchemaFilter, filter.ViewsFilter, filter.ExcludeSystemSchemas, strLine);
            else if (SqlKeyType == "ON_VCL")
              strLine = ProcessObjectNameFilterTag_ViewColumn(dbs, SchemaFilter, filter.ViewsFilter, filter.ExcludeSystemSchemas, strLine);
            else if (SqlKeyType == "ON_PRO")
              strLine = ProcessObjectNameFilterTag_Procedure(dbs, filter.ProceduresFilter, strLine);
            else if (SqlKeyType == "ON_P_P")
              strLine = ProcessObjectNameFilterTag_ProcedureParameters(dbs, filter.ProceduresFilter, strLine);
            else if (SqlKeyType == "ON_FUN")
              strLine = ProcessObjectNameFilterTag_Function(dbs, filter.FunctionsFilter, strLine);
            else if (SqlKeyType == "ON_F_P")
              strLine = ProcessObjectNameFilterTag_FunctionParameters(dbs, filter.FunctionsFilter, strLine);
            else if (SqlKeyType == "WH_VIE")
              strLine = ProcessWhereClauseTag_View(dbs, SchemaFilter, filter.ViewsFilter, filter.ExcludeSystemSchemas, strLine);
            else if (SqlKeyType == "WH_VCL")
              strLine = ProcessWhereClauseTag_ViewColumns(dbs, SchemaFilter, filter.ViewsFilter, filter.ExcludeSystemSchemas, strLine);
            else if (SqlKeyType == "WH_TCL")
              strLine = ProcessWhereClauseTag_TableColumns(dbs, SchemaFilter, filter.TablesFilter, filter.ExcludeSystemSchemas, strLine);
            else if (SqlKeyType == "SF_CON" || SqlKeyType == "SF_CN1" || SqlKeyType == "SF_CN2")
              strLine = ProcessSchemaFilterTag_SConstraints(dbs, SchemaFilter, filter.ExcludeSystemSchemas, strLine);
            else if (SqlKeyType == "SF_CHC")
              strLine = ProcessSchemaFilterTag_SCheckConstraints(dbs, SchemaFilter, filter.ExcludeSystemSchemas, strLine);
            else if (SqlKeyType == "SF_C_C")
              strLine = ProcessSchemaFilterTag_SConstraintColumns(dbs, SchemaFilter, filter.ExcludeSystemSchemas, strLine);
            else if (SqlKeyType == "SF_FKC")
              strLine = ProcessSchemaFilterTag_SForeignKeyConstraints(dbs, SchemaFilter, filter.ExcludeSystemSchemas, strLine);
            else if (SqlKeyType == "SF_FKS" || SqlKeyType == "SF_PKS")
              strLine = ProcessSchemaFilterTag_SForeignKeys(dbs, SchemaFilter, filter.ExcludeSystemSchemas, strLine);
            else if (SqlKeyType == "ON_CON" || SqlKeyType == "ON_CN1" || SqlKeyType == "ON_CN2")
              strLine = ProcessObjectNameFilterTag_SConstraints(dbs, SchemaFilter, filter.TablesFilter, filter.ExcludeSystemSchemas, strLine);
            else if (SqlKeyType == "ON_CHC")
              strLine = ProcessObjectNameFilterTag_SCheckConstraints(dbs, SchemaFilter, filter.TablesFilter, filter.ExcludeSystemSchemas, strLine);
            else if (SqlKeyType == "ON_C_C")
              strLine = ProcessObjectNameFilterTag_SConstraintColumns(dbs, SchemaFilter, filter.TablesFilter, filter.ExcludeSystemSchemas, strLine);
            else if (SqlKeyType == "ON_FKC")
              strLine = ProcessObjectNameFilterTag_SForeignKeyConstraints(dbs, SchemaFilter, filter.TablesFilter, filter.ExcludeSystemSchemas, strLine);
            else if (SqlKeyType == "ON_FKS" || SqlKeyType == "ON_PKS")
              strLine = ProcessObjectNameFilterTag_SForeignKeys(dbs, filter.TablesFilter, strLine);
            else if (SqlKeyType == "WH_C_C")
              strLine = ProcessWhereClauseTag_SConstraintColumns(dbs, SchemaFilter, filter.TablesFilter, filter.ExcludeSystemSchemas, strLine);
            else if (SqlKeyType == "WH_FKC")
              strLine = ProcessWhereClauseTag_SForeignKeyConstraints(dbs, SchemaFilter, filter.TablesFilter, filter.ExcludeSystemSchemas, strLine);
            else if (SqlKeyType == "WH_CON")
              strLine = ProcessWhereClauseTag_SConstraints(dbs, SchemaFilter, filter.TablesFilter, filter.ExcludeSystemSchemas, strLine);
            else if (SqlKeyType == "WH_CHC")
              strLine = ProcessWhereClauseTag_SCheckConstraints(dbs, SchemaFilter, filter.TablesFilter, filter.ExcludeSystemSchemas, strLine);
          }

          // Append the processed line
          sb.Append(strLine);
        }
        sr.Close();
      }

      // The reader parses the rewritten text from a StringReader, so the resource stream is no
      // longer needed once the loop has ended.
      XmlReader result = XmlReader.Create(new StringReader(sb.ToString()));
      pdFncExit(20);
      return result;
    }


    private String Process_ExcludeSystemSchemas(bool ExcludeSystemSchemas, String SqlTag, String rKey)
    {
      pdFncEntry3(21, PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag, PD_TYPE_STRING, 0, rKey);

      string tag = null;
      // Without exclusion, the whole line becomes a single space and its text is dropped. With
      // exclusion, the line is kept and only the marker is removed, so the line's own text stays
      // in the SQL.
      if (ExcludeSystemSchemas == false)
      {
        tag = " ";
      }
      else
      {
        // remove the replace key from converted DB2 string so that anything after that is removed
        tag = SqlTag.Replace(rKey, "");
      }
      pdFncExit1(21, 0, PD_TYPE_STRING, 0, tag);
      return tag;
    }

    internal String ProcessSchemaFilterTag_Table(DbServerType dbs, string SchemaName, bool ExcludeSystemSchemas, string SqlTag)
    {
      pdFncEntry4(22, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_BOOL, 0, ExcludeSystemSchemas, 
        PD_TYPE_STRING, 0, SqlTag);

      string tag = "";
      string rKey = SqlTokenReplaceKey + "SF_TBL";
      // An empty schema filter delegates to Process_ExcludeSystemSchemas. A null filter throws
      // NullReferenceException when Length is read.
      if (SchemaName.Length < 1)
      {
        tag = Process_ExcludeSystemSchemas(ExcludeSystemSchemas, SqlTag, rKey);
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          // IDS keeps the resource line and swaps the marker for the clause; the other families
          // replace the whole line with the clause alone.
          tag = SqlTag.Replace(rKey, " AND OWNER IN ( " + SchemaName + " ) ");
        }
        else if (dbs == DbServerType.LUW)
        {
          // The schema filter is inserted verbatim inside IN ( ), so it must already be a
          // comma-separated list of quoted SQL literals. For example, 'A','B' gives " AND
          // TABSCHEMA IN ( 'A','B' ) ".
          tag = " AND TABSCHEMA IN ( " + SchemaName + " ) ";
        }
        else if (dbs == DbServerType.AS400)
        {
          tag = " AND TABLE_SCHEMA IN ( " + SchemaName + " ) ";
        }
        else if (dbs == DbServerType.OS390)
        {
          tag = " AND CREATOR IN ( " + SchemaName + " ) ";
        }
      }
      pdFncExit1(22, 0, PD_TYPE_STRING, 0, tag);
      return tag;
    }

    internal String ProcessSchemaFilterTag_TableColumns(DbServerType dbs, string SchemaName, bool ExcludeSystemSchemas, string SqlTag)
    {
      pdFncEntry4(23, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_BOOL, 0, ExcludeSystemSchemas,
        PD_TYPE_STRING, 0, SqlTag);

      string tag = "";
      string rKey = SqlTokenReplaceKey + "SF_TCL";
      if (SchemaName.Length < 1)
      {
        tag = Process_ExcludeSystemSchemas(ExcludeSystemSchemas, SqlTag, rKey);
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          tag = SqlTag.Replace(rKey, " AND t.OWNER IN ( " + SchemaName + " ) ");
        }
        else if (dbs == DbServerType.LUW)
        {
          // LUW, AS400 and OS390 start this predicate without AND; the ON_TCL text adds AND
          // exactly when this schema predicate or the exclusion text comes first. Traced for LUW
          // with schema 'S', tables 'T%' and no exclusion: this line becomes " c.TABSCHEMA IN (
          // 'S' ) " and the ON_TCL line becomes " AND c.TABNAME like 'T%'".
          tag = " c.TABSCHEMA IN ( " + SchemaName + " ) ";
        }
        else if (dbs == DbServerType.AS400)
        {
          tag = " TABLE_SCHEMA IN ( " + SchemaName + " ) ";
        }
        else if (dbs == DbServerType.OS390)
        {
          tag = " c.TBCREATOR IN ( " + SchemaName + " ) ";
        }
      }
      pdFncExit1(23, 0, PD_TYPE_STRING, 0, tag);
      return tag;
    }

    internal String ProcessSchemaFilterTag_ViewColumns(DbServerType dbs, string SchemaName, bool ExcludeSystemSchemas, string SqlTag)
    {
      pdFncEntry4(24, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_BOOL, 0, ExcludeSystemSchemas,
        PD_TYPE_STRING, 0, SqlTag);

      string tag = "";
      string rKey = SqlTokenReplaceKey + "SF_VCL";
      if (SchemaName.Length < 1)
      {
        tag = Process_ExcludeSystemSchemas(ExcludeSystemSchemas, SqlTag, rKey);
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          // The IDS view alias is v here. The other families use c and start the predicate without
          // AND, which matches the conditional AND in ProcessObjectNameFilterTag_ViewColumn.
          tag = SqlTag.Replace(rKey, " AND v.OWNER IN ( " + SchemaName + " ) ");
        }
        else if (dbs == DbServerType.LUW)
        {
          tag = " c.TABSCHEMA IN ( " + SchemaName + " ) ";
        }
        else if (dbs == DbServerType.AS400)
        {
          tag = " c.TABLE_SCHEMA IN ( " + SchemaName + " ) ";
        }
        else if (dbs == DbServerType.OS390)
        {
          tag = " c.TBCREATOR IN ( " + SchemaName + " ) ";
        }
      }
      pdFncExit1(24, 0, PD_TYPE_STRING, 0, tag);
      return tag;
    }

    internal String ProcessSchemaFilterTag_FunctionParameters(DbServerType dbs, string SchemaName, bool ExcludeSystemSchemas, string SqlTag)
    {
      pdFncEntry4(25, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_BOOL, 0, ExcludeSystemSchemas,
        PD_TYPE_STRING, 0, SqlTag);

      string tag = "";
      string rKey = SqlTokenReplaceKey + "SF_F_P";
      if (SchemaName.Length < 1)
      {
        tag = Process_ExcludeSystemSchemas(ExcludeSystemSchemas, SqlTag, rKey);
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          // IDS compares UPPER(rs.OWNER), so on that family the schema literals must be upper-case
          // to match.
          tag = SqlTag.Replace(rKey, " AND UPPER(rs.OWNER) IN ( " + SchemaName + " ) ");
        }
        else if (dbs == DbServerType.LUW)
        {
          // The other families use the function parameter alias f with their own schema column,
          // each with a leading AND.
          tag = " AND f.ROUTINESCHEMA IN ( " + SchemaName + " ) ";
        }
        else if (dbs == DbServerType.AS400)
        {
          tag = " AND f.SPECIFIC_SCHEMA IN ( " + SchemaName + " ) ";
        }
        else if (dbs == DbServerType.OS390)
        {
          tag = " AND f.SCHEMA IN ( " + SchemaName + " ) ";
        }
      }
      pdFncExit1(25, 0, PD_TYPE_STRING, 0, tag);
      return tag;
    }

    internal String ProcessSchemaFilterTag_ProcedureParameters(DbServerType dbs, string SchemaName, bool ExcludeSystemSchemas, string SqlTag)
    {
      pdFncEntry4(26, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_BOOL, 0, ExcludeSystemSchemas,
        PD_TYPE_STRING, 0, SqlTag);

      string tag = "";
      string rKey = SqlTokenReplaceKey + "SF_P_P";
      if (SchemaName.Length < 1)
      {
        tag = Process_ExcludeSystemSchemas(ExcludeSystemSchemas, SqlTag, rKey);
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          tag = SqlTag.Replace(rKey, " AND UPPER(rs.OWNER) IN ( " + SchemaName + " ) ");
        }
        else if (dbs == DbServerType.LUW)
        {
          // Procedure parameters use alias p on LUW, AS400 and OS390, while IDS uses the same rs
          // alias and upper-cased owner as the function parameters.
          tag = " AND p.ROUTINESCHEMA IN ( " + SchemaName + " ) ";
        }
        else if (dbs == DbServerType.AS400)
        {
          tag = " AND p.SPECIFIC_SCHEMA IN ( " + SchemaName + " ) ";
        }
        else if (dbs == DbServerType.OS390)
        {
          tag = " AND p.SCHEMA IN ( " + SchemaName + " ) ";
        }
      }
      pdFncExit1(26, 0, PD_TYPE_STRING, 0, tag);
      return tag;
    }

    internal String ProcessSchemaFilterTag_View(DbServerType dbs, string SchemaName, bool ExcludeSystemSchemas, string SqlTag)
    {
      pdFncEntry4(27, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_BOOL, 0, ExcludeSystemSchemas,
        PD_TYPE_STRING, 0, SqlTag);

      string tag = "";
      string rKey = SqlTokenReplaceKey + "SF_VIE";
      if (SchemaName.Length < 1)
      {
        // Same empty-filter handling as Process_ExcludeSystemSchemas, written out in place.
        if (ExcludeSystemSchemas == false)
        {
          tag = " ";
        }
        else
        {
          // remove '@@@@@SF_VIE' from converted DB2 string so that anything after that is removed
          tag = SqlTag.Replace(rKey, "");
        }
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          tag = SqlTag.Replace(rKey, " AND t.OWNER IN ( " + SchemaName + " ) ");
        }
        else if (dbs == DbServerType.LUW)
        {
          // LUW and AS400 start without AND, because the view predicate may come first;
          // ProcessObjectNameFilterTag_View adds AND to its own text when this one is present.
          // OS390 always starts with AND, and so does its name filter.
          tag = " VIEWSCHEMA IN ( " + SchemaName + " ) ";
        }
        else if (dbs == DbServerType.AS400)
        {
          tag = " TABLE_SCHEMA IN ( " + SchemaName + " ) ";
        }
        else if (dbs == DbServerType.OS390)
        {
          tag = " AND CREATOR IN ( " + SchemaName + " ) ";
        }
      }
      pdFncExit1(27, 0, PD_TYPE_STRING, 0, tag);
      return tag;
    }

    internal String ProcessSchemaFilterTag_Procedure(DbServerType dbs, string SchemaName, bool ExcludeSystemSchemas, string SqlTag)
    {
      pdFncEntry4(28, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_BOOL, 0, ExcludeSystemSchemas,
        PD_TYPE_STRING, 0, SqlTag);

      string tag = "";
      string rKey = SqlTokenReplaceKey + "SF_PRO";
      if (SchemaName.Length < 1)
      {
        if (ExcludeSystemSchemas == false)
        {
          tag = " ";
        }
        else
        {
          // remove '@@@@@SF_PRO' from converted DB2 string so that anything after that is removed
          tag = SqlTag.Replace(rKey, "");
        }
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          // For procedures, every family, IDS included, replaces the whole line with an AND
          // clause.
          tag = " AND rs.OWNER IN ( " + SchemaName + " ) ";
        }
        else if (dbs == DbServerType.LUW)
        {
          tag = " AND ROUTINESCHEMA IN ( " + SchemaName + " ) ";
        }
        else if (dbs == DbServerType.AS400)
        {
          tag = " AND SPECIFIC_SCHEMA IN ( " + SchemaName + " ) ";
        }
        else if (dbs == DbServerType.OS390)
        {
          tag = " AND SCHEMA IN ( " + SchemaName + " ) ";
        }
      }
      pdFncExit1(28, 0, PD_TYPE_STRING, 0, tag);
      return tag;
    }

    internal String ProcessSchemaFilterTag_Function(DbServerType dbs, string SchemaName, bool ExcludeSystemSchemas, string SqlTag)
    {
      pdFncEntry4(29, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_BOOL, 0, ExcludeSystemSchemas,
        PD_TYPE_STRING, 0, SqlTag);

      string tag = "";
      string rKey = SqlTokenReplaceKey + "SF_FUN";
      if (SchemaName.Length < 1)
      {
        if (ExcludeSystemSchemas == false)
        {
          tag = " ";
        }
        else
        {
          // remove '@@@@@SF_FUN' from converted DB2 string so that anything after that is removed
          tag = SqlTag.Replace(rKey, "");
        }
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          // IDS again matches upper-cased owners. The other families use the rs alias with their
          // own schema column.
          tag = " AND UPPER(rs.OWNER) IN ( " + SchemaName + " )  ";
        }
        else if (dbs == DbServerType.LUW)
        {
          tag = " AND rs.ROUTINESCHEMA IN ( " + SchemaName + " ) ";
        }
        else if (dbs == DbServerType.AS400)
        {
          tag = " AND rs.ROUTINE_SCHEMA IN ( " + SchemaName + " ) ";
        }
        else if (dbs == DbServerType.OS390)
        {
          tag = " AND rs.SCHEMA IN ( " + SchemaName + " ) ";
        }
      }
      pdFncExit1(29, 0, PD_TYPE_STRING, 0, tag);
      return tag;
    }

    internal String ProcessSchemaFilterTag_SConstraints(DbServerType dbs, string SchemaName, bool ExcludeSystemSchemas, string SqlTag)
    {
      pdFncEntry4(54, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_BOOL, 0, ExcludeSystemSchemas,
        PD_TYPE_STRING, 0, SqlTag);

      string tag = "";
      // One handler serves three tags, and the flag records which one is on the line so that the
      // matching key is removed. If none is present, the flag stays -1 and an empty schema filter
      // yields an empty string.
      string SF_U_P = SqlTokenReplaceKey + "SF_CON";
      string SF_F_P = SqlTokenReplaceKey + "SF_CN1";
      string SF_P_P = SqlTokenReplaceKey + "SF_CN2";
      int flag = -1;
      if (SqlTag.Contains(SF_U_P))
      {
        flag = 0;
      }
      else if (SqlTag.Contains(SF_F_P))
      {
        flag = 1;
      }
      else if (SqlTag.Contains(SF_P_P))
      {
        flag = 2;
      }

      if (SchemaName.Length < 1)
      {
        if (flag == 0)
        {
          tag = Process_ExcludeSystemSchemas(ExcludeSystemSchemas, SqlTag, SF_U_P);
        }
        else if (flag == 1)
        {
          tag = Process_ExcludeSystemSchemas(ExcludeSystemSchemas, SqlTag, SF_F_P);
        }
        else if (flag == 2)
        {
          tag = Process_ExcludeSystemSchemas(ExcludeSystemSchemas, SqlTag, SF_P_P);
        }
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          tag = " AND t.OWNER IN ( " + SchemaName + " ) ";
        }
        else if (dbs == DbServerType.LUW)
        {
          tag = " AND tc.TABSCHEMA IN ( " + SchemaName + " ) ";
        }
        else if (dbs == DbServerType.AS400)
        {
          // AS400 switches its column by version, tc.TABLE_SCHEMA before 6 and DBXLB2 from 6 on,
          // matching the separate V5 definition resource.
          if (m_majorVersion < 6)
            tag = "  AND tc.TABLE_SCHEMA IN ( " + SchemaName + " ) ";
          else
            tag = "  AND DBXLB2 IN ( " + SchemaName + " ) ";
        }
        else if (dbs == DbServerType.OS390)
        {
          // OS390 builds a predicate without AND only for the CN1 and CN2 tags. For the CON tag
          // the result stays empty, so that line is dropped.
          if (SqlTag.Contains(SF_F_P))
          {
            tag = " tc.TBCREATOR  IN ( " + SchemaName + " ) ";
          }
          else if (SqlTag.Contains(SF_P_P))
          {
            tag = " rc.CREATOR IN ( " + SchemaName + " ) ";
          }
        }
      }
      pdFncExit1(54, 0, PD_TYPE_STRING, 0, tag);
      return tag;
    }

    internal String ProcessSchemaFilterTag_SCheckConstraints(DbServerType dbs, string SchemaName, bool ExcludeSystemSchemas, string SqlTag)
    {
      pdFncEntry4(55, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_BOOL, 0, ExcludeSystemSchemas,
        PD_TYPE_STRING, 0, SqlTag);

      string tag = "";
      string rKey = SqlTokenReplaceKey + "SF_CHC";

      if (SchemaName.Length < 1)
      {
        if (ExcludeSystemSchemas == false)
        {
          tag = " ";
        }
        else
        {
          // remove '@@@@@SF_CHC' from converted DB2 string so that anything after that is removed
          tag = SqlTag.Replace(rKey, "");
        }
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          tag = " AND UPPER(st.OWNER) IN ( " + SchemaName + " ) ";
        }
        else if (dbs == DbServerType.LUW)
        {
          tag = " AND cc.TABSCHEMA IN ( " + SchemaName + " ) ";
        }
        else if (dbs == DbServerType.AS400)
        {
          tag = " AND tc.TABLE_SCHEMA IN ( " + SchemaName + " ) ";
        }
        else if (dbs == DbServerType.OS390)
        {
          // OS390 starts without AND; ProcessObjectNameFilterTag_SCheckConstraints adds AND to the
          // table predicate when this predicate or the exclusion text comes first.
          tag = " cc.TBOWNER IN ( " + SchemaName + " ) ";
        }
      }
      pdFncExit1(55, 0, PD_TYPE_STRING, 0, tag);
      return tag;
    }

    internal String ProcessSchemaFilterTag_SConstraintColumns(DbServerType dbs, string SchemaName, bool ExcludeSystemSchemas, string SqlTag)
    {
      pdFncEntry4(56, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_BOOL, 0, ExcludeSystemSchemas,
        PD_TYPE_STRING, 0, SqlTag);

      string tag = "";
      string rKey = SqlTokenReplaceKey + "SF_C_C";
      if (SchemaName.Length < 1)
      {
        if (ExcludeSystemSchemas == false)
        {
          tag = " ";
        }
        else
        {
          // remove '@@@@@SF_C_C' from converted DB2 string so that anything after that is removed
          tag = SqlTag.Replace(rKey, "");
        }
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          tag = " AND st.OWNER IN ( " + SchemaName + " ) ";
        }
        else if (dbs == DbServerType.LUW)
        {
          // LUW, OS390 and AS400 before 6 start without AND and rely on the conditional AND of the
          // table-name filter; AS400 from 6 uses DBXLB2 with a leading AND.
          tag = " kc.TABSCHEMA IN ( " + SchemaName + " ) ";
        }
        else if (dbs == DbServerType.AS400)
        {
          if (m_majorVersion < 6)
            tag = " CONSTRAINT_SCHEMA IN ( " + SchemaName + " ) ";
          else
            tag = " AND DBXLB2 IN ( " + SchemaName + " ) ";
        }
        else if (dbs == DbServerType.OS390)
        {
          tag = " TBCREATOR IN ( " + SchemaName + " ) ";
        }
      }
      pdFncExit1(56, 0, PD_TYPE_STRING, 0, tag);
      return tag;
    }

    internal String ProcessSchemaFilterTag_SForeignKeyConstraints(DbServerType dbs, string SchemaName, bool ExcludeSystemSchemas, string SqlTag)
    {
      pdFncEntry4(57, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_BOOL, 0, ExcludeSystemSchemas,
        PD_TYPE_STRING, 0, SqlTag);

      string tag = "";
      string rKey = SqlTokenReplaceKey + "SF_FKC";

      if (SchemaName.Length < 1)
      {
        if (ExcludeSystemSchemas == false)
        {
          tag = " ";
        }
        else
        {
          // remove '@@@@@SF_FKC' from converted DB2 string so that anything after that is removed
          tag = SqlTag.Replace(rKey, "");
        }
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          tag = " AND t.OWNER IN ( " + SchemaName + " ) ";
        }
        else if (dbs == DbServerType.LUW)
        {
          // LUW and OS390 start without AND. This pairs with the conditional AND in the name
          // filter and with the WH_FKC line, which is kept only when a predicate follows.
          tag = " rc.TABSCHEMA IN ( " + SchemaName + " ) ";
        }
        else if (dbs == DbServerType.AS400)
        {
          tag = " AND tc.TABLE_SCHEMA IN  ( " + SchemaName + " ) ";
        }
        else if (dbs == DbServerType.OS390)
        {
          tag = " rc.CREATOR IN ( " + SchemaName + " ) ";
        }
      }

      pdFncExit1(57, 0, PD_TYPE_STRING, 0, tag);
      return tag;
    }

    internal String ProcessSchemaFilterTag_SForeignKeys(DbServerType dbs, string SchemaName, bool ExcludeSystemSchemas, string SqlTag)
    {
      pdFncEntry4(58, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_BOOL, 0, ExcludeSystemSchemas,
        PD_TYPE_STRING, 0, SqlTag);

      string tag = "";
      string SF_FKS = SqlTokenReplaceKey + "SF_FKS";
      string SF_PKS = SqlTokenReplaceKey + "SF_PKS";
      int flag = -1;

      // Any line without the FKS key is treated as PKS.
      if (SqlTag.Contains(SF_FKS))
      {
        flag = 1;
      }
      else
      {
        flag = 2;
      }

      if (SchemaName.Length < 1)
      {
        if (ExcludeSystemSchemas == false)
        {
          tag = " ";
        }
        else
        {
          // remove '@@@@@SF_FKS' or '@@@@@SF_PKS' from converted DB2 string so that anything after that is removed
          if (flag == 1)
            tag = SqlTag.Replace(SF_FKS, "");
          else
            tag = SqlTag.Replace(SF_PKS, "");
        }
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
            if (flag == 1)
                tag = " AND st.OWNER IN ( " + SchemaName + " ) ";
            else
                tag = " AND st.OWNER IN ( " + SchemaName + " ) ";
         }
        else if (dbs == DbServerType.LUW)
        {
            // FKS filters the referencing table's schema column and PKS the REF-prefixed
            // referenced one. IDS uses st.OWNER for both, and AS400 distinguishes them by the FC
            // and PC aliases.
            if (flag == 1)
                tag = " AND rc.TABSCHEMA IN ( " + SchemaName + " ) ";
            else
                tag = " AND rc.REFTABSCHEMA IN ( " + SchemaName + " ) ";
        }
        else if (dbs == DbServerType.AS400)
        {
            if (flag == 1)
                tag = " AND FC.TABLE_SCHEMA IN ( " + SchemaName + " ) ";
            else
                tag = " AND PC.TABLE_SCHEMA IN ( " + SchemaName + " ) ";
        }
        else if (dbs == DbServerType.OS390)
        {
            if (flag == 1)
                tag = " AND RC.CREATOR IN ( " + SchemaName + " ) ";
            else
                tag = " AND RC.REFTBCREATOR IN ( " + SchemaName + " ) ";
        }
      }

      pdFncExit1(58, 0, PD_TYPE_STRING, 0, tag);
      return tag;
    }

    internal String ProcessDbNameFilterTag_Table(DbServerType dbs, string DbName, string SqlTag)
    {
      pdFncEntry3(66, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, DbName, PD_TYPE_STRING, 0, SqlTag);

      string tag = "";
      string rKey = SqlTokenReplaceKey + "DF_TBL";
      // An empty filter keeps the line minus its marker. A non-empty filter produces a clause only
      // on OS390; the other families get an empty string, which drops the line.
      if (DbName.Length < 1)
      {
        tag = SqlTag.Replace(rKey, "");
      }
      else
      {
        if (dbs == DbServerType.OS390)
        {
          tag = " AND DBNAME IN ( " + DbName + " ) ";
        }
      }
      pdFncExit1(66, 0, PD_TYPE_STRING, 0, tag);
      return tag;
    }

    internal String ProcessTableTypeTag(DbServerType dbs, string TableTypesFilter, string SqlTag)
    {
      pdFncEntry3(30, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, TableTypesFilter, PD_TYPE_STRING, 0, SqlTag);

      string tag = "";
      string rKey = SqlTokenReplaceKey + "TT_FLR";
      // TableTypesFilter here is the quoted output of GetTableType. For IDS it is always empty, so
      // IDS never reaches the branches below.
      if (TableTypesFilter.Length < 1)
      {
        tag = SqlTag.Replace(rKey, "");
      }
      else
      {
        if (dbs == DbServerType.LUW)
        {
          // For example, " 'T' " from the default filter gives " TYPE  IN (  'T'  ) " on LUW, with
          // no AND in front.
          tag = " TYPE  IN ( " + TableTypesFilter + " ) ";
        }
        else if (dbs == DbServerType.AS400)
        {
          tag = " TABLE_TYPE  IN ( " + TableTypesFilter + " ) ";
        }
        else if (dbs == DbServerType.OS390)
        {
          tag = " TYPE  IN ( " + TableTypesFilter + " ) ";
        }
      }
      pdFncExit1(30, 0, PD_TYPE_STRING, 0, tag);
      return tag;
    }

    internal String ProcessTableColumnInfo_TableTypeTag(DbServerType dbs, string TableTypesFilter, string SqlTag)
    {
      pdFncEntry3(31, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, TableTypesFilter, PD_TYPE_STRING, 0, SqlTag);

      string tag = "";
      string rKey = SqlTokenReplaceKey + "TT_TCL";
      if (TableTypesFilter.Length < 1)
      {
        tag = SqlTag.Replace(rKey, "");
      }
      else
      {
        if (dbs == DbServerType.LUW)
        {
          // The same quoted list, with AND and the t alias, for the table-columns query.
          tag = " AND t.TYPE  IN ( " + TableTypesFilter + " ) ";
        }
        else if (dbs == DbServerType.AS400)
        {
          tag = " AND t.TABLE_TYPE IN  ( " + TableTypesFilter + " )  ";
        }
        else if (dbs == DbServerType.OS390)
        {
          tag = " AND t.TYPE  IN ( " + TableTypesFilter + " )  ";
        }
      }
      pdFncExit1(31, 0, PD_TYPE_STRING, 0, tag);
      return tag;
    }

    internal String ProcessObjectNameFilterTag_Table(DbServerType dbs, string TablesFilter, string SqlTag)
    {
      pdFncEntry3(32, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, TablesFilter, PD_TYPE_STRING, 0, SqlTag);

      string tag = "";
      string rKey = SqlTokenReplaceKey + "ON_TBL";
      // Trimmed before the empty test, so a filter of only spaces counts as empty. The value
      // follows LIKE verbatim and must be a quoted SQL pattern such as 'EMP%'.
      string tbl = TablesFilter.Trim();
      if (tbl.Length < 1)
      {
        tag = SqlTag.Replace(rKey, "");
      }
      else
      {
        // IDS and LUW share the TABNAME column name.
        if (dbs == DbServerType.IDS || dbs == DbServerType.LUW)
        {
          tag = " AND TABNAME like " + tbl;
        }
        else if (dbs == DbServerType.AS400)
        {
          tag = " AND TABLE_NAME like " + tbl;
        }
        else if (dbs == DbServerType.OS390)
        {
          tag = " AND NAME like " + tbl;
        }
      }
      pdFncExit1(32, 0, PD_TYPE_STRING, 0, tag);
      return tag;
    }

    internal String ProcessObjectNameFilterTag_TableColumn(DbServerType dbs, string SchemaFilter, string TablesFilter, bool ExcludeSystemSchema, string SqlTag)
    {
      pdFncEntry5(33, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaFilter, PD_TYPE_STRING, 0, TablesFilter, 
        PD_TYPE_BOOL, 0, ExcludeSystemSchema, PD_TYPE_STRING, 0, SqlTag);

      string tag = "";
      string rKey = SqlTokenReplaceKey + "ON_TCL";
      string tbl = TablesFilter.Trim();
      if (tbl.Length < 1)
      {
        tag = SqlTag.Replace(rKey, "");
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          tag = " AND t.TABNAME like " + tbl;
        }
        else if (dbs == DbServerType.LUW)
        {
          // AND is added only when a schema predicate or exclusion text precedes this one in the
          // same query; IDS always adds it. See the traced example in
          // ProcessSchemaFilterTag_TableColumns.
          if ((SchemaFilter.Length > 0) || ExcludeSystemSchema)
          {
            tag = " AND c.TABNAME like " + tbl;
          }
          else
          {
            tag = " c.TABNAME like " + tbl;
          }
        }
        else if (dbs == DbServerType.AS400)
        {
          if ((SchemaFilter.Length > 0) || ExcludeSystemSchema)
          {
            tag = " AND TABLE_NAME like " + tbl;
          }
          else
          {
            tag = " TABLE_NAME like " + tbl;
          }
        }
        else if (dbs == DbServerType.OS390)
        {
          if ((SchemaFilter.Length > 0) || ExcludeSystemSchema)
          {
            tag = " AND c.TBNAME like " + tbl;
          }
          else
          {
            tag = " c.TBNAME like " + tbl;
          }
        }
      }
      pdFncExit1(33, 0, PD_TYPE_STRING, 0, tag);
      return tag;
    }

    internal String ProcessObjectNameFilterTag_View(DbServerType dbs, string SchemaName, string ViewsFilter, bool ExcludeSystemSchemas, string SqlTag)
    {
      pdFncEntry5(34, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_STRING, 
        0, ViewsFilter, PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag);

      string tag = "";
      string rKey = SqlTokenReplaceKey + "ON_VIE";
      string vie = ViewsFilter.Trim();
      if (vie.Length < 1)
      {
        tag = SqlTag.Replace(rKey, "");
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          tag = " AND TABNAME like " + vie;
        }
        else if (dbs == DbServerType.LUW)
        {
          tag = " VIEWNAME like " + vie;
          // Built without AND first, then prefixed when schema or exclusion text comes first, so
          // the combined condition reads correctly either way.
          if ((SchemaName.Length > 0) || ExcludeSystemSchemas)
          {
            tag = " AND " + tag;
          }
        }
        else if (dbs == DbServerType.AS400)
        {
          tag = " TABLE_NAME like " + vie;
          if ((SchemaName.Length > 0) || ExcludeSystemSchemas)
          {
            tag = " AND " + tag;
          }
        }
        else if (dbs == DbServerType.OS390)
        {
          tag = " AND NAME like " + vie;
        }
      }
      pdFncExit1(34, 0, PD_TYPE_STRING, 0, tag);
      return tag;
    }

    internal String ProcessObjectNameFilterTag_ViewColumn(DbServerType dbs, string SchemaName, string ViewsFilter, bool ExcludeSystemSchemas, string SqlTag)
    {
      pdFncEntry5(35, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_STRING, 0, ViewsFilter, 
        PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag);

      string tag = "";
      string rKey = SqlTokenReplaceKey + "ON_VCL";
      string vie = ViewsFilter.Trim();
      if (vie.Length < 1)
      {
        tag = SqlTag.Replace(rKey, "");
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          tag = " AND v.TABNAME like " + vie;
        }
        else if (dbs == DbServerType.LUW)
        {
          // Same conditional AND as the table-column filter, with alias c on LUW, AS400 and OS390;
          // IDS uses alias v and always adds AND.
          if ((SchemaName.Length > 0) || ExcludeSystemSchemas)
          {
            tag = " AND c.TABNAME like " + vie;
          }
          else
          {
            tag = " c.TABNAME like " + vie;
          }
        }
        else if (dbs == DbServerType.AS400)
        {
          if ((SchemaName.Length > 0) || ExcludeSystemSchemas)
          {
            tag = " AND c.TABLE_NAME like " + vie;
          }
          else
          {
            tag = " c.TABLE_NAME like " + vie;
          }
        }
        else if (dbs == DbServerType.OS390)
        {
          if ((SchemaName.Length > 0) || ExcludeSystemSchemas)
          {
            tag = " AND c.TBNAME like " + vie;
          }
          else
          {
            tag = " c.TBNAME like " + vie;
          }
        }
      }
      pdFncExit1(35, 0, PD_TYPE_STRING, 0, tag);
      return tag;
    }

    internal String ProcessObjectNameFilterTag_Procedure(DbServerType dbs, string ProceduresFilter, string SqlTag)
    {
      pdFncEntry3(36, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, ProceduresFilter, PD_TYPE_STRING, 0, SqlTag);

      string tag = "";
      string rKey = SqlTokenReplaceKey + "ON_PRO";
      string proc = ProceduresFilter.Trim();
      if (proc.Length < 1)
      {
        tag = SqlTag.Replace(rKey, "");
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          // IDS matches on the specific name when it is present, and on the procedure name
          // otherwise. The function filters below use the same expression.
          tag = " AND CASE WHEN rs.SPECIFICNAME IS NOT NULL THEN rs.SPECIFICNAME ELSE rs.PROCNAME END LIKE " + proc;
        }
        else if (dbs == DbServerType.LUW)
        {
          tag = " AND ROUTINENAME LIKE " + proc;
        }
        else if (dbs == DbServerType.AS400)
        {
          tag = " AND SPECIFIC_NAME LIKE " + proc;
        }
        else if (dbs == DbServerType.OS390)
        {
          tag = " AND NAME LIKE " + proc;
        }
      }
      pdFncExit1(36, 0, PD_TYPE_STRING, 0, tag);
      return tag;
    }

    internal String ProcessObjectNameFilterTag_ProcedureParameters(DbServerType dbs, string ProceduresFilter, string SqlTag)
    {
      pdFncEntry3(37, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, ProceduresFilter, PD_TYPE_STRING, 0, SqlTag);

      string tag = "";
      string rKey = SqlTokenReplaceKey + "ON_P_P";
      string proc = ProceduresFilter.Trim();
      if (proc.Length < 1)
      {
        tag = SqlTag.Replace(rKey, "");
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          tag = " AND CASE WHEN rs.SPECIFICNAME IS NOT NULL THEN rs.SPECIFICNAME ELSE rs.PROCNAME END LIKE " + proc;
        }
        else if (dbs == DbServerType.LUW)
        {
          tag = " AND p.ROUTINENAME LIKE " + proc;
        }
        else if (dbs == DbServerType.AS400)
        {
          tag = " AND p.SPECIFIC_NAME LIKE " + proc;
        }
        else if (dbs == DbServerType.OS390)
        {
          tag = " AND p.NAME LIKE " + proc;
        }
      }
      pdFncExit1(37, 0, PD_TYPE_STRING, 0, tag);
      return tag;
    }

    internal String ProcessObjectNameFilterTag_Function(DbServerType dbs, string FunctionsFilter, string SqlTag)
    {
      pdFncEntry3(38, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, FunctionsFilter, PD_TYPE_STRING, 0, SqlTag);

      string tag = "";
      string rKey = SqlTokenReplaceKey + "ON_FUN";
      string func = FunctionsFilter.Trim();
      if (func.Length < 1)
      {
        tag = SqlTag.Replace(rKey, "");
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          tag = " AND CASE WHEN rs.SPECIFICNAME IS NOT NULL THEN rs.SPECIFICNAME ELSE rs.PROCNAME END LIKE " + func;
        }
        else if (dbs == DbServerType.LUW)
        {
          tag = " AND rs.ROUTINENAME LIKE " + func;
        }
        else if (dbs == DbServerType.AS400)
        {
          tag = " AND rs.SPECIFIC_NAME LIKE " + func;
        }
        else if (dbs == DbServerType.OS390)
        {
          tag = " AND rs.NAME LIKE " + func;
        }
      }
      pdFncExit1(38, 0, PD_TYPE_STRING, 0, tag);
      return tag;
    }

    internal String ProcessObjectNameFilterTag_FunctionParameters(DbServerType dbs, string FunctionsFilter, string SqlTag)
    {
      pdFncEntry3(39, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, FunctionsFilter, PD_TYPE_STRING, 0, SqlTag);

      string tag = "";
      string rKey = SqlTokenReplaceKey + "ON_F_P";
      string func = FunctionsFilter.Trim();
      if (func.Length < 1)
      {
        tag = SqlTag.Replace(rKey, "");
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          tag = " AND CASE WHEN rs.SPECIFICNAME IS NOT NULL THEN rs.SPECIFICNAME ELSE rs.PROCNAME END LIKE " + func;
        }
        else if (dbs == DbServerType.LUW)
        {
          tag = " AND f.ROUTINENAME LIKE " + func;
        }
        else if (dbs == DbServerType.AS400)
        {
          tag = " AND f.SPECIFIC_NAME LIKE " + func;
        }
        else if (dbs == DbServerType.OS390)
        {
          tag = " AND f.NAME LIKE " + func;
        }
      }
      pdFncExit1(39, 0, PD_TYPE_STRING, 0, tag);
      return tag;
    }

    internal String ProcessObjectNameFilterTag_SConstraints(DbServerType dbs, string SchemaName, string TablesFilter, bool ExcludeSystemSchemas, string SqlTag)
    {
      pdFncEntry5(49, 
        PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_STRING, 0, TablesFilter, 
        PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag);

      string tag = "";
      string SF_U_P = SqlTokenReplaceKey + "ON_CON";
      string SF_F_P = SqlTokenReplaceKey + "ON_CN1";
      string SF_P_P = SqlTokenReplaceKey + "ON_CN2";
      int flag = -1;
      bool schFilter = false;
      // schFilter is true when something already stands in front of this predicate, either a
      // schema list or the exclusion text. Only OS390 uses it to decide on AND.
      if ((SchemaName.Length > 0) || ExcludeSystemSchemas)
      {
        schFilter = true;
      }
      string tbl = TablesFilter.Trim();
      // The flag picks which of the three keys to strip when no table filter is given. When no key
      // is found the result stays empty.
      if (SqlTag.Contains(SF_U_P))
      {
        flag = 0;
      }
      else if (SqlTag.Contains(SF_F_P))
      {
        flag = 1;
      }
      else if (SqlTag.Contains(SF_P_P))
      {
        flag = 2;
      }

      if (tbl.Length < 1)
      {
        if (flag == 0)
        {
          tag = SqlTag.Replace(SF_U_P, "");
        }
        else if (flag == 1)
        {
          tag = SqlTag.Replace(SF_F_P, "");
        }
        else if (flag == 2)
        {
          tag = SqlTag.Replace(SF_P_P, "");
        }
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          tag = " AND t.TABNAME LIKE " + tbl;
        }
        else if (dbs == DbServerType.LUW)
        {
          tag = " AND tc.TABNAME LIKE " + tbl;
        }
        else if (dbs == DbServerType.AS400)
        {
          // AS400 from version 6 filters DBXLFI instead of tc.TABLE_NAME, matching the version
          // switch in ProcessSchemaFilterTag_SConstraints.
          if (m_majorVersion < 6)
            tag = " AND tc.TABLE_NAME LIKE " + tbl;
          else
            tag = " AND DBXLFI LIKE " + tbl;
        }
        else if (dbs == DbServerType.OS390)
        {
            // OS390 builds a predicate only for CN1 (alias tc) and CN2 (alias rc); the CON tag
            // leaves an empty string.
            if (flag == 1)
              tag = ((schFilter) ? " AND " : String.Empty) + " tc.TBNAME LIKE " + tbl;
            else if (flag == 2)
                tag = ((schFilter) ? " AND " : String.Empty) + " rc.TBNAME LIKE " + tbl;
        }
      }
      pdFncExit1(49, 0, PD_TYPE_STRING, 0, tag);
      return tag;
    }

    internal String ProcessObjectNameFilterTag_SCheckConstraints(DbServerType dbs, string SchemaName, string TablesFilter, bool ExcludeSystemSchemas, string SqlTag)
    {
      pdFncEntry5(50, 
        PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_STRING, 0, TablesFilter, 
        PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag);

      string tag = "";
      string rKey = SqlTokenReplaceKey + "ON_CHC";
      
      string tbl = TablesFilter.Trim();
      bool schFilter = false;
      if ((SchemaName.Length > 0) || ExcludeSystemSchemas)
      {
        schFilter = true;
      }
      if (tbl.Length < 1)
      {
        tag = SqlTag.Replace(rKey, "");
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          tag = " AND st.TABNAME LIKE " + tbl;
        }
        else if (dbs == DbServerType.LUW)
        {
          tag = " AND TABNAME LIKE " + tbl;
        }
        else if (dbs == DbServerType.AS400)
        {
          tag = " AND tc.TABLE_NAME LIKE " + tbl;
        }
        else if (dbs == DbServerType.OS390)
        {
            // Only OS390 makes AND depend on a preceding schema or exclusion predicate; the other
            // families always include it.
            tag = ((schFilter) ? " AND " : String.Empty) + " cc.TBNAME LIKE " + tbl;
        }
      }
      pdFncExit1(50, 0, PD_TYPE_STRING, 0, tag);
      return tag;
    }

    internal String ProcessObjectNameFilterTag_SConstraintColumns(DbServerType dbs, string SchemaName, string TablesFilter, bool ExcludeSystemSchemas, string SqlTag)
    {
      pdFncEntry5(51, 
        PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_STRING, 0, TablesFilter, 
        PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag);

      string tag = "";
      string rKey = SqlTokenReplaceKey + "ON_C_C";
      string tbl = TablesFilter.Trim();
      bool schFilter = false;
      if ((SchemaName.Length > 0) || ExcludeSystemSchemas)
      {
        schFilter = true;
      }
      if (tbl.Length < 1)
      {
        tag = SqlTag.Replace(rKey, "");
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          tag = " AND st.TABNAME LIKE " + tbl;
        }
        else if (dbs == DbServerType.LUW)
        {
            // LUW and AS400 before 6 use the conditional AND; AS400 from 6 and IDS always add it.
            tag = ((schFilter) ? " AND " : String.Empty) + " kc.TABNAME LIKE " + tbl;
        }
        else if (dbs == DbServerType.AS400)
        {
          if (m_majorVersion < 6)
            tag = ((schFilter) ? " AND " : String.Empty) + " TABLE_NAME LIKE " + tbl;
          else
            tag = " AND DBXLFI LIKE " + tbl;
        }
        else if (dbs == DbServerType.OS390)
        {
            tag = ((schFilter) ? " AND " : String.Empty) + " TBNAME LIKE " + tbl;
        }
      }
      pdFncExit1(51, 0, PD_TYPE_STRING, 0, tag);
      return tag;
    }

    internal String ProcessObjectNameFilterTag_SForeignKeyConstraints(DbServerType dbs, string SchemaName, string TablesFilter, bool ExcludeSystemSchemas, string SqlTag)
    {
      pdFncEntry5(52, 
        PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_STRING, 0, TablesFilter,
        PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag);

      string tag = "";
      string rKey = SqlTokenReplaceKey + "ON_FKC";
      string tbl = TablesFilter.Trim();
      bool schFilter = false;
      if ((SchemaName.Length > 0) || ExcludeSystemSchemas)
      {
        schFilter = true;
      }
      if (tbl.Length < 1)
      {
        tag = SqlTag.Replace(rKey, "");
      }
      else
      {
        if (dbs == DbServerType.LUW)
        {
            // LUW and OS390 use the conditional AND, while AS400 and IDS always add it.
            tag = ((schFilter) ? " AND " : String.Empty) + " rc.TABNAME LIKE " + tbl;
        }
        else if (dbs == DbServerType.OS390)
        {
            tag = ((schFilter) ? " AND " : String.Empty) + " rc.TBNAME LIKE " + tbl;
        }
        else if (dbs == DbServerType.AS400)
        {
            tag = " AND tc.TABLE_NAME LIKE " + tbl;
        }
        else if (dbs == DbServerType.IDS)
        {
          tag = " AND t.TABNAME LIKE " + tbl;
        }
      }
      pdFncExit1(52, 0, PD_TYPE_STRING, 0, tag);
      return tag;
    }

    internal String ProcessObjectNameFilterTag_SForeignKeys(DbServerType dbs, string TablesFilter, string SqlTag)
    {
      pdFncEntry3(53, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, TablesFilter, PD_TYPE_STRING, 0, SqlTag);

      string tag = "";
      string SF_FKS = SqlTokenReplaceKey + "ON_FKS";
      string SF_PKS = SqlTokenReplaceKey + "ON_PKS";

      string tbl = TablesFilter.Trim();
      if (tbl.Length < 1)
      {
        // With no table filter, both keys are removed, whichever one the line carries.
        tag = SqlTag.Replace(SF_FKS, "").Replace(SF_PKS, "");
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
            if (SqlTag.Contains(SF_FKS))
                tag = " AND st.TABNAME LIKE " + tbl;
            else
                tag = " AND st.TABNAME LIKE " + tbl;
        }
        else if (dbs == DbServerType.LUW)
        {
            // FKS filters the referencing table name and PKS the REF-prefixed referenced one. IDS
            // uses st.TABNAME for both.
            if (SqlTag.Contains(SF_FKS))
                tag = " AND rc.TABNAME LIKE " + tbl;
            else
                tag = " AND rc.REFTABNAME LIKE " + tbl;
        }
        else if (dbs == DbServerType.OS390)
        {
            if (SqlTag.Contains(SF_FKS))
                tag = " AND RC.TBNAME LIKE " + tbl;
            else
                tag = " AND RC.REFTBNAME LIKE " + tbl;
        }
        else if (dbs == DbServerType.AS400)
        {

            if (SqlTag.Contains(SF_FKS))
                tag = " AND FC.TABLE_NAME LIKE " + tbl;
            else
                tag = " AND PC.TABLE_NAME LIKE " + tbl;
        }
      }
      pdFncExit1(53, 0, PD_TYPE_STRING, 0, tag);
      return tag;
    }

    /// <summary>
    /// Parses the push down filter info string to retrieve filter info which ids used when reading 
    /// the contents of the driver manifest file. 
    /// </summary>
    /// <returns> Filter info structure </returns>
    internal InternalStruct6 GetFilterInfo()
    {
      pdFncEntry(40);

      // Starts from a fresh value, which is used as it is when the token has no usable fourth
      // field.
      InternalStruct6 filterInfo = InternalStruct6.GetNew();

      String token = _token;
      String regex = ",";
      char[] ca = regex.ToCharArray();
      // Field 3 of the same five-way split the constructor uses. For DefaultLUWToken it is " 0",
      // which is trimmed to 0.
      string[] tokens = token.Split(ca, 5);
      if (tokens.Length >= 4)
      {
        string tok = tokens[3];
        tok = tok.Trim();
        if (tok.Length > 0)
        {
          // A non-numeric field throws FormatException here.
          int index = Int32.Parse(tok);
          // The shared list is indexed under a lock on the list itself, so any code that changes
          // the list must lock the same object.
          lock (DB2ProviderServices.FilterInfoSList)
          {
            filterInfo = DB2ProviderServices.FilterInfoSList[index];
          }
        }
      }
      // An entry that is not marked Initialized, like the fresh value, gets defaults: table type T
      // for all three families, no name filters, and system schemas excluded. SchemaFilter and
      // DbNameFilter are not assigned here.
      if (!filterInfo.Initialized)
      {
        filterInfo.TableTypesFilter = "T(LUW),T(iSeries),T(zOS)";
        filterInfo.TablesFilter = "";
        filterInfo.ViewsFilter = "";
        filterInfo.ProceduresFilter = "";
        filterInfo.FunctionsFilter = "";
        filterInfo.ExcludeSystemSchemas = true;
      }
      pdFncExit1(40, 0, PD_TYPE_STRING, 0, filterInfo);
      return filterInfo;
    }

      /// <summary>
      /// Returns string specific to the DB2 server instance for a given table type.
      /// </summary>
      /// <param name="TableTypesFilter">given table type in a string </param>
      /// <param name="dbs">DB2 instance identifier</param>
      /// <returns></returns>
      internal string GetTableType(string TableTypesFilter, DbServerType dbs)
    {
        pdFncEntry2(42, PD_TYPE_STRING, 0, TableTypesFilter, PD_TYPE_STRING, 0, dbs);

      StringBuilder tableType = new StringBuilder("");

      String regex = ",";
      char[] ca = regex.ToCharArray();
      // Splits on commas only. Each entry is either a bare type or a type followed by a
      // parenthesised family list.
      string[] tokens = TableTypesFilter.Split(ca);

      string type = string.Empty;
      // IDS gets no family key, so the method returns an empty string for it.
      if (dbs == DbServerType.LUW)
        type = "LUW";
      else if (dbs == DbServerType.OS390)
        type = "zOS";
      else if (dbs == DbServerType.AS400)
        type = "iSeries";

      if (type != string.Empty)
      {
        bool Flag = false;
        foreach (string s in tokens)
        {
          string token = s.Trim();
          string temp = "(";
          int index = token.IndexOf(temp);
          // An entry with a family list ends or resets the scan. If it names this family, its type
          // is appended and the loop stops; otherwise everything collected so far is discarded.
          if (index > 0)
          {
            // IndexOf is taken on the text from the parenthesis onward, so a match is at position
            // 1 or later and > 0 means the family was found.
            if (token.Substring(index).IndexOf(type) > 0)
            {
              if (Flag)
                tableType.Append(" , ");
              tableType.Append(" '");
              tableType.Append(token.Substring(0, index).Trim());
              tableType.Append("' ");
              // Traced with the default "T(LUW),T(iSeries),T(zOS)" for AS400: "T(LUW)" does not
              // contain iSeries and clears the builder, then "T(iSeries)" matches, appends " 'T' "
              // and stops the loop.
              break;
            }
            else
            {
              tableType = new StringBuilder();
              Flag = false;
            }
          }
          else
          {
            // Bare entries accumulate with " , " between them, so "T,V" gives " 'T'  ,  'V' ". A
            // later entry that names only another family clears them, so "V,T(zOS)" yields an
            // empty string on LUW.
            if (token != "")
            {
              if (Flag)
                tableType.Append(" , ");
              tableType.Append(" '" + token + "' ");
              Flag = true;
            }
          }
        }
      }

      pdFncExit1(42, 0, PD_TYPE_STRING, 0, tableType);
      return tableType.ToString();
    }

    internal String ProcessWhereClauseTag_View(DbServerType dbs, string SchemaName, string ViewsFilter, bool ExcludeSystemSchemas, string SqlTag)
    {
      pdFncEntry5(43, 
        PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_STRING, 0, ViewsFilter,
        PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag);

      string tag = "";
      string rKey = SqlTokenReplaceKey + "WH_VIE";
      // The line is kept, minus its marker, only for LUW and AS400 and only when some view
      // predicate will follow; otherwise it becomes empty.
      if (IsWhereClauseForView(dbs, SchemaName, ViewsFilter, ExcludeSystemSchemas) == true)
      {
        tag = SqlTag.Replace(rKey, "");
      }
      else
      {
        tag = "";
      }

      pdFncExit1(43, 0, PD_TYPE_STRING, 0, tag);
      return tag;
    }

    internal String ProcessWhereClauseTag_TableColumns(DbServerType dbs, string SchemaName, string TablesFilter, bool ExcludeSystemSchemas, string SqlTag)
    {
      pdFncEntry5(63, 
        PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_STRING, 0, TablesFilter,
        PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag);

      string tag = "";
      string rKey = SqlTokenReplaceKey + "WH_TCL";
      // The line is kept exactly when a table name, a schema list or the exclusion text will
      // contribute a predicate, which is the same condition the conditional AND prefixes rely on.
      if ((TablesFilter.Trim().Length > 0 || SchemaName.Length > 0) || ExcludeSystemSchemas == true)
      {
        tag = SqlTag.Replace(rKey, "");
      }
      else
      {
        tag = "";
      }

      pdFncExit1(63, 0, PD_TYPE_STRING, 0, tag);
      return tag;
    }

    internal String ProcessWhereClauseTag_ViewColumns(DbServerType dbs, string SchemaName, string ViewsFilter, bool ExcludeSystemSchemas, string SqlTag)
    {
      pdFncEntry5(64, 
        PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_STRING, 0, ViewsFilter, 
        PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag);

      string tag = "";
      string rKey = SqlTokenReplaceKey + "WH_VCL";

      // Same rule for view columns, using the trimmed view filter in place of the table filter.
      if ((ViewsFilter.Trim().Length > 0 || SchemaName.Length > 0) || ExcludeSystemSchemas == true)
      {
        tag = SqlTag.Replace(rKey, "");
      }
      else
      {
        tag = "";
      }
      
      pdFncExit1(64, 0, PD_TYPE_STRING, 0, tag);
      return tag;
    }

    internal String ProcessWhereClauseTag_SConstraintColumns(DbServerType dbs, string SchemaName, string TablesFilter, bool ExcludeSystemSchemas, string SqlTag)
    {
      pdFncEntry5(59, 
        PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_STRING, 0, TablesFilter,
        PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag);

      string tag = "";
      string rKey = SqlTokenReplaceKey + "WH_C_C";
      // IDS always drops this line; the three other families keep it when any filter applies.
      if (dbs == DbServerType.LUW || dbs == DbServerType.OS390 || dbs == DbServerType.AS400)
      {
        if ((TablesFilter.Trim().Length > 0 || SchemaName.Length > 0) || ExcludeSystemSchemas == true)
        {
          tag = SqlTag.Replace(rKey, "");
        }
        else
        {
          tag = "";
        }
      }
      else
        tag = "";
      pdFncExit1(59, 0, PD_TYPE_STRING, 0, tag);
      return tag;
    }

    internal String ProcessWhereClauseTag_SConstraints(DbServerType dbs, string SchemaName, string TablesFilter, bool ExcludeSystemSchemas, string SqlTag)
    {
      pdFncEntry5(60, 
        PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_STRING, 0, TablesFilter,
        PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag);

      string tag = "";
      string rKey = SqlTokenReplaceKey + "WH_CON";
      // Only OS390 keeps the WH_CON line, and only when some filter applies.
      if (dbs == DbServerType.OS390)
      {
        if ((TablesFilter.Trim().Length > 0 || SchemaName.Length > 0) || ExcludeSystemSchemas == true)
        {
          tag = SqlTag.Replace(rKey, "");
        }
        else
          tag = "";
      }
      else
        tag = "";
      pdFncExit1(60, 0, PD_TYPE_STRING, 0, tag);
      return tag;
    }

    internal String ProcessWhereClauseTag_SCheckConstraints(DbServerType dbs, string SchemaName, string TablesFilter, bool ExcludeSystemSchemas, string SqlTag)
    {
      pdFncEntry5(61, 
        PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_STRING, 0, TablesFilter,
        PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag);

      string tag = "";
      string rKey = SqlTokenReplaceKey + "WH_CHC";
      // Only OS390 keeps the WH_CHC line, and only when some filter applies.
      if (dbs == DbServerType.OS390)
      {
        if ((TablesFilter.Trim().Length > 0 || SchemaName.Length > 0) || ExcludeSystemSchemas == true)
        {
          tag = SqlTag.Replace(rKey, "");
        }
        else
        {
          tag = "";
        }
      }
      else
        tag = "";
      pdFncExit1(61, 0, PD_TYPE_STRING, 0, tag);
      return tag;
    }

    
    internal String ProcessWhereClauseTag_SForeignKeyConstraints(DbServerType dbs, string SchemaName,
      string TablesFilter, bool ExcludeSystemSchemas, string SqlTag)
    {
      pdFncEntry5(62, 
        PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_STRING, 0, TablesFilter,
        PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag);

      string tag = "";
      string rKey = SqlTokenReplaceKey + "WH_FKC";
      // LUW and OS390 keep the WH_FKC line when any filter applies; AS400 and IDS always drop it.
      if (dbs == DbServerType.LUW || dbs == DbServerType.OS390)
      {
        if ((TablesFilter.Trim().Length > 0 || SchemaName.Length > 0) || ExcludeSystemSchemas == true)
        {
          tag = SqlTag.Replace(rKey, "");
        }
        else
          tag = "";
      }
      else
        tag = "";

      pdFncExit1(62, 0, PD_TYPE_STRING, 0, tag);
      return tag;
    }

    internal bool IsWhereClauseForView(DbServerType dbs, string SchemaName, string ViewsFilter, bool ExcludeSystemSchemas)
    {
      pdFncEntry4(43, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_STRING, 0, ViewsFilter, PD_TYPE_BOOL, 0, ExcludeSystemSchemas);

      bool ret = false;
      // IDS and OS390 always answer false, so their WH_VIE line is dropped.
      if (dbs == DbServerType.LUW || dbs == DbServerType.AS400)
      {
        if ((ViewsFilter.Trim().Length > 0 || SchemaName.Length > 0) || ExcludeSystemSchemas == true)
        {
          ret = true;
        }
      }
      pdFncExit1(43, 0, PD_TYPE_BOOL, 0, ret);
      return ret;
    }

    /// <summary>
    /// get XmlResource with the given name.
    /// </summary>
    /// <param name="resourceName">the name of the resource</param>
    /// <returns></returns>
    static internal XmlReader GetXmlResource(string resourceName)
    {
      // The trace call substitutes an empty string for null, but the resource lookup below still
      // receives the original value.
      pdFncEntry1(20, PD_TYPE_STRING, 0, ((resourceName == null) ? "" : resourceName));

      Assembly assembly = Assembly.GetExecutingAssembly();
      Stream stream = assembly.GetManifestResourceStream(resourceName);
      // The stream goes straight to XmlReader with no marker rewriting. The caller receives the
      // reader, which reads from the open resource stream.
      XmlReader newReader = XmlReader.Create(stream);

      pdFncExit(20);
      return newReader;
    }
    
    #endregion

    #region Public methods

    public override bool SupportsEscapingLikeArgument(out char escapeCharacter)
    {
      // Always reports support, with the same backslash that EscapeLikeArgument inserts.
      escapeCharacter = likeEscapeCharacter;
      return true;
    }

    public override string EscapeLikeArgument(string argument)
    {
      pdApiEntry1(45, PD_TYPE_STRING, 0, ((argument == null) ? "" : argument));

      // Backslashes are doubled first, because doing that after the other two replacements would
      // double the escapes just added. Traced: "50%_a\b" becomes "50\%\_a\\b".
      StringBuilder sb = new StringBuilder(argument);
      sb.Replace(likeEscapeString, (likeEscapeString + likeEscapeString));
      sb.Replace("%", (likeEscapeString + "%"));
      sb.Replace("_", (likeEscapeString + "_"));

      pdApiExit1(45, 0, PD_TYPE_STRING, 0, sb);
      return sb.ToString();
    }

    #endregion

    #region predicate functions for type check
    /// <summary>
    /// Each predicate below has two sources: the feature bit mask through
    /// DB2Connection.ServerSupports when the mask is non-zero, and otherwise a rule on family and
    /// version. Without a mask, only IDS reports boolean support.
    /// </summary>
    internal bool StoreSupportsBoolean()
    {
      if (serverSupportBitMask1 != 0)
      {
        return DB2Connection.ServerSupports(serverSupportBitMask1, DB2ServerFeatures.DB2_SF_BOOLEAN_COLUMN);
      }
      else
        return m_bIDS ? true : false;
    }

    /// <summary>
    /// Fallback rule: true for AS400, and for OS390 from version 9.
    /// </summary>
    internal bool StoreSupportsBinary()
    {
      if (serverSupportBitMask1 != 0)
      {
        return DB2Connection.ServerSupports(serverSupportBitMask1, DB2ServerFeatures.DB2_SF_BINARY_COLUMN);
      }
      else
        return m_bAS400 || (m_bOS390 && m_majorVersion >= 9) ? true : false;
    }

    /// <summary>
    /// Fallback rule: true for LUW or OS390 at version 9 or later.
    /// </summary>
    internal bool StoreSupportsXml()
    {
      if (serverSupportBitMask1 != 0)
      {
        return DB2Connection.ServerSupports(serverSupportBitMask1, DB2ServerFeatures.DB2_SF_XML_COLUMN);
      }
      else
        return (m_bLUW || m_bOS390) && m_majorVersion >= 9 ? true : false;
    }

    /// <summary>
    /// Fallback rule: false for IDS and for LUW before 9, and true for everything else, including
    /// AS400 and OS390.
    /// </summary>
    internal bool StoreSupportsDatalink()
    {
      if (serverSupportBitMask1 != 0)
      {
        return DB2Connection.ServerSupports(serverSupportBitMask1, DB2ServerFeatures.DB2_SF_DATALINK_COLUMN);
      }
      else
        return m_bIDS || (m_bLUW && m_majorVersion < 9) ? false : true;
    }

    /// <summary>
    /// Fallback rule: false only for OS390 before 9.
    /// </summary>
    internal bool StoreSupportsBigint()
    {
      if (serverSupportBitMask1 != 0)
      {
        return DB2Connection.ServerSupports(serverSupportBitMask1, DB2ServerFeatures.DB2_SF_BIGINT_SCALAR);
      }
      else
        return m_bOS390 && m_majorVersion < 9 ? false : true;
    }

    /// <summary>
    /// Fallback traced: true for OS390 from 9 and for LUW from 9.5, so 9.5 and 10.1 pass and 9.1
    /// fails. IDS and AS400 get false, because neither is OS390 nor LUW, which makes both sides of
    /// the AND true.
    /// </summary>
    internal bool StoreSupportsDecfloat()
    {
      if (serverSupportBitMask1 != 0)
      {
        return DB2Connection.ServerSupports(serverSupportBitMask1, DB2ServerFeatures.DB2_SF_DECFLOAT_SCALAR);
      }
      else
        return (!m_bOS390 || m_majorVersion < 9) && (!m_bLUW || m_majorVersion <= 9 && (m_majorVersion != 9 || m_minorVersion < 5)) ? false : true;
    }

    /// <summary>
    /// Fallback rule: false for AS400 before 6, for IDS, and for OS390 up to 8.
    /// </summary>
    internal bool StoreSupportsRowNumberSyntax()
    {
      if (serverSupportBitMask1 != 0)
      {
        return DB2Connection.ServerSupports(serverSupportBitMask1, DB2ServerFeatures.DB2_SF_ROW_NUMBER_FUNCTION);
      }
      else
        return (m_bAS400 && m_majorVersion < 6) || m_bIDS || (m_bOS390 && m_majorVersion <= 8) ? false : true;
    }

    /// <summary>
    /// Fallback rule: false for IDS and for OS390 up to 8.
    /// </summary>
    internal bool StoreSupportsIntersectAndExcept()
    {
      if (serverSupportBitMask1 != 0)
      {
        return DB2Connection.ServerSupports(serverSupportBitMask1, DB2ServerFeatures.DB2_SF_INTERSECT_AND_EXCEPT);
      }
      else
        return m_bIDS || (m_bOS390 && m_majorVersion <= 8) ? false : true;
    }

    /// <summary>
    /// Fallback rule: true for OS390 above 9 only.
    /// </summary>
    internal bool StoreSupportsTimestampWithTimezone()
    {
      if (serverSupportBitMask1 != 0)
      {
        return DB2Connection.ServerSupports(serverSupportBitMask1, DB2ServerFeatures.DB2_SF_TIMEWITHZONE);
      }
      else
        return m_bOS390 && m_majorVersion > 9 ? true : false;
    }
    #endregion

    #region trace functions
    /// <summary>
    /// Packs four fields into one trace identifier: func in the low bits, category from bit 16,
    /// component from bit 19 and product from bit 27, joined by OR without masking. func must
    /// therefore fit in 16 bits and category in 3. Traced for EF_API_ID(11): 402653184 + 101187584
    /// + 196608 + 11 = 504037387.
    /// </summary>
    internal static UInt32 ECF_ID_PACK(UInt32 prod, UInt32 comp, UInt32 cat, UInt32 func)
    {
      return func | (cat << 16) | (comp << 19) | (prod << 27);
    }

    /// <summary>
    /// The Api and Fnc identifiers differ only in the category field, so one function number can
    /// appear under both categories.
    /// </summary>
    internal static UInt32 EF_API_ID(UInt32 fnc)
    {
      return ECF_ID_PACK(PROD_DB2, SQLT_EF, ECF_ID_CAT_EXTERNAL_API, fnc);
    }

    internal static UInt32 EF_FNC_ID(UInt32 fnc)
    {
      return ECF_ID_PACK(PROD_DB2, SQLT_EF, ECF_ID_CAT_INTERNAL_API, fnc);
    }

    /// <summary>
    /// Every trace helper checks this before calling DB2Trace. The arguments are still evaluated at
    /// the call site, so a traced value is computed even when tracing is off.
    /// </summary>
    internal static bool isTraceOn()
    {
      return DB2Trace.IsTraceOn(SQLT_EF);
    }

    internal static void pdApiEntry(UInt32 fnc)
    {
      if (isTraceOn())
      {
        DB2Trace.PDEntry(EF_API_ID(fnc));
      }
    }

    /// <summary>
    /// The trace helpers come in entry, exit and data forms carrying one to seven typed values.
    /// Each value travels as a triple of type tag, size and object. The Api variants use EF_API_ID
    /// and the Fnc variants use EF_FNC_ID.
    /// </summary>
    internal static void pdApiEntry1(UInt32 fnc, UInt32 t1, int s1, object d1)
    {
      if (isTraceOn())
      {
        DB2Trace.PDEntry1(EF_API_ID(fnc), t1, s1, d1);
      }
    }

    internal static void pdApiEntry2(UInt32 fnc, UInt32 t1, int s1, object d1, UInt32 t2, int s2, object d2)
    {
      if (isTraceOn())
      {
        DB2Trace.PDEntry2(EF_API_ID(fnc), t1, s1, d1, t2, s2, d2);
      }
    }

    internal static void pdApiEntry3(UInt32 fnc, UInt32 t1, int s1, object d1, UInt32 t2, int s2, object d2, UInt32 t3, int s3, object d3)
    {
      if (isTraceOn())
      {
        DB2Trace.PDEntry3(EF_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3);
      }
    }

    internal static void pdApiEntry4(UInt32 fnc, UInt32 t1, int s1, object d1, UInt32 t2, int s2, object d2, UInt32 t3, int s3, object d3, UInt32 t4, int s4, object d4)
    {
      if (isTraceOn())
      {
        DB2Trace.PDEntry4(EF_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
      }
    }

    internal static void pdApiEntry5(UInt32 fnc, UInt32 t1, int s1, object d1, UInt32 t2, int s2, object d2, UInt32 t3, int s3, object d3, UInt32 t4, int s4, object d4, UInt32 t5, int s5, object d5)
    {
      if (isTraceOn())
      {
        DB2Trace.PDEntry5(EF_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
      }
    }

    internal static void pdApiEntry7(UInt32 fnc, UInt32 t1, int s1, object d1, UInt32 t2, int s2, object d2, UInt32 t3, int s3, object d3, UInt32 t4, int s4, object d4, UInt32 t5, int s5, object d5, UInt32 t6, int s6, object d6, UInt32 t7, int s7, object d7)
    {
      if (isTraceOn())
      {
        DB2Trace.PDEntry7(EF_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5, t6, s6, d6, t7, s7, d7);
      }
    }

    /// <summary>
    /// Exit helpers send 0 as the data word. The return code is 0 in pdApiExit and the caller's rc
    /// in the other exit helpers.
    /// </summary>
    internal static void pdApiExit(UInt32 fnc)
    {
      if (isTraceOn())
      {
        ulong data = 0;
        DB2Trace.PDExit(EF_API_ID(fnc), 0, data);
      }
    }

    internal static void pdApiExitRC(UInt32 fnc, int rc)
    {
      if (isTraceOn())
      {
        ulong data = 0;
        DB2Trace.PDExit(EF_API_ID(fnc), rc, data);
      }
    }

    internal static void pdApiExit1(UInt32 fnc, int rc, UInt32 t1, int s1, object d1)
    {
      if (isTraceOn())
      {
        ulong data = 0;
        DB2Trace.PDExit1(EF_API_ID(fnc), rc, data, t1, s1, d1);
      }
    }

    internal static void pdApiExit2(UInt32 fnc, int rc, UInt32 t1, int s1, object d1, UInt32 t2, int s2, object d2)
    {
      if (isTraceOn())
      {
        ulong data = 0;
        DB2Trace.PDExit2(EF_API_ID(fnc), rc, data, t1, s1, d1, t2, s2, d2);
      }
    }

    internal static void pdApiExit3(UInt32 fnc, int rc, UInt32 t1, int s1, object d1, UInt32 t2, int s2, object d2, UInt32 t3, int s3, object d3)
    {
      if (isTraceOn())
      {
        ulong data = 0;
        DB2Trace.PDExit3(EF_API_ID(fnc), rc, data, t1, s1, d1, t2, s2, d2, t3, s3, d3);
      }
    }

    /// <summary>
    /// Data probes carry a probe number that tells apart points within one function; the callers in
    /// this class use 10.
    /// </summary>
    internal static void pdApiData1(UInt32 fnc, UInt32 probe, UInt32 t1, int s1, object d1)
    {
      if (isTraceOn())
      {
        DB2Trace.PDData1(EF_API_ID(fnc), probe, t1, s1, d1);
      }
    }

    internal static void pdApiData2(UInt32 fnc, UInt32 probe, UInt32 t1, int s1, object d1, UInt32 t2, int s2, object d2)
    {
      if (isTraceOn())
      {
        DB2Trace.PDData2(EF_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
      }
    }

    internal static void pdApiData3(UInt32 fnc, UInt32 probe, UInt32 t1, int s1, object d1, UInt32 t2, int s2, object d2, UInt32 t3, int s3, object d3)
    {
      if (isTraceOn())
      {
        DB2Trace.PDData3(EF_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
      }
    }

    internal static void pdApiData4(UInt32 fnc, UInt32 probe, UInt32 t1, int s1, object d1, UInt32 t2, int s2, object d2, UInt32 t3, int s3, object d3, UInt32 t4, int s4, object d4)
    {
      if (isTraceOn())
      {
        DB2Trace.PDData4(EF_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
      }
    }

    internal static void pdFncEntry(UInt32 fnc)
    {
      if (isTraceOn())
      {
        DB2Trace.PDEntry(EF_FNC_ID(fnc));
      }
    }

    internal static void pdFncEntry1(UInt32 fnc, UInt32 t1, int s1, object oData1)
    {
      if (isTraceOn())
      {
        DB2Trace.PDEntry1(EF_FNC_ID(fnc), t1, s1, oData1);
      }
    }

    internal static void pdFncEntry2(UInt32 fnc, UInt32 t1, int s1, object oData1, UInt32 t2, int s2, object oData2)
    {
      if (isTraceOn())
      {
        DB2Trace.PDEntry2(EF_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2);
      }
    }

    internal static void pdFncEntry3(UInt32 fnc, UInt32 t1, int s1, object oData1, UInt32 t2, int s2, object oData2, UInt32 t3, int s3, object oData3)
    {
      if (isTraceOn())
      {
        DB2Trace.PDEntry3(EF_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3);
      }
    }

    internal static void pdFncEntry4(UInt32 fnc, UInt32 t1, int s1, object oData1, UInt32 t2, int s2, object oData2, UInt32 t3, int s3, object oData3, UInt32 t4, int s4, object oData4)
    {
      if (isTraceOn())
      {
        DB2Trace.PDEntry4(EF_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4);
      }
    }

    internal static void pdFncEntry5(UInt32 fnc, UInt32 t1, int s1, object oData1, UInt32 t2, int s2, object oData2, UInt32 t3, int s3, object oData3, UInt32 t4, int s4, object oData4, UInt32 t5, int s5, object oData5)
    {
      if (isTraceOn())
      {
        DB2Trace.PDEntry5(EF_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4, t5, s5, oData5);
      }
    }

    internal static void pdFncExit(UInt32 fnc)
    {
      if (isTraceOn())
      {
        ulong data = 0;
        DB2Trace.PDExit(EF_FNC_ID(fnc), 0, data);
      }
    }

    internal static void pdFncExitRC(UInt32 fnc, int rc)
    {
      if (isTraceOn())
      {
        ulong data = 0;
        DB2Trace.PDExit(EF_FNC_ID(fnc), rc, data);
      }
    }

    internal static void pdFncExit1(UInt32 fnc, int rc, UInt32 t1, int s1, object d1)
    {
      if (isTraceOn())
      {
        ulong data = 0;
        DB2Trace.PDExit1(EF_FNC_ID(fnc), rc, data, t1, s1, d1);
      }
    }

    internal static void pdFncExit2(UInt32 fnc, int rc, UInt32 t1, int s1, object d1, UInt32 t2, int s2, object d2)
    {
      if (isTraceOn())
      {
        ulong data = 0;
        DB2Trace.PDExit2(EF_FNC_ID(fnc), rc, data, t1, s1, d1, t2, s2, d2);
      }
    }

    /// <summary>
    /// Sends a fixed "PROBE ONLY" string, so a probe point can be marked without a value.
    /// </summary>
    internal static void pdFncData(UInt32 fnc, UInt32 probe)
    {
      if (isTraceOn())
      {
        DB2Trace.PDData1(EF_FNC_ID(fnc), probe, PD_TYPE_STRING, 0, "PROBE ONLY");
      }
    }

    internal static void pdFncData1(UInt32 fnc, UInt32 probe, UInt32 t1, int s1, object d1)
    {
      if (isTraceOn())
      {
        DB2Trace.PDData1(EF_FNC_ID(fnc), probe, t1, s1, d1);
      }
    }

    internal static void pdFncData2(UInt32 fnc, UInt32 probe, UInt32 t1, int s1, object d1, UInt32 t2, int s2, object d2)
    {
      if (isTraceOn())
      {
        DB2Trace.PDData2(EF_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
      }
    }

    internal static void pdFncData3(UInt32 fnc, UInt32 probe, UInt32 t1, int s1, object d1, UInt32 t2, int s2, object d2, UInt32 t3, int s3, object d3)
    {
      if (isTraceOn())
      {
        DB2Trace.PDData3(EF_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
      }
    }

    internal static void pdFncData4(UInt32 fnc, UInt32 probe, UInt32 t1, int s1, object d1, UInt32 t2, int s2, object d2, UInt32 t3, int s3, object d3, UInt32 t4, int s4, object d4)
    {
      if (isTraceOn())
      {
        DB2Trace.PDData4(EF_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
      }
    }

    internal static void pdFncData5(UInt32 fnc, UInt32 probe, UInt32 t1, int s1, object d1, UInt32 t2, int s2, object d2, UInt32 t3, int s3, object d3, UInt32 t4, int s4, object d4, UInt32 t5, int s5, object d5)
    {
      if (isTraceOn())
      {
        DB2Trace.PDData5(EF_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
      }
    }

    internal static void pdFncStackTrace(UInt32 fnc, UInt32 probe)
    {
      if (isTraceOn())
      {
        DB2Trace.PDStackTrace(EF_API_ID(fnc), probe);
      }
    }
    #endregion

    #region facet helpers
    /// <summary>
    /// Facet readers shared by GetEdmType and GetStoreType. Each looks up its facet by exact,
    /// case-sensitive name, treats a missing, unbounded or null facet as not found, and then leaves
    /// the out value 0.
    /// </summary>
    private class TypeHelpers
    {
      public static bool TryGetPrecision(TypeUsage tu, out byte precision)
      {
        pdApiEntry1(46, PD_TYPE_STRING, 0, tu);

        Facet facet;
        bool found = false;
        precision = 0;
        if (tu.Facets.TryGetValue("Precision", false, out facet))
        {
          if (!facet.IsUnbounded && facet.Value != null)
          {
            // The unboxing cast needs the facet value to be a boxed byte; any other boxed type
            // throws InvalidCastException.
            precision = (byte)facet.Value;
            pdApiData1(46, 10, PD_TYPE_HEXDUMP, 0, precision);
            found = true;
          }
        }

        pdApiExit1(46, 0, PD_TYPE_BOOL, 0, found);
        return found;
      }

      public static bool TryGetMaxLength(TypeUsage tu, out int maxLength)
      {
        pdApiEntry1(47, PD_TYPE_STRING, 0, tu);

        Facet facet;
        bool found = false;
        maxLength = 0;
        if (tu.Facets.TryGetValue("MaxLength", false, out facet))
        {
          if (!facet.IsUnbounded && facet.Value != null)
          {
            // MaxLength must be a boxed int for this cast; any other boxed type throws
            // InvalidCastException.
            maxLength = (int)facet.Value;
            pdApiData1(47, 10, PD_TYPE_HEXDUMP, 0, maxLength);
            found = true;
          }
        }

        pdApiExit1(47, 0, PD_TYPE_BOOL, 0, found);
        return found;
      }

      public static bool TryGetScale(TypeUsage tu, out byte scale)
      {
        pdApiEntry1(48, PD_TYPE_STRING, 0, tu);

        Facet facet;
        bool found = false;
        scale = 0;
        if (tu.Facets.TryGetValue("Scale", false, out facet))
        {
          if (!facet.IsUnbounded && facet.Value != null)
          {
            scale = (byte)facet.Value;
            pdApiData1(48, 10, PD_TYPE_HEXDUMP, 0, scale);
            found = true;
          }
        }

        pdApiExit1(48, 0, PD_TYPE_BOOL, 0, found);
        return found;
      }
    }
    #endregion
  }
}
