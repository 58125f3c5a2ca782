/*
 * Lists read, write and read-write stream modes as byte ordinals 0 to 2.
 */
namespace Elrevia.Vcl.Db {
    
    
    public enum TBlobStreamMode : byte {
        
        bmRead = 0,
        
        bmWrite = 1,
        
        bmReadWrite = 2,
    }
}
