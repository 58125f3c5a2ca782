/*
 * Draws inheritance links with a triangle pointer at the end. No other link property is set here,
 * and the element's properties are not read.
 */
using Elrevia.Together.DiagramBasics.Viewmap;
using Elrevia.Together.DiagramBasics.Viewmap.Link;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
namespace Elrevia.Together.EcoDiagram.Viewmap {

public class InheritanceLinkViewmap : LinkViewmap {

    public InheritanceLinkViewmap() {}

    protected override void updateCustomProperties(IElementShape shape, IDiagramElement diagel, bool modelChanged) {
        shape.setPropertyValue("linkprops_end_arrow" , "pointer_triangle");
    }


}
}
