/*
 * Models one bound parameter of an IfxCommand. It holds name, direction, size, precision, scale,
 * source-column mapping and a value, and gets its type either from an explicit setting or by
 * inferring it from the value through TypeMap. Setters that change the parameter's shape call
 * OnSchemaChanging, which forwards to the owning IfxParameterCollection, and name changes reach
 * that collection through Rename. Before execution GetParamInfo fills an IfxParamInfo for the
 * native call, coercing the value where explicit and inferred types disagree and marshalling input
 * data. After execution GetOutputValue builds a typed null or calls MarshalToManaged to decode the
 * returned buffer. The explicit type, the cached inferred type, the value and its byte length are
 * state shared by nearly every member.
 */
namespace IBM.Data.Prireria 
{
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Diagnostics;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Xml;
    using IBM.Data.Prireria;
    using DecimalContext = IBM.Data.DB2Types.DecimalContext;
    // Represents a parameter to an <see cref='IBM.Data.Prireria.IfxCommand'/> object.
    [TypeConverter(typeof(IBM.Data.Prireria.IfxParameterConverter))]
    /**
     * <include file='classdoc.xml' path='docs/doc[@for="DB2Parameter"]/DB2Parameter/*'/>
     */
    public sealed partial class IfxParameter : DbParameter, IDbDataParameter, ICloneable
    {
		const int USEPUTDATA_THRESHOLD = 4096;

		/// <summary>
		/// Owning collection, or null while the parameter belongs to none; ParameterName reports
		/// renames to it and OnSchemaChanging forwards to it, and MarshalToManaged reads its
		/// connection for LOB and XML results.
		/// </summary>
		private IfxParameterCollection m_parent;
        /// <summary>
        /// Starts as an empty string, and the ParameterName setter turns null into empty, so the
        /// name read back is not null.
        /// </summary>
        private string m_szParameterName = "";
		private ParameterDirection m_direction = ParameterDirection.Input;
        /// <summary>
        /// Stored size; while m_bUserSpecifiedSize is false the Size getter overwrites it on each
        /// read with a length derived from the value.
        /// </summary>
        private int m_iSize;
        /// <summary>
        /// Set true only when the Size setter accepts a changed value; ClearBinding and
        /// MarshalToManaged reset it so Size goes back to following the value.
        /// </summary>
        private bool m_bUserSpecifiedSize;
        /// <summary>
        /// Precision and scale are internal so other assembly code can read them directly;
        /// GetParamInfo treats 0 in either as unset and fills a default from the value for decimal
        /// bindings.
        /// </summary>
        internal byte m_iPrecision;
        internal byte m_iScale;
        private string m_szSourceColumn = String.Empty;
        /// <summary>
        /// Defaults to Current; the SourceVersion setter accepts only Original, Current, Proposed
        /// and Default.
        /// </summary>
        private DataRowVersion m_sourceVersion = DataRowVersion.Current;
        private bool m_bNullable;
        /// <summary>
        /// Becomes true on the first Value assignment that changes the reference, even when the new
        /// value is null, so the type getters then infer from the value instead of falling back to
        /// VarChar.
        /// </summary>
        private bool m_bUserSpecifiedValue;
        /// <summary>
        /// Type chosen through DbType or IfxType; both setters write this one field, and every type
        /// getter prefers it over m_inferredType.
        /// </summary>
        private TypeMap m_explicitType;
        /// <summary>
        /// Cache of TypeMap.FromValue for the current value; Value and ResetDbType clear it, and
        /// the type getters, Size and GetParamInfo refill it lazily.
        /// </summary>
        private TypeMap m_inferredType;
        private object m_oValue;
        /// <summary>
        /// Byte length reported by TypeMap.FromValue through its ref argument; -1 marks no data,
        /// which the Value setter stores for null or DBNull and GetParamInfo turns into a null
        /// indicator of -1.
        /// </summary>
        private int m_iValueByteLength = -1;
        private bool m_bEnablePutData;

		private bool _bForceStream	= false;
        private int m_iOrdinalPosition = -1;

        /// <summary>
        /// Chooses what output values become: Default until IfxTypeOutput is set, IfxType for
        /// provider structures such as IfxInt32, NetType for plain .NET values; the typed-null code
        /// in GetOutputValue and MarshalToManaged test it against IfxType.
        /// </summary>
        internal ParamOutputType m_fOutputParamType = ParamOutputType.Default; //#f2 #f3
        /// <summary>
        /// Backing field for SourceColumnNullMapping; stored and copied out only through that
        /// property.
        /// </summary>
        private bool _bSourceColumnNullMapping = false;

        public IfxParameter()
                : base()
        {
            // Every field keeps its initial value: Input direction, empty name, no explicit type,
            // no value, size derived from the value.
            IfxTrace.FncEntry(58);
            IfxTrace.FncRetcode(58);
        }
        /**
		  * <include file='classdoc.xml' path='docs/doc[@for="DB2Parameter.DB2Parameter1"]/DB2Parameter1/*'/>
		  */
        public IfxParameter(string szName,
        object oValue)
                : base()
        {
            // Both assignments go through the property setters, so Value marks the value as
            // user-specified; no explicit type is set, so the type is later inferred from oValue.
            IfxTrace.FncEntry(59);
            this.ParameterName = szName;
            this.Value = oValue;
            IfxTrace.FncRetcode(59);
        }

        /**
		  * <include file='classdoc.xml' path='docs/doc[@for="DB2Parameter.DB2Parameter2"]/DB2Parameter2/*'/>
		  */
        public IfxParameter(string szName,
        IfxType db2Type)
                : base()
        {
            IfxTrace.FncEntry(60);
            // The parameter has no parent yet, so the ParameterName setter only stores the name
            // and triggers no Rename.
            this.ParameterName = szName;
            // An explicit type is fixed here, so a value assigned later is coerced toward it in
            // GetParamInfo rather than defining the type itself.
            this.IfxType = db2Type;
            IfxTrace.FncRetcode(60);
        }

        /**
		  * <include file='classdoc.xml' path='docs/doc[@for="DB2Parameter.DB2Parameter3"]/DB2Parameter3/*'/>
		  */
        public IfxParameter(string szName, IfxType db2Type, int iSize)
                : base()
        {
            IfxTrace.FncEntry(61);
            this.ParameterName = szName;
            this.IfxType = db2Type;
            // The Size setter rejects negatives other than -1; passing 0 matches the initial
            // m_iSize and so leaves the size in value-derived mode.
            this.Size = iSize;
            IfxTrace.FncRetcode(61);
        }

        /**
		  * <include file='classdoc.xml' path='docs/doc[@for="DB2Parameter.DB2Parameter4"]/DB2Parameter4/*'/>
		  */
        public IfxParameter(string szName, IfxType db2Type, int iSize, string szSourceColumn)
                : base()
        {
            IfxTrace.FncEntry(410);
            this.ParameterName = szName;
            this.IfxType = db2Type;
            this.Size = iSize;
            // A null source column is stored as the empty string by the setter.
            this.SourceColumn = szSourceColumn;
            IfxTrace.FncRetcode(410);
        }

        /**
		  * <include file='classdoc.xml' path='docs/doc[@for="DB2Parameter.DB2Parameter5"]/DB2Parameter5/*'/>
		  */
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        public IfxParameter(string szName, IfxType db2Type, int iSize,
                ParameterDirection direction, bool bNullable, byte iPrecision, byte iScale,
                string szSourceColumn, DataRowVersion sourceVersion, object oValue)
                : base()
        {
            // Each argument goes through its setter in this order, so the same checks apply:
            // Direction rejects undefined values, Size rejects negatives other than -1,
            // SourceVersion rejects non-member values, and Value is assigned last, after the
            // explicit type is in place.
            IfxTrace.FncEntry(411);
            this.ParameterName = szName;
            this.IfxType = db2Type;
            this.Size = iSize;
            this.Direction = direction;
            this.IsNullable = bNullable;
            this.Precision = iPrecision;
            this.Scale = iScale;
            this.SourceColumn = szSourceColumn;
            this.SourceVersion = sourceVersion;
            this.Value = oValue;
            IfxTrace.FncRetcode(411);
        }


        //
        // Properties
        //


        /**
		  * <include file='classdoc.xml' path='docs/doc[@for="DB2Parameter.DbType"]/DbType/*'/>
		  */
        [Browsable(false)]
        [IfxCategory("DataCategory_Data")]
        [IfxDescription("DataParameter_DbType")]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override DbType DbType
        {
            // Resolution order: explicit type, then the cached inferred type, then a type inferred
            // now from the value, and VarChar when no value was ever assigned.
            get
            {
                if (m_explicitType != null)
                {
                    return m_explicitType._dbType;
                }
                else
                {
                    if (m_inferredType != null)
                    {
                        return m_inferredType._dbType;
                    }
                    else
                    {
                        if (m_bUserSpecifiedValue)
                        {
                            // The inference is cached, so later reads of DbType, IfxType, DDType
                            // or Size reuse it until Value or ResetDbType clears it.
                            m_inferredType = TypeMap.FromValue(m_oValue, ref m_iValueByteLength);
                            return m_inferredType._dbType;
                        }
                        else
                        {
                            // No value was ever set, so VarChar's DbType is reported without
                            // caching anything.
                            return TypeMap._VarChar._dbType;
                        }
                    }
                }
            }
            set
            {
                // Only a real change notifies the parent; because IfxType writes the same field,
                // this replaces an explicit type set there too and changes what IfxType and DDType
                // return.
                if (m_explicitType == null || m_explicitType._dbType != value)
                {
                    OnSchemaChanging();
                    m_explicitType = TypeMap.FromDbType(value);
                }
            }
        }

        /**
		  * <include file='classdoc.xml' path='docs/doc[@for="DB2Parameter.Direction"]/Direction/*'/>
		  */
        [DefaultValue(ParameterDirection.Input),
        IfxCategory("DataCategory_Data"),
        IfxDescription("DataParameter_Direction")
        ]
        public override ParameterDirection Direction
        {

            get
            {
                return m_direction;
            }
            set
            {
                // OnSchemaChanging runs before the value is checked, so the parent is notified
                // even when the switch below throws and m_direction stays unchanged.
                if (m_direction != value)
                {
                    OnSchemaChanging();
                    switch (value)
                    {
                        case (ParameterDirection.Input):
                        case (ParameterDirection.Output):
                        case (ParameterDirection.InputOutput):
                        case (ParameterDirection.ReturnValue):
                            break;
                        // ParameterDirection defines Input 1, Output 2, InputOutput 3 and
                        // ReturnValue 6, so these two cases are the gaps in the enum; they and
                        // every other undefined value throw with the parameter's name.
                        case (ParameterDirection.InputOutput + 1): // 4
                        case (ParameterDirection.InputOutput + 2): // 5
                        default:
                            throw ADP.InvalidParameterDirection((int)value, m_szParameterName);
                    }
                    m_direction = value;
                }
            }
        }

        /**
		  * <include file='classdoc.xml' path='docs/doc[@for="DB2Parameter.IsNullable"]/IsNullable/*'/>
		  */
        [DefaultValue(false),
        EditorBrowsableAttribute(EditorBrowsableState.Advanced),
        Browsable(false), DesignOnly(true),
        IfxDescription("DataParameter_IsNullable")
        ]
        public override bool IsNullable
        {
            get
            {
                return m_bNullable;
            }
            set
            {
                // Stored without notification; CopyToInternal copies it, and GetParamInfo does not
                // read it when binding.
                m_bNullable = value;
            }
        }

        /**
		  * <include file='classdoc.xml' path='docs/doc[@for="DB2Parameter.DB2Type"]/DB2Type/*'/>
		  */
        [DefaultValue(IfxType.Char)]
        [RefreshProperties(RefreshProperties.All)]
        [IfxDescription("IfxParameter_IfxType")]
        [DbProviderSpecificTypeProperty(true)]
		[IfxCategory("DataCategory_Data")]
        public IfxType IfxType
        {
            // Same resolution order as DbType but returns the provider type; a read may fill
            // m_inferredType as a side effect.
            get
            {
                if (m_explicitType != null)
                {
                    return m_explicitType._db2Type;
                }
                else
                {
                    if (m_inferredType != null)
                    {
                        return m_inferredType._db2Type;
                    }
                    else
                    {
                        if (m_bUserSpecifiedValue)
                        {
                            m_inferredType = TypeMap.FromValue(m_oValue, ref m_iValueByteLength);
                            return m_inferredType._db2Type;
                        }
                        else
                        {
                            return TypeMap._VarChar._db2Type;
                        }
                    }
                }
            }
            set
            {
                // A changed value notifies the parent and replaces the shared explicit type, so
                // DbType and DDType follow it too.
                if (m_explicitType == null || m_explicitType._db2Type != value)
                {
                    OnSchemaChanging();
                    m_explicitType = TypeMap.FromIfxType(value);
                }
            }
        }

        /**
		  * <include file='classdoc.xml' path='docs/doc[@for="DB2Parameter.ParameterName"]/ParameterName/*'/>
		  */
        [DefaultValue("")]
        [IfxDescription("DataParameter_ParameterName")]
        public override string ParameterName
        {
            get
            {
                return m_szParameterName;
            }
            set
            {
                // Null becomes empty, keeping the stored name non-null for ToString and for the
                // collection's lookup.
                if (value == null)
                {
                    value = "";
                }
                if (m_szParameterName != value)
                {
                    // The collection is told both old and new names before the field changes, so
                    // it can still find the entry under its old key.
                    if (m_parent != null)
                    {
                        m_parent.Rename(m_szParameterName, value);
                    }
                    m_szParameterName = value;
                }
            }
        }

        /// <summary>
        /// Link to the owning collection, read by OnSchemaChanging, ParameterName and
        /// MarshalToManaged; no notification happens when it is assigned.
        /// </summary>
        internal IfxParameterCollection Parent
        {
            get
            {
                return m_parent;
            }
            set
            {
                m_parent = value;
            }
        }

        internal bool IfxTypeOutputNotSet
        {
            get
            {
                // True until IfxTypeOutput has been assigned, whether to true or to false.
                return (m_fOutputParamType == ParamOutputType.Default);
            }
        }

        /// <summary>
        /// Getter reports true only for the IfxType setting; the setter maps true to IfxType and
        /// false to NetType, so once assigned the state cannot return to Default through this
        /// property.
        /// </summary>
        public bool IfxTypeOutput
        {
            get
            {
                bool traceOn = IfxTrace.IsTraceOn();
                ulong traceTime = 0;
                if (traceOn)
                {
                    IfxTrace.PDEntry(446891258u);
                }
                if (traceOn)
                {
                    IfxTrace.PDExit1(446891258u, 0, traceTime, 13u, 0, (int)m_fOutputParamType);
                }
                return (m_fOutputParamType == ParamOutputType.IfxType);
            }
            set
            {
                bool traceOn = IfxTrace.IsTraceOn();
                ulong traceTime = 0;
                if (traceOn)
                {
                    IfxTrace.PDEntry1(446891259u, 34u, 0, value);
                }
                // Assigning false still leaves the Default state, which IfxTypeOutputNotSet can
                // detect, even though output conversion code only tests for IfxType.
                m_fOutputParamType = (value == true) ? ParamOutputType.IfxType : ParamOutputType.NetType;
                if (traceOn)
                {
                    IfxTrace.PDExit(446891259u, 0, traceTime);
                }
            }
        }

        /**
		  * <include file='classdoc.xml' path='docs/doc[@for="DB2Parameter.Precision"]/Precision/*'/>
		  */
        [
            DefaultValue((byte)0),
            IfxCategory("DataCategory_Data"),
            IfxDescription("DbDataParameter_Precision")
        ]
        public byte Precision
        {
            get
            {
                return m_iPrecision;
            }
            set
            {
                // Only a change notifies the parent; 0 is the unset value that GetParamInfo
                // replaces with the value's own precision or 29 for decimal bindings.
                if (m_iPrecision != value)
                {
                    OnSchemaChanging();
                    m_iPrecision = value;
                }
            }
        }

        /**
		  * <include file='classdoc.xml' path='docs/doc[@for="DB2Parameter.Scale"]/Scale/*'/>
		  */
        [
            DefaultValue((byte)0),
            IfxCategory("DataCategory_Data"),
            IfxDescription("DbDataParameter_Scale")
        ]
        public byte Scale
        {
            get
            {
                return m_iScale;
            }

            set
            {
                // Only a change notifies the parent; 0 lets GetParamInfo take the scale from the
                // decimal value itself when data is present.
                if (m_iScale != value)
                {
                    OnSchemaChanging();
                    m_iScale = value;
                }
            }
        }

        /**
		  * <include file='classdoc.xml' path='docs/doc[@for="DB2Parameter.Size"]/Size/*'/>
		  */
        [
            DefaultValue(0),
            IfxCategory("DataCategory_Data"),
            IfxDescription("DbDataParameter_Size")
        ]
        public override int Size
        {
            get
            {
                bool traceOn = IfxTrace.IsTraceOn();
                ulong traceTime = 0;
                if (traceOn)
                {
                    IfxTrace.PDEntry1(446890062u, 34u, 0, m_bUserSpecifiedSize);
                }
                // Unless the user fixed the size, it is recomputed on every read: 0 for null or
                // DBNull, otherwise the byte length from TypeMap.FromValue, inferring the type
                // first if needed.
                if (!m_bUserSpecifiedSize)
                {
                    if (m_oValue == null || Convert.IsDBNull(m_oValue))
                    {
                        m_iSize = 0;
                    }
                    else
                    {
                        if (m_inferredType == null)
                        {
                            m_inferredType = TypeMap.FromValue(m_oValue, ref m_iValueByteLength);
                        }
                        // Wide character data takes two bytes per character, so the size is
                        // reported in characters; for example a byte length of 20 with CLI_C_WCHAR
                        // gives Size 10, while the same length for any other C type gives 20.
                        if (m_inferredType._cType == CTypes.CLI_C_WCHAR)
                        {
                            m_iSize = m_iValueByteLength / 2;
                        }
                        else
                        {
                            m_iSize = m_iValueByteLength;
                        }
                    }
                }
                if (traceOn)
                {
                    IfxTrace.PDExit1(446890062u, 0, traceTime, 13u, 0, m_iSize);
                }
                return m_iSize;
            }

            set
            {
                bool traceOn = IfxTrace.IsTraceOn();
                ulong traceTime = 0;
                if (traceOn)
                {
                    IfxTrace.PDEntry1(446890063u, 13u, 0, value);
                }
                // Assigning the current size does nothing, so setting 0 on a fresh parameter does
                // not mark the size as user-specified; OnSchemaChanging fires before the range
                // check, so a rejected value still notifies the parent.
                if (m_iSize != value)
                {
                    OnSchemaChanging();
                    // -1 is the single negative size let through; for example -2 throws and leaves
                    // m_iSize and the user-specified flag unchanged.
                    if (value < 0 && value != -1)
                    {
                        throw ADP.InvalidSizeValue(value);
                    }
                    m_iSize = value;
                    m_bUserSpecifiedSize = true;
                }
                if (traceOn)
                {
                    IfxTrace.PDExit(446890063u, 0, traceTime);
                }
            }
        }

        /**
		  * <include file='classdoc.xml' path='docs/doc[@for="DB2Parameter.SourceColumn"]/SourceColumn/*'/>
		  */
        [DefaultValue(""), IfxCategory("DataCategory_Data"), IfxDescription("DataParameter_SourceColumn")]
        public override string SourceColumn
        {
            get
            {
                return m_szSourceColumn;
            }
            set
            {
                // Null is stored as the empty string; unlike most setters here, this one raises no
                // schema notification.
                if (value == null)
                {
                    m_szSourceColumn = "";
                }
                else
                {
                    m_szSourceColumn = value;
                }
            }
        }

        /**
		  * <include file='classdoc.xml' path='docs/doc[@for="DB2Parameter.SourceVersion"]/SourceVersion/*'/>
		  */
        [DefaultValue(DataRowVersion.Current), IfxCategory("DataCategory_Data"), IfxDescription("DataParameter_SourceVersion")]
        public override DataRowVersion SourceVersion
        {
            get
            {
                return m_sourceVersion;
            }
            set
            {
                // Only the four named DataRowVersion members are stored; any other value throws
                // with the parameter name and leaves the field unchanged, and no schema
                // notification is raised.
                switch (value)
                {
                    case DataRowVersion.Original:
                    case DataRowVersion.Current:
                    case DataRowVersion.Proposed:
                    case DataRowVersion.Default:
                        m_sourceVersion = value;
                        break;
                    default:
                        throw ADP.InvalidDataRowVersion(m_szParameterName, (int)value);
                }
            }
        }

        /**
		  * <include file='classdoc.xml' path='docs/doc[@for="DB2Parameter.Value"]/Value/*'/>
		  */
        [DefaultValue(null)]
        [IfxCategory("DataCategory_Data")]
        [IfxDescription("DataParameter_Value")]
		[System.ComponentModel.TypeConverter(typeof(StringConverter))]
        public override object Value
        {
            get
            {
                bool traceOn = IfxTrace.IsTraceOn();
                ulong traceTime = 0;
                if (traceOn)
                {
                    IfxTrace.PDEntry(446824528u);
                }
                object ret = m_oValue;
                if (traceOn)
                {
                    IfxTrace.PDExit1(446824528u, 0, traceTime, 6u, 0, ret == null ? "null" : ret.ToString());
                }
                return ret;
            }
            set
            {
                bool traceOn = IfxTrace.IsTraceOn();
                ulong traceTime = 0;
                if (traceOn)
                {
                    IfxTrace.PDEntry1(446824529u, 6u, 0, (value == null) ? "null" : value.ToString());
                }
                // The comparison is by reference, so assigning an equal but separately boxed
                // value, such as 5 twice, still counts as a change. On a change the inferred type
                // is dropped so the next type or size read infers again; null or DBNull sets the
                // byte length to -1, while other values leave it for TypeMap.FromValue to refresh.
                if (m_oValue != value)
                {
                    OnSchemaChanging();
                    m_oValue = value;
                    if (value == null || Convert.IsDBNull(value))
                    {
                        m_iValueByteLength = -1;
                    }
                    m_inferredType = null;
                    m_bUserSpecifiedValue = true;
                }
                if (traceOn)
                {
                    IfxTrace.PDExit(446824529u, 0, traceTime);
                }
			}
        }

		/**
		  * <include file='classdoc.xml' path='docs/doc[@for="DB2Parameter.GetXmlReader"]/GetXmlReader/*'/>
		  */
		public XmlReader GetXmlReader()
		{
            bool traceOn = IfxTrace.IsTraceOn();
            ulong traceTime = 0;
            if (traceOn)
            {
                IfxTrace.PDEntry(446825538u);
            }
			// Builds an XmlReader over a returned value. Input parameters and types not allowed by
			// IfxDataDescriptor.DDTypeValidForXmlReader throw, a null value throws, and DBNull
			// yields a null reader.
			XmlReader xr = null;
			Type otype = null;
		
					
			// Only non-Input parameters carry a server result to read, so an Input parameter
			// throws an invalid-direction exception.
			if(Direction == ParameterDirection.Input) 
            {
                if (traceOn)
                {
                    IfxTrace.PDData1(446825538u, 10u, 6u, 0, "PROBE ONLY");
                }
                throw ADP.InvalidParameterDirection((int)Direction, m_szParameterName);
            }
			

			// DDType resolves explicit, inferred or default type in the same order as the other
			// type getters, so the check also applies to inferred types.
			if(!IfxDataDescriptor.DDTypeValidForXmlReader(DDType))
            {
                if (traceOn)
                {
                    IfxTrace.PDData1(446825538u, 20u, 6u, 0, DDType.ToString());
                }
				throw ADP.InvalidCast();
            }

			// An unset value throws, while DBNull falls past the next check and leaves xr null.
			if(m_oValue == null)
            {
                if (traceOn)
                {
                    IfxTrace.PDData1(446825538u, 30u, 6u, 0, "PROBE ONLY");
                }
				throw ADP.InvalidCast();
            }

			if(!Convert.IsDBNull(m_oValue))
			{
				otype = m_oValue.GetType();
				// An IfxXml value supplies its own reader; other values are read as text or as
				// bytes depending on the explicit type.
				if(otype == typeof(IfxXml))
				{
					xr = ((IfxXml)m_oValue).GetXmlReader();
				}
				else if(m_explicitType._db2Type != IfxType.VarBinary &&
						m_explicitType._db2Type != IfxType.LongVarBinary &&
						m_explicitType._db2Type != IfxType.Binary &&
                        m_explicitType._db2Type != IfxType.Byte &&
						m_explicitType._db2Type != IfxType.Blob) 
				{
                    // Reached for non-IfxXml values whose explicit type is none of the five binary
                    // types; the value is handed to IfxTextReader and read as text.
                    if (traceOn)
                    {
                        IfxTrace.PDData1(446825538u, 40u, 6u, 0, "PROBE ONLY");
                    }
					IfxTextReader tr = new IfxTextReader(m_oValue);
					xr = new IfxXmlTextReader(tr);
				}
				else
				{
                    if (traceOn)
                    {
                        IfxTrace.PDData2(446825538u, 50u, 6u, 0, m_explicitType._db2Type, 6u, 0, otype.ToString());
                    }
					// Binary explicit types require the value to be a byte array, since the cast
					// throws InvalidCastException for anything else; the bytes are wrapped in an
					// IfxStream for the reader.
					IfxStream ms = new IfxStream((byte[]) m_oValue);
					xr = new IfxXmlTextReader(ms);

				}
			}
            if (traceOn)
            {
                IfxTrace.PDExit(446825538u, 0, traceTime);
            }
			return xr;
		}

		///<summary>
		///<para>
		/// Used to get a DynaArray object representing an LVARCHAR blob in prireria; Can be used from
		/// Prireria PROCEDURE calls or for inserting complex data structures (nested collections)
		/// </para>
		/// </summary>
		/// 
		public IfxDynArray GetIfxDynArray()
		{
			bool traceOn = IfxTrace.IsTraceOn();
			ulong traceTime = 0;
			if (traceOn)
			{
				IfxTrace.PDEntry(446825821u);
			}
			// Same direction and null checks as GetXmlReader; DBNull returns null, and any other
			// value must be a string because of the cast below.
			IfxDynArray da = null;
		
					
			if(Direction == ParameterDirection.Input) 
			{
				if (traceOn)
				{
					IfxTrace.PDData1(446825821u, 10u, 6u, 0, "PROBE ONLY");
				}
				throw ADP.InvalidParameterDirection((int)Direction, m_szParameterName);
			}
			
			if(m_oValue == null)
			{
				if (traceOn)
				{
					IfxTrace.PDData1(446825821u, 20u, 6u, 0, "PROBE ONLY");
				}
				throw ADP.InvalidCast();
			}

			if(!Convert.IsDBNull(m_oValue))
			{
				// The whole output string becomes a single IfxDynArray; GetIfxDynArrayCollection
				// splits the same string into several.
				da = new IfxDynArray((string)m_oValue);
			} 
			if (traceOn)
			{
				IfxTrace.PDExit(446825821u, 0, traceTime);
			}
			return da;
		}

		/// <summary>
		/// Used to get the dynamic array as a DataSet
		/// </summary>
		/// <returns> Converts the whole recordset with nested tables to a dataset. </returns>
		public DataSet GetIfxDynArrayAsDataSet()
		{
			bool traceOn = IfxTrace.IsTraceOn();
			ulong traceTime = 0;
			if (traceOn)
			{
				IfxTrace.PDEntry(446825823u);
			}
			// The result starts as an empty DataSet named IfxDynArray, which is what is returned
			// when the value is DBNull and the collection comes back null.
			DataSet ds = new DataSet("IfxDynArray");
			
			// The direction and null-value exceptions of GetIfxDynArrayCollection pass straight
			// through to the caller.
			IfxDynArray[] da = GetIfxDynArrayCollection();
			if(da != null)
			{
				foreach(IfxDynArray _da in da)
				{
					DataSet ds2 = _da.ToDataSet();
					// DataSet.Merge folds tables with the same name together, so elements
					// producing the same table names add rows to a single table in the result.
					ds.Merge(ds2);
				}
			}

			if (traceOn)
			{
				IfxTrace.PDExit(446825823u, 0, traceTime);
			}
			return ds;
		}

		/// <summary>
		/// Used to retrieve output parameters as an IfxDynamic array collection
		/// </summary>
		/// <returns> returns an array of IfxDynamic array objects </returns>
		public IfxDynArray[] GetIfxDynArrayCollection()
		{
			bool traceOn = IfxTrace.IsTraceOn();
			ulong traceTime = 0;
			if (traceOn)
			{
				IfxTrace.PDEntry(446825822u);
			}
			// Reads the output string like GetIfxDynArray, then splits it on a separator and wraps
			// each piece in its own IfxDynArray; DBNull gives null.
			IfxDynArray da = null;
			IfxDynArray[] da_array = null;

					
			if(Direction == ParameterDirection.Input) 
			{
				if (traceOn)
				{
					IfxTrace.PDData1(446825822u, 10u, 6u, 0, "PROBE ONLY");
				}
				throw ADP.InvalidParameterDirection((int)Direction, m_szParameterName);
			}
			
			if(m_oValue == null)
			{
				if (traceOn)
				{
					IfxTrace.PDData1(446825822u, 20u, 6u, 0, "PROBE ONLY");
				}
				throw ADP.InvalidCast();
			}

			if(!Convert.IsDBNull(m_oValue))
			{
				da = new IfxDynArray((string)m_oValue);
			} 

			if(da != null)
			{
				// The separator is the single byte value 255 decoded with Encoding.Default and
				// re-encoded as UTF-16, so it matches that byte as it appears once the value has
				// become text.
				byte[] ConvertedBytes = Encoding.Convert(Encoding.Default,Encoding.Unicode,new byte[] {(byte)255});
				string separater = Encoding.Unicode.GetString(ConvertedBytes);
			
				string[] stringSeperators = new string[] {separater};

				// StringSplitOptions.None keeps empty pieces: a value without the separator gives
				// one element, and "a" + separator + "b" gives two elements over "a" and "b"; a
				// trailing separator adds an empty element.
				string[] da_values = da.Value.Split(stringSeperators,StringSplitOptions.None);
				da_array = new IfxDynArray[da_values.Length];
				for(int counter = 0; counter < da_values.Length; counter++)
				{
					da_array[counter] = new IfxDynArray(da_values[counter]);
				}
			}

			if (traceOn)
			{
				IfxTrace.PDExit(446825822u, 0, traceTime);
			}
			return da_array;
		}

		internal DDTypes DDType
		{
			get
			{
				// Same resolution order as DbType and IfxType, returning the data-descriptor type;
				// GetXmlReader depends on it, and a read can fill m_inferredType.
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
					m_inferredType = TypeMap.FromValue(m_oValue, ref m_iValueByteLength);
					return m_inferredType._ddType;
				}
				else
				{
					return TypeMap._VarChar._ddType;
				}
			}
		}


        object ICloneable.Clone()
        {
            // Builds a fresh parameter and copies state through CopyToInternal; the clone has no
            // parent, and output type choice, ordinal position, SourceColumnNullMapping and
            // InternalProperty1 keep their initial values.
            IfxParameter clone = new IfxParameter();
            CopyToInternal(clone);
            return clone;
        }


        //
        // Implementation
        //

        internal void ClearBinding()
        {
            // Drops value and both types and returns Size to value-derived mode while keeping
            // name, direction, precision, scale and mapping; because m_bUserSpecifiedValue becomes
            // false, type getters fall back to VarChar, and no schema notification is raised.
            m_explicitType = null;
            m_inferredType = null;
            m_oValue = null;
            m_bUserSpecifiedValue = false;
            m_iValueByteLength = -1;
            m_bUserSpecifiedSize = false;
        }

        internal bool EnablePutData
        {
            set
            {
                m_bEnablePutData = value;
            }
        }

        /// <summary>
        /// Fills paramInfo for the native call at paramPos. It settles the C type and
        /// data-descriptor type from inferred and explicit types, converts the value where they
        /// disagree, sets size, precision and scale, then direction and null indicator, calling
        /// MarshalToNative when input data exists. m_oValue, m_inferredType and m_iValueByteLength
        /// are rewritten in place, so after a call the parameter holds the converted value.
        /// </summary>
        internal unsafe void GetParamInfo(int paramPos, ref IfxParamInfo paramInfo)
        {
            bool traceOn = IfxTrace.IsTraceOn();
            ulong traceTime = 0;
            if (traceOn)
            {
                IfxTrace.PDEntry1(446825727u, 13u, 0, paramPos);
            }
            // A value set without any later type or size read has no inferred type yet; it is
            // inferred now, even for null, because the code below reads it unconditionally.
            if (m_inferredType == null)
            {
                m_inferredType = TypeMap.FromValue(m_oValue, ref m_iValueByteLength);
            }

            if (m_oValue != null) 
            {
                Type TypeFromValue =  m_oValue.GetType();

                // Enum values are converted first: to the explicit type's CLR type when that
                // differs from the inferred one, or, with no explicit type, to VarChar's CLR type;
                // the inferred type is then rebuilt from the converted value.
                if(TypeFromValue.IsEnum) 
                {
                    if(m_explicitType != null && m_inferredType != null && m_explicitType._type != m_inferredType._type) 
                    {
                        m_oValue = Convert.ChangeType(m_oValue,m_explicitType._type);
                        m_inferredType = TypeMap.FromValue(m_oValue, ref m_iValueByteLength);
                    }
                    else if (m_explicitType == null) 
                    {
                        m_oValue = Convert.ChangeType(m_oValue,TypeMap._VarChar._type);
                        m_inferredType = TypeMap.FromValue(m_oValue, ref m_iValueByteLength);
                    }
                }
            }

            // The C type starts from the inferred type; the explicit-type branches and the
            // direction switch below may replace it.
            paramInfo.cType = (byte)(int)m_inferredType._cType;

            if (m_explicitType == null)
            {
                paramInfo.ddType = (short)(int)m_inferredType._ddType;
            }
            else
            {
                // A float or double bound to an explicit decimal keeps its inferred floating
                // descriptor type, so no decimal conversion is done here for it.
                if ((m_inferredType._cType == CTypes.CLI_C_DOUBLE || m_inferredType._cType == CTypes.CLI_C_FLOAT)
                        && m_explicitType._ddType == DDTypes.SQLDD_NDECIMAL)
                {
                    paramInfo.ddType = (short)(int)m_inferredType._ddType;
                }
                else
                {
                    paramInfo.ddType = (short)(int)m_explicitType._ddType;
                }

                // An explicit XML descriptor type combined with wide-character data is switched to
                // SQLDD_XMLSTR_INTENC.
                if ((paramInfo.ddType == (short)DDTypes.SQLDD_NXMLSTR_INTENC
                        || paramInfo.ddType == (short)DDTypes.SQLDD_NXMLSTR_EXTENC)
                        && paramInfo.cType == (byte)CTypes.CLI_C_WCHAR)
                {
                    paramInfo.ddType = (short)DDTypes.SQLDD_XMLSTR_INTENC;
                }

                // The value conversions below need data; a null value instead takes its C type
                // from the explicit type.
                if (m_iValueByteLength != -1)
                {
                    if (m_inferredType._cType == CTypes.CLI_C_WCHAR)
                    {
                        // A wide-character value bound as explicit DATE is parsed with
                        // DateTime.Parse under the current culture, and the explicit type then
                        // stands in for the inferred one so the date C type is used.
                        if (m_explicitType._ddType == DDTypes.SQLDD_NDATE)
                        {
                            Debug.Assert(m_oValue is string || m_oValue is DateTime, "String or Date<Time> value needed");
                            m_oValue = DateTime.Parse(m_oValue.ToString());
                            m_inferredType = m_explicitType;
                            m_iValueByteLength = 6 /* 6 for DATE_STRUCT */;
                            paramInfo.cType = (byte)(int)m_inferredType._cType;
                        }
                        else if (m_explicitType._ddType == DDTypes.SQLDD_NDECIMAL && !(m_oValue is IfxDecimal))
                        {
                            Debug.Assert(m_oValue is string || m_oValue is Decimal, "String or Decimal value needed");
                            m_oValue = Decimal.Parse(m_oValue.ToString());
                            m_inferredType = m_explicitType;
                            m_iValueByteLength = 16 /* 16 for Decimal */;
                            paramInfo.cType = (byte)(int)m_inferredType._cType;
                        }
                        else if (m_explicitType._ddType == DDTypes.SQLDD_NTIMESTAMP)
                        {
                            Debug.Assert(m_oValue is string || m_oValue is DateTime, "String or timestamp value needed");
                            try
                            {
                                // A successful parse switches the parameter to the explicit
                                // timestamp type with a byte length of 16.
                                m_oValue = DateTime.Parse((string)m_oValue);
                                m_inferredType = m_explicitType;
                                m_iValueByteLength = 16;
                                paramInfo.cType = (byte)(int)m_inferredType._cType;
                            }
                            catch (FormatException)
                            {
                                // Not a timestamp; the value is passed on as a string literal
                            }
                        }
                    } //CLI_C_WCHAR
                    else if (m_inferredType._dbType == DbType.DateTime)
                    {
                        // A DateTime value bound as explicit DATE switches the C type to
                        // CLI_C_TYPE_DATE while the descriptor type stays the explicit one.
                        if (m_explicitType._ddType == DDTypes.SQLDD_NDATE)
                        {
                            paramInfo.cType = (byte)CTypes.CLI_C_TYPE_DATE;
                        }					
                    }
                } //m_iValueByteLength != -1;
                else
                {
                    // No data to infer from, so the buffer format follows the explicit type.
                    paramInfo.cType = (byte)(int)m_explicitType._cType;
                }
            } //m_exlicitType != null

            // The database-specific descriptor type gets a fixed size of 34, written into m_iSize
            // itself, so a later Size read returns 34 only if the size was user-specified.
            if (paramInfo.ddType == (short)DDTypes.SQLDD_DBSPECIFIC)
            {
                m_iSize = 34;
            }

            // The size sent is the stored m_iSize, not the Size getter, so a size that was neither
            // set nor read is still 0 here.
            paramInfo.iSize = m_iSize;
            paramInfo.iCol = paramPos;

            // Decimal precision and scale: with data, precision 0 becomes an IfxDecimal's own
            // precision or else 29, and scale 0 comes from the System.Decimal bits for
            // CLI_C_DECIMAL_IBM, from an IfxDecimal's Scale, or is 0; without data precision
            // defaults to 29 and scale is passed as set.
            if (paramInfo.ddType == (short)DDTypes.SQLDD_NDECIMAL)
            {
                Type t = null;
                if (m_oValue != null)
                {
                    t = m_oValue.GetType();
                }

                if (m_iValueByteLength != -1)
                {
                    if (m_iPrecision == 0)
                    {
                        if (t == typeof(Prireria.IfxDecimal))
                        {
                            paramInfo.iPrecision = (byte)(((Prireria.IfxDecimal)m_oValue).Precision);
                        }
                        else
                        {
                            paramInfo.iPrecision = 29;
                        }
                    }
                    else
                    {
                        paramInfo.iPrecision = m_iPrecision;
                    }

                    if (m_iScale == 0)
                    {
                        if (paramInfo.cType == (byte)CTypes.CLI_C_DECIMAL_IBM)
                        {
                            // Decimal.GetBits element 3 holds the scale in bits 16 to 23, so
                            // masking with 0x00FF0000 and shifting by 16 extracts it; for 12.345m
                            // that element is 0x00030000 and the scale is 3. The cast requires the
                            // value to be a System.Decimal.
                            paramInfo.iScale = (byte)((Decimal.GetBits((Decimal)m_oValue)[3] & unchecked((int)0x00FF0000)) >> 16);
                        }
                        else if (t == typeof(Prireria.IfxDecimal))
                        {
                            paramInfo.iScale = (byte)((Prireria.IfxDecimal)m_oValue).Scale;
                        }
                        else
                        {
                            paramInfo.iScale = 0;
                        }
                    }
                    else
                    {
                        paramInfo.iScale = m_iScale;
                    }
                }
                else
                {
                    if (m_iPrecision == 0)
                    {
                        paramInfo.iPrecision = 29;
                    }
                    else
                    {
                        paramInfo.iPrecision = m_iPrecision;
                    }
                    paramInfo.iScale = m_iScale;
                }


            } //SQLDD_NDECIMAL
            else if (paramInfo.ddType == (short)DDTypes.SQLDD_DATETIME)
            {
                // The SQLDD_DATETIME descriptor type is always bound through the date C type,
                // whatever was chosen above.
                paramInfo.cType = (byte)CTypes.CLI_C_TYPE_DATE;
            } //SQLDD_DATETIME

            // Direction sets the bound mode and the null indicator, where -1 tells the native side
            // there is no data and 0 that data follows.
            switch (m_direction)
            {
                case ParameterDirection.Input:
                    paramInfo.iDirection = (int)ParamInfo.IN;
                    // Input without data sends indicator -1 and marshals nothing; with data
                    // MarshalToNative copies the value into paramInfo.
                    if (m_iValueByteLength == -1)
                    {
                        paramInfo.iIndicator = -1;
                    }
                    else
                    {
                        paramInfo.iIndicator = 0;
                        MarshalToNative(ref paramInfo);
                    }
                    break;

                case ParameterDirection.Output:
                case ParameterDirection.ReturnValue:
                    // Output and ReturnValue send no data; the C type follows an explicit type if
                    // set, and character types get a buffer from the shared pool sized from
                    // m_iSize, doubled for wide characters, so Size 50 with CLI_C_WCHAR reserves
                    // 100 bytes. Other C types get no buffer here.
                    paramInfo.iDirection = (int)ParamInfo.OUT;
                    paramInfo.iIndicator = -1;
                    if (m_explicitType != null)
                    {
                        paramInfo.cType = (byte)(int)m_explicitType._cType;
                    }
                    if (paramInfo.cType == (byte)CTypes.CLI_C_WCHAR)
                    {
                        paramInfo.EnsureAlloc(IfxConnPool._hEnvMemPool, (m_iSize * 2));
                    }
                    else if (paramInfo.cType == (byte)CTypes.CLI_C_CHAR )
                    {
                        paramInfo.EnsureAlloc(IfxConnPool._hEnvMemPool, m_iSize);
                    }
                    break;

                case ParameterDirection.InputOutput:
                    paramInfo.iDirection = (int)ParamInfo.IN_OUT;
                    // InputOutput with a null value is bound the same way as Output, with buffer
                    // space reserved for the returned data.
                    if (m_iValueByteLength == -1)
                    {
                        paramInfo.iIndicator = -1;
                        if (m_explicitType != null)
                        {
                            paramInfo.cType = (byte)(int)m_explicitType._cType;
                        }
                        if (paramInfo.cType == (byte)CTypes.CLI_C_WCHAR)
                        {
                            paramInfo.EnsureAlloc(IfxConnPool._hEnvMemPool, (m_iSize * 2));
                        }
                        else if (paramInfo.cType == (byte)CTypes.CLI_C_CHAR )
                        {
                            paramInfo.EnsureAlloc(IfxConnPool._hEnvMemPool, m_iSize);
                        }
                    }
                    else
                    {
                        paramInfo.iIndicator = 0;
                        // With data and an explicit type whose CLR type differs from the inferred
                        // one, the value is converted before marshalling, except when a byte[]
                        // explicit type meets an IfxXml or XmlReader value, which passes through
                        // unchanged.
                        if(m_explicitType != null && m_explicitType._type != m_inferredType._type &&
							!(m_explicitType._type == typeof(byte[]) &&
							(m_oValue.GetType() == typeof(IfxXml) || m_oValue.GetType() == typeof(XmlReader) 
							|| m_oValue is XmlReader))) 
                        {
							if(m_explicitType._type == typeof(string))
							{
								if(m_oValue.GetType() == typeof(byte[])) 
								{
									// Bytes bound as a string become one char per byte with the
									// same code, so 0x41 0x42 gives "AB"; for XML descriptor types
									// the byte array is kept and only re-inferred below.
									if(paramInfo.ddType != (short)DDTypes.SQLDD_NXMLSTR_INTENC
										&& paramInfo.ddType != (short)DDTypes.SQLDD_NXMLSTR_EXTENC) 
									{
										byte[] byteArray = (byte[])m_oValue;
										int length = byteArray.Length;
										StringBuilder sb = new StringBuilder(length);
										for(int i = 0; i < length; i++)
										{
											sb.Append((char)(byteArray[i]));
										}
										m_oValue = sb.ToString();
									}
								}
                                else if (m_oValue.GetType() == typeof(TimeSpan))
                                {
                                    // Only the hour, minute and second components are kept; days
                                    // and fractions are dropped, so a span of one day and two
                                    // hours becomes "02:00:00".
                                    TimeSpan ts = ((TimeSpan)m_oValue);
                                    // Each time part is padded with zeros to width 2, so 9:05:03
                                    // stays "09:05:03".
                                    m_oValue = string.Format("{0:00}:{1:00}:{2:00}", ts.Hours, ts.Minutes, ts.Seconds);
                                }
                                #region [TFS 14231: DateTime value at times is not getting parsed Converted correctly]
                                else if (m_oValue.GetType() == typeof(DateTime))
                                {
                                    // The DateTime is written with a dash between date and time,
                                    // dots between time parts and six fractional digits.
                                    DateTime dtm = ((DateTime)m_oValue);
                                    m_oValue = dtm.ToString("yyyy-MM-dd-HH.mm.ss.ffffff");
                                }
                                #endregion

								else 
								{
									try
									{
										// Any other value goes through Convert.ChangeType; a
										// failure writes the original exception to the trace and
										// throws ADP.InvalidCast instead.
										m_oValue = Convert.ChangeType(m_oValue,m_explicitType._type);
									}
									catch(Exception e)
									{
                                        if (traceOn)
                                        {
                                            IfxTrace.PDData3(446825727u, 100u, 6u, 0, m_oValue.GetType().ToString(), 6u, 0, m_explicitType._type.ToString(), 6u, 0, e.ToString());
                                        }
										throw ADP.InvalidCast();
									}
								}
							}
							else 
							{
								try
								{
									// Non-string explicit types use Convert.ChangeType directly,
									// with the same trace-and-throw handling on failure.
									m_oValue = Convert.ChangeType(m_oValue,m_explicitType._type);
								}
								catch(Exception e)
								{
                                    if (traceOn)
                                    {
                                        IfxTrace.PDData3(446825727u, 101u, 6u, 0, m_oValue.GetType().ToString(), 6u, 0, m_explicitType._type.ToString(), 6u, 0, e.ToString());
                                    }
									throw ADP.InvalidCast();
								}
							}
                            // Inferred type and byte length are rebuilt from the converted value
                            // so the C type and MarshalToNative see its new form.
                            m_inferredType = TypeMap.FromValue(m_oValue, ref m_iValueByteLength);
                            paramInfo.cType = (byte)(int)m_inferredType._cType;
                        }
                        MarshalToNative(ref paramInfo);
                    }
                    break;

                default:
                    // Any direction other than the four handled cases throws with the parameter
                    // name.
                    throw ADP.InvalidParameterDirection((int)m_direction, m_szParameterName);
            }
            if (traceOn)
            {
                IfxTrace.PDExit(446825727u, 0, traceTime);
            }
        }

        /// <summary>
        /// After execution copies a result back into the value for OUT and IN_OUT bindings only.
        /// Indicator -1 means the server sent null: the value becomes a typed null matching the
        /// provider type already held, a typed null chosen by descriptor type when IfxTypeOutput
        /// asked for provider types, or DBNull. Any other indicator hands the buffer to
        /// MarshalToManaged.
        /// </summary>
        internal void GetOutputValue(ref IfxParamInfo paramInfo)
        {
            if (paramInfo.iDirection == (int)ParamInfo.OUT || paramInfo.iDirection == (int)ParamInfo.IN_OUT)
            {
                if (paramInfo.iIndicator == -1)
                {
                    m_iValueByteLength = -1;

                    Type oValueType = null; //#f2 #f3

                    // An existing value's runtime type picks the null form, so a parameter holding
                    // an IfxInt32 gets IfxInt32.Null back; plain .NET values and other types get
                    // DBNull.
                    if (m_oValue != null)
                    {
                        oValueType = m_oValue.GetType(); //#f2
                        if (oValueType == typeof(IfxInt16)) //#f2
                        {
                            m_oValue = IfxInt16.Null;
                        }
                        else if (oValueType == typeof(IfxInt32)) //#f2
                        {
                            m_oValue = IfxInt32.Null;
                        }
                        else if (oValueType == typeof(IfxInt64)) //#f2
                        {
                            m_oValue = IfxInt64.Null;
                        }
                        else if (oValueType == typeof(IfxReal)) //#f2
                        {
                            m_oValue = IfxReal.Null;
                        }
                        else if (oValueType == typeof(IfxReal370)) //#f2
                        {
                            m_oValue = IfxReal370.Null;
                        }
                        else if (oValueType == typeof(IfxDouble)) //#f2
                        {
                            m_oValue = IfxDouble.Null;
                        }
                        else if (oValueType == typeof(IfxDecimal)) //#f2
                        {
                            m_oValue = IfxDecimal.Null;
                        }
                        else if (oValueType == typeof(IfxDate)) //#f2
                        {
                            m_oValue = IfxDate.Null;
                        }
                        else if (oValueType == typeof(IfxTime)) //#f2
                        {
                            m_oValue = IfxTime.Null;
                        }
                        else if (oValueType == typeof(IfxDateTime)) //#f2
                        {
                            m_oValue = IfxDateTime.Null;
                        }
                        else if (oValueType == typeof(IfxBinary)) //#f2
                        {
                            m_oValue = IfxBinary.Null;
                        }
                        else if (oValueType == typeof(IfxString)) //#f2
                        {
                            m_oValue = IfxString.Null;
                        }
                        else if (oValueType == typeof(IfxXml)) //#f2
                        {
                            m_oValue = IfxXml.Null;
                        }
                        else if (oValueType == typeof(IfxBlob)) //#f2
                        {
                            m_oValue = IfxBlob.Null;
                        }
                        else if (oValueType == typeof(IfxClob)) //#f2
                        {
                            m_oValue = IfxClob.Null;
                        }
                        else if (oValueType == typeof(IfxRowId)) //#f2
                        {
                            m_oValue = IfxRowId.Null;
                        }
                        else if (oValueType == typeof(IfxDecimalFloat)) //#f2
                        {
                            m_oValue = IfxDecimalFloat.Null;
                        }
                        else
                        {
                            m_oValue = System.DBNull.Value;
                        }
                    }
                    else
                    {
                        // Without a prior value, provider nulls are used only when IfxTypeOutput
                        // was set true; the descriptor type picks the structure, and unlisted
                        // descriptor types fall back to IfxString.Null.
                        if (m_fOutputParamType == ParamOutputType.IfxType) //#f2
                        {
                            DDTypes ddType = (DDTypes)(paramInfo.ddType);
                            switch (ddType)
                            {
                                case DDTypes.SQLDD_NINT2_LE: //#f2
                                    {
                                        m_oValue = IfxInt16.Null;
                                        break;
                                    }
                                case DDTypes.SQLDD_NINT4_LE: //#f2
                                    {
                                        m_oValue = IfxInt32.Null;
                                        break;
                                    }
                                case DDTypes.SQLDD_NINT8_LE: //#f2
                                    {
                                        m_oValue = IfxInt64.Null;
                                        break;
                                    }
                                case DDTypes.SQLDD_NFLT4_IEEE_LE: //#f2
                                    {
                                        m_oValue = IfxReal.Null;
                                        break;
                                    }
                                case DDTypes.SQLDD_FLT4_370: //#f2
                                    {
                                        m_oValue = IfxReal370.Null;
                                        break;
                                    }
                                case DDTypes.SQLDD_NFLT8_IEEE_LE: //#f2
                                    {
                                        m_oValue = IfxDouble.Null;
                                        break;
                                    }
                                case DDTypes.SQLDD_NDECIMAL: //#f2
                                    {
                                        m_oValue = IfxDecimal.Null;
                                        break;
                                    }
                                case DDTypes.SQLDD_NDATE: //#f2
                                    {
                                        m_oValue = IfxDate.Null;
                                        break;
                                    }
                                case DDTypes.SQLDD_NTIME: //#f2
                                    {
                                        m_oValue = IfxTime.Null;
                                        break;
                                    }
                                case DDTypes.SQLDD_NTIMESTAMP: //#f2
                                    {
                                        m_oValue = IfxDateTime.Null;
                                        break;
                                    }
                                case DDTypes.SQLDD_NVCDBCS:
                                case DDTypes.SQLDD_NFCDBCS:
                                case DDTypes.SQLDD_NFCMIXED:
                                case DDTypes.SQLDD_NVCMIXED:
                                case DDTypes.SQLDD_NMIXEDDLINK:
                                    {
                                        m_oValue = IfxString.Null;
                                        break;
                                    }
                                case DDTypes.SQLDD_NFBYTES: //#f2
                                case DDTypes.SQLDD_NVBYTES:
                                    {
                                        m_oValue = IfxBinary.Null;
                                        break;
                                    }
                                case DDTypes.SQLDD_NROWID: //#f2
                                    {
                                        m_oValue = IfxRowId.Null;
                                        break;
                                    }
                                case DDTypes.SQLDD_NLOBCDBCS: //#f2
                                case DDTypes.SQLDD_NLOBCMIXED:
                                    {
                                        m_oValue = IfxClob.Null;
                                        break;
                                    }
                                case DDTypes.SQLDD_NLOBBYTES: //#f2
                                    {
                                        m_oValue = IfxBlob.Null;
                                        break;
                                    }
                                case DDTypes.SQLDD_NXMLSTR_INTENC: //#f2
                                case DDTypes.SQLDD_NXMLSTR_EXTENC:
                                    {
                                        m_oValue = IfxXml.Null;
                                        break;
                                    }
                                default:
                                    {
                                        m_oValue = IfxString.Null;
                                        break;
                                    }
                            }
                        }
                        else
                        {
                            m_oValue = System.DBNull.Value;
                        }
                    }
                }
                else
                {
                    MarshalToManaged(ref paramInfo);
                }
            }
        }

        /// <summary>
        /// Forwards to the parent collection; without a parent the notification is dropped. Setters
        /// call it before storing their new value.
        /// </summary>
        internal void OnSchemaChanging()
        {
            if (m_parent != null)
            {
                m_parent.OnSchemaChanging();
            }
        }
        /// <summary>
        /// Returns the name, so an unnamed parameter prints as the empty string.
        /// </summary>
        public override string ToString()
        {
            return this.m_szParameterName;
        }
        /// <summary>
        /// Reads the native buffer at paramInfo.pData according to the C type and stores the result
        /// as the value. For most types the result is a provider structure when the current value
        /// already has that type or when an OUT binding asked for provider types, and a plain .NET
        /// value otherwise. Unknown C types throw, and Size returns to value-derived mode at the
        /// end.
        /// </summary>
        private unsafe void MarshalToManaged(ref IfxParamInfo paramInfo)
        {
            bool traceOn = IfxTrace.IsTraceOn();
            ulong traceTime = 0;
            if (traceOn)
            {
                IfxTrace.PDEntry(446825728u);
            }
            Type otype = null;
            // The current value's type is taken before it is replaced; it is what keeps a provider
            // type across executions.
            if (m_oValue != null)
            {
                otype = m_oValue.GetType();
            }
            if (traceOn)
            {
                IfxTrace.PDData1(446825728u, 10u, 13u, 0, paramInfo.cType);
            }
            switch ((CTypes)paramInfo.cType)
            {
                case CTypes.CLI_C_LONG:
                    if (otype == typeof(IfxInt32) || (paramInfo.iDirection == (int)ParamInfo.OUT && m_fOutputParamType == ParamOutputType.IfxType)) //#f3
                    {
                        m_oValue = new Prireria.IfxInt32(*((int*)paramInfo.pData));
                    }
                    else
                    {
                        m_oValue = (*((int*)paramInfo.pData));
                    }
                    break;
                case CTypes.CLI_C_BIGINT:
                    if (otype == typeof(IfxInt64) || (paramInfo.iDirection == (int)ParamInfo.OUT && m_fOutputParamType == ParamOutputType.IfxType)) //#f3
                    {
                        m_oValue = new Prireria.IfxInt64(*((long*)paramInfo.pData));
                    }
                    else
                    {
                        m_oValue = (*((long*)paramInfo.pData));
                    }
                    break;
                case CTypes.CLI_C_SHORT:
                    if (otype == typeof(IfxInt16) || (paramInfo.iDirection == (int)ParamInfo.OUT && m_fOutputParamType == ParamOutputType.IfxType)) //#f3
                    {
                        m_oValue = new Prireria.IfxInt16(*((short*)paramInfo.pData));
                    }
                    else
                    {
                        m_oValue = (*((short*)paramInfo.pData));
                    }
                    break;
                case CTypes.CLI_C_FLOAT:
                    if (otype == typeof(IfxReal) || (paramInfo.iDirection == (int)ParamInfo.OUT && m_fOutputParamType == ParamOutputType.IfxType)) //#f3
                    {
                        m_oValue = new Prireria.IfxReal(*((float*)paramInfo.pData));
                    }
                    else
                    {
                        m_oValue = (*((float*)paramInfo.pData));
                    }
                    break;
                case CTypes.CLI_C_DOUBLE:
                    // Double buffers can become IfxDouble or IfxReal370; without a prior value of
                    // either, an OUT binding asking for provider types picks IfxReal370 only for
                    // the SQLDD_FLT4_370 descriptor type.
                    if (otype == typeof(IfxDouble)) //#f3
                    {
                        m_oValue = new Prireria.IfxDouble(*((double*)paramInfo.pData));
                    }
                    else if (otype == typeof(IfxReal370)) //#f3
                    {
                        m_oValue = new Prireria.IfxReal370(*((double*)paramInfo.pData));
                    }
                    else if (paramInfo.iDirection == (int)ParamInfo.OUT && m_fOutputParamType == ParamOutputType.IfxType) //#f3
                    {
                        if (paramInfo.ddType == (short)DDTypes.SQLDD_FLT4_370)
                        {
                            m_oValue = new Prireria.IfxReal370(*((double*)paramInfo.pData));
                        }
                        else
                        {
                            m_oValue = new Prireria.IfxDouble(*((double*)paramInfo.pData));
                        }
                    }
                    else
                    {
                        m_oValue = (*((double*)paramInfo.pData));
                    }

                    break;
                case CTypes.CLI_C_DECIMAL_OLEDB:
                    if (otype == typeof(IfxDecimal) || (paramInfo.iDirection == (int)ParamInfo.OUT && m_fOutputParamType == ParamOutputType.IfxType)) //#f3
                    {
                        m_oValue = new Prireria.IfxDecimal(*((decimal*)paramInfo.pData));
                    }
                    else
                    {
                        m_oValue = (*((decimal*)paramInfo.pData));
                    }
                    break;
                case CTypes.CLI_C_DECIMAL_IBM:
                    // The decimal arrives as a null-terminated ANSI string; the plain path parses
                    // it with Decimal.Parse under the current culture.
                    string s = Marshal.PtrToStringAnsi(paramInfo.pData);
                    if (otype == typeof(IfxDecimal) || (paramInfo.iDirection == (int)ParamInfo.OUT && m_fOutputParamType == ParamOutputType.IfxType)) //#f3
                    {
                        m_oValue = new Prireria.IfxDecimal(s);
                    }
                    else
                    {
                        m_oValue = Decimal.Parse(s);
                    }
                    break;
                case CTypes.CLI_C_TYPE_DATE:
                    // The date buffer is read as three consecutive shorts: year, month and day.
                    short* ptrDate = (short*)paramInfo.pData;

                    if (otype == typeof(IfxDate) || (paramInfo.iDirection == (int)ParamInfo.OUT && m_fOutputParamType == ParamOutputType.IfxType)) //#f3
                    {
                        m_oValue = new Prireria.IfxDate(new DateTime(*ptrDate, *(ptrDate + 1), *(ptrDate + 2)));
                    }
                    else
                    {
                        m_oValue = new DateTime(*ptrDate, *(ptrDate + 1), *(ptrDate + 2));
                    }
                    break;
                case CTypes.CLI_C_TYPE_TIME:
                    // The time buffer is read as three shorts giving hours, minutes and seconds of
                    // a TimeSpan.
                    short* ptrTime = (short*)paramInfo.pData;
                    if (otype == typeof(IfxTime) || (paramInfo.iDirection == (int)ParamInfo.OUT && m_fOutputParamType == ParamOutputType.IfxType)) //#f3
                    {
                        m_oValue = new Prireria.IfxTime(new TimeSpan(*ptrTime, *(ptrTime + 1), *(ptrTime + 2)));
                    }
                    else
                    {
                        m_oValue = new TimeSpan(*ptrTime, *(ptrTime + 1), *(ptrTime + 2));
                    }
                    break;
                case CTypes.CLI_C_TYPE_TIMESTAMP:
                    // Six shorts, year to second, fill the first 12 bytes, and the unsigned
                    // fraction follows. IfxDateTime receives the fraction divided by 1000; the
                    // DateTime path adds fraction divided by 100 as ticks, one tick being 100
                    // nanoseconds, so 500000000 adds 5000000 ticks, half a second.
                    short* ptrDateTime = (short*)paramInfo.pData;
                    uint* ptrFractions = (uint*)(ptrDateTime + 6);
                    if (otype == typeof(IfxDateTime) || (paramInfo.iDirection == (int)ParamInfo.OUT && m_fOutputParamType == ParamOutputType.IfxType)) //#f3
                    {
                        m_oValue = new Prireria.IfxDateTime(*ptrDateTime,                       //year
                                *(ptrDateTime + 1),                 //month
                                *(ptrDateTime + 2),                 //day
                                *(ptrDateTime + 3),                 //hour
                                *(ptrDateTime + 4),                 //minute
                                *(ptrDateTime + 5),                 //second
                                (int)(*ptrFractions) / 1000);		//millisecond
                    }
                    else
                    {
                        m_oValue = new DateTime(*ptrDateTime,   //year
                                *(ptrDateTime + 1),             //month
                                *(ptrDateTime + 2),             //day
                                *(ptrDateTime + 3),             //hour
                                *(ptrDateTime + 4),             //minute
                                *(ptrDateTime + 5)              //second
                                ).AddTicks(*(ptrFractions) / 100);
                    }
                    break;
                case CTypes.CLI_C_WCHAR:
                    if (traceOn)
                    {
                        IfxTrace.PDData3(446825728u, 30u, 6u, 0, (otype == null) ? "null" : otype.ToString(), 13u, 0, paramInfo.iDataLength, 13u, 0, paramInfo.iBufferSize);
                    }
                    // The byte count kept is the smaller of returned length and buffer size, so
                    // truncated data keeps only what fit; 300 bytes returned into a 200-byte
                    // buffer gives 200 bytes, read as 100 UTF-16 characters.
                    m_iValueByteLength = Math.Min(paramInfo.iDataLength, paramInfo.iBufferSize);

                    if (otype == typeof(IfxString)) //#f3
                    {
                        m_oValue = new Prireria.IfxString(
                        Marshal.PtrToStringUni(paramInfo.pData, m_iValueByteLength / 2));
                    }
                    else if (otype == typeof(IfxClob)) //#f3
                    {
                        m_oValue = new Prireria.IfxClob(
                        Marshal.PtrToStringUni(paramInfo.pData, m_iValueByteLength / 2), Parent.Connection.CacheData);
                    }
                    else if (otype == typeof(IfxXml) //#f3
                            || paramInfo.ddType == (short)DDTypes.SQLDD_XMLSTR_INTENC
                            || paramInfo.ddType == (short)DDTypes.SQLDD_XMLSTR_EXTENC)
                    {
                        // XML returned as UTF-16 is copied out byte by byte and re-encoded to
                        // UTF-8 before being wrapped in IfxXml with the connection's caching
                        // setting.
                        byte[] cBytes = new byte[m_iValueByteLength];
                        byte* byteBuffer = (byte*)paramInfo.pData;
                        for (int i = m_iValueByteLength - 1; i >= 0; i--)
                        {
                            cBytes[i] = (byte)byteBuffer[i];
                        }
                        byte[] tmpbytes = Encoding.Convert(Encoding.Unicode, Encoding.UTF8, cBytes, 0, m_iValueByteLength);
                        m_oValue = new Prireria.IfxXml(tmpbytes, Parent.Connection.CacheData);
                    }
                    else if (paramInfo.iDirection == (int)ParamInfo.OUT && m_fOutputParamType == ParamOutputType.IfxType) //#f3
                    {
                        // For provider-type output, LOB character descriptor types become IfxClob
                        // and all other text becomes IfxString.
                        if (paramInfo.ddType == (short)DDTypes.SQLDD_LOBCDBCS
                                || paramInfo.ddType == (short)DDTypes.SQLDD_LOBCMIXED) //#f3
                        {
                            m_oValue = new Prireria.IfxClob(
                                Marshal.PtrToStringUni(paramInfo.pData, m_iValueByteLength / 2), Parent.Connection.CacheData);
                        }
                        else
                        {
                            m_oValue = new Prireria.IfxString(
                                Marshal.PtrToStringUni(paramInfo.pData, m_iValueByteLength / 2));
                        }
                    }
                    else
                    {
                        m_oValue = Marshal.PtrToStringUni(paramInfo.pData, m_iValueByteLength / 2 /* to bytes */);
                    }
                    break;
                case CTypes.CLI_C_BINARY:
                    if (traceOn)
                    {
                        IfxTrace.PDData3(446825728u, 50u, 6u, 0, (otype == null) ? "null" : otype.ToString(), 13u, 0, paramInfo.iDataLength, 13u, 0, paramInfo.iBufferSize);
                    }
                    // Binary results are capped at the buffer size in the same way as
                    // wide-character data.
                    m_iValueByteLength = Math.Min(paramInfo.iDataLength, paramInfo.iBufferSize);

                    if (otype == typeof(IfxBinary)) //#f3
                    {
                        m_oValue = new Prireria.IfxBinary((byte*)paramInfo.pData, m_iValueByteLength);
                    }
                    else if (otype == typeof(IfxBlob)) //#f3
                    {
                        m_oValue = new Prireria.IfxBlob((byte*)paramInfo.pData, m_iValueByteLength, Parent.Connection.CacheData);
                    }
                    else if (otype == typeof(IfxRowId)) //#f3
                    {
                        m_oValue = new Prireria.IfxRowId((byte*)paramInfo.pData, m_iValueByteLength);
                    }
                    else if (otype == typeof(IfxXml) //#f3
                            || paramInfo.ddType == (short)DDTypes.SQLDD_XMLSTR_INTENC
                            || paramInfo.ddType == (short)DDTypes.SQLDD_XMLSTR_EXTENC
                            || paramInfo.ddType == (short)DDTypes.SQLDD_NXMLSTR_INTENC
                            || paramInfo.ddType == (short)DDTypes.SQLDD_NXMLSTR_EXTENC)
                    {
                        // XML returned in a binary buffer is copied unchanged, without
                        // re-encoding, into the IfxXml.
                        byte[] cBytes = new byte[m_iValueByteLength];
                        byte* byteBuffer = (byte*)paramInfo.pData;
                        for (int i = m_iValueByteLength - 1; i >= 0; i--)
                        {
                            cBytes[i] = (byte)byteBuffer[i];
                        }
                        m_oValue = new Prireria.IfxXml(cBytes, Parent.Connection.CacheData);
                    }
                    else if (paramInfo.iDirection == (int)ParamInfo.OUT && m_fOutputParamType == ParamOutputType.IfxType) //#f3
                    {
                        if (paramInfo.ddType == (short)DDTypes.SQLDD_LOBBYTES) //#f3
                        {
                            m_oValue = new Prireria.IfxBlob((byte*)paramInfo.pData, m_iValueByteLength, Parent.Connection.CacheData);
                        }
                        else if (paramInfo.ddType == (short)DDTypes.SQLDD_ROWID) //#f3
                        {
                            m_oValue = new Prireria.IfxRowId((byte*)paramInfo.pData, m_iValueByteLength);
                        }
                        else
                        {
                            m_oValue = new Prireria.IfxBinary((byte*)paramInfo.pData, m_iValueByteLength);
                        }
                    }
                    else
                    {
                        // Plain binary results are copied into a new managed array, so the value
                        // no longer depends on the native buffer.
                        byte[] cBytes = new byte[m_iValueByteLength];
                        byte* byteBuffer = (byte*)paramInfo.pData;
                        for (int i = m_iValueByteLength - 1; i >= 0; i--)
                        {
                            cBytes[i] = (byte)byteBuffer[i];
                        }
                        m_oValue = cBytes;
                    }
                    break;
                case CTypes.CLI_C_USHORT:
                    if (paramInfo.iDirection == (int)ParamInfo.OUT && m_fOutputParamType == ParamOutputType.IfxType) //#f3
                    {
                        // Unsigned values become signed provider structures by keeping the bits,
                        // so a ushort of 65535 becomes IfxInt16 -1.
                        m_oValue = new IfxInt16((short)(*((ushort*)paramInfo.pData)));
                    }
                    else
                    {
                        m_oValue = (*((ushort*)paramInfo.pData));
                    }
                    break;
                case CTypes.CLI_C_ULONG:
                    if (paramInfo.iDirection == (int)ParamInfo.OUT && m_fOutputParamType == ParamOutputType.IfxType) //#f3
                    {
                        m_oValue = new IfxInt32((int)(*((uint*)paramInfo.pData)));
                    }
                    else
                    {
                        m_oValue = (*((uint*)paramInfo.pData));
                    }
                    break;
                case CTypes.CLI_C_UBIGINT:
                    if (paramInfo.iDirection == (int)ParamInfo.OUT && m_fOutputParamType == ParamOutputType.IfxType) //#f3
                    {
                        m_oValue = new IfxInt64(*((long*)paramInfo.pData));
                    }
                    else
                    {
                        // The 64-bit buffer is read as long and cast to ulong, keeping the bit
                        // pattern, so -1 becomes 18446744073709551615.
                        m_oValue = (ulong)(*((long*)paramInfo.pData));
                    }
                    break;
                case CTypes.CLI_C_CHAR:
                    // Narrow character data is accepted only for XML, either because the value
                    // already holds IfxXml or because an OUT binding asked for provider types;
                    // every other case throws.
                    if (otype == typeof(IfxXml) || (paramInfo.iDirection == (int)ParamInfo.OUT && m_fOutputParamType == ParamOutputType.IfxType)) //#f3
                    {
                        if (traceOn)
                        {
                            IfxTrace.PDData3(446825728u, 80u, 6u, 0, (otype == null) ? "null" : otype.ToString(), 13u, 0, paramInfo.iDataLength, 13u, 0, paramInfo.iBufferSize);
                        }
                        m_iValueByteLength = Math.Min(paramInfo.iDataLength, paramInfo.iBufferSize);
                        byte[] cBytes = new byte[m_iValueByteLength];
                        byte* byteBuffer = (byte*)paramInfo.pData;
                        for (int i = m_iValueByteLength - 1; i >= 0; i--)
                        {
                            cBytes[i] = (byte)byteBuffer[i];
                        }
						m_oValue = new Prireria.IfxXml(cBytes);
                    }
                    else
                    {
                        if (traceOn)
                        {
                            IfxTrace.PDData3(446825728u, 81u, 6u, 0, (otype == null) ? "null" : otype.ToString(), 13u, 0, paramInfo.iDataLength, 13u, 0, paramInfo.iBufferSize);
                        }
                        throw ADP.InvalidCast();
                    }
                    break;
                case CTypes.CLI_C_DECIMAL64:
                case CTypes.CLI_C_DECIMAL128:
                    // Decimal floating-point data: the iDataLength bytes are copied in reverse, so
                    // native b0..b7 land as b7..b0, before DecimalNumber reads them.
                    int len = paramInfo.iDataLength;
                    byte[] bytes = new byte[len];
                    byte* ptr = (byte*)paramInfo.pData;

                    DecimalNumber decNumber;
                    DecimalContext decContext;

                    fixed (byte* localArray = bytes)
                    {
                        // reverse the byte order
                        for (int i = len - 1; i >= 0; i--) 
                        {
                            localArray[i] = *(ptr + len - 1 - i);
                        }
                        decNumber = new DecimalNumber(localArray, 0u, (ushort)len);
                    }

                    // An 8-byte value selects DecFloat16; every other length uses DecFloat34.
                    if (len == 8)
                    {
                        decContext = DecimalContext.DecFloat16;
                    }
                    else
                    {
                        decContext = DecimalContext.DecFloat34;
                    }
                    m_oValue = new IfxDecimalFloat(decNumber, decContext);

                    break;
                default:
                    throw ADP.InvalidCast();
            }
            // Size follows the new value again on its next read.
            m_bUserSpecifiedSize = false;

            if (traceOn)
            {
                IfxTrace.PDExit(446825728u, 0, traceTime);
            }
        }

        /// <summary>
        /// Copies binding settings field by field. The explicit and inferred TypeMap objects are
        /// shared by reference, a value implementing ICloneable is cloned, and any other value is
        /// shared with the source; the parent link is not copied.
        /// </summary>
        private void CopyToInternal(IfxParameter destination)
        {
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
            destination.m_bUserSpecifiedSize = m_bUserSpecifiedSize;
            destination.m_iValueByteLength = m_iValueByteLength;
            destination.m_oValue = m_oValue;
            if (m_oValue is ICloneable)
            {
                destination.m_oValue = ((ICloneable)m_oValue).Clone();
            }
        }

		/// <summary>
		/// Gets or sets whether the value is forced to be handled as a stream.
		/// </summary>
		public bool InternalProperty1
		{
			// Plain flag kept in _bForceStream, with no check and no schema notification on set.
			get 
			{
				return _bForceStream;
			}
			set 
			{
				_bForceStream = value;
			}
		}

        /// <summary>
        /// Stored position without checks; it stays -1 until something assigns it.
        /// </summary>
        internal int OrdinalPosition
        {
            get
            {
                return m_iOrdinalPosition;
            }

            set
            {
                m_iOrdinalPosition = value;
            }
        }

        public override bool SourceColumnNullMapping
        {
            get
            {
                return _bSourceColumnNullMapping;
            }
            // Stored flag; setting it is only traced and raises no schema notification.
            set
            {
                IfxTrace.FncEntry(565);
                _bSourceColumnNullMapping = value;
                IfxTrace.FncRetcode(565);
            }
        }

        /// <summary>
        /// Drops the explicit type so the next type read infers from the value again; only clearing
        /// an existing explicit type notifies the parent, while the inferred cache is cleared in
        /// every case.
        /// </summary>
        public override void ResetDbType()
        {
            if (m_explicitType != null)
            {
                OnSchemaChanging();
                m_explicitType = null;
            }
            m_inferredType = null;
        }
    }
}
