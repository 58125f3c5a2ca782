/*
 * Class reference for the TParams collection, chained under the base collection factory. It
 * overrides three creation overloads (with an owner, with no arguments, or with an item class
 * reference), each forwarding to the matching TParams constructor, so a caller holding the base
 * factory type still gets TParams. The static constructor publishes Instance and runs TParams'
 * static constructor.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;

namespace Elrevia.Vcl.Db
{
  public partial class TParams : Elrevia.Vcl.Classes.TCollection
  {
    #region Nested type: ParamsFactory
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class ParamsFactory : Elrevia.Vcl.Classes.TCollection.CollectionFactory
    {
      public static ParamsFactory Instance;
      public ParamsFactory()
      {
        this.FInstanceTypeHandle = typeof(Elrevia.Vcl.Db.TParams).TypeHandle;
        this.FClassParent = Elrevia.Vcl.Classes.TCollection.CollectionFactory.__nb235c1e93c71e7796b98d39c;
      }
      // Function Init(Owner: TPersistent): TCollection;
      // Function Init(ItemClass: TCollectionItemClass): TCollection;
      // Function Init: TCollection;
      static ParamsFactory()
      {
        Instance = new Elrevia.Vcl.Db.TParams.ParamsFactory();
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.TParams).TypeHandle);
      }
      public override object CreateInstance(System.MarshalByRefObject Owner)
      { return new Elrevia.Vcl.Db.TParams(Owner); }
      public override object CreateInstance()
      { return new Elrevia.Vcl.Db.TParams(); }
      /// <summary>
      /// ItemClass is tagged as the TCollectionItemClass alias; any collection-item reference, such
      /// as ParamFactory.ParamClassRef, can be passed here.
      /// </summary>
      public override object CreateInstance([Elrevia.Delphi.System.TAliasTypeAttribute(typeof(Elrevia.Vcl.Classes.TCollectionItemClass))]Elrevia.Vcl.Classes.TCollectionItem.CollectionItemClass ItemClass)
      { return new Elrevia.Vcl.Db.TParams(ItemClass); }
    }
    #endregion

  }
}
