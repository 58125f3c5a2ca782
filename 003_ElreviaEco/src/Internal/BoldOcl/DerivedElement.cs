/*
 * Wraps an expression and the element it is evaluated on as an IElement whose members pass through
 * to the value a fresh evaluation gives. Reading members evaluate with no subscribers, while
 * SubscribeToValue hands the given subscriber to both subscriber slots so it hears of changes to
 * that value.
 */
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.Subscription;
using Elrevia.Eco.UmlRt;

namespace Elrevia.Eco.Internal.BoldOcl
{
	/// <summary>
	/// The element TBoldOcl.GetDerivedElement gives: an expression evaluated live on its root. Each use evaluates the
	/// expression again, so the element always shows the current value; it cannot be written.
	/// </summary>
	internal class DerivedElement : IElement
	{
		readonly IElement root;
		readonly TBoldOcl ocl;
		readonly string expression;

		public DerivedElement(IElement root, TBoldOcl ocl, string expression)
		{
			this.root = root;
			this.ocl = ocl;
			this.expression = expression;
		}

		/// <summary>
		/// Null subscribers keep plain reads from registering interest; each member below calls
		/// this again.
		/// </summary>
		IElement Value => ocl.EvaluateAndSubscribe(root, expression, null, null);

		public ContentType ContentType => Value.ContentType;
		public bool Mutable => false;
		public bool ReadOnly => true;
		public bool IsProperty => false;
		/// <summary>
		/// The type comes from analysing the expression against the root's type, so no evaluation
		/// runs.
		/// </summary>
		public IClassifier UmlType => ocl.ExpressionType(expression, root?.UmlType, true);
		public object AsObject { get => Value?.AsObject; set => throw new Elrevia.Eco.Internal.BoldDefs.EBoldInternal("A derived element is read-only"); }
		public IElementCollection GetAsCollection() => Value?.GetAsCollection();
		public IElement CloneValue(bool readOnly) => Value?.CloneValue(readOnly);
		/// <summary>
		/// With no value, this equals only a null element.
		/// </summary>
		public bool IsEqual(IElement element) => Value != null ? Value.IsEqual(element) : element == null;
		/// <summary>
		/// Goes through the AsObject setter, so it throws like a direct write.
		/// </summary>
		public void Assign(IElement element) => AsObject = element;
		public IElement ConvertTo(IClassifier classifier) => Value?.ConvertTo(classifier);
		public object ConvertToObject(IClassifier classifier) => Value?.ConvertToObject(classifier);
		public void SubscribeToValue(ISubscriber subscriber) => ocl.EvaluateAndSubscribe(root, expression, subscriber, subscriber);
	}
}
