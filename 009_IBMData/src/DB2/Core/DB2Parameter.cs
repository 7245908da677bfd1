/*
 * Represents one command parameter and converts its value between .NET objects and the native
 * parameter buffers used by the CLI layer. Setting DbType or DB2Type records an explicit type
 * mapping. A mapping inferred from the value is computed lazily and cached until Value,
 * ArrayLength or ResetDbType clears it, and the explicit mapping wins wherever both exist. Before
 * execution GetParamInfo settles the C type, description type, size, precision, scale, direction
 * and indicator in a DB2ParamInfo, and may convert string inputs to the explicit type.
 * MarshalToNative or MarshalToNativeForArrayInput then writes the data, and large strings, LOBs,
 * streams and XML are left for StreamData to send through SQLPutData. After execution
 * GetOutputValue and MarshalToManaged rebuild output values whose type follows the previous value
 * or the DB2TypeOutput setting, while the static Default and Unassigned instances act as sentinels
 * for extended indicators.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text;
using IBM.Data.DB2Types;
using System.Runtime.InteropServices;
using DB2ConstantValues = IBM.Data.DB2.DB232;

namespace IBM.Data.DB2
{
	/// <include file='dbdoc/xml_mydoc.xml' path='MyDocs/MyMembers[@name="DB2Parameter"]/*' />
	[TypeConverter(typeof(DB2ParameterConverter))]
	public sealed partial class DB2Parameter : DbParameter, IDbDataParameter, ICloneable
	{
		/// <include file='dbdoc/xml_mydoc.xml' path='MyDocs/MyMembers[@name="Default"]/*' />
		public static readonly DB2Parameter Default = new DB2Parameter(true, false);

		/// <include file='dbdoc/xml_mydoc.xml' path='MyDocs/MyMembers[@name="Unassigned"]/*' />
		public static readonly DB2Parameter Unassigned = new DB2Parameter(false, true);

		/// <summary>
		/// Builds the two sentinel instances. The flags go through their property setters, so
		/// passing true for both would make the IsUnassigned setter throw its conflict error.
		/// </summary>
		private DB2Parameter(bool useDefault, bool useUnassigned)
		{
			IsDefault = useDefault;
			IsUnassigned = useUnassigned;
		}

		/// <summary>
		/// Owning collection. While it is null, schema-change notices and renames go nowhere, and
		/// GetParamInfo runs with no connection and an array bind count of 0.
		/// </summary>
		private DB2ParameterCollection m_parent;

		/// <summary>
		/// Never null: the ParameterName setter turns null into an empty string, and ToString
		/// returns this field as it stands.
		/// </summary>
		private string m_szParameterName = "";
		
		/// <summary>
		/// Data reader handed out by the Value getter for cursor parameters once the value is no
		/// longer DBNull. ClearBinding drops it, and CopyToInternal does not copy it.
		/// </summary>
		internal DB2DataReader m_dr;

		/// <summary>
		/// Stored size. For wide-character values the getter reports characters, which is half the
		/// byte length. GetParamInfo also uses it to size output buffers, and MarshalToNative
		/// compares it against the streaming threshold.
		/// </summary>
		private int m_iSize;

		/// <summary>
		/// Set by the Size setter on an actual change. While it is false, the Size getter derives
		/// m_iSize from the value. Every MarshalToNative and MarshalToNativeForArrayInput call
		/// clears it again.
		/// </summary>
		private bool m_bUserSpecifiedSize;

		/// <summary>
		/// Read by GetParamInfo for decimal descriptions. A value of 0 means the precision is not
		/// set: a scalar binding then takes the DB2Decimal's own precision or 29.
		/// </summary>
		internal byte m_iPrecision;

		/// <summary>
		/// A value of 0 lets a scalar decimal binding take its scale from the value itself, either
		/// from the decimal flags word or from DB2Decimal.Scale.
		/// </summary>
		internal byte m_iScale;

		/// <summary>
		/// Direction starts as Input, which is the only direction allowed for array binds and the
		/// only one that can use extended indicators.
		/// </summary>
		private ParameterDirection m_direction = ParameterDirection.Input;

		/// <summary>
		/// Only stored and reported by IsNullable; no binding step in this class reads it.
		/// </summary>
		private bool m_bNullable;

		/// <summary>
		/// Column name used by data adapters. The setter replaces null with an empty string.
		/// </summary>
		private string m_szSourceColumn = string.Empty;

		/// <summary>
		/// Row version used by data adapters. The setter accepts only the four DataRowVersion
		/// members.
		/// </summary>
		private DataRowVersion m_sourceVersion = DataRowVersion.Current;

		/// <summary>
		/// Becomes true once Value is assigned a different object. It lets the type getters infer
		/// from the value even when that value is null, instead of falling back to VarChar.
		/// </summary>
		private bool m_bUserSpecifiedValue;

		/// <summary>
		/// Mapping chosen through DbType or DB2Type. When both mappings exist it takes precedence
		/// over the inferred one, and ResetDbType and ClearBinding clear it.
		/// </summary>
		private TypeMap m_explicitType;

		/// <summary>
		/// Mapping derived from the current value by TypeMap.FromValue. It stays cached until
		/// Value, ArrayLength, ResetDbType or ClearBinding clears it, and GetParamInfo replaces it
		/// when it converts the value to the explicit type.
		/// </summary>
		private TypeMap m_inferredType;

		/// <summary>
		/// True when DbType was set to Object. GetParamInfo then takes the description type from
		/// the inferred mapping rather than the explicit one.
		/// </summary>
		private bool m_dbTypeObject;

		/// <summary>
		/// Byte length of the value as computed by TypeMap.FromValue. The value -1 marks a null or
		/// DBNull value, which GetParamInfo binds with SQL_NULL_DATA and which skips every value
		/// conversion.
		/// </summary>
		private int m_iValueByteLength = -1;
		
		/// <summary>
		/// Allows long values to be deferred to data-at-exec streaming. The DbType setter turns it
		/// off; the DB2Type setter, ResetDbType and ClearBinding turn it back on.
		/// </summary>
		private bool m_bEnablePutData = true;

		// Fix 59229
		private byte m_prevCType;

		// Fix 62868
		internal object m_oValue;

		/// <summary>
		/// Values longer than 32768 characters or bytes go through SetDataAtExec and StreamData
		/// instead of being copied into the bound buffer, provided put-data is enabled, the
		/// connection streams parameters and no chain is running.
		/// </summary>
		private const int USEPUTDATA_THRESHOLD = 32768;

		/// <summary>
		/// Backing field of InternalProperty1. When set, XML values are deferred to data-at-exec
		/// whatever their length.
		/// </summary>
		private bool _bForceStream;

		/// <summary>
		/// Backing field of IsDefault. The setters never let it be true together with
		/// m_bUseUnassiged.
		/// </summary>
		private bool m_bUseDefault;

		/// <summary>
		/// Backing field of IsUnassigned.
		/// </summary>
		private bool m_bUseUnassiged;
		
		/// <include file='dbdoc/xml_mydoc.xml' path='MyDocs/MyMembers[@name="DB2Parameter()"]/*' />
		public DB2Parameter() : base()
		{
			// Only traces entry and exit. Every field keeps its declared default, so the new
			// parameter is an Input with an empty name, no value and no explicit type.
			pdApiEntry(58u);
			pdApiExit(58u);
		}

		/// <include file='dbdoc/xml_mydoc.xml' path='MyDocs/MyMembers[@name="DB2Parameter(String,Object)"]/*' />
		public DB2Parameter(string szName, object oValue) : base()
		{
			pdApiEntry2(59u, PD_TYPE_STRING, 0, szName, PD_TYPE_STRING, 0, oValue );
			ParameterName = szName;
			// Assigning through Value marks the value as user-specified, so DbType and DB2Type
			// later infer from it even if it is null.
			Value = oValue;
			pdApiExit(59u);
		}

		/// <include file='dbdoc/xml_mydoc.xml' path='MyDocs/MyMembers[@name="DB2Parameter(String,DB2Type)"]/*' />
		public DB2Parameter(string szName, DB2Type db2Type) : base()
		{
			pdApiEntry2(60u, PD_TYPE_STRING, 0, szName, PD_TYPE_STRING, 0, db2Type);
			ParameterName = szName;
			// Setting DB2Type through the property builds the explicit mapping without a
			// connection and keeps put-data streaming enabled.
			this.DB2Type = db2Type;
			pdApiExit(60u);
		}

		/// <include file='dbdoc/xml_mydoc.xml' path='MyDocs/MyMembers[@name="DB2Parameter(String,DB2Type,Int32)"]/*' />
		public DB2Parameter(string szName, DB2Type db2Type, int iSize) : base()
		{
			pdApiEntry3(61u, PD_TYPE_STRING, 0, szName, PD_TYPE_STRING, 0, db2Type, PD_TYPE_SINT, 0, iSize );
			ParameterName = szName;
			this.DB2Type = db2Type;
			// Going through Size marks the size as user-specified, so the getter stops deriving it
			// from the value. A negative size other than -1 throws.
			Size = iSize;
			pdApiExit(61u);
		}
		/// <include file='dbdoc/xml_mydoc.xml' path='MyDocs/MyMembers[@name="DB2Parameter(String,DB2Type,Int32,String)"]/*' />
		public DB2Parameter(string szName, DB2Type db2Type, int iSize, string szSourceColumn) : base()
		{
			pdApiEntry4(412u, PD_TYPE_STRING, 0, szName, PD_TYPE_STRING, 0, db2Type, PD_TYPE_SINT, 0, iSize, PD_TYPE_STRING, 0, szSourceColumn);
			ParameterName = szName;
			this.DB2Type = db2Type;
			Size = iSize;
			SourceColumn = szSourceColumn;
			pdApiExit(412u);
		}

		/// <include file='dbdoc/xml_mydoc.xml' path='MyDocs/MyMembers[@name="DB2Parameter(String,DB2Type,Int32,ParameterDirection,Boolean,Byte,Byte,String,DataRowVersion,Object)"]/*' />
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public DB2Parameter(string szName, DB2Type db2Type, int iSize, ParameterDirection direction, bool bNullable, byte iPrecision, byte iScale, string szSourceColumn, DataRowVersion sourceVersion, object oValue) : base()
		{
			pdApiEntry7(413u, PD_TYPE_STRING, 0, szName, PD_TYPE_STRING, 0, db2Type, PD_TYPE_SINT, 0, iSize, PD_TYPE_STRING, 0, direction, PD_TYPE_BOOL, 0, bNullable, PD_TYPE_SINT, 0, iPrecision, PD_TYPE_SINT, 0, iScale);
			pdApiData3(413u, 10u, PD_TYPE_STRING, 0, szSourceColumn, PD_TYPE_STRING, 0, sourceVersion, PD_TYPE_STRING, 0, oValue);
			// Every argument goes through its property setter, so the same rules apply as for
			// single assignments. An invalid direction or row version throws. A precision of 0
			// leaves precision unspecified, while any scale counts as specified.
			ParameterName = szName;
			this.DB2Type = db2Type;
			Size = iSize;
			Direction = direction;
			IsNullable = bNullable;
			Precision = iPrecision;
			Scale = iScale;
			SourceColumn = szSourceColumn;
			SourceVersion = sourceVersion;
			// Value is assigned last. DB2Type is already set, so the explicit mapping is fixed and
			// the value only feeds the inferred mapping.
			Value = oValue;
			pdApiExit(413u);
		}

		/// <include file='dbdoc/xml_mydoc.xml' path='MyDocs/MyMembers[@name="DbType"]/*' />
		[RefreshProperties(RefreshProperties.All)]
		[DB2Category("DataCategory_Data")]
		[DB2Description("DataParameter_DbType")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		override public DbType DbType
		{
			get
			{
				pdApiEntry(62u);

				DbType dbType;
				// Precedence: the explicit mapping, then the cached inferred mapping, then a
				// mapping inferred now from a user-set value. VarChar is used only when no value
				// was ever assigned.
				if (m_explicitType != null)
				{
					dbType = m_explicitType._dbType;
				}
				else if (m_inferredType != null)
				{
					dbType = m_inferredType._dbType;
				}
				else if (m_bUserSpecifiedValue)
				{
					// Infers without a connection and passes whether the owning command binds
					// arrays. The result is cached, so later reads of DB2Type and DDType reuse it.
					m_inferredType = TypeMap.FromValue(m_oValue, ref m_iValueByteLength, m_iArrayLength, m_szParameterName, (Parent != null && Parent.Command != null && Parent.Command.ArrayBindCount > 0));
					dbType = m_inferredType._dbType;
				}
				else
					// The default type is VarChar.
					dbType = TypeMap._VarChar._dbType;


				pdApiExit1(62u, 0, PD_TYPE_STRING, 0, dbType);
				return dbType;
			}
			set
			{
				pdApiEntry1(63u, PD_TYPE_STRING, 0, value);

				// Only a real change does work. Reassigning the same DbType neither signals a
				// schema change nor turns off put-data.
				if (m_explicitType == null || m_explicitType._dbType != value)
				{
					// The owning collection is notified before the mapping changes, so it can
					// react to the schema change.
					OnSchemaChanging();

					DB2Connection con = null;

					if (Parent != null)
						con = Parent.Connection;

					// With a parent collection the mapping is built with its connection; without
					// one, con stays null and the mapping depends on the DbType alone.
					// GetParamInfo rebuilds DateTime mappings later for this reason.
					m_explicitType = TypeMap.FromDbType(value, con);
					// DbType.Object is remembered separately, so GetParamInfo describes the
					// parameter by the inferred mapping even though an explicit one exists.
					m_dbTypeObject = (value == DbType.Object);

					// Force a delay bind to avoid any funky fallback conversion.
					m_bEnablePutData = false;
				}

				pdApiExit(63u);
			}
		}

		/// <include file='dbdoc/xml_mydoc.xml' path='MyDocs/MyMembers[@name="Direction"]/*' />
		[DefaultValue(ParameterDirection.Input)]
		[DB2Category("DataCategory_Data")]
		[DB2Description("DataParameter_Direction")]
		override public ParameterDirection Direction
		{
			get
			{
				pdApiEntry(64u);
				pdApiExit1(64u, 0, PD_TYPE_STRING, 0, m_direction);
				return m_direction;
			}
			set
			{
				pdApiEntry1(65u, PD_TYPE_STRING, 0, value);

				// The schema change is signalled before validation, so even a rejected direction
				// notifies the collection.
				if (m_direction != value)
				{
					OnSchemaChanging();
					// Accepts Input(1), Output(2), InputOutput(3) and ReturnValue(6). For 0 the
					// unsigned subtraction wraps to 4294967295, which exceeds 2. For 4 the result
					// is 3, which exceeds 2 and is not ReturnValue. Both throw.
					if (unchecked((uint)value) - (uint)ParameterDirection.Input > (ParameterDirection.InputOutput - ParameterDirection.Input) && (value != ParameterDirection.ReturnValue))
					{
						throw ADP.InvalidParameterDirection((int)value, m_szParameterName);
					}
					m_direction = value;
				}

				pdApiExit(65u);
			}
		}

		/// <include file='dbdoc/xml_mydoc.xml' path='MyDocs/MyMembers[@name="IsNullable"]/*' />
		[Browsable(false)]
		[DesignOnly(true)]
		[DefaultValue(false)]
		[DB2Description("DataParameter_IsNullable")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		override public bool IsNullable 
		{
			get
			{
				pdApiEntry(66u);
				pdApiExit1(66u, 0, PD_TYPE_BOOL, 0, m_bNullable);
				return m_bNullable;
			}
			set
			{
				pdApiEntry1(67u, PD_TYPE_BOOL, 0, value);
				// Only stored. Binding does not consult it.
				m_bNullable = value;

				pdApiExit(67u);
			}
		}

		/// <include file='dbdoc/xml_mydoc.xml' path='MyDocs/MyMembers[@name="DB2Type"]/*' />
		[DefaultValue(DB2Type.Char)]
		[RefreshProperties(RefreshProperties.All)]
		[DB2Category("DataCategory_Data")]
		[DB2Description("DB2Parameter_DB2Type")]
		[DbProviderSpecificTypeProperty(true)]
		public DB2Type DB2Type
		{
			get
			{
				pdApiEntry(1722u);
				DB2Type DB2Type;
				// Same precedence as the DbType getter: explicit, cached inferred, inferred now
				// from a user-set value, then VarChar.
				if (m_explicitType != null)
				{
					DB2Type = m_explicitType._db2Type;
				}
				else if (m_inferredType != null)
				{
					DB2Type = m_inferredType._db2Type;
				}
				else if (m_bUserSpecifiedValue)
				{
					// Caches the inferred mapping exactly as the DbType getter does, so the two
					// getters report the same mapping.
					m_inferredType = TypeMap.FromValue(m_oValue, ref m_iValueByteLength, m_iArrayLength, m_szParameterName, (Parent != null && Parent.Command != null && Parent.Command.ArrayBindCount > 0));
					DB2Type = m_inferredType._db2Type;
				}
				else
					// The default type is VarChar
					DB2Type = TypeMap._VarChar._db2Type;

				pdApiExit1(1722u, 0, PD_TYPE_STRING, 0, DB2Type);
				return DB2Type;
			}
			set
			{
				pdApiEntry1(1723u, PD_TYPE_STRING, 0, value);

				// Only a change does work. Unlike the DbType setter, this clears the Object flag
				// and re-enables put-data streaming.
				if (m_explicitType == null || m_explicitType._db2Type != value)
				{
					OnSchemaChanging();
					// FromDB2Type takes no connection, so the mapping is fixed at assignment time
					// whether or not the parameter has a parent yet.
					m_explicitType = TypeMap.FromDB2Type(value);
					m_dbTypeObject = false;
					m_bEnablePutData = true;
				}

				pdApiExit(1723u);
			}
		}

		/// <include file='dbdoc/xml_mydoc.xml' path='MyDocs/MyMembers[@name="ParameterName"]/*' />
		[DefaultValue("")]
		[DB2Description("DataParameter_ParameterName")]
		override public string ParameterName
		{
			get
			{
				pdApiEntry(68u);
				pdApiExit1(68u, 0, PD_TYPE_STRING, 0, m_szParameterName);
				return m_szParameterName;
			}
			set
			{
				pdApiEntry1(69u, PD_TYPE_STRING, 0, value);

				// A null name is stored as an empty string, so comparisons and renames never see
				// null.
				if (value == null)
					value = "";

				// The collection is told before the field changes because Rename receives the old
				// name from the field. A rename to the same name is skipped entirely.
				if (m_szParameterName != value)
				{
					if (m_parent != null)
						m_parent.Rename(m_szParameterName, value);
					m_szParameterName = value;
				}

				pdApiExit(69u);
			}
		}

		/// <include file='dbdoc/xml_mydoc.xml' path='MyDocs/MyMembers[@name="Parent"]/*' />
		internal DB2ParameterCollection Parent
		{
			get
			{
				// Plain accessor. Nothing here checks that the collection really contains this
				// parameter.
				return m_parent;
			}
			set
			{
				m_parent = value;
			}
		}

		// Fix 63694
		// Support for driver specific feature (alternate output type DB2Type)
		internal bool DB2TypeOutputNotSet
		{
			get
			{
				// True only while DB2TypeOutput has never been assigned. Assigning false selects
				// CLITypes, not Default, so this then reads false.
				return (((int)m_fOutputParamType) == 0);
			}
		}
		// Fix 63694
		// Support for driver specific feature (alternate output type DB2Type)
		internal enum ParamOutputType
		{
			/// <summary>
			/// Default means never assigned; CLITypes and DB2Type record an explicit false or true
			/// from DB2TypeOutput.
			/// </summary>
			Default = 0,
			CLITypes = 1,
			DB2Type = 2
		};
		/// <summary>
		/// Read by GetOutputValue and MarshalToManaged. With DB2Type, pure output values
		/// (iDirection 4) and nulls without a previous value are built as DB2 types such as
		/// DB2Int32 or DB2String rather than plain .NET values.
		/// </summary>
		internal ParamOutputType m_fOutputParamType = ParamOutputType.Default;

		/// <include file='dbdoc/xml_mydoc.xml' path='MyDocs/MyMembers[@name="DB2TypeOutput"]/*' />
		public bool DB2TypeOutput
		{
			get
			{
				pdApiEntry(1276u);
				pdApiExit1(1276u, 0, PD_TYPE_SINT, 0, (int)m_fOutputParamType);
				// Both Default and CLITypes read as false here.
				return (m_fOutputParamType == ParamOutputType.DB2Type);
			}
			set
			{
				pdApiEntry1(1277u, PD_TYPE_BOOL, 0, value);
				// Any assignment leaves the Default state, even assigning false.
				m_fOutputParamType = value ? ParamOutputType.DB2Type : ParamOutputType.CLITypes;
				pdApiExit(1277u);
			}
		}

		/// <include file='dbdoc/xml_mydoc.xml' path='MyDocs/MyMembers[@name="Precision"]/*' />
		[DefaultValue((byte)0)]
		[DB2Category("DataCategory_Data")]
		[DB2Description("DbDataParameter_Precision")]
		override public byte Precision
		{
			get
			{
				pdApiEntry(74u);
				pdApiExit1(74u, 0, PD_TYPE_SINT, 0, m_iPrecision);
				return m_iPrecision;
			}
			set
			{
				pdApiEntry1(75u, PD_TYPE_SINT, 0, value);

				// Only a change signals the schema and updates the user-specified flag.
				if (m_iPrecision != value)
				{
					OnSchemaChanging();
					m_iPrecision = value;

					// Setting 0 clears the flag, so an array decimal binding rejects the parameter
					// again until a non-zero precision is set.
					m_bUserSpecifiedPrecision = (m_iPrecision != 0);
				}

				pdApiExit(75u);
			}
		}

		// Fix 63081
		// Added Property to store if user specified Precision value
		private bool m_bUserSpecifiedPrecision;
		// Fix 63081
		// Added Property to store if user specified Scale value
		private bool m_bUserSpecifiedScale;

		/// <include file='dbdoc/xml_mydoc.xml' path='MyDocs/MyMembers[@name="Scale"]/*' />
		[DefaultValue((byte)0)]
		[DB2Category("DataCategory_Data")]
		[DB2Description("DbDataParameter_Scale")]
		override public byte Scale
		{
			get
			{
				pdApiEntry(76u);
				pdApiExit1(76u, 0, PD_TYPE_SINT, 0, m_iScale);
				return m_iScale;
			}
			set
			{
				pdApiEntry1(77u, PD_TYPE_SINT, 0, value);

				if (m_iScale != value)
				{
					OnSchemaChanging();
					m_iScale = value;
				}

				// Marked user-specified on every assignment, including 0 or an unchanged value.
				// This is unlike Precision, where 0 counts as unspecified.
				m_bUserSpecifiedScale = true;

				pdApiExit(77u);
			}
		}

		/// <include file='dbdoc/xml_mydoc.xml' path='MyDocs/MyMembers[@name="Size"]/*' />
		[DefaultValue(0)]
		[DB2Category("DataCategory_Data")]
		[DB2Description("DbDataParameter_Size")]
		override public int Size
		{
			get
			{
				pdApiEntry(78u);
				pdApiData1(78u, 10u, PD_TYPE_BOOL, 0, m_bUserSpecifiedSize);

				// A user-specified size is returned as stored. Otherwise the size is derived from
				// the value each time the getter runs.
				if (!m_bUserSpecifiedSize)
				{
					// A null or DBNull value reports 0, whatever size was derived before.
					if (m_oValue == null || Convert.IsDBNull(m_oValue))
						m_iSize = 0;
					else
					{
						if (m_inferredType == null)
						{
							DB2Connection con = null;
							bool bPerformingArrayBind = false;
							if (Parent != null)
							{
								con = Parent.Connection;

								// Fix 37680 - array binds
								if (Parent.Command != null)
									bPerformingArrayBind = (Parent.Command.ArrayBindCount > 0);
							}
							// Uses the connection-aware overload with the array-bind flag, and
							// caches the mapping for the type getters.
							m_inferredType = TypeMap.FromValue(m_oValue, ref m_iValueByteLength, con, m_iArrayLength, m_szParameterName, bPerformingArrayBind);
						}
						// A byte length of -3 leaves m_iSize as it was. Every other length is
						// converted to a size below.
						if (m_iValueByteLength != -3)
						{
							// Wide-character lengths are held in bytes and are halved to
							// characters: a 10-byte wide value reports a Size of 5, while a
							// 10-byte binary value reports 10.
							if (m_inferredType._cType == CTypes.CLI_C_WCHAR)
								m_iSize = m_iValueByteLength / 2;
							else
								m_iSize = m_iValueByteLength;
						}
					}
				}

				pdApiExit1(78u, 0, PD_TYPE_SINT, 0, m_iSize);
				return m_iSize;
			}
			set
			{
				pdApiEntry1(79u, PD_TYPE_SINT, 0, value);

				// Nothing happens when the value is unchanged. As a result, assigning the size
				// that was just derived does not mark it as user-specified.
				if (m_iSize != value)
				{
					OnSchemaChanging();
					// -1 is the only negative size accepted. The schema change was already
					// signalled before this check throws.
					if ((value < 0) && (value != -1))
					{
						throw ADP.InvalidSizeValue(value);
					}
					m_iSize = value;
					m_bUserSpecifiedSize = true;
				}

				pdApiExit(79u);
			}
		}

		/// <include file='dbdoc/xml_mydoc.xml' path='MyDocs/MyMembers[@name="SourceColumn"]/*' />
		[DefaultValue("")]
		[DB2Category("DataCategory_Data")]
		[DB2Description("DataParameter_SourceColumn")]
		override public string SourceColumn
		{
			get
			{
				pdApiEntry(70u);
				pdApiExit1(70u, 0, PD_TYPE_STRING, 0, m_szSourceColumn);
				return m_szSourceColumn;
			}
			set
			{
				pdApiEntry1(71u, PD_TYPE_STRING, 0, value);

				// Null is normalised to an empty string, as for ParameterName.
				if (value == null)
				{
					m_szSourceColumn = "";
				}
				else
				{
					m_szSourceColumn = value;
				}

				pdApiExit(71u);
			}
		}

		/// <include file='dbdoc/xml_mydoc.xml' path='MyDocs/MyMembers[@name="SourceVersion"]/*' />
		[DefaultValue(DataRowVersion.Current)]
		[DB2Category("DataCategory_Data")]
		[DB2Description("DataParameter_SourceVersion")]
		override public DataRowVersion SourceVersion
		{
			get
			{
				pdApiEntry(72u);
				pdApiExit1(72u, 0, PD_TYPE_STRING, 0, m_sourceVersion);
				return m_sourceVersion;
			}
			set
			{
				pdApiEntry1(73u, PD_TYPE_STRING, 0, value);

				// Only the four listed row versions are accepted. Any other value, such as an
				// out-of-range numeric cast, throws with the parameter name.
				switch (value)
				{
					case DataRowVersion.Original:
					case DataRowVersion.Current:
					case DataRowVersion.Proposed:
					case DataRowVersion.Default:
						m_sourceVersion = value;

						break;
					// The stored version is unchanged when this throws.
					default:
						throw ADP.InvalidDataRowVersion(m_szParameterName, (int)value);
				}

				pdApiExit(73u);
			}
		}

		/// <include file='dbdoc/xml_mydoc.xml' path='MyDocs/MyMembers[@name="Value"]/*' />
		[DefaultValue((string)null)]
		[DB2Category("DataCategory_Data")]
		[DB2Description("DataParameter_Value")]
		[TypeConverter(typeof(StringConverter))]
		override public object Value
		{
			get
			{
				pdApiEntry(80u);
				// A cursor parameter, with an explicit or inferred Cursor type, returns the data
				// reader filled after execution instead of the raw value. All other parameters
				// return m_oValue directly.
				object value = null;

				// DB2Parameter refers to a cursor therefore "Value" is a DataReader
				if ((m_explicitType != null && (m_explicitType._db2Type == DB2Type.Cursor)) ||
						(m_inferredType != null && (m_inferredType._db2Type == DB2Type.Cursor)))
				{
					// The Value would be 'DBNull.Value' if we haven't called ExecuteNonQuery yet or if
					// the stored procedure clause returned for the cursor was CLOSED
					if (m_oValue == DBNull.Value)
					{
						value = m_oValue;
					}
					else
					{
						// A non-DBNull cursor value without a reader means no reader has been
						// attached yet, which is reported as an invalid operation.
						if (m_dr == null)
						{
							throw ADP.InvalidOperation(Res.GetString("DB2Parameter_CursorOutparam_ExecNonQuery"));
						}
						value = m_dr;
					}
				}
				else
				{
					value = m_oValue;
				}

				pdApiExit1(80u, 0, PD_TYPE_STRING, 0, value);
				return value;
			}
			set
			{
				pdApiEntry1(81u, PD_TYPE_STRING, 0, value);

				// The sentinels are recognised by reference. They only set the flags, and the
				// value stored is null.
				if (value == (object) Unassigned)
				{
					// IsDefault is cleared before IsUnassigned is set because the setters throw
					// whenever both would be true.
					IsDefault = false;
					IsUnassigned = true;
					value = null;
				}
				else if (value == (object) Default)
				{
					// Mirror of the case above: IsUnassigned is cleared first so that setting
					// IsDefault cannot conflict.
					IsUnassigned = false;
					IsDefault = true;
					value = null;
				}

				// Compared by reference, so assigning an equal but separately boxed value still
				// counts as a change and drops the inferred mapping.
				if (m_oValue != value)
				{
					OnSchemaChanging();
					m_oValue = value;

					// Only null and DBNull reset the byte length here. For other values the length
					// is recomputed the next time the type is inferred.
					if (value == null || Convert.IsDBNull(value))
						m_iValueByteLength = -1;

					// Clearing the inferred mapping makes the next DbType, DB2Type, Size, DDType
					// or GetParamInfo call infer again from the new value.
					m_inferredType = null;
					m_bUserSpecifiedValue = true;
				}

				pdApiExit(81u);
			}
		}

		// Support for Array Binding

		private int m_iArrayLength;


		/// <include file='dbdoc/xml_mydoc.xml' path='MyDocs/MyMembers[@name="ArrayLength"]/*' />
		[DB2Description("DB2Parameter_ArrayLength")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int ArrayLength
		{
			get
			{
				pdApiEntry(1407u);
				pdApiExit1(1407u, 0, PD_TYPE_SINT, 0, m_iArrayLength);
				return m_iArrayLength;
			}
			set
			{
				pdApiEntry1(1408u, PD_TYPE_SINT, 0, value);
				// ArrayLength and the command's ArrayBindCount exclude each other. A positive
				// length is refused while the owning command binds arrays, and GetParamInfo checks
				// the pair again at bind time.
				if (Parent != null && Parent.Command!= null && Parent.Command.ArrayBindCount != 0 && value > 0)
					throw ADP.NotSupported(Res.GetString("DB2Parameter_ArrayLength_Error"));
				if (m_iArrayLength != value)
				{
					// A negative length is refused only on a change. Any change drops the inferred
					// mapping, because inference depends on the array length.
					if (value < 0)
					{
						throw ADP.ArgumentOutOfRange("ArrayLength");
					}
					OnSchemaChanging();
					m_iArrayLength = value;
					m_inferredType = null;
				}
				pdApiExit(1408u);
			}
		}



		/// <include file='dbdoc/xml_mydoc.xml' path='MyDocs/MyMembers[@name="GetXmlReader"]/*' />
		public System.Xml.XmlReader GetXmlReader()
		{
			pdApiEntry(1092u);

			System.Xml.XmlReader xr = null;
			Type typeOfValue = null;

			// An Input parameter throws. The reader is built from the value the parameter holds,
			// normally after execution.
			if (m_direction == ParameterDirection.Input)
			{
				pdApiExitRC(1092u, -1);
				throw ADP.InvalidParameterDirection((int)m_direction, m_szParameterName);
			}

			// The described type must be one that can be read as XML, judged by DDType with its
			// usual precedence.
			if(!DB2DataDescriptor.DDTypeValidForXmlReader(DDType))
			{
				pdApiExit1(1092u, -1, PD_TYPE_STRING, 0, DDType.ToString());
				throw ADP.InvalidCast();
			}

			// A null value throws, while DBNull falls through the next test and returns a null
			// reader.
			if(m_oValue == null)
			{
				pdApiExitRC(1092u, -2);
				throw ADP.InvalidCast();
			}

			// Only a real value produces a reader; DBNull leaves xr null.
			if (!Convert.IsDBNull(m_oValue))
			{
				typeOfValue = m_oValue.GetType();
				// A DB2Xml value supplies its own reader.
				if(typeOfValue == typeof(DB2Xml))
				{
					// This is the case when user sets param type to DB2Type.DB2StyleXml
					xr = ((DB2Xml)m_oValue).GetXmlReader();
				}
				else if( (m_explicitType._db2Type == DB2Type.VarBinary) ||
										(m_explicitType._db2Type == DB2Type.LongVarBinary) ||
										(m_explicitType._db2Type == DB2Type.Binary) ||
										(m_explicitType._db2Type == DB2Type.Byte) ||
										(m_explicitType._db2Type == DB2Type.Blob) )
				{
					// This will be the case for all user inputs when XML / XMLFile is stored as blob column in the table
					pdApiData2(1092u, 50u, PD_TYPE_STRING, 0, m_explicitType._db2Type, PD_TYPE_STRING, 0, typeOfValue.ToString() );
					// A binary explicit type means the XML is held as bytes, so the byte array is
					// wrapped in a stream. The cast throws if the value is not a byte array.
					xr = new DB2XmlTextReader(new DB2Stream((byte[])m_oValue) );
				}
				else
				{
					pdApiData(1092u, 40u);
					// Any other value is read as text.
					xr = new DB2XmlTextReader(new DB2TextReader(m_oValue) );
				}
			}

			pdApiExit(1092u);
			return xr;
		}

		internal DDTypes DDType
		{
			get
			{
				// Same precedence as the type getters, returning the description type of the
				// chosen mapping.
				if (m_explicitType != null)
				{
					return m_explicitType._ddType;
				}
				else if (m_inferredType != null)
				{
					return m_inferredType._ddType;
				}
				else if (m_bUserSpecifiedValue)
				{
					m_inferredType = TypeMap.FromValue(m_oValue, ref m_iValueByteLength, m_iArrayLength, m_szParameterName, (Parent != null && Parent.Command != null && Parent.Command.ArrayBindCount > 0));
					return m_inferredType._ddType;
				}
				else
					// The default type is VarChar
					return TypeMap._VarChar._ddType;
			}
		}

		object ICloneable.Clone()
		{
			// The clone starts with no parent collection. CopyToInternal copies the state, cloning
			// a value that implements ICloneable and sharing any other value.
			DB2Parameter clone = new DB2Parameter();
			CopyToInternal(clone);
			return clone;
		}

		internal void ClearBinding()
		{
			// Resets everything derived from the value and type so the parameter can be bound
			// afresh. The name, direction, precision, scale and stored size number are kept, but
			// the size becomes derived again.
			m_explicitType = null;
			m_inferredType = null;
			m_dbTypeObject = false;
			m_bEnablePutData = true;
			m_oValue = null;
			// Fix 60902
			m_dr = null;
			m_bUserSpecifiedValue = false;
			m_iValueByteLength = -1;
			m_bUserSpecifiedSize = false;
		}

		internal bool EnablePutData
		{
			set
			{
				// Write-only switch for m_bEnablePutData, so callers can allow or forbid deferred
				// streaming without changing the type.
				m_bEnablePutData = value;
			}
		}

		/// <summary>
		/// Prepares the native description of this parameter at position paramPos. In order, it
		/// validates array settings, normalises the value for array binding, settles the mappings,
		/// picks the C type and description type, converts string inputs to the explicit type,
		/// fills size, precision, scale, direction and indicator, and marshals input data. It may
		/// replace m_oValue and m_inferredType, so the value seen afterwards can differ from the
		/// one assigned. When chainBegin is true, the chosen C type is remembered in m_prevCType.
		/// </summary>
		[System.Security.SecuritySafeCritical]  // auto-generated
		internal unsafe void GetParamInfo(int paramPos, ref DB2ParamInfo paramInfo, bool chainBegin = false)
		{
			pdFncEntry1(1281u, PD_TYPE_SINT, 0, paramPos);
			DB2Connection con = null;
			int arrayBindCount = 0;
			int arraySize = 0;

			// Without a parent there is no connection and no array binding, so the value is bound
			// as a scalar unless ArrayLength is set.
			if (Parent != null)
			{
				con = Parent.Connection;

				// Fix 37680 - array binds
				if (Parent.Command != null)
					arrayBindCount = Parent.Command.ArrayBindCount;
			}

			// ArrayLength and ArrayBindCount cannot both apply to one parameter.
			if ((m_iArrayLength > 0) && (arrayBindCount > 0))
			{
				throw ADP.InvalidOperation(Res.GetString("DB2Parameter_ArrayLength_ArrayBindCount_Error"));
			}

			// For two or more bound rows the value must be a one-dimensional array. Null and
			// DBNull pass here and are padded to full length below.
			if (arrayBindCount >= 2 && m_oValue != null && m_oValue != Convert.DBNull)
			{
				if (!m_oValue.GetType().IsArray || ((Array)m_oValue).Rank > 1)
				{
					throw ADP.ArrayLength_InvalidParameterValue(m_szParameterName, "DB2Command.ArrayBindCount");
				}
			}
			
			// With exactly one row, the first element of an array value is used as a scalar.
			// char[] and byte[] stay whole because they are single string and binary values.
			// arrayBindCount then becomes 0, so the rest of the method binds a single value.
			if (arrayBindCount > 0 && arrayBindCount < 2) // This is reason, when array bind count=1, we are converting array object to the simple object. This conversion causes the error, if SQL parameter type is NChar.
			{
				if (m_oValue != null && m_oValue != DBNull.Value && m_oValue.GetType().IsArray && m_oValue.GetType() != typeof(char[]) && m_oValue.GetType() != typeof(Byte[]))
				{
					// Note that this replaces the stored value itself, so Value afterwards returns
					// the element, not the array.
					m_oValue = ((Array)m_oValue).GetValue(0);
				}
				arrayBindCount = 0;
			}
				
			// arraySize is the number of rows bound: ArrayLength when set, otherwise the bind
			// count, and 0 for a scalar.
			arraySize = (m_iArrayLength > 0 ? m_iArrayLength : arrayBindCount);
			
			// DateTime and DateTimeOffset mappings are rebuilt with the connection now available,
			// because the DbType setter may have run while the parameter had no parent.
			if (m_explicitType != null)
				if (m_explicitType._dbType == System.Data.DbType.DateTime || m_explicitType._dbType == System.Data.DbType.DateTimeOffset)
				{
					if (m_explicitType._dbType == System.Data.DbType.DateTimeOffset)
						m_explicitType = TypeMap.FromDbType(System.Data.DbType.DateTimeOffset, con);
					else
						m_explicitType = TypeMap.FromDbType(System.Data.DbType.DateTime, con);
				}

			//Fix 63306, Expand input array size to match ArrayBindCount if necessary
			if (arrayBindCount > 0)
			{
				// Example: with ArrayBindCount 5 and an int[3] value, the value becomes an
				// object[5] whose last two rows are DBNull. A null value becomes all DBNull. A
				// shorter typed array therefore ends up on the marshaller's object[] path.
				if (m_oValue == null || m_oValue == DBNull.Value || ((Array)m_oValue).Length < arrayBindCount)
				{
					object[] newValues = new object[arrayBindCount];
					int i = 0;
					if (m_oValue != null && m_oValue != DBNull.Value)
					{
						((Array)m_oValue).CopyTo(newValues, 0);
						i = ((Array)m_oValue).Length;
					}
					for (; i < arrayBindCount; i++)
					{
						newValues[i] = Convert.DBNull;
					}
					m_oValue = newValues;
				}
			}

			//Double check to see if user has chosen to use unassigned parameters with array binding.
			if(arrayBindCount > 0)
			{
				// A parameter-level Default or Unassigned under array binding becomes one sentinel
				// per row. The input case below then finds per-row sentinels, and the array
				// marshaller writes the indicators.
				if(this.IsDefault || this.IsUnassigned)
				{
					DB2Parameter[] bindings = new DB2Parameter[arrayBindCount];
					for(int i = 0; i < arrayBindCount; i++)
					{
						bindings[i] = this.IsDefault ? DB2Parameter.Default : DB2Parameter.Unassigned;
					}
					this.m_oValue = bindings;
				}
			}
			// Binding was not done above (IDataAdapter.Update() binds DB2 parameters just
			// before driving them - using info we provide on the managed side.
			//
			if (m_inferredType == null)
			{
				// Infers only when no mapping is cached, passing whether array binding is in
				// effect, so the inferred type describes the element type.
				m_inferredType = TypeMap.FromValue(m_oValue, ref m_iValueByteLength, con, m_iArrayLength, m_szParameterName, arrayBindCount > 0);
			}

			// ArrayLength binding is input-only.
			if (m_iArrayLength > 0)
			{
				// Only Input is allowed; any other direction throws before any buffer is
				// allocated.
				if (m_direction != ParameterDirection.Input)
				{
					throw ADP.ArrayLength_InvalidParameterDirection("ArrayLength");
				}

				// Fix 36785
				if(m_iValueByteLength == -1)
				{
					// A null value bound with ArrayLength still gets a one-element buffer and a
					// cardinality of 1.
					paramInfo.EnsureAlloc(
							DB2ConnPool._hEnvMemPool, 1 /* step size */, 1, /* cardinality */
							true, false);
						paramInfo.Cardinality = 1;
				}
			}
			else if (paramInfo.iCardinality > 0)
			{
				// Ensure all the fields in the parameter info structure are allocated with proper size so that this struct can passed on later for array inputs.
				paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, 512);
			}

			// Array binding through ArrayBindCount is input-only as well.
			if (arrayBindCount > 0 && m_direction != ParameterDirection.Input)
			{
				throw ADP.ArrayLength_InvalidParameterDirection("DB2Command.ArrayBindCount");
			}

			// Fix 39243 - allow enums to be passed as values
			if(m_iValueByteLength != -1)
			{
				// For arrays the element type is checked for enums, and an enum array is refused
				// with an invalid cast.
				Type valueType = (arraySize == 0 ? m_oValue.GetType() : m_oValue.GetType().GetElementType());
				if (valueType.IsEnum)
				{
					if(arraySize > 0)
					{
						throw ADP.InvalidCast();
					}
					// A scalar enum whose explicit type has a different CLR type is converted to
					// that type and re-inferred. With no explicit type, it is converted to the
					// VarChar mapping's CLR type.
					if (m_explicitType != null && m_inferredType != null && m_explicitType._type != m_inferredType._type)
					{
						m_oValue = Convert.ChangeType(m_oValue, m_explicitType._type);
						m_inferredType = TypeMap.FromValue(m_oValue, ref m_iValueByteLength, con);
					}
					else if (m_explicitType == null)
					{
						m_oValue = Convert.ChangeType(m_oValue, TypeMap._VarChar._type);
						m_inferredType = TypeMap.FromValue(m_oValue, ref m_iValueByteLength, con);
					}
				}
			}

			// Select the target CType
			
			paramInfo.cType = (byte)m_inferredType._cType;

			// The C type always starts from the inferred mapping because it describes the value in
			// memory. The description type comes from the explicit mapping unless there is none or
			// DbType was Object.
			if((m_explicitType == null) || (m_dbTypeObject) )
				paramInfo.ddType = (short)m_inferredType._ddType;
			else
			{
				// A scalar float or double bound to an explicit decimal keeps the inferred
				// floating description type rather than being described as a decimal.
				if ((arraySize == 0) && (m_inferredType._cType == CTypes.CLI_C_DOUBLE || m_inferredType._cType == CTypes.CLI_C_FLOAT) && (m_explicitType._ddType == DDTypes.SQLDD_NDECIMAL))
				{
					paramInfo.ddType = (short)m_inferredType._ddType;
				}
				else
				{
					paramInfo.ddType = (short)m_explicitType._ddType;
				}

				// Honor user specified length when we are passing a string for an Xml Input Parameter
				if ((paramInfo.ddType == (short)DDTypes.SQLDD_NXMLBIN || paramInfo.ddType == (short)DDTypes.SQLDD_XMLBIN)
					&& paramInfo.cType == (byte)CTypes.CLI_C_WCHAR)
				{
					// An XML binary target fed a wide string is described as an external-encoding
					// XML string instead. An XML binary target with a non-string value takes the
					// explicit C type.
					paramInfo.ddType = (short)DDTypes.SQLDD_NXMLSTR_EXTENC;
				}
				else if(m_explicitType._ddType == DDTypes.SQLDD_NXMLBIN || m_explicitType._ddType == DDTypes.SQLDD_XMLBIN)
				{
					paramInfo.cType = (byte)m_explicitType._cType;
				}
				
				// The conversions below apply only to non-null values; -1 marks null and falls to
				// the final else.
				if(m_iValueByteLength != -1)
				{
					// A wide-character value headed for a date, decimal, timestamp or integer
					// explicit type is parsed here into that type, so the native buffer holds the
					// target format.
					if(m_inferredType._cType == CTypes.CLI_C_WCHAR)
					{
						// For arrays, the declared element type decides whether each element is
						// read as char[] text; object[] arrays use each element's own type.
						Type valueType = (arraySize == 0 ? m_oValue.GetType() : m_oValue.GetType().GetElementType());
						//Convert user specified types to the ones required by the driver here to avoid
						//performance overhead in the marshalling layer.
						if (m_explicitType._ddType == DDTypes.SQLDD_NDATE)
						{
							// DateTime.Parse follows the current culture, so the text must be in a
							// form that culture accepts.
							if(arraySize == 0)
								m_oValue = DateTime.Parse(m_oValue.ToString());
							else
							{
								Array inputArray = (Array)m_oValue;
								object[] updatedArray = new object[arraySize];
								for (int idx = 0; idx < arraySize; idx++)
								{
									object currentVal = inputArray.GetValue(idx);
									// Null, DBNull and INullable nulls become DBNull. Default and
									// Unassigned sentinels pass through unchanged, and other
									// elements, char arrays included, are parsed from their text.
									if (currentVal == null || (currentVal == Convert.DBNull) || (currentVal is INullable && ((INullable)currentVal).IsNull))
									{
										updatedArray[idx] = Convert.DBNull;
									}
									else if ((currentVal == DB2Parameter.Default) || (currentVal == DB2Parameter.Unassigned))
									{
										updatedArray[idx] = currentVal;
									}
									else
									{
										Type inputParamType =  (valueType == typeof(object) ? currentVal.GetType() : valueType);
										updatedArray[idx] = DateTime.Parse(inputParamType == typeof(char[]) ? new string((char[])currentVal) : currentVal.ToString());
									}
								}
								m_oValue = updatedArray;
							}
							// After conversion the value matches the explicit mapping, so it
							// becomes the inferred one too. 6 is the byte length of a date held as
							// three shorts.
							m_inferredType = m_explicitType;
							m_iValueByteLength = 6; // explicitType ==> inferredType
							paramInfo.cType = (byte)m_inferredType._cType;
						}
						// Fix 68529
						// Ensure the convert of the value to the target type takes place.
						else if (m_explicitType._ddType == DDTypes.SQLDD_NDECIMAL &&
							!(m_oValue is DB2Decimal))
						{
							// decimal.Parse overflows for text beyond the decimal range. The
							// exception is rethrown unless the owning command fits high-precision
							// values as strings; in that case the text and the wide C type stay as
							// they are.
							try
							{
								if(arraySize == 0)
									m_oValue = decimal.Parse(m_oValue.ToString());
								else
								{
									Array inputArray = (Array)m_oValue;
									object[] updatedArray = new object[arraySize];
									for (int idx = 0; idx < arraySize; idx++)
									{
										object currentVal = inputArray.GetValue(idx);
										if (currentVal == null || (currentVal == Convert.DBNull) || (currentVal is INullable && ((INullable)currentVal).IsNull))
										{
											updatedArray[idx] = Convert.DBNull;
										}
										else if ((currentVal == DB2Parameter.Default) || (currentVal == DB2Parameter.Unassigned))
										{
											updatedArray[idx] = currentVal;
										}
										else
										{
											Type inputParamType =  (valueType == typeof(object) ? currentVal.GetType() : valueType);
											updatedArray[idx] = decimal.Parse(inputParamType == typeof(char[]) ? new string((char[])currentVal) : currentVal.ToString());
										}
									}
									m_oValue = updatedArray;
								}
								// 16 is the byte length of a .NET decimal, matching the buffer
								// MarshalToNative writes for that C type.
								m_inferredType = m_explicitType;
								m_iValueByteLength  = 16; // explicitType ==> inferredType
								paramInfo.cType = (byte)m_inferredType._cType;
							}
							// decimal.Parse throws OverflowException if the input value is out of the scope of the Decimal range
							catch(OverflowException e)
							{
								// uses string to hold the (decimal) value
								if (m_parent.Command.eFitHighPrecisionType != CS_FitHighPrecisionType.AsString)
									throw e;
							}
						}
						else if (m_explicitType._ddType == DDTypes.SQLDD_NTIMESTAMP)
						{
							// The offset is parsed and then dropped, keeping the clock time. Text
							// that does not parse leaves the value as a string, because the
							// FormatException is swallowed.
							try
							{
								if(arraySize == 0)
								{
									//Strip the Timezone Offset
									DateTimeOffset datetimeoffsetvalue = DateTimeOffset.Parse((string)m_oValue);
									m_oValue = datetimeoffsetvalue.DateTime;
								}
								else
								{
									Array inputArray = (Array)m_oValue;
									object[] updatedArray = new object[arraySize];
									for (int idx = 0; idx < arraySize; idx++)
									{
										object currentVal = inputArray.GetValue(idx);
										if (currentVal == null || (currentVal == Convert.DBNull) || (currentVal is INullable && ((INullable)currentVal).IsNull))
										{
											updatedArray[idx] = Convert.DBNull;
										}
										else if ((currentVal == DB2Parameter.Default) || (currentVal == DB2Parameter.Unassigned))
										{
											updatedArray[idx] = currentVal;
										}
										else
										{
											Type inputParamType =  (valueType == typeof(object) ? currentVal.GetType() : valueType);
											string Value = inputParamType == typeof(char[]) ? new string((char[])currentVal) : currentVal.ToString();
											//Strip the timezone offset
											DateTimeOffset datetimeoffsetvalue = DateTimeOffset.Parse(Value);
											updatedArray[idx] = datetimeoffsetvalue.DateTime;
										}
									}
									m_oValue = updatedArray;
								}
								m_inferredType = m_explicitType;
								// 16 matches the timestamp buffer of six shorts and a uint
								// fraction written by MarshalToNative.
								m_iValueByteLength = 16; // explicitType ==> inferredType
								paramInfo.cType = (byte)m_inferredType._cType;
							}
							catch(System.FormatException)
							{
								//do nothing for incorrect input
							}
						}
						else if (m_explicitType._ddType == DDTypes.SQLDD_NTIMESTAMP_TIMEZONE)
						{
							// Unlike the plain timestamp case, the DateTimeOffset keeps its
							// offset. Unparsable text is again left as a string.
							try
							{
								if(arraySize == 0)
									m_oValue = DateTimeOffset.Parse((string)m_oValue);
								else
								{
									Array inputArray = (Array)m_oValue;
									object[] updatedArray = new object[arraySize];
									for (int idx = 0; idx < arraySize; idx++)
									{
										object currentVal = inputArray.GetValue(idx);
										if (currentVal == null || (currentVal == Convert.DBNull) || (currentVal is INullable && ((INullable)currentVal).IsNull))
										{
											updatedArray[idx] = Convert.DBNull;
										}
										else if ((currentVal == DB2Parameter.Unassigned) || (currentVal == DB2Parameter.Default))
										{
											updatedArray[idx] = currentVal;
										}
										else
										{
											Type inputParamType =  (valueType == typeof(object) ? currentVal.GetType() : valueType);
											string Value = inputParamType == typeof(char[]) ? new string((char[])currentVal) : currentVal.ToString();
											updatedArray[idx] = DateTimeOffset.Parse(Value);
										}
									}
									m_oValue = updatedArray;
								}
								m_inferredType = m_explicitType;
								// 24 matches the timestamp-with-zone buffer, which also carries
								// the offset's hours and minutes.
								m_iValueByteLength  = 24; // explicitType ==> inferredType
								paramInfo.cType = (byte)m_inferredType._cType;
							}
							catch(System.FormatException)
							{
								//do nothing for incorrect input
							}
						}
						else
						{
							// Character targets keep the text. Only a value inferred as Clob and
							// longer than 32767 bytes switches to the Clob description from the
							// value.
							if (m_explicitType._db2Type == DB2Type.VarChar || m_explicitType._db2Type == DB2Type.Char)
							{
								// Can't make parameter describe a character literal with more than 32K
								// Fix 55088
								if (m_inferredType._db2Type == DB2Type.Clob && m_iValueByteLength > 32767)
								{
									paramInfo.ddType = (short)m_inferredType._ddType;

								}
							}
							else
							{
								// An explicit 4-byte integer turns text into DB2Int32. A value
								// that is already DB2Int32 is left alone, and text that fails to
								// parse stays a string.
								if (m_explicitType._ddType == DDTypes.SQLDD_NINT4_LE)
								{
									if(!(m_oValue is DB2Int32))
									{
										try
										{
											if(arraySize == 0)
												m_oValue = DB2Int32.Parse(m_oValue.ToString());
											else
											{
												Array inputArray = (Array)m_oValue;
												object[] updatedArray = new object[arraySize];
												for (int idx = 0; idx < arraySize; idx++)
												{
													object currentVal = inputArray.GetValue(idx);
													if (currentVal == null || (currentVal == Convert.DBNull) || (currentVal is INullable && ((INullable)currentVal).IsNull))
													{
														updatedArray[idx] = Convert.DBNull;
													}
													else if ((currentVal == DB2Parameter.Unassigned) || (currentVal == DB2Parameter.Default))
													{
														updatedArray[idx] = currentVal;
													}
													else
													{
														Type inputParamType =  (valueType == typeof(object) ? currentVal.GetType() : valueType);
														updatedArray[idx] = DB2Int32.Parse(inputParamType == typeof(char[]) ? new string((char[])currentVal) : currentVal.ToString());
													}
												}
												m_oValue = updatedArray;
											}
											m_inferredType = m_explicitType;
											// sizeof(DB2Int32) is used as the converted byte
											// length.
											m_iValueByteLength = sizeof(DB2Int32); // explicitType ==> inferredType
											paramInfo.cType = (byte)m_inferredType._cType;
										}
										catch(DB2FormatException)
										{
											//Do nothing for incorrect input
										}
									}
								}
							}

						}
					}
					else
					{
						// For values that are not wide text, only the C type is adjusted; the
						// value itself is sent as it is.
						if (m_inferredType._dbType == DbType.DateTime)
						{
							// Fix 65851
							if (m_explicitType._ddType == DDTypes.SQLDD_NDATE)
							{
								// A DateTime going to an explicit date uses the date C type, so
								// only year, month and day are sent.
								paramInfo.cType = (byte)CTypes.CLI_C_TYPE_DATE;
							}
							else if(m_explicitType._ddType == DDTypes.SQLDD_TIMESTAMP_TIMEZONE)
							{
								paramInfo.cType = (byte)CTypes.CLI_C_TYPE_TIMESTAMP_EXT_TZ;
							}
						}
						else if(m_inferredType._dbType == DbType.DateTimeOffset)
						{
							if(m_explicitType._ddType == DDTypes.SQLDD_NTIMESTAMP)
							{
								// A DB2TimeStampOffset goes out as the extended timestamp, whose
								// second uint carries fraction digits beyond nine. A plain
								// DateTimeOffset goes out as a basic timestamp, and
								// MarshalToNative drops its offset.
								if(m_oValue.GetType() == typeof (DB2TimeStampOffset))
								{
									paramInfo.cType = (byte)CTypes.CLI_C_TYPE_TIMESTAMP_EXT;
								}
								if(m_oValue.GetType() == typeof (System.DateTimeOffset))
								{
									paramInfo.cType = (byte)CTypes.CLI_C_TYPE_TIMESTAMP;
								}
							}
						}
						else if (m_explicitType._db2Type == DB2Type.VarBinary && m_inferredType._db2Type == DB2Type.Blob)
						{
							// If too big to fit into VarBinary, send as Blob.
							// sending as blob is required for updatable scroll cursors.
							if (m_iValueByteLength > 32767)
							{
								// A value over 32767 bytes is sent with the Blob description and C
								// type taken from the value.
								paramInfo.ddType = (short)m_inferredType._ddType;
								paramInfo.cType = (byte)m_inferredType._cType;
							}
						}
					}
				}
				else // NULL
				{
					// Null: the explicit C type is used so the description and C type agree even
					// with no value.
					paramInfo.cType = (byte)m_explicitType._cType;
				}
			}

			// If the DB2Type is explicitly set to a character LOB, set the length so that user doesnt see an error sql0104.
			if(paramInfo.ddType == (short)DDTypes.SQLDD_NLOBCMIXED)
			{
				// Character LOB descriptions get the fixed size 34. This overwrites m_iSize
				// itself, so a later Size read sees it if the size was user-specified.
				m_iSize = 34;
			}

			// Remembers this C type in m_prevCType. MarshalToNative reads the field to decide
			// whether short and double values go out as text after a decimal sent that way.
			if (chainBegin)
			{
				m_prevCType = paramInfo.cType;
			}

			// Fix 23205
			// Don't let the default parameter size override data.
			// For streaming data, user will have to set parameter size beforehand.
			// For non-size dependent types, e.g. ints, overriding the size will cause a handled exception (CLI bug).
			paramInfo.iSize = m_iSize;

			// Fix 23032
			// In general, the DB2 type description number and SQL_C type for the parameter marker must have compatible types.
			paramInfo.iCol = paramPos;

			// Fix 60248
			// Update the decimal type to have the correct precision and scale
			if (paramInfo.ddType == (short)DDTypes.SQLDD_NDECIMAL)
			{
				// Decimal descriptions need precision and scale. A non-null value can supply them,
				// while a null value uses the properties or the defaults.
				if (m_iValueByteLength != -1)
				{
					if (arraySize > 0)
					{
						// For arrays both Precision and Scale must have been set, because one pair
						// describes every row.
						if (!m_bUserSpecifiedPrecision || !m_bUserSpecifiedScale)
						{
							throw ADP.ArrayLength_InvalidParameterPrecisionOrScale(m_szParameterName, arrayBindCount > 0 ? "DB2Command.ArrayBindCount" : "ArrayLength");
						}

						paramInfo.iPrecision = m_iPrecision;
						paramInfo.iScale = m_iScale;
					}
					else
					{
						Type inValueType = m_oValue.GetType();
						// With no precision set, a DB2Decimal supplies its own and anything else
						// gets 29.
						if (m_iPrecision == 0)
						{

							if (inValueType == typeof(DB2Decimal))
							{
								paramInfo.iPrecision = (byte) ((DB2Decimal) m_oValue).Precision;
							}
							else
							{
								//set it to 29 as default
								paramInfo.iPrecision = 29;
							}
						}
						else
							paramInfo.iPrecision = m_iPrecision;

						// With no scale set, an OLE DB decimal takes its scale from the flags
						// word: for 12.345m the flags hold 3 in bits 16-23, so the scale is 3.
						if (m_iScale == 0)
						{
							// CLI_C_DECIMAL_OLEDB carries the scale in bits 16-23 of the flags word
							if (paramInfo.cType == (short)CTypes.CLI_C_DECIMAL_OLEDB)
							{
								paramInfo.iScale = (byte) (((Decimal.GetBits ((Decimal) m_oValue)[3])&0x00ff0000)>>16);
							}
							else if (inValueType == typeof(DB2Decimal))
							{
								paramInfo.iScale = (byte) ((DB2Decimal) m_oValue).Scale;
							}
							else
							{
								// Any other value gets scale 0.
								paramInfo.iScale = 0;
							}
						}
						else
							paramInfo.iScale = m_iScale;
					}
				}
				else
				{
					// if the ddtype is SQLDD_NDECIMAL && value==null
					if (m_iPrecision == 0)
						// when the precision property isn't set, precision is defaulted to 29
						paramInfo.iPrecision = 29;
					else
						paramInfo.iPrecision = m_iPrecision;

					// A null decimal uses the Scale property as it stands, 0 included.
					paramInfo.iScale = m_iScale;
				}
			}
			// Convert RunsTime DB2Date input param type to COMPOSITE DATE type
			else if (paramInfo.ddType == ((short)DDTypes.SQLDD_RTDATE))
			{
				// A run-time date description is bound with the date C type.
				paramInfo.cType = (byte)CTypes.CLI_C_TYPE_DATE;
			}
			
			
			// Set the param direction and iIndicator depending on what the parameter direction is
			switch (m_direction)
			{
				case ParameterDirection.Input:
					// Input binding uses iDirection 1. The indicator then decides between extended
					// indicators, null and marshalled data.
					paramInfo.iDirection = 1;

					// Resources for the extended-indicator error messages below.
					DB2Resources SR = new DB2Resources();
					bool enableExtendedIndicators = false;
					bool hasAnyCellVariable = false;

					if(Parent != null && Parent.Command != null)
					{
						enableExtendedIndicators = Parent.Command.EnableExtendedIndicators;
					}

					// Scans for the first per-row sentinel. Any such row requires extended
					// indicators enabled on the command and supported by the server. The
					// parameter-level flags are then skipped, because each row carries its own
					// indicator.
					if(arrayBindCount > 0)
					{
						for (int i = 0; i < ((Array)m_oValue).Length; i++)
						{
							if(((Array)m_oValue).GetValue(i) == DB2Parameter.Default || ((Array)m_oValue).GetValue(i) == DB2Parameter.Unassigned)
							{
								if(!enableExtendedIndicators)
								{
									throw ADP.TraceException(new System.InvalidOperationException(
									SR.GetString("DB2Parameter_ExtendedIndicatorsNotEnabled")));
								}
								if(!Parent.Connection.ServerSupports(DB2ServerFeatures.EXTENDED_INDICATORS))
								{
									throw ADP.TraceException(new System.NotSupportedException(
									SR.GetString("DB2Connection_ExtendedIndicatorsUnsupported")));
								}
								else
								{
									hasAnyCellVariable = true;
									break;
								}
							}
						}
					}

					// A parameter-level Default must pass the same checks, and then the parameter
					// is sent with SQL_DEFAULT_PARAM and no data.
					if(this.IsDefault && !hasAnyCellVariable)
					{
						if(!enableExtendedIndicators)
						{
							throw ADP.TraceException(new System.InvalidOperationException(
							SR.GetString("DB2Parameter_ExtendedIndicatorsNotEnabled")));
						}
						if(Parent.Connection.ServerSupports(DB2ServerFeatures.EXTENDED_INDICATORS))
						{
							paramInfo.iIndicator = DB2ConstantValues.SQL_DEFAULT_PARAM;
						}
						else
						{
							throw ADP.TraceException(new System.NotSupportedException(
							SR.GetString("DB2Connection_ExtendedIndicatorsUnsupported")));
						}
					}
					else if (this.IsUnassigned && !hasAnyCellVariable)
					{
						// A parameter-level Unassigned follows the same rules and is sent with
						// SQL_UNASSIGNED.
						if(!enableExtendedIndicators)
						{
							throw ADP.TraceException(new System.InvalidOperationException(
							SR.GetString("DB2Parameter_ExtendedIndicatorsNotEnabled")));
						}
						if(Parent.Connection.ServerSupports(DB2ServerFeatures.EXTENDED_INDICATORS))
						{
							paramInfo.iIndicator = DB2ConstantValues.SQL_UNASSIGNED;
						}
						else
						{
							throw ADP.TraceException(new System.NotSupportedException(
							SR.GetString("DB2Connection_ExtendedIndicatorsUnsupported")));
						}
					}
					else if (m_iValueByteLength == -1)
					{
						// NULL parameter
						paramInfo.iIndicator = DB2ConstantValues.SQL_NULL_DATA;
					}
					else
					{
						//
						// For arrays, the indicator is associated elsewhere
						//
						if(arraySize == 0)
							paramInfo.iIndicator = 0;

						// Scalars get indicator 0 first. For arrays MarshalToNative hands off to
						// the array marshaller, which writes each row's indicator.
						MarshalToNative(ref paramInfo, arrayBindCount, m_prevCType);

					}
					
					break;
				case ParameterDirection.Output:
				case ParameterDirection.ReturnValue:
					// Output and ReturnValue share iDirection 4. The indicator starts as null and
					// the driver fills the buffer.
					paramInfo.iDirection = 4;
					paramInfo.iIndicator = DB2ConstantValues.SQL_NULL_DATA;

					// Must differentiate output strings from output ints.
					if (m_explicitType != null)
					{
						paramInfo.cType = (byte)m_explicitType._cType;
					}
					
					// Wide strings get two bytes per unit of Size and binary gets one byte per
					// unit. Other C types keep the buffer paramInfo already has, so string and
					// binary output buffers are only as large as Size.
					if (paramInfo.cType == (byte)CTypes.CLI_C_WCHAR)
					{
						paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, m_iSize * 2);
					}
					else if (paramInfo.cType == (byte)CTypes.CLI_C_BINARY)
					{
						paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, m_iSize);
					}
					break;
				case ParameterDirection.InputOutput:
					// InputOutput uses iDirection 2.
					paramInfo.iDirection = 2;

					// A null in-out value is bound like an output: null indicator, explicit C
					// type, and a buffer sized from Size.
					if (m_iValueByteLength == -1)
					{
						// NULL parameter
						paramInfo.iIndicator = DB2ConstantValues.SQL_NULL_DATA;

						// Must differentiate output strings from output ints.
						if (m_explicitType != null)
						{
							paramInfo.cType = (byte)m_explicitType._cType;
						}
						
						if(paramInfo.cType == (byte)CTypes.CLI_C_WCHAR)
						{
							paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, m_iSize * 2);
						}
						else if (paramInfo.cType == (byte)CTypes.CLI_C_BINARY)
						{
							paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, m_iSize);
						}
					}
					else
					{
						// A non-null in-out value gets indicator 0. When the explicit CLR type
						// differs from the inferred one, the value is converted to it, re-inferred
						// and then marshalled.
						paramInfo.iIndicator = 0;

						//Fix 50984
						if (m_explicitType != null && m_explicitType._type != m_inferredType._type)
						{
							// XML data stored as a blob column and streamed as XML is passed on unchanged.
							if (!((m_explicitType._type == typeof(byte[])) && ((m_oValue.GetType() == typeof(DB2Xml)) || (m_oValue.GetType() == typeof(System.Xml.XmlReader)) || (m_oValue is System.Xml.XmlReader))))
							{
								// String targets convert byte arrays, TimeSpans and DateTimes by
								// hand into specific text forms. Any other value goes through
								// Convert.ChangeType.
								if (m_explicitType._type == typeof(string))
								{
									if (m_oValue.GetType() == typeof(byte[]))
									{
										if ((paramInfo.ddType != (int)DDTypes.SQLDD_NXMLBIN) && (paramInfo.ddType != (int)DDTypes.SQLDD_XMLBIN))
										{
											// Each byte becomes one character with the same code,
											// so bytes 0x41 0x42 give "AB". XML binary
											// descriptions keep the bytes.
											byte[] goodBuf = (byte[])m_oValue;
											int val = goodBuf.Length;
											StringBuilder byteToString = new StringBuilder(val);
											for (int i = 0; i < val; i++)
											{
												byteToString.Append((Char)goodBuf[i]);
											}
											m_oValue = byteToString.ToString();
										}

									}
									else if (m_oValue.GetType() == typeof(TimeSpan))
									{
										TimeSpan tm = (TimeSpan)m_oValue;
										// Only Hours, Minutes and Seconds are used, so a span of
										// 26 hours gives "02:00:00" and fractions of a second are
										// dropped.
										m_oValue = String.Format("{0:00}:{1:00}:{2:00}",tm.Hours, tm.Minutes, tm.Seconds);
									}
									else if (m_oValue.GetType() == typeof(System.DateTime))
									{
										DateTime ts = (DateTime)m_oValue;
										// The text uses dashes between date and time parts, dots
										// inside the time, and six fractional digits.
										m_oValue = ts.ToString("yyyy-MM-dd-HH.mm.ss.ffffff");
									}
									else
									{
										try
										{
											m_oValue = Convert.ChangeType(m_oValue, m_explicitType._type);
										}
										catch (Exception e)
										{
											pdFncData3(1281u, 100u, PD_TYPE_STRING, 0, m_oValue.GetType().ToString(), PD_TYPE_STRING, 0, m_explicitType._type.ToString(),PD_TYPE_STRING,0, e.ToString());
											// Any conversion failure is traced with the source and
											// target types and reported as an invalid cast.
											throw ADP.InvalidCast();
										}
									}
								}
								else
								{
									try
									{
										m_oValue = Convert.ChangeType(m_oValue, m_explicitType._type);
									}
									catch (Exception e)
									{
										pdFncData3(1281u, 101u, PD_TYPE_STRING, 0, m_oValue.GetType().ToString(), PD_TYPE_STRING, 0, m_explicitType._type.ToString(), PD_TYPE_STRING, 0, e.ToString());
										throw ADP.InvalidCast();
									}
								}
								// Re-infers from the converted value so the C type matches what
								// MarshalToNative will read.
								m_inferredType = TypeMap.FromValue(m_oValue, ref m_iValueByteLength, con);
								paramInfo.cType = (byte)m_inferredType._cType;
							}
						}

						// prevCType is passed as 0, but the decimal-as-string check in
						// MarshalToNative reads the m_prevCType field.
						MarshalToNative(ref paramInfo, 0, 0);
					}
					break;
				default:
					// Any other direction value throws, although the Direction setter already
					// limits the values it accepts.
					throw ADP.InvalidParameterDirection((int)m_direction, m_szParameterName);
			}

			pdFncExit(1281u);
		}


		[System.Security.SecuritySafeCritical]  // auto-generated
		internal void GetOutputValue(ref DB2ParamInfo paramInfo)
		{
			// Only output (4) and in-out (2) results are read back; input parameters keep their
			// value.
			if (paramInfo.iDirection == 4 ||
					paramInfo.iDirection == 2)
			{

				// On a null result the value becomes a null of the type it held before, so code
				// holding a DB2Int32 gets DB2Int32.Null rather than DBNull.
				if (paramInfo.iIndicator == DB2ConstantValues.SQL_NULL_DATA)
				{
					// The -1 length marks the value as null for any later bind of this parameter.
					m_iValueByteLength = -1;
					Type type = null;
					// Any previous type not listed falls back to DBNull.Value.
					if (m_oValue != null)
					{
						// LOB Behavior
						// M_VALUE has to be the same type on exit as on entry, otherwise the app will fail.
						// Go with the type in m_value even if m_value is null.
						type = m_oValue.GetType();

						if (type == typeof(DB2Int16))
						{
							m_oValue = DB2Int16.Null;
						}
						else if (type == typeof(DB2Int32))
						{
							m_oValue = DB2Int32.Null;
						}
						else if (type == typeof(DB2Int64))
						{
							m_oValue = DB2Int64.Null;
						}
						else if (type == typeof(DB2Real))
						{
							m_oValue = DB2Real.Null;
						}
						else if (type == typeof(DB2Real370))
						{
							m_oValue = DB2Real370.Null;
						}
						else if (type == typeof(DB2Double))
						{
							m_oValue = DB2Double.Null;
						}
						else if (type == typeof(DB2Decimal))
						{
							m_oValue = DB2Decimal.Null;
						}
						else if (type == typeof(DB2Date))
						{
							m_oValue = DB2Date.Null;
						}
						else if (type == typeof(DB2Time))
						{
							m_oValue = DB2Time.Null;
						}
						else if (type == typeof(DB2TimeStamp))
						{
							m_oValue = DB2TimeStamp.Null;
						}
						else if (type == typeof(DB2DateTime))
						{
							m_oValue = DB2DateTime.Null;
						}
						else if (type == typeof(DB2Binary))
						{
							m_oValue = DB2Binary.Null;
						}
						else if (type == typeof(DB2String))
						{
							m_oValue = DB2String.Null;
						}
						else if (type == typeof(DB2Xml))
						{
							m_oValue = DB2Xml.Null;
						}
						else if (type == typeof(DB2Blob))
						{
							m_oValue = DB2Blob.Null;
						}
						else if (type == typeof(DB2Clob))
						{
							m_oValue = DB2Clob.Null;
						}
						else if (type == typeof(DB2RowId))
						{
							m_oValue = DB2RowId.Null;
						}
						else if (type == typeof(DB2DecimalFloat))
						{
							m_oValue = DB2DecimalFloat.Null;
						}
						else
							m_oValue = DBNull.Value;
					}
					else // DB2 null type instead of ADONet type
					{
						// With no previous value, the null follows the returned description type
						// only when DB2TypeOutput is true. Unlisted types fall back to
						// DB2String.Null, and otherwise DBNull is used.
						if (m_fOutputParamType == ParamOutputType.DB2Type)
						{
							DDTypes datatype = (DDTypes)paramInfo.ddType;
							switch( datatype )    // DDType - type source column...
							{
								case DDTypes.SQLDD_NINT2_LE:
									m_oValue = DB2Int16.Null;
									break;
								case DDTypes.SQLDD_NINT4_LE:
									m_oValue = DB2Int32.Null;
									break;
								case DDTypes.SQLDD_NINT8_LE:
									m_oValue = DB2Int64.Null;
									break;
								case DDTypes.SQLDD_NFLT4_IEEE_LE:
									m_oValue = DB2Real.Null;
									break;
								case DDTypes.SQLDD_FLT4_370:
									m_oValue = DB2Real370.Null;
									break;
								case DDTypes.SQLDD_NFLT8_IEEE_LE:
									m_oValue = DB2Double.Null;
									break;
								case DDTypes.SQLDD_NDECIMAL:
									m_oValue = DB2Decimal.Null;
									break;
								case DDTypes.SQLDD_NDATE:
									m_oValue = DB2Date.Null;
									break;
								case DDTypes.SQLDD_NTIME:
									m_oValue = DB2Time.Null;
									break;
								case DDTypes.SQLDD_NTIMESTAMP:
									m_oValue = DB2TimeStamp.Null;
									break;
								case DDTypes.SQLDD_NFCDBCS:
								case DDTypes.SQLDD_NVCDBCS:
								case DDTypes.SQLDD_NFCMIXED:
								case DDTypes.SQLDD_NVCMIXED:
								case DDTypes.SQLDD_NMIXEDDLINK:
									m_oValue = DB2String.Null;
									break;
								case DDTypes.SQLDD_NFBYTES:
								case DDTypes.SQLDD_NVBYTES:
									m_oValue = DB2Binary.Null;
									break;
								case DDTypes.SQLDD_NLOBCDBCS:
								case DDTypes.SQLDD_NLOBCMIXED:
									m_oValue = DB2Clob.Null;
									break;
								case DDTypes.SQLDD_NLOBBYTES:
									m_oValue = DB2Blob.Null;
									break;
								case DDTypes.SQLDD_NROWID:
									m_oValue = DB2RowId.Null;
									break;

								case DDTypes.SQLDD_NXMLSTR_INTENC:
								case DDTypes.SQLDD_NXMLSTR_EXTENC:
									m_oValue = DB2Xml.Null;
									break;

								default:
									// The default type is VarChar
									m_oValue = DB2String.Null;
									break;
							} // switch
						}
						else
							m_oValue = DBNull.Value;
					}
				}
				else // Process the returned values from CLI
					MarshalToManaged(ref paramInfo);
			}
		}

    // Converts the native output buffer of the parameter into a .NET value.
	  unsafe private void MarshalToManaged(ref DB2ParamInfo paramInfo)
		{
			// The result type is chosen per C type. A DB2 type is used when the current value
			// already has that DB2 type, or when this is a pure output (iDirection 4) with
			// DB2TypeOutput set; otherwise the plain .NET type is used.
			bool fTrace = DB2Trace.IsTraceOn();
			ulong uiTraceID = 0;

			if (fTrace) DB2Trace.PDEntry (446825723u); 

      Type oType = null;
      int i;

      // The type of the value held before execution steers the result type; a null value expresses
      // no preference.
      if (m_oValue != null)
        oType = m_oValue.GetType();

			if (fTrace) DB2Trace.PDData1 (
        446825723u, 
        10u, 
        11u, 
        0, paramInfo.cType);
			// An unlisted C type throws an invalid cast.
			switch ((CTypes)paramInfo.cType)
	  	{
			  // Four-byte integer read straight from pData.
			  case CTypes.CLI_C_LONG:
				  if ((oType == typeof(DB2Int32)) || 
                ((paramInfo.iDirection == 4) && 
                 (m_fOutputParamType == ParamOutputType.DB2Type)))
				    m_oValue = new DB2Int32 (*(int*) paramInfo.pData);
				  else
				    m_oValue = *(int*) paramInfo.pData;
			    break;
			
			  case CTypes.CLI_C_BIGINT:
				  if ((oType == typeof(DB2Int64)) ||
                ((paramInfo.iDirection == 4) && 
                 (m_fOutputParamType == ParamOutputType.DB2Type)))
					  m_oValue = new DB2Int64 (*(Int64*) paramInfo.pData);
				  else
					  m_oValue = *(Int64*) paramInfo.pData;
				  break;
					
			  case CTypes.CLI_C_SHORT:
				  if ((oType == typeof(DB2Int16)) ||
                ((paramInfo.iDirection == 4) && 
                 (m_fOutputParamType == ParamOutputType.DB2Type)))
					  m_oValue = new DB2Int16 (*(short*) paramInfo.pData);
				  else
					  m_oValue = *(short*) paramInfo.pData;
				  break;
					
			  case CTypes.CLI_C_FLOAT:
				  if ((oType == typeof(DB2Real)) ||
                ((paramInfo.iDirection == 4) && 
                 (m_fOutputParamType == ParamOutputType.DB2Type)))
					  m_oValue = new DB2Real (*(float*) paramInfo.pData);
				  else
					  m_oValue = *(float*) paramInfo.pData;
				  break;
					
			  case CTypes.CLI_C_DOUBLE:
				  if (oType == typeof(DB2Double))
					  m_oValue = new DB2Double (*(double*) paramInfo.pData);
				  else if (oType == typeof(DB2Real370))
					  m_oValue = new DB2Real370 (*(double*) paramInfo.pData);
          else if ((paramInfo.iDirection == 4) && 
                   (m_fOutputParamType == ParamOutputType.DB2Type))
          {
            // For pure outputs, only the description type distinguishes a 370-format real from a
            // double.
            if (paramInfo.ddType == (int) DDTypes.SQLDD_FLT4_370)
					    m_oValue = new DB2Real370 (*(double*) paramInfo.pData);
            else
			        m_oValue = new DB2Double (*(double*) paramInfo.pData);
          }
				  else
					  m_oValue = *(double*) paramInfo.pData;
				  break;
					
			  // The OLE DB decimal C type is a raw 16-byte .NET decimal.
			  case CTypes.CLI_C_DECIMAL_OLEDB:
				if (oType == typeof(DB2Decimal) ||
                ((paramInfo.iDirection == 4) && 
                 (m_fOutputParamType == ParamOutputType.DB2Type)))
				  m_oValue = new DB2Decimal (*(decimal*) paramInfo.pData);
				  else
					  m_oValue = *(decimal*) paramInfo.pData;
				  break;
				
			  case CTypes.CLI_C_DECIMAL_IBM:
				  // This decimal C type arrives as ANSI text. It is parsed into DB2Decimal, or by
				  // Decimal.Parse under the current culture.
				  String szValue = Marshal.PtrToStringAnsi (paramInfo.pData);				  
					
				  if (oType == typeof(DB2Decimal) ||
                ((paramInfo.iDirection == 4) && 
                 (m_fOutputParamType == ParamOutputType.DB2Type)))
					  m_oValue = new DB2Decimal (szValue);
				  else
					  m_oValue = Decimal.Parse(szValue);
				  break;
				
			  case CTypes.CLI_C_TYPE_DATE:
				  // The date buffer holds three consecutive shorts: year, month and day.
				  short* short_ptr = (short*) paramInfo.pData;
				  if (oType == typeof(DB2Date) || 
                ((paramInfo.iDirection == 4) && 
                 (m_fOutputParamType == ParamOutputType.DB2Type)))
					  m_oValue = new DB2Date (new System.DateTime 
													  ((int)*short_ptr,
													   (int)*(short*)((long) short_ptr+sizeof(short)),
													   (int)*(short*)((long) short_ptr+2*sizeof(short))));
				  else
					  m_oValue = new DateTime((int)*short_ptr,
													   (int)*(short*)((long) short_ptr+sizeof(short)),
													   (int)*(short*)((long) short_ptr+2*sizeof(short)));
				  break;
				
			  case CTypes.CLI_C_TYPE_TIME:
				  // The time buffer holds three shorts: hours, minutes and seconds.
				  short* tmsh_ptr = (short*) paramInfo.pData;
				  if (oType == typeof(DB2Time) || 
                ((paramInfo.iDirection == 4) && 
                 (m_fOutputParamType == ParamOutputType.DB2Type)))
					  m_oValue = new DB2Time (new TimeSpan 
														((int)*tmsh_ptr,
														  (int)*(short*)((long) tmsh_ptr+sizeof(short)),
														  (int)*(short*)((long) tmsh_ptr+2*sizeof(short))));
				  else
					  m_oValue = new TimeSpan((int)*tmsh_ptr,
															(int)*(short*)((long) tmsh_ptr+sizeof(short)),
															(int)*(short*)((long) tmsh_ptr+2*sizeof(short)));
				  break;
				
			  case CTypes.CLI_C_TYPE_TIMESTAMP:
				  // Six shorts (year to second) fill bytes 0-11, and the fraction is a uint at
				  // byte 12, in nanoseconds.
				  short*	tsts_ptr	= (short*) paramInfo.pData;
				  uint* tsfrac_ptr	= (uint*) (((long) tsts_ptr)+12);
				  // A DB2TimeStamp takes the fraction divided by 1000, so 123456700 becomes
				  // 123456. A DateTime adds it in 100-nanosecond ticks, 1234567 for the same
				  // fraction.
				  if (oType == typeof(DB2TimeStamp) || 
                ((paramInfo.iDirection == 4) && 
                 (m_fOutputParamType == ParamOutputType.DB2Type)))
					  m_oValue = new DB2TimeStamp(
						  (int)*tsts_ptr,					// Year
						  (int)*(short*)((long) tsts_ptr+sizeof(short)),	// Month
						  (int)*(short*)((long) tsts_ptr+2*sizeof(short)),// Day
						  (int)*(short*)((long) tsts_ptr+3*sizeof(short)),// Hour
						  (int)*(short*)((long) tsts_ptr+4*sizeof(short)),// Minute
						  (int)*(short*)((long) tsts_ptr+5*sizeof(short)),// Second
						  ((int)*tsfrac_ptr) / 1000);
				  else
					  m_oValue = new DateTime((int)*tsts_ptr,					// Year
						  (int)*(short*)((long) tsts_ptr+sizeof(short)),	// Month
						  (int)*(short*)((long) tsts_ptr+2*sizeof(short)),// Day
						  (int)*(short*)((long) tsts_ptr+3*sizeof(short)),// Hour
						  (int)*(short*)((long) tsts_ptr+4*sizeof(short)),// Minute
						  (int)*(short*)((long) tsts_ptr+5*sizeof(short))).AddTicks // Second
						  (((int)*tsfrac_ptr) / 100);
				  break;
				
			  case CTypes.CLI_C_WCHAR:
				  if (fTrace) DB2Trace.PDData3(
					  446825723u, 30u, 
					  5u, 0, (oType != null ? oType.ToString() : "null"), 
					  11u, 0, paramInfo.iDataLength, 
					  11u, 0, paramInfo.iBufferSize);

					// The driver may report more data than the buffer holds, so only the smaller
					// length is read. For example, 20 bytes give 10 characters.
					m_iValueByteLength = Math.Min(paramInfo.iDataLength, paramInfo.iBufferSize);

					// Clobs and XML are created with the connection's CacheData setting, so a
					// parent collection with a connection is required here.
					if (oType == typeof(DB2String))
            m_oValue = new DB2String(Marshal.PtrToStringUni(paramInfo.pData, m_iValueByteLength/2));
          else if (oType == typeof(DB2Clob))
            m_oValue = new DB2Clob(Marshal.PtrToStringUni(paramInfo.pData, m_iValueByteLength/2), Parent.Connection.CacheData);
          else if (oType == typeof(DB2Xml) ||
                    (paramInfo.ddType == (int)DDTypes.SQLDD_NXMLSTR_EXTENC) ||
                    (paramInfo.ddType == (int)DDTypes.SQLDD_XMLSTR_EXTENC))
          {
              // XML in a wide buffer is copied out and re-encoded from UTF-16 to UTF-8 before
              // DB2Xml wraps it.
              byte[] binaryData = new byte[m_iValueByteLength];
              byte *pBuffer = (byte *) paramInfo.pData;
              for (i = m_iValueByteLength - 1; i >= 0; --i)
                binaryData[i] = pBuffer[i];

              byte[] converted = System.Text.Encoding.Convert(System.Text.Encoding.Unicode,
                  System.Text.Encoding.UTF8, binaryData, 0, m_iValueByteLength);

              m_oValue = new DB2Xml(converted, Parent.Connection.CacheData);
            }
            else if ((paramInfo.iDirection == 4) && 
                     (m_fOutputParamType == ParamOutputType.DB2Type))
            {
              // For pure outputs with DB2TypeOutput, character LOB descriptions give DB2Clob and
              // other descriptions give DB2String.
              if ((paramInfo.ddType == (int) DDTypes.SQLDD_NLOBCMIXED) ||
                  (paramInfo.ddType == (int) DDTypes.SQLDD_NLOBCDBCS))
                m_oValue = new DB2Clob(Marshal.PtrToStringUni(paramInfo.pData, m_iValueByteLength/2),
                  Parent.Connection.CacheData);
              else
                m_oValue = new DB2String(Marshal.PtrToStringUni(paramInfo.pData, m_iValueByteLength/2));
            }
				  else
					  m_oValue = Marshal.PtrToStringUni(paramInfo.pData, m_iValueByteLength/2);
				  break;
				
			  case CTypes.CLI_C_BINARY:
				  if (fTrace) DB2Trace.PDData3(
					  446825723u, 50u, 
					  5u, 0, (oType != null ? oType.ToString() : "null"), 
					  11u, 0, paramInfo.iDataLength, 
					  11u, 0, paramInfo.iBufferSize);

					// Same length rule as for wide strings: never more bytes than the buffer
					// holds.
					m_iValueByteLength = Math.Min(paramInfo.iDataLength, paramInfo.iBufferSize);

					if (oType == typeof(DB2Binary))
					  m_oValue= new DB2Binary ((byte*) paramInfo.pData, m_iValueByteLength);
          else if (oType == typeof(DB2Blob))
            m_oValue = new DB2Blob((byte*) paramInfo.pData, m_iValueByteLength, Parent.Connection.CacheData);
          else if (oType == typeof(DB2RowId))
            m_oValue = new DB2RowId((byte*) paramInfo.pData, m_iValueByteLength);
          else if (oType == typeof(DB2Xml) ||
                   (paramInfo.ddType == (int)DDTypes.SQLDD_NXMLSTR_EXTENC) ||
                   (paramInfo.ddType == (int)DDTypes.SQLDD_XMLSTR_EXTENC) ||
                   (paramInfo.ddType == (int)DDTypes.SQLDD_NXMLSTR_INTENC) ||
                   (paramInfo.ddType == (int)DDTypes.SQLDD_XMLSTR_INTENC))
          {
            // Binary XML is wrapped as it is, with no re-encoding.
            byte[] binaryData = new byte[m_iValueByteLength];
            byte *pBuffer = (byte *) paramInfo.pData;
            for (i = m_iValueByteLength - 1; i >= 0; --i)
              binaryData[i] = pBuffer[i];

            m_oValue = new DB2Xml(binaryData, Parent.Connection.CacheData);
          }
          else if ((paramInfo.iDirection == 4) && 
                   (m_fOutputParamType == ParamOutputType.DB2Type))
          {
            // Xml has been already handled by above else if (oType == typeof(DB2Xml))
            if (paramInfo.ddType == (int) DDTypes.SQLDD_NLOBBYTES)
              m_oValue = new DB2Blob((byte*) paramInfo.pData, m_iValueByteLength, Parent.Connection.CacheData);
            else if (paramInfo.ddType == (int) DDTypes.SQLDD_NROWID)
              m_oValue = new DB2RowId((byte*) paramInfo.pData, m_iValueByteLength);
            else
              m_oValue = new DB2Binary ((byte*) paramInfo.pData, m_iValueByteLength);
          }
				  else
				  {
            // With no DB2 type requested, the bytes are copied into a new byte array.
            byte[] binaryData = new byte[m_iValueByteLength];
            byte *pBuffer = (byte *) paramInfo.pData;
            for (i = m_iValueByteLength - 1; i >= 0; --i)
              binaryData[i] = pBuffer[i];
	          m_oValue = binaryData;
				  }
				  break;
				
			  case CTypes.CLI_C_USHORT:
				  // Unsigned values become DB2 signed types by cast, so 65535 gives DB2Int16 -1.
				  // Otherwise the unsigned value is boxed.
				  if (((paramInfo.iDirection == 4) && 
               (m_fOutputParamType == ParamOutputType.DB2Type)))
            m_oValue = new DB2Int16((Int16) (*(ushort*) paramInfo.pData));
          else
					  m_oValue = *(ushort*) paramInfo.pData;
				  break;
				
			  case CTypes.CLI_C_ULONG:
				  // Same rule for 32-bit values: 4294967295 becomes DB2Int32 -1.
				  if (((paramInfo.iDirection == 4) && 
               (m_fOutputParamType == ParamOutputType.DB2Type)))
            m_oValue = new DB2Int32((int) (*(uint*) paramInfo.pData));
          else
					  m_oValue = *(uint*) paramInfo.pData;
				  break;
				
			  case CTypes.CLI_C_UBIGINT:
				  // The buffer is read as Int64 and cast, which keeps the bit pattern for the
				  // ulong result.
				  if (((paramInfo.iDirection == 4) && 
               (m_fOutputParamType == ParamOutputType.DB2Type)))
					  m_oValue = new DB2Int64(*(Int64*) paramInfo.pData);
          else
					  m_oValue = (ulong) (*(Int64*) paramInfo.pData);

				  break;
				
			  case CTypes.CLI_C_CHAR:
          // Character data is accepted only into DB2Xml or a DB2-typed pure output, and it always
          // becomes DB2Xml; any other case throws an invalid cast.
          if ((oType == typeof(DB2Xml)) ||
              ((paramInfo.iDirection == 4) && 
               (m_fOutputParamType == ParamOutputType.DB2Type)))
          {
            if (fTrace) DB2Trace.PDData3(
              446825723u, 80u, 
              5u, 0, (oType != null ? oType.ToString() : "null"), 
              11u, 0, paramInfo.iDataLength, 
              11u, 0, paramInfo.iBufferSize);
              
            m_iValueByteLength = Math.Min (paramInfo.iDataLength, paramInfo.iBufferSize);
            byte[] binaryData = new byte[m_iValueByteLength];
            byte *pBuffer = (byte *) paramInfo.pData;
            for (i = m_iValueByteLength - 1; i >= 0; --i)
              binaryData[i] = pBuffer[i];

            m_oValue = new DB2Xml(binaryData);
          }
          else
          {
					  if (fTrace) DB2Trace.PDData3(
						  446825723u, 81u, 
						  5u, 0, (oType != null ? oType.ToString() : "null"), 
						  11u, 0, paramInfo.iDataLength, 
						  11u, 0, paramInfo.iBufferSize);

					  throw ADP.InvalidCast();
					}
				  break;

        case CTypes.CLI_C_DECIMAL64:
        case CTypes.CLI_C_DECIMAL128:

          // The buffer's bytes are reversed into decData, the opposite of the reversal
          // MarshalToNative applies on input.
          int iLen = paramInfo.iDataLength;
          byte[] decData = new byte[iLen];
          byte *pBufferD = (byte *) paramInfo.pData;
          fixed (byte* pDecDataEndian = &decData[0])
          {
            for (i = iLen - 1; i >= 0; --i)
              pDecDataEndian[i] = pBufferD[iLen - 1 - i];

            DecimalNumber dnum = new DecimalNumber(pDecDataEndian, 0, (ushort)iLen);

            DecimalContext dcCtxt;

            // An 8-byte value selects the 16-digit context, and any other length the 34-digit one.
            if(iLen==8)
              dcCtxt = DecimalContext.DecFloat16;
            else
              dcCtxt = DecimalContext.DecFloat34;
            
            // The truncation flag comes from the owning command's high-precision setting, so a
            // parent collection and command are required.
            m_oValue = new DB2DecimalFloat(dnum, dcCtxt, m_parent.Command.eFitHighPrecisionType == CS_FitHighPrecisionType.WithTruncate);
          }
          
          break;

        default:
				  // Any C type not handled above cannot be turned into a managed value.
				  throw ADP.InvalidCast();
		  }

			if (fTrace) DB2Trace.PDExit(446825723u, 0, uiTraceID);
		}

		internal void OnSchemaChanging()
		{
			// Forwards to the owning collection; a parameter outside any collection ignores the
			// notice.
			if (m_parent != null)
			{
				m_parent.OnSchemaChanging();
			}
		}

		/// <include file='dbdoc/xml_mydoc.xml' path='MyDocs/MyMembers[@name="ToString"]/*' />
		override public string ToString()
		{
			// Returns just the name, which is an empty string when none was set.
			return m_szParameterName;
		}


		/// <summary>
		/// Writes a scalar input value into paramInfo.pData according to paramInfo.cType and sets
		/// iDataLength. Arrays go to MarshalToNativeForArrayInput. Long strings, LOBs, streams and
		/// XML can instead be registered with SetDataAtExec, for StreamData to send during
		/// execution.
		/// </summary>
		[System.Security.SecuritySafeCritical]  // auto-generated
		private unsafe void MarshalToNative(ref DB2ParamInfo paramInfo, int iArrayBindCount, byte prevCType = 0)
		{
			pdFncEntry2(1090u, PD_TYPE_STRING, 0, m_oValue, PD_TYPE_SINT, 0, iArrayBindCount);
			// True when the explicit type is decimal and m_prevCType is the OLE DB decimal type.
			// In that case SHORT and DOUBLE values are written as UTF-16 text.
			bool wasDecimalLongStringPrevColumn = (m_explicitType != null) && (((int)m_explicitType._ddType) == ((int)DDTypes.SQLDD_NDECIMAL) && m_prevCType == ((int)CTypes.CLI_C_DECIMAL_OLEDB)) ;

			if (Parent == null)
			{
				ADP.TraceException(new Exception("MarshalToNative on a parameter outside a collection"));
			}

			// Either array mode takes the array marshaller, which also sets cardinality.
			if (m_iArrayLength > 0 || iArrayBindCount > 0)
			{
				MarshalToNativeForArrayInput(ref paramInfo, iArrayBindCount);
				return;
			}

			Type valueType = null;
			// valueType stays null for a null value; callers send nulls by indicator and do not
			// reach this method with them.
			if (m_oValue != null)
				valueType = m_oValue.GetType();
			pdFncData3(1090u, 10u, PD_TYPE_SINT, 0, paramInfo.cType, PD_TYPE_STRING, 0, valueType.ToString(), PD_TYPE_PTR, 0 , Parent );

			switch ((CTypes)paramInfo.cType)
			{
				case CTypes.CLI_C_LONG:
					// EnsureAlloc runs only when bHasOwnMemory is set; otherwise the existing
					// pData is written directly.
					if (paramInfo.bHasOwnMemory != 0) paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, sizeof(Int32));

					// A DB2Int32 is unwrapped. Any other value is unboxed as Int32, so a boxed
					// long or short throws InvalidCastException.
					if (valueType == typeof(DB2Int32))
					{
						Int32 iTmp = ((DB2Int32)m_oValue).Value;
						*(Int32*)paramInfo.pData = iTmp;
					}
					else
					{
						*(Int32*)paramInfo.pData = (Int32) m_oValue;
					}
					paramInfo.iDataLength = 4;
					break;

				case CTypes.CLI_C_BIGINT:
					if (paramInfo.bHasOwnMemory != 0) paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, sizeof(Int64));

					if (valueType == typeof(DB2Int64))
					{
						*(Int64*)paramInfo.pData = ((DB2Int64)m_oValue).Value;
					}
					else
					{
						*(Int64*)paramInfo.pData = (Int64) m_oValue;
					}
					paramInfo.iDataLength = 8;
					break;

				case CTypes.CLI_C_SHORT:
					// SHORT accepts DB2Int16, a bool (written as 0 or 1 under the conditions
					// below), text when the decimal-as-string case applies, or a boxed Int16.
					if (valueType == typeof(DB2Int16))
					{
						*(Int16*)paramInfo.pData = ((DB2Int16)m_oValue).Value;
					}
					else if (valueType == typeof(bool))
					{
						//Allow use of booleans in input parameters
						if (paramInfo.bHasOwnMemory != 0) paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, sizeof(Int16));
						//Until System.Data.Boolean is supported, we only accept booleans that are explicitly set with db2 type as Boolean.
						if ((m_parent.Command.AllowBooleanInputInParameters && m_explicitType != null && m_explicitType._dbType == System.Data.DbType.Boolean) || Parent.Connection != null && (Parent.Connection.eServerType == DB2ServerTypes.DB2_UW) )
							*(Int16*)paramInfo.pData = Convert.ToInt16((bool)m_oValue);
						else
							throw ADP.InvalidCast();
					}
					// Fix 59229
					// If the previous column was a decimal sent as a string, this value is sent as a string too.
					else if (wasDecimalLongStringPrevColumn)
					{
						// Convert data into a string and use chars
						string strBuffer = m_oValue.ToString();
						// The value's ToString text is copied as UTF-16: 42 becomes "42", with an
						// iDataLength of 4 bytes.
						int iLen = strBuffer.Length;
						// Since we're using CTypes.CLI_C_WCHAR, we must use 2 bytes for each char
						fixed (char * q = strBuffer)
						{
							char* p = (char*)paramInfo.pData;
							for(int i = iLen - 1; 0 <= i; --i )
								p[i] = q[i]; 
						}
						// The length is in bytes, two per character.
						paramInfo.iDataLength = iLen * sizeof(char);
					}
					else
					{
						*(Int16*)paramInfo.pData = (Int16) m_oValue;
						paramInfo.iDataLength = sizeof(Int16);
					}
					break;

				case CTypes.CLI_C_FLOAT:
					if (paramInfo.bHasOwnMemory != 0) paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, sizeof(float));

					if (valueType == typeof(DB2Real))
					{
						*(float*)paramInfo.pData = ((DB2Real)m_oValue).Value;
					}
					else
					{
						*(float*)paramInfo.pData = (float)m_oValue;
					}
					paramInfo.iDataLength = 4;
					break;

				case CTypes.CLI_C_DOUBLE:
					if (paramInfo.bHasOwnMemory != 0) paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, sizeof(double));

					// DB2Double and DB2Real370 are unwrapped. Other values go out as text in the
					// decimal-as-string case, or are unboxed as double.
					if (valueType == typeof(DB2Double))
					{
						*(double*)paramInfo.pData = (double)((DB2Double)m_oValue).Value;
					}
					else if(valueType == typeof(DB2Real370))
					{
						*(double*)paramInfo.pData = ((DB2Real370)m_oValue).Value;
					}
					// Fix 59229
					// If the previous column was a decimal sent as a string, this value is sent as a string too.
					else if (wasDecimalLongStringPrevColumn)
					{
						// Convert data into a string and use chars
						string strBuffer = m_oValue.ToString();
						int iLen = strBuffer.Length;
						// Since we're using CTypes.CLI_C_WCHAR, we must use 2 bytes for each char
						fixed (char * q = strBuffer)
						{
							char* p = (char*)paramInfo.pData;
							for(int i = iLen - 1; 0 <= i; --i )
								p[i] = q[i]; 
						}
						paramInfo.iDataLength = iLen * sizeof(char);
					}
					else
					{
						*(double*)paramInfo.pData = (double)m_oValue;
						paramInfo.iDataLength = 8;
					}
					break;

				case CTypes.CLI_C_DECIMAL_OLEDB:

					// 16 bytes hold the .NET decimal as it is in memory.
					if (paramInfo.bHasOwnMemory != 0) paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, 16);
					pdTraceCodePath(10u);
					
					*(decimal*)paramInfo.pData = (decimal)m_oValue;
					paramInfo.iDataLength = 16;

					break;
				case CTypes.CLI_C_TYPE_DATE:
				{
					// Three shorts: year, month and day.
					if (paramInfo.bHasOwnMemory != 0) paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, 6);

					DateTime dt1;
					// A DB2Date is unwrapped; anything else must unbox as DateTime.
					if (valueType == typeof(DB2Date))
						dt1 = ((DB2Date)m_oValue).Value;
					else
						dt1 = (DateTime)m_oValue;

					//Fix 60897
					short* p = (short*)paramInfo.pData;
					*p = (short)dt1.Year;
					*(p+1) = (short)dt1.Month;
					*(p+2) = (short)dt1.Day;

					paramInfo.iDataLength = 6;
					break;
				}

				case CTypes.CLI_C_TYPE_TIME:
				{
					if (paramInfo.bHasOwnMemory != 0) paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, 6);

					TimeSpan tm;
					if (valueType == typeof(DB2Time))
						tm = ((DB2Time)m_oValue).Value;
					else
						tm = (TimeSpan)m_oValue;

					// SQL extension notation of time cannot be used, because it accepts 00-23 hours only.
					//
					short* p = (short*)paramInfo.pData;
					// A span of exactly 24 hours has Hours 0 and Days 1, so it is written
					// explicitly as 24:00:00. Other spans keep only their Hours, Minutes and
					// Seconds.
					if (tm.TotalHours != 24)
					{
						*p = (short)tm.Hours;
						*(p+1) = (short)tm.Minutes;
						*(p+2) =  (short)tm.Seconds;
					}
					else
					{
						*p = 24;
						*(p+1) = (short)0;
						*(p+2) = (short)0;
					}

					paramInfo.iDataLength = 6;
					break;
				}

				case CTypes.CLI_C_TYPE_TIMESTAMP:
				{
					// is24hour comes from DB2TimeStamp values. When it is true, the hour is
					// written as 24 and the fraction as 0.
					bool is24hour = false;
					if (paramInfo.bHasOwnMemory != 0) paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, 16);

					// User can pass in either DB2TimeStamp or string
					DateTime dt;
					// DB2TimeStampOffset contributes its inner DB2TimeStamp, and its offset is not
					// written in this layout.
					if (valueType == typeof(DB2TimeStamp) || valueType == typeof(DB2TimeStampOffset))
					{
						DB2TimeStamp tm = DB2TimeStamp.Null;
						if (valueType == typeof(DB2TimeStampOffset))
							tm = ((DB2TimeStampOffset)m_oValue).IntenalDB2TimeStamp;
						else
							tm = ((DB2TimeStamp)m_oValue);
						is24hour = tm.Is24hrFormat;
						dt = tm.InternalDateTime;
					}
					else if (valueType == typeof(DB2DateTime))
					{
						// For IDS Servers, Fix 59374
						if (Parent.Connection != null && (Parent.Connection.eServerType == DB2ServerTypes.DB2_IDS || (int)Parent.Connection.eServerType == 0) )
						{
							// DB2DateTime is accepted only on an IDS server or while the server
							// type is 0; any other server traces and throws an invalid cast.
							DB2TimeStamp tm = (DB2TimeStamp)(DB2DateTime)m_oValue;
							is24hour = tm.Is24hrFormat;
							dt = tm.InternalDateTime;
						}
						else
						{
							pdFncData3(1090u, 17u, PD_TYPE_SINT, 0, paramInfo.cType, PD_TYPE_STRING, 0, valueType.ToString(), PD_TYPE_SINT, 0, (int) Parent.Connection.eServerType);
							throw ADP.InvalidCast();
						}
					}
					else if (valueType == typeof(DateTimeOffset)) //new data type added to 3.0
					{
						// The offset is dropped and the clock time is kept.
						DateTimeOffset datetimeoffsetValue = (DateTimeOffset)m_oValue;
						dt = datetimeoffsetValue.DateTime;
					}
					else
						dt = (DateTime)m_oValue;

					// Fix 60897
					short* p = (short*)paramInfo.pData;
					// The fraction uint sits after the six shorts, at byte 12.
					uint* q = (uint*)(p + 6);
					*p = (short)dt.Year;
					*(p + 1) = (short)dt.Month;
					*(p + 2) = (short)dt.Day;
					*(p + 3) = (short)dt.Hour;
					*(p + 4) = (short)dt.Minute;
					*(p + 5) = (short)dt.Second;
					// For 24 hour, the fraction doesn't matter, they don't want to use it.
					if (!is24hour)
					{
						// Fix 59281
						// Only the ticks below a second matter: subtract a DateTime built from
						// year, month, day, hour, minute and second, and the remainder is the fraction.
						// A new DateTime is built so that the `Kind` of `m_oValue` does not matter.
						DateTime dt1 = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
						// For a time of 10:15:30.1234567, dt1 is 10:15:30 and ticks is 1234567, so
						// the fraction written is 123456700 nanoseconds.
						long ticks = dt.Ticks - dt1.Ticks;
						// Convert Ticks to Nanoseconds
						*q = (uint)(ticks * 100);
					}
					else
					{
						*(p + 3) = (short)24;
						*q = 0;
					}
					paramInfo.iDataLength = 16;
					break;
				}

				case CTypes.CLI_C_TYPE_TIMESTAMP_EXT:
				{
					// The extended layout is 20 bytes: six shorts, then two uints. The first uint
					// holds nine fraction digits and the second holds digits beyond nine for
					// DB2TimeStamp values.
					bool is24hour = false;
					if (paramInfo.bHasOwnMemory != 0) paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, 20);

					// User can pass in either DB2TimeStamp or string
					DateTime dt;

					short* p = (short*)paramInfo.pData;
					uint* q = (uint*)(p+6);
					if (valueType == typeof(DB2TimeStamp) || valueType == typeof(DB2TimeStampOffset))
					{
						DB2TimeStamp tm = DB2TimeStamp.Null;
						if (valueType == typeof(DB2TimeStampOffset))
							tm = ((DB2TimeStampOffset)m_oValue).IntenalDB2TimeStamp;
						else
							tm = (DB2TimeStamp)m_oValue;
						is24hour = tm.Is24hrFormat;
						dt = tm.InternalDateTime;
						// A fraction of up to nine digits fits the first uint after scaling by the
						// tsPOW entry for its precision. Longer fractions are split after nine
						// digits, and the remaining digits go to the second uint.
						if(tm.Precision <= 9)
						{
							//Fix 84264 multiplying so that it gets filled correctly
							uint val = uint.Parse(tm.Fraction) * (uint)DB2TimeStamp.tsPOW [9 - tm.Precision];
							*q = val;
							*(q+1) = (uint)0;
						}
						else
						{
							*q = uint.Parse(tm.Fraction.Substring(0, 9)); 							
							uint val = (uint)(uint.Parse(tm.Fraction.Substring(9, tm.Precision-9)) * DB2TimeStamp.tsPOW[12 - tm.Precision]);
							*(q+1) = val;
						}
						// The timestamp precision travels in iScale.
						paramInfo.iScale = (byte)tm.Precision;
					}
					else
					{
						// A plain DateTime writes its sub-second ticks as nanoseconds in the first
						// uint and 0 in the second.
						dt = (DateTime)m_oValue;
						// Fix 59281
						// Only the ticks below a second matter: subtract a DateTime built from
						// year, month, day, hour, minute and second, and the remainder is the fraction.
						// A new DateTime is built so that the `Kind` of `m_oValue` does not matter.
						DateTime dt1 = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
						long ticks = dt.Ticks - dt1.Ticks;
						// Convert Ticks to Nanoseconds
						*q = (uint)(ticks * 100);
						*(q+1) = 0;
					}
					//Fix 60897
					*p = (short)dt.Year;
					*(p + 1) = (short)dt.Month;
					*(p + 2) = (short)dt.Day;
					*(p + 3) = (short)dt.Hour;
					*(p + 4) = (short)dt.Minute;
					*(p + 5) = (short)dt.Second;
					// For 24 hour, the fraction doesn't matter, they don't want to use it.
					if (is24hour)
					{
						*(p+3) = (short)24;
						*q = 0;
						*(q+1) = 0;
					}
					paramInfo.iDataLength = 20;
					break;
				}

				case CTypes.CLI_C_TYPE_TIMESTAMP_EXT_TZ:
				{
					bool is24hour = false;
					// The zoned layout is 24 bytes. The offset's hours and minutes sit at shorts
					// 10 and 11, after the fraction uints.
					if (paramInfo.bHasOwnMemory != 0) paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, 24);
					DateTimeOffset dto;
					TimeSpan ts = new TimeSpan();
					// User can pass in either DB2TimeStamp or string

					short* p = (short*)paramInfo.pData;
					uint* q = (uint*)(p+6);
					if (valueType == typeof(DB2TimeStampOffset) || valueType == typeof(DB2TimeStamp))
					{
						DB2TimeStampOffset tm = DB2TimeStampOffset.Null;
						// A DB2TimeStamp without a zone gets the local offset in effect now, not
						// the offset at its own date.
						if (valueType == typeof(DB2TimeStamp))
							tm = new DB2TimeStampOffset((DB2TimeStamp)m_oValue, TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now));
						else
							tm = (DB2TimeStampOffset)m_oValue;
						ts = tm.TimeZoneOffset;
						DB2TimeStamp interim = tm.IntenalDB2TimeStamp;
						is24hour = interim.Is24hrFormat;
						dto = (DateTimeOffset)interim.InternalDateTime;

						if(interim.Precision <= 9)
						{
							//Fix 82271
							uint val = uint.Parse(interim.Fraction) * (uint)DB2TimeStamp.tsPOW [9 - interim.Precision];
							*q = val;
							*(q+1) = (uint)0;

						}
						else
						{
							//Fix 60897
							*q = uint.Parse(interim.Fraction.Substring(0, 9)); 
							uint val = (uint)(uint.Parse(interim.Fraction.Substring(9, interim.Precision-9)) * DB2TimeStamp.tsPOW[12 - interim.Precision]);
							*(q+1) = val;
						}
						paramInfo.iScale = (byte)interim.Precision;
					}
					else
					{
						// A DateTime likewise takes the current local offset, and any other value
						// must unbox as DateTimeOffset.
						if (valueType == typeof (DateTime))
							dto = new DateTimeOffset((DateTime)m_oValue, TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now)) ;
						else
							dto = (DateTimeOffset)m_oValue;

						// The offset written is the value's own offset.
						ts = dto.Offset;
						// Only the ticks below a second matter: subtract a value built from
						// year, month, day, hour, minute and second, and the remainder is the fraction.
						DateTimeOffset dtoi = new DateTimeOffset(dto.Year, dto.Month, dto.Day, dto.Hour, dto.Minute, dto.Second, TimeSpan.Zero);
						// dtoi uses offset zero, but both Ticks count clock time, so the
						// difference is just the sub-second part.
						long ticks = dto.Ticks - dtoi.Ticks;
						// Convert Ticks to Nanoseconds
						*q = ((uint)(ticks * 100)) ;
						*(q+1) = 0;
					}

					*p = (short)dto.Year;
					*(p+1) = (short)dto.Month;
					*(p+2) = (short)dto.Day;
					*(p+3) = (short)dto.Hour;
					*(p+4) = (short)dto.Minute;
					*(p+5) = (short)dto.Second ;
					// For 24 hour, the fraction doesn't matter, they don't want to use it.
					if (is24hour)
					{
						*(p+3) = 24;
						*q = 0;
						*(q+1) = 0;
					}
					// Hours and Minutes keep the sign of the offset, so -5:30 writes -5 and -30.
					paramInfo.iDataLength = 24;
					*(p + 10) = (short)ts.Hours;
					*(p + 11) = (short)ts.Minutes;
					break;

				}

				case CTypes.CLI_C_WCHAR:
					pdTraceCodePath(40u);

					// Fix 39267
					if (Type.GetTypeCode(m_oValue.GetType()) == TypeCode.Char)
					{
						// A single char is written as one UTF-16 unit.
						char* p = (char*)paramInfo.pData;
						*p = (char)m_oValue;
						paramInfo.iDataLength = sizeof(char);
					}
					else
					{
						pdTraceCodePath(41u);

						// Size is read through the property, so an unspecified size is derived
						// from the value in characters. A TextReader always counts as over the
						// threshold.
						int iValueByteLength = Size;
						if (m_oValue is TextReader)
						{
							iValueByteLength = USEPUTDATA_THRESHOLD + 1;
						}

						// Special case when passing in a String, DB2String, char array, DB2Clob or TextReader:
						// large values use the PutData mechanism.
						if (iValueByteLength > USEPUTDATA_THRESHOLD &&
								m_bEnablePutData &&
								Parent.Connection._bParamStreaming &&
								!Parent.Connection._bChainStarted
								&& paramInfo.ddType != (short)DDTypes.SQLDD_NXMLSTR_EXTENC
								&& paramInfo.ddType != (short)DDTypes.SQLDD_NXMLSTR_INTENC
								&& (valueType == typeof(DB2String) ||
									valueType == typeof(char[]) ||
									valueType == typeof(string) ||
									valueType == typeof(DB2Clob) ||
									m_oValue is TextReader)
							)
						{
							// Deferred: StreamData sends the value during execution, and m_iSize *
							// 2 bytes are declared. XML descriptions, a running chain, disabled
							// put-data or connection streaming turned off keep the value inline.
							paramInfo.SetDataAtExec(m_parent, m_iSize * 2);
						}
						else
						{
							// Inline path: each supported type is reduced to a string, with
							// DB2String and DB2Clob giving their Value rather than ToString.
							string stringValue;
							if (valueType == typeof(DB2String))
							{
								DB2String db2string = (DB2String)m_oValue;
								stringValue = db2string.Value;
							}
							else if (valueType == typeof(DB2Decimal))
							{
								DB2Decimal db2decimal = (DB2Decimal)m_oValue;
								stringValue = db2decimal.ToString();
							}
							else if (valueType == typeof(char[]))
							{
								stringValue = new string((char[])m_oValue);
							}
							else if (valueType == typeof(DB2Clob))
							{
								stringValue = ((DB2Clob)m_oValue).Value;
							}
							else if (m_oValue is TextReader)
							{
								// A TextReader reaches this point only when streaming is not
								// possible, and it is read to its end here.
								stringValue = ((TextReader)m_oValue).ReadToEnd();
							}
							else
							{
								stringValue = m_oValue.ToString();
							}

							//An xml string is sent in UTF-16: a declaration with a UTF-8 encoding attribute
							//has that attribute stripped, and a fragment without a declaration is wrapped in one.
							pdTraceCodePath(42u);

							// XML string descriptions get the declaration treatment before
							// copying.
							if (paramInfo.ddType == (short)DDTypes.SQLDD_NXMLSTR_EXTENC || paramInfo.ddType == (short)DDTypes.SQLDD_NXMLSTR_INTENC)
							{

								// To check XML doc has an XML declaration while inserting string into XML type param by
								// casting string type param

								string leftBracket = "<?";
								string rightBracket = "?>";
								// A value starting with "<?" and containing "?>" keeps its
								// declaration, passed through StripUTF8EncAttribFromXmlDecl.
								// Anything else, such as "<a/>", becomes "<?xml version='1.0'
								// ?><a/>".
								int firstIndex = stringValue.IndexOf(leftBracket);
								//Strip utf8, utf-8 from encoding attribute and wrap it to make it UTF16
								if( (stringValue.IndexOf(rightBracket) > firstIndex) && stringValue.StartsWith(leftBracket) )
								{
									pdTraceCodePath(43u);
									stringValue = DB2ConnPool.StripUTF8EncAttribFromXmlDecl(stringValue);
								}
								else
								{
									//assume that the user passed the xml fragment as string and wrap it with XML declaration.
									stringValue = "<?xml version='1.0' ?>" + stringValue;
								}
							}

							// length counts UTF-16 code units; the buffer uses two bytes per unit.
							int length = stringValue.Length;

							// Similar to blobs, we must reserve the max size if we are doing an InOut parameter
							// larger than the value.
							if (m_direction == ParameterDirection.InputOutput && m_iSize > length)
							{
								// In-out values reserve Size characters, so a longer returned
								// string still fits.
								paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, m_iSize * 2);
							}
							else
							{
								paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, length * 2);
							}

							// Copy a C# string to an SQLWCHAR array
							fixed (char * q = stringValue)
							{
								char * p = (char*)paramInfo.pData;
								for(int i = length - 1; 0 <= i; --i )
									p[i] = q[i];
							}

							// The bound length is in bytes; the buffer may be larger for in-out
							// values.
							paramInfo.iDataLength = length * sizeof(char);
						}
					}
					break;
				case CTypes.CLI_C_BINARY:
				case CTypes.CLI_C_BINARYXML:

					pdFncData3(1090u, 11u, PD_TYPE_SINT, 0, paramInfo.ddType, PD_TYPE_STRING, 0, valueType.ToString(), PD_TYPE_PTR, 0 , m_oValue );
					//Remove nullable flag from the ddtype in order to find out isXml type param to use specialized marshal method
					short actualDDType = DB2DataDescriptor.DDTypeIsNullable((ushort)paramInfo.ddType) ? (short)(paramInfo.ddType - 1) : paramInfo.ddType;

					// XML binary descriptions take the XML path, as do XML-capable descriptions
					// given a DB2Xml or an XmlReader; everything else is plain binary.
					// actualDDType drops the nullable variant, which is one above the non-nullable
					// code.
					if( paramInfo.ddType == (int)DDTypes.SQLDD_NXMLBIN
								|| paramInfo.ddType == (int)DDTypes.SQLDD_XMLBIN
								|| paramInfo.ddType == (int)DDTypes.SQLDD_XMLUTF8BIN
								|| paramInfo.ddType == (int)DDTypes.SQLDD_NXMLUTF8BIN
								|| ( DB2DataDescriptor.DDTypeValidForXmlReader( (DDTypes)actualDDType )
									&& ( ( valueType == typeof(DB2Xml) )
												|| ( (valueType == typeof(System.Xml.XmlReader)) || (m_oValue is System.Xml.XmlReader)) )
									)
							)
					{
						if (m_oValue == null)
						{
							ADP.TraceException(new Exception("We shouldn't be marshalling to native for nulls"));
						}

						// A stream must be readable and is always deferred, with Size as the
						// declared length.
						if ((valueType == typeof(Stream)) || m_oValue is Stream)
						{
							if (!((Stream)m_oValue).CanRead)
							{
								throw ADP.InvalidCast();
							}
							paramInfo.SetDataAtExec(m_parent, m_iSize);
						}
						else if( (valueType == typeof(DB2Xml))
							|| (m_oValue is byte[]) )
						{
							// Copy the data if small and use putdata if large
							int bufLen;
							// bufLen is the XML or byte array length. Above 32768 bytes, or with
							// InternalProperty1 set, the data is deferred to StreamData.
							DB2Xml xmlVal = DB2Xml.Null;
							if(valueType == typeof(DB2Xml))
							{
								xmlVal = (DB2Xml)m_oValue;
								bufLen = xmlVal.Length;
							}
							else
							{
								bufLen = ((byte[])m_oValue).Length;
							}

							// If the data is larger than the threshold, or streaming is forced, send the data via PutData.
							if (bufLen > USEPUTDATA_THRESHOLD || _bForceStream)
							{
								//Note this will be marshaled with pNative set to NULL and then streamed within CLI.Execute()
								paramInfo.SetDataAtExec(m_parent, m_iSize);
							}
							else
							{
								byte[] serialData = null;
								if(valueType == typeof(DB2Xml))
								{
									// Short XML is serialised to bytes and copied inline.
									serialData = xmlVal.GetBytes();
								}
								else
								{
									serialData = (byte[])m_oValue;
								}

								if (serialData == null)
								{
									ADP.TraceException(new Exception("No xml data buffer?"));
								}

								pdFncData3(1090u, 300u, PD_TYPE_STRING, 0, bufLen.ToString(), PD_TYPE_PTR, 0, serialData, PD_TYPE_STRING, 0, (serialData != null ? DB2ConnPool.ToHexString(serialData) : ""));

								// An empty buffer allocates nothing and binds length 0.
								if (bufLen > 0)
								{
									//Fix 63318, In and In/Out the parameterLength would carry true parameter length

									if ((m_direction == ParameterDirection.InputOutput && m_iSize > bufLen))
									{
										// In-out values reserve Size bytes when Size is larger, so
										// a longer result fits.
										paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, m_iSize);
									}
									else
									{
										paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, bufLen);
									}


									fixed (byte* ptrSerialData = serialData)
									{
										byte* p = (byte*)paramInfo.pData;
										for (int i = bufLen - 1; 0 <= i; --i)
											p[i] = ptrSerialData[i];
									}

								}

								paramInfo.iDataLength = bufLen;
							}
						}
						else if( (valueType == typeof(System.Xml.XmlReader)) || (m_oValue is System.Xml.XmlReader) ||
										(valueType == typeof(System.Xml.XmlDocument)) || (m_oValue is System.Xml.XmlDocument) ||
										(valueType == typeof(System.Xml.Schema.XmlSchema)) || (m_oValue is System.Xml.Schema.XmlSchema)
						)
						{  // we need to convert Xml to Binary now and apply the same rules
							// forceStream says to not convert and just setDataAtExec
							if (_bForceStream)
							{
								// With forced streaming the object is not serialised here;
								// StreamData does it during execution.
								paramInfo.SetDataAtExec(m_parent, m_iSize);
							}
							else
							{
								byte[] serialData = null;
								// XmlReader content is loaded into an XmlDocument and saved; an
								// XmlDocument is saved directly, and an XmlSchema is written. All
								// of them end up in the memory stream.
								System.IO.MemoryStream mem = new System.IO.MemoryStream();

								// XmlDocument doesn't implement IXPathNavigable but does implement XmlNode, could be a performance hit
								if ((valueType == typeof (System.Xml.XmlReader)) || (m_oValue is System.Xml.XmlReader))
								{
									System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
									xmldoc.Load((System.Xml.XmlReader) m_oValue );
									xmldoc.Save(mem);
								}
								else if ((valueType == typeof (System.Xml.XmlDocument)) || (m_oValue is System.Xml.XmlDocument))
								{
									((System.Xml.XmlDocument)m_oValue).Save(mem);
								}
								else if ((valueType == typeof (System.Xml.Schema.XmlSchema)) || (m_oValue is System.Xml.Schema.XmlSchema))
								{
									(m_oValue as System.Xml.Schema.XmlSchema).Write(mem);
								}
								else
								{
									ADP.TraceException(new Exception("programming error, invalid type"));
								}

								// Trim off extra empty bytes at the end. the buffer we're grabbing uses a fixed allocation, which can be a lot more
								//   than the XML. So, we specify a capacity
								if (mem.Length > 0 && mem.Capacity > mem.Length)
								{
									// GetBuffer returns the whole internal array, so capacity is
									// cut to Length first; otherwise unused trailing bytes would
									// be bound.
									mem.Capacity = (int)mem.Length;
								}
								// After the trim the buffer length equals the serialised length.
								serialData = mem.GetBuffer();

								if (serialData == null)
								{
									ADP.TraceException(new Exception("No xml data buffer?"));
								}

								int bufLen = serialData.Length;

								pdFncData3(1090u, 350u, PD_TYPE_STRING, 0, bufLen.ToString(), PD_TYPE_PTR, 0, serialData, PD_TYPE_STRING, 0, (serialData != null ? DB2ConnPool.ToHexString(serialData) : ""));
								if (bufLen > 0)
								{
									//Fix 63318, In and In/Out the parameterLength would carry true parameter length

									if ((m_direction == ParameterDirection.InputOutput && m_iSize > bufLen))
									{
										paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, m_iSize);
									}
									else
									{
										paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, bufLen);
									}

									fixed (byte* ptrSerialData = serialData)
									{
										byte* p = (byte*)paramInfo.pData;
										for (int i = bufLen - 1; 0 <= i; --i)
											p[i] = ptrSerialData[i];
									}
								}

								paramInfo.iDataLength = bufLen;
							}
						} // Xml-Object==TypeOf
						else
						{
							pdFncData2(1090u, 19u, PD_TYPE_SINT, 0, paramInfo.cType, PD_TYPE_STRING, 0, valueType.ToString());
							// Types that cannot be sent as XML are refused with an invalid cast.
							throw ADP.InvalidCast();
						}
					} // XmlValueType
					// Fix 25204 - streaming optimization
					else if (!m_bEnablePutData ||
									!Parent.Connection._bParamStreaming ||
									Parent.Connection._bChainStarted ||
									m_iSize < USEPUTDATA_THRESHOLD)
					{
						// Plain binary is copied inline when put-data is off, connection streaming
						// is off, a chain is running or the stored m_iSize is under 32768.
						// Otherwise it is deferred. The test uses the stored size, not the value's
						// length.
						byte[] bValue;

						// Fix 65338
						if (valueType == typeof(DB2Binary))
						{
							DB2Binary binValue = (DB2Binary)m_oValue;
							bValue = binValue.Value;
						}
						else if (valueType == typeof(DB2Blob))
						{
							DB2Blob blobValue = (DB2Blob)m_oValue;
							bValue = blobValue.Value;
						}
						else if (valueType == typeof(DB2RowId))
						{
							DB2RowId rowIdValue = (DB2RowId)m_oValue;
							bValue = rowIdValue.Value;
						}
						else // Stream
						{
							// A readable stream is deferred even on the inline path, so it leaves
							// the switch without copying; an unreadable one is only traced.
							if(valueType == typeof(Stream) || m_oValue is Stream)
							{
								pdFncData1(1090u, 97u, PD_TYPE_BOOL, 0, ((Stream)m_oValue).CanRead);
								//Fix 68981 if stream cant be read throw an error
								if (!((Stream)m_oValue).CanRead)
								{
									ADP.TraceException(new Exception("Must be able to read from stream"));
								}
								paramInfo.SetDataAtExec(m_parent, m_iSize);
								break;
							}

							// Any other value must be a byte array; anything else throws
							// InvalidCastException.
							bValue = (byte[])m_oValue;
						}

						// Fix 25972: Don't do this for xml columns, only legacy LOB binary
						int length = bValue.Length;

						// Similar to blobs, we must reserve the max size if we are doing an InOut parameter
						// larger than the value.
						if (length > 0)
						{
							// In-out values reserve the larger of Size and the data length.
							if (m_direction == ParameterDirection.InputOutput && m_iSize > length)
							{
								paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool,  m_iSize);
							}
							else
							{
								paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool,  length);
							}

							fixed (byte* source = bValue)
							{
								byte* p = (byte*)paramInfo.pData;
								for(int i = length - 1; 0 <= i; --i )
									p[i] = source[i]; 
							}
						}

						// An empty array binds length 0 without allocating.
						paramInfo.iDataLength = length;
					}
					else
					{
						// Streamed XML & LOBs
						paramInfo.SetDataAtExec(m_parent, m_iSize);
					}
					break;

				case CTypes.CLI_C_USHORT:
					if (paramInfo.bHasOwnMemory != 0) paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, sizeof(UInt16));

					*(UInt16*)paramInfo.pData = (ushort)m_oValue;

					// Unsigned values must unbox as exactly their own type.
					paramInfo.iDataLength = 2;
					break;

				case CTypes.CLI_C_ULONG:
					if (paramInfo.bHasOwnMemory != 0) paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, sizeof(UInt32));

					*(UInt32*)paramInfo.pData = (UInt32) m_oValue;
					paramInfo.iDataLength = 4;
					break;

				case CTypes.CLI_C_UBIGINT:
					if (paramInfo.bHasOwnMemory != 0) paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, sizeof(UInt64));

					*(UInt64*)paramInfo.pData = (UInt64) m_oValue;
					paramInfo.iDataLength = 8;
					break;

				case CTypes.CLI_C_DECIMAL64:
				case CTypes.CLI_C_DECIMAL128:
				{
					// The decimal float's raw bytes are reversed into the buffer, the same order
					// MarshalToManaged undoes on output.
					DB2DecimalFloat df = (DB2DecimalFloat)m_oValue;

					byte[] array  = df.RawValue;

					int len = (array!=null?array.Length:0);

					pdFncData1(1090u, 98u, PD_TYPE_SINT, 0, len );

					// The allocation uses the raw length, 8 or 16 bytes depending on the value.
					if (paramInfo.bHasOwnMemory != 0) paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, len);

					
					if (len <= 0)
					{
						ADP.TraceException(new Exception("iValueLength should always be greater than 0. Current value is " + len.ToString()));
					}

					// we have to reverse them... 
					byte* p = (byte*)paramInfo.pData;
					
					fixed (byte* pv = array)
					{
						for(int i =len-1;0<=i;--i)
							p[i] = pv[len -1- i]; 
					}
						
					paramInfo.iDataLength = len;
					break;
				}

				default:
					pdFncData1(1090u, 99u, PD_TYPE_SINT, 0, paramInfo.cType);
					throw ADP.InvalidCast();
			}

			// Clearing the flag makes Size derive from the value again next time, so a size set
			// for one execution does not stay pinned.
			m_bUserSpecifiedSize = false;

			pdFncExit(1090u);
		}

		/// <summary>
		/// Fills column-wise buffers: countOfElements fixed-width slots, one indicator per row, and
		/// for variable-length types one byte length per row. Null, DBNull and INullable nulls get
		/// SQL_NULL_DATA; Default and Unassigned get the extended indicators; other rows get 0 and
		/// their data. Long rows under ArrayBindCount can be stored in the parent's data-at-exec
		/// table and marked -2.
		/// </summary>
		[System.Security.SecuritySafeCritical]  // auto-generated
		private unsafe void MarshalToNativeForArrayInput(ref DB2ParamInfo paramInfo, int iArrayBindCount)
		{
			pdFncEntry2(1409u, PD_TYPE_SINT, 0, this.m_iArrayLength, 
				PD_TYPE_SINT, 0, iArrayBindCount);

			Array paramArray = (Array) m_oValue;
			object arrayElement = null;
			// The array's declared element type selects typed paths, such as Int32[] or
			// DB2Int32[], or the general object[] path.
			Type valueType = paramArray.GetType().GetElementType();

			byte* ptrToValue;
			int* ptrToValueInd, ptrToValueSize;
			int countOfElements;

			// ArrayLength wins when set; otherwise the command's bind count gives the row count.
			countOfElements = (m_iArrayLength > 0 ? m_iArrayLength : iArrayBindCount);
			// Rows may be deferred to data-at-exec only under ArrayBindCount, with put-data
			// enabled, connection streaming on and no chain running.
			bool rememberData = (iArrayBindCount > 0 && this.m_bEnablePutData && this.Parent.Connection._bParamStreaming && 
					!this.Parent.Connection._bChainStarted);

			pdFncData2(1409u, 10u, PD_TYPE_SINT, 0, paramInfo.cType, 
				PD_TYPE_STRING, 0, valueType.ToString());

			switch ((CTypes)paramInfo.cType)
			{
				case CTypes.CLI_C_SHORT:
					// Fixed-width types allocate one slot of the element size per row. The last
					// argument tells EnsureAlloc whether this is an ArrayBindCount bind.
					paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, countOfElements, sizeof(Int16), true, 
						(iArrayBindCount > 0));

					ptrToValue = (byte*)paramInfo.pData;
					ptrToValueInd = (int*)paramInfo.piIndicator;

					// DB2Int16 arrays can hold nulls; a plain Int16 array cannot, so every
					// indicator is 0.
					if (valueType == typeof(DB2Int16))
					{
						DB2Int16[] inputArray = (DB2Int16[])(Array)paramArray;
						for (int countOfValues = 0; countOfValues < countOfElements; countOfValues++)
						{
							if (inputArray[countOfValues].IsNull)
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_NULL_DATA;
							}
							else
							{
								*(Int16*)ptrToValue = inputArray[countOfValues].Value;
								ptrToValueInd[countOfValues] = 0;
							}
							
							ptrToValue += sizeof(Int16);
						}
					}
					else if (valueType == typeof(Int16))
					{
						Int16[] inputArray = (Int16[])(Array)paramArray;
						for (int countOfValues = 0; countOfValues < countOfElements; countOfValues++)
						{
							*(Int16*)ptrToValue = inputArray[countOfValues];
							ptrToValueInd[countOfValues] = 0;
							ptrToValue += sizeof(Int16);
						}
					}
					else
					{
						// Any other element type is cast to object[], so an array of some other
						// value type, such as long[], throws here.
						object[] inputArray = (object[])(Array)paramArray;
						for (int countOfValues = 0; countOfValues < countOfElements; countOfValues++, ptrToValue += sizeof(Int16))
						{
							// Each row is checked for null, then for the two sentinels by
							// reference, before its data is written; the pointer advances
							// whichever branch runs.
							if (inputArray[countOfValues] == null || inputArray[countOfValues] == System.DBNull.Value ||
								((inputArray[countOfValues].GetType() == typeof(DB2Int16)) && 
									((DB2Int16)inputArray[countOfValues]).IsNull))
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_NULL_DATA;
							}
							else if (inputArray[countOfValues] == DB2Parameter.Default)
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_DEFAULT_PARAM;
							}
							else if(inputArray[countOfValues] == DB2Parameter.Unassigned)
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_UNASSIGNED;
							}
							else 
							{
								if (inputArray[countOfValues].GetType() == typeof(DB2Int16))
								{
									*(Int16*)ptrToValue = ((DB2Int16) inputArray[countOfValues]).Value;
								}
								else
								{
									*(Int16*)ptrToValue = (Int16) inputArray[countOfValues];
								}
								ptrToValueInd[countOfValues] = 0;
							}
						}
					}
					paramInfo.iDataLength = sizeof(Int16);
					break;

				case CTypes.CLI_C_USHORT:
					paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, countOfElements, sizeof(UInt16), true, 
						(iArrayBindCount > 0));
					ptrToValue = (byte *)paramInfo.pData;
					ptrToValueInd = (int*)paramInfo.piIndicator;

					// The same pattern is used for unsigned shorts, without a DB2 wrapper type.
					if (valueType == typeof(UInt16))
					{
						UInt16[] inputArray = (UInt16[])(Array)paramArray;
						for (int countOfValues = 0; countOfValues < countOfElements; countOfValues++)
						{
							*(UInt16*)ptrToValue = inputArray[countOfValues];
							ptrToValueInd[countOfValues] = 0;
							ptrToValue += sizeof(UInt16);
						}
					}
					else
					{
						object[] inputArray = (object[])(Array)paramArray;
						for (int countOfValues = 0; countOfValues < countOfElements; countOfValues++)
						{
							if (inputArray[countOfValues] == null || inputArray[countOfValues] == System.DBNull.Value)
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_NULL_DATA;
							}
							else if (inputArray[countOfValues] == DB2Parameter.Default)
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_DEFAULT_PARAM;
							}
							else if(inputArray[countOfValues] == DB2Parameter.Unassigned)
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_UNASSIGNED;
							}							
							else
							{
								*(UInt16*)ptrToValue = (UInt16) inputArray[countOfValues];
								ptrToValueInd[countOfValues] = 0;
							}
							ptrToValue += sizeof(UInt16);
						}
					}
					paramInfo.iDataLength = sizeof(UInt16);
					break;

				case CTypes.CLI_C_LONG:
					paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, countOfElements, sizeof(Int32), true, 
						(iArrayBindCount > 0));

					ptrToValue = (byte *)paramInfo.pData;
					ptrToValueInd = (int*)paramInfo.piIndicator;

					if (valueType == typeof(DB2Int32))
					{
						DB2Int32[] inputArray = (DB2Int32[])(Array)paramArray;
						for (int countOfValues = 0; countOfValues < countOfElements; countOfValues++)
						{
							if (inputArray[countOfValues].IsNull)
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_NULL_DATA;
							}
							else
							{
								*(Int32*)ptrToValue = inputArray[countOfValues].Value;
								ptrToValueInd[countOfValues] = 0;
							}
							ptrToValue += sizeof(Int32);
						}
					}
					else if (valueType == typeof(Int32))
					{
						Int32[] inputArray = (Int32[])(Array)paramArray;
						for (int countOfValues = 0; countOfValues < countOfElements; countOfValues++)
						{
							*(Int32*)ptrToValue = inputArray[countOfValues];
							ptrToValueInd[countOfValues] = 0;
							ptrToValue += sizeof(Int32);
						}
					}
					else
					{
						object[] inputArray = (object[])(Array)paramArray;
						for (int countOfValues = 0; countOfValues < countOfElements; countOfValues++, ptrToValue += sizeof(Int32))
						{
							if (inputArray[countOfValues] == null || inputArray[countOfValues] == System.DBNull.Value ||
								((inputArray[countOfValues].GetType() == typeof(DB2Int32)) && 
									((DB2Int32)inputArray[countOfValues]).IsNull))
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_NULL_DATA;
							}
							else if (inputArray[countOfValues] == DB2Parameter.Default)
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_DEFAULT_PARAM;
							}
							else if(inputArray[countOfValues] == DB2Parameter.Unassigned)
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_UNASSIGNED;
							}
							else 
							{
								if (inputArray[countOfValues].GetType() == typeof(DB2Int32))
								{
									*(Int32*)ptrToValue = ((DB2Int32) inputArray[countOfValues]).Value;
								}
								else
								{
									*(Int32*)ptrToValue = (Int32) inputArray[countOfValues];
								}
								ptrToValueInd[countOfValues] = 0;
							}
						}
					}
					paramInfo.iDataLength = sizeof(Int32);
					break;

				case CTypes.CLI_C_ULONG:
					paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, countOfElements, sizeof(UInt32), true, 
						(iArrayBindCount > 0));

					ptrToValue = (byte *)paramInfo.pData;
					ptrToValueInd = (int*)paramInfo.piIndicator;

					if (valueType == typeof(UInt32))
					{
						UInt32[] inputArray = (UInt32[])(Array)paramArray;
						for (int countOfValues = 0; countOfValues < countOfElements; countOfValues++)
						{
							*(UInt32*)ptrToValue = (UInt32) inputArray[countOfValues];
							ptrToValueInd[countOfValues] = 0;
							ptrToValue += sizeof(UInt32);
						}
					}
					else
					{
						object[] inputArray = (object[])(Array)paramArray;
						for (int countOfValues = 0; countOfValues < countOfElements; countOfValues++)
						{
							if (inputArray[countOfValues] == null || inputArray[countOfValues] == System.DBNull.Value)
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_NULL_DATA;
							}
							else if (inputArray[countOfValues] == DB2Parameter.Default)
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_DEFAULT_PARAM;
							}
							else if(inputArray[countOfValues] == DB2Parameter.Unassigned)
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_UNASSIGNED;
							}
							else
							{
								*(UInt32*)ptrToValue = (UInt32) inputArray[countOfValues];
								ptrToValueInd[countOfValues] = 0;
							}
							ptrToValue += sizeof(UInt32);
						}
					}
					paramInfo.iDataLength = sizeof(UInt32);
					break;

				case CTypes.CLI_C_BIGINT:
					paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, countOfElements, sizeof(Int64), true, 
						(iArrayBindCount > 0));

					ptrToValue = (byte *)paramInfo.pData;
					ptrToValueInd = (int*)paramInfo.piIndicator;

					if (valueType == typeof(DB2Int64))
					{
						DB2Int64[] inputArray = (DB2Int64[])(Array)paramArray;
						for (int countOfValues = 0; countOfValues < countOfElements; countOfValues++)
						{
							if (inputArray[countOfValues].IsNull)
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_NULL_DATA;
							}
							else
							{
								*(Int64*)ptrToValue = inputArray[countOfValues].Value;
								ptrToValueInd[countOfValues] = 0;
							}
 							ptrToValue += sizeof(Int64);
						}
					}
					else if (valueType == typeof(Int64))
					{
						Int64[] inputArray = (Int64[])(Array)paramArray;
						for (int countOfValues = 0; countOfValues < countOfElements; countOfValues++)
						{
							*(Int64*)ptrToValue = inputArray[countOfValues];
							ptrToValueInd[countOfValues] = 0;
							ptrToValue += sizeof(Int64);
						}
					}
					else
					{
						object[] inputArray = (object[])(Array)paramArray;
						for (int countOfValues = 0; countOfValues < countOfElements; countOfValues++, ptrToValue += sizeof(Int64))
						{
							if (inputArray[countOfValues] == null || inputArray[countOfValues] == System.DBNull.Value ||
								((inputArray[countOfValues].GetType() == typeof(DB2Int64)) && 
									((DB2Int64)inputArray[countOfValues]).IsNull))
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_NULL_DATA;
							}
							else if (inputArray[countOfValues] == DB2Parameter.Default)
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_DEFAULT_PARAM;
							}
							else if(inputArray[countOfValues] == DB2Parameter.Unassigned)
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_UNASSIGNED;
							}
							else
							{
								if (inputArray[countOfValues].GetType() == typeof(DB2Int64))
								{
									*(Int64*)ptrToValue = ((DB2Int64) inputArray[countOfValues]).Value;
								}
								else
								{
									*(Int64*)ptrToValue = (Int64) inputArray[countOfValues];
								}
								ptrToValueInd[countOfValues] = 0;
							}
						}
					}
					paramInfo.iDataLength = sizeof(Int64);
					break;

				case CTypes.CLI_C_UBIGINT:
					paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, countOfElements, sizeof(UInt64), true, 
						(iArrayBindCount > 0));

					ptrToValue = (byte *)paramInfo.pData;
					ptrToValueInd = (int*)paramInfo.piIndicator;

					if (valueType == typeof(UInt64))
					{
						UInt64[] inputArray = (UInt64[])(Array)paramArray;
						for (int countOfValues = 0; countOfValues < countOfElements; countOfValues++)
						{
							*(UInt64*)ptrToValue = inputArray[countOfValues];
							ptrToValueInd[countOfValues] = 0;
							ptrToValue += sizeof(UInt64);
						}
					}
					else
					{
						object[] inputArray = (object[])(Array)paramArray;
						for (int countOfValues = 0; countOfValues < countOfElements; countOfValues++)
						{
							if (inputArray[countOfValues] == null || inputArray[countOfValues] == System.DBNull.Value)
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_NULL_DATA;
							}
							else if (inputArray[countOfValues] == DB2Parameter.Default)
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_DEFAULT_PARAM;
							}
							else if(inputArray[countOfValues] == DB2Parameter.Unassigned)
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_UNASSIGNED;
							}
							else
							{
								*(UInt64*)ptrToValue = (UInt64) inputArray[countOfValues];
								ptrToValueInd[countOfValues] = 0;
							}
							ptrToValue += sizeof(UInt64);
						}
					}					
					paramInfo.iDataLength = sizeof(UInt64);
					break;

				case CTypes.CLI_C_FLOAT:
					paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, countOfElements, sizeof(float), true, 
						(iArrayBindCount > 0));

					ptrToValue = (byte *)paramInfo.pData;
					ptrToValueInd = (int*)paramInfo.piIndicator;

					if (valueType == typeof(DB2Real))
					{
						DB2Real[] inputArray = (DB2Real[])(Array)paramArray;
						for (int countOfValues = 0; countOfValues < countOfElements; countOfValues++)
						{
							if (inputArray[countOfValues].IsNull)
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_NULL_DATA;
							}
							else
							{
								*(float*)ptrToValue = inputArray[countOfValues].Value; 
								ptrToValueInd[countOfValues] = 0;
							}
							ptrToValue += sizeof(float);
						}
					}
					else if (valueType == typeof(float))
					{
						float[] inputArray = (float[])(Array)paramArray;
						for (int countOfValues = 0; countOfValues < countOfElements; countOfValues++)
						{
							*(float*)ptrToValue = inputArray[countOfValues];
							ptrToValueInd[countOfValues] = 0;
							ptrToValue += sizeof(float );
						}
					}
					else
					{
						object[] inputArray = (object[])(Array)paramArray;
						for (int countOfValues = 0; countOfValues < countOfElements; countOfValues++, ptrToValue += sizeof(float))
						{
							if (inputArray[countOfValues] == null || inputArray[countOfValues] == System.DBNull.Value ||
								((inputArray[countOfValues].GetType() == typeof(DB2Real)) && 
									((DB2Real)inputArray[countOfValues]).IsNull))
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_NULL_DATA;
							}
							else if (inputArray[countOfValues] == DB2Parameter.Default)
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_DEFAULT_PARAM;
							}
							else if(inputArray[countOfValues] == DB2Parameter.Unassigned)
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_UNASSIGNED;
							}
							else 
							{
								if (inputArray[countOfValues].GetType() == typeof(DB2Real))
								{
									*(float*)ptrToValue = ((DB2Real) inputArray[countOfValues]).Value;
								}
								else
								{
									*(float*)ptrToValue = (float) inputArray[countOfValues];
								}
								ptrToValueInd[countOfValues] = 0;
							}
						}
					}
					paramInfo.iDataLength = sizeof(float);
					break;

				case CTypes.CLI_C_DOUBLE:
					paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, countOfElements, sizeof(double), true, 
						(iArrayBindCount > 0));

					ptrToValue = (byte *)paramInfo.pData;
					ptrToValueInd = (int*)paramInfo.piIndicator;

					if (valueType == typeof(DB2Double))
					{
						DB2Double[] inputArray = (DB2Double[])(Array)paramArray;
						for (int countOfValues = 0; countOfValues < countOfElements; countOfValues++)
						{
							if (inputArray[countOfValues].IsNull)
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_NULL_DATA;
							}
							else
							{
								*(double*)ptrToValue = inputArray[countOfValues].Value; 
								ptrToValueInd[countOfValues] = 0;
							}
							ptrToValue += sizeof(double);
						}
					}
					else if (valueType == typeof(DB2Real370))
					{
						DB2Real370[] inputArray = (DB2Real370[])(Array)paramArray;
						for (int countOfValues = 0; countOfValues < countOfElements; countOfValues++)
						{
							if (inputArray[countOfValues].IsNull)
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_NULL_DATA;
							}
							else
							{
								*(double*)ptrToValue = inputArray[countOfValues].Value; 
								ptrToValueInd[countOfValues] = 0;
							}
							ptrToValue += sizeof(double);
						}
					}
					else if (valueType == typeof(double))
					{
						double[] inputArray = (double[])(Array)paramArray;
						for (int countOfValues = 0; countOfValues < countOfElements; countOfValues++)
						{
							*(double*)ptrToValue = inputArray[countOfValues];
							ptrToValueInd[countOfValues] = 0;
							ptrToValue += sizeof(double);
						}
					}
					else
					{
						object[] inputArray = (object[])(Array)paramArray;
						for (int countOfValues = 0; countOfValues < countOfElements; countOfValues++, ptrToValue += sizeof(double))
						{
							if (inputArray[countOfValues] == null || inputArray[countOfValues] == System.DBNull.Value ||
								((inputArray[countOfValues].GetType() == typeof(DB2Real370)) && 
									((DB2Real370)inputArray[countOfValues]).IsNull) ||
									((inputArray[countOfValues].GetType() == typeof(DB2Double)) && 
									((DB2Double)inputArray[countOfValues]).IsNull))
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_NULL_DATA;
							}
							else if (inputArray[countOfValues] == DB2Parameter.Default)
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_DEFAULT_PARAM;
							}
							else if(inputArray[countOfValues] == DB2Parameter.Unassigned)
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_UNASSIGNED;
							}
							else 
							{
								if (inputArray[countOfValues].GetType() == typeof(DB2Real370))
								{
									*(double*)ptrToValue = ((DB2Real370) inputArray[countOfValues]).Value;
								}
								else if (inputArray[countOfValues].GetType() == typeof(DB2Double))
								{
									*(double*)ptrToValue = ((DB2Double) inputArray[countOfValues]).Value;
								}
								else
								{
									*(double*)ptrToValue = (double) inputArray[countOfValues];
								}
								ptrToValueInd[countOfValues] = 0;
							}
						}
					}
					paramInfo.iDataLength = sizeof(double);
					break;

				case CTypes.CLI_C_DECIMAL_OLEDB:

					paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, countOfElements, 16, true, (iArrayBindCount > 0));

					ptrToValue = (byte *)paramInfo.pData;
					ptrToValueInd = (int*)paramInfo.piIndicator;
					// Here the indicator pointer advances with each row instead of being indexed.
					for (int countOfValues = 0; countOfValues < countOfElements; countOfValues++, ptrToValue += 16)
					{
						arrayElement = paramArray.GetValue(countOfValues);
						if (arrayElement == null || arrayElement == System.DBNull.Value ||
							((arrayElement.GetType() == typeof(DB2Decimal)) && ((DB2Decimal)arrayElement).IsNull))
						{
							*ptrToValueInd = (int)DB2ConstantValues.SQL_NULL_DATA;
						}
						else if (arrayElement == DB2Parameter.Default)
						{
							*ptrToValueInd = (int)DB2ConstantValues.SQL_DEFAULT_PARAM;
						}
						else if (arrayElement == DB2Parameter.Unassigned)
						{
							*ptrToValueInd = (int)DB2ConstantValues.SQL_UNASSIGNED;
						}
						else
						{
							if (arrayElement.GetType() == typeof(DB2Decimal))
							{
								*(decimal*)ptrToValue = (decimal) ((DB2Decimal)arrayElement);
							}
							else
							{
								*(decimal*)ptrToValue = (decimal) arrayElement;
							}
							*ptrToValueInd = 0;
						}
						ptrToValueInd++;
					}
					paramInfo.iDataLength = 16;
					break;

				case CTypes.CLI_C_DECIMAL64:
				case CTypes.CLI_C_DECIMAL128:
				// Slots are 16 bytes for both decimal-float widths.
				paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, countOfElements, 16, true, (iArrayBindCount > 0));

				ptrToValue = (byte *)paramInfo.pData;
				ptrToValueInd = (int*)paramInfo.piIndicator;
				for (int countOfValues = 0; countOfValues < countOfElements; countOfValues++, ptrToValue += 16)
				{
					arrayElement = paramArray.GetValue(countOfValues);
					if (arrayElement == System.DBNull.Value || arrayElement == null ||
						((arrayElement.GetType() == typeof(DB2DecimalFloat)) &&
						((DB2DecimalFloat)arrayElement).IsNull))
					{
						*ptrToValueInd = (int)DB2ConstantValues.SQL_NULL_DATA;
					}
					else if (arrayElement == DB2Parameter.Default)
					{
						*ptrToValueInd = (int)DB2ConstantValues.SQL_DEFAULT_PARAM;
					}
					else if (arrayElement == DB2Parameter.Unassigned)
					{
						*ptrToValueInd = (int)DB2ConstantValues.SQL_UNASSIGNED;
					}
					else
					{
						byte[] raw = null;
						if(arrayElement.GetType() == typeof(decimal))
						{
							// A .NET decimal element is first converted to DB2DecimalFloat to
							// obtain raw bytes.
							DB2DecimalFloat decimalFloat = new DB2DecimalFloat((decimal) arrayElement);
							raw = decimalFloat.RawValue;
						}
						else
						{
							raw = ((DB2DecimalFloat)arrayElement).RawValue;
						}
						byte* srcPtr = ptrToValue;
						fixed (byte* ptrSource = raw)
						{
							// Each 16-byte raw value is written reversed into its slot.
							for (int i = 15; 0 <= i; --i)
								srcPtr[i] = ptrSource[15 - i];
						}

						*ptrToValueInd = 0;
					}
					ptrToValueInd++;
				}
				paramInfo.iDataLength = 16;
				break;

				case CTypes.CLI_C_TYPE_DATE:
				{
					// Each date slot holds three shorts.
					int inputSize = 6;
					paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, countOfElements, inputSize, true, (iArrayBindCount > 0));

					ptrToValue = (byte *)paramInfo.pData;
					ptrToValueInd = (int*)paramInfo.piIndicator;
					short* p;
					DateTime ival;
					Type arrayElementType = null;

					for (int countOfValues = 0; countOfValues < countOfElements; countOfValues++)
					{
						arrayElement = paramArray.GetValue(countOfValues);
						// The null test comes first, so GetType is never called on null.
						if (arrayElement == null)
						{
							ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_NULL_DATA;
						}
						else 
						{
							arrayElementType = arrayElement.GetType();
							if (arrayElementType == typeof(DB2Date))
							{
								DB2Date date = ((DB2Date) arrayElement);
								if (((INullable)date).IsNull)
								{
									ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_NULL_DATA;
								}
								else
								{
									//Fix 60897
									p = (short*)ptrToValue;
									ival = date.Value;
									*p = (short)ival.Year;
									*(p + 1) = (short)ival.Month;
									*(p + 2) = (short)ival.Day;
									ptrToValueInd[countOfValues] = 0;
								}
							}
							else if (arrayElement == System.DBNull.Value)
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_NULL_DATA;
							}
							else if (arrayElement == DB2Parameter.Default)
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_DEFAULT_PARAM;
							}
							else if(arrayElement == DB2Parameter.Unassigned)
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_UNASSIGNED;
							}
							else {
								//Fix 60897
								p = (short*)ptrToValue;
								// Strings are parsed with DateTime.Parse under the current
								// culture; any other element must unbox as DateTime.
								if (arrayElementType == typeof(string))
								{
									ival = DateTime.Parse((string) arrayElement);
								}
								else
								{
									ival = (DateTime) arrayElement;
								}
								*p = (short) ival.Year;
								*(p + 1) = (short) ival.Month;
								*(p + 2) = (short) ival.Day;
								ptrToValueInd[countOfValues] = 0;
							}
						}
						// The pointer advances for every row, null rows included, so slots stay
						// aligned with indicators.
						ptrToValue += inputSize;
					}
					paramInfo.iDataLength = inputSize;
					break;
				}

				case CTypes.CLI_C_TYPE_TIME:
				{
					int inputSize = 6;
					paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, countOfElements, inputSize, true, (iArrayBindCount > 0));

					ptrToValue = (byte *)paramInfo.pData;
					ptrToValueInd = (int*)paramInfo.piIndicator;

					short* p;
					TimeSpan tIVal;
					if (valueType == typeof(DB2Time))
					{
						DB2Time[] inputArray = (DB2Time[])(Array)paramArray;
						for (int countOfValues = 0; countOfValues < countOfElements; countOfValues++)
						{
							if (inputArray[countOfValues].IsNull)
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_NULL_DATA;
							}
							else
							{
								//Fix 60897
								p = (short*)ptrToValue;
								tIVal = inputArray[countOfValues].Value;

								// A time of exactly 24 hours is written as 24:00:00, as in the
								// scalar case.
								if (tIVal.TotalHours != 24)
								{
									*p = (short)tIVal.Hours;
									*(p + 1) = (short)tIVal.Minutes;
									*(p + 2) = (short)tIVal.Seconds;
								}
								else
								{
									*p = 24;
									*(p + 1) = (short)0;
									*(p + 2) = (short)0;
								}
								ptrToValueInd[countOfValues] = 0;
							}
							ptrToValue += inputSize;
						}
					}
					else if (valueType == typeof(TimeSpan))
					{
						TimeSpan[] inputArray = (TimeSpan[])(Array)paramArray;
						for (int countOfValues = 0; countOfValues < countOfElements; countOfValues++)
						{
							//Fix 60897
							p = (short*)ptrToValue;
							tIVal = inputArray[countOfValues];

							if (tIVal.TotalHours != 24)
							{
								*p = (short)tIVal.Hours;
								*(p + 1) = (short)tIVal.Minutes;
								*(p + 2) = (short)tIVal.Seconds;
							}
							else
							{
								*p = 24;
								*(p + 1) = (short)0;
								*(p + 2) = (short)0;
							}
							ptrToValueInd[countOfValues] = 0;
							ptrToValue += inputSize;
						}
					}
					else
					{
						// The object[] path accepts DB2Time and TimeSpan elements side by side.
						object[] inputArray = (object[])(Array)paramArray;
						for (int countOfValues = 0; countOfValues < countOfElements; countOfValues++, ptrToValue += inputSize)
						{
							if (inputArray[countOfValues] == null || inputArray[countOfValues] == System.DBNull.Value ||
								((inputArray[countOfValues].GetType() == typeof(DB2Time)) && 
									((DB2Time)inputArray[countOfValues]).IsNull))
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_NULL_DATA;
							}
							else if (inputArray[countOfValues] == DB2Parameter.Default)
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_DEFAULT_PARAM;
							}
							else if(inputArray[countOfValues] == DB2Parameter.Unassigned)
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_UNASSIGNED;
							}	
							else 
							{
								// Fix 61504
								p = (short*)ptrToValue;
								if (inputArray[countOfValues].GetType() == typeof(DB2Time))
								{
									tIVal = ((DB2Time)inputArray[countOfValues]).Value;
								}
								else
								{
									tIVal = (TimeSpan)inputArray[countOfValues];
								}

								if (tIVal.TotalHours != 24)
								{
									*p = (short)tIVal.Hours;
									*(p + 1) = (short)tIVal.Minutes;
									*(p + 2) = (short)tIVal.Seconds;
								}
								else
								{
									*p = 24;
									*(p + 1) = (short)0;
									*(p + 2) = (short)0;
								}
								ptrToValueInd[countOfValues] = 0;
							}
						}
					}
					paramInfo.iDataLength = inputSize;
					break;
				}

				case CTypes.CLI_C_TYPE_TIMESTAMP:
				{
					int inputSize = 16;
					paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, countOfElements, inputSize, true, (iArrayBindCount > 0));
					
					ptrToValue = (byte *)paramInfo.pData;
					ptrToValueInd = (int*)paramInfo.piIndicator;

					short* p;
					uint* q;
					DateTime ival;
					Type arrayElementType = null;

					for (int countOfValues = 0; countOfValues < countOfElements; countOfValues++)
					{
						arrayElement = paramArray.GetValue(countOfValues);
						if (arrayElement == null)
						{
							ptrToValueInd[countOfValues] = (int) DB2ConstantValues.SQL_NULL_DATA;
						}
						else
						{
							arrayElementType = arrayElement.GetType();
							if ((arrayElementType == typeof(DB2TimeStamp)) || (arrayElementType == typeof (DB2DateTime)) || (arrayElementType == typeof(DB2TimeStampOffset)))
							{
								// The server check looks at the array's element type, so it
								// applies to DB2DateTime[] arrays; DB2DateTime values inside an
								// object[] are not checked.
								DB2TimeStamp tsVal = DB2TimeStamp.Null;
								// User can pass in either DB2TimeStamp or string
								if (valueType == typeof (DB2DateTime) && Parent.Connection != null && 
									Parent.Connection.eServerType != DB2ServerTypes.DB2_IDS && 
									(int)Parent.Connection.eServerType != 0)
								{
									pdFncData3(1090u, 17u, PD_TYPE_SINT, 0, paramInfo.cType, PD_TYPE_STRING, 0, valueType.ToString(), PD_TYPE_SINT, 0, (int) Parent.Connection.eServerType);
									throw ADP.InvalidCast();
								}
								else
								{
									// Every type reaching this test implements INullable, so null
									// DB2 values get the null indicator.
									if (((INullable)arrayElement).IsNull) 
									{
										ptrToValueInd[countOfValues] = (int) DB2ConstantValues.SQL_NULL_DATA;
									}
									else 
									{
										if (arrayElementType == typeof(DB2TimeStampOffset))
											tsVal = ((DB2TimeStampOffset)arrayElement).IntenalDB2TimeStamp;
										else
											tsVal = (DB2TimeStamp)arrayElement;
										//Fix 60897
										p = (short*)ptrToValue;
										q = (uint*)(p + 6);
										ival = tsVal.InternalDateTime;
										*p = (short) ival.Year;
										*(p + 1) = (short) ival.Month;
										*(p + 2) = (short) ival.Day;
										*(p + 3) = (short) ival.Hour;
										*(p + 4) = (short) ival.Minute;
										*(p + 5) = (short) ival.Second;
										if (!tsVal.Is24hrFormat)
										{
											// Fix 59281
											// Only the ticks below a second matter: subtract a DateTime built from
											// year, month, day, hour, minute and second, and the remainder is the fraction.
											DateTime ivali = new DateTime(ival.Year, ival.Month, ival.Day, ival.Hour, ival.Minute, ival.Second);
											long ticks = ival.Ticks - ivali.Ticks;
											// Convert Ticks to Nanoseconds
											*q = ((uint)(ticks * 100)) ;
										}
										else
										{
											*(p+3) = (short)24;
											*q = 0;
										}

										ptrToValueInd[countOfValues] = 0;
									}
								}
							}
							else if (arrayElement == System.DBNull.Value)
							{
								ptrToValueInd[countOfValues] = (int) DB2ConstantValues.SQL_NULL_DATA;
							}
							else if (arrayElement == DB2Parameter.Default)
							{
								ptrToValueInd[countOfValues] = (int) DB2ConstantValues.SQL_DEFAULT_PARAM;
							}
							else if(arrayElement == DB2Parameter.Unassigned)
							{
								ptrToValueInd[countOfValues] = (int) DB2ConstantValues.SQL_UNASSIGNED;
							}
							else
							{
							    //Fix 60897
								p = (short*)ptrToValue;
								q = (uint*)(p + 6);
								if (arrayElementType == typeof(string))
								{
									// Strings are parsed by DB2TimeStamp.Parse, and DateTimeOffset
									// elements lose their offset.
									ival = DB2TimeStamp.Parse((string) arrayElement).Value;
								}
								else if (arrayElementType == typeof(DateTimeOffset)) //new data type added to 3.0
								{
									DateTimeOffset dtVal = (DateTimeOffset) arrayElement;
									ival = dtVal.DateTime;
								}
								else
								{
									ival = (DateTime) arrayElement;
								}
								*p = (short) ival.Year;
								*(p + 1) = (short)ival.Month;
								*(p + 2) = (short)ival.Day;
								*(p + 3) = (short)ival.Hour;
								*(p + 4) = (short)ival.Minute;
								*(p + 5) = (short)ival.Second;
								// Fix 59281
								// Only the ticks below a second matter: subtract a DateTime built from
								// year, month, day, hour, minute and second, and the remainder is the fraction.
								DateTime ivali = new DateTime(ival.Year, ival.Month, ival.Day, ival.Hour, ival.Minute, ival.Second);
								long ticks = ival.Ticks - ivali.Ticks;
								// Convert Ticks to Nanoseconds
								*q = ((uint)(ticks * 100)) ;
								ptrToValueInd[countOfValues] = 0;
							}
						}
						ptrToValue += inputSize;
					}
					paramInfo.iDataLength = inputSize;
					break;
				}

				case CTypes.CLI_C_TYPE_TIMESTAMP_EXT:
				{
					// Each extended slot is 20 bytes: six shorts and two fraction uints.
					int inputSize = 20;
					paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, countOfElements, inputSize, true, (iArrayBindCount > 0));
					
					ptrToValue = (byte *)paramInfo.pData;
					ptrToValueInd = (int*)paramInfo.piIndicator;
					short* p;
					uint* q;
					DateTime ival;
					Type arrayElementType = null;

					for (int countOfValues = 0; countOfValues < countOfElements; countOfValues++)
					{
						arrayElement = paramArray.GetValue(countOfValues);
						if (arrayElement == null)
						{
							ptrToValueInd[countOfValues] = (int) DB2ConstantValues.SQL_NULL_DATA;
						}
						else
						{
							arrayElementType = arrayElement.GetType();
							// DB2TimeStampOffset rows contribute their inner DB2TimeStamp and no
							// offset.
							if ((arrayElementType == typeof(DB2TimeStamp)) || (arrayElementType == typeof(DB2TimeStampOffset)))
							{
								DB2TimeStamp tsVal = DB2TimeStamp.Null;
								if (((INullable)arrayElement).IsNull) 
								{
									ptrToValueInd[countOfValues] = (int) DB2ConstantValues.SQL_NULL_DATA;
								}
								else 
								{
									//Fix 60897
									p = (short*)ptrToValue;
									q = (uint*)(p + 6);
									if (arrayElementType == typeof(DB2TimeStampOffset))
										tsVal = ((DB2TimeStampOffset)arrayElement).IntenalDB2TimeStamp;
									else
										tsVal = (DB2TimeStamp)arrayElement;
									ival = tsVal.InternalDateTime;
									*p = (short) ival.Year;
									*(p + 1) = (short) ival.Month;
									*(p + 2) = (short) ival.Day;
									*(p + 3) = (short) ival.Hour;
									*(p + 4) = (short) ival.Minute;
									*(p + 5) = (short) ival.Second;
									if (tsVal.Is24hrFormat)
									{
										*(p+3) = (short)24;
										*q = (uint)0;
										*(q+1) = (uint)0;
									}

									// The fraction is split as in the scalar extended case, with
									// the precision deciding whether the second uint is used.
									if(tsVal.Precision <= 9)
									{
										//Fix 79281 multiplying so that it gets filled correctly
										uint val = uint.Parse(tsVal.Fraction) * (uint)DB2TimeStamp.tsPOW [9 - tsVal.Precision];
										*q = val;
										*(q+1) = (uint)0;
									}
									else
									{
										*q = uint.Parse(tsVal.Fraction.Substring(0, 9));
										uint val = (uint)(uint.Parse(tsVal.Fraction.Substring(9, tsVal.Precision-9)) * DB2TimeStamp.tsPOW[12 - tsVal.Precision]);
										*(q+1) = val;
									}

									ptrToValueInd[countOfValues] = 0;
								}
							}
							else if (arrayElement == System.DBNull.Value)
							{
								ptrToValueInd[countOfValues] = (int) DB2ConstantValues.SQL_NULL_DATA;
							}
							else if (arrayElement == DB2Parameter.Default)
							{
								ptrToValueInd[countOfValues] = (int) DB2ConstantValues.SQL_DEFAULT_PARAM;
							}
							else if(arrayElement == DB2Parameter.Unassigned)
							{
								ptrToValueInd[countOfValues] = (int) DB2ConstantValues.SQL_UNASSIGNED;
							}
							else {
								// Fix 60897
								p = (short*)ptrToValue;
								q = (uint*)(p + 6);
								if (arrayElementType == typeof(string))
								{
									ival = DB2TimeStamp.Parse((string) arrayElement).Value;
								}
								else
								{
									ival = (DateTime) arrayElement;
								}
								*p = (short) ival.Year;
								*(p + 1) = (short) ival.Month;
								*(p + 2) = (short) ival.Day;
								*(p + 3) = (short) ival.Hour;
								*(p + 4) = (short) ival.Minute;
								*(p + 5) = (short) ival.Second;
								// Fix 59281
								// Only the ticks below a second matter: subtract a DateTime built from
								// year, month, day, hour, minute and second, and the remainder is the fraction.
								DateTime ivali = new DateTime(ival.Year, ival.Month, ival.Day, ival.Hour, ival.Minute, ival.Second);
								long ticks = ival.Ticks - ivali.Ticks;
								// Convert Ticks to Nanoseconds
								*q = ((uint)(ticks * 100)) ;
								*(q+1) = 0;
								ptrToValueInd[countOfValues] = 0;
							}
						}
						ptrToValue += inputSize;
					}
					paramInfo.iDataLength = inputSize;
					break;
				}

				case CTypes.CLI_C_TYPE_TIMESTAMP_EXT_TZ:
				{
					// Each 24-byte slot holds six shorts, two fraction uints, and the offset's
					// hours and minutes at shorts 10 and 11.
					int inputSize = 24;
					paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, countOfElements, inputSize, true, (iArrayBindCount > 0));
					
					ptrToValue = (byte *)paramInfo.pData;
					ptrToValueInd = (int*)paramInfo.piIndicator;
					short* p;
					uint* q;

					DateTimeOffset ival;
					TimeSpan offset;
					Type arrayElementType = null;

					for (int countOfValues = 0; countOfValues < countOfElements; countOfValues++)
					{
						arrayElement = paramArray.GetValue(countOfValues);
						if (arrayElement == null)
						{
							ptrToValueInd[countOfValues] = (int) DB2ConstantValues.SQL_NULL_DATA;
						}
						else
						{
							arrayElementType = arrayElement.GetType();
							if ((arrayElementType == typeof(DB2TimeStamp)) || (arrayElementType == typeof(DB2TimeStampOffset)))
							{
								DB2TimeStampOffset tsVal = DB2TimeStampOffset.Null;
								// User can pass in either DB2TimeStamp or string
								if (((INullable)arrayElement).IsNull) 
								{
									ptrToValueInd[countOfValues] = (int) DB2ConstantValues.SQL_NULL_DATA;
								}
								else 
								{
									//Fix 60897
									p = (short*)ptrToValue;
									q = (uint*)(p + 6);
									// A DB2TimeStamp without a zone gets the local offset in
									// effect now.
									if (arrayElementType == typeof(DB2TimeStamp))
										tsVal = new DB2TimeStampOffset((DB2TimeStamp)arrayElement, TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now));
									else
										tsVal = (DB2TimeStampOffset)arrayElement;
									offset = tsVal.TimeZoneOffset;
									DB2TimeStamp interim = tsVal.IntenalDB2TimeStamp;
									ival = (DateTimeOffset)interim.InternalDateTime;
									*p = (short) ival.Year;
									*(p + 1) = (short) ival.Month;
									*(p + 2) = (short) ival.Day;
									*(p + 3) = (short) ival.Hour;
									*(p + 4) = (short) ival.Minute;
									*(p + 5) = (short) ival.Second;
									if (interim.Is24hrFormat)
									{
										*(p+3) = 24;
										*q = (uint)0;
										*(q+1) = (uint)0;
									}

									if(interim.Precision <= 9)
									{
										//Fix 82271
										uint val = uint.Parse(interim.Fraction) * (uint)DB2TimeStamp.tsPOW [9 - interim.Precision];
										*q = val;
										*(q+1) = (uint)0;
									}
									else
									{
										*q = uint.Parse(interim.Fraction.Substring(0, 9));
										uint val = (uint)(uint.Parse(interim.Fraction.Substring(9, interim.Precision-9)) * DB2TimeStamp.tsPOW[12 - interim.Precision]);
										*(q+1) = val;
									}
									*(p+10) = (short)offset.Hours;
									*(p+11) = (short)offset.Minutes;

									ptrToValueInd[countOfValues] = 0;
								}
							}
							else if (arrayElement == System.DBNull.Value)
							{
								ptrToValueInd[countOfValues] = (int) DB2ConstantValues.SQL_NULL_DATA;
							}
							else if (arrayElement == DB2Parameter.Default)
							{
								ptrToValueInd[countOfValues] = (int) DB2ConstantValues.SQL_DEFAULT_PARAM;
							}
							else if(arrayElement == DB2Parameter.Unassigned)
							{
								ptrToValueInd[countOfValues] = (int) DB2ConstantValues.SQL_UNASSIGNED;
							}
							else {
								p = (short*)ptrToValue;
								q = (uint*)(p + 6);
								if (arrayElementType == typeof(string))
								{
									ival = DB2TimeStampOffset.Parse((string) arrayElement).Value;
								}
								else if (arrayElementType == typeof(DateTime))
								{
									// A DateTime likewise gets the current local offset; a string
									// goes through DB2TimeStampOffset.Parse.
									ival = new DateTimeOffset((DateTime)arrayElement, TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now));
								}
								else
								{
									ival = (DateTimeOffset) arrayElement;
								}
								offset = ival.Offset;
								//Fix 60897
								*p = (short) ival.Year;
								*(p + 1) = (short) ival.Month;
								*(p + 2) = (short) ival.Day;
								*(p + 3) = (short) ival.Hour;
								*(p + 4) = (short) ival.Minute;
								*(p + 5) = (short) ival.Second;
								// Fix 59281
								// Only the ticks below a second matter: subtract a value built from
								// year, month, day, hour, minute and second, and the remainder is the fraction.
								DateTimeOffset ivali = new DateTimeOffset(ival.Year, ival.Month, ival.Day, ival.Hour, ival.Minute, ival.Second, TimeSpan.Zero);
								long ticks = ival.Ticks - ivali.Ticks;
								// Convert Ticks to Nanoseconds
								*q = ((uint)(ticks * 100)) ;
								*(q+1) = 0;
								
								//Fix 60897
								*(p+10) = (short)offset.Hours;
								*(p+11) = (short)offset.Minutes;
								ptrToValueInd[countOfValues] = 0;
							}
						}
						ptrToValue += inputSize;
					}
					paramInfo.iDataLength = inputSize;
					break;
				}

				case CTypes.CLI_C_WCHAR:
					// A char[] binds one character per row, two bytes each, with no null handling.
					if (valueType == typeof(char))
					{
						int inputSize = sizeof(char);
						paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, countOfElements, inputSize, false, (iArrayBindCount > 0));

						ptrToValue = (byte *)paramInfo.pData;
						ptrToValueInd = (int*)paramInfo.piIndicator;
						ptrToValueSize = (int*)paramInfo.piDataLength;

						char[] inputArray = (char[])(Array)paramArray;
						for (int countOfValues = 0; countOfValues < countOfElements; countOfValues++)
						{
							((char*)ptrToValue)[countOfValues] = inputArray[countOfValues];
							ptrToValueInd[countOfValues] = 0;
							ptrToValueSize[countOfValues] = inputSize;
						}
					}
					else
					{
						// The max length of any array element should be used as the size of each of array elements.
						// Hence, we call EnsureAlloc before the conversion to ensure that enough space is allocated for each array element.
						int maxLength = 0;
						// Two passes are used. The first finds the longest row in characters so
						// every slot gets the same width; the second copies each row into its
						// slot.
						string xmlDecl = "<?xml version='1.0' ?>";
						// XML string descriptions get the declaration treatment, and their rows
						// are never streamed.
						bool doFullXmlDecl = ((paramInfo.ddType == (short)DDTypes.SQLDD_NXMLSTR_EXTENC) || (paramInfo.ddType == (short)DDTypes.SQLDD_NXMLSTR_INTENC));
						// Holds TextReader contents read during the first pass, so the second pass
						// does not read them again.
						string[] arrayStrings = new string[countOfElements];
						
						for (int countOfValues = 0; countOfValues < countOfElements; countOfValues++)
						{
							arrayElement = paramArray.GetValue(countOfValues);
							Type arrayElmType = arrayElement != null ? arrayElement.GetType() : null;
							int val = 0;
							if (arrayElement != null && arrayElement != System.DBNull.Value &&
								((arrayElement is INullable) == false || ((INullable)arrayElement).IsNull == false) &&
								(arrayElement != DB2Parameter.Default) &&
								(arrayElement != DB2Parameter.Unassigned))
							{
								// DB2String type should use the Value property and not ToString as the string is needed, not the type's string representation name.
								if (arrayElmType == typeof (DB2String))
								{
									val = ((DB2String)arrayElement).Value.Length;
								}
								else if (arrayElmType == typeof (DB2Decimal))
								{
									val = ((DB2Decimal)arrayElement).ToString().Length;
								}
								else if (arrayElmType == typeof (char[]))
								{
									val = ((char[])arrayElement).Length;
								}
								else if (arrayElmType == typeof (DB2Clob))
								{
									val = ((DB2Clob)arrayElement).Length;
								}
								else if ((arrayElement is TextReader) && iArrayBindCount > 0)
								{
									// A streamable TextReader counts as over the threshold and is
									// later deferred; otherwise it is read now.
									if (rememberData && doFullXmlDecl == false)
									{
										val = USEPUTDATA_THRESHOLD + 1;
									}

									else
									{
										arrayStrings[countOfValues] = ((TextReader)arrayElement).ReadToEnd();
										val = arrayStrings[countOfValues].Length;
									}
								}
								else if (arrayElmType == typeof (DateTime))
								{
									DB2TimeStamp ts = new DB2TimeStamp((DateTime)arrayElement);
									val = ts.ToString().Length;
								}
								else if (arrayElmType == typeof (DateTimeOffset))
								{
									DB2TimeStampOffset ts = new DB2TimeStampOffset((DateTimeOffset)arrayElement);
									val = ts.ToString().Length;
								}
								else
								{
									val = arrayElement.ToString().Length;
								}
							}

							// The declaration length is added for every row, null rows included,
							// because a fragment may be wrapped in one.
							if (doFullXmlDecl)
							{
								val += xmlDecl.Length;
							}

							// don't let the max length of array element consider data that will be sent via putdata.
							if (!rememberData || doFullXmlDecl || val <= USEPUTDATA_THRESHOLD ||
									valueType == typeof(DB2Decimal))
							{
								// Rows that will be streamed are left out of the width; DB2Decimal
								// arrays always count.
								if (maxLength < val)
								{
									maxLength = val;
								}
							}
						}

						// Example: rows "ab", "hello" and null give a maxLength of 5, so three
						// 10-byte slots. An all-null array still gets 2-byte slots.
						paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, countOfElements, (maxLength == 0 ? 1 : maxLength) * 2, 
								false /* not binary */, (iArrayBindCount > 0));
				
						ptrToValue = (byte *)paramInfo.pData;
						ptrToValueInd = (int*)paramInfo.piIndicator;
						ptrToValueSize = (int*)paramInfo.piDataLength;

						// populate the array elements with parameters
						for (int countOfValues = 0; countOfValues < countOfElements; countOfValues++)
						{
							string paramString = null;
							arrayElement = paramArray.GetValue(countOfValues);
							Type arrayElementType = arrayElement != null ? arrayElement.GetType() : null;
							// A row already read from a TextReader is replaced by its text.
							if (arrayStrings[countOfValues] != null)
							{
								arrayElement = arrayStrings[countOfValues];
							}
							 
							// Fix 65280: handles input arrays that contain a mixture of nulls and non-null values.
							if ((arrayElement == null) || (arrayElement == System.DBNull.Value) ||
								(arrayElement is INullable && ((INullable)arrayElement).IsNull))
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_NULL_DATA;
							}
							else if (arrayElement == DB2Parameter.Default)
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_DEFAULT_PARAM;
							}
							else if (arrayElement == DB2Parameter.Unassigned)
							{
								ptrToValueInd[countOfValues] = (int)DB2ConstantValues.SQL_UNASSIGNED;
							}
							else if (arrayElementType == typeof(DB2String))
							{
								DB2String db2String = (DB2String)arrayElement;
								// A long DB2String is stored in the parent's array data-at-exec
								// table at its row and column and marked -2, and the parent is
								// flagged to send deferred data.
								if (rememberData && db2String.Value.Length > USEPUTDATA_THRESHOLD)
								{
									//this will be marshaled within CLI.bindarraycolumns
									Parent._oArrayDataAtExec[countOfValues, paramInfo.iCol] = db2String;
									// -2 marks a row whose data is held in the parent's
									// data-at-exec table.
									ptrToValueInd[countOfValues] = -2;
									Parent._bDataAtExecParams = true;
								}
								else
								{
									ptrToValueInd[countOfValues] = 0;
									paramString = db2String.Value;
								}
							}
							else if (arrayElementType == typeof(DB2Decimal))
							{
								DB2Decimal db2Decimal = (DB2Decimal)arrayElement;
								ptrToValueInd[countOfValues] = 0;
								paramString = db2Decimal.ToString();
							}
							else if (arrayElementType == typeof(char[]))
							{
								if (rememberData && ((char[])arrayElement).Length > USEPUTDATA_THRESHOLD)
								{
									//this will be marshaled within CLI.bindarraycolumns
									Parent._oArrayDataAtExec[countOfValues, paramInfo.iCol] = arrayElement;
									ptrToValueInd[countOfValues] = -2;
									Parent._bDataAtExecParams = true;
								}
								else
								{
									ptrToValueInd[countOfValues] = 0;
									paramString = new string((char[])arrayElement);
								}
							}
							else if (arrayElementType == typeof(DB2Clob))
							{                                
								DB2Clob clobVal = (DB2Clob)arrayElement;
								// Fix 25973: don't allow xml encoded strings to be streamed this way- CLI sends UTF8.
								if (rememberData && doFullXmlDecl == false && (clobVal.Value.Length > USEPUTDATA_THRESHOLD))
								{
									//this will be marshaled within CLI.bindarraycolumns
									Parent._oArrayDataAtExec[countOfValues, paramInfo.iCol] = clobVal;
									ptrToValueInd[countOfValues] = -2;
									Parent._bDataAtExecParams = true;
								}
								else
								{
									ptrToValueInd[countOfValues] = 0;
									paramString = clobVal.Value;
								}
							}
							else if ((arrayElement is TextReader) && iArrayBindCount > 0)
							{
								//this will be marshaled within CLI.bindarraycolumns
								Parent._oArrayDataAtExec[countOfValues, paramInfo.iCol] = arrayElement;
								ptrToValueInd[countOfValues] = -2;
								Parent._bDataAtExecParams = true;
							}
							else if (arrayElementType == typeof(DateTime))
							{
								DB2TimeStamp ts = new DB2TimeStamp ((DateTime)arrayElement);
								paramString = ts.ToString();
								ptrToValueInd[countOfValues] = 0;
							}
							else if (arrayElementType == typeof(DateTimeOffset))
							{
								DB2TimeStampOffset ts = new DB2TimeStampOffset ((DateTimeOffset)arrayElement);
								paramString = ts.ToString();
								ptrToValueInd[countOfValues] = 0;
							}
							else
							{
								paramString = arrayElement.ToString();
								
								// Fix 25973: don't allow xml encoded strings to be streamed this way - CLI sends UTF8
								if (rememberData && doFullXmlDecl == false && (paramString.Length > USEPUTDATA_THRESHOLD ))
								{
									//this will be marshaled within CLI.bindarraycolumns
									Parent._oArrayDataAtExec[countOfValues, paramInfo.iCol] = paramString;
									ptrToValueInd[countOfValues] = -2;
									Parent._bDataAtExecParams = true;
								}
								else
								{
									ptrToValueInd[countOfValues] = 0;
								}
							}

							// Only rows with indicator 0 are copied; streamed, null and sentinel
							// rows leave their slot untouched.
							if (ptrToValueInd[countOfValues] == 0)
							{
								//An xml string is sent in UTF-16: a declaration with a UTF-8 encoding attribute
								//has that attribute stripped, and a fragment without a declaration is wrapped in one.
								if (doFullXmlDecl)
								{
									string leftBracket = "<?";
									string rightBracket = "?>";
									int firstIndex = paramString.IndexOf(leftBracket);
						
									//Strip utf8, utf-8 from encoding attribute and wrap it to make it UTF16
									if( (paramString.IndexOf(rightBracket) > firstIndex) && paramString.StartsWith(leftBracket) )
									{
										paramString = DB2ConnPool.StripUTF8EncAttribFromXmlDecl(paramString);
									}
									else
									{
										// assume that the user passed the xml fragment as string and wrap it with XML declaration.
										paramString = "<?xml version='1.0' ?>" + paramString;
									}
								}

								// valueByteLength counts characters; the per-row length stored
								// below is in bytes.
								int valueByteLength = paramString.Length;
								fixed (char* strArray = paramString)
								{
									// Copy a C# string to an SQLWCHAR array
									for (int i = valueByteLength - 1; 0 <= i; --i)
										*((char*)(ptrToValue + (i * 2))) = strArray[i];
								}
								ptrToValueSize[countOfValues] = valueByteLength * 2;
							}
							// Slots advance by the full width even after a shorter value.
							ptrToValue += (maxLength * 2);
						}
					}
					break;
				case CTypes.CLI_C_BINARY:
				case CTypes.CLI_C_BINARYXML:
					// A byte[] binds one byte per row.
					if (valueType == typeof(byte))
					{
						int inputSize = sizeof(byte);
						paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, countOfElements, inputSize, 
							false /* not binary */, (iArrayBindCount > 0));

						ptrToValue = (byte *)paramInfo.pData;
						ptrToValueInd = (int*)paramInfo.piIndicator;
						ptrToValueSize = (int*)paramInfo.piDataLength;

						byte[] inputArray = (byte[])(Array)paramArray;
						for (int countOfValues = 0; countOfValues < countOfElements; countOfValues++)
						{
							ptrToValue[countOfValues] = inputArray[countOfValues];
							ptrToValueInd[countOfValues] = 0;
							ptrToValueSize[countOfValues] = inputSize;
						}
					}
					else
					{
						// Whether the description, with its nullable variant removed, can take XML
						// readers and DB2Xml.
						bool validXmlReaderType = DB2DataDescriptor.DDTypeValidForXmlReader(
											(DDTypes)(DB2DataDescriptor.DDTypeIsNullable((ushort)paramInfo.ddType) ? (short)(paramInfo.ddType - 1) : paramInfo.ddType) );
						// XML binary descriptions admit XmlDocument and XmlSchema rows and refuse
						// plain binary wrapper types.
						bool doFullXmlDecl = (
										paramInfo.ddType == (int)DDTypes.SQLDD_NXMLBIN ||
										paramInfo.ddType == (int)DDTypes.SQLDD_XMLBIN ||
										paramInfo.ddType == (int)DDTypes.SQLDD_XMLUTF8BIN ||
										paramInfo.ddType == (int)DDTypes.SQLDD_NXMLUTF8BIN
									);
						int maxLength = 0;
						// Holds each row's serialised XML for reuse in the second pass.
						System.IO.MemoryStream[] ms = new System.IO.MemoryStream[countOfElements];
						Type arrayElementType = null;

						// Find out the length of each of array elements to find out the max length.
						for (int countOfValues = 0; countOfValues < countOfElements; countOfValues++)
						{
							arrayElement = paramArray.GetValue(countOfValues);
							arrayElementType = arrayElement != null ? arrayElement.GetType() : null;
							int localLength = 0;
							// Fix 65280: handles input arrays that contain a mixture of nulls and non-null values.
							System.IO.MemoryStream baos = new System.IO.MemoryStream ();
							if (arrayElement != null && arrayElement != System.DBNull.Value &&
								((arrayElement is INullable) == false || ((INullable)arrayElement).IsNull == false) &&
								(arrayElement != DB2Parameter.Default) &&
								(arrayElement != DB2Parameter.Unassigned))
							{
								if (arrayElementType == typeof (byte[]))
								{
									localLength = ((byte[])arrayElement).Length;
								}
								else if (arrayElementType == typeof(Stream) || arrayElement is Stream)
								{
									// A readable stream counts as over the threshold when it will
									// be streamed. Otherwise it must be seekable so its Length is
									// known, and any other stream throws.
									if (((Stream)arrayElement).CanRead)
									{
										// Fix 84091.1
										// A stream input will be set ByDataAtExec and performed later, so it must not count
										// towards the buffer length.
										if (rememberData)
										{
											localLength = USEPUTDATA_THRESHOLD + 1;
										}
										else if (((Stream)arrayElement).CanSeek)
										{
											localLength = (int) ((Stream)arrayElement).Length;
										}
										else
										{
											throw ADP.InvalidCast();
										}
									}
									else
									{
										throw ADP.InvalidCast();
									}
								}
								else if (arrayElementType == typeof (DB2Binary) && !doFullXmlDecl)
								{
									// DB2Binary, DB2Blob and DB2RowId are refused for XML binary
									// descriptions; they fall to the final invalid cast.
									localLength = ((DB2Binary)arrayElement).Length;
								}
								else if (arrayElementType == typeof (DB2Blob) && !doFullXmlDecl)
								{
									localLength = ((DB2Blob)arrayElement).Length;
								}
								else if (arrayElementType == typeof (DB2RowId) && !doFullXmlDecl)
								{
									localLength = ((DB2RowId)arrayElement).Length;
								}
								else if(arrayElementType == typeof(DB2Xml) && validXmlReaderType)
								{
									// DB2Xml needs an XML-capable description; otherwise it also
									// falls to the invalid cast.
									localLength = ((DB2Xml) arrayElement).Length;
								}
								// we need to convert Xml to Binary now and apply the same rules
								else if( ((arrayElementType == typeof(System.Xml.XmlReader)) || (arrayElement is System.Xml.XmlReader)) && validXmlReaderType)
								{
									// Convert the XmlReader into bytes, we need to know the size and save it, so we
									// can check if it exceeds the threshold and take the correct action
									System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
									xmldoc.Load((System.Xml.XmlReader) arrayElement );
									xmldoc.Save(baos);
									localLength = (int) baos.Length;
									ms[countOfValues] = baos;
								}
								// XmlDocument doesn't implement IXPathNavigable but does implement XmlNode, could be a performance hit
								else if( ((arrayElementType == typeof(System.Xml.XmlDocument)) || (arrayElement is System.Xml.XmlDocument))  && doFullXmlDecl )
								{
									((System.Xml.XmlDocument)arrayElement).Save(baos);
									localLength = (int)baos.Length;
									ms[countOfValues] = baos;
								}
								else if( ((arrayElementType == typeof(System.Xml.Schema.XmlSchema)) || arrayElement is System.Xml.Schema.XmlSchema)  && doFullXmlDecl)
								{
									(arrayElement as System.Xml.Schema.XmlSchema).Write(baos);
									localLength = (int)baos.Length;
									ms[countOfValues] = baos;
								}
								else
								{
									throw ADP.InvalidCast();
								}
							}
							// Streamed rows are left out of the width. DB2RowId arrays always
							// count because row ids are never streamed below.
							if ((!rememberData || localLength <= USEPUTDATA_THRESHOLD ||
									valueType == typeof(DB2RowId)))
							{
								if (maxLength < localLength)
								{
									maxLength = localLength;
								}
							}
						}

						// One buffer of rows times the widest row, with at least one byte per
						// slot.
						paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, countOfElements, (maxLength == 0 ? 1 : maxLength), 
							false /* not binary */, (iArrayBindCount > 0));

						ptrToValue = (byte *)paramInfo.pData;
						ptrToValueInd = (int*)paramInfo.piIndicator;
						ptrToValueSize = (int*)paramInfo.piDataLength;

						// populate the arrays
						for (int countOfValues = 0; countOfValues < countOfElements; countOfValues++)
						{
							byte[] serialData = null;
							arrayElement = paramArray.GetValue(countOfValues);
							arrayElementType = arrayElement != null ? arrayElement.GetType() : null;
							// Fix 65280: handles input arrays that contain a mixture of nulls and non-null values.
							if ((arrayElement == null) || (arrayElement == System.DBNull.Value) ||
								((arrayElement is INullable) && ((INullable)arrayElement).IsNull))
							{
								ptrToValueInd[countOfValues] = (int) DB2ConstantValues.SQL_NULL_DATA;
							}
							else if (arrayElement == DB2Parameter.Default)
							{
								ptrToValueInd[countOfValues] = (int) DB2ConstantValues.SQL_DEFAULT_PARAM;
							}
							else if (arrayElement == DB2Parameter.Unassigned)
							{
								ptrToValueInd[countOfValues] = (int) DB2ConstantValues.SQL_UNASSIGNED;
							}
							else if (arrayElementType == typeof (byte[]))
							{
								byte[] bval = (byte[])arrayElement;
								// Same data-at-exec handling as for strings: long arrays are
								// stored in the parent's table and marked -2.
								if (rememberData && bval.Length > USEPUTDATA_THRESHOLD)
								{
									//this will be marshaled within CLI.bindarraycolumns
									Parent._oArrayDataAtExec[countOfValues, paramInfo.iCol] = arrayElement;
									ptrToValueInd[countOfValues] = -2;
									Parent._bDataAtExecParams = true;
								}
								else
								{
									ptrToValueInd[countOfValues] = 0;
									serialData = (byte[])arrayElement;
								}
							}
							else if (arrayElementType == typeof (Stream) || arrayElement is Stream)
							{
								if (rememberData)
								{
									//this will be marshaled within CLI.bindarraycolumns
									Parent._oArrayDataAtExec[countOfValues, paramInfo.iCol] = arrayElement;
									ptrToValueInd[countOfValues] = -2;
									Parent._bDataAtExecParams = true;
								}
								else
								{
									ptrToValueInd[countOfValues] = 0;

									Stream actuals = (Stream)arrayElement;
									byte[] bval = new byte[actuals.Length];
									// A non-streamed stream is read from its current position with
									// one Read call for Length bytes.
									actuals.Read(bval, 0, (int) actuals.Length);
									serialData = bval;
								}
							}
							else if (arrayElementType == typeof (DB2Binary))
							{
								if (rememberData && ((DB2Binary)arrayElement).Length > USEPUTDATA_THRESHOLD)
								{
									//this will be marshaled within CLI.bindarraycolumns
									Parent._oArrayDataAtExec[countOfValues, paramInfo.iCol] = arrayElement;
									ptrToValueInd[countOfValues] = -2;
									Parent._bDataAtExecParams = true;
								}
								else
								{
									ptrToValueInd[countOfValues] = 0;
									serialData = ((DB2Binary)arrayElement).Value;
								}
							}
							else if (arrayElementType == typeof (DB2Blob))
							{
								if (rememberData && ((DB2Blob)arrayElement).Length > USEPUTDATA_THRESHOLD)
								{
									//this will be marshaled within CLI.bindarraycolumns
									Parent._oArrayDataAtExec[countOfValues, paramInfo.iCol] = arrayElement;
									ptrToValueInd[countOfValues] = -2;
									Parent._bDataAtExecParams = true;
								}
								else
								{
									ptrToValueInd[countOfValues] = 0;
									serialData = ((DB2Blob)arrayElement).Value;
								}
							}
							else if (arrayElementType == typeof (DB2RowId))
							{
								// Row ids are always copied inline.
								ptrToValueInd[countOfValues] = 0;
								serialData = ((DB2RowId)arrayElement).Value;
							}
							else if (arrayElementType == typeof(DB2Xml))
							{
								if (rememberData && ((DB2Xml)arrayElement).Length > USEPUTDATA_THRESHOLD )
								{
									//this will be marshaled within CLI.bindarraycolumns
									Parent._oArrayDataAtExec[countOfValues, paramInfo.iCol] = arrayElement;
									ptrToValueInd[countOfValues] = -2;
									Parent._bDataAtExecParams = true;
								}
								else
								{
									ptrToValueInd[countOfValues] = 0;
									serialData = ((DB2Xml)arrayElement).GetBytes();
								}
							}
							// xml reader, document or schema: already loaded into bytes above
							else if( ((arrayElementType == typeof(System.Xml.XmlReader)) || (arrayElement is System.Xml.XmlReader) ) ||
								((arrayElementType == typeof(System.Xml.XmlDocument)) || (arrayElement is System.Xml.XmlDocument) ) ||
								((arrayElementType == typeof(System.Xml.Schema.XmlSchema)) || (arrayElement is System.Xml.Schema.XmlSchema) ))
							{
								// The capacity is trimmed so GetBuffer returns exactly the
								// serialised bytes.
								if (ms[countOfValues].Length > 0 && ms[countOfValues].Capacity > ms[countOfValues].Length)
								{
									ms[countOfValues].Capacity = (int)ms[countOfValues].Length;
								}

								// 32768 is the same value as USEPUTDATA_THRESHOLD.
								if (rememberData && ms[countOfValues].Length > 32768)
								{
									//this will be marshaled within CLI.bindarraycolumns
									Parent._oArrayDataAtExec[countOfValues, paramInfo.iCol] = arrayElement;
									ptrToValueInd[countOfValues] = -2;
									Parent._bDataAtExecParams = true;
								}
								else
								{
									ptrToValueInd[countOfValues] = 0;
									serialData = ms[countOfValues].GetBuffer();
								}
							}
							// Only rows with indicator 0 are copied, and their byte length is
							// recorded per row.
							if (ptrToValueInd[countOfValues] == 0)
							{
								fixed (byte* ptrSerialData = serialData)
								{
									byte* dest = ptrToValue;
									for(int i = serialData.Length - 1; 0 <= i; --i)
										dest[i] = ptrSerialData[i];
								}
								ptrToValueSize[countOfValues] = serialData.Length;
							}
							// Every row advances by maxLength bytes, keeping fixed slots.
							ptrToValue += maxLength;
						} //for
					}
					break;

				default:
					pdFncData1(1409u, 99u, PD_TYPE_SINT, 0, paramInfo.cType);
					throw ADP.InvalidCast();
			}

			// Cardinality is the row count for ArrayLength binds and 0 for ArrayBindCount binds.
			paramInfo.Cardinality = (iArrayBindCount > 0 ? 0 : countOfElements);
			m_bUserSpecifiedSize = false;

			pdFncExit(1409u);
		}

		/// <summary>
		/// Copies configuration and binding state field by field. The parent, reader, output-type
		/// choice, force-stream flag, ordinal position, remembered C type and source-column null
		/// mapping are not copied, so they keep their defaults in the destination.
		/// </summary>
		private void CopyToInternal(DB2Parameter destination)
		{
			//copy all properties of this parameter object to destination parameter object.
			destination.m_szParameterName = m_szParameterName;
			destination.m_direction = m_direction;
			destination.m_iSize = m_iSize;
			destination.m_iPrecision = m_iPrecision;
			destination.m_iScale = m_iScale;
			destination.m_szSourceColumn = m_szSourceColumn;
			destination.m_sourceVersion = m_sourceVersion;
			destination.m_bNullable = m_bNullable;
			destination.m_bUserSpecifiedValue = m_bUserSpecifiedValue;
			destination.m_explicitType = m_explicitType;
			destination.m_inferredType = m_inferredType;
			destination.m_iValueByteLength = m_iValueByteLength;
			destination.m_dbTypeObject = m_dbTypeObject;
			destination.m_bEnablePutData = m_bEnablePutData;
			destination.m_bUserSpecifiedSize = m_bUserSpecifiedSize;
			destination.m_oValue = m_oValue;
			// A value implementing ICloneable, such as an array, is cloned. For arrays Array.Clone
			// copies only element references.
			if (m_oValue is ICloneable)
				destination.m_oValue = ((ICloneable)m_oValue).Clone(); 
			destination.m_iArrayLength = m_iArrayLength;
			destination.m_bUserSpecifiedPrecision = m_bUserSpecifiedPrecision;
			destination.m_bUserSpecifiedScale = m_bUserSpecifiedScale;
			// Written straight to the fields, so the Default/Unassigned conflict check in the
			// setters is bypassed.
			destination.m_bUseDefault = m_bUseDefault;
			destination.m_bUseUnassiged = m_bUseUnassiged;
		}

		/// <include file='dbdoc/xml_mydoc.xml' path='MyDocs/MyMembers[@name="InternalProperty1"]/*' />
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool InternalProperty1
		{
			// Plain accessor for the force-stream flag read by the XML marshalling paths.
			get { return _bForceStream; }
			set { _bForceStream = value; }
		}

		// #83446.1, The following property <OrdinalPosition> is used in cloning a command
		private int m_iOrdinalPosition = -1;
		/// <summary>
		/// -1 means no position has been assigned.
		/// </summary>
		internal int OrdinalPosition
		{
			get { return m_iOrdinalPosition; }
			set { m_iOrdinalPosition = value; }
		}

		/// <summary>
		/// Streams this parameter's own value with its collection's connection and command, so the
		/// parameter must belong to a collection.
		/// </summary>
		[System.Security.SecuritySafeCritical]  // auto-generated
		internal void StreamData()
		{
			StreamData(m_parent.Connection, m_parent.Command, m_oValue);
		}

		/// <summary>
		/// Sends one deferred value to the statement through one or many SQLPutData calls, chosen
		/// by the value's type. Every failing return code goes to con.HandleError, and an
		/// unsupported type throws an invalid cast.
		/// </summary>
		[System.Security.SecuritySafeCritical]  // auto-generated
		internal static unsafe void StreamData(DB2Connection con, DB2Command cmd, Object oValue)
		{
			pdFncEntry(1295u);

			DB232.RETCODE rc = DB232.RETCODE.SUCCESS;

			// This method will stream into stmtHandle
			nint stmtHandle = cmd.StatementHandle;
			// A zero statement handle is only traced.
			if (stmtHandle == IntPtr.Zero)
			{
				ADP.TraceException(new Exception("Null statement handle"));
			}

			Type valueType = null;

			if (oValue != null)
			{
				valueType = oValue.GetType();
			}
			else
			{
				ADP.TraceException(new Exception("We should not be streaming NULLs"));
			}
			pdFncData3(1295u, 10u, PD_TYPE_PTR, 0, oValue, PD_TYPE_BOOL, 0, stmtHandle != IntPtr.Zero, PD_TYPE_STRING, 0, valueType.ToString() );
			// Streams are sent in chunks the size of the command's input buffer until Read returns
			// 0.
			if (valueType == typeof(Stream) || oValue is Stream)
			{
				pdTraceCodePath(1u);

				int bytesRead = 0;
				int totalBytesRead = 0;
				// The buffer belongs to the command and is reused for every chunk.
				byte[] readBuffer = cmd.InputStreamingBuffer;
				Stream textStream = (Stream)oValue;
				do
				{
					try
					{
						bytesRead = textStream.Read(readBuffer, 0, readBuffer.Length);
						totalBytesRead += bytesRead;
					}
					catch (System.Exception e)
					{
						pdTraceCodePath(6u);

						pdFncData4(1295u, 20u, PD_TYPE_SINT, 0, bytesRead, PD_TYPE_SINT, 0, readBuffer.Length, PD_TYPE_SINT, 0, totalBytesRead, PD_TYPE_STRING, 0, e.ToString());

						// An ArgumentException ends the loop as if the stream were exhausted; any
						// other exception is traced and rethrown.
						if (e is System.ArgumentException)
						{
							pdTraceCodePath(7u);

							// Fix 64341, Stream.Read incorrectly throws an ArgumentException whenever
							// we read data into an already exhausted stream.
							break;
						}
						else
						{
							pdTraceCodePath(8u);
							throw ADP.TraceException(e);
						}
					}

					fixed (byte* ptrReadBuffer = readBuffer)
					{
						// SQLPutData is also called for the final zero-length read, because the
						// loop tests the count only after sending.
						rc = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLPutData(stmtHandle, (IntPtr)ptrReadBuffer, bytesRead);
						if (rc != DB232.RETCODE.SUCCESS)
						{
							con.HandleError(stmtHandle, DB232.SQL_HANDLE.STMT, rc);
						}
					}
				}
				while (bytesRead > 0);

				pdFncData1(1295u, 30u, PD_TYPE_SINT, 0, totalBytesRead);
			}
			else if (valueType == typeof(TextReader) || oValue is TextReader)
			{
				pdTraceCodePath(11u);

				int charsRead = 0;
				int totalCharsRead = 0;
				char[] charReadBuffer = cmd.InputStreamingCharBuffer;
				TextReader textStream = (TextReader)oValue;
				do
				{
					try
					{
						charsRead = textStream.Read(charReadBuffer, 0, charReadBuffer.Length);
						totalCharsRead += charsRead;
					}
					catch (System.Exception e)
					{
						pdTraceCodePath(12u);

						pdFncData4(1295u, 21u, PD_TYPE_SINT, 0, charsRead, PD_TYPE_SINT, 0, charReadBuffer.Length, PD_TYPE_SINT, 0, totalCharsRead, PD_TYPE_STRING, 0, e.ToString());

						if (e is System.ArgumentException)
						{
							pdTraceCodePath(13u);

							// Fix 64341, read above for more info
							break;
						}
						else
						{
							pdTraceCodePath(14u);

							throw ADP.TraceException(e);
						}
					}

					// Unlike the byte stream, a zero-character read is not sent.
					if (charsRead > 0)
					{
						fixed (char * ptrCharReadBuffer = charReadBuffer)
						{

							// Characters are sent as UTF-16, two bytes each.
							rc = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLPutData(stmtHandle, (IntPtr)ptrCharReadBuffer, charsRead * 2);
							if (rc != DB232.RETCODE.SUCCESS)
							{
								con.HandleError(stmtHandle, DB232.SQL_HANDLE.STMT, rc);
							}
						}
					}
				}
				while (charsRead > 0);


				pdFncData1(1295u, 31u, PD_TYPE_SINT, 0, totalCharsRead);
			}
			else if (valueType == typeof(DB2Blob))
			{
				pdTraceCodePath(30u);

				// Fix 19158
				DB2Blob blob = (DB2Blob)oValue;
				// Fix 19159
				if (blob.CacheData)
				{
					// A cached blob is sent in one call from its internal bytes.
					fixed (byte * ptr = blob.InternalBytes)
					{
						rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLPutData(stmtHandle, (IntPtr)ptr, blob.Length);
						if (rc != DB232.RETCODE.SUCCESS)
						{
							con.HandleError(stmtHandle, DB232.SQL_HANDLE.STMT, rc);
						}
					}
				}
				else
				{
					int bytesRead = 0;
					int totalBytesRead = 0;
					byte[] readBuffer = cmd.InputStreamingBuffer;
					do
					{
						try
						{
							// GetBytes takes the running total as offset, so each call continues
							// where the previous one stopped.
							bytesRead = (int)blob.GetBytes(totalBytesRead, readBuffer, 0, readBuffer.Length);
							totalBytesRead += bytesRead;
						}

						catch (System.Exception e)
						{
							pdTraceCodePath(6u);

							pdFncData4(1295u, 22u, PD_TYPE_SINT, 0, bytesRead, PD_TYPE_SINT, 0, readBuffer.Length, PD_TYPE_SINT, 0, totalBytesRead, PD_TYPE_STRING, 0, e.ToString());

							if (e is System.ArgumentException)
							{
								pdTraceCodePath(7u);

								// Fix 64341, read above for more info
								break;
							}
							else
							{
								pdTraceCodePath(8u);

								throw ADP.TraceException(e);
							}
						}
	
						fixed (byte * ptr = readBuffer)
						{
							rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLPutData(stmtHandle, (IntPtr)ptr, bytesRead);
							if (rc != DB232.RETCODE.SUCCESS)
							{
								con.HandleError(stmtHandle, DB232.SQL_HANDLE.STMT, rc);
							}
						}
					}
					while (bytesRead > 0);
				}
			}
			else if (valueType == typeof(DB2Clob))
			{
				// Fix 19160
				DB2Clob clob = (DB2Clob)oValue;
				// Fix 19160
				if (clob.CacheData)
				{
					// A cached clob is sent in one call, two bytes per character.
					fixed(char * ptr = clob.Value)
					{
						rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLPutData(stmtHandle, (IntPtr)ptr, (clob.Length * 2));
						if (rc != DB232.RETCODE.SUCCESS)
						{
							con.HandleError(stmtHandle, DB232.SQL_HANDLE.STMT, rc);
						}
					}
				}
				else
				{
					pdTraceCodePath(31u);

					int charsRead = 0;
					int totalCharsRead = 0;
					char[] charReadBuffer = cmd.InputStreamingCharBuffer;
					do
					{
						try
						{
							// As with blobs, the running total is the read offset.
							charsRead = (int)clob.GetChars(totalCharsRead, charReadBuffer, 0, charReadBuffer.Length);
							totalCharsRead += charsRead;
						}
						catch (System.Exception e)
						{
							pdTraceCodePath(6u);

							pdFncData4(1295u, 23u, PD_TYPE_SINT, 0, charsRead, PD_TYPE_SINT, 0, charReadBuffer.Length, PD_TYPE_SINT, 0, totalCharsRead, PD_TYPE_STRING, 0, e.ToString());

							if (e is System.ArgumentException)
							{
								pdTraceCodePath(7u);

								// Fix 64341, read above for more info
								break;
							}
							else
							{
								pdTraceCodePath(8u);

								throw ADP.TraceException(e);
							}
						}
	
						fixed (char * ptr = charReadBuffer)
						{
							rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLPutData(stmtHandle, (IntPtr)ptr, (charsRead * 2));
							if (rc != DB232.RETCODE.SUCCESS)
							{
								con.HandleError(stmtHandle, DB232.SQL_HANDLE.STMT, rc);
							}
						}
					}
					while (charsRead > 0);
				}
			}
			else if (valueType == typeof(String) || oValue is String)
			{
				pdTraceCodePath(33u);

				String sval = (String) oValue;

				fixed (char * ptrString = sval)
				{
					// One call sends the whole string, two bytes per character.
					rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLPutData(stmtHandle, (IntPtr)ptrString, (sval.Length * 2));
					if (rc != DB232.RETCODE.SUCCESS)
					{
						con.HandleError(stmtHandle, DB232.SQL_HANDLE.STMT, rc);
					}
				}
			}
			else if (valueType == typeof(DB2String) || oValue is DB2String)
			{
				pdTraceCodePath(34u);

				string sval;
				DB2String tval = (DB2String) oValue;
				// DB2String is unwrapped to its string and sent the same way.
				sval = tval.Value;
				fixed (char * ptrString = sval)
				{
					rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLPutData(stmtHandle, (IntPtr)ptrString, (sval.Length * 2 ));
					if (rc != DB232.RETCODE.SUCCESS)
					{
						con.HandleError(stmtHandle, DB232.SQL_HANDLE.STMT, rc);
					}
				}
			}
			else
				if (valueType == typeof(DB2Binary) || oValue is DB2Binary)
			{
				pdTraceCodePath(39u);

				byte[] serialData;
				DB2Binary dval = (DB2Binary) oValue;
				// DB2Binary sends its internal bytes in one call.
				serialData = dval.InternalBytes;
				fixed (byte * ptrSerialData = serialData)
				{
					rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLPutData(stmtHandle, (IntPtr)ptrSerialData, serialData.Length);
					if (rc != DB232.RETCODE.SUCCESS)
					{
						con.HandleError(stmtHandle, DB232.SQL_HANDLE.STMT, rc);
					}
				}
			}
			else if (valueType == typeof(DB2Xml))
			{
				pdTraceCodePath(2u);

				byte[] readBuffer = cmd.InputStreamingBuffer;
				// DB2Xml sends its serialised bytes in one call.
				byte[] serialData = ((DB2Xml)oValue).GetBytes();
					fixed(byte * ptrSerialData = serialData)
					{
						rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLPutData(stmtHandle, (IntPtr)ptrSerialData, serialData.Length);
						if (rc != DB232.RETCODE.SUCCESS)
						{
							con.HandleError(stmtHandle, DB232.SQL_HANDLE.STMT, rc);
						}
					}
			}
			// Fix 25204 - streaming optimization
			else if ((valueType == typeof(System.Xml.XmlReader)) || (oValue is System.Xml.XmlReader) ||
							(valueType == typeof(System.Xml.XmlDocument)) || (oValue is System.Xml.XmlDocument) ||
							(valueType == typeof(System.Xml.Schema.XmlSchema)) || (oValue is System.Xml.Schema.XmlSchema) )
			{
				// Fix 25205
				pdTraceCodePath(3u);

				byte[] serialData = null;
				// XML objects are serialised into memory first, exactly as in MarshalToNative.
				System.IO.MemoryStream mem = new System.IO.MemoryStream();
				if ((valueType == typeof(System.Xml.XmlReader)) || (oValue is System.Xml.XmlReader))
				{
					System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
					xmldoc.Load((System.Xml.XmlReader) oValue );
					xmldoc.Save(mem);
				}
				else if ((valueType == typeof(System.Xml.XmlDocument)) || (oValue is System.Xml.XmlDocument))
				{
					((System.Xml.XmlDocument)oValue).Save(mem);
				}
				else if ((valueType == typeof(System.Xml.Schema.XmlSchema)) || (oValue is System.Xml.Schema.XmlSchema))
				{
					(oValue as System.Xml.Schema.XmlSchema).Write(mem);
				}
				else
				{
					ADP.TraceException(new Exception("programming error, invalid type"));
				}

				// Trim off extra empty bytes at the end. the buffer we're grabbing uses a fixed allocation, which can be a lot more
				//   than the XML. So, we specify a capacity
				if (mem.Length > 0 && mem.Capacity > mem.Length)
				{
					// The capacity is trimmed so GetBuffer returns only the serialised bytes.
					mem.Capacity = (int)mem.Length;
				}
				serialData = mem.GetBuffer();

				pdFncData1(1295u, 30u, PD_TYPE_PTR, 0, serialData);

				// Pass the rest of the bytes here
				if (serialData == null)
				{
					ADP.TraceException(new Exception("No xml data buffer??"));
				}
			
				fixed(byte* ptrReadBuffer = serialData)
				{
					rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLPutData(stmtHandle, (IntPtr)ptrReadBuffer, ( serialData.Length ) );
					if (rc != DB232.RETCODE.SUCCESS)
					{
						con.HandleError(stmtHandle, DB232.SQL_HANDLE.STMT, rc);
					}
				}
			}
			else if (valueType == typeof(Byte[]) || oValue is Byte[])
			{
				pdTraceCodePath(35u);

				// Byte and char arrays are each sent in a single call.
				Byte[] serialData = (Byte[]) oValue;
				fixed(byte * ptrSerialData = serialData)
				{
					rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLPutData(stmtHandle, (IntPtr)ptrSerialData, serialData.Length);
					if (rc != DB232.RETCODE.SUCCESS)
					{
						con.HandleError(stmtHandle, DB232.SQL_HANDLE.STMT, rc);
					}
				}
			}
			else if (valueType == typeof(Char[]) || oValue is Char[])
			{
				pdTraceCodePath(36u);

				Char[] cval = (Char[]) oValue;
				fixed(char * ptrChar = cval)
				{
					rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLPutData(stmtHandle, (IntPtr)ptrChar, (cval.Length * 2));
					if (rc != DB232.RETCODE.SUCCESS)
					{
						con.HandleError(stmtHandle, DB232.SQL_HANDLE.STMT, rc);
					}
				}
			}
			else
			{
				pdTraceCodePath(4u);

				// Any other type cannot be streamed.
				throw ADP.InvalidCast();
			}

			pdFncExit(1295u);
		}

		/// <include file='dbdoc/xml_mydoc.xml' path='MyDocs/MyMembers[@name="SourceColumnNullMapping"]/*' />
		override public bool SourceColumnNullMapping
		{
			get
			{
				pdApiEntry(567u);
				pdApiExit1(567u, 0, PD_TYPE_BOOL, 0, _bSourceColumnNullMapping);
				// Only stored and reported; nothing here uses it when binding.
				return _bSourceColumnNullMapping;
			}
			set
			{
				pdApiEntry1(1726u, PD_TYPE_BOOL, 0, value);
				_bSourceColumnNullMapping = value;
				pdApiExit(1726u);
			}
		}

		private bool _bSourceColumnNullMapping;

		/// <include file='dbdoc/xml_mydoc.xml' path='MyDocs/MyMembers[@name="ResetDbType"]/*' />
		override public void ResetDbType()
		{
			pdApiEntry(1727u);

			// Only an existing explicit type triggers a schema change. The inferred mapping is
			// dropped either way, so the next read infers afresh from the value.
			if (m_explicitType != null)
			{
				OnSchemaChanging();
				m_explicitType = null;
				m_dbTypeObject = false;
				m_bEnablePutData = true;
			}
			// After this, DbType and DB2Type report the inferred type, or VarChar when no value
			// was set.
			m_inferredType = null;

			pdApiExit(1727u);
		}

		#region New Properties in 4.0 (.Data.DB2.dll)

		// Support for Delayed Parameters

		/// <include file='dbdoc/xml_mydoc.xml' path='MyDocs/MyMembers[@name="IsDefault"]/*' />
		public bool IsDefault
		{
			get
			{
				pdApiEntry(1445u);
				pdApiExit1(1445u, 0, PD_TYPE_BOOL, 0, m_bUseDefault);
				return m_bUseDefault;
			}
			set
			{
				pdApiEntry1(1446u, PD_TYPE_BOOL, 0, value);
			
				// Turning this flag on while IsUnassigned is on throws; turning it off always
				// works. The Value setter clears the other flag first for this reason.
				if(this.IsUnassigned && value)
				{
					DB2Resources SR = new DB2Resources();
					throw ADP.TraceException(new System.InvalidOperationException(
					SR.GetString("DB2Parameter_Default_Unassigned_Conflict")));
				}

				// Setting false is never refused.
				m_bUseDefault = value;
				pdApiExit(1446u);
			}
		}

		/// <include file='dbdoc/xml_mydoc.xml' path='MyDocs/MyMembers[@name="IsUnassigned"]/*' />
		public bool IsUnassigned
		{
			get
			{
				pdApiEntry(1447u);
				pdApiExit1(1447u, 0, PD_TYPE_BOOL, 0, m_bUseUnassiged);
				return m_bUseUnassiged;
			}
			set
			{
				pdApiEntry1(1448u, PD_TYPE_BOOL, 0, value);
			
				// Mirror rule: IsUnassigned cannot be turned on while IsDefault is on.
				if(this.IsDefault && value)
				{
					DB2Resources SR = new DB2Resources();
					throw ADP.TraceException(new System.InvalidOperationException(
					SR.GetString("DB2Parameter_Default_Unassigned_Conflict")));
				}


				m_bUseUnassiged = value;
				pdApiExit(1448u);
			}
		}

		#endregion

		#region Entry/Exit Tracing APIs
		/// <summary>
		/// Inputs to ECF_ID_PACK: category, product and component numbers for the trace ids below.
		/// </summary>
		internal static UInt32  ECF_ID_CAT_INTERNAL_API			= 2;
		internal static UInt32  ECF_ID_CAT_EXTERNAL_API			= 3;

		internal static UInt32  PROD_DB2  						= 3;
		internal static UInt32  SQLT_NMP							= 84;

		internal static UInt32  ECF_ID_CAT_SHIFT	= 16;    // (16 - 18)
		internal static UInt32  ECF_ID_COMP_SHIFT	= 19;    // (19 - 26)
		internal static UInt32  ECF_ID_PROD_SHIFT	= 27;    // (27 - 29)

		internal static uint  PD_TYPE_BOOL						= 34; /* A boolean - either 0 or 1 					*/
		internal static uint  PD_TYPE_STRING					= 6;  /* An ASCII string 								*/
		internal static uint  PD_TYPE_SINT						= 13; /* A signed integer containing - 4 byte int 	*/
		internal static uint  PD_TYPE_UINT						= 3;  /* An unsigned integer containing - 4 byte int	*/
		internal static uint  PD_TYPE_PTR						= 1;  /* An address of object 			            */
		internal static uint  PD_TYPE_HEXDUMP					= 4;  /*Hex dump of a specified length buffer        */
		internal static uint  PD_TYPE_DECIMAL					= 35; /* A decimal */
		internal static uint  PD_TYPE_NMP_CONNECTIONSTRING		= 178257923;      /* .NET Managed Provider connection string */

		/// <summary>
		/// Packs a trace id: the function number in the low bits, the category from bit 16, the
		/// component from bit 19 and the product from bit 27.
		/// </summary>
		internal static UInt32 ECF_ID_PACK(UInt32 prod, UInt32 comp, UInt32 cat, UInt32 func)
		{
			// Example: NMP_API_ID(58) combines 3<<27, 84<<19, 3<<16 and 58, giving 446890042.
			return (func) | (cat << (int) ECF_ID_CAT_SHIFT)
						| (comp << (int) ECF_ID_COMP_SHIFT)
						| (prod << (int) ECF_ID_PROD_SHIFT);
		}

		internal static UInt32    NMP_API_ID(UInt32 fnc)
		{
			// Public members trace under the external category 3.
			return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc);
		}

		internal static UInt32    NMP_FNC_ID(UInt32 fnc)
		{
			// Internal helpers trace under category 2.
			return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc);
		}

		internal static void  pdApiEntry(UInt32 fnc)
		{
			// The pdApi helpers forward to DB2Trace with an external id; the pdFnc helpers below
			// do the same with internal ids.
			DB2Trace.PDEntry(NMP_API_ID(fnc));
		}

		internal static void  pdApiEntry1 (UInt32 fnc, UInt32 t1, Int32 s1, Object d1)
		{
			DB2Trace.PDEntry1 ( NMP_API_ID(fnc), t1, s1, d1 );
		}

		internal static void pdApiEntry2 (UInt32 fnc, UInt32 t1, Int32 s1, Object d1, UInt32 t2, Int32 s2, Object d2)
		{
			DB2Trace.PDEntry2 ( NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2 );
		}

		internal static void pdApiEntry3 (UInt32 fnc, UInt32 t1, Int32 s1, Object d1, UInt32 t2, Int32 s2, Object d2, UInt32 t3, Int32 s3, Object d3)
		{
			DB2Trace.PDEntry3 ( NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3 );
		}

		internal static void pdApiEntry4 (UInt32 fnc, UInt32 t1, Int32 s1, Object d1, UInt32 t2, Int32 s2, Object d2, UInt32 t3, Int32 s3, Object d3, UInt32 t4, Int32 s4, Object d4)
		{
			DB2Trace.PDEntry4 ( NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
		}

		internal static void pdApiEntry5 (UInt32 fnc, UInt32 t1, Int32 s1, Object d1, UInt32 t2, Int32 s2, Object d2, UInt32 t3, Int32 s3, Object d3, UInt32 t4, Int32 s4, Object d4, UInt32 t5, Int32 s5, Object d5)
		{
			DB2Trace.PDEntry5 ( NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
		}

		internal static void pdApiEntry7 (UInt32 fnc, UInt32 t1, Int32 s1, Object d1, UInt32 t2, Int32 s2, Object d2, UInt32 t3, Int32 s3, Object d3, UInt32 t4, Int32 s4, Object d4, UInt32 t5, Int32 s5, Object d5, UInt32 t6, Int32 s6, Object d6, UInt32 t7, Int32 s7, Object d7)
		{
			DB2Trace.PDEntry7 ( NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5, t6, s6, d6, t7, s7, d7 );
		}

		internal static void pdApiExit(UInt32 fnc)
		{
			// The depth passed to the exit trace is always 0.
			UInt64 depth=0;
			DB2Trace.PDExit(NMP_API_ID(fnc), 0 , depth);
		}

		internal static void pdApiExitRC(UInt32 fnc, int rc)
		{
			UInt64 depth=0;
			DB2Trace.PDExit(NMP_API_ID(fnc), rc , depth);
		}

		internal static void pdApiExit1(UInt32 fnc, int rc, UInt32 t1, Int32 s1, Object d1)
		{
			UInt64 depth=0;
			DB2Trace.PDExit1(NMP_API_ID(fnc), rc, depth, t1, s1, d1 );
		}

		internal static void pdApiExit2(UInt32 fnc, int rc, UInt32 t1, Int32 s1, Object d1, UInt32 t2, Int32 s2, Object d2)
		{
			UInt64 depth=0;
			DB2Trace.PDExit2(NMP_API_ID(fnc), rc, depth, t1, s1, d1, t2, s2, d2 );
		}

		internal static void pdApiExit3(UInt32 fnc, int rc, UInt32 t1, Int32 s1, Object d1, UInt32 t2, Int32 s2, Object d2, UInt32 t3, Int32 s3, Object d3)
		{
			UInt64 depth=0;
			DB2Trace.PDExit3(NMP_API_ID(fnc), rc, depth, t1, s1, d1, t2, s2, d2, t3, s3, d3 );
		}

		internal static void pdApiData(UInt32 fnc, UInt32 probe)
		{
			// A probe with no payload sends an empty string.
			DB2Trace.PDData1 ( NMP_API_ID(fnc), probe, PD_TYPE_STRING, 0, string.Empty );
		}

		internal static void pdApiData1(UInt32 fnc, UInt32 probe, UInt32 t1, Int32 s1, Object d1)
		{
			DB2Trace.PDData1 ( NMP_API_ID(fnc), probe, t1, s1, d1 );
		}
		
		internal static void pdApiData2(UInt32 fnc, UInt32 probe, UInt32 t1, Int32 s1, Object d1, UInt32 t2, Int32 s2, Object d2)
		{
			DB2Trace.PDData2 ( NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2 );
		}

		internal static void pdApiData3(UInt32 fnc, UInt32 probe, UInt32 t1, Int32 s1, Object d1, UInt32 t2, Int32 s2, Object d2, UInt32 t3, Int32 s3, Object d3)
		{
			DB2Trace.PDData3 ( NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3 );
		}

		internal static void pdApiData4(UInt32 fnc, UInt32 probe, UInt32 t1, Int32 s1, Object d1, UInt32 t2, Int32 s2, Object d2, UInt32 t3, Int32 s3, Object d3, UInt32 t4, Int32 s4, Object d4)
		{
			DB2Trace.PDData4 ( NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
		}

		/// <summary>
		/// Same forwarding as pdApiEntry, but with an internal id.
		/// </summary>
		internal static void  pdFncEntry(UInt32 fnc)
		{
			DB2Trace.PDEntry(NMP_FNC_ID(fnc));
		}

		internal static void  pdFncEntry1 (UInt32 fnc, UInt32 t1, Int32 s1, Object oData1)
		{
			DB2Trace.PDEntry1 ( NMP_FNC_ID(fnc), t1, s1, oData1 );
		}

		internal static void pdFncEntry2 (UInt32 fnc, UInt32 t1, Int32 s1, Object oData1, UInt32 t2, Int32 s2, Object oData2)
		{
			DB2Trace.PDEntry2 ( NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2 );
		}

		internal static void pdFncEntry3 (UInt32 fnc, UInt32 t1, Int32 s1, Object oData1, UInt32 t2, Int32 s2, Object oData2, UInt32 t3, Int32 s3, Object oData3)
		{
			DB2Trace.PDEntry3 ( NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3 );
		}

		internal static void pdFncEntry4 (UInt32 fnc, UInt32 t1, Int32 s1, Object oData1, UInt32 t2, Int32 s2, Object oData2, UInt32 t3, Int32 s3, Object oData3, UInt32 t4, Int32 s4, Object oData4)
		{
			DB2Trace.PDEntry4 ( NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4);
		}

		internal static void pdFncEntry5 (UInt32 fnc, UInt32 t1, Int32 s1, Object oData1, UInt32 t2, Int32 s2, Object oData2, UInt32 t3, Int32 s3, Object oData3, UInt32 t4, Int32 s4, Object oData4, UInt32 t5, Int32 s5, Object oData5)
		{
			DB2Trace.PDEntry5 ( NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4, t5, s5, oData5);
		}

		internal static void	pdFncExit(UInt32 fnc)
		{
			UInt64 depth = 0;
			DB2Trace.PDExit(NMP_FNC_ID(fnc), 0, depth);
		}

		internal static void	pdFncExitRC(UInt32 fnc, int rc)
		{
			UInt64 depth = 0;
			DB2Trace.PDExit(NMP_FNC_ID(fnc), rc, depth);
		}

		internal static void	pdFncExit1(UInt32 fnc, int rc, UInt32 t1, Int32 s1, object d1)
		{
			UInt64 depth = 0;
			DB2Trace.PDExit1(NMP_FNC_ID(fnc), rc, depth, t1, s1, d1);
		}

		internal static void	pdFncExit2(UInt32 fnc, int rc, UInt32 t1, Int32 s1, object d1, UInt32 t2, Int32 s2, object d2)
		{
			UInt64 depth=0;
			DB2Trace.PDExit2(NMP_FNC_ID(fnc), rc, depth, t1, s1, d1, t2, s2, d2 );
		}

		internal static void	pdFncExit3(UInt32 fnc, int rc, UInt32 t1, Int32 s1, Object d1, UInt32 t2, Int32 s2, Object d2, UInt32 t3, Int32 s3, Object d3)
		{
			UInt64 depth = 0;
			DB2Trace.PDExit3(NMP_FNC_ID(fnc), rc, depth, t1, s1, d1, t2, s2, d2, t3, s3, d3);
		}

		internal static void pdFncData(UInt32 fnc, UInt32 probe)
		{
			// A probe with no payload sends the text "PROBE ONLY".
			DB2Trace.PDData1 ( NMP_FNC_ID(fnc), probe, PD_TYPE_STRING, 0, "PROBE ONLY" );
		}
		internal static void pdFncData1(UInt32 fnc, UInt32 probe, UInt32 t1, Int32 s1, Object d1)
		{
			DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, t1, s1, d1);
		}
		
		internal static void pdFncData2(UInt32 fnc, UInt32 probe, UInt32 t1, Int32 s1, Object d1, UInt32 t2, Int32 s2, Object d2)
		{
			DB2Trace.PDData2 ( NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2 );
		}

		internal static void pdFncData3(UInt32 fnc, UInt32 probe, UInt32 t1, Int32 s1, Object d1, UInt32 t2, Int32 s2, Object d2, UInt32 t3, Int32 s3, Object d3)
		{
			DB2Trace.PDData3 ( NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3 );
		}

		internal static void pdFncData4(UInt32 fnc, UInt32 probe, UInt32 t1, Int32 s1, Object d1, UInt32 t2, Int32 s2, Object d2, UInt32 t3, Int32 s3, Object d3, UInt32 t4, Int32 s4, Object d4)
		{
			DB2Trace.PDData4 ( NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
		}

		internal static void pdFncData5(UInt32 fnc, UInt32 probe, UInt32 t1, Int32 s1, Object d1, UInt32 t2, Int32 s2, Object d2, UInt32 t3, Int32 s3, Object d3, UInt32 t4, Int32 s4, Object d4, UInt32 t5, Int32 s5, Object d5)
		{
			DB2Trace.PDData5 ( NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
		}

		internal static void	pdFncStackTrace(UInt32 fnc, UInt32 probe)
		{
			DB2Trace.PDStackTrace(NMP_API_ID(fnc), probe);
		}

		internal static void  pdTraceCodePath(UInt32 nbit)
		{
		}
		#endregion
	}
}
