/*
 * Value-type record holding one string field named ReplacementName.
 */
using System.Runtime.InteropServices;

namespace Elrevia.Eco.Internal.BoldNameExpander {
    [StructLayout(LayoutKind.Auto)]
    internal struct ReplacementContext {
        public string ReplacementName;
    }
}
