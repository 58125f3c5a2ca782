/*
 * Abstract TIBBatch variant requiring WriteColumns, which returns a bool, in addition to
 * ReadyFile.
 */
namespace Elrevia.Vcl.IBSQL
{
    using System.Runtime.CompilerServices;

    public abstract class TIBBatchOutput : TIBBatch
    {
        public abstract bool WriteColumns();
        static TIBBatchOutput()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
}
