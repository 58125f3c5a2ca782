/*
 * Lists five parameter directions, from unknown to result, as byte ordinals 0 to 4.
 */
namespace Elrevia.Vcl.Db {
    
    
    public enum TParamType : byte {
        
        ptUnknown = 0,
        
        ptInput = 1,
        
        ptOutput = 2,
        
        ptInputOutput = 3,
        
        ptResult = 4,
    }
}
