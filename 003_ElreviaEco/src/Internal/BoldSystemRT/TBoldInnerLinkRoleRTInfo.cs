/*
 * Defines a role runtime-info type that adds nothing to TBoldRoleRTInfo, and a nested MetaClass
 * that builds its instances. The MetaClass static constructor stores one shared instance in cbi
 * and then forces TBoldInnerLinkRoleRTInfo's static constructor, which in turn forces Unit's. The
 * __n44d8890f883820620ec58307 overloads each build an instance through the constructor with the
 * same parameters.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace Elrevia.Eco.Internal.BoldSystemRT
{
	public class TBoldInnerLinkRoleRTInfo : TBoldRoleRTInfo
	{
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaClass : TBoldRoleRTInfo.TBoldRoleRTInfoClass
		{
			internal static MetaClass cbi;

			public MetaClass()
			{
				// Records which runtime type this metaclass creates.
				this.FInstanceTypeHandle = typeof(TBoldInnerLinkRoleRTInfo).TypeHandle;
				// Links to the parent metaclass's Instance.
				this.FClassParent = TBoldRoleRTInfo.TBoldRoleRTInfoClass.Instance;
			}

			static MetaClass()
			{
				TBoldInnerLinkRoleRTInfo.MetaClass.cbi = new TBoldInnerLinkRoleRTInfo.MetaClass();
				// Runs after cbi is assigned, so code reached from the outer static constructor
				// already sees cbi set.
				RuntimeHelpers.RunClassConstructor(typeof(TBoldInnerLinkRoleRTInfo).TypeHandle);
			}

			public override object __n44d8890f883820620ec58307(TBoldClassTypeInfo ClassTypeInfo, Elrevia.Eco.Internal.BoldMeta.TMoldRole MoldRole)
			{
				return new TBoldInnerLinkRoleRTInfo(ClassTypeInfo, MoldRole);
			}

			/// <summary>
			/// Only the short parameter picks this base constructor; its value is passed through
			/// unchanged.
			/// </summary>
			public override object __n44d8890f883820620ec58307(TBoldClassTypeInfo ClassTypeInfo, Elrevia.Eco.Internal.BoldMeta.TMoldRole MoldRole, short InnerLinkDummy)
			{
				return new TBoldInnerLinkRoleRTInfo(ClassTypeInfo, MoldRole, InnerLinkDummy);
			}

			public override object __n44d8890f883820620ec58307(TBoldClassTypeInfo ClassTypeInfo, Elrevia.Eco.Internal.BoldMeta.TMoldMember moldMember)
			{
				return new TBoldInnerLinkRoleRTInfo(ClassTypeInfo, moldMember);
			}
		}

		static TBoldInnerLinkRoleRTInfo()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldSystemRT.Unit).TypeHandle);
		}

		public TBoldInnerLinkRoleRTInfo(TBoldClassTypeInfo ClassTypeInfo, Elrevia.Eco.Internal.BoldMeta.TMoldRole MoldRole) : base(ClassTypeInfo, MoldRole)
		{
		}

		public TBoldInnerLinkRoleRTInfo(TBoldClassTypeInfo ClassTypeInfo, Elrevia.Eco.Internal.BoldMeta.TMoldRole MoldRole, short InnerLinkDummy) : base(ClassTypeInfo, MoldRole, InnerLinkDummy)
		{
		}

		public TBoldInnerLinkRoleRTInfo(TBoldClassTypeInfo ClassTypeInfo, Elrevia.Eco.Internal.BoldMeta.TMoldMember moldMember) : base(ClassTypeInfo, moldMember)
		{
		}
	}
}
