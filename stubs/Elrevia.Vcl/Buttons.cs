// Stand-in for the component library's Buttons unit: speed buttons (pressed while the mouse is down, a click on
// release inside; a glyph drawn with the caption) and bitmap buttons.
using System;
using System.ComponentModel;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Types;
using W = Elrevia.Vcl.Windows.Unit;

namespace Elrevia.Vcl.Buttons
{
    public enum TButtonState : byte { bsUp, bsDisabled, bsDown, bsExclusive }
    public enum TButtonLayout : byte { blGlyphLeft, blGlyphRight, blGlyphTop, blGlyphBottom }
    public enum TNumGlyphs : int { }

    public partial class TSpeedButton : TGraphicControl
    {
        protected internal TButtonState FState;
        internal TBitmap FGlyph = new TBitmap();
        internal int FNumGlyphs = 1;
        internal bool FDown, FFlat, FTransparent;
        internal TButtonLayout FLayout;
        public TSpeedButton(Component AOwner) : base(AOwner)
        {
            FWidth = 23; FHeight = 22;
            FControlStyle = TControlStyle.csCaptureMouse | TControlStyle.csDoubleClicks;
        }
        public TBitmap Glyph { get => FGlyph; set => FGlyph.Assign(value); }
        public TNumGlyphs NumGlyphs { get => (TNumGlyphs)FNumGlyphs; set => FNumGlyphs = global::System.Math.Max(1, (int)value); }
        /// <summary>
        /// Down is kept as given here; in the component library it stays false while GroupIndex is
        /// zero, and this stub has no GroupIndex.
        /// </summary>
        public bool Down { get => FDown; set { FDown = value; FState = value ? TButtonState.bsExclusive : TButtonState.bsUp; } }
        public bool Flat { get => FFlat; set => FFlat = value; }
        public TButtonLayout Layout { get => FLayout; set => FLayout = value; }
        public bool Transparent { get => FTransparent; set => FTransparent = value; }
        protected internal override void MouseDown(TMouseButton Button, TShiftState Shift, int X, int Y)
        {
            base.MouseDown(Button, Shift, X, Y);
            if (Button == TMouseButton.mbLeft && Enabled && !FDown) FState = TButtonState.bsDown;
        }
        protected internal override void MouseUp(TMouseButton Button, TShiftState Shift, int X, int Y)
        {
            base.MouseUp(Button, Shift, X, Y);
            if (FState != TButtonState.bsDown) return;
            FState = TButtonState.bsUp;
            if (X >= 0 && Y >= 0 && X < FWidth && Y < FHeight) Click();
        }
        protected internal override void Click() => base.Click();
        protected internal override void Paint()
        {
            var r = new TRect(0, 0, FWidth, FHeight);
            Canvas.Brush.Color = TColor.clBtnFace;
            Canvas.Brush.Style = TBrushStyle.bsSolid;
            Canvas.FillRect(r);
            if (!FFlat || FState == TButtonState.bsDown) W.DrawEdge(Canvas.Handle, ref r, FState == TButtonState.bsDown ? 10u : 5u, W.BF_RECT);
            int offset = FState == TButtonState.bsDown ? 1 : 0;
            if (FGlyph.Image != null)
            {
                // Only the disabled image is chosen here; the component library also draws the
                // third and fourth images of the glyph for the pressed and down states.
                int gw = FGlyph.Width / global::System.Math.Max(1, FNumGlyphs), part = !Enabled && FNumGlyphs > 1 ? 1 : 0;
                var g = W.CanvasOf(Canvas.Handle);
                var image = (System.Drawing.Bitmap)FGlyph.Image;
                image.MakeTransparent(image.GetPixel(0, FGlyph.Height - 1));
                g.DrawImage(image, new System.Drawing.Rectangle((FWidth - gw) / 2 + offset, (FHeight - FGlyph.Height) / 2 + offset, gw, FGlyph.Height),
                    new System.Drawing.Rectangle(part * gw, 0, gw, FGlyph.Height), System.Drawing.GraphicsUnit.Pixel);
            }
            else if (FText.Length > 0)
            {
                Canvas.Brush.Style = TBrushStyle.bsClear;
                Canvas.Font = FFont;
                if (!Enabled) Canvas.Font.Color = TColor.clGrayText;
                Canvas.TextOut((FWidth - Canvas.TextWidth(FText)) / 2 + offset, (FHeight - Canvas.TextHeight(FText)) / 2 + offset, FText);
            }
        }
    }

    public partial class TBitBtn : StdCtrls.TButton
    {
        public TBitmap Glyph = new TBitmap();
        public TBitBtn(Component AOwner) : base(AOwner) { }
    }

    public partial class Unit { }
}
