/*
 * Pairs a TDataEvent kind with an untyped Info object, so one value carries both an event and its
 * payload.
 */
namespace Elrevia.Vcl.Db {
    using System.Runtime.InteropServices;
    
    
    [StructLayout(LayoutKind.Auto)]
    internal struct DataEventRecord {
        
        public object Info;
        
        public TDataEvent Event;
    }
}
