using System;

namespace com.tormera.modules.impl.nlayout.graph.edge
{
	using com.tormera.modules.nlayout.graph;
	
	/// <summary>This is a strategy used by SimpleEdge inner class to provide different
	/// methods of building 'body'
	/// 
	/// </summary>
	public interface EdgeRepresentation
	{
		/// <summary>
		/// Strategy used by an edge. Each method takes the edge it acts on, so one instance can
		/// serve many edges.
		/// </summary>
		void  calculateDefaultBody(com.tormera.modules.nlayout.graph.SimpleEdge edge);
		
		int getDefaultCoreSegmentsAmount();
		
		/// <summary>
		/// The Boolean result reports whether the bend or move was applied.
		/// </summary>
		System.Boolean bend(Edge edge, java.awt.Point bendPoint, int segmentNo);
		
		System.Boolean movePoint(Edge edge, java.awt.Point actionPoint, int movedElementNo);
		
		void  reduceBody(Edge edge);
		
		void  validateSceleton(Edge edge);
	}
}
