/*
 * Enumerates fifteen data notifications, ordinals 0 to 14, from a single field change up to a
 * disabled-state change.
 */
namespace Elrevia.Vcl.Db {
    
    
    /// <summary>
    /// All fifteen values fit in a byte. DataEventRecord stores one of them next to its Info
    /// payload, so adding a member here needs no change there.
    /// </summary>
    public enum TDataEvent : byte {
        
        deFieldChange = 0,
        
        deRecordChange = 1,
        
        deDataSetChange = 2,
        
        deDataSetScroll = 3,
        
        deLayoutChange = 4,
        
        deUpdateRecord = 5,
        
        deUpdateState = 6,
        
        deCheckBrowseMode = 7,
        
        dePropertyChange = 8,
        
        deFieldListChange = 9,
        
        deFocusControl = 10,
        
        deParentScroll = 11,
        
        deConnectChange = 12,
        
        deReconcileError = 13,
        
        deDisabledStateChange = 14,
    }
}
