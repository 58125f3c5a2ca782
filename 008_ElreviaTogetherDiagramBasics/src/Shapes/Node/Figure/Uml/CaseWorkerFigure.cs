namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure.Uml
{
    using System.Drawing;

    using Elrevia.Together.OpenAPI3.Diagram;
    using Elrevia.Together.OpenAPI3.Diagram.Shape;

    /// <summary>
    /// The CaseWorker shape as used in UML Use Case diagrams.
    /// </summary>
    public class CaseWorkerFigure : AbstractFigure
    {
        /// <summary>
        /// The circle on top of the worker.
        /// </summary>
        private RectangleF head;

        /// <summary>
        /// Helper value to calculate.
        /// </summary>
        private float block;

        /// <summary>
        /// The rectangle for the text.
        /// </summary>
        private RectangleF text;

        /// <summary>
        /// The rectangle for the limbs.
        /// </summary>
        private RectangleF limb;

        public override void paintShadow(IDiagramGraphics g, Rectangle bounds, IShapeStyle style)
        {
            int sd = style.ShadowDistance;

            // All three parts are offset by the same distance so the shadow keeps the figure's
            // shape.
            RectangleF shh = new RectangleF(head.X + sd, head.Y + sd, head.Width, head.Height);
            RectangleF sht = new RectangleF(text.X + sd, text.Y + sd, text.Width, text.Height);
            RectangleF shl = new RectangleF(limb.X + sd, limb.Y + sd, limb.Width, limb.Height);

            g.FillEllipse(ShadowBrush, shh);
            g.FillRectangle(ShadowBrush, sht);
            g.FillRectangle(ShadowBrush, shl);
        }

        public override void paintBackground(IDiagramGraphics g, Rectangle bounds, IShapeStyle style, bool selected)
        {
            // A new brush is made from the style color on every paint.
            Brush bg = new SolidBrush(style.BackgroundColor);
            g.FillRectangle(bg, limb);
            // The border pen is used here, in the background pass, so each part is outlined before
            // the next part is filled over it.
            g.DrawRectangle(BorderPen, limb);

            g.FillRectangle(bg, text);
            g.DrawRectangle(BorderPen, text);

            g.FillEllipse(bg, head);

            // The small figure is laid out in units of block, relative to the head: its head
            // circle is 2 blocks wide, starting 4 blocks in and 2 blocks down.
            g.DrawEllipse(BorderPen, head.X + block * 4, head.Y + block * 2, block * 2, block * 2);
            g.DrawLine(BorderPen, head.X + block * 5, head.Y + block * 4, head.X + block * 5, head.Y + block * 6);
            // The arms sit 4.85 blocks down, just under the head circle, which ends 4 blocks down.
            g.DrawLine(BorderPen, head.X + block * 3, head.Y + block * 4.85f, head.X + block * 7, head.Y + block * 4.85f);
            g.DrawLine(BorderPen, head.X + block * 5, head.Y + block * 6, head.X + block * 3, head.Y + block * 8);
            g.DrawLine(BorderPen, head.X + block * 5, head.Y + block * 6, head.X + block * 7, head.Y + block * 8);
        }

        /// <summary>
        /// Only the head outline is drawn here, because the other parts were outlined in
        /// paintBackground.
        /// </summary>
        public override void paintBorder(IDiagramGraphics g, Rectangle bounds, IShapeStyle style)
        {
            g.DrawEllipse(BorderPen, head);
        }

        /// <summary>
        /// Fits a circle bounding rectangle whose height is 0.67 of its width into the bounds,
        /// centered across the width and placed at the top.
        /// </summary>
        private RectangleF calcGeom(Rectangle bounds)
        {
            Rectangle r = bounds;
            float inx = 0; // size of the 'circle bounding rectangle of the ellipse'
            float iny = 0;

            // inner ellipse bounds are 2/3 (67%) of the rectangle  width heigth 
            if (r.Height < r.Width * 0.67f)
            {
                // height is bounding
                iny = r.Height;
                // Height limits the size, so the width grows from it: a height of 67 gives a width
                // of 100, which can be wider than the bounds.
                inx = iny / 0.67f;
            }
            else if (r.Height > r.Width * 0.67f)
            {
                // width is bounding
                inx = r.Width;
                // A width of 100 gives a height of 67.
                iny = inx * 0.67f;
            }
            else
            {
                inx = r.Width;
                iny = r.Height;
            }

            int xc = (int)(r.X + r.Width / 2.0f - inx / 2.0f);
            // Shrinks the rectangle by 5 pixels on each side; bounds under 10 pixels give a
            // negative width or height.
            return new RectangleF(xc + 5, r.Y + 5, inx - 10, iny - 10);
        }
    }
}
