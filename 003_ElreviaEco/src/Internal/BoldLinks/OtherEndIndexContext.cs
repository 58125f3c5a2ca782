/*
 * Value-type record of two integers: an other-end index and an embedded index.
 */
using System.Runtime.InteropServices;

namespace Elrevia.Eco.Internal.BoldLinks {
    [StructLayout(LayoutKind.Auto)]
    internal struct OtherEndIndexContext {
        public int IndexOfOtherEnd;
        public int EmbeddedIndex;
    }
}
