/*
 * Class reference for TDataSetDesigner, with no FClassParent link. The static constructor
 * publishes Instance and runs TDataSetDesigner's static constructor, and CreateInstance builds a
 * designer for the TDataSet passed in.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Db
{
  public partial class TDataSetDesigner : System.IDisposable
  {
    #region Nested type: DataSetDesignerFactory
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class DataSetDesignerFactory : Elrevia.Delphi.System.ClassReference
    {
      public static DataSetDesignerFactory Instance;
      public DataSetDesignerFactory()
      {
        this.FInstanceTypeHandle = typeof(Elrevia.Vcl.Db.TDataSetDesigner).TypeHandle;
      }
      // Function Init(DataSet: TDataSet): TDataSetDesigner;
      static DataSetDesignerFactory()
      {
        Instance = new Elrevia.Vcl.Db.TDataSetDesigner.DataSetDesignerFactory();
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.TDataSetDesigner).TypeHandle);
      }
      /// <summary>
      /// Virtual, so a derived reference can override it to return a subclass of TDataSetDesigner.
      /// </summary>
      public virtual object CreateInstance(Elrevia.Vcl.Db.TDataSet DataSet)
      { return new Elrevia.Vcl.Db.TDataSetDesigner(DataSet); }
    }
    #endregion

  }
}
