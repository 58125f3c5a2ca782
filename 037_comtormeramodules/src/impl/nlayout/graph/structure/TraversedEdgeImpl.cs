/*
 * Wraps a graph edge for traversal results. The edge is stored in the base class and cast back to
 * Edge on request.
 */
using com.ms.vjsharp.util;
using com.ms.vjsharp.lang;
using com.ms.vjsharp;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.graph.structure;

namespace com.tormera.modules.impl.nlayout.graph.structure{
public class TraversedEdgeImpl : TraversedGraphElementImpl, TraversedEdge
{
	public TraversedEdgeImpl(Edge edge) : base(edge)
	{
	}

	/**
	 * @see TraversedEdge#getEdge()
	 */
	public virtual Edge getEdge()
	{
		return (Edge)getGraphElement();
	}
}

}
