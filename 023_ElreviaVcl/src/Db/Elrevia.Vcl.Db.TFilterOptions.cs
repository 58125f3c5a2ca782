/*
 * Flag form of TFilterOption at bit 1 << ordinal, so both options together make 3.
 */
namespace Elrevia.Vcl.Db {
    using System;
    
    
    [Serializable()]
    [Elrevia.Delphi.System.TSetElementTypeAttribute(typeof(TFilterOption))]
    [Flags()]
    public enum TFilterOptions : byte {
        
        foCaseInsensitive = 1,
        
        foNoPartialCompare = 2,
    }
}
