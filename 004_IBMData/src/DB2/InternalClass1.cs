/*
 * Runs XQuery statements through a DB2Command that is created for the given connection and flagged
 * as an XML command. CommandText keeps the caller's query and gives the command the same text
 * prefixed with "xquery ". RootTag is stored on the command itself. The two execute methods
 * forward to the command and return its reader or stream.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.ComponentModel.Design;
using Microsoft.Win32;
using System.Security.Permissions;
using System.Data.Common;
using System.Runtime.CompilerServices;

namespace IBM.Data.DB2
{
  /// <include file='CoreExport.doc.xml' path='docs/members[@name="InternalClass1"]/InternalClass1/*'/>
  public sealed class InternalClass1
  {
    /// <summary>
    /// Prefix added by the CommandText setter; its trailing space separates it from the query.
    /// </summary>
    private const String XQUERY = "xquery ";
    /// <summary>
    /// The query as the caller gave it, without the prefix. It is null until first set and reads
    /// back as empty.
    /// </summary>
    private String m_xqueryText;
    private DB2Command m_cmd;

    /// <include file='CoreExport.doc.xml' path='docs/members[@name="InternalClass1"]/InternalClass1/ctor/*'/>
    public InternalClass1 (DB2Connection connection)
    {
      bool Tracing = DB2Trace.IsTraceOn ();
      UInt64 TraceCookie = 0;
      if (Tracing)
        DB2Trace.PDEntry (446890282u);
      // Create the actual CommandClass object which will be used to
      // execute the queries.
      m_cmd = new DB2Command ("", connection);
      // Indicate that this command is actually an XML command.
      m_cmd._bIsXmlCommand = true;

      if (Tracing)
        DB2Trace.PDExit (446890282u, 0, TraceCookie);
    }

    /// <include file='CoreExport.doc.xml' path='docs/members[@name="InternalClass1"]/CommandText/*'/>
    public String CommandText
    {
      get
      {
        bool Tracing = DB2Trace.IsTraceOn ();
        UInt64 TraceCookie = 0;
        if (Tracing)
          DB2Trace.PDEntry (446890284u);
        if (Tracing)
          DB2Trace.PDExit (446890284u, 0, TraceCookie);
        return m_xqueryText == null ? String.Empty : m_xqueryText;
      }
      set
      {
        bool Tracing = DB2Trace.IsTraceOn ();
        UInt64 TraceCookie = 0;
        if (Tracing)
          DB2Trace.PDEntry1 (446890285u, 5u, 0, value);
        // Rejects text that already begins with XQUERY in any letter case, such as 'xquery for
        // ...' or 'XQueryX', because the setter adds the prefix itself.
        if (value != null && value.ToUpper().StartsWith ("XQUERY"))
        {
          if (Tracing)
            TraceCookie |= 0x1;
          throw ADP.InvalidXmlCommandText (value);
        }
        // Null or empty text throws here; null reaches this check because the one above skips it.
        if (value == null || value == "")
        {
          if (Tracing)
            TraceCookie |= 0x2;
          throw ADP.CommandTextRequired ("ExecuteXmlReader");
        }
        // An unchanged value leaves the command alone. Otherwise 'for $i in (1,2) return $i'
        // becomes 'xquery for $i in (1,2) return $i' on the command.
        if (m_xqueryText != value)
        {
          m_xqueryText = value;
          m_cmd.CommandText = XQUERY + value;
        }
        if (Tracing)
          DB2Trace.PDExit (446890285u, 0, TraceCookie);
      }
    }

    /// <include file='CoreExport.doc.xml' path='docs/members[@name="InternalClass1"]/RootTag/*'/>
    public String RootTag
    {
      get
      {
        bool Tracing = DB2Trace.IsTraceOn ();
        UInt64 TraceCookie = 0;
        if (Tracing)
          DB2Trace.PDEntry (446890377u);
        if (Tracing)
          DB2Trace.PDExit (446890377u, 0, TraceCookie);
        // A null tag on the command reads back as empty.
        return m_cmd._xmlRoot == null ? String.Empty : m_cmd._xmlRoot;
      }
      set
      {
        bool Tracing = DB2Trace.IsTraceOn ();
        UInt64 TraceCookie = 0;
        if (Tracing)
          DB2Trace.PDEntry1 (446890378u, 5u, 0, value);
        // Null and empty are stored as given. Any other value containing '<' or '>' throws, so the
        // tag must be a bare name such as 'rows'.
        if (value != null && value != String.Empty)
          if (value.IndexOf ("<") != -1 || value.IndexOf (">") != -1)
        {
          if (Tracing)
            TraceCookie |= 0x1;
          throw ADP.InvalidRootTag (value);
        }
        m_cmd._xmlRoot = value;
        if (Tracing)
          DB2Trace.PDExit (446890378u, 0, TraceCookie);
      }
    }
    
    /// <include file='CoreExport.doc.xml' path='docs/members[@name="InternalClass1"]/ExecuteXmlReader/*'/>
    public XmlReader ExecuteXmlReader()
    {
      bool Tracing = DB2Trace.IsTraceOn ();
      UInt64 TraceCookie = 0;
      if (Tracing)
        DB2Trace.PDEntry (446890379u);
      // Execution and its errors belong to the command; this method adds only tracing around the
      // call.
      XmlReader reader = m_cmd.ExecuteXmlReader();
      
      if (Tracing)
        DB2Trace.PDExit (446890379u, 0, TraceCookie);
      return reader;
    }
    
    /// <include file='CoreExport.doc.xml' path='docs/members[@name="InternalClass1"]/ExecuteStream/*'/>
    public Stream ExecuteStream()
    {
      bool Tracing = DB2Trace.IsTraceOn ();
      UInt64 TraceCookie = 0;
      if (Tracing)
        DB2Trace.PDEntry (446890388u);
      Stream stream = m_cmd.ExecuteStream();

      if (Tracing)
        DB2Trace.PDExit (446890388u, 0, TraceCookie);
      return stream;
    }
  }
}
