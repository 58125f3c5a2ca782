/*
 * Renders a "Pattern Link" as a red dashed line whose ends cannot be rerouted. It carries its
 * label and its supplier role, with leading underscores removed, as attached labels.
 */
using System.Drawing;
using Elrevia.Together.DesignPatterns.Model.Utils;
using Elrevia.Together.DiagramBasics.Viewmap;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DesignPatterns.Model.ViewMaps
{
	using Elrevia.Together.DesignPatterns.Core;
	using Elrevia.Together.OpenAPI3.Diagram;
	using Elrevia.Together.OpenAPI3.Model.Elements;

	internal class PatternLinkViewMap : LinkViewmap
	{
		private const int LABEL_MASTER = 2;
		private const int LABEL_SUPPLIER_SIDE = 4;

    public PatternLinkViewMap()
		{
		} 

		protected override IElementShape createShape(IDiagramElement diagel)
        {
            IElementLinkShape elemlink;
            // Relies on the base viewmap returning an IElementLinkShape for this element.
            elemlink = base.createShape(diagel) as IElementLinkShape;
            elemlink.StartReroutable = false;
            elemlink.EndReroutable = false;

            return elemlink;
        }

		protected override void updateCustomProperties(IElementShape link, IDiagramElement diagel, bool modelChanged)
        {
            
					// Colour and line style are set on every update, so any other value stored on
					// the link is overwritten each time.
					link.setPropertyValue("linkprops_linecolor", Color.Red.Name);
         	link.setPropertyValue("linkprops_linestyle", "linestyle_dashed");
          
        	// Labels are attached on every update from the link's current "@label" and
        	// "@supplierRole" values.
        	addLabels(diagel, (ILinkShape) link);
        }

		private void addLabels(IDiagramElement diagel, ILinkShape link)
		{
			
			string label = diagel.getProperty("@label");
			link.attachLabel("@label", label, LABEL_MASTER);
			
			string supplierrole = diagel.getProperty("@supplierRole");
			link.attachLabel("@supplierRole", StringUtils.removeLeadingUnderscore(supplierrole), LABEL_SUPPLIER_SIDE);
		}
	}
}
