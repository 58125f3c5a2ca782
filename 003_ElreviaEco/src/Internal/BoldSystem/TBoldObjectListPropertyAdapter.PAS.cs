/*
 * Exposes a list-valued member through the object-list, element-collection, element and
 * object-container interfaces by forwarding each call to the TBoldObjectList returned by
 * GetInternalElement, usually reached through InternalList. The adapter keeps no list state of its
 * own, so counts, items, flags and equality all come from the wrapped list. Where several
 * interfaces declare the same member, explicit implementations route to one public method so both
 * paths share a single body. A static constructor makes sure Unit's class constructor has run
 * before the adapter is used.
 */
using System;
using System.Collections.Generic;

namespace Elrevia.Eco.Internal.BoldSystem
{
    /// <summary>
    /// Since TBoldObjectList descendants, like Delphi, have more functionality than is exposed in EcoServices.ObjectList,
    /// this class unfortunately needs to duplicate many of the methods found in TBoldObjectList.
    /// All methods basically forward to the corresponding method found in TBoldObjectList.
    /// </summary>
    internal partial class TBoldObjectListPropertyAdapter : TBoldMemberPropertyAdapter, Elrevia.Eco.ObjectRepresentation.IObjectList, Elrevia.Eco.ObjectRepresentation.IElementCollection, Elrevia.Eco.ObjectRepresentation.IElement, Elrevia.Eco.ObjectRepresentation.IObjectContainer
	{
		/// <summary>
		/// Reports ctObjectList so callers that dispatch on content type treat this member as a
		/// list of objects rather than a single value.
		/// </summary>
		public override Elrevia.Eco.ObjectRepresentation.ContentType get_ContentType()
		{
			return Elrevia.Eco.ObjectRepresentation.ContentType.ctObjectList;
		}
		public override Elrevia.Eco.ObjectRepresentation.IElementCollection GetAsCollection()
		{
			// The class implements IElementCollection itself, so the `as` cast yields this same
			// instance and never null.
			return this as Elrevia.Eco.ObjectRepresentation.IElementCollection;
		}
		public override bool IsEqual(Elrevia.Eco.ObjectRepresentation.IElement Element)
		{
			// Equality, assignment and conversion all defer to the wrapped list, so this adapter
			// has the same value semantics as TBoldObjectList.
			return this.InternalList().IsEqual(Element);
		}
		public override void Assign(Elrevia.Eco.ObjectRepresentation.IElement Element)
		{
			this.InternalList().IVariable_Assign(Element);
		}
        public override Elrevia.Eco.ObjectRepresentation.IElement ConvertTo(Elrevia.Eco.UmlRt.IClassifier Classifier)
		{
			return this.InternalList().ConvertTo(Classifier);
		}
        public override object ConvertToObject(Elrevia.Eco.UmlRt.IClassifier Classifier)
		{
			return this.InternalList().ConvertToObject(Classifier);
		}
		/// <summary>
		/// Casts the internal element directly; a non-TBoldObjectList element makes the cast throw
		/// InvalidCastException.
		/// </summary>
		public int get_Count()
		{
			return ((TBoldObjectList)(GetInternalElement())).get_Count();
		}
        /// <summary>
        /// Clears the collection
        /// </summary>
		public void Clear()
		{
			((TBoldObjectList)(GetInternalElement())).Clear();
		}
		/// <summary>
		/// IElementCollection and IObjectContainer both declare Clear, and both explicit
		/// implementations call the one public Clear.
		/// </summary>
		void Elrevia.Eco.ObjectRepresentation.IElementCollection.Clear()
		{
			this.Clear();
		}
		void Elrevia.Eco.ObjectRepresentation.IObjectContainer.Clear()
		{
			this.Clear();
		}
		/// <summary>
		/// Typed IObject access used by IObjectList; the IElementCollection indexer below goes
		/// through separate element-typed list methods.
		/// </summary>
		public Elrevia.Eco.ObjectRepresentation.IObject get_Item(int index)
		{
			return this.InternalList().get_Item(index);
		}
		public void set_Item(int index, Elrevia.Eco.ObjectRepresentation.IObject Value)
		{
			this.InternalList().set_Item(index, Value);
		}
		/// <summary>
		/// The RemoveDeletedObjects flag is read from and written to the wrapped list, so it
		/// persists only as long as that list does.
		/// </summary>
		public bool get_RemoveDeletedObjects()
		{
			return this.InternalList().get_RemoveDeletedObjects();
		}
		public void set_RemoveDeletedObjects(bool value)
		{
			this.InternalList().set_RemoveDeletedObjects(value);
		}
        /// <summary>
        /// Adds an object to the collection
        /// </summary>
        /// <param name="value">The object to add</param>
		public void Add(Elrevia.Eco.ObjectRepresentation.IObject value)
		{
			// Calls IObjectList_Add, the IObject-typed entry point, whereas the element-typed path
			// goes through IElementCollection_Add.
			this.InternalList().IObjectList_Add(value);
		}
        /// <summary>
        /// Checks whether object is in collection
        /// </summary>
        /// <param name="value">Object to look for</param>
        /// <returns>true if object exists, false otherwise</returns>
        public bool Contains(Elrevia.Eco.ObjectRepresentation.IObject value)
		{
			return this.InternalList().IObjectList_Contains(value);
		}
        /// <summary>
        /// Finds the index of an object in the collection
        /// </summary>
        /// <param name="value">Element to look for</param>
        /// <returns>-1 if not found, else the position</returns>
        public int IndexOf(Elrevia.Eco.ObjectRepresentation.IObject value)
		{
			return this.InternalList().IObjectList_IndexOf(value);
		}
		public void Insert(int index, Elrevia.Eco.ObjectRepresentation.IObject value)
		{
			this.InternalList().IObjectList_Insert(index, value);
		}
        /// <summary>
        /// Removes an object from the collection
        /// </summary>
        /// <param name="value">Object to remove</param>
		public void Remove(Elrevia.Eco.ObjectRepresentation.IObject value)
		{
			this.InternalList().IObjectList_Remove(value);
		}
        /// <summary>
        /// Removes an object from a specific position in the collection
        /// </summary>
        /// <param name="index">Position of the object</param>
		public void RemoveAt(int index)
		{
			// One body serves both IObjectList.RemoveAt and IElementCollection.RemoveAt through
			// the explicit implementations that follow.
			this.InternalList().RemoveAt(index);
		}
		void Elrevia.Eco.ObjectRepresentation.IObjectList.RemoveAt(int index)
		{
			this.RemoveAt(index);
		}
		void Elrevia.Eco.ObjectRepresentation.IElementCollection.RemoveAt(int index)
		{
			this.RemoveAt(index);
		}
        public void EnsureRelatedObjects(string MemberName)
		{
			this.InternalList().EnsureRelatedObjects(MemberName);
		}
		/// <summary>
		/// Element-typed indexer for callers holding IElementCollection; it forwards to
		/// IElementCollection_get_Item and IElementCollection_set_Item rather than the typed
		/// get_Item and set_Item.
		/// </summary>
		Elrevia.Eco.ObjectRepresentation.IElement Elrevia.Eco.ObjectRepresentation.IElementCollection.this[int index]
		{
			get
			{
				return this.InternalList().IElementCollection_get_Item(index);
			}
			set
			{
				this.InternalList().IElementCollection_set_Item(index, value);
			}
		}
        /// <summary>
        /// Each IElementCollection_* method is public so it can be called without casting to the
        /// interface, while the matching explicit implementation just calls it to satisfy
        /// IElementCollection.
        /// </summary>
        public void IElementCollection_Add(Elrevia.Eco.ObjectRepresentation.IElement value)
		{
			this.InternalList().IElementCollection_Add(value);
		}
		void Elrevia.Eco.ObjectRepresentation.IElementCollection.Add(Elrevia.Eco.ObjectRepresentation.IElement value)
		{
			this.IElementCollection_Add(value);
		}
        /// <summary>
        /// Unlike most IElementCollection_* methods, this one and IElementCollection_Remove call
        /// the list's plain Contains and Remove with an IElement, so the overload taking an element
        /// is the one chosen.
        /// </summary>
        public bool IElementCollection_Contains(Elrevia.Eco.ObjectRepresentation.IElement value)
		{
			return this.InternalList().Contains(value);
		}
		bool Elrevia.Eco.ObjectRepresentation.IElementCollection.Contains(Elrevia.Eco.ObjectRepresentation.IElement value)
		{
			return this.IElementCollection_Contains(value);
		}
        public int IElementCollection_IndexOf(Elrevia.Eco.ObjectRepresentation.IElement value)
		{
			return this.InternalList().IElementCollection_IndexOf(value);
		}
		int Elrevia.Eco.ObjectRepresentation.IElementCollection.IndexOf(Elrevia.Eco.ObjectRepresentation.IElement value)
		{
			return this.IElementCollection_IndexOf(value);
		}
        public void IElementCollection_Insert(int index, Elrevia.Eco.ObjectRepresentation.IElement value)
		{
			this.InternalList().IElementCollection_Insert(index, value);
		}
		void Elrevia.Eco.ObjectRepresentation.IElementCollection.Insert(int index, Elrevia.Eco.ObjectRepresentation.IElement value)
		{
			this.IElementCollection_Insert(index, value);
		}
        public void IElementCollection_Remove(Elrevia.Eco.ObjectRepresentation.IElement value)
		{
			this.InternalList().Remove(value);
		}
		void Elrevia.Eco.ObjectRepresentation.IElementCollection.Remove(Elrevia.Eco.ObjectRepresentation.IElement value)
		{
			this.IElementCollection_Remove(value);
		}
        /// <summary>
        /// The BoldType value is cast through object to TBoldListTypeInfo, which throws if it is
        /// another type; the final `as` then yields null if that type info does not implement
        /// ICollectionType.
        /// </summary>
        Elrevia.Eco.UmlRt.ICollectionType Elrevia.Eco.ObjectRepresentation.IElementCollection.UmlCollectionType
        {
            get
            {
                return ((System.Object)((Elrevia.Eco.Internal.BoldSystemRT.TBoldListTypeInfo)(System.Object)ayy.BoldType)) as Elrevia.Eco.UmlRt.ICollectionType;
            }
        }
		public void EnsureRange(int FromIndex, int ToIndex)
		{
			this.InternalList().EnsureRange(FromIndex, ToIndex);
		}
        /// <summary>
        /// Every forwarding call depends on this accessor, so a wrapped element that is not a
        /// TBoldObjectList surfaces here as an InvalidCastException.
        /// </summary>
        internal TBoldObjectList InternalList()
        {
            return (Elrevia.Eco.Internal.BoldSystem.TBoldObjectList)((Elrevia.Eco.Internal.BoldSystem.TBoldObjectList)(GetInternalElement()));
		}
		/// <summary>
		/// Forces Unit's class constructor to run before any adapter member executes, so whatever
		/// it initialises is ready first.
		/// </summary>
		static TBoldObjectListPropertyAdapter()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
		/// <summary>
		/// The three constructors mirror the base class (from a member, from a locator plus
		/// structural feature, and parameterless); MetaClass has one factory method for each.
		/// </summary>
		public TBoldObjectListPropertyAdapter(TBoldMember Member) : base(Member)
		{
		}
		public TBoldObjectListPropertyAdapter(TBoldObjectLocator Locator, Elrevia.Eco.UmlRt.IStructuralFeature RtInfo) : base(Locator, RtInfo)
		{
		}
		public TBoldObjectListPropertyAdapter()
		{
		}
		/// <summary>
		/// These `new` members hide the base members and only call them, exposing the same
		/// behaviour publicly on this type; get_UMLType overrides instead of hiding.
		/// </summary>
		public new Elrevia.Eco.ObjectRepresentation.IElement CloneValue(bool ReadOnly)
		{
			return base.CloneValue(ReadOnly);
		}
		public new void SubscribeToValue(Elrevia.Eco.Subscription.ISubscriber Subscriber)
		{
			base.SubscribeToValue(Subscriber);
		}
		public new bool get_Mutable()
		{
			return base.get_Mutable();
		}
		public new bool get_ReadOnly()
		{
			return base.get_ReadOnly();
		}
		public new bool get_IsProperty()
		{
			return base.get_IsProperty();
		}
		public override Elrevia.Eco.UmlRt.IClassifier get_UMLType()
		{
			return base.get_UMLType();
		}
		public new object get_AsObject()
		{
			return base.get_AsObject();
		}
		public new void set_AsObject(object Value)
		{
			base.set_AsObject(Value);
		}
    }
}
