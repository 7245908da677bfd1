using System;
using System.Runtime.ExceptionServices;
using IfxTrace = IBM.Data.Prireria.IfxTrace;
using ADP = IBM.Data.ADP;

namespace IBM.Data.Prireria
{
  /// <summary>
  /// Represents the IfxDateTimeOffset Type for use with Ifx.NETto represent a time zone value. 
  /// For time zone, Ifx uses the IfxDateTimeOffset time stamp format. This is a time stamp whose 
  /// literal value is followed by a time zone offset. Internally, the time zone part of the 
  /// IfxDateTimeOffset value is stored as a displacement, in seconds, from Coordinated Universal
  /// Time (UTC). A positive displacement indicates a time zone that is east of the meridian and
  /// the range of the time displacement is [-43200, +50400]. The literal value of the timestamp
  /// part of a time zone value is local time that is defined by the time zone displacement part
  /// from UTC. A time zone displacement is defined as a complete hour, an hour and 15-minute 
  /// increment, or an hour and a 30-minute increment; that is, 45-minute time zone displacements
  /// are not allowed.
  /// </summary>
  /// <remarks>
  /// Members of this structure to all intents and purposes are the same as, and behave like, 
  /// the .NET Database 'System.DateTimeOffset' data type.
  /// </remarks>
  public struct IfxDateTimeOffset: global::System.Data.SqlTypes.INullable
  {

    /// <summary>
    /// The default struct has m_notNull false, so this instance reports IsNull true and carries a
    /// zero offset.
    /// </summary>
    public static readonly IfxDateTimeOffset Null = new IfxDateTimeOffset();

    private IfxDateTime m_TimeStampPart;
    private TimeSpan m_Offset;
    /// <summary>
    /// For internal Use
    /// </summary>
    private bool m_notNull; 
     
    /// <summary>
    /// Gets whether the value is NULL.
    /// </summary>
    /// <returns>True if the current IfxDateTimeOffset structure has a null value (IsNull property is True), otherwise False.</returns>
    public bool IsNull
    {
      get {
        pdApiEntry(1674);/* trcpt */
        // Logs the same value that is returned, typed as a boolean.
        pdApiExit1(1674,0,PD_TYPE_BOOL,0,!(m_notNull)/* trcpt*/);
        return !(m_notNull);
      }
    }

    /// <summary>
    /// Gets the time difference between the local time zone and the UTC.
    /// </summary>
    public TimeSpan TimeZoneOffset
    {
      get {
        pdApiEntry(1676);/* trcpt */
        pdApiExit1(1676,0,PD_TYPE_STRING,0,this.m_Offset/* trcpt*/);
        return this.m_Offset;
      }
    }

    /// <summary>
    /// Gets the .NET Framework Date and Time object (<see cref="System.DateTime">System.DatyTime</see>) and the Time Zone 
    /// Offse (<see cref="System.TimeSpan">System.TimeSpan</see>).
    /// </summary>
    public System.DateTimeOffset Value
    {
      get{
        pdApiEntry(1677);/* trcpt */
        DateTimeOffset temp = new DateTimeOffset(m_TimeStampPart.Value, this.m_Offset);
        pdApiExit1(1677,0,PD_TYPE_STRING,0,temp/* trcpt*/);
        return temp;
      }
    }

	/// <summary>
	/// Exposes the timestamp part alone, without the offset.
	/// </summary>
	internal IfxDateTime IntenalIfxDateTime
	{
		get
		{
			return this.m_TimeStampPart;
		}
	}

    internal string IfxDateTimeOffset_GetStringValue
    {
      get
      {
	// A null value has no timestamp to format, so this throws instead of returning text.
	if (!m_notNull)
	{
		throw ADP.TraceException(new IfxNullValueException());
	}

        DateTime InternalDateTime = this.m_TimeStampPart.InternalDateTime;
        // The DateTimeOffset constructor throws ArgumentException when the offset is not whole
        // minutes, is more than 14 hours either way, or does not suit the DateTime's Kind. The
        // resulting string follows the current culture's format.
        DateTimeOffset DateWithOffset = new DateTimeOffset(InternalDateTime, TimeZoneOffset);

        return DateWithOffset.ToString();
      }
    }

    /// <summary> <para> Initializes a new instance of the <see cref="IfxDateTimeOffset">IBM.Data.Prireria.IfxDateTimeOffset</see> structure.</para>
    /// </summary>
    internal IfxDateTimeOffset(IfxDateTime value, TimeSpan Offset)
    {
        // This is the only constructor that checks the offset. Parse, MaxValue and MinValue reach
        // it; the public constructors store the offset as given.
        if(!IsValidOffset(Offset))
        {
                throw(ADP.ArgumentOutOfRange(Offset.TotalHours.ToString()));
        }
        m_TimeStampPart = value;
        this.m_Offset = Offset;
        m_notNull = true;
    }

    /// <summary> <para> Initializes a new instance of the <see cref="IfxDateTimeOffset">IBM.Data.Prireria.IfxDateTimeOffset</see> structure.</para>
    /// </summary>
    public IfxDateTimeOffset(DateTimeOffset value)
    {
      pdApiEntry1(1678,PD_TYPE_STRING,0,value/* trcpt*/);
      // DateTimeOffset.DateTime is the clock time at the given offset, with Kind Unspecified. The
      // offset is kept apart in m_Offset and joined back by Value.
      this.m_TimeStampPart = value.DateTime;
      this.m_Offset = value.Offset;
      m_notNull = true;
      pdApiExit(1678);/* trcpt */
    }




    /// <summary>
    /// Make a .NET Framework Date and Time object (<see cref="System.DateTime">System.DateTimiOffset</see>). 
    /// </summary>
    /// <param name="source">A IfxDateTimeOffset value.</param>
    /// <returns>A .NET Framework Date and Time object (<see cref="System.DateTimeOffset">System.DateTimeOffset</see>). </returns>
    public static explicit operator System.DateTimeOffset(IfxDateTimeOffset source)
    {
      pdApiEntry1(1686,PD_TYPE_STRING,0,source/* trcpt*/);
      DateTimeOffset Result = source.Value;
      pdApiExit1(1686,0,PD_TYPE_STRING,0,Result/* trcpt*/);
      return Result;
    }
    
    /// <summary>
    /// Converts a Framework Data and Time Object (<see cref="System.DateTimeOffset">System.DateTimiOffset</see>) object to a  
    /// IfxDateTimeOffset object.
    /// </summary>
    /// <param name="source">A <see cref="System.DateTimeOffset">System.DateTimiOffset</see> to convert to a IfxDateTimeOffset.</param>
    /// <returns>A IfxDateTimeOffset structure.</returns>
    public static implicit operator IfxDateTimeOffset(System.DateTimeOffset source)
    {
      pdApiEntry1(1687,PD_TYPE_STRING,0,source/* trcpt*/);
      // Lets a DateTimeOffset be passed wherever this type is expected; the result is never Null.
      IfxDateTimeOffset Result = new IfxDateTimeOffset(source);
      pdApiExit1(1687,0,PD_TYPE_STRING,0,Result/* trcpt*/);
      return Result;
    }


    /// <summary>
    /// Returns a string containing the content of the <b ><see cref="IBM.Data.Prireria.IfxDateTimeOffset">IfxDateTimeOffset</see>.<see cref="IBM.Data.Prireria.IfxDateTimeOffset.Value">Value</see></b> Property of this instance.
    /// 
    /// </summary>
    /// <returns> String containing the <b ><see cref="IBM.Data.Prireria.IfxDateTimeOffset">IfxDateTimeOffset</see>.<see cref="IBM.Data.Prireria.IfxDateTimeOffset.Value">Value</see></b> property of this instance.</returns>
    public override string ToString()
    {
      pdApiEntry(1685);/* trcpt */
      String Result = null;
      if(!m_notNull)
      {
        // A null value returns the literal "Null" before the exit trace point is written.
        return "Null";
      }else
      {
        // TimeSpan2TimeZoneOffset throws for an offset that fails IsValidOffset, so a value
        // holding such an offset cannot be turned into a string here.
        Result = m_TimeStampPart.ToString() + TimeSpan2TimeZoneOffset(this.m_Offset);
        pdApiExit1(1685,0,PD_TYPE_STRING,0,Result/* trcpt*/);
        return Result;
      }
    }


    /// <summary>
    /// Checks a TimeSpan against the same hour and minute limits as the string form.
    /// (int)TotalHours truncates toward zero, so -5:30 gives hour -5 and minute -30, and -0:30
    /// gives hour 0 with the sign carried only by the minute. Seconds are not looked at.
    /// </summary>
    internal static bool IsValidOffset(TimeSpan Offset) 
    {
      bool bOk = true;
      int tzoneHour = (int)Offset.TotalHours;
      int tzoneMinute = Offset.Minutes;
      int Sign = 1;

      // With a zero hour the sign can only come from the minutes, as in -0:30.
      if(tzoneHour == 0)
      {
        if(tzoneMinute < 0)
        {
          Sign = - 1;
        }
      }
      else if(tzoneHour < 0)
      {
        // A TimeSpan's components share one sign, so a negative hour with positive minutes cannot
        // come from a single TimeSpan and is refused straight away.
        if(tzoneMinute <= 0)
        {
          Sign = - 1;
        }
        else
        {
          bOk = false;
          return(bOk);
        }
      }

      // Both parts are made non-negative before the uint cast below, because a negative int cast
      // to uint wraps to a very large number.
      tzoneHour *= Sign;
      tzoneMinute *= Sign;
      bOk = IsValidOffsetValues(Sign, (uint)tzoneHour, (uint)tzoneMinute);

      return(bOk);

    }

    /// <summary>
    /// Accepts minutes 0 to 59. With a negative sign, hours up to 12 are accepted. With a positive
    /// sign, hours up to 14 are accepted, and 14 only with zero minutes. Any sign other than 1 or
    /// -1 fails.
    /// </summary>
    private static bool IsValidOffsetValues(int sign, uint hh, uint mm)
    {
      bool bOk = true;
      // Minutes are checked first, so an out-of-range minute fails whatever the sign.
      if(mm > 59)
      {
        bOk = false;
      }else

      if(sign == -1) 
      {
        if(hh > 12)
        {
          bOk = false;
        }
      }
      else
      {
        if(sign == 1)
        { 
          if(hh > 14)
          {
            bOk = false;
          }else
          {
            if((hh == 14) && (mm > 0))
            {
              bOk = false;
            }
          }
        }
        else
        {
          bOk = false;
        }
      }
      return bOk;
    }


    /// <summary>
    /// Produces the six-character form (sign, two-digit hour, colon, two-digit minute) that Parse
    /// reads back off the end of a string. Seconds in the offset are dropped.
    /// </summary>
    private static string TimeSpan2TimeZoneOffset(TimeSpan Offset)
    {
      if(!IsValidOffset(Offset))
      {
              throw(ADP.ArgumentOutOfRange(Offset.TotalHours.ToString()));
      }

      int tzoneHour = Offset.Hours;
      int tzoneMinute = Offset.Minutes;
      int Sign = 1;

      // Either part being negative means the whole offset is negative. Checking the minutes
      // matters for -0:30, where Hours is 0.
      if((tzoneHour < 0) || (tzoneMinute < 0))
      {
        Sign = - 1;
      }
      tzoneHour *= Sign;
      tzoneMinute *= Sign;

      // Example: TimeSpan(-5, -30, 0) becomes "-05:30" and TimeSpan(5, 45, 0) becomes "+05:45".
      return string.Format("{0}{1:00}:{2:00}", Sign == 1 ? "+" : "-", tzoneHour, tzoneMinute);
    }

  internal static uint ECF_ID_CAT_EXTERNAL_API =3/* trcpt */;
  internal static uint PROD_ID =3/* trcpt */;
  internal static uint SQLT_NMP =84/* trcpt */;
  internal static uint ECF_ID_CAT_SHIFT =16/* trcpt */;
  /// <summary>
  /// Each shift is the previous one plus the width of the field below it. Cat takes 3 bits, so comp
  /// starts at 19; comp takes 8, so prod starts at 27.
  /// </summary>
  internal static uint ECF_ID_COMP_SHIFT =ECF_ID_CAT_SHIFT+3/* trcpt */;
  internal static uint ECF_ID_PROD_SHIFT =ECF_ID_COMP_SHIFT+8/* trcpt */;
  internal static uint PD_TYPE_BOOL =34/* trcpt */;
  internal static uint PD_TYPE_STRING =6/* trcpt */;

  /// <summary>
  /// Packs a trace id with func in the low bits, cat from bit 16, comp from bit 19 and prod from
  /// bit 27. For example, NMP_API_ID(1674) = 1674 | 3&lt;&lt;16 | 84&lt;&lt;19 | 3&lt;&lt;27 =
  /// 446891658. A value wider than its slot spills into the next field without any error.
  /// </summary>
  internal static uint ECF_ID_PACK (uint prod, uint comp, uint cat, uint func)
  {
    return func|(cat<<((int)ECF_ID_CAT_SHIFT))|(comp<<((int)ECF_ID_COMP_SHIFT))|(prod<<((int)ECF_ID_PROD_SHIFT))/* trcpt */;
  }
  
  internal static uint NMP_API_ID (uint fnc)
  {
    return ECF_ID_PACK (PROD_ID,SQLT_NMP,ECF_ID_CAT_EXTERNAL_API,fnc)/* trcpt */;
  }
  
  internal static void pdApiEntry (uint fnc)
  {
    IfxTrace.PDEntry (NMP_API_ID (fnc))/* trcpt */;
  }
  
  internal static void pdApiEntry1 (uint fnc,uint t1,int s1,System.Object d1)
  {
    IfxTrace.PDEntry1 (NMP_API_ID (fnc),t1,s1,d1)/* trcpt */;
  }
  
  internal static void pdApiExit (uint fnc)
  {
            // No address is traced, so every exit passes zero.
            ulong pAddr = 0;

            IfxTrace.PDExit (NMP_API_ID (fnc), 0, pAddr)/* trcpt */;
  }
  
  internal static void pdApiExit1 (uint fnc,int rc,uint t1,int s1,System.Object d1)
  {
            ulong pAddr = 0;

            IfxTrace.PDExit1 (NMP_API_ID (fnc), rc, pAddr, t1, s1, d1)/* trcpt */;
  }
  
  }
}
