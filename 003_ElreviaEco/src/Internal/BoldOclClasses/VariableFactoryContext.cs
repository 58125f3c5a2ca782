/*
 * Value-type record wrapping one variable factory service reference, with runtime-chosen layout.
 */
using System.Runtime.InteropServices;
using Elrevia.Eco.Services;

namespace Elrevia.Eco.Internal.BoldOclClasses {
    [StructLayout(LayoutKind.Auto)]
    internal struct VariableFactoryContext {
        public IVariableFactoryService VariableFactoryService;
    }
}
