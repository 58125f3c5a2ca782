/*
 * Builds and refreshes the diagram rows that show attributes. createShape makes an inner member
 * shape and gives it an AttributeInplace editor. updateCustomProperties shows the row only when
 * both the attribute and member options are on, and then writes the UML display line with type and
 * initial value.
 */
using System;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.DiagramBasics.Viewmap;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.EcoDiagram.Viewmap {
    public class AttributeViewmap : MutableNodeViewmap {
        public AttributeViewmap() {}

        protected override IElementShape createShape(IDiagramElement diagel) {
            InnerMemberShape shape = this.createInnerShape(diagel,false) as InnerMemberShape;
            IShapeInplace inplaceEdit = new AttributeInplace(shape);
            shape.addShapeInplace(inplaceEdit);
            return shape;
        }

        protected override void updateCustomProperties(IElementShape shape, IDiagramElement diagel, bool modelChanged) {
            bool oldVisibility = shape.Visible;
            shape.Visible = ViewmapUtil.getPropertyAsBool(this.DiagramOptions.getOption("ViewManag.ShowAttributes")) &&
                ViewmapUtil.getPropertyAsBool(this.DiagramOptions.getOption("ViewManag.ShowMembers"));
            if (shape.Visible) {
                String name = AttributeTranslator.getDisplayString(diagel.ElementReference, true, true, true);
                shape.setPropertyValue("$name", name);
                // The underline for static attributes is refreshed only when the model changed or
                // the row has just become visible, not on every update.
                if (modelChanged || oldVisibility == false) {
                    bool isStatic = ViewmapUtil.convertFromString(diagel.getProperty("Static"));
                    (shape as IElementNodeShape).Style.updateStyle(FontStyle.Underline, isStatic);  // static = underline
                }
            }
        }
    }
}
