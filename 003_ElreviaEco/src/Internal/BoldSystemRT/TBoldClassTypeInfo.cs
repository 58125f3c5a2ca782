/*
 * Builds and queries the runtime description of one model class. The constructor registers the
 * class in the system's TopSortedClasses, gives it its list type and links it to its superclass,
 * which it finds among the classes already registered. It then builds the member descriptions,
 * unless OnlyClass is set. Type checks walk the SuperClassTypeInfo chain upward, b() turns bounded
 * association ends into size constraints, and the nil type overrides conformance so that it
 * matches any class.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldElements;
using Elrevia.Eco.Internal.BoldMeta;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Eco.UmlRt;
using TaggedValues = Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit;

namespace Elrevia.Eco.Internal.BoldSystemRT
{
	/// <summary>
	/// Runtime description of a class, written from its callers. Built from a class of the model in the order of
	/// TopSortedClasses (a superclass before its subclasses), it enters the system's classes and list types, and
	/// holds a member description for each of its members, its superclasses' first: an association end whose
	/// association has a link class is followed by the inner role that reaches the link object.
	/// </summary>
	public class TBoldClassTypeInfo : TBoldElementTypeInfoWithConstraint, IClass, IEcoClass
	{
		internal TBoldClassTypeInfo fSuperClassTypeInfo;
		internal TBoldListTypeInfo fListTypeInfo;
		internal TBoldMemberRTInfoList fAllMembers;
		internal TBoldClassTypeInfoList fSubClasses;
		/// <summary>
		/// Index in fAllMembers where the members declared by this class begin; entries before it
		/// are inherited. For example, a superclass with 3 members puts this class's first own
		/// member at 3.
		/// </summary>
		internal int fFirstOwnMemberIndex;
		/// <summary>
		/// Position in SystemTypeInfo.TopSortedClasses; TBoldObjectLocator.get_UMLClass indexes
		/// that list with an id's TopSortedIndex to get the object's class.
		/// </summary>
		internal int fTopSortedIndex;
		internal Type fObjectType;
		internal string fDefaultStringRepresentation;
		internal string fDelphiName;
		/// <summary>The number of single links stored in the object, counted as the roles are built.</summary>
		internal int c;

		public TBoldClassTypeInfo(TBoldSystemTypeInfo SystemTypeInfo, TMoldClass MoldClass, bool OnlyClass)
			: base(MoldClass, SystemTypeInfo)
		{
			fAllMembers = new TBoldMemberRTInfoList();
			fSubClasses = new TBoldClassTypeInfoList();
			// Each subclass adds itself here from its own constructor, so this list only refers to
			// its entries and does not own them.
			fSubClasses.OwnsEntries = false;
			// Without a mold class only the empty lists exist: no list type, no superclass, no
			// members, and fTopSortedIndex stays 0, because the class is never put in
			// TopSortedClasses.
			if (MoldClass == null)
				return;
			fObjectType = MoldClass.ObjectType;
			fDelphiName = MoldClass.name;
			fDefaultStringRepresentation = MoldClass[TaggedValues.TAG_DEFAULTSTRINGREPRESENTATION];
			SetElementFlag(BoldElements.Unit.befClassPersistent, MoldClass.Persistent);
			SetElementFlag(BoldElements.Unit.befIsAbstract, MoldClass.IsAbstract);
			SetElementFlag(BoldElements.Unit.befVersioned, MoldClass.Versioned);
			// The index is read before Add, so it is this entry's position: with 2 classes already
			// registered it is 2.
			fTopSortedIndex = SystemTypeInfo.TopSortedClasses.Count;
			SystemTypeInfo.TopSortedClasses.Add(this);
			fListTypeInfo = new TBoldListTypeInfo(this, SystemTypeInfo, TBoldObjectList.qm.bst);
			SystemTypeInfo.ListTypes.Add(fListTypeInfo);
			if (MoldClass.SuperClass != null)
			{
				// The lookup only finds classes that were already registered, so a superclass must
				// be built before its subclasses.
				fSuperClassTypeInfo = SystemTypeInfo.TopSortedClasses.get_ItemsByExpressionName(MoldClass.SuperClass.ExpandedExpressionName);
				fSuperClassTypeInfo.fSubClasses.Add(this);
			}
			// With OnlyClass the class is registered, but fAllMembers stays empty and
			// fFirstOwnMemberIndex stays 0.
			if (OnlyClass)
				return;
			// Each class builds its inherited members in its superclass's order, so its own start where those end.
			fFirstOwnMemberIndex = fSuperClassTypeInfo != null ? fSuperClassTypeInfo.AllMembers.Count : 0;
			// Members that are neither attributes nor roles get no description.
			foreach (TMoldMember member in MoldClass.AllBoldMembers)
			{
				if (member is TMoldAttribute)
					fAllMembers.Add(new TBoldAttributeRTInfo(this, (TMoldAttribute)member));
				else if (member is TMoldRole)
				{
					TMoldRole role = (TMoldRole)member;
					// A role whose other end is missing, or has no class, is skipped, so it takes
					// no index in fAllMembers.
					if (role.OtherEnd == null || role.OtherEnd.MoldClass == null)
						continue;
					// Inner link roles use the constructor that takes the extra short argument 0;
					// every other role uses the two-argument constructor.
					fAllMembers.Add(role.RoleType == TBoldRoleType.rtInnerLinkRole ? new TBoldRoleRTInfo(this, role, (short)0) : new TBoldRoleRTInfo(this, role));
				}
			}
		}

		[Browsable(false)]
		public TBoldClassTypeInfo SuperClassTypeInfo { get { return fSuperClassTypeInfo; } }
		[Browsable(false)]
		public TBoldListTypeInfo ListTypeInfo { get { return fListTypeInfo; } }
		[Browsable(false)]
		public TBoldMemberRTInfoList AllMembers { get { return fAllMembers; } }
		[Browsable(false)]
		public int AllMembersCount { get { return fAllMembers.Count; } }
		[Browsable(false)]
		public TBoldClassTypeInfoList SubClasses { get { return fSubClasses; } }
		[Browsable(false)]
		public int FirstOwnMemberIndex { get { return fFirstOwnMemberIndex; } }
		[Browsable(false)]
		public int TopSortedIndex { get { return fTopSortedIndex; } }
		[Browsable(false)]
		public int EmbeddedSingleLinkCount { get { return c; } }
		[Browsable(false)]
		public bool Persistent { get { return GetElementFlag(BoldElements.Unit.befClassPersistent); } }
		[Browsable(false)]
		public bool IsAbstract { get { return GetElementFlag(BoldElements.Unit.befIsAbstract); } }
		[Browsable(false)]
		public bool Versioned { get { return GetElementFlag(BoldElements.Unit.befVersioned); } }
		[Browsable(false)]
		public string DelphiName { get { return fDelphiName; } }

		public TBoldMemberRTInfo get_MemberRTInfoByExpressionName(string Name)
		{
			return fAllMembers.get_ItemsByExpressionName(Name);
		}

		/// <summary>True for this class and each of its subclasses.</summary>
		public bool BoldIsA(TBoldElementTypeInfo aType)
		{
			// Walks from this class up through its superclasses. With C under B under A,
			// C.BoldIsA(A) is true and A.BoldIsA(C) is false; a null aType never matches, so the
			// result is false.
			for (TBoldClassTypeInfo classTypeInfo = this; classTypeInfo != null; classTypeInfo = classTypeInfo.SuperClassTypeInfo)
				if (classTypeInfo == aType)
					return true;
			return false;
		}

		/// <summary>The nearest class that both this class and the other are (null when they share none).</summary>
		public TBoldClassTypeInfo LeastCommonSuperClass(TBoldClassTypeInfo Other)
		{
			// With B and C both directly under A, B.LeastCommonSuperClass(C) first tries B, which
			// C is not, then A, which C is, and returns A. A null Other gives null.
			for (TBoldClassTypeInfo classTypeInfo = this; classTypeInfo != null; classTypeInfo = classTypeInfo.SuperClassTypeInfo)
				if (Other != null && Other.BoldIsA(classTypeInfo))
					return classTypeInfo;
			return null;
		}

		public override bool OldConformsTo(TBoldElementTypeInfo CompareElement)
		{
			return BoldIsA(CompareElement);
		}

		/// <summary>
		/// With the model's multiplicity constraints on, each end with a bounded multiplicity gets a constraint on
		/// its size, named after the end.
		/// </summary>
		internal void b()
		{
			// Starts at the first own member, so an end inherited from a superclass is not
			// constrained a second time in each subclass.
			for (int i = FirstOwnMemberIndex; i < AllMembers.Count; i++)
			{
				TBoldRoleRTInfo role = AllMembers[i] as TBoldRoleRTInfo;
				// Only plain navigable roles are constrained; link roles and ends that cannot be
				// navigated are skipped.
				if (role == null || role.RoleType != TBoldRoleType.rtRole || !role.get_IsNavigable())
					continue;
				int lower = Elrevia.Eco.Internal.BoldUtils.Unit.GetLowerLimitForMultiplicity(role.InternalMultiplicity);
				int upper = Elrevia.Eco.Internal.BoldUtils.Unit.GetUpperLimitForMultiplicity(role.InternalMultiplicity);
				// int.MaxValue counts as unbounded. 1..3 gives "end->size >= 1 and end->size <=
				// 3", 1..* gives only "end->size >= 1", and 0..* gives no constraint; the
				// constraint is named end + "Multiplicity".
				if (lower > 0 || upper != int.MaxValue)
				{
					string size = role.ExpressionName + "->size";
					string expression = size + " >= " + lower + (upper != int.MaxValue ? " and " + size + " <= " + upper : "");
					AddConstraint(new TBoldConstraintRTInfo(null, role.ExpressionName + "Multiplicity", SystemTypeInfo as TBoldSystemTypeInfo, expression, role.InternalMultiplicity));
				}
			}
		}

		public Type get_ObjectType() { return fObjectType; }

		/// <summary>
		/// The representation argument is ignored: every representation is the expression name.
		/// </summary>
		public override string GetStringRepresentation(int Representation) { return ExpressionName; }

		public IClassifierCollection get_SubTypes() { return fSubClasses; }

		public IClassifierCollection get_SuperTypes()
		{
			// A new list is built on each call. It holds at most one entry, since a class has a
			// single superclass.
			TBoldClassTypeInfoList superTypes = new TBoldClassTypeInfoList();
			superTypes.OwnsEntries = false;
			if (SuperClassTypeInfo != null)
				superTypes.Add(SuperClassTypeInfo);
			return superTypes;
		}

		public IFeatureCollection get_Features()
		{
			// Only the members declared by this class are features; inherited ones are left out.
			TBoldFeatureRTInfoList features = new TBoldFeatureRTInfoList();
			for (int i = FirstOwnMemberIndex; i < AllMembers.Count; i++)
				features.Add(AllMembers[i]);
			return features;
		}

		/// <summary>The nearest class that both this class and the classifier are.</summary>
		public IClassifier LeastCommonType(IClassifier Classifier)
		{
			// A classifier that is not a class type gives a null other, so the loop does not run
			// and the result is null.
			TBoldClassTypeInfo other = Elrevia.Eco.Internal.BoldBase.Unit.ObjectForInterface(Classifier) as TBoldClassTypeInfo;
			for (TBoldClassTypeInfo classTypeInfo = this; other != null && classTypeInfo != null; classTypeInfo = classTypeInfo.SuperClassTypeInfo)
				if (other.BoldIsA(classTypeInfo))
					return classTypeInfo;
			return null;
		}

		public bool IsA(IClassifier Classifier)
		{
			// Uses the same upward walk as BoldIsA, so a classifier that is not a class type is
			// never matched.
			return BoldIsA(Elrevia.Eco.Internal.BoldBase.Unit.ObjectForInterface(Classifier) as TBoldElementTypeInfo);
		}

		string IModelElement.Name { get { return get_Name(); } }
		bool IModelElement.IsSame(IModelElement value) { return IsSame(value); }
		IConstraintCollection IModelElement.Constraints { get { return get_Constraints(); } }
		ITaggedValueCollection IModelElement.TaggedValues { get { return IModelElement_get_TaggedValues(); } }
		Type IClassifier.ObjectType { get { return fObjectType; } }
		IClassifierCollection IClassifier.SubTypes { get { return get_SubTypes(); } }
		IClassifierCollection IClassifier.SuperTypes { get { return get_SuperTypes(); } }
		IFeatureCollection IClassifier.Features { get { return get_Features(); } }
		ClassifierType IClassifier.ClassifierType { get { return ClassifierType.Class; } }
		IEcoClassifier IClassifier.EcoClassifier { get { return this; } }
		ICollectionType IClassifier.CollectionType { get { return fListTypeInfo; } }
		IEcoClass IClass.EcoClass { get { return this; } }
		bool IEcoClassifier.ConformsTo(IClassifier classifier) { return ConformsToClassifier(classifier); }
		IEcoTypeSystem IEcoClassifier.TypeSystem { get { return SystemTypeInfo as IEcoTypeSystem; } }
		bool IEcoClassifier.IsAbstract { get { return IsAbstract; } }
		string IEcoClass.DefaultStringRepresentation { get { return fDefaultStringRepresentation; } }
		bool IEcoClass.Versioned { get { return Versioned; } }
		IStructuralFeatureCollection IEcoClass.AllStructuralFeatures { get { return fAllMembers; } }
		int IEcoClass.FirstOwnStructuralFeatureIndex { get { return fFirstOwnMemberIndex; } }
		IClass IEcoClass.SuperClass { get { return fSuperClassTypeInfo; } }
		int IEcoClass.InternalIndex { get { return fTopSortedIndex; } }

		/// <summary>
		/// Runs Unit's static constructor before this type is first used.
		/// </summary>
		static TBoldClassTypeInfo()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}

	/// <summary>The type of nil: a class type that no class of the model stands behind, conforming to every class.</summary>
	public class TBoldNilTypeInfo : TBoldClassTypeInfo
	{
		/// <summary>
		/// Built like any class; the mold class it is given decides whether it enters
		/// TopSortedClasses at all.
		/// </summary>
		public TBoldNilTypeInfo(TBoldSystemTypeInfo SystemTypeInfo, TMoldClass MoldClass, bool OnlyClass)
			: base(SystemTypeInfo, MoldClass, OnlyClass)
		{
		}

		public override bool OldConformsTo(TBoldElementTypeInfo CompareElement)
		{
			// Returns true for any class type, including classes unrelated to each other, and
			// false for every other kind of type.
			return CompareElement is TBoldClassTypeInfo;
		}
	}
}
