/*
 * Base for edge routers. Its subclasses implement doLayout, layoutEdgeWithSelectedPoint and
 * changeInjections. The base supplies shared routines for them: registering edges as obstacles,
 * recomputing ends flagged by srcChange or dstChange, drawing self-loops, cutting routes that
 * re-enter an endpoint or cross themselves, and copying self-link shapes from GraphLink user
 * objects. The LinesManager is the one owned by the calling layouter. The InjectionsAssigner is
 * built with the same transpose flag. myEdges starts null and must be set before any routine that
 * walks it runs.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace com.tormera.modules.impl.nlayout.alg.legacy.semiauto
{
	public abstract partial class LinksLayouter
	{
		public Vertex[] myVertices;
		public Optioner myOptioner;
		public com.tormera.modules.impl.nlayout.alg.legacy.geometry.LinesManager myLinesManager;
		public bool myTransponateFlag;
		public InjectionsAssigner myInjectionsAssigner;
		public Edge[] myEdges;

		public LinksLayouter(Optioner optioner, com.tormera.modules.impl.nlayout.alg.legacy.geometry.LinesManager linesManager, bool transponate)
		{
			myVertices = null;
			myEdges = null;
			myOptioner = optioner;
			myLinesManager = linesManager;
			myTransponateFlag = transponate;
			myInjectionsAssigner = new InjectionsAssigner(myOptioner, myTransponateFlag);
		}

		/// <summary>
		/// Each edge not yet processed becomes an obstacle and is marked processed. For such an
		/// edge that is also selected, icons already registered are withdrawn, unprocessed and
		/// reselected so they are placed again along the new route.
		/// </summary>
		[JavaFlags(20)]
		public void addToLinesManager()
		{
			for (int edgeIndex = 0; edgeIndex < myEdges.Length; edgeIndex++)
			{
				Edge edge = myEdges[edgeIndex];
				if (edge.isProcessed())
				{
					continue;
				}
				edge.addToLinesManager(myLinesManager);
				((EdgeBase) edge).process();
				if (edge.isSelected())
				{
					for (int iconIndex = 0; iconIndex < edge.getIconCount(); iconIndex++)
					{
						Icon icon = edge.getIconAt(iconIndex);
						if (icon.isProcessed())
						{
							myLinesManager.remove(icon);
							icon.unprocess();
							icon.setSelected(true);
						}
					}
				}
			}
		}

		public abstract void changeInjections(Edge e);

		/// <summary>Routes the affected edges between the given vertices.</summary>
		public abstract void doLayout(Vertex[] vertices, Edge[] edges);

		/// <summary>Routes an edge whose selected point the user moved, keeping that point.</summary>
		public abstract void layoutEdgeWithSelectedPoint(Edge edge, Vertex[] vertices, Edge[] edges);

		[JavaFlags(20)]
		public void makeInjections()
		{
			// Both change flags are cleared after each selected edge, so a later call skips it
			// until something sets them again.
			for (int edgeIndex = 0; edgeIndex < myEdges.Length; edgeIndex++)
			{
				Edge edge = myEdges[edgeIndex];
				if (edge.isSelected())
				{
					makeInjections(edge);
					edge.srcChange = false;
					edge.dstChange = false;
				}
			}
		}

		[JavaFlags(20)]
		public void makeInjections(Edge edge)
		{
			// Nothing happens when neither end changed. Self-loops are redrawn as a whole, and
			// other edges go to the subclass's changeInjections.
			if (!edge.srcChange && !edge.dstChange)
			{
				return;
			}
			if (edge.vertex1 == edge.vertex2)
			{
				rerouteSelfConnect(edge);
			}
			else
			{
				changeInjections(edge);
			}
		}

		/// <summary>
		/// Y-links get the bracket shape and a fitting five-point loop is kept. Any other self-loop
		/// becomes five points, with loopX = 2·target.x − source.x + space and loopY = 2·source.y −
		/// target.y + space. Source (10,0), target (20,10) and space 5 give (10,0), (10,−5),
		/// (35,−5), (35,10), (20,10).
		/// </summary>
		[JavaFlags(20)]
		public void rerouteSelfConnect(Edge e)
		{
			if (e.isYLink())
			{
				rerouteSelfConnectYLink(e);
				return;
			}
			if (keepSelfLinkCustomSize(e))
			{
				return;
			}
			com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point source = e.getSrcInjectionPoint();
			com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point target = ((EdgeBase) e).getDstInjectionPoint();
			int loopX = 2 * target.x - source.x + myOptioner.nRectanglesSpace;
			int loopY = 2 * source.y - target.y + myOptioner.nRectanglesSpace;
			com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point corner = new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point(loopX, loopY);
			com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point sourceBend = new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point(source.x, loopY);
			com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point targetBend = new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point(loopX, target.y);
			e.resetPoints();
			e.addPoint(source);
			e.addPoint(sourceBend);
			e.addPoint(corner);
			e.addPoint(targetBend);
			e.addPoint(target);
		}

		/// <summary>
		/// A self-link that already runs as a five-point loop from the source to the destination
		/// injection point keeps the size it was given.
		/// </summary>
		[JavaFlags(20)]
		public bool keepSelfLinkCustomSize(Edge e)
		{
			if (e.getPointCount() != 5)
			{
				return false;
			}
			com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point source = e.getSrcInjectionPoint();
			com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point target = ((EdgeBase) e).getDstInjectionPoint();
			com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point first = e.getPointAt(0);
			com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point last = e.getPointAt(4);
			// Coordinates are compared, not object identity.
			return first.x == source.x && first.y == source.y && last.x == target.x && last.y == target.y;
		}

		/// <summary>
		/// The bends are copies of the injection points, each pushed by selfConnectYLinkSize along
		/// x, or along y when transposed, giving a four-point bracket. Changing the copies leaves
		/// the injection points as they were.
		/// </summary>
		[JavaFlags(20)]
		public void rerouteSelfConnectYLink(Edge e)
		{
			com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point source = e.getSrcInjectionPoint();
			com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point target = ((EdgeBase) e).getDstInjectionPoint();
			com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point sourceBend = (com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point) ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Element) source).MemberwiseClone();
			com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point targetBend = (com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point) ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Element) target).MemberwiseClone();
			if (!myTransponateFlag)
			{
				sourceBend.x = sourceBend.x + myOptioner.selfConnectYLinkSize;
				targetBend.x = targetBend.x + myOptioner.selfConnectYLinkSize;
			}
			else
			{
				sourceBend.y = sourceBend.y + myOptioner.selfConnectYLinkSize;
				targetBend.y = targetBend.y + myOptioner.selfConnectYLinkSize;
			}
			e.resetPoints();
			e.addPoint(source);
			e.addPoint(sourceBend);
			e.addPoint(targetBend);
			e.addPoint(target);
		}

		/// <summary>
		/// For each selected edge, three passes repeat until none changes the route. Returns true
		/// if any route changed.
		/// </summary>
		[JavaFlags(20)]
		public bool removeCycles()
		{
			bool anyChanged = false;
			for (int edgeIndex = 0; edgeIndex < myEdges.Length; edgeIndex++)
			{
				Edge edge = myEdges[edgeIndex];
				if (!edge.isSelected())
				{
					continue;
				}
				Vertex source = edge.vertex1;
				Vertex target = edge.vertex2;
				bool modified = true;
				while (modified)
				{
					modified = false;
					int count = edge.getPointCount();
					for (int h = 1; h < count; h++)
					{
						com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point current = edge.getPointAt(h);
						com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point previous = edge.getPointAt(h - 1);
						// Forward pass: the first segment that crosses the target vertex cuts the
						// route there and sets dstChange.
						com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point cross = com.tormera.modules.impl.nlayout.alg.legacy.geometry.Geometer.calculateCrossPoint(previous, current, target);
						if (cross != null)
						{
							// A crossing at the route's own end point on the vertex is expected
							// and is skipped.
							if (h == count - 1 && cross.x == current.x && cross.y == current.y || h == 1 && cross.x == previous.x && cross.y == previous.y)
							{
								continue;
							}
							// For a vertex limited to its long sides, a crossing exactly on one of
							// its side lines is skipped.
							if (target.myLongSideOnly && (cross.x == target.getLeft() || cross.x == target.getRight() || cross.y == target.getTop() || cross.y == target.getBottom()))
							{
								continue;
							}
							// A cut that would remove the user-moved point is skipped.
							bool locked = false;
							if (edge.getSelectedPoint() != null)
							{
								for (int l = h; l < count; l++)
								{
									if (edge.getPointAt(l) == edge.getSelectedPoint())
									{
										locked = true;
										break;
									}
								}
							}
							if (locked)
							{
								continue;
							}
							// Points after h are deleted and point h becomes the crossing. With 5
							// points and h = 2, points 3 and 4 go, leaving 3 points that end on
							// the vertex.
							for (int m = h + 1; m < count; m++)
							{
								edge.deletePointAt(h + 1);
							}
							edge.setPointAt(h, cross);
							edge.dstChange = true;
							modified = true;
							break;
						}
					}
					count = edge.getPointCount();
					// Backward pass, the mirror of the forward one for the source vertex. Points
					// 0..n−1 are deleted and the old point n becomes the crossing; srcChange is
					// set.
					for (int n = count - 2; n >= 0; n += -1)
					{
						com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point current = edge.getPointAt(n);
						com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point next = edge.getPointAt(n + 1);
						com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point cross = com.tormera.modules.impl.nlayout.alg.legacy.geometry.Geometer.calculateCrossPoint(next, current, source);
						if (cross != null)
						{
							if (n == 0 && cross.x == current.x && cross.y == current.y || n == count - 2 && cross.x == next.x && cross.y == next.y)
							{
								continue;
							}
							if (source.myLongSideOnly && (cross.x == source.getLeft() || cross.x == source.getRight() || cross.y == source.getTop() || cross.y == source.getBottom()))
							{
								continue;
							}
							bool locked = false;
							if (edge.getSelectedPoint() != null)
							{
								for (int s = 0; s <= n; s++)
								{
									if (edge.getPointAt(s) == edge.getSelectedPoint())
									{
										locked = true;
										break;
									}
								}
							}
							if (locked)
							{
								continue;
							}
							for (int v = 0; v < n; v++)
							{
								edge.deletePointAt(0);
							}
							edge.setPointAt(0, cross);
							edge.srcChange = true;
							modified = true;
							break;
						}
					}
					count = edge.getPointCount();
					bool crossed = false;
					// Self-crossing pass over non-adjacent segments w and x. Segments 0–1 and 3–4
					// crossing at C delete points 1–3 and insert C, leaving P0, C, P4. Only one
					// cut is made per round. A locked pair ends only the inner loop.
					for (int w = 0; w < count - 3 && !crossed; w++)
					{
						for (int x = w + 2; x < count - 1 && !crossed; x++)
						{
							com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point firstStart = edge.getPointAt(w);
							com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point firstEnd = edge.getPointAt(w + 1);
							com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point secondStart = edge.getPointAt(x);
							com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point secondEnd = edge.getPointAt(x + 1);
							com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point cross = com.tormera.modules.impl.nlayout.alg.legacy.geometry.Geometer.calculateCrossPoint(firstStart.x, firstStart.y, firstEnd.x, firstEnd.y, secondStart.x, secondStart.y, secondEnd.x, secondEnd.y);
							if (cross != null)
							{
								bool locked = false;
								if (edge.getSelectedPoint() != null)
								{
									for (int dt = w + 1; dt <= x; dt++)
									{
										if (edge.getPointAt(dt) == edge.getSelectedPoint())
										{
											locked = true;
											break;
										}
									}
								}
								if (locked)
								{
									break;
								}
								for (int dx = w + 1; dx <= x; dx++)
								{
									edge.deletePointAt(w + 1);
								}
								edge.insertPointAt(w + 1, cross);
								modified = true;
								crossed = true;
							}
						}
					}
					if (modified)
					{
						anyChanged = true;
					}
				}
			}
			return anyChanged;
		}

		/// <summary>
		/// True when the link has at least three points and its first point has a smaller x and a
		/// larger y than its last.
		/// </summary>
		[JavaFlags(4)]
		public virtual bool analyzeSelfLink(com.tormera.modules.impl.nlayout.alg.legacy.gate.GraphLink link)
		{
			bool result = false;
			java.awt.Point[] points = link.getPointsArray();
			int count = points.Length;
			if (count >= 3)
			{
				java.awt.Point first = points[0];
				java.awt.Point last = points[count - 1];
				if (first.x < last.x && first.y > last.y)
				{
					result = true;
				}
			}
			return result;
		}

		/// <summary>
		/// Returns the offset that puts the last point's x on the vertex's right side and the first
		/// point's y on its bottom. A right side of 100 with a last x of 60 gives shiftX = 40.
		/// </summary>
		[JavaFlags(4)]
		public virtual com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point calcShiftsForSelfLink(Edge e)
		{
			com.tormera.modules.impl.nlayout.alg.legacy.gate.GraphLink link = (com.tormera.modules.impl.nlayout.alg.legacy.gate.GraphLink) e.getUserObject();
			java.awt.Point[] points = link.getPointsArray();
			int count = points.Length;
			java.awt.Point first = points[0];
			java.awt.Point last = points[count - 1];
			Vertex vertex = e.getFrom();
			int right = vertex.getRight();
			int bottom = vertex.getBottom();
			int shiftX = right - java.lang.Math.round((float) last.x);
			int shiftY = bottom - java.lang.Math.round((float) first.y);
			return new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point(shiftX, shiftY);
		}

		/// <summary>
		/// Each point is rounded, then shifted, into a new Point; the array keeps the same count
		/// and order.
		/// </summary>
		[JavaFlags(4)]
		public virtual com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point[] createPointsForSelfLink(com.tormera.modules.impl.nlayout.alg.legacy.gate.GraphLink link, int shiftX, int shiftY)
		{
			java.awt.Point[] sourcePoints = link.getPointsArray();
			int count = sourcePoints.Length;
			com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point[] result = new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point[count];
			for (int index = 0; index < count; index++)
			{
				int x = java.lang.Math.round((float) sourcePoints[index].x);
				x += shiftX;
				int y = java.lang.Math.round((float) sourcePoints[index].y);
				y += shiftY;
				result[index] = new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point(x, y);
			}
			return result;
		}

		/// <summary>
		/// Replaces the route only if the first point is not left of the vertex and the last point
		/// is not above its top. Otherwise the edge is left untouched and false is returned.
		/// </summary>
		[JavaFlags(4)]
		public virtual bool assignPointsToSelfLink(Edge e, com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point[] points)
		{
			bool result = false;
			int count = points.Length;
			Vertex vertex = e.getFrom();
			if (points[0].getX() >= vertex.getLeft() && points[count - 1].getY() >= vertex.getTop())
			{
				e.resetPoints();
				for (int index = 0; index < count; index++)
				{
					e.addPoint(points[index]);
				}
				result = true;
			}
			return result;
		}

		public virtual object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		public override string ToString()
		{
			return ObjectImpl.jloToString(this);
		}
	}
}
