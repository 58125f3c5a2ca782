/*
 * Brings the diagram in line with the model, either by rebuilding everything from the root node or
 * by applying the model's recorded delta of deleted, new and changed elements. Node and link work
 * is handed to updaters looked up per metaclass. Links are gathered into a duplicate-free list and
 * processed only after the nodes they attach to. Each phase ends with a virtual after-hook that
 * subclasses can override; most hooks are empty here. New nodes get their size and colors stored
 * as properties, and the first new node is selected and shown.
 */
using System;
using System.Drawing;
using System.Collections;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Events;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Utils;
using Elrevia.Together.DiagramBasics.Util;
using Elrevia.Together.DiagramBasics.Shape;

namespace Elrevia.Together.DiagramBasics.Update
{
	[Serializable()]
	public class DiagramUpdater : NodeUpdater, IDiagramUpdater
	{
		/// <summary>
		/// List of link references that ignores duplicates, so a link reached from several nodes is
		/// processed only once.
		/// </summary>
		private class LinkReferenceArray : System.Collections.ArrayList
		{
			internal LinkReferenceArray() : base()
			{
			}
            
			public override int Add(object valueToAdd)
			{
				// Contains compares with Equals, so adding the same reference a second time
				// returns -1 and leaves the list unchanged.
				if (!this.Contains(valueToAdd))
					return base.Add(valueToAdd);
				return -1;
			}

		}

		public DiagramUpdater() : base()
		{
		}
	
		/// <summary>
		/// Rebuilds everything without refreshing viewmaps and flags the run as total, so
		/// updateLinks does not fire afterAddNewLink. afterTotalUpdate runs only on this path.
		/// </summary>
		public virtual void updateTotal()
		{
			updateTotal(false, true);
			afterTotalUpdate();
		}
	
		
		/// <summary>
		/// Applies the delta in the order deletions, additions, changes. Links found in the
		/// addition and change phases are held back until every node of that phase has been
		/// handled.
		/// </summary>
		public virtual void updateByDelta()
		{
			ModelDelta modelDelta = ModelAccess.getInstance().getModelDelta();
			// When the model asks for a total update, the rebuild also refreshes viewmaps but is
			// flagged non-total, so afterAddNewLink fires for new links. Neither afterTotalUpdate
			// nor afterDeltaUpdate runs in this case.
			if (modelDelta.isTotalUpdateRequired())
			{
				updateTotal(true, false);
				return ;
			}
			Model model = ModelAccess.getInstance().getModel();
			LinkReferenceArray linksToUpdate = new LinkReferenceArray();
			// Deleted elements
			IdEnumeration deletedElements = modelDelta.getDeletedElements();
			while (deletedElements.hasMoreElements())
			{
				int deletedId = deletedElements.next();
				// Null means the element already disappeared along with a container removed
				// earlier in this loop.
				IDiagramElement diagElem = Diagram.findDiagramElement(deletedId);
				// If the diagram element is not yet deleted because of their container removal
				if (diagElem != null)
				{
					// Links and nodes are removed by the updater registered for the element's
					// metaclass.
					if (diagElem is IDiagramLink)
					{
						ILinkUpdater linkUpdater = getLinkUpdater(diagElem.Metaclass);
						linkUpdater.removeElement(diagElem as IDiagramLink);
					}
					else
					{
						INodeUpdater nodeUpdater = getNodeUpdater(diagElem.Metaclass);
						nodeUpdater.removeElement(diagElem as IDiagramNode);
					}
				}
			}
			// New elements
			System.Collections.ArrayList newNodes = new System.Collections.ArrayList();
			IdEnumeration newIds = modelDelta.getNewElements();
			while (newIds.hasMoreElements())
			{
				int newId = newIds.next();
				Element newElem = model.findElement(newId);
				// Only single references are placed; reference collections and non-reference
				// elements are skipped.
				if ((newElem is Reference) && !(newElem is ReferenceCollection))
				{
					Reference newRef = newElem as Reference;
					// Modeler may delete the element again, before Diagram get time to update
					if (findParentNode(newRef) != null && Diagram.findDiagramElement(
						newRef.getUniqueName().getID()) == null)
					{
						// New links are only collected here. They are created in updateLinks once
						// all new nodes exist, so their endpoints can be found.
						if (DEUtil.isLink(newRef))
						{
							linksToUpdate.Add(newRef);
						}
						else
						{
							INodeUpdater nodeUpdater = getNodeUpdater(newRef.getUniqueName().getMetaclass());
							nodeUpdater.Diagram = Diagram;
							// addElement may also append links that touch the new node to
							// linksToUpdate. It returns null when the node has no container or
							// gets no shape, and such nodes get no hook.
							IDiagramNode newDiagNode = nodeUpdater.addElement(newRef, linksToUpdate);
							if (newDiagNode != null)
							{
								newNodes.Add(newDiagNode);
								afterAddNewNode(newDiagNode);
							}
						}
					}
				}
			}
			// Creates the collected links, then empties the list so the change phase starts fresh.
			updateLinks(linksToUpdate, false);
			linksToUpdate.Clear();
			afterAddNewElements(newNodes);
			linksToUpdate.Clear();
			// Changed elements
			IdEnumeration changedElements = modelDelta.getChangedElements();
			while (changedElements.hasMoreElements())
			{
				int changedId = changedElements.next();
				Element changedElem = model.findElement(changedId);
				// Changed links are deferred like new ones. Changed nodes get their viewmap
				// rebuilt with modelChanged set to true and are redrawn right away.
				if (changedElem is Reference)
				{
					IDiagramElement diagElem = Diagram.findDiagramElement(changedId);
					if (diagElem != null)
					{
						if (diagElem is IDiagramLink)
						{
                            
							linksToUpdate.Add(changedElem);
						}
						else
						{
							IViewmap viewmap = Facilities.getViewmap(diagElem.Metaclass, Diagram.DiagramMetaclass);
							if (viewmap != null)
							{
								viewmap.Diagram = Diagram;
								IShape shape = viewmap.updateViewmap(diagElem, true);
								// Reprint the modified node
								shape.changed();
							}
							afterChangeNode(diagElem as IDiagramNode);
						}
					}
				}
			}
			updateLinks(linksToUpdate, false);
			linksToUpdate.Clear();
			afterDeltaUpdate();
		}
	
		/// <summary>
		/// updateViewmaps is passed to each node updater as its refresh flag, and isTotal is passed
		/// on to updateLinks. Grid snapping runs last, after the links are placed.
		/// </summary>
		protected virtual void updateTotal(bool updateViewmaps, bool isTotal)
		{
			LinkReferenceArray linksToUpdate = new LinkReferenceArray();
			updateElement(Diagram.RootDiagramNode, updateViewmaps, linksToUpdate);
			updateLinks(linksToUpdate, isTotal);
			if (Diagram.SnapToGrid)
			{
				Diagram.snapShapesToGrid();
			}
		}
	
		/// <summary>
		/// Deleted references have their diagram link removed. Live references get a new diagram
		/// link if none exists; otherwise the existing one is refreshed. The updated list makes
		/// sure each diagram link is refreshed and reported once, even if several references
		/// resolve to it. afterLinksUpdate runs only if at least one link was added or refreshed.
		/// </summary>
		protected virtual void updateLinks(IList linksToUpdate, bool isTotal)
		{
			ArrayList updated = new System.Collections.ArrayList();
			IEnumerator toUpdate = linksToUpdate.GetEnumerator();
			while (toUpdate.MoveNext())
			{
				Reference linkRef = toUpdate.Current as Reference;
				Entity link = linkRef.getEntity();
				IDiagramLink diagLink = null;
				// The existing diagram link is looked up by the entity's id, not by the
				// reference's id.
				if (link != null)
				{
					diagLink =	Diagram.findDiagramLink(link.getUniqueName().getID())
						as IDiagramLink;
				}
				ILinkUpdater updater = null;
				if (linkRef.isDeleted())
				{
					if (diagLink != null)
					{
						updater = getLinkUpdater(diagLink.Metaclass);
						if (updater != null)
						{
							updater.removeElement(diagLink);
						}
					}
				}
				else
				{
					updater = getLinkUpdater(linkRef.getUniqueName().getMetaclass());
					if (updater != null)
					{
						if (diagLink == null)
						{
							updater.addElement(linkRef);
							// The created link is fetched by the reference's id. The hook for new
							// links fires only during delta updates.
							diagLink = Diagram.findDiagramElement(
								linkRef.getUniqueName().getID()) as IDiagramLink;
							if (!isTotal)
							{
								afterAddNewLink(diagLink);
							}
						}
						else
						{
							if (!updated.Contains(diagLink))
							{
								updater.updateElement(diagLink, true);
								afterChangeLink(diagLink);
							}
						}
						if ((diagLink != null) && !updated.Contains(diagLink))
						{
							updated.Add(diagLink);
						}
					}
				}
			}
			if (updated.Count > 0)
			{
				afterLinksUpdate(updated, isTotal);
			}
		}
	
		protected virtual void afterAddNewLink(IDiagramLink diagLink)
		{
			// Possibility to implement special stuff in subclasses
		}
	
		protected virtual void afterAddNewNode(IDiagramNode diagNode)
		{
			// A missing or "0" width means no size has been stored yet, so the shape's current
			// size is written as strings. For example, a 120 by 60 shape stores "120" and "60".
			String strValue = diagNode.getProperty("Width");
			if (strValue == null || strValue.Equals("0"))
			{
				Size size = diagNode.NodeShape.Size;
				diagNode.setProperty("Width", "" + size.Width);
				diagNode.setProperty("Height", "" + size.Height);
			}
			// Top-level nodes also store their shape's background and foreground colors, without
			// opacity, as color strings.
			if (DEUtil.isTopLevelElement(diagNode))
			{
				// Diagram elements are the only elements that know their colors
				// when created at top level in a package
				diagNode.setProperty("background_color", ColorUtils.getColorString((diagNode.NodeShape.Style.BackgroundColorWOOpacity)));
				diagNode.setProperty("foreground_color", ColorUtils.getColorString((diagNode.NodeShape.Style.ForegroundColorWOOpacity)));
			}
		}

		/// <summary>
		/// Only the first node in the list is selected, replacing the old selection, and its shape
		/// is asked to make itself shown. An empty list does nothing.
		/// </summary>
		protected virtual void afterAddNewElements(IList newElements)
		{
			// Possibility to implement special stuff in subclasses
			if (newElements.Count == 0)
			{
				return ;
			}
			IDiagramElement newElem = newElements[0] as IDiagramElement;
			if (newElem != null && newElem.Shape != null)
			{
				Diagram.DiagramSelection.clearSelection();
				Diagram.DiagramSelection.addSelection(newElem);
				newElem.Shape.ensureShown();
			}
		}
	
		protected virtual void afterChangeNode(IDiagramNode diagElement)
		{
			// Possibility to implement special stuff in subclasses
		}
	
		protected virtual void afterChangeLink(IDiagramLink diagElement)
		{
			// Possibility to implement special stuff in subclasses
		}
	
		protected virtual void afterLinksUpdate(IList diagLinks, bool isTotal)
		{
			// Possibility to implement special stuff in subclasses
		}
	
		protected virtual void afterTotalUpdate()
		{
			// Possibility to implement special stuff in subclasses
		}
	
		protected virtual void afterDeltaUpdate()
		{
			// Possibility to implement special stuff in subclasses
		}
	}
}
