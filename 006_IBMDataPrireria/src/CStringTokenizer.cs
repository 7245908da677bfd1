using System;

namespace IBM.Data
{
    /// <summary>
    /// Splits SQL text into tokens for the data readers' GetTableNameFromCommandText: words (letters,
    /// digits and _ $ # @ .), and every other non-blank character as a token of its own. Blanks
    /// separate tokens. The text between two double quotes comes back as one token, blanks kept.
    /// </summary>
    internal sealed class CStringTokenizer
    {
        private string m_statement = String.Empty;
        private int m_position;
        private bool m_inQuote;

        internal string Statement
        {
            get { return m_statement; }
            set
            {
                m_statement = (value == null) ? String.Empty : value;
                m_position = 0;
                m_inQuote = false;
            }
        }

        // Index just after the last token taken.
        internal int CurrentPosition
        {
            get { return m_position; }
        }

        /// <summary>
        /// True when the first token of the statement is the word; the position is then just after
        /// it, otherwise at the start.
        /// </summary>
        internal bool StartsWith(string word, bool ignoreCase)
        {
            m_position = 0;
            m_inQuote = false;
            string token = NextToken();
            if (token != null && String.Compare(token, word, ignoreCase, System.Globalization.CultureInfo.InvariantCulture) == 0)
            {
                return true;
            }
            m_position = 0;
            m_inQuote = false;
            return false;
        }

        /// <summary>
        /// Looks for the word from the current position on. Returns the index where it starts and
        /// leaves the position just after it; returns -1 and keeps the position when it is absent.
        /// </summary>
        internal int FindTokenIndex(string word, bool ignoreCase)
        {
            int savedPosition = m_position;
            bool savedInQuote = m_inQuote;
            string token;
            while ((token = NextToken()) != null)
            {
                if (!m_inQuote && String.Compare(token, word, ignoreCase, System.Globalization.CultureInfo.InvariantCulture) == 0)
                {
                    return m_position - token.Length;
                }
            }
            m_position = savedPosition;
            m_inQuote = savedInQuote;
            return -1;
        }

        // The next token, or null at the end of the statement.
        internal string NextToken()
        {
            int length = m_statement.Length;
            if (m_inQuote && m_position < length && m_statement[m_position] != '"')
            {
                int end = m_statement.IndexOf('"', m_position);
                if (end < 0)
                {
                    end = length;
                }
                string quoted = m_statement.Substring(m_position, end - m_position);
                m_position = end;
                return quoted;
            }
            while (m_position < length && Char.IsWhiteSpace(m_statement[m_position]))
            {
                m_position++;
            }
            if (m_position >= length)
            {
                return null;
            }
            int start = m_position;
            if (IsWordChar(m_statement[m_position]))
            {
                while (m_position < length && IsWordChar(m_statement[m_position]))
                {
                    m_position++;
                }
            }
            else
            {
                if (m_statement[m_position] == '"')
                {
                    m_inQuote = !m_inQuote;
                }
                m_position++;
            }
            return m_statement.Substring(start, m_position - start);
        }

        private static bool IsWordChar(char c)
        {
            return Char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '#' || c == '@' || c == '.';
        }
    }
}
