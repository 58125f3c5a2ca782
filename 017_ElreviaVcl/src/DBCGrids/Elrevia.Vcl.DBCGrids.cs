/*
 * Passes a dataset's notifications on to a TDBCtrlGrid. When the link's active state or its
 * dataset changes, the link calls the grid's UpdateRecordsets(false).
 */
namespace Elrevia.Vcl.DBCGrids {
using System.Runtime.CompilerServices;
using Elrevia.Vcl;
using Elrevia.Vcl.Db;
public class TDBCtrlGridLink : TDataLink {
	internal TDBCtrlGrid FDBCtrlGrid;
	protected internal override void ActiveChanged() {
		FDBCtrlGrid.UpdateRecordsets(false);
	}
	protected internal override void DataSetChanged() {
		FDBCtrlGrid.UpdateRecordsets(false);
	}
	public TDBCtrlGridLink(TDBCtrlGrid DBCtrlGrid) : base()  {
		FDBCtrlGrid = DBCtrlGrid;
		VisualControl = true;
	}

	static TDBCtrlGridLink() {
		{RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DBCGrids.Unit).TypeHandle);};
	}
}
}
