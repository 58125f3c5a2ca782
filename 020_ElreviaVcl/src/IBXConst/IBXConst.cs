using System.Runtime.CompilerServices;

namespace Elrevia.Vcl.IBXConst
{
    /// <summary>
    /// The IBXConst unit: the resource strings of the Interbase components. Their texts are not in
    /// the first commit; the runtime's resource-string lookup answers each key
    /// ("Elrevia.Vcl.IBXConst:S...") with the key itself.
    /// </summary>
    public class Unit
    {
        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
        }
    }
}
