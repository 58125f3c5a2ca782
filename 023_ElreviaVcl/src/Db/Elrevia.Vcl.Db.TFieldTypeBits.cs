/*
 * Flag set over TFieldType starting at ftBCD. Each member's bit index is its TFieldType ordinal
 * minus 8, so ftBCD (8) is 1 and ftBlob (15) is 2^7 = 128.
 */
namespace Elrevia.Vcl.Db {
    using System;
    
    
    [Serializable()]
    [Flags()]
    [Elrevia.Delphi.System.TSetElementTypeAttribute(typeof(TFieldType))]
    public enum TFieldTypeBits : ulong {
        
        ftBCD = 1,
        
        ftDate = 2,
        
        ftTime = 4,
        
        ftDateTime = 8,
        
        ftBytes = 16,
        
        ftVarBytes = 32,
        
        ftAutoInc = 64,
        
        ftBlob = 128,
        
        ftMemo = 256,
        
        ftGraphic = 512,
        
        ftFmtMemo = 1024,
        
        ftParadoxOle = 2048,
        
        ftDBaseOle = 4096,
        
        ftTypedBinary = 8192,
        
        ftCursor = 16384,
        
        ftFixedChar = 32768,
        
        ftWideString = 65536,
        
        ftLargeint = 131072,
        
        ftADT = 262144,
        
        ftArray = 524288,
        
        ftReference = 1048576,
        
        ftDataSet = 2097152,
        
        ftOraBlob = 4194304,
        
        ftOraClob = 8388608,
        
        ftVariant = 16777216,
        
        ftInterface = 33554432,
        
        ftIDispatch = 67108864,
        
        ftGuid = 134217728,
        
        ftTimeStamp = 268435456,
        
        ftFMTBcd = 536870912,
    }
}
