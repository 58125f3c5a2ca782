/*
 * Enumerates thirteen data set states, ordinals 0 to 12.
 */
namespace Elrevia.Vcl.Db {
    
    
    /// <summary>
    /// TDataSetStates and TDataSetStatesWide give each state the bit 1 &lt;&lt; ordinal, so dsEdit
    /// (2) becomes 4. Reordering members here would break that match.
    /// </summary>
    public enum TDataSetState : byte {
        
        dsInactive = 0,
        
        dsBrowse = 1,
        
        dsEdit = 2,
        
        dsInsert = 3,
        
        dsSetKey = 4,
        
        dsCalcFields = 5,
        
        dsFilter = 6,
        
        dsNewValue = 7,
        
        dsOldValue = 8,
        
        dsCurValue = 9,
        
        dsBlockRead = 10,
        
        dsInternalCalc = 11,
        
        dsOpening = 12,
    }
}
