namespace Elrevia.Eco.Handles
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Elrevia.Eco.UmlRt;
	using Elrevia.Eco.Subscription;
	using Elrevia.Eco.ObjectRepresentation;

	/// <summary>
	/// A handle whose element is the current row of its root handle's list as a control's binding context keeps it
	/// (the row selected in a grid bound to the root handle).
	/// </summary>
	[ToolboxItem(true)]
	[Designer("Elrevia.Eco.Handles.Design.CurrencyManagerHandleDesigner, Elrevia.Eco.Handles.Design", typeof(System.ComponentModel.Design.IDesigner))]
	public class CurrencyManagerHandle : RootedHandle
	{
		Control bindingContext;
		CurrencyManager currencyManager;

		/// <summary>The control whose binding context holds the position in the root handle's list.</summary>
		[LocalizableCategory("sCategoryOCL")]
		public Control BindingContext
		{
			get { return bindingContext; }
			set
			{
				if (value != bindingContext)
				{
					bindingContext = value;
					MarkSubscriptionOutOfDate();
				}
			}
		}

		void PositionChanged(object sender, EventArgs e)
		{
			MarkSubscriptionOutOfDate();
		}

		protected override void DeriveAndSubscribe(ISubscriber valueChangeSubscriber, ISubscriber resubscribeSubscriber)
		{
			if (currencyManager != null)
				currencyManager.PositionChanged -= PositionChanged;
			currencyManager = null;
			InternalElement = null;
			if (Active && bindingContext != null)
			{
				currencyManager = (CurrencyManager)bindingContext.BindingContext[RootHandle];
				currencyManager.PositionChanged += PositionChanged;
				if (currencyManager.Position >= 0 && currencyManager.Position < currencyManager.Count)
					InternalElement = (IElement)currencyManager.Current;
			}
		}

		protected override bool RefersToComponent(object Component)
		{
			return base.RefersToComponent(Component) || (Component != null && Component == bindingContext);
		}

		/// <summary>The type of the root's rows.</summary>
		protected override IClassifier GetStaticUmlType()
		{
			IClassifier type = EffectiveRootStaticContext.StaticUmlType;
			return type is ICollectionType ? ((ICollectionType)type).ElementType : type;
		}
	}
}
