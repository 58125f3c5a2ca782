/*
 * Class reference for TParam, chained under the base collection-item reference and published as
 * ParamClassRef rather than Instance. One CreateInstance overrides the collection-item method and
 * builds a parameter from its collection; the other, virtual, takes the owning TParams and a
 * TParamType. The static constructor runs TParam's static constructor after setting ParamClassRef.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;

namespace Elrevia.Vcl.Db
{
  public partial class TParam : Elrevia.Vcl.Classes.TCollectionItem
  {
    #region Nested type: ParamFactory
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class ParamFactory : Elrevia.Vcl.Classes.TCollectionItem.CollectionItemClass
    {
      public static ParamFactory ParamClassRef;
      public ParamFactory()
      {
        this.FInstanceTypeHandle = typeof(Elrevia.Vcl.Db.TParam).TypeHandle;
        this.FClassParent = Elrevia.Vcl.Classes.TCollectionItem.CollectionItemClass.__nb235c1e93c71e7796b98d39c;
      }
      // Function Init(Collection: TCollection): TCollectionItem;
      // Function Init(AParams: TParams; AParamType: TParamType): TParam;
      static ParamFactory()
      {
        ParamClassRef = new Elrevia.Vcl.Db.TParam.ParamFactory();
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.TParam).TypeHandle);
      }
      public override object CreateInstance(Elrevia.Vcl.Classes.TCollection Collection)
      { return new Elrevia.Vcl.Db.TParam(Collection); }
      /// <summary>
      /// Added alongside the inherited overload, so callers choose a form by argument types.
      /// </summary>
      public virtual object CreateInstance(Elrevia.Vcl.Db.TParams AParams, Elrevia.Vcl.Db.TParamType AParamType)
      { return new Elrevia.Vcl.Db.TParam(AParams, AParamType); }
    }
    #endregion

  }
}
