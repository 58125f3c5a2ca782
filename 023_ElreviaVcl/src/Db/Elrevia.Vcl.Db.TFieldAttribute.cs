/*
 * Lists six field attributes as ordinals 0 to 5; TFieldAttributes gives each the bit 1 << ordinal.
 */
namespace Elrevia.Vcl.Db {
    
    
    public enum TFieldAttribute : byte {
        
        faHiddenCol = 0,
        
        faReadonly = 1,
        
        faRequired = 2,
        
        faLink = 3,
        
        faUnNamed = 4,
        
        faFixed = 5,
    }
}
