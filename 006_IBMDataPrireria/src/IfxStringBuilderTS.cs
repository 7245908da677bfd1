/*
 * Accumulates text in a StringBuilder through Append and Remove, and ToString returns it, prefixed
 * with the current DateTime.Now tick count whenever the static flag bTS is set.
 */
using System;
using System.Text;

namespace IBM.Data.Prireria
{
    internal class IfxStringBuilderTS
    {
        StringBuilder sb;
        /// <summary>
        /// Static, so setting it changes ToString output for every instance at once.
        /// </summary>
        internal static bool bTS;

        internal IfxStringBuilderTS(string szInit)
        {
            sb = new StringBuilder(szInit);
        }

        internal void Append(string szData)
        {
            sb.Append(szData);
        }

        internal void Remove(int iStart, int iLen)
        {
            sb.Remove(iStart, iLen);
        }

        internal int Length
        {
            get
            {
                return sb.Length;
            }
        }

        override public string ToString()
        {
            if (!bTS)
            {
                return sb.ToString();
            }
            else
            {
                // Ticks are joined with no separator, and Length does not count this prefix.
                return DateTime.Now.Ticks + sb.ToString();
            }
        }

    }
}
