using System;
using Elrevia.Together.OpenAPI3.Model.Utils.Batch;
using Elrevia.Together.DesignPatterns.Core.Templet.Engine.Executors;
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;

namespace Elrevia.Together.DesignPatterns.Core.Templet.Engine
{
    /// <summary>
    /// This is an an batch processor which wraps several statement executors.
    /// It provides a multi-stage batch action abstraction. When calling a Run method
    /// it will execute multiple stages one by one and return the result. When the
    /// statement executor's doExecute method returns false, no other stage will be
    /// processed and the Run method will return BAR_FAILED. When exception was 
    /// encounted, whole process will be terminated immediately and returns BAR_FAILED
    /// </summary>
    /// <exclude/>
    internal class ExecutorBatch : MultiStageBatchActionProcessor
	{
        private AbstractStatementExecutor[] _executors;
        private int _nStageBegin;
        private int _nStageEnd;

        public ExecutorBatch(AbstractStatementExecutor[] executors, int beg, int end)
        {
            this._executors = executors;
            this._nStageBegin = beg;
            this._nStageEnd = end;
        }

		public BatchActionResult ProcessStage(int nStageNumber) {
            // Stage numbers are relative to the begin index. For begin 3, stage 0 runs executor 3.
            int stage = _nStageBegin + nStageNumber;
            try
            {
                if (_executors[stage].DoExecute())
                    return BatchActionResult.BAR_OK;
            }
            catch (Exception ex)
            {
                // An exception is reported through the executor that raised it and turns into a
                // failed stage.
                _executors[stage].appendError(ex);
            }

			return BatchActionResult.BAR_FAILED;
		}
	}
}
