/*
 * Styles an association link from the element's properties and attaches its text labels.
 * updateCustomProperties first resets both end pointers to none. It then lets the client and
 * supplier link types pick the line color and the start and end pointers, lets the two navigable
 * flags replace those pointers with arrows, and finally calls attachLabels. Each step may
 * overwrite the one before it, so the order of these steps decides what is drawn.
 */
using System;
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.DiagramBasics.Shapes.Link;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramBasics.Viewmap;
using Elrevia.Together.DiagramBasics.Viewmap.Link;
using Elrevia.Together.EcoDiagram.Shapes;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.Core.Util;
using System.Drawing;
using Elrevia.Together.DiagramBasics.InplaceEditor;

namespace Elrevia.Together.EcoDiagram.Viewmap {

public class AssociationLinkViewmap : LinkViewmap {

    public AssociationLinkViewmap() {}

    protected override void updateCustomProperties(IElementShape shape, IDiagramElement diagel, bool modelChanged) {

        // Both ends start with no pointer, so a link type outside "0", "1" and "2", which no
        // switch case matches, still leaves plain ends.
        shape.setPropertyValue("linkprops_end_arrow" , "pointer_none");
        shape.setPropertyValue("linkprops_start_arrow" , "pointer_none");

        String value;
        value = diagel.getProperty("ClientLinkType");
        // A missing ClientLinkType counts as "0": a blue line with no start pointer.
        if (value == null) {
            value = "0";
        }
        switch (value) {
            case "0":
                shape.setPropertyValue("linkprops_linecolor", Color.Blue.Name);
                shape.setPropertyValue("linkprops_start_arrow", "pointer_none");
                break;
            case "1":
                shape.setPropertyValue("linkprops_linecolor", Color.Navy.Name);
                shape.setPropertyValue("linkprops_start_arrow", "pointer_rhomb");
                break;
            case "2":
                shape.setPropertyValue("linkprops_linecolor", Color.Navy.Name);
                shape.setPropertyValue("linkprops_start_arrow", "pointer_filledrhomb");
                break;
        }
        
        // The supplier switch runs after the client one and sets the line color again, so for
        // known supplier types the final color comes from SupplierLinkType. For example, client
        // "1" with supplier "0" gives a Blue line with a rhomb at the start.
        value = diagel.getProperty("SupplierLinkType");
        if (value == null) {
            value = "0";
        }
        switch (value) {
            case "0":
                shape.setPropertyValue("linkprops_linecolor", Color.Blue.Name);
                shape.setPropertyValue("linkprops_end_arrow", "pointer_none");
                break;
            case "1":
                shape.setPropertyValue("linkprops_linecolor", Color.Navy.Name);
                shape.setPropertyValue("linkprops_end_arrow", "pointer_rhomb");
                break;
            case "2":
                shape.setPropertyValue("linkprops_linecolor", Color.Navy.Name);
                shape.setPropertyValue("linkprops_end_arrow", "pointer_filledrhomb");
                break;
        }
        
        // Only the exact string "0" takes effect here. It replaces whatever end pointer the
        // supplier type chose, rhomb included, with an arrow; null or any other value leaves the
        // pointer as it is.
        value = diagel.getProperty("SupplierNavigable");
        if ("0".Equals(value)) {
            shape.setPropertyValue("linkprops_end_arrow" , "pointer_arrow");
        }

        value = diagel.getProperty("ClientNavigable");
        if ("0".Equals(value)) {
            shape.setPropertyValue("linkprops_start_arrow" , "pointer_arrow");
        }

        // attach labels
        attachLabels(diagel, shape as ILinkShape);
    }

    /// <summary>
    /// Attaches the name, the optional association-as-class box, both cardinalities, and the client
    /// and supplier roles and qualifiers. The same slot number is passed for the name and the class
    /// box (2), for the client role and qualifier (5), and for the supplier role and qualifier (1).
    /// </summary>
    private void attachLabels(IDiagramElement diagel, ILinkShape labeledshape) {

        // attach association name
        String name = AssocationLinkTranslator.getDisplayString(diagel.ElementReference);
        labeledshape.attachLabel("@label", name, 2, new AssociationNameInplace() );

        // attach association as class.
        String associationasclass = diagel.getProperty("@associationAsClass");
        // The class box is added only for a non-empty value. Its text shape first copies the
        // link's style, and the border and white background are set after that copy.
        if(associationasclass != null && associationasclass.Length > 0) {
            ITextShapeEx asshape = new TextShape();
            asshape.GeomFigure = new DiagramBasics.Shapes.Node.Figure.RectangleFigure(true, false);
            asshape.Style.setDefaultStyle(labeledshape.Style, true);
			asshape.Style.NeedDrawBorder = true;
			asshape.Style.BackgroundColor = Color.White;
            labeledshape.attachLabel("@associationAsClass" , associationasclass , 2 , asshape, new PropertyShapeInplace("@associationAsClass"));
        }
      
        // attach cardinalities and roles
        String clientcardinality = diagel.getProperty("@clientCardinality");
        String cardinalityname = null;
        // The stored cardinality goes through the shared converter only when it is present;
        // otherwise null is handed to attachLabel.
        if ( clientcardinality != null ) {
            cardinalityname = PropValueConverterManager.getConverter().getLinkCardinalityName(clientcardinality);
        }
        labeledshape.attachLabel("@clientCardinality" , cardinalityname , 4, new PropertyShapeInplace("@clientCardinality") );
        
        String supplierCardinality = diagel.getProperty("@supplierCardinality");
        String _cardinalityname = null;
        if ( supplierCardinality != null ) {
            _cardinalityname = PropValueConverterManager.getConverter().getLinkCardinalityName(supplierCardinality);
        }
        labeledshape.attachLabel("@supplierCardinality" , _cardinalityname , 0  , new PropertyShapeInplace("@supplierCardinality") );
        
        String clientrole = diagel.getProperty("@clientRole");
        labeledshape.attachLabel("@clientRole" , clientrole , 5 , new PropertyShapeInplace("@clientRole"));

        String clientqualifier = diagel.getProperty("@clientQualifier");
        labeledshape.attachLabel("@clientQualifier" , clientqualifier , 5  , new PropertyShapeInplace("@clientQualifier"));

        String supplierrole = diagel.getProperty("@supplierRole");
        labeledshape.attachLabel("@supplierRole" , supplierrole , 1 , new PropertyShapeInplace("@supplierRole"));

        String supplierqualifier = diagel.getProperty("@supplierQualifier");
        labeledshape.attachLabel("@supplierQualifier" , supplierqualifier , 1 , new PropertyShapeInplace("@supplierQualifier"));
    }

    
    }
}
