/*
 * Repeatedly replaces a run of consecutive points on a selected edge with one straight segment.
 * The shortcut must pass the shared LinesManager's isCorrect and cross no more lines than the
 * segments it replaces. A CountCrossPermitter installed on that manager counts the crossings and
 * is removed at the end, and passes repeat until one changes nothing.
 */
using System;

namespace com.tormera.modules.impl.nlayout.alg.legacy.semiauto {
	using Geometer = com.tormera.modules.impl.nlayout.alg.legacy.geometry.Geometer;
	using Line = com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line;
	using LinesManager = com.tormera.modules.impl.nlayout.alg.legacy.geometry.LinesManager;
	using Point = com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point;

	public sealed class Straightener {
		private Optioner optioner;
		private LinesManager linesManager;
		private Geometer geometer;
		private Edge[] edges = null;
		private CountCrossPermitter countPermitter = new CountCrossPermitter();
		private Line line1 = new Line(0, 0, 0, 0, null);
		private Line line2 = new Line(0, 0, 0, 0, null);
		
		public Straightener(Optioner optioner, LinesManager linesManager) {
			this.optioner = optioner;
			this.linesManager = linesManager;
			geometer = new Geometer(optioner);
		}
		
		/// <summary>
		/// Only edges with more than two points, no selected point and distinct end vertices are
		/// straightened.
		/// </summary>
		public void  straighten(Edge[] edges) {
			this.edges = edges;
			linesManager.setCrossPermitter(countPermitter);
			bool result = true;
			while (result) {
				result = false;
				for (int i = 0; i < this.edges.Length; i++) {
					Edge edge = this.edges[i];
					if (edge.isSelected() && edge.getPointCount() > 2 && edge.getSelectedPoint() == null && edge.vertex1 != edge.vertex2) {
						int pointCount = edge.getPointCount();
						bool restart = false;
						// Tries the longest spans first: for 5 points, j runs from 4 (0 to 4) down
						// to 2; single segments are never replaced.
						for (int j = pointCount - 1; j > 1 && !restart; j--) {
							for (int k = 0; k < pointCount - j; k++) {
								bool skip = false;
								if (edge.getSelectedPoint() != null) {
									for (int l = k + 1; l < k + j; l++) {
										if (edge.getPointAt(l) == edge.getSelectedPoint()) {
											skip = true;
											break;
										}
									}
								}
								if (skip)
									continue;
								
								Point p1 = edge.getPointAt(k);
								line1.set(p1.x, p1.y, edge.getPointAt(k + j).x, edge.getPointAt(k + j).y, edge);
								for (int m = k + 1; m < k + j; m++) {
									Point p = edge.getPointAt(m);
									// A span is skipped when geometer.mayCombine holds for any
									// intermediate point against the shortcut.
									if (geometer.mayCombine(p, line1)) {
										skip = true;
										break;
									}
								}
								if (skip)
									continue;
								countPermitter.maxCrossings = System.Int32.MaxValue;
								countPermitter.crossCounter = 0;
								if (linesManager.isCorrect(line1)) {
									int z = countPermitter.crossCounter;
									countPermitter.maxCrossings = System.Int32.MaxValue;
									countPermitter.crossCounter = 0;
									
									// Every current segment of the span must pass isCorrect under
									// these flags; any failure throws.
									linesManager.assignFlags(3855);
									for (int n = k; n < k + j; n++) {
										Point p1x = edge.getPointAt(n);
										Point p2 = edge.getPointAt(n + 1);
										Line line1x = new Line(p1x.x, p1x.y, p2.x, p2.y, edge);
										if (!linesManager.isCorrect(line1x))
											throw new java.lang.RuntimeException("SSTRT001");
									}
									linesManager.assignFlags(0);
									
									// z is the shortcut's crossing count; the replacement happens
									// when it does not exceed the total for the current segments.
									if (z <= countPermitter.crossCounter) {
										for (int n = k; n < k + j; n++) {
											Point p1x = edge.getPointAt(n);
											Point p2 = edge.getPointAt(n + 1);
											line2.set(p1x.x, p1x.y, p2.x, p2.y, edge);
											linesManager.remove(line2);
											if (n != k)
												linesManager.remove(p1x);
										}
										// Each delete at k+1 shifts the rest down, so j-1
										// deletions remove every inner point.
										for (int n = 1; n < j; n++) {
											edge.deletePointAt(k + 1);
										}
										// line1 is a reused scratch line, so a copy is stored.
										linesManager.add((Line) line1.MemberwiseClone());
										result = true;
										// The --i, break and restart make the loop re-examine the
										// same edge with its new point count.
										--i;
										restart = true;
										break;
									}
								}
							}
						}
					}
				}
			}
			linesManager.setCrossPermitter(null);
			linesManager.assignFlags(0);
		}
	}
}
