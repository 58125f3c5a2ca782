/*
 * Byte flag set of parameter directions at bit 1 << ordinal; for example, ptInputOutput (3) is 8.
 * The empty set (0) therefore differs from a set holding only ptUnknown (1).
 */
namespace Elrevia.Vcl.Db {
    using System;
    
    
    [Serializable()]
    [Flags()]
    [Elrevia.Delphi.System.TSetElementTypeAttribute(typeof(TParamType))]
    public enum TParamTypes : byte {
        
        ptUnknown = 1,
        
        ptInput = 2,
        
        ptOutput = 4,
        
        ptInputOutput = 8,
        
        ptResult = 16,
    }
}
