/*
 * Lists unmodified, modified, inserted and deleted statuses as byte ordinals 0 to 3.
 */
namespace Elrevia.Vcl.Db {
    
    
    public enum TUpdateStatus : byte {
        
        usUnmodified = 0,
        
        usModified = 1,
        
        usInserted = 2,
        
        usDeleted = 3,
    }
}
