/*
 * Holds a single Binding flag in an internal struct whose field layout the runtime chooses.
 */
namespace Elrevia.Vcl.Db {
    using System.Runtime.InteropServices;
    
    
    [StructLayout(LayoutKind.Auto)]
    internal struct BindingState {
        
        public bool Binding;
    }
}
