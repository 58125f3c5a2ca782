/*
 * Paints a component as three rectangles: two hooks and the content box. paintBackground fills and
 * then outlines each one in turn, so paintBorder has nothing left to draw. The shadow moves all
 * three by the style's shadow distance.
 */
namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure.Uml
{
    using System.Drawing;

    using Elrevia.Together.OpenAPI3.Diagram;
    using Elrevia.Together.OpenAPI3.Diagram.Shape;

    /// <summary>
    /// The Component shape as used in UML Use Case diagrams 
    /// </summary>
    public class ComponentFigure : AbstractFigure
    {
        /// <summary>
        /// The arms of the component.
        /// </summary>
        private RectangleF lefthook;
        private RectangleF tophook;
        private RectangleF content;

        private int lhw = 12;  // lefthook width

        public override void paintShadow(IDiagramGraphics g, Rectangle bounds, IShapeStyle style)
        {
            int sd = style.ShadowDistance;
            g.FillRectangle(ShadowBrush, lefthook.X + sd, lefthook.Y + sd, lefthook.Width, lefthook.Height);
            g.FillRectangle(ShadowBrush, tophook.X + sd, tophook.Y + sd, tophook.Width, tophook.Height);
            g.FillRectangle(ShadowBrush, content.X + sd, content.Y + sd, content.Width, content.Height);
        }

        public override void paintBackground(IDiagramGraphics g, Rectangle bounds, IShapeStyle style, bool selected)
        {
            // Each part is filled and then outlined before the next one, so where parts overlap, a
            // later fill covers the earlier outlines.
            g.FillRectangle(BackgroundBrush, lefthook);
            g.DrawRectangle(BorderPen, lefthook);
            g.FillRectangle(BackgroundBrush, tophook);
            g.DrawRectangle(BorderPen, tophook);
            g.FillRectangle(BackgroundBrush, content);
            g.DrawRectangle(BorderPen, content);
        }

        public override void paintBorder(IDiagramGraphics g, Rectangle bounds, IShapeStyle style)
        {
        }

        public override Insets correctInsets(Insets oldInsets, Size size, bool forContent)
        {
            // Widens the left inset by three hook widths, 12 * 3 = 36 pixels, so the content
            // starts to the right of the hooks; a left inset of 5 becomes 41. The other sides are
            // unchanged.
            return new Insets(oldInsets.top, (int)(oldInsets.left + lhw * 3f), oldInsets.bottom, oldInsets.right);
        }
    }
}
