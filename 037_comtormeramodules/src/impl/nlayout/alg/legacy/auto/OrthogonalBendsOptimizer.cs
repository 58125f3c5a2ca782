/*
 * Shortens orthogonal routes of edges between vertices on different levels by replacing a
 * staircase of bends with a single corner, and drops bends that sit on a straight run.
 * optimizeBends puts its own cross permitter, conflict ignorer and flags on the shared
 * LinesManager, then tests each candidate corner and its two legs. It compares their crossings
 * with those of the segments they would replace. Each accepted change updates the edge's points,
 * the manager's registered points and lines, and the segment indexes of the edge's icons together,
 * and the manager's own settings are put back at the end.
 */
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
	[JavaFlags(0x30)]
	[JavaInterfaces("1;com/tormera/modules/impl/nlayout/alg/legacy/auto/BendsOptimizer;")]
	public sealed partial class OrthogonalBendsOptimizer : BendsOptimizer
	{
		/// <summary>A bend and a line reused to test candidate routes.</summary>
		private com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point ki;
		private com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line kj;
		/// <summary>
		/// Shared registry of placed points and lines; its permitter, ignorers and flags are
		/// swapped during optimizeBends and restored afterwards.
		/// </summary>
		private com.tormera.modules.impl.nlayout.alg.legacy.geometry.LinesManager linesManager;

		private Edge[] allEdges;

		/// <summary>
		/// Installed as the cross permitter while optimizing; maxCrossings and crossCounter are set
		/// and read around isCorrect calls to total and cap crossings.
		/// </summary>
		private CountCrossPermitter countPermitter;

		/// <summary>
		/// Installed as the before-ignorer while optimizing, in place of whatever the manager had.
		/// </summary>
		private com.tormera.modules.impl.nlayout.alg.legacy.geometry.ConflictIgnorer standardIgnorer;

		public OrthogonalBendsOptimizer(com.tormera.modules.impl.nlayout.alg.legacy.geometry.LinesManager linesManager)
		{
			allEdges = null;
			countPermitter = new CountCrossPermitter();
			standardIgnorer = new StandardIgnorer();
			ki = new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point(0, 0, null);
			kj = new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line(0, 0, 0, 0, null);
			this.linesManager = linesManager;
		}

		/// <summary>
		/// Edges with only two points have no interior point to drop, so they are skipped.
		/// </summary>
		public void removeUselessPoints(Vertex[] vertices, Edge[] edges)
		{
			allEdges = edges;
			for (int i = 0; i < allEdges.Length; i++)
			{
				if (allEdges[i].getPointCount() > 2)
				{
					removeCollinearPoints(allEdges[i]);
				}
			}
		}

		/// <summary>
		/// Repeats full passes over all edges until a pass makes no merge, so a merge that makes
		/// another possible is picked up later.
		/// </summary>
		public void optimizeBends(Vertex[] vertices, Edge[] edges)
		{
			allEdges = edges;
			com.tormera.modules.impl.nlayout.alg.legacy.geometry.CrossPermitter crossPermitter = linesManager.getCrossPermitter();
			com.tormera.modules.impl.nlayout.alg.legacy.geometry.ConflictIgnorer conflictIgnorerBefore = linesManager.getConflictIgnorerBefore();
			com.tormera.modules.impl.nlayout.alg.legacy.geometry.ConflictIgnorer conflictIgnorerAfter = linesManager.getConflictIgnorerAfter();
			int flags = linesManager.getFlags();
			linesManager.setCrossPermitter(countPermitter);
			linesManager.setConflictIgnorerBefore(standardIgnorer);
			linesManager.setConflictIgnorerAfter(null);
			linesManager.assignFlags(0);
			// Per-segment crossing counts for cachedEdge, with -1 meaning not yet counted; reset
			// whenever a different edge is examined, and reallocated only when too short.
			int[] crosses = null;
			Edge cachedEdge = null;
			bool changed = true;
			while (changed)
			{
				changed = false;
				for (int i = 0; i < allEdges.Length; i++)
				{
					// At least five points are needed: a run of two or more segments plus one
					// point before and one after it.
					if (allEdges[i].getPointCount() >= 5 && allEdges[i].vertex1.level != allEdges[i].vertex2.level)
					{
						Edge edge = allEdges[i];
						int pointCount = edge.getPointCount();
						if (edge != cachedEdge)
						{
							if (crosses == null || crosses.Length < pointCount - 1)
							{
								int size = pointCount - 1;
								if (size < 0)
								{
									throw new java.lang.NegativeArraySizeException();
								}
								crosses = new int[size];
							}
							for (int j = 0; j < pointCount - 1; j++)
							{
								crosses[j] = -1;
							}
							cachedEdge = edge;
						}
						bool merged = false;
						// span is the number of segments from first to last, kept even and tried
						// largest first. For example 7 points give span 4 with start 1 only, and a
						// merge leaves p0, corner, p6.
						for (int span = (pointCount - 2) / 2 * 2; span >= 2 && !merged; span -= 2)
						{
							for (int start = 1; start < pointCount - span - 1; start++)
							{
								com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point first = edge.getPointAt(start);
								com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point last = edge.getPointAt(start + span);
								com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point before = edge.getPointAt(start - 1);
								com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point after = edge.getPointAt(start + span + 1);
								// The corner continues the entry segment's direction and meets the
								// exit segment's line: a vertical entry with a horizontal exit
								// gives (first.x, last.y), the opposite pairing gives (last.x,
								// first.y), and any other shape throws ORBO001.
								if (before.x == first.x && after.y == last.y)
								{
									ki.@set(first.x, last.y, edge);
								}
								else
								{
									if (before.y != first.y || after.x != last.x)
									{
										throw new java.lang.RuntimeException("ORBO001");
									}
									ki.@set(last.x, first.y, edge);
								}
								// The corner point is tested with flags 0, then both legs with
								// flags 240; any rejection moves on to the next start.
								linesManager.assignFlags(0);
								if (!linesManager.isCorrect(ki))
								{
									continue;
								}
								linesManager.assignFlags(240);
								kj.@set(first.x, first.y, ki.x, ki.y, edge);
								if (!linesManager.isCorrect(kj))
								{
									continue;
								}
								kj.@set(ki.x, ki.y, last.x, last.y, edge);
								if (!linesManager.isCorrect(kj))
								{
									continue;
								}
								// Totals the crossings of the span segments being replaced, with
								// no cap, counting only segments still marked -1 and reusing
								// cached counts for the rest.
								countPermitter.maxCrossings = int.MaxValue;
								countPermitter.crossCounter = 0;
								linesManager.assignFlags(65295);
								for (int k = start; k < start + span; k++)
								{
									com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point segmentStart = edge.getPointAt(k);
									com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point segmentEnd = edge.getPointAt(k + 1);
									if (crosses[k] < 0)
									{
										int crossCounter = countPermitter.crossCounter;
										kj.@set(segmentStart.x, segmentStart.y, segmentEnd.x, segmentEnd.y, edge);
										if (!linesManager.isCorrect(kj))
										{
											throw new java.lang.RuntimeException("ORBO002");
										}
										crosses[k] = countPermitter.crossCounter - crossCounter;
									}
									else
									{
										countPermitter.crossCounter = countPermitter.crossCounter + crosses[k];
									}
								}
								// The old total becomes the cap for the two new legs, which are
								// tested again with the counter restarted at zero.
								countPermitter.maxCrossings = countPermitter.crossCounter;
								countPermitter.crossCounter = 0;
								kj.@set(first.x, first.y, ki.x, ki.y, edge);
								if (!linesManager.isCorrect(kj))
								{
									continue;
								}
								int firstCrossings = countPermitter.crossCounter;
								kj.@set(ki.x, ki.y, last.x, last.y, edge);
								if (!linesManager.isCorrect(kj))
								{
									continue;
								}
								int secondCrossings = countPermitter.crossCounter - firstCrossings;
								// Unregisters the span+2 segments from before to after and the
								// points first through last; before and after stay registered.
								linesManager.assignFlags(0);
								for (int j = start - 1; j <= start + span; j++)
								{
									com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point segmentStart = edge.getPointAt(j);
									com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point segmentEnd = edge.getPointAt(j + 1);
									kj.@set(segmentStart.x, segmentStart.y, segmentEnd.x, segmentEnd.y, edge);
									linesManager.remove(kj);
									if (j != start - 1)
									{
										linesManager.remove(segmentStart);
									}
								}
								// Deleting at start span+1 times removes first through last, and
								// one corner is inserted there, so the point count drops by span.
								// ki is reused for later candidates, so the stored corner is the
								// object returned by ki.MemberwiseClone rather than ki itself.
								for (int l = 0; l <= span; l++)
								{
									edge.deletePointAt(start);
								}
								com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point corner = (com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point)ki.MemberwiseClone();
								linesManager.add(corner);
								linesManager.add(new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line(before.x, before.y, corner.x, corner.y, edge));
								linesManager.add(new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line(corner.x, corner.y, after.x, after.y, edge));
								edge.insertPointAt(start, corner);
								crosses[start - 1] = -1;
								crosses[start] = -1;
								// Shifts the cached counts left by span so they follow the
								// shortened point list. The two new legs replace span+2 old
								// segments and are counted again when next needed.
								for (int m = start + 1; m < pointCount - span - 1; m++)
								{
									crosses[m] = crosses[m + span];
								}
								// Icons on segments before the merge keep their index, those after
								// it shift back by span, and those on a replaced segment get -1.
								for (int n = 0; n < edge.getIconCount(); n++)
								{
									Icon iconAt = edge.getIconAt(n);
									int segment = iconAt.getSegment();
									if (segment < start - 1)
									{
										continue;
									}
									if (segment > start + span)
									{
										iconAt.setSegment(segment - span);
									}
									else
									{
										iconAt.setSegment(-1);
									}
								}
								changed = true;
								// Rewinding i makes the for loop revisit the same edge, now
								// shorter, before moving on.
								i += -1;
								merged = true;
								break;
							}
						}
					}
				}
			}
			linesManager.setCrossPermitter(crossPermitter);
			linesManager.setConflictIgnorerBefore(conflictIgnorerBefore);
			linesManager.setConflictIgnorerAfter(conflictIgnorerAfter);
			linesManager.assignFlags(flags);
		}

		/// <summary>
		/// Deletes each interior point whose neighbours both share its x or both share its y, then
		/// rechecks the same index. For (0,0),(0,5),(0,9),(4,9) the point (0,5) goes, and icons on
		/// segments 1 and 2 move to 0 and 1. A segment that is neither vertical nor horizontal
		/// throws ORBO003.
		/// </summary>
		private void removeCollinearPoints(Edge edge)
		{
			for (int i = 1; i < edge.getPointCount() - 1; i++)
			{
				com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point point = edge.getPointAt(i);
				com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point previous = edge.getPointAt(i - 1);
				com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point next = edge.getPointAt(i + 1);
				if (previous.x == point.x)
				{
					if (point.x != next.x)
					{
						continue;
					}
				}
				else
				{
					if (previous.y != point.y)
					{
						throw new java.lang.RuntimeException("ORBO003");
					}
					if (point.y != next.y)
					{
						continue;
					}
				}
				edge.deletePointAt(i);
				for (int j = 0; j < edge.getIconCount(); j++)
				{
					Icon iconAt = edge.getIconAt(j);
					int segment = iconAt.getSegment();
					if (segment >= i)
					{
						iconAt.setSegment(segment - 1);
					}
				}
				i += -1;
			}
		}

		/// <summary>
		/// Returns base.MemberwiseClone, a shallow copy that shares ki, kj and linesManager with
		/// this instance.
		/// </summary>
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[JavaFlags(0x408004)]
		public new object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		[JavaFlags(0x408001)]
		public sealed override string ToString()
		{
			return ObjectImpl.jloToString(this);
		}
	}
}
