/*
 * Writes a link as a UML AssociationRole in XMI 1.1. writeXMI11Element emits the role header and a
 * multiplicity taken from the link's "cardinality" property. It then writes an
 * Association.connection holding two AssociationEndRole elements, supplier first and then client,
 * each produced by writeAssociationEnd. The role's ID is fixed at construction from the link's
 * model ID. setNeedName must be called before writing to choose between a generated name and an
 * empty one.
 */
using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.elements
{
	public class XMIAssociationRole : XMIElementImpl
	{
		public const System.String ASSOCIATIONROLE = "AssociationRole";
		public const System.String ASSOCIATIONENDROLE = "AssociationEndRole";
		public const System.String ASSOCIATIONROLE_MULTIPLICITY = "AssociationRole.multiplicity";
		public const System.String ASSOCIATIONENDROLE_COLLABORATIONMULTIPLICITY = "AssociationEndRole.collaborationMultiplicity";
		public const System.String ASSOCIATIONEND_TYPE = "AssociationEnd.type";
		
		/// <summary>
		/// Used only in the diagnostic message; it does not change the written XML.
		/// </summary>
		private bool visible;
		/// <summary>
		/// When true, the role name is built from both participants' $name values; when false, an
		/// empty name is written.
		/// </summary>
		private bool generateName = true;
		public XMIAssociationRole(Elrevia.Together.XMIExchange.util.XMLWriter writer, Entity link, XMIDiagram diagram):base(writer, link, diagram)
		{
			myID = XMI11Export.getModelID(myElement);
			myName = ASSOCIATIONROLE;
			visible = true;
		}
		
		public XMIAssociationRole(Elrevia.Together.XMIExchange.util.XMLWriter writer, Entity link, XMIDiagram diagram, bool visible):base(writer, link, diagram)
		{
			myID = XMI11Export.getModelID(myElement);
			myName = ASSOCIATIONROLE;
			this.visible = visible;
		}
		
		/// <exception cref="System.Exception">
		/// </exception>
		public override void  writeXMI11Element()
		{
			base.writeXMI11Element();
			Diagnostic.print("Writing out " + myName + ", visible " + (visible ? "true" : "false"));
			
			Entity link = myElement;
			Entity client = null;
			Entity supplier = null;
			
			ElementEnumeration cli = ((Elrevia.Together.OpenAPI3.Model.Elements.Link) link).participants("Client");
			ElementEnumeration sup = ((Elrevia.Together.OpenAPI3.Model.Elements.Link) link).participants("Supplier");
			if (cli.hasMoreElements())
			{
				client = (Entity) cli.next();
			}
			if (sup.hasMoreElements())
			{
				supplier = (Entity) sup.next();
			}
			// Nothing is written unless the link has both a client and a supplier, and only the
			// first participant on each side is used.
			if (client == null || supplier == null)
			{
				return ;
			}
			
			myWriter.writeStartTag("UML", myName);
			myWriter.writeAttribute("xmi.id", myID);
			System.String name = "";
			if (generateName)
			{
				// Supplier first, then client: a supplier named Order and a client named Customer
				// give "{Order-Customer}".
				name = "{" + ((PropertyMap)supplier).getPropertyValue("$name") + '-' + ((PropertyMap)client).getPropertyValue("$name") + "}";
			}
			myWriter.writeAttribute("name", name, true);
			myWriter.writeAttribute("visibility", this.visibilityValue());
			myWriter.writeAttribute("isSpecification", this.isSpecificationValue());
			myWriter.writeAttribute("isAbstract", this.isAbstractValue(), true);
			writeStereotype();
			myWriter.writeCloseBrasket();
			
			System.String cardinality;
			myWriter.writeStartTag("UML", ASSOCIATIONROLE_MULTIPLICITY, true);
			cardinality = ((PropertyMap) myElement).getPropertyValue("cardinality");
			// A null or empty cardinality falls back to "1", so the role multiplicity is always
			// written.
			if (cardinality == null || cardinality.Length == 0)
			{
				cardinality = "1";
			}
			new XMIMultiplicity(myWriter, cardinality).writeXMI11Element();
			myWriter.writeEndTag("UML", ASSOCIATIONROLE_MULTIPLICITY);
			
			myWriter.writeStartTag("UML", "Association.connection", true);
			// The supplier end is always written before the client end inside the connection.
			writeAssociationEnd("supplier");
			writeAssociationEnd("client");
			myWriter.writeEndTag("UML", "Association.connection");
			
			myWriter.writeEndTag("UML", myName);
		}
		
		/// <exception cref="System.Exception">
		/// </exception>
		private void  writeAssociationEnd(System.String mainEnd)
		{
			Entity link = myElement;
			Entity participant = null;
			
			System.String cardinality;
			System.String role;
			
			// use none as a default
			System.String aggregation = "none";
			
			// get the participant (mainEnd is the partner, other end) for the association end
			if (mainEnd.Equals("supplier"))
			{
				ElementEnumeration enumeration = ((Elrevia.Together.OpenAPI3.Model.Elements.Link) link).participants("Supplier");
				if (enumeration.hasMoreElements())
				{
					participant = (Entity) enumeration.next();
				}
			
				cardinality = ((PropertyMap) link).getPropertyValue("@supplierCardinality");
				role = ((PropertyMap) link).getPropertyValue("@supplierRole");
			}
			else if (mainEnd.Equals("client"))
			{
				ElementEnumeration enumeration = ((Elrevia.Together.OpenAPI3.Model.Elements.Link) link).participants("Client");
				if (enumeration.hasMoreElements())
				{
					participant = (Entity) enumeration.next();
				}
		
				cardinality = ((PropertyMap) link).getPropertyValue("@clientCardinality");
				
				// check for aggregation as a property			
				if (((PropertyMap)myElement).hasProperty(XMIPropertySet.LINK_TYPE_AGGREGATION))
				{
					aggregation = "aggregate";
				}
				
				
				
				role = ((PropertyMap) link).getPropertyValue("@clientRole");
			}
			else
			{
				return ;
			}

			// The end's xmi.id is the participant's diagram element ID, while the type reference
			// below uses the participant's model ID.
			System.String ID = XMI11Export.getDiagramElementID(new XMIDiagramElement(myWriter, participant, null, null));
			
			                                  
			myWriter.writeStartTag("UML", ASSOCIATIONENDROLE);
			myWriter.writeAttribute("xmi.id", ID);
			// Name and navigability are always written as empty and "true"; the role and
			// navigability flags read from the link are not used here.
			myWriter.writeAttribute("name", "", true);
			myWriter.writeAttribute("visibility", "public");
			myWriter.writeAttribute("isSpecification", "false");
			myWriter.writeAttribute("isNavigable", "true", true);
			myWriter.writeAttribute("ordering", "unordered");
			myWriter.writeAttribute("aggregation", aggregation);
			myWriter.writeAttribute("targetScope", "instance", true);
			myWriter.writeAttribute("changeability", "changeable");
			myWriter.writeCloseBrasket();
			
			myWriter.writeStartTag("UML", "AssociationEnd.multiplicity", true);
			// Both multiplicities are written from the cardinality the link gives this end.
			new XMIMultiplicity(myWriter, cardinality).writeXMI11Element();
			myWriter.writeEndTag("UML", "AssociationEnd.multiplicity");
			
			myWriter.writeStartTag("UML", ASSOCIATIONENDROLE_COLLABORATIONMULTIPLICITY, true);
			new XMIMultiplicity(myWriter, cardinality).writeXMI11Element();
			myWriter.writeEndTag("UML", ASSOCIATIONENDROLE_COLLABORATIONMULTIPLICITY);
			
			// When isUnisysExport is true, the participant is referenced through
			// AssociationEnd.type and Foundation.Core.Classifier; otherwise through
			// AssociationEnd.participant and Classifier.
			if (XMI11Export.isUnisysExport())
			{
				myWriter.writeStartTag("UML", ASSOCIATIONEND_TYPE, true);
				myWriter.writeStartTag("Foundation.Core.Classifier");
				myWriter.writeAttribute("xmi.idref", XMI11Export.getModelID(participant));
				myWriter.writeCloseBrasket(true);
				myWriter.writeEndTag("UML", ASSOCIATIONEND_TYPE);
			}
			else
			{
				myWriter.writeStartTag("UML", "AssociationEnd.participant", true);
				myWriter.writeStartTag("UML", "Classifier");
				myWriter.writeAttribute("xmi.idref", XMI11Export.getModelID(participant));
				myWriter.writeCloseBrasket(true);
				myWriter.writeEndTag("UML", "AssociationEnd.participant");
			}
			
			myWriter.writeEndTag("UML", ASSOCIATIONENDROLE);
		}
		/// <summary>
		/// Takes effect only if called before writeXMI11Element, which reads generateName while
		/// building the name attribute.
		/// </summary>
		public virtual void  setNeedName(bool isNeed)
		{
			generateName = isNeed;
		}
	}
}
