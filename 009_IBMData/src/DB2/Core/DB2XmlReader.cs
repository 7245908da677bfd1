using System;
using System.Xml;

namespace IBM.Data.DB2
{
  //---------------------------------------------------------------------------
  // class DB2XmlReader Public
  //
  // XML Reader - This class reads XML and returns data in a row set.
  //
  // class_behavior
  // This class is used by the Adapter NET layer to return the XML in result
  // sets.
  //
  // This class is an abstract base class with minimal default behaviour for
  // the XmlReader members.
  //---------------------------------------------------------------------------
  public abstract class DB2XmlReader : XmlReader
  {
    //-------------------------------------------------------------------------
    // Member Variables specific to this class.
    //-------------------------------------------------------------------------
    internal ReadState _readState;
    internal int _currentAttributeIndex;
    internal bool _onAttributeValue;
    /// <summary>
    /// The reader starts in ReadState.Initial, and the attribute index -1 means it is positioned on
    /// the element, not on an attribute.
    /// </summary>
    internal DB2XmlReader()
    {
      _readState = ReadState.Initial;
      _currentAttributeIndex = -1;
    }

    //-------------------------------------------------------------------------
    // Overridable methods in the base XmlReader class.
    //-------------------------------------------------------------------------
    public override string NamespaceURI
    {
      get { return ""; }
    }

    public override char QuoteChar
    {
      get { return '\"'; }
    }

    public override string XmlLang
    {
      get { return ""; }
    }

    public override XmlSpace XmlSpace
    {
      get { return XmlSpace.None; }
    }

    public override string BaseURI
    {
      get { return ""; }
    }

    public override string Prefix
    {
      get { return ""; }
    }

    public override XmlNameTable NameTable
    {
      // It holds the local names; the namespace-qualified overloads throw NotImplementedException.
      get { return _nameTable; }
    }
    XmlNameTable _nameTable = new NameTable();

    /// <summary>
    /// The local name is the same as Name (atomized in NameTable), which this base class returns as
    /// null. Subclasses that override Name also change LocalName.
    /// </summary>
    public override string LocalName
    {
      get { return Name == null ? null : _nameTable.Add(Name); }
    }

    public override bool IsEmptyElement
    {
      get { return false; }
    }

    public override bool IsDefault
    {
      get { return false; }
    }

    public override string Name
    {
      get { return null; }
    }

    public override XmlNodeType NodeType
    {
      get
      {
        XmlNodeType nt;
        // An index of -1 means the element itself. Any other value, set by MoveToAttribute(Int32),
        // reports an attribute node, or its text once ReadAttributeValue has moved onto it. Before
        // the first and after the last row there is no node.
        if (_readState != ReadState.Interactive)
        {
          nt = XmlNodeType.None;
        }
        else if (_onAttributeValue)
        {
          nt = XmlNodeType.Text;
        }
        else if (_currentAttributeIndex == -1)
        {
          // no attribute specified
          nt = XmlNodeType.Element;
        }
        else
        {
          // that's an attribute
          nt = XmlNodeType.Attribute;
        }
        return nt;
      }
    }

    public override ReadState ReadState
    {
      get { return _readState; }
    }

    public override Int32 AttributeCount
    {
      get { return 0; }
    }

    public override bool EOF
    {
      // EOF becomes true only when a subclass sets _readState to EndOfFile. This base class never
      // does so itself.
      get { return _readState == ReadState.EndOfFile; }
    }

    public override string this [ int i ]
    {
      get { return ""; }
    }

    public override string this [ string name ]
    {
      get { return ""; }
    }

    public override string this [ string name, string namespaceURI ]
    {
      get { throw new NotImplementedException(); }
    }

    public override Int32 Depth
    {
      get
      {
        Int32 depth;
        // Depth is 0 while the reader is interactive and -1 in every other state, including Closed
        // and EndOfFile.
        if (_readState == ReadState.Interactive)
        {
          depth = 0;
        }
        else
        {
          depth = -1; // not started yet!
        }
        return depth;
      }
    }

    public override bool HasValue
    {
      get
      {
        bool hasValue;
        if (_readState == ReadState.Interactive)
        {
          hasValue = true;
        }
        else
        {
          hasValue = false;
        }
        return hasValue;
      }
    }

    public override string Value
    {
      get { return ""; }
    }

    /// <summary>
    /// This base reader always reports that there is no next node, so _readState stays Initial
    /// unless a subclass changes it.
    /// </summary>
    public override bool Read()
    {
      return false;
    }

    public override void Close()
    {
    }

    public override bool MoveToFirstAttribute()
    {
      return false;
    }

    public override bool MoveToNextAttribute()
    {
      return false;
    }

    public override string GetAttribute(Int32 i)
    {
      string attribute;
      // Outside the Interactive state this returns null. Inside it, it returns an empty string,
      // even though AttributeCount is 0.
      if (_readState != ReadState.Interactive)
      {
        attribute = null;
      }
      else
      {
        attribute = "";
      }
      return attribute;
    }

    public override string GetAttribute(string name)
    {
      string attribute;

      if (_readState != ReadState.Interactive)
      {
        attribute = null;
      }
      else
      {
        attribute = "";
      }
      return attribute;
    }

    public override string GetAttribute(string name, string namespaceURI)
    {
      throw new NotImplementedException();
    }

    public override void MoveToAttribute(Int32 i)
    {
      // The index is not checked against AttributeCount. Any value, negative ones included, is
      // stored, and NodeType then reports Attribute for any value other than -1.
      if (_readState == ReadState.Interactive)
      {
        _currentAttributeIndex = i;
        _onAttributeValue = false;
      }
    }

    public override bool MoveToAttribute(string name)
    {
      return false;
    }

    public override bool MoveToAttribute(string name, string ns)
    {
      throw new NotImplementedException();
    }

    /// <summary>
    /// Returns to the element only while interactive. In any other state the attribute index is
    /// left as it is and false is returned.
    /// </summary>
    public override bool MoveToElement()
    {
      bool moveSuccessful = false;
      if (_readState == ReadState.Interactive)
      {
        _currentAttributeIndex = -1;
        _onAttributeValue = false;
        moveSuccessful = true;
      }
      return moveSuccessful;
    }

    public override string ReadInnerXml()
    {
      string xml;
      // This returns null before reading starts or after it ends, and an empty string while
      // interactive. ReadOuterXml and ReadString follow the same rule.
      if (_readState != ReadState.Interactive)
      {
        xml = null;
      }
      else
      {
        xml = "";
      }
      return xml;
    }

    public override string ReadOuterXml()
    {
      string xml;
      if (_readState != ReadState.Interactive)
      {
        xml = null;
      }
      else
      {
        xml = "";
      }
      return xml;
    }

    public override string ReadString()
    {
      string stringValue;
      if (_readState != ReadState.Interactive)
      {
        stringValue = null;
      }
      else
      {
        // While interactive, this returns Value, which is always an empty string in this base
        // class.
        stringValue = Value;
      }
      return stringValue;
    }

    public override string LookupNamespace(string prefix)
    {
      throw new NotImplementedException();
    }

    public override bool ReadAttributeValue()
    {
      bool readSuccessful = false;
      // On an attribute, moves once onto its value: a text node whose Value is the attribute's.
      if (_currentAttributeIndex >= 0 && !_onAttributeValue)
      {
        _onAttributeValue = true;
        readSuccessful = true;
      }
      return readSuccessful;
    }

    public override void ResolveEntity()
    {
      throw new NotImplementedException();
    }

  }; // class DB2XmlReader

}; // namespace
