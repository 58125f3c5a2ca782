/*
 * TDBImage is a data-aware control that shows a picture stored in a dataset field, lets the user
 * edit it through the clipboard, and writes it back to the field. A TFieldDataLink connects it to
 * the field: the link's OnDataChange calls DataChange, which clears the picture and reloads it
 * when AutoDisplay is on, and its OnUpdateData calls UpdateData, which copies the picture into the
 * field. The FPictureLoaded flag is shared by PictureChanged, LoadPicture, Paint and
 * CMTextChanged, and it separates the first load of a picture from later user edits. Paint draws
 * the picture stretched, centered or at the top-left, or draws a placeholder label in parentheses
 * when nothing is loaded. Keyboard, mouse and clipboard messages are routed to CutToClipboard,
 * CopyToClipboard, PasteFromClipboard and LoadPicture.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Elrevia.Vcl;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Menus;


namespace Elrevia.Vcl.DBCtrls
{
    public partial class TDBImage : TCustomControl
    {

        /// <summary>
        /// Created in the constructor and freed in Destroy. It stores the data source, field name
        /// and read-only flag, so the matching properties read and write it instead of fields on
        /// this control.
        /// </summary>
        internal TFieldDataLink FDataLink;

        /// <summary>
        /// Owned by this control. Its OnChange is wired to PictureChanged, so any change to the
        /// picture passes through the loaded and modified logic.
        /// </summary>
        internal TPicture FPicture;

        internal Elrevia.Vcl.Forms.TBorderStyle FBorderStyle;

        internal bool FAutoDisplay;

        internal bool FStretch;

        internal bool FCenter;

        /// <summary>
        /// False after DataChange clears the picture. The first PictureChanged sets it to true.
        /// While it is true, LoadPicture does nothing and each further picture change marks the
        /// data link modified.
        /// </summary>
        internal bool FPictureLoaded;

        /// <summary>
        /// Read only in the paint-copy branch of Paint, where it sets IgnorePalette on a bitmap
        /// copied from the field.
        /// </summary>
        internal bool FQuickDraw;

        /// <summary>
        /// Called by the data link when the record or field changes. The flag is reset after the
        /// graphic is cleared, so the Assign in LoadPicture reaches PictureChanged with the flag
        /// false: that change sets the flag without calling Modified, and a freshly loaded record
        /// does not count as an edit.
        /// </summary>
        internal void DataChange(Object Sender) {
            this.Picture.Graphic = null;
            this.FPictureLoaded = false;
            if (this.FAutoDisplay)
                this.LoadPicture();
        }

        internal string GetDataField() {
            return this.FDataLink.FieldName;
        }

        internal Elrevia.Vcl.Db.TDataSource GetDataSource() {
            return this.FDataLink.DataSource;
        }

        internal Elrevia.Vcl.Db.TField GetField() {
            return this.FDataLink.Field;
        }

        internal bool GetReadOnly() {
            return this.FDataLink.ReadOnly;
        }

        /// <summary>
        /// Skipping Modified on the first change keeps a load from putting the dataset into an
        /// edited state. Example: DataChange, then LoadPicture gives flag false, so no Modified and
        /// the flag becomes true. A later paste finds the flag true and calls Modified.
        /// </summary>
        internal void PictureChanged(Object Sender) {
            if (this.FPictureLoaded)
                this.FDataLink.Modified();
            this.FPictureLoaded = true;
            this.Invalidate();
        }

        /// <summary>
        /// Turning AutoDisplay off leaves the current picture alone. Turning it on loads at once,
        /// and LoadPicture does nothing if a picture is already loaded.
        /// </summary>
        internal void SetAutoDisplay(bool Value) {
            if (this.FAutoDisplay != Value) {
                this.FAutoDisplay = Value;
                if (Value)
                    this.LoadPicture();
            }
        }

        /// <summary>
        /// The border is set through window styles in CreateParams, so the window has to be
        /// recreated before the new style takes effect.
        /// </summary>
        internal void SetBorderStyle(Elrevia.Vcl.Forms.TBorderStyle Value) {
            if (this.FBorderStyle != Value) {
                this.FBorderStyle = Value;
                this.RecreateWnd();
            }
        }

        internal void SetCenter(bool Value) {
            if (this.FCenter != Value) {
                this.FCenter = Value;
                this.Invalidate();
            }
        }

        internal void SetDataField(string Value) {
            this.FDataLink.FieldName = Value;
        }

        /// <summary>
        /// While the component is loading and the link reports DataSourceFixed, the assignment is
        /// skipped, but FreeNotification still runs for a non-null value. That registration lets
        /// Notification clear DataSource when that component is removed.
        /// </summary>
        internal void SetDataSource(Elrevia.Vcl.Db.TDataSource Value) {
            if (!this.FDataLink.DataSourceFixed || (Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
                this.FDataLink.DataSource = Value;
            if (Value != null)
                Value.FreeNotification(this);
        }

        internal void SetPicture(Elrevia.Vcl.Graphics.TPicture Value) {
            this.FPicture.Assign(Value);
        }

        internal void SetReadOnly(bool Value) {
            this.FDataLink.ReadOnly = Value;
        }

        internal void SetStretch(bool Value) {
            if (this.FStretch != Value) {
                this.FStretch = Value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Called by the data link when the record is posted. Only a TBitmap graphic is written
        /// into the field. Any other graphic type, or no graphic at all, clears the field.
        /// </summary>
        internal void UpdateData(Object Sender) {
            if (this.Picture.Graphic is TBitmap)
                this.FDataLink.Field.Assign(this.Picture.Graphic);
            else
                this.FDataLink.Field.Clear();
        }

        [Elrevia.Delphi.System.MessageMethod(45082)]
        public virtual void CMEnter(ref TWMNoParams Message) {
            this.Invalidate();
            base.CMEnter(ref Message);
        }

        [Elrevia.Delphi.System.MessageMethod(45083)]
        public virtual void CMExit(ref TWMNoParams Message) {
            // The record is updated only when the dataset state lies between dsEdit and dsInsert
            // in the enum's order. If UpdateRecord throws, focus is put back on this control and
            // the exception is rethrown, so the final repaint and base CMExit are skipped.
            try {
                if (this.DataSource != null && this.DataSource.DataSet != null) {
                    Elrevia.Vcl.Db.TDataSetState State = this.DataSource.DataSet.State;
                    if (State >= Elrevia.Vcl.Db.TDataSetState.dsEdit && State <= Elrevia.Vcl.Db.TDataSetState.dsInsert)
                        this.FDataLink.UpdateRecord();
                }
            }
            catch {
                this.SetFocus();
                throw;
            }
            this.Invalidate();
            base.CMExit(ref Message);
        }

        [Elrevia.Delphi.System.MessageMethod(45074)]
        public virtual void CMTextChanged(ref TMessage Message) {
            // A repaint is needed only while the placeholder is shown, since Paint draws the
            // control's Name there when no field is linked.
            base.CMTextChanged(ref Message);
            if (!this.FPictureLoaded)
                this.Invalidate();
        }

        [Elrevia.Delphi.System.MessageMethod(513)]
        public virtual void WMLButtonDown(ref TWMMouse Message) {
            // Focus is taken on click only when the control is a tab stop and can accept focus.
            // The base handler runs in every case.
            if (this.TabStop && this.CanFocus())
                this.SetFocus();
            base.WMLButtonDown(ref Message);
        }

        [Elrevia.Delphi.System.MessageMethod(515)]
        public virtual void WMLButtonDblClk(ref TWMMouse Message) {
            this.LoadPicture();
            base.WMLButtonDblClk(ref Message);
        }

        /// <summary>
        /// This handler and the copy and paste handlers below do not call the base handler, so the
        /// clipboard methods fully replace the default behavior.
        /// </summary>
        [Elrevia.Delphi.System.MessageMethod(768)]
        public virtual void WMCut(ref TMessage Message) {
            this.CutToClipboard();
        }

        [Elrevia.Delphi.System.MessageMethod(769)]
        public virtual void WMCopy(ref TMessage Message) {
            this.CopyToClipboard();
        }

        [Elrevia.Delphi.System.MessageMethod(770)]
        public virtual void WMPaste(ref TMessage Message) {
            this.PasteFromClipboard();
        }

        [Elrevia.Delphi.System.MessageMethod(5)]
        public virtual void WMSize(ref TWMSize Message) {
            // Centering and stretching both depend on the client size, so every resize needs a
            // full repaint.
            base.WMSize(ref Message);
            this.Invalidate();
        }

        protected internal Elrevia.Vcl.Db.TDataLink GetDataLink() {
            return this.FDataLink;
        }

        protected internal override void CreateParams(ref TCreateParams Params) {
            base.CreateParams(ref Params);
            // With a single border, the border goes into the extended style when NewStyleControls
            // and Ctl3D are both set, and into the plain style otherwise. With any other border
            // style neither style changes.
            if (this.FBorderStyle == Elrevia.Vcl.Forms.TBorderStyle.bsSingle)
                if (Elrevia.Vcl.Controls.Unit.NewStyleControls && this.Ctl3D)
                    Params.ExStyle |= 512;
                else
                    Params.Style |= 8388608;
            // The mask clears the two lowest bits of the window class style. It applies whatever
            // the border style is.
            Params.WindowClass.style &= 4294967292;
        }

        [return: Elrevia.Vcl.Windows.HPALETTE]
        protected internal override uint GetPalette() {
            // Zero is returned unless the picture holds a TBitmap, in which case the bitmap's
            // palette handle is returned.
            uint Palette = 0;
            if (this.FPicture.Graphic is TBitmap)
                Palette = (this.FPicture.Graphic as TBitmap).Palette;
            return Palette;
        }

        protected internal override void KeyDown(ref ushort Key, TShiftState Shift) {
            // The base handler runs first, and Key is passed by reference, so an OnKeyDown handler
            // can change or zero it before the switch sees it.
            base.KeyDown(ref Key, Shift);
            switch (Key) {
                case 45:
                    // With key code 45, Shift is tested before Ctrl, so Shift pastes even when
                    // Ctrl is also held. Key 46 cuts only with Shift.
                    if ((Shift & TShiftState.ssShift) != 0)
                        this.PasteFromClipboard();
                    else if ((Shift & TShiftState.ssCtrl) != 0)
                        this.CopyToClipboard();
                    break;
                case 46:
                    if ((Shift & TShiftState.ssShift) != 0)
                        this.CutToClipboard();
                    break;
            }
        }

        protected internal override void KeyPress(ref char Key) {
            // The base handler runs first, so an OnKeyPress handler can change Key before this
            // switch reads it.
            base.KeyPress(ref Key);
            switch (Key) {
                case '\u0018':
                    this.CutToClipboard();
                    break;
                case '\u0003':
                    this.CopyToClipboard();
                    break;
                case '\u0016':
                    this.PasteFromClipboard();
                    break;
                case '\r':
                    this.LoadPicture();
                    break;
                // This character resets the data link.
                case '\u001B':
                    this.FDataLink.Reset();
                    break;
            }
        }

        protected internal override void Notification(System.ComponentModel.Component AComponent, TOperation Operation) {
            base.Notification(AComponent, Operation);
            // This pairs with the FreeNotification call in SetDataSource. Without it, the link
            // would keep pointing at a data source that has been freed. The null check on
            // FDataLink covers notifications that arrive after Destroy has freed the link.
            if (Operation == TOperation.opRemove && this.FDataLink != null && object.Equals(AComponent, this.DataSource))
                this.DataSource = null;
        }

        protected internal override void Paint() {
            Elrevia.Vcl.Graphics.TCanvas Canvas = this.Canvas;
            Canvas.Brush.Style = Elrevia.Vcl.Graphics.TBrushStyle.bsSolid;
            Canvas.Brush.Color = this.Color;
            // A picture is drawn when one is loaded or when the control is painting a copy. In
            // every other case the placeholder label is drawn.
            if (this.FPictureLoaded || (this.ControlState & TControlState.csPaintCopy) != 0) {
                // Drawing uses a temporary copy, which is freed in the finally block, so the
                // palette and paint-copy handling never changes FPicture.
                Elrevia.Vcl.Graphics.TPicture DrawPict = new Elrevia.Vcl.Graphics.TPicture();
                uint OldPalette = 0;
                try {
                    // In paint-copy mode the image comes straight from the field, but only if the
                    // class returned by __nef0726f7190bd53527b35cfc reports IsBlob. If not, the
                    // control's own picture is drawn.
                    if ((this.ControlState & Elrevia.Vcl.Controls.TControlState.csPaintCopy) != 0 && this.FDataLink.Field != null && (Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(this.FDataLink.Field) as Elrevia.Vcl.Db.TField.FieldClass).IsBlob()) {
                        DrawPict.Assign(this.FDataLink.Field);
                        if (DrawPict.Graphic is Elrevia.Vcl.Graphics.TBitmap)
                            DrawPict.Bitmap.IgnorePalette = this.QuickDraw;
                    }
                    else {
                        DrawPict.Assign(this.Picture);
                        // The picture's palette is selected and realized only while the control
                        // has focus. The old palette is kept in OldPalette so the finally block
                        // can restore it.
                        if (this.Focused() && DrawPict.Graphic != null && DrawPict.Graphic.Palette != 0) {
                            OldPalette = Elrevia.Vcl.Windows.Unit.SelectPalette(Canvas.Handle, DrawPict.Graphic.Palette, (Elrevia.Delphi.System.LongBool)0);
                            Elrevia.Vcl.Windows.Unit.RealizePalette(Canvas.Handle);
                        }
                    }
                    // When stretching, an empty or missing graphic leaves only the background fill
                    // over the whole client area.
                    if (this.Stretch)
                        if (DrawPict.Graphic == null || DrawPict.Graphic.Empty)
                            Canvas.FillRect(this.ClientRect);
                        else
                            Canvas.StretchDraw(this.ClientRect, DrawPict.Graphic);
                    else {
                        Elrevia.Vcl.Types.TRect R;
                        // Example: client 105x105 with a 50x30 picture gives offsets (55/2, 75/2)
                        // = (27, 37) after integer division, so R becomes (27,37)-(77,67). If the
                        // picture is larger than the client, the offsets are negative and the
                        // picture is clipped.
                        Elrevia.Vcl.Windows.Unit.SetRect(out R, 0, 0, DrawPict.Width, DrawPict.Height);
                        if (this.Center)
                            Elrevia.Vcl.Types.Unit.OffsetRect(ref R, (this.ClientWidth - DrawPict.Width) / 2, (this.ClientHeight - DrawPict.Height) / 2);
                        Canvas.StretchDraw(R, DrawPict.Graphic);
                        // Excluding the picture's rectangle from the clip lets the fill paint only
                        // the background around the picture, without drawing over it. The clip
                        // region is then reset so later drawing, such as the focus frame, is not
                        // clipped.
                        Elrevia.Vcl.Windows.Unit.ExcludeClipRect(Canvas.Handle, R.Left, R.Top, R.Right, R.Bottom);
                        Canvas.FillRect(this.ClientRect);
                        Elrevia.Vcl.Windows.Unit.SelectClipRgn(Canvas.Handle, 0u);
                    }
                }
                finally {
                    // The old palette is put back even if drawing throws. Zero means none was
                    // selected.
                    if (OldPalette != 0)
                        Elrevia.Vcl.Windows.Unit.SelectPalette(Canvas.Handle, OldPalette, (Elrevia.Delphi.System.LongBool)(-1));
                    DrawPict.Free();
                }
            }
            else {
                Canvas.Font = this.Font;
                string S;
                if (this.FDataLink.Field != null)
                    S = this.FDataLink.Field.get_DisplayLabel();
                else
                    S = base.Name;
                // Example: a field whose display label is Photo shows (Photo) centered in the
                // client area. Without a field, the control's Name is shown.
                S = "(" + S + ")";
                Elrevia.Vcl.Types.TSize Size = Canvas.TextExtent(S);
                Elrevia.Vcl.Types.TRect R = this.ClientRect;
                Canvas.TextRect(R, (R.Right - Size.cx) / 2, (R.Bottom - Size.cy) / 2, S);
            }
            Elrevia.Vcl.Forms.TCustomForm Form = Elrevia.Vcl.Forms.Unit.GetParentForm(this, true);
            // The frame is drawn only when this control is the form's active control at run time
            // and is not painting a copy, so designers and replicated copies show no focus frame.
            if (Form != null && object.Equals(Form.ActiveControl, this) && (Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && (this.ControlState & Elrevia.Vcl.Controls.TControlState.csPaintCopy) == 0) {
                Canvas.Brush.Color = (Elrevia.Vcl.Graphics.TColor)(-16777210);
                Canvas.FrameRect(this.ClientRect);
            }
        }

        public TDBImage(Component AOwner) : base(AOwner) {
            // csReplicatable allows painting copies of this control, which Paint handles through
            // the csPaintCopy state.
            this.ControlStyle = this.ControlStyle | Elrevia.Vcl.Controls.TControlStyle.csOpaque | Elrevia.Vcl.Controls.TControlStyle.csReplicatable | Elrevia.Vcl.Controls.TControlStyle.csNeedsBorderPaint;
            if (!Elrevia.Vcl.Controls.Unit.NewStyleControls)
                this.ControlStyle = this.ControlStyle | Elrevia.Vcl.Controls.TControlStyle.csFramed;
            Width = 105;
            Height = 105;
            TabStop = true;
            ParentColor = false;
            // The picture is created and hooked to PictureChanged before the data link exists. The
            // link's handlers are attached last.
            FPicture = new Elrevia.Vcl.Graphics.TPicture();
            FPicture.OnChange = this.PictureChanged;
            FBorderStyle = Elrevia.Vcl.Forms.TBorderStyle.bsSingle;
            // AutoDisplay, Center and QuickDraw default to true here, which matches the
            // DefaultValue attributes on those properties.
            FAutoDisplay = true;
            FCenter = true;
            FQuickDraw = true;
            FDataLink = new TFieldDataLink();
            FDataLink.Control = this;
            FDataLink.set_OnDataChange(this.DataChange);
            FDataLink.set_OnUpdateData(this.UpdateData);
        }

        public override void Destroy() {
            // The Disposed_ guard makes repeated calls do nothing. The picture and the data link
            // are freed and set to null before the base destructor runs.
            if (!Disposed_) {
                Object PictureObj = FPicture as Object;
                Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref PictureObj);
                FPicture = PictureObj as Elrevia.Vcl.Graphics.TPicture;
                Object DataLinkObj = FDataLink as Object;
                Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref DataLinkObj);
                FDataLink = DataLinkObj as TFieldDataLink;
                base.Destroy();
                Disposed_ = true;
            }
        }

        /// <summary>
        /// Does nothing when there is no graphic. Otherwise the whole picture is assigned to the
        /// clipboard.
        /// </summary>
        public void CopyToClipboard() {
            if (this.Picture.Graphic != null)
                Elrevia.Vcl.Clipbrd.Unit.Clipboard().Assign(this.Picture);
        }

        /// <summary>
        /// Cutting needs the data link to agree to edit. If Edit returns false, nothing is copied
        /// or cleared.
        /// </summary>
        public void CutToClipboard() {
            if (this.Picture.Graphic != null && this.FDataLink.Edit()) {
                this.CopyToClipboard();
                this.Picture.Graphic = null;
            }
        }

        /// <summary>
        /// Returns true when either the base control or the data link handles the action. The base
        /// is tried first, and a null link counts as not handled.
        /// </summary>
        public override bool ExecuteAction(TBasicAction Action) {
            bool result;
            if (!(base.ExecuteAction(Action)) && (this.FDataLink == null || !(this.FDataLink.ExecuteAction(Action))))
                result = false;
            else
                result = true;
            return result;
        }

        /// <summary>
        /// Does nothing once a picture is loaded. Otherwise the field is assigned when it is null
        /// or is a blob. A non-blob field leaves the picture unchanged.
        /// </summary>
        public void LoadPicture() {
            if (!this.FPictureLoaded)
                if (this.FDataLink.Field == null || (Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(this.FDataLink.Field) as Elrevia.Vcl.Db.TField.FieldClass).IsBlob())
                    this.Picture.Assign(this.FDataLink.Field);
        }

        /// <summary>
        /// The paste goes ahead only if the clipboard has format 2 and the data link agrees to
        /// edit. The content is assigned into the picture's Bitmap.
        /// </summary>
        public void PasteFromClipboard() {
            if (Elrevia.Vcl.Clipbrd.Unit.Clipboard().HasFormat(2) && this.FDataLink.Edit())
                this.Picture.Bitmap.Assign(Elrevia.Vcl.Clipbrd.Unit.Clipboard());
        }

        /// <summary>
        /// Returns true when the base control or the data link updates the action, with the base
        /// tried first.
        /// </summary>
        public override bool UpdateAction(TBasicAction Action) {
            bool result;
            if (!(base.UpdateAction(Action)) && (this.FDataLink == null || !(this.FDataLink.UpdateAction(Action))))
                result = false;
            else
                result = true;
            return result;
        }

        [Browsable(false)]
        public Elrevia.Vcl.Db.TField Field {
            get {
                return this.GetField();
            }
        }

        [Browsable(false)]
        public Elrevia.Vcl.Graphics.TPicture Picture {
            get {
                return this.FPicture;
            }
            set {
                this.SetPicture(value);
            }
        }

        [Browsable(true)]
        [DefaultValue((short)0)]
        public new Elrevia.Vcl.Controls.TAlign Align {
            get {
                return base.Align;
            }
            set {
                base.Align = value;
            }
        }

        /// <summary>
        /// This getter, setter and stored triple, and the ones like it below, only pass through to
        /// the base control's members.
        /// </summary>
        public new Elrevia.Vcl.Controls.TAnchors get_Anchors() {
            return base.Anchors;
        }

        public new void set_Anchors(Elrevia.Vcl.Controls.TAnchors Value) {
            base.Anchors = Value;
        }

        public new bool stored_Anchors() {
            return base.stored_Anchors();
        }

        [Browsable(true)]
        [DefaultValue((short)(-1))]
        public bool AutoDisplay {
            get {
                return this.FAutoDisplay;
            }
            set {
                this.SetAutoDisplay(value);
            }
        }

        [Browsable(true)]
        [DefaultValue((short)1)]
        public Elrevia.Vcl.Forms.TBorderStyle BorderStyle {
            get {
                return this.FBorderStyle;
            }
            set {
                this.SetBorderStyle(value);
            }
        }

        [Browsable(true)]
        [DefaultValue((short)(-1))]
        public bool Center {
            get {
                return this.FCenter;
            }
            set {
                this.SetCenter(value);
            }
        }

        public new Elrevia.Vcl.Graphics.TColor get_Color() {
            return base.Color;
        }

        public new void set_Color(Elrevia.Vcl.Graphics.TColor Value) {
            base.Color = Value;
        }

        public new bool stored_Color() {
            return base.stored_Color();
        }

        [Browsable(true)]
        public Elrevia.Vcl.Controls.TSizeConstraints Constraints {
            get {
                return base.Constraints;
            }
            set {
                base.Constraints = value;
            }
        }

        public new bool get_Ctl3D() {
            return base.Ctl3D;
        }

        public new void set_Ctl3D(bool Value) {
            base.Ctl3D = Value;
        }

        public new bool stored_Ctl3D() {
            return base.stored_Ctl3D();
        }

        [Browsable(true)]
        public string DataField {
            get {
                return this.GetDataField();
            }
            set {
                this.SetDataField(value);
            }
        }

        [Browsable(true)]
        public Elrevia.Vcl.Db.TDataSource DataSource {
            get {
                return this.GetDataSource();
            }
            set {
                this.SetDataSource(value);
            }
        }

        [Browsable(true)]
        [DefaultValue((short)(-12))]
        public new Elrevia.Vcl.Controls.TCursor DragCursor {
            get {
                return base.DragCursor;
            }
            set {
                base.DragCursor = value;
            }
        }

        [Browsable(true)]
        [DefaultValue((short)0)]
        public new Elrevia.Vcl.Controls.TDragKind DragKind {
            get {
                return base.DragKind;
            }
            set {
                base.DragKind = value;
            }
        }

        [Browsable(true)]
        [DefaultValue((short)0)]
        public new Elrevia.Vcl.Controls.TDragMode DragMode {
            get {
                return base.DragMode;
            }
            set {
                base.DragMode = value;
            }
        }

        public new bool get_Enabled() {
            return base.Enabled;
        }

        public new void set_Enabled(bool Value) {
            base.Enabled = Value;
        }

        public new bool stored_Enabled() {
            return base.stored_Enabled();
        }

        public new Elrevia.Vcl.Graphics.TFont get_Font() {
            return base.Font;
        }

        public new void set_Font(Elrevia.Vcl.Graphics.TFont Value) {
            base.Font = Value;
        }

        public new bool stored_Font() {
            return base.stored_Font();
        }

        [Browsable(true)]
        [DefaultValue((short)0)]
        public bool ParentColor {
            get {
                return base.ParentColor;
            }
            set {
                base.ParentColor = value;
            }
        }

        [Browsable(true)]
        [DefaultValue((short)(-1))]
        public bool ParentCtl3D {
            get {
                return base.ParentCtl3D;
            }
            set {
                base.ParentCtl3D = value;
            }
        }

        [Browsable(true)]
        [DefaultValue((short)(-1))]
        public bool ParentFont {
            get {
                return base.ParentFont;
            }
            set {
                base.ParentFont = value;
            }
        }

        [Browsable(true)]
        [DefaultValue((short)(-1))]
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

        [Browsable(true)]
        [DefaultValue((short)0)]
        public bool ReadOnly {
            get {
                return this.GetReadOnly();
            }
            set {
                this.SetReadOnly(value);
            }
        }

        /// <summary>
        /// Setting QuickDraw does not repaint. The new value is used at the next paint-copy draw.
        /// </summary>
        [Browsable(true)]
        [DefaultValue((short)(-1))]
        public bool QuickDraw {
            get {
                return this.FQuickDraw;
            }
            set {
                this.FQuickDraw = value;
            }
        }

        public new bool get_ShowHint() {
            return base.ShowHint;
        }

        public new void set_ShowHint(bool Value) {
            base.ShowHint = Value;
        }

        public new bool stored_ShowHint() {
            return base.stored_ShowHint();
        }

        [Browsable(true)]
        [DefaultValue((short)0)]
        public bool Stretch {
            get {
                return this.FStretch;
            }
            set {
                this.SetStretch(value);
            }
        }

        [Browsable(true)]
        [DefaultValue((short)(-1))]
        public new Elrevia.Vcl.Controls.TTabOrder TabOrder {
            get {
                return base.TabOrder;
            }
            set {
                base.TabOrder = value;
            }
        }

        [Browsable(true)]
        [DefaultValue((short)(-1))]
        public new bool TabStop {
            get {
                return base.TabStop;
            }
            set {
                base.TabStop = value;
            }
        }

        public new bool get_Visible() {
            return base.Visible;
        }

        public new void set_Visible(bool Value) {
            base.Visible = Value;
        }

        public new bool stored_Visible() {
            return base.stored_Visible();
        }

        /// <summary>
        /// These event accessors are Synchronized, so each call takes a lock on this instance
        /// before reading or writing the base event.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public new Elrevia.Vcl.Classes.TNotifyEvent get_OnClick() {
            return base.OnClick;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public new void set_OnClick(Elrevia.Vcl.Classes.TNotifyEvent Value) {
            base.OnClick = Value;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public new bool stored_OnClick() {
            return base.stored_OnClick();
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public new Elrevia.Vcl.Controls.TContextPopupEvent get_OnContextPopup() {
            return base.OnContextPopup;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public new void set_OnContextPopup(Elrevia.Vcl.Controls.TContextPopupEvent Value) {
            base.OnContextPopup = Value;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public new Elrevia.Vcl.Classes.TNotifyEvent get_OnDblClick() {
            return base.OnDblClick;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public new void set_OnDblClick(Elrevia.Vcl.Classes.TNotifyEvent Value) {
            base.OnDblClick = Value;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public new Elrevia.Vcl.Controls.TDragDropEvent get_OnDragDrop() {
            return base.OnDragDrop;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public new void set_OnDragDrop(Elrevia.Vcl.Controls.TDragDropEvent Value) {
            base.OnDragDrop = Value;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public new Elrevia.Vcl.Controls.TDragOverEvent get_OnDragOver() {
            return base.OnDragOver;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public new void set_OnDragOver(Elrevia.Vcl.Controls.TDragOverEvent Value) {
            base.OnDragOver = Value;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public new Elrevia.Vcl.Controls.TEndDragEvent get_OnEndDock() {
            return base.OnEndDock;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public new void set_OnEndDock(Elrevia.Vcl.Controls.TEndDragEvent Value) {
            base.OnEndDock = Value;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public new Elrevia.Vcl.Controls.TEndDragEvent get_OnEndDrag() {
            return base.OnEndDrag;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public new void set_OnEndDrag(Elrevia.Vcl.Controls.TEndDragEvent Value) {
            base.OnEndDrag = Value;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public new Elrevia.Vcl.Classes.TNotifyEvent get_OnEnter() {
            return base.OnEnter;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public new void set_OnEnter(Elrevia.Vcl.Classes.TNotifyEvent Value) {
            base.OnEnter = Value;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public new Elrevia.Vcl.Classes.TNotifyEvent get_OnExit() {
            return base.OnExit;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public new void set_OnExit(Elrevia.Vcl.Classes.TNotifyEvent Value) {
            base.OnExit = Value;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public new Elrevia.Vcl.Controls.TKeyEvent get_OnKeyDown() {
            return base.OnKeyDown;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public new void set_OnKeyDown(Elrevia.Vcl.Controls.TKeyEvent Value) {
            base.OnKeyDown = Value;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public new Elrevia.Vcl.Controls.TKeyPressEvent get_OnKeyPress() {
            return base.OnKeyPress;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public new void set_OnKeyPress(Elrevia.Vcl.Controls.TKeyPressEvent Value) {
            base.OnKeyPress = Value;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public new Elrevia.Vcl.Controls.TKeyEvent get_OnKeyUp() {
            return base.OnKeyUp;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public new void set_OnKeyUp(Elrevia.Vcl.Controls.TKeyEvent Value) {
            base.OnKeyUp = Value;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public new Elrevia.Vcl.Controls.TMouseEvent get_OnMouseDown() {
            return base.OnMouseDown;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public new void set_OnMouseDown(Elrevia.Vcl.Controls.TMouseEvent Value) {
            base.OnMouseDown = Value;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public new Elrevia.Vcl.Controls.TMouseMoveEvent get_OnMouseMove() {
            return base.OnMouseMove;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public new void set_OnMouseMove(Elrevia.Vcl.Controls.TMouseMoveEvent Value) {
            base.OnMouseMove = Value;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public new Elrevia.Vcl.Controls.TMouseEvent get_OnMouseUp() {
            return base.OnMouseUp;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public new void set_OnMouseUp(Elrevia.Vcl.Controls.TMouseEvent Value) {
            base.OnMouseUp = Value;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public new Elrevia.Vcl.Controls.TStartDockEvent get_OnStartDock() {
            return base.OnStartDock;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public new void set_OnStartDock(Elrevia.Vcl.Controls.TStartDockEvent Value) {
            base.OnStartDock = Value;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public new Elrevia.Vcl.Controls.TStartDragEvent get_OnStartDrag() {
            return base.OnStartDrag;
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public new void set_OnStartDrag(Elrevia.Vcl.Controls.TStartDragEvent Value) {
            base.OnStartDrag = Value;
        }
    }
}
