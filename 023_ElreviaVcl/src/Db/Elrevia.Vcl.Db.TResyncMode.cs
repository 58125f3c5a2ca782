/*
 * Two-bit flag set, rmExact 1 and rmCenter 2, whose element type is given as LocateMode; both
 * together give 3.
 */
namespace Elrevia.Vcl.Db {
    using System;
    
    
    [Serializable()]
    [Elrevia.Delphi.System.TSetElementTypeAttribute(typeof(LocateMode))]
    [Flags()]
    public enum TResyncMode : byte {
        
        rmExact = 1,
        
        rmCenter = 2,
    }
}
