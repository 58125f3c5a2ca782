/*
 * Entry point for the database editor dialog. The static constructor forces the class constructors
 * of the units this one depends on to run in a fixed order, then calls InitializeUnit.
 * EditIBDatabase creates the editor form owned by Application and hands it the database. It then
 * shows the editor and returns whether the edit succeeded. Any exception raised while showing the
 * editor becomes a false result. The form is freed in a finally block either way.
 */
using System;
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
using Elrevia.Vcl.TypInfo;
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

namespace Elrevia.Vcl.Design.IBDatabaseEdit
{
	public class Unit
	{
		/// <summary>
		/// A public static slot for the form. EditIBDatabase declares a local of the same name, so
		/// that method leaves this field unset.
		/// </summary>
		public static TIBDatabaseEditForm IBDatabaseEditForm;

		static Unit()
		{
			// RunClassConstructor runs each listed type's static constructor if it has not already
			// run. Listing them here fixes the order before InitializeUnit.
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
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBDatabase.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IB.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBXConst.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.LibHelp.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.TypInfo.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle);
			// InitializeUnit has an empty body, so the dependent static constructors are the only
			// setup done here.
			InitializeUnit();
		}

		public static bool EditIBDatabase(TIBDatabase ADatabase)
		{
			bool Result = default;
			// This local form shadows the static field above; it is owned by Application.
			TIBDatabaseEditForm IBDatabaseEditForm = new TIBDatabaseEditForm(Elrevia.Vcl.Forms.Unit.Application);
			try
			{
				try
				{
					// The database is assigned before ShowEditor, which works on this field.
					IBDatabaseEditForm.FIBDatabase = ADatabase;
					Result = IBDatabaseEditForm.ShowEditor();
				}
				catch (Exception)
				{
					// Any exception from the assignment or from ShowEditor is swallowed and
					// reported as false, so callers see the same result as a declined edit.
					Result = false;
				}
			}
			finally
			{
				// The form is freed even after a swallowed exception, so no dialog instance
				// outlives the call.
				IBDatabaseEditForm.Free();
			}
			return Result;
		}

		public static void InitializeUnit()
		{
		}
	}
}
