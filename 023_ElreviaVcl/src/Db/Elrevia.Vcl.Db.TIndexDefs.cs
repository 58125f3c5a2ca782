/*
 * Keeps a dataset's index definitions as a typed collection and looks them up by name or by field
 * list. GetIndexForFields first calls Update, which asks the owning dataset to refresh the
 * definitions through UpdateIndexDefs, then scans the items. Find, FindIndexForFields and Add
 * raise a database error for a missing name, a field list with no usable index, or a duplicate
 * name. The nested factory builds the collection for a given dataset.
 */
using System;
using System.ComponentModel;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.DBConsts;
using Elrevia.Vcl.SysUtils;
using Unit = Elrevia.Vcl.Db.Unit;

namespace Elrevia.Vcl.Db {
  public partial class TIndexDefs : TDefCollection {
    internal TIndexDef GetItemAt(int Index) {
      TIndexDef result;
      // The "as" cast yields null for an item that is not a TIndexDef.
      result = base.get_Items(Index) as TIndexDef;
      return result;
    }

    internal void SetItemAt(
      int Index,
      TIndexDef Value) {
      base.set_Items(Index, Value);
    }

    public TIndexDefs(TDataSet ADataSet)
      : base(ADataSet, ADataSet, TIndexDef.IndexDefFactory.Instance) {
      this.FDataSet = ADataSet;
    }

    public TIndexDef AddIndexDef() {
      TIndexDef result;
      result = Add() as TIndexDef;
      return result;
    }

    public TIndexDef Find(string Name) {
      TIndexDef result;
      result = base.Find(Name) as TIndexDef;
      // A name that is not present raises SIndexNotFound instead of returning null.
      if (result == null) {
        Unit.DatabaseErrorFmt(
          Elrevia.Delphi.System.Unit.ResStringConst(
            typeof(Elrevia.Vcl.DBConsts.Unit),
            "Elrevia.Vcl.DBConsts:SIndexNotFound"),
          new object[]{ Name }
          , DataSet);
      }
      return result;
    }

    public void Update() {
      // Does nothing when no dataset is attached.
      if (DataSet != null) {
        UpdateDefs(new TDefUpdateMethod(DataSet.UpdateIndexDefs));
      }
    }

    public TIndexDef FindIndexForFields(string Fields) {
      TIndexDef result;
      // Wraps GetIndexForFields with case-sensitive matching and raises SNoIndexForFields when
      // nothing is found.
      result = GetIndexForFields(Fields, false);
      if (result == null) {
        Unit.DatabaseErrorFmt(
          Elrevia.Delphi.System.Unit.ResStringConst(
            typeof(Elrevia.Vcl.DBConsts.Unit),
            "Elrevia.Vcl.DBConsts:SNoIndexForFields"),
          new object[]{ Fields }
          , DataSet);
      }
      return result;
    }

    public TIndexDef GetIndexForFields(
      string Fields,
      bool CaseInsensitive) {
      TIndexDef result;
      // Refreshes from the dataset before scanning, so each call may rebuild the items.
      Update();
      int P = Fields != null ? Fields.Length : 0;
      bool FirstPass = true;
      // Runs at most two passes: the first looks for an exact field-list match, and the second
      // accepts an index whose fields start with the requested list.
      for (; ; ) {
        for (int I = 0; I <= base.Count - 1; I++) {
          result = this[I];
          // Descending and expression indexes are never chosen. When CaseInsensitive is requested,
          // the index must also carry ixCaseInsensitive.
          if ((((TIndexOptions.ixDescending | TIndexOptions.ixExpression)
            & result.Options) == 0)
            && ((!CaseInsensitive
              || (TIndexOptions.ixCaseInsensitive & result.Options) != 0))) {
            // SameText compares without regard to case, so "name" matches an index on "Name".
            if (FirstPass && SysUtils.Unit.SameText(Fields, result.Fields)) {
              return result;
            }
            if (!FirstPass && SysUtils.Unit.SameText(
              Fields,
              Elrevia.Delphi.System.Unit.Copy(
                result.Fields,
                1,
                P))) {
              // The prefix must end at a field boundary: "Name" matches "Name;City", but it does
              // not match "NameX", because the character after the prefix is 'X'.
              if ((result.Fields != null ? result.Fields.Length : 0) == P
                || result.Fields[P + 1 - 1] == ';') {
                return result;
              }
            }
          }
        }
        // After the second pass finds nothing, the loop exits and the method returns null.
        if (!FirstPass) {
          break;
        }
        FirstPass = false;
      }
      result = null;
      return result;
    }

    public void Add(
      string Name,
      string Fields,
      TIndexOptions Options) {
      // The duplicate-name check runs before a new item is created, so a failed Add leaves the
      // collection unchanged.
      if (IndexOf(Name) >= 0) { 
        Unit.DatabaseErrorFmt(
          Elrevia.Delphi.System.Unit.ResStringConst(
            typeof(Elrevia.Vcl.DBConsts.Unit),
            "Elrevia.Vcl.DBConsts:SDuplicateIndexName"),
          new object[]{ Name }
          , DataSet);
      }
      TIndexDef NewIndexDef = AddIndexDef();
      NewIndexDef.Name = Name;
      NewIndexDef.Fields = Fields;
      NewIndexDef.Options = Options;
    }

    public new TIndexDef get_Items(int Index) => GetItemAt(Index);
    public void set_Items(int Index, TIndexDef Value) => SetItemAt(Index, Value);

    [System.ComponentModel.Browsable(false)]
    public new TIndexDef this[int Index] {
      get {
        return GetItemAt(Index);
      }
      set {
        SetItemAt(Index, value);
      }
    }

    static TIndexDefs() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
    }

    [System.CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class IndexDefsFactory : TDefCollection.DefCollectionFactory {
      public IndexDefsFactory() {
        this.FInstanceTypeHandle = typeof(TIndexDefs).TypeHandle;
        // Links to DefCollectionFactory.ng as the parent factory.
        this.FClassParent = TDefCollection.DefCollectionFactory.ng;
      }

      public static IndexDefsFactory Instance;
      static IndexDefsFactory() {
        Instance = new TIndexDefs.IndexDefsFactory();
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TIndexDefs).TypeHandle);
      }

      public virtual object CreateInstance(TDataSet ADataSet) {
        return new TIndexDefs(ADataSet);
      }
    }
  }
}
