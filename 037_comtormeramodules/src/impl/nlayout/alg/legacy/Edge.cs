/*
 * Holds a routed link between two vertices for the layout: its end vertices (vertex1 and vertex2,
 * from EdgeBase), an ordered list of bend points, a list of icons, and flags for vertical,
 * directed, Y-link, group and selection. Points and icons added here are linked back to this edge
 * through setObject and setParent. The injection methods turn a side code (srcInject, dstInject)
 * and an offset into a coordinate on the vertex's rectangle. addToLinesManager and
 * removeFromLinesManager hand the polyline's segments and inner points to a LinesManager, and
 * removal rebuilds them from the current points rather than recalling what was added.
 */
using com.ms.vjsharp.cor;
using System.Drawing;
using System;
namespace com.tormera.modules.impl.nlayout.alg.legacy
{
	[JavaInterfaces("1;com/tormera/modules/impl/nlayout/alg/legacy/service/layout/LayoutLink;")]
	public class Edge : EdgeBase, com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutLink
	{
		/// <summary>Bends kept by a router at the source and destination ends, and the bend the user selected.</summary>
		public com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point srcFantom;
		public com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point dstFantom;
		private com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point selectedPoint;
		/// <summary>
		/// Opaque object stored and returned by setUserObject and getUserObject and never read by
		/// this class.
		/// </summary>
		private System.Object userOb;

		/// <summary>
		/// Distance of the source attachment from the vertex's left edge for up and down sides, or
		/// from its top edge for left and right sides.
		/// </summary>
		public int srcOffset;

		/// <summary>
		/// Source side code, one of EdgeBase's InjectLeft 1, InjectRight 2, InjectUp 3 or
		/// InjectDown 4. Any other value, including the default 0, makes the source injection
		/// getters throw.
		/// </summary>
		public int srcInject;

		public int way;

		public const int WayUnknown = - (1);

		public const int WayUp = 1;

		public const int WayDown = 2;

		public const int WayLeftUpConner = 3;

		public const int WayRightUpConner = 4;

		public const int WayLeftDownConner = 5;

		public const int WayRightDownConner = 6;

		public EdgesGroup myGroup;

		public bool srcChange;

		public bool dstChange;

		public int srcWas;

		public int dstWas;

		public const int Unknown = 0;

		public const int Vertical = 1;

		public const int Horizontal = 2;

		/// <summary>
		/// Set directly by setVertical or by setDirected with 1 or 2. getDirected reports 0
		/// whenever this is false.
		/// </summary>
		private bool m_isVerticalLink;

		/// <summary>
		/// Only read when m_isVerticalLink is true.
		/// </summary>
		private bool m_isDirected;

		/// <summary>
		/// Zero means ungrouped, and isGroupable tests exactly that.
		/// </summary>
		private int m_groupId;

		private bool m_isYLink;

		/// <summary>
		/// Ordered polyline points. addPoint, insertPointAt and setPointAt store null entries too
		/// and only skip the owner link for them.
		/// </summary>
		private java.util.Vector m_points;

		private java.util.Vector m_icons;

		private bool m_isSelected;

		/// <summary>
		/// Used only by ToString.
		/// </summary>
		public String myDebugName;

		[JavaFlags(17)]
		public void setFromNode(com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutNode from)
		{
			// The cast means a LayoutNode that is not a Vertex fails with an invalid cast.
			vertex1 = (Vertex)from;
		}

		[JavaFlags(17)]
		public void setToNode(com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutNode to)
		{
			vertex2 = (Vertex)to;
		}

		[JavaFlags(17)]
		public void setVertical(bool isInh)
		{
			m_isVerticalLink = isInh;
		}

		[JavaFlags(17)]
		public void setDirected(int directed)
		{
			// Code 0 clears the vertical flag but leaves m_isDirected unchanged, 1 gives an
			// undirected vertical link and 2 a directed one; any other value changes nothing.
			// getDirected maps 1 and 2 back but returns 0 for every non-vertical link.
			int directedKind = directed;
			if (directedKind.Equals(0))
			{
				m_isVerticalLink = false;
			}
			else if (directedKind.Equals(1))
			{
				m_isVerticalLink = true;
				m_isDirected = false;
			}
			else if (directedKind.Equals(2))
			{
				m_isVerticalLink = true;
				m_isDirected = true;
			}
		}

		[JavaFlags(17)]
		public void setYLink(bool isYLink)
		{
			m_isYLink = isYLink;
		}

		[JavaFlags(17)]
		public void setGroupId(int groupId)
		{
			m_groupId = groupId;
		}

		[JavaFlags(17)]
		public void addPoint(com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutPoint p)
		{
			// The point is appended before the null check. The cast then requires a geometry
			// Point, so other LayoutPoint types fail after being stored.
			m_points.addElement(p);
			if (p != null)
			{
				((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point)p).setObject(this);
			}
		}

		[JavaFlags(17)]
		public void addIcon(com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutIcon i)
		{
			// The icon is stored before setParent links it back, and the cast requires an Icon.
			m_icons.addElement(i);
			((Icon)i).setParent(this);
		}

		[JavaFlags(17)]
		public com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutNode getFromNode()
		{
			return (com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutNode)vertex1;
		}

		[JavaFlags(17)]
		public com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutNode getToNode()
		{
			return (com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutNode)vertex2;
		}

		[JavaFlags(17)]
		public bool isVertical()
		{
			return m_isVerticalLink;
		}

		[JavaFlags(17)]
		public int getDirected()
		{
			if (m_isVerticalLink == false)
				return 0;
			// A vertical link reports 2 when directed and 1 otherwise.
			return !m_isDirected ? 1 : 2;
		}

		[JavaFlags(17)]
		public bool isYLink()
		{
			return m_isYLink;
		}

		[JavaFlags(17)]
		public bool isGroupable()
		{
			int cond;
			if (m_groupId == 0)
			{
				cond = 0;
			}
			else
			{
				cond = 1;
			}
			return cond != 0;
		}

		[JavaFlags(17)]
		public int getGroupId()
		{
			return m_groupId;
		}

		[JavaFlags(17)]
		public int getPointCount()
		{
			return m_points.size();
		}

		[JavaFlags(17)]
		public com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutPoint getPoint(int i)
		{
			return (com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutPoint)m_points.elementAt(i);
		}

		[JavaFlags(17)]
		public int getIconCount()
		{
			return m_icons.size();
		}

		[JavaFlags(17)]
		public com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutIcon getIcon(int i)
		{
			return (com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutIcon)m_icons.elementAt(i);
		}

		[JavaFlags(17)]
		public void setSelected(bool f)
		{
			m_isSelected = f;
		}

		[JavaFlags(17)]
		public bool isSelected()
		{
			return m_isSelected;
		}

		[JavaFlags(17)]
		public void setSelectedPoint(com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutPoint p)
		{
			// The cast requires a geometry Point; null is kept as is.
			selectedPoint = (com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point)p;
		}

		[JavaFlags(17)]
		public com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutPoint getSelectedPoint()
		{
			return selectedPoint;
		}

		public virtual void setUserObject(System.Object obj)
		{
			userOb = obj;
		}

		public virtual System.Object getUserObject()
		{
			return userOb;
		}

		[JavaFlags(17)]
		public Vertex getFrom()
		{
			return vertex1;
		}

		[JavaFlags(17)]
		public Vertex getTo()
		{
			return vertex2;
		}

		[JavaFlags(17)]
		public void setFrom(Vertex from)
		{
			vertex1 = from;
		}

		[JavaFlags(17)]
		public void setTo(Vertex to)
		{
			vertex2 = to;
		}

		[JavaFlags(17)]
		public com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point getPointAt(int i)
		{
			return (com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point)m_points.elementAt(i);
		}

		[JavaFlags(17)]
		public Icon getIconAt(int i)
		{
			return (Icon)m_icons.elementAt(i);
		}

		[JavaFlags(17)]
		public void resetPoints()
		{
			// The removed points keep this edge as their owner, because nothing unlinks them.
			m_points.removeAllElements();
		}

		[JavaFlags(17)]
		public void insertPointAt(int i, com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point p)
		{
			// Vector takes the element first and the index second, the reverse of this method's
			// parameters.
			m_points.insertElementAt(p, i);
			if (p != null)
			{
				((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Element)p).setObject(this);
			}
		}

		[JavaFlags(17)]
		public void deletePointAt(int i)
		{
			m_points.removeElementAt(i);
		}

		[JavaFlags(17)]
		public void setPointAt(int i, com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point p)
		{
			// The point that is replaced keeps this edge as its owner.
			m_points.setElementAt(p, i);
			if (p != null)
			{
				((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Element)p).setObject(this);
			}
		}

		[JavaFlags(17)]
		public void resetIcons()
		{
			m_icons.removeAllElements();
		}

		[JavaFlags(17)]
		public void deleteIconAt(int i)
		{
			m_icons.removeElementAt(i);
		}

		[JavaFlags(17)]
		public com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point getSrcInjectionPoint()
		{
			// Up (3) and down (4) sides give a point on the top or bottom edge at left plus
			// srcOffset. Left (1) and right (2) sides give a point on the left or right edge at
			// top plus srcOffset. Example: vertex left 100, top 50, srcInject 3, srcOffset 20
			// gives (120, 50).
			int x, y;

			int side = srcInject;
			if (side.Equals(3) || side.Equals(4))
			{
				x = ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)vertex1).getLeft() + srcOffset;
				y = side.Equals(3) ? ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)vertex1).getTop() : ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)vertex1).getBottom();
			}
			else if (side.Equals(1) || side.Equals(2))
			{
				x = side.Equals(1) ? ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)vertex1).getLeft() : ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)vertex1).getRight();
				y = ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)vertex1).getTop() + srcOffset;
			}
			else
			{
				// InjectUnknown -1 and the unset value 0 both end here.
				throw new java.lang.RuntimeException("EDG001");
			}

			return new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point(x, y, this);
		}

		[JavaFlags(17)]
		public com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point getInjectionPoint(bool srcFlag)
		{
			Vertex vertex;
			int offset, x, y;
			int inject;

			// Uses the same side rule as getSrcInjectionPoint and EdgeBase.getDstInjectionPoint,
			// reading the source fields when srcFlag is true and the destination fields otherwise.
			vertex = !srcFlag ? vertex2 : vertex1;
			offset = !srcFlag ? dstOffset : srcOffset;
			inject = !srcFlag ? dstInject : srcInject;

			int side = inject;
			if (side.Equals(3) || side.Equals(4))
			{
				x = ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)vertex).getLeft() + offset;
				y = side.Equals(3) ? ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)vertex).getTop() : ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)vertex).getBottom();
			}
			else if (side.Equals(1) || side.Equals(2))
			{
				x = side.Equals(1) ? ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)vertex).getLeft() : ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)vertex).getRight();
				y = ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)vertex).getTop() + offset;
			}
			else
			{
				throw new java.lang.RuntimeException("EDG002");
			}

			return new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point(x, y, this);
		}

		[JavaFlags(17)]
		public int getSrcInjectionX()
		{
			// Computes only the x of getSrcInjectionPoint, with no Point allocated, so the two
			// must change together.
			int side = srcInject;
			if (side.Equals(3) || side.Equals(4))
			{
				return ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)vertex1).getLeft() + srcOffset;
			}
			else if (side.Equals(1))
			{
				return ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)vertex1).getLeft();
			}
			else if (side.Equals(2))
			{
				return ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)vertex1).getRight();
			}
			else
			{
				throw new java.lang.RuntimeException("EDG003");
			}
		}

		[JavaFlags(17)]
		public int getSrcInjectionY()
		{
			// Computes only the y of getSrcInjectionPoint: the top or bottom edge for sides 3 and
			// 4, and top plus srcOffset for sides 1 and 2.
			int side = srcInject;
			if (side.Equals(3))
			{
				return ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)vertex1).getTop();
			}
			else if (side.Equals(4))
			{
				return ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)vertex1).getBottom();
			}
			else if (side.Equals(1) || side.Equals(2))
			{
				return ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)vertex1).getTop() + srcOffset;
			}
			else
			{
				throw new java.lang.RuntimeException("EDG004");
			}
		}

		[JavaFlags(17)]
		public int getInjectionX(bool srcFlag)
		{
			Vertex vertex;
			int inject;
			vertex = !srcFlag ? vertex2 : vertex1;
			inject = !srcFlag ? dstInject : srcInject;
			// Computes the x of getInjectionPoint for the chosen end, and the offset follows the
			// same srcFlag choice.
			int side = inject;
			if (side.Equals(3) || side.Equals(4))
			{
				return ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)vertex).getLeft() + (!srcFlag ? dstOffset : srcOffset);
			}
			else if (side.Equals(1))
			{
				return ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)vertex).getLeft();
			}
			else if (side.Equals(2))
			{
				return ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)vertex).getRight();
			}
			else
			{
				throw new java.lang.RuntimeException("EDG005");
			}
		}

		[JavaFlags(17)]
		public int getInjectionY(bool srcFlag)
		{
			Vertex vertex;
			int inject;
			vertex = !srcFlag ? vertex2 : vertex1;
			inject = !srcFlag ? dstInject : srcInject;
			// Computes the y of getInjectionPoint for the chosen end.
			int side = inject;
			if (side.Equals(3))
			{
				return ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)vertex).getTop();
			}
			else if (side.Equals(4))
			{
				return ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)vertex).getBottom();
			}
			else if (side.Equals(1) || side.Equals(2))
			{
				return ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)vertex).getTop() + (!srcFlag ? dstOffset : srcOffset);
			}
			else
			{
				throw new java.lang.RuntimeException("EDG006");
			}
		}

		[JavaFlags(17)]
		public void addToLinesManager(com.tormera.modules.impl.nlayout.alg.legacy.geometry.LinesManager linesManager)
		{
			// With n points this adds n-1 segments and the n-2 inner points, because index 0 is
			// skipped and the last point never becomes p1. For 3 points it adds point 1 and
			// segments 0–1 and 1–2. Zero or one point adds nothing.
			int count = getPointCount();
			for (int i = 0; i < count - 1; i++)
			{
				com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point p1, p2;
				//  first and last points have special treatment
				//  they are added by next edge connected to vertex
				p1 = getPointAt(i);
				p2 = getPointAt(i + 1);
				if (i != 0)
				{
					linesManager.add(p1);
				}
				// Each segment is a new Line owned by this edge and built from the current
				// coordinates, so later point moves do not reach it.
				com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line line = new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line(p1.x, p1.y, p2.x, p2.y, this);
				linesManager.add(line);
			}
		}

		[JavaFlags(17)]
		public void removeFromLinesManager(com.tormera.modules.impl.nlayout.alg.legacy.geometry.LinesManager linesManager)
		{
			// Rebuilds the segments from the current points, with the same order and skips as
			// addToLinesManager.
			int count = getPointCount();
			for (int i = 0; i < count - 1; i++)
			{
				com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point p1, p2;
				//  first and last points have special treatment
				//  they are removed by next edge connected to vertex
				p1 = getPointAt(i);
				p2 = getPointAt(i + 1);
				if (i != 0)
				{
					linesManager.remove(p1);
				}
				com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line line = new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line(p1.x, p1.y, p2.x, p2.y, this);
				linesManager.remove(line);
			}
		}

		public override String ToString()
		{
			return new java.lang.StringBuffer().append("edge ").append(myDebugName).ToString();
		}

		public Edge()
		{
			// The lists start empty. Vertices stay null and side codes stay 0, so the injection
			// getters throw until srcInject and dstInject are set to 1–4.
			m_isVerticalLink = false;
			m_isDirected = false;
			m_groupId = 0;
			m_isYLink = false;
			m_points = new java.util.Vector();
			m_icons = new java.util.Vector();
			m_isSelected = false;
			selectedPoint = null;
			myDebugName = "";
		}
	}
}
