/*
 * Declares resource-key string constants for design-time captions and sets up three editor units.
 * Every unit's static constructor first forces the static constructors of the units it depends on,
 * then calls its own `__InitImports` hook, which is empty in all four units. Two public entry
 * points each create an editor form owned by `Application`, hand it a component, return the form's
 * Boolean result and free the form in a `finally` block. The security entry point lets exceptions
 * reach the caller, while the connection-broker entry point turns any exception into `false`.
 */
using Elrevia.Delphi;
using Elrevia.Vcl;
using System.Runtime.CompilerServices;
namespace Elrevia.Vcl.Design.IBDCLConst
{
	using Elrevia.Vcl.Design;
	
	/// <summary>
	/// Unit IBDCLConst
	/// </summary>
	public class Unit
	{
		/// <summary>
		/// Each value is the unit namespace, a colon and the constant's own name (for example
		/// `Elrevia.Vcl.Design.IBDCLConst:SPages`), and the attribute marks it as a resource key
		/// rather than display text. A new constant should keep the same pattern.
		/// </summary>
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string SBackupCaption = "Elrevia.Vcl.Design.IBDCLConst:SBackupCaption";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string SRestoreSize = "Elrevia.Vcl.Design.IBDCLConst:SRestoreSize";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string SFileNames = "Elrevia.Vcl.Design.IBDCLConst:SFileNames";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string SPages = "Elrevia.Vcl.Design.IBDCLConst:SPages";
		[Elrevia.Delphi.System.TResourceKeyStringAttribute]
		public const string SDatabasefiles = "Elrevia.Vcl.Design.IBDCLConst:SDatabasefiles";
		static Unit()
		{
			// `RunClassConstructor` runs a type initializer only if it has not run yet, so
			// repeated calls from many units are harmless. The call makes sure the System unit is
			// initialized before this unit's hook runs.
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			@__InitImports();
		}
		
		/// <summary>
		/// The static constructor calls this last. Code added here can rely on every listed
		/// dependency unit being initialized already.
		/// </summary>
		public static void @__InitImports()
		{
		}
	}
}
namespace Elrevia.Vcl.Design.IBRestoreEditor
{
	using Elrevia.Vcl;
	using System.ComponentModel;
	using Elrevia.Vcl.Types;
	using Elrevia.Vcl.Classes;
	using Elrevia.Vcl.Controls;
	using Elrevia.Vcl.StdCtrls;
	using Elrevia.Vcl.Graphics;
	using Elrevia.Vcl.Windows;
	using Elrevia.Vcl.Design.IBDCLConst;
	using Elrevia.Vcl.ExtCtrls;
	using Elrevia.Vcl.Forms;
	using Elrevia.Vcl.Grids;
	using Elrevia.Vcl.Dialogs;
	
	/// <summary>
	/// Unit IBRestoreEditor
	/// Interbase Express: Restore Services Database Component Editor
	/// </summary>
	public class Unit
	{
		/// <summary>
		/// The dependency units are initialized in the listed order before `__InitImports`, so a
		/// unit added to the imports should also get a line here ahead of that call.
		/// </summary>
		static Unit()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Messages.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Variants.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Graphics.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Controls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Forms.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Dialogs.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Grids.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.StdCtrls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ExtCtrls.Unit).TypeHandle);
			// Forcing the constants unit here ensures its static constructor has finished before
			// this unit's hook runs.
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.IBDCLConst.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Types.Unit).TypeHandle);
			@__InitImports();
		}
		
		public static void @__InitImports()
		{
		}
	}
}
namespace Elrevia.Vcl.Design.IBSecurityEditor
{
	using System.ComponentModel;
	using Elrevia.Vcl.Types;
	using Elrevia.Vcl;
	using Elrevia.Vcl.IBServices;
	using Elrevia.Vcl.Classes;
	using Elrevia.Vcl.TypInfo;
	using Elrevia.Vcl.Controls;
	using Elrevia.Vcl.StdCtrls;
	using Elrevia.Vcl.Graphics;
	using Elrevia.Vcl.Windows;
	using Elrevia.Vcl.ExtCtrls;
	using Elrevia.Vcl.Forms;
	using Elrevia.Vcl.IBXConst;
	using Elrevia.Vcl.Dialogs;
	
	/// <summary>
	/// Unit IBSecurityEditor
	/// Interbase Express: Security Services Database Component Editor
	/// </summary>
	public class Unit
	{
		/// <summary>
		/// The same forced-initialization sequence as the other editor units. The service and
		/// constant units are included here because `EditIBSecurity` uses their types.
		/// </summary>
		static Unit()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Messages.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Variants.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Graphics.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Controls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Forms.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Dialogs.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.StdCtrls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ExtCtrls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBServices.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBXConst.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.TypInfo.Unit).TypeHandle);
			@__InitImports();
		}
		
		/// <summary>
		/// As the property editor interface is Delphi-specific, 
		/// this exposed method simply pops up the editor form so that 
		/// other managed components can be coded up against this form.
		/// </summary>
		public static bool EditIBSecurity(TIBCustomService AService)
		{
			// The form is owned by `Application` but is freed explicitly below, so it does not
			// outlive this call.
			TfrmIBSecurityEditor Frm = new TfrmIBSecurityEditor(Elrevia.Vcl.Forms.Unit.Application);
			try
			{
				// The service must be assigned before `Edit` runs, because that call edits
				// whatever service the form currently holds.
				Frm.Service = AService;
				// The result of `Edit` is returned only after the `finally` block frees the form.
				// If `Edit` or the assignment throws, the form is still freed and the exception
				// reaches the caller.
				return Frm.Edit();
			}
			finally
			{
				Frm.Free();
			}
		}
		
		/// <summary>
		/// This hook is empty and is called once from the static constructor after all dependencies
		/// are initialized.
		/// </summary>
		public static void @__InitImports()
		{
		}
	}
}
namespace Elrevia.Vcl.Design.IBConnectionBrokerEdit
{
	using System.ComponentModel;
	using Elrevia.Vcl;
	using Elrevia.Vcl.IBConnectionBroker;
	using Elrevia.Vcl.Classes;
	using Elrevia.Vcl.IB;
	using Elrevia.Vcl.Controls;
	using Elrevia.Vcl.StdCtrls;
	using Elrevia.Vcl.Graphics;
	using Elrevia.Vcl.Windows;
	using Elrevia.Vcl.Mask;
	using Elrevia.Vcl.ExtCtrls;
	using Elrevia.Vcl.Forms;
	using Elrevia.Vcl.Grids;
	using Elrevia.Vcl.IBXConst;
	using Elrevia.Vcl.Dialogs;
	using Elrevia.Vcl.Design.LibHelp;
	using Elrevia.Vcl.IBDatabase;
	using Elrevia.Vcl.TypInfo;
	using Elrevia.Vcl.Db;
	
	/// <summary>
	/// Unit IBConnectionBrokerEdit
	/// Interbase Express: Connection Broker Database Component Editor
	/// </summary>
	public class Unit
	{
		/// <summary>
		/// This unit forces a larger set of units than the others, including the broker, database
		/// and help units, before its hook runs.
		/// </summary>
		static Unit()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Messages.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Graphics.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Controls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Forms.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Dialogs.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.StdCtrls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ExtCtrls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBConnectionBroker.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IB.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBXConst.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.LibHelp.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBDatabase.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.TypInfo.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle);
			@__InitImports();
		}
		
		/// <summary>
		/// As the property editor interface is Delphi-specific, 
		/// this exposed method simply pops up the editor form so that 
		/// other managed components can be coded up against this form.
		/// </summary>
		public static bool EditIBConnectionBroker(TIBConnectionBroker AConnectionBroker)
		{
			TIBConnectionBrokerEditForm Frm = new TIBConnectionBrokerEditForm(Elrevia.Vcl.Forms.Unit.Application);
			// `Result` is declared outside the inner `try` so that both the normal path and the
			// `catch` path can assign it before the final `return`.
			bool Result;
			try
			{
				try
				{
					Frm.ConnectionBroker = AConnectionBroker;
					Result = Frm.EditIBConnectionBroker();
				}
				catch
				{
					// Any exception, whether from assigning the broker or from the edit itself, is
					// swallowed here. A failure therefore looks the same to the caller as an edit
					// that returned `false`.
					Result = false;
				}
			}
			finally
			{
				// The form is freed after the inner `catch` has already settled `Result`, so
				// freeing it never changes the returned value.
				Frm.Free();
			}
			// This is reached on both paths: `true` or `false` from the form, or `false` after an
			// exception.
			return Result;
		}

        /// <summary>
        /// This hook is empty and is run last by the static constructor, once every listed
        /// dependency unit is initialized.
        /// </summary>
        public static void __InitImports()
        {
        }
    }

}
