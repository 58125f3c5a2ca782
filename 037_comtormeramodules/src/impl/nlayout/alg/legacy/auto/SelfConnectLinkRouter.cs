/*
 * Routes an edge that connects a vertex to itself as an orthogonal loop of five points: source
 * injection point, a turn, a far corner, a second turn and the target injection point. Each point
 * and segment is checked against the LinesManager before tracing. A failure caused by an existing
 * point or line becomes a RelayoutException; other failures are passed over. remove unregisters
 * the edge from the same manager.
 */
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;
using com.tormera.modules.impl.nlayout.alg.legacy.service.layout;

namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
	[JavaFlags(0x30)]
	[JavaInterfaces("1;com/tormera/modules/impl/nlayout/alg/legacy/auto/LinkRouter;")]
	public sealed partial class SelfConnectLinkRouter : LinkRouter
	{
		/// <summary>A line reused to test the segments of the loop.</summary>
		private Line la;
		private Optioner optioner;

		private LinesManager linesManager;

		private LineTracer lineTracer;

		private Edge currentEdge;

		public SelfConnectLinkRouter(Optioner optioner, LinesManager linesManager)
		{
			this.linesManager = null;
			lineTracer = new LineTracer();
			currentEdge = null;
			la = new Line(0, 0, 0, 0, null);
			this.optioner = optioner;
			this.linesManager = linesManager;
		}

		public void setLayoutingQueue(LayoutingQueue layoutingQueue)
		{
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
			e.removeFromLinesManager(linesManager);
		}

		[JavaThrownExceptions("1;com/tormera/modules/impl/nlayout/alg/legacy/auto/RelayoutException;")]
		public void route(Edge e)
		{
			currentEdge = e;
			// srcInject 3 or 4 makes the loop leave the source vertically, any other value
			// horizontally; an inject value of 1 or 3 makes that end's offset negative.
			bool sideInjection = currentEdge.srcInject == 3 || currentEdge.srcInject == 4;
			int srcOffset = (currentEdge.srcInject != 3 && currentEdge.srcInject != 1) ? optioner.nRectanglesSpace : (-optioner.nRectanglesSpace);
			int dstOffset = (currentEdge.dstInject != 3 && currentEdge.dstInject != 1) ? optioner.nRectanglesSpace : (-optioner.nRectanglesSpace);
			Point srcInjectionPoint = currentEdge.getSrcInjectionPoint();
			Point dstInjectionPoint = ((EdgeBase)currentEdge).getDstInjectionPoint();
			Point corner;
			Point srcTurn;
			Point dstTurn;
			if (sideInjection)
			{
				// The corner mirrors the source across the target on x and the target across the
				// source on y, then moves by one rectangle spacing. Example: source (10,50),
				// target (30,40), srcInject 3, dstInject 2 and spacing 5 give corner (55,55) with
				// turns (10,55) and (55,40).
				int cornerX = 2 * dstInjectionPoint.x - srcInjectionPoint.x + dstOffset;
				int cornerY = 2 * srcInjectionPoint.y - dstInjectionPoint.y + srcOffset;
				corner = new Point(cornerX, cornerY, currentEdge);
				srcTurn = new Point(srcInjectionPoint.x, cornerY, currentEdge);
				dstTurn = new Point(cornerX, dstInjectionPoint.y, currentEdge);
			}
			else
			{
				int cornerX = 2 * srcInjectionPoint.x - dstInjectionPoint.x + srcOffset;
				int cornerY = 2 * dstInjectionPoint.y - srcInjectionPoint.y + dstOffset;
				corner = new Point(cornerX, cornerY, currentEdge);
				dstTurn = new Point(dstInjectionPoint.x, cornerY, currentEdge);
				srcTurn = new Point(cornerX, srcInjectionPoint.y, currentEdge);
			}
			// A failed check whose reason is neither a Point nor a Line does not stop routing.
			if (!linesManager.isCorrect(corner))
			{
				checkConflict(corner);
			}
			if (!linesManager.isCorrect(srcTurn))
			{
				checkConflict(srcTurn);
			}
			if (!linesManager.isCorrect(dstTurn))
			{
				checkConflict(dstTurn);
			}
			la.@set(srcInjectionPoint.x, srcInjectionPoint.y, srcTurn.x, srcTurn.y, currentEdge);
			if (!linesManager.isCorrect(la))
			{
				checkConflict(la);
			}
			la.@set(srcTurn.x, srcTurn.y, corner.x, corner.y, currentEdge);
			if (!linesManager.isCorrect(la))
			{
				checkConflict(la);
			}
			la.@set(corner.x, corner.y, dstTurn.x, dstTurn.y, currentEdge);
			if (!linesManager.isCorrect(la))
			{
				checkConflict(la);
			}
			la.@set(dstTurn.x, dstTurn.y, dstInjectionPoint.x, dstInjectionPoint.y, currentEdge);
			if (!linesManager.isCorrect(la))
			{
				checkConflict(la);
			}
			// The tracer is given the LinesManager along with the edge.
			lineTracer.start(linesManager, currentEdge);
			lineTracer.addPoint(srcInjectionPoint);
			lineTracer.addPoint(srcTurn);
			lineTracer.addPoint(corner);
			lineTracer.addPoint(dstTurn);
			lineTracer.addPoint(dstInjectionPoint);
			lineTracer.finish();
		}

		[JavaThrownExceptions("1;com/tormera/modules/impl/nlayout/alg/legacy/auto/RelayoutException;")]
		private void checkConflict(Element element)
		{
			// The blocking element becomes the exception's first element and the tested one its
			// reason, so obj holds the blocker's object.
			Element reason = linesManager.getReason();
			if (reason is Point || reason is Line)
			{
				throw new RelayoutException(reason, element);
			}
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
