namespace com.tormera.modules.nlayout
{
	using com.tormera.modules.nlayout.graph;
	
	/// <summary>Class responsible for positioning of labels for all diagram types </summary>  
	public interface LabelHelper
	{
		/// <summary>
		/// Lays out the labels of a single edge.
		/// </summary>
		void  positionLabels(Edge edge);
	}
}
