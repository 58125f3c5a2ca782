/*
 * Value-type record whose single field has type TBoldOclOperation; layout left to the runtime.
 */
using System.Runtime.InteropServices;
using Elrevia.Eco.Internal.BoldOclClasses;

namespace Elrevia.Eco.Internal.BoldOclSemantics {
    [StructLayout(LayoutKind.Auto)]
    internal struct OperationContext {
        public TBoldOclOperation N;
    }
}
