using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Eco.Internal.BoldDomainElement;
using Elrevia.Eco.Internal.BoldElements;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldSystemRT;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.Subscription;
using Elrevia.Eco.UmlRt;

namespace Elrevia.Eco.Internal.BoldSystem
{
	/// <summary>
	/// A member of an object (attribute, single link, list), or a free member: a variable or a constant. Written from
	/// its callers: the virtual members its kinds override, the element interface they share, and the change
	/// protocol that makes its object dirty, records the old value for rollback and undo, and tells subscribers.
	/// A derived member holds a deriver that computes it when it is read out of date.
	/// </summary>
	public abstract partial class TBoldMember : TBoldDomainElement, IElement
	{
		internal TBoldMemberRTInfo fBoldMemberRTInfo;
		internal TBoldElementTypeInfo fBoldType;
		internal DerivedMemberDeriver fDeriver;

		/// <summary>A free member of no type yet: a stand-alone list, a variable.</summary>
		protected TBoldMember()
		{
			SetBoldPersistenceState(TBoldValuePersistenceState.bvpsTransient);
			InitializeMember(null);
		}

		protected TBoldMember(TBoldElementTypeInfo ElementTypeInfo, int dummy)
		{
			fBoldType = ElementTypeInfo;
			SetBoldPersistenceState(TBoldValuePersistenceState.bvpsTransient);
			InitializeMember(ElementTypeInfo);
		}

		protected TBoldMember(TBoldObject OwningObject, TBoldMemberRTInfo MemberRTInfo, bool SetInitialValue) : base(OwningObject, false)
		{
			fBoldMemberRTInfo = MemberRTInfo;
			fBoldType = MemberRTInfo.BoldType;
			SetElementFlag(BoldElements.Unit.befHasRtInfo, true);
			SetElementFlag(BoldElements.Unit.befOwnedByObject, true);
			SetElementFlag(BoldElements.Unit.befDerived, MemberRTInfo.IsDerived);
			InitializeMember(fBoldType);
			if (MemberRTInfo.IsDerived)
				fDeriver = string.IsNullOrEmpty(MemberRTInfo.DerivationOcl) ? (DerivedMemberDeriver)new CodeDerivedMemberDeriver(this) : new OclDerivedMemberDeriver(this);
			if (SetInitialValue)
				DoSetInitialValue();
		}

		protected TBoldMember(TBoldDomainElement OwningElement, bool dummy) : base(OwningElement, dummy) { }

		public TBoldObject OwningObject { get { return GetElementFlag(BoldElements.Unit.befOwnedByObject) ? fOwningElement as TBoldObject : null; } }
		public TBoldMemberRTInfo BoldMemberRTInfo { get { return fBoldMemberRTInfo; } }
		public bool Derived { get { return fBoldMemberRTInfo != null && fBoldMemberRTInfo.IsDerived; } }


		public override TBoldElementTypeInfo GetBoldType() { return fBoldType; }

		protected internal override TBoldSystem GetBoldSystem()
		{
			return OwningObject != null ? OwningObject.BoldSystem : base.GetBoldSystem();
		}

		protected internal override string GetDisplayName()
		{
			if (OwningObject != null && fBoldMemberRTInfo != null)
				return OwningObject.DisplayName + "." + fBoldMemberRTInfo.ExpressionName;
			return fBoldType != null ? fBoldType.ExpressionName : base.GetDisplayName();
		}

		public IElement AsIElement() { return this; }

		public virtual IClassifier get_UMLType() { return fBoldType != null ? fBoldType.AsIClassifier() : null; }

		// The value protocol the member kinds fill.
		protected internal virtual void InitializeMember(TBoldElementTypeInfo ElementTypeInfo) { fBoldType = ElementTypeInfo; }
		internal virtual void DoSetInitialValue() { }
		protected internal virtual void FreeContent() { }
		internal virtual void MakeDbCurrent() { }
		internal virtual bool InternalMayUpdate() { return true; }
		internal virtual void PreDiscard() { }
		internal virtual void AdjustOldValues(TBoldIDTranslationList Translationlist) { }
		internal virtual TBoldAbstractController GetController() { return null; }
		protected internal abstract TBoldMember_Proxy GetProxyObject(TBoldDomainElementProxyMode Mode);
		protected internal abstract object ___GetBoxedValue();
		protected internal abstract void ___SetBoxedValue(object Value);
		public abstract TBoldMember CloneMember();
		public virtual bool IsEqualToValue(IBoldValue Value) { return false; }

		/// <summary>The member's value seen through a proxy: its contents, or as persistence or undo write it.</summary>
		public TBoldMember_Proxy this[TBoldDomainElementProxyMode Mode] { get { return GetProxyObject(Mode); } }

		/// <summary>A derived member out of date is derived again before it is read.</summary>
		public void EnsureContentsCurrent()
		{
			if (BoldPersistenceState == TBoldValuePersistenceState.bvpsInvalid && fDeriver == null)
				MakeDbCurrent();
			if (fDeriver != null)
				fDeriver.EnsureCurrent();
		}

		/// <summary>Marks a derived member out of date; it is derived again when read.</summary>
		internal void e()
		{
			SendChanged();
		}

		/// <summary>
		/// Derives a member whose value is computed in code: the property of the object's .NET object that the
		/// member is named after. The deriver is told when any attribute of the object that is not derived changes.
		/// </summary>
		internal void b(ISubscriber Reevaluate, ISubscriber Resubscribe)
		{
			object loopback = OwningObject != null ? OwningObject.FLoopBackObject : null;
			if (loopback == null)
				return;
			System.Reflection.PropertyInfo property = loopback.GetType().GetProperty(fBoldMemberRTInfo.DelphiName);
			object value = property != null ? property.GetValue(loopback, null) : null;
			___SetDerivedValue(value);
			for (int i = 0; i < OwningObject.BoldClassTypeInfo.AllMembers.Count; i++)
			{
				TBoldMember member = OwningObject.get_BoldMembers(i);
				if (member is TBoldAttribute && !member.Derived)
					member.AddSubscription(Reevaluate);
			}
		}

		/// <summary>
		/// Derives a member whose model gives it a derivation expression: the system's evaluator evaluates it on the
		/// owning object, subscribing the deriver to what it reads.
		/// </summary>
		internal void DeriveAndSubscribe(ISubscriber Reevaluate, ISubscriber Resubscribe)
		{
			IElement value = ((Elrevia.Eco.Services.IOclService)BoldSystem.GetEcoService(typeof(Elrevia.Eco.Services.IOclService))).EvaluateAndSubscribe(OwningObject.BoldObjectLocator as IElement, fBoldMemberRTInfo.DerivationOcl, Reevaluate, Resubscribe);
			___SetDerivedValue(value != null ? value.AsObject : null);
		}

		/// <summary>Stores a derived value without the checks a write goes through.</summary>
		protected internal virtual void ___SetDerivedValue(object Value)
		{
			PreChange();
			___SetBoxedValue(Value);
		}

		public override bool CanModify()
		{
			if (Derived && fDeriver != null && fDeriver.IsDeriving)
				return true;
			if (Derived && !fBoldMemberRTInfo.IsReverseDerived)
			{
				Unit.SetBoldLastFailureReason(new TBoldFailureReason(Elrevia.Eco.Internal.BORepresentationConst.Unit.sMemberIsReadOnlyDerived, this));
				return false;
			}
			if (OwningObject != null && !OwningObject.CanModifyMember(this))
				return false;
			return true;
		}

		/// <summary>
		/// Before the first change of a member of an object: its value is kept for rollback and for undo, and
		/// the object becomes dirty.
		/// </summary>
		public virtual void PreChange()
		{
			TBoldObject owningObject = OwningObject;
			if (owningObject == null || (fDeriver != null && fDeriver.IsDeriving))
				return;
			owningObject.BoldSystem.CreateFreestandingFromMember(this);
			if (fBoldMemberRTInfo != null && fBoldMemberRTInfo.Persistent)
				owningObject.BoldSystem.ast.MemberValuePreChange(this);
		}

		/// <summary>The old value handler forgets the member's old value once the member is current or invalid again.</summary>
		protected internal override void SetBoldPersistenceState(TBoldValuePersistenceState Value)
		{
			TBoldObject owningObject = OwningObject;
			if (owningObject != null && Value != BoldPersistenceState)
				owningObject.BoldSystem.ast.MemberPersistenceStatePreChange(this, Value);
			base.SetBoldPersistenceState(Value);
		}

		/// <summary>
		/// A change of a member of an object is a transaction of its own (nested in one that is open): its commit
		/// hands the old values to undo, its rollback puts them back.
		/// </summary>
		public override bool StartModify()
		{
			if (!base.StartModify())
				return false;
			if (OwningObject != null)
				OwningObject.BoldSystem.StartTransaction(TBoldSystemTransactionMode.stmUnsafe);
			return true;
		}

		public override void EndModify()
		{
			if (OwningObject != null)
				OwningObject.BoldSystem.CommitTransaction(TBoldSystemTransactionMode.stmUnsafe);
		}

		public override void FailModify()
		{
			if (OwningObject != null)
				OwningObject.BoldSystem.RollbackTransaction(TBoldSystemTransactionMode.stmUnsafe);
		}

		/// <summary>
		/// After a change: the member and its object are modified, and the subscribers are told. A member being
		/// derived tells no one: its subscribers were told when it went out of date.
		/// </summary>
		public virtual void Changed(bool dummy)
		{
			TBoldObject owningObject = OwningObject;
			if (fDeriver != null && fDeriver.IsDeriving)
				return;
			if (owningObject != null)
			{
				if (BoldMemberRTInfo.Persistent)
				{
					SetBoldPersistenceState(TBoldValuePersistenceState.bvpsModified);
					owningObject.BoldSystem.MakeObjectDirty(owningObject);
				}
				owningObject.BoldSystem.AddDirtyObject(owningObject);
			}
			SendChanged();
		}

		// IElement
		public virtual ContentType get_ContentType() { return ContentType.Primitive; }
		public virtual object get_AsObject()
		{
			EnsureContentsCurrent();
			return ___GetBoxedValue();
		}
		public virtual void set_AsObject(object Value) { ___SetBoxedValue(Value); }
		public bool get_Mutable() { return Mutable; }
		public bool get_IsProperty() { return OwningObject != null; }
		public bool get_ReadOnly() { return Derived && !fBoldMemberRTInfo.IsReverseDerived || !Mutable; }
		public virtual IElementCollection GetAsCollection() { return null; }
		public virtual IElement CloneValue(bool ReadOnly)
		{
			TBoldMember clone = CloneMember();
			if (ReadOnly)
				clone.MakeImmutable();
			return clone;
		}
		public virtual bool IsEqual(IElement Element) { return object.Equals(get_AsObject(), Element.AsObject); }
		public virtual void Assign(IElement Element) { set_AsObject(Element.AsObject); }
		public virtual void IVariable_Assign(IElement Element) { Assign(Element); }
		public virtual IElement ConvertTo(IClassifier Classifier) { return this; }
		public virtual object ConvertToObject(IClassifier Classifier) { return get_AsObject(); }
		public void SubscribeToValue(ISubscriber Subscriber) { AddSubscription(Subscriber); }

		ContentType IElement.ContentType { get { return get_ContentType(); } }
		bool IElement.Mutable { get { return Mutable; } }
		bool IElement.ReadOnly { get { return get_ReadOnly(); } }
		bool IElement.IsProperty { get { return OwningObject != null; } }
		IClassifier IElement.UmlType { get { return get_UMLType(); } }
		object IElement.AsObject { get { return get_AsObject(); } set { set_AsObject(value); } }

		static TBoldMember()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		[CLSCompliant(false), ComVisible(false)]
		public class pw : TBoldDomainElement.mj
		{
			public static pw bsd;

			public pw()
			{
				FInstanceTypeHandle = typeof(TBoldMember).TypeHandle;
				FClassParent = TBoldDomainElement.mj.bos;
			}

			static pw()
			{
				bsd = new pw();
				RuntimeHelpers.RunClassConstructor(typeof(TBoldMember).TypeHandle);
			}

			public virtual object __n44d8890f883820620ec58307() { return null; }
			public virtual object __n44d8890f883820620ec58307(TBoldElementTypeInfo ElementTypeInfo, int dummy) { return null; }
			public virtual object __n44d8890f883820620ec58307(TBoldObject OwningObject, TBoldMemberRTInfo MemberRTInfo, bool SetInitialValue) { return null; }
			public virtual object __n44d8890f883820620ec58307(TBoldDomainElement OwningElement, bool dummy) { return null; }
		}
	}
}
