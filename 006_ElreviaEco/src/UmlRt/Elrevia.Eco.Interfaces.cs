/*
 * A UML model is described at runtime in two layers: plain UML concepts (model elements,
 * classifiers, features, associations and constraints) and Eco-specific runtime facts. Several UML
 * interfaces expose those facts through an Eco-prefixed property, such as
 * IClassifier.EcoClassifier. Navigation runs through read-only collections indexed from 0 to Count
 * - 1, most of which also offer lookup by name. IEcoTypeSystem holds all classes and data types,
 * lookup by name or .NET type, and the predefined types.
 */
using System;
namespace Elrevia.Eco.UmlRt
{
	#region CONSTANTS
	/// <summary>
	/// Read this from IClassifier.ClassifierType to tell which kind of classifier is at hand;
	/// Class, Collection and Enumeration line up by name with IClass, ICollectionType and
	/// IEnumerationType.
	/// </summary>
	public enum ClassifierType
	{
		Class,
		Collection,
		Primitive,
		Enumeration,
		Tuple
	}
	public enum FeatureType
	{
		Attribute,
		AssociationEnd,
		Operation
	}
	public enum AssociationEndKind
	{
		Normal,
		ToLinkObject,
		InnerLink
	}
	public enum AggregationKind
	{
		None,
		Aggregate,
		Composite
	}
	public enum ChangeableKind
	{
		Frozen,
		Changeable
	}
	public enum ScopeKind
	{
		Instance,
		Classifier
	}
	public enum VisibilityKind
	{
		Private,
		Protected,
		Public,
		Package
	}
	public enum OrderingKind
	{
		Ordered,
		Unordered
	}
	#endregion
	#region CONCEPTS
	public interface ITaggedValue
	{
		string Tag { get; }
		string Value { get; }
	}
	public interface IConstraint : IModelElement
	{
		/// <summary>
		/// The constraint text is an IExpression, whose Language says how to read its Body string.
		/// </summary>
		IExpression Body { get; }
	}
	public interface IExpression
	{
		string Language { get; }
		string Body { get; }
	}
	public interface IStereotype
	{
	}
	public interface IModelElement
	{
		bool IsSame(IModelElement value);
		string Name { get; }
		IConstraintCollection Constraints { get; }
		ITaggedValueCollection TaggedValues { get; }
	}
	public interface IClassifier : IModelElement
	{
		Type ObjectType { get; }
		IClassifierCollection SubTypes { get; }
		IClassifierCollection SuperTypes { get; }
		IFeatureCollection Features { get; }
		ClassifierType ClassifierType { get; }
		IEcoClassifier EcoClassifier { get; }
		/// <summary>
		/// ICollectionType.ElementType returns an IClassifier, so CollectionType and ElementType
		/// move between an element type and its collection type.
		/// </summary>
		ICollectionType CollectionType { get; }
	}
	public interface ICollectionType : IDataType, IClassifier, IModelElement
	{
		IClassifier ElementType { get; }
	}
	public interface IDataType : IModelElement
	{
	}
	public interface IFeature : IModelElement
	{
		ScopeKind OwnerScope { get; }
		VisibilityKind Visibility { get; }
		IClassifier Owner { get; }
		FeatureType FeatureType { get; }
	}
	public interface IStructuralFeature : IFeature, IModelElement
	{
		IMultiplicity Multiplicity { get; }
		ChangeableKind Changeability { get; }
		IClassifier Type { get; }
		IEcoStructuralFeature EcoStructuralFeature { get; }
	}
	public interface IQualifier: IModelElement
	{
		IClassifier Type { get; }
	}
	#endregion

	#region NEW CONCEPTS

	public interface IClass : IClassifier, IModelElement
	{
		IEcoClass EcoClass { get; }
	}

	public interface IEnumerationType : IDataType, IClassifier, IModelElement
	{
		IEnumerationLiteralCollection Literals { get; }
	}

	public interface IEnumerationLiteral : IModelElement
	{
		IEcoEnumerationLiteral EcoEnumerationLiteral { get; }
	}
	
	public interface IAttribute : IStructuralFeature, IFeature, IModelElement
	{
		IExpression InitialValue { get; }
		IEcoAttribute EcoAttribute { get; }
	}

	public interface IAssociationEnd : IStructuralFeature, IFeature, IModelElement
	{
		bool IsNavigable { get; }
		OrderingKind Ordering { get; }
		AggregationKind Aggregation { get; }
		/// <summary>
		/// This steps to the opposite end; IAssociation offers the same ends by index from 0 to
		/// Count - 1.
		/// </summary>
		IAssociationEnd OtherEnd { get; }
		IQualifierCollection Qualifiers { get; }
		AssociationEndKind AssociationEndKind { get; }
		IEcoAssociationEnd EcoAssociationEnd { get; }
	}

	public interface IAssociation : IModelElement
	{
		IAssociationEnd this[int index] { get; }
		int Count { get; }
	}
	#endregion
	#region ASSOCIATIONS/COLLECTIONS

	public interface IModelElementCollection
	{
		IModelElement GetItemByName(string name);
		IModelElement this[int index] { get; }
		int Count { get; }
	}
	/// <summary>
	/// Unlike most collections here, this one has no name lookup; to find a qualifier by name, scan
	/// indexes 0 to Count - 1 and compare each IQualifier.Name.
	/// </summary>
	public interface IQualifierCollection
	{
		IQualifier this[int index] { get; }
		int Count { get; }
	}
	public interface ITaggedValueCollection
	{
		ITaggedValue GetItemByTag(string name);
		ITaggedValue this[int index] { get; }
		int Count { get; }
	}
	public interface IStereotypeCollection
	{
		IStereotype GetItemByName(string name);
		IStereotype this[int index] { get; }
		int Count { get; }
	}
	public interface IConstraintCollection
	{
		IConstraint GetItemByName(string name);
		IConstraint this[int index] { get; }
		int Count { get; }
	}
	public interface IFeatureCollection
	{
		IFeature GetItemByName(string name);
		IFeature this[int index] { get; }
		int Count { get; }
	}
	public interface IStructuralFeatureCollection
	{
		IStructuralFeature GetItemByName(string name);
		IStructuralFeature this[int index] { get; }
		int Count { get; }
	}
	public interface IClassifierCollection
	{
		IClassifier GetItemByName(string name);
		IClassifier this[int index] { get; }
		int Count { get; }
	}
	/// <summary>
	/// Like qualifiers, literals have no name lookup and are scanned by index; each literal's
	/// number comes from EcoEnumerationLiteral.IntegerValue.
	/// </summary>
	public interface IEnumerationLiteralCollection
	{
		IEnumerationLiteral this[int index] { get; }
		int Count { get; }
	}
	#endregion
	#region ECO TYPE SYSTEM
	/// <summary>
	/// This interface does not fix what Upper means when IsUnbounded is true, so test IsUnbounded
	/// first. For example, UML 1..* has Lower 1 and IsUnbounded true, while 0..1 has Lower 0 and
	/// Upper 1.
	/// </summary>
	public interface IMultiplicity
	{
		int Lower { get; }
		int Upper { get; }
		bool IsUnbounded { get; }
	}
	public interface IEcoAttribute : IEcoStructuralFeature
	{
		bool AllowNull { get; }
	}
	public interface IEcoAssociationEnd : IEcoStructuralFeature
	{
		IClass Class { get; }
	}
	/// <summary>
	/// These are runtime facts about a structural feature, reached from
	/// IStructuralFeature.EcoStructuralFeature and narrowed by IEcoAttribute and
	/// IEcoAssociationEnd.
	/// </summary>
	public interface IEcoStructuralFeature
	{
		int IndexInAllStructuralFeatures { get; }
		bool IsStoredInObject { get; }
		bool Persistent { get; }
		bool IsDerived { get; }
		bool IsReverseDerived { get; }
		bool IsDelayedFetch { get; }
	}
	/// <summary>
	/// Reached through IEcoTypeSystem.PredefinedTypes; NullType and RootClassType are classes,
	/// while the other members are data types.
	/// </summary>
	public interface IEcoPredefinedTypes
	{
		IDataType Byte { get; }
		IDataType Int16 { get; }
		IDataType Int32 { get; }
		IDataType Int64 { get; }
		IDataType Single { get; }
		IDataType Double { get; }
		IDataType Boolean { get; }
		IDataType Char { get; }
		IDataType Decimal { get; }
		IDataType String { get; }
		IDataType DateTime { get; }
		IDataType TimeSpan { get; }
		IClass NullType { get; }
		IClass RootClassType { get; }
	}
	public interface IEcoEnumerationLiteral
	{
		int IntegerValue { get; }
	}
	/// <summary>
	/// ConformsTo, IsA and LeastCommonType each relate this classifier to another IClassifier, and
	/// TypeSystem leads to an IEcoTypeSystem.
	/// </summary>
	public interface IEcoClassifier
	{
		IClassifier LeastCommonType(IClassifier classifier);
		bool ConformsTo(IClassifier classifier);
		bool IsA(IClassifier classifier);
		IEcoTypeSystem TypeSystem { get; }
		bool IsAbstract { get; }
	}
	public interface IEcoClass : IEcoClassifier
	{
		string DefaultStringRepresentation { get; }
		bool Versioned { get; }
		IStructuralFeatureCollection AllStructuralFeatures { get; }
		int FirstOwnStructuralFeatureIndex { get; }
		IClass SuperClass { get; }
		int InternalIndex { get; }
	}
	public interface IEcoTypeSystem : IModelElement
	{
		IClassifier GetClassifierByName(string name);
		/// <summary>
		/// Maps a .NET Type to a classifier, the opposite direction to IClassifier.ObjectType.
		/// </summary>
		IClassifier GetClassifierByType(Type t);
		bool IsRunnable { get; }
		string NonRunnableReason { get; }
		IClassifierCollection AllClasses { get; }
		IClassifierCollection AllDatatypes { get; }
		IEcoPredefinedTypes PredefinedTypes { get; }
	}
	#endregion
}
