/*
 * Lists four cursor choices, default, hourglass, SQL wait and other, as byte ordinals 0 to 3.
 */
namespace Elrevia.Vcl.Db {
    
    
    public enum TDBScreenCursor : byte {
        
        dcrDefault = 0,
        
        dcrHourGlass = 1,
        
        dcrSQLWait = 2,
        
        dcrOther = 3,
    }
}
