using System;
using Elrevia.Eco.UmlRt;

using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.Internal.BoldElements;
using Elrevia.Eco.Internal.BoldDomainElement;
using Elrevia.Eco.Internal.BoldBase;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BORepresentationConst;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Delphi;
using Elrevia.Delphi.System;

namespace Elrevia.Eco.Internal.BoldSystem
{
	/// <summary>
	/// Controller for a standalone object reference. It keeps the target as a locator rather than
	/// the object itself.
	/// </summary>
	public class TBoldObjectReferenceController : TBoldAbstractObjectReferenceController, IDisposable
	{
		#region Fields
		internal TBoldObjectLocator fLocator;
		protected internal bool Disposed_;
		#endregion

		#region Methods
		protected internal override TBoldMember_Proxy GetProxyObject(TBoldDomainElementProxyMode Mode)
		{
			return new TBoldObjectReference_Proxy(OwningReference, Mode);
		}

		public TBoldObjectReferenceController(TBoldObjectReference Owner) : base(Owner)
		{
		}


		/// <summary>
		/// Only sets the flag, and repeated calls are harmless. No other resource is released.
		/// </summary>
		public virtual void Dispose()
		{
			if (!(Disposed_))
			{
				Disposed_ = true;
			};
		}

		/// <summary>
		/// Requires an owning reference, because the locator is resolved through that reference's
		/// system. Without one, an EcoException is thrown.
		/// </summary>
		public void SetContentFromId(TBoldObjectId Id)
		{
			if (OwningReference != null)
				fLocator = OwningReference.BoldSystem.get_EnsuredLocatorByID(Id);
			else
				throw new EcoException(Elrevia.Eco.Internal.BORepresentationConst.Unit.sObjectReferenceMustBePartofObject);
		}

		public override TBoldObjectLocator GetLocator()
		{
			return fLocator;
		}

		/// <summary>
		/// Unlike SetContentFromId, this goes through the StartModify/Changed/EndModify cycle, so
		/// the change is checked and subscribers are notified. A refused StartModify raises before
		/// anything is changed.
		/// </summary>
		public override void SetLocator(TBoldObjectLocator NewLocator)
		{
			if (!(StartModify()))
				Unit.BoldRaiseLastFailure(OwningReference, "SetLocator", "");
			fLocator = NewLocator;
			Changed();
			EndModify();
		}

		public override void MakeDbCurrent()
		{
			throw new EBoldInternal("%s.MakeDBcurrent: This is only possible for link-controllers", new object[]{TObjectHelper.ClassName(TObjectHelper.ClassType(this))}, default(afv));
		}

		#endregion


		static TBoldObjectReferenceController()
		 { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
    }

	/// <summary>
	/// Persistence proxy for an object reference. It has no ordering, so the order number is always
	/// reported as -1.
	/// </summary>
	internal class TBoldObjectReference_Proxy : TBoldMember_Proxy
	{

		#region Methods
		public override Object get_BoxedContent()
		{
			TBoldObjectId LVar0;

			if (((TBoldObjectReferenceController) ProxedController).fLocator != null)
				LVar0 = ((TBoldObjectReferenceController) ProxedController).fLocator.BoldObjectID;
			else
				LVar0 = null;
			return new TBoldIdContents(LVar0, -1);
		}

		public override void set_BoxedContent(Object Value)
		{
			if (!(ProxedController is TBoldObjectReferenceController))
				Unit.EAssertFailure("Assertion failure");
			// Only the contents mode can write. That write goes straight to SetContentFromId,
			// which bypasses the modify and notify cycle.
			if (base.Mode == TBoldDomainElementProxyMode.bdepContents)
				((TBoldObjectReferenceController) ProxedController).SetContentFromId(((TBoldIdContents) Value).Id);
			else
				UnsupportedMode(base.Mode, "AssignContentValue");
		}

		public override Type get_BoxedType()
		{
			return typeof(TBoldIdContents);
		}

		public TBoldObjectReference_Proxy(TBoldDomainElement ProxedElement, TBoldDomainElementProxyMode Mode) : base(ProxedElement, Mode)
		{
		}
		#endregion


		static TBoldObjectReference_Proxy()
		 { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
    }
}
