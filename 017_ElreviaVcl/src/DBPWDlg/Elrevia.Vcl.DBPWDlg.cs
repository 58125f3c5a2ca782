/*
 * Shows a password form bound to a database session and installs it as the database layer's
 * password hook. PasswordDialog returns true only for a modal result of 1. It frees the form in a
 * finally block even if ShowModal throws. The static constructor runs the constructors of the
 * units it uses, then registers the hook.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.StdCtrls;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.VDBConsts;
namespace Elrevia.Vcl.DBPWDlg {
	public class Unit {
		public static bool PasswordDialog([In] IDBSession ASession)
		{
			TPasswordDialog PwDialog = new TPasswordDialog(Elrevia.Vcl.Forms.Unit.Application);
			// The session must be assigned before ShowModal so the form can act on it while it is
			// open.
			try { PwDialog.Session = ASession; return PwDialog.ShowModal() == 1; }
			finally { PwDialog.Free(); }
		}
		
		/// <summary>
		/// The assignment replaces any handler already installed, unlike the login hooks, which are
		/// filled only when empty.
		/// </summary>
		public static void RegisterPasswordProc() => Elrevia.Vcl.Db.Unit.PasswordDialog = new Elrevia.Vcl.Db.SessionHandler(PasswordDialog);
		
		static Unit() {
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Graphics.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Forms.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Controls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.StdCtrls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle);
			RegisterPasswordProc();
		}
	}
}
