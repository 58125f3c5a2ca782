/*
 * Pairs an old name with a new string value in an internal struct whose field layout the runtime
 * chooses.
 */
namespace Elrevia.Vcl.Db {
    using System.Runtime.InteropServices;
    
    
    [StructLayout(LayoutKind.Auto)]
    internal struct NameChange {
        
        public string OldName;
        
        public string Value;
    }
}
