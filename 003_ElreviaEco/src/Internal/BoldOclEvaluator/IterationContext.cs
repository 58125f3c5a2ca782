/*
 * Value-type record with three fields: a TBoldOclMember, an object list named OldObjectList and a
 * LoopObject.
 */
using System.Runtime.InteropServices;
using Elrevia.Eco.Internal.BoldOclClasses;
using Elrevia.Eco.ObjectRepresentation;

namespace Elrevia.Eco.Internal.BoldOclEvaluator {
    [StructLayout(LayoutKind.Auto)]
    internal struct IterationContext {
        public TBoldOclMember N;
        public IObjectList OldObjectList;
        public IObject LoopObject;
    }
}
