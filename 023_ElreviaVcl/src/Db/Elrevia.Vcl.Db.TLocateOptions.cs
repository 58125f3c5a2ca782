/*
 * Flag form of TLocateOption at bit 1 << ordinal; both options combined give 3.
 */
namespace Elrevia.Vcl.Db {
    using System;
    
    
    [Serializable()]
    [Elrevia.Delphi.System.TSetElementTypeAttribute(typeof(TLocateOption))]
    [Flags()]
    public enum TLocateOptions : byte {
        
        loCaseInsensitive = 1,
        
        loPartialKey = 2,
    }
}
