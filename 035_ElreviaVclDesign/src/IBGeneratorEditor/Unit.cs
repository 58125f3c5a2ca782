/*
 * Unit-level setup for the generator editor. It holds a public static slot for the editor form and
 * a static constructor. That constructor forces eleven framework units to initialize in a fixed
 * order before calling the empty InitializeUnit. No code in this class creates or assigns the
 * form, so anything that uses the field must set it itself.
 */
using System.Runtime.CompilerServices;
using Elrevia.Vcl;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.StdCtrls;
using Elrevia.Vcl.IBXConst;
using Elrevia.Vcl.ExtCtrls;
using Elrevia.Vcl.ComCtrls;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.IB;
using Elrevia.Vcl.IBDatabase;
using Elrevia.Vcl.IBSQL;
using Elrevia.Vcl.IBUpdateSQL;
using Elrevia.Vcl.IBCustomDataSet;
using Elrevia.Vcl.IBQuery;
using Elrevia.Vcl.IBDatabaseINI;
using Elrevia.Vcl.Design.LibHelp;

/* Delphi System Unit */
using Elrevia.Delphi.System;
/* Delphi SysUtils Unit */
using Elrevia.Vcl.SysUtils;
/* Delphi Db Unit */
using Elrevia.Vcl.Db;
/* Delphi DBCtrls Unit */
using Elrevia.Vcl.DBCtrls;
/* Delphi Buttons Unit */
using Elrevia.Vcl.Buttons;

namespace Elrevia.Vcl.Design.IBGeneratorEditor
{
	public class Unit
	{
		/// <summary>
		/// The field stays null until some other code assigns it; this class never does.
		/// </summary>
		public static TfrmGeneratorEditor frmGeneratorEditor;

		static Unit()
		{
			// Each RunClassConstructor call runs that type's static constructor once, if it has
			// not run yet, so these units are ready in this order.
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
			// InitializeUnit is empty, so the forced static constructors above are the only effect
			// of initializing this class.
			InitializeUnit();
		}

		public static void InitializeUnit()
		{
		}
	}
}
