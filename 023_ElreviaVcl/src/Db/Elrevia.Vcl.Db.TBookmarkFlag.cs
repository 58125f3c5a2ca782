/*
 * Lists four bookmark states, current, BOF, EOF and inserted, as byte ordinals 0 to 3.
 */
namespace Elrevia.Vcl.Db {
    
    
    public enum TBookmarkFlag : byte {
        
        bfCurrent = 0,
        
        bfBOF = 1,
        
        bfEOF = 2,
        
        bfInserted = 3,
    }
}
