using System;
using System.Data;
using System.Data.Common;
using IBM.Data.DB2.iSeries;

namespace IBM.Data.DB2.iSeries
{
  /// <summary>
  /// This class represents a iDB2Parameter 
  /// </summary> 
  public sealed class iDB2Parameter : DbParameter, ICloneable, IDbDataParameter
  {
    
    //
    // members for IDataParameter    
    // 
    bool m_IsNullable;

    /// <summary>
    /// Holds whatever the caller assigned. Conversion to a provider type happens only when
    /// iDB2Value is read.
    /// </summary>
    object m_value;
    DbType m_dbType = DbType.String;
    iDB2DbType m_iDB2DbType = iDB2DbType.iDB2VarGraphic;
    ParameterDirection m_direction = ParameterDirection.Input;
    string m_ParameterName = string.Empty;
    string m_SourceColumn = string.Empty;
    DataRowVersion m_sourceVersion = DataRowVersion.Current;
    byte m_precision;
    byte m_scale;

    // We need to know if the caller has properly set the dbtype, ins/upd have to know
    // when to infer it
    bool m_needToInferDbType;
    bool m_needToInferiDB2DbType;

    bool m_SourceColumnNullMapping;

    // Need to know if the scale was set - so we can return the proper value from rpb
    bool m_scaleWasSet;

    // Need a set indicator for the value objects to flow through
    bool m_parameterIsASetValue;

    /// <summary>
    /// Internal code reads this field directly to detect -1, which the Size property hides as 0.
    /// </summary>
    internal int m_size = -1; // -1 is the default so we know if it has not been set
    bool m_UseUnassignedIndicatorValue;

    //
    //Constructors 
    //   
    /// <summary>
    /// Constructs a iDB2Parameter with default (blank) settings.
    /// </summary>
    public iDB2Parameter()
    {
      // Set the fields directly; setting the public type members would clear the infer flags.
      m_needToInferDbType = true;
      m_needToInferiDB2DbType = true;
    }
    /// <summary>
    /// Constructs a iDB2Parameter with a default ParameterDirection.Input direction and the parameter name and value.
    /// </summary>
    /// <param name="parameterName">Name of the parameter being constructed</param>
    /// <param name="value">Value of the parameter</param>
    public iDB2Parameter(string parameterName, object value)
    {
      m_ParameterName = parameterName;
      m_needToInferDbType = true;
      m_needToInferiDB2DbType = true;

      // Setting Value after the flags only stores it; the type is still inferred later, when read.
      Value = value;
    }

    /// <summary>
    /// Constructs a iDB2Paramter with a ParameterDirection.Input direction, the parameter name and the parameter type.
    /// </summary>
    /// <param name="parameterName">Name of the parameter being constructed</param>
    /// <param name="type">Type of the parameter, expressed as a iDB2DbType ItemType</param>
    public iDB2Parameter(string parameterName, iDB2DbType type)
    {
      m_ParameterName = parameterName;
      m_iDB2DbType = type;
      m_dbType = iDB2DbTypeUtility.MapiDB2DbTypeToDbType(type);
    }

    /// <summary>
    /// Constructs a iDB2Parameter with a ParameterDirection.Input direction, the parameter name ,type  and length
    /// </summary>
    /// <param name="parameterName">Name of the parameter being constructed</param>
    /// <param name="type">Type of the parameter, expressed as a iDB2DbType ItemType</param>
    /// <param name="size">Maximum width of the parameter data</param>
    public iDB2Parameter(string parameterName, iDB2DbType type, int size)
    {
      m_ParameterName = parameterName;
      m_iDB2DbType = type;
      m_dbType = iDB2DbTypeUtility.MapiDB2DbTypeToDbType(type);
      m_size = size;
    }

    /// <summary>
    /// Constructs a iDB2Parameter with a ParameterDirection.Input direction, the parameter name, type, length, and source column
    /// </summary>
    /// <param name="parameterName">Name of the parameter being constructed</param>
    /// <param name="type">Type of the parameter, expressed as a iDB2DbType ItemType</param>
    /// <param name="size">Maximum width of the parameter data</param>
    /// <param name="sourceColumn">Name of the parameter's associated source column</param>
    public iDB2Parameter(string parameterName, iDB2DbType type, int size, string sourceColumn)
    {
      m_ParameterName = parameterName;
      m_iDB2DbType = type;
      m_dbType = iDB2DbTypeUtility.MapiDB2DbTypeToDbType(type);
      m_size = size;
      m_SourceColumn = sourceColumn;
    }

    /// <summary>
    /// Constructs a iDB2Parameter with parameters specifying all necessary fields and values.
    /// </summary>
    /// <param name="parameterName">The name of the parameter to be constructed</param>
    /// <param name="type">The type of the parameter to be constructed</param>
    /// <param name="size">
    /// MaxLength of the column. Max length to restrict data being sent/received from server.
    /// This value is also important for Output and Return parameters coming from the server.
    /// </param>
    /// <param name="direction">The ParameterDirection of the parameter being constructed</param>
    /// <param name="isNullable">a boolean specifiying if the parameter being constructed can be set to Null</param>
    /// <param name="precision">The amount numbers that can be represented by the parameter</param>
    /// <param name="scale">The number of decimal places that the parameter can store</param>
    /// <param name="sourceColumn">The column name in a datatable that correlates to the paramter name</param>
    /// <param name="srcVersion">Parameter whether to use current or orignal version</param>
    /// <param name="value">The value of the parameter being constructed</param>
    public iDB2Parameter(
       string parameterName,
       iDB2DbType type,
       int size,
       ParameterDirection direction,
       bool isNullable,
       byte precision,
       byte scale,
       string sourceColumn,
       DataRowVersion srcVersion,
       object value)
    {
      m_ParameterName = parameterName;
      m_iDB2DbType = type;
      m_dbType = iDB2DbTypeUtility.MapiDB2DbTypeToDbType(type);
      m_size = size;
      // Scale is marked as set even when the caller passes 0, so ScaleWasInitialized is true for
      // every parameter built here.
      Direction = direction;
      IsNullable = isNullable;
      m_precision = precision;
      m_scale = scale;
      m_scaleWasSet = true;
      m_SourceColumn = sourceColumn;
      SourceVersion = srcVersion;
      Value = value;
    }

    // ICloneable
    object ICloneable.Clone()
    {
      iDB2Parameter clonedParameter = (iDB2Parameter)MemberwiseClone();
      return clonedParameter;
    }

    ///<summary>
    ///<para>
    ///Gets or sets the data type of the parameter 
    ///</para>
    /// </summary>
    public override DbType DbType
    {
      get
      {
        // While no type has been set, the getter works the type out from the current Value on
        // every read and never stores it. Changing Value therefore changes what this returns until
        // a type is set explicitly.
        if (m_needToInferDbType)
        {
          DbType inferredDbType = DbType.AnsiString;
          iDB2DbType inferrediDB2DbType = iDB2DbType.iDB2VarGraphic;
          inferType(ref inferredDbType , ref inferrediDB2DbType );
          return inferredDbType;
        }
        else
          return m_dbType;
      }
      // Setting either type also derives the other through the mapping utility and clears both
      // infer flags. That is why constructors write the fields directly when they want inference
      // to stay on.
      set
      {
        m_dbType = value;
        m_iDB2DbType = iDB2DbTypeUtility.MapDbTypeToiDB2DbType(m_dbType);
        m_needToInferDbType = false;
        m_needToInferiDB2DbType = false;
      }

    }

    ///<summary>
    ///<para>
    ///Gets or sets the iDB2DbType of the parameter 
    ///</para>
    /// </summary>
    [DbProviderSpecificTypeProperty(true)]
    public iDB2DbType iDB2DbType
    {
      get
      {
        // Same on-demand inference as DbType, returning the provider half of the pair.
        if (m_needToInferiDB2DbType)
        {
          DbType inferredDbType = DbType.AnsiString;
          iDB2DbType inferrediDB2DbType = iDB2DbType.iDB2VarGraphic;
          inferType(ref inferredDbType, ref inferrediDB2DbType);
          return inferrediDB2DbType;
        }
        else
          return m_iDB2DbType;
      }

      set
      {
        m_iDB2DbType = value;
        m_dbType = iDB2DbTypeUtility.MapiDB2DbTypeToDbType(m_iDB2DbType);
        m_needToInferDbType = false;
        m_needToInferiDB2DbType = false;
      }

    }

    // Used internally
    internal void setDbTypeAndiDB2Type(DbType newDbType, iDB2DbType newiDB2DbType)
    {
      m_dbType = newDbType;
      m_iDB2DbType = newiDB2DbType;
      m_needToInferDbType = false;
      m_needToInferiDB2DbType = false;
    }



    ///<summary>
    ///<para>
    ///Gets or sets the type of direction that the parameter is going to transactionwith.
    ///</para>
    /// </summary>
    /// <value>One of the ParameterDirection type values defining direction with a server data source</value>
    public override ParameterDirection Direction
    {
      get 
      {
        return m_direction;
      }
      set
      {
        m_direction = value;
      }
    }

    ///<summary>
    ///<para> a boolean value specifiying if the parameter is nullable</para>
    /// </summary>
    /// <value>True if the parameter can be left null, otherwise it is False.</value>
    public override bool IsNullable 
    {
      get
      {
        return m_IsNullable;
      }
      set
      {
        m_IsNullable = value;
      }
    }
    
    ///<summary>
    ///<para>
    ///Gets or sets the name of the parameter
    ///</para>
    /// </summary>

    /// <value>The name of the parameter</value>
    public override string ParameterName 
    {
      get
      {
        return m_ParameterName;
      }
      set
      {
        m_ParameterName = value;
      }
    }

    ///<summary>
    ///<para>
    ///Gets or sets the source column that the datatable column is correlated to.
    ///</para>
    /// </summary>
    /// <value>The Source column name</value>
    public override string SourceColumn 
    {
      get
      {
        return m_SourceColumn;
      }
      set
      {
        m_SourceColumn = value;
      }
    }

    ///<summary>
    ///<para>
    ///Gets or sets the version of the source data to be used when loading data into a DataSet
    ///</para>
    /// </summary>
    /// <value>The DataRowVersion the source data should be taken from</value>
    public override DataRowVersion SourceVersion
    {
      get
      {
        return m_sourceVersion;
      }
      set
      {
        m_sourceVersion = value;
      }
    }

    ///<summary>
    ///<para>
    ///Gets or sets the preceisison of a decimal/numeric value.
    ///</para>
    /// </summary>

    /// <value>The maximum amount of numbers needed to represent the value</value>
    public byte Precision 
    {
      get
      {
        return m_precision;
      }
      set
      {
        m_precision = value;
      }
    }

    ///<summary>
    ///<para>
    ///Gets or sets the scale of a decimal/numeric value.
    ///</para>
    /// </summary>
    /// <value>The maximum number of decimal places needed to represent the value</value>
    public byte Scale
    {
      get
      {
        return m_scale;
      }
      // Any assignment, even of 0, marks the scale as set. Only ScaleWasInitialized reveals
      // whether the value came from a caller.
      set
      {
        m_scale = value;
        m_scaleWasSet = true;
      }
    }
    /// <summary>Returns true if a value had ever been set to scale</summary>
    internal bool ScaleWasInitialized
    {
      get { return m_scaleWasSet; }
    }

    /// <summary>
    /// Returns whether the passed in parameter is a set value.
    /// </summary>
    internal bool ParameterIsASetValue
    {
      get
      {
        return m_parameterIsASetValue;
      }
      set
      {
        m_parameterIsASetValue = value;
      }
    }

    internal bool UseUnassignedIndicatorValue
    {
      get 
      {
        return m_UseUnassignedIndicatorValue;
      }
      set
      {
        m_UseUnassignedIndicatorValue = value;
      }
    }

    /// <summary>
    /// Returns the size of the parameter. This is also the arbitrary length such as that
    /// needed for a 512 GRAPHIC datatype or VARCHAR of 1000.
    /// </summary>
    public override int Size
    {
      get
      {
        // m_size uses -1 as the not-set marker and Size reports it as 0. Internal code can read
        // m_size directly to tell "never set" apart from an explicit 0.
        if (-1 == m_size)
        {   // Caller never set it - send back 0
          return 0;
        }
        else
        {   // Caller did set it - send back what was set
          return m_size;
        }
      }
      set
      {
        m_size = value;
      }
    }

    /// <summary>
    /// Gets or sets the value of the parameter
    /// </summary>
    public override object Value
    {
      get
      {
        return m_value;
      }
      set
      {
        m_value = value;
      }
    }

    /// <summary>
    /// Gets or sets the value of the parameter
    /// </summary>
    public object iDB2Value
    {
      get 
      {
        // A null or DBNull value becomes the typed Null of the explicitly set iDB2DbType. If the
        // type is still to be inferred, or is not listed in the switch, it falls back to
        // iDB2VarGraphic.Null.
        if (m_value == null || m_value == System.DBNull.Value)
        {
          if (m_needToInferiDB2DbType == false)
          {
            switch (m_iDB2DbType)
            {
              case iDB2DbType.iDB2BigInt: return iDB2BigInt.Null;
              case iDB2DbType.iDB2Binary: return iDB2Binary.Null;
              case iDB2DbType.iDB2Blob: return iDB2Blob.Null;
              case iDB2DbType.iDB2Char: return iDB2Char.Null;
              case iDB2DbType.iDB2CharBitData: return iDB2CharBitData.Null;
              case iDB2DbType.iDB2Clob: return iDB2Clob.Null;
              case iDB2DbType.iDB2DataLink: return iDB2DataLink.Null;
              case iDB2DbType.iDB2Date: return iDB2Date.Null;
              case iDB2DbType.iDB2DbClob: return iDB2DbClob.Null;
              case iDB2DbType.iDB2DecFloat16: return iDB2DecFloat16.Null;
              case iDB2DbType.iDB2DecFloat34: return iDB2DecFloat34.Null;
              case iDB2DbType.iDB2Decimal: return iDB2Decimal.Null;
              case iDB2DbType.iDB2Double: return iDB2Double.Null;
              case iDB2DbType.iDB2Graphic: return iDB2Graphic.Null;
              case iDB2DbType.iDB2Integer: return iDB2Integer.Null;
              case iDB2DbType.iDB2Numeric: return iDB2Numeric.Null;
              case iDB2DbType.iDB2Real: return iDB2Real.Null;
              case iDB2DbType.iDB2Rowid: return iDB2Rowid.Null;
              case iDB2DbType.iDB2SmallInt: return iDB2SmallInt.Null;
              case iDB2DbType.iDB2Time: return iDB2Time.Null;
              case iDB2DbType.iDB2TimeStamp: return iDB2TimeStamp.Null;
              case iDB2DbType.iDB2VarBinary: return iDB2VarBinary.Null;
              case iDB2DbType.iDB2VarChar: return iDB2VarChar.Null;
              case iDB2DbType.iDB2VarCharBitData: return iDB2VarCharBitData.Null;
              case iDB2DbType.iDB2VarGraphic: return iDB2VarGraphic.Null;
              case iDB2DbType.iDB2Xml: return iDB2Xml.Null;
            }
          }
          // default for null
          return iDB2VarGraphic.Null;
        }
        // We have a value of some type...

        // if its already one of the iDB2 .NET datatypes - just return it
        Type valType = m_value.GetType();
        // Values that are already provider types pass through unchanged. The match is on the
        // type's name text, so any type whose full name starts with "iDB2" or this namespace plus
        // "iDB2" counts, compared case-insensitively.
        if (valType.ToString().StartsWith("iDB2", StringComparison.InvariantCultureIgnoreCase) ||
          valType.ToString().StartsWith("IBM.Data.DB2.iSeries.iDB2", StringComparison.InvariantCultureIgnoreCase))
          return m_value;

        // object
        if (valType == typeof(object))
          return iDB2VarGraphic.Null;

        // bool
        if (valType == typeof(System.Boolean))
        {
          // Booleans are sent as their text, "True" or "False", inside a VarGraphic, matching
          // inferType's choice of iDB2VarGraphic for Boolean.
          if ((bool)m_value)
          {
            bool truevalue = true;
            return new iDB2VarGraphic(truevalue.ToString());
          }
          else
            return new iDB2VarGraphic(false.ToString());

        }

        // byte byte[]
        if (valType == typeof(System.Byte) || valType == typeof(System.SByte))
          return new iDB2Binary(new byte[] { unchecked((byte)Convert.ToInt32(m_value)) });

        // The sbyte[] case relies on the runtime allowing an sbyte[] to be cast to byte[]. The
        // array is passed as is, with no per-element conversion.
        if (valType == typeof(System.Byte[]) || valType == typeof(System.SByte[]))
          return new iDB2VarBinary((byte[])m_value);

        // char char[] string	
        if (valType == typeof(System.Char))
          return new iDB2Graphic((string)m_value.ToString());

        if (valType == typeof(System.Char[]) || valType == typeof(System.String))
          return new iDB2VarGraphic(valType == typeof(System.String) ? (string)m_value : new string((char[])m_value));

        // date
        if (valType == typeof(System.DateTime))
          return new iDB2TimeStamp((System.DateTime)m_value);

        // decimal / numeric
        if (valType == typeof(System.Decimal))
          return new iDB2Decimal((decimal)m_value);

        // double
        if (valType == typeof(System.Double))
          return new iDB2Double((double)m_value);

        // float / single
        if (valType == typeof(System.Single))
          return new iDB2Real((Single)m_value);

        // int16
        if (valType == typeof(System.Int16) || valType == typeof(System.UInt16))
          return new iDB2SmallInt(Convert.ToInt16(m_value));

        // int32
        if (valType == typeof(System.Int32) || valType == typeof(System.UInt32))
          return new iDB2Integer(Convert.ToInt32(m_value));

        // int64
        if (valType == typeof(System.Int64) || valType == typeof(System.UInt64))
          return new iDB2BigInt(Convert.ToInt64(m_value));


        if (iDB2Trace.Logging)
          iDB2Trace.Log ( this, "Unknown parameter type: " + valType.ToString() ); 

        // Any other .NET type is rejected here, after an optional trace entry, rather than sent
        // through with a guessed type.
        throw new NotSupportedException(MPResourceManager.DataTypeInvalid);

      }
      set {m_value = value;}
    }

    ///<summary>
    ///<para>
    ///Gets or sets whether the source column is nullable
    ///</para>
    /// </summary>
    /// <value>
    /// True if the source column is nullable, otherwise False
    /// </value>
    public override bool SourceColumnNullMapping
    {
      get
      {
        return m_SourceColumnNullMapping;
      }
      set
      {
        m_SourceColumnNullMapping = value;
      }
    }     
    ///<summary>
    ///<para>
    ///Resets the type associated with this iDB2Parameter.
    ///</para>
    /// </summary>
    public override void ResetDbType()
    {
      m_dbType = DbType.String;
      m_iDB2DbType = iDB2DbType.iDB2VarGraphic;
      m_needToInferDbType = true;
      m_needToInferiDB2DbType = true;
    }

    public void ResetiDB2DbType()
    {
      m_dbType = DbType.String;
      m_iDB2DbType = iDB2DbType.iDB2VarGraphic;
      m_needToInferDbType = true;
      m_needToInferiDB2DbType = true;
    }

    ///<summary>
    ///<para>
    /// Infers the iDB2 parameter DbType from the object value if possible.
    ///</para>
    /// </summary>
    void inferType( ref DbType inferredDbType, ref iDB2DbType inferrediDB2DbType)
    {
      Type value_type;

      // A null Value yields DbType.Object, but DBNull yields DbType.String further down; both get
      // iDB2VarGraphic.
      if (Value == null)
      {
        inferredDbType = DbType.Object;
        inferrediDB2DbType = iDB2DbType.iDB2VarGraphic;
        return;
      }

      value_type = Value.GetType();
      
      if (value_type == typeof(System.Object))
      {
        inferredDbType = DbType.Object;
        inferrediDB2DbType = iDB2DbType.iDB2VarGraphic;
        return;
      }
      // .NET types
      if (value_type == typeof(System.Char))
      {
        inferredDbType = DbType.StringFixedLength;
        inferrediDB2DbType = iDB2DbType.iDB2Graphic;
        return;
      }
      // Boolean keeps DbType.Boolean, but the provider type is VarGraphic because iDB2Value sends
      // booleans as text.
      if (value_type == typeof(System.Boolean))
      {
        inferredDbType = DbType.Boolean;
        inferrediDB2DbType = iDB2DbType.iDB2VarGraphic;
        return;
      }
      if (value_type == typeof(System.Char[]))
      {
        inferredDbType = DbType.String;
        inferrediDB2DbType = iDB2DbType.iDB2VarGraphic;
        return;
      }
      if (value_type == typeof(System.String))
      {
        inferredDbType = DbType.String;
        inferrediDB2DbType = iDB2DbType.iDB2VarGraphic;
        return;
      }
      if (value_type == typeof(System.Decimal))
      {
        inferredDbType = DbType.Decimal;
        inferrediDB2DbType = iDB2DbType.iDB2Decimal;
        return;
      }
      if (value_type == typeof(System.Double))
      {
        inferredDbType = DbType.Double;
        inferrediDB2DbType = iDB2DbType.iDB2Double;
        return;
      }
      if (value_type == typeof(System.Single))
      {
        inferredDbType = DbType.Single;
        inferrediDB2DbType = iDB2DbType.iDB2Real;
        return;
      }
      // Unsigned and signed variants share one mapping: sbyte with byte, UInt16 with Int16, and so
      // on. There is no range check here; overflow only shows up when iDB2Value converts the
      // value.
      if (value_type == typeof(System.Byte) || value_type == typeof(System.SByte))
      {
        inferredDbType = DbType.Byte;
        inferrediDB2DbType = iDB2DbType.iDB2Binary;
        return;
      }
      if (value_type == typeof(System.Byte[]) || value_type == typeof(System.SByte[]))
      {
        inferredDbType = DbType.Binary;
        inferrediDB2DbType = iDB2DbType.iDB2VarBinary;
        return;
      }
      if (value_type == typeof(System.Int16) || value_type == typeof(System.UInt16))
      {
        inferredDbType = DbType.Int16;
        inferrediDB2DbType = iDB2DbType.iDB2SmallInt;
        return;
      }
      if (value_type == typeof(System.Int32) || value_type == typeof(System.UInt32))
      {
        inferredDbType = DbType.Int32;
        inferrediDB2DbType = iDB2DbType.iDB2Integer;
        return;
      }
      if (value_type == typeof(System.Int64) || value_type == typeof(System.UInt64))
      {
        inferredDbType = DbType.Int64;
        inferrediDB2DbType = iDB2DbType.iDB2BigInt;
        return;
      }
      if (value_type == typeof(System.DateTime)) {
        inferredDbType = DbType.DateTime;
        inferrediDB2DbType = iDB2DbType.iDB2TimeStamp;
        return;
      }
      if (value_type == typeof(System.DBNull))
      {
        inferredDbType = DbType.String;
        inferrediDB2DbType = iDB2DbType.iDB2VarGraphic;
        return;
      }
      // iDB2 types
      if (value_type == typeof(iDB2BigInt))
      {
        inferredDbType = DbType.Int64;
        inferrediDB2DbType = iDB2DbType.iDB2BigInt;
        return;
      }
      if (value_type == typeof(iDB2Integer))
      {
        inferredDbType = DbType.Int32;
        inferrediDB2DbType = iDB2DbType.iDB2Integer;
        return;
      }
      if (value_type == typeof(iDB2SmallInt))
      {
        inferredDbType = DbType.Int16;
        inferrediDB2DbType = iDB2DbType.iDB2SmallInt;
        return;
      }
      if (value_type == typeof(iDB2Decimal))
      {
        inferredDbType = DbType.Decimal;
        inferrediDB2DbType = iDB2DbType.iDB2Decimal;
        return;
      }

      if (value_type == typeof(iDB2Numeric))
      {
        inferredDbType = DbType.Decimal;
        inferrediDB2DbType = iDB2DbType.iDB2Numeric;
        return;
      }

      if (value_type == typeof(iDB2DecFloat16))
      {
        inferredDbType = DbType.Decimal;
        inferrediDB2DbType = iDB2DbType.iDB2DecFloat16;
        return;
      }

      if (value_type == typeof(iDB2DecFloat34))
      {
        inferredDbType = DbType.Decimal;
        inferrediDB2DbType = iDB2DbType.iDB2DecFloat34;
        return;
      }

      if (value_type == typeof(iDB2Char))
      {
        inferredDbType = DbType.AnsiStringFixedLength;
        inferrediDB2DbType = iDB2DbType.iDB2Char;
        return;
      }

      if (value_type == typeof(iDB2VarChar))
      {
        inferredDbType = DbType.AnsiString;
        inferrediDB2DbType = iDB2DbType.iDB2VarChar;
        return;
      }
      if (value_type == typeof(iDB2CharBitData))
      {
        inferredDbType = DbType.Binary;
        inferrediDB2DbType = iDB2DbType.iDB2CharBitData;
        return;
      }
      if (value_type == typeof(iDB2VarCharBitData))
      {
        inferredDbType = DbType.Binary;
        inferrediDB2DbType = iDB2DbType.iDB2VarCharBitData;
        return;
      }
      if (value_type == typeof(iDB2Graphic))
      {
        inferredDbType = DbType.StringFixedLength;
        inferrediDB2DbType = iDB2DbType.iDB2Graphic;
        return;
      }
      if (value_type == typeof(iDB2VarGraphic))
      {
        inferredDbType = DbType.String;
        inferrediDB2DbType = iDB2DbType.iDB2VarGraphic;
        return;
      }

      if (value_type == typeof(iDB2Date))
      {
        inferredDbType = DbType.Date;
        inferrediDB2DbType = iDB2DbType.iDB2Date;
        return;
      }

      if (value_type == typeof(iDB2Time))
      {
        inferredDbType = DbType.Time;
        inferrediDB2DbType = iDB2DbType.iDB2Time;
        return;
      }
      if (value_type == typeof(iDB2TimeStamp))
      {
        inferredDbType = DbType.DateTime;
        inferrediDB2DbType = iDB2DbType.iDB2TimeStamp;
        return;
      }

      if (value_type == typeof(iDB2Rowid))
      {
        inferredDbType = DbType.Binary;
        inferrediDB2DbType = iDB2DbType.iDB2Rowid;
        return;
      }

      if (value_type == typeof(iDB2Real))
      {
        inferredDbType = DbType.Single;
        inferrediDB2DbType = iDB2DbType.iDB2Real;
        return;
      }
      if (value_type == typeof(iDB2Double))
      {
        inferredDbType = DbType.Double;
        inferrediDB2DbType = iDB2DbType.iDB2Double;
        return;
      }
      if (value_type == typeof(iDB2Binary))
      {
        inferredDbType = DbType.Binary;
        inferrediDB2DbType = iDB2DbType.iDB2Binary;
        return;
      }
      if (value_type == typeof(iDB2VarBinary))
      {
        inferredDbType = DbType.Binary;
        inferrediDB2DbType = iDB2DbType.iDB2VarBinary;
        return;
      }

      if (value_type == typeof(iDB2Blob))
      {
        inferredDbType = DbType.Binary;
        inferrediDB2DbType = iDB2DbType.iDB2Blob;
        return;
      }

      if (value_type == typeof(iDB2Clob))
      {
        inferredDbType = DbType.AnsiString;
        inferrediDB2DbType = iDB2DbType.iDB2Clob;
        return;
      }
      if (value_type == typeof(iDB2DbClob))
      {
        inferredDbType = DbType.String;
        inferrediDB2DbType = iDB2DbType.iDB2DbClob;
        return;
      }

      if (value_type == typeof(iDB2DataLink))
      {
        inferredDbType = DbType.AnsiStringFixedLength;
        inferrediDB2DbType = iDB2DbType.iDB2DataLink;
        return;
      }

      if (value_type == typeof(iDB2Xml))
      {
        inferredDbType = DbType.Xml;
        inferrediDB2DbType = iDB2DbType.iDB2Xml;
        return;
      }

      // can't go any further - we just have to bail, exception = invalid data type.
      if (iDB2Trace.Logging)
        iDB2Trace.Log ( this, "iDB2Parameter.inferType - Cannot infer a DbType from " + value_type.ToString() ); 
      throw new NotSupportedException(MPResourceManager.DataTypeInvalid);
    }
  }
}
