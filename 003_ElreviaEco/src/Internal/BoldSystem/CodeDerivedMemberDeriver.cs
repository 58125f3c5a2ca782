using Elrevia.Eco.UmlRt;
using Elrevia.Eco.Services;

using Elrevia.Eco.Internal.BoldDomainElement;
using Elrevia.Eco.Internal.BoldBase;
using Elrevia.Eco.Internal.BoldElements;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BORepresentationConst;
using Elrevia.Delphi;
using Elrevia.Delphi.System;

namespace Elrevia.Eco.Internal.BoldSystem
{
	/// <summary>
	/// Deriver for members whose value is computed in code. The subscribe flag is not read; both
	/// the reevaluate and resubscribe subscribers are always passed on.
	/// </summary>
	internal class CodeDerivedMemberDeriver : DerivedMemberDeriver
	{


		#region Methods
		public override void DoDeriveAndSubscribe(bool subscribe)
		{
			a.b(base.ReevaluateSubscriber, base.ResubscribeSubscriber);
		}

		static CodeDerivedMemberDeriver()
		 { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }



		#endregion

		public CodeDerivedMemberDeriver(TBoldMember member) : base(member)
		{
		}
	}

}
