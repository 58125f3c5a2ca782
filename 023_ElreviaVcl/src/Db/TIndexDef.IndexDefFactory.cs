/*
 * Class reference for TIndexDef, chained under the named-item factory and hiding its Instance. It
 * offers two ways to create an index definition: one sets owner, name, field list and options in a
 * single call, and a collection override builds the item from its collection alone. The static
 * constructor publishes Instance and runs TIndexDef's static constructor.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;

namespace Elrevia.Vcl.Db
{
  public partial class TIndexDef : TNamedItem
  {
    #region Nested type: IndexDefFactory
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class IndexDefFactory : Elrevia.Vcl.Db.TNamedItem.NamedItemFactory
    {
      public static new IndexDefFactory Instance;
      public IndexDefFactory()
      {
        this.FInstanceTypeHandle = typeof(Elrevia.Vcl.Db.TIndexDef).TypeHandle;
        this.FClassParent = Elrevia.Vcl.Db.TNamedItem.NamedItemFactory.Instance;
      }
      // Function Init(Owner: TIndexDefs; Name: String; Fields: String; Options: TIndexOptions): TIndexDef;
      static IndexDefFactory()
      {
        Instance = new Elrevia.Vcl.Db.TIndexDef.IndexDefFactory();
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.TIndexDef).TypeHandle);
      }
      /// <summary>
      /// Name and Fields carry [In] for interop marshaling only; the strings pass unchanged to the
      /// constructor.
      /// </summary>
      public virtual object CreateInstance(Elrevia.Vcl.Db.TIndexDefs Owner, [In]string Name, [In]string Fields, Elrevia.Vcl.Db.TIndexOptions Options)
      { return new Elrevia.Vcl.Db.TIndexDef(Owner, Name, Fields, Options); }
      // Function Init(Collection: TCollection): TCollectionItem;
      public override object CreateInstance(Elrevia.Vcl.Classes.TCollection Collection)
      { return new Elrevia.Vcl.Db.TIndexDef(Collection); }
    }
    #endregion

  }
}
