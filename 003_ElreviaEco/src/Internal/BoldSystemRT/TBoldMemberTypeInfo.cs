/*
 * Describes the types a member's value can have and the lists that hold runtime type elements.
 * Attribute types are either primitive or enumeration types, told apart by ClassifierType, with
 * enumeration literals read from the .NET enum; list types are named after their element type.
 * Partial classes add fields and explicit UmlRt interface members that forward to existing
 * getters. Typed lists over TBoldMetaElementList cast the base results, while the list-type and
 * converter lists find entries by a linear search on reference equality.
 * TBoldElementTypeInfoWithConstraint collects a model element's tagged values and constraints when
 * it is built.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Eco.Internal.BoldElements;
using Elrevia.Eco.Internal.BoldMeta;
using Elrevia.Eco.Internal.BoldMetaElementList;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.Services;
using Elrevia.Eco.UmlRt;
using Elrevia.Vcl.Classes;

namespace Elrevia.Eco.Internal.BoldSystemRT
{
	/// <summary>The type of a member's value: an attribute type or a list type. Written from its callers.</summary>
	public abstract class TBoldMemberTypeInfo : TBoldElementTypeInfo
	{
		/// <summary>
		/// Adds nothing to TBoldElementTypeInfo's construction; the expression name and system type
		/// info are passed on unchanged.
		/// </summary>
		protected TBoldMemberTypeInfo(string ExpressionName, TBoldSystemTypeInfo SystemTypeInfo) : base(ExpressionName, SystemTypeInfo) { }

		/// <summary>
		/// Forces Unit's class constructor before the type is first used.
		/// </summary>
		static TBoldMemberTypeInfo()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		/// <summary>
		/// Nested class reference: records TBoldMemberTypeInfo's type handle and links to
		/// TBoldElementTypeInfo's class reference as parent.
		/// </summary>
		[CLSCompliant(false), ComVisible(false)]
		public class pc : TBoldElementTypeInfo.ml
		{
			public static pc brj;

			public pc()
			{
				FInstanceTypeHandle = typeof(TBoldMemberTypeInfo).TypeHandle;
				FClassParent = TBoldElementTypeInfo.ml.bou;
			}

			/// <summary>
			/// Fills brj with the single shared instance, then runs TBoldMemberTypeInfo's static
			/// constructor.
			/// </summary>
			static pc()
			{
				brj = new pc();
				RuntimeHelpers.RunClassConstructor(typeof(TBoldMemberTypeInfo).TypeHandle);
			}

			protected internal virtual object __n44d8890f883820620ec58307(string ExpressionName, Type BoxedContentType, TBoldSystemTypeInfo SystemTypeInfo, object DefaultContent) { return null; }
			protected internal virtual object __n44d8890f883820620ec58307(TBoldElementTypeInfo ListElementTypeInfo, TBoldSystemTypeInfo SystemTypeInfo, __na21253d601aa31a4612b438b ListClass) { return null; }
		}
	}

	/// <summary>An attribute type of a .NET value type or class that is no enumeration.</summary>
	public class TBoldPrimitiveTypeInfo : TBoldAttributeTypeInfo, IDataType
	{
		/// <summary>
		/// Adds nothing to the attribute type base; only the reported classifier type sets it
		/// apart.
		/// </summary>
		public TBoldPrimitiveTypeInfo(string ExpressionName, Type BoxedContentType, TBoldSystemTypeInfo SystemTypeInfo, object DefaultContent)
			: base(ExpressionName, BoxedContentType, SystemTypeInfo, DefaultContent) { }

		/// <summary>
		/// Matches TBoldAttributeTypeInfo's default.
		/// </summary>
		public override ClassifierType get_ClassifierType() { return ClassifierType.Primitive; }
	}

	/// <summary>An attribute type of a .NET enumeration; its literals are read from the enumeration.</summary>
	public class TBoldValueReflectedEnumTypeInfo : TBoldAttributeTypeInfo, IEnumerationType
	{
		/// <summary>
		/// Built once in the constructor; every read of Literals returns this same list.
		/// </summary>
		internal TBoldEnumerationLiteralList fLiterals;

		public TBoldValueReflectedEnumTypeInfo(string ExpressionName, Type BoxedContentType, TBoldSystemTypeInfo SystemTypeInfo, object DefaultContent)
			: base(ExpressionName, BoxedContentType, SystemTypeInfo, DefaultContent)
		{
			// The literals come from the same Type that is passed on as the boxed content type.
			fLiterals = new TBoldEnumerationLiteralList(BoxedContentType);
		}

		public override ClassifierType get_ClassifierType() { return ClassifierType.Enumeration; }
		/// <summary>
		/// Answers Enumeration both through the override and through IClassifier.
		/// </summary>
		ClassifierType IClassifier.ClassifierType { get { return get_ClassifierType(); } }

		/// <summary>
		/// Returns the stored list object itself, not a new one per read.
		/// </summary>
		IEnumerationLiteralCollection IEnumerationType.Literals { get { return fLiterals; } }
	}

	public partial class TBoldAttributeTypeInfo
	{
		internal Type a;
		internal TBoldAttributeTypeInfo aur;
		internal IClassifierCollection aus;
		internal IClassifierCollection b;
		internal object auq;
		internal TConverterEntryList aut;

		/// <summary>
		/// Default for attribute types; the enumeration type overrides it with Enumeration.
		/// </summary>
		public virtual ClassifierType get_ClassifierType() { return ClassifierType.Primitive; }

		string IModelElement.Name { get { return get_Name(); } }
		bool IModelElement.IsSame(IModelElement value) { return IsSame(value); }
		IConstraintCollection IModelElement.Constraints { get { return get_Constraints(); } }
		ITaggedValueCollection IModelElement.TaggedValues { get { return get_TaggedValues(); } }
		/// <summary>
		/// ObjectType is read straight from the field a, not through a getter.
		/// </summary>
		Type IClassifier.ObjectType { get { return a; } }
		IClassifierCollection IClassifier.SubTypes { get { return get_SubTypes(); } }
		IClassifierCollection IClassifier.SuperTypes { get { return get_SuperTypes(); } }
		IFeatureCollection IClassifier.Features { get { return get_Features(); } }
		ClassifierType IClassifier.ClassifierType { get { return get_ClassifierType(); } }
		IEcoClassifier IClassifier.EcoClassifier { get { return this; } }
		/// <summary>
		/// Unlike a list type, which answers null, an attribute type reports a collection type
		/// through get_CollectionType.
		/// </summary>
		ICollectionType IClassifier.CollectionType { get { return get_CollectionType(); } }
		IEcoTypeSystem IEcoClassifier.TypeSystem { get { return get_TypeSystem(); } }
		/// <summary>
		/// Attribute types always report themselves as not abstract.
		/// </summary>
		bool IEcoClassifier.IsAbstract { get { return false; } }

		public partial class pd
		{
			public static pd brk;
		}
	}

	public partial class TBoldListTypeInfo
	{
		internal __na21253d601aa31a4612b438b FListClass;
		internal TBoldElementTypeInfo FListElementTypeInfo;

		/// <summary>
		/// The name is built from the element type: an element named Person gives
		/// Collection(Person), and a null element type gives Collection(), the name of the untyped
		/// list.
		/// </summary>
		public TBoldListTypeInfo(TBoldElementTypeInfo ListElementTypeInfo, TBoldSystemTypeInfo SystemTypeInfo, __na21253d601aa31a4612b438b ListClass)
			: base(ListElementTypeInfo != null ? "Collection(" + ListElementTypeInfo.ExpressionName + ")" : "Collection()", SystemTypeInfo)
		{
			// Both are kept as given; a null element type is accepted.
			FListElementTypeInfo = ListElementTypeInfo;
			FListClass = ListClass;
		}

		string IModelElement.Name { get { return get_Name(); } }
		bool IModelElement.IsSame(IModelElement value) { return IsSame(value); }
		IConstraintCollection IModelElement.Constraints { get { return get_Constraints(); } }
		ITaggedValueCollection IModelElement.TaggedValues { get { return get_TaggedValues(); } }
		Type IClassifier.ObjectType { get { return get_ObjectType(); } }
		IClassifierCollection IClassifier.SubTypes { get { return get_SubTypes(); } }
		IClassifierCollection IClassifier.SuperTypes { get { return get_SuperTypes(); } }
		IFeatureCollection IClassifier.Features { get { return get_Features(); } }
		ClassifierType IClassifier.ClassifierType { get { return get_ClassifierType(); } }
		IEcoClassifier IClassifier.EcoClassifier { get { return this; } }
		/// <summary>
		/// A list type reports no collection type of its own.
		/// </summary>
		ICollectionType IClassifier.CollectionType { get { return null; } }
		IClassifier ICollectionType.ElementType { get { return get_ElementType(); } }
		IEcoTypeSystem IEcoClassifier.TypeSystem { get { return get_TypeSystem(); } }
		bool IEcoClassifier.IsAbstract { get { return false; } }

		public partial class pq
		{
			public static pq bsq;
		}
	}

	/// <summary>A conversion from one attribute type to another.</summary>
	public class TConverterEntry
	{
		/// <summary>
		/// Target type of the conversion; the list below matches on it by reference.
		/// </summary>
		internal TBoldAttributeTypeInfo ToType;
		internal ElementConverter Converter;

		public TConverterEntry(TBoldAttributeTypeInfo ToType, ElementConverter Converter)
		{
			this.ToType = ToType;
			this.Converter = Converter;
		}

		/// <summary>
		/// Passes the target type along with the element, so one converter delegate can serve
		/// several targets.
		/// </summary>
		public object Convert(IElement Element)
		{
			return Converter(ToType, Element);
		}
	}

	/// <summary>The conversions of an attribute type, found by the type they convert to.</summary>
	public class TConverterEntryList : ArrayList
	{
		/// <summary>
		/// Linear search over an untyped ArrayList: each entry is cast to TConverterEntry, and the
		/// first whose target is the same object as ToType is returned, null when none matches.
		/// </summary>
		public TConverterEntry this[TBoldAttributeTypeInfo ToType]
		{
			get
			{
				foreach (TConverterEntry entry in this)
					if (entry.ToType == ToType)
						return entry;
				return null;
			}
		}
	}

	public partial class TBoldSystemTypeInfo
	{
		internal IVariableFactoryService ata;
		internal TBoldAttributeTypeInfoList atb;
		internal IOclService atc;
		internal TBoldPredefinedTypes atd;
		internal TBoldListTypeInfoList ate;
		internal bool atf;
		internal TBoldClassTypeInfoList atg;
		internal TBoldTypeTypeInfo ath;
		internal bool ati;
		internal TBoldElementTypeInfoList atj;
		internal string atk;
		internal Hashtable atl;
		internal TStringList asz;

		string IModelElement.Name { get { return get_Name(); } }
		bool IModelElement.IsSame(IModelElement value) { return IsSame(value); }
		IConstraintCollection IModelElement.Constraints { get { return get_Constraints(); } }
		ITaggedValueCollection IModelElement.TaggedValues { get { return get_TaggedValues(); } }
		/// <summary>
		/// These IEcoTypeSystem members forward to the getters, so interface callers and internal
		/// callers see the same state.
		/// </summary>
		bool IEcoTypeSystem.IsRunnable { get { return get_IsRunnable(); } }
		string IEcoTypeSystem.NonRunnableReason { get { return get_NonRunnableReason(); } }
		IClassifierCollection IEcoTypeSystem.AllClasses { get { return get_AllClasses(); } }
		IEcoPredefinedTypes IEcoTypeSystem.PredefinedTypes { get { return get_PredefinedTypes(); } }

		public partial class of
		{
			public static of bqo;
		}
	}

	public abstract partial class TBoldElementTypeInfoWithConstraint
	{
		internal TBoldConstraintRTInfoList atm;
		internal TStrings atn;

		/// <summary>
		/// Like TBoldMetaElementWithConstraint's: the element's tagged values and its constraints from the model. The
		/// system passes no system type info: it is its own.
		/// </summary>
		protected TBoldElementTypeInfoWithConstraint(TMoldElement MoldElement, TBoldSystemTypeInfo SystemTypeInfo)
			: base(MoldElement != null ? MoldElement.ExpandedExpressionName : "", SystemTypeInfo)
		{
			// With no system type info given, the element takes itself as its system type info;
			// this has to happen before the constraints below, which receive fSystemTypeInfo.
			if (SystemTypeInfo == null)
				fSystemTypeInfo = this;
			// Made even without a model element, so the constraint list is never null; it owns the
			// constraints added to it.
			atm = new TBoldConstraintRTInfoList();
			atm.OwnsEntries = true;
			// With no model element the name is empty, the tagged values stay null and no
			// constraints are added.
			if (MoldElement != null)
			{
				// Only the tagged values outside the Bold set are kept.
				atn = MoldElement.GetAllNonBoldTaggedValues();
				// Each constraint's name is read by index and its expression is then looked up by
				// that name; it becomes a constraint with no model element and an empty
				// description, and the system type info is cast with as, so it is null if of
				// another type.
				for (int i = 0; i < MoldElement.Constraints.Count; i++)
				{
					string name = MoldElement.Constraints.get_Names(i);
					AddConstraint(new TBoldConstraintRTInfo(null, name, fSystemTypeInfo as TBoldSystemTypeInfo, MoldElement.Constraints.get_Values(name), ""));
				}
			}
		}

		public partial class og
		{
			public static og bqp;

			public virtual object __n44d8890f883820620ec58307(TMoldModel moldModel) { return null; }
		}
	}

	public partial class TBoldConstraintRTInfo
	{
		internal string a;
		internal string b;

		string IModelElement.Name { get { return get_Name(); } }
		bool IModelElement.IsSame(IModelElement value) { return IsSame(value); }
		IConstraintCollection IModelElement.Constraints { get { return get_Constraints(); } }
		IExpression IConstraint.Body { get { return get_Body(); } }

		public partial class ok
		{
			public static ok bqt;
		}
	}

	public partial class TBoldMetaElementWithConstraint
	{
		internal TBoldConstraintRTInfoList ato;
		internal TStrings atp;

		public partial class ol
		{
			public static ol bqu;

			public virtual object __n1049ec8bca7661586f504ffd(TMoldElement MoldElement, string ExpressionName, TBoldSystemTypeInfo SystemTypeInfo, string Expression, string Description) { return null; }
		}
	}

	/// <summary>Lists of the type system's elements, each found by expression name through the meta element list's index.</summary>
	public class TBoldClassTypeInfoList : TBoldMetaElementList, IClassifierCollection
	{
		/// <summary>
		/// Hides the base indexer with a typed one; as gives null for an entry of another type
		/// rather than throwing.
		/// </summary>
		public new TBoldClassTypeInfo this[int index] { get { return base[index] as TBoldClassTypeInfo; } }
		public new TBoldClassTypeInfo get_ItemsByExpressionName(string Name) { return base.get_ItemsByExpressionName(Name) as TBoldClassTypeInfo; }
		IClassifier IClassifierCollection.this[int index] { get { return this[index]; } }
		/// <summary>
		/// Name lookups through IClassifierCollection go by expression name.
		/// </summary>
		IClassifier IClassifierCollection.GetItemByName(string name) { return get_ItemsByExpressionName(name); }
	}

	public class TBoldAttributeTypeInfoList : TBoldMetaElementList, IClassifierCollection
	{
		/// <summary>
		/// No typed indexer here; entries are cast to IClassifier only at the interface, giving
		/// null for an entry that is not one.
		/// </summary>
		IClassifier IClassifierCollection.this[int index] { get { return this[index] as IClassifier; } }
		IClassifier IClassifierCollection.GetItemByName(string name) { return get_ItemsByExpressionName(name) as IClassifier; }
	}

	public class TBoldElementTypeInfoList : TBoldMetaElementList
	{
		public new TBoldElementTypeInfo this[int index] { get { return base[index] as TBoldElementTypeInfo; } }
		public new TBoldElementTypeInfo get_ItemsByExpressionName(string Name) { return base.get_ItemsByExpressionName(Name) as TBoldElementTypeInfo; }
	}

	/// <summary>The list types, found by their element type (null for the untyped object list).</summary>
	public class TBoldListTypeInfoList : TBoldMetaElementList
	{
		/// <summary>
		/// Typed by as, so an entry of another type reads as null.
		/// </summary>
		public new TBoldListTypeInfo this[int index] { get { return base[index] as TBoldListTypeInfo; } }

		/// <summary>
		/// Linear search by reference on the element type: null finds the untyped list, the first
		/// match wins, and with no match the result is null; no list is created.
		/// </summary>
		public TBoldListTypeInfo this[TBoldElementTypeInfo ElementTypeInfo]
		{
			get
			{
				for (int i = 0; i < Count; i++)
					if (this[i].ListElementTypeInfo == ElementTypeInfo)
						return this[i];
				return null;
			}
		}
	}

	public class TBoldMemberRTInfoList : TBoldMetaElementList, IStructuralFeatureCollection, IFeatureCollection
	{
		/// <summary>
		/// Typed access; the interface members below return the same objects seen as
		/// IStructuralFeature or as IFeature.
		/// </summary>
		public new TBoldMemberRTInfo this[int index] { get { return base[index] as TBoldMemberRTInfo; } }
		public new TBoldMemberRTInfo get_ItemsByExpressionName(string Name) { return base.get_ItemsByExpressionName(Name) as TBoldMemberRTInfo; }
		IStructuralFeature IStructuralFeatureCollection.this[int index] { get { return this[index]; } }
		IStructuralFeature IStructuralFeatureCollection.GetItemByName(string name) { return get_ItemsByExpressionName(name); }
		IFeature IFeatureCollection.this[int index] { get { return this[index]; } }
		IFeature IFeatureCollection.GetItemByName(string name) { return get_ItemsByExpressionName(name); }
	}

	/// <summary>A class's own features, not owning them.</summary>
	public class TBoldFeatureRTInfoList : TBoldMemberRTInfoList
	{
		public TBoldFeatureRTInfoList()
		{
			OwnsEntries = false;
		}
	}
}
