/*
 * Converts an IfxParameter into an InstanceDescriptor so that design tools can rebuild it from a
 * constructor call. A bit mask records which properties differ from their defaults, the mask picks
 * a parameter-type list, and reflection looks up the matching constructor. If that lookup fails,
 * or the target or the value is of another kind, the work passes to the base expandable converter.
 * Both overrides wrap their work in trace entry and exit calls, which pack a function number into
 * a trace id using the static shift constants at the end of the class.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Data;
using System.Globalization;
using System.Reflection;

namespace IBM.Data.Prireria
{
    /// <summary>
    /// Type converter that lets design tools serialize a IfxParameter as a constructor call,
    /// choosing the shortest constructor that carries every non-default property.
    /// </summary>
    internal sealed class IfxParameterConverter : ExpandableObjectConverter
    {
        [System.Security.SecuritySafeCritical]
        override public bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Logs the requested destination type under function number 114, which the exit call
            // below reuses so the two records pair up.
            pdFncEntry1(114, PD_TYPE_STRING, 0, destinationType);
            bool rc;
            // Any value qualifies here, although ConvertTo builds a descriptor only when the value
            // is an IfxParameter.
            if (destinationType == typeof(InstanceDescriptor))
            {
                rc = true;
            }
            else
            {
                rc = base.CanConvertTo(context, destinationType);
            }
            pdFncExit1(114, 0, PD_TYPE_BOOL, 0, rc);
            return rc;
        }

        [System.Security.SecuritySafeCritical]
        override public object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            object objReturn = null;
            pdFncEntry1(115, PD_TYPE_STRING, 0, destinationType);

            // This throws after the entry trace has run, so no exit record follows on this path.
            if (destinationType == (Type)null)
            {
                throw ADP.ArgumentNull("destinationType");
            }
            if ((destinationType == typeof(InstanceDescriptor)) && value is IfxParameter)
            {
                IfxParameter p = (IfxParameter)value;
                Object[] args;
                Type[] types;

                // Each bit marks a property that differs from its default: 1 IfxType, 2 Size, 4
                // SourceColumn, 8 Value, 0x10 any of the rarely set properties. For example, Size
                // 10 with SourceColumn "ID" and IfxType Char gives 2|4 = 6, the four-argument
                // constructor.
                int flags = 0;
                if (IfxType.Char != p.IfxType)
                {
                    flags |= 1;
                }
                if (0 != p.Size)
                {
                    flags |= 2;
                }
                if (!string.IsNullOrEmpty(p.SourceColumn))
                {
                    flags |= 4;
                }
                // DBNull.Value is a non-null object, so a parameter holding it also sets bit 8.
                if (null != p.Value)
                {
                    flags |= 8;
                }
                // Any one of these five properties is enough to force the ten-argument
                // constructor, whatever the other bits are.
                if ((ParameterDirection.Input != p.Direction) || p.IsNullable || (0 != p.Precision) || (0 != p.Scale) || (DataRowVersion.Current != p.SourceVersion))
                {
                    flags |= 0x10;
                }

                switch (flags)
                {
                    // With no bits set, the two-argument form still passes IfxType, which is then
                    // Char.
                    case 0: // default(Type)
                    case 1: // IfxType
                        {
                            types = new Type[] { typeof(string), typeof(IfxType) };
                            args = new object[] { p.ParameterName, p.IfxType };
                            break;
                        }
                    case 2: // Size
                    case 3: // Size, IfxType
                        {
                            types = new Type[] { typeof(string), typeof(IfxType), typeof(Int32) };
                            args = new object[] { p.ParameterName, p.IfxType, p.Size };
                            break;
                        }
                    case 4: // SourceColumn
                    case 5: // SourceColumn, IfxType
                    case 6: // SourceColumn, Size
                    case 7: // SourceColumn, Size, IfxType
                        {
                            types = new Type[] { typeof(string), typeof(IfxType), typeof(Int32), typeof(string) };
                            args = new object[] { p.ParameterName, p.IfxType, p.Size, p.SourceColumn };
                            break;
                        }
                    // Only a Value with nothing else set takes this form; Value with IfxType gives
                    // 8|1 = 9 and falls to the default case.
                    case 8: // Value
                        types = new Type[] { typeof(string), typeof(object) };
                        args = new object[] { p.ParameterName, p.Value };
                        break;
                    // Covers masks 9 through 31: every mask with bit 0x10, or with Value combined
                    // with another bit.
                    default: // everything else
                        types = new Type[] {typeof(string), typeof(IfxType), typeof(Int32),
                            typeof(ParameterDirection), typeof(bool), typeof(byte), typeof(byte),
                            typeof(string), typeof(DataRowVersion), typeof(object)};
                            args = new object[] {p.ParameterName, p.IfxType, p.Size, p.Direction,
                        p.IsNullable, p.Precision, p.Scale, p.SourceColumn, p.SourceVersion, p.Value};
                            break;
                }
                // Matches a public constructor whose parameter types equal this array exactly and
                // in order, and returns null when none does.
                ConstructorInfo ctor = typeof(IfxParameter).GetConstructor(types);
                if (null != ctor)
                {
                    // The arguments must line up one for one with the types array chosen above.
                    objReturn = new InstanceDescriptor(ctor, args);
                }
            }
            // Reached for non-InstanceDescriptor targets, non-IfxParameter values and a failed
            // constructor lookup alike.
            if (objReturn == null)
            {
                objReturn = base.ConvertTo(context, culture, value, destinationType);
            }
            // Unlike CanConvertTo, this exit trace records no result value.
            pdFncExit(115);
            return objReturn;
        }

        /// <summary>
        /// Combines the fields by OR, with func in the low bits, cat from bit 16, comp from bit 19
        /// and prod from bit 27. For example, NMP_FNC_ID(114) = 0x72 | 0x20000 | 0x2A00000 |
        /// 0x18000000 = 0x1AA20072.
        /// </summary>
        internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func) { return (func | (cat << (int)ECF_ID_CAT_SHIFT) | (comp << (int)ECF_ID_COMP_SHIFT) | (prod << (int)ECF_ID_PROD_SHIFT)); }
        internal static uint ECF_ID_CAT_INTERNAL_API = 0x02;
        internal static uint PROD_ID = 0x03;
        internal static uint SQLT_NMP = 0x54;
        internal static uint ECF_ID_CAT_SHIFT = 16;
        internal static uint ECF_ID_COMP_SHIFT = 19;
        internal static uint ECF_ID_PROD_SHIFT = 27;
        internal static uint PD_TYPE_BOOL = 0x22;
        internal static uint PD_TYPE_STRING = 0x06;
        internal static uint NMP_FNC_ID(uint fnc) { return ECF_ID_PACK(PROD_ID, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc); }
        internal static void pdFncEntry1(uint fnc, uint t1, int s1, Object oData1) { IfxTrace.PDEntry1(NMP_FNC_ID(fnc), t1, s1, oData1); }
        /// <summary>
        /// Passes a return code of 0 and a zero for the second value, and logs no data.
        /// </summary>
        internal static void pdFncExit(uint fnc) { ulong t = 0; IfxTrace.PDExit(NMP_FNC_ID(fnc), 0, t); }
        /// <summary>
        /// Forwards the caller's return code together with one typed value, such as the bool from
        /// CanConvertTo.
        /// </summary>
        internal static void pdFncExit1(uint fnc, int rc, uint t1, int s1, Object d1) { ulong t = 0; IfxTrace.PDExit1(NMP_FNC_ID(fnc), rc, t, t1, s1, d1); }
    }
}
