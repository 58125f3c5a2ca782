using System;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.DiagramBasics.Shapes
{
	/// <summary>
	/// This class contains common stuff for handle classes.
	/// </summary>
	public abstract class AbstractHandle : BaseTool, IHandle
	{
		public const int HANDLESIZE = 6;

		private IShape owner = null;
		private bool enabled = false;
		private Size size;

		/// <summary>
		/// A handle of the given shape, enabled, HANDLESIZE square.
		/// </summary>
		protected AbstractHandle(IShape owner)
		{
			this.owner = owner;
			this.enabled = true;
			this.size = new Size(HANDLESIZE, HANDLESIZE);
		}

		public abstract Point Location
		{
			get;
		}

		public abstract int Type
		{
			get;
		}

/// <summary>
/// Check if this handle is inside a rectangle.
/// </summary>
		public bool intersects(Rectangle box) 
		{
			// A box with zero or negative width or height counts as intersecting every handle.
			if (box.Width <= 0 || box.Height <= 0) {
				return true;
			}
			return DisplayBox.IntersectsWith(box);
		}

/// <summary>
/// Returns the shape containing this handle.
/// </summary>
		public virtual IShape Owner
		{
			get { return owner; }
		}

/// <summary>
/// Modify or query the enabled state of the handle.
/// </summary>
		public virtual bool Enabled
		{
			set { enabled = value; }
			// Reads as enabled only while the owner is visible, so reading this requires a
			// non-null Owner.
			get { return enabled && Owner.Visible; }
		}

/// <summary>
/// Returns the rectangular area occupied by the handle.
/// </summary>
		public virtual Rectangle DisplayBox
		{
			get 
			{
				Point location = Location;
				// Centred on Location using integer halves. Location (50, 40) with size 6x6 gives
				// (47, 37, 6, 6). A width of 7 puts 3 pixels left of Location and 4 to the right.
				return new Rectangle(location.X-Size.Width/2, location.Y-Size.Height/2, Size.Width, Size.Height); 
			}
		}

/// <summary>
/// Returns the size of the handle.
/// </summary>
		public Size Size
		{
			get
			{
				return this.size;
			}
			set
			{
				this.size = value;
			}
		}

/// <summary>
/// Draw the handle on the graphic given.
/// </summary>
		public virtual void paint(IDiagramGraphics g)
		{
			Rectangle r = DisplayBox;
			Pen pen = new Pen(Color.Black, 1);
            // The handle is filled with a semi-transparent colour (alpha 140) so the shape under
            // it stays visible.
            g.FillEllipse(new SolidBrush(Color.FromArgb(140,0,50,140)), r);
		}

/// <summary>
/// Return this object.
/// </summary>
		public ITool Tool 
		{
			get { return this; }
		}

		/// <summary>
		/// does contain the given mouse point.
		/// </summary>
		public virtual bool containsPoint(int x, int y)
		{
			// Hit testing uses the same rectangle that paint fills.
			return this.DisplayBox.Contains(x,y);
		}
	}
}
