/*
 * Supplies the provider's code-access permission and its declarative attribute, both built on the
 * framework's DBDataPermission classes. Every IfxPermission override forwards to the base
 * implementation and adds only entry and exit trace calls, which run when IfxTrace.IsTraceOn
 * returns true at the start of the call. Add is the one member that reshapes its input: it parses
 * the connection string and the restrictions through IfxConnectionStringBuilder and stores the
 * builder's output. IfxPermissionAttribute creates a permission by passing itself to an internal
 * constructor, which hands it on to the base class.
 */
namespace IBM.Data.Prireria
{
	using System;

	using System.Data;
	using System.Security;
	using System.Security.Permissions;
    using System.Data.Common;

    [ Serializable ]
    public sealed class IfxPermission : DBDataPermission
    {
        //=========================================================================================
        // constructors
        //

        internal IfxPermission() : base(PermissionState.None)
        {
            // The trace flag is read once and reused for the exit call, so the entry and exit
            // records of one call always agree on whether tracing is on. rc is never changed and
            // is always reported as 0.
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry(446825612u);
            if (trace)
                IfxTrace.PDExit(446825612u, 0, rc);
        }
        //      - - - - - - - 
        public IfxPermission(System.Security.Permissions.PermissionState state) : base(state)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446891149u, 6u, 0, state.ToString());
            if (trace)
                IfxTrace.PDExit(446891149u, 0, rc);
        }

        //      - - - - - - - 
        private IfxPermission(IfxPermission permission) : base(permission)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            // The permission being copied is only formatted into the trace here; the base
            // constructor copies its state.
            if (trace)
                IfxTrace.PDEntry1(446825614u, 6u, 0, permission.ToString());
            if (trace)
                IfxTrace.PDExit(446825614u, 0, rc);
        }

        //      - - - - - - - 
        internal IfxPermission(IfxPermissionAttribute permissionAttribute) : base(permissionAttribute)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446825615u, 6u, 0, permissionAttribute);
            if (trace)
                IfxTrace.PDExit(446825615u, 0, rc);
        }

        //=========================================================================================
        // public
        //
        override public void Add(string connectionString, string restrictions, KeyRestrictionBehavior behavior)
        {
            // cs and re are used only for tracing: they hold the inputs after
            // RemoveConnectionStringPassword, while the unaltered strings go on to the builders
            // below.
            string cs = IfxConnection.RemoveConnectionStringPassword(connectionString, false);
            string re = IfxConnection.RemoveConnectionStringPassword(restrictions, false);
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry3(446891152u, 6u, 0, cs, 6u, 0, re, 6u, 0, behavior);

            // Both strings are parsed by IfxConnectionStringBuilder, and base.Add receives each
            // builder's ConnectionString rather than the caller's text, so the entries stored in
            // the permission use the builder's formatting.
            IfxConnectionStringBuilder newconnection   = new IfxConnectionStringBuilder(connectionString);
            IfxConnectionStringBuilder newrestrictions = new IfxConnectionStringBuilder(restrictions);

            // The trace strings are computed again from the rebuilt strings so the data trace
            // shows what is actually passed to base.Add.
            cs = IfxConnection.RemoveConnectionStringPassword(newconnection.ConnectionString, false);
            re = IfxConnection.RemoveConnectionStringPassword(newrestrictions.ConnectionString, false);
            if (trace)
                IfxTrace.PDData2(446825616u, 10u, 6u, 0, cs, 6u, 0, re);

            base.Add(newconnection.ConnectionString, newrestrictions.ConnectionString, behavior);
            if (trace)
                IfxTrace.PDExit(446891152u, 0, rc);
        }

        override public System.Security.IPermission Copy()
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry(446891153u);
            
            // Copy goes through the private constructor, which passes this instance to the
            // DBDataPermission copy constructor.
            System.Security.IPermission copy = new IfxPermission(this);
            if (trace)
                IfxTrace.PDExit(446891153u, 0, rc);

            return copy;
        }

        override public System.Security.IPermission Union(System.Security.IPermission target)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry(446891154u);
            
            // Union, IsSubsetOf, Intersect, ToXml and FromXml add no provider-specific rules;
            // their results are exactly those of DBDataPermission.
            System.Security.IPermission result = base.Union(target);
            if (trace)
                IfxTrace.PDExit(446891154u, 0, rc);

            return result;
        }

        override public System.Security.SecurityElement ToXml()
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry(446891155u);
            
            System.Security.SecurityElement elem = base.ToXml();
            if (trace)
                IfxTrace.PDExit(446891155u, 0, rc);

            return elem;
        }

        override public bool IsSubsetOf(System.Security.IPermission target)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry(446891156u);
            
            // Only this method writes its result into the exit trace, as a string.
            bool result = base.IsSubsetOf(target);
            if (trace)
                IfxTrace.PDExit1(446891156u, 0, rc, 6u, 0, result.ToString());

            return result;
        }

        override public System.Security.IPermission Intersect(System.Security.IPermission target)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry(446891157u);
            
            System.Security.IPermission result = base.Intersect(target);
            if (trace)
                IfxTrace.PDExit(446891157u, 0, rc);

            return result;
        }

        override public void FromXml(System.Security.SecurityElement securityElement)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry(446891158u);
            
            base.FromXml(securityElement);
            if (trace)
                IfxTrace.PDExit(446891158u, 0, rc);
        }

    } // IfxPermission

    /// <summary>
    /// AllowMultiple lets several of these attributes sit on one target, and Inherited=false keeps
    /// them from applying to derived classes or overriding members.
    /// </summary>
    [ AttributeUsage( AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct |
    			      AttributeTargets.Constructor | AttributeTargets.Method, 
            AllowMultiple=true, Inherited=false ) ]
    [ Serializable ]
    sealed public class IfxPermissionAttribute : DBDataPermissionAttribute
    {
        //=========================================================================================
        // constructors
        //
        public IfxPermissionAttribute(System.Security.Permissions.SecurityAction action)  : base(action)
        {
        }

        //
        // public
        //
        override public System.Security.IPermission CreatePermission()
        {
            // Each call builds a new permission from this attribute's settings through the
            // internal constructor.
            return new IfxPermission(this);
        }
    } // IfxPermissionAttribute
} // IBM.Data.Prireria namespace
