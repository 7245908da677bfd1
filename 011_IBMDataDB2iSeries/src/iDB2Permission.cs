/*
 * A two-state code access permission for the provider: an instance is either unrestricted or
 * grants nothing, and one flag holds which. Copy, Intersect, IsSubsetOf and Union accept only null
 * or another instance of this exact type, and they work on that flag alone. ToXml and FromXml
 * carry the flag through a security element whose Unrestricted attribute is written only when the
 * flag is set, so a round trip keeps it.
 */
namespace IBM.Data.DB2.iSeries
{
    using System;
    using System.Security;
    using System.Security.Permissions;

    /// <summary>
    /// Code access permission of the provider: unrestricted or none.
    /// </summary>
    [Serializable]
    public sealed class iDB2Permission : CodeAccessPermission, IUnrestrictedPermission
    {
        /// <summary>
        /// The only state. False means no access, so a permission made by the parameterless
        /// constructor grants nothing.
        /// </summary>
        private bool isUnrestricted = false;

        public iDB2Permission()
        {
        }

        /// <summary>
        /// Maps the two PermissionState values onto the flag; any other value, such as an integer
        /// cast outside the enumeration, raises ArgumentException.
        /// </summary>
        public iDB2Permission(PermissionState state)
        {
            if (state == PermissionState.Unrestricted)
                isUnrestricted = true;
            else if (state == PermissionState.None)
                isUnrestricted = false;
            else
                throw new ArgumentException(MPResourceManager.ParameterOutOfRange, "state");
        }

        public override IPermission Copy()
        {
            iDB2Permission permission = new iDB2Permission();
            permission.isUnrestricted = this.isUnrestricted;
            return permission;
        }

        /// <summary>
        /// With only two states the intersection is the smaller operand: if this one is
        /// unrestricted the result equals the target, otherwise it equals this (nothing granted). A
        /// null target is the empty permission, so the result is null. Both branches return copies,
        /// never an operand itself.
        /// </summary>
        public override IPermission Intersect(IPermission target)
        {
            if (target == null)
                return null;
            if (target.GetType() != this.GetType())
                throw new ArgumentException(MPResourceManager.ObjectTypeNotCorrect(this.GetType().ToString()), "target");
            if (this.IsUnrestricted())
                return target.Copy();
            return this.Copy();
        }

        /// <summary>
        /// Null is the empty permission, so only a permission that grants nothing is its subset.
        /// Otherwise this is a subset unless it is unrestricted and the target is not, the one
        /// false case of the four.
        /// </summary>
        public override bool IsSubsetOf(IPermission target)
        {
            if (target == null)
                return !this.IsUnrestricted();
            if (target.GetType() != this.GetType())
                throw new ArgumentException(MPResourceManager.ObjectTypeNotCorrect(this.GetType().ToString()), "target");
            return ((iDB2Permission)target).IsUnrestricted() || !this.IsUnrestricted();
        }

        public bool IsUnrestricted()
        {
            return isUnrestricted;
        }

        /// <summary>
        /// The union is unrestricted if either side is; a null target adds nothing, so the result
        /// is a copy of this.
        /// </summary>
        public override IPermission Union(IPermission target)
        {
            if (target == null)
                return this.Copy();
            if (target.GetType() != this.GetType())
                throw new ArgumentException(MPResourceManager.ObjectTypeNotCorrect(this.GetType().ToString()), "target");
            iDB2Permission instance = new iDB2Permission();
            instance.isUnrestricted = this.IsUnrestricted() || ((iDB2Permission)target).IsUnrestricted();
            return instance;
        }

        /// <summary>
        /// Only the tags Permission and IPermission are accepted, with a version of 1 or no version
        /// at all; anything else raises ArgumentException.
        /// </summary>
        public override void FromXml(SecurityElement securityElement)
        {
            if (securityElement == null)
                throw new ArgumentNullException("securityElement");
            if (!securityElement.Tag.Equals("Permission") && !securityElement.Tag.Equals("IPermission"))
                throw new ArgumentException(MPResourceManager.DataTypeInvalid, "securityElement");
            string version = securityElement.Attribute("version");
            if (version != null && !version.Equals("1"))
                throw new ArgumentException(MPResourceManager.DataTypeInvalid, "securityElement");
            try
            {
                // A missing Unrestricted attribute means none. Text that bool.Parse rejects throws
                // inside the try and is caught, which leaves the flag as it was before the call.
                string unrestricted = securityElement.Attribute("Unrestricted");
                isUnrestricted = (unrestricted != null) && bool.Parse(unrestricted);
            }
            catch (Exception)
            {
            }
        }

        public override SecurityElement ToXml()
        {
            Type type = this.GetType();
            SecurityElement element = new SecurityElement("IPermission");
            // The class attribute names the type together with its assembly's full name; any
            // double quote in that name becomes a single quote before it is stored as an attribute
            // value.
            element.AddAttribute("class", type.FullName + ", " + type.Module.Assembly.FullName.Replace('"', '\''));
            element.AddAttribute("version", "1");
            if (isUnrestricted)
                element.AddAttribute("Unrestricted", "true");
            return element;
        }
    }
}
