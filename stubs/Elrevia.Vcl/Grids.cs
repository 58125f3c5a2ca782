// Stand-in for the component library's Grids unit: a grid of cells with fixed rows and columns, column widths
// and row heights, a current cell moved by the arrow keys and the mouse (each move offered to SelectCell first), the
// top-left visible cell, and an in-place editor (a mask edit placed over the current cell) that takes the cell's
// text from GetEditText and hands each change to SetEditText. Painting draws each visible cell through DrawCell with its state.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Types;
using W = Elrevia.Vcl.Windows.Unit;
using M = Elrevia.Vcl.Messages.Unit;

namespace Elrevia.Vcl.Grids
{
    [Flags] public enum TGridDrawState : byte { gdSelected = 1, gdFocused = 2, gdFixed = 4 }
    [Flags]
    public enum TGridOptions : ushort
    {
        goFixedVertLine = 1, goFixedHorzLine = 2, goVertLine = 4, goHorzLine = 8, goRangeSelect = 16, goDrawFocusSelected = 32,
        goRowSizing = 64, goColSizing = 128, goRowMoving = 256, goColMoving = 512, goEditing = 1024, goTabs = 2048,
        goRowSelect = 4096, goAlwaysShowEditor = 8192, goThumbTracking = 16384
    }
    public enum TGridState : byte { gsNormal, gsSelecting, gsRowSizing, gsColSizing, gsRowMoving, gsColMoving }
    public enum TGridScrollDirection : byte { gsdUp, gsdDown, gsdLeft, gsdRight }
    public enum TEditStyle : byte { esSimple, esEllipsis, esPickList }
    public delegate void TMovedEvent(object Sender, int FromIndex, int ToIndex);
    public delegate void TSetEditEvent(object Sender, int ACol, int ARow, string Value);
    public delegate void TSelectCellEvent(object Sender, int ACol, int ARow, ref bool CanSelect);

    public struct TGridCoord { public int X, Y; }
    public struct TGridRect
    {
        public int Left, Top, Right, Bottom;
        public TGridCoord TopLeft { get => new TGridCoord { X = Left, Y = Top }; set { Left = value.X; Top = value.Y; } }
        public TGridCoord BottomRight { get => new TGridCoord { X = Right, Y = Bottom }; set { Right = value.X; Bottom = value.Y; } }
    }

    /// <summary>Where the cells of one axis lie: fixed cells first, then the scrolled ones from FirstGridCell.</summary>
    public struct TGridAxisDrawInfo
    {
        public int EffectiveLineWidth, FixedBoundary, GridBoundary, GridExtent, LastFullVisibleCell, FullVisBoundary,
            FixedCellCount, FirstGridCell, GridCellCount;
        public Func<int, int> GetExtent;
    }
    public struct TGridDrawInfo { public TGridAxisDrawInfo Horz, Vert; }

    public class EInvalidGridOperation : Exception { public EInvalidGridOperation(string Msg) : base(Msg) { } }

    /// <summary>The editor over the current cell.</summary>
    public class TInplaceEdit : Mask.TCustomMaskEdit
    {
        internal TCustomGrid FGrid;
        internal bool FUpdating;
        public TInplaceEdit(Component AOwner) : base(AOwner)
        {
            FParentCtl3D = false; FCtl3D = false; FTabStop = false;
            FBorderStyle = Forms.TBorderStyle.bsNone;
            FVisible = false;
        }
        public TCustomGrid Grid => FGrid;
        public new bool Visible() => FVisible;
        /// <summary>Takes the cell's text, mask and limit from the grid.</summary>
        public virtual void UpdateContents()
        {
            FUpdating = true;
            try
            {
                EditMask = FGrid.GetEditMask(FGrid.Col, FGrid.Row);
                FText = FGrid.GetEditText(FGrid.Col, FGrid.Row) ?? "";
                MaxLength = FGrid.GetEditLimit();
                FSelStart = 0; FSelLength = 0;
            }
            finally { FUpdating = false; }
        }
        protected internal override void Change()
        {
            base.Change();
            if (!FUpdating) FGrid.SetEditText(FGrid.Col, FGrid.Row, FText);
        }
        protected internal override bool EditCanModify() => FGrid.CanEditModify();
        public void Deselect() { FSelStart = FText.Length; FSelLength = 0; }
        public new void Hide()
        {
            if (!FVisible) return;
            bool focused = Focused();
            FVisible = false;
            if (focused) FGrid.SetFocus();
        }
        public void Move(TRect Loc)
        {
            SetBounds(Loc.Left, Loc.Top, Loc.Right - Loc.Left, Loc.Bottom - Loc.Top);
            FVisible = true;
        }
        /// <summary>Keys that move between cells go to the grid.</summary>
        protected internal override void KeyDown(ref ushort Key, TShiftState Shift)
        {
            switch (Key)
            {
                case W.VK_UP: case W.VK_DOWN: case W.VK_PRIOR: case W.VK_NEXT: case W.VK_ESCAPE:
                    FGrid.KeyDown(ref Key, Shift);
                    Key = 0;
                    return;
                case W.VK_TAB: case W.VK_RETURN:
                    FGrid.KeyDown(ref Key, Shift);
                    return;
            }
            base.KeyDown(ref Key, Shift);
        }
        protected internal override void KeyPress(ref char Key)
        {
            if (Key == '\r' || Key == '\x1b' || Key == '\t') { FGrid.KeyPress(ref Key); Key = '\0'; return; }
            if (Key >= ' ' && !FGrid.CanEditAcceptKey(Key)) { Key = '\0'; W.MessageBeep(0); return; }
            base.KeyPress(ref Key);
        }
        [MessageMethod((int)M.WM_GETDLGCODE)]
        public override void WMGetDlgCode(ref TWMNoParams Message)
        {
            base.WMGetDlgCode(ref Message);
            if ((FGrid.FOptions & TGridOptions.goTabs) != 0) Message.Result |= W.DLGC_WANTTAB;
        }
    }

    public class TInplaceEditList : TInplaceEdit
    {
        public TInplaceEditList(Component AOwner) : base(AOwner) { }
        public TEditStyle EditStyle = TEditStyle.esSimple;
        public TNotifyEvent OnEditButtonClick;
        /// <summary>
        /// DropDown and CloseUp do nothing in this stub, unlike VCL's TInplaceEditList, which opens
        /// the drop-down pick list and then closes it, and on Accept takes the chosen value.
        /// </summary>
        public virtual void DropDown() { }
        public virtual void CloseUp(bool Accept) { }
    }

    /// <summary>The grid.</summary>
    public class TCustomGrid : TCustomControl
    {
        internal int FColCount = 5, FRowCount = 5, FFixedCols = 1, FFixedRows = 1, FDefaultColWidth = 64, FDefaultRowHeight = 24, FGridLineWidth = 1;
        internal readonly List<int> FColWidths = new List<int>(), FRowHeights = new List<int>();
        internal readonly List<bool> FTabStops = new List<bool>();
        protected internal TGridCoord FCurrent, FAnchor, FTopLeft;
        internal TGridOptions FOptions = TGridOptions.goFixedVertLine | TGridOptions.goFixedHorzLine | TGridOptions.goVertLine | TGridOptions.goHorzLine | TGridOptions.goRangeSelect;
        internal TColor FFixedColor = TColor.clBtnFace;
        internal TInplaceEdit FInplaceEdit;
        internal bool FEditorMode, FDefaultDrawing = true;
        protected internal TGridState FGridState;
        internal StdCtrls.TScrollStyle FScrollBars = StdCtrls.TScrollStyle.ssBoth;
        internal Forms.TBorderStyle FBorderStyle = Forms.TBorderStyle.bsSingle;
        internal int FUpdateCount;
        public TMovedEvent OnColumnMoved;

        public TCustomGrid(Component AOwner) : base(AOwner)
        {
            FWidth = 320; FHeight = 120; FTabStop = true;
            FColor = TColor.clWindow;
            FControlStyle = TControlStyle.csCaptureMouse | TControlStyle.csOpaque | TControlStyle.csDoubleClicks | TControlStyle.csNeedsBorderPaint;
            FCurrent = new TGridCoord { X = 1, Y = 1 }; FAnchor = FCurrent;
            FTopLeft = new TGridCoord { X = 1, Y = 1 };
            Resize(FColWidths, FColCount, FDefaultColWidth); Resize(FRowHeights, FRowCount, FDefaultRowHeight);
        }
        static void Resize(List<int> list, int count, int value) { while (list.Count < count) list.Add(value); if (list.Count > count) list.RemoveRange(count, list.Count - count); }

        // Size and layout.
        public int ColCount { get => FColCount; set => ChangeSize(value, FRowCount); }
        public int RowCount { get => FRowCount; set => ChangeSize(FColCount, value); }
        protected internal virtual void ChangeSize(int NewColCount, int NewRowCount)
        {
            if (NewColCount < 1 || NewRowCount < 1) throw new EInvalidGridOperation("Grid index out of range");
            int oldCols = FColCount, oldRows = FRowCount;
            FColCount = NewColCount; FRowCount = NewRowCount;
            Resize(FColWidths, FColCount, FDefaultColWidth); Resize(FRowHeights, FRowCount, FDefaultRowHeight);
            while (FTabStops.Count < FColCount) FTabStops.Add(true);
            if (FFixedCols > FColCount) FFixedCols = FColCount - 1 < 0 ? 0 : FColCount - 1;
            if (FFixedRows > FRowCount) FFixedRows = FRowCount - 1 < 0 ? 0 : FRowCount - 1;
            FCurrent.X = Clamp(FCurrent.X, FFixedCols, FColCount - 1); FCurrent.Y = Clamp(FCurrent.Y, FFixedRows, FRowCount - 1);
            FTopLeft.X = Clamp(FTopLeft.X, FFixedCols, FColCount - 1); FTopLeft.Y = Clamp(FTopLeft.Y, FFixedRows, FRowCount - 1);
            FAnchor = FCurrent;
            if (oldCols != FColCount || oldRows != FRowCount) SizeChanged(oldCols, oldRows);
            InvalidateGrid();
        }
        static int Clamp(int v, int lo, int hi) => v < lo ? lo : v > hi ? global::System.Math.Max(lo, hi) : v;
        protected internal virtual void SizeChanged(int OldColCount, int OldRowCount) { }
        public int FixedCols
        {
            get => FFixedCols;
            set { FFixedCols = value; if (FCurrent.X < value) FCurrent.X = global::System.Math.Min(value, FColCount - 1); if (FTopLeft.X < value) FTopLeft.X = global::System.Math.Min(value, FColCount - 1); InvalidateGrid(); }
        }
        public int FixedRows
        {
            get => FFixedRows;
            set { FFixedRows = value; if (FCurrent.Y < value) FCurrent.Y = global::System.Math.Min(value, FRowCount - 1); if (FTopLeft.Y < value) FTopLeft.Y = global::System.Math.Min(value, FRowCount - 1); InvalidateGrid(); }
        }
        public int DefaultColWidth { get => FDefaultColWidth; set { FDefaultColWidth = value; for (int i = 0; i < FColWidths.Count; i++) FColWidths[i] = value; ColWidthsChanged(); } }
        public int DefaultRowHeight { get => FDefaultRowHeight; set { FDefaultRowHeight = value; for (int i = 0; i < FRowHeights.Count; i++) FRowHeights[i] = value; RowHeightsChanged(); } }
        public int get_ColWidths(int Index) => Index >= 0 && Index < FColWidths.Count ? FColWidths[Index] : FDefaultColWidth;
        public void set_ColWidths(int Index, int Value) { if (Index >= 0 && Index < FColWidths.Count && FColWidths[Index] != Value) { FColWidths[Index] = Value; ColWidthsChanged(); } }
        public int get_RowHeights(int Index) => Index >= 0 && Index < FRowHeights.Count ? FRowHeights[Index] : FDefaultRowHeight;
        public void set_RowHeights(int Index, int Value) { if (Index >= 0 && Index < FRowHeights.Count && FRowHeights[Index] != Value) { FRowHeights[Index] = Value; RowHeightsChanged(); } }
        public bool get_TabStops(int Index) => Index < 0 || Index >= FTabStops.Count || FTabStops[Index];
        public void set_TabStops(int Index, bool Value) { while (FTabStops.Count <= Index) FTabStops.Add(true); FTabStops[Index] = Value; }
        protected internal virtual void ColWidthsChanged() { UpdateEdit(); InvalidateGrid(); }
        protected internal virtual void RowHeightsChanged() { UpdateEdit(); InvalidateGrid(); }
        public int GridLineWidth { get => FGridLineWidth; set { FGridLineWidth = value; InvalidateGrid(); } }
        public TColor FixedColor { get => FFixedColor; set { FFixedColor = value; InvalidateGrid(); } }
        public TGridOptions Options
        {
            get => FOptions;
            set
            {
                FOptions = value;
                if ((value & TGridOptions.goEditing) == 0) HideEditor();
                else if ((value & TGridOptions.goAlwaysShowEditor) != 0) ShowEditor();
                InvalidateGrid();
            }
        }
        /// <summary>
        /// The ScrollBars and BorderStyle setters here only store the value, unlike VCL, whose
        /// setters recreate the window so the new scroll bars or border appear.
        /// </summary>
        public StdCtrls.TScrollStyle ScrollBars { get => FScrollBars; set => FScrollBars = value; }
        public Forms.TBorderStyle BorderStyle { get => FBorderStyle; set => FBorderStyle = value; }
        public bool DefaultDrawing { get => FDefaultDrawing; set => FDefaultDrawing = value; }
        public TInplaceEdit InplaceEditor => FInplaceEdit;
        public int GridHeight { get { int h = 0; for (int i = 0; i < FRowCount; i++) h += get_RowHeights(i) + FGridLineWidth; return h; } }
        public int GridWidth { get { int w = 0; for (int i = 0; i < FColCount; i++) w += get_ColWidths(i) + FGridLineWidth; return w; } }

        // Current cell and scrolling.
        public int Col { get => FCurrent.X; set { if (value != FCurrent.X) FocusCell(value, FCurrent.Y, true); } }
        public int Row { get => FCurrent.Y; set { if (value != FCurrent.Y) FocusCell(FCurrent.X, value, true); } }
        public int LeftCol { get => FTopLeft.X; set { if (FTopLeft.X != value) MoveTopLeft(value, FTopLeft.Y); } }
        public int TopRow { get => FTopLeft.Y; set { if (FTopLeft.Y != value) MoveTopLeft(FTopLeft.X, value); } }
        public TGridRect Selection
        {
            get => new TGridRect { Left = global::System.Math.Min(FCurrent.X, FAnchor.X), Top = global::System.Math.Min(FCurrent.Y, FAnchor.Y), Right = global::System.Math.Max(FCurrent.X, FAnchor.X), Bottom = global::System.Math.Max(FCurrent.Y, FAnchor.Y) };
            set { FAnchor = value.TopLeft; MoveCurrent(value.Right, value.Bottom, false, true); }
        }
        public int VisibleRowCount { get { var info = new TGridDrawInfo(); CalcDrawInfo(ref info); return info.Vert.GridCellCount; } }

        protected internal virtual bool SelectCell(int ACol, int ARow) => true;
        protected internal void FocusCell(int ACol, int ARow, bool MoveAnchor) => MoveColRow(ACol, ARow, MoveAnchor, true);
        protected internal void MoveColRow(int ACol, int ARow, bool MoveAnchor, bool Show)
        {
            if (!SelectCell(ACol, ARow)) return;
            MoveCurrent(ACol, ARow, MoveAnchor, Show);
            UpdateEdit();
            Click();
        }
        void MoveCurrent(int ACol, int ARow, bool MoveAnchor, bool Show)
        {
            if (ACol < 0 || ARow < 0 || ACol >= FColCount || ARow >= FRowCount) throw new EInvalidGridOperation("Grid index out of range");
            FCurrent = new TGridCoord { X = ACol, Y = ARow };
            if (MoveAnchor || (FOptions & TGridOptions.goRangeSelect) == 0) FAnchor = FCurrent;
            if ((FOptions & TGridOptions.goRowSelect) != 0) FCurrent.X = FFixedCols;
            if (Show) ClampInView(FCurrent);
        }
        void ClampInView(TGridCoord Coord)
        {
            var info = new TGridDrawInfo();
            CalcDrawInfo(ref info);
            int left = FTopLeft.X, top = FTopLeft.Y;
            if (Coord.X < left) left = Coord.X;
            else if (Coord.X > info.Horz.LastFullVisibleCell) left = global::System.Math.Max(FFixedCols, left + Coord.X - info.Horz.LastFullVisibleCell);
            if (Coord.Y < top) top = Coord.Y;
            else if (Coord.Y > info.Vert.LastFullVisibleCell) top = global::System.Math.Max(FFixedRows, top + Coord.Y - info.Vert.LastFullVisibleCell);
            if (left != FTopLeft.X || top != FTopLeft.Y) MoveTopLeft(left, top);
        }
        protected internal void MoveTopLeft(int ALeft, int ATop)
        {
            FTopLeft = new TGridCoord { X = ALeft, Y = ATop };
            TopLeftChanged();
            InvalidateGrid();
        }
        protected internal virtual void TopLeftChanged() => UpdateEdit();
        protected internal virtual void ColumnMoved(int FromIndex, int ToIndex) => OnColumnMoved?.Invoke(this, FromIndex, ToIndex);
        protected internal virtual void TimedScroll(TGridScrollDirection Direction)
        {
            // Only gsdUp and gsdDown are handled in this stub, by moving the current row. gsdLeft
            // and gsdRight do nothing, unlike VCL, which also scrolls sideways while a mouse
            // selection is dragged past the grid's edge.
            if (Direction == TGridScrollDirection.gsdUp && FCurrent.Y > FFixedRows) MoveColRow(FCurrent.X, FCurrent.Y - 1, true, true);
            if (Direction == TGridScrollDirection.gsdDown && FCurrent.Y < FRowCount - 1) MoveColRow(FCurrent.X, FCurrent.Y + 1, true, true);
        }

        // Geometry.
        /// <summary>The widths and heights of the cells laid out in the client area.</summary>
        public void CalcDrawInfo(ref TGridDrawInfo DrawInfo)
        {
            CalcFixedInfo(ref DrawInfo);
            CalcAxis(ref DrawInfo.Horz, ClientWidth, FTopLeft.X, FColCount);
            CalcAxis(ref DrawInfo.Vert, ClientHeight, FTopLeft.Y, FRowCount);
        }
        public void CalcFixedInfo(ref TGridDrawInfo DrawInfo)
        {
            DrawInfo.Horz = FixedAxis(FFixedCols, get_ColWidths, (FOptions & (TGridOptions.goFixedVertLine | TGridOptions.goVertLine)) != 0 ? FGridLineWidth : 0);
            DrawInfo.Vert = FixedAxis(FFixedRows, get_RowHeights, (FOptions & (TGridOptions.goFixedHorzLine | TGridOptions.goHorzLine)) != 0 ? FGridLineWidth : 0);
        }
        static TGridAxisDrawInfo FixedAxis(int fixedCount, Func<int, int> extent, int line)
        {
            var a = new TGridAxisDrawInfo { EffectiveLineWidth = line, FixedCellCount = fixedCount, GetExtent = extent };
            for (int i = 0; i < fixedCount; i++) a.FixedBoundary += extent(i) + line;
            return a;
        }
        static void CalcAxis(ref TGridAxisDrawInfo a, int extentLimit, int first, int count)
        {
            a.GridExtent = extentLimit;
            a.FirstGridCell = first;
            a.GridBoundary = a.FixedBoundary;
            a.FullVisBoundary = a.FixedBoundary;
            a.LastFullVisibleCell = first;
            int i = first;
            for (; i < count; i++)
            {
                a.GridBoundary += a.GetExtent(i) + a.EffectiveLineWidth;
                if (a.GridBoundary > extentLimit) { a.GridBoundary = extentLimit; break; }
                a.FullVisBoundary = a.GridBoundary;
                a.LastFullVisibleCell = i;
            }
            a.GridCellCount = global::System.Math.Max(0, a.LastFullVisibleCell - first + 1);
        }
        static bool CellPos(ref TGridAxisDrawInfo a, int index, out int start, out int extent)
        {
            start = 0; extent = 0;
            if (index < a.FixedCellCount) { for (int i = 0; i < index; i++) start += a.GetExtent(i) + a.EffectiveLineWidth; }
            else
            {
                if (index < a.FirstGridCell) return false;
                start = a.FixedBoundary;
                for (int i = a.FirstGridCell; i < index; i++) start += a.GetExtent(i) + a.EffectiveLineWidth;
                if (start >= a.GridExtent) return false;
            }
            extent = a.GetExtent(index);
            return true;
        }
        /// <summary>The cell's rectangle in the client area; empty when it is not visible.</summary>
        public TRect CellRect(int ACol, int ARow) => BoxRect(ACol, ARow, ACol, ARow);
        public TRect BoxRect(int ALeft, int ATop, int ARight, int ABottom)
        {
            var info = new TGridDrawInfo();
            CalcDrawInfo(ref info);
            if (!CellPos(ref info.Horz, ALeft, out int x1, out _) || !CellPos(ref info.Vert, ATop, out int y1, out _)) return default;
            CellPos(ref info.Horz, ARight, out int x2, out int w2);
            CellPos(ref info.Vert, ABottom, out int y2, out int h2);
            return new TRect(x1, y1, global::System.Math.Min(x2 + w2, info.Horz.GridExtent), global::System.Math.Min(y2 + h2, info.Vert.GridExtent));
        }
        /// <summary>The cell under a client point; -1 where there is none.</summary>
        public TGridCoord MouseCoord(int X, int Y)
        {
            var info = new TGridDrawInfo();
            CalcDrawInfo(ref info);
            return new TGridCoord { X = AxisCell(ref info.Horz, X, FColCount), Y = AxisCell(ref info.Vert, Y, FRowCount) };
        }
        static int AxisCell(ref TGridAxisDrawInfo a, int pos, int count)
        {
            if (pos < 0) return -1;
            int start = 0;
            for (int i = 0; i < a.FixedCellCount; i++) { start += a.GetExtent(i) + a.EffectiveLineWidth; if (pos < start) return i; }
            for (int i = a.FirstGridCell; i < count; i++) { start += a.GetExtent(i) + a.EffectiveLineWidth; if (pos < start) return i; }
            return -1;
        }
        protected internal bool Sizing(int X, int Y)
        {
            TGridState state = TGridState.gsNormal;
            int index = 0, pos = 0, ofs = 0;
            var info = new TGridDrawInfo();
            CalcDrawInfo(ref info);
            CalcSizingState(X, Y, ref state, ref index, ref pos, ref ofs, ref info);
            return state != TGridState.gsNormal;
        }
        protected internal virtual void CalcSizingState(int X, int Y, ref TGridState State, ref int Index, ref int SizingPos, ref int SizingOfs, ref TGridDrawInfo FixedInfo)
        {
            State = TGridState.gsNormal;
            Index = -1;
            // This stub looks only for column sizing, on lines inside the fixed rows. VCL also
            // detects row sizing when goRowSizing is set, on lines inside the fixed columns, and
            // it handles the fixed lines too.
            if ((FOptions & TGridOptions.goColSizing) == 0 || Y >= FixedInfo.Vert.FixedBoundary) return;
            int line = FixedInfo.Horz.FixedBoundary;
            for (int i = FTopLeft.X; i < FColCount; i++)
            {
                line += get_ColWidths(i) + FixedInfo.Horz.EffectiveLineWidth;
                if (global::System.Math.Abs(X - line) <= 2) { State = TGridState.gsColSizing; Index = i; SizingPos = line; SizingOfs = line - X; return; }
            }
        }
        protected internal virtual bool BeginColumnDrag(ref int Origin, ref int Destination, TPoint MousePt) => true;
        protected internal virtual bool CheckColumnDrag(ref int Origin, ref int Destination, TPoint MousePt) => true;
        protected internal virtual bool EndColumnDrag(ref int Origin, ref int Destination, TPoint MousePt) => true;

        // Invalidation: the grid paints when asked, so these only keep the editor in place.
        public void InvalidateCell(int ACol, int ARow) { }
        /// <summary>
        /// InvalidateCell, InvalidateCol, InvalidateRow and InvalidateRect do nothing in this stub.
        /// VCL invalidates the screen area of that cell, column, row or rectangle. Here only
        /// InvalidateGrid makes the control repaint.
        /// </summary>
        public void InvalidateCol(int ACol) { }
        public void InvalidateRow(int ARow) { }
        public void InvalidateGrid() => Invalidate();
        public void InvalidateRect(TGridRect ARect) { }
        public void InvalidateEditor() { if (FInplaceEdit != null && FEditorMode) FInplaceEdit.UpdateContents(); }
        public void BeginUpdate() => FUpdateCount++;
        public void EndUpdate() { if (FUpdateCount > 0) FUpdateCount--; }
        protected internal void UpdateDesigner() { }

        // The editor.
        public bool EditorMode
        {
            get => FEditorMode;
            set
            {
                if (value == FEditorMode) return;
                if (value) ShowEditor();
                else if ((FOptions & TGridOptions.goAlwaysShowEditor) == 0) HideEditor();
            }
        }
        protected internal virtual TInplaceEdit CreateEditor() => new TInplaceEdit(this);
        protected internal virtual bool CanEditShow() => (FOptions & (TGridOptions.goRowSelect | TGridOptions.goEditing)) == TGridOptions.goEditing && (FEditorMode || (FOptions & TGridOptions.goAlwaysShowEditor) != 0) && (ComponentState & TComponentState.csDesigning) == 0;
        protected internal virtual bool CanEditModify() => true;
        protected internal virtual bool CanEditAcceptKey(char Key) => true;
        protected internal virtual bool CanGridAcceptKey(ushort Key, TShiftState Shift) => true;
        protected internal virtual string GetEditText(int ACol, int ARow) => "";
        protected internal virtual void SetEditText(int ACol, int ARow, string Value) { }
        protected internal virtual string GetEditMask(int ACol, int ARow) => "";
        protected internal virtual int GetEditLimit() => 0;
        protected internal virtual TEditStyle GetEditStyle(int ACol, int ARow) => TEditStyle.esSimple;
        /// <summary>Puts the editor over the current cell with the cell's text.</summary>
        public void ShowEditor()
        {
            FEditorMode = true;
            UpdateEdit();
        }
        public void HideEditor()
        {
            FEditorMode = false;
            HideEdit();
        }
        protected internal void HideEdit()
        {
            if (FInplaceEdit == null) return;
            try { UpdateText(); } finally { FInplaceEdit.Hide(); }
        }
        protected internal void UpdateText()
        {
            if (FInplaceEdit != null && FInplaceEdit.FVisible && (FOptions & TGridOptions.goEditing) != 0) SetEditText(FCurrent.X, FCurrent.Y, FInplaceEdit.FText);
        }
        protected internal void UpdateEdit()
        {
            if (!CanEditShow()) { if (FInplaceEdit != null) FInplaceEdit.Hide(); return; }
            if (FInplaceEdit == null)
            {
                FInplaceEdit = CreateEditor();
                FInplaceEdit.FGrid = this;
                FInplaceEdit.Parent = this;
            }
            FInplaceEdit.UpdateContents();
            TRect r = CellRect(FCurrent.X, FCurrent.Y);
            FInplaceEdit.Move(r);
            if (Focused()) FInplaceEdit.SetFocus();
        }

        // Keys and mouse.
        protected internal override void KeyDown(ref ushort Key, TShiftState Shift)
        {
            base.KeyDown(ref Key, Shift);
            if (Key == 0 || !CanGridAcceptKey(Key, Shift)) return;
            int col = FCurrent.X, row = FCurrent.Y;
            switch (Key)
            {
                case W.VK_UP: row--; break;
                case W.VK_DOWN: row++; break;
                case W.VK_LEFT: col--; break;
                case W.VK_RIGHT: col++; break;
                case W.VK_HOME: col = FFixedCols; break;
                case W.VK_END: col = FColCount - 1; break;
                case W.VK_PRIOR: row -= global::System.Math.Max(1, VisibleRowCount); break;
                case W.VK_NEXT: row += global::System.Math.Max(1, VisibleRowCount); break;
                case W.VK_TAB:
                    if ((FOptions & TGridOptions.goTabs) == 0) return;
                    col += (Shift & TShiftState.ssShift) != 0 ? -1 : 1;
                    break;
                case W.VK_F2: EditorMode = true; return;
                default: return;
            }
            col = Clamp(col, FFixedCols, FColCount - 1);
            row = Clamp(row, FFixedRows, FRowCount - 1);
            if (col != FCurrent.X || row != FCurrent.Y) FocusCell(col, row, (Shift & TShiftState.ssShift) == 0);
        }
        protected internal override void KeyPress(ref char Key)
        {
            base.KeyPress(ref Key);
            if ((FOptions & TGridOptions.goEditing) == 0) return;
            if (Key == '\r') { if (FEditorMode) HideEditor(); else ShowEditor(); Key = '\0'; return; }
            if (Key == '\x1b') { if (FEditorMode && (FOptions & TGridOptions.goAlwaysShowEditor) == 0) HideEditor(); Key = '\0'; return; }
            if (Key >= ' ' && !FEditorMode && CanEditModify())
            {
                ShowEditor();
                if (FInplaceEdit != null && FInplaceEdit.FVisible) { FInplaceEdit.SelectAll(); FInplaceEdit.Perform(M.WM_CHAR, Key, 0); }
                Key = '\0';
            }
        }
        protected internal override void MouseDown(TMouseButton Button, TShiftState Shift, int X, int Y)
        {
            base.MouseDown(Button, Shift, X, Y);
            if (Button != TMouseButton.mbLeft) return;
            TGridCoord cell = MouseCoord(X, Y);
            // A left click in this stub always moves both the current cell and the anchor,
            // whatever the Shift state. VCL instead extends the range selection on Shift-click
            // when goRangeSelect is set, starts column or row sizing and moving, and can show the
            // editor on a click.
            if (cell.X >= FFixedCols && cell.Y >= FFixedRows) FocusCell(cell.X, cell.Y, true);
        }
        [MessageMethod((int)M.WM_GETDLGCODE)]
        public override void WMGetDlgCode(ref TWMNoParams Message)
        {
            Message.Result = W.DLGC_WANTARROWS;
            if ((FOptions & TGridOptions.goRowSelect) == 0 && (FOptions & TGridOptions.goTabs) != 0) Message.Result |= W.DLGC_WANTTAB;
            if ((FOptions & TGridOptions.goEditing) != 0) Message.Result |= W.DLGC_WANTCHARS;
        }
        [MessageMethod((int)M.WM_SETFOCUS)]
        public override void WMSetFocus(ref TWMSetFocus Message)
        {
            base.WMSetFocus(ref Message);
            if (FInplaceEdit != null && FInplaceEdit.FVisible && FInplaceEdit.HandleAllocated() && Message.FocusedWnd != FInplaceEdit.FHandle) FInplaceEdit.SetFocus();
        }

        // Painting.
        protected internal virtual void DrawCell(int ACol, int ARow, TRect ARect, TGridDrawState AState) { }
        protected internal override void Paint()
        {
            var info = new TGridDrawInfo();
            CalcDrawInfo(ref info);
            Canvas.Brush.Color = FColor;
            Canvas.Brush.Style = TBrushStyle.bsSolid;
            Canvas.FillRect(ClientRect);
            TGridRect sel = Selection;
            for (int row = 0; row < FRowCount; row++)
            {
                if (row >= FFixedRows && row < FTopLeft.Y) continue;
                for (int col = 0; col < FColCount; col++)
                {
                    if (col >= FFixedCols && col < FTopLeft.X) continue;
                    TRect r = CellRect(col, row);
                    if (r.Right <= r.Left || r.Bottom <= r.Top) continue;
                    TGridDrawState state = 0;
                    if (col < FFixedCols || row < FFixedRows) state |= TGridDrawState.gdFixed;
                    else
                    {
                        if (col == FCurrent.X && row == FCurrent.Y) state |= TGridDrawState.gdFocused;
                        if (col >= sel.Left && col <= sel.Right && row >= sel.Top && row <= sel.Bottom) state |= TGridDrawState.gdSelected;
                    }
                    if (FDefaultDrawing || (state & TGridDrawState.gdFixed) != 0)
                    {
                        Canvas.Brush.Color = (state & TGridDrawState.gdFixed) != 0 ? FFixedColor : (state & TGridDrawState.gdSelected) != 0 && Focused() ? TColor.clHighlight : FColor;
                        Canvas.FillRect(r);
                    }
                    Canvas.Font = FFont;
                    DrawCell(col, row, r, state);
                    if ((state & TGridDrawState.gdFixed) != 0 && FCtl3D) { TRect e = r; W.DrawEdge(Canvas.Handle, ref e, 4, W.BF_RECT); }
                }
            }
            // Grid lines here are only horizontal, drawn in silver with the pen's own width. VCL
            // draws both vertical and horizontal lines according to the line options and
            // GridLineWidth.
            Canvas.Pen.Color = TColor.clSilver;
            for (int row = FTopLeft.Y; row < FRowCount; row++)
            {
                TRect r = CellRect(FFixedCols, row);
                if (r.Bottom == 0) break;
                Canvas.MoveTo(0, r.Bottom); Canvas.LineTo(info.Horz.GridBoundary, r.Bottom);
            }
            if (FInplaceEdit != null && FInplaceEdit.FVisible)
                FInplaceEdit.PaintTo(W.CanvasOf(Canvas.Handle), FInplaceEdit.FLeft, FInplaceEdit.FTop);
        }
    }

    public partial class TDrawGrid : TCustomGrid
    {
        public TSetEditEvent OnSetEditText;
        public TSelectCellEvent OnSelectCell;
        public TDrawGrid(Component AOwner) : base(AOwner) { }
        protected internal override bool SelectCell(int ACol, int ARow) { bool can = true; OnSelectCell?.Invoke(this, ACol, ARow, ref can); return can; }
        protected internal override void SetEditText(int ACol, int ARow, string Value) => OnSetEditText?.Invoke(this, ACol, ARow, Value);
    }

    public partial class TStringGrid : TDrawGrid
    {
        readonly Dictionary<(int, int), string> cells = new Dictionary<(int, int), string>();
        readonly Dictionary<(int, int), object> objects = new Dictionary<(int, int), object>();
        public TStringGrid(Component AOwner) : base(AOwner) { }
        public object get_Objects(int ACol, int ARow) => objects.TryGetValue((ACol, ARow), out object o) ? o : null;
        public void set_Objects(int ACol, int ARow, object Value) => objects[(ACol, ARow)] = Value;
        public string get_Cells(int ACol, int ARow) => cells.TryGetValue((ACol, ARow), out string s) ? s : "";
        public void set_Cells(int ACol, int ARow, string Value) => cells[(ACol, ARow)] = Value;
        protected internal override string GetEditText(int ACol, int ARow) => get_Cells(ACol, ARow);
        protected internal override void SetEditText(int ACol, int ARow, string Value) { set_Cells(ACol, ARow, Value); base.SetEditText(ACol, ARow, Value); }
        protected internal override void DrawCell(int ACol, int ARow, TRect ARect, TGridDrawState AState)
        {
            // The text is drawn whatever DefaultDrawing is. In VCL, TStringGrid draws the cell
            // text only when DefaultDrawing is true.
            Canvas.TextRect(ARect, ARect.Left + 2, ARect.Top + 2, get_Cells(ACol, ARow));
            base.DrawCell(ACol, ARow, ARect, AState);
        }
    }

    public partial class Unit { }
}
