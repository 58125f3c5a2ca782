/*
 * Lists case-insensitive and partial-key locate options as ordinals 0 and 1.
 */
namespace Elrevia.Vcl.Db {
    
    
    public enum TLocateOption : byte {
        
        loCaseInsensitive = 0,
        
        loPartialKey = 1,
    }
}
