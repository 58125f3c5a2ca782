/*
 * Exports a use case system boundary to XMI 1.1 and creates one in the model on import. The export
 * constructor decides once whether the boundary itself is written. If it is not, the element is
 * registered as incompatible and no ID is assigned. writeXMI11Element either wraps the children in
 * a Boundary element with a Namespace.ownedElement section, or writes each child directly so that
 * the children still reach the output. setProperty records the imported ID and, when a name
 * arrives, swaps in the renamed model element.
 */
using System;
using java.lang;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.elements {
    /// This class is responsible for exporting the boundary of an usecase diagram using XMI 1.1
    public class XMISystemBoundary : XMIElementImpl {

        public const System.String BOUNDARY = "Boundary";

		private bool exportBoundary;

        /// Simple constructor
        public XMISystemBoundary() {
        }

        /// Constructor for the export process
        public XMISystemBoundary(XMLWriter writer, Entity element, XMIDiagram diagram) : base(writer, element, diagram) {
            myName = BOUNDARY;
			// The boundary is exported only for a TCC-specific export that is not also
			// Rose-specific. A non-TCC export, or a TCC export that is Rose-specific, goes to the
			// incompatible list instead.
			this.exportBoundary = false;
            if (! XMI11Export.isTCCSpecificExport()) {
				XMI11Export.addIncompatibleElement(element, null);
			} else if (XMI11Export.isRoseSpecificExport()) {
				XMI11Export.addIncompatibleElement(element, null);
			} else {
				this.exportBoundary = true;
			}
			// myID and the tagged values are set only on the exported path, and writeXMI11Element
			// reads myID only under the same flag.
			if (this.exportBoundary) {
            	myID = XMI11Export.getElementID(myElement);
            	this.writeTaggedValues();
			}
        }

        /// Write an XMI element for the export process
        /// @exception Exception if there is an error
        public override void  writeXMI11Element(){
            base.writeXMI11Element();
			System.String name, parentID;
			if (this.exportBoundary) {
				Diagnostic.print("Writing boundary " + myElement.getPropertyValue("$name"));
            	// Returning here also skips the children, so a boundary that is reached twice
            	// writes its contents once.
            	if (XMI11Export.isExported(this.myElement)) 
                	return;
            	XMI11Export.addExportedElement(this.myElement, myID);
	            name = myElement.getPropertyValue("$name");
    	        myWriter.writeStartTag("UML", myName);
        	    myWriter.writeAttribute("xmi.id", myID);
            	myWriter.writeAttribute("name", name, true);
            	myWriter.writeAttribute("visibility", visibilityValue());
            	myWriter.writeAttribute("isSpecification", isSpecificationValue());
				myWriter.writeAttribute("isAbstract", isAbstractValue(), true);
				this.writeStereotype();
            	myWriter.writeCloseBrasket();

	            if (XMI11Export.isUnisysExport()) {
    	            myWriter.writeStartTag("UML", "ModelElement.namespace", true);
        	        myWriter.writeStartTag("Foundation.Core.Namespace");
					parentID = "";
					// For Unisys, the namespace reference uses the model ID when one exists and
					// falls back to the boundary's own element ID otherwise.
					if (XMI11Export.hasModelID(myElement)) {
						parentID = XMI11Export.getModelID(myElement);
					} else {
						parentID = XMI11Export.getElementID(myElement);
					}
					myWriter.writeAttribute("xmi.idref", parentID);
	                myWriter.writeCloseBrasket(true);
    	            myWriter.writeEndTag("UML", "ModelElement.namespace");
				}
	            myWriter.writeStartTag("UML", "Namespace.ownedElement", true);
			}
			// Children are written in both modes. Without the boundary, they appear at the current
			// level with no wrapper, and this path has no isExported check.
			Entity children = myElement;
			if (children != null) {
				EntityEnumeration childs = ((Container) children).childEntities();
				for (Entity child = null; childs.hasMoreElements();) {
    	            child = childs.next();
					ElementWriter.writeElement(myWriter, child, myDiagram);
				}
			}
			if (this.exportBoundary) {
        	    myWriter.writeEndTag("UML", "Namespace.ownedElement");
				myWriter.writeEndTag("UML", myName);
			}
        }

        /// Creates an RWI Element
        /// @throws XMIException
        public override Entity  createRwiElement(Entity parent){
            // Import creates the metaclass "System Boundary", not "Boundary", and assumes the
            // parent is a Container.
            if(((Container) parent).canCreateChildEntity("System Boundary", null)) {
                myElement = ((Container) parent).createChildEntity("System Boundary", null);
            } else {
                throw new XMIException("xmi.import.error.cannot.create", BOUNDARY);
            }
            if (myElement != null)
                Diagnostic.print(myElement.getUniqueName().getMetaclass() + " '" + myElement.getPropertyValue("$name") + "' created successfully");
            else
                Diagnostic.print("Failed to create Boundary");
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
            // setRwiName may return a different entity. The old and new entities are both handed
            // to replaceElement, and the new one becomes myElement.
            if(name == "name") {
                Entity oldRelement = myElement;
                myElement = XMIAbstractElement.setRwiName(myElement, value);
                XMI11Import.replaceElement(oldRelement, myElement);
                return myElement;
            }
            return myElement;
        }


    }
}
