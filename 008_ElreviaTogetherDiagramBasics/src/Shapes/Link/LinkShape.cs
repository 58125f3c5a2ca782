/*
 * Draws and edits a link as a polyline of points between a source shape and a destination shape.
 * One handler is subscribed to the ShapeChanged events of both end shapes and turns their changes
 * into the link's own change events. Every point edit is wrapped in willChange() and changed(3).
 * Labels are kept in a sorted map from position to a table keyed by property name. Inplace editors
 * are stored per label shape, and the first one registered serves as the base. Style settings
 * reach drawing through LinkStyle's pen and decorations, which paintSelf and DisplayBox read.
 */
using Elrevia.Together.DiagramBasics.Util;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramBasics.Shapes.Styles;
using System.Drawing;
using System.Collections;
using System;
using System.Drawing.Drawing2D;

namespace Elrevia.Together.DiagramBasics.Shapes.Link {

public class LinkShape: Shape, IElementLinkShape
{
	public LinkShape():base()
	{
		// Created before any end shape is set, because the SourceShape and DestinationShape
		// setters subscribe this handler.
		myShapeChangedHandler = new ShapeChangeHandler(onParticipantChanged);
		Style = StyleFactory.Instance.createInnerNodeStyle();
		// Each read of DefaultLinkStyle builds a new style, so two links never share a pen.
		LinkStyle = DiagramBasics.Shapes.Link.LinkShapeStyle.DefaultLinkStyle;
		// With the list empty, SourcePoint adds index 0 and DestinationPoint then adds index 1, so
		// a new link starts with exactly two points.
		SourcePoint = Point.Empty;
		DestinationPoint = Point.Empty;
	}

	public LinkShape(IShape srcShape, IShape destShape):this()
	{
		SourceShape = srcShape;
		DestinationShape = destShape;
		EventsLocked = false;
		Movable = true;
		Resizable = true;
	}

	#region public constants

    public const int ST_POSITION = 0;
    public const int SB_POSITION = 1;
    public const int CT_POSITION = 2;
    public const int CB_POSITION = 3;
    public const int ET_POSITION = 4;
    public const int EB_POSITION = 5;

	#endregion

	#region Fields

	protected ShapeChangeHandler myShapeChangedHandler;
	/// <summary>
	/// Polyline points in order from source to destination; index 0 is the source point and the
	/// last index is the destination point.
	/// </summary>
	protected ArrayList myPoints = new ArrayList();
	private IShape mySourceShape = null;
	private IShape myDestShape = null;
	/// <summary>
	/// Maps each label shape to its inplace editor; attachLabel adds entries and removeLabel drops
	/// them.
	/// </summary>
	private Hashtable myShapeToInplace = new Hashtable();
	private IShape baseShape = null;

	#endregion

	#region IShape implementation

	public override void willChange()
	            {
		fireShapeWillChange(this,ShapeEventCategory);
	}
	#endregion

	#region LinkStyle
	private ILinkShapeStyle _linkStyle = null;
	public virtual ILinkShapeStyle LinkStyle
	        {
		get { return _linkStyle; }
		// The value must not be null, since the setter subscribes to its StyleChanged event and
		// refreshes once right away.
		set 
		{ 
			_linkStyle = value; 
			_linkStyle.StyleChanged += new StyleChangedHandler(styleChanged);
			styleChanged();
		}
	}//end LinkStyle


    #endregion


	public virtual bool setPropertyValue(string propertyName, string propertyValue)
	{
		// All four linkprops_ constants share this prefix, so any such name returns true even when
		// no case matches.
		if(propertyName.StartsWith("linkprops"))
		{//link properties changed;
			switch(propertyName)
			{
				case DiagramBasics.Shapes.Link.LinkShapeStyle.LINECOLOR:
					Style.ForegroundColor = Color.FromName(propertyValue); break;
				case DiagramBasics.Shapes.Link.LinkShapeStyle.STARTARROW:
					LinkStyle.setStartDecoration(propertyValue); break;
				case DiagramBasics.Shapes.Link.LinkShapeStyle.ENDARROW:
					LinkStyle.setEndDecoration(propertyValue); break;
				case DiagramBasics.Shapes.Link.LinkShapeStyle.LINESTYLE:
					// Any value other than the solid constant becomes DashStyle.Custom, which
					// LinkShapeStyle draws as a 12/6 dash pattern.
					LinkStyle.LineStyle = (propertyValue == DiagramBasics.Shapes.Link.LinkShapeStyle.LINESTYLE_SOLID)? DashStyle.Solid: DashStyle.Custom; break;
			}
			return true;
		}
		else
		{
			switch(propertyName)
			{
				// A non-blank URL turns the "@label" label blue; a blank or null URL restores its
				// default color.
				case "@url":
					bool isHyperlink = (propertyValue != null) && (propertyValue.Trim().Length > 0); 
					setHyperlink(isHyperlink);
					break;
			}
			// Runs for every name outside linkprops; updateConnection is empty here and only does
			// work where it is overridden.
			updateConnection();
			return false;
		}
	}

	public override IShapeInplace[] ShapeInplaces{
		get
		{
			IShapeInplace[] ret = new IShapeInplace[myShapeToInplace.Count];
			myShapeToInplace.Values.CopyTo(ret, 0); 
			return ret;
		}
	}

	public override IShapeInplace BaseShapeInplace{
		get
		{
			IShapeInplace baseInplace = null;
			if( (myShapeToInplace.Count > 0)
				&& (baseShape != null))
			{
				// A removed base shape stays the base until another inplace is registered,
				// so this lookup can then return null.
				baseInplace = (IShapeInplace) myShapeToInplace[baseShape];
			}
			return baseInplace;
		}
	}

	protected void addShapeInplace(IShape shape, IShapeInplace inplace)
	{
		// The first registered shape becomes the base; a later call replaces it only once the
		// base shape's inplace has been removed.
		if((baseShape == null) || !myShapeToInplace.ContainsKey(baseShape))
		{
			baseShape = shape;
		}
		myShapeToInplace[shape] = inplace;
	}

	#region IShapeContext implementation

	public override void dispose()
	{
		// Both end shapes must be set; after the parameterless constructor alone they are null and
		// this line throws.
		mySourceShape.ShapeChanged -= myShapeChangedHandler;
		myDestShape.ShapeChanged -= myShapeChangedHandler;
	}

	public override IList getOuterHandles()
	{
		ArrayList ret = new ArrayList(myPoints.Count);
		if(m_StartReroutable)
		{
			// There is one handle per point. The start and end handles get their own kinds while
			// reroutable and share kind 15 otherwise, and every interior point gets 14. A
			// two-point link yields only the two end handles.
			ret.Add( new LazyLinkHandle(this, 0, 12));
		}
		else
		{
			ret.Add( new LazyLinkHandle(this, 0, 15));
		}
		for(int i=1; i < myPoints.Count-1; i++)
		{
			ret.Add( new LazyLinkHandle(this, i, 14));
		}
		if(m_EndReroutable)
		{
			ret.Add( new LazyLinkHandle(this, myPoints.Count-1, 13));
		}
		else
		{
			ret.Add( new LazyLinkHandle(this, myPoints.Count-1, 15));
		}
		return ret;
	}

	public override Rectangle DisplayBox
	{
		get
		{
			// Decorations reach past the line, so their bounds are merged in. The start one is
			// measured from point 0 toward point 1, and the end one from the last point toward the
			// one before it, matching paintDecor.
			Rectangle box = Geom.Bounds(PointList);
			
			if(pointCount() > 1)
			{
				if(LinkStyle.StartDecoration != null)
				{
					Point p1 = (Point) PointList[0];
					Point p2 = (Point) PointList[1];
					box = Rectangle.Union(box, LinkStyle.StartDecoration.getBounds(p1,p2));
				}
				if(LinkStyle.EndDecoration != null)
				{
					Point p1 = (Point) PointList[pointCount() - 1];
					Point p2 = (Point) PointList[pointCount() - 2];
					box = Rectangle.Union(box, LinkStyle.EndDecoration.getBounds(p1,p2));
				}
			}
			return box;
		}
	}

	public override Rectangle PaintBox
	{
		get
		{
			Rectangle box = DisplayBox;
			// Adds a 4-unit margin on every side before labels are merged in, so a 10x10 box
			// becomes 18x18.
			box.Inflate(4,4);

			foreach(IShape label in LabelShapes)
			{
				box = Rectangle.Union(box, label.PaintBox);
			}
			return box;
		}
	}


	public override bool containsPoint(int x, int y)
	{
		for(int i = 0; i < myPoints.Count - 1; i++)
		{
			Point m = (Point) myPoints[i];
			Point n = (Point) myPoints[i+1];
			
			// A hit on any segment or on any label counts; labels are checked only after every
			// segment misses.
			if(Geom.LineContainsPoint(m, n, new Point(x,y)))
			{
				return true;
			}
		}
		foreach(TextShape label in LabelShapes)
		{
			if(label.containsPoint(x,y))
			{
				return true;
			}
		}
		return false;
	}	

	public override void moveBy(Point offset)
	{
	}

	#endregion

	#region ILinkShapeContext implementation

	public IList PointList
	{
		get { return myPoints; }
	}

	public IEnumerator PointListEnumerator
	{
		get { return myPoints.GetEnumerator(); }
	}

	public Point SourcePoint
	            {
		get
		{
			// Throws when the point list is empty.
			return (Point) myPoints[0];
		}

		set
		{
			willChange();
			// With an empty list the value is appended as index 0; otherwise it replaces the first
			// point.
			if(myPoints.Count == 0)
			{
				myPoints.Add(value);
			}
			else
			{
				myPoints[0] = value;
			}
			changed(3);
		}

	}

    public Point DestinationPoint
	{
		get
		{
			return (Point) myPoints[myPoints.Count-1];
		}

		set
		{
			willChange();
			// Below two points the value is appended. With one point it becomes index 1, but with
			// none it lands at index 0 and is then both source and destination.
			if(myPoints.Count < 2)
			{
				myPoints.Add(value);
			}
			else
			{
				myPoints[myPoints.Count-1] = value;
			}
			changed(3);
		}
	}

	public bool isValidConnection()
	{
		Point p1 = SourcePoint;
		Point p2 = DestinationPoint;
		
		// Valid only when each end point lies on the border of its own shape's display box.
		return isValidPoint(SourceShape.DisplayBox, p1.X, p1.Y) && isValidPoint(DestinationShape.DisplayBox, p2.X, p2.Y);
	}

	protected bool isValidPoint(Rectangle rect, int x, int y)
	{
		bool valid = false;
		// Both edges count as inclusive. For a box at (0,0) of size 10x10, (10,5) and (4,0) are
		// valid, while the inner (5,5) and the outside (11,5) are not.
		if ((rect.Left == x) || (rect.Right == x))
		{
			if ((rect.Top <= y) && (rect.Bottom >= y))
				valid = true;
		}
		else if ((rect.Top == y) || (rect.Bottom == y))
		{
			if ((rect.Left <= x) && (rect.Right >= x))
				valid = true;
		}
		return valid;
	}

	public virtual void addPoint(Point p)
	{
		willChange();
		myPoints.Add(p);
		// Fires with category 3, the category changed() checks before repositioning labels; the
		// other point edits below follow the same pattern.
		changed(3);
	}

    public virtual void setPointAt(Point p, int index)
	{
		willChange();
		myPoints[index] = p;
		changed(3);
	}

    public virtual void insertPointAt(Point p, int index)
	{
		willChange();
		myPoints.Insert(index, p);
		changed(3);
	}

	public virtual void removePointAt(int index)
	{
		willChange();
		myPoints.RemoveAt(index);
		changed(3);
	}

	public void removePoints()
	{
		willChange();
		myPoints.Clear();
		changed(3);
	}

	public virtual Point getPointAt(int index)
	{
		return (Point) myPoints[index];	
	}

	public int pointCount()
	{
		return myPoints.Count;
	}

	#endregion



	public virtual void updateConnection(){}

	protected virtual Point getConnectionPoint(IShape toShape, IShape fromShape)
	{
		// Only pairs of node shapes are resolved; any other pair yields Point.Empty.
		if ((toShape is INodeShape) && (fromShape is INodeShape))
			return getNodeConnectionPoint((INodeShape)toShape, (INodeShape)fromShape);
		return Point.Empty;
	}

	protected virtual Point getNodeConnectionPoint(INodeShape toShape, INodeShape fromShape)
	{
        Point p = Point.Empty;
		if (toShape != null)
		{
            Point refPoint = Point.Empty;
			// For a straight link the reference is the other shape's center. Otherwise it is the
			// nearest bend: point 1 when fromShape is the destination, and the second-to-last
			// point in every other case.
			if(pointCount() <= 2)
			{
                refPoint = Geom.RectangleCenter(fromShape.DisplayBox);
			}
			else if(fromShape == DestinationShape)
			{
				refPoint = getPointAt(1);
			}
			else
			{
				refPoint = getPointAt(pointCount()-2);
			}
			p = toShape.getConnectionPoint(refPoint);
		}
		return p;
	}

	public virtual int splitSegment(int x, int y)
	{
		int segment = findSegment(x, y);
		if(segment != -1)
		{
			insertPointAt(new Point(x, y), (segment+1));
		}
		// Returns the new point's index, or 0 when no segment is hit. For points A, B, C and a
		// click on B–C, segment 1 is found and the point is inserted at index 2.
		return (segment+1);
	}

	public virtual bool joinSegments(int x, int y)
	{
		// Only interior points are candidates, so the end points are never removed; the first
		// point closer than 3 units to (x, y) is deleted.
		for (int i = 1; i < myPoints.Count - 1; i++)
		{
			Point point = getPointAt(i);
			if (Geom.Length(x, y, point.X, point.Y) < 3)
			{
				removePointAt(i);
				return true;
			}
		}
		return false;
	}

	protected override void paintSelf(IDiagramGraphics g)
	{
		Point[] points = new Point[myPoints.Count];
		for(int i = 0; i< points.Length; i++)
		{
			points[i] = (Point) myPoints[i];	
		}
		// The line color lives in Style.ForegroundColor and is copied to the style's pen on each
		// paint, so LINECOLOR changes show on the next repaint.
		LinkStyle.Pen.Color = Style.ForegroundColor;
		g.DrawLines(LinkStyle.Pen,points);
		paintDecor(g);

		foreach(TextShape label in LabelShapes)
		{
			label.paint(g);
		}

	}

	/// <summary>
	/// Keyed by label position in ascending order; each value is a Hashtable from property name to
	/// label shape. removeLabel sets it to null when the last label goes, and attachLabel recreates
	/// it.
	/// </summary>
	private SortedList _labelMap = new SortedList();
	public IList LabelShapes
	{
		get
		{
			// Builds a fresh list on each call, ordered by position; within one position the order
			// follows the Hashtable and is unspecified.
			ArrayList arr = new ArrayList();
			if(_labelMap != null)
			{
				for(int i=0; i < _labelMap.Count; i++)
				{
					Hashtable hashtable = (Hashtable)_labelMap.GetByIndex(i);
					IDictionaryEnumerator key_enum = hashtable.GetEnumerator();

					while (key_enum.MoveNext())
					{
						TextShape label = (TextShape)key_enum.Value; 
						arr.Add(label);
					}
				}
			}
			return arr;
		}
	}//LabelShapes


	public virtual void updateLabelPositions()
	{
		if (_labelMap != null)
		{
            LinkLabelsPositioner.updateLabelPositions(_labelMap, this);
		}
	}

	protected virtual void paintDecor(IDiagramGraphics g)
	{
		// Needs at least two points. The start decoration gets the first point and then the
		// second; the end decoration gets the last point and then the one before it.
		if(LinkStyle.StartDecoration != null)
		{
			Point p1 = (Point) myPoints[0];
			Point p2 = (Point) myPoints[1];
			LinkStyle.StartDecoration.paint(g, p1, p2, Style.ForegroundColor);
		}
		if(LinkStyle.EndDecoration != null)
		{
			Point p1 = (Point) myPoints[myPoints.Count-2];
			Point p2 = (Point) myPoints[myPoints.Count-1];
			LinkStyle.EndDecoration.paint(g, p2, p1, Style.ForegroundColor);
		}
	}

	protected virtual void onParticipantChanged(IShape shape, int category)
	{
		willChange(); 
		// End-shape changes are forwarded by category. Categories 3 and 64 pass only while the
		// link is visible, and 128 takes precedence over 64.
		if(checkCategory(category, 3) && Visible)
		{
			updateEventCategory(3);
		}
		if(checkCategory(category, 128))
		{
			updateEventCategory(128);
		}
		else if(checkCategory(category, 64) && Visible)
		{
			updateEventCategory(64);
		}
		changed();
	}

	public IShape SourceShape
	{
		get{ return mySourceShape; }
		set
		{
			// The old shape is unsubscribed before switching, so the handler is never attached
			// twice; the new value must not be null.
			if(mySourceShape != null)
			{
				mySourceShape.ShapeChanged -= myShapeChangedHandler;
			}
			mySourceShape = value;
			mySourceShape.ShapeChanged += myShapeChangedHandler;
		}
	}
	
	public IShape DestinationShape
	{
		get{ return myDestShape; }
		set
		{
			if(myDestShape != null)
			{
				myDestShape.ShapeChanged -= myShapeChangedHandler;
			}
			myDestShape = value;
			myDestShape.ShapeChanged += myShapeChangedHandler;
		}
	}

	public override bool Visible
	{
		get
		{
			// The link counts as hidden whenever either end shape is hidden.
			return base.Visible && SourceShape.Visible && DestinationShape.Visible;
		}
	}

	protected int findSegment(int x, int y)
	{
		// Returns the index of the first segment containing the point, where segment i runs from
		// point i to point i+1, or -1 if none does.
		for(int i = 0; (i < myPoints.Count - 1); i++)
		{
			Point m = (Point) myPoints[i];
			Point n = (Point) myPoints[i+1];
			if (Geom.LineContainsPoint(m, n, new Point(x,y)))
			{
				return i;
			}
		}
		return -1;
	}

	public virtual void attachLabel(string propertyName, string propertyValue, int position)
	{
        // Each shorter overload passes nulls for the missing parts into the five-argument form.
        attachLabel(propertyName, propertyValue, position, null, null);
	}
	
	public virtual void attachLabel(string propertyName, string propertyValue, int position, IShapeInplace inplace)
	{
		attachLabel(propertyName, propertyValue, position, null, inplace);	
	}
	
	public virtual void attachLabel(string propertyName, string propertyValue, int position, ITextShape newLabelShape)
	{
		attachLabel(propertyName, propertyValue, position, newLabelShape, null);
	}	
	
	public virtual void attachLabel(string propertyName, string propertyValue, int position, ITextShape newLabelShape, IShapeInplace inplace)
	{
		willChange();

		string value = propertyValue;
		// A null or blank value removes the label at that position instead, and changed(3) still
		// fires.
		if((value == null) || (value.Trim().Length == 0))
		{
			removeLabel(propertyName, position);
		}
		else
		{
			if(_labelMap == null)
			{
				_labelMap = new SortedList();
			}
			Hashtable labels = _labelMap[position] as Hashtable;
			if(labels == null)
			{
				labels = new Hashtable();
				_labelMap[position] = labels;
			}

			ITextShape label = labels[propertyName] as ITextShape;
			// An existing label only has its text updated; a supplied newLabelShape is ignored in
			// that case.
			if(label != null)
			{
				label.Text = propertyValue;
			}
			else
			{
				
				if(newLabelShape == null)
				{
					// A default label copies the link's style and gets a transparent background.
					label = new TextShape();
					((IShape)label).Style.setDefaultStyle(Style, true);
					((IShape)label).Style.BackgroundColor = Color.Transparent;
				}
				else
				{
					label = newLabelShape;	
				}
				
				label.Text = value;
				labels[propertyName] = label;
			}

			// An inplace is bound only once per label, and the label must be an INodeShape for the
			// cast to succeed.
			if((inplace != null) && (myShapeToInplace[label] == null))
			{
				inplace.Shape = (INodeShape) label;
				addShapeInplace(label, inplace);
			}
		}			

		changed(3);
	}

	private void removeLabel(string propertyName, int position)
	{
		if(_labelMap == null)
		{
			return;
		}
		Hashtable labels = _labelMap[position] as Hashtable;
		if(labels == null)
		{
			return;
		}
		// The inplace entry is removed along with the label. Empty position buckets are dropped,
		// and then the whole map once it is empty, which the null checks elsewhere depend on.
		if(labels[propertyName] != null)
		{
			myShapeToInplace.Remove(labels[propertyName]);
		}
		labels.Remove(propertyName);
		if(labels.Count == 0)
		{
			_labelMap.Remove(position);
		}
		if(_labelMap.Count == 0)
		{
			_labelMap = null;
		}
	}

	

	public override void changed()
	{
		// Label positions need at least two points, so they are skipped for shorter links.
		if (checkCategory(ShapeEventCategory, 3) && pointCount() >= 2)
			updateLabelPositions();
		base.changed();
	}

	protected virtual void setHyperlink(bool isHyperlink)
	{
		// Only the first "@label" found in position order is recolored; nothing happens if there
		// is none.
		TextShape label = findLabel("@label");
		if (label != null)
		{
			if (isHyperlink)
				label.Style.ForegroundColor = Color.Blue;
			else
				label.Style.UseDefaultForeColor = true;
		}
	}
	
	private TextShape findLabel(string labelName)
	{
		if (_labelMap != null)
		{
			for (int index = 0; index < _labelMap.Count; index++)
			{
				Hashtable labels = (Hashtable) _labelMap.GetByIndex(index);
				TextShape label = labels[labelName] as TextShape;
				if (label != null)
					return label;
			}
		}
		return null;
	}
	#region Properties
	private bool m_StartReroutable = true;
	/// <summary>
	/// Write-only; getOuterHandles reads the backing field to pick the start handle kind. Defaults
	/// to true.
	/// </summary>
	public bool StartReroutable
	{
		set{ m_StartReroutable = value;}
	}
	private bool m_EndReroutable = true;
	public bool EndReroutable
	{
		set{ m_EndReroutable = value;}
	}
	#endregion
	}
}
