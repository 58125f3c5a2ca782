/*
 * Derives the value of an OCL-derived member. It looks up a named OCL expression for the class
 * that declares the member and evaluates it on the member, passing the reevaluate and resubscribe
 * subscribers. The nested class records this type's handle and parent and builds a new deriver for
 * a given member.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Eco.Internal.BoldBase;
using Elrevia.Eco.Internal.BoldSystemRT;

namespace Elrevia.Eco.Internal.BoldSystem
{
	internal class OclDerivedMemberDeriver : DerivedMemberDeriver
	{
		public override void DoDeriveAndSubscribe(bool subscribe)
		{
			TOCLExpression expression = TBoldSystem.ClassObject.GetOCLExpression(((TBoldClassTypeInfo)((TBoldDerivedMemberRTInfo)Member.get_BoldMemberRTInfo()).get_ClassTypeInfoThatContainsThisMember()).get_IntfType(), ((TBoldDerivedMemberRTInfo)Member.get_BoldMemberRTInfo()).get_ExpressionName());
			expression.Evaluate(Member, ReevaluateSubscriber, ResubscribeSubscriber);
		}

		static OclDerivedMemberDeriver()
		{
			// Forces the static constructor of Unit to run before this type is used.
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		public OclDerivedMemberDeriver(TBoldMember member) : base(member)
		{
		}

		[ComVisible(false)]
		[CLSCompliant(false)]
		protected internal 
			class qa : DerivedMemberDeriver.qb
		{
			public static qa bsh;

			public qa() : base()
			{
				// Links this descriptor to the deriver type and to the base class's own singleton
				// as parent.
				FInstanceTypeHandle = typeof(OclDerivedMemberDeriver).TypeHandle;
				FClassParent = DerivedMemberDeriver.qb.bsi;
			}
			
			static qa()
			{
				// The singleton is assigned before the outer type's static constructor is forced
				// to run.
				bsh = new qa();
				RuntimeHelpers.RunClassConstructor(typeof(OclDerivedMemberDeriver).TypeHandle);
			}
			
			public override object __n44d8890f883820620ec58307(TBoldMember member)
			{
				return new OclDerivedMemberDeriver(member);
			}
		}
	}
}
