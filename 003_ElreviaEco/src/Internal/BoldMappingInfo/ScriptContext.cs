/*
 * Value-type record pairing a separator string with a string collection named Script.
 */
using System.Collections.Specialized;
using System.Runtime.InteropServices;

namespace Elrevia.Eco.Internal.BoldMappingInfo {
    [StructLayout(LayoutKind.Auto)]
    internal struct ScriptContext {
        public string separator;
        public StringCollection Script;
    }
}
