using System;

using Elrevia.Together.DiagramBasics.Shapes;
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Shapes.Node.Figure;
using Elrevia.Together.OpenAPI3.Actions;

namespace Elrevia.Together.EcoDiagram.Shapes
{
    /// <summary>
    /// Generated class that represents
    /// shape for class 'EcoPackage'.
    /// </summary>
    public class PackageShape : Elrevia.Together.DiagramBasics.Shapes.Node.NamedStereoTopShape
    {/// Packages compartment of the shape
        private ExpandableShape mOperationsCompartment;

        /// Classes compartment of the shape
        private ExpandableShape mPropertiesCompartment;

        public PackageShape()
        {
            // The tab figure gives the folder outline used for packages.
            GeomFigure = new TabFigure();
            ((Shape)this).Style.BackgroundColor = System.Drawing.Color.LightYellow;
            add(StereotypeShape);
            add(NameLabelShape);
            // mOperationsCompartment is captioned Packages and receives EcoPackage children;
            // mPropertiesCompartment is captioned Classes and receives EcoClass children.
            mOperationsCompartment = new ExpandableShape();
            mOperationsCompartment.LabelShape.Style = Elrevia.Together.DiagramBasics.Shapes.Styles.StyleFactory.Instance.createCompartmentStyle();
            mOperationsCompartment.LabelShape.Text = "Packages";
            add(mOperationsCompartment);
            mPropertiesCompartment = new ExpandableShape();
            mPropertiesCompartment.LabelShape.Style = Elrevia.Together.DiagramBasics.Shapes.Styles.StyleFactory.Instance.createCompartmentStyle();
            mPropertiesCompartment.LabelShape.Text = "Classes";
            add(mPropertiesCompartment);
            // Container order is classes then packages, the reverse of the order in which the
            // compartments are added.
            ElementShapeContainers = new IShapeContainer[] { mPropertiesCompartment.ContentShape, mOperationsCompartment.ContentShape };
        }

        /// <summary>
        /// Appends a child shape. The shape is placed into corresponding ContainerNode.
        /// </summary>
        /// <param name="shape">the child shape to append</param>
        /// <param name="metaclass">to specify the subordinate shape</param>
        public override void addElementShape(IElementShape shape, String metaclass)
        {
            // Other metaclasses, such as Package, go into no compartment.
            switch (metaclass)
            {
                case "EcoPackage":
                    mOperationsCompartment.addToContent(shape);
                    break;
                case "EcoClass":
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
        public override void removeElementShape(IElementShape shape, String metaclass)
        {
            switch (metaclass)
            {
                case "EcoPackage":
                    mOperationsCompartment.removeFromContent(shape);
                    break;
                case "EcoClass":
                    mPropertiesCompartment.removeFromContent(shape);
                    break;
                default:
                    break;
            }
            return;
        }
    }
}
