/*
 * Class reference for the TCheckConstraints collection, chained to the base collection factory
 * through FClassParent. The static constructor creates the shared Instance and then runs
 * TCheckConstraints' static constructor. CreateInstance overrides the base factory method and
 * passes the owner, typed as MarshalByRefObject, to the TCheckConstraints constructor.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;

namespace Elrevia.Vcl.Db
{
  public partial class TCheckConstraints : Elrevia.Vcl.Classes.TCollection
  {
    #region Nested type: CheckConstraintsFactory
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class CheckConstraintsFactory : Elrevia.Vcl.Classes.TCollection.CollectionFactory
    {
      public static CheckConstraintsFactory Instance;
      public CheckConstraintsFactory()
      {
        this.FInstanceTypeHandle = typeof(Elrevia.Vcl.Db.TCheckConstraints).TypeHandle;
        this.FClassParent = Elrevia.Vcl.Classes.TCollection.CollectionFactory.__nb235c1e93c71e7796b98d39c;
      }
      // Function Init(Owner: TPersistent): TCollection;
      static CheckConstraintsFactory()
      {
        Instance = new Elrevia.Vcl.Db.TCheckConstraints.CheckConstraintsFactory();
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.TCheckConstraints).TypeHandle);
      }
      /// <summary>
      /// Owner is passed through as given; what a null owner does is left to the constructor.
      /// </summary>
      public override object CreateInstance(System.MarshalByRefObject Owner)
      { return new Elrevia.Vcl.Db.TCheckConstraints(Owner); }
    }
    #endregion

  }
}
