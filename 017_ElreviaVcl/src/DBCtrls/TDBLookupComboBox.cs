/*
 * Implements a data-aware lookup combo box that shows the list-field text for the current key
 * value and drops down a child popup list for picking a new key. A left click on the control or
 * Alt+Up/Down calls DropDown, which fills FDataList from ListLink, ListFields and the drop-down
 * settings and then shows it with SetWindowPos. CloseUp hides the list, detaches its ListSource
 * and, when accepted and CanModify allows it, passes the list's KeyValue to SelectKeyValue.
 * KeyValueChanged sets FText and FAlignment, which Paint draws next to a themed or classic
 * drop-down button. FTracking, FPressed and mouse capture let a press on the button be dragged
 * into the open list. Most public members below simply republish base properties and events.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.Types;
using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.WinUtils;
using Elrevia.Vcl.ImgList;
using System.Runtime.CompilerServices;
using Elrevia.Vcl.Consts;
namespace Elrevia.Vcl.DBCtrls
{
    public partial class TDBLookupComboBox : TDBLookupControl
    {
        /// <summary>
        /// Popup list created in the constructor and parented to this control; its ListSource is
        /// assigned only while dropped down and cleared again by CloseUp.
        /// </summary>
        internal TPopupDataList FDataList;
        /// <summary>
        /// Width of the button strip, taken from the system vertical scroll bar width; Paint,
        /// TrackButton and the text layout all measure from ClientWidth minus this value.
        /// </summary>
        internal int FButtonWidth;
        /// <summary>
        /// Text that Paint draws; written only by KeyValueChanged and exposed read-only through
        /// Text.
        /// </summary>
        internal string FText;
        /// <summary>
        /// Upper bound on visible rows in the popup; DropDown lowers it to the record count when
        /// the list dataset has fewer records.
        /// </summary>
        internal int FDropDownRows;
        /// <summary>
        /// Zero means the popup takes the control's own Width when it opens.
        /// </summary>
        internal int FDropDownWidth = 0;
        internal TDropDownAlign FDropDownAlign = TDropDownAlign.daLeft;
        /// <summary>
        /// True from a successful DropDown until CloseUp; it decides whether keys go to the popup
        /// list and whether Paint highlights the text.
        /// </summary>
        internal bool FListVisible;
        /// <summary>
        /// Drawn state of the button, changed only by TrackButton, which repaints on each change.
        /// </summary>
        internal bool FPressed;
        /// <summary>
        /// Set by MouseDown when a click opens the list, so MouseMove can follow the drag; cleared
        /// by StopTracking.
        /// </summary>
        internal bool FTracking;
        internal TAlignment FAlignment;
        internal bool FLookupMode;
        /// <summary>
        /// Hot-tracking flag, maintained only while themes are enabled and read by Paint to choose
        /// the hot button state.
        /// </summary>
        internal bool FMouseInControl;
        internal TNotifyEvent FOnDropDown;
        internal TNotifyEvent FOnCloseUp;
        /// <summary>
        /// Height is set to 0 only to start a layout pass: the SetBounds override ignores the
        /// requested height and computes one from the font and border.
        /// </summary>
        public TDBLookupComboBox(System.ComponentModel.Component AOwner) : base(AOwner)
        {
            ControlStyle = ControlStyle | TControlStyle.csReplicatable;
            Width = 145;
            Height = 0;
            // The list starts hidden and is a child of this control, so it shares the control's
            // lifetime; DropDown later moves it to screen coordinates.
            FDataList = new TPopupDataList(this);
            FDataList.Visible = false;
            ((Elrevia.Vcl.Controls.TControl)FDataList).Parent = (Elrevia.Vcl.Controls.TWinControl)this;
            // Releasing the mouse inside the list closes it; ListMouseUp decides between accepting
            // and cancelling.
            FDataList.set_OnMouseUp(new TMouseEvent(ListMouseUp));
            FButtonWidth = Elrevia.Vcl.Windows.Unit.GetSystemMetrics(Elrevia.Vcl.Windows.Unit.SM_CXVSCROLL);
            FDropDownRows = 7;
        }
        internal void ListMouseUp(object Sender, TMouseButton Button, TShiftState Shift, int X, int Y)
        {
            // X and Y are in the list's coordinates, so a left-button release inside its client
            // area accepts the highlighted key and a release outside (after a drag that left the
            // list) cancels.
            if (Button == TMouseButton.mbLeft) CloseUp(Elrevia.Vcl.Types.Unit.PtInRect(((Elrevia.Vcl.Controls.TControl)FDataList).ClientRect, Elrevia.Vcl.Types.Unit.Point(X, Y)));
        }
        internal void StopTracking()
        {
            // Passing (-1, -1) puts the point outside the button rectangle, so TrackButton clears
            // FPressed and repaints before capture is released.
            if (FTracking)
            {
                TrackButton(-1, -1);
                FTracking = false;
                MouseCapture = false;
            }
        }
        internal void TrackButton(int X, int Y)
        {
            bool NewState;
            // Example: ClientWidth 141 and FButtonWidth 17 give a button rectangle from x=124 to
            // 141, so (130, 5) is pressed and (100, 5) is not; PtInRect treats the right and
            // bottom edges as outside.
            NewState = Elrevia.Vcl.Types.Unit.PtInRect(Elrevia.Vcl.Types.Unit.Rect(ClientWidth - FButtonWidth, 0, ClientWidth, ClientHeight), Elrevia.Vcl.Types.Unit.Point(X, Y));
            // Repainting only when the state flips avoids a redraw on every mouse move during
            // tracking.
            if (FPressed != NewState)
            {
                FPressed = NewState;
                Repaint();
            }
        }
        [Elrevia.Delphi.System.MessageMethodAttribute(45061)]
        public virtual void CMDialogKey(ref TWMKey Message)
        {
            ushort CharCode;
            CharCode = Message.CharCode;
            // Enter and Escape are handled here only while the list is open; when it is closed
            // they fall through to base so the form can still use them.
            if (CharCode == Elrevia.Vcl.Windows.Unit.VK_RETURN || CharCode == Elrevia.Vcl.Windows.Unit.VK_ESCAPE) if (FListVisible)
                {
                    // Enter accepts the list selection and Escape discards it; setting Result to 1
                    // marks the key as consumed.
                    CloseUp(Message.CharCode == Elrevia.Vcl.Windows.Unit.VK_RETURN);
                    ((Elrevia.Vcl.Messages.TWMNoParams)Message).Result = 1;
                    return ;
                }
            base.CMDialogKey(ref Message);
        }
        [Elrevia.Delphi.System.MessageMethodAttribute(45316)]
        public virtual void CMCancelMode(ref TCMCancelMode Message)
        {
            // Cancel-mode notices coming from this control or its own popup list are ignored; any
            // other sender closes the list without accepting.
            if (!System.Object.Equals((System.Object)Message.Sender, (System.Object)this) && !System.Object.Equals((System.Object)Message.Sender, (System.Object)FDataList)) CloseUp(false);
        }
        [Elrevia.Delphi.System.MessageMethodAttribute(45072)]
        public virtual void CMCtl3DChanged(ref TMessage Message)
        {
            if (Elrevia.Vcl.Controls.Unit.NewStyleControls)
            {
                // Recreating the window makes CreateParams run again and choose between the client
                // edge and the plain border; Height = 0 then recomputes the height for the new
                // border.
                RecreateWnd();
                Height = 0;
            }
            base.CMCtl3DChanged(ref Message);
        }
        [Elrevia.Delphi.System.MessageMethodAttribute(45070)]
        public virtual void CMFontChanged(ref TMessage Message)
        {
            base.CMFontChanged(ref Message);
            // The font sets the text height, so the height is recomputed through SetBounds after
            // base has applied the change.
            Height = 0;
        }
        [Elrevia.Delphi.System.MessageMethodAttribute(Elrevia.Vcl.Messages.Unit.WM_CANCELMODE)]
        public virtual void WMCancelMode(ref TWMNoParams Message)
        {
            // Drops capture and the pressed look if the system cancels the mouse mode in the
            // middle of a press.
            StopTracking();
            base.WMCancelMode(ref Message);
        }
        [Elrevia.Delphi.System.MessageMethodAttribute(Elrevia.Vcl.Messages.Unit.WM_KILLFOCUS)]
        public virtual void WMKillFocus(ref TWMKillFocus Message)
        {
            base.WMKillFocus(ref Message);
            // Losing focus always closes the list without accepting its selection.
            CloseUp(false);
        }
        [Elrevia.Delphi.System.MessageMethodAttribute(45116)]
        public virtual void CMBiDiModeChanged(ref TMessage Message)
        {
            base.CMBiDiModeChanged(ref Message);
            // The popup list follows the control's bidirectional mode so its layout matches the
            // control's mirroring.
            FDataList.BiDiMode = BiDiMode;
        }
        [Elrevia.Delphi.System.MessageMethodAttribute(45075)]
        public virtual void CMMouseEnter(ref TMessage Message)
        {
            base.CMMouseEnter(ref Message);
            // Hot tracking runs only with themes enabled and outside the designer, and the flag is
            // set only once per entry.
            if (Elrevia.Vcl.Themes.Unit.ThemeServices().ThemesEnabled && !FMouseInControl && (Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState((System.ComponentModel.Component)this) & TComponentState.csDesigning) == 0)
            {
                FMouseInControl = true;
                Invalidate();
            }
        }
        [Elrevia.Delphi.System.MessageMethodAttribute(45076)]
        public virtual void CMMouseLeave(ref TMessage Message)
        {
            base.CMMouseLeave(ref Message);
            // Clears the hot state on leave so Paint goes back to the normal button look.
            if (Elrevia.Vcl.Themes.Unit.ThemeServices().ThemesEnabled && FMouseInControl)
            {
                FMouseInControl = false;
                Invalidate();
            }
        }
        protected internal TDataLink GetDataLink()
        {
            return (TDataLink)dataLink;
        }
        protected internal override void CreateParams(ref TCreateParams Params)
        {
            base.CreateParams(ref Params);
            // A 3D control on new-style systems gets the sunken client edge; in every other case
            // it gets a single-pixel border.
            if (Elrevia.Vcl.Controls.Unit.NewStyleControls && get_Ctl3D()) Params.ExStyle = Params.ExStyle | unchecked((uint)(Elrevia.Vcl.Windows.Unit.WS_EX_CLIENTEDGE)); else Params.Style = Params.Style | unchecked((uint)(Elrevia.Vcl.Windows.Unit.WS_BORDER));
        }
        protected internal override void Paint()
        {
            int ButtonLeft;
            int TextLeft;
            bool Selected;
            bool SelectedState;
            Elrevia.Vcl.Themes.TThemedComboBox ButtonState;
            int ButtonFlags;
            string S;
            TAlignment TextAlignment;
            TRect R;
            Canvas.Font = Font;
            Canvas.Brush.Color = Color;
            // The text is drawn highlighted only when the control has focus, the list is closed
            // and this is not a replicated copy being painted.
            if (HasFocus && !FListVisible && (ControlState & TControlState.csPaintCopy) == 0) SelectedState = true; else SelectedState = false;
            Selected = SelectedState;
            if (this.get_Enabled()) Canvas.Font.Color = Font.Color; else Canvas.Font.Color = Elrevia.Vcl.Graphics.Unit.clGrayText;
            if (Selected)
            {
                Canvas.Font.Color = Elrevia.Vcl.Graphics.Unit.clHighlightText;
                Canvas.Brush.Color = Elrevia.Vcl.Graphics.Unit.clHighlight;
            }
            // A replicated copy (csPaintCopy) for a lookup field shows that field's current
            // display text, because FText belongs to the live control and not to the record being
            // painted.
            if ((ControlState & TControlState.csPaintCopy) != 0 && dataField != null && dataField.Lookup)
            {
                S = dataField.DisplayText;
                TextAlignment = dataField.Alignment;
            }
            else
            {
                // In the designer with no field bound, the component name is shown so the control
                // can be identified.
                if ((Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState((System.ComponentModel.Component)this) & TComponentState.csDesigning) != 0 && dataField == null) S = Name; else S = FText;
                TextAlignment = FAlignment;
            }
            // Under right-to-left reading the alignment is mirrored before the text position is
            // computed.
            if (UseRightToLeftAlignment()) Elrevia.Vcl.Controls.Unit.ChangeBiDiModeAlignment(ref TextAlignment);
            ButtonLeft = ClientWidth - FButtonWidth;
            TextLeft = 2;
            // Example with ButtonLeft 124 and a text width of 40: right-justified gives
            // 124-40-3=81, centered gives (124-40)/2=42, and left-justified keeps 2.
            switch (TextAlignment)
            {
                case TAlignment.taRightJustify:
                    TextLeft = ButtonLeft - Canvas.TextWidth(S) - 3;
                    break;
                case TAlignment.taCenter:
                    TextLeft = (ButtonLeft - Canvas.TextWidth(S)) / 2;
                    break;
            }
            // The text rectangle keeps a one-pixel margin and stops before the button strip, and
            // TextRect clips any text that is too long.
            Elrevia.Vcl.Windows.Unit.SetRect(out R, 1, 1, ButtonLeft - 1, ClientHeight - 1);
            // With Middle East locale support and right-to-left mode the button moves to the left
            // edge, so the text and its rectangle shift right by FButtonWidth and the rectangle
            // runs to the client edge.
            if (Elrevia.Vcl.SysUtils.Unit.SysLocale.MiddleEast && get_BiDiMode() == TBiDiMode.bdRightToLeft)
            {
                TextLeft = TextLeft + FButtonWidth;
                R.Left = R.Left + FButtonWidth;
                R.Right = ClientWidth;
            }
            if (Elrevia.Vcl.SysUtils.Unit.SysLocale.MiddleEast) ((Elrevia.Vcl.Controls.TControlCanvas)Canvas).UpdateTextFlags();
            Canvas.TextRect(R, TextLeft, 2, S);
            // The focus rectangle is drawn around the text area only, never around the button.
            if (Selected) Canvas.DrawFocusRect(R);
            // The button fills the full client height at the right edge, or the left edge in the
            // mirrored layout below.
            Elrevia.Vcl.Windows.Unit.SetRect(out R, ButtonLeft, 0, ClientWidth, ClientHeight);
            if (Elrevia.Vcl.SysUtils.Unit.SysLocale.MiddleEast && get_BiDiMode() == TBiDiMode.bdRightToLeft)
            {
                R.Left = 0;
                R.Right = FButtonWidth;
            }
            if (Elrevia.Vcl.Themes.Unit.ThemeServices().ThemesEnabled)
            {
                // The button states are checked in order: disabled (list not active or control
                // disabled), then pressed, then hot (mouse inside and list closed), then normal.
                if (!ListActive || !this.get_Enabled()) ButtonState = Elrevia.Vcl.Themes.TThemedComboBox.tcDropDownButtonDisabled; else if (FPressed) ButtonState = Elrevia.Vcl.Themes.TThemedComboBox.tcDropDownButtonPressed; else if (FMouseInControl && !FListVisible) ButtonState = Elrevia.Vcl.Themes.TThemedComboBox.tcDropDownButtonHot; else ButtonState = Elrevia.Vcl.Themes.TThemedComboBox.tcDropDownButtonNormal;
                Elrevia.Vcl.Themes.TThemedElementDetails Details = Elrevia.Vcl.Themes.Unit.ThemeServices().GetElementDetails(ButtonState);
                Elrevia.Vcl.Themes.Unit.ThemeServices().DrawElement(Canvas.Handle, Details, R);
            }
            else
            {
                // The classic drawing path checks inactive and then pressed first, as the themed
                // path does, with a fixed flag value otherwise.
                if (!ListActive || !this.get_Enabled()) ButtonFlags = Elrevia.Vcl.Windows.Unit.DFCS_SCROLLCOMBOBOX | Elrevia.Vcl.Windows.Unit.DFCS_INACTIVE; else if (FPressed) ButtonFlags = Elrevia.Vcl.Windows.Unit.DFCS_SCROLLCOMBOBOX | Elrevia.Vcl.Windows.Unit.DFCS_FLAT | Elrevia.Vcl.Windows.Unit.DFCS_PUSHED; else ButtonFlags = 0x0005;
                Elrevia.Vcl.Windows.Unit.DrawFrameControl(Canvas.Handle, ref R, Elrevia.Vcl.Windows.Unit.DFC_SCROLL, unchecked((uint)(ButtonFlags)));
            }
        }
        protected internal override void KeyDown(ref ushort Key, TShiftState Shift)
        {
            int Delta;
            base.KeyDown(ref Key, Shift);
            // Only a list that has an active dataset reacts to arrow keys; Alt+Up or Alt+Down
            // toggles the popup, and Key is zeroed so no one else handles the press.
            if (ListActive) if (Key == Elrevia.Vcl.Windows.Unit.VK_UP || Key == Elrevia.Vcl.Windows.Unit.VK_DOWN) if ((Shift & TShiftState.ssAlt) != 0)
                    {
                        if (FListVisible) CloseUp(true); else DropDown();
                        Key = 0;
                    }
                    else if (!FListVisible)
                    {
                        // With the list closed, arrows step through the list dataset: if the
                        // current key cannot be located, the cursor goes to the first record,
                        // otherwise it moves one record up or down and the record's key is
                        // selected.
                        if (!LocateKey()) ListLink.DataSet.First(); else
                        {
                            if (Key == Elrevia.Vcl.Windows.Unit.VK_UP) Delta = -1; else Delta = 1;
                            ListLink.DataSet.MoveBy(Delta);
                        }
                        SelectKeyValue((System.Object)keyField.Value);
                        Key = 0;
                    }
            // Keys that were not consumed above go on to the open popup list so it handles its own
            // navigation.
            if (Key != 0 && FListVisible) ((TDBLookupListBox)FDataList).KeyDown(ref Key, Shift);
        }
        protected internal override void KeyPress(ref char Key)
        {
            char KeyChar;
            base.KeyPress(ref Key);
            if (FListVisible)
            {
                KeyChar = Key;
                // While the list is open, Enter (accept) and Escape (cancel) close it and other
                // characters go to the list; while it is closed, typed characters drive the
                // incremental search.
                if (KeyChar == ((char)Elrevia.Vcl.Windows.Unit.VK_RETURN) || KeyChar == Elrevia.Vcl.Windows.Unit.VK_ESCAPE) CloseUp(Key == ((char)Elrevia.Vcl.Windows.Unit.VK_RETURN)); else ((TDBLookupListBox)FDataList).KeyPress(ref Key);
            }
            else ProcessSearchKey(Key);
        }
        protected internal override void KeyValueChanged()
        {
            // In lookup mode the text comes from the bound data field; otherwise the key is
            // located in the list dataset and the list field is read; if neither works, the
            // control shows an empty left-justified text.
            if (lookupMode)
            {
                FText = dataField.DisplayText;
                FAlignment = dataField.Alignment;
            }
            else if (ListActive && LocateKey())
            {
                FText = listField.DisplayText;
                FAlignment = listField.Alignment;
            }
            else
            {
                FText = "";
                FAlignment = TAlignment.taLeftJustify;
            }
            // Invalidate rather than Repaint, so the redraw can be merged with other pending
            // paints.
            Invalidate();
        }
        protected internal override void MouseDown(TMouseButton Button, TShiftState Shift, int X, int Y)
        {
            if (Button == TMouseButton.mbLeft)
            {
                // Focus is requested first; if it does not arrive, the method returns without
                // opening the list or calling base.
                SetFocus();
                if (!HasFocus)
                {
                    return ;
                }
                // Clicking while the list is open closes it without accepting; otherwise the click
                // starts tracking with mouse capture, presses the button and opens the list.
                if (FListVisible) CloseUp(false); else if (ListActive)
                    {
                        MouseCapture = true;
                        FTracking = true;
                        TrackButton(X, Y);
                        DropDown();
                    }
            }
            // Base runs last, so the OnMouseDown handler sees the list already opened or closed.
            base.MouseDown(Button, Shift, X, Y);
        }
        protected internal override void MouseMove(TShiftState Shift, int X, int Y)
        {
            TPoint ListPos;
            if (FTracking)
            {
                TrackButton(X, Y);
                if (FListVisible)
                {
                    // The point is converted to the list's client coordinates by way of screen
                    // coordinates, because the list is positioned in screen space.
                    ListPos = ((Elrevia.Vcl.Controls.TControl)FDataList).ScreenToClient(ClientToScreen(Elrevia.Vcl.Types.Unit.Point(X, Y)));
                    if (Elrevia.Vcl.Types.Unit.PtInRect(((Elrevia.Vcl.Controls.TControl)FDataList).ClientRect, ListPos))
                    {
                        // Once the drag enters the list, tracking ends and a synthetic
                        // left-button-down is sent so the list takes over the drag as its own
                        // selection; base is skipped for this move.
                        StopTracking();
                        Elrevia.Vcl.Windows.Unit.SendMessage(((Elrevia.Vcl.Controls.TWinControl)FDataList).Handle, Elrevia.Vcl.Messages.Unit.WM_LBUTTONDOWN, 0, Elrevia.Vcl.WinUtils.Unit.PointToLParam(ListPos));
                        return ;
                    }
                }
            }
            base.MouseMove(Shift, X, Y);
        }
        protected internal override void MouseUp(TMouseButton Button, TShiftState Shift, int X, int Y)
        {
            // Every mouse release ends button tracking, whether or not it happened over the
            // button.
            StopTracking();
            base.MouseUp(Button, Shift, X, Y);
        }
        protected internal override void UpdateListFields()
        {
            base.UpdateListFields();
            // After the list fields are rebuilt, the displayed text and alignment are refreshed
            // from them.
            KeyValueChanged();
        }
        public virtual void CloseUp(bool Accept)
        {
            object ListValue;
            // Does nothing when the list is not open, so repeated calls from focus loss, cancel
            // mode and key handling are harmless.
            if (FListVisible)
            {
                // Any window still holding capture (for example the list during a drag) is told to
                // cancel its mouse mode before the list is hidden.
                if (Elrevia.Vcl.Windows.Unit.GetCapture() != 0) Elrevia.Vcl.Windows.Unit.SendMessage(Elrevia.Vcl.Windows.Unit.GetCapture(), Elrevia.Vcl.Messages.Unit.WM_CANCELMODE, 0, 0);
                SetFocus();
                // The list's key value is read before its ListSource is cleared, while the list is
                // still bound to the list dataset.
                ListValue = FDataList.KeyValue;
                // Hides the popup in place, without moving, resizing, reordering or activating any
                // window.
                Elrevia.Vcl.Windows.Unit.SetWindowPos(((Elrevia.Vcl.Controls.TWinControl)FDataList).Handle, 0, 0, 0, 0, 0, Elrevia.Vcl.Windows.Unit.SWP_NOACTIVATE | Elrevia.Vcl.Windows.Unit.SWP_NOSIZE | Elrevia.Vcl.Windows.Unit.SWP_NOMOVE | Elrevia.Vcl.Windows.Unit.SWP_NOZORDER | Elrevia.Vcl.Windows.Unit.SWP_HIDEWINDOW);
                FListVisible = false;
                FDataList.ListSource = null;
                Invalidate();
                // The incremental search restarts after each close.
                SearchText = "";
                // The selection is committed only when accepted and modification is allowed;
                // OnCloseUp fires in both cases.
                if (Accept && CanModify()) SelectKeyValue(ListValue);
                if (FOnCloseUp != null) FOnCloseUp((object)this);
            }
        }
        public virtual void DropDown()
        {
            int I;
            int LastIndex;
            int Y;
            TDropDownAlign Align;
            TPoint P;
            string FieldNames = default;
            // Requires a closed list and an active list dataset; OnDropDown fires before the popup
            // is configured, so a handler can still change colors, widths or rows.
            if (!FListVisible && ListActive)
            {
                if (FOnDropDown != null) FOnDropDown((object)this);
                FDataList.Color = Color;
                FDataList.Font = Font;
                if (FDropDownWidth > 0) ((Elrevia.Vcl.Controls.TControl)FDataList).Width = FDropDownWidth; else ((Elrevia.Vcl.Controls.TControl)FDataList).Width = Width;
                FDataList.ReadOnly = !CanModify();
                // Example: with 3 records and DropDownRows 7 the popup shows 3 rows; a record
                // count of 0, or one of at least 7, leaves 7 rows.
                if (ListLink.DataSet.RecordCount > 0 && FDropDownRows > ListLink.DataSet.RecordCount) FDataList.RowCount = ListLink.DataSet.RecordCount; else FDataList.RowCount = FDropDownRows;
                FDataList.KeyField = keyFieldName;
                I = 0;
                LastIndex = ListFields.Count - 1;
                // Joins the list field names into a semicolon-terminated string, for example Name
                // and City give "Name;City;"; with no fields the loop is skipped and FieldNames
                // keeps its default value.
                if (LastIndex >= I)
                {
                    LastIndex++;
                    do
                    {
                        FieldNames = FieldNames + ((TField)(ListFields.get_Items(I))).FieldName + ";";
                        I++;
                    } while (!(I == LastIndex));
                }
                FDataList.ListField = FieldNames;
                // Position of the displayed list field among the list fields, so the popup shows
                // the same column the control paints.
                FDataList.ListFieldIndex = ListFields.IndexOf((System.Object)listField);
                // The source is attached only after the key and list fields are set, and the key
                // value is assigned afterwards so the popup highlights the current record.
                FDataList.ListSource = ListLink.DataSource;
                FDataList.KeyValue = KeyValue;
                // The control's top-left corner is converted to screen coordinates through its
                // parent, because the popup is placed in screen space.
                P = ((Elrevia.Vcl.Controls.TControl)Parent).ClientToScreen(Elrevia.Vcl.Types.Unit.Point(Left, Top));
                Y = P.Y + Height;
                // The popup opens below the control unless it would pass the bottom of the screen;
                // for example P.Y 700, Height 21, popup height 120 and screen height 768 give 841
                // > 768, so Y becomes 580 (above the control).
                if (Y + ((Elrevia.Vcl.Controls.TControl)FDataList).Height > Elrevia.Vcl.Forms.Unit.Screen.Height) Y = P.Y - ((Elrevia.Vcl.Controls.TControl)FDataList).Height;
                Align = FDropDownAlign;
                // For right-to-left alignment left and right alignment swap; center stays as it
                // is.
                if (Unit.DBUseRightToLeftAlignment(this, listField)) if (Align == TDropDownAlign.daLeft) Align = TDropDownAlign.daRight; else if (Align == TDropDownAlign.daRight) Align = TDropDownAlign.daLeft;
                // daRight lines up the right edges and daCenter centers the popup: a 200-wide
                // popup under a 145-wide control moves left by 55 or by 55/2=27; daLeft keeps the
                // left edges aligned.
                switch (Align)
                {
                    case TDropDownAlign.daRight:
                        P.X = P.X - (((Elrevia.Vcl.Controls.TControl)FDataList).Width - Width);
                        break;
                    case TDropDownAlign.daCenter:
                        P.X = P.X - (((Elrevia.Vcl.Controls.TControl)FDataList).Width - Width) / 2;
                        break;
                }
                // The popup is shown without activation, so focus and keyboard input stay with the
                // combo box; the size is kept because the width and rows were set above.
                Elrevia.Vcl.Windows.Unit.SetWindowPos(((Elrevia.Vcl.Controls.TWinControl)FDataList).Handle, 0, P.X, Y, 0, 0, Elrevia.Vcl.Windows.Unit.SWP_NOACTIVATE | Elrevia.Vcl.Windows.Unit.SWP_SHOWWINDOW | Elrevia.Vcl.Windows.Unit.SWP_NOSIZE);
                FListVisible = true;
                // An immediate repaint removes the focus highlight, since Paint highlights only
                // while the list is closed.
                Repaint();
            }
        }
        public override bool ExecuteAction(TBasicAction Action)
        {
            bool Handled;
            // The action counts as handled if base handles it; only otherwise is the data link
            // asked, and a null data link means not handled.
            if (!base.ExecuteAction(Action) && (dataLink == null || !((TDataLink)dataLink).ExecuteAction(Action))) Handled = false; else Handled = true;
            return Handled;
        }
        public override void SetBounds(int ALeft, int ATop, int AWidth, int AHeight)
        {
            // The requested height is always ignored: the height is the text height plus the
            // border size plus 4, for example 13 + 4 + 4 = 21.
            base.SetBounds(ALeft, ATop, AWidth, GetTextHeight() + GetBorderSize() + 4);
        }
        public override bool UpdateAction(TBasicAction Action)
        {
            bool Handled;
            // Same order as ExecuteAction: base first, then the data link if base declines.
            if (!base.UpdateAction(Action) && (dataLink == null || !((TDataLink)dataLink).UpdateAction(Action))) Handled = false; else Handled = true;
            return Handled;
        }
        public override bool UseRightToLeftAlignment()
        {
            // Right-to-left alignment depends on the bound data field, and Paint uses the result
            // to mirror the text alignment.
            return Unit.DBUseRightToLeftAlignment(this, Field);
        }
        [BrowsableAttribute(false)]
        public object KeyValue
        {
            // Reading and writing go through the base key value; assigning it lets the base class
            // update the selection and, through KeyValueChanged, the displayed text.
            [return: Elrevia.Vcl.Variants.Variant]
            get
            {
                return (System.Object)base.KeyValue;
            }
            [param: In]
            [param: Elrevia.Vcl.Variants.Variant]
            set
            {
                base.KeyValue = value;
            }
        }
        [BrowsableAttribute(false)]
        public bool ListVisible
        {
            get
            {
                return FListVisible;
            }
        }
        [BrowsableAttribute(false)]
        public string Text
        {
            get
            {
                return FText;
            }
        }
        /// <summary>
        /// The accessors below republish base properties for the designer and leave their behavior
        /// to the base class.
        /// </summary>
        [SpecialName]
        public TAnchors get_Anchors()
        {
            return base.Anchors;
        }
        [SpecialName]
        public void set_Anchors(TAnchors Value)
        {
            base.Anchors = Value;
        }
        public bool stored_Anchors()
        {
            return base.stored_Anchors();
        }
        [BrowsableAttribute(true)]
        [DefaultValueAttribute((short)15)]
        public TBevelEdges BevelEdges
        {
            get
            {
                return base.BevelEdges;
            }
            [param: In]
            set
            {
                base.BevelEdges = value;
            }
        }
        [BrowsableAttribute(true)]
        [DefaultValueAttribute((short)2)]
        public TBevelCut BevelInner
        {
            get
            {
                return base.BevelInner;
            }
            [param: In]
            set
            {
                base.BevelInner = value;
            }
        }
        [BrowsableAttribute(true)]
        [DefaultValueAttribute((short)1)]
        public TBevelCut BevelOuter
        {
            get
            {
                return base.BevelOuter;
            }
            [param: In]
            set
            {
                base.BevelOuter = value;
            }
        }
        [DefaultValueAttribute((short)0)]
        [BrowsableAttribute(true)]
        public TBevelKind BevelKind
        {
            get
            {
                return base.BevelKind;
            }
            [param: In]
            set
            {
                base.BevelKind = value;
            }
        }
        [DefaultValueAttribute(1)]
        [BrowsableAttribute(true)]
        public TBevelWidth BevelWidth
        {
            get
            {
                return base.BevelWidth;
            }
            [param: In]
            set
            {
                base.BevelWidth = value;
            }
        }
        [SpecialName]
        public TBiDiMode get_BiDiMode()
        {
            return base.BiDiMode;
        }
        [SpecialName]
        public void set_BiDiMode(TBiDiMode Value)
        {
            base.BiDiMode = Value;
        }
        public bool stored_BiDiMode()
        {
            return base.stored_BiDiMode();
        }
        [SpecialName]
        public TColor get_Color()
        {
            return base.Color;
        }
        [SpecialName]
        public void set_Color(TColor Value)
        {
            base.Color = Value;
        }
        public bool stored_Color()
        {
            return base.stored_Color();
        }
        [BrowsableAttribute(true)]
        public TSizeConstraints Constraints
        {
            get
            {
                return base.Constraints;
            }
            [param: In]
            set
            {
                base.Constraints = value;
            }
        }
        [SpecialName]
        public bool get_Ctl3D()
        {
            return base.Ctl3D;
        }
        [SpecialName]
        public void set_Ctl3D(bool Value)
        {
            base.Ctl3D = Value;
        }
        public bool stored_Ctl3D()
        {
            return base.stored_Ctl3D();
        }
        [BrowsableAttribute(true)]
        public string DataField
        {
            get
            {
                return base.DataField;
            }
            [param: In]
            set
            {
                base.DataField = value;
            }
        }
        [BrowsableAttribute(true)]
        public TDataSource DataSource
        {
            get
            {
                return base.DataSource;
            }
            set
            {
                base.DataSource = value;
            }
        }
        [BrowsableAttribute(true)]
        [DefaultValueAttribute((short)(-12))]
        public TCursor DragCursor
        {
            get
            {
                return base.DragCursor;
            }
            set
            {
                base.DragCursor = value;
            }
        }
        [BrowsableAttribute(true)]
        [DefaultValueAttribute((short)0)]
        public TDragKind DragKind
        {
            get
            {
                return base.DragKind;
            }
            set
            {
                base.DragKind = value;
            }
        }
        [DefaultValueAttribute((short)0)]
        [BrowsableAttribute(true)]
        public TDragMode DragMode
        {
            get
            {
                return base.DragMode;
            }
            set
            {
                base.DragMode = value;
            }
        }
        /// <summary>
        /// Read at each DropDown, so a change affects the next opening, not a list that is already
        /// open.
        /// </summary>
        [DefaultValueAttribute((short)0)]
        [BrowsableAttribute(true)]
        public TDropDownAlign DropDownAlign
        {
            get
            {
                return FDropDownAlign;
            }
            set
            {
                FDropDownAlign = value;
            }
        }
        /// <summary>
        /// Also read only in DropDown, and capped there by the list dataset's record count.
        /// </summary>
        [BrowsableAttribute(true)]
        [DefaultValueAttribute(7)]
        public int DropDownRows
        {
            get
            {
                return FDropDownRows;
            }
            set
            {
                FDropDownRows = value;
            }
        }
        /// <summary>
        /// Zero (the default) makes the popup as wide as the control; any positive value sets the
        /// popup width directly.
        /// </summary>
        [BrowsableAttribute(true)]
        [DefaultValueAttribute(0)]
        public int DropDownWidth
        {
            get
            {
                return FDropDownWidth;
            }
            set
            {
                FDropDownWidth = value;
            }
        }
        [SpecialName]
        public bool get_Enabled()
        {
            return base.Enabled;
        }
        [SpecialName]
        public void set_Enabled(bool Value)
        {
            base.Enabled = Value;
        }
        public bool stored_Enabled()
        {
            return base.stored_Enabled();
        }
        [SpecialName]
        public TFont get_Font()
        {
            return base.Font;
        }
        [SpecialName]
        public void set_Font(TFont Value)
        {
            base.Font = Value;
        }
        public bool stored_Font()
        {
            return base.stored_Font();
        }
        [DefaultValueAttribute((short)3)]
        [BrowsableAttribute(true)]
        public TImeMode ImeMode
        {
            get
            {
                return base.ImeMode;
            }
            set
            {
                base.ImeMode = value;
            }
        }
        [BrowsableAttribute(true)]
        [TImeName]
        public string ImeName
        {
            [return: TImeName]
            get
            {
                return base.ImeName;
            }
            [param: TImeName]
            set
            {
                base.ImeName = value;
            }
        }
        [BrowsableAttribute(true)]
        public string KeyField
        {
            get
            {
                return base.KeyField;
            }
            [param: In]
            set
            {
                base.KeyField = value;
            }
        }
        [BrowsableAttribute(true)]
        public string ListField
        {
            get
            {
                return base.ListField;
            }
            [param: In]
            set
            {
                base.ListField = value;
            }
        }
        [BrowsableAttribute(true)]
        [DefaultValueAttribute(0)]
        public int ListFieldIndex
        {
            get
            {
                return base.ListFieldIndex;
            }
            set
            {
                base.ListFieldIndex = value;
            }
        }
        [BrowsableAttribute(true)]
        public TDataSource ListSource
        {
            get
            {
                return base.ListSource;
            }
            set
            {
                base.ListSource = value;
            }
        }
        [DefaultValueAttribute((short)0)]
        [BrowsableAttribute(true)]
        public TShortCut NullValueKey
        {
            get
            {
                return base.NullValueKey;
            }
            set
            {
                base.NullValueKey = value;
            }
        }
        [BrowsableAttribute(true)]
        [DefaultValueAttribute((short)(-1))]
        public bool ParentBiDiMode
        {
            get
            {
                return base.ParentBiDiMode;
            }
            set
            {
                base.ParentBiDiMode = value;
            }
        }
        [DefaultValueAttribute((short)0)]
        [BrowsableAttribute(true)]
        public bool ParentColor
        {
            get
            {
                return base.ParentColor;
            }
            set
            {
                base.ParentColor = value;
            }
        }
        [BrowsableAttribute(true)]
        [DefaultValueAttribute((short)(-1))]
        public bool ParentCtl3D
        {
            get
            {
                return base.ParentCtl3D;
            }
            set
            {
                base.ParentCtl3D = value;
            }
        }
        [BrowsableAttribute(true)]
        [DefaultValueAttribute((short)(-1))]
        public bool ParentFont
        {
            get
            {
                return base.ParentFont;
            }
            set
            {
                base.ParentFont = value;
            }
        }
        [DefaultValueAttribute((short)(-1))]
        [BrowsableAttribute(true)]
        public bool ParentShowHint
        {
            get
            {
                return base.ParentShowHint;
            }
            set
            {
                base.ParentShowHint = value;
            }
        }
        [BrowsableAttribute(true)]
        public TPopupMenu PopupMenu
        {
            get
            {
                return base.PopupMenu;
            }
            set
            {
                base.PopupMenu = value;
            }
        }
        [DefaultValueAttribute((short)0)]
        [BrowsableAttribute(true)]
        public bool ReadOnly
        {
            get
            {
                return base.ReadOnly;
            }
            set
            {
                base.ReadOnly = value;
            }
        }
        [SpecialName]
        public bool get_ShowHint()
        {
            return base.ShowHint;
        }
        [SpecialName]
        public void set_ShowHint(bool Value)
        {
            base.ShowHint = Value;
        }
        public bool stored_ShowHint()
        {
            return base.stored_ShowHint();
        }
        [BrowsableAttribute(true)]
        [DefaultValueAttribute((short)(-1))]
        public TTabOrder TabOrder
        {
            get
            {
                return base.TabOrder;
            }
            set
            {
                base.TabOrder = value;
            }
        }
        [BrowsableAttribute(true)]
        [DefaultValueAttribute((short)(-1))]
        public bool TabStop
        {
            get
            {
                return base.TabStop;
            }
            set
            {
                base.TabStop = value;
            }
        }
        [SpecialName]
        public bool get_Visible()
        {
            return base.Visible;
        }
        [SpecialName]
        public void set_Visible(bool Value)
        {
            base.Visible = Value;
        }
        public bool stored_Visible()
        {
            return base.stored_Visible();
        }
        /// <summary>
        /// Synchronized event accessors lock on this instance, so get and set do not interleave
        /// across threads.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnClick()
        {
            return base.OnClick;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnClick(TNotifyEvent Value)
        {
            base.OnClick = Value;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool stored_OnClick()
        {
            return base.stored_OnClick();
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnCloseUp()
        {
            return FOnCloseUp;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnCloseUp(TNotifyEvent Value)
        {
            FOnCloseUp = Value;
        }
        /// <summary>
        /// A single handler slot: add replaces any handler already set instead of combining
        /// delegates, and remove clears the slot only if the given delegate is the one stored.
        /// </summary>
        public event TNotifyEvent OnCloseUp
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                set_OnCloseUp(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                // A remove with a different delegate leaves the current handler in place.
                if ((object)get_OnCloseUp() == (object)value) set_OnCloseUp(null);
            }
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TContextPopupEvent get_OnContextPopup()
        {
            return base.OnContextPopup;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnContextPopup(TContextPopupEvent Value)
        {
            base.OnContextPopup = Value;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TDragDropEvent get_OnDragDrop()
        {
            return base.OnDragDrop;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnDragDrop(TDragDropEvent Value)
        {
            base.OnDragDrop = Value;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TDragOverEvent get_OnDragOver()
        {
            return base.OnDragOver;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnDragOver(TDragOverEvent Value)
        {
            base.OnDragOver = Value;
        }
        /// <summary>
        /// Fired by DropDown before the popup is configured or shown.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnDropDown()
        {
            return FOnDropDown;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnDropDown(TNotifyEvent Value)
        {
            FOnDropDown = Value;
        }
        /// <summary>
        /// Same single-slot behavior as OnCloseUp: the last handler added wins.
        /// </summary>
        public event TNotifyEvent OnDropDown
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                set_OnDropDown(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if ((object)get_OnDropDown() == (object)value) set_OnDropDown(null);
            }
        }
        /// <summary>
        /// The remaining accessors forward directly to the base class's single-handler event slots.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TEndDragEvent get_OnEndDock()
        {
            return base.OnEndDock;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnEndDock(TEndDragEvent Value)
        {
            base.OnEndDock = Value;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TEndDragEvent get_OnEndDrag()
        {
            return base.OnEndDrag;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnEndDrag(TEndDragEvent Value)
        {
            base.OnEndDrag = Value;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnEnter()
        {
            return base.OnEnter;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnEnter(TNotifyEvent Value)
        {
            base.OnEnter = Value;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TNotifyEvent get_OnExit()
        {
            return base.OnExit;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnExit(TNotifyEvent Value)
        {
            base.OnExit = Value;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TKeyEvent get_OnKeyDown()
        {
            return base.OnKeyDown;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnKeyDown(TKeyEvent Value)
        {
            base.OnKeyDown = Value;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TKeyPressEvent get_OnKeyPress()
        {
            return base.OnKeyPress;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnKeyPress(TKeyPressEvent Value)
        {
            base.OnKeyPress = Value;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TKeyEvent get_OnKeyUp()
        {
            return base.OnKeyUp;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnKeyUp(TKeyEvent Value)
        {
            base.OnKeyUp = Value;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TMouseEvent get_OnMouseDown()
        {
            return base.OnMouseDown;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnMouseDown(TMouseEvent Value)
        {
            base.OnMouseDown = Value;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TMouseMoveEvent get_OnMouseMove()
        {
            return base.OnMouseMove;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnMouseMove(TMouseMoveEvent Value)
        {
            base.OnMouseMove = Value;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TMouseEvent get_OnMouseUp()
        {
            return base.OnMouseUp;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnMouseUp(TMouseEvent Value)
        {
            base.OnMouseUp = Value;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TStartDockEvent get_OnStartDock()
        {
            return base.OnStartDock;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnStartDock(TStartDockEvent Value)
        {
            base.OnStartDock = Value;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TStartDragEvent get_OnStartDrag()
        {
            return base.OnStartDrag;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnStartDrag(TStartDragEvent Value)
        {
            base.OnStartDrag = Value;
        }
    }
}
