/*
 * Per-edge record used by the Sugiyama layout alongside a native graph edge. It holds whether the
 * algorithm ignores the edge and, for an edge running between strongly connected sets, the ids of
 * its start and end sets. When connectSccs is false, toStringInfo describes the edge as internal
 * to one set.
 */
using System;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.identification;

namespace com.tormera.modules.impl.nlayout.alg.sugiyama.structure
{
	
	using Edge = com.tormera.modules.nlayout.graph.Edge;
    using Graph = com.tormera.modules.nlayout.graph.Graph;
	using GraphElementId = com.tormera.modules.nlayout.identification.GraphElementId;
	
	public class SEdgeInfo
	{
		private Edge nativeGraphEdge;
		
		// edge had been ignored for algorithmitation
		private bool ignored;
		
		private bool connectSccs;
		private GraphElementId startSccId;
		private GraphElementId endSccId;
		
		
		public SEdgeInfo(Edge nativeGraphEdge)
		{
			// Each constructor first sets every field to its default and then assigns the
			// arguments. Without the ignored argument, the edge starts as not ignored and internal
			// to a set.
			this.nativeGraphEdge = null;
			this.ignored = false;
			this.connectSccs = false;
			this.startSccId = null;
			this.endSccId = null;
			
			this.nativeGraphEdge = nativeGraphEdge;
		}
		
		public SEdgeInfo(Edge nativeGraphEdge, bool ignored)
		{
			this.nativeGraphEdge = null;
			this.ignored = false;
			this.connectSccs = false;
			this.startSccId = null;
			this.endSccId = null;
			
			this.nativeGraphEdge = nativeGraphEdge;
			this.ignored = ignored;
		}
		
		public virtual Edge getNativeGraphEdge()
		{
			return nativeGraphEdge;
		}
		
		public virtual bool isIgnored()
		{
			return ignored;
		}
		
		public virtual void  setIgnored(bool ignored)
		{
			this.ignored = ignored;
		}
		
		public virtual bool connectsSccs()
		{
			return connectSccs;
		}
		
		/// <summary>
		/// Changes only the flag. Unlike setBelonnessToSccs, it can leave the flag and the two set
		/// ids out of step.
		/// </summary>
		public virtual void  setConnectedSccs(bool connect)
		{
			connectSccs = connect;
		}

        public virtual GraphElementId getStartSccId()
		{
			return startSccId;
		}
		
        public virtual GraphElementId getEndSccId()
		{
			return endSccId;
		}
		
        public virtual void setStartSccId(GraphElementId startSccId)
		{
			this.startSccId = startSccId;
		}
		
        public virtual void setEndSccId(GraphElementId endSccId)
		{
			this.endSccId = endSccId;
		}
		
        /// <summary>
        /// Sets the flag and both set ids together, so an edge marked as connecting sets always
        /// carries both ends.
        /// </summary>
        public virtual void  setBelonnessToSccs(GraphElementId startSccId, GraphElementId endSccId)
		{
			connectSccs = true;
			this.startSccId = startSccId;
			this.endSccId = endSccId;
		}
		
		/// <summary>
		/// Builds a one-line description ending in a newline. It gives the native edge id (null
		/// without an edge), then either the start and end set ids or the internal-edge text.
		/// </summary>
		public virtual System.String toStringInfo()
		{
            GraphElementId nativeGraphEdgeId = null;
			if (nativeGraphEdge != null)
				nativeGraphEdgeId = nativeGraphEdge.getId();
			
			System.String belongInfo = "inner edge for scc.";
			if (connectSccs)
				belongInfo = "connects " + startSccId + " and " + endSccId + " sccs.";
			return "SEdgeInfo:[nativeGraphEdgeId=" + nativeGraphEdgeId + "; " + belongInfo + "]\n";
		}
		
		/// <summary>
		/// Returns just the native edge id. With no edge, concatenating null onto "" gives an empty
		/// string.
		/// </summary>
		public override System.String ToString()
		{
            GraphElementId nativeGraphEdgeId = null;
			
			if (nativeGraphEdge != null)
				nativeGraphEdgeId = nativeGraphEdge.getId();
			
			return "" + nativeGraphEdgeId;
		}
	}
}
