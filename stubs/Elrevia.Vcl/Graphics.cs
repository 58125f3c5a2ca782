// Stand-in for the component library's Graphics unit: colours, fonts, brushes, pens, a canvas that draws through
// System.Drawing on the device context it is given (or on a bitmap of its own), bitmaps and pictures. Fonts,
// brushes and bitmaps get handles in the window table of WindowsScreen.cs.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.IO;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Types;
using W = Elrevia.Vcl.Windows.Unit;

namespace Elrevia.Vcl.Graphics
{
    /// <summary>
    /// Colours, fonts, brushes, pens, a canvas and images that imitate the VCL Graphics unit by
    /// drawing with System.Drawing. Fonts, brushes and bitmaps get handles from the window table,
    /// and a canvas finds its Graphics through its device-context handle. System colours resolve to
    /// fixed light-theme values.
    /// </summary>
    public enum TColor : int
    {
        clBlack = 0, clMaroon = 0x80, clGreen = 0x8000, clOlive = 0x8080, clNavy = 0x800000, clPurple = 0x800080, clTeal = 0x808000,
        clGray = 0x808080, clSilver = 0xC0C0C0, clRed = 0xFF, clLime = 0xFF00, clYellow = 0xFFFF, clBlue = 0xFF0000, clFuchsia = 0xFF00FF,
        clAqua = 0xFFFF00, clWhite = 0xFFFFFF, clNone = 0x1FFFFFFF, clDefault = 0x20000000,
        clScrollBar = unchecked((int)0xFF000000), clBackground = unchecked((int)0xFF000001), clActiveCaption = unchecked((int)0xFF000002),
        clInactiveCaption = unchecked((int)0xFF000003), clMenu = unchecked((int)0xFF000004), clWindow = unchecked((int)0xFF000005),
        clWindowFrame = unchecked((int)0xFF000006), clMenuText = unchecked((int)0xFF000007), clWindowText = unchecked((int)0xFF000008),
        clCaptionText = unchecked((int)0xFF000009), clHighlight = unchecked((int)0xFF00000D), clHighlightText = unchecked((int)0xFF00000E),
        clBtnFace = unchecked((int)0xFF00000F), clBtnShadow = unchecked((int)0xFF000010), clGrayText = unchecked((int)0xFF000011),
        clBtnText = unchecked((int)0xFF000012), clBtnHighlight = unchecked((int)0xFF000014), cl3DDkShadow = unchecked((int)0xFF000015),
        cl3DLight = unchecked((int)0xFF000016), clInfoText = unchecked((int)0xFF000017), clInfoBk = unchecked((int)0xFF000018)
    }

    [Flags] public enum TFontStyles : byte { fsBold = 1, fsItalic = 2, fsUnderline = 4, fsStrikeOut = 8 }
    public enum TBrushStyle : byte { bsSolid, bsClear, bsHorizontal, bsVertical, bsFDiagonal, bsBDiagonal, bsCross, bsDiagCross }
    public enum TPenStyle : byte { psSolid, psDash, psDot, psDashDot, psDashDotDot, psClear, psInsideFrame }
    public enum TPenMode : byte { pmBlack, pmWhite, pmNop, pmNot, pmCopy, pmNotCopy, pmMergePenNot, pmMaskPenNot, pmMergeNotPen, pmMaskNotPen, pmMerge, pmNotMerge, pmMask, pmNotMask, pmXor, pmNotXor }
    public enum TCanvasOrientation : byte { coLeftToRight, coRightToLeft }

    /// <summary>Base of fonts, brushes and pens: a change is told to OnChange.</summary>
    public class TGraphicsObject : MarshalByRefObject, IPersistentHooks
    {
        public TNotifyEvent OnChange;
        protected internal virtual void Changed() => OnChange?.Invoke(this);
        public virtual void Assign(MarshalByRefObject Source) => TPersistentHelper.Assign(this, Source);
        void IPersistentHooks.AssignTo(MarshalByRefObject Dest) => TPersistentHelper.AssignTo(this, Dest);
        void IPersistentHooks.DefineProperties(TFiler Filer) { }
        MarshalByRefObject IPersistentHooks.GetOwner() => null;
        /// <summary>
        /// Does nothing in this stub, unlike the VCL, where Free destroys the object.
        /// </summary>
        public void Free() { }
    }

    public class TFont : TGraphicsObject
    {
        string FName = "Tahoma";
        int FSize = 8;
        TColor FColor = TColor.clWindowText;
        TFontStyles FStyle;
        uint FHandle;
        public int PixelsPerInch = 96;
        public string Name { get => FName; set { FName = value; Changed(); } }
        public int Size { get => FSize; set { FSize = value; Changed(); } }
        public int Height { get => -W.MulDiv(FSize, PixelsPerInch, 72); set { FSize = -W.MulDiv(value, 72, PixelsPerInch); Changed(); } }
        public TColor Color { get => FColor; set { FColor = value; Changed(); } }
        public TFontStyles Style { get => FStyle; set { FStyle = value; Changed(); } }
        protected internal override void Changed() { if (FHandle != 0) { W.DeleteObject(FHandle); FHandle = 0; } base.Changed(); }
        public override void Assign(MarshalByRefObject Source)
        {
            if (Source is TFont f)
            {
                FName = f.FName; FSize = f.FSize; FColor = f.FColor; FStyle = f.FStyle;
                Changed();
            }
            else base.Assign(Source);
        }
        /// <summary>The font as System.Drawing has it.</summary>
        public Font ToFont()
        {
            FontStyle style = 0;
            if ((FStyle & TFontStyles.fsBold) != 0) style |= FontStyle.Bold;
            if ((FStyle & TFontStyles.fsItalic) != 0) style |= FontStyle.Italic;
            if ((FStyle & TFontStyles.fsUnderline) != 0) style |= FontStyle.Underline;
            if ((FStyle & TFontStyles.fsStrikeOut) != 0) style |= FontStyle.Strikeout;
            try { return new Font(FName, System.Math.Max(1, FSize), style, GraphicsUnit.Point); }
            catch (ArgumentException) { return new Font(FontFamily.GenericSansSerif, System.Math.Max(1, FSize), style, GraphicsUnit.Point); }
        }
        public uint Handle { get { if (FHandle == 0) FHandle = (uint)W.KeepObject(ToFont()); return FHandle; } }
    }

    public class TBrush : TGraphicsObject
    {
        TColor FColor = TColor.clWhite;
        TBrushStyle FStyle;
        uint FHandle;
        public TColor Color { get => FColor; set { FColor = value; if (FStyle == TBrushStyle.bsClear) FStyle = TBrushStyle.bsSolid; Changed(); } }
        protected internal override void Changed() { if (FHandle != 0) { W.DeleteObject(FHandle); FHandle = 0; } base.Changed(); }
        public TBrushStyle Style { get => FStyle; set { FStyle = value; Changed(); } }
        public TGraphic Bitmap;
        public override void Assign(MarshalByRefObject Source)
        {
            if (Source is TBrush b) { FColor = b.FColor; FStyle = b.FStyle; Changed(); } else base.Assign(Source);
        }
        /// <summary>
        /// Always gives a solid brush, so hatch styles and the Bitmap field are ignored; the VCL
        /// draws hatched or bitmap patterns.
        /// </summary>
        public System.Drawing.Brush ToBrush() => new SolidBrush(Unit.ToColor(FColor));
        public uint Handle { get { if (FHandle == 0) FHandle = (uint)W.KeepObject(ToBrush()); return FHandle; } }
    }

    public class TPen : TGraphicsObject
    {
        TColor FColor = TColor.clBlack;
        public TColor Color { get => FColor; set { FColor = value; Changed(); } }
        /// <summary>
        /// Mode, Style and Width are plain fields here, so changing them fires no OnChange, unlike
        /// the VCL.
        /// </summary>
        public TPenMode Mode = TPenMode.pmCopy;
        public TPenStyle Style = TPenStyle.psSolid;
        public int Width = 1;
        public override void Assign(MarshalByRefObject Source)
        {
            if (Source is TPen p) { FColor = p.FColor; Mode = p.Mode; Style = p.Style; Width = p.Width; Changed(); } else base.Assign(Source);
        }
        /// <summary>
        /// Only psDot and psDash get dashes; psDashDot and psDashDotDot draw solid. psClear still
        /// draws a visible line, where the VCL draws nothing. Mode is ignored, so pmXor and the
        /// other modes do not combine with what is already there.
        /// </summary>
        public Pen ToPen() => new Pen(Unit.ToColor(FColor), Width) { DashStyle = Style == TPenStyle.psDot ? System.Drawing.Drawing2D.DashStyle.Dot : Style == TPenStyle.psDash ? System.Drawing.Drawing2D.DashStyle.Dash : System.Drawing.Drawing2D.DashStyle.Solid };
    }

    /// <summary>A surface to draw on: the device context in Handle, else one it makes when first drawn on.</summary>
    public class TCanvas : MarshalByRefObject, IPersistentHooks
    {
        uint FHandle;
        TFont FFont = new TFont();
        TBrush FBrush = new TBrush();
        TPen FPen = new TPen();
        TPoint FPenPos;
        int FLockCount;
        public int TextFlags;
        public TNotifyEvent OnChange, OnChanging;
        static readonly System.Collections.Generic.Dictionary<uint, TCanvas> byHandle = new System.Collections.Generic.Dictionary<uint, TCanvas>();

        public uint Handle
        {
            get { if (FHandle == 0) CreateHandle(); return FHandle; }
            set
            {
                lock (byHandle) { if (FHandle != 0) byHandle.Remove(FHandle); FHandle = value; if (value != 0) byHandle[value] = this; }
            }
        }
        public bool HandleAllocated() => FHandle != 0;
        protected internal virtual void CreateHandle() { Handle = W.CreateCompatibleDC(0); }
        /// <summary>The text colour of the canvas that has the device context, for DrawText.</summary>
        public static Color? TextColorOf(uint DC) { lock (byHandle) return byHandle.TryGetValue(DC, out TCanvas c) ? Unit.ToColor(c.FFont.Color) : (Color?)null; }

        System.Drawing.Graphics G
        {
            get
            {
                System.Drawing.Graphics g = W.CanvasOf(Handle);
                Windows.TDeviceContext dc = W.DeviceContextOf(FHandle);
                if (dc != null) dc.Font = FFont.Handle;
                return g;
            }
        }
        public TFont Font { get => FFont; set => FFont.Assign(value); }
        public TBrush Brush { get => FBrush; set => FBrush.Assign(value); }
        public TPen Pen { get => FPen; set => FPen.Assign(value); }
        public TCanvasOrientation CanvasOrientation => TCanvasOrientation.coLeftToRight;
        /// <summary>
        /// Only counts here; the VCL Lock also enters a critical section shared across threads.
        /// </summary>
        public void Lock() => FLockCount++;
        public void Unlock() => FLockCount--;
        void Changing() => OnChanging?.Invoke(this);
        void Changed() => OnChange?.Invoke(this);

        static Rectangle R(TRect r) => new Rectangle(r.Left, r.Top, r.Right - r.Left, r.Bottom - r.Top);
        public void FillRect(TRect Rect)
        {
            if (FBrush.Style == TBrushStyle.bsClear) return;
            Changing();
            using (System.Drawing.Brush b = FBrush.ToBrush()) G.FillRectangle(b, R(Rect));
            Changed();
        }
        public void FrameRect(TRect Rect)
        {
            using (var p = new Pen(Unit.ToColor(FBrush.Color))) G.DrawRectangle(p, Rect.Left, Rect.Top, Rect.Right - Rect.Left - 1, Rect.Bottom - Rect.Top - 1);
        }
        /// <summary>
        /// Unlike the VCL, this and the other drawing methods except FillRect fire neither
        /// OnChanging nor OnChange.
        /// </summary>
        public void Rectangle(int X1, int Y1, int X2, int Y2)
        {
            if (FBrush.Style != TBrushStyle.bsClear) using (System.Drawing.Brush b = FBrush.ToBrush()) G.FillRectangle(b, X1, Y1, X2 - X1, Y2 - Y1);
            using (Pen p = FPen.ToPen()) G.DrawRectangle(p, X1, Y1, X2 - X1 - 1, Y2 - Y1 - 1);
        }
        public void Rectangle(TRect Rect) => Rectangle(Rect.Left, Rect.Top, Rect.Right, Rect.Bottom);
        public void DrawFocusRect(TRect Rect) { TRect r = Rect; W.DrawFocusRect(Handle, ref r); }
        public void MoveTo(int X, int Y) => FPenPos = new TPoint(X, Y);
        public void LineTo(int X, int Y)
        {
            using (Pen p = FPen.ToPen()) G.DrawLine(p, FPenPos.X, FPenPos.Y, X, Y);
            FPenPos = new TPoint(X, Y);
        }
        public void TextOut(int X, int Y, string Text)
        {
            Text = Text ?? "";
            System.Drawing.Graphics g = G;
            Font f = W.FontOf(FFont.Handle);
            if (FBrush.Style != TBrushStyle.bsClear)
            {
                SizeF size = g.MeasureString(Text, f, PointF.Empty, StringFormat.GenericTypographic);
                using (System.Drawing.Brush b = FBrush.ToBrush()) g.FillRectangle(b, X, Y, size.Width, TextHeight(Text));
            }
            using (var b = new SolidBrush(Unit.ToColor(FFont.Color))) g.DrawString(Text, f, b, X, Y, StringFormat.GenericTypographic);
            FPenPos = new TPoint(X + TextWidth(Text), Y);
        }
        /// <summary>Text clipped to Rect, whose background is filled with the brush first.</summary>
        public void TextRect(TRect Rect, int X, int Y, string Text)
        {
            // TextFlags is ignored here, while the VCL passes it to ExtTextOut.
            System.Drawing.Graphics g = G;
            var state = g.Save();
            try
            {
                g.IntersectClip(R(Rect));
                if (FBrush.Style != TBrushStyle.bsClear) using (System.Drawing.Brush b = FBrush.ToBrush()) g.FillRectangle(b, R(Rect));
                using (var b = new SolidBrush(Unit.ToColor(FFont.Color))) g.DrawString(Text ?? "", W.FontOf(FFont.Handle), b, X, Y, StringFormat.GenericTypographic);
            }
            finally { g.Restore(state); }
        }
        public TSize TextExtent(string Text)
        {
            SizeF size = W.CanvasOf(0).MeasureString(string.IsNullOrEmpty(Text) ? "" : Text, W.FontOf(FFont.Handle), PointF.Empty, StringFormat.GenericTypographic);
            return new TSize { cx = (int)System.Math.Ceiling(size.Width), cy = (int)System.Math.Ceiling(W.FontOf(FFont.Handle).GetHeight(96)) };
        }
        public int TextWidth(string Text) => TextExtent(Text).cx;
        public int TextHeight(string Text) => TextExtent(Text).cy;
        public void Draw(int X, int Y, TGraphic Graphic) { if (Graphic?.Image != null) G.DrawImage(Graphic.Image, X, Y, Graphic.Image.Width, Graphic.Image.Height); }
        public void StretchDraw(TRect Rect, TGraphic Graphic) { if (Graphic?.Image != null) G.DrawImage(Graphic.Image, R(Rect)); }
        public void CopyRect(TRect Dest, TCanvas Canvas, TRect Source)
        {
            Windows.TDeviceContext dc = W.DeviceContextOf(Canvas.Handle);
            if (dc?.Bitmap != null) G.DrawImage(dc.Bitmap, R(Dest), R(Source), GraphicsUnit.Pixel);
        }
        public void set_Pixels(int X, int Y, TColor Value) => W.DeviceContextOf(Handle)?.Bitmap?.SetPixel(X, Y, Unit.ToColor(Value));
        void IPersistentHooks.AssignTo(MarshalByRefObject Dest) => TPersistentHelper.AssignTo(this, Dest);
        void IPersistentHooks.DefineProperties(TFiler Filer) { }
        MarshalByRefObject IPersistentHooks.GetOwner() => null;
        public void Free() { Handle = 0; }
    }

    /// <summary>Base of images: one System.Drawing image, read from and written to streams in its own format.</summary>
    public class TGraphic : MarshalByRefObject, IPersistentHooks, IStreamPersist
    {
        protected internal Image FImage;
        public TNotifyEvent OnChange;
        public Image Image => FImage;
        public virtual bool Empty => FImage == null;
        public virtual int Width { get => FImage?.Width ?? 0; set { } }
        public virtual int Height { get => FImage?.Height ?? 0; set { } }
        public uint Palette { get => 0; set { } }
        /// <summary>
        /// Has no effect on Draw in this stub; the VCL draws a transparent bitmap without its
        /// transparent colour.
        /// </summary>
        public bool Transparent;
        protected internal virtual void Changed(object Sender) => OnChange?.Invoke(this);
        public virtual void LoadFromStream(TStream Stream)
        {
            var bytes = new byte[Stream.Size - Stream.Position];
            Stream.ReadBuffer(bytes, bytes.Length);
            // Reads any format System.Drawing can decode, where the VCL TBitmap reads only BMP
            // data.
            SetImage(bytes.Length == 0 ? null : new Bitmap(new MemoryStream(bytes)));
        }
        public virtual void SaveToStream(TStream Stream)
        {
            if (FImage == null) return;
            var ms = new MemoryStream();
            FImage.Save(ms, ImageFormat.Bmp);
            byte[] bytes = ms.ToArray();
            Stream.WriteBuffer(bytes, bytes.Length);
        }
        public void LoadFromFile(string FileName) { using (var fs = new TFileStream(FileName, 0)) LoadFromStream(fs); }
        /// <summary>
        /// Always writes PNG, whatever the extension. The VCL saves through SaveToStream, so a
        /// TBitmap is written as BMP.
        /// </summary>
        public void SaveToFile(string FileName) { if (FImage != null) FImage.Save(FileName, ImageFormat.Png); }
        internal void SetImage(Image image) { FImage = image; Changed(this); }
        public virtual void Assign(MarshalByRefObject Source)
        {
            if (Source is TGraphic g) SetImage(g.FImage == null ? null : (Image)g.FImage.Clone());
            else if (Source == null) SetImage(null);
            else TPersistentHelper.Assign(this, Source);
        }
        void IPersistentHooks.AssignTo(MarshalByRefObject Dest) => TPersistentHelper.AssignTo(this, Dest);
        void IPersistentHooks.DefineProperties(TFiler Filer) { }
        MarshalByRefObject IPersistentHooks.GetOwner() => null;
        public void Free() { FImage?.Dispose(); FImage = null; }
        public virtual void Dispose() => Free();
    }

    /// <summary>A bitmap with a canvas that draws on it.</summary>
    public class TBitmap : TGraphic, IDisposable
    {
        TCanvas FCanvas;
        public bool IgnorePalette;
        public override int Width { get => base.Width; set => Resize(value, Height); }
        public override int Height { get => base.Height; set => Resize(Width, value); }
        void Resize(int w, int h)
        {
            var bitmap = new Bitmap(System.Math.Max(1, w), System.Math.Max(1, h));
            if (FImage != null) using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap)) g.DrawImage(FImage, 0, 0);
            FCanvas?.Free();
            FCanvas = null;
            SetImage(bitmap);
        }
        public TCanvas Canvas
        {
            get
            {
                if (FCanvas == null)
                {
                    if (FImage == null) Resize(1, 1);
                    FCanvas = new TCanvas();
                    uint dc = W.CreateCompatibleDC(0);
                    W.SelectObject(dc, (uint)W.KeepObject(FImage));
                    FCanvas.Handle = dc;
                }
                return FCanvas;
            }
        }
        public uint Handle => (uint)W.KeepObject(FImage);
        /// <summary>Reads the bitmap resource Name of the assembly (as Name.bmp among its resources); with none there the bitmap stays empty.</summary>
        public void LoadFromResourceName(string Name, string BaseName, System.Reflection.Assembly Assembly, System.Globalization.CultureInfo Culture)
        {
            // When no resource matches, the bitmap is left as it was, whereas the VCL raises
            // EResNotFound.
            foreach (string resource in Assembly?.GetManifestResourceNames() ?? new string[0])
                if (resource.EndsWith(Name + ".bmp", StringComparison.OrdinalIgnoreCase))
                    using (System.IO.Stream s = Assembly.GetManifestResourceStream(resource)) { SetImage(new Bitmap(s)); return; }
        }
    }

    /// <summary>The picture a control shows: one graphic, made a bitmap when read as one.</summary>
    public class TPicture : MarshalByRefObject, IPersistentHooks, IStreamPersist
    {
        TGraphic FGraphic;
        public TNotifyEvent OnChange;
        /// <summary>
        /// Keeps the given object itself and takes over its OnChange, whereas the VCL stores a copy
        /// of the same class.
        /// </summary>
        public TGraphic Graphic { get => FGraphic; set { FGraphic = value; if (value != null) value.OnChange = GraphicChanged; Changed(this); } }
        public TBitmap Bitmap
        {
            get
            {
                if (!(FGraphic is TBitmap)) { var b = new TBitmap(); if (FGraphic != null) b.Assign(FGraphic); Graphic = b; }
                return (TBitmap)FGraphic;
            }
            set => Graphic = value;
        }
        public int Width => FGraphic?.Width ?? 0;
        public int Height => FGraphic?.Height ?? 0;
        void GraphicChanged(object Sender) => Changed(this);
        protected internal virtual void Changed(object Sender) => OnChange?.Invoke(this);
        /// <summary>
        /// Turns any graphic into a TBitmap copy, whereas the VCL keeps the graphic's own class.
        /// </summary>
        public void Assign(MarshalByRefObject Source)
        {
            if (Source == null) Graphic = null;
            else if (Source is TPicture p) { if (p.FGraphic == null) Graphic = null; else { var b = new TBitmap(); b.Assign(p.FGraphic); Graphic = b; } }
            else if (Source is TGraphic g) { var b = new TBitmap(); b.Assign(g); Graphic = b; }
            else TPersistentHelper.Assign(this, Source);
        }
        /// <summary>
        /// Always loads a bitmap, whatever the extension, whereas the VCL picks the graphic class
        /// from the extension.
        /// </summary>
        public void LoadFromFile(string FileName) { var b = new TBitmap(); b.LoadFromFile(FileName); Graphic = b; }
        public void SaveToFile(string FileName) => FGraphic?.SaveToFile(FileName);
        /// <summary>Reads a bitmap from the stream; an empty stream leaves the picture empty.</summary>
        public void LoadFromStream(TStream Stream) { var b = new TBitmap(); b.LoadFromStream(Stream); Graphic = b.Empty ? null : b; }
        public void SaveToStream(TStream Stream) => FGraphic?.SaveToStream(Stream);
        void IPersistentHooks.AssignTo(MarshalByRefObject Dest)
        {
            if (Dest is TGraphic g) g.Assign(FGraphic); else TPersistentHelper.AssignTo(this, Dest);
        }
        void IPersistentHooks.DefineProperties(TFiler Filer) { }
        MarshalByRefObject IPersistentHooks.GetOwner() => null;
        public void Free() => FGraphic?.Free();
    }

    /// <summary>The system colours under the name the grid uses.</summary>
    public static class ColorHelper
    {
        public const TColor clHighlight = TColor.clHighlight, clHighlightText = TColor.clHighlightText, clGrayText = TColor.clGrayText;
    }

    public partial class Unit
    {
        public const TColor clBtnFace = TColor.clBtnFace, clBtnShadow = TColor.clBtnShadow, clGrayText = TColor.clGrayText,
            clHighlight = TColor.clHighlight, clHighlightText = TColor.clHighlightText, clWindowFrame = TColor.clWindowFrame,
            clWindow = TColor.clWindow, clWindowText = TColor.clWindowText, clBtnText = TColor.clBtnText, clBtnHighlight = TColor.clBtnHighlight,
            clBlack = TColor.clBlack, clWhite = TColor.clWhite, clNone = TColor.clNone, clDefault = TColor.clDefault, clInfoBk = TColor.clInfoBk;

        /// <summary>System colours as a plain light theme; others are $00BBGGRR.</summary>
        public static int ColorToRGB(TColor Color)
        {
            int c = (int)Color;
            if (c < 0) return ToRGB(SystemColor(c & 0xFF));
            return c;
        }
        /// <summary>
        /// Fixed colours stand in for the VCL's GetSysColor call, so theme and user settings are
        /// never seen.
        /// </summary>
        static Color SystemColor(int index)
        {
            switch (index)
            {
                case 5: return System.Drawing.Color.White;
                case 6: case 8: case 7: case 9: case 18: case 23: return System.Drawing.Color.Black;
                case 13: return System.Drawing.Color.FromArgb(0x33, 0x66, 0xCC);
                case 14: case 20: return System.Drawing.Color.White;
                case 16: case 17: return System.Drawing.Color.Gray;
                case 21: return System.Drawing.Color.DimGray;
                case 24: return System.Drawing.Color.LightYellow;
                default: return System.Drawing.Color.FromArgb(0xEC, 0xE9, 0xD8);
            }
        }
        static int ToRGB(Color c) => c.R | (c.G << 8) | (c.B << 16);
        public static Color RGBToColor(uint rgb) => System.Drawing.Color.FromArgb((int)(rgb & 0xFF), (int)((rgb >> 8) & 0xFF), (int)((rgb >> 16) & 0xFF));
        public static Color ToColor(TColor Color) => RGBToColor((uint)ColorToRGB(Color));
    }
}
