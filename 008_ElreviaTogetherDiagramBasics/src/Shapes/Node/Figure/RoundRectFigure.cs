/*
 * Draws a rectangle with rounded corners from one GraphicsPath that calcGeometry builds from the
 * bounds. The shadow, background and border painters all read that path, so calcGeometry must run
 * for the current bounds before any of them. The shadow is the same outline moved by the style's
 * shadow distance.
 */
namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure
{
	using System.Drawing;
	using System.Drawing.Drawing2D;

	using Elrevia.Together.OpenAPI3.Diagram;
	using Elrevia.Together.OpenAPI3.Diagram.Shape;

	/// <summary>
	/// A RoundRectangle figure.
	/// </summary>
	public class RoundRectFigure : AbstractFigure
	{
        /// <summary>
        /// The styled path of the roudned rectangle.
        /// </summary>
        private GraphicsPath path;

		public override void paintShadow(IDiagramGraphics g, Rectangle bounds, IShapeStyle style)
		{
			int sD = style.ShadowDistance;

            // Each path point is copied and moved by sD on both axes. The new path reuses
            // PathTypes so the arc segments stay curved, which needs PathPoints and PointCount to
            // have the same length.
            PointF[] points = path.PathPoints;
            PointF[] tmpPoints = new PointF[path.PointCount];

            for (int i = 0; i < tmpPoints.Length; i++) {
                PointF point = points[i];
                point = new PointF(point.X + sD, point.Y + sD);
                tmpPoints[i] = point;
            }

            GraphicsPath newPath = new GraphicsPath(tmpPoints, path.PathTypes);

            g.FillPath(ShadowBrush, newPath);
		}

		public override void paintBackground(IDiagramGraphics g, Rectangle bounds, IShapeStyle style, bool selected)
		{
            g.FillPath(BackgroundBrush, path);
		}

		public override void paintBorder(IDiagramGraphics g, Rectangle bounds, IShapeStyle style)
		{
			g.DrawPath(BorderPen, path);
		}

		public override void calcGeometry(Rectangle bounds)
		{
			path = new GraphicsPath();
			// Each corner is a 90-degree arc in a 20x20 box, giving a radius of 10, so the
			// straight edges start 10 pixels in from each corner; for bounds (0,0,100,50) the top
			// edge runs from (10,0) to (90,0).
			path.AddArc(bounds.Left, bounds.Top, 20, 20, 180, 90);
			path.AddLine(bounds.Left + 10, bounds.Top, bounds.Right - 10, bounds.Top);
			path.AddArc(bounds.Right - 20, bounds.Top, 20, 20, -90, 90);
			path.AddLine(bounds.Right, bounds.Top + 10, bounds.Right, bounds.Bottom - 10);
			path.AddArc(bounds.Right - 20, bounds.Bottom - 20, 20, 20, 0, 90);
			path.AddLine(bounds.Left + 10, bounds.Bottom, bounds.Right - 10, bounds.Bottom);
			path.AddArc(bounds.Left, bounds.Bottom - 20, 20, 20, 90, 90);
			path.AddLine(bounds.Left, bounds.Top + 10, bounds.Left, bounds.Bottom - 10);
		}
	}
}
