/*
 * Sets the data-aware controls' shared constants and decides when a field's text may be mirrored
 * for right-to-left display. During static construction it also installs the process-wide
 * screen/application object that the data layer uses. The static constructor runs the constructors
 * of every unit it depends on. It then calls InitializeDbScreen rather than an empty initializer,
 * so the data layer's DBScreen and DBApplication globals are set as soon as this unit is touched.
 * DBUseRightToLeftAlignment combines the system locale, the control's BiDiMode and
 * OkToChangeFieldAlignment into one yes/no answer.
 */
using System;
using System.Runtime.CompilerServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.StdCtrls;
using Elrevia.Vcl.ExtCtrls;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Forms;
using Windows = Elrevia.Vcl.Windows.Unit;
using SysUtils = Elrevia.Vcl.SysUtils.Unit;
using Classes = Elrevia.Vcl.Classes.Unit;
using TypInfo = Elrevia.Vcl.TypInfo.Unit;
using Clipbrd = Elrevia.Vcl.Clipbrd.Unit;
using Messages = Elrevia.Vcl.Messages.Unit;
using WinUtils = Elrevia.Vcl.WinUtils.Unit;

namespace Elrevia.Vcl
{
	namespace DBCtrls
	{
		/// <summary>
		/// Values are set explicitly to 0 and 1, so stored values stay fixed even if members are
		/// reordered.
		/// </summary>
		public enum NavButtonOption : byte { nsAllowTimer = 0, nsFocusRect = 1 };
		public partial class Unit
		{
			static Unit()
			{
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Delphi.System.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Windows.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Messages.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Contnrs.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Variants.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.SysUtils.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Classes.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Controls.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Forms.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Graphics.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Menus.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.StdCtrls.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.ExtCtrls.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Mask.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Buttons.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.ComCtrls.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Db.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Types.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.WinUtils.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Math.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.DBConsts.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.VDBConsts.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.DBLogDlg.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.DBPWDlg.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Clipbrd.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Dialogs.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Themes.Unit).TypeHandle);
				InitializeDbScreen();
			}
			/// <summary>
			/// These are compile-time constants, so any assembly that references them embeds the
			/// values at build time and picks up a change only after it is rebuilt.
			/// </summary>
			public const System.UInt16 InitRepeatPause = 400;
			public const System.Byte RepeatPause = 100;
			public const System.Byte SpaceSize = 5;
			/// <summary>
			/// A mutable static array of ten names, indexed 0 through 9, and shared by every caller
			/// in the process.
			/// </summary>
			internal static global::System.String[] NavigateButtonNames = new global::System.String[] { "FIRST", "PRIOR", "NEXT", "LAST", "INSERT", "DELETE", "EDIT", "POST", "CANCEL", "REFRESH" };
			/// <summary>
			/// Static state shared across all instances in the process, starting at 0.
			/// </summary>
			internal static global::System.Int32 CurrentButtonIndex = 0;
			/// <summary>
			/// Returns false for a non-null field whose DataType lies in the TFieldType range
			/// ftSmallint..ftDateTime, except ftBoolean, and also for ftAutoInc and ftFMTBcd; it
			/// returns true for every other field type. The Alignment argument is ignored unless
			/// the field is null. With a null field only taCenter gives false, so taLeftJustify
			/// gives true.
			/// </summary>
			public static Boolean OkToChangeFieldAlignment(global::Elrevia.Vcl.Db.TField AField, global::Elrevia.Vcl.Classes.TAlignment Alignment)
			{
				if (AField != null)
				return !(((AField.DataType >= (global::Elrevia.Vcl.Db.TFieldType.ftSmallint)) && (AField.DataType != global::Elrevia.Vcl.Db.TFieldType.ftBoolean) && ((AField.DataType <= (global::Elrevia.Vcl.Db.TFieldType.ftDateTime)) || (AField.DataType == global::Elrevia.Vcl.Db.TFieldType.ftAutoInc) || (AField.DataType == global::Elrevia.Vcl.Db.TFieldType.ftFMTBcd))));
				else
				return (Alignment != (global::Elrevia.Vcl.Classes.TAlignment.taCenter));
			}
			/// <summary>
			/// A null field is treated as left-justified.
			/// </summary>
			public static Boolean DBUseRightToLeftAlignment(global::Elrevia.Vcl.Controls.TControl AControl, global::Elrevia.Vcl.Db.TField AField)
			{
				global::Elrevia.Vcl.Classes.TAlignment Alignment = default(global::Elrevia.Vcl.Classes.TAlignment);
				if (AField != null)
				Alignment = AField.Alignment;
				else
				Alignment = (global::Elrevia.Vcl.Classes.TAlignment.taLeftJustify);
				// By De Morgan this is true only when all three hold: a Middle East locale, a
				// control whose BiDiMode is exactly bdRightToLeft, and OkToChangeFieldAlignment
				// returning true. For example, a null field on a right-to-left control in such a
				// locale gives true, because a null field with taLeftJustify passes the alignment
				// check.
				return !((!global::Elrevia.Vcl.SysUtils.Unit.SysLocale.MiddleEast || AControl.BiDiMode != (global::Elrevia.Vcl.Classes.TBiDiMode.bdRightToLeft) || !OkToChangeFieldAlignment(AField, Alignment)));
			}
			/// <summary>
			/// Both globals end up holding the same TVCLScreenApplication instance, seen through
			/// two interfaces; each `as` cast yields null if the object does not implement that
			/// interface.
			/// </summary>
			public static void InitializeDbScreen()
			{
				global::Elrevia.Vcl.Db.Unit.DBScreen = (global::System.Object)(new TVCLScreenApplication()) as global::Elrevia.Vcl.Db.IDBScreen;
				global::Elrevia.Vcl.Db.Unit.DBApplication = (global::System.Object)global::Elrevia.Vcl.Db.Unit.DBScreen as global::Elrevia.Vcl.Db.IDBApplication;
			}
		}
	}
}
