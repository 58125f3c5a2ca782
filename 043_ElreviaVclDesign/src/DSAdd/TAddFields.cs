/*
 * Dialog form that shows a list of fields in a group box, with OK, Cancel and Help buttons.
 * FormCreate sets the form's help context, and HelpBtnClick passes that same context to the
 * application's help command. SelectAll marks every entry in the list as selected.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.StdCtrls;

namespace Elrevia.Vcl.Design.DSAdd
{
    public partial class TAddFields : TForm
    {
        static TAddFields() {
            // Forces the unit's static initialization to run before the first instance is built.
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
        public TAddFields(System.ComponentModel.Component AOwner) : base(AOwner) {
        }
        public TAddFields(System.ComponentModel.Component AOwner, [DefaultParameterValue(0)] int Dummy,
            [In, DefaultParameterValue(default(Elrevia.Vcl.Forms.__n5282dcb73b7e25acd120ba7d))] Elrevia.Vcl.Forms.__n5282dcb73b7e25acd120ba7d Flags) : base(AOwner, Dummy, Flags) {
        }
        public TButton OkBtn;
        public TButton CancelBtn;
        public TGroupBox GroupBox1;
        public TListBox FieldsList;
        public TButton HelpBtn;
        public void FormCreate(object Sender)
        {
            this.HelpContext = 27110;
        }
        public void HelpBtnClick(object Sender)
        {
            // Relies on FormCreate having set HelpContext first.
            Elrevia.Vcl.Forms.Unit.Application.HelpCommand(1, this.HelpContext);
        }
        public void SelectAll()
        {
            // The loop runs from 0 to Count - 1, so an empty list selects nothing.
            for (int i = 0; i <= FieldsList.Items.Count - 1; i++)
            {
                FieldsList.set_Selected(i, true);
            }
        }
    }
}
