/*
 * Byte flag set for the eight TFieldType members ftWideString (24) to ftOraClob (31). The bit
 * index is the ordinal minus 24, so ftLargeint (25) is 2 and ftOraClob is 128, filling the byte
 * exactly.
 */
namespace Elrevia.Vcl.Db {
    using System;
    
    
    [Serializable()]
    [Flags()]
    [Elrevia.Delphi.System.TSetElementTypeAttribute(typeof(TFieldType))]
    public enum TLargeFieldTypes : byte {
        
        ftWideString = 1,
        
        ftLargeint = 2,
        
        ftADT = 4,
        
        ftArray = 8,
        
        ftReference = 16,
        
        ftDataSet = 32,
        
        ftOraBlob = 64,
        
        ftOraClob = 128,
    }
}
