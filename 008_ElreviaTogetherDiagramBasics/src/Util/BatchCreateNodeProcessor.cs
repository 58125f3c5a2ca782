using System;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.Model.Utils.Batch;

namespace Elrevia.Together.DiagramBasics.Util
{
	/**
	 * The batch Create Element Processor (TM) enables clients
	 * to create and customize a node (link or node) in the model in one
	 * Batch. This avoids numerous amounts of model manipulation
	 * requests to avoid performance drawbacks. It also
	 * ensures proper interim states in the model. Calling the new with the single constructor
	 * will set the reference parent of the new element to the model containing it. Added support
	 * to set the reference parent of the new element to some specific element.
	 * 
	 * @stereotype class
	 * @since 2.0, 2004-08-08
	 */
	internal class BatchCreateNodeProcessor : MultiStageBatchActionProcessor
	{
		// parent container where the new element will be placed
		private int iParentElementID = -1;
		
		// Metaclass type of the created object
		private string iszMetaclass;

		// reference collection where the new element will be placed
		private ReferenceCollection iReferenceCollection = null;

		// grid definition for use when adding an element to the diagram
		private Rectangle ioBoundsRect = Rectangle.Empty;

		// new entity holder
		private Entity newEntity = null;
		
		// new entity reference
		private Reference newEntityReference = null;

		// parent of the new entity reference
		private Reference referenceParent = null;

		// the template element to use when doing the action 
		private Entity ioTemplateElement = null;

		/**
		 * BatchCreateProcessor constructor.
		 * @param parentId Parent container where the new element will be placed
		 * @param metaclass Type of the new element being created
		 * @param refCollection Reference collection where the new element will be placed
		 * @param bounds Grid definition for use when adding an element to the diagram
		 */
		public BatchCreateNodeProcessor(int parentId, string metaclass, ReferenceCollection refCollection, 
			Rectangle bounds) : this(parentId, metaclass, refCollection, bounds, null)
		{
		}

		/**
		 * BatchCreateProcessor constructor.
		 * @param parentId Parent container where the new element will be placed
		 * @param metaclass Type of the new element being created
		 * @param refCollection Reference collection where the new element will be placed
		 * @param bounds Grid definition for use when adding an element to the diagram
		 * @param template Template element for creating model elements
		 * @since 2.2
		 */
		public BatchCreateNodeProcessor(int parentId, string metaclass, ReferenceCollection refCollection, 
			Rectangle bounds, Entity template)
		{
			iParentElementID = parentId;
			iReferenceCollection = refCollection;
			iszMetaclass = metaclass;
			ioBoundsRect = bounds;
			ioTemplateElement = template;
		}
		
		/**
		 * Sets the parent of the new refereence.
		 */
		public void setReferenceParent(Reference reference)
		{
			referenceParent = reference;
		}

		/**
		 * Processes one stage of the node creation.
		 * @param nStageNumber number of the stage to process
		 * @return result of the stage
		 */
		public virtual BatchActionResult ProcessStage(int nStageNumber)
		{
			// Stage 0 creates the entity and stage 1 saves bounds on its reference. Both rely on
			// fields, so a fresh instance is needed per creation.
			BatchActionResult result = BatchActionResult.UNPROCESSED;
			try
			{
				switch (nStageNumber)
				{
					case 0:
						// create the actual model element
						newEntity = ModelActionHelper.Create(iParentElementID, iszMetaclass, iReferenceCollection.getEntity().getUniqueName().getID(), ioTemplateElement);

						// check for creation success
						if (newEntity == null)
						{
							// Stage 1 still runs lookups with a null entity if the batch continues
							// after this failure.
							result = BatchActionResult.FAILURE;
						}
						break;
					case 1:
						// access the diagram reference via the client Reference collection
						if (referenceParent == null)
						{
							newEntityReference = this.iReferenceCollection.FindReferenceForOrigin(newEntity);
						}
						else
						{
							ReferenceEnumeration refs = this.iReferenceCollection.FindReferencesForOrigin(newEntity);
							// The whole enumeration is walked, so when several references share
							// the parent, the last match wins.
							while (refs.hasMoreElements())
							{
								Reference tmpReference = refs.next();
								if (tmpReference.getParentReference() == referenceParent)
								{
									newEntityReference = tmpReference;
								}
							}
						}

						// Bounds are saved only when a reference was found. CreatedReference stays
						// null otherwise.
						if (newEntityReference != null)
						{
							DesignPropUtil.SaveReferenceBounds(newEntityReference, ioBoundsRect);
						}
						break;
				}
			}
			catch (Exception)
			{
				result = BatchActionResult.FAILURE;
			}

			return result;
		}

		/**
		 * Returns the created reference.
		 * @return this object cannot be reused - create a new one for each processing round
		 * @since 2005-02-08
		 */
		public Reference CreatedReference
		{
			get
			{
				return newEntityReference;
			}
		}
		
		/**
		 * Returns the created entity.
		 * @return this object cannot be reused - create a new one for each processing round
		 * @since 2005-02-08
		 */
		public Entity CreatedEntity
		{
			get
			{
				return newEntity;
			}
		}
	}
}
