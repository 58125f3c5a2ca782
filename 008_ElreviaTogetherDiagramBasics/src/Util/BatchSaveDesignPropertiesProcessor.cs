using System;
using System.Collections;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils.Batch;

namespace Elrevia.Together.DiagramBasics.Util
{
	/**
	 * Batch saves the design properties.
	 */
	public class BatchSaveDesignPropertiesProcessor : BatchActionProcessor
	{
		private IEnumerator elements;
		
		/**
		 * Record-expansive constructor for batch saving. Might be useful when
		 * your code contains single point where you know that multiple diagram nodes
		 * should be analyzed. In this case this approach allows you declarative access
		 * instead of invocation of DEUtil.saveNodeProperties or iterating through enumeration
		 * with storeDesignProperties method.
		 * @param elemEnum iterator for the saveNodeProperties method at the diagram element
		 */
		public BatchSaveDesignPropertiesProcessor(IEnumerator elemEnum)
		{
			elements = elemEnum;
		}

		#region OVERRIDE OF IBatchActionProcessor

		/**
		 *  ReferenceGraphWalker routine implementation
		 *  which handles one process model element at a time
		 *  required by IBatchActionProcessor
		 */
		public BatchActionResult ProcessElement(Element objElement)
		{
			// A null enumerator stops the whole batch rather than failing one element.
			if (elements == null)
			{
				return BatchActionResult.STOP_BATCH;
			}

			BatchActionResult result = BatchActionResult.UNPROCESSED;
			try
			{
				// The passed element is not used: every call saves the full enumerator given to
				// the constructor.
				DesignPropUtil.Save(elements);
			}
			catch (Exception)
			{
				result = BatchActionResult.FAILURE;
			}

			return result;
		}

		#endregion
	}
}
