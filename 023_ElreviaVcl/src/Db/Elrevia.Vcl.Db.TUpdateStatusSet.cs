/*
 * Flag form of TUpdateStatus at bit 1 << ordinal, so usModified | usDeleted is 10. Its bit order
 * differs from TUpdateRecordTypes, so raw values cannot be cast between the two.
 */
namespace Elrevia.Vcl.Db {
    using System;
    
    
    [Serializable()]
    [Elrevia.Delphi.System.TSetElementTypeAttribute(typeof(TUpdateStatus))]
    [Flags()]
    public enum TUpdateStatusSet : byte {
        
        usUnmodified = 1,
        
        usModified = 2,
        
        usInserted = 4,
        
        usDeleted = 8,
    }
}
