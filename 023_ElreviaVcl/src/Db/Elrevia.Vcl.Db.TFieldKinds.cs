/*
 * Byte flag set of field kinds at bit 1 << ordinal; for example, fkLookup (2) is 4, and fkData |
 * fkCalculated is 3.
 */
namespace Elrevia.Vcl.Db {
    using System;
    
    
    [Serializable()]
    [Elrevia.Delphi.System.TSetElementTypeAttribute(typeof(TFieldKind))]
    [Flags()]
    public enum TFieldKinds : byte {
        
        fkData = 1,
        
        fkCalculated = 2,
        
        fkLookup = 4,
        
        fkInternalCalc = 8,
        
        fkAggregate = 16,
    }
}
