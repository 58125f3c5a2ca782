/*
 * A collapsible container whose first child is a text label, optionally followed by a
 * ScrollableShape that becomes the ContentShape. An ExpandHandle drawn at the top-left toggles it.
 * Collapsed or empty, the preferred size is just the label plus insets; expanded, the stack layout
 * decides. Before each size query and layout, adjustInsets recomputes a top inset that centres the
 * label on the same line as the handle. During a paint in separator mode the shape may draw as a
 * horizontal line instead of a tree.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Shapes.Common;

namespace Elrevia.Together.DiagramBasics.Shapes.Node{
	public class ExpandableShape : ContainerNodeShape {
		#region Contructors
		
        public ExpandableShape() : this(true, true) {}

		public ExpandableShape( bool mbAsLine) : this(true, mbAsLine){
		}

		/// <summary>
		/// The label is added before any scroll shell, so it is always the first child; Empty
		/// relies on this when there is no shell.
		/// </summary>
		public ExpandableShape(bool pUseScroll, bool mbAsLine) {

			LayoutManager = new StackLayout();

			Insets = new Insets(0,14,0,0);

			// label
			label = new TextShape();
			add(label);
			if (pUseScroll) {
				createUseScrollShell();
			}					  
										     
			// expand/collapse button
			eh = new ExpandHandle(this);

			// set default  mbAsLine value       
			MayBeAsLine = mbAsLine;
		}
		#endregion
		#region Content Management
		/// <summary>
		/// Shapes go to the innermost content container. Auto-expand opens the shape only once it
		/// is no longer empty.
		/// </summary>
		public virtual void addToContent(IShape shape) {
			ContentShape.add(shape);
			if (autoExpand)
				expand();
		}

		public virtual void removeFromContent(IShape shape) {
			ContentShape.remove(shape);
		}
		#endregion
		#region expand/collapse
		private void createUseScrollShell(){
				Common.IContainerNodeShape shell = new ScrollableShape();
				add(shell);
				scrollableShell = true;
				ContentShape = shell;
		}

		public void expand() {
			if (doExpand()) {
                willChange();
				changed();
			}
		}

		public void collapse() {
			if (doCollapse()) {
                willChange();
				changed();
			}
		}

		/// <summary>
		/// Returns true only when the state actually flips, so expand and collapse notify only on a
		/// real change; an empty shape never expands.
		/// </summary>
		protected bool doExpand() {
			if (!expanded && !Empty) {
				expanded = true;
				updateEventCategory(3);
				return true;
			}
			return false;
		}

		protected bool doCollapse() {
			if (expanded) {
				expanded = false;
				updateEventCategory(3);
				return true;
			}
			return false;
		}

		public void turn() {
			if (expanded) collapse(); else expand();
		}

		#endregion

		#region layout
		/// <summary>
		/// Insets are refreshed from the current label height before the layout runs.
		/// </summary>
		public override void layout() {
			adjustInsets();
			base.layout();
		}
		#endregion

		#region handles
		protected override IList getShapeInnerHandles() {
			IList lr = new ArrayList();
			lr.Add(eh);
			return lr;
		}
		#endregion
		#region Size
		/// <summary>
		/// Example: a label of 60x10 gets top inset 3 from adjustInsets and left inset 14. If
		/// getInsets leaves these unchanged, the result is 74x13, which is raised to the 14-pixel
		/// minimum height, giving 74x14.
		/// </summary>
		private Size labelSizeIncludingInsets(int width) {
			Size labelSize = label.getMinimumSize(width);
			Insets insets = getInsets(labelSize, true);
			int w = labelSize.Width + insets.left + insets.right;
			int h = labelSize.Height + insets.top + insets.bottom;
            if (h < 14) h = 14;
			return new Size(w,h);
		}

		public override Size getPreferredSize(int width) {
			adjustInsets();
			if (!expanded || Empty)
				return labelSizeIncludingInsets(width);
			return base.getPreferredSize(width);
		}

        public override Size getMinimumSize(int width) {
            adjustInsets();
            // With the flag set, minimum equals preferred. A collapsed shape then cannot be
            // smaller than its label, and an expanded one cannot be smaller than its layout.
            if (usePreferedAsMinimum)
                return getPreferredSize(width);
            return labelSizeIncludingInsets(width);
		}

		public override Size getMaximumSize(int width) {
			adjustInsets();
			// A collapsed shape may grow wide, up to 9000, but is held to its minimum height.
			if (!expanded || Empty)
				return new Size(9000, getMinimumSize(width).Height);
			return base.getMaximumSize(width);
		}

        /// <summary>
        /// Centres the label on y = 8, the same line as the handle's centre and the line-mode
        /// stroke. A 12-pixel label gives top 2; a 20-pixel label would give -2, which is clamped
        /// to 0.
        /// </summary>
        private void adjustInsets() {
            int lh = label.getMinimumSize().Height;
            int top = 8 - (int)(lh/2.0f);
            if (top < 0) top = 0;
            Insets = new Insets(top, 14, 0, 0);
        }

        #endregion

		#region Geometry
		protected override void paintSelf(IDiagramGraphics g) {
			base.paintSelf(g);
			// The dotted connector starts below the handle at x + 6, runs down to two pixels above
			// the bottom and turns right, drawn in the foreground colour at alpha 100.
			if (expanded && !AsLine) {
				// draw tree
				Rectangle pb = DisplayBox;				
                Color c = Style.ForegroundColor;
                Pen p = new Pen(Color.FromArgb(100, c.R, c.G, c.B), 1);
                p.DashStyle = DashStyle.Dot;
				Point[] ps = new Point[3];
				ps[0] = new Point(pb.X + 6, pb.Y + 12);
				ps[1] = new Point(pb.X + 6, pb.Bottom - 2);
				ps[2] = new Point(pb.X + 10, pb.Bottom - 2);
				g.DrawLines(p, ps);
			}
		}

		public override Rectangle ViewPort {
			get {
                Rectangle myViewPort = base.ViewPort;
				
				// In line mode the label's height is removed from the top of the viewport, so
				// children are clipped below it.
				if (AsLine){
                    int labelHeight = label.Size.Height;
                    myViewPort.Y += labelHeight;
                    myViewPort.Height -= labelHeight;
                }
                return myViewPort;
            }
        }

        public override void paint(IDiagramGraphics g) {
			// asLine holds only for the duration of this paint and is reset afterwards, so AsLine
			// reads false outside painting.
			setAsLineMode(g);
			base.paint(g);
			asLine = false;
		}
		protected override void paintChildren(IDiagramGraphics g) {
			base.paintChildren(g);

			// draw asLine
			if (AsLine){
				Rectangle rect = DisplayBox;
				g.DrawLine(new Pen(Style.ForegroundColor), 
					rect.Left,rect.Y+ 8 , rect.Right, rect.Y+8);
			}
		}

		public void setAsLineMode(IDiagramGraphics g) {
			// A shape switches to line mode only if it is allowed to, is not selected, and is
			// painted with the PAINT_MODE_SEPARATORS bit set.
			asLine = MayBeAsLine && !Selected && ((g.Mode & PAINT_MODE_SEPARATORS) != 0);
		}
		#endregion

		#region Accessors

		public bool Empty {
			get {
				// With a scroll shell the label is not counted. Without one the label is the only
				// expected child, so a count of one means empty.
				if (scrollableShell) {
                    return ContentShape.ShapeCount == 0;
				}
				return ShapeCount <= 1;
			}
		}

		public bool Expanded {
			get { return expanded; }
		}

		public TextShape LabelShape {
			get { return label; }
		}

		public bool AutoExpand {
			get { return autoExpand; }
			set { autoExpand = value; }
		}

		public bool UsePreferredAsMinimum {
			set { usePreferedAsMinimum = value; }
		}

		#endregion

		#region events handling

		protected override void onChildShapeRequested(IShape shape, int request) {
			// An expand request from a child opens this shape and is still forwarded to the base
			// handling.
			if (SHAPE_REQUEST_EXPAND == request) {
				expand();
			}
			base.onChildShapeRequested(shape, request);
		}
		#endregion

		#region may be as line
		public bool MayBeAsLine {
			get { return mayBeAsLine; }
			set { mayBeAsLine = value; }
		}

		public bool AsLine {
			get { return asLine; }
		}
		#endregion

		private TextShape label;

		/// <summary>
		/// Only mayBeAsLine is initialised here; scrollableShell starts false and becomes true only
		/// in createUseScrollShell.
		/// </summary>
		private bool scrollableShell,mayBeAsLine = true;

		private bool expanded = false;

		private ExpandHandle eh = null;

		private bool autoExpand = true;

		private bool usePreferedAsMinimum = false;

		private bool asLine = false;
	}

	public class ExpandHandle : AbstractHandle {
		public ExpandHandle(ExpandableShape owner) : base(owner) { }

		public override int Type {
			get { return Elrevia.Together.OpenAPI3.Diagram.IHandleType.COMMON_EXPAND_HANDLE; }
		}

		public override bool Enabled {
			// The toggle is active only for a selected, non-empty owner.
			get { return base.Enabled && !EOwner.Empty && EOwner.Selected; }
		}

		public override Point Location {
			get { 
				Rectangle rect = DisplayBox;
				return new Point(rect.Left + rect.Width/2, rect.Top + rect.Height/2);
			}
		}

        public override void MouseDown(System.Windows.Forms.MouseEventArgs e) {
            base.MouseDown(e);
            if (!EOwner.Empty){
                EOwner.turn();
            }
        }

        /// <summary>
        /// An 8x8 square offset by 2 and 4 from the owner's top-left corner, so its centre lies 8
        /// pixels below the owner's top.
        /// </summary>
        public override Rectangle DisplayBox {
            get {
                Point location = Owner.DisplayBox.Location;
                return new Rectangle(location.X + 2, location.Y + 4, 8, 8);
            }
        }

        /// <summary>
        /// Hidden in line mode, and faded to alpha 70 when there is nothing to expand. The
        /// horizontal stroke always draws a minus; a collapsed owner adds the vertical stroke to
        /// make a plus.
        /// </summary>
        public override void paint(IDiagramGraphics g) {
            if (EOwner.AsLine)
                return;
            Color co = EOwner.Style.ForegroundColor;
            Color c = EOwner.Empty?Color.FromArgb(70, co.R, co.G, co.B):co;
            Rectangle r = this.DisplayBox;
            Pen p = new Pen(c);
            g.DrawRectangle(p, r);
            g.DrawLine(p, r.X+2, r.Y+4, r.X+6, r.Y+4);
            if (!EOwner.Expanded){
                g.DrawLine(p, r.X+4, r.Y+2, r.X+4, r.Y+6);
            }
        } // paint

		public ExpandableShape EOwner{
			get { return (ExpandableShape)Owner; }
		}
	}
}
