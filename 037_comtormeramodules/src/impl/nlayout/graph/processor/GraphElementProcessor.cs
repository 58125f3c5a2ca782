using System;

namespace com.tormera.modules.impl.nlayout.graph.processor
{
	using com.tormera.modules.nlayout.graph;
	
	/// <summary> This interface is used in processing of GraphElements in an Iterator</summary>
	public interface GraphElementProcessor
	{
		/// <summary>
		/// elements supplies the items. doAction is applied to those for which checkCondition
		/// holds, and getResult gathers the outcome.
		/// </summary>
		System.Boolean checkCondition(GraphElement graphElement);
		/// <summary>  Action to apply to each element. 
		/// </summary>
		void  doAction(GraphElement graphElement);
		/// <summary> Get the result of the processing. It the amount of ids processed,
		/// a list of the ids, or any object represented statisting request
		/// </summary>
		System.Object getResult();
		/// <summary> provide a collection of element to process for iterator useage </summary>
		java.util.Iterator elements();
	}
}
