/*
 * Declares the grid's border, key, orientation and flag enums, the panel-paint handler signature,
 * and a helper that reads the live modifier-key state. The static constructor runs the
 * constructors of the units it uses in a fixed order before calling its own empty initializer.
 * GetShiftState asks Windows for the Shift, Ctrl and Alt key states one at a time. It merges the
 * pressed keys into a single TShiftState value. The result is only as current as the key state
 * Windows reports for the calling thread.
 */
using System;
using System.Runtime.CompilerServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.DBCtrls;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Forms;
using Windows = Elrevia.Vcl.Windows.Unit;
using Messages = Elrevia.Vcl.Messages.Unit;
using SysUtils = Elrevia.Vcl.SysUtils.Unit;
using Classes = Elrevia.Vcl.Classes.Unit;
using TypInfo = Elrevia.Vcl.TypInfo.Unit;
using WinUtils = Elrevia.Vcl.WinUtils.Unit;

namespace Elrevia.Vcl
{
	namespace DBCGrids
	{
		public enum TDBCtrlGridBorder : byte { gbNone, gbRaised };
		/// <summary>
		/// Members are byte-sized and numbered from zero in declaration order, so gkNull is 0 and
		/// gkCancel is 17; reordering them changes every stored or compared value.
		/// </summary>
		public enum TDBCtrlGridKey : byte { gkNull, gkEditMode, gkPriorTab, gkNextTab, gkLeft, gkRight, gkUp, gkDown, gkScrollUp, gkScrollDown, gkPageUp, gkPageDown, gkHome, gkEnd, gkInsert, gkAppend, gkDelete, gkCancel };
		public enum TDBCtrlGridOrientation : byte { goVertical, goHorizontal };
		public enum DBCtrlGridFlags : byte { Default };
		/// <summary>
		/// The handler receives the grid itself and the index of the panel being painted.
		/// </summary>
		public delegate void TPaintPanelEvent(TDBCtrlGrid DBCtrlGrid, System.Int32 Index);
		public class Unit
		{
			static Unit()
			{
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Delphi.System.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Windows.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Messages.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.SysUtils.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Classes.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Controls.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Forms.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Graphics.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Menus.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Db.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.DBConsts.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.VDBConsts.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.DBCtrls.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Types.Unit).TypeHandle);
				InitUnit();
			}
			/// <summary>
			/// Starts from an empty set and ORs in one flag per held key, so any combination can
			/// come back, for example ssShift | ssCtrl when both keys are down.
			/// </summary>
			internal static global::Elrevia.Vcl.Classes.TShiftState GetShiftState()
			{
				global::Elrevia.Vcl.Classes.TShiftState shift = (global::Elrevia.Vcl.Classes.TShiftState)0;
				// 16, 17 and 18 are the Windows virtual-key codes for Shift, Ctrl and Alt;
				// GetKeyState sets the high bit while a key is down, which makes the value
				// negative.
				if ((System.Int32)Elrevia.Vcl.Windows.Unit.GetKeyState(16) < (0))
				{
					shift = (global::Elrevia.Vcl.Classes.TShiftState)(shift | (global::Elrevia.Vcl.Classes.TShiftState.ssShift));
				}
				if ((System.Int32)Elrevia.Vcl.Windows.Unit.GetKeyState(17) < (0))
				{
					shift = (global::Elrevia.Vcl.Classes.TShiftState)(shift | (global::Elrevia.Vcl.Classes.TShiftState.ssCtrl));
				}
				if ((System.Int32)Elrevia.Vcl.Windows.Unit.GetKeyState(18) < (0))
				{
					shift = (global::Elrevia.Vcl.Classes.TShiftState)(shift | (global::Elrevia.Vcl.Classes.TShiftState.ssAlt));
				}
				return shift;
			}
			public static void InitUnit()
			{
			}
		}
	}
}
