using System.Drawing;
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.DiagramBasics.Shapes.Icons
{
	/// <summary>
	/// A small indicator drawn on a shape: placed from the shape's corner its anchor names
	/// (bits LEFT, TOP, RIGHT, BOTTOM), moved by AbsLocation in pixels and RelLocation in
	/// fractions of the shape's size.
	/// </summary>
	public abstract class ShapeIcon : IIcon
	{
		public const int LEFT = 1;
		public const int TOP = 2;
		public const int RIGHT = 4;
		public const int BOTTOM = 8;

		private PointF relLocation = PointF.Empty;
		private PointF absLocation;
		private int anchor;
		private SizeF size = new SizeF(8, 8);

		protected ShapeIcon(float x, float y, int anchor)
		{
			absLocation = new PointF(x, y);
			this.anchor = anchor;
		}

		public PointF RelLocation { set { relLocation = value; } }
		public PointF AbsLocation { set { absLocation = value; } }
		public int Anchor { set { anchor = value; } }
		public SizeF Size { get { return size; } }

		public RectangleF getBounds(Rectangle shapeBounds)
		{
			float x = (anchor & RIGHT) != 0 ? shapeBounds.Right : shapeBounds.Left;
			float y = (anchor & BOTTOM) != 0 ? shapeBounds.Bottom : shapeBounds.Top;
			x += absLocation.X + relLocation.X * shapeBounds.Width;
			y += absLocation.Y + relLocation.Y * shapeBounds.Height;
			return new RectangleF(x, y, size.Width, size.Height);
		}

		public void paint(IDiagramGraphics g, Rectangle shapeBounds)
		{
			RectangleF r = getBounds(shapeBounds);
			g.FillRectangle(Brushes.White, r);
			g.DrawRectangle(Pens.Black, r);
			paintSymbol(g, r);
		}

		protected abstract void paintSymbol(IDiagramGraphics g, RectangleF r);
	}

	/// <summary>The shape is a shortcut to an element of another diagram: a bent arrow.</summary>
	public class ShortcutIcon : ShapeIcon
	{
		public ShortcutIcon(float x, float y, int anchor) : base(x, y, anchor) { }

		protected override void paintSymbol(IDiagramGraphics g, RectangleF r)
		{
			g.DrawLine(Pens.Black, r.X + 2, r.Bottom - 2, r.Right - 2, r.Y + 2);
			g.DrawLine(Pens.Black, r.Right - 2, r.Y + 2, r.Right - 5, r.Y + 2);
			g.DrawLine(Pens.Black, r.Right - 2, r.Y + 2, r.Right - 2, r.Y + 5);
		}
	}

	/// <summary>The element is locked: a padlock.</summary>
	public class LockedIcon : ShapeIcon
	{
		public LockedIcon(float x, float y, int anchor) : base(x, y, anchor) { }

		protected override void paintSymbol(IDiagramGraphics g, RectangleF r)
		{
			g.FillRectangle(Brushes.Black, r.X + 2, r.Y + 4, r.Width - 4, r.Height - 6);
			g.DrawEllipse(Pens.Black, r.X + 2.5f, r.Y + 1, r.Width - 5, 5);
		}
	}
}
