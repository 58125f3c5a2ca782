/*
 * Keeps a dataset's named definition items and tells the dataset when they change. The constructor
 * installs DoUpdate as the single OnUpdate handler. Update forwards item changes to that handler
 * unless the dataset is absent or loading. DoUpdate then clears Updated and calls
 * DataSet.DefChanged. UpdateDefs runs a rebuild method at most once per invalidation and keeps hx
 * above zero meanwhile, so changes made by the rebuild do not re-enter DoUpdate. Find and IndexOf
 * look items up by name without regard to case.
 */
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.SysUtils;
using System;
using System.ComponentModel;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Elrevia.Vcl.Db
{
  public partial class TDefCollection : TOwnedCollection
  {
    protected internal void DoUpdate(object Sender)
    {
      // While UpdateDefs is running its method hx is nonzero, so changes made by the rebuild
      // neither mark the collection stale again nor notify the dataset.
      if (this.hx != 0)
        return;
      this.Updated = false;
      this.DataSet.DefChanged(this);
    }

    protected internal override void SetItemName(TCollectionItem AItem)
    {
      TNamedItem tnamedItem = AItem as TNamedItem;
      if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(tnamedItem.Name, "") != 0 || this.DataSet == null)
        return;
      // Generated names combine DataSet.Name, a value derived from the item's class name, and ID +
      // 1, so an item with ID 0 gets the number 1.
      tnamedItem.Name = this.DataSet.Name + Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(TCollectionItem.ClassName(Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc((object) tnamedItem) as TNamedItem.NamedItemFactory), 2, 5) + Elrevia.Vcl.SysUtils.Unit.IntToStr(tnamedItem.ID + 1);
    }

    protected internal override void Update(TCollectionItem AItem)
    {
      // Changes made while the dataset is loading are not reported, and with no dataset nothing is
      // reported at all.
      if (this.DataSet == null || (TComponentHelper.get_ComponentState((Component) this.DataSet) & TComponentState.csLoading) != 0)
        return;
      this.get_OnUpdate()(AItem);
    }

    protected internal void UpdateDefs(TDefUpdateMethod AMethod)
    {
      // Updated is set only after AMethod returns, so if AMethod throws the flag stays false and
      // the next call retries the rebuild.
      if (this.Updated)
        return;
      // hx is raised before BeginUpdate and lowered only after EndUpdate, so notifications fired
      // by EndUpdate itself still see a nonzero hx.
      ++this.hx;
      this.BeginUpdate();
      try
      {
        AMethod();
      }
      finally
      {
        this.EndUpdate();
        --this.hx;
      }
      this.Updated = true;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal TNotifyEvent get_OnUpdate() => this.hw;

    [MethodImpl(MethodImplOptions.Synchronized)]
    protected internal void set_OnUpdate(TNotifyEvent Value) => this.hw = Value;

    /// <summary>
    /// Only one handler is held: adding replaces the current one, and removing clears it only when
    /// the given delegate is the one held.
    /// </summary>
    [Browsable(false)]
    protected internal event TNotifyEvent OnUpdate
    {
      [MethodImpl(MethodImplOptions.Synchronized)] add => this.set_OnUpdate(value);
      [MethodImpl(MethodImplOptions.Synchronized)] remove
      {
        if (!object.ReferenceEquals(this.get_OnUpdate(), value))
          return;
        this.set_OnUpdate((TNotifyEvent) null);
      }
    }

    public TDefCollection(TDataSet ADataSet, MarshalByRefObject AOwner, [TAliasType(typeof (TCollectionItemClass))] TCollectionItem.CollectionItemClass AClass)
      : base(AOwner, AClass)
    {
      this.a = ADataSet;
      // DoUpdate is the default handler, so item changes reach DataSet.DefChanged without any
      // caller subscribing.
      this.hw = new TNotifyEvent(this.DoUpdate);
    }

    public TNamedItem Find([In] string AName)
    {
      // Returns the first item whose name matches AName under SameText, or null when IndexOf gives
      // -1.
      int index = this.IndexOf(AName);
      return index < 0 ? (TNamedItem) null : this.get_Items(index) as TNamedItem;
    }

    public void GetItemNames(TStrings List)
    {
      // The finally runs EndUpdate even on the early return for an empty collection, which leaves
      // List cleared.
      List.BeginUpdate();
      try
      {
        List.Clear();
        int last = this.Count - 1;
        int index = 0;
        if (last < index)
          return;
        do
        {
          TNamedItem tnamedItem = this.get_Items(index) as TNamedItem;
          if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(tnamedItem.Name, "") != 0)
            List.Add(tnamedItem.Name);
          ++index;
        }
        while (index != last + 1);
      }
      finally
      {
        List.EndUpdate();
      }
    }

    public int IndexOf([In] string AName)
    {
      int last = this.Count - 1;
      int index = 0;
      if (last >= index)
      {
        do
        {
          if (Elrevia.Vcl.SysUtils.Unit.SameText((this.get_Items(index) as TNamedItem).Name, AName))
            return index;
          ++index;
        }
        while (index != last + 1);
      }
      // -1 means no item matched, which is also the result for an empty collection.
      return -1;
    }

    [Browsable(false)]
    public TDataSet DataSet => this.a;

    [Browsable(false)]
    public bool Updated
    {
      get => this.hv;
      set => this.hv = value;
    }

    /// <summary>
    /// Forces the unit's class constructor to run before this type is used.
    /// </summary>
    static TDefCollection() => RuntimeHelpers.RunClassConstructor(typeof (global::Elrevia.Vcl.Db.Unit).TypeHandle);

    [CLSCompliant(false)]
    [ComVisible(false)]
    public partial class DefCollectionFactory : TOwnedCollection.__n8a68af197ef94bce945cea73
    {
      public DefCollectionFactory()
      {
        this.FInstanceTypeHandle = typeof (TDefCollection).TypeHandle;
        this.FClassParent = TOwnedCollection.__n8a68af197ef94bce945cea73.__nb235c1e93c71e7796b98d39c;
      }

      public static DefCollectionFactory ng;
      static DefCollectionFactory()
      {
        // Creates the shared factory instance and then makes sure TDefCollection's own static
        // setup has run.
        TDefCollection.DefCollectionFactory.ng = new TDefCollection.DefCollectionFactory();
        RuntimeHelpers.RunClassConstructor(typeof (TDefCollection).TypeHandle);
      }

      public virtual object CreateInstance(
        TDataSet ADataSet,
        MarshalByRefObject AOwner,
        [TAliasType(typeof (TCollectionItemClass))] TCollectionItem.CollectionItemClass AClass)
      {
        return new TDefCollection(ADataSet, AOwner, AClass);
      }
    }
  }
}
