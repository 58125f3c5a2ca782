/*
 * Implements a single-valued object reference member that holds at most one object locator. It
 * exposes that locator through the object, element and container interfaces: a count of 0 or 1,
 * delete, properties, equality and conversion. Each read or write of Locator first calls
 * EnsureContentsCurrent, then checks permission (CanRead, or CanSetLocator, which checks type
 * compatibility) and raises the last recorded failure if refused; storage itself is delegated to a
 * controller. InitializeMember chooses that controller from the role kind, so it must run before
 * any locator access. AdjustOldValues keeps the old-value space consistent by moving this owner's
 * id from the previous target's other-end link to the current target's.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Eco.UmlRt;
using Elrevia.Eco.Subscription;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.Internal.BORepresentationConst;
using Elrevia.Eco.Internal.BoldBase;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldDomainElement;
using Elrevia.Eco.Internal.BoldElements;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldLinks;
using Elrevia.Eco.Internal.BoldSystemRT;
using Elrevia.Eco.Internal.BoldUtils;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
using Elrevia.Delphi.System;

namespace Elrevia.Eco.Internal.BoldSystem
{
	public partial class TBoldObjectReference : TBoldMember, IObject, IFeatured, IElement, IObjectContainer
	{
		/// <summary>
		/// Bundles the id translation list and the other end's old link value, so AdjustOldValues
		/// can pass both by reference to AddIdToLink.
		/// </summary>
		private struct PASLocalStorage
		{
			public TBoldIDTranslationList Translationlist;
			public IBoldValue OldLink;
		}

		/// <summary>
		/// Holds and updates the locator; it is chosen in InitializeMember by role kind and
		/// released in Dispose.
		/// </summary>
		private TBoldAbstractObjectReferenceController _Controller;

		/// <summary>
		/// Builds a constant of the member's collection type that holds the referenced object; when
		/// nothing is referenced, valuesArray stays null and null is what CreateConstant receives.
		/// </summary>
		public override IElementCollection GetAsCollection()
		{
			object[] valuesArray = null;
			if (get_AsObject() != null)
			{
				object[] obj = (object[])new object[1];
				if (valuesArray != null)
					Array.Copy(valuesArray, obj, Math.Min(valuesArray.Length, 1));
				valuesArray = obj;
				valuesArray[0] = get_AsObject();
			} // end if
			return (IElementCollection)(((TBoldSystemTypeInfo)BoldType.SystemTypeInfo).VariableFactoryService.CreateConstant(get_UMLType().CollectionType, valuesArray) as IElementCollection);
		}

		public override IClassifier get_UMLType()
		{
			return get_UMLClass();
		}

		/// <summary>
		/// A reference counts as a container of one element when a locator is set, otherwise of
		/// zero.
		/// </summary>
		public int get_Count()
		{
			return (Locator != null) ? 1 : 0;
		}
		int IObjectContainer.Count { get { return get_Count(); } }

		IClass IObjectContainer.UmlClass
		{
			get
			{
				IClass result = default(IClass);
				// With nothing referenced, the predefined null type of the type system is reported
				// instead of a class.
				result = (BoldObject != null) ? Locator.get_UMLClass() : BoldType.AsIClassifier().EcoClassifier.TypeSystem.PredefinedTypes.NullType;
				return result;
			}
		}

		public bool get_Deleted()
		{
			// An empty reference is never reported as deleted.
			return (BoldObject != null) ? ((IObject)Locator).Deleted : false;
		}
		bool IObject.Deleted { get { return get_Deleted(); } }

		/// <summary>
		/// Deletes the referenced object, not the reference itself; does nothing when the reference
		/// is empty.
		/// </summary>
		public void Delete()
		{
			if (Locator != null)
				Locator.Delete();
		}

		public IEcoServiceProvider get_ServiceProvider()
		{
			// Prefers the system that owns the referenced object and falls back to this member's
			// own system when the reference is empty.
			return (Locator != null) ? Locator.BoldSystem as IEcoServiceProvider : BoldSystem as IEcoServiceProvider;
		}
		IEcoServiceProvider IObject.ServiceProvider { get { return get_ServiceProvider(); } }

		public IPropertyCollection get_Properties()
		{
			// Properties belong to the referenced object, so an empty reference raises an
			// EcoException instead of returning null.
			if (Locator == null)
			{
				throw new EcoException(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sObjectNotAssigned"), new object[]{ClassType()}, default(afv));
			} // end if
			return Locator as IPropertyCollection;
		}
		IPropertyCollection IFeatured.Properties { get { return get_Properties(); } }

		public override ContentType get_ContentType()
		{
			return ContentType.Object;
		}
		ContentType IElement.ContentType { get { return get_ContentType(); } }

		/// <summary>
		/// Delegates to the referenced object when one is set. An empty reference equals only an
		/// IObject whose container count is zero, such as another empty reference.
		/// </summary>
		public override bool IsEqual(IElement Element)
		{
			bool result = default(bool);
			if (Locator != null)
				result = Locator.IsEqual(Element);
			else 
				if (Element is IObject)
					result = ((IObjectContainer)(Element as IObject)).Count == 0;
				else 
					result = false;
			return result;
		}

		/// <summary>
		/// A Collection target yields a list when this class type BoldIsA the list's element type.
		/// A Class target yields a new reference that shares this locator when this type BoldIsA
		/// that class. Any other case raises EBoldBadConvertion.
		/// </summary>
		public override IElement ConvertTo(IClassifier Classifier)
		{
			IElement result = null;
			TBoldElementTypeInfo elementTypeInfo;
			if (Classifier.ClassifierType == ClassifierType.Collection)
			{
				elementTypeInfo = ((TBoldListTypeInfo)BoldBase.Unit.ObjectForInterface(Classifier)).ListElementTypeInfo;
				if (((TBoldClassTypeInfo)(object)BoldType).BoldIsA(elementTypeInfo))
				{
					// The list starts empty and gets the referenced object only if one is set, so
					// an empty reference converts to an empty list.
					IObjectList list = new TBoldObjectList(elementTypeInfo, 0) as IObjectList;
					if (Locator != null)
						list.Add(Locator as IObject);
					result = list;
				} // end if
			}
			else 
				if (Classifier.ClassifierType == ClassifierType.Class)
				{
					elementTypeInfo = (TBoldElementTypeInfo)BoldBase.Unit.ObjectForInterface(Classifier);
					if (((TBoldClassTypeInfo)(object)BoldType).BoldIsA(elementTypeInfo))
					{
						TBoldObjectReference reference = new TBoldObjectReference(elementTypeInfo, 0);
						reference.Locator = Locator;
						result = reference as IElement;
					} // end if
				} // end if
			// result is still null for non-matching types and for classifier kinds other than
			// Collection and Class.
			if (result == null)
				throw new EBoldBadConvertion(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sCannotConvert"), new object[]{((IModelElement)get_UMLType()).Name, ((IModelElement)Classifier).Name}, default(afv));
			return result;
		}

		/// <summary>
		/// Returns get_AsObject, which is null when the reference is empty, but only if this type
		/// BoldIsA the target classifier; otherwise raises EBoldBadConvertion.
		/// </summary>
		public override object ConvertToObject(IClassifier Classifier)
		{
			object result = null;
			if (((TBoldClassTypeInfo)(object)BoldType).BoldIsA((TBoldElementTypeInfo)(BoldBase.Unit.ObjectForInterface(Classifier))))
				result = get_AsObject();
			else 
				throw new EBoldBadConvertion(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sCannotConvert"), new object[]{((IModelElement)get_UMLType()).Name, ((IModelElement)Classifier).Name}, default(afv));
			return result;
		}

		/// <summary>
		/// A read-only clone of a non-empty reference is the referenced object's own IObject rather
		/// than a copy of the member; every other case uses base cloning.
		/// </summary>
		public override IElement CloneValue(bool ReadOnly)
		{
			if (ReadOnly && (BoldObject != null))
				return BoldObject.BoldObjectLocator.AsIObject();
			return base.CloneValue(ReadOnly);
		}

		/// <summary>
		/// Accepts only non-null elements with Object content; their locator is applied through the
		/// Locator setter, so the usual read and type checks run.
		/// </summary>
		public override void IVariable_Assign(IElement Element)
		{
			if ((Element == null) || (Element.ContentType != ContentType.Object))
				throw new EcoException(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sElementIsNotAnObject"), new object[]{ClassType()}, default(afv));
			Locator = TBoldSystemUtils.LocatorForIObject(Element as IObject);
		}

		/// <summary>
		/// After the base adjustment, and only for roles stored in this object, rewrites the
		/// other-end link values in the system's old-value space so they match this reference's old
		/// and current targets.
		/// </summary>
		internal override void AdjustOldValues(TBoldIDTranslationList Translationlist)
		{
			PASLocalStorage locals = default(PASLocalStorage);
			locals.Translationlist = Translationlist;
			base.AdjustOldValues(locals.Translationlist);
			TBoldObjectId OldId;
			TBoldObjectId OldOtherEndId;
			TBoldObjectReference otherEnd;
			IBoldObjectContents contents;
			IBoldValueSpace aValueSpace = OwningObject.BoldSystem.ast.OldValues;
			if (BoldRoleRTInfo.IsStoredInObject)
			{
				// OldId stays null when there is no old value.
				OldId = null;
				if (OldValue != null)
					OldId = ((TBoldIdContents)OldValue.BoxedContent).Id;
				if (OldId != null)
				{
					contents = aValueSpace.get_ObjectContentsByObjectId(OldId);
					if (contents != null)
					{
						// Removes this owner's id from the old target's back link, so the old
						// target no longer lists this object among its old values.
						locals.OldLink = contents[BoldRoleRTInfo.IndexOfOtherEnd];
						if (locals.OldLink != null)
							RemoveIdFromLink(this, OwningObject.BoldObjectLocator.BoldObjectID, locals.OldLink);
					} // end if
				} // end if
				if (Locator != null)
				{
					// Then adds this owner's id to the current target's other-end link, translated
					// through the translation list.
					contents = aValueSpace.get_ObjectContentsByObjectId(Locator.BoldObjectID);
					if (contents != null)
					{
						locals.OldLink = contents[BoldRoleRTInfo.IndexOfOtherEnd];
						if (locals.OldLink != null)
						{
							OldOtherEndId = null;
							// For an inner link role, the sibling member at OtherIndexInLinkClass
							// supplies the paired id; for other roles OldOtherEndId stays null.
							if (BoldRoleRTInfo.RoleType == TBoldRoleType.rtInnerLinkRole)
							{
								otherEnd = (TBoldObjectReference)(object)OwningObject.get_BoldMembers(BoldRoleRTInfo.OtherIndexInLinkClass);
								if ((otherEnd != null) && (otherEnd.Locator != null))
									OldOtherEndId = otherEnd.Locator.BoldObjectID;
							} // end if
							AddIdToLink(this, ref locals, OwningObject.BoldObjectLocator.BoldObjectID, OldOtherEndId, locals.OldLink);
						} // end if
					} // end if
				} // end if
			} // end if
		}

		/// <summary>
		/// Calls EnsureBoldObject so the object is loaded before it is returned; returns null when
		/// the reference is empty.
		/// </summary>
		internal TBoldObject GetBoldObject()
		{
			TBoldObject result = null;
			TBoldObjectLocator locator = Locator;
			if (locator != null)
			{
				locator.EnsureBoldObject();
				result = locator.BoldObject;
			} // end if
			return result;
		}

		/// <summary>
		/// Asserts that any member RT info is role info; returns null when there is no member RT
		/// info.
		/// </summary>
		internal TBoldRoleRTInfo GetBoldRoleRTInfo()
		{
			TBoldRoleRTInfo result = null;
			if ((BoldMemberRTInfo != null) && !(BoldMemberRTInfo is TBoldRoleRTInfo))
				Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669("Assertion failure", "C:\\Builds\\TP\\bold\\Source\\ObjectSpace\\BORepresentation\\BoldSystem.pas", 5101);
			result = BoldMemberRTInfo as TBoldRoleRTInfo;
			return result;
		}

		/// <summary>
		/// Update permission comes entirely from the controller.
		/// </summary>
		internal override bool InternalMayUpdate()
		{
			return _Controller.MayUpdate();
		}

		/// <summary>
		/// Does nothing when t equals the controller's current locator. Otherwise it clears the
		/// last failure and lets CanSetLocator record a reason for a wrong type; it raises that
		/// reason and stores t in the controller only when the check passes.
		/// </summary>
		internal void InternalSetLocator(TBoldObjectLocator t)
		{
			if (!object.Equals(t, _Controller.GetLocator()))
			{
				Unit.BoldClearLastFailure();
				if (!CanSetLocator(t, null))
					Unit.BoldRaiseLastFailure(this, "SetLocator", "");
				_Controller.SetLocator(t);
			} // end if
		}

		internal override void MakeDbCurrent()
		{
			_Controller.MakeDbCurrent();
		}

		/// <summary>
		/// A null object clears through Clear, so assigning null runs the same failure check as
		/// clearing.
		/// </summary>
		internal void SetBoldObject(TBoldObject t)
		{
			if (t != null)
				Locator = t.BoldObjectLocator;
			else 
				Clear();
		}

		internal override TBoldAbstractController GetController()
		{
			return _Controller;
		}

		internal TBoldAbstractObjectReferenceController ReferenceController
		{
			get { return _Controller; }
		}

		/// <summary>
		/// A null locator or a member without a type is always valid. Otherwise the target's class
		/// is found by the id's TopSortedIndex and passes if it IsA the required class. If it does
		/// not, an exact index rejects it, while an inexact index also accepts a required class
		/// that IsA the recorded one. Example: required Dog, recorded Animal, inexact gives true;
		/// exact gives false and records sBadTypeInRelation.
		/// </summary>
		internal bool IsLocatorTypeValid(TBoldObjectLocator t)
		{
			bool result = default(bool);
			if ((BoldType != null) && (t != null))
			{
				if (!(BoldType is TBoldClassTypeInfo))
					Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669("Assertion failure", "C:\\Builds\\TP\\bold\\Source\\ObjectSpace\\BORepresentation\\BoldSystem.pas", 5043);
				if (!(BoldType.SystemTypeInfo is TBoldSystemTypeInfo))
					Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669("Assertion failure", "C:\\Builds\\TP\\bold\\Source\\ObjectSpace\\BORepresentation\\BoldSystem.pas", 5044);
				IClass requiredClass = (BoldType as TBoldClassTypeInfo) as IClass;
				// TopSortedClasses is indexed by the id's TopSortedIndex, so the id must carry an
				// index that is valid for this system type info.
				IClass actualClass = ((BoldType.SystemTypeInfo as TBoldSystemTypeInfo).TopSortedClasses[t.BoldObjectID.TopSortedIndex]) as IClass;
				if (((IClassifier)actualClass).EcoClassifier.IsA((IClassifier)requiredClass))
					result = true;
				else 
					if (t.BoldObjectID.TopSortedIndexExact)
						result = false;
					else 
						result = ((IClassifier)requiredClass).EcoClassifier.IsA((IClassifier)actualClass);
				if (!result)
					Unit.SetBoldLastFailureReason(new TBoldFailureReason(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sBadTypeInRelation"), new object[]{((IModelElement)actualClass).Name, ((IModelElement)requiredClass).Name}, this, default(afy)));
			}
			else 
				result = true;
			return result;
		}

		/// <summary>
		/// Returns the first id of the old value when the other end's role is stored in its object:
		/// Id for single-id content, Id1 for pair content, otherwise null.
		/// </summary>
		internal TBoldObjectId GetOldEmbeddingOtherEndId()
		{
			TBoldObjectId objId = null;
			IBoldValue oldContent = OldValue;
			if ((oldContent != null) && ((TBoldMemberRTInfo)(BoldRoleRTInfo.RoleRTInfoOfOtherEnd)).IsStoredInObject)
			{
				if (oldContent.BoxedContent is TBoldIdContents)
					objId = ((TBoldIdContents)oldContent.BoxedContent).Id;
				else 
					if (oldContent.BoxedContent is TBoldIdPairContents)
						objId = ((TBoldIdPairContents)oldContent.BoxedContent).Id1;
			} // end if
			return objId;
		}

		internal override void PreDiscard()
		{
			_Controller.PreDiscard();
		}

		/// <summary>
		/// Only plain roles start out empty; other role types are left as they are.
		/// </summary>
		internal override void DoSetInitialValue()
		{
			if (BoldRoleRTInfo.RoleType == TBoldRoleType.rtRole)
				BoldObject = null;
		}

		/// <summary>
		/// A read first makes contents current and checks CanRead, raising the recorded failure on
		/// refusal, before asking the controller.
		/// </summary>
		internal TBoldObjectLocator GetLocator()
		{
			EnsureContentsCurrent();
			Unit.BoldClearLastFailure();
			if (!CanRead(null))
				Unit.BoldRaiseLastFailure(this, "GetLocator", "");
			return _Controller.GetLocator();
		}

		/// <summary>
		/// Contents are made current first, so InternalSetLocator compares t against the current
		/// stored value.
		/// </summary>
		internal void SetLocator(TBoldObjectLocator t)
		{
			EnsureContentsCurrent();
			InternalSetLocator(t);
		}

		/// <summary>
		/// Derived members and members without RT info get the plain reference controller. Roles
		/// choose by kind in this order: inner link, link, indirect, direct. This must run before
		/// any Locator access, because every read and write goes through _Controller.
		/// </summary>
		protected internal override void InitializeMember(TBoldElementTypeInfo ElementTypeInfo)
		{
			base.InitializeMember(ElementTypeInfo);
			if ((BoldMemberRTInfo == null) || BoldMemberRTInfo.IsDerived)
				_Controller = (TBoldAbstractObjectReferenceController)(new TBoldObjectReferenceController(this));
			else 
			{
				if (!(BoldMemberRTInfo is TBoldRoleRTInfo))
					Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669("Assertion failure", "C:\\Builds\\TP\\bold\\Source\\ObjectSpace\\BORepresentation\\BoldSystem.pas", 5079);
				TBoldRoleRTInfo roleInfo = BoldMemberRTInfo as TBoldRoleRTInfo;
				if (roleInfo.RoleType == TBoldRoleType.rtInnerLinkRole)
					_Controller = (TBoldAbstractObjectReferenceController)(new TBoldLinkObjectSingleLinkController(this));
				else 
					if (roleInfo.RoleType == TBoldRoleType.rtLinkRole)
						_Controller = (TBoldAbstractObjectReferenceController)(new TBoldLinkObjectReferenceController(this));
					else 
						if (roleInfo.IsIndirect)
							_Controller = (TBoldAbstractObjectReferenceController)(new TBoldIndirectSingleLinkController(this));
						else 
							_Controller = (TBoldAbstractObjectReferenceController)(new TBoldDirectSingleLinkController(this));
			} // end if
		}

		protected internal override TBoldMember_Proxy GetProxyObject(TBoldDomainElementProxyMode Mode)
		{
			return _Controller.GetProxyObject(Mode);
		}

		/// <summary>
		/// The boxed value is the referenced object's AsObject, or null when the reference is
		/// empty.
		/// </summary>
		protected internal override object ___GetBoxedValue()
		{
			return (Locator != null) ? ((IElement)Locator).AsObject : null;
		}

		protected internal override void ___SetBoxedValue([In] object Value)
		{
			// Maps the boxed object back to its locator, so the normal setter checks apply.
			Locator = Unit.LocatorForObject(Value);
		}

		/// <summary>
		/// The Disposed_ guard makes repeat calls do nothing; PrepareToDestroy runs before the
		/// controller is freed and the base is disposed.
		/// </summary>
		public override void Dispose()
		{
			if (!Disposed_)
			{
				PrepareToDestroy();
				object controller = _Controller;
				Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref controller);
				_Controller = controller as TBoldAbstractObjectReferenceController;
				base.Dispose();
				Disposed_ = true;
			} // end if
		}

		/// <summary>
		/// Creates a transient member of the same type that shares this locator; assigning the
		/// locator runs the clone's own setter checks.
		/// </summary>
		public override TBoldMember CloneMember()
		{
			TBoldMember result = default(TBoldMember);
			if (BoldType == null)
				Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669("Assertion failure", "C:\\Builds\\TP\\bold\\Source\\ObjectSpace\\BORepresentation\\BoldSystem.pas", 5026);
			result = TBoldMemberFactory.CreateMemberFromBoldType(TBoldMemberFactory.rp.btw, BoldType);
			result.BoldPersistenceState = TBoldValuePersistenceState.bvpsTransient;
			((TBoldObjectReference)(object)result).Locator = Locator;
			return result;
		}

		/// <summary>
		/// Clearing is always permitted here.
		/// </summary>
		public bool CanClear(object Subscriber)
		{
			return true;
		}

		/// <summary>
		/// NewObject is dereferenced, so it must be non-null; its locator is checked by type
		/// through CanSetLocator.
		/// </summary>
		public bool CanSet(TBoldObject NewObject, object Subscriber)
		{
			return CanSetLocator(NewObject.BoldObjectLocator, Subscriber);
		}

		public bool CanSetLocator(TBoldObjectLocator NewLocator, object Subscriber)
		{
			return IsLocatorTypeValid(NewLocator);
		}

		public void Clear()
		{
			Unit.BoldClearLastFailure();
			if (!CanClear(null))
				Unit.BoldRaiseLastFailure(this, "Clear", "");
			Locator = null;
		}

		/// <summary>
		/// Takes the comparison id from single-id content, or the first id of pair content, and
		/// throws for any other content. The result is true when both sides have ids and the
		/// locator's id indexer accepts otherObjId, or when both are empty; one empty and one set
		/// gives false.
		/// </summary>
		public override bool IsEqualToValue(IBoldValue Value)
		{
			bool result = default(bool);
			TBoldObjectId otherObjId = null;
			if (Value.BoxedContent is TBoldIdContents)
				otherObjId = ((TBoldIdContents)Value.BoxedContent).Id;
			else 
				if (Value.BoxedContent is TBoldIdPairContents)
					otherObjId = ((TBoldIdPairContents)Value.BoxedContent).Id1;
				else 
					throw new EcoException(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sInternalError"));
			if ((Locator != null) && (otherObjId != null))
				result = Locator.BoldObjectID[otherObjId];
			else 
				result = (Locator == null) && (otherObjId == null);
			return result;
		}

		/// <summary>
		/// The getter loads the object on demand; the setter treats null as Clear.
		/// </summary>
		[Browsable(false)]
		public TBoldObject BoldObject
		{
			get { return GetBoldObject(); }
			set { SetBoldObject(value); }
		}

		[Browsable(false)]
		public TBoldRoleRTInfo BoldRoleRTInfo
		{
			get { return GetBoldRoleRTInfo(); }
		}

		/// <summary>
		/// The main access path; each get and set goes through the checks in GetLocator and
		/// SetLocator.
		/// </summary>
		[Browsable(false)]
		public TBoldObjectLocator Locator
		{
			get { return GetLocator(); }
			set { SetLocator(value); }
		}

		[Browsable(false)]
		public TBoldObjectId OldEmbeddingOtherEndId
		{
			get { return GetOldEmbeddingOtherEndId(); }
		}

		[Browsable(false)]
		public bool HasOldValues
		{
			// Stored as the befHasOldValues element flag rather than in a field.
			get { return GetElementFlag(BoldElements.Unit.befHasOldValues); }
			set { SetElementFlag(BoldElements.Unit.befHasOldValues, value); }
		}

		static TBoldObjectReference()
		{
			// Forces the static constructor of Unit to run before this type is used.
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		public TBoldObjectReference() : base()
		{
		}

		public TBoldObjectReference(TBoldElementTypeInfo ElementTypeInfo, int dummy) : base(ElementTypeInfo, dummy)
		{
		}

		public TBoldObjectReference(TBoldObject OwningObject, TBoldMemberRTInfo MemberRTInfo, bool SetInitialValue) : base(OwningObject, MemberRTInfo, SetInitialValue)
		{
		}

		public TBoldObjectReference(TBoldDomainElement OwningElement, bool dummy) : base(OwningElement, dummy)
		{
		}

		/// <summary>
		/// These members forward to the base implementation so it can be reached through the
		/// interfaces.
		/// </summary>
		public void SubscribeToValue(ISubscriber subscriber)
		{
			base.SubscribeToValue(subscriber);
		}

		public bool get_Mutable()
		{
			return base.get_Mutable();
		}
		bool IElement.Mutable { get { return get_Mutable(); } }

		public bool get_ReadOnly()
		{
			return base.get_ReadOnly();
		}
		bool IElement.ReadOnly { get { return get_ReadOnly(); } }

		public bool get_IsProperty()
		{
			return base.get_IsProperty();
		}
		bool IElement.IsProperty { get { return get_IsProperty(); } }

		public override object get_AsObject()
		{
			return base.get_AsObject();
		}

		public override void set_AsObject(object Value)
		{
			base.set_AsObject(Value);
		}
		object IElement.AsObject { get { return get_AsObject(); } set { set_AsObject(value); } }

		/// <summary>
		/// Appends the ids of a list link to u. For a pair-list link it appends List1 to u and
		/// List2 to v at matching positions, reading both up to List1's count. Other content adds
		/// nothing.
		/// </summary>
		private static void CollectOldIds([In] ref PASLocalStorage t, TBoldObjectIdList u, TBoldObjectIdList v, IBoldValue w)
		{
			int i = default(int);
			if (t.OldLink.BoxedContent is TBoldIdListContents)
			{
				TBoldObjectIdList oldIdList = ((TBoldIdListContents)t.OldLink.BoxedContent).List;
				for (i = 0; i <= oldIdList.Count - 1; i++)
				{
					u.Add(oldIdList.get_ObjectIds(i));
				} // end for
			} // end if
			if (t.OldLink.BoxedContent is TBoldIdListPairContents)
			{
				TBoldObjectIdList oldIdList1 = ((TBoldIdListPairContents)t.OldLink.BoxedContent).List1;
				TBoldObjectIdList oldIdList2 = ((TBoldIdListPairContents)t.OldLink.BoxedContent).List2;
				for (i = 0; i <= oldIdList1.Count - 1; i++)
				{
					u.Add(oldIdList1.get_ObjectIds(i));
					v.Add(oldIdList2.get_ObjectIds(i));
				} // end for
			} // end if
		}

		/// <summary>
		/// Removes id u from link value v according to its content shape. For paired lists, the
		/// index found in List1 removes the entry from both lists so they stay aligned. A plain
		/// list removes u directly, and single-id or pair contents are replaced by empty ones. Any
		/// other shape raises EBoldInternal naming t's class.
		/// </summary>
		private static void RemoveIdFromLink([In] TBoldObjectReference t, TBoldObjectId u, IBoldValue v)
		{
			if (v.BoxedContent is TBoldIdListPairContents)
			{
				int idx = ((TBoldIdListPairContents)v.BoxedContent).List1.IndexOf((object)u);
				((TBoldIdListPairContents)v.BoxedContent).List1.RemoveByIndex(idx);
				((TBoldIdListPairContents)v.BoxedContent).List2.RemoveByIndex(idx);
			}
			else 
				if (v.BoxedContent is TBoldIdListContents)
					((TBoldIdListContents)v.BoxedContent).List.remove(u);
				else 
					if (v.BoxedContent is TBoldIdPairContents)
						v.BoxedContent = new TBoldIdPairContents(null, null);
					else 
						if (v.BoxedContent is TBoldIdContents)
							v.BoxedContent = new TBoldIdContents(null, -1);
						else 
							throw new EBoldInternal(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sUnknownTypeOfLink"), new object[]{TBoldFlaggedObject.ClassName(Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(t) as pz)}, default(afv));
		}

		/// <summary>
		/// Works like RemoveIdFromLink in reverse, but every id is first mapped through
		/// get_TranslateToNewId of the list in u. v fills the first or only position and w the
		/// second for pair shapes; single contents are replaced, not appended.
		/// </summary>
		private static void AddIdToLink([In] TBoldObjectReference t, [In] ref PASLocalStorage u, TBoldObjectId v, TBoldObjectId w, IBoldValue x)
		{
			if (x.BoxedContent is TBoldIdListPairContents)
			{
				((TBoldIdListPairContents)x.BoxedContent).List1.Add(u.Translationlist.get_TranslateToNewId(v));
				((TBoldIdListPairContents)x.BoxedContent).List2.Add(u.Translationlist.get_TranslateToNewId(w));
			}
			else 
				if (x.BoxedContent is TBoldIdListContents)
					((TBoldIdListContents)x.BoxedContent).List.Add(u.Translationlist.get_TranslateToNewId(v));
				else 
					if (x.BoxedContent is TBoldIdPairContents)
						x.BoxedContent = new TBoldIdPairContents(u.Translationlist.get_TranslateToNewId(v), u.Translationlist.get_TranslateToNewId(w));
					else 
						if (x.BoxedContent is TBoldIdContents)
							x.BoxedContent = new TBoldIdContents(u.Translationlist.get_TranslateToNewId(v), -1);
						else 
							throw new EBoldInternal(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sUnknownTypeOfLink"), new object[]{TBoldFlaggedObject.ClassName(Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(t) as pz)}, default(afv));
		}

		/// <summary>
		/// Records TBoldObjectReference's type handle and its parent, keeps a singleton in bsg, and
		/// builds instances through overloads that match each public constructor.
		/// </summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public 
			class pz : TBoldMember.pw
		{
			public static pz bsg;

			public pz() : base()
			{
				FInstanceTypeHandle = typeof(TBoldObjectReference).TypeHandle;
				FClassParent = TBoldMember.pw.bsd;
			}
			
			/// <summary>
			/// The singleton is assigned before TBoldObjectReference's static constructor is forced
			/// to run.
			/// </summary>
			static pz()
			{
				bsg = new pz();
				RuntimeHelpers.RunClassConstructor(typeof(TBoldObjectReference).TypeHandle);
			}
			
			public override object __n44d8890f883820620ec58307()
			{
				return new TBoldObjectReference();
			}
			
			public override object __n44d8890f883820620ec58307(TBoldElementTypeInfo ElementTypeInfo, int dummy)
			{
				return new TBoldObjectReference(ElementTypeInfo, dummy);
			}
			
			public override object __n44d8890f883820620ec58307(TBoldObject OwningObject, TBoldMemberRTInfo MemberRTInfo, bool SetInitialValue)
			{
				return new TBoldObjectReference(OwningObject, MemberRTInfo, SetInitialValue);
			}
			
			public override object __n44d8890f883820620ec58307(TBoldDomainElement OwningElement, bool dummy)
			{
				return new TBoldObjectReference(OwningElement, dummy);
			}
		}
	}
}
