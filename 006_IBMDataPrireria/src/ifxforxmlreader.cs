/*
 * Presents the rows of an IfxDataReader through the XmlReader interface. Each row is one
 * self-closing element named after the table taken from the command text, and each non-null column
 * is an attribute holding its value. When DoSchema is set before reading, the reader first walks
 * an inline schema: a Root node, an ElementType node carrying the table name, and one
 * AttributeType node per schema-table row giving the column name and type. After that walk it
 * switches to the data rows. Position is kept in the inherited _readState, _currentAttributeIndex
 * and _onAttributeValue, plus _currentSchemaPos. Read advances through rows or schema nodes, and
 * the attribute methods move within the current one.
 */
using System;
using System.Data;
using System.Xml;
using System.Text;
using IBM.Data.Prireria;

namespace IBM.Data.Prireria
{

	public sealed class IfxForXmlReader: IfxXmlReader
	{
		/// <summary>
		/// The source of rows and column metadata. Close closes it as well.
		/// </summary>
		private IfxDataReader _dataReader;
		/// <summary>
		/// Fetched on the first schema Read. Value also consults it to format DateTime values in
		/// data mode, which it does only when DoSchema is on, the only case in which this table is
		/// set.
		/// </summary>
		private DataTable     _schemaTb;
		private bool		  _bDoSchema;
		/// <summary>
		/// True while schema nodes are being produced. It starts equal to _bDoSchema and turns
		/// false after the last AttributeType node.
		/// </summary>
		private bool          _bInSchema;
		/// <summary>
		/// The constructor sets this to -1 before the root. After that, 0 is the root, 1 is
		/// ElementType, and 2 through n+1 are the columns.
		/// </summary>
		private int			  _currentSchemaPos = 0;
		/// <summary>
		/// The number of schema-table rows, which is one per column.
		/// </summary>
		private int			  _schemaRows = 0;
		/// <summary>
		/// Set after each data row when schema output is on. The next attribute move consumes it
		/// and returns true without advancing the column index.
		/// </summary>
		private bool		  _bSchemaAttribute;

		internal IfxForXmlReader(IfxDataReader dr)
		{
			IfxTrace.FncEntry(305);
			_dataReader = dr;
			_currentSchemaPos = -1;
			_bInSchema = false;
			_bSchemaAttribute = false;
			_bDoSchema = false;
			IfxTrace.FncRetcode(305);
		}

		~IfxForXmlReader()
		{
			IfxTrace.FncEntry(306);
			IfxTrace.FncRetcode(306);
		}

		// internal properties

		internal bool DoSchema
		{
			// Must be set before the first Read, because it also sets _bInSchema, which Read
			// checks to decide whether to walk the schema.
			set 
			{
				IfxTrace.FncEntry(341);
				IfxTrace.FncData(341, 10, value);
				_bDoSchema = value;
				_bInSchema = _bDoSchema;
				IfxTrace.FncRetcode(341);
			}
		}

		// public properties

		public override string Name
		{
			get
			{
				IfxTrace.FncEntry(340);
				string Result = null;
				// Outside the Interactive state the name is null.
				if (_readState == ReadState.Interactive) {
					Result = "";
					if (_currentAttributeIndex != -1) {
						if (!_bInSchema) {
							Result = _dataReader.GetName(_currentAttributeIndex);
						}
						else {
							IfxTrace.FncData(340, 5, _currentSchemaPos);
							// In schema mode _currentSchemaPos selects the element: 0 is Root, 1
							// is ElementType, and 2 or more stands for column pos-2, whose
							// attributes 1 and 2 are its name and type.
							if (_currentSchemaPos == 1 || _currentAttributeIndex == 1) {
								Result = "name";
							}
							else if (_currentAttributeIndex == 2) {
								Result = "type";
							}
							else { // _schemaPos > 1
								// Attribute 0 of a column node, which MoveToFirstAttribute lands
								// on, is named AttributeType like its element.
								Result = "AttributeType";
							}
						}
					}
					else { // _currentAttributeIndex == -1
						if (!_bInSchema) {
							// In data mode every row element takes the table name parsed from the
							// command text.
							Result = _dataReader.GetTableNameFromCommandText();
						}
						else {
							IfxTrace.FncData(340, 6, _currentSchemaPos);
							if (_currentSchemaPos == 0) {
								Result = "Root";
							}
							else if (_currentSchemaPos == 1) {
								Result = "ElementType";
							}
							else { // _currentSchemaPos > 1
								Result = "AttributeType";
							}
						}
					}
				}

				IfxTrace.FncData(340, 10, Result);
				IfxTrace.FncRetcode(340);
				return Result; 
			}
		}
		
		public override bool IsEmptyElement
		{
			get
			{
				// Data rows are reported as self-closing and schema nodes as non-empty.
				return _readState == ReadState.Interactive && !_bInSchema;
			}
		}

		/// <summary>
		/// Counts all columns, including the null ones that MoveToNextAttribute skips, and returns
		/// the same count in schema mode.
		/// </summary>
		public override int AttributeCount
		{
			get
			{
				IfxTrace.FncEntry(335);
				IfxTrace.FncRetcode(335, _dataReader.FieldCount);
				return _dataReader.FieldCount; // the AttributeCount of the current tag, based on the dataReader
			}
		}
		
		public override string this[int i]
		{
			get
			{
				IfxTrace.FncEntry(325);
				IfxTrace.FncRetcode(325);
				// Indexes the columns directly, whatever node the reader is on. A DBNull value
				// gives an empty string.
				return _dataReader.GetValue(i).ToString();
			}
		}
		
		public override string this[string name]
		{
			get 
			{
				IfxTrace.FncEntry(326);
				IfxTrace.FncRetcode(326);
				return _dataReader[name].ToString();
			}
		}

		public override string Value
		{
			get 
			{   
				IfxTrace.FncEntry(331);
				String Result = "";
				if (_readState == ReadState.Interactive)
				{
					// Elements have no value, so only attribute and text nodes reach the lookups
					// below.
					if (NodeType != XmlNodeType.Element)
					{
						if (!_bInSchema)
						{
							// DateTime columns are formatted with six fractional digits and the
							// zone offset, but only when DoSchema is on.
							if (!_bDoSchema || _schemaTb.Rows[_currentAttributeIndex]["DataType"].ToString() != "System.DateTime")
								Result = _dataReader.GetValue(_currentAttributeIndex).ToString();
							else
								Result = ((DateTime)_dataReader.GetValue(_currentAttributeIndex)).ToString("yyyy-MM-ddTHH:mm:ss.ffffffzzz");
						}
						else 
						{
							IfxTrace.FncData(331, 5, _currentSchemaPos);
							IfxTrace.FncData(331, 15, _currentAttributeIndex);
							// The table name is the only attribute of ElementType.
							if (_currentSchemaPos == 1) {
								Result = _dataReader.GetTableNameFromCommandText();
							}
							else { // _currentSchemaPos > 1
								// return the name of the column
								if (_currentAttributeIndex == 1) {
									// Position 2 maps to schema row 0, so position 4 reads the
									// name of the third column.
									Result = (string)_schemaTb.Rows[_currentSchemaPos - 2]["ColumnName"];
								}
								// return the type of the column
								else if (_currentAttributeIndex == 2) {
									Result = _schemaTb.Rows[_currentSchemaPos - 2]["DataType"].ToString();
								}
								else {
									Result = "attr value";
								}
							}
						}
					}    
				}

				IfxTrace.FncData(331, 10, Result);
				IfxTrace.FncRetcode(331);
				return Result; 
			}
		}

		public override bool Read()
		{
			IfxTrace.FncEntry(323);

			_onAttributeValue = false;
			// currentSchemaPos will be only 0 or 1 when trying to move to the end of the last element
			if (_bInSchema && ((_currentSchemaPos > 0) && (_currentSchemaPos == _schemaRows + 1))) {
				// Example: with 3 columns the schema nodes are positions 0 to 4. The Read after
				// position 4 turns schema mode off, and the same call then reads the first row.
				_bInSchema = false;
				_currentAttributeIndex = -1;
			}

			bool Result;
			if (!_bInSchema) 
			{
				// In data mode each Read moves one row. When rows run out it sets EndOfFile, which
				// EOF then reports.
				Result = _dataReader.Read();
				if (Result) 
				{
					_readState = ReadState.Interactive;
					_currentAttributeIndex = -1;
					// Arms the one-time placeholder attribute step for this row.
					if (_bDoSchema)
						_bSchemaAttribute = true;
				} 
				else 
				{
					_readState = ReadState.EndOfFile;
				}
			}
			else // _bInSchema == true
			{
			    if (_currentSchemaPos == -1) {
					// The schema table is read once, on the first Read (the root), and its row
					// count bounds the schema walk.
					_schemaTb = _dataReader.GetSchemaTable();
					_schemaRows = _schemaTb.Rows.Count;
					IfxTrace.FncData(323, 20, _schemaRows);
				}
				// Starting from -1, the first schema Read lands on 0, the root.
				_currentSchemaPos++; 
				// Each schema node is read on its element; MoveToNextAttribute then starts at index 0.
				_currentAttributeIndex = -1;

				IfxTrace.FncData(323, 5, _currentSchemaPos);
				// Schema steps always succeed and never report EndOfFile.
				Result = true;
				_readState = ReadState.Interactive;
			}

			IfxTrace.FncData(323, 10, _readState.ToString());
			IfxTrace.FncRetcode(323, Result);
			return Result; 
		}

		public override void Close()
		{
			IfxTrace.FncEntry(322);
			_dataReader.Close();
			_readState = ReadState.Closed;
			IfxTrace.FncRetcode(322);
		}

		public override bool MoveToFirstAttribute()
		{
			IfxTrace.FncEntry(321);
			bool Result = false;

			_onAttributeValue = false;
			if (!_bInSchema) {
				// Consumes the placeholder step: returns true but stays on the element, at index
				// -1.
				if (_bSchemaAttribute) {
					_bSchemaAttribute = false;
					_currentAttributeIndex = -1;
					Result = true;
				}
				else {
					// The first non-null column, as MoveToNextAttribute finds it; a row of nulls
					// has none, and the reader stays on its element.
					_currentAttributeIndex = -1;
					if (!(Result = MoveToNextAttribute()))
						_currentAttributeIndex = -1;
				}
			}
			else { // _bInSchema == true
				// On ElementType and column nodes the first attribute is index 0. The root has
				// none, and neither does the reader before its first Read.
				if (_currentSchemaPos >= 1) {
					_currentAttributeIndex = 0;
					Result = true;
				}
			}

			IfxTrace.FncRetcode(321, Result);
			return Result; 
		}
		
		public override bool MoveToNextAttribute()
		{
			IfxTrace.FncEntry(320);
			IfxTrace.FncData(320, 5,  _currentAttributeIndex);

			bool Result = false;
			_onAttributeValue = false;
			if (_readState == ReadState.Interactive) {
				if (!_bInSchema) {
					if (_bSchemaAttribute) {
						_bSchemaAttribute = false;
						Result = true;
					}
					else { 
						// Scans forward past null columns. For example, with columns [1, null, 3]
						// and the index at 0, the next move lands on 2.
						while (_currentAttributeIndex < _dataReader.FieldCount - 1) {
							_currentAttributeIndex++;
							if (!_dataReader.IsDBNull(_currentAttributeIndex)) {
								Result = true;
								break;
							}
						}
					}
				}
				else { // _bInSchema == true
					if (_currentSchemaPos == 0) {
						// The root has no attributes.
					}
					else if (_currentSchemaPos == 1) {
						// ElementType has one attribute, at index 0.
						if (_currentAttributeIndex < 0) {
							_currentAttributeIndex++;
							Result = true;   
						}
					}
					else if (_currentSchemaPos <= _schemaRows + 1)
					{
						// Column nodes have attributes 0 to 2, reached from -1 in three moves.
						if (_currentAttributeIndex < 2) {
							_currentAttributeIndex++;
							Result = true;   
						}
					}
					else 
					{
						if (_currentAttributeIndex < _schemaRows - 1) {
							_currentAttributeIndex++;
							Result = true; 
						}
					}
				}
			}
			
			IfxTrace.FncData(320, 10, _currentAttributeIndex);
			IfxTrace.FncRetcode(320, Result);
			return Result; 
		}

		/// <summary>
		/// Reads straight from the data reader, even in schema mode. Returns null when the reader
		/// is not Interactive.
		/// </summary>
		public override string GetAttribute(int i)
		{
			IfxTrace.FncEntry(311);

			if (_readState != ReadState.Interactive) {
				IfxTrace.FncRetcode(311);
				return null;
			}
			else {
				IfxTrace.FncRetcode(311);
				return _dataReader[i].ToString();
			}
		}

		public override string GetAttribute(string name)
		{
			IfxTrace.FncEntry(312);

			if (_readState != ReadState.Interactive) {
				IfxTrace.FncRetcode(312);
				return null;
			}
			else {
				IfxTrace.FncRetcode(312);
				return _dataReader[name].ToString();
			}
		}
		
		public override bool MoveToAttribute(string name)
		{
			bool Result = false;
			IfxTrace.FncEntry(318);
			if (_readState == ReadState.Interactive) {
				int i = 0;
				// Compares each column name case-sensitively. On the first match it sets i past
				// the end to stop the loop.
				while (i < AttributeCount) {
					if (_dataReader.GetName(i) == name) {
						_currentAttributeIndex = i;
						_onAttributeValue = false;
						Result = true;
						i = AttributeCount;
					}
					i++;
				}
			}
			
			IfxTrace.FncData(318, 10, _currentAttributeIndex);
			IfxTrace.FncRetcode(318, Result);
			return Result;
		}

		/// <summary>
		/// Serialises the current row as one self-closing element with its non-null columns as
		/// attributes, for example &lt;t a="1" /&gt;. It is named by column 0's base table, or
		/// "row".
		/// </summary>
		public override string ReadOuterXml()
		{
			IfxTrace.FncEntry(315);
			if (_readState != ReadState.Interactive) {
				IfxTrace.FncRetcode(315);
				return null;
			}
			else {
				StringBuilder outerXml = new StringBuilder("");
				outerXml.Append("<");
				// Only the base table of column 0 names the element, falling back to "row".
				if (_dataReader.GetBaseTableName(0) != null)
					outerXml.Append(_dataReader.GetBaseTableName(0));
					else
				outerXml.Append("row");
                outerXml.Append(" ");
                for (int i = 0; i < _dataReader.FieldCount; i++) {
					if (_dataReader.IsDBNull(i)) continue;
					outerXml.Append(_dataReader.GetName(i));
                    outerXml.Append("=");
					outerXml.Append(this.QuoteChar);
					// SecurityElement.Escape turns &, <, >, " and ' into entities.
					outerXml.Append(System.Security.SecurityElement.Escape(_dataReader[i].ToString()));
					outerXml.Append(this.QuoteChar);
					outerXml.Append(" ");
				}
				outerXml.Append("/>");
				// Moves past the element, as XmlReader.ReadOuterXml does.
				Read();
				IfxTrace.FncRetcode(315);
				return outerXml.ToString();
			}
		}
	}
}
