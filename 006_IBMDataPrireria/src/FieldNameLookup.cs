/*
 * Resolves field names to ordinals and back for a data reader, a DataColumnCollection or a
 * DataRow. A DataRow's fields are named by position. Each constructor only copies the names.
 * GenerateLookup builds the name-to-ordinal Hashtable lazily, on first use of Length, IndexOfName
 * or IndexOf. IndexOf tries an exact hash match, then a case-insensitive scan, then a scan that
 * also ignores width and kana type, and caches whichever spelling matched. The CompareInfo for
 * those scans comes from the given LCID or the current culture and is kept after first use.
 */
using System;
using System.Data;
using System.Collections;
using System.Globalization;

namespace IBM.Data.Prireria
{
  internal sealed class FieldNameLookup
  {
    private Hashtable _fieldNameLookup;
    private string[] _fieldNames;
    private CompareInfo _compareInfo;
    private int _defaultLCID;

    internal FieldNameLookup(IDataReader reader, int defaultLCID)
    {
      int fieldCount = reader.FieldCount;

      string[] fieldNames = new string[fieldCount];
      for (int i = 0; i < fieldCount; i++)
      {
        fieldNames[i] = reader.GetName(i);
      }

      _fieldNames = fieldNames;
      _defaultLCID = defaultLCID;
    }

    internal FieldNameLookup(DataColumnCollection columns, int defaultLCID)
    {
      int i = 0;
      string[] fieldNames = new string[columns.Count];
      foreach(DataColumn column in columns)
      {
        fieldNames[i] = column.ColumnName;
        i++;
      }
      _fieldNames = fieldNames;
      _defaultLCID = defaultLCID;
    }

    /// <summary>
    /// Row items have no names, so their ordinal text is used: a row of three items gets "0", "1"
    /// and "2".
    /// </summary>
    internal FieldNameLookup(DataRow dataRow, int defaultLCID) {
      int i;
      int itemCount = dataRow.ItemArray.Length;
      string[] fieldNames = new string[itemCount];
      for (i = 0;i<itemCount;i++)
      {
        fieldNames[i] = i.ToString();
      }
      _fieldNames = fieldNames;
      _defaultLCID = defaultLCID;
    }

    internal string this[int ordinal]
    {
      get
      {
        return _fieldNames[ordinal];
      }
    }

    /// <summary>
    /// Returns null instead of throwing when the ordinal is outside the names array; the indexer
    /// above throws IndexOutOfRangeException in that case.
    /// </summary>
    internal string GetColumnName(int ordinal)
    {
      string columnString = null;
      if (ordinal >= 0 && ordinal < _fieldNames.Length)
      {
        columnString = (string)_fieldNames[ordinal];
      }

      return columnString;
    }

    /// <summary>
    /// Counts Hashtable entries, not fields. Duplicate names collapse to one entry, and each
    /// spelling cached by LinearIndexOf adds one.
    /// </summary>
    internal int Length 
    {
      get
      {
        if (null == _fieldNameLookup)
        {
          GenerateLookup();
        }
        return _fieldNameLookup.Count;
      }
    }

    /// <summary>
    /// Same search as IndexOf, but a null name throws the exception built by ADP.ArgumentNull, and
    /// no match throws ADP.IndexOutOfRange instead of returning -1.
    /// </summary>
    internal int GetOrdinal(string fieldName)
    {
      if (null == fieldName)
      {
        throw ADP.ArgumentNull("fieldName");
      }

      int index = IndexOf(fieldName);
      if (-1 == index)
      {
        throw ADP.IndexOutOfRange(fieldName);
      }

      return index;
    }

    /// <summary>
    /// Exact match only: unlike IndexOf it never falls back to the culture-aware scans and never
    /// adds entries.
    /// </summary>
    internal int IndexOfName(string fieldName)
    {
      // Return the ordinal of the field specified by the given name
      if (null == _fieldNameLookup)
      {
        GenerateLookup();
      }

      if (_fieldNameLookup.Contains(fieldName))
      {
        return (int)_fieldNameLookup[fieldName];
      }

      return -1;
    }

    internal int IndexOf(string fieldName)
    {
      // Return the ordinal of the field specified by the given name
      if (null == _fieldNameLookup)
      {
        GenerateLookup();
      }

      int index;
      if (_fieldNameLookup.Contains(fieldName))
      {
        index = (int)_fieldNameLookup[fieldName];
      }
      else
      {
        // Example: with fields "Id" and "Name", IndexOf("NAME") misses the hash, matches ordinal 1
        // here, and caches "NAME" -> 1, so the next call hits the hash.
        index = LinearIndexOf(fieldName, CompareOptions.IgnoreCase);
        if (-1 == index)
        {
          index = LinearIndexOf(fieldName, CompareOptions.IgnoreCase | CompareOptions.IgnoreWidth | CompareOptions.IgnoreKanaType);
        }
      }
      return index;
    }

    private int LinearIndexOf(string fieldName, CompareOptions compareOptions)
    {
      CompareInfo unusedCompareInfo = _compareInfo;
      if (null == unusedCompareInfo)
      {
        // -1 means no locale was given, so the current culture is used below.
        if (-1 != _defaultLCID)
        {
          unusedCompareInfo = CompareInfo.GetCompareInfo(_defaultLCID);
        }
        if (null == unusedCompareInfo)
        {
          unusedCompareInfo = CultureInfo.CurrentCulture.CompareInfo;
        }
        _compareInfo = unusedCompareInfo;
      }

      int fieldNameCount = _fieldNames.Length;

      for (int index = 0; index < fieldNameCount; index++)
      {
        if (0 == unusedCompareInfo.Compare(fieldName, _fieldNames[index], compareOptions))
        {
          // Writes into the Hashtable, so it must already exist; IndexOf builds it before calling
          // here.
          _fieldNameLookup[fieldName] = (int)index;
          return index;
        }
      }
      return -1;
    }

    private void GenerateLookup() 
    {
      // Lookup hasn't been generated yet, so generate it!
      int length = _fieldNames.Length;
      Hashtable hash = new Hashtable(length);

      // doing this in reverse provides a fairly significant performance boost
      for (int i = length - 1; 0 <= i; --i) 
      {
        // Going from the last ordinal down means the lowest ordinal of a duplicated name is
        // written last and wins: "A", "B", "A" maps "A" to 0.
        string fieldName = _fieldNames[i];
        hash[fieldName] = i;
      }

      _fieldNameLookup = hash;
    }
  }
}
