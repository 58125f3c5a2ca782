/*
 * Maps an extension point between the model and XMI 1.1 in both directions. On export, the writer
 * constructor fixes the tag name and ID and writes tagged values, and then writeXMI11Element emits
 * the UML:ExtensionPoint element. On import, createRwiElement must run first so that myElement
 * exists. After that, setProperty applies each XMI attribute to the entity and keeps the import ID
 * map in step with it.
 */
using System;
using Elrevia.Together.OpenAPI3.Enums;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

namespace Elrevia.Together.XMIExchange.elements
{
    public class XMIExtensionPoint : XMIElementImpl 
    {
        public const String EXT_POINT = "ExtensionPoint";
	
        public XMIExtensionPoint() 
        {
            myName = EXT_POINT;
        }
	
        public XMIExtensionPoint(XMLWriter writer, Entity element) : base(writer, element)
        {
            myName = EXT_POINT;
            myID = XMI11Export.getElementID(myElement);
            writeTaggedValues();
        }
	
        public override void writeXMI11Element() // throws Exception
        {
            base.writeXMI11Element();
            myWriter.writeStartTag("UML", myName);
            myWriter.writeAttribute("xmi.id", myID);
            String name = myElement.getPropertyValue("$name");
            myWriter.writeAttribute("name", name, true);
            myWriter.writeAttribute("visibility", visibilityValue());
            myWriter.writeAttribute("isSpecification", isSpecificationValue(), true);
            myWriter.writeAttribute("isAbstract", isAbstractValue(), true);
            writeStereotype();
            myWriter.writeCloseBrasket();
            myWriter.writeEndTag("UML", myName);
        }
	
        public override Entity createRwiElement(Entity parent) // throws XMIException
        {
            Entity parentElm = (Entity) parent;
            // Checking first means a parent that cannot hold an Extension Point child fails with
            // an XMIException naming ExtensionPoint, rather than creating nothing.
            if (parentElm.canCreateChildEntity("Extension Point", null)) 
            {
                myElement = parentElm.createChildEntity("Extension Point", null);
            } 
            else 
            {
                throw new XMIException("xmi.import.error.cannot.create", EXT_POINT);
            }
            // A null result from createChildEntity is logged and raised as the same import error,
            // so callers get either a created entity or an exception.
            if (myElement != null) 
            {
                Diagnostic.print(myElement.getUniqueName().getMetaclass() + " '" + ((Element)myElement).getPropertyValue("$name") + "' created successfully");
            } 
            else 
            {
                Diagnostic.print("Failed to create RwiElement");
                throw new XMIException("xmi.import.error.cannot.create", EXT_POINT);
            }
		
            return myElement;
        }
	
        public override Entity setProperty(String name, String value) // throws XMIException
        {
            if (name == null || name.Length == 0 || value == null) 
            {
                throw new XMIException("xmi.import.error.cannot.set.property", name);
            }
		
            // An empty xmi.id is ignored. A non-empty one is stored and mapped to the entity in
            // the import map, so later references in the import can resolve it.
            if (name.Equals("xmi.id") && value.Length != 0) 
            {
                myID = value;
                XMI11Import.addElement(value, myElement);
            } 
            else if (name.Equals("visibility")) 
            {
                XMIAbstractElement.setVisibility(myElement, value);
            } 
            else if (name.Equals("isAbstract")) 
            {
                XMIAbstractElement.setAbstract(myElement, value);
            }
		
            // Renaming may hand back a different entity, so the import map is repointed from the
            // old entity to the new one. Callers must use the returned value rather than an entity
            // they held before.
            if (name.Equals("name")) 
            {
                Entity oldMyElement = myElement;
                myElement = XMIAbstractElement.setRwiName(myElement, value);
                XMI11Import.replaceElement(oldMyElement, myElement);
            }
            return myElement;
        }

    }	// class
}	// namespace
