/*
 * Relayouts only the part of a graph touched by a selection. doLayout normalizes each edge's
 * points and spreads selection from vertices to edges and icons. It then has buildAffectedGraph
 * collect the selected vertices, their edges and one ring of neighbours into wj and
 * myAffectedEdges. Everything left unselected is registered in the shared LinesManager as a fixed
 * obstacle, and the vertex, link and icon layouters place the rest in that order. Coordinates are
 * transposed before and after that work for orientations other than 1 and 2. A single selected
 * edge with a user-moved point takes a separate path that reroutes only that edge.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace com.tormera.modules.impl.nlayout.alg.legacy.semiauto
{
	public sealed partial class Layouter : com.tormera.modules.impl.nlayout.alg.legacy.AbstractLayouter
	{
		/// <summary>The vertices of the affected subgraph, selected ones first.</summary>
		private Vertex[] wj;
		private Optioner myOptioner;
		private java.util.Vector myVertices;
		private java.util.Vector myEdges;
		private Edge[] myAffectedEdges;
		private VerticesLayouter myVerticesLayouter;
		private LinksLayouter myLinksLayouter;
		private IconsLayouter myIconsLayouter;
		private com.tormera.modules.impl.nlayout.alg.legacy.geometry.LinesManager myLinesManager;
		/// <summary>
		/// True for any orientation other than 1 or 2; doLayout then transposes all coordinates,
		/// and the links and icons layouters receive the same flag.
		/// </summary>
		private bool myTransponateFlag;

		public Layouter(Optioner optioner)
		{
			myVertices = null;
			myEdges = null;
			wj = null;
			myAffectedEdges = null;
			myOptioner = optioner;
			// One LinesManager is shared by all three sub-layouters, so obstacles registered in
			// doLayout are visible to each of them.
			myLinesManager = new com.tormera.modules.impl.nlayout.alg.legacy.geometry.LinesManager(myOptioner);
			myLinesManager.setConflictIgnorerBefore(new StandardIgnorer());
			int orientation = myOptioner.orientation;
			myTransponateFlag = !(orientation == 2 || orientation == 1);
			myVerticesLayouter = new VerticesLayouter(myOptioner, myLinesManager);
			// bOrthogonalMode picks the router subclass once, at construction.
			if (myOptioner.bOrthogonalMode)
			{
				myLinksLayouter = new OrthogonalLinksLayouter(myOptioner, myLinesManager, myTransponateFlag);
			}
			else
			{
				myLinksLayouter = new StraightLinksLayouter(myOptioner, myLinesManager, myTransponateFlag);
			}
			myIconsLayouter = new IconsLayouter(myOptioner, myLinesManager, myTransponateFlag);
		}

		public void doLayout(java.util.Vector verticesArray, java.util.Vector edgesArray)
		{
			myVertices = verticesArray;
			myEdges = edgesArray;
			// Runs before the loop below, which would drop the lone point this step looks at.
			adjustNestedVertices();
			for (int edgeIndex = 0; edgeIndex < myEdges.size(); edgeIndex++)
			{
				Edge edge = (Edge) myEdges.elementAt(edgeIndex);
				Vertex source = edge.vertex1;
				Vertex target = edge.vertex2;
				int pointCount = edge.getPointCount();
				// An edge with a missing endpoint ends the whole call here, with earlier edges
				// already marked and no layout done.
				if (source == null || target == null)
				{
					return;
				}
				if (pointCount >= 2)
				{
					// A side of -1 means that end of the route has no valid side on its vertex, so
					// the edge is rerouted and that vertex reshaped.
					int sourceSide = InjectionsAssigner.getInjectionSide(edge, true);
					int targetSide = InjectionsAssigner.getInjectionSide(edge, false);
					if (sourceSide == -1)
					{
						edge.setSelected(true);
						source.setReshaped(true);
					}
					if (targetSide == -1)
					{
						edge.setSelected(true);
						target.setReshaped(true);
					}
				}
				// A non-Y link with fewer than two points cannot be drawn as it is, so it is
				// selected for routing and a lone point is discarded.
				if (!edge.isYLink())
				{
					if (pointCount == 0)
					{
						edge.setSelected(true);
					}
					else if (pointCount == 1)
					{
						edge.resetPoints();
						edge.setSelected(true);
					}
				}
				else
				{
					// A Y-link is expected to have 2 points between distinct vertices or 4 as a
					// self-loop; any other count selects it.
					if (edge.vertex1 != edge.vertex2)
					{
						if (pointCount != 2)
						{
							edge.setSelected(true);
						}
					}
					else if (pointCount != 4)
					{
						edge.setSelected(true);
					}
					// A selected Y-link is cut down to its first and last point. With one point P,
					// a copy of P is added first, so the result is P and the copy as two separate
					// objects.
					if (edge.isSelected())
					{
						com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point firstPoint = edge.getPointAt(0);
						if (pointCount == 1)
						{
							edge.addPoint((com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutPoint) (com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point) ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Element) firstPoint).MemberwiseClone());
							pointCount = 2;
						}
						com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point lastPoint = edge.getPointAt(pointCount - 1);
						edge.resetPoints();
						edge.addPoint((com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutPoint) firstPoint);
						edge.addPoint((com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutPoint) lastPoint);
					}
				}
				// Selection spreads from the endpoints to the edge and then from the edge to every
				// icon on it.
				if (source.isSelected() || target.isSelected())
				{
					edge.setSelected(true);
				}
				if (source.isSelected())
				{
					source.setReshaped(true);
				}
				if (target.isSelected())
				{
					target.setReshaped(true);
				}
				if (edge.isSelected())
				{
					for (int iconIndex = 0; iconIndex < edge.getIconCount(); iconIndex++)
					{
						edge.getIconAt(iconIndex).setSelected(true);
					}
				}
			}
			// Must run after the loop, because it reads the final selection flags.
			buildAffectedGraph();
			myLinesManager.clear();
			com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point selectedPoint = null;
			Edge selectedPointEdge = null;
			int selectedEdgeCount = 0;
			// Among selected affected edges at most one may carry a selected point; a second one
			// throws.
			if (myAffectedEdges != null)
			{
				for (int affectedIndex = 0; affectedIndex < myAffectedEdges.Length; affectedIndex++)
				{
					Edge affected = myAffectedEdges[affectedIndex];
					if (affected.isSelected())
					{
						selectedEdgeCount++;
						if (affected.getSelectedPoint() != null)
						{
							if (selectedPoint == null)
							{
								selectedPoint = (com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point)affected.getSelectedPoint();
								selectedPointEdge = affected;
							}
							else
							{
								throw new java.lang.RuntimeException("SLAYTR001");
							}
						}
					}
				}
			}
			// Moved-point mode works only when exactly one affected edge is selected; otherwise
			// the call returns having laid out nothing. After routing, the same point object must
			// still be on the edge at its old coordinates, or an exception is thrown.
			if (selectedPoint != null)
			{
				if (selectedEdgeCount != 1)
				{
					return;
				}
				int oldX = selectedPoint.x;
				int oldY = selectedPoint.y;
				myLinksLayouter.layoutEdgeWithSelectedPoint(selectedPointEdge, wj, myAffectedEdges);
				if (selectedPointEdge.getSelectedPoint() != selectedPoint)
				{
					throw new java.lang.RuntimeException("SLAYTR002");
				}
				int routedCount = selectedPointEdge.getPointCount();
				int position = 0;
				for (; position < routedCount; position++)
				{
					if (selectedPointEdge.getPointAt(position) == selectedPoint)
					{
						break;
					}
				}
				if (position == routedCount)
				{
					throw new java.lang.RuntimeException("SLAYTR003");
				}
				if (selectedPoint.x != oldX || selectedPoint.y != oldY)
				{
					throw new java.lang.RuntimeException("SLAYTR004");
				}
				return;
			}
			// This runs after the moved-point branch has returned, so that branch routes in
			// untransposed coordinates.
			if (myTransponateFlag)
			{
				transponateAll();
			}
			// Unselected top-level vertices become fixed obstacles. Selected or nested vertices
			// are marked unprocessed so the layouters will place them.
			for (int vertexIndex = 0; vertexIndex < myVertices.size(); vertexIndex++)
			{
				Vertex vertex = (Vertex) myVertices.elementAt(vertexIndex);
				if (!vertex.isSelected() && vertex.getContainingNode() == null)
				{
					myLinesManager.add(vertex);
					vertex.process();
				}
				else
				{
					vertex.unprocess();
				}
			}
			for (int linkIndex = 0; linkIndex < myEdges.size(); linkIndex++)
			{
				Edge link = (Edge) myEdges.elementAt(linkIndex);
				if (!link.isSelected())
				{
					link.addToLinesManager(myLinesManager);
					link.process();
				}
				else
				{
					link.unprocess();
				}
				for (int iconIndex = 0; iconIndex < link.getIconCount(); iconIndex++)
				{
					Icon icon = link.getIconAt(iconIndex);
					// An icon whose sin and cos are both zero has no direction yet, so it is
					// selected to be placed.
					if (!icon.isSelected() && icon.getSin() == 0f && icon.getCos() == 0f)
					{
						icon.setSelected(true);
					}
					if (!icon.isSelected())
					{
						myLinesManager.add(icon);
						icon.process();
					}
					else
					{
						icon.unprocess();
					}
				}
			}
			// Vertices are placed first so that links can route to their new positions. Icons come
			// last and are placed over all edges.
			if (wj != null)
			{
				myVerticesLayouter.doLayout(wj, myAffectedEdges);
			}
			if (myAffectedEdges != null)
			{
				myLinksLayouter.doLayout(wj, myAffectedEdges);
			}
			myIconsLayouter.doLayout(myEdges);
			if (myTransponateFlag)
			{
				transponateAll();
			}
		}

		/// <summary>
		/// Numbers vertices through their index field in a fixed order. Selected vertices come
		/// first, then the endpoints of selected edges, then, in a single pass over the edges, the
		/// other end of any edge with exactly one numbered end. For example, with A selected and
		/// unselected edges A-B then B-C, A becomes 0, B becomes 1 and C becomes 2. If B-C came
		/// before A-B, C would stay -1. Each numbered vertex gets a Link per incident edge. Every
		/// such edge has a numbered end and so is counted affected, which makes the link arrays
		/// fill exactly.
		/// </summary>
		private void buildAffectedGraph()
		{
			wj = null;
			myAffectedEdges = null;
			for (int vertexIndex = 0; vertexIndex < myVertices.size(); vertexIndex++)
			{
				Vertex vertex = (Vertex) myVertices.elementAt(vertexIndex);
				// Clears indexes and links left over from an earlier run before renumbering.
				vertex.index = -1;
				vertex.myNumberOfLinks = 0;
				vertex.myLinks = null;
			}
			int vertexCount = 0;
			for (int vertexIndex = 0; vertexIndex < myVertices.size(); vertexIndex++)
			{
				Vertex vertex = (Vertex) myVertices.elementAt(vertexIndex);
				if (vertex.isSelected())
				{
					vertex.index = vertexCount++;
				}
			}
			for (int edgeIndex = 0; edgeIndex < myEdges.size(); edgeIndex++)
			{
				Edge edge = (Edge) myEdges.elementAt(edgeIndex);
				if (edge.isSelected())
				{
					Vertex source = edge.vertex1;
					Vertex target = edge.vertex2;
					if (source.index == -1)
					{
						source.index = vertexCount++;
					}
					if (target.index == -1)
					{
						target.index = vertexCount++;
					}
				}
			}
			// With nothing selected, wj and myAffectedEdges stay null, and doLayout checks for
			// that.
			if (vertexCount == 0)
			{
				return;
			}
			for (int edgeIndex = 0; edgeIndex < myEdges.size(); edgeIndex++)
			{
				Edge edge = (Edge) myEdges.elementAt(edgeIndex);
				Vertex source = edge.vertex1;
				Vertex target = edge.vertex2;
				if (source.index != -1)
				{
					if (target.index == -1)
					{
						target.index = vertexCount++;
					}
				}
				else if (target.index != -1)
				{
					source.index = vertexCount++;
				}
			}
			wj = new Vertex[vertexCount];
			for (int edgeIndex = 0; edgeIndex < myEdges.size(); edgeIndex++)
			{
				Edge edge = (Edge) myEdges.elementAt(edgeIndex);
				Vertex source = edge.vertex1;
				Vertex target = edge.vertex2;
				// Degree counts span all edges; a self-loop adds one to its vertex, not two.
				source.myNumberOfLinks = source.myNumberOfLinks + 1;
				if (source != target)
				{
					target.myNumberOfLinks = target.myNumberOfLinks + 1;
				}
			}
			for (int vertexIndex = 0; vertexIndex < myVertices.size(); vertexIndex++)
			{
				Vertex vertex = (Vertex) myVertices.elementAt(vertexIndex);
				int index = vertex.index;
				if (index != -1)
				{
					wj[index] = vertex;
					vertex.myLinks = new Link[vertex.myNumberOfLinks];
					// tempInt is the fill cursor for myLinks below.
					vertex.tempInt = 0;
				}
			}
			int affectedCount = 0;
			for (int edgeIndex = 0; edgeIndex < myEdges.size(); edgeIndex++)
			{
				Edge edge = (Edge) myEdges.elementAt(edgeIndex);
				if (edge.vertex1.index != -1 || edge.vertex2.index != -1)
				{
					affectedCount++;
				}
			}
			myAffectedEdges = new Edge[affectedCount];
			int affectedIndex = 0;
			for (int edgeIndex = 0; edgeIndex < myEdges.size(); edgeIndex++)
			{
				Edge edge = (Edge) myEdges.elementAt(edgeIndex);
				Vertex source = edge.vertex1;
				Vertex target = edge.vertex2;
				int sourceIndex = source.index;
				int targetIndex = target.index;
				if (sourceIndex != -1 || targetIndex != -1)
				{
					myAffectedEdges[affectedIndex++] = edge;
					if (sourceIndex != -1)
					{
						Link outgoing = new Link();
						source.myLinks[source.tempInt++] = outgoing;
						outgoing.myVertex = target;
						outgoing.myEdge = edge;
						// iDirected is 1 for an outgoing link, -1 for an incoming one and 0 for a
						// self-loop. A self-loop gets only this one link.
						outgoing.iDirected = (target == source) ? 0 : 1;
					}
					if (targetIndex != -1 && target != source)
					{
						Link incoming = new Link();
						target.myLinks[target.tempInt++] = incoming;
						incoming.myVertex = source;
						incoming.myEdge = edge;
						incoming.iDirected = -1;
					}
				}
			}
		}

		/// <summary>
		/// Calls transponate on every vertex, edge point and icon; doLayout calls it once before
		/// and once after the sub-layouters.
		/// </summary>
		private void transponateAll()
		{
			for (int vertexIndex = 0; vertexIndex < myVertices.size(); vertexIndex++)
			{
				((Vertex) myVertices.elementAt(vertexIndex)).transponate();
			}
			for (int edgeIndex = 0; edgeIndex < myEdges.size(); edgeIndex++)
			{
				Edge edge = (Edge) myEdges.elementAt(edgeIndex);
				for (int pointIndex = 0; pointIndex < edge.getPointCount(); pointIndex++)
				{
					edge.getPointAt(pointIndex).transponate();
				}
				for (int iconIndex = 0; iconIndex < edge.getIconCount(); iconIndex++)
				{
					edge.getIconAt(iconIndex).transponate();
				}
			}
		}

		/// <summary>
		/// A one-point edge between a vertex and the vertex that directly contains it widens that
		/// container.
		/// </summary>
		private void adjustNestedVertices()
		{
			for (int edgeIndex = 0; edgeIndex < myEdges.size(); edgeIndex++)
			{
				Edge edge = (Edge) myEdges.elementAt(edgeIndex);
				if (edge.getPointCount() == 1)
				{
					Vertex source = edge.vertex1;
					Vertex target = edge.vertex2;
					if (source != null && target != null)
					{
						if (source.myContainingVertex == target)
						{
							widenContainer(source, target);
						}
						else if (target.myContainingVertex == source)
						{
							widenContainer(target, source);
						}
					}
				}
			}
		}

		/// <summary>
		/// Only the gap between the right sides is used. When it is under 20, the width grows by
		/// the absolute value of 20 minus the signed gap. A container right of 100 with an inner
		/// right of 95 gives a gap of 5, so the width grows by 15. An inner right of 105 gives a
		/// gap of -5, so the width grows by 25.
		/// </summary>
		private void widenContainer(Vertex inner, Vertex container)
		{
			int[] distances = new int[4];
			distances[0] = java.lang.Math.abs(container.getLeft() - inner.getLeft());
			distances[1] = java.lang.Math.abs(container.getRight() - inner.getRight());
			distances[2] = java.lang.Math.abs(container.getTop() - inner.getTop());
			distances[3] = java.lang.Math.abs(container.getBottom() - inner.getBottom());
			int rightDistance = distances[1];
			if (rightDistance < 20)
			{
				int extra = java.lang.Math.abs(20 - (container.getRight() - inner.getRight()));
				int width = container.getWidth() + extra;
				container.setWidth(width);
				container.setShouldBeResized(true);
			}
		}

		public object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		public override string ToString()
		{
			return ObjectImpl.jloToString(this);
		}
	}
}
