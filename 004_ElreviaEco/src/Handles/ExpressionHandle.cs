using System;
using System.ComponentModel;
using System.Drawing.Design;

using Elrevia.Eco.Expr;
using Elrevia.Eco.UmlRt;
using Elrevia.Eco.Services;
using Elrevia.Eco.Subscription;
using Elrevia.Eco.RuntimeSupport;

namespace Elrevia.Eco.Handles
{
  [ToolboxItem(true)]
  [System.Drawing.ToolboxBitmap(typeof(ExpressionHandle), "Elrevia.Eco.Handles.ExpressionHandle.bmp")]
	public class ExpressionHandle : RootedHandle, IHasEditableExpression
	{
		#region IHasEditableExpression
		/// <summary>
		/// The context in which the expression's resolution can take place.
		/// </summary>
		IStaticContext  IHasEditableExpression.StaticContext
		{
			get
			{
				return EffectiveRootStaticContext;
			}
		}
		#endregion

		protected override void DeriveAndSubscribe(ISubscriber valueChangeSubscriber, ISubscriber resubscribeSubscriber)
		{
			// An inactive handle holds no element and subscribes to nothing.
			if (Active)
      {
        try
        {
          // The expression is evaluated against the effective root value, typed by the root's
          // static context, so runtime evaluation and design-time typing use the same context.
          InternalElement = ((IOclService)GetEcoService(typeof(IOclService))).EvaluateAndSubscribe(
            EffectiveRootValue(), EffectiveRootStaticContext.StaticUmlType, EffectiveVariables(),
            Expression, valueChangeSubscriber, resubscribeSubscriber);
        }
        catch (Exception err)
        {
          throw err;
        }
      }
			else
				InternalElement = null;
		}

		protected override bool	RefersToComponent(object Component)
		{
			bool	myReturnValue = base.RefersToComponent(Component);

			// Besides what the base class refers to, the handle also depends on its Variables
			// component.
			if	(!myReturnValue && Component != null)
			{
				myReturnValue = Component == Variables;
			}
			return myReturnValue;
		}
		/// <summary>
		/// The type that the value of this handle will have, given static knowledge. 
		/// This type may be more general than the actual value defined dynamically.
		/// May return null, implying an unknown type.
		/// </summary>
		/// <returns>The type will be an OCL type expression evaluated in the same static context as for a runtime expression evaluation.</returns>
		sealed protected override IClassifier GetStaticUmlType()
		{
			// Without a type service the static type is unknown, so null is returned; any failure
			// while typing the expression, such as a parse error, is also reported as null rather
			// than thrown.
			if	(EffectiveRootStaticContext.OclTypeService != null)
			{
				try
				{
					return EffectiveRootStaticContext.OclTypeService.ExpressionType(Expression, 
						EffectiveRootStaticContext.StaticUmlType, false, EffectiveVariables());
				}
				catch{}
			}
			return null;
		}
		[LocalizableCategory("sCategoryOCL")]
    [Editor("Elrevia.Eco.Handles.Design.OclEditorWakeup, Elrevia.Eco.Handles.Design", typeof(System.Drawing.Design.UITypeEditor))]
    [LocalizableDescription("sPropertyExpression")]
		public string	Expression
		{
			get { return myExpression; }
			set
			{
				// The equality check keeps an unchanged assignment from discarding the current
				// subscription and forcing a re-evaluation.
				if	(value != myExpression)
				{
					myExpression = value;
					MarkSubscriptionOutOfDate();
				}
			}
		}
		/// <summary>
		/// Starts empty rather than null so the comparison in the setter and evaluation always see
		/// a string.
		/// </summary>
		string	myExpression = "";
	}

}
