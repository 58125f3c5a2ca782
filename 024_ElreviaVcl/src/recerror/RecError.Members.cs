using Elrevia.Vcl.DBClient;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Forms;

namespace Elrevia.Vcl.recerror
{
    /// <summary>The dialog made for one failed update: the update is known before the form file is read and OnCreate runs.</summary>
    public partial class TReconcileErrorForm
    {
        public TReconcileErrorForm(TDataSet DataSet, TUpdateKind UpdateKind, EReconcileError Error, DismissDefault DefDismiss = DismissDefault.None)
            : base(Elrevia.Vcl.Forms.Unit.Application, 0, 0)
        {
            FDataSet = DataSet;
            FUpdateKind = UpdateKind;
            FError = Error;
            InitInheritedComponent(this, typeof(TForm));
            OnCreate?.Invoke(this);
        }
    }

    public partial class Unit
    {
        /// <summary>
        /// Shows the failed update in the reconcile dialog and answers with the action the user chose (with Correct, the
        /// values typed into the grid become the fields' new values); a cancelled dialog aborts.
        /// </summary>
        public static TReconcileAction HandleReconcileError(TDataSet DataSet, TUpdateKind UpdateKind, EReconcileError ReconcileError)
        {
            var form = new TReconcileErrorForm(DataSet, UpdateKind, ReconcileError);
            try
            {
                if (form.ShowModal() != Elrevia.Vcl.Dialogs.Unit.mrOk) return TReconcileAction.raAbort;
                var action = (TReconcileAction)form.ActionGroup.Items.get_Objects(form.ActionGroup.ItemIndex);
                if (action == TReconcileAction.raCorrect) form.SetFieldValues(DataSet);
                return action;
            }
            finally { form.Free(); }
        }
    }
}
