using System;
using System.ComponentModel;
using System.Drawing;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.Subscription;

namespace Elrevia.Eco.Handles
{
	/// <summary>
	/// This handle is used for OCL expressions.
	/// </summary>
#if !ECO_COMPACT
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(OclPSHandle) , "Elrevia.Eco.Handles.OclPSHandle.bmp")]
#endif
	public class OclPSHandle : RootedHandle, IHasEditableExpression
	{
		string _Expression = "";

		#region OclHandle
		Elrevia.Eco.Services.IStaticContext IHasEditableExpression.StaticContext
		{
			get { return EffectiveRootStaticContext; }
		}
		#endregion

		protected override void DeriveAndSubscribe( ISubscriber valueChangeSubscriber, ISubscriber resubscribeSubscriber)
		{
		}

		protected override bool RefersToComponent(object Component)
		{
			bool found = base.RefersToComponent(Component);
			if (!found && Component != null)
				found = Component == Variables;
			return found;
		}

		protected sealed override UmlRt.IClassifier GetStaticUmlType()
		{
			if (EffectiveRootStaticContext.OclTypeService != null)
			{
				try
				{
					return EffectiveRootStaticContext.OclTypeService.ExpressionType(Expression, EffectiveRootStaticContext.StaticUmlType,false, EffectiveVariables());
				}
				catch
				{
                    // Assume the handle is unresolved and that's gonna be OK.
                    // The static type might not be known at design time. Instead pick up potential exceptions at execution time.
				}
			}
			return null;
		}

#if !ECO_COMPACT
		[Editor("Elrevia.Eco.Handles.Design.OclEditorWakeup, Elrevia.Eco.Handles.Design", typeof(System.Drawing.Design.UITypeEditor))]
#endif
		[LocalizableDescription("sPropertyExpression")]
		[LocalizableCategory("sCategoryOCL")]
		public string Expression
		{
			get { return _Expression; }
			set
			{
				if (value != _Expression)
				{
					_Expression = value;
					MarkSubscriptionOutOfDate();
				}
			}
		}

		/// <summary>
		/// Main method in the handle. Contains the logic for getting the result of the
		/// calculation.
		/// </summary>
		public void Execute()
		{
			IElement Start = EffectiveRootValue();

			try
			{
                Elrevia.Eco.Services.AbstractCondition cond = ((Elrevia.Eco.Services.IOclService)GetEcoService(typeof(Elrevia.Eco.Services.IOclService))).CreateRetrieveCondition(Start, EffectiveVariables(), Expression);
                InternalElement = ((Elrevia.Eco.Services.IPersistenceService)GetEcoService(typeof(Elrevia.Eco.Services.IPersistenceService))).GetAllWithCondition(cond);
				ElementChanged();
			}
			catch (Exception e)
			{
				throw e;
			}
		}
	}
}
