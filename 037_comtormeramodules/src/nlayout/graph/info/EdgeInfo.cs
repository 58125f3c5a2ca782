/*
 * Plain record of an edge for exchange with the graph: its start and end element ids, body list,
 * attach permissions at both ends, label infos, hierarchical flag and representation kind.
 */
using java.util;
using com.tormera.modules.nlayout.graph.edge;
using com.tormera.modules.nlayout.identification;
namespace com.tormera.modules.nlayout.graph.info
{
	public interface EdgeInfo : GraphElementInfo
	{
		/// <summary>
		/// The two values accepted by setEdgeRepresentation.
		/// </summary>
		const sbyte EDGE_REPRESENTATION_LINEAR = 1;
		const sbyte EDGE_REPRESENTATION_RECTANGULAR = 2;
		GraphElementId getStartElementId();
		void setStartElementId(GraphElementId startElementId);
		GraphElementId getEndElementId();
		void setEndElementId(GraphElementId endElementId);
		ArrayList getBody();
		void setBody(ArrayList body);
		BoxAttachPermission getStartAttachPermission();
		void setStartAttachPermission(BoxAttachPermission permission);
		BoxAttachPermission getEndAttachPermission();
		void setEndAttachPermission(BoxAttachPermission permission);
		void addLabelInfo(LabelInfo labelInfo);
		ArrayList getLabelsInfos();
		void setLabelsInfos(ArrayList labelInfos);
		void setHierarchical(bool isHierarchical);
		bool getHierarchical();
		void setEdgeRepresentation(sbyte edgeRepresentation);
		sbyte getEdgeRepresentation();
	}
}
