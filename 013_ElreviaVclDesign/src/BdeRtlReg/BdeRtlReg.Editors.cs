using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBTables;
using Elrevia.Vcl.Design.DesignEditors;
using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.Design.DSDesign;
using Elrevia.Vcl.Design.TreeIntf;

namespace Elrevia.Vcl.Design.BdeRtlReg
{
	// The editors and sprigs of the BdeRtlReg unit whose class-reference halves BdeRtlReg.cs holds.

	/// <summary>A database implied by the data sets that name it, with no database component on the form.</summary>
	public partial class TImpliedDatabaseSprig : TTransientSprig
	{
		public TImpliedDatabaseSprig() { }
		public TImpliedDatabaseSprig(MarshalByRefObject AItem) : base(AItem) { }
	}

	public partial class TBatchMoveSprig : TComponentSprig
	{
		public TBatchMoveSprig() { }
		public TBatchMoveSprig(MarshalByRefObject AItem) : base(AItem) { }
		public TBatchMoveSprig(MarshalByRefObject AItem, TSprig AOwner) : base(AItem, AOwner) { }
	}

	public partial class TUpdateSQLSprig : TComponentSprig
	{
		public TUpdateSQLSprig() { }
		public TUpdateSQLSprig(MarshalByRefObject AItem) : base(AItem) { }
		public TUpdateSQLSprig(MarshalByRefObject AItem, TSprig AOwner) : base(AItem, AOwner) { }
	}

	/// <summary>The aliases the session knows.</summary>
	internal partial class TAliasNameProperty
	{
		public TAliasNameProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount) { }
		public override void GetValueList(TStrings List) => ((TDatabase)GetComponent(0)).Session.GetAliasNames(List);
	}

	/// <summary>The drivers the session's engine offers.</summary>
	internal partial class TDriverNameProperty
	{
		public TDriverNameProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount) { }
		public override void GetValueList(TStrings List) => ((TDatabase)GetComponent(0)).Session.GetDriverNames(List);
	}

	/// <summary>The names of the sessions, the default one's among them.</summary>
	internal partial class TSessionNameProperty
	{
		public TSessionNameProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount) { }
		public override void GetValueList(TStrings List) => DBTables.Unit.Sessions.GetSessionNames(List);
	}

	/// <summary>The databases of the data set's session: its aliases and the database components that name it.</summary>
	internal partial class TDatabaseNameProperty
	{
		public TDatabaseNameProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount) { }
		public override void GetValueList(TStrings List) => ((TDBDataSet)GetComponent(0)).DBSession.GetDatabaseNames(List);
	}

	/// <summary>The tables of the table's database.</summary>
	internal partial class TTableNameProperty
	{
		public TTableNameProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount) { }
		public override void GetValueList(TStrings List)
		{
			var table = (TTable)GetComponent(0);
			table.DBSession.GetTableNames(table.DatabaseName, "", true, false, List);
		}
	}

	/// <summary>The stored procedures of the procedure's database.</summary>
	internal partial class TProcedureNameProperty
	{
		public TProcedureNameProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount) { }
		public override void GetValueList(TStrings List)
		{
			var proc = (TStoredProc)GetComponent(0);
			proc.DBSession.GetStoredProcNames(proc.DatabaseName, List);
		}
	}

	internal partial class TQueryParamsProperty
	{
		public TQueryParamsProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount) { }
	}

	internal partial class TStoredProcParamsProperty
	{
		public TStoredProcParamsProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount) { }
	}

	/// <summary>A dBASE table's index files, edited in the index files dialog.</summary>
	internal partial class TIndexFilesProperty
	{
		public TIndexFilesProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount) { }
		public override TPropertyAttributes GetAttributes() => TPropertyAttributes.paDialog | TPropertyAttributes.paReadOnly;
		public override string GetValue() => "(TIndexFiles)";
		public override void Edit()
		{
			var table = (TTable)GetComponent(0);
			if (IxEdit.Unit.EditIndexFiles(table, table.IndexFiles)) Modified();
		}
	}

	/// <summary>The fields designer of the BDE data sets.</summary>
	internal partial class TBDEDesigner
	{
		public TBDEDesigner(TDataSet DataSet) : base(DataSet) { }
	}

	/// <summary>The fields editor of the BDE data sets, through their own designer.</summary>
	internal partial class TDBDataSetEditor
	{
		public TDBDataSetEditor(Component AComponent, IDesigner ADesigner) : base(AComponent, ADesigner) { }
		protected internal override TDSDesigner.DSDesignerRegistration GetDSDesignerClass() => TBDEDesigner.MetaTBDEDesigner.cy;
	}

	/// <summary>A table's verbs: the fields editor, then creating, deleting, renaming and updating the table.</summary>
	internal partial class TTableEditor
	{
		public TTableEditor(Component AComponent, IDesigner ADesigner) : base(AComponent, ADesigner) { }

		public override void ExecuteVerb(int Index)
		{
			if (Index < base.GetVerbCount()) { base.ExecuteVerb(Index); return; }
			if (TblDsgn.Unit.TableDesigner((TTable)Component, (TblDsgn.TTableDesignAction)(Index - base.GetVerbCount()))) Designer.Modified();
		}

		public override string GetVerb(int Index) => Index < base.GetVerbCount() ? base.GetVerb(Index) : TblDsgn.Unit.TableDesignMenu[Index - base.GetVerbCount()];
		public override int GetVerbCount() => base.GetVerbCount() + TblDsgn.Unit.TableDesignMenuCount;
	}

	/// <summary>A query's verbs: the fields editor, then the query builder.</summary>
	internal partial class TQueryEditor
	{
		public TQueryEditor(Component AComponent, IDesigner ADesigner) : base(AComponent, ADesigner) { }

		public override void ExecuteVerb(int Index)
		{
			if (Index < base.GetVerbCount()) base.ExecuteVerb(Index);
			else GqeDelph.Unit.BuildQuery((TQuery)Component);
		}

		public override string GetVerb(int Index) => Index < base.GetVerbCount() ? base.GetVerb(Index) : "SQL Builder...";
		public override int GetVerbCount() => base.GetVerbCount() + 1;
	}

	/// <summary>A stored procedure's verbs: the fields editor, then running it.</summary>
	internal partial class TStoredProcEditor
	{
		public TStoredProcEditor(Component AComponent, IDesigner ADesigner) : base(AComponent, ADesigner) { }

		public override void ExecuteVerb(int Index)
		{
			if (Index < base.GetVerbCount()) base.ExecuteVerb(Index);
			else ((TStoredProc)Component).ExecProc();
		}

		public override string GetVerb(int Index) => Index < base.GetVerbCount() ? base.GetVerb(Index) : Elrevia.Delphi.System.Unit.LoadResString(typeof(DsnDBCst.Unit), DsnDBCst.Unit.SExecute);
		public override int GetVerbCount() => base.GetVerbCount() + 1;
	}

	/// <summary>A database's verb: the database editor dialog.</summary>
	internal partial class TDatabaseEditor
	{
		public TDatabaseEditor(Component AComponent, IDesigner ADesigner) : base(AComponent, ADesigner) { }

		public override void ExecuteVerb(int Index)
		{
			if (DbEdit.Unit.EditDatabase((TDatabase)Component)) Designer.Modified();
		}

		public override string GetVerb(int Index) => Elrevia.Delphi.System.Unit.LoadResString(typeof(BDEConst.Unit), BDEConst.Unit.SDatabaseEditor);
		public override int GetVerbCount() => 1;
	}

	/// <summary>A batch move's verb: running it.</summary>
	internal partial class TBatchMoveEditor
	{
		public TBatchMoveEditor(Component AComponent, IDesigner ADesigner) : base(AComponent, ADesigner) { }

		public override void ExecuteVerb(int Index) => ((TBatchMove)Component).Execute();
		public override string GetVerb(int Index) => Elrevia.Delphi.System.Unit.LoadResString(typeof(DsnDBCst.Unit), DsnDBCst.Unit.SExecute);
		public override int GetVerbCount() => 1;
	}

	/// <summary>An update object's verb: the update SQL editor dialog.</summary>
	internal partial class TUpdateSQLEditor
	{
		public TUpdateSQLEditor(Component AComponent, IDesigner ADesigner) : base(AComponent, ADesigner) { }

		public override void ExecuteVerb(int Index)
		{
			if (Updsqled.Unit.EditUpdateSQL((TUpdateSQL)Component)) Designer.Modified();
		}

		public override string GetVerb(int Index) => Elrevia.Delphi.System.Unit.LoadResString(typeof(BDEConst.Unit), BDEConst.Unit.SUpdateSQLEditor);
		public override int GetVerbCount() => 1;
	}
}
