/*
 * Callback taking a new and an old member mapping plus an untyped parameter.
 */
using Elrevia.Eco.Internal.BoldSQLMappingInfo;

namespace Elrevia.Eco.Internal.BoldDbEvolutor {
    public delegate void TBoldMemberMappingPairAction(TBoldMemberMappingInfo NewMemberMapping, TBoldMemberMappingInfo OldMemberMapping, object Param);
}
