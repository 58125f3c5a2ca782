using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Design.DesignEditors;
using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.Design.DSDesign;
using Elrevia.Vcl.Design.FldProp;
using Elrevia.Vcl.IBCustomDataSet;
using Elrevia.Vcl.IBDatabase;
using Elrevia.Vcl.IBQuery;
using Elrevia.Vcl.IBServices;
using Elrevia.Vcl.IBSQL;
using Elrevia.Vcl.IBStoredProc;
using Elrevia.Vcl.IBTable;

namespace Elrevia.Vcl.Design.IBDBReg
{
  // The editors of the IBDBReg unit whose class-reference halves IBDBReg.cs holds.

  /// <summary>The fields designer of the Interbase data sets.</summary>
  public partial class TIBDSDesigner : TDSDesigner
  {
    public TIBDSDesigner(TDataSet DataSet) : base(DataSet) { }
  }

  /// <summary>A database file name, typed or chosen in an open dialog.</summary>
  public partial class TIBFileNameProperty : TStringProperty
  {
    public TIBFileNameProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount) { }

    public override TPropertyAttributes GetAttributes() => TPropertyAttributes.paDialog | TPropertyAttributes.paRevertable;

    public override void Edit()
    {
      string fileName = GetValue();
      if (IBDatabaseEdit.TIBDatabaseEditForm.BrowseDatabaseFile(ref fileName)) SetValue(fileName);
    }
  }

  /// <summary>A name the component's database holds, offered from a list.</summary>
  public partial class TIBNameProperty : TStringProperty
  {
    public TIBNameProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount) { }

    public override TPropertyAttributes GetAttributes() => TPropertyAttributes.paValueList | TPropertyAttributes.paSortList;
  }

  /// <summary>The stored procedures of the procedure's database.</summary>
  public partial class TIBStoredProcNameProperty : TIBNameProperty
  {
    public TIBStoredProcNameProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount) { }

    public override void GetValues(TGetStrProc Proc)
    {
      var proc = (TIBStoredProc)GetComponent(0);
      if (proc.Database != null) Unit.EachName(list => Unit.GetProcedureNames(proc.Database, list), Proc);
    }
  }

  /// <summary>The user tables of the table's database.</summary>
  public partial class TIBTableNameProperty : TIBNameProperty
  {
    public TIBTableNameProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount) { }

    public override void GetValues(TGetStrProc Proc)
    {
      var table = (TIBTable)GetComponent(0);
      if (table.Database != null) Unit.EachName(list => Unit.GetTableNames(table.Database, list, false), Proc);
    }
  }

  /// <summary>A string naming something of a data set, offered from the list GetValueList fills.</summary>
  public partial class TDBStringProperty : TStringProperty
  {
    public TDBStringProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount) { }

    public override TPropertyAttributes GetAttributes() => TPropertyAttributes.paValueList | TPropertyAttributes.paSortList | TPropertyAttributes.paMultiSelect;

    public virtual void GetValueList(TStrings List) { }

    public override void GetValues(TGetStrProc Proc) => Unit.EachName(GetValueList, Proc);
  }

  /// <summary>The field lists of the data set's indexes.</summary>
  public partial class TIBIndexFieldNamesProperty : TDBStringProperty
  {
    public TIBIndexFieldNamesProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount) { }

    public override void GetValueList(TStrings List)
    {
      TIndexDefs indexDefs = Unit.GetIndexDefs(GetComponent(0));
      if (indexDefs == null) return;
      for (int i = 0; i < indexDefs.Count; i++) List.Add(indexDefs.get_Items(i).Fields);
    }
  }

  /// <summary>The names of the data set's indexes.</summary>
  public partial class TIBIndexNameProperty : TDBStringProperty
  {
    public TIBIndexNameProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount) { }

    public override void GetValueList(TStrings List)
    {
      TIndexDefs indexDefs = Unit.GetIndexDefs(GetComponent(0));
      if (indexDefs == null) return;
      for (int i = 0; i < indexDefs.Count; i++) List.Add(indexDefs.get_Items(i).Name);
    }
  }

  /// <summary>The database's verbs: the connection dialog, then the components' version.</summary>
  public partial class TIBDatabaseEditor : TComponentEditor
  {
    public TIBDatabaseEditor(Component AComponent, IDesigner ADesigner) : base(AComponent, ADesigner) { }

    public override void ExecuteVerb(int Index)
    {
      if (Index == 0 && IBDatabaseEdit.Unit.EditIBDatabase((TIBDatabase)Component)) Designer.Modified();
    }

    public override string GetVerb(int Index) => Index == 0 ? "Database Editor..."
      : Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Vcl.IBXConst.Unit.SInterbaseExpressVersionEx, new object[] { 8d });

    public override int GetVerbCount() => 2;
  }

  /// <summary>The transaction's verbs: the parameters dialog, then the components' version.</summary>
  public partial class TIBTransactionEditor : TComponentEditor
  {
    public TIBTransactionEditor(Component AComponent, IDesigner ADesigner) : base(AComponent, ADesigner) { }

    public override void ExecuteVerb(int Index)
    {
      if (Index == 0 && IBTransactionEdit.Unit.EditIBtransaction((TIBTransaction)Component)) Designer.Modified();
    }

    public override string GetVerb(int Index) => Index == 0 ? "Transaction Editor..."
      : Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Vcl.IBXConst.Unit.SInterbaseExpressVersionEx, new object[] { 8d });

    public override int GetVerbCount() => 2;
  }

  /// <summary>A service's verb: the dialog of its server connection.</summary>
  public partial class TIBServiceEditor : TComponentEditor
  {
    public TIBServiceEditor(Component AComponent, IDesigner ADesigner) : base(AComponent, ADesigner) { }

    public override void ExecuteVerb(int Index)
    {
      if (Index == 0 && EditService((TIBCustomService)Component)) Designer.Modified();
    }

    protected virtual bool EditService(TIBCustomService AService) => IBServiceEditor.Unit.EditIBService(AService);

    public override string GetVerb(int Index) => "Service Editor...";

    public override int GetVerbCount() => 1;
  }

  /// <summary>The services that log on to the server's security database: the dialog of their log-on.</summary>
  public partial class TIBSecurityEditor : TIBServiceEditor
  {
    public TIBSecurityEditor(Component AComponent, IDesigner ADesigner) : base(AComponent, ADesigner) { }

    protected override bool EditService(TIBCustomService AService) => IBSecurityEditor.Unit.EditIBSecurity(AService);
  }

  /// <summary>The Interbase data sets' fields editor, through their own designer.</summary>
  public partial class TIBDataSetBaseEditor : TDataSetEditor
  {
    public TIBDataSetBaseEditor(Component AComponent, IDesigner ADesigner) : base(AComponent, ADesigner) { }

    protected internal override TDSDesigner.DSDesignerRegistration GetDSDesignerClass() => TIBDSDesigner.TIBDSDesignerClass.cu;
  }

  /// <summary>A query's verbs: the fields editor, then the SQL editor on its statement.</summary>
  public partial class TIBQueryEditor : TIBDataSetBaseEditor
  {
    public TIBQueryEditor(Component AComponent, IDesigner ADesigner) : base(AComponent, ADesigner) { }

    public override void ExecuteVerb(int Index)
    {
      if (Index < base.GetVerbCount()) { base.ExecuteVerb(Index); return; }
      var query = (TIBQuery)Component;
      if (Unit.EditSQL(query.SQL, query.Database)) Designer.Modified();
    }

    public override string GetVerb(int Index) => Index < base.GetVerbCount() ? base.GetVerb(Index) : "Edit SQL";

    public override int GetVerbCount() => base.GetVerbCount() + 1;
  }

  /// <summary>A stored procedure's verbs: the fields editor, then running it.</summary>
  public partial class TIBStoredProcEditor : TIBDataSetBaseEditor
  {
    public TIBStoredProcEditor(Component AComponent, IDesigner ADesigner) : base(AComponent, ADesigner) { }

    public override void ExecuteVerb(int Index)
    {
      if (Index < base.GetVerbCount()) base.ExecuteVerb(Index);
      else ((TIBStoredProc)Component).ExecProc();
    }

    public override string GetVerb(int Index) => Index < base.GetVerbCount() ? base.GetVerb(Index) : "Execute";

    public override int GetVerbCount() => base.GetVerbCount() + 1;
  }
}
