/*
 * Represents a grouped edge that holds only the ids of simple edges in its parent graph and has no
 * geometry of its own. isValid resolves each id through the parent graph. getBounds runs
 * BranchesBoundsCombiner over the same ids to merge the branches' bounds. Painting, scanning and
 * translation do nothing here.
 */
using System;
using java.util;
using com.tormera.modules.impl.nlayout.graph.processor;
using com.tormera.modules.impl.nlayout.util.operation;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.identification;
namespace com.tormera.modules.impl.nlayout.graph
{
	
	public class SuperEdgeImpl:GraphElementImpl, SuperEdge
	{
		private ArrayList branchesIds;
		public SuperEdgeImpl(GraphElementId edgeId):this(edgeId, null)
		{
		}
		public SuperEdgeImpl(GraphElementId edgeId, ArrayList branchesIds):base(edgeId)
		{
			this.branchesIds = branchesIds;
		}
		virtual public Iterator getBranchesIds()
		{
			return CollectionUtil.getIterator(branchesIds);
		}
		/// <summary>
		/// It is valid only with an id list and a parent, when every id resolves to an edge with
		/// both vertices and all branches share one start vertex. An empty list therefore counts as
		/// valid.
		/// </summary>
		public override bool isValid()
		{
			Graph parent = getParentGraph();
			if (branchesIds == null||parent == null)
			{
				return false;
			}
			Vertex vertex = null;
			
			for (int i = 0; i < branchesIds.size(); i++)
			{
				SimpleEdge simpleEdge = (SimpleEdge) parent.getEdge((GraphElementId) branchesIds.get(i));
				if (!simpleEdgeIsValid(simpleEdge))
				{
					return false;
				}
				// The first branch's start fixes the shared vertex; for example, branches starting
				// at A, A and B fail at the third.
				Vertex start = simpleEdge.getStartVertex();
				if (vertex == null)
				{
					vertex = start;
				}
				else if (!start.Equals(vertex))
				{
					return false;
				}
			}
			return true;
		}
		private static bool simpleEdgeIsValid(SimpleEdge edge)
		{
			return !(edge == null || edge.getStartVertex() == null || edge.getEndVertex() == null);
		}
		public override java.awt.Rectangle getBounds()
		{
			// The parent is cast to GraphImpl because the combiner fetches the branches through
			// its getEdges on an id list.
			GraphImpl graph = (GraphImpl) getParentGraph();
			BoundsCombiner combiner = new BranchesBoundsCombiner(this, graph);
			GraphElementProcessorUser.process(combiner);
			return (java.awt.Rectangle) combiner.getResult();
		}
		public override GraphElement getCopy()
		{
			// Null ids are dropped, so the copied list can be shorter than the source's; a null
			// list stays null.
			ArrayList branchesCopy = null;
			if (branchesIds != null)
			{
				branchesCopy = new ArrayList();
				for (int i = 0; i < branchesIds.size(); i++)
				{
					GraphElementId currentId = (GraphElementId) branchesIds.get(i);
					if (currentId != null)
					{
						branchesCopy.add(currentId.copy());
					}
				}
			}
			return new SuperEdgeImpl(myId, branchesCopy);
		}
		public override void paint(java.awt.Graphics g)
		{
		}
		public override void  scan(GraphElement elementToScan)
		{
		}
		public override void applyParallelTranslation(java.awt.Point moveVector)
		{
		}
		public class BranchesBoundsCombiner:BoundsCombiner
		{
			private SuperEdgeImpl superEdge;
			public readonly GraphImpl graph;
			public BranchesBoundsCombiner(SuperEdgeImpl superEdge, GraphImpl graph)
			{
				this.superEdge = superEdge;
				this.graph = graph;
			}
			public override Iterator elements()
			{
				return graph.getEdges(superEdge.branchesIds);
			}
		}
	}
}
