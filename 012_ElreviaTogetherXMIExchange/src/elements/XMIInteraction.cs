/*
 * Writes a UML Interaction holding the messages of a diagram, or those of the current
 * collaboration when no diagram is given. writeXMI11Element emits the element's attributes and
 * hands the body to writeXMI11Content, which picks the message source. On import, the constructor
 * only stores the parent, and setProperty just registers the object under its xmi.id.
 */
using System;
using Elrevia.Together.OpenAPI3.Enums;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

namespace Elrevia.Together.XMIExchange.elements
{
    public class XMIInteraction : XMIAbstractElement 
    {
        public const String INTERACTION = "Interaction";
        public const String INTERACTION_MESSAGE = "Interaction.message";
	
        public XMIInteraction(Entity parent) 
        {
            myParent = parent;
        }
	
        public XMIInteraction(XMLWriter writer, XMIDiagram diagram) : base(writer, diagram)
        {
            myName = INTERACTION;
            myID = XMI11Export.getModelID(this);
        }
	
        public XMIInteraction(XMLWriter writer) : base(writer, (XMIDiagram) null)
        {
            myName = INTERACTION;
            myID = XMI11Export.getModelID(this);
        }
	
        public override void writeXMI11Element() // throws Exception
        {
            // The diagram name is appended with no separator, so a diagram called "Checkout" gives
            // "{Logical View}Checkout". Without a diagram the name stays "{Logical View}".
            String name = "{Logical View}";
            if (myDiagram != null) 
            {
                name = name + myDiagram.getDiagramName();
            }
            Diagnostic.print("Writing out " + myName + ", name = " + name + ", id = " + myID);
            myWriter.writeStartTag("UML", myName);
            myWriter.writeAttribute("xmi.id", myID);
            myWriter.writeAttribute("name", name, true);
            myWriter.writeAttribute("visibility", "public");
            myWriter.writeAttribute("isSpecification", "false");
            myWriter.writeCloseBrasket();
            writeXMI11Content();
            myWriter.writeEndTag("UML", myName);
        }
	
        public virtual void writeXMI11Content() // throws Exception
        {
            // Without a diagram, the Interaction.message block is always written from the current
            // collaboration, even when its message list is empty. With a diagram, the block is
            // skipped when that diagram has no messages.
            if (myDiagram == null) 
            {
                myWriter.writeStartTag("UML", INTERACTION_MESSAGE, true);
                XMI11Export.getCurrentCollaboration().getMessages().write(myWriter);
                myWriter.writeEndTag("UML", INTERACTION_MESSAGE);
            } 
            else if (!myDiagram.getMessages().isEmpty()) 
            {
                myWriter.writeStartTag("UML", INTERACTION_MESSAGE, true);
                myDiagram.getMessages().write(myWriter);
                myWriter.writeEndTag("UML", INTERACTION_MESSAGE);
            }
        }
	
        public override Entity setProperty(String name, String value) // throws XMIException
        {
            if (name == null || name.Length == 0 || value == null) 
            {
                throw new XMIException("xmi.import.error.cannot.set.property", name);
            }

            if (name.Equals("xmi.id") && value.Length != 0) 
            {
                myID = value;
                XMI11Import.addXMIElement(value, this);
            }
            // Always returns null, because no entity is created for an interaction; the object
            // itself was registered above.
            return null;
        }
    }	// class
}	// namespace
