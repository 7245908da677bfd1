using System;
using System.Xml;

namespace IBM.Data.DB2
{
  // This class encapsulates the construct xquery followed by the user query passed
  // to the connection object associated with this command object. It basically makes an
  // embedded command object and executes it to return a DB2 XmlReader.The commandtype associated with
  // xQuery is xQuery and xPath. xQuery is the default type. This CommandType can be specified using
  // the CommandType property
  public sealed class DB2XmlCommand
  {
    string _xmlText;
    DB2Command _cmd;

    // CTOR for XmlCommand
    public DB2XmlCommand(DB2Connection connection)
    {
      DB2Trace.FncEntry(298);
      GC.SuppressFinalize(this);
      // The inner command starts with empty text, so executing before CommandText is set sends
      // empty text.
      _cmd = new DB2Command(String.Empty, connection);
      DB2Trace.FncRetcode(298);
    }

    DB2XmlCommandType xmlcommandType = DB2XmlCommandType.XQuery;
    public DB2XmlCommandType CommandType
    {
      get
      {
        return xmlcommandType;
      }
      set
      {
        // Any value other than XQuery or XPath throws, unless it already equals the current type.
        if (xmlcommandType != value)
        {
          switch (value)
          {
            case DB2XmlCommandType.XQuery:
            case DB2XmlCommandType.XPath:
              xmlcommandType = value;
              break;
            default:
              throw ODC.InvalidXmlCommandType(value);
          }
        }
      }
    }
    // Get or set the command text of the command object.
    public string CommandText
    {
      get
      {
        DB2Trace.FncEntry(300);
        DB2Trace.FncRetcode(300);
        // Unset or null text reads back as an empty string, while the inner command keeps "xquery
        // " plus the raw value.
        return (_xmlText != null) ? _xmlText : String.Empty;
      }
      set
      {
        DB2Trace.FncEntry(301);
        // Assigning the same text again is a no-op, so the inner command is not rewritten.
        if (_xmlText != value)
        {
          DB2Trace.FncData(301, 10, value);
          _xmlText = value;
          // The inner command always gets the "xquery " prefix, even when CommandType is XPath;
          // CommandType is never read here.
          _cmd.CommandText = "xquery " + value;
        }
        DB2Trace.FncRetcode(301);
      }
    }//end of commandText

    public XmlReader ExecuteXmlReader()
    {
      return _cmd.ExecuteXmlReader();
    }
  }//end of class XmlCommand
}
