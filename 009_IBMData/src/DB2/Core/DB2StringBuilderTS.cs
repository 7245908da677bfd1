/*
 * Builds one text line whose front carries a "| " marker for each nesting level, plus one it
 * starts with. Indent and UnIndent move a depth counter and add or cut a marker together. ToString
 * can put a tick count first when the shared flag is set.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace IBM.Data.DB2
{
    class DB2StringBuilderTS
    {
        StringBuilder sb;
        /// <summary>
        /// Static, so setting it changes ToString output for every instance at once.
        /// </summary>
        internal static bool bTS = false;
        internal int indentDepth = 0;
        const String szIndent = "| ";

        internal DB2StringBuilderTS()
        {
            // Depth zero already holds one marker, so indentDepth counts only the levels added
            // after it.
            sb = new StringBuilder(szIndent);
            indentDepth = 0;
        }

        internal void Indent()
        {
            ++indentDepth;
            sb.Append(szIndent);
        }

        internal void UnIndent()
        {
            --indentDepth;
            if (indentDepth < 0)
                indentDepth = 0;

            // Cuts the last two characters. A buffer shorter than that is cleared instead, since
            // Remove would throw on a negative start index.
            if (sb.Length < szIndent.Length)
                sb.Length = 0;
            else
                sb.Remove(sb.Length - szIndent.Length, szIndent.Length);
        }

        internal void Append(String szData)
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
        
        internal int Length
        {
            get
            {
                return sb.Length;
            }
        }

        public override String ToString()
        {
            if (!bTS)
                return sb.ToString();
            else
                return DateTime.Now.Ticks.ToString() + " " + sb.ToString();
        }
    }
}
