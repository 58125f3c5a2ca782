/*
 * Holds the layout data for one edge: the ids of its start and end elements, a body list, label
 * infos, a hierarchical flag, an attach permission for each end and a small representation code.
 * Every constructor chains into the five-argument one, which hands the id to the base class and
 * then sets the edge-specific defaults. The label list is created only on demand by addLabelInfo,
 * so the label getters can return null for an edge without labels. ToString builds a multi-line
 * description and uses valueOf so that unset parts print as "null" instead of throwing.
 */
using System;
using java.util;
using com.ms.vjsharp.cor;
using com.tormera.modules.impl.nlayout.graph.edge;
using com.tormera.modules.nlayout.graph.edge;
using com.tormera.modules.nlayout.graph.info;
using com.tormera.modules.nlayout.identification;

namespace com.tormera.modules.impl.nlayout.graph.info
{
	[JavaInterfaces("1;com/tormera/modules/nlayout/graph/info/EdgeInfo;")]
	public class EdgeInfoImpl : GraphElementInfoImpl, EdgeInfo
	{
		private GraphElementId myStartElementId;
		private GraphElementId myEndElementId;
		/// <summary>
		/// Stored by reference as given to setBody or the constructor, so later changes to the
		/// caller's list show up in this edge's body; it is null when the one-argument constructor
		/// was used.
		/// </summary>
		private ArrayList myBody;
		/// <summary>
		/// Stays null until addLabelInfo runs or setLabelsInfos supplies a list.
		/// </summary>
		private ArrayList myLabelsInfos;
		private bool myIsLineHierarchical;
		private BoxAttachPermission myStartAttachPermission;
		private BoxAttachPermission myEndAttachPermission;
		/// <summary>
		/// A code that ToString resolves through
		/// EdgeRepresentationManager.getEdgeRepresentationUtil; the constructors start it at 1.
		/// </summary>
		private sbyte myEdgeRepresentation;
		
		public virtual GraphElementId getStartElementId()
		{
			return myStartElementId;
		}
		public virtual void  setStartElementId(GraphElementId startElementId)
		{
			myStartElementId = startElementId;
		}
		public virtual GraphElementId getEndElementId()
		{
			return myEndElementId;
		}
		public virtual void  setEndElementId(GraphElementId endElementId)
		{
			myEndElementId = endElementId;
		}
		public virtual ArrayList getBody()
		{
			return myBody;
		}
		public virtual void  setBody(ArrayList body)
		{
			myBody = body;
		}
		public virtual BoxAttachPermission getStartAttachPermission()
		{
			return myStartAttachPermission;
		}
		public virtual BoxAttachPermission getEndAttachPermission()
		{
			return myEndAttachPermission;
		}
		public virtual void  setStartAttachPermission(BoxAttachPermission permission)
		{
			myStartAttachPermission = permission;
		}
		public virtual void  setEndAttachPermission(BoxAttachPermission permission)
		{
			myEndAttachPermission = permission;
		}
		/// <summary>
		/// Appends without checking for duplicates, so the same label info added twice appears
		/// twice.
		/// </summary>
		public virtual void  addLabelInfo(LabelInfo labelInfo)
		{
			if (myLabelsInfos == null)
				myLabelsInfos = new ArrayList();
			myLabelsInfos.add(labelInfo);
		}
		public virtual ArrayList getLabelsInfos()
		{
			return myLabelsInfos;
		}
		/// <summary>
		/// Replaces the whole list; passing null returns the edge to the no-labels state, and the
		/// next addLabelInfo then starts a fresh list.
		/// </summary>
		public virtual void  setLabelsInfos(ArrayList labelInfos)
		{
			myLabelsInfos = labelInfos;
		}
		/// <summary>
		/// Returns null instead of an empty iterator when no list exists, so callers must check it
		/// before calling hasNext.
		/// </summary>
		public virtual Iterator getLabelsInfosIterator()
		{
			return (myLabelsInfos != null)?myLabelsInfos.iterator():null;
		}
		public virtual void  setHierarchical(bool b)
		{
			myIsLineHierarchical = b;
		}
		public virtual bool getHierarchical()
		{
			return myIsLineHierarchical;
		}
		public virtual void  setEdgeRepresentation(sbyte edgeRepresentation)
		{
			myEdgeRepresentation = edgeRepresentation;
		}
		public virtual sbyte getEdgeRepresentation()
		{
			return myEdgeRepresentation;
		}
		/// <summary>
		/// The representation entry passes the stored code through EdgeRepresentationManager and
		/// prints "null" if that lookup returns null; the body and the labels print in their lists'
		/// own string form.
		/// </summary>
		public override System.String ToString()
		{
			return "EdgeInfo = [" + "id = " + valueOf(myId) + "; " + "hirarchical = " + (myIsLineHierarchical ? "true" : "false") + "; " + "startId = " + valueOf(myStartElementId) + "; " + "endId = " + valueOf(myEndElementId) + "\n" + "; body = \n" + valueOf(myBody) + "\n" + "; representation = " + valueOf(EdgeRepresentationManager.getEdgeRepresentationUtil(myEdgeRepresentation)) + "\n" + "; myLabelsInfos = \n" + valueOf(myLabelsInfos) + "]\n";
		}
		
		/// <summary>
		/// A null-safe string conversion, which lets ToString print ids and lists that were never
		/// set.
		/// </summary>
		private static System.String valueOf(System.Object value)
		{
			return (value != null) ? value.ToString() : "null";
		}
		
		/// <summary>
		/// Only the id is known: start, end and body are null, and the edge is not synchronized.
		/// </summary>
		public EdgeInfoImpl(GraphElementId edgeId):this(edgeId, (GraphElementId) null, (GraphElementId) null, (ArrayList) null, false)
		{
		}
		
		public EdgeInfoImpl(GraphElementId edgeId, GraphElementId startElementId, GraphElementId endElementId, ArrayList body):this(edgeId, startElementId, endElementId, body, false)
		{
		}
		
		/// <summary>
		/// The base constructor stores the id and marks the edge as controlled by layout; this body
		/// then sets hierarchical to false, clears both attach permissions, sets the representation
		/// code to 1 and applies the synchronized flag.
		/// </summary>
		public EdgeInfoImpl(GraphElementId edgeId, GraphElementId startElementId, GraphElementId endElementId, ArrayList body, bool isSynchronized):base(edgeId)
		{
			myIsLineHierarchical = false;
			myStartAttachPermission = null;
			myEndAttachPermission = null;
			myEdgeRepresentation = 1;
			myIsSynchronized = isSynchronized;
			myStartElementId = startElementId;
			myEndElementId = endElementId;
			myBody = body;
		}
	}
}
