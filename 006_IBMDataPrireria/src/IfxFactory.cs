/*
 * Singleton provider factory: the private constructor and static Instance give one shared object.
 * It hands out new connections, commands, adapters, builders and parameters, the shared data
 * source enumerator, and code access permissions. Each Create method reads the trace switch once
 * and brackets the construction with entry and exit trace calls under its own id. GetService
 * answers only a request for the DbProviderServices type. For that request it loads a companion
 * entity services type by name, then reads its static Instance field by reflection. It caches the
 * FieldInfo after the first successful lookup.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Security;
using System.Security.Permissions;
using System.Reflection;

namespace IBM.Data.Prireria
{
  /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxFactory"]/IfxFactory/*'/>
  public sealed class IfxFactory : DbProviderFactory, IServiceProvider
  {
#region static members

    #region IServiceProvider
    private const string DbProviderServices_TypeName = "System.Data.Common.DbProviderServices, System.Data.Entity, Version=3.5.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";
    /// <summary>
    /// throwOnError is false, so a missing assembly leaves this null instead of failing type
    /// initialization.
    /// </summary>
    private static Type DbProviderServices_Type = Type.GetType(DbProviderServices_TypeName, false);
    private const string IfxProviderServices_TypeName = "IBM.Data.Prireria.Entity.IfxProviderServices, IBM.Data.Prireria.Entity, Version=9.0.0.3, Culture=neutral, PublicKeyToken=7c307b91aa13d208";
    private static FieldInfo IfxProviderServices_Instance_FieldInfo = null;

    object IServiceProvider.GetService(Type serviceType)
    {
      object providerService = null;
      // Any other service type, or a failed lookup, yields null, as IServiceProvider allows.
      if (serviceType == DbProviderServices_Type)
      {
        providerService = IfxProviderServices_Instance();
      }
      return providerService;
    }

    private static object IfxProviderServices_Instance()
    {
      Type ifxProviderServicesType;
      if (null == IfxProviderServices_Instance_FieldInfo)
      {
        // If the type cannot be loaded, the FieldInfo stays null and the lookup is retried on
        // every call.
        ifxProviderServicesType = Type.GetType(IfxProviderServices_TypeName, false);
        if (null != ifxProviderServicesType)
        {
          // NonPublic is included so a non-public Instance field is found as well.
          IfxProviderServices_Instance_FieldInfo = ifxProviderServicesType.GetField("Instance", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance);
        }
      }
      return IfxProviderServices_Instance_GetValue();
    }

    /// <summary>
    /// Asserting member access stops the permission stack walk here, so callers further up need not
    /// hold reflection permission for reading a non-public field.
    /// </summary>
    [ReflectionPermission(SecurityAction.Assert, MemberAccess = true)]
    private static object IfxProviderServices_Instance_GetValue()
    {
      object providerService = null;
      if (null != IfxProviderServices_Instance_FieldInfo)
      {
        // Instance is read as a static field, so no target object is passed.
        providerService = IfxProviderServices_Instance_FieldInfo.GetValue(null);
      }
      return providerService;
    }

    #endregion

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxFactory"]/Instance/*'/>
    public static readonly IfxFactory Instance = new IfxFactory();

#endregion

    private IfxConnPool _connPool = null;

    /// <summary>
    /// Only the static Instance calls this constructor, so the factory owns exactly one
    /// IfxConnPool.
    /// </summary>
    private IfxFactory()
    {
      if (_connPool == null)
        _connPool = new IfxConnPool();
    }

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxFactory"]/CanCreateDataSourceEnumerator/*'/>
    public override bool CanCreateDataSourceEnumerator
    {
      get
      {
        // Read once per call so the entry and exit trace calls stay paired even if tracing is
        // switched during the call.
        bool bTraceOn = IfxTrace.IsTraceOn();
        ulong param0 = 0ul;

        if (bTraceOn)
          IfxTrace.PDEntry(446890564u);

        if (bTraceOn)
          IfxTrace.PDExit(446890564u, 0, param0);

        // Always true; CreateDataSourceEnumerator returns the shared enumerator.
        return true;
      }
    }

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxFactory"]/CreateConnection/*'/>
    public override DbConnection CreateConnection()
    {
      bool bTraceOn = IfxTrace.IsTraceOn();
      ulong param0 = 0ul;

      if (bTraceOn)
        IfxTrace.PDEntry(446890556u);

      DbConnection conn = new IfxConnection();
      
      if (bTraceOn)
        IfxTrace.PDExit(446890556u, 0, param0);

      return conn;
    }

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxFactory"]/CreateCommand/*'/>
    public override DbCommand CreateCommand()
    {
      bool bTraceOn = IfxTrace.IsTraceOn();
      ulong param0 = 0ul;

      if (bTraceOn)
        IfxTrace.PDEntry(446890557u);

      DbCommand cmd = new IfxCommand();

      if (bTraceOn)
        IfxTrace.PDExit(446890557u, 0, param0);

      return cmd;
    }

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxFactory"]/CreateDataAdapter/*'/>
    public override DbDataAdapter CreateDataAdapter()
    {
      bool bTraceOn = IfxTrace.IsTraceOn();
      ulong param0 = 0ul;

      if (bTraceOn)
        IfxTrace.PDEntry(446890558u);

      DbDataAdapter adapter = new IfxDataAdapter();

      if (bTraceOn)
        IfxTrace.PDExit(446890558u, 0, param0);

      return adapter;
    }

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxFactory"]/CreateCommandBuilder/*'/>
    public override DbCommandBuilder CreateCommandBuilder()
    {
      bool bTraceOn = IfxTrace.IsTraceOn();
      ulong param0 = 0ul;

      if (bTraceOn)
        IfxTrace.PDEntry(446890559u);

      DbCommandBuilder builder = new IfxCommandBuilder();

      if (bTraceOn)
        IfxTrace.PDExit(446890559u, 0, param0);

      return builder;
    }

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxFactory"]/CreateConnectionStringBuilder/*'/>
    public override DbConnectionStringBuilder CreateConnectionStringBuilder()
    {
      bool bTraceOn = IfxTrace.IsTraceOn();
      ulong param0 = 0ul;

      if (bTraceOn)
        IfxTrace.PDEntry(446890560u);

      DbConnectionStringBuilder builder = new IfxConnectionStringBuilder();

      if (bTraceOn)
        IfxTrace.PDExit(446890560u, 0, param0);

      return builder;
    }

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxFactory"]/CreateParameter/*'/>
    public override DbParameter CreateParameter()
    {
      bool bTraceOn = IfxTrace.IsTraceOn();
      ulong param0 = 0ul;

      if (bTraceOn)
        IfxTrace.PDEntry(446890561u);

      DbParameter parameter = new IfxParameter();

      if (bTraceOn)
        IfxTrace.PDExit(446890561u, 0, param0);

      return parameter;
    }

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxFactory"]/CreateDataSourceEnumerator/*'/>
    public override DbDataSourceEnumerator CreateDataSourceEnumerator()
    {
      bool bTraceOn = IfxTrace.IsTraceOn();
      ulong param0 = 0ul;

      if (bTraceOn)
        IfxTrace.PDEntry(446890562u);

      // Returns the shared IfxDataSourceEnumerator.Instance, not a new object per call.
      DbDataSourceEnumerator dse = IfxDataSourceEnumerator.Instance;

      if (bTraceOn)
        IfxTrace.PDExit(446890562u, 0, param0);

      return dse;
    }

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxFactory"]/CreatePermission/*'/>
    public override CodeAccessPermission CreatePermission(PermissionState state)
    {
      bool bTraceOn = IfxTrace.IsTraceOn();
      ulong param0 = 0ul;

      if (bTraceOn)
        IfxTrace.PDEntry(446890563u);

      // The requested PermissionState is passed through unchanged to a new IfxPermission.
      CodeAccessPermission permission = new IfxPermission(state);

      if (bTraceOn)
        IfxTrace.PDExit(446890563u, 0, param0);

      return permission;
    }
  } // IfxFactory
} // IBM.Data.Prireria
