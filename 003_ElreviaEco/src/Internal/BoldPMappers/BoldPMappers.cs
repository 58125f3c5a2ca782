/*
 * Bundles an id translation list into one struct. A second struct holds custom and default member
 * mapper lists, an int fetch mode and a member id list. The file also declares a callback type
 * that is handed a TBoldPSParams.
 */
using Elrevia.Delphi;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldMeta;
using Elrevia.Eco.Internal.BoldPSParams;
using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
using Elrevia.Eco.Internal.BoldValueInterfaces;

namespace Elrevia.Eco.Internal.BoldPMappers
{
    #region Classes
    internal struct TranslationContext
    {
        public TBoldIDTranslationList TranslationList;
    }

    internal struct FetchMembersContext
    {
        public TBoldMemberPersistenceMapperList CustomFetchMemberList;
        public TBoldMemberPersistenceMapperList DefaultFetchMemberList;
        public int FetchMode;
        public TBoldMemberIdList MemberIdList;
    }
    #endregion

    #region Delegate Types
    public delegate void TBoldPreparePSParams(TBoldPSParams PSParams);
    #endregion
}
