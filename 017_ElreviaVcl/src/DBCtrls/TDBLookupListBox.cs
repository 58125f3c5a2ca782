/*
 * Shows the rows of a lookup dataset as a scrolling list. It highlights the row whose key equals
 * KeyValue and moves the dataset cursor in response to keys, mouse drags, the scroll bar and a
 * timer. Height decides how many rows there are: SetRowCount sets Height, and SetBounds snaps the
 * height to whole rows and sizes the link buffer to match. ListLinkDataChanged then copies the
 * link's active record and record count into FRecordIndex and FRecordCount, which Paint, the
 * scroll handlers and key handling all read. Selections go through SelectCurrent, which holds
 * FLockPosition while SelectKeyValue runs. Drags combine mouse capture with window timer 1, which
 * keeps scrolling while the pointer is outside the client area.
 */
namespace Elrevia.Vcl.DBCtrls {
    using System;
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using Elrevia.Delphi;
    using Elrevia.Vcl;      
    
    public partial class TDBLookupListBox : TDBLookupControl {
        /// <summary>
        /// Buffer index of the dataset's active record, or 0 when the list is inactive; relative
        /// moves such as MoveBy(n - FRecordIndex) count from it.
        /// </summary>
        internal int FRecordIndex;
        /// <summary>
        /// Number of records currently held in the link buffer; Paint fills rows at or past this
        /// index with plain background.
        /// </summary>
        internal int FRecordCount;
        /// <summary>
        /// Number of visible rows, derived from the height by SetBounds and never below 1.
        /// </summary>
        internal int FRowCount;
        internal Elrevia.Vcl.Forms.TBorderStyle FBorderStyle;
        /// <summary>
        /// When true, MouseDown does not take focus and Paint draws the focus rectangle even
        /// without focus.
        /// </summary>
        internal bool FPopup;
        /// <summary>
        /// False only when the key is null and the list is at Bof; in that case Paint marks row 0
        /// as the hot row.
        /// </summary>
        internal bool FKeySelected;
        /// <summary>
        /// True from a single left press until release or cancel mode; while it is set, MouseMove
        /// keeps selecting under the pointer.
        /// </summary>
        internal bool FTracking;
        /// <summary>
        /// Records whether timer 1 was started, so StopTimer only kills a timer that TimerScroll
        /// set.
        /// </summary>
        internal bool FTimerActive;
        /// <summary>
        /// Set only while SelectCurrent runs; KeyValueChanged skips relocating the list while it is
        /// true.
        /// </summary>
        internal bool FLockPosition;
        /// <summary>
        /// Last Y seen while tracking, kept unclamped so it can be negative or past ClientHeight;
        /// TimerScroll uses it to pick a direction and speed.
        /// </summary>
        internal int FMousePos;
        /// <summary>
        /// Display text of listField, cached by KeyValueChanged and exposed by SelectedItem.
        /// </summary>
        internal string FSelectedItem;
        /// <summary>
        /// Scans the buffered rows by switching ActiveRecord to each one in turn. It returns the
        /// first index i where Unit.a holds for that row's key and keyValue, and -1 when keyValue
        /// is null or no row matches.
        /// </summary>
        internal int GetKeyIndex ( ) {
            int result;
            int i;
            if ( ! Elrevia.Vcl.Variants.Unit.VarIsNull ( this.keyValue ) ) {
                for ( i = 0; i < this.FRecordCount; i ++ ) {
                    this.ListLink.ActiveRecord = i;
                    object value = this.keyField.Value;
                    // The active record is restored before the test, so the early return below
                    // also leaves the cursor where it was.
                    this.ListLink.ActiveRecord = this.FRecordIndex;
                    if ( Unit.a ( value, this.keyValue ) )
                    {
                        result = i;
                        return result;
                    }
                }
            }
            result = ( - 1 );
            return result;
        }
        /// <summary>
        /// Commits the row under the cursor as the new key. The finally clears FLockPosition even
        /// if SelectKeyValue throws, so later KeyValueChanged calls are not stuck unable to
        /// relocate.
        /// </summary>
        internal void SelectCurrent ( ) {
            this.FLockPosition = true;
            try {
                this.SelectKeyValue ( this.keyField.Value ) ;
            }
            finally {
                this.FLockPosition = false;
            }
        }
        /// <summary>
        /// Converts a client Y into a buffer row and moves the cursor there relative to
        /// FRecordIndex, then selects it. Example: with text height 16, y=50 gives row 3; if
        /// FRecordIndex is 1, the call is MoveBy(2).
        /// </summary>
        internal void SelectItemAt ( int x, int y ) {
            int n;
            // Clamping to the range 0 to ClientHeight-1 means a drag above or below the list
            // selects the top or bottom visible row instead of moving further.
            if (y < 0)  {
                y = (0);
            }
            if ( y >= this.ClientHeight - 1 + 1 ) {
                y = ( this.ClientHeight - 1 );
            }
            n = ( y / this.GetTextHeight ( ) - this.FRecordIndex );
            this.ListLink.DataSet.MoveBy ( n ) ;
            this.SelectCurrent ( ) ;
        }
        /// <summary>
        /// Recreating the window can change the border size, so RowCount is assigned to itself to
        /// recompute Height with the new GetBorderSize and keep the same number of rows.
        /// </summary>
        internal void SetBorderStyle ( Elrevia.Vcl.Forms.TBorderStyle value ) {
            if ( this.FBorderStyle != value ) {
                this.FBorderStyle = value;
                this.RecreateWnd ( ) ;
                this.RowCount = this.RowCount;
            }
        }
        /// <summary>
        /// Clamps the request to between 1 and 100 and sets Height to rows times text height plus
        /// border, for example 7 rows at 16 pixels with a 4-pixel border gives 116. FRowCount is
        /// not written here; SetBounds sets it from the resulting height.
        /// </summary>
        internal void SetRowCount ( int value ) {
            if (( value < 1 ))  {
                value = (1);
            }
            if ( value > 100 ) {
                value = (100);
            }
            this.Height = value * this.GetTextHeight ( ) + GetBorderSize()  ;
        }
        /// <summary>
        /// Kills timer 1 only if TimerScroll started it, then clears the flag so repeated calls do
        /// nothing.
        /// </summary>
        internal void StopTimer ( ) {
            if ( this.FTimerActive ) {
                Elrevia.Vcl.Windows.Unit.KillTimer ( this.Handle, (uint) ( 1 ) ) ;
                this.FTimerActive = false;
            }
        }
        /// <summary>
        /// Ends a drag: stops any auto-scroll timer and releases mouse capture. Both MouseUp and
        /// cancel mode call it.
        /// </summary>
        internal void StopTracking ( ) {
            if ( this.FTracking ) {
                this.StopTimer ( ) ;
                this.FTracking = false;
                this.MouseCapture = false;
            }
        }
        /// <summary>
        /// Auto-scrolls during a drag. A pointer above the client area steps -1 and one below steps
        /// +1, with k being the distance outside in pixels; a pointer inside stops the timer. The
        /// timer is re-armed at 200 - 15*k milliseconds, floored at 0, so scrolling speeds up the
        /// further the pointer is away. Example: Y = ClientHeight+3 gives k=4 and 140 ms; k=14
        /// gives a negative value, which becomes 0.
        /// </summary>
        internal void TimerScroll ( ) {
            int delta;
            int k;
            delta = (0);
            k = (0);
            if ( this.FMousePos < 0 ) {
                delta = ( - 1 );
                k = ( - this.FMousePos );
            }
            else {
                if ( this.FMousePos >= this.ClientHeight ) {
                    delta = (1);
                    k = ( this.FMousePos - this.ClientHeight + 1 );
                }
            }
            if ( delta == 0 )  {
                this.StopTimer ( ) ;
            }
            else {
                // SelectCurrent runs only when MoveBy reports that the cursor actually moved; at
                // either end of the data the timer keeps running but no new key is selected.
                if (this.ListLink.DataSet.MoveBy ( delta ) != 0)  {
                    this.SelectCurrent ( ) ;
                }
                {
                    int n;
                    n = ( 200 - k * 15 );
                    if ( n < 0 ) {
                        n = (0);
                    }
                    // SetTimer with the same window and id 1 replaces any running timer, so each
                    // tick or mouse move resets the interval rather than stacking timers.
                    Elrevia.Vcl.Windows.Unit.SetTimer ( this.Handle, (uint) ( 1 ) , (uint) ( n ), null ) ;
                }
                this.FTimerActive = true;
            }
        }
        /// <summary>
        /// Maps the cursor onto a coarse range of 0 to 4. When the buffer is full (FRecordCount
        /// equals FRowCount), the position is 0 at Bof, 4 at Eof and 2 in between; otherwise the
        /// range and position are both 0. Because Bof is tested first, a dataset that is at both
        /// Bof and Eof reports 0. WMVScroll's thumb handling uses the same three positions.
        /// </summary>
        internal void UpdateScrollBar ( ) {
            int max;
            int pos;
            pos = (0);
            max = (0);
            if ( this.FRecordCount == this.FRowCount ) {
                max = (4);
                if ( ! this.ListLink.DataSet.Bof ) {
                    if ( ! this.ListLink.DataSet.Eof )  {
                        pos = (2);
                    }
                    else {
                        pos = (4);
                    }
                }
            }
            {
                Elrevia.Vcl.Windows.tagSCROLLINFO info;
                info = default ( Elrevia.Vcl.Windows.tagSCROLLINFO );
                info.cbSize = (uint) ( 28 );
                info.fMask = (uint) ( 5 );
                // The bar is rewritten only when reading fails or the position or maximum differ
                // from what was computed, which avoids redundant SetScrollInfo calls on every data
                // change.
                if ( Elrevia.Vcl.Windows.Unit.GetScrollInfo ( this.Handle, 1, ref info ) == false  || info.nPos != pos || info.nMax != max )
                {
                    info.nMin = (0);
                    info.nMax = (max);
                    info.nPos = (pos);
                    Elrevia.Vcl.Windows.Unit.SetScrollInfo ( this.Handle, 1, ref info, true )  ;
                }
            }
        }
        /// <summary>
        /// CreateParams picks a different border style bit for a single border depending on Ctl3D,
        /// so a Ctl3D change recreates the window and reapplies RowCount to fix the height for the
        /// new border.
        /// </summary>
        [Elrevia.Delphi.System.MessageMethod(0xB010)]
        public virtual void CMCtl3DChanged ( ref Elrevia.Vcl.Messages.TMessage Message ) {
            if (Elrevia.Vcl.Controls.Unit.NewStyleControls && this.FBorderStyle == Elrevia.Vcl.Forms.TBorderStyle.bsSingle ) {
                this.RecreateWnd ( ) ;
                this.RowCount = this.RowCount;
            }
            base.CMCtl3DChanged ( ref Message ) ;
        }
        [Elrevia.Delphi.System.MessageMethod(0xB00E)]
        public virtual void CMFontChanged ( ref Elrevia.Vcl.Messages.TMessage Message ) {
            base.CMFontChanged ( ref Message ) ;
            this.Height = this.Height;
        }
        [Elrevia.Delphi.System.MessageMethod(0x001F)]
        public virtual void WMCancelMode ( ref Elrevia.Vcl.Messages.TWMNoParams Message ) {
            this.StopTracking ( ) ;
            base.WMCancelMode ( ref Message ) ;
        }
        [Elrevia.Delphi.System.MessageMethod(0x0113)]
        public virtual void WMTimer ( ref Elrevia.Vcl.Messages.TWMTimer Message ) {
            this.TimerScroll ( ) ;
        }
        [Elrevia.Delphi.System.MessageMethod(0x0115)]
        public virtual void WMVScroll ( ref Elrevia.Vcl.Messages.TWMScroll Message ) {
            this.SearchText = "";
            if ( this.ListLink.DataSet != null ) {
                 switch ( Message.ScrollCode ) {
                    case 0 :
                        {
                            Elrevia.Vcl.Db.TDataSet dataset;
                            dataset = this.ListLink.DataSet;
                            dataset.MoveBy ( - this.FRecordIndex - 1 ) ;
                        }
                        break;
                    case 1 :
                        {
                            Elrevia.Vcl.Db.TDataSet dataset;
                            dataset = this.ListLink.DataSet;
                            dataset.MoveBy ( this.FRecordCount - this.FRecordIndex ) ;
                        }
                        break;
                    case 2 :
                        {
                            Elrevia.Vcl.Db.TDataSet dataset;
                            dataset = this.ListLink.DataSet;
                            dataset.MoveBy ( - this.FRecordIndex - this.FRecordCount + 1 ) ;
                        }
                        break;
                    case 3 :
                        {
                            Elrevia.Vcl.Db.TDataSet dataset;
                            dataset = this.ListLink.DataSet;
                            dataset.MoveBy ( this.FRecordCount - this.FRecordIndex + this.FRecordCount - 2 ) ;
                        }
                        break;
                    case 4 :
                        {
                            Elrevia.Vcl.Db.TDataSet dataset;
                            dataset = this.ListLink.DataSet;
                             // Thumb positions match UpdateScrollBar's range: 0 goes to First and
                             // 4 to Last, while 1 and 3 page like codes 2 and 3; position 2 leaves
                             // the cursor unchanged.
                             switch ( Message.Pos ) {
                                case 0 :
                                    dataset.First ( ) ;
                                    break;
                                case 1 :
                                    dataset.MoveBy ( - this.FRecordIndex - this.FRecordCount + 1 ) ;
                                    break;
                                case 3 :
                                    dataset.MoveBy ( this.FRecordCount - this.FRecordIndex + this.FRecordCount - 2 ) ;
                                    break;
                                case 4 :
                                    dataset.Last ( ) ;
                                    break;
                            }
                        }
                        break;
                    case 6 :
                        {
                            Elrevia.Vcl.Db.TDataSet dataset;
                            dataset = this.ListLink.DataSet;
                            dataset.First ( ) ;
                        }
                        break;
                    case 7 :
                        {
                            Elrevia.Vcl.Db.TDataSet dataset;
                            dataset = this.ListLink.DataSet;
                            dataset.Last ( ) ;
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// A single border adds an extended style bit when new-style controls and Ctl3D are both
        /// on, and a plain style bit otherwise; bsNone adds neither.
        /// </summary>
        protected internal override void CreateParams ( ref Elrevia.Vcl.Controls.TCreateParams Params ) {
            base.CreateParams ( ref Params ) ;
            if ( this.FBorderStyle == Elrevia.Vcl.Forms.TBorderStyle.bsSingle ) {
                 if (Elrevia.Vcl.Controls.Unit.NewStyleControls && this.Ctl3D )
                     Params.ExStyle = Params.ExStyle | 512U;
                 else
                     Params.Style = Params.Style | 8388608U;
            }
        }
        /// <summary>
        /// A new window carries no scroll state, so the bar is synced right after the handle is
        /// created.
        /// </summary>
        protected internal override void CreateWnd ( ) {
            base.CreateWnd ( ) ;
            this.UpdateScrollBar ( ) ;
        }
        /// <summary>
        /// Works only when CanModify. The key chooses a row delta: two codes give -1 and two give
        /// +1; two page by FRowCount-1 rows; and two use the int sentinels MinValue and MaxValue to
        /// mean First and Last.
        /// </summary>
        protected internal override void KeyDown ( ref ushort Key, Elrevia.Vcl.Classes.TShiftState Shift ) {
            int delta;
            base.KeyDown ( ref Key, Shift ) ;
            if ( this.CanModify ( ) ) {
                delta = (0);
                 switch ( Key ) {
                    case 0x0025 :
                    case 0x0026 :
                        delta = ( - 1 );
                        break;
                    case 0x0027 :
                    case 0x0028 :
                        delta = 1;
                        break;
                    case 0x0021 :
                        // Paging by one row less than the visible count keeps one row of overlap;
                        // with 7 rows the delta is -6 or +6.
                        delta = ( 1 - this.FRowCount );
                        break;
                    case 0x0022 :
                        delta = ( this.FRowCount - 1 );
                        break;
                    case 0x0024 :
                        delta = ( Int32.MinValue );
                        break;
                    case 0x0023 :
                        delta = ( Int32.MaxValue );
                        break;
                }
                if ( delta != 0) {
                    this.SearchText = "";
                    if ( delta == Int32.MinValue ) {
                        this.ListLink.DataSet.First ( ) ;
                    }
                    else {
                         if (delta == Int32.MaxValue) {
                             this.ListLink.DataSet.Last ( ) ;
                         }
                         else {
                             int n;
                             // Relative steps count from the row showing KeyValue, not from the
                             // cursor. Example: selected row at buffer index 2 and cursor at 4
                             // gives MoveBy(-2) and then MoveBy(delta).
                             n = ( this.GetKeyIndex ( ) );
                             if ( n >= 0 )
                             {
                                 this.ListLink.DataSet.MoveBy ( n - this.FRecordIndex ) ;
                             }
                             else {
                                 // When no visible row matches the key, KeyValueChanged relocates
                                 // the list and delta is zeroed, so the key only reselects the
                                 // located row.
                                 this.KeyValueChanged ( ) ;
                                 delta = (0);
                             }
                             this.ListLink.DataSet.MoveBy ( delta ) ;
                         }
                    }
                    // Commits the row under the cursor as the new key for every handled key,
                    // including First and Last.
                    this.SelectCurrent ( ) ;
                }
            }
        }
        /// <summary>
        /// Every character goes to ProcessSearchKey after base processing; navigation keys, mouse
        /// presses and scroll messages clear SearchText instead.
        /// </summary>
        protected internal override void KeyPress ( ref char Key ) {
            base.KeyPress ( ref Key ) ;
            this.ProcessSearchKey ( Key ) ;
        }
        /// <summary>
        /// When the list is active and not locked, it tries LocateKey and falls back to First if
        /// that fails. It then caches listField's display text at the current record, or an empty
        /// string when listField is null.
        /// </summary>
        protected internal override void KeyValueChanged ( ) {
            if ( (this.ListActive && ( ! this.FLockPosition )) && ( ! this.LocateKey () )  ) {
                this.ListLink.DataSet.First ( ) ;
            }
            if ( this.listField != null ) {
                this.FSelectedItem = this.listField.DisplayText;
            }
            else {
                this.FSelectedItem = "";
            }
        }
        /// <summary>
        /// Copies the link's buffer state into the fields that Paint and navigation read; an
        /// inactive list zeroes them.
        /// </summary>
        protected internal override void ListLinkDataChanged ( ) {
            if ( this.ListActive ) {
                this.FRecordIndex = (this.ListLink.ActiveRecord);
                this.FRecordCount = (this.ListLink.RecordCount);
                // FKeySelected is false only for a null key at Bof. Example: an empty key while
                // showing the first records makes Paint outline row 0.
                this.FKeySelected = ! ( Elrevia.Vcl.Variants.Unit.VarIsNull ( this.keyValue ) && this.ListLink.DataSet.Bof );
            }
            else {
                this.FRecordIndex = (0);
                this.FRecordCount = (0);
                this.FKeySelected = (false);
            }
            // Scroll bar and repaint updates run only when a window handle exists, because
            // UpdateScrollBar passes Handle to the scroll calls.
            if ( this.HandleAllocated ()) {
                 this.UpdateScrollBar ( ) ;
                 this.Invalidate();
            }
        }
        /// <summary>
        /// Handles only the left button, and the base handler runs for every button. Outside popup
        /// mode it takes focus first and gives up if focus was refused.
        /// </summary>
        protected internal override void MouseDown ( Elrevia.Vcl.Controls.TMouseButton Button, Elrevia.Vcl.Classes.TShiftState Shift, int X, int Y ) {
            if ( Button == Elrevia.Vcl.Controls.TMouseButton.mbLeft ) {
                this.SearchText = "";
                if ( ! this.FPopup ) {
                    this.SetFocus ( ) ;
                    if ( ! this.HasFocus )
                        return;
                }
                if ( this.CanModify ( ) ) {
                       // A double click fires DblClick only when it lands on the current buffer
                       // row, that is, the row the first click just selected.
                       if (( Elrevia.Vcl.Classes.TShiftState.ssDouble & Shift ) != 0) {
                               if ( this.FRecordIndex == Y / this.GetTextHeight ( ) ) {
                                    this.DblClick ( ) ;
                               }
                           }
                       else {
                               // A single press captures the mouse and starts tracking, so moves
                               // outside the control still arrive and drive TimerScroll.
                               this.MouseCapture = true;
                               this.FTracking = true;
                               this.SelectItemAt ( X, Y ) ;
                    }
                }
            }
            base.MouseDown ( Button, Shift, X, Y ) ;
        }
        /// <summary>
        /// During a drag, selection follows the clamped pointer, while the raw Y is kept so
        /// TimerScroll can start auto-scrolling once the pointer leaves the list.
        /// </summary>
        protected internal override void MouseMove ( Elrevia.Vcl.Classes.TShiftState Shift, int X, int Y ) {
            if ( this.FTracking ) {
                this.SelectItemAt ( X, Y ) ;
                this.FMousePos = Y;
                this.TimerScroll ( ) ;
            }
            base.MouseMove ( Shift, X, Y ) ;
        }
        /// <summary>
        /// Tracking stops before the final selection, so the timer cannot fire after release; the
        /// release point then decides the last row.
        /// </summary>
        protected internal override void MouseUp ( Elrevia.Vcl.Controls.TMouseButton Button, Elrevia.Vcl.Classes.TShiftState Shift, int X, int Y ) {
            if ( this.FTracking ) {
                this.StopTracking ( ) ;
                this.SelectItemAt ( X, Y ) ;
            }
            base.MouseUp ( Button, Shift, X, Y ) ;
        }
        /// <summary>
        /// Draws FRowCount rows, each from buffered record i, by switching ActiveRecord per row and
        /// restoring FRecordIndex at the end. Each list field except the last gets
        /// DisplayWidth*cw+4 pixels and a 1-pixel separator line; the last field takes the rest of
        /// the client width. Example: cw 7 and DisplayWidth 10 give a 74-pixel column, a line at
        /// its right edge, and the next column starting one pixel further.
        /// </summary>
        protected internal override void Paint ( ) {
            int i;
            Elrevia.Vcl.Db.TField field;
            Elrevia.Vcl.Types.TRect r;
            int dx;
            int x;
            this.Canvas.Font = this.Font;
            int cw;
            cw = (this.Canvas.TextWidth ( "0" ));
            int ch;
            ch = (this.Canvas.TextHeight ( "0" ));
            int flastindex;
            flastindex = (this.ListFields.Count - 1);
            r = default ( Elrevia.Vcl.Types.TRect );
            // Separator lines use button face unless the control's own color resolves to button
            // face, in which case they use shadow so the lines stay visible.
            if (Elrevia.Vcl.Graphics.Unit.ColorToRGB ( this.Color ) != Elrevia.Vcl.Graphics.Unit.ColorToRGB ( Elrevia.Vcl.Graphics.TColor.clBtnFace ))
                this.Canvas.Pen.Color = Elrevia.Vcl.Graphics.TColor.clBtnFace;
            else
                this.Canvas.Pen.Color = Elrevia.Vcl.Graphics.TColor.clBtnShadow;
            for ( i = 0; i < this.FRowCount; i ++ ) {
                if (this.Enabled)
                    this.Canvas.Font.Color = this.Font.Color;
                else
                    this.Canvas.Font.Color = Elrevia.Vcl.Graphics.TColor.clGrayText;
                this.Canvas.Brush.Color = this.Color;
                bool hot;
                // Before checking the key, only row 0 can be hot, and only when FKeySelected is
                // false.
                if ( ( this.FKeySelected ) || ( i > 0 ) )
                    hot = false;
                else
                    hot = true;
                // Rows are spaced by the height of the "0" glyph in the control's font.
                r.Top = i * ch;
                r.Bottom = (r.Top) + ch;
                if ( i < this.FRecordCount ) {
                    this.ListLink.ActiveRecord = i;
                    // The row whose key matches keyValue is drawn in highlight colors and becomes
                    // hot.
                    if ((! Elrevia.Vcl.Variants.Unit.VarIsNull ( this.keyValue )) && (Unit.a ( this.keyField.Value, this.keyValue )))
                    {
                        this.Canvas.Font.Color = Elrevia.Vcl.Graphics.TColor.clHighlightText;
                        this.Canvas.Brush.Color = Elrevia.Vcl.Graphics.TColor.clHighlight;
                        hot = true;
                    }
                    r.Right = 0;
                    for ( int j = 0; j <= flastindex; j ++ ) {
                        field = this.ListFields[j] as Elrevia.Vcl.Db.TField;
                        // Every column except the last has a fixed width; the last takes whatever
                        // remains of the client width.
                        if ( j < flastindex )
                            dx = (field.get_DisplayWidth() * cw + 4);
                        else
                            dx = (this.ClientWidth - r.Right);
                        string s;
                        s = (field.DisplayText);
                        x = (2);
                        Elrevia.Vcl.Classes.TAlignment Alignment;
                        Alignment = field.Alignment;
                        if (this.UseRightToLeftAlignment())
                            Elrevia.Vcl.Controls.Unit.ChangeBiDiModeAlignment ( ref Alignment ) ;
                        // Right-justified text ends 3 pixels inside the cell and centered text is
                        // centered in dx; other alignments keep the 2-pixel left offset. Alignment
                        // is mirrored first when right-to-left alignment applies.
                        switch ( Alignment ) {
                            case Elrevia.Vcl.Classes.TAlignment.taRightJustify :
                                x = ( dx - this.Canvas.TextWidth ( s ) - 3 );
                                break;
                            case Elrevia.Vcl.Classes.TAlignment.taCenter :
                                x = ( ( dx - this.Canvas.TextWidth ( s ) ) / 2 );
                                break;
                        }
                        r.Left = r.Right;
                        r.Right = r.Right + dx;
                        if (Elrevia.Vcl.SysUtils.Unit.SysLocale.MiddleEast)
                            ((Elrevia.Vcl.Controls.TControlCanvas)this.Canvas).UpdateTextFlags ( ) ;
                        this.Canvas.TextRect ( Elrevia.Vcl.Types.Unit.Rect ( r.Left, r.Top, r.Right, r.Bottom ), r.Left + x, r.Top, s ) ;
                        if ( j < flastindex ) {
                            this.Canvas.MoveTo ( r.Right, r.Top ) ;
                            this.Canvas.LineTo ( r.Right, r.Bottom ) ;
                            r.Right = r.Right + 1;
                            // Once the running right edge reaches the client width, further
                            // columns are skipped for this row.
                            if ( r.Right >= this.ClientWidth ) {
                                break;
                            }
                        }
                    }
                }
                r.Left = 0;
                r.Right = this.ClientWidth;
                // Rows past the buffered records are cleared to the brush color; filled rows were
                // already painted cell by cell by TextRect.
                if ( i >= this.FRecordCount )
                    this.Canvas.FillRect ( r ) ;
                // A focus rectangle across the full row width marks the hot row, but only when
                // focused or in popup mode.
                if ( hot ) {
                    if ( (this.HasFocus) || (this.FPopup) )
                          this.Canvas.DrawFocusRect ( r ) ;
                }
            }
            // The active record is restored only when records exist.
            if ( this.FRecordCount > 0) {
                this.ListLink.ActiveRecord = this.FRecordIndex;
            }
        }
        /// <summary>
        /// The finally refreshes state even if the base throws: an active list relocates the key
        /// and refreshes SelectedItem, while an inactive one zeroes the counters and repaints.
        /// </summary>
        protected internal override void UpdateListFields ( ) {
            try {
                base.UpdateListFields ( ) ;
            }
            finally {
                if ( this.ListActive ) {
                    this.KeyValueChanged ( ) ;
                }
                else {
                    this.ListLinkDataChanged ( ) ;
                }
            }
        }
        /// <summary>
        /// Enabling double clicks lets MouseDown see ssDouble. FBorderStyle is set directly, so no
        /// window is recreated here, and assigning RowCount 7 sets the initial height through
        /// SetRowCount.
        /// </summary>
        public TDBLookupListBox ( System.ComponentModel.Component AOwner ) : base(AOwner) {
            this.ControlStyle |= Elrevia.Vcl.Controls.TControlStyle.csDoubleClicks;
            this.Width = 121;
            this.FBorderStyle = Elrevia.Vcl.Forms.TBorderStyle.bsSingle;
            this.RowCount = 7;
        }
        public override bool ExecuteAction (  Elrevia.Vcl.Classes.TBasicAction  Action  )
        {
            // Returns true when either the base control or the non-null dataLink object handles the
            // action.
            if ( ! base.ExecuteAction ( Action ) && ( this.dataLink == null || ! this.dataLink.ExecuteAction ( Action ) ) ) {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns true when either the base control or the non-null dataLink handles the update.
        /// </summary>
        public override bool UpdateAction (  Elrevia.Vcl.Classes.TBasicAction  Action  ) {
            if ( ! base.UpdateAction ( Action ) && ( this.dataLink == null || ! this.dataLink.UpdateAction ( Action ) ) ) {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Paint consults this method to mirror each field's alignment.
        /// </summary>
        public override bool UseRightToLeftAlignment ( ) {
            return Unit.DBUseRightToLeftAlignment ( this, this.Field ) ;
        }
        [Browsable(false)]
        public object KeyValue {
            [return: Elrevia.Vcl.Variants.Variant]
            get {
                return base.KeyValue;
            }
            [param: Elrevia.Vcl.Variants.Variant]
            set {
                base.KeyValue = value;
            }
        }
        /// <summary>
        /// Read-only; changes only when KeyValueChanged runs.
        /// </summary>
        [Browsable(false)]
        public string SelectedItem {
            get {
                return this.FSelectedItem;
            }
        }
        /// <summary>
        /// Snaps the height to whole rows: rows = (AHeight - border) / text height, with a minimum
        /// of 1, and the height passed on is rows*th+bw. Example: AHeight 120, bw 4 and th 16 give
        /// 7 rows and height 116. When the row count changes, the link buffer is resized to match
        /// and the buffer state is copied again.
        /// </summary>
        public override void SetBounds ( int ALeft, int ATop, int AWidth, int AHeight ) {
            int h;
            int bw;
            int th;
            bw = (  this.GetBorderSize () );
            th = (this.GetTextHeight ( ) );
            h = ( (AHeight - bw) / th );
            // A height smaller than the border makes h zero or negative, so it is clamped to a
            // single row.
            if ( h < 1 ) {
                h = (1);
            }
            this.FRowCount = (h);
            if ( this.ListLink.BufferCount != h ) {
                this.ListLink.BufferCount = (h);
                  this.ListLinkDataChanged ( ) ;
            }
             base.SetBounds ( ALeft, ATop, AWidth, h * th + bw ) ;
        }
        [Browsable(true), DefaultValue((short)(0))]
        public Elrevia.Vcl.Controls.TAlign Align {
            get {
                return base.Align;
            }
            set {
                base.Align = value;
            }
        }
        /// <summary>
        /// Anchors, BiDiMode, Color, Ctl3D, Enabled, Font, ShowHint and Visible are re-exposed as
        /// get, set and stored method trios that pass straight to the base members.
        /// </summary>
        [SpecialName]
        public Elrevia.Vcl.Controls.TAnchors get_Anchors ( ) {
            return base.Anchors;
        }
        [SpecialName]
        public void set_Anchors ( Elrevia.Vcl.Controls.TAnchors Value ) {
            base.Anchors = Value;
        }
        public bool stored_Anchors ( ) {
            return base.stored_Anchors ( ) ;
        }
        [Browsable(true), DefaultValue((short)(15))]
        public Elrevia.Vcl.Controls.TBevelEdges BevelEdges {
            get {
                return base.BevelEdges;
            }
            [param: In]
            set {
                base.BevelEdges = value;
            }
        }
        [Browsable(true), DefaultValue((short)(2))]
        public Elrevia.Vcl.Controls.TBevelCut BevelInner {
            get {
                return base.BevelInner;
            }
            [param: In]
            set {
                base.BevelInner = value;
            }
        }
        [Browsable(true), DefaultValue((short)(1))]
        public Elrevia.Vcl.Controls.TBevelCut BevelOuter {
            get {
                return base.BevelOuter;
            }
            [param: In]
            set {
                base.BevelOuter = value;
            }
        }
        [Browsable(true), DefaultValue((short)(0))]
        public Elrevia.Vcl.Controls.TBevelKind BevelKind {
            get {
                return base.BevelKind;
            }
            [param: In]
            set {
                base.BevelKind = value;
            }
        }
        [Browsable(true), DefaultValue((int)(1))]
        public Elrevia.Vcl.Controls.TBevelWidth BevelWidth {
            get {
                return base.BevelWidth;
            }
            [param: In]
            set {
                base.BevelWidth = value;
            }
        }
        [SpecialName]
        public Elrevia.Vcl.Classes.TBiDiMode get_BiDiMode ( ) {
            return base.BiDiMode;
        }
        [SpecialName]
        public void set_BiDiMode ( Elrevia.Vcl.Classes.TBiDiMode Value ) {
            base.BiDiMode = Value;
        }
        public bool stored_BiDiMode ( ) {
            return base.stored_BiDiMode ( ) ;
        }
        /// <summary>
        /// The setter goes through SetBorderStyle, so a change recreates the window and keeps the
        /// row count.
        /// </summary>
        [Browsable(true), DefaultValue((short)(1))]
        public Elrevia.Vcl.Forms.TBorderStyle BorderStyle {
            get {
                return this.FBorderStyle;
            }
            set {
                this.SetBorderStyle ( value ) ;
            }
        }
        [SpecialName]
        public Elrevia.Vcl.Graphics.TColor get_Color ( ) {
            return base.Color;
        }
        [SpecialName]
        public void set_Color ( Elrevia.Vcl.Graphics.TColor Value ) {
            base.Color = Value;
        }
        public bool stored_Color ( ) {
            return base.stored_Color ( ) ;
        }
        [Browsable(true)]
        public Elrevia.Vcl.Controls.TSizeConstraints Constraints {
            get {
                return base.Constraints;
            }
            [param: In]
            set {
                base.Constraints = value;
            }
        }
        [SpecialName]
        public bool get_Ctl3D ( ) {
            return base.Ctl3D;
        }
        [SpecialName]
        public void set_Ctl3D ( bool Value ) {
            base.Ctl3D = Value;
        }
        public bool stored_Ctl3D ( ) {
            return base.stored_Ctl3D ( ) ;
        }
        [Browsable(true)]
        public string DataField {
            get {
                return base.DataField;
            }
            [param: In]
            set {
                base.DataField = value;
            }
        }
        [Browsable(true)]
        public Elrevia.Vcl.Db.TDataSource DataSource {
            get {
                return base.DataSource;
            }
            set {
                base.DataSource = value;
            }
        }
        [Browsable(true), DefaultValue((short)(-12))]
        public Elrevia.Vcl.Controls.TCursor DragCursor {
            get {
                return base.DragCursor;
            }
            set {
                base.DragCursor = value;
            }
        }
        [Browsable(true), DefaultValue((short)(0))]
        public Elrevia.Vcl.Controls.TDragKind DragKind {
            get {
                return base.DragKind;
            }
            set {
                base.DragKind = value;
            }
        }
        [Browsable(true), DefaultValue((short)(0))]
        public Elrevia.Vcl.Controls.TDragMode DragMode {
            get {
                return base.DragMode;
            }
            set {
                base.DragMode = value;
            }
        }
        [SpecialName]
        public bool get_Enabled ( ) {
            return base.Enabled;
        }
        [SpecialName]
        public void set_Enabled ( bool Value ) {
            base.Enabled = Value;
        }
        public bool stored_Enabled ( ) {
            return base.stored_Enabled ( ) ;
        }
        [SpecialName]
        public Elrevia.Vcl.Graphics.TFont get_Font ( ) {
            return base.Font;
        }
        [SpecialName]
        public void set_Font ( Elrevia.Vcl.Graphics.TFont Value ) {
            base.Font = Value;
        }
        public bool stored_Font ( ) {
            return base.stored_Font ( ) ;
        }
        [Browsable(true), DefaultValue((short)(3))]
        public Elrevia.Vcl.Controls.TImeMode ImeMode {
            get {
                return base.ImeMode;
            }
            set {
                base.ImeMode = value;
            }
        }
        [Browsable(true)]
        [Elrevia.Vcl.Controls.TImeName]
        public string ImeName {
            [return: Elrevia.Vcl.Controls.TImeName]
            get {
                return base.ImeName;
            }
            [param: Elrevia.Vcl.Controls.TImeName]
            set {
                base.ImeName = value;
            }
        }
        [Browsable(true)]
        public string KeyField {
            get {
                return base.KeyField;
            }
            [param: In]
            set {
                base.KeyField = value;
            }
        }
        [Browsable(true)]
        public string ListField {
            get {
                return base.ListField;
            }
            [param: In]
            set {
                base.ListField = value;
            }
        }
        [Browsable(true), DefaultValue((int)(0))]
        public int ListFieldIndex {
            get {
                return base.ListFieldIndex;
            }
            set {
                base.ListFieldIndex = value;
            }
        }
        [Browsable(true)]
        public Elrevia.Vcl.Db.TDataSource ListSource {
            get {
                return base.ListSource;
            }
            set {
                base.ListSource = value;
            }
        }
        [Browsable(true), DefaultValue((short)(0))]
        public Elrevia.Vcl.Classes.TShortCut NullValueKey {
            get {
                return base.NullValueKey;
            }
            set {
                base.NullValueKey = value;
            }
        }
        [Browsable(true), DefaultValue((short)(-1))]
        public bool ParentBiDiMode {
            get {
                return base.ParentBiDiMode;
            }
            set {
                base.ParentBiDiMode = value;
            }
        }
        [Browsable(true), DefaultValue((short)(0))]
        public bool ParentColor {
            get {
                return base.ParentColor;
            }
            set {
                base.ParentColor = value;
            }
        }
        [Browsable(true), DefaultValue((short)(-1))]
        public bool ParentCtl3D {
            get {
                return base.ParentCtl3D;
            }
            set {
                base.ParentCtl3D = value;
            }
        }
        [Browsable(true), DefaultValue((short)(-1))]
        public bool ParentFont {
            get {
                return base.ParentFont;
            }
            set {
                base.ParentFont = value;
            }
        }
        [Browsable(true), DefaultValue((short)(-1))]
        public bool ParentShowHint {
            get {
                return base.ParentShowHint;
            }
            set {
                base.ParentShowHint = value;
            }
        }
        [Browsable(true)]
        public Elrevia.Vcl.Menus.TPopupMenu PopupMenu {
            get {
                return base.PopupMenu;
            }
            set {
                base.PopupMenu = value;
            }
        }
        [Browsable(true), DefaultValue((short)(0))]
        public bool ReadOnly {
            get {
                return base.ReadOnly;
            }
            set {
                base.ReadOnly = value;
            }
        }
        /// <summary>
        /// The getter returns FRowCount as derived by SetBounds, so it can differ from the value
        /// assigned; for example, assigning 0 reads back as 1.
        /// </summary>
        public int RowCount {
            get {
                return this.FRowCount;
            }
            set {
                this.SetRowCount ( value ) ;
            }
        }
        /// <summary>
        /// Always reports RowCount as not stored, so the row count comes from the height through
        /// SetBounds.
        /// </summary>
        public bool stored_RowCount ( ) {
            return false;
        }
        [SpecialName]
        public bool get_ShowHint ( ) {
            return base.ShowHint;
        }
        [SpecialName]
        public void set_ShowHint ( bool Value ) {
            base.ShowHint = Value;
        }
        public bool stored_ShowHint ( ) {
            return base.stored_ShowHint ( ) ;
        }
        [Browsable(true), DefaultValue((short)(-1))]
        public Elrevia.Vcl.Controls.TTabOrder TabOrder {
            get {
                return base.TabOrder;
            }
            set {
                base.TabOrder = value;
            }
        }
        [Browsable(true), DefaultValue((short)(-1))]
        public bool TabStop {
            get {
                return base.TabStop;
            }
            set {
                base.TabStop = value;
            }
        }
        [SpecialName]
        public bool get_Visible ( ) {
            return base.Visible;
        }
        [SpecialName]
        public void set_Visible ( bool Value ) {
            base.Visible = Value;
        }
        public bool stored_Visible ( ) {
            return base.stored_Visible ( ) ;
        }
        /// <summary>
        /// The event accessors carry MethodImplOptions.Synchronized, so each get, set or stored
        /// call locks on this instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Classes.TNotifyEvent get_OnClick ( ) {
            return base.OnClick;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnClick ( [param: In] Elrevia.Vcl.Classes.TNotifyEvent Value ) {
            base.OnClick = Value;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool stored_OnClick ( ) {
            return base.stored_OnClick ( ) ;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Controls.TContextPopupEvent get_OnContextPopup ( ) {
            return base.OnContextPopup;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnContextPopup ( [param: In] Elrevia.Vcl.Controls.TContextPopupEvent Value ) {
            base.OnContextPopup = Value;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Classes.TNotifyEvent get_OnDblClick ( ) {
            return base.OnDblClick;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnDblClick ( [param: In] Elrevia.Vcl.Classes.TNotifyEvent Value ) {
            base.OnDblClick = Value;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Controls.TDragDropEvent get_OnDragDrop ( ) {
            return base.OnDragDrop;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnDragDrop ( [param: In] Elrevia.Vcl.Controls.TDragDropEvent Value ) {
            base.OnDragDrop = Value;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Controls.TDragOverEvent get_OnDragOver ( ) {
            return base.OnDragOver;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnDragOver ( [param: In] Elrevia.Vcl.Controls.TDragOverEvent Value ) {
            base.OnDragOver = Value;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Controls.TEndDragEvent get_OnEndDock ( ) {
            return base.OnEndDock;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnEndDock ( [param: In] Elrevia.Vcl.Controls.TEndDragEvent Value ) {
            base.OnEndDock = Value;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Controls.TEndDragEvent get_OnEndDrag ( ) {
            return base.OnEndDrag;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnEndDrag ( [param: In] Elrevia.Vcl.Controls.TEndDragEvent Value ) {
            base.OnEndDrag = Value;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Classes.TNotifyEvent get_OnEnter ( ) {
            return base.OnEnter;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnEnter ( [param: In] Elrevia.Vcl.Classes.TNotifyEvent Value ) {
            base.OnEnter = Value;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Classes.TNotifyEvent get_OnExit ( ) {
            return base.OnExit;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnExit ( [param: In] Elrevia.Vcl.Classes.TNotifyEvent Value ) {
            base.OnExit = Value;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Controls.TKeyEvent get_OnKeyDown ( ) {
            return base.OnKeyDown;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnKeyDown ( [param: In] Elrevia.Vcl.Controls.TKeyEvent Value ) {
            base.OnKeyDown = Value;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Controls.TKeyPressEvent get_OnKeyPress ( ) {
            return base.OnKeyPress;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnKeyPress ( [param: In] Elrevia.Vcl.Controls.TKeyPressEvent Value ) {
            base.OnKeyPress = Value;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Controls.TKeyEvent get_OnKeyUp ( ) {
            return base.OnKeyUp;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnKeyUp ( [param: In] Elrevia.Vcl.Controls.TKeyEvent Value ) {
            base.OnKeyUp = Value;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Controls.TMouseEvent get_OnMouseDown ( ) {
            return base.OnMouseDown;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnMouseDown ( [param: In] Elrevia.Vcl.Controls.TMouseEvent Value ) {
            base.OnMouseDown = Value;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Controls.TMouseMoveEvent get_OnMouseMove ( ) {
            return base.OnMouseMove;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnMouseMove ( [param: In] Elrevia.Vcl.Controls.TMouseMoveEvent Value ) {
            base.OnMouseMove = Value;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Controls.TMouseEvent get_OnMouseUp ( ) {
            return base.OnMouseUp;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnMouseUp ( [param: In] Elrevia.Vcl.Controls.TMouseEvent Value ) {
            base.OnMouseUp = Value;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Controls.TStartDockEvent get_OnStartDock ( ) {
            return base.OnStartDock;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnStartDock ( [param: In] Elrevia.Vcl.Controls.TStartDockEvent Value ) {
            base.OnStartDock = Value;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Controls.TStartDragEvent get_OnStartDrag ( ) {
            return base.OnStartDrag;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnStartDrag ( [param: In] Elrevia.Vcl.Controls.TStartDragEvent Value ) {
            base.OnStartDrag = Value;
        }
        /// <summary>
        /// Forces Unit's type initializer to run when this class is first initialized.
        /// </summary>
        static TDBLookupListBox() {
            RuntimeHelpers.RunClassConstructor ( typeof ( Unit ).TypeHandle ) ;
        }
    }
}
