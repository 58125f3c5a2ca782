/*
 * Lists fail, abort and retry outcomes as byte ordinals 0 to 2.
 */
namespace Elrevia.Vcl.Db {
    
    
    public enum TDataAction : byte {
        
        daFail = 0,
        
        daAbort = 1,
        
        daRetry = 2,
    }
}
