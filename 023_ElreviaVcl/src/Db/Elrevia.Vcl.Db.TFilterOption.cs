/*
 * Lists two filter options, case-insensitive matching and no partial compare, as ordinals 0 and 1.
 */
namespace Elrevia.Vcl.Db {
    
    
    public enum TFilterOption : byte {
        
        foCaseInsensitive = 0,
        
        foNoPartialCompare = 1,
    }
}
