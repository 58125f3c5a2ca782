// Stand-in for the component library's ImgList unit: a list of equal-sized images drawn on a canvas.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Graphics;

namespace Elrevia.Vcl.ImgList
{
    public class TCustomImageList : Component
    {
        internal readonly List<Bitmap> FImages = new List<Bitmap>();
        public int Width = 16, Height = 16;
        public TColor BkColor = TColor.clNone;
        public TCustomImageList(Component AOwner) { TComponentHelper.Create(this, AOwner); }
        public TCustomImageList(int AWidth, int AHeight) : this((Component)null) { Width = AWidth; Height = AHeight; }
        public int Count => FImages.Count;
        /// <summary>
        /// Mask is ignored here; the component library uses it for transparency.
        /// </summary>
        public int Add(TBitmap Image, TBitmap Mask)
        {
            var b = new Bitmap(Width, Height);
            if (Image?.Image != null) using (var g = System.Drawing.Graphics.FromImage(b)) g.DrawImage(Image.Image, 0, 0, Width, Height);
            FImages.Add(b);
            return FImages.Count - 1;
        }
        /// <summary>
        /// Enabled is ignored here; the component library draws a disabled image grayed.
        /// </summary>
        public void Draw(TCanvas Canvas, int X, int Y, int Index, bool Enabled = true)
        {
            if (Index < 0 || Index >= FImages.Count) return;
            var g = Elrevia.Vcl.Windows.Unit.CanvasOf(Canvas.Handle);
            g.DrawImage(FImages[Index], X, Y, Width, Height);
        }
        public void Clear() => FImages.Clear();
        public void Free() => Dispose();
    }

    public partial class Unit { }
}
