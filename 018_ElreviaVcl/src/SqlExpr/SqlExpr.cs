/*
 * Defines a metaclass object for each of four dataset types (TSQLDataSet, TSQLQuery,
 * TSQLStoredProc, TSQLTable), all built the same way. Each metaclass's static constructor creates
 * one instance, stores it in a static field, then forces the outer type's static initialization.
 * The instance records the outer type's handle and a parent taken from TCustomSQLDataSet.v, and
 * its factory override builds the outer type for a given owner component.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.SqlExpr {
  public partial class TSQLDataSet : TCustomSQLDataSet 
  {
    [CLSCompliant(false)]
    [ComVisible(false)]
    public class MetaTSQLDataSet : TCustomSQLDataSet.v
    {
      static MetaTSQLDataSet() {
        ei = new TSQLDataSet.MetaTSQLDataSet();
        // RunClassConstructor runs TSQLDataSet's static constructor only if it has not run yet, so
        // this is harmless when that type is already initialized.
        RuntimeHelpers.RunClassConstructor(typeof(TSQLDataSet).TypeHandle);
      }
      public MetaTSQLDataSet() 
      {
        // The type handle ties this metaclass to the concrete class it creates.
        FInstanceTypeHandle = typeof(TSQLDataSet).TypeHandle;
        // All four metaclasses take this same parent, matching their shared base class
        // TCustomSQLDataSet.
        this.FClassParent = TCustomSQLDataSet.v.ed;
      }
      /// <summary>
      /// Passes the owner unchanged to the TSQLDataSet constructor and returns the new object.
      /// </summary>
      public override Object /* TObject */ __n44d8890f883820620ec58307(System.ComponentModel.Component /* TComponent */ AOwner) => new TSQLDataSet(AOwner);
    }
  }
}

namespace Elrevia.Vcl.SqlExpr {
  public partial class TSQLQuery : TCustomSQLDataSet 
  {
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class MetaTSQLQuery : TCustomSQLDataSet.v
    {
      static MetaTSQLQuery() {
        ej = new TSQLQuery.MetaTSQLQuery();
        // Same ordering as for TSQLDataSet: the instance is stored before TSQLQuery is
        // initialized.
        RuntimeHelpers.RunClassConstructor(typeof(TSQLQuery).TypeHandle);
      }
      public MetaTSQLQuery() 
      {
        FInstanceTypeHandle = typeof(TSQLQuery).TypeHandle;
        this.FClassParent = TCustomSQLDataSet.v.ed;
      }
      /// <summary>
      /// Builds a TSQLQuery owned by AOwner.
      /// </summary>
      public override Object /* TObject */ __n44d8890f883820620ec58307(System.ComponentModel.Component /* TComponent */ AOwner) => new TSQLQuery(AOwner);
    }
  }
}

namespace Elrevia.Vcl.SqlExpr {
  public partial class TSQLStoredProc : TCustomSQLDataSet 
  {
    [CLSCompliant(false)]
    [ComVisible(false)]
    public class MetaTSQLStoredProc : TCustomSQLDataSet.v
    {
      static MetaTSQLStoredProc() {
        ek = new TSQLStoredProc.MetaTSQLStoredProc();
        RuntimeHelpers.RunClassConstructor(typeof(TSQLStoredProc).TypeHandle);
      }
      public MetaTSQLStoredProc() 
      {
        FInstanceTypeHandle = typeof(TSQLStoredProc).TypeHandle;
        this.FClassParent = TCustomSQLDataSet.v.ed;
      }
      /// <summary>
      /// Builds a TSQLStoredProc owned by AOwner.
      /// </summary>
      public override Object /* TObject */ __n44d8890f883820620ec58307(System.ComponentModel.Component /* TComponent */ AOwner) => new TSQLStoredProc(AOwner);
    }
  }
}

namespace Elrevia.Vcl.SqlExpr {
  public partial class TSQLTable : TCustomSQLDataSet 
  {
    [CLSCompliant(false)]
    [ComVisible(false)]
    public class MetaTSQLTable : TCustomSQLDataSet.v
    {
      static MetaTSQLTable() {
        el = new TSQLTable.MetaTSQLTable();
        RuntimeHelpers.RunClassConstructor(typeof(TSQLTable).TypeHandle);
      }
      public MetaTSQLTable() 
      {
        FInstanceTypeHandle = typeof(TSQLTable).TypeHandle;
        this.FClassParent = TCustomSQLDataSet.v.ed;
      }
      /// <summary>
      /// Builds a TSQLTable owned by AOwner.
      /// </summary>
      public override Object /* TObject */ __n44d8890f883820620ec58307(System.ComponentModel.Component /* TComponent */ AOwner) => new TSQLTable(AOwner);
    }
  }
}
