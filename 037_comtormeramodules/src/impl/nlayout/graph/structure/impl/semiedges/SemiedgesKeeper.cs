/*
 * Holds semi-edges by id and indexes them by the elements at their two ends. Vertex ends and item
 * ends are kept in separate maps, chosen per end by startIsVertex and endIsVertex. Adding a
 * semi-edge stores it and then registers both ends. Removing one unregisters both ends through the
 * same choice before dropping it from the id map. All three maps start null and are created on
 * first use; until then isEmpty returns true and most readers return false or null.
 */
using System.Collections;

namespace com.tormera.modules.impl.nlayout.graph.structure.impl.semiedges
{
	public class SemiedgesKeeper
	{
		/// <summary> SemiEdgeId -> SemiEdge
		/// 
		/// </summary>
		private java.util.HashMap semiEdgesById;
		/// <summary> itemId -> array of incident semiEdges
		/// 
		/// </summary>
		private java.util.HashMap itemSemiEdges;
		/// <summary> itemId -> array of incident semiEdges
		/// 
		/// </summary>
		private java.util.HashMap vertexSemiEdges;
		public SemiedgesKeeper()
		{
			semiEdgesById = null;
			itemSemiEdges = null;
			vertexSemiEdges = null;
		}

        /// <summary>
        /// Returns false for a semi-edge without an id, true when the id was new, and false when it
        /// replaced an earlier entry. The ends are registered whenever the id exists, so adding the
        /// same semi-edge again adds another entry under each end.
        /// </summary>
        public virtual bool addSemiEdge(com.tormera.modules.nlayout.graph.SemiEdge semiEdge)
        {
            SemiedgesKeeper _gen = this;
            if (!_gen.hasId((com.tormera.modules.nlayout.graph.GraphElement) semiEdge))
                return false;
            if (semiEdgesById == null)
                semiEdgesById = new java.util.HashMap();
            bool res = semiEdgesById.put(((com.tormera.modules.nlayout.graph.GraphElement) semiEdge).getId(), semiEdge) == null ? true : false;
            _gen.registerIncidences(semiEdge);
            return res;
        }
		
		public virtual bool isEmpty()
		{
			return !(semiEdgesById != null && semiEdgesById.size() != 0);
		}
		
		public virtual bool containsEdge(com.tormera.modules.nlayout.identification.GraphElementId edgeId)
		{
			return !(edgeId == null || semiEdgesById == null || !semiEdgesById.containsKey(edgeId));
		}
		
		/// <summary>
		/// Returns null, not an empty iterator, until the first semi-edge has been added.
		/// </summary>
		public virtual java.util.Iterator getSemiEdgesIds()
		{
			return semiEdgesById != null?new com.tormera.modules.impl.nlayout.util.operation.KindIterator(semiEdgesById.keySet().iterator()):null;
		}
		
		public virtual java.util.Iterator getSemiEdges()
		{
			return semiEdgesById != null?new com.tormera.modules.impl.nlayout.util.operation.KindIterator(semiEdgesById.values().iterator()):null;
		}
		
		public virtual com.tormera.modules.nlayout.graph.SemiEdge getSemiEdge(com.tormera.modules.nlayout.identification.GraphElementId edgeId)
		{
			if (edgeId == null)
				return null;
			return semiEdgesById != null?(com.tormera.modules.nlayout.graph.SemiEdge) semiEdgesById.get(edgeId):null;
		}
		
		/// <summary>
		/// Item ends are checked before vertex ends. Returns null when nothing is registered; the
		/// vertex map is read only if itemSemiEdges is missing or has no entry for the id.
		/// </summary>
		public virtual java.util.ArrayList getIncidentSemiEdge(com.tormera.modules.nlayout.identification.GraphElementId id)
		{
			java.util.ArrayList retVal = itemSemiEdges != null ? (java.util.ArrayList) itemSemiEdges.get(id) : null;
			if (retVal == null && vertexSemiEdges != null)
				retVal = (java.util.ArrayList) vertexSemiEdges.get(id);
			return retVal;
		}
		
		/// <summary>
		/// The ends are unregistered while the semi-edge is still in the id map. Returns false for
		/// an unknown id or when nothing has been added yet.
		/// </summary>
		public virtual bool removeSemiEdge(com.tormera.modules.nlayout.identification.GraphElementId semiEdgeId)
		{
			SemiedgesKeeper _gen = this;
			bool res = false;
			if (semiEdgeId == null || semiEdgesById == null)
				return res;
			if (semiEdgesById.containsKey(semiEdgeId))
			{
				com.tormera.modules.nlayout.graph.SemiEdge se = (com.tormera.modules.nlayout.graph.SemiEdge) semiEdgesById.get(semiEdgeId);
				_gen.unregisterIncidences(se);
				res = semiEdgesById.remove(semiEdgeId) != null ? true : false;
			}
			return res;
		}
		
		/// <summary>
		/// Continues after a failure and ANDs each result, so one unknown id or id-less entry makes
		/// the whole call false. A null list returns false and an empty list returns true.
		/// </summary>
		public virtual bool removeSemiEdges(java.util.ArrayList semiEdges)
		{
			SemiedgesKeeper _gen = this;
			bool res = false;
			if (semiEdges == null)
				return res;
			res = true;
			bool tres = true; 
			{
				com.tormera.modules.nlayout.graph.SemiEdge curSE;
				for (int index = 0; index < semiEdges.size(); index++)
				{
					curSE = (com.tormera.modules.nlayout.graph.SemiEdge) semiEdges.get(index);
					if (_gen.hasId((com.tormera.modules.nlayout.graph.GraphElement) curSE))
						tres = removeSemiEdge(((com.tormera.modules.nlayout.graph.GraphElement) curSE).getId());
					else
						tres = false;
					res &= tres;
				}
			}
			return res;
		}
		
		private bool hasId(com.tormera.modules.nlayout.graph.GraphElement element)
		{
			return !(element == null || element.getId() == null);
		}
		
		/// <summary>
		/// Each end is filed on its own, so a semi-edge from a vertex to an item appears once in
		/// vertexSemiEdges and once in itemSemiEdges. When both ends are the same element it is
		/// listed twice under that id.
		/// </summary>
		private void  registerIncidences(com.tormera.modules.nlayout.graph.SemiEdge semiEdge)
		{
			SemiedgesKeeper _gen = this;
			// for the start of the edge
			if (semiEdge.startIsVertex())
				vertexSemiEdges = _gen.addIncidence(vertexSemiEdges, ((com.tormera.modules.nlayout.graph.Edge) semiEdge).getStart(), semiEdge);
			else
				itemSemiEdges = _gen.addIncidence(itemSemiEdges, ((com.tormera.modules.nlayout.graph.Edge) semiEdge).getStart(), semiEdge);
			// for the end of the edge
			if (semiEdge.endIsVertex())
				vertexSemiEdges = _gen.addIncidence(vertexSemiEdges, ((com.tormera.modules.nlayout.graph.Edge) semiEdge).getEnd(), semiEdge);
			else
				itemSemiEdges = _gen.addIncidence(itemSemiEdges, ((com.tormera.modules.nlayout.graph.Edge) semiEdge).getEnd(), semiEdge);
		}
		
		/// <summary>
		/// Returns the map so the caller can store a newly created one in its field. The map is
		/// created even when the element has no id, and then nothing is recorded.
		/// </summary>
		private java.util.HashMap addIncidence(java.util.HashMap cont, com.tormera.modules.nlayout.graph.GraphElement element, com.tormera.modules.nlayout.graph.SemiEdge semiEdge)
		{
			SemiedgesKeeper _gen = this;
			if (cont == null)
				cont = new java.util.HashMap();
			if (_gen.hasId(element))
			{
				java.util.ArrayList semies = (java.util.ArrayList) cont.get(element.getId());
				if (semies == null)
				{
					semies = new java.util.ArrayList();
					cont.put(element.getId(), semies);
				}
				semies.add(semiEdge);
			}
			return cont;
		}
		
		private void  unregisterIncidences(com.tormera.modules.nlayout.graph.SemiEdge semiEdge)
		{
			SemiedgesKeeper _gen = this;
			if (semiEdge == null)
				return ;
			// for the start of the edge
			if (semiEdge.startIsVertex())
				_gen.removeIncidence(vertexSemiEdges, ((com.tormera.modules.nlayout.graph.Edge) semiEdge).getStart(), semiEdge);
			else
				_gen.removeIncidence(itemSemiEdges, ((com.tormera.modules.nlayout.graph.Edge) semiEdge).getStart(), semiEdge);
			// for the end of the edge
			if (semiEdge.endIsVertex())
				_gen.removeIncidence(vertexSemiEdges, ((com.tormera.modules.nlayout.graph.Edge) semiEdge).getEnd(), semiEdge);
			else
				_gen.removeIncidence(itemSemiEdges, ((com.tormera.modules.nlayout.graph.Edge) semiEdge).getEnd(), semiEdge);
		}
		
		/// <summary>
		/// The map passed in is the one registration created for this end kind. Emptied lists stay
		/// in the map, so getIncidentSemiEdge can later return an empty list. An empty item list
		/// also keeps the vertex list for the same id from being read.
		/// </summary>
		private void  removeIncidence(java.util.HashMap cont, com.tormera.modules.nlayout.graph.GraphElement element, com.tormera.modules.nlayout.graph.SemiEdge se)
		{
			SemiedgesKeeper _gen = this;
			if (!_gen.hasId(element))
				return ;
			java.util.ArrayList semies = (java.util.ArrayList) cont.get(element.getId());
			if (semies == null || semies.size() == 0)
				return ;
			com.tormera.modules.nlayout.geometry.ListUtil.remove(semies, se);
		}
		
		/// <summary>
		/// base.MemberwiseClone makes a shallow copy, so the clone shares all three maps and the
		/// lists inside them.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4227076)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
