/*
 * Wraps a time of day as a TimeSpan from zero to exactly 24 hours with an explicit null state; the
 * constructor rejects anything outside that range with IfxFormatException, and the default struct
 * value is the null time held in Null. Parse reads text with TimeSpan.Parse and checks the same
 * range. When that fails, it maps the texts Null and 24:00:00 to Null and MaxValue, the two texts
 * ToString prints for them. ToString writes two-digit hours, minutes and seconds with the current
 * culture's time separator, dropping fractions of a second.
 */
using System; 
using System.Data.SqlTypes;
using System.Globalization;       // for CultureInfo

namespace IBM.Data.Prireria 
{
  /// <include file='IfxType.xml' path='docs/member[@name="IfxTime"]/IfxTime/structDescription/*' />
  public struct IfxTime:INullable
  {
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Assert, Name="FullTrust")]
	public static IfxTime Parse(string szTime)
    {
      bool bTraceOn          = false;
      if (!Environment.HasShutdownStarted)
        bTraceOn = IfxTrace.IsTraceOn();
      ulong iIndex           = 0;
      if (bTraceOn)
        IfxTrace.PDEntry1(IfxTrace.ProbeIDs.IfxTime_Parse, IfxTrace.TraceType.Always, 0, szTime);
      IfxTime TheIfxTime;
      // A null reference throws ArgumentNull, whereas the text Null gives a null time.
      if(null == szTime)
      {
        if(bTraceOn)
          IfxTrace.PDExit(IfxTrace.ProbeIDs.IfxTime_Parse, (int)IfxTrace.ReturnValues.ArgumentNull, iIndex);
        throw ADP.ArgumentNull("szTime");
      }
      try
      {
        TimeSpan TheTimeSpan  = TimeSpan.Parse(szTime);
        // Negative spans and spans beyond 24 hours are rejected; the throw sits inside the try and
        // so passes through the catch below, which means the text 24:00:00 ends as MaxValue
        // whatever TimeSpan.Parse makes of it.
        if(    TheTimeSpan  <  MinValue.Value 
            || TheTimeSpan  >  MaxValue.Value)
        {
          if(bTraceOn)
            IfxTrace.PDExit(IfxTrace.ProbeIDs.IfxTime_Parse, (int)IfxTrace.ReturnValues.FormatException, iIndex);
          throw ADP.TraceException(new IfxFormatException());
        }
        TheIfxTime            = new IfxTime(TheTimeSpan);
        if(bTraceOn)
          IfxTrace.PDExit1(IfxTrace.ProbeIDs.IfxTime_Parse, (int)IfxTrace.ReturnValues.SUCCESS, iIndex, IfxTrace.TraceType.Always, 0, TheIfxTime);
        return TheIfxTime;
      }
      catch (Exception exc)
      {
        // Reached for any exception from the try, including the range check; Null is the text
        // ToString writes for a null time.
        if(szTime=="Null")
        {
          TheIfxTime=Null;
          if(bTraceOn)
            IfxTrace.PDExit1(IfxTrace.ProbeIDs.IfxTime_Parse, (int)IfxTrace.ReturnValues.SUCCESS, iIndex, IfxTrace.TraceType.Always, 0, TheIfxTime);
          return TheIfxTime;
        }
        // 24:00:00 is the text ToString writes for MaxValue, whose Hours alone would be 0.
        if(szTime=="24:00:00")
        {
          TheIfxTime            = MaxValue;
          if(bTraceOn)
            IfxTrace.PDExit1(IfxTrace.ProbeIDs.IfxTime_Parse, (int)IfxTrace.ReturnValues.SUCCESS, iIndex, IfxTrace.TraceType.Always, 0, TheIfxTime);
          return TheIfxTime;
        }
        // Format errors become IfxFormatException; any other exception is passed on through
        // ADP.TraceException.
        if(exc is FormatException)
        {
          if(bTraceOn)
            IfxTrace.PDExit(IfxTrace.ProbeIDs.IfxTime_Parse, (int)IfxTrace.ReturnValues.FormatException, iIndex);
          throw ADP.TraceException(new IfxFormatException());
        }
        if(bTraceOn)
          IfxTrace.PDExit(IfxTrace.ProbeIDs.IfxTime_Parse, (int)IfxTrace.ReturnValues.Exception, iIndex);
        throw ADP.TraceException(exc);
      }
    }

    /// <include file='IfxType.xml' path='docs/member[@name="IfxTime"]/Null/*' />
    public static readonly IfxTime        Null = new IfxTime();
    /// <summary>
    /// MaxValue is exactly 24 hours, the top of the allowed range, and MinValue is zero, the
    /// bottom; Parse compares against both.
    /// </summary>
    public static readonly IfxTime        MaxValue = new IfxTime(new TimeSpan(24, 0, 0));
    public static readonly IfxTime        MinValue = new IfxTime(TimeSpan.Zero);

    TimeSpan  m_value;
    /// <summary>
    /// Stored as not-null so that the zeroed default struct counts as null.
    /// </summary>
    bool      m_notNull;

    /// <include file='IfxType.xml' path='docs/member[@name="IfxTime"]/IfxTime/value/*' />
	public IfxTime(TimeSpan value) 
    {
      bool bTraceOn   = false;
	    if (!Environment.HasShutdownStarted)
        bTraceOn      = IfxTrace.IsTraceOn();
      ulong iIndex    = 0;
      if (bTraceOn)
        IfxTrace.PDEntry1(IfxTrace.ProbeIDs.IfxTime_Constructor, IfxTrace.TraceType.Always, 0, value);
      // 24 hours is 24 × 3600 seconds × 10,000,000 ticks per second = 864,000,000,000; both ends
      // are allowed, so zero and exactly 24 hours are valid.
      if(    value.Ticks <  0
          || value.Ticks >  864000000000L )    // 24 hour in ticks
      {
        if(bTraceOn)
          IfxTrace.PDExit(IfxTrace.ProbeIDs.IfxTime_Constructor, (int)IfxTrace.ReturnValues.FormatException, iIndex);
        throw ADP.TraceException(new IfxFormatException());
      }
      m_value       = value;
      m_notNull     = true;
      if(bTraceOn)
        IfxTrace.PDExit(IfxTrace.ProbeIDs.IfxTime_Constructor, (int)IfxTrace.ReturnValues.SUCCESS, iIndex);
    }

    /// <include file='IfxType.xml' path='docs/member[@name="IfxTime"]/Value/*' />
	public TimeSpan Value
    {
      get
      {
        bool bTraceOn               = false;
	    if (!Environment.HasShutdownStarted)
          bTraceOn                  = IfxTrace.IsTraceOn();
        ulong iIndex                = 0;
        if (bTraceOn)
          IfxTrace.PDEntry(IfxTrace.ProbeIDs.IfxTime_Get_Value);
        // A null time throws rather than returning the zeroed span.
        if(!m_notNull)
        {
          if(bTraceOn)
            IfxTrace.PDExit1(IfxTrace.ProbeIDs.IfxTime_Get_Value, (int)IfxTrace.ReturnValues.IfxNullValueException, iIndex, IfxTrace.TraceType.Always, 0, m_value);
          throw ADP.TraceException(new IfxNullValueException());
        }
        if (bTraceOn)
		  IfxTrace.PDExit1(IfxTrace.ProbeIDs.IfxTime_Get_Value, (int)IfxTrace.ReturnValues.SUCCESS, iIndex, IfxTrace.TraceType.Always, 0, m_value);
        return m_value;
      }
    }

    /// <include file='IfxType.xml' path='docs/member[@name="IfxTime"]/IsNull/*' />
	public bool IsNull 
    {
      get 
      {
        bool bTraceOn               = false;
	    if (!Environment.HasShutdownStarted)
          bTraceOn                  = IfxTrace.IsTraceOn();
        ulong iIndex                = 0;
        if (bTraceOn)
          IfxTrace.PDEntry(IfxTrace.ProbeIDs.IfxTime_Get_IsNull);
        if(bTraceOn)
          IfxTrace.PDExit1(IfxTrace.ProbeIDs.IfxTime_Get_IsNull, (int)IfxTrace.ReturnValues.SUCCESS, iIndex, IfxTrace.TraceType.False, 0, !m_notNull);
        return !m_notNull;
      }
    }

    // casts

    /// <include file='IfxType.xml' path='docs/member[@name="IfxType"]/op_Explicit/*' />
	public static explicit operator TimeSpan(IfxTime source) 
    {
      bool bTraceOn               = false;
	  if (!Environment.HasShutdownStarted)
        bTraceOn                  = IfxTrace.IsTraceOn();
      ulong iIndex                = 0;
      if (bTraceOn)
        IfxTrace.PDEntry1(IfxTrace.ProbeIDs.IfxTime_Explicit, IfxTrace.TraceType.Always, 0, source);
      // Reads through Value, so casting a null time throws.
      TimeSpan Value              = source.Value;
      if (bTraceOn)
	    IfxTrace.PDExit1(IfxTrace.ProbeIDs.IfxTime_Explicit, (int)IfxTrace.ReturnValues.SUCCESS, iIndex, IfxTrace.TraceType.Always, 0, Value);
      return Value;
    }

    /// <include file='IfxType.xml' path='docs/member[@name="IfxType"]/op_Implicit/*' />
	public static implicit operator IfxTime(TimeSpan source) 
    {
      bool bTraceOn               = false;
	    if (!Environment.HasShutdownStarted)
        bTraceOn                  = IfxTrace.IsTraceOn();
      ulong iIndex                = 0;
      if (bTraceOn)
        IfxTrace.PDEntry1(IfxTrace.ProbeIDs.IfxTime_Implicit, IfxTrace.TraceType.Always, 0, (object)source);
      // Goes through the constructor, so a negative span or one over 24 hours throws
      // IfxFormatException during the implicit conversion.
      IfxTime TheIfxTime          = new IfxTime(source);
      if (bTraceOn)
	    IfxTrace.PDExit1(IfxTrace.ProbeIDs.IfxTime_Implicit, (int)IfxTrace.ReturnValues.SUCCESS, iIndex, IfxTrace.TraceType.Always, 0, (object)TheIfxTime);
      return TheIfxTime;
    }

    /// <include file='IfxType.xml' path='docs/member[@name="IfxTime"]/ToString/*' />
	public override string ToString() 
    {
      bool bTraceOn               = false;
	    if (!Environment.HasShutdownStarted)
        bTraceOn                  = IfxTrace.IsTraceOn();
      ulong iIndex                = 0;
      if (bTraceOn)
        IfxTrace.PDEntry(IfxTrace.ProbeIDs.IfxTime_ToString);
      string szRet;
      if(!m_notNull)
        szRet         = "Null";
      else
      {
        // Other values print two-digit hours, minutes and seconds: 9 h 5 min 3.7 s with a :
        // separator gives 09:05:03, the fraction dropped.
        DateTimeFormatInfo dtfi = CultureInfo.CurrentCulture.DateTimeFormat;
        string szTimeSep        = dtfi.TimeSeparator;
        // MaxValue is 1 day with Hours 0, so it gets its own text: with a : separator this prints
        // 24:00:00, which Parse maps back to MaxValue.
        if(m_value==MaxValue.Value)
          szRet                 = string.Format("24{0}00{0}00", szTimeSep);
        else
          szRet                 = String.Format("{0:D2}{3}{1:D2}{3}{2:D2}", m_value.Hours
                                                                          , m_value.Minutes
                                                                          , m_value.Seconds
                                                                          , szTimeSep);
      }
      if (bTraceOn)
	    IfxTrace.PDExit1(IfxTrace.ProbeIDs.IfxTime_ToString, (int)IfxTrace.ReturnValues.SUCCESS, iIndex, IfxTrace.TraceType.Always, 0, szRet);
      return szRet;
    }
  }
} // IBM.Data.Prireria
