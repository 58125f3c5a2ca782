/*
 * Declares a subrange of TFieldType covering ordinals 15 to 31, from ftBlob to ftOraClob.
 */
namespace Elrevia.Vcl.Db {
    
    
    /// <summary>
    /// Each member repeats the TFieldType ordinal of the same name, so casting ftMemo (16) between
    /// the two enums keeps its meaning. The attributes record the 15..31 bounds and the base type.
    /// </summary>
    [Elrevia.Delphi.System.TSubrangeAttribute()]
    [Elrevia.Delphi.System.TUnsignedSubrangeAttribute(15, 31, typeof(TFieldType))]
    public enum TBlobType : byte {
        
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
    }
}
