/*
 * Styles implementation links the same way on each update: a teal dashed line with a triangle at
 * the end. Element properties and the modelChanged flag play no part.
 */
using Elrevia.Together.DiagramBasics.Viewmap;
using Elrevia.Together.DiagramBasics.Viewmap.Link;
using Elrevia.Together.EcoDiagram.Shapes;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;
using System.Drawing;

namespace Elrevia.Together.EcoDiagram.Viewmap {

public class ImplementationLinkViewmap : LinkViewmap {

    public ImplementationLinkViewmap() {}

    protected override void updateCustomProperties(IElementShape shape, IDiagramElement diagel, bool modelChanged) {

        shape.setPropertyValue("linkprops_linecolor" , Color.Teal.Name);
        shape.setPropertyValue("linkprops_linestyle" , "linestyle_dashed");
        shape.setPropertyValue("linkprops_end_arrow" , "pointer_triangle");
    }
}
}
