/*
 * Routes an edge as a vertical leg from its source, a horizontal run at the edge's y and a
 * vertical leg into its target, or as a straight two-point line when both injection points share
 * an x. The level and queue setters are ignored and remove throws.
 */
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;
using com.tormera.modules.impl.nlayout.alg.legacy.service.layout;

namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
	[JavaFlags(0x30)]
	[JavaInterfaces("1;com/tormera/modules/impl/nlayout/alg/legacy/auto/LinkRouter;")]
	public sealed partial class OrthogonalVerticalLinkRouter : LinkRouter
	{
		/// <summary>The edge's injection points and the two bends between them.</summary>
		private Point kv;
		private Point b;
		private Point c;
		private Point d;
		private LineTracer lineTracer;

		private Edge currentEdge;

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
			throw new java.lang.RuntimeException("OVLR001");
		}

		public void route(Edge e)
		{
			currentEdge = e;
			kv = currentEdge.getSrcInjectionPoint();
			b = ((EdgeBase)currentEdge).getDstInjectionPoint();
			// With equal x no bends are needed, so the edge's points are replaced by the two
			// injection points.
			if (kv.x == b.x)
			{
				currentEdge.resetPoints();
				currentEdge.addPoint((LayoutPoint)kv);
				currentEdge.addPoint((LayoutPoint)b);
				return;
			}
			// Both bends sit at the edge's y, keeping the middle leg horizontal and both outer
			// legs vertical.
			int y = currentEdge.y;
			c = new Point(kv.x, y, currentEdge);
			d = new Point(b.x, y, currentEdge);
			lineTracer.start(null, currentEdge);
			lineTracer.addPoint(kv);
			lineTracer.addPoint(c);
			lineTracer.addPoint(d);
			lineTracer.addPoint(b);
			lineTracer.finish();
		}

		[JavaFlags(0)]
		public OrthogonalVerticalLinkRouter()
		{
			lineTracer = new LineTracer();
			currentEdge = null;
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
