/*
 * Reroutes edges as axis-parallel polylines, reshaping only edges marked selected. doLayout runs a
 * fixed pipeline. It drops redundant collinear points, then temporarily points each edge group
 * holding a selected edge at a dummy zero-height vertex. It records end-segment directions, trims
 * end points that crowd a vertex, lets the injections assigner pick injection sides, restores the
 * real targets and registers the result with the lines manager. The dummy vertices and edges exist
 * only between buildTmp and clearTmp, in dstGroups, srcGroups and the extended myVertices/myEdges
 * arrays, so clearTmp must follow buildTmp in the same call. layoutEdgeWithSelectedPoint instead
 * reshapes one edge around its selected point.
 */
using System;

namespace com.tormera.modules.impl.nlayout.alg.legacy.semiauto {
	using Element = com.tormera.modules.impl.nlayout.alg.legacy.geometry.Element;
	using LinesManager = com.tormera.modules.impl.nlayout.alg.legacy.geometry.LinesManager;
	using Point = com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point;
	using LayoutPoint = com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutPoint;
	using Vector = java.util.Vector;

	public sealed class OrthogonalLinksLayouter: LinksLayouter {
		/// <summary>
		/// Dummy vertices made by makeTmp, one per redirected group; clearTmp treats an empty
		/// vector as "nothing was redirected".
		/// </summary>
		private Vector dstGroups = new Vector();
		/// <summary>
		/// Dummy edges in the same order as dstGroups, each running from its dummy vertex to the
		/// group's real target vertex.
		/// </summary>
		private Vector srcGroups = new Vector();
		/// <summary>
		/// Arrays in use before buildTmp extended them with the dummies; clearTmp puts them back.
		/// </summary>
		private Vertex[] oldVertices = null;
		private Edge[] oldEdges = null;

		public OrthogonalLinksLayouter(Optioner optioner, LinesManager linesManager, bool transponate)
				: base(optioner, linesManager, transponate) {
		}

		/// <summary>
		/// buildTmp runs before the assigner starts so the dummies take part in injection
		/// assignment. clearTmp runs before removeCycles and addToLinesManager, so those steps see
		/// only the restored original arrays.
		/// </summary>
		public override void  doLayout(Vertex[] vertices, Edge[] edges) {
			myVertices = vertices;
			myEdges = edges;
			removeParallelPoints();
			buildTmp();
			myInjectionsAssigner.start(myVertices, myEdges);
			// Records the direction of each selected edge's end segments before
			// processSelectedPoints and the assigner move them.
			for (int i = 0; i < myEdges.Length; i++) {
				Edge edge = myEdges[i];
				if (edge.isSelected()) {
					trimInjectionTails(edge, true);
					trimInjectionTails(edge, false);
				}
			}
			processSelectedPoints();
			myInjectionsAssigner.setStrongMode();
			myInjectionsAssigner.assignInjections();
			makeInjections();
			clearTmp();
			removeCycles();
			removeParallelPoints();
			addToLinesManager();
		}

		/// <summary>
		/// Only selected, non-loop edges for which isYLink is false are trimmed, and only at ends
		/// flagged by srcChange or dstChange.
		/// </summary>
		private void  processSelectedPoints() {
			for (int i = 0; i < myEdges.Length; i++) {
				Edge edge = myEdges[i];
				if (edge.isSelected() && edge.vertex1 != edge.vertex2 && !edge.isYLink()) {
					if (edge.srcChange) {
						trimInjectionPoint(edge, true);
					}
					if (edge.dstChange) {
						trimInjectionPoint(edge, false);
					}
				}
			}
		}

		/// <summary>
		/// Removes end points while the point next to the end lies within nRectanglesSpace of the
		/// vertex's near side. Example: end (10,50), neighbour (10,20), so h=30. With vertex top 25
		/// and space 10, 25 &lt; 30 holds and (10,50) is deleted.
		/// </summary>
		private void  trimInjectionPoint(Edge edge, bool src) {
			int count = edge.getPointCount();
			if (count <= 2) {
				edge.resetPoints();
				return ;
			}
			// b stays false for a diagonal end segment, so such an end is never trimmed.
			bool b = false;
			Point pContrAcross = edge.getPointAt(!src?count - 1:0);
			Point pNextAcross = edge.getPointAt(!src?count - 2:1);
			
			Vertex ver = (!src)?edge.vertex2:edge.vertex1;
            
			int w = pContrAcross.x - pNextAcross.x;
			int h = pContrAcross.y - pNextAcross.y;
			
			if (w == 0) {
				if (h > 0) {
					b = ver.getTop() < pNextAcross.y + myOptioner.nRectanglesSpace;
				} else {
					b = ver.getBottom() > pNextAcross.y - myOptioner.nRectanglesSpace;
				}
			} else if (h == 0) {
				if (w > 0) {
					b = ver.getLeft() < pNextAcross.x + myOptioner.nRectanglesSpace;
				} else {
					b = ver.getRight() > pNextAcross.x - myOptioner.nRectanglesSpace;
				}
			}
			
			// Each call deletes one point and recurses until the test fails or two points remain,
			// and then resetPoints clears the route.
			if (b) {
				edge.deletePointAt(!src?count - 1:0);
				trimInjectionPoint(edge, src);
			}
		}

		/// <summary>
		/// Computes the end points first, because resetPoints below discards the stored points.
		/// Without an injection (-1) the current first or last point is used.
		/// </summary>
		public override void  changeInjections(Edge edge) {
			int count = edge.getPointCount();
			Point p1;
			if (edge.srcInject != - 1) {
				p1 = edge.getSrcInjectionPoint();
			} else {
				p1 = edge.getPointAt(0);
			}
			
			Point p2;
			if (edge.dstInject != - 1) {
				p2 = edge.getDstInjectionPoint();
			} else {
				p2 = edge.getPointAt(count - 1);
			}
			
			if (count <= 2) {
				edge.resetPoints();
				int i = edge.srcInject;
				int j = edge.dstInject;
				// Sides 3 and 4 leave the vertex vertically, since the trim methods align x for
				// them; any other value, including -1, leaves horizontally.
				bool b1 = (i == 3 || i == 4);
				bool b2 = (j == 3 || j == 4);
				if (b1) {
					if (b2) {
						if (p1.x == p2.x) {
							edge.addPoint(p1);
							edge.addPoint(p2);
						} else {
							// Both ends vertical with different x gives a Z with a horizontal
							// middle at the mean y. For example, (0,0) and (10,20) become
							// (0,0),(0,10),(10,10),(10,20).
							int y = (p1.y + p2.y) / 2;
							edge.addPoint(p1);
							edge.addPoint(new Point(p1.x, y, edge));
							edge.addPoint(new Point(p2.x, y, edge));
							edge.addPoint(p2);
						}
					} else {
						// One end vertical and the other horizontal needs a single corner, taken
						// from the vertical end's x and the other end's y.
						edge.addPoint(p1);
						edge.addPoint(new Point(p1.x, p2.y, edge));
						edge.addPoint(p2);
					}
				} else if (!b2) {
					if (p1.y == p2.y) {
						edge.addPoint(p1);
						edge.addPoint(p2);
					} else {
						int x = (p1.x + p2.x) / 2;
						edge.addPoint(p1);
						edge.addPoint(new Point(x, p1.y, edge));
						edge.addPoint(new Point(x, p2.y, edge));
						edge.addPoint(p2);
					}
				} else {
					edge.addPoint(p1);
					edge.addPoint(new Point(p2.x, p1.y, edge));
					edge.addPoint(p2);
				}
			} else {
				// With bends present, only the end points and their neighbours are adjusted; inner
				// bends are kept.
				trimSrcInjection(edge);
				trimDstInjection(edge);
			}
		}

		/// <summary>
		/// Puts the first point on the source injection point and slides the second point so the
		/// first segment stays axis-parallel. Example: injection (40,0) on side 3 with next point
		/// (30,-20) moves that point to (40,-20).
		/// </summary>
		private void  trimSrcInjection(Edge edge) {
			Point injectionPoint = edge.getInjectionPoint(true);
			int injectSrcOrDst = edge.srcInject;
			bool b = (injectSrcOrDst == 3 || injectSrcOrDst == 4);
			Point p = edge.getPointAt(1);
			edge.setPointAt(0, injectionPoint);
			if (b) {
				p.x = injectionPoint.x;
			} else {
				p.y = injectionPoint.y;
			}
		}
		
		/// <summary>
		/// Mirror of trimSrcInjection for the last and second-to-last points.
		/// </summary>
		private void  trimDstInjection(Edge edge) {
			int count = edge.getPointCount();
			Point injectionPoint = edge.getInjectionPoint(false);
			int injectSrcOrDst = edge.dstInject;
			bool b = (injectSrcOrDst == 3 || injectSrcOrDst == 4);
			Point p = edge.getPointAt(count - 2);
			edge.setPointAt(count - 1, injectionPoint);
			if (b) {
				p.x = injectionPoint.x;
			} else {
				p.y = injectionPoint.y;
			}
		}

		private bool  removeParallelPoints() {
			bool result = false;
			for (int i = 0; i < myEdges.Length; i++) {
				Edge edge = myEdges[i];
				if (edge.isSelected() && removeParallelPoints(myEdges[i]))
					result = true;
			}
			return result;
		}

		/// <summary>
		/// Deletes inner points that lie on a straight horizontal or vertical run with both
		/// neighbours. Example: (0,0),(0,5),(0,9) loses (0,5). Diagonal neighbours are never
		/// merged.
		/// </summary>
		private bool  removeParallelPoints(Edge edge) {
			bool b = false;
			for (int i = 1; i < edge.getPointCount() - 1; i++) {
				Point p2 = edge.getPointAt(i);
				// The selected point is kept even when it is collinear.
				if (edge.getSelectedPoint() == p2)
					continue;
				Point pTmp = edge.getPointAt(i - 1);
				Point p3 = edge.getPointAt(i + 1);
				if (pTmp.x == p2.x) {
					if (p2.x != p3.x) {
						continue;
					}
				} else if (pTmp.y == p2.y) {
					if (p2.y != p3.y) {
						continue;
					}
				} else {
					continue;
				}
				
				edge.deletePointAt(i);
				// Re-examines index i, which now holds the following point, so longer collinear
				// runs collapse completely.
				--i;
				
				b = true;
			}
			return b;
		}

		/// <summary>
		/// Changes no points; it only stores in srcWas or dstWas whether the end segment is
		/// horizontal or vertical. Coincident points count as vertical, and edges with fewer than
		/// two points are skipped.
		/// </summary>
		private void  trimInjectionTails(Edge edge, bool source) {
			int pointCount = edge.getPointCount();
			if (pointCount < 2)
				return ;
			
			Point p1 = edge.getPointAt(!source?pointCount - 1:0);
			Point p2 = edge.getPointAt(!source?pointCount - 2:1);
			
			int was;
			if (p1.x != p2.x) {
				was = Edge.Horizontal;
			} else {
				was = Edge.Vertical;
			}
			if (source) {
				edge.srcWas = was;
			} else {
				edge.dstWas = was;
			}
		}

		/// <summary>
		/// Groups edges by target vertex via Service.createEdgesGroups. It redirects each group
		/// with at least one selected member to a dummy vertex, then extends the arrays and
		/// rebuilds the vertex links.
		/// </summary>
		private void  buildTmp() {
			int length;
			Edge tmp;
			for (length = 0; length < myEdges.Length; length++) {
				tmp = myEdges[length];
				tmp.myGroup = null;
			}
			for (length = 0; length < myVertices.Length; length++) {
				Vertex tmpVr = myVertices[length];
				Service.createEdgesGroups(tmpVr, - 1);
			}
			bool b = false;
			for (int i = 0; i < myEdges.Length; i++) {
				EdgesGroup tmpGroup = myEdges[i].myGroup;
				if (tmpGroup != null) {
					Edge[] tmpEdges = tmpGroup.myEdges;
					int index = 0;
					for (; index < tmpEdges.Length; index++) {
						if (tmpEdges[index].isSelected())
							break;
					}
					// tempFlag false marks a group needing redirection; b remembers whether any
					// group does.
					if (index != tmpEdges.Length) {
						tmpGroup.tempFlag = false;
						b = true;
					} else {
						tmpGroup.tempFlag = true;
					}
				}
			}
			dstGroups.removeAllElements();
			srcGroups.removeAllElements();
			if (b) {
				for (int j = 0; j < myEdges.Length; j++) {
					EdgesGroup tmpTmpGroup = myEdges[j].myGroup;
					// Setting tempFlag after makeTmp ensures a group reached again through another
					// member edge is redirected only once.
					if (tmpTmpGroup != null && !tmpTmpGroup.tempFlag) {
						makeTmp(tmpTmpGroup);
						tmpTmpGroup.tempFlag = true;
					}
				}
				convertVerticesToArray();
				convertEdgesToArray();
				updateAllVertices();
				for (int k = 0; k < myEdges.Length; k++) {
					myEdges[k].myGroup = null;
				}
			}
		}

		/// <summary>
		/// Puts back the original arrays and reconnects each edge targeting a dummy to its real
		/// vertex. The dummy edge's points are appended as the edge's new tail.
		/// </summary>
		private void  clearTmp() {
			if (dstGroups.size() == 0)
				return ;
			myVertices = oldVertices;
			myEdges = oldEdges;
			for (int i = 0; i < myEdges.Length; i++) {
				Edge edge = myEdges[i];
				if (edge.vertex2.isDummy) {
					Edge tmpEmpty = edge.vertex2.tempEdge;
					edge.vertex2 = edge.vertex2.tempVertex;
					for (int j = 0; j < tmpEmpty.getPointCount(); j++) {
						// MemberwiseClone gives each member edge its own point objects instead of
						// sharing those of the dummy edge.
						edge.addPoint((LayoutPoint) (Point) ((Element) tmpEmpty.getPointAt(j)).MemberwiseClone());
					}
					edge.setSelected(true);
				}
			}
			updateAllVertices();
		}

		/// <summary>
		/// Builds one dummy vertex and one dummy edge for a group sharing vertex2. It then cuts
		/// each member's tail so that the member ends on a horizontal line at y1, and the dummy
		/// edge carries the rest of the way to the real vertex.
		/// </summary>
		private void  makeTmp(EdgesGroup group) {
			Edge[] edges = group.myEdges;
			Vertex vertex = group.vertex2;
			Vertex tmpVertex = new Vertex();
			Edge tmpEdge = new Edge();
			tmpVertex.isDummy = true;
			tmpVertex.tempVertex = vertex;
			tmpVertex.tempEdge = tmpEdge;
			// x = -536870911 and width 1073741823 with height 0 make a flat strip spanning roughly
			// ±5.4e8 around x = 0, at y1.
			tmpVertex.setX(-(Int32.MaxValue >> 2));
			tmpVertex.setWidth(Int32.MaxValue >> 1);
			tmpVertex.setHeight(0);
			tmpEdge.vertex1 = tmpVertex;
			tmpEdge.vertex2 = vertex;
			int y1 = System.Int32.MaxValue;
			int y2 = System.Int32.MaxValue;
			int i;
			for (i = 0; i < edges.Length; i++) {
				Edge tmpTmpEdge = edges[i];
				int count = tmpTmpEdge.getPointCount();
				if (count <= 2) {
					continue;
				}
				// The second-to-last point's y becomes y1. A selected member with unreshaped
				// vertices wins outright; otherwise the point nearest the vertex from above or
				// below wins.
				Point p = tmpTmpEdge.getPointAt(count - 2);
				if (tmpTmpEdge.isSelected() && !tmpTmpEdge.vertex1.isReshaped() && !tmpTmpEdge.vertex2.isReshaped()) {
					y1 = p.y;
					break;
				}
				// Points whose y lies within top..bottom keep delta at MaxValue and never win,
				// because the test needs delta strictly below y2.
				int delta = System.Int32.MaxValue;
				if (p.y > vertex.getBottom()) {
					delta = p.y - vertex.getBottom();
				} else if (p.y < vertex.getTop()) {
					delta = vertex.getTop() - p.y;
				}
				if (delta < y2) {
					y2 = delta;
					y1 = p.y;
				}
			}
			if (y1 == System.Int32.MaxValue) {
				// When no member has more than two points, the line is placed 30 below the vertex
				// bottom.
				y1 = vertex.getBottom() + 30;
			}
			tmpVertex.setY(y1);
			// Takes x from a member whose last point lies on the vertex top or bottom. A selected
			// member with unreshaped vertices wins; otherwise the last such member seen does.
			int x = System.Int32.MaxValue;
			for (i = 0; i < edges.Length; i++) {
				Edge tmpTmpEdge = edges[i];
				int count = tmpTmpEdge.getPointCount();
				if (count == 0) {
					continue;
				}
				Point p = tmpTmpEdge.getPointAt(count - 1);
				if (p.y == vertex.getTop() || p.y == vertex.getBottom()) {
					x = p.x;
					if (tmpTmpEdge.isSelected() && !tmpTmpEdge.vertex1.isReshaped() && !tmpTmpEdge.vertex2.isReshaped()) {
						break;
					}
				}
			}
			if (x != System.Int32.MaxValue) {
				Point p1 = new Point(x, y1, tmpEdge);
				Point p2 = new Point(x, vertex.getBottom(), tmpEdge);
				tmpEdge.addPoint(p1);
				tmpEdge.addPoint(p2);
				if (vertex.isReshaped()) {
					tmpEdge.setSelected(true);
				}
			} else {
				// With no usable x, the dummy edge gets no points and is marked selected.
				tmpEdge.setSelected(true);
			}
			for (i = 0; i < edges.Length; i++) {
				Edge edge = edges[i];
				if (edge.isProcessed()) {
					edge.removeFromLinesManager(myLinesManager);
					edge.unprocess();
				}
				edge.vertex2 = tmpVertex;
				int tmp = edge.getPointCount();
				if (tmp == 0)
					continue;
				Point p1 = edge.getPointAt(tmp - 1);
				Point p2 = edge.getPointAt(tmp - 2);
				// A vertical last segment loses two points. For example, with 4 points, points 3
				// and 2 go and point 1 gets y = y1. With 3 points, all three are deleted.
				if (p1.x == p2.x) {
					edge.deletePointAt(tmp - 1);
					edge.deletePointAt(tmp - 2);
					if (tmp == 3) {
						edge.deletePointAt(0);
					} else if (tmp > 3) {
						edge.getPointAt(tmp - 3).y = y1;
					}
				} else {
					// A horizontal last segment loses only its last point, and the new last point
					// is moved onto y1; with 2 points, both go.
					edge.deletePointAt(tmp - 1);
					if (tmp == 2) {
						edge.deletePointAt(0);
					} else {
						edge.getPointAt(tmp - 2).y = y1;
					}
				}
				if (edge.getPointCount() == 0) {
					edge.setSelected(true);
				}
			}
			dstGroups.addElement(tmpVertex);
			srcGroups.addElement(tmpEdge);
		}
		
		/// <summary>
		/// Appends the dummies and keeps the old array for clearTmp, so it must run once per
		/// buildTmp or the saved original is lost.
		/// </summary>
		private void  convertVerticesToArray() {
			int length = myVertices.Length + dstGroups.size();
			Vertex[] result = new Vertex[length];
			for (int i = 0; i < myVertices.Length; i++) {
				result[i] = myVertices[i];
			}
			for (int j = 0; j < dstGroups.size(); j++) {
				result[myVertices.Length + j] = (Vertex) dstGroups.elementAt(j);
			}
			oldVertices = myVertices;
			myVertices = result;
		}
		
		private void  convertEdgesToArray() {
			int length = myEdges.Length + srcGroups.size();
			Edge[] result = new Edge[length];
			for (int i = 0; i < myEdges.Length; i++) {
				result[i] = myEdges[i];
			}
			for (int j = 0; j < srcGroups.size(); j++) {
				result[myEdges.Length + j] = (Edge) srcGroups.elementAt(j);
			}
			oldEdges = myEdges;
			myEdges = result;
		}
		
		/// <summary>
		/// Rebuilds every vertex's link array in three passes: count, allocate, fill. index serves
		/// as the fill cursor.
		/// </summary>
		private void  updateAllVertices() {
			int i;
			Vertex tmp;
			for (i = 0; i < myVertices.Length; i++) {
				tmp = myVertices[i];
				tmp.myNumberOfLinks = 0;
			}
			for (i = 0; i < myEdges.Length; i++) {
				Edge tmpEdge = myEdges[i];
				Vertex vr1 = tmpEdge.vertex1;
				Vertex	vr2 = tmpEdge.vertex2;
				vr1.myNumberOfLinks++;
				if (vr1 != vr2) {
					vr2.myNumberOfLinks++;
				}
			}
			for (i = 0; i < myVertices.Length; i++) {
				tmp = myVertices[i];
				tmp.myLinks = new Link[tmp.myNumberOfLinks];
				tmp.index = 0;
			}
			for (i = 0; i < myEdges.Length; i++) {
				Edge tmpEdge = myEdges[i];
				Vertex vert1 = tmpEdge.vertex1;
                Vertex vert2 = tmpEdge.vertex2;
				if (vert1.myLinks != null) {
					// A self-loop gets one link with direction 0. Otherwise vertex1's link has 1
					// and vertex2's has -1.
					vert1.myLinks[vert1.index++] = new Link(vert2, tmpEdge, (vert1 == vert2)?0:1);
				}
				if (vert1 != vert2 && vert2.myLinks != null) {
					vert2.myLinks[vert2.index++] = new Link(vert1, tmpEdge, - 1);
				}
			}
		}

		/// <summary>
		/// Locates the selected point by reference, since an end point is rejected. It aligns the
		/// neighbours on both sides, or sets the injection when a neighbour is an end point, then
		/// reassigns injections in weak mode and adds end corners when needed.
		/// </summary>
		public override void  layoutEdgeWithSelectedPoint(Edge edge, Vertex[] vertices, Edge[] edges) {
			myVertices = vertices;
			myEdges = edges;
			Point selPoint = (Point) edge.getSelectedPoint();
			int count = edge.getPointCount();
			int i = 0;
			for (; i < count; i++) {
				if (edge.getPointAt(i) == selPoint)
					break;
			}
			
			if (i == count)
				throw new java.lang.RuntimeException("SORLL001");
			
			myInjectionsAssigner.start(myVertices, myEdges);
			
			myInjectionsAssigner.setWeakMode();
			
			myInjectionsAssigner.prepareInjections();
			
			// This check runs only after the assigner has been started and prepared.
			if (i == 0)
				throw new java.lang.RuntimeException("SORLL002");

			bool srcSegmentHorizontal;
			int srcInjectionIndex;

			// The flag describes the segment before the one entering the selected point. When i is
			// 1, the source injection side stands in for it.
			if (i == 1) {
				srcInjectionIndex = edge.srcInject; 
				srcSegmentHorizontal = (srcInjectionIndex == 3 || srcInjectionIndex == 4);
			}
			else {
				Point p1 = edge.getPointAt(i - 1);
				Point p2 = edge.getPointAt(i - 2);
				srcSegmentHorizontal = p1.y == p2.y;
			}
			
			if (i == count - 1)
				throw new java.lang.RuntimeException("SORLL003");

			bool dstSegmentHorizontal;
			int dstInjectionIndex;

			if (i == count - 2) {
				dstInjectionIndex = edge.dstInject; 
				dstSegmentHorizontal = (dstInjectionIndex == 3 || dstInjectionIndex == 4);
			}
			else {
				Point p1 = edge.getPointAt(i + 1);
				Point p2 = edge.getPointAt(i + 2);
				dstSegmentHorizontal = p1.y == p2.y;
			}
			makeInjection(edge, i, - 1, srcSegmentHorizontal);
			// When both neighbouring segments share an orientation, a corner is inserted so the
			// selected point stays a bend. Example: selected (5,5), next (10,0), horizontal:
			// (10,5) is inserted.
			if (srcSegmentHorizontal != dstSegmentHorizontal || edge.vertex1 == edge.vertex2) {
				makeInjection(edge, i, 1, dstSegmentHorizontal);
			}
			else {
				Point p = edge.getPointAt(i + 1);
				Point p3;
				if (dstSegmentHorizontal) {
					p3 = new Point(p.x, selPoint.y);
				} else {
					p3 = new Point(selPoint.x, p.y);
				}
				edge.insertPointAt(i + 1, p3);
			}
			myInjectionsAssigner.assignInjections(false);
			// Adds end corners only when the selected point sits next to an end.
			if (edge.getSelectedPoint() == edge.getPointAt(1)) {
				trimGeneralTail(edge, true, srcSegmentHorizontal);
			}
			if (edge.getSelectedPoint() == edge.getPointAt(edge.getPointCount() - 2)) {
				trimGeneralTail(edge, false, dstSegmentHorizontal);
			}
			removeCycles();
		}

		/// <summary>
		/// When the neighbour on the mode side (-1 source, 1 destination) is an inner point, it is
		/// aligned to the point at index. When it is the end, an injection side is chosen from
		/// where that point lies relative to the vertex.
		/// </summary>
		private void  makeInjection(Edge edge, int index, int mode, bool horizontal) {
			Point p1 = edge.getPointAt(index);
			int count = edge.getPointCount();
			if (index != (mode != - 1 ? count - 2 : 1)) {
				Point p2 = edge.getPointAt(index + mode);
				if (horizontal) {
					p2.x = p1.x;
				} else {
					p2.y = p1.y;
				}
			}
			else {
				Vertex vert = (mode != -1)?edge.vertex2:edge.vertex1;
				int left = vert.getLeft();
				int right = vert.getRight();
				int top = vert.getTop();
				int bottom = vert.getBottom();
				int x = p1.x;
				int y = p1.y;
				int direction = 0;
				// direction is -1 or 1 when x is left or right of the vertex; vDir is -1 or 1 when
				// y is above top or below bottom; 0 means within.
				if (x < left) {
					direction = - 1;
				} else if (x > right) {
					direction = 1;
				}
				int vDir = 0;
				if (y < top) {
					vDir = - 1;
				} else if (y > bottom) {
					vDir = 1;
				}
				int injectionMode = - 1;
				int deviation = - 1;
				if (horizontal) {
					if (direction < 0) {
						injectionMode = 1;
					} else if (direction > 0) {
						injectionMode = 2;
					}
					else {
						// A point inside the x span picks side 3 if above and 4 otherwise. The
						// offset is measured from left; for example x=70 with left=50 gives 20.
						injectionMode = (vDir < 0)?3:4;
						deviation = x - left;
					}
				} else {
					if (vDir < 0) {
						injectionMode = 3;
					} else if (vDir > 0) {
						injectionMode = 4;
					}
					else {
						injectionMode = (direction >= 0)?2:1;
						deviation = y - top;
					}
				}
				if (mode == - 1) {
					edge.srcInject = injectionMode;
					edge.srcOffset = deviation;
				} else {
					edge.dstInject = injectionMode;
					edge.dstOffset = deviation;
				}
			}
		}
		
		/// <summary>
		/// Moves the end onto its injection point. It inserts a corner when the injection side's
		/// exit direction matches the horizontal flag of the next segment, keeping every segment
		/// axis-parallel.
		/// </summary>
		private void  trimGeneralTail(Edge edge, bool source, bool horizontal) {
			int count = edge.getPointCount();
			Point injectionPoint = edge.getInjectionPoint(source);
			int injectSrcOrDst = (!source)?edge.dstInject:edge.srcInject;
			bool b = (injectSrcOrDst == 3 || injectSrcOrDst == 4);
			Point p2 = edge.getPointAt(!source?count - 2:1);
			
			edge.setPointAt(!source?count - 1:0, injectionPoint);
			if (b) {
				if (!horizontal) {
					edge.insertPointAt(!source?count - 1:1, new Point(injectionPoint.x, p2.y));
				}
			}
			else if (horizontal) {
				edge.insertPointAt(!source?count - 1:1, new Point(p2.x, injectionPoint.y));
			}
		}
	}
}
