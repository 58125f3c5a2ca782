using System;
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Actions;

namespace Elrevia.Together.EcoDiagram.Shapes
{
	/// <summary>
	/// Generated class that represents
	/// shape for class 'Interface'.
	/// </summary>
	public class InterfaceShape: Elrevia.Together.DiagramBasics.Shapes.Node.NamedStereoTopShape
	{/// Operations compartment of the shape
		private  ExpandableShape mOperationsCompartment;

		/// Properties compartment of the shape
		private  ExpandableShape mPropertiesCompartment;

		/// <summary>
		/// Unlike ClassShape, there are no separators or background colour, and the captions stay
		/// inside their compartments.
		/// </summary>
		public InterfaceShape()
		{
			add(StereotypeShape);
			add(NameLabelShape);
			mOperationsCompartment = new ExpandableShape();
			mOperationsCompartment.LabelShape.Style = Elrevia.Together.DiagramBasics.Shapes.Styles.StyleFactory.Instance.createCompartmentStyle();
			mOperationsCompartment.LabelShape.Text = "Operations";
			add(mOperationsCompartment);
			mPropertiesCompartment = new ExpandableShape();
			mPropertiesCompartment.LabelShape.Style = Elrevia.Together.DiagramBasics.Shapes.Styles.StyleFactory.Instance.createCompartmentStyle();
			mPropertiesCompartment.LabelShape.Text = "Properties";
			add(mPropertiesCompartment);
			// Containers are listed in compartment order: operations, then properties.
			ElementShapeContainers = new IShapeContainer[] { mOperationsCompartment.ContentShape, mPropertiesCompartment.ContentShape };
		}

		/// <summary>
		/// Appends a child shape. The shape is placed into corresponding ContainerNode.
		/// </summary>
		/// <param name="shape">the child shape to append</param>
		/// <param name="metaclass">to specify the subordinate shape</param>
		public override void addElementShape(IElementShape shape, String metaclass) {
			// Interfaces route "Property" children rather than attributes; other metaclasses are
			// not shown.
			switch (metaclass) {
				case "EcoOperation":
					mOperationsCompartment.addToContent(shape);
					break;
				case "Property":
					mPropertiesCompartment.addToContent(shape);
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
			switch (metaclass) {
				case "EcoOperation":
					mOperationsCompartment.removeFromContent(shape);
					break;
				case "Property":
					mPropertiesCompartment.removeFromContent(shape);
					break;
				default:
					break;
			}
			return;
		}
	}
}
