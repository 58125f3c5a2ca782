/*
 * Lays out edges as straight links. Each pass starts injection assignment in strong mode, applies
 * the injections, and repeats in weak mode only when the following removeCycles call returns true.
 * A full layout then registers the edges with the lines manager and straightens them. A single
 * edge dragged by a selected point goes through the same strong/weak sequence, except self-loops,
 * which go to the orthogonal layouter.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy.semiauto
{
	public sealed class StraightLinksLayouter : LinksLayouter
	{
		private Straightener straightener;

		private OrthogonalLinksLayouter orthogonalLinksLayouter;

		public StraightLinksLayouter(Optioner optioner, com.tormera.modules.impl.nlayout.alg.legacy.geometry.LinesManager linesManager, bool transponate)
			: base(optioner, linesManager, transponate)
		{
			this.straightener = new Straightener(this.myOptioner, this.myLinesManager);
			// The orthogonal layouter shares this layouter's optioner and lines manager and is
			// used only for self-loop edges.
			this.orthogonalLinksLayouter = new OrthogonalLinksLayouter(this.myOptioner, this.myLinesManager, transponate);
		}
		
		public override void doLayout(Vertex[] vertices, Edge[] edges)
		{
			this.myVertices = vertices;
			this.myEdges = edges;
			this.removeCycles();
			this.myInjectionsAssigner.start(this.myVertices, this.myEdges);
			this.myInjectionsAssigner.setStrongMode();
			this.myInjectionsAssigner.assignInjections();
			this.makeInjections();
			// The weak-mode pass runs only when this second removeCycles call returns true.
			if (this.removeCycles())
			{
				this.myInjectionsAssigner.setWeakMode();
				this.myInjectionsAssigner.assignInjections();
				this.makeInjections();
			}
			this.removeCycles();
			this.addToLinesManager();
			this.straightener.straighten(this.myEdges);
		}
		
		public override void layoutEdgeWithSelectedPoint(Edge edge, Vertex[] vertices, Edge[] edges)
		{
			this.myVertices = vertices;
			this.myEdges = edges;
			// A self-loop is handed over entirely, so the selected-point checks below never run
			// for it.
			if (edge.vertex1 == edge.vertex2)
			{
				this.orthogonalLinksLayouter.layoutEdgeWithSelectedPoint(edge, this.myVertices, this.myEdges);
				return;
			}
			this.myInjectionsAssigner.start(this.myVertices, this.myEdges);

			com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point point = (com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point)(edge.getSelectedPoint());
			int pc = edge.getPointCount();
			int i = 0;
			// The search is by reference, so an equal but distinct point is not found and leads to
			// the exception below.
			for (; i < pc; i++)
			{
				// point identity comparison
				if (edge.getPointAt(i) == point)
					break;
			}
			if (i == pc)
				throw new java.lang.RuntimeException("SSTLL001");
			// For example, with 4 points, i = 1 marks the source end and i = 2 marks the
			// destination end; with 3 points, i = 1 marks both.
			if (i == 1)
				edge.srcChange = true;
			if (i == pc - 2)
				edge.dstChange = true;

			this.myInjectionsAssigner.setStrongMode();
			this.myInjectionsAssigner.assignInjections();
			this.makeInjections(edge);
			if (this.removeCycles())
			{
				this.myInjectionsAssigner.setWeakMode();
				this.myInjectionsAssigner.assignInjections();
				this.makeInjections(edge);
			}
		}
		
		public override void changeInjections(Edge e)
		{
			int pc = e.getPointCount();
			com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point p1;
			// -1 means no injection, so the edge's current first point is kept.
			if (e.srcInject != -1)
				p1 = e.getSrcInjectionPoint();
			else
				p1 = e.getPointAt(0);

			com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point p2;
			if (e.dstInject != -1)
				p2 = e.getDstInjectionPoint();
			else
				p2 = e.getPointAt(pc - 1);

			// An edge with no points gets both ends appended; otherwise only its first and last
			// points are overwritten.
			if (pc == 0)
			{
				e.addPoint((com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutPoint)p1);
				e.addPoint((com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutPoint)p2);
			}
			else
			{
				e.setPointAt(0, p1);
				e.setPointAt(pc - 1, p2);
			}
		}
	}
}
