/*
 * Derives an OCL-derived member by passing its reevaluate and resubscribe subscribers to
 * DerivationHelper.DeriveAndSubscribe.
 */
namespace Elrevia.Eco.Internal.BoldSystem
{
    internal class OclDerivedMemberDeriver : DerivedMemberDeriver
    {
        protected override void DoDeriveAndSubscribe(bool subscribe)
        {
            DerivationHelper.DeriveAndSubscribe(ReevaluateSubscriber, ResubscribeSubscriber);
        }

        public OclDerivedMemberDeriver(TBoldMember member)
            : base(member)
        {
        }
    }
}
