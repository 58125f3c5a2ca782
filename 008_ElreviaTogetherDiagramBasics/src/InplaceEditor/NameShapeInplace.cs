using System;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.DiagramBasics.Shapes.Node;
namespace Elrevia.Together.DiagramBasics.InplaceEditor
{
	public class NameShapeInplace: PropertyShapeInplace
	{
		/// <summary>
		/// Create a new NameShapeInplace object.
		/// </summary>
		public NameShapeInplace(NodeShape shape) : base (shape, "$name")
		{
		}

		/// <summary>
		/// Handle the end of the inplace interaction. Overridden from PropertyShapeInplace.
		/// If shape has an alias property, store the new value in the alias property.
		/// </summary>
		public override void OnEditFinished(String newValue)
		{
			String oldValue = Text;
			// A null or empty old value always writes back, even when the new value equals it.
			// Otherwise an unchanged value writes nothing.
			if (oldValue == null || oldValue.Length == 0 || !oldValue.Equals(newValue))
			{
				// The edited text came from Text, so it is stored in the same property it was read
				// from: the alias when it is non-empty, else $name.
				PropertyMap map = (PropertyMap)Reference.getEntity();
				String alias = map.getPropertyValue("Alias");
				if (alias != null && alias.Length > 0)
					InplaceUtils.setPropertyValue(Reference.getEntity(), "Alias", newValue);
				else
					InplaceUtils.setPropertyValue(Reference.getEntity(), "$name", newValue);
			}
		}

        
		/// <summary>
		/// return the value of the name sprop of the reference entity.
		/// </summary>
		public override string Text 
		{ 
			get
			{
				// A non-empty alias takes precedence. An empty or null alias falls back to $name.
				PropertyMap map = (PropertyMap)Reference.getEntity();
				String alias = map.getPropertyValue("Alias");
				if (alias != null && alias.Length > 0)
					return alias;
				else
					return map.getPropertyValue("$name");
			}
		}
	}
}
