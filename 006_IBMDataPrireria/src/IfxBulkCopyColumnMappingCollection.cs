using System;
using System.Collections;
using System.Text;
using System.Diagnostics.CodeAnalysis;

namespace IBM.Data.Prireria
{
  /// <summary>
  /// Provides a collection of column mappings between source data and an
  /// external resource, such as an <see cref="IfxBulkCopy"/> instance. This
  /// class cannot be inherited.
  /// </summary>
  public sealed class IfxBulkCopyColumnMappingCollection : CollectionBase
  {

    /// <summary>
    /// Gets or sets a <see cref="IfxBulkCopyColumnMapping"/> at the specified index.
    /// </summary>
    public IfxBulkCopyColumnMapping this[int index]
    {
      get
      {
        pdApiEntry1(714,
          PD_TYPE_SINT, 0, index);

        // Every stored item is non-null, because Add, Insert and the setter reject null. The
        // ToString call below depends on that.
        IfxBulkCopyColumnMapping value = (IfxBulkCopyColumnMapping)
          List[index];

        pdApiExit1(714,
          0, PD_TYPE_STRING, 0, value.ToString());

        return value;
      }
      set
      {
        pdApiEntry2(713,
          PD_TYPE_SINT, 0, index, PD_TYPE_STRING, 0, value);

        if (value == null)
        {
          throw ADP.CollectionNullValue("value",
            typeof(IfxBulkCopyColumnMappingCollection),
            typeof(IfxBulkCopyColumnMapping));
        }

        // CollectionBase routes a set through OnSet, not OnInsert, so the duplicate check above
        // does not run for a replacement made here.
        List[index] = value;

        pdApiExit(713);
      }
    }

    /// <summary>
    /// Returns a <see cref="string"/> that represents the current
    /// <see cref="IfxBulkCopyColumnMappingCollection"/>.
    /// </summary>
    /// <returns>The <see cref="string"/> that represents the current
    /// <see cref="IfxBulkCopyColumnMappingCollection"/>.</returns>
    public override string ToString()
    {
      pdApiEntry(1532);

      StringBuilder builder = new StringBuilder();
      builder.Append("{ ");

      foreach (IfxBulkCopyColumnMapping map in this)
      {
        builder.AppendFormat("({0}), ", map.ToString());
      }

      if (Count > 0)
      {
        // This removes the comma of the trailing ", " and keeps the space. Two mappings a and b
        // give "{ (a), (b) }". An empty collection skips this step and gives "{ }".
        builder.Remove(builder.Length - 2, 1);
      }

      builder.Append("}");

      string value = builder.ToString();

      pdApiExit1(1532,
        0, PD_TYPE_STRING, 0, value);

      return value;
    }

    /// <summary>
    /// Performs additional custom processes before inserting a new element
    /// into the collection.
    /// </summary>
    /// <param name="index">The zero-based index where
    /// <paramref name="inValue"/> should be inserted.</param>
    /// <param name="inValue">The new value of the element at
    /// <paramref name="index"/>.</param>
    protected override void OnInsert(int index, object inValue)
    {
      pdApiEntry2(1533,
        PD_TYPE_SINT, 0, index, PD_TYPE_STRING, 0, inValue);

      IfxBulkCopyColumnMapping map =
        (IfxBulkCopyColumnMapping)inValue;

      // The collection considers two column mappings to be identical when
      // they are both for the same source OR destination column. In other
      // words, the equals method returns true, when this is not the desired
      // behavior. We need to ensure that there is not already a column mapping
      // for the source or destination that we are attempting to add.
      //
      // If a mapping does exist for either the source or destination columns,
      // throw an exception.
      if (List.Contains(map))
      {
        throw ADP.CollectionUniqueValue(typeof(IfxBulkCopyColumnMapping),
          map.MatchingProperty, map.MatchingValue);
      }

      pdApiExit(1533);
    }

    //
    // Here we setup the PD package of data structures, internal functions,
    // and externally accessible routines for the BulkCopy Column Mapping
    // Collection class.
    //

    /// <summary>
    /// These are mutable statics, not constants. Changing any of them changes every correlator this
    /// class emits from then on.
    /// </summary>
    internal static uint ECF_ID_CAT_EXTERNAL_API = 3;
    internal static uint PROD_ID = 3;
    internal static uint SQLT_NMP = 84;
    internal static uint ECF_ID_CAT_SHIFT = 16;
    internal static uint ECF_ID_COMP_SHIFT = 19;
    internal static uint ECF_ID_PROD_SHIFT = 27;
    internal static uint PD_TYPE_STRING = 6;
    internal static uint PD_TYPE_SINT = 13;
    //
    // End of `NATIVE CLIENT PROVIDER' PD_PKG_SCOPE
    //

    //
    // Determines the ECF correlator value. The prefix is used to distinguish
    // external APIs from internal APIs.
    //
    internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func)
    {
      //
      // ----------------------------------------------
      // |  prod  |  comp  |  cat  |  func  |
      // | 5 bits | 8 bits | 3 bits| 16 bits|
      // ----------------------------------------------
      //
      return ((prod << (int)ECF_ID_PROD_SHIFT) |
        (comp << (int)ECF_ID_COMP_SHIFT)       |
        (cat << (int)ECF_ID_CAT_SHIFT) | (func));
    }

    //
    // Generates the ECF correlator for external APIs.
    //
    [SuppressMessage("Style", "IDE1006:Naming Styles",
      Justification = "pdApi is an abbreviation referring to PMR code.")]
    internal static uint NMP_API_ID(uint fnc)
    {
      // Category 3 marks an external API. Its correlators differ from the internal ones only in
      // the cat bits.
      return ECF_ID_PACK(PROD_ID, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc);
    }

    //
    // Here we setup wrapper functions to help maintenance of the PD
    // instrumentation.
    //
    [SuppressMessage("Style", "IDE1006:Naming Styles",
      Justification = "This is an abstraction used for tracing.")]
    internal static void pdApiEntry(uint fnc)
    {
      IfxTrace.PDEntry(NMP_API_ID(fnc));
    }

    [SuppressMessage("Style", "IDE1006:Naming Styles",
      Justification = "This is an abstraction used for tracing.")]
    internal static void pdApiEntry1(uint fnc,
      uint t1, int s1, object d1)
    {
      IfxTrace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1);
    }

    [SuppressMessage("Style", "IDE1006:Naming Styles",
      Justification = "This is an abstraction used for tracing.")]
    internal static void pdApiEntry2(uint fnc,
      uint t1, int s1, object d1,
      uint t2, int s2, object d2)
    {
      IfxTrace.PDEntry2(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2);
    }

    [SuppressMessage("Style", "IDE1006:Naming Styles",
      Justification = "This is an abstraction used for tracing.")]
    internal static void pdApiExit(uint fnc)
    {
      // Exit records always carry an elapsed time of zero. No timing is measured here.
      ulong time = 0;

      IfxTrace.PDExit(NMP_API_ID(fnc), 0, time);
    }

    [SuppressMessage("Style", "IDE1006:Naming Styles",
      Justification = "This is an abstraction used for tracing.")]
    internal static void pdApiExit1(uint fnc,
      int rc, uint t1, int s1, object d1)
    {
      ulong time = 0;

      IfxTrace.PDExit1(NMP_API_ID(fnc), rc, time, t1, s1, d1);
    }

  }
}
