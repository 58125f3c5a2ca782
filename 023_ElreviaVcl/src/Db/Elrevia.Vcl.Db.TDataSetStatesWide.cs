/*
 * Set of all thirteen data set states stored in a ushort, each at bit 1 << ordinal.
 */
namespace Elrevia.Vcl.Db {
    using System;
    
    
    [Serializable()]
    [Elrevia.Delphi.System.TSetElementTypeAttribute(typeof(TDataSetState))]
    [Flags()]
    public enum TDataSetStatesWide : ushort {
        
        dsInactive = 1,
        
        dsBrowse = 2,
        
        dsEdit = 4,
        
        dsInsert = 8,
        
        dsSetKey = 16,
        
        dsCalcFields = 32,
        
        dsFilter = 64,
        
        dsNewValue = 128,
        
        dsOldValue = 256,
        
        dsCurValue = 512,
        
        dsBlockRead = 1024,
        
        dsInternalCalc = 2048,
        
        dsOpening = 4096,
    }
}
