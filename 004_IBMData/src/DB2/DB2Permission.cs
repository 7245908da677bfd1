/*
 * A code-access permission with two states, unrestricted or none, held in one bool. Copy, Union
 * and Intersect build their results through CreateInstance and set the flag, and IsSubsetOf
 * compares flags. ToXml and FromXml carry the flag in an IPermission element with class, version
 * and Unrestricted attributes.
 */
namespace IBM.Data.DB2
{
    using System;
    using System.Security;
    using System.Security.Permissions;

    /**
     * DB2Permission
     */
    [Serializable]
    public sealed class DB2Permission : CodeAccessPermission, IUnrestrictedPermission
    {
        /// <summary>
        /// false stands for PermissionState.None, which the parameterless constructor leaves in
        /// place.
        /// </summary>
        private bool isUnrestricted = false;

        /**
         * DB2Permission
         */
        public DB2Permission()
        {
        }

        /**
         * Constructor
         * @param state state
         */
        public DB2Permission(PermissionState state)
        :base()
        {
            // Any PermissionState other than Unrestricted or None is rejected.
            if (state == PermissionState.Unrestricted)
                isUnrestricted = true;
            else if (state == PermissionState.None)
                isUnrestricted = false;
            else
                throw ADP.Argument("state");        
        }

        /**
         * Copy
         * @returns  IPermission 
         */
        public override IPermission Copy()
        {
            DB2Permission permission = this.CreateInstance();
            permission.isUnrestricted = this.isUnrestricted;
            return permission;
        }

        /**
         * CreateInstance
         * @returns  DB2Permission
         */
        internal DB2Permission CreateInstance()
        {
            return new DB2Permission();
        }

        /**
         * Intersect
         * @param target IPermission
         * @returns IPermission
         */
        override public IPermission Intersect(IPermission target)
        {
            // Intersecting with null gives null; a permission of another type throws.
            if (target == null)
            {
                return null;
            }
            else if (target.GetType() != this.GetType())
            {
                throw ADP.Argument("target");
            }

            DB2Permission perm = (DB2Permission)target;
            // Unrestricted intersected with X is X, so the target is copied; a None permission
            // gives None whatever the target is.
            if (this.IsUnrestricted())
                return perm.Copy();
            return this.Copy();
        }

        /**
         * IsSubsetOf
         * @param target IPermission
         * @returns bool 
         */
        override public bool IsSubsetOf(IPermission target)
        {
            if (target == null)
            {
                return !this.IsUnrestricted();
            }
            else if (target.GetType() != this.GetType())
            {
                throw ADP.WrongType(this.GetType());
            }

            // None is a subset of anything; unrestricted is a subset only of unrestricted. A null
            // target counts as empty, so only None is a subset of it.
            bool result = ((DB2Permission)target).IsUnrestricted() || (!this.IsUnrestricted());
            return result;
        }

        /**
         * IsUnrestricted
         * @returns bool
         */
        public bool IsUnrestricted()
        {
            return isUnrestricted;
        }

        /**
         * Union
         * @param target IPermission
         * @returns IPermission
         */
        override public IPermission Union(IPermission target)
        {
            // A union with null equals this permission, so a copy is returned.
            if (target == null)
            {
                return this.Copy();
            }
            else if (target.GetType() != this.GetType())
            {
                throw ADP.Argument("target");
            }
            DB2Permission perm = (DB2Permission)target;
            DB2Permission instance = this.CreateInstance();
            // The result is unrestricted if either side is.
            instance.isUnrestricted = this.IsUnrestricted() || perm.IsUnrestricted();
            return instance;
        }

        /// <include file='../../Common/include/IBM.Data.DB2/doc.DB2Permission.xml' path='docs/members[@name="DB2Permission"]/FromXml/*'/>
        override public void FromXml(SecurityElement securityElement)
        {
            if (null == securityElement)
            {
                throw ADP.ArgumentNull("securityElement");
            }
            string tag = securityElement.Tag;
            // Both the Permission and IPermission tags are accepted; a version attribute, when
            // present, must equal _VersionNumber.
            if (!tag.Equals(XmlStr._Permission) && !tag.Equals(XmlStr._IPermission))
            {
                throw ADP.NotAPermissionElement();
            }
            string version = securityElement.Attribute(XmlStr._Version);
            if ((null != version) && !version.Equals(XmlStr._VersionNumber))
            {
                throw ADP.InvalidXMLBadVersion();
            }
            try 
            {
                string unrestricted = securityElement.Attribute(XmlStr._Unrestricted);
                // A missing Unrestricted attribute means None; only text that bool.Parse reads as
                // true makes the permission unrestricted.
                isUnrestricted = ((null != unrestricted) && bool.Parse(unrestricted));
            }
            catch (Exception) 
            {
            }
        }

        /// <include file='../../Common/include/IBM.Data.DB2/doc.DB2Permission.xml' path='docs/members[@name="DB2Permission"]/ToXml/*'/>
        override public SecurityElement ToXml()
        {
            Type type = this.GetType();
            SecurityElement element = new SecurityElement(XmlStr._IPermission);
            element.AddAttribute(XmlStr._class, type.FullName + ", " + type.Module.Assembly.FullName.Replace('"', '\''));
            element.AddAttribute(XmlStr._Version, XmlStr._VersionNumber);
            // Unrestricted is written only when true, which FromXml reads back as the same state,
            // while its absence reads back as None.
            if (isUnrestricted)
            {
                element.AddAttribute(XmlStr._Unrestricted, XmlStr._true);
            }
            return element;
        }

        // Constants for element/attribute/value constants

        private sealed class XmlStr
        {
            internal const string _class              = "class";
            internal const string _IPermission        = "IPermission";
            internal const string _Permission         = "Permission";
            internal const string _Unrestricted       = "Unrestricted";
            internal const string _true               = "true";
            internal const string _Version            = "version";
            internal const string _VersionNumber      = "1";
            internal const string _add                = "add";
            internal const string _keyword            = "keyword";
            internal const string _name               = "name";
            internal const string _value              = "value";
        }
    }
}
