/*
 * Styles dependency links. A link is hidden when the dependency-link option is off. Otherwise it
 * gets a dashed line with a pointer arrow, or a solid line with no arrow for the supports
 * stereotype, and name, stereotype and role labels are attached.
 */
using System;
using Elrevia.Together.Core;
using Elrevia.Together.Core.Util;
using Elrevia.Together.DiagramBasics.InplaceEditor;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Properties;
using Elrevia.Globalization;

namespace Elrevia.Together.DiagramBasics.Viewmap {
    public class DependencyLinkViewmap: LinkViewmap {
        protected override void updateCustomProperties(IElementShape shape, IDiagramElement diagel, bool modelChanged) {
            // When the option hides the link, the early return leaves line style and labels as
            // they were.
            shape.Visible = ViewmapUtil.getPropertyAsBool(DiagramOptions.getOption("ViewManag.ShowDependencyLinks" ));
            if (!shape.Visible)
                return;
            
            // Any stereotype other than supports, including null, takes the dashed branch.
            string stereotype = diagel.getProperty("@stereotype");
            
			// check if it's a dependency to be CR compliant
			if (!PropertiesValue.LinkStereotype.SUPPORTS.Equals(stereotype)) {
				shape.setPropertyValue("linkprops_linestyle", "linestyle_dashed");
				shape.setPropertyValue("linkprops_end_arrow", "pointer_arrow");
			} else {
				shape.setPropertyValue("linkprops_linestyle", "linestyle_solid");
				shape.setPropertyValue("linkprops_end_arrow", "pointer_none");
			}
			attachLabels(diagel, shape as ILinkShape);
        }

        private void attachLabels(IDiagramElement diagel, ILinkShape link) {
	        // label - name 
			string lblName = diagel.getProperty("@label");
			// Each label passes its own number (3 for the name, 2 for the stereotype, 1 for the
			// client role, 5 for the supplier role) and gets an in-place editor bound to the same
			// property key.
			link.attachLabel("@label", lblName, 3, new PropertyShapeInplace("@label"));

			// label - stereotype - Link type
			string stereotype = diagel.getProperty("@stereotype");
			// A null stereotype attaches no stereotype label. Supports is replaced by an empty
			// string before conversion, so its raw value is never handed to the converter.
			if (stereotype != null) {
				if (PropertiesValue.LinkStereotype.SUPPORTS.Equals(stereotype)) {
					stereotype = "";  // forget the supports stereotype
				}
				PropValueConverter convertor = PropValueConverterManager.getConverter();
				string stereotypeName = convertor.getLinkStereotypeName(stereotype);
				link.attachLabel("@stereotype", stereotypeName, 2, new PropertyShapeInplace("@stereotype"));
			}

			// role2 - LinkClientRole
			string clientrole = diagel.getProperty("@clientRole");
			link.attachLabel("@clientRole", clientrole, 1, new PropertyShapeInplace("@clientRole"));

			// role3 - LinkSupplierRole
			string supplierrole = diagel.getProperty("@supplierRole");
			link.attachLabel("@supplierRole", supplierrole, 5, new PropertyShapeInplace("@supplierRole"));
        }
    }
}
