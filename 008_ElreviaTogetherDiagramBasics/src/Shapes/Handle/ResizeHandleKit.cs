using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics.Shapes.Handle
{
	/// <summary>
	/// The resize handles of a node: one at each corner and edge middle.
	/// </summary>
	public class ResizeHandleKit
	{
		public static IList getHandles(INodeShape owner)
		{
			ArrayList handles = new ArrayList(8);
			handles.Add(new ResizeHandle(owner, RelativeLocator.N, HandleType.N));
			handles.Add(new ResizeHandle(owner, RelativeLocator.NE, HandleType.NE));
			handles.Add(new ResizeHandle(owner, RelativeLocator.E, HandleType.E));
			handles.Add(new ResizeHandle(owner, RelativeLocator.SE, HandleType.SE));
			handles.Add(new ResizeHandle(owner, RelativeLocator.S, HandleType.S));
			handles.Add(new ResizeHandle(owner, RelativeLocator.SW, HandleType.SW));
			handles.Add(new ResizeHandle(owner, RelativeLocator.W, HandleType.W));
			handles.Add(new ResizeHandle(owner, RelativeLocator.NW, HandleType.NW));
			return handles;
		}
	}

	/// <summary>
	/// A handle that resizes its node: dragged, it moves the edges its locator is on (an outline
	/// shows the new bounds); released, the node takes those bounds, no smaller than its minimum
	/// size, and keeps them as the size the user chose.
	/// </summary>
	public class ResizeHandle : AbstractHandle
	{
		private readonly IHandleLocator locator;
		private readonly PointF side;
		private readonly int type;
		private Rectangle outline = Rectangle.Empty;

		public ResizeHandle(INodeShape owner, IHandleLocator locator, int type) : base(owner)
		{
			this.locator = locator;
			this.type = type;
			side = locator.getLocation(new Rectangle(0, 0, 2, 2));
		}

		public override Point Location
		{
			get { return Point.Round(locator.getLocation(Owner.DisplayBox)); }
		}

		public override int Type
		{
			get { return type; }
		}

		public override bool Enabled
		{
			get { return base.Enabled && Owner.Resizable; }
		}

		public override void MouseDrag(MouseEventArgs evt)
		{
			base.MouseDrag(evt);
			eraseOutline();
			outline = newBounds(evt.X, evt.Y);
			DiagramView.DiagramGraphics.DrawXORRectangle(Pens.Black, outline);
		}

		public override void MouseUp(MouseEventArgs evt)
		{
			base.MouseUp(evt);
			eraseOutline();
			INodeShape node = (INodeShape)Owner;
			Rectangle bounds = newBounds(evt.X, evt.Y);
			node.willChange();
			node.UserSize = true;
			node.Location = bounds.Location;
			node.Size = bounds.Size;
		}

		public override void deactivate()
		{
			base.deactivate();
			eraseOutline();
		}

		private void eraseOutline()
		{
			if (!outline.IsEmpty)
				DiagramView.DiagramGraphics.DrawXORRectangle(Pens.Black, outline);
			outline = Rectangle.Empty;
		}

		/// <summary>
		/// The owner's bounds with the handle's edges moved by the drag from the anchor.
		/// </summary>
		private Rectangle newBounds(int x, int y)
		{
			INodeShape node = (INodeShape)Owner;
			Rectangle box = node.DisplayBox;
			Size min = node.getMinimumSize();
			int dx = x - getAnchor().X, dy = y - getAnchor().Y;
			int left = box.Left, top = box.Top, right = box.Right, bottom = box.Bottom;
			if (side.X == 0) left = Math.Min(left + dx, right - min.Width);
			if (side.X == 2) right = Math.Max(right + dx, left + min.Width);
			if (side.Y == 0) top = Math.Min(top + dy, bottom - min.Height);
			if (side.Y == 2) bottom = Math.Max(bottom + dy, top + min.Height);
			return Rectangle.FromLTRB(left, top, right, bottom);
		}
	}
}
