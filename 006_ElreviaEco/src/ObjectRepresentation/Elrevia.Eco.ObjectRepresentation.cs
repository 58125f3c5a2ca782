/*
 * These interfaces give the runtime view of model values. Objects, object lists, element
 * collections, tuples, primitives, variables, properties and constraint checks all extend
 * IElement, which carries a UML type, a ContentType tag, and operations for conversion,
 * comparison, assignment and value subscription. Objects and tuples reach their named values
 * through IFeatured.Properties, a collection of IProperty entries, each tied to a structural
 * feature and an owner. An IObject also exposes an IEcoServiceProvider, from which services are
 * fetched by Type.
 */
using System;

namespace Elrevia.Eco.ObjectRepresentation 
{
	/// <summary>
	/// Takes the same inputs as IElement.ConvertToObject and gives the same result, but the element
	/// is passed in, so a conversion can be supplied from outside the element.
	/// </summary>
	public delegate object ElementConverter(Elrevia.Eco.UmlRt.IClassifier toType, IElement element);

	/// <summary>
	/// Its six values match by name the six specialized element interfaces below, from IPrimitive
	/// to IConstraintCheck.
	/// </summary>
	public enum ContentType { Primitive, Collection, Tuple, Object, ObjectList, ConstraintCheck }

	public interface IElement 
	{
		ContentType ContentType {get;}
		bool Mutable {get;}
		bool ReadOnly {get;}
		bool IsProperty {get;}
		Elrevia.Eco.UmlRt.IClassifier UmlType {get;}
		object AsObject { get; set; }

		IElementCollection GetAsCollection();
		IElement CloneValue(bool readOnly);
		bool IsEqual(IElement element);
		void Assign(IElement element);
		IElement ConvertTo(Elrevia.Eco.UmlRt.IClassifier classifier);
		object ConvertToObject(Elrevia.Eco.UmlRt.IClassifier classifier);
		void SubscribeToValue(Elrevia.Eco.Subscription.ISubscriber subscriber);
	}

	/// <summary>
	/// Because IObject also inherits IObjectContainer, an object has Count, Clear and UmlClass, the
	/// same surface that IObjectList has.
	/// </summary>
	public interface IObject : IObjectContainer, IFeatured, IElement 
	{
		Elrevia.Eco.ObjectRepresentation.IEcoServiceProvider ServiceProvider { get; }
		bool Deleted { get; }
		void Delete();
	}

	public interface IObjectList : IObjectContainer, IElement 
	{    
		void Add(IObject value);
		bool Contains(IObject value);
		int IndexOf(IObject value);
		void Insert(int index, IObject value);
		void Remove(IObject value);
		void RemoveAt(int index);
		void EnsureRelatedObjects(string memberName);

		IObject this[int index] { get; set; }

		bool RemoveDeletedObjects { get; set; }
	}
	
	public interface IElementCollection : IElement 
	{
		void Add(IElement value);
		void Clear();
		bool Contains(IElement value);
		int IndexOf(IElement value);
		void Insert(int index, IElement value);
		void Remove(IElement value);
		void RemoveAt(int index);
		void EnsureRange(int fromIndex, int toIndex);

		IElement this[int index] { get; set; }

		Elrevia.Eco.UmlRt.ICollectionType UmlCollectionType { get; }
		int Count { get; }
	}
	
	public interface IVariable : IElement 
	{
		Elrevia.Eco.UmlRt.IClassifier StaticUmlType { get; }
	} 
	
	public interface IObjectContainer : IElement
	{
		void Clear();

		int Count { get; }

		Elrevia.Eco.UmlRt.IClass UmlClass { get; }
	}

	public interface IObjectProvider 
	{
		IObject AsIObject();
	}

	public interface IConstraintCheck : IElement 
	{
		Elrevia.Eco.UmlRt.IConstraint Constraint { get; }

		IObject Subject { get; }
	}

	public interface IPrimitive : IElement 
	{
		Elrevia.Eco.UmlRt.IDataType UmlDataType { get; }
	}

	public interface ITuple : Elrevia.Eco.ObjectRepresentation.IFeatured, Elrevia.Eco.ObjectRepresentation.IElement 
	{
		Elrevia.Eco.UmlRt.ITupleType UmlTupleType { get; }
	}

	public interface IEcoServiceProvider 
	{
		/// <summary>
		/// The result is typed as object, so callers cast it to the service interface they asked
		/// for by Type.
		/// </summary>
		object GetEcoService(Type serviceType);
	}
	
	public interface IProperty : IElement 
	{
		Elrevia.Eco.UmlRt.IStructuralFeature StructuralFeature { get; }
		IFeatured Owner { get; }
	}

	public interface IFeatured : IElement 
	{
		IPropertyCollection Properties { get; }
	}

	/// <summary>
	/// This collection is not itself an IElement. Three indexers return IProperty: by position from
	/// 0 to Count - 1, by structural feature, or by name.
	/// </summary>
	public interface IPropertyCollection 
	{
		int Count { get; }

		IProperty this[int index] { get; }
		IProperty this[Elrevia.Eco.UmlRt.IStructuralFeature feature] { get; }
		IProperty this[string name] { get; }
		void SubscribeToPropertyChanged(Elrevia.Eco.Subscription.ISubscriber subscriber);
	}
}
