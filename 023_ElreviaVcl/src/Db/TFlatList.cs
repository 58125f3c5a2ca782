/*
 * Class reference for the abstract TFlatList, chained under the string-list factory through
 * FClassParent. Because the target type is abstract, its CreateInstance throws
 * MemberAccessException instead of constructing, and derived references such as FieldListFactory
 * override it. The static constructor still publishes Instance and runs TFlatList's static
 * constructor.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.SysUtils;

namespace Elrevia.Vcl.Db
{
  public abstract partial class TFlatList : Elrevia.Vcl.Classes.TStringList
  {
    #region Nested type: FlatListFactory
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class FlatListFactory : Elrevia.Vcl.Classes.TStringList.StringListFactory
    {
      public static FlatListFactory Instance;
      public FlatListFactory()
      {
        this.FInstanceTypeHandle = typeof(Elrevia.Vcl.Db.TFlatList).TypeHandle;
        this.FClassParent = Elrevia.Vcl.Classes.TStringList.StringListFactory.__nb235c1e93c71e7796b98d39c;
      }
      // Function Init(ADataSet: TDataSet): TFlatList;
      static FlatListFactory()
      {
        Instance = new Elrevia.Vcl.Db.TFlatList.FlatListFactory();
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.TFlatList).TypeHandle);
      }
      /// <summary>
      /// Calling this on FlatListFactory.Instance always throws; a derived reference is needed to
      /// get a list.
      /// </summary>
      public virtual object CreateInstance(Elrevia.Vcl.Db.TDataSet ADataSet)
      { throw new System.MemberAccessException("Cannot create an instance of an abstract class."); }
    }
    #endregion

  }
}
