/*
 * Flattens a dataset's field definitions, nested ones included, into one list of path-like names,
 * each paired with its TFieldDef. The list counts as current only when its own flag and
 * DataSet.FieldDefs are both updated. GetFieldDefAt rebuilds it on demand through Update, which
 * reaches UpdateList. AddFieldDefs walks the definitions recursively and names nested entries with
 * dot and index notation.
 */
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
      // Reading an entry first rebuilds the list if it or the dataset's FieldDefs has gone stale,
      // so indexes refer to current definitions.
      if (!this.Updated)
        this.Update();
      return this.get_Objects(c) as TFieldDef;
    }

    protected internal override bool GetUpdated() => this.UpdatedFlag && this.DataSet.FieldDefs.Updated;

    protected internal override void UpdateList()
    {
      // FieldDefs are refreshed from the dataset only while it is active; otherwise the existing
      // definitions are flattened as they stand.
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
      [In] TFieldDefList list,
      [In] string prefix,
      [In] TFieldDefs fieldDefs)
    {
      int last = ((TCollection) fieldDefs).Count - 1;
      int index = 0;
      if (last < index)
        return;
      do
      {
        // Each definition is added before its children, so a parent always precedes its nested
        // entries. Example: an ADT "Addr" with child "City" gives "Addr" and then "Addr.City".
        TFieldDef fieldDef = fieldDefs[index];
        string str = prefix + fieldDef.Name;
        list.AddObject(str, fieldDef);
        if (fieldDef.HasChildDefs())
        {
          if (fieldDef.DataType == TFieldType.ftArray)
          {
            // All elements of an array share its first child definition. Example: an array "Tags"
            // with Size 2 adds "Tags[0]" and "Tags[1]", both pointing at that child.
            TFieldDef elementDef = fieldDef.ChildDefs[0];
            int size = fieldDef.Size;
            int lastElement = size - 1;
            int elementIndex = 0;
            if (lastElement >= elementIndex)
            {
              do
              {
                string format = "%s[%d]";
                object[] objArray = new object[2]
                {
                  str,
                  elementIndex
                };
                string s = Elrevia.Vcl.SysUtils.Unit.Format(format, objArray);
                list.AddObject(s, elementDef);
                // Only elements of ADT type get their children listed, under a prefix such as
                // "Tags[0].".
                if (elementDef.DataType == TFieldType.ftADT)
                  TFieldDefList.AddFieldDefs(list, s + ".", elementDef.ChildDefs);
                ++elementIndex;
              }
              while (elementIndex != lastElement + 1);
            }
          }
          else if ((fieldDef.Attributes & TFieldAttributes.faUnNamed) != 0)
            TFieldDefList.AddFieldDefs(list, "", fieldDef.ChildDefs);
          else
            TFieldDefList.AddFieldDefs(list, prefix + fieldDef.Name + ".", fieldDef.ChildDefs);
        }
        ++index;
      }
      while (index != last + 1);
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

      public override object CreateInstance(TDataSet ADataSet) => new TFieldDefList(ADataSet);
    }
  }
}
