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
    /// Creates and adds a new <see cref="IfxBulkCopyColumnMapping"/> to the
    /// collection.
    /// </summary>
    /// <param name="bulkCopyColumnMapping">A valid <see cref="IfxBulkCopyColumnMapping"/>.
    /// </param>
    /// <returns>The new column mapping.</returns>
    public IfxBulkCopyColumnMapping Add(
      IfxBulkCopyColumnMapping bulkCopyColumnMapping)
    {
      pdApiEntry1(700, PD_TYPE_STRING,
        0, bulkCopyColumnMapping);

      if (bulkCopyColumnMapping == null)
      {
        throw ADP.CollectionNullValue("bulkCopyColumnMapping",
          typeof(IfxBulkCopyColumnMappingCollection),
          typeof(IfxBulkCopyColumnMapping));
      }

      // The collection stores a shallow copy, and that copy is what is returned. Later changes to
      // the caller's argument do not reach the stored mapping, but changes to the returned object
      // do.
      IfxBulkCopyColumnMapping value = bulkCopyColumnMapping.ShallowCopy();

      pdApiData1(700,
        10, PD_TYPE_STRING, 0, value.ToString());

      List.Add(value);

      pdApiExit(700);

      return value;
    }

    /// <summary>
    /// Creates and adds a new <see cref="IfxBulkCopyColumnMapping"/> to the
    /// collection when given the ordinal positions of the source and
    /// destination columns.
    /// </summary>
    /// <param name="src">The ordinal position of the source column within
    /// the data source.</param>
    /// <param name="dest">The ordinal position of the destination column
    /// within the data destination.</param>
    /// <returns>The new column mapping.</returns>
    public IfxBulkCopyColumnMapping Add(int src, int dest)
    {
      pdApiEntry2(701,
        PD_TYPE_SINT, 0, src, PD_TYPE_SINT, 0, dest);

      // List.Add runs OnInsert, so a mapping that shares a column with an existing one throws and
      // is not kept. The same applies to the other Add overloads.
      IfxBulkCopyColumnMapping value = new IfxBulkCopyColumnMapping(src, dest);

      pdApiData1(701,
        10, PD_TYPE_STRING, 0, value.ToString());

      List.Add(value);

      pdApiExit(701);

      return value;
    }

    /// <summary>
    /// Creates and adds a new <see cref="IfxBulkCopyColumnMapping"/> to the
    /// collection when given the name of the source column and the ordinal
    /// position of the destination column.
    /// </summary>
    /// <param name="src">The name of the source column within the data
    /// source.</param>
    /// <param name="dest">The ordinal position of the destination column
    /// within the data destination.</param>
    /// <returns>The new column mapping.</returns>
    public IfxBulkCopyColumnMapping Add(string src, int dest)
    {
      pdApiEntry2(702,
        PD_TYPE_STRING, 0, src, PD_TYPE_SINT, 0, dest);

      IfxBulkCopyColumnMapping value = new IfxBulkCopyColumnMapping(src, dest);

      pdApiData1(702,
        10, PD_TYPE_STRING, 0, value.ToString());

      List.Add(value);

      pdApiExit(702);

      return value;
    }

    /// <summary>
    /// Creates and adds a new <see cref="IfxBulkCopyColumnMapping"/> to the
    /// collection when given the names of the source and destination
    /// columns.
    /// </summary>
    /// <param name="src">The name of the source column within the data
    /// source.</param>
    /// <param name="dest">The name of the destination column within the
    /// data destination.</param>
    /// <returns>The new column mapping.</returns>
    public IfxBulkCopyColumnMapping Add(string src, string dest)
    {
      pdApiEntry2(703,
        PD_TYPE_STRING, 0, src, PD_TYPE_STRING, 0, dest);

      IfxBulkCopyColumnMapping value = new IfxBulkCopyColumnMapping(src, dest);

      pdApiData1(703,
        10, PD_TYPE_STRING, 0, value.ToString());

      List.Add(value);

      pdApiExit(703);

      return value;
    }

    /// <summary>
    /// Creates and adds a new <see cref="IfxBulkCopyColumnMapping"/> to the
    /// collection when given the ordinal position of the source column and
    /// the name of the destination column.
    /// </summary>
    /// <param name="src">The ordinal position of the source column within
    /// the data source.</param>
    /// <param name="dest">The name of the destination column within the
    /// data destination.</param>
    /// <returns>The new column mapping.</returns>
    public IfxBulkCopyColumnMapping Add(int src, string dest)
    {
      pdApiEntry2(704,
        PD_TYPE_SINT, 0, src, PD_TYPE_STRING, 0, dest);

      IfxBulkCopyColumnMapping value = new IfxBulkCopyColumnMapping(src, dest);

      pdApiData1(704,
        10, PD_TYPE_STRING, 0, value.ToString());

      List.Add(value);

      pdApiExit(704);

      return value;
    }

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
    /// Determines whether the specified
    /// <see cref="IfxBulkCopyColumnMapping"/> belongs to the
    /// collection.
    /// </summary>
    /// <param name="inValue">The specified
    /// <see cref="IfxBulkCopyColumnMapping"/>.</param>
    /// <returns>Returns a boolean value indicating if the
    /// <see cref="IfxBulkCopyColumnMapping"/> was found in the
    /// collection.</returns>
    public bool Contains(IfxBulkCopyColumnMapping inValue)
    {
      pdApiEntry1(1529,
        PD_TYPE_STRING, 0, inValue);

      // The match uses the mapping's Equals, which is the same test OnInsert uses to reject
      // duplicates.
      bool value = List.Contains(inValue);

      pdApiExit1(1529,
        0, PD_TYPE_BOOL, 0, value);

      return value;
    }

    /// <summary>
    /// Copies the <see cref="IfxBulkCopyColumnMapping"/> instances of
    /// this collection into an array.
    /// </summary>
    /// <param name="array">The array of <see cref="IfxBulkCopyColumnMapping"/>
    /// instances that is the destination of the elements copied from this
    /// collection.</param>
    /// <param name="index">The starting position.</param>
    public void CopyTo(IfxBulkCopyColumnMapping[] array, int index)
    {
      pdApiEntry2(1530,
        PD_TYPE_STRING, 0, array, PD_TYPE_SINT, 0, index);

      // InnerList skips the CollectionBase hooks, which is harmless here because copying only
      // reads the items.
      InnerList.CopyTo(array, index);

      pdApiExit(1530);
    }

    /// <summary>
    /// Returns the index of the specified
    /// <see cref="IfxBulkCopyColumnMapping"/>.
    /// </summary>
    /// <param name="inValue">The specified <see cref="IfxBulkCopyColumnMapping"/>.
    /// </param>
    /// <returns>Returns the index of the <see cref="IfxBulkCopyColumnMapping"/>
    /// if it was found in the collection. Otherwise, -1.</returns>
    public int IndexOf(IfxBulkCopyColumnMapping inValue)
    {
      pdApiEntry1(1531,
        PD_TYPE_STRING, 0, inValue);

      // The match uses the same Equals test as Contains, so the index comes from that comparison.
      int value = List.IndexOf(inValue);

      pdApiExit1(1531,
        0, PD_TYPE_SINT, 0, value);

      return value;
    }

    /// <summary>
    /// Inserts a <see cref="IfxBulkCopyColumnMapping"/> into the collection
    /// at the specified index.
    /// </summary>
    /// <param name="index">The zero-based index where
    /// <paramref name="inValue"/> will be added.</param>
    /// <param name="inValue">The <see cref="IfxBulkCopyColumnMapping"/> to
    /// insert into the collection.</param>
    public void Insert(int index, IfxBulkCopyColumnMapping inValue)
    {
      pdApiEntry2(715,
        PD_TYPE_SINT, 0, index, PD_TYPE_STRING, 0, inValue);

      if (inValue == null)
      {
        throw ADP.CollectionNullValue("bulkCopyColumnMapping",
          typeof(IfxBulkCopyColumnMappingCollection),
          typeof(IfxBulkCopyColumnMapping));
      }

      List.Insert(index, inValue);

      pdApiExit(715);
    }

    /// <summary>
    /// Removes a <see cref="IfxBulkCopyColumnMapping"/> from the
    /// collection.
    /// </summary>
    /// <param name="inValue">The <see cref="IfxBulkCopyColumnMapping"/> to
    /// remove from the collection.</param>
    public void Remove(IfxBulkCopyColumnMapping inValue)
    {
      pdApiEntry1(716,
        PD_TYPE_SINT, 0, inValue);

      List.Remove(inValue);

      pdApiExit(716);
    }

    /// <summary>
    /// Clears the collection of all column mappings.
    /// </summary>
    public new void Clear()
    {
      // This hides the non-virtual CollectionBase.Clear. A call made through a CollectionBase
      // reference still clears the items but writes no trace records.
      pdApiEntry(705);

      base.Clear();

      pdApiExit(705);
    }

    /// <summary>
    /// Removes a <see cref="IfxBulkCopyColumnMapping"/> at the specified
    /// index from the collection.
    /// </summary>
    /// <param name="index">The index of the column to remove.</param>
    public new void RemoveAt(int index)
    {
      // This hides CollectionBase.RemoveAt, so only calls made through this type are traced.
      pdApiEntry1(717,
        PD_TYPE_SINT, 0, index);

      base.RemoveAt(index);

      pdApiExit(717);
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

    //
    // Start of `NATIVE CLIENT PROVIDER' PD_PKG_SCOPE
    //
    internal static uint ECF_ID_CAT_INTERNAL_API = 2;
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
    internal static uint PD_TYPE_BOOL = 34;
    internal static uint PD_TYPE_STRING = 6;
    internal static uint PD_TYPE_SINT = 13;
    internal static uint PD_TYPE_UINT = 3;
    internal static uint PD_TYPE_PTR = 1;
    internal static uint PD_TYPE_HEXDUMP = 4;
    internal static uint PD_TYPE_DECIMAL = 35;
    internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 178257923;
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
    // Generates the ECF correlator for internal APIs.
    //
    [SuppressMessage("Style", "IDE1006:Naming Styles",
      Justification = "pdFnc is an abbreviation referring to PMR code.")]
    internal static uint NMP_FNC_ID(uint fnc)
    {
      // Category 2 marks an internal API. This gives the same function number a correlator
      // distinct from NMP_API_ID.
      return ECF_ID_PACK(PROD_ID, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc);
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
    internal static void pdApiEntry3(uint fnc,
      uint t1, int s1, object d1,
      uint t2, int s2, object d2,
      uint t3, int s3, object d3)
    {
      IfxTrace.PDEntry3(NMP_API_ID(fnc),
        t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    [SuppressMessage("Style", "IDE1006:Naming Styles",
      Justification = "This is an abstraction used for tracing.")]
    internal static void pdApiEntry4(uint fnc,
      uint t1, int s1, object d1,
      uint t2, int s2, object d2,
      uint t3, int s3, object d3,
      uint t4, int s4, object d4)
    {
      IfxTrace.PDEntry4(NMP_API_ID(fnc),
        t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }

    [SuppressMessage("Style", "IDE1006:Naming Styles",
      Justification = "This is an abstraction used for tracing.")]
    internal static void pdApiEntry5(uint fnc,
      uint t1, int s1, object d1,
      uint t2, int s2, object d2,
      uint t3, int s3, object d3,
      uint t4, int s4, object d4,
      uint t5, int s5, object d5)
    {
      IfxTrace.PDEntry5(NMP_API_ID(fnc),
        t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
    }

    [SuppressMessage("Style", "IDE1006:Naming Styles",
      Justification = "This is an abstraction used for tracing.")]
    internal static void pdApiEntry7(uint fnc,
      uint t1, int s1, object d1,
      uint t2, int s2, object d2,
      uint t3, int s3, object d3,
      uint t4, int s4, object d4,
      uint t5, int s5, object d5,
      uint t6, int s6, object d6,
      uint t7, int s7, object d7)
    {
      IfxTrace.PDEntry7(NMP_API_ID(fnc),
        t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4,
        t5, s5, d5, t6, s6, d6, t7, s7, d7);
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
    internal static void pdApiExitRC(uint fnc, int rc)
    {
      ulong time = 0;

      IfxTrace.PDExit(NMP_API_ID(fnc), rc, time);
    }

    [SuppressMessage("Style", "IDE1006:Naming Styles",
      Justification = "This is an abstraction used for tracing.")]
    internal static void pdApiExit1(uint fnc,
      int rc, uint t1, int s1, object d1)
    {
      ulong time = 0;

      IfxTrace.PDExit1(NMP_API_ID(fnc), rc, time, t1, s1, d1);
    }

    [SuppressMessage("Style", "IDE1006:Naming Styles",
      Justification = "This is an abstraction used for tracing.")]
    internal static void pdApiExit2(uint fnc,
      int rc, uint t1, int s1, object d1,
      uint t2, int s2, object d2)
    {
      ulong time = 0;

      IfxTrace.PDExit2(NMP_API_ID(fnc),
        rc, time, t1, s1, d1, t2, s2, d2);
    }

    [SuppressMessage("Style", "IDE1006:Naming Styles",
      Justification = "This is an abstraction used for tracing.")]
    internal static void pdApiExit3(uint fnc,
      int rc, uint t1, int s1, object d1,
      uint t2, int s2, object d2,
      uint t3, int s3, object d3)
    {
      ulong time = 0;

      IfxTrace.PDExit3(NMP_API_ID(fnc),
        rc, time, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    [SuppressMessage("Style", "IDE1006:Naming Styles",
      Justification = "This is an abstraction used for tracing.")]
    internal static void pdApiData(uint fnc, uint probe)
    {
      IfxTrace.PDData1(NMP_API_ID(fnc),
        probe, PD_TYPE_STRING, 0, "");
    }

    [SuppressMessage("Style", "IDE1006:Naming Styles",
      Justification = "This is an abstraction used for tracing.")]
    internal static void pdApiData1(uint fnc, uint probe,
      uint t1, int s1, object d1)
    {
      IfxTrace.PDData1(NMP_API_ID(fnc), probe, t1, s1, d1);
    }

    [SuppressMessage("Style", "IDE1006:Naming Styles",
      Justification = "This is an abstraction used for tracing.")]
    internal static void pdApiData2(uint fnc, uint probe,
      uint t1, int s1, object d1,
      uint t2, int s2, object d2)
    {
      IfxTrace.PDData2(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
    }

    [SuppressMessage("Style", "IDE1006:Naming Styles",
      Justification = "This is an abstraction used for tracing.")]
    internal static void pdApiData3(uint fnc, uint probe,
      uint t1, int s1, object d1,
      uint t2, int s2, object d2,
      uint t3, int s3, object d3)
    {
      IfxTrace.PDData3(NMP_API_ID(fnc), probe,
        t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    [SuppressMessage("Style", "IDE1006:Naming Styles",
      Justification = "This is an abstraction used for tracing.")]
    internal static void pdApiData4(uint fnc, uint probe,
      uint t1, int s1, object d1,
      uint t2, int s2, object d2,
      uint t3, int s3, object d3,
      uint t4, int s4, object d4)
    {
      IfxTrace.PDData4(NMP_API_ID(fnc), probe,
        t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }

    [SuppressMessage("Style", "IDE1006:Naming Styles",
      Justification = "This is an abstraction used for tracing.")]
    internal static void pdFncEntry(uint fnc)
    {
      IfxTrace.PDEntry(NMP_FNC_ID(fnc));
    }

    [SuppressMessage("Style", "IDE1006:Naming Styles",
      Justification = "This is an abstraction used for tracing.")]
    internal static void pdFncEntry1(uint fnc,
      uint t1, int s1, object oData1)
    {
      IfxTrace.PDEntry1(NMP_FNC_ID(fnc), t1, s1, oData1);
    }

    [SuppressMessage("Style", "IDE1006:Naming Styles",
      Justification = "This is an abstraction used for tracing.")]
    internal static void pdFncEntry2(uint fnc,
      uint t1, int s1, object oData1,
      uint t2, int s2, object oData2)
    {
      IfxTrace.PDEntry2(NMP_FNC_ID(fnc),
        t1, s1, oData1, t2, s2, oData2);
    }

    [SuppressMessage("Style", "IDE1006:Naming Styles",
      Justification = "This is an abstraction used for tracing.")]
    internal static void pdFncEntry3(uint fnc,
      uint t1, int s1, object oData1,
      uint t2, int s2, object oData2,
      uint t3, int s3, object oData3)
    {
      IfxTrace.PDEntry3(NMP_FNC_ID(fnc),
        t1, s1, oData1, t2, s2, oData2, t3, s3, oData3);
    }

    [SuppressMessage("Style", "IDE1006:Naming Styles",
      Justification = "This is an abstraction used for tracing.")]
    internal static void pdFncEntry4(uint fnc,
      uint t1, int s1, object oData1,
      uint t2, int s2, object oData2,
      uint t3, int s3, object oData3,
      uint t4, int s4, object oData4)
    {
      IfxTrace.PDEntry4(NMP_FNC_ID(fnc),
        t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4);
    }

    [SuppressMessage("Style", "IDE1006:Naming Styles",
      Justification = "This is an abstraction used for tracing.")]
    internal static void pdFncEntry5(uint fnc,
      uint t1, int s1, object oData1,
      uint t2, int s2, object oData2,
      uint t3, int s3, object oData3,
      uint t4, int s4, object oData4,
      uint t5, int s5, object oData5)
    {
      IfxTrace.PDEntry5(NMP_FNC_ID(fnc),
        t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4,
        t5, s5, oData5);
    }

    [SuppressMessage("Style", "IDE1006:Naming Styles",
      Justification = "This is an abstraction used for tracing.")]
    internal static void pdFncExit(uint fnc)
    {
      ulong time = 0;

      IfxTrace.PDExit(NMP_FNC_ID(fnc), 0, time);
    }

    [SuppressMessage("Style", "IDE1006:Naming Styles",
      Justification = "This is an abstraction used for tracing.")]
    internal static void pdFncExitRC(uint fnc, int rc)
    {
      ulong time = 0;

      IfxTrace.PDExit(NMP_FNC_ID(fnc), rc, time);
    }

    [SuppressMessage("Style", "IDE1006:Naming Styles",
      Justification = "This is an abstraction used for tracing.")]
    internal static void pdFncExit1(uint fnc,
      int rc, uint t1, int s1, object d1)
    {
      ulong time = 0;

      IfxTrace.PDExit1(NMP_FNC_ID(fnc), rc, time, t1, s1, d1);
    }

    [SuppressMessage("Style", "IDE1006:Naming Styles",
      Justification = "This is an abstraction used for tracing.")]
    internal static void pdFncExit2(uint fnc,
      int rc, uint t1, int s1, object d1,
      uint t2, int s2, object d2)
    {
      ulong time = 0;

      IfxTrace.PDExit2(NMP_FNC_ID(fnc),
        rc, time, t1, s1, d1, t2, s2, d2);
    }

    [SuppressMessage("Style", "IDE1006:Naming Styles",
      Justification = "This is an abstraction used for tracing.")]
    internal static void pdFncExit3(uint fnc,
      int rc, uint t1, int s1, object d1,
      uint t2, int s2, object d2,
      uint t3, int s3, object d3)
    {
      ulong time = 0;

      IfxTrace.PDExit3(NMP_FNC_ID(fnc),
        rc, time, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    [SuppressMessage("Style", "IDE1006:Naming Styles",
      Justification = "This is an abstraction used for tracing.")]
    internal static void pdFncData(uint fnc, uint probe)
    {
      IfxTrace.PDData1(NMP_FNC_ID(fnc),
        probe, PD_TYPE_STRING, 0, "PROBE ONLY");
    }

    [SuppressMessage("Style", "IDE1006:Naming Styles",
      Justification = "This is an abstraction used for tracing.")]
    internal static void pdFncData1(uint fnc, uint probe,
      uint t1, int s1, object d1)
    {
      IfxTrace.PDData1(NMP_FNC_ID(fnc), probe, t1, s1, d1);
    }

    [SuppressMessage("Style", "IDE1006:Naming Styles",
      Justification = "This is an abstraction used for tracing.")]
    internal static void pdFncData2(uint fnc, uint probe,
      uint t1, int s1, object d1,
      uint t2, int s2, object d2)
    {
      IfxTrace.PDData2(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
    }

    [SuppressMessage("Style", "IDE1006:Naming Styles",
      Justification = "This is an abstraction used for tracing.")]
    internal static void pdFncData3(uint fnc, uint probe,
      uint t1, int s1, object d1,
      uint t2, int s2, object d2,
      uint t3, int s3, object d3)
    {
      IfxTrace.PDData3(NMP_FNC_ID(fnc), probe,
        t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    [SuppressMessage("Style", "IDE1006:Naming Styles",
      Justification = "This is an abstraction used for tracing.")]
    internal static void pdFncData4(uint fnc, uint probe,
      uint t1, int s1, object d1,
      uint t2, int s2, object d2,
      uint t3, int s3, object d3,
      uint t4, int s4, object d4)
    {
      IfxTrace.PDData4(NMP_FNC_ID(fnc), probe,
        t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }

    [SuppressMessage("Style", "IDE1006:Naming Styles",
      Justification = "This is an abstraction used for tracing.")]
    internal static void pdFncData5(uint fnc, uint probe,
      uint t1, int s1, object d1,
      uint t2, int s2, object d2,
      uint t3, int s3, object d3,
      uint t4, int s4, object d4,
      uint t5, int s5, object d5)
    {
      IfxTrace.PDData5(NMP_FNC_ID(fnc), probe,
        t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
    }

    [SuppressMessage("Style", "IDE1006:Naming Styles",
      Justification = "This is an abstraction used for tracing.")]
    internal static void pdFncStackTrace(uint fnc, uint probe)
    {
      IfxTrace.PDStackTrace(NMP_API_ID(fnc), probe);
    }

    [SuppressMessage("Style", "IDE1006:Naming Styles",
  Justification = "This is an abstraction used for tracing.")]
    internal static void pdTraceCodePath(uint nbit)
    {
    }
  }
}
