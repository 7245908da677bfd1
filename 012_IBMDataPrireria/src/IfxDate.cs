/*
 * Wraps a date with an explicit null state: the DateTime constructor keeps only the year, month
 * and day, and the default struct value is the null date held in Null. Parse reads text with
 * DateTime.Parse and maps the text Null, which ToString writes for a null date, back to Null.
 * ToString prints other dates in the current culture's short date pattern. Value and the explicit
 * cast to DateTime throw IfxNullValueException for a null date, while the implicit cast from
 * DateTime always yields a non-null one.
 */
using System; 
using System.Data.SqlTypes;
using System.Globalization;       // for CultureInfo

namespace IBM.Data.Prireria 
{
  /// <include file='IfxType.xml' path='docs/member[@name="IfxDate"]/IfxDate/struct[@name="IfxDate"]/*' />
  public struct IfxDate:INullable
  {
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Assert, Name="FullTrust")]
    public static IfxDate Parse(string szDate)
    {
      bool bTraceOn          = false;
      if (!Environment.HasShutdownStarted)
        bTraceOn = IfxTrace.IsTraceOn();
      ulong iIndex           = 0;
      if (bTraceOn)
        IfxTrace.PDEntry1(IfxTrace.ProbeIDs.IfxDate_Parse, IfxTrace.TraceType.Always, 0, szDate);
      // A null reference is rejected up front, unlike the text Null, which parses to a null date.
      if(null == szDate)
      {
        if(bTraceOn)
          IfxTrace.PDExit(IfxTrace.ProbeIDs.IfxDate_Parse, (int)IfxTrace.ReturnValues.ArgumentNull, iIndex);
        throw ADP.ArgumentNull("szDate");
      }
      IfxDate TheIfxDate;
      try
      {
        // DateTime.Parse follows the current culture; the constructor then drops any time of day
        // found in the text.
        TheIfxDate = new IfxDate(DateTime.Parse(szDate));
        if(bTraceOn)
          IfxTrace.PDExit1(IfxTrace.ProbeIDs.IfxDate_Parse, (int)IfxTrace.ReturnValues.SUCCESS, iIndex, IfxTrace.TraceType.Always, 0, TheIfxDate);
        return TheIfxDate;
      }
      catch (Exception exc)
      {
        // Only reached after DateTime.Parse failed; the exact text Null is what ToString writes
        // for a null date, so it round-trips.
        if(szDate=="Null")
        {
          TheIfxDate=Null;
          if(bTraceOn)
            IfxTrace.PDExit1(IfxTrace.ProbeIDs.IfxDate_Parse, (int)IfxTrace.ReturnValues.SUCCESS, iIndex, IfxTrace.TraceType.Always, 0, TheIfxDate);
          return TheIfxDate;
        }
        // Format errors surface as IfxFormatException; any other exception is passed on through
        // ADP.TraceException.
        if(exc is FormatException)
        {
          if(bTraceOn)
            IfxTrace.PDExit(IfxTrace.ProbeIDs.IfxDate_Parse, (int)IfxTrace.ReturnValues.FormatException, iIndex);
          throw ADP.TraceException(new IfxFormatException());
        }
        if(bTraceOn)
          IfxTrace.PDExit(IfxTrace.ProbeIDs.IfxDate_Parse, (int)IfxTrace.ReturnValues.Exception, iIndex);
        throw ADP.TraceException(exc);
      }
    }

    /// <summary>
    /// A default struct has m_notNull false, so Null is the null date.
    /// </summary>
    public static readonly IfxDate        Null = new IfxDate();
    /// <summary>
    /// Both limits go through the constructor, so MaxValue keeps only the date part of
    /// DateTime.MaxValue and has time 00:00.
    /// </summary>
    public static readonly IfxDate        MaxValue = new IfxDate(DateTime.MaxValue);
    public static readonly IfxDate        MinValue = new IfxDate(DateTime.MinValue);

    DateTime  m_value;
    /// <summary>
    /// Stored as not-null so that the zeroed default struct counts as null.
    /// </summary>
    bool      m_notNull;

    /// <include file='IfxType.xml' path='docs/member[@name="IfxDate"]/IfxDate/value/*' />
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Assert, Name="FullTrust")]
    public IfxDate(DateTime value) 
    {
      // A value at 15:30 keeps its year, month and day and gets time 00:00; rebuilding through the
      // year-month-day constructor also leaves Kind as Unspecified.
      bool bTraceOn   = false;
      if (!Environment.HasShutdownStarted)
        bTraceOn = IfxTrace.IsTraceOn();
      ulong iIndex    = 0;
      if (bTraceOn)
        IfxTrace.PDEntry1(IfxTrace.ProbeIDs.IfxDate_Constructor, IfxTrace.TraceType.Always, 0, value);
      // Just take the 'Date' part
      m_value         = new DateTime(value.Year, value.Month, value.Day);
      m_notNull       = true;
      if(bTraceOn)
        IfxTrace.PDExit(IfxTrace.ProbeIDs.IfxDate_Constructor, (int)IfxTrace.ReturnValues.SUCCESS, iIndex);
    }

    /// <include file='IfxType.xml' path='docs/member[@name="IfxDate"]/Value/*' />
	public DateTime Value
    {
      get
      {
        bool bTraceOn               = false;
	    if (!Environment.HasShutdownStarted)
          bTraceOn                  = IfxTrace.IsTraceOn();
        ulong iIndex                = 0;
        if (bTraceOn)
          IfxTrace.PDEntry(IfxTrace.ProbeIDs.IfxDate_Get_Value);
        // A null date throws instead of returning the zeroed m_value.
        if(!m_notNull)
        {
          if(bTraceOn)
            IfxTrace.PDExit1(IfxTrace.ProbeIDs.IfxDate_Get_Value, (int)IfxTrace.ReturnValues.IfxNullValueException, iIndex, IfxTrace.TraceType.Always, 0, m_value);
          throw ADP.TraceException(new IfxNullValueException());
        }
        if (bTraceOn)
		  IfxTrace.PDExit1(IfxTrace.ProbeIDs.IfxDate_Get_Value, (int)IfxTrace.ReturnValues.SUCCESS, iIndex, IfxTrace.TraceType.Always, 0, m_value);
        return m_value;
      }
    }

    /// <include file='IfxType.xml' path='docs/member[@name="IfxDate"]/IsNull/*' />
	public bool IsNull 
    {
      get 
      {
        bool bTraceOn               = false;
	    if (!Environment.HasShutdownStarted)
          bTraceOn                  = IfxTrace.IsTraceOn();
        ulong iIndex                = 0;
        if (bTraceOn)
          IfxTrace.PDEntry(IfxTrace.ProbeIDs.IfxDate_Get_IsNull);
        if(bTraceOn)
          IfxTrace.PDExit1(IfxTrace.ProbeIDs.IfxDate_Get_IsNull, (int)IfxTrace.ReturnValues.SUCCESS, iIndex, IfxTrace.TraceType.False, 0, !m_notNull);
        return !m_notNull;
      }
    }

    // casts

    /// <include file='IfxType.xml' path='docs/member[@name="IfxDate"]/op_Explicit/*' />
	public static explicit operator DateTime(IfxDate source) 
    {
      bool bTraceOn               = false;
	  if (!Environment.HasShutdownStarted)
        bTraceOn                  = IfxTrace.IsTraceOn();
      ulong iIndex                = 0;
      if (bTraceOn)
        IfxTrace.PDEntry1(IfxTrace.ProbeIDs.IfxDate_Explicit, IfxTrace.TraceType.Always, 0, source);
      // Reads through Value, so casting a null date throws.
      DateTime Value              = source.Value;
      if (bTraceOn)
	    IfxTrace.PDExit1(IfxTrace.ProbeIDs.IfxDate_Explicit, (int)IfxTrace.ReturnValues.SUCCESS, iIndex, IfxTrace.TraceType.Always, 0, Value);
      return Value;
    }

    /// <include file='IfxType.xml' path='docs/member[@name="IfxDate"]/op_Implicit/*' />
	public static implicit operator IfxDate(DateTime source) 
    {
      bool bTraceOn               = false;
	    if (!Environment.HasShutdownStarted)
        bTraceOn                  = IfxTrace.IsTraceOn();
      ulong iIndex                = 0;
      if (bTraceOn)
        IfxTrace.PDEntry1(IfxTrace.ProbeIDs.IfxDate_Implicit, IfxTrace.TraceType.Always, 0, (object)source);
      // Every DateTime gives a non-null date with its time dropped.
      IfxDate TheIfxDate          = new IfxDate(source);
      if (bTraceOn)
	    IfxTrace.PDExit1(IfxTrace.ProbeIDs.IfxDate_Implicit, (int)IfxTrace.ReturnValues.SUCCESS, iIndex, IfxTrace.TraceType.Always, 0, (object)TheIfxDate);
      return TheIfxDate;
    }

    /// <include file='IfxType.xml' path='docs/member[@name="IfxDate"]/ToString/*' />
	public override string ToString() 
    {
      bool bTraceOn               = false;
	    if (!Environment.HasShutdownStarted)
        bTraceOn                  = IfxTrace.IsTraceOn();
      ulong iIndex                = 0;
      if (bTraceOn)
        IfxTrace.PDEntry(IfxTrace.ProbeIDs.IfxDate_ToString);
      string szRet;
      // A null date prints as Null, which Parse maps back to Null.
      if(!m_notNull)
        szRet         = "Null";
      else
      {
        // The short date pattern leaves out the time; Parse reads with the current culture too, so
        // text from one culture is read back under that culture's rules.
        DateTimeFormatInfo dtfi = CultureInfo.CurrentCulture.DateTimeFormat;
        szRet         = m_value.ToString(dtfi.ShortDatePattern);
      }
      if (bTraceOn)
	    IfxTrace.PDExit1(IfxTrace.ProbeIDs.IfxDate_ToString, (int)IfxTrace.ReturnValues.SUCCESS, iIndex, IfxTrace.TraceType.Always, 0, szRet);
      return szRet;
    }
  }
} // IBM.Data.Prireria 
