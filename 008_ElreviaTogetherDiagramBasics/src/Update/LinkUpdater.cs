using System;
using Elrevia.Together.Core;
using Elrevia.Together.Core.Configuration;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Configuration;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.DiagramBasics.Configuration;
using Elrevia.Together.DiagramBasics.Util;

namespace Elrevia.Together.DiagramBasics.Update
{
	/**
	 * Provides update mechanism for link diagram elements.
	 * It it the default implementation which is used if no other is defined.
	 * <p>
	 * It was made as general as possible.
	 */
	public class LinkUpdater : ElementUpdater, ILinkUpdater
	{
	
		/**
		 * Possible view modes of a link.
		 */
		protected struct LinkViewMode
		{
			public const int InFrontOfAll = 1;
			public const int InFrontOfParticipants = 2;
		}

		#region constructor

		/**
		 * A plain constructor.
		 */ 
		public LinkUpdater()
		{
		}

		#endregion

		#region abstract update

		/**
		 * Handles event triggered by service when entity/es of process model element /es
		 * change / s.
		 * @param diagLink diagram link that must be updated for change of process model element
		 * @param updateViewmap should viewmap of the element be updated
		 */
		public virtual void updateElement(IDiagramLink diagLink, bool updateViewmap)
		{
			// A relationship whose client or supplier can't be found or shown drops the link, and
			// each end is checked in order, client first. Only a changed end forces a full
			// rebuild. Otherwise the viewmap is refreshed, and only when asked.
			Entity link = diagLink.ElementEntity;
			bool linkChanged = false;
			bool remove = false;

			// The client is searched with upToContainer true and the supplier with false, here and
			// in addDiagramLink. Keep both calls matching.
			Reference newClient = findParticipant(link, "Client", true);

			if (newClient == null)
			{
				remove = true;
			}
			else
			{
				IDiagramElement newSource = resolveParticipantElement(newClient, true);
				if (newSource == null)
				{
					remove = true;
				}
				else
				{
					if (newSource != diagLink.Source)
					{
						changeSource(diagLink, newSource);
						linkChanged = true;
					}

					Reference newSupplier = findParticipant(link, "Supplier", false);

					if (newSupplier == null)
					{
						remove = true;
					}
					else
					{
						IDiagramElement newDestination = resolveParticipantElement(newSupplier, false);
						if (newDestination == null)
						{
							remove = true;
						}
						else
						{
							if (newDestination != diagLink.Destination)
							{
								changeDestination(diagLink, newDestination);
								linkChanged = true;
							}
						}
					}
				}
			}

			// Removal comes before everything else: even if one end was already rewired, a missing
			// other end still removes the link.
			if (remove)
			{
				removeElement(diagLink);
				return;
			}
			
			// A rebuild already creates a fresh shape through the viewmap, so the plain viewmap
			// update is skipped.
			if (linkChanged)
			{
				updateDiagramLink(diagLink);
				return;
			}
			
			if (updateViewmap)
			{
				invokeViewmapUpdate(diagLink, true);
			}
		}

		#endregion

		#region abstract add

		/**
		 * Adds new diagram elements from process model element.
		 * @param reference element that should be added into diagram
		 * @return newly added diagram element
		 */
		public virtual IDiagramLink addElement(Reference reference)
		{
			IDiagramLink diagLink = Diagram.createDiagramLink(reference);

			// Null is returned when the link can't be placed, so callers must check the result.
			bool success = addDiagramLink(diagLink);

			if (!success)
			{
				diagLink = null;
			}

			return diagLink;
		}

		#endregion

		#region abstract remove

		/**
		 * Directly removes the diagram link with participants.
		 * @param diagElem diagram link element to be removed
		 */
		public virtual void removeElement(IDiagramLink diagElem)
		{	
			// Undoes what updateDiagramLink registers: movable registration, the element itself,
			// and the link registration by entity id.
			Diagram.unregisterMovableElement(diagElem);
			Diagram.removeDiagramElement(diagElem);
			Diagram.unregisterDiagramLink(diagElem.EntityId);
		}

		#endregion

		#region link operations

		/**
		 * Adds link to its container. Container is defined by participants. If they
		 * are in different parents a container with the level gap set will be found.
		 * Containers level gap default 0 (the same container). Links are moved from one to other container
		 * and reshaped according to new surrounding shape locations and sizes. Create the appropriate viewmap for the link.
		 * @param diagLink diagram link which is already partially modified containers needs to be added
		 * @return successfull performance of the operation
		 */
		protected virtual bool addDiagramLink(IDiagramLink diagLink)
		{
			Entity link = diagLink.ElementEntity;
			
			// Ends that can't be found resolve to null. updateDiagramLink then returns false,
			// after the participants and link reference have already been set.
			Reference refclient = findParticipant(link, "Client", true);
			IDiagramElement diagclient = resolveParticipantElement(refclient, true);
			changeSource(diagLink, diagclient);

			Reference refsupplier = findParticipant(link, "Supplier", false);
			IDiagramElement diagsupplier = resolveParticipantElement(refsupplier, false);
			changeDestination(diagLink, diagsupplier);
			Diagram.registerLinkReference(diagLink.ElementReference);

			return updateDiagramLink(diagLink);
		}

		/**
		 * Updates modified diagram elements from process model element.
		 * @param diagLink link that should be updated into diagram
		 * @return succesfull of the operation
		 */
		protected virtual bool updateDiagramLink(IDiagramLink diagLink)
		{
			// Both ends must be set before a container can be worked out from their holders.
			if (diagLink.Destination == null || diagLink.Source == null)
			{
				return false;
			}

			IDiagramNode container = resolveLinkContainer(diagLink);
			
			// An existing shape means the link was registered before. It is unregistered so the
			// registration below starts from scratch.
			if (diagLink.Shape != null)
			{
				Diagram.unregisterMovableElement(diagLink);
			}

			Diagram.addDiagramElement(diagLink, container);
			Diagram.registerDiagramLink(diagLink, diagLink.EntityId);

			IViewmap viewmap = Facilities.getViewmap(diagLink.Metaclass, Diagram.DiagramMetaclass);
			if (viewmap == null)
			{
				return false;
			}

			// The viewmap is shared from Facilities, so its diagram is set again before every use.
			viewmap.Diagram = Diagram;

			IElementLinkShape shape = viewmap.viewmap(diagLink) as IElementLinkShape;
			afterLinkShapeCreate(shape);
			Diagram.assignShapeToElement(diagLink, shape);

			// layout
			diagLink.Shape.EventsLocked = true;
			// Events stay locked while stored points are applied, so loading the layout doesn't
			// fire shape changes.
			bool loaded = placeLinkShape(diagLink);
			diagLink.Shape.EventsLocked = false;
			
			// Hidden shapes get 1. Shapes without stored layout or without a user size get 2. Only
			// 0 fires changed() right away.
			int appearance = 0;
			
			if (!shape.Visible)
			{
				appearance = 1;
			}
			else
			if (!loaded)
			{
				appearance = 2;
			}
			else
			if (!shape.UserSize)
			{
				appearance = 2;
			}

			Diagram.registerMovableElement(diagLink, appearance);

			if (appearance == 0)
			{
				shape.changed();
			}

			return true;
		}
		
		/**
		 * Changes the link's source.
		 * @param diagLink current diagram link the one whose source has to be changed
		 * @param source new source diagram element's source
		 */
		protected virtual void changeSource(IDiagramLink diagLink, IDiagramElement source)
		{
			diagLink.Source = source;
		}

		/**
		 * Changes the link's destination, replacing the current one if present.
		 * @param diagLink: current diagram link the one containing destination to be changed
		 * @param dest: new destination diagram element's destiantion
		 */
		protected virtual void changeDestination(IDiagramLink diagLink, IDiagramElement dest)
		{
			// A link keeps at most one destination: the old one is removed before the new one is
			// added.
			if (diagLink.DestinationCount > 0)
			{
				diagLink.removeDestination(diagLink.Destination);
			}

			diagLink.addDestination(dest);
		}

		/**
		 * Resolves the link container from the container levels of the participants.
		 * If relationship view mode is InFrontOfParticipants the link is added to the
		 * crosslinks of the participants' containers.
		 * @param diagLink diagram link to be checked
		 * @return diagram element which should be the link container
		 * @deprecated
		 */
		protected virtual IDiagramNode resolveLinkContainer(IDiagramLink diagLink)
		{
			// Worked example: source holder level 3, destination level 1, so the gap is 2. The
			// minimum level is nonzero, so the source side climbs 2 levels. Then both sides climb
			// together until they share a holder, at most once here.
			IDiagramNode container = diagLink.Source.ContainerHolder;
			IDiagramNode destination = diagLink.Destination.ContainerHolder;
			int sourceLevel = DEUtil.getElementShapeLevel(container);
			int destLevel = DEUtil.getElementShapeLevel(destination);
			int minimizeLevel = Math.Min(sourceLevel, destLevel);
			int levelProposal = sourceLevel - destLevel;

			// When one side is at level 0 the gap shrinks by one toward zero, so a gap of 2
			// becomes 1 and the deeper side stops one level lower.
			if (minimizeLevel == 0 && levelProposal != 0)
			{
				levelProposal = levelProposal > 0 ? levelProposal - 1 : levelProposal + 1;
			}

			if (levelProposal > 0)
			{
				container = getContainerByLevel(container, Math.Abs(levelProposal));
			}
			else if (levelProposal < 0)
			{
				destination = getContainerByLevel(destination, Math.Abs(levelProposal));
			}

			int i;
			// The loop is bounded by the shallower level, so the walk never goes above the top
			// holder.
			for (i = 0; i < minimizeLevel; i++)
			{
				if (container.ContainerHolder == destination.ContainerHolder)
				{
					break;
				}

				container = container.ContainerHolder;
				destination = destination.ContainerHolder;
			}

			int viewMode = getLinkViewMode();
			if (viewMode == LinkViewMode.InFrontOfParticipants)
			{
				// Under InFrontOfParticipants, the link is recorded as a crosslink on any side
				// whose holder differs from the participant's own holder.
				if (diagLink.Source.ContainerHolder != container.ContainerHolder && container.CrossLinks != null)
				{
					container.CrossLinks.Add(diagLink);
				}

				if (diagLink.Destination.ContainerHolder != destination.ContainerHolder && destination.CrossLinks != null)
				{
					destination.CrossLinks.Add(diagLink);
				}
			}

			// The link goes into the common holder's parent. At the top, with no parent, the node
			// itself is used.
			if (container.ContainerHolder != null)
			{
				return container.ContainerHolder;
			}
			else
			{
				return container;
			}
		}

		#endregion

		#region model access

		/**
		* Retrieves the information about the view mode of the link.
		* When the view mode is InFrontOfParticipants link will be placed together with
		* its Client object, if not in front of all other objects at the diagram.
		* @deprecated
		* @return suggested link view mode
		*/
		protected virtual int getLinkViewMode()
		{
			// Always InFrontOfParticipants here, so the InFrontOfAll branch in
			// afterLinkShapeCreate only runs in overrides.
			return LinkViewMode.InFrontOfParticipants;
		}

		/**
		 * Allows customization of the participant value when retrieved.
		 * @param link link element to be validated
		 * @param participant participant to be validated
		 * @return validated participant
		 */
		protected virtual Entity validateParticipant(Entity link, Entity participant)
		{
			return participant;
		}

		/**
		 * Find first reference of the link end that has its entity
		 * known in the diagram and is on diagram on valid location: not the link
		 * container.
		 * @param link link element
		 * @param linkRole link role
		 * @param upToContainer analyze location up to the holders or children of the
		 *   container
		 * @return reference or null if not found
		 */
		protected Reference findParticipant(Entity link, string linkRole, bool upToContainer)
		{
			Reference result = null;

			// The link must be a Link, or the cast throws. Only the first participant in the role
			// is looked at, and it may be a Reference or an Entity.
			ElementEnumeration enum_ = ((Link) link).participants(linkRole);
			
			if (enum_ != null && enum_.hasMoreElements())
			{
				Element refelem = enum_.next();
				Entity entity = null;
				if (refelem is Reference)
				{
					entity = ((Reference) refelem).getEntity();
				}
				else if (refelem is Entity)
				{
					entity = refelem as Entity;
				}
				entity = validateParticipant(link, entity);
				
				ReferenceEnumeration refs = Diagram.DiagramReference.FindReferencesForOrigin(entity);

				// Returns the first diagram reference of that entity that resolves to a
				// connectable element. If none does, the result is null.
				while (refs.hasMoreElements())
				{
					Reference reference = refs.next();
					if (resolveParticipantElement(reference, upToContainer) != null)
					{
						result = reference;
						break;
					}
				}
			}

			return result;
		}

		#endregion

		#region helper methods

		/**
		 * Resolves all links participant element independently of the level detected
		 * by relationship view mode.
		 * @param reference reference to be asked for element
		 * @param upToContainer if in the same (yet non shapeless container) container
		 *   as the link should be seen as unvisualizable
		 * @return diagram element equivalent to the reference
		 */
		protected virtual IDiagramElement resolveParticipantElement(Reference reference, bool upToContainer)
		{
			if (reference == null)
			{
				return null;
			}

			IDiagramElement result = Diagram.findDiagramElement(reference.getUniqueName().getID());

			// Elements whose shape refuses connections count as absent. Elements with no shape yet
			// are kept.
			if (result != null && result.Shape != null && !result.Shape.Connectable)
			{
				result = null;
			}

			return result;
		}

		/**
		 * Walks up the given number of container levels.
		 * @param node node to start from
		 * @param level number of levels to go up
		 * @return container at the requested level
		 */
		private IDiagramNode getContainerByLevel(IDiagramNode node, int level)
		{
			IDiagramNode result = node;
			// Assumes every level has a holder. Climbing past the top yields null and the next
			// step throws.
			for (int i = 0; i < level; i++)
			{
				result = result.ContainerHolder;
			}

			return result;
		}

		#endregion
		
		#region layout

		/**
		 * Tweaks the outcome of the addition. Default behavior puts the shape in front
		 * when the view mode is LinkViewMode.InFrontOfAll.
		 */
		protected virtual void afterLinkShapeCreate(IElementLinkShape shape)
		{
			// Only reached when an override returns InFrontOfAll.
			if (getLinkViewMode() == LinkViewMode.InFrontOfAll)
			{
				shape.InFront = true;
			}
		}

		/**
		 * Loads the stored layout properties of the link.
		 */
		protected virtual bool placeLinkShape(IDiagramLink diagLink)
		{
			// The result is false when no stored layout was loaded, which makes updateDiagramLink
			// register the link with appearance 2.
			return DesignPropUtil.LoadLink(diagLink);
		}

		#endregion

	
	}
}
