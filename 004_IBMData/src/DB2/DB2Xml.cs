/*
 * Presents DB2 query results through the XmlReader API and serves XML schema components from
 * memory. DB2ForXmlReader wraps a DB2DataReader: each row is an element whose columns are read as
 * attributes, and with DoSchema set, Read first yields a Root node, an ElementType node and one
 * node per result column taken from the schema table. The abstract base supplies state-driven
 * defaults over _readState and _currentAttributeIndex, which the derived reader updates.
 * DB2XmlAdapter loads ExecuteXmlReader output into an XPathDocument. DB2Resolver matches requested
 * URIs against the locations of listed DB2XsrComponent objects and otherwise falls back to
 * ordinary URL resolution.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.XPath;


namespace IBM.Data.DB2
{
  /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader"]/*'/>
  public abstract class DB2XmlReader : XmlReader
  {
     /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.DB2XmlReader"]/*'/>
     internal DB2XmlReader()
    {
      DB2Trace.FncEntry( 200 );
      // Starting in Initial keeps the state-checked members below (Depth, HasValue, GetAttribute,
      // ReadString) from reporting data until a derived Read moves the state to Interactive.
      _readState = ReadState.Initial;
      // Field initializers run before this body, so this -1 replaces the initializer's 0; -1 means
      // the reader sits on the element rather than on an attribute.
      _currentAttributeIndex = -1;
      DB2Trace.FncRetcode( 200 );
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.~DB2XmlReader"]/*'/>
    ~DB2XmlReader()
    {
      DB2Trace.FncEntry( 231 );
      DB2Trace.FncRetcode( 231 );
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.AttributeCount"]/*'/>
    public override int    AttributeCount
    {
      get
      {
        DB2Trace.FncEntry( 284 );
        DB2Trace.FncRetcode( 284 );
        return 0;
      }
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.BaseURI"]/*'/>
    public override string BaseURI
    {
      get
      {
        DB2Trace.FncEntry( 278 );
        DB2Trace.FncRetcode( 278 );
        return "";
      }
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.Close"]/*'/>
    public override void Close()
    {
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.Depth"]/*'/>
    public override int    Depth
    {
      get
      {
        DB2Trace.FncEntry( 282 );
        int rc;
        // Only one level is exposed, so depth is 0 while positioned on a node and -1 in every
        // other state.
        if ( _readState == ReadState.Interactive )
          rc = 0;

       else
          rc = -1;
        DB2Trace.FncRetcode( 282, rc );
        return rc ;
      }
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.EOF"]/*'/>
    public override bool   EOF
    {
      get
      {
        DB2Trace.FncEntry( 283 );
        bool rc = _readState == ReadState.EndOfFile;
        DB2Trace.FncRetcode( 283, rc );
        return rc;
      }

    }

    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.GetAttribute"]/*'/>
    public override string GetAttribute( int i )
    {
      DB2Trace.FncEntry( 260 );
      // Gives null when not positioned on a node and an empty string otherwise; the derived reader
      // replaces this with a column lookup.
      if ( _readState != ReadState.Interactive )
      {
        DB2Trace.FncRetcode( 260 );
        return null;
      }
      else
      {
        DB2Trace.FncRetcode( 260 );
        return "";
      }
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.GetAttribute1"]/*'/>
    public override string GetAttribute( string name )
    {
      DB2Trace.FncEntry( 261 );
      if ( _readState != ReadState.Interactive )
      {
        DB2Trace.FncRetcode( 261 );
        return null;
      }
      else
      {
        DB2Trace.FncRetcode( 261 );
        return "";
      }
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.GetAttribute2"]/*'/>
    public override string GetAttribute( string name, string namespaceURI )
    {
      DB2Trace.FncEntry( 262 );
      DB2Trace.FncRetcode( 262 );
      // Namespace-qualified lookups are not supported; the namespaced indexer, the namespaced
      // MoveToAttribute overload, LookupNamespace, NameTable and ResolveEntity throw the same way.
      throw new NotSupportedException();
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.this"]/*'/>
    public override string this[ int i ]
    {
      get
      {
        DB2Trace.FncEntry( 274 );
        DB2Trace.FncRetcode( 274 );
        return "";
      }
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.this1"]/*'/>
    public override string this[ string name ]
    {
      get
      {
        DB2Trace.FncEntry( 275 );
        DB2Trace.FncRetcode( 275 );
        return "";
      }
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.this2"]/*'/>
    public override string this[ string name, string namespaceURI ]
    {
      get
      {
        DB2Trace.FncEntry( 276 );
        DB2Trace.FncRetcode( 276 );
        throw new NotSupportedException();
      }
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.HasValue"]/*'/>
    public override bool   HasValue
    {
      get
      {
        DB2Trace.FncEntry( 281 );
        bool rc;
        if ( _readState == ReadState.Interactive )
          rc = true;
        else
          rc = false;
        DB2Trace.FncRetcode( 281, rc );
        return rc;
      }
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.IsDefault"]/*'/>
    public override bool   IsDefault
    {
      get
      {
        DB2Trace.FncEntry( 285 );
        DB2Trace.FncRetcode( 285 );
        return false;
      }
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.IsEmptyElement"]/*'/>
    public override bool   IsEmptyElement
    {
      get
      {
        DB2Trace.FncEntry( 288 );
        DB2Trace.FncRetcode( 288 );
        return false;
      }
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.LocalName"]/*'/>
    public override string LocalName
    {
      get
      {
        // Name is virtual, so this yields whatever name the derived reader reports, with no prefix
        // split since Prefix is always empty.
        return Name;
      }
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.LookupNamespace"]/*'/>
    public override string LookupNamespace( string prefix )
    {
      DB2Trace.FncEntry( 259 );
      DB2Trace.FncRetcode( 259 );
      throw new NotSupportedException();
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.MoveToAttribute"]/*'/>
    public override void MoveToAttribute( int i )
    {
      DB2Trace.FncEntry( 258 );
      DB2Trace.FncData( 258, 10, i );
      // The index is stored as given, and only while Interactive; NodeType, Name and Value all
      // read it.
      if ( _readState == ReadState.Interactive )
        _currentAttributeIndex = i;
      DB2Trace.FncData( 258, 20, _currentAttributeIndex );
      DB2Trace.FncRetcode( 258 );
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.MoveToAttribute"]/*'/>
    public override bool MoveToAttribute( string name )
    {
      bool rc = false;
      DB2Trace.FncEntry( 267 );
      DB2Trace.FncData( 267, 10, _currentAttributeIndex );
      DB2Trace.FncRetcode( 267, rc );
      return rc;
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.MoveToAttribute"]/*'/>
    public override bool   MoveToAttribute( string name, string ns )
    {
      DB2Trace.FncEntry( 268 );
      DB2Trace.FncRetcode( 268 );
      throw new NotSupportedException();
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.MoveToElement"]/*'/>
    public override bool    MoveToElement()
    {
      DB2Trace.FncEntry( 266 );
      bool rc = false;
      if ( _readState == ReadState.Interactive )
      {
        // Returning to the element just clears the attribute index back to -1, which switches
        // NodeType to Element.
        _currentAttributeIndex = -1;
        rc = true;
      }
      DB2Trace.FncRetcode( 266, rc );
      return rc;
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.MoveToFirstAttribute"]/*'/>
    public override bool   MoveToFirstAttribute()
    {
      DB2Trace.FncEntry( 270 );
      bool rc = false;
      DB2Trace.FncRetcode( 270, rc );
      return rc;
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.MoveToNextAttribute"]/*'/>
    public override bool   MoveToNextAttribute()
    {
      DB2Trace.FncEntry( 269 );
      DB2Trace.FncData( 269, 5, _currentAttributeIndex );
      bool rc = false;
      DB2Trace.FncData( 269, 10, _currentAttributeIndex );
      DB2Trace.FncRetcode( 269, rc );
      return rc;
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.Name"]/*'/>
    public override string Name
    {
      get
      {
        DB2Trace.FncEntry( 289 );
        String rc = null;
        DB2Trace.FncData( 289, 10, rc );
        DB2Trace.FncRetcode( 289 );
        return rc;
      }
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.NameTable"]/*'/>
    public override XmlNameTable NameTable
    {
      get
      {
        DB2Trace.FncEntry( 273 );
        DB2Trace.FncRetcode( 273 );
        throw new NotSupportedException();
      }
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.NamespaceURI"]/*'/>
    public override string NamespaceURI
    {
      get
      {
        DB2Trace.FncEntry( 279 );
        DB2Trace.FncRetcode( 279 );
        return "";
      }
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.NodeType"]/*'/>
    public override XmlNodeType   NodeType
    {
      get
      {
        DB2Trace.FncEntry( 287 );
        XmlNodeType rc;
        // The node kind depends only on the attribute index, not on the read state: -1 is the
        // element, any other value an attribute.
        if ( _currentAttributeIndex == -1 )
          rc = XmlNodeType.Element;
        else
          rc = XmlNodeType.Attribute;
        DB2Trace.FncData( 287, 10, rc.ToString() );
        DB2Trace.FncRetcode( 287 );
        return rc;
      }
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.Prefix"]/*'/>
    public override string Prefix
    {
      get
      {
        DB2Trace.FncEntry( 277 );
        DB2Trace.FncRetcode( 277 );
        return "";
      }
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.QuoteChar"]/*'/>
    public override char   QuoteChar
    {
      get
      {
        // The double quote, which ReadOuterXml in the derived reader also uses to delimit
        // attribute values.
        return '\x0022';
      }
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.Read"]/*'/>
    public override bool   Read()
    {
      DB2Trace.FncEntry( 272 );
      // This reader has no data source of its own, so Read does not advance and the state stays
      // where it is.
      bool rc = false;
      DB2Trace.FncData( 272, 10, _readState.ToString() );
      DB2Trace.FncRetcode( 272, rc );
      return rc;
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.ReadAttributeValue"]/*'/>
    public override bool   ReadAttributeValue()
    {
      bool rc = false;
      DB2Trace.FncEntry( 257 );
      // Reports true once on a selected attribute, then false on the next call, which also
      // makes the following attribute readable again.
      if ( _currentAttributeIndex >= 0 && !_bAttributeValueRead )
        rc = true;
      _bAttributeValueRead = rc;
      DB2Trace.FncRetcode( 257, rc );
      return rc;
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.ReadInnerXml"]/*'/>
    public override string ReadInnerXml()
    {
      DB2Trace.FncEntry( 265 );
      if ( _readState != ReadState.Interactive )
      {
        DB2Trace.FncRetcode( 265 );
        return null;
      }
      else
      {
        DB2Trace.FncRetcode( 265 );
        return "";
      }
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.ReadOuterXml"]/*'/>
    public override string ReadOuterXml()
    {
      DB2Trace.FncEntry( 264 );
      if ( _readState != ReadState.Interactive )
      {
        DB2Trace.FncRetcode( 264 );
        return null;
      }
      else
      {
        DB2Trace.FncRetcode( 264 );
        return "";
      }
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.ReadState"]/*'/>
    public override System.Xml.ReadState   ReadState
    {
      get
      {
        DB2Trace.FncEntry( 286 );
        DB2Trace.FncData( 286, 10, _readState.ToString() );
        DB2Trace.FncRetcode( 286 );
        return _readState;
      }
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.ReadString"]/*'/>
    public override string ReadString()
    {
      DB2Trace.FncEntry( 263 );
      if ( _readState != ReadState.Interactive )
      {
        DB2Trace.FncRetcode( 263 );
        return null;
      }
      else
      {
        DB2Trace.FncRetcode( 263 );
        // Value is virtual, so in the derived reader this returns the current column or schema
        // value.
        return Value;
      }
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.XmlLang"]/*'/>
    public override string XmlLang
    {
      get
      {
        return "";
      }
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.XmlSpace"]/*'/>
    public override System.Xml.XmlSpace    XmlSpace
    {
      get
      {
        return System.Xml.XmlSpace.None;
      }
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.Value"]/*'/>
    public override string Value
    {
      get
      {
        DB2Trace.FncEntry( 280 );
        string rc = "";
        DB2Trace.FncData( 280, 10, rc );
        DB2Trace.FncRetcode( 280 );
        return rc;
      }
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlReader.ResolveEntity"]/*'/>
    public override void   ResolveEntity()
    {
      DB2Trace.FncEntry( 256 );
      DB2Trace.FncRetcode( 256 );
      throw new NotSupportedException();
    }

    /// <summary>
    /// Shared with the derived reader, which sets Interactive, EndOfFile or Closed as it moves
    /// through rows.
    /// </summary>
    internal System.Xml.ReadState _readState;
    /// <summary>
    /// -1 means on the element; 0 and above select an attribute, either a result column or a schema
    /// attribute slot in schema mode.
    /// </summary>
    internal int _currentAttributeIndex = 0;
    /// <summary>
    /// Set only by ReadAttributeValue so that it reports each attribute value once.
    /// </summary>
    private bool _bAttributeValueRead = false;
  }


  /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2ForXmlReader"]/*'/>
  // Sealed since we don't provide any public constructors or factory methods.
  // If any outside assembly tries to derive, it won't be able to
  // construct the base class anyway.
  public sealed class DB2ForXmlReader : DB2XmlReader
  {
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2ForXmlReader.DB2ForXmlReader"]/*'/>
    internal DB2ForXmlReader( DB2DataReader dr)
    {
      DB2Trace.FncEntry( 303 );
      _dataReader = dr;
      // -1 rather than the initializer's 0, so the first schema-mode Read only moves to position 0
      // (Root) and the second Read, leaving position 0, is the one that loads the schema table.
      _currentSchemaPos = -1;
      _bInSchema = false;
      _bSchemaAttribute = false;
      _bDoSchema = false;
      DB2Trace.FncRetcode( 303 );
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2ForXmlReader.~DB2ForXmlReader"]/*'/>
    ~DB2ForXmlReader()
    {
      DB2Trace.FncEntry( 304 );
      DB2Trace.FncRetcode( 304 );
    }

    internal bool DoSchema
    {
      set
      {
        DB2Trace.FncEntry( 339 );
        DB2Trace.FncData( 339, 10, value );
        // Turning this on also enters schema mode, so it must be set before the first Read for the
        // schema nodes to come ahead of the data rows; _bDoSchema stays set afterwards and drives
        // the per-row schema attribute step and DateTime formatting in Value.
        _bDoSchema = value;
        _bInSchema = _bDoSchema;
        DB2Trace.FncRetcode( 339 );
      }
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2ForXmlReader.AttributeCount"]/*'/>
    public override int    AttributeCount
    {
      get
      {
        DB2Trace.FncEntry( 333 );
        // Counts every result column, including NULL ones that MoveToNextAttribute skips.
        DB2Trace.FncRetcode( 333, _dataReader.FieldCount );
        return( _dataReader.FieldCount );
      }
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2ForXmlReader.Close"]/*'/>
    public override void   Close()
    {
      DB2Trace.FncEntry( 320 );
      // Closes the wrapped data reader first, then marks this reader Closed so the state-checked
      // members stop returning data.
      _dataReader.Close();
      _readState = ReadState.Closed;
      DB2Trace.FncRetcode( 320 );
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2ForXmlReader.this"]/*'/>
    public override string this[ int i ]
    {
      get
      {
        DB2Trace.FncEntry( 323 );
        DB2Trace.FncRetcode( 323 );
        // Reads straight from the current data row by ordinal, whatever the schema mode or read
        // state.
        return _dataReader.GetValue( i ).ToString();
      }
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2ForXmlReader.this1"]/*'/>
    public override string this[ string name ]
    {
      get
      {
        DB2Trace.FncEntry( 324 );
        DB2Trace.FncRetcode( 324 );
        return _dataReader[name].ToString();
      }
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2ForXmlReader.Name"]/*'/>
    public override string Name
    {
      get
      {
        DB2Trace.FncEntry( 338 );
        String rc = null;
        // A reader not positioned on a node gives null; once positioned it gives at least an empty
        // string.
        if ( _readState == ReadState.Interactive )
        {
          rc = "";
          if ( _currentAttributeIndex != -1 )
          {
            // For a data row, an attribute is named after its result column.
            if ( !_bInSchema )
              rc = _dataReader.GetName( _currentAttributeIndex );
            else
            {
              DB2Trace.FncData( 338, 5, _currentSchemaPos );
              // Inside the schema, position 1 names its attribute "name", and every later position
              // names attribute 1 (the column name) "name" and attribute 2 (its type) "type".
              if ( _currentSchemaPos == 1 || _currentAttributeIndex == 1 )
                rc = "name";
              else if ( _currentAttributeIndex == 2 )
                rc = "type";
              else
                rc = "AttributeType";
            }

          }
          else
          {
            // On the element itself, a data row is named after the table taken from the command
            // text, while schema positions 0 and 1 name the Root and ElementType nodes and later
            // positions name a column's AttributeType node.
            if ( !_bInSchema )
              rc = _dataReader.GetTableNameFromCommandText();
            else
            {
              DB2Trace.FncData( 338, 6, _currentSchemaPos );
              if ( _currentSchemaPos == 0 )
                rc = "Root";
              else if ( _currentSchemaPos == 1 )
                rc = "ElementType";
              else
                rc = "AttributeType";
            }
          }

        }
        DB2Trace.FncData( 338, 10, rc );
        DB2Trace.FncRetcode( 338 );
        return rc;
      }
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2ForXmlReader.Read"]/*'/>
    public override bool   Read()
    {
      DB2Trace.FncEntry( 321 );
      // Schema mode ends on the Read after the last column node: with 3 columns, positions 2, 3
      // and 4 describe them, and once position 4 (schemaRows + 1) has been shown, the next Read
      // clears the flag and falls through to the first data row.
      if( _bInSchema && ( _currentSchemaPos > 0 && _currentSchemaPos == _schemaRows+1 ) )
      {
        _bInSchema = false;
        _currentAttributeIndex = -1;
      }
      bool rc;
      if( !_bInSchema )
      {
        rc = _dataReader.Read();
        if( rc )
        {
          _readState = ReadState.Interactive;
          // Each new row puts the reader back on the row element.
          _currentAttributeIndex = -1;
          // With DoSchema on, every row gets one leading attribute step that stays on index -1
          // before its column attributes; MoveToFirstAttribute or MoveToNextAttribute consumes it.
          if( _bDoSchema )
            _bSchemaAttribute = true;
        }
        else
          _readState = ReadState.EndOfFile;
      }
      else
      {
        // The schema table is fetched on the Read that leaves position 0, so _schemaRows is known
        // before any column position is tested above.
        if( _currentSchemaPos == 0 )
        {
          _schemaTb = _dataReader.GetSchemaTable();
          _schemaRows = _schemaTb.Rows.Count;
          DB2Trace.FncData( 321, 20, _schemaRows );
        }
        _currentSchemaPos++;
        // From position 2 on, each node starts on attribute slot 0, so NodeType reports Attribute
        // and Name gives AttributeType; MoveToNextAttribute then steps to slot 1 (name) and slot 2
        // (type).
        if( _currentSchemaPos > 1  )
          _currentAttributeIndex = 0;
        DB2Trace.FncData( 321, 5, _currentSchemaPos );
        // Schema nodes never end the read; only the data reader's Read can return false.
        rc = true;
        _readState = ReadState.Interactive;
      }

      DB2Trace.FncData( 321, 10, _readState.ToString() );
      DB2Trace.FncRetcode( 321, rc );
      return rc;
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2ForXmlReader.MoveToFirstAttribute"]/*'/>
    public override bool   MoveToFirstAttribute()
    {
      DB2Trace.FncEntry( 319 );
      bool rc = false;
      // Outside schema mode this succeeds in any read state: the pending schema-attribute step is
      // taken first and leaves the index at -1; otherwise column 0 is selected, even when it is
      // NULL.
      if( !_bInSchema )
      {
        if( _bSchemaAttribute )
        {
          _bSchemaAttribute = false;
          _currentAttributeIndex = -1;
        }
        else
          _currentAttributeIndex = 0;
        rc = true;
      }
      else if(_currentSchemaPos >= 1 )
      {
        // Reached in schema mode only at position 1 or later; Root (position 0) has no attributes,
        // so the method returns false there.
        _currentAttributeIndex = 0;
        rc = true;
      }
      DB2Trace.FncRetcode( 319, rc );
      return( rc );
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2ForXmlReader.MoveToNextAttribute"]/*'/>
    public override bool   MoveToNextAttribute()
    {
      DB2Trace.FncEntry( 318 );
      DB2Trace.FncData( 318, 5, _currentAttributeIndex );
      bool rc = false;
      // Nothing moves unless the reader is Interactive.
      if( _readState == ReadState.Interactive )
      {
        if( !_bInSchema )
        {
          // The pending schema-attribute step succeeds once without moving, leaving the index at
          // -1 so the next call starts the column scan at 0.
          if( _bSchemaAttribute )
          {
            _bSchemaAttribute = false;
            rc = true;
          }
          else
            while( _currentAttributeIndex < _dataReader.FieldCount - 1 )
            {
              // NULL columns are skipped: from index 0, with columns 1 and 2 NULL and column 3
              // set, the scan stops at 3 and returns true; if column 3 were NULL too, it would
              // stop at 3 and return false, leaving the index on the last column.
              _currentAttributeIndex++;
              if( !_dataReader.IsDBNull( _currentAttributeIndex ) )
              {
                rc = true;
                break;
              }
            }
        }
        else if( _currentSchemaPos == 1 )
        {
          // Position 1 (ElementType) has a single attribute, slot 0, whose value is the table
          // name.
          if( _currentAttributeIndex < 0 )
          {
            _currentAttributeIndex++;
            rc = true;
          }
        }
        else if( _currentSchemaPos <= _schemaRows + 1 )
        {
          // A column node has slots 0 to 2; from slot 0, two more steps reach slot 1 (column name)
          // and slot 2 (data type), and a third step returns false.
          if( _currentAttributeIndex < 2 )
          {
            _currentAttributeIndex++;
            rc = true;
          }
        }
        else if( _currentAttributeIndex < _schemaRows - 1 )
        {
          _currentAttributeIndex++;
          rc = true;
        }
      }
      DB2Trace.FncData( 318, 10, _currentAttributeIndex );
      DB2Trace.FncRetcode( 318, rc );
      return( rc );
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2ForXmlReader.GetAttribute"]/*'/>
    public override string GetAttribute( int i )
    {
      DB2Trace.FncEntry( 309 );
      if ( _readState != ReadState.Interactive )
      {
        DB2Trace.FncRetcode( 309 );
        return null;
      }
      else
      {
        DB2Trace.FncRetcode( 309 );
        return _dataReader[i].ToString();
      }
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2ForXmlReader.GetAttribute1"]/*'/>
    public override string GetAttribute( string name )
    {
      DB2Trace.FncEntry( 310 );
      if ( _readState != ReadState.Interactive )
      {
        DB2Trace.FncRetcode( 310 );
        return null;
      }
      else
      {
        DB2Trace.FncRetcode( 310 );
        return _dataReader[name].ToString();
      }
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2ForXmlReader.MoveToAttribute"]/*'/>
    public override bool MoveToAttribute( string name )
    {
      bool rc = false;
      DB2Trace.FncEntry( 316 );
      if ( _readState == ReadState.Interactive )
      {
        // A linear, case-sensitive search over the column names: the first match wins, setting i
        // to AttributeCount ends the loop, and with no match the index is left unchanged and false
        // is returned.
        for ( int i = 0; i < this.AttributeCount; i++ )
          if ( _dataReader.GetName( i ) == name )
          {
            _currentAttributeIndex = i;
            rc = true;
            i = this.AttributeCount;
          }
      }
      DB2Trace.FncData( 316, 10, _currentAttributeIndex );
      DB2Trace.FncRetcode( 316, rc );
      return rc;
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2ForXmlReader.Value"]/*'/>
    public override string Value
    {
      get
      {
        DB2Trace.FncEntry( 329 );
        string rc = "";
        // Only attributes carry values, so the element itself (index -1) and any state other than
        // Interactive give an empty string.
        if ( _readState == ReadState.Interactive &&
             this.NodeType == XmlNodeType.Attribute )
        {
          if ( !_bInSchema )
          {
            // The || short-circuit means _schemaTb, filled only in schema mode, is read only when
            // DoSchema is on; its rows line up with the result columns, so the column index
            // selects that column's schema row.
            if ( !_bDoSchema ||
                 _schemaTb.Rows[_currentAttributeIndex]["DataType"].ToString() != "System.DateTime" )
              rc = _dataReader.GetValue( _currentAttributeIndex ).ToString();
            else
              rc = ((DateTime)_dataReader.GetValue( _currentAttributeIndex )).ToString( "yyyy-MM-ddTHH:mm:ss.ffffffzzz" );
          }
          else
          {
            DB2Trace.FncData( 329, 5, _currentSchemaPos );
            DB2Trace.FncData( 329, 15, _currentAttributeIndex );
            // Schema values: position 1 gives the table name, and a column node at position p
            // reads schema row p - 2, so position 3 gives the second column's name at slot 1, its
            // type at slot 2 and the fixed text attr value at slot 0.
            if ( _currentSchemaPos == 1 )
              rc = _dataReader.GetTableNameFromCommandText();
            else if ( _currentAttributeIndex == 1 )
              rc = (string) _schemaTb.Rows[_currentSchemaPos - 2]["ColumnName"];
            else if ( _currentAttributeIndex == 2 )
              rc = _schemaTb.Rows[_currentSchemaPos - 2]["DataType"].ToString();
            else
              rc = "attr value";
          }
        }
        DB2Trace.FncData( 329, 10, rc );
        DB2Trace.FncRetcode( 329 );
        return rc;
      }
    }

    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2ForXmlReader.ReadOuterXml"]/*'/>
    public override string ReadOuterXml()
    {
      DB2Trace.FncEntry( 313 );
      if ( _readState != ReadState.Interactive )
      {
        DB2Trace.FncRetcode( 313 );
        return null;
      }
      else
      {
        StringBuilder rcString= new StringBuilder("");
        rcString.Append("<");
        // The element is named after the base table of column 0, falling back to "row" when none
        // is known. Values are appended with XML escaping, and NULL columns are
        // included here, unlike in MoveToNextAttribute.
        if(  _dataReader.GetBaseTableName(0) != null )
          rcString.Append ( _dataReader.GetBaseTableName(0) );
        else
          rcString.Append ( "row" );
        rcString.Append ( " ");
        // Every column is written as name="value" followed by a space, so two columns give <T
        // A="1" B="x" /> with a space before the closing />.
        for ( int i = 0; i < _dataReader.FieldCount; i++)
        {
          rcString.Append( _dataReader.GetName( i ));
          rcString.Append( "=" );
          rcString.Append( QuoteChar );
          rcString.Append( System.Security.SecurityElement.Escape( _dataReader[i].ToString() ) );
          rcString.Append( QuoteChar );
          rcString.Append( " " );
        }
        rcString.Append ( "/>" );
        DB2Trace.FncRetcode( 313 );
        return rcString.ToString();
      }
    }

    private DB2DataReader _dataReader;
    /// <summary>
    /// Filled on the Read that leaves schema position 0; it stays null when DoSchema is never set.
    /// </summary>
    private DataTable _schemaTb;

    private bool _bDoSchema;
    /// <summary>
    /// True while Read walks the schema nodes; DoSchema sets it and Read clears it after the last
    /// column node.
    /// </summary>
    private bool _bInSchema;
    /// <summary>
    /// The pending one-per-row attribute step, set by Read when DoSchema is on and cleared by the
    /// first attribute move on that row.
    /// </summary>
    private bool _bSchemaAttribute;
    /// <summary>
    /// -1 before the first schema Read, then 0 for Root, 1 for ElementType and 2 onward for one
    /// column each.
    /// </summary>
    private int  _currentSchemaPos = 0;
    /// <summary>
    /// Column count from the schema table, used to detect the last column node.
    /// </summary>
    private int  _schemaRows = 0;
  }

  /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlAdapter"]/*'/>
  // Sealed since we don't provide any public constructors or factory methods.
  // If any outside assembly tries to derive, it won't be able to
  // construct the base class anyway.
  public sealed class DB2XmlAdapter
  {
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlAdapter.DB2XmlAdapter"]/*'/>
    public DB2XmlAdapter ( DB2Connection conn )
    {
      Boolean bTrace = DB2Trace.IsTraceOn();
      UInt64  bRc = 0;
      if ( bTrace )
        DB2Trace.PDEntry( 446824903u );
      // The connection is only stored here; FillSQL creates its commands on it.
      _conn = conn;
      if ( bTrace )
        DB2Trace.PDExit( 446824903u, 0, bRc );
    }
    /// <include file='doc\DB2Xml.uex' path='docs/doc[@for="DB2XmlAdapter.FillSQL"]/*'/>
    public XPathDocument FillSQL( String command )
    {
      Boolean bTrace = DB2Trace.IsTraceOn();
      UInt64  bRc = 0;
      if ( bTrace )
        DB2Trace.PDEntry( 446824904u );

      // A fresh command per call; the XPathDocument constructor reads the whole XmlReader before
      // returning, so the reader and command can be released in the finally block.
      DB2Command myCommand = _conn.CreateCommand();
      myCommand.CommandText = command;
      XmlReader reader = null;
      XPathDocument doc;
      try
      {
        reader = myCommand.ExecuteXmlReader();
        doc = new XPathDocument(reader); 
      }
      finally
      {
        // reader is still null when ExecuteXmlReader throws; the command is disposed either way,
        // and the exception then propagates without the exit trace.
        if ( reader != null )
          reader.Close();
        myCommand.Dispose();
      }
      if ( bTrace )
        DB2Trace.PDExit( 446824904u, 0, bRc );
      return doc;
    }
    private DB2Connection _conn;
  }


  /// <summary>
  /// This class is responsible for encapsulating the code necessary to store and query 
  /// XML schemas (XSD)
  /// </summary>
  sealed internal class DB2XsrComponent
  {

    internal DB2XsrComponent(long objectId, string objectSchema, string objectName, string targetNamespace,
        string schemaLocation, long componentId, byte[] component, string hType)
    {
      _objectId        = objectId;
      _objectSchema    = objectSchema;
      _objectName      = objectName;
      _targetNamespace = targetNamespace;
      _schemaLocation  = schemaLocation; 
      _componentId     = componentId;
      _component       = component;
      _hType           = hType;               
      // Cleared only here; each read of ComponentAsStream sets it.
      _bConsumed       = false;
    }

    /// <include file='DB2Xsr.cs.uex' path='DB2Xsr/Stream/*'/>
    public Stream ComponentAsStream
    {
      get
      {
        // Every read marks the component consumed and wraps its bytes in a new MemoryStream
        // positioned at the start, so repeated reads each begin from the first byte.
        _bConsumed = true;
        return new MemoryStream(_component);
      }
    }

    /// <include file='DB2Xsr.cs.uex' path='DB2Xsr/PrimaryDoc/*'/>
    public bool IsPrimaryDoc()
    {
      // A null type code counts as not primary; any code starting with P counts as primary.
      if( (_hType != null) && (_hType.StartsWith("P")))
        return true;      

      return false;
    }

    /// <summary>
    /// used when debugging
    /// </summary>
    /// <include file='DB2Xsr.cs.uex' path='DB2Xsr/ToString/*'/>
    public override string ToString()
    {      
      System.Text.StringBuilder sb = new StringBuilder();
      
      // Null fields show as empty text, since string concatenation treats null as empty; the
      // component id and bytes are left out.
      sb.Append(_hType + ", " + _objectId + "," + _objectSchema + "," + _objectName + ", " + _targetNamespace + ", " + _schemaLocation );

      return sb.ToString();
    }

    internal long       _objectId;
    internal string     _objectSchema;
    internal string     _objectName;
    internal string     _targetNamespace;
    internal string     _schemaLocation;
    internal long       _componentId;
    internal byte[]     _component;
    internal string     _hType;    
    internal bool       _bConsumed;
  }

  /// <summary>
  /// This is an implementation of the XmlResolver pattern which has constructor arguments. It is
  /// interesting to note that these arguments correspond to properties on the base class. 
  /// See http://msdn.microsoft.com/library/en-us/cpref/html/frlrfSystemXmlXmlUrlResolverClassctorTopic.asp
  /// </summary>
  internal sealed class DB2Resolver : XmlUrlResolver
  {
    /// <summary>
    /// The components GetEntity may serve, matched by their schema locations.
    /// </summary>
    private ArrayList _xsrComponentList = null;

    /// <summary>
    /// The component being processed; it must be set before ResolveUri or GetEntity, which throw
    /// without it, and it is skipped during the search so a schema never resolves to itself.
    /// </summary>
    internal DB2XsrComponent _currentComponent = null;
    internal System.Uri _currentBaseUri = null;
    /// <summary>
    /// The relative string from the latest ResolveUri call, which GetEntity compares against and
    /// resolves, so GetEntity relies on ResolveUri having run for the same reference.
    /// </summary>
    internal string _currentRelativeUriString = null;

    internal DB2Resolver( ArrayList xsrComponentList )
    {
      _xsrComponentList = xsrComponentList;
    }


    /// <include file='DB2Xsr.cs.uex' path='DB2Xsr/ResolveUri/*'/>
    public override Uri ResolveUri( 
      Uri baseUri, 
      string relativeUri
      )
    {
      bool bTrace = DB2Trace.IsTraceOn();
      UInt64 bRc = 0;
      if ( bTrace )
        DB2Trace.PDEntry( 446891264u );
      if(_currentComponent == null )
        throw (ADP.ArgumentNull("Current Component"));

      // The raw inputs are kept before normal resolution so GetEntity can match on the relative
      // form as well as the absolute one.
      _currentBaseUri = baseUri;
      _currentRelativeUriString = relativeUri;

      if ( bTrace )
        DB2Trace.PDExit( 446891264u, 0, bRc );
      return base.ResolveUri(baseUri, relativeUri);
    }

    /// <include file='DB2Xsr.cs.uex' path='DB2Xsr/GetEntity/*'/>
    public override object GetEntity( 
      Uri            absoluteUri, 
      string         role,
      Type           ofObjectToReturn 
      )
    {
      Boolean bTrace = DB2Trace.IsTraceOn();
      UInt64 bRc = 0;
      if ( bTrace )
        DB2Trace.PDEntry( 446891263u );
      if( _currentComponent == null )
        throw (ADP.ArgumentNull("Current Component"));
      if( _xsrComponentList == null )
        throw (ADP.ArgumentNull("xsrComponentList"));


      // location records which test matched (1 for the absolute URI, 2 for the relative string, 3
      // for a match resolved against the current component's folder); it becomes positive only
      // just before the return below, so it needs no reset between iterations.
      short location = 0;
      foreach(DB2XsrComponent xsrComponent in _xsrComponentList)
      {
        if(xsrComponent._componentId != _currentComponent._componentId)
        {
          if ( bTrace )
            DB2Trace.PDData1( 446891264u, 10u, 5u,
              0, xsrComponent._schemaLocation );
          // Case-sensitive exact match against the absolute URI passed in.
          if(String.Compare(xsrComponent._schemaLocation, absoluteUri.AbsoluteUri, false)  == 0)
          {
            // bRc collects 1, 2 or 4 for the test that matched, only for the exit trace.
            if ( bTrace )
              bRc |= 1;
            location = 1;
          }
          else if(String.Compare(xsrComponent._schemaLocation, _currentRelativeUriString, false)  == 0)
          {
            if ( bTrace )
              bRc |= 2;
            location = 2;
          }
          else
          {
            string baseUri = _currentComponent._schemaLocation;
          
            Uri currentBaseUri;
            // The base is the location's folder, up to and with its last slash. A location with no
            // slash, or whose folder is not an absolute URI, gives no base to resolve against, so
            // this third test is simply not passed.
            if (Uri.TryCreate(baseUri.Substring(0, baseUri.LastIndexOf("/") + 1), UriKind.Absolute, out currentBaseUri))
            {
              // A current location ending in /main.xsd with relative types/t.xsd resolves to that
              // folder plus types/t.xsd, which is then compared ignoring case, unlike the first
              // two tests.
              Uri resolvedUri = base.ResolveUri(currentBaseUri, _currentRelativeUriString);
              if(String.Compare(xsrComponent._schemaLocation, resolvedUri.AbsoluteUri, true) == 0)
              {
                if ( bTrace )
                  bRc |= 4;
                location = 3;
              }
            }
          }

          if(location > 0)
          {
            if ( bTrace )
              DB2Trace.PDExit( 446891263u, 0, bRc );
            // The first matching component in list order wins and is returned as a stream, which
            // also marks it consumed.
            return xsrComponent.ComponentAsStream;
          }

        }

      }

      if ( bTrace )
        DB2Trace.PDExit( 446891263u, 0, bRc );
      // When no stored component matched, the entity is fetched through the standard URL resolver.
      return base.GetEntity(absoluteUri, role, ofObjectToReturn);
    }

  }// end of class DB2Resolver
}
