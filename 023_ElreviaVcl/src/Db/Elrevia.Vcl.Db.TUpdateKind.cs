/*
 * Lists modify, insert and delete update kinds as ordinals 0 to 2; PSUpdateRecord takes one of
 * them.
 */
namespace Elrevia.Vcl.Db {
    
    
    public enum TUpdateKind : byte {
        
        ukModify = 0,
        
        ukInsert = 1,
        
        ukDelete = 2,
    }
}
