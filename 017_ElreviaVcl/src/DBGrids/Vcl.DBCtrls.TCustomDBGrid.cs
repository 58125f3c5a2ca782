/*
 * Implements a data-aware grid that shows the records buffered by a TGridDataLink as rows and the
 * TColumn collection as columns, with optional title rows on top and an optional indicator column
 * at the left. Two offsets, FTitleOffset and FIndicatorOffset, convert grid cells to data rows and
 * column indices, and most drawing, editing and mouse code applies them before anything else.
 * Layout changes are batched through the nested FUpdateLock and FLayoutLock counters: the
 * outermost EndLayout runs InternalLayout, and DeferLayout posts message 0x464 so CMDeferLayout
 * can retry once the locks are free. Keyboard, mouse and scroll-bar input move the dataset through
 * the data link. The bookmark list holds the multi-row selection, and FEditText carries the
 * in-place editor's text back to the selected field.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Vcl;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Grids;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.Math;
using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.MConnect;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Variants;

namespace Elrevia.Vcl
{
    namespace DBGrids
    {
        /// <summary>Class TCustomDBGrid</summary>
        public partial class TCustomDBGrid : TCustomGrid
        {
            /// <summary>
            /// Image list drawn in the indicator column; DrawCell picks image index 0 to 4 from the
            /// dataset state and whether the drawn row is multi-selected, and sets its background
            /// to FixedColor before each draw.
            /// </summary>
            internal TImageList FIndicators;
            /// <summary>
            /// Font used for title captions when no column sets row 0's height, and the font that
            /// CMParentFontChanged copies the grid font into; SetTitleFont assigns into this object
            /// rather than replacing it, and Destroy frees it.
            /// </summary>
            internal TFont FTitleFont;
            internal bool FReadOnly;
            /// <summary>
            /// IME name and mode recorded in CreateWnd; SetIme restores these before applying the
            /// selected column's own IME settings, so one column's settings never carry over to the
            /// next.
            /// </summary>
            internal string FOriginalImeName;
            internal TImeMode FOriginalImeMode;
            internal bool FUserChange;
            /// <summary>
            /// Set by the escape key only when the locale's primary language ID is 0x12, and
            /// cleared on every KeyPress; RecordChanged reads it to decide whether the editor is
            /// refreshed under that locale.
            /// </summary>
            internal bool FIsEscKey;
            internal bool FLayoutFromDataset;
            internal TDBGridOptions FOptions;
            /// <summary>
            /// Number of title rows at the top: 0 without dgTitles, otherwise 1, or for object-view
            /// datasets one more than the deepest showing column. Adding it to a data row gives the
            /// grid row, and UpdateRowCount uses it as FixedRows.
            /// </summary>
            internal byte FTitleOffset;
            /// <summary>
            /// 1 when dgIndicator is set, else 0; RawToDataColumn subtracts it and DataToRawColumn
            /// adds it, so with an indicator grid column 1 is Columns[0].
            /// </summary>
            internal byte FIndicatorOffset;
            /// <summary>
            /// Nesting counters: FUpdateLock counts BeginUpdate calls and FLayoutLock counts
            /// BeginLayout calls. Both are bytes, and only the outermost EndLayout (FLayoutLock
            /// equal to 1) runs InternalLayout.
            /// </summary>
            internal byte FUpdateLock;
            internal byte FLayoutLock;
            internal bool FInColExit;
            internal bool FDefaultDrawing;
            /// <summary>
            /// True while CMParentFontChanged copies the grid font into the title font, so
            /// TitleFontChanged does not treat that copy as a user change and clear ParentFont.
            /// </summary>
            internal bool FSelfChangingTitleFont;
            /// <summary>
            /// True once a shift-extended selection has an anchor stored in FSelectionAnchor;
            /// ClearSelection and every left click in multi-select mode reset it, so the next shift
            /// move starts a new range.
            /// </summary>
            internal bool FSelecting;
            /// <summary>
            /// Grid row, title rows included, of the active record as last painted in the indicator
            /// column; EditingChanged and Scroll repaint that row to update or erase its indicator
            /// image.
            /// </summary>
            internal int FSelRow;
            internal TGridDataLink FDataLink;
            internal TNotifyEvent FOnColEnter;
            internal TNotifyEvent FOnColExit;
            internal TDrawDataCellEvent FOnDrawDataCell;
            internal TDrawColumnCellEvent FOnDrawColumnCell;
            /// <summary>
            /// Text of the in-place editor: GetEditText fills it from the field, SetEditText from
            /// the editor, UpdateData writes it to the selected field, and RecordChanged and
            /// UpdateActive compare the field text against it.
            /// </summary>
            internal string FEditText;
            /// <summary>
            /// Columns whose Showing flag is true, rebuilt from scratch by every InternalLayout
            /// pass.
            /// </summary>
            internal TList FVisibleColumns;
            /// <summary>
            /// Bookmarks of the multi-selected rows; cleared when the data source changes and when
            /// dgMultiSelect is switched off, since the bookmarks only make sense for the dataset
            /// they came from.
            /// </summary>
            internal TBookmarkList FBookmarks;
            /// <summary>
            /// Bookmark of the row where a shift-extended selection began; DoSelection compares the
            /// current row against it to decide whether a move grows or shrinks the range.
            /// </summary>
            internal string FSelectionAnchor;
            internal TNotifyEvent FOnEditButtonClick;
            internal TMovedEvent FOnColumnMoved;
            internal TDBGridClickEvent FOnCellClick;
            internal TDBGridClickEvent FOnTitleClick;
            /// <summary>
            /// Column group being dragged in an object-view dataset: set by BeginColumnDrag, read
            /// by CheckColumnDrag to keep the drop inside the same parent, and cleared by
            /// EndColumnDrag.
            /// </summary>
            internal TColumn FDragCol;
            /// <summary>Field TCustomDBGrid.FUpdateFields</summary>
            protected internal bool FUpdateFields;
            /// <summary>Field TCustomDBGrid.FAcquireFocus</summary>
            protected internal bool FAcquireFocus;
            /// <summary>
            /// Runs the class constructor of DBGrids.Unit before this type is first used, so that
            /// unit's static setup has always happened before any grid member runs.
            /// </summary>
            static TCustomDBGrid() => RuntimeHelpers.RunClassConstructor(typeof(DBGrids.Unit).TypeHandle);

            /// <summary>
            /// True when multi-select is on, the link is active and the dataset's current bookmark
            /// is in the selected list. DrawCell sets the link's ActiveRecord to the row being
            /// painted before calling this, so the bookmark tested is that row's, not the user's
            /// current row.
            /// </summary>
            private static bool RowIsMultiSelected([In] TCustomDBGrid grid)
            {
                int index = 0;
                return (grid.Options & TDBGridOptions.dgMultiSelect) != 0 && grid.DataLink.Active &&
                       grid.FBookmarks.Find(grid.DataLink.DataSource.DataSet.Bookmark, ref index);
            }

            /// <summary>
            /// Paints one title cell for column at title row ARow. CalcTitleRect finds the ancestor
            /// column that owns that row; with none the cell is only filled, otherwise the
            /// ancestor's caption, an optional expand button and raised edges are drawn across the
            /// whole merged span, and gdFixed is removed from state.
            /// </summary>
            private static void DrawTitleCell([In] ref CellDrawInfo frame, [In] TCustomDBGrid grid, int ACol, int ARow, TColumn column,
                ref TGridDrawState state)
            {
                TColumnTitle title;
                bool rightToLeft;
                TColumn masterCol = null;
                TRect titleRect, textRect, buttonRect;
                int value;
                titleRect = grid.CalcTitleRect(column, ARow, ref masterCol);
                if (masterCol == null) grid.Canvas.FillRect(frame.ARect);
                else
                {
                    grid.Canvas.Font = masterCol.Title.Font;
                    grid.Canvas.Brush.Color = masterCol.Title.Color;
                    // With both column and row lines, the title rect shrinks by one pixel on each
                    // side to leave room for the edges drawn at the end of this branch, where it
                    // is inflated back.
                    if ((grid.Options & (TDBGridOptions.dgColLines | TDBGridOptions.dgRowLines)) ==
                        (TDBGridOptions.dgColLines | TDBGridOptions.dgRowLines))
                        _ = Windows.Unit.InflateRect(ref titleRect, -1, -1);
                    textRect = titleRect;
                    // Button width is read from system metric 21; the button is drawn only when
                    // the title is wider than that and the ancestor column is expandable, and the
                    // caption area then loses that many pixels on the right.
                    value = Windows.Unit.GetSystemMetrics(21);
                    if (textRect.Right - textRect.Left > value && masterCol.Expandable)
                    {
                        textRect.Right = textRect.Right - value;
                        buttonRect = titleRect;
                        buttonRect.Left = textRect.Right;
                        // The device context is saved so the clip rectangle set below is undone in
                        // finally even if drawing throws; value is reused here to hold the
                        // saved-context index passed to RestoreDC.
                        value = Windows.Unit.SaveDC(grid.Canvas.Handle);
                        try
                        {
                            grid.Canvas.FillRect(buttonRect);
                            // Clipping is set one pixel inside the button, then the rect is
                            // inflated back, so the frame control draws at full size but its
                            // outermost pixel ring is clipped away.
                            _ = Windows.Unit.InflateRect(ref buttonRect, -1, -1);
                            Windows.Unit.IntersectClipRect(grid.Canvas.Handle, buttonRect.Left, buttonRect.Top, buttonRect.Right, buttonRect.Bottom);
                            _ = Windows.Unit.InflateRect(ref buttonRect, 1, 1);
                            rightToLeft = grid.Canvas.CanvasOrientation == TCanvasOrientation.coRightToLeft;
                            // On a right-to-left canvas the right edge is pushed out by the button
                            // width plus 4 pixels, which shifts the drawn glyph relative to the
                            // clip region.
                            if (rightToLeft) buttonRect.Right = buttonRect.Right + (Windows.Unit.GetSystemMetrics(21) + 4);
                            // TitleButtonStates.Flags is indexed first by right-to-left
                            // orientation and then by expanded state; the chosen entry is combined
                            // with 0x4000 for the frame-control call.
                            _ = Windows.Unit.DrawFrameControl(grid.Canvas.Handle, ref buttonRect, 3u,
                                (uint)(TitleButtonStates.Flags[rightToLeft ? 1 : 0, masterCol.Expanded ? 1 : 0] | 0x4000));
                        }
                        finally
                        {
                            _ = Windows.Unit.RestoreDC(grid.Canvas.Handle, value);
                        }
                    }

                    title = masterCol.Title;
                    Unit.DrawAlignedText(grid.Canvas, textRect, frame.FrameOffs, frame.FrameOffs, title.Caption, title.Alignment, grid.IsRightToLeft());
                    if ((grid.Options & (TDBGridOptions.dgColLines | TDBGridOptions.dgRowLines)) ==
                        (TDBGridOptions.dgColLines | TDBGridOptions.dgRowLines))
                    {
                        _ = Windows.Unit.InflateRect(ref titleRect, 1, 1);
                        _ = Windows.Unit.DrawEdge(grid.Canvas.Handle, ref titleRect, 4u, (uint)(12 | 0x0008));
                        _ = Windows.Unit.DrawEdge(grid.Canvas.Handle, ref titleRect, 4u, 3u);
                    }

                    // State is passed by reference from DrawCell; clearing gdFixed makes DrawCell
                    // skip its own fixed-cell edge drawing, because the merged title already drew
                    // its edges above.
                    state = state & ~TGridDrawState.gdFixed;
                }
            }

            /// <summary>Method TCustomDBGrid.ClearSelection</summary>
            private static void ClearSelection([In] TCustomDBGrid grid)
            {
                // Does nothing outside multi-select mode, so the keys and moves that call it leave
                // the bookmark list untouched there; inside it, both the bookmarks and the
                // shift-selection state are reset.
                if ((grid.Options & TDBGridOptions.dgMultiSelect) != 0)
                {
                    grid.FBookmarks.Clear();
                    grid.FSelecting = false;
                }
            }

            /// <summary>Method TCustomDBGrid.DoSelection</summary>
            private static void DoSelection([In] ref ShiftStateHolder state, [In] TCustomDBGrid grid, bool select, int direction)
            {
                bool addAfter = false;
                grid.BeginUpdate();
                try
                {
                    if ((grid.Options & TDBGridOptions.dgMultiSelect) != 0 && grid.FDataLink.Active)
                    {
                        // A move without select or without Shift drops the whole multi-selection
                        // before moving.
                        if (select && (state.Shift & TShiftState.ssShift) != 0)
                        {
                            if (!grid.FSelecting)
                            {
                                // First shift move: the starting row becomes the anchor and is
                                // selected, and addAfter makes the row reached after MoveBy
                                // selected too.
                                grid.FSelectionAnchor = grid.FBookmarks.CurrentRow();
                                grid.FBookmarks.CurrentRowSelected = true;
                                grid.FSelecting = true;
                                addAfter = true;
                            }
                            else
                            {
                                TBookmarkList bookmarks = grid.FBookmarks;
                                // Compare gives the order of the current row against the anchor.
                                // Moving down (direction 1) from a row above the anchor gives -1,
                                // equal to -direction, so the range shrinks: the current row is
                                // deselected and the next is not added. Any other result grows the
                                // range.
                                addAfter = bookmarks.Compare(bookmarks.CurrentRow(), grid.FSelectionAnchor) != -direction;
                                if (!addAfter) bookmarks.CurrentRowSelected = false;
                            }
                        }
                        else
                            ClearSelection(grid);
                    }

                    // The move comes after the selection bookkeeping, so CurrentRowSelected above
                    // applies to the row being left and the one below to the row arrived at.
                    grid.FDataLink.MoveBy(direction);
                    if (addAfter) grid.FBookmarks.CurrentRowSelected = true;
                }
                finally
                {
                    grid.EndUpdate();
                }
            }

            /// <summary>Method TCustomDBGrid.NextRow</summary>
            private static void NextRow([In] ref ShiftStateHolder state, [In] TCustomDBGrid grid, bool select)
            {
                // An unmodified inserted row outside a data update is treated as a placeholder: at
                // Eof the down move is ignored and the row stays, otherwise the insert is
                // cancelled instead of moving.
                TDataSet dataSet = grid.FDataLink.DataSet;
                if (dataSet.State == TDataSetState.dsInsert && !dataSet.Modified && !grid.FDataLink.FInUpdateData)
                {
                    if (grid.FDataLink.Eof) return;
                    dataSet.Cancel();
                }
                else
                    DoSelection(ref state, grid, select, 1);

                // Reaching Eof on a writable dataset, with the grid writable and dgEditing set,
                // appends a new row, so pressing down on the last record starts an insert; this
                // check also runs after the cancel branch above.
                if (grid.FDataLink.Eof && dataSet.CanModify && !grid.ReadOnly && (grid.Options & TDBGridOptions.dgEditing) != 0)
                    dataSet.Append();
            }

            /// <summary>Method TCustomDBGrid.PriorRow</summary>
            private static void PriorRow([In] ref ShiftStateHolder state, [In] TCustomDBGrid grid, bool select)
            {
                // Moving up from an untouched inserted row at Eof cancels the insert instead of
                // moving, which removes the placeholder that NextRow appended; any other case is
                // an ordinary shift-aware move up.
                TDataSet dataSet = grid.FDataLink.DataSet;
                if (dataSet.State == TDataSetState.dsInsert && !dataSet.Modified && grid.FDataLink.Eof && !grid.FDataLink.FInUpdateData)
                    dataSet.Cancel();
                else
                    DoSelection(ref state, grid, select, -1);
            }

            /// <summary>Method TCustomDBGrid.Tab</summary>
            private static void Tab([In] ref ShiftStateHolder state, [In] TCustomDBGrid grid, bool goForward)
            {
                // Steps the column one at a time in the chosen direction, wrapping to the next or
                // prior record at either end, until a column with a tab stop is found; all of it
                // runs inside an update lock.
                int col = grid.Col;
                int startCol = col;
                grid.BeginUpdate();
                try
                {
                    do
                    {
                        if (goForward) col++;
                        else col--;
                        if (col >= grid.ColCount)
                        {
                            NextRow(ref state, grid, false);
                            // Past the last grid column: the next record becomes current (possibly
                            // appending one) and the search restarts at the first data column.
                            col = grid.FIndicatorOffset;
                        }
                        else if (col < grid.FIndicatorOffset)
                        {
                            PriorRow(ref state, grid, false);
                            // Before the first data column: the prior record becomes current and
                            // the search wraps to the end; with an indicator (offset 1) and
                            // ColCount 5 this yields column 4, the last data column.
                            col = grid.ColCount - grid.FIndicatorOffset;
                        }

                        // Coming back to the start column ends the search without moving;
                        // returning here still runs EndUpdate in finally.
                        if (col == startCol) return;
                    } while (!grid.get_TabStops(col));

                    grid.MoveCol(col, 0);
                }
                finally
                {
                    grid.EndUpdate();
                }
            }

            /// <summary>Method TCustomDBGrid.DeletePrompt</summary>
            private static bool DeletePrompt([In] TCustomDBGrid grid)
            {
                // The plural question is chosen when more than one row is bookmarked. The result
                // is false only when dgConfirmDelete is set and the dialog returns 2; without that
                // option deletion always proceeds unasked.
                string message;
                if (grid.FBookmarks.Count > 1)
                    message = Elrevia.Delphi.System.Unit.LoadResString(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SDeleteMultipleRecordsQuestion");
                else
                    message = Elrevia.Delphi.System.Unit.LoadResString(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SDeleteRecordQuestion");
                return !((grid.Options & TDBGridOptions.dgConfirmDelete) != 0 &&
                         Dialogs.Unit.MessageDlg(message, TMsgDlgType.mtConfirmation, TMsgDlgButtons.mbOK | TMsgDlgButtons.mbCancel, 0) == 2);
            }

            /// <summary>Method TCustomDBGrid.CheckForPassthroughs</summary>
            private static void CheckForPassthroughs([In] TCustomDBGrid grid)
            {
                // If any non-stored column comes before a stored one, all non-stored columns are
                // freed: [non-stored, stored] frees the first, while [stored, non-stored] or only
                // non-stored columns free nothing.
                bool seenPassthrough = false;
                for (int i = 0; i <= grid.FColumns.Count - 1; i += 1)
                    if (!grid.FColumns[i].IsStored) seenPassthrough = true;
                    else if (seenPassthrough)
                    {
                        // Freeing walks from the last index down, so the lower indices still to be
                        // visited keep their places even if freeing a column removes it from the
                        // collection.
                        for (int j = grid.FColumns.Count - 1; j >= 0; j -= 1)
                        {
                            TColumn column = grid.FColumns[j];
                            if (!column.IsStored) column.Free();
                        }

                        // One freeing pass handles every non-stored column, so the outer scan
                        // stops.
                        break;
                    }
            }

            /// <summary>Method TCustomDBGrid.MeasureTitleHeights</summary>
            private static void MeasureTitleHeights([In] TCustomDBGrid grid)
            {
                // Without a window handle the canvas borrows the screen DC from GetDC(0) so text
                // can be measured; finally detaches it from the canvas before releasing it.
                bool noHandle = !grid.HandleAllocated();
                if (noHandle) grid.Canvas.Handle = Windows.Unit.GetDC(0u);
                try
                {
                    grid.Canvas.Font = grid.Font;
                    // Data row height is the height of sample text plus 3, plus the grid line
                    // width when row lines are drawn: a text height of 13 with a 1-pixel line
                    // gives 17.
                    int rowHeight = grid.Canvas.TextHeight("Wg") + 3;
                    if ((grid.Options & TDBGridOptions.dgRowLines) != 0) rowHeight += grid.GridLineWidth;
                    grid.DefaultRowHeight = rowHeight;
                    int buttonHeight = Windows.Unit.GetSystemMetrics(3);
                    if ((grid.Options & TDBGridOptions.dgTitles) != 0)
                    {
                        // One slot per title row plus a spare at the end: the final loop sets rows
                        // 0 to length-2, so with FTitleOffset 2 the array has 3 entries and rows 0
                        // and 1 get heights.
                        int[] heights = new int[grid.FTitleOffset + 1];
                        for (int i = 0; i <= grid.FColumns.Count - 1; i += 1)
                        {
                            grid.Canvas.Font = grid.FColumns[i].Title.Font;
                            int depth = grid.FColumns[i].Depth();
                            // Columns deeper than the array are skipped. Each row takes the
                            // tallest title text among columns at that depth, and an expandable
                            // column raises its row to the system metric 3 height when that is
                            // taller.
                            if (depth <= heights.Length - 1)
                            {
                                int height = grid.Canvas.TextHeight("Wg") + 4;
                                if (grid.FColumns[i].Expandable && buttonHeight > height) height = buttonHeight;
                                heights[depth] = global::System.Math.Max(height, heights[depth]);
                            }
                        }

                        // If no column set row 0, for example when there are no columns, the
                        // grid's title font alone sizes it.
                        if (heights[0] == 0)
                        {
                            grid.Canvas.Font = grid.FTitleFont;
                            heights[0] = grid.Canvas.TextHeight("Wg") + 4;
                        }

                        for (int i = 0; i <= heights.Length - 2; i += 1) grid.set_RowHeights(i, heights[i]);
                    }
                }
                finally
                {
                    if (noHandle)
                    {
                        uint dc = grid.Canvas.Handle;
                        // The canvas handle is zeroed before ReleaseDC, so the canvas never keeps
                        // a DC that has already been released.
                        grid.Canvas.Handle = 0u;
                        Windows.Unit.ReleaseDC(0u, dc);
                    }
                }
            }

            /// <summary>Method TCustomDBGrid.AcquireFocus</summary>
            internal bool AcquireFocus()
            {
                // True without trying when FAcquireFocus is off, the grid cannot take focus or it
                // is at design time; otherwise true only if SetFocus left the grid or its in-place
                // editor focused. MouseDown and WMVScroll stop when this returns false.
                bool result = true;
                if (FAcquireFocus && CanFocus() && (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
                {
                    SetFocus();
                    result = Focused() || (InplaceEditor != null && InplaceEditor.Focused());
                }

                return result;
            }

            /// <summary>Method TCustomDBGrid.DataChanged</summary>
            internal void DataChanged()
            {
                // Without a handle nothing is done here. With one, row count, scroll bar, current
                // row and editor are refreshed in that order, then the window is validated and the
                // whole grid invalidated so it repaints once.
                if (HandleAllocated())
                {
                    UpdateRowCount();
                    UpdateScrollBar();
                    UpdateActive();
                    InvalidateEditor();
                    Windows.Unit.ValidateRect(Handle, IntPtr.Zero);
                    Invalidate();
                }
            }

            /// <summary>Method TCustomDBGrid.EditingChanged</summary>
            internal void EditingChanged()
            {
                // Repaints only the indicator cell of FSelRow, where DrawCell shows the edit or
                // insert image, and only when the indicator column exists.
                if ((Options & TDBGridOptions.dgIndicator) != 0) InvalidateCell(0, FSelRow);
            }

            /// <summary>Method TCustomDBGrid.GetDataSource</summary>
            internal TDataSource GetDataSource() => FDataLink.DataSource;

            /// <summary>Method TCustomDBGrid.GetFieldCount</summary>
            internal int GetFieldCount() => FDataLink.FieldCount;

            /// <summary>Method TCustomDBGrid.GetSelectedField</summary>
            internal TField GetSelectedField()
            {
                // SelectedIndex is -1 when Col is the indicator column (Col 0 with offset 1); that
                // column has no TColumn, so null is returned.
                int index = SelectedIndex;
                if (index != -1) return Columns[index].Field;
                return null;
            }

            /// <summary>Method TCustomDBGrid.GetSelectedIndex</summary>
            internal int GetSelectedIndex() => RawToDataColumn(Col);

            /// <summary>Method TCustomDBGrid.InternalLayout</summary>
            internal void InternalLayout()
            {
                // Skipped while loading or destroying; Loaded calls LayoutChanged later. The steps
                // run in a fixed order: the indicator offset is reset before field mapping and
                // column counts use it, and FTitleOffset is computed before row counts and
                // heights.
                if ((TComponentHelper.get_ComponentState(this) & (TComponentState.csLoading | TComponentState.csDestroying)) == 0)
                {
                    // Calls ProcessQuitMessage with the handle and 0x464, the message number
                    // CMDeferLayout handles, before the layout work.
                    if (HandleAllocated()) Unit.ProcessQuitMessage(Handle, 0x464);
                    CheckForPassthroughs(this);
                    FIndicatorOffset = 0;
                    if ((Options & TDBGridOptions.dgIndicator) != 0) FIndicatorOffset++;
                    FDataLink.ClearMapping();
                    // The mapping is always cleared, and rebuilt only while the link is active, so
                    // no stale field mapping survives deactivation.
                    if (FDataLink.Active) DefineFieldMap();
                    // Double buffering is switched on only when the dataset exists and uses
                    // ObjectView.
                    DoubleBuffered = FDataLink.DataSet != null && FDataLink.DataSet.ObjectView;
                    ResetColumnFieldBindings(this);
                    FVisibleColumns.Clear();
                    for (int i = 0; i <= FColumns.Count - 1; i += 1)
                        if (FColumns[i].Showing) FVisibleColumns.Add(FColumns[i]);
                    // Every column gets a grid column, showing or not, plus the indicator column,
                    // which is also the only fixed column; 3 columns with an indicator give
                    // ColCount 4 and FixedCols 1.
                    ColCount = FColumns.Count + FIndicatorOffset;
                    FixedCols = FIndicatorOffset;
                    FTitleOffset = 0;
                    if ((Options & TDBGridOptions.dgTitles) != 0)
                    {
                        FTitleOffset = 1;
                        if (FDataLink != null && FDataLink.DataSet != null && FDataLink.DataSet.ObjectView)
                            for (int i = 0; i <= FColumns.Count - 1; i += 1)
                                if (FColumns[i].Showing)
                                {
                                    int depth = FColumns[i].Depth();
                                    // Each showing column's depth can add title rows: a column at
                                    // depth 2 raises FTitleOffset to 3.
                                    if (depth >= FTitleOffset) FTitleOffset = (byte)(depth + 1);
                                }
                    }

                    // UpdateRowCount uses the new FTitleOffset as FixedRows, MeasureTitleHeights
                    // then sizes those rows, and UpdateActive moves to the active record
                    // afterwards.
                    UpdateRowCount();
                    MeasureTitleHeights(this);
                    SetColumnAttributes();
                    UpdateActive();
                    Invalidate();
                }
            }

            /// <summary>Method TCustomDBGrid.PtInExpandButton</summary>
            internal bool PtInExpandButton(int X, int Y, ref TColumn MasterCol)
            {
                // MasterCol is reset to null so callers see null unless the point lies on a title
                // row of an active grid inside the data columns.
                MasterCol = null;
                bool result = false;
                TGridCoord cell = MouseCoord(X, Y);
                if (cell.Y < FTitleOffset && FDataLink.Active && cell.X >= FIndicatorOffset && RawToDataColumn(cell.X) < Columns.Count)
                {
                    TRect rect = CalcTitleRect(Columns[RawToDataColumn(cell.X)], cell.Y, ref MasterCol);
                    // The button strip is the last system-metric-21 pixels of the merged title, or
                    // the first ones under right-to-left alignment; the point hits only if that
                    // title's owner column is expandable.
                    if (!UseRightToLeftAlignment()) rect.Left = rect.Right - Windows.Unit.GetSystemMetrics(21);
                    else rect.Right = rect.Left + Windows.Unit.GetSystemMetrics(21);
                    result = MasterCol.Expandable && Types.Unit.PtInRect(rect, Types.Unit.Point(X, Y));
                }

                return result;
            }

            /// <summary>Method TCustomDBGrid.ReadColumns</summary>
            internal void ReadColumns(TReader Reader)
            {
                // Existing columns are cleared before reading, so the stored collection fully
                // replaces them rather than being added.
                Columns.Clear();
                Reader.ReadValue();
                Reader.ReadCollection(Columns);
            }

            /// <summary>Method TCustomDBGrid.RecordChanged</summary>
            internal void RecordChanged(TField Field)
            {
                if (HandleAllocated())
                {
                    // A null Field means the whole record changed and the grid is repainted;
                    // otherwise only grid columns bound to that field are repainted.
                    if (Field == null) Invalidate();
                    else
                        for (int i = 0; i <= Columns.Count - 1; i += 1)
                            if (object.Equals(Columns[i].Field, Field)) InvalidateCol(DataToRawColumn(i));

                    // If the selected field is affected and its text now differs from FEditText,
                    // the editor is refreshed and its text deselected; under primary language ID
                    // 0x12 this only happens after escape set FIsEscKey.
                    TField selected = SelectedField;
                    if (Field == null || object.Equals(selected, Field))
                        if (selected != null && string.CompareOrdinal(selected.Text ?? "", FEditText ?? "") != 0)
                            if (SysUtils.Unit.SysLocale.PriLangID != 0x12 || FIsEscKey)
                            {
                                InvalidateEditor();
                                if (InplaceEditor != null) InplaceEditor.Deselect();
                            }
                }
            }

            /// <summary>Method TCustomDBGrid.SetIme</summary>
            internal void SetIme()
            {
                // Runs only for Far East locales with at least one column. The originals from
                // CreateWnd are restored first, then the selected column's stored IME values
                // override them and are copied to the in-place editor.
                if (SysUtils.Unit.SysLocale.FarEast && Columns.Count != 0)
                {
                    ImeName = FOriginalImeName;
                    ImeMode = FOriginalImeMode;
                    // Columns[SelectedIndex] assumes the current grid column is a data column.
                    TColumn column = Columns[SelectedIndex];
                    if (column.IsImeNameStored()) ImeName = column.ImeName;
                    if (column.IsImeModeStored()) ImeMode = column.ImeMode;
                    if (InplaceEditor != null)
                    {
                        (InplaceEditor as TDBGridInplaceEdit).ImeName = ImeName;
                        (InplaceEditor as TDBGridInplaceEdit).ImeMode = ImeMode;
                    }
                }
            }

            /// <summary>Method TCustomDBGrid.SetColumns</summary>
            internal void SetColumns(TDBGridColumns Value) => Columns.Assign(Value);

            /// <summary>Method TCustomDBGrid.SetDataSource</summary>
            internal void SetDataSource(TDataSource Value)
            {
                // Setting the same source again does nothing. A unidirectional dataset raises
                // DatabaseError before the bookmarks or link are touched.
                if (!object.Equals(Value, FDataLink.DataSource))
                {
                    if (Value != null && Value.DataSet != null && Value.DataSet.IsUniDirectional)
                        Db.Unit.DatabaseError(
                            Elrevia.Delphi.System.Unit.LoadResString(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SDataSetUnidirectional"),
                            null);
                    // Bookmarks belong to the old dataset, so they are dropped before the link
                    // switches.
                    FBookmarks.Clear();
                    FDataLink.DataSource = Value;
                    // FreeNotification makes the source report its removal, and Notification then
                    // sets DataSource to null.
                    Value?.FreeNotification(this);
                }
            }

            /// <summary>Method TCustomDBGrid.SetOptions</summary>
            internal void SetOptions(TDBGridOptions Value)
            {
                // Unchanged options are ignored. Each grid option is translated to base grid
                // options, and dgRowSelect also removes dgEditing and dgAlwaysShowEditor from the
                // value stored, so row select never edits.
                if (FOptions != Value)
                {
                    TGridOptions gridOptions = 0;
                    if ((Value & TDBGridOptions.dgColLines) != 0) gridOptions |= TGridOptions.goFixedVertLine | TGridOptions.goVertLine;
                    if ((Value & TDBGridOptions.dgRowLines) != 0) gridOptions |= TGridOptions.goFixedHorzLine | TGridOptions.goHorzLine;
                    if ((Value & TDBGridOptions.dgColumnResize) != 0) gridOptions |= TGridOptions.goColSizing | TGridOptions.goColMoving;
                    if ((Value & TDBGridOptions.dgTabs) != 0) gridOptions |= TGridOptions.goTabs;
                    if ((Value & TDBGridOptions.dgRowSelect) != 0)
                    {
                        gridOptions |= TGridOptions.goRowSelect;
                        Value &= ~TDBGridOptions.dgAlwaysShowEditor;
                        Value &= ~TDBGridOptions.dgEditing;
                    }

                    if ((Value & TDBGridOptions.dgEditing) != 0) gridOptions |= TGridOptions.goEditing;
                    if ((Value & TDBGridOptions.dgAlwaysShowEditor) != 0) gridOptions |= TGridOptions.goAlwaysShowEditor;
                    base.Options = gridOptions;
                    // Bookmarks are cleared only when dgMultiSelect was set before and is missing
                    // now.
                    if ((FOptions & ~Value & TDBGridOptions.dgMultiSelect) != 0) FBookmarks.Clear();
                    // changed holds the options set in exactly one of old and new: toggling only
                    // dgTabs gives dgTabs, which is not in the list below and causes no relayout,
                    // while toggling dgTitles triggers LayoutChanged.
                    TDBGridOptions changed = (FOptions | Value) & ~(FOptions & Value);
                    FOptions = Value;
                    if ((changed & (TDBGridOptions.dgEditing | TDBGridOptions.dgAlwaysShowEditor | TDBGridOptions.dgTitles |
                                    TDBGridOptions.dgIndicator | TDBGridOptions.dgColLines | TDBGridOptions.dgRowLines |
                                    TDBGridOptions.dgRowSelect | TDBGridOptions.dgAlwaysShowSelection)) != 0)
                        LayoutChanged();
                }
            }

            /// <summary>Method TCustomDBGrid.SetSelectedField</summary>
            internal void SetSelectedField(TField Value)
            {
                // Null is ignored. MoveCol is called for each column bound to the field, in order,
                // so with several such columns the last one is moved to last.
                if (Value != null)
                    for (int i = 0; i <= Columns.Count - 1; i += 1)
                        if (object.Equals(Columns[i].Field, Value)) MoveCol(DataToRawColumn(i), 0);
            }

            /// <summary>Method TCustomDBGrid.SetSelectedIndex</summary>
            internal void SetSelectedIndex(int Value) => MoveCol(DataToRawColumn(Value), 0);

            /// <summary>Method TCustomDBGrid.SetTitleFont</summary>
            internal void SetTitleFont(TFont Value)
            {
                // The value is assigned into the existing FTitleFont object, which the grid keeps
                // and Destroy frees; titles are relaid out only when shown.
                FTitleFont.Assign(Value);
                if ((Options & TDBGridOptions.dgTitles) != 0) LayoutChanged();
            }

            /// <summary>Method TCustomDBGrid.TitleFontChanged</summary>
            internal void TitleFontChanged(object Sender)
            {
                // A title font change that CMParentFontChanged did not make and that does not
                // happen during loading detaches the grid from its parent's font.
                if (!FSelfChangingTitleFont && (TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
                    ParentFont = false;
                if ((Options & TDBGridOptions.dgTitles) != 0) LayoutChanged();
            }

            /// <summary>Method TCustomDBGrid.UpdateData</summary>
            internal void UpdateData()
            {
                // Writes the editor text kept in FEditText into the selected field; with no
                // selected field nothing is written.
                TField field = SelectedField;
                if (field != null) field.Text = FEditText;
            }

            /// <summary>Method TCustomDBGrid.UpdateActive</summary>
            internal void UpdateActive()
            {
                // Aligns the grid's current row with the link's active record: ActiveRecord 3 with
                // one title row puts the grid on row 4. Skipped without an active link, without a
                // handle or while loading.
                if (FDataLink.Active && HandleAllocated() && (TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
                {
                    int newRow = FDataLink.ActiveRecord + FTitleOffset;
                    if (Row != newRow)
                    {
                        // The editor is hidden before the row changes unless dgAlwaysShowEditor
                        // keeps it shown.
                        if ((Options & TDBGridOptions.dgAlwaysShowEditor) == 0) HideEditor();
                        MoveColRow(Col, newRow, false, false);
                        InvalidateEditor();
                    }

                    TField field = SelectedField;
                    // Even when the row stays, the editor is refreshed if the field text differs
                    // from the last editor text.
                    if (field != null && string.CompareOrdinal(field.Text ?? "", FEditText ?? "") != 0) InvalidateEditor();
                }
            }

            /// <summary>Method TCustomDBGrid.UpdateIme</summary>
            internal void UpdateIme()
            {
                // Far East locales only: SetIme picks the column's IME settings and the result is
                // applied to the window handle.
                if (SysUtils.Unit.SysLocale.FarEast)
                {
                    SetIme();
                    Controls.Unit.SetImeName(ImeName);
                    Controls.Unit.SetImeMode(Handle, ImeMode);
                }
            }

            /// <summary>Method TCustomDBGrid.UpdateRowCount</summary>
            internal void UpdateRowCount()
            {
                // RowCount is raised to FTitleOffset + 1 before FixedRows is set to FTitleOffset,
                // so at that moment at least one row lies below the titles.
                int oldRowCount = RowCount;
                if (RowCount <= FTitleOffset) RowCount = FTitleOffset + 1;
                FixedRows = FTitleOffset;
                // With no active link, no records or no handle the grid keeps one empty data row.
                if (!FDataLink.Active || FDataLink.RecordCount == 0 || !HandleAllocated()) RowCount = 1 + FTitleOffset;
                else
                {
                    // RowCount is set to 1000 before VisibleRowCount is read for the link's buffer
                    // size, then cut to the real count: with 20 buffered records and one title
                    // row, RowCount becomes 21.
                    RowCount = 1000;
                    FDataLink.BufferCount = VisibleRowCount;
                    RowCount = FDataLink.RecordCount + FTitleOffset;
                    // Row-select mode keeps the first data row at the top of the view.
                    if ((Options & TDBGridOptions.dgRowSelect) != 0) TopRow = FixedRows;
                    UpdateActive();
                }

                // Repaints only when the row count changed.
                if (oldRowCount != RowCount) Invalidate();
            }

            /// <summary>Method TCustomDBGrid.WriteColumns</summary>
            internal void WriteColumns(TWriter Writer)
            {
                // Default columns are written as a null collection, so only customized columns are
                // kept in the stream.
                if (Columns.State == TDBGridColumnsState.csCustomized) Writer.WriteCollection(Columns);
                else Writer.WriteCollection(null);
            }

            /// <summary>Method TCustomDBGrid.RawToDataColumn</summary>
            protected internal int RawToDataColumn(int ACol) => ACol - FIndicatorOffset;

            /// <summary>Method TCustomDBGrid.DataToRawColumn</summary>
            protected internal int DataToRawColumn(int ACol) => ACol + FIndicatorOffset;

            /// <summary>Method TCustomDBGrid.AcquireLayoutLock</summary>
            protected internal bool AcquireLayoutLock()
            {
                // Succeeds only when no update or layout lock is held; on success the caller owns
                // a layout lock and must release it with EndLayout or CancelLayout.
                bool result = FUpdateLock == 0 && FLayoutLock == 0;
                if (result) BeginLayout();
                return result;
            }

            /// <summary>Method TCustomDBGrid.BeginLayout</summary>
            protected internal void BeginLayout()
            {
                // Each layout lock also takes an update lock; only the first layout lock begins a
                // columns update, matched by Columns.EndUpdate when the count drops from 1.
                BeginUpdate();
                if (FLayoutLock == 0) Columns.BeginUpdate();
                FLayoutLock++;
            }

            /// <summary>Method TCustomDBGrid.BeginUpdate</summary>
            protected internal void BeginUpdate() => FUpdateLock++;

            /// <summary>Method TCustomDBGrid.CalcSizingState</summary>
            protected internal override void CalcSizingState(int X, int Y, ref TGridState State, ref int Index, ref int SizingPos, ref int SizingOfs,
                ref TGridDrawInfo FixedInfo)
            {
                // For object-view datasets a column cannot be sized from a title row above its own
                // depth, where the cell belongs to a parent header spanning several columns; such
                // points fall back to normal state.
                base.CalcSizingState(X, Y, ref State, ref Index, ref SizingPos, ref SizingOfs, ref FixedInfo);
                if (State == TGridState.gsColSizing && DataLink != null && DataLink.DataSet != null&& DataLink.DataSet.ObjectView)
                {
                    TGridCoord cell;
                    cell = MouseCoord(X, Y);
                    cell.X = RawToDataColumn(cell.X);
                    if (cell.X >= 0 && cell.X < Columns.Count && Columns[cell.X].Depth() > cell.Y) State = TGridState.gsNormal;
                }
            }

            /// <summary>Method TCustomDBGrid.CancelLayout</summary>
            protected internal void CancelLayout()
            {
                // Releases one layout lock like EndLayout but never runs InternalLayout;
                // DeferLayout uses it after posting the retry message.
                if (FLayoutLock > 0u)
                {
                    if (FLayoutLock == 1) Columns.EndUpdate();
                    FLayoutLock--;
                    EndUpdate();
                }
            }

            /// <summary>Method TCustomDBGrid.CanEditAcceptKey</summary>
            protected internal override bool CanEditAcceptKey(char Key)
            {
                // A key is accepted only while the link is active and the current column's field
                // accepts the character.
                TColumn column = Columns[SelectedIndex];
                bool result = DataLink.Active && column.Field != null && column.Field.IsValidChar(Key);
                return result;
            }

            /// <summary>Method TCustomDBGrid.CanEditModify</summary>
            protected internal override bool CanEditModify()
            {
                TColumn column;
                bool result = false;
                // Editing needs a writable grid, an active writable link, a writable column and a
                // field that can be modified.
                if (!ReadOnly && DataLink.Active && !DataLink.ReadOnly)
                {
                    column = Columns[SelectedIndex];
                    if (!column.ReadOnly && column.Field != null && column.Field.CanModify)
                    {
                        TFieldType dataType = column.Field.DataType;
                        // Editing is allowed for field types whose ordinal is below 12, equal to
                        // 14, from 23 to 25, or 30 and above, or for any field with an OnSetText
                        // handler.
                        if ((uint)dataType < 12u || ((uint)dataType >= 14u && ((uint)dataType < 15u || (uint)dataType >= 23u && ((uint)dataType < 26u || (uint)dataType >= 30u)) ||
                                              column.Field.get_OnSetText() != null))
                        {
                            // The dataset is put into edit state; the result is whether that
                            // worked, and on success the link is told the record is modified.
                            DataLink.Edit();
                            result = DataLink.Editing;
                            if (result) DataLink.Modified();
                        }
                    }
                }

                return result;
            }

            /// <summary>Method TCustomDBGrid.CanEditShow</summary>
            protected internal override bool CanEditShow()
            {
                // The editor is never shown while a layout lock is held, and otherwise the base
                // grid decides.
                bool result = LayoutLock == 0 && base.CanEditShow();
                return result;
            }

            /// <summary>Method TCustomDBGrid.CellClick</summary>
            protected internal virtual void CellClick(TColumn Column)
            {
                // Fires OnCellClick with the clicked column; MouseUp calls this for left clicks on
                // data cells.
                if (FOnCellClick != null) FOnCellClick(Column);
            }

            /// <summary>Method TCustomDBGrid.ColumnMoved</summary>
            protected internal override void ColumnMoved(int FromIndex, int ToIndex)
            {
                // The base grid reports grid indices; they are converted first, so with an
                // indicator a move from grid column 3 to 1 moves Columns[2] to index 0, and
                // OnColumnMoved receives 2 and 0.
                FromIndex = RawToDataColumn(FromIndex);
                ToIndex = RawToDataColumn(ToIndex);
                Columns[FromIndex].Index = ToIndex;
                if (FOnColumnMoved != null) FOnColumnMoved(this, FromIndex, ToIndex);
            }

            /// <summary>Method TCustomDBGrid.CalcTitleRect</summary>
            protected internal TRect CalcTitleRect(TColumn Col, int ARow, ref TColumn MasterCol)
            {
                int value, index;
                bool rightToLeft;
                TRect result = default;
                TGridDrawInfo drawInfo = default;
                // MasterCol is the ancestor of Col that owns title row ARow; if none exists the
                // rectangle stays empty.
                MasterCol = ColumnAtDepth(Col, ARow);
                if (MasterCol != null)
                {
                    index = DataToRawColumn(MasterCol.Index);
                    // If the ancestor's first column is at or right of LeftCol, the rect starts
                    // there at the ancestor's depth; if it scrolled off to the left, it starts at
                    // LeftCol in row ARow or Col's own depth, whichever is smaller.
                    if (index >= LeftCol) value = MasterCol.Depth();
                    else
                    {
                        index = LeftCol;
                        if (Col.Depth() > ARow) value = ARow;
                        else value = Col.Depth();
                    }

                    result = CellRect(index, value);
                    // This flag is true for right-to-left alignment drawn on a left-to-right
                    // canvas; the scan then widens the rect by moving Left instead of Right.
                    rightToLeft = UseRightToLeftAlignment() && Canvas.CanvasOrientation == TCanvasOrientation.coLeftToRight;
                    // From Col onward each neighbour still under the same ancestor widens the
                    // rect; the scan stops at the first that is not, or whose cell right edge is 0
                    // (left edge at ClientWidth or beyond in right-to-left).
                    for (index = Col.Index; index <= Columns.Count - 1; index += 1)
                    {
                        if (!(object.Equals(ColumnAtDepth(Columns[index], ARow), MasterCol))) break;
                        if (!rightToLeft)
                        {
                            value = CellRect(DataToRawColumn(index), ARow).Right;
                            if (value == 0) break;
                            result.Right = global::System.Math.Max(result.Right, value);
                        }
                        else
                        {
                            value = CellRect(DataToRawColumn(index), ARow).Left;
                            if (value >= ClientWidth) break;
                            result.Left = value;
                        }
                    }

                    value = Col.Depth();
                    // A column shallower than the title depth, drawn on or below its own depth and
                    // not in the last fixed row, stretches to the bottom of the fixed area: with
                    // FixedRows 3 a depth-0 column's title at row 0 spans all three title rows.
                    if (value <= ARow && value < FixedRows - 1)
                    {
                        CalcFixedInfo(ref drawInfo);
                        result.Bottom = drawInfo.Vert.FixedBoundary - drawInfo.Vert.EffectiveLineWidth;
                    }
                }

                return result;
            }

            /// <summary>Method TCustomDBGrid.ColumnAtDepth</summary>
            protected internal TColumn ColumnAtDepth(TColumn Col, int ADepth)
            {
                // Climbs ParentColumn until the depth is at most ADepth: a depth-2 column asked
                // for depth 0 yields its grandparent. A null Col yields null.
                TColumn result = Col;
                while (result?.Depth() > ADepth) result = result.ParentColumn;
                return result;
            }

            /// <summary>Method TCustomDBGrid.ColEnter</summary>
            protected internal virtual void ColEnter()
            {
                // The IME is switched to the new column's settings before OnColEnter runs.
                UpdateIme();
                if (FOnColEnter != null) FOnColEnter(this);
            }

            /// <summary>Method TCustomDBGrid.ColExit</summary>
            protected internal virtual void ColExit()
            {
                if (FOnColExit != null) FOnColExit(this);
            }

            /// <summary>Method TCustomDBGrid.CreateColumns</summary>
            protected internal virtual TDBGridColumns CreateColumns() => new TDBGridColumns(this, TColumn.TColumnClass.Instance);

            /// <summary>Method TCustomDBGrid.CreateEditor</summary>
            protected internal override TInplaceEdit CreateEditor() => new TDBGridInplaceEdit(this);

            /// <summary>Method TCustomDBGrid.CreateDataLink</summary>
            protected internal virtual TGridDataLink CreateDataLink() => new TGridDataLink(this);

            /// <summary>Method TCustomDBGrid.CreateWnd</summary>
            protected internal override void CreateWnd()
            {
                // The update lock is held while the base creates the window; afterwards row count,
                // current row and scroll bar are computed for the new handle, and the IME settings
                // then in effect become the originals SetIme returns to.
                BeginUpdate();
                try
                {
                    base.CreateWnd();
                }
                finally
                {
                    EndUpdate();
                }

                UpdateRowCount();
                UpdateActive();
                UpdateScrollBar();
                FOriginalImeName = ImeName;
                FOriginalImeMode = ImeMode;
            }

            /// <summary>Method TCustomDBGrid.DeferLayout</summary>
            protected internal void DeferLayout()
            {
                tagMSG message;
                // Posts message 0x464 only if none is already queued for this window, so repeated
                // deferrals lead to a single CMDeferLayout. The caller's layout lock is then
                // released without laying out.
                if (HandleAllocated() && !Windows.Unit.PeekMessage(out message, Handle, 0x464u, 0x464u, 0u))
                    Windows.Unit.PostMessage(Handle, 0x464u, 0, 0);
                CancelLayout();
            }

            /// <summary>Method TCustomDBGrid.DefineFieldMap</summary>
            protected internal virtual void DefineFieldMap()
            {
                int i;
                TField field;
                // Customized columns map their field names in column order as a sparse map;
                // default columns map every visible field of the dataset by FullName.
                if (FColumns.State == TDBGridColumnsState.csCustomized)
                {
                    DataLink.SparseMap = true;
                    for (i = 0; i <= FColumns.Count - 1; i += 1) FDataLink.AddMapping(FColumns[i].FieldName);
                }
                else
                {
                    FDataLink.SparseMap = false;
                    TDataSet dataSet = DataLink.DataSet;
                    for (i = 0; i <= dataSet.FieldList.Count - 1; i += 1)
                    {
                        field = dataSet.FieldList.get_Fields(i);
                        if (field.Visible) DataLink.AddMapping(field.FullName);
                    }
                }
            }

            /// <summary>Method TCustomDBGrid.DefineProperties</summary>
            protected internal override void DefineProperties(TFiler Filer)
            {
                TDBGridColumnsState state = Columns.State;
                bool hasData;
                // Columns are streamed when there is no ancestor and they are customized, when the
                // ancestor's column state differs, or when both are customized and the collections
                // differ from the ancestor's.
                if (Filer.Ancestor == null) hasData = state == TDBGridColumnsState.csCustomized;
                else if (state != (Filer.Ancestor as TCustomDBGrid).Columns.State) hasData = true;
                else
                    hasData = !(state != TDBGridColumnsState.csCustomized ||
                                Classes.Unit.CollectionsEqual(Columns, (Filer.Ancestor as TCustomDBGrid).Columns, this,
                                    Filer.Ancestor as TCustomDBGrid));
                Filer.DefineProperty("Columns", new TReaderProc(ReadColumns), new TWriterProc(WriteColumns), hasData);
            }

            /// <summary>Method TCustomDBGrid.DrawCell</summary>
            protected internal override void DrawCell(int ACol, int ARow, TRect ARect, TGridDrawState AState)
            {
                CellDrawInfo frame = default;
                frame.ARect = ARect;
                // While loading only the background is painted, because columns and data may not
                // be ready.
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) != 0)
                {
                    Canvas.Brush.Color = Color;
                    Canvas.FillRect(frame.ARect);
                }
                else
                {
                    // Cells move to data coordinates: title rows become negative and the indicator
                    // column -1. With one title row and an indicator, grid cell (0,0) becomes
                    // (-1,-1) and grid cell (1,1) becomes data cell (0,0).
                    ARow -= FTitleOffset;
                    ACol -= FIndicatorOffset;
                    // Fixed cells with both line kinds get a 1-pixel inset and text offset 1 for
                    // the raised edges drawn at the end; every other cell uses text offset 2.
                    if ((AState & TGridDrawState.gdFixed) != 0 &&
                        (Options & (TDBGridOptions.dgColLines | TDBGridOptions.dgRowLines)) ==
                        (TDBGridOptions.dgColLines | TDBGridOptions.dgRowLines))
                    {
                        _ = Windows.Unit.InflateRect(ref frame.ARect, -1, -1);
                        frame.FrameOffs = 1;
                    }
                    else frame.FrameOffs = 2;

                    // A negative column here means the indicator column.
                    if ((AState & TGridDrawState.gdFixed) != 0 && ACol < 0)
                    {
                        Canvas.Brush.Color = FixedColor;
                        Canvas.FillRect(frame.ARect);
                        if (DataLink != null && DataLink.Active)
                        {
                            bool multiSelected = false;
                            if (ARow >= 0)
                            {
                                // ActiveRecord points at the painted row only for the selection
                                // test and is restored in finally, so an exception cannot leave
                                // the link on another record.
                                int oldActive = FDataLink.ActiveRecord;
                                try
                                {
                                    FDataLink.ActiveRecord = ARow;
                                    multiSelected = RowIsMultiSelected(this);
                                }
                                finally
                                {
                                    FDataLink.ActiveRecord = oldActive;
                                }
                            }

                            // An image is drawn for the active row and for multi-selected rows:
                            // index 1 in edit state, 2 in insert; in browse state 3 marks a
                            // selected other row and 4 the selected active row; anything else uses
                            // 0.
                            if (ARow == FDataLink.ActiveRecord || multiSelected)
                            {
                                int indicator = 0;
                                if (FDataLink.DataSet != null)
                                    switch (FDataLink.DataSet.State)
                                    {
                                        case TDataSetState.dsEdit:
                                            indicator = 1;
                                            break;
                                        case TDataSetState.dsInsert:
                                            indicator = 2;
                                            break;
                                        case TDataSetState.dsBrowse when multiSelected && ARow != FDataLink.ActiveRecord:
                                            indicator = 3;
                                            break;
                                        case TDataSetState.dsBrowse when multiSelected:
                                            indicator = 4;
                                            break;
                                    }

                                FIndicators.BkColor = FixedColor;
                                // The image is right-aligned inside the frame offset, moved one
                                // pixel on a right-to-left canvas, and centred vertically by
                                // halving the spare height with an unsigned shift.
                                int left = frame.ARect.Right - FIndicators.Width - frame.FrameOffs;
                                if (Canvas.CanvasOrientation == TCanvasOrientation.coRightToLeft) left += 1;
                                FIndicators.Draw(Canvas, left, (frame.ARect.Top + frame.ARect.Bottom - FIndicators.Height) >>> 1, indicator, true);
                                // Records the grid row of the active record for EditingChanged and
                                // Scroll.
                                if (ARow == FDataLink.ActiveRecord) FSelRow = ARow + FTitleOffset;
                            }
                        }
                    }
                    else
                    {
                        TCanvas canvas;
                        TColumn column;
                        canvas = Canvas;
                        column = Columns[ACol];
                        // Columns that are not showing leave their cell unpainted.
                        if (!column.Showing) return;
                        // Only non-fixed cells take the column's font and colour here; title cells
                        // get the ancestor's title font and colour inside DrawTitleCell.
                        if ((AState & TGridDrawState.gdFixed) == 0)
                        {
                            canvas.Font = column.Font;
                            canvas.Brush.Color = column.Color;
                        }

                        // ARow + FTitleOffset turns the negative data row back into the grid title
                        // row that DrawTitleCell and CalcTitleRect expect.
                        if (ARow < 0)
                            DrawTitleCell(ref frame, this, ACol, ARow + FTitleOffset, column, ref AState);
                        else if (DataLink == null || !DataLink.Active)
                            canvas.FillRect(frame.ARect);
                        else
                        {
                            string text = "";
                            int oldActive = FDataLink.ActiveRecord;
                            try
                            {
                                // The link's active record is switched to this row so the field
                                // reports this row's value; the user draw events run while
                                // switched, and the old record is restored in finally.
                                FDataLink.ActiveRecord = ARow;
                                if (column.Field != null) text = column.Field.DisplayText;
                                if (HighlightCell(ACol, ARow, text, AState))
                                {
                                    canvas.Brush.Color = ColorHelper.clHighlight;
                                    canvas.Font.Color = ColorHelper.clHighlightText;
                                }

                                if (!Enabled) canvas.Font.Color = ColorHelper.clGrayText;
                                if (FDefaultDrawing)
                                    Unit.DrawAlignedText(Canvas, frame.ARect, 2, 2, text, column.Alignment,
                                        UseRightToLeftAlignmentForField(column.Field, column.Alignment));
                                // OnDrawDataCell fires only for default columns, while
                                // OnDrawColumnCell fires for every data cell after any default
                                // drawing.
                                if (Columns.State == TDBGridColumnsState.csDefault) DrawDataCell(frame.ARect, column.Field, AState);
                                DrawColumnCell(frame.ARect, ACol, column, AState);
                            }
                            finally
                            {
                                FDataLink.ActiveRecord = oldActive;
                            }

                            // A focus rectangle is drawn on the selected cell only with default
                            // drawing, when selection is always shown or the grid is focused,
                            // outside design time and row select, with no update lock, and when
                            // the grid is its form's active control.
                            if (FDefaultDrawing && (AState & TGridDrawState.gdSelected) != 0)
                                if ((Options & TDBGridOptions.dgAlwaysShowSelection) != 0 || Focused())
                                    if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 &&
                                        (Options & TDBGridOptions.dgRowSelect) == 0 && UpdateLock == 0 &&
                                        (object.Equals(Forms.Unit.ValidParentForm(this, true).ActiveControl, this)))
                                        _ = Windows.Unit.DrawFocusRect(canvas.Handle, ref frame.ARect);
                        }
                    }

                    // Raised edges for fixed cells with both line kinds; title cells had gdFixed
                    // cleared in DrawTitleCell and skip this.
                    if ((AState & TGridDrawState.gdFixed) != 0 &&
                        (Options & (TDBGridOptions.dgColLines | TDBGridOptions.dgRowLines)) ==
                        (TDBGridOptions.dgColLines | TDBGridOptions.dgRowLines))
                    {
                        _ = Windows.Unit.InflateRect(ref frame.ARect, 1, 1);
                        _ = Windows.Unit.DrawEdge(Canvas.Handle, ref frame.ARect, 4u, (uint)(12 | 0x0008));
                        _ = Windows.Unit.DrawEdge(Canvas.Handle, ref frame.ARect, 4u, 3u);
                    }
                }
            }

            /// <summary>Method TCustomDBGrid.DrawDataCell</summary>
            protected internal virtual void DrawDataCell([In] TRect Rect, TField Field, TGridDrawState State)
            {
                if (FOnDrawDataCell != null) FOnDrawDataCell(this, Rect, Field, State);
            }

            /// <summary>Method TCustomDBGrid.DrawColumnCell</summary>
            protected internal virtual void DrawColumnCell([In] TRect Rect, int DataCol, TColumn Column, TGridDrawState State)
            {
                if (FOnDrawColumnCell != null) FOnDrawColumnCell(this, Rect, DataCol, Column, State);
            }

            /// <summary>Method TCustomDBGrid.EditButtonClick</summary>
            protected internal virtual void EditButtonClick()
            {
                // Without an OnEditButtonClick handler the ellipsis button opens ShowPopupEditor
                // for the current column, which acts only for dataset fields.
                if (FOnEditButtonClick != null) FOnEditButtonClick(this);
                else ShowPopupEditor(Columns[SelectedIndex]);
            }

            /// <summary>Method TCustomDBGrid.EndLayout</summary>
            protected internal void EndLayout()
            {
                // Does nothing without a held lock. The outermost call runs InternalLayout, and
                // the nested finally blocks end the columns update and drop both locks by one even
                // if the layout throws.
                if (FLayoutLock > 0u)
                {
                    try
                    {
                        try
                        {
                            if (FLayoutLock == 1) InternalLayout();
                        }
                        finally
                        {
                            if (FLayoutLock == 1) FColumns.EndUpdate();
                        }
                    }
                    finally
                    {
                        FLayoutLock--;
                        EndUpdate();
                    }
                }
            }

            /// <summary>Method TCustomDBGrid.EndUpdate</summary>
            protected internal void EndUpdate()
            {
                // Never goes below zero, so an unmatched EndUpdate is ignored.
                if (FUpdateLock > 0u) FUpdateLock--;
            }

            /// <summary>Method TCustomDBGrid.GetColField</summary>
            protected internal TField GetColField(int DataCol)
            {
                TField result = null;
                // Null for negative or too-large column indices and whenever the link is inactive.
                if (DataCol >= 0 && FDataLink.Active && DataCol < Columns.Count) result = Columns[DataCol].Field;
                return result;
            }

            /// <summary>Method TCustomDBGrid.GetEditLimit</summary>
            protected internal override int GetEditLimit()
            {
                int result = 0;
                if (SelectedField != null)
                {
                    TFieldType dataType = SelectedField.DataType;
                    // Only string and wide string fields limit the editor, to the field Size;
                    // other types return 0.
                    if (dataType == TFieldType.ftString || dataType == TFieldType.ftWideString) result = SelectedField.Size;
                }

                return result;
            }

            /// <summary>Method TCustomDBGrid.GetEditMask</summary>
            protected internal override string GetEditMask(int ACol, int ARow)
            {
                TColumn column;
                string result = "";
                if (FDataLink.Active)
                {
                    // ACol is a grid column and is converted to a column index before lookup.
                    column = Columns[RawToDataColumn(ACol)];
                    if (column.Field != null) result = column.Field.EditMask;
                }

                return result;
            }

            /// <summary>Method TCustomDBGrid.GetEditStyle</summary>
            protected internal override TEditStyle GetEditStyle(int ACol, int ARow)
            {
                ((TDBGridInplaceEdit)InplaceEditor).FUseDataList = false;
                // FUseDataList is reset before this point and set again only for editable lookup
                // fields, so no choice made for an earlier column remains.
                TColumn column = Columns[SelectedIndex];
                TEditStyle result = TEditStyle.esSimple;
                TField field, keyField;
                switch (column.ButtonStyle)
                {
                    case TColumnButtonStyle.cbsEllipsis:
                        result = TEditStyle.esEllipsis;
                        break;
                    case TColumnButtonStyle.cbsAuto:
                    {
                        if (column.Field != null)
                        {
                            field = column.Field;
                            // A lookup field gets a pick list when its key field is writable, the
                            // column is not marked read-only, the field is writable and the link
                            // is active and writable; the editor then uses its data list.
                            if (field.FieldKind == TFieldKind.fkLookup)
                            {
                                keyField = field.DataSet.FieldByName(field.KeyFields);
                                if (keyField?.CanModify == true &&
                                    ((column.AssignedValues & TColumnValues.cvReadOnly) == 0 ||
                                     column.ReadOnly == false) && !field.ReadOnly && DataLink.Active && !DataLink.ReadOnly)
                                {
                                    result = TEditStyle.esPickList;
                                    ((TDBGridInplaceEdit)InplaceEditor).FUseDataList = true;
                                }
                            }
                            else if (column.PickList != null && column.PickList.Count > 0 && !column.ReadOnly)
                                result = TEditStyle.esPickList;
                            else if (field.DataType == TFieldType.ftReference || field.DataType == TFieldType.ftDataSet)
                                result = TEditStyle.esEllipsis;
                        }

                        break;
                    }
                }

                return result;
            }

            /// <summary>Method TCustomDBGrid.GetEditText</summary>
            protected internal override string GetEditText(int ACol, int ARow)
            {
                TColumn column;
                string result = "";
                if (FDataLink.Active)
                {
                    column = Columns[RawToDataColumn(ACol)];
                    if (column.Field != null) result = column.Field.Text;
                }

                // The text handed to the editor is kept in FEditText, the baseline that
                // RecordChanged and UpdateActive compare the field text against.
                FEditText = result;
                return result;
            }

            /// <summary>Method TCustomDBGrid.GetFieldValue</summary>
            protected internal string GetFieldValue(int ACol)
            {
                TField field;
                string result = "";
                field = GetColField(ACol);
                // Goes through GetColField, so an invalid column or inactive link gives an empty
                // string.
                if (field != null) result = field.DisplayText;
                return result;
            }

            /// <summary>Method TCustomDBGrid.HighlightCell</summary>
            protected internal virtual bool HighlightCell(int DataCol, int DataRow, [In] string Value, TGridDrawState AState)
            {
                bool result = false;
                int index = 0;
                // DrawCell has moved the active record to the painted row, so the dataset bookmark
                // tested here is that row's.
                if ((Options & TDBGridOptions.dgMultiSelect) != 0 && DataLink.Active)
                    result = FBookmarks.Find(DataLink.DataSource.DataSet.Bookmark, ref index);
                if (!result)
                {
                    // Otherwise the cell is highlighted when it is selected, selection is shown or
                    // the grid is focused, and either no update lock is held or row select is on.
                    bool selected =
                        (AState & TGridDrawState.gdSelected) != 0 && ((Options & TDBGridOptions.dgAlwaysShowSelection) !=
                                                                       0 || Focused()) &&
                        (UpdateLock == 0 || (Options & TDBGridOptions.dgRowSelect) != 0);
                    result = selected;
                }

                return result;
            }

            /// <summary>Method TCustomDBGrid.KeyDown</summary>
            protected internal override void KeyDown(ref ushort Key, TShiftState Shift)
            {
                ShiftStateHolder state = default;
                state.Shift = Shift;
                // OnKeyDown runs first and may change Key before the grid handles it.
                TKeyEvent keyEvent = OnKeyDown;
                if (keyEvent != null) keyEvent(this, ref Key, state.Shift);
                if (FDataLink.Active && CanGridAcceptKey(Key, state.Shift))
                {
                    // Under right-to-left alignment the codes labelled left and right below are
                    // swapped, so the keys move in the visual direction.
                    if (UseRightToLeftAlignment())
                        if (Key == 0x25) Key = 0x27;
                        else if (Key == 0x27) Key = 0x25;
                    TDataSet dataSet = FDataLink.DataSet;
                    if ((state.Shift & TShiftState.ssCtrl) != 0)
                    {
                        // With Ctrl, codes 0x21 to 0x24, 0x26 and 0x28 drop the multi-selection;
                        // lower codes and the rest keep it.
                        switch (Key)
                        {
                            case < 0x21:
                                break;
                            case < 0x25:
                            case 0x26:
                            case 0x28:
                                ClearSelection(this);
                                break;
                        }

                        switch (Key)
                        {
                            case 0x21:
                            case 0x26:
                                // Moves to the top buffered row: ActiveRecord 5 gives MoveBy(-5),
                                // reaching record 0 of the buffer.
                                FDataLink.MoveBy(-FDataLink.ActiveRecord);
                                break;
                            case 0x22:
                            case 0x28:
                                // Moves to the last buffered row: BufferCount 20 and ActiveRecord
                                // 5 give MoveBy(14), reaching record 19.
                                FDataLink.MoveBy(FDataLink.BufferCount - FDataLink.ActiveRecord - 1);
                                break;
                            // left, ctrl+left
                            case 0x25:
                                MoveCol(FIndicatorOffset, 1);
                                break;
                            // right, ctrl+right
                            case 0x27:
                                MoveCol(ColCount - 1, -1);
                                break;
                            // ctrl+home
                            case 0x24:
                                dataSet.First();
                                break;
                            // ctrl+end
                            case 0x23:
                                dataSet.Last();
                                break;
                            // ctrl+del
                            case 0x2e:
                                // Deletion needs a writable grid, a writable non-empty dataset and
                                // a confirmed prompt; bookmarked rows are deleted when any exist,
                                // else the current record.
                                if (ReadOnly || dataSet.IsEmpty() || !dataSet.CanModify || !DeletePrompt(this)) return;
                                if (FBookmarks.Count > 0)
                                    FBookmarks.Delete();
                                else
                                    dataSet.Delete();
                                break;
                        }
                    }
                    else
                    {
                        switch (Key)
                        {
                            // up arrow
                            case 0x26:
                                PriorRow(ref state, this, true);
                                break;
                            // down arrow
                            case 0x28:
                                NextRow(ref state, this, true);
                                break;
                            // left arrow
                            case 0x25:
                                // In row-select mode these keys move between records instead of
                                // columns, without extending a selection.
                                if ((Options & TDBGridOptions.dgRowSelect) != 0)
                                    PriorRow(ref state, this, false);
                                else
                                    MoveCol(Col - 1, -1);
                                break;
                            // right arrow
                            case 0x27:
                                if ((Options & TDBGridOptions.dgRowSelect) != 0)
                                    NextRow(ref state, this, false);
                                else
                                    MoveCol(Col + 1, 1);
                                break;
                            // home
                            case 0x24:
                                // With a single data column or row select, these keys go to the
                                // first or last record; otherwise to the first or last column.
                                if (ColCount == FIndicatorOffset + 1 || (Options & TDBGridOptions.dgRowSelect) != 0)
                                {
                                    ClearSelection(this);
                                    dataSet.First();
                                }
                                else
                                    MoveCol(FIndicatorOffset, 1);

                                break;
                            // end
                            case 0x23:
                                if (ColCount == FIndicatorOffset + 1 || (Options & TDBGridOptions.dgRowSelect) != 0)
                                {
                                    ClearSelection(this);
                                    dataSet.Last();
                                }
                                else
                                    MoveCol(ColCount - 1, -1);

                                break;
                            // page down
                            case 0x22:
                                ClearSelection(this);
                                // Page keys move the link by the number of visible rows after
                                // dropping the selection.
                                FDataLink.MoveBy(VisibleRowCount);
                                break;
                            // page up
                            case 0x21:
                                ClearSelection(this);
                                FDataLink.MoveBy(-VisibleRowCount);
                                break;
                            // insert
                            case 0x2d:
                                // Insert works only on a writable dataset with dgEditing set in a
                                // writable grid.
                                if (!dataSet.CanModify || ReadOnly || (Options & TDBGridOptions.dgEditing) == 0) return;
                                ClearSelection(this);
                                dataSet.Insert();
                                break;
                            // tab
                            case 0x09:
                                // Alt+Tab is left unhandled; Shift+Tab moves backward.
                                if ((state.Shift & TShiftState.ssAlt) != 0) return;
                                Tab(ref state, this, !((state.Shift & TShiftState.ssShift) != 0));
                                break;
                            // escape
                            case 0x1b:
                                if (SysUtils.Unit.SysLocale.PriLangID == 0x12) FIsEscKey = true;
                                // Escape resets the link, drops the selection and hides the editor
                                // unless dgAlwaysShowEditor keeps it.
                                FDataLink.Reset();
                                ClearSelection(this);
                                if ((Options & TDBGridOptions.dgAlwaysShowEditor) != 0) return;
                                HideEditor();
                                break;
                            // show editor
                            case 0x71:
                                // Code 0x71 turns editor mode on.
                                EditorMode = true;
                                break;
                        }
                    }
                }
            }

            /// <summary>Method TCustomDBGrid.KeyPress</summary>
            protected internal override void KeyPress(ref char Key)
            {
                // Any typed key clears FIsEscKey. Enter posts pending data unless the editor is
                // always shown, and the base grid then handles the key.
                FIsEscKey = false;
                if ((Options & TDBGridOptions.dgAlwaysShowEditor) == 0 && Key == '\r') FDataLink.UpdateData();
                base.KeyPress(ref Key);
            }

            /// <summary>Method TCustomDBGrid.InvalidateCol</summary>
            protected internal void InvalidateCol(int ACol)
            {
                base.InvalidateCol(ACol);
            }

            /// <summary>Method TCustomDBGrid.InvalidateRow</summary>
            protected internal void InvalidateRow(int ARow)
            {
                base.InvalidateRow(ARow);
            }

            /// <summary>Method TCustomDBGrid.InvalidateTitles</summary>
            protected internal void InvalidateTitles()
            {
                TRect rect;
                TGridDrawInfo drawInfo = default;
                // Marks the strip from the top of the window down to the end of the fixed rows,
                // across the full width, for repaint without erasing.
                if (HandleAllocated() && (Options & TDBGridOptions.dgTitles) != 0)
                {
                    CalcFixedInfo(ref drawInfo);
                    rect = Types.Unit.Rect(0, 0, Width, drawInfo.Vert.FixedBoundary);
                    _ = Windows.Unit.InvalidateRect(Handle, ref rect, false);
                }
            }

            /// <summary>Method TCustomDBGrid.LayoutChanged</summary>
            protected internal virtual void LayoutChanged()
            {
                // Lays out at once when no lock is held; otherwise nothing happens here and the
                // outermost EndLayout lays out instead.
                if (AcquireLayoutLock()) EndLayout();
            }

            /// <summary>Method TCustomDBGrid.LinkActive</summary>
            protected internal virtual void LinkActive(bool Value)
            {
                // The editor is hidden on deactivation before bookmarks and layout follow the new
                // link state.
                if (!Value) HideEditor();
                FBookmarks.LinkActive(Value);
                try
                {
                    LayoutChanged();
                }
                finally
                {
                    // In finally, owned grids docked as popup editors are freed whatever happened
                    // during layout, walking the components from the last index.
                    for (int i = TComponentHelper.get_ComponentCount(this) - 1; i >= 0; i -= 1)
                    {
                        Component component;
                        component = TComponentHelper.get_Components(this, i);
                        if (component is TCustomDBGrid && (component as TCustomDBGrid).DragKind == TDragKind.dkDock)
                            TObjectHelper.Free(component);
                    }

                    UpdateScrollBar();
                    // Reactivation re-shows the editor when dgAlwaysShowEditor is set.
                    if (Value && (Options & TDBGridOptions.dgAlwaysShowEditor) != 0) ShowEditor();
                }
            }

            /// <summary>Method TCustomDBGrid.Loaded</summary>
            protected internal override void Loaded()
            {
                base.Loaded();
                // ColCount is set from the stored columns before layout, which then recomputes it
                // including the indicator.
                if (FColumns.Count > 0) ColCount = FColumns.Count;
                LayoutChanged();
            }

            /// <summary>Method TCustomDBGrid.MouseDown</summary>
            protected internal override void MouseDown(TMouseButton Button, TShiftState Shift, int X, int Y)
            {
                TColumn masterCol = null;
                // Nothing happens when focus cannot be taken.
                if (!AcquireFocus()) return;
                if ((Shift & TShiftState.ssDouble) != 0 && Button == TMouseButton.mbLeft) DblClick();
                else if (Sizing(X, Y))
                {
                    // On a sizing hotspot, pending edits are posted before the base grid starts
                    // sizing.
                    FDataLink.UpdateData();
                    base.MouseDown(Button, Shift, X, Y);
                }
                else
                {
                    int oldCol, oldRow;
                    TBookmarkList bookmarks;
                    TGridCoord cell;
                    cell = MouseCoord(X, Y);
                    // Clicks outside all cells go straight to the base grid.
                    if (cell.X < 0 && cell.Y < 0)
                        base.MouseDown(Button, Shift, X, Y);
                    else if (DragKind == TDragKind.dkDock && cell.X < FIndicatorOffset && cell.Y < FTitleOffset &&
                             (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
                        BeginDrag(false, -1);
                    else if (PtInExpandButton(X, Y, ref masterCol))
                    {
                        // A click on an expand button toggles the group, releases mouse capture
                        // and updates the designer.
                        masterCol.Expanded = !masterCol.Expanded;
                        Windows.Unit.ReleaseCapture();
                        UpdateDesigner();
                    }
                    else
                    {
                        // At design time or with dgColumnResize, title clicks post edits and go to
                        // the base grid for moving and sizing columns.
                        if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 ||
                            (Options & TDBGridOptions.dgColumnResize) != 0)
                            if (cell.Y < FTitleOffset)
                            {
                                FDataLink.UpdateData();
                                base.MouseDown(Button, Shift, X, Y);
                                return;
                            }

                        if (FDataLink.Active)
                        {
                            BeginUpdate();
                            try
                            {
                                FDataLink.UpdateData();
                                HideEditor();
                                oldCol = Col;
                                oldRow = Row;
                                // The dataset moves by the difference between the clicked and
                                // current rows: clicking grid row 6 from row 3 gives MoveBy(3).
                                if (cell.Y >= FTitleOffset && cell.Y - Row != 0) FDataLink.MoveBy(cell.Y - Row);
                                if (cell.X >= FIndicatorOffset) MoveCol(cell.X, 0);
                                if (Button == TMouseButton.mbLeft && (Options & TDBGridOptions.dgMultiSelect) != 0 && FDataLink.Active)
                                {
                                    bookmarks = FBookmarks;
                                    FSelecting = false;
                                    // In multi-select, Ctrl-click toggles the clicked row; a plain
                                    // click selects it alone.
                                    if ((Shift & TShiftState.ssCtrl) != 0) bookmarks.CurrentRowSelected = !bookmarks.CurrentRowSelected;
                                    else
                                    {
                                        bookmarks.Clear();
                                        bookmarks.CurrentRowSelected = true;
                                    }
                                }

                                // Clicking the already-current cell, or any cell with
                                // dgAlwaysShowEditor, opens the editor; otherwise only the editor
                                // content is refreshed.
                                if (Button == TMouseButton.mbLeft && (cell.X == oldCol && cell.Y == oldRow ||
                                                                      (Options & TDBGridOptions.dgAlwaysShowEditor) != 0))
                                    ShowEditor();
                                else
                                    InvalidateEditor();
                            }
                            finally
                            {
                                EndUpdate();
                            }
                        }
                    }
                }
            }

            /// <summary>Method TCustomDBGrid.MouseUp</summary>
            protected internal override void MouseUp(TMouseButton Button, TShiftState Shift, int X, int Y)
            {
                // Grid state is read before the base grid handles the release, so finishing a row
                // or column resize fires no click event.
                TGridState oldState = FGridState;
                base.MouseUp(Button, Shift, X, Y);
                switch (oldState)
                {
                    case TGridState.gsRowSizing:
                    case TGridState.gsColSizing:
                        break;
                    default:
                    {
                        // Clicks that land inside the visible in-place editor are not reported.
                        if (InplaceEditor == null || !InplaceEditor.Visible() ||
                            !Types.Unit.PtInRect(InplaceEditor.BoundsRect, Types.Unit.Point(X, Y)))
                        {
                            TGridCoord cell = MouseCoord(X, Y);
                            // Left clicks on a title row fire TitleClick for that column; on a
                            // data row, CellClick for the current column that MouseDown moved to.
                            if (Button == TMouseButton.mbLeft && cell.X >= FIndicatorOffset && cell.Y >= 0)
                                if (cell.Y < FTitleOffset) TitleClick(Columns[RawToDataColumn(cell.X)]);
                                else CellClick(Columns[SelectedIndex]);
                        }

                        break;
                    }
                }
            }

            /// <summary>Method TCustomDBGrid.Notification</summary>
            protected internal override void Notification(Component AComponent, TOperation Operation)
            {
                // A removed popup menu is detached from every column using it; a removed
                // DataSource is unhooked.
                base.Notification(AComponent, Operation);
                if (Operation == TOperation.opRemove)
                    if (AComponent is TPopupMenu)
                    {
                        for (int i = 0; i <= Columns.Count - 1; i += 1)
                            if (object.Equals(Columns[i].PopupMenu, AComponent))
                                Columns[i].PopupMenu = null;
                    }
                    else if (FDataLink != null)
                        if (object.Equals(AComponent, DataSource))
                            DataSource = null;
                        else if (AComponent is TField)
                        {
                            TColumn column;
                            int i;
                            bool fieldRemoved = false;
                            // Removing a field clears every column bound to it inside a layout
                            // lock.
                            BeginLayout();
                            try
                            {
                                for (i = 0; i <= Columns.Count - 1; i += 1)
                                {
                                    column = Columns[i];
                                    if (object.Equals(column.Field, AComponent))
                                    {
                                        column.Field = null;
                                        fieldRemoved = true;
                                    }
                                }
                            }
                            finally
                            {
                                // Layout runs now only if a column lost its field and the dataset
                                // is not being destroyed and has controls enabled; otherwise it is
                                // deferred, and DeferLayout releases the lock.
                                if (fieldRemoved && FDataLink.DataSet != null &&
                                    (TComponentHelper.get_ComponentState(FDataLink.DataSet) & TComponentState.csDestroying) == 0 &&
                                    !FDataLink.DataSet.ControlsDisabled())
                                    EndLayout();
                                else
                                    DeferLayout();
                            }
                        }
            }

            /// <summary>Method TCustomDBGrid.Scroll</summary>
            protected internal virtual void Scroll(int Distance)
            {
                // Called with the distance the link moved; the old and new current rows are
                // repainted before any window scrolling.
                if (HandleAllocated())
                {
                    int delta;
                    TRect oldRect, newRect;
                    oldRect = BoxRect(0, Row, ColCount - 1, Row);
                    // If the active record lies past the current data rows, the row count is
                    // recomputed first.
                    if (FDataLink.ActiveRecord >= RowCount - FTitleOffset) UpdateRowCount();
                    UpdateScrollBar();
                    UpdateActive();
                    newRect = BoxRect(0, Row, ColCount - 1, Row);
                    _ = Windows.Unit.ValidateRect(Handle, ref oldRect);
                    _ = Windows.Unit.InvalidateRect(Handle, ref oldRect, false);
                    _ = Windows.Unit.InvalidateRect(Handle, ref newRect, false);
                    if (Distance != 0)
                    {
                        HideEditor();
                        try
                        {
                            // Moving farther than one screen repaints everything; the return still
                            // runs the finally block.
                            if (global::System.Math.Abs(Distance) > VisibleRowCount)
                            {
                                Invalidate();
                                return;
                            }

                            // The step is one row height plus line width: 17 and 1 with Distance 2
                            // shift the data area up by 36 pixels.
                            delta = DefaultRowHeight;
                            if ((Options & TDBGridOptions.dgRowLines) != 0) delta = delta + GridLineWidth;
                            if ((Options & TDBGridOptions.dgIndicator) != 0)
                            {
                                // The old indicator row at FSelRow is repainted before scrolling
                                // and the current row after.
                                oldRect = BoxRect(0, FSelRow, ColCount - 1, FSelRow);
                                _ = Windows.Unit.InvalidateRect(Handle, ref oldRect, false);
                            }

                            // The scrolled area runs from the first data row to row 1000, so the
                            // titles stay put.
                            newRect = BoxRect(0, FTitleOffset, ColCount - 1, 1000);
                            _ = Windows.Unit.ScrollWindowEx(Handle, 0, -delta * Distance, ref newRect, ref newRect, 0u, IntPtr.Zero, 0x0002u);
                            if ((Options & TDBGridOptions.dgIndicator) != 0)
                            {
                                newRect = BoxRect(0, Row, ColCount - 1, Row);
                                _ = Windows.Unit.InvalidateRect(Handle, ref newRect, false);
                            }
                        }
                        finally
                        {
                            // The editor hidden above is re-shown only with dgAlwaysShowEditor.
                            if ((Options & TDBGridOptions.dgAlwaysShowEditor) != 0) ShowEditor();
                        }
                    }

                    // Paints at once unless updates are locked.
                    if (UpdateLock == 0) Update();
                }
            }

            /// <summary>Method TCustomDBGrid.SetEditText</summary>
            protected internal override void SetEditText(int ACol, int ARow, [In] string Value) => FEditText = Value;

            /// <summary>Method TCustomDBGrid.ShowEditor</summary>
            protected internal new void ShowEditor()
            {
                base.ShowEditor();
            }

            /// <summary>Method TCustomDBGrid.StoreColumns</summary>
            protected internal bool StoreColumns() => Columns.State == TDBGridColumnsState.csCustomized;

            /// <summary>Method TCustomDBGrid.TimedScroll</summary>
            protected internal override void TimedScroll(TGridScrollDirection Direction)
            {
                // Vertical auto-scroll moves past the buffered rows: up gives MoveBy(-ActiveRecord
                // - 1), one above the top; down with RecordCount 20 and ActiveRecord 5 gives
                // MoveBy(15), one past the last. Other directions go to the base.
                if (FDataLink.Active)
                {
                    TGridDataLink link = FDataLink;
                    if ((Direction & TGridScrollDirection.gsdUp) != 0)
                    {
                        FDataLink.MoveBy(-link.ActiveRecord - 1);
                        Direction &= ~TGridScrollDirection.gsdUp;
                    }

                    if ((Direction & TGridScrollDirection.gsdDown) != 0)
                    {
                        FDataLink.MoveBy(link.RecordCount - link.ActiveRecord);
                        Direction &= ~TGridScrollDirection.gsdDown;
                    }

                    if (Direction != 0) base.TimedScroll(Direction);
                }
            }

            /// <summary>Method TCustomDBGrid.TitleClick</summary>
            protected internal virtual void TitleClick(TColumn Column)
            {
                if (FOnTitleClick != null) FOnTitleClick(Column);
            }

            /// <summary>Method TCustomDBGrid.TopLeftChanged</summary>
            protected internal override void TopLeftChanged()
            {
                // Titles are repainted because CalcTitleRect's merged spans depend on LeftCol.
                InvalidateTitles();
                base.TopLeftChanged();
            }

            /// <summary>Method TCustomDBGrid.UpdateScrollBar</summary>
            protected internal virtual unsafe void UpdateScrollBar()
            {
                TDataSet dataSet;
                tagSCROLLINFO oldInfo = default;
                tagSCROLLINFO newInfo;
                // Skipped without an active link or a handle.
                if (FDataLink.Active && HandleAllocated())
                {
                    dataSet = FDataLink.DataSet;
                    oldInfo.cbSize = (uint)(sizeof(tagSCROLLINFO));
                    oldInfo.fMask = 0x0017u;
                    _ = Windows.Unit.GetScrollInfo(Handle, 1, ref oldInfo);
                    newInfo = oldInfo;
                    // Sequenced datasets map the thumb to record numbers: min 1, page the visible
                    // rows and max RecordCount + page - 1, so 100 records with 20 visible give max
                    // 119. The position is set only when the state ordinal is below 3.
                    if (dataSet.IsSequenced())
                    {
                        newInfo.nMin = 1;
                        newInfo.nPage = (uint)(VisibleRowCount);
                        newInfo.nMax = dataSet.RecordCount + (int)(newInfo.nPage) - 1;
                        TDataSetState state = dataSet.State;
                        if ((uint)state < 3u) newInfo.nPos = dataSet.RecNo;
                    }
                    else
                    {
                        // Other datasets use a 0 to 4 scale: thumb at 0 at BOF, 4 at Eof, 2
                        // between; WMVScroll reads these same positions back.
                        newInfo.nMin = 0;
                        newInfo.nPage = 0u;
                        newInfo.nMax = 4;
                        if (FDataLink.BOF) newInfo.nPos = 0;
                        else if (FDataLink.Eof) newInfo.nPos = 4;
                        else newInfo.nPos = 2;
                    }

                    // The scroll bar is set only when some value changed.
                    if (newInfo.nMin != oldInfo.nMin || newInfo.nMax != oldInfo.nMax || newInfo.nPage != oldInfo.nPage || newInfo.nPos != oldInfo.nPos)
                        _ = Windows.Unit.SetScrollInfo(Handle, 1, ref newInfo, true);
                }
            }

            /// <summary>Method TCustomDBGrid.UseRightToLeftAlignmentForField</summary>
            protected internal bool UseRightToLeftAlignmentForField([In] TField AField, TAlignment Alignment)
            {
                bool result = false;
                // False unless the grid is right-to-left; then DBCtrls decides for the field and
                // alignment.
                if (IsRightToLeft()) result = DBCtrls.Unit.OkToChangeFieldAlignment(AField, Alignment);
                return result;
            }

            /// <summary>Method TCustomDBGrid.BeginColumnDrag</summary>
            protected internal override bool BeginColumnDrag(ref int Origin, ref int Destination, [In] TPoint MousePt)
            {
                // For object-view datasets the dragged item is the ancestor column at the clicked
                // title row, and origin and destination move to that ancestor's grid column, so
                // dragging a parent header moves its whole group.
                bool result = base.BeginColumnDrag(ref Origin, ref Destination, MousePt);
                int value;
                if (result && DataLink.DataSet != null && DataLink.DataSet.ObjectView)
                {
                    value = MouseCoord(MousePt.X, MousePt.Y).Y;
                    FDragCol = ColumnAtDepth(Columns[RawToDataColumn(Origin)], value);
                    if (FDragCol != null)
                    {
                        value = DataToRawColumn(FDragCol.Index);
                        if (Origin != value) Origin = value;
                        Destination = Origin;
                    }
                }

                return result;
            }

            /// <summary>Method TCustomDBGrid.CheckColumnDrag</summary>
            protected internal override bool CheckColumnDrag(ref int Origin, ref int Destination, [In] TPoint MousePt)
            {
                TColumn target;
                int index;
                // Only for object-view datasets, and requires FDragCol from BeginColumnDrag; a
                // missing one raises an assertion failure.
                bool result = base.CheckColumnDrag(ref Origin, ref Destination, MousePt);
                if (result && DataLink.DataSet != null && DataLink.DataSet.ObjectView)
                {
                    if (FDragCol == null)
                        Elrevia.Delphi.System.Unit.AssertFailure("Assertion failure", @"C:\Builds\TP\clr\vcl\data\Elrevia.Vcl.DBGrids.pas",
                            4315);
                    {
                        int row = FDragCol.Depth();
                        if (Destination != Origin)
                        {
                            // The target is the destination's ancestor at the dragged column's
                            // depth. If its parent differs, the target becomes the column after
                            // the parent when moving left, or the nearest earlier column under the
                            // same parent when moving right.
                            target = ColumnAtDepth(Columns[RawToDataColumn(Destination)], row);
                            if (!object.Equals(target.ParentColumn, FDragCol.ParentColumn))
                                if (Destination < Origin) target = Columns[FDragCol.ParentColumn.Index + 1];
                                else
                                {
                                    index = target.Index;
                                    while (!object.Equals(target.ParentColumn, FDragCol.ParentColumn)) target = Columns[--index];
                                }

                            // Moving right, the destination goes to the last column under the
                            // target, so the group lands after the whole target group.
                            if (target.Index > FDragCol.Index)
                            {
                                for (index = target.Index + 1;
                                     index < Columns.Count && object.Equals(ColumnAtDepth(Columns[index], row), target);
                                     index++) ;
                                target = Columns[index - 1];
                            }

                            Destination = DataToRawColumn(target.Index);
                        }
                    }
                }

                return result;
            }

            /// <summary>Method TCustomDBGrid.EndColumnDrag</summary>
            protected internal override bool EndColumnDrag(ref int Origin, ref int Destination, [In] TPoint MousePt)
            {
                bool result = base.EndColumnDrag(ref Origin, ref Destination, MousePt);
                // FDragCol is cleared after every drag, whatever the base returns.
                FDragCol = null;
                return result;
            }

            /// <summary>Method TCustomDBGrid.Destroy</summary>
            public override void Destroy()
            {
                // Disposed_ makes a second call do nothing. Owned objects are freed before the
                // base destructor, each through an object local passed to FreeAndNil, with the
                // result written back to the field.
                if (!Disposed_)
                {
                    object columns = FColumns;
                    global::Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref columns);
                    FColumns = columns as TDBGridColumns;
                    object visibleColumns = FVisibleColumns;
                    global::Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref visibleColumns);
                    FVisibleColumns = visibleColumns as TList;
                    object dataLink = FDataLink;
                    global::Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref dataLink);
                    FDataLink = dataLink as TGridDataLink;
                    object indicators = FIndicators;
                    global::Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref indicators);
                    FIndicators = indicators as TImageList;
                    object titleFont = FTitleFont;
                    global::Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref titleFont);
                    FTitleFont = titleFont as TFont;
                    object bookmarks = FBookmarks;
                    global::Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref bookmarks);
                    FBookmarks = bookmarks as TBookmarkList;
                    base.Destroy();
                    Unit.ReleaseScratchBitmap();
                    Disposed_ = true;
                }
            }

            /// <summary>Method TCustomDBGrid.DefaultDrawDataCell</summary>
            public void DefaultDrawDataCell([In] TRect Rect, TField Field, TGridDrawState State)
            {
                // Left-justified empty text with a null field; otherwise the field's alignment and
                // display text, both with 2-pixel offsets.
                TAlignment alignment = TAlignment.taLeftJustify;
                string text = "";
                if (Field != null)
                {
                    alignment = Field.Alignment;
                    text = Field.DisplayText;
                }

                Unit.DrawAlignedText(Canvas, Rect, 2, 2, text, alignment, UseRightToLeftAlignmentForField(Field, alignment));
            }

            /// <summary>Method TCustomDBGrid.DefaultDrawColumnCell</summary>
            public void DefaultDrawColumnCell([In] TRect Rect, int DataCol, TColumn Column, TGridDrawState State)
            {
                string text = "";
                // Unlike DefaultDrawDataCell, the column's alignment is used rather than the
                // field's.
                if (Column.Field != null) text = Column.Field.DisplayText;
                Unit.DrawAlignedText(Canvas, Rect, 2, 2, text, Column.Alignment, UseRightToLeftAlignmentForField(Column.Field, Column.Alignment));
            }

            /// <summary>Method TCustomDBGrid.DefaultHandler</summary>
            public override void DefaultHandler(ref object Msg)
            {
                base.DefaultHandler(ref Msg);
                TMessage message = Messages.Unit.UnwrapMessage(Msg);
                // After default handling, message 0x205 over a data cell shows that column's popup
                // menu when it auto-pops, at the mouse point in screen coordinates, and sets
                // Result 1 on the mouse wrapper.
                if (message.Msg == 0x205)
                {
                    TWMMouse mouse;
                    TGridCoord cell;
                    TPopupMenu popupMenu;
                    mouse = new TWMMouse(message);
                    cell = MouseCoord(mouse.XPos, mouse.YPos);
                    if (cell.X >= FIndicatorOffset && cell.Y >= 0)
                    {
                        popupMenu = Columns[RawToDataColumn(cell.X)].PopupMenu;
                        if (popupMenu?.AutoPopup == true)
                        {
                            SendCancelMode(null);
                            popupMenu.PopupComponent = this;
                            TPoint point = ClientToScreen(Windows.Unit.SmallPointToPoint(mouse.Pos));
                            popupMenu.Popup(point.X, point.Y);
                            mouse.Result = 1;
                        }
                    }
                }
            }

            /// <summary>Method TCustomDBGrid.ExecuteAction</summary>
            public override bool ExecuteAction(TBasicAction Action) =>
                DataLink != null && DataLink.ExecuteAction(Action);

            /// <summary>Method TCustomDBGrid.ShowPopupEditor</summary>
            public virtual void ShowPopupEditor(TColumn Column, int X = int.MinValue,
                int Y = int.MinValue)
            {
                TCustomDBGrid grid;
                TControl control;
                int i, width;
                TDataSource dataSource;
                TRect bounds = default;
                // Acts only for dataset fields. A child grid already showing the nested dataset
                // and able to take focus is brought forward and focused instead of creating
                // another.
                if (Column.Field != null && Column.Field is TDataSetField)
                {
                    for (i = 0; i <= TComponentHelper.get_ComponentCount(this) - 1; i += 1)
                        if (TComponentHelper.get_Components(this, i) is TCustomDBGrid)
                        {
                            grid = TComponentHelper.get_Components(this, i) as TCustomDBGrid;
                            if (grid.DataSource != null &&
                                object.Equals(grid.DataSource.DataSet, (Column.Field as TDataSetField).NestedDataSet) &&
                                grid.CanFocus())
                            {
                                (grid.Parent as TControl).Show();
                                grid.SetFocus();
                                return;
                            }
                        }

                    // Otherwise a grid of the same class is created, owned by this grid and bound
                    // through its own TDataSource to the nested dataset, then floated as a dock
                    // window; any exception frees it and rethrows.
                    grid = (ClassType() as TCustomDBGridClass).Create(this) as TCustomDBGrid;
                    try
                    {
                        dataSource = new TDataSource(grid);
                        dataSource.DataSet = (Column.Field as TDataSetField).NestedDataSet;
                        dataSource.DataSet.CheckBrowseMode();
                        grid.DataSource = dataSource;
                        grid.Columns.State = Columns.State;
                        grid.Columns[0].Expanded = true;
                        grid.Visible = false;
                        grid.FloatingDockSiteClass = (TWinControl.TWinControlClass)Forms.TCustomDockForm.TCustomDockFormClass.Instance;
                        TPoint cellCorner = ClientToScreen(CellRect(Col, Row).BottomRight);
                        // int.MinValue means no coordinate was given; the window then opens at the
                        // current cell's bottom-right corner, sized like this grid.
                        if (X > int.MinValue) bounds.Left = X;
                        else bounds.Left = cellCorner.X;
                        if (Y > int.MinValue) bounds.Top = Y;
                        else bounds.Top = cellCorner.Y;
                        bounds.Right = bounds.Left + Width;
                        bounds.Bottom = bounds.Top + Height;
                        grid.ManualFloat(bounds);
                        (grid.Parent as TControl).BiDiMode = BiDiMode;
                        // The window fits all columns when that is under half the screen width,
                        // else takes a quarter of it; its height is a quarter of the screen.
                        width = grid.CellRect(grid.ColCount - 1, 0).Right;
                        if (width > 0 && width < Forms.Unit.Screen.Width / 2) (grid.Parent as TControl).ClientWidth = width;
                        else(grid.Parent as TControl).Width = Forms.Unit.Screen.Width / 4;
                        (grid.Parent as TControl).Height = Forms.Unit.Screen.Height / 4;
                        grid.Align = TAlign.alClient;
                        // dkDock marks it as a popup editor: LinkActive frees such grids and
                        // CMBiDiModeChanged updates their windows.
                        grid.DragKind = TDragKind.dkDock;
                        grid.Color = Color;
                        grid.Ctl3D = Ctl3D;
                        grid.Cursor = Cursor;
                        grid.Enabled = Enabled;
                        grid.FixedColor = FixedColor;
                        grid.Font = Font;
                        grid.HelpContext = HelpContext;
                        grid.ImeMode = ImeMode;
                        grid.ImeName = ImeName;
                        grid.Options = Options;
                        // The popup menu is the first one found walking up the parent chain.
                        control = this;
                        while (control != null && (control as IControl).GetPopupMenu() == null) control = control.Parent;
                        if (control != null) grid.PopupMenu = (control as IControl).GetPopupMenu();
                        grid.TitleFont = TitleFont;
                        grid.Visible = true;
                        (grid.Parent as TControl).Show();
                    }
                    catch (Exception)
                    {
                        grid.Free();
                        throw;
                    }
                }
            }

            /// <summary>Method TCustomDBGrid.UpdateAction</summary>
            public override bool UpdateAction(TBasicAction Action) =>
                DataLink != null && DataLink.UpdateAction(Action);

            /// <summary>Method TCustomDBGrid.ValidFieldIndex</summary>
            public bool ValidFieldIndex(int FieldIndex) => DataLink.GetMappedIndex(FieldIndex) >= 0;

            /// <summary>Property TCustomDBGrid.EditorMode</summary>
            [Browsable(false)]
            public new bool EditorMode
            {
                get => base.EditorMode;
                set => base.EditorMode = value;
            }
            /// <summary>Property TCustomDBGrid.FieldCount</summary>
            [Browsable(false)]
            public int FieldCount
            {
                get => GetFieldCount();
            }
            /// <summary>Method TCustomDBGrid.get_Fields</summary>
            public TField get_Fields(int FieldIndex) => FDataLink.GetFields(FieldIndex);
            /// <summary>Property TCustomDBGrid.SelectedField</summary>
            [Browsable(false)]
            public TField SelectedField
            {
                get => GetSelectedField();
                set => SetSelectedField(value);
            }
            /// <summary>Property TCustomDBGrid.SelectedIndex</summary>
            [Browsable(false)]
            public int SelectedIndex
            {
                get => GetSelectedIndex();
                set => SetSelectedIndex(value);
            }
            /// <summary>Property TCustomDBGrid.DataSource</summary>
            [Browsable(false)]
            public TDataSource DataSource
            {
                get => GetDataSource();
                set => SetDataSource(value);
            }
            /// <summary>Property TCustomDBGrid.Col</summary>
            protected internal new int Col
            {
                get => base.Col;
                set => base.Col = value;
            }
            /// <summary>Property TCustomDBGrid.Color</summary>
            protected internal new TColor Color
            {
                get => base.Color;
                set => base.Color = value;
            }
            /// <summary>Method TCustomDBGrid.stored_Color</summary>
            protected internal new bool stored_Color() => base.stored_Color();
            /// <summary>Property TCustomDBGrid.this[int]</summary>
            [IndexerName("ColWidths")]
            protected internal new int this[int Index]
            {
                get => base.get_ColWidths(Index);
                set => base.set_ColWidths(Index, value);
            }
            /// <summary>Property TCustomDBGrid.Columns</summary>
            protected internal TDBGridColumns Columns
            {
                // Setting Columns assigns into the existing collection through SetColumns.
                get => FColumns;
                set => SetColumns(value);
            }
            /// <summary>Property TCustomDBGrid.DefaultColWidth</summary>
            protected internal new int DefaultColWidth
            {
                get => base.DefaultColWidth;
                set => base.DefaultColWidth = value;
            }
            /// <summary>Property TCustomDBGrid.DefaultDrawing</summary>
            protected internal bool DefaultDrawing
            {
                get => FDefaultDrawing;
                set => FDefaultDrawing = value;
            }
            /// <summary>Property TCustomDBGrid.DataLink</summary>
            protected internal TGridDataLink DataLink
            {
                get => FDataLink;
            }
            /// <summary>Property TCustomDBGrid.FixedColor</summary>
            protected internal new TColor FixedColor
            {
                get => base.FixedColor;
                set => base.FixedColor = value;
            }
            /// <summary>Property TCustomDBGrid.Font</summary>
            protected internal new TFont Font
            {
                get => base.Font;
                set => base.Font = value;
            }
            /// <summary>Method TCustomDBGrid.stored_Font</summary>
            protected internal new bool stored_Font() => base.stored_Font();
            /// <summary>Property TCustomDBGrid.ImeMode</summary>
            protected internal new TImeMode ImeMode
            {
                get => base.ImeMode;
                set => base.ImeMode = value;
            }
            /// <summary>Property TCustomDBGrid.ImeName</summary>
            protected internal new string ImeName
            {
                [return: TImeName]
                get => base.ImeName;
                [param: TImeName]
                set => base.ImeName = value;
            }
            /// <summary>Property TCustomDBGrid.IndicatorOffset</summary>
            protected internal byte IndicatorOffset
            {
                get => FIndicatorOffset;
            }
            /// <summary>Property TCustomDBGrid.LayoutLock</summary>
            protected internal byte LayoutLock
            {
                get => FLayoutLock;
            }
            /// <summary>Property TCustomDBGrid.Options</summary>
            protected internal TDBGridOptions Options
            {
                // Setting Options goes through SetOptions, which translates flags to base grid
                // options and may strip some.
                get => FOptions;
                set => SetOptions(value);
            }
            /// <summary>Property TCustomDBGrid.ParentColor</summary>
            protected internal new bool ParentColor
            {
                get => base.ParentColor;
                set => base.ParentColor = value;
            }
            /// <summary>Property TCustomDBGrid.PopupMenu</summary>
            protected internal new TPopupMenu PopupMenu
            {
                get => base.PopupMenu;
                set => base.PopupMenu = value;
            }
            /// <summary>Property TCustomDBGrid.ReadOnly</summary>
            protected internal bool ReadOnly
            {
                get => FReadOnly;
                set => FReadOnly = value;
            }
            /// <summary>Property TCustomDBGrid.Row</summary>
            protected internal new int Row
            {
                get => base.Row;
                set => base.Row = value;
            }
            /// <summary>Property TCustomDBGrid.SelectedRows</summary>
            protected internal TBookmarkList SelectedRows
            {
                get => FBookmarks;
            }
            /// <summary>Property TCustomDBGrid.TitleFont</summary>
            protected internal TFont TitleFont
            {
                // Setting TitleFont assigns into FTitleFont and relays out titles when shown.
                get => FTitleFont;
                set => SetTitleFont(value);
            }
            /// <summary>Property TCustomDBGrid.UpdateLock</summary>
            protected internal byte UpdateLock
            {
                get => FUpdateLock;
            }
            /// <summary>Event TCustomDBGrid.OnColEnter</summary>
            [Browsable(false)]
            protected internal event TNotifyEvent OnColEnter
            {
                // Each event holds one handler: add replaces any earlier one, and remove clears it
                // only when given that same handler; the accessors lock on the grid.
                [MethodImpl(MethodImplOptions.Synchronized)]
                add => FOnColEnter = value;
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    if (FOnColEnter == value) FOnColEnter = null;
                }
            }
            /// <summary>Event TCustomDBGrid.OnColExit</summary>
            [Browsable(false)]
            protected internal event TNotifyEvent OnColExit
            {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add => FOnColExit = value;
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    if (FOnColExit == value) FOnColExit = null;
                }
            }
            /// <summary>Event TCustomDBGrid.OnDrawDataCell</summary>
            [Browsable(false)]
            protected internal event TDrawDataCellEvent OnDrawDataCell
            {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add => FOnDrawDataCell = value;
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    if (FOnDrawDataCell == value) FOnDrawDataCell = null;
                }
            }
            /// <summary>Event TCustomDBGrid.OnDrawColumnCell</summary>
            [Browsable(false)]
            protected internal event TDrawColumnCellEvent OnDrawColumnCell
            {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add => FOnDrawColumnCell = value;
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    if (FOnDrawColumnCell == value) FOnDrawColumnCell = null;
                }
            }
            /// <summary>Event TCustomDBGrid.OnEditButtonClick</summary>
            [Browsable(false)]
            protected internal event TNotifyEvent OnEditButtonClick
            {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add => FOnEditButtonClick = value;
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    if (FOnEditButtonClick == value) FOnEditButtonClick = null;
                }
            }
            /// <summary>Event TCustomDBGrid.OnColumnMoved</summary>
            [Browsable(false)]
            protected internal event TMovedEvent OnColumnMoved
            {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add => FOnColumnMoved = value;
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    if (FOnColumnMoved == value) FOnColumnMoved = null;
                }
            }
            /// <summary>Event TCustomDBGrid.OnCellClick</summary>
            [Browsable(false)]
            protected internal event TDBGridClickEvent OnCellClick
            {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add => FOnCellClick = value;
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    if (FOnCellClick == value) FOnCellClick = null;
                }
            }
            /// <summary>Event TCustomDBGrid.OnTitleClick</summary>
            [Browsable(false)]
            protected internal event TDBGridClickEvent OnTitleClick
            {
                [MethodImpl(MethodImplOptions.Synchronized)]
                add => FOnTitleClick = value;
                [MethodImpl(MethodImplOptions.Synchronized)]
                remove
                {
                    if (FOnTitleClick == value) FOnTitleClick = null;
                }
            }
            /// <summary>Method TCustomDBGrid.CMBiDiModeChanged</summary>
            [MessageMethod(0xB03C)]
            public virtual void CMBiDiModeChanged(ref TMessage Message)
            {
                base.CMBiDiModeChanged(ref Message);
                // The new mode is passed to the parent windows of owned grids, such as floating
                // popup editors.
                for (int i = 0; i <= TComponentHelper.get_ComponentCount(this) - 1; i += 1)
                    if (TComponentHelper.get_Components(this, i) is TCustomDBGrid)
                    {
                        TCustomDBGrid childGrid = (TCustomDBGrid)TComponentHelper.get_Components(this, i);
                        if (childGrid.Parent != null) ((TControl)childGrid.Parent).BiDiMode = BiDiMode;
                    }
            }

            /// <summary>Method TCustomDBGrid.CMExit</summary>
            [MessageMethod(0xB01B)]
            public virtual void CMExit(ref TWMNoParams Message)
            {
                try
                {
                    // Leaving the grid cancels an untouched insert when dgCancelOnExit is set,
                    // otherwise posts pending edits.
                    if (FDataLink.Active)
                    {
                        TDataSet ds = FDataLink.DataSet;
                        if ((Options & TDBGridOptions.dgCancelOnExit) != 0 && ds.State == TDataSetState.dsInsert &&
                            !ds.Modified && !FDataLink.FInUpdateData)
                            ds.Cancel();
                        else
                            FDataLink.UpdateData();
                    }
                }
                catch (Exception)
                {
                    // On failure focus returns to the grid and the exception continues; base exit
                    // handling runs only on success.
                    SetFocus();
                    throw;
                }

                base.CMExit(ref Message);
            }

            /// <summary>Method TCustomDBGrid.CMFontChanged</summary>
            [MessageMethod(0xB00E)]
            public virtual void CMFontChanged(ref TMessage Message)
            {
                base.CMFontChanged(ref Message);
                // Column default fonts refresh inside one layout lock, so the layout runs once at
                // EndLayout.
                BeginLayout();
                try
                {
                    for (int i = 0; i <= Columns.Count - 1; i += 1) Columns[i].RefreshDefaultFont();
                }
                finally
                {
                    EndLayout();
                }
            }

            /// <summary>Method TCustomDBGrid.CMParentFontChanged</summary>
            [MessageMethod(0xB108)]
            public virtual void CMParentFontChanged(ref TCMParentFontChanged Message)
            {
                base.CMParentFontChanged(ref Message);
                if (ParentFont)
                {
                    // The flag keeps TitleFontChanged from clearing ParentFont while the grid
                    // copies its own font into the title font.
                    FSelfChangingTitleFont = true;
                    try
                    {
                        TitleFont = Font;
                    }
                    finally
                    {
                        FSelfChangingTitleFont = false;
                    }

                    LayoutChanged();
                }
            }

            /// <summary>Method TCustomDBGrid.CMDeferLayout</summary>
            [MessageMethod(0x464)]
            public virtual void CMDeferLayout(ref object Message)
            {
                // Lays out when the locks are free, otherwise posts the message again, retrying
                // until unlocked.
                if (AcquireLayoutLock()) EndLayout();
                else DeferLayout();
            }

            /// <summary>Method TCustomDBGrid.CMDesignHitTest</summary>
            [MessageMethod(0xB01C)]
            public virtual void CMDesignHitTest(ref TWMMouse Msg)
            {
                base.CMDesignHitTest(ref Msg);
                // At design time the grid claims no clicks while default columns show default
                // fields or the link is inactive, but claims clicks on expand buttons of
                // customized columns.
                if (Msg.Result == 1)
                    if (FDataLink == null || Columns.State == TDBGridColumnsState.csDefault && (FDataLink.DefaultFields || !FDataLink.Active))
                    {
                        Msg.Result = 0;
                        return;
                    }

                TColumn masterCol = null;
                if (Msg.Result == 0 && FDataLink != null && FDataLink.Active && Columns.State == TDBGridColumnsState.csCustomized &&
                    PtInExpandButton(Msg.XPos, Msg.YPos, ref masterCol))
                    Msg.Result = 1;
            }

            /// <summary>Method TCustomDBGrid.WMSetCursor</summary>
            [MessageMethod(32)]
            public virtual void WMSetCursor(ref TWMSetCursor Msg)
            {
                // In that same design-time case the cursor is set to system cursor 0x7f00 and the
                // base handler is skipped.
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0)
                    if (FDataLink == null || Columns.State == TDBGridColumnsState.csDefault && (FDataLink.DefaultFields || !FDataLink.Active))
                    {
                        Windows.Unit.SetCursor(Windows.Unit.LoadCursor(0, 0x7f00));
                        return;
                    }

                base.WMSetCursor(ref Msg);
            }

            /// <summary>Method TCustomDBGrid.WMSize</summary>
            [MessageMethod(5)]
            public virtual void WMSize(ref TWMSize Message)
            {
                base.WMSize(ref Message);
                // The row count refreshes unless updates are locked; titles always repaint.
                if (UpdateLock == 0) UpdateRowCount();
                InvalidateTitles();
            }

            /// <summary>Method TCustomDBGrid.WMVScroll</summary>
            [MessageMethod(277)]
            public virtual unsafe void WMVScroll(ref TWMScroll Message)
            {
                TDataSet dataSet;
                tagSCROLLINFO info = default;
                // Ignored without focus or an active link.
                if (!AcquireFocus()) return;
                if (!FDataLink.Active) return;
                dataSet = FDataLink.DataSet;
                switch (Message.ScrollCode)
                {
                    case 0:
                    {
                        // Code 0 moves one above the first buffered row and code 1 one past the
                        // last; codes 2 and 3 move a page.
                        FDataLink.MoveBy(-FDataLink.ActiveRecord - 1);
                        break;
                    }
                    case 1:
                    {
                        FDataLink.MoveBy(FDataLink.RecordCount - FDataLink.ActiveRecord);
                        break;
                    }
                    case 2:
                    {
                        FDataLink.MoveBy(-VisibleRowCount);
                        break;
                    }
                    case 3:
                    {
                        FDataLink.MoveBy(VisibleRowCount);
                        break;
                    }
                    case 4:
                    {
                        // For sequenced datasets the track position is a record number: 1 or less
                        // goes first, RecordCount or more last, else RecNo.
                        if (dataSet.IsSequenced())
                        {
                            info.cbSize = (uint)(global::System.Runtime.InteropServices.Marshal.SizeOf(typeof(tagSCROLLINFO)));
                            info.fMask = (uint)(7 | 0x0010);
                            _ = Windows.Unit.GetScrollInfo(Handle, 1, ref info);
                            switch (info.nTrackPos)
                            {
                                case <= 1:
                                    dataSet.First();
                                    break;
                                default:
                                {
                                    if (info.nTrackPos >= dataSet.RecordCount) dataSet.Last();
                                    else dataSet.RecNo = info.nTrackPos;
                                    break;
                                }
                            }
                        }
                        else
                            switch (Message.Pos)
                            {
                                // Other datasets use the 0 to 4 scale from UpdateScrollBar: 0
                                // first, 1 and 3 by a page, 4 last; 2 does nothing.
                                case 0:
                                    dataSet.First();
                                    break;
                                case 1:
                                    FDataLink.MoveBy(-VisibleRowCount);
                                    break;
                                case 3:
                                    FDataLink.MoveBy(VisibleRowCount);
                                    break;
                                case 4:
                                    dataSet.Last();
                                    break;
                            }

                        break;
                    }
                    // Codes 7 and 6 go to the last and first record.
                    case 7:
                    {
                        dataSet.Last();
                        break;
                    }
                    case 6:
                    {
                        dataSet.First();
                        break;
                    }
                }
            }

            /// <summary>Method TCustomDBGrid.WMIMEStartComp</summary>
            [MessageMethod(0x10d)]
            public virtual void WMIMEStartComp(ref TMessage Message)
            {
                base.WMIMEStartComp(ref Message);
                // IME composition opens the editor so composed text goes into it.
                ShowEditor();
            }

            /// <summary>Method TCustomDBGrid.WMSetFocus</summary>
            [MessageMethod(0x07)]
            public virtual void WMSetFocus(ref TWMSetFocus Message)
            {
                // The IME is set unless focus is coming back from the in-place editor.
                if (InplaceEditor == null || Message.FocusedWnd != InplaceEditor.Handle) SetIme();
                base.WMSetFocus(ref Message);
            }

            /// <summary>Method TCustomDBGrid.WMKillFocus</summary>
            [MessageMethod(0x08)]
            public virtual void WMKillFocus(ref TWMKillFocus Message)
            {
                // Outside Far East locales only the base handling runs.
                if (!SysUtils.Unit.SysLocale.FarEast)
                {
                    base.WMKillFocus(ref Message);
                    return;
                }

                // The IME returns to screen defaults; the keyboard layout too, unless focus moves
                // to the in-place editor.
                ImeName = Forms.Unit.Screen.DefaultIme;
                ImeMode = TImeMode.imDontCare;
                base.WMKillFocus(ref Message);
                if (InplaceEditor == null || Message.OriginalMessage.WParam != (int)InplaceEditor.Handle)
                    Windows.Unit.ActivateKeyboardLayout(Forms.Unit.Screen.DefaultKbLayout, 0x1u);
            }
        }
    }
}
