/*
 * Wraps an IfxStream or an IfxTextReader in an XmlTextReader. Both constructors set XmlResolver to
 * null, so external DTDs and entities are not fetched during parsing. The finalizer only emits
 * trace entry and exit.
 */
using System.Xml;
using System.Xml.Serialization;
using IBM.Data.Prireria;
namespace IBM.Data.Prireria {
  internal sealed class IfxXmlTextReader : XmlTextReader
  {
    internal IfxXmlTextReader(IfxStream stream) : base(stream)
    {
      if (IfxTrace.IsTraceOn()) {
        IfxTrace.PDEntry(446824741u);
      }
      XmlResolver = null;
      if (IfxTrace.IsTraceOn()) {
        IfxTrace.PDExit(446824741u, 0, 0ul);
      }
    }

    internal IfxXmlTextReader(IfxTextReader treader) : base(treader)
    {
      if (IfxTrace.IsTraceOn()) {
        IfxTrace.PDEntry(446824742u);
      }
      XmlResolver = null;
      if (IfxTrace.IsTraceOn()) {
        IfxTrace.PDExit(446824742u, 0, 0ul);
      }
    }

    ~IfxXmlTextReader()
    {
      if (IfxTrace.IsTraceOn()) {
        IfxTrace.PDEntry(446824743u);
      }
      if (IfxTrace.IsTraceOn()) {
        IfxTrace.PDExit(446824743u, 0, 0ul);
      }
    }
  }
}
