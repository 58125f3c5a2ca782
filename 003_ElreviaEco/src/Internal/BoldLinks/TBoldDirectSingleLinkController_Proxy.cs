/*
 * Reads and writes a direct single link controller's content as a boxed TBoldIdContents pair of
 * object id and order number. Reading takes the id from the controller's avw when it is set and
 * always takes OrderNo from the controller. Writing passes the id and then the order number to the
 * controller in four modes, and sends every other mode to UnsupportedMode. AssignContentValue
 * reuses the writer and then, in contents and undo modes, updates HasOldValues on the proxied
 * reference.
 */
using System;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Eco.UmlRt;

using Elrevia.Eco.Internal.BoldBase;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.Internal.BoldElements;
using Elrevia.Eco.Internal.BoldPortTemp;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.PersistenceConst;
using Elrevia.Eco.Internal.BoldDomainElement;
using Elrevia.Eco.Internal.BORepresentationConst;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Eco.Internal.BoldSystemRT;

namespace Elrevia.Eco.Internal.BoldLinks
{
	internal class TBoldDirectSingleLinkController_Proxy : TBoldMember_Proxy
	{

		#region Properties
		/// <summary>
		/// Casts ProxedController again on every access, so it fails if the proxied controller is
		/// of another type.
		/// </summary>
		protected internal TBoldDirectSingleLinkController DirectSingleLInkController
		{
			get
			{
				return GetDirectSingleLinkController();
			}
		}
		#endregion

		#region Methods
		public override System.Object get_BoxedContent()
		{
			TBoldObjectId LVar0;

			// With no avw the id is null, but the order number is still read from the controller.
			if (DirectSingleLInkController.avw != null)
				LVar0 = DirectSingleLInkController.avw.BoldObjectID;
			else
				LVar0 = null;
			return new TBoldIdContents(LVar0, DirectSingleLInkController.OrderNo);
		}

		public override void set_BoxedContent(System.Object Value)
		{
			TBoldIdContents Temp;

			// The cast throws unless Value is a TBoldIdContents, and each of the four handled
			// modes then reads both of its fields.
			Temp = (TBoldIdContents) Value;
			switch (base.Mode)
			{
				case TBoldDomainElementProxyMode.bdepContents:
				case TBoldDomainElementProxyMode.bdepCurrentDB_Read:
				case TBoldDomainElementProxyMode.bdepStringifiedContent:
				case TBoldDomainElementProxyMode.bdepDiffContents:
				{
					// The id goes in before the order number, and both calls receive the current
					// mode.
					DirectSingleLInkController.SetFromId(Temp.Id, base.Mode);
					DirectSingleLInkController.SetOrderNo(Temp.OrderNo, base.Mode);
				}
				break;

				default:
				{
					// Any mode outside the four above goes to UnsupportedMode under the name
					// SetFromId.
					UnsupportedMode(base.Mode, "SetFromId");
				}
				break;
			}
		}

		public override Type get_BoxedType()
		{
			return typeof(TBoldIdContents);
		}

		public TBoldDirectSingleLinkController_Proxy(TBoldDomainElement ProxedElement, TBoldDomainElementProxyMode Mode) : base(ProxedElement, Mode)
		{
		}
		internal TBoldDirectSingleLinkController GetDirectSingleLinkController()
		{
			TBoldDirectSingleLinkController Result;

			Result = (TBoldDirectSingleLinkController) base.ProxedController;
			return Result;
		}

		protected internal override void AssignContentValue(IBoldValue Source)
		{
			TBoldObjectReference Reference;

			// The writer runs first in every mode, so its own mode check applies before the switch
			// below.
			set_BoxedContent(Source.BoxedContent);
			switch (base.Mode)
			{
				case TBoldDomainElementProxyMode.bdepContents:
				case TBoldDomainElementProxyMode.bdepUnDo:
				{
					Reference = (TBoldObjectReference) ProxedMember;
					// For example, a source in state bvpsInvalid with a non-null id gives true,
					// while a null id or any other state gives false.
					Reference.HasOldValues = ((Source.BoldPersistenceState == TBoldValuePersistenceState.bvpsInvalid) && (((TBoldIdContents) Source.BoxedContent).Id != null));
				}
				break;
			};
		}

		#endregion

		static TBoldDirectSingleLinkController_Proxy()
		 { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
    }
}
