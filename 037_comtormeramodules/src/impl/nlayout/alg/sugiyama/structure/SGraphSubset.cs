/*
 * Holds one subset of a Sugiyama layout graph, such as a connected component, as two TreeMaps of
 * vertices and edges keyed by GraphElementId, so id iteration follows key order. Adding a vertex
 * stamps the subset's id onto the vertex's SVertexInfo data, so every vertex must already carry an
 * SVertexInfo. merge folds another subset into this one and re-stamps its vertices. move shifts
 * every vertex and edge by one vector, and getBounds joins the vertex boxes into a single
 * rectangle.
 */
using java.util;
using java.awt;
using java.lang;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.identification;
using com.tormera.modules.nlayout.geometry;
using com.tormera.modules.impl.nlayout.alg.sugiyama.debug;

namespace com.tormera.modules.impl.nlayout.alg.sugiyama.structure
{
	public class SGraphSubset
	{
		/// <summary>
		/// Both maps replace an entry when an element with an equal id is added again, so counts
		/// never include duplicates.
		/// </summary>
		private TreeMap _vertices;
		private TreeMap _edges;

		private GraphElementId _graphSubsetId;

		public SGraphSubset(GraphElementId componentId)
		{
			_vertices = new TreeMap();
			_edges = new TreeMap();

			_graphSubsetId = componentId;
		}

		public virtual GraphElementId getId()
		{
			return _graphSubsetId;
		}

		public virtual void addVertex(Vertex vertex)
		{
			// The cast fails unless the vertex data is an SVertexInfo; a vertex added to a second
			// subset is re-stamped with the later id.
			_vertices.put(vertex.getId(), vertex);
			((SVertexInfo) vertex.getData()).setCCId(_graphSubsetId);
		}

		public virtual void addEdge(Edge edge)
		{
			_edges.put(edge.getId(), edge);
		}

		public virtual bool containsVertex(GraphElementId vertexId)
		{
			return _vertices.containsKey(vertexId);
		}

		public virtual bool containsEdge(GraphElementId edgeId)
		{
			return _edges.containsKey(edgeId);
		}

		public virtual Vertex getVertex(GraphElementId vertexId)
		{
			return (Vertex) _vertices.get(vertexId);
		}

		public virtual Edge getEdge(GraphElementId edgeId)
		{
			return (Edge) _edges.get(edgeId);
		}

		public virtual Iterator getVerticesIds()
		{
			return _vertices.keySet().iterator();
		}

		public virtual Iterator getEdgesIds()
		{
			return _edges.keySet().iterator();
		}

		/// <summary>
		/// The other subset is left unchanged, and its vertices now carry this subset's id; ids
		/// already present here are overwritten by the other's elements.
		/// </summary>
		public virtual void merge(SGraphSubset anotherGraphSubset)
		{
			Iterator verticesIds = anotherGraphSubset.getVerticesIds();

			while (verticesIds.hasNext())
			{
				addVertex(anotherGraphSubset.getVertex((GraphElementId) verticesIds.next()));
			}

			verticesIds = anotherGraphSubset.getEdgesIds();

			while (verticesIds.hasNext())
			{
				addEdge(anotherGraphSubset.getEdge((GraphElementId) verticesIds.next()));
			}
		}

		/// <summary>
		/// Each vertex's guide point moves first, then the vertex position is set to the box's
		/// top-left corner; edges are translated separately because they are not derived from
		/// vertex positions here.
		/// </summary>
		public virtual void move(Point moveVector)
		{

			Iterator verticesIds = _vertices.keySet().iterator();

			while (verticesIds.hasNext())
			{
				Vertex vertex = (Vertex) _vertices.get(verticesIds.next());
				SVertexInfo vertInfo = (SVertexInfo) vertex.getData();
				vertInfo.move(moveVector);

				vertex.setPosition(vertInfo.getRealX(), vertInfo.getRealY());
			}

			verticesIds = _edges.keySet().iterator();

			while (verticesIds.hasNext())
			{
				Edge edge = (Edge) _edges.get(verticesIds.next());

				edge.applyParallelTranslation(moveVector);
			}
		}

		public virtual Rectangle getBounds()
		{
			// Only vertex boxes count; edge geometry is ignored, and an empty subset yields null
			// rather than an empty rectangle.
			if (_vertices.size() == 0)
			{
				return null;
			}

			Rectangle summarizeBounds = null;
			Iterator vIt = getVerticesIds();

			while (vIt.hasNext())
			{
				Vertex v = (Vertex) _vertices.get(vIt.next());

				SVertexInfo vertInfo = (SVertexInfo) v.getData();

				Rectangle vBounds = vertInfo.getBounds();

				if (summarizeBounds == null)
				{
					// The first box is copied so the accumulator passed twice to joinBoxes is a
					// separate object that grows in place.
					summarizeBounds = new Rectangle(vBounds);
				}
				else
				{
					BoxInfo.joinBoxes(summarizeBounds, vBounds, summarizeBounds);
				}
			}

			return summarizeBounds;
		}

		public virtual int getEdgesAmount()
		{
			return _edges.size();
		}

		public virtual int getVerticesAmount()
		{
			return _vertices.size();
		}

		public override string ToString()
		{
			StringBuffer sb = new StringBuffer("SGraphSubset (");
			sb.append(_graphSubsetId);
			sb.append("):");
			sb.append("[\n\tvertices: ");

			Iterator it = getVerticesIds();

			while (it.hasNext())
			{
				sb.append(it.next());
				sb.append(", ");
			}

			sb.append("\n\tedges: ");

			it = getEdgesIds();

			while (it.hasNext())
			{
				sb.append(it.next());
				sb.append(", ");
			}

			sb.append("\n ]\n");

			return sb.ToString();
		}

		/// <summary>
		/// The copy is shallow: both instances share the same two maps, so adding to one adds to
		/// the other.
		/// </summary>
		public new virtual object MemberwiseClone()
		{
			return base.MemberwiseClone();
		}
	}
}
