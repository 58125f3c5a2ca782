using System;
using java.lang;
using java.util;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.elements {
    /// This class is responsible for exporting an subsystem to XMI 1.1
    public class XMISubsystem : XMIElementImpl {

        public const System.String SUBSYSTEM = "Subsystem";
        public const System.String COMPONENT_VIEW = "Component View";

        private java.util.Vector secondPassItems;

        /// Simple constructor
        public XMISubsystem() {
            myName = SUBSYSTEM;
        }
		
        /// Constructor for the export process
        public XMISubsystem(XMLWriter writer, Entity element, XMIDiagram diagram) : base(writer, element, diagram) {
            myName = SUBSYSTEM;
            myID = XMI11Export.getElementID(myElement);
            this.writeTaggedValues();
            this.secondPassItems = new java.util.Vector();
        }
        /// Write an XMI element for the export process
        /// @exception Exception if there is an error
        public override void  writeXMI11Element(){
            base.writeXMI11Element();
            // The exported-element registry stops the same subsystem being written twice when it
            // is reached from more than one diagram.
            if (XMI11Export.isExported(this.myElement))
                return;
            XMI11Export.addExportedElement(this.myElement, myID);
			
			System.String elName = myElement.getPropertyValue("$name");
			
			Diagnostic.print("Writing out " + myName + ", name = " + elName +", id = " + myID);
            myWriter.writeStartTag("UML", myName);
            myWriter.writeAttribute("xmi.id", myID);
            myWriter.writeAttribute("name", elName, true);
            myWriter.writeAttribute("visibility", visibilityValue());
            myWriter.writeAttribute("isSpecification", isSpecificationValue());
			writeStereotype();
			myWriter.writeCloseBrasket();
            this.writeXMI11Content();
            myWriter.writeEndTag("UML", myName);

            // now write the second pass items, that were contained by the packages and are external too.
            // for example dependencies to classes on a higher diagram level
            for (int i = 0; i < this.secondPassItems.size(); i++) {
                ElementWriter.writeElement(myWriter, (Entity) this.secondPassItems.elementAt(i), myDiagram);
            }
        }

        /// Creates an RWI Element
        /// @throws XMIException
        public override Entity  createRwiElement(Entity parent){
            if (parent == null)
                throw new XMIException("xmi.import.error.cannot.create", SUBSYSTEM);
            // Creation is checked first so an unsupported parent gives an import error; a null
            // result after that is only logged.
            if (((Container) parent).canCreateChildEntity(SUBSYSTEM, null)){
                myElement = ((Container) parent).createChildEntity(SUBSYSTEM, null);
            }else{
                throw new XMIException("xmi.import.error.cannot.create", myName);
            }
            if (myElement != null)
                Diagnostic.print(myElement.getUniqueName().getMetaclass() + " '" + myElement.getPropertyValue("$name") + "' created successfully");
            else
                Diagnostic.print("Failed to create RwiElement");
            return myElement;
        }

        /// Sets a property value of an element.
        /// Sets a property value of the imported XMIElement. It maps the given property name and value to
        /// the right element properties and sets the values to the imported element.
        public override Entity  setProperty(System.String name, System.String value){
            
            if(name == null || name.Length == 0 || value == null) {
                throw new XMIException("xmi.import.error.cannot.set.property", name);
            }
            
            if(name == "xmi.id" && value.Length != 0) {
                myID = value;
                XMI11Import.addElement(value, myElement);
            }
            if(name == "name") {
                Entity oldRelement = myElement;
                // Renaming may return a different entity, so the import registry is updated to
                // point to the replacement.
                myElement = XMIAbstractElement.setRwiName(myElement, value);
                XMI11Import.replaceElement(oldRelement, myElement);
                return myElement;
            }
            return myElement;
        }

        /// After the construction of the element to the Collections this method is used for writing out the contents of this element.
        public virtual void  writeXMI11Content() {
            myWriter.writeStartTag("UML", "Namespace.ownedElement", true);
            // Children are only listed when the element really is a subsystem; otherwise an empty
            // ownedElement block is written.
            if (myElement.getUniqueName().getMetaclass() == SUBSYSTEM) {
                EntityEnumeration childs = ((Container) myElement).childEntities();
                for (Entity child = null; childs.hasMoreElements();) {
                    child = childs.next();
                    this.writeChild(child);
                }
            }
            myWriter.writeEndTag("UML", "Namespace.ownedElement");
        }

        /// Determines if a child has to be written into a Subsystem.
        /// @param child    child element to inspect
        public virtual void  writeChild(Entity child) {
            if (child == null)
                return;
            if (child.isDeleted())
                return; // do not write deleted elements
            System.String metaclass = child.getUniqueName().getMetaclass();
            // Classes that have an interface property are exported as components, the same as
            // Component elements.
            if ( metaclass == "Component"
				  || (metaclass == "EcoClass" && child.hasProperty("$interface"))){
                new XMIComponent(myWriter, child, myDiagram).writeXMI11Element();
            } else if (metaclass == SUBSYSTEM) {
                new XMISubsystem(myWriter, child, myDiagram).writeXMI11Element();
            } else if (metaclass == "Dependency Link") {
                // Dependencies are deferred to writeXMI11Element, which writes them after the
                // closing tag.
                this.secondPassItems.addElement(child);
            }

        }
    }
}
