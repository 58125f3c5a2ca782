/*
 * Class reference for TFieldDef, chained under TNamedItem.NamedItemFactory.Instance and hiding
 * that Instance with its own. It creates field definitions in two ways: a six-argument overload
 * sets owner, name, data type, size, required flag and field number in one call, and a collection
 * override builds an item from its collection alone. The static constructor also runs TFieldDef's
 * static constructor.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Db
{
  public partial class TFieldDef : TNamedItem
  {
    #region Nested type: FieldDefFactory
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class FieldDefFactory : Elrevia.Vcl.Db.TNamedItem.NamedItemFactory
    {
      public static new FieldDefFactory Instance;
      public FieldDefFactory()
      {
        this.FInstanceTypeHandle = typeof(Elrevia.Vcl.Db.TFieldDef).TypeHandle;
        this.FClassParent = Elrevia.Vcl.Db.TNamedItem.NamedItemFactory.Instance;
      }
      static FieldDefFactory()
      {
        Instance = new Elrevia.Vcl.Db.TFieldDef.FieldDefFactory();
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.TFieldDef).TypeHandle);
      }
      public virtual object CreateInstance(Elrevia.Vcl.Db.TFieldDefs Owner, [In]string Name, Elrevia.Vcl.Db.TFieldType DataType, int Size, bool Required, int FieldNo)
      { return new Elrevia.Vcl.Db.TFieldDef(Owner, Name, DataType, Size, Required, FieldNo); }
      // Function Init(Collection: TCollection): TCollectionItem;
      public override object CreateInstance(Elrevia.Vcl.Classes.TCollection Collection)
      { return new Elrevia.Vcl.Db.TFieldDef(Collection); }
    }
    #endregion

  }
}
