/*
 * Builds an indented text line: each Indent adds one "| " marker to the buffer and raises
 * indentDepth, and each UnIndent removes one marker and lowers it. When the static bTS flag is
 * set, ToString puts the current tick count in front of the text.
 */
using System;
using System.Text;

namespace IBM.Data.Db2
{
    internal class DB2StringBuilderTS
    {
        private StringBuilder sb;

        internal static bool bTS = false;

        internal int indentDepth;
        private const string szIndent = "| ";

        internal DB2StringBuilderTS()
        {
            // The buffer starts with one marker, so depth zero already has a single "| " prefix.
            sb = new StringBuilder(szIndent);
            indentDepth = 0;
        }

        internal void Indent()
        {
            indentDepth++; sb.Append(szIndent);
        }

        internal void UnIndent()
        {
            indentDepth--;
            if (indentDepth < 0) indentDepth = 0;
            if (sb.Length < szIndent.Length)
            {
                sb.Length = 0;
            }
            else
            {
                // Takes the last marker's characters off the end, which only matches Indent if
                // nothing was appended since then.
                sb.Remove(sb.Length - szIndent.Length, szIndent.Length);
            }
        }

        internal void Append(string szData)
        {
            sb.Append(szData);
        }

        internal void Remove(int iStart, int iLen)
        {
            sb.Remove(iStart, iLen);
        }

        internal int CallDepth()
        {
            return indentDepth;
        }

        internal int Length { get { return sb.Length + (bTS ? DateTime.Now.Ticks.ToString().Length : 0); } }

        public override string ToString()
        {
            if (false == bTS) return sb.ToString();
            return (DateTime.Now.Ticks.ToString() + " " + sb.ToString());
        }
    }
}
