/*
 * Shows a modal login form that collects a user name and password, offered in three variants, and
 * installs these variants as the database layer's login hooks. Each variant creates a TLoginDialog
 * owned by the Application object and pre-fills the user name. It shows the form modally and
 * writes the edited name and password back through the ref parameters only when the form is
 * accepted. The form is freed in a finally block. The static constructor first forces the class
 * constructors of the units this one uses to run, then calls RegisterProcs, so the hooks are set
 * as soon as this class is first touched.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.StdCtrls;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.VDBConsts;
namespace Elrevia.Vcl.DBLogDlg {
	public class Unit {
		public static bool LoginDialog([In] string ADatabaseName, ref string AUserName, ref string APassword)
		{
			TLoginDialog LoginDlg = new TLoginDialog(Elrevia.Vcl.Forms.Unit.Application);
			
			bool result = false;
			try
			{
				LoginDlg.DatabaseName.Caption = ADatabaseName;
				LoginDlg.UserName.Text = AUserName;
				// An empty incoming name moves focus to the user name box, so the user starts
				// typing there.
				if (string.IsNullOrEmpty(AUserName)) LoginDlg.ActiveControl = LoginDlg.UserName;
				// Only a modal result of 1 counts as acceptance. On any other result both ref
				// parameters keep their incoming values and false is returned.
				if (LoginDlg.ShowModal() == 1)
				{
					AUserName = LoginDlg.UserName.Text;
					APassword = LoginDlg.Password.Text;
					result = true;
				}
			}
			finally { LoginDlg.Free(); }

			return result;
		}
		
		public static bool LoginDialogEx([In] string ADatabaseName, ref string AUserName, ref string APassword, bool NameReadOnly)
		{
			TLoginDialog LoginDlg = new TLoginDialog(Elrevia.Vcl.Forms.Unit.Application);
			
			bool result = false;
			try
			{
				LoginDlg.DatabaseName.Caption = ADatabaseName;
				LoginDlg.UserName.Text = AUserName;
				// A read-only name disables the box, and the else branch means focus is never
				// moved to a disabled control, even when the name is empty.
				if (NameReadOnly) LoginDlg.UserName.Enabled = false;
				else if (string.IsNullOrEmpty(AUserName)) LoginDlg.ActiveControl = LoginDlg.UserName;
				if (LoginDlg.ShowModal() == 1)
				{
					AUserName = LoginDlg.UserName.Text;
					APassword = LoginDlg.Password.Text;
					result = true;
				}
			}
			finally { LoginDlg.Free(); }
			
			return result;
		}
		
		public static bool RemoteLoginDialog(ref string AUserName, ref string APassword)
		{
			TLoginDialog LoginDlg = new TLoginDialog(Elrevia.Vcl.Forms.Unit.Application);
			bool result = false;
			try
			{
				LoginDlg.Caption = Elrevia.Vcl.VDBConsts.Unit.SRemoteLogin;
				LoginDlg.Bevel.Visible = false;
				LoginDlg.DatabaseName.Visible = false;
				LoginDlg.Label3.Visible = false;
				// The database row is hidden, so the panel, both buttons and the form are each
				// moved up or shrunk by Bevel.Top to close the gap. For example, with Bevel.Top 40
				// and a form Height of 200, the form becomes 160.
				LoginDlg.Panel.Height = LoginDlg.Panel.Height - LoginDlg.Bevel.Top;
				LoginDlg.OKButton.Top = LoginDlg.OKButton.Top - LoginDlg.Bevel.Top;
				LoginDlg.CancelButton.Top = LoginDlg.CancelButton.Top - LoginDlg.Bevel.Top;
				LoginDlg.Height = (int)LoginDlg.Height - (int)LoginDlg.Bevel.Top;
				LoginDlg.UserName.Text = AUserName;
				if (string.IsNullOrEmpty(AUserName)) LoginDlg.ActiveControl = LoginDlg.UserName;
				if (LoginDlg.ShowModal() == 1)
				{
					AUserName = LoginDlg.UserName.Text;
					APassword = LoginDlg.Password.Text;
					result = true;
				}
			}
			finally { LoginDlg.Free(); }

			return result;
		}
		
		/// <summary>
		/// The index is narrowed to short before the cast to TCursor, so values outside the short
		/// range wrap.
		/// </summary>
		public static void SetCursorType([In] int CurIndex) => Elrevia.Vcl.Forms.Unit.Screen.Cursor = (TCursor)(short)CurIndex;
		
		public static void RegisterProcs() {
			// Handlers that are already installed are kept, and only empty slots are filled.
			// ScreenCursorProc, by contrast, is always overwritten.
			if (Elrevia.Vcl.Db.Unit.LoginDialogProc == null) Elrevia.Vcl.Db.Unit.LoginDialogProc = new Elrevia.Vcl.Db.DatabaseLoginHandler(LoginDialog);
			if (Elrevia.Vcl.Db.Unit.LoginDialogExProc == null) Elrevia.Vcl.Db.Unit.LoginDialogExProc = new Elrevia.Vcl.Db.ReadOnlyLoginHandler(LoginDialogEx);
			if (Elrevia.Vcl.Db.Unit.RemoteLoginDialogProc == null) Elrevia.Vcl.Db.Unit.RemoteLoginDialogProc = new Elrevia.Vcl.Db.CredentialsHandler(RemoteLoginDialog);
			Elrevia.Vcl.Db.Unit.ScreenCursorProc = new Elrevia.Vcl.Db.IndexChangedHandler(SetCursorType);
		}
		
		/// <summary>
		/// Dependencies are initialised before RegisterProcs so that the Db unit's static handler
		/// slots exist when they are assigned.
		/// </summary>
		static Unit() {
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Graphics.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Controls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Forms.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.StdCtrls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ExtCtrls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.VDBConsts.Unit).TypeHandle);
			RegisterProcs();
		}
	}
}
