using Elrevia.Delphi;
using Elrevia.Vcl.Classes;
using System;
using System.ComponentModel;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.Db
{
  public partial class TFieldDefList : TFlatList
  {
    internal TFieldDef GetFieldDefAt(int c)
    {
      // The flat list rebuilds itself on first read after any invalidation.
      if (!this.Updated)
        this.Update();
      return this.get_Objects(c) as TFieldDef;
    }

    /// <summary>
    /// The list is current only when its own flag is set and the dataset's FieldDefs is current
    /// too.
    /// </summary>
    protected internal override bool GetUpdated() => this.UpdatedFlag && this.DataSet.FieldDefs.Updated;

    protected internal override void UpdateList()
    {
      // On an active dataset the definitions are brought up to date before they are flattened.
      if (this.DataSet.Active)
        this.DataSet.FieldDefs.Update();
      TFieldDefList.AddFieldDefs(this, "", this.DataSet.FieldDefs);
    }

    public TFieldDef FieldByName([In] string Name) => this.FindItem(Name, true) as TFieldDef;

    public TFieldDef Find([In] string Name) => this.FindItem(Name, false) as TFieldDef;

    [Browsable(false)]
    [IndexerName("FieldDefs")]
    public TFieldDef this[int Index] => this.GetFieldDefAt(Index);

    static TFieldDefList() => RuntimeHelpers.RunClassConstructor(typeof (global::Elrevia.Vcl.Db.Unit).TypeHandle);

    public TFieldDefList(TDataSet ADataSet)
      : base(ADataSet)
    {
    }

    private static void AddFieldDefs(
      [In] TFieldDefList c,
      [In] string d,
      [In] TFieldDefs e)
    {
      int index1 = 0;
      int num1 = ((TCollection) e).Count - 1;
      int index2 = index1;
      if (num1 < index2)
        return;
      do
      {
        TFieldDef index3 = e[index2];
        string str = d + index3.Name;
        c.AddObject(str, (object) index3);
        if (index3.HasChildDefs())
        {
          // Each array element gets its own entry, for example "Arr[0]", "Arr[1]" for a size of 2.
          // Every entry points to the same first child definition.
          if (index3.DataType == TFieldType.ftArray)
          {
            TFieldDef index4 = index3.ChildDefs[0];
            int size = index3.Size;
            int index5 = 0;
            int num2 = size - 1;
            int index6 = index5;
            if (num2 >= index6)
            {
              do
              {
                string format = "%s[%d]";
                object[] objArray = new object[2]
                {
                  (object) str,
                  (object) index6
                };
                string s = Elrevia.Vcl.SysUtils.Unit.Format(format, objArray);
                c.AddObject(s, (object) index4);
                // Only structured element types are expanded further, with names such as
                // "Arr[0].X".
                if (index4.DataType == TFieldType.ftADT)
                  TFieldDefList.AddFieldDefs(c, s + ".", index4.ChildDefs);
                ++index6;
              }
              while (index6 != num2 + 1);
            }
          }
          else if ((index3.Attributes & TFieldAttributes.faUnNamed) != 0)
            TFieldDefList.AddFieldDefs(c, "", index3.ChildDefs);
          else
            TFieldDefList.AddFieldDefs(c, d + index3.Name + ".", index3.ChildDefs);
        }
        ++index2;
      }
      while (index2 != num1 + 1);
    }

    [CLSCompliant(false)]
    [ComVisible(false)]
    public partial class FieldDefListFactory : TFlatList.FlatListFactory
    {
      public FieldDefListFactory()
      {
        this.FInstanceTypeHandle = typeof (TFieldDefList).TypeHandle;
        this.FClassParent = TFlatList.FlatListFactory.Instance;
      }

      public static FieldDefListFactory no;
      static FieldDefListFactory()
      {
        TFieldDefList.FieldDefListFactory.no = new TFieldDefList.FieldDefListFactory();
        RuntimeHelpers.RunClassConstructor(typeof (TFieldDefList).TypeHandle);
      }

      public override object CreateInstance(TDataSet ADataSet) => (object) new TFieldDefList(ADataSet);
    }
  }
}
