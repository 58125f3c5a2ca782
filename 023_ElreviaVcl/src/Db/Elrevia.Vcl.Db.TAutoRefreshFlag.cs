/*
 * Lists three auto-refresh choices as byte-sized ordinals 0 to 2.
 */
namespace Elrevia.Vcl.Db {
    
    
    public enum TAutoRefreshFlag : byte {
        
        arNone = 0,
        
        arAutoInc = 1,
        
        arDefault = 2,
    }
}
