/*
 * Declares small structs that each hold one to three related values: a value space, an expression
 * name, a locking precondition, an OCL condition, a member with its class and column names, or a
 * parameterized object with an id list. It also declares a delegate that returns a string.
 */
using Elrevia.Delphi;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
using Elrevia.Eco.Internal.BoldMemberExpressionTranslation;
using Elrevia.Eco.Internal.BoldMeta;
using Elrevia.Eco.Internal.BoldPMappers;
using Elrevia.Eco.Internal.BoldRootObjectHandles;
using Elrevia.Eco.Internal.BoldStreamManager;
using Elrevia.Eco.IOCL;
using Elrevia.Eco.Internal.BoldExprParser;
using Elrevia.Eco.Internal.BoldSortSupport;
using Elrevia.Eco.Internal.BoldUpdatePrecondition;
using Elrevia.Eco.Internal.BoldOclLightWeightNodes;
using Elrevia.Eco.Internal.BoldDBInterfaces;

namespace Elrevia.Eco.Internal.BoldPMappersDefault
{
    internal struct ValueSpaceContext
    {
        public IBoldValueSpace ValueSpace;
    }

    internal struct ExpressionNameContext
    {
        public string ExpressionName;
    }

    internal struct PreconditionContext
    {
        public TBoldOptimisticLockingPrecondition Precondition;
    }

    internal struct OclConditionContext
    {
        public TBoldOclCondition OclCondition;
    }

    internal struct MemberColumnsContext
    {
        public TMoldMember MoldMember;
        public string ColumnNames;
        public TMoldClass MoldClass;
    }

    internal struct ParameterizedIdListContext
    {
        public IBoldParameterized Parameterized;
        public TBoldObjectIdList IdList;
    }

    #region Delegate Types
    /// <summary>
    /// The delegate takes no arguments, so each call must build its string from state that its
    /// target already holds.
    /// </summary>
    public delegate string TExternalIdGenerator();
    #endregion
}
