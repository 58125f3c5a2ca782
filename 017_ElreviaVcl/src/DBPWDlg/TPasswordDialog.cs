/*
 * Dialog that edits a session's password list: Add and Remove pass the edit text to the session,
 * Remove All clears the list, and OK adds the current text. Button enabling depends on the edit
 * text and on whether a password was already added while the dialog is open. Session must be
 * assigned before any button handler runs.
 */
namespace Elrevia.Vcl.DBPWDlg
{
    using Elrevia.Delphi;
    using Elrevia.Vcl;
    using Elrevia.Vcl.Db;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public class TPasswordDialog : Elrevia.Vcl.Forms.TForm
    {
        public Elrevia.Vcl.StdCtrls.TGroupBox GroupBox1 = null;
        public Elrevia.Vcl.StdCtrls.TEdit Edit = null;
        public Elrevia.Vcl.StdCtrls.TButton AddButton = null;
        public Elrevia.Vcl.StdCtrls.TButton RemoveButton = null;
        public Elrevia.Vcl.StdCtrls.TButton RemoveAllButton = null;
        public Elrevia.Vcl.StdCtrls.TButton OKButton = null;
        public Elrevia.Vcl.StdCtrls.TButton CancelButton = null;
        /// <summary>
        /// Set by AddButtonClick and never reset here, so OK stays enabled once a password has been
        /// added.
        /// </summary>
        internal bool PasswordAdded = false;
        internal IDBSession Session = null;
        public void EditChange(object Sender)
        {
            // Add and Remove are enabled when the helper comparing the text with an empty string
            // returns nonzero; OK is also enabled if a password was already added.
            bool AEnabled = Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(this.Edit.Text, "") != 0;
            this.AddButton.Enabled = AEnabled;
            this.RemoveButton.Enabled = AEnabled;
            this.OKButton.Enabled = AEnabled || this.PasswordAdded;
        }
        
        /// <summary>
        /// After adding, the edit is cleared and refocused so another password can be typed
        /// straight away.
        /// </summary>
        public void AddButtonClick(object Sender)
        {
            this.Session.AddPassword(this.Edit.Text);
            this.PasswordAdded = true;
            this.Edit.Clear();
            this.Edit.SetFocus();
        }
        
        public void RemoveButtonClick(object Sender)
        {
            this.Session.RemovePassword(this.Edit.Text);
            this.Edit.Clear();
            this.Edit.SetFocus();
        }
        
        /// <summary>
        /// Clears every password in the session but leaves the edit text as it is.
        /// </summary>
        public void RemoveAllButtonClick(object Sender)
        {
            this.Session.RemoveAllPasswords();
            this.Edit.SetFocus();
        }
        
        public void OKButtonClick(object Sender)
        {
            this.Session.AddPassword(this.Edit.Text);
        }
#region Constructors

        public TPasswordDialog(System.ComponentModel.Component AOwner) : base(AOwner)
        {
        }

        public TPasswordDialog(System.ComponentModel.Component AOwner, [DefaultParameterValue(0)] int Dummy, [In, DefaultParameterValue((Elrevia.Vcl.Forms.__n5282dcb73b7e25acd120ba7d) 0)] Elrevia.Vcl.Forms.__n5282dcb73b7e25acd120ba7d Kind) : base(AOwner, Dummy, Kind)
        {
        }
#endregion Constructors

        static TPasswordDialog()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
}
