/*
 * Supplies the shape for a diagram link, reusing the link's existing shape when there is one and
 * otherwise building one between the source and destination shapes.
 */
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Diagrams;
using Elrevia.Together.DiagramBasics.Shapes.Link;

namespace Elrevia.Together.DiagramBasics.Viewmap {
    public abstract class LinkViewmap: BaseViewmap {
        protected override IElementShape createShape(IDiagramElement diagel) {
            IElementLinkShape linkShape=null;
            // An element that is not a link yields null, and the base viewmap then skips all
            // styling.
            IDiagramLink link=diagel as IDiagramLink;
            if (link!=null){
                linkShape=link.LinkShape;
                if (linkShape==null){
                    linkShape=new LinkShape((IShape)link.Source.Shape,
                                            (IShape)link.Destination.Shape);
                } else{
                	// An existing shape is rewired to the current end shapes only where they
                	// differ, so moving an end is reflected without building a new shape.
                	if (linkShape.SourceShape != link.Source.Shape) {
						linkShape.SourceShape = (IShape)link.Source.Shape;
                    }
                	if (linkShape.DestinationShape != link.Destination.Shape) {
						linkShape.DestinationShape = (IShape)link.Destination.Shape;
                    }
                }
            }
            return linkShape;
        }
        
    }
}
