/*
 * Selects how BoldExpandName expands a name; only xtSQL changes its characters.
 */
namespace Elrevia.Eco.Internal.BoldNameExpander
{
    using System;

    public enum TExpansionType : byte
    {
        xtDelphi = 0,
        xtExpression = 2,
        xtSQL = 1
    }
}
