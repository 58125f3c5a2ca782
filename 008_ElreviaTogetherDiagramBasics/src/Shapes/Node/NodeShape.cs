/*
 * A rectangular diagram node that holds its own location and size, with optional minimum,
 * preferred and maximum sizes; an empty Size means not set. The Size and Location setters wrap
 * each change in willChange and changed, and the Size setter clamps the value to any set minimum
 * and maximum. Painting draws the geometry figure with the style, then icons, then inner handles.
 * Highlight and connection geometry also go through the geometry figure.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics.Shapes.Node{

	public class NodeShape : 
		Shape,
		Common.INodeShapeEx {
        public NodeShape() {
            this.Style = Styles.StyleFactory.Instance.createInnerNodeStyle();
        }

		public override Rectangle DisplayBox {
            get { return new Rectangle (Location, Size);}
		}

		public virtual Rectangle LinkAttachBox {
			get { return new Rectangle(Location, Size); }
		}

		/// <summary>
		/// Read when each instance's highlight pen is created, and again on every highlight
		/// calculation.
		/// </summary>
		protected static int HIGHLIGHT_PEN_WIDTH = 2;

		public virtual Size Size {
			get { return size; }
			set	{ 
				// The equality test runs before clamping. A differing value is clamped per axis,
				// so with minimum 50x20 and maximum 100x9000 a request of 30x40 stores 50x40.
				if (size.Equals(value))	return;
				willChange();
				size = value;
				
				if (!minimumSize.IsEmpty) {
					if (size.Width < minimumSize.Width) size.Width = minimumSize.Width;
					if (size.Height < minimumSize.Height) size.Height = minimumSize.Height;
				}

				if (!maximumSize.IsEmpty) {
					if (size.Width > maximumSize.Width) size.Width = maximumSize.Width;
					if (size.Height > maximumSize.Height) size.Height = maximumSize.Height;
				}
				changed(SHAPE_CHANGED_SIZE);
			}
		}

		public virtual Point Location {
			get { return location ; }
			set	{
				if (location.Equals(value))	return;
				willChange();
				location = value;
				// Passing its own box makes VisibleBounds the whole box; containers override
				// updateVisibleBounds to push clipping down to their children.
				updateVisibleBounds(DisplayBox);
				changed(SHAPE_CHANGED_LOCATION);
			}
		}

		public virtual IList getInnerHandles() {
			return getShapeInnerHandles();
		}

		protected virtual IList getShapeInnerHandles() {
			return null;
		}

        public virtual IList getIcons() {
            return null;
        }

		override public void moveBy(Point offset){
			if (offset.IsEmpty) return;
			willChange();
			// location is a struct field, so Offset changes it in place; an empty offset returns
			// before any notification is sent.
			location.Offset(offset.X, offset.Y);
			updateVisibleBounds(DisplayBox);
			changed(SHAPE_CHANGED_LOCATION);
		}

		public bool UserLocation {
			get { return userLocation; }
			set	{ userLocation = value; }
		}

		public virtual Size getMinimumSize() {
			return getMinimumSize(0);
		}

		public virtual Size getMinimumSize(int width) {
			if (minimumSize.IsEmpty) 
				return new System.Drawing.Size(0,0);
			return minimumSize;
		}

		/// <summary>
		/// Notifies only when the current size now falls below the new minimum; Size itself is not
		/// changed here.
		/// </summary>
		public virtual void setMinimumSize(Size size) {
			minimumSize=size;
			if ((Size.Width<minimumSize.Width)||(Size.Height<minimumSize.Height))
				changed(SHAPE_CHANGED_SIZE);
		}

		public virtual Size getPreferredSize() {
			return getPreferredSize(0);
		}

		public virtual Size getPreferredSize(int width) {
			if (preferredSize.IsEmpty) 
				return Size;
			return preferredSize;
		}

		public virtual void setPreferredSize(Size size) {
			preferredSize = size;
			// No notification is raised for shapes whose size was set by the user.
			if (!UserSize) changed(SHAPE_CHANGED_SIZE);
		}

		public virtual Size getMaximumSize() {
			return getMaximumSize(0);
		}

		/// <summary>
		/// Without a set maximum, 9000x9000 acts as the upper bound.
		/// </summary>
		public virtual Size getMaximumSize(int width) {
			if (maximumSize.IsEmpty) 
				return new Size(9000, 9000);
			return maximumSize;
		}

		public virtual void setMaximumSize(Size size) {
			maximumSize=size;
			if ((Size.Width>maximumSize.Width)||(Size.Height>maximumSize.Height))
				changed(SHAPE_CHANGED_SIZE);
		}

		/// <summary>
		/// Goes through the Size setter, so the result is clamped to any set minimum and maximum
		/// and listeners are notified.
		/// </summary>
		public virtual void setToPreferredSize() {
			Size = getPreferredSize();
		}
		
		/// <summary>
		/// Inner handles are skipped when bit 2 of g.Mode is set; the figure and icons are always
		/// drawn.
		/// </summary>
		public override void paint(IDiagramGraphics g) {
			// shape
			paintSelf(g);
			// icons
			paintIcons(g);
			// handles
			if ((g.Mode & 2) == 0) 
				paintInnerHandles(g);
		}

		/// <summary>
		/// meant to be overriden
		/// </summary>
		protected virtual void paintIcons(IDiagramGraphics g) {
            Rectangle paintBox = DisplayBox;
            IList icons = getIcons();
            if (icons != null){
                for (int i = 0; i < icons.Count; i++) {
                    ((Common.IIcon)icons[i]).paint(g, paintBox);
                }
            }
		}

		protected override void paintSelf(IDiagramGraphics g) {
			if (!Transparent) {
				// The selected look is applied only when bit 1 of g.Mode is clear.
				bool selected = Selected && ((g.Mode & 1) == 0);
				GeomFigure.paint(g, DisplayBox, Style, selected);
			} else if (Style.NeedDrawBorder) {
				// A transparent shape draws no figure; if its style asks for a border, it gets a
				// faint dashed outline at alpha 30.
				Pen p = new Pen(Color.FromArgb(30, Color.Black));
				p.DashStyle = DashStyle.Dash;
				g.DrawRectangle(p, DisplayBox);
			}
		}

		/// <summary>
		/// Paints inner handles.
		/// </summary>
		protected virtual void paintInnerHandles(IDiagramGraphics g) {
			IList handles = getShapeInnerHandles();
			if (handles != null) {
				for (int i = 0; i < handles.Count; i++)	
					((IHandle)handles[i]).paint(g);
			}
		}

		/// <summary>
		/// Paints highlight border.
		/// </summary>
		public override void paintHighlightBorder(IDiagramGraphics g, Rectangle bounds) {
			// Width and height shrink by the pen width less one, so with the 2-pixel pen a 100x50
			// bound becomes 99x49.
			Rectangle 
				nb = new Rectangle(bounds.X, bounds.Y, 
								   bounds.Width - HIGHLIGHT_PEN_WIDTH + 1, 
								   bounds.Height - HIGHLIGHT_PEN_WIDTH + 1);

			geomFigure.paintHighlightBorder(g, nb, myHighlightPen);
		}

		/// <summary>
		/// Get highlight mark size.
		/// </summary>
		public override Rectangle getHighlightBounds(Rectangle bounds) {
            // Grows the bounds by the pen width plus 2 on each side and by 2 more overall: (10,
            // 10, 100, 50) becomes (6, 6, 110, 60).
            int d = 2 + HIGHLIGHT_PEN_WIDTH;
			return new Rectangle(
				bounds.X -	d, bounds.Y - d, 
				bounds.Width + 2 * d + 2, bounds.Height + 2 * d + 2 );
		}

		public virtual void updateVisibleBounds(Rectangle bounds) {
			// The result is empty when the bounds do not overlap the shape.
			VisibleBounds = Rectangle.Intersect(DisplayBox, bounds);
		}

		public override Point getConnectionPoint(Point fromPoint) {
			// Links attach to LinkAttachBox, which subclasses may override to differ from
			// DisplayBox.
			return geomFigure.getConnectionPoint(fromPoint, LinkAttachBox);
		}

		public bool PreferredSizeWasGiven {
			get { return !preferredSize.IsEmpty; }
		}
        public virtual Common.IGeomFigure GeomFigure {
            get { return geomFigure; }
            set { geomFigure = value; }
        }

        public virtual bool Transparent {
            get { return transparent; }
            set { transparent = value; }
        }

		private bool userLocation = false;
		private Size size = System.Drawing.Size.Empty;
		private Point location = System.Drawing.Point.Empty;
		protected Size minimumSize = System.Drawing.Size.Empty;
		protected Size preferredSize = System.Drawing.Size.Empty;
		protected Size maximumSize = System.Drawing.Size.Empty;

        /// <summary>
        /// Default highlight pen.
        /// </summary>
        protected Pen myHighlightPen = new Pen(Color.FromArgb(0,61,170), HIGHLIGHT_PEN_WIDTH);
        /// <summary>
        /// Default figure, replaceable through GeomFigure, used to paint the node and to compute
        /// connection points and highlight borders.
        /// </summary>
        private Common.IGeomFigure geomFigure = new Figure.RectangleFigure(false, false);
        private bool transparent = false;
}
}
