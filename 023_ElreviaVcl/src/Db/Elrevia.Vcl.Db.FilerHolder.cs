/*
 * Wraps one TFiler reference in an internal struct whose field layout the runtime chooses.
 */
namespace Elrevia.Vcl.Db {
    using System.Runtime.InteropServices;
    
    
    [StructLayout(LayoutKind.Auto)]
    internal struct FilerHolder {
        
        public Elrevia.Vcl.Classes.TFiler Filer;
    }
}
