/*
 * Value-type record holding one string field named Prefix.
 */
using System.Runtime.InteropServices;

namespace Elrevia.Eco.Internal.BoldNameExpander {
    [StructLayout(LayoutKind.Auto)]
    internal struct PrefixContext {
        public string Prefix;
    }
}
