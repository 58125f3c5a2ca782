using Elrevia.Eco.Internal.BoldElements;
using Elrevia.Eco.Internal.BoldSystemRT;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.UmlRt;

namespace Elrevia.Eco.Internal.BoldSystem
{
	/// <summary>
	/// A member list seen as a collection of elements, as the variable factory hands it out (and OCL fills it): an
	/// element added is the member itself, or the member behind a property.
	/// </summary>
	public partial class TBoldMemberList : IElementCollection
	{
		static TBoldElement ElementOf(IElement value) =>
			value as TBoldElement ?? (value as IInternalElementAccess)?.GetInternalElement();

		void IElementCollection.Add(IElement value) => Add(ElementOf(value));
		bool IElementCollection.Contains(IElement value) => Includes(ElementOf(value));
		int IElementCollection.IndexOf(IElement value) => IndexOf(ElementOf(value));
		void IElementCollection.Insert(int index, IElement value) => Insert(index, ElementOf(value));
		void IElementCollection.Remove(IElement value) => Remove(ElementOf(value));
		void IElementCollection.RemoveAt(int index) => RemoveAt(index);
		IElement IElementCollection.this[int index] { get => GetElement(index) as IElement; set => SetElement(index, ElementOf(value)); }
		ICollectionType IElementCollection.UmlCollectionType => BoldType as TBoldListTypeInfo;
		int IElementCollection.Count => Count;
		ContentType IElement.ContentType => get_ContentType();
		/// <summary>The list is its own collection, as an object list is (the handles list a member list's elements).</summary>
		public override IElementCollection GetAsCollection() => this;
	}
}
