/*
 * Reports OK, BOF, EOF or error as byte ordinals 0 to 3.
 */
namespace Elrevia.Vcl.Db {
    
    
    public enum TGetResult : byte {
        
        grOK = 0,
        
        grBOF = 1,
        
        grEOF = 2,
        
        grError = 3,
    }
}
