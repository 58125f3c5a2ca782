using System;
using Elrevia.Eco.Internal.BoldDomainElement;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldObjectListControllers;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.Subscription;
using Elrevia.Eco.UmlRt;

namespace Elrevia.Eco.Internal.BoldObjectListControllers
{
	// unit BoldObjectListControllers

	public class TBoldObjectDeletedAdapter : SubscriberAdapterBase
	{
		/// <summary>
		/// Forwards a deletion event to the list controller with the deleted element as the object.
		/// </summary>
		protected override void DoReceive(object sender, EventArgs e)
		{
			((TBoldObjectListController)(object)base.ActualSubscriber).ObjectDeleted(((ElementChangedEventArgs)e).Element as IObject);
		}
		public TBoldObjectDeletedAdapter(object subscriber) : base (subscriber) { }
	}

	public class TBoldObjectList_Proxy : TBoldMember_Proxy
	{
		public override object get_BoxedContent()
		{
			// The content is handed over as a list of object ids, taken in the controller's
			// locator order, rather than as the locators themselves.
			TBoldObjectIdList idList = new TBoldObjectIdList();
			for (int i = 0; i < GetObjectListController().Count; i++)
				idList.Add(GetObjectListController().LocatorList[i].BoldObjectID);
			return new TBoldIdListContents(idList);
		}
		public override void set_BoxedContent(object Value)
		{
			// Content can only be set in normal mode; other modes raise an internal error through
			// UnsupportedMode.
			if (Mode == TBoldDomainElementProxyMode.pmNormal) ObjectListController.SetContentFromIdList(((TBoldIdListContents)Value).List); else UnsupportedMode(Mode, "AssignContentValue");
		}
		public override System.Type get_BoxedType()
		{
			return typeof(TBoldIdListContents);
		}
		internal TBoldObjectListController GetObjectListController()
		{
			return ProxedController as TBoldObjectListController;
		}
		protected internal TBoldObjectListController ObjectListController
		{
			get
			{
				return GetObjectListController();
			}
		}
		public TBoldObjectList_Proxy(TBoldDomainElement ProxedElement, TBoldDomainElementProxyMode Mode) : base (ProxedElement, Mode) { }
	}
}
