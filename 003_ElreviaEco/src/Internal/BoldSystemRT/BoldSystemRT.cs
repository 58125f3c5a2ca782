/*
 * Builds the run-time description of one end of an association and links it to the rest of the
 * model. Each constructor reads the model role, packs its boolean traits into element flags and
 * its default region mode into bits of the internal state, and picks the boxed content type.
 * InitializeAssociationRoles runs later, once per association, after every class's members exist.
 * It ties the two ends to each other, wires link-class roles and inner link roles when there is a
 * link class, fills the qualifiers, and copies the result into each subclass's copy of the role.
 * The remaining members expose this data through the UML and Eco association-end interfaces, and a
 * small adapter presents a qualifier member as an IQualifier.
 */
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldMeta;
using Elrevia.Eco.Internal.BoldTaggedValueSupport;
using Elrevia.Eco.Internal.BoldUMLTypes;
using Elrevia.Eco.Internal.RTModelConst;
using Elrevia.Eco.UmlRt;
using Elrevia.Delphi.System;
using Elrevia.Eco.Internal.BoldIndexableList;
using Elrevia.Eco.Internal.BoldStreams;
using System.ComponentModel;
using Elrevia.Eco.Internal.BoldUtils;
using System;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.SysUtils;
using Elrevia.Delphi;
using Elrevia.Eco.Internal.BoldBase;
using Elrevia.Eco.Internal.BoldLogHandler;
using Elrevia.Eco.Internal.BoldDefaultStreamNames;
using Elrevia.Eco.Internal.BoldIndex;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Vcl.SysConst;
namespace Elrevia.Eco.Internal.BoldSystemRT
{
	#pragma warning disable 1591

	/// <summary>
	/// Run-time info for one association end. The constructors leave every field about the far end
	/// and the link class at its default. These fields are filled only by
	/// InitializeAssociationRoles, so they read null, zero or false until that has run for the
	/// owning association.
	/// </summary>
	public class TBoldRoleRTInfo : TBoldMemberRTInfo, IAssociationEnd, IEcoAssociationEnd
	{
		/// <summary>
		/// Each constant is a distinct single bit, written with SetElementFlag and read with
		/// GetElementFlag.
		/// </summary>
		private const int FlagLazyExpected = 8;
		private const int FlagStoredInObject = 16;
		private const int FlagMulti = 32;
		private const int FlagSingle = 64;
		private const int FlagNoDbCompare = 512;
		private const int FlagToBeRemoved = 1024;
		private const int FlagIndirect = 2048;
		private const int FlagNavigable = 4096;
		private const int FlagOrdered = 8192;
		private const int FlagOtherEndOrdered = 16384;
		private const int FlagMandatory = 32768;
		private const int FlagForceOtherEnd = 65536;
		private const int FlagQualifierMulti = 131072;
		/// <summary>
		/// The mask and shift select bits 24 to 26, so only region mode values 0 to 7 fit.
		/// </summary>
		private const uint RegionModeMask = 0x07000000u;
		private const uint RegionModeShift = 24u;

		/// <summary>
		/// Carries the system type info down the recursive subclass walk; it is passed by ref.
		/// </summary>
		private struct TInitContext
		{
			public TBoldSystemTypeInfo SystemTypeInfo;
		}

		internal TBoldClassTypeInfo fClassTypeInfoOfOtherEnd;
		/// <summary>
		/// Index of the far role within its class, or -1 when the association has no role member at
		/// the far end.
		/// </summary>
		internal int fIndexOfOtherEnd;
		internal TBoldClassTypeInfo fLinkClassTypeInfo;
		/// <summary>
		/// For a link-class role these are its own index and the index of its sibling in the link
		/// class. For an indirect main role, "own" holds the link-class role leading back to this
		/// role's class.
		/// </summary>
		internal int fOtherIndexInLinkClass;
		internal int fOwnIndexInLinkClass;
		internal TBoldMemberRTInfoList fQualifiers;
		/// <summary>
		/// For an end whose association has a link class, this is overwritten with a link-class
		/// role, not the far main role.
		/// </summary>
		internal TBoldRoleRTInfo fRoleRTInfoOfOtherEnd;
		internal TBoldRoleType fRoleType;
		internal string fMultiplicity;
		internal TChangeableKind fChangeability;
		internal TAggregationKind fAggregation;
		internal TDeleteAction fDeleteAction;
		internal string fAssociationStereotype;
		/// <summary>
		/// Taken from the model role's BoxedType when it is set, otherwise chosen by the
		/// constructor from multiplicity and indirection.
		/// </summary>
		internal System.Type fBoxedContentType;

		[Browsable(false)]
		public int IndexOfLinkObjectRole {[global:: System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]get{return this.GetIndexOfLinkObjectRole();}}
		[Browsable(false)]
		public int IndexOfMainRole {[global:: System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]get{return this.GetIndexOfMainRole();}}
		[Browsable(false)]
		public TBoldClassTypeInfo ClassTypeInfoOfOtherEnd {get{return fClassTypeInfoOfOtherEnd;}}
		[Browsable(false)]
		public int IndexOfOtherEnd {get{return fIndexOfOtherEnd;}}
		[Browsable(false)]
		public bool ForceOtherEnd {get{return GetElementFlag(FlagForceOtherEnd);}}
		[Browsable(false)]
		public bool IsIndirect {get{return GetElementFlag(FlagIndirect);}}
		[Browsable(false)]
		public bool IsOrdered {get{return GetElementFlag(FlagOrdered);}}
		[Browsable(false)]
		public bool IsQualified {get{return GetIsQualified();}}
		[Browsable(false)]
		public bool IsQualifiedMulti {get{return GetElementFlag(FlagQualifierMulti);}}
		[Browsable(false)]
		public TBoldClassTypeInfo LinkClassTypeInfo {get{return fLinkClassTypeInfo;}}
		[Browsable(false)]
		public bool Mandatory {get{return GetElementFlag(FlagMandatory);}}
		[Browsable(false)]
		public string InternalMultiplicity {get{return fMultiplicity;}}
		[Browsable(false)]
		public bool OtherEndOrdered {get{return GetElementFlag(FlagOtherEndOrdered);}}
		[Browsable(false)]
		public int OtherIndexInLinkClass {get{return fOtherIndexInLinkClass;}}
		[Browsable(false)]
		public int OwnIndexInLinkClass {get{return fOwnIndexInLinkClass;}}
		[Browsable(false)]
		public TBoldMemberRTInfoList InternalQualifiers {get{return GetQualifiers();}}
		[Browsable(false)]
		public TBoldRoleRTInfo RoleRTInfoOfOtherEnd {get{return fRoleRTInfoOfOtherEnd;}}
		[Browsable(false)]
		public TBoldRoleType RoleType {get{return fRoleType;}}
		[Browsable(false)]
		public TChangeableKind OldChangeability {get{return fChangeability;}}
		[Browsable(false)]
		public TAggregationKind InternalAggregation {get{return fAggregation;}}
		[Browsable(false)]
		public TDeleteAction DeleteAction {get{return fDeleteAction;}}
		/// <summary>
		/// Decoded from bits 24 to 26 of the internal state.
		/// </summary>
		[Browsable(false)]
		public TBoldAssociationEndDefaultRegionMode DefaultRegionMode {get{return GetDefaultRegionMode();}}
		[Browsable(false)]
		public string AssociationStereotype {get{return fAssociationStereotype;}}

		/// <summary>
		/// Sets up everything that can be read from the model role alone. Links to the far end are
		/// made later by InitializeAssociationRoles.
		/// </summary>
		[global:: System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
		public TBoldRoleRTInfo(TBoldClassTypeInfo ClassTypeInfo, TMoldRole MoldRole): base(ClassTypeInfo, MoldRole)
		{
			SetElementFlag(FlagMulti, MoldRole.Multi);
			// Multi and Single are kept as complementary bits, so exactly one of them is set.
			SetElementFlag(FlagSingle, !MoldRole.Multi);
			SetElementFlag(FlagQualifierMulti, MoldRole.QualifiedMulti);
			// IsMultiRole is read just after the Multi bit is written, so multi ends also get
			// LazyExpected.
			if (IsMultiRole)
				SetElementFlag(FlagLazyExpected, true);
			SetElementFlag(FlagMandatory, MoldRole.Mandatory);
			// Only an end that is embedded, single and persistent keeps its value in the object
			// itself.
			SetElementFlag(FlagStoredInObject, (MoldRole.EffectiveEmbedded && !MoldRole.Multi && Persistent));
			SetElementFlag(FlagOrdered, MoldRole.EffectiveOrdered);
			SetElementFlag(FlagNavigable, MoldRole.Navigable);
			// Indirect means a normal role of an association that has a link class.
			SetElementFlag(FlagIndirect, (MoldRole.Association.LinkClass != null) && (MoldRole.RoleType == TBoldRoleType.rtRole));
			SetElementFlag(FlagToBeRemoved, MoldRole.Association.EvolutionState == TBoldEvolutionState.esToBeRemoved);
			SetInternalState(RegionModeMask, RegionModeShift, (byte)(MoldRole.EffectiveDefaultRegionMode));
			// Runs only for ends stored in the object; all other ends leave auj unchanged.
			if (IsStoredInObject)
			{
				auj = ClassTypeInfo.EmbeddedSingleLinkCount;
				ClassTypeInfo.c++;
			}
			// When the role has a link role, the versioning test below looks at the class at the
			// far end of that link role rather than at the plain other end.
			TMoldRole Role;
			if (MoldRole.HasLinkRole)
				Role = MoldRole.LinkRole.OtherEnd;
			else
				Role = MoldRole.OtherEnd;
			// NoDbCompare is set only when this end is not embedded, its own class is versioned
			// and the far class is not.
			SetElementFlag(FlagNoDbCompare, ((!MoldRole.EffectiveEmbedded) && MoldRole.MoldClass.Versioned && (!Role.MoldClass.Versioned)));
			fMultiplicity = MoldRole.Multiplicity;
			fRoleType = MoldRole.RoleType;
			fAggregation = MoldRole.Aggregation;
			fDeleteAction = MoldRole.EffectiveDeleteAction;
			fChangeability = MoldRole.Changeability;
			fAssociationStereotype = MoldRole.Association.Stereotype;
			// A role's value is the ids of the objects it leads to: a list of them for a multi end; an end through a link
			// class has the link objects' ids beside them.
			fBoxedContentType = MoldRole.BoxedType ?? (IsIndirect ? (IsMultiRole ? typeof(Elrevia.Eco.Internal.BoldId.TBoldIdListPairContents) : typeof(Elrevia.Eco.Internal.BoldId.TBoldIdPairContents))
				: IsMultiRole ? typeof(Elrevia.Eco.Internal.BoldId.TBoldIdListContents) : typeof(Elrevia.Eco.Internal.BoldId.TBoldIdContents));
		}

		/// <summary>
		/// Builds the single role from an object to its link object. The short argument only
		/// selects this overload.
		/// </summary>
		[global:: System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
		public TBoldRoleRTInfo(TBoldClassTypeInfo ClassTypeInfo, TMoldRole MoldRole, short InnerLinkDummy): base(ClassTypeInfo, MoldRole)
		{
			fRoleType = TBoldRoleType.rtInnerLinkRole;
			SetElementFlag(FlagMulti, false);
			SetElementFlag(FlagSingle, true);
			// Stored in the object whenever the class member is persistent, whatever the model
			// role's embedding says.
			SetElementFlag(FlagStoredInObject, Persistent);
			SetElementFlag(FlagOrdered, false);
			SetElementFlag(FlagIndirect, false);
			SetElementFlag(FlagNavigable, MoldRole.Navigable);
			SetInternalState(RegionModeMask, RegionModeShift, (byte)(MoldRole.EffectiveDefaultRegionMode));
			if (Persistent)
			{
				auj = (ClassTypeInfo.EmbeddedSingleLinkCount);
				ClassTypeInfo.c++;
			}
			// These are fixed values here and are not read from the model role.
			fAggregation = TAggregationKind.akNone;
			fDeleteAction = TDeleteAction.daAllow;
			fChangeability = TChangeableKind.ckFrozen;
			fBoxedContentType = MoldRole.BoxedType ?? typeof(Elrevia.Eco.Internal.BoldId.TBoldIdContents);
		}

		/// <summary>
		/// Calls only the base constructor. No flag, region mode or boxed content type is set, so
		/// GetBoxedContentType returns null.
		/// </summary>
		public TBoldRoleRTInfo(TBoldClassTypeInfo ClassTypeInfo, TMoldMember moldMember): base(ClassTypeInfo, moldMember)
		{
		}

		/// <summary>
		/// The Disposed_ check makes a second call do nothing.
		/// </summary>
		public override void Dispose()
		{
			if (!Disposed_)
			{
				// FreeAndNil needs a ref object, so the list goes through tmp, and whatever is
				// left in tmp is cast back into the field.
				object tmp = fQualifiers;
				Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref tmp);
				fQualifiers = tmp as TBoldMemberRTInfoList;
				base.Dispose();
				Disposed_ = true;
			}
		}

		[global:: System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
		public override string GetStringRepresentation(int Representation)
		{
			// Representation is ignored. The result is the class's AsString, a dot, and this
			// role's ExpressionName.
			return ClassTypeInfo.AsString + "." + ExpressionName;
		}
		/// <summary>
		/// Points a role at the class and role on the far side. A null role is skipped. A null
		/// otherEnd sets IndexOfOtherEnd to -1 and leaves both other-end flags untouched. BoldType
		/// becomes the far class's list type for a multi end, or the class itself for a single end.
		/// </summary>
		private static void SetupRoleEnd(TBoldRoleRTInfo role, TBoldClassTypeInfo otherEndClass, TBoldRoleRTInfo otherEnd)
		{
			if (role != null)
			{
				role.fClassTypeInfoOfOtherEnd = otherEndClass;
				role.fRoleRTInfoOfOtherEnd = otherEnd;
				if (otherEnd != null)
				{
					role.SetElementFlag(FlagOtherEndOrdered, otherEnd.IsOrdered);
					// ForceOtherEnd is turned on when the far end is embedded, single or ordered.
					role.SetElementFlag(FlagForceOtherEnd, otherEnd.IsStoredInObject || otherEnd.IsSingleRole || otherEnd.IsOrdered);
					role.fIndexOfOtherEnd = otherEnd.index;
				}
				else
					role.fIndexOfOtherEnd = -1;
				if (role.IsMultiRole)
					role.SetBoldType(otherEndClass.ListTypeInfo);
				else
					role.SetBoldType(otherEndClass);
			}
		}
		/// <summary>
		/// Copies everything InitializeAssociationRoles fills in from a role to a subclass's copy
		/// of it. The target must not be null.
		/// </summary>
		private static void CopyRoleInfo(TBoldRoleRTInfo source, TBoldRoleRTInfo target)
		{
			target.fRoleRTInfoOfOtherEnd = source.RoleRTInfoOfOtherEnd;
			target.fClassTypeInfoOfOtherEnd = source.ClassTypeInfoOfOtherEnd;
			target.SetElementFlag(FlagOtherEndOrdered, source.OtherEndOrdered);
			target.SetElementFlag(FlagForceOtherEnd, source.ForceOtherEnd);
			target.SetInternalState(RegionModeMask, RegionModeShift, (byte)(source.DefaultRegionMode));
			target.fIndexOfOtherEnd = source.IndexOfOtherEnd;
			target.fOwnIndexInLinkClass = source.OwnIndexInLinkClass;
			target.fOtherIndexInLinkClass = source.OtherIndexInLinkClass;
			target.fLinkClassTypeInfo = source.LinkClassTypeInfo;
			// Qualifier entries are appended and the list is shared by reference. The target list
			// is created only when the source has at least one entry, and a second copy into the
			// same target would add the entries twice.
			if (source.fQualifiers != null)
			{
				for (int i = 0; i < source.fQualifiers.Count; i++)
				{
					if (target.fQualifiers == null)
					{
						target.fQualifiers = new TBoldMemberRTInfoList();
						target.fQualifiers.OwnsEntries = false;
					}
					target.fQualifiers.Add(source.fQualifiers[i]);
				}
			}
			target.SetBoldType(source.BoldType);
		}
		/// <summary>
		/// Walks every descendant of moldClass depth first. Each subclass's same-named role is
		/// overwritten from the original role, not from its parent's copy. A null role stops the
		/// walk at once.
		/// </summary>
		private static void PropagateToSubClasses(ref TInitContext context, TBoldRoleRTInfo role, TBoldRoleRTInfo innerLinkRole, TMoldClass moldClass)
		{
			if (role != null)
			{
				for (int i = 0; i < moldClass.SubClasses.Count; i++)
				{
					TMoldClass subClass = moldClass.SubClasses[i];
					TBoldClassTypeInfo subClassTypeInfo = context.SystemTypeInfo.TopSortedClasses.get_ItemsByExpressionName(subClass.ExpandedExpressionName);
					TBoldRoleRTInfo subRole = (TBoldRoleRTInfo)(subClassTypeInfo.AllMembers.get_ItemsByExpressionName(role.ExpressionName));
					CopyRoleInfo(role, subRole);
					if (innerLinkRole != null)
					{
						// The inner link role of a subclass is found by the inner role's own
						// ExpressionName, in the same way as the main role.
						TBoldRoleRTInfo subInnerLinkRole = (TBoldRoleRTInfo)(context.SystemTypeInfo.TopSortedClasses.get_ItemsByExpressionName(subClass.ExpandedExpressionName).AllMembers.get_ItemsByExpressionName(innerLinkRole.ExpressionName));
						CopyRoleInfo(innerLinkRole, subInnerLinkRole);
					}
					PropagateToSubClasses(ref context, role, innerLinkRole, subClass);
				}
			}
		}

		/// <summary>
		/// Run once per association after all classes and members exist. It joins the two ends,
		/// then sets up the link class, then the qualifiers, and propagates to subclasses last, so
		/// that the copies carry all of that.
		/// </summary>
		[global:: System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
		internal static void InitializeAssociationRoles(TBoldRoleRTInfo.TBoldRoleRTInfoClass roleClass, TBoldSystemTypeInfo systemTypeInfo, Elrevia.Eco.Internal.BoldMeta.TMoldAssociation association)
		{
			TInitContext context;
			context.SystemTypeInfo = systemTypeInfo;
			TBoldRoleRTInfo role0;
			TBoldRoleRTInfo role1;
			TBoldMemberRTInfo member;
			TBoldRoleRTInfo linkRole0;
			TBoldRoleRTInfo linkRole1;
			TBoldClassTypeInfo linkClassTypeInfo;
			TBoldRoleRTInfo innerLinkRole0 = null;
			TBoldRoleRTInfo innerLinkRole1 = null;
			TBoldClassTypeInfo class0;
			TBoldClassTypeInfo class1;
			// If either end has no class, an error naming the association and that role is logged
			// and nothing is set up for either end.
			if (association.Roles [0].MoldClass == null)
			{
				TBoldSystemTypeInfo typeInfo = context.SystemTypeInfo;
				string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.RTModelConst.Unit), "Elrevia.Eco.Internal.RTModelConst:sInvalidAssociation");
				object[] args = new object[2];
				args[0] = association.name;
				args[1] = association.Roles [0].name;
				typeInfo.LogError(message, args);
			}
			else
				if (association.Roles [1].MoldClass == null)
			{
				TBoldSystemTypeInfo typeInfo = context.SystemTypeInfo;
				string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.RTModelConst.Unit), "Elrevia.Eco.Internal.RTModelConst:sInvalidAssociation");
				object[] args = new object[2];
				args[0] = association.name;
				args[1] = association.Roles [1].name;
				typeInfo.LogError(message, args);
			}
			else
			{
				// A class may have no member under the role's name. The role is then null, and
				// only the other side is set up.
				class0 = context.SystemTypeInfo.get_ClassTypeInfoByExpressionName(association.Roles [0].MoldClass.ExpandedExpressionName);
				member = class0.get_MemberRTInfoByExpressionName(association.Roles [0].ExpandedExpressionName);
				// A member found under the role's name that is not a role trips the assertion
				// check.
				if (member != null && !(member is TBoldRoleRTInfo))
					Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669("Assertion failure", @"C:\Builds\TP\bold\Source\ObjectSpace\RTModel\BoldSystemRT.pas", 1585);
				role0 = member as TBoldRoleRTInfo;
				class1 = context.SystemTypeInfo.get_ClassTypeInfoByExpressionName(association.Roles [1].MoldClass.ExpandedExpressionName);
				member = class1.get_MemberRTInfoByExpressionName(association.Roles [1].ExpandedExpressionName);
				if (member != null && !(member is TBoldRoleRTInfo))
					Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669("Assertion failure", @"C:\Builds\TP\bold\Source\ObjectSpace\RTModel\BoldSystemRT.pas", 1590);
				role1 = member as TBoldRoleRTInfo;
				// Each end is pointed at the other's class and role; either role may be null here.
				SetupRoleEnd(role0, class1, role1);
				SetupRoleEnd(role1, class0, role0);
				// The link class is expected to hold a member for each end under that end's
				// expression name; both casts assume they exist.
				if (association.LinkClass != null)
				{
					linkClassTypeInfo = context.SystemTypeInfo.get_ClassTypeInfoByExpressionName(association.LinkClass.ExpandedExpressionName);
					if (role0 != null)
						role0.fLinkClassTypeInfo = linkClassTypeInfo;
					if (role1 != null)
						role1.fLinkClassTypeInfo = linkClassTypeInfo;
					linkRole0 = (TBoldRoleRTInfo)(linkClassTypeInfo.get_MemberRTInfoByExpressionName(association.Roles [0].ExpandedExpressionName))
					;
					linkRole1 = (TBoldRoleRTInfo)(linkClassTypeInfo.get_MemberRTInfoByExpressionName(association.Roles [1].ExpandedExpressionName))
					;
					// Example: if linkRole0 is at index 3 and linkRole1 at 4, then linkRole0 gets
					// own 3 and other 4, and linkRole1 gets own 4 and other 3.
					linkRole0.fOtherIndexInLinkClass = linkRole1.index;
					linkRole0.fOwnIndexInLinkClass = linkRole0.index;
					linkRole1.fOtherIndexInLinkClass = linkRole0.index;
					linkRole1.fOwnIndexInLinkClass = linkRole1.index;
					// Each link-class role leads to the far class, with the far main role as its
					// other end.
					SetupRoleEnd(linkRole0, class1, role1);
					SetupRoleEnd(linkRole1, class0, role0);
					// Continuing the example, role0 gets own 4 and other 3. Its other end becomes
					// linkRole1, replacing the role1 set just above, while IndexOfOtherEnd keeps
					// role1's index.
					if (role0 != null)
					{
						role0.fOwnIndexInLinkClass = linkRole1.index;
						role0.fOtherIndexInLinkClass = linkRole0.index;
						role0.fRoleRTInfoOfOtherEnd = linkRole1;
						// The inner link role is taken as the member right after the main role in
						// AllMembers, the same layout that GetIndexOfLinkObjectRole assumes.
						innerLinkRole0 = (TBoldRoleRTInfo)(role0.ClassTypeInfo.AllMembers [role0.index + 1]);
						SetupRoleEnd(innerLinkRole0, linkClassTypeInfo, linkRole1);
					}
					if (role1 != null)
					{
						role1.fOwnIndexInLinkClass = linkRole0.index;
						role1.fOtherIndexInLinkClass = linkRole1.index;
						role1.fRoleRTInfoOfOtherEnd = linkRole0;
						innerLinkRole1 = (TBoldRoleRTInfo)(role1.ClassTypeInfo.AllMembers [role1.index + 1]);
						SetupRoleEnd(innerLinkRole1, linkClassTypeInfo, linkRole0);
					}
				}
				// Qualifiers must follow SetupRoleEnd, because InitializeQualifiers looks them up
				// in ClassTypeInfoOfOtherEnd.
				if (role0 != null)
					role0.InitializeQualifiers(association.Roles [0].Qualifiers);
				if (role1 != null)
					role1.InitializeQualifiers(association.Roles [1].Qualifiers);
				PropagateToSubClasses(ref context, role0, innerLinkRole0, association.Roles [0].MoldClass);
				PropagateToSubClasses(ref context, role1, innerLinkRole1, association.Roles [1].MoldClass);
			}
		}
		/// <summary>
		/// Example: an indirect role at index 5 gives 6; a role that is not indirect gives -1.
		/// </summary>
		internal int GetIndexOfLinkObjectRole()
		{
			if (!IsIndirect)
				return -1;
			else
				return index + 1;
		}
		/// <summary>
		/// Example: a link role at index 6 gives 5; any other role type gives -1.
		/// </summary>
		internal int GetIndexOfMainRole()
		{
			if (RoleType != TBoldRoleType.rtLinkRole)
				return -1;
			else
				return index - 1;
		}
		/// <summary>
		/// Each qualifier is looked up by expression name among the far class's members, so
		/// ClassTypeInfoOfOtherEnd must already be set. An empty list leaves fQualifiers null.
		/// </summary>
		internal void InitializeQualifiers(TMoldElementList<TMoldQualifier> qualifiers)
		{
			if (qualifiers.Count > 0)
			{
				fQualifiers = new TBoldMemberRTInfoList();
				fQualifiers.OwnsEntries = false;
				for (int i = 0; i < qualifiers.Count; i++)
					fQualifiers.Add(ClassTypeInfoOfOtherEnd.AllMembers.get_ItemsByExpressionName(qualifiers [i].ExpandedExpressionName));
			}
		}
		internal TBoldAssociationEndDefaultRegionMode GetDefaultRegionMode()
		{
			return (TBoldAssociationEndDefaultRegionMode)((byte)(GetInternalState(RegionModeMask, RegionModeShift)));
		}
		/// <summary>
		/// True only when the list exists and holds at least one entry.
		/// </summary>
		protected internal bool GetIsQualified()
		{
			int qualified;
			if ((InternalQualifiers == null) || !(InternalQualifiers.Count > 0))
				qualified = 0;
			else
				qualified = 1;
			return qualified != 0;
		}

		[return: TAliasType(typeof(TClass))]
		protected internal override __na21253d601aa31a4612b438b GetMemberClass()
		{
			if (IsMultiRole)
			{
				if (!(BoldType is TBoldListTypeInfo))
					Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669("Assertion failure", @"C:\Builds\TP\bold\Source\ObjectSpace\RTModel\BoldSystemRT.pas", 1795);
				return ((BoldType as TBoldListTypeInfo).ListClass);
			}
			else
				return TBoldObjectReference.pz.bsg;
		}
		protected internal TBoldMemberRTInfoList GetQualifiers()
		{
			return fQualifiers;
		}
		/// <summary>
		/// True only for a persistent normal role whose value is not stored in the object.
		/// </summary>
		protected internal override bool GetEncouragesOptimisticLockingOnDeletedOnly()
		{
			int encourages;
			if (IsStoredInObject || !Persistent || (RoleType != (TBoldRoleType.rtRole)))
				encourages = 0;
			else
				encourages = 1;
			return encourages != 0;
		}
		/// <summary>
		/// Allowed only for normal roles and inner link roles, and only when the base allows it
		/// too.
		/// </summary>
		protected internal override bool GetCanHaveOldValue()
		{
			if (base.GetCanHaveOldValue())
				switch (RoleType)
				{
					case TBoldRoleType.rtRole:
					case TBoldRoleType.rtInnerLinkRole:
						return true;
				}
			return false;
		}
		/// <summary>
		/// The UML type of the end is the far class; it is null until SetupRoleEnd has run.
		/// </summary>
		protected internal override IClassifier get_Type_()
		{
			return ClassTypeInfoOfOtherEnd as IClassifier;
		}
		/// <summary>
		/// A new adapter is built from the multiplicity string on each call.
		/// </summary>
		protected internal override IMultiplicity IStructuralFeature_get_Multiplicity()
		{
			return new TBoldMultiplicityAdapter(InternalMultiplicity) as IMultiplicity;
		}
		protected internal override System.Type GetBoxedContentType()
		{
			return fBoxedContentType;
		}

		[global:: System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2208:InstantiateArgumentExceptionsCorrectly")]
		public void SetForceOtherEnd()
		{
			SetElementFlag(FlagForceOtherEnd, true);
		}
		public bool get_IsNavigable()
		{
			return GetElementFlag(FlagNavigable);
		}
		bool IAssociationEnd.IsNavigable { get { return get_IsNavigable(); } }
		/// <summary>
		/// This member and the get_ members below forward to the base, so the interface members are
		/// implemented on this class.
		/// </summary>
		protected internal override bool IsSame(IModelElement Value)
		{
			return base.IsSame(Value);
		}
		public System.String get_Name()
		{
			return base.get_Name();
		}
		System.String IModelElement.Name { get { return get_Name(); } }
		protected internal IConstraintCollection get_Constraints()
		{
			return base.get_Constraints();
		}
		ITaggedValueCollection IModelElement.TaggedValues
		{
			get
			{
				return base.IModelElement_get_TaggedValues();
			}
		}
		public ScopeKind get_OwnerScope()
		{
			return base.get_OwnerScope();
		}
		ScopeKind IFeature.OwnerScope { get { return get_OwnerScope(); } }
		VisibilityKind IFeature.Visibility
		{
			get
			{
				return base.IFeature_get_Visibility();
			}
		}
		public override FeatureType get_FeatureType()
		{
			return FeatureType.AssociationEnd;
		}
		FeatureType IFeature.FeatureType { get { return get_FeatureType(); } }
		public IClassifier get_Owner()
		{
			return base.get_Owner();
		}
		IClassifier IFeature.Owner { get { return get_Owner(); } }
		protected internal override ChangeableKind get_Changeability()
		{
			return base.get_Changeability();
		}
		public IEcoStructuralFeature get_EcoStructuralFeature()
		{
			return base.get_EcoStructuralFeature();
		}
		IEcoStructuralFeature IStructuralFeature.EcoStructuralFeature { get { return get_EcoStructuralFeature(); } }
		public int get_IndexInAllStructuralFeatures()
		{
			return base.get_IndexInAllStructuralFeatures();
		}
		int IEcoStructuralFeature.IndexInAllStructuralFeatures { get { return get_IndexInAllStructuralFeatures(); } }
		public bool get_IsStoredInObject()
		{
			return base.IsStoredInObject;
		}
		bool IEcoStructuralFeature.IsStoredInObject { get { return get_IsStoredInObject(); } }
		public bool get_Persistent()
		{
			return base.Persistent;
		}
		bool IEcoStructuralFeature.Persistent { get { return get_Persistent(); } }
		public bool get_IsDerived()
		{
			return base.IsDerived;
		}
		bool IEcoStructuralFeature.IsDerived { get { return get_IsDerived(); } }
		public bool get_IsReverseDerived()
		{
			return base.IsReverseDerived;
		}
		bool IEcoStructuralFeature.IsReverseDerived { get { return get_IsReverseDerived(); } }
		public bool get_IsDelayedFetch()
		{
			return base.get_IsDelayedFetch();
		}
		bool IEcoStructuralFeature.IsDelayedFetch { get { return get_IsDelayedFetch(); } }
		public IEcoAssociationEnd get_EcoAssociationEnd()
		{
			return this as IEcoAssociationEnd;
		}
		IEcoAssociationEnd IAssociationEnd.EcoAssociationEnd { get { return get_EcoAssociationEnd(); } }
		/// <summary>
		/// Maps the internal role type to the public kind. Any value outside the three cases throws
		/// EcoException.
		/// </summary>
		public AssociationEndKind get_AssociationEndKind()
		{
			switch (RoleType)
			{
				case TBoldRoleType.rtRole:
					return AssociationEndKind.Normal;
				case TBoldRoleType.rtLinkRole:
					return AssociationEndKind.InnerLink;
				case TBoldRoleType.rtInnerLinkRole:
					return AssociationEndKind.ToLinkObject;
			}
			throw new Elrevia.Eco.Internal.BoldDefs.EcoException(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.RTModelConst.Unit), "Elrevia.Eco.Internal.RTModelConst:sUnknownRoleType"));
		}
		AssociationEndKind IAssociationEnd.AssociationEndKind { get { return get_AssociationEndKind(); } }
		/// <summary>
		/// Any aggregation value outside the three known kinds throws.
		/// </summary>
		AggregationKind IAssociationEnd.Aggregation
		{
			get
			{
				switch (InternalAggregation)
				{
					case TAggregationKind.akNone:
						return AggregationKind.None;
					case TAggregationKind.akAggregate:
						return AggregationKind.Aggregate;
					case TAggregationKind.akComposite:
						return AggregationKind.Composite;
					default:
						throw new System.Exception(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.RTModelConst.Unit), "Elrevia.Eco.Internal.RTModelConst:sUnknownAggregationKind"));
				}
			}
		}
		/// <summary>
		/// A new adapter is built on each call. It wraps fQualifiers, which is null for an
		/// unqualified end.
		/// </summary>
		IQualifierCollection IAssociationEnd.Qualifiers
		{
			get
			{
				return new TBoldQualifierCollectionAdapter(fQualifiers) as IQualifierCollection;
			}
		}
		public IClass get_Class_()
		{
			return (ClassTypeInfoOfOtherEnd as IClass);
		}
		IClass IEcoAssociationEnd.Class { get { return get_Class_(); } }
		public OrderingKind get_Ordering()
		{
			if (IsOrdered)
				return OrderingKind.Ordered;
			else
				return OrderingKind.Unordered;
		}
		OrderingKind IAssociationEnd.Ordering { get { return get_Ordering(); } }
		/// <summary>
		/// For an end through a link class this returns the link-class role set during
		/// initialization, not the far main role.
		/// </summary>
		public IAssociationEnd get_OtherEnd()
		{
			return (RoleRTInfoOfOtherEnd as IAssociationEnd);
		}
		IAssociationEnd IAssociationEnd.OtherEnd { get { return get_OtherEnd(); } }
		#pragma warning restore 1591

		#region Dynamic classsupport
		
		/// <summary>
		/// Runs Unit's static constructor before this class is used.
		/// </summary>
		static TBoldRoleRTInfo() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
		
		#pragma warning disable 1591
		
		/// <summary>
		/// Class-reference object for TBoldRoleRTInfo. Its single Instance is made in the static
		/// constructor, and each overload maps to the matching instance constructor.
		/// </summary>
		[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
		[System.CLSCompliantAttribute(false)]
		public class TBoldRoleRTInfoClass : TBoldMemberRTInfo.ox
		{
			internal static TBoldRoleRTInfoClass Instance;
			
			public TBoldRoleRTInfoClass() { FInstanceTypeHandle = typeof(TBoldRoleRTInfo).TypeHandle; FClassParent = TBoldMemberRTInfo.ox.bre; }
			static TBoldRoleRTInfoClass() { Instance = new TBoldRoleRTInfo.TBoldRoleRTInfoClass(); System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoldRoleRTInfo).TypeHandle); }
			
			public override object __n44d8890f883820620ec58307(TBoldClassTypeInfo ClassTypeInfo, TMoldRole MoldRole)
			{
				return new TBoldRoleRTInfo(ClassTypeInfo, MoldRole);
			}
			
			public override object __n44d8890f883820620ec58307(TBoldClassTypeInfo ClassTypeInfo, TMoldRole MoldRole, short InnerLinkDummy)
			{
				return new TBoldRoleRTInfo(ClassTypeInfo, MoldRole, InnerLinkDummy);
			}
			
			public override object __n44d8890f883820620ec58307(TBoldClassTypeInfo ClassTypeInfo, TMoldMember moldMember)
			{
				return new TBoldRoleRTInfo(ClassTypeInfo, moldMember);
			}
		}
		
		
		#pragma warning restore 1591
		
		#endregion
	}

	/// <summary>
	/// Presents one qualifier member, either a role or an attribute, as an IQualifier.
	/// </summary>
	internal class TBoldQualifierAdapter : IQualifier
	{
		private TBoldMemberRTInfo fQualifier;

		/// <summary>
		/// False for values that are not qualifiers. Otherwise a nonzero result from the name
		/// comparison, or a type that is not the same, makes it false.
		/// </summary>
		public bool IsSame(IModelElement Value)
		{
			bool result;
			IQualifier qualifier = null;
			result = false;
			if (Value is IQualifier)
			{
				qualifier = Value as IQualifier;
				int same;
				if ((Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(qualifier.Name, get_Name()) != 0) || (!qualifier.Type.IsSame(get_Type_())))
					same = 0;
				else
					same = 1;
				result = (same != 0);
			}
			return result;
		}
		public string get_Name()
		{
			return fQualifier.ExpressionName;
		}
		System.String IModelElement.Name { get { return get_Name(); } }
		public IConstraintCollection get_Constraints()
		{
			return fQualifier.get_Constraints();
		}
		IConstraintCollection IModelElement.Constraints { get { return get_Constraints(); } }
		/// <summary>
		/// Qualifiers never expose tagged values: the adapter always wraps null.
		/// </summary>
		public ITaggedValueCollection get_TaggedValues()
		{
			return new TBoldTaggedValueCollectionAdapter(null) as ITaggedValueCollection;
		}
		ITaggedValueCollection IModelElement.TaggedValues { get { return get_TaggedValues(); } }
		/// <summary>
		/// A role qualifier's type is its far class and an attribute qualifier's type is its
		/// attribute type. Any other member kind throws an exception built from the member's class
		/// name.
		/// </summary>
		internal IClassifier get_Type_()
		{
			if (fQualifier is TBoldRoleRTInfo)
				return ((fQualifier as TBoldRoleRTInfo).ClassTypeInfoOfOtherEnd as IClassifier);
			else
				if (fQualifier is TBoldAttributeRTInfo)
				return ((fQualifier as TBoldAttributeRTInfo).AttributeTypeInfo as IClassifier);
			else
			{
				__na21253d601aa31a4612b438b exceptionClass = Elrevia.Delphi.System.Unit.__nd4cd7ea24a2e75b168225417(typeof(Exception).TypeHandle);
				string format = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.RTModelConst.Unit), "Elrevia.Eco.Internal.RTModelConst:sUnknownQualifierType")
				;
				object[] args = new object[1];
				args[0] = Elrevia.Eco.Internal.BoldBase.TBoldFlaggedObject.ClassName((object)Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(fQualifier) as TBoldMemberRTInfo.ox);
				throw Elrevia.Vcl.SysUtils.ExceptionHelper.CreateFmt(exceptionClass, format, args);
			}
		}
		IClassifier IQualifier.Type { get { return get_Type_(); } }
		public TBoldQualifierAdapter(TBoldMemberRTInfo Qualifier)
		{
			fQualifier = Qualifier;
		}
		#region Dynamic classsupport 

		static TBoldQualifierAdapter() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }

		/// <summary>
		/// Class-reference object for the adapter, with one shared Instance and a factory overload
		/// that maps to the constructor.
		/// </summary>
		[global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
		[System.CLSCompliantAttribute(false)]
		protected internal class TBoldQualifierAdapterClass : __na21253d601aa31a4612b438b
		{
			internal static TBoldQualifierAdapterClass Instance;
			
			public TBoldQualifierAdapterClass() { FInstanceTypeHandle = typeof(TBoldQualifierAdapter).TypeHandle; }
			static TBoldQualifierAdapterClass() { Instance = new TBoldQualifierAdapter.TBoldQualifierAdapterClass(); System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoldQualifierAdapter).TypeHandle); }
			
			public virtual object __n44d8890f883820620ec58307(TBoldMemberRTInfo Qualifier)
			{
				return new TBoldQualifierAdapter(Qualifier);
			}
		}
		
		#endregion
	}
}
