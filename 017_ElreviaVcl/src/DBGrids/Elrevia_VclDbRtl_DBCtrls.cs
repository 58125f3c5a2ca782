/*
 * Declares the column and grid option enums and their set counterparts, along with the click and
 * cell-drawing handler signatures. Each set enum is a [Flags] type whose bit for a member equals 1
 * shifted left by that member's ordinal in the matching element enum. The TSetElementType
 * attribute names the element enum that the set belongs to.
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
	namespace DBGrids
	{
		public enum TColumnButtonStyle : byte { cbsAuto, cbsEllipsis, cbsNone };
		public enum TColumnValue : byte { cvColor, cvWidth, cvFont, cvAlignment, cvReadOnly, cvTitleColor, cvTitleCaption, cvTitleAlignment, cvTitleFont, cvImeMode, cvImeName };
		[Serializable]
		[Flags]
		[TSetElementType(typeof(TColumnValue))]
		public enum TColumnValues : ushort { cvColor = 1, cvWidth = 2, cvFont = 4, cvAlignment = 8, cvReadOnly = 16, cvTitleColor = 32, cvTitleCaption = 64, cvTitleAlignment = 128, cvTitleFont = 256, cvImeMode = 512, cvImeName = 1024 };
		public delegate void TDBGridClickEvent(TColumn Column);
		public enum TDBGridOption : byte { dgEditing, dgAlwaysShowEditor, dgTitles, dgIndicator, dgColumnResize, dgColLines, dgRowLines, dgTabs, dgRowSelect, dgAlwaysShowSelection, dgConfirmDelete, dgCancelOnExit, dgMultiSelect };
		public enum TDBGridColumnsState : byte { csDefault, csCustomized };
		[Serializable]
		[TSetElementType(typeof(TDBGridOption))]
		[Flags]
		public enum TDBGridOptions : ushort { dgEditing = 1, dgAlwaysShowEditor = 2, dgTitles = 4, dgIndicator = 8, dgColumnResize = 16, dgColLines = 32, dgRowLines = 64, dgTabs = 128, dgRowSelect = 256, dgAlwaysShowSelection = 512, dgConfirmDelete = 1024, dgCancelOnExit = 2048, dgMultiSelect = 4096 };
		/// <summary>
		/// DataCol is passed separately from Column and Rect, so a handler gets both the position
		/// and the column object for the cell.
		/// </summary>
		public delegate void TDrawColumnCellEvent(System.Object Sender, Elrevia.Vcl.Types.TRect Rect, System.Int32 DataCol, TColumn Column, Elrevia.Vcl.Grids.TGridDrawState State);
		public delegate void TDrawDataCellEvent(System.Object Sender, Elrevia.Vcl.Types.TRect Rect, Elrevia.Vcl.Db.TField Field, Elrevia.Vcl.Grids.TGridDrawState State);
	}
}
