using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Eco.Internal.BoldElements;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.Subscription;

namespace Elrevia.Eco.Internal.BoldDomainElement
{
	/// <summary>
	/// An element of the object space (the system, an object, a member), written from its callers: the element it
	/// belongs to, its subscribers, its persistence state in the state word, and the modification protocol
	/// (StartModify, PreChange, Changed, EndModify or FailModify) through which every change goes.
	/// </summary>
	public abstract class TBoldDomainElement : TBoldElement
	{
		internal TBoldDomainElement fOwningElement;
		internal Publisher fPublisher;

		protected TBoldDomainElement(TBoldDomainElement OwningElement, bool dummy)
		{
			fOwningElement = OwningElement;
		}

		protected TBoldDomainElement() { }

		public TBoldDomainElement OwningElement { get { return fOwningElement; } }

		public virtual TBoldElementTypeInfo GetBoldType() { return null; }
		public TBoldElementTypeInfo BoldType { get { return GetBoldType(); } }

		protected internal virtual TBoldSystem GetBoldSystem()
		{
			return fOwningElement != null ? fOwningElement.GetBoldSystem() : null;
		}

		public TBoldSystem BoldSystem { get { return GetBoldSystem(); } }

		protected internal virtual string GetDisplayName() { return Elrevia.Delphi.System.TObjectHelper.ClassType(this).InstanceType.Name; }
		public string DisplayName { get { return GetDisplayName(); } }

		public TBoldValuePersistenceState BoldPersistenceState
		{
			get { return (TBoldValuePersistenceState)GetInternalState(BoldElements.Unit.BoldPersistenceStateMask, BoldElements.Unit.BoldPSShift); }
			set { SetBoldPersistenceState(value); }
		}

		protected internal virtual void SetBoldPersistenceState(TBoldValuePersistenceState Value)
		{
			SetInternalState(BoldElements.Unit.BoldPersistenceStateMask, BoldElements.Unit.BoldPSShift, (uint)Value);
		}

		public virtual bool BoldDirty { get { return BoldPersistenceState == TBoldValuePersistenceState.bvpsModified; } }

		public virtual bool BoldPersistent { get { return false; } }

		/// <summary>The subscribers of the element, told of each change.</summary>
		public Publisher Publisher
		{
			get
			{
				if (fPublisher == null)
					fPublisher = new Publisher();
				return fPublisher;
			}
		}

		public void AddSubscription(ISubscriber Subscriber)
		{
			if (Subscriber != null)
				Publisher.AddSubscription(Subscriber);
		}

		/// <summary>Tells the subscribers that the element changed.</summary>
		public virtual void SendChanged()
		{
			if (fPublisher != null)
				fPublisher.Send(this, new ElementChangedEventArgs(this as IElement));
		}

		/// <summary>Whether the element may be read; a refusal records its reason.</summary>
		public virtual bool CanRead(object Subscriber) { return true; }

		/// <summary>Whether the element may be changed; a refusal records its reason.</summary>
		public virtual bool CanModify() { return true; }

		/// <summary>The first step of a change: false (with the reason recorded) when the change is refused.</summary>
		public virtual bool StartModify()
		{
			if (!Mutable)
			{
				Elrevia.Eco.Internal.BoldSystem.Unit.SetBoldLastFailureReason(new TBoldFailureReason(Elrevia.Eco.Internal.BORepresentationConst.Unit.sElementIsReadOnly, this));
				return false;
			}
			return CanModify();
		}

		public virtual void EndModify() { }

		public virtual void FailModify() { }

		static TBoldDomainElement()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		[CLSCompliant(false), ComVisible(false)]
		public class mj : TBoldElement.mi
		{
			public static mj bos;

			public mj()
			{
				FInstanceTypeHandle = typeof(TBoldDomainElement).TypeHandle;
				FClassParent = TBoldElement.mi.bor;
			}

			static mj()
			{
				bos = new mj();
				RuntimeHelpers.RunClassConstructor(typeof(TBoldDomainElement).TypeHandle);
			}
		}
	}
}
