/*
 * Byte flag set of TProviderFlag at bit 1 << ordinal, so pfInWhere | pfInKey is 6 and all four
 * together are 15.
 */
namespace Elrevia.Vcl.Db {
    using System;
    
    
    [Serializable()]
    [Flags()]
    [Elrevia.Delphi.System.TSetElementTypeAttribute(typeof(TProviderFlag))]
    public enum TProviderFlags : byte {
        
        pfInUpdate = 1,
        
        pfInWhere = 2,
        
        pfInKey = 4,
        
        pfHidden = 8,
    }
}
