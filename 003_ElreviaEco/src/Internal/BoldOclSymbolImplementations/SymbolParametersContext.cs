/*
 * Value-type record wrapping one TBoldOclSymbolParameters value in a field named Params.
 */
using System.Runtime.InteropServices;
using Elrevia.Eco.Internal.BoldOclClasses;

namespace Elrevia.Eco.Internal.BoldOclSymbolImplementations {
    [StructLayout(LayoutKind.Auto)]
    internal struct SymbolParametersContext {
        public TBoldOclSymbolParameters Params;
    }
}
