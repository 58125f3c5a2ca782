using Elrevia.Together.OpenAPI3.Diagram.Shape;

using Elrevia.Together.DiagramBasics.Shapes.Styles;
using Elrevia.Together.DiagramBasics.InplaceEditor;

namespace Elrevia.Together.DiagramBasics.Shapes.Node
{
    /// <summary>
    /// A shape for displaying elements representing top packages which
    /// have a stereotype to be displayed and offer in-place editing of name
    /// stereotype and url.
    /// </summary>
    public class NamedStereoTopShape : NamedTopShape 
	{
		private TextShape stereotypeShape;

		/// <summary>Default constructor. Creates a stereotype label shape and sets up shape in place editing.</summary>
		public NamedStereoTopShape()
		{
			StereotypeShape = new TextShape();
			StereotypeShape.Style = StyleFactory.Instance.createStereotypeStyle();
			StereotypeShape.Alignment = TextShape.CENTER_ALIGNMENT;

            // Edits made in place are written back through the STEREOTYPE property name.
            IShapeInplace inPlace = new PropertyShapeInplace(StereotypeShape, ShapeInplaceEditTypes.TEXT_FIELD, PropertyNames.STEREOTYPE);
            addShapeInplace(inPlace);
		}

		/// <summary>Sets the (UI) shape values. The method accepts a string representing the property name and a string representing its value. Based on the property name, it assigns the property's value to the selected shape. It is advisable to use this method instead the individual functions because this approach simplifies the work process.</summary>
		/// <param name="propertyName">A string object which represents a property name.</param>
		/// <param name="propertyValue">A string object which represents a property value.</param>
        /// <returns>true if the property was found and set; false otherwise.</returns>
		public override bool setPropertyValue(System.String propertyName, System.String propertyValue)
		{
			switch (propertyName)
			{
				case Elrevia.Together.OpenAPI3.Diagram.Shape.PropertyNames.NAME:
					// This duplicates the base NAME case and does not change the URL colour.
					NameLabelShape.Text = propertyValue;
					return true;
				case Elrevia.Together.OpenAPI3.Diagram.Shape.PropertyNames.STEREOTYPE:
					// Null, empty or the literal "<<undefined>>" clears the label.
					if (propertyValue != null && propertyValue.Length > 0 && !propertyValue.Equals("<<undefined>>"))
					{
						// Brackets are added only when neither end has them; for example "entity"
						// becomes "<<entity>>", while a value with only one bracket is shown
						// unchanged.
						if (!propertyValue.StartsWith("<<") && !propertyValue.EndsWith(">>"))
						{
							StereotypeShape.Text = "<<" + propertyValue +">>";
						}
						else
						{
							StereotypeShape.Text = propertyValue;
						}
					}
					else
					{
						StereotypeShape.Text = "";
					}
					return true;
			}
			return base.setPropertyValue(propertyName, propertyValue);
		}

		/// <value>The label where the stereotype is displayed.</value>
		protected TextShape StereotypeShape 
		{
			get
			{
				return stereotypeShape;
			}
			set 
			{
				stereotypeShape = value;
			}
		}
	}
}
