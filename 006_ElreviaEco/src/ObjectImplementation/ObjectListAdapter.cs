using System;
using System.Collections;

namespace Elrevia.Eco.ObjectImplementation
{
  /// <summary>
  /// An adapter class that wraps an ObjectList for IList listeners.
  /// </summary>
  public class ObjectListAdapter : IList
  {
    #region Constructor
    /// <summary>
    /// Sole constructor. (For invocation by derived classes.)
    /// </summary>
    /// <param name="list">List to adapt.</param>
    public ObjectListAdapter(IList list)
    {
      // A null list is stored as given, and every member then throws NullReferenceException.
      this.adaptee = list;
    }

    #endregion

    /// <summary>
    /// The adapted list.
    /// </summary>
    protected IList Adaptee
    {
      get { return adaptee; }
    }

    #region Public IList members

    /// <summary>
    /// Remove all objects from list.
    /// </summary>
    public void Clear()
    {
      Adaptee.Clear();
    }
    #endregion

    #region Overloaded IList members

    /// <summary>
    /// Adaptee's enumerator is returned.
    /// </summary>
    /// <returns>Enumerator of adaptee.</returns>
    IEnumerator IEnumerable.GetEnumerator()
    {
      // Every member passes straight through to the adaptee, so changes made through the adapter
      // alter the wrapped list directly.
      return Adaptee.GetEnumerator();
    }

    bool IList.Contains(Object value)
    {
      return Adaptee.Contains(value);
    }

    int IList.IndexOf(Object value)
    {
      return Adaptee.IndexOf(value);
    }

    void IList.Insert(int index, Object value)
    {
      Adaptee.Insert(index, value);
    }

    void IList.Remove(Object value)
    {
      Adaptee.Remove(value);
    }

    /// <summary>
    /// Copying follows the adaptee's rules, including the exceptions it throws for index and type
    /// errors.
    /// </summary>
    void ICollection.CopyTo(Array array, int index)
    {
      Adaptee.CopyTo(array, index);
    }

    #endregion
    #region Properties
    /// <summary>
    /// Gets an object that can be used to synchronize access.
    /// </summary>
    /// <returns>returns ObjectList.SyncRoot</returns>
    public object SyncRoot
    {
      get
      {
        return Adaptee.SyncRoot;
      }
    }

    /// <summary>
    /// Gets a value indicating whether access to the ObjectList is synchronized (thread safe).
    /// </summary>
    /// <returns>ObjectList.IsSynchronized</returns>
    public bool IsSynchronized
    {
      get
      {
        return Adaptee.IsSynchronized;
      }
    }

    /// <summary>
    /// Removes the item at the specified index.
    /// </summary>
    /// <param name="index"></param>
    public void RemoveAt(int index)
    {
      Adaptee.RemoveAt(index);
    }

    object IList.this[int index]
    {
      get
      {
        return Adaptee[index];
      }
      set
      {
        Adaptee[index] = value;
      }
    }

    bool IList.IsReadOnly
    {
      get
      {
        return Adaptee.IsReadOnly;
      }
    }

    int IList.Add(Object value)
    {
      return Adaptee.Add(value);
    }

    #endregion
    #region Properties

    /// <summary>
    /// Number of objects in ObjectList. 
    /// </summary>
    public int Count
    {
      get
      {
        return Adaptee.Count;
      }
    }

    bool IList.IsFixedSize
    {
      get
      {
        return Adaptee.IsFixedSize;
      }
    }

    #endregion

    /// <summary>
    /// Readonly, so an adapter is tied to a single list for its whole lifetime.
    /// </summary>
    private readonly IList adaptee;
  }
}
