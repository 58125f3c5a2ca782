/*
 * Holds an ordered list of child shapes inside a node and subscribes to each child's change,
 * will-change, sub-shape and request events. Non-front children sit before front children, so
 * later entries paint on top. Moving the container moves every node child first. Sizes come from
 * an explicit value, then the layout manager, then defaults. Child change categories bubble up
 * through onChildShapeChanged and onSubShapeChanged until they reach a container marked
 * LayoutRoot, whose changed() reruns doLayout, which also lays out nested non-root containers.
 * Painting clips children to the ViewPort, which is the shape's box minus its insets.
 */
using System;
using System.Collections;
using System.Drawing;

using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics.Shapes.Node{
	public class ContainerNodeShape : 
		NodeShape,
		Common.IContainerNodeShape {

		#region initialization

		/// <summary>
		/// The delegates are created once and kept in fields, so add and remove attach and detach
		/// the same instances on every child.
		/// </summary>
		public ContainerNodeShape() : base() {
			onChildShapeChangedHandler = new ShapeChangeHandler(onChildShapeChanged);
			onChildShapeWillChangeHandler  = new ShapeChangeHandler(onChildShapeWillChange);
			onSubShapeChangedHandler = new ShapeChangeHandler(onSubShapeChanged);
			onChildShapeRequestedHandler = new ShapeRequestHandler(onChildShapeRequested);
		}

		#endregion

		#region shape management (structure)
		public void add(IShape shape, object constraints) {
			// The child's event lock is cleared even when it is already present. A shape added
			// twice therefore stays unlocked but is not inserted or subscribed a second time.
			shape.EventsLocked = false;
			if (!Shapes.Contains(shape)) {
				doAdd(shape);

				// Constraints reach the layout manager only when constraints and a manager both
				// exist and the child is a node shape; otherwise the child is stored but not
				// registered with the manager.
				if (constraints != null &&
					LayoutManager != null && shape is Common.INodeShapeEx)
						LayoutManager.addLayoutComponent((Common.INodeShapeEx)shape, constraints);
		
				shape.ShapeChanged += onChildShapeChangedHandler;
				shape.ShapeWillChange += onChildShapeWillChangeHandler;
				shape.SubShapeChanged += onSubShapeChangedHandler;
				shape.ShapeRequested += onChildShapeRequestedHandler;
			
				changed(Shape.SHAPE_CHANGED_SHAPES);
			}
		}

		public void add(IShape shape) {
			add(shape, null);
		}
		
		public void remove(IShape shape) {
			// Removing a shape that is not a child does nothing. Otherwise the shape leaves the
			// list, the layout manager and all four event subscriptions before the change is
			// announced.
			if (Shapes.Contains(shape)) {
				doRemove(shape);
				if (LayoutManager != null && shape is Common.INodeShapeEx)
					LayoutManager.removeLayoutComponent((Common.INodeShapeEx)shape);

                shape.ShapeChanged -= onChildShapeChangedHandler;
				shape.ShapeWillChange -= onChildShapeWillChangeHandler;
				shape.SubShapeChanged -= onSubShapeChangedHandler;
				shape.ShapeRequested -= onChildShapeRequestedHandler;
          
                changed(16);
			}
		}

		/// <summary>
		/// Appends the shape to the top of its own band. Front shapes go to the very end; others go
		/// just below the first front shape at frontShapesIndex, which then grows by one. For
		/// example, [A, B, F] with index 2 plus a non-front C gives [A, B, C, F] and index 3, and a
		/// front G then gives [A, B, C, F, G].
		/// </summary>
		protected void doAdd(IShape shape) {
			if (shape.InFront) {
				 mbShapes.Add(shape);
			} else {
				if (frontShapesIndex > ShapeCount) {
					mbShapes.Add(shape);
				} else {
                    mbShapes.Insert(frontShapesIndex, shape);
				}
				frontShapesIndex++;
			}
		}

		/// <summary>
		/// Mirror of doAdd that puts the shape at the bottom of its band: non-front shapes go to
		/// index 0, and front shapes go to frontShapesIndex, the first front slot.
		/// </summary>
		protected void doAddFirst(IShape shape) {
			if (shape.InFront) {
				mbShapes.Insert(frontShapesIndex, shape);
			} else {
                mbShapes.Insert(0, shape);
				frontShapesIndex++;
			}
		}

		/// <summary>
		/// Only non-front shapes sit below frontShapesIndex, so only their removal shifts the
		/// boundary down; the zero check keeps the index from going negative.
		/// </summary>
		protected void doRemove(IShape shape) {
			mbShapes.Remove(shape);
			if (!shape.InFront && frontShapesIndex > 0) {
				frontShapesIndex--;
			}
		}

		/// <summary>
		/// Reorders within the shape's band only, so a non-front shape never moves above a front
		/// one; shapes that are not children are ignored.
		/// </summary>
		public void moveToBack(IShape shape) {
			if (!Shapes.Contains(shape))
				return;
			doRemove(shape);
			doAddFirst(shape);
		}

		public void moveToFront(IShape shape) {
			if (!Shapes.Contains(shape))
				return;
			doRemove(shape);
			doAdd(shape);
		}

		public bool containsShape(IShape shape) {
			return Shapes.Contains(shape);
		}

        /// <summary>
        /// Follows the chain of content shapes until one reports no further link, so adding through
        /// ContentShape places shapes in the innermost container. With nothing set, this container
        /// is returned.
        /// </summary>
        public virtual Common.IContainerNodeShape ContentShape {
            get {
                if (contentShape == null) return this;
                return contentShape.ContentShape;
            }
            set {
                contentShape = value;
            }
        }
		#endregion

		#region moving

		/// <summary>
		/// Turns an absolute position into a delta so that children travel with the container.
		/// Moving from (10, 10) to (15, 30) gives a delta of (5, 20) for every child and for this
		/// shape.
		/// </summary>
		override public Point Location {
			set {
				Point delta = 
					new Point(value.X - Location.X, value.Y-Location.Y);
				moveBy(delta);
			}
		}

        protected virtual void childrenMoveBy(Point offset) {
            if (offset.IsEmpty) 
                return;

            // The previous lock state is saved and restored rather than cleared, so a move made
            // while an outer caller holds the lock leaves it held. While locked, this container's
            // changed() returns early for child notifications.
            bool currentEventLock = EventsLocked;
            EventsLocked = true;

            foreach(object shape in Shapes) {
                Common.INodeShapeEx nse = shape as Common.INodeShapeEx;
                if (nse != null)
                    nse.moveBy(offset);
            }
            EventsLocked = currentEventLock;
        }

		override public void moveBy(Point offset) {
			// Children move before the base moveBy raises this shape's own location change, so
			// that change is reported once the whole subtree is in place.
			childrenMoveBy(offset);
            base.moveBy(offset);
		}

		#endregion
		
		#region sizes

		public virtual Insets Insets {
			set { insets = value; }
		}

		/// <summary>
		/// Transparent containers use the raw insets; others let the geometry figure adjust them
		/// for the given size.
		/// </summary>
		public virtual Insets getInsets(Size size, bool forContent) {
			if (Transparent) return insets;
			return GeomFigure.correctInsets(insets, size, forContent);
		}
		
		public override Size getMinimumSize(int width) {
			if (minimumSize.IsEmpty) {
				if (LayoutManager == null)
					return new Size(0, 0);
				 return LayoutManager.getMinimumLayoutSize(this, width);
			} else
				return minimumSize;
		}

		/// <summary>
		/// An explicit preferred size wins, and with no layout manager the current Size is
		/// returned. Otherwise the manager's size is clamped to the minimum and maximum, but only
		/// for shapes that are both movable and resizable. A layout of 300x40 with minimum 50x60
		/// and maximum 200x9000 yields 200x60.
		/// </summary>
		public override Size getPreferredSize(int width) {
			if (preferredSize.IsEmpty) {
				if (LayoutManager == null)
					return Size;
				Size retval = LayoutManager.getPreferredLayoutSize(this, width);
				int newWidth = retval.Width;
				int newHeight = retval.Height;
				if (Movable && Resizable) {
					Size min = getMinimumSize(width);
					Size max = getMaximumSize(width);
					if (newWidth < min.Width) newWidth = min.Width;
					if (newHeight < min.Height) newHeight = min.Height;
					if (newWidth > max.Width) newWidth = max.Width;
					if (newHeight > max.Height) newHeight = max.Height;
				}
				return new Size(newWidth, newHeight);
			} else
				return preferredSize;
		}

		public override Size getMaximumSize(int width) {
			if (maximumSize.IsEmpty) {
				if (LayoutManager == null)
					return base.getMaximumSize(width);
				return LayoutManager.getMaximumLayoutSize(this, width);
			} else
				return maximumSize;
		}

		#endregion

		#region traversing

		public override IList getInnerHandles() {
            // getShapeInnerHandles must return an ArrayList or null, because its result is cast
            // and then extended in place with every node child's handles, recursively through
            // nested containers.
            ArrayList lr = (ArrayList)getShapeInnerHandles();
			if (lr == null)
				lr = new ArrayList();
			
			foreach(object shape in Shapes) {
				Common.INodeShapeEx nse = shape as Common.INodeShapeEx;
				if (nse != null) {
					IList lh  = nse.getInnerHandles();
					if (lh != null) 
						lr.AddRange(lh);
				}
			} 
			return lr;
		}

		protected override IList getShapeInnerHandles() {
			return null;
		}
		
		#endregion

		#region geometry

		virtual public int ShapeCount {
			get { return mbShapes.Count; }
        }

        /// <summary>
        /// Gets contained shaped.
        /// </summary>
        public IList Shapes {
            get { return mbShapes; }
        }

		virtual public Rectangle ViewPort {
            get {
                // A transparent container lets children use its whole paint box; otherwise the
                // viewport is the box shrunk by the insets computed for the current size.
                if (Transparent) return PaintBox;

                Insets ein = getInsets(Size, false);
                return new Rectangle(Location.X + ein.left, 
                                     Location.Y + ein.top,
                                     Size.Width - ein.left - ein.right,
                                     Size.Height - ein.top - ein.bottom);
            }
        }

		public override void updateVisibleBounds(Rectangle bounds) {
			base.updateVisibleBounds(bounds);
			// Children are limited to the part of this shape that is both visible and inside the
			// viewport, so nested containers narrow the visible area level by level.
			Rectangle cb = Rectangle.Intersect(VisibleBounds, ViewPort);
			foreach(object shape in Shapes) {
				Common.INodeShapeEx nse = shape as Common.INodeShapeEx;
				if (nse != null)
					nse.updateVisibleBounds(cb);
			} 
		}
		
		#endregion

		#region painting
		/// <summary>
		/// Children are painted after this shape's own figure and before its icons and inner
		/// handles, so the container's handles stay above its content.
		/// </summary>
		public override void paint(IDiagramGraphics g) {
			paintSelf(g);
			paintChildren(g);
			paintIcons(g);
			paintInnerHandles(g);
		}

		protected virtual void paintChildren(IDiagramGraphics g) {
			// Children are clipped to the viewport, and those whose paint box misses it are
			// skipped. Outer handles of selected children are gathered only when bit 1 of g.Mode
			// is clear. They are painted after the old clip is restored, so they may extend past
			// the viewport.
			Rectangle oldClip = g.GetClip();
			g.IntersectClip(ViewPort);
			ArrayList outerHandles = new ArrayList();
			foreach(object o in Shapes) {
				IShape shape = (IShape)o;
				if (shape.Visible) {
					if (ViewPort.IntersectsWith(shape.PaintBox)) {
						shape.paint(g);
						if ((g.Mode & 1) == 0 &&
							shape.Selected)	{
							IList handles = shape.getOuterHandles();
							if (handles != null)
								outerHandles.AddRange(handles);
						}
					}
				}
			} 
			g.SetClip(oldClip);
            // paint outer handles
			for (int i = 0; i < outerHandles.Count; i++)
				((IHandle)outerHandles[i]).paint(g);
		}

		#endregion

		#region layout managment
		public virtual void layout() {
            // Calls the base changed() directly, which bypasses this class's override that could
            // run doLayout a second time for a layout root.
            willChange();
			doLayout();
			base.changed();
		}

		protected virtual void doLayout() {
			// Events stay locked while sizes and child positions change, and are afterwards set to
			// unlocked rather than restored to any earlier state.
			EventsLocked = true;
			// A user-set size or a non-resizable shape keeps its current size; the layout manager
			// then arranges children inside whatever size results.
			if (!UserSize && Resizable) 
				setToPreferredSize();
			
			if (layoutMgr != null)
				layoutMgr.layoutContainer(this);

			// Nested containers are laid out recursively unless they are layout roots themselves.
			foreach(object shape in Shapes) {
				Common.INodeShapeEx nse = shape as Common.INodeShapeEx;
				if (nse != null && nse is Common.IContainerNodeShape && 
					!((Common.IContainerNodeShape)nse).LayoutRoot)
					((Common.IContainerNodeShape)nse).layout();
			} 
			EventsLocked = false;
			updateEventCategory(SHAPE_CHANGED_NEED_NOTIFY_USERS);
		}

		public Common.ILayoutManager LayoutManager {
			get { return layoutMgr; }
			set { layoutMgr = value; }
		}
		#endregion

		#region layout root

		public bool LayoutRoot {
			get { return layoutRoot; }
			set { layoutRoot = value; }
		}

		#endregion

		#region audit

		/// <summary>
		/// Only layout roots react here. They rerun doLayout when a sub-shape change carried the
		/// layout-needed category or when their own category passes checkForLayoutDemand, then
		/// refresh visible bounds for the subtree. Locked events suppress all of this, including
		/// the base notification.
		/// </summary>
		public override void changed() {
			if (EventsLocked) return;

			bool needLayout = checkCategory(SubShapeEventCategory, SHAPE_CHANGED_NEED_LAYOUT);
			bool needReLayout = checkForLayoutDemand(ShapeEventCategory);
			if (LayoutRoot) {
				if (needLayout || needReLayout) {
                    willChange();
					doLayout();
					updateVisibleBounds(DisplayBox);
				}
			}

			base.changed();
		}
		#endregion

		#region Structure traversal & manipulation

		public override void traverse(IShapeOperator oper, bool withoutElements) {
			base.traverse(oper, withoutElements);

			// changeLevel is called with this container before each child and again after it, so
			// an operator can track the current parent while descending.
			oper.changeLevel(this);
			for(int i = 0;  i < Shapes.Count; i++) {
			    IShape shape = Shapes[i] as IShape;

				// When elements are excluded, a child and its subtree are skipped only if it is an
				// element shape with a non-negative ID. Non-element shapes and elements with
				// negative IDs are still traversed.
				if (withoutElements) {
				    IElementShape elementShape = shape as IElementShape;
				    if (elementShape == null || elementShape.ID < 0) 
						shape.traverse(oper, withoutElements);
				} else{
				    shape.traverse(oper, withoutElements);
				}
				oper.changeLevel(this);
			}
		}

		#endregion

		#region selection

		public override bool Selected {
			set {
				// Setting the current value does nothing. Otherwise the new state is pushed to the
				// descendants reached by traverse with elements excluded, and then applied to this
				// shape.
				if (Selected != value)	{
					traverse(new ContainerNodeShape.SelectedSetter(this, value), true);
					base.Selected = value;
				}
			}
		}

		private class SelectedSetter : IShapeOperator {
			bool newState = false;
			IShape owner = null;
	
			/// <summary>
			/// Expects the owner shape first and a boxed bool second; a missing or non-bool second
			/// item throws.
			/// </summary>
			public SelectedSetter(params object[] data) {
                setData(data);
            }

			public void setData (params object[] data) {
				owner = data[0] as IShape;
				newState = (bool)data[1];
			}
	
			public void execute(IShape shape)	{
			    // The owner is skipped here; its own state is set by the Selected setter after the
			    // traversal.
			    if (shape != owner)	{
					shape.Selected = newState;
			    }
			}

			public void changeLevel(IShape shape) {
			}
		}
		#endregion

		/// <summary>
		/// A child change that passes checkForLayoutDemand is relabelled as
		/// SHAPE_CHANGED_NEED_LAYOUT before it joins the sub-shape path.
		/// </summary>
		protected virtual void onChildShapeChanged(IShape shape, int category) {
			int newCategory = category;
			if (checkForLayoutDemand(category))
				newCategory = Shape.SHAPE_CHANGED_NEED_LAYOUT;
			onSubShapeChanged(shape, newCategory);
		}

		protected virtual void onChildShapeWillChange(IShape shape, int category) {
			willChange();
		}

		/// <summary>
		/// The category is accumulated first. A layout root that needs layout handles it here
		/// through changed(), and any other container passes it on to its own listeners, so layout
		/// requests bubble up until they reach a root.
		/// </summary>
		protected virtual void onSubShapeChanged(IShape shape, int category) {
			updateSubShapeEventCategory(category);
			if (LayoutRoot && checkCategory(category, SHAPE_CHANGED_NEED_LAYOUT)) {
				changed();
			} else {
				fireSubShapeChanged(this, category);
			}
		}
		
		protected virtual void onChildShapeRequested(IShape shape, int request) {
			resendRequest(shape, request);
		}

		/// <summary>
		/// Subclasses can override this to change which categories count as a layout demand; the
		/// base tests mask 219.
		/// </summary>
		protected virtual bool checkForLayoutDemand(int category) {
			return checkCategory(category, 219);
		}

		private ShapeChangeHandler onChildShapeChangedHandler;
		
		private ShapeChangeHandler onChildShapeWillChangeHandler;

		private ShapeChangeHandler onSubShapeChangedHandler;
		
		private ShapeRequestHandler onChildShapeRequestedHandler;

        private IList mbShapes = new ArrayList();

		private Common.ILayoutManager layoutMgr = null;

		private bool layoutRoot = false;

		/// <summary>
		/// Index of the first front shape in mbShapes; every entry before it is a non-front shape.
		/// </summary>
		private int frontShapesIndex = 0;

        private Common.IContainerNodeShape contentShape = null;

        private Insets insets = Insets.Empty;
	}
}
