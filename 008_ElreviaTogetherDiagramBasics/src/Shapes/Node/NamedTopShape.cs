using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.DiagramBasics.Shapes.Node.Figure;
using Elrevia.Together.DiagramBasics.Shapes.Styles;
using Elrevia.Together.DiagramBasics.Shapes.Handle;
using Elrevia.Together.DiagramBasics.InplaceEditor;

namespace Elrevia.Together.DiagramBasics.Shapes.Node
{

    /// <summary>
    /// A shape for displaying elements representing top packages
    /// which display a name and offer in-place editing
    /// of their name and url properties.
    /// </summary>
    public class NamedTopShape : WellSizedTopShape 
	{
		private TextShape nameLabelShape;

		/// <summary>
		/// Default constructor.
		/// Creates a name label shape and sets up shape in place editing.
		/// </summary>
		public NamedTopShape()
		{
            nameLabelShape = new TextShape();
            nameLabelShape.Alignment = TextShape.CENTER_ALIGNMENT;
            nameLabelShape.Style = StyleFactory.Instance.createNameStyle();
            // The name label must be created before it is registered for in-place editing, so this
            // line has to follow its creation.
            IShapeInplace inPlace = new NameShapeInplace(NameLabelShape);
			addShapeInplace( inPlace );
		}
		/// <summary>Sets the shape values. The method accepts a string representing the property name and a string representing its value. Based on the property name, it assigns the property's value to the selected shape. It is advisable to use this method instead of the individual setters because this approach simplifies the process.</summary>
		///	<param name="propertyName">A string object which represents a property name.</param>
		/// <param name="propertyValue">A string object which represents a property value.</param>
        /// <returns>true if the property was found and set; false otherwise.</returns>
		public override bool setPropertyValue(System.String propertyName, System.String propertyValue)
		{
			switch (propertyName)
			{
				case Elrevia.Together.OpenAPI3.Diagram.Shape.PropertyNames.NAME:
					// A null value is passed straight to the label.
					NameLabelShape.Text = propertyValue;
					return true;
				case Elrevia.Together.OpenAPI3.Diagram.Shape.PropertyNames.URL:
					// A value that contains only whitespace counts as having no URL.
					if (propertyValue != null && propertyValue.Trim().Length > 0)
					{
						// This changes the foreground colour of the label's style object directly.
						NameLabelShape.Style.ForegroundColor = Color.Blue;
					}
					else
					{
						// Turns the blue link colour off again once the URL is cleared.
						NameLabelShape.Style.UseDefaultForeColor = true;
					}
					return true;
			}
			return base.setPropertyValue(propertyName, propertyValue);
		}
		/// <summary>Draws the shape's inner nodes (labels)</summary>
		protected override void paintChildren(IDiagramGraphics g) 
		{
			// In normal mode all children are painted; in tiny mode only the name label is
			// painted, and only when fixed non-scalable mode is off as well.
			if ((g.Mode & IShapePaintMode.MODE_TINY) == 0)
			{
				base.paintChildren(g);
			}
			else if ((g.Mode & IShapePaintMode.MODE_FIXED_NONSCALABLE) == 0)
			{
				Rectangle oldClip = g.GetClip();
				// The clip is narrowed to the viewport while the label is painted and restored
				// afterwards, so nothing painted later is affected.
				g.IntersectClip(ViewPort);

				if (ViewPort.IntersectsWith(NameLabelShape.PaintBox))
				{
					NameLabelShape.paint(g);
				}

				g.SetClip(oldClip);
			}
		}

		/// <value>The label where the name is displayed.</value>
		protected TextShape NameLabelShape 
		{
			get
			{
				return nameLabelShape;
			}
			set
			{
				nameLabelShape = value;
			}
		}
	}

	
}
