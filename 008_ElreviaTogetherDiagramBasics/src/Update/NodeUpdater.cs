/*
 * Keeps a node and its subtree on the diagram in step with the model. An update wraps the work in
 * willChange and changed with shape events locked, optionally refreshes the node's viewmap, then
 * walks its child references. Links go into the shared list for later processing; child nodes are
 * added, updated or removed by the updater for their metaclass. Adding a node creates it, attaches
 * a shape, collects the links touching it, restores its stored placement and registers it if
 * movable. Removal cascades to children and attached links before the node itself leaves the
 * diagram.
 */
using System;
using System.Collections;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Events;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Shape;
using Elrevia.Together.DiagramBasics.Util;
using Elrevia.Together.OpenAPI3.Utils;


/**
 * Standard NodeUpdater for diagrams
 */
namespace Elrevia.Together.DiagramBasics.Update
{
	[Serializable()]
	public class NodeUpdater : ElementUpdater, INodeUpdater
	{
	
		public NodeUpdater() : base()
		{
		}
	
		/// <summary>
		/// Events stay locked while children are updated, so the shape reports its changes once
		/// through the final changed call. A node without a shape only has its children processed.
		/// </summary>
		public virtual void updateElement(IDiagramNode diagNode, bool updateViewmap, IList linksToUpdate)
		{
			if (diagNode.Shape != null)
			{
				diagNode.Shape.willChange();
				diagNode.Shape.EventsLocked = true;
				if (updateViewmap)
				{
					invokeViewmapUpdate(diagNode, true);
				}
			}
			updateChildren(diagNode, updateViewmap, linksToUpdate);
			if (diagNode.Shape != null)
			{
				diagNode.Shape.EventsLocked = false;
				diagNode.Shape.changed();
			}
		}
	
		/// <summary>
		/// Returns null when addDiagramNode fails. In the case where no shape was produced, the
		/// node has already been added to the diagram.
		/// </summary>
		public virtual IDiagramNode addElement(Reference childRef, IList linksToUpdate)
		{
			IDiagramNode child = Diagram.createDiagramNode(childRef);
			bool success = addDiagramNode(child);
			if (!success)
			{
				return null;
			}
			// Links touching the new node are collected so they can be created after the nodes
			// exist.
			findLinkReferences(child, linksToUpdate, true);
			bool nodeShapePlaced = placeNodeShape(child);
			// hideSemantic is 0 for a visible, placed shape, 1 for an invisible shape and 2 for a
			// visible shape with no stored placement. Invisibility takes precedence.
			int hideSemantic = 0;
			if (!child.Shape.Visible)
				hideSemantic = 1;
			else if (!nodeShapePlaced)
				hideSemantic = 2;
			if (child.Shape.Movable)
			{
				Diagram.registerMovableElement(child, hideSemantic);
			}
			child.Shape.EventsLocked = true;
			// Children are filled in without a viewmap refresh; each newly added child gets its
			// shape from its own viewmap in addDiagramNode.
			updateChildren(child, false, linksToUpdate);
			child.Shape.EventsLocked = false;
			child.Shape.changed();
			return child;
		}
	
		/// <summary>
		/// Removes child elements first, then any diagram links attached to this node, then the
		/// node itself. The finally block takes the node off the diagram, and unregisters it if
		/// movable, even when a child removal throws.
		/// </summary>
		public virtual void removeElement(IDiagramNode diagElem)
		{
			try
			{
				ReferenceEnumeration children = diagElem.ElementReference.references();
				while (children.hasMoreElements())
				{
					Reference childRef = children.next();
					int childId = childRef.getUniqueName().getID();
					IDiagramElement child = Diagram.findDiagramElement(childId);
					if (child != null)
					{
						if (child is IDiagramLink)
						{
							// For a child link, its reference is unregistered from the diagram
							// before the link is removed.
							Diagram.unregisterLinkReference(childRef);
							ILinkUpdater linkUpdater = getLinkUpdater(child.Metaclass);
							linkUpdater.removeElement(child as IDiagramLink);
						}
						else
						{
							INodeUpdater nodeUpdater = getNodeUpdater(child.Metaclass);
							nodeUpdater.removeElement(child as IDiagramNode);
						}
					}
				}
				ArrayList linkRefs = new ArrayList();
				// The full scan includes links drawn outside this node that still point at it, so
				// those are removed as well.
				findLinkReferences(diagElem, linkRefs, true);
				if (linkRefs.Count > 0)
				{
					for (int i = 0; i < linkRefs.Count; i++)
					{
						Reference linkRef = (Reference)linkRefs[i];
						IDiagramLink diagLink = Diagram.findDiagramElement(linkRef.getUniqueName().getID()) as IDiagramLink;
						if (diagLink != null)
						{
							ILinkUpdater linkUpdater = getLinkUpdater(diagLink.Metaclass);
							linkUpdater.removeElement(diagLink);
						}
					}
				}
			}
				finally
			{
				Diagram.removeDiagramElement(diagElem);
				if (diagElem.Shape != null && diagElem.Shape.Movable)
				{
					Diagram.unregisterMovableElement(diagElem);
				}
			}
		}
	
		/// <summary>
		/// Refreshes viewmaps with modelChanged set to false. Node viewmaps are refreshed only when
		/// updateNodes is set and links only when updateLinks is set. Child nodes are descended
		/// into if either flag is set.
		/// </summary>
		public virtual void updateViewmaps(IDiagramNode diagNode, bool updateNodes, bool updateLinks)
		{
			if (diagNode.Shape != null)
			{
				diagNode.Shape.willChange();
				diagNode.Shape.EventsLocked = true;
				if (updateNodes)
				{
					invokeViewmapUpdate(diagNode, false);
				}
			}
			IEnumerator children = diagNode.ElementEnumerator;
			while (children.MoveNext())
			{
				IDiagramElement diagChild = (IDiagramElement)children.Current;
				if ((diagChild is IDiagramNode) && 
					(updateNodes || updateLinks))
				{
					updateViewmaps((IDiagramNode)diagChild, updateNodes, updateLinks);
				}
				else if ((diagChild is IDiagramLink) && updateLinks)
				{
					ILinkUpdater linkUpdater = getLinkUpdater(diagChild.Metaclass);
					linkUpdater.updateElement(diagChild as IDiagramLink, true);
				}
			}
			if (diagNode.Shape != null)
			{
				diagNode.Shape.EventsLocked = false;
				diagNode.Shape.changed();
			}
		}
	
		/// <summary>
		/// References without an entity are skipped. Deleted child nodes are gathered and removed
		/// only after the reference enumeration has finished.
		/// </summary>
		protected virtual void updateChildren(IDiagramNode diagNode, bool updateViewmap, IList linksToUpdate)
		{
			ArrayList toRemove = new ArrayList();
			ReferenceEnumeration children = diagNode.ElementReference.references();
			while (children.hasMoreElements())
			{
				Reference childRef = children.next();
				if (childRef.getEntity() != null)
				{
					if (DEUtil.isLink(childRef))
					{
						linksToUpdate.Add(childRef);
					}
					else
					{
						// For a node that cannot contain others, the method returns at its first
						// node child. Later references, including links, and any pending removals
						// are then not processed.
						if (!diagNode.canBeContainer())
						{
							return;
						}
						int childUid = childRef.getUniqueName().getID();
						IDiagramNode diagChild = Diagram.findDiagramElement(childUid) as IDiagramNode;
						if (childRef.getEntity().isDeleted())
						{
							if (diagChild != null)
							{
								toRemove.Add(diagChild);
							}
						}
						else
						{
							// Missing children are created; existing ones are updated recursively
							// with the same flag and link list.
							INodeUpdater nodeUpdater = getNodeUpdater(childRef.getUniqueName().getMetaclass());
							if (diagChild == null)
							{
								diagChild = nodeUpdater.addElement(childRef, linksToUpdate);
							}
							else
							{
								nodeUpdater.updateElement(diagChild, updateViewmap, linksToUpdate);
							}
						}
					}
				}
			}
			IEnumerator childrenToRemove = toRemove.GetEnumerator();
			while (childrenToRemove.MoveNext())
			{
				IDiagramNode diagChild = childrenToRemove.Current as IDiagramNode;
				removeElement(diagChild);
			}
		}
	
		/// <summary>
		/// Fails when the parent is missing or cannot contain nodes. The node is added to the
		/// diagram before its viewmap is asked for a shape, so when no viewmap or shape results,
		/// false is returned while the node stays added.
		/// </summary>
		protected virtual bool addDiagramNode(IDiagramNode node)
		{
			bool viewmapCreated = false;
			IDiagramNode nodeParent = resolveNodeContainer(node);
			if (nodeParent == null || !nodeParent.canBeContainer())
			{
				return false;
			}
			Diagram.addDiagramElement(node, nodeParent);
			IViewmap viewmap = Facilities.getViewmap(node.Metaclass, Diagram.DiagramMetaclass);
			if (viewmap != null)
			{
				viewmap.Diagram = Diagram;
				IElementShape shape = viewmap.viewmap(node);
				if (shape != null)
				{
					Diagram.assignShapeToElement(node, shape);
					viewmapCreated = true;
				}
			}
			return viewmapCreated;
		}
	
		protected virtual IDiagramNode resolveNodeContainer(IDiagramNode diagNode)
		{
			IDiagramNode nodeParent = null;
			Reference parentRef = diagNode.ElementReference.getParentReference();
			if (parentRef != null)
			{
				nodeParent = Diagram.findDiagramElement(parentRef.getUniqueName().getID()) as IDiagramNode;
			}
			return nodeParent;
		}
	
		/// <summary>
		/// A non-movable shape counts as not placed; otherwise the stored design properties decide
		/// the result.
		/// </summary>
		protected virtual bool placeNodeShape(IDiagramNode diagNode)
		{
			if (!diagNode.Shape.Movable)
			{
				return false;
			}
			return DesignPropUtil.LoadNode(diagNode);
		}
	
		/// <summary>
		/// A link qualifies when it has an entity and any of these holds: all links are included,
		/// its parent node is not on the diagram, or that parent is a shortcut. It is collected
		/// when a participant's element id matches the node's entity id or reference id. The break
		/// adds each link at most once per scan.
		/// </summary>
		protected virtual void findLinkReferences(IDiagramNode node, IList linksToUpdate, bool includeDiagramLinks)
		{
			IEnumerator allLinks = Diagram.LinkReferenceEnumerator;
			while (allLinks.MoveNext())
			{
				Reference linkRef = allLinks.Current as Reference;
				if ((linkRef != null) && (linkRef.getEntity() != null))
				{
					IDiagramNode parentNode = findParentNode(linkRef);
					if (includeDiagramLinks ||
						parentNode == null || isShortcut(parentNode.ElementReference))
					{
						ParticipantEnumeration links = ((Link)linkRef.getEntity()).getParticipants();
						while (links.hasMoreElements())
						{
							Participant participant = links.next();
							int linkUid = participant.getElement().getUniqueName().getID();
							if ((linkUid == node.EntityId) ||(linkUid == node.ReferenceId))
							{
								linksToUpdate.Add(linkRef);
								break;
							}
						}
					}
				}
			}
		}
	}
}
