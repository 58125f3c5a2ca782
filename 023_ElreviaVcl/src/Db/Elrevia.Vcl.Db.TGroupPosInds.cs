/*
 * Flag form of TGroupPosInd at bit 1 << ordinal, so gbFirst | gbLast is 5.
 */
namespace Elrevia.Vcl.Db {
    using System;
    
    
    [Serializable()]
    [Flags()]
    [Elrevia.Delphi.System.TSetElementTypeAttribute(typeof(TGroupPosInd))]
    public enum TGroupPosInds : byte {
        
        gbFirst = 1,
        
        gbMiddle = 2,
        
        gbLast = 4,
    }
}
