/*
 * Class reference for TFieldList, chained under TFlatList.FlatListFactory.Instance. Its
 * CreateInstance override is what makes TFieldList constructible through the reference, because
 * the inherited TFlatList version throws MemberAccessException. The static constructor publishes
 * its own Instance and runs TFieldList's static constructor.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Contnrs;

namespace Elrevia.Vcl.Db
{
  public partial class TFieldList : TFlatList
  {
    #region Nested type: FieldListFactory
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class FieldListFactory : Elrevia.Vcl.Db.TFlatList.FlatListFactory
    {
      public static new FieldListFactory Instance;
      public FieldListFactory()
      {
        this.FInstanceTypeHandle = typeof(Elrevia.Vcl.Db.TFieldList).TypeHandle;
        this.FClassParent = Elrevia.Vcl.Db.TFlatList.FlatListFactory.Instance;
      }
      // Function Init(ADataSet: TDataSet): TFieldList;
      static FieldListFactory()
      {
        Instance = new Elrevia.Vcl.Db.TFieldList.FieldListFactory();
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.TFieldList).TypeHandle);
      }
      /// <summary>
      /// The dataset argument goes straight to the TFieldList constructor.
      /// </summary>
      public override object CreateInstance(Elrevia.Vcl.Db.TDataSet ADataSet)
      { return new Elrevia.Vcl.Db.TFieldList(ADataSet); }
    }
    #endregion

  }
}
