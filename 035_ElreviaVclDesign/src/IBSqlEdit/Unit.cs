/*
 * Entry points for the modal SQL text editor and a rule for when a name needs quoting. The string
 * overload of IBEditSQL configures a form created without an owner. It passes in the table and
 * field name callbacks, the quote character, the start table and the quoting predicate, then loads
 * the SQL text. The string is written back only when the dialog closes with OK. The TStrings
 * overload copies its text into a string, delegates to the string overload and copies the result
 * back only on success. DefaultReqQuoteChar is a candidate for the quoting predicate, though
 * nothing here passes it in by default.
 */
using System.Runtime.InteropServices;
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

namespace Elrevia.Vcl.Design.IBSqlEdit
{
	public class Unit
	{
		static Unit()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Types.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Forms.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.StdCtrls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Graphics.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ExtCtrls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Controls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.LibHelp.Unit).TypeHandle);
			InitializeUnit();
		}

		public static bool IBEditSQL(
			ref
			string SQL,
			TGetTableNamesProc AGetTableNames,
			TGetFieldNamesProc AGetFieldNames,
			[DefaultParameterValue("")]
			string AStartTblName,
			[DefaultParameterValue("")]
			string AQuoteChar,
			[DefaultParameterValue(null)]
			TRequiresQuoteCharProc ANeedsQuoteCharFunc)
		{
			bool Result = default;
			// The form has no owner, so the Free in the finally block is its only release.
			TIBSQLEditForm SQLEditForm = new TIBSQLEditForm(null);
			try
			{
				// Every setting is copied onto the form before ShowModal, because the dialog reads
				// them while it is open.
				SQLEditForm.FGetTableNames = AGetTableNames;
				SQLEditForm.FGetFieldNames = AGetFieldNames;
				SQLEditForm.QuoteChar = AQuoteChar;
				SQLEditForm.StartTable = AStartTblName;
				SQLEditForm.NameRequiresQuoteChar = ANeedsQuoteCharFunc;
				// The memo starts from the caller's text, so a cancel can simply discard the memo
				// without touching SQL.
				SQLEditForm.SQLMemo.Lines.Text = SQL;
				// Only mrOk counts as success; any other modal result leaves Result false.
				Result = (SQLEditForm.ShowModal() == Elrevia.Vcl.Controls.Unit.mrOk);
				if (Result)
					SQL = SQLEditForm.SQLMemo.Lines.Text;
			}
			finally
			{
				SQLEditForm.Free();
			}
			return Result;
		}

		/// <summary>
		/// A TStrings wrapper: the list is changed only when the string overload reports OK, so a
		/// cancel keeps the caller's lines intact.
		/// </summary>
		public static bool IBEditSQL(
			TStrings SQL,
			TGetTableNamesProc AGetTableNames,
			TGetFieldNamesProc AGetFieldNames,
			[DefaultParameterValue("")]
			string AStartTblName,
			[DefaultParameterValue("")]
			string AQuoteChar,
			[DefaultParameterValue(null)]
			TRequiresQuoteCharProc ANeedsQuoteCharFunc)
		{
			bool Result = default;
			// A copy of the joined text, because the string overload needs a ref variable.
			string AString = SQL.Text;
			Result =
				IBEditSQL(
					ref
					AString,
					AGetTableNames,
					AGetFieldNames,
					AStartTblName,
					AQuoteChar,
					ANeedsQuoteCharFunc);
			if (Result)
				SQL.Text = AString;
			return Result;
		}

		/// <summary>
		/// Returns true as soon as one character falls outside 0-9, upper-case A-Z and underscore.
		/// Example: "CUST_ID" gives false, while "Cust" gives true at 'u'. A null or empty name
		/// gives false because the loop never runs.
		/// </summary>
		public static bool DefaultReqQuoteChar(string Name)
		{
			bool Result = default;
			int I = 0;
			Result = false;
			I = 1;
			while (I <= (Name == null ? 0 : Name.Length))
			{
				switch (Name[I - 1])
				{
					case '0':
					case '1':
					case '2':
					case '3':
					case '4':
					case '5':
					case '6':
					case '7':
					case '8':
					case '9':
					case 'A':
					case 'B':
					case 'C':
					case 'D':
					case 'E':
					case 'F':
					case 'G':
					case 'H':
					case 'I':
					case 'J':
					case 'K':
					case 'L':
					case 'M':
					case 'N':
					case 'O':
					case 'P':
					case 'Q':
					case 'R':
					case 'S':
					case 'T':
					case 'U':
					case 'V':
					case 'W':
					case 'X':
					case 'Y':
					case 'Z':
					case '_':
						// Allowed characters leave Result false, so the scan moves on to the next
						// character.
						break;
					default:
						// Lower-case letters, spaces and any other character end the scan with
						// true.
						Result = true;
						break;
				}
				// Stops at the first character that needs quoting, so the rest of the name is not
				// examined.
				if (Result)
					break;
				I++;
			}
			return Result;
		}

		public static void InitializeUnit()
		{
		}
	}
}
