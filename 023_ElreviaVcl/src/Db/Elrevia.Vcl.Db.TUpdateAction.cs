/*
 * Lists five update outcomes, fail, abort, skip, retry and applied, as byte ordinals 0 to 4.
 */
namespace Elrevia.Vcl.Db {
    
    
    public enum TUpdateAction : byte {
        
        uaFail = 0,
        
        uaAbort = 1,
        
        uaSkip = 2,
        
        uaRetry = 3,
        
        uaApplied = 4,
    }
}
