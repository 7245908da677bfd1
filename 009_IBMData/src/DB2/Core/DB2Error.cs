/*
 * Holds one DB2 warning or error: its message, SQLSTATE, native error code and row number. Each
 * public property getter reads its field between a trace entry call and a trace exit call under
 * its own function number. Internal predicates classify the error by native code and message text,
 * or by SQLSTATE alone. The static helpers below pack a function number into a 32-bit identifier
 * and pass it to DB2Trace. Api helpers pack it with the external API category and Fnc helpers with
 * the internal one, so the same number gives two different identifiers.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace IBM.Data.DB2
{
  /// <summary>
  /// Collects information relevant to a warning or error returned by DB2.
  /// </summary>
  [Serializable]
  public sealed class DB2Error
  {
    /////////////////////////////////////////////////////////////////
    // INSTANCE VARIABLES 
    /////////////////////////////////////////////////////////////////
    internal string _message;
    /// <summary>
    /// Can be null, because the constructor replaces a state of five blanks with null.
    /// </summary>
    internal string _state;
    /// <summary>
    /// Compared with -270 by IsFunctionNotSupportedError.
    /// </summary>
    internal int _nativeerror;
    /// <summary>
    /// Set to -1 when the three-argument constructor is used.
    /// </summary>
    internal int _iRowNumber;

    /////////////////////////////////////////////////////////////////
    // CLASS INITIALIZATION
    /////////////////////////////////////////////////////////////////
    internal DB2Error(
      string message,
      string state,
      int nativeerror,
      int rownumber)
    {
      // Traces entry under internal function number 150 and logs all four arguments. Each one goes
      // in as a (type code, size, value) triple, with strings as PD_TYPE_STRING and integers as
      // PD_TYPE_SINT.
      pdFncEntry4(150,
        PD_TYPE_STRING, 0, message,
        PD_TYPE_STRING, 0, state,
        PD_TYPE_SINT, 0, nativeerror,
        PD_TYPE_SINT, 0, rownumber);

      _message = message;
      _state = state;
      _nativeerror = nativeerror;
      _iRowNumber = rownumber;

      // A blank SQLSTATE of exactly five spaces is stored as null, so SQLState returns null and
      // none of the state predicates match it. Probe 21 records that the swap happened. Any other
      // text, including an empty string or a shorter run of blanks, is kept as given.
      if (_state == "     ")
      {
        _state = null;
        pdFncData(150, 21);
      }

      // Closes the entry trace opened above with return code 0. It runs on both paths, so each
      // entry has a matching exit.
      pdFncExit(150);
    }

    /// <summary>
    /// Passes -1 as the row number, so RowNumber reports -1 when no row was given.
    /// </summary>
    internal DB2Error(
      string message,
      string state,
      int nativeerror) : this(message, state, nativeerror, -1)
    {
    }

    /////////////////////////////////////////////////////////////////
    // PUBLIC PROPERTIES
    /////////////////////////////////////////////////////////////////

    /// <summary>
    /// The full text of the error.
    /// </summary>
    public string Message
    {
      get
      {
        // Getter trace numbers run 1709 to 1713 in property order. Each getter passes the same
        // number to its entry and exit calls so the trace can pair them.
        pdApiEntry(1709);
        // The trace logs the raw field, which may be null, before the substitution below.
        pdApiExit1(1709, 0, PD_TYPE_STRING, 0, _message);
        // Message never returns null; a null field comes back as String.Empty.
        if (_message == null)
          return String.Empty;
        else
          return _message;
      }
    }

    /// <summary>
    /// A five-digit string of numbers and/or uppercase letters that identifies the source of the error.
    /// </summary>
    public string SQLState
    {
      get
      {
        pdApiEntry(1710);
        pdApiExit1(1710, 0, PD_TYPE_STRING, 0, _state);
        // Unlike Message, this passes null through, for example after a blank state was cleared in
        // the constructor.
        return _state;
      }
    }

    /// <summary>
    /// The number returned from Db2 is specific to the data source.
    /// </summary>
    public int NativeError
    {
      get
      {
        pdApiEntry(1711);
        pdApiExit1(1711, 0, PD_TYPE_SINT, 0, _nativeerror);
        return _nativeerror;
      }
    }

    /// <summary>
    /// The name of the object that generated the error.
    /// </summary>
    public string Source
    {
      get
      {
        pdApiEntry(1712);
        pdApiExit(1712);
        // Returns the same constant for every error, whatever produced it.
        return "IBM.Data.DB2";
      }
    }

    /// <summary>
    /// The Row number of the command object when the error occurred
    /// </summary>
    public int RowNumber
    {
      get
      {
        pdApiEntry(1713);
        pdApiExit1(1713, 0, PD_TYPE_SINT, 0, _iRowNumber);
        return _iRowNumber;
      }
    }

    /// <summary>
    /// Returns Message, so it gives an empty string rather than null when there is no text.
    /// </summary>
    public override string ToString()
    {
      return Message;
    }


    internal bool IsFunctionNotSupportedError(int reasonCode)
    {
      // Both checks must hold: native error -270 and the message containing the formatted marker.
      // For reasonCode 63 the search text is (Reason code = "63" with the closing quote included,
      // so a message reading "630" does not match. The && skips the message search unless the code
      // is -270.
      return _nativeerror == -270 && ((_message.IndexOf(String.Format("(Reason code = \"{0}\"", reasonCode)) != -1));
    }

    internal bool IsACanNotGetScrollableCursorError
    {
      get
      {
        // Reason code 63 under native error -270 counts as this condition.
        return IsFunctionNotSupportedError(63);
      }
    }


    internal bool IsUpdateDeleteConcurrencyViolation
    {
      get
      {
        // Exact comparison, so a null or differently cased state gives false.
        return this._state == "24512";
      }
    }

    internal bool IsProcessingCanceled
    {
      get
      {
        // Only states 57014 and HY008 count as canceled processing; any other state, including
        // null, falls to false.
        switch (this._state)
        {
          case "57014":
          case "HY008":
            return true;
          default:
            return false;
        }
      }
    }

    /////////////////////////////////////////////////////////////////
    // ECF USE
    /////////////////////////////////////////////////////////////////
    internal static uint ECF_ID_CAT_INTERNAL_API = 2u;
    /// <summary>
    /// Category values go into bits 16–18 of a packed identifier. External (3) is used for Api
    /// helpers and internal (2) for Fnc helpers.
    /// </summary>
    internal static uint ECF_ID_CAT_EXTERNAL_API = 3u;
    /// <summary>
    /// Product code 3 lands in bits 27 and up.
    /// </summary>
    internal static uint PROD_DB2 = 3u;
    /// <summary>
    /// Component 84 lands in bits 19–26.
    /// </summary>
    internal static uint SQLT_NMP = 84u;

    /// <summary>
    /// ECF_ID_PACK does not read these fields. It shifts by the literals 16, 19 and 27, which equal
    /// the values computed here: 16, 16+3 and 19+8.
    /// </summary>
    internal static uint ECF_ID_CAT_SHIFT = 16u;
    internal static uint ECF_ID_COMP_SHIFT = ECF_ID_CAT_SHIFT + 3;
    internal static uint ECF_ID_PROD_SHIFT = ECF_ID_COMP_SHIFT + 8;

    internal static uint ECF_ID_PACK(uint prod,
                    uint comp,
                    uint cat,
                    uint func)
    {
      // ORs the four parts into one uint. For NMP_API_ID(1709): 3<<27 = 0x18000000, 84<<19 =
      // 0x02A00000, 3<<16 = 0x00030000 and 1709 = 0x6AD, giving 0x1AA306AD. A func of 65536 or
      // more, a cat of 8 or more or a comp of 256 or more spills into the next field's bits. Bits
      // shifted past bit 31 are dropped.
      return (func) |
             (cat << 16) |
             (comp << 19) |
             (prod << 27);
    }

    internal static uint NMP_API_ID(
      uint fnc)
    {
      // External API identifier, category 3, used by the pdApi helpers.
      return ECF_ID_PACK(
                      PROD_DB2,
                      SQLT_NMP,
                      ECF_ID_CAT_EXTERNAL_API,
                      (uint)fnc);
    }

    internal static uint NMP_FNC_ID(
     uint fnc)
    {
      // Internal identifier, category 2. For function 150 the result is 0x1AA20096, against
      // 0x1AA30096 from NMP_API_ID.
      return ECF_ID_PACK(
                      PROD_DB2,
                      SQLT_NMP,
                      ECF_ID_CAT_INTERNAL_API,
                      (uint)fnc);
    }

    /////////////////////////////////////////////////////////////////
    // PD Trace hooks
    /////////////////////////////////////////////////////////////////
    internal static uint PD_TYPE_BOOL = 34;
    /// <summary>
    /// Type codes go in the t arguments so the tracer knows how to format the paired object.
    /// </summary>
    internal static uint PD_TYPE_STRING = 6;
    internal static uint PD_TYPE_SINT = 13;
    internal static uint PD_TYPE_UINT = 3;
    internal static uint PD_TYPE_PTR = 1;
    internal static uint PD_TYPE_HEXDUMP = 4;
    internal static uint PD_TYPE_DECIMAL = 35;
    internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 0xaa00003;

    /// <summary>
    /// Api helpers wrap public getters, as in the properties above.
    /// </summary>
    internal static void pdApiEntry(
       uint fnc)
    {
      DB2Trace.PDEntry(
              NMP_API_ID(fnc));
    }

    /// <summary>
    /// Entry helpers numbered N take N (type, size, data) triples and pass them to the DB2Trace
    /// call of the same arity. Callers in this class pass size 0.
    /// </summary>
    internal static void pdApiEntry1(
       uint fnc,
       uint t1,
       int s1,
       object d1)
    {
      DB2Trace.PDEntry1(
              NMP_API_ID(fnc),
              t1, s1, d1);
    }

    /// <summary>
    /// Same as pdApiEntry1 with two triples.
    /// </summary>
    internal static void pdApiEntry2(
       uint fnc,
       uint t1,
       int s1,
       object d1,
       uint t2,
       int s2,
       object d2)
    {
      DB2Trace.PDEntry2(
              NMP_API_ID(fnc),
              t1, s1, d1,
              t2, s2, d2);
    }

    /// <summary>
    /// Three triples.
    /// </summary>
    internal static void pdApiEntry3(
       uint fnc,
       uint t1,
       int s1,
       object d1,
       uint t2,
       int s2,
       object d2,
       uint t3,
       int s3,
       object d3)
    {
      DB2Trace.PDEntry3(
              NMP_API_ID(fnc),
              t1, s1, d1,
              t2, s2, d2,
              t3, s3, d3);
    }

    /// <summary>
    /// Four triples.
    /// </summary>
    internal static void pdApiEntry4(
       uint fnc,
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
       object d4)
    {
      DB2Trace.PDEntry4(
              NMP_API_ID(fnc),
              t1, s1, d1,
              t2, s2, d2,
              t3, s3, d3,
              t4, s4, d4);
    }

    /// <summary>
    /// Five triples.
    /// </summary>
    internal static void pdApiEntry5(
       uint fnc,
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
       object d5)
    {
      DB2Trace.PDEntry5(
              NMP_API_ID(fnc),
              t1, s1, d1,
              t2, s2, d2,
              t3, s3, d3,
              t4, s4, d4,
              t5, s5, d5);
    }

    /// <summary>
    /// Seven triples; there is no six-triple Api entry helper.
    /// </summary>
    internal static void pdApiEntry7(
       uint fnc,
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
       object d5,
       uint t6,
       int s6,
       object d6,
       uint t7,
       int s7,
       object d7)
    {
      DB2Trace.PDEntry7(
              NMP_API_ID(fnc),
              t1, s1, d1,
              t2, s2, d2,
              t3, s3, d3,
              t4, s4, d4,
              t5, s5, d5,
              t6, s6, d6,
              t7, s7, d7);
    }

    /// <summary>
    /// Exit with return code 0. The ulong passed to PDExit is always 0 here and in every exit
    /// helper below.
    /// </summary>
    internal static void pdApiExit(
      uint fnc)
    {
      ulong dummy = 0;
      DB2Trace.PDExit(
              NMP_API_ID(fnc),
              0,
              dummy);
    }

    /// <summary>
    /// Like pdApiExit but logs the caller's return code.
    /// </summary>
    internal static void pdApiExitRC(
      uint fnc,
      int rc)
    {
      ulong dummy = 0;
      DB2Trace.PDExit(
              NMP_API_ID(fnc),
              rc,
             dummy);
    }

    /// <summary>
    /// Logs a return code plus one value; the property getters use it to log the value they return.
    /// </summary>
    internal static void pdApiExit1(
       uint fnc,
       int rc,
       uint t1,
       int s1,
       object d1)
    {
      ulong dummy = 0;
      DB2Trace.PDExit1(
              NMP_API_ID(fnc),
              rc, dummy,
              t1, s1, d1);
    }

    /// <summary>
    /// Exit with two logged values.
    /// </summary>
    internal static void pdApiExit2(
       uint fnc,
       int rc,
       uint t1,
       int s1,
       object d1,
       uint t2,
       int s2,
       object d2)
    {
      ulong dummy = 0;
      DB2Trace.PDExit2(
              NMP_API_ID(fnc),
              rc, dummy,
              t1, s1, d1,
              t2, s2, d2);
    }

    /// <summary>
    /// Exit with three logged values.
    /// </summary>
    internal static void pdApiExit3(
       uint fnc,
       int rc,
       uint t1,
       int s1,
       object d1,
       uint t2,
       int s2,
       object d2,
       uint t3,
       int s3,
       object d3)
    {
      ulong dummy = 0;
      DB2Trace.PDExit3(
              NMP_API_ID(fnc),
              rc, dummy,
              t1, s1, d1,
              t2, s2, d2,
              t3, s3, d3);
    }

    /// <summary>
    /// Writes an empty string under the given probe number, marking a point without data.
    /// </summary>
    internal static void pdApiData(
      uint fnc,
      uint probe)
    {
      DB2Trace.PDData1(
              NMP_API_ID(fnc),
              probe, PD_TYPE_STRING,
              0, String.Empty);
    }

    /// <summary>
    /// Probe with one typed value.
    /// </summary>
    internal static void pdApiData1(
       uint fnc,
       uint probe,
       uint t1,
       int s1,
       object d1)
    {
      DB2Trace.PDData1(
              NMP_API_ID(fnc),
              probe, t1, s1, d1);
    }

    /// <summary>
    /// Probe with two typed values.
    /// </summary>
    internal static void pdApiData2(
       uint fnc,
       uint probe,
       uint t1,
       int s1,
       object d1,
       uint t2,
       int s2,
       object d2)
    {
      DB2Trace.PDData2(
              NMP_API_ID(fnc),
              probe, t1, s1, d1, t2, s2, d2);
    }

    /// <summary>
    /// Probe with three typed values.
    /// </summary>
    internal static void pdApiData3(
       uint fnc,
       uint probe,
       uint t1,
       int s1,
       object d1,
       uint t2,
       int s2,
       object d2,
       uint t3,
       int s3,
       object d3)
    {
      DB2Trace.PDData3(
              NMP_API_ID(fnc),
              probe, t1, s1, d1,
              t2, s2, d2, t3, s3, d3);
    }

    /// <summary>
    /// Probe with four typed values.
    /// </summary>
    internal static void pdApiData4(
       uint fnc,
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
       object d4)
    {
      DB2Trace.PDData4(
              NMP_API_ID(fnc),
              probe, t1, s1, d1,
              t2, s2, d2, t3, s3, d3,
              t4, s4, d4);
    }

    /// <summary>
    /// Fnc helpers mirror the Api ones but pack with NMP_FNC_ID. The constructor uses them with
    /// number 150.
    /// </summary>
    internal static void pdFncEntry(
     uint fnc)
    {
      DB2Trace.PDEntry(
              NMP_FNC_ID(fnc));
    }

    /// <summary>
    /// One-triple internal entry.
    /// </summary>
    internal static void pdFncEntry1(
       uint fnc,
       uint t1,
       int s1,
       object oData1)
    {
      DB2Trace.PDEntry1(
              NMP_FNC_ID(fnc),
              t1, s1, oData1);
    }

    /// <summary>
    /// Two-triple internal entry.
    /// </summary>
    internal static void pdFncEntry2(
       uint fnc,
       uint t1,
       int s1,
       object oData1,
       uint t2,
       int s2,
       object oData2)
    {
      DB2Trace.PDEntry2(
              NMP_FNC_ID(fnc),
              t1, s1, oData1,
              t2, s2, oData2);
    }

    /// <summary>
    /// Three-triple internal entry.
    /// </summary>
    internal static void pdFncEntry3(
       uint fnc,
       uint t1,
       int s1,
       object oData1,
       uint t2,
       int s2,
       object oData2,
       uint t3,
       int s3,
       object oData3)
    {
      DB2Trace.PDEntry3(
              NMP_FNC_ID(fnc),
              t1, s1, oData1,
              t2, s2, oData2,
              t3, s3, oData3);
    }

    /// <summary>
    /// Four-triple internal entry, as called by the constructor.
    /// </summary>
    internal static void pdFncEntry4(
       uint fnc,
       uint t1,
       int s1,
       object oData1,
       uint t2,
       int s2,
       object oData2,
       uint t3,
       int s3,
       object oData3,
       uint t4,
       int s4,
       object oData4)
    {
      DB2Trace.PDEntry4(
              NMP_FNC_ID(fnc),
              t1, s1, oData1,
              t2, s2, oData2,
              t3, s3, oData3,
              t4, s4, oData4);
    }

    /// <summary>
    /// Five-triple internal entry.
    /// </summary>
    internal static void pdFncEntry5(
       uint fnc,
       uint t1,
       int s1,
       object oData1,
       uint t2,
       int s2,
       object oData2,
       uint t3,
       int s3,
       object oData3,
       uint t4,
       int s4,
       object oData4,
       uint t5,
       int s5,
       object oData5)
    {
      DB2Trace.PDEntry5(
              NMP_FNC_ID(fnc),
              t1, s1, oData1,
              t2, s2, oData2,
              t3, s3, oData3,
              t4, s4, oData4,
              t5, s5, oData5);
    }

    /// <summary>
    /// Exit with code 0, as called at the end of the constructor.
    /// </summary>
    internal static void pdFncExit(
      uint fnc)
    {
      ulong dummy = 0;
      DB2Trace.PDExit(
              NMP_FNC_ID(fnc),
              0,
              dummy);
    }

    /// <summary>
    /// Internal exit with the caller's return code.
    /// </summary>
    internal static void pdFncExitRC(
      uint fnc,
      int rc)
    {
      ulong dummy = 0;
      DB2Trace.PDExit(
              NMP_FNC_ID(fnc),
              rc,
             dummy);
    }

    /// <summary>
    /// Internal exit logging one value.
    /// </summary>
    internal static void pdFncExit1(
       uint fnc,
       int rc,
       uint t1,
       int s1,
       object d1)
    {
      ulong dummy = 0;
      DB2Trace.PDExit1(
              NMP_FNC_ID(fnc),
              rc, dummy,
              t1, s1, d1);
    }

    /// <summary>
    /// Internal exit logging two values.
    /// </summary>
    internal static void pdFncExit2(
       uint fnc,
       int rc,
       uint t1,
       int s1,
       object d1,
       uint t2,
       int s2,
       object d2)
    {
      ulong dummy = 0;
      DB2Trace.PDExit2(
              NMP_FNC_ID(fnc),
              rc, dummy,
              t1, s1, d1,
              t2, s2, d2);
    }

    /// <summary>
    /// Internal exit logging three values.
    /// </summary>
    internal static void pdFncExit3(
       uint fnc,
       int rc,
       uint t1,
       int s1,
       object d1,
       uint t2,
       int s2,
       object d2,
       uint t3,
       int s3,
       object d3)
    {
      ulong dummy = 0;
      DB2Trace.PDExit3(
              NMP_FNC_ID(fnc),
              rc, dummy,
              t1, s1, d1,
              t2, s2, d2,
              t3, s3, d3);
    }

    /// <summary>
    /// Logs the fixed text PROBE ONLY under the probe number. The constructor's blank-state branch
    /// uses this with probe 21.
    /// </summary>
    internal static void pdFncData(
      uint fnc,
      uint probe)
    {
      DB2Trace.PDData1(
              NMP_FNC_ID(fnc),
              probe, PD_TYPE_STRING,
              0, "PROBE ONLY");
    }

    /// <summary>
    /// Probe with one typed value.
    /// </summary>
    internal static void pdFncData1(
       uint fnc,
       uint probe,
       uint t1,
       int s1,
       object d1)
    {
      DB2Trace.PDData1(
              NMP_FNC_ID(fnc),
              probe, t1, s1, d1);
    }

    /// <summary>
    /// Probe with two typed values.
    /// </summary>
    internal static void pdFncData2(
       uint fnc,
       uint probe,
       uint t1,
       int s1,
       object d1,
       uint t2,
       int s2,
       object d2)
    {
      DB2Trace.PDData2(
              NMP_FNC_ID(fnc),
              probe, t1, s1, d1, t2, s2, d2);
    }

    /// <summary>
    /// Probe with three typed values.
    /// </summary>
    internal static void pdFncData3(
       uint fnc,
       uint probe,
       uint t1,
       int s1,
       object d1,
       uint t2,
       int s2,
       object d2,
       uint t3,
       int s3,
       object d3)
    {
      DB2Trace.PDData3(
              NMP_FNC_ID(fnc),
              probe, t1, s1, d1,
              t2, s2, d2, t3, s3, d3);
    }

    /// <summary>
    /// Probe with four typed values.
    /// </summary>
    internal static void pdFncData4(
       uint fnc,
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
       object d4)
    {
      DB2Trace.PDData4(
              NMP_FNC_ID(fnc),
              probe, t1, s1, d1,
              t2, s2, d2, t3, s3, d3,
              t4, s4, d4);
    }

    /// <summary>
    /// Probe with five typed values; only the Fnc family has a five-value probe helper.
    /// </summary>
    internal static void pdFncData5(
       uint fnc,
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
       object d5)
    {
      DB2Trace.PDData5(
              NMP_FNC_ID(fnc),
              probe, t1, s1, d1,
              t2, s2, d2, t3, s3, d3,
              t4, s4, d4, t5, s5, d5);
    }

    /// <summary>
    /// Packs the number with NMP_API_ID, the same identifier the Api helpers produce, before asking
    /// DB2Trace for a stack trace at the probe.
    /// </summary>
    internal static void pdFncStackTrace(
      uint fnc,
      uint probe)
    {
      DB2Trace.PDStackTrace(
              NMP_API_ID(fnc),
              probe);
    }

    internal static void pdTraceCodePath(
     UInt32 nbit)
    {
    }

  }//class 
}//namespace 
