namespace Elrevia.Eco.Handles
{
	using System.ComponentModel;
	using System.Drawing;
	using Elrevia.Eco.ObjectRepresentation;

	/// <summary>
	/// The ReferenceHandle class is the Handle-equivalent to a reference in C#.
	/// </summary>
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(ReferenceHandle), "Elrevia.Eco.Handles.ReferenceHandle.bmp")]
	public class ReferenceHandle : RootHandle
	{				
		/// <summary>
		/// Associates an element to a ReferenceHandle.
		/// </summary>
		/// <include file="Doc/ReferenceHandle.xml" path="//member[@name='M:SetElement(IElement)']/*"/>
		/// <param name="value">IElement.</param>
		public void SetElement(IElement value)
		{
			// A new element is stored and ElementChanged raised only when it differs by reference;
			// passing the same element again does nothing.
			if(InternalElement == null || InternalElement != value)
			{
				InternalElement = value;
				ElementChanged();
			}
		}
	}
}
