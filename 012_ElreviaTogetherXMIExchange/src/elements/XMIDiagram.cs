/*
 * Converts a diagram entity to and from an XMI 1.1 UML Diagram element. On export the constructor
 * reads the entity's name and metaclass and registers the diagram with XMI11Export unless it is
 * already registered. It then walks the entity's reference tree through collectElements to fill
 * the element views that writeXMI11Diagram later writes under Diagram.element. On import,
 * setProperty receives XMI attributes one at a time; the owner attribute, during import pass 1,
 * stores the owner ID and calls createRwiDiagram, which picks a target package or project and
 * creates or reuses the matching diagram. Static helpers turn element bounds into a
 * comma-separated position string and back, and restorePositions leaves its last result in static
 * fields that width and height read.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using java.awt;
using java.lang;

namespace Elrevia.Together.XMIExchange.elements
{
    /// <summary>
    /// The constructor that takes a writer builds an instance for export; the parameterless
    /// constructor builds one for import, whose state then arrives through setProperty.
    /// </summary>
    public class XMIDiagram : XMIAbstractElement
    {
        /// <summary>
        /// XMI tag, attribute and diagram-type names used by the UML Diagram element.
        /// </summary>
        public const System.String DIAGRAM = "Diagram";
        public const System.String DIAGRAM_OWNER = "Diagram.owner";
        public const System.String DIAGRAM_ELEMENT = "Diagram.element";
        public const System.String NAME_MODULEDIAGRAM = "ModuleDiagram";
        public const System.String TYPE_COLLABORATIONDIAGRAM = "CollaborationDiagram";
        public const System.String TYPE_SEQUENCEDIAGRAM = "SequenceDiagram";
        public const System.String DIAGRAMTYPE = "diagramType";
        public const System.String TOOLNAME = "toolName";
        public const System.String STYLE = "style";
        public const System.String USECASE_VIEW = "Use Case View";
        public const System.String USECASEMODEL = "useCaseModel";

        /// <summary>
        /// The model's diagram entity. Export passes it into the constructor; import leaves it null
        /// until createRwiDiagram creates or finds it.
        /// </summary>
        public Elrevia.Together.OpenAPI3.Model.Elements.Entity myRwiDiagram;
        
        public System.String myDiagramName;

        public System.String myDiagramType;

        /// <summary>
        /// Filled by addMessage and handed back by getMessages.
        /// </summary>
        public Elrevia.Together.XMIExchange.util.XMIElementCollector myMessageCollector;

        public Elrevia.Together.XMIExchange.util.ElementCollector
            myDependencyCollector;

        /// <summary>
        /// Views of the diagram's elements, gathered by collectElements and written inside
        /// Diagram.element.
        /// </summary>
        public Elrevia.Together.XMIExchange.util.XMIElementCollector myElementViewCollector;

        /// <summary>
        /// True when this entity was already registered before this instance was built, so
        /// writeXMI11Diagram writes nothing and the diagram is not emitted twice.
        /// </summary>
        public bool myExported;

        /// <summary>
        /// XMI ID of the owning element; if it is empty at write time, the main model ID replaces
        /// it.
        /// </summary>
        public System.String myOwnerID;

        /// <summary>
        /// These static fields hold the result of the most recent restorePositions call and are
        /// shared by all instances; width and height return the last two.
        /// </summary>
        private static int x;
        private static int y;
        private static int iw;
        private static int ih;

        /// <summary>
        /// Import constructor: the ID, name, type and owner are set afterwards through setProperty.
        /// </summary>
        public XMIDiagram()
        {
        }

        /// <summary>
        /// Export constructor. It reads the entity's identity, decides whether this instance owns
        /// the export, applies the type override, resolves the owner, and collects element views,
        /// in that order.
        /// </summary>
        public XMIDiagram(
            Elrevia.Together.XMIExchange.util.XMLWriter writer,
            Elrevia.Together.OpenAPI3.Model.Elements.Entity diagram,
            System.String type)
            : base(writer)
        {
            myRwiDiagram = diagram;
            if (myRwiDiagram != null)
            {
                // The "$name" property supplies the diagram name that is written as the XMI name
                // attribute.
                myDiagramName = ((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap)myRwiDiagram).getPropertyValue("$name"
                    );
                // The default diagram type is the entity's metaclass; a non-empty type argument
                // replaces it further down.
                myDiagramType = ((Elrevia.Together.OpenAPI3.Model.Elements.Element)myRwiDiagram
                    ).getUniqueName().getMetaclass();
            }
            myMessageCollector = new Elrevia.Together.XMIExchange.util.XMIElementCollector();
            myDependencyCollector = new Elrevia.Together.XMIExchange.util.ElementCollectorImpl(true
                );
            myElementViewCollector = new Elrevia.Together.XMIExchange.util.XMIElementCollector
                (true);
            // The ID is looked up before registration, so addExportedElement below stores the
            // entity under this same ID.
            myID = Elrevia.Together.XMIExchange.util.XMI11Export.getElementID(myRwiDiagram);
            Elrevia.Together.XMIExchange.util.Diagnostic.print("DiagramConstructor "
                 + myDiagramType 
                + " " 
                + myDiagramName 
                + " " 
                + myID);
            // The diagram is registered only once: it must be an exported type and not yet be
            // marked as an exported diagram or an exported element.
            if (Elrevia.Together.XMIExchange.util.XMI11Export.isExportedType(myRwiDiagram) &&
                 !Elrevia.Together.XMIExchange.util.XMI11Export.isExportedDiagram(myRwiDiagram) &&
                 !Elrevia.Together.XMIExchange.util.XMI11Export.isExported(myRwiDiagram))
            {
                Elrevia.Together.XMIExchange.util.Diagnostic.print("\tNOT EXPORTED");
                myExported = false;
                // All three registrations happen together, so any later XMIDiagram for the same
                // entity fails the check above and marks itself as already exported.
                Elrevia.Together.XMIExchange.util.XMI11Export.addDiagram(
                    this);
                Elrevia.Together.XMIExchange.util.XMI11Export.addExportedElement(
                    myRwiDiagram, myID);
                Elrevia.Together.XMIExchange.util.XMI11Export.addExportedDiagram(
                    myRwiDiagram);
            }
            else
            {
                Elrevia.Together.XMIExchange.util.Diagnostic.print("\tALREADY EXPORTED");
                // The instance is kept, but writeXMI11Diagram will return at once for it.
                myExported = true;
            }
            // An empty type keeps the metaclass read above.
            if (!"".Equals(type))
            {
                setDiagramType(type);
            }
            // The owner is the ID of the entity's parent, which writeXMI11Diagram emits as
            // Diagram.owner.
            myOwnerID = Elrevia.Together.XMIExchange.util.XMI11Export.getElementID((((Elrevia.Together.
                OpenAPI3.Model.Elements.Element)diagram).getParent()));
            Elrevia.Together.OpenAPI3.Model.Enums.ReferenceEnumeration references
                 = ((Elrevia.Together.OpenAPI3.Model.Elements.ReferenceContainer)((Elrevia.Together.
                OpenAPI3.Model.Elements.ReferenceCollection)myRwiDiagram)).references();
            // Views are collected at construction time, so later changes to the diagram's
            // references do not reach this instance.
            collectElements(references);
        }

        public virtual Elrevia.Together.OpenAPI3.Model.Elements.Entity
            getPhysicalDiagram()
        {
            return myRwiDiagram;
        }

        /// <summary>
        /// Wraps one referenced entity in an XMIDiagramElement, which receives the shared writer,
        /// the diagram and the chosen XMI ID, and queues it for Diagram.element.
        /// </summary>
        public virtual void addElementView(
            Elrevia.Together.OpenAPI3.Model.Elements.Entity element,
            System.String id,
            Elrevia.Together.OpenAPI3.Model.Elements.Reference reference
            )
        {
            XMIDiagramElement ed = new XMIDiagramElement(
                myWriter, element, myRwiDiagram, id, reference);
            myElementViewCollector.addXMIElement(ed);
        }

        public virtual System.String getDiagramName()
        {
            return myDiagramName;
        }

        
        public virtual System.String getDiagramType()
        {
            return myDiagramType;
        }

        public virtual void setDiagramType(System.String type)
        {
            myDiagramType = type;
        }

        
        public virtual void addMessage(XMIMessage message)
        {
            myMessageCollector.addXMIElement(message);
        }

        public virtual
            void addDependency(Elrevia.Together.OpenAPI3.Model.Elements.Entity
            dependency)
        {
            myDependencyCollector.addElement(dependency);
        }

       
        public virtual
            Elrevia.Together.XMIExchange.util.ElementCollector getMessages
            ()
        {
            return myMessageCollector;
        }

       
        public virtual void setOwner(System.String ownerID)
        {
            myOwnerID = ownerID;
        }

        /// <summary>
        /// An owner reference acts only in import pass 1, where it sets the owner and creates the
        /// diagram at once; in other passes the call is ignored.
        /// </summary>
        public override void setReference(System.String idref)
        {
            if (Elrevia.Together.XMIExchange.util.XMI11Import.getPass() == 1)
            {
                setOwner(idref);
                createRwiDiagram();
            }
        }

        public virtual System.String getOwner()
        {
            return myOwnerID;
        }

        /// <summary>
        /// Import path for XMI attributes. Because "owner" triggers createRwiDiagram with the
        /// current name and type, "name" and "diagramType" have to arrive before "owner" to take
        /// effect on the created diagram.
        /// </summary>
        public override
            Elrevia.Together.OpenAPI3.Model.Elements.Entity setProperty(System.String
             name, System.String value)
        {
            // A null or empty name, or a null value, throws XMIException with the value attached.
            if ((name == null) || "".Equals(name) || (value == null))
            {
                throw new Elrevia.Together.XMIExchange.util.XMIException("xmi.import.error.cannot.set.name"
                    , value);
            }
            // An empty xmi.id is ignored, so any earlier ID is kept.
            if ("xmi.id".Equals(name) && !"".Equals(value))
            {
                myID = value;
            }
            else if ("name".Equals(name))
            {
                myDiagramName = value;
            }
            else if ("diagramType".Equals(name))
            {
                myDiagramType = value;
            }
            else if ("owner".Equals(name))
            {
                setReference(value);
            }
            // This is null until an owner attribute has triggered createRwiDiagram in pass 1.
            return myRwiDiagram;
        }

        /// <summary>
        /// Produces "cx,cy,w,h," with each number multiplied by 3, where cx and cy are the
        /// element's center in diagram coordinates. Example: Left 10, Top 20, Width 40, Height 30
        /// inside a parent at 5,5 gives x 15, y 25, then centers 35 and 40, and the result
        /// "105,120,120,90,". It returns null when either argument is null or the element has no
        /// Left or Top.
        /// </summary>
        public static System.String convertPositions(Elrevia.Together.OpenAPI3.Model.Elements.Reference
            rwiElement, Elrevia.Together.OpenAPI3.Model.Elements.Entity rwiDiagram)
        {
            if ((rwiElement == null) || (rwiDiagram == null))
            {
                return null;
            }
            // These bounds are relative to the element's parent reference, so the parent offsets
            // are added below.
            Rectangle rect = getBounds(rwiElement);
            if (rect == null)
            {
                return null;
            }
            int x = rect.x;
            int y = rect.y;
            int w = rect.width;
            int h = rect.height;
            Elrevia.Together.OpenAPI3.Model.Elements.Reference reference1 = rwiElement
                .getParentReference();
            // Climbs parent references until it reaches the ReferenceCollection, which is the
            // diagram itself, adding each parent's Left and Top. Parents without positions add
            // nothing.
            while (!(reference1 is ReferenceCollection))
            {
                rect = getBounds(reference1);
                if (rect != null)
                {
                    x = x + rect.x;
                    y = y + rect.y;
                }
                reference1 = reference1.getParentReference();
            }
            // Each part ends with a comma, so the string carries a trailing comma; readPositions
            // accepts it because StringTokenizer skips the empty tail.
            System.String str1 = com.ms.vjsharp.lang.StringImpl.createString(new StringBuffer().append((x
                + w / 2) 
                * 3)
                .append(",").ToString() 
                + new StringBuffer().append((y + h / 2) 
                    * 3)
                    .append(",").ToString() 
                + new StringBuffer().append(w 
                        * 3)
                        .append(",").ToString()
                         + new StringBuffer().append(h * 3)
                    .append(",").ToString());
            Elrevia.Together.XMIExchange.util.Diagnostic.print("Save Positions: x="
                 +
                x + ", y=" + y + ", w=" + w + ", h=" + h + ", string=" + str1);
            return str1;
        }

        /// <summary>
        /// Reads Left, Top, Width and Height as text. It returns null when Left or Top is absent; a
        /// missing Width or Height becomes 0.
        /// </summary>
        private static Rectangle getBounds(Elrevia.Together.OpenAPI3.Model.Elements.Reference
             reference)
        {
            System.String x = ((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap)reference
                ).getPropertyValue("Left");
            System.String y = ((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap)reference
                ).getPropertyValue("Top");
            System.String w = ((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap)reference
                ).getPropertyValue("Width");
            System.String h = ((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap)reference
                ).getPropertyValue("Height");
            if ((x == null) || (y == null))
            {
                return null;
            }
            Elrevia.Together.XMIExchange.util.Diagnostic.print("@@@ w=[" + w + "]"
                 + ", h=[" + h + "]");
            if ((w == null) || "0".Equals(w))
            {
                w = "0";
            }
            if ((h == null) || "0".Equals(h))
            {
                h = "0";
            }
            // Integer.parseInt throws NumberFormatException if any value is not a plain integer.
            return new Rectangle(Integer.parseInt(x), Integer.parseInt(y), Integer.parseInt(w), Integer.parseInt(h));
        }

        /// <summary>
        /// Parses the string written by convertPositions into a Rectangle that still holds the
        /// center and the tripled sizes. It returns null for a null or empty string.
        /// </summary>
        private static Rectangle readPositions(System.String positions)
        {
            if ((positions == null) || "".Equals(positions))
            {
                return null;
            }
            positions = positions.Trim();
            StringBuffer buf = new StringBuffer(positions);
            StringBuffer newbuf = new StringBuffer();
            int i = 0;
            while (i < buf.length())
            {
                // Only digits and commas are kept; every other character, including spaces, signs
                // and dots, is dropped before tokenizing.
                if ((java.lang.Character.isDigit(buf.charAt(i)) || (buf.charAt(i) == ',')))
                {
                    newbuf.append(buf.charAt(i));
                }
                i++;
            }
            positions = newbuf.ToString();
            java.util.StringTokenizer tokenizer = new java.util.StringTokenizer(positions,
                 ",");
            // Exactly four numbers are read; if fewer remain, StringTokenizer.nextToken throws
            // NoSuchElementException, and any extra numbers are ignored.
            int x = Integer.parseInt(tokenizer.nextToken());
            int y = Integer.parseInt(tokenizer.nextToken());
            int w = Integer.parseInt(tokenizer.nextToken());
            int h = Integer.parseInt(tokenizer.nextToken());
            return new Rectangle(x, y, w, h);
        }

        /// <summary>
        /// Reverses convertPositions on an existing reference: it writes Left, Top, Width and
        /// Height relative to the parent and sets UserSize to true. It does nothing if the string
        /// is null or empty.
        /// </summary>
        public static void restorePositions(System.String positions, Elrevia.Together.OpenAPI3.Model.Elements.Reference
             reference)
        {
            Rectangle rect = readPositions(positions);
            if (rect == null)
            {
                return;
            }
            int x = rect.x;
            int y = rect.y;
            int w = rect.width;
            int h = rect.height;
            // Converts the center back to the top-left corner and undoes the factor of 3. Example:
            // "105,120,120,90," gives x (105-60)/3 = 15, y (120-45)/3 = 25, width 40, height 30.
            // Integer division truncates each step.
            XMIDiagram.x = (x - w / 2) / 3;
            XMIDiagram.y = (y - h / 2) / 3;
            XMIDiagram.iw = w / 3;
            XMIDiagram.ih = h / 3;
            Elrevia.Together.OpenAPI3.Model.Elements.Reference reference1 = reference.
                getParentReference();
            // Subtracts each parent's Left and Top in the same order convertPositions added them.
            // With a parent at 5,5 the example ends at Left 10, Top 20.
            while (!(reference1 is Elrevia.Together.OpenAPI3.Model.Elements.ReferenceCollection))
            {
                rect = getBounds(reference1);
                if (rect != null)
                {
                    XMIDiagram.x = XMIDiagram.x - rect.x;
                    XMIDiagram.y = XMIDiagram.y - rect.y;
                }
                reference1 = reference1.getParentReference();
            }
            ((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap)reference).setPropertyValue(
                "Left", new Integer(XMIDiagram.x).ToString());
            ((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap)reference).setPropertyValue(
                "Top", new Integer(XMIDiagram.y).ToString());
            ((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap)reference).setPropertyValue(
                "Width", new Integer(XMIDiagram.iw).ToString());
            ((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap)reference).setPropertyValue(
                "Height", new Integer(XMIDiagram.ih).ToString());
            ((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap)reference).setPropertyValue(
                "UserSize", System.Convert.ToString(true));
            Elrevia.Together.XMIExchange.util.Diagnostic.print("restorePositions: "
                 +
                XMIDiagram.x + "," + XMIDiagram.y + "," + XMIDiagram.iw + "," + XMIDiagram.ih);
        }

        /// <summary>
        /// Creates or reuses the model diagram for the imported type and name, registers it under
        /// myID with XMI11Import, and returns it. The result is null when the type is not
        /// recognised.
        /// </summary>
        public virtual
            Elrevia.Together.OpenAPI3.Model.Elements.Entity createRwiDiagram()
        {
            Elrevia.Together.XMIExchange.util.Diagnostic.print("Creating diagram "
                 + myDiagramName
                + " " 
                + myDiagramType);
            bool setName = true;
            // The default target is the project; it is replaced when the owner resolves to a
            // package.
            Elrevia.Together.OpenAPI3.Model.Elements.Entity owner = Elrevia.Together.XMIExchange.util.
                XMI11Import.getElement(getOwner());
            Elrevia.Together.OpenAPI3.Model.Elements.Entity rwiModel = Elrevia.Together.XMIExchange.util.
                InterchangeUtils.getImportData().getProject();
            // An owner that is itself an EcoPackage becomes the container directly.
            if ((owner != null) && "EcoPackage".Equals(owner.getUniqueName().getMetaclass()))
            {
                rwiModel = owner;
            }
            else
            {
                // Otherwise the owner's XMI element is looked up and its parent is used. That
                // parent is accepted only if it is an EcoPackage or a Project; any other kind
                // leaves the project as the target.
                XMIElement parent = Elrevia.Together.XMIExchange.util.XMI11Import.
                    getXMIElement(getOwner());
                if (parent != null)
                {
                    owner = ((XMIAbstractElement)parent).getParent();
                }
                if (owner != null)
                {
                    if ("EcoPackage".Equals(owner.getUniqueName().getMetaclass()) || "Project".Equals(owner.getUniqueName().getMetaclass())
                        )
                    {
                        rwiModel = owner;
                    }
                }
                if (owner == null)
                {
                    rwiModel = Elrevia.Together.XMIExchange.util.InterchangeUtils.getImportData().getProject();
                }
            }
            // A class diagram whose name equals its package's name maps onto that package's
            // default diagram instead of a new one, and its name is left unchanged. Example:
            // "Orders" inside package "Orders" reuses the default; "Overview" inside "Orders"
            // creates a new "Class Diagram".
            if ("ClassDiagram".Equals(myDiagramType))
            {
                if (((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap)rwiModel).getPropertyValue("$name").
                    Equals(myDiagramName))
                {
                    Elrevia.Together.XMIExchange.util.Diagnostic.print("ClassDiagram should not be created"
                        );
                    myRwiDiagram = Elrevia.Together.XMIExchange.util.XMI11Import.
                        getDefaultReferenceCollection(rwiModel);
                    setName = false;
                    Elrevia.Together.XMIExchange.util.Diagnostic.print("Default diagram1: "
                         + myRwiDiagram
                         +
                        " : " + ((myRwiDiagram == null ? "" : ((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap
                        )myRwiDiagram).getPropertyValue("$name"))));
                }
                else
                {
                    myRwiDiagram = Elrevia.Together.XMIExchange.util.XMI11Import.
                        createRwiDiagram(rwiModel, "Class Diagram");
                }
            }
            else if ("PackageDiagram".Equals(myDiagramType))
            {
                // A package diagram always reuses the target's default reference collection and is
                // never renamed.
                myRwiDiagram = Elrevia.Together.XMIExchange.util.XMI11Import.getDefaultReferenceCollection(
                    rwiModel);
                setName = false;
                Elrevia.Together.XMIExchange.util.Diagnostic.print("Default diagram2: "
                     + myRwiDiagram
                     + 
                    " : " 
                    +
                    ((myRwiDiagram == null ? "" : ((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap)myRwiDiagram
                    ).getPropertyValue("$name"))));
            }
            else if ("UseCaseDiagram".Equals(myDiagramType))
            {
                myRwiDiagram = Elrevia.Together.XMIExchange.util.XMI11Import.createRwiDiagram(rwiModel
                    , "Use Case Diagram");
            }
            else if ("SequenceDiagram".Equals(myDiagramType))
            {
                // Sequence and collaboration diagrams share the "Interaction Diagram" kind; the
                // ViewType property tells them apart.
                myRwiDiagram = Elrevia.Together.XMIExchange.util.XMI11Import.createRwiDiagram(rwiModel
                    , "Interaction Diagram");
                if (myRwiDiagram != null)
                {
                    ((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap)myRwiDiagram).setPropertyValue(
                        "ViewType", "Sequence");
                }
            }
            else if ("CollaborationDiagram".Equals(myDiagramType))
            {
                myRwiDiagram = Elrevia.Together.XMIExchange.util.XMI11Import.createRwiDiagram(rwiModel
                    , "Interaction Diagram");
                if (myRwiDiagram != null)
                {
                    ((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap)myRwiDiagram).setPropertyValue(
                        "ViewType", "Collaboration");
                }
            }
            else if ("StateDiagram".Equals(myDiagramType))
            {
                myRwiDiagram = Elrevia.Together.XMIExchange.util.XMI11Import.createRwiDiagram(rwiModel
                    , "State Diagram");
            }
            else if ("ActivityDiagram".Equals(myDiagramType))
            {
                myRwiDiagram = Elrevia.Together.XMIExchange.util.XMI11Import.createRwiDiagram(rwiModel
                    , "Activity Diagram");
            }
            else if ("ModuleDiagram".Equals(myDiagramType))
            {
                myRwiDiagram = Elrevia.Together.XMIExchange.util.XMI11Import.createRwiDiagram(rwiModel
                    , "Component Diagram");
            }
            else if ("DeploymentDiagram".Equals(myDiagramType))
            {
                myRwiDiagram = Elrevia.Together.XMIExchange.util.XMI11Import.createRwiDiagram(
                    rwiModel, "Deployment Diagram");
            }
            else
            {
                // An unknown type yields no diagram, so it is neither registered nor named.
                myRwiDiagram = null;
            }
            if (myRwiDiagram != null)
            {
                Elrevia.Together.XMIExchange.util.Diagnostic.print("Diagram (" 
                    + myID
                    + ") " 
                    + myRwiDiagram.getUniqueName().getMetaclass()
                    + " created ");
                // Registering under myID lets later elements resolve this diagram through its XMI
                // ID.
                Elrevia.Together.XMIExchange.util.XMI11Import.addElement(myID, myRwiDiagram);
            }
            else
            {
                Elrevia.Together.XMIExchange.util.Diagnostic.print("Failed to create Diagram "
                    );
            }
            // The XMI name is applied only to newly created diagrams and only when it is
            // non-empty. If the entity refuses the new value, the diagram keeps its own name.
            if (setName && (myRwiDiagram != null) && (myDiagramName != null) &&
                 !"".Equals(myDiagramName))
            {
                Elrevia.Together.XMIExchange.util.Diagnostic.print("Setting name " 
                    + myDiagramName
                    + " for " 
                    + myRwiDiagram.getUniqueName().getName());
                if (((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap)myRwiDiagram).canSetPropertyValue(
                    "$name", myDiagramName))
                {
                    Property prop = ((Elrevia.Together.OpenAPI3.Model.Elements.PropertyMap)myRwiDiagram
                        ).setPropertyValue("$name", myDiagramName);
                    Elrevia.Together.XMIExchange.util.Diagnostic.print("new name in property "
                         + prop.getValue());
                    Elrevia.Together.XMIExchange.util.Diagnostic.print("new name " + myRwiDiagram.getUniqueName().
                        getName());
                }
                else
                {
                    Elrevia.Together.XMIExchange.util.Diagnostic.print("canSetPropertyValue(name) == false, isDeleted() == "
                         + myRwiDiagram.isDeleted());
                }
            }
            return myRwiDiagram;
        }

        /// <summary>
        /// Diagrams are written through writeXMI11Diagram, so this element-level writer emits
        /// nothing.
        /// </summary>
        public override void writeXMI11Element()
        {
        }

        /// <summary>
        /// Returns true only for an entity whose metaclass is EcoPackage, which is how a package's
        /// default diagram is recognised here; null gives false.
        /// </summary>
        public static bool isPackageDefaultDiagram(Elrevia.Together.OpenAPI3.Model.Elements.Entity
            rwiDiagram)
        {
            if (rwiDiagram == null)
            {
                return false;
            }
            if ("EcoPackage".Equals(rwiDiagram.getUniqueName().getMetaclass()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes one UML Diagram element: its attributes, an owner reference, then the collected
        /// element views. Instances marked as already exported write nothing.
        /// </summary>
        public virtual void writeXMI11Diagram()
        {
            if (myExported)
            {
                return;
            }
            myWriter.writeStartTag("UML", "Diagram");
            myWriter.writeAttribute("xmi.id", myID);
            myWriter.writeAttribute("name", myDiagramName, true);

            // The tool name is a fixed string, and the diagram type is derived by convertConstants
            // from the entity, not from myDiagramType.
            myWriter.writeAttribute("toolName", "Rational Rose 98");
            myWriter.writeAttribute("diagramType", Elrevia.Together.XMIExchange.util.InterchangeUtils.convertConstants(
                    myRwiDiagram));
            myWriter.writeAttribute("style", "");
            myWriter.writeCloseBrasket();
            myWriter.writeStartTag("UML", "Diagram.owner", true);
            myWriter.writeStartTag("Foundation.Core.ModelElement");
            // An empty owner falls back to the main model ID, and that fallback is stored in
            // myOwnerID for later calls.
            if ((myOwnerID == null) || "".Equals(myOwnerID))
            {
                myOwnerID = Elrevia.Together.XMIExchange.util.XMI11Export.getMainModelID();
            }
            myWriter.writeAttribute("xmi.idref", myOwnerID);
            myWriter.writeCloseBrasket(true);
            myWriter.writeEndTag("UML", "Diagram.owner");
            myWriter.writeStartTag("UML", "Diagram.element", true);
            // Element views are written in the order collectElements added them.
            myElementViewCollector.write(myWriter);
            myWriter.writeEndTag("UML", "Diagram.element");
            myWriter.writeEndTag("UML", "Diagram");
        }

        
        /// <summary>
        /// Returns the entity's XMI ID, except for "Package Diagram" entities with a parent, whose
        /// view points at the parent's ID.
        /// </summary>
        private System.String getXMIID(Elrevia.Together.OpenAPI3.Model.Elements.Entity
             diagram)
        {
            System.String id = Elrevia.Together.XMIExchange.util.XMI11Export.getElementID(
                diagram);
            System.String metaclass = diagram.getUniqueName().getMetaclass();
            if ("Package Diagram".Equals(metaclass))
            {
                Elrevia.Together.OpenAPI3.Model.Elements.Entity owner = diagram.getParent();
                if (owner != null)
                {
                    id = Elrevia.Together.XMIExchange.util.XMI11Export.getElementID(owner);
                }
            }
            return id;
        }

        /// <summary>
        /// Depth-first walk over the reference tree. Each live entity gets at most one view, with
        /// its XMI ID chosen in this order: element ID, model ID, diagram-element ID, and finally
        /// getXMIID for collections.
        /// </summary>
        public virtual void collectElements(
            ReferenceEnumeration references)
        {
            Elrevia.Together.OpenAPI3.Model.Elements.Entity element = null;
            while (references.hasMoreElements())
            {
                Elrevia.Together.OpenAPI3.Model.Elements.Reference reference = references.next();
                element = reference.getEntity();
                // Null and deleted entities are skipped together with their whole subtree, because
                // continue also bypasses the recursive call at the end.
                if (element == null)
                {
                    continue;
                }
                if (element.isDeleted())
                {
                    continue;
                }
                System.String metaclass = element.getUniqueName().getMetaclass();
                System.String refID = null;
                if (Elrevia.Together.XMIExchange.util.XMI11Export.hasElementID
                    (element))
                {
                    // A nested diagram that has an element ID gets a view only in TCC-specific
                    // export or when it is a package diagram; other elements with an element ID
                    // always get one.
                    if (element
                        is Elrevia.Together.OpenAPI3.Model.Elements.ReferenceCollection
                        )
                    {
                        if (Elrevia.Together.XMIExchange.util.XMI11Export.
                            isTCCSpecificExport()
                            || "Package Diagram".Equals(metaclass))
                        {
                            refID = getXMIID(element);
                            addElementView(element, refID, reference);
                        }
                    }
                    else
                    {
                        refID = Elrevia.Together.XMIExchange.util.XMI11Export.getElementID(
                            element);
                        addElementView(element, refID, reference);
                    }
                }
                else if (Elrevia.Together.XMIExchange.util.XMI11Export.hasModelID(
                    element))
                {
                    // An element without an element ID but with a model ID is referenced by that
                    // model ID.
                    refID = Elrevia.Together.XMIExchange.util.XMI11Export.getModelID(
                        element);
                    addElementView(element, refID, reference);
                }
                else if (Elrevia.Together.XMIExchange.util.XMI11Export.hasDiagramElementID
                    (element))
                {
                    refID = Elrevia.Together.XMIExchange.util.XMI11Export.getDiagramElementID(
                        element);
                    addElementView(element, refID, reference);
                }
                else
                {
                    // An element with no ID of any kind is included only if it is a nested diagram
                    // and the export is TCC-specific or the metaclass is "Package Diagram".
                    if (Elrevia.Together.XMIExchange.util.XMI11Export.
                        isTCCSpecificExport()
                        || "Package Diagram".Equals(metaclass))
                    {
                        if (element
                            is Elrevia.Together.OpenAPI3.Model.Elements.ReferenceCollection
                            )
                        {
                            refID = getXMIID(element);
                            addElementView(element, refID, reference);
                        }
                    }
                }
                // Children are visited whether or not a view was added for their parent, so nested
                // elements are still collected.
                collectElements(((Elrevia.Together.OpenAPI3.Model.Elements.ReferenceContainer)reference).references());
            }
        }

        /// <summary>
        /// Both values come from the last restorePositions call in the process, whichever diagram
        /// made it, and are 0 before any call.
        /// </summary>
        public static int width()
        {
            return iw;
        }

        public static int height()
        {
            return ih;
        }
    }
}
