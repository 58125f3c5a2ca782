/*
 * Implements a composite field whose value is the set of its child fields. The constructor creates
 * an owned TFields list for the children and Dispose frees it. Fields normally refers to that
 * list: SetDataSet and SetParentField reset it before calling DataSetChanged, which pushes the
 * dataset down to every child and switches the dataset to ObjectView. The variant value is an
 * array with one element per child, read through GetFieldValue and written through SetFieldValue.
 * Its text form joins those values recursively inside parentheses. Kind, buffers, widths and
 * constraints are likewise taken from or passed on to the children.
 */
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.SysConst;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Variants;
using System;
using System.ComponentModel;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.Db
{
  public partial class TObjectField : TField
  {
    internal void DataSetChanged()
    {
      // Every child follows the parent's dataset, so assigning a null dataset detaches them as
      // well.
      this.b.hp = this.DataSet;
      int last = this.b.Count - 1;
      int index = 0;
      if (last >= index)
      {
        do
        {
          this.b[index].DataSet = this.DataSet;
          ++index;
        }
        while (index != last + 1);
      }
      if (this.DataSet == null || this.DataSet.ObjectView)
        return;
      // ObjectView is turned on only when a dataset is present and the mode is not already on.
      this.DataSet.ObjectView = true;
    }

    internal void ReadUnNamed(TReader r) => this.SetUnNamed(r.ReadBoolean());

    internal void WriteUnNamed(TWriter r) => r.WriteBoolean(this.UnNamed);

    protected internal override void DefineProperties(TFiler Filer)
    {
      FilerHolder xs = new FilerHolder();
      xs.Filer = Filer;
      base.DefineProperties(xs.Filer);
      // UnNamed is streamed as a single boolean through ReadUnNamed and WriteUnNamed.
      xs.Filer.DefineProperty("UnNamed", new TReaderProc(this.ReadUnNamed), new TWriterProc(this.WriteUnNamed), TObjectField.IsUnNamedStored(this, ref xs));
    }

    protected internal override void FreeBuffers()
    {
      int last = this.b.Count - 1;
      int index = 0;
      if (last < index)
        return;
      do
      {
        this.b[index].FreeBuffers();
        ++index;
      }
      while (index != last + 1);
    }

    /// <summary>
    /// The joined variant text is used only while Fields is the own child list and holds at least
    /// one child; otherwise the base text is returned.
    /// </summary>
    protected internal override string GetAsString() => object.Equals(this.ig, this.b) && this.ig.Count > 0 ? TObjectField.FormatVariant(this.GetAsVariant()) : base.GetAsString();

    [return: Variant]
    protected internal override object GetAsVariant()
    {
      object result;
      if (this.IsNull)
      {
        // A null object field yields Null instead of an array of child values.
        result = Elrevia.Vcl.Variants.Unit.Null();
      }
      else
      {
        // The result is a zero-based variant array with one element per child, each a variant
        // (varVariant).
        result = Elrevia.Vcl.Variants.Unit.VarArrayCreate(new int[2]{ 0, this.FieldCount - 1 }, Elrevia.Vcl.Variants.Unit.varVariant);
        int last = this.FieldCount - 1;
        int index = 0;
        if (last >= index)
        {
          do
          {
            VariantHelper.set_Items(result, new int[1]
            {
              index
            }, this.GetFieldValue(index));
            ++index;
          }
          while (index != last + 1);
        }
      }
      return result;
    }

    protected internal override int GetDefaultWidth()
    {
      int width = 10;
      if (this.b.Count > 0)
      {
        int last = this.b.Count - 1;
        int index = 0;
        if (last >= index)
        {
          do
          {
            // Example: the starting 10 plus children of widths 20 and 30 gives 60, halved to 30.
            // With no children the width stays 10, and integer division drops any remainder.
            width += this.b[index].GetDefaultWidth();
            ++index;
          }
          while (index != last + 1);
        }
        width /= 2;
      }
      return width;
    }

    protected internal int GetFieldCount() => this.Fields.Count;

    protected internal virtual TFields GetFields() => this.ig;

    [return: Variant]
    protected internal virtual object GetFieldValue(int Index) => this.ig[Index].Value;

    protected internal override bool GetHasConstraints()
    {
      bool hasConstraints = base.GetHasConstraints();
      if (!hasConstraints)
      {
        int last = this.ig.Count - 1;
        int index = 0;
        if (last >= index)
        {
          do
          {
            // The field's own constraints are checked first, and the loop stops at the first child
            // that reports constraints.
            hasConstraints = this.ig[index].HasConstraints;
            if (hasConstraints)
              break;
            ++index;
          }
          while (index != last + 1);
        }
      }
      return hasConstraints;
    }

    protected internal override void SetChildOrder(Component Component, int Order)
    {
      TField field = (TField) Component;
      // Components not in Fields are ignored, so only this field's own children are reordered.
      if (this.ig.IndexOf(field) < 0)
        return;
      field.set_Index(Order);
    }

    protected internal override void SetDataSet(TDataSet ADataSet)
    {
      // Fields is reset to the own child list before the base call and DataSetChanged, which
      // rely on it.
      this.ig = this.b;
      base.SetDataSet(ADataSet);
      this.DataSetChanged();
    }

    protected internal override void SetFieldKind(TFieldKind Value)
    {
      // Setting the current kind again does nothing.
      if (this.ee == Value)
        return;
      if (this.DataSet != null && this.DataSet.fy != null)
      {
        TDataSetDesigner dataSetDesigner = this.DataSet.Designer;
        // When DataSet.fy is set, the change is bracketed by the designer's BeginDesign and
        // EndDesign; the finally also runs on the early return when there are no children.
        dataSetDesigner.BeginDesign();
        try
        {
          this.ee = Value;
          int last = this.ig.Count - 1;
          int index = 0;
          if (last < index)
            return;
          do
          {
            // The kind is copied to each child, so the whole group shares one kind.
            this.ig[index].ee = Value;
            ++index;
          }
          while (index != last + 1);
        }
        finally
        {
          dataSetDesigner.EndDesign();
        }
      }
      else
      {
        // Without the designer path, CheckInactive runs before the kind changes.
        this.CheckInactive();
        this.ee = Value;
        int last = this.ig.Count - 1;
        int index = 0;
        if (last < index)
          return;
        do
        {
          this.ig[index].ee = Value;
          ++index;
        }
        while (index != last + 1);
      }
    }

    protected internal virtual void SetFieldValue(int Index, [In, Variant] object Value) => this.ig[Index].Value = Value;

    protected internal override void SetParentField(TObjectField AField)
    {
      this.ig = this.b;
      base.SetParentField(AField);
      this.DataSetChanged();
    }

    protected internal void SetUnNamed(bool Value) => this.ij = Value;

    protected internal override void SetVarValue([In, Variant] object Value)
    {
      // Elements are counted from index 0 up to the high bound and then capped at Size. Example:
      // an array with high bound 4 and Size 3 sets children 0 to 2 only.
      int count = Elrevia.Vcl.Variants.Unit.VarArrayHighBound(Value, 1) + 1;
      if (count > this.Size)
        count = this.Size;
      int last = count - 1;
      int index = 0;
      if (last < index)
        return;
      do
      {
        this.SetFieldValue(index, VariantHelper.get_Items(Value, new int[1]
        {
          index
        }));
        ++index;
      }
      while (index != last + 1);
    }

    public TObjectField(Component AOwner)
      : base(AOwner)
    {
      this.b = new TFields((TDataSet) null);
      this.ig = this.b;
    }

    public override void Dispose()
    {
      if (this.Disposed_)
        return;
      // Disposed_ makes repeated Dispose calls return at once; the child list is freed only after
      // the base disposal.
      base.Dispose();
      object children = this.b;
      Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref children);
      this.b = children as TFields;
      this.Disposed_ = true;
    }

    protected internal override void GetChildren(TGetChildProc Proc, Component Root)
    {
      int last = this.b.Count - 1;
      int index = 0;
      if (last < index)
        return;
      do
      {
        TField child = this.b[index];
        // Only children owned by Root are passed to Proc.
        if (object.Equals(TComponentHelper.get_Owner((Component) child), Root))
          Proc((Component) child);
        ++index;
      }
      while (index != last + 1);
    }

    [Browsable(false)]
    public int FieldCount => this.GetFieldCount();

    [Browsable(false)]
    public TFields Fields => this.GetFields();

    [Browsable(false)]
    [IndexerName("FieldValues")]
    public object this[int Index]
    {
      [return: Variant] get => this.GetFieldValue(Index);
      [param: In, Variant] set => this.SetFieldValue(Index, value);
    }

    [Browsable(false)]
    public bool UnNamed => this.ij;

    [Browsable(true)]
    public string ObjectType
    {
      get => this.ih;
      set => this.ih = value;
    }

    static TObjectField() => RuntimeHelpers.RunClassConstructor(typeof (global::Elrevia.Vcl.Db.Unit).TypeHandle);

    /// <summary>
    /// With an ancestor, UnNamed is stored only when it differs from the ancestor's value; without
    /// one, it is stored only when true.
    /// </summary>
    private static bool IsUnNamedStored([In] TObjectField r, [In] ref FilerHolder s) => s.Filer.Ancestor != null ? r.UnNamed != (s.Filer.Ancestor as TObjectField).UnNamed : r.UnNamed;

    private static string FormatVariant([In, Variant] object r)
    {
      string result = "";
      if (Elrevia.Vcl.Variants.Unit.VarIsArray(r))
      {
        int highBound = Elrevia.Vcl.Variants.Unit.VarArrayHighBound(r, 1);
        int index = 0;
        if (highBound >= index)
        {
          string elementText;
          string separator = "";
          do
          {
            object element = VariantHelper.get_Items(r, new int[1]
            {
              index
            });
            // Nested arrays are formatted recursively, so each level gets its own parentheses.
            // Example: elements 1 and 2 give "(1, 2)" when ListSeparator is a comma.
            elementText = !Elrevia.Vcl.Variants.Unit.VarIsArray(element) ? Elrevia.Vcl.Variants.Unit.VarToStr(element) : TObjectField.FormatVariant(element);
            result = result + separator + elementText;
            // The separator stays empty for the first element and becomes ListSeparator plus a
            // space from the second element on.
            if (index == 0)
              separator = Elrevia.Vcl.SysUtils.Unit.ListSeparator + " ";
            ++index;
          }
          while (index != highBound + 1);
        }
      }
      else
        result = Elrevia.Vcl.Variants.Unit.VarToStr(r);
      if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(result, "") != 0)
        result = "(" + result + ")";
      return result;
    }

    [CLSCompliant(false)]
    [ComVisible(false)]
    public partial class ObjectFieldFactory : TField.FieldClass
    {
      public ObjectFieldFactory()
      {
        this.FInstanceTypeHandle = typeof (TObjectField).TypeHandle;
        this.FClassParent = TField.FieldClass.Instance;
      }

      public static ObjectFieldFactory nj;
      static ObjectFieldFactory()
      {
        // Creates the shared factory instance and ensures TObjectField's static setup has run.
        TObjectField.ObjectFieldFactory.nj = new TObjectField.ObjectFieldFactory();
        RuntimeHelpers.RunClassConstructor(typeof (TObjectField).TypeHandle);
      }

      /// <summary>
      /// The empty check lets object fields be created with any size.
      /// </summary>
      protected internal override void CheckTypeSize(int Value)
      {
      }

      public override object CreateField(Component AOwner) => new TObjectField(AOwner);
    }
  }
}
