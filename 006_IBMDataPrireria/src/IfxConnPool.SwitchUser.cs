using System;
using System.Security;

namespace IBM.Data.Prireria
{
    public sealed partial class IfxConnPool
    {
        /// <summary>
        /// Switches a trusted connection to the end user of the connection string. The user and
        /// password are stored on the wrapper first; Open compares them on later reuse to decide
        /// whether another switch is needed.
        /// </summary>
        [SecuritySafeCritical]
        internal unsafe void SwitchUser(IfxConnWrapper pConn, IfxConnection conn)
        {
            Ifx32.RETCODE returnCode = Ifx32.RETCODE.SUCCESS;
            string userid = conn._connSettings._szTrustedUid;
            string connSettingsPwd = conn._connSettings._szTrustedPwd;
            pConn._szTCEndUserUID = userid;
            pConn._szTCEndUserPwd = connSettingsPwd;
            fixed (char* chPtr = userid)
                returnCode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLSetConnectAttrW(pConn._hDbc, (int)Ifx32.SQL_ATTR.TRUSTED_CONTEXT_USERID, new IntPtr((void*)chPtr), userid.Length * 2);
            if (returnCode != Ifx32.RETCODE.SUCCESS)
                conn.HandleError(pConn._hDbc, Ifx32.SQL_HANDLE.DBC, returnCode);
            if (connSettingsPwd != null && connSettingsPwd.Length > 0)
            {
                if (conn._connSettings._bConnStrPwdEncrypt)
                {
                    // An encrypted password is decrypted and loses one trailing ';' when it is
                    // longer than one character, e.g. "abc;" becomes "abc".
                    connSettingsPwd = IfxConnPool.DecryptString(connSettingsPwd);
                    if (connSettingsPwd.EndsWith(";") && connSettingsPwd.Length > 1)
                        connSettingsPwd = connSettingsPwd.Substring(0, connSettingsPwd.Length - 1);
                }
                fixed (char* chPtr = connSettingsPwd)
                    returnCode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLSetConnectAttrW(pConn._hDbc, (int)Ifx32.SQL_ATTR.TRUSTED_CONTEXT_PASSWORD, new IntPtr((void*)chPtr), connSettingsPwd.Length * 2);
                if (returnCode != Ifx32.RETCODE.SUCCESS)
                    conn.HandleError(pConn._hDbc, Ifx32.SQL_HANDLE.DBC, returnCode);
            }
            conn._UserId = userid;
        }
    }

    // Quote behavior of IfxCommandBuilder.QuoteIdentifier: 0 quotes; IfxConnPool.SetQuoteIgnore
    // sets another value to return names unquoted.
    internal enum IfxQuoteBehavior
    {
        AllBehaviors = 0
    }

    // Offsets in the native statement list that DBCWrapper keeps: the list head holds the first
    // link; a link holds the next link, the back pointer and the statement handle.
    internal enum IfxStmtList
    {
        pFront = 0
    }

    internal enum IfxDataLink
    {
        pNext = 0,
        pPrev = 8,
        oValue = 16
    }
}
