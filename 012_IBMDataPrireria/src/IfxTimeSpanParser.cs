/*
 * Turns "h:m" or "h:m:s" text into a TimeSpan.
 */
using System;
using System.Data.Common;
using System.Security.Permissions;
using IBM.Data.Common;

namespace IBM.Data.Prireria
{
    internal sealed class IfxTimeSpanParser
    {
        internal static System.TimeSpan Parse(string szTime)
        {
            int nColon = szTime.IndexOf(':');

            // Without a colon there is no hour field, so the error from ADP.InvalidCast is thrown.
            if (nColon < 0)
            {
                throw ADP.InvalidCast() ;
            }

            // hh:mm:ss
            int hour =  Int32.Parse(szTime.Substring(0, nColon));
            int min  =  0;
            int sec  =  0;

            int nNextColon = szTime.IndexOf(':', nColon+1);

            if (nNextColon < 0)
            {
                // With only one colon, the rest is minutes and seconds stay zero.
                min = Int32.Parse(szTime.Substring(nColon+1, szTime.Length-(nColon+1)));
            }
            else
            {
                min = Int32.Parse(szTime.Substring(nColon+1, nNextColon-(nColon+1)));
                // A third colon stays in this text, so Int32.Parse throws.
                sec = Int32.Parse(szTime.Substring(nNextColon+1, szTime.Length-(nNextColon+1)));
            }


            // Fields are not range-checked: "1:90" becomes 02:30:00.
            return new System.TimeSpan(hour, min, sec) ;
        }
    }
}
