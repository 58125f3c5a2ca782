namespace Elrevia.Eco.Handles
{
	using System;
	using System.Windows.Forms;
	using Elrevia.Eco.Support.Deriver;
	using Elrevia.Eco.ObjectRepresentation;

	/// <summary>
	/// Base class for rendered items.
	/// </summary>
	public abstract class RenderedItem : AbstractDeriver, IDisplayable
	{
		/// <summary>
		/// Root element for a RenderedItem. 
		/// </summary>
		private IElement root;
		
		/// <summary>
		/// Constructor for the RenderedItem class.    
		/// </summary>
		/// <param name="root"></param>
		protected RenderedItem(IElement root) 
		{
			// The root may be null; ToString handles that case.
			this.root = root;
		}
		
		/// <summary>
		/// Root element of the rendered item.
		/// </summary>
		public IElement Root 
		{
			get 
			{
				return root;
			}
		}
    
		/// <summary>
		/// ToString method.
		/// </summary>
		public override String ToString()
		{
			// Without a root element, fall back to the default type name instead of failing.
			if (Root == null)
			{
				return base.ToString();
			}
			// The displayed text is the root element's object text, so the list shows the model
			// element rather than this wrapper.
			return Root.AsObject.ToString();
		}

		/// <summary>
		/// See <see cref="IDisplayable.Display"/>
		/// </summary>
		public abstract void Display();
	}
}
