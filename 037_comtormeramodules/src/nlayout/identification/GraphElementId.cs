using System;
namespace com.tormera.modules.nlayout.identification
{
	/// <summary> 
	/// Incrementable and decrementable universal primary key. This interface
	/// should be implemented by every specific key that is used in graph.
	/// </summary>
	public interface GraphElementId : java.lang.Comparable
	{

		/// <summary> 
		/// Creates the copy of the element that represents the greater GraphElementID. 
		/// </summary>
		/// <returns> new GraphElementID
		/// </returns>
		GraphElementId getIncremented();

		/// <summary> 
		/// Creates the copy of the element that represents the smaller GraphElementID.
		/// </summary>
		/// <returns> new GraphElementID
		/// </returns>
		GraphElementId getDecremented();

		/// <summary> 
		/// Creates the new copy of the element. 
		/// </summary>
		/// <returns> copy of the element that respesents this element.
		/// </returns>
		GraphElementId copy();
	}
}
