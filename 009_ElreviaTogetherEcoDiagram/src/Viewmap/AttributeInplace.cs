/*
 * Inline editor for an attribute row: its text is rebuilt from the model by AttributeTranslator,
 * and a finished edit is parsed back into the model by the same class.
 */
using System;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramBasics.InplaceEditor;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape ;

namespace Elrevia.Together.EcoDiagram.Viewmap {

    public class AttributeInplace : PropertyShapeInplace {
        public AttributeInplace(InnerMemberShape shape) :
        	base(shape, null) {}

        public override void OnEditFinished(String newValue) {
        	String text = this.Text;
            // An unchanged edit is ignored, so the model is rewritten only when the current text
            // was empty or the user changed it.
            if (text == null || text.Length == 0 || !text.Equals(newValue)) {
                AttributeTranslator.parseDisplayString(newValue, this.Reference, this.getOptions());
            }
        }
        public override String Text {
            get {
                return AttributeTranslator.getDisplayString(this.Reference, true, true, true);
            }
        }
    }
}
