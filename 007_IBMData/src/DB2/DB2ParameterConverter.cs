/*
 * Supplies design-time conversion for DB2Parameter. When asked for an InstanceDescriptor,
 * ConvertTo checks which parameter properties differ from their defaults and encodes that as a bit
 * mask. It then picks the shortest DB2Parameter constructor that can rebuild the object, and hands
 * every other request to ExpandableObjectConverter. Both overrides wrap their work in trace entry
 * and exit calls. The rest of the class is static trace helpers: they pack a product, component,
 * category and function number into one 32-bit id and pass typed data items on to DB2Trace.
 */
namespace IBM.Data.Db2
{
  using System;



  using System.ComponentModel;
  using System.ComponentModel.Design.Serialization;
  using System.Reflection;
  using System.Data;
  using System.Data.Common;
  using System.Drawing;
  using System.Security;
  using System.Security.Permissions;

  internal sealed class DB2ParameterConverter : ExpandableObjectConverter
  {
    [SecuritySafeCritical]
    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
      // Entry and exit use the same function number, 114, so the two trace records can be paired.
      // The destination type is logged as the one data item, tagged as a string.
      pdFncEntry1(114u, PD_TYPE_STRING, 0, destinationType);
      bool cmpRes;
      // Reporting InstanceDescriptor support is what lets design-time serializers ask ConvertTo
      // for a constructor call. Every other destination keeps the base class's expandable-object
      // behaviour.
      if (destinationType == typeof(InstanceDescriptor))
      {
        cmpRes = true;
      }
      else
      {
        cmpRes = base.CanConvertTo(context, destinationType);
      }
      pdFncExit1(114u, 0, PD_TYPE_BOOL, 0, cmpRes);
      return cmpRes;
    }

    [SecuritySafeCritical]
    public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
    {
      object convertRes = null;
      pdFncEntry1(115u, PD_TYPE_STRING, 0, destinationType);
      if (destinationType == null)
      {
        throw ADP.ArgumentNull("destinationType");
      }

      if ((typeof(InstanceDescriptor) == destinationType) && value is DB2Parameter)
      {
        DB2Parameter p = (DB2Parameter)value;
        // Each bit marks one group of properties that is away from its default: 1 for a DB2Type
        // other than Char, 2 for a nonzero Size, 4 for a SourceColumn, 8 for a non-null Value, and
        // 16 for Direction, IsNullable, Precision, Scale or SourceVersion. For example, a non-Char
        // parameter with Size 10 and nothing else set gives 1|2 = 3.
        int flags = 0;
        if (DB2Type.Char != p.DB2Type)
        {
          flags |= 1;
        }
        if (0 != p.Size)
        {
          flags |= 2;
        }
        if (!ADP.IsEmpty(p.SourceColumn))
        {
          flags |= 4;
        }
        if (null != p.Value)
        {
          flags |= 8;
        }
        if ((ParameterDirection.Input != p.Direction) || p.IsNullable
          || (0 != p.Precision) || (0 != p.Scale) || (DataRowVersion.Current != p.SourceVersion))
        {
          flags |= 16;
        }

        Type[] ctorParams;
        object[] ctorValues;
        // The mask picks the smallest constructor whose arguments cover every set bit. A mask of 3
        // picks (name, type, size), and 5 or 7 pick the four-argument form that adds SourceColumn;
        // that form passes Size even when it is zero. Any mask with bit 16, or with bit 8 plus
        // another bit (such as 8|2 = 10), falls to default and uses the full ten-argument
        // constructor.
        switch (flags)
        {
          case 0:
          case 1:
            ctorParams = new Type[] { typeof(string), typeof(DB2Type) };
            ctorValues = new object[] { p.ParameterName, p.DB2Type };
            break;
          case 2:
          case 3:
            ctorParams = new Type[] { typeof(string), typeof(DB2Type), typeof(int) };
            ctorValues = new object[] { p.ParameterName, p.DB2Type, p.Size };
            break;
          case 4:
          case 5:
          case 6:
          case 7:
            ctorParams = new Type[] { typeof(string), typeof(DB2Type), typeof(int), typeof(string) };
            ctorValues = new object[] { p.ParameterName, p.DB2Type, p.Size, p.SourceColumn };
            break;
          // Reached only when Value is the sole non-default property, so DB2Type is Char and Size
          // is 0. The constructor therefore needs just the name and the value.
          case 8:
            ctorParams = new Type[] { typeof(string), typeof(object) };
            ctorValues = new object[] { p.ParameterName, p.Value };
            break;
          case 16:
          default:
            ctorParams = new Type[] { typeof(string), typeof(DB2Type), typeof(int), typeof(ParameterDirection),
              typeof(bool), typeof(byte), typeof(byte), typeof(string), typeof(DataRowVersion), typeof(object) };
            ctorValues = new object[] { p.ParameterName, p.DB2Type, p.Size, p.Direction, p.IsNullable,
              p.Precision, p.Scale, p.SourceColumn, p.SourceVersion, p.Value };
            break;
        }

        // GetConstructor searches public instance constructors for exactly these argument types.
        // If none matches, convertRes stays null and the base converter handles the request, so no
        // exception is raised here.
        ConstructorInfo ctor = typeof(DB2Parameter).GetConstructor(ctorParams);
        if (null != ctor)
        {
          convertRes = new InstanceDescriptor(ctor, ctorValues);
        }
      }
      // This also covers values that are not a DB2Parameter and destinations other than
      // InstanceDescriptor. The base TypeConverter then converts to string or throws
      // NotSupportedException.
      if (null == convertRes)
      {
        convertRes = base.ConvertTo(context, culture, value, destinationType);
      }

      pdFncExit(115u);
      return convertRes;
    }

    /// <summary>
    /// These shifts put the category at bit 16, the component at bit 19 and the product at bit 27
    /// of one id. The function number sits in the low bits unmasked, so it must stay below 65536 or
    /// it overlaps the category.
    /// </summary>
    internal static uint ECF_ID_CAT_EXTERNAL_API = 3;
    internal static uint ECF_ID_CAT_INTERNAL_API = 2;
    internal static uint ECF_ID_CAT_SHIFT = 16;
    internal static uint ECF_ID_COMP_SHIFT = 19;
    /// <summary>
    /// Worked example for NMP_FNC_ID(114): 114 | (2 &lt;&lt; 16) | (84 &lt;&lt; 19) | (3 &lt;&lt;
    /// 27) = 114 + 131072 + 44040192 + 402653184 = 446824562. ECF_ID_PROD_SHIFT is declared below,
    /// but as a static field it is already set before this can run.
    /// </summary>
    internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func)
    {
      return func | (cat << (int)ECF_ID_CAT_SHIFT)
          | (comp << (int)ECF_ID_COMP_SHIFT) | (prod << (int)ECF_ID_PROD_SHIFT);
    }
    internal static uint ECF_ID_PROD_SHIFT = 27;
    /// <summary>
    /// The API id and the internal id differ only in the category field (3 versus 2). The same
    /// function number can therefore be traced either as an external entry point or as an internal
    /// routine.
    /// </summary>
    internal static uint NMP_API_ID(uint fnc)
    {
      return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc);
    }
    internal static uint NMP_FNC_ID(uint fnc)
    {
      return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc);
    }
    /// <summary>
    /// These are type tags passed as the t arguments of the trace helpers. Each one labels the
    /// matching data object, for example PD_TYPE_STRING with destinationType and PD_TYPE_BOOL with
    /// the CanConvertTo result.
    /// </summary>
    internal static uint PD_TYPE_BOOL = 34;
    internal static uint PD_TYPE_DECIMAL = 35;
    internal static uint PD_TYPE_HEXDUMP = 4;
    internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 178257923;
    internal static uint PD_TYPE_PTR = 1;
    internal static uint PD_TYPE_SINT = 13;
    internal static uint PD_TYPE_STRING = 6;
    internal static uint PD_TYPE_UINT = 3;
    internal static uint PROD_DB2 = 3;
    internal static uint SQLT_NMP = 84;
    /// <summary>
    /// The pdApi helpers forward to the DB2Trace call with the same number of items, using an
    /// external-API id. Each s argument is passed through unchanged next to its type tag and data
    /// object.
    /// </summary>
    internal static void pdApiEntry(uint fnc)
    {
      DB2Trace.PDEntry(NMP_API_ID(fnc));
    }
    internal static void pdApiEntry1(uint fnc, uint t1, int s1, object d1)
    {
      DB2Trace.PDEntry1(NMP_API_ID(fnc), t1, s1,
        d1);
    }
    internal static void pdApiEntry2(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
      DB2Trace.PDEntry2(NMP_API_ID(fnc), t1, s1,
        d1, t2, s2, d2);
    }
    internal static void pdApiEntry3(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2,
      uint t3, int s3, object d3)
    {
      DB2Trace.PDEntry3(NMP_API_ID(fnc), t1, s1,
        d1, t2, s2, d2, t3, s3, d3);
    }
    internal static void pdApiEntry4(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2,
      uint t3, int s3, object d3, uint t4, int s4, object d4)
    {
      DB2Trace.PDEntry4(NMP_API_ID(fnc), t1, s1,
        d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }
    internal static void pdApiEntry5(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2,
      uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5)
    {
      DB2Trace.PDEntry5(NMP_API_ID(fnc), t1, s1,
        d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
    }
    internal static void pdApiEntry7(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2,
      uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5, uint t6, int s6, object d6,
      uint t7, int s7, object d7)
    {
      DB2Trace.PDEntry7(NMP_API_ID(fnc), t1, s1,
        d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5, t6, s6, d6, t7, s7, d7);
    }
    /// <summary>
    /// Exit helpers always pass an eindex of 0. pdApiExit and pdFncExit also report a return code
    /// of 0, while the RC and numbered variants take the code from the caller.
    /// </summary>
    internal static void pdApiExit(uint fnc)
    {
      ulong eindex = 0;
      DB2Trace.PDExit(NMP_API_ID(fnc), 0, eindex);
    }
    internal static void pdApiExitRC(uint fnc, int rc)
    {
      ulong eindex = 0;
      DB2Trace.PDExit(NMP_API_ID(fnc), rc, eindex);
    }
    internal static void pdApiExit1(uint fnc, int rc, uint t1, int s1, object d1)
    {
      ulong eindex = 0;
      DB2Trace.PDExit1(NMP_API_ID(fnc), rc, eindex, t1, s1,
        d1);
    }
    internal static void pdApiExit2(uint fnc, int rc, uint t1, int s1, object d1,
      uint t2, int s2, object d2)
    {
      ulong eindex = 0;
      DB2Trace.PDExit2(NMP_API_ID(fnc), rc, eindex, t1, s1,
        d1, t2, s2, d2);
    }
    internal static void pdApiExit3(uint fnc, int rc, uint t1, int s1, object d1,
      uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
      ulong eindex = 0;
      DB2Trace.PDExit3(NMP_API_ID(fnc), rc, eindex, t1, s1,
        d1, t2, s2, d2, t3, s3, d3);
    }
    /// <summary>
    /// Records a probe point with an empty-string payload, for cases where only the probe number
    /// matters.
    /// </summary>
    internal static void pdApiData(uint fnc, uint probe)
    {
      DB2Trace.PDData1(NMP_API_ID(fnc), probe, PD_TYPE_STRING, 0, string.Empty);
    }
    internal static void pdApiData1(uint fnc, uint probe, uint t1, int s1, object d1)
    {
      DB2Trace.PDData1(NMP_API_ID(fnc), probe, t1, s1,
        d1);
    }
    internal static void pdApiData2(uint fnc, uint probe, uint t1, int s1, object d1,
      uint t2, int s2, object d2)
    {
      DB2Trace.PDData2(NMP_API_ID(fnc), probe, t1, s1,
        d1, t2, s2, d2);
    }
    internal static void pdApiData3(uint fnc, uint probe, uint t1, int s1, object d1,
      uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
      DB2Trace.PDData3(NMP_API_ID(fnc), probe, t1, s1,
        d1, t2, s2, d2, t3, s3, d3);
    }
    internal static void pdApiData4(uint fnc, uint probe, uint t1, int s1, object d1,
      uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
    {
      DB2Trace.PDData4(NMP_API_ID(fnc), probe, t1, s1,
        d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }
    /// <summary>
    /// The pdFnc helpers mirror the pdApi ones but use the internal-API category, which is what
    /// CanConvertTo and ConvertTo use.
    /// </summary>
    internal static void pdFncEntry(uint fnc)
    {
      DB2Trace.PDEntry(NMP_FNC_ID(fnc));
    }
    internal static void pdFncEntry1(uint fnc, uint t1, int s1, object oData1)
    {
      DB2Trace.PDEntry1(NMP_FNC_ID(fnc), t1, s1, oData1);
    }
    internal static void pdFncEntry2(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2)
    {
      DB2Trace.PDEntry2(NMP_FNC_ID(fnc), t1, s1,
        oData1, t2, s2, oData2);
    }
    internal static void pdFncEntry3(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2,
      uint t3, int s3, object oData3)
    {
      DB2Trace.PDEntry3(NMP_FNC_ID(fnc), t1, s1,
        oData1, t2, s2, oData2, t3, s3, oData3);
    }
    internal static void pdFncEntry4(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2,
      uint t3, int s3, object oData3, uint t4, int s4, object oData4)
    {
      DB2Trace.PDEntry4(NMP_FNC_ID(fnc), t1, s1,
        oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4);
    }
    internal static void pdFncEntry5(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2,
      uint t3, int s3, object oData3, uint t4, int s4, object oData4, uint t5, int s5, object oData5)
    {
      DB2Trace.PDEntry5(NMP_FNC_ID(fnc), t1, s1,
        oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4, t5, s5, oData5);
    }
    internal static void pdFncExit(uint fnc)
    {
      ulong eindex = 0;
      DB2Trace.PDExit(NMP_FNC_ID(fnc), 0, eindex);
    }
    internal static void pdFncExitRC(uint fnc, int rc)
    {
      ulong eindex = 0;
      DB2Trace.PDExit(NMP_FNC_ID(fnc), rc, eindex);
    }
    internal static void pdFncExit1(uint fnc, int rc, uint t1, int s1, object d1)
    {
      ulong eindex = 0;
      DB2Trace.PDExit1(NMP_FNC_ID(fnc), rc, eindex, t1, s1,
        d1);
    }
    internal static void pdFncExit2(uint fnc, int rc, uint t1, int s1, object d1,
      uint t2, int s2, object d2)
    {
      ulong eindex = 0;
      DB2Trace.PDExit2(NMP_FNC_ID(fnc), rc, eindex, t1, s1,
        d1, t2, s2, d2);
    }
    internal static void pdFncExit3(uint fnc, int rc, uint t1, int s1, object d1,
      uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
      ulong eindex = 0;
      DB2Trace.PDExit3(NMP_FNC_ID(fnc), rc, eindex, t1, s1,
        d1, t2, s2, d2, t3, s3, d3);
    }
    /// <summary>
    /// Unlike pdApiData, this helper sends the placeholder text PROBE ONLY as its payload.
    /// </summary>
    internal static void pdFncData(uint fnc, uint probe)
    {
      DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, PD_TYPE_STRING, 0, "PROBE ONLY");
    }
    internal static void pdFncData1(uint fnc, uint probe, uint t1, int s1, object d1)
    {
      DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, t1, s1,
        d1);
    }
    internal static void pdFncData2(uint fnc, uint probe, uint t1, int s1, object d1,
      uint t2, int s2, object d2)
    {
      DB2Trace.PDData2(NMP_FNC_ID(fnc), probe, t1, s1,
        d1, t2, s2, d2);
    }
    internal static void pdFncData3(uint fnc, uint probe, uint t1, int s1, object d1,
      uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
      DB2Trace.PDData3(NMP_FNC_ID(fnc), probe, t1, s1,
        d1, t2, s2, d2, t3, s3, d3);
    }
    internal static void pdFncData4(uint fnc, uint probe, uint t1, int s1, object d1,
      uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
    {
      DB2Trace.PDData4(NMP_FNC_ID(fnc), probe, t1, s1,
        d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }
    internal static void pdFncData5(uint fnc, uint probe, uint t1, int s1, object d1,
      uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4,
      uint t5, int s5, object d5)
    {
      DB2Trace.PDData5(NMP_FNC_ID(fnc), probe, t1, s1,
        d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
    }
    internal static void pdFncStackTrace(uint fnc, uint probe)
    {
      DB2Trace.PDStackTrace(NMP_API_ID(fnc), probe);
    }
    internal static void pdTraceCodePath(uint nbit)
    {
    }
  }
}
