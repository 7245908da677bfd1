/*
 * Wraps a string with an explicit null state, so a null reference and an empty string stay
 * distinct: any non-null string, empty included, is a value, and a null reference or the default
 * struct is null. Value and the explicit cast to string throw IfxNullValueException for a null,
 * while ToString prints Null instead. The implicit cast from string goes through the constructor,
 * so a null string converts to a null IfxString rather than failing.
 */
namespace IBM.Data.Prireria
{
  using System;

  /// <include file='IfxType.xml' path='docs/member[@name="IfxString"]/IfxString/structDescription/*' />
  public struct IfxString:System.Data.SqlTypes.INullable {

    /// <summary>
    /// A default struct has m_notNull false, so Null is the null value.
    /// </summary>
    public static readonly IfxString Null = new IfxString();

    string m_value;
    /// <summary>
    /// Stored as not-null so that the zeroed default struct counts as null.
    /// </summary>
    bool m_notNull;

    /// <include file='IfxType.xml' path='docs/member[@name="IfxString"]/IfxString/value/*' />
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Assert, Name="FullTrust")]
	public IfxString(string value) {
        bool bTraceOn = false;
	    if (!Environment.HasShutdownStarted)
          bTraceOn = IfxTrace.IsTraceOn();
        ulong iIndex = 0;

        if (bTraceOn)
          IfxTrace.PDEntry1(IfxTrace.ProbeIDs.IfxString_Constructor, IfxTrace.TraceType.Always, 0, value);

        m_value = value;
        // Nullness follows the reference alone: an empty string is a value, not null.
        m_notNull = (value != null);

        if (bTraceOn)
          IfxTrace.PDExit(IfxTrace.ProbeIDs.IfxString_Constructor, (int)IfxTrace.ReturnValues.SUCCESS, iIndex);
	}

    // Property: Value
    /// <include file='IfxType.xml' path='docs/member[@name="IfxString"]/Value/*' />
	public string Value {
      get {
        bool bTraceOn = false;
	    if (!Environment.HasShutdownStarted)
          bTraceOn = IfxTrace.IsTraceOn();
        ulong iIndex = 0;

        if (bTraceOn)
          IfxTrace.PDEntry(IfxTrace.ProbeIDs.IfxString_Get_Value);

        // A null throws rather than handing back the null reference held in m_value.
        if (!m_notNull) {
          if (bTraceOn)
            IfxTrace.PDExit1(IfxTrace.ProbeIDs.IfxString_Get_Value, (int)IfxTrace.ReturnValues.IfxNullValueException, iIndex,
                             IfxTrace.TraceType.Always, 0, m_value);
          throw ADP.TraceException(new IfxNullValueException());
          }

        if (bTraceOn)
		  IfxTrace.PDExit1(IfxTrace.ProbeIDs.IfxString_Get_Value, (int)IfxTrace.ReturnValues.SUCCESS, iIndex,
                           IfxTrace.TraceType.Always, 0, m_value);
        return m_value;
        }
	}

    // Property: IsNull
    /// <include file='IfxType.xml' path='docs/member[@name="IfxString"]/IsNull/*' />
	public bool IsNull {
      get {
        bool bTraceOn = false;
	    if (!Environment.HasShutdownStarted)
          bTraceOn = IfxTrace.IsTraceOn();
        ulong iIndex = 0;

        if (bTraceOn)
          IfxTrace.PDEntry(IfxTrace.ProbeIDs.IfxString_Get_IsNull);
        if (bTraceOn)
          IfxTrace.PDExit1(IfxTrace.ProbeIDs.IfxString_Get_IsNull, (int)IfxTrace.ReturnValues.SUCCESS, iIndex,
                           IfxTrace.TraceType.False, 0, !m_notNull);
        return !m_notNull;
      }
    }

    // casts

    /// <include file='IfxType.xml' path='docs/member[@name="IfxString"]/op_Explicit/*' />
	public static explicit operator string(IfxString source) {
      bool bTraceOn = false;
	  if (!Environment.HasShutdownStarted)
          bTraceOn = IfxTrace.IsTraceOn();
      ulong iIndex = 0;

      if (bTraceOn)
        IfxTrace.PDEntry1(IfxTrace.ProbeIDs.IfxString_Explicit, IfxTrace.TraceType.Always, 0, source);

      // Reads through Value, so casting a null IfxString throws instead of yielding a null string.
      string Value = source.Value;

      if (bTraceOn)
	    IfxTrace.PDExit1(IfxTrace.ProbeIDs.IfxString_Explicit, (int)IfxTrace.ReturnValues.SUCCESS, iIndex,
                         IfxTrace.TraceType.Always, 0, Value);
      return Value;
	}

    /// <include file='IfxType.xml' path='docs/member[@name="IfxString"]/op_Implicit/*' />
	public static implicit operator IfxString(string source) {
        bool bTraceOn = false;
	    if (!Environment.HasShutdownStarted)
          bTraceOn = IfxTrace.IsTraceOn();
        ulong iIndex = 0;

        if (bTraceOn)
          IfxTrace.PDEntry1(IfxTrace.ProbeIDs.IfxString_Implicit, IfxTrace.TraceType.Always, 0, source);

        // A null string gives a null IfxString through the constructor, not an exception.
        IfxString TheIfxString = new IfxString(source);

        if (bTraceOn)
		  IfxTrace.PDExit1(IfxTrace.ProbeIDs.IfxString_Implicit, (int)IfxTrace.ReturnValues.SUCCESS, iIndex,
                           IfxTrace.TraceType.Always, 0, TheIfxString);
        return TheIfxString;
	}

    /// <include file='IfxType.xml' path='docs/member[@name="IfxString"]/ToString/*' />
	public override string ToString() {
      bool bTraceOn = false;
	  if (!Environment.HasShutdownStarted)
          bTraceOn = IfxTrace.IsTraceOn();
      ulong iIndex = 0;

      if (bTraceOn)
        IfxTrace.PDEntry(IfxTrace.ProbeIDs.IfxString_ToString);

      string szRet;
      // A null value prints as Null; otherwise the stored string is returned unchanged, an empty
      // string staying empty.
      if (!m_notNull)
        szRet = "Null";
      else
        szRet = m_value;

      if (bTraceOn)
	    IfxTrace.PDExit1(IfxTrace.ProbeIDs.IfxString_ToString, (int)IfxTrace.ReturnValues.SUCCESS, iIndex,
                         IfxTrace.TraceType.Always, 0, szRet);
      return szRet;
    }
  }
}
