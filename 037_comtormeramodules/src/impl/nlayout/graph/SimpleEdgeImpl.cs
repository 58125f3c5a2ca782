/*
 * Implements a two-ended graph edge that keeps its routed body in step with its end vertices and
 * with the semi-edges attached to it. Body changes go through updateBody, calculateDefaultBody,
 * updateEnds, bend, movePoint and translation. When these change geometry they finish by calling
 * updateAllIncidentSemiEdges, which runs IncidentSemiEdgesUpdater over the parent graph's
 * semi-edges for this edge id. The code in myRepresentation selects the linear or orthogonal
 * helper that builds and checks bodies. A hierarchical flag, true from the constructor, travels
 * through getInfo, scanInfo and copies.
 */
using System;
using java.util;
using com.tormera.modules.impl.nlayout.graph.edge;
using com.tormera.modules.impl.nlayout.graph.processor;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.graph.edge;
using com.tormera.modules.nlayout.graph.info;
using com.tormera.modules.nlayout.identification;
namespace com.tormera.modules.impl.nlayout.graph
{
	
	public class SimpleEdgeImpl:EdgeImpl, SimpleEdge
	{
		/// <summary>
		/// The spanning-forest code reads this through isHierarchical to decide which incident
		/// edges it follows first.
		/// </summary>
		private bool isHierarchical_Renamed;
		public SimpleEdgeImpl(GraphElementId id, Vertex startVertex, Vertex endVertex):this(id, startVertex, endVertex, null)
		{
		}
		public SimpleEdgeImpl(GraphElementId id, Vertex startVertex, Vertex endVertex, ArrayList body):base(id, startVertex, endVertex, body)
		{
			isHierarchical_Renamed = true;
			// Both ends start with fresh attach permissions, and copies replace these with copies
			// of the source's permissions.
			myStartAttachPermission = new BoxAttachPermissionImpl();
			myEndAttachPermission = new BoxAttachPermissionImpl();
		}
		virtual public Vertex getStartVertex()
		{
			return (Vertex) myStart;
		}
		virtual public Vertex getEndVertex()
		{
			return (Vertex) myEnd;
		}
		public override EdgeInfo getInfo()
		{
			EdgeInfo result = base.getInfo();
			result.setHierarchical(isHierarchical());
			return result;
		}
		public override void  scanInfo(EdgeInfo info)
		{
			base.scanInfo(info);
			setHierarchical(info.getHierarchical());
		}
		virtual public bool isHierarchical()
		{
			return isHierarchical_Renamed;
		}
		virtual public void  setHierarchical(bool isHierarchical)
		{
			this.isHierarchical_Renamed = isHierarchical;
		}
		public override GraphElement getCopy()
		{
			// The copy keeps the same end vertices, while getCopyWithVertices lets a caller bind a
			// copy to other vertices.
			return getCopyWithVertices(getStartVertex(), getEndVertex());
		}
		public virtual SimpleEdgeImpl getCopyWithVertices(Vertex newStart, Vertex newEnd)
		{
			// The copy takes this edge's id object itself, while the body goes through
			// getStructureCopy; a null body stays null.
			SimpleEdgeImpl result = new SimpleEdgeImpl(getId(), newStart, newEnd, (myBody != null)?myBody.getStructureCopy():null);
			
			result.setDirection(getDirection());
			result.setDirected(isDirected());
			result.setHierarchical(isHierarchical());
			result.setStartAttachPermission(myStartAttachPermission.getCopy());
			result.setEndAttachPermission(myEndAttachPermission.getCopy());
			result.setRepresentation(myRepresentation);
			result.setData(getData());
			result.scanLabels(getLabelsInfos());
			
			return result;
		}
		public override EdgeRepresentation getEdgeRepresentationUtil()
		{
			// Code 1 picks the linear helper and 2 the orthogonal one. Any other value yields
			// null, which makes updateEnds return at once and leaves a non-loop body unrebuilt in
			// calculateDefaultBody.
			switch (myRepresentation)
			{
				
				case 1: 
					return EdgeRepresentationManager.getLinearEdgeRepresentationUtil();
				
				case 2: 
					return EdgeRepresentationManager.getOrthogonalEdgeRepresentationUtil();
				
				default: 
					return null;
				
			}
		}
		public override void  updateEnds()
		{
			EdgeRepresentation util = getEdgeRepresentationUtil();
			if (util == null)
			{
				return ;
			}
			// A missing body, or one with fewer core segments than the helper's default (for
			// example 1 against a default of 3), is rebuilt from scratch rather than patched end
			// by end.
			if (myBody == null || myBody.getCoreSegmentsAmount() < util.getDefaultCoreSegmentsAmount())
			{
				calculateDefaultBody();
				return ;
			}
			// Loops are never patched end by end; they get the default body every time.
			if (isLoop())
			{
				calculateDefaultBody();
				return ;
			}
			updateEnds(false);
		}
		/// <summary>
		/// Re-attaches only the ends whose body segment is not attached, and notifies semi-edges
		/// only when at least one end was redone. The flag is passed unchanged to
		/// updateOneEndQuietly.
		/// </summary>
		public virtual void  updateEnds(bool sceletonIsSeparated)
		{
			bool somethingChanged = false;
			if (!startBodySegmentIsAttached(myBody))
			{
				EdgeRepresentationAuxiliaryUtils.updateOneEndQuietly(this, true, sceletonIsSeparated);
				somethingChanged = true;
			}
			if (!endBodySegmentIsAttached(myBody))
			{
				EdgeRepresentationAuxiliaryUtils.updateOneEndQuietly(this, false, sceletonIsSeparated);
				somethingChanged = true;
			}

			
            if (somethingChanged)
			{
				updateAllIncidentSemiEdges();
			}
		}

		public override void  updateStart()
		{
			// Unlike updateEnds, this redoes the start unconditionally and always notifies
			// semi-edges; updateEnd does the same for the other end.
			EdgeRepresentationAuxiliaryUtils.updateOneEndQuietly(this, true, false);
			updateAllIncidentSemiEdges();
		}
		public override void  updateEnd()
		{
			EdgeRepresentationAuxiliaryUtils.updateOneEndQuietly(this, false, false);
			updateAllIncidentSemiEdges();
		}
		public override void  updateBody(ArrayList newBody)
		{
			setBody(newBody);
			// The template is captured before separateSceleton runs and reapplied through
			// completeBody at the end, whichever branch handled the body.
			ArrayList bodyTemplate = (myBody != null)?myBody.getTemplate():null;
			if (myBody != null)
			{
				myBody.separateSceleton();
			}
			if (myBody == null)
			{
				calculateDefaultBody();
			}
			else
			{
				// A logically invalid body is first repaired through updateEnds, which may swap in
				// a default body; the helper then validates the skeleton in either case.
				if (!bodyIsValidLogically())
				{
					updateEnds();
				}
				EdgeRepresentation util = getEdgeRepresentationUtil();
				if (util != null)
				{
					util.validateSceleton(this);
				}
			}
			if (bodyTemplate != null)
			{
				myBody.completeBody(bodyTemplate);
			}
			positionLabels();
			updateAllIncidentSemiEdges();
		}
		public override void  calculateDefaultBody()
		{
			ArrayList bodyTemplate = (myBody != null)?myBody.getTemplate():null;
			if (myBody != null)
			{
				myBody.separateSceleton();
			}
			if (isLoop())
			{
				// Loops always use the orthogonal helper, whatever myRepresentation holds.
				ArrayList newBody = EdgeRepresentationManager.getOrthogonalEdgeRepresentationUtil().calculateDefaultBodyForLoop(this);
				setBody(newBody);
			}
			else
			{
				EdgeRepresentation util = getEdgeRepresentationUtil();
				if (util != null)
				{
					util.calculateDefaultBody(this);
				}
			}
			// myBody stays null when a non-loop line has no body and no util, so completion is
			// skipped then.
			if (myBody != null)
			{
				myBody.completeBody(bodyTemplate);
			}
			positionLabels();
			updateAllIncidentSemiEdges();
		}
		public override bool bend(java.awt.Point bendPoint, int segmentNo)
		{
			// Semi-edges are refreshed only when the base class reports that the bend took effect;
			// movePoint follows the same rule.
			bool result = base.bend(bendPoint, segmentNo);
			if (result)
			{
				updateAllIncidentSemiEdges();
			}
			return result;
		}
		public override bool movePoint(java.awt.Point actionPoint, int movedElementNo)
		{
			bool result = base.movePoint(actionPoint, movedElementNo);
			if (result)
			{
				updateAllIncidentSemiEdges();
			}
			return result;
		}
		public override void applyParallelTranslation(java.awt.Point moveVector)
		{
			// A null vector is ignored, and an edge without a body has nothing to move, so its
			// labels and semi-edges are left alone as well.
			if (moveVector == null)
			{
				return ;
			}
			if (myBody != null)
			{
				myBody.applyParallelTranslation(moveVector);
				positionLabels();
				updateAllIncidentSemiEdges();
			}
		}
		virtual public void  updateAllIncidentSemiEdges()
		{
			Graph parent = getParentGraph();
			// An edge that is not in a graph has no semi-edges to update.
			if (parent == null)
			{
				return ;
			}
			SequenceProcessor processor = new IncidentSemiEdgesUpdater(this, parent);
			GraphElementProcessorUser.process(processor);
		}
		public override System.String ToString()
		{
			return "(SimpleEdge)" + base.ToString() + ";\n\tisHierarchical = " + (isHierarchical_Renamed ? "true" : "false") + ";\n" + "]";
		}
		public override void paint(java.awt.Graphics g)
		{
			if (g == null)
			{
				return ;
			}
			base.paint(g);
			//region Paint labels.
			Iterator it = getLabelsIterator();
			if (it != null)
			{
				
				while (it.hasNext())
				{
					// Null entries are skipped, and each label is drawn after the base edge, so
					// labels paint over it.
					Label label = (Label) it.next();
					if (label != null)
					{
						((LabelImpl) label).paint(g);
					}
				}
			}

		    //endregion Paint labels.
		}

		/// <summary>
		/// Visits each semi-edge that the parent graph lists for this edge id and calls updateEnd
		/// on it. The elements are cast to SemiEdgeImpl, so the graph must return that type; a null
		/// list gives a null iterator.
		/// </summary>
		public class IncidentSemiEdgesUpdater:SequenceProcessor
		{
			private SimpleEdgeImpl edge;
			public readonly Graph graph;
			public IncidentSemiEdgesUpdater(SimpleEdgeImpl edge, Graph graph)
			{
				this.edge = edge;
				this.graph = graph;
			}
			public override void  doAction(GraphElement graphElement)
			{
				((SemiEdgeImpl) graphElement).updateEnd();
			}
			public override Iterator elements()
			{
				ArrayList semiEdges = graph.getIncidentSemiEdges(edge.getId());
				return (semiEdges != null)?semiEdges.iterator():null;
			}
		}
	}
}
