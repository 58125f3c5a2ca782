/*
 * Carries a request to recompute the labels of one edge: the edge id and an optional list of label
 * infos. The list can be passed in at construction or built up one item at a time with
 * addLabelInfo. It is created lazily, so both list getters return null while no list was passed
 * and nothing was added.
 */
using java.lang;
using com.ms.vjsharp.lang;
using com.ms.vjsharp.cor;
using java.util;
using java.awt;

using com.tormera.modules.impl.nlayout.graph;
using com.tormera.modules.impl.nlayout.graph.info;
using com.tormera.modules.impl.nlayout.identification;

using com.tormera.modules.nlayout.@event;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.graph.info;
using com.tormera.modules.nlayout.identification;

namespace com.tormera.modules.impl.nlayout.@event
{
	[JavaInterfaces("1;com/tormera/modules/nlayout/event/LabelsResetedRequest;")]
	public class LabelsResetedRequestImpl : LabelsResetedRequest
	{
		private java.util.ArrayList myLabelsInfos;
		private GraphElementId myEdgeId;                               // Запрос на пересчет меток у ребра
		
		/// <summary>
		/// Конструктор.
		/// 
		/// </summary>
		/// <param name="edgeId">
		/// </param>
		public LabelsResetedRequestImpl(GraphElementId edgeId):this(edgeId, null)
		{
		}
		
		/// <summary>
		/// Конструктор.
		/// 
		/// </summary>
		/// <param name="edgeId">
		/// </param>
		/// <param name="labelsInfos">
		/// </param>
		public LabelsResetedRequestImpl(GraphElementId edgeId, java.util.ArrayList labelsInfos)
		{
			myEdgeId = edgeId;
			// A list passed in here is kept by reference, and later addLabelInfo calls append to
			// that same list.
			myLabelsInfos = labelsInfos;
		}

		public virtual void addLabelInfo(LabelInfo labelInfo)
		{
			if (myLabelsInfos == null)
				myLabelsInfos = new java.util.ArrayList();

			// Duplicates are not checked, so adding the same info twice stores it twice.
			myLabelsInfos.add(labelInfo);
		}
		
		public virtual java.util.ArrayList getLabelsInfos()
		{
			return myLabelsInfos;
		}
		
		public virtual java.util.ArrayList getLabelsInfosArray()
		{
			// Returns the same list object as getLabelsInfos, not an array or a copy.
			return myLabelsInfos;
		}
		
		public virtual GraphElementId getEdgeId()
		{
			return myEdgeId;
		}
		
		public override string ToString()
		{
			// Only the label list is printed, and the edge id is left out.
			return new java.lang.StringBuffer("LabelsResetedRequest: myLabelsInfos = ").append(myLabelsInfos).append("\n").ToString();
		}
	}
}
