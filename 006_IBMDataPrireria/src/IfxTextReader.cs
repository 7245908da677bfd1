using System;
using System.IO;

namespace IBM.Data.Prireria
{
  /// <summary>
  /// Text of a character column (or of a parameter value) for an XML reader. As IfxStream does
  /// for bytes, a reader's root tags, when set, wrap the text: an XML declaration ("&lt;?" to "?&gt;")
  /// stays first, then the start tag, the rest of the text and the end tag. The column is read on
  /// the first read; closing closes the data reader when bCloseDR was given.
  /// </summary>
  internal sealed class IfxTextReader : TextReader
  {
    private IfxDataReader m_datareader;
    private readonly int m_iCol;
    private readonly bool m_bCloseDataReader;
    private string m_value;
    private StringReader m_text;

    internal IfxTextReader(IfxDataReader reader, int column, bool bCloseDR)
    {
      if (column < 0 || column >= reader.FieldCount)
      {
        throw ADP.IndexOutOfRange(column);
      }
      m_datareader = reader;
      m_iCol = column;
      m_bCloseDataReader = bCloseDR;
    }

    internal IfxTextReader(object value)
    {
      char[] chars = value as char[];
      m_value = (chars != null) ? new string(chars) : Convert.ToString(value);
    }

    private StringReader Text
    {
      get
      {
        if (m_text == null)
        {
          string text = m_value;
          if (m_datareader != null)
          {
            text = m_datareader.GetString(m_iCol);
            if (m_datareader.RootTagStart != null && m_datareader.RootTagEnd != null)
            {
              int declEnd = text.StartsWith("<?", StringComparison.Ordinal) ? text.IndexOf("?>", StringComparison.Ordinal) : -1;
              int split = (declEnd < 0) ? 0 : declEnd + 2;
              text = text.Substring(0, split) + m_datareader.RootTagStart + text.Substring(split) + m_datareader.RootTagEnd;
            }
          }
          m_text = new StringReader(text);
        }
        return m_text;
      }
    }

    public override int Peek()
    {
      return Text.Peek();
    }

    public override int Read()
    {
      return Text.Read();
    }

    public override int Read(char[] buffer, int index, int count)
    {
      return Text.Read(buffer, index, count);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && m_bCloseDataReader && m_datareader != null)
      {
        m_datareader.Close();
        m_datareader = null;
      }
      base.Dispose(disposing);
    }
  }
}
