/*
 * Works in local arrays, not on the graph: doLayout(request, response) copies the graph's vertices
 * and simple edges into a new subset, and doLayout(subset) holds positions in double arrays
 * indexed by the vertex list's order. After the force loop those positions become boxes, which
 * removeOverlaps shifts in place. Only then are vertex positions written back, and edge bodies are
 * recalculated last so they follow the vertices' final places. No state is kept between calls.
 */
using System;
using com.tormera.modules.nlayout;
using com.tormera.modules.nlayout.algorithm;
using com.tormera.modules.nlayout.geometry;
using com.tormera.modules.nlayout.graph;

namespace com.tormera.modules.impl.nlayout.alg.sugiyama
{
	/// <summary>
	/// Force directed layout: edges pull their vertices together like springs, all vertices push
	/// each other apart, and the moves shrink step by step. The vertices start on a circle in
	/// their graph order, so a graph always gets the same layout. Vertices that still overlap at
	/// the end are pushed apart, then edges are rebuilt and the layout is moved to the origin.
	/// </summary>
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/algorithm/Algorithm;")]
	public class SpringEmbedder : Algorithm
	{
		private const int ITERATIONS = 200;
		private const int SPACING = 40;
		private const int ORIGIN = 20;

		public SpringEmbedder()
		{
		}

		public virtual bool doLayout(ManagerRequest request, ManagerResponse response)
		{
			// The response is left untouched when false is returned.
			if (request == null || response == null || request.getGraph() == null || request.getGraph().isEmpty())
			{
				return false;
			}
			Graph graph = request.getGraph();
			GraphSubset subset = LayoutAccess.getLayoutFactoryManager().getGraphElementFactory().createGraphSubset();
			for (java.util.Iterator vertices = graph.vertices(); vertices.hasNext(); )
			{
				subset.addTo((GraphElement) vertices.next(), GraphSubset.VERTEX_CASE);
			}
			for (java.util.Iterator edges = graph.simpleEdges(); edges.hasNext(); )
			{
				subset.addTo((GraphElement) edges.next(), GraphSubset.SIMPLE_EDGE_CASE);
			}
			doLayout(subset);
			response.setGraph(graph);
			response.setResult(true);
			return true;
		}

		/// <summary>Lays out the vertices and simple edges of the subset; other elements stay where they are.</summary>
		public virtual void doLayout(GraphSubset subset)
		{
			java.util.ArrayList vertexList = new java.util.ArrayList();
			for (java.util.Iterator vertices = subset.get(GraphSubset.VERTEX_CASE); vertices != null && vertices.hasNext(); )
			{
				vertexList.add(vertices.next());
			}
			int n = vertexList.size();
			// Returning here matters, because later steps read boxes[0].
			if (n == 0)
			{
				return;
			}
			Vertex[] vertex = new Vertex[n];
			double[] x = new double[n], y = new double[n];
			double size = 0;
			for (int i = 0; i < n; i++)
			{
				vertex[i] = (Vertex) vertexList.get(i);
				size = Math.Max(size, Math.Sqrt((double) vertex[i].getWidth() * vertex[i].getWidth() + (double) vertex[i].getHeight() * vertex[i].getHeight()));
			}
			// The natural spring length: the largest vertex diagonal plus the spacing.
			double k = size + SPACING;
			// With this radius the circle's length is about k * n + 2πk, so neighbouring vertices
			// start roughly k apart. For example, k = 100 and n = 6 give 600 / 2π + 100 ≈ 195.5.
			double radius = k * n / (2 * Math.PI) + k;
			for (int i = 0; i < n; i++)
			{
				x[i] = radius * Math.Cos(2 * Math.PI * i / n);
				y[i] = radius * Math.Sin(2 * Math.PI * i / n);
			}
			java.util.ArrayList springs = new java.util.ArrayList();
			for (java.util.Iterator edges = subset.get(GraphSubset.SIMPLE_EDGE_CASE); edges != null && edges.hasNext(); )
			{
				SimpleEdge edge = (SimpleEdge) edges.next();
				// Edges with an end outside the subset, and loops, get no spring.
				int start = vertexList.indexOf(edge.getStartVertex());
				int end = vertexList.indexOf(edge.getEndVertex());
				if (start >= 0 && end >= 0 && start != end)
				{
					springs.add(new int[] {start, end});
				}
			}
			// The temperature caps each move; it starts at the radius, shrinks by 5% a step and
			// stops at 1. For a radius of 195.5, it reaches 1 after about 103 of the 200 steps.
			double temperature = radius;
			double[] dx = new double[n], dy = new double[n];
			for (int step = 0; step < ITERATIONS; step++)
			{
				Array.Clear(dx, 0, n);
				Array.Clear(dy, 0, n);
				for (int i = 0; i < n; i++)
				{
					for (int j = i + 1; j < n; j++)
					{
						double ex = x[i] - x[j], ey = y[i] - y[j];
						// The 0.01 floor prevents division by zero; two vertices on the same point
						// have a zero direction and so do not push each other.
						double d = Math.Max(Math.Sqrt(ex * ex + ey * ey), 0.01);
						// The push k²/d and the pull d²/k are equal at d = k, so a lone edge
						// settles at the spring length.
						double push = k * k / d;
						dx[i] += ex / d * push; dy[i] += ey / d * push;
						dx[j] -= ex / d * push; dy[j] -= ey / d * push;
					}
				}
				for (int s = 0; s < springs.size(); s++)
				{
					int[] spring = (int[]) springs.get(s);
					double ex = x[spring[0]] - x[spring[1]], ey = y[spring[0]] - y[spring[1]];
					double d = Math.Max(Math.Sqrt(ex * ex + ey * ey), 0.01);
					double pull = d * d / k;
					dx[spring[0]] -= ex / d * pull; dy[spring[0]] -= ey / d * pull;
					dx[spring[1]] += ex / d * pull; dy[spring[1]] += ey / d * pull;
				}
				for (int i = 0; i < n; i++)
				{
					double d = Math.Sqrt(dx[i] * dx[i] + dy[i] * dy[i]);
					if (d > 0)
					{
						double move = Math.Min(d, temperature);
						x[i] += dx[i] / d * move;
						y[i] += dy[i] / d * move;
					}
				}
				temperature = Math.Max(temperature * 0.95, 1);
			}
			java.awt.Rectangle[] boxes = new java.awt.Rectangle[n];
			for (int i = 0; i < n; i++)
			{
				boxes[i] = new java.awt.Rectangle((int) java.lang.Math.round(x[i] - vertex[i].getWidth() / 2.0), (int) java.lang.Math.round(y[i] - vertex[i].getHeight() / 2.0), vertex[i].getWidth(), vertex[i].getHeight());
			}
			removeOverlaps(boxes);
			// getBounds returns a copy, so joining into shape leaves boxes[0] unchanged.
			java.awt.Rectangle shape = boxes[0].getBounds();
			for (int i = 1; i < n; i++)
			{
				BoxInfo.joinBoxes(shape, boxes[i], shape);
			}
			for (int i = 0; i < n; i++)
			{
				// Subtracting the joint box's corner puts the leftmost and topmost boxes at
				// ORIGIN.
				vertex[i].setPosition(boxes[i].x - shape.x + ORIGIN, boxes[i].y - shape.y + ORIGIN);
			}
			for (java.util.Iterator edges = subset.get(GraphSubset.SIMPLE_EDGE_CASE); edges != null && edges.hasNext(); )
			{
				((Edge) edges.next()).calculateDefaultBody();
			}
		}

		/// <summary>Pushes overlapping boxes apart along the axis where they overlap least, until none overlap.</summary>
		private static void removeOverlaps(java.awt.Rectangle[] boxes)
		{
			bool moved = true;
			// This stops after 1000 passes even if boxes still moved in the last one.
			for (int pass = 0; moved && pass < 1000; pass++)
			{
				moved = false;
				for (int i = 0; i < boxes.Length; i++)
				{
					for (int j = i + 1; j < boxes.Length; j++)
					{
						java.awt.Rectangle a = boxes[i], b = boxes[j];
						// Growing a by SPACING / 2 on every side leaves a gap of at least 20. For
						// example, a at x 0 with width 50 grows to -20..70; b at x 60 with width
						// 50 overlaps by 10 and moves to x 70.
						java.awt.Rectangle grown = new java.awt.Rectangle(a.x - SPACING / 2, a.y - SPACING / 2, a.width + SPACING, a.height + SPACING);
						if (!BoxInfo.boxesIntersect(grown, b))
						{
							continue;
						}
						int overlapX = Math.Min(grown.x + grown.width, b.x + b.width) - Math.Max(grown.x, b.x);
						int overlapY = Math.Min(grown.y + grown.height, b.y + b.height) - Math.Max(grown.y, b.y);
						// Ties go to X. Only b moves; it goes right or down when its centre is not
						// before a's, so equal centres push it right or down.
						if (overlapX <= overlapY)
						{
							b.translate(b.x + b.width / 2 >= a.x + a.width / 2 ? overlapX : -overlapX, 0);
						}
						else
						{
							b.translate(0, b.y + b.height / 2 >= a.y + a.height / 2 ? overlapY : -overlapY);
						}
						moved = true;
					}
				}
			}
		}
	}
}
