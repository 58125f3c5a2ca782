/*
 * Byte enum of three SQL styles: columns, parameters and values.
 */
namespace Elrevia.Eco.Internal.BoldPMDefs {
    public enum TBoldSQLStyle : byte {
        ssColumns = 0,
        ssParameters = 1,
        ssValues = 2,
    }
}
