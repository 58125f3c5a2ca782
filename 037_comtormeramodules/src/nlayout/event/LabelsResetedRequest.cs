namespace com.tormera.modules.nlayout.@event
{
	using java.util;
	using com.tormera.modules.nlayout.graph;
	using com.tormera.modules.nlayout.graph.info;
	using com.tormera.modules.nlayout.identification;
	
	/// <summary>Request passed by the layout manager to check edge
	/// labels positions when some changes were done within an edge
	/// </summary>
	public interface LabelsResetedRequest
	{
		/// <summary>
		/// getLabelsInfos and getLabelsInfosArray both return an ArrayList of the label info added
		/// with addLabelInfo.
		/// </summary>
		void addLabelInfo(LabelInfo labelInfo);

		java.util.ArrayList getLabelsInfos();

		java.util.ArrayList getLabelsInfosArray();

		com.tormera.modules.nlayout.identification.GraphElementId getEdgeId();
	}
}
