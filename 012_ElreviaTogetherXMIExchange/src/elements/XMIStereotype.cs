using System;
using java.lang;
using java.util;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.elements {
    /// This class is mapped to the RWI Stereotypes element
    /// When writing XMI11Output, it cares about outputting these consistently with the UML.DTD
    /// version 1.1 (see there Foundation.ExtensionMechanisms.Stereotype)
    public class XMIStereotype : XMIAbstractElement {

        public const System.String STEREOTYPE                = "Stereotype";
      public const System.String STEREOTYPE_EXTENDEDELEMENT = "Stereotype.extendedElement";
        public const System.String STEREOTYPE_BASECLASS      = "Stereotype.baseClass";
        public const System.String STEREOTYPE_INCLUDE        = "include";
        public const System.String STEREOTYPE_EXTEND         = "extend";
        public const System.String STEREOTYPE_ENUM           = "enum";
        public const System.String STEREOTYPE_STRUCT         = "structure";
        public const System.String STEREOTYPE_UNION          = "union";
        public const System.String STEREOTYPE_CONSTRUCTOR    = "constructor";
        public const System.String STEREOTYPE_EXCEPTION      = "exception";
        public const System.String STEREOTYPE_VALUETYPE      = "valuetype";

        private System.String myStereotypeName;
        private System.String myBaseClass;
        private System.String myRef;
        private System.String myIcon;
        private bool      allowReferences;
        private bool      isSpecification;

        /// Constructor used when importing an XMI file
        public XMIStereotype() {
            this.allowReferences = false;
        }

        /// Constructor used when exporting to an XMI file
        public XMIStereotype(XMLWriter writer, System.String name, System.String baseClass, System.String idref) : base(writer) {
            this.myRef = idref;
            this.myStereotypeName = name;
            this.myBaseClass = baseClass;
            myName = STEREOTYPE;
            myID = XMI11Export.getDiagramElementID(this);
        }

        /// Writes out an XMI element
        /// Writes out an XMI element in XMI 1.1 format to the file stream
        public override void  writeXMI11Element(){
            // Association links carry this stereotype internally and are never exported as a
            // Stereotype element.
            if (this.myStereotypeName == "EcoAssociation Link")
                return;
            myWriter.writeComments("====================" + " " + myStereotypeName + " [Stereotype] " + "====================");

            myWriter.writeStartTag("UML", myName);
            myWriter.writeAttribute("xmi.id", myID);
            // For this export flavour any case of "interface" is written as "Interface".
            if (XMI11Export.isTCCSpecificExport() && myStereotypeName.ToUpper().Equals("INTERFACE")) {
                //Between intefaces and stereoypes there is a special fight for the word INTERFACE, we need Interface in XMI11.
                myWriter.writeAttribute("name", "Interface", true);
            } else {
                myWriter.writeAttribute("name", myStereotypeName, true);
            }
            myWriter.writeAttribute("visibility", "public");
            myWriter.writeAttribute("isSpecification", "false");
            myWriter.writeAttribute("icon", "");

            // This flavour writes baseClass as an attribute and an idref to the extended element;
            // the other writes baseClass as a CDATA child.
            if (XMI11Export.isUnisysExport()) {
                myWriter.writeAttribute("baseClass", myBaseClass);
                myWriter.writeCloseBrasket();
                myWriter.writeStartTag("UML", STEREOTYPE_EXTENDEDELEMENT, true);
                myWriter.writeStartTag("Foundation.Core.ModelElement");
                    myWriter.writeAttribute("xmi.idref", myRef);
                myWriter.writeCloseBrasket(true);
                myWriter.writeEndTag("UML", STEREOTYPE_EXTENDEDELEMENT);
                myWriter.writeEndTag("UML", myName);
            } else {
                if (myBaseClass != null && myBaseClass.Length != 0) {
                    myWriter.writeCloseBrasket();
                    myWriter.writeStartTag("UML", STEREOTYPE_BASECLASS, true);
                    myWriter.writeCDATA(myBaseClass);
                    myWriter.writeEndTag("UML", STEREOTYPE_BASECLASS);
                    myWriter.writeEndTag("UML", myName);
                } else {
                    // Without a base class the element is closed as an empty tag with no children.
                    myWriter.writeCloseBrasket(true);
                }
            }
        }

        /// Returns the name of the stereotyp
        public virtual System.String getName() {
            return myStereotypeName;
        }

        /// Returns the reference of the stereotyp
        public virtual System.String getReference() {
            return myRef;
        }

        /// Returns the baseclass of the stereotyp
        public virtual System.String getBaseClass() {
            return myBaseClass;
        }


        /// Sets the reference value of this XMI element
        /// @param ref    the referenced element
        public override void  setReference(System.String @ref){
            this.myRef = @ref;
            
            // In the first import pass only the reference is kept; stereotypes are registered
            // against their targets in later passes, once targets exist.
            if (XMI11Import.getPass() == 1) {
                return ;
            }

            // The reference may list several ids separated by spaces, and each one gets this
            // stereotype.
            java.util.StringTokenizer st = new java.util.StringTokenizer(@ref, " ", false);
            while (st.hasMoreElements()) {
                System.String t = st.nextToken();
                if (t != null && t.Length != 0) {
                    XMI11Import.addStereotype(t, this);
                }  else {
                    // A blank token is rejected as an error rather than skipped.
                    throw new XMIException("xmi.import.error.cannot.set.stereotype", myStereotypeName);
                }
            }
        }

        /// Allows or denies the referening of diagrams with in stereotypes
        public virtual void  allowReference(bool allow) {
            this.allowReferences = allow;
        }

        /// Sets a property value of an element.
        /// Sets a property value of the imported XMIElement. It maps the given property name and value to
        /// the right element properties and sets the values to the imported element.
        public override Entity  setProperty(System.String name, System.String value){
            // The attribute "xmi.id" allows referencing within the whole XML stream. This attribute will
            // be the critical point in XML import. Must write out.
            if(name == "xmi.id" && value != null && value.Length != 0) {
                myID = value;
                XMI11Import.addStereotypeById(myID, this);
            }
            // The value of the "name" attribute will become the stereotype name.
            else if(name == "name" && value != null) {
                myStereotypeName = value;
            }
            // The "visibility"attribute specifies permissions for other elements to reference the defined
            // element and can take one of the values "public", "private", "protected" or "package".
            else if(name == "visibility") {
                // Only the four UML visibility values are accepted; anything else aborts the
                // import of this element.
                if (value == "public" || value == "private" || value == "protected" || value == "package")
                    myVisibility = value;
                else
                    throw new XMIException("xmi.import.error.incorrect.attribute.value", name, value);
            }
            // The "isSpecification" attribute lets elements of a language enter the metamodel as a
            // meta-class without distingushing between class and instance level use of the language.
            // This attribute should be always false.
            else if(name == "isSpecification") {
                // Only the exact lowercase strings "true" and "false" are accepted.
                if (value == "true")
                    isSpecification = true;
                else if (value == "false")
                    isSpecification = false;
                else
                    throw new XMIException("xmi.import.error.incorrect.attribute.value", name, value);
            }
            // The "icon" attribute provides a visual representation of the defined element.
            else if(name == "icon") {
                myIcon = value;
            }
            // The "baseClass" attribute is used to identify the UML metamodel stereotype the defined
            // stereotype extends.  In UML1.x and UML 1.3 both tags point to the same element.
            // The value of the attribute must be the name of an metaclass in the reference meta-model (e.g. "Class")
            else if(name == "baseClass") {
                myBaseClass = value;
            }
            else if(name == "extendedElement") {
                setReference(value);
            }
            return null;
        }

        /// Sets a stereotype value of a given element.
        /// It maps the extracted Stereotype value to an Element and sets it.
        /// @param element RWI-Model Element
        public virtual void  setStereotype(Entity rwiElement) {

            if (rwiElement != null) {
                // The trailing ";" lets a single name and a ";"-separated list of names go through
                // the same loop.
                System.String stereotypes =  this.getName() + ";";

                java.util.StringTokenizer st = new java.util.StringTokenizer(stereotypes, ";");
                while (st.hasMoreElements()) {
                    System.String next =  st.nextToken();
                    this.stSetStereotype(rwiElement, next);
                }
            } else
                throw new XMIException("xmi.import.error.cannot.set.property2", "@stereotype", getName());

        }

        /// Sets the stereotype to a RWIElement
        /// @param rwiElement RWIElement or element which shoud get the stereotype
        /// @param st  StereotypeName.
        private void  stSetStereotype(Entity e, System.String st) {
            Diagnostic.print("Setting stereotype internal " + st + " to " + e.getPropertyValue("$name"));

            // this is a reserverd word: interface
            if (st.ToUpper().Equals("INTERFACE")) {
                // Any case of "interface" is stored in lowercase, so import and export agree on
                // the one spelling.
                st = "interface";
            }
            
            // The model is asked first, so a rejected value raises an import error instead of
            // being dropped silently.
            if (e.canSetPropertyValue("@stereotype", st)) {
                e.setPropertyValue("@stereotype", st);
            } else {
                throw new XMIException("xmi.import.error.cannot.set.property2", "@stereotype", st);
            }
        }

    }

}
