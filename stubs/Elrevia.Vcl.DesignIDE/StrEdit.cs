// Stand-in for the IDE's design API, unit StrEdit: the string-list property editor, which edits the lines in the
// IDE's string list dialog (TStrEditDlg, its layout in TStrEditDlg.dfm beside it).
using System.ComponentModel;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Design.DesignEditors;
using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.StdCtrls;

namespace Elrevia.Vcl.Design.StrEdit
{
    public class TStrEditDlg : TForm
    {
        public TMemo Memo;
        public TButton OKButton, CancelButton;
        public TStrEditDlg(Component AOwner) : base(AOwner) { }
    }

    public class TStringListProperty : TClassProperty
    {
        public TStringListProperty(IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount) { }

        public override TPropertyAttributes GetAttributes() => TPropertyAttributes.paMultiSelect | TPropertyAttributes.paDialog | TPropertyAttributes.paRevertable;

        /// <summary>Shows the lines in the dialog; OK puts the edited lines in the property of every selected component.</summary>
        public override void Edit()
        {
            var dialog = new TStrEditDlg(Forms.Unit.Application);
            try
            {
                dialog.Memo.Lines.Assign((TStrings)GetObjValue());
                if (dialog.ShowModal() != Controls.Unit.mrOk) return;
                for (int i = 0; i < PropCount; i++)
                    ((TStrings)GetPropInfo().GetValue(GetComponent(i), null)).Assign(dialog.Memo.Lines);
                Modified();
            }
            finally { dialog.Release(); }
        }
    }
}
