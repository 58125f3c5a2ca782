/*
 * Forces a fixed list of dependency units to run their class constructors, in a set order, and
 * then calls an empty initializer. Nothing else happens when the class loads. The public AddFields
 * slot is never assigned here, so it keeps the default null of a static reference field.
 */
using System.Runtime.CompilerServices;
using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Design.DsnDBCst;
using Elrevia.Vcl.Design.LibHelp;
using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Windows;

namespace Elrevia.Vcl.Design.DSAdd
{
	public class Unit
	{
		public static TAddFields AddFields;
		/// <summary>
		/// Each RunClassConstructor call runs that type's static constructor at most once, so the
		/// listed units are initialized in this order before InitializeAddFields runs.
		/// </summary>
		static Unit()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Vcl.SysUtils.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Vcl.Windows.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Vcl.Messages.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Vcl.Classes.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Vcl.Graphics.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Vcl.Controls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Vcl.Forms.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Vcl.StdCtrls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Vcl.Buttons.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Vcl.Design.LibHelp.Unit).TypeHandle);
			InitializeAddFields();
		}
		/// <summary>
		/// This method has no body, so calling it only guarantees that the static constructor above
		/// has already run.
		/// </summary>
		public static void InitializeAddFields()
		{
		}
	}
}
