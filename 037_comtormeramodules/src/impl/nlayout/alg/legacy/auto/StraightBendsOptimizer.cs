/*
 * Straightens edges between vertices on different levels by replacing runs of bends with one
 * direct line. optimizeBends puts its own cross permitter, conflict ignorer and flags on the
 * shared LinesManager and tries the longest runs first. A line is accepted only if it passes the
 * manager's check while capped at the crossings of the segments it replaces. Acceptance updates
 * the edge's points, the manager's registered lines and points, and the icons' segment indexes,
 * and the manager's settings are restored at the end.
 */
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
	[JavaFlags(0x30)]
	[JavaInterfaces("1;com/tormera/modules/impl/nlayout/alg/legacy/auto/BendsOptimizer;")]
	public sealed partial class StraightBendsOptimizer : BendsOptimizer
	{
		/// <summary>A line reused to test candidate routes.</summary>
		private com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line le;
		private com.tormera.modules.impl.nlayout.alg.legacy.geometry.LinesManager linesManager;

		private Edge[] allEdges;

		/// <summary>
		/// Installed as cross permitter during optimizeBends; maxCrossings caps and crossCounter
		/// totals crossings during isCorrect calls.
		/// </summary>
		private CountCrossPermitter countPermitter;

		private com.tormera.modules.impl.nlayout.alg.legacy.geometry.ConflictIgnorer standardIgnorer;

		public StraightBendsOptimizer(com.tormera.modules.impl.nlayout.alg.legacy.geometry.LinesManager linesManager)
		{
			allEdges = null;
			countPermitter = new CountCrossPermitter();
			standardIgnorer = new StandardIgnorer();
			le = new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line(0, 0, 0, 0, null);
			this.linesManager = linesManager;
		}

		/// <summary>
		/// Leaves every edge's points unchanged.
		/// </summary>
		public void removeUselessPoints(Vertex[] vertices, Edge[] edges)
		{
		}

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
			// Per-segment crossing counts for cachedEdge, with -1 for not yet counted; reset when
			// another edge is examined.
			int[] crosses = null;
			Edge cachedEdge = null;
			bool changed = true;
			while (changed)
			{
				changed = false;
				for (int i = 0; i < allEdges.Length; i++)
				{
					// Edges with only two points, or with both vertices on one level, are left
					// alone.
					if (allEdges[i].getPointCount() <= 2 || allEdges[i].vertex1.level == allEdges[i].vertex2.level)
					{
						continue;
					}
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
					// span counts segments from first to last, longest first, down to 2, and the
					// run may start or end at the edge's endpoints. For 5 points, span 4 with k 0
					// tries p0 to p4 directly.
					for (int span = pointCount - 1; span > 1 && !merged; span += -1)
					{
						for (int k = 0; k < pointCount - span; k++)
						{
							com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point first = edge.getPointAt(k);
							com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point last = edge.getPointAt(k + span);
							// The straight line is first tested under flags 240 alone; a rejection
							// moves on to the next k.
							linesManager.assignFlags(240);
							le.@set(first.x, first.y, last.x, last.y, edge);
							if (!linesManager.isCorrect(le))
							{
								continue;
							}
							// Totals crossings of the replaced segments with no cap, counting only
							// segments not yet cached.
							countPermitter.maxCrossings = int.MaxValue;
							countPermitter.crossCounter = 0;
							linesManager.assignFlags(65295);
							for (int l = k; l < k + span; l++)
							{
								com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point segmentStart = edge.getPointAt(l);
								com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point segmentEnd = edge.getPointAt(l + 1);
								if (crosses[l] < 0)
								{
									int crossCounter = countPermitter.crossCounter;
									le.@set(segmentStart.x, segmentStart.y, segmentEnd.x, segmentEnd.y, edge);
									if (!linesManager.isCorrect(le))
									{
										throw new java.lang.RuntimeException("STBO001");
									}
									crosses[l] = countPermitter.crossCounter - crossCounter;
								}
								else
								{
									countPermitter.crossCounter = countPermitter.crossCounter + crosses[l];
								}
							}
							// The line is tested again with the old total as maxCrossings and the
							// counter restarted, and its count is kept as newCrossings.
							countPermitter.maxCrossings = countPermitter.crossCounter;
							countPermitter.crossCounter = 0;
							le.@set(first.x, first.y, last.x, last.y, edge);
							if (!linesManager.isCorrect(le))
							{
								continue;
							}
							int newCrossings = countPermitter.crossCounter;
							// Unregisters the span replaced segments and the interior points k+1
							// to k+span-1; first and last stay registered.
							for (int m = k; m < k + span; m++)
							{
								com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point segmentStart = edge.getPointAt(m);
								com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point segmentEnd = edge.getPointAt(m + 1);
								le.@set(segmentStart.x, segmentStart.y, segmentEnd.x, segmentEnd.y, edge);
								linesManager.remove(le);
								if (m != k)
								{
									linesManager.remove(segmentStart);
								}
							}
							// Deleting at k+1 span-1 times removes the interior points, so the new
							// line becomes segment k.
							for (int n = 1; n < span; n++)
							{
								edge.deletePointAt(k + 1);
							}
							linesManager.add(new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line(first.x, first.y, last.x, last.y, edge));
							// The new line's count is already known, so it is cached; later counts
							// shift back by span-1.
							crosses[k] = newCrossings;
							for (int index = k + 1; index < pointCount - span; index++)
							{
								crosses[index] = crosses[index + span - 1];
							}
							// Icons before k keep their index, those past the run shift back by
							// span-1, and those on a replaced segment get -1.
							for (int iconIndex = 0; iconIndex < edge.getIconCount(); iconIndex++)
							{
								Icon iconAt = edge.getIconAt(iconIndex);
								int segment = iconAt.getSegment();
								if (segment < k)
								{
									continue;
								}
								if (segment >= k + span)
								{
									iconAt.setSegment(segment - span + 1);
								}
								else
								{
									iconAt.setSegment(-1);
								}
							}
							changed = true;
							// Rewinding i revisits the same edge with its shorter point list.
							i += -1;
							merged = true;
							break;
						}
					}
				}
			}
			linesManager.setCrossPermitter(crossPermitter);
			linesManager.setConflictIgnorerBefore(conflictIgnorerBefore);
			linesManager.setConflictIgnorerAfter(conflictIgnorerAfter);
			linesManager.assignFlags(flags);
		}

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
