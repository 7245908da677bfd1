/*
 * The declarative form of DB2Permission: the security runtime reads the attribute, and
 * CreatePermission maps its Unrestricted flag to an unrestricted or None permission.
 */
namespace IBM.Data.DB2
{
    using System;
    using System.Security;
    using System.Security.Permissions;

    /// <include file='../../Common/include/IBM.Data.DB2/doc.DB2PermissionAttribute.xml' path='docs/members[@name="DB2PermissionAttribute"]/DB2PermissionAttribute/*'/>
    [Serializable]
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = true, Inherited = false)]
    public sealed class DB2PermissionAttribute : CodeAccessSecurityAttribute
    {
        public DB2PermissionAttribute(SecurityAction action)
        :base(action)
        {

        }

        public override IPermission CreatePermission()
        {
            // The SecurityAction given to the constructor is kept by the base class; only
            // Unrestricted decides the permission state.
            DB2Permission permit = new DB2Permission(((base.Unrestricted) ? PermissionState.Unrestricted : PermissionState.None));
            return permit;
        }
    }
}
