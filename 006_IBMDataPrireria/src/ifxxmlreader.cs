/*
 * Provides the base XmlReader for the provider's readers, holding the state that its subclasses
 * drive. _readState records where reading stands. _currentAttributeIndex is -1 for the element and
 * 0 or more for an attribute. _onAttributeValue marks the text node under an attribute. NodeType,
 * Depth, HasValue, EOF, MoveToElement and ReadAttributeValue are derived only from these fields,
 * so a subclass must keep them current in its Read and attribute moves. Until overridden, the
 * other members return fixed empty answers, and the namespace-qualified and entity members throw
 * NotImplementedException.
 */
using System;
using System.Xml;
using IBM.Data.Prireria;

namespace IBM.Data.Prireria
{
	public abstract class IfxXmlReader : XmlReader
	{
		/// <summary>
		/// Starts as Initial, and subclasses move it to Interactive, EndOfFile or Closed. Many
		/// members answer null or a fixed value unless it is Interactive.
		/// </summary>
		internal ReadState _readState;
		/// <summary>
		/// The constructor resets this to -1, so a new reader sits on no attribute.
		/// </summary>
		internal int	   _currentAttributeIndex = 0;
		/// <summary>
		/// Set by ReadAttributeValue and cleared by MoveToElement and by MoveToAttribute with an
		/// index.
		/// </summary>
		internal bool	   _onAttributeValue;

		internal IfxXmlReader()
		{
			IfxTrace.FncEntry(202);
			_readState = ReadState.Initial;
			_currentAttributeIndex = -1;
			IfxTrace.FncRetcode(202);
		}

		~IfxXmlReader()
		{
			IfxTrace.FncEntry(233);
			IfxTrace.FncRetcode(233);
		}

		public override string NamespaceURI
		{
			get
			{
				IfxTrace.FncEntry(281);
				IfxTrace.FncRetcode(281);
				return "";
			}
		}
		
		/// <summary>
		/// ReadOuterXml in subclasses wraps attribute values in this character.
		/// </summary>
		public override char   QuoteChar
		{
			get
			{
				return '\"';
			}
		}

		public override string XmlLang
		{
			get
			{
				return "";
			}
		}
		
		public override XmlSpace XmlSpace
		{
			get
			{
				return XmlSpace.None;
			}
		}
		
		public override string BaseURI
		{
			get
			{
				IfxTrace.FncEntry(280);
				IfxTrace.FncRetcode(280);
				return "";
			}
		}
		
		public override string Prefix
		{
			get
			{
				IfxTrace.FncEntry(279);
				IfxTrace.FncRetcode(279);
				return "";
			}
		}
		
		public override XmlNameTable NameTable
		{
			get
			{
				IfxTrace.FncEntry(275);
				IfxTrace.FncRetcode(275);
				// It holds the local names; the namespace-qualified lookups below throw
				// NotImplementedException.
				return _nameTable;
			}
		}
		/// <summary>
		/// One table per reader. LocalName adds names to it, so repeated names share one string
		/// instance.
		/// </summary>
		XmlNameTable _nameTable = new NameTable();

		public override string LocalName
		{
			get
			{
				// LocalName always equals Name (atomized in NameTable), as no prefixes are produced.
				return Name == null ? null : _nameTable.Add(Name);
			}
		}
		
		public override  bool IsEmptyElement
		{
			get
			{
				IfxTrace.FncEntry(290);
				IfxTrace.FncRetcode(290);
				return false;
			}
		}
		
		public override bool IsDefault
		{
			get
			{
				IfxTrace.FncEntry(287);
				IfxTrace.FncRetcode(287);
				return false;
			}
		}
		
		/// <summary>
		/// Subclasses override this. The null returned here makes LocalName null too.
		/// </summary>
		public override string Name
		{
			get
			{
				IfxTrace.FncEntry(291);
				String Result = null;
				IfxTrace.FncData(291, 10, Result);
				IfxTrace.FncRetcode(291);
				return Result;
			}
		}
		
		public override XmlNodeType NodeType
		{
			get
			{
				IfxTrace.FncEntry(289);
				XmlNodeType Result;
				// Element at index -1, attribute at any other index, or its text once
				// ReadAttributeValue has moved onto it; before the first and after the last row
				// there is no node.
				if (_readState != ReadState.Interactive)
					Result = XmlNodeType.None;
				else if (_onAttributeValue)
					Result = XmlNodeType.Text;
				else if (_currentAttributeIndex == -1)
					Result = XmlNodeType.Element; 
				else
					Result = XmlNodeType.Attribute;
				IfxTrace.FncData(289, 10, Result.ToString());
				IfxTrace.FncRetcode(289);
				return Result;
			}
		}

		public override ReadState ReadState
		{
			get
			{
				IfxTrace.FncEntry(288);
				IfxTrace.FncData(288, 10, _readState.ToString());
				IfxTrace.FncRetcode(288);
				return _readState;
			}
		}

		public override int AttributeCount
		{
			get
			{
				IfxTrace.FncEntry(286);
				IfxTrace.FncRetcode(286);
				return 0;
			}
		}
		
		public override bool EOF
		{
			get
			{
				IfxTrace.FncEntry(285);
				bool Result = (_readState == ReadState.EndOfFile);
				IfxTrace.FncRetcode(285, Result);
				return Result;
			}
		}
		
		public override string this[int i]
		{
			get
			{
				IfxTrace.FncEntry(276);
				IfxTrace.FncRetcode(276);
				return "";
			}
		}
		
		public override string this[string name]
		{
			get
			{
				IfxTrace.FncEntry(277);
				IfxTrace.FncRetcode(277);
				return "";
			}
		}
		
		public override string this[string name, string namespaceURI]
		{
			get
			{
				IfxTrace.FncEntry(278);
				IfxTrace.FncRetcode(278);
				throw new NotImplementedException();
			}
		}

		public override int Depth
		{
			get 
			{   
				IfxTrace.FncEntry(284);
				int Result;
				// Every node is at depth 0 while reading, attributes included. Outside reading the
				// depth is -1.
				if (_readState == ReadState.Interactive)
					Result = 0;
				else
					Result = -1;
				IfxTrace.FncRetcode(284, Result);
				return Result;
			}
		}
		
		public override bool HasValue
		{
			get 
			{   
				IfxTrace.FncEntry(283);
				bool Result;

				// True on elements and attributes alike while the reader is Interactive.
				if (_readState == ReadState.Interactive)
					Result = true;   
				else
					Result = false;

				IfxTrace.FncRetcode(283, Result);
				return Result;
			}
		}
		
		public override string Value
		{
			get 
			{   
				IfxTrace.FncEntry(282);
				String Result = "";
				IfxTrace.FncData(282, 10, Result);
				IfxTrace.FncRetcode(282);
				return Result; 
			}
		}

		/// <summary>
		/// The base reader has no rows, so Read returns false without changing the state.
		/// </summary>
		public override bool Read()
		{
			IfxTrace.FncEntry(274);
			bool Result = false;
			IfxTrace.FncData(274, 10, _readState.ToString());
			IfxTrace.FncRetcode(274, Result);
			return Result;
		}
		
		/// <summary>
		/// The base holds nothing to release, so subclasses close their own sources.
		/// </summary>
		public override void Close()
		{
		}
		
		public override bool MoveToFirstAttribute()
		{
			IfxTrace.FncEntry(272);
			bool Result = false;
			// nothing to do without records
			IfxTrace.FncRetcode(272, Result);
			return Result;
		}
		
		public override bool MoveToNextAttribute()
		{
			IfxTrace.FncEntry(271);
			IfxTrace.FncData(271, 5,  _currentAttributeIndex);
			bool Result = false;
			IfxTrace.FncData(271, 10, _currentAttributeIndex);
			IfxTrace.FncRetcode(271, Result);
			return Result;
		}
		
		public override string GetAttribute(int i)
		{
			IfxTrace.FncEntry(262);

			if (_readState != ReadState.Interactive) {
				IfxTrace.FncRetcode(262);
				return null;
			}
			else {
				IfxTrace.FncRetcode(262);
				return "";
			}

		}

		public override string GetAttribute(string name)
		{
			IfxTrace.FncEntry(263);

            if (_readState != ReadState.Interactive) {
				IfxTrace.FncRetcode(263);
				return null;
			}
			else {
				IfxTrace.FncRetcode(263);
				return "";
			}
		}
		
		public override string GetAttribute(string name, string namespaceURI)
		{
			IfxTrace.FncEntry(264);
			IfxTrace.FncRetcode(264);
			throw new NotImplementedException();
		}
		
		/// <summary>
		/// Stores the index as given while the reader is Interactive. Outside that state the call
		/// changes nothing.
		/// </summary>
		public override void MoveToAttribute(int i)
		{
			IfxTrace.FncEntry(260);
			IfxTrace.FncData(260,10, i);       
			if (_readState == ReadState.Interactive) {
				_currentAttributeIndex = i;
				_onAttributeValue = false;
			}
			IfxTrace.FncData(260, 20, _currentAttributeIndex);
			IfxTrace.FncRetcode(260);
		}
		
		public override bool MoveToAttribute(string name)
		{
			bool Result = false;
	     		IfxTrace.FncEntry(269);
			IfxTrace.FncData(269, 10, _currentAttributeIndex);
			IfxTrace.FncRetcode(269, Result);
			return Result;
		}
		
		public override bool MoveToAttribute(string name, string ns)
		{
			IfxTrace.FncEntry(270);
			IfxTrace.FncRetcode(270);
			throw new NotImplementedException();
		}
		
		public override bool MoveToElement()
		{
			// return false if readState is not Interactive
			IfxTrace.FncEntry(268);
			bool Result = false;
			if (_readState == ReadState.Interactive) {
				// Index -1 is what NodeType reports as the element.
				_currentAttributeIndex = -1;
				_onAttributeValue = false;
				Result = true;
			}
			IfxTrace.FncRetcode(268, Result);
			return Result;
		}
		
		public override string ReadInnerXml()
		{
		    IfxTrace.FncEntry(267);
			if (_readState != ReadState.Interactive) {
				IfxTrace.FncRetcode(267);
				return null;
			}
			else {
				IfxTrace.FncRetcode(267);
				return "";
			}
		}
		
		public override string ReadOuterXml()
		{
			IfxTrace.FncEntry(266);
			if (_readState != ReadState.Interactive) {
				IfxTrace.FncRetcode(266);
				return null;
			}
			else {
				IfxTrace.FncRetcode(266);
				return "";
			}
		}
		
		public override string ReadString()
		{
			IfxTrace.FncEntry(265);
			if (_readState != ReadState.Interactive) {
				IfxTrace.FncRetcode(265);
				return null;
			}
			else {
				IfxTrace.FncRetcode(265);
				// Returns the current node's Value, which a subclass may override.
				return Value;
			}
		}
		
		public override string LookupNamespace(string prefix)
		{
			IfxTrace.FncEntry(261);
			IfxTrace.FncRetcode(261);
			throw new NotImplementedException();
		}
		
		public override bool ReadAttributeValue()
		{
			bool Result = false;
			IfxTrace.FncEntry(259);
			// On an attribute, moves once onto its value: a text node whose Value is the attribute's.
			if (_currentAttributeIndex >= 0 && !_onAttributeValue) {
				// A second call on the same attribute returns false. On an element, at index -1,
				// nothing moves.
				_onAttributeValue = true;
				Result = true;
			}
			IfxTrace.FncRetcode(259, Result);
			return Result;
		}
		
		public override void ResolveEntity()
		{
			IfxTrace.FncEntry(258);
			IfxTrace.FncRetcode(258);
			throw new NotImplementedException();
		}
	}
}
