/*
 * Class reference for TCheckConstraint collection items, linked to the base collection-item
 * reference through FClassParent. Its static constructor stores the shared reference in
 * CheckConstraintClassRef, not Instance, and runs TCheckConstraint's static constructor. The
 * overridden CreateInstance builds a new item for the given collection.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;

namespace Elrevia.Vcl.Db
{
  public partial class TCheckConstraint : Elrevia.Vcl.Classes.TCollectionItem
  {
    #region Nested type: CheckConstraintFactory
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class CheckConstraintFactory : Elrevia.Vcl.Classes.TCollectionItem.CollectionItemClass
    {
      /// <summary>
      /// Named CheckConstraintClassRef rather than Instance, so code fetching the shared reference
      /// must use this name.
      /// </summary>
      public static CheckConstraintFactory CheckConstraintClassRef;
      public CheckConstraintFactory()
      {
        this.FInstanceTypeHandle = typeof(Elrevia.Vcl.Db.TCheckConstraint).TypeHandle;
        this.FClassParent = Elrevia.Vcl.Classes.TCollectionItem.CollectionItemClass.__nb235c1e93c71e7796b98d39c;
      }
      // Function Init(Collection: TCollection): TCollectionItem;
      static CheckConstraintFactory()
      {
        CheckConstraintClassRef = new Elrevia.Vcl.Db.TCheckConstraint.CheckConstraintFactory();
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.TCheckConstraint).TypeHandle);
      }
      public override object CreateInstance(Elrevia.Vcl.Classes.TCollection Collection)
      { return new Elrevia.Vcl.Db.TCheckConstraint(Collection); }
    }
    #endregion

  }
}
