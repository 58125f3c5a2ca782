/*
 * Declares two structs. The first gathers a value space, a member id, an int fetch mode, four
 * object id lists (failures, closest end, remote end and unprocessed objects), a translation list
 * and an int time stamp. The second pairs an object id list and an SQL name space with a
 * change-point condition.
 */
using Elrevia.Delphi;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldPMappers;
using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
using Elrevia.Eco.Internal.BoldTimestamping;
using Elrevia.Eco.Internal.BoldSortSupport;
using Elrevia.Eco.Internal.BoldSQLQuery;
using Elrevia.Eco.Condition.Temporal;


namespace Elrevia.Eco.Internal.BoldPMappersLinkDefault
{
    internal struct LinkFetchContext
    {
        public IBoldValueSpace ValueSpace;
        public TBoldMemberID MemberID;
        public int FetchMode;
        public TBoldObjectIdList FailureList;
        public TBoldObjectIdList ListOfClosestEnd;
        public TBoldObjectIdList ListOfRemoteEnd;
        public TBoldIDTranslationList TranslationList;
        public TBoldObjectIdList UnprocessedObjects;
        public int timeStamp;
    }

    internal struct ChangePointContext
    {
        public TBoldObjectIdList ObjectIdList;
        public TBoldSQLNameSpace NameSpace;
        public TBoldChangePointCondition Condition;
    }
}
