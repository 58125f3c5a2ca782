using System;
using System.Collections;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.Model.Utils.Batch;

namespace Elrevia.Together.DiagramBasics.Util
{
	/**
	 * The batch Create Link Processor (TM) enables clients
	 * to create and customize a link in the model in one Batch. 
	 * This avoids numerous numerous amounts of model  manipulation 
	 * requests to avoid  performance drawbacks. It also ensures 
	 * proper interim states in the model.
	 * 
	 * @stereotype class
	 * @since 2.0
	 */
	internal class BatchCreateLinkProcessor : MultiStageBatchActionProcessor
	{
		// parent container where the new element will be placed
		private int iParentElementID = -1;

		// participating reference client element
		private int iClientElementID = -1;

		// participating reference supplier element
		private int iSupplierElementID = -1;
		
		// reference collection where the new element will be placed
		private ReferenceCollection iReferenceCollection = null;
		
		// new link metaclass
		private string iszMetaclass;

		// new link points
		private IList iolinkPoints = null;

		// new link template element
		private Entity ioTemplateElement = null;

		private Entity	newLink = null;

		/**
		 * BatchCreateLinkProcessor constructor.
		 * @param parentId Parent container where the new element will be placed
		 * @param clientId Element id for the participating reference client element
		 * @param supplierId Element id for the participating reference supplier element
		 * @param metaclass Type of the new link being created
		 * @param refCollection Reference collection where the new element will be placed
		 */
		public BatchCreateLinkProcessor(int parentId, int clientId, int supplierId, string metaclass, ReferenceCollection refCollection,
			IList points)
			: this(parentId, clientId, supplierId, metaclass, refCollection, points, null)
		{
		}

		/**
		 * BatchCreateLinkProcessor constructor.
		 * @param parentId Parent container where the new element will be placed
		 * @param clientId Element id for the participating reference client element
		 * @param supplierId Element id for the participating reference supplier element
		 * @param metaclass Type of the new link being created
		 * @param refCollection Reference collection where the new element will be placed
		 * @param points List containing link points
		 * @param template Template element for creating model elements
		 * @since 2004-08-17
		 */
		public BatchCreateLinkProcessor(int parentId, int clientId, int supplierId, string metaclass, ReferenceCollection refCollection,
			IList points, Entity template)
		{
			iParentElementID = parentId;
			iClientElementID = clientId;
			iSupplierElementID = supplierId;

			iReferenceCollection = refCollection;
			iszMetaclass = metaclass;
			iolinkPoints = points;
			ioTemplateElement = template;
		}
		
		/**
		 * Processes one stage of the link creation.
		 * @param nStageNumber number of the stage to process
		 * @return result of the stage
		 */
		public virtual BatchActionResult ProcessStage(int nStageNumber)
		{
			// Stages must run in order on the same instance: stage 1 reads newLink set by stage 0.
			// Any exception becomes FAILURE; otherwise the result stays UNPROCESSED.
			BatchActionResult result = BatchActionResult.UNPROCESSED;
			try
			{
				switch (nStageNumber)
				{
					case 0:
						// The reference collection's entity id is passed as the diagram the link
						// is created in. A null collection throws and is reported as FAILURE.
						newLink = ModelActionHelper.CreateLink(iParentElementID, iszMetaclass, iClientElementID, iSupplierElementID, iReferenceCollection.getEntity().getUniqueName().getID(), ioTemplateElement);
						break;
					case 1:
						// Points are saved only when the new link has a reference in this
						// collection and points were given. Otherwise stage 1 is silently a no-op.
						Reference linkRef = iReferenceCollection.FindReferenceForOrigin(newLink);
						if (linkRef != null && iolinkPoints != null)
						{
							DesignPropUtil.SaveReferencePoints(linkRef, iolinkPoints);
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
	}
}
