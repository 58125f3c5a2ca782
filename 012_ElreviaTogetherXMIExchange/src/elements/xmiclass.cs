/*
 * Converts class-like model entities to and from XMI 1.1 UML elements. The tag name comes from
 * myName and is compared with constants such as Class, Actor and AssociationClass. On export,
 * writeXMI11Element filters the entity, registers it as exported, and writes the start tag with
 * attributes and the stereotype chosen by writeClassType. writeXMI11Content then writes features
 * and owned elements and returns the relationship elements. Those and the dependencies it
 * collected are written only after the class end tag, so the two methods must run in that order.
 * On import, setProperty is called once per XMI attribute and maps each one onto the entity, which
 * it may replace with a stereotype-specific one.
 */
using System;
using java.util;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.XMIExchange.util;
using Enumeration = java.util.Enumeration;

namespace Elrevia.Together.XMIExchange.elements {

    public partial class XMIClass: XMIElementImpl {

        /// <summary>
        /// XMI element and tag names; writeXMI11Element compares myName with these to decide which
        /// optional attributes and sub-elements to write.
        /// </summary>
        public const string CLASS = "Class";

        public const string INTERFACE = "Interface";

        public const string ACTOR = "Actor";

        public const string USECASE = "UseCase";

        public const string CLASS_ISACTIVE = "Class.isActive";

        public const string USECASE_EXTENSIONPOINT = "UseCase.extensionPoint";

        public const string ASSOCIATIONCLASS = "AssociationClass";

        public const string ASSOCIATION_CONNECTION = "Association.connection";

        /// <summary>
        /// Role names passed to XMIAssociationEnd when an association class writes its two
        /// connection ends.
        /// </summary>
        public const string SUPPLIER = "supplier";

        public const string CLIENT = "client";

        private static Hashtable stereotypes;

        /// <summary>
        /// During import, when not null, this reference is registered under myID each time an
        /// xmi.id or stereotype attribute with a value is handled.
        /// </summary>
        protected Reference attributeType;

        /// <summary>
        /// Filled with Dependency Link children by writeXMI11Content and emptied out by
        /// writeXMI11Element after the class end tag, so dependencies end up as siblings of the
        /// class, not inside it.
        /// </summary>
        protected Vector dependencies;

        protected bool roseCompatible;

        /// <summary>
        /// Parent handed to createSpecificClass when an imported stereotype asks for a
        /// stereotype-specific replacement entity.
        /// </summary>
        private Entity parentEntity;

        /// <summary>
        /// Set to true by writeClassType once it has assigned and registered a class-kind
        /// stereotype.
        /// </summary>
        protected bool specific;

        /// <summary>
        /// Holds the value of the imported name attribute, used for datatype registration and in
        /// the namespace diagnostic.
        /// </summary>
        private string className;

        /// <summary>
        /// Receives the value of the imported namespace attribute.
        /// </summary>
        private string keyClassName;
        
        /// <summary>
        /// Name-only constructor; unlike the three-argument one it does not call initialize().
        /// </summary>
        public XMIClass(string name): base(name) {
        }

        /// <summary>
        /// initialize() runs right after the base constructor, before any writing can use the
        /// instance.
        /// </summary>
        public XMIClass(XMLWriter writer, Entity element, XMIDiagram diagram): base(writer, element, diagram) {
            initialize();
            roseCompatible = true;
        }

        /// <summary>
        /// Writes the class element, then its deferred dependencies and relationships as siblings
        /// after the end tag.
        /// </summary>
        public override void writeXMI11Element() {
            base.writeXMI11Element();
            Diagnostic.print("Writing Class "+ ((PropertyMap)myElement).getPropertyValue("$name"));
            // Entities that fail the Rose check or come from a .exe file are skipped entirely,
            // with nothing written.
            if (!isRoseCompatible()) {
                return;
            }
            String fileProp = ((PropertyMap)myElement).getPropertyValue("$file");
            if (fileProp != null && fileProp.EndsWith(".exe")) {
                return;
            }
            // Marking the entity as exported before writing anything means a later request for the
            // same entity, for example a nested class reached again, returns at the check above
            // instead of writing a duplicate.
            if (XMI11Export.isExported(myElement)) {
                return;
            }
            XMI11Export.addExportedElement(myElement, myID);
            Entity parent = myElement.getParent();
            // Must run before writeStereotype below, because it sets myStereotype from the
            // entity's $enum/$struct/... flags.
            writeClassType();
            myWriter.writeStartTag("UML", myName);
            myWriter.writeAttribute("xmi.id", myID);
            String name = ((PropertyMap)myElement).getPropertyValue("$name");
            myWriter.writeAttribute("name", name, true);
            myWriter.writeAttribute("visibility", visibilityValue());
            myWriter.writeAttribute("isSpecification", isSpecificationValue());
            myWriter.writeAttribute("isAbstract", isAbstractValue(), true);
            // For TCC-specific export, an abstract class also gets a $abstract tagged value
            // alongside the isAbstract attribute.
            if (XMI11Export.isTCCSpecificExport() && isAbstractValue().Equals("true")) {
                XMI11Export.addTaggedValue(myElement, myWriter, myID, "$abstract");
            }
            // Mirrors the import side: a Sealed property equal to the boolean true value becomes
            // changeability="frozen", and setProperty turns frozen back into Sealed.
            if (BooleanUtil.toPropertyValue(true).Equals(((PropertyMap)myElement).getPropertyValue("Sealed"))){
                    myWriter.writeAttribute("changeability", "frozen");
            }
            if (CLASS.Equals(myName) || ASSOCIATIONCLASS.Equals(myName)) {
                myWriter.writeAttribute("isActive", isActiveValue());
            }
            // ownerScope is written only when it is classifier; any other scope is omitted.
            if ("classifier".Equals(ownerScopeValue())) {
                myWriter.writeAttribute("ownerScope", ownerScopeValue());
            }
            String ns = ((PropertyMap)myElement).getPropertyValue("Namespace");
            if ( ns != null && ns.Length > 0) {
                myWriter.writeAttribute("namespace", ns);
            }
            writeStereotype();
            // Closes the start tag; the sub-elements written from here on are children of the
            // class element.
            myWriter.writeCloseBrasket();
            // Unisys export also needs an explicit namespace reference pointing at the diagram's
            // id.
            if (myDiagram != null && XMI11Export.isUnisysExport()) {
                myWriter.writeStartTag("UML", "ModelElement.namespace", true);
                myWriter.writeStartTag("Foundation.Core.Namespace");
                myWriter.writeAttribute("xmi.idref", myDiagram.getId());
                myWriter.writeCloseBrasket(true);
                myWriter.writeEndTag("UML", "ModelElement.namespace");
            }
          // The model is needed further down to look up the association that an association class
          // belongs to.
          Model model = InterchangeUtils.getExportData().getModel();
        Entity extEntity = null;
            String generalizationID;
            if ((extEntity != null)) {
                generalizationID = XMI11Export.getElementID(extEntity);
                myWriter.writeStartTag("UML", "GeneralizableElement.generalization", true);
                if (XMI11Export.isUnisysExport()) {
                    myWriter.writeStartTag("Foundation.Core.Generalization");
                    myWriter.writeAttribute("xmi.id", generalizationID);
                    myWriter.writeCloseBrasket(true);
                } else {
                    myWriter.writeStartTag("UML", "Generalization");
                    myWriter.writeAttribute("xmi.idref", generalizationID);
                    myWriter.writeCloseBrasket(true);
                }
                myWriter.writeEndTag("UML", "GeneralizableElement.generalization");
            }
            // Writes features, owned elements and extension points inside the open class element.
            // It returns the association-like relationships, which are written only after the end
            // tag.
            Enumeration members = writeXMI11Content();
            if (ASSOCIATIONCLASS.Equals(myName)) {
                // association_id must hold a decimal integer; if it is missing or malformed,
                // int.Parse throws and this class's export stops before its end tag.
                int assoc_id = int.Parse(((PropertyMap)myElement).getPropertyValue("association_id"));
                Entity assoc = (Entity)model.findElement(assoc_id);
          myWriter.writeStartTag("UML", ASSOCIATION_CONNECTION, true);
          // Both ends are built from the same association entity and this class's id, client
          // first, then supplier.
          XMIAssociationEnd client = new XMIAssociationEnd(myWriter, assoc, myDiagram, CLIENT, myID, null);
          client.writeXMI11Element();
          XMIAssociationEnd supplier = new XMIAssociationEnd(myWriter, assoc, myDiagram, SUPPLIER, myID, null);
          supplier.writeXMI11Element();
          myWriter.writeEndTag("UML", ASSOCIATION_CONNECTION);
      }
      myWriter.writeEndTag("UML", myName);
            // dependencies was filled by writeXMI11Content above, so this loop has to follow that
            // call.
            for (int i = 0; i < dependencies.size(); i++) {
                ElementWriter.writeElement(myWriter, (Entity)dependencies.elementAt(i), myDiagram);
            }
            // Relationships returned by writeXMI11Content are written in full here, after the
            // class element is closed.
            while (members.hasMoreElements()) {
                XMIElement element = (XMIElement)members.nextElement();
                element.writeXMI11Element();
            }
        }

        /// <summary>
        /// Creates the entity using this element's tag name (myName) as the kind.
        /// </summary>
        public override Entity createRwiElement(Entity parent) {
            return createRwiElement(myName, parent);
        }

        private void initStereotypes() {
       
        }
        
        /// <summary>
        /// Import handler called once per XMI attribute; it returns the possibly replaced entity,
        /// or null when there is no entity.
        /// </summary>
        public override Entity setProperty(string name, string value) {
            base.setProperty(name, value);
            if (myElement == null) {
                return null;
            }
            // A datatype is registered as soon as both id and name are known, whichever arrives
            // second. For example, xmi.id="c1" then name="Foo": the id call finds className null
            // and skips, and the name call registers c1 → Foo.
            if ("xmi.id".Equals(name) || "name".Equals(name)) {
                if ("name".Equals(name)) {
                    className = value;
                }
                if (myID != null && myID.Length > 0 && className != null && className.Length > 0) {
                    XMI11Import.addDatatype(myID, className);
                    Diagnostic.print("ADD DATATYPE, datatype \"" + className + "\"[" + myID + "] added");
                }
            }
            // Only non-empty values go through the stereotype step. The xmi.id case looks up a
            // stereotype recorded for this element's id; the stereotype case looks it up by the
            // stereotype's own id.
            if ("xmi.id".Equals(name) || "stereotype".Equals(name)) {
                if (value != null && value.Length > 0) {
                    XMIStereotype st = null;
                    if ("xmi.id".Equals(name)) {
                        st = XMI11Import.getStereotype(myID);
                    } else
                    if ("stereotype".Equals(name)) {
                        st = XMI11Import.getStereotypeById(value);
                    }
                    if (st != null) {
                        String stName = st.getName();
                        Entity e = null;
                        try {
                            // A failed creation is logged and leaves e null, so the current entity
                            // is kept.
                            e = createSpecificClass(parentEntity, stName);
                        } catch (XMIException exc) {
                            Diagnostic.printError(exc);
                        }
                        if (e != null) {
                            if (myElement != null) {
                                // Visibility, abstract, final and static flags are copied as
                                // booleans based on whether each property exists on the old
                                // entity. The name is set only after the old entity is deleted.
                                String elName = ((PropertyMap)myElement).getPropertyValue("$name");
                                ((PropertyMap)e).setPropertyValue("originalName", ((PropertyMap)myElement).getPropertyValue("originalName"));
                                ((PropertyMap)e).setPropertyValue("$private", BooleanUtil.toString(((PropertyMap)myElement).hasProperty("$private")));
                                ((PropertyMap)e).setPropertyValue("$abstract", BooleanUtil.toString(((PropertyMap)myElement).hasProperty("$abstract")));
                                ((PropertyMap)e).setPropertyValue("$final", BooleanUtil.toString(((PropertyMap)myElement).hasProperty("$final")));
                                ((PropertyMap)e).setPropertyValue("Static", BooleanUtil.toString(((PropertyMap)myElement).hasProperty("Static")));
                                myElement.delete();
                                ((PropertyMap)e).setPropertyValue("$name", elName);
                                // Drops the stereotype record that was just consumed, using the
                                // same kind of key it was found by.
                                if ("xmi.id".Equals(name)) {
                                    XMI11Import.removeStereotype(myID);
                                } else
                                if ("stereotype".Equals(name)) {
                                    XMI11Import.removeStereotypeById(value);
                                }
                            }
                            // From here on, later attributes apply to the replacement entity.
                            myElement = e;
                        }
                        // The element is registered under myID only when a stereotype was found,
                        // whether or not a replacement was made.
                        if (myElement != null) {
                            XMI11Import.addElement(myID, myElement);
                        }
                    }
                    if (attributeType != null) {
                        XMI11Import.addReference(myID, attributeType);
                    }
                    // Returns early, so an id or stereotype attribute never reaches the checks
                    // below.
                    return myElement;
                }
            }
            if ("visibility".Equals(name)) {
                // Visibility is applied only to EcoClass entities that lack the $interface
                // property; for anything else it is ignored.
                if ("EcoClass".Equals(myElement.getUniqueName().getMetaclass()) && !((PropertyMap)myElement).hasProperty("$interface")) {
                    XMIAbstractElement.setVisibility(myElement, value);
                }
            } else if ("ownerScope".Equals(name)) {
                setOwnerScope(value);
            } else if ("changeability".Equals(name)) {
                if ("frozen".Equals(value)) {
                    // Sealed is set only if the entity accepts that value, so frozen on a kind
                    // without Sealed is silently dropped.
                    if (((PropertyMap)myElement).canSetPropertyValue("Sealed", BooleanUtil.toPropertyValue(true))) {
                        ((PropertyMap)myElement).setPropertyValue("Sealed", BooleanUtil.toPropertyValue(true));
                    }
                }
            } else if ("namespace".Equals(name)) {
                Diagnostic.print("Found namespace \"" + value + "\" for class \"" + className+"\"");
                keyClassName = value;
            }
            return myElement;
        }
        
        /// <summary>
        /// Sorts children into five groups by metaclass, writes three of them in place, and returns
        /// the association-like links for later writing.
        /// </summary>
        public virtual Enumeration writeXMI11Content() {
            Diagnostic.print("Processing Class members");
            Vector relationships = new Vector();
            Vector attributes = new Vector();
            Vector nested = new Vector();
            Vector nestedClasses = new Vector();
            Vector extensionPoints = new Vector();
            EntityEnumeration children = ((Container)myElement).childEntities();
            while (children.hasMoreElements()) {
                Entity child = (Entity)children.next();
                String childMetaClass = child.getUniqueName().getMetaclass();
                Diagnostic.print("\tProcessing class child "+childMetaClass +" "
                        + ((PropertyMap)child).getPropertyValue("$name"));
                // Generalization and implementation links go under Namespace.ownedElement;
                // dependency links are only collected here for the caller to write.
                if ("EcoGeneralization Link".Equals(childMetaClass) || "Implementation Link".Equals(childMetaClass)) {
                    nested.addElement(child);
                } else if ("Dependency Link".Equals(childMetaClass)) {
                    dependencies.addElement(child);
                } else if ("EcoClass".Equals(childMetaClass)) {
                    // Nested EcoClass children are wrapped in their own XMIClass, so they go
                    // through the same filtering and exported-once check.
                    nestedClasses.addElement(new XMIClass(myWriter, child, myDiagram));
                } else if ("Extension Point".Equals(childMetaClass)) {
                    extensionPoints.addElement(new XMIExtensionPoint(myWriter, child));
                } else {
                    // Every metaclass not matched above is treated as a feature and written under
                    // Classifier.feature.
                    attributes.addElement(child);
                }
            }
            if (!attributes.isEmpty()) {
                myWriter.writeStartTag("UML", "Classifier.feature", true);
                for (int i = 0; i < attributes.size(); i++) {
                    Entity  attr = (Entity)attributes.elementAt(i);
                    XMIElement added = null;
                    String attrType = attr.getUniqueName().getMetaclass();
                    // These five link kinds are written with the false flag, and the returned
                    // element, when not null, is kept and returned to the caller for writing after
                    // the class end tag.
                    if ("EcoAssociation Link".Equals(attrType) || "Aggregates Link".Equals(attrType) ||
                            "Extends Link".Equals(attrType) || "Communicates Link".Equals(attrType)
                            || "Includes Link".Equals(attrType)) {
                        added = ElementWriter.writeElement(myWriter, attr, myDiagram, false);
                        if (added != null) {
                            relationships.addElement(added);
                        }
                    } else {
                        ElementWriter.writeElement(myWriter, attr, myDiagram);
                    }
                }
                myWriter.writeEndTag("UML", "Classifier.feature");
            }
            if (!nested.isEmpty() || !nestedClasses.isEmpty() || !dependencies.isEmpty()) {
                myWriter.writeStartTag("UML", "Namespace.ownedElement", true);
                // Within ownedElement, nested classes are written before generalization and
                // implementation links.
                for (int i = 0; i < nestedClasses.size(); i++) {
                    if (nestedClasses.elementAt(i) is XMIElement){
                        ((XMIElement)nestedClasses.elementAt(i)).writeXMI11Element();
                    }
                }
                for (int i = 0; i < nested.size(); i++) {
                    ElementWriter.writeElement(myWriter, (Entity)nested.elementAt(i), myDiagram);
                }
                myWriter.writeEndTag("UML", "Namespace.ownedElement");
            }
            if (!extensionPoints.isEmpty()) {
                myWriter.writeStartTag("UML", USECASE_EXTENSIONPOINT, true);
                for (int i = 0; i < extensionPoints.size(); i ++) {
                    ((XMIElement)extensionPoints.elementAt(i)).writeXMI11Element();
                }
                myWriter.writeEndTag("UML", USECASE_EXTENSIONPOINT);
            }
            return relationships.elements();
        }

        /// <summary>
        /// Outside Rose-specific export every element passes. Otherwise an Actor is rejected on any
        /// known diagram kind other than Use Case Diagram. An entity whose metaclass is Interface
        /// is rejected on any known diagram kind other than Component Diagram. An unknown diagram
        /// kind never rejects.
        /// </summary>
        protected internal override bool isRoseCompatible() {
            if (!XMI11Export.isRoseSpecificExport()) {
                return true;
            }
            bool compatible = true;
            String diagramClass = null;
            if (myDiagram != null) {
                Entity phDiagram = myDiagram.getPhysicalDiagram();
                if (phDiagram != null) {
                    diagramClass = phDiagram.getUniqueName().getMetaclass();
                }
            }
            if (ACTOR.Equals(myName) && (diagramClass != null) && !"Use Case Diagram".Equals(diagramClass)) {
                compatible = false;
            }
            if (INTERFACE.Equals(myElement.getUniqueName().getMetaclass()) &&
                (diagramClass != null) && !diagramClass.Equals("Component Diagram")) {
                    compatible = false;
                }
            if (!compatible) {
                // A rejected element is recorded against its physical diagram when one exists and
                // also against null.
                if (myDiagram != null) {
                    XMI11Export.addIncompatibleElement(myElement, myDiagram.getPhysicalDiagram());
                }
                XMI11Export.addIncompatibleElement(myElement, null);
            }
            return compatible;
        }

        /// <summary>
        /// Writes the entity's invariants property as a tagged value for this element id.
        /// </summary>
        public virtual void writeInvariants() {
            XMI11Export.addTaggedValue(myElement, myWriter, myID, "invariants");
        }
        
        /// <summary>
        /// Picks the first matching flag in the order enum, struct, union (either $union or union),
        /// valuetype, exception. For example, an entity with both $struct and $exception gets
        /// structure. If none matches, myStereotype keeps its previous value.
        /// </summary>
        public virtual void writeClassType() {
           if (((PropertyMap)myElement).hasProperty("$enum")) {
                myStereotype = new XMIStereotype(myWriter, "enum", CLASS, myID);
           } else if (((PropertyMap)myElement).hasProperty("$struct")) {
                myStereotype = new XMIStereotype(myWriter, "structure", CLASS, myID);
           } else if (((PropertyMap)myElement).hasProperty("$union") || ((PropertyMap)myElement).hasProperty("union")) {
                myStereotype = new XMIStereotype(myWriter, "union", CLASS, myID);
           } else if (((PropertyMap)myElement).hasProperty("$valuetype")) {
                myStereotype = new XMIStereotype(myWriter, "valuetype", CLASS, myID);
           } else if (((PropertyMap)myElement).hasProperty("$exception")) {
                myStereotype = new XMIStereotype(myWriter, "exception", CLASS, myID);
           }
           // Registers whichever stereotype is now set and marks the class as specific.
           if (myStereotype != null) {
                XMI11Export.addStereotype(myStereotype);
                specific = true;
           }
        }

        /// <summary>
        /// Returns null in every case here, so setProperty keeps the current entity unless a
        /// derived class overrides this virtual method.
        /// </summary>
        public virtual Entity createSpecificClass(Entity parent, string classType) {
            if (parent == null) {
                return null;
            }
            return null;
        }

        /// <summary>
        /// Returns the name last received through the imported name attribute, or null if none has
        /// arrived.
        /// </summary>
        public virtual string getClassName() {
            return className;
        }

    }

}
