/*
 * Builds a Vertex from VertexInfo in a parent graph, or rescans its location, with flags for
 * avoiding overlap and for vertices placed at a null position; it also exposes a flag about the
 * most recent element.
 */
using System;

namespace com.tormera.modules.nlayout
{
	using com.tormera.modules.nlayout.graph;
	using com.tormera.modules.nlayout.graph.info;
	
	public interface VertexHelper
	{
		
		Vertex createVertexFromInfo(Graph parentGraph, VertexInfo vertexInfo,
                                   System.Boolean avoidOverlapping,
                                   System.Boolean placeNullPositionedVertexWithoutOverlapping);
		
		Vertex scanVertexLocationParametersFromInfo(Graph parentGraph, VertexInfo vertexInfo, System.Boolean avoidOverlapping);
		
		System.Boolean lastElementWasUpdated();
	}
}
