/*
 * Copies the field names from a data reader, a column collection, a data row or a descriptor into
 * an array and maps names to ordinals. A hashtable of exact names is built on first use. IndexOf
 * tries an exact hit first, then a linear search that ignores case, then one that also ignores
 * kana type and width, using the culture of the given LCID or else the current culture. A name
 * found by linear search is added to the hashtable under the spelling asked for, so the next
 * lookup of that spelling is a direct hit.
 */
using System;
using System.Globalization;
using System.Collections;
using System.Data;
namespace IBM.Data.DB2 {
  /// <summary>
  ///     Case insensitive lookup
  /// </summary>
  internal sealed class FieldNameLookup {
    private Hashtable _fieldNameLookup;
    private String[] _fieldNames;
    private CompareInfo _compareInfo;
    private int _defaultLCID;

    internal FieldNameLookup (IDataReader reader, int defaultLCID) {
      int fieldCount=reader.FieldCount; 
      String[] fieldNames = new String[fieldCount];
      for (int i=0;i<fieldCount;++i) {
        fieldNames[i] = reader.GetName(i);
      }
      _fieldNames = fieldNames;
      _defaultLCID = defaultLCID;
    }

    internal FieldNameLookup (DataColumnCollection columns, int defaultLCID) {
      int index = 0;
      String[] fieldNames = new String[columns.Count];
      foreach (DataColumn column in columns) {
        fieldNames       [index] = column.ColumnName;
        index++;
      }
      _fieldNames = fieldNames;
      _defaultLCID = defaultLCID;
    }
    
    /// <summary>
    /// A data row gives no names, so each field is named by its ordinal as text: "0", "1", "2" and
    /// so on.
    /// </summary>
    internal FieldNameLookup (DataRow dataRow, int defaultLCID) {
      int index;
      int count = dataRow.ItemArray.Length;
      String[] fieldNames = new String[count];
      for(index=0; index < count; index++)
      {
        fieldNames[index] = index.ToString();
      }
      _fieldNames = fieldNames;
      _defaultLCID = defaultLCID;
    }
    
    internal FieldNameLookup (DB2DataDescriptor colInfoDD, int defaultLCID)
    {
      int count = colInfoDD.numVals;
      String[] fieldNames = new String[count];
      for (int i = 0; i < count; i++)
      {
        fieldNames[i] = colInfoDD[i].Name;
      }
      _fieldNames = fieldNames;
      _defaultLCID = defaultLCID;
    }
    
    internal String this[int ordinal] {
      get {
        return _fieldNames[ordinal];
      }
    }

    internal String GetColumnName(int ordinal) {
      String result = null;
      // An out-of-range ordinal gives null here, whereas the indexer above throws.
      if (0<=ordinal && ordinal<_fieldNames.Length) {
        result = _fieldNames[ordinal];
      }
      return result;
    }

    /// <summary>
    /// This counts hash entries, not fields. Duplicate names shrink it, for example "ID", "ID"
    /// gives 1, and spellings added by linear search grow it.
    /// </summary>
    internal int Length {
      get {
        if (null==_fieldNameLookup) {
          GenerateLookup();
        }
        return _fieldNameLookup.Count;
      }
    }

    /// <summary>
    /// Unlike IndexOf, which returns -1, this throws for a null name or a name that cannot be
    /// found.
    /// </summary>
    internal int GetOrdinal(String fieldName) {
      if (null==fieldName) {
          throw ADP.ArgumentNull("fieldName");
      }
      int index = IndexOf(fieldName);
      if (-1==index) {
          throw ADP.IndexOutOfRange(fieldName);
      }
      return index;
    }

    /// <summary>
    /// Exact match only, with no fallback search and nothing cached.
    /// </summary>
    internal int IndexOfName(String fieldName) {
      if (null==_fieldNameLookup) {
        GenerateLookup();
      }
      if (_fieldNameLookup.Contains(fieldName)) {
          return (int)_fieldNameLookup[fieldName];
      }
      return -1;
    }

    internal int IndexOf(String fieldName) {
      if (null==_fieldNameLookup) {
        GenerateLookup();
      }
      int index;
      if (_fieldNameLookup.Contains(fieldName)) {
        index = (int) _fieldNameLookup[fieldName];
      } else {
        index = LinearIndexOf(fieldName, CompareOptions.IgnoreCase); // 1 = CompareOptions.IgnoreCase
        if (-1 == index) {
          index = LinearIndexOf(fieldName, CompareOptions.IgnoreKanaType |
                CompareOptions.IgnoreWidth |
                CompareOptions.IgnoreCase);
        }
      }
      return index;
    }

    private int LinearIndexOf(String fieldName, CompareOptions compareOptions) {
      CompareInfo    comparer = _compareInfo;
      if (null==comparer) {
        // An LCID of -1 means no default, so the current culture is used; the chosen comparer is
        // kept for later calls.
        if (-1!=_defaultLCID) {
          comparer = CompareInfo.GetCompareInfo(_defaultLCID);
        }
        if (null==comparer) {
            comparer = CultureInfo.CurrentCulture.CompareInfo;
        }
        _compareInfo = comparer;
      }
      int count = _fieldNames.Length;
      for(int index=0; index < count; index++) {
        if (0 == comparer.Compare(fieldName, _fieldNames[index], compareOptions)) {
          // Caching the requested spelling: after "id" matches "ID" at 0, hash["id"] = 0.
          _fieldNameLookup[fieldName] = index; // add hashed exact value for future fast access
          return index;
        }
      }
      return -1;
    }

    private void GenerateLookup() {
      int lengthIgnoreCase   = _fieldNames.Length;
      Hashtable hash   = new Hashtable(lengthIgnoreCase);
      // walk backwards so the first matching field is saved in the hash 
      for(int index=lengthIgnoreCase-1; 0 <= index; --index) {
        hash[_fieldNames[index]] = index;
      }
      _fieldNameLookup = hash;
    }
  }
}
