/*
 * Maps a class element to a ClassShape plus an inner member row, and handles in-place editing of
 * that row. The top shape follows the ShowClasses option, while the inner row also needs
 * ShowMembers. Both take their text from the nested ClassTranslator, which adds a visibility sign
 * only for the inner row, depending on detail level. ClassInplace reads the row's current text and
 * hands changed edits to ClassTranslator.parseDisplayString.
 */
using System;
using Elrevia.Together.OpenAPI3 ;
using Elrevia.Together.OpenAPI3.Diagram ;
using Elrevia.Together.OpenAPI3.Model.Elements ;

using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.EcoDiagram.Shapes;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.DiagramBasics.Viewmap;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.Core.Util;
using Elrevia.Together.Core;
using Elrevia.Together.Core.Model;
using Elrevia.Together.DiagramBasics.InplaceEditor;
using Elrevia.Together.OpenAPI3.Model;
using System.Text;

namespace Elrevia.Together.EcoDiagram.Viewmap {
public class ClassViewmap : MutableNodeViewmap {

    public ClassViewmap() {
    }

    protected override IElementShape createTopShape(IDiagramElement diagel) {
        return new ClassShape();
    }
    
    protected override IElementShape createInnerShape(IDiagramElement diagel) {
        // Calls the two-argument overload, not itself, and adds a ClassInplace editor to the row
        // it returns.
        InnerMemberShape shape = createInnerShape(diagel,false) as InnerMemberShape;
        IShapeInplace inplaceEdit = new ClassInplace(shape);
        shape.addShapeInplace(inplaceEdit);
        return shape;
    }

    protected override void updateTopProperties(IElementShape shape, IDiagramElement diagel, bool modelChanged) {

        shape.Visible = ViewmapUtil.getPropertyAsBool(this.DiagramOptions.getOption("ViewManag.ShowClasses"));
		if (shape.Visible)
        	shape.setPropertyValue("$name", ClassTranslator.getDisplayString(diagel.ElementReference, this.DiagramOptions, false));

        // The abstract flag and stereotype are applied even when the shape is hidden. A null
        // stereotype leaves the shape's stereotype untouched.
        bool isabstract = ViewmapUtil.convertFromString(diagel.getProperty("$abstract"));
		(shape as ClassShape).setAbstract(isabstract);

		String stereotypes = diagel.getProperty("@stereotype");
		if (stereotypes != null) {
			String userStereotypes = PropValueConverterManager.getConverter().getClassStereotypeName(stereotypes);
			shape.setPropertyValue("@stereotype", userStereotypes);
		}
    }

    protected override void updateInnerProperties(IElementNodeShape shape, IDiagramElement diagel, bool modelChanged) {

        bool oldVisibility = shape.Visible;
        shape.Visible = ViewmapUtil.getPropertyAsBool(this.DiagramOptions.getOption("ViewManag.ShowClasses")) &&
                            ViewmapUtil.getPropertyAsBool(this.DiagramOptions.getOption("ViewManag.ShowMembers"));

		if (shape.Visible)
        	shape.setPropertyValue("$name", ClassTranslator.getDisplayString(diagel.ElementReference, this.DiagramOptions, true));

    }

    
    class ClassTranslator {
		public static String getDisplayString(Reference reference, IDiagramOptions options, bool isInner) {
			// Detail level defaults to 2 when the option is unset. A set option must hold a boxed
			// int, since the cast throws otherwise.
			int detaillevel = 2;
			Object detailLevelObject = options.getOption("Diagram.DetailLevel");
			if (detailLevelObject != null) {
				detaillevel = (int) detailLevelObject;
			}

			StringBuilder displaystring = new StringBuilder();

			String name;
			name = reference.getPropertyValue("Alias");
            if (name == null || name.Length == 0) {
                name = reference.getPropertyValue("$name");
            }
			displaystring.Append(name);

			// Example: an inner row at detail level 2, with Alias empty, $name "Order" and sign S,
			// gives S + "Order". At detail level 1, or for the top shape, the result is just
			// "Order".
			if(isInner == true && detaillevel != 1) {
				String visibility = ViewmapUtil.getVisibilitySign(reference.getPropertyValue("Visibility"));
				displaystring.Insert(0, visibility);
			}
			return displaystring.ToString();
		}
	
		public static void parseDisplayString(String display, Reference reference) {
			if ( display.Length == 0 ) {
				return;
			}
			// Spaces become underscores before the visibility check, so "My Class" is stored as
			// "My_Class". Empty text returns early and changes nothing.
			display = display.Replace(' ', '_');

		 	String visibility = ViewmapUtil.getVisibilityValue(display[0]);
			if (visibility != null) {
				reference.getEntity().setPropertyValue("Visibility", visibility);
				display = display.Substring(1);
			}

			reference.getEntity().setPropertyValue("$name", display);
		}
    }
    
    class ClassInplace : PropertyShapeInplace {

    	public ClassInplace(InnerMemberShape shape) :
    		base(shape, null) {}
    	
      	public override void OnEditFinished(string newValue)
      	{
      		string text = this.Text;
        	if (text == null || text.Length == 0 || !text.Equals(newValue)) {
		      	ClassTranslator.parseDisplayString(newValue, this.Reference);
        	}
      	}
    
      	public override string Text
      	{
        	get
        	{
		        // Unlike the attribute and operation editors, the text compared against the edit
		        // is the row's current shape text, not text rebuilt from the model.
		        return ((this.Shape as InnerMemberShape) as TextShape).Text;
		     }
      	}
    }
}
}
