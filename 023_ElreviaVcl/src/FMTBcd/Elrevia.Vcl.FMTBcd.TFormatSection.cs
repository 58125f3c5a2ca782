/*
 * Selects the positive, negative or zero section of a format as byte ordinals 0 to 2.
 */
namespace Elrevia.Vcl.FMTBcd {
    
    
    public enum TFormatSection : byte {
        
        sectionPositive = 0,
        
        sectionNegative = 1,
        
        sectionZero = 2,
    }
}
