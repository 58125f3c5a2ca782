/*
 * Moves a set of vertices so that one side of each lines up with the outermost such side among
 * them. doAlign resolves the ids against the graph and computes the target coordinate in one pass.
 * It then places each vertex and collects it, together with the edges CascadeUpdater reports, into
 * the GraphSubset it returns.
 */
using System;
namespace com.tormera.modules.impl.nlayout
{
    using Point = java.awt.Point;
    using Dimension = java.awt.Dimension;
    
    using Iterator = java.util.Iterator;
   using GraphSubset = com.tormera.modules.nlayout.graph.GraphSubset;
   using Vertex = com.tormera.modules.nlayout.graph.Vertex;
   using GraphElementId = com.tormera.modules.nlayout.identification.GraphElementId;
   using BoxInfo = com.tormera.modules.nlayout.geometry.BoxInfo;
   using GraphImpl = com.tormera.modules.impl.nlayout.graph.GraphImpl;
   using GraphSubsetImpl = com.tormera.modules.impl.nlayout.graph.GraphSubsetImpl;
   using CascadeUpdater = com.tormera.modules.impl.nlayout.graph.CascadeUpdater;
   
	public class AlignVerticesUtil
	{
		/// <summary>
		/// Side codes compared against alignSide. Any side that is neither left nor top is handled
		/// the right/bottom way.
		/// </summary>
		private const sbyte SIDE_TOP = 12;
		private const sbyte SIDE_RIGHT = 14;
		private const sbyte SIDE_BOTTOM = 16;
		private const sbyte SIDE_LEFT = 18;
		
		public AlignVerticesUtil()
		{
		}
		
		public virtual GraphSubset doAlign(Iterator vertIds, sbyte alignSide, GraphImpl parentGraph)
		{
			AlignVerticesUtil util = this;
			GraphSubset subset = new GraphSubsetImpl();
			// Invalid input gives null, whereas ids that all fail to resolve give an empty subset.
			if (vertIds == null || parentGraph == null || ! BoxInfo.sideIsValid(alignSide))
			{
				return null;
			}
			java.util.HashMap verticesById = new java.util.HashMap();
			int alignCoordinate = Int32.MinValue;
			Point position = new Point(0, 0);
			Dimension size = new Dimension(0, 0);
			GraphElementId id;
			Vertex vertex;
			while (vertIds.hasNext())
			{
				id = (GraphElementId) vertIds.next();
				if (id == null)
				{
					// Null ids, and ids without a vertex, are removed through the caller's
					// iterator, so its backing collection loses them.
					vertIds.remove();
					continue;
				}
				vertex = parentGraph.getVertex(id);
				if (vertex == null)
				{
					vertIds.remove();
					continue;
				}
				position = vertex.getPositionTo(position);
				size = vertex.getSizeTo(size);
				verticesById.put(id, vertex);
				// Int32.MinValue marks that no coordinate has been taken yet.
				alignCoordinate = util.computeAlignCoordinate(alignCoordinate, Int32.MinValue, position, size, alignSide);
			}
			Iterator ids = verticesById.keySet().iterator();
			while (ids.hasNext())
			{
				GraphElementId vertexId = (GraphElementId) ids.next();
				Vertex alignedVertex = (Vertex) verticesById.get(vertexId);
				util.alignVertex(alignedVertex, parentGraph, alignSide, alignCoordinate, subset);
			}
			return subset;
		}
		
		private int computeAlignCoordinate(int current, int unset, Point position, Dimension size, sbyte side)
		{
			int coordinate;
			// Left and top take the smallest edge, right and bottom the largest. For right with
			// x=10, width=30 and x=50, width=20, the result is max(40, 70) = 70.
			if (side == SIDE_LEFT || side == SIDE_TOP)
			{
				coordinate = side != SIDE_TOP?position.x:position.y;
				if (current == unset)
				{
					return coordinate;
				}
				return System.Math.Min(coordinate, current);
			}
			coordinate = side != SIDE_BOTTOM?position.x + size.width:position.y + size.height;
			if (current == unset)
			{
				return coordinate;
			}
			return System.Math.Max(coordinate, current);
		}
		
		private void  alignVertex(Vertex vertex, GraphImpl graph, sbyte side, int alignCoordinate, GraphSubset subset)
		{
			int coordinate = alignCoordinate;
			if (BoxInfo.sideIsVertical(side))
			{
				if (side == SIDE_RIGHT)
				{
					// Subtracting the width puts the right edge on the line, so in that example
					// the vertices land at x=40 and x=50.
					coordinate -= vertex.getWidth();
				}
				vertex.setX(coordinate);
			}
			else
			{
				if (side == SIDE_BOTTOM)
				{
					coordinate -= vertex.getHeight();
				}
				vertex.setY(coordinate);
			}
			// CascadeUpdater's edges are merged into the subset before the vertex itself is added.
			subset.replenish(CascadeUpdater.cascadeEdgeUpdate(graph, vertex));
			subset.addTo(vertex, GraphSubset.VERTEX_CASE);
		}
	}
}
