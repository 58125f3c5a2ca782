/*
 * Inline editor for an operation row: its text is rebuilt from the model with parameters in UML
 * form, and a finished edit is parsed back by OperationTranslator.
 */
using System;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramBasics.InplaceEditor;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape ;
using Elrevia.Together.DiagramBasics.Viewmap;
using Elrevia.Together.OpenAPI3.Diagram.Element ;

namespace Elrevia.Together.EcoDiagram.Viewmap
{
	public class OperationInplace : PropertyShapeInplace {
		public OperationInplace(InnerMemberShape shape) :
        base(shape, null) {
		}
	
	    public override void OnEditFinished(String newValue) {
			String text = this.Text;
            // Edits that leave the text unchanged are dropped; empty or changed text is parsed and
            // written to the model.
            if (text == null || text.Length == 0 || text.Equals(newValue) == false) {
                OperationTranslator.parseDisplayString(newValue, this.Reference, this.getOptions());
            }
        }
        
        public override String Text {
            get
            {
	            return OperationTranslator.getDisplayString(this.Reference, true, true);
            }
        }
    }
}
