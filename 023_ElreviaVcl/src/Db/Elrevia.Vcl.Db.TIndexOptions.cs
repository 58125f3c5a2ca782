/*
 * Byte flag set of index options at bit 1 << ordinal of TIndexOption; a primary, unique,
 * descending index is 1 + 2 + 4 = 7. It is also the filter type that
 * IProviderSupport.PSGetIndexDefs takes.
 */
namespace Elrevia.Vcl.Db {
    using System;
    
    
    [Serializable()]
    [Flags()]
    [Elrevia.Delphi.System.TSetElementTypeAttribute(typeof(TIndexOption))]
    public enum TIndexOptions : byte {
        
        ixPrimary = 1,
        
        ixUnique = 2,
        
        ixDescending = 4,
        
        ixCaseInsensitive = 8,
        
        ixExpression = 16,
        
        ixNonMaintained = 32,
    }
}
