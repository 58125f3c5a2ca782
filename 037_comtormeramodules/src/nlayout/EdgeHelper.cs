/*
 * Turns an EdgeInfo into an Edge inside a parent graph, either by creating it or by reading its
 * location parameters, optionally correcting invalid data.
 */
using System;

namespace com.tormera.modules.nlayout
{
	using com.tormera.modules.nlayout.graph;
	using com.tormera.modules.nlayout.graph.info;
	
	public interface EdgeHelper
	{
		Edge createEdgeFromInfo(com.tormera.modules.nlayout.graph.Graph parentGraph, EdgeInfo edgeInfo);
		Edge scanEdgeLocationParametersFromInfo(com.tormera.modules.nlayout.graph.Graph parentGraph, EdgeInfo edgeInfo, System.Boolean correctInvalidData);
	}
}
