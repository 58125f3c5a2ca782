/*
 * Maps an interface element to an InterfaceShape and an inner member row, both labeled with the
 * interface's Alias or, failing that, its $name. The top shape follows the ShowInterfaces option,
 * and the inner row also needs ShowMembers. The stereotype is converted through the same class
 * stereotype converter that ClassViewmap uses.
 */
using System;
using Elrevia.Together.OpenAPI3.Diagram.Shape ;
using Elrevia.Together.OpenAPI3.Diagram.Element ;
using Elrevia.Together.DiagramBasics.Viewmap ;
using Elrevia.Together.EcoDiagram.Shapes;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using System.Text ;
using Elrevia.Together.Core.Util;

namespace Elrevia.Together.EcoDiagram.Viewmap {

    public class InterfaceViewmap : MutableNodeViewmap {

        public InterfaceViewmap()  {
            
        }
        
        protected override IElementShape createTopShape(IDiagramElement diagel) {
            return new InterfaceShape();
        }
        
        protected override void updateTopProperties(IElementShape shape, IDiagramElement diagel, bool modelChanged) {

            shape.Visible = ViewmapUtil.getPropertyAsBool(this.DiagramOptions.getOption("ViewManag.ShowInterfaces"));
            if (shape.Visible) {
                shape.setPropertyValue("$name", this.getDisplayString(diagel, false));
            }

		    // The stereotype is applied whether or not the shape is visible; a null stereotype
		    // leaves the shape's value as it is.
		    String stereotypes = diagel.getProperty("@stereotype");
		    if (stereotypes != null) {
			    String userStereotypes = PropValueConverterManager.getConverter().getClassStereotypeName(stereotypes);
			    shape.setPropertyValue("@stereotype", userStereotypes);
		    }
       }

        protected override void updateInnerProperties(IElementNodeShape shape, IDiagramElement diagel, bool modelChanged) {

            bool oldVisibility = shape.Visible;
            shape.Visible = ViewmapUtil.getPropertyAsBool(this.DiagramOptions.getOption("ViewManag.ShowInterfaces")) &&
                                ViewmapUtil.getPropertyAsBool(this.DiagramOptions.getOption("ViewManag.ShowMembers"));
            if (shape.Visible) {
                shape.setPropertyValue("$name", this.getDisplayString(diagel, true));
            }
        }
        
		/// <summary>
		/// Reads the names from the diagram element rather than from a model reference. Top and
		/// inner shapes get the same text, with no visibility sign, so Alias "" and $name "Shape"
		/// give "Shape" for both.
		/// </summary>
		private string getDisplayString(IDiagramElement diagelement, bool isInnerMember) {

			StringBuilder displaystring = new StringBuilder();

			String name;
			name = diagelement.getProperty("Alias");
            if (name == null || name.Length == 0) {
                name = diagelement.getProperty("$name");
            }
			displaystring.Append(name);

			return displaystring.ToString();
		}
		
    }

}
