/*
 * Enumerates 38 field data types, ordinals 0 to 37, which the subrange and set enums in this
 * namespace are keyed to by name.
 */
namespace Elrevia.Vcl.Db {
    
    
    /// <summary>
    /// TBlobType copies ordinals 15 to 31, TLargeFieldTypes 24 to 31, TFieldTypeBits 8 to 37 and
    /// TFieldTypes all of them. Inserting or renumbering a member here leaves those enums out of
    /// step.
    /// </summary>
    public enum TFieldType : byte {
        
        ftUnknown = 0,
        
        ftString = 1,
        
        ftSmallint = 2,
        
        ftInteger = 3,
        
        ftWord = 4,
        
        ftBoolean = 5,
        
        ftFloat = 6,
        
        ftCurrency = 7,
        
        ftBCD = 8,
        
        ftDate = 9,
        
        ftTime = 10,
        
        ftDateTime = 11,
        
        ftBytes = 12,
        
        ftVarBytes = 13,
        
        ftAutoInc = 14,
        
        ftBlob = 15,
        
        ftMemo = 16,
        
        ftGraphic = 17,
        
        ftFmtMemo = 18,
        
        ftParadoxOle = 19,
        
        ftDBaseOle = 20,
        
        ftTypedBinary = 21,
        
        ftCursor = 22,
        
        ftFixedChar = 23,
        
        ftWideString = 24,
        
        ftLargeint = 25,
        
        ftADT = 26,
        
        ftArray = 27,
        
        ftReference = 28,
        
        ftDataSet = 29,
        
        ftOraBlob = 30,
        
        ftOraClob = 31,
        
        /// <summary>
        /// From ftVariant (32) onward, a set needs more than 32 bits, which is why TFieldTypes is a
        /// ulong.
        /// </summary>
        ftVariant = 32,
        
        ftInterface = 33,
        
        ftIDispatch = 34,
        
        ftGuid = 35,
        
        ftTimeStamp = 36,
        
        ftFMTBcd = 37,
    }
}
