using System;
using System.Data;

namespace IBM.Data.U2.Ucinet
{
	/// <summary>
	/// A parameter of a SQL statement
	/// </summary>
	public class UciParameter : UniRoot
	{

		#region Params

		int m_ParameterNumber = 0;
		string m_ParameterName = null;
		object m_ParamValue = null;
		U2SqlType m_Sqltype;
		int m_Dtype = 0;
		ParamType m_Paramtype = ParamType.SQL_PARAM_INPUT;
		int m_Prec = 0;
		int m_Scale = 0;
		#endregion Params

		#region Constructor
		public UciParameter()
		{
		}

		/// <summary>
		/// pParamNumber is zero-based and is stored one-based. For example, 0 becomes 1.
		/// FindUciParameter matches against this stored one-based number.
		/// </summary>
		public UciParameter(int pParamNumber, string pParamName, ParameterDirection pDirection, DbType pDbType, object pValue, int pSize)
		{
			m_ParameterNumber = pParamNumber+1;
			m_ParameterName = pParamName;
			SetParamDirection ( pDirection );
			// The SQL type must be set before SetParamPrecision runs, because that method picks
			// its default precision from it.
			m_Sqltype =  FromDbTypeToSqlType ( pDbType );
			// Dtype starts as a copy of the SQL type's value. Later sets of Sqltype or Dtype do
			// not update the other.
			m_Dtype = (int) m_Sqltype;
			m_ParamValue = pValue;
			m_Prec = pSize;
			// Runs after m_Prec takes pSize, so a default replaces only a size of 0.
			SetParamPrecision();
		}

		/// <summary>
		/// Maps ADO.NET directions to the server's parameter types.
		/// </summary>
		void SetParamDirection(ParameterDirection pDirection)
		{
			if ( pDirection == ParameterDirection.Input ) {
				m_Paramtype = ParamType.SQL_PARAM_INPUT;
			} else if ( pDirection == ParameterDirection.Output ) {
				m_Paramtype = ParamType.SQL_PARAM_OUTPUT;
			} else if ( pDirection == ParameterDirection.InputOutput ) {
				m_Paramtype = ParamType.SQL_PARAM_INPUT_OUTPUT;
			} else if ( pDirection == ParameterDirection.ReturnValue ) {
				// ReturnValue has no type of its own here and is sent as a plain output parameter.
				m_Paramtype = ParamType.SQL_PARAM_OUTPUT;
			} else {
				// Reached only for a value outside the four ParameterDirection members.
				m_Paramtype = ParamType.SQL_UV_DEFAULT_PARAMETER;
			}
		}
		#endregion Constructor

		#region Destructor
		/// <summary>
		/// The finalizer is empty, so it releases nothing.
		/// </summary>
		~UciParameter()
		{
		}
		#endregion Destructor

		
		#region Properties
		/// <summary>
		/// Get/Set the value of the parameter.
		/// </summary>
		public object ParamValue 
		{
			get 
			{
				return m_ParamValue;
			}
			set 
			{
				m_ParamValue = value;
			}
		}

		/// <summary>
		/// Get the value of the parameter.
		/// </summary>
		public object GetUciParamValue()
		{
			return m_ParamValue;
		}

		/// <summary>
		/// Get/Set the name of the parameter.
		/// </summary>
		public string ParameterName 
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

		public string GetUciParamName()
		{
			return m_ParameterName;
		}

		public int ParameterNumber
		{
			get
			{
				return m_ParameterNumber;
			}
			set
			{
				m_ParameterNumber = value;
			}
		}

		public int GetUciParameterNumber()
		{
			return m_ParameterNumber;
		}

		/// <summary>
		/// Get/Set a corresponding value of the SQL_TYPE in DataAdapter.
		/// </summary>
		public U2SqlType Sqltype 
		{
			get 
			{
				return m_Sqltype;
			}
			set 
			{
				m_Sqltype = value;
			}
		}

		/// <summary>
		/// Get a corresponding value of the SQL_TYPE in DataAdapter.
		/// </summary>
		public int GetUciParameterSqltype()
		{
			return (int) m_Sqltype;
		}

		/// <summary>
		/// Get/Set a corresponding value of the SQL_DTTYPE in DataAdapter.
		/// </summary>
		public int Dtype 
		{
			get 
			{
				return m_Dtype;
			}
			set 
			{
				m_Dtype = value;
			}
		}

		/// <summary>
		/// Get a corresponding value of the SQL_DTTYPE in DataAdapter.
		/// </summary>
		public int GetUciParameterDttype()
		{
			return m_Dtype;
		}

		public ParamType Paramtype 
		{
			get 
			{
				return m_Paramtype;
			}
			set 
			{
				m_Paramtype = value;
			}
		}

		/// <summary>
		/// Get a corresponding value of the SQL_PARAMTYPE in DataAdapter.
		/// </summary>
		public int GetUciParameterDirection()
		{
			return (int)m_Paramtype;
		}

		/// <summary>
		/// Get/Set a corresponding value of the SQL_PARAMTYPE in DataAdapter.
		/// </summary>
		public int ParamtypeInt 
		{
			get 
			{
				return (int)m_Paramtype;
			}
			set 
			{
				// Any int is accepted by this cast, even one that matches no ParamType member.
				m_Paramtype = (ParamType) value;
			}
		}
		/// <summary>
		/// Get/Set a corresponding value of the SQL_PREC in DataAdapter.
		/// </summary>
		public int Prec 
		{
			get 
			{
				return m_Prec;
			}
			set 
			{
				m_Prec = value;
			}
		}

		/// <summary>
		/// Get a corresponding value of the SQL_PREC in DataAdapter.
		/// </summary>
		public int GetUciParameterPrec()
		{
			return m_Prec;
		}

		/// <summary>
		/// Get/Set a corresponding value of the SQL_SCALE in DataAdapter.
		/// </summary>
		public int Scale 
		{
			get 
			{
				return m_Scale;
			}
			set 
			{
				m_Scale = value;
			}
		}

		/// <summary>
		/// Get a corresponding value of the SQL_SCALE in DataAdapter.
		/// </summary>
		public int GetUciParameterScale()
		{
			return m_Scale;
		}


		#endregion Properties
		/// <summary>
		/// Set the precision based upon the type of SqlParameter. 
		/// </summary>
		void SetParamPrecision()
		{
			// A default applies only when the precision is exactly 0. A negative or positive size
			// is kept as given, and a type not listed here keeps 0. For example, an Int32
			// parameter with size 0 gets 10, and a String parameter gets 254.
			if ( m_Sqltype == U2SqlType.SQL_CHAR && m_Prec == 0 ) {
				m_Prec = 254;
			} else if ( m_Sqltype == U2SqlType.SQL_VARCHAR && m_Prec == 0 ) {
				m_Prec = 254;
			} else if ( (m_Sqltype == U2SqlType.SQL_DECIMAL || m_Sqltype == U2SqlType.SQL_NUMERIC ) && m_Prec == 0 ) {
				m_Prec = 15;
			} else if ( m_Sqltype == U2SqlType.SQL_SMALLINT && m_Prec == 0 ) {
				m_Prec = 5;
			} else if ( m_Sqltype == U2SqlType.SQL_INTEGER && m_Prec == 0 ) {
				m_Prec = 10;
			} else if ( m_Sqltype == U2SqlType.SQL_REAL && m_Prec == 0 ) {
				m_Prec = 7;
			} else if ( (m_Sqltype == U2SqlType.SQL_FLOAT || m_Sqltype == U2SqlType.SQL_DOUBLE) && m_Prec == 0 ) {
				m_Prec = 15;
			} else if ( m_Sqltype == U2SqlType.SQL_DATE && m_Prec == 0 ) {
				m_Prec = 10;
			} else if ( (m_Sqltype == U2SqlType.SQL_TIME || m_Sqltype == U2SqlType.SQL_TIMESTAMP ) && m_Prec == 0 ) {
				// TIME and TIMESTAMP both get 8.
				m_Prec = 8;
			}
		}
		/// <summary>
		/// Convert from DBType to SQLType
		/// </summary>
		U2SqlType FromDbTypeToSqlType(DbType pDbType){
			// Any DbType not listed here, such as Boolean or Int64, becomes SQL_CHAR.
			U2SqlType lSqlType = U2SqlType.SQL_CHAR;
			// The first matching branch wins. String therefore always gives SQL_CHAR and DateTime
			// always gives SQL_TIMESTAMP, whatever later branches test.
			if ( pDbType == DbType.String) {
				lSqlType = U2SqlType.SQL_CHAR;
			} else if ( pDbType == DbType.Double ) {
				lSqlType = U2SqlType.SQL_DOUBLE;
			} else if ( pDbType == DbType.Decimal ) {
				lSqlType = U2SqlType.SQL_DECIMAL;
			} else if ( pDbType == DbType.Int32 ) {
				lSqlType = U2SqlType.SQL_INTEGER;
			} else if ( pDbType == DbType.Int16 ) {
				lSqlType = U2SqlType.SQL_SMALLINT;
			} else if ( pDbType == DbType.Double ) {
				lSqlType = U2SqlType.SQL_DOUBLE;
			} else if ( pDbType == DbType.Single ) {
				lSqlType = U2SqlType.SQL_REAL;
			} else if ( pDbType == DbType.Double ) {
				lSqlType = U2SqlType.SQL_DOUBLE;
			} else if ( pDbType == DbType.DateTime ) {
				lSqlType = U2SqlType.SQL_TIMESTAMP;
			} else if ( pDbType == DbType.Date ) {
				lSqlType = U2SqlType.SQL_DATE;
			} else if ( pDbType == DbType.Time ) {
				lSqlType = U2SqlType.SQL_TIME;
			} else if ( pDbType == DbType.DateTime ) {
				lSqlType = U2SqlType.SQL_TIMESTAMP;
			} else if ( pDbType == DbType.String ) {
				lSqlType = U2SqlType.SQL_VARCHAR;
			} else if ( pDbType == DbType.Binary ) {
				lSqlType = U2SqlType.SQL_VARBINARY;
			}
			return lSqlType;
		}
	}

	public class UciParamCollection : System.Collections.Generic.List<UciParameter>
	{
		/// <summary>
		/// The search key is stored in a field so that FindPredicate can read it. It stays set
		/// between calls and is shared by any concurrent searches on the same collection.
		/// </summary>
		int m_ColNumber = -1;

		/// <summary>
		/// Expects the one-based number that the UciParameter constructor stored. Returns null when
		/// no parameter matches, or the first match when there are several.
		/// </summary>
		public UciParameter FindUciParameter(int pColNumner)
		{
			m_ColNumber = pColNumner;
			UciParameter lo_Param = Find(FindPredicate);
			return lo_Param;
		}
		public bool FindPredicate(UciParameter obj)
		{
			if ( obj.ParameterNumber == m_ColNumber){
				return true;
			} else {
				return false;
			}
		}
	}
}
