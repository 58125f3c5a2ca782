/*
 * Picks, for every end of every link, which side of its vertex it attaches to and at what offset
 * along that side. Callers construct the assigner, optionally choose strong or weak mode, call
 * start with the vertices and edges, then call assignInjections. prepareInjections reads each
 * unchanged end's side and offset back from its current route and marks the others with -1.
 * fillNearestSides then picks a side for every end still at -1. Two passes then run over every
 * vertex side, each gathering that side's ends into an InjectionsSolver, seeding their ordering
 * keys, solving and writing the offsets back onto the edges.
 */
using System;
using com.ms.vjsharp.util;
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;
namespace com.tormera.modules.impl.nlayout.alg.legacy.semiauto
{
	
	public sealed partial class InjectionsAssigner
	{
		/// <summary>
		/// Null until start supplies them; every other public method except the mode setters
		/// dereferences these arrays.
		/// </summary>
		private Vertex[] vertices;
		private Optioner mypr;
		/// <summary>
		/// Decides whether a Y-link end's offset comes from its endpoint's x or y, and whether its
		/// default side is 4 or 2.
		/// </summary>
		private bool mytransponateFlag;
		private InjectionsSolver myer;
		private Edge[] edges;
		/// <summary>
		/// True by default; it lets prepareInjections mark more ends as changed and lets
		/// getInjectionPointNear search bend points in orthogonal mode.
		/// </summary>
		private bool strongPreparationFlag;
		/// <summary>
		/// Pass index, 0 or 1, set by assignInjections; overlap bounds are only set on injections
		/// during pass 0.
		/// </summary>
		private int currentPriority;
		/// <summary>
		/// Counter used to give self-loop ends on one side distinct keys; processVertex resets it
		/// to zero for each side.
		/// </summary>
		private int currentIndex;
		public InjectionsAssigner(Optioner optioner, bool transponateFlag)
		{
			this.vertices = null;
			this.edges = null;
			this.strongPreparationFlag = true;
			this.currentIndex = 0;
			this.mypr = optioner;
			this.mytransponateFlag = transponateFlag;
			this.myer = new InjectionsSolver(this.mypr);
		}
		public void setStrongMode()
		{
			this.strongPreparationFlag = true;
		}
		public void setWeakMode()
		{
			this.strongPreparationFlag = false;
		}
		/// <summary>
		/// Selected edges with no points and Y-links have both ends marked changed. Other selected
		/// edges have an end marked changed only when its vertex reports isReshaped. Unselected
		/// edges are left untouched.
		/// </summary>
		public void start(Vertex[] vertices, Edge[] edges)
		{
			this.vertices = vertices;
			this.edges = edges;
			for (int i = 0; i < this.edges.Length; i++)
			{
				Edge edge = this.edges[i];
				if (edge.isSelected())
				{
					if (edge.getPointCount() == 0 || edge.isYLink())
					{
						edge.srcChange = true;
						edge.dstChange = true;
					}
					else
					{
						edge.srcChange = edge.vertex1.isReshaped();
						edge.dstChange = edge.vertex2.isReshaped();
					}
					edge.srcWas = Edge.Unknown;
					edge.dstWas = Edge.Unknown;
				}
			}
		}
		public void assignInjections()
		{
			this.assignInjections(true);
		}
		/// <summary>
		/// Passing false skips prepareInjections, so the edges must already carry sides and offsets
		/// or -1 markers from an earlier prepareInjections call.
		/// </summary>
		public void assignInjections(bool prepare)
		{
			if (prepare)
			{
				this.prepareInjections();
			}
			this.fillNearestSides();
			this.currentPriority = 0;
			// The second pass repeats every side after the first has written offsets to the edges,
			// so getInjectionPointNear can then see opposite-end offsets that were -1 before.
			while (this.currentPriority < 2)
			{
				for (int i = 0; i < this.vertices.Length; i++)
				{
					Vertex vertex = this.vertices[i];
					// Sides are handled in the order 3, 4, 1, 2, which is top, bottom, left, right
					// in the numbering used by getInjectionSide.
					this.processVertex(vertex, 3);
					this.processVertex(vertex, 4);
					this.processVertex(vertex, 1);
					this.processVertex(vertex, 2);
				}
				this.currentPriority++;
			}
		}
		/// <summary>
		/// For a selected edge in strong mode, the source end is tested before the destination end.
		/// Because isInjectionSideChanged reads the opposite end's flag, a source end that becomes
		/// changed here can make the destination end changed too.
		/// </summary>
		public void prepareInjections()
		{
			for (int i = 0; i < this.edges.Length; i++)
			{
				Edge edge = this.edges[i];
				if (this.strongPreparationFlag && edge.isSelected())
				{
					if (!edge.srcChange)
					{
						edge.srcChange = this.isInjectionSideChanged(edge, true);
					}
					if (!edge.dstChange)
					{
						edge.dstChange = this.isInjectionSideChanged(edge, false);
					}
				}
				// Unselected edges and unchanged ends keep the side and offset implied by their
				// current endpoint; getInjectionSide throws when such an edge has fewer than two
				// points.
				if (!edge.isSelected() || !edge.srcChange)
				{
					edge.srcInject = InjectionsAssigner.getInjectionSide(edge, true);
					// getOffsetBySide reads srcInject, so the side must be assigned on the line
					// before.
					edge.srcOffset = InjectionsAssigner.getOffsetBySide(edge, true);
				}
				else
				{
					// -1 in both fields means unresolved: fillNearestSides later picks the side,
					// and the offset comes from the solver.
					edge.srcInject = -1;
					edge.srcOffset = -1;
				}
				if (!edge.isSelected() || !edge.dstChange)
				{
					edge.dstInject = InjectionsAssigner.getInjectionSide(edge, false);
					edge.dstOffset = InjectionsAssigner.getOffsetBySide(edge, false);
				}
				else
				{
					edge.dstInject = -1;
					edge.dstOffset = -1;
				}
			}
		}
		/// <summary>
		/// The injection length is the width for top and bottom sides and the height for left and
		/// right sides. The solver is reset for each side, so each side is solved on its own.
		/// </summary>
		private void processVertex(Vertex vertex, int side)
		{
			int injSize = (side == 3 || side == 4) ? vertex.getWidth() : vertex.getHeight();
			this.myer.setSize(injSize);
			// For example, a 120 by 80 vertex with nOutermostSpacePercents of 25 gives 80 * 25 /
			// 100 = 20.
			int maxOutermostSpace = Math.Min(vertex.getWidth(), vertex.getHeight()) * this.mypr.nOutermostSpacePercents / 100;
			this.myer.setMaxOutermostSpace(maxOutermostSpace);
			this.myer.resetInjections();
			this.currentIndex = 0;
			// A self-loop edge has both vertex1 and vertex2 equal to this vertex, so both of its
			// ends can be collected here when they lie on this side.
			Link[] myLinks = vertex.myLinks;
			for (int i = 0; i < myLinks.Length; i++)
			{
				Link link = myLinks[i];
				Edge myEdge = link.myEdge;
				if (myEdge.vertex1 == vertex && myEdge.srcInject == side)
				{
					this.collectInjection(myEdge, true);
				}
				if (myEdge.vertex2 == vertex && myEdge.dstInject == side)
				{
					this.collectInjection(myEdge, false);
				}
			}
			// bary1 must be seeded before solving. For dummy vertices the solver is skipped, so
			// the offsets set in collectInjection are written back unchanged.
			this.invalidateOffsets();
			if (!vertex.isDummy)
			{
				this.myer.solve();
			}
			this.writeOffsets();
		}
		/// <summary>
		/// Uses a swapped frame for top and bottom sides, where x is the coordinate across the side
		/// and y the coordinate along it, so that one set of rules serves both orientations.
		/// Offsets are measured from injCoord02, the start of the side.
		/// </summary>
		private void collectInjection(Edge edge, bool srcFlag)
		{
			InjectionsAssigner.MyInjection myInjection = new InjectionsAssigner.MyInjection(edge, srcFlag);
			Vertex vertex = srcFlag ? edge.vertex1 : edge.vertex2;
			Vertex orthogonalTo = srcFlag ? edge.vertex2 : edge.vertex1;
			int pointsCount = edge.getPointCount();
			int side = srcFlag ? edge.srcInject : edge.dstInject;
			bool sideIsHorizontal = side == 3 || side == 4;
			int injCoord0 = sideIsHorizontal ? vertex.getTop() : vertex.getLeft();
			int injCoord12 = sideIsHorizontal ? vertex.getBottom() : vertex.getRight();
			int injCoord02 = sideIsHorizontal ? vertex.getLeft() : vertex.getTop();
			int injCoord22 = sideIsHorizontal ? vertex.getRight() : vertex.getBottom();
			// A Y-link end is added with its offset fixed from the endpoint and gets no bounds,
			// attractor or icon space.
			if (edge.isYLink())
			{
				Point pA = edge.getPointAt(srcFlag ? 0 : (pointsCount - 1));
				myInjection.offset = (this.mytransponateFlag ? (pA.x - injCoord02) : (pA.y - injCoord02));
				this.myer.addInjection(myInjection);
				return;
			}
			bool offsetChanged = srcFlag ? edge.srcChange : edge.dstChange;
			int offset = srcFlag ? edge.srcOffset : edge.dstOffset;
			if (!offsetChanged && offset != -1)
			{
				// Past the -1 check, any other negative offset is rejected with an exception.
				if (offset < 0)
				{
					throw new java.lang.RuntimeException("SIJAS001");
				}
				myInjection.offset = offset;
				// prevPoint falls back to the neighbouring route point when no near point
				// qualifies.
				Point pB = this.getInjectionPointNear(edge, srcFlag, sideIsHorizontal);
				if (pB == null)
				{
					pB = edge.getPointAt(srcFlag ? 1 : (pointsCount - 2));
				}
				myInjection.prevPointX = pB.x;
				myInjection.prevPointY = pB.y;
			}
			else
			{
				int x = 0;
				int y = 0;
				if (vertex != orthogonalTo)
				{
					Point pB2 = this.getInjectionPointNear(edge, srcFlag, sideIsHorizontal);
					bool nearPointFound = pB2 != null;
					if (nearPointFound)
					{
						// Swaps into the side's frame, so y becomes the position along the side
						// and bestOffset is that position relative to the side's start.
						if (sideIsHorizontal)
						{
							x = pB2.y;
							y = pB2.x;
						}
						else
						{
							x = pB2.x;
							y = pB2.y;
						}
						myInjection.bestOffset = y - injCoord02;
					}
					int injCoord03 = sideIsHorizontal ? orthogonalTo.getTop() : orthogonalTo.getLeft();
					int injCoord13 = sideIsHorizontal ? orthogonalTo.getBottom() : orthogonalTo.getRight();
					int injCoord23 = sideIsHorizontal ? orthogonalTo.getLeft() : orthogonalTo.getTop();
					int injCoord32 = sideIsHorizontal ? orthogonalTo.getRight() : orthogonalTo.getBottom();
					int orth = srcFlag ? edge.dstInject : edge.srcInject;
					// True when both ends use sides of the same orientation, such as top and
					// bottom, so the two vertices can share a range along the side.
					if ((sideIsHorizontal && (orth == 3 || orth == 4)) || (!sideIsHorizontal && (orth == 1 || orth == 2)))
					{
						if (!nearPointFound)
						{
							// Without a near point, x becomes the other vertex's low edge for
							// opposite sides 1 and 3 and its high edge otherwise, while y is the
							// other vertex's centre along the side.
							x = ((orth != 1 && orth != 3) ? injCoord13 : injCoord03);
							y = (injCoord23 + injCoord32) / 2;
						}
						// The shared range along the side, relative to this side's start. For
						// example, this vertex spanning 100..200 and the other 150..300 give min1
						// = 50 and min2 = 100.
						int min1 = Math.Max(injCoord23, injCoord02) - injCoord02;
						int min2 = Math.Min(injCoord32, injCoord22) - injCoord02;
						// Bounds apply only in the first pass and only when the ranges overlap;
						// the second pass solves without them.
						if (this.currentPriority == 0 && min1 <= min2)
						{
							myInjection.minBound = min1;
							myInjection.maxBound = min2;
						}
					}
					else
					{
						if (!nearPointFound)
						{
							x = (injCoord03 + injCoord13) / 2;
							y = (injCoord23 + injCoord32) / 2;
						}
					}
					if (!sideIsHorizontal)
					{
						// Left and right ends become attractors when a near point exists or when
						// the other vertex lies wholly before or after this side's range.
						if (nearPointFound || injCoord32 < injCoord02 || injCoord23 > injCoord22)
						{
							myInjection.attractorFlag = true;
							myInjection.attractorOffset = y - injCoord02;
						}
					}
					if (!this.mypr.bOrthogonalMode)
					{
						int avg1 = (injCoord0 + injCoord12) / 2;
						int avg2 = (injCoord02 + injCoord22) / 2;
						if (x != avg1)
						{
							// bary2 is the point where the line from (x, y) to this vertex's
							// centre crosses the side's line, multiplied by 1000 and converted to
							// an integer. It is skipped when x equals the centre, which would make
							// that line parallel to the side.
							int border = Utilities.floatToInt(1000f * Geometer.calculateIntersectionWithVertical((float)x, (float)y, (float)avg1, (float)avg2, (float)((side != 1 && side != 3) ? injCoord12 : injCoord0)));
							myInjection.bary2 = border;
						}
					}
					else
					{
						myInjection.bary2 = y;
					}
					// prevPoint is stored in unswapped coordinates; invalidateOffsets swaps it
					// again.
					if (sideIsHorizontal)
					{
						myInjection.prevPointX = y;
						myInjection.prevPointY = x;
					}
					else
					{
						myInjection.prevPointX = x;
						myInjection.prevPointY = y;
					}
				}
				else
				{
					// Self-loop ends get very large keys that fall by one per end, so the first
					// gets 2147483647 and the second 2147483646.
					myInjection.attractorOffset = (myInjection.bary1 = (myInjection.bary2 = 2147483647 - this.currentIndex++));
					myInjection.attractorFlag = true;
				}
			}
			myInjection.leftIconSpace = IconSpacing.calculateInjectionIconsSpace(edge, srcFlag, sideIsHorizontal ? 3 : 1);
			myInjection.rightIconSpace = IconSpacing.calculateInjectionIconsSpace(edge, srcFlag, sideIsHorizontal ? 4 : 2);
			// For a dummy vertex the offset is pinned to the x of the neighbouring point, or to
			// the opposite injection's x when the route has two points or fewer.
			if (vertex.isDummy)
			{
				int prevPointX = (pointsCount <= 2) ? edge.getInjectionX(!srcFlag) : edge.getPointAt(srcFlag ? 1 : (pointsCount - 2)).x;
				myInjection.offset = prevPointX - injCoord02;
			}
			this.myer.addInjection(myInjection);
		}
		/// <summary>
		/// Every injection with a known offset uses that offset as its ordering key. An unknown one
		/// gets one more than the largest known offset whose segment, extended to our prevPoint's
		/// x, passes below our prevPoint.
		/// </summary>
		private void invalidateOffsets()
		{
			int injectionCount = this.myer.getInjectionCount();
			for (int i = 0; i < injectionCount; i++)
			{
				InjectionsAssigner.MyInjection myInjection = (InjectionsAssigner.MyInjection)this.myer.getInjection(i);
				if (myInjection.offset != -1)
				{
					myInjection.bary1 = myInjection.offset;
				}
				else
				{
					Edge edge = myInjection.edge;
					if (edge.vertex1 != edge.vertex2)
					{
						bool edgeSrcFlag = myInjection.srcFlag;
						int edgeSide = edgeSrcFlag ? edge.srcInject : edge.dstInject;
						bool sideIsHorizontal = edgeSide == 3 || edgeSide == 4;
						int ourX = sideIsHorizontal ? myInjection.prevPointY : myInjection.prevPointX;
						int ourY = sideIsHorizontal ? myInjection.prevPointX : myInjection.prevPointY;
						int bestAmong = -1;
						// For example, with known offsets 10 and 40 where only the offset-10
						// segment lies below our point, bestAmong ends at 10 and bary1 at 11; with
						// none below, bary1 is 0.
						for (int j = 0; j < injectionCount; j++)
						{
							InjectionsAssigner.MyInjection othInjection = (InjectionsAssigner.MyInjection)this.myer.getInjection(j);
							int offsetOther = othInjection.offset;
							if (offsetOther != -1)
							{
								if (offsetOther > bestAmong)
								{
									Edge otherEdge = othInjection.edge;
									bool othSrcFlag = othInjection.srcFlag;
									int otherX = sideIsHorizontal ? otherEdge.getInjectionY(othSrcFlag) : otherEdge.getInjectionX(othSrcFlag);
									int otherY = sideIsHorizontal ? otherEdge.getInjectionX(othSrcFlag) : otherEdge.getInjectionY(othSrcFlag);
									int otherPrevX = sideIsHorizontal ? othInjection.prevPointY : othInjection.prevPointX;
									int otherPrevY = sideIsHorizontal ? othInjection.prevPointX : othInjection.prevPointY;
									// Segments with equal x at both ends are skipped, since their
									// line has no crossing with a vertical.
									if (otherPrevX != otherX)
									{
										int avg = Geometer.calculateIntersectionWithVertical(otherPrevX, otherPrevY, otherX, otherY, ourX);
										if (ourY > avg)
										{
											bestAmong = offsetOther;
										}
									}
								}
							}
						}
						myInjection.bary1 = bestAmong + 1;
					}
				}
			}
		}
		/// <summary>
		/// Copies the offsets left on the injections back to the end of the edge that each one
		/// represents.
		/// </summary>
		private void writeOffsets()
		{
			int injectionCount = this.myer.getInjectionCount();
			for (int i = 0; i < injectionCount; i++)
			{
				InjectionsAssigner.MyInjection myInjection = (InjectionsAssigner.MyInjection)this.myer.getInjection(i);
				Edge edge = myInjection.edge;
				if (myInjection.srcFlag)
				{
					edge.srcOffset = myInjection.offset;
				}
				else
				{
					edge.dstOffset = myInjection.offset;
				}
			}
		}
		/// <summary>
		/// Only selected edges are filled; an end of an unselected edge whose side came out as -1
		/// stays -1.
		/// </summary>
		private void fillNearestSides()
		{
			for (int i = 0; i < this.edges.Length; i++)
			{
				Edge edge = this.edges[i];
				if (edge.isSelected())
				{
					if (edge.srcInject == -1)
					{
						edge.srcInject = this.getNearestSide(edge, true);
					}
					if (edge.dstInject == -1)
					{
						edge.dstInject = this.getNearestSide(edge, false);
					}
				}
			}
		}
		/// <summary>
		/// Y-links always get a fixed side. Edges in orthogonal mode with points choose by the
		/// direction of their first segment, and all others use the region tests in
		/// getDefaultNearestSide.
		/// </summary>
		private int getNearestSide(Edge edge, bool srcFlag)
		{
			int result;
			if (edge.isYLink())
			{
				result = (this.mytransponateFlag ? 4 : 2);
			}
			else
			{
				if (!this.mypr.bOrthogonalMode)
				{
					result = this.getDefaultNearestSide(edge, srcFlag);
				}
				else
				{
					int pointsCount = edge.getPointCount();
					if (pointsCount == 0)
					{
						result = this.getDefaultNearestSide(edge, srcFlag);
					}
					else
					{
						Point pA = edge.getPointAt(srcFlag ? 0 : (pointsCount - 1));
						Point pB = edge.getPointAt(srcFlag ? 1 : (pointsCount - 2));
						// Named horizontal when the first segment has equal x, and in that case
						// getOrthogonalNearestSide picks top or bottom.
						bool horizontal = pA.x == pB.x;
						result = this.getOrthogonalNearestSide(edge, srcFlag, horizontal);
					}
				}
			}
			return result;
		}
		private int getOrthogonalNearestSide(Edge edge, bool srcFlag, bool horizontal)
		{
			Vertex vertex = srcFlag ? edge.vertex1 : edge.vertex2;
			Vertex orthogonalTo = srcFlag ? edge.vertex2 : edge.vertex1;
			int result;
			if (horizontal)
			{
				int yA = (vertex.getTop() + vertex.getBottom()) / 2;
				int yB = (orthogonalTo.getTop() + orthogonalTo.getBottom()) / 2;
				// Compares centres, and a tie goes to bottom here and to right below. For example,
				// a centre y of 50 against 80 gives 4.
				result = ((yA <= yB) ? 4 : 3);
			}
			else
			{
				int xA = (vertex.getLeft() + vertex.getRight()) / 2;
				int xB = (orthogonalTo.getLeft() + orthogonalTo.getRight()) / 2;
				result = ((xA <= xB) ? 2 : 1);
			}
			return result;
		}
		/// <summary>
		/// Classifies a reference point against the target vertex with getInjectionPointKind and
		/// maps the region to a side. Corner regions also consult the other vertex's position or
		/// srcWas/dstWas.
		/// </summary>
		private int getDefaultNearestSide(Edge edge, bool srcFlag)
		{
			Vertex target = srcFlag ? edge.vertex1 : edge.vertex2;
			Vertex other = srcFlag ? edge.vertex2 : edge.vertex1;
			int otherWas = srcFlag ? edge.srcWas : edge.dstWas;
			int result;
			if (target == other)
			{
				// Self-loops put the source end on the bottom and the destination end on the
				// right.
				result = (srcFlag ? 4 : 2);
			}
			else
			{
				Point injectionPoint = this.getInjectionPointNear(edge, srcFlag, otherWas != Edge.Horizontal);
				int yTarget = (target.getTop() + target.getBottom()) / 2;
				int xTarget = (target.getLeft() + target.getRight()) / 2;
				if (injectionPoint != null)
				{
					int injectionPointKind = this.getInjectionPointKind(injectionPoint, target);
					bool myLongSideOnly = target.myLongSideOnly;
					// With myLongSideOnly, a point in a side band picks whichever long side it is
					// closer to; points inside the vertex fall through to the switch.
					if (myLongSideOnly)
					{
						if (injectionPointKind == 2 || injectionPointKind == 3 || injectionPointKind == 4 || injectionPointKind == 1)
						{
							if (target.getWidth() > target.getHeight())
							{
								result = ((yTarget <= injectionPoint.y) ? 4 : 3);
							}
							else
							{
								result = ((xTarget <= injectionPoint.x) ? 2 : 1);
							}
							return result;
						}
					}
					// Side-band kinds and inside kinds map directly: 1 to top, 2 to right, 3 to
					// bottom and 4 to left.
					switch (injectionPointKind)
					{
					case 1:
					case -1:
						result = 3;
						break;
					case 2:
					case -2:
						result = 2;
						break;
					case 3:
					case -3:
						result = 4;
						break;
					case 4:
					case -4:
						result = 1;
						break;
					default:
						// When the near point falls in a corner region, the other vertex's closest
						// point to the target's centre breaks the tie.
						Point p = this.getLinearInjectionPoint(other, target);
						int pointKind = this.getInjectionPointKind(p, target);
						bool myLongSideOnly2 = target.myLongSideOnly;
						if (myLongSideOnly2)
						{
							if (target.getWidth() > target.getHeight())
							{
								result = ((yTarget <= p.y) ? 4 : 3);
							}
							else
							{
								result = ((xTarget <= p.x) ? 2 : 1);
							}
						}
						else
						{
							switch (injectionPointKind)
							{
							// For example, a near point in the top-left corner with the other
							// vertex below or to the left gives the left side, and any other case
							// gives the top.
							case 5:
								switch (pointKind)
								{
								case 1:
								case 2:
								case 6:
									result = 3;
									break;
								case 3:
								case 4:
								case 8:
									result = 1;
									break;
								default:
									result = 3;
									break;
								}
								break;
							case 6:
								switch (pointKind)
								{
								case 5:
								case 1:
								case 4:
									result = 3;
									break;
								case 2:
								case 3:
								case 7:
									result = 2;
									break;
								default:
									result = 3;
									break;
								}
								break;
							case 7:
								switch (pointKind)
								{
								case 3:
								case 4:
								case 8:
									result = 4;
									break;
								case 1:
								case 2:
								case 6:
									result = 2;
									break;
								default:
									result = 4;
									break;
								}
								break;
							case 8:
								switch (pointKind)
								{
								case 2:
								case 3:
								case 7:
									result = 4;
									break;
								case 1:
								case 4:
								case 5:
									result = 1;
									break;
								default:
									result = 4;
									break;
								}
								break;
							default:
								throw new java.lang.RuntimeException("SIJAS002");
							}
						}
						return result;
					}
					return result;
				}
				else
				{
					// With no near point, the other vertex's closest point to the target's centre
					// is classified instead.
					Point p2 = this.getLinearInjectionPoint(other, target);
					bool myLongSideOnly3 = target.myLongSideOnly;
					if (myLongSideOnly3)
					{
						if (target.getWidth() > target.getHeight())
						{
							result = ((yTarget <= p2.y) ? 4 : 3);
						}
						else
						{
							result = ((xTarget <= p2.x) ? 2 : 1);
						}
					}
					else
					{
						int newInjectionPointKind = this.getInjectionPointKind(p2, target);
						switch (newInjectionPointKind)
						{
						case 1:
						case -1:
							result = 3;
							break;
						case 2:
						case -2:
							result = 2;
							break;
						case 3:
						case -3:
							result = 4;
							break;
						case 4:
						case -4:
							result = 1;
							break;
						case 5:
							// With no neighbour point, a corner choice depends on srcWas/dstWas:
							// Horizontal picks the left or right side, anything else top or bottom.
							result = ((otherWas == Edge.Horizontal) ? 1 : 3);
							break;
						case 6:
							result = ((otherWas == Edge.Horizontal) ? 2 : 3);
							break;
						case 7:
							result = ((otherWas == Edge.Horizontal) ? 2 : 4);
							break;
						case 8:
							result = ((otherWas == Edge.Horizontal) ? 1 : 4);
							break;
						default:
							throw new java.lang.RuntimeException("SIJAS003");
						}
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Returns 1 to 4 for the bands above, right, below and left of the vertex, where the
		/// rectangle is grown by nInjectionChangeThreshold. It returns 5 to 8 for the corner
		/// regions top-left, top-right, bottom-right and bottom-left, and minus the nearest side
		/// for points inside.
		/// </summary>
		private int getInjectionPointKind(Point foreignPoint, Vertex vertex)
		{
			int px = foreignPoint.x;
			int py = foreignPoint.y;
			int vleft = vertex.getLeft();
			int vright = vertex.getRight();
			int vtop = vertex.getTop();
			int vbottom = vertex.getBottom();
			int x0 = vleft - this.mypr.nInjectionChangeThreshold;
			int x = vright + this.mypr.nInjectionChangeThreshold;
			int y0 = vtop - this.mypr.nInjectionChangeThreshold;
			int y = vbottom + this.mypr.nInjectionChangeThreshold;
			int result;
			if (py <= y0)
			{
				if (px <= x0)
				{
					result = 5;
				}
				else
				{
					if (px >= x)
					{
						result = 6;
					}
					else
					{
						result = 1;
					}
				}
			}
			else
			{
				if (py >= y)
				{
					if (px <= x0)
					{
						result = 8;
					}
					else
					{
						if (px >= x)
						{
							result = 7;
						}
						else
						{
							result = 3;
						}
					}
				}
				else
				{
					if (px <= x0)
					{
						result = 4;
					}
					else
					{
						if (px >= x)
						{
							result = 2;
						}
						else
						{
							// Inside the threshold margin but outside the rectangle near a corner,
							// the larger gap wins. For example, 6 left and 2 above gives 4.
							if (py <= vtop)
							{
								if (px <= vleft)
								{
									result = ((vleft - px > vtop - py) ? 4 : 1);
								}
								else
								{
									if (px >= vright)
									{
										result = ((px - vright > vtop - py) ? 2 : 1);
									}
									else
									{
										result = 1;
									}
								}
							}
							else
							{
								if (py >= vbottom)
								{
									if (px <= vleft)
									{
										result = ((vleft - px > py - vbottom) ? 4 : 3);
									}
									else
									{
										if (px >= vright)
										{
											result = ((px - vright > py - vbottom) ? 2 : 3);
										}
										else
										{
											result = 3;
										}
									}
								}
								else
								{
									if (px <= vleft)
									{
										result = 4;
									}
									else
									{
										if (px >= vright)
										{
											result = 2;
										}
										else
										{
											// Ties between the distances go to the earlier side in
											// the order top, right, bottom, left, because only a
											// strictly smaller distance replaces the minimum.
											int dTop = py - vtop;
											int dRight = vright - px;
											int dBottom = vbottom - py;
											int dLeft = px - vleft;
											int min = dTop;
											int minIndex = 1;
											if (dRight < min)
											{
												min = dRight;
												minIndex = 2;
											}
											if (dBottom < min)
											{
												min = dBottom;
												minIndex = 3;
											}
											if (dLeft < min)
											{
												min = dLeft;
												minIndex = 4;
											}
											result = -minIndex;
										}
									}
								}
							}
						}
					}
				}
			}
			return result;
		}
		/// <summary>
		/// If the two rectangles overlap on both axes, the result is the midpoint of one side of
		/// med2. Otherwise it is med2's centre clamped into med1, which is the point of med1
		/// nearest that centre.
		/// </summary>
		private Point getLinearInjectionPoint(Vertex med1, Vertex med2)
		{
			bool overlapX = Math.Max(med1.getLeft(), med2.getLeft()) <= Math.Min(med1.getRight(), med2.getRight());
			bool overlapY = Math.Max(med1.getTop(), med2.getTop()) <= Math.Min(med1.getBottom(), med2.getBottom());
			if (overlapX && overlapY)
			{
				switch (this.getInjectionSideLinear(med1, med2))
				{
				case 1:
					return new Point((med2.getLeft() + med2.getRight()) / 2, med2.getTop());
				case 2:
					return new Point(med2.getRight(), (med2.getTop() + med2.getBottom()) / 2);
				case 3:
					return new Point((med2.getLeft() + med2.getRight()) / 2, med2.getBottom());
				case 4:
					return new Point(med2.getLeft(), (med2.getTop() + med2.getBottom()) / 2);
				}
			}
			// For example, med1 spanning x 0..100 and y 0..50 with med2's centre at (200, 30)
			// gives (100, 30).
			int x = (med2.getLeft() + med2.getRight()) / 2;
			x = Math.Min(x, med1.getRight());
			x = Math.Max(x, med1.getLeft());
			int y = (med2.getTop() + med2.getBottom()) / 2;
			y = Math.Min(y, med1.getBottom());
			y = Math.Max(y, med1.getTop());
			return new Point(x, y);
		}
		/// <summary>
		/// Returns 1 to 4 for the pair of edges, top, right, bottom or left, whose coordinates
		/// differ least; ties go to the lower index.
		/// </summary>
		private int getInjectionSideLinear(Vertex target, Vertex node)
		{
			bool vertical = target.getContainingNode() == node || node.getContainingNode() == target;
			int[] D = new int[]
			{
				Math.Abs(node.getTop() - target.getTop()),
				Math.Abs(node.getRight() - target.getRight()),
				Math.Abs(node.getBottom() - target.getBottom()),
				Math.Abs(node.getLeft() - target.getLeft())
			};
			int minIndex = 0;
			for (int i = 0; i < 4; i++)
			{
				if (D[i] < D[minIndex])
				{
					minIndex = i;
				}
			}
			// When one vertex is the other's containing node, differences under 15 are ignored.
			// For example, D = [3, 40, 20, 60] then gives 3 instead of 1, and if every difference
			// is under 15 it gives 1.
			if (vertical && D[minIndex] < 15)
			{
				minIndex = -1;
				for (int i = 0; i < 4; i++)
				{
					if (D[i] >= 15)
					{
						if (minIndex < 0)
						{
							minIndex = i;
						}
						else
						{
							if (D[i] < D[minIndex])
							{
								minIndex = i;
							}
						}
					}
				}
				if (minIndex < 0)
				{
					minIndex = 0;
				}
			}
			return minIndex + 1;
		}
		/// <summary>
		/// Finds a route point near this end that lies on the orientation asked for by returnOwn.
		/// It returns null when no point qualifies or when the opposite end's offset is still -1.
		/// </summary>
		private Point getInjectionPointNear(Edge edge, bool srcFlag, bool returnOwn)
		{
			int count = edge.getPointCount();
			int oppositeOffset = srcFlag ? edge.dstOffset : edge.srcOffset;
			int oppositeInject = srcFlag ? edge.dstInject : edge.srcInject;
			// With two points or fewer there are no bends, so only the opposite injection point is
			// usable, and only when its side has the required orientation.
			bool direct = count <= 2;
			Point result;
			if (direct)
			{
				if (oppositeOffset == -1)
				{
					result = null;
					return result;
				}
				Point injectionPoint = edge.getInjectionPoint(!srcFlag);
				if (returnOwn)
				{
					if (oppositeInject == 3 || oppositeInject == 4)
					{
						result = injectionPoint;
						return result;
					}
				}
				else
				{
					if (oppositeInject == 1 || oppositeInject == 2)
					{
						result = injectionPoint;
						return result;
					}
				}
				result = null;
			}
			else
			{
				// Walks the bend points outward from this end. The selected point is returned at
				// once; otherwise the walk stops at the first segment with equal x when returnOwn
				// is true, or with equal y when it is false.
				if (this.strongPreparationFlag && this.mypr.bOrthogonalMode)
				{
					Point om = null;
					int i;
					for (i = 1; i < count - 1; i++)
					{
						om = edge.getPointAt(srcFlag ? i : (count - 1 - i));
						if (om == edge.getSelectedPoint())
						{
							result = om;
							return result;
						}
						Point em = edge.getPointAt(srcFlag ? (i + 1) : (count - 1 - i - 1));
						bool requestedOrientation = returnOwn && om.x == em.x;
						if (!requestedOrientation)
						{
							requestedOrientation = (!returnOwn && om.y == em.y);
						}
						if (requestedOrientation)
						{
							break;
						}
					}
					// No bend qualified, so the search reports nothing.
					if (i == count - 1)
					{
						result = null;
						return result;
					}
					// The qualifying segment runs into the far endpoint, so the result is built
					// from the opposite injection coordinate when that end's side has the matching
					// orientation.
					if (i == count - 2)
					{
						if (oppositeOffset == -1)
						{
							result = null;
							return result;
						}
						if (returnOwn)
						{
							if (oppositeInject == 3 || oppositeInject == 4)
							{
								result = new Point(edge.getInjectionX(!srcFlag), om.y);
								return result;
							}
							result = om;
							return result;
						}
						else
						{
							if (oppositeInject == 1 || oppositeInject == 2)
							{
								result = new Point(om.x, edge.getInjectionY(!srcFlag));
								return result;
							}
							result = om;
							return result;
						}
					}
					result = om;
					return result;
				}
				// Outside strong orthogonal mode, the neighbour of this end's endpoint is used
				// directly.
				result = edge.getPointAt(srcFlag ? 1 : (count - 2));
			}
			return result;
		}
		/// <summary>
		/// An end counts as changed when the edge has no points, or when the other end is changed
		/// and the route is short: two points or fewer normally, four or fewer in orthogonal mode.
		/// </summary>
		private bool isInjectionSideChanged(Edge edge, bool srcFlag)
		{
			int pointCount = edge.getPointCount();
			bool result;
			if (pointCount == 0)
			{
				result = true;
			}
			else
			{
				bool was = srcFlag ? edge.dstChange : edge.srcChange;
				if (!was)
				{
					result = false;
				}
				else
				{
					if (!this.mypr.bOrthogonalMode)
					{
						result = (pointCount <= 2);
					}
					else
					{
						result = (pointCount <= 4);
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Reads the side from where the endpoint lies on the vertex boundary. Returns -1 for a
		/// missing vertex, for an endpoint off the boundary, or for a short side when
		/// myLongSideOnly is set; a square vertex rejects all four.
		/// </summary>
		public static int getInjectionSide(Edge edge, bool srcFlag)
		{
			Vertex vertex = srcFlag ? edge.vertex1 : edge.vertex2;
			int result;
			if (vertex == null)
			{
				result = -1;
			}
			else
			{
				int pointsCount = edge.getPointCount();
				if (pointsCount < 2)
				{
					throw new java.lang.RuntimeException("SIJAS004");
				}
				Point pA = edge.getPointAt(srcFlag ? 0 : (pointsCount - 1));
				int xA = pA.x;
				int yA = pA.y;
				int left = vertex.getLeft();
				int right = vertex.getRight();
				int upper = vertex.getTop();
				int down = vertex.getBottom();
				bool extra = vertex.myLongSideOnly;
				if (xA == left && upper < yA && yA < down)
				{
					result = (extra && vertex.getWidth() >= vertex.getHeight()) ? -1 : 1;
				}
				else if (xA == right && upper < yA && yA < down)
				{
					result = (extra && vertex.getWidth() >= vertex.getHeight()) ? -1 : 2;
				}
				else if (yA == upper && left < xA && xA < right)
				{
					result = (extra && vertex.getWidth() <= vertex.getHeight()) ? -1 : 3;
				}
				else if (yA == down && left < xA && xA < right)
				{
					result = (extra && vertex.getWidth() <= vertex.getHeight()) ? -1 : 4;
				}
				else
				{
					// At a corner, the first segment's direction decides. For example, a top-left
					// endpoint with the next point 30 away in x and 5 in y gives 1, while a tie
					// gives 3; with myLongSideOnly set, the long side wins instead.
					Point pB = edge.getPointAt(srcFlag ? 1 : (pointsCount - 2));
					int dx = Math.Abs(pB.x - xA);
					int dy = Math.Abs(pB.y - yA);
					if (xA == left && yA == upper)
					{
						if (!extra)
						{
							result = ((dx > dy) ? 1 : 3);
						}
						else
						{
							result = ((vertex.getWidth() > vertex.getHeight()) ? 3 : 1);
						}
					}
					else if (xA == right && yA == upper)
					{
						if (!extra)
						{
							result = ((dx > dy) ? 2 : 3);
						}
						else
						{
							result = ((vertex.getWidth() > vertex.getHeight()) ? 3 : 2);
						}
					}
					else if (xA == left && yA == down)
					{
						if (!extra)
						{
							result = ((dx > dy) ? 1 : 4);
						}
						else
						{
							result = ((vertex.getWidth() > vertex.getHeight()) ? 4 : 1);
						}
					}
					else if (xA == right && yA == down)
					{
						if (!extra)
						{
							result = ((dx > dy) ? 2 : 4);
						}
						else
						{
							result = ((vertex.getWidth() > vertex.getHeight()) ? 4 : 2);
						}
					}
					else
					{
						result = -1;
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Top and bottom sides measure from the vertex's left and left and right sides from its
		/// top. For example, an endpoint at x = 130 on the top side of a vertex with left = 100
		/// gives 30; a side of -1 gives -1.
		/// </summary>
		private static int getOffsetBySide(Edge edge, bool srcFlag)
		{
			Vertex vertex = srcFlag ? edge.vertex1 : edge.vertex2;
			int result;
			if (vertex == null)
			{
				result = -1;
			}
			else
			{
				int pointsCount = edge.getPointCount();
				if (pointsCount < 2)
				{
					throw new java.lang.RuntimeException("SIJAS005");
				}
				Point point = edge.getPointAt(srcFlag ? 0 : (pointsCount - 1));
				int side = srcFlag ? edge.srcInject : edge.dstInject;
				switch (side)
				{
				case 3:
				case 4:
					result = point.x - vertex.getLeft();
					break;
				case 1:
				case 2:
					result = point.y - vertex.getTop();
					break;
				default:
					result = -1;
					break;
				}
			}
			return result;
		}
		/// <summary>
		/// Links a solver injection to the edge end that it stands for, so writeOffsets can store
		/// the result there. prevPoint holds the neighbouring route point in unswapped coordinates
		/// for use by invalidateOffsets.
		/// </summary>
		private sealed class MyInjection : Injection
		{
			public Edge edge;
			public bool srcFlag;
			public int prevPointX;
			public int prevPointY;
			public MyInjection(Edge edge, bool srcFlag)
			{
				this.edge = edge;
				this.srcFlag = srcFlag;
			}
		}
	}
}
