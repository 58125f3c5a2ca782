/*
 * Lists first, middle and last group positions as byte ordinals 0 to 2.
 */
namespace Elrevia.Vcl.Db {
    
    
    public enum TGroupPosInd : byte {
        
        gbFirst = 0,
        
        gbMiddle = 1,
        
        gbLast = 2,
    }
}
