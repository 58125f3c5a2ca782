using System;
using com.tormera.modules.nlayout.identification;
using java.awt;
namespace com.tormera.modules.nlayout.graph
{
	/// <summary> 
	/// Interface that should be implemented by every graph element (e.g. vertex,
	/// edge, etc.).
	/// </summary>
	public interface GraphElement
	{
		 /// <summary>
		 /// An element keeps its own id, so changing it after the element is in a graph can leave
		 /// lookups by the old id stale.
		 /// </summary>
		 void setId(GraphElementId id);
		 GraphElementId getId();
		 void setData(System.Object data);
		 System.Object getData();
		 Rectangle getBounds();
		 bool isValid();
		 /// <summary>
		 /// getCopy returns a GraphElement, so callers cast the copy back to the concrete kind.
		 /// </summary>
		 GraphElement getCopy();
		 Vertex getParent();
		 void setParent(Vertex parent);
		 Graph getParentGraph();
		 bool isElementVerticalRelative(GraphElementId elementId);
		 /// <summary> 
		 /// should not do actual scanning but should remember info provided by 
		 /// argument element and then use this data when apply{SomeOperation}
		 /// methods will be invoked 
		 /// </summary>
		 /// <param name="elementToScan">
		 /// </param>
		 void scan(GraphElement elementToScan);
		 /// <summary>
		 /// Shifts the element by moveVector and leaves its size as it is.
		 /// </summary>
		 void applyParallelTranslation(Point moveVector);
	}
}
