/*
 * Grid drawing helpers for the data grids. Most of the work is in DrawAlignedText. When the canvas
 * brush colour maps exactly to a device colour, it places text directly on the canvas. Otherwise
 * it draws the text into a shared scratch bitmap over a solid fill and copies the result onto the
 * canvas. That bitmap is reference-counted through AcquireScratchBitmap and ReleaseScratchBitmap,
 * so callers must acquire it before any drawing that may take the bitmap path. IsFieldReadOnly
 * decides editability, and lookup fields defer to their key field.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.DBCtrls;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Grids;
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
		/// <summary>
		/// Uses the same bit values as TColumnValues, so a cast between the two keeps the same
		/// members.
		/// </summary>
		[Serializable]
		[Flags]
		[TSetElementType(typeof(TColumnValue))]
		public enum ColumnValueFlags : ushort { cvColor = 1, cvWidth = 2, cvFont = 4, cvAlignment = 8, cvReadOnly = 16, cvTitleColor = 32, cvTitleCaption = 64, cvTitleAlignment = 128, cvTitleFont = 256, cvImeMode = 512, cvImeName = 1024 };
		[StructLayout(LayoutKind.Auto)]
		internal struct CellDrawInfo
		{
			public global::Elrevia.Vcl.Types.TRect ARect;
			public System.Byte FrameOffs;
		}
		[StructLayout(LayoutKind.Auto)]
		internal struct ShiftStateHolder
		{
			public global::Elrevia.Vcl.Classes.TShiftState Shift;
		}
		public class Unit
		{
			static Unit()
			{
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Delphi.System.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Windows.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Messages.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Variants.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.SysUtils.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Classes.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Controls.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Forms.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.StdCtrls.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Graphics.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Grids.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.ImgList.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Menus.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.DBCtrls.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Db.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Types.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Math.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Dialogs.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.DBConsts.Unit).TypeHandle);
				InitUnit();
			}
			/// <summary>
			/// Combines the four title bits: 32 + 64 + 128 + 256 = 480.
			/// </summary>
			public const ColumnValueFlags ColumnTitleValues = ColumnValueFlags.cvTitleColor | ColumnValueFlags.cvTitleCaption | ColumnValueFlags.cvTitleAlignment | ColumnValueFlags.cvTitleFont;
			public const System.UInt16 cm_DeferLayout = 1124;
			public const System.Byte IndicatorWidth = 11;
			/// <summary>
			/// Created on the first acquire and freed on the last release; it is null whenever
			/// ScratchBitmapRefCount is 0.
			/// </summary>
			internal static global::Elrevia.Vcl.Graphics.TBitmap ScratchBitmap = default(global::Elrevia.Vcl.Graphics.TBitmap);
			internal static global::System.Int32 ScratchBitmapRefCount = 0;
			/// <summary>
			/// Indexed by the integer value of a TAlignment, so the entry order must follow that
			/// enum's order.
			/// </summary>
			internal readonly static System.Int32[] AlignmentFlags = new System.Int32[] { 2128, 2130, 2129 };
			/// <summary>
			/// Index 1 is chosen when rightToLeft is true and adds a flag; index 0 adds nothing.
			/// </summary>
			internal readonly static System.Int32[] RightToLeftFlags = new System.Int32[] { 0, 0x00020000 };
			internal static void RaiseGridError([In] global::System.String message) { throw new global::Elrevia.Vcl.Grids.EInvalidGridOperation(message); }
			/// <summary>
			/// msgId is both the lower and upper filter bound, so only messages with that exact id
			/// are looked at; when the retrieved message's id is 18, its wParam is handed to
			/// PostQuitMessage.
			/// </summary>
			internal static void ProcessQuitMessage([global::Elrevia.Vcl.Windows.HWND] global::System.UInt32 wnd, global::System.Int32 msgId)
			{
				global::Elrevia.Vcl.Windows.tagMSG msg = default(global::Elrevia.Vcl.Windows.tagMSG);
				msg.message = (0);
				if (global::Elrevia.Vcl.Windows.Unit.PeekMessage(out msg, wnd, (System.UInt32)((global::System.UInt32)(msgId)), (System.UInt32)((global::System.UInt32)(msgId)), (1)) != (global::Elrevia.Delphi.System.LongBool)((global::System.Int32)(0))
				&& msg.message == (18))
				global::Elrevia.Vcl.Windows.Unit.PostQuitMessage(msg.wParam);
			}
			/// <summary>
			/// With two grids acquiring, the count goes 0 → 1 (bitmap created) → 2 (same bitmap
			/// reused).
			/// </summary>
			internal static void AcquireScratchBitmap()
			{
				if (ScratchBitmapRefCount == 0)
				ScratchBitmap = new global::Elrevia.Vcl.Graphics.TBitmap();
				ScratchBitmapRefCount = ScratchBitmapRefCount + 1;
			}
			internal static void ReleaseScratchBitmap()
			{
				// Releases must pair with acquires; the bitmap survives until the count falls back
				// to 0.
				ScratchBitmapRefCount = ScratchBitmapRefCount - 1;
				if (ScratchBitmapRefCount == 0)
				{
					global::System.Object bitmap = ScratchBitmap as global::System.Object;
					// FreeAndNil needs a ref to an Object variable, so the bitmap goes through a
					// local; the local is nil afterwards, and copying it back leaves ScratchBitmap
					// null.
					global::Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref bitmap);
					ScratchBitmap = bitmap as global::Elrevia.Vcl.Graphics.TBitmap;
				}
			}
			/// <summary>
			/// With rect.Left = 10, rect.Right = 110 and a text width of 40, the start of the text
			/// is 10 + dx for left-justify, 110 − 40 − 3 = 67 for right-justify, and 10 + 50 − 20 =
			/// 40 when centred.
			/// </summary>
			internal static void DrawAlignedText(global::Elrevia.Vcl.Graphics.TCanvas canvas, global::Elrevia.Vcl.Types.TRect rect, global::System.Int32 dx, global::System.Int32 dy, [In] global::System.String text, global::Elrevia.Vcl.Classes.TAlignment alignment, global::System.Boolean rightToLeft)
			{
				global::Elrevia.Vcl.Graphics.TCanvas bitmapCanvas = default(global::Elrevia.Vcl.Graphics.TCanvas);
				System.UInt32 color = (System.UInt32)((global::System.UInt32)((global::System.Int32)Elrevia.Vcl.Graphics.Unit.ColorToRGB(canvas.Brush.Color)));
				// An exact match means the brush colour can be drawn as-is, so text goes straight
				// onto the canvas; any other colour takes the bitmap path, which needs
				// ScratchBitmap to be acquired.
				if (global::Elrevia.Vcl.Windows.Unit.GetNearestColor(canvas.Handle, ((System.UInt32)(color))) == color)
				{
					// On this path alignment is mirrored only when the canvas is right-to-left and
					// the text itself is not.
					if (canvas.CanvasOrientation == (global::Elrevia.Vcl.Graphics.TCanvasOrientation.coRightToLeft) && !rightToLeft)
					Elrevia.Vcl.Controls.Unit.ChangeBiDiModeAlignment(ref alignment);
					global::System.Int32 left = 0;
					switch (alignment)
					{
						case global::Elrevia.Vcl.Classes.TAlignment.taLeftJustify:
							left = rect.Left + dx;
							break;
						case global::Elrevia.Vcl.Classes.TAlignment.taRightJustify:
							left = rect.Right - canvas.TextWidth(text) - 3;
							break;
						default:
							left = rect.Left + ((rect.Right - rect.Left) >> 1) - (canvas.TextWidth(text) >> 1);
							break;
					}
					canvas.TextRect(rect, left, rect.Top + dy, text);
				}
				else
				{
					// The lock keeps the shared bitmap's canvas reserved for this drawing until
					// the finally block releases it.
					ScratchBitmap.Canvas.Lock();
					try
					{
						((global::Elrevia.Vcl.Graphics.TGraphic)ScratchBitmap).Width = Elrevia.Vcl.Math.Unit.Max(((global::Elrevia.Vcl.Graphics.TGraphic)ScratchBitmap).Width, rect.Right - rect.Left);
						((global::Elrevia.Vcl.Graphics.TGraphic)ScratchBitmap).Height = Elrevia.Vcl.Math.Unit.Max(((global::Elrevia.Vcl.Graphics.TGraphic)ScratchBitmap).Height, rect.Bottom - rect.Top);
						global::System.Int32 saved;
						global::Elrevia.Vcl.Types.TRect bitmapRect = default(global::Elrevia.Vcl.Types.TRect);
						// Bitmap-local coordinates: the text starts at the dx/dy offset and stops
						// one pixel short of the right and bottom edges.
						global::Elrevia.Vcl.Types.TRect textRect = Elrevia.Vcl.Types.Unit.Rect(dx, dy, rect.Right - rect.Left - 1, rect.Bottom - rect.Top - 1);
						bitmapRect = Elrevia.Vcl.Types.Unit.Rect(0, 0, rect.Right - rect.Left, rect.Bottom - rect.Top);
						bitmapCanvas = ScratchBitmap.Canvas;
						bitmapCanvas.Font = canvas.Font;
						bitmapCanvas.Font.Color = canvas.Font.Color;
						bitmapCanvas.Brush = canvas.Brush;
						bitmapCanvas.Brush.Style = (global::Elrevia.Vcl.Graphics.TBrushStyle.bsSolid);
						bitmapCanvas.FillRect(bitmapRect);
						global::Elrevia.Vcl.Windows.Unit.SetBkMode(bitmapCanvas.Handle, (1));
						// Unlike the direct path, here alignment is mirrored whenever the canvas
						// is right-to-left, regardless of rightToLeft.
						if (canvas.CanvasOrientation == (global::Elrevia.Vcl.Graphics.TCanvasOrientation.coRightToLeft))
						global::Elrevia.Vcl.Controls.Unit.ChangeBiDiModeAlignment(ref alignment);
						// A null text is passed with length 0.
						global::Elrevia.Vcl.Windows.Unit.DrawText(bitmapCanvas.Handle, text, text?.Length ?? 0, ref textRect, ((System.UInt32)((global::System.UInt32)(AlignmentFlags[((global::System.Int32)alignment)] | RightToLeftFlags[rightToLeft ? (1) : (0)]))));
						// Swapping Left and Right, for example 10..110 into 110..10, makes
						// CopyRect mirror the bitmap onto a right-to-left canvas.
						if (canvas.CanvasOrientation == (global::Elrevia.Vcl.Graphics.TCanvasOrientation.coRightToLeft))
						{
							saved = rect.Left;
							rect.Left = rect.Right;
							rect.Right = saved;
						}
						canvas.CopyRect(rect, ScratchBitmap.Canvas, bitmapRect);
					}
					finally
					{
						ScratchBitmap.Canvas.Unlock();
					}
				}
			}
			/// <summary>
			/// A field that is not ReadOnly but is a lookup becomes read-only by default. That
			/// default is dropped only when the field has a DataSet and FindField finds its
			/// KeyFields field, whose ReadOnly value is then returned. A missing dataset or key
			/// field leaves the result true.
			/// </summary>
			internal static global::System.Boolean IsFieldReadOnly(global::Elrevia.Vcl.Db.TField field)
			{
				global::System.Boolean result = field.ReadOnly;
				if (!result && field.FieldKind == (global::Elrevia.Vcl.Db.TFieldKind.fkLookup))
				{
					result = true;
					if (field.DataSet != null)
					{
						global::Elrevia.Vcl.Db.TField keyField = field.DataSet.FindField(field.KeyFields);
						if (keyField != null)
						result = keyField.ReadOnly;
					}
				}
				return result;
			}
			public static void InitUnit()
			{
			}
		}
	}
}
