/*
 * Supplies the Entity Framework provider manifest for DB2-family servers. It parses a
 * comma-separated manifest token to learn the server kind (IDS, AS, DB2 or, by default, LUW), the
 * version and an optional feature bitmask, and maps EDM types to store types and back under those
 * rules. The base class receives a manifest XML picked by the same prefix tests the constructor
 * uses. GetDbInformation later returns either a shared mapping resource or a schema-definition
 * resource chosen by server kind and version. In that schema-definition text, every line holding
 * the @@@@@ marker and a six-character key is replaced by SQL built from per-connection filter
 * settings, found through the token's fourth part. A block of static wrappers forwards trace
 * records to DB2Trace only when tracing is on.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.Metadata.Edm;
using System.Reflection;
using System.Text;
using System.Xml;
using System.IO;
using System.Linq;
using System.Collections.ObjectModel;
using IBM.Data.DB2;

namespace IBM.Data.DB2.Entity
{
  /// <summary>
  /// Provider manifest for the ADO.NET Entity data provider.
  /// </summary>
  internal class DB2ProviderManifest : DbXmlEnabledProviderManifest
  {
    /// <summary>
    /// The same backslash as a char and as a string. SupportsEscapingLikeArgument reports the char
    /// and EscapeLikeArgument builds its replacements from the string, so the two must stay equal
    /// or the escaped text and the declared escape character would disagree.
    /// </summary>
    const char likeEscapeCharacter = '\\';
    const string likeEscapeString = "\\";
    /// <summary>
    /// Marker that GetXmlResource looks for in each schema-definition line. The six characters
    /// right after it form the key that picks a processor, and every processor rebuilds its own
    /// marker from this value to strip or replace it.
    /// </summary>
    static readonly string SqlTokenReplaceKey = "@@@@@";
    /// <summary>
    /// Full manifest token kept after construction. GetFilterInfo splits it again to read the
    /// connection sequence number from its fourth comma-separated part.
    /// </summary>
    internal string _token = string.Empty;

    /// <summary>
    /// Largest bounded length GetStoreType still maps to varchar. The constructor lowers it to 255
    /// for IDS and raises it for AS and DB2 tokens; longer strings go to lvarchar (IDS, non-Unicode
    /// only) or to clob.
    /// </summary>
    int varcharMaxSize = 32672; // 32672 is the default, VarcharMaxSize
    /// <summary>
    /// Consulted in GetStoreType only when m_bIDS is set. There, non-Unicode lengths from 256 to
    /// 32739 map to lvarchar and anything longer maps to clob.
    /// </summary>
    int longVarcharMaxSize = 32700;
    /// <summary>
    /// Bounded variable-length binary up to this size maps to varbinary or varchar for bit data,
    /// and longer data maps to blob. The check is skipped for IDS, where bounded variable binary
    /// always becomes blob.
    /// </summary>
    int varBinaryMaxSize = 32672; // 32672 is the default, VarCharBinarySize
    /// <summary>
    /// Caches for GetStoreTypes and GetStoreFunctions; null means the collection has not yet been
    /// loaded from the base class.
    /// </summary>
    ReadOnlyCollection<PrimitiveType> _primitiveTypes = null;

    ReadOnlyCollection<EdmFunction> _functions = null;
    /// <summary>
    /// Server-kind flags. The constructor sets exactly one of them from the token prefix, and the
    /// type mapping, resource choice and StoreSupports fallbacks branch on them.
    /// </summary>
    internal bool m_bIDS = false;
    internal bool m_bAS400 = false;
    internal bool m_bOS390 = false;
    internal bool m_bLUW = false;
    /// <summary>
    /// Version numbers parsed from the token's fixed-width version part. They stay -1 only until
    /// the constructor parses them, which it does on every successful construction.
    /// </summary>
    internal int m_majorVersion = -1;
    internal int m_minorVersion = -1;
    internal int m_revisionVersion = -1;
    /// <summary>
    /// Feature bitmask from the token's third part. Zero means none was given, and then every
    /// StoreSupports method falls back to its built-in server and version rules.
    /// </summary>
    internal ulong serverSupportBitMask1 = (ulong)0;

    /// <summary>
    /// Set only for IDS tokens at or above the versions tested in the constructor; the other server
    /// kinds leave it false.
    /// </summary>
    internal bool m_bIDSSupportLateral=false;

    /// <summary>
    /// Becomes true only when the token's fifth comma-separated part is exactly "true", with no
    /// surrounding spaces.
    /// </summary>
    internal bool isEFCaseSensitive = false;

    /// <summary>
    /// The base constructor runs first, with the manifest XML that GetProviderManifest chooses. A
    /// null or empty token is therefore rejected there, before this body runs.
    /// </summary>
    public DB2ProviderManifest(string manifestToken)
      : base(GetProviderManifest(manifestToken))
    {
      pdApiEntry1(11, PD_TYPE_STRING, 0, manifestToken);
      _token = manifestToken;
      // The version part starts at the first ", " and must be at least 12 characters long, with
      // two digits at offsets 2 and 5 and four at offset 8. For ", 09.07.0000" the parses below
      // give major 9, minor 7 and revision 0. A token without ", " makes IndexOf return -1, and
      // Substring then throws before the length check.
      string versionPart = _token.Substring(manifestToken.IndexOf(", "));
      if (versionPart.Length < 12)
      {
        throw new System.ArgumentException("manifestToken could not be used to determine the correct store type and version");
      }
      // Non-numeric text at these fixed offsets makes Int32.Parse throw, so the version layout
      // must match the offsets exactly.
      m_majorVersion = System.Int32.Parse(versionPart.Substring(2, 2));
      m_minorVersion = System.Int32.Parse(versionPart.Substring(5, 2));
      m_revisionVersion = System.Int32.Parse(versionPart.Substring(8, 4));
      // The prefix tests run in the same order as in GetProviderManifest, so the flag set here
      // matches the manifest XML already given to the base. "IDS" is tested without a comma, the
      // AS and DB2 forms need one, and anything else counts as LUW.
      if (_token.StartsWith("IDS"))
      {
        m_bIDS = true;
        // With varchar capped at 255, GetStoreType moves longer non-Unicode strings to lvarchar up
        // to 32739 characters and to clob beyond that.
        varcharMaxSize = 255;
        longVarcharMaxSize = 32739;
        varBinaryMaxSize = 0; // 0 prevents mapping to that type
        // Lateral support requires IDS 11.70 or a later 11 minor with revision 7300 or more, a 12
        // release with minor 10 or more and revision 2000 or more, or any major above 12. For
        // example, 12.10 with revision 1500 stays false.
        if ((m_majorVersion == 11 && (m_minorVersion >= 70 && (m_revisionVersion >= 7300 || m_revisionVersion >= 8000))) ||
             (m_majorVersion == 12 && m_minorVersion >= 10 && m_revisionVersion >= 2000) ||
             (m_majorVersion > 12))
        {
          m_bIDSSupportLateral = true;
        }
        pdFncData1(11, 0, PD_TYPE_BOOL, 0, m_bIDSSupportLateral);
      }
      else if (_token.StartsWith("AS,"))
      {
        // AS tokens raise all three limits to 32740. A bounded binary of 32700 bytes, for example,
        // then stays varbinary or varchar for bit data instead of becoming blob as it would under
        // the default 32672.
        m_bAS400 = true;
        varcharMaxSize = 32740;
        longVarcharMaxSize = 32740;
        varBinaryMaxSize = 32740;
      }
      else if (_token.StartsWith("DB2,"))
      {
        // DB2 tokens select the OS390 branches throughout this class and use 32704 for all three
        // limits.
        m_bOS390 = true;
        varcharMaxSize = 32704;
        longVarcharMaxSize = 32704;
        varBinaryMaxSize = 32704;
      }
      else
      {
        // Any other prefix, including one that is not recognized, is treated as LUW and keeps the
        // field defaults of 32672 and 32700.
        m_bLUW = true;
      }
      // Splitting into at most five parts keeps any commas after the fourth separator inside the
      // fifth part. For a token like "LUW, 09.07.0000,0,12,true", part 2 is "0", which leaves the
      // bitmask at zero; part 3 is the connection number GetFilterInfo reads; and part 4 sets
      // isEFCaseSensitive. Part 4 is not trimmed, so " true" would not match.
      string[] bitMaskStrings = _token.Split(new char[] { ',' }, 0x5);
      if (bitMaskStrings.Length > 2)
      {
        // UInt64.Parse throws on a non-numeric third part. A value of zero has the same effect as
        // leaving the part out, because the StoreSupports methods treat zero as "no bitmask".
        serverSupportBitMask1 = System.UInt64.Parse(bitMaskStrings[2].Trim());

        if (bitMaskStrings.Length > 4 && bitMaskStrings[4] == "true")
          isEFCaseSensitive = true;
      }
      pdApiExit(11);
    }

    /// <summary>
    /// Overload that takes a manifest token created based on the DB2 provider
    /// </summary>
    /// <param name="manifestToken">token that is created based on the DB2 provider</param>
    /// <returns>reader over the manifest resource</returns>
    internal static XmlReader GetProviderManifest(string manifestToken)
    {
      pdFncEntry1(12, PD_TYPE_STRING, 0, manifestToken); // DB2TraceNEW

      // The check lives here rather than in the constructor because this static method runs first,
      // as the argument to the base constructor. A null token would otherwise fail at the
      // StartsWith calls below.
      if (string.IsNullOrEmpty(manifestToken))
      {
        throw new System.ArgumentException("manifestToken should not be null/empty");
      }

      XmlReader rdr;
      // Each branch returns a reader over the raw embedded resource through the static
      // GetXmlResource overload, with no marker substitution. The prefix order matches the
      // constructor's, so the XML and the flags always describe the same server kind.
      if (manifestToken.StartsWith("IDS"))
      {
        rdr = GetXmlResource("IBM.Data.DB2.Entity.DB2ProviderManifestForIDS.xml");
      }
      else if (manifestToken.StartsWith("AS,"))
      {
        rdr = GetXmlResource("IBM.Data.DB2.Entity.DB2ProviderManifestForAS400.xml");
      }
      else if (manifestToken.StartsWith("DB2,"))
      {
        rdr = GetXmlResource("IBM.Data.DB2.Entity.DB2ProviderManifestForOS390.xml");
      }
      else
      { // Default, including LUW
        rdr = GetXmlResource("IBM.Data.DB2.Entity.DB2ProviderManifestForLUW.xml");
      }

      pdFncExit(12); // DB2TraceNEW
      return rdr;
    }

    /// <summary>
    /// The base class calls this to fetch store metadata. Only the schema-definition and
    /// schema-mapping kinds are served; any other information type ends in
    /// ProviderIncompatibleException, so the exit trace is reached only on success.
    /// </summary>
    protected override XmlReader GetDbInformation(string informationType)
    {
      pdApiEntry1(13, PD_TYPE_STRING, 0, informationType); // DB2TraceNEW
      XmlReader rdr;

      // Type token provides the information about the supported types and
      // maps them to CT type
      if (informationType == DbProviderManifest.StoreSchemaDefinition)
      {
        // This reader has its markers already replaced with filter SQL for the current connection,
        // and the text is rebuilt from the resource on each call.
        rdr = GetStoreSchemaDescription();
      }
      // SchemaMapping token provides the information on the context
      // for mapping the store schema. This is done via the context
      // for the S-Space layer. This is for mapping between the store
      // schema (DB2 name) in a store to the Edm names, primarily object
      // names
      else if (informationType == DbProviderManifest.StoreSchemaMapping)
      {
        // The mapping resource is shared by all server kinds and is returned without substitution.
        rdr = GetStoreSchemaMapping();
      }
      else
      {
        throw new System.Data.ProviderIncompatibleException(
          string.Format("The provider returned null for the informationType '{0}'.",
                         informationType));
      }

      pdApiExit(13); // DB2TraceNEW
      return rdr;
    } // GetDbInformation

    /// <summary>
    /// The first call's result from the base class is stored and returned unchanged on every later
    /// call, so the base is asked only once per manifest instance.
    /// </summary>
    public override ReadOnlyCollection<PrimitiveType> GetStoreTypes()
    {
      pdApiEntry(14); // DB2TraceNEW
      if (_primitiveTypes == null)
      {
        _primitiveTypes = base.GetStoreTypes();
      }
      pdApiExit1(14, 0, PD_TYPE_STRING, 0, _primitiveTypes); // DB2TraceNEW
      return _primitiveTypes;
    }

    /// <summary>
    /// Same caching rule as GetStoreTypes: the collection obtained on the first call is returned
    /// as-is afterwards.
    /// </summary>
    public override ReadOnlyCollection<EdmFunction> GetStoreFunctions()
    {
      pdApiEntry(15); // DB2TraceNEW
                      // Lazy loading of functions on demand
      if (_functions == null)
      {
        _functions = base.GetStoreFunctions();
      }
      pdApiExit1(15, 0, PD_TYPE_STRING, 0, _functions);
      return _functions;
    }

    /// <summary>
    /// Maps a store type to its EDM type in two stages. The first switch either builds the
    /// TypeUsage directly or, for string and binary types, only records kind, length, fixed-length
    /// and Unicode settings; a second switch then turns those settings into a TypeUsage. Store
    /// types the server lacks, according to the StoreSupports checks, throw NotSupportedException.
    /// </summary>
    public override TypeUsage GetEdmType(TypeUsage storeType)
    {
      pdApiEntry1(16, PD_TYPE_STRING, 0, storeType); // DB2TraceNEW
      if (storeType == null)
      {
        throw new System.ArgumentNullException("storeType");
      }

      TypeUsage EdmType = null;

      // Names are lowered before both the lookup and the switch, so "VARCHAR" and "varchar" take
      // the same path. A name missing from StoreTypeNameToEdmPrimitiveType fails here with
      // ArgumentException, before the switch.
      string storeTypeName = storeType.EdmType.Name.ToLowerInvariant();
      if (!StoreTypeNameToEdmPrimitiveType.ContainsKey(storeTypeName))
      {
        throw new System.ArgumentException(
          string.Format("The underlying provider does not support the type '{0}'.", storeTypeName));
      }

      //Default for most types
      PrimitiveType EdmMappedPrimitiveType = StoreTypeNameToEdmPrimitiveType[storeTypeName];
      // Defaults for the string and binary cases. len stays 0 unless a MaxLength facet supplies a
      // value, and isMaxLength decides whether len is passed on at all.
      int len = 0;
      bool isFixedLength = false;
      bool isMaxLength = false;
      bool isUnicode = true;
      // Placeholder only. The second switch reads it just when a case left EdmType null, and every
      // such case assigns it first.
      PrimitiveTypeKind primitiveTypeKind = PrimitiveTypeKind.Binary; // may not be used
      pdApiData1(16, 10, PD_TYPE_STRING, 0, storeTypeName); // DB2TraceNEW

      switch (storeTypeName)
      {
        // Fixed-size integer and boolean types take the default facets of their mapped EDM type,
        // so any precision or length on the column is ignored.
        case "smallint":
        case "int":
        case "integer":
        case "serial":
        case "int8":
        case "serial8":
        case "boolean": // DB2 9.7 LUW has boolean scalar type
          {
            EdmType = TypeUsage.CreateDefaultTypeUsage(EdmMappedPrimitiveType);
            break;
          }
        case "bigint":
          // Without bigint support the switch throws instead of mapping, so a model with a bigint
          // column fails for such servers.
          if (StoreSupportsBigint()) //New Integer Type supported from V9
          {
            EdmType = TypeUsage.CreateDefaultTypeUsage(EdmMappedPrimitiveType);
            break;
          }
          else
          {
            throw new NotSupportedException(String.Format("The underlying store does not support the type '{0}'.", storeTypeName));
          }
        case "real":
        case "smallfloat":
        case "float":
        case "double":
        case "double precision":
          {
            EdmType = TypeUsage.CreateDefaultTypeUsage(EdmMappedPrimitiveType);
            break;
          }
        case "decimal":
        case "dec":
        case "numeric":
        case "money":
          {
            byte precision; // refers to total number of digits
            byte scale = 0; // refers to scale
            // When precision is missing, the || short-circuits, TryGetScale is never called and
            // the scale counts as absent. A decimal(10,2) column yields a decimal usage with 10
            // and 2; a bare decimal gets the default decimal facets.
            bool precisionAbsent = !TypeHelpers.TryGetPrecision(storeType, out precision);
            bool scaleAbsent = precisionAbsent || !TypeHelpers.TryGetScale(storeType, out scale);
            if (!scaleAbsent)
            {
              EdmType = TypeUsage.CreateDecimalTypeUsage(EdmMappedPrimitiveType, precision, scale);
            }
            else // Only type name is given, or no scale.
            {
              EdmType = TypeUsage.CreateDecimalTypeUsage(EdmMappedPrimitiveType);
            }
            break;
          }
        // Mapped exactly like decimal, but only when decfloat is supported; otherwise
        // NotSupportedException.
        case "decfloat":
          if (StoreSupportsDecfloat())
          {
            byte precision; // refers to total number of digits
            byte scale = 0; // refers to scale
            bool precisionAbsent = !TypeHelpers.TryGetPrecision(storeType, out precision);
            bool scaleAbsent = precisionAbsent || !TypeHelpers.TryGetScale(storeType, out scale);
            if (!scaleAbsent)
            {
              EdmType = TypeUsage.CreateDecimalTypeUsage(EdmMappedPrimitiveType, precision, scale);
            }
            else // Only type name is given, or no scale.
            {
              EdmType = TypeUsage.CreateDecimalTypeUsage(EdmMappedPrimitiveType);
            }
            break;
          }
          else
          {
            throw new NotSupportedException(String.Format("The underlying store does not support the type '{0}'.", storeTypeName));
          }
        case "datetime":
          {
            // A null precision leaves the DateTime precision facet unset.
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, null);
            break;
          }
        case "timestamp":
        case "timestmp":
          {
            // Timestamp columns always get precision 6, whatever facets the store type itself
            // carries.
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)6);
            break;
          }
        case "date":
          {
            // IDS dates get their own precision byte, distinct from the 0 used for the other
            // server kinds.
            if (m_bIDS)
            {
              EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)80);
            }
            else
            {
              EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)0);
            }
            break;
          }
        case "time":
          {
            // Maps to the EDM Time type with no precision.
            EdmType = TypeUsage.CreateTimeTypeUsage(EdmMappedPrimitiveType, null);
            break;
          }
        case "timestz":
        case "timestamp with time zone":
          if (StoreSupportsTimestampWithTimezone())
          {
            // Maps to DateTimeOffset with no precision, and only when the server supports zoned
            // timestamps.
            EdmType = TypeUsage.CreateDateTimeOffsetTypeUsage(EdmMappedPrimitiveType, null);
            break;
          }
          else
          {
            throw new NotSupportedException(String.Format("The underlying store does not support the type '{0}'.", storeTypeName));
          }
        case "char for bit data":
        case "character for bit data":
          {
            // Binary cases only record settings here. A missing or unbounded MaxLength facet makes
            // isMaxLength true, so the second switch builds an unbounded binary; a length of 16
            // gives fixed binary of length 16.
            primitiveTypeKind = PrimitiveTypeKind.Binary;
            isFixedLength = true;
            isMaxLength = !TypeHelpers.TryGetMaxLength(storeType, out len);
            break;
          }
        case "binary":
          {
            if (StoreSupportsBinary())
            {
              primitiveTypeKind = PrimitiveTypeKind.Binary;
              isFixedLength = true;
              isMaxLength = !TypeHelpers.TryGetMaxLength(storeType, out len);
              break;
            }
            else
            {
              throw new NotSupportedException(String.Format("The underlying store does not support the type '{0}'.", storeTypeName));
            }
          }
        case "varchar for bit data":
        case "character varying for bit data":
        case "blob":
        case "binary large object":
          {
            primitiveTypeKind = PrimitiveTypeKind.Binary;
            isMaxLength = !TypeHelpers.TryGetMaxLength(storeType, out len);
            isFixedLength = false;
            break;
          }
        case "varbinary":
        case "varbin":
        case "binary varying":
          {
            if (StoreSupportsBinary())
            {
              primitiveTypeKind = PrimitiveTypeKind.Binary;
              isMaxLength = !TypeHelpers.TryGetMaxLength(storeType, out len);
              isFixedLength = false;
              break;
            }
            else
            {
              throw new NotSupportedException(String.Format("The underlying store does not support the type '{0}'.", storeTypeName));
            }
          }
        // These names always map to unbounded variable binary and ignore any length facet.
        case "long varchar for bit data":
        case "byte":
        case "bit":
        case "varbit":
          {
            primitiveTypeKind = PrimitiveTypeKind.Binary;
            isMaxLength = true;
            isFixedLength = false;
            break;
          }
        // Fixed-length character types map to non-Unicode fixed strings; nchar below differs only
        // in being Unicode.
        case "char":
        case "character":
        case "graphic":
          {
            primitiveTypeKind = PrimitiveTypeKind.String;
            isMaxLength = !TypeHelpers.TryGetMaxLength(storeType, out len);
            isUnicode = false;
            isFixedLength = true;
            break;
          }
        case "nchar":
          {
            primitiveTypeKind = PrimitiveTypeKind.String;
            isMaxLength = !TypeHelpers.TryGetMaxLength(storeType, out len);
            isUnicode = true;
            isFixedLength = true;
            break;
          }
        // All these variable character and large-object names become non-Unicode variable strings.
        // The length comes from the MaxLength facet when it is bounded, so a varchar(100) column
        // yields a string with max length 100.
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
        case "DB2DynArray": // just type name mapping (CLPPlus)
          {
            primitiveTypeKind = PrimitiveTypeKind.String;
            isMaxLength = !TypeHelpers.TryGetMaxLength(storeType, out len);
            isUnicode = false;
            isFixedLength = false;
            break;
          }
        case "interval":
          //just type name mapping (this would be treated as STRING)
          {
            // Interval values are exposed as Unicode variable strings, with the length facet used
            // when bounded.
            primitiveTypeKind = PrimitiveTypeKind.String;
            isMaxLength = !TypeHelpers.TryGetMaxLength(storeType, out len);
            isUnicode = true;
            isFixedLength = false;
            break;
          }
        case "datalink":
          {
            if (StoreSupportsDatalink())
            {
              primitiveTypeKind = PrimitiveTypeKind.String;
              isMaxLength = !TypeHelpers.TryGetMaxLength(storeType, out len);
              isUnicode = false;
              isFixedLength = false;
              break;
            }
            else
            {
              throw new NotSupportedException(String.Format("The underlying store does not support the type '{0}'.", storeTypeName));
            }
          }
        // Unlike varchar, these names map to Unicode strings.
        case "nvarchar":
        case "nvarchar2":
        case "text":
          {
            primitiveTypeKind = PrimitiveTypeKind.String;
            isMaxLength = !TypeHelpers.TryGetMaxLength(storeType, out len);
            isUnicode = true;
            isFixedLength = false;
            break;
          }
        // Long character types ignore any length facet and become unbounded non-Unicode strings.
        case "long varchar":
        case "long vargraphic":
        case "longvar":
        case "longvarg":
          {
            primitiveTypeKind = PrimitiveTypeKind.String;
            isMaxLength = true;
            isUnicode = false;
            isFixedLength = false;
            break;
          }
        case "nvarchar(max)":
          {
            primitiveTypeKind = PrimitiveTypeKind.String;
            isMaxLength = true;
            isUnicode = true;
            isFixedLength = false;
            break;
          }
        // just type name mapping (This would also be treated as STRING)
        case "xml":
          if (StoreSupportsXml())
          { // This is just for converting len = -1, to MAX style len in EDM.
            primitiveTypeKind = PrimitiveTypeKind.String;
            isMaxLength = true;
            isUnicode = true;
            isFixedLength = false;
            break;
          }
          else
          {
            throw new NotSupportedException(String.Format("The underlying store does not support the type '{0}'.", storeTypeName));
          }
        case "rowid":
          // Rowid maps directly to fixed-length binary of length 40, bypassing the second switch.
          EdmType = TypeUsage.CreateBinaryTypeUsage(EdmMappedPrimitiveType, true, 40);
          break;
        // Each datetime qualifier below gets its own precision byte. Qualifiers that start at
        // hour, minute or second and end without a fraction become EDM Time; those with a
        // fraction, or that start at day or above, become DateTime.
        case "datetime second to second":
          {
            EdmType = TypeUsage.CreateTimeTypeUsage(EdmMappedPrimitiveType, (byte)1); // DATETIME SECOND TO SECOND
            break;
          }
        case "datetime second to fraction":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)2); // DATETIME SECOND TO FRACTION
            break;
          }
        case "datetime second to fraction(1)":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)4); // DATETIME SECOND TO FRACTION(1)
            break;
          }
        case "datetime second to fraction(2)":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)5); // DATETIME SECOND TO FRACTION(2)
            break;
          }
        case "datetime second to fraction(3)":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)6); // DATETIME SECOND TO FRACTION(3)
            break;
          }
        case "datetime second to fraction(4)":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)7); // DATETIME SECOND TO FRACTION(4)
            break;
          }
        case "datetime second to fraction(5)":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)8); // DATETIME SECOND TO FRACTION(5)
            break;
          }
        // Minute-start qualifiers follow the same scheme: without a fraction they map to Time, and
        // with one they map to DateTime.
        case "datetime minute to second":
          {
            EdmType = TypeUsage.CreateTimeTypeUsage(EdmMappedPrimitiveType, (byte)9); // DATETIME MINUTE TO SECOND
            break;
          }
        case "datetime minute to minute":
          {
            EdmType = TypeUsage.CreateTimeTypeUsage(EdmMappedPrimitiveType, (byte)10); // DATETIME MINUTE TO MINUTE
            break;
          }
        case "datetime minute to fraction":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)11); // DATETIME MINUTE TO FRACTION
            break;
          }
        case "datetime minute to fraction(1)":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)12); // DATETIME MINUTE TO FRACTION(1)
            break;
          }
        case "datetime minute to fraction(2)":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)13); // DATETIME MINUTE TO FRACTION(2)
            break;
          }
        case "datetime minute to fraction(3)":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)14); // DATETIME MINUTE TO FRACTION(3)
            break;
          }
        case "datetime minute to fraction(4)":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)15); // DATETIME MINUTE TO FRACTION(4)
            break;
          }
        case "datetime minute to fraction(5)":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)16); // DATETIME MINUTE TO FRACTION(5)
            break;
          }
        // Hour-start qualifiers ending at second, minute or hour map to Time; the fraction forms
        // map to DateTime.
        case "datetime hour to second":
          {
            EdmType = TypeUsage.CreateTimeTypeUsage(EdmMappedPrimitiveType, (byte)17); // DATETIME HOUR TO SECOND
            break;
          }
        case "datetime hour to minute":
          {
            EdmType = TypeUsage.CreateTimeTypeUsage(EdmMappedPrimitiveType, (byte)18); // DATETIME HOUR TO MINUTE
            break;
          }
        case "datetime hour to hour":
          {
            EdmType = TypeUsage.CreateTimeTypeUsage(EdmMappedPrimitiveType, (byte)19); // DATETIME HOUR TO HOUR
            break;
          }
        case "datetime hour to fraction":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)20); // DATETIME HOUR TO FRACTION
            break;
          }
        case "datetime hour to fraction(1)":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)21); // DATETIME HOUR TO FRACTION(1)
            break;
          }
        case "datetime hour to fraction(2)":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)22); // DATETIME HOUR TO FRACTION(2)
            break;
          }
        case "datetime hour to fraction(3)":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)23); // DATETIME HOUR TO FRACTION(3)
            break;
          }
        case "datetime hour to fraction(4)":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)24); // DATETIME HOUR TO FRACTION(4)
            break;
          }
        case "datetime hour to fraction(5)":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)25); // DATETIME HOUR TO FRACTION(5)
            break;
          }
        // From day upward every qualifier maps to DateTime, whatever its end field.
        case "datetime day to second":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)26); // DATETIME DAY TO SECOND
            break;
          }
        case "datetime day to minute":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)27); // DATETIME DAY TO MINUTE
            break;
          }
        case "datetime day to hour":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)28); // DATETIME DAY_TO_HOUR
            break;
          }
        case "datetime day to day":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)29); // DATETIME DAY TO DAY
            break;
          }
        case "datetime day to fraction":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)30); // DATETIME DAY_TO_FRACTION
            break;
          }
        case "datetime day to fraction(1)":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)31); // DATETIME DAY TO FRACTION(1)
            break;
          }
        case "datetime day to fraction(2)":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)32); // DATETIME DAY TO FRACTION(2)
            break;
          }
        case "datetime day to fraction(3)":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)33); // DATETIME DAY TO FRACTION(3)
            break;
          }
        case "datetime day to fraction(4)":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)34); // DATETIME DAY TO FRACTION(4)
            break;
          }
        case "datetime day to fraction(5)":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)35); // DATETIME DAY TO FRACTION(5)
            break;
          }
        case "datetime month to second":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)36); // DATETIME MONTH TO SECOND
            break;
          }
        case "datetime month to minute":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)37); // DATETIME MONTH TO MINUTE
            break;
          }
        case "datetime month to hour":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)38); // DATETIME MONTH TO HOUR
            break;
          }
        case "datetime month to day":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)39); // DATETIME MONTH TO DAY
            break;
          }
        case "datetime month to month":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)40); // DATETIME MONTH TO MONTH
            break;
          }
        case "datetime month to fraction":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)41); // DATETIME MONTH TO FRACTION
            break;
          }
        case "datetime month to fraction(1)":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)42); // DATETIME MONTH TO FRACTION(1)
            break;
          }
        case "datetime month to fraction(2)":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)43); // DATETIME MONTH TO FRACTION(2)
            break;
          }
        case "datetime month to fraction(3)":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)44); // DATETIME MONTH TO FRACTION(3)
            break;
          }
        case "datetime month to fraction(4)":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)45); // DATETIME MONTH TO FRACTION(4)
            break;
          }
        case "datetime month to fraction(5)":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)46); // DATETIME MONTH TO FRACTION(5)
            break;
          }
        case "datetime year to second":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)47); // DATETIME YEAR TO SECOND
            break;
          }
        case "datetime year to minute":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)48); // DATETIME YEAR TO MINUTE
            break;
          }
        case "datetime year to hour":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)49); // DATETIME YEAR TO HOUR
            break;
          }
        case "datetime year to day":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)50); // DATETIME YEAR TO DAY
            break;
          }
        case "datetime year to month":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)51); // DATETIME YEAR TO MONTH
            break;
          }
        case "datetime year to year":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)52); // DATETIME YEAR TO YEAR
            break;
          }
        case "datetime year to fraction":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)53); // DATETIME YEAR TO FRACTION
            break;
          }
        case "datetime year to fraction(1)":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)54); // DATETIME YEAR TO FRACTION(1)
            break;
          }
        case "datetime year to fraction(2)":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)55); // DATETIME YEAR TO FRACTION(2)
            break;
          }
        case "datetime year to fraction(3)":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)56); // DATETIME YEAR TO FRACTION(3)
            break;
          }
        case "datetime year to fraction(4)":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)57); // DATETIME YEAR TO FRACTION(4)
            break;
          }
        case "datetime year to fraction(5)":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)58); // DATETIME YEAR TO FRACTION(5)
            break;
          }
        // Fraction-only qualifiers also map to DateTime, each with its own precision byte.
        case "datetime fraction to fraction":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)59); // DATETIME FRACTION TO FRACTION
            break;
          }
        case "datetime fraction to fraction(1)":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)60); // DATETIME FRACTION TO FRACTION(1)
            break;
          }
        case "datetime fraction to fraction(2)":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)61); // DATETIME FRACTION TO FRACTION(2)
            break;
          }
        case "datetime fraction to fraction(3)":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)62); // DATETIME FRACTION TO FRACTION(3)
            break;
          }
        case "datetime fraction to fraction(4)":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)63); // DATETIME FRACTION TO FRACTION(4)
            break;
          }
        case "datetime fraction to fraction(5)":
          {
            EdmType = TypeUsage.CreateDateTimeTypeUsage(EdmMappedPrimitiveType, (byte)64); // DATETIME FRACTION TO FRACTION(5)
            break;
          }
        default:
          {
            // Names that pass the dictionary check but have no case here still fail. A new store
            // type therefore needs both a dictionary entry and a case in this switch.
            throw new NotSupportedException(String.Format("The underlying provider does not support the type '{0}'.", storeTypeName));
          }
      } // switch

      // Null here means a string or binary case ran, and the settings recorded above decide which
      // factory overload builds the usage.
      if (EdmType == null)
      {
        switch (primitiveTypeKind)
        {
          case PrimitiveTypeKind.String:
            if (!isMaxLength)
            {
              // A bounded length is passed through as the max length, so char(10) gives a fixed
              // non-Unicode string of length 10. Without a bound, the overload without a length
              // yields an unbounded string.
              EdmType = TypeUsage.CreateStringTypeUsage(EdmMappedPrimitiveType, isUnicode, isFixedLength, len);
            }
            else
            {
              EdmType = TypeUsage.CreateStringTypeUsage(EdmMappedPrimitiveType, isUnicode, isFixedLength);
            }
            break;
          case PrimitiveTypeKind.Binary:
            if (!isMaxLength)
            {
              // Same rule for binary: varchar(200) for bit data gives variable binary with max
              // length 200, while blob without a length gives unbounded binary.
              EdmType = TypeUsage.CreateBinaryTypeUsage(EdmMappedPrimitiveType, isFixedLength, len);
            }
            else
            {
              EdmType = TypeUsage.CreateBinaryTypeUsage(EdmMappedPrimitiveType, isFixedLength);
            }
            break;
          default:
            // Reached only if a case left EdmType null with a kind other than String or Binary;
            // every case above sets one of those two before breaking.
            throw new NotSupportedException(String.Format("The underlying provider does not support the type '{0}'.", storeTypeName));
        }
      }
      pdApiExit1(16, 0, PD_TYPE_STRING, 0, EdmType); // DB2TraceNEW
      return EdmType;
    } // GetEdmType

    /// <summary>
    /// Maps an EDM primitive type to the store type for the current server. It uses the facets for
    /// length, Unicode, fixed length, precision and scale, together with the per-server limits set
    /// in the constructor. EDM kinds that are not listed, or that the server does not support,
    /// throw NotSupportedException.
    /// </summary>
    public override TypeUsage GetStoreType(TypeUsage edmType)
    {
      pdApiEntry1(17, PD_TYPE_STRING, 0, edmType); // DB2TraceNEW
      if (edmType == null)
      {
        throw new System.ArgumentNullException("edmType");
      }
      var primitiveType = edmType.EdmType as PrimitiveType;
      // Only primitive EDM types can be mapped; any other EDM type is rejected here with
      // ArgumentException.
      if (primitiveType == null)
      {
        throw new System.ArgumentException(String.Format("The underlying provider does not support the type '{0}'.", edmType));
      }

      ReadOnlyMetadataCollection<Facet> facets = edmType.Facets;
      TypeUsage store_TypeUsage;

      // Compute target type
      switch (primitiveType.PrimitiveTypeKind)
      {
        case PrimitiveTypeKind.Boolean:
          {
            // Servers without a boolean type store EDM Boolean as smallint.
            store_TypeUsage = TypeUsage.CreateDefaultTypeUsage(
              StoreTypeNameToStorePrimitiveType[StoreSupportsBoolean() ? "boolean" : "smallint"]);
            break;
          }
        case PrimitiveTypeKind.Int16:
          {
            store_TypeUsage = TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType["smallint"]);
            break;
          }
        case PrimitiveTypeKind.Int32:
          {
            store_TypeUsage = TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType["int"]);
            break;
          }
        case PrimitiveTypeKind.Int64:
          if (StoreSupportsBigint())
          {
            // IDS uses int8 for 64-bit integers and the other servers use bigint; servers without
            // bigint support throw.
            store_TypeUsage = TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType[m_bIDS ? "int8" : "bigint"]);
            break;
          }
          else
          {
            throw new NotSupportedException(
              String.Format("There is no store type corresponding to the EDM type '{0}' of primitive type '{1}'.",
                            edmType, primitiveType.PrimitiveTypeKind));
          }
        case PrimitiveTypeKind.Single:
          {
            store_TypeUsage = TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType["real"]);
            break;
          }
        case PrimitiveTypeKind.Double:
          {
            store_TypeUsage = TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType["float"]);
            break;
          }
        case PrimitiveTypeKind.Decimal:
          {
            byte precision;
            byte scale;
            // Missing facets default to precision 16 and scale 2 on IDS, and to 5 and 0 elsewhere.
            if (!TypeHelpers.TryGetPrecision(edmType, out precision))
            {
              precision = (byte)(m_bIDS ? 16 : 5);
            }
            if (!TypeHelpers.TryGetScale(edmType, out scale))
            {
              scale = (byte)(m_bIDS ? 2 : 0);
            }
            // Precision 34 selects decfloat only when decfloat is supported and the server is not
            // OS390. For example, decimal(34,0) on an LUW 9.7 server with no bitmask becomes
            // decfloat, while decimal(31,2) stays decimal.
            var storeTypeName = (precision == 34 && StoreSupportsDecfloat() && !m_bOS390) ? "decfloat" : "decimal";
            store_TypeUsage = TypeUsage.CreateDecimalTypeUsage(StoreTypeNameToStorePrimitiveType[storeTypeName], precision, scale);
            break;
          }
        case PrimitiveTypeKind.DateTime:
          {
            Facet preserveSecondsFacet;
            bool preserveSeconds;
            // PreserveSeconds is looked up case-insensitively. When it is absent or null it counts
            // as true, so a plain DateTime maps to timestamp (datetime on IDS); only an explicit
            // false maps to date.
            if (edmType.Facets.TryGetValue("PreserveSeconds", true, out preserveSecondsFacet) && null != preserveSecondsFacet.Value)
            {
              preserveSeconds = (bool)preserveSecondsFacet.Value;
            }
            else
            {
              preserveSeconds = true;
            }

            store_TypeUsage = TypeUsage.CreateDefaultTypeUsage(
              StoreTypeNameToStorePrimitiveType[preserveSeconds
                ? (m_bIDS ? "datetime" : "timestamp")
                : "date"
              ]);
            break;
          }
        case PrimitiveTypeKind.Time:
          {
            // EDM Time maps to IDS datetime, and to time on every other server.
            store_TypeUsage = TypeUsage.CreateDefaultTypeUsage(
              StoreTypeNameToStorePrimitiveType[m_bIDS ? "datetime" : "time"]);
            break;
          }
        case PrimitiveTypeKind.DateTimeOffset:
          if (StoreSupportsTimestampWithTimezone())
          {
            store_TypeUsage = TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType["timestamp with time zone"]);
            break;
          }
          else
          {
            throw new NotSupportedException(
              String.Format("There is no store type corresponding to the EDM type '{0}' of primitive type '{1}'.",
                            edmType, primitiveType.PrimitiveTypeKind));
          }
        case PrimitiveTypeKind.Binary:
          {
            // A null FixedLength value counts as variable length, and a null or unbounded
            // MaxLength counts as having no bound.
            Facet fixedLengthFacet = facets["FixedLength"];
            bool isFixedLength = fixedLengthFacet.Value != null && (bool)fixedLengthFacet.Value;
            Facet maxLengthFacet = facets["MaxLength"];
            bool isMaxLength = maxLengthFacet.IsUnbounded || maxLengthFacet.Value == null;
            // Int32.MinValue marks "no length". The unbounded branches build their usage without
            // passing it.
            int maxLength = !isMaxLength ? (int)maxLengthFacet.Value : System.Int32.MinValue;
            // Fixed binary maps to binary where supported and to char for bit data otherwise,
            // keeping the length when one is given.
            if (isFixedLength)
            {
              // character for bit data is fixed; Map all fixed length binary to this.
              store_TypeUsage = isMaxLength
                ? TypeUsage.CreateBinaryTypeUsage(
                  StoreTypeNameToStorePrimitiveType[StoreSupportsBinary() ? "binary" : "char for bit data"], true)
                : TypeUsage.CreateBinaryTypeUsage(
                  StoreTypeNameToStorePrimitiveType[StoreSupportsBinary() ? "binary" : "char for bit data"], true, maxLength);

            }
            else
            {
              // Unbounded variable binary maps to byte on IDS and to long varchar for bit data
              // elsewhere.
              if (isMaxLength)
              {
                // long varchar is default;
                store_TypeUsage = TypeUsage.CreateBinaryTypeUsage(
                  StoreTypeNameToStorePrimitiveType[m_bIDS ? "byte" : "long varchar for bit data"], false);
              }
              else
              {
                if (m_bIDS)
                { // Blob is equivalent to (long) varchar for bit data in IDS Prireria
                  store_TypeUsage = TypeUsage.CreateBinaryTypeUsage(
                    StoreTypeNameToStorePrimitiveType["blob"], false);
                }
                else
                {
                  // Under the default limit of 32672, a 1000-byte column becomes varbinary (or
                  // varchar for bit data without binary support), while 40000 bytes becomes a blob
                  // with no length.
                  if (maxLength <= varBinaryMaxSize)
                  {
                    store_TypeUsage = TypeUsage.CreateBinaryTypeUsage(
                      StoreTypeNameToStorePrimitiveType[StoreSupportsBinary() ? "varbinary" : "varchar for bit data"], false, maxLength);
                  }
                  else
                  {
                    store_TypeUsage = TypeUsage.CreateBinaryTypeUsage(
                      StoreTypeNameToStorePrimitiveType["blob"], false);
                  }
                }
              }
            }
            break;
          }
        case PrimitiveTypeKind.String:
          {
            // A missing Unicode value counts as Unicode, so strings default to the Unicode
            // branches.
            bool isUnicode = (facets["Unicode"].Value == null || (bool)facets["Unicode"].Value);
            Facet fixedLengthFacet = facets["FixedLength"];
            bool isFixedLength = fixedLengthFacet.Value != null && (bool)fixedLengthFacet.Value;
            Facet maxLengthFacet = facets["MaxLength"];
            bool isMaxLength = maxLengthFacet.IsUnbounded || maxLengthFacet.Value == null;
            int maxLength = !isMaxLength ? (int)maxLengthFacet.Value : System.Int32.MinValue;
            if (isUnicode)
            {
              if (isFixedLength)
              {
                // Fixed Unicode strings map to nchar on IDS and to char elsewhere, carrying the
                // facet length when bounded.
                store_TypeUsage = isMaxLength
                  ? TypeUsage.CreateStringTypeUsage(
                    StoreTypeNameToStorePrimitiveType[m_bIDS ? "nchar" : "char"], isUnicode, isFixedLength)
                  : TypeUsage.CreateStringTypeUsage(
                    StoreTypeNameToStorePrimitiveType[m_bIDS ? "nchar" : "char"], isUnicode, isFixedLength, maxLength);
              }
              else
              {
                if (isMaxLength)
                {
                  // Unbounded Unicode strings have no IDS mapping and throw; on the other servers
                  // they become long varchar.
                  if (m_bIDS)
                  {
                    throw new NotSupportedException(
                      String.Format("There is no store type corresponding to the EDM type '{0}' of primitive type '{1}'.",
                                    edmType, primitiveType.PrimitiveTypeKind));
                  }
                  store_TypeUsage = TypeUsage.CreateStringTypeUsage(
                    StoreTypeNameToStorePrimitiveType["long varchar"],
                    isUnicode,
                    isFixedLength);
                }
                else
                {
                  // Bounded Unicode strings on IDS always use nvarchar, whatever the length.
                  if (m_bIDS)
                  {
                    store_TypeUsage = TypeUsage.CreateStringTypeUsage(
                      StoreTypeNameToStorePrimitiveType["nvarchar"],
                      isUnicode,
                      isFixedLength,
                      maxLength);
                  }
                  else
                  {
                    // On the other servers the varchar limit decides. On LUW a length of 32672
                    // stays varchar, while 32673 becomes clob without a length.
                    if (maxLength <= varcharMaxSize)
                    {
                      store_TypeUsage = TypeUsage.CreateStringTypeUsage(
                        StoreTypeNameToStorePrimitiveType["varchar"],
                        isUnicode,
                        isFixedLength,
                        maxLength);
                    }
                    else
                    {
                      store_TypeUsage = TypeUsage.CreateStringTypeUsage(
                        StoreTypeNameToStorePrimitiveType["clob"],
                        isUnicode,
                        isFixedLength);
                    }
                  }
                }
              }
            }
            else
            {
              if (isFixedLength)
              {
                // Non-Unicode fixed strings map to char on every server.
                store_TypeUsage = isMaxLength
                  ? TypeUsage.CreateStringTypeUsage(
                    StoreTypeNameToStorePrimitiveType["char"], isUnicode, isFixedLength)
                  : TypeUsage.CreateStringTypeUsage(
                    StoreTypeNameToStorePrimitiveType["char"], isUnicode, isFixedLength, maxLength);
              }
              else
              {
                if (isMaxLength)
                {
                  // Unbounded non-Unicode strings use text on IDS and long varchar elsewhere.
                  store_TypeUsage = TypeUsage.CreateStringTypeUsage(
                    StoreTypeNameToStorePrimitiveType[m_bIDS ? "text" : "long varchar"],
                    isUnicode,
                    isFixedLength);
                }
                else
                {
                  // Bounded non-Unicode strings fall into three tiers: varchar up to
                  // varcharMaxSize, then (on IDS only) lvarchar up to 32739, then clob. On IDS a
                  // length of 300 gives lvarchar(300) and 40000 gives clob.
                  if (maxLength <= varcharMaxSize)
                  {
                    store_TypeUsage = TypeUsage.CreateStringTypeUsage(
                      StoreTypeNameToStorePrimitiveType["varchar"],
                      isUnicode,
                      isFixedLength,
                      maxLength);
                  }
                  else if (m_bIDS && maxLength <= longVarcharMaxSize)
                  {
                    store_TypeUsage = TypeUsage.CreateStringTypeUsage(
                      StoreTypeNameToStorePrimitiveType["lvarchar"],
                      isUnicode,
                      isFixedLength,
                      maxLength);
                  }
                  else
                  { // Else style clob
                    store_TypeUsage = TypeUsage.CreateStringTypeUsage(
                      StoreTypeNameToStorePrimitiveType["clob"],
                      isUnicode,
                      isFixedLength);
                  }
                }
              }
            }
            break;
          }

        // Kinds without a case, such as Byte, SByte or Guid, reach this branch and have no store
        // type.
        default:
          {
            throw new NotSupportedException(
              String.Format("There is no store type corresponding to the EDM type '{0}' of primitive type '{1}'.",
                            edmType, primitiveType.PrimitiveTypeKind));
          }
      }
      pdApiExit1(16, 0, PD_TYPE_STRING, 0, store_TypeUsage); // DB2TraceNEW
      return store_TypeUsage;
    }

    /// <summary>
    /// Returns the single mapping resource for every server kind through the static loader, so the
    /// text gets no marker substitution.
    /// </summary>
    XmlReader GetStoreSchemaMapping()
    {
      pdFncEntry(18); // DB2TraceNEW
      pdFncExit(18); // DB2TraceNEW
      return GetXmlResource("IBM.Data.DB2.Entity.DB2StoreSchemaMappingForAll.msl");
    }

    /// <summary>
    /// Chooses the schema-definition resource from the server flag and version, and loads it
    /// through the substituting GetXmlResource overload. The matching DbServerType is passed along
    /// so the processors emit that server's catalog column names.
    /// </summary>
    XmlReader GetStoreSchemaDescription()
    {
      pdFncEntry(19); // DB2TraceNEW
      pdFncData4(19, 10, PD_TYPE_BOOL, 0, m_bIDS, PD_TYPE_BOOL, 0, m_bAS400, PD_TYPE_BOOL, 0, m_bOS390, PD_TYPE_BOOL, 0, m_bLUW);

      XmlReader dbstr; // db specific ssdl reader

      // The IDS flag is checked first and the others follow the constructor's prefix order.
      // Exactly one flag is set, so exactly one branch applies.
      if (m_bIDS)
      {
        dbstr = GetXmlResource("IBM.Data.DB2.Entity.DB2StoreSchemaDefinitionForIDS.ssdl", DbServerType.IDS);
      }
      else if (m_bAS400)
      {
        // choose AS400 version specific file
        if (m_majorVersion < 6)
        { // using V5 specific ssdl file.
          dbstr = GetXmlResource("IBM.Data.DB2.Entity.DB2StoreSchemaDefinitionForAS400_V5.ssdl", DbServerType.AS400);
        }
        else
        {
          dbstr = GetXmlResource("IBM.Data.DB2.Entity.DB2StoreSchemaDefinitionForAS400.ssdl", DbServerType.AS400);
        }
      }
      else if (m_bOS390)
      {
        if (m_majorVersion < 9)
        { // using V8 specific ssdl file
          dbstr = GetXmlResource("IBM.Data.DB2.Entity.DB2StoreSchemaDefinitionForOS390_V8.ssdl", DbServerType.OS390);
        }
        else
        {
          dbstr = GetXmlResource("IBM.Data.DB2.Entity.DB2StoreSchemaDefinitionForOS390.ssdl", DbServerType.OS390);
        }
      }
      else
      {
        // LUW 10.5 and later, or any major above 10, gets the V105 resource; 10.1 or 9.7, for
        // example, gets the general LUW one.
        if ((m_majorVersion == 10 && m_minorVersion >= 5)
              || m_majorVersion > 10)
        { // using V10,5 specific ssdl file.
          dbstr = GetXmlResource("IBM.Data.DB2.Entity.DB2StoreSchemaDefinitionForLUW_V105.ssdl", DbServerType.LUW);
        }
        else
        {
          dbstr = GetXmlResource("IBM.Data.DB2.Entity.DB2StoreSchemaDefinitionForLUW.ssdl", DbServerType.LUW);
        }
      }
      pdFncExit(19); // DB2TraceNEW
      return dbstr;
    } // GetStoreSchemaDescription

    /// <summary>
    /// Builds the schema-definition text for this connection. Each resource line is read, and a
    /// line containing the marker has its key dispatched to a processor that returns the line's
    /// replacement; the joined result is then parsed as XML. Filter settings and the
    /// server-specific table-type list are fetched once, before the loop, and shared by all
    /// processors.
    /// </summary>
    internal XmlReader GetXmlResource(string resourceName, DbServerType dbs)
    {
      pdFncEntry2(20, PD_TYPE_STRING, 0, resourceName, PD_TYPE_STRING, 0, dbs); // DB2TraceNEW

      var executingAssembly = Assembly.GetExecutingAssembly();
      // A resource name that is not embedded yields a null stream here, which makes the
      // StreamReader constructor throw.
      Stream resourceStream = executingAssembly.GetManifestResourceStream(resourceName);
      using (StreamReader sr = new StreamReader(resourceStream))
      {
        StringBuilder ssdlwithactualinfo = new StringBuilder();
        InternalStruct6 filterStruct = GetFilterInfo();
        string SchemaFilter = filterStruct.SchemaFilter;
        string DbNameFilter = filterStruct.DbNameFilter;
        // For IDS, GetTableType returns an empty string, so on IDS the table-type processors only
        // strip their markers.
        string TableTypesFilter = GetTableType(filterStruct.TableTypesFilter, dbs);

        // Lines are appended without their line breaks, so adjacent lines join directly. The
        // leading and trailing spaces in the processor outputs keep the joined words separated.
        while (sr.Peek() >= 0)
        {
          string s = sr.ReadLine();
          // Only the first marker on a line is examined, and whatever the processor returns stands
          // for the whole line, not just the marker. A line with fewer than six characters after
          // the marker makes Substring throw.
          int index = s.IndexOf(SqlTokenReplaceKey);
          if (index >= 0)
          {
            string Key = s.Substring(index + SqlTokenReplaceKey.Length, 6);
            if (Key == "SF_TBL")
            { // ProcessSchemaFilterTag
              s = ProcessSchemaFilterTag_Table(dbs, SchemaFilter, filterStruct.ExcludeSystemSchemas, s);
            }
            else if (Key == "SF_VIE")
            {
              s = ProcessSchemaFilterTag_View(dbs, SchemaFilter, filterStruct.ExcludeSystemSchemas, s);
            }
            else if (Key == "SF_PRO")
            {
              s = ProcessSchemaFilterTag_Procedure(dbs, SchemaFilter, filterStruct.ExcludeSystemSchemas, s);
            }
            else if (Key == "SF_FUN")
            {
              s = ProcessSchemaFilterTag_Function(dbs, SchemaFilter, filterStruct.ExcludeSystemSchemas, s);
            }
            else if (Key == "SF_TCL")
            {
              s = ProcessSchemaFilterTag_TableColumns(dbs, SchemaFilter, filterStruct.ExcludeSystemSchemas, s);
            }
            else if (Key == "SF_VCL")
            {
              s = ProcessSchemaFilterTag_ViewColumns(dbs, SchemaFilter, filterStruct.ExcludeSystemSchemas, s);
            }
            else if (Key == "SF_F_P")
            {
              s = ProcessSchemaFilterTag_FunctionParameters(dbs, SchemaFilter, filterStruct.ExcludeSystemSchemas, s);
            }
            else if (Key == "SF_P_P")
            {
              s = ProcessSchemaFilterTag_ProcedureParameters(dbs, SchemaFilter, filterStruct.ExcludeSystemSchemas, s);
            }

            // ProcessDbNameFilterTag
            if (Key == "DF_TBL")
            {
              // This second chain is separate from the schema-filter chain above, but since the
              // keys differ, at most one processor runs per line. A key matching neither chain
              // leaves the line unchanged, marker included.
              s = ProcessDbNameFilterTag_Table(dbs, DbNameFilter, s);
            }

            // ProcessTableTypeTag
            else if (Key == "TT_FLR")
            {
              // Table-type keys take the list already filtered by GetTableType for this server,
              // not the raw filter setting.
              s = ProcessTableTypeTag(dbs, TableTypesFilter, s);
            }
            else if (Key == "TT_TCL")
            {
              s = ProcessTableColumnInfo_TableTypeTag(dbs, TableTypesFilter, s);
            }

            // ProcessObjectNameFilterTag
            else if (Key == "ON_TBL")
            {
              s = ProcessObjectNameFilterTag_Table(dbs, filterStruct.TablesFilter, s);
            }
            else if (Key == "ON_TCL")
            {
              s = ProcessObjectNameFilterTag_TableColumn(dbs, SchemaFilter, filterStruct.TablesFilter, filterStruct.ExcludeSystemSchemas, s);
            }
            else if (Key == "ON_VIE")
            {
              s = ProcessObjectNameFilterTag_View(dbs, SchemaFilter,
                  filterStruct.ViewsFilter, filterStruct.ExcludeSystemSchemas, s);
            }
            else if (Key == "ON_VCL")
            {
              s = ProcessObjectNameFilterTag_ViewColumn(dbs, SchemaFilter, filterStruct.ViewsFilter,
                                  filterStruct.ExcludeSystemSchemas, s);
            }
            else if (Key == "ON_PRO")
            {
              s = ProcessObjectNameFilterTag_Procedure(dbs, filterStruct.ProceduresFilter, s);
            }
            else if (Key == "ON_P_P")
            {
              s = ProcessObjectNameFilterTag_ProcedureParameters(dbs, filterStruct.ProceduresFilter, s);
            }
            else if (Key == "ON_FUN")
            {
              s = ProcessObjectNameFilterTag_Function(dbs, filterStruct.FunctionsFilter, s);
            }
            else if (Key == "ON_F_P")
            {
              s = ProcessObjectNameFilterTag_FunctionParameters(dbs, filterStruct.FunctionsFilter, s);
            }

            // ProcessWhereClauseTag
            else if (Key == "WH_VIE")
            {
              s = ProcessWhereClauseTag_View(dbs, SchemaFilter, filterStruct.ViewsFilter,
                                            filterStruct.ExcludeSystemSchemas, s);
            }
            else if (Key == "WH_VCL")
            {
              s = ProcessWhereClauseTag_ViewColumns(dbs, SchemaFilter, filterStruct.ViewsFilter,
                                                   filterStruct.ExcludeSystemSchemas, s);
            }
            else if (Key == "WH_TCL")
            {
              s = ProcessWhereClauseTag_TableColumns(dbs, SchemaFilter, filterStruct.TablesFilter,
                                                            filterStruct.ExcludeSystemSchemas, s);
            }
            //Contraints related Parse Logic
            else if (Key == "SF_CON" || Key == "SF_CN1" || Key == "SF_CN2")
            {
              // The three constraint schema keys share one processor, which works out from the
              // line itself which marker it holds.
              s = ProcessSchemaFilterTag_SConstraints(dbs, SchemaFilter, filterStruct.ExcludeSystemSchemas, s);
            }
            else if (Key == "SF_CHC")
            {
              s = ProcessSchemaFilterTag_SCheckConstraints(dbs, SchemaFilter, filterStruct.ExcludeSystemSchemas, s);
            }
            else if (Key == "SF_C_C")
            {
              s = ProcessSchemaFilterTag_SConstraintColumns(dbs, SchemaFilter, filterStruct.ExcludeSystemSchemas, s);
            }
            else if (Key == "SF_FKC")
            {
              s = ProcessSchemaFilterTag_SForeignKeyConstraints(dbs, SchemaFilter, filterStruct.ExcludeSystemSchemas, s);
            }
            else if (Key == "SF_FKS" || Key == "SF_PKS")
            {
              // Foreign-key and primary-key lines share one processor, which tells them apart by
              // which marker the line contains.
              s = ProcessSchemaFilterTag_SForeignKeys(dbs, SchemaFilter, filterStruct.ExcludeSystemSchemas, s);
            }

            else if (Key == "ON_CON" || Key == "ON_CN1" || Key == "ON_CN2")
            {
              s = ProcessObjectNameFilterTag_SConstraints(dbs, SchemaFilter, filterStruct.TablesFilter, filterStruct.ExcludeSystemSchemas, s);
            }
            else if (Key == "ON_CHC")
            {
              s = ProcessObjectNameFilterTag_SCheckConstraints(dbs, SchemaFilter, filterStruct.TablesFilter, filterStruct.ExcludeSystemSchemas, s);
            }
            else if (Key == "ON_C_C")
            {
              s = ProcessObjectNameFilterTag_SConstraintColumns(dbs, SchemaFilter, filterStruct.TablesFilter, filterStruct.ExcludeSystemSchemas, s);
            }
            else if (Key == "ON_FKC")
            {
              s = ProcessObjectNameFilterTag_SForeignKeyConstraints(dbs, SchemaFilter, filterStruct.TablesFilter, filterStruct.ExcludeSystemSchemas, s);
            }
            else if (Key == "ON_FKS" || Key == "ON_PKS")
            {
              s = ProcessObjectNameFilterTag_SForeignKeys(dbs, filterStruct.TablesFilter, s);
            }

            else if (Key == "WH_C_C")
            {
              s = ProcessWhereClauseTag_SConstraintColumns(dbs, SchemaFilter, filterStruct.TablesFilter, filterStruct.ExcludeSystemSchemas, s);
            }
            else if (Key == "WH_FKC")
            {
              s = ProcessWhereClauseTag_SForeignKeyConstraints(dbs, SchemaFilter, filterStruct.TablesFilter, filterStruct.ExcludeSystemSchemas, s);
            }
            else if (Key == "WH_CON")
            {
              s = ProcessWhereClauseTag_SConstraints(dbs, SchemaFilter, filterStruct.TablesFilter, filterStruct.ExcludeSystemSchemas, s);
            }
            else if (Key == "WH_CHC")
            {
              s = ProcessWhereClauseTag_SCheckConstraints(dbs, SchemaFilter, filterStruct.TablesFilter, filterStruct.ExcludeSystemSchemas, s);
            }
            // else -- undefined tag
          }
          // Every line, replaced or not, is added exactly once and in resource order.
          ssdlwithactualinfo.Append(s);
        }
        sr.Close();
        // The reader works on the fully built string, so it does not depend on the resource
        // stream, which is already closed when the caller reads it.
        StringReader acti = new StringReader(ssdlwithactualinfo.ToString());
        XmlReader ac = XmlReader.Create(acti);
        pdFncExit(20); // DB2TraceNEW
        return ac;
      }
    } // GetXmlResource

    /// <summary>
    /// Shared rule for schema markers when no schema filter is given. If system schemas are kept,
    /// the whole line becomes a single space and its text is dropped; if they are excluded, only
    /// the marker is removed and the rest of the line stays in the query.
    /// </summary>
    String Process_ExcludeSystemSchemas(bool ExcludeSystemSchemas, string SqlTag, string rKey)
    {
      pdFncEntry3(21, PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag, PD_TYPE_STRING, 0, rKey);
      String rs = null; // Replacement String

      if (ExcludeSystemSchemas == false)
      {
        rs = " "; // Use Empty space in place of SQL tag to keep existing WHERE / AND statement valid
      }
      else
      {
        rs = SqlTag.Replace(rKey, "");
      }
      pdFncExit1(21, 0, PD_TYPE_STRING, 0, rs);
      return rs;
    }
    /// <summary>
    /// Returns the replacement for an SF_TBL line. SchemaName is placed verbatim inside IN ( ... ),
    /// so it must already be a comma-separated list of SQL literals; an empty name defers to
    /// Process_ExcludeSystemSchemas.
    /// </summary>
    internal string ProcessSchemaFilterTag_Table(DbServerType dbs, string SchemaName, bool ExcludeSystemSchemas, string SqlTag)
    {
      pdFncEntry4(22, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag);
      string actualSchemaFilter = "";
      //Catalog Table.COLUMN
      //LUW              SYSSTAT.TABLES      .TABSCHEMA
      //IDS              SYSMASTER:prireria .SYSCOLUMNS       .OWNER
      //AS400            QSYS2.SYSCOLUMNS    .TABLE_SCHEMA
      //OS390            SYSIBM.SYSTABLES    .CREATOR

      string SetSchemaFilter = SqlTokenReplaceKey + "SF_TBL";
      if (SchemaName.Length < 1)
      {
        actualSchemaFilter = Process_ExcludeSystemSchemas(ExcludeSystemSchemas, SqlTag, SetSchemaFilter);
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          // For IDS the clause replaces only the marker, so the line's other text survives. The
          // other servers return the clause alone, which drops the rest of the line.
          actualSchemaFilter = SqlTag.Replace(SetSchemaFilter, (" AND OWNER IN ( " + SchemaName + " ) "));
        }
        else if (dbs == DbServerType.LUW)
        {
          // With SchemaName "'APP','HR'", the LUW result is " AND TABSCHEMA IN ( 'APP','HR' ) ".
          actualSchemaFilter = (" AND TABSCHEMA IN ( " + SchemaName + " ) ");
        }
        else if (dbs == DbServerType.AS400)
        {
          actualSchemaFilter = (" AND TABLE_SCHEMA IN ( " + SchemaName + " ) ");
        }
        else if (dbs == DbServerType.OS390)
        {
          actualSchemaFilter = (" AND CREATOR IN ( " + SchemaName + " ) ");
        }
      }
      pdFncExit1(22, 0, PD_TYPE_STRING, 0, actualSchemaFilter);
      return actualSchemaFilter;
    }
    /// <summary>
    /// Returns the replacement for an SF_TCL line. For LUW, AS400 and OS390 the clause has no
    /// leading AND, and ProcessObjectNameFilterTag_TableColumn adds AND to its own clause only when
    /// a schema filter or system-schema exclusion comes before it.
    /// </summary>
    internal string ProcessSchemaFilterTag_TableColumns(DbServerType dbs, string SchemaName, bool ExcludeSystemSchemas, string SqlTag)
    {
      pdFncEntry4(23, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag);
      // Using only SF_TCL --(SchemaFilter Tag)-- for both Table & Column Scans, as they are linked for proper behaviour
      //Catalog Table.COLUMN
      //LUW              SYSSTAT.TABLES      .TABSCHEMA
      //IDS              SYSMASTER:prireria .SYSCOLUMNS       .OWNER
      //AS400            QSYS2.SYSCOLUMNS    .TABLE_SCHEMA
      //OS390            SYSIBM.SYSTABLES    .CREATOR

      string actualSchemaFilter = "";
      string SetSchemaFilter = SqlTokenReplaceKey + "SF_TCL"; // 11 max length

      if (SchemaName.Length < 1)
      {
        actualSchemaFilter = Process_ExcludeSystemSchemas(ExcludeSystemSchemas, SqlTag, SetSchemaFilter);
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          // IDS keeps the rest of the line and prefixes AND, unlike the other servers.
          actualSchemaFilter = SqlTag.Replace(SetSchemaFilter, (" AND t.OWNER IN ( " + SchemaName + " ) "));
        }
        else if (dbs == DbServerType.LUW)
        {
          actualSchemaFilter = (" c.TABSCHEMA IN ( " + SchemaName + " ) ");
        }
        else if (dbs == DbServerType.AS400)
        {
          actualSchemaFilter = (" TABLE_SCHEMA IN ( " + SchemaName + " ) ");
        }
        else if (dbs == DbServerType.OS390)
        {
          actualSchemaFilter = (" c.TBCREATOR IN ( " + SchemaName + " ) ");
        }
      }
      pdFncExit1(23, 0, PD_TYPE_STRING, 0, actualSchemaFilter);
      return actualSchemaFilter;
    }
    /// <summary>
    /// Same shape as the table-column processor, but for SF_VCL lines and the view-column query
    /// aliases; ProcessObjectNameFilterTag_ViewColumn chooses its leading AND by the same rule.
    /// </summary>
    internal string ProcessSchemaFilterTag_ViewColumns(DbServerType dbs, string SchemaName, bool ExcludeSystemSchemas, string SqlTag)
    {
      pdFncEntry4(24, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag);
      // Using only SF_VCL --(SchemaFilter Tag)-- for both View & Column Scans, as they are linked for proper behaviour

      string actualSchemaFilter = "";
      string SetSchemaFilter = SqlTokenReplaceKey + "SF_VCL"; // 11  max length characters

      if (SchemaName.Length < 1)
      {
        actualSchemaFilter = Process_ExcludeSystemSchemas(ExcludeSystemSchemas, SqlTag, SetSchemaFilter);
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          actualSchemaFilter = SqlTag.Replace(SetSchemaFilter, (" AND v.OWNER IN ( " + SchemaName + " ) "));
        }
        else if (dbs == DbServerType.LUW)
        {
          actualSchemaFilter = (" c.TABSCHEMA IN ( " + SchemaName + " ) ");
        }
        else if (dbs == DbServerType.AS400)
        {
          actualSchemaFilter = (" c.TABLE_SCHEMA IN ( " + SchemaName + " ) ");
        }
        else if (dbs == DbServerType.OS390)
        {
          // View Column Query refers to TABLE COLUMNS ONLY (c.TBCREATOR IS ACTUALLY IN SYSIBM.SYSCOLUMNS)
          actualSchemaFilter = (" c.TBCREATOR IN ( " + SchemaName + " ) ");
        }
      }
      pdFncExit1(24, 0, PD_TYPE_STRING, 0, actualSchemaFilter);
      return actualSchemaFilter;
    }
    /// <summary>
    /// Returns the SF_F_P replacement, always with a leading AND. IDS compares UPPER(rs.OWNER), so
    /// its schema literals must be upper case to match.
    /// </summary>
    internal string ProcessSchemaFilterTag_FunctionParameters(DbServerType dbs, string SchemaName, bool ExcludeSystemSchemas, string SqlTag)
    {
      pdFncEntry4(25, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag);
      string actualSchemaFilter = "";
      string SetSchemaFilter = SqlTokenReplaceKey + "SF_F_P"; // 11  max length characters

      if (SchemaName.Length < 1)
      {
        actualSchemaFilter = Process_ExcludeSystemSchemas(ExcludeSystemSchemas, SqlTag, SetSchemaFilter);
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          actualSchemaFilter = SqlTag.Replace(SetSchemaFilter, (" AND UPPER(rs.OWNER) IN ( " + SchemaName + " ) "));
        }
        else if (dbs == DbServerType.LUW)
        {
          actualSchemaFilter = (" AND f.ROUTINESCHEMA IN ( " + SchemaName + " ) ");
        }
        else if (dbs == DbServerType.AS400)
        {
          actualSchemaFilter = (" AND f.SPECIFIC_SCHEMA IN ( " + SchemaName + " ) ");
        }
        else if (dbs == DbServerType.OS390)
        {
          actualSchemaFilter = (" AND f.SCHEMA IN ( " + SchemaName + " ) ");
        }
      }
      pdFncExit1(25, 0, PD_TYPE_STRING, 0, actualSchemaFilter);
      return actualSchemaFilter;
    }
    /// <summary>
    /// Mirror of the function-parameter processor for SF_P_P lines, filtering on the p alias
    /// instead of f.
    /// </summary>
    internal string ProcessSchemaFilterTag_ProcedureParameters(DbServerType dbs, string SchemaName, bool ExcludeSystemSchemas, string SqlTag)
    {
      pdFncEntry4(26, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag);
      string actualSchemaFilter = "";
      string SetSchemaFilter = SqlTokenReplaceKey + "SF_P_P"; // 11  max length characters

      if (SchemaName.Length < 1)
      {
        actualSchemaFilter = Process_ExcludeSystemSchemas(ExcludeSystemSchemas, SqlTag, SetSchemaFilter);
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          actualSchemaFilter = SqlTag.Replace(SetSchemaFilter, (" AND UPPER(rs.OWNER) IN ( " + SchemaName + " ) "));
        }
        else if (dbs == DbServerType.LUW)
        {
          actualSchemaFilter = (" AND p.ROUTINESCHEMA IN ( " + SchemaName + " ) ");
        }
        else if (dbs == DbServerType.AS400)
        {
          actualSchemaFilter = (" AND p.SPECIFIC_SCHEMA IN ( " + SchemaName + " ) ");
        }
        else if (dbs == DbServerType.OS390)
        {
          actualSchemaFilter = (" AND p.SCHEMA IN ( " + SchemaName + " ) ");
        }
      }
      pdFncExit1(26, 0, PD_TYPE_STRING, 0, actualSchemaFilter);
      return actualSchemaFilter;
    }
    /// <summary>
    /// Handles SF_VIE lines, applying the same empty-schema rule as Process_ExcludeSystemSchemas
    /// but written inline. LUW and AS400 clauses have no leading AND while IDS and OS390 ones do,
    /// which matches IsWhereClauseForView keeping the WH_VIE line only for LUW and AS400.
    /// </summary>
    internal string ProcessSchemaFilterTag_View(DbServerType dbs, string SchemaName, bool ExcludeSystemSchemas, string SqlTag)
    {
      //LUW              SYSCAT.VIEWS      .VIEWSCHEMA
      //IDS              PRIRERIA.SYSTABLES      .OWNER
      //AS400            QSYS2.SYSTABLES   .TABLE_SCHEMA
      //OS390            SYSIBM.SYSTABLES  .CREATOR

      pdFncEntry4(27, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag);

      string actualSchemaFilter = "";
      string SetSchemaFilter = SqlTokenReplaceKey + "SF_VIE"; // 11  max length characters

      if (SchemaName.Length < 1)
      {
        if (ExcludeSystemSchemas == false)
        {
          actualSchemaFilter = " "; // Replace SqlTag with Empty Space to allow proper Query structure
        }
        else
        {
          actualSchemaFilter = SqlTag.Replace(SetSchemaFilter, "");
        }
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          actualSchemaFilter = SqlTag.Replace(SetSchemaFilter, (" AND t.OWNER IN ( " + SchemaName + " ) "));
        }
        else if (dbs == DbServerType.LUW)
        {
          actualSchemaFilter = (" VIEWSCHEMA IN ( " + SchemaName + " ) ");
        }
        else if (dbs == DbServerType.AS400)
        {
          actualSchemaFilter = (" TABLE_SCHEMA IN ( " + SchemaName + " ) ");
        }
        else if (dbs == DbServerType.OS390)
        {
          actualSchemaFilter = (" AND CREATOR IN ( " + SchemaName + " ) ");
        }
      }
      pdFncExit1(27, 0, PD_TYPE_STRING, 0, actualSchemaFilter);
      return actualSchemaFilter;
    }
    internal string ProcessSchemaFilterTag_Procedure(DbServerType dbs, string SchemaName, bool ExcludeSystemSchemas, string SqlTag)
    {
      pdFncEntry4(28, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag);
      // When there is no Schema Filter specified, the SqlTag is replaced by an Empty Space (" ")
      // if system schemas are not excluded, otherwise only the token is removed from the SqlTag.

      //LUW              SYSCAT.ROUTINES     .ROUTINESCHEMA
      //IDS              PRIRERIA.SYSPROCEDURES      .OWNER
      //AS400            QSYS2.SYSROUTINES   .SPECIFIC_SCHEMA
      //OS390            SYSIBM.SYSROUTINES  .SCHEMA

      string actualSchemaFilter = "";
      string SetSchemaFilter = SqlTokenReplaceKey + "SF_PRO"; // 11  max length characters

      if (SchemaName.Length < 1)
      {
        if (ExcludeSystemSchemas == false)
        {
          actualSchemaFilter = " "; // Replace SqlTag with Empty Space to allow proper Query structure
        }
        else
        {
          actualSchemaFilter = SqlTag.Replace(SetSchemaFilter, "");
        }
      }
      else
      {
        // A non-empty schema name gives an AND-prefixed clause for every server kind, and that
        // clause replaces the whole SF_PRO line.
        if (dbs == DbServerType.IDS)
        {
          actualSchemaFilter = (" AND rs.OWNER IN ( " + SchemaName + " ) ");
        }
        else if (dbs == DbServerType.LUW)
        {
          actualSchemaFilter = (" AND ROUTINESCHEMA IN ( " + SchemaName + " ) ");
        }
        else if (dbs == DbServerType.AS400)
        {
          actualSchemaFilter = (" AND SPECIFIC_SCHEMA IN ( " + SchemaName + " ) ");
        }
        else if (dbs == DbServerType.OS390)
        {
          actualSchemaFilter = (" AND SCHEMA IN ( " + SchemaName + " ) ");
        }
      }
      pdFncExit1(28, 0, PD_TYPE_STRING, 0, actualSchemaFilter);
      return actualSchemaFilter;
    }
    internal string ProcessSchemaFilterTag_Function(DbServerType dbs, string SchemaName, bool ExcludeSystemSchemas, string SqlTag)
    {
      pdFncEntry4(29, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag);
      //LUW              SYSCAT.ROUTINES     .ROUTINESCHEMA
      //IDS              PRIRERIA.SYSPROCEDURES      .OWNER
      //AS400            QSYS2.SYSROUTINES   .ROUTINE_SCHEMA
      //OS390            SYSIBM.SYSROUTINES  .SCHEMA

      string actualSchemaFilter = "";
      string SetSchemaFilter = SqlTokenReplaceKey + "SF_FUN"; // 11  max length characters

      if (SchemaName.Length < 1)
      {
        if (ExcludeSystemSchemas == false)
        {
          actualSchemaFilter = " "; //Replace SqlTag with Empty Space to allow proper Query structure
        }
        else
        {
          actualSchemaFilter = SqlTag.Replace(SetSchemaFilter, "");
        }
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          actualSchemaFilter = (" AND UPPER(rs.OWNER) IN ( " + SchemaName + " )  ");
        }
        else if (dbs == DbServerType.LUW)
        {
          actualSchemaFilter = (" AND rs.ROUTINESCHEMA IN ( " + SchemaName + " ) ");
        }
        else if (dbs == DbServerType.AS400)
        {
          actualSchemaFilter = (" AND rs.ROUTINE_SCHEMA IN ( " + SchemaName + " ) ");
        }
        else if (dbs == DbServerType.OS390)
        {
          actualSchemaFilter = (" AND rs.SCHEMA IN ( " + SchemaName + " ) ");
        }
      }
      pdFncExit1(29, 0, PD_TYPE_STRING, 0, actualSchemaFilter);
      return actualSchemaFilter;
    }

    // Constraints Filter Methods !!
    internal string ProcessSchemaFilterTag_SConstraints(DbServerType dbs, string SchemaName, bool ExcludeSystemSchemas, string SqlTag)
    {
      // Serves SF_CON, SF_CN1 and SF_CN2 lines, deciding which by probing the line for each marker
      // in that order. With no schema name, the marker found is handed to
      // Process_ExcludeSystemSchemas, and a line holding none of the three returns an empty
      // string.
      pdFncEntry4(54, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag);
      // Adding Support for
      //@@@@@SF_CON@@@@@ (TabSchema for TABCONST Table)
      //@@@@@SF_CN1@@@@@ (TabSchema for KeyColUse Table)
      //@@@@@SF_CN2@@@@@ (TabSchema for REFEREN Table).

      string actualSchemaFilter = "";
      string SetSchemaFilter = SqlTokenReplaceKey + "SF_CON"; // @@@@@SF_CON@@@@@ (TabSchema for TABCONST Table)
      string SetSchemaFilter1 = SqlTokenReplaceKey + "SF_CN1"; // @@@@@SF_CN1@@@@@ (TabSchema for KEYCOLUSE Table)
      string SetSchemaFilter2 = SqlTokenReplaceKey + "SF_CN2"; // @@@@@SF_CN2@@@@@ (TabSchema for REFEREN Table)
      int rKeyIndex = -1;
      if (SqlTag.Contains(SetSchemaFilter))
      {
        rKeyIndex = 0;
      }
      else if (SqlTag.Contains(SetSchemaFilter1))
      {
        rKeyIndex = 1;
      }
      else if (SqlTag.Contains(SetSchemaFilter2))
      {
        rKeyIndex = 2;
      }

      if (SchemaName.Length < 1)
      {
        if (rKeyIndex == 0) // For SF_CON
        {
          actualSchemaFilter = Process_ExcludeSystemSchemas(ExcludeSystemSchemas, SqlTag, SetSchemaFilter);
        }
        else if (rKeyIndex == 1) //For SF_CN1
        {
          actualSchemaFilter = Process_ExcludeSystemSchemas(ExcludeSystemSchemas, SqlTag, SetSchemaFilter1);
        }
        else if (rKeyIndex == 2) // For SF_CN2
        {
          actualSchemaFilter = Process_ExcludeSystemSchemas(ExcludeSystemSchemas, SqlTag, SetSchemaFilter2);
        }
      }
      else
      {
        // A schema name yields one clause per server. For AS400 the column depends on whether the
        // version selects the V5 resource; for OS390 only CN1 and CN2 lines get a clause, so an
        // SF_CON line there becomes empty.
        if (dbs == DbServerType.IDS)
        {
          actualSchemaFilter = (" AND t.OWNER IN ( " + SchemaName + " ) ");
        }
        else if (dbs == DbServerType.LUW)
        {
          actualSchemaFilter = (" AND tc.TABSCHEMA IN ( " + SchemaName + " ) ");
        }
        else if (dbs == DbServerType.AS400)
        {
          if (m_majorVersion < 6)
          { // using V5 specific ssdl file.
            actualSchemaFilter = ("  AND tc.TABLE_SCHEMA IN ( " + SchemaName + " ) ");
          }
          else
          {
            actualSchemaFilter = ("  AND DBXLB2 IN ( " + SchemaName + " ) ");
          }
        }
        else if (dbs == DbServerType.OS390)
        {
          //TBCREATOR
          if (SqlTag.Contains(SetSchemaFilter1))
          {
            actualSchemaFilter = (" tc.TBCREATOR  IN ( " + SchemaName + " ) ");
          }
          else if (SqlTag.Contains(SetSchemaFilter2))
          {
            actualSchemaFilter = (" rc.CREATOR IN ( " + SchemaName + " ) ");
          }
        }
      }
      pdFncExit1(54, 0, PD_TYPE_STRING, 0, actualSchemaFilter);

      return actualSchemaFilter;
    }
    internal string ProcessSchemaFilterTag_SCheckConstraints(DbServerType dbs, string SchemaName, bool ExcludeSystemSchemas, string SqlTag)
    {
      // SF_CHC lines follow the inline empty-schema rule. OS390's clause lacks a leading AND, and
      // ProcessObjectNameFilterTag_SCheckConstraints compensates by adding AND for OS390 only when
      // a schema condition or system-schema exclusion precedes it.
      pdFncEntry4(55, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag);
      // Adding Support for
      //@@@@@SF_CHC@@@@@

      string actualSchemaFilter = "";
      string SetSchemaFilter = SqlTokenReplaceKey + "SF_CHC";

      if (SchemaName.Length < 1)
      {
        if (ExcludeSystemSchemas == false)
        {
          actualSchemaFilter = " "; // Replace SqlTag with Empty Space to allow proper Query structure
        }
        else
        {
          actualSchemaFilter = SqlTag.Replace(SetSchemaFilter, "");
        }
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          actualSchemaFilter = (" AND UPPER(st.OWNER) IN ( " + SchemaName + " ) ");
        }
        else if (dbs == DbServerType.LUW)
        {
          actualSchemaFilter = (" AND cc.TABSCHEMA IN ( " + SchemaName + " ) ");
        }
        else if (dbs == DbServerType.AS400)
        {
          actualSchemaFilter = (" AND tc.TABLE_SCHEMA IN ( " + SchemaName + " ) ");
        }
        else if (dbs == DbServerType.OS390)
        {
          actualSchemaFilter = (" cc.TBOWNER IN ( " + SchemaName + " ) ");
        }
      }
      pdFncExit1(55, 0, PD_TYPE_STRING, 0, actualSchemaFilter);

      return actualSchemaFilter;
    }
    internal string ProcessSchemaFilterTag_SConstraintColumns(DbServerType dbs, string SchemaName, bool ExcludeSystemSchemas, string SqlTag)
    {
      // For SF_C_C lines, LUW, AS400 before major 6 and OS390 emit clauses without AND, while IDS
      // and later AS400 versions prefix AND; the object-name processor for ON_C_C mirrors this
      // split.
      pdFncEntry4(56, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag);
      // Adding Support for
      //@@@@@SF_C_C@@@@@

      string actualSchemaFilter = "";
      string SetSchemaFilter = SqlTokenReplaceKey + "SF_C_C";

      if (SchemaName.Length < 1)
      {
        if (ExcludeSystemSchemas == false)
        {
          actualSchemaFilter = " "; // Use Empty space in place of SQL tag to keep existing WHERE / AND statement valid
        }
        else
        {
          actualSchemaFilter = SqlTag.Replace(SetSchemaFilter, "");
        }
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          actualSchemaFilter = (" AND st.OWNER IN ( " + SchemaName + " ) ");
        }
        else if (dbs == DbServerType.LUW)
        {
          actualSchemaFilter = (" kc.TABSCHEMA IN ( " + SchemaName + " ) ");
        }
        else if (dbs == DbServerType.AS400)
        {
          if (m_majorVersion < 6)
          { // using V5 specific ssdl file.
            actualSchemaFilter = (" CONSTRAINT_SCHEMA IN ( " + SchemaName + " ) ");
          }
          else
          {
            actualSchemaFilter = (" AND DBXLB2 IN ( " + SchemaName + " ) ");
          }
        }
        else if (dbs == DbServerType.OS390)
        {
          //TBCREATOR
          actualSchemaFilter = (" TBCREATOR IN ( " + SchemaName + " ) ");
        }
      }
      pdFncExit1(56, 0, PD_TYPE_STRING, 0, actualSchemaFilter);

      return actualSchemaFilter;
    }
    internal string ProcessSchemaFilterTag_SForeignKeyConstraints(DbServerType dbs, string SchemaName, bool ExcludeSystemSchemas, string SqlTag)
    {
      // SF_FKC lines: LUW and OS390 clauses have no leading AND and filter the rc alias, while IDS
      // and AS400 clauses carry AND.
      pdFncEntry4(57, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag);
      // Adding Support for
      //@@@@@SF_FKC@@@@@

      string actualSchemaFilter = "";
      string SetSchemaFilter = SqlTokenReplaceKey + "SF_FKC";

      if (SchemaName.Length < 1)
      {
        if (ExcludeSystemSchemas == false)
        {
          actualSchemaFilter = " "; // Use Empty space in place of SQL tag to keep existing WHERE / AND statement valid
        }
        else
        {
          actualSchemaFilter = SqlTag.Replace(SetSchemaFilter, "");
        }
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          actualSchemaFilter = (" AND t.OWNER IN ( " + SchemaName + " ) ");
        }
        else if (dbs == DbServerType.LUW)
        {
          actualSchemaFilter = (" rc.TABSCHEMA IN ( " + SchemaName + " ) ");
        }
        else if (dbs == DbServerType.AS400)
        {
          actualSchemaFilter = (" AND tc.TABLE_SCHEMA IN  ( " + SchemaName + " ) ");
        }
        else if (dbs == DbServerType.OS390)
        {
          actualSchemaFilter = (" rc.CREATOR IN ( " + SchemaName + " ) ");
        }
      }
      pdFncExit1(57, 0, PD_TYPE_STRING, 0, actualSchemaFilter);

      return actualSchemaFilter;
    }
    internal string ProcessSchemaFilterTag_SForeignKeys(DbServerType dbs, string SchemaName, bool ExcludeSystemSchemas, string SqlTag)
    {
      // Any line without the SF_FKS marker is treated as an SF_PKS line. The FKS form filters the
      // referencing side, for example rc.TABSCHEMA on LUW, and the PKS form the referenced side,
      // rc.REFTABSCHEMA; IDS uses st.OWNER for both.
      pdFncEntry4(58, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag);
      // Adding Support for
      //@@@@@SF_FKS@@@@@ (for foreignkeys)
      //@@@@@SF_PKS@@@@@ (for primarykeys)

      string actualSchemaFilter = "";
      string SetSchemaFilter = SqlTokenReplaceKey + "SF_FKS";
      string SetSchemaFilter1 = SqlTokenReplaceKey + "SF_PKS";
      int rKeyIndex = -1;
      if (SqlTag.Contains(SetSchemaFilter))
      {
        rKeyIndex = 1;
      }
      else
      {
        rKeyIndex = 2;
      }

      if (SchemaName.Length < 1)
      {
        if (ExcludeSystemSchemas == false)
        {
          actualSchemaFilter = " "; // Use Empty space in place of SQL tag to keep existing WHERE / AND statement valid
        }
        else
        {
          if (rKeyIndex == 1) // For SF_FKS
          {
            actualSchemaFilter = SqlTag.Replace(SetSchemaFilter, "");
          }
          else
          {
            actualSchemaFilter = SqlTag.Replace(SetSchemaFilter1, "");
          }
        }
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          actualSchemaFilter = (" AND st.OWNER IN ( " + SchemaName + " ) ");
        }
        else if (dbs == DbServerType.LUW)
        {
          if (rKeyIndex == 1) //SF_FKS
          {
            actualSchemaFilter = (" AND rc.TABSCHEMA IN ( " + SchemaName + " ) ");
          }
          else
          {
            actualSchemaFilter = (" AND rc.REFTABSCHEMA IN ( " + SchemaName + " ) ");
          }
        }
        else if (dbs == DbServerType.AS400)
        {
          if (rKeyIndex == 1) //SF_FKS
          {
            actualSchemaFilter = (" AND FC.TABLE_SCHEMA IN ( " + SchemaName + " ) ");
          }
          else
          {
            actualSchemaFilter = (" AND PC.TABLE_SCHEMA IN ( " + SchemaName + " ) ");
          }
        }
        else if (dbs == DbServerType.OS390)
        {
          if (rKeyIndex == 1) //SF_FKS
          {
            actualSchemaFilter = (" AND RC.CREATOR IN ( " + SchemaName + " ) ");
          }
          else
          {
            actualSchemaFilter = (" AND RC.REFTBCREATOR IN ( " + SchemaName + " ) ");
          }
        }
      }
      pdFncExit1(58, 0, PD_TYPE_STRING, 0, actualSchemaFilter);

      return actualSchemaFilter;
    }
    internal string ProcessDbNameFilterTag_Table(DbServerType dbs, string DbName, string SqlTag)
    {
      // DF_TBL lines: with no database name only the marker is removed. A name produces a DBNAME
      // clause only for OS390, and any other server gets an empty line.
      pdFncEntry3(66, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, DbName, PD_TYPE_STRING, 0, SqlTag); // DB2TraceNEW
      //OS390      SYSTABLES    .DBNAME

      string actualDbFilter = "";
      string SetDbFilter = SqlTokenReplaceKey + "DF_TBL";
      if (DbName.Length < 1)
      {
        actualDbFilter = SqlTag.Replace(SetDbFilter, "");
      }
      else
      {
        if (dbs == DbServerType.OS390)
        {
          actualDbFilter = (" AND DBNAME IN ( " + DbName + " ) ");
        }
      }
      pdFncExit1(66, 0, PD_TYPE_STRING, 0, actualDbFilter);
      return actualDbFilter;
    }
    internal string ProcessTableTypeTag(DbServerType dbs, string TableTypesFilter, string SqlTag)
    {
      // TT_FLR lines: the list from GetTableType goes inside IN ( ... ) without a leading AND. IDS
      // never reaches the clause branch, because its list is always empty.
      pdFncEntry3(30, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, TableTypesFilter, PD_TYPE_STRING, 0, SqlTag);
      //LUW    TYPE
      //AS400  TABLE_TYPE
      //OS390  TYPE

      string actualTableTypesFilter = "";
      string SetTableTypesFilter = SqlTokenReplaceKey + "TT_FLR"; // 11  max length characters

      if (TableTypesFilter.Length < 1)
      {
        actualTableTypesFilter = SqlTag.Replace(SetTableTypesFilter, "");
      }
      else
      {
        if (dbs == DbServerType.LUW)
        {
          actualTableTypesFilter = (" TYPE  IN ( " + TableTypesFilter + " ) ");
        }
        else if (dbs == DbServerType.AS400)
        {
          actualTableTypesFilter = (" TABLE_TYPE  IN ( " + TableTypesFilter + " ) ");
        }
        else if (dbs == DbServerType.OS390)
        {
          actualTableTypesFilter = (" TYPE  IN ( " + TableTypesFilter + " ) ");
        }
      }
      pdFncExit1(30, 0, PD_TYPE_STRING, 0, actualTableTypesFilter);
      return actualTableTypesFilter;
    }
    internal string ProcessTableColumnInfo_TableTypeTag(DbServerType dbs, string TableTypesFilter, string SqlTag)
    {
      // TT_TCL form of the same rule, with a leading AND and the t alias.
      pdFncEntry3(31, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, TableTypesFilter, PD_TYPE_STRING, 0, SqlTag);
      //LUW    t.TYPE
      //AS400  t.TABLE_TYPE
      //OS390  t.TYPE

      string actualTableTypesFilter = "";
      string SetTableTypesFilter = SqlTokenReplaceKey + "TT_TCL"; // 11 max length characters

      if (TableTypesFilter.Length < 1)
      {
        actualTableTypesFilter = SqlTag.Replace(SetTableTypesFilter, "");
      }
      else
      {
        if (dbs == DbServerType.LUW)
        {
          actualTableTypesFilter = (" AND t.TYPE  IN ( " + TableTypesFilter + " ) ");
        }
        else if (dbs == DbServerType.AS400)
        {
          actualTableTypesFilter = (" AND t.TABLE_TYPE IN  ( " + TableTypesFilter + " )  ");
        }
        else if (dbs == DbServerType.OS390)
        {
          actualTableTypesFilter = (" AND t.TYPE  IN ( " + TableTypesFilter + " )  ");
        }
      }
      pdFncExit1(31, 0, PD_TYPE_STRING, 0, actualTableTypesFilter);
      return actualTableTypesFilter;
    }
    internal string ProcessObjectNameFilterTag_Table(DbServerType dbs, string TablesFilter, string SqlTag)
    {
      // ON_TBL lines: the trimmed filter is appended after LIKE exactly as given, so it must
      // already be a quoted pattern literal such as 'ORD%'. IDS and LUW share the TABNAME column.
      pdFncEntry3(32, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, TablesFilter, PD_TYPE_STRING, 0, SqlTag);
      //LUW              SYSSTAT.TABLES      .TABNAME
      //IDS              SYSMASTER:prireria .SYSCOLUMNS       .TABNAME
      //AS400            SYSTABLES           .TABLE_NAME
      //OS390            SYSTABLES           .NAME

      string actualTablesFilter = "";
      string SetTablesFilter = SqlTokenReplaceKey + "ON_TBL";
      String rsTableFilter = TablesFilter.Trim();

      if (rsTableFilter.Length < 1)
      {
        actualTablesFilter = SqlTag.Replace(SetTablesFilter, "");
      }
      else
      {
        if (dbs == DbServerType.IDS || dbs == DbServerType.LUW)
        {
          actualTablesFilter = (" AND TABNAME like " + rsTableFilter);
        }
        else if (dbs == DbServerType.AS400)
        {
          actualTablesFilter = (" AND TABLE_NAME like " + rsTableFilter);
        }
        else if (dbs == DbServerType.OS390)
        {
          actualTablesFilter = (" AND NAME like " + rsTableFilter);
        }
      }
      pdFncExit1(32, 0, PD_TYPE_STRING, 0, actualTablesFilter);
      return actualTablesFilter;
    }
    internal string ProcessObjectNameFilterTag_TableColumn(DbServerType dbs, string SchemaFilter, string TablesFilter, bool ExcludeSystemSchema, string SqlTag)
    {
      // ON_TCL lines: for LUW, AS400 and OS390 the leading AND appears only when the SF_TCL line
      // produced a condition, that is, when a schema filter is set or system schemas are excluded.
      // With neither, the table pattern is the first condition after the WH_TCL line's text.
      pdFncEntry5(33, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaFilter, PD_TYPE_STRING, 0, TablesFilter, PD_TYPE_BOOL, 0, ExcludeSystemSchema, PD_TYPE_STRING, 0, SqlTag);

      //LUW              SYSCAT.COLUMNS      .TABNAME
      //IDS              SYSMASTER:prireria .SYSTABLES       .TABNAME
      //AS400            SYSCOLUMNS          .TABLE_NAME
      //OS390            SYSIBM.COLUMNS      .TBNAME

      string actualTablesFilter = "";
      string SetTablesFilter = SqlTokenReplaceKey + "ON_TCL";
      String rsTableFilter = TablesFilter.Trim();

      if (rsTableFilter.Length < 1)
      {
        actualTablesFilter = SqlTag.Replace(SetTablesFilter, "");
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          actualTablesFilter = (" AND t.TABNAME like " + rsTableFilter);
        }
        else if (dbs == DbServerType.LUW)
        {
          if (SchemaFilter.Length != 0 || ExcludeSystemSchema)
          {
            actualTablesFilter = (" AND c.TABNAME like " + rsTableFilter);
          }
          else
          {
            actualTablesFilter = (" c.TABNAME like " + rsTableFilter);
          }
        }
        else if (dbs == DbServerType.AS400)
        {
          if (SchemaFilter.Length != 0 || ExcludeSystemSchema)
          {
            actualTablesFilter = (" AND TABLE_NAME like " + rsTableFilter);
          }
          else
          {
            actualTablesFilter = (" TABLE_NAME like " + rsTableFilter);
          }
        }

        else if (dbs == DbServerType.OS390)
        {
          if (SchemaFilter.Length != 0 || ExcludeSystemSchema)
          {
            actualTablesFilter = (" AND c.TBNAME like " + rsTableFilter);
          }
          else
          {
            actualTablesFilter = (" c.TBNAME like " + rsTableFilter);
          }
        }
      }
      pdFncExit1(33, 0, PD_TYPE_STRING, 0, actualTablesFilter);
      return actualTablesFilter;
    }
    /// <summary>
    /// ON_VIE lines: LUW and AS400 add AND only after a schema condition, matching the AND-less
    /// clauses of ProcessSchemaFilterTag_View; IDS and OS390 always prefix AND.
    /// </summary>
    internal string ProcessObjectNameFilterTag_View(DbServerType dbs, string SchemaName, string ViewsFilter, bool ExcludeSystemSchemas, string SqlTag)
    {
      pdFncEntry5(34, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_STRING, 0, ViewsFilter, PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag);
      //LUW              SYSCAT.VIEWS      .VIEWNAME
      //IDS              SYSMASTER:prireria .SYSTABLES       .TABNAME
      //AS400            SYSTABLES           .TABLE_NAME
      //OS390            SYSIBM.SYSTABLES    .NAME

      string actualViewsFilter = "";
      string SetViewsFilter = SqlTokenReplaceKey + "ON_VIE";
      String rsViewFilter = ViewsFilter.Trim();

      if (rsViewFilter.Length < 1)
      {
        actualViewsFilter = SqlTag.Replace(SetViewsFilter, "");
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          actualViewsFilter = (" AND TABNAME like " + rsViewFilter);
        }
        else if (dbs == DbServerType.LUW)
        {
          actualViewsFilter = (" VIEWNAME like " + rsViewFilter);
          if (SchemaName.Length > 0 || ExcludeSystemSchemas)
          {
            actualViewsFilter = " AND " + actualViewsFilter;
          }
        }
        else if (dbs == DbServerType.AS400)
        {
          actualViewsFilter = (" TABLE_NAME like " + rsViewFilter);
          if (SchemaName.Length > 0 || ExcludeSystemSchemas)
          {
            actualViewsFilter = " AND " + actualViewsFilter;
          }
        }
        else if (dbs == DbServerType.OS390)
        {
          actualViewsFilter = (" AND NAME like " + rsViewFilter);
        }
      }
      pdFncExit1(34, 0, PD_TYPE_STRING, 0, actualViewsFilter);
      return actualViewsFilter;
    }
    internal string ProcessObjectNameFilterTag_ViewColumn(DbServerType dbs, string SchemaName, string ViewsFilter, bool ExcludeSystemSchemas, string SqlTag)
    {
      // ON_VCL lines use the same AND rule as the table-column processor, applied to the c alias
      // for LUW, AS400 and OS390.
      pdFncEntry5(35, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_STRING, 0, ViewsFilter, PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag);
      //LUW		SYSCAT.COLUMNS      .TABNAME = SYSCAT.VIEWS     .VIEWNAME
      //IDS		SYSMASTER:prireria .SYSCOLUMNS       .TABNAME = SYSMASTER:prireria.SYSTABLES   .TABNAME
      //AS400		SYSCOLUMNS          .TABLE_NAME = SYSTABLES     .TABLE_NAME
      //OS390		SYSIBM.COLUMNS		.TBNAME = SYSIBM.SYSTABLES.NAME

      string actualViewsFilter = "";
      string SetViewsFilter = SqlTokenReplaceKey + "ON_VCL";
      String rsViewFilter = ViewsFilter.Trim();

      if (rsViewFilter.Length < 1)
      {
        actualViewsFilter = SqlTag.Replace(SetViewsFilter, "");
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          actualViewsFilter = (" AND v.TABNAME like " + rsViewFilter);
        }
        else if (dbs == DbServerType.LUW)
        {
          if (SchemaName.Length != 0 || ExcludeSystemSchemas)
          {
            actualViewsFilter = (" AND c.TABNAME like " + rsViewFilter);
          }
          else
          {
            actualViewsFilter = (" c.TABNAME like " + rsViewFilter);
          }
        }
        else if (dbs == DbServerType.AS400)
        {
          if (SchemaName.Length > 0 || ExcludeSystemSchemas)
          {
            actualViewsFilter = (" AND c.TABLE_NAME like " + rsViewFilter);
          }
          else
          {
            actualViewsFilter = (" c.TABLE_NAME like " + rsViewFilter);
          }
        }
        else if (dbs == DbServerType.OS390)
        {
          if (SchemaName.Length != 0 || ExcludeSystemSchemas)
          {
            actualViewsFilter = (" AND c.TBNAME like " + rsViewFilter);
          }
          else
          {
            actualViewsFilter = (" c.TBNAME like " + rsViewFilter);
          }
        }
      }
      pdFncExit1(35, 0, PD_TYPE_STRING, 0, actualViewsFilter);
      return actualViewsFilter;
    }
    internal string ProcessObjectNameFilterTag_Procedure(DbServerType dbs, string ProceduresFilter, string SqlTag)
    {
      // ON_PRO lines: on IDS the pattern is matched against SPECIFICNAME when it is set and
      // against PROCNAME otherwise. Every server's clause starts with AND.
      pdFncEntry3(36, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, ProceduresFilter, PD_TYPE_STRING, 0, SqlTag);
      //LUW              SYSCAT.ROUTINES     .ROUTINENAME
      //IDS              PRIRERIA.SYSPROCEDURES .PROCNAME
      //AS400            SYSROUTINES         .SPECIFIC_NAME
      //OS390            SYSIBM.SYSROUTINES  .NAME

      string actualProceduresFilter = "";
      string SetProceduresFilter = SqlTokenReplaceKey + "ON_PRO";
      String rsProcedureFilter = ProceduresFilter.Trim();

      if (rsProcedureFilter.Length < 1)
      {
        actualProceduresFilter = SqlTag.Replace(SetProceduresFilter, "");
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          actualProceduresFilter = " AND CASE WHEN rs.SPECIFICNAME IS NOT NULL THEN rs.SPECIFICNAME ELSE rs.PROCNAME END LIKE " + rsProcedureFilter;
        }
        else if (dbs == DbServerType.LUW)
        {
          actualProceduresFilter = (" AND ROUTINENAME LIKE " + rsProcedureFilter);
        }
        else if (dbs == DbServerType.AS400)
        {
          actualProceduresFilter = (" AND SPECIFIC_NAME LIKE " + rsProcedureFilter);
        }
        else if (dbs == DbServerType.OS390)
        {
          actualProceduresFilter = (" AND NAME LIKE " + rsProcedureFilter);
        }
      }
      pdFncExit1(36, 0, PD_TYPE_STRING, 0, actualProceduresFilter);
      return actualProceduresFilter;
    }
    internal string ProcessObjectNameFilterTag_ProcedureParameters(DbServerType dbs, string ProceduresFilter, string SqlTag)
    {
      // ON_P_P lines repeat the procedure rule with the p alias on LUW, AS400 and OS390; the IDS
      // text is identical to the ON_PRO one.
      pdFncEntry3(37, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, ProceduresFilter, PD_TYPE_STRING, 0, SqlTag);
      //LUW              SYSCAT.ROUTINES     .ROUTINENAME
      //IDS              PRIRERIA.SYSPROCEDURES .PROCNAME
      //AS400            SYSROUTINES         .SPECIFIC_NAME
      //OS390            SYSIBM.SYSROUTINES  .NAME

      string actualProceduresFilter = "";
      string SetProceduresFilter = SqlTokenReplaceKey + "ON_P_P";
      String rsProcedureFilter = ProceduresFilter.Trim();

      if (rsProcedureFilter.Length < 1)
      {
        actualProceduresFilter = SqlTag.Replace(SetProceduresFilter, "");
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          actualProceduresFilter = " AND CASE WHEN rs.SPECIFICNAME IS NOT NULL THEN rs.SPECIFICNAME ELSE rs.PROCNAME END LIKE " + rsProcedureFilter;
        }
        else if (dbs == DbServerType.LUW)
        {
          actualProceduresFilter = (" AND p.ROUTINENAME LIKE " + rsProcedureFilter);
        }
        else if (dbs == DbServerType.AS400)
        {
          actualProceduresFilter = (" AND p.SPECIFIC_NAME LIKE " + rsProcedureFilter);
        }
        else if (dbs == DbServerType.OS390)
        {
          actualProceduresFilter = (" AND p.NAME LIKE " + rsProcedureFilter);
        }
      }
      pdFncExit1(37, 0, PD_TYPE_STRING, 0, actualProceduresFilter);
      return actualProceduresFilter;
    }
    internal string ProcessObjectNameFilterTag_Function(DbServerType dbs, string FunctionsFilter, string SqlTag)
    {
      // ON_FUN lines: same as procedures, but on the rs alias for LUW, AS400 and OS390.
      pdFncEntry3(38, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, FunctionsFilter, PD_TYPE_STRING, 0, SqlTag);
      //LUW              SYSCAT.ROUTINES     .ROUTINENAME
      //IDS              PRIRERIA.SYSPROCEDURES .PROCNAME
      //AS400            SYSROUTINES         .SPECIFIC_NAME
      //OS390            SYSIBM.SYSROUTINES  .NAME

      string actualFunctionsFilter = "";
      string SetFunctionsFilter = SqlTokenReplaceKey + "ON_FUN";
      String rsFunctionFilter = FunctionsFilter.Trim();

      if (rsFunctionFilter.Length < 1)
      {
        actualFunctionsFilter = SqlTag.Replace(SetFunctionsFilter, "");
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          actualFunctionsFilter = " AND CASE WHEN rs.SPECIFICNAME IS NOT NULL THEN rs.SPECIFICNAME ELSE rs.PROCNAME END LIKE " + rsFunctionFilter;
        }
        else if (dbs == DbServerType.LUW)
        {
          actualFunctionsFilter = (" AND rs.ROUTINENAME LIKE " + rsFunctionFilter);
        }
        else if (dbs == DbServerType.AS400)
        {
          actualFunctionsFilter = (" AND rs.SPECIFIC_NAME LIKE " + rsFunctionFilter);
        }
        else if (dbs == DbServerType.OS390)
        {
          actualFunctionsFilter = (" AND rs.NAME LIKE " + rsFunctionFilter);
        }
      }
      pdFncExit1(38, 0, PD_TYPE_STRING, 0, actualFunctionsFilter);
      return actualFunctionsFilter;
    }
    internal string ProcessObjectNameFilterTag_FunctionParameters(DbServerType dbs, string FunctionsFilter, string SqlTag)
    {
      // ON_F_P lines: the function pattern is applied through the f alias, and the IDS text
      // matches the other routine processors.
      pdFncEntry3(39, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, FunctionsFilter, PD_TYPE_STRING, 0, SqlTag);
      //LUW              SYSCAT.ROUTINES     .ROUTINENAME
      //IDS              PRIRERIA.SYSPROCEDURES .PROCNAME
      //AS400            SYSROUTINES         .SPECIFIC_NAME
      //OS390            SYSIBM.SYSROUTINES  .NAME

      string actualFunctionsFilter = "";
      string SetFunctionsFilter = SqlTokenReplaceKey + "ON_F_P";
      String rsFunctionFilter = FunctionsFilter.Trim();

      if (rsFunctionFilter.Length < 1)
      {
        actualFunctionsFilter = SqlTag.Replace(SetFunctionsFilter, "");
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          actualFunctionsFilter = " AND CASE WHEN rs.SPECIFICNAME IS NOT NULL THEN rs.SPECIFICNAME ELSE rs.PROCNAME END LIKE " + rsFunctionFilter;
        }
        else if (dbs == DbServerType.LUW)
        {
          actualFunctionsFilter = (" AND f.ROUTINENAME LIKE " + rsFunctionFilter);
        }
        else if (dbs == DbServerType.AS400)
        {
          actualFunctionsFilter = (" AND f.SPECIFIC_NAME LIKE " + rsFunctionFilter);
        }
        else if (dbs == DbServerType.OS390)
        {
          actualFunctionsFilter = (" AND f.NAME LIKE " + rsFunctionFilter);
        }
      }
      pdFncExit1(39, 0, PD_TYPE_STRING, 0, actualFunctionsFilter);
      return actualFunctionsFilter;
    }

    // Constraints Filter Methods !!
    internal string ProcessObjectNameFilterTag_SConstraints(DbServerType dbs, string SchemaName, string TablesFilter, bool ExcludeSystemSchemas, string SqlTag)
    {
      // ON_CON, ON_CN1 and ON_CN2 lines. haveSuffixExecutionPreceeding records whether a schema
      // condition or system-schema exclusion comes first, and only the OS390 clauses use it to
      // decide on a leading AND. On OS390 an ON_CON line becomes empty whenever a pattern is
      // given.
      pdFncEntry5(49, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_STRING, 0, TablesFilter, PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag);
      // Adding Support for
      //@@@@@ON_CON@@@@@ (for Tabconst tab name)
      //@@@@@ON_CN1@@@@@ (for keycoluse tab name)
      //@@@@@ON_CN2@@@@@ (for references tab name)

      string actualTablesFilter = "";
      string SetTablesFilter = SqlTokenReplaceKey + "ON_CON"; // @@@@@ON_CON@@@@@ Tabconst
      string SetTablesFilter1 = SqlTokenReplaceKey + "ON_CN1"; // @@@@@ON_CN1@@@@@ KeyCol
      string SetTablesFilter2 = SqlTokenReplaceKey + "ON_CN2"; // @@@@@ON_CN2@@@@@ References
      bool haveSuffixExecutionPreceeding = false;

      if (SchemaName.Length > 0 || ExcludeSystemSchemas)
      {
        haveSuffixExecutionPreceeding = true;
      }

      String rsTableFilter = TablesFilter.Trim();
      int rKeyIndex = -1;
      if (SqlTag.Contains(SetTablesFilter))
      {
        rKeyIndex = 0;
      }
      else if (SqlTag.Contains(SetTablesFilter1))
      {
        rKeyIndex = 1;
      }
      else if (SqlTag.Contains(SetTablesFilter2))
      {
        rKeyIndex = 2;
      }

      if (rsTableFilter.Length < 1)
      {
        if (rKeyIndex == 0)
        {
          actualTablesFilter = SqlTag.Replace(SetTablesFilter, "");
        }
        else if (rKeyIndex == 1)
        {
          actualTablesFilter = SqlTag.Replace(SetTablesFilter1, "");
        }
        else if (rKeyIndex == 2)
        {
          actualTablesFilter = SqlTag.Replace(SetTablesFilter2, "");
        }
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          actualTablesFilter = (" AND t.TABNAME LIKE " + rsTableFilter);
        }
        else if (dbs == DbServerType.LUW)
        {
          actualTablesFilter = (" AND tc.TABNAME LIKE " + rsTableFilter);
        }
        else if (dbs == DbServerType.AS400)
        {
          // AS400 below major 6 filters the V5 resource's tc alias; later versions filter DBXLFI,
          // matching the schema processor's choice of DBXLB2.
          if (m_majorVersion < 6)
          { // using V5 specific ssdl file.
            actualTablesFilter = (" AND tc.TABLE_NAME LIKE " + rsTableFilter);
          }
          else
          {
            actualTablesFilter = (" AND DBXLFI LIKE " + rsTableFilter);
          }
        }
        else if (dbs == DbServerType.OS390)
        {
          if (rKeyIndex == 1)
          {
            actualTablesFilter = (haveSuffixExecutionPreceeding ? " AND " : string.Empty) + " tc.TBNAME LIKE " + rsTableFilter;
          }
          else if (rKeyIndex == 2)
          {
            actualTablesFilter = (haveSuffixExecutionPreceeding ? " AND " : string.Empty) + " rc.TBNAME LIKE " + rsTableFilter;
          }
        }
      }
      pdFncExit1(49, 0, PD_TYPE_STRING, 0, actualTablesFilter);
      return actualTablesFilter;
    }
    internal string ProcessObjectNameFilterTag_SCheckConstraints(DbServerType dbs, string SchemaName, string TablesFilter, bool ExcludeSystemSchemas, string SqlTag)
    {
      // ON_CHC lines: only OS390 makes the AND conditional. For example, schema "'APP'" with
      // system schemas kept and pattern "'ORD%'" give " cc.TBOWNER IN ( 'APP' ) " followed by "
      // AND  cc.TBNAME LIKE 'ORD%'".
      pdFncEntry5(50, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_STRING, 0, TablesFilter, PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag);
      // Adding Support for
      //@@@@@ON_CHC@@@@@

      string actualTablesFilter = "";
      string SetTablesFilter = SqlTokenReplaceKey + "ON_CHC";
      String rsTableFilter = TablesFilter.Trim();
      bool haveSuffixExecutionPreceeding = false;
      if (SchemaName.Length > 0 || ExcludeSystemSchemas)
      {
        haveSuffixExecutionPreceeding = true;
      }

      if (rsTableFilter.Length < 1)
      {
        actualTablesFilter = SqlTag.Replace(SetTablesFilter, "");
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          actualTablesFilter = (" AND st.TABNAME LIKE " + rsTableFilter);
        }
        else if (dbs == DbServerType.LUW)
        {
          actualTablesFilter = (" AND TABNAME LIKE " + rsTableFilter);
        }
        else if (dbs == DbServerType.AS400)
        {
          actualTablesFilter = (" AND tc.TABLE_NAME LIKE " + rsTableFilter);
        }
        else if (dbs == DbServerType.OS390)
        {
          actualTablesFilter = (haveSuffixExecutionPreceeding ? " AND " : string.Empty) + " cc.TBNAME LIKE " + rsTableFilter;
        }
      }
      pdFncExit1(50, 0, PD_TYPE_STRING, 0, actualTablesFilter);
      return actualTablesFilter;
    }
    internal string ProcessObjectNameFilterTag_SConstraintColumns(DbServerType dbs, string SchemaName, string TablesFilter, bool ExcludeSystemSchemas, string SqlTag)
    {
      // ON_C_C lines: LUW, AS400 before major 6 and OS390 add AND only after a preceding
      // condition; later AS400 versions and IDS always add it.
      pdFncEntry5(51, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_STRING, 0, TablesFilter, PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag);
      // Adding Support for
      //@@@@@ON_C_C@@@@@

      string actualTablesFilter = "";
      string SetTablesFilter = SqlTokenReplaceKey + "ON_C_C";
      String rsTableFilter = TablesFilter.Trim();
      bool haveSuffixExecutionPreceeding = false;
      if (SchemaName.Length > 0 || ExcludeSystemSchemas)
      {
        haveSuffixExecutionPreceeding = true;
      }

      if (rsTableFilter.Length < 1)
      {
        actualTablesFilter = SqlTag.Replace(SetTablesFilter, "");
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          actualTablesFilter = (" AND st.TABNAME LIKE " + rsTableFilter);
        }
        else if (dbs == DbServerType.LUW)
        {
          actualTablesFilter = (haveSuffixExecutionPreceeding ? " AND " : string.Empty) + " kc.TABNAME LIKE " + rsTableFilter;
        }
        else if (dbs == DbServerType.AS400)
        {
          if (m_majorVersion < 6)
          { // using V5 specific ssdl file.
            actualTablesFilter = (haveSuffixExecutionPreceeding ? " AND " : string.Empty) + " TABLE_NAME LIKE " + rsTableFilter;
          }
          else
          {
            actualTablesFilter = (" AND DBXLFI LIKE " + rsTableFilter);
          }
        }
        else if (dbs == DbServerType.OS390)
        {
          actualTablesFilter = (haveSuffixExecutionPreceeding ? " AND " : string.Empty) + " TBNAME LIKE " + rsTableFilter;
        }
      }
      pdFncExit1(51, 0, PD_TYPE_STRING, 0, actualTablesFilter);
      return actualTablesFilter;
    }
    internal string ProcessObjectNameFilterTag_SForeignKeyConstraints(DbServerType dbs, string SchemaName, string TablesFilter, bool ExcludeSystemSchemas, string SqlTag)
    {
      // ON_FKC lines: LUW and OS390 use the conditional AND, while AS400 and IDS always prefix it.
      pdFncEntry5(52, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_STRING, 0, TablesFilter, PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag);
      // Adding Support for
      //@@@@@ON_FKC@@@@@.
      // LUW : rc.TABNAME
      // IDS : t.TABNAME
      // OS : rc.TBNAME
      // AS : tc.TABLE_NAME

      string actualTablesFilter = "";
      string SetTablesFilter = SqlTokenReplaceKey + "ON_FKC";
      String rsTableFilter = TablesFilter.Trim();
      bool haveSuffixExecutionPreceeding = false;
      if (SchemaName.Length > 0 || ExcludeSystemSchemas)
      {
        haveSuffixExecutionPreceeding = true;
      }

      if (rsTableFilter.Length < 1)
      {
        actualTablesFilter = SqlTag.Replace(SetTablesFilter, "");
      }
      else
      {
        if (dbs == DbServerType.LUW)
        {
          actualTablesFilter = (haveSuffixExecutionPreceeding ? " AND " : string.Empty) + " rc.TABNAME LIKE " + rsTableFilter;
        }
        else if (dbs == DbServerType.OS390)
        {
          actualTablesFilter = (haveSuffixExecutionPreceeding ? " AND " : string.Empty) + " rc.TBNAME LIKE " + rsTableFilter;
        }
        else if (dbs == DbServerType.AS400)
        {
          actualTablesFilter = (" AND tc.TABLE_NAME LIKE " + rsTableFilter);
        }
        else if (dbs == DbServerType.IDS)
        {
          actualTablesFilter = (" AND t.TABNAME LIKE " + rsTableFilter);
        }
      }
      pdFncExit1(52, 0, PD_TYPE_STRING, 0, actualTablesFilter);
      return actualTablesFilter;
    }
    internal string ProcessObjectNameFilterTag_SForeignKeys(DbServerType dbs, string TablesFilter, string SqlTag)
    {
      // ON_FKS and ON_PKS lines: with a pattern, the FKS form matches the referencing table name
      // and the PKS form the referenced one, except on IDS, which uses st.TABNAME for both.
      pdFncEntry3(53, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, TablesFilter, PD_TYPE_STRING, 0, SqlTag);
      // Adding Support for
      //@@@@@ON_FKS@@@@@ (for foreignkeys)
      //@@@@@ON_PKS@@@@@ (for primarykeys)

      string actualTablesFilter = "";
      string SetTablesFilter = SqlTokenReplaceKey + "ON_FKS";
      string SetTablesFilter1 = SqlTokenReplaceKey + "ON_PKS";
      String rsTableFilter = TablesFilter.Trim();

      if (rsTableFilter.Length < 1)
      {
        // Both markers are stripped because the line may hold either one.
        actualTablesFilter = SqlTag.Replace(SetTablesFilter, "").Replace(SetTablesFilter1, "");
      }
      else
      {
        if (dbs == DbServerType.IDS)
        {
          actualTablesFilter = (" AND st.TABNAME LIKE " + rsTableFilter);
        }
        else if (dbs == DbServerType.LUW)
        {
          // The FKS marker selects the referencing-name column; any other line is treated as the
          // PKS form.
          if (SqlTag.Contains(SetTablesFilter))
          {
            actualTablesFilter = (" AND rc.TABNAME LIKE " + rsTableFilter);
          }
          else
          {
            actualTablesFilter = (" AND rc.REFTABNAME LIKE " + rsTableFilter);
          }
        }
        else if (dbs == DbServerType.OS390)
        {
          if (SqlTag.Contains(SetTablesFilter))
          {
            actualTablesFilter = (" AND RC.TBNAME LIKE " + rsTableFilter);
          }
          else
          {
            actualTablesFilter = (" AND RC.REFTBNAME LIKE " + rsTableFilter);
          }
        }
        else if (dbs == DbServerType.AS400)
        {
          if (SqlTag.Contains(SetTablesFilter))
          {
            actualTablesFilter = (" AND FC.TABLE_NAME LIKE " + rsTableFilter);
          }
          else
          {
            actualTablesFilter = (" AND PC.TABLE_NAME LIKE " + rsTableFilter);
          }
        }
      }
      pdFncExit1(53, 0, PD_TYPE_STRING, 0, actualTablesFilter);
      return actualTablesFilter;
    }
    #region HelperFunctions

    /// <summary>
    /// Looks up this connection's filter settings in DB2ProviderServices.FilterInfoSList, using the
    /// number in the token's fourth comma-separated part as the key. Without such a number, or when
    /// the stored entry is not initialized, default filters are filled in: the default table types,
    /// no object-name patterns, and system schemas excluded.
    /// </summary>
    internal InternalStruct6 GetFilterInfo()
    {
      pdFncEntry(40);

      InternalStruct6 actualStruct = InternalStruct6.GetNew();

      String token = _token; // This is the manifest token
      String separator = ",";
      char[] separators = separator.ToCharArray();
      String[] arrS = token.Split(separators, 5);

      //Number should be in fourth part of the token, which is at index 3
      if (arrS.Length >= 4)
      {
        string number = arrS[3]; // Token part used to identify unique connections
        number = number.Trim();
        if (number.Length > 0)
        {
          // For a token like "LUW, 09.07.0000,0,12,true", the trimmed fourth part gives 12; a
          // non-numeric part makes int.Parse throw FormatException.
          int ConnectionSequenceNumber = int.Parse(number); // int.Parse could throw errors
          // Reads of the shared list are serialized by locking on the list itself.
          lock (DB2ProviderServices.FilterInfoSList)
          {
            actualStruct = DB2ProviderServices.FilterInfoSList[ConnectionSequenceNumber];
          }
        }
      }
      // Only these six fields are defaulted; SchemaFilter and DbNameFilter keep whatever the
      // struct already holds.
      if (!actualStruct.Initialized)
      {
        // Each entry carries a server suffix, so GetTableType turns this default into " 'T' " for
        // LUW, AS400 and OS390 alike, and into an empty list for IDS.
        actualStruct.TableTypesFilter = "T(LUW),T(iSeries),T(zOS)";
        actualStruct.TablesFilter = "";
        actualStruct.ViewsFilter = "";
        actualStruct.ProceduresFilter = "";
        actualStruct.FunctionsFilter = "";
        actualStruct.ExcludeSystemSchemas = true;
      }
      pdFncExit1(40, 0, PD_TYPE_STRING, 0, actualStruct);
      return actualStruct;
    }
    internal String GetTableType(string TableTypesFilter, DbServerType dbs)
    {
      // Entries may carry a server suffix like "T(LUW)", "T(iSeries)" or "T(zOS)";
      // entries without a suffix are used for every server.

      pdFncEntry2(42, PD_TYPE_STRING, 0, TableTypesFilter, PD_TYPE_STRING, 0, dbs);
      // Builds the quoted list placed inside IN ( ... ) by the table-type processors. A suffixed
      // entry naming this server is appended and ends the scan, while a suffixed entry naming
      // another server discards everything gathered so far. For OS390 and the default
      // "T(LUW),T(iSeries),T(zOS)", the first two entries reset the list and the third gives " 'T'
      // ".
      StringBuilder tableAndViewTypesFilter = new StringBuilder("");// V1,V2,V3
      String separator = ",";
      char[] separators = separator.ToCharArray();
      String[] arrS = TableTypesFilter.Split(separators);

      // IDS leaves ServerString empty, so the loop is skipped and the result is an empty list.
      String ServerString = string.Empty;
      if (dbs == DbServerType.LUW)
      {
        ServerString = "LUW";
      }
      else if (dbs == DbServerType.OS390)
      {
        ServerString = "zOS";
      }
      else if (dbs == DbServerType.AS400)
      {
        ServerString = "iSeries";
      }
      if (ServerString != string.Empty)
      {
        bool commaRequired = false; //Dont want to add a comma as the first character in the output string
        foreach (string tablePart in arrS)
        {
          string tP = tablePart.Trim();
          string openParen = "(";
          int dIndex = tP.IndexOf(openParen);
          if (dIndex > 0)
          { // has "(" character preceed the serverkeyword
            // The search starts at the parenthesis, so an index above 0 means the server name
            // follows the "("; "T(LUW)" gives 1 when looking for LUW and -1 when looking for zOS.
            if (tP.Substring(dIndex).IndexOf(ServerString) > 0)
            {
              if (commaRequired)
              {
                tableAndViewTypesFilter.Append(" , ");
              }
              tableAndViewTypesFilter.Append(" '");
              tableAndViewTypesFilter.Append(tP.Substring(0, dIndex).Trim()); // Append 'TABLE_TYPE OR TYPE' without (*)
              tableAndViewTypesFilter.Append("' ");
              break;
            }
            // no match of server for this entry
            tableAndViewTypesFilter = new StringBuilder(""); // Reset the tablestype string, as it fails to get added
            commaRequired = false;
          }
          else
          { // add without checking series, as it dont have (LUW/zOS/iSeries)
            // Entries without a suffix are added for every server; "T,V" on LUW yields " 'T'  ,
            // 'V' ", and empty entries are skipped.
            if (tP != "") // dont append to an already empty string
            {
              if (commaRequired)
              {
                tableAndViewTypesFilter.Append(" , ");
              }
              tableAndViewTypesFilter.Append(" '" + tP + "' ");
              commaRequired = true;
            }
          }
        }

      }
      pdFncExit1(42, 0, PD_TYPE_STRING, 0, tableAndViewTypesFilter);
      return tableAndViewTypesFilter.ToString();
    }

    /// <summary>
    /// WH_VIE lines keep their text, minus the marker, only when IsWhereClauseForView says a view
    /// condition follows; otherwise the line becomes empty.
    /// </summary>
    internal string ProcessWhereClauseTag_View(DbServerType dbs, string SchemaName, string ViewsFilter, bool ExcludeSystemSchemas, string SqlTag)
    {
      pdFncEntry5(43, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_STRING, 0, ViewsFilter, PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag);
      string wereaseString = "";
      string SetSchemaFilter = SqlTokenReplaceKey + "WH_VIE";

      if (IsWhereClauseForView(dbs, SchemaName, ViewsFilter, ExcludeSystemSchemas))
      {
        wereaseString = SqlTag.Replace(SetSchemaFilter, "");
      }
      else
      {
        wereaseString = "";
      }
      pdFncExit1(43, 0, PD_TYPE_STRING, 0, wereaseString);
      return wereaseString;
    }
    /// <summary>
    /// WH_TCL lines survive only if a schema filter, a table pattern or system-schema exclusion
    /// will add a condition after them; with none of the three the line is emptied. This holds for
    /// every server kind.
    /// </summary>
    internal string ProcessWhereClauseTag_TableColumns(DbServerType dbs, string SchemaName, string TablesFilter, bool ExcludeSystemSchemas, string SqlTag)
    {
      pdFncEntry5(63, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_STRING, 0, TablesFilter, PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag);
      string wereaseString = "";
      string SetSchemaFilter = SqlTokenReplaceKey + "WH_TCL";

      if (SchemaName.Length > 0 || TablesFilter.Trim().Length > 0 || ExcludeSystemSchemas)
      {
        wereaseString = SqlTag.Replace(SetSchemaFilter, "");
      }
      else
      {
        wereaseString = "";
      }
      pdFncExit1(63, 0, PD_TYPE_STRING, 0, wereaseString);
      return wereaseString;
    }
    /// <summary>
    /// Same rule for WH_VCL, with the view pattern in place of the table pattern.
    /// </summary>
    internal string ProcessWhereClauseTag_ViewColumns(DbServerType dbs, string SchemaName, string ViewsFilter, bool ExcludeSystemSchemas, string SqlTag)
    {
      pdFncEntry5(64, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_STRING, 0, ViewsFilter, PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag);
      string wereaseString = "";
      string SetSchemaFilter = SqlTokenReplaceKey + "WH_VCL";

      if (SchemaName.Length > 0 || ViewsFilter.Trim().Length > 0 || ExcludeSystemSchemas)
      {
        wereaseString = SqlTag.Replace(SetSchemaFilter, "");
      }
      else
      {
        wereaseString = "";
      }
      pdFncExit1(64, 0, PD_TYPE_STRING, 0, wereaseString);
      return wereaseString;
    }

    //Where Clause 1) Constraints
    internal string ProcessWhereClauseTag_SConstraintColumns(DbServerType dbs, string SchemaName, string TablesFilter, bool ExcludeSystemSchemas, string SqlTag)
    {
      // WH_C_C lines appear only for LUW, OS390 and AS400, and only when a schema, pattern or
      // exclusion condition exists; IDS always gets an empty line.
      pdFncEntry5(59, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_STRING, 0, TablesFilter, PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag);
      string wereaseString = "";
      string SetSchemaFilter = SqlTokenReplaceKey + "WH_C_C";

      // Prireria does not use this Tag.
      if ((dbs == DbServerType.LUW || dbs == DbServerType.OS390 ||
            dbs == DbServerType.AS400)
            && (SchemaName.Length > 0 || ExcludeSystemSchemas || TablesFilter.Trim().Length > 0))
      {
        wereaseString = SqlTag.Replace(SetSchemaFilter, "");
      }
      else
      {
        wereaseString = "";
      }
      pdFncExit1(59, 0, PD_TYPE_STRING, 0, wereaseString);
      return wereaseString;
    }
    internal string ProcessWhereClauseTag_SConstraints(DbServerType dbs, string SchemaName, string TablesFilter, bool ExcludeSystemSchemas, string SqlTag)
    {
      // WH_CON lines survive only on OS390 with a schema, pattern or exclusion condition; every
      // other server gets an empty line.
      pdFncEntry5(60, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_STRING, 0, TablesFilter, PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag);
      string wereaseString = "";
      string SetSchemaFilter = SqlTokenReplaceKey + "WH_CON";

      if (dbs == DbServerType.OS390 &&
            (SchemaName.Length > 0 || ExcludeSystemSchemas || TablesFilter.Trim().Length > 0))
      {
        wereaseString = SqlTag.Replace(SetSchemaFilter, "");
      }
      else
      {
        wereaseString = "";
      }
      pdFncExit1(60, 0, PD_TYPE_STRING, 0, wereaseString);
      return wereaseString;
    }
    internal string ProcessWhereClauseTag_SCheckConstraints(DbServerType dbs, string SchemaName, string TablesFilter, bool ExcludeSystemSchemas, string SqlTag)
    {
      // WH_CHC lines follow the same OS390-only rule as WH_CON.
      pdFncEntry5(61, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_STRING, 0, TablesFilter, PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag);
      string wereaseString = "";
      string SetSchemaFilter = SqlTokenReplaceKey + "WH_CHC";

      if (dbs == DbServerType.OS390 &&
            (SchemaName.Length > 0 || ExcludeSystemSchemas || TablesFilter.Trim().Length > 0))
      {
        wereaseString = SqlTag.Replace(SetSchemaFilter, "");
      }
      else
      {
        wereaseString = "";
      }
      pdFncExit1(61, 0, PD_TYPE_STRING, 0, wereaseString);
      return wereaseString;
    }
    internal string ProcessWhereClauseTag_SForeignKeyConstraints(DbServerType dbs, string SchemaName, string TablesFilter, bool ExcludeSystemSchemas, string SqlTag)
    {
      // WH_FKC lines survive on LUW and OS390, the two servers whose FKC clauses can start without
      // AND.
      pdFncEntry5(62, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_STRING, 0, TablesFilter, PD_TYPE_BOOL, 0, ExcludeSystemSchemas, PD_TYPE_STRING, 0, SqlTag);
      string wereaseString = "";
      string SetSchemaFilter = SqlTokenReplaceKey + "WH_FKC";

      if ((dbs == DbServerType.LUW || dbs == DbServerType.OS390)
            && (SchemaName.Length > 0 || ExcludeSystemSchemas || TablesFilter.Trim().Length > 0))
      {
        wereaseString = SqlTag.Replace(SetSchemaFilter, "");
      }
      else
      {
        wereaseString = "";
      }
      pdFncExit1(62, 0, PD_TYPE_STRING, 0, wereaseString);
      return wereaseString;
    }

    /// <summary>
    /// True only for LUW and AS400 when a schema filter, view pattern or system-schema exclusion
    /// exists; these are the servers whose view schema clause carries no leading AND.
    /// </summary>
    internal bool IsWhereClauseForView(DbServerType dbs, string SchemaName, string ViewsFilter, bool ExcludeSystemSchemas)
    {
      pdFncEntry4(43, PD_TYPE_STRING, 0, dbs, PD_TYPE_STRING, 0, SchemaName, PD_TYPE_STRING, 0, ViewsFilter, PD_TYPE_BOOL, 0, ExcludeSystemSchemas);
      bool wereaseString = false;

      if ((dbs == DbServerType.LUW || dbs == DbServerType.AS400)
            && (SchemaName.Length > 0 || ExcludeSystemSchemas || ViewsFilter.Trim().Length > 0))
      {
        wereaseString = true;
      }
      else
      {
        wereaseString = false;
      }
      pdFncExit1(43, 0, PD_TYPE_BOOL, 0, wereaseString);
      return wereaseString;
    }

    /// <summary>
    /// Static loader used for the provider manifest and the mapping resource. It is static because
    /// GetProviderManifest calls it before the instance exists, and it parses the embedded resource
    /// as it is, without marker substitution.
    /// </summary>
    internal static XmlReader GetXmlResource(string resourceName)
    {
      pdFncEntry1(20, PD_TYPE_STRING, 0, resourceName == null ? "" : resourceName); // DB2TraceNEW
      var executingAssembly = Assembly.GetExecutingAssembly();
      Stream resourceStream = executingAssembly.GetManifestResourceStream(resourceName);
      pdFncExit(20); // DB2TraceNEW
      return XmlReader.Create(resourceStream);
    }

    /// <summary>
    /// Each StoreSupports method consults DB2Connection.ServerSupports when the token carried a
    /// nonzero bitmask and applies a fixed rule otherwise; here the fallback grants boolean only to
    /// IDS.
    /// </summary>
    internal bool StoreSupportsBoolean()
    {
      if (serverSupportBitMask1 != (ulong)0)
      {
        return DB2Connection.ServerSupports(serverSupportBitMask1, DB2ServerFeatures.Boolean);
      }
      else
      {
        return m_bIDS; // Prireria
      }
    }

    /// <summary>
    /// Fallback: AS400 always, OS390 from major 9, LUW and IDS never. Under the fallback, binary
    /// and varbinary store types therefore throw in GetEdmType for LUW and IDS.
    /// </summary>
    internal bool StoreSupportsBinary()
    {
      if (serverSupportBitMask1 != (ulong)0)
      {
        return DB2Connection.ServerSupports(serverSupportBitMask1, DB2ServerFeatures.Binary);
      }
      else
      {
        return  m_bAS400 || (m_bOS390 && m_majorVersion >= 9);
      }
    }

    /// <summary>
    /// Fallback: LUW and OS390 from major 9; AS400 and IDS never.
    /// </summary>
    internal bool StoreSupportsXml()
    {
      if (serverSupportBitMask1 != (ulong)0)
      {
        return DB2Connection.ServerSupports(serverSupportBitMask1, DB2ServerFeatures.XML);
      }
      else
      {
        return (m_bLUW || m_bOS390) && m_majorVersion >= 9;
      }
    }

    /// <summary>
    /// &amp;&amp; binds tighter than ||, so the fallback is IDS, or LUW below major 9.
    /// </summary>
    internal bool StoreSupportsDatalink()
    {
      if (serverSupportBitMask1 != (ulong)0)
      {
        return DB2Connection.ServerSupports(serverSupportBitMask1, DB2ServerFeatures.Datalink);
      }
      else
      {
        return m_bIDS || m_bLUW && m_majorVersion < 9;
      }
    }

    /// <summary>
    /// Fallback: every server except OS390 below major 9.
    /// </summary>
    internal bool StoreSupportsBigint()
    {
      if (serverSupportBitMask1 != (ulong)0)
      {
        return DB2Connection.ServerSupports(serverSupportBitMask1, DB2ServerFeatures.Bigint);
      }
      else
      {
        return !(m_bOS390 && m_majorVersion < 9);
      }
    }

    /// <summary>
    /// Fallback: OS390 from major 9, and LUW from 9.5, so LUW 9.1 gives false and LUW 9.7 gives
    /// true.
    /// </summary>
    internal bool StoreSupportsDecfloat()
    {
      if (serverSupportBitMask1 != (ulong)0)
      {
        return DB2Connection.ServerSupports(serverSupportBitMask1, DB2ServerFeatures.Decfloat);
      }
      else
      {
        return (m_bOS390 && m_majorVersion >= 9) || (m_bLUW && (m_majorVersion > 9 || m_majorVersion == 9 && m_minorVersion >= 5));
      }
    }

    /// <summary>
    /// Fallback is true for AS400 below major 6, for IDS, and for OS390 up to major 8.
    /// </summary>
    internal bool StoreSupportsRowNumberSyntax()
    {
      if (serverSupportBitMask1 != (ulong)0)
      {
        return DB2Connection.ServerSupports(serverSupportBitMask1, DB2ServerFeatures.RowNumberSyntax);
      }
      else
      {
        return (m_bAS400 && m_majorVersion < 6) || m_bIDS || (m_bOS390 && m_majorVersion <= 8);
      }
    }

    /// <summary>
    /// Fallback is true for IDS and for OS390 up to major 8.
    /// </summary>
    internal bool StoreSupportsIntersectAndExcept()
    {
      if (serverSupportBitMask1 != (ulong)0)
      {
        return DB2Connection.ServerSupports(serverSupportBitMask1, DB2ServerFeatures.IntersectAndExcept);
      }
      else
      {
        return m_bIDS || (m_bOS390 && m_majorVersion <= 8);
      }
    }

    /// <summary>
    /// Fallback is true only for OS390 above major 9; otherwise GetEdmType and GetStoreType throw
    /// for zoned timestamps.
    /// </summary>
    internal bool StoreSupportsTimestampWithTimezone()
    {
      if (serverSupportBitMask1 != (ulong)0)
      {
        return DB2Connection.ServerSupports(serverSupportBitMask1, DB2ServerFeatures.TimestampWithTimezone);
      }
      else
      {
        return m_bOS390 && m_majorVersion > 9;
      }
    }

    /// <summary>
    /// LIKE escaping is always reported as supported, with the backslash as escape character, which
    /// is also the character EscapeLikeArgument inserts.
    /// </summary>
    public override bool SupportsEscapingLikeArgument(out char escapeCharacter)
    {
      escapeCharacter = likeEscapeCharacter;
      return true;
    }

    /// <summary>
    /// Doubles backslashes first, then escapes % and _. The order matters, because doubling the
    /// backslashes last would also double the ones just added. For example, a_b%\ becomes a\_b\%\\.
    /// </summary>
    public override string EscapeLikeArgument(string argument)
    {
      pdApiEntry1(45, PD_TYPE_STRING, 0, argument == null ? "" : argument); // DB2TraceNEW

      var sb = new StringBuilder(argument);
      sb.Replace(likeEscapeString, likeEscapeString + likeEscapeString);
      sb.Replace("%", likeEscapeString + "%");
      sb.Replace("_", likeEscapeString + "_");

      pdApiExit1(45, 0, PD_TYPE_STRING, 0, sb); // DB2TraceNEW
      return sb.ToString();
    }

    /// <summary>
    /// Facet readers shared by GetEdmType and GetStoreType. Each returns false and leaves the out
    /// value at 0 when the facet is missing, unbounded or null.
    /// </summary>
    private class TypeHelpers
    {
      /// <summary>
      /// Extract precision from the given TypeUsage.
      /// Returns false if the type does not have a bounded precision.
      /// </summary>
      /// <param name="tu">TypeUsage</param>
      public static bool TryGetPrecision(TypeUsage tu, out byte precision)
      {
        DB2ProviderManifest.pdApiEntry1(46, PD_TYPE_STRING, 0, tu); // DB2TraceNEW
        Facet precisionFacet;
        bool result = false;
        precision = 0;
        if (tu.Facets.TryGetValue(DbProviderManifest.PrecisionFacetName, false /* ignore case */ ,
                                  out precisionFacet)) {
          if (!precisionFacet.IsUnbounded && precisionFacet.Value != null)
          {
            // The cast unboxes, so the facet value must be a boxed byte.
            precision = (byte)precisionFacet.Value;
            DB2ProviderManifest.pdApiData1(46, (uint)10, PD_TYPE_HEXDUMP, 0, precision);
            result = true;
          }
        }
        DB2ProviderManifest.pdApiExit1(46, 0, PD_TYPE_BOOL, 0, result); // DB2TraceNEW
        return result;
      }

      /// <summary>
      /// Extract maximum length from a TypeUsage; returns false if the type does not have a bounded maximum length
      /// </summary>
      /// <param name="tu"></param>
      /// <returns></returns>
      public static bool TryGetMaxLength(TypeUsage tu, out int maxLength)
      {
        DB2ProviderManifest.pdApiEntry1(47, PD_TYPE_STRING, 0, tu); // DB2TraceNEW
        Facet maxLengthFacet;
        bool result = false;
        maxLength = 0;

        if (tu.Facets.TryGetValue(DbProviderManifest.MaxLengthFacetName, false /* ignore case */ ,
                                  out maxLengthFacet)) {
          if (!maxLengthFacet.IsUnbounded && maxLengthFacet.Value != null)
          {
            // The cast unboxes, so the facet value must be a boxed int.
            maxLength = (int)maxLengthFacet.Value;
            DB2ProviderManifest.pdApiData1(47, (uint)10, PD_TYPE_HEXDUMP, 0, maxLength);
            result = true;
          }
        }

        DB2ProviderManifest.pdApiExit1(47, 0, PD_TYPE_BOOL, 0, result); // DB2TraceNEW
        return result;
      }

      /// <summary>
      /// Extract scale from the given TypeUsage.
      /// Returns false if the type does not have a bounded scale.
      /// </summary>
      /// <param name="tu">TypeUsage</param>
      public static bool TryGetScale(TypeUsage tu, out byte scale)
      {
        DB2ProviderManifest.pdApiEntry1(48, PD_TYPE_STRING, 0, tu); // DB2TraceNEW
        Facet scaleFacet;
        bool result = false;
        scale = 0;
        if (tu.Facets.TryGetValue(DbProviderManifest.ScaleFacetName, false /* ignore case */ ,
                                  out scaleFacet)) {
          if (!scaleFacet.IsUnbounded && scaleFacet.Value != null)
          {
            // As with precision, the scale facet value must be a boxed byte for this unbox to
            // succeed.
            scale = (byte)scaleFacet.Value;
            DB2ProviderManifest.pdApiData1(48, (uint)10, PD_TYPE_HEXDUMP, 0, scale);
            result = true;
          }
        }
        DB2ProviderManifest.pdApiExit1(48, 0, PD_TYPE_BOOL, 0, result); // DB2TraceNEW
        return result;
      }
    }

    /// <summary>
    /// Server kinds passed from GetStoreSchemaDescription to GetXmlResource and on to every
    /// processor, which picks catalog column names by these values.
    /// </summary>
    internal enum DbServerType
    {
      AS400 = 1,
      IDS = 2,
      LUW = 3,
      OS390 = 4,
    }
    #endregion
    #region Trace Functions

    /// <summary>
    /// Category codes packed into trace IDs: the pdApi wrappers use the external value 3 and the
    /// pdFnc wrappers the internal value 2.
    /// </summary>
    internal static uint ECF_ID_CAT_INTERNAL_API = 2;
    internal static uint ECF_ID_CAT_EXTERNAL_API = 3;

    // DB2 Engine SubComponents
    internal static uint PROD_DB2 = 3;

    internal static uint SQLT_EF = 193;

    // ECF ID Packing constants
    internal static uint ECF_ID_CAT_SHIFT = 16;
    /// <summary>
    /// Bit offsets for packing: category at bit 16, component at 19 and product at 27, with the
    /// function number in the low bits.
    /// </summary>
    internal static uint   ECF_ID_COMP_SHIFT = 19;
    internal static uint ECF_ID_PROD_SHIFT = 27;

    // Type ID
    internal static uint PD_TYPE_BOOL = 34;
    /// <summary>
    /// Type tags passed with each traced data item so DB2Trace knows how to record it.
    /// </summary>
    internal static uint PD_TYPE_STRING = 6;              //SqlLen = signed
    internal static uint PD_TYPE_SINT = 13;           // Signed Integer
    internal static uint PD_TYPE_UINT = 3;            // Unsigned Integer
    internal static uint PD_TYPE_PTR = 1;              //SqlLen = any integer >=0
    internal static uint PD_TYPE_HEXDUMP = 4;
    internal static uint PD_TYPE_DECIMAL = 35;
    internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 178257923;

    /// <summary>
    /// Combines the fields with OR, so they stay distinct only while each value fits below the next
    /// shift. EF_API_ID(11) is 11 | 3&lt;&lt;16 | 193&lt;&lt;19 | 3&lt;&lt;27 = 0x1E0B000B.
    /// </summary>
    internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func)
    {
      return (func | (cat << (int)ECF_ID_CAT_SHIFT) | (comp << (int)ECF_ID_COMP_SHIFT) | (prod << (int)ECF_ID_PROD_SHIFT));
    }

    /// <summary>
    /// Used by every pdApi wrapper to build its ID.
    /// </summary>
    internal static uint EF_API_ID(uint fnc)
    {
      return ECF_ID_PACK(PROD_DB2, SQLT_EF, ECF_ID_CAT_EXTERNAL_API, fnc);
    }

    /// <summary>
    /// Used by the pdFnc wrappers to build IDs with the internal category.
    /// </summary>
    internal static uint EF_FNC_ID(uint fnc)
    {
      return ECF_ID_PACK(PROD_DB2, SQLT_EF, ECF_ID_CAT_INTERNAL_API, fnc);
    }

    /// <summary>
    /// Every wrapper checks this first, so nothing is forwarded to DB2Trace when tracing is off.
    /// Callers still evaluate their arguments, such as the null-to-empty conversions passed in.
    /// </summary>
    internal static bool isTraceOn()
    {
      return DB2Trace.IsTraceOn(SQLT_EF);
    }

    internal static void pdApiEntry(uint fnc)
    {
      if (isTraceOn())
      {
        DB2Trace.PDEntry(EF_API_ID(fnc));
      }
    }

    internal static void pdApiEntry1(uint fnc, uint t1, int s1, Object d1)
    {
      if (isTraceOn())
      {
        DB2Trace.PDEntry1(EF_API_ID(fnc), t1, s1, d1);
      }
    }

    internal static void pdApiEntry2(uint fnc, uint t1, int s1, Object d1, uint t2, int s2, Object d2)
    {
      if (isTraceOn())
      {
        DB2Trace.PDEntry2(EF_API_ID(fnc), t1, s1, d1, t2, s2, d2);
      }
    }

    internal static void pdApiEntry3(uint fnc, uint t1, int s1, Object d1, uint t2, int s2, Object d2, uint t3, int s3, Object d3)
    {
      if (isTraceOn())
      {
        DB2Trace.PDEntry3(EF_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3);
      }
    }

    internal static void pdApiEntry4(uint fnc, uint t1, int s1, Object d1, uint t2, int s2, Object d2, uint t3, int s3, Object d3, uint t4, int s4, Object d4)
    {
      if (isTraceOn())
      {
        DB2Trace.PDEntry4(EF_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
      }
    }

    internal static void pdApiEntry5(uint fnc, uint t1, int s1, Object d1, uint t2, int s2, Object d2, uint t3, int s3, Object d3, uint t4, int s4, Object d4, uint t5, int s5, Object d5)
    {
      if (isTraceOn())
      {
        DB2Trace.PDEntry5(EF_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
      }
    }

    internal static void pdApiEntry7(uint fnc, uint t1, int s1, Object d1, uint t2, int s2, Object d2, uint t3, int s3, Object d3, uint t4, int s4, Object d4, uint t5, int s5, Object d5, uint t6, int s6, Object d6, uint t7, int s7, Object d7)
    {
      if (isTraceOn())
      {
        DB2Trace.PDEntry7(EF_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5, t6, s6, d6, t7, s7, d7);
      }
    }

    /// <summary>
    /// Exit records carry return code 0 and an empty backtrace; pdApiExitRC passes a caller-given
    /// code instead.
    /// </summary>
    internal static void pdApiExit(uint fnc)
    {
      if (isTraceOn())
      {
        ulong backtrace = 0UL;
        DB2Trace.PDExit(EF_API_ID(fnc), 0, backtrace);
      }
    }

    internal static void pdApiExitRC(uint fnc, int rc)
    {
      if (isTraceOn())
      {
        ulong backtrace = 0UL;
        DB2Trace.PDExit(EF_API_ID(fnc), rc, backtrace);
      }
    }

    internal static void pdApiExit1(uint fnc, int rc, uint t1, int s1, Object d1)
    {
      if (isTraceOn())
      {
        ulong backtrace = 0UL;
        DB2Trace.PDExit1(EF_API_ID(fnc), rc, backtrace, t1, s1, d1);
      }
    }

    internal static void pdApiExit2(uint fnc, int rc, uint t1, int s1, Object d1, uint t2, int s2, Object d2)
    {
      if (isTraceOn())
      {
        ulong backtrace = 0UL;
        DB2Trace.PDExit2(EF_API_ID(fnc), rc, backtrace, t1, s1, d1, t2, s2, d2);
      }
    }

    internal static void pdApiExit3(uint fnc, int rc, uint t1, int s1, Object d1, uint t2, int s2, Object d2, uint t3, int s3, Object d3)
    {
      if (isTraceOn())
      {
        ulong backtrace = 0UL;
        DB2Trace.PDExit3(EF_API_ID(fnc), rc, backtrace, t1, s1, d1, t2, s2, d2, t3, s3, d3);
      }
    }

    /// <summary>
    /// Record a data item within a DB2 API. Records with a single element
    /// </summary>
    /// <param name="fnc">Function identifier</param>
    /// <param name="probe">Probe in the function</param>
    /// <param name="t1">Type of first data item</param>
    /// <param name="s1">Size of first data item</param>
    /// <param name="d1">First Data Item</param>
    internal static void pdApiData1(uint fnc, uint probe, uint t1, int s1, Object d1)
    {
      if (isTraceOn())
      {
        DB2Trace.PDData1(EF_API_ID(fnc), probe, t1, s1, d1);
      }
    }

    /// <summary>
    /// Record data items within a DB2 API. Records with two elements
    /// </summary>
    /// <param name="fnc">Function identifier</param>
    /// <param name="probe">Probe in the function</param>
    /// <param name="t1">Type of first data item</param>
    /// <param name="s1">Size of first data item</param>
    /// <param name="d1">First Data Item</param>
    /// <param name="t2">Type of second data item</param>
    /// <param name="s2">Size of second data item</param>
    /// <param name="d2">Second Data Item</param>
    internal static void pdApiData2(uint fnc, uint probe, uint t1, int s1, Object d1, uint t2, int s2, Object d2)
    {
      if (isTraceOn())
      {
        DB2Trace.PDData2(EF_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
      }
    }

    /// <summary>
    /// Record data items within a DB2 API. Records with three elements
    /// </summary>
    /// <param name="fnc">Function identifier</param>
    /// <param name="probe">Probe in the function</param>
    /// <param name="t1">Type of first data item</param>
    /// <param name="s1">Size of first data item</param>
    /// <param name="d1">First Data Item</param>
    /// <param name="t2">Type of second data item</param>
    /// <param name="s2">Size of second data item</param>
    /// <param name="d2">Second Data Item</param>
    /// <param name="t3">Type of third data item</param>
    /// <param name="s3">Size of third data item</param>
    /// <param name="d3">Third Data Item</param>
    internal static void pdApiData3(uint fnc, uint probe, uint t1, int s1, Object d1, uint t2, int s2, Object d2, uint t3, int s3, Object d3)
    {
      if (isTraceOn())
      {
        DB2Trace.PDData3(EF_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
      }
    }

    /// <summary>
    /// Record data items within a DB2 API. Records with four elements
    /// </summary>
    /// <param name="fnc">Function identifier</param>
    /// <param name="probe">Probe in the function</param>
    /// <param name="t1">Type of first data item</param>
    /// <param name="s1">Size of first data item</param>
    /// <param name="d1">First Data Item</param>
    /// <param name="t2">Type of second data item</param>
    /// <param name="s2">Size of second data item</param>
    /// <param name="d2">Second Data Item</param>
    /// <param name="t3">Type of third data item</param>
    /// <param name="s3">Size of third data item</param>
    /// <param name="d3">Third Data Item</param>
    /// <param name="t4">Type of fourth data item</param>
    /// <param name="s4">Size of fourth data item</param>
    /// <param name="d4">Fourth Data Item</param>
    internal static void pdApiData4(uint fnc, uint probe, uint t1, int s1, Object d1, uint t2, int s2, Object d2, uint t3, int s3, Object d3, uint t4, int s4, Object d4)
    {
      if (isTraceOn())
      {
        DB2Trace.PDData4(EF_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
      }
    }

    internal static void pdFncEntry(uint fnc)
    {
      if (isTraceOn())
      {
        DB2Trace.PDEntry(EF_FNC_ID(fnc));
      }
    }

    /// <summary>
    /// Record entry into an internal DB2 function. Records one optional element
    /// </summary>
    /// <param name="fnc">Function identifier</param>
    /// <param name="t1">Type of the optional data item</param>
    /// <param name="s1">Size of the optional data item</param>
    /// <param name="oData1">The optional data item</param>
    internal static void pdFncEntry1(uint fnc, uint t1, int s1, Object oData1)
    {
      if (isTraceOn())
      {
        DB2Trace.PDEntry1(EF_FNC_ID(fnc), t1, s1, oData1);
      }
    }

    /// <summary>
    /// Record entry into an internal DB2 function. Records two optional elements
    /// </summary>
    /// <param name="fnc">Function identifier</param>
    /// <param name="t1">Type of the first optional data item</param>
    /// <param name="s1">Size of the first optional data item</param>
    /// <param name="oData1">The first optional data item</param>
    /// <param name="t2">Type of the second optional data item</param>
    /// <param name="s2">Size of the second optional data item</param>
    /// <param name="oData2">The second optional data item</param>
    internal static void pdFncEntry2(uint fnc, uint t1, int s1, Object oData1, uint t2, int s2, Object oData2)
    {
      if (isTraceOn())
      {
        DB2Trace.PDEntry2(EF_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2);
      }
    }

    /// <summary>
    /// Record entry into an internal DB2 function. Records three optional elements
    /// </summary>
    /// <param name="fnc">Function identifier</param>
    /// <param name="t1">Type of the first optional data item</param>
    /// <param name="s1">Size of the first optional data item</param>
    /// <param name="oData1">The first optional data item</param>
    /// <param name="t2">Type of the second optional data item</param>
    /// <param name="s2">Size of the second optional data item</param>
    /// <param name="oData2">The second optional data item</param>
    /// <param name="t3">Type of the third optional data item</param>
    /// <param name="s3">Size of the third optional data item</param>
    /// <param name="oData3">The third optional data item</param>
    internal static void pdFncEntry3(uint fnc, uint t1, int s1, Object oData1, uint t2, int s2, Object oData2, uint t3, int s3, Object oData3)
    {
      if (isTraceOn())
      {
        DB2Trace.PDEntry3(EF_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3);
      }
    }

    /// <summary>
    /// Record entry into an internal DB2 function. Records four optional elements
    /// </summary>
    /// <param name="fnc">Function identifier</param>
    /// <param name="t1">Type of the first optional data item</param>
    /// <param name="s1">Size of the first optional data item</param>
    /// <param name="oData1">The first optional data item</param>
    /// <param name="t2">Type of the second optional data item</param>
    /// <param name="s2">Size of the second optional data item</param>
    /// <param name="oData2">The second optional data item</param>
    /// <param name="t3">Type of the third optional data item</param>
    /// <param name="s3">Size of the third optional data item</param>
    /// <param name="oData3">The third optional data item</param>
    /// <param name="t4">Type of the fourth optional data item</param>
    /// <param name="s4">Size of the fourth optional data item</param>
    /// <param name="oData4">The fourth optional data item</param>
    internal static void pdFncEntry4(uint fnc, uint t1, int s1, Object oData1, uint t2, int s2, Object oData2, uint t3, int s3, Object oData3, uint t4, int s4, Object oData4)
    {
      if (isTraceOn())
      {
        DB2Trace.PDEntry4(EF_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4);
      }
    }

    /// <summary>
    /// Record entry into an internal DB2 function. Records five optional elements
    /// </summary>
    /// <param name="fnc">Function identifier</param>
    /// <param name="t1">Type of the first optional data item</param>
    /// <param name="s1">Size of the first optional data item</param>
    /// <param name="oData1">The first optional data item</param>
    /// <param name="t2">Type of the second optional data item</param>
    /// <param name="s2">Size of the second optional data item</param>
    /// <param name="oData2">The second optional data item</param>
    /// <param name="t3">Type of the third optional data item</param>
    /// <param name="s3">Size of the third optional data item</param>
    /// <param name="oData3">The third optional data item</param>
    /// <param name="t4">Type of the fourth optional data item</param>
    /// <param name="s4">Size of the fourth optional data item</param>
    /// <param name="oData4">The fourth optional data item</param>
    /// <param name="t5">Type of the fifth optional data item</param>
    /// <param name="s5">Size of the fifth optional data item</param>
    /// <param name="oData5">The fifth optional data item</param>
    internal static void pdFncEntry5(uint fnc, uint t1, int s1, Object oData1, uint t2, int s2, Object oData2, uint t3, int s3, Object oData3, uint t4, int s4, Object oData4, uint t5, int s5, Object oData5)
    {
      if (isTraceOn())
      {
        DB2Trace.PDEntry5(EF_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4, t5, s5, oData5);
      }
    }

    /// <summary>
    /// Internal-function exit with return code 0 and an empty backtrace, paired with the pdFncEntry
    /// call that used the same function number.
    /// </summary>
    internal static void pdFncExit(uint fnc)
    {
      if (isTraceOn())
      {
        ulong backtrace = 0UL;
        DB2Trace.PDExit(EF_FNC_ID(fnc), 0, backtrace);
      }
    }

    internal static void pdFncExitRC(uint fnc, int rc)
    {
      if (isTraceOn())
      {
        ulong backtrace = 0UL;
        DB2Trace.PDExit(EF_FNC_ID(fnc), rc, backtrace);
      }
    }

    internal static void pdFncExit1(uint fnc, int rc, uint t1, int s1, Object d1)
    {
      if (isTraceOn())
      {
        ulong backtrace = 0UL;
        DB2Trace.PDExit1(EF_FNC_ID(fnc), rc, backtrace, t1, s1, d1);
      }
    }

    internal static void pdFncExit2(uint fnc, int rc, uint t1, int s1, Object d1, uint t2, int s2, Object d2)
    {
      if (isTraceOn())
      {
        ulong backtrace = 0UL;
        DB2Trace.PDExit2(EF_FNC_ID(fnc), rc, backtrace, t1, s1, d1, t2, s2, d2);
      }
    }

    /// <summary>
    /// Record details of a function as it runs. Records only a probe
    /// </summary>
    /// <param name="fnc">Function identifier</param>
    /// <param name="probe">Probe in the function</param>
    internal static void pdFncData(uint fnc, uint probe)
    {
      // Logs a fixed string so a probe can be recorded without any data.
      if (isTraceOn())
      {
        DB2Trace.PDData1(EF_FNC_ID(fnc), probe, PD_TYPE_STRING, 0, "PROBE ONLY");
      }
    }

    /// <summary>
    /// Record data within an internal DB2 function. Records a probe and one element
    /// </summary>
    /// <param name="fnc">Function identifier</param>
    /// <param name="probe">Probe in the function</param>
    /// <param name="t1">Type of data item</param>
    /// <param name="s1">Size of the data item</param>
    /// <param name="d1">Data item</param>
    internal static void pdFncData1(uint fnc, uint probe, uint t1, int s1, Object d1)
    {
      if (isTraceOn())
      {
        DB2Trace.PDData1(EF_FNC_ID(fnc), probe, t1, s1, d1);
      }
    }

    /// <summary>
    /// Record data within an internal DB2 function. Records a probe and two elements
    /// </summary>
    /// <param name="fnc">Function identifier</param>
    /// <param name="probe">Probe in the function</param>
    /// <param name="t1">Type of the first data item</param>
    /// <param name="s1">Size of the first data item</param>
    /// <param name="d1">First data item</param>
    /// <param name="t2">Type of the second data item</param>
    /// <param name="s2">Size of the second data item</param>
    /// <param name="d2">Second data item</param>
    internal static void pdFncData2(uint fnc, uint probe, uint t1, int s1, Object d1, uint t2, int s2, Object d2)
    {
      if (isTraceOn())
      {
        DB2Trace.PDData2(EF_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
      }
    }

    /// <summary>
    /// Record data within an internal DB2 function. Records a probe and three elements
    /// </summary>
    /// <param name="fnc">Function identifier</param>
    /// <param name="probe">Probe in the function</param>
    /// <param name="t1">Type of the first data item</param>
    /// <param name="s1">Size of the first data item</param>
    /// <param name="d1">First data item</param>
    /// <param name="t2">Type of the second data item</param>
    /// <param name="s2">Size of the second data item</param>
    /// <param name="d2">Second data item</param>
    /// <param name="t3">Type of the third data item</param>
    /// <param name="s3">Size of the third data item</param>
    /// <param name="d3">Third data item</param>
    internal static void pdFncData3(uint fnc, uint probe, uint t1, int s1, Object d1, uint t2, int s2, Object d2, uint t3, int s3, Object d3)
    {
      if (isTraceOn())
      {
        DB2Trace.PDData3(EF_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
      }
    }

    /// <summary>
    /// Record data within an internal DB2 function. Records a probe and four elements
    /// </summary>
    /// <param name="fnc">Function identifier</param>
    /// <param name="probe">Probe in the function</param>
    /// <param name="t1">Type of the first data item</param>
    /// <param name="s1">Size of the first data item</param>
    /// <param name="d1">First data item</param>
    /// <param name="t2">Type of the second data item</param>
    /// <param name="s2">Size of the second data item</param>
    /// <param name="d2">Second data item</param>
    /// <param name="t3">Type of the third data item</param>
    /// <param name="s3">Size of the third data item</param>
    /// <param name="d3">Third data item</param>
    /// <param name="t4">Type of the fourth data item</param>
    /// <param name="s4">Size of the fourth data item</param>
    /// <param name="d4">Forth data item</param>
    internal static void pdFncData4(uint fnc, uint probe, uint t1, int s1, Object d1, uint t2, int s2, Object d2, uint t3, int s3, Object d3, uint t4, int s4, Object d4)
    {
      if (isTraceOn())
      {
        DB2Trace.PDData4(EF_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
      }
    }

    /// <summary>
    /// Record data within an internal DB2 function. Records a probe and five elements
    /// </summary>
    /// <param name="fnc">Function identifier</param>
    /// <param name="probe">Probe in the function</param>
    /// <param name="t1">Type of the first data item</param>
    /// <param name="s1">Size of the first data item</param>
    /// <param name="d1">First data item</param>
    /// <param name="t2">Type of the second data item</param>
    /// <param name="s2">Size of the second data item</param>
    /// <param name="d2">Second data item</param>
    /// <param name="t3">Type of the third data item</param>
    /// <param name="s3">Size of the third data item</param>
    /// <param name="d3">Third data item</param>
    /// <param name="t4">Type of the fourth data item</param>
    /// <param name="s4">Size of the fourth data item</param>
    /// <param name="d4">Forth data item</param>
    /// <param name="t5">Type of the fifth data item</param>
    /// <param name="s5">Size of the fifth data item</param>
    /// <param name="d5">Fifth data item</param>
    internal static void pdFncData5(uint fnc, uint probe, uint t1, int s1, Object d1, uint t2, int s2, Object d2, uint t3, int s3, Object d3, uint t4, int s4, Object d4, uint t5, int s5, Object d5)
    {
      if (isTraceOn())
      {
        DB2Trace.PDData5(EF_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
      }
    }

    /// <summary>
    /// Trace the stack in a DB2 API
    /// </summary>
    /// <param name="fnc">Function identifier</param>
    /// <param name="probe">Probe in the function</param>
    internal static void pdFncStackTrace(uint fnc, uint probe)
    {
      if (isTraceOn())
      {
        DB2Trace.PDStackTrace(EF_API_ID(fnc), probe);
      }
    }

    #endregion TraceFunctions
  } // DB2ProviderManifest

} // IBM.Data.DB2.Entity
