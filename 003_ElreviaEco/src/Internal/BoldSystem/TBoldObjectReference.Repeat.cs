/*
 * Represents one single-valued object reference member, which points at no object or at one object
 * through an object locator. The member does not store the locator itself. Reads, writes, update
 * checks, database refresh, discard and proxy creation all go to a controller that
 * InitializeMember picks from the member's role kind, so InitializeMember must run before the
 * locator is used. A write goes Locator setter, then SetLocator, then InternalSetLocator, then
 * CanSetLocator and LocatorTypeIsValid, and only then the controller. When ids are translated,
 * AdjustOldValues also updates the opposite end's links in the system's old-value space.
 */
namespace Elrevia.Eco.Internal.BoldSystem
{
  using System;
  using System.Runtime.InteropServices;
  using Elrevia.Delphi;
  using Elrevia.Delphi.System;
  using Elrevia.Eco;
  using Elrevia.Eco.ObjectRepresentation;
  using Elrevia.Eco.UmlRt;
  using Elrevia.Eco.Utils;
  using Elrevia.Eco.Internal.BoldDefs;
  using Elrevia.Eco.Internal.BoldDomainElement;
  using Elrevia.Eco.Internal.BoldValueInterfaces;
  using Elrevia.Eco.Internal.BoldElements;
  using Elrevia.Eco.Internal.BoldStreams;
  using Elrevia.Eco.Internal.BoldId;
  using Elrevia.Eco.Internal.BORepresentationConst;
  using Elrevia.Eco.Internal.BoldUtils;
  using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
  using Elrevia.Eco.Internal.BoldPropagation;
  using Elrevia.Eco.Internal.BoldBase;
  using Elrevia.Eco.Internal.BoldValueTypes;
  using Elrevia.Eco.Internal.BoldSystemRT;
  using Elrevia.Eco.Internal.BoldLinks;
  using Elrevia.Eco.Subscription;

  public class TBoldObjectReference : TBoldMember, IObject, IFeatured, IInternalObjectAccess, IElement, IObjectContainer
  {
    /// <summary>
    /// Created in InitializeMember and freed in Dispose, so it is null before initialization and
    /// after disposal; GetController and GetReferenceController both return it.
    /// </summary>
    internal TBoldAbstractObjectReferenceController FController = null;
    /// <summary>
    /// Builds a fresh variable of this type's collection type and adds this reference only when it
    /// points at an object, so the result holds 0 or 1 element. The collection is then made
    /// immutable, so callers cannot add to it.
    /// </summary>
    public override IElementCollection GetAsCollection()
    {
#region Locals
      IElementCollection Result;
#endregion Locals
      Result = (IElementCollection)((TBoldSystemTypeInfo)(BoldType.SystemTypeInfo)).CreateVariable(get_UMLType().CollectionType);
      if (get_AsObject() != null)
        Result.Add((IElement)this);
      ((IInternalElementAccess)(Result)).GetInternalElement().MakeImmutable();
      return Result;
    }

    public override IClassifier get_UMLType()
    {
#region Locals
      IClassifier Result;
#endregion Locals
      Result = get_UMLClass();
      return Result;
    }

    /// <summary>
    /// Reads Locator, so the read check in GetLocator applies and can raise before 0 or 1 is
    /// returned.
    /// </summary>
    public int get_Count()
    {
#region Locals
      int Result;
#endregion Locals
      if (Locator != null)
        Result = 1;
      else
        Result = 0;
      return Result;
    }

    /// <summary>
    /// Tests BoldObject, which asks the locator to ensure its object, and then reads the class from
    /// the locator. An empty reference reports the type system's NullType rather than null.
    /// </summary>
    IClass IObject.UmlClass
    {
      get
      {
#region Locals
        IClass Result;
#endregion Locals
        if (BoldObject != null)
          Result = Locator.get_UMLClass();
        else
          Result = BoldType.AsIClassifier().EcoClassifier.TypeSystem.PredefinedTypes.NullType;
        return Result;
      }
    }
    /// <summary>
    /// An empty reference is never reported as deleted. Otherwise the answer comes from the locator
    /// after the object has been ensured through BoldObject.
    /// </summary>
    public bool get_Deleted()
    {
#region Locals
      bool Result;
#endregion Locals
      if (BoldObject != null)
        Result = Locator.get_Deleted();
      else
        Result = false;
      return Result;
    }

    /// <summary>
    /// Deletes the referenced object through its locator and does nothing when the reference is
    /// empty.
    /// </summary>
    public void Delete()
    {
#region Locals
#endregion Locals
      if (Locator != null)
        Locator.Delete();
    }

    /// <summary>
    /// Prefers the referenced object's system; an empty reference falls back to the member's own
    /// system. Both use an "as" cast, so the result is null when that system is not an
    /// IEcoServiceProvider.
    /// </summary>
    public IEcoServiceProvider get_ServiceProvider()
    {
#region Locals
      IEcoServiceProvider Result;
#endregion Locals
      if (Locator != null)
        Result = Locator.BoldSystem as IEcoServiceProvider;
      else
        Result = BoldSystem as IEcoServiceProvider;
      return Result;
    }

    /// <summary>
    /// Raises sObjectNotAssigned for an empty reference; otherwise the locator itself serves as the
    /// property collection.
    /// </summary>
    public IPropertyCollection get_Properties()
    {
#region Locals
      IPropertyCollection Result;
#endregion Locals
      if (Locator == null)
        throw new EcoException(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sObjectNotAssigned"), new object[] {ClassType()}, 0);
      Result = Locator as IPropertyCollection;
      return Result;
    }

    public override ContentType get_ContentType()
    {
#region Locals
      ContentType Result;
#endregion Locals
      Result = ContentType.ctObject;
      return Result;
    }

    public override bool IsEqual(IElement Element)
    {
#region Locals
      bool Result;
#endregion Locals
      // Compares the two AsObject values with object.Equals, so two empty references count as
      // equal because both values are null.
      Result = object.Equals(get_AsObject(), Element.AsObject);
      return Result;
    }

    /// <summary>
    /// Accepts only collection or class targets, and each needs this reference's declared class to
    /// pass BoldIsA against the target element type. A collection target gives a new list holding
    /// this locator, or an empty list when there is none. A class target gives a new reference of
    /// the target type that shares the locator. Anything else leaves Result null and raises
    /// EBoldBadConvertion naming both types.
    /// </summary>
    public override IElement ConvertTo(IClassifier Classifier)
    {
#region Locals
      TBoldElementTypeInfo NewElementType;
      TBoldObjectList NewList;
      TBoldObjectReference NewRef;
      IElement Result;
#endregion Locals
      Result = null;
      if (Classifier.ClassifierType == ClassifierType.ctCollectionType)
      {
        // The element type of a list target is taken from its list type info.
        NewElementType = ((TBoldListTypeInfo)(BoldBase.Unit.ObjectForInterface(Classifier))).ListElementTypeInfo;
        if (((TBoldClassTypeInfo)(BoldType)).BoldIsA(NewElementType))
        {
          NewList = new TBoldObjectList(NewElementType, 0);
          if (Locator != null)
            NewList.AddLocator(Locator);
          Result = NewList.AsIElement();
        }
      }
      else
        if (Classifier.ClassifierType == ClassifierType.ctClassType)
        {
          NewElementType = (TBoldElementTypeInfo)(BoldBase.Unit.ObjectForInterface(Classifier));
          if (((TBoldClassTypeInfo)(BoldType)).BoldIsA(NewElementType))
          {
            NewRef = new TBoldObjectReference(NewElementType, 0);
            NewRef.Locator = Locator;
            Result = NewRef;
          }
        }
      if (Result == null)
        throw new EBoldBadConvertion(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sCannotConvert"), new object[] {get_UMLType().Name, Classifier.Name}, 0);
      return Result;
    }

    /// <summary>
    /// The conformance test uses the declared type, not the referenced object's runtime class; on
    /// success the raw object, or null, is returned.
    /// </summary>
    public override object ConvertToObject(IClassifier Classifier)
    {
#region Locals
      object Result;
#endregion Locals
      if (((TBoldClassTypeInfo)(BoldType)).BoldIsA((TBoldElementTypeInfo)(BoldBase.Unit.ObjectForInterface(Classifier))))
        Result = get_AsObject();
      else
        throw new EBoldBadConvertion(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sCannotConvert"), new object[] {get_UMLType().Name, Classifier.Name}, 0);
      return Result;
    }

    /// <summary>
    /// A read-only clone of a non-empty reference returns the referenced object's own IObject from
    /// its locator. Every other case uses the base clone.
    /// </summary>
    public override IElement CloneValue(bool ReadOnly)
    {
#region Locals
      IElement Result;
#endregion Locals
      if (ReadOnly && (BoldObject != null))
        Result = BoldObject.BoldObjectLocator.AsIObject();
      else
        Result = base.CloneValue(ReadOnly);
      return Result;
    }

    /// <summary>
    /// Only object content is accepted. The element must also implement IInternalObjectAccess for
    /// the cast, and the assignment runs through the Locator setter, so the type check in
    /// CanSetLocator applies.
    /// </summary>
    public override void IVariable_Assign(IElement Element)
    {
#region Locals
#endregion Locals
      if ((Element == null) || (Element.ContentType != ContentType.ctObject))
        throw new EcoException(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sElementIsNotAnObject"), new object[] {ClassType()}, 0);
      Locator = ((IInternalObjectAccess)(Element)).GetInternalLocator();
    }

    /// <summary>
    /// Goes through the Locator getter, so EnsureContentsCurrent and the read check run first.
    /// </summary>
    public TBoldObjectLocator GetInternalLocator()
    {
#region Locals
      TBoldObjectLocator Result;
#endregion Locals
      Result = Locator;
      return Result;
    }

    /// <summary>
    /// Keeps the opposite end's old links consistent with this role. The owning object's id is
    /// removed from the old link of the object referenced by OldValue, and the translated id is
    /// added to the old link of the object referenced now. Context carries the translation list and
    /// the current old link between these steps.
    /// </summary>
    internal override void AdjustOldValues(TBoldIDTranslationList Translationlist)
    {
      ba Context = new ba();
      Context.Translationlist = Translationlist;
#region Locals
      TBoldObjectId Id;
      TBoldObjectId IdOfOtherSideInOldLink;
      IBoldObjectContents ObjectContents;
      IBoldValueSpace OldValueSpace;
#endregion Locals
      base.AdjustOldValues(Context.Translationlist);
      OldValueSpace = OwningObject.BoldSystem.atk.OldValues;
      // Only roles stored in the owning object are handled here; other roles get only the base
      // adjustment.
      if (BoldRoleRTInfo.IsStoredInObject)
      {
        Id = null;
        // OldValue is read as single-id contents to find the object the reference pointed to
        // before.
        if (OldValue != null)
          Id = ((TBoldIdContents)(OldValue.BoxedContent)).Id;
        if (Id != null)
        {
          ObjectContents = OldValueSpace.get_ObjectContentsByObjectId(Id);
          if (ObjectContents != null)
          {
            // IndexOfOtherEnd selects the other end's member inside that object's old contents; a
            // null value there means there is nothing to update.
            Context.OldLink = ObjectContents[BoldRoleRTInfo.IndexOfOtherEnd];
            if (Context.OldLink != null)
              RemoveFromOldLink(this, OwningObject.BoldObjectLocator.BoldObjectID, Context.OldLink);
          }
        }
        // Locator is the current value, read with the usual read checks.
        if (Locator != null)
        {
          ObjectContents = OldValueSpace.get_ObjectContentsByObjectId(Locator.BoldObjectID);
          if (ObjectContents != null)
          {
            Context.OldLink = ObjectContents[BoldRoleRTInfo.IndexOfOtherEnd];
            if (Context.OldLink != null)
            {
              IdOfOtherSideInOldLink = null;
              // For an inner link role, the sibling reference at OtherIndexInLinkClass supplies
              // the id stored beside ours in pair contents. It stays null for other roles or when
              // the sibling is empty.
              if (BoldRoleRTInfo.RoleType == TBoldRoleType.rtInnerLinkRole)
              {
                TBoldObjectReference TempMember;
                TempMember = (TBoldObjectReference)(OwningObject.get_BoldMembers(BoldRoleRTInfo.OtherIndexInLinkClass));
                if ((TempMember != null) && (TempMember.Locator != null))
                  IdOfOtherSideInOldLink = TempMember.Locator.BoldObjectID;
              }
              // AddToOldLink passes both ids through the translation list before storing them.
              AddToOldLink(this, ref Context, OwningObject.BoldObjectLocator.BoldObjectID, IdOfOtherSideInOldLink, Context.OldLink);
            }
          }
        }
      }
    }

    /// <summary>
    /// Returns null for an empty reference. Otherwise it asks the locator to ensure its object
    /// before reading BoldObject from it.
    /// </summary>
    internal TBoldObject GetBoldObject()
    {
      TBoldObject Result;
      TBoldObjectLocator Locator_;
      Locator_ = Locator;
      if (Locator_ == null)
        return null;
      Locator_.EnsureBoldObject();
      Result = Locator_.BoldObject;
      return Result;
    }

    /// <summary>
    /// Asserts that member RT info, when present, is role info. The result is null for a member
    /// without RT info.
    /// </summary>
    internal TBoldRoleRTInfo GetBoldRoleRTInfo()
    {
      TBoldRoleRTInfo Result;
      if ((BoldMemberRTInfo != null) && (!(BoldMemberRTInfo is TBoldRoleRTInfo)))
        Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669("Assertion failure", "C:\\Builds\\TP\\bold\\Source\\ObjectSpace\\BORepresentation\\BoldSystem.pas", 5094);
      Result = BoldMemberRTInfo as TBoldRoleRTInfo;
      return Result;
    }

    internal override bool InternalMayUpdate()
    {
      return GetReferenceController().MayUpdate();
    }

    /// <summary>
    /// Does nothing when the new locator equals the controller's current one, so no validation or
    /// change happens. It compares with the controller directly rather than through GetLocator.
    /// Before validation the last failure is cleared, so any failure raised is the one
    /// LocatorTypeIsValid recorded.
    /// </summary>
    internal void InternalSetLocator(TBoldObjectLocator NewLocator)
    {
      if (!(object.Equals(NewLocator, GetReferenceController().GetLocator())))
      {
        Unit.BoldClearLastFailure();
        if (!CanSetLocator(NewLocator, null))
          Unit.BoldRaiseLastFailure(this, "SetLocator", "");
        GetReferenceController().SetLocator(NewLocator);
      }
    }

    internal override void MakeDbCurrent()
    {
      GetReferenceController().MakeDbCurrent();
    }

    /// <summary>
    /// A null object clears the reference through Clear, so CanClear is consulted; otherwise the
    /// object's locator is assigned.
    /// </summary>
    internal void SetBoldObject(TBoldObject NewObject)
    {
      if (NewObject != null)
        Locator = NewObject.BoldObjectLocator;
      else
        Clear();
    }

    internal override TBoldAbstractController GetController()
    {
      return FController;
    }

    [System.Runtime.CompilerServices.SpecialName()]
    internal TBoldAbstractObjectReferenceController GetReferenceController()
    {
      return FController;
    }

    /// <summary>
    /// Null type or null locator is always valid. The id's top-sorted index chooses the class to
    /// test. If the id's class conforms to the declared type, the locator is accepted. If the index
    /// is exact, it is rejected. If the index is not exact, the object may belong to a subclass, so
    /// it is accepted when the declared type conforms to the id's class. Example: declared Employee
    /// with an inexact Person id is accepted, because Employee conforms to Person; with an exact
    /// Person id it is rejected.
    /// </summary>
    internal bool LocatorTypeIsValid(TBoldObjectLocator NewLocator)
    {
      bool Result;
#region Locals
      TBoldClassTypeInfo Type;
      TBoldClassTypeInfo NewValueType;
#endregion Locals
      if ((BoldType != null) && (NewLocator != null))
      {
        if (!(BoldType is TBoldClassTypeInfo))
          Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669("Assertion failure", "C:\\Builds\\TP\\bold\\Source\\ObjectSpace\\BORepresentation\\BoldSystem.pas", 5036);
        if (!(BoldType.SystemTypeInfo is TBoldSystemTypeInfo))
          Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669("Assertion failure", "C:\\Builds\\TP\\bold\\Source\\ObjectSpace\\BORepresentation\\BoldSystem.pas", 5037);
        Type = BoldType as TBoldClassTypeInfo;
        NewValueType = ((TBoldSystemTypeInfo)(BoldType.SystemTypeInfo)).TopSortedClasses[NewLocator.BoldObjectID.TopSortedIndex];
        if (NewValueType.ConformsTo(Type))
          Result = true;
        else
          if (NewLocator.BoldObjectID.TopSortedIndexExact)
            Result = false;
          else
            Result = Type.ConformsTo(NewValueType);
        // The failure reason names both types so a later BoldRaiseLastFailure can report it.
        if (!Result)
          Unit.SetBoldLastFailureReason(new TBoldFailureReason(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sBadTypeInRelation"), new object[] {NewValueType.ExpressionName, Type.ExpressionName}, this, 0));
      }
      else
        Result = true;

      return Result;
    }

    /// <summary>
    /// Returns the Id of the object on the other side of the old embedding link.
    /// </summary>
    internal TBoldObjectId GetOldEmbeddingOtherEndId()
    {
      TBoldObjectId Result = null;
      IBoldValue Old;
      Old = OldValue;
      // An id is read only when the opposite role is stored in its object; a single id is used
      // directly, and from a pair the first id is taken. Any other content gives null.
      if ((Old != null) && ((TBoldMemberRTInfo)((TBoldRoleRTInfo)(BoldRoleRTInfo.RoleRTInfoOfOtherEnd))).IsStoredInObject)
        if (Old.BoxedContent is TBoldIdContents)
          Result = ((TBoldIdContents)(Old.BoxedContent)).Id;
        else
          if (((Old.BoxedContent as TBoldIdPairContents) != null))
            Result = ((TBoldIdPairContents)(Old.BoxedContent)).Id1;
      return Result;
    }

    internal override void PreDiscard()
    {
      GetReferenceController().PreDiscard();
    }

    /// <summary>
    /// Only plain roles are reset to null here; link roles and inner link roles keep their value.
    /// </summary>
    internal override void DoSetInitialValue()
    {
      if (BoldRoleRTInfo.RoleType == TBoldRoleType.rtRole)
        BoldObject = null;
    }

    /// <summary>
    /// Contents are made current before the read check, so the controller never serves a stale
    /// locator. A failed CanRead raises the recorded failure.
    /// </summary>
    internal TBoldObjectLocator GetLocator()
    {
      TBoldObjectLocator Result;
      EnsureContentsCurrent();
      Unit.BoldClearLastFailure();
      if (!CanRead(null))
        Unit.BoldRaiseLastFailure(this, "GetLocator", "");
      Result = GetReferenceController().GetLocator();
      return Result;
    }

    /// <summary>
    /// Contents are made current first, so the equality test in InternalSetLocator compares against
    /// the up-to-date value.
    /// </summary>
    internal void SetLocator(TBoldObjectLocator NewLocator)
    {
      EnsureContentsCurrent();
      this.InternalSetLocator(NewLocator);
    }

    /// <summary>
    /// Controller choice, in order: no RT info or a derived member takes the plain reference
    /// controller; an inner link role takes the link-object single-link controller; a link role
    /// takes the link-object reference controller; an indirect role takes the indirect controller;
    /// any other role takes the direct single-link controller.
    /// </summary>
    protected internal override void InitializeMember(TBoldElementTypeInfo ElementTypeInfo)
    {
#region Locals
#endregion Locals
      base.InitializeMember(ElementTypeInfo);
      if ((BoldMemberRTInfo == null) || (BoldMemberRTInfo.IsDerived))
        FController = new TBoldObjectReferenceController(this);
      else
      {
        if (!(BoldMemberRTInfo is TBoldRoleRTInfo))
          Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669("Assertion failure", "C:\\Builds\\TP\\bold\\Source\\ObjectSpace\\BORepresentation\\BoldSystem.pas", 5072);
        TBoldRoleRTInfo RoleRTInfo;
        RoleRTInfo = ((TBoldRoleRTInfo)(BoldMemberRTInfo));
        if (RoleRTInfo.RoleType == TBoldRoleType.rtInnerLinkRole)
          FController = new TBoldLinkObjectSingleLinkController(this);
        else
          if (RoleRTInfo.RoleType == TBoldRoleType.rtLinkRole)
            FController = new TBoldLinkObjectReferenceController(this);
          else
            if (RoleRTInfo.IsIndirect)
              FController = new TBoldIndirectSingleLinkController(this);
            else
              FController = new TBoldDirectSingleLinkController(this);
      }
    }

    protected internal override TBoldMember_Proxy GetProxyObject(TBoldDomainElementProxyMode Mode)
    {
#region Locals
      TBoldMember_Proxy Result;
#endregion Locals
      Result = GetReferenceController().GetProxyObject(Mode);
      return Result;
    }

    /// <summary>
    /// Boxed value is the referenced object, or null when empty.
    /// </summary>
    protected internal override object ___GetBoxedValue()
    {
#region Locals
      object Result;
#endregion Locals
      if (Locator != null)
        Result = Locator.get_AsObject();
      else
        Result = null;
      return Result;
    }

    /// <summary>
    /// The conversion result is assigned through the Locator setter, so type validation and the
    /// controller apply to boxed writes too.
    /// </summary>
    protected internal override void ___SetBoxedValue([In()] object Value)
    {
      Locator = Unit.a(Value);
    }

    /// <summary>
    /// Disposed_ makes repeated calls harmless. The controller is freed and the field set to null
    /// before base disposal.
    /// </summary>
    public override void Dispose()
    {
#region Locals
      object TempObj1;
#endregion Locals
      if (!Disposed_)
      {
        PrepareToDestroy();
        TempObj1 = FController;
        BoldUtils.Unit.FreeAndNil(ref TempObj1);
        FController = ((TBoldAbstractObjectReferenceController)(TempObj1));
        base.Dispose();
        Disposed_ = true;
      }
    }

    /// <summary>
    /// Asserts a non-null type, then creates a transient member of the same type through the member
    /// factory. The clone shares this reference's locator, not a copy of the object.
    /// </summary>
    public override TBoldMember CloneMember()
    {
#region Locals
      TBoldMember Result;
#endregion Locals
      if (BoldType == null)
        Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669("Assertion failure", "C:\\Builds\\TP\\bold\\Source\\ObjectSpace\\BORepresentation\\BoldSystem.pas", 5019);
      Result = TBoldMemberFactory.CreateMemberFromBoldType(TBoldMemberFactory.pa.bsa, BoldType);
      Result.BoldPersistenceState = TBoldValuePersistenceState.bvpsTransient;
      ((TBoldObjectReference)(Result)).Locator = Locator;
      return Result;
    }

    /// <summary>
    /// Clearing is always permitted.
    /// </summary>
    public bool CanClear(object Subscriber)
    {
#region Locals
      bool Result;
#endregion Locals
      Result = true;
      return Result;
    }

    /// <summary>
    /// NewObject is dereferenced for its locator, so it must not be null; use Clear for an empty
    /// value.
    /// </summary>
    public bool CanSet(TBoldObject NewObject, object Subscriber)
    {
#region Locals
      bool Result;
#endregion Locals
      Result = CanSetLocator(NewObject.BoldObjectLocator, Subscriber);
      return Result;
    }

    /// <summary>
    /// Permission here is only the type check in LocatorTypeIsValid.
    /// </summary>
    public bool CanSetLocator(TBoldObjectLocator NewLocator, object Subscriber)
    {
#region Locals
      bool Result;
#endregion Locals
      Result = LocatorTypeIsValid(NewLocator);
      return Result;
    }

    /// <summary>
    /// Assigning null through Locator hands the clear to InternalSetLocator and the controller.
    /// </summary>
    public void Clear()
    {
#region Locals
#endregion Locals
      Unit.BoldClearLastFailure();
      if (!CanClear(null))
        Unit.BoldRaiseLastFailure(this, "Clear", "");
      Locator = null;
    }

    /// <summary>
    /// Takes the id from single-id contents or the first id of a pair; any other content raises
    /// sInternalError. An empty reference matches only a null id. Otherwise a null id gives false,
    /// and a non-null id gives the result of indexing Locator.BoldObjectID with it.
    /// </summary>
    public override bool IsEqualToValue(IBoldValue Value)
    {
#region Locals
      bool Result;
      TBoldObjectId Id;
#endregion Locals
      if (Value.BoxedContent is TBoldIdContents)
        Id = ((TBoldIdContents)(Value.BoxedContent)).Id;
      else
        if (Value.BoxedContent is TBoldIdPairContents)
          Id = ((TBoldIdPairContents)(Value.BoxedContent)).Id1;
        else
          throw new EcoException(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sInternalError"));
      if (Locator != null)
        if (Id != null)
          Result = Locator.BoldObjectID[Id];
        else
          Result = false;
      else
        Result = Id == null;
      return Result;
    }

    [System.ComponentModel.Browsable(false)]
    public TBoldObject BoldObject
    {
      // Reading BoldObject asks the locator to ensure its object.
      get { return this.GetBoldObject(); }
      set { this.SetBoldObject(value); }
    }
    [System.ComponentModel.Browsable(false)]
    public TBoldRoleRTInfo BoldRoleRTInfo
    {
      get { return GetBoldRoleRTInfo(); }
    }
    [System.ComponentModel.Browsable(false)]
    public TBoldObjectLocator Locator
    {
      // Both accessors apply EnsureContentsCurrent and the read or write checks, unlike
      // GetReferenceController().GetLocator().
      get { return GetLocator(); }
      set { SetLocator(value); }
    }
    [System.ComponentModel.Browsable(false)]
    public TBoldObjectId OldEmbeddingOtherEndId
    {
      get { return GetOldEmbeddingOtherEndId(); }
    }
    [System.ComponentModel.Browsable(false)]
    public bool HasOldValues
    {
      // Kept in the element flags under bit 1024.
      get { return GetElementFlag(1024); }
      set { SetElementFlag(1024, value); }
    }

    /// <summary>
    /// Runs Unit's class constructor before this type is used.
    /// </summary>
    static TBoldObjectReference()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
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
    /// These members forward unchanged to the base implementation.
    /// </summary>
    public void SubscribeToValue(ISubscriber subscriber)
    {
      base.SubscribeToValue(subscriber);
    }

    public bool get_Mutable()
    {
      return base.get_Mutable();
    }

    public bool get_ReadOnly()
    {
      return base.get_ReadOnly();
    }

    public bool get_IsProperty()
    {
      return base.get_IsProperty();
    }

    public override object get_AsObject()
    {
      return base.get_AsObject();
    }

    public override void set_AsObject(object Value)
    {
      base.set_AsObject(Value);
    }

    /// <summary>
    /// Copies ids from an old link into the given lists. For pair lists it fills Ids and OtherIds
    /// in step, so equal indexes stay matched. Single-id contents add nothing.
    /// </summary>
    static void CollectOldLinkIds([In()] ref ba Context, TBoldObjectIdList Ids, TBoldObjectIdList OtherIds, IBoldValue Value)
    {
#region Locals
      int I_;
      TBoldObjectIdList TempObjectIdList;
#endregion Locals
      if (Context.OldLink.BoxedContent is TBoldIdListContents)
      {
        TempObjectIdList = ((TBoldIdListContents)(Context.OldLink.BoxedContent)).List;
        for (I_ = 0; I_ <= TempObjectIdList.Count - 1; I_++)
          Ids.Add(TempObjectIdList.get_ObjectIds(I_));
      }
      if (Context.OldLink.BoxedContent is TBoldIdListPairContents)
      {
        TBoldObjectIdList TempList2;
        TempObjectIdList = ((TBoldIdListPairContents)(Context.OldLink.BoxedContent)).List1;
        TempList2 = ((TBoldIdListPairContents)(Context.OldLink.BoxedContent)).List2;
        for (I_ = 0; I_ <= TempObjectIdList.Count - 1; I_++)
        {
          Ids.Add(TempObjectIdList.get_ObjectIds(I_));
          OtherIds.Add(TempList2.get_ObjectIds(I_));
        }
      }
    }

    /// <summary>
    /// Removes Id from an old link according to its content kind. Pair lists remove the same index
    /// from both lists, so List1 and List2 stay aligned. Single contents are replaced with empty
    /// ones. An unknown kind raises sUnknownTypeOfLink with this class's name.
    /// </summary>
    static void RemoveFromOldLink([In()] TBoldObjectReference Reference, TBoldObjectId Id, IBoldValue OldLink)
    {
#region Locals
      int Index;
#endregion Locals
      if (OldLink.BoxedContent is TBoldIdListPairContents)
      {
        Index = ((TBoldIdListPairContents)(OldLink.BoxedContent)).List1.cra(Id);
        ((TBoldIdListPairContents)(OldLink.BoxedContent)).List1.RemoveByIndex(Index);
        ((TBoldIdListPairContents)(OldLink.BoxedContent)).List2.RemoveByIndex(Index);
      }
      else
        if (OldLink.BoxedContent is TBoldIdListContents)
          ((TBoldIdListContents)(OldLink.BoxedContent)).List.@remove(Id);
        else
          if (OldLink.BoxedContent is TBoldIdPairContents)
            OldLink.BoxedContent = new TBoldIdPairContents(null, null);
          else
            if (OldLink.BoxedContent is TBoldIdContents)
              OldLink.BoxedContent = new TBoldIdContents(null, -1);
            else
              throw new EBoldInternal(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sUnknownTypeOfLink"), new object[] {TBoldFlaggedObject.ClassName(Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(Reference) as MetaTBoldObjectReference)}, 0);
    }

    /// <summary>
    /// Mirrors RemoveFromOldLink for additions, storing ids after translation through
    /// Context.Translationlist. Pair contents store OtherId, translated as well, beside Id.
    /// </summary>
    static void AddToOldLink([In()] TBoldObjectReference Reference, [In()] ref ba Context, TBoldObjectId Id, TBoldObjectId OtherId, IBoldValue OldLink)
    {
      if (OldLink.BoxedContent is TBoldIdListPairContents)
      {
        ((TBoldIdListPairContents)(OldLink.BoxedContent)).List1.Add(Context.Translationlist.get_TranslateToNewId(Id));
        ((TBoldIdListPairContents)(OldLink.BoxedContent)).List2.Add(Context.Translationlist.get_TranslateToNewId(OtherId));
      }
      else
        if (OldLink.BoxedContent is TBoldIdListContents)
          ((TBoldIdListContents)(OldLink.BoxedContent)).List.Add(Context.Translationlist.get_TranslateToNewId(Id));
        else
          if (OldLink.BoxedContent is TBoldIdPairContents)
            OldLink.BoxedContent = new TBoldIdPairContents(Context.Translationlist.get_TranslateToNewId(Id), Context.Translationlist.get_TranslateToNewId(OtherId));
          else
            if (OldLink.BoxedContent is TBoldIdContents)
              OldLink.BoxedContent = new TBoldIdContents(Context.Translationlist.get_TranslateToNewId(Id), -1);
            else
              throw new EBoldInternal(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sUnknownTypeOfLink"), new object[] {TBoldFlaggedObject.ClassName(Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(Reference) as MetaTBoldObjectReference)}, 0);
    }

    /// <summary>
    /// Factory counterpart of TBoldObjectReference, with one creation overload for each public
    /// constructor.
    /// </summary>
    [ComVisible(false)]
    [System.CLSCompliant(false)]
    public class MetaTBoldObjectReference : TBoldMember.pb
    {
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

      /// <summary>
      /// Records the instance type handle and the parent meta class.
      /// </summary>
      public MetaTBoldObjectReference()
      {
        FInstanceTypeHandle = typeof(TBoldObjectReference).TypeHandle;
        FClassParent = TBoldMember.pb.bsb;
      }

      static MetaTBoldObjectReference()
      {
        // The static constructor stores one instance in bto and then runs TBoldObjectReference's
        // class constructor.
        bto = new MetaTBoldObjectReference();
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoldObjectReference).TypeHandle);
      }
    }
  }
}
