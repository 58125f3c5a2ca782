/*
 * Carries a UML Flow between a Link in the model and XMI 1.1. On export it writes one UML:Flow
 * whose source and target are the model IDs of the link's Client and Supplier participants. On
 * import no entity is built here: setProperty and setReference only collect the ID, label,
 * visibility, source and target, and the flow object itself is registered with the importer under
 * its xmi.id.
 */
using System;
using Elrevia.Together.OpenAPI3.Enums;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

namespace Elrevia.Together.XMIExchange.elements
{
    public class XMIFlow : XMIElementImpl 
    {
        public const String FLOW = "Flow";
        public const String FLOW_SOURCE = "Flow.source";
        public const String FLOW_TARGET = "Flow.target";
	
        public const int ROLE_SOURCE = 1;
        public const int ROLE_TARGET = 2;
	
        /// <summary>
        /// These hold the model IDs of the source and target ends. On export they are filled from
        /// the link; on import they come from attributes and references.
        /// </summary>
        private String source;
        private String target;
        /// <summary>
        /// Holds the import-only copy of the name attribute; it is stored here and not applied to
        /// any entity.
        /// </summary>
        private String label;
	
        public XMIFlow() 
        {
            myVisibility = null;
        }
	
        public XMIFlow(XMLWriter writer, Entity element, XMIDiagram diagram) : base(writer, element, diagram)
        {	
            myName = FLOW;
            myID = XMI11Export.getModelID(myElement);
            writeTaggedValues();
        }
	
        public override void writeXMI11Element() // throws Exception
        {
            // Nothing is written unless this is a TCC-specific export. A link already recorded as
            // exported is skipped, so each flow is written at most once.
            if (XMI11Export.isExported(myElement) || ! XMI11Export.isTCCSpecificExport()) 
            {
                return;
            }
            // Recording the export before writing means a second call for the same link returns at
            // the check above.
            XMI11Export.addExportedElement(myElement, myID);

            Link relationship = (Link) myElement;
            String name = myElement.getPropertyValue("@label");

            Diagnostic.print("Writing out " + myName + ", name = " + name + ", id = " + myID);

            ElementEnumeration participants = relationship.participants("Client");
            ElementEnumeration participants1 = relationship.participants("Supplier");
            Entity sourceEnd = participants.hasMoreElements() == false ? null : (Entity) participants.next();
            Entity targetEnd = participants1.hasMoreElements() == false ? null : (Entity) participants1.next();
            source = XMI11Export.getModelID(sourceEnd);
            target = XMI11Export.getModelID(targetEnd);
            // The first Client and Supplier participants, or null when a role has none.
            writeElementComments(sourceEnd, targetEnd);

            myWriter.writeStartTag("UML", myName);
		
            myWriter.writeAttribute("xmi.id", myID);
            myWriter.writeAttribute("name", name, true);
            myWriter.writeAttribute("visibility", visibilityValue());
            myWriter.writeAttribute("isSpecification", isSpecificationValue());
            myWriter.writeAttribute("source", source);
            myWriter.writeAttribute("target", target);
            writeStereotype();
            myWriter.writeCloseBrasket(true);

        }
	
        /// <summary>
        /// Role 1 (ROLE_SOURCE) fills source and role 2 (ROLE_TARGET) fills target. Any other role,
        /// or a null or empty idref, raises an XMIException naming UML:Flow.
        /// </summary>
        public virtual void setReference(int role, String idref) // throws XMIException
        {
            Diagnostic.print("Setting reference " + idref + " role = " + role);
            if (idref == null || idref.Length == 0) 
            {
                throw new XMIException("xmi.import.error.unknown.in", "UML" + ":" + FLOW);
            }
            if (role == ROLE_SOURCE) 
            {
                source = idref;
            } 
            else if (role == ROLE_TARGET) 
            {
                target = idref;
            }
            else 
            {
                throw new XMIException("xmi.import.error.unknown.in", "UML" + ":" + FLOW);
            }
        }


        public override Entity setProperty(String name, String value) // throws XMIException
        {
            if (name == null || name.Length == 0 || value == null) 
            {
                throw new XMIException("xmi.import.error.cannot.set.property", name);
            }

            if (name.Equals("xmi.id")) 
            {
                // An empty xmi.id leaves the object unregistered, and the method returns at once.
                if (value.Length == 0) 
                {
                    return myElement;
                }
                myID = value;
                // The XMIFlow object itself, not an entity, is registered under this ID.
                XMI11Import.addFlow(myID, this);
            }
            if (name.Equals("name")) 
            {
                label = value;
            } 
            else if (name.Equals("visibility")) 
            {
                myVisibility = value;
            } 
            else if (name.Equals("source")) 
            {
                source = value;
            } 
            else if (name.Equals("target")) 
            {
                target = value;
            }
		
            return myElement;
        }
    }	// class
}	// namespace
