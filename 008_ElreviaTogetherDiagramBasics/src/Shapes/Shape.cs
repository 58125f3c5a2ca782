using System;
using System.Collections;
using System.Drawing;
using System.Runtime.CompilerServices;
using Elrevia.Together.DiagramBasics.Defaults;
using Elrevia.Together.DiagramBasics.Shapes.Styles;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics.Shapes
{
	/// <summary>
	/// Base for diagram shapes. Change categories are bit flags OR-ed together and cleared only
	/// when a change notification is actually delivered.
	/// </summary>
	public abstract class Shape : IShape
	{
		// standard properties
		private bool userSize = false;
		private Rectangle visibleBounds = Rectangle.Empty;
		/// <summary>
		/// Starts locked, so no change or will-change notification is raised until something sets
		/// EventsLocked to false.
		/// </summary>
		private bool eventsLocked = true;
		private IShapeStyle shapeStyle = new AbstractShapeStyle();
		private bool selected = false;
		private bool visible = true;
		private bool movable = false;
		private bool resizable = false;
		private bool connectable = false;
		private bool _InFront = false;
		private int _shapeID = -1;
		
		// Event Category Handling
		private int _shapeEventCategory = 0;
		private int _subShapeEventCategory = 0;

		/// <summary>
		/// Keyed by each inplace editor's Shape, so adding a second editor for the same shape
		/// replaces the first.
		/// </summary>
		private Hashtable _shapeInplaces = new Hashtable();
		private IShapeInplace _baseShapeInplace = null;

		protected Shape() { }

		// abstract methods
		protected abstract void paintSelf(IDiagramGraphics g);
		public abstract void moveBy(Point offset);

		#region Event Listener Management

		private ShapeChangeHandler _shapeChanged;
		/// <summary> The occured change affects this shape only. </summary>
		public event ShapeChangeHandler ShapeChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { _shapeChanged += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { _shapeChanged -= value; }
		}

		private ShapeChangeHandler _shapeWillChange;
		/// <summary> The change will affects this shape. </summary>
		public event ShapeChangeHandler ShapeWillChange
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { _shapeWillChange += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { _shapeWillChange -= value; }
		}
		
		private ShapeChangeHandler _subShapeChanged;
		/// <summary> One or more shapes in the subtree changed. </summary>
		public event ShapeChangeHandler SubShapeChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { _subShapeChanged += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { _subShapeChanged -= value; }
		}

		// Notifier methodfireShapeChanged

		protected void fireShapeChanged(IShape source, int category)
		{			
			// Nothing is sent while events are locked, no listener is attached, or no category has
			// gathered; in those cases the gathered bits stay pending for a later call.
			if (_shapeChanged != null && !EventsLocked && ShapeEventCategory != 0)
			{
				_shapeChanged(source, category);
				// Both categories are cleared only after a delivery, so a following change starts
				// from an empty set rather than repeating old bits.
				ShapeEventCategory = 0;
				SubShapeEventCategory = 0;
			}
		}

		protected void fireShapeWillChange(IShape source, int category)
		{
			// Unlike the changed notification, this fires even when no category is pending and
			// clears nothing.
			if (_shapeWillChange != null && !EventsLocked)
			{
				_shapeWillChange(source, category);
			}			
		}

		protected void fireSubShapeChanged(IShape source, int category)
		{
			// Clears only the sub-shape bits; the shape's own category is left pending.
			if (_subShapeChanged != null && !EventsLocked && SubShapeEventCategory != 0)
			{
				_subShapeChanged(source, category);
				SubShapeEventCategory = 0;
			}
		}
		
		private ShapeDisposeHandler _shapeDisposed;
		/// <summary> Is raised if this shape will not being used anymore. </summary>
		public event ShapeDisposeHandler ShapeDisposed
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { _shapeDisposed += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { _shapeDisposed -= value; }
		}
		
		protected void fireShapeDisposed()
		{
			if (_shapeDisposed != null)
			{
				_shapeDisposed(this);
			}
		}
		
		private ShapeRequestHandler _shapeRequested;
		public event ShapeRequestHandler ShapeRequested
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { _shapeRequested += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { _shapeRequested -= value; }
		}
		
		#endregion

		#region Properties
		
		public int ID { set { _shapeID = value; } get { return _shapeID; } }

		public bool InFront { set {_InFront = value;} get {return _InFront;} } 
		
		#endregion
		
		#region IShape Members
		
		public void ensureShown()
		{
			sendRequest(1);
		}
		
		public virtual void paint(IDiagramGraphics g)
		{
			paintSelf(g);
		}

		public virtual void paintHighlightBorder(IDiagramGraphics g, Rectangle bounds) {}

		public virtual Rectangle getHighlightBounds(Rectangle bounds)
		{
			return bounds;
		}

		public bool EventsLocked
		{ 
			set
			{
				eventsLocked = value;
			}
			get
			{
				return eventsLocked;
			}
		}
		
		public virtual Rectangle DisplayBox
		{
			get 
			{
				return Rectangle.Empty;
			}
		}

		public virtual Rectangle VisibleBounds
		{
			get 
			{
				// A hidden shape reports an empty rectangle, so containsPoint is false for it
				// whatever visibleBounds holds.
				if (!Visible)
				{
					return Rectangle.Empty;
				}
				else
				{
					return visibleBounds;
				}
			}
			set
			{
				visibleBounds = value;
			}
		}
		
		public virtual Rectangle PaintBox
		{
			get 
			{
				return DisplayBox;
			}
		}
		
		/// <summary>
		/// Mode 0 returns PaintBox; mode 1 and any other value fall back to DisplayBox.
		/// </summary>
		public virtual Rectangle getBounds(int mode)
		{
			Rectangle paintBounds = DisplayBox;
			switch(mode)
			{
				case 0 :
					paintBounds = PaintBox;
					break;
				case 1 :
					// is already set
					break;		
			}
			return paintBounds;
		}
		
		/// <summary> Informs the diagram that something of this shapes appearance has changed.</summary>
		public virtual void changed()
		{
			// Sends the gathered category, not a new one; when nothing has gathered, listeners are
			// not told.
			fireShapeChanged(this, ShapeEventCategory);
		}

		/// <summary> Update the given additional to the already existing event category and notifies all listeners according to the new event state </summary>
		public virtual void changed(int eventCategory)
		{
			// The category is merged into the pending bits before notifying, e.g. pending 4 plus
			// 64 sends 68.
			updateEventCategory(eventCategory);
			changed();
		}

		public virtual void willChange()
		{
			// empty because normal shapes don't need this
		}

		public virtual bool contains(Rectangle box)
		{
			return DisplayBox.Contains(box);
		}
		
		/// <summary>
		/// Efficently checks whether the given point lies within the shape's border.
		/// </summary>
		public virtual bool containsPoint(int x, int y) 
		{
			return VisibleBounds.Contains(x, y);
		}

		/// <summary> Checks whether one part of the shape is within the given box.</summary>
		public virtual bool intersects(Rectangle box)
		{
			// A box with zero or negative width or height counts as intersecting every shape.
			if (box.Width <= 0 || box.Height <= 0) 
			{
				return true;
			}
			return PaintBox.IntersectsWith(box);		
		}
		
		/// <summary> Checks whether the whole is within the given box.</summary>
		public virtual bool isInside(Rectangle box)
		{
			return box.Contains(this.DisplayBox);
		}
		
		/// <summary> This shape will not being used anymore.</summary>
		public virtual void dispose()
		{
			fireShapeDisposed();
		}
		
		/// <returns>
		/// A list of outer handles including all those shapes, which are represent complex handles or editing areas.
		/// Must return an empty list if there are no outer handles.
		/// Must return null if there's no selection visible at all.
		/// </returns>
		public virtual IList getOuterHandles()
		{
			return null;	
		}
		
		#endregion

		#region Style Management
		/// <summary> Contains all presentation informations</summary>
		public virtual IShapeStyle Style
		{
			set
			{
				shapeStyle = value;
				// The handler is added to the new style without being removed from the old one,
				// and setting null throws here.
				shapeStyle.StyleChanged += new StyleChangedHandler(styleChanged);
				styleChanged();
			}
			get
			{
				return shapeStyle;
			}
		}
		
		#endregion
				
		#region Presentation Properties
		
		/// <summary> Set whether or not the shape will being painted selected. </summary>
		public virtual bool Selected
		{
			set
			{
				selected = value;
				// Raised on every set, even when the value stays the same.
				changed(4);	
			}
			get
			{
				return selected;
			}
		}

		/// <summary> 
		/// Set whether the shape is visible. 
		/// </summary>
		public virtual bool Visible
		{
			set
			{
				// Only a real change raises a notification, with category 64 when shown and 128
				// when hidden.
				if(value != visible)
				{
					visible = value;
					if(visible)
						updateEventCategory(64);
					else
						updateEventCategory(128);

					changed();
				}
			}
			get
			{
				return visible;
			}
		}
		
		/// <summary> Opens the this shape to some user actions. </summary>
		public bool Movable
		{
			set
			{
				movable = value;
			}
			get
			{
				return movable;
			}
		}
		
		/// <summary> Opens the this shape to some user actions. </summary>
		public bool Resizable
		{
			set
			{
				resizable = value;
			}
			get
			{
				return resizable;
			}
		}
		
		/// <summary> Opens the this shape to some user actions. </summary>
		public bool Connectable
		{
			set
			{
				connectable = value;
			}
			get
			{
				return connectable;
			}
		}

		public virtual System.Drawing.Point getConnectionPoint(Point fromPoint)
		{
			return fromPoint;
		}

		public virtual void traverse(IShapeOperator oper, bool withoutElements)
		{
			oper.execute(this);
		}

		public virtual bool UserSize
		{
			set 
			{
				userSize = value;
			}
			get
			{
				return userSize;
			}
		}
		#endregion

		#region Event Category Handling

		// Change categories (bits of the event category).
		public const int SHAPE_CHANGED_LOCATION = 1;
		public const int SHAPE_CHANGED_SIZE = 2;
		public const int SHAPE_CHANGED_SHAPES = 16;
		public const int SHAPE_CHANGED_NEED_LAYOUT = 32;
		public const int SHAPE_CHANGED_NEED_NOTIFY_USERS = 256;

		// Requests a shape sends to its container (ShapeRequest.SHOW is 1).
		public const int SHAPE_REQUEST_EXPAND = 2;

		// Bit of IDiagramGraphics.Mode: compartments are painted as separator lines.
		public const int PAINT_MODE_SEPARATORS = 16;
		
		protected int ShapeEventCategory
		{
			get
			{
				return _shapeEventCategory;
			}
			set
			{
				_shapeEventCategory = value;
			}
		}

		protected int SubShapeEventCategory
		{
			get
			{
				return _subShapeEventCategory;
			}
			set
			{
				_subShapeEventCategory = value;
			}
		}

		/// <summary> Resets the event category to the initial state, without any event. </summary>
		public void resetEventCategory()
		{
			ShapeEventCategory = 0;
		}
		
		protected virtual void updateEventCategory(int category)
		{
			ShapeEventCategory |= category;
		}
		
		protected void updateSubShapeEventCategory(int category)
		{
			SubShapeEventCategory |= category;
		}
		
		protected bool checkCategory(int category, int categories)
		{
			// True when at least one bit is shared, e.g. category 68 against 4 gives 4 and so
			// true.
			return (category & categories) > 0;
		}
		
		#endregion
		
		#region Inplace Editor Handling

		// Enumerators

		public virtual IEnumerator ShapeInplaceEnumerator
		{
			get
			{
				ArrayList vals = new ArrayList();
				return vals.GetEnumerator();
			}
		}

		public virtual IShapeInplace[] ShapeInplaces
		{
			get
			{
				// Copies the values so callers cannot alter the internal table through the array.
				IShapeInplace[] vals = new IShapeInplace[_shapeInplaces.Count];
				_shapeInplaces.Values.CopyTo(vals, 0);
				return vals;
			}
		}

		public virtual IShapeInplace BaseShapeInplace
		{
			get
			{
				return _baseShapeInplace;
			}
		}

		// Modificators

		public virtual void addShapeInplace( IShapeInplace inplace )
		{
			// compare always the first shapeInplace with the new one
			if( _shapeInplaces.Count == 0 || _baseShapeInplace.Shape == inplace.Shape )
				_baseShapeInplace = inplace;

			_shapeInplaces[inplace.Shape] = inplace;
		}
		
		#endregion
		
		protected virtual void styleChanged()
		{
			changed(4);
		}
		
		protected void sendRequest(int request)
		{
			if (_shapeRequested != null)
			{
				_shapeRequested(this, request);
			}
		}
		
		/// <summary>
		/// Forwards a request on behalf of another shape, passing that shape as the sender.
		/// </summary>
		protected void resendRequest(IShape shape, int request)
		{
			if (_shapeRequested != null)
			{
				_shapeRequested(shape, request);
			}
		}
	}
}
