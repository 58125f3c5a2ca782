/*
 * Flag set covering every TFieldType, each at bit 1 << ordinal; for example, ftUnknown (0) is 1
 * and ftBlob (15) is 32768.
 */
namespace Elrevia.Vcl.Db {
    using System;
    
    
    [Serializable()]
    [Elrevia.Delphi.System.TSetElementTypeAttribute(typeof(TFieldType))]
    [Flags()]
    public enum TFieldTypes : ulong {
        
        ftUnknown = 1,
        
        ftString = 2,
        
        ftSmallint = 4,
        
        ftInteger = 8,
        
        ftWord = 16,
        
        ftBoolean = 32,
        
        ftFloat = 64,
        
        ftCurrency = 128,
        
        ftBCD = 256,
        
        ftDate = 512,
        
        ftTime = 1024,
        
        ftDateTime = 2048,
        
        ftBytes = 4096,
        
        ftVarBytes = 8192,
        
        ftAutoInc = 16384,
        
        ftBlob = 32768,
        
        ftMemo = 65536,
        
        ftGraphic = 131072,
        
        ftFmtMemo = 262144,
        
        ftParadoxOle = 524288,
        
        ftDBaseOle = 1048576,
        
        ftTypedBinary = 2097152,
        
        ftCursor = 4194304,
        
        ftFixedChar = 8388608,
        
        ftWideString = 16777216,
        
        ftLargeint = 33554432,
        
        ftADT = 67108864,
        
        ftArray = 134217728,
        
        ftReference = 268435456,
        
        ftDataSet = 536870912,
        
        ftOraBlob = 1073741824,
        
        ftOraClob = 2147483648,
        
        /// <summary>
        /// From here on the values exceed 32 bits, so any code that masks or converts this set must
        /// use 64-bit arithmetic to keep these members.
        /// </summary>
        ftVariant = 4294967296,
        
        ftInterface = 8589934592,
        
        ftIDispatch = 17179869184,
        
        ftGuid = 34359738368,
        
        ftTimeStamp = 68719476736,
        
        ftFMTBcd = 137438953472,
    }
}
