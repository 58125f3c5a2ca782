/*
 * Gives every note link a dark violet dashed line, whatever the element's properties or the
 * model-changed flag.
 */
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using System.Drawing;

namespace Elrevia.Together.DiagramBasics.Viewmap {
    public class NoteLinkViewmap: LinkViewmap {
        protected override void updateCustomProperties(IElementShape shape, IDiagramElement diagel, bool modelChanged) {
			// follow the style guide requirements
			shape.setPropertyValue ("linkprops_linecolor", Color.DarkViolet.Name);
			shape.setPropertyValue ("linkprops_linestyle", "linestyle_dashed");
        }
        
    }
}
