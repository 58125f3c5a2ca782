/*
 * Routes an edge horizontally out of its source and into its target through short stubs, joined by
 * vertical legs to a horizontal track at the edge's y: source, stub, bend, bend, stub, target.
 * When both injection points already lie on the track, the edge becomes a straight two-point line.
 * Each stub is pulled toward its injection point to clear the first bends of earlier processed
 * edges on the same level that share that injection x, found through the layouting queue.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.tormera.modules.impl.nlayout.alg.legacy.collections;
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;
using com.tormera.modules.impl.nlayout.alg.legacy.service.layout;

namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
	[JavaFlags(0x30)]
	[JavaInterfaces("1;com/tormera/modules/impl/nlayout/alg/legacy/auto/LinkRouter;")]
	public sealed partial class OrthogonalHorizontalLinkRouter : LinkRouter
	{
		/// <summary>The edge's vertices, injection points, end stubs and the two bends on its track.</summary>
		private Vertex ko;
		private Vertex kp;
		private Point ks;
		private Point kt;
		private Point e;
		private Point f;
		private Point c;
		private Point d;
		/// <summary>
		/// Supplies nLinesSpace and nRectanglesSpace for stub spacing.
		/// </summary>
		private Optioner optioner;

		/// <summary>
		/// Read by avoidNeighbours on every route that is not straight, so setLayoutingQueue must
		/// be called before such a route.
		/// </summary>
		private LayoutingQueue layoutingQueue;

		private LineTracer lineTracer;

		private Edge currentEdge;

		private int way;

		/// <summary>
		/// The source vertex's level; only edges with both vertices on it count as neighbours.
		/// </summary>
		private int level;

		public OrthogonalHorizontalLinkRouter(Optioner optioner)
		{
			layoutingQueue = null;
			lineTracer = new LineTracer();
			currentEdge = null;
			ko = null;
			kp = null;
			this.optioner = optioner;
		}

		public void setLayoutingQueue(LayoutingQueue layoutingQueue)
		{
			this.layoutingQueue = layoutingQueue;
		}

		public void setLevels(Vertex[][] levels)
		{
		}

		public void setLevelsTop(int[] levelsTop)
		{
		}

		public void setLevelsBottom(int[] levelsBottom)
		{
		}

		public void remove(Edge e)
		{
			throw new java.lang.RuntimeException("OHLR001");
		}

		public void route(Edge e)
		{
			currentEdge = e;
			way = currentEdge.way;
			ko = currentEdge.vertex1;
			kp = currentEdge.vertex2;
			level = ko.level;
			ks = currentEdge.getSrcInjectionPoint();
			kt = ((EdgeBase)currentEdge).getDstInjectionPoint();
			int srcY = ks.y;
			int dstY = kt.y;
			int trackY;
			// Both values of way select the edge's own y as the track.
			if (way == 1)
			{
				trackY = currentEdge.y;
			}
			else
			{
				trackY = currentEdge.y;
			}
			if (srcY == dstY && trackY == srcY)
			{
				currentEdge.resetPoints();
				currentEdge.addPoint((LayoutPoint)ks);
				currentEdge.addPoint((LayoutPoint)kt);
				return;
			}
			// Stubs come first because the track bends c and d take their x from them.
			placeSourceStub();
			placeTargetStub();
			c = new Point(this.e.x, trackY, currentEdge);
			d = new Point(f.x, trackY, currentEdge);
			lineTracer.start(null, currentEdge);
			lineTracer.addPoint(ks);
			lineTracer.addPoint(this.e);
			lineTracer.addPoint(c);
			lineTracer.addPoint(d);
			lineTracer.addPoint(f);
			lineTracer.addPoint(kt);
			lineTracer.finish();
		}

		private void placeSourceStub()
		{
			// The stub heads toward the target side: left by the vertex's leftExt when the target
			// is left of or level with the source, else right by rightExt.
			e = new Point(ks.x + ((ks.x >= kt.x) ? (-ko.leftExt) : ko.rightExt), ks.y, currentEdge);
			avoidNeighbours(ks, e);
		}

		private void placeTargetStub()
		{
			f = new Point(kt.x + ((kt.x >= ks.x) ? (-kp.leftExt) : kp.rightExt), kt.y, currentEdge);
			avoidNeighbours(kt, f);
		}

		private void avoidNeighbours(Point anchor, Point stub)
		{
			int stubX = stub.x;
			InputIterator inputIterator = layoutingQueue.allBeforeObjects(currentEdge);
			if (inputIterator != null)
			{
				for (; !inputIterator.atEnd(); inputIterator.advance())
				{
					Processible processible = (Processible)inputIterator.get();
					if (processible.isProcessed() && processible is Edge)
					{
						Edge other = (Edge)processible;
						if (other.vertex1.level != level || other.vertex2.level != level || other.vertex1 == other.vertex2)
						{
							continue;
						}
						bool atSource;
						if (other.getSrcInjectionX() == anchor.x)
						{
							atSource = true;
						}
						else
						{
							if (((EdgeBase)other).getDstInjectionX() != anchor.x)
							{
								continue;
							}
							atSource = false;
						}
						int pointCount = other.getPointCount();
						if (pointCount <= 3)
						{
							continue;
						}
						// The neighbour's bend next to this shared injection point: point 1 at its
						// source end, the next-to-last point at its target end.
						int x = other.getPointAt((!atSource) ? (pointCount - 2) : 1).x;
						// A stub left of the anchor is pushed right to stay nLinesSpace past that
						// bend; for example anchor 100, stub 80, bend 85 and nLinesSpace 10 give
						// 95. Coming within nRectanglesSpace of the anchor throws OHLR002, and the
						// right side mirrors this with OHLR003.
						if (stubX < anchor.x)
						{
							stubX = java.lang.Math.max(stubX, x + optioner.nLinesSpace);
							if (stubX > anchor.x - optioner.nRectanglesSpace)
							{
								throw new java.lang.RuntimeException("OHLR002");
							}
						}
						else
						{
							stubX = java.lang.Math.min(stubX, x - optioner.nLinesSpace);
							if (stubX < anchor.x + optioner.nRectanglesSpace)
							{
								throw new java.lang.RuntimeException("OHLR003");
							}
						}
					}
				}
			}
			stub.x = stubX;
		}

		[JavaFlags(0x408004)]
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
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
