/*
 * Lays out one connected component through a fixed chain of helper stages built on one Optioner.
 * doLayout assigns levels, adds dummy vertices, orders the levels with AbsPosAssigner and calls
 * layoutComponent; doLayoutForIncrement enters at layoutComponent with levels it is given.
 * layoutComponent fixes injection sides and vertex extents. assignPositions then repeats Y, X and
 * injection assignment until icons need no more room, routes links, removes dummies, trims bends
 * and places icons. All methods share ig, layoutEdges, ii, leftBound and topY, which the entry
 * methods set first.
 */
using System;
using Point = com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point;
namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
	/// <summary> Automatic layouter of connected component of graph </summary>
	public sealed partial class ComponentLayouter : AbstractComponentLayouter
	{
		/// <summary>The vertices of the component and its levels.</summary>
		private Vertex[] ig;
		/// <summary>
		/// calculateMediumExtents indexes ii[level] by absPos, so each vertex's absPos must match
		/// its slot.
		/// </summary>
		private Vertex[][] ii;
		private const int ORIENT_BELOW = 1;
		private const int ORIENT_ONTOP = 2;

		/// <summary>
		/// Side codes compared with edge.srcInject and edge.dstInject, and passed to
		/// Service.createEdgesGroups.
		/// </summary>
		private const int INJECTION_LEFT = 1;
		private const int INJECTION_RIGHT = 2;
		private const int INJECTION_TOP = 3;
		private const int INJECTION_BOTTOM = 4;

		private const int ICON_NEAR_TO_SRC = 1;
		private const int ICON_NEAR_TO_DST = 2;
		private const int ICON_IN_THE_MIDDLE = 3;

		/// <summary>
		/// Values of icon.getVertPos(), read by extendForIcons.
		/// </summary>
		private const int ICON_NEAR_TO_IN = 10;
		private const int ICON_NEAR_TO_ONIN = 11;
		private const int ICON_NEAR_TO_OUT = 12;
		private const int ICON_NEAR_TO_ONOUT = 13;
		private const int ICON_ON_LINE = 14;

		#region Assemblies
		private Optioner options;
		
		private LevelsAssigner levelsAssigner;
		private DummyVerticesManager dummiesManager;
		
		private AbsPosAssigner absPosAssigner;
		private XCoordsAssigner xCoordsAssigner;
		private YCoordsAssigner yCoordsAssigner;
		
		private InjectionsAssigner injectionsAssigner;
		private LinksRouter linksRouter;
		
		private IconsPlacer iconsPlacer;
		private BendsOptimizer bendsOptimizer;
		
		private com.tormera.modules.impl.nlayout.alg.legacy.geometry.LinesManager linesManager;
        
        /// <summary>
        /// Created only by the first constructor, and only when options.incrementAfterAuto is set.
        /// </summary>
        private com.tormera.modules.impl.nlayout.alg.legacy.increment.ComponentLayouter incrementLayouter;

		#endregion

		/// <summary>
		/// Like ig, this is replaced by the dummy manager's arrays after dummies are created and
		/// again after they are removed.
		/// </summary>
		private Edge[] layoutEdges;
		private RightBound leftBound;
		private int topY;
		/// <summary>
		/// Running totals of the temporary shifts made in assignPositions. Each shift is undone
		/// before that method returns, so both totals must be 0 when layoutComponent checks them.
		/// </summary>
		private int shiftedX;
		private int shiftedY;

		public ComponentLayouter(Optioner optioner)
        {
            incrementLayouter = null;
            // Fields ig and ii are the vertex array and the level arrays.
            ig = null;
            layoutEdges = null;
            ii = null;
            leftBound = null;

			options = optioner;
			dummiesManager = new DummyVerticesManager();
			
			if (options.incrementAfterAuto)
			{
				incrementLayouter = new com.tormera.modules.impl.nlayout.alg.legacy.increment.ComponentLayouter(options);
			}

			createAssemblies();
		}
		/// <summary>
		/// Uses the caller's DummyVerticesManager instead of a new one, and never creates an
		/// incremental layouter.
		/// </summary>
		public ComponentLayouter(Optioner optioner, DummyVerticesManager dummyVerticesManager)
        {
            incrementLayouter = null;
            ig = null;
            layoutEdges = null;
            ii = null;
            leftBound = null;

			options = optioner;
			dummiesManager = dummyVerticesManager;
			
			createAssemblies();
		}
		/// <summary>
		/// linksRouter reuses yCoordsAssigner. bendsOptimizer and iconsPlacer share one
		/// linesManager, which assignPositions fills before either uses it.
		/// </summary>
		private void createAssemblies()
		{
			levelsAssigner = new LevelsAssigner(options);
			absPosAssigner = new AbsPosAssigner(options);
			xCoordsAssigner = new XCoordsAssigner(options);
			yCoordsAssigner = new YCoordsAssigner(options);
			injectionsAssigner = new InjectionsAssigner(options);
			linksRouter = new LinksRouter(options, yCoordsAssigner);
			
			linesManager = new com.tormera.modules.impl.nlayout.alg.legacy.geometry.LinesManager(options);
			linesManager.setConflictIgnorerBefore(new StandardIgnorer());
			linesManager.setFlags(0);

            if (options.bOrthogonalMode)
            {
                bendsOptimizer = new OrthogonalBendsOptimizer(linesManager);
            }
            else
            {
                bendsOptimizer = new StraightBendsOptimizer(linesManager);
            }

            // The last argument is true unless options.orientation is ORIENT_ONTOP or
            // ORIENT_BELOW.
            iconsPlacer = new IconsPlacer(options, linesManager,
                !(options.orientation == ORIENT_ONTOP || options.orientation == ORIENT_BELOW));
		}

        /// <summary>
        /// startX and startY give the component's left bound and top. levelsAssigner must run
        /// before the dummy manager starts.
        /// </summary>
        public void doLayout(Vertex[] vertices, Edge[] edges, RightBound startX, int startY)
        {
            // remember parameters
            ig = vertices;
            layoutEdges = edges;
            leftBound = startX;
            topY = startY;

            // create levels
            levelsAssigner.assignLevels(ig, layoutEdges);

            // ig and layoutEdges switch to the manager's arrays, which include the dummies, before
            // AbsPosAssigner sees them.
            dummiesManager.start(ig, layoutEdges);
            dummiesManager.createDummyVertices();
            ig = dummiesManager.getVertices();
            layoutEdges = dummiesManager.getEdges();

            // assign absolute positions for vertices
            absPosAssigner.assignAbsPos(ig, layoutEdges, levelsAssigner.getLevelCount());
            ii = absPosAssigner.getLevels();

            layoutComponent();

            // Gets the final arrays, with dummies removed, plus the unshifted leftBound and topY.
            if (incrementLayouter != null)
            {
                incrementLayouter.doLayout(ig, layoutEdges, leftBound, topY);
            }
        }

        /// <summary>
        /// Takes levels as given and skips level assignment and dummy creation. assignPositions
        /// still replaces ig and layoutEdges with dummiesManager's arrays, so the manager must
        /// already hold this component's state.
        /// </summary>
        public void doLayoutForIncrement(Vertex[] vertices, Edge[] edges, Vertex[][] levels, RightBound startX, int startY)
        {
            // remember parameters
            ig = vertices;
            layoutEdges = edges;
            ii = levels;
            leftBound = startX;
            topY = startY;

            layoutComponent();
        }

        /// <summary>
        /// calculateExtent reads srcInject and dstInject, so extents must be computed after
        /// injection sides are assigned.
        /// </summary>
        private void layoutComponent()
        {
            // assign injections sides basing on levels on which links begin/end
			injectionsAssigner.assignInjectionsSides(ig, layoutEdges, ii);
			
			// group edges at top and bottom sides of vertices (only for orthogonal mode)
			if (options.bOrthogonalMode)
			{
				groupEdges();
			}

			calculateExtents();
			
			// iterate assignment of XY-positions
            shiftedX = 0;
            shiftedY = 0;

            assignPositions();

            // check to see whether the moving was correct
            if (shiftedX != 0 || shiftedY != 0)
            {
                throw new java.lang.RuntimeException("CPLY001");
            }
		}

        /// <summary>
        /// Can call itself once per paging shift, rerunning every stage with leftBound and topY
        /// moved.
        /// </summary>
        private void assignPositions()
        {
            // A true result from extendForIcons means some vertex extent grew, so Y, X and
            // injections are recomputed with the larger extents.
            do
            {
                yCoordsAssigner.assignYCoords(ig, layoutEdges, ii, topY);
                xCoordsAssigner.assignXCoords(ig, layoutEdges, ii, leftBound);
                injectionsAssigner.assignInjections(ig, layoutEdges, ii);
            } while (extendForIcons());

            // process all
            for (int i = 0; i < ig.Length; i++)
            {
                ig[i].process();
            }
            for (int i = 0, length = layoutEdges.Length; i < length; i++)
            {
                Edge edge = layoutEdges[i];
                ((EdgeBase) edge).unprocess();

                for (int j = 0, icons = edge.getIconCount(); j < icons; j++)
                {
                    edge.getIconAt(j).unprocess();
                }
            }

            // generating bend points of links
			linksRouter.routeLinks(ig, layoutEdges, ii, topY);
			
			// assign segments of icons before removing dummies
			assignIconSegments();

            dummiesManager.removeDummyVertices();
            ig = dummiesManager.getVertices();
            layoutEdges = dummiesManager.getEdges();
            bendsOptimizer.removeUselessPoints(ig, layoutEdges);

            // check for the conflicts inside solution
            linesManager.clear();
            // The lines manager is filled only when bends are optimized or stupidIcons is off.
            if (options.optimizeBends || !options.stupidIcons)
            {
                Service.addToLinesManager(linesManager, ig, layoutEdges, false);
            }

            // cleaning links from useless bendpoints
            if (options.optimizeBends)
            {
                bendsOptimizer.optimizeBends(ig, layoutEdges);
            }

            // put the icons on the links
            iconsPlacer.placeIcons(layoutEdges);

            // we must leave result to-the-left - to-the-top, so shift them a bit
            int minX = Int32.MaxValue, minY = Int32.MaxValue;

            // Only icon bounds enter minX and minY. With no icons both stay at Int32.MaxValue and
            // nothing is shifted.
            for (int i = 0; i < layoutEdges.Length; i++)
            {
                Edge edge = layoutEdges[i];
                for (int j = 0, icons = edge.getIconCount(); j < icons; j++)
                {
                    Icon icon = edge.getIconAt(j);

                    minX = System.Math.Min(minX, icon.getLeft());
                    minY = System.Math.Min(minY, icon.getTop());
                }
            }
            // Example: leftBound at 10, no prior shift, leftmost icon at -15 gives dx 25, which
            // brings that icon to 10. Both axes are realigned once either minimum is negative, so
            // dx can be negative.
            if (minX < 0 || minY < 0)
            {
                int dx = leftBound.getLeft() - shiftedX - minX;
                int dy = topY - shiftedY - minY;

                // With paging, every stage reruns with bounds moved by dx and dy, and the move is
                // undone afterward. Without paging, the finished geometry is moved directly.
                if (options.pagingFlag)
                {
                    leftBound.shift(dx);

                    shiftedX += dx;
                    topY += dy;
                    shiftedY += dy;

                    assignPositions();

                    leftBound.shift(-dx);

                    shiftedX -= dx;
                    topY -= dy;
                    shiftedY -= dy;
                }
                else
                {
                    Service.shift(ig, layoutEdges, dx, dy);
                }
            }
        }
        /// <summary>
        /// Clearing every edge's group first keeps groups from an earlier run from surviving.
        /// </summary>
        private void groupEdges()
        {
            for (int i = 0; i < layoutEdges.Length; i++)
            {
                layoutEdges[i].myGroup = null;
            }

            for (int i = 0; i < ig.Length; i++)
            {
                Vertex vertex = (Vertex) ig[i];
                Service.createEdgesGroups(vertex, INJECTION_TOP);
                Service.createEdgesGroups(vertex, INJECTION_BOTTOM);
            }
		}
        /// <summary>
        /// rightMediumExt is reset here because calculateMediumExtents adds to it edge by edge.
        /// </summary>
        private void calculateExtents()
        {
            for (int i = 0; i < ig.Length; i++)
            {
                Vertex vertex = (Vertex) ig[i];

                vertex.topExt = calculateExtent(vertex, INJECTION_TOP);
                vertex.bottomExt = calculateExtent(vertex, INJECTION_BOTTOM);
                vertex.leftExt = calculateExtent(vertex, INJECTION_LEFT);
                vertex.rightExt = calculateExtent(vertex, INJECTION_RIGHT);

                vertex.rightMediumExt = 0;
            }

            calculateMediumExtents();
        }

        /// <summary>
        /// A link counts when its end at this vertex is injected on this side: iDirected &gt;= 0
        /// tests the source side and &lt;= 0 the destination side, so 0 tests both. For links to
        /// other vertices, size is the maximum of noIconsExt and each nearby icon's size plus
        /// nIconsSpace. Self-links instead add to size.
        /// </summary>
        private int calculateExtent(Vertex vertex, int side)
        {
            bool isHorizontal = (side == INJECTION_TOP || side == INJECTION_BOTTOM);

            Link[] links = vertex.myLinks;
            int size = 0;
            for (int i = 0; i < links.Length; i++)
            {
                Link link = links[i];
                Edge edge = link.myEdge;

                if ((link.iDirected >= 0 && edge.srcInject == side) || (link.iDirected <= 0 && edge.dstInject == side))
                {
                    Vertex another = link.myVertex;

                    if (vertex != another)
                    {
                        size = System.Math.Max(size, options.noIconsExt);

                        for (int j = 0, count = edge.getIconCount(); j < count; j++)
                        {
                            Icon icon = edge.getIconAt(j);

                            // Only icons near this end count: near the source when iDirected is
                            // positive, near the destination when negative. iDirected 0 matches no
                            // icon.
                            int horPos = icon.getHorPos();

                            if ((link.iDirected > 0 && horPos == ICON_NEAR_TO_SRC) ||
                                (link.iDirected < 0 && horPos == ICON_NEAR_TO_DST))
                            {
                                int iconSize;
                                // Directed icons need width plus height, or only width in
                                // orthogonal mode. Undirected ones need their width on left and
                                // right sides and their height on top and bottom.
                                if (icon.isDirected())
                                {
                                    iconSize = !(options.bOrthogonalMode) ? (icon.getWidth() + icon.getHeight()) : (icon.getWidth());
                                }
                                else
                                {
                                    iconSize = !isHorizontal ? (icon.getWidth()) : (icon.getHeight());
                                }

                                size = System.Math.Max(size, iconSize + options.nIconsSpace);
                            }
                        }
                    }
                    else
                    {
                        // Example: a 40 by 60 vertex with nOutermostSpacePercents 25 adds
                        // 40*25/100 = 10 plus nRectanglesSpace for each matching self-link entry.
                        size +=
                            System.Math.Min(vertex.getHeight(), vertex.getWidth()) * options.nOutermostSpacePercents / 100 +
                            options.nRectanglesSpace;
                    }
                }
            }

            // count spaces for links
            if (!isHorizontal)
            {
                // Left and right sides also reserve 2*nLinesSpace per matching link, self-links
                // included, added after the icon maximum.
                for (int i = 0; i < links.Length; i++)
                {
                    Link link = links[i];
                    Edge edge = link.myEdge;

                    if ((link.iDirected >= 0 && edge.srcInject == side) || (link.iDirected <= 0 && edge.dstInject == side))
                    {
                        size = size + options.nLinesSpace * 2;
                    }
                }
            }

            return size;
        }
        /// <summary>
        /// For each link between two different vertices of one level, makes sure the room between
        /// them is at least the medium icon space plus mediumIconAdd. v1 and v2 are swapped when
        /// needed so that v1 is the left one.
        /// </summary>
        private void calculateMediumExtents()
        {
            // implementation for mediumIconSpace
            for (int i = 0; i < layoutEdges.Length; i++)
            {
                Edge connection = (Edge) layoutEdges[i];
                Vertex v1 = connection.vertex1, v2 = connection.vertex2;
                if (v1.level != v2.level || v1 == v2)
                {
                    continue;
                }

                int x = IconSpacing.calculateMediumIconsSpace(connection);
                if (x == 0)
                {
                    continue;
                }
                x += options.mediumIconAdd;

                int pos1 = v1.absPos, pos2 = v2.absPos, temp;
                Vertex temp2;
                if (pos1 > pos2)
                {
                    temp = pos1;
                    pos1 = pos2;
                    pos2 = temp;

                    temp2 = v1;
                    v1 = v2;
                    v2 = temp2;
                }

                int span = pos2 - pos1;
                Vertex[] level = ii[v1.level];
                // xx starts negative so that, once the first step adds v1's width, it measures the
                // room between v1's right extent and v2's left extent. It then grows by each
                // vertex in between and each spacing, stopping once there is enough.
                int xx = -v1.getWidth() - v1.rightExt - v2.leftExt;
                for (int j = pos1; j < pos2; j++)
                {
                    Vertex vertex = (Vertex) (level[j]);
                    xx += vertex.getWidth() + xCoordsAssigner.getNodesHSpace((Vertex) (level[j]), (Vertex) (level[j + 1]));
                    if (xx >= x)
                    {
                        break;
                    }
                }
                if (xx < x)
                {
                    // The shortfall is spread, rounded up, over the vertices from pos1 to pos2-1.
                    // Example: x 50, xx 20, span 3 gives addi (30+2)/3 = 10 for each of three
                    // vertices.
                    int addi = (x - xx + span - 1) / span;
                    for (int j = pos1; j < pos2; j++)
                    {
                        Vertex vertex = (Vertex) (level[j]);
                        vertex.rightMediumExt = vertex.rightMediumExt + addi;
                    }
                }
            }
        }


        /// <summary>
        /// Skips links within one level. For the other links, each icon's width, plus its height if
        /// directed, is offered to the left, right or middle of both end vertices by its vertical
        /// position; ICON_IN_THE_MIDDLE offers all three. Returns true if any extent grew.
        /// </summary>
        private bool extendForIcons()
        {
            bool changed = false;

            for (int i = 0; i < layoutEdges.Length; i++)
            {
                Icon icon;
                int pos, width;
                bool isDirectedIcon;

                Edge edge = (Edge) layoutEdges[i];
                
                if (edge.vertex1.level == edge.vertex2.level)
                {
                    continue;
                }

                for (int j = 0, count = edge.getIconCount(); j < count; j++)
                {
                    icon = edge.getIconAt(j);
                    int horPos = icon.getHorPos();
                    pos = icon.getVertPos();
                    width = icon.getWidth();
                    isDirectedIcon = icon.isDirected();
                    if (isDirectedIcon)
                    {
                        width = width + icon.getHeight();
                    }

                    bool inTheMiddle = horPos == ICON_IN_THE_MIDDLE;

                    // src, left position
                    if (inTheMiddle || pos == ICON_NEAR_TO_IN || pos == ICON_NEAR_TO_ONIN)
                    {
                        if (extendVertex(edge, true, width, -1))
                        {
                            changed = true;
                        }
                    }

                    // src, right position
                    if (inTheMiddle || pos == ICON_NEAR_TO_OUT || pos == ICON_NEAR_TO_ONOUT)
                    {
                        if (extendVertex(edge, true, width, 1))
                        {
                            changed = true;
                        }
                    }

                    // dst, left position
                    if (inTheMiddle || pos == ICON_NEAR_TO_IN || pos == ICON_NEAR_TO_ONIN)
                    {
                        if (extendVertex(edge, false, width, -1))
                        {
                            changed = true;
                        }
                    }

                    // dst, right position
                    if (inTheMiddle || pos == ICON_NEAR_TO_OUT || pos == ICON_NEAR_TO_ONOUT)
                    {
                        if (extendVertex(edge, false, width, 1))
                        {
                            changed = true;
                        }
                    }

                    // src, middle position
                    if (inTheMiddle || pos == ICON_ON_LINE)
                    {
                        if (extendVertex(edge, true, width, 0))
                        {
                            changed = true;
                        }
                    }

                    // dst, middle position
                    if (inTheMiddle || pos == ICON_ON_LINE)
                    {
                        if (extendVertex(edge, false, width, 0))
                        {
                            changed = true;
                        }
                    }
                }
            }

            return changed;
        }

        /// <summary>
        /// Only ever enlarges leftExt or rightExt, and position 0 is handled with the negative
        /// case. On the left the need is width minus the offset. On the right it is width minus the
        /// part of the vertex past the offset. Example: icon 30, vertex 40, offset 25 gives a right
        /// need of 30-15 = 15.
        /// </summary>
        private bool extendVertex(Edge edge, bool isSrc, int width, int position)
        {
            int offset = isSrc ? (edge.srcOffset) : (edge.dstOffset);
            Vertex vertex = isSrc ? edge.vertex1 : edge.vertex2;

            if (position <= 0)
            {
                width = width - offset;

                if (width > vertex.leftExt)
                {
                    vertex.leftExt = width;
                    return true;
                }                
            } 
            else if (position >= 0)
            {
                width -= vertex.getWidth() - offset;

                if (width > vertex.rightExt)
                {
                    vertex.rightExt = width;
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Runs after linksRouter has set the points that findIconSegment reads.
        /// </summary>
        private void assignIconSegments()
        {
            for (int i = 0; i < layoutEdges.Length; i++)
            {
                Edge edge = (Edge) layoutEdges[i];
                
                for (int j = 0; j < edge.getIconCount(); j++)
                {
                    Icon icon = edge.getIconAt(j);

                    icon.setSegment(findIconSegment(icon));
                }
            }
        }

        /// <summary>
        /// Returns i for the segment from point i to point i+1 that carries a middle icon, or -1.
        /// Icons not in the middle, self-links and, outside orthogonal mode, links across levels
        /// get -1. An edge with fewer than two points throws.
        /// </summary>
        private int findIconSegment(Icon icon)
        {
            Edge edge = icon.getParent();

            int points = edge.getPointCount();

            if (icon.getHorPos() == ICON_IN_THE_MIDDLE)
            {
                Vertex v1 = edge.vertex1, v2 = edge.vertex2;

                if (v1 == v2)
                {
                    // virtual link
                    return -1;
                }

                if (!options.bOrthogonalMode && v1.level != v2.level)
                {
                    return -1;
                }

                if (points < 2)
                {
                    throw new java.lang.RuntimeException("CPLY002");
                }
					
                if (points == 2) 
                {
                    return 0;
                }
                // Across levels, the first segment whose ends differ in x is used. If every
                // segment has equal x at both ends, the method throws.
                if (v1.level != v2.level)
                {
                    int i = 0;

                    for (; i < points - 1; i++)
                    {
                        if (edge.getPointAt(i).x != edge.getPointAt(i + 1).x)
                        {
                            break;
                        }
                    }
                    if (i == points - 1)
                    {
                        throw new java.lang.RuntimeException("CPLY003");
                    }

                    return i;
                }
                    
                // Within one level, edges of 3 to 6 points use the first horizontal segment (equal
                // y) among fixed middle candidates, or -1 if none is horizontal. More than 6
                // points throws.
                if (points == 3)
                {
                    Point p1 = edge.getPointAt(0);
                    Point p2 = edge.getPointAt(1);
                    Point p3 = edge.getPointAt(2);
                    if (p1.y == p2.y)
                    {
                        return 0;
                    }
                    if (p2.y == p3.y)
                    {
                        return 1;
                    }
                }
                else
                    if (points == 4)
                    {
                        if (edge.getPointAt(1).y == edge.getPointAt(2).y)
                        {
                            return 1;
                        }
                    }
                    else
                        if (points == 5)
                        {
                            Point p1 = edge.getPointAt(1);
                            Point p2 = edge.getPointAt(2);
                            Point p3 = edge.getPointAt(3);
                            if (p1.y == p2.y)
                            {
                                return 1;
                            }
                            if (p2.y == p3.y)
                            {
                                return 2;
                            }
                        }
                        else
                            if (points == 6)
                            {
                                if (edge.getPointAt(2).y == edge.getPointAt(3).y)
                                {
                                    return 2;
                                }
                            }
                            else
                            {
                                throw new java.lang.RuntimeException("CPLY004");
                            }
            }
			
            return -1;
        }
	}
}
