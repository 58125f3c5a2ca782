/*
 * Holds one primitive value in ffContent, where System.DBNull.Value marks null and a C# null means
 * the content has not been filled yet. The first read through Content fills it from the type's
 * DefaultContent, and FreeContent resets it to C# null. Public reads clear the last failure, check
 * CanRead and throw on null. Public writes run StartModify, PreChange, Changed and EndModify,
 * calling FailModify if any step throws; array values are cloned on both read and write.
 * SetBoxedContent and DoSetInitialValue write without StartModify or EndModify. The nested ro
 * class creates attributes through each constructor form.
 */
using System;
using System.Diagnostics;
using Elrevia.Delphi;
using Elrevia.Eco;
using Elrevia.Eco.Internal.BoldBase;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldDomainElement;
using Elrevia.Eco.Internal.BoldElements;
using Elrevia.Eco.Internal.BoldSystemRT;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.Persistence;
using Elrevia.Eco.Subscription;
using Elrevia.Eco.UmlRt;
using Elrevia.Eco.Internal.BoldEcoSpaceLists;
using Elrevia.Eco.Internal.BoldLinks;
namespace Elrevia.Eco.Internal.BoldSystem
{
  public partial class TBoldAttribute: TBoldMember, IElement, IPrimitive
  {
    #region Public implementation
    public override Elrevia.Eco.ObjectRepresentation.IElementCollection GetAsCollection()
    {
      object[] Value;
      Elrevia.Eco.ObjectRepresentation.IElementCollection Result;
      // A non-null value becomes a one-element array, and an unset value passes null, before a
      // constant of the UML type's collection type is built.
      if (get_AsObject() != null)
      {
        Value = new object[1];
        Value[0] = get_AsObject();
      }
      else
        Value = null;
      Result = (BoldType.SystemTypeInfo as TBoldSystemTypeInfo).VariableFactoryService.CreateConstant(get_UMLType().CollectionType, (object)Value) as Elrevia.Eco.ObjectRepresentation.IElementCollection;
      return (Elrevia.Eco.ObjectRepresentation.IElementCollection)Result;
    }

    public override ContentType get_ContentType()
    {
      // Attributes always report Primitive, whatever their data type.
      return ContentType.Primitive;
    }
    ContentType IElement.ContentType { get { return get_ContentType(); } }

    [CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class ro: TBoldMember.pw
    {
      /// <summary>
      /// Each factory overload forwards its arguments unchanged to the matching TBoldAttribute
      /// constructor.
      /// </summary>
      public override object __n44d8890f883820620ec58307()
      {
        return new TBoldAttribute();
      }

      public override object __n44d8890f883820620ec58307(Elrevia.Eco.Internal.BoldElements.TBoldElementTypeInfo ElementTypeInfo, int dummy)
      {
        return new TBoldAttribute(ElementTypeInfo, dummy);
      }

      public override object __n44d8890f883820620ec58307(TBoldObject OwningObject, Elrevia.Eco.Internal.BoldSystemRT.TBoldMemberRTInfo MemberRTInfo, bool SetInitialValue)
      {
        return new TBoldAttribute(OwningObject, MemberRTInfo, SetInitialValue);
      }

      public override object __n44d8890f883820620ec58307(Elrevia.Eco.Internal.BoldDomainElement.TBoldDomainElement OwningElement, bool dummy)
      {
        return new TBoldAttribute(OwningElement, dummy);
      }

      public ro()
        :base()
      {
        // Records the built type and links to the parent taken from TBoldMember.pw.bsd.
        FInstanceTypeHandle = typeof(Elrevia.Eco.Internal.BoldSystem.TBoldAttribute).TypeHandle;
        FClassParent = TBoldMember.pw.bsd;
      }

      static ro()
      {
        // Stores one factory instance in btv, then forces TBoldAttribute's static constructor,
        // which runs Unit's static constructor.
        btv = new Elrevia.Eco.Internal.BoldSystem.TBoldAttribute.ro();
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoldAttribute).TypeHandle);
      }
    }

    #region Designtime & Streaming
    [System.ComponentModel.BrowsableAttribute(false)]
    public new Elrevia.Eco.Internal.BoldSystemRT.TBoldAttributeRTInfo BoldAttributeRTInfo
    {
      get
      {
        return GetBoldAttributeRTInfo();
      }
    }
    #endregion

    #region TBoldAttribute delegations
    /// <summary>
    /// Interface version of this.UMLType.
    /// </summary>
    IDataType IPrimitive.UmlDataType
    {
      get
      {
        // The hard cast throws if BoldType is another kind of type info; the following 'as' gives
        // null if it does not implement IDataType.
        return ((TBoldAttributeTypeInfo)(BoldType) as Elrevia.Eco.UmlRt.IDataType);
      }
    }
    #endregion
    #region Member access methods
    #region AttributeIsNull
    #region Internal implementation
    internal bool GetIsNull()
    {
      bool Result=false;
      // Contents are made current before the read check, and the last failure is cleared so that
      // any failure raised afterwards comes from CanRead.
      EnsureContentsCurrent();
      Elrevia.Eco.Internal.BoldSystem.Unit.BoldClearLastFailure();
      if (!CanRead(null))
        Elrevia.Eco.Internal.BoldSystem.Unit.BoldRaiseLastFailure(this, "GetIsNull", "");
      // Only the DBNull marker counts as null; unfilled content (C# null) does not.
      Result = ContentIsNull;
      return Result;
    }
    #endregion
    #region Public method
    [System.ComponentModel.BrowsableAttribute(false)]
    public bool IsNull
    {
      get
      {
        return GetIsNull();
      }

    }
    #endregion
    #endregion
    #endregion
    #region Constructors
    static TBoldAttribute()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
    }

    public TBoldAttribute()
      : base()
    {
    }
    public TBoldAttribute(Elrevia.Eco.Internal.BoldElements.TBoldElementTypeInfo ElementTypeInfo, int dummy)
      : base(ElementTypeInfo, dummy)
    {
    }
    public TBoldAttribute(TBoldObject OwningObject, Elrevia.Eco.Internal.BoldSystemRT.TBoldMemberRTInfo MemberRTInfo, bool SetInitialValue)
      : base(OwningObject, MemberRTInfo, SetInitialValue)
    {
    }
    public TBoldAttribute(TBoldDomainElement OwningElement, bool dummy)
      : base(OwningElement, dummy)
    {
    }
    #endregion
    #endregion
    #region Private implementation
    internal Elrevia.Eco.Internal.BoldSystemRT.TBoldAttributeRTInfo GetBoldAttributeRTInfo()
    {
      // The check only fires in debug builds; the method returns null when the runtime info is
      // missing or of another type.
      if (BoldMemberRTInfo != null && !(BoldMemberRTInfo is Elrevia.Eco.Internal.BoldSystemRT.TBoldAttributeRTInfo))
        System.Diagnostics.Debug.Assert(false,"Assertion failure","C:\\Builds\\TP\\bold\\Source\\ObjectSpace\\BORepresentation\\BoldSystem.pas",4708);
      return BoldMemberRTInfo as Elrevia.Eco.Internal.BoldSystemRT.TBoldAttributeRTInfo;
    }

    internal override void MakeDbCurrent()
    {
      // Only storable object IDs are fetched through the persistence handler; any other ID throws
      // EBoldInternal, naming the type and "MakeDbCurrent".
      if (OwningObject.BoldObjectLocator.BoldObjectID.IsStorable)
        OwningObject.BoldSystem.SystemPersistenceHandler.FetchMember(OwningObject.AsIObject(), BoldMemberRTInfo as IStructuralFeature);
      else
        throw new EBoldInternal(((string)(Elrevia.Eco.Internal.BORepresentationConst.Unit.sObjectIDIsInternal)), (object[])(new Object[]{(BoldType.AsString), "MakeDbCurrent"}), 0);
    }

    internal void SetNullNotAllowedFailure()
    {
      // An already recorded failure reason is kept, so this only sets one when nothing else has
      // failed first.
      if (Elrevia.Eco.Internal.BoldSystem.Unit.GetBoldLastFailureReason() == null)
        Elrevia.Eco.Internal.BoldSystem.Unit.SetBoldLastFailureReason(new TBoldFailureReason(((string)(Elrevia.Eco.Internal.BORepresentationConst.Unit.sNullValueNotAllowed)), (TBoldDomainElement)(this)));
    }

    internal override void DoSetInitialValue()
    {
      // With no runtime info or no initial value, the content is left as is. Otherwise it becomes
      // the null marker or the initial value object, written directly without change notification.
      if (BoldAttributeRTInfo != null)
        if (BoldAttributeRTInfo.HasInitialValue)
          if (BoldAttributeRTInfo.InitialValueNull)
            SetContentToNull();
          else
            ffContent = BoldAttributeRTInfo.InitialValueAsObject;
    }
    #endregion
    #region Protected implementation
    #region Content procedures
    #region Implementation of field-mapped property 'Content'
    protected internal object get_fContent()
    {
      // Lazy fill: after construction or FreeContent, the first read replaces C# null with the
      // type's DefaultContent.
      if (ffContent == null)
        SetEmptyContent();
      return (object)ffContent;
    }

    protected internal object Content
    {
      get
      {
        return get_fContent();
      }
      set
      {
        // The setter writes raw content with no read check, modify bracket or notification.
        ffContent = (object)value;
      }
    }
    #endregion
    #endregion
    #region Internal methods
    protected internal override Elrevia.Eco.Internal.BoldSystem.TBoldMember_Proxy GetProxyObject(Elrevia.Eco.Internal.BoldDomainElement.TBoldDomainElementProxyMode Mode)
    {
      return (new Elrevia.Eco.Internal.BoldSystem.TBoldAttribute_Proxy(this, Mode));
    }

    protected internal void AssignValueError()
    {
      throw new EcoException(((string)(Elrevia.Eco.Internal.BORepresentationConst.Unit.sAssignValueUnknownSource)), (object[])(new Object[]{TBoldFlaggedObject.ClassName(Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(this) as Elrevia.Eco.Internal.BoldSystem.TBoldAttribute.ro)}), 0);
    }

    protected internal bool GetContentIsNull()
    {
      // Compares against the DBNull marker only, so content freed to C# null reports not-null
      // here.
      return Object.Equals(ffContent, System.DBNull.Value);
    }
    protected internal void EnsureNotNull()
    {
      // IsNull runs GetIsNull, so this also enforces the read check before throwing
      // EBoldAccessNullValue with the display name.
      if (IsNull)
        throw new Elrevia.Eco.Internal.BoldDefs.EBoldAccessNullValue(((string)(Elrevia.Eco.Internal.BORepresentationConst.Unit.sAccessToNull)), (object[])(new Object[]{DisplayName}), 0);
    }

    protected internal void SetContentToNull()
    {
      ffContent = System.DBNull.Value;
    }

    protected internal bool ContentIsNull
    {
      get
      {
        return GetContentIsNull();
      }
    }
    #endregion
    #region IValue methods
    #region Read
    protected internal override object ___GetBoxedValue()
    {
      Elrevia.Eco.Internal.BoldSystem.Unit.BoldClearLastFailure();
      if (!CanRead(null))
        Elrevia.Eco.Internal.BoldSystem.Unit.BoldRaiseLastFailure(this, "IInternalObjectAccess", "");
      EnsureNotNull();
      // Array values are returned as clones, so a caller changing the returned array does not
      // alter the stored content.
      if (get_UMLType().ObjectType.IsArray)
        return ((Array)Content).Clone();
      else
        return Content;
    }
    #endregion

    #region Write
    protected internal override void ___SetBoxedValue([System.Runtime.InteropServices.In] object Value)
    {
      Elrevia.Eco.Internal.BoldSystem.Unit.BoldClearLastFailure();
      // An assignment is skipped when the value equals the current content; a null attribute is
      // always written. Value null gives Content.Equals(null) false, so it is written too.
      if (IsNull || (!Content.Equals(Value)))
      {
        if (!StartModify())
          Elrevia.Eco.Internal.BoldSystem.Unit.BoldRaiseLastFailure(this, "SetDataValue", "");
        try
        {
          PreChange();
          // Arrays are cloned on the way in, so the caller's array stays independent of the stored
          // one.
          if (get_UMLType().ObjectType.IsArray)
            Content = ((Array)Value).Clone();
          else
            Content = Value;
          Changed(false);
          EndModify();
        }
        catch
        {
          // Any failure in PreChange, assignment, Changed or EndModify ends the modification
          // through FailModify before the exception propagates.
          FailModify();
          throw;
        }
      }
    }

    protected internal void SetBoxedContent([System.Runtime.InteropServices.In] object Value)
    {
      // An invalid member is written even when the value is equal. Unlike ___SetBoxedValue, this
      // path has no StartModify or EndModify and does not clone arrays.
      if (BoldPersistenceState == TBoldValuePersistenceState.bvpsInvalid || ContentIsNull || (!Content.Equals(Value)))
      {
        PreChange();
        Content = Value;
        Changed(false);
      }
    }

    protected internal object GetBoxedContent()
    {
      return Content;
    }

    protected internal override void FreeContent()
    {
      // The next read through Content refills the value from DefaultContent instead of returning
      // C# null.
      ffContent = null;
    }
    #endregion
    #endregion
    #endregion
    #region Public methods
    public bool CanSetToNull(System.Object Subscriber)
    {
      bool Result = false;
      {
        int _lv0;
        // Null is allowed when there is no runtime info or InternalAllowNull is true; for example,
        // runtime info with InternalAllowNull false gives false and records the null-not-allowed
        // failure.
        if (BoldAttributeRTInfo != null && BoldAttributeRTInfo.InternalAllowNull == false)
          _lv0 = 0;
        else
          _lv0 = 1;
        Result = _lv0 != 0;
      }
      if (!Result)
        SetNullNotAllowedFailure();
      return Result;
    }

    public override bool IsEqualToValue(IBoldValue Value)
    {
      return AsIElement().AsObject.Equals(Value.BoxedContent);
    }

    public virtual void SetToNull()
    {
      Elrevia.Eco.Internal.BoldSystem.Unit.BoldClearLastFailure();
      // Permission is checked before the null test, so a disallowed call raises even if the
      // attribute is already null; an allowed call on a null attribute does nothing.
      if (!CanSetToNull(null))
        Elrevia.Eco.Internal.BoldSystem.Unit.BoldRaiseLastFailure(this, "SetToNull", "");
      if (!IsNull)
      {
        if (!StartModify())
          Elrevia.Eco.Internal.BoldSystem.Unit.BoldRaiseLastFailure(this, "SetToNull", ((string)(Elrevia.Eco.Internal.BORepresentationConst.Unit.sStartModifyPreconditionNotMet)));
        try
        {
          // The null marker is written with PreChange and Changed, like value assignment.
          PreChange();
          SetContentToNull();
          Changed(false);
          EndModify();
        }
        catch
        {
          FailModify();
          throw;
        }
      }
    }

    public override TBoldMember CloneMember()
    {
      TBoldMember Result=null;
      if (BoldType==null)
        System.Diagnostics.Debug.Assert(false,"Assertion failure","C:\\Builds\\TP\\bold\\Source\\ObjectSpace\\BORepresentation\\BoldSystem.pas",4898);
      // The clone is built from the same BoldType and marked bvpsTransient before copying. A null
      // source is copied through SetToNull, and other content through SetBoxedContent, which does
      // not clone arrays.
      Result = TBoldMemberFactory.CreateMemberFromBoldType(TBoldMemberFactory.rp.btw, BoldType);
      #region Transient
      TBoldAttribute ResultAsTBoldAttribute = (TBoldAttribute)Result;
      Result.BoldPersistenceState = TBoldValuePersistenceState.bvpsTransient;
      if (IsNull)
        ResultAsTBoldAttribute.SetToNull();
      else
        ResultAsTBoldAttribute.SetBoxedContent(Content);
      #endregion
      return Result;
    }

    public void SetEmptyContent()
    {
      // The hard cast throws if BoldType is not attribute type info.
      ffContent = ((TBoldAttributeTypeInfo)(BoldType)).DefaultContent;
    }
    #endregion
    #region IElement Implementation
    public override bool IsEqual(Elrevia.Eco.ObjectRepresentation.IElement Element)
    {
      bool Result=false;
      // Equality is by the boxed values' Equals, not by identity of the members.
      Result = (AsIElement().AsObject.Equals(Element.AsObject));
      return Result;
    }

    public override IElement ConvertTo(IClassifier Classifier)
    {
      IElement Result=null;
      Object TempValue;
      // The value is converted before the target member is created, so a failed conversion throws
      // before any member is built.
      TempValue = ConvertToObject(Classifier);
      Result = TBoldMemberFactory.CreateMemberFromBoldType(TBoldMemberFactory.rp.btw, (TBoldElementTypeInfo)(Elrevia.Eco.Internal.BoldBase.Unit.ObjectForInterface(Classifier))) as Elrevia.Eco.ObjectRepresentation.IElement;
      Result.AsObject = TempValue;
      return Result;
    }

    public override object ConvertToObject(IClassifier Classifier)
    {
      object Result=null;
      // Conversion happens only when the attribute's classifier conforms to the target; otherwise
      // EBoldBadConvertion names both types.
      if (this.get_UMLType().EcoClassifier.ConformsTo(Classifier))
        Result = ((TBoldAttributeTypeInfo)(BoldType)).ConvertElementTo(this, Classifier);
      else
        throw new EBoldBadConvertion(Elrevia.Eco.Internal.BORepresentationConst.Unit.sCannotConvert, new Object[]{((IModelElement)(get_UMLType())).Name, ((IModelElement)(Classifier)).Name}, 0);
      return Result;
    }
    #endregion
  }
}
