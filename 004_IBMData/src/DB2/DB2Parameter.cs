/*
 * Represents one bound parameter of a DB2 command. It holds the name, direction, size, precision,
 * scale and value, and takes its type from an explicitly set DbType or DB2Type, or otherwise
 * infers it from the value through TypeMap. GetParamInfo fills a DB2ParamInfo with C type, data
 * descriptor type, sizes, indicator and native data for binding. StreamData sends the value
 * through SQLPutData on the parent command's statement handle. GetOutputValue reads output buffers
 * back through MarshalToManaged, building DB2 wrapper types or plain .NET types as DB2TypeOutput
 * and the current value decide. Setters that change the schema notify the parent
 * DB2ParameterCollection first, and renames are forwarded to it.
 */
using System;
using System.Data;
using System.ComponentModel;
using IBM.Data.DB2;
using IBM.Data.DB2Types;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;
using System.Xml;

namespace IBM.Data.DB2 
{
	[TypeConverter(typeof(DB2ParameterConverter))]
	public sealed partial class DB2Parameter : MarshalByRefObject, IDbDataParameter, System.ICloneable
	{
	  /// <summary>
		/// Indicates that the user has set <c>Value</c>, so the parameter type can be
		/// inferred from <c>m_oValue</c>.
		/// </summary>
	  private bool m_bUserSpecifiedValue = false;
		/// <summary>
		/// Type chosen by the DbType or DB2Type setter. When non-null it wins over anything
		/// inferred from the value. Both setters replace it, so whichever was set last decides.
		/// ClearBinding resets it to null.
		/// </summary>
		private	TypeMap			m_explicitType = null;
		/// <summary>
		/// Cache of the type inferred from m_oValue by TypeMap.FromValue. The Value setter clears
		/// it, and the DbType, DB2Type and DDType getters and GetParamInfo refill it on demand.
		/// GetParamInfo may also overwrite it with m_explicitType after parsing a wide-character
		/// value.
		/// </summary>
		private	TypeMap			m_inferredType = null;
		private	ParameterDirection m_direction			= System.Data.ParameterDirection.Input;  // default;
		private	string			m_szParameterName       = "";
		private int				m_iSize					= 0;
		private	bool			m_bNullable				= false;

		/// <summary>
		/// Zero in m_iPrecision or m_iScale means unspecified. GetParamInfo then derives precision
		/// and scale for DECIMAL parameters from the value or from fixed fallbacks.
		/// </summary>
		internal byte m_iPrecision = 0;
		internal byte m_iScale = 0;

		private	string			m_szSourceColumn		= string.Empty;
		private	DataRowVersion	m_sourceVersion			= DataRowVersion.Current;

		private	object			m_oValue				= null;
		/// <summary>
		/// The Value setter sets this to -1 for null and DBNull. Other values get their length from
		/// TypeMap.FromValue, which receives this field by ref. GetParamInfo turns -1 into a NULL
		/// indicator, and MarshalToManaged stores returned character and binary lengths here.
		/// </summary>
		private	int				m_iValueByteLength		= -1;	// -1 = NULL, 0 = undetermined, +N = explicitly given byte length

		private	bool			m_bEnablePutData		= false;

		private const int USEPUTDATA_THRESHOLD = 4096;
		/// <summary>
		/// Backing field of InternalProperty1; it is only stored and returned in this class.
		/// </summary>
		private bool _bForceStream = false;

		/// <summary>
		/// Owning collection, assigned through Parent. While it is null, schema and rename
		/// notifications are skipped. StreamData and the CLOB, BLOB and XML paths of
		/// MarshalToManaged reach the connection and command through it.
		/// </summary>
		private	DB2ParameterCollection m_parent = null;

    // Indicates whether output parameter values are returned as DB2 types
    // or as .NET types.
    internal ParamOutputType m_fOutputParamType = ParamOutputType.Default;

    #region Constructor(s)

		public	DB2Parameter()
		{
			DB2Trace.FncEntry(58);
			DB2Trace.FncRetcode(58);
		}

		/// <summary>
		/// Each constructor assigns through the public properties rather than the fields, so the
		/// same validation applies as for later assignments. Setting Value here also marks the
		/// value as user-specified for type inference. No parent exists yet, so no schema-change
		/// notification is sent.
		/// </summary>
		public DB2Parameter(string szName, Object oValue)
		{
			DB2Trace.FncEntry(59);
			this.ParameterName	= szName;
			this.Value			= oValue;
			DB2Trace.FncRetcode(59);
		}

		public	DB2Parameter(
			string   szName,
            DB2Type db2Type)
        {
			DB2Trace.FncEntry(60);
			this.ParameterName	= szName;
            DB2Type				= db2Type;
			DB2Trace.FncRetcode(60);
		}

		public	DB2Parameter(
			string   szName, 
            DB2Type db2Type,
			int      iSize)
        {
			DB2Trace.FncEntry(61);
			this.ParameterName	= szName;
            DB2Type				= db2Type;
			Size				= iSize;
			DB2Trace.FncRetcode(61);
		}
		
		public	DB2Parameter (
			string		szName,
			DB2Type	db2Type,
			int			iSize,
			string		szSourceColumn)
        {
			DB2Trace.FncEntry(408);
			this.ParameterName	= szName;
			this.DB2Type		= db2Type;
			Size				= iSize;
			SourceColumn		= szSourceColumn;
			DB2Trace.FncRetcode(408);
		}
		/// <summary>
		///		Undocumented. Used by VS while designing SqlCommands.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public DB2Parameter(
			string			szName, 
			DB2Type			db2Type,
			int				iSize, 
			ParameterDirection direction,
			bool			bNullable,
			byte			iPrecision,
			byte			iScale,
			string			szSourceColumn,
			DataRowVersion	sourceVersion,
			Object			oValue) 
		{
			DB2Trace.FncEntry(409);
			this.ParameterName	= szName;
			this.DB2Type		= db2Type;
			Size				= iSize;
			Direction  			= direction;
			IsNullable			= bNullable;
			Precision  			= iPrecision;
			Scale      			= iScale;
			SourceColumn		= szSourceColumn;
			SourceVersion		= sourceVersion;
			Value      			= oValue;
			DB2Trace.FncRetcode(409);
		}
    #endregion

    #region Property Definitions

		/// <summary>
		/// Gets or sets the <c>System.Data.DbType</c> of the parameter.
		/// </summary>
		/// <remarks>
		/// This Property is Read/Write.
		/// </remarks>
		[
		RefreshProperties(RefreshProperties.All),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		DB2Category("DataCategory_Data"),
		DB2Description("DataParameter_DbType"),
		Browsable(false)
		]
		public System.Data.DbType DbType 
		{
			// Resolves the type in a fixed order: the explicit type, then the cached inferred
			// type, then a fresh inference from the value if Value was ever set, and VarChar when
			// nothing is known. DB2Type and DDType use the same order.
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
                        // A parameter whose Value was never set reports VarChar without caching
                        // anything, so a later value is still inferred normally.
                        if (m_bUserSpecifiedValue)
						{
							// Reading the property has a side effect: the inferred type is cached
							// and m_iValueByteLength is updated by ref, so later reads and
							// GetParamInfo reuse that result.
							m_inferredType = TypeMap.FromValue (m_oValue, ref m_iValueByteLength);
                            return m_inferredType._dbType;
						}
						else
						{
                            return TypeMap._VarChar._dbType;
						}
                    }
                }
			}

			set 
			{
				// Assigning the DbType already in effect does nothing. Otherwise the collection is
				// told of the schema change before the explicit type is replaced. While no
				// explicit type exists, any assignment creates one, even if it equals the inferred
				// type.
				if ((m_explicitType == null) || (m_explicitType._dbType != value))
				{
					OnSchemaChanging();
					m_explicitType = TypeMap.FromDbType (value);
				}
			}
		}

		/// <summary>
		/// Gets or sets a value that describes whether the parameter is input only, output only,
		/// bidirectional, or the return value from a DB2 routine.
		/// </summary>
		/// <remarks>
		///	<para><ex>This Property is Read/Write.</ex></para>
		///	<para>Default is <c>ParameterDirection.Input</c>.</para>
		/// </remarks>
		[
		DB2Category("DataCategory_Data"),
		DB2Description("DataParameter_Direction"),
		DefaultValue(ParameterDirection.Input)
		]
		public ParameterDirection Direction
		{
			get
			{
				return m_direction;
			}

			set
			{
				// A change first raises the schema-changing notification and then validates. Any
				// value outside the four ParameterDirection members throws an error carrying the
				// parameter name.
				if (m_direction != value)
				{
					OnSchemaChanging();
					switch (value)
					{
						case ParameterDirection.Input:
						case ParameterDirection.Output:
						case ParameterDirection.InputOutput:
						case ParameterDirection.ReturnValue:
						{
							m_direction = value;
							break;
						}
						default:
							throw ADP.InvalidParameterDirection((int) value, m_szParameterName);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets a value that indicates whether the parameter accepts null values.
		/// </summary>
		[
		DB2Description("DataParameter_IsNullable"),
		DefaultValue(false),
		DesignOnly(true),
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Advanced)
		]
		public bool IsNullable
		{
			get
			{
				return m_bNullable;
			}

			set
			{
				m_bNullable = value;
			}
		}

    /// <summary>
    /// Gets or sets the <c>DB2Type</c> of the parameter.
    /// </summary>
    /// <remarks>
    ///	<para><ex>This Property is Read/Write.</ex></para>
    ///	<para>If you do not set <c>DB2Type</c>, the parameter will infer it based on the
    ///	value supplied.</para>
    /// </remarks>
		[
		RefreshProperties(RefreshProperties.All),
		DB2Category("DataCategory_Data"),
		DB2Description("DB2Parameter_DB2Type"),
		DefaultValue(DB2Type.Char)
		]
        public DB2Type DB2Type
        {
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
                // Same pattern as the DbType setter. Because both write m_explicitType, setting
                // DB2Type after DbType replaces the DbType choice, and the reverse also holds.
                if ((m_explicitType == null) || 
				     (m_explicitType._db2Type != value))
                {
					OnSchemaChanging();
					m_explicitType = TypeMap.FromDB2Type (value);
                }
            }
        }

		/// <summary>
		/// Gets or sets the name of the DB2Parameter.
		/// </summary>
		/// <remarks>
		///	<para><ex>This Property is Read/Write.</ex></para>
		///	<para>Setting it to null sets it to an empty string.</para>
		/// </remarks>
		[
		DB2Description("DataParameter_ParameterName"),
		DefaultValue("")
		]
		public string ParameterName
		{
			get
			{
				return m_szParameterName;
			}

			set
			{
                // Null is stored as an empty string, so ParameterName never returns null.
                if (value == null)
                    value = "";
				if (m_szParameterName != value)
				{
					// The parent is asked to rename while the old name is still stored, and gets
					// both the old and the new name. An unchanged name skips this step.
					if (m_parent != null)
                        m_parent.Rename(m_szParameterName, value);
					m_szParameterName = value;
				}
			}
		}

		internal DB2ParameterCollection Parent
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

    /// <summary>
    /// Gets a value indicating whether the user has specified an output type for
    /// a parameter.
    /// </summary>
		internal bool DB2TypeOutputNotSet
		{
      // True only while DB2TypeOutput has never been assigned. Assigning either true or false
      // moves m_fOutputParamType away from Default.
      get 
      { 
        return (m_fOutputParamType == ParamOutputType.Default); 
      }
		}

		/// <summary>
		/// Indicates whether a parameter should be returned to the caller as a DB2 type like DB2String (true)
		/// or as a .NET BCL type like String (false).
		/// </summary>
		/// <remarks>
  	///	<para><ex>This Property is Read/Write.</ex></para>
		///	<para>Default is false.</para>
		/// <para>This Property is only valid for output parameters.</para>
		/// </remarks>
		public bool DB2TypeOutput
		{
            get
            {
				bool fTrace = DB2Trace.IsTraceOn();
				ulong uiTraceID = 0;

				if (fTrace) DB2Trace.PDEntry(446891253u);

        if (fTrace) DB2Trace.PDExit1(
					446891253u, 0, uiTraceID, 11u, 0, (int)m_fOutputParamType);
        // Returns false both when the setting was never made and when it was set to false;
        // DB2TypeOutputNotSet tells these two cases apart.
        return (m_fOutputParamType == ParamOutputType.DB2Type); 
      }
			set
			{
				bool fTrace = DB2Trace.IsTraceOn();
				ulong uiTraceID = 0;

				if (fTrace) DB2Trace.PDEntry1(
					446891254u, 32u, 0, value);

				// Unlike the schema setters, this does not notify the parent. True makes
				// MarshalToManaged build DB2 wrappers for parameters bound with output code 4. It
				// also makes GetOutputValue pick a DB2 Null by descriptor type when a NULL arrives
				// and no previous value exists.
				m_fOutputParamType = (value ? ParamOutputType.DB2Type : ParamOutputType.CLRType);

				if (fTrace) DB2Trace.PDExit(446891254u, 0, uiTraceID);
			}
		}
		/// <summary>
		/// Gets or sets the maximum number of digits used to represent the <c>Value</c> property.  Precision is only defined for DECIMAL/NUMERIC-based parameters.
		/// </summary>
		/// <remarks>
		///	<para><ex>This Property is Read/Write.</ex></para>
		///	<para>If unspecified, the value of <c>Precision</c> is inferred from the parameter's value.</para>
		///	<seealso cref="DB2Parameter.Scale"/>
		/// </remarks>
		[
		DB2Category("DataCategory_Data"),
		DB2Description("DbDataParameter_Precision"),
		DefaultValue((byte) 0)
		]
		public byte Precision
		{
			get
			{
				return m_iPrecision;
			}

			set
			{
				// Only a real change notifies the parent. Zero restores the unspecified state
				// described on m_iPrecision.
				if (m_iPrecision != value)
				{
					OnSchemaChanging();
					m_iPrecision = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the maximum number of digits used to represent the fractional (decimal) portion of the
		/// <c>Value</c> property.  Scale is only defined for DECIMAL/NUMERIC-based parameters.
		/// </summary>
		/// <remarks>
		///	<para><ex>This Property is Read/Write.</ex></para>
		///	<para>If unspecified, the value of <c>Scale</c> is inferred from the parameter's value.</para>
		///	<seealso cref="DB2Parameter.Precision"/>
		/// </remarks>
		[
		DB2Category("DataCategory_Data"),
		DB2Description("DbDataParameter_Scale"),
		DefaultValue((byte) 0)
		]
		public byte Scale
		{
			get
			{
				return m_iScale;
			}

			set
			{
				if (m_iScale != value)
				{
					OnSchemaChanging();
					m_iScale = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the maximum size, in bytes, of the data within the column.
		/// </summary>
		/// <remarks>
		///	<para><ex>This Property is Read/Write.</ex></para>
		///	<para>Negative values other than -1 cause an exception.</para>
		/// </remarks>
		[
		DB2Category("DataCategory_Data"),
		DB2Description("DbDataParameter_Size"),
		DefaultValue(0)
		]
		public int Size
		{
			get
			{
				bool fTrace = DB2Trace.IsTraceOn();
				ulong uiTraceID = 0;

				if (fTrace) DB2Trace.PDEntry(446890062u);

        if (fTrace) DB2Trace.PDExit1(
					446890062u, 
          0, 
          uiTraceID, 
          11u,
          0, 
          m_iSize);
				return m_iSize;
			}

			set
			{
				bool fTrace = DB2Trace.IsTraceOn();
				ulong uiTraceID = 0;

				if (fTrace) DB2Trace.PDEntry1(
					446890063u, 
          11u, 
          0, 
          value);
				// Validation comes after the schema-changing notification, so a rejected size
				// still signals the parent before the exception. Zero and above, and -1, are
				// accepted; -2 or lower throws.
				if (m_iSize != value)
				{
					OnSchemaChanging();
					if ((value < 0) && (value != -1))
					{
                        throw ADP.InvalidSizeValue (value);
					}

					m_iSize = value;
				}

				if (fTrace) DB2Trace.PDExit(446890063u, 0, uiTraceID);
			}
		}

		/// <summary>
		/// Gets or sets the name of the source column used for loading the <c>Value</c>.
		/// </summary>
		/// <remarks>
		///	<para><ex>This Property is Read/Write.</ex></para>
		///	<para>Setting it to null sets it to an empty string.</para>
		/// </remarks>
		[
		DB2Category("DataCategory_Data"),
		DB2Description("DataParameter_SourceColumn"),
		DefaultValue("")
		]
		public string SourceColumn
		{
			get
			{
				return m_szSourceColumn;
			}

			set
			{
				if (value == null)
					m_szSourceColumn = "";
				else
					m_szSourceColumn = value;
			}
		}

		/// <summary>
		/// Gets or sets the <c>DataRowVersion</c> to use while loading the <c>Value</c>.
		/// </summary>
		/// <remarks>
		///	<para><ex>This Property is Read/Write.</ex></para>
		///	<para>The setter will throw an exception for any value other than
		///	<c>Original</c>, <c>Current</c>, <c>Proposed</c> and <c>Default</c>.</para>
		///	<para>Setting it to <c>DataRowVersion.Current</c> is the default.</para>
		/// </remarks>
		[
		DB2Category("DataCategory_Data"),
		DB2Description("DataParameter_SourceVersion"),
		DefaultValue(DataRowVersion.Current)
		]
		public DataRowVersion SourceVersion
		{
			get
			{
				return m_sourceVersion;
			}

			set
			{
				// Only Original, Current, Proposed and Default are accepted. Like SourceColumn and
				// IsNullable, this setter raises no schema-changing notification.
				switch(value)
				{
					case DataRowVersion.Original:
					case DataRowVersion.Current:
					case DataRowVersion.Proposed:
					case DataRowVersion.Default:
					{
						m_sourceVersion=value;
						break;
					}	
					default:
						throw ADP.InvalidDataRowVersion(m_szParameterName, (int)value);
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of the parameter.
		/// </summary>
		/// <remarks>
		///	<para><ex>This Property is Read/Write.</ex></para>
		///	<para>Default is <c>null</c>.</para>
		/// </remarks>
		[
		DB2Category("DataCategory_Data"),
		DB2Description("DataParameter_Value"),
		TypeConverter(typeof(StringConverter)),
		DefaultValue(null)
		]
		public Object Value
		{
			get
			{
				bool fTrace = DB2Trace.IsTraceOn();
				ulong uiTraceID = 0;

				if (fTrace) DB2Trace.PDEntry(446824528u);

				Object oName = m_oValue;

        // ToString runs only when tracing is on, and a null value is traced as the text null.
        if (fTrace) DB2Trace.PDExit1(
					446824528u, 
					0, 
					uiTraceID, 
          5u,
					0, 
          (oName == null ? "null" : oName.ToString()));
				return oName;
			}

			set
			{
				bool fTrace = DB2Trace.IsTraceOn();
				ulong uiTraceID = 0;

        if (fTrace) DB2Trace.PDEntry1(
					446824529u,
					5u, 
					0, 
          (value == null ? "null" : value.ToString()));
				// The comparison is by reference because both operands are object. Assigning a new
				// boxed copy of an equal number, or an equal string held in another instance,
				// still counts as a change and clears the inferred type.
				if (m_oValue != value)
				{
					OnSchemaChanging();
					m_oValue = value;

					// Convert.IsDBNull covers the case of m_oValue = DBNull.Value.
					if ((value == null) || 
					    Convert.IsDBNull(value))
						m_iValueByteLength = -1;

					// Dropping the cached inference forces the next type query or GetParamInfo to
					// infer again from the new value. An explicit type stays in place.
					m_inferredType = null;

					// From here on, the type getters infer from m_oValue even when it is null,
					// instead of returning the VarChar default.
					m_bUserSpecifiedValue = true;
				}
      
				if (fTrace) DB2Trace.PDExit(446824529u, 0, uiTraceID);
			}
		}

    public System.Xml.XmlReader GetXmlReader()
    {
			bool fTrace = DB2Trace.IsTraceOn();
			ulong uiTraceID = 0;

			if (fTrace) DB2Trace.PDEntry (446825533u);

      System.Xml.XmlReader oXmlReader = null;
      Type oType = null;

      // Output, InputOutput and ReturnValue pass. Input throws an invalid-direction error carrying
      // the parameter name.
      if (m_direction == ParameterDirection.Input) // verify only for output parameter
      {
        if (fTrace) DB2Trace.PDData1(
					446825533u, 10u, 
          5u, 0, "PROBE ONLY");  
        throw ADP.InvalidParameterDirection((int)m_direction, m_szParameterName);
      }

      // The resolved data descriptor type must be one DB2DataDescriptor accepts for XML readers.
      // Otherwise the call fails as an invalid cast.
      if (!DB2DataDescriptor.DDTypeValidForXmlReader(DDType)) // verify only for cast of value to DB2Xml
      {
        if (fTrace) DB2Trace.PDData1(
					446825533u, 20u, 
          5u, 0, DDType.ToString());  
        throw ADP.InvalidCast();
      }

      // A null value throws. A DBNull value skips the block below, and the method returns null.
      if (m_oValue == null)
      {
        if (fTrace) DB2Trace.PDData1(
					446825533u, 30u, 
          5u, 0, "PROBE ONLY");  
        throw ADP.InvalidCast();
      }

      if (!Convert.IsDBNull(m_oValue))
      {
        oType = m_oValue.GetType();

        // There are three paths. A DB2Xml value supplies its own reader. Otherwise, unless the
        // explicit type is one of the four binary DB2 types, the value is wrapped in a
        // DB2TextReader and read as text. For those binary types the value is cast to a byte array
        // and read through a DB2Stream.
        if (oType == typeof(DB2Xml)) // from DB2Xml
          oXmlReader = ((DB2Xml)m_oValue).GetXmlReader();
        else if ((m_explicitType._db2Type != DB2Type.VarBinary)   // not cast from 'XML AS BLOB'
              && (m_explicitType._db2Type != DB2Type.LongVarBinary)
              && (m_explicitType._db2Type != DB2Type.Binary)
              && (m_explicitType._db2Type != DB2Type.Blob))
        {
          if (fTrace) DB2Trace.PDData1(
					  446825533u, 40u, 
            5u, 0, "PROBE ONLY");  
          DB2TextReader sr = new DB2TextReader(m_oValue);
          oXmlReader = new DB2XmlTextReader(sr);
        }
        else  // cast to 'XML AS BLOB'
        {
          if (fTrace) DB2Trace.PDData2(
					  446825533u, 50u, 
            5u, 0, m_explicitType._db2Type, 5u, 0, oType.ToString());  
          DB2Stream ms = new DB2Stream((byte[])m_oValue);
          oXmlReader = new DB2XmlTextReader(ms); 
        }
      }

			if (fTrace) DB2Trace.PDExit (446825533u, 0, uiTraceID); 		  
      return oXmlReader;
    }

    #endregion

    /// <summary>
    /// Internal data descriptor type checked by GetXmlReader. It resolves with the same precedence
    /// as DbType, including caching the inference.
    /// </summary>
    internal DDTypes DDType
    {
      get
      {
        if (m_explicitType != null)
          return m_explicitType._ddType;
        else
        {
          if (m_inferredType != null)
            return m_inferredType._ddType;
          else
          {
            if (m_bUserSpecifiedValue)
            {
              m_inferredType = TypeMap.FromValue (m_oValue, ref m_iValueByteLength);
              return m_inferredType._ddType;
            }
            else
              return TypeMap._VarChar._ddType;
          }
        }
      }
    }

		#region ICloneable Methods

    /// <summary>
    /// Create a clone of this parameter.
    /// </summary>
    /// <remarks>
    /// <para>The clone object will not have a parent DB2ParameterCollection.</para>
    /// </remarks>
		object System.ICloneable.Clone()
		{
			// CopyToInternal copies the fields directly rather than through the setters, so no
			// schema or rename notification fires and the clone has no parent.
			DB2Parameter cloneObject = new DB2Parameter();
			CopyToInternal(cloneObject);
			return cloneObject;
		}
        
    #endregion

    // Clear the binding state of the parameter.  The
    // explicit and inferred types are cleared along with the 
    // value length and the value itself.
		internal void ClearBinding()
		{
			// Name, direction, size, precision, scale, source settings and output mode are kept.
			// Afterwards the parameter behaves as if Value had never been set, so the type getters
			// return VarChar until a value or type is given again.
			m_explicitType    = null;
			m_inferredType    = null;
			m_oValue       = null;
			m_bUserSpecifiedValue = false;
			m_iValueByteLength	= -1;
		}

		internal bool EnablePutData
		{
			set
			{
				m_bEnablePutData = value;
			}
		}

		// Fills the CLI binding information for the parameter at the given position.
		internal void GetParamInfo(
			int paramPos,
			ref DB2ParamInfo paramInfo)
		{
			bool fTrace = DB2Trace.IsTraceOn();
			ulong uiTraceID = 0;

			if (fTrace) DB2Trace.PDEntry1(
				446825722u, 11u, 
        0, paramPos);

			// The inference is made even when an explicit type exists, because the C type, the
			// byte length and the later comparisons with m_explicitType are all read from the
			// inferred map.
			if (m_inferredType == null)
			{
				m_inferredType = TypeMap.FromValue (m_oValue, ref m_iValueByteLength);
			}

			// Special case: Enum values should be translated to Strings or underlying enum value
			if (m_oValue != null)
			{
				Type typeObj = m_oValue.GetType();
        // When the explicit type's CLR type differs from the inferred one, an enum value is
        // converted to that type; for a numeric type this gives the enum's underlying number. With
        // no explicit type, it is converted to the VarChar map's CLR type. The type is then
        // inferred again. The stored value is replaced, so the conversion persists after the call.
        if (typeObj.IsEnum)
        {
          if ((m_explicitType != null) && (m_inferredType != null) && (m_explicitType._type != m_inferredType._type))
          {
            m_oValue = Convert.ChangeType(m_oValue, m_explicitType._type);
            m_inferredType = TypeMap.FromValue(m_oValue, ref m_iValueByteLength);
          }
          else if (m_explicitType == null)
          {
            m_oValue = Convert.ChangeType(m_oValue, TypeMap._VarChar._type);
            m_inferredType = TypeMap.FromValue(m_oValue, ref m_iValueByteLength);
          }
				}
			}

			// The C type starts from the inferred map, and the explicit-type branch below may
			// replace it.
			paramInfo.cType = (byte) m_inferredType._cType;

			if (m_explicitType == null)
			  paramInfo.ddType = (short) m_inferredType._ddType;
			else
			  {
          paramInfo.ddType = (short) m_explicitType._ddType;
        
          // An XML descriptor with internal encoding that is bound from wide characters is
          // switched to the external-encoding XML descriptor.
          if (((paramInfo.ddType==(short)DDTypes.SQLDD_NXMLSTR_INTENC) || (paramInfo.ddType==(short)DDTypes.SQLDD_XMLSTR_INTENC)) && (paramInfo.cType==(byte)CTypes.CLI_C_WCHAR))
          paramInfo.ddType=(short)DDTypes.SQLDD_NXMLSTR_EXTENC;
				// For a non-null wide-character value, the value is parsed when the explicit type
				// is DATE, DECIMAL (unless the value is already a DB2Decimal) or TIMESTAMP. The
				// explicit map then becomes the inferred one. A DateTime value with an explicit
				// DATE type gets the C date type. A NULL value simply takes the explicit C type.
				if (m_iValueByteLength != -1)
				{
            if (m_inferredType._cType == CTypes.CLI_C_WCHAR)
            {
              if (m_explicitType._ddType == DDTypes.SQLDD_NDATE)
              {
                // The DATE length is three shorts, 6 bytes, matching the year, month and day
                // layout that MarshalToManaged reads back. A string that does not parse makes
                // DateTime.Parse throw out of this method.
                m_oValue = DateTime.Parse(m_oValue.ToString());
                m_inferredType = m_explicitType;
                m_iValueByteLength = 3 * sizeof(short);
                paramInfo.cType = (byte)m_inferredType._cType;
              }
              else if ((m_explicitType._ddType == DDTypes.SQLDD_NDECIMAL) && (!(m_oValue is DB2Decimal)))
              {
                // Decimal.Parse uses the current culture, and the byte length becomes
                // sizeof(decimal), 16 bytes.
                m_oValue = Decimal.Parse(m_oValue.ToString());
                m_inferredType = m_explicitType;
                m_iValueByteLength = sizeof(decimal);
                paramInfo.cType = (byte)m_inferredType._cType;
              }
              else if (m_explicitType._ddType == DDTypes.SQLDD_NTIMESTAMP)
              {
                try
                {
                  // The TIMESTAMP length is six shorts plus a uint, 16 bytes. An unparsable string
                  // leaves value, types and length untouched, and it is sent as a string. A
                  // non-string value makes the cast throw InvalidCastException, which is not
                  // caught here.
                  m_oValue = DateTime.Parse((string)m_oValue);
                  m_inferredType = m_explicitType;
                  m_iValueByteLength = 6 * sizeof(short) + sizeof(uint);
                  paramInfo.cType = (byte)m_inferredType._cType;
                }
                catch (FormatException)
                {
                  // ignore exceptions - if we can't parse the timestamp, just
                  // assume it's a string
                }
              }
            }
            else if ((m_inferredType._dbType == DbType.DateTime) && (m_explicitType._ddType == DDTypes.SQLDD_NDATE))
              paramInfo.cType = (byte)CTypes.CLI_C_TYPE_DATE;
				}
		        else 
		          paramInfo.cType = (byte) m_explicitType._cType;
			  }

			// For DECFLOAT the stored Size is overwritten with 34 before it is copied to iSize, so
			// a user-set Size does not survive binding.
			if (paramInfo.ddType == (short)DDTypes.SQLDD_NDECFLOAT)
			  m_iSize = 34;

			paramInfo.iCol = paramPos;
			paramInfo.iSize = m_iSize;

      // Precision falls back to the DB2Decimal's own precision or to 29. Scale falls back to the
      // scale in the .NET decimal bits, then the DB2Decimal scale, then 0. A user value of 0
      // counts as unset, so a scale of 0 cannot be forced over the value's own scale.
      if (paramInfo.ddType == (short) DDTypes.SQLDD_NDECIMAL)
      {
        Type oType = null;

        if (m_oValue != null)
          oType = m_oValue.GetType();                

        if (m_iValueByteLength != -1)  // overwrite only if oValue is appropriately defined
        {
	        if (m_iPrecision == 0)
	        {
            if (oType == typeof(DB2Decimal))
	            paramInfo.iPrecision = (byte)((DB2Decimal)m_oValue).Precision;
            else
	            paramInfo.iPrecision = 29;
	        }
	        else
	            paramInfo.iPrecision = m_iPrecision;

	        if (m_iScale == 0)
	        {
	            // Bits 16 to 23 of the fourth GetBits element hold a decimal's scale. For 12.345m
	            // that byte is 3, so iScale becomes 3. The cast expects a boxed System.Decimal
	            // whenever the C type is the OLE DB decimal one.
	            if (paramInfo.cType == (byte) CTypes.CLI_C_DECIMAL_OLEDB)
			          paramInfo.iScale = (byte)((decimal.GetBits ((decimal)m_oValue)[3] &  0x00FF0000) >> 16);
	            else if (oType == typeof(DB2Decimal))
			          paramInfo.iScale = (byte)((DB2Decimal) m_oValue).Scale;
	            else
	                paramInfo.iScale = 0;
	        }
	        else
	            paramInfo.iScale = m_iScale;
	      }
        else
        {
	        // With a NULL value, only the user's settings and the fixed fallback precision are
	        // used.
	        if (m_iPrecision == 0)
	            paramInfo.iPrecision = 29;
	        else
	            paramInfo.iPrecision = m_iPrecision;
	        paramInfo.iScale = m_iScale;
        }

      }
      else if (paramInfo.ddType == (short)DDTypes.SQLDD_NDATE)
        paramInfo.cType = (byte) CTypes.CLI_C_TYPE_DATE;
      
			// Directions are encoded for the native side as 1 for input, 4 for output and return
			// value, and 2 for input/output. GetOutputValue and MarshalToManaged test these same
			// codes.
			switch(m_direction)
			{
				case ParameterDirection.Input:
				{
          paramInfo.iDirection = 1; // in
				  
          // An indicator of -1 sends NULL and skips marshalling. Otherwise MarshalToNative copies
          // the value into native memory. Unlike InputOutput, no conversion to the explicit CLR
          // type happens here.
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
				}

				case ParameterDirection.Output:
        case ParameterDirection.ReturnValue:
        {
          // Output buffers start with a NULL indicator. When an explicit type is set, its C type
          // replaces the one chosen above, so the buffer follows the declared type rather than the
          // current value.
          paramInfo.iDirection = 4; // out
				  paramInfo.iIndicator = -1;
          // For output parameters, we need to allocate the buffers the first time
				  if (m_explicitType != null)
				    paramInfo.cType = (byte) m_explicitType._cType;
          // Wide-character buffers get two bytes per character of Size, so Size 50 allocates 100
          // bytes. Binary buffers get Size bytes. Other C types get no allocation here.
          if (paramInfo.cType == (byte) CTypes.CLI_C_WCHAR)
            paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, m_iSize*2); // * 2 for SQLWCHAR
          else if (paramInfo.cType == (byte) CTypes.CLI_C_BINARY)
            paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, m_iSize);
          break;
        }

				case ParameterDirection.InputOutput:
				{
          paramInfo.iDirection = 2; // in/out

          // A NULL input/output value is bound like a pure output parameter, with its buffer sized
          // from Size.
          if (m_iValueByteLength == -1)
          {
            paramInfo.iIndicator = -1;
            // For output parameters, we need to allocate the buffers the first time
            if (m_explicitType != null)
				      paramInfo.cType = (byte) m_explicitType._cType;
            if (paramInfo.cType == (byte) CTypes.CLI_C_WCHAR)
              paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, m_iSize*2); // * 2 for SQLWCHAR
            else if (paramInfo.cType == (byte) CTypes.CLI_C_BINARY)
              paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, m_iSize);
          }
          else
          {
            paramInfo.iIndicator = 0;
            // When the explicit CLR type differs from the inferred one, the value is converted in
            // place and stays converted after the call.
            if ((m_explicitType != null) && (m_explicitType._type != m_inferredType._type))
				    {
              // An xml value with an explicit binary type is passed to MarshalToNative without conversion
              if ((m_explicitType._type != typeof(byte[])) || ((m_oValue.GetType() != typeof(DB2Xml)) && (m_oValue.GetType() != typeof(System.Xml.XmlReader)) 
                && !(m_oValue is System.Xml.XmlReader)))
              {
              // Byte arrays and TimeSpan do not implement IConvertible, so Convert.ChangeType
              // would throw for them. They and DateTime get their own string forms here.
              if (m_explicitType._type == typeof(string)) // exceptional 
              {
                if (m_oValue.GetType() == typeof(byte[]))
                {
                  // do not treat bytes of XML as string
                  if ((paramInfo.ddType!=(short)DDTypes.SQLDD_NXMLSTR_INTENC) && (paramInfo.ddType!=(short)DDTypes.SQLDD_XMLSTR_INTENC))
                  {
 			              // Each byte becomes the char with the same code, so {0x41, 0x42} becomes
 			              // "AB" and bytes above 0x7F map to Latin-1 characters. Values bound with
 			              // XML internal-encoding descriptors keep their bytes.
 			              Byte[] bytes = (Byte[]) m_oValue;
 			              int iLen = bytes.Length;
			              StringBuilder s = new StringBuilder(iLen);
			              for (int i = 0 ; i < iLen ; i++)
				            s.Append((char) bytes[i]);    // latin-1: compatibility
			              m_oValue = s.ToString();
 			            }
                }
                else if (m_oValue.GetType() == typeof(TimeSpan))
                {
                  TimeSpan ts = (TimeSpan) m_oValue;
                  // TimeSpan is written as hours:minutes:seconds, each padded with zeros to
                  // width 2; 9:05:03 becomes "09:05:03".
                  m_oValue = String.Format("{0:00}:{1:00}:{2:00}",
                    ts.Hours,
                    ts.Minutes,
                    ts.Seconds);
                }
                else if (m_oValue.GetType() == typeof(DateTime))
                {
                  // Produces a timestamp string with hyphens between the date parts and before the
                  // hour, dots between hour, minute and second, and six fraction digits.
                  DateTime dt = (DateTime) m_oValue;
                  m_oValue = dt.ToString("yyyy-MM-dd-HH.mm.ss.ffffff");
                }
                else
                {
                  // Other source types go through Convert.ChangeType. Any failure is traced and
                  // replaced by an invalid-cast error.
                  try
                  {
                    m_oValue = Convert.ChangeType(
                      m_oValue,
                      m_explicitType._type);
                  }
                  catch (Exception e)
                  {
                    if (fTrace) DB2Trace.PDData3(
							        446825722u, 100u, 
                      5u, 0, m_oValue.GetType().ToString(), 
                      5u, 0, m_explicitType._type.ToString(), 
                      5u, 0, e.ToString());  

                      throw ADP.InvalidCast();
                  }
                }
              }
              else
              {
                try
                {
                  m_oValue = Convert.ChangeType(
                    m_oValue,
                    m_explicitType._type);
                }
                catch (Exception e)
                {
                  if (fTrace) DB2Trace.PDData3(
							      446825722u, 101u, 
                    5u, 0, m_oValue.GetType().ToString(), 
                    5u, 0, m_explicitType._type.ToString(), 
                    5u, 0, e.ToString());  

                    throw ADP.InvalidCast();
                }
              }
				      // After conversion the type is inferred again, so the length and C type
				      // describe the new value rather than the original one.
				      m_inferredType = TypeMap.FromValue (m_oValue, ref m_iValueByteLength);
				      paramInfo.cType = (byte) m_inferredType._cType;
              }
				    }
		        // Runs whether or not a conversion took place, with iIndicator set to 0.
		        MarshalToNative(ref paramInfo);
          }
          break; 
				}

				default:
          throw ADP.InvalidParameterDirection((int) m_direction, (string) m_szParameterName);
			}

			if (fTrace) DB2Trace.PDExit(446825722u, 0, uiTraceID);
		}

		// Reads the value of an output or input/output parameter after execution
		// and handles NULL values.
		internal void GetOutputValue (ref DB2ParamInfo paramInfo)
		{
			// Only output and return value (code 4) and input/output (code 2) are handled.
			// Input-only parameters keep their value.
			if ((paramInfo.iDirection == 4) ||
        (paramInfo.iDirection == 2))
			{
				if (paramInfo.iIndicator == -1)
				{
          // Null data - set BCL type to null value of the parameter type.
					m_iValueByteLength = -1;
          Type t = null;
          // A previous value decides the type of the null. A DB2 wrapper value becomes that
          // wrapper's Null, and any other type becomes DBNull. For example, an output parameter
          // preset to a DB2Int32 gets DB2Int32.Null when NULL comes back.
          if (m_oValue != null)
          {
            t = m_oValue.GetType();
            if (t == typeof(DB2Int16))
              m_oValue = DB2Int16.Null;
            else if (t == typeof(DB2Int32))
              m_oValue = DB2Int32.Null;
            else if (t == typeof(DB2Int64))
              m_oValue = DB2Int64.Null;
            else if (t == typeof(DB2Real))
              m_oValue = DB2Real.Null;
            else if (t == typeof(DB2Real370))
              m_oValue = DB2Real370.Null;
            else if (t == typeof(DB2Double))
              m_oValue = DB2Double.Null;
            else if (t == typeof(DB2Decimal))
              m_oValue = DB2Decimal.Null;
            else if (t == typeof(DB2Date))
              m_oValue = DB2Date.Null;
            else if (t == typeof(DB2Time))
              m_oValue = DB2Time.Null;
            else if (t == typeof(DB2TimeStamp))
              m_oValue = DB2TimeStamp.Null;
            else if (t == typeof(DB2Binary))
              m_oValue = DB2Binary.Null;
            else if (t == typeof(DB2String))
              m_oValue = DB2String.Null;
            else if (t == typeof(DB2Xml))
              m_oValue = DB2Xml.Null;
            else if (t == typeof(DB2Blob))
              m_oValue = DB2Blob.Null;
            else if (t == typeof(DB2Clob))
              m_oValue = DB2Clob.Null;
            else if (t == typeof(DB2RowId))
              m_oValue = DB2RowId.Null;
            else if (t == typeof(DB2DecimalFloat))
              m_oValue = DB2DecimalFloat.Null;
            else
              m_oValue = DBNull.Value;
          }
          else if (m_fOutputParamType == ParamOutputType.DB2Type)
          {
            // With no previous value but DB2TypeOutput set to true, the bound descriptor type
            // chooses the wrapper. Unlisted descriptors fall back to DB2String.Null.
            DDTypes ddType = (DDTypes) paramInfo.ddType;

            switch(ddType)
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
            
              case DDTypes.SQLDD_NFBYTES:
              case DDTypes.SQLDD_NVBYTES:
                m_oValue = DB2Binary.Null;
              break;

              case DDTypes.SQLDD_NFCMIXED:
              case DDTypes.SQLDD_NVCMIXED:
              case DDTypes.SQLDD_NFCDBCS:
              case DDTypes.SQLDD_NVCDBCS:
              case DDTypes.SQLDD_NMIXEDDLINK:
                m_oValue = DB2String.Null;
              break;

              case DDTypes.SQLDD_NROWID:
                m_oValue = DB2RowId.Null;
              break;

              case DDTypes.SQLDD_NLOBCDBCS:
              case DDTypes.SQLDD_NLOBCMIXED:
                m_oValue = DB2Clob.Null;
                break;              
                
              case DDTypes.SQLDD_NLOBBYTES:
                m_oValue = DB2Blob.Null;
                break;
              
              case DDTypes.SQLDD_NXMLSTR_INTENC:
              case DDTypes.SQLDD_NXMLSTR_EXTENC:
                m_oValue = DB2Xml.Null;
              break;

              default:
                m_oValue = DB2String.Null;
              break;
            }
          }
          else
          {
            // In the default and CLR output modes, NULL is reported as DBNull.Value.
            m_oValue = (Object) System.DBNull.Value;
          }
				}
				else
				{
					// A non-null result is read from the native buffer. Only the character and
					// binary cases there update m_iValueByteLength.
					MarshalToManaged (ref paramInfo);
				}
			}
		}

	  // Before we alter the schema of a parameter, signal a schema change event.
	  internal void OnSchemaChanging()
	  {
		// The Value, type, direction, size, precision and scale setters call this before storing a
		// change. Without a parent it does nothing.
		if (m_parent != null)
		m_parent.OnSchemaChanging();
	  }

    #region Miscellaneous Methods

		public override string ToString()
		{
			// Returns the name, which is never null because the ParameterName setter stores empty
			// strings instead.
			return this.ParameterName;
		}

    #endregion

    # region Private Methods

    // Converts the native output buffer of the parameter into a .NET value.
	  unsafe private void MarshalToManaged(ref DB2ParamInfo paramInfo)
		{
			bool fTrace = DB2Trace.IsTraceOn();
			ulong uiTraceID = 0;

			if (fTrace) DB2Trace.PDEntry (446825723u); 

      Type oType = null;
      int i;

      // The current value's type, or null when there is no value, steers each case below toward a
      // DB2 wrapper or a plain .NET type.
      if (m_oValue != null)
        oType = m_oValue.GetType();

			if (fTrace) DB2Trace.PDData1 (
        446825723u, 
        10u, 
        11u, 
        0, paramInfo.cType);
			// The common rule: a DB2 wrapper is built when the current value already has that
			// wrapper type, or when the parameter is bound with output code 4 and DB2TypeOutput is
			// true. Input/output parameters only follow the current value's type. Otherwise a
			// plain .NET value is stored. C types not listed throw an invalid cast.
			switch ((CTypes)paramInfo.cType)
	  	{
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
            // A double buffer becomes DB2Real370 when the descriptor is the 370 float type,
            // otherwise DB2Double.
            if (paramInfo.ddType == (int) DDTypes.SQLDD_FLT4_370)
					    m_oValue = new DB2Real370 (*(double*) paramInfo.pData);
            else
			        m_oValue = new DB2Double (*(double*) paramInfo.pData);
          }
				  else
					  m_oValue = *(double*) paramInfo.pData;
				  break;
					
			  case CTypes.CLI_C_DECIMAL_OLEDB:
				if (oType == typeof(DB2Decimal) ||
                ((paramInfo.iDirection == 4) && 
                 (m_fOutputParamType == ParamOutputType.DB2Type)))
				  m_oValue = new DB2Decimal (*(decimal*) paramInfo.pData);
				  else
					  m_oValue = *(decimal*) paramInfo.pData;
				  break;
				
			  case CTypes.CLI_C_DECIMAL_IBM:
				  // This C type arrives as an ANSI decimal string. The .NET path parses it with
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
				  // The date buffer holds year, month and day as consecutive shorts at byte
				  // offsets 0, 2 and 4.
				  short* short_ptr = (short*) paramInfo.pData;
				  if (oType == typeof(DB2Date) || 
                ((paramInfo.iDirection == 4) && 
                 (m_fOutputParamType == ParamOutputType.DB2Type)))
					  m_oValue = new DB2Date (new System.DateTime 
													  ((Int32)*short_ptr,
													   (Int32)*(short*)((long) short_ptr+sizeof(short)),
													   (Int32)*(short*)((long) short_ptr+2*sizeof(short))));
				  else
					  m_oValue = new DateTime((Int32)*short_ptr,
													   (Int32)*(short*)((long) short_ptr+sizeof(short)),
													   (Int32)*(short*)((long) short_ptr+2*sizeof(short)));
				  break;
				
			  case CTypes.CLI_C_TYPE_TIME:
				  short* tmsh_ptr = (short*) paramInfo.pData;
				  if (oType == typeof(DB2Time) || 
                ((paramInfo.iDirection == 4) && 
                 (m_fOutputParamType == ParamOutputType.DB2Type)))
					  m_oValue = new DB2Time (new TimeSpan 
														((Int32)*tmsh_ptr,
														  (Int32)*(short*)((long) tmsh_ptr+sizeof(short)),
														  (Int32)*(short*)((long) tmsh_ptr+2*sizeof(short))));
				  else
					  m_oValue = new TimeSpan((Int32)*tmsh_ptr,
															(Int32)*(short*)((long) tmsh_ptr+sizeof(short)),
															(Int32)*(short*)((long) tmsh_ptr+2*sizeof(short)));
				  break;
				
			  case CTypes.CLI_C_TYPE_TIMESTAMP:
				  short*	tsts_ptr	= (short*) paramInfo.pData;
				  // The timestamp buffer holds year, month, day, hour, minute and second as six
				  // shorts, then a uint fraction at byte offset 12. The fraction is divided by
				  // 1000 for DB2TimeStamp and by 100 for DateTime ticks. If it counts nanoseconds,
				  // 123456000 gives 123456 or 1234560 ticks, which is 0.123456 seconds.
				  uint* tsfrac_ptr	= (uint*) (((long) tsts_ptr)+12);
				  if (oType == typeof(DB2TimeStamp) || 
                ((paramInfo.iDirection == 4) && 
                 (m_fOutputParamType == ParamOutputType.DB2Type)))
					  m_oValue = new DB2TimeStamp(
						  (Int32)*tsts_ptr,					// Year
						  (Int32)*(short*)((long) tsts_ptr+sizeof(short)),	// Month
						  (Int32)*(short*)((long) tsts_ptr+2*sizeof(short)),// Day
						  (Int32)*(short*)((long) tsts_ptr+3*sizeof(short)),// Hour
						  (Int32)*(short*)((long) tsts_ptr+4*sizeof(short)),// Minute
						  (Int32)*(short*)((long) tsts_ptr+5*sizeof(short)),// Second
						  ((Int32)*tsfrac_ptr) / 1000);
				  else
					  m_oValue = new DateTime((Int32)*tsts_ptr,					// Year
						  (Int32)*(short*)((long) tsts_ptr+sizeof(short)),	// Month
						  (Int32)*(short*)((long) tsts_ptr+2*sizeof(short)),// Day
						  (Int32)*(short*)((long) tsts_ptr+3*sizeof(short)),// Hour
						  (Int32)*(short*)((long) tsts_ptr+4*sizeof(short)),// Minute
						  (Int32)*(short*)((long) tsts_ptr+5*sizeof(short))).AddTicks // Second
						  (((Int32)*tsfrac_ptr) / 100);
				  break;
				
			  case CTypes.CLI_C_WCHAR:
				  if (fTrace) DB2Trace.PDData3(
					  446825723u, 30u, 
					  5u, 0, (oType != null ? oType.ToString() : "null"), 
					  11u, 0, paramInfo.iDataLength, 
					  11u, 0, paramInfo.iBufferSize);

					// The byte count is capped at the buffer size, so only what fits in the buffer
					// is read. Halving gives the character count; 20 bytes become 10 UTF-16 chars.
					m_iValueByteLength = Math.Min(paramInfo.iDataLength, paramInfo.iBufferSize);

					if (oType == typeof(DB2String))
            m_oValue = new DB2String(Marshal.PtrToStringUni(paramInfo.pData, m_iValueByteLength/2));
          else if (oType == typeof(DB2Clob))
            m_oValue = new DB2Clob(Marshal.PtrToStringUni(paramInfo.pData, m_iValueByteLength/2), Parent.Connection.CacheData);
          else if (oType == typeof(DB2Xml) ||
                    (paramInfo.ddType == (int)DDTypes.SQLDD_NXMLSTR_EXTENC) ||
                    (paramInfo.ddType == (int)DDTypes.SQLDD_XMLSTR_EXTENC))
          {
              // XML output arrives as UTF-16 bytes. It is copied, converted to UTF-8 and wrapped
              // in DB2Xml with the connection's CacheData setting. This also happens for
              // external-encoding XML descriptors when no DB2Xml value was set.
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

					// Binary results are capped the same way. The wrapper is chosen first by the
					// current value's type, then by the XML descriptors, then by DB2TypeOutput and
					// the descriptor. Otherwise a fresh byte array copy is stored.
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
            byte[] binaryData = new byte[m_iValueByteLength];
            byte *pBuffer = (byte *) paramInfo.pData;
            for (i = m_iValueByteLength - 1; i >= 0; --i)
              binaryData[i] = pBuffer[i];
	          m_oValue = binaryData;
				  }
				  break;
				
			  // In DB2 mode, unsigned results become signed DB2 wrappers by reinterpreting the
			  // bits, so a ushort above 32767 becomes a negative DB2Int16. In .NET mode the
			  // unsigned value is stored.
			  case CTypes.CLI_C_USHORT:
				  if (((paramInfo.iDirection == 4) && 
               (m_fOutputParamType == ParamOutputType.DB2Type)))
            m_oValue = new DB2Int16((Int16) (*(ushort*) paramInfo.pData));
          else
					  m_oValue = *(ushort*) paramInfo.pData;
				  break;
				
			  case CTypes.CLI_C_ULONG:
				  if (((paramInfo.iDirection == 4) && 
               (m_fOutputParamType == ParamOutputType.DB2Type)))
            m_oValue = new DB2Int32((int) (*(uint*) paramInfo.pData));
          else
					  m_oValue = *(uint*) paramInfo.pData;
				  break;
				
			  case CTypes.CLI_C_UBIGINT:
				  if (((paramInfo.iDirection == 4) && 
               (m_fOutputParamType == ParamOutputType.DB2Type)))
					  m_oValue = new DB2Int64(*(Int64*) paramInfo.pData);
          else
					  m_oValue = (ulong) (*(Int64*) paramInfo.pData);

				  break;
				
			  case CTypes.CLI_C_CHAR:
          // Character buffers are accepted only as XML, that is when the current value is DB2Xml
          // or DB2 output mode applies. They are copied as bytes into a DB2Xml without the
          // connection's cache setting. Any other case throws an invalid cast.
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

          // The DECFLOAT bytes are copied in reverse order before DecimalNumber parses them. An
          // 8-byte value uses DecimalContext.DecFloat16, and any other length uses DecFloat34. The
          // result is a DB2DecimalFloat whatever DB2TypeOutput says.
          int iLen = paramInfo.iDataLength;
          byte[] decData = new byte[iLen];
          byte *pBufferD = (byte *) paramInfo.pData;
          fixed (byte* pDecDataEndian = &decData[0])
          {
            for (i = iLen - 1; i >= 0; --i)
              pDecDataEndian[i] = pBufferD[iLen - 1 - i];

            DecimalNumber dnum = new DecimalNumber(pDecDataEndian, 0, (ushort)iLen);

            DecimalContext dcCtxt;

            if(iLen==8)
              dcCtxt = DecimalContext.DecFloat16;
            else
              dcCtxt = DecimalContext.DecFloat34;
            
            m_oValue = new DB2DecimalFloat(dnum, dcCtxt);
          }
          
          break;

        default:
				  throw ADP.InvalidCast();
		  }

			if (fTrace) DB2Trace.PDExit(446825723u, 0, uiTraceID);
		}

    /// <summary>
    /// The parent, the output mode and the streaming flags are not copied, so the clone starts with
    /// the default output mode. The explicit and inferred type maps are shared by reference.
    /// </summary>
    private void CopyToInternal(DB2Parameter destination)
    {
      destination.m_szParameterName		= m_szParameterName;
      destination.m_direction			= m_direction;
      destination.m_iSize				= m_iSize;
      destination.m_iPrecision			= m_iPrecision;
      destination.m_iScale				= m_iScale;
      destination.m_szSourceColumn		= m_szSourceColumn;
      destination.m_sourceVersion		= m_sourceVersion;
      destination.m_bNullable			= m_bNullable;
      destination.m_bUserSpecifiedValue	= m_bUserSpecifiedValue;
      destination.m_explicitType		= this.m_explicitType;
      destination.m_inferredType		= this.m_inferredType;
      destination.m_iValueByteLength	= this.m_iValueByteLength;
      // Values implementing ICloneable, such as arrays, are replaced by their Clone result, so a
      // byte array value is not shared between the two parameters. Other values keep the same
      // reference.
      destination.m_oValue				= this.m_oValue;

      // clone data if ICloneable, else shallow copy value
      if (m_oValue is ICloneable)
        destination.m_oValue = ((ICloneable)m_oValue).Clone();
    }

    #endregion
       
    // Forces streaming of the value regardless of its size.
    public bool InternalProperty1
    {
      get
      {
        return _bForceStream;
      }

      set
      {
        _bForceStream = value;
      }
    }

    // Sends the parameter value to the statement in pieces with SQLPutData.
    internal unsafe void StreamData()
    {
			// Needs a parent collection whose command has a statement handle and an input
			// streaming buffer. The value is written with one or more SQLPutData calls, and any
			// non-success return code goes to the connection's HandleError.
			bool fTrace = DB2Trace.IsTraceOn();
			ulong uiTraceID = 0;

			if (fTrace) DB2Trace.PDEntry (446825736u); 

      DB232.RETCODE rcCode = DB232.RETCODE.SUCCESS;
      DB2Connection conn = m_parent.Connection;
      DB2Command cmd = m_parent.Command;
      IntPtr hDB2Stmt = cmd.StatementHandle;
      Type oType = null;
      Byte[] arBuffer = cmd.InputStreamingBuffer;

      if (m_oValue != null)
        oType = m_oValue.GetType();
        
      if (fTrace) DB2Trace.PDData1 (446825736u, 10u, 
              5u, 0, oType.ToString());

      // A Stream is read into the command's buffer, and each chunk is sent until Read returns 0.
      // With a 4096-byte buffer, a 10000-byte stream goes out as 4096, 4096 and 1808 bytes.
      if ((oType == typeof(Stream)) || (m_oValue is Stream))
      {
        if (fTrace) uiTraceID |= 1;
        Int32 iLength=0, iWritten=0;
        Stream ioStream = (Stream) m_oValue;
        iLength = ioStream.Read(arBuffer, 0, arBuffer.Length);
        iWritten += iLength;
        while (iLength > 0)
        {
          fixed (byte* pBuffer = &arBuffer[0])
          {
            rcCode = (DB232.RETCODE)
              UnsafeNativeMethods.DB232.SQLPutData
              (hDB2Stmt,
              (IntPtr) pBuffer,
              iLength);

            if (rcCode != DB232.RETCODE.SUCCESS)
              conn.HandleError(hDB2Stmt, DB232.SQL_HANDLE.STMT, rcCode);                      
          }
          try
          {
            iLength = ioStream.Read(arBuffer, 0, arBuffer.Length);
            iWritten += iLength;
          }
          catch ( Exception io)
          {
            if (fTrace) uiTraceID |= 0x20;
            
            if (fTrace) DB2Trace.PDData4 (446825736u, 20u, 
              11u, 0, iLength, 11u, 0, arBuffer.Length, 
              11u, 0, iWritten,
              5u, 0, io.ToString());
            
            // An ArgumentException from Read ends the loop as the end of the stream. Other
            // exceptions are rethrown through ADP.TraceException. A failure on the first Read,
            // before the loop, is not caught here.
            if (io is ArgumentException) // legal exception: END_OF_STREAM
            {
              if (fTrace) uiTraceID |= 0x40;
              break;
            }
            else // need in diagnostic of other possible exceptions
            {
              if (fTrace) uiTraceID |= 0x80;
              throw ADP.TraceException(io);
            }
          }
        } // end read from Stream

        if (fTrace) DB2Trace.PDData1 (446825736u, 
              30u, 11u, 0, iWritten);
      }
      else if (oType == typeof(DB2Xml)) // stream entire buffer
      {
        if (fTrace) uiTraceID |= 2;
        DB2Xml oDB2Xml = (DB2Xml) m_oValue;
        // A DB2Xml value is sent whole, in one call, using its GetBytes result.
        byte[] arByteXml = oDB2Xml.GetBytes();
        fixed (byte* pXml = &arByteXml[0])
        {
          rcCode = (DB232.RETCODE)
            UnsafeNativeMethods.DB232.SQLPutData
            (hDB2Stmt,
            (IntPtr) pXml,
            arByteXml.Length);

          if (rcCode != DB232.RETCODE.SUCCESS)
            conn.HandleError(hDB2Stmt, DB232.SQL_HANDLE.STMT, rcCode);                      
        }
      }
      else if ((oType == typeof(XmlReader)) || (m_oValue is XmlReader) 
               || (oType == typeof(System.Xml.XmlDocument)) || (m_oValue is System.Xml.XmlDocument) 
               || (oType == typeof(System.Xml.Schema.XmlSchema)) || (m_oValue is System.Xml.Schema.XmlSchema)) 
      {
        if (fTrace) uiTraceID |= 4;
        byte[] xmlByteArr = null;
        // XmlReader, XmlDocument and XmlSchema values are first serialized into a MemoryStream. A
        // reader is loaded into a new XmlDocument, which reads it through to the end.
        System.IO.MemoryStream ms = new MemoryStream();
        if ((oType == typeof(XmlReader)) || (m_oValue is XmlReader))
        {
          System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
          xmlDoc.Load((XmlReader)m_oValue);
          xmlDoc.Save(ms);
        }
        else if ((oType == typeof(System.Xml.XmlDocument)) || (m_oValue is System.Xml.XmlDocument))
        {
            System.Xml.XmlDocument xmlDoc = (System.Xml.XmlDocument)m_oValue;
            xmlDoc.Save(ms);
        }
        else if ((oType == typeof(System.Xml.Schema.XmlSchema)) || (m_oValue is System.Xml.Schema.XmlSchema))
        {
            System.Xml.Schema.XmlSchema xmlDoc = m_oValue as System.Xml.Schema.XmlSchema;
            xmlDoc.Write(ms);
        }

        // GetBuffer returns the whole internal array, so the capacity is first trimmed to the
        // written length. Otherwise unused trailing bytes would be sent along with the XML.
        if ((ms.Length > 0) && (((Int32)ms.Capacity) > ms.Length)) // free buffer extra space
          ms.Capacity = (Int32) ms.Length;

        xmlByteArr = ms.GetBuffer();

        fixed (byte* pXml = &xmlByteArr[0])
        {
          rcCode = (DB232.RETCODE)
            UnsafeNativeMethods.DB232.SQLPutData
            (hDB2Stmt,
            (IntPtr) pXml,
            xmlByteArr.Length);

          if (rcCode != DB232.RETCODE.SUCCESS)
            conn.HandleError(hDB2Stmt, DB232.SQL_HANDLE.STMT, rcCode);                      
        }
      }
      else if ((oType == typeof(byte[])) || (m_oValue is byte[]))
      {
        // A byte array goes out in a single SQLPutData call of its full length.
        byte[] arBytes = (byte[]) m_oValue;
        fixed (byte* pBuffer = &arBytes[0])
        {
          rcCode = (DB232.RETCODE)
            UnsafeNativeMethods.DB232.SQLPutData
            (hDB2Stmt,
            (IntPtr) pBuffer,
            arBytes.Length);

          if (rcCode != DB232.RETCODE.SUCCESS)
            conn.HandleError(hDB2Stmt, DB232.SQL_HANDLE.STMT, rcCode);                      
        }
      }
      else
      {
        // Any other value type, such as a string, is not streamed and throws an invalid cast.
        if (fTrace) uiTraceID |= 8;
		    throw ADP.InvalidCast();
      }
      if (fTrace) DB2Trace.PDExit(446825736u, 0, uiTraceID);
    }
  }
}
