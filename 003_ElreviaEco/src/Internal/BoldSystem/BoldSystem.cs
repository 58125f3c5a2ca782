/*
 * Represents one object of a TBoldSystem by its object ID, loading the underlying TBoldObject only
 * when a caller needs it, and exposes that object through read-only element, object and
 * property-collection interfaces. Property access is routed through adapters chosen per member
 * kind, and change and ID notifications go out through a publisher that is created on first use.
 * Unloading, fetching and ID narrowing all act on the locator's private fields, while the system
 * keeps each locator in its Locators list from construction. Alongside sit a constraint list and a
 * meta-element list that find items by expression name through a hash index, plus an adapter that
 * presents a string list as tagged values.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.ObjectImplementation;
using Elrevia.Eco.UmlRt;
using Elrevia.Eco.Subscription;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldElements;
using Elrevia.Eco.Internal.BoldSystemRT;
using Elrevia.Eco.Internal.BoldDefaultId;
using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
namespace Elrevia.Eco.Internal.BoldSystem
{
	#region Classes
	
	public partial class TBoldObjectLocator : IElement, IObject, IFeatured, IInternalElementAccess, IInternalObjectAccess, IInternalVersioned, IContent, IPropertyCollection, IObjectContainer, System.IDisposable
	{
		#region Properties
		
		/// <summary>
		/// The owning system is handed out as the service provider; the cast yields null if the
		/// system does not implement IEcoServiceProvider.
		/// </summary>
		public IEcoServiceProvider ServiceProvider
		{
			get
			{
				return this.BoldSystem as IEcoServiceProvider;
			}
		}
		
		/// <summary>
		/// An object that is not loaded reports false here rather than being fetched, so this check
		/// never touches persistence.
		/// </summary>
		public bool Deleted
		{
			get
			{
				if (_BoldObject == null) {
					return false;
				}
				else {
					return _BoldObject.BoldExistenceState == TBoldExistenceState.besDeleted;
				}
			}
		}
		
		public IPropertyCollection Properties
		{
			get
			{
				return this as IPropertyCollection;
			}
		}
		
		/// <summary>
		/// The index is read against the exact type's AllMembers list, so it follows that list's
		/// order, and the feature found there picks the adapter kind.
		/// </summary>
		IProperty IPropertyCollection.this[int Index]
		{
			get
			{
				return this[this.ExactBoldType.AllMembers[Index] as IStructuralFeature];
			}
		}
		
		/// <summary>
		/// A new adapter is built on every call, so two reads of the same feature give different
		/// adapter instances over the same locator.
		/// </summary>
		public IProperty this[IStructuralFeature feature]
		{
			get
			{
				if (feature.FeatureType == Elrevia.Eco.UmlRt.FeatureType.Attribute) {
					return new TBoldAttributePropertyAdapter(
						        this, 
						        feature) as IProperty;
				}
				else {
					// A non-attribute feature with an upper multiplicity of 1 gets a
					// single-reference adapter; any other upper bound, such as many, gets a list
					// adapter.
					if (feature.Multiplicity.Upper == 1)						return new TBoldObjectReferencePropertyAdapter(									this, 
						           feature) as IProperty;
					else						return new TBoldObjectListPropertyAdapter(									        this, 
						           feature) as IProperty;
				}
			}
		}
		
		/// <summary>
		/// The name is resolved by expression name on the exact type; a miss throws with the type's
		/// expression name and the requested name, and a hit goes through the integer indexer using
		/// the member's index.
		/// </summary>
		public IProperty this[string Name]
		{
			get
			{
				TBoldMemberRTInfo MemberRTInfo = this.ExactBoldType.get_MemberRTInfoByExpressionName(Name);
				if (MemberRTInfo == null)				{
					throw new EcoException(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(
						        typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), 
						        "Elrevia.Eco.Internal.BORepresentationConst:sNoMemberWithName"), 
					        new object[2] {
						        this.ExactBoldType.ExpressionName, 
						        Name}, 
					        default(afv));
				}
				return this.Properties[MemberRTInfo.index];
			}
		}
		
		/// <summary>
		/// Mutable, IsProperty and ReadOnly are fixed, matching the setter of AsObject and the
		/// Assign and Clear methods, which all throw NotSupportedException.
		/// </summary>
		public bool Mutable
		{
			get
			{
				return false;
			}
		}

		public ContentType ContentType
		{
			get
			{
				return ContentType.Object;
			}
		}
		
		public bool IsProperty
		{
			get
			{
				return false;
			}
		}
		
		public bool ReadOnly
		{
			get
			{
				return true;
			}
		}
		
		/// <summary>
		/// Reading this forces the object to load, so it may trigger a fetch from persistence.
		/// </summary>
		public Object AsObject
		{
			get
			{
				return Elrevia.Eco.Internal.BoldBase.Unit.ObjectForInterface(this.EnsuredBoldObject.GetObjectInterface() as object);
			}
			set
			{
				throw new System.NotSupportedException(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(
					        typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), 
					        "Elrevia.Eco.Internal.BORepresentationConst:sElementIsReadOnly"));
			}
		}
		
		IClassifier IElement.UmlType
		{
			get
			{
				return this.ExactBoldType as IClassifier;
			}
		}
		
		/// <summary>
		/// Seen as an object container, a locator always holds exactly one object, itself.
		/// </summary>
		int IObjectContainer.Count
		{
			get
			{
				return 1;
			}
		}
		
		IClass IObjectContainer.UmlClass
		{
			get
			{
				return this.ExactBoldType as IClass;
			}
		}
		
		int IPropertyCollection.Count
		{
			get
			{
				return this.ExactBoldType.AllMembersCount;
			}
		}
		
		// C# gives all indexers of a class one name: the lookups by feature and by name keep the default, so this one does too.
		[Browsable(false)]
		public TBoldObjectLocator this[int EmbeddedIndex]
		{
			// Reads outside the stored range give null rather than throwing; see
			// GetEmbeddedSingleLink and SetEmbeddedSingleLink for how the list grows and shrinks.
			get
			{
				return this.GetEmbeddedSingleLink(EmbeddedIndex);
			}
			set
			{
				this.SetEmbeddedSingleLink(EmbeddedIndex, value);
			}
		}
		#endregion

		#region Methods
		
		/// <summary>
		/// A read-only request returns the locator itself; otherwise a new TBoldObjectReference of
		/// the exact type is pointed at this locator, giving the caller a separate holder it can
		/// change.
		/// </summary>
		public IElement CloneValue([In][MarshalAs(UnmanagedType.U1)] bool ReadOnly)
		{
			if (ReadOnly)			{
				return this as IElement;
			}
			else			{
				TBoldObjectReference Reference = 
				        new TBoldObjectReference(
				            this.ExactBoldType, 
				            0);
				Reference.Locator = this;
				return Reference as IElement;
			}
		}

		/// <summary>
		/// Builds a one-element list of the type's list type and locks it with MakeImmutable before
		/// handing it out.
		/// </summary>
		public IElementCollection GetAsCollection()
		{
			TBoldObjectList List = new TBoldObjectList(this.BoldSystem.BoldSystemTypeInfo.get_ListTypeInfoByElement(this.ExactBoldType), 0);
			List.AddLocator(this);
			List.MakeImmutable();
			return ((List as TBoldMember)).AsIElement() as IElementCollection;
		}

		/// <summary>
		/// Equality is identity of locators, so two elements are equal only when they resolve to
		/// this same locator; any non-object element compares unequal.
		/// </summary>
		public bool IsEqual(IElement Element)
		{
			if (Element.ContentType == Elrevia.Eco.ObjectRepresentation.ContentType.Object)			{
				return ((object)(TBoldSystemUtils.LocatorForIObject(Element as IObject))) == ((object)(this));
			}
			else			return false;
		}

		public void Assign(IElement Element)
		{
			throw new System.NotSupportedException(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(
				        typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), 
				        "Elrevia.Eco.Internal.BORepresentationConst:sElementIsReadOnly"));
		}

		public void SubscribeToValue(ISubscriber subscriber)
		{
			this.Publishers.AddSubscription(Unit.ValueQualifier, subscriber);
		}

		/// <summary>
		/// A collection classifier yields a list of its element type holding this locator, and a
		/// class classifier yields a reference typed as that class; both require the exact type to
		/// be that type or a descendant, and every other case throws EBoldBadConvertion naming both
		/// types.
		/// </summary>
		public IElement ConvertTo(IClassifier Classifier)
		{
			IElement Result = null;
			if (Classifier.ClassifierType == Elrevia.Eco.UmlRt.ClassifierType.Collection) {
				TBoldElementTypeInfo BoldType = (Elrevia.Eco.Internal.BoldBase.Unit.ObjectForInterface(Classifier as object) as TBoldListTypeInfo).ListElementTypeInfo;
				if (this.ExactBoldType.BoldIsA(BoldType)) {
					TBoldObjectList List = new TBoldObjectList(BoldType, 0);
					List.AddLocator(this);
					Result = (List as TBoldMember).AsIElement() as IElementCollection;
				}
			}
			else if (Classifier.ClassifierType == Elrevia.Eco.UmlRt.ClassifierType.Class) {
				TBoldElementTypeInfo BoldType = Elrevia.Eco.Internal.BoldBase.Unit.ObjectForInterface(Classifier as object) as TBoldElementTypeInfo;
				if (this.ExactBoldType.BoldIsA(BoldType)) {
					TBoldObjectReference Reference = new TBoldObjectReference(BoldType, 0);
					Reference.Locator = this;
					Result = Reference as IElement;
				}
			}
			if (Result == null) {
				throw new EBoldBadConvertion(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(
					        typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), 
					        "Elrevia.Eco.Internal.BORepresentationConst:sCannotConvert"), 
					        new object[2] {
						        (((IElement)this).UmlType as IModelElement).Name, 
						        (Classifier as IModelElement).Name}, 
					        default(afv));
			}
			return Result;
		}

		/// <summary>
		/// Same is-a test as ConvertTo, but on success returns the loaded domain object itself
		/// instead of a wrapper.
		/// </summary>
		public object ConvertToObject(IClassifier Classifier)
		{
			if (this.ExactBoldType.BoldIsA(Elrevia.Eco.Internal.BoldBase.Unit.ObjectForInterface(Classifier as object) as TBoldElementTypeInfo))			return this.AsObject;
			else			throw new EBoldBadConvertion(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(
					        typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), 
					        "Elrevia.Eco.Internal.BORepresentationConst:sCannotConvert"), 
				        new object[2] {
					        (((IElement)this).UmlType as IModelElement).Name, 
					        (Classifier as IModelElement).Name}, 
				        default(afv));
		}

		public void Clear()
		{
			throw new System.NotSupportedException(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(
				        typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), 
				        "Elrevia.Eco.Internal.BORepresentationConst:sElementIsReadOnly"));
		}

		/// <summary>
		/// The object is loaded first if needed, because deletion runs on the TBoldObject and not
		/// on the locator.
		/// </summary>
		public void Delete()
		{
			this.EnsuredBoldObject.Delete();
		}
		
		public void SubscribeToPropertyChanged(ISubscriber subscriber)
		{
			this.Publishers.AddSubscription(Unit.PropertyChangedQualifier, subscriber);
		}

		public TBoldElement GetInternalElement()
		{
			return this.EnsuredBoldObject;
		}

		public TBoldObjectLocator GetInternalLocator()
		{
			return this;
		}

		/// <summary>
		/// Works through AtTime, so for IDs that are not TBoldDefaultID the null result reaches
		/// AsIObject.
		/// </summary>
		public IElement InternalAtTime([In] int version)
		{
			return this.AtTime(version).AsIObject() as IElement;
		}

		public int InternalGetVersion()
		{
			return this.BoldObjectID.TimeStamp;
		}
		
		[Browsable(false)]
		public Elrevia.Eco.Subscription.QualifiedPublisher Publishers
		{
			get
			{
				return GetPublishers();
			}
		}
		
		[Browsable(false)]
		public string AsString
		{
			get
			{
				return GetAsString();
			}
		}
		
		[Browsable(false)]
		public TBoldObject BoldObject
		{
			get
			{
				return _BoldObject;
			}
		}
		
		[Browsable(false)]
		public Elrevia.Eco.Internal.BoldId.TBoldObjectId BoldObjectID
		{
			get
			{
				return _BoldObjectID;
			}
		}
		
		[Browsable(false)]
		public TBoldSystem BoldSystem
		{
			get
			{
				return _BoldSystem;
			}
		}
		
		/// <summary>
		/// When the ID records an exact class index, the class comes from the system's
		/// TopSortedClasses without loading anything; for example an exact index of 3 gives
		/// TopSortedClasses[3]. Otherwise the object must be loaded to learn its class.
		/// </summary>
		[Browsable(false)]
		public TBoldClassTypeInfo ExactBoldType
		{
			get
			{
				if (this.BoldObjectID.TopSortedIndexExact)
					return this.BoldSystem.BoldSystemTypeInfo.TopSortedClasses[this.BoldObjectID.TopSortedIndex];
				else
					return this.EnsuredBoldObject.BoldClassTypeInfo;
			}
		}
		
		/// <summary>
		/// Every read may fetch the object; see EnsureBoldObject.
		/// </summary>
		[Browsable(false)]
		public TBoldObject EnsuredBoldObject
		{
			get
			{
				return this.GetEnsuredBoldObject();
			}
		}
		
		public object get_MemberByIndex([In] int index)
		{
			return this.EnsuredBoldObject.GetMemberByIndex(index);
		}
		
		public void set_MemberByIndex([In] int index, [In] object value)
		{
			this.EnsuredBoldObject.SetMemberByIndex(index, value);
		}
		
		/// <summary>
		/// An unloaded object counts as persistent; only a loaded object that says it is not
		/// persistent gives false.
		/// </summary>
		[Browsable(false)]
		public bool ObjectIsPersistent
		{
			get
			{
				return this.AsObjectIsPersistent();
			}
		}
		
		public IObject AsIObject()
		{
			return this as IObject;
		}
		
		/// <summary>
		/// The same timestamp returns this locator. For a TBoldDefaultID, a timestamped ID is built
		/// with the requested time and the current class index, exactness and integer value, and
		/// the system supplies the locator for that ID. Other ID kinds give null.
		/// </summary>
		public TBoldObjectLocator AtTime([In] int Time)
		{
			if (Time == this.BoldObjectID.TimeStamp)			return this;
			else if (this.BoldObjectID is TBoldDefaultID) {
				Elrevia.Eco.Internal.BoldId.TBoldObjectId LocatorID = new Elrevia.Eco.Internal.BoldDefaultId.TBoldTimestampedDefaultId(Time, this.BoldObjectID.TopSortedIndex, this.BoldObjectID.TopSortedIndexExact, ((TBoldDefaultID) this.BoldObjectID).AsInteger);
				return this.BoldSystem.get_EnsuredLocatorByID(
				        LocatorID);
			}
			else return null;
		}
		
		/// <summary>
		/// Subscribers of the specific member are told first, with the boxed property adapter, and
		/// then the general property-changed subscribers, with the locator as sender; both get the
		/// same event arguments.
		/// </summary>
		public void MemberChanged(TBoldMemberRTInfo MemberRtInfo)
		{
			ElementChangedEventArgs Args;
			IProperty Property = this.Properties[MemberRtInfo.index];
			IElement AsIElement = Property as IElement;
			Args = new ElementChangedEventArgs(
			        AsIElement);
			this.Publishers.Send(
			    MemberRtInfo, 
			    Elrevia.Eco.Internal.BoldPortTemp.TBoxedInterface.Box(
			        Elrevia.Eco.Internal.BoldPortTemp.TBoxedInterface.cs.bff, 
			    Property as object), 
			        Args);
			this.Publishers.Send(Unit.PropertyChangedQualifier, 
				this, 
				Args);
		}
		
		public void SubscribeToMember(TBoldMemberRTInfo member, ISubscriber subscriber)
		{
			this.Publishers.AddSubscription(member, subscriber);
		}
		
		public void DiscardBoldObject()
		{
			if (this.BoldObject != null) {
				this.BoldObject.Discard();
			}
		}
		
		/// <summary>
		/// One fetch attempt is made when nothing is loaded; if the object is still missing
		/// afterwards, the assertion routine is called with the message below.
		/// </summary>
		public void EnsureBoldObject()
		{
			if (_BoldObject == null) 				this.FetchBoldObject();
			if (_BoldObject == null) 				Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669(
				        "TBoldObjectLocator.EnsureBoldObject: The object is still not there after attempts to fetch it", 
				        "C:\\Builds\\TP\\bold\\Source\\ObjectSpace\\BORepresentation\\BoldSystem.pas", 1829);
		}
		
		/// <summary>
		/// Does nothing when no object is loaded.
		/// </summary>
		public void UnloadBoldObject()
		{
			if (this.BoldObject != null) {
				// The exact type is read while the object is still present, because once it is
				// freed a non-exact ID could only learn its type by fetching again.
				TBoldClassTypeInfo ExactType = this.ExactBoldType;
				Unit.BoldClearLastFailure();
			    // The failure record is cleared first so that a refusal from
			    // WriteUnloadRestrictions raises its own failure and not an older one.
			    if (!this.BoldObject.WriteUnloadRestrictions()) {
				Unit.BoldRaiseLastFailure(null, "TBoldObjectLocator.UnloadBoldObject", 
					"");
			    }
				this.BoldSystem.UnsubscribeLocator(this.BoldObject);
				this.BoldObject.ObjectLocator = null;
				this.DetachBoldObjectMembers();
				this.ClearBoldObjectState();
				// FreeAndNil works through an object reference, so the field is copied out and the
				// result written back, which leaves _BoldObject empty.
				object UnloadedObject = this._BoldObject;
				Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref UnloadedObject);
				this._BoldObject = UnloadedObject as TBoldObject;
				// After the object is gone, every member that has subscribers is sent a change so
				// they re-read their now-unloaded values; members without subscribers are skipped.
				for (int MemberIndex = 0; MemberIndex < ExactType.AllMembersCount; MemberIndex++) {
					TBoldMemberRTInfo member = ExactType.AllMembers[MemberIndex];
					if (this.Publishers.HasPublisherForQualifier(member))					this.MemberChanged(member);
				}
				// The persistence handler is told last, once the locator is fully detached and the
				// subscribers have been told.
				this.BoldSystem.SystemPersistenceHandler.ObjectUnLoaded(
				    this.AsIObject());
			}
		}
		
		public void SubscribeToId(ISubscriber subscriber)
		{
			this.Publishers.AddSubscription(Unit.IdQualifier, subscriber);
		}
		
		/// <summary>
		/// The same call serves both sides of an ID change; PreChange tells subscribers which side
		/// this event is.
		/// </summary>
		public void SendIdEvent(bool PreChange)
		{
			this.Publishers.Send(Unit.IdQualifier, this, 
				        new IdChangedEventargs(
				            this as IElement, 
				            PreChange));
		}
		
		/// <summary>
		/// Only the embedded link cache is dropped; the flag makes any later call do nothing.
		/// </summary>
		public virtual void Dispose()
		{
			if (!Disposed_) {
				this._EmbeddedSingleLinks = null;
				this.Disposed_ = true;
			}
		}
		
		#endregion

		#region Fields
		
		/// <summary>
		/// Null while the object is not loaded; EnsureBoldObject fills it and UnloadBoldObject
		/// empties it.
		/// </summary>
		internal TBoldObject _BoldObject;
		internal Elrevia.Eco.Internal.BoldId.TBoldObjectId _BoldObjectID;
		/// <summary>
		/// Sparse list indexed by embedded link index, holding locators or nulls; it is null when
		/// no link is stored.
		/// </summary>
		internal ArrayList _EmbeddedSingleLinks;
		/// <summary>
		/// Created on first use by GetPublishers, so locators nobody subscribes to carry no
		/// publisher.
		/// </summary>
		internal Elrevia.Eco.Subscription.QualifiedPublisher _Publishers;
		protected internal bool Disposed_;
		#endregion

		#region Constructors
		
		/// <summary>
		/// Leaves system and ID unset and does not register the locator with any system.
		/// </summary>
		public TBoldObjectLocator()
		{
		}
		#endregion


		#region Delphi Implementation
		/// <summary>
		/// Registers the new locator in the system's Locators list as soon as it is built.
		/// </summary>
		internal TBoldObjectLocator( TBoldSystem BoldSystem , Elrevia.Eco.Internal.BoldId.TBoldObjectId BoldObjectID , [In] TBoldSystemMarkerA Marker = default(TBoldSystemMarkerA) )
		{
			_BoldSystem = BoldSystem;
			_BoldObjectID = BoldObjectID;
			BoldSystem.Locators.Add( this );
		}
		
		/// <summary>
		/// Builds an internal ID from the class index and exactness flag, then registers the
		/// locator like the other constructor.
		/// </summary>
		internal TBoldObjectLocator( TBoldSystem BoldSystem , int TopSortedIndex , bool Exact , [In] TBoldSystemMarkerB Marker = default(TBoldSystemMarkerB) )
		{
			_BoldSystem = BoldSystem;
			_BoldObjectID = new Elrevia.Eco.Internal.BoldId.TBoldInternalObjectId(
				TopSortedIndex , 
				Exact);
			BoldSystem.Locators.Add( this );
		}
		
		internal Elrevia.Eco.Subscription.QualifiedPublisher GetPublishers()
		{
			if (this._Publishers == null) 
				this._Publishers = new Elrevia.Eco.Subscription.QualifiedPublisher();
			return this._Publishers;
		}
		
		/// <summary>
		/// Only storable IDs can be fetched through the persistence handle; a non-storable ID
		/// throws EBoldInternal naming this type.
		/// </summary>
		internal void FetchBoldObject()
		{
			if (this.BoldObjectID.IsStorable)			{
				this.BoldSystem.BoldPersistenceHandle.FetchObjectById(
				    this.BoldObjectID);
			}
			else			{
				throw new EBoldInternal("%s.FetchBoldObject: Can't fetch Internal object", 
					        new object[1] {this.GetType().Name}, default(afv));
			}
		}
		
		/// <summary>
		/// Moves any cached embedded links into the matching reference members as their old values,
		/// then drops the cache; it reads the loaded object directly, so that object must be
		/// present whenever links are cached.
		/// </summary>
		internal void ClearFirstEmbeddedOldValues()
		{
			int MemberIndex;
			int LinkIndex;
			int MemberCount;
			TBoldObjectReference Value;
			if (this._EmbeddedSingleLinks != null) {
				MemberCount = this.BoldObject.BoldClassTypeInfo.AllMembers.Count;
				for (MemberIndex = 0; MemberIndex < MemberCount; MemberIndex++) {
					LinkIndex = this.BoldObject.BoldClassTypeInfo.AllMembers[MemberIndex].EmbeddedLinkIndex;
					// An index of -1 means the member has no embedded link; members whose cached
					// slot is null are skipped.
					if (LinkIndex != -1 && this[LinkIndex] != null) {
						if (!(this.BoldObject.get_BoldMembers(MemberIndex) is TBoldObjectReference)) 							Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669("Assertion failure", 
								"C:\\Builds\\TP\\bold\\Source\\ObjectSpace\\BORepresentation\\BoldSystem.pas", 7585);
						Value = this.BoldObject.get_BoldMembers(MemberIndex) as TBoldObjectReference;
						// The content is set in internal-initialize mode to ID contents built from
						// the cached locator's ID, and the assertion that follows checks that the
						// member's persistence state is invalid after this.
						Value[Elrevia.Eco.Internal.BoldDomainElement.TBoldDomainElementProxyMode.bdepInternalInitialize].set_BoxedContent(new Elrevia.Eco.Internal.BoldId.TBoldIdContents(
						        this[LinkIndex].BoldObjectID, -1));
						if (Value[Elrevia.Eco.Internal.BoldDomainElement.TBoldDomainElementProxyMode.bdepContents].get_BoldPersistenceState() != Elrevia.Eco.Internal.BoldValueInterfaces.TBoldValuePersistenceState.bvpsInvalid) 							Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669("Assertion failure", 
								"C:\\Builds\\TP\\bold\\Source\\ObjectSpace\\BORepresentation\\BoldSystem.pas", 7588);
						Value.HasOldValues = true;
					}
				}
				// Once every cached link has been moved into its member, the cache is dropped so
				// the links are not applied again.
				this._EmbeddedSingleLinks = null;
			}
		}
		
		internal string GetAsString()
		{
			return this.BoldObjectID.AsString;
		}
		
		internal TBoldObject GetEnsuredBoldObject()
		{
			this.EnsureBoldObject();
			return this.BoldObject;
		}
		
		internal bool AsObjectIsPersistent()
		{
			int PersistentFlag;
			if (this.BoldObject != null && !this.BoldObject.BoldPersistent) PersistentFlag = 0;
			else PersistentFlag = 1;
			return PersistentFlag != 0;
		}
		
		/// <summary>
		/// An absent list or an index at or past the list's end gives null.
		/// </summary>
		internal TBoldObjectLocator GetEmbeddedSingleLink([In] int EmbeddedIndex)
		{
			if ((object)this._EmbeddedSingleLinks != null && EmbeddedIndex < this._EmbeddedSingleLinks.Count) 				return this._EmbeddedSingleLinks[EmbeddedIndex] as TBoldObjectLocator;
			else			return null;
		}
		
		/// <summary>
		/// The list is created with room for the index and padded with nulls up to it, so for
		/// example setting index 2 on an empty list gives [null, null, value].
		/// </summary>
		internal void SetEmbeddedSingleLink( [In] int EmbeddedIndex ,  [In] TBoldObjectLocator value )
		{
			if (this._EmbeddedSingleLinks == null)			this._EmbeddedSingleLinks = new ArrayList(
				    EmbeddedIndex + 1);
			ArrayList Links = this._EmbeddedSingleLinks;
			while (EmbeddedIndex >= Links.Count)			Links.Add(null);
			Links[EmbeddedIndex] = value;
			// Clearing a slot trims trailing nulls: [A, null, B] with index 2 cleared counts back
			// to 1, leaving [A] with capacity 1; a list that trims to nothing is dropped.
			if (value == null) {
				int UsedCount = Links.Count;
				while (UsedCount > 0 && Links[UsedCount - 1] == null)
					UsedCount--;
				if (UsedCount == 0) 				this._EmbeddedSingleLinks = null;
				else if (UsedCount != Links.Count) {
					Links.RemoveRange(UsedCount, Links.Count - UsedCount);
					Links.Capacity = Links.Count;
				}
			}
		}
		
		/// <summary>
		/// The ID is replaced only when the new index is higher or the new value is exact and the
		/// current one is not; for example index 2 inexact with (5, false) becomes 5 inexact, with
		/// (1, true) becomes 1 exact, and with (1, false) stays unchanged.
		/// </summary>
		internal void ChangeBoldObjectID([In] int TopSortedIndex , [In] bool Exact)
		{
			if (TopSortedIndex > this.BoldObjectID.TopSortedIndex || Exact && !this.BoldObjectID.TopSortedIndexExact) {
				Elrevia.Eco.Internal.BoldId.TBoldObjectId OldId = this.BoldObjectID;
				this._BoldObjectID = OldId.CloneWithClassId(TopSortedIndex, Exact);
			}
		}
		#endregion

	}
	#endregion

}

namespace Elrevia.Eco.Internal.BoldSystemRT
{
	#region Classes
	
	/// <summary>
	/// Lets a meta-element list serve as an IConstraintCollection, casting each item to IConstraint
	/// and looking names up through the expression-name index.
	/// </summary>
	public class TBoldConstraintRTInfoList : Elrevia.Eco.Internal.BoldMetaElementList.TBoldMetaElementList, IConstraintCollection
	{
		#region Properties
		
		IConstraint IConstraintCollection.this[int Index]
		{
			get
			{
				return this[Index] as IConstraint;
			}
		}

		/// <summary>
		/// Exposed as a method and also used for the Count of IConstraintCollection.
		/// </summary>
		public int get_Count()
		{
			return base.Count;
		}
		int IConstraintCollection.Count { get { return get_Count(); } }
		#endregion

		#region Methods
		
		/// <summary>
		/// A name lookup whose result is not an IConstraint gives null because of the cast.
		/// </summary>
		public IConstraint GetItemByName(string Name)
		{
			return this.get_ItemsByExpressionName(Name) as IConstraint;
		}
		#endregion

		#region Constructors
		
		public TBoldConstraintRTInfoList()
		{
		}
		#endregion


		#region Delphi Implementation
		/// <summary>
		/// These members hide the base ones so that callers get TBoldConstraintRTInfo directly;
		/// items of another kind come back as null.
		/// </summary>
		internal new TBoldConstraintRTInfo GetItem([In]int index)
		{return base[index] as TBoldConstraintRTInfo;}
		internal new TBoldConstraintRTInfo GetItemByExpressionName([In] string Name)
		{return base.get_ItemsByExpressionName(Name) as TBoldConstraintRTInfo;}
		public new TBoldConstraintRTInfo get_ItemsByExpressionName( [In] string Name)
		{return this.GetItemByExpressionName(Name);}
		[IndexerName("Items")]
		[Browsable(false)]
		public new TBoldConstraintRTInfo this[int index]{get{return this.GetItem(index);}}
		#endregion

	}
	#endregion

}

namespace Elrevia.Eco.Internal.BoldMetaElementList
{
	#region Classes
	
	/// <summary>
	/// A list of meta elements that can be searched by expression name through a hash index it
	/// registers in its constructor.
	/// </summary>
	public class TBoldMetaElementList : Elrevia.Eco.Internal.BoldIndexableList.TBoldIndexableList
	{
		#region Methods
		
		public void Add(Elrevia.Eco.Internal.BoldElements.TBoldMetaElement Item)
		{
			base.Add(Item);
		}
		#endregion


		#region Delphi Implementation
		public TBoldMetaElementList()
		{
			// Room is set for one index, and the expression-name index is added; its slot is
			// stored in the shared ExpressionNameIndex variable that GetItemByExpressionName
			// reads.
			this.SetIndexCapacity(1);
			Elrevia.Eco.Internal.BoldIndexableList.Unit.SetIndexVariable(ref Unit.ExpressionNameIndex,this.AddIndex( new TBoldValueTypeNameIndex( ) ));
		}
		internal Elrevia.Eco.Internal.BoldElements.TBoldMetaElement GetItem([In]int index)
		{return base[index] as Elrevia.Eco.Internal.BoldElements.TBoldMetaElement;}
		internal Elrevia.Eco.Internal.BoldElements.TBoldMetaElement GetItemByExpressionName([In]string ExpressionName)
		{return (GetIndex(Unit.ExpressionNameIndex) as TBoldValueTypeNameIndex).FindByString(ExpressionName) as Elrevia.Eco.Internal.BoldElements.TBoldMetaElement;}
		public Elrevia.Eco.Internal.BoldElements.TBoldMetaElement get_ItemsByExpressionName([In]string ExpressionName)
		{return this.GetItemByExpressionName(ExpressionName);}
		[IndexerName("Items")]
		[Browsable(false)]
		public Elrevia.Eco.Internal.BoldElements.TBoldMetaElement this[int index]{get{return this.GetItem(index);}}
		#endregion

	}
	#endregion

}

namespace Elrevia.Eco.Internal.BoldMetaElementList
{
	#region Classes
	
	/// <summary>
	/// Hash index keyed on each meta element's expression name.
	/// </summary>
	internal class TBoldValueTypeNameIndex : Elrevia.Eco.Internal.BoldHashIndexes.TBoldStringHashIndex
	{
		#region Constructors
		
		public TBoldValueTypeNameIndex()
		{
		}
		#endregion


		#region Delphi Implementation
		/// <summary>
		/// The key is the element's ExpressionName; any other item type first reaches the assertion
		/// routine with the message below.
		/// </summary>
		protected internal override string ItemAsKeyString([In]object Item)
		{
			if (!(Item is Elrevia.Eco.Internal.BoldElements.TBoldMetaElement)) Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669("Element is no MetaElement", "C:\\Builds\\TP\\bold\\Source\\ObjectSpace\\Core\\BoldMetaElementList.pas", 57);
		return ((Elrevia.Eco.Internal.BoldElements.TBoldMetaElement)(Item as Elrevia.Eco.Internal.BoldElements.TBoldMetaElement)).ExpressionName;
		}
		#endregion

	}
	#endregion

}

namespace Elrevia.Eco.Internal.BoldSystemRT
{
	#region Classes
	
	/// <summary>
	/// Presents a string list as a tagged-value collection, with a null list acting as an empty
	/// collection.
	/// </summary>
	internal class TBoldTaggedValueCollectionAdapter : ITaggedValueCollection
	{
		#region Properties
		
		public int Count
		{
			get
			{
				if (this.TaggedValues != null) 
					return this.TaggedValues.Count;
				else 
					return 0;
			}
		}
		#endregion

		#region Methods
		
		/// <summary>
		/// A new adapter is made for each read, and the index is passed on without checking it
		/// against Count.
		/// </summary>
		public ITaggedValue this[int Index]
		{
			get
			{
				return new TBoldTaggedValueAdapter(
				        this.TaggedValues, 
				        Index) as ITaggedValue;
			}
		}

		/// <summary>
		/// Returns null both when there is no list and when IndexOfName gives -1.
		/// </summary>
		public ITaggedValue GetItemByTag(string Tag)
		{
			int Index;
			ITaggedValue Result = null;
			if (this.TaggedValues != null) {
				Index = this.TaggedValues.IndexOfName(Tag);
				if (Index != -1) 
					Result = new TBoldTaggedValueAdapter(
				        this.TaggedValues, 
				        Index) as ITaggedValue;
			}
			return Result;
		}
		#endregion

		#region Fields
		
		internal Elrevia.Vcl.Classes.TStrings TaggedValues;
		#endregion


		#region Delphi Implementation
		public TBoldTaggedValueCollectionAdapter( Elrevia.Vcl.Classes.TStrings TaggedValues )
		{
			this.TaggedValues = TaggedValues;
		}
		#endregion

	}
	#endregion

}
