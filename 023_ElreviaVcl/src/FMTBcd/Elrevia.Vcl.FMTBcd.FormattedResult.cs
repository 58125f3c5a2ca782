/*
 * Wraps one result string in an internal struct whose field layout the runtime chooses.
 */
namespace Elrevia.Vcl.FMTBcd {
    using System.Runtime.InteropServices;
    
    
    [StructLayout(LayoutKind.Auto)]
    internal struct FormattedResult {
        
        public string Result;
    }
}
