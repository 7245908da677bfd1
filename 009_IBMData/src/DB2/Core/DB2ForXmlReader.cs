using System;
using System.Text;
using System.ComponentModel.Design;
using System.Data;
using System.Xml;
using System.Xml.Schema;

namespace IBM.Data.DB2
{
  /// <summary>
  /// An XmlReader to read data returned from the execution of a SELECT
  /// statement that includes the sql FOR XML clause.
  /// </summary>
  public sealed partial class DB2ForXmlReader : DB2XmlReader
  {
    /// <summary>
    /// Row source for both the data rows and the schema table; the reader does not open it, but
    /// Close closes it.
    /// </summary>
    private DB2DataReader _dataReader = null;
    private DataTable _schemaTb = null;
    private int _currentSchemaPos = 0;
    private int _schemaRows = 0;
    private bool _bDoSchema = false;
    private bool _bInSchema = false;
    private bool _bSchemaAttribute = false;

    internal DB2ForXmlReader( DB2DataReader dr ) : base()
    {
      pdFncEntry(307u);
      _dataReader = dr;
      // -1 means no schema element has been produced yet; DoSchema and Read move it to 0 and then
      // upward.
      _currentSchemaPos = -1;

      _bInSchema = false;
      _bSchemaAttribute = false;
      _bDoSchema = false;
      pdFncExit(307u);
    }

    /// <summary>
    /// enable this reader to print schema from the statement 
    /// in use with the xmlns keyword.
    /// </summary>
    internal bool DoSchema
    {
      // Setting this to true also puts the reader in schema mode, so the next Read produces schema
      // nodes before any data row. It must be set before the first Read to take effect.
      set
      {
        pdFncEntry1(343u, PD_TYPE_BOOL, 0, value);
        _bDoSchema = value;
        _bInSchema = _bDoSchema;
        pdFncExit(343u);
      }
    }

    /// <summary>
    /// Gets the name of the current node, or null if the 
    /// reader is positioned on an insiginificant node, for 
    /// example whitespace while WhitespaceHandling = WhitespaceHandling.Significant,
    /// comment nodes, or the EndElement node.
    /// </summary>
    public override
    String Name
    {
      // Returns null until the first successful Read. In schema mode the name depends on
      // _currentSchemaPos: 0 is the root, 1 the element type, and 2 or more a column entry.
      get
      {
        pdApiEntry(342u);

        String sRet = null;

        if (_readState == ReadState.Interactive)
        {
          sRet = "";
          // An index of -1 means the reader is on the element, not one of its attributes.
          if (_currentAttributeIndex != -1)
          {
            if (!_bInSchema)
            {
              sRet = _dataReader.GetName(_currentAttributeIndex);
            }
            else // in schema
            {
              pdApiData1(342u, 5u, PD_TYPE_STRING, 0, _currentSchemaPos);

              // Position 1 is the element type node, whose single attribute is "name"; column
              // entries at 2 and above name attribute 1 (the column name) "name" and attribute 2
              // (its type) "type".
              if (_currentSchemaPos == 1 || _currentAttributeIndex == 1)
              {
                sRet = "name";
              }
              else if (_currentAttributeIndex == 2)
              {
                sRet = "type";
              }
              else // >=2
              {
                sRet = "AttributeType";
              }          
            }
          }
          else if (!_bInSchema)
          {
            // Outside schema mode each data row becomes an element named after the table taken
            // from the command text.
            sRet = _dataReader.GetTableNameFromCommandText();
          }
          else
          {
            pdApiData1(342u, 6u, PD_TYPE_SINT, 0, _currentSchemaPos);
            if (_currentSchemaPos == 0)
            {
              sRet = "Root"; // root
            }
            else if (_currentSchemaPos == 1)
            {
              sRet = "ElementType"; 
            }
            else // >=2
            {
              sRet = "AttributeType";
            }
          }
        }

        pdApiExit1(342u, 0, PD_TYPE_STRING, 0, sRet);

        return sRet;
      }
    }

    public override bool IsEmptyElement
    {
      get { return _readState == ReadState.Interactive && !_bInSchema; }
    }

    /// <summary>
    /// Gets the number of attributes on the current node.
    /// </summary>
    public override
      int AttributeCount
    {
      // The column count of the current row, also on a schema node other than the root (which has
      // no attributes), and regardless of how many fields are null.
      get
      {
        pdApiEntry(337u);
        int iRet = (_bInSchema && _currentSchemaPos == 0) ? 0 : _dataReader.FieldCount;
        pdApiExit1(337u, 0, PD_TYPE_SINT, 0, iRet);
        return iRet;
      }
    }

    /// <summary>
    /// Gets the value of the attribute with the specified index.
    /// </summary>
    /// <param name="i">
    /// Index of the attribute.  This index is zero-based.
    /// </param>
    /// <returns>
    /// The value of the specified attribute.
    /// </returns>
    public override
      String this[int i]
    {
      get
      {
        pdApiEntry1(327u, PD_TYPE_SINT, 0, i);
        pdApiExit(327u);
        // Reads the column directly, so a null field returns the DBNull string form rather than
        // null.
        return _dataReader.GetValue(i).ToString();
      }
    }

    /// <summary>
    /// Gets the value of the attribute with the specified name.
    /// </summary>
    /// <param name="name">
    /// The qualified name of the attribute.
    /// </param>
    /// <returns>
    /// The value of the specified attribute.
    /// </returns>
    public override
      String this [ String name ]
    {
      get
      {
        pdApiEntry1(328u, PD_TYPE_STRING, 0, name);
        pdApiExit(328u);
        return _dataReader[name].ToString();
      }
    }

    /// <summary>
    /// Gets the text value of the current node. Returns null
    /// if the current node is of any other type.
    /// </summary>
    public override
    String Value
    {
      get
      {
        pdApiEntry(333u);

        // Returns an empty string rather than null when not on an attribute, which differs from
        // the summary above.
        String sRet = "";

        if ((_readState == ReadState.Interactive) &&
          (NodeType != XmlNodeType.Element))
        {
          if (!_bInSchema)
          {
            // _schemaTb is only filled when the schema pass runs, so the lookup is reached only
            // when _bDoSchema is true. The || short-circuit keeps it unused otherwise.
            if (!_bDoSchema ||
              _schemaTb.Rows[_currentAttributeIndex]["DataType"].ToString() !=
              "System.DateTime")
            {
              sRet = _dataReader.GetValue(_currentAttributeIndex).ToString();
            }
            else
            {
              // special handling for linux timestamp
              sRet = ((DateTime)_dataReader.GetValue(_currentAttributeIndex)).ToString("yyyy-MM-ddTHH:mm:ss.ffffffzzz");
            }
          }
          else // in schema
          {
            pdApiData1(333u, 5u, PD_TYPE_SINT, 0, _currentSchemaPos);
            pdApiData1(333u, 15u, PD_TYPE_SINT, 0, _currentAttributeIndex);
            // In schema mode, position 1 carries the table name. Each column entry at position n
            // describes schema row n-2; for example, position 2 describes column 0.
            if (_currentSchemaPos == 1)
            {
              sRet = _dataReader.GetTableNameFromCommandText();
            }
            else if (_currentAttributeIndex == 1)
            {
              // abbreviated name
              sRet = (String)_schemaTb.Rows[_currentSchemaPos - 2]["ColumnName"];
            }
            else if (_currentAttributeIndex == 2)
            {
              // attribute type
              sRet = _schemaTb.Rows[_currentSchemaPos - 2]["DataType"].ToString();
            }
            else
            {
              sRet = "attr value";
            }
          }
        }

        pdApiExit1(333u, 0, PD_TYPE_STRING, 0, sRet);

        return sRet;
      }
    }

    /// <summary>
    /// Reads the next node from the stream.
    /// </summary>
    /// <returns>
    /// True if the next node was read successfully; false if
    /// there are no more nodes to read.
    /// </returns>
    public override 
      bool	Read()
    {
      bool bRet;

      pdApiEntry(325u);

      _onAttributeValue = false;
      if (_bInSchema)
      {
        // The schema pass ends after position _schemaRows+1. With 3 columns, positions 0 to 4 are
        // produced, and the fifth Read switches to data rows.
        if ((_currentSchemaPos > 0) && (_currentSchemaPos == _schemaRows+1))
        { 
          _bInSchema = false;
          _currentAttributeIndex = -1;
        }
      }

      if (!_bInSchema)
      {
        bRet = _dataReader.Read();
        if (bRet)
        {
          _readState = ReadState.Interactive;
          _currentAttributeIndex = -1;

          // Marks a pending schema attribute on each row, so the first MoveToFirstAttribute or
          // MoveToNextAttribute call consumes it before any real column is visited.
          if (_bDoSchema)
          {
            _bSchemaAttribute = true;
          }
        }
        else
        {
          _readState = ReadState.EndOfFile;
        }
      }
      else // _bInSchema is true
      {
        if (_currentSchemaPos == -1)
        {
          // The schema table is fetched only once, on the first Read in schema mode (the root).
          // Later schema steps depend on _schemaRows being set here.
          _schemaTb = _dataReader.GetSchemaTable();
          _schemaRows = _schemaTb.Rows.Count;
          pdApiData1(325u, 20u, PD_TYPE_SINT, 0, _schemaRows);
        }

        ++_currentSchemaPos;
        // Each schema node is read on its element; MoveToNextAttribute then starts at index 0.
        _currentAttributeIndex = -1;
        pdApiData1(325u, 5u, PD_TYPE_SINT, 0, _currentSchemaPos);
        bRet = true;
        // Schema steps always report success, so a Read in schema mode never signals end of file.
        _readState = System.Xml.ReadState.Interactive;
      }
      
      pdApiData1(325u, 10u, PD_TYPE_STRING, 0, _readState);
      pdApiExit1(325u, 0, PD_TYPE_BOOL, 0, bRet);
	  
      return bRet;
    }

    /// <summary>
    /// Closes the XmlTextReader and sets the underlying stream 
    /// to the "closed" state.
    /// </summary>
    public override
      void Close()
    {
      pdApiEntry(324u);
      _dataReader.Close();
      _readState = ReadState.Closed;
      pdApiExit(324u);
    }

    /// <summary>
    /// Moves to the first attribute of the current node.
    /// </summary>
    /// <returns>
    /// True if positioning was successful, false if
    /// there was no attribute to position to.
    /// </returns>
    public override
      bool MoveToFirstAttribute()
    {
      pdApiEntry(323u);

      bool bRet = false;

      _onAttributeValue = false;
      if (!_bInSchema)
      {
        // The first attribute of a row, when a schema is present, is the pending schema attribute.
        // Index -1 leaves the next MoveToNextAttribute to start at column 0.
        if (_bSchemaAttribute)
        {
          _bSchemaAttribute = false;
          _currentAttributeIndex = -1;
          bRet = true;
        }
        else
        {
          // The first non-null column, as MoveToNextAttribute finds it; a row of nulls has none,
          // and the reader stays on its element.
          _currentAttributeIndex = -1;
          if (!(bRet = MoveToNextAttribute()))
            _currentAttributeIndex = -1;
        }
      }
      else // in schema
      {
        // The root node at position 0 has no attributes.
        if (_currentSchemaPos >= 1)
        {
          _currentAttributeIndex = 0;
          bRet = true;
        }
      }

      pdApiExit1(323u, 0, PD_TYPE_BOOL, 0, bRet);

      return bRet;
    }

    /// <summary>
    /// Moves to the next attribute of the current node. Skips
    /// null valued fields.
    /// </summary>
    /// <returns>
    /// True if positioning was successful, false if
    /// there are no more attributes.
    /// </returns>
    public override
      bool	MoveToNextAttribute()
    {
      pdApiEntry(322u);
	  
      pdApiData1(322u, 5u, PD_TYPE_SINT, 0, _currentAttributeIndex);

      bool bRet = false;

      _onAttributeValue = false;
      if (_readState == ReadState.Interactive)
      {
        if (!_bInSchema)
        {
          // see if we just did a schema row
          if (_bSchemaAttribute)
          {
            _bSchemaAttribute = false;
            bRet = true;
          }
          else // look for actual attribute
          {
            // Stops one short of FieldCount because the index is incremented before use. Trailing
            // null fields leave bRet false with the index on the last column.
            while(_currentAttributeIndex < _dataReader.FieldCount - 1)
            {
              ++_currentAttributeIndex;
              // skip null valued fields
              if (!_dataReader.IsDBNull(_currentAttributeIndex))
              {
                bRet = true;
                break;
              }
            }
          }
        }
        else // in schema
        {
          if (_currentSchemaPos == 0)
          {
            // The root has no attributes.
          }
          else if (_currentSchemaPos == 1)
          {
            // Position 1 has exactly one attribute. A second call returns false.
            if (_currentAttributeIndex < 0)
            {
              ++_currentAttributeIndex;
              bRet = true;
            }
          }
          else if (_currentSchemaPos <= _schemaRows + 1)
          {
            if (_currentAttributeIndex < 2)
            {
              ++_currentAttributeIndex;
              bRet = true;
            }
          }
          else // iterate through every column 
          {
            if (_currentAttributeIndex < _schemaRows - 1)
            {
              ++_currentAttributeIndex;
              bRet = true;
            }
          }
        }
      }

      pdApiData1(322u, 10u, PD_TYPE_SINT, 0, _currentAttributeIndex);
      pdApiExit1(322u, 0, PD_TYPE_BOOL, 0, bRet);

      return bRet;
    }
	  
    /// <summary>
    /// Gets the value of the attribute with the specified index.
    /// </summary>
    /// <param name="i">
    /// Index of the attribute.
    /// </param>
    /// <returns>
    /// The value of the specified attribute.
    /// </returns>
    public override
      String GetAttribute( int i )
    {
      pdApiEntry1(313u, PD_TYPE_SINT, 0, i);

      if (_readState != ReadState.Interactive)
      {
        pdApiExit(313u);
        return null;
      }

      pdApiExit(313u);
      // Indexes the row directly, without a schema-mode check or null skipping.
      return _dataReader[i].ToString();
    }

    /// <summary>
    /// Gets the value of the attribute with the specified qualified name.
    /// </summary>
    /// <param name="name">
    /// The qualified name of the attribute.
    /// </param>
    /// <returns>
    /// The value of the specified attribute.
    /// </returns>
    public override
      String GetAttribute( String name )
    {
      pdApiEntry1(314u, PD_TYPE_STRING, 0, name);

      if (_readState != ReadState.Interactive)
      {
        pdApiExit(314u);
        return null;
      }

      pdApiExit(314u);
      return _dataReader[name].ToString();
    }

    /// <summary>
    /// Moves to the attribute with the specified name.
    /// </summary>
    /// <param name="name">
    /// Name of the attribute.
    /// </param>
    /// <returns>
    /// True if attribute exists and was moved to successfully,
    /// false if there is no such attribute.
    /// </returns>
    public override 
      bool MoveToAttribute( String name )
    {
      bool bRet = false;

      pdApiEntry1(320u, PD_TYPE_STRING, 0, name);
      if (_readState == ReadState.Interactive)
      {
        // Uses the plain column name with exact, case-sensitive matching. Namespace prefixes are
        // not considered.
        for (int i=0; i<AttributeCount; i++)
        {
          if (_dataReader.GetName(i) == name)
          {
            _currentAttributeIndex = i;
            bRet = true;
            break;
          }
        }
      }

      pdApiData1(320u, 10u, PD_TYPE_SINT, 0, _currentAttributeIndex);
      pdApiExit1(320u, 0, PD_TYPE_BOOL, 0, bRet);

      return bRet;
    }

    /// <summary>
    /// Gets the concatenated values of this node and all
    /// of its children, including tags.
    /// </summary>
    /// <returns>
    /// the concatenated values of this node and all of its children
    /// with XML tags included.
    /// </returns>
    public override 
      string ReadOuterXml()
    {
      pdApiEntry(317u);
	  
      if (_readState != ReadState.Interactive)
      {
        pdApiExit(317u);
        return null;
      }

      StringBuilder sb = new StringBuilder("");
      sb.Append("<");
      // Only column 0's base table names the element. When that name is null, "row" is used
      // instead.
      if (_dataReader.GetBaseTableName(0) != null)
      {
        sb.Append( _dataReader.GetBaseTableName(0) );
      }
      else
      {
        sb.Append( "row" );
      }
      sb.Append(" ");
      for (int i = 0; i < _dataReader.FieldCount; i ++)
      {
        // Null fields are skipped, as MoveToNextAttribute skips them.
        if (_dataReader.IsDBNull(i)) continue;
        sb.Append(_dataReader.GetName(i));
        sb.Append("=");
        sb.Append(QuoteChar);
        sb.Append(System.Security.SecurityElement.Escape(_dataReader[i].ToString()));
        sb.Append(QuoteChar);
        sb.Append(" ");
      }
      sb.Append("/>");
      // Moves past the element, as XmlReader.ReadOuterXml does.
      Read();

      pdApiExit(317u);

      return sb.ToString();
    }
  }
}
