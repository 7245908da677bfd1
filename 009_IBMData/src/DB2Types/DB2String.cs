using System.Data.SqlTypes;
using IBM.Data.DB2;


namespace IBM.Data.DB2Types 
{
  /// <summary>
  /// As a value type, default(DB2String), including the Null field, has m_value null and m_notNull
  /// false. It therefore reports IsNull true without running the constructor.
  /// </summary>
  public struct DB2String : INullable
  {
    /// <summary>
    /// Holds the wrapped text; it is meaningful only while m_notNull is true.
    /// </summary>
    private string  m_value ;
    /// <summary>
    /// Stored as "not null" so that the all-false default struct means SQL NULL; IsNull and
    /// ToString test its negation.
    /// </summary>
    private bool    m_notNull ;

    public DB2String (string value) 
    { 
      // Traces the incoming argument before storing it; function number 1644 is reused by the
      // matching pdApiExit so the two records pair up.
      pdApiEntry1 ( 1644u,
                    PD_TYPE_STRING,
                    0,
                    (object) value  ) ; 
                    
      m_value   = value;
      // Only a null reference makes the value NULL: an empty string gives a non-null DB2String
      // whose Value is "".
      m_notNull = (value != null);

      pdApiExit ( 1644u ) ;
    }

    public string Value
    {
      get
      {
        pdApiEntry ( 1645u ) ;

        // Both branches write an exit record before leaving, with rc 0 on success and -1 when the
        // value is NULL, so the trace shows which path was taken.
        if (m_notNull)
        {
          pdApiExit1 ( 1645u, 
                       0, 
                       PD_TYPE_STRING, 
                       0, 
                       (object) m_value ) ;

          return m_value;
        }
        else
        {
          pdApiExit1 ( 1645u, 
                       -1, 
                       PD_TYPE_STRING, 
                       0, 
                       (object) m_value ) ;

          // Reading Value on a NULL instance, such as DB2String.Null or new DB2String(null),
          // always throws, so callers must check IsNull first. The new exception goes through
          // ADP.TraceException, and whatever that returns is what gets thrown.
          throw ADP.TraceException(new DB2NullValueException());
        }
      }
    }

    public bool IsNull
    {
      get 
      {
        pdApiEntry ( 1646u ) ;
        
        // The bool result is boxed into the object slot and tagged PD_TYPE_BOOL, so the trace
        // records it as a bool rather than as text.
        pdApiExit1 ( 1646u, 
                     0, 
                     PD_TYPE_BOOL, 
                     0, 
                     !m_notNull ) ;
        
        return !m_notNull;
      }
    }

    /// <summary>
    /// Explicit because it can fail: it reads source.Value, so a NULL source throws
    /// DB2NullValueException. In that case this operator's own exit record is never written, and
    /// only Value's rc -1 exit appears after the entry record.
    /// </summary>
    public static explicit operator string(DB2String source)
    {
      // The whole struct is boxed for the entry record, so the traced data is the DB2String itself
      // and not its text.
      pdApiEntry1 ( 1647u, 
                    PD_TYPE_STRING, 
                    0, 
                    (object) source ) ;

      string dbs = source.Value ;

      pdApiExit1 ( 1647u,
                   0,
                   PD_TYPE_STRING,
                   0,
                   dbs ) ;

      return dbs;
    }

    /// <summary>
    /// Implicit because every string, null included, maps to a DB2String without failing: null
    /// becomes a NULL instance and anything else a non-null one.
    /// </summary>
    public static implicit operator DB2String(string source)
    {
      pdApiEntry1 ( 1648u,
                    PD_TYPE_STRING,
                    0,
                    (object) source  ) ;

      DB2String s = new DB2String (source);

      // Logs the newly built struct, boxed as object, under the PD_TYPE_STRING tag.
      pdApiExit1 ( 1648u,
                   0,
                   PD_TYPE_STRING,
                   0,
                   s ) ;

      return s;
    }

    /// <summary>
    /// Unlike Value, this never throws. A NULL instance returns the literal text "Null", so a
    /// stored string "Null" and SQL NULL print identically; use IsNull to tell them apart.
    /// </summary>
    public override string ToString()
    {
      pdApiEntry ( 1649u ) ;

      string s;
      if (m_notNull)
      {
        s = m_value;
      }
      else
      {
        s = "Null" ;
      }

      pdApiExit1 ( 1649u,
                   0,
                   PD_TYPE_STRING,
                   0,
                   s ) ;

      return s;
    }

    /// <summary>
    /// Builds a 32-bit id by OR-ing fields into fixed bit positions: func in bits 0-15, cat in
    /// 16-18, comp in 19-26 and prod from bit 27 up. Nothing masks the inputs, so a func of 65536
    /// or more, or a cat above 7, would overlap the next field. For example, NMP_API_ID(1644) gives
    /// 1644 | 196608 (3&lt;&lt;16) | 44040192 (84&lt;&lt;19) | 402653184 (3&lt;&lt;27) = 446891628.
    /// </summary>
    static internal uint ECF_ID_PACK ( uint prod,
                                       uint comp,
                                       uint cat,
                                       uint func ) 
    {    
      return ( func           |
              (cat  << 16) |
              (comp << 19) |
              (prod << 27) );
    }

    /// <summary>
    /// Builds ids for the public members of this type. It shares product and component with
    /// NMP_FNC_ID and differs only in category 3 instead of 2, so NMP_API_ID(n) exceeds
    /// NMP_FNC_ID(n) by exactly 1&lt;&lt;16 = 65536.
    /// </summary>
    static internal uint NMP_API_ID(uint fnc)
    {
      return ECF_ID_PACK(
                         PROD_DB2,
                         SQLT_NMP,
                         ECF_ID_CAT_EXTERNAL_API,
                         fnc  );
    }

    /// <summary>
    /// Internal-category counterpart used by every pdFnc* helper, so one function number logged
    /// through pdApi* and through pdFnc* yields two distinct ids.
    /// </summary>
    static internal uint NMP_FNC_ID(uint fnc)
    {
      return ECF_ID_PACK(
                         PROD_DB2,
                         SQLT_NMP,
                         ECF_ID_CAT_INTERNAL_API, 
                         fnc  );
    }

    /// <summary>
    /// Entry record with no payload. Each pdApiEntryN forwards N (type, second value, data) triples
    /// in the order given; the family jumps from five triples to seven with no six-triple form.
    /// </summary>
    static internal void pdApiEntry (uint fnc)
    {
      DB2Trace.PDEntry(NMP_API_ID(fnc)) ;
    }

    static internal void pdApiEntry1 (uint fnc,
                                      uint t1, int s1, object d1)
    {
      DB2Trace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1) ;
    }

    static internal void pdApiEntry2 (uint fnc,
                                      uint t1, int s1, object d1,
                                      uint t2, int s2, object d2)
    {
      DB2Trace.PDEntry2(NMP_API_ID(fnc), t1, s1, d1,
                        t2, s2, d2);
    }

    static internal void pdApiEntry3 (uint fnc,
                                      uint t1, int s1, object d1,
                                      uint t2, int s2, object d2,
                                      uint t3, int s3, object d3)
    {
      DB2Trace.PDEntry3 (NMP_API_ID(fnc),
                         t1, s1, d1,
                         t2, s2, d2,
                         t3, s3, d3);
    }

    static internal void pdApiEntry4 (uint fnc,
                                      uint t1, int s1, object d1,
                                      uint t2, int s2, object d2,
                                      uint t3, int s3, object d3,
                                      uint t4, int s4, object d4)
    {
      DB2Trace.PDEntry4 (NMP_API_ID(fnc),
                         t1, s1, d1,
                         t2, s2, d2,
                         t3, s3, d3,
                         t4, s4, d4);
    }

    static internal void pdApiEntry5(uint fnc,
                                     uint t1, int s1, object d1,
                                     uint t2, int s2, object d2,
                                     uint t3, int s3, object d3,
                                     uint t4, int s4, object d4,
                                     uint t5, int s5, object d5)

    {
      DB2Trace.PDEntry5 (NMP_API_ID(fnc),
                         t1, s1, d1,
                         t2, s2, d2,
                         t3, s3, d3,
                         t4, s4, d4,
                         t5, s5, d5);
    }

    static internal void pdApiEntry7(uint fnc,
                                     uint t1, int s1, object d1,
                                     uint t2, int s2, object d2,
                                     uint t3, int s3, object d3,
                                     uint t4, int s4, object d4,
                                     uint t5, int s5, object d5,
                                     uint t6, int s6, object d6,
                                     uint t7, int s7, object d7   )
    {
      DB2Trace.PDEntry7 (NMP_API_ID(fnc),
                         t1, s1, d1,
                         t2, s2, d2,
                         t3, s3, d3,
                         t4, s4, d4,
                         t5, s5, d5,
                         t6, s6, d6,
                         t7, s7, d7);
    }

    /// <summary>
    /// Every exit helper passes 0 as the ulong rt argument, so only rc varies. pdApiExit always
    /// reports rc 0, while pdApiExitRC lets the caller supply a status code.
    /// </summary>
    static internal void pdApiExit(uint fnc)
    {
      ulong rt = 0;

      DB2Trace.PDExit(NMP_API_ID(fnc), 0, rt);
    }

    static internal void pdApiExitRC(uint fnc, int rc)
    {
      ulong rt = 0;

      DB2Trace.PDExit(NMP_API_ID(fnc), rc, rt);
    }

    /// <summary>
    /// Exit record with one typed payload; the property getters and operators use it to log the
    /// value they hand back.
    /// </summary>
    static internal void pdApiExit1(uint fnc, int rc,
                                    uint t1, int s1, object d1)
    {
      ulong rt = 0;

      DB2Trace.PDExit1 (NMP_API_ID(fnc), rc, 
                        rt,
                        t1, s1, d1);
    }

    static internal void pdApiExit2(uint fnc, int rc,
                                    uint t1, int s1, object d1,
                                    uint t2, int s2, object d2)
    {
      ulong rt = 0;

      DB2Trace.PDExit2 (NMP_API_ID(fnc), rc, 
                        rt,
                        t1, s1, d1,
                        t2, s2, d2);
    }

    static internal void pdApiExit3(uint fnc, int rc,
                                    uint t1, int s1, object d1,
                                    uint t2, int s2, object d2,
                                    uint t3, int s3, object d3)
    {
      ulong rt = 0;
      DB2Trace.PDExit3 (NMP_API_ID(fnc), rc, 
                        rt,
                        t1, s1, d1,
                        t2, s2, d2,
                        t3, s3, d3);
    }

    /// <summary>
    /// Data record for a probe point with no caller payload. It still sends one triple, an empty
    /// string tagged PD_TYPE_STRING, because it calls DB2Trace.PDData1. The pdApiDataN variants
    /// instead pass N caller triples after the probe number.
    /// </summary>
    static internal void pdApiData(uint fnc, 
                                   uint probe )
    {
      DB2Trace.PDData1 (NMP_API_ID(fnc), 
                        probe,
                        PD_TYPE_STRING, 
                        0, 
                        ""            ) ;
    }

    static internal void pdApiData1(uint fnc, 
                                    uint probe, 
                                    uint t1, 
                                    int s1, 
                                    object d1 )
    {
      DB2Trace.PDData1 (NMP_API_ID(fnc), probe, t1, s1, d1) ;
    }

    static internal void pdApiData2(uint fnc, 
                                    uint probe, 
                                    uint t1, 
                                    int s1, 
                                    object d1,
                                    uint t2, 
                                    int s2, 
                                    object d2 )
    {
      DB2Trace.PDData2 (NMP_API_ID(fnc), probe, 
                        t1, s1, d1, 
                        t2, s2, d2     ) ;
    }

    static internal void pdApiData3(uint fnc, 
                                    uint probe,
                                    uint t1, 
                                    int s1, 
                                    object d1,
                                    uint t2, 
                                    int s2, 
                                    object d2,
                                    uint t3, 
                                    int s3, 
                                    object d3     )
    {
      DB2Trace.PDData3 (NMP_API_ID(fnc), probe, 
                        t1, s1, d1, 
                        t2, s2, d2, 
                        t3, s3, d3 );
    }

    static internal void pdApiData4(uint fnc, 
                                    uint probe,
                                    uint t1, 
                                    int s1, 
                                    object d1,
                                    uint t2, 
                                    int s2, 
                                    object d2,
                                    uint t3, 
                                    int s3, 
                                    object d3,
                                    uint t4, 
                                    int s4, 
                                    object d4      )
    {
      DB2Trace.PDData4 (NMP_API_ID(fnc), probe, 
                        t1, s1, d1, 
                        t2, s2, d2, 
                        t3, s3, d3, 
                        t4, s4, d4 );
    }

    /// <summary>
    /// The pdFnc* helpers mirror the pdApi* ones in argument order and forwarding, except that they
    /// build the id with NMP_FNC_ID; the entry family here stops at five triples.
    /// </summary>
    static internal void pdFncEntry(uint fnc)
    {
      DB2Trace.PDEntry(NMP_FNC_ID(fnc));
    }

    static internal void pdFncEntry1(uint fnc,
                                     uint t1, int s1, object oData1)
    {
      DB2Trace.PDEntry1(NMP_FNC_ID(fnc), t1, s1, oData1);
    }

    static internal void pdFncEntry2(uint fnc,
                                     uint t1, int s1, object oData1,
                                     uint t2, int s2, object oData2)
    {
      DB2Trace.PDEntry2(NMP_FNC_ID(fnc), t1, s1, oData1,
                        t2, s2, oData2);
    }

    static internal void pdFncEntry3(uint fnc,
                                     uint t1, int s1, 
                                     object oData1,
                                     uint t2, int s2, 
                                     object oData2,
                                     uint t3, int s3, 
                                     object oData3  )
    {
      DB2Trace.PDEntry3(NMP_FNC_ID(fnc),    
                        t1, s1, oData1,
                        t2, s2, oData2,
                        t3, s3, oData3);
    }

    static internal void pdFncEntry4(uint fnc,
                                     uint t1, int s1, object oData1,
                                     uint t2, int s2, object oData2,
                                     uint t3, int s3, object oData3,
                                     uint t4, int s4, object oData4)
    {
      DB2Trace.PDEntry4(NMP_FNC_ID(fnc),
                         t1, s1, oData1,
                         t2, s2, oData2,
                         t3, s3, oData3,
                         t4, s4, oData4);
    }

    static internal void pdFncEntry5(uint fnc,
                                     uint t1, int s1, object oData1,
                                     uint t2, int s2, object oData2,
                                     uint t3, int s3, object oData3,
                                     uint t4, int s4, object oData4,
                                     uint t5, int s5, object oData5)
    {
      DB2Trace.PDEntry5(NMP_FNC_ID(fnc),
                        t1, s1, oData1,
                        t2, s2, oData2,
                        t3, s3, oData3,
                        t4, s4, oData4,
                        t5, s5, oData5);
    }

    /// <summary>
    /// As on the API side, rt is fixed at 0 and rc is the only status the exit record carries;
    /// pdFncExitRC is the form that takes a caller's code.
    /// </summary>
    static internal void pdFncExit(uint fnc)
    {
      ulong rt = 0 ;

      DB2Trace.PDExit(NMP_FNC_ID(fnc), 0, rt);
    }

    static internal void pdFncExitRC(uint fnc, int rc)
    {
      ulong rt = 0 ;

      DB2Trace.PDExit(NMP_FNC_ID(fnc), rc, rt);
    }

    static internal void pdFncExit1(uint fnc, int rc,
                                    uint t1, int s1, object d1)
    {
      ulong rt = 0;

      DB2Trace.PDExit1(NMP_FNC_ID(fnc), rc, rt,
                       t1, s1, d1);
    }

    static internal void pdFncExit2(uint fnc, int rc,
                                    uint t1, int s1, object d1,
                                    uint t2, int s2, object d2)
    {
      ulong rt = 0;

      DB2Trace.PDExit2(NMP_FNC_ID(fnc), rc, rt,
                       t1, s1, d1,
                       t2, s2, d2);
    }

    static internal void pdFncExit3(uint fnc, int rc,
                                    uint t1, int s1, object d1,
                                    uint t2, int s2, object d2,
                                    uint t3, int s3, object d3)
    {
      ulong rt = 0;

      DB2Trace.PDExit3(NMP_FNC_ID(fnc), rc, rt,
                       t1, s1, d1,
                       t2, s2, d2,
                       t3, s3, d3);
    }

    /// <summary>
    /// Unlike pdApiData, fills the required single payload with the text "PROBE ONLY", so the
    /// record itself states that no caller data was attached.
    /// </summary>
    static internal void pdFncData(uint fnc, 
                                   uint probe )
    {
      DB2Trace.PDData1 (NMP_FNC_ID(fnc), 
                        probe,
                        PD_TYPE_STRING, 
                        0, 
                        "PROBE ONLY"   );
    }

    static internal void pdFncData1(uint fnc, 
                                    uint probe, 
                                    uint t1, 
                                    int s1, 
                                    object d1 )
    {
      DB2Trace.PDData1(NMP_FNC_ID(fnc), 
                       probe, 
                       t1, s1, d1);
    }

    static internal void pdFncData2(uint fnc, 
                                    uint probe, 
                                    uint t1, 
                                    int s1, 
                                    object d1,
                                    uint t2, 
                                    int s2, 
                                    object d2 )
    {
      DB2Trace.PDData2(NMP_FNC_ID(fnc), 
                       probe, 
                       t1, s1, d1,
                       t2, s2, d2);
    }

    static internal void pdFncData3(uint fnc, 
                                    uint probe,
                                    uint t1, 
                                    int s1, 
                                    object d1,
                                    uint t2, 
                                    int s2, 
                                    object d2,
                                    uint t3, 
                                    int s3, 
                                    object d3     )
    {
      DB2Trace.PDData3(NMP_FNC_ID(fnc), 
                       probe, 
                       t1, s1, d1,
                       t2, s2, d2,
                       t3, s3, d3 );
    }

    static internal void pdFncData4(uint fnc, 
                                    uint probe,
                                    uint t1, 
                                    int s1, 
                                    object d1,
                                    uint t2, 
                                    int s2, 
                                    object d2,
                                    uint t3, 
                                    int s3, 
                                    object d3,
                                    uint t4, 
                                    int s4, 
                                    object d4      )
    {
      DB2Trace.PDData4(NMP_FNC_ID(fnc), 
                       probe, 
                       t1, s1, d1,
                       t2, s2, d2,
                       t3, s3, d3,
                       t4, s4, d4);
    }

    static internal void pdFncData5(uint fnc, 
                                    uint probe,
                                    uint t1, 
                                    int s1, 
                                    object d1,
                                    uint t2, 
                                    int s2, 
                                    object d2,
                                    uint t3, 
                                    int s3, 
                                    object d3,
                                    uint t4, 
                                    int s4, 
                                    object d4,
                                    uint t5, 
                                    int s5, 
                                    object d5      )
    {
      DB2Trace.PDData5(NMP_FNC_ID(fnc), 
                       probe, 
                       t1, s1, d1,
                       t2, s2, d2,
                       t3, s3, d3,
                       t4, s4, d4,
                       t5, s5, d5);
    }

    /// <summary>
    /// Writes a stack-trace record at the given probe through DB2Trace.PDStackTrace, with no typed
    /// payload.
    /// </summary>
    static internal void pdFncStackTrace(uint fnc, 
                                         uint probe )
    {
      DB2Trace.PDStackTrace (NMP_API_ID(fnc), 
                             probe);
    }

    /// <summary>
    /// Shared NULL instance built from the parameterless struct constructor: IsNull is true, Value
    /// throws and ToString returns "Null". Because DB2String is a struct, each read of this field
    /// yields a copy.
    /// </summary>
    public static readonly DB2String Null = new DB2String();

    /// <summary>
    /// Category codes that ECF_ID_PACK places in bits 16-18; both values fit in the three bits
    /// available there.
    /// </summary>
    static internal uint ECF_ID_CAT_INTERNAL_API = 2;
    static internal uint ECF_ID_CAT_EXTERNAL_API = 3;
    /// <summary>
    /// Product and component codes packed into every id. SQLT_NMP (84) must stay below 256 to fit
    /// bits 19-26, and PROD_DB2 occupies bits 27 and up.
    /// </summary>
    static internal uint PROD_DB2 = 3;
    static internal uint SQLT_NMP = 84;
    /// <summary>
    /// These equal the literal shift counts 16, 19 and 27 written out in ECF_ID_PACK; changing
    /// these fields alone does not move any bits.
    /// </summary>
    static internal uint ECF_ID_CAT_SHIFT = 16;
    static internal uint ECF_ID_COMP_SHIFT = 19;
    static internal uint ECF_ID_PROD_SHIFT = 27;
    /// <summary>
    /// Type tags passed as the first element of each trace triple. Within this file only
    /// PD_TYPE_STRING and PD_TYPE_BOOL are passed.
    /// </summary>
    static internal uint PD_TYPE_BOOL = 34;
    static internal uint PD_TYPE_STRING = 6;
    static internal uint PD_TYPE_SINT = 13;
    static internal uint PD_TYPE_UINT = 3;
    static internal uint PD_TYPE_PTR = 1;
    static internal uint PD_TYPE_HEXDUMP = 4;
    static internal uint PD_TYPE_DECIMAL = 35;
    static internal uint PD_TYPE_NMP_CONNECTIONSTRING = 178257923;

    static internal void pdTraceCodePath(uint nbit)
    {}
  }
}
