/*
 * Runs a templet context as a batch stage, returning BAR_OK when TempletContext.execute succeeds
 * and BAR_FAILED when it returns false or throws.
 */
using System;
using Elrevia.Together.OpenAPI3.Model.Utils.Batch;

namespace Elrevia.Together.DesignPatterns.Core.Templet.Engine
{
	/// <summary>
	/// Provides the batch abstraction of templet.
	/// </summary>
    /// <exclude/>
	internal class TempletBatch : MultiStageBatchActionProcessor
	{
        private TempletContext context;

        public TempletBatch(TempletContext context)
        {
            this.context = context;
        }

		/// <summary>
		/// The stage number is ignored, so each stage executes the same context.
		/// </summary>
		public BatchActionResult ProcessStage(int nStageNumber) {
            try
            {
                if (this.context.execute())
                    return BatchActionResult.BAR_OK;
            }
            catch (Exception)
            { 
            }
            
            return BatchActionResult.BAR_FAILED;
		}
	}
}
