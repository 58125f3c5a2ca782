/*
 * Entry point for the transaction editor dialog. The static constructor forces the units this one
 * depends on to initialize in a fixed order, then calls the empty InitializeUnit.
 * EditIBtransaction creates a form owned by Application and assigns the transaction to it. It
 * returns whatever ShowEditor reports. The form is freed in a finally block. There is no catch
 * here, so an exception from ShowEditor reaches the caller, whereas the database editor turns it
 * into false.
 */
using System.Runtime.CompilerServices;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.StdCtrls;
using Elrevia.Vcl.IBXConst;
using Elrevia.Vcl.ExtCtrls;
using Elrevia.Vcl.ComCtrls;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.IB;
using Elrevia.Vcl.IBDatabase;
using Elrevia.Vcl.Design.LibHelp;

/* Delphi System Unit */
using Elrevia.Delphi.System;
/* Delphi Windows Unit */
using Elrevia.Vcl.Windows;
/* Delphi SysUtils Unit */
using Elrevia.Vcl.SysUtils;
/* Delphi Buttons Unit */
using Elrevia.Vcl.Buttons;

namespace Elrevia.Vcl.Design.IBTransactionEdit
{
	public class Unit
	{
		/// <summary>
		/// EditIBtransaction uses a local of the same name, so this static field is not set by that
		/// method.
		/// </summary>
		public static TIBTransactionEditForm IBTransactionEditForm;

		/// <summary>
		/// RunClassConstructor runs each listed type's static constructor once, if not already run,
		/// so they complete in this order before InitializeUnit.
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
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBDatabase.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IB.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBXConst.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.LibHelp.Unit).TypeHandle);
			InitializeUnit();
		}

		public static bool EditIBtransaction(TIBTransaction Atransaction)
		{
			bool Result = default;
			// This local shadows the static field; Application owns the form, but it is freed
			// explicitly below.
			TIBTransactionEditForm IBTransactionEditForm = new TIBTransactionEditForm(Elrevia.Vcl.Forms.Unit.Application);
			try
			{
				// The transaction must be set before ShowEditor, which edits this field.
				IBTransactionEditForm.FIBTransaction = Atransaction;
				// The result is passed straight through; an exception skips the return and
				// propagates after the finally block.
				Result = IBTransactionEditForm.ShowEditor();
			}
			finally
			{
				// Runs on success and on exception alike, so the dialog never outlives the call.
				IBTransactionEditForm.Free();
			}
			return Result;
		}

		/// <summary>
		/// An empty body: initializing this class only triggers the static constructors above.
		/// </summary>
		public static void InitializeUnit()
		{
		}
	}
}
