/*
 * Builds and refreshes operation rows. createShape attaches an OperationInplace editor.
 * updateInnerProperties shows the row only when ShowOperations and ShowMembers are both on, and
 * labels it in UML form without parameters: the label reads S + "save():bool" while the editor
 * text includes the parameters.
 */
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.OpenAPI3.Diagram.Element ;
using Elrevia.Together.OpenAPI3.Diagram ;
using Elrevia.Together.OpenAPI3.Model.Elements ;
using Elrevia.Together.DiagramBasics.Viewmap ;
using System.Drawing ;

namespace Elrevia.Together.EcoDiagram.Viewmap
{
	public class OperationViewmap : MutableNodeViewmap {

		public OperationViewmap() {
		}

		protected override IElementShape createShape(IDiagramElement diagel) {
			InnerMemberShape shape = createInnerShape(diagel,false) as InnerMemberShape;
            IShapeInplace inplaceEdit = new OperationInplace(shape);
            shape.addShapeInplace(inplaceEdit);
			return shape;
		}
		
		protected override void updateInnerProperties(IElementNodeShape shape, IDiagramElement diagel, bool modelChanged) {
			bool oldVisibility = shape.Visible;
			shape.Visible = ViewmapUtil.getPropertyAsBool(this.DiagramOptions.getOption("ViewManag.ShowOperations")) &&
			    ViewmapUtil.getPropertyAsBool(this.DiagramOptions.getOption("ViewManag.ShowMembers"));
			if(shape.Visible) {
				shape.setPropertyValue("$name", OperationTranslator.getDisplayString(diagel.ElementReference, false, true));

				// Italic for abstract and underline for static are refreshed only when the model
				// changed or the row has just become visible.
				if (modelChanged || oldVisibility == false) {
					bool abstractvalue = ViewmapUtil.convertFromString(diagel.getProperty("$abstract"));
					(shape as IElementShape).Style.updateStyle(FontStyle.Italic, abstractvalue);

					bool staticvalue = ViewmapUtil.convertFromString(diagel.getProperty("Static")) ;

					(shape as IElementShape).Style.updateStyle(FontStyle.Underline, staticvalue);
				}
			}
		}
	}
}
