/*
 * Holds the field definitions of a dataset or of a parent definition and rebuilds them through the
 * dataset's InitFieldDefs. Update marks the dataset's flattened FieldDefList stale and runs the
 * rebuild via UpdateDefs, which skips it while Updated is true. Changing HiddenFields clears
 * Updated, so the next Update rebuilds. FieldDefUpdate and ChildDefUpdate are notification
 * handlers: the first also invalidates FieldDefList, and the second is ignored while the dataset's
 * top-level definitions are batched or being rebuilt. Add creates and fills a definition inside
 * one update batch.
 */
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using System;
using System.ComponentModel;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.Db
{
  public partial class TFieldDefs : TDefCollection
  {
    internal bool hu;

    internal TFieldDef GetFieldDef(int b) => base.get_Items(b) as TFieldDef;

    internal void SetFieldDef(int b, TFieldDef c) => base.set_Items(b, (TCollectionItem) c);

    internal void SetHiddenFields(bool b)
    {
      this.hu = b;
      this.Updated = false;
    }

    protected internal void FieldDefUpdate(object Sender)
    {
      this.DoUpdate(Sender);
      // The flattened list is built from these definitions, so any change here must mark it for
      // rebuilding.
      this.DataSet.FieldDefList.Updated = false;
    }

    protected internal void ChildDefUpdate(object Sender)
    {
      // Nested changes are dropped while the dataset's top-level FieldDefs has an open BeginUpdate
      // or is inside UpdateDefs.
      if (this.DataSet.FieldDefs.UpdateCount != 0 || this.DataSet.FieldDefs.hx != 0)
        return;
      this.DoUpdate(Sender);
    }

    protected internal override void SetItemName(TCollectionItem AItem)
    {
      // Top-level definitions, owned by the dataset, use the base naming; nested ones are named
      // after their parent TFieldDef instead.
      if (object.Equals(this.GetOwner(), this.DataSet))
      {
        base.SetItemName(AItem);
      }
      else
      {
        TNamedItem tnamedItem = AItem as TNamedItem;
        if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(tnamedItem.Name, "") != 0)
          return;
        tnamedItem.Name = (this.GetOwner() as TFieldDef).Name + Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(TCollectionItem.ClassName(Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc((object) tnamedItem) as TNamedItem.NamedItemFactory), 2, 5) + Elrevia.Vcl.SysUtils.Unit.IntToStr(tnamedItem.ID + 1);
      }
    }

    public TFieldDef AddFieldDef() => this.Add() as TFieldDef;

    public TFieldDef Find([In] string Name)
    {
      // Unlike the base Find, a missing name is reported through DatabaseErrorFmt with
      // SFieldNotFound and the name.
      TFieldDef fieldDef = base.Find(Name) as TFieldDef;
      if (fieldDef == null)
        Unit.DatabaseErrorFmt(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof (DBConsts.Unit), "Elrevia.Vcl.DBConsts:SFieldNotFound"), new object[1]
        {
          (object) Name
        }, this.DataSet);
      return fieldDef;
    }

    public void Update()
    {
      // The flattened list is invalidated even when UpdateDefs then skips the rebuild because
      // Updated is already true.
      this.DataSet.FieldDefList.Updated = false;
      this.UpdateDefs(new TDefUpdateMethod(this.DataSet.InitFieldDefs));
    }

    public void Add([In] string Name, TFieldType DataType, int Size = 0, bool Required = false)
    {
      if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(Name, "") == 0)
        Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof (DBConsts.Unit), "Elrevia.Vcl.DBConsts:SFieldNameMissing"), this.DataSet);
      this.BeginUpdate();
      try
      {
        TFieldDef TFieldDef = this.AddFieldDef();
        // If assigning any property fails, the half-built definition is freed and the exception
        // rethrown, so the collection keeps no partial entry.
        try
        {
          TFieldDef.Name = Name;
          TFieldDef.DataType = DataType;
          TFieldDef.Size = Size;
          TFieldDef.Required = Required;
        }
        catch (Exception ex)
        {
          // Before cleanup, the raised object is stored in a shared static, unwrapped when it is
          // not an Exception.
          Elrevia.Delphi.System.Unit.__n27183e02080b4dd4d85181a9 = ex is RuntimeWrappedException ? ((RuntimeWrappedException) ex).WrappedException : (object) ex;
          TFieldDef.Free();
          throw;
        }
      }
      finally
      {
        this.EndUpdate();
      }
    }

    [Browsable(false)]
    public bool HiddenFields
    {
      get => this.hu;
      set => this.SetHiddenFields(value);
    }

    /// <summary>
    /// Hides the base accessor so that items come back typed as TFieldDef.
    /// </summary>
    [Browsable(false)]
    public new TFieldDef get_Items(int Index) => this.GetFieldDef(Index);
    public void set_Items(int Index, TFieldDef Value) => this.SetFieldDef(Index, Value);

    public TFieldDef this[int Index]
    {
      get => this.GetFieldDef(Index);
      set => this.SetFieldDef(Index, value);
    }

    [Browsable(false)]
    public TFieldDef ParentDef => this.ht;

    static TFieldDefs() => RuntimeHelpers.RunClassConstructor(typeof (global::Elrevia.Vcl.Db.Unit).TypeHandle);

    [ComVisible(false)]
    [CLSCompliant(false)]
    public partial class FieldDefsFactory : TDefCollection.DefCollectionFactory
    {
      public FieldDefsFactory()
      {
        this.FInstanceTypeHandle = typeof (TFieldDefs).TypeHandle;
        this.FClassParent = TDefCollection.DefCollectionFactory.ng;
      }

      public static FieldDefsFactory nf;
      static FieldDefsFactory()
      {
        TFieldDefs.FieldDefsFactory.nf = new TFieldDefs.FieldDefsFactory();
        // Creates the shared factory instance and ensures TFieldDefs' static setup has run.
        RuntimeHelpers.RunClassConstructor(typeof (TFieldDefs).TypeHandle);
      }

      public override object CreateInstance(MarshalByRefObject AOwner) => new TFieldDefs(AOwner);
    }
  }
}
