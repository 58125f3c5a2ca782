/*
 * Routes one edge of a leveled layout as a four-point polyline and keeps the LinesManager in step
 * with it. The four points run from the source injection point to a source bend, then a
 * destination bend, then the destination injection point. remove takes part of an edge's current
 * route out of the LinesManager and leaves its bends on the edge as fantom points; route reuses
 * those bends as its starting points. route then moves each bend away from neighbour vertices and
 * loops over conflict checks, shifting one bend at a time until everything passes or an exception
 * asks for a wider gap between levels or a relayout. The level data must be supplied through the
 * setters before route runs, and the accepted route is registered through LineTracer.
 */
#pragma warning disable 109

namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/impl/nlayout/alg/legacy/auto/LinkRouter;")]
    [com.ms.vjsharp.cor.JavaFlags((short)48)]
    public sealed class StraightVerticalLinkRouter : LinkRouter
    {
        private Optioner optioner;
        /// <summary>
        /// Registry of placed elements; each segment and bend is tested with isCorrect, and after a
        /// failure getReason names the blocking element.
        /// </summary>
        private com.tormera.modules.impl.nlayout.alg.legacy.geometry.LinesManager linesManager;
        private com.tormera.modules.impl.nlayout.alg.legacy.geometry.Geometer geometer;
        private LineTracer lineTracer;
        /// <summary>
        /// Vertices per level, indexed by level and then by each vertex's absPos;
        /// avoidNeighbourVertices walks these arrays.
        /// </summary>
        private Vertex[][] levels;
        /// <summary>
        /// Top y of each level; route subtracts nRectanglesSpace from the entry for the
        /// higher-indexed end level to get pipeBottom.
        /// </summary>
        private int[] levelsTop;
        /// <summary>
        /// Bottom y of each level; route adds nRectanglesSpace to the entry for the lower-indexed
        /// end level to get pipeTop.
        /// </summary>
        private int[] levelsBottom;
        /// <summary>
        /// Working state for route, from here through dstMinSegment; each call overwrites it, and
        /// the private helpers read these fields instead of taking parameters.
        /// </summary>
        private Edge edge;
        private Vertex srcVertex;
        private Vertex dstVertex;
        private com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point srcInjection;
        private com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point dstInjection;
        private com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point srcBend;
        private com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point dstBend;
        private int srcLevel;
        private int dstLevel;
        /// <summary>
        /// Either 1 or 2, passed to Geometer whenever that end's bend is shifted. The end on the
        /// smaller level index gets 2, and the minimum-segment rule pushes its bend to a larger y.
        /// The other end gets 1, and both ends get 1 when the levels are equal.
        /// </summary>
        private int srcShiftDirection;
        private int dstShiftDirection;
        /// <summary>
        /// Vertical band between the two end levels that the bends must stay in; route narrows it
        /// as each bend is placed.
        /// </summary>
        private int pipeTop;
        private int pipeBottom;
        /// <summary>
        /// Shortest allowed segment from an injection point to its bend: the IconSpacing value for
        /// that end plus minFirstSegLength.
        /// </summary>
        private int srcMinSegment;
        private int dstMinSegment;
        /// <summary>
        /// Scratch objects reused on every call; tempLine holds the segment most recently tested
        /// and is the one passed to RelayoutException.
        /// </summary>
        private com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line tempLine = new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line(0, 0, 0, 0, null);
        private com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle tempRectangle = new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle(0, 0, 0, 0, null);
        private com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point tempSrcPoint = new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point(0, 0, null);
        private com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point tempDstPoint = new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point(0, 0, null);

        /// <summary>
        /// Only the Optioner and LinesManager arrive here; the level arrays come later through the
        /// setters.
        /// </summary>
        public StraightVerticalLinkRouter(Optioner optioner, com.tormera.modules.impl.nlayout.alg.legacy.geometry.LinesManager linesManager)
        {
            this.linesManager = null;
            lineTracer = new LineTracer();
            levels = null;
            levelsTop = null;
            levelsBottom = null;
            edge = null;
            srcVertex = null;
            dstVertex = null;
            this.optioner = optioner;
            this.linesManager = linesManager;
            geometer = new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Geometer(this.optioner);
        }

        public void setLayoutingQueue(LayoutingQueue layoutingQueue)
        {
        }

        public void setLevels(Vertex[][] levels)
        {
            this.levels = levels;
        }

        public void setLevelsTop(int[] levelsTop)
        {
            this.levelsTop = levelsTop;
        }

        public void setLevelsBottom(int[] levelsBottom)
        {
            this.levelsBottom = levelsBottom;
        }

        /// <summary>
        /// Removes one segment of the edge's stored route, which must have two to four points, from
        /// the LinesManager. It also records the edge's bends as fantom points, so that route can
        /// start again from them.
        /// </summary>
        public void remove(Edge e)
        {
            edge = e;
            int pointCount = edge.getPointCount();
            com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point first = null;
            com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point second = null;
            if ((pointCount < 2) || (pointCount > 4))
            {
                throw new java.lang.RuntimeException("SVLR001");
            }

            // A two-point route is one straight segment; the fantom fields are left as they were.
            if (pointCount == 2)
            {
                first = edge.getPointAt(0);
                second = edge.getPointAt(1);
            }
            else
            {
                com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point point0 = edge.getPointAt(0);
                com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point point1 = edge.getPointAt(1);
                com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point point2 = edge.getPointAt(2);
                // A vertical first segment makes point 1 the source bend, and the segment from it
                // to point 2 is removed. With four points, point 2 is the destination bend and
                // becomes dstFantom; with three points it is the destination itself, so dstFantom
                // is cleared.
                if (point0.x == point1.x)
                {
                    first = point1;
                    second = point2;
                    edge.srcFantom = first;
                    edge.dstFantom = (pointCount != 4) ? null : second;
                }
                else
                {
                    // A slanted first segment means there is no source bend, so exactly three
                    // points are required. The segment from point 0 to point 1 is removed, and
                    // point 1 is kept as dstFantom.
                    if (pointCount != 3)
                    {
                        throw new java.lang.RuntimeException("SVLR002");
                    }

                    first = point0;
                    second = point1;
                    edge.srcFantom = null;
                    edge.dstFantom = second;
                }
            }

            // Only this segment leaves the LinesManager here; route later removes each
            // injection-to-fantom segment and the fantom points themselves.
            tempLine.set(first.x, first.y, second.x, second.y, edge);
            linesManager.remove(tempLine);
        }

        /// <summary>
        /// Builds and registers a route for e and needs the level setters called first. It throws
        /// ExpandHorizontalPipeException with the missing distance when a bend cannot fit between
        /// the levels. It throws RelayoutException when shifting a bend cannot clear a conflict.
        /// </summary>
        [com.ms.vjsharp.cor.JavaThrownExceptions("2;com/tormera/modules/impl/nlayout/alg/legacy/auto/RelayoutException;com/tormera/modules/impl/nlayout/alg/legacy/auto/ExpandHorizontalPipeException;")]
        public void route(Edge e)
        {
            edge = e;
            srcInjection = edge.getSrcInjectionPoint();
            dstInjection = edge.getDstInjectionPoint();
            com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point srcFantom = edge.srcFantom;
            // A fantom left by remove becomes the bend again, once its remaining segment and point
            // are taken out so that the edge cannot collide with its own old route.
            if (srcFantom != null)
            {
                tempLine.set(srcInjection.x, srcInjection.y, srcFantom.x, srcFantom.y, edge);
                linesManager.remove(tempLine);
                linesManager.remove(srcFantom);
                edge.srcFantom = null;
                srcBend = srcFantom;
            }
            else
            {
                // Without a fantom the bend starts at the injection point, and the checks that
                // depend on the bend are skipped while it still equals that point.
                srcBend = new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point(srcInjection.x, srcInjection.y, edge);
            }

            com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point dstFantom = edge.dstFantom;
            if (dstFantom != null)
            {
                tempLine.set(dstInjection.x, dstInjection.y, dstFantom.x, dstFantom.y, edge);
                linesManager.remove(tempLine);
                linesManager.remove(dstFantom);
                edge.dstFantom = null;
                dstBend = dstFantom;
            }
            else
            {
                dstBend = new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point(dstInjection.x, dstInjection.y, edge);
            }

            srcVertex = edge.vertex1;
            dstVertex = edge.vertex2;
            srcLevel = srcVertex.level;
            dstLevel = dstVertex.level;
            srcShiftDirection = (srcLevel >= dstLevel) ? 1 : 2;
            dstShiftDirection = (dstLevel >= srcLevel) ? 1 : 2;
            // Example: end levels 1 and 3, levelsBottom[1] = 200, levelsTop[3] = 400 and
            // nRectanglesSpace = 10 give a pipe from 210 to 390.
            pipeTop = levelsBottom[System.Math.Min(srcLevel, dstLevel)] + optioner.nRectanglesSpace;
            pipeBottom = levelsTop[System.Math.Max(srcLevel, dstLevel)] - optioner.nRectanglesSpace;
            srcMinSegment = IconSpacing.calculateSrcIconHeight(edge) + optioner.minFirstSegLength;
            dstMinSegment = IconSpacing.calculateDstIconHeight(edge) + optioner.minFirstSegLength;
            // The source side runs first and the destination side second, each moving its own bend
            // before any conflict check.
            avoidNeighbourVertices(true);
            avoidNeighbourVertices(false);
            // Each pass enforces segment length and pipe bounds, then tests the middle segment,
            // the source side and the destination side in that order. Any fix restarts the pass so
            // that every check sees the moved bend; only a pass with no failures ends the loop.
            while (true)
            {
                if (!srcInjection.Equals(srcBend))
                {
                    int injectionY = srcInjection.y;
                    int bendY = srcBend.y;
                    // Example: injection y 100, bend y 105, srcMinSegment 20, source on the
                    // smaller level index, so the bend moves to 120. With pipeBottom 110 the
                    // exception asks for 10 more; otherwise pipeTop rises to 120.
                    if (System.Math.Abs(injectionY - bendY) < srcMinSegment)
                    {
                        srcBend.y = injectionY + ((srcLevel >= dstLevel) ? (-srcMinSegment) : srcMinSegment);
                    }

                    if (srcLevel < dstLevel)
                    {
                        if (srcBend.y > pipeBottom)
                        {
                            throw new ExpandHorizontalPipeException(srcBend.y - pipeBottom);
                        }

                        // Raising pipeTop to this bend stops the destination bend, which is
                        // checked against pipeTop, from being placed above it.
                        pipeTop = System.Math.Max(pipeTop, srcBend.y);
                    }
                    else
                    {
                        if (srcBend.y < pipeTop)
                        {
                            throw new ExpandHorizontalPipeException(pipeTop - srcBend.y);
                        }

                        pipeBottom = System.Math.Min(pipeBottom, srcBend.y);
                    }
                }

                if (!dstInjection.Equals(dstBend))
                {
                    // Mirror of the source step, with the roles of the two levels swapped.
                    int injectionY = dstInjection.y;
                    int bendY = dstBend.y;
                    if (System.Math.Abs(injectionY - bendY) < dstMinSegment)
                    {
                        dstBend.y = injectionY + ((dstLevel >= srcLevel) ? (-dstMinSegment) : dstMinSegment);
                    }

                    if (dstLevel < srcLevel)
                    {
                        if (dstBend.y > pipeBottom)
                        {
                            throw new ExpandHorizontalPipeException(dstBend.y - pipeBottom);
                        }

                        pipeTop = System.Math.Max(pipeTop, dstBend.y);
                    }
                    else
                    {
                        if (dstBend.y < pipeTop)
                        {
                            throw new ExpandHorizontalPipeException(pipeTop - dstBend.y);
                        }

                        pipeBottom = System.Math.Min(pipeBottom, dstBend.y);
                    }
                }

                // resolveBendConflict reads the failure reason left by this isCorrect call, so no
                // other check may come between them.
                tempLine.set(srcBend.x, srcBend.y, dstBend.x, dstBend.y, edge);
                if (!linesManager.isCorrect(tempLine))
                {
                    resolveBendConflict();
                    continue;
                }

                if (!srcInjection.Equals(srcBend))
                {
                    // A conflict on the injection segment is not shifted away, because the handler
                    // always throws.
                    tempLine.set(srcInjection.x, srcInjection.y, srcBend.x, srcBend.y, edge);
                    if (!linesManager.isCorrect(tempLine))
                    {
                        handleSrcSegmentConflict();
                        continue;
                    }

                    // The bend point itself is tested apart from the segments that meet at it.
                    if (!linesManager.isCorrect(srcBend))
                    {
                        fixSrcBendPoint();
                        continue;
                    }
                }

                if (!dstInjection.Equals(dstBend))
                {
                    tempLine.set(dstInjection.x, dstInjection.y, dstBend.x, dstBend.y, edge);
                    if (!linesManager.isCorrect(tempLine))
                    {
                        handleDstSegmentConflict();
                        continue;
                    }

                    if (!linesManager.isCorrect(dstBend))
                    {
                        fixDstBendPoint();
                        continue;
                    }
                }

                break;
            }

            // Registers the accepted route in order from source to destination.
            lineTracer.start(linesManager, edge);
            lineTracer.addPoint(srcInjection);
            lineTracer.addPoint(srcBend);
            lineTracer.addPoint(dstBend);
            lineTracer.addPoint(dstInjection);
            lineTracer.finish();
        }

        /// <summary>
        /// Dispatches on the kind of element that blocked the middle segment; any kind other than
        /// Rectangle, Line or Point throws SVLR003.
        /// </summary>
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;com/tormera/modules/impl/nlayout/alg/legacy/auto/RelayoutException;")]
        private void resolveBendConflict()
        {
            com.tormera.modules.impl.nlayout.alg.legacy.geometry.Element reason = linesManager.getReason();
            if (reason is com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)
            {
                shiftForRectangle((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle)reason);
            }
            else if (reason is com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line)
            {
                shiftForLine((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line)reason);
            }
            else if (reason is com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point)
            {
                shiftForPoint((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point)reason);
            }
            else
            {
                throw new java.lang.RuntimeException("SVLR003");
            }
        }

        /// <summary>
        /// A blocking rectangle must belong to a vertex on one of the edge's two levels, and the
        /// bend on that level is moved away from it. When both levels are equal, the source bend
        /// moves. A failed shift raises a RuntimeException, not a RelayoutException.
        /// </summary>
        private void shiftForRectangle(com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle rectangle)
        {
            Vertex vertex = (Vertex)rectangle.getObject();
            int level = vertex.level;
            if ((level != srcLevel) && (level != dstLevel))
            {
                throw new java.lang.RuntimeException("SVLR004");
            }

            try
            {
                if (level == srcLevel)
                {
                    geometer.shiftOnePointForOK(srcBend, dstBend, rectangle, srcShiftDirection);
                }
                else
                {
                    geometer.shiftOnePointForOK(dstBend, srcBend, rectangle, dstShiftDirection);
                }
            }
            catch (com.tormera.modules.impl.nlayout.alg.legacy.geometry.CannotShiftException)
            {
                throw new java.lang.RuntimeException("SVLR005");
            }
        }

        /// <summary>
        /// Moves the bend chosen by getShiftSide so that the middle segment stops crossing the
        /// other edge's line. A failed shift asks for relayout. So does a shift that carries the
        /// bend past the pipe edge on the side away from its injection point. tempLine still holds
        /// the middle segment as it was tested before the shift.
        /// </summary>
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;com/tormera/modules/impl/nlayout/alg/legacy/auto/RelayoutException;")]
        private void shiftForLine(com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line line)
        {
            Edge other = (Edge)line.getObject();
            int side = getShiftSide(other);
            try
            {
                if (side == 3)
                {
                    geometer.shiftOnePointForNotCross(srcBend, dstBend, line, srcShiftDirection);
                    // With the source injection above the destination, the bend may not pass
                    // pipeBottom; with it below, the bend may not pass pipeTop.
                    if (((srcInjection.y < dstInjection.y) && (srcBend.y > pipeBottom)) || ((srcInjection.y > dstInjection.y) && (srcBend.y < pipeTop)))
                    {
                        throw new RelayoutException(line, tempLine);
                    }
                }
                else
                {
                    geometer.shiftOnePointForNotCross(dstBend, srcBend, line, dstShiftDirection);
                    if (((dstInjection.y < srcInjection.y) && (dstBend.y > pipeBottom)) || ((dstInjection.y > srcInjection.y) && (dstBend.y < pipeTop)))
                    {
                        throw new RelayoutException(line, tempLine);
                    }
                }
            }
            catch (com.tormera.modules.impl.nlayout.alg.legacy.geometry.CannotShiftException)
            {
                throw new RelayoutException(line, tempLine);
            }
        }

        /// <summary>
        /// A point owned by a non-edge, or by an edge this one may not cross, is avoided by moving
        /// the bend that getShiftSide picks; a failed shift asks for relayout.
        /// </summary>
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;com/tormera/modules/impl/nlayout/alg/legacy/auto/RelayoutException;")]
        private void shiftForPoint(com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point point)
        {
            object owner = point.getObject();
            if (!(owner is Edge) || !EdgesCrossPermitter.permitCrossing(edge, (Edge)owner))
            {
                int side = getShiftSide(owner);
                try
                {
                    if (side == 3)
                    {
                        geometer.shiftOnePointForOK(srcBend, dstBend, point, srcShiftDirection);
                    }
                    else
                    {
                        geometer.shiftOnePointForOK(dstBend, srcBend, point, dstShiftDirection);
                    }
                }
                catch (com.tormera.modules.impl.nlayout.alg.legacy.geometry.CannotShiftException)
                {
                    throw new RelayoutException(point, tempLine);
                }
            }
            else
            {
                // Crossing is permitted, so both bends are tried on scratch copies and neither
                // real bend changes until one is chosen. Each trial is shifted against the other
                // end's real bend.
                tempSrcPoint.set(srcBend.x, srcBend.y, edge);
                com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point srcCandidate = tempSrcPoint;
                try
                {
                    geometer.shiftOnePointForOK(srcCandidate, dstBend, point, srcShiftDirection);
                }
                catch (com.tormera.modules.impl.nlayout.alg.legacy.geometry.CannotShiftException)
                {
                    srcCandidate = null;
                }

                tempDstPoint.set(dstBend.x, dstBend.y, edge);
                com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point dstCandidate = tempDstPoint;
                try
                {
                    geometer.shiftOnePointForOK(dstCandidate, srcBend, point, dstShiftDirection);
                }
                catch (com.tormera.modules.impl.nlayout.alg.legacy.geometry.CannotShiftException)
                {
                    dstCandidate = null;
                }

                if ((srcCandidate == null) && (dstCandidate == null))
                {
                    if (owner == null)
                    {
                        throw new java.lang.RuntimeException("SVLR006");
                    }
                    else
                    {
                        throw new RelayoutException(point, tempLine);
                    }
                }
                else if (srcCandidate == null)
                {
                    dstBend.set(dstCandidate.x, dstCandidate.y);
                }
                else if (dstCandidate == null)
                {
                    srcBend.set(srcCandidate.x, srcCandidate.y);
                }
                else if (System.Math.Abs(srcBend.y - srcCandidate.y) < System.Math.Abs(dstBend.y - dstCandidate.y))
                {
                    srcBend.set(srcCandidate.x, srcCandidate.y);
                }
                else
                {
                    dstBend.set(dstCandidate.x, dstCandidate.y);
                }
            }
        }

        /// <summary>
        /// Moves one bend so that the slanted middle segment clears the vertices beside that end's
        /// vertex on its level. A vertical middle segment needs nothing. The walk starts beside the
        /// vertex and heads toward the other bend, turning each neighbour in the way into a
        /// rectangle obstacle. It assumes absPos is the vertex's index in its level array.
        /// </summary>
        private void avoidNeighbourVertices(bool fromSource)
        {
            if (srcBend.x == dstBend.x)
            {
                return;
            }

            int startX;
            int startY;
            int endX;
            int endY;
            int step;
            int direction;
            Vertex vertex;
            if (fromSource)
            {
                startX = srcBend.x;
                startY = srcBend.y;
                endX = dstBend.x;
                endY = dstBend.y;
                vertex = srcVertex;
                // Walks left (-1) when the other bend lies to the left, otherwise right (+1).
                step = (srcBend.x >= dstBend.x) ? -1 : 1;
                direction = srcShiftDirection;
            }
            else
            {
                startX = dstBend.x;
                startY = dstBend.y;
                endX = srcBend.x;
                endY = srcBend.y;
                vertex = dstVertex;
                step = (dstBend.x >= srcBend.x) ? -1 : 1;
                direction = dstShiftDirection;
            }

            Vertex[] levelVertices = levels[vertex.level];
            for (int index = vertex.absPos + step; (index >= 0) && (index < levelVertices.Length); index += step)
            {
                Vertex neighbour = levelVertices[index];
                bool clear;
                // With direction 2 a neighbour counts only if its top is below the bend (greater
                // y); with direction 1, only if its bottom is above it.
                if (direction == 2)
                {
                    if (neighbour.getTop() > startY)
                    {
                        clear = false;
                    }
                    else
                    {
                        clear = true;
                    }
                }
                else if (neighbour.getBottom() < startY)
                {
                    clear = false;
                }
                else
                {
                    clear = true;
                }

                if (clear)
                {
                    continue;
                }

                int top = neighbour.getTop();
                // crossX is the x that Geometer gives for the current segment at the neighbour's
                // top y; if it falls short of the neighbour's near edge, the segment misses that
                // neighbour.
                int crossX = com.tormera.modules.impl.nlayout.alg.legacy.geometry.Geometer.calculateIntersectionWithHorizontal(startX, startY, endX, endY, top);
                if (step > 0)
                {
                    if (crossX < neighbour.getLeft())
                    {
                        continue;
                    }

                    // The obstacle spans from the neighbour's near edge to the other bend's x over
                    // the neighbour's full height, so the shift clears the whole stretch the
                    // segment crosses.
                    tempRectangle.set(neighbour.getLeft(), neighbour.getTop(), endX - neighbour.getLeft(), neighbour.getHeight(), null);
                }
                else
                {
                    if (crossX > neighbour.getRight())
                    {
                        continue;
                    }

                    tempRectangle.set(endX, neighbour.getTop(), neighbour.getRight() - endX, neighbour.getHeight(), null);
                }

                try
                {
                    if (fromSource)
                    {
                        geometer.shiftOnePointForOK(srcBend, dstBend, tempRectangle, direction);
                        // Later neighbours are tested against the segment from the bend's new
                        // position.
                        startX = srcBend.x;
                        startY = srcBend.y;
                    }
                    else
                    {
                        geometer.shiftOnePointForOK(dstBend, srcBend, tempRectangle, direction);
                        startX = dstBend.x;
                        startY = dstBend.y;
                    }
                }
                catch (com.tormera.modules.impl.nlayout.alg.legacy.geometry.CannotShiftException)
                {
                    throw new java.lang.RuntimeException("SVLR007");
                }
            }
        }

        /// <summary>
        /// A line or point blocking the source injection segment always escalates to
        /// RelayoutException carrying that segment; any other reason throws SVLR008.
        /// </summary>
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;com/tormera/modules/impl/nlayout/alg/legacy/auto/RelayoutException;")]
        private void handleSrcSegmentConflict()
        {
            com.tormera.modules.impl.nlayout.alg.legacy.geometry.Element reason = linesManager.getReason();
            if ((reason is com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line) || (reason is com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point))
            {
                throw new RelayoutException(reason, tempLine);
            }

            throw new java.lang.RuntimeException("SVLR008");
        }

        /// <summary>
        /// Destination twin of handleSrcSegmentConflict; reasons other than a line or point throw
        /// SVLR009.
        /// </summary>
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;com/tormera/modules/impl/nlayout/alg/legacy/auto/RelayoutException;")]
        private void handleDstSegmentConflict()
        {
            com.tormera.modules.impl.nlayout.alg.legacy.geometry.Element reason = linesManager.getReason();
            if ((reason is com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line) || (reason is com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point))
            {
                throw new RelayoutException(reason, tempLine);
            }

            throw new java.lang.RuntimeException("SVLR009");
        }

        /// <summary>
        /// Shifts the source bend off the line or point it conflicts with, and the route loop then
        /// re-checks everything. Leaving the pipe after a line shift is allowed unless a rule on
        /// the other edge is met. That rule: the other edge spans two levels and injects on this
        /// edge's source level within nLinesSpace of the bend. Example: nLinesSpace 10, bend x 200,
        /// other injection x 205, difference 5, so it throws.
        /// </summary>
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;com/tormera/modules/impl/nlayout/alg/legacy/auto/RelayoutException;")]
        private void fixSrcBendPoint()
        {
            com.tormera.modules.impl.nlayout.alg.legacy.geometry.Element reason = linesManager.getReason();
            if (reason is com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line)
            {
                geometer.shiftPointForOK(srcBend, (com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line)reason, srcShiftDirection);
                if ((srcBend.y < pipeTop) || (srcBend.y > pipeBottom))
                {
                    Edge other = (Edge)reason.getObject();
                    int otherSrcLevel = other.vertex1.level;
                    int otherDstLevel = other.vertex2.level;
                    if (otherSrcLevel != otherDstLevel)
                    {
                        if (srcLevel == otherSrcLevel)
                        {
                            if (System.Math.Abs(other.getSrcInjectionX() - srcBend.x) <= optioner.nLinesSpace)
                            {
                                throw new RelayoutException(reason, srcBend);
                            }
                        }
                        else if (srcLevel == otherDstLevel)
                        {
                            if (System.Math.Abs(other.getDstInjectionX() - srcBend.x) <= optioner.nLinesSpace)
                            {
                                throw new RelayoutException(reason, srcBend);
                            }
                        }
                        else
                        {
                            // A level-spanning other edge that touches neither end at the source
                            // level throws SVLR010.
                            throw new java.lang.RuntimeException("SVLR010");
                        }
                    }
                }
            }
            else if (reason is com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point)
            {
                geometer.shiftPointForOK(srcBend, (com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point)reason, srcShiftDirection);
            }
            else
            {
                throw new java.lang.RuntimeException("SVLR011");
            }
        }

        /// <summary>
        /// Destination twin of fixSrcBendPoint, comparing the other edge's injections against the
        /// destination level and the destination bend.
        /// </summary>
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;com/tormera/modules/impl/nlayout/alg/legacy/auto/RelayoutException;")]
        private void fixDstBendPoint()
        {
            com.tormera.modules.impl.nlayout.alg.legacy.geometry.Element reason = linesManager.getReason();
            if (reason is com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line)
            {
                geometer.shiftPointForOK(dstBend, (com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line)reason, dstShiftDirection);
                if ((dstBend.y < pipeTop) || (dstBend.y > pipeBottom))
                {
                    Edge other = (Edge)reason.getObject();
                    int otherSrcLevel = other.vertex1.level;
                    int otherDstLevel = other.vertex2.level;
                    if (otherSrcLevel != otherDstLevel)
                    {
                        if (dstLevel == otherSrcLevel)
                        {
                            if (System.Math.Abs(other.getSrcInjectionX() - dstBend.x) <= optioner.nLinesSpace)
                            {
                                throw new RelayoutException(reason, dstBend);
                            }
                        }
                        else if (dstLevel == otherDstLevel)
                        {
                            if (System.Math.Abs(other.getDstInjectionX() - dstBend.x) <= optioner.nLinesSpace)
                            {
                                throw new RelayoutException(reason, dstBend);
                            }
                        }
                        else
                        {
                            throw new java.lang.RuntimeException("SVLR012");
                        }
                    }
                }
            }
            else if (reason is com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point)
            {
                geometer.shiftPointForOK(dstBend, (com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point)reason, dstShiftDirection);
            }
            else
            {
                throw new java.lang.RuntimeException("SVLR013");
            }
        }

        /// <summary>
        /// Picks which bend moves: 3 means the source bend and 4 means the destination bend. A
        /// vertex on the source level gets 3 and any other vertex gets 4. A same-level edge gets
        /// the side of its level, which must be one of this edge's levels. A level-spanning edge is
        /// judged by its injection x against the bend positions; any other obstacle, null included,
        /// throws SVLR015.
        /// </summary>
        private int getShiftSide(object obstacle)
        {
            if (obstacle is Vertex)
            {
                Vertex vertex = (Vertex)obstacle;
                if (vertex.level == srcLevel)
                {
                    return 3;
                }

                return 4;
            }
            else if (obstacle is Edge)
            {
                Edge other = (Edge)obstacle;
                Vertex otherSrc = other.vertex1;
                Vertex otherDst = other.vertex2;
                int otherSrcLevel = otherSrc.level;
                int otherDstLevel = otherDst.level;
                if (otherSrcLevel == otherDstLevel)
                {
                    if (otherSrcLevel == srcLevel)
                    {
                        return 3;
                    }
                    else if (otherSrcLevel == dstLevel)
                    {
                        return 4;
                    }
                    else
                    {
                        throw new java.lang.RuntimeException("SVLR014");
                    }
                }
                else
                {
                    // The flag is true only when the other edge's source vertex sits on this
                    // edge's source level. Example: source bend x 300, destination bend x 100,
                    // injection x 250 gives 3.
                    int injectionX = other.getInjectionX((otherSrcLevel == srcLevel) ? true : false);
                    if (injectionX < srcBend.x)
                    {
                        return (srcBend.x >= dstBend.x) ? 3 : 4;
                    }

                    return (srcBend.x >= dstBend.x) ? 4 : 3;
                }
            }
            else
            {
                throw new java.lang.RuntimeException("SVLR015");
            }
        }
    }
}
