using System.Runtime.CompilerServices;

namespace Elrevia.Vcl.IBErrorCodes
{
    /// <summary>The IBErrorCodes unit: the engine's error codes that the components test for.</summary>
    public class Unit
    {
        public const int isc_io_error = 335544344;

        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
        }
    }
}
