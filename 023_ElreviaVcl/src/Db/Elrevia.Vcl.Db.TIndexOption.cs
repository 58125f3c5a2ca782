/*
 * Lists six index options, primary to non-maintained, as ordinals 0 to 5, matching TIndexOptions
 * bit by bit.
 */
namespace Elrevia.Vcl.Db {
    
    
    public enum TIndexOption : byte {
        
        ixPrimary = 0,
        
        ixUnique = 1,
        
        ixDescending = 2,
        
        ixCaseInsensitive = 3,
        
        ixExpression = 4,
        
        ixNonMaintained = 5,
    }
}
