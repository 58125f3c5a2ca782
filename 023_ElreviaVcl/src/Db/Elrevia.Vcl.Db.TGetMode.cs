/*
 * Picks the current, next or prior position as byte ordinals 0 to 2.
 */
namespace Elrevia.Vcl.Db {
    
    
    public enum TGetMode : byte {
        
        gmCurrent = 0,
        
        gmNext = 1,
        
        gmPrior = 2,
    }
}
