/*
 * Byte flag set of record update types: modified 1, inserted 2, deleted 4, unmodified 8, with
 * element type RecordStatus. Unlike in TUpdateStatusSet, unmodified takes the highest bit here.
 */
namespace Elrevia.Vcl.Db {
    using System;
    
    
    [Serializable()]
    [Elrevia.Delphi.System.TSetElementTypeAttribute(typeof(RecordStatus))]
    [Flags()]
    public enum TUpdateRecordTypes : byte {
        
        rtModified = 1,
        
        rtInserted = 2,
        
        rtDeleted = 4,
        
        rtUnmodified = 8,
    }
}
