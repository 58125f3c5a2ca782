/*
 * Lists five field kinds, from plain data to aggregate, as byte ordinals 0 to 4.
 */
namespace Elrevia.Vcl.Db {
    
    
    public enum TFieldKind : byte {
        
        fkData = 0,
        
        fkCalculated = 1,
        
        fkLookup = 2,
        
        fkInternalCalc = 3,
        
        fkAggregate = 4,
    }
}
