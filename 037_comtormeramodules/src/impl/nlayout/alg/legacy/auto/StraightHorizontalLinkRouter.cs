/*
 * Routes one edge as a polyline. It first tries the straight segment between the two injection
 * points. When the lines manager rejects that segment, it builds a detour with two bends at one
 * shared y, placed past the vertices standing between the ends in the level of the edge's first
 * vertex. route sets per-edge state through initRouteParameters, places the bends, pushes them
 * past already processed edges on the same level, and then fixPath repeatedly asks the lines
 * manager which piece collides and calls a shift helper until every piece passes or an exception
 * ends routing. The levels, level bounds and queue must be set before a detour is needed; the
 * straight case uses only the lines manager and tracer.
 */
using System;


namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
    public sealed partial class StraightHorizontalLinkRouter
        : LinkRouter
    {
        /// <summary>The levels; the edge's vertices and injection points; its bends (lu, lv) and
        /// their starting places (lw, lx); the line reused for checks, and the element that failed last.</summary>
        private Vertex[][] lk;
        private Vertex lo;
        private Vertex lp;
        private com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point ls;
        private com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point lt;
        private com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point lu;
        private com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point lv;
        private com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point lw;
        private com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point lx;
        /// <summary>
        /// mh is one reused line object: route, fixPath and shiftMiddleLine all overwrite it with
        /// set before each check, so any reference to it, mg included, shows whatever segment was
        /// set last.
        /// </summary>
        private com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line mh;
        /// <summary>
        /// mg is cleared in each fixPath pass only after the x bounds check, so when that check
        /// fails mg still holds the element that failed in the previous pass, and that element goes
        /// into the RelayoutException.
        /// </summary>
        private com.tormera.modules.impl.nlayout.alg.legacy.geometry.Element mg;
        /// <summary>
        /// Only the options and lines manager come in here; levels, level bounds and the queue stay
        /// null until their setters run, and mh starts as a zero-length line with no owner that is
        /// later reset with set for each check.
        /// </summary>
        public StraightHorizontalLinkRouter(Optioner optioner, com.tormera.modules.impl.nlayout.alg.legacy.geometry.LinesManager linesManager)
        {
            lines = null;
            queue = null;
            tracer = new LineTracer();
            lk = null;
            levelTops = null;
            levelBottoms = null;
            currentEdge = null;
            lo = null;
            lp = null;
            mg = null;
            mh = new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line(0, 0, 0, 0, null);
            options = optioner;
            lines = linesManager;
            geometer = new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Geometer(options);
        }
        public void setLayoutingQueue(LayoutingQueue layoutingQueue)
        {
            queue = layoutingQueue;
        }
        public void setLevels(Vertex[][] levels)
        {
            lk = levels;
        }
        public void setLevelsTop(int[] levelsTop)
        {
            levelTops = levelsTop;
        }
        public void setLevelsBottom(int[] levelsBottom)
        {
            levelBottoms = levelsBottom;
        }
        public void remove(Edge e)
        {
            e.removeFromLinesManager(lines);
        }
        public void route(Edge e)
        {
            // currentEdge and the injection points are kept in fields because every helper below
            // reads them instead of taking parameters.
            currentEdge=e;
            ls = currentEdge.getSrcInjectionPoint();
            lt = ((EdgeBase) currentEdge).getDstInjectionPoint();
            mh.set(ls.x,ls.y,lt.x,lt.y,currentEdge);
            // When the straight line passes, the path is just the two injection points and none of
            // the level data or the queue is read.
            if (lines.isCorrect(mh))
            {
                tracer.start(lines,currentEdge);
                tracer.addPoint(ls);
                tracer.addPoint(lt);
                tracer.finish();
            }
            else
            {
                initRouteParameters();
                Vertex [] levelVertices;
                levelVertices = lk[edgeLevel];
                int i;
                // The bend y starts at the injection point lying furthest in the detour's
                // direction: for way 1 the smaller of the two y values, otherwise the larger; the
                // loop only moves it further out.
                i = way!=1?Math.Max(ls.y,lt.y):Math.Min(ls.y,lt.y);
                int j;
                j = -1;
                // Only vertices strictly between the two ends by absPos count, and dummies are
                // skipped. For way 1, a vertex with top 40, topExt 5 and nRectanglesSpace 10 gives
                // 25, which replaces i when i is larger and records that vertex in j.
                for (int pos = minPos + 1; pos < maxPos; pos++)
                {
                    Vertex vertex;
                    vertex=levelVertices[pos];
                    if (vertex.isDummy)
                    {
                        continue;
                    }
                    if (way == 1)
                    {
                        int top;
                        top=vertex.getTop()-vertex.topExt-options.nRectanglesSpace;
                        if (i>top)
                        {
                            i=top;
                            j=pos;
                        }
                    }
                    else
                    {
                        int bottom;
                        bottom=vertex.getBottom()+vertex.bottomExt+options.nRectanglesSpace;
                        if (i<bottom)
                        {
                            i=bottom;
                            j=pos;
                        }
                    }
                }
                // The bend x is the centre of the vertex that last moved i, or the midpoint of the
                // injection x values when no vertex did; for example, ls.x 10 and lt.x 90 give 50.
                int k;
                if (j>=0)
                {
                    Vertex highest;
                    highest=levelVertices[j];
                    k=(highest.getLeft()+highest.getRight())/2;
                }
                else
                {
                    k=(ls.x+lt.x)/2;
                }
                // Both bends start at one point, and lw and lx start as copies of the injection
                // points. The shift helpers move these copies, never ls and lt themselves.
                lu=new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point(k,i,currentEdge);
                lv=new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point(k,i,currentEdge);
                lw=new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point(ls.x,ls.y,currentEdge);
                lx=new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point(lt.x,lt.y,currentEdge);
                // Order matters: the y is first pushed past processed edges, then fixPath spreads
                // the bends and resolves collisions from that y, and only the final points are
                // traced.
                adjustForProcessedEdges();
                fixPath();
                tracePath();
            }
        }
        /// <summary>
        /// Fills the per-edge fields that fixPath and the shift helpers read. srcDirection is 3 and
        /// dstDirection 4 when ls.x is smaller than lt.x, the two are swapped when it is larger,
        /// and both are 3 when the x values are equal; lineDirection is 1 for way 1 and 2
        /// otherwise.
        /// </summary>
        private void  initRouteParameters()
        {
            way=currentEdge.way;
            lo=currentEdge.vertex1;
            lp=currentEdge.vertex2;
            edgeLevel=lo.level;
            dstDirection=ls.x>=lt.x?3:4;
            srcDirection=ls.x<=lt.x?3:4;
            lineDirection=way!=1?2:1;
            // The pipe limits keep the bend between neighbouring levels. For way 1 with a previous
            // level, y may not go below that level's bottom plus the rectangle space. For way 2
            // with a next level, y may not exceed that level's top minus the space. Every other
            // case leaves the side unbounded.
            minPipeY=way!=1||edgeLevel<=0?int.MinValue:(levelBottoms[edgeLevel-1]+options.nRectanglesSpace);
            maxPipeY=way!=2||edgeLevel>=lk.Length-1?int.MaxValue:(levelTops[edgeLevel+1]-options.nRectanglesSpace);
            // minX and maxX are the gap between the two end vertices, ordered by absPos, less the
            // rectangle space on each side.
            minX=(((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)(lo.absPos<=lp.absPos?lo:lp)).getRight()+options.nRectanglesSpace);
            maxX=(((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)(lo.absPos<=lp.absPos?lp:lo)).getLeft()-options.nRectanglesSpace);
            minPos=Math.Min(lo.absPos,lp.absPos);
            maxPos=Math.Max(lo.absPos,lp.absPos);
            iconsSpace=IconSpacing.calculateMediumIconsSpace(currentEdge);
        }
        /// <summary>
        /// Spreads the bends iconsSpace apart around their shared x, then loops. Each pass checks
        /// the pipe limits and the x limits, then tests the middle piece (a point or a line), each
        /// bend, the source segment and the destination segment in that order. The first failure
        /// calls its shift helper and starts a new pass; the loop ends when all pieces pass.
        /// </summary>
        private void  fixPath()
        {
            int i;
            i=(lu.x+lv.x)/2;
            int j;
            // Example: centre 50 and iconsSpace 20 give 40 and 60, and with ls.x 10 below lt.x 90,
            // lu takes 40 and lv 60, so lu stays nearer the source. Integer division drops a unit
            // of an odd iconsSpace, and an iconsSpace below 2 leaves both bends on one x.
            j=i-iconsSpace/2;
            int k;
            k=i+iconsSpace/2;
            firstX=(ls.x>=lt.x?k:j);
            secondX=(ls.x>=lt.x?j:k);
            lu.x=firstX;
            lv.x=secondX;
            bool firstPass;
            firstPass=true;
            while (true)
            {
                // A bend outside the pipe is reported with the amount it is out by; for example, a
                // bend y of 30 against a minPipeY of 45 throws with 15.
                if (lu.y<minPipeY)
                {
                    throw new ExpandHorizontalPipeException(minPipeY-lu.y);
                }
                if (lu.y>maxPipeY)
                {
                    throw new ExpandHorizontalPipeException(lu.y-maxPipeY);
                }
                // The x limits are narrowed to the corner point on the smaller-x side and the one
                // on the larger-x side. Because minX and maxX are fields, the narrowing from
                // earlier passes is kept until the next route resets them.
                minX=Math.Max(minX,ls.x>=lt.x?lx.x:lw.x);
                maxX=Math.Min(maxX,ls.x>=lt.x?lw.x:lx.x);
                if (Math.Min(lu.x,lv.x)<minX||Math.Max(lu.x,lv.x)>maxX)
                {
                    // A bend outside the x range before any shift has run gives SHLR001. After a
                    // shift, the last reason from the lines manager decides: an edge leads to a
                    // RelayoutException with that reason and mg, and anything else leads to
                    // SHLR002.
                    if (firstPass)
                    {
                        throw new java.lang.RuntimeException("SHLR001");
                    }
                    com.tormera.modules.impl.nlayout.alg.legacy.geometry.Element reason;
                    reason=lines.getReason();
                    Object reasonObject;
                    reasonObject=reason.getObject();
                    if (reasonObject is Edge)
                    {
                        throw new RelayoutException(reason,mg);
                    }
                    throw new java.lang.RuntimeException("SHLR002");
                }
                firstPass=false;
                mg=null;
                // When the bends coincide there is no middle line, so only the single point is
                // checked.
                if (lu.Equals(lv))
                {
                    if (!lines.isCorrect(lu))
                    {
                        mg=lu;
                        shiftMiddlePoint();
                        continue;
                    }
                }
                else
                {
                    mh.set(lu.x,lu.y,lv.x,lv.y,currentEdge);
                    if (!lines.isCorrect(mh))
                    {
                        mg=mh;
                        shiftMiddleLine();
                        continue;
                    }
                    if (!lines.isCorrect(lu))
                    {
                        mg=lu;
                        shiftFirstPoint();
                        continue;
                    }
                    if (!lines.isCorrect(lv))
                    {
                        mg=lv;
                        shiftSecondPoint();
                        continue;
                    }
                }
                // The source segment runs from the corner lw to the first bend lu, and the
                // destination segment from lx to lv.
                mh.set(lw.x,lw.y,lu.x,lu.y,currentEdge);
                if (!lines.isCorrect(mh))
                {
                    mg=mh;
                    shiftSourceSegment();
                    continue;
                }
                mh.set(lx.x,lx.y,lv.x,lv.y,currentEdge);
                if (!lines.isCorrect(mh))
                {
                    mg=mh;
                    shiftDestinationSegment();
                    continue;
                }
                break;
            }
        }
        /// <summary>
        /// Reads why the last check failed and pushes lu in the source direction and lv in the
        /// destination direction away from that point or line; any other kind of obstacle ends
        /// routing with SHLR003.
        /// </summary>
        private void  shiftMiddlePoint()
        {
            com.tormera.modules.impl.nlayout.alg.legacy.geometry.Element reason;
            reason=lines.getReason();
            if (reason is com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point)
            {
                com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point point;
                point=(com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point) reason;
                geometer.shiftPointForOK(lu,point,srcDirection);
                geometer.shiftPointForOK(lv,point,dstDirection);
            }
            else
            if (reason is com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line)
            {
                com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line line;
                line=(com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line) reason;
                geometer.shiftPointForOK(lu,line,srcDirection);
                geometer.shiftPointForOK(lv,line,dstDirection);
            }
            else
            {
                throw new java.lang.RuntimeException("SHLR003");
            }
        }
        /// <summary>
        /// Moves the whole middle line by lineDirection away from the obstacle and copies its new y
        /// to both bends. A line owned by an edge whose vertices are not both on this level becomes
        /// a RelayoutException. The reason's object is cast to Edge, so a blocking line is expected
        /// to belong to an edge.
        /// </summary>
        private void  shiftMiddleLine()
        {
            com.tormera.modules.impl.nlayout.alg.legacy.geometry.Element reason;
            reason=lines.getReason();
            int i;
            if (reason is com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point)
            {
                geometer.shiftLineForOK(mh,(com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point) reason,lineDirection);
                i=mh.getY1();
            }
            else
            if (reason is com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line)
            {
                Object reasonObject;
                reasonObject=reason.getObject();
                Edge other;
                other=(Edge) reasonObject;
                if (other.vertex1.level!=edgeLevel||other.vertex2.level!=edgeLevel)
                {
                    throw new RelayoutException(reason,mh);
                }
                geometer.shiftLineForNotCross(mh,(com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line) reason,lineDirection);
                i=mh.getY1();
            }
            else
            {
                throw new java.lang.RuntimeException("SHLR004");
            }
            // After the height change, the x values of the bends and corners go back to firstX,
            // secondX and the injection x values, which undoes earlier sideways shifts; the corner
            // y values are kept.
            lv.y=i;
            lu.y=i;
            lu.x=firstX;
            lv.x=secondX;
            lw.x=ls.x;
            lx.x=lt.x;
        }
        /// <summary>
        /// Moves the first bend and the source corner together in the source direction, away from
        /// the point, line or rectangle that blocked the segment from lw to lu. When the geometer
        /// cannot shift past a line, the result is a RelayoutException with mh; point and rectangle
        /// failures end with their own codes.
        /// </summary>
        private void  shiftSourceSegment()
        {
            com.tormera.modules.impl.nlayout.alg.legacy.geometry.Element reason;
            reason=lines.getReason();
            if (reason is com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point)
            {
                try
                {
                    geometer.shiftOnePointForOK(lu,lw,(com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point) reason,srcDirection);
                }
                catch (com.tormera.modules.impl.nlayout.alg.legacy.geometry.CannotShiftException)
                {
                    throw new java.lang.RuntimeException("SHLR005");
                }
            }
            else
            if (reason is com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line)
            {
                try
                {
                    geometer.shiftOnePointForNotCross(lu,lw,(com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line) reason,srcDirection);
                }
                catch (com.tormera.modules.impl.nlayout.alg.legacy.geometry.CannotShiftException)
                {
                    throw new RelayoutException(reason,mh);
                }
            }
            else if (reason is com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)
            {
                try
                {
                    geometer.shiftOnePointForOK(lu,lw,(com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle) reason,srcDirection);
                }
                catch (com.tormera.modules.impl.nlayout.alg.legacy.geometry.CannotShiftException)
                {
                    throw new java.lang.RuntimeException("SHLR006");
                }
            }
            else
            {
                throw new java.lang.RuntimeException("SHLR007");
            }
        }
        /// <summary>
        /// Mirrors shiftSourceSegment for lv, lx and the destination direction, with codes SHLR008
        /// to SHLR010.
        /// </summary>
        private void  shiftDestinationSegment()
        {
            com.tormera.modules.impl.nlayout.alg.legacy.geometry.Element reason;
            reason=lines.getReason();
            if (reason is com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point)
            {
                try
                {
                    geometer.shiftOnePointForOK(lv,lx,(com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point) reason,dstDirection);
                }
                catch (com.tormera.modules.impl.nlayout.alg.legacy.geometry.CannotShiftException)
                {
                    throw new java.lang.RuntimeException("SHLR008");
                }
            }
            else
            if (reason is com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line)
            {
                try
                {
                    geometer.shiftOnePointForNotCross(lv,lx,(com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line) reason,dstDirection);
                }
                catch (com.tormera.modules.impl.nlayout.alg.legacy.geometry.CannotShiftException)
                {
                    throw new RelayoutException(reason,mh);
                }
            }
            else if (reason is com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)
            {
                try
                {
                    geometer.shiftOnePointForOK(lv,lx,(com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle) reason,dstDirection);
                }
                catch (com.tormera.modules.impl.nlayout.alg.legacy.geometry.CannotShiftException)
                {
                    throw new java.lang.RuntimeException("SHLR009");
                }
            }
            else
            {
                throw new java.lang.RuntimeException("SHLR010");
            }
        }
        /// <summary>
        /// Shifts only the first bend, in the source direction, away from a blocking point or line.
        /// </summary>
        private void  shiftFirstPoint()
        {
            com.tormera.modules.impl.nlayout.alg.legacy.geometry.Element reason;
            reason=lines.getReason();
            if (reason is com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point)
            {
                geometer.shiftPointForOK(lu,(com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point) reason,srcDirection);
            }
            else
            if (reason is com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line)
            {
                geometer.shiftPointForOK(lu,(com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line) reason,srcDirection);
            }
            else
            {
                throw new java.lang.RuntimeException("SHLR011");
            }
        }
        /// <summary>
        /// Shifts only the second bend, in the destination direction, away from a blocking point or
        /// line.
        /// </summary>
        private void  shiftSecondPoint()
        {
            com.tormera.modules.impl.nlayout.alg.legacy.geometry.Element reason;
            reason=lines.getReason();
            if (reason is com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point)
            {
                geometer.shiftPointForOK(lv,(com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point) reason,dstDirection);
            }
            else
            if (reason is com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line)
            {
                geometer.shiftPointForOK(lv,(com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line) reason,dstDirection);
            }
            else
            {
                throw new java.lang.RuntimeException("SHLR012");
            }
        }
        /// <summary>
        /// Moves the shared bend y out past edges already routed. It only looks at processed edges
        /// that come before this one in the queue, have both vertices on this level and have more
        /// than three points. The y of such an edge's third point, which is the first bend of a
        /// path traced by tracePath, must be cleared by at least nLinesSpace, or by aboveSpace plus
        /// nIconsSpace when aboveSpace is positive; other ways mirror this with underSpace.
        /// </summary>
        private void  adjustForProcessedEdges()
        {
            int i;
            i=lu.y;
            com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator iterator;
            iterator=queue.beforeObjects(currentEdge);
            if (iterator!=null)
            {
                for (;!iterator.atEnd();iterator.advance())
                {
                    Processible processible;
                    processible=(Processible) iterator.get();
                    if (processible.isProcessed()&&processible is Edge)
                    {
                        Edge other;
                        other=(Edge) processible;
                        // Example for way 1: a processed edge with third-point y 100, nLinesSpace
                        // 8, aboveSpace 12 and nIconsSpace 4 limits i first to 92 and then to 84.
                        if (other.vertex1.level==edgeLevel&&other.vertex2.level==edgeLevel&&other.getPointCount()>3)
                        {
                            int j;
                            j=other.getPointAt(2).y;
                            if (way==1)
                            {
                                i=Math.Min(i,j-options.nLinesSpace);
                                int k;
                                k=other.aboveSpace;
                                if (k>0)
                                {
                                    i=Math.Min(i,j-k-options.nIconsSpace);
                                }
                            }
                            else
                            {
                                i=Math.Max(i,j+options.nLinesSpace);
                                int l;
                                l=other.underSpace;
                                if (l>0)
                                {
                                    i=Math.Max(i,j+l+options.nIconsSpace);
                                }
                            }
                        }
                    }
                }
            }
            // The edge's own space is applied last, even when no other edge matched. For example,
            // with underSpace 10, nIconsSpace 4 and nLinesSpace 8, way 1 lowers i by 10 + 4 - 8 =
            // 6, from 84 to 78.
            if (way==1)
            {
                int i2;
                i2=currentEdge.underSpace;
                if (i2>0)
                {
                    i-=i2+options.nIconsSpace-options.nLinesSpace;
                }
            }
            else
            {
                int j2;
                j2=currentEdge.aboveSpace;
                if (j2>0)
                {
                    i+=j2+options.nIconsSpace-options.nLinesSpace;
                }
            }
            lv.y=i;
            lu.y=i;
        }
        /// <summary>
        /// Hands the six points to the tracer in path order: source, source corner, both bends,
        /// destination corner, destination.
        /// </summary>
        private void  tracePath()
        {
            tracer.start(lines,currentEdge);
            tracer.addPoint(ls);
            tracer.addPoint(lw);
            tracer.addPoint(lu);
            tracer.addPoint(lv);
            tracer.addPoint(lx);
            tracer.addPoint(lt);
            tracer.finish();
        }
        private Optioner options;
        private com.tormera.modules.impl.nlayout.alg.legacy.geometry.LinesManager lines;
        private com.tormera.modules.impl.nlayout.alg.legacy.geometry.Geometer geometer;
        private LayoutingQueue queue;
        private LineTracer tracer;
        private int[] levelTops;
        private int[] levelBottoms;
        private Edge currentEdge;
        /// <summary>
        /// For way 1 the detour goes past vertex tops toward smaller y; for any other value it goes
        /// past vertex bottoms toward larger y.
        /// </summary>
        private int way;
        private int edgeLevel;
        private int minPipeY;
        private int maxPipeY;
        private int minX;
        private int maxX;
        private int minPos;
        private int maxPos;
        private int dstDirection;
        private int srcDirection;
        private int lineDirection;
        private int iconsSpace;
        /// <summary>
        /// firstX and secondX keep the spread bend x values from fixPath, and shiftMiddleLine
        /// restores them after each height change.
        /// </summary>
        private int firstX;
        private int secondX;
    }
}
