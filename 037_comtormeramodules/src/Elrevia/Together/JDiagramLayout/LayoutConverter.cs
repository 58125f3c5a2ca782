/*
 * Keeps a layout engine's graph model in step with diagram nodes and links and writes the engine's
 * computed positions and link routes back onto the diagram shapes. Each diagram change (add,
 * reshape, delete, single or in a selected group) is turned into a VertexInfo or EdgeInfo and
 * passed to the layout manager. Any InfoStore it returns is mapped back to diagram elements and
 * applied. Two tables are shared by every method: diagram reference id to layout info, and layout
 * id to diagram element. Both must be filled when an element is first registered and cleared on
 * delete, or later lookups silently skip it.
 */
#region

using System;
using java.util;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.graph.edge;
using com.tormera.modules.nlayout.graph.info;
using com.tormera.modules.nlayout.graph.vertex;
using com.tormera.modules.nlayout.identification;
using com.tormera.modules.nlayout.quality;
using com.tormera.modules.nlayout.uml;
using com.tormera.modules.nlayout;
using Integer = java.lang.Integer;

#endregion

namespace Elrevia.Together.JDiagramLayout
{
	public class LayoutConverter
	{
		/// <summary>
		/// Created for one diagram type in the constructor and used for every graph change and
		/// layout request.
		/// </summary>
		private com.tormera.modules.nlayout.LayoutManager layoutManager;
		/// <summary>
		/// Shared with the layout manager in the constructor, so ids made here for new vertices and
		/// edges come from the same generator the manager uses.
		/// </summary>
		private IdGenerator idGenerator;
		/// <summary>
		/// Maps a diagram element's ReferenceId, boxed as Integer, to its VertexInfo for nodes or
		/// its EdgeInfo for links, so both kinds share one key space.
		/// </summary>
		private Hashtable viIdToIDNode;
		/// <summary>
		/// Reverse table: maps a layout GraphElementId to its diagram element, which is an
		/// IDiagramNode for vertices and an IDiagramLink for edges.
		/// </summary>
		private Hashtable edgeIdToIDLink;
		/// <summary>
		/// Set by the public doLayout and read by the private one, together with printOptions.
		/// </summary>
		private string layoutName;
		private com.tormera.modules.nlayout.@event.PrintOptions printOptions;
		private static bool showProgresBar;
		/// <summary>
		/// The id generator must be created and handed to the layout manager before any vertex or
		/// edge info is made.
		/// </summary>
		public LayoutConverter(DiagramType dt)
		{
			viIdToIDNode = new Hashtable();
			edgeIdToIDLink = new Hashtable();
			layoutManager = LayoutAccess.getLayoutFactoryManager().getLayoutFactory().createLayoutManager(dt, null);
			idGenerator = LayoutAccess.getLayoutFactoryManager().getIdentificationFactory().createIdGenerator();
			layoutManager.setIdGenerator(idGenerator);
		}

		public virtual void nodeAdded(Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramNode node,
			bool avoidOverlapping)
		{
			// A null result means the node is already registered, so nothing is sent to the layout
			// manager.
			VertexInfo vi = createVertexInfo(node, avoidOverlapping);
			if (vi == null)
				return;
			try
			{
				// The manager may move the vertex to avoid overlaps; the position it returns is
				// written to the node. If the manager refuses, the node keeps its place but stays
				// registered in both tables.
				vi = layoutManager.vertexCreated(vi, avoidOverlapping);
				if (vi != null)
				{
					translateVertexInfoToIDNode(vi, node);
				}
			}
			catch (MethodCannotBeApplied)
			{
			}
		}

		public virtual void nodeReshaped(Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramNode node,
			bool avoidOverlapping)
		{
			VertexInfo vi = updateVertexInfo(node);
			try
			{
				// Reshaping can move neighbouring vertices and reroute edges, so the whole
				// returned store is applied, not only this node.
				InfoStore answer = layoutManager.vertexReshaped(vi,
					avoidOverlapping);
				translateInfoStoreToIDElements(answer, edgeIdToIDLink);
			}
			catch (MethodCannotBeApplied)
			{
			}
		}

		public virtual void nodeDeleted(int nodeId)
		{
			// Only node entries are removed here; links attached to the node keep their entries.
			VertexInfo vi =
				(VertexInfo)viIdToIDNode.get(new Integer(nodeId));
			viIdToIDNode.remove(new Integer(nodeId));
			if (vi != null)
			{
				// The reverse table is keyed by layout id, so the id from the looked-up info is
				// needed to clear it.
				edgeIdToIDLink.remove(vi.getId());
				layoutManager.vertexDeleted(vi.getId());
			}
		}

		public virtual void linkCreated(Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramLink link, bool isBodyCalculationRequired)
		{
			EdgeInfo info = createEdgeInfo(link);
			EdgeInfo einfo = null;
			// Null when either end node is not registered, in which case the link is not passed on
			// or redrawn.
			if (info == null)
				return;
			try
			{
				einfo = layoutManager.edgeCreated(info, isBodyCalculationRequired);
			}
			catch (MethodCannotBeApplied)
			{
			}
			// If the manager refuses or returns nothing, the link is redrawn from its own points
			// as captured by createEdgeInfo.
			if (einfo != null)
				info = einfo;
			translateEdgeInfoToIDLink(info, link);
		}

		public virtual System.Drawing.Point[] calculateLink(Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramLink link,
			System.Drawing.Point actPt, int segNo, bool isPoint)
		{
			EdgeInfo ei = updateEdgeInfo(link);
			if (ei == null)
				return null;
			// Asks the manager to predict the link body while a point or segment is being dragged;
			// actPt is the current pointer position and segNo the segment index.
			com.tormera.modules.nlayout.@event.BodyPredictionRequest rq =
				LayoutAccess.getLayoutFactoryManager().getEventFactory().createBodyPredictionRequest(
					ei.getId(), new java.awt.Point(actPt.X, actPt.Y), segNo, isPoint);
			ei = layoutManager.bodyPredictionUtil(rq);
			if (ei == null)
				return null;
			ArrayList body = ei.getBody();
			// One point per segment end plus the start: for 3 segments the result holds the first
			// segment's out point followed by the in points of all 3, 4 points in all.
			System.Drawing.Point[] answer = new System.Drawing.Point[body.size()+1];
			for (int i = 0; i < body.size(); i++)
			{
				EdgeSegmentLine esl = (EdgeSegmentLine)body.get(i);
				if (i == 0)
				{
					java.awt.Point jp1 = esl.getOutPoint();
					answer[i] = new System.Drawing.Point(jp1.x, jp1.y);
				}
				java.awt.Point jp2 = esl.getInPoint();
				answer[i+1] = new System.Drawing.Point(jp2.x, jp2.y);
			}
			return answer;
		}

		public virtual void linkReshaped(Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramLink link)
		{
			EdgeInfo info = updateEdgeInfo(link);
			translateEdgeInfoToIDLink(info, link);
		}

		public virtual void linkDeleted(int linkId)
		{
			// Link infos live in the same reference-id table as vertex infos, so the link is found
			// there.
			EdgeInfo info =
				(EdgeInfo)viIdToIDNode.get(new Integer(linkId));
			if (info != null)
			{
				layoutManager.edgeDeleted(info.getId());
				edgeIdToIDLink.remove(info.getId());
			}
			viIdToIDNode.remove(new Integer(linkId));
		}
		public virtual void selectedGroupCreated(System.Collections.IEnumerator createdElements,
			bool avoidNodeOverlapping, bool recalculateLinkBody)
		{
			// Passing true makes createInfoStore register each element; nodes already registered
			// are left out of the store.
			InfoStore info = createInfoStore(createdElements, true);
			info = layoutManager.selectedGroupCreated(info,
				avoidNodeOverlapping, recalculateLinkBody);
			translateInfoStoreToIDElements(info, edgeIdToIDLink);
		}

		public virtual void selectedGroupReshaped(System.Collections.IEnumerator reshapedElements, bool avoidNodeOverlapping, bool recalculateLinkBody)
		{
			InfoStore info = createInfoStore(reshapedElements, false);
			info = layoutManager.selectedGroupReshaped(info, avoidNodeOverlapping, recalculateLinkBody);
			translateInfoStoreToIDElements(info, edgeIdToIDLink);
		}

		public virtual void selectedGroupDeleted(System.Collections.IEnumerator deletedElements)
		{
			// Layout ids are collected first so the manager receives a single deletion call for
			// the whole group.
			ArrayList ids = new ArrayList();
			while (deletedElements.MoveNext())
			{
				Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramElement elFromMetaPlugin = (Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramElement)deletedElements.Current;
				GraphElementInfo info = (GraphElementInfo)
					viIdToIDNode.get(new Integer(elFromMetaPlugin.ReferenceId));
				if (info != null)
					ids.add(info.getId());
				// Both tables are cleared for every deleted element that is found, whether node or
				// link.
				if (elFromMetaPlugin != null)
					viIdToIDNode.remove(new Integer(elFromMetaPlugin.ReferenceId));
				if (info != null)
					edgeIdToIDLink.remove(info.getId());
			}
			layoutManager.selectedGroupDeleted(ids);
		}

		public virtual void selectedGroupUpdated(System.Collections.IEnumerator updatedElements)
		{
			// Unlike the reshape and create calls, the manager's answer is not applied back to the
			// diagram.
			InfoStore info = createInfoStore(updatedElements, false);
			layoutManager.selectedGroupUpdated(info);
		}

		public virtual void doLayout(com.tormera.modules.nlayout.@event.PrintOptions po, String algName)
		{
			// Stored in fields because the private doLayout takes no parameters and reads them
			// from there.
			printOptions = po;
			layoutName = algName;
			doLayout();
		}
		private void doLayout()
		{
			com.tormera.modules.nlayout.@event.LayoutRequest request =
				LayoutAccess.getLayoutFactoryManager().getEventFactory().createLayoutRequest();
			request.setPrintOptions(printOptions);
			request.setAlgorithmName(layoutName);
			com.tormera.modules.nlayout.@event.LayoutResponse response = layoutManager.doLayout(request);
			// Every vertex and edge from the response is copied into one store so the common
			// translation step can apply them all.
			InfoStore store = LayoutAccess.getLayoutFactoryManager().getGraphElementFactory().createInfoStore();
			java.util.Iterator it = response.getVerticesInfos();
			while (it.hasNext())
			{
				VertexInfo vi = (VertexInfo)it.next();
				store.addVertexInfo(vi);
			}
			java.util.Iterator itLines = response.getEdgesInfos();
			while (itLines.hasNext())
			{
				EdgeInfo li = (EdgeInfo)itLines.next();
				store.addEdgeInfo(li);
			}
			translateInfoStoreToIDElements(store, edgeIdToIDLink);

			showProgresBar = false;
		}
		public virtual void setLinkRepresentation(sbyte linkRepresentation)
		{
			layoutManager.setEdgeRepresentation(linkRepresentation);
		}
		public virtual System.Collections.IEnumerator getAlgorithmsNames()
		{
			// Copies the Java list into a .NET ArrayList so callers can enumerate it without the
			// Java collection types.
			List algs = layoutManager.getAlgorithmsNames();
			System.Collections.ArrayList algsNames = new System.Collections.ArrayList();
			for (int i = 0; i < algs.size(); i++)
			{
				String alg = (String)algs.get(i);
				algsNames.Add(alg);
			}
			return algsNames.GetEnumerator();
		}
		/// <summary>
		/// Elements whose layout id has no entry in the container are skipped; every caller passes
		/// the layout-id-to-element table.
		/// </summary>
		private void translateInfoStoreToIDElements(InfoStore store, Hashtable container)
		{
			java.util.Iterator vis = store.getVerticesInfos();
			if (vis != null)
			{
				while (vis.hasNext())
				{
					VertexInfo vi = (VertexInfo)vis.next();
					Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramNode ID = (Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramNode)container.get(vi.getId());
					if (ID != null)
					{
						translateVertexInfoToIDNode(vi, ID);
					}
				}
			}
			java.util.Iterator eis = store.getEdgesInfos();
			if (eis != null)
			{
				while (eis.hasNext())
				{
					EdgeInfo ei = (EdgeInfo)eis.next();
					Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramLink IDL = (Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramLink)container.get(ei.getId());
					if (IDL != null)
					{
						translateEdgeInfoToIDLink(ei, IDL);
					}
				}
			}
		}
		private void translateVertexInfoToIDNode(VertexInfo vi, Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramNode ID)
		{
			// Only the location is written back; the size reported by the layout is not applied.
			ID.NodeShape.Location = new System.Drawing.Point(vi.getX(), vi.getY());
		}
		private void translateEdgeInfoToIDLink(EdgeInfo ei, Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramLink IDL)
		{
			if (ei == null)
				return;
			// Points are rebuilt inside willChange and changed with events locked, so listeners
			// see one change instead of one per point.
			Elrevia.Together.OpenAPI3.Diagram.Shape.ILinkShape lV = IDL.LinkShape;
			ArrayList points = ei.getBody();
			if (points != null)
			{
				lV.willChange();
				lV.EventsLocked = true;
				lV.removePoints();
				// The route's ends come from the first segment's out point and the last segment's
				// in point.
				java.awt.Point ptSrc = ((EdgeSegmentLine)points.get(0)).getOutPoint();
				java.awt.Point ptEnd = ((EdgeSegmentLine)points.get(points.size() - 1)).getInPoint();
				lV.SourcePoint = new System.Drawing.Point(ptSrc.x, ptSrc.y);
				lV.DestinationPoint = new System.Drawing.Point(ptEnd.x, ptEnd.y);
				// Inserting at index 1 while walking backwards puts the bends in forward order:
				// for segments s0, s1, s2 the shape becomes source, s1 out, s2 out, destination.
				for (int i = points.size()-1; i >= 1; i--)
				{
					EdgeSegmentLine esl = (EdgeSegmentLine)points.get(i);
					java.awt.Point pt = esl.getOutPoint();
					lV.insertPointAt(new System.Drawing.Point(pt.x, pt.y), 1);
				}
				lV.EventsLocked = false;
				lV.changed();
			}
		}
		private VertexInfo createVertexInfo(Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramNode ID,
			bool avoidOverlapping)
		{
			// Returning null here stops nodeAdded and createInfoStore from registering the same
			// node twice.
			if (viIdToIDNode.containsKey(new Integer(ID.ReferenceId)))
				return null;
			System.Drawing.Rectangle vs = ID.NodeShape.LinkAttachBox;
			Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramNode parent = ID.ContainerHolder;
			GraphElementId parentId = null;
			// Only a parent that has its own container is linked as a parent vertex; a top-level
			// parent is not.
			if (parent.ContainerHolder != null)
			{
				VertexInfo parentVertexInfo =
					(VertexInfo)viIdToIDNode.get(
						new Integer(parent.ReferenceId));
				if (parentVertexInfo != null)
				{
					parentId = parentVertexInfo.getId();
				}
				else
				{
					// An unregistered parent is added first, recursively up the chain, so the
					// child can reference its layout id.
					nodeAdded(parent, avoidOverlapping);
					parentVertexInfo = (VertexInfo)viIdToIDNode.get(
						new Integer(parent.ReferenceId));
					if (parentVertexInfo != null)
					{
						parentId = parentVertexInfo.getId();
					}
				}
			}
			VertexInfo info = LayoutAccess.getLayoutFactoryManager().getGraphElementFactory().createVertexInfo(idGenerator.getWhiteId());
			if (parentId != null)
				info.setParentId(parentId);
			info.setPosition(vs.X, vs.Y);
			info.setSize(vs.Width, vs.Height);
			// Both tables are filled before returning so later lookups by reference id or layout
			// id succeed.
			viIdToIDNode.put(new Integer(ID.ReferenceId), info);
			edgeIdToIDLink.put(info.getId(), ID);
			return info;
		}
		private VertexInfo updateVertexInfo(Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramNode ID)
		{
			// Returns null for an unregistered node; otherwise refreshes the existing info in
			// place with the shape's current box.
			System.Drawing.Rectangle vs = ID.NodeShape.LinkAttachBox;
			VertexInfo info = (VertexInfo)
					viIdToIDNode.get(new Integer(ID.ReferenceId));
			if (info != null)
			{
				info.setPosition(vs.X, vs.Y);
				info.setSize(vs.Width, vs.Height);
			}
			return info;
		}
		private EdgeInfo createEdgeInfo(Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramLink IDL)
		{
			Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramElement src = IDL.Source;
			Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramElement end = IDL.Destination;
			EdgeInfo info = LayoutAccess.getLayoutFactoryManager().getGraphElementFactory().createEdgeInfo(idGenerator.getWhiteId());
			VertexInfo srcInfo =
				(VertexInfo)viIdToIDNode.get(new Integer(src.ReferenceId));
			VertexInfo endInfo =
				(VertexInfo)viIdToIDNode.get(new Integer(end.ReferenceId));
			if (srcInfo == null || endInfo == null)
				return null;
			info.setStartElementId(srcInfo.getId());
			info.setEndElementId(endInfo.getId());
			// Generalization and implementation links are marked hierarchical for the layout
			// engine.
			if (Elrevia.Together.OpenAPI3.Model.Elements.Metaclass.IsGeneralization(IDL.Metaclass) ||
				Elrevia.Together.OpenAPI3.Model.Elements.Metaclass.IsImplementation(IDL.Metaclass))
			{
				info.setHierarchical(true);
			}
			ArrayList body = new ArrayList();
			// Each pair of consecutive shape points becomes one segment: a shape with 4 points
			// yields 3 segments.
			for (int i = 1; i < IDL.LinkShape.pointCount(); i++)
			{
				System.Drawing.Point jp1 = IDL.LinkShape.getPointAt(i - 1);
				System.Drawing.Point jp2 = IDL.LinkShape.getPointAt(i);
				java.awt.Point p1 = new java.awt.Point(jp1.X, jp1.Y);
				java.awt.Point p2 = new java.awt.Point(jp2.X, jp2.Y);
				EdgeSegmentLine esg = LayoutAccess.getLayoutFactoryManager().getGraphElementFactory().createEdgeSegmentLine(p1, p2);
				body.add(esg);
			}
			info.setBody(body);
			viIdToIDNode.put(new Integer(IDL.ReferenceId), info);
			edgeIdToIDLink.put(info.getId(), IDL);
			return info;
		}
		private EdgeInfo updateEdgeInfo(Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramLink IDL)
		{
			// Returns null for an unregistered link; otherwise replaces the stored body with
			// segments rebuilt from the link's current points.
			EdgeInfo info =
				(EdgeInfo)viIdToIDNode.get(new Integer(IDL.ReferenceId));
			if (info == null)
				return null;
			ArrayList body = new ArrayList();
			for (int i = 1; i < IDL.LinkShape.pointCount(); i++)
			{
				System.Drawing.Point jp1 = IDL.LinkShape.getPointAt(i - 1);
				System.Drawing.Point jp2 = IDL.LinkShape.getPointAt(i);
				java.awt.Point p1 = new java.awt.Point(jp1.X, jp1.Y);
				java.awt.Point p2 = new java.awt.Point(jp2.X, jp2.Y);
				EdgeSegmentLine esg = LayoutAccess.getLayoutFactoryManager().getGraphElementFactory().createEdgeSegmentLine(p1, p2);
				body.add(esg);
			}
			info.setBody(body);
			return info;
		}
		/// <summary>
		/// Builds one store from a mixed sequence of nodes and links; isCreating chooses between
		/// registering new infos and refreshing existing ones.
		/// </summary>
		private InfoStore createInfoStore(System.Collections.IEnumerator enm, bool isCreating)
		{
			InfoStore res = LayoutAccess.getLayoutFactoryManager().getGraphElementFactory().createInfoStore();
			while (enm.MoveNext())
			{
				if (enm.Current is Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramNode)
				{
					Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramNode ID = (Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramNode)enm.Current;
					VertexInfo vi = null;
					if (isCreating)
					{
						// Creation here always asks for overlap avoidance when a missing parent
						// has to be added.
						vi = createVertexInfo(ID, true);
					}
					else
					{
						vi = updateVertexInfo(ID);
					}
					if (vi != null)
					{
						res.addVertexInfo(vi);
					}
				}
				else
				{
					// Any element that is not a node is treated as a link.
					Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramLink IDL = (Elrevia.Together.OpenAPI3.Diagram.Element.IDiagramLink)enm.Current;
					EdgeInfo info = null;
					if (isCreating)
					{
						info = createEdgeInfo(IDL);
					}
					else
					{
						info = updateEdgeInfo(IDL);
					}
					if (info != null)
					{
						res.addEdgeInfo(info);
					}
				}
			}
			return res;
		}
        public static void showProgressDialog()
        {
        }

        public static void hideProgressDialog()
        {
        }


	}
}
