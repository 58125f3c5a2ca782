/*
 * Routes all links of a levelled graph pipe by pipe: routeLinks calls processLevelsPair for every
 * pipe, from the one above level 0 to the one below the last level, and each call works on the
 * pair stored in upperLevel and lowerLevel. Within a pipe the steps must run in the order shown,
 * because the icon, height and range passes read the three separate queues, which are then merged
 * into pipeQueue and dropped. Routing itself is delegated to three LinkRouter objects picked by
 * options.bOrthogonalMode; they share the level arrays and pipeQueue, and they report conflicts or
 * a too-small pipe by exceptions. Edges and groups also carry scratch values (tempFlag, tempInt,
 * y, minY, maxY) that successive passes write and read.
 */
using System;
using System.Collections;
namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
	
	public class LinksRouter
	{
		// LinksRouter: LINK ROUTING ALGORITHM
		// 
		// Intro
		// =====
		// This module constructs polylines for links that connect graph nodes
		// and places these polylines to the free space divided into the pipes.
		// A pipe is an area between the two adjacent graph levels.
		// 
		// The algorithm steps
		// ===================
		// 1. For every pipe all it's links are divided into 3 queues:
		//    links that begin and end on the upper level,
		//    links that begin and end on the lower level,
		//    and links that connect the two levels.
		//    Groups of links are queued as a whole.
		// 2. Orders are set between the queued links and groups,
		//    so their polylines do not overlap.
		// 3. The pipe height is calculated and the lower level is moved down if needed.
		// 4. All links and groups are routed from the queue sequentially.
		//    If a link conflicts with an already routed one, the order is changed
		//    and the conflicting link is routed again.
		//    If the pipe is too small, it is expanded and routing starts again.
		Optioner options;
		// LinesManager - intersection algorithms for lines.
		com.tormera.modules.impl.nlayout.alg.legacy.geometry.LinesManager linesManager;
		/// <summary>
		/// Index of the pipe's upper level; -1 for the pipe above level 0.
		/// </summary>
		int upperLevel;
		/// <summary>
		/// Always upperLevel + 1; equals graphLevels.Length for the pipe below the last level.
		/// </summary>
		int lowerLevel;
		/// <summary>
		/// The merged queue that is actually routed; built by finalizePipeQueue and handed to all
		/// three routers.
		/// </summary>
		LayoutingQueue pipeQueue;
		/// <summary>
		/// Same-level edges and groups of the upper level; set to null by finalizePipeQueue.
		/// </summary>
		LayoutingQueue upperQueue;
		/// <summary>
		/// Same-level edges and groups of the lower level; set to null by finalizePipeQueue.
		/// </summary>
		LayoutingQueue lowerQueue;
		/// <summary>
		/// Edges and groups joining the upper level to the lower one. orderNearInjections writes
		/// orders into this field directly, and initQueueOrder compares its argument against it, so
		/// it must hold the queue being ordered.
		/// </summary>
		LayoutingQueue innerQueue;
		/// <summary>
		/// Collects conflicts accepted during the current pipe; it is the after-ignorer of
		/// linesManager and is cleared before each pipe is routed.
		/// </summary>
		HashSetIgnorer conflictIgnorer;
		/// <summary>
		/// Routers for edges between two levels, for edges within one level and for edges whose two
		/// ends are the same vertex, as chosen by the dispatch in processLevelsPair.
		/// </summary>
		LinkRouter verticalRouter;
		LinkRouter horizontalRouter;
		LinkRouter selfConnectRouter;
		/// <summary>
		/// Places a level's vertices at a given y; called whenever a lower level is positioned or
		/// moved.
		/// </summary>
		YCoordsAssigner yAssigner;
		Edge[] graphEdges = null;
		Vertex[][] graphLevels;
		/// <summary>
		/// Per-level top and bottom bounds including icon extensions, filled by
		/// calculateLevelBounds; the same arrays are given to all three routers in routeLinks.
		/// </summary>
		int[] levelsTop = null;
		int[] levelsBottom = null;
		/// <summary>
		/// Wires the lines manager with the crossing rule and both conflict ignorers, then picks
		/// the routers: in orthogonal mode the vertical and horizontal routers are built without
		/// linesManager, while the self-connect router always gets it.
		/// </summary>
		public LinksRouter(Optioner optioner, YCoordsAssigner yCoordsAssigner)
		{
			pipeQueue = null;
			upperQueue = null;
			lowerQueue = null;
			innerQueue = null;
			conflictIgnorer = new HashSetIgnorer();
			graphEdges = null;
			graphLevels = null;
			levelsTop = null;
			levelsBottom = null;
			options = optioner;
			yAssigner = yCoordsAssigner;
			linesManager = new com.tormera.modules.impl.nlayout.alg.legacy.geometry.LinesManager(options);
			linesManager.setCrossPermitter(new EdgesCrossPermitter());
            linesManager.setConflictIgnorerBefore(new StandardIgnorer());
			linesManager.setConflictIgnorerAfter(conflictIgnorer);
			linesManager.setFlags(options.routingFlags);
			if (options.bOrthogonalMode)
			{
				verticalRouter = new OrthogonalVerticalLinkRouter();
				horizontalRouter = new OrthogonalHorizontalLinkRouter(options);
				selfConnectRouter = new SelfConnectLinkRouter(options, linesManager);
			}
			else
			{
				verticalRouter = new StraightVerticalLinkRouter(options, linesManager);
				horizontalRouter = new StraightHorizontalLinkRouter(options, linesManager);
				selfConnectRouter = new SelfConnectLinkRouter(options, linesManager);
			}
		}
		// routeLinks: MAIN METHOD
		// Link router's main method.
		// Accepts the vertices, the edges and the levels.
		// All the links and groups of links must be attached to the vertices,
		// and all the dummy vertices must be inserted in the levels, so their coordinates can be corrected.
		// The results are stored in the vertices and the edges themselves.
		public void routeLinks(Vertex[] vertices, Edge[] edges, Vertex[][] levels, int startY)
		{
			graphEdges = edges;
			graphLevels = levels;
			verticalRouter.setLevels(graphLevels);
			horizontalRouter.setLevels(graphLevels);
			selfConnectRouter.setLevels(graphLevels);
			levelsTop = new int[graphLevels.Length];
			levelsBottom = new int[graphLevels.Length];
			// Placeholder bounds; calculateLevelBounds sets a level's real bounds before
			// processLevelsPair reads that level's bottom.
			for (int i = 0; i < graphLevels.Length; i++)
			{
				levelsTop[i] = 1000;
                levelsBottom[i] = -1000;
			}
			verticalRouter.setLevelsTop(levelsTop);
			horizontalRouter.setLevelsTop(levelsTop);
			selfConnectRouter.setLevelsTop(levelsTop);
			verticalRouter.setLevelsBottom(levelsBottom);
			horizontalRouter.setLevelsBottom(levelsBottom);
			selfConnectRouter.setLevelsBottom(levelsBottom);
			// Starts at -1 so there are graphLevels.Length + 1 pipes: one above level 0, one
			// between each adjacent pair and one below the last level; for 3 levels the calls are
			// -1, 0, 1 and 2.
			for (int i = -1; i < graphLevels.Length; i++)
			{
				processLevelsPair(i);
			}
		}
		// PROCESS LEVELS PAIR
		private void processLevelsPair(int upper)
		{
			upperLevel = upper;
			lowerLevel = upperLevel + 1;
			// Places the lower level at the upper level's bottom plus nSpaceV; skipped for the
			// first pipe, which has no upper level, and for the last, which has no lower one.
			if (upperLevel != -1 && lowerLevel != graphLevels.Length)
			{
				yAssigner.assignYCoords(lowerLevel, levelsBottom[upperLevel] + options.nSpaceV);
			}
			// The bounds must be fresh here, because moveLevelBelow reads this level's top when
			// the pipe height is applied.
			if (lowerLevel != graphLevels.Length)
			{
				calculateLevelBounds(lowerLevel);
			}
			// The order matters: icon spaces feed the height and range passes, those passes need
			// the separate queues, and finalizePipeQueue then merges the queues and drops the
			// separate ones.
			buildPipeQueues();
			prepareIconsSpace();
			preparePipeHeight();
			if (options.bOrthogonalMode)
			{
				prepareEdgesRanges();
			}
			finalizePipeQueue();
			// A pipe with nothing to route returns only after its lower level has been positioned.
			if (pipeQueue.size() == 0)
			{
				return ;
			}
			verticalRouter.setLayoutingQueue(pipeQueue);
			horizontalRouter.setLayoutingQueue(pipeQueue);
			selfConnectRouter.setLayoutingQueue(pipeQueue);
			// Conflicts accepted in an earlier pipe are forgotten.
			conflictIgnorer.clear();
			if (!options.bOrthogonalMode)
			{
				prepareEdgesMinMax();
			}
			// Each pass of this loop routes the whole queue; it repeats only after an
			// ExpandHorizontalPipeException has moved the lower level.
			while (true)
			{
				// In straight mode the lines manager is refilled on every pass, since an expansion
				// moves the lower level's vertices; the fantom ends left by the previous pass are
				// cleared first.
				if (!options.bOrthogonalMode)
				{
					com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator iterator = pipeQueue.begin();
					while (!iterator.atEnd())
					{
						object item = iterator.get();
						if (item is Edge)
						{
							Edge edge = (Edge)item;
							edge.srcFantom = null;
							edge.dstFantom = null;
						}
						iterator.advance();
					}
					linesManager.clear();
					// The range covers both levels but skips the outside indices -1 and
					// graphLevels.Length.
					for (int level = upperLevel; level <= lowerLevel; level++)
					{
						if (level == -1 || level == graphLevels.Length)
						{
							continue;
						}
						Vertex[] levelVertices = graphLevels[level];
						for (int index = 0; index < levelVertices.Length; index++)
						{
							Vertex vertex = levelVertices[index];
							if (!vertex.isDummy)
							{
								linesManager.add(vertex);
							}
							else
							{
								// A dummy vertex is entered as a point at its top centre rather
								// than as a shape.
								com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point point = new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point(vertex.getLeft() + vertex.getWidth() / 2, vertex.getTop(), vertex);
								linesManager.add(point);
							}
						}
					}
				}
				Processible current;
				bool expanded = false;
                // Routes queue entries until current() yields null; pipeQueue.process() at the
                // bottom is reached only after a route call has returned normally.
                while ((current = pipeQueue.current()) != null)
                {

                    try
                    {
                        if (current is Edge)
                        {
                            Edge edge = (Edge)current;
                            Vertex source = edge.vertex1;
                            Vertex target = edge.vertex2;
                            int sourceLevel = source.level;
                            int targetLevel = target.level;
                            // Dispatch: edges between different levels go to the vertical router,
                            // same-level edges with two distinct vertices to the horizontal
                            // router, and an edge from a vertex to itself to the self-connect
                            // router.
                            if (sourceLevel != targetLevel)
                            {
                                verticalRouter.route(edge);
                            }
                            else if (source != target)
                            {
                                horizontalRouter.route(edge);
                            }
                            else
                            {
                                selfConnectRouter.route(edge);
                            }
                        }
                        else if (current is EdgesGroup)
                        {
                            // Every member edge takes the group's y before it is routed, and each
                            // member is processed on its own.
                            EdgesGroup group = (EdgesGroup)current;
                            Edge[] groupEdges = group.myEdges;
                            for (int index = 0; index < groupEdges.Length; index++)
                            {
                                Edge groupEdge = groupEdges[index];
                                groupEdge.y = group.y;
                                verticalRouter.route(groupEdge);
                                groupEdge.process();
                            }
                        }
                        else
                        {
                            // Only Edge and EdgesGroup entries are expected in the queue.
                            throw new System.Exception("LNRT001");
                        }
                    }
                    catch (RelayoutException relayout)
                    {
                        // relayout.obj is cast to Edge, so the conflicting object must be a single
                        // edge.
                        Edge conflicting = (Edge)relayout.obj;
                        // If the other edge is not processed yet, or getOrder(conflicting,
                        // current) is positive, the conflict is added to the ignorer given to
                        // linesManager and the same entry is tried again.
                        if (!conflicting.isProcessed() || pipeQueue.getOrder(conflicting, current) > 0)
                        {
                            conflictIgnorer.addConflict(relayout.myConflict);
                            continue;
                        }
                        // Otherwise current is ordered against the conflicting edge, the
                        // conflicting edge is marked unprocessed, and its route is removed by the
                        // same kind of router that made it; routing then continues from the
                        // queue's current entry.
                        pipeQueue.setOrder(current, conflicting);
                        pipeQueue.unprocess(conflicting);
                        Vertex conflictingSource = conflicting.vertex1;
                        Vertex conflictingTarget = conflicting.vertex2;
                        int conflictingSourceLevel = conflictingSource.level;
                        int conflictingTargetLevel = conflictingTarget.level;
                        if (conflictingSourceLevel != conflictingTargetLevel)
                        {
                            verticalRouter.remove(conflicting);
                        }
                        else if (conflictingSource != conflictingTarget)
                        {
                            horizontalRouter.remove(conflicting);
                        }
                        else
                        {
                            selfConnectRouter.remove(conflicting);
                        }
                        continue;
                    }
                    catch (ExpandHorizontalPipeException expand)
                    {
                        // The pipe grows by at least options.minExpandPipe, every entry becomes
                        // unprocessed and the outer loop starts over. In the last pipe
                        // moveLevelBelow throws, because there is no level below.
                        int howMuch = System.Math.Max(expand.howMuch, options.minExpandPipe);
                        moveLevelBelow(upperLevel, howMuch);
                        pipeQueue.unprocessAll();
                        expanded = true;
                        break;
                    }
                    pipeQueue.process();

                }

                // Without an expansion the inner loop ended because current() returned null, so
                // the pipe is finished.
                if (!expanded)
                {
                    break;
                }
			}
		}
		// PIPE INNER LINKS BUILDING
		private void buildPipeQueues()
		{
			// fillQueue uses group.tempFlag to enqueue each group only once; in orthogonal mode
			// the flags of all groups are cleared first.
			if (options.bOrthogonalMode)
			{
				for (int index = 0; index < graphEdges.Length; index++)
				{
					Edge edge = graphEdges[index];
					if (edge.myGroup != null)
					{
						edge.myGroup.tempFlag = false;
					}
				}
			}
			upperQueue = new LayoutingQueue();
			// The upper queue stays empty for the pipe above level 0, and the lower queue for the
			// pipe below the last level. The way codes are filled in the order shown, which is the
			// order in which entries enter the queue.
			if (upperLevel != -1)
			{
				fillQueue(upperQueue, upperLevel, upperLevel, 5);
				fillQueue(upperQueue, upperLevel, upperLevel, 6);
				fillQueue(upperQueue, upperLevel, upperLevel, 2);
			}
			lowerQueue = new LayoutingQueue();
			if (upperLevel != graphLevels.Length - 1)
			{
				fillQueue(lowerQueue, upperLevel + 1, upperLevel + 1, 3);
				fillQueue(lowerQueue, upperLevel + 1, upperLevel + 1, 4);
				fillQueue(lowerQueue, upperLevel + 1, upperLevel + 1, 1);
			}
			innerQueue = new LayoutingQueue();
			if (upperLevel != -1 && upperLevel != graphLevels.Length - 1)
			{
				// way -1 has no effect here because fromLevel differs from toLevel, so every edge
				// from the upper level to the lower level is taken.
				fillQueue(innerQueue, upperLevel, upperLevel + 1, -1);
				com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator iterator = innerQueue.begin();
				while (!iterator.atEnd())
				{
					object item = iterator.get();
					if (item is EdgesGroup)
					{
						EdgesGroup group = (EdgesGroup)item;
						Edge[] groupEdges = group.myEdges;
						// A group's span runs from its shared target point to the source
						// injections of its members; for example, a target at 100 + 20 with
						// sources at 80 and 150 gives mostLeft 80 and mostRight 150.
						int mostLeft = group.vertex2.getLeft() + group.dstOffset;
						int mostRight = mostLeft;
						for (int index = 0; index < groupEdges.Length; index++)
						{
							Edge edge = groupEdges[index];
							int injectionX = edge.getSrcInjectionX();
							mostLeft = System.Math.Min(mostLeft, injectionX);
							mostRight = System.Math.Max(mostRight, injectionX);
						}
						group.mostLeft = mostLeft;
						group.mostRight = mostRight;
					}
					iterator.advance();
				}
			}
			// Orders are set on each queue separately, before the queues are merged.
			initQueueOrder(upperQueue);
			initQueueOrder(lowerQueue);
			initQueueOrder(innerQueue);
		}
		// PIPE QUEUE FINALIZING
		private void finalizePipeQueue()
		{
			// The lower and inner queues are appended to the upper one, which becomes pipeQueue;
			// the separate fields are then nulled, so any pass that reads them must run earlier.
			upperQueue.add(lowerQueue);
			upperQueue.add(innerQueue);
			pipeQueue = upperQueue;
			upperQueue = null;
			lowerQueue = null;
			innerQueue = null;
		}
		// PIPE QUEUE INNER BUILDING
		private void fillQueue(LayoutingQueue queue, int fromLevel, int toLevel, int way)
		{
			// Scans the links of every vertex on fromLevel and takes those whose other end is on
			// toLevel; for a same-level queue the link must also have iDirected >= 0 and its edge
			// the requested way.
			Vertex[] levelVertices = graphLevels[fromLevel];
			for (int index = 0; index < levelVertices.Length; index++)
			{
				Vertex vertex = levelVertices[index];
				Link[] links = vertex.myLinks;
				for (int linkIndex = 0; linkIndex < links.Length; linkIndex++)
				{
					Link link = links[linkIndex];
					Vertex other = link.myVertex;
					Edge edge = link.myEdge;
					if (other.level == toLevel)
					{
						if (fromLevel != toLevel || (link.iDirected >= 0 && edge.way == way))
						{
							// A grouped edge is represented by its group, which is added only for
							// the first member met.
							EdgesGroup group = edge.myGroup;
							if (group == null)
							{
								queue.add(edge);
							}
							else
							{
								if (!group.tempFlag)
								{
									queue.add(group);
									group.tempFlag = true;
								}
							}
						}
					}
				}
			}
		}
		// PIPE QUEUE INIT ORDER
		private void initQueueOrder(LayoutingQueue queue)
		{
			// First pass, optional: sets a preferred order between every pair of entries from
			// compareObjects. It is skipped for the inner queue in straight mode.
			if (options.addStrongOrders)
			{
				if (options.bOrthogonalMode || queue != innerQueue)
				{
					queue.freeze();
					// Pairs are visited by distance: shift starts one entry after begin, and first
					// and second advance together, so with entries A, B, C the pairs are (A,B),
					// (B,C) and then (A,C).
					com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator shift = queue.begin();
					shift.advance();
					while (!shift.atEnd())
					{
						com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator first = queue.begin();
						// MemberwiseClone copies the iterator, so second can advance without
						// moving shift.
						com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator second = (com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator)shift.MemberwiseClone();
						while (!second.atEnd())
						{
							Processible firstItem = (Processible)first.get();
							Processible secondItem = (Processible)second.get();
							int order = compareObjects(firstItem, secondItem);
							// A positive comparison calls setOrder(firstItem, secondItem), a
							// negative one the reverse, and zero sets no order.
							if (order > 0)
							{
								queue.setOrder(firstItem, secondItem);
							}
							else if (order < 0)
							{
								queue.setOrder(secondItem, firstItem);
							}
							first.advance();
							second.advance();
						}
						shift.advance();
					}
					queue.melt();
				}
			}
			// Second pass, for the orthogonal inner queue only: orders entries whose injections
			// lie closer than nLinesSpace, visiting each unordered pair once because inner starts
			// after outer.
			if (options.addNearInjectionsOrders && options.bOrthogonalMode && queue == innerQueue)
			{
				queue.freeze();
				com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator outer = queue.begin();
				while (!outer.atEnd())
				{
					Processible item = (Processible)outer.get();
					com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator inner = (com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator)outer.MemberwiseClone();
					inner.advance();
					while (!inner.atEnd())
					{
						Processible other = (Processible)inner.get();
						if (item is Edge && other is Edge)
						{
							orderNearInjections((Edge)item, (Edge)other);
						}
						else if (item is Edge && other is EdgesGroup)
						{
							orderEdgeAndGroupNearInjections((Edge)item, (EdgesGroup)other);
						}
						else if (item is EdgesGroup && other is Edge)
						{
							// The arguments are swapped so that the edge always comes first.
							orderEdgeAndGroupNearInjections((Edge)other, (EdgesGroup)item);
						}
						else if (item is EdgesGroup && other is EdgesGroup)
						{
							orderGroupsNearInjections((EdgesGroup)item, (EdgesGroup)other);
						}
						else
						{
							throw new System.Exception("LNRT002");
						}
						inner.advance();
					}
					outer.advance();
				}
				queue.melt();
			}
			// Last pass: every pair that mayIntersect must get an order, and a false result from
			// setOrder is fatal here.
			if (options.bOrthogonalMode || queue != innerQueue)
			{
				queue.freeze();
				com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator shift = queue.begin();
				shift.advance();
				while (!shift.atEnd())
				{
					com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator first = queue.begin();
					com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator second = (com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator)shift.MemberwiseClone();
					while (!second.atEnd())
					{
						Processible firstItem = (Processible)first.get();
						Processible secondItem = (Processible)second.get();
						if (mayIntersect(firstItem, secondItem) && !queue.setOrder(firstItem, secondItem))
						{
							throw new System.Exception("LNRT003");
						}
						first.advance();
						second.advance();
					}
					shift.advance();
				}
				queue.melt();
			}
		}
		// OBJECTS ORDERING
		private int compareObjects(object first, object second)
		{
			if (first is Edge && second is Edge)
			{
				return compareEdges((Edge)first, (Edge)second);
			}
			if (first is Edge && second is EdgesGroup)
			{
				return compareEdgeAndGroup((Edge)first, (EdgesGroup)second);
			}
			if (first is EdgesGroup && second is Edge)
			{
				// The sign is flipped so that swapping the arguments reverses the result.
				return -(compareEdgeAndGroup((Edge)second, (EdgesGroup)first));
			}
			if (first is EdgesGroup && second is EdgesGroup)
			{
				return compareGroups((EdgesGroup)first, (EdgesGroup)second);
			}
			throw new System.Exception("LNRT004");
		}
		// SIMPLE EDGES ORDERING
		private int compareEdges(Edge first, Edge second)
		{
			Vertex firstSource = first.vertex1;
			Vertex firstTarget = first.vertex2;
			Vertex secondSource = second.vertex1;
			Vertex secondTarget = second.vertex2;
			// Self-connected edges are never ordered against anything.
			if (firstSource == firstTarget || secondSource == secondTarget)
			{
				return 0;
			}
			int sourceLevel = firstSource.level;
			int targetLevel = firstTarget.level;
			// The same-level branch checks only the first edge's levels.
			if (sourceLevel == targetLevel)
			{
				// When the two edges may not cross and they share an injection x, the y values of
				// the shared injections decide, using first.way.
				if (!EdgesCrossPermitter.permitCrossing(first, second))
				{
					int firstSrcX = first.getSrcInjectionX();
					int firstDstX = first.getDstInjectionX();
					int secondSrcX = second.getSrcInjectionX();
					int secondDstX = second.getDstInjectionX();
					if (firstSrcX == secondSrcX)
					{
						return compareInjectionsY(first.getSrcInjectionY(), second.getSrcInjectionY(), first.way);
					}
					if (firstSrcX == secondDstX)
					{
						return compareInjectionsY(first.getSrcInjectionY(), second.getDstInjectionY(), first.way);
					}
					if (firstDstX == secondSrcX)
					{
						return compareInjectionsY(first.getDstInjectionY(), second.getSrcInjectionY(), first.way);
					}
					if (firstDstX == secondDstX)
					{
						return compareInjectionsY(first.getDstInjectionY(), second.getDstInjectionY(), first.way);
					}
					// Otherwise a nested span decides, and the outer edge gets -1; for example,
					// first spanning 10..50 and second 20..40 gives -1, while overlapping spans
					// with neither inside the other give 0.
					int firstLeft = System.Math.Min(firstSrcX, firstDstX);
					int firstRight = System.Math.Max(firstSrcX, firstDstX);
					int secondLeft = System.Math.Min(secondSrcX, secondDstX);
					int secondRight = System.Math.Max(secondSrcX, secondDstX);
					if (firstLeft < secondLeft && secondRight < firstRight)
					{
						return -1;
					}
					if (secondLeft < firstLeft && firstRight < secondRight)
					{
						return 1;
					}
				}
			}
			else if (options.bOrthogonalMode)
			{
				// For edges between levels in orthogonal mode, start is the injection on the
				// higher-numbered level and end the one on the lower-numbered level. The values
				// are swapped so that first has the smaller start, and swapped records this for
				// the sign.
				bool firstUp = sourceLevel > targetLevel;
				int secondSourceLevel = secondSource.level;
				int secondTargetLevel = secondTarget.level;
				bool secondUp = secondSourceLevel > secondTargetLevel;
				int firstStart = first.getInjectionX(firstUp);
				int firstEnd = first.getInjectionX(!firstUp);
				int secondStart = second.getInjectionX(secondUp);
				int secondEnd = second.getInjectionX(!secondUp);
				bool swapped = false;
				if (firstStart > secondStart)
				{
					int temp = firstStart;
					firstStart = secondStart;
					secondStart = temp;
					temp = firstEnd;
					firstEnd = secondEnd;
					secondEnd = temp;
					swapped = true;
				}
				// If first's end is not left of second's end, the pair gets no order.
				if (firstEnd >= secondEnd)
				{
					return 0;
				}
				// Two edges slanting the same way get an order only when they come within
				// nLinesSpace of each other; for example, 10→40 and 45→80 with nLinesSpace 10 are
				// 5 apart and give 1.
				if (firstStart < firstEnd && secondStart < secondEnd)
				{
					if (secondStart - firstEnd < options.nLinesSpace)
					{
						return !swapped ? 1 : -1;
					}
				}
				else if (firstStart > firstEnd && secondStart > secondEnd)
				{
					if (secondEnd - firstStart < options.nLinesSpace)
					{
						return !swapped ? -1 : 1;
					}
				}
			}
			return 0;
		}
		// SIMPLE EDGES HELP ORDERING
		private int compareInjectionsY(int firstY, int secondY, int way)
		{
			// Never returns 0: with way 1 the smaller or equal y gets -1, and with any other way
			// the greater or equal y gets -1.
			if (way == 1)
			{
				return firstY <= secondY ? -1 : 1;
			}
			return firstY >= secondY ? -1 : 1;
		}
		// EDGE AND GROUP ORDERING
		private int compareEdgeAndGroup(Edge edge, EdgesGroup group)
		{
			int srcX = edge.getSrcInjectionX();
			int dstX = edge.getDstInjectionX();
			int edgeLeft = System.Math.Min(srcX, dstX);
			int edgeRight = System.Math.Max(srcX, dstX);
			int groupLeft = group.mostLeft;
			int groupRight = group.mostRight;
			int left = System.Math.Max(edgeLeft, groupLeft);
			int right = System.Math.Min(edgeRight, groupRight);
			// Spans that do not overlap give no order; spans that only touch count as overlapping.
			if (right - left < 0)
			{
				return 0;
			}
			int sourceLevel = edge.vertex1.level;
			int targetLevel = edge.vertex2.level;
			int groupLevel = group.vertex2.level;
			// After this swap dstX holds the edge's end on the group's target level, and srcX its
			// other end, whenever that level is one of the edge's two levels.
			if (groupLevel != targetLevel)
			{
				int temp = srcX;
				srcX = dstX;
				dstX = temp;
			}
			int groupX = group.vertex2.getLeft() + group.dstOffset;
			// firstCount counts the group's shared point inside the edge's span and the edge's far
			// end inside the group's span. secondCount counts the edge's near end inside the
			// group's span and the member sources inside the edge's span, stopping once it passes
			// firstCount.
			int firstCount = 0;
			if (edgeLeft <= groupX && groupX <= edgeRight)
			{
				firstCount++;
			}
			if (groupLeft <= srcX && srcX <= groupRight)
			{
				firstCount++;
			}
			int secondCount = 0;
			if (groupLeft <= dstX && dstX <= groupRight)
			{
				secondCount++;
			}
			if (secondCount <= firstCount)
			{
				Edge[] groupEdges = group.myEdges;
				for (int index = 0; index < groupEdges.Length; index++)
				{
					Edge groupEdge = groupEdges[index];
					int injectionX = groupEdge.getSrcInjectionX();
					if (edgeLeft <= injectionX && injectionX <= edgeRight)
					{
						secondCount++;
						if (secondCount > firstCount)
						{
							break;
						}
					}
				}
			}
			// Equal counts give no order. Otherwise the sign depends on which count is larger and
			// on whether the group's target level is the smaller of the edge's two level numbers.
			if (firstCount == secondCount)
			{
				return 0;
			}
			if (groupLevel == System.Math.Min(sourceLevel, targetLevel))
			{
				return firstCount >= secondCount ? -1 : 1;
			}
			return firstCount >= secondCount ? 1 : -1;
		}
		// GROUP AND GROUP ORDERING
		private int compareGroups(EdgesGroup first, EdgesGroup second)
		{
			int firstLeft = first.mostLeft;
			int firstRight = first.mostRight;
			int secondLeft = second.mostLeft;
			int secondRight = second.mostRight;
			int left = System.Math.Max(firstLeft, secondLeft);
			int right = System.Math.Min(firstRight, secondRight);
			if (right - left < 0)
			{
				return 0;
			}
			// Each weight adds the items of one group on one side that fall in the other group's
			// span to the items of the other group on the opposite side. The larger firstWeight
			// gives -1, and equal weights give 0.
			int firstWeight = countGroupItems(first, secondLeft, secondRight, false) + countGroupItems(second, firstLeft, firstRight, true);
			int secondWeight = countGroupItems(first, secondLeft, secondRight, true) + countGroupItems(second, firstLeft, firstRight, false);
			if (firstWeight == secondWeight)
			{
				return 0;
			}
			return firstWeight >= secondWeight ? -1 : 1;
		}
		// FREE ITEMS COUNTING
		private int countGroupItems(EdgesGroup group, int left, int right, bool upperSide)
		{
			Edge edge = group.myEdges[0];
			// The first member's direction tells which side holds the shared target. On that side
			// the group counts as one item if the target x lies in [left, right]; on the other
			// side each member source in range counts, so sources at 10, 30 and 70 with range
			// 0..50 give 2.
			bool up = edge.vertex1.level > edge.vertex2.level;
			if ((up && upperSide != false) || (!up && !upperSide))
			{
				int targetX = group.vertex2.getLeft() + group.dstOffset;
				return left > targetX || targetX > right ? 0 : 1;
			}
			int count = 0;
			Edge[] groupEdges = group.myEdges;
			for (int index = 0; index < groupEdges.Length; index++)
			{
				edge = groupEdges[index];
				int injectionX = edge.getSrcInjectionX();
				if (left <= injectionX && injectionX <= right)
				{
					count++;
				}
			}
			return count;
		}
		// EXTERNAL EDGE INTERSECTIONS ESTIMATION
		private bool mayIntersect(object first, object second)
		{
			if (first is Edge && second is Edge)
			{
				return edgesMayIntersect((Edge)first, (Edge)second);
			}
			int firstLeft;
			int firstRight;
			if (first is Edge)
			{
				Edge edge = (Edge)first;
				int srcX = edge.getSrcInjectionX();
				int dstX = edge.getDstInjectionX();
				firstLeft = System.Math.Min(srcX, dstX);
				firstRight = System.Math.Max(srcX, dstX);
			}
			else
			{
				EdgesGroup group = (EdgesGroup)first;
				firstLeft = group.mostLeft;
				firstRight = group.mostRight;
			}
			int secondLeft;
			int secondRight;
			if (second is Edge)
			{
				Edge edge = (Edge)second;
				int srcX = edge.getSrcInjectionX();
				int dstX = edge.getDstInjectionX();
				secondLeft = System.Math.Min(srcX, dstX);
				secondRight = System.Math.Max(srcX, dstX);
			}
			else
			{
				EdgesGroup group = (EdgesGroup)second;
				secondLeft = group.mostLeft;
				secondRight = group.mostRight;
			}
			int left = System.Math.Max(firstLeft, secondLeft);
			int right = System.Math.Min(firstRight, secondRight);
			// Spans count as intersecting when they overlap or the gap between them is less than
			// nLinesSpace; for example, 0..10 and 15..30 with nLinesSpace 8 give right - left =
			// -5, which is greater than -8, so the result is true.
			return right - left > -options.nLinesSpace;
		}
		// INNER EDGE INTERSECTIONS ESTIMATION
		// 
		// USED DATA: edge.vertex1, edge.vertex2, vertex.absPos, edge.getSrcInjectionX(), edge.getDstInjectionX()
		// 
		// The method finds whether the edges intersection probability is more then zero.
		// For edges between different levels the injection intervals are compared,
		// for edges on the same level the vertex position intervals are compared.
		private bool edgesMayIntersect(Edge first, Edge second)
		{
			Vertex firstSource = first.vertex1;
			Vertex firstTarget = first.vertex2;
			Vertex secondSource = second.vertex1;
			Vertex secondTarget = second.vertex2;
			if (firstSource == firstTarget || secondSource == secondTarget)
			{
				return false;
			}
			int sourceLevel = firstSource.level;
			int targetLevel = firstTarget.level;
			if (sourceLevel != targetLevel)
			{
				// Between levels, only orthogonal mode can report an intersection, using the same
				// span-and-gap test as mayIntersect.
				if (!options.bOrthogonalMode)
				{
					return false;
				}
				int firstSrcX = first.getSrcInjectionX();
				int firstDstX = first.getDstInjectionX();
				int secondSrcX = second.getSrcInjectionX();
				int secondDstX = second.getDstInjectionX();
				int firstLeft = System.Math.Min(firstSrcX, firstDstX);
				int firstRight = System.Math.Max(firstSrcX, firstDstX);
				int secondLeft = System.Math.Min(secondSrcX, secondDstX);
				int secondRight = System.Math.Max(secondSrcX, secondDstX);
				int left = System.Math.Max(firstLeft, secondLeft);
				int right = System.Math.Min(firstRight, secondRight);
				return right - left > -options.nLinesSpace;
			}
			// On one level the positions within the level are compared. Ranges 1..4 and 2..5
			// overlap by 2 and intersect in both modes; 1..3 and 2..5 overlap by 1 and intersect
			// only in orthogonal mode; ranges that share just one position never intersect.
			int firstSrcPos = firstSource.absPos;
			int firstDstPos = firstTarget.absPos;
			int secondSrcPos = secondSource.absPos;
			int secondDstPos = secondTarget.absPos;
			int firstMin = System.Math.Min(firstSrcPos, firstDstPos);
			int secondMin = System.Math.Min(secondSrcPos, secondDstPos);
			int firstMax = System.Math.Max(firstSrcPos, firstDstPos);
			int secondMax = System.Math.Max(secondSrcPos, secondDstPos);
			int start = System.Math.Max(firstMin, secondMin);
			int end = System.Math.Min(firstMax, secondMax);
			int overlap = end - start;
			int minOverlap;
			if (options.bOrthogonalMode)
			{
				minOverlap = 0;
			}
			else
			{
				minOverlap = 1;
			}
			return overlap > minOverlap;
		}
		// GROUPS ORDERING
		// 
		// Leaves different ordering for the each edge of group.
		private void orderGroupsNearInjections(EdgesGroup first, EdgesGroup second)
		{
			Edge[] firstEdges = first.myEdges;
			Edge[] secondEdges = second.myEdges;
			for (int firstIndex = 0; firstIndex < firstEdges.Length; firstIndex++)
			{
				for (int secondIndex = 0; secondIndex < secondEdges.Length; secondIndex++)
				{
					orderNearInjections(firstEdges[firstIndex], secondEdges[secondIndex]);
				}
			}
		}
		// EDGE AND GROUP ORDERING
		private void orderEdgeAndGroupNearInjections(Edge edge, EdgesGroup group)
		{
			Edge[] groupEdges = group.myEdges;
			for (int index = 0; index < groupEdges.Length; index++)
			{
				orderNearInjections(edge, groupEdges[index]);
			}
		}
		// NEARBY INJECTIONS ORDERING
		// 
		// USED DATA: edge.getInjectionX(), edge.getInjectionY()
		// 
		// First, the source points are checked.
		// Then, the destination points are checked.
		private void orderNearInjections(Edge first, Edge second)
		{
            bool invert = true;
			Processible firstItem;
			// Orders are set between queue entries, so a grouped edge is represented by its group.
			if (first.myGroup == null)
			{
				firstItem = first;
			}
			else
			{
				firstItem = first.myGroup;
			}
			Processible secondItem;
			if (second.myGroup == null)
			{
				secondItem = second;
			}
			else
			{
				secondItem = second.myGroup;
			}
			// When the sources lie on different levels, first's source is compared with second's
			// target and first's target with second's source; otherwise like ends are compared.
			bool crossLevels = first.vertex1.level != second.vertex1.level;
			int sourceOrder = compareInjections(first, true, second, !crossLevels);
			bool ordered;
			if (sourceOrder != 0)
			{
				if (sourceOrder > 0)
				{
					ordered = innerQueue.setOrder(firstItem, secondItem);
				}
				else
				{
					ordered = innerQueue.setOrder(secondItem, firstItem);
				}
				// If the order cannot be set and options.separateNearInjections is on, the two
				// ends are moved apart instead.
				if (!ordered && options.separateNearInjections)
				{
					separateInjections(first, true, second, !crossLevels);
				}
			}
			int targetOrder = compareInjections(first, false, second, !crossLevels ^ invert);
            if (targetOrder != 0)
            {
                bool targetOrdered;
                if (targetOrder > 0)
                {
                    targetOrdered = innerQueue.setOrder(firstItem, secondItem);
                }
                else
                {
                    targetOrdered = innerQueue.setOrder(secondItem, firstItem);
                }
                if (!targetOrdered && options.separateNearInjections)
                {
                    separateInjections(first, false, second, !crossLevels ^ invert);
                }
            } // of if
		}
		// INJECTIONS ORDERING FOR TWO POINTS
		// 
		// RETURN: 0 = INJECTIONS ARE FAR ENOUGH FROM EACH OTHER;
		//        -1 = FIRST INJECTION IS BELOW THE SECOND;
		//         1 = FIRST INJECTION IS NOT BELOW THE SECOND.
		private int compareInjections(Edge first, bool firstSource, Edge second, bool secondSource)
		{
			int firstX = first.getInjectionX(firstSource);
			int secondX = second.getInjectionX(secondSource);
			int distance = System.Math.Abs(firstX - secondX);
			// Ends at least nLinesSpace apart in x give 0. Closer ends give 1 when first's y is
			// less than or equal to second's, else -1, so ties give 1.
			if (distance >= options.nLinesSpace)
			{
				return 0;
			}
			int firstY = first.getInjectionY(firstSource);
			int secondY = second.getInjectionY(secondSource);
			if (firstY <= secondY)
			{
				return 1;
			}
			return -1;
		}
		// NEARBY INJECTIONS SEPARATING
		// 
		// First the injection of the first edge is moved, if it fails the injection of the second edge is moved.
		private void separateInjections(Edge first, bool firstSource, Edge second, bool secondSource)
		{
			// moveInjection can change offsets before it returns false, so both ends may end up
			// moved.
			if (!moveInjection(first, firstSource, second.getInjectionX(secondSource)))
			{
				moveInjection(second, secondSource, first.getInjectionX(firstSource));
			}
		}
		// INJECTION MOVING
		// 
		// RETURN: false if there is not enough free space near the injection.
		private bool moveInjection(Edge edge, bool atSource, int otherX)
		{
			EdgesGroup group = edge.myGroup;
			Vertex source = edge.vertex1;
			Vertex target = edge.vertex2;
			Vertex vertex = !atSource ? target : source;
			int injectionX = edge.getInjectionX(atSource);
			int otherEndX = edge.getInjectionX(!atSource);
			// Only ends closer than nLinesSpace are expected here; anything else throws.
			if (System.Math.Abs(otherX - injectionX) >= options.nLinesSpace)
			{
				throw new System.Exception("LNRT005");
			}
			if (!vertex.isDummy)
			{
				// offset is the other edge's x measured from this vertex's left. The scan finds
				// the nearest other injections on the same side of the vertex, to the left and
				// right of offset, with bounds starting nLinesSpace outside the vertex.
				int offset = otherX - vertex.getLeft();
				int side = !atSource ? edge.dstInject : edge.srcInject;
				Link[] links = vertex.myLinks;
				int leftBound = -options.nLinesSpace;
				int rightBound = vertex.getWidth() + options.nLinesSpace;
				for (int index = 0; index < links.Length; index++)
				{
					Edge linkEdge = links[index].myEdge;
					if (linkEdge == edge)
					{
						continue;
					}
					// At the target end, members of the same group share the point, so they are
					// skipped.
					if (!atSource && group != null && linkEdge.myGroup == group)
					{
						continue;
					}
					int linkOffset;
					if (linkEdge.vertex1 == vertex && linkEdge.srcInject == side)
					{
						linkOffset = linkEdge.srcOffset;
					}
					else if (linkEdge.vertex2 == vertex && linkEdge.dstInject == side)
					{
						linkOffset = linkEdge.dstOffset;
					}
					else
					{
						continue;
					}
					if (leftBound < linkOffset && linkOffset < offset)
					{
						leftBound = linkOffset;
					}
					else if (offset < linkOffset && linkOffset < rightBound)
					{
						rightBound = linkOffset;
					}
				}
				int ownOffset = injectionX - vertex.getLeft();
				// The end can move only if it already lies between the neighbours found.
				if (ownOffset < leftBound || ownOffset > rightBound)
				{
					return false;
				}
				int newOffset;
				// The end is placed beside the other x, on the side of its own far end:
				// nLinesSpace away when the gap is at least twice that, otherwise in the middle of
				// the gap. For example, with nLinesSpace 10 and offset 30, a left bound at 5 gives
				// 20 and a left bound at 20 gives 25.
				if (otherEndX < otherX)
				{
					int gap = offset - leftBound;
					if (gap >= 2 * options.nLinesSpace)
					{
						newOffset = offset - options.nLinesSpace;
					}
					else
					{
						newOffset = offset - gap / 2;
					}
				}
				else 
				{
					int gap = rightBound - offset;
					if (gap >= 2 * options.nLinesSpace)
					{
						newOffset = offset + options.nLinesSpace;
					}
					else
					{
						newOffset = offset + gap / 2;
					}
				}
				// The new offset is clamped to the vertex width.
				newOffset = System.Math.Max(0, newOffset);
				newOffset = System.Math.Min(vertex.getWidth(), newOffset);
				if (atSource)
				{
					edge.srcOffset = newOffset;
				}
				else
				{
					edge.dstOffset = newOffset;
					// A group shares one target point, so the group and all its members get the
					// new offset, and the group's span is recomputed as in buildPipeQueues.
					if (group != null)
					{
						group.dstOffset = newOffset;
						Edge[] groupEdges = group.myEdges;
						for (int index = 0; index < groupEdges.Length; index++)
						{
							Edge groupEdge = groupEdges[index];
							groupEdge.dstOffset = newOffset;
						}
					}
				}
				if (group != null)
				{
					Edge[] groupEdges = group.myEdges;
					int mostLeft = group.vertex2.getLeft() + group.dstOffset;
					int mostRight = mostLeft;
					for (int index = 0; index < groupEdges.Length; index++)
					{
						Edge groupEdge = groupEdges[index];
						int groupEdgeX = groupEdge.getSrcInjectionX();
						mostLeft = System.Math.Min(mostLeft, groupEdgeX);
						mostRight = System.Math.Max(mostRight, groupEdgeX);
					}
					group.mostLeft = mostLeft;
					group.mostRight = mostRight;
				}
				// Returns false when the new place is still closer than nLinesSpace to a
				// neighbour, even though the offsets have already been written.
				if (newOffset - leftBound < options.nLinesSpace || rightBound - newOffset < options.nLinesSpace)
				{
					return false;
				}
			}
			else
			{
				// A dummy vertex is moved itself, kept half of nSpaceH away from its neighbours in
				// the level, with no limit at either end of the level; this branch always returns
				// true.
				Vertex[] levelVertices = graphLevels[vertex.level];
				int position = vertex.absPos;
				int minX = position <= 0 ? int.MinValue : levelVertices[position - 1].getRight() + options.nSpaceH / 2;
				int maxX = position >= levelVertices.Length - 1 ? int.MaxValue : levelVertices[position + 1].getLeft() - options.nSpaceH / 2;
				int newX;
				if (otherEndX < otherX)
				{
					newX = otherX - options.nLinesSpace;
					if (newX < minX)
					{
						newX = minX;
					}
				}
				else
				{
					newX = otherX + options.nLinesSpace;
					if (newX > maxX)
					{
						newX = maxX;
					}
				}
				vertex.setX(newX);
			}
			return true;
		}
		// EDGES MINIMUM-MAXIMUM
		private void prepareEdgesMinMax()
		{
		}
		// LEVEL BOUNDS CALCULATING
		// 
		// Finds the top and the bottom of the given level including the icon areas.
		private void calculateLevelBounds(int level)
		{
			Vertex[] levelVertices = graphLevels[level];
			// An empty level leaves int.MaxValue as its top and int.MinValue as its bottom.
			int top = int.MaxValue;
			int bottom = int.MinValue;
			for (int index = 0; index < levelVertices.Length; index++)
			{
				Vertex vertex = levelVertices[index];
				top = System.Math.Min(top, vertex.getTop() - vertex.topExt);
				bottom = System.Math.Max(bottom, vertex.getBottom() + vertex.bottomExt);
			}
			levelsTop[level] = top;
			levelsBottom[level] = bottom;
		}
		// ICONS SPACE PREPARING
		private void prepareIconsSpace()
		{
			prepareIconsSpace(upperQueue);
			prepareIconsSpace(lowerQueue);
			prepareIconsSpace(innerQueue);
		}
		// EDGES ICON HEIGHT PREPARING
		private void prepareIconsSpace(LayoutingQueue queue)
		{
			com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator iterator = queue.begin();
			while (!iterator.atEnd())
			{
				EdgeBase item = (EdgeBase)iterator.get();
				// 1 and -1 select the space above and below. Group members copy their group's
				// values, because they are routed at the group's y.
				item.aboveSpace = IconSpacing.calculateMediumIconsHeight(item, 1);
				item.underSpace = IconSpacing.calculateMediumIconsHeight(item, -1);
				if (item is EdgesGroup)
				{
					EdgesGroup group = (EdgesGroup)item;
					Edge[] groupEdges = group.myEdges;
					for (int index = 0; index < groupEdges.Length; index++)
					{
						Edge edge = groupEdges[index];
						edge.aboveSpace = item.aboveSpace;
						edge.underSpace = item.underSpace;
					}
				}
				iterator.advance();
			}
		}
		// PIPE HEIGHT PREPARING
		// 
		// Finds the height required by the queues and moves the lower level accordingly.
		private void preparePipeHeight()
		{
			// The last pipe has no lower level to move.
			if (lowerLevel == graphLevels.Length)
			{
				return ;
			}
			int upperHeight = calculateQueueHeight(upperQueue);
			int lowerHeight = calculateQueueHeight(lowerQueue);
			int innerHeight;
			// Inner links add height only in orthogonal mode. In the pipe above level 0 only the
			// lower queue counts, since the other queues are empty there.
			if (!options.bOrthogonalMode)
			{
				innerHeight = 0;
			}
			else
			{
				innerHeight = calculateQueueHeight(innerQueue);
			}
			int height = 0;
			if (upperLevel >= 0)
			{
				height += upperHeight;
				height += innerHeight;
			}
			height += lowerHeight;
			// The lower level is pushed down by the summed height, measured from its current top
			// bound.
			moveLevelBelow(upperLevel, height);
		}
		// QUEUE MAXIMUM CALCULATION
		// 
		// Finds maximum of all links in the queue.
		private int calculateQueueHeight(LayoutingQueue queue)
		{
			int maxHeight = 0;
			com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator iterator = queue.begin();
			while (!iterator.atEnd())
			{
				EdgeBase item = (EdgeBase)iterator.get();
				int way;
				if (!(item is Edge))
				{
					way = -1;
				}
				else
				{
					way = ((Edge)item).way;
				}
				// Each entry's tempInt becomes the height its stack needs: its own icon height
				// plus nRectanglesSpace, or more when it stacks on entries ordered before it.
				int iconsHeight = item.aboveSpace + item.underSpace;
				int height = iconsHeight + options.nRectanglesSpace;
				com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator before = queue.beforeObjects(item);
				if (before != null)
				{
					int ownSpace;
					// Groups count as way -1. Way 1 uses the entry's own under space against the
					// others' above space; every other way uses the reverse.
					if (way != 1)
					{
						ownSpace = item.aboveSpace;
					}
					else
					{
						ownSpace = item.underSpace;
					}
					while (!before.atEnd())
					{
						EdgeBase other = (EdgeBase)before.get();
						int otherSpace;
						if (way != 1)
						{
							otherSpace = other.underSpace;
						}
                        else
                        {
                            otherSpace = other.aboveSpace;
                        }
						int gap;
						// With icons on either side the gap is max(nIconsSpace, nLinesSpace -
						// ownSpace - otherSpace), otherwise nLinesSpace. For example,
						// nRectanglesSpace 10, nLinesSpace 8 and no icons give 10 for a first
						// entry and 18 for an entry after it.
						if (ownSpace > 0 || otherSpace > 0)
						{
							gap = System.Math.Max(options.nIconsSpace, options.nLinesSpace - ownSpace - otherSpace);
						}
						else
						{
							gap = options.nLinesSpace;
						}
						// other.tempInt is read here, so the result depends on the entries before
						// this one having been handled earlier in this loop.
						height = System.Math.Max(height, other.tempInt + gap + iconsHeight);
						before.advance();
					}
				}
				item.tempInt = height;
				maxHeight = System.Math.Max(maxHeight, height);
				iterator.advance();
			}
			return maxHeight;
		}
		// EDGES RANGE PREPARING
		private void prepareEdgesRanges()
		{
			// Upper and lower entries get their ranges and then their y. checkEdgeRange reads
			// those y values for inner edges, so the inner ranges come after, and
			// recalculateYCoords places the inner entries last.
			checkQueueRanges(upperQueue);
			checkQueueRanges(lowerQueue);
			prepareLineEnds(upperQueue);
			prepareLineEnds(lowerQueue);
			checkQueueRanges(innerQueue);
			recalculateYCoords();
		}
		// EDGES RANGE CHECKING
		private void checkQueueRanges(LayoutingQueue queue)
		{
			com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator iterator = queue.begin();
			while (!iterator.atEnd())
			{
				EdgeBase item = (EdgeBase)iterator.get();
				if (item is Edge)
				{
					checkEdgeRange((Edge)item);
				}
				else if (item is EdgesGroup)
				{
					EdgesGroup group = (EdgesGroup)item;
					Edge[] groupEdges = group.myEdges;
					// A group's range is the intersection of its members' ranges.
					group.minY = int.MinValue;
					group.maxY = int.MaxValue;
					for (int index = 0; index < groupEdges.Length; index++)
					{
						Edge edge = groupEdges[index];
						checkEdgeRange(edge);
						group.minY = System.Math.Max(group.minY, edge.minY);
						group.maxY = System.Math.Min(group.maxY, edge.maxY);
					}
				}
				else
				{
					throw new System.Exception("LNRT006");
				}
				iterator.advance();
			}
		}
		// EDGE RANGE CHECKING
		// 
		// Finds the minimum and the maximum y-coordinates available for the edge.
		private void checkEdgeRange(Edge edge)
		{
			Vertex source = edge.vertex1;
			Vertex target = edge.vertex2;
			if (source.level == target.level)
			{
				Vertex[] levelVertices = graphLevels[source.level];
				int way = edge.way;
				int from = System.Math.Min(source.absPos, target.absPos);
				int to = System.Math.Max(source.absPos, target.absPos);
				// Equal positions are widened by one on each side, so the loop below checks the
				// vertex at that position.
				if (from == to)
				{
					from += -1;
					to++;
				}
				// Way 1 gives only an upper limit on y, kept above the real vertices between the
				// ends; every other way gives only a lower limit, kept below them.
				if (way == 1)
				{
					int maxY = System.Math.Min(edge.getSrcInjectionY(), edge.getDstInjectionY());
					for (int position = from + 1; position < to; position++)
					{
						Vertex vertex = levelVertices[position];
						if (!vertex.isDummy)
						{
							maxY = System.Math.Min(maxY, vertex.getTop() - vertex.topExt - options.nRectanglesSpace - edge.underSpace);
						}
					}
					edge.minY = int.MinValue;
					edge.maxY = maxY;
				}
				else
				{
					int minY = System.Math.Max(edge.getSrcInjectionY(), edge.getDstInjectionY());
					for (int position = from + 1; position < to; position++)
					{
						Vertex vertex = levelVertices[position];
						if (!vertex.isDummy)
						{
							minY = System.Math.Max(minY, vertex.getBottom() + vertex.bottomExt + options.nRectanglesSpace + edge.aboveSpace);
						}
					}
					edge.minY = minY;
					edge.maxY = int.MaxValue;
				}
			}
			else
			{
				int upperX;
				int lowerX;
				// The edge is oriented so that source is the end on the smaller level number, and
				// upperX and lowerX are its injection x values.
				if (source.level > target.level)
				{
					Vertex temp = source;
					source = target;
					target = temp;
					upperX = edge.getDstInjectionX();
					lowerX = edge.getSrcInjectionX();
				}
				else
				{
					upperX = edge.getSrcInjectionX();
					lowerX = edge.getDstInjectionX();
				}
				int left = System.Math.Min(upperX, lowerX);
				int right = System.Math.Max(upperX, lowerX);
				int minY = source.getBottom() + source.bottomExt;
				int maxY = target.getTop() - target.topExt;
				// For a slanted edge, real vertices beside it that its span reaches raise minY and
				// lower maxY: on the side it slants toward in the upper level, and on the opposite
				// side in the lower level. Each scan stops at the first vertex beyond the span
				// plus nRectanglesSpace.
				if (upperX < lowerX)
				{
					Vertex[] levelVertices = graphLevels[upperLevel];
					for (int position = source.absPos + 1; position < levelVertices.Length; position++)
					{
						Vertex vertex = levelVertices[position];
						if (!vertex.isDummy)
						{
							if (vertex.getLeft() - options.nRectanglesSpace > right)
							{
								break;
							}
							minY = System.Math.Max(minY, vertex.getBottom() + vertex.bottomExt);
						}
					}
					levelVertices = graphLevels[lowerLevel];
					for (int position = target.absPos - 1; position >= 0; position += -1)
					{
						Vertex vertex = levelVertices[position];
						if (!vertex.isDummy)
						{
							if (vertex.getRight() + options.nRectanglesSpace < left)
							{
								break;
							}
							maxY = System.Math.Min(maxY, vertex.getTop() - vertex.topExt);
						}
					}
				}
				else if (upperX > lowerX)
				{
					Vertex[] levelVertices = graphLevels[upperLevel];
					for (int position = source.absPos - 1; position >= 0; position += -1)
					{
						Vertex vertex = levelVertices[position];
						if (!vertex.isDummy)
						{
							if (vertex.getRight() + options.nRectanglesSpace < left)
							{
								break;
							}
							minY = System.Math.Max(minY, vertex.getBottom() + vertex.bottomExt);
						}
					}
					levelVertices = graphLevels[lowerLevel];
					for (int position = target.absPos + 1; position < levelVertices.Length; position++)
					{
						Vertex vertex = levelVertices[position];
						if (!vertex.isDummy)
						{
							if (vertex.getLeft() - options.nRectanglesSpace > right)
							{
								break;
							}
							maxY = System.Math.Min(maxY, vertex.getTop() - vertex.topExt);
						}
					}
				}
				// Same-level edges of the upper and lower queues whose x span is not wholly
				// outside the widened span also bound the range by their y, which prepareLineEnds
				// has already set.
				left -= options.nLinesSpace;
				right += options.nLinesSpace;
				com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator upperIterator = upperQueue.begin();
				while (!upperIterator.atEnd())
				{
					Edge upperEdge = (Edge)upperIterator.get();
					int srcX = upperEdge.getSrcInjectionX();
					int dstX = upperEdge.getDstInjectionX();
					if ((srcX <= left && dstX <= left) || (srcX >= right && dstX >= right))
					{
					}
                    else
                    {
						minY = System.Math.Max(minY, upperEdge.y);
                    }
					upperIterator.advance();
				}
				com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator lowerIterator = lowerQueue.begin();
				while (!lowerIterator.atEnd())
				{
					Edge lowerEdge = (Edge)lowerIterator.get(); 
					int srcX = lowerEdge.getSrcInjectionX();
					int dstX = lowerEdge.getDstInjectionX();
					if ((srcX <= left && dstX <= left) || (srcX >= right && dstX >= right))
					{
					}
                    else
                    {
						maxY = System.Math.Min(maxY, lowerEdge.y);
                    }
					lowerIterator.advance();
				}
				// The final limits leave nRectanglesSpace and the edge's icon space between the
				// edge and its bounds.
				edge.minY = minY + options.nRectanglesSpace + edge.aboveSpace;
				edge.maxY = maxY - options.nRectanglesSpace - edge.underSpace;
			}
		}
		// LINE ENDS PREPARING
		private void prepareLineEnds(LayoutingQueue queue)
		{
			com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator iterator = queue.begin();
			while (!iterator.atEnd())
			{
				EdgeBase item = (EdgeBase)iterator.get();
				int way;
				if (!(item is Edge))
				{
					way = -1;
				}
				else
				{
					way = ((Edge)item).way;
				}
				int y;
				// Starts from the range end nearest the level, maxY for way 1 and minY otherwise,
				// then moves away from each entry ordered before this one by at least the gap; for
				// example, minY 100, an earlier entry at y 105 and a gap of 8 give y 113.
				if (way != 1)
				{
					y = item.minY;
				}
                else
                {
                    y = item.maxY;
                }
				com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator before = queue.beforeObjects((Processible)item);
				if (before != null)
				{
					int ownSpace;
					if (way != 1)
					{
						ownSpace = item.aboveSpace;
					}
                    else
                    {
                        ownSpace = item.underSpace;
                    }
					while (!before.atEnd())
					{
						EdgeBase other = (EdgeBase)before.get();
						int otherSpace;
						if (way != 1)
						{
							otherSpace = other.underSpace;
						}
                        else
                        {
                            otherSpace = other.aboveSpace;
                        }
						// The gap is nLinesSpace, or ownSpace + otherSpace + nIconsSpace when
						// icons exist and that sum is larger.
						int gap = options.nLinesSpace;
						if (ownSpace > 0 || otherSpace > 0)
						{
							gap = System.Math.Max(gap, ownSpace + otherSpace + options.nIconsSpace);
						}
						if (way == 1)
						{
							y = System.Math.Min(y, other.y - gap);
						}
                        else
                        {
                            y = System.Math.Max(y, other.y + gap);
                        }
						before.advance();
					}
				}
				item.y = y;
				iterator.advance();
			}
		}
		// Y-COORDINATE RECALCULATING
		// 
		// edge.tempInt: -1 = not calculated yet, otherwise the free space below the edge
		// edge.tempFlag: the final y is assigned
		// 
		// The most constrained chain of edges is found and spread evenly over its free space,
		// until all the edges of the inner queue are placed.
		private void recalculateYCoords()
		{
			com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator iterator = innerQueue.begin();
			while (!iterator.atEnd())
			{
				EdgeBase item = (EdgeBase)iterator.get();
				// Every inner entry starts unplaced at its minY, with an unknown reserve.
				item.tempFlag = false;
				item.tempInt = -1;
				item.y = item.minY;
				iterator.advance();
			}
			int placedCount = 0;
			System.Collections.ArrayList chain = new System.Collections.ArrayList();
			// A chain holds at most every entry, so size() + 1 spaces always fit.
			int[] spaces = new int[innerQueue.size() + 1];
			// Each pass places one chain of at least one entry, so the loop ends after at most
			// size() passes.
			while (placedCount < innerQueue.size())
			{
				int minReserve = int.MaxValue;
				EdgeBase tightest = null;
				com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator items = innerQueue.begin();
				while (!items.atEnd())
				{
					EdgeBase item = (EdgeBase)items.get();
					// An entry's reserve is how far it can still move down: up to its maxY, and up
					// to each placed entry after it less their gap. Unplaced entries after it are
					// pushed down to keep the gap, and their reserve is marked for recomputing.
					if (item.tempInt < 0)
					{
						int reserve = item.maxY - item.y;
						com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator after = innerQueue.afterObjects(item);
						if (after != null)
						{
							while (!after.atEnd())
							{
								EdgeBase next = (EdgeBase)after.get();
								int gap = System.Math.Max(item.underSpace + next.aboveSpace + options.nIconsSpace, options.nLinesSpace);
								if (next.tempFlag)
								{
									reserve = System.Math.Min(reserve, next.y - item.y - gap);
								}
								else
								{
									int lowestY = item.y + gap;
									if (next.y < lowestY)
									{
										next.y = lowestY;
										next.tempInt = -1;
									}
								}
								after.advance();
							}
						}
						if (reserve < 0)
						{
							throw new System.Exception("LNRT007");
						}
						item.tempInt = reserve;
						// A placed entry bounds the reserve of the unplaced entries before it,
						// found through allBeforeObjects, and the smallest such reserve is
						// remembered.
						if (item.tempFlag)
						{
							com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator before = innerQueue.allBeforeObjects(item);
							if (before != null)
							{
								while (!before.atEnd())
								{
									EdgeBase previous = (EdgeBase)before.get();
									if (!previous.tempFlag)
									{
										int gap = System.Math.Max(item.aboveSpace + previous.underSpace + options.nIconsSpace, options.nLinesSpace);
										reserve = item.y - previous.y - gap;
										if (reserve < 0)
										{
											throw new System.Exception("LNRT008");
										}
										if (previous.tempInt > reserve)
										{
											previous.tempInt = reserve;
											if (minReserve > reserve)
											{
												minReserve = reserve;
												tightest = previous;
											}
										}
									}
									before.advance();
								}
							}
						}
					}
					// tightest ends up as the unplaced entry with the least reserve in this pass.
					if (!item.tempFlag && minReserve > item.tempInt)
					{
						minReserve = item.tempInt;
						tightest = item;
					}
					items.advance();
				}
				chain.Clear();
				int total = minReserve;
				int maxSpace = 0;
				int baseY = 0;
				EdgeBase current = tightest;
				int space = 0;
				// space is the gap below the tightest entry: down to its maxY (its under space
				// plus nRectanglesSpace) when maxY binds, otherwise down to the placed entry after
				// it that binds exactly; if no such entry exists, the method throws.
				if (current.maxY == current.y + minReserve)
				{
					space = current.underSpace + options.nRectanglesSpace;
				}
				else
				{
					com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator following = innerQueue.afterObjects(current);
					while (!following.atEnd())
					{
						EdgeBase next = (EdgeBase)following.get();
						if (next.tempFlag)
						{
							space = System.Math.Max(current.underSpace + next.aboveSpace + options.nIconsSpace, options.nLinesSpace);
							if (next.y - current.y - space == minReserve)
							{
								break;
							}
						}
						following.advance();
					}
					if (following.atEnd())
					{
						throw new System.Exception("LNRT009");
					}
				}
				spaces[0] = space;
				total += space;
				maxSpace = System.Math.Max(maxSpace, space);
				bool chainEnded = false;
				// Walks upward from the tightest entry through the predecessors lying exactly one
				// gap above. It stops when an entry sits at its minY, and baseY is then that minY
				// less the space above it, or when a placed entry is reached, and baseY is then
				// its y. chain[0] is the bottom entry and spaces[i] is the gap below chain[i].
				while (!chainEnded)
				{
					chain.Add(current);
					if (current.y == current.minY)
					{
						space = current.aboveSpace + options.nRectanglesSpace;
						spaces[chain.Count] = space;
						total += space;
						maxSpace = System.Math.Max(maxSpace, space);
						baseY = current.minY - space;
						chainEnded = true;
					}
					else
					{
						com.tormera.modules.impl.nlayout.alg.legacy.collections.InputIterator preceding = innerQueue.beforeObjects(current);
						EdgeBase found = null;
						while (!preceding.atEnd())
						{
							EdgeBase candidate = (EdgeBase)preceding.get();
							space = System.Math.Max(current.aboveSpace + candidate.underSpace + options.nIconsSpace, options.nLinesSpace);
							if (current.y - candidate.y == space)
							{
								found = candidate;
								break;
							}
							preceding.advance();
						}
						if (found == null)
						{
							throw new System.Exception("LNRT010");
						}
						spaces[chain.Count] = space;
						total += space;
						maxSpace = System.Math.Max(maxSpace, space);
						if (found.tempFlag)
						{
							baseY = found.y;
							chainEnded = true;
						}
						else
						{
							current = found;
						}
					}
				}
				// total is the height from baseY down to the binding bound below the chain, shared
				// among count + 1 gaps.
				int count = chain.Count;
				// If the largest gap cannot fit count + 1 times, the largest gaps keep their exact
				// size and the rest of total is spread over the remaining gaps, repeating with the
				// next largest. For example, spaces 10, 40, 10 with total 60: 40 is fixed, total
				// becomes 20, and 10 * 2 is not above 20, so the entries go to baseY + 10 and
				// baseY + 50.
				if (maxSpace * (count + 1) > total)
				{
					int[] fixedSpaces = new int[count + 1];
					for (int index = 0; index < fixedSpaces.Length; index++)
					{
						fixedSpaces[index] = -1;
					}
					int freeCount = count;
					do
					{
						for (int index = 0; index < fixedSpaces.Length; index++)
						{
							if (fixedSpaces[index] < 0 && spaces[index] == maxSpace)
							{
								fixedSpaces[index] = maxSpace;
								freeCount += -1;
								total -= maxSpace;
							}
						}
						if (freeCount == 0)
						{
							break;
						}
						maxSpace = int.MinValue;
						for (int index = 0; index < fixedSpaces.Length; index++)
						{
							if (fixedSpaces[index] < 0)
							{
								maxSpace = System.Math.Max(maxSpace, spaces[index]);
							}
						}
					} while (maxSpace * (freeCount + 1) > total);
					int freeSteps = 0;
					int y = baseY;
					// Entries are placed from the top of the chain downward, reading spaces from
					// spaces[count] down; each placed entry gets tempFlag set and its reserve
					// cleared.
					for (int step = 0; step < count; step++)
					{

						int fixedSpace = fixedSpaces[count - step];
						if (fixedSpace >= 0)
						{
							y += fixedSpace;
						}
                        else
                        {
                            freeSteps++;
                        }

                        EdgeBase edge = (EdgeBase)chain[chain.Count - 1];
                        chain.RemoveAt(chain.Count - 1);
                        edge.y = y + freeSteps * total / (freeCount + 1);
                        edge.tempFlag = true;
                        edge.tempInt = -1;
                    } // of for
				}
                else
                {
					// Otherwise the entries are spread evenly; for example, baseY 100, total 90
					// and two entries give y 130 and 160, with the top entry placed first.
					for (int step = 1; step <= count; step++)
					{
						int newY = baseY + step * total / (count + 1);
						EdgeBase edge = (EdgeBase)chain[chain.Count - 1];
						chain.RemoveAt(chain.Count - 1);
						edge.y = newY;
						edge.tempFlag = true;
						edge.tempInt = -1;
					}
                }
				placedCount += count;
			}
		}
		// LEVEL BELOW MOVING
		private void moveLevelBelow(int level, int delta)
		{
			// Only a level that has a level below it can be expanded; any other index throws.
			if (level >= graphLevels.Length - 1)
			{
				throw new System.Exception("LNRT011");
			}
			if (delta == 0)
			{
				return ;
			}
			// yAssigner receives the lower level's current top bound plus delta, and the bounds
			// are then recomputed so that later reads see the move.
			yAssigner.assignYCoords(level + 1, levelsTop[level + 1] + delta);
			calculateLevelBounds(level + 1);
		}
	} // of class
} // of package
