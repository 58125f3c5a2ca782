/*
 * Implements a data-aware navigator panel: a row of buttons, one for each TNavigateBtn value from
 * nbFirst to nbRefresh, that moves through, edits or refreshes the dataset of a linked
 * TDataSource. Button clicks and the space key both reach BtnClick, which fires BeforeAction,
 * makes the matching dataset call and then fires OnClick. ActiveChanged, DataChanged and
 * EditingChanged set each button's Enabled from the dataset's state; this file calls ActiveChanged
 * itself from SetDataSource, CMEnabledChanged and Loaded. CalcMinSize and ResizeButtons split the
 * width among visible buttons but do nothing while loading, so Loaded reruns layout, hints and
 * enabling once streaming ends.
 */
namespace Elrevia.Vcl.DBCtrls
{
    using System;
    using System.ComponentModel;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Elrevia.Vcl.Buttons;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.Controls;
    using Elrevia.Vcl.Db;
    using Elrevia.Vcl.ExtCtrls;
    using Elrevia.Vcl.Menus;
    using Elrevia.Vcl.Types;
    
    
    public partial class TDBNavigator : TCustomPanel
    {
        
        /// <summary>
        /// Owned link to the data source; DataSource reads and writes through it, and Destroy frees
        /// it and sets it to null.
        /// </summary>
        internal TNavDataLink dataLink;
        
        /// <summary>
        /// One bit per button, tested as 1 &lt;&lt; (int)btn; InitButtons and SetVisibleButtons
        /// copy it into each button's Visible flag.
        /// </summary>
        internal TButtonSet visibleButtons;
        
        /// <summary>
        /// Hints set by the user, matched to buttons by position; its OnChange handler reruns
        /// InitHints, so any edit is applied to the buttons at once.
        /// </summary>
        internal TStrings hints;
        
        /// <summary>
        /// Built once by InitHints from GetButtonHint and kept for the control's life; it supplies
        /// the fallback text for any button without a nonempty user hint.
        /// </summary>
        internal TStrings defaultHints;
        
        /// <summary>
        /// Even share of the width for each visible button, recomputed on every ResizeButtons call.
        /// </summary>
        internal int buttonWidth;
        
        /// <summary>
        /// Smallest button size; set to 20 by 18 in InitButtons and read by CalcMinSize.
        /// </summary>
        internal TPoint minButtonSize;
        
        internal ENavClick onNavClick;
        
        internal ENavClick beforeAction;
        
        /// <summary>
        /// Button that keyboard focus is on; KeyDown moves it, BtnMouseDown sets it, and the focus
        /// handlers repaint it.
        /// </summary>
        internal TNavigateBtn focusedButton;
        
        /// <summary>
        /// When true, the delete button asks for confirmation first; the constructor sets it to
        /// true.
        /// </summary>
        internal bool confirmDelete;
        
        internal bool flat;
        
        /// <summary>
        /// Indexed by (int)TNavigateBtn; InitButtons fills each entry before any method that reads
        /// an entry runs.
        /// </summary>
        protected internal TNavButton[] Buttons;
        
        public TDBNavigator(System.ComponentModel.Component AOwner) : 
                base(AOwner)
        {
            // Allocated before InitButtons, which stores each new button into this array.
            this.Buttons = new TNavButton[10];
            // Clears csAcceptsControls and csSetCaption and adds csOpaque; the other style bits
            // stay as the base class set them.
            this.ControlStyle = (this.ControlStyle & ~(TControlStyle.csAcceptsControls | TControlStyle.csSetCaption)) | TControlStyle.csOpaque;
            if (!Elrevia.Vcl.Controls.Unit.NewStyleControls)
            {
                this.ControlStyle = this.ControlStyle | TControlStyle.csFramed;
            }
            this.dataLink = new TNavDataLink(this);
            this.visibleButtons = TButtonSet.nbFirst | TButtonSet.nbPrior | TButtonSet.nbNext | TButtonSet.nbLast | TButtonSet.nbInsert | TButtonSet.nbDelete | TButtonSet.nbEdit | TButtonSet.nbPost | TButtonSet.nbCancel | TButtonSet.nbRefresh;
            this.hints = new TStringList();
            ((TStringList)(this.hints)).OnChange = this.HintsChanged;
            // Must come before InitHints, which writes Hint on every Buttons entry and would fail
            // on empty slots.
            this.InitButtons();
            this.InitHints();
            this.BevelOuter = TBevelCut.bvNone;
            this.BevelInner = TBevelCut.bvNone;
            this.Width = 241;
            this.Height = 25;
            this.buttonWidth = 0;
            this.focusedButton = TNavigateBtn.nbFirst;
            this.confirmDelete = true;
            this.FullRepaint = false;
        }
        
        /// <summary>
        /// Returns the default hint text for one button; values outside the ten handled cases yield
        /// an empty string.
        /// </summary>
        internal string GetButtonHint(TNavigateBtn Btn)
        {
            switch (Btn)
            {
                case TNavigateBtn.nbFirst:
                    return Elrevia.Vcl.VDBConsts.Unit.SFirstRecord;
                case TNavigateBtn.nbPrior:
                    return Elrevia.Vcl.VDBConsts.Unit.SPriorRecord;
                case TNavigateBtn.nbNext:
                    return Elrevia.Vcl.VDBConsts.Unit.SNextRecord;
                case TNavigateBtn.nbLast:
                    return Elrevia.Vcl.VDBConsts.Unit.SLastRecord;
                case TNavigateBtn.nbInsert:
                    return Elrevia.Vcl.VDBConsts.Unit.SInsertRecord;
                case TNavigateBtn.nbDelete:
                    return Elrevia.Vcl.VDBConsts.Unit.SDeleteRecord;
                case TNavigateBtn.nbEdit:
                    return Elrevia.Vcl.VDBConsts.Unit.SEditRecord;
                case TNavigateBtn.nbPost:
                    return Elrevia.Vcl.VDBConsts.Unit.SPostEdit;
                case TNavigateBtn.nbCancel:
                    return Elrevia.Vcl.VDBConsts.Unit.SCancelEdit;
                case TNavigateBtn.nbRefresh:
                    return Elrevia.Vcl.VDBConsts.Unit.SRefreshRecord;
            }
            return "";
        }
        
        /// <summary>
        /// Records the pressed button as focused before calling SetFocus, so the focus handler
        /// repaints the new button rather than the old one. If the panel still lacks focus after
        /// SetFocus, the method stops there. When the panel already has focus, only the old and new
        /// focused buttons are invalidated, and only if they differ.
        /// </summary>
        internal void BtnMouseDown(object Sender, TMouseButton Button, TShiftState Shift, int X, int Y)
        {
            TNavigateBtn oldFocus = this.focusedButton;
            this.focusedButton = ((TNavButton)(Sender)).Index;
            if (((this.TabStop && (Elrevia.Vcl.Windows.Unit.GetFocus() != this.Handle)) 
                        && this.CanFocus()))
            {
                this.SetFocus();
                if ((Elrevia.Vcl.Windows.Unit.GetFocus() != this.Handle))
                {
                    return;
                }
            }
            else
            {
                if ((this.TabStop && (Elrevia.Vcl.Windows.Unit.GetFocus() == this.Handle)))
                {
                    if ((oldFocus != this.focusedButton))
                    {
                        this.Buttons[((int)(oldFocus))].Invalidate();
                        this.Buttons[((int)(this.focusedButton))].Invalidate();
                    }
                }
            }
        }
        
        /// <summary>
        /// Shared OnClick handler of every button; the sender's Index picks the action.
        /// </summary>
        internal void ClickHandler(object Sender)
        {
            this.BtnClick(((TNavButton)(Sender)).Index);
        }
        
        internal TDataSource GetDataSource()
        {
            return this.dataLink.DataSource;
        }
        
        /// <summary>
        /// At design time, outside reading and writing, an empty hint list is shown as the defaults
        /// so the designer displays real texts. While streaming, the actual (possibly empty) list
        /// is returned, so nothing is written when the user never set hints.
        /// </summary>
        internal TStrings GetHints()
        {
            if ((((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0) 
                        && ((TComponentHelper.get_ComponentState(this) & (TComponentState.csWriting | TComponentState.csReading)) == 0) 
                        && (this.hints.Count == 0)))
            {
                return this.defaultHints;
            }
            else
            {
                return this.hints;
            }
        }
        
        internal void HintsChanged(object Sender)
        {
            this.InitHints();
        }
        
        /// <summary>
        /// Creates the buttons side by side at the minimum size, each Left advancing by 20: the
        /// first at 0, the second at 20, and so on. Real sizes come later from ResizeButtons. Each
        /// glyph is loaded from a resource named with the "DBN_" prefix in this assembly's
        /// Elrevia.Vcl.DBCtrls namespace.
        /// </summary>
        internal void InitButtons()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            this.minButtonSize = Elrevia.Vcl.Types.Unit.Point(20, 18);
            int Left = 0;
            TNavigateBtn btn = TNavigateBtn.nbFirst;
            do
            {
                TNavButton nav = new TNavButton(this);
                nav.Flat = this.Flat;
                nav.Index = btn;
                nav.Visible = (((int)(this.visibleButtons)) & (1 << ((int)(btn)))) != 0;
                nav.Enabled = true;
                nav.SetBounds(Left, 0, this.minButtonSize.X, this.minButtonSize.Y);
                string glyphName = Elrevia.Vcl.SysUtils.Unit.Format("DBN_%s", new object[] { Unit.ls[((int)(btn))] });
                nav.Glyph.LoadFromResourceName(glyphName, "Elrevia.Vcl.DBCtrls", assembly, null);
                nav.NumGlyphs = ((Elrevia.Vcl.Buttons.TNumGlyphs)(2));
                nav.Enabled = false;
                nav.Enabled = true;
                nav.OnClick = this.ClickHandler;
                nav.OnMouseDown = this.BtnMouseDown;
                nav.Parent = this;
                this.Buttons[((int)(btn))] = nav;
                Left = Left + this.minButtonSize.X;
                btn++;
            }
            while ((btn <= TNavigateBtn.nbRefresh));
            // Buttons 1 and 2 alone get nsAllowTimer added to their style.
            this.Buttons[1].NavStyle = this.Buttons[1].NavStyle | TNavButtonStyle.nsAllowTimer;
            this.Buttons[2].NavStyle = this.Buttons[2].NavStyle | TNavButtonStyle.nsAllowTimer;
        }
        
        /// <summary>
        /// Hints are applied in two passes: first every button gets its default text, then each
        /// nonempty user hint overrides the button at the same position. For example, user hints ""
        /// and "Back" leave button 0 with its default and give button 1 "Back". An empty entry
        /// keeps the default rather than clearing it.
        /// </summary>
        internal void InitHints()
        {
            TNavigateBtn btn;
            if ((this.defaultHints == null))
            {
                this.defaultHints = new TStringList();
                btn = TNavigateBtn.nbFirst;
                do
                {
                    this.defaultHints.Add(this.GetButtonHint(btn));
                    btn++;
                }
                while ((btn <= TNavigateBtn.nbRefresh));
            }
            btn = TNavigateBtn.nbFirst;
            do
            {
                // Indexing by (int)btn relies on the defaults having been added in the same
                // nbFirst..nbRefresh order as the buttons.
                this.Buttons[((int)(btn))].Hint = this.defaultHints[((int)(btn))];
                btn++;
            }
            while ((btn <= TNavigateBtn.nbRefresh));
            // hintEnd becomes the list's Count, so the loop runs once per hint line; the break at
            // nbRefresh ignores any lines beyond the last button.
            TNavigateBtn hintBtn = TNavigateBtn.nbFirst;
            int hintEnd = (this.hints.Count - 1);
            int hintIndex = 0;
            if ((hintEnd >= hintIndex))
            {
                hintEnd = hintEnd + 1;
                do
                {
                    if (!string.IsNullOrEmpty(this.hints[hintIndex]))
                    {
                        this.Buttons[((int)(hintBtn))].Hint = this.hints[hintIndex];
                    }
                    if ((hintBtn == TNavigateBtn.nbRefresh))
                    {
                        break;
                    }
                    hintBtn++;
                    hintIndex = hintIndex + 1;
                }
                while ((hintIndex != hintEnd));
            }
        }
        
        /// <summary>
        /// While loading, the ActiveChanged call is skipped, because Loaded calls it once streaming
        /// ends. FreeNotification makes the source report its removal to Notification, which then
        /// clears this property.
        /// </summary>
        internal void SetDataSource(TDataSource Value)
        {
            this.dataLink.DataSource = Value;
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
            {
                this.ActiveChanged();
            }
            if ((Value != null))
            {
                Value.FreeNotification(this);
            }
        }
        
        /// <summary>
        /// Only a real change touches the buttons; every button is then given the new Flat value.
        /// </summary>
        internal void SetFlat(bool Value)
        {
            if ((this.flat != Value))
            {
                this.flat = Value;
                TNavigateBtn btn = TNavigateBtn.nbFirst;
                do
                {
                    this.Buttons[((int)(btn))].Flat = Value;
                    btn++;
                }
                while ((btn <= TNavigateBtn.nbRefresh));
            }
        }
        
        /// <summary>
        /// A list whose text matches the defaults exactly is stored as empty, so the defaults are
        /// never saved as user hints. Clear and Assign both fire the list's OnChange, which
        /// reapplies hints through InitHints.
        /// </summary>
        internal void SetHints(TStrings Value)
        {
            if ((string.CompareOrdinal(Value.Text ?? "", this.defaultHints.Text ?? "") == 0))
            {
                this.hints.Clear();
            }
            else
            {
                this.hints.Assign(Value);
            }
        }
        
        /// <summary>
        /// W and H are in/out: CalcMinSize first raises them to the minimum, then W may be trimmed
        /// to whole button widths. Does nothing while loading or before the buttons exist.
        /// </summary>
        internal void ResizeButtons(ref int W, ref int H)
        {
            if ((((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0) 
                        && (this.Buttons[0] != null)))
            {
                this.CalcMinSize(ref W, ref H);
                int i = 0;
                TNavigateBtn btn = TNavigateBtn.nbFirst;
                do
                {
                    if (this.Buttons[((int)(btn))].Visible)
                    {
                        i = i + 1;
                    }
                    btn++;
                }
                while ((btn <= TNavigateBtn.nbRefresh));
                // With no visible buttons the count is treated as 1 so the division below cannot
                // divide by zero.
                if ((i == 0))
                {
                    i = i + 1;
                }
                // Worked numbers: W=241 with 10 visible gives buttonWidth 24 and rowWidth 240. With
                // Align alNone, W is cut back to 240, so no pixels are left over.
                this.buttonWidth = (W / i);
                int rowWidth = (i * this.buttonWidth);
                if ((this.Align == TAlign.alNone))
                {
                    W = rowWidth;
                }
                int k = 0;
                // leftover is the width that cannot be split evenly. It is nonzero only when
                // Align is set, because otherwise W was just made equal to rowWidth.
                int leftover = (W - rowWidth);
                // spreadCounter starts at half the visible count, so the spare pixels land near
                // the middle of the row rather than on the first buttons.
                int spreadCounter = (i / 2);
                btn = TNavigateBtn.nbFirst;
                do
                {
                    if (this.Buttons[((int)(btn))].Visible)
                    {
                        int m = 0;
                        if ((leftover != 0))
                        {
                            // Each visible button subtracts the remainder. When spreadCounter
                            // drops below zero it wraps by i, and that button gets one extra
                            // pixel. With i=10 and leftover=1, spreadCounter runs
                            // 5,4,3,2,1,0,-1, so the sixth visible button is 25 wide.
                            spreadCounter = spreadCounter - leftover;
                            if ((spreadCounter < 0))
                            {
                                spreadCounter = spreadCounter + i;
                                m = 1;
                            }
                        }
                        this.Buttons[((int)(btn))].SetBounds(k, 0, this.buttonWidth + m, this.Height);
                        k = k + this.buttonWidth + m;
                    }
                    else
                    {
                        // Hidden buttons are moved to Width + 1, past the right edge, and take no
                        // share of the row.
                        this.Buttons[((int)(btn))].SetBounds(this.Width + 1, 0, this.buttonWidth, this.Height);
                    }
                    btn++;
                }
                while ((btn <= TNavigateBtn.nbRefresh));
            }
        }
        
        /// <summary>
        /// Applies the new bits to each button, then lays the row out again. The size that
        /// ResizeButtons returns goes through base.SetBounds, which skips this class's SetBounds
        /// and so avoids running the layout a second time.
        /// </summary>
        internal void SetVisibleButtons(TButtonSet Value)
        {
            int width = this.Width;
            int height = this.Height;
            this.visibleButtons = Value;
            TNavigateBtn btn = TNavigateBtn.nbFirst;
            do
            {
                this.Buttons[((int)(btn))].Visible = (((int)(this.visibleButtons)) & (1 << ((int)(btn)))) != 0;
                btn++;
            }
            while ((btn <= TNavigateBtn.nbRefresh));
            this.ResizeButtons(ref width, ref height);
            if (((width != this.Width) 
                        || (height != this.Height)))
            {
                base.SetBounds(this.Left, this.Top, width, height);
            }
            this.Invalidate();
        }
        
        /// <summary>
        /// Lays out the buttons from the size the panel now has; the adjusted W and H are only
        /// locals here, so only button bounds change, not the panel.
        /// </summary>
        [Elrevia.Delphi.System.MessageMethodAttribute(5)]
        public virtual void WMSize(ref Elrevia.Vcl.Messages.TWMSize Message)
        {
            base.WMSize(ref Message);
            int width = this.Width;
            int height = this.Height;
            this.ResizeButtons(ref width, ref height);
        }
        
        [Elrevia.Delphi.System.MessageMethodAttribute(7)]
        public virtual void WMSetFocus(ref Elrevia.Vcl.Messages.TWMSetFocus Message)
        {
            this.Buttons[((int)(this.focusedButton))].Invalidate();
        }

        [Elrevia.Delphi.System.MessageMethodAttribute(8)]
        public virtual void WMKillFocus(ref Elrevia.Vcl.Messages.TWMKillFocus Message)
        {
            this.Buttons[((int)(this.focusedButton))].Invalidate();
        }

        /// <summary>
        /// Asks for arrow keys, so Left and Right reach KeyDown to move the focused button instead
        /// of being used for dialog navigation.
        /// </summary>
        [Elrevia.Delphi.System.MessageMethodAttribute(135)]
        public virtual void WMGetDlgCode(ref Elrevia.Vcl.Messages.TWMNoParams Message)
        {
            Message.Result = Elrevia.Vcl.Windows.Unit.DLGC_WANTARROWS;
        }

        /// <summary>
        /// Every button's enabled state depends on this.Enabled, so a change re-evaluates all of
        /// them, except while loading.
        /// </summary>
        [Elrevia.Delphi.System.MessageMethodAttribute(45068)]
        public virtual void CMEnabledChanged(ref Elrevia.Vcl.Messages.TMessage Message)
        {
            base.CMEnabledChanged(ref Message);
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
            {
                this.ActiveChanged();
            }
        }

        [Elrevia.Delphi.System.MessageMethodAttribute(70)]
        public virtual void WMWindowPosChanging(ref Elrevia.Vcl.Messages.TWMWindowPosMsg Message)
        {
            base.WMWindowPosChanging(ref Message);
            if ((1 & ((int)(Message.WindowPos.flags))) == 0)
            {
                Elrevia.Vcl.Windows.tagWINDOWPOS windowPos = Message.WindowPos;
                this.CalcMinSize(ref windowPos.cx, ref windowPos.cy);
                Message.WindowPos = windowPos;
            }
        }

        /// <summary>
        /// Buttons 0 and 1 follow Bof and buttons 2 and 3 follow Eof. Button 5 also needs CanModify
        /// and is disabled when Bof and Eof are both true, which for a dataset means it has no
        /// records.
        /// </summary>
        protected internal void DataChanged()
        {
            bool canMoveBack = this.Enabled && this.dataLink.Active && !this.dataLink.DataSet.Bof;
            bool canMoveForward = this.Enabled && this.dataLink.Active && !this.dataLink.DataSet.Eof;
            this.Buttons[0].Enabled = canMoveBack;
            this.Buttons[1].Enabled = canMoveBack;
            this.Buttons[2].Enabled = canMoveForward;
            this.Buttons[3].Enabled = canMoveForward;
            this.Buttons[5].Enabled = this.Enabled && this.dataLink.Active && this.dataLink.DataSet.CanModify 
                        && !(this.dataLink.DataSet.Bof && this.dataLink.DataSet.Eof);
        }

        /// <summary>
        /// Buttons 4 and 9 follow CanModify alone; button 6 is enabled only when not editing, and
        /// buttons 7 and 8 only while editing.
        /// </summary>
        protected internal void EditingChanged()
        {
            bool canModify = this.Enabled && this.dataLink.Active && this.dataLink.DataSet.CanModify;
            this.Buttons[4].Enabled = canModify;
            this.Buttons[6].Enabled = canModify && !this.dataLink.Editing;
            this.Buttons[7].Enabled = canModify && this.dataLink.Editing;
            this.Buttons[8].Enabled = canModify && this.dataLink.Editing;
            this.Buttons[9].Enabled = canModify;
        }
        
        /// <summary>
        /// A disabled panel or inactive link turns every button off; otherwise DataChanged and
        /// EditingChanged set each button from the dataset.
        /// </summary>
        protected internal void ActiveChanged()
        {
            if ((!(this.Enabled) || !(this.dataLink.Active)))
            {
                TNavigateBtn btn = TNavigateBtn.nbFirst;
                do
                {
                    this.Buttons[((int)(btn))].Enabled = false;
                    btn++;
                }
                while ((btn <= TNavigateBtn.nbRefresh));
            }
            else
            {
                this.DataChanged();
                this.EditingChanged();
            }
        }

        /// <summary>
        /// Runs the work that the csLoading guards skipped while streaming: layout with any size
        /// change applied, streamed hints and button enabling.
        /// </summary>
        protected internal override void Loaded()
        {
            base.Loaded();
            int width = this.Width;
            int height = this.Height;
            this.ResizeButtons(ref width, ref height);
            if (((width != this.Width) 
                        || (height != this.Height)))
            {
                base.SetBounds(this.Left, this.Top, width, height);
            }
            this.InitHints();
            this.ActiveChanged();
        }

        /// <summary>
        /// Left steps back past hidden buttons but stops at nbFirst; if the focus does not move,
        /// nothing is repainted. For example, with focus on button 3 and button 2 hidden, Left
        /// lands on 1. Right scans forward to the nearest visible button and moves only if it finds
        /// one. Space clicks the focused button only when it is enabled.
        /// </summary>
        protected internal override void KeyDown(ref ushort Key, TShiftState Shift)
        {
            TNavigateBtn oldFocus = this.focusedButton;
            switch (Key)
            {
                case Elrevia.Vcl.Windows.Unit.VK_LEFT:
                    TNavigateBtn leftFocus = this.focusedButton;
                    do
                    {
                        if (leftFocus > TNavigateBtn.nbFirst)
                        {
                            leftFocus--;
                        }
                    }
                    while (((leftFocus != TNavigateBtn.nbFirst) 
                                    && !this.Buttons[((int)(leftFocus))].Visible));
                    if (leftFocus == this.focusedButton)
                    {
                        return;
                    }
                    this.focusedButton = leftFocus;
                    this.Buttons[((int)(oldFocus))].Invalidate();
                    this.Buttons[((int)(this.focusedButton))].Invalidate();
                    break;
                case Elrevia.Vcl.Windows.Unit.VK_SPACE:
                    if (this.Buttons[((int)(this.focusedButton))].Enabled)
                    {
                        this.Buttons[((int)(this.focusedButton))].Click();
                    }
                    break;
                case Elrevia.Vcl.Windows.Unit.VK_RIGHT:
                    if (oldFocus < TNavigateBtn.nbRefresh)
                    {
                        TNavigateBtn rightFocus = oldFocus;
                        do
                        {
                            rightFocus++;
                        }
                        while (((rightFocus != TNavigateBtn.nbRefresh) 
                                        && !this.Buttons[((int)(rightFocus))].Visible));
                        if (this.Buttons[((int)(rightFocus))].Visible)
                        {
                            this.focusedButton = rightFocus;
                            this.Buttons[((int)(oldFocus))].Invalidate();
                            this.Buttons[((int)(rightFocus))].Invalidate();
                        }
                    }
                    break;
            }
        }
        
        /// <summary>
        /// dataLink is checked because Destroy sets it to null before base.Destroy runs, and
        /// reading DataSource goes through it.
        /// </summary>
        protected internal override void Notification(System.ComponentModel.Component AComponent, TOperation Operation)
        {
            base.Notification(AComponent, Operation);
            if (((Operation == TOperation.opRemove) 
                        && ((this.dataLink != null) 
                        && object.Equals(AComponent, this.DataSource))))
            {
                this.DataSource = null;
            }
        }
        
        /// <summary>
        /// Ensures W fits every visible button at minimum width and H at least the minimum height;
        /// with Align alNone, W is then rounded down to a whole multiple of the visible count. For
        /// example, three visible buttons and W=50 give max(50, 60) = 60, and 60/3*3 = 60; ten
        /// visible and W=241 give 240. Does nothing while loading or before the buttons exist.
        /// </summary>
        protected internal void CalcMinSize(ref int W, ref int H)
        {
            if ((((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0) 
                        && (this.Buttons[0] != null)))
            {
                int i = 0;
                TNavigateBtn btn = TNavigateBtn.nbFirst;
                do
                {
                    if (this.Buttons[((int)(btn))].Visible)
                    {
                        i = i + 1;
                    }
                    btn++;
                }
                while ((btn <= TNavigateBtn.nbRefresh));
                if ((i == 0))
                {
                    i = i + 1;
                }
                W = Elrevia.Vcl.Math.Unit.Max(W, (i * this.minButtonSize.X));
                H = Elrevia.Vcl.Math.Unit.Max(H, this.minButtonSize.Y);
                if ((this.Align == TAlign.alNone))
                {
                    W = (W / i) * i;
                }
            }
        }

        /// <summary>
        /// The Disposed_ flag makes repeat calls do nothing; the owned default hints, data link and
        /// user hints are freed before the base class is destroyed.
        /// </summary>
        public override void Destroy()
        {
            if (!(this.Disposed_))
            {
                object Obj = this.defaultHints;
                Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref Obj);
                this.defaultHints = Obj as TStrings;
                object Obj_1 = this.dataLink;
                Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref Obj_1);
                this.dataLink = Obj_1 as TNavDataLink;
                object Obj_2 = this.hints;
                Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref Obj_2);
                this.hints = Obj_2 as TStrings;
                base.Destroy();
                this.Disposed_ = true;
            }
        }

        /// <summary>
        /// Proc is never called, so the buttons that InitButtons creates are not listed as child
        /// components.
        /// </summary>
        public override void GetChildren(TGetChildProc Proc, System.ComponentModel.Component Root)
        {
        }
        
        /// <summary>
        /// Before a window handle exists, the buttons are laid out here and the panel gets the
        /// adjusted size. Once a handle exists, the requested size passes through unchanged and
        /// WMSize lays out the buttons.
        /// </summary>
        public override void SetBounds(int ALeft, int ATop, int AWidth, int AHeight)
        {
            int width = AWidth;
            int height = AHeight;
            if (!this.HandleAllocated())
            {
                this.ResizeButtons(ref width, ref height);
            }
            base.SetBounds(ALeft, ATop, width, height);
        }
        
        /// <summary>
        /// The dataset call runs only with a data source whose state is not dsInactive.
        /// BeforeAction fires before it and OnClick after it, both skipped at design time; OnClick
        /// still fires when there is no data source. Delete proceeds unless confirmation is on and
        /// the dialog returns mrCancel.
        /// </summary>
        public virtual void BtnClick(TNavigateBtn Index)
        {
            if ((this.DataSource != null) && (this.DataSource.State != TDataSetState.dsInactive))
            {
                if (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0))
                {
                    if ((this.beforeAction != null))
                    {
                        this.beforeAction(this, Index);
                    }
                }
                TDataSet dataSet = this.DataSource.DataSet;
                switch (Index)
                {
                    case TNavigateBtn.nbPrior:
                        dataSet.Prior();
                        break;
                    case TNavigateBtn.nbNext:
                        dataSet.Next();
                        break;
                    case TNavigateBtn.nbFirst:
                        dataSet.First();
                        break;
                    case TNavigateBtn.nbLast:
                        dataSet.Last();
                        break;
                    case TNavigateBtn.nbInsert:
                        dataSet.Insert();
                        break;
                    case TNavigateBtn.nbEdit:
                        dataSet.Edit();
                        break;
                    case TNavigateBtn.nbCancel:
                        dataSet.Cancel();
                        break;
                    case TNavigateBtn.nbPost:
                        dataSet.Post();
                        break;
                    case TNavigateBtn.nbRefresh:
                        dataSet.Refresh();
                        break;
                    case TNavigateBtn.nbDelete:
                        if ((!this.confirmDelete 
                                    || (Elrevia.Vcl.Dialogs.Unit.MessageDlg(Elrevia.Vcl.VDBConsts.Unit.SDeleteRecordQuestion, Elrevia.Vcl.Dialogs.TMsgDlgType.mtConfirmation, Elrevia.Vcl.Dialogs.TMsgDlgButtons.mbOK | Elrevia.Vcl.Dialogs.TMsgDlgButtons.mbCancel, 0) != Elrevia.Vcl.Dialogs.Unit.mrCancel)))
                        {
                            dataSet.Delete();
                        }
                        break;
                }
            }
            if (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0))
            {
                if ((this.onNavClick != null))
                {
                    this.onNavClick(this, Index);
                }
            }
        }
        
        [BrowsableAttribute(true)]
        public TDataSource DataSource
        {
            get
            {
                return this.GetDataSource();
            }
            set
            {
                this.SetDataSource(value);
            }
        }
        
        [BrowsableAttribute(true)]
        [DefaultValueAttribute(((short)(1023)))]
        public TButtonSet VisibleButtons
        {
            get
            {
                return this.visibleButtons;
            }
            set
            {
                this.SetVisibleButtons(value);
            }
        }
        
        [BrowsableAttribute(true)]
        [DefaultValueAttribute(((short)(0)))]
        public Elrevia.Vcl.Controls.TAlign Align
        {
            get
            {
                return base.Align;
            }
            set
            {
                base.Align = value;
            }
        }
        
        public TAnchors get_Anchors()
        {
            return base.Anchors;
        }
        
        public void set_Anchors(TAnchors Value)
        {
            base.Anchors = Value;
        }
        
        public bool stored_Anchors()
        {
            return base.stored_Anchors();
        }
        
        [BrowsableAttribute(true)]
        public Elrevia.Vcl.Controls.TSizeConstraints Constraints
        {
            get
            {
                return base.Constraints;
            }
            [param: In()]
            set
            {
                base.Constraints = value;
            }
        }
        
        [BrowsableAttribute(true)]
        [DefaultValueAttribute(((short)(-12)))]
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
        [DefaultValueAttribute(((short)(0)))]
        public Elrevia.Vcl.Controls.TDragKind DragKind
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
        
        [BrowsableAttribute(true)]
        [DefaultValueAttribute(((short)(0)))]
        public Elrevia.Vcl.Controls.TDragMode DragMode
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
        
        public bool get_Enabled()
        {
            return base.Enabled;
        }
        
        public void set_Enabled(bool Value)
        {
            base.Enabled = Value;
        }
        
        public bool stored_Enabled()
        {
            return base.stored_Enabled();
        }
        
        [BrowsableAttribute(true)]
        [DefaultValueAttribute(((short)(0)))]
        public bool Flat
        {
            get
            {
                return this.flat;
            }
            set
            {
                this.SetFlat(value);
            }
        }
        
        public bool get_Ctl3D()
        {
            return base.Ctl3D;
        }
        
        public void set_Ctl3D(bool Value)
        {
            base.Ctl3D = Value;
        }
        
        public bool stored_Ctl3D()
        {
            return base.stored_Ctl3D();
        }
        
        /// <summary>
        /// Reads return the defaults when GetHints chooses them; writes go through SetHints, which
        /// stores a copy or clears the list.
        /// </summary>
        [BrowsableAttribute(true)]
        public TStrings Hints
        {
            get
            {
                return this.GetHints();
            }
            set
            {
                this.SetHints(value);
            }
        }
        
        [BrowsableAttribute(true)]
        [DefaultValueAttribute(((short)(-1)))]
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
        [DefaultValueAttribute(((short)(-1)))]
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
        public Elrevia.Vcl.Menus.TPopupMenu PopupMenu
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
        
        [BrowsableAttribute(true)]
        [DefaultValueAttribute(((short)(-1)))]
        public bool ConfirmDelete
        {
            get
            {
                return this.confirmDelete;
            }
            set
            {
                this.confirmDelete = value;
            }
        }
        
        public bool get_ShowHint()
        {
            return base.ShowHint;
        }
        
        public void set_ShowHint(bool Value)
        {
            base.ShowHint = Value;
        }
        
        public bool stored_ShowHint()
        {
            return base.stored_ShowHint();
        }
        
        [BrowsableAttribute(true)]
        [DefaultValueAttribute(((short)(-1)))]
        public Elrevia.Vcl.Controls.TTabOrder TabOrder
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
        [DefaultValueAttribute(((short)(0)))]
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
        
        public bool get_Visible()
        {
            return base.Visible;
        }
        
        public void set_Visible(bool Value)
        {
            base.Visible = Value;
        }
        
        public bool stored_Visible()
        {
            return base.stored_Visible();
        }
        
        /// <summary>
        /// Holds one handler only: adding replaces the stored one, and removing clears it only when
        /// the same delegate reference is passed.
        /// </summary>
        public event ENavClick BeforeAction
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.set_BeforeAction(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if ((object.ReferenceEquals(this.get_BeforeAction(), value) == true))
                {
                    this.set_BeforeAction(null);
                }
            }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public ENavClick get_BeforeAction()
        {
            return this.beforeAction;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_BeforeAction(ENavClick Value)
        {
            this.beforeAction = Value;
        }
        
        /// <summary>
        /// Exposes onNavClick, fired by BtnClick after the dataset action; like BeforeAction it
        /// keeps a single handler that each add replaces.
        /// </summary>
        public event ENavClick OnClick
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.set_OnClick(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if ((object.ReferenceEquals(this.get_OnClick(), value) == true))
                {
                    this.set_OnClick(null);
                }
            }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public ENavClick get_OnClick()
        {
            return this.onNavClick;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnClick(ENavClick Value)
        {
            this.onNavClick = Value;
        }

        /// <summary>
        /// These synchronized accessors only forward to the inherited event properties and add no
        /// logic of their own.
        /// </summary>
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
        public TNotifyEvent get_OnDblClick()
        {
            return base.OnDblClick;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnDblClick(TNotifyEvent Value)
        {
            base.OnDblClick = Value;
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
        public TNotifyEvent get_OnResize()
        {
            return base.OnResize;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnResize(TNotifyEvent Value)
        {
            base.OnResize = Value;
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
