/*
 * Names the three symbol kinds found in a region definition and splits parser errors into syntax
 * and semantic errors.
 */
using Elrevia.Delphi;

namespace Elrevia.Eco.Internal.BoldRegionDefinitionParser
{
    #region Enums
    public enum TBoldRegionDefinitionSymbolType : byte
    {
        stClassName,
        stMemberName,
        stRegionName
    }

    public enum TBoldRegionParserErrorType : byte
    {
        petSyntax,
        petSemantics
    }
    #endregion
}
