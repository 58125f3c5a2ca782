/*
 * Flags form of TTableScope: tsView at ordinal 3 becomes 8, and all four scopes combine to 0x0F in
 * a byte.
 */
namespace Elrevia.Vcl.SqlExpr
{
    using Elrevia.Delphi.System;
    using System;

    [Serializable, Flags, TSetElementType(typeof(TTableScope))]
    public enum TTableScopes : byte
    {
        tsSynonym = 1,
        tsSysTable = 2,
        tsTable = 4,
        tsView = 8
    }
}
