using System;
using System.Xml;
using System.IO;
using Thread = System.Threading.Thread;
using IBM.Data.Prireria;

namespace IBM.Data.Prireria
{
    // 
    // Abstract: 
    //
    // Internal class used to handle XML command-related functionality within the
    // IBMDataPrireria provider.
    //
	//************************************************************************

	/// <include file='doc\InternalClass1.uex' path='docs/doc[@for="InternalClass1"]/*' />
  public sealed class InternalClass1
  {
	// constant string that identifies the xquery command
	private const string XQUERY = "xquery ";

	// the xquery text itself
	private string m_xqueryText;

	// the actual ifxcommand object
	private IfxCommand m_cmd;
	//***********************************************************
	//***********************************************************

	/// <include file='doc\InternalClass1.uex' path='docs/doc[@for="InternalClass1.InternalClass1"]/*' />
	public InternalClass1(IfxConnection connection)
	{
	    bool bTracing = (IfxTrace.IsTraceOn ());
	    UInt64 DataToTrace = 0;
	    if (bTracing)
		IfxTrace.PDEntry (446890284u);

	    // init a command object we'll need later
	    m_cmd = new IfxCommand ("", connection);

	    // xml wrapper needs to mark its command as special so we can play
	    // with the properties 
	    m_cmd._bIsXmlCommand = true;

	    if (bTracing)
		IfxTrace.PDExit (446890284u, 0, (UInt64) (DataToTrace));
	}
	//***********************************************************
	//***********************************************************

	/// <include file='doc\InternalClass1.uex' path='docs/doc[@for="InternalClass1.CommandText"]/*' />
	public string CommandText
	{
	    get
	    {
		bool bTracing = (IfxTrace.IsTraceOn ());
		UInt64 DataToTrace = 0;
		if (bTracing)
		    IfxTrace.PDEntry (446890286u);
		if (bTracing)
		    IfxTrace.PDExit (446890286u, 0, (UInt64) (DataToTrace));
		// Never returns null, so callers see an empty string before any query text has been set.
		return m_xqueryText != null ? m_xqueryText : String.Empty;
	    }
	    set
	    {
		bool bTracing = (IfxTrace.IsTraceOn ());
		UInt64 DataToTrace = 0;
		if (bTracing)
		    IfxTrace.PDEntry1 (446890287u,
		    		   6u, 0, (object) value);

		// make sure the user doesnt pass an xquery statement..
		if (value != null && value.ToUpper ().StartsWith ("XQUERY"))
		  {
		      // Bit 1 marks rejected query text. Bit 2 below marks missing text. Neither bit
		      // reaches PDExit, because the throw skips it.
		      if (bTracing)
			  DataToTrace |= 1;
		      // This check runs before the empty check, and the ToUpper comparison makes it
		      // case-insensitive, so "xquery ..." and "XQuery ..." are both refused. The keyword
		      // is added later by this setter, and accepting it here would give a doubled prefix.
		      throw (ADP.InvalidXmlCommandText (value));
		  }
		else if (value == null || value == "")
		  {
		      if (bTracing)
			  DataToTrace |= 2;
		      // Null and "" both land here. A null value passes the first check because it is
		      // null-guarded.
		      throw (ADP.CommandTextRequired ("ExecuteXmlReader"));
		  }
		else
		  {
		      // create the full xml statement..
		      if (m_xqueryText != value)
			{
			    // Assigning the same text again leaves the command untouched.
			    m_xqueryText = value;
			    // The stored text and the command text always differ by the prefix. For example,
			    // "for $x in ..." becomes "xquery for $x in ...".
			    m_cmd.CommandText = XQUERY + value;
			}
		  }
		if (bTracing)
		    IfxTrace.PDExit (446890287u, 0, (UInt64) (DataToTrace));
	    }
	}
	//***********************************************************
	//***********************************************************

	/// <include file='doc\InternalClass1.uex' path='docs/doc[@for="InternalClass1.RootTag"]/*' />
	public string RootTag
	{
	    get
	    {
		bool bTracing = (IfxTrace.IsTraceOn ());
		UInt64 DataToTrace = 0;
		if (bTracing)
		    IfxTrace.PDEntry (446890379u);
		if (bTracing)
		    IfxTrace.PDExit (446890379u, 0, (UInt64) (DataToTrace));
		// Never returns null, because the command may hold a null root.
		return m_cmd._xmlRoot != null ? m_cmd._xmlRoot : String.Empty;
	    }
	    set
	    {
		bool bTracing = (IfxTrace.IsTraceOn ());
		UInt64 DataToTrace = 0;
		if (bTracing)
		    IfxTrace.PDEntry1 (446890380u,
		    		   6u, 0, (object) value);

		// Null or empty skips validation and is stored as is, which clears the root tag.
		if (value != null && value != String.Empty)
		  {
		      // Only the bare tag name is accepted. "root" passes, while "<root>" or "root>"
		      // throws.
		      if (value.IndexOf ("<") != -1 || value.IndexOf (">") != -1)
			{
			    if (bTracing)
				DataToTrace |= 1;
			    throw (ADP.InvalidRootTag (value));
			}
		  }

		// The root is kept on the command itself, so the execute calls read it from there.
		m_cmd._xmlRoot = value;
		if (bTracing)
		    IfxTrace.PDExit (446890380u, 0, (UInt64) (DataToTrace));
	    }
	}
	//***********************************************************
	//***********************************************************

	/// <include file='doc\InternalClass1.uex' path='docs/doc[@for="InternalClass1.ExecuteXmlReader"]/*' />
	public System.Xml.XmlReader ExecuteXmlReader()
	{
	    bool bTracing = (IfxTrace.IsTraceOn ());
	    UInt64 DataToTrace = 0;
	    if (bTracing)
		IfxTrace.PDEntry (446890381u);

	    // just send this to the command object.. it'll take it from there..
	    System.Xml.XmlReader ret = m_cmd.ExecuteXmlReader();

	    if (bTracing)
		IfxTrace.PDExit (446890381u, 0, (UInt64) (DataToTrace));
	    return ret;
	}
	//***********************************************************
	//***********************************************************

	/// <include file='doc\InternalClass1.uex' path='docs/doc[@for="InternalClass1.ExecuteStream"]/*' />
	public System.IO.Stream ExecuteStream()
	{
	    bool bTracing = (IfxTrace.IsTraceOn ());
	    UInt64 DataToTrace = 0;
	    if (bTracing)
		IfxTrace.PDEntry (446890390u);

	    System.IO.Stream ret = m_cmd.ExecuteStream();

	    if (bTracing)
		IfxTrace.PDExit (446890390u, 0, (UInt64) (DataToTrace));
	    return ret;
	}
	//***********************************************************

    } //class InternalClass1

} //namespace IBM.Data.Prireria
