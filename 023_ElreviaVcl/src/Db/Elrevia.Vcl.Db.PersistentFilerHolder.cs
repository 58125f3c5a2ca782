/*
 * Wraps one TFiler reference, with the same single-field shape as FilerHolder but as a separate
 * type.
 */
namespace Elrevia.Vcl.Db {
    using System.Runtime.InteropServices;
    
    
    [StructLayout(LayoutKind.Auto)]
    internal struct PersistentFilerHolder {
        
        public Elrevia.Vcl.Classes.TFiler Filer;
    }
}
