/*
 * Turns each model member into a runtime member description for its class type info. The shared
 * base reads position, visibility, name, loopback index, the derived and persistent flags and the
 * derivation OCL from the model member. The attribute subclass then resolves its attribute type
 * through the system type info, marks itself stored in the object, reads whether null is allowed
 * and parses its initial value. Flags live in the element flag bits of the base meta element, and
 * the properties read them back. Small adapter classes present multiplicities, qualifiers,
 * expressions and tagged values through the UmlRt interfaces, and the explicit interface members
 * forward to the same getters the runtime uses.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Eco.Internal.BoldElements;
using Elrevia.Eco.Internal.BoldMeta;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Eco.Internal.BoldUMLTypes;
using Elrevia.Eco.UmlRt;
using TaggedValues = Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit;

namespace Elrevia.Eco.Internal.BoldSystemRT
{
	/// <summary>
	/// Runtime description of one member of a class (attribute or association end), written from its callers: its
	/// place in the class's AllMembers, its place among the members stored in the object, its type and its flags
	/// (the same bits as BoldElements' member flags). Each class holds its own copy of every member it inherits.
	/// </summary>
	public abstract class TBoldMemberRTInfo : TBoldMetaElementWithConstraint, IStructuralFeature, IEcoStructuralFeature
	{
		/// <summary>
		/// The owning class, set once in the constructor; get_Owner and GetStringRepresentation
		/// read it.
		/// </summary>
		internal TBoldClassTypeInfo fClassTypeInfo;
		/// <summary>
		/// Written only through SetBoldType; for an attribute whose type cannot be resolved it
		/// stays null.
		/// </summary>
		internal TBoldElementTypeInfo fBoldType;
		/// <summary>
		/// Position in the class's AllMembers, fixed at construction; Index and both
		/// IndexInAllStructuralFeatures members read it.
		/// </summary>
		internal int index;
		/// <summary>Place among the members stored in the object, -1 when the member is not stored there.</summary>
		internal int auj = -1;
		/// <summary>
		/// Model visibility, converted to the UmlRt VisibilityKind only when it is read through
		/// IFeature.
		/// </summary>
		internal TVisibilityKind fVisibility;
		internal string fDelphiName;
		internal string fDerivationOcl;
		internal int fLoopbackIndex;

		/// <summary>
		/// The base constructor receives the model member's expanded expression name; the system
		/// type info is cast with as, so it is null if the class's SystemTypeInfo is of another
		/// type.
		/// </summary>
		protected TBoldMemberRTInfo(TBoldClassTypeInfo ClassTypeInfo, TMoldMember moldMember)
			: base(moldMember, moldMember.ExpandedExpressionName, ClassTypeInfo.SystemTypeInfo as TBoldSystemTypeInfo)
		{
			fClassTypeInfo = ClassTypeInfo;
			// The member takes the current count as its index, so the index equals its place in
			// AllMembers only if it is appended there before the next member is built; with three
			// members already listed, this one gets 3.
			index = ClassTypeInfo.AllMembers.Count;
			fVisibility = moldMember.Visibility;
			fDelphiName = moldMember.name;
			fLoopbackIndex = moldMember.LoopbackIndex;
			// Derived and persistent are kept as element flag bits, not fields; Persistent,
			// IsDerived and GetCanHaveOldValue read them back.
			SetElementFlag(BoldElements.Unit.befIsDerived, moldMember.Derived);
			SetElementFlag(BoldElements.Unit.befMemberPersistent, moldMember.EffectivePersistent);
			// The derivation expression comes from a tagged value of the model member, looked up
			// by tag name.
			fDerivationOcl = moldMember[TaggedValues.TAG_DERIVATIONOCL];
		}

		[Browsable(false)]
		public TBoldClassTypeInfo ClassTypeInfo { get { return fClassTypeInfo; } }
		[Browsable(false)]
		public TBoldElementTypeInfo BoldType { get { return fBoldType; } }
		[Browsable(false)]
		public int Index { get { return index; } }
		/// <summary>
		/// EmbeddedIndex and EmbeddedLinkIndex read the same field, so for one member they always
		/// agree.
		/// </summary>
		[Browsable(false)]
		public int EmbeddedIndex { get { return auj; } }
		[Browsable(false)]
		public int EmbeddedLinkIndex { get { return auj; } }
		/// <summary>The member's place among the properties of the object's .NET class.</summary>
		[Browsable(false)]
		public int LoopbackIndex { get { return fLoopbackIndex; } }
		[Browsable(false)]
		public string DelphiName { get { return fDelphiName; } }
		[Browsable(false)]
		public string DerivationOcl { get { return fDerivationOcl; } }
		[Browsable(false)]
		public bool Persistent { get { return GetElementFlag(BoldElements.Unit.befMemberPersistent); } }
		[Browsable(false)]
		public bool IsDerived { get { return GetElementFlag(BoldElements.Unit.befIsDerived); } }
		[Browsable(false)]
		public bool IsReverseDerived { get { return GetElementFlag(BoldElements.Unit.befIsReverseDerived); } }
		[Browsable(false)]
		public bool IsStoredInObject { get { return GetElementFlag(BoldElements.Unit.befIsStoredInObject); } }
		[Browsable(false)]
		public bool IsMultiRole { get { return GetElementFlag(BoldElements.Unit.befIsMultiRole); } }
		[Browsable(false)]
		public bool IsSingleRole { get { return GetElementFlag(BoldElements.Unit.befIsSingleRole); } }
		/// <summary>
		/// Decided by the runtime type of this object, not by a flag bit, unlike IsMultiRole and
		/// IsSingleRole.
		/// </summary>
		[Browsable(false)]
		public bool IsRole { get { return this is TBoldRoleRTInfo; } }
		/// <summary>
		/// Forwards to the virtual GetCanHaveOldValue, so a subclass can change the rule without
		/// touching this property.
		/// </summary>
		[Browsable(false)]
		public bool CanHaveOldValue { get { return GetCanHaveOldValue(); } }
		/// <summary>
		/// This property and MemberClass forward to abstract getters that each subclass must
		/// supply.
		/// </summary>
		[Browsable(false)]
		public Type BoxedContentType { get { return GetBoxedContentType(); } }
		[Browsable(false)]
		
		public __na21253d601aa31a4612b438b MemberClass { get { return GetMemberClass(); } }

		/// <summary>
		/// The only writer of fBoldType; subclasses call it once they have looked up the type,
		/// which may be null.
		/// </summary>
		protected internal void SetBoldType(TBoldElementTypeInfo Value)
		{
			fBoldType = Value;
		}

		
		protected internal abstract __na21253d601aa31a4612b438b GetMemberClass();
		protected internal abstract Type GetBoxedContentType();
		/// <summary>
		/// By default no member asks for optimistic locking on deletion only; subclasses may
		/// override.
		/// </summary>
		protected internal virtual bool GetEncouragesOptimisticLockingOnDeletedOnly() { return false; }
		/// <summary>Only persistent members that are not derived keep an old value.</summary>
		protected internal virtual bool GetCanHaveOldValue() { return Persistent && !IsDerived; }
		/// <summary>
		/// Abstract, so each subclass gives its own type and multiplicity for the UmlRt interfaces.
		/// </summary>
		protected internal abstract IClassifier get_Type_();
		protected internal abstract IMultiplicity IStructuralFeature_get_Multiplicity();
		/// <summary>
		/// Every member reports Changeable unless a subclass overrides this.
		/// </summary>
		protected internal virtual ChangeableKind get_Changeability() { return ChangeableKind.Changeable; }
		public abstract FeatureType get_FeatureType();
		/// <summary>
		/// Members are always reported as instance-scoped.
		/// </summary>
		public ScopeKind get_OwnerScope() { return ScopeKind.Instance; }
		/// <summary>
		/// The visibility is narrowed to a byte and then cast, so the model enum and VisibilityKind
		/// must share the same numeric value for each kind.
		/// </summary>
		protected internal VisibilityKind IFeature_get_Visibility() { return (VisibilityKind)(byte)fVisibility; }
		/// <summary>
		/// Uses as, so the owner is null if the class type info does not implement IClassifier.
		/// </summary>
		public IClassifier get_Owner() { return fClassTypeInfo as IClassifier; }
		public IEcoStructuralFeature get_EcoStructuralFeature() { return this; }
		public int get_IndexInAllStructuralFeatures() { return index; }
		public bool get_IsDelayedFetch() { return GetElementFlag(BoldElements.Unit.befDelayedFetch); }

		/// <summary>
		/// Ignores Representation and always joins the class's AsString and this member's
		/// expression name with a dot: a class shown as Person with a member named age gives
		/// Person.age.
		/// </summary>
		public override string GetStringRepresentation(int Representation)
		{
			return ClassTypeInfo.AsString + "." + ExpressionName;
		}

		/// <summary>
		/// The explicit interface members below only forward to the getters above, so UmlRt callers
		/// and internal callers see the same values.
		/// </summary>
		bool IModelElement.IsSame(IModelElement value) { return IsSame(value); }
		string IModelElement.Name { get { return get_Name(); } }
		IConstraintCollection IModelElement.Constraints { get { return get_Constraints(); } }
		ITaggedValueCollection IModelElement.TaggedValues { get { return IModelElement_get_TaggedValues(); } }
		ScopeKind IFeature.OwnerScope { get { return get_OwnerScope(); } }
		VisibilityKind IFeature.Visibility { get { return IFeature_get_Visibility(); } }
		IClassifier IFeature.Owner { get { return get_Owner(); } }
		FeatureType IFeature.FeatureType { get { return get_FeatureType(); } }
		IMultiplicity IStructuralFeature.Multiplicity { get { return IStructuralFeature_get_Multiplicity(); } }
		ChangeableKind IStructuralFeature.Changeability { get { return get_Changeability(); } }
		IClassifier IStructuralFeature.Type { get { return get_Type_(); } }
		IEcoStructuralFeature IStructuralFeature.EcoStructuralFeature { get { return this; } }
		int IEcoStructuralFeature.IndexInAllStructuralFeatures { get { return index; } }
		bool IEcoStructuralFeature.IsStoredInObject { get { return IsStoredInObject; } }
		bool IEcoStructuralFeature.Persistent { get { return Persistent; } }
		bool IEcoStructuralFeature.IsDerived { get { return IsDerived; } }
		bool IEcoStructuralFeature.IsReverseDerived { get { return IsReverseDerived; } }
		bool IEcoStructuralFeature.IsDelayedFetch { get { return get_IsDelayedFetch(); } }

		/// <summary>
		/// Runs Unit's class constructor first so unit-level setup is done before any member info
		/// is used.
		/// </summary>
		static TBoldMemberRTInfo()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		/// <summary>
		/// Nested class reference for TBoldMemberRTInfo: its constructor records the described
		/// type's handle and links to the base element's class reference as parent.
		/// </summary>
		[CLSCompliant(false), ComVisible(false)]
		public class ox : TBoldMetaElementWithConstraint.ol
		{
			public static ox bre;

			public ox()
			{
				FInstanceTypeHandle = typeof(TBoldMemberRTInfo).TypeHandle;
				FClassParent = TBoldMetaElementWithConstraint.ol.bqu;
			}

			/// <summary>
			/// Creates the single shared instance in bre, then forces TBoldMemberRTInfo's own
			/// static constructor, which in turn runs Unit's.
			/// </summary>
			static ox()
			{
				bre = new ox();
				RuntimeHelpers.RunClassConstructor(typeof(TBoldMemberRTInfo).TypeHandle);
			}

			public virtual object __n44d8890f883820620ec58307(TBoldClassTypeInfo ClassTypeInfo, TMoldRole MoldRole) { return null; }
			public virtual object __n44d8890f883820620ec58307(TBoldClassTypeInfo ClassTypeInfo, TMoldRole MoldRole, short InnerLinkDummy) { return null; }
			public virtual object __n44d8890f883820620ec58307(TBoldClassTypeInfo ClassTypeInfo, TMoldMember moldMember) { return null; }
		}
	}

	/// <summary>
	/// Runtime description of an attribute: its attribute type, its initial value and whether it may be null.
	/// </summary>
	public class TBoldAttributeRTInfo : TBoldMemberRTInfo, IAttribute, IEcoAttribute
	{
		/// <summary>
		/// The initial value as written in the model, kept raw, including the null marker, for the
		/// IAttribute expression.
		/// </summary>
		internal string fInitialValue;
		/// <summary>
		/// The parsed initial value; stays null when the model gives none, when the type is
		/// unresolved, or when the model's value is the null marker.
		/// </summary>
		internal object fInitialValueAsObject;

		/// <summary>
		/// The base constructor runs first, so index, flags and derivation OCL are already set when
		/// the attribute type is looked up.
		/// </summary>
		public TBoldAttributeRTInfo(TBoldClassTypeInfo ClassTypeInfo, TMoldAttribute MoldAttribute) : base(ClassTypeInfo, MoldAttribute)
		{
			TBoldSystemTypeInfo systemTypeInfo = ClassTypeInfo.SystemTypeInfo as TBoldSystemTypeInfo;
			// First looks the type up by the model's type name among the system's attribute types.
			TBoldAttributeTypeInfo attributeType = systemTypeInfo[MoldAttribute.BoldType];
			// Only when that fails and the model gives a boxed .NET type is a type ensured for
			// that name and boxed type, with null default content.
			if (attributeType == null && MoldAttribute.BoxedType != null)
				attributeType = systemTypeInfo.GetEnsuredAttributeType(MoldAttribute.BoldType, MoldAttribute.BoxedType, null);
			// If the type is still unresolved, the error is logged with the class name, attribute
			// name and type name, and construction goes on with a null type instead of stopping.
			if (attributeType == null)
				systemTypeInfo.LogError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.RTModelConst.Unit), "Elrevia.Eco.Internal.RTModelConst:sTypeNotFound"), ClassTypeInfo.ExpressionName, MoldAttribute.name, MoldAttribute.BoldType);
			SetBoldType(attributeType);
			// Every attribute is marked as stored in the object, whatever its persistence or
			// derivation.
			SetElementFlag(BoldElements.Unit.befIsStoredInObject, true);
			// AllowNull comes from the allow-null tagged value as read by TVIsTrue; it alone
			// decides the multiplicity reported below.
			SetElementFlag(BoldElements.Unit.befAllowNull, TaggedValues.TVIsTrue(MoldAttribute[TaggedValues.TAG_ALLOWNULL]));
			fInitialValue = MoldAttribute.InitialValue;
			// Needs both a model initial value and a resolved type; with an unresolved type
			// HasInitialValue stays false even if the model gives a value, since there is no
			// content type to parse into.
			if (fInitialValue != null && attributeType != null)
			{
				SetElementFlag(BoldElements.Unit.befHasInitalvalue, true);
				// The exact text <NULL> marks an initial null: the flag is set and no object is
				// built, so InitialValueAsObject stays null. Any other text is converted using the
				// attribute type's boxed content type.
				if (fInitialValue == "<NULL>")
					SetElementFlag(BoldElements.Unit.befInitialValueNull, true);
				else
					fInitialValueAsObject = Elrevia.Eco.Internal.BoldPortTemp.TBoxed.CreateBoxedFromString(attributeType.BoxedContentType, fInitialValue, true);
			}
		}

		[Browsable(false)]
		public TBoldAttributeTypeInfo AttributeTypeInfo { get { return BoldType as TBoldAttributeTypeInfo; } }
		[Browsable(false)]
		public bool HasInitialValue { get { return GetElementFlag(BoldElements.Unit.befHasInitalvalue); } }
		[Browsable(false)]
		public bool InitialValueNull { get { return GetElementFlag(BoldElements.Unit.befInitialValueNull); } }
		[Browsable(false)]
		public object InitialValueAsObject { get { return fInitialValueAsObject; } }
		[Browsable(false)]
		public bool InternalAllowNull { get { return GetElementFlag(BoldElements.Unit.befAllowNull); } }

		
		protected internal override __na21253d601aa31a4612b438b GetMemberClass()
		{
			return TBoldAttribute.ro.btv;
		}

		protected internal override Type GetBoxedContentType()
		{
			// An unresolved type gives a null content type instead of an exception.
			return AttributeTypeInfo != null ? AttributeTypeInfo.BoxedContentType : null;
		}

		protected internal override IClassifier get_Type_() { return AttributeTypeInfo as IClassifier; }
		/// <summary>
		/// Multiplicity comes from AllowNull alone: 0..1 when null is allowed, 1 otherwise; a new
		/// adapter is made on each call.
		/// </summary>
		protected internal override IMultiplicity IStructuralFeature_get_Multiplicity() { return new TBoldMultiplicityAdapter(InternalAllowNull ? "0..1" : "1") as IMultiplicity; }
		public override FeatureType get_FeatureType() { return FeatureType.Attribute; }
		/// <summary>
		/// Re-implemented here so that IFeature calls on an attribute reach this override, which
		/// answers Attribute.
		/// </summary>
		FeatureType IFeature.FeatureType { get { return get_FeatureType(); } }

		/// <summary>
		/// Wraps the raw model text, so the null marker and a missing value pass through unchanged;
		/// a new adapter is made on each read.
		/// </summary>
		IExpression IAttribute.InitialValue { get { return new TBoldExpressionAdapter(fInitialValue) as IExpression; } }
		IEcoAttribute IAttribute.EcoAttribute { get { return this; } }
		bool IEcoAttribute.AllowNull { get { return InternalAllowNull; } }

		static TBoldAttributeRTInfo()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}

	/// <summary>Bounds read from a multiplicity text such as "0..1", "1" or "0..*".</summary>
	internal class TBoldMultiplicityAdapter : IMultiplicity
	{
		private readonly string fMultiplicity;

		public TBoldMultiplicityAdapter(string Multiplicity)
		{
			fMultiplicity = Multiplicity;
		}

		/// <summary>
		/// Both bounds are parsed again from the stored text on every read; nothing is cached.
		/// </summary>
		public int Lower { get { return Elrevia.Eco.Internal.BoldUtils.Unit.GetLowerLimitForMultiplicity(fMultiplicity); } }
		public int Upper { get { return Elrevia.Eco.Internal.BoldUtils.Unit.GetUpperLimitForMultiplicity(fMultiplicity); } }
		/// <summary>
		/// Counts as unbounded only when the parsed upper limit is exactly int.MaxValue.
		/// </summary>
		public bool IsUnbounded { get { return Upper == int.MaxValue; } }
	}

	/// <summary>The qualifiers of an association end; a null list holds none.</summary>
	internal class TBoldQualifierCollectionAdapter : IQualifierCollection
	{
		/// <summary>
		/// May be null; Count treats that as an empty collection.
		/// </summary>
		private readonly TBoldMemberRTInfoList fQualifiers;

		public TBoldQualifierCollectionAdapter(TBoldMemberRTInfoList Qualifiers)
		{
			fQualifiers = Qualifiers;
		}

		/// <summary>
		/// Each read makes a new qualifier adapter; because Count gives 0 for a null list, loops
		/// bounded by Count never index into a null list.
		/// </summary>
		public IQualifier this[int index] { get { return new TBoldQualifierAdapter(fQualifiers[index]); } }
		public int Count { get { return fQualifiers != null ? fQualifiers.Count : 0; } }
	}

	/// <summary>An expression of the model's query language: a constraint's body, an attribute's initial value.</summary>
	internal class TBoldExpressionAdapter : IExpression
	{
		private readonly string fBody;

		public TBoldExpressionAdapter(string Body)
		{
			fBody = Body;
		}

		/// <summary>
		/// The language is fixed; Body returns the stored text as given, null included.
		/// </summary>
		public string Language { get { return "OCL"; } }
		public string Body { get { return fBody; } }
	}

	internal class TBoldConstraintExpressionAdapter : TBoldExpressionAdapter
	{
		/// <summary>
		/// The constraint's expression is taken once at construction, so a later change to the
		/// constraint's expression does not reach this adapter.
		/// </summary>
		public TBoldConstraintExpressionAdapter(TBoldConstraintRTInfo Constraint) : base(Constraint.ConstraintExpression) { }
	}

	/// <summary>One "tag=value" entry of a tagged value list.</summary>
	internal class TBoldTaggedValueAdapter : ITaggedValue
	{
		/// <summary>
		/// The list passed in is kept by reference, so later changes to it show through this
		/// adapter.
		/// </summary>
		private readonly Elrevia.Vcl.Classes.TStrings fTaggedValues;
		private readonly int fIndex;

		public TBoldTaggedValueAdapter(Elrevia.Vcl.Classes.TStrings TaggedValues, int Index)
		{
			fTaggedValues = TaggedValues;
			fIndex = Index;
		}

		/// <summary>
		/// Tag is read by position, but Value searches the list again by that tag name rather than
		/// reading fIndex, so entries sharing a tag report whatever value the name lookup finds.
		/// </summary>
		public string Tag { get { return fTaggedValues.get_Names(fIndex); } }
		public string Value { get { return fTaggedValues.get_Values(Tag); } }
	}
}
