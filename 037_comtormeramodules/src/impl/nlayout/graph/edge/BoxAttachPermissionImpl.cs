/*
 * Records, for each of four box sides keyed by a side code, where edges may attach, and turns
 * those records into absolute segments for a given rectangle. The permissions map holds one of
 * three states per side: a null value means the whole side is open, an empty list means the side
 * is closed, and a non-empty list holds relative intervals between 0 and 1 that are the only open
 * parts. setSideAvailability and addAttachIntervalToSide move a side between these states.
 * getSideLineSegments and getSidePlaneSegments scale the stored intervals by the rectangle's
 * height or width, and fall back to the whole side when the value is null.
 */
#pragma warning disable 108,162
using System;

namespace com.tormera.modules.impl.nlayout.graph.edge
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/graph/edge/BoxAttachPermission;")]
	public class BoxAttachPermissionImpl : com.tormera.modules.nlayout.graph.edge.BoxAttachPermission
	{
		/// <summary>
		/// Side codes used as map keys by initSidePermissions and isBoxWhollyAvailable, and
		/// compared against the incoming side number when building segments.
		/// </summary>
		private const sbyte SIDE_TOP = 12;
		private const sbyte SIDE_RIGHT = 14;
		private const sbyte SIDE_BOTTOM = 16;
		private const sbyte SIDE_LEFT = 18;
		/// <summary>
		/// Keys are java.lang.Byte side codes and values are null or ArrayLists of LineSegment.
		/// Each lookup builds a new Byte, so finding an entry depends on Byte value equality.
		/// </summary>
		private java.util.HashMap permissions;
		public BoxAttachPermissionImpl()
		{
			// The default state leaves all four sides wholly open.
			permissions = new java.util.HashMap();
			initSidePermissions();
		}
		public BoxAttachPermissionImpl(java.util.HashMap sidePermissions)
		{
			permissions = new java.util.HashMap();
			if (sidePermissions == null)
			{
				initSidePermissions();
				return ;
			}
			// The caller's map is kept by reference, not copied, so later changes through this
			// object also show in that map; getCopy passes a freshly built map for this reason.
			permissions = sidePermissions;
			return ;
		}
		private void initSidePermissions()
		{
			// Every side gets a key even when open, because getSidesAvailableToAttach and ToString
			// walk only the keys present.
			permissions.put(new java.lang.Byte(SIDE_LEFT), null);
			permissions.put(new java.lang.Byte(SIDE_TOP), null);
			permissions.put(new java.lang.Byte(SIDE_RIGHT), null);
			permissions.put(new java.lang.Byte(SIDE_BOTTOM), null);
		}
		public virtual com.tormera.modules.nlayout.graph.edge.BoxAttachPermission getCopy()
		{
			// Builds a deep copy: each interval is copied through LineSegment.getCopy, so editing
			// the copy's intervals leaves this object unchanged.
			java.util.HashMap copiedPermissions = new java.util.HashMap();
			java.util.Iterator sides = com.tormera.modules.nlayout.geometry.BoxInfo.getSidesIterator();
			while (sides.hasNext())
			{
				java.lang.Byte side = (java.lang.Byte)sides.next();
				// A null result keeps a side wholly open, and an empty list copies to an empty
				// list, so the closed state is kept too.
				copiedPermissions.put(side, copyAttachIntervals(side.byteValue()));
			}
			return new com.tormera.modules.impl.nlayout.graph.edge.BoxAttachPermissionImpl(copiedPermissions);
		}
		private java.util.ArrayList copyAttachIntervals(sbyte sideNo)
		{
			if (!com.tormera.modules.nlayout.geometry.BoxInfo.sideIsValid(sideNo))
			{
				return null;
			}
			java.util.ArrayList intervals = (java.util.ArrayList)permissions.get(new java.lang.Byte(sideNo));
			if (intervals == null)
			{
				return null;
			}
			java.util.ArrayList copies = new java.util.ArrayList();
			for (int index = 0; index < intervals.size(); index++)
			{
				copies.add(((com.tormera.modules.nlayout.geometry.LineSegment)intervals.get(index)).getCopy());
			}
			return copies;
		}
		public virtual bool setSideAvailability(sbyte sideNo, bool available)
		{
			if (!com.tormera.modules.nlayout.geometry.BoxInfo.sideIsValid(sideNo))
			{
				return false;
			}
			if (available)
			{
				// Both branches throw away any stored intervals: true resets the side to wholly
				// open, false stores an empty list that marks it closed.
				permissions.put(new java.lang.Byte(sideNo), null);
			}
			else
			{
				permissions.put(new java.lang.Byte(sideNo), new java.util.ArrayList());
			}
			return true;
		}
		public virtual bool isSideWhollyAvailable(sbyte sideNo)
		{
			if (!com.tormera.modules.nlayout.geometry.BoxInfo.sideIsValid(sideNo))
			{
				return false;
			}
			// A side with intervals counts as not wholly available, even if one interval spans 0
			// to 1.
			if (permissions.get(new java.lang.Byte(sideNo)) != null)
			{
				return false;
			}
			return true;
		}
		public virtual bool isBoxWhollyAvailable()
		{
			if (!this.isSideWhollyAvailable(SIDE_LEFT) || !this.isSideWhollyAvailable(SIDE_TOP) || !this.isSideWhollyAvailable(SIDE_RIGHT) || !this.isSideWhollyAvailable(SIDE_BOTTOM))
			{
				return false;
			}
			return true;
		}
		public virtual bool isSideWhollyDepricated(sbyte sideNo)
		{
			if (!com.tormera.modules.nlayout.geometry.BoxInfo.sideIsValid(sideNo))
			{
				// An invalid side number is reported as wholly deprecated.
				return true;
			}
			java.util.ArrayList intervals = (java.util.ArrayList)permissions.get(new java.lang.Byte(sideNo));
			// Only an empty list means closed; null means wholly open and a non-empty list means
			// partly open.
			if (intervals != null && intervals.size() == 0)
			{
				return true;
			}
			return false;
		}
		public virtual bool addAttachIntervalToSide(sbyte sideNo, com.tormera.modules.nlayout.geometry.LineSegment newSegment)
		{
			if (!com.tormera.modules.nlayout.geometry.BoxInfo.sideIsValid(sideNo))
			{
				return false;
			}
			// Both endpoints must be relative positions in the range 0 to 1, inclusive.
			if (newSegment == null || !isRelativePosition(newSegment.getMin()) || !isRelativePosition(newSegment.getMax()))
			{
				return false;
			}
			java.util.ArrayList intervals = (java.util.ArrayList)permissions.get(new java.lang.Byte(sideNo));
			// On a wholly open side the first interval narrows the side to just that interval; on
			// a closed side (empty list) it reopens that part.
			if (intervals == null)
			{
				intervals = new java.util.ArrayList();
				permissions.put(new java.lang.Byte(sideNo), intervals);
			}
			// Repeated or overlapping intervals are stored as given.
			return intervals.add(newSegment);
		}
		private bool isRelativePosition(float position)
		{
			if (position >= 0.0F && position <= 1.0F)
			{
				return true;
			}
			return false;
		}
		public virtual java.util.ArrayList getAttachIntervals(sbyte sideNo)
		{
			if (!com.tormera.modules.nlayout.geometry.BoxInfo.sideIsValid(sideNo))
			{
				return null;
			}
			// Returns the stored list itself, so a caller that changes it changes this permission.
			return (java.util.ArrayList)permissions.get(new java.lang.Byte(sideNo));
		}
		private com.tormera.modules.nlayout.geometry.LineSegment getIntervalLineSegment(java.awt.Rectangle rect, sbyte sideNo, com.tormera.modules.nlayout.geometry.LineSegment interval)
		{
			if (rect == null || interval == null)
			{
				return null;
			}
			com.tormera.modules.nlayout.geometry.LineSegment segment = null;
			// Left and right sides run along y, so the interval scales the height. For example,
			// y=10, height=50 and interval 0.2 to 0.6 give 20 to 40. Any other side code returns
			// null.
			if (sideNo == SIDE_LEFT || sideNo == SIDE_RIGHT)
			{
				segment = new com.tormera.modules.nlayout.geometry.LineSegment((float)(rect.y + com.ms.vjsharp.util.Utilities.floatToInt(rect.height * interval.getMin())), (float)(rect.y + com.ms.vjsharp.util.Utilities.floatToInt(rect.height * interval.getMax())));
			}
			else if (sideNo == SIDE_TOP || sideNo == SIDE_BOTTOM)
			{
				segment = new com.tormera.modules.nlayout.geometry.LineSegment((float)(rect.x + com.ms.vjsharp.util.Utilities.floatToInt(rect.width * interval.getMin())), (float)(rect.x + com.ms.vjsharp.util.Utilities.floatToInt(rect.width * interval.getMax())));
			}
			return segment;
		}
		public virtual java.util.ArrayList getSideLineSegments(java.awt.Rectangle rect, sbyte sideNo)
		{
			if (rect == null || !com.tormera.modules.nlayout.geometry.BoxInfo.sideIsValid(sideNo))
			{
				return null;
			}
			java.util.ArrayList intervals = getAttachIntervals(sideNo);
			java.util.ArrayList segments = new java.util.ArrayList();
			// A null value yields the whole side from BoxInfo.getSideLine. An empty list yields an
			// empty result, and intervals with no segment are skipped.
			if (intervals == null)
			{
				com.tormera.modules.nlayout.geometry.LineSegment wholeSide = com.tormera.modules.nlayout.geometry.BoxInfo.getSideLine(rect, sideNo);
				segments.add(wholeSide);
			}
			else
			{
				com.tormera.modules.nlayout.geometry.LineSegment segment;
				java.util.Iterator iterator = ((java.util.AbstractList)intervals).iterator();
				while (iterator.hasNext())
				{
					segment = getIntervalLineSegment(rect, sideNo, (com.tormera.modules.nlayout.geometry.LineSegment)iterator.next());
					if (segment != null)
					{
						segments.add(segment);
					}
				}
			}
			return segments;
		}
		private com.tormera.modules.nlayout.geometry.PlaneSegment getIntervalPlaneSegment(java.awt.Rectangle rect, sbyte sideNo, com.tormera.modules.nlayout.geometry.LineSegment interval)
		{
			if (rect == null || interval == null)
			{
				return null;
			}
			com.tormera.modules.nlayout.geometry.PlaneSegment segment = null;
			float min = interval.getMin();
			float max = interval.getMax();
			switch (sideNo)
			{
				// Each side fixes one coordinate at a rectangle edge and scales the other. For
				// example, for the bottom side of x=0, y=0, width=100, height=40, the interval
				// 0.25 to 0.5 gives (25,40) to (50,40).
				case SIDE_LEFT:
					segment = new com.tormera.modules.nlayout.geometry.PlaneSegment(new java.awt.Point(rect.x, rect.y + com.ms.vjsharp.util.Utilities.floatToInt(rect.height * min)), new java.awt.Point(rect.x, rect.y + com.ms.vjsharp.util.Utilities.floatToInt(rect.height * max)));
					break;
				case SIDE_TOP:
					segment = new com.tormera.modules.nlayout.geometry.PlaneSegment(new java.awt.Point(rect.x + com.ms.vjsharp.util.Utilities.floatToInt(rect.width * min), rect.y), new java.awt.Point(rect.x + com.ms.vjsharp.util.Utilities.floatToInt(rect.width * max), rect.y));
					break;
				case SIDE_RIGHT:
				{
					java.awt.Point start = new java.awt.Point(rect.x + rect.width, rect.y + com.ms.vjsharp.util.Utilities.floatToInt(rect.height * min));
					java.awt.Point end = new java.awt.Point(rect.x + rect.width, rect.y + com.ms.vjsharp.util.Utilities.floatToInt(rect.height * max));
					segment = new com.tormera.modules.nlayout.geometry.PlaneSegment(start, end);
					break;
				}
				case SIDE_BOTTOM:
				{
					java.awt.Point start = new java.awt.Point(rect.x + com.ms.vjsharp.util.Utilities.floatToInt(rect.width * min), rect.y + rect.height);
					java.awt.Point end = new java.awt.Point(rect.x + com.ms.vjsharp.util.Utilities.floatToInt(rect.width * max), rect.y + rect.height);
					segment = new com.tormera.modules.nlayout.geometry.PlaneSegment(start, end);
					break;
				}
			}
			return segment;
		}
		public virtual java.util.ArrayList getSidePlaneSegments(java.awt.Rectangle rect, sbyte sideNo)
		{
			if (rect == null || !com.tormera.modules.nlayout.geometry.BoxInfo.sideIsValid(sideNo))
			{
				return null;
			}
			java.util.ArrayList intervals = getAttachIntervals(sideNo);
			java.util.ArrayList segments = new java.util.ArrayList();
			// Follows the same null, empty and skip rules as getSideLineSegments, but builds
			// two-point plane segments.
			if (intervals == null)
			{
				com.tormera.modules.nlayout.geometry.PlaneSegment wholeSide = com.tormera.modules.nlayout.geometry.BoxInfo.getSide(rect, sideNo);
				segments.add(wholeSide);
			}
			else
			{
				com.tormera.modules.nlayout.geometry.PlaneSegment segment;
				java.util.Iterator iterator = ((java.util.AbstractList)intervals).iterator();
				while (iterator.hasNext())
				{
					segment = getIntervalPlaneSegment(rect, sideNo, (com.tormera.modules.nlayout.geometry.LineSegment)iterator.next());
					if (segment != null)
					{
						segments.add(segment);
					}
				}
			}
			return segments;
		}
		public virtual java.util.ArrayList getSidesAvailableToAttach()
		{
			java.util.ArrayList availableSides = new java.util.ArrayList();
			java.util.ArrayList intervals = null;
			// The result follows HashMap key order, which is unspecified, and holds the map's own
			// key objects.
			java.util.Iterator sides = permissions.keySet().iterator();
			while (sides.hasNext())
			{
				object side = sides.next();
				intervals = (java.util.ArrayList)permissions.get(side);
				// A side is excluded only when closed by an empty list; wholly and partly open
				// sides are both listed.
				if (intervals == null || intervals.size() != 0)
				{
					availableSides.add(side);
				}
			}
			return availableSides;
		}
		public override string ToString()
		{
			java.lang.StringBuffer buffer = new java.lang.StringBuffer("BoxAttachPermission: ");
			java.util.Iterator sides = permissions.keySet().iterator();
			while (sides.hasNext())
			{
				object side = sides.next();
				buffer.append("\n\t");
				buffer.append(com.tormera.modules.nlayout.geometry.BoxInfo.getSideName(((java.lang.Byte)side).byteValue()));
				buffer.append(" : ");
				// Each side's value is appended as the map holds it: null for a wholly open side,
				// otherwise the list of intervals.
				buffer.append(permissions.get(side));
			}
			buffer.append("\n");
			return buffer.ToString();
		}
	}
}
