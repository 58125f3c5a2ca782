using System;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics.Shapes.Link
{
	/// <summary>
	/// The head at a link's end: a four-point figure from the tip, out at the given angle on
	/// either side of the link to the outer radius, and back along the link to the inner radius.
	/// An inner radius short of the outer one gives an arrow or a triangle, a longer one a rhomb.
	/// It is filled in the link's colour when filled, in white otherwise.
	/// </summary>
	public class ArrowDecor : ILinkDecoration
	{
		private readonly double angle;
		private readonly double outerRadius;
		private readonly double innerRadius;
		private bool filled = false;

		public ArrowDecor(double angle, double outerRadius, double innerRadius)
		{
			this.angle = angle;
			this.outerRadius = outerRadius;
			this.innerRadius = innerRadius;
		}

		public void setFilled(bool filled)
		{
			this.filled = filled;
		}

		public void paint(IDiagramGraphics g, Point tip, Point neighbour, Color color)
		{
			Point[] points = getPoints(tip, neighbour);
			g.FillPolygon(filled ? (Brush)new SolidBrush(color) : Brushes.White, points);
			g.DrawPolygon(new Pen(color), points);
		}

		public Rectangle getBounds(Point tip, Point neighbour)
		{
			Point[] points = getPoints(tip, neighbour);
			int left = tip.X, top = tip.Y, right = tip.X, bottom = tip.Y;
			foreach (Point p in points)
			{
				left = Math.Min(left, p.X); top = Math.Min(top, p.Y);
				right = Math.Max(right, p.X); bottom = Math.Max(bottom, p.Y);
			}
			return Rectangle.FromLTRB(left - 1, top - 1, right + 2, bottom + 2);
		}

		private Point[] getPoints(Point tip, Point neighbour)
		{
			double direction = Math.Atan2(neighbour.Y - tip.Y, neighbour.X - tip.X);
			return new Point[] {
				tip,
				at(tip, direction + angle, outerRadius),
				at(tip, direction, innerRadius),
				at(tip, direction - angle, outerRadius) };
		}

		private static Point at(Point from, double direction, double radius)
		{
			return new Point((int)Math.Round(from.X + radius * Math.Cos(direction)), (int)Math.Round(from.Y + radius * Math.Sin(direction)));
		}
	}
}
