/*
 * Lists four provider flags, in update, in where, in key and hidden, as ordinals 0 to 3.
 */
namespace Elrevia.Vcl.Db {
    
    
    public enum TProviderFlag : byte {
        
        pfInUpdate = 0,
        
        pfInWhere = 1,
        
        pfInKey = 2,
        
        pfHidden = 3,
    }
}
