/*
 * Login form holding the user name and password edits, OK and Cancel buttons and a database name
 * label; FormShow trims that label so it stays inside its panel.
 */
namespace Elrevia.Vcl.DBLogDlg
{
    using Elrevia.Delphi;
    using Elrevia.Vcl;
    using Elrevia.Vcl.Db;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public class TLoginDialog : Elrevia.Vcl.Forms.TForm
    {
        public Elrevia.Vcl.ExtCtrls.TPanel Panel = null;
        public Elrevia.Vcl.ExtCtrls.TBevel Bevel = null;
        public Elrevia.Vcl.StdCtrls.TLabel DatabaseName = null;
        public Elrevia.Vcl.StdCtrls.TButton OKButton = null;
        public Elrevia.Vcl.StdCtrls.TButton CancelButton = null;
        public Elrevia.Vcl.ExtCtrls.TPanel Panel1 = null;
        public Elrevia.Vcl.StdCtrls.TLabel Label1 = null;
        public Elrevia.Vcl.StdCtrls.TLabel Label2 = null;
        public Elrevia.Vcl.StdCtrls.TLabel Label3 = null;
        public Elrevia.Vcl.StdCtrls.TEdit Password = null;
        public Elrevia.Vcl.StdCtrls.TEdit UserName = null;
        public void FormShow(object Sender)
        {
            // When the label's right edge reaches the panel's client width it is narrowed to leave
            // five pixels, e.g. client width 200, Left 60, Width 150 gives 210 >= 200, so Width
            // becomes 135.
            if ((DatabaseName.Width + DatabaseName.Left) >= Panel.ClientWidth)
                DatabaseName.Width = (Panel.ClientWidth - DatabaseName.Left) - 5;
        }
        
        /// <summary>
        /// Forces the unit's class constructor to run before the dialog type is used.
        /// </summary>
        static TLoginDialog()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
#region Constructors

        public TLoginDialog(System.ComponentModel.Component AOwner) : base(AOwner)
        {
        }

        public TLoginDialog(System.ComponentModel.Component AOwner, [DefaultParameterValue(0)] int Dummy, [In, DefaultParameterValue((Elrevia.Vcl.Forms.__n5282dcb73b7e25acd120ba7d) 0)] Elrevia.Vcl.Forms.__n5282dcb73b7e25acd120ba7d Kind) : base(AOwner, Dummy, Kind)
        {
        }
#endregion Constructors
    }
}
