/*
 * Runs a query through the connection passed to the constructor and loads the XML reader that the
 * command returns into an XPathDocument, an in-memory read-only tree. FillSQL builds an IfxCommand
 * for this, and InternalMethod1 builds an InternalClass1 and returns the document through an out
 * parameter. Both methods close the reader after loading, whether the load succeeds or throws.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using IBM.Data.Prireria;

namespace IBM.Data.Prireria
{
	public sealed class IfxXmlAdapter
	{
		/// <summary>
		/// Set once by the constructor and shared by both query methods. Each call creates its own
		/// command on it.
		/// </summary>
		private IfxConnection _conn;

		//
		// constructor
		//
		public IfxXmlAdapter(IfxConnection conn)
		{
			if (IfxTrace.IsTraceOn()) {
				IfxTrace.PDEntry(446824906u);
			}
			_conn = conn;
			if (IfxTrace.IsTraceOn()) {
				IfxTrace.PDExit(446824906u, 0, 0ul);
			}
		}

		//
		// public methods
		//
		public XPathDocument FillSQL(String command)
		{
			if (IfxTrace.IsTraceOn()) {
				IfxTrace.PDEntry(446824907u);
			}
			IfxCommand      cmd = null;
			XmlReader       xr = null;
			XPathDocument   xpd = null;
			
			cmd = _conn.CreateCommand();
			cmd.CommandText = command;
			
			// The XML reader is consumed fully by XPathDocument; the command and reader are
			// closed once it has been loaded.
			try {
				xr = cmd.ExecuteXmlReader();
				xpd = new XPathDocument(xr);
			} finally {
				if (xr != null) {
					xr.Close();
				}
				cmd.Dispose();
			}
			if (IfxTrace.IsTraceOn()) {
				IfxTrace.PDExit(446824907u, 0, 0ul);
			}
			return xpd;
		}
		
		public void InternalMethod1(out XPathDocument xpd, string xquery)
		{
			if (IfxTrace.IsTraceOn()) {
				IfxTrace.PDEntry1(446825106u, 6u, 0, xquery);
			}
			// Unlike FillSQL, this method opens the reader outside the try, so only a failed load,
			// not a failed execute, reaches the finally.
			InternalClass1 cmd = new InternalClass1(_conn);
			cmd.CommandText	= xquery;
			XmlReader xr = cmd.ExecuteXmlReader();
			try {
				xpd = new XPathDocument(xr);
			} finally {
				xr.Close();
			}
			if (IfxTrace.IsTraceOn()) {
				IfxTrace.PDExit(446825106u, 0, 0ul);
			}
		}
	}
}
