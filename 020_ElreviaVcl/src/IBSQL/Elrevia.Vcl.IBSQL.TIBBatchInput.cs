/*
 * Abstract TIBBatch variant whose subclasses must implement ReadParameters, returning a bool,
 * besides ReadyFile.
 */
namespace Elrevia.Vcl.IBSQL
{
    using System.Runtime.CompilerServices;

    public abstract class TIBBatchInput : TIBBatch
    {
        public abstract bool ReadParameters();
        static TIBBatchInput()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
}
