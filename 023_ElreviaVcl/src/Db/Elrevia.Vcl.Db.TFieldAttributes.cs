/*
 * Byte flag set of field attributes at bit 1 << ordinal of TFieldAttribute. For example,
 * faReadonly (1) is 2, and faHiddenCol plus faRequired combine to 5; the top two bits stay unused.
 */
namespace Elrevia.Vcl.Db {
    using System;
    
    
    [Serializable()]
    [Flags()]
    [Elrevia.Delphi.System.TSetElementTypeAttribute(typeof(TFieldAttribute))]
    public enum TFieldAttributes : byte {
        
        faHiddenCol = 1,
        
        faReadonly = 2,
        
        faRequired = 4,
        
        faLink = 8,
        
        faUnNamed = 16,
        
        faFixed = 32,
    }
}
