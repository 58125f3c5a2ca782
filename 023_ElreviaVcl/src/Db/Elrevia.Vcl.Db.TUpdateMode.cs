/*
 * Lists where-all, where-changed and where-key-only update modes as byte ordinals 0 to 2.
 */
namespace Elrevia.Vcl.Db {
    
    
    public enum TUpdateMode : byte {
        
        upWhereAll = 0,
        
        upWhereChanged = 1,
        
        upWhereKeyOnly = 2,
    }
}
