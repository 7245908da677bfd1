/*
 * Keeps IfxError records in insertion order for exceptions and info-message events. Add shifts
 * each error's row number by an offset set beforehand through RowNumberOffset, so the offset must
 * be set before the errors of a batch are added. Clear drops the errors and the offset together.
 * The Contains properties report whether any stored error matches one of IfxError's predicates.
 */
using System;
using System.Collections;
using System.Data.Common;

namespace IBM.Data.Prireria
{
  /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxErrorCollection"]/IfxErrorCollection/*'/>
  [Serializable]
  public sealed class IfxErrorCollection : ICollection
  {
    private ArrayList _items = new ArrayList();
    private int _iRowNumberOffset;

    internal IfxErrorCollection()
    {
      IfxTrace.ApiEntry(192);
      IfxTrace.ApiRetcode(192);
    }

    internal int RowNumberOffset
    {
      set
      {
        _iRowNumberOffset = value;
      }
    }

    object ICollection.SyncRoot
    {
      get
      {
        // The collection itself is the lock object. No member here takes a lock, so callers must
        // synchronize any shared use.
        return this;
      }
    }

    bool ICollection.IsSynchronized
    {
      get
      {
        return false;
      }
    }

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxErrorCollection"]/Count/*'/>
    public int Count
    {
      get
      {
        return _items.Count;
      }
    }

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxErrorCollection"]/ErrorCollection/*'/>
    public IfxError this[int i]
    {
      get
      {
        return (IfxError)_items[i];
      }
    }

    internal void Add(IfxError error)
    {
      // Changes the error passed in. With offset 10, an error at row 2 is stored as row 12. Adding
      // the same instance twice shifts it twice.
      error._iRowNumber += _iRowNumberOffset;
      _items.Add(error);
    }

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxErrorCollection"]/CopyTo/*'/>
    public void CopyTo(Array array, int i)
    {
      _items.CopyTo(array, i);
    }

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxErrorCollection"]/GetEnumerator/*'/>
    public IEnumerator GetEnumerator()
    {
      return _items.GetEnumerator();
    }

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxErrorCollection"]/Clear/*'/>
    public void Clear()
    {
      // Resets the offset too, so errors added after Clear are not shifted by the previous batch's
      // offset.
      _iRowNumberOffset = 0;
      _items.Clear();
    }

    internal bool ContainsCanNotGetScrollableCursorError
    {
      get
      {
        // Stops at the first match; an empty collection gives false.
        foreach (IfxError err in this)
        {
          if (err.IsACanNotGetScrollableCursorError)
          {
            return true;
          }
        }
        return false;
      }
    }

    internal bool ContainsUpdateDeleteConcurrencyViolation
    {
      get
      {
        foreach (IfxError err in this)
        {
          if (err.IsUpdateDeleteConcurrencyViolation)
          {
            return true;
          }
        }
        return false;
      }
    }

    internal bool ContainsProcessingCanceled
    {
      get
      {
        foreach (IfxError err in this)
        {
          if (err.IsProcessingCanceled)
          {
            return true;
          }
        }
        return false;
      }
    }
  }// IfxErrorCollection
}
