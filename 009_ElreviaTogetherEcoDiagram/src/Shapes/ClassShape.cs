using System;
using System.Drawing;

using Elrevia.Together.DiagramBasics.Shapes;
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Actions;

namespace Elrevia.Together.EcoDiagram.Shapes
{
	/// <summary>
	/// Expandable compartment with a caption.
	/// </summary>
	public class CompartmentShape : ExpandableShape
	{
		private string mName;

		/// <summary>
		/// Sets the caption text and keeps the name.
		/// </summary>
		public CompartmentShape(string name)
		{
			LabelShape.Text = name;
			mName = name;
		}
	}

	/// <summary>
	/// Generated class that represents
	/// shape for class 'EcoClass'.
	/// </summary>
	public class ClassShape: Elrevia.Together.DiagramBasics.Shapes.Node.NamedStereoTopShape
	{/// Operations compartment of the shape
	    private  ExpandableShape mOperationsCompartment;
	
	    /// Attributes compartment of the shape
	    private  ExpandableShape mAttributesCompartment;
	

		public ClassShape()
		{
            // Children are added in drawing order, top to bottom: stereotype, name, separator,
            // attributes, separator, operations.
            add(StereotypeShape);
			add(NameLabelShape);
			((Shape)this).Style.BackgroundColor = Color.LightYellow;
            LineSeparatorShape separatorShape = new LineSeparatorShape();
            ((Shape)separatorShape).Style.NeedDrawBorder = true;
			add(separatorShape);
			
			this.mAttributesCompartment = new CompartmentShape("Attributes");
			// The caption label is taken out of the compartment's own shapes, then styled and
			// given a minimum size of 50 by 18.
			mAttributesCompartment.Shapes.Remove(mAttributesCompartment.LabelShape);
			mAttributesCompartment.LabelShape.setMinimumSize(new Size(50, 18));

            ((Shape)mAttributesCompartment.LabelShape).Style = Elrevia.Together.DiagramBasics.Shapes.Styles.StyleFactory.Instance.createCompartmentStyle();
            mAttributesCompartment.LabelShape.Text = "Attributes";
			add(mAttributesCompartment);
            separatorShape = new LineSeparatorShape();
			add(separatorShape);

			this.mOperationsCompartment = new CompartmentShape("Operations");
			mOperationsCompartment.Shapes.Remove(mOperationsCompartment.LabelShape);
            ((Shape)mOperationsCompartment.LabelShape).Style = Elrevia.Together.DiagramBasics.Shapes.Styles.StyleFactory.Instance.createCompartmentStyle();
            mOperationsCompartment.LabelShape.setMinimumSize(new Size(50, 18));
            mOperationsCompartment.LabelShape.Text = "Operations";
			add(mOperationsCompartment);

			// Container order matches the compartments on the shape: attributes first, then
			// operations.
			ElementShapeContainers = new IShapeContainer[] { mAttributesCompartment.ContentShape, mOperationsCompartment.ContentShape };
		}

		/// <summary>
		/// Appends a child shape. The shape is placed into corresponding ContainerNode.
		/// </summary>
		/// <param name="shape">the child shape to append</param>
		/// <param name="metaclass">to specify the subordinate shape</param>
		public override void addElementShape(IElementShape shape, String metaclass) {
			// Only attributes and operations are placed. Other metaclasses, including the nested
			// EcoClass that ClassData allows, are ignored.
			switch (metaclass) {
				case "EcoAttribute":
					mAttributesCompartment.addToContent(shape);
					break;
				case "EcoOperation":
					mOperationsCompartment.addToContent(shape);
					break;
				default:
					break;
			}
			return;
		}

		/// <summary>
		/// Removes child shape.
		/// </summary>
		/// <param name="shape">the child shape to remove</param>
		/// <param name="metaclass">to specify the subordinate shape</param>
		public override void removeElementShape(IElementShape shape, String metaclass) {
			// Removal uses the same routing, so a shape must be removed under the metaclass it was
			// added with.
			switch (metaclass) {
				case "EcoAttribute":
					mAttributesCompartment.removeFromContent(shape);
					break;
				case "EcoOperation":
					mOperationsCompartment.removeFromContent(shape);
					break;
				default:
					break;
			}
			return;
		}

	    /// <summary>
	    /// Shows the name in italics while the class is abstract.
	    /// </summary>
	    internal void setAbstract(bool isAbstract) {
		    ((Shape)NameLabelShape).Style.updateStyle(FontStyle.Italic, isAbstract);
	    }

	    /// <summary>
	    /// Shows the name struck out while the element is marked as deleted.
	    /// </summary>
	    internal void MarkDeleted(bool deleted) {
		    ((Shape)NameLabelShape).Style.updateStyle(FontStyle.Strikeout, deleted);
	    }
	}
}
