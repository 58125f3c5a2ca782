// Stand-in for the component library's StdCtrls unit. What the window system's controls do by themselves is done
// in DefaultHandler: an edit keeps its text and selection, takes the characters typed (WM_CHAR), Delete and the
// clipboard messages, and tells of each change (Change); list and combo boxes keep their items and the selected
// index; a check box toggles on a click or Space; a button clicks on Space or a mouse click and ends a modal form
// with its ModalResult. Each paints a plain look (border, text, items) on the device context of WM_PAINT.
using System;
using System.ComponentModel;
using System.Drawing;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Types;
using W = Elrevia.Vcl.Windows.Unit;
using M = Elrevia.Vcl.Messages.Unit;

namespace Elrevia.Vcl.StdCtrls
{
    public enum TEditCharCase : byte { ecNormal, ecUpperCase, ecLowerCase }
    public enum TScrollStyle : byte { ssNone, ssHorizontal, ssVertical, ssBoth }
    public enum TComboBoxStyle : byte { csDropDown, csSimple, csDropDownList, csOwnerDrawFixed, csOwnerDrawVariable }
    public enum TListBoxStyle : byte { lbStandard, lbOwnerDrawFixed, lbOwnerDrawVariable, lbVirtual, lbVirtualOwnerDraw }
    public enum TCheckBoxState : byte { cbUnchecked, cbChecked, cbGrayed }
    public enum TLeftRight : byte { taLeftJustify, taRightJustify }
    public enum TTextLayout : byte { tlTop, tlCenter, tlBottom }
    [Flags] public enum TOwnerDrawState : ushort { odSelected = 1, odGrayed = 2, odDisabled = 4, odChecked = 8, odFocused = 16, odDefault = 32, odComboBoxEdit = 4096 }
    public delegate void TDrawItemEvent(TWinControl Control, int Index, TRect Rect, TOwnerDrawState State);
    public delegate void TMeasureItemEvent(TWinControl Control, int Index, ref int Height);

    /// <summary>Draws the plain look of a window: a sunken or flat frame with a filled client.</summary>
    internal static class Look
    {
        public static void Frame(System.Drawing.Graphics g, int w, int h, TColor color, bool border)
        {
            using (var b = new SolidBrush(Graphics.Unit.ToColor(color))) g.FillRectangle(b, 0, 0, w, h);
            if (border) g.DrawRectangle(SystemPens.ControlDark, 0, 0, w - 1, h - 1);
        }
        public static void Text(System.Drawing.Graphics g, string text, TFont font, int x, int y, bool enabled = true)
        {
            using (Font f = font.ToFont())
            using (var b = new SolidBrush(enabled ? Graphics.Unit.ToColor(font.Color) : System.Drawing.Color.Gray))
                g.DrawString(text ?? "", f, b, x, y, StringFormat.GenericTypographic);
        }
        public static bool IsPaint(object Message, out System.Drawing.Graphics g)
        {
            TMessage m = M.UnwrapMessage(Message);
            g = m.Msg == M.WM_PAINT && m.WParam != 0 ? W.CanvasOf((uint)m.WParam) : null;
            return g != null;
        }
    }

    /// <summary>An edit box: its text, selection and limits; it takes typed characters and the clipboard messages.</summary>
    public class TCustomEdit : TWinControl
    {
        internal int FMaxLength, FSelStart, FSelLength;
        internal bool FReadOnly, FModified, FAutoSelect = true, FHideSelection = true;
        internal TEditCharCase FCharCase;
        internal char FPasswordChar;
        internal Forms.TBorderStyle FBorderStyle = Forms.TBorderStyle.bsSingle;
        internal string FUndoText;
        public TNotifyEvent OnChange;

        public TCustomEdit(Component AOwner) : base(AOwner)
        {
            FWidth = 121; FHeight = 21; FTabStop = true;
            FControlStyle = TControlStyle.csClickEvents | TControlStyle.csSetCaption | TControlStyle.csDoubleClicks | TControlStyle.csFixedHeight;
        }
        public int MaxLength { get => FMaxLength; set => FMaxLength = value; }
        public bool ReadOnly { get => FReadOnly; set => FReadOnly = value; }
        public bool Modified { get => FModified; set => FModified = value; }
        public bool AutoSelect { get => FAutoSelect; set => FAutoSelect = value; }
        public bool HideSelection { get => FHideSelection; set => FHideSelection = value; }
        public TEditCharCase CharCase { get => FCharCase; set { FCharCase = value; SetTextKeepingSel(ApplyCase(FText)); } }
        public char PasswordChar { get => FPasswordChar; set => FPasswordChar = value; }
        public Forms.TBorderStyle BorderStyle { get => FBorderStyle; set => FBorderStyle = value; }
        public int SelStart { get => FSelStart; set { FSelStart = global::System.Math.Max(0, global::System.Math.Min(value, FText.Length)); FSelLength = 0; } }
        public string SelText { get => FText.Substring(FSelStart, FSelLength); set => ReplaceSel(value ?? ""); }
        public void SelectAll() { FSelStart = 0; FSelLength = FText.Length; }
        public void Clear() => SetText("");
        public void ClearSelection() => ReplaceSel("");
        /// <summary>
        /// The selection is copied even when PasswordChar is set, whereas the edit window refuses
        /// to copy or cut from a password edit.
        /// </summary>
        public void CopyToClipboard() { if (FSelLength > 0) Clipbrd.Unit.Clipboard().AsText = SelText; }
        public void CutToClipboard() => Perform(M.WM_CUT, 0, 0);
        public void PasteFromClipboard() => Perform(M.WM_PASTE, 0, 0);
        public void Undo() => Perform(M.WM_UNDO, 0, 0);
        string ApplyCase(string s) => FCharCase == TEditCharCase.ecUpperCase ? s.ToUpper() : FCharCase == TEditCharCase.ecLowerCase ? s.ToLower() : s;
        protected internal virtual void Change() { FModified = true; OnChange?.Invoke(this); }

        /// <summary>Setting the text tells of the change, as the edit window does.</summary>
        protected internal override void SetText(string Value)
        {
            Value = ApplyCase(Value ?? "");
            if (Value == FText) return;
            FText = Value;
            FSelStart = global::System.Math.Min(FSelStart, FText.Length); FSelLength = 0;
            Perform(M.CM_TEXTCHANGED, 0, 0);
            Change();
        }
        void SetTextKeepingSel(string Value) { if (Value != FText) { FText = Value; Change(); } }
        /// <summary>Typing: the selection is replaced, up to MaxLength, and the change is told.</summary>
        protected internal void ReplaceSel(string Value)
        {
            string text = FText.Substring(0, FSelStart) + ApplyCase(Value) + FText.Substring(FSelStart + FSelLength);
            // A replacement that would pass MaxLength is refused whole, and pasted line breaks are
            // kept; the edit window cuts a paste down to fit the limit, and a single-line edit
            // stops it at the first line break.
            if (FMaxLength > 0 && text.Length > FMaxLength) return;
            FUndoText = FText;
            FText = text;
            FSelStart += Value.Length; FSelLength = 0;
            Perform(M.CM_TEXTCHANGED, 0, 0);
            Change();
        }
        [MessageMethod((int)M.CM_ENTER)]
        public override void CMEnter(ref TWMNoParams Message)
        {
            // A memo inherits this and so selects all its text on entry too; the component library
            // skips the select-all for a multi-line edit.
            if (FAutoSelect && (FControlState & TControlState.csLButtonDown) == 0) SelectAll();
            base.CMEnter(ref Message);
        }
        [MessageMethod((int)M.WM_CUT)]
        public virtual void WMCut(ref TMessage Message) => CallDefault(Message);
        [MessageMethod((int)M.WM_PASTE)]
        public virtual void WMPaste(ref TMessage Message) => CallDefault(Message);
        [MessageMethod((int)M.WM_UNDO)]
        public virtual void WMUndo(ref TMessage Message) => CallDefault(Message);

        /// <summary>What the edit window does with a message that no handler took.</summary>
        public override void DefaultHandler(ref object Message)
        {
            TMessage m = M.UnwrapMessage(Message);
            switch (m.Msg)
            {
                case M.WM_CHAR:
                    char ch = (char)m.WParam;
                    if (FReadOnly) return;
                    // Characters below a space other than backspace are dropped, so Ctrl+C,
                    // Ctrl+V, Ctrl+X and Ctrl+Z, which reach the edit window as such characters
                    // and copy, paste, cut and undo there, do nothing here.
                    if (ch == '\b') { if (FSelLength == 0 && FSelStart > 0) { FSelStart--; FSelLength = 1; } if (FSelLength > 0) ReplaceSel(""); }
                    else if (ch >= ' ') ReplaceSel(ch.ToString());
                    return;
                case M.WM_KEYDOWN:
                    switch (m.WParam)
                    {
                        case W.VK_DELETE: if (!FReadOnly) { if (FSelLength == 0 && FSelStart < FText.Length) FSelLength = 1; if (FSelLength > 0) ReplaceSel(""); } break;
                        // Shift is not looked at, so Shift with the arrows, Home or End moves the
                        // caret without widening the selection as the edit window would.
                        case W.VK_LEFT: SelStart = FSelStart - 1; break;
                        case W.VK_RIGHT: SelStart = FSelStart + FSelLength + 1; break;
                        case W.VK_HOME: SelStart = 0; break;
                        case W.VK_END: SelStart = FText.Length; break;
                    }
                    return;
                case M.WM_CUT: if (!FReadOnly && FSelLength > 0) { CopyToClipboard(); ReplaceSel(""); } return;
                case M.WM_COPY: CopyToClipboard(); return;
                case M.WM_PASTE: if (!FReadOnly) ReplaceSel(Clipbrd.Unit.Clipboard().AsText); return;
                case M.WM_CLEAR: if (!FReadOnly) ReplaceSel(""); return;
                case M.WM_UNDO: if (!FReadOnly && FUndoText != null) { string t = FText; FText = FUndoText; FUndoText = t; FSelStart = FSelLength = 0; Change(); } return;
                case M.WM_GETDLGCODE: m.Result = W.DLGC_WANTARROWS | W.DLGC_WANTCHARS; return;
                case M.WM_PAINT:
                    if (m.WParam == 0) return;
                    System.Drawing.Graphics g = W.CanvasOf((uint)m.WParam);
                    Look.Frame(g, FWidth, FHeight, FColor, FBorderStyle != Forms.TBorderStyle.bsNone);
                    Look.Text(g, FPasswordChar != 0 ? new string(FPasswordChar, FText.Length) : FText, FFont, 3, 3, Enabled);
                    return;
                case 207: /* EM_SETREADONLY */ FReadOnly = m.WParam != 0; m.Result = 1; return;
                // A fixed margin of 1 on each side, whatever the margins are; the edit window
                // reports the margins last set.
                case 212: /* EM_GETMARGINS */ m.Result = 1 | (1 << 16); return;
                case 177: /* EM_SETSEL */ FSelStart = global::System.Math.Max(0, global::System.Math.Min(m.WParam, FText.Length)); FSelLength = m.LParam < 0 ? FText.Length - FSelStart : global::System.Math.Max(0, global::System.Math.Min(m.LParam, FText.Length) - FSelStart); return;
            }
            base.DefaultHandler(ref Message);
        }
        protected internal override void CreateParams(ref TCreateParams Params)
        {
            base.CreateParams(ref Params);
            if (FBorderStyle == Forms.TBorderStyle.bsSingle) Params.Style |= W.WS_BORDER;
        }
    }

    public partial class TEdit : TCustomEdit
    {
        public TEdit(Component AOwner) : base(AOwner) { }
    }

    /// <summary>A multi-line edit: its lines are its text split at line breaks.</summary>
    public partial class TCustomMemo : TCustomEdit
    {
        internal TMemoStrings FLines;
        internal bool FWordWrap = true, FWantTabs, FWantReturns = true;
        internal TScrollStyle FScrollBars;
        internal TAlignment FAlignment;
        public TCustomMemo(Component AOwner) : base(AOwner)
        {
            FWidth = 185; FHeight = 89;
            FLines = new TMemoStrings(this);
            FControlStyle &= ~TControlStyle.csFixedHeight;
        }
        public TStrings Lines { get => FLines; set => FLines.Assign(value); }
        public bool WordWrap { get => FWordWrap; set => FWordWrap = value; }
        public bool WantTabs { get => FWantTabs; set => FWantTabs = value; }
        public bool WantReturns { get => FWantReturns; set => FWantReturns = value; }
        public TScrollStyle ScrollBars { get => FScrollBars; set => FScrollBars = value; }
        public TAlignment Alignment { get => FAlignment; set => FAlignment = value; }
        /// <summary>
        /// A typed Tab falls through to the edit's handling, which drops characters below a space,
        /// so WantTabs changes only the dialog code; the component library's memo puts the tab into
        /// its text.
        /// </summary>
        public override void DefaultHandler(ref object Message)
        {
            TMessage m = M.UnwrapMessage(Message);
            if (m.Msg == M.WM_CHAR && m.WParam == 13) { if (FWantReturns && !FReadOnly) ReplaceSel("\r\n"); return; }
            if (m.Msg == M.WM_GETDLGCODE) { m.Result = W.DLGC_WANTARROWS | W.DLGC_WANTCHARS | (FWantTabs ? W.DLGC_WANTTAB : 0) | (FWantReturns ? W.DLGC_WANTALLKEYS : 0); return; }
            if (m.Msg == M.WM_KEYDOWN && (m.WParam == W.VK_HOME || m.WParam == W.VK_END) && W.GetKeyState(W.VK_CONTROL) >= 0)
            {
                // Home and End go to the start and end of the caret's line; with Ctrl, of the whole text.
                int end = FText.IndexOf('\n', FSelStart);
                if (m.WParam == W.VK_HOME) SelStart = FSelStart == 0 ? 0 : FText.LastIndexOf('\n', FSelStart - 1) + 1;
                else SelStart = end < 0 ? FText.Length : end > 0 && FText[end - 1] == '\r' ? end - 1 : end;
                return;
            }
            base.DefaultHandler(ref Message);
        }

        internal class TMemoStrings : TStrings
        {
            readonly TCustomMemo memo;
            public TMemoStrings(TCustomMemo Memo) { memo = Memo; }
            string[] Lines() => memo.FText.Length == 0 ? new string[0] : memo.FText.Replace("\r\n", "\n").TrimEnd('\n').Split('\n');
            protected internal override string Get(int Index) => Lines()[Index];
            protected internal override int GetCount() => Lines().Length;
            public override void Insert(int Index, string S)
            {
                var l = new System.Collections.Generic.List<string>(Lines());
                l.Insert(Index, S);
                memo.SetText(string.Join("\r\n", l));
            }
            public override void Clear() => memo.SetText("");
            /// <summary>The text becomes the memo's at once: the same text leaves the caret where it is, a new one puts it at the start.</summary>
            protected internal override void SetTextStr(string Value) { if (Value != memo.FText) memo.FSelStart = 0; memo.SetText(Value); }
            public override void Delete(int Index)
            {
                var l = new System.Collections.Generic.List<string>(Lines());
                l.RemoveAt(Index);
                memo.SetText(string.Join("\r\n", l));
            }
        }
    }

    public partial class TMemo : TCustomMemo
    {
        public TMemo(Component AOwner) : base(AOwner) { }
    }

    /// <summary>A combo box: an edit over a list of items; choosing an item sets the text and tells of the change.</summary>
    public class TCustomComboBox : TWinControl
    {
        internal TStrings FItems;
        internal int FItemIndex = -1, FDropDownCount = 8, FItemHeight = 16, FMaxLength;
        internal TComboBoxStyle FStyle;
        internal bool FSorted, FDroppedDown, FAutoComplete = true, FAutoDropDown;
        internal TEditCharCase FCharCase;
        internal uint FEditHandle, FListHandle;
        public TNotifyEvent OnChange, OnDropDown, OnCloseUp;
        public TDrawItemEvent OnDrawItem;
        public TMeasureItemEvent OnMeasureItem;
        public TCustomComboBox(Component AOwner) : base(AOwner)
        {
            FWidth = 145; FHeight = 21; FTabStop = true;
            FItems = new TStringList();
            FControlStyle = TControlStyle.csCaptureMouse | TControlStyle.csSetCaption | TControlStyle.csDoubleClicks | TControlStyle.csFixedHeight;
        }
        public TStrings Items { get => FItems; set => SetItems(value); }
        protected internal virtual void SetItems(TStrings Value) => FItems.Assign(Value);
        public int ItemIndex { get => GetItemIndex(); set => SetItemIndex(value); }
        protected internal virtual int GetItemIndex() => FItemIndex;
        protected internal virtual void SetItemIndex(int Value)
        {
            FItemIndex = Value < 0 || Value >= FItems.Count ? -1 : Value;
            // With no item chosen an editable box keeps its text; the combo box window clears the
            // edit part when the selection is set to -1.
            FText = FItemIndex < 0 ? (FStyle == TComboBoxStyle.csDropDown || FStyle == TComboBoxStyle.csSimple ? FText : "") : FItems.get_Strings(FItemIndex);
        }
        public TComboBoxStyle Style { get => FStyle; set => SetStyle(value); }
        protected internal virtual void SetStyle(TComboBoxStyle Value) { FStyle = Value; RecreateWnd(); }
        public int DropDownCount { get => FDropDownCount; set => FDropDownCount = value; }
        public int ItemHeight { get => FItemHeight; set => FItemHeight = value; }
        /// <summary>
        /// Sorted is only stored, here and in the list box: items stay in the order added, where
        /// the component library keeps them sorted.
        /// </summary>
        public bool Sorted { get => FSorted; set => FSorted = value; }
        public bool AutoComplete { get => FAutoComplete; set => FAutoComplete = value; }
        public bool AutoDropDown { get => FAutoDropDown; set => FAutoDropDown = value; }
        public TEditCharCase CharCase { get => FCharCase; set => FCharCase = value; }
        public int MaxLength { get => FMaxLength; set => FMaxLength = value; }
        public uint EditHandle { get { HandleNeeded(); return FEditHandle; } }
        public bool DroppedDown
        {
            get => FDroppedDown;
            set { if (FDroppedDown == value) return; FDroppedDown = value; if (value) DropDown(); else CloseUp(); }
        }
        public int SelStart, SelLength;
        public void SelectAll() { SelStart = 0; SelLength = FText.Length; }
        public void Clear() { FItems.Clear(); SetText(""); }
        protected internal virtual void Change() => OnChange?.Invoke(this);
        protected internal virtual void DropDown() => OnDropDown?.Invoke(this);
        protected internal virtual void CloseUp() => OnCloseUp?.Invoke(this);
        protected internal virtual void Select() => Change();
        protected internal virtual void ComboWndProc(ref TMessage Message, uint ComboWnd, nint ComboProc) => CallDefault(Message);
        /// <summary>The edit part and the list part are windows of their own; their messages reach ComboWndProc.</summary>
        protected internal override void CreateWnd()
        {
            base.CreateWnd();
            FEditHandle = FStyle == TComboBoxStyle.csDropDownList ? 0 : W.RegisterWindow(new TComboPart(this, true));
            FListHandle = W.RegisterWindow(new TComboPart(this, false));
        }
        protected internal override void DestroyWnd()
        {
            if (FEditHandle != 0) W.UnregisterWindow(FEditHandle);
            if (FListHandle != 0) W.UnregisterWindow(FListHandle);
            FEditHandle = FListHandle = 0;
            base.DestroyWnd();
        }
        internal class TComboPart : Windows.TPlainWindow
        {
            public TComboPart(TCustomComboBox Owner, bool Edit)
            {
                ClassName = Edit ? "EDIT" : "COMBOLBOX";
                Proc = (ref TMessage m) => Owner.ComboWndProc(ref m, Edit ? Owner.FEditHandle : Owner.FListHandle, 0);
            }
        }
        protected internal override void SetText(string Value)
        {
            Value = Value ?? "";
            if (FStyle == TComboBoxStyle.csDropDownList) { SetItemIndex(FItems.IndexOf(Value)); return; }
            if (Value == FText) return;
            FText = Value;
            FItemIndex = FItems.IndexOf(Value);
            Perform(M.CM_TEXTCHANGED, 0, 0);
        }

        /// <summary>The combo box window: typed characters edit the text (or pick the item they start with, in a list-only box), arrows move the selection.</summary>
        public override void DefaultHandler(ref object Message)
        {
            TMessage m = M.UnwrapMessage(Message);
            switch (m.Msg)
            {
                case M.WM_CHAR:
                    char ch = (char)m.WParam;
                    if (FStyle == TComboBoxStyle.csDropDownList || FStyle >= TComboBoxStyle.csOwnerDrawFixed)
                    {
                        // The first item with that letter is chosen on every press, where the
                        // list-only combo box window moves on to the next item with the same
                        // letter.
                        for (int i = 0; i < FItems.Count; i++)
                            if (FItems.get_Strings(i).StartsWith(ch.ToString(), StringComparison.OrdinalIgnoreCase)) { SetItemIndex(i); Select(); break; }
                        return;
                    }
                    // The character goes at the end of the text, not at SelStart, with no
                    // MaxLength or CharCase, and AutoComplete adds nothing, unlike the combo box's
                    // edit part and the component library's auto-completion.
                    if (ch == '\b') { if (FText.Length > 0) FText = FText.Substring(0, FText.Length - 1); }
                    else if (ch >= ' ') FText += ch;
                    else return;
                    FItemIndex = FItems.IndexOf(FText);
                    Change();
                    return;
                case M.WM_KEYDOWN:
                    if (m.WParam == W.VK_DOWN || m.WParam == W.VK_UP)
                    {
                        int i = global::System.Math.Max(0, global::System.Math.Min(FItems.Count - 1, FItemIndex + (m.WParam == W.VK_DOWN ? 1 : -1)));
                        if (i != FItemIndex && FItems.Count > 0) { SetItemIndex(i); Select(); }
                    }
                    return;
                case M.WM_GETDLGCODE: m.Result = W.DLGC_WANTARROWS | W.DLGC_WANTCHARS; return;
                case M.WM_PAINT:
                    if (m.WParam == 0) return;
                    System.Drawing.Graphics g = W.CanvasOf((uint)m.WParam);
                    // Owner-draw styles are painted here too; OnDrawItem and OnMeasureItem are
                    // never called, where the component library hands each item of an owner-draw
                    // box to OnDrawItem.
                    Look.Frame(g, FWidth, FHeight, FColor, true);
                    Look.Text(g, FText, FFont, 3, 3, Enabled);
                    var r = new TRect(FWidth - 17, 1, FWidth - 1, FHeight - 1);
                    W.DrawFrameControl((uint)m.WParam, ref r, W.DFC_SCROLL, W.DFCS_SCROLLCOMBOBOX);
                    return;
            }
            base.DefaultHandler(ref Message);
        }
    }

    public partial class TComboBox : TCustomComboBox
    {
        public TComboBox(Component AOwner) : base(AOwner) { }
    }

    /// <summary>A list box: its items and the selected one; a click or an arrow key selects.</summary>
    public partial class TCustomListBox : TWinControl
    {
        internal TStrings FItems;
        internal int FItemIndex = -1, FItemHeight = 16, FTopIndex, FColumns;
        internal TListBoxStyle FStyle;
        internal bool FSorted, FIntegralHeight, FMultiSelect;
        internal Forms.TBorderStyle FBorderStyle = Forms.TBorderStyle.bsSingle;
        public TDrawItemEvent OnDrawItem;
        public TMeasureItemEvent OnMeasureItem;
        public TCustomListBox(Component AOwner) : base(AOwner)
        {
            FWidth = 121; FHeight = 97; FTabStop = true;
            FItems = new TStringList();
            FControlStyle = TControlStyle.csSetCaption | TControlStyle.csDoubleClicks | TControlStyle.csClickEvents;
        }
        public TStrings Items { get => FItems; set => FItems.Assign(value); }
        public int Count => FItems.Count;
        public int ItemIndex { get => FItemIndex; set => SetItemIndex(value); }
        protected internal virtual void SetItemIndex(int Value) => FItemIndex = Value < 0 || Value >= FItems.Count ? -1 : Value;
        public int ItemHeight { get => FItemHeight; set => FItemHeight = value; }
        public TListBoxStyle Style { get => FStyle; set => FStyle = value; }
        public bool Sorted { get => FSorted; set => FSorted = value; }
        public bool IntegralHeight { get => FIntegralHeight; set => FIntegralHeight = value; }
        public bool MultiSelect { get => FMultiSelect; set => FMultiSelect = value; }
        public bool AutoComplete { get; set; } = true;
        public int Columns { get => FColumns; set => FColumns = value; }
        public int TopIndex { get => FTopIndex; set => FTopIndex = value; }
        public Forms.TBorderStyle BorderStyle { get => FBorderStyle; set => FBorderStyle = value; }
        public void Clear() { FItems.Clear(); FItemIndex = -1; }
        public int ItemAtPos(TPoint Pos, bool Existing)
        {
            int i = FTopIndex + Pos.Y / global::System.Math.Max(1, FItemHeight);
            return i < FItems.Count ? i : Existing ? -1 : FItems.Count;
        }
        public TRect ItemRect(int Index) => new TRect(0, (Index - FTopIndex) * FItemHeight, ClientWidth, (Index - FTopIndex + 1) * FItemHeight);
        public override void DefaultHandler(ref object Message)
        {
            TMessage m = M.UnwrapMessage(Message);
            switch (m.Msg)
            {
                case M.WM_LBUTTONDOWN:
                    int i = ItemAtPos(new TPoint((short)(m.LParam & 0xFFFF), (short)(m.LParam >> 16)), true);
                    if (i >= 0) { SetItemIndex(i); Click(); }
                    return;
                case M.WM_KEYDOWN:
                    // Only Up and Down move the selection, and TopIndex is not moved to keep it in
                    // view; the list box window also takes Home, End, Page Up, Page Down and typed
                    // letters and scrolls to the selected item.
                    if (m.WParam == W.VK_DOWN || m.WParam == W.VK_UP)
                    {
                        int j = global::System.Math.Max(0, global::System.Math.Min(FItems.Count - 1, FItemIndex + (m.WParam == W.VK_DOWN ? 1 : -1)));
                        if (j != FItemIndex && FItems.Count > 0) { SetItemIndex(j); Click(); }
                    }
                    return;
                case M.WM_GETDLGCODE: m.Result = W.DLGC_WANTARROWS | W.DLGC_WANTCHARS; return;
                case M.WM_PAINT:
                    if (m.WParam == 0) return;
                    System.Drawing.Graphics g = W.CanvasOf((uint)m.WParam);
                    Look.Frame(g, FWidth, FHeight, FColor, FBorderStyle != Forms.TBorderStyle.bsNone);
                    for (int k = FTopIndex; k < FItems.Count && (k - FTopIndex) * FItemHeight < FHeight; k++)
                    {
                        int y = (k - FTopIndex) * FItemHeight;
                        if (k == FItemIndex) g.FillRectangle(SystemBrushes.Highlight, 1, y + 1, FWidth - 2, FItemHeight);
                        Look.Text(g, FItems.get_Strings(k), FFont, 3, y + 2, Enabled);
                    }
                    return;
            }
            base.DefaultHandler(ref Message);
        }
    }

    public partial class TListBox : TCustomListBox
    {
        public TListBox(Component AOwner) : base(AOwner) { }
    }

    /// <summary>A button control that clicks on Space as well as on the mouse.</summary>
    public class TButtonControl : TWinControl
    {
        internal bool FClicksDisabled, FWordWrap;
        public TButtonControl(Component AOwner) : base(AOwner) { FTabStop = true; }
        protected internal virtual bool GetChecked() => false;
        protected internal virtual void SetChecked(bool Value) { }
        public bool WordWrap { get => FWordWrap; set => FWordWrap = value; }
        protected internal bool ClicksDisabled { get => FClicksDisabled; set => FClicksDisabled = value; }
        protected internal override void ActionChange(object Sender, bool CheckDefaults)
        {
            base.ActionChange(Sender, CheckDefaults);
            if (Sender is ActnList.TCustomAction a && (!CheckDefaults || !GetChecked())) SetChecked(a.Checked);
        }
    }

    /// <summary>A push button: a click sets its form's ModalResult; Enter and Escape click the default and cancel buttons.</summary>
    public partial class TButton : TButtonControl
    {
        public int ModalResult;
        public bool Default, Cancel;
        public TButton(Component AOwner) : base(AOwner) { FWidth = 75; FHeight = 25; FControlStyle = TControlStyle.csSetCaption | TControlStyle.csDoubleClicks; }
        protected internal override void Click()
        {
            Forms.TCustomForm form = Forms.Unit.GetParentForm(this);
            if (form != null) form.ModalResult = ModalResult;
            base.Click();
        }
        [MessageMethod((int)M.CM_DIALOGKEY)]
        public override void CMDialogKey(ref TWMKey Message)
        {
            // Enter clicks only a Default button and modifiers are not checked; in the component
            // library Enter also clicks a focused button, a held Shift, Ctrl or Alt stops the
            // click, and a key not taken goes to the inherited handler.
            if ((Message.CharCode == W.VK_RETURN && Default || Message.CharCode == W.VK_ESCAPE && Cancel) && CanFocus())
            {
                Click();
                Message.Result = 1;
            }
        }
        public override void DefaultHandler(ref object Message)
        {
            TMessage m = M.UnwrapMessage(Message);
            // A left button release clicks wherever the press happened, here and in the check box
            // and radio button; the button window clicks only when press and release were both on
            // it.
            if (m.Msg == M.WM_LBUTTONUP || m.Msg == M.WM_KEYUP && m.WParam == ' ') { Click(); return; }
            if (Look.IsPaint(Message, out System.Drawing.Graphics g))
            {
                var r = new TRect(0, 0, FWidth, FHeight);
                W.DrawFrameControl((uint)m.WParam, ref r, 4, 0);
                // Every & is dropped, so && shows nothing rather than one &, and no accelerator
                // letter is underlined as the button window would.
                using (Font f = FFont.ToFont())
                    g.DrawString(FText.Replace("&", ""), f, Brushes.Black, new RectangleF(0, 0, FWidth, FHeight), new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center });
                return;
            }
            base.DefaultHandler(ref Message);
        }
    }

    /// <summary>A check box: a click or Space moves its state on (through grayed when AllowGrayed).</summary>
    public class TCustomCheckBox : TButtonControl
    {
        internal TCheckBoxState FState;
        internal bool FAllowGrayed;
        internal TLeftRight FAlignment = TLeftRight.taRightJustify;
        public TCustomCheckBox(Component AOwner) : base(AOwner) { FWidth = 97; FHeight = 17; FControlStyle = TControlStyle.csSetCaption | TControlStyle.csDoubleClicks; }
        public bool Checked { get => FState == TCheckBoxState.cbChecked; set => State = value ? TCheckBoxState.cbChecked : TCheckBoxState.cbUnchecked; }
        protected internal override bool GetChecked() => Checked;
        protected internal override void SetChecked(bool Value) => Checked = Value;
        public TCheckBoxState State { get => FState; set { if (FState != value) { FState = value; if (!FClicksDisabled) Click(); } } }
        public bool AllowGrayed { get => FAllowGrayed; set => FAllowGrayed = value; }
        public bool stored_Checked() => FActionLink == null;
        /// <summary>
        /// Painting ignores Alignment: the box is always on the left and the caption on its right,
        /// while taLeftJustify puts the caption on the left in the component library.
        /// </summary>
        public TLeftRight Alignment { get => FAlignment; set => FAlignment = value; }
        protected internal virtual void Toggle()
        {
            switch (FState)
            {
                case TCheckBoxState.cbUnchecked: State = FAllowGrayed ? TCheckBoxState.cbGrayed : TCheckBoxState.cbChecked; break;
                case TCheckBoxState.cbChecked: State = TCheckBoxState.cbUnchecked; break;
                default: State = TCheckBoxState.cbChecked; break;
            }
        }
        public override void DefaultHandler(ref object Message)
        {
            TMessage m = M.UnwrapMessage(Message);
            if (m.Msg == M.WM_LBUTTONUP || m.Msg == M.WM_KEYUP && m.WParam == ' ') { Toggle(); return; }
            if (m.Msg == M.WM_GETDLGCODE) { m.Result = W.DLGC_WANTCHARS; return; }
            if (m.Msg == 241 /* BM_SETCHECK */) { FState = (TCheckBoxState)m.WParam; return; }
            if (Look.IsPaint(Message, out System.Drawing.Graphics g))
            {
                using (var b = new SolidBrush(Graphics.Unit.ToColor(FColor))) g.FillRectangle(b, 0, 0, FWidth, FHeight);
                g.FillRectangle(Brushes.White, 1, 2, 12, 12);
                g.DrawRectangle(SystemPens.ControlDark, 1, 2, 12, 12);
                if (FState != TCheckBoxState.cbUnchecked)
                    g.DrawLines(FState == TCheckBoxState.cbGrayed ? Pens.Gray : Pens.Black, new[] { new Point(4, 8), new Point(6, 11), new Point(11, 5) });
                Look.Text(g, FText.Replace("&", ""), FFont, 18, 2, Enabled);
                return;
            }
            base.DefaultHandler(ref Message);
        }
    }

    public partial class TCheckBox : TCustomCheckBox
    {
        public TCheckBox(Component AOwner) : base(AOwner) { }
    }

    public partial class TRadioButton : TButtonControl
    {
        bool FChecked;
        public TRadioButton(Component AOwner) : base(AOwner) { FWidth = 113; FHeight = 17; }
        public bool Checked
        {
            get => FChecked;
            set
            {
                if (FChecked == value) return;
                // TabStop is left as it was; the component library's radio button sets TabStop to
                // the new Checked value.
                FChecked = value;
                if (value && FParent != null)
                    foreach (TControl c in FParent.FControls) if (c is TRadioButton r && r != this) r.Checked = false;
                if (value && !FClicksDisabled) Click();
            }
        }
        protected internal override bool GetChecked() => FChecked;
        protected internal override void SetChecked(bool Value) => Checked = Value;
        public override void DefaultHandler(ref object Message)
        {
            TMessage m = M.UnwrapMessage(Message);
            if (m.Msg == M.WM_LBUTTONUP || m.Msg == M.WM_KEYUP && m.WParam == ' ') { Checked = true; return; }
            if (Look.IsPaint(Message, out System.Drawing.Graphics g))
            {
                using (var b = new SolidBrush(Graphics.Unit.ToColor(FColor))) g.FillRectangle(b, 0, 0, FWidth, FHeight);
                g.FillEllipse(Brushes.White, 1, 2, 12, 12);
                g.DrawEllipse(SystemPens.ControlDark, 1, 2, 12, 12);
                if (FChecked) g.FillEllipse(Brushes.Black, 5, 6, 5, 5);
                Look.Text(g, FText.Replace("&", ""), FFont, 18, 2, Enabled);
                return;
            }
            base.DefaultHandler(ref Message);
        }
    }

    /// <summary>A frame with a caption around other controls.</summary>
    public class TCustomGroupBox : TCustomControl
    {
        public TCustomGroupBox(Component AOwner) : base(AOwner) { FWidth = 185; FHeight = 105; FControlStyle |= TControlStyle.csAcceptsControls; }
        /// <summary>
        /// The caption's room at the top is a fixed 12 whatever the font, where the component
        /// library's group box takes the font's text height.
        /// </summary>
        public override TRect GetClientRect() { TRect r = base.GetClientRect(); W.InflateRect(ref r, -1, -1); r.Top += 12; return r; }
        protected internal override void Paint()
        {
            Canvas.Brush.Color = FColor;
            Canvas.FillRect(new TRect(0, 0, FWidth, FHeight));
            Canvas.Pen.Color = TColor.clBtnShadow;
            Canvas.Brush.Style = TBrushStyle.bsClear;
            Canvas.Rectangle(0, 6, FWidth, FHeight);
            Canvas.Brush.Color = FColor;
            Canvas.Font = FFont;
            Canvas.TextOut(8, 0, FText);
        }
    }

    public partial class TGroupBox : TCustomGroupBox
    {
        public TGroupBox(Component AOwner) : base(AOwner) { }
    }

    /// <summary>A label: its caption drawn with its alignment; it can hand the focus to FocusControl.</summary>
    public class TCustomLabel : TGraphicControl
    {
        internal TAlignment FAlignment;
        internal TTextLayout FLayout;
        internal bool FWordWrap, FShowAccelChar = true, FTransparent;
        internal TWinControl FFocusControl;
        public TCustomLabel(Component AOwner) : base(AOwner)
        {
            FWidth = 65; FHeight = 17; FAutoSize = true;
            FControlStyle |= TControlStyle.csOpaque | TControlStyle.csReplicatable;
        }
        public TAlignment Alignment { get => FAlignment; set { FAlignment = value; Invalidate(); } }
        public TTextLayout Layout { get => FLayout; set => FLayout = value; }
        public bool WordWrap { get => FWordWrap; set => FWordWrap = value; }
        public bool ShowAccelChar { get => FShowAccelChar; set => FShowAccelChar = value; }
        public bool Transparent { get => FTransparent; set => FTransparent = value; }
        public bool stored_Transparent() => FTransparent;
        public TWinControl FocusControl { get => FFocusControl; set { FFocusControl = value; value?.FreeNotification(this); } }
        protected internal virtual string GetLabelText() => FText;
        protected internal override void Notification(Component AComponent, TOperation Operation)
        {
            base.Notification(AComponent, Operation);
            if (Operation == TOperation.opRemove && AComponent == FFocusControl) FFocusControl = null;
        }
        protected internal override void Paint()
        {
            TRect r = ClientRect;
            if (!FTransparent) { Canvas.Brush.Color = FColor; Canvas.Brush.Style = TBrushStyle.bsSolid; Canvas.FillRect(r); }
            Canvas.Brush.Style = TBrushStyle.bsClear;
            Canvas.Font = FFont;
            string text = GetLabelText() ?? "";
            if (FShowAccelChar) text = text.Replace("&", "");
            int x = FAlignment == TAlignment.taRightJustify ? r.Right - Canvas.TextWidth(text) : FAlignment == TAlignment.taCenter ? (r.Right - Canvas.TextWidth(text)) / 2 : 0;
            Canvas.TextOut(x, 0, text);
        }
        protected internal override void SetText(string Value)
        {
            base.SetText(Value);
            if (FAutoSize && !FWordWrap && (ComponentState & TComponentState.csLoading) == 0)
                FWidth = global::System.Math.Max(FWidth, new TCanvas { Font = FFont }.TextWidth(GetLabelText()));
        }
    }

    public partial class TLabel : TCustomLabel
    {
        public TLabel(Component AOwner) : base(AOwner) { }
    }

    public partial class TStaticText : TWinControl
    {
        public TStaticText(Component AOwner) : base(AOwner) { }
    }

    public partial class TScrollBar : TWinControl
    {
        /// <summary>
        /// Plain fields: Position is not held within Min and Max and no change is announced, where
        /// the component library's scroll bar clamps Position and fires OnChange.
        /// </summary>
        public int Position, Min, Max = 100;
        public TScrollBar(Component AOwner) : base(AOwner) { }
    }

    public partial class Unit { }
}
