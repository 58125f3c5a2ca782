/*
 * Abstract base for a subset of the graph on a diagram whose elements are addressed by a case
 * code. Subclasses implement filling, lookup by GraphElementId, counting, adding, removing and
 * merging from another subset. This class only supplies the case constants and their check.
 */
using System;

using com.tormera.modules.nlayout.identification;







using ArrayList = java.util.ArrayList;

using Iterator = java.util.Iterator;





namespace com.tormera.modules.nlayout.graph
{
	
	
	
	/* THIS CLASS DEFINES SUBSET OF THE ABSTRACT GRAPH GIVEN ON DIAGRAM
	*/
	public abstract class GraphSubset
	{
		public const sbyte VERTEX_CASE = 1;
		public const sbyte SIMPLE_EDGE_CASE = 2;
		public const sbyte SEMI_EDGE_CASE = 4;
		/// <summary>
		/// EDGE_CASE shares the value 2 with SIMPLE_EDGE_CASE, so the two select the same case.
		/// </summary>
		public const sbyte EDGE_CASE = 2;
		
		
		
		
		/// <summary>
		/// Accepts exactly 1, 2 and 4; a combination such as 3 (VERTEX_CASE with SIMPLE_EDGE_CASE)
		/// is rejected.
		/// </summary>
		public static bool caseIsValid(sbyte someCase)
		{
			if (someCase != 1 && someCase != 2 && someCase != 4)
			{
				return false;
			}
			return true;
		}
		
		public abstract bool isInane(sbyte someCase);
		
		public abstract bool isEmpty();
		
		public abstract void  set(ArrayList initArray, sbyte someCase);
		
		public abstract Iterator get(sbyte someCase);
		
		public abstract GraphElement get(GraphElementId elementId, sbyte someCase);
		
		public abstract bool contains(GraphElementId elementId, sbyte someCase);
		
		public abstract int getSize(sbyte someCase);
		
		public abstract void  addTo(GraphElement element, sbyte someCase);
		
		public abstract void  addTo(GraphElement element);
		
		// VERTEX_CASE | SIMPLE_EDGE_CASE | SEMI_EDGE_CASE
		public abstract void  addAllTo(ArrayList elements, sbyte someCase);
		
		public abstract void  removeFrom(GraphElement element, sbyte someCase);
		
		public abstract void  replenish(GraphSubset replenisher);
		
		
		
		
		
		//
		// java.lang.ObjectImpl (base class) methods.
		//
		
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
