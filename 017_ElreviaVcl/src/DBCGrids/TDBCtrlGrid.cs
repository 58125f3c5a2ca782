/*
 * Shows a data set as a grid of identical panels, one cell per visible record, with a single live
 * panel whose child controls are data-aware. Only the active record's panel is a real window:
 * UpdateRecordsets moves it to that record's cell. PaintWindow draws every other cell by switching
 * the data link's active record, painting the live panel into a shared offscreen bitmap and
 * copying it into the cell. KeyDown, CMChildKey, VScroll and WMLButtonDown turn input into grid
 * keys or record moves, and DoKey maps those keys to MoveBy or to data set calls. Size properties
 * feed UpdateBounds and SetBounds, which keep the panel size, the grid size and the data link's
 * buffer count in step, one buffered record per cell at run time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBCtrls;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.VDBConsts;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Variants;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.ImgList;
using Elrevia.Vcl.ExtCtrls;
using Elrevia.Vcl.StdCtrls;
using Elrevia.Vcl.Mask;
using Elrevia.Vcl.DBCGrids;

namespace Elrevia.Vcl.DBCGrids
{
	public partial class TDBCtrlGrid : TWinControl {
		/// <summary>
		/// Bit masks tested against ComponentState and ControlStyle, or used to build the control
		/// style, by casting those set values to int; the two shift masks are tested only in
		/// CMChildKey.
		/// </summary>
		private const int ComponentStateDesigning = 16;
		private const int ControlStyleOpaque = 64;
		private const int ControlStyleDoubleClicks = 128;
		private const int ControlStyleReplicatable = 2048;
		private const int ShiftStateShift = 1;
		private const int ShiftStateCtrl = 4;
		
		/// <summary>
		/// Link to the data source. UpdateRecordsets reads its ActiveRecord to choose the live
		/// panel's cell, and ArrangeControls sets its BufferCount to the number of cells.
		/// </summary>
		internal TDBCtrlGridLink FDataLink;
		/// <summary>
		/// The one real panel; it holds the controls placed on the grid and is moved to the active
		/// record's cell.
		/// </summary>
		internal TDBCtrlPanel FPanel;
		internal TCanvas FCanvas;
		internal int FColCount;
		internal int FRowCount;
		internal int FPanelWidth;
		internal int FPanelHeight;
		/// <summary>
		/// Buffer index of the active record, which is also the cell index of the live panel; only
		/// UpdateRecordsets assigns it.
		/// </summary>
		internal int FPanelIndex;
		/// <summary>
		/// Number of cells that show a record: the link's record count, and at least 1 while
		/// active; 0 while inactive; 1 at design time. Cells at or beyond it are painted empty.
		/// </summary>
		internal int FPanelCount;
		/// <summary>
		/// Reference count for the offscreen bitmap and DC below, so PanelCreateBitmap and
		/// PanelFreeBitmap must be called in matching pairs.
		/// </summary>
		internal int FBitmapCount;
		/// <summary>
		/// Offscreen bitmap sized to the panel, the bitmap it replaced in the memory DC, and the
		/// memory DC itself; the saved bitmap is selected back before the DC is deleted.
		/// </summary>
		internal uint FPanelBitmap;
		internal uint FSaveBitmap;
		internal uint FPanelDC;
		internal TDBCtrlGridOrientation FOrientation;
		internal TDBCtrlGridBorder FPanelBorder;
		internal bool FAllowInsert;
		internal bool FAllowDelete;
		internal bool FShowFocus;
		internal bool FFocused;
		/// <summary>
		/// True only while WMLButtonDown sets PanelIndex, so UpdateRecordsets does not hand focus
		/// back to the previously focused control during the click.
		/// </summary>
		internal bool FClicking;
		/// <summary>
		/// True when SelectedColor differs from Color; it decides whether SelectedColor is streamed
		/// and whether Color changes carry over to it.
		/// </summary>
		internal bool FSelColorChanged;
		/// <summary>
		/// SB_VERT for horizontal orientation and SB_HORZ for vertical, chosen in CreateWnd; this
		/// is the bar that scrolls records.
		/// </summary>
		internal int FScrollBarKind;
		internal TColor FSelectedColor;
		internal TPaintPanelEvent FOnPaintPanel;
		
		// internal function CheckPanelFocus
		internal bool CheckPanelFocus() { // CheckPanelFocus
			// Returns true at once when the grid is focused or a control inside it is being
			// edited; otherwise it tries to take focus and reports whether that worked. Scroll and
			// click handling do nothing on false.
			bool ReferenceValue1 = true;
			if ((Focused() == false) && this.EditMode == false)
			{
			    this.SetFocus();
			    ReferenceValue1 = this.Focused();
			}
			return ReferenceValue1;
		} // CheckPanelFocus
		
		// internal function UpdateBounds
		internal void UpdateBounds() { // UpdateBounds
			int wWidth = 0;
			int wHeight = 0;
			wWidth = this.FPanelWidth * this.FColCount;
			wHeight = this.FPanelHeight * this.FRowCount;
			if (this.FOrientation == TDBCtrlGridOrientation.goHorizontal)
				wWidth += Windows.Unit.GetSystemMetrics(Windows.Unit.SM_CXVSCROLL);
			else wHeight += Windows.Unit.GetSystemMetrics(Windows.Unit.SM_CYHSCROLL);
			// SetBounds derives the panel size back from these totals, so passing exact multiples
			// leaves FPanelWidth and FPanelHeight unchanged.
			this.SetBounds(this.Left, this.Top, wWidth, wHeight);
			this.ArrangeControls();
		} // UpdateBounds
		
		// internal function PanelCreateBitmap
		internal void PanelCreateBitmap() { // PanelCreateBitmap
			// Only the first of nested calls creates the bitmap; later calls just raise the count
			// so they share one buffer.
			if (this.FBitmapCount == 0)
			{
			    // A bitmap compatible with the screen and sized to the live panel is selected into
			    // a memory DC, so the panel can be painted off screen.
			    uint DC = Windows.Unit.GetDC(0);
			    this.FPanelBitmap = Windows.Unit.CreateCompatibleBitmap(DC, this.FPanel.Width, this.FPanel.Height);
			    Windows.Unit.ReleaseDC(0, DC);
			    this.FPanelDC = Windows.Unit.CreateCompatibleDC(0);
			    this.FSaveBitmap = Windows.Unit.SelectObject(this.FPanelDC, this.FPanelBitmap);
			}
			this.FBitmapCount++;
		} // PanelCreateBitmap
		
		// internal function UpdateRecordsets
		internal void UpdateRecordsets(bool UpdateWhile) { // UpdateRecordsets
			int wInactivePanels = 0;
			int wEditModes = 0;
			// At design time the panel stays in cell 0 with one record slot, whatever the data
			// link holds.
			if ((((int) this.ComponentState) & ComponentStateDesigning) != 0)
			{
			    wInactivePanels = 0;
			    wEditModes = 1;
			}
			else
			{
			if (this.FDataLink.Active)
			{
			    wInactivePanels = this.FDataLink.ActiveRecord;
			    wEditModes = this.FDataLink.RecordCount;
			    // An active but empty data set still counts as one panel, so the live panel stays
			    // visible.
			    if (wEditModes == 0)
			        wEditModes = 1;
			}
			else
			{
			    wInactivePanels = 0;
			    wEditModes = 0;
			}
			}
			TWinControl wWindow = null;
			TRect wRect = this.CalcPanelRect(wInactivePanels);
			// Without a window handle there is nothing to move natively, so the bounds are simply
			// assigned.
			if (UpdateWhile || !this.HandleAllocated())
				this.FPanel.BoundsRect = wRect;
			else
			{
			    // If a control inside the panel has focus, focus moves to the panel itself during
			    // the move and is given back at the end; otherwise wWindow stays null.
			    wWindow = Elrevia.Vcl.Controls.Unit.FindControl(Windows.Unit.GetFocus());
			    if (wWindow != this.FPanel && this.FPanel.ContainsControl(wWindow))
			        this.FPanel.SetFocus();
			    else wWindow = null;
			    // The native window moves only when the cell changes. SWP_NOREDRAW skips the
			    // move's own repaint, and RedrawWindow then invalidates the panel and all its
			    // children.
			    if (wInactivePanels != this.FPanelIndex)
			    {
			        Windows.Unit.SetWindowPos(this.FPanel.Handle, 0, wRect.Left, wRect.Top, wRect.Right - wRect.Left, wRect.Bottom - wRect.Top, Windows.Unit.SWP_NOZORDER | Windows.Unit.SWP_NOREDRAW);
			        Windows.Unit.RedrawWindow(this.FPanel.Handle, System.IntPtr.Zero, 0, Windows.Unit.RDW_INVALIDATE | Windows.Unit.RDW_ALLCHILDREN);
			    }
			}
			this.FPanelIndex = wInactivePanels;
			this.FPanelCount = wEditModes;
			// When inactive the count is 0, so the panel is hidden and every cell is painted
			// empty.
			this.FPanel.Visible = this.FPanelCount > 0;
			this.FPanel.Invalidate();
			if (UpdateWhile == false)
			{
			    this.Invalidate();
			    this.Update();
			}
			this.SetScrollBar();
			// Focus is not restored during a click, because WMLButtonDown forwards the click to
			// the control under the mouse instead.
			if ((wWindow != null) && this.FClicking == false && wWindow.CanFocus())
			    wWindow.SetFocus();
		} // UpdateRecordsets
		
		// internal function PanelFreeBitmap
		internal void PanelFreeBitmap() { // PanelFreeBitmap
			// The last matching call selects the original bitmap back into the memory DC before
			// deleting the DC and then the bitmap.
			this.FBitmapCount--;
			if (this.FBitmapCount == 0)
			{
			    Windows.Unit.SelectObject(this.FPanelDC, this.FSaveBitmap);
			    Windows.Unit.DeleteDC(this.FPanelDC);
			    Windows.Unit.DeleteObject(this.FPanelBitmap);
			}
		} // PanelFreeBitmap
		
		// internal function PaintPanelImage
		internal void PaintPanelImage(uint DC, int Index) { // PaintPanelImage
			TRect RParam = new TRect();
			int OldIndex = 0;
			RParam = this.CalcPanelRect(Index);
			if (Index < this.FPanelCount)
			{
			    OldIndex = this.FDataLink.ActiveRecord;
			    this.FDataLink.ActiveRecord = Index;
			    this.FPanel.PaintTo(this.FPanelDC, 0, 0);
			    this.FDataLink.ActiveRecord = OldIndex;
			}
			else this.PaintPanelRect(this.FPanelDC, this.FPanel.ClientRect, true, false);
			// Copies a panel-sized area from the buffer's origin into the cell rectangle from
			// CalcPanelRect.
			Windows.Unit.BitBlt(DC, RParam.Left, RParam.Top, RParam.Right - RParam.Left, RParam.Bottom - RParam.Top, this.FPanelDC, 0, 0, Windows.Unit.SRCCOPY);
		} // PaintPanelImage
		
		// internal function PaintPanelRect
		internal void PaintPanelRect(uint DC, TRect R, bool PaintBackground, bool PaintSelected) { // PaintPanelRect
			uint wBrush = 0;
			if (PaintBackground)
			{
			    if (PaintSelected)
			        this.FPanel.Color = this.FSelectedColor;
			    else this.FPanel.Color = this.Color;
			    // The brush is deleted right after use, so each fill creates and frees its own.
			    wBrush = Windows.Unit.CreateSolidBrush((uint) Graphics.Unit.ColorToRGB(this.FPanel.Color));
			    Windows.Unit.FillRect(DC, ref R, wBrush);
			    Windows.Unit.DeleteObject(wBrush);
			}
			if (this.FPanelBorder == TDBCtrlGridBorder.gbRaised)
			{
			    // DrawEdge takes the rectangle by reference, so a copy is passed and R is not
			    // altered.
			    TRect RParam = R;
			    Windows.Unit.DrawEdge(DC, ref RParam, Windows.Unit.BDR_RAISEDINNER, Windows.Unit.BF_RECT);
			}
		} // PaintPanelRect
		
		// internal function FindNextPanel
		internal TWinControl FindNextPanel(TWinControl CurPanel, bool GoForward, ref int CurIndex) { // FindNextPanel
			int Index = 0;
			TList TabList = null;
			int OrgIndex = 0;
			TWinControl ReferenceValue1 = null;
			TabList = new TList();
			try {
				OrgIndex = 0;
				Index = 0;
				ReferenceValue1 = CurPanel;
				this.FPanel.GetTabOrderList(TabList);
				if (TabList.Count > 0)
				{
				    OrgIndex = TabList.IndexOf(CurPanel);
				    // A control not in the list starts from the last entry going forward and from
				    // the first going back. The first step then lands on entry 0, or on the last
				    // entry.
				    if (OrgIndex == -1)
				        if (GoForward)
				            OrgIndex = TabList.Count - 1;
				        else OrgIndex = 0;
				    Index = OrgIndex;
				    do {
				        if (GoForward)
				        {
				            Index++;
				            if (Index == TabList.Count)
				                Index = 0;
				        }
				        else
				        {
				        if (Index == 0)
				            Index = TabList.Count;
				        Index--;
				        }
				        ReferenceValue1 = TabList.get_Items(Index) as TWinControl;
				        // The walk stops at the first focusable tab stop. If none qualifies, it
				        // stops back at the start, and that also counts as a wrap below.
				        if (ReferenceValue1.CanFocus() && ReferenceValue1.TabStop)
				            break;
				    } while (!(Index == OrgIndex));
				}
				// Example: three entries, starting at entry 2 going forward. The walk reaches
				// entry 0, and since 0 is not after 2 the step is 1, to the next record.
				CurIndex = 0;
				if (GoForward)
				{
				    if (Index <= OrgIndex)
				        CurIndex = 1;
				}
				else if (Index >= OrgIndex)
				    CurIndex = -1;
			} finally {
			    TabList.Free();
			}
			return ReferenceValue1;
		} // FindNextPanel
		
		// internal function GetDataSource
		internal TDataSource GetDataSource() { // GetDataSource
			return this.FDataLink.DataSource;
		} // GetDataSource
		
		// internal function GetEditMode
		internal bool GetEditMode() { // GetEditMode
			// True when the grid itself is not focused but a control inside it has focus.
			return (this.Focused() || !this.ContainsControl(Elrevia.Vcl.Controls.Unit.FindControl(Windows.Unit.GetFocus())) ? 0 : 1) == 1;
		} // GetEditMode
		
		// internal function CalcPanelRect
		internal TRect CalcPanelRect(int Index) { // CalcPanelRect
			int wCol = 0;
			int wRow = 0;
			if (this.FOrientation == TDBCtrlGridOrientation.goHorizontal)
			{
			    wCol = Index % this.FColCount;
			    wRow = Index / this.FColCount;
			}
			else
			{
			wCol = Index / this.FRowCount;
			wRow = Index % this.FRowCount;
			}
			TRect ReferenceValue1 = default(TRect);
			ReferenceValue1.Left = this.FPanelWidth * wCol;
			ReferenceValue1.Top = this.FPanelHeight * wRow;
			ReferenceValue1.Right = ReferenceValue1.Left + this.FPanelWidth;
			ReferenceValue1.Bottom = ReferenceValue1.Top + this.FPanelHeight;
			return ReferenceValue1;
		} // CalcPanelRect
		
		// internal function PointInKeyPanel
		internal bool PointInKeyPanel(TSmallPoint Pos) { // PointInKeyPanel
			// True only when at least one panel is shown and Pos, in client coordinates, lies in
			// the active record's cell.
			return (this.FPanelCount <= 0 || !Types.Unit.PtInRect(this.CalcPanelRect(this.FPanelIndex), Windows.Unit.SmallPointToPoint(Pos)) ? 0 : 1) == 1;
		} // PointInKeyPanel
		
		// internal function ArrangeControls
		internal void ArrangeControls() { // ArrangeControls
			// The buffer holds one record per cell at run time and one at design time.
			// UpdateRecordsets then places the panel without a synchronous repaint.
			if ((((int) this.ComponentState) & ComponentStateDesigning) != 0)
				this.FDataLink.BufferCount = 1;
			else this.FDataLink.BufferCount = this.FColCount * this.FRowCount;
			this.UpdateRecordsets(true);
		} // ArrangeControls
		
		// internal function MoveBy
		internal void MoveBy(int Distance, bool WrapDataset) { // MoveBy
			if (this.FDataLink.Active && Distance != 0)
			{
			    TDataSet Source = this.FDataLink.DataSet;
			    // A modified new record is posted. An unmodified one is cancelled when moving back
			    // or when not at the end, so a blank record at the end survives a forward move.
			    if (Source.State == TDataSetState.dsInsert)
			    {
			        Source.UpdateRecord();
			        if (Source.Modified)
			            Source.Post();
			        else if (Distance < 0 || Source.Eof == false)
			            Source.Cancel();
			    }
			    else
			    {
			    // Brings the data set back to browse state, as the data set defines it, before any
			    // move.
			    Source.CheckBrowseMode();
			    Source.DisableControls();
			    try {
			        // A wrapping move first overshoots, then steps back by Distance minus what the
			        // first move returned. Example: BufferCount 3, panel index 0, Distance 1: the
			        // first move asks for 1 + 3 - 0 - 1 = 3. If it moves 3, the second moves 1 - 3
			        // = -2, a net step of 1. Backward moves first go Distance minus the panel
			        // index.
			        if (WrapDataset)
			            if (Distance > 0)
			                Source.MoveBy(Distance - Source.MoveBy(Distance + this.FDataLink.BufferCount - this.FPanelIndex - 1));
			            else Source.MoveBy(Distance - Source.MoveBy(Distance - this.FPanelIndex));
			        else {
			            // Without wrapping, a move inside the current window is a plain move. A
			            // move out of it that succeeds in full goes ExtraRecs further and back, to
			            // align to a whole row or column. Example: horizontal, 2 columns, 6 cells,
			            // panel index 5, Distance 1 gives Target 6 and ExtraRecs 2 - 1 - 0 = 1.
			            // Panel index 0, Distance -1 gives Target -1 and ExtraRecs 1 - 2 - 0 = -1.
			            int Target = this.FPanelIndex + Distance;
			            if ((Target >= 0) && (Target < this.FDataLink.BufferCount))
			                Source.MoveBy(Distance);
			            else if (Source.MoveBy(Distance) == Distance)
			            {
			                int PagingPerc = 0;
			                if (this.FOrientation == TDBCtrlGridOrientation.goHorizontal)
			                    PagingPerc = this.FColCount;
			                else PagingPerc = this.FRowCount;
			                int ExtraRecs = 0;
			                if (Distance > 0)
			                    ExtraRecs = PagingPerc - 1 - Target % PagingPerc;
			                else ExtraRecs = 1 - PagingPerc - (Target + 1) % PagingPerc;
			                // Steps back by exactly what the extra move returned, so the cursor
			                // ends Distance from where it started.
			                Source.MoveBy(-Source.MoveBy(ExtraRecs));
			            }
			        }
			        // A single step forward that ends at Eof appends a new record, when insertion
			        // is allowed and the data set can be modified.
			        if ((Distance == 1) && Source.Eof && this.FAllowInsert && Source.CanModify)
			            Source.Append();
			    } finally {
			        // In finally, so display updates resume even when a move or append raises.
			        Source.EnableControls();
			    }
			    }
			}
		} // MoveBy
		
		// internal function VScroll
		internal unsafe void VScroll(ref TWMScroll Message) { // VScroll
			tagSCROLLINFO wScrollInfo = new tagSCROLLINFO();
			if (this.CheckPanelFocus())
			{
				TDBCtrlGridKey wKey = TDBCtrlGridKey.gkNull;
				switch (Message.ScrollCode)
				{
				    case Windows.Unit.SB_LINEUP:
				        wKey = TDBCtrlGridKey.gkScrollUp;
				        break;
				    case Windows.Unit.SB_LINEDOWN:
				        wKey = TDBCtrlGridKey.gkScrollDown;
				        break;
				    case Windows.Unit.SB_PAGEUP:
				        wKey = TDBCtrlGridKey.gkPageUp;
				        break;
				    case Windows.Unit.SB_PAGEDOWN:
				        wKey = TDBCtrlGridKey.gkPageDown;
				        break;
				    case Windows.Unit.SB_TOP:
				        wKey = TDBCtrlGridKey.gkHome;
				        break;
				    case Windows.Unit.SB_BOTTOM:
				        wKey = TDBCtrlGridKey.gkEnd;
				        break;
				    case Windows.Unit.SB_THUMBPOSITION:
				        if (this.FDataLink.Active && this.FDataLink.DataSet.IsSequenced())
				        {
				            // The current bar state is read back, because the thumb's position is
				            // in nTrackPos rather than in the message.
				            wScrollInfo.cbSize = (uint) sizeof(tagSCROLLINFO);
				            wScrollInfo.fMask = Windows.Unit.SIF_ALL;
				            Windows.Unit.GetScrollInfo(this.Handle, this.FScrollBarKind, ref wScrollInfo);
				            // Positions match record numbers because SetScrollBar starts the range
				            // at 1. The two ends go through First and Last; anything between sets
				            // RecNo directly and returns without a key.
				            if (wScrollInfo.nTrackPos <= 1)
				                wKey = TDBCtrlGridKey.gkHome;
				            else if (wScrollInfo.nTrackPos >= this.FDataLink.DataSet.RecordCount)
				                wKey = TDBCtrlGridKey.gkEnd;
				            else {
				                this.FDataLink.DataSet.RecNo = wScrollInfo.nTrackPos;
				                return;
				            }
				        }
				        else
				        switch (Message.Pos)
				        {
				            case 0:
				                wKey = TDBCtrlGridKey.gkHome;
				                break;
				            case 1:
				                wKey = TDBCtrlGridKey.gkPageUp;
				                break;
				            case 3:
				                wKey = TDBCtrlGridKey.gkPageDown;
				                break;
				            case 4:
				                wKey = TDBCtrlGridKey.gkEnd;
				                break;
				        }
				        break;
				}
				// Unhandled scroll codes and an unsequenced position of 2 leave gkNull, which
				// DoKey ignores.
				this.DoKey(wKey);
			}
		} // VScroll
		
		// internal function TraverseKey
		internal void TraverseKey(bool GoForward) { // TraverseKey
			TCustomForm wForm = null;
			TWinControl OldActive = null;
			TWinControl NewActive = null;
			int wCurIndex = 0;
			wForm = Forms.Unit.GetParentForm(this, true);
			if (wForm != null)
			{
			    OldActive = wForm.ActiveControl;
			    if (this.ContainsControl(OldActive))
			    {
			        NewActive = this.FindNextPanel(OldActive, GoForward, ref wCurIndex);
			        switch (this.FDataLink.DataSet.State)
			        {
			            case TDataSetState.dsEdit:
			            case TDataSetState.dsInsert:
			            case TDataSetState.dsSetKey:
			                break;
			            default:
			                this.FPanel.SetFocus();
			                break;
			        }
			        try {
			            if (wCurIndex != 0)
			                this.MoveBy(wCurIndex, false);
			        } catch {
			            OldActive.SetFocus();
			            throw;
			        }
			        // After a record move the chosen control may no longer be focusable, so the
			        // search runs again from it.
			        if (NewActive.CanFocus() == false)
			            NewActive = this.FindNextPanel(NewActive, GoForward, ref wCurIndex);
			        NewActive.SetFocus();
			    }
			}
		} // TraverseKey
		
		// internal function SetColCount
		internal void SetColCount(int Value) { // SetColCount
			// Clamps to 1..100, so cell arithmetic never divides by zero; a real change resizes
			// the grid through UpdateBounds. Example: 0 becomes 1 and 250 becomes 100.
			int wValue = 0;
			wValue = Value;
			if (wValue < 1)
			    wValue = 1;
			if (wValue > 100)
			    wValue = 100;
			if (this.FColCount != wValue)
			{
			    this.FColCount = wValue;
			    this.UpdateBounds();
			}
		} // SetColCount
		
		// internal function SetDataSource
		internal void SetDataSource(TDataSource Value) { // SetDataSource
			// The new source is pushed to every control inside the panel; any control without the
			// replicatable style raises a database error there.
			this.FDataLink.DataSource = Value;
			this.UpdateDataLinks(this.FPanel, true);
		} // SetDataSource
		
		// internal function SetEditMode
		internal void SetEditMode(bool Value) { // SetEditMode
			// Entering edit mode focuses the first control found in tab order inside the panel, if
			// there is one; leaving it focuses the grid. Nothing happens when the mode already
			// matches.
			if (this.GetEditMode() != Value)
			    if (Value)
			    {
			        TWinControl wWindow = this.FPanel.FindNextControl(null, true, true, false);
			        if (wWindow != null)
			            wWindow.SetFocus();
			    }
			    else this.SetFocus();
		} // SetEditMode
		
		// internal function SetOrientation
		internal void SetOrientation(TDBCtrlGridOrientation Value) { // SetOrientation
			// The window is recreated because CreateWnd picks the scroll bar from the orientation;
			// the grid is then resized for the new bar's side.
			if (this.FOrientation != Value)
			{
			    this.FOrientation = Value;
			    this.RecreateWnd();
			    this.UpdateBounds();
			}
		} // SetOrientation
		
		// internal function SetPanelBorder
		internal void SetPanelBorder(TDBCtrlGridBorder Value) { // SetPanelBorder
			if (this.FPanelBorder != Value)
			{
			    this.FPanelBorder = Value;
			    this.Invalidate();
			    this.FPanel.Invalidate();
			}
		} // SetPanelBorder
		
		// internal function SetPanelHeight
		internal void SetPanelHeight(int Value) { // SetPanelHeight
			// Clamped to 1..65535 pixels; only a real change resizes the grid.
			int wValue = 0;
			wValue = Value;
			if (wValue < 1)
			    wValue = 1;
			if (wValue > 65535)
			    wValue = 65535;
			if (this.FPanelHeight != wValue)
			{
			    this.FPanelHeight = wValue;
			    this.UpdateBounds();
			}
		} // SetPanelHeight
		
		// internal function SetPanelIndex
		internal void SetPanelIndex(int Value) { // SetPanelIndex
			// Selects a shown cell by moving the data set by the difference from the current
			// index; FPanelIndex itself is not assigned here. Values at or beyond PanelCount are
			// ignored. Example: going from index 1 to 4 moves the data set by 3.
			if (this.FDataLink.Active && (Value < this.PanelCount))
			    this.FDataLink.DataSet.MoveBy(Value - this.FPanelIndex);
		} // SetPanelIndex
		
		// internal function SetPanelWidth
		internal void SetPanelWidth(int Value) { // SetPanelWidth
			// Clamped to 1..65535 pixels, like the height; only a real change resizes the grid.
			int wValue = 0;
			wValue = Value;
			if (wValue < 1)
			    wValue = 1;
			if (wValue > 65535)
			    wValue = 65535;
			if (this.FPanelWidth != wValue)
			{
			    this.FPanelWidth = wValue;
			    this.UpdateBounds();
			}
		} // SetPanelWidth
		
		// internal function SetRowCount
		internal void SetRowCount(int Value) { // SetRowCount
			// Clamped to 1..100 like the column count, and for the same reason.
			int wValue = 0;
			wValue = Value;
			if (wValue < 1)
			    wValue = 1;
			if (wValue > 100)
			    wValue = 100;
			if (this.FRowCount != wValue)
			{
			    this.FRowCount = wValue;
			    this.UpdateBounds();
			}
		} // SetRowCount
		
		// internal function SetSelectedColor
		internal void SetSelectedColor(TColor Value) { // SetSelectedColor
			if (this.FSelectedColor != Value)
			{
			    this.FSelectedColor = Value;
			    // Picking a colour equal to Color clears the flag again, so Color changes carry
			    // over once more and the value is not streamed.
			    this.FSelColorChanged = !(Value == this.Color);
			    this.Invalidate();
			    this.FPanel.Invalidate();
			}
		} // SetSelectedColor
		
		// internal function UpdateDataLinks
		internal void UpdateDataLinks(TControl Control, bool DataSourceCorrect) { // UpdateDataLinks
			if (DataSourceCorrect && (((int) Control.ControlStyle) & ControlStyleReplicatable) == 0)
				Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.VDBConsts.Unit), "Elrevia.Vcl.VDBConsts:SNotReplicatable"), null);
			if (Control is Elrevia.Vcl.DBCtrls.IDataControl)
			{
			    TDataLink wLink = (Control as Elrevia.Vcl.DBCtrls.IDataControl).GetDataLink();
			    if (wLink != null)
			    {
			        // The link is unfixed before DataSource is assigned, then fixed again
			        // afterwards.
			        wLink.DataSourceFixed = false;
			        if (DataSourceCorrect)
			        {
			            wLink.DataSource = this.DataSource;
			            wLink.DataSourceFixed = true;
			        }
			    }
			}
			if (Control is TWinControl)
			{
			    TWinControl wWinControl = Control as TWinControl;
			    int i = 0;
			    int stop = wWinControl.ControlCount - 1;
			    if (stop >= i)
			    {
			    	// stop is raised by one so the do-while visits child indexes 0 through
			    	// ControlCount - 1; with no children the loop is skipped.
			    	stop++;
			        do
			            this.UpdateDataLinks(wWinControl.get_Controls(i), DataSourceCorrect);
						while (++i != stop);
			    }
			}
		} // UpdateDataLinks
		
		// internal function SetScrollBar
		internal unsafe void SetScrollBar() { // SetScrollBar
			 TDataSet wDataSet = null;
			tagSCROLLINFO wScrollInfo = new tagSCROLLINFO();
			tagSCROLLINFO wNewScrollInfo = new tagSCROLLINFO();
			if (this.FDataLink.Active && this.HandleAllocated())
			{
			    wDataSet = this.FDataLink.DataSet;
			    wScrollInfo.cbSize = (uint) sizeof(tagSCROLLINFO);
			    wScrollInfo.fMask = Windows.Unit.SIF_ALL;
			    Windows.Unit.GetScrollInfo(this.Handle, this.FScrollBarKind, ref wScrollInfo);
			    wNewScrollInfo = wScrollInfo;
			    // IsSequenced decides whether RecNo and RecordCount can place the thumb
			    // proportionally.
			    if (wDataSet.IsSequenced())
			    {
			        wNewScrollInfo.nMin = 1;
			        wNewScrollInfo.nPage = (uint) (this.RowCount * this.ColCount);
			        wNewScrollInfo.nMax = wDataSet.RecordCount + (int) wNewScrollInfo.nPage - 1;
			        switch (wDataSet.State)
			        {
			            case TDataSetState.dsInactive:
			            case TDataSetState.dsBrowse:
			            case TDataSetState.dsEdit:
			                // The position follows RecNo only in these states; in insert and other
			                // states the previous position is kept.
			                wNewScrollInfo.nPos = wDataSet.RecNo;
			                break;
			        }
			    }
			    else
			    {
			        wNewScrollInfo.nMin = 0;
			        wNewScrollInfo.nPage = 0;
			        wNewScrollInfo.nMax = 4;
			        if (wDataSet.Bof)
			            wNewScrollInfo.nPos = 0;
			        else if (wDataSet.Eof)
			            wNewScrollInfo.nPos = 4;
			        else wNewScrollInfo.nPos = 2;
			    }
			    // SetScrollInfo, with redraw requested, runs only when a value differs, so an
			    // unchanged bar is not redrawn.
			    if ((wNewScrollInfo.nMin != wScrollInfo.nMin) || (wNewScrollInfo.nMax != wScrollInfo.nMax) || (wNewScrollInfo.nPage != wScrollInfo.nPage) || (wNewScrollInfo.nPos != wScrollInfo.nPos))
			        Windows.Unit.SetScrollInfo(this.Handle, this.FScrollBarKind, ref wNewScrollInfo, unchecked((LongBool) (-1)));
			}
		} // SetScrollBar
		
		// internal function WMLButtonDown
		[MessageMethod(Elrevia.Vcl.Messages.Unit.WM_LBUTTONDOWN)]
		public virtual void WMLButtonDown(ref TWMMouse Message) {
			// A click in a cell other than the active one first moves the data set to that cell's
			// record, with FClicking set. The live panel now sits in that cell, and the original
			// mouse message is re-sent to the panel child window under the cursor, in that
			// window's coordinates. Otherwise normal handling follows, and a click in the active
			// cell leaves edit mode and raises Click.
			TPoint P = new TPoint(), ScreenP = new TPoint();
			int Index = 0;
			uint AHandle = 0;
			TMessage FwdMsg = new TMessage();
			TPoint ReferenceValue1 = default(TPoint);
			if (this.FDataLink.Active)
			{
			    // Cells are tested in order up to FPanelCount, so clicks on empty cells are not
			    // redirected.
			    P = Windows.Unit.SmallPointToPoint(Message.Pos);
			    Index = 0;
			    int stop = this.FPanelCount - 1;
			    if (stop >= Index)
			    {
			    	stop++;
			        do {
			        	if ((Index != this.FPanelIndex) && Types.Unit.PtInRect(this.CalcPanelRect(Index), P))
			            {
			                this.FClicking = true;
			                try {
			                    this.PanelIndex = Index;
			                } finally {
			                    this.FClicking = false;
			                }
			                ScreenP = this.ClientToScreen(P);
			                AHandle = Windows.Unit.WindowFromPoint(ScreenP);
			                if (Windows.Unit.IsChild(this.FPanel.Handle, AHandle) == (LongBool) 0)
			                    break;
			                Windows.Unit.ScreenToClient(AHandle, ref ScreenP);
			                ReferenceValue1 = ScreenP;
			                Message.Pos = Windows.Unit.PointToSmallPoint(ReferenceValue1);
			                // Only the position is rewritten; the message number and remaining
			                // parameters are forwarded unchanged.
			                FwdMsg = Message.OriginalMessage;
			                Windows.Unit.SendMessage(AHandle, (uint) FwdMsg.Msg, FwdMsg.WParam, FwdMsg.LParam);
			                return;
			            }
			    	Index++;
						} while (Index != stop);
			    }
			}
			if (this.CheckPanelFocus())
			{
			    if (this.PointInKeyPanel(Message.Pos))
			    {
			        this.EditMode = false;
			        this.Click();
			    }
			    // The inherited handler runs only when the grid could hold focus.
			    base.WMLButtonDown(ref Message);
			}
		} // WMLButtonDown
		
		// internal function WMLButtonDblClk
		[MessageMethod(Elrevia.Vcl.Messages.Unit.WM_LBUTTONDBLCLK)]
		public virtual void WMLButtonDblClk(ref TWMMouse Message) {
			// Double clicks raise DblClick only inside the active cell; the message is passed on
			// in every case.
			if (this.PointInKeyPanel(Message.Pos))
				this.DblClick();
			base.WMLButtonDblClk(ref Message);
		} // WMLButtonDblClk
		
		// internal function WMHScroll
		[MessageMethod(Elrevia.Vcl.Messages.Unit.WM_HSCROLL)]
		public virtual void WMHScroll(ref TWMScroll Message) { this.VScroll(ref Message); } // WMHScroll
		
		// internal function WMVScroll
		[MessageMethod(Elrevia.Vcl.Messages.Unit.WM_VSCROLL)]
		public virtual void WMVScroll(ref TWMScroll Message) { this.VScroll(ref Message); } // WMVScroll
		
		// internal function WMEraseBkgnd
		[MessageMethod(Elrevia.Vcl.Messages.Unit.WM_ERASEBKGND)]
		public virtual void WMEraseBkgnd(ref TWMEraseBkgnd Message) { Message.Result = 1; } // WMEraseBkgnd
		
		// internal function WMPaint
		[MessageMethod(Elrevia.Vcl.Messages.Unit.WM_PAINT)]
		public virtual void WMPaint(ref TWMPaint Message) { this.PaintHandler(ref Message); } // WMPaint
		
		// internal function WMSetFocus
		[MessageMethod(Elrevia.Vcl.Messages.Unit.WM_SETFOCUS)]
		public virtual void WMSetFocus(ref TWMSetFocus Message) {
			// FFocused tracks the grid's own focus, and the panel is repainted at once on each
			// focus change.
			this.FFocused = true;
			this.FPanel.Repaint();
		} // WMSetFocus
		
		// internal function WMKillFocus
		[MessageMethod(Elrevia.Vcl.Messages.Unit.WM_KILLFOCUS)]
		public virtual void WMKillFocus(ref TWMKillFocus Message) {
			this.FFocused = false;
			this.FPanel.Repaint();
		} // WMKillFocus
		
		// internal function WMGetDlgCode
		[MessageMethod(Elrevia.Vcl.Messages.Unit.WM_GETDLGCODE)]
		public virtual void WMGetDlgCode(ref TWMNoParams Message) { Message.Result = Windows.Unit.DLGC_WANTARROWS | Windows.Unit.DLGC_WANTCHARS; } // WMGetDlgCode
		
		// internal function WMSize
		[MessageMethod(Elrevia.Vcl.Messages.Unit.WM_SIZE)]
		public virtual void WMSize(ref TWMSize Message) {
			// Invalidates the whole grid after resizing, since CreateParams removes the class
			// redraw styles.
			base.WMSize(ref Message);
			this.Invalidate();
		} // WMSize
		
		// internal function CMChildKey
		[MessageMethod(Elrevia.Vcl.Controls.Unit.CM_CHILDKEY)]
		public virtual void CMChildKey(ref TCMChildKey Message) {
			// Handles keys reported by controls inside the grid. The grid's OnKeyDown handler sees
			// each key first, with the child as sender, and may change it. A key mapped to a grid
			// key is run through DoKey, sets Result to 1 and skips the inherited handler.
			if (Message.Sender != this.Handle)
			{
				TShiftState Shift = Unit.GetShiftState();
				if (this.get_OnKeyDown() != null)
				{
				    ushort KeyParam = Message.CharCode;
				    this.get_OnKeyDown()(Elrevia.Vcl.Controls.Unit.FindControl(Message.Sender), ref KeyParam, Shift);
				    Message.CharCode = KeyParam;
				}
				TDBCtrlGridKey Key = TDBCtrlGridKey.gkNull;
				switch (Message.CharCode)
				{
				    //VK_TAB
				    case 9:
				        // Tab without Ctrl moves between panel controls, backwards with Shift,
				        // unless the child asks for tabs through WM_GETDLGCODE.
				        if ((((int) Shift) & ShiftStateCtrl) == 0 && (Windows.Unit.SendMessage(Message.Sender, Elrevia.Vcl.Messages.Unit.WM_GETDLGCODE, 0, 0) & Windows.Unit.DLGC_WANTTAB) == 0)
				            if ((((int) Shift) & ShiftStateShift) != 0)
				                Key = TDBCtrlGridKey.gkPriorTab;
				            else Key = TDBCtrlGridKey.gkNextTab;
				        break;
				    //VK_RETURN
				    case 13:
				        // Enter toggles edit mode unless the child asks for all keys, for example
				        // to insert line breaks.
				        if ((Windows.Unit.SendMessage(Message.Sender, Elrevia.Vcl.Messages.Unit.WM_GETDLGCODE, 0, 0) & Windows.Unit.DLGC_WANTALLKEYS) == 0)
				            Key = TDBCtrlGridKey.gkEditMode;
				        break;
				    //VK_F2
				    case 113:
				        Key = TDBCtrlGridKey.gkEditMode;
				        break;
				    //VK_ESCAPE
				    case 27:
				        Key = TDBCtrlGridKey.gkCancel;
				        break;
				}
				if (Key != TDBCtrlGridKey.gkNull)
				{
				    this.DoKey(Key);
				    Message.Result = 1;
				    return;
				}
			}
			base.CMChildKey(ref Message);
		} // CMChildKey
		
		// internal function CMColorChanged
		[MessageMethod(Elrevia.Vcl.Controls.Unit.CM_COLORCHANGED)]
		public virtual void CMColorChanged(ref TMessage Message) {
			// SelectedColor follows Color until it has been set to a different value.
			base.CMColorChanged(ref Message);
			if ((this.FSelColorChanged == false))
			    this.FSelectedColor = this.Color;
		} // CMColorChanged
		
		// internal function CreateParams
		protected internal override void CreateParams(ref TCreateParams Params) {
			// WS_CLIPCHILDREN keeps grid painting off the live panel. Dropping CS_VREDRAW and
			// CS_HREDRAW stops resizes from invalidating the whole window; WMSize invalidates
			// instead.
			base.CreateParams(ref Params);
			Params.Style |= Windows.Unit.WS_CLIPCHILDREN;
			ref Elrevia.Vcl.Windows.TWndClassInfo wndClass = ref Params.WindowClass;
			wndClass.style &= ~(Windows.Unit.CS_VREDRAW | Windows.Unit.CS_HREDRAW);
		} // CreateParams
		
		// internal function CreateWnd
		protected internal override void CreateWnd() {
			// The bar that scrolls records runs across the fill direction: a vertical bar for
			// horizontal orientation. While inactive the bar gets a 0..4 range without redraw, and
			// SetScrollBar then does nothing until the link is active.
			base.CreateWnd();
			if (this.FOrientation == TDBCtrlGridOrientation.goHorizontal)
				this.FScrollBarKind = Windows.Unit.SB_VERT;
			else this.FScrollBarKind = Windows.Unit.SB_HORZ;
			if ((this.FDataLink.Active == false))
			    Windows.Unit.SetScrollRange(this.Handle, this.FScrollBarKind, 0, 4, (LongBool) 0);
			this.SetScrollBar();
		} // CreateWnd
		
		// internal function GetChildParent
		protected internal override Component GetChildParent() { return this.FPanel; } // GetChildParent
		
		// internal function PaintPanel
		protected internal virtual void PaintPanel(int Index) {
			// Raises OnPaintPanel for cell Index when a handler is assigned.
			if (this.FOnPaintPanel != null)
			    this.FOnPaintPanel(this, Index);
		} // PaintPanel
		
		// internal function PaintWindow
		protected internal override void PaintWindow(uint DC) {
			// At design time the client area is hatched, and cells 1 onward get only outlines,
			// cell 0 being the live panel. At run time every cell except the active one is painted
			// from the shared offscreen buffer, and the live panel updates the active cell in
			// place. Any strip below or right of the whole cells is then filled with the grid
			// colour.
			uint wBrush = 0;
			if (((((int) this.ComponentState) & ComponentStateDesigning) != 0))
			{
			    this.FPanel.Update();
			    wBrush = Windows.Unit.CreateHatchBrush(Windows.Unit.HS_BDIAGONAL, (uint) Graphics.Unit.ColorToRGB(Graphics.Unit.clBtnShadow));
			    Windows.Unit.SetBkColor(DC, (uint) Graphics.Unit.ColorToRGB(this.Color));
			    TRect wClientRect = this.ClientRect;
			    Windows.Unit.FillRect(DC, ref wClientRect, wBrush);
			    Windows.Unit.DeleteObject(wBrush);
			    int i = 1;
			    int stop = this.FColCount * this.FRowCount - 1;
			    if (stop >= i)
			    {
			    	stop++;
			        do
			            this.PaintPanelRect(DC, this.CalcPanelRect(i), false, false);
						while (++i != stop);
			    }
			}
			else
			{
			this.PanelCreateBitmap();
			try {
			    int i = 0;
			    int stop1 = this.FColCount * this.FRowCount - 1;
			    if (stop1 >= i)
			    {
			    	stop1++;
			        do {
						// With no shown records FPanelCount is 0, so even the active cell is
						// painted as an empty image.
						if (this.FPanelCount != 0 && i == this.FPanelIndex)
			                this.FPanel.Update();
			            else this.PaintPanelImage(DC, i);
			        } while (++i != stop1);
			    }
			} finally {
			    // Freed in finally, so the reference count stays balanced if painting raises.
			    this.PanelFreeBitmap();
			}
			}
			if (this.HandleAllocated())
			{
			    // Strips remain when the grid's size does not divide evenly into cells, as
			    // SetBounds allows.
			    if (this.Height != this.FPanel.Height * this.FRowCount)
			    {
			        wBrush = Windows.Unit.CreateSolidBrush((uint) Graphics.Unit.ColorToRGB(this.Color));
			        TRect wBottomRect = Types.Unit.Rect(0, this.FPanel.Height * this.FRowCount, this.Width, this.Height);
			        Windows.Unit.FillRect(DC, ref wBottomRect, wBrush);
			        Windows.Unit.DeleteObject(wBrush);
			    }
			    if (this.Width != this.FPanel.Width * this.FColCount)
			    {
			        wBrush = Windows.Unit.CreateSolidBrush((uint) Graphics.Unit.ColorToRGB(this.Color));
			        TRect wRightRect = Types.Unit.Rect(this.FPanelWidth * this.FColCount, 0, this.Width, this.Height);
			        Windows.Unit.FillRect(DC, ref wRightRect, wBrush);
			        Windows.Unit.DeleteObject(wBrush);
			    }
			}
		} // PaintWindow
		
		// internal function ReadState
		protected internal override void ReadState(TReader Reader) {
			base.ReadState(Reader);
			// Children are streamed onto the panel through GetChildParent, so the panel's tab list
			// is fixed up after loading.
			this.FPanel.FixupTabList();
		} // ReadState
		
		// internal function KeyDown
		protected internal override void KeyDown(ref ushort Key, TShiftState Shift) {
			// Maps navigation keys pressed on the grid to grid keys after the inherited handler
			// runs. Insert inserts, or appends with Ctrl held. Delete acts only with Ctrl held, a
			// negative GetKeyState meaning the key is down. Unlisted keys give gkNull, which DoKey
			// ignores.
			base.KeyDown(ref Key, Shift);
			TDBCtrlGridKey wKey = TDBCtrlGridKey.gkNull;
			switch (Key)
			{
			    //VK_LEFT
			    case 37:
			        wKey = TDBCtrlGridKey.gkLeft;
			        break;
			    //VK_RIGHT
			    case 39:
			        wKey = TDBCtrlGridKey.gkRight;
			        break;
			    //VK_UP
			    case 38:
			        wKey = TDBCtrlGridKey.gkUp;
			        break;
			    //VK_DOWN
			    case 40:
			        wKey = TDBCtrlGridKey.gkDown;
			        break;
			    //VK_PRIOR
			    case 33:
			        wKey = TDBCtrlGridKey.gkPageUp;
			        break;
			    //VK_NEXT
			    case 34:
			        wKey = TDBCtrlGridKey.gkPageDown;
			        break;
			    //VK_HOME
			    case 36:
			        wKey = TDBCtrlGridKey.gkHome;
			        break;
			    //VK_END
			    case 35:
			        wKey = TDBCtrlGridKey.gkEnd;
			        break;
			    //VK_RETURN
			    case 13:
			        //VK_F2
			    case 113:
			        wKey = TDBCtrlGridKey.gkEditMode;
			        break;
			    //VK_INSERT
			    case 45:
			        if (Windows.Unit.GetKeyState(Windows.Unit.VK_CONTROL) >= 0)
			            wKey = TDBCtrlGridKey.gkInsert;
			        else wKey = TDBCtrlGridKey.gkAppend;
			        break;
			    //VK_DELETE
			    case 46:
			        if (Windows.Unit.GetKeyState(Windows.Unit.VK_CONTROL) < 0)
			            wKey = TDBCtrlGridKey.gkDelete;
			        break;
			    //VK_ESCAPE
			    case 27:
			        wKey = TDBCtrlGridKey.gkCancel;
			        break;
			}
			this.DoKey(wKey);
		} // KeyDown
		
		// internal property Panel accessor
		protected internal TDBCtrlPanel Panel {
			get { return this.FPanel; }
		} // Panel
		
		// public constructor Create
		public TDBCtrlGrid(Component AOwner)
			: base(AOwner) {
			// ControlStyle is replaced rather than extended, so only the opaque and double-click
			// styles are set.
			this.ControlStyle = (TControlStyle) (ControlStyleOpaque | ControlStyleDoubleClicks);
			this.TabStop = true;
			this.FDataLink = new TDBCtrlGridLink(this);
			this.FCanvas = new TCanvas();
			this.FPanel = new TDBCtrlPanel(this, (TOverloadMarker) 0);
			// Defaults are one column of three panels, each 200 by 72; UpdateBounds then sizes the
			// grid and sets the buffer count.
			this.FColCount = 1;
			this.FRowCount = 3;
			this.FPanelWidth = 200;
			this.FPanelHeight = 72;
			this.FPanelBorder = TDBCtrlGridBorder.gbRaised;
			this.FAllowInsert = true;
			this.FAllowDelete = true;
			this.FShowFocus = true;
			this.FSelectedColor = this.Color;
			this.UpdateBounds();
		} // Create
		
		// public destructor Destroy
		public override void Destroy() {
			// Runs once, guarded by Disposed_; the canvas and data link are released before the
			// inherited destroy.
			if (this.Disposed_ == false)
			{
				object obj = (object) FCanvas;
				Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref obj);
				FCanvas = obj as TCanvas;
				object obj1 = (object) FDataLink;
				Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref obj1);
				FDataLink = obj1 as TDBCtrlGridLink;
			    base.Destroy();
			    this.Disposed_ = true;
			}
		} // Destroy
		
		// public function DoKey
		public void DoKey(TDBCtrlGridKey Key) {
			// Translates a grid key into a move or a data set call; it does nothing while the link
			// is inactive. Horizontal orientation steps 1 for left and right and ColCount for up
			// and down. Vertical steps RowCount for left and right and 1 for up and down. Example:
			// vertical with 3 rows, Right moves 3 records. Scroll and page keys use wrapping
			// moves; Home and End call First and Last.
			if (this.FDataLink.Active)
			{
			    int wSequence = 0;
			    int wPaging = 0;
			    if (this.FOrientation == TDBCtrlGridOrientation.goHorizontal)
			    {
			        wSequence = 1;
			        wPaging = this.FColCount;
			    }
			    else
			    {
			    wSequence = this.FRowCount;
			    wPaging = 1;
			    }
			    TDataSet wSource = this.FDataLink.DataSet;
			    switch (Key)
			    {
			        case TDBCtrlGridKey.gkNull:
			            break;
			        case TDBCtrlGridKey.gkEditMode:
			            // Toggling edit mode moves focus between the grid and the first control in
			            // the panel.
			            this.EditMode = !this.EditMode;
			            break;
			        case TDBCtrlGridKey.gkPriorTab:
			            this.TraverseKey(false);
			            break;
			        case TDBCtrlGridKey.gkNextTab:
			            this.TraverseKey(true);
			            break;
			        case TDBCtrlGridKey.gkLeft:
			            this.MoveBy(-wSequence, false);
			            break;
			        case TDBCtrlGridKey.gkRight:
			            this.MoveBy(wSequence, false);
			            break;
			        case TDBCtrlGridKey.gkUp:
			            this.MoveBy(-wPaging, false);
			            break;
			        case TDBCtrlGridKey.gkDown:
			            this.MoveBy(wPaging, false);
			            break;
			        case TDBCtrlGridKey.gkScrollUp:
			            this.MoveBy(-wPaging, true);
			            break;
			        case TDBCtrlGridKey.gkScrollDown:
			            this.MoveBy(wPaging, true);
			            break;
			        case TDBCtrlGridKey.gkPageUp:
			            this.MoveBy(-this.FDataLink.BufferCount, true);
			            break;
			        case TDBCtrlGridKey.gkPageDown:
			            this.MoveBy(this.FDataLink.BufferCount, true);
			            break;
			        case TDBCtrlGridKey.gkHome:
			            wSource.First();
			            break;
			        case TDBCtrlGridKey.gkEnd:
			            wSource.Last();
			            break;
			        case TDBCtrlGridKey.gkInsert:
			            // Insert and append run only when AllowInsert is on and the data set can
			            // be modified; edit mode then focuses the first control in the panel.
			            if ((this.FAllowInsert == false) || (wSource.CanModify == false))
			                break;
			            wSource.Insert();
			            this.EditMode = true;
			            break;
			        case TDBCtrlGridKey.gkAppend:
			            if ((this.FAllowInsert == false) || (wSource.CanModify == false))
			                break;
			            wSource.Append();
			            this.EditMode = true;
			            break;
			        case TDBCtrlGridKey.gkDelete:
			            // Delete is gated by AllowDelete and CanModify in the same way; afterwards
			            // focus returns to the grid.
			            if ((this.FAllowDelete == false) || (wSource.CanModify == false))
			                break;
			            wSource.Delete();
			            this.EditMode = false;
			            break;
			        case TDBCtrlGridKey.gkCancel:
			            // Cancel drops pending changes and returns focus to the grid.
			            wSource.Cancel();
			            this.EditMode = false;
			            break;
			    }
			}
		} // DoKey
		
		// public function ExecuteAction
		public override bool ExecuteAction(TBasicAction Action) {
			// True when the inherited handler accepts the action or, failing that, a present data
			// link does; with no link only the inherited result counts.
			return (!base.ExecuteAction(Action) && (this.FDataLink == null || !this.FDataLink.ExecuteAction(Action)) ? 0 : 1) == 1;
		} // ExecuteAction
		
		// public procedure GetChildren
		public override void GetChildren(TGetChildProc Proc, Component Root) { this.FPanel.GetChildren(Proc, Root); } // GetChildren
		
		// public procedure GetTabOrderList
		public override void GetTabOrderList(Elrevia.Vcl.Classes.TList List) {}
		
		// public function SetBounds
		public override void SetBounds(int ALeft, int ATop, int AWidth, int AHeight) {
			// Derives the panel size from the requested size. The scroll bar thickness comes off
			// the side where records scroll, and the rest is divided among columns and rows, at
			// least 1 pixel each. Example: width 417 with a 17-pixel vertical bar and 2 columns
			// gives panels 200 wide. Only a change relayouts before the inherited SetBounds
			// applies the size.
			int wExtraWidth = 0;
			int wExtraHeight = 0;
			int wValue = 0;
			wExtraWidth = 0;
			wExtraHeight = 0;
			if (this.FOrientation == TDBCtrlGridOrientation.goHorizontal)
			    wExtraWidth = Windows.Unit.GetSystemMetrics(Windows.Unit.SM_CXVSCROLL);
			else wExtraHeight = Windows.Unit.GetSystemMetrics(Windows.Unit.SM_CYHSCROLL);
			wValue = (AWidth - wExtraWidth) / this.FColCount;
			if (wValue < 1)
			    wValue = 1;
			int wValue1 = 0;
			wValue1 = (AHeight - wExtraHeight) / this.FRowCount;
			if (wValue1 < 1)
			    wValue1 = 1;
			if ((this.FPanelWidth != wValue) || (this.FPanelHeight != wValue1))
			{
			    this.FPanelWidth = wValue;
			    this.FPanelHeight = wValue1;
			    this.ArrangeControls();
			}
			base.SetBounds(ALeft, ATop, AWidth, AHeight);
		} // SetBounds
		
		// public function UpdateAction
		public override bool UpdateAction(TBasicAction Action) {
			// Same rule as ExecuteAction: the inherited handler first, then the data link if one
			// exists.
			return (!base.UpdateAction(Action) && (this.FDataLink == null || !this.FDataLink.UpdateAction(Action)) ? 0 : 1) == 1;
		} // UpdateAction
		
		// internal property Canvas accessor
		[Browsable(false)]
		public TCanvas Canvas {
			get { return this.FCanvas; }
		} // Canvas
		
		// internal property EditMode accessor
		[Browsable(false)]
		public bool EditMode {
			get { return this.GetEditMode(); }
			set { this.SetEditMode(value); }
		} // EditMode
		
		// internal property PanelCount accessor
		[Browsable(false)]
		public int PanelCount {
			get { return this.FPanelCount; }
		} // PanelCount
		
		// internal property PanelIndex accessor
		[Browsable(false)]
		public int PanelIndex {
			get { return this.FPanelIndex; }
			set { this.SetPanelIndex(value); }
		} // PanelIndex
		
		// public property Align accessor
		[DefaultValue((short) 0)]
		[Browsable(true)]
		public TAlign Align {
			get { return ((TWinControl) this).Align; }
			set { ((TWinControl) this).Align = value; }
		} // Align
		
		// public property AllowDelete accessor
		[Browsable(true)]
		[DefaultValue((short) (-1))]
		public bool AllowDelete {
			get { return this.FAllowDelete; }
			set { this.FAllowDelete = value; }
		} // AllowDelete
		
		// public property AllowInsert accessor
		[Browsable(true)]
		[DefaultValue((short) (-1))]
		public bool AllowInsert {
			get { return this.FAllowInsert; }
			set { this.FAllowInsert = value; }
		} // AllowInsert
		
		// public function get_Anchors
		public TAnchors get_Anchors() { return base.Anchors; } // get_Anchors
		
		// public procedure set_Anchors
		public void set_Anchors(TAnchors Value) { base.Anchors = Value; } // set_Anchors
		
		// public function stored_Anchors
		public bool stored_Anchors() { return base.stored_Anchors(); } // stored_Anchors
		
		// public property ColCount accessor
		[Browsable(true)]
		[DefaultValue(1)]
		public int ColCount {
			get { return this.FColCount; }
			set { this.SetColCount(value); }
		} // ColCount
		
		// public function get_Color
		public TColor get_Color() { return base.Color; } // get_Color
		
		// public procedure set_Color
		public void set_Color(TColor Value) { base.Color = Value; } // set_Color
		
		// public function stored_Color
		public bool stored_Color() { return base.stored_Color(); } // stored_Color
		
		// public property Constraints accessor
		[Browsable(true)]
		public TSizeConstraints Constraints {
			get { return ((TWinControl) this).Constraints; }
			set { ((TWinControl) this).Constraints = value; }
		} // Constraints
		
		// public property DataSource accessor
		[Browsable(true)]
		public TDataSource DataSource {
			get { return this.GetDataSource(); }
			set { this.SetDataSource(value); }
		} // DataSource
		
		// public property DragCursor accessor
		[Browsable(true)]
		[DefaultValue((short) (-12))]
		public TCursor DragCursor {
			get { return ((TWinControl) this).DragCursor; }
			set { ((TWinControl) this).DragCursor = value; }
		} // DragCursor
		
		// public property DragMode accessor
		[Browsable(true)]
		[DefaultValue((short) 0)]
		public TDragMode DragMode {
			get { return ((TWinControl) this).DragMode; }
			set { ((TWinControl) this).DragMode = value; }
		} // DragMode
		
		// public function get_Enabled
		public bool get_Enabled() { return base.Enabled; } // get_Enabled
		
		// public procedure set_Enabled
		public void set_Enabled(bool Value) { base.Enabled = Value; } // set_Enabled
		
		// public function stored_Enabled
		public bool stored_Enabled() { return base.stored_Enabled(); } // stored_Enabled
		
		// public function get_Font
		public TFont get_Font() { return base.Font; } // get_Font
		
		// public procedure set_Font
		public void set_Font(TFont Value) { base.Font = Value; } // set_Font
		
		// public function stored_Font
		public bool stored_Font() { return base.stored_Font(); } // stored_Font
		
		// public property Orientation accessor
		[Browsable(true)]
		[DefaultValue((short) 0)]
		public TDBCtrlGridOrientation Orientation {
			get { return this.FOrientation; }
			set { this.SetOrientation(value); }
		} // Orientation
		
		// public property PanelBorder accessor
		[Browsable(true)]
		[DefaultValue((short) 1)]
		public TDBCtrlGridBorder PanelBorder {
			get { return this.FPanelBorder; }
			set { this.SetPanelBorder(value); }
		} // PanelBorder
		
		// public property PanelHeight accessor
		[Browsable(true)]
		[DefaultValue(72)]
		public int PanelHeight {
			get { return this.FPanelHeight; }
			set { this.SetPanelHeight(value); }
		} // PanelHeight
		
		// public property PanelWidth accessor
		[Browsable(true)]
		[DefaultValue(200)]
		public int PanelWidth {
			get { return this.FPanelWidth; }
			set { this.SetPanelWidth(value); }
		} // PanelWidth
		
		// public property ParentColor accessor
		[Browsable(true)]
		[DefaultValue((short) (-1))]
		public bool ParentColor {
			get { return ((TWinControl) this).ParentColor; }
			set { ((TWinControl) this).ParentColor = value; }
		} // ParentColor
		
		// public property ParentFont accessor
		[Browsable(true)]
		[DefaultValue((short) (-1))]
		public bool ParentFont {
			get { return ((TWinControl) this).ParentFont; }
			set { ((TWinControl) this).ParentFont = value; }
		} // ParentFont
		
		// public property ParentShowHint accessor
		[Browsable(true)]
		[DefaultValue((short) (-1))]
		public bool ParentShowHint {
			get { return ((TWinControl) this).ParentShowHint; }
			set { ((TWinControl) this).ParentShowHint = value; }
		} // ParentShowHint
		
		// public property PopupMenu accessor
		[Browsable(true)]
		public TPopupMenu PopupMenu {
			get { return ((TWinControl) this).PopupMenu; }
			set { ((TWinControl) this).PopupMenu = value; }
		} // PopupMenu
		
		// public property TabOrder accessor
		[Browsable(true)]
		[DefaultValue((short) (-1))]
		public TTabOrder TabOrder {
			get { return ((TWinControl) this).TabOrder; }
			set { ((TWinControl) this).TabOrder = value; }
		} // TabOrder
		
		// public property TabStop accessor
		[Browsable(true)]
		[DefaultValue((short) (-1))]
		public bool TabStop {
			get { return base.TabStop; }
			set { ((TWinControl) this).TabStop = value; }
		} // TabStop
		
		// public property RowCount accessor
		[Browsable(true)]
		[DefaultValue(3)]
		public int RowCount {
			get { return this.FRowCount; }
			set { this.SetRowCount(value); }
		} // RowCount
		
		// public function get_SelectedColor
		public TColor get_SelectedColor() { return this.FSelectedColor; } // get_SelectedColor
		
		// public procedure set_SelectedColor
		public void set_SelectedColor(TColor Value) { this.SetSelectedColor(Value); } // set_SelectedColor
		
		// public function stored_SelectedColor
		public bool stored_SelectedColor() { return this.FSelColorChanged; } // stored_SelectedColor
		
		// public property ShowFocus accessor
		[Browsable(true)]
		[DefaultValue((short) (-1))]
		public bool ShowFocus {
			get { return this.FShowFocus; }
			set { this.FShowFocus = value; }
		} // ShowFocus
		
		// public function get_ShowHint
		public bool get_ShowHint() { return base.ShowHint; } // get_ShowHint
		
		// public procedure set_ShowHint
		public void set_ShowHint(bool Value) { base.ShowHint = Value; } // set_ShowHint
		
		// public function stored_ShowHint
		public bool stored_ShowHint() { return base.stored_ShowHint(); } // stored_ShowHint
		
		// public function get_Visible
		public bool get_Visible() { return base.Visible; } // get_Visible
		
		// public procedure set_Visible
		public void set_Visible(bool Value) { base.Visible = Value; } // set_Visible
		
		// public function stored_Visible
		public bool stored_Visible() { return base.stored_Visible(); } // stored_Visible
		
		// public function get_OnClick
		public TNotifyEvent get_OnClick() { return base.OnClick; } // get_OnClick
		
		// public procedure set_OnClick
		public void set_OnClick(TNotifyEvent Value) { base.OnClick = Value; } // set_OnClick
		
		// public function stored_OnClick
		public bool stored_OnClick() { return base.stored_OnClick(); } // stored_OnClick
		
		// public function get_OnDblClick
		public TNotifyEvent get_OnDblClick() { return base.OnDblClick; } // get_OnDblClick
		
		// public procedure set_OnDblClick
		public void set_OnDblClick(TNotifyEvent Value) { base.OnDblClick = Value; } // set_OnDblClick
		
		// public function get_OnDragDrop
		public TDragDropEvent get_OnDragDrop() { return base.OnDragDrop; } // get_OnDragDrop
		
		// public procedure set_OnDragDrop
		public void set_OnDragDrop(TDragDropEvent Value) { base.OnDragDrop = Value; } // set_OnDragDrop
		
		// public function get_OnDragOver
		public TDragOverEvent get_OnDragOver() { return base.OnDragOver; } // get_OnDragOver
		
		// public procedure set_OnDragOver
		public void set_OnDragOver(TDragOverEvent Value) { base.OnDragOver = Value; } // set_OnDragOver
		
		// public function get_OnEndDrag
		public TEndDragEvent get_OnEndDrag() { return base.OnEndDrag; } // get_OnEndDrag
		
		// public procedure set_OnEndDrag
		public void set_OnEndDrag(TEndDragEvent Value) { base.OnEndDrag = Value; } // set_OnEndDrag
		
		// public function get_OnEnter
		public TNotifyEvent get_OnEnter() { return base.OnEnter; } // get_OnEnter
		
		// public procedure set_OnEnter
		public void set_OnEnter(TNotifyEvent Value) { base.OnEnter = Value; } // set_OnEnter
		
		// public function get_OnExit
		public TNotifyEvent get_OnExit() { return base.OnExit; } // get_OnExit
		
		// public procedure set_OnExit
		public void set_OnExit(TNotifyEvent Value) { base.OnExit = Value; } // set_OnExit
		
		// public function get_OnKeyDown
		public TKeyEvent get_OnKeyDown() { return base.OnKeyDown; } // get_OnKeyDown
		
		// public procedure set_OnKeyDown
		public void set_OnKeyDown(TKeyEvent Value) { base.OnKeyDown = Value; } // set_OnKeyDown
		
		// public function get_OnKeyPress
		public TKeyPressEvent get_OnKeyPress() { return base.OnKeyPress; } // get_OnKeyPress
		
		// public procedure set_OnKeyPress
		public void set_OnKeyPress(TKeyPressEvent Value) { base.OnKeyPress = Value; } // set_OnKeyPress
		
		// public function get_OnKeyUp
		public TKeyEvent get_OnKeyUp() { return base.OnKeyUp; } // get_OnKeyUp
		
		// public procedure set_OnKeyUp
		public void set_OnKeyUp(TKeyEvent Value) { base.OnKeyUp = Value; } // set_OnKeyUp
		
		// public function get_OnMouseDown
		public TMouseEvent get_OnMouseDown() { return base.OnMouseDown; } // get_OnMouseDown
		
		// public procedure set_OnMouseDown
		public void set_OnMouseDown(TMouseEvent Value) { base.OnMouseDown = Value; } // set_OnMouseDown
		
		// public function get_OnMouseMove
		public TMouseMoveEvent get_OnMouseMove() { return base.OnMouseMove; } // get_OnMouseMove
		
		// public procedure set_OnMouseMove
		public void set_OnMouseMove(TMouseMoveEvent Value) { base.OnMouseMove = Value; } // set_OnMouseMove
		
		// public function get_OnMouseUp
		public TMouseEvent get_OnMouseUp() { return base.OnMouseUp; } // get_OnMouseUp
		
		// public procedure set_OnMouseUp
		public void set_OnMouseUp(TMouseEvent Value) { base.OnMouseUp = Value; } // set_OnMouseUp
		
		// public function get_OnPaintPanel
		public TPaintPanelEvent get_OnPaintPanel() { return this.FOnPaintPanel; } // get_OnPaintPanel
		
		// public procedure set_OnPaintPanel
		public void set_OnPaintPanel(TPaintPanelEvent Value) { this.FOnPaintPanel = Value; } // set_OnPaintPanel
		/// <summary>
		/// A single-handler event: adding replaces any existing handler, and removing clears it
		/// only when the given handler is the current one.
		/// </summary>
		public event TPaintPanelEvent OnPaintPanel {
			add {  set_OnPaintPanel(value); }
			remove { if (get_OnPaintPanel() == value) set_OnPaintPanel(null); }
		} // OnPaintPanel
		
		// public function get_OnStartDrag
		public TStartDragEvent get_OnStartDrag() { return base.OnStartDrag; } // get_OnStartDrag
		
		// public procedure set_OnStartDrag
		public void set_OnStartDrag(TStartDragEvent Value) { base.OnStartDrag = Value; } // set_OnStartDrag
	} // TDBCtrlGrid
	
} // Elrevia.Vcl.DBCGrids
