/*
 * Exports a UML Node entity with its children as an XMI 1.1 Node element, and creates Node
 * entities on import. The three-argument constructor prepares the child lists, registers a
 * "Device" stereotype for Rose-specific export and writes tagged values. writeXMI11Element writes
 * each entity only once, then calls writeXMI11Content, whose collectElements sorts the children by
 * metaclass. Components go into Node.deployedComponent and most other kinds go into
 * Namespace.ownedElement. Dependency and association entities are written after the Node end tag
 * through ElementWriter. On import, createRwiElement makes the entity under a parent, and
 * setProperty records its id and renames it, keeping XMI11Import's maps up to date.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.XMIExchange.util;
using com.ms.vjsharp.lang;

namespace Elrevia.Together.XMIExchange.elements
{
  public class XMINode : XMIElementImpl
  {
    public const string NODE = "Node";
    public const string NODE_DEPLOYEDCOMPONENT = "Node.deployedComponent";

    /// <summary>
    /// Filled by collectElements. Components, nodes, classes, comments and classifier roles hold
    /// wrapper objects, while dependencies and associations hold raw Entity objects, so the reading
    /// loops cast them accordingly.
    /// </summary>
    private java.util.Vector myComponents;
    private java.util.Vector myDependencies;
    private java.util.Vector myAssociations;
    private java.util.Vector myComments;
    private java.util.Vector myClassifierRoles;
    private java.util.Vector myNodes;
    private java.util.Vector myClasses;

    /// <summary>
    /// The child lists stay null here; only the three-argument constructor prepares an instance for
    /// writeXMI11Content.
    /// </summary>
    public XMINode()
    {
      myName = NODE;
    }

    public XMINode(XMLWriter writer, Entity element, XMIDiagram diagram) : base(writer, element, diagram)
    {
      myDiagram = diagram;
      myName = NODE;
      myID = XMI11Export.getModelID(myElement);

      // The stereotype is keyed by this node's id, so getModelID must run first.
      if (XMI11Export.isRoseSpecificExport())
        XMI11Export.addStereotype(new XMIStereotype(myWriter,
          "Device", NODE, myID));

      myComponents = new java.util.Vector();
      myClassifierRoles = new java.util.Vector();
      myNodes = new java.util.Vector();
      myClasses = new java.util.Vector();
      myComments = new java.util.Vector();
      myDependencies = new java.util.Vector();
      myAssociations = new java.util.Vector();

      // Runs during construction, before any of this node's own XMI is written.
      writeTaggedValues();
    }

    /* ***************************************************

    <!ELEMENT Node (

     Comment |
     Constraint |
     ElementResidence |
     Feature |
     Flow |
     Generalization |
     NamespaceOwnedElement |
     TaggedValue
    )* >

    <!ATTLIST Node
       name CDATA #IMPLIED
       visibility (public|protected|private) 'public'
       isSpecification (true|false) 'false'
       xmi.id ID #REQUIRED
    >

    ******************************************************/

    public override void writeXMI11Element()
    {
      base.writeXMI11Element();

      // Registering the entity before writing its children means that if the entity is reached
      // again, it is skipped instead of being written a second time.
      if (XMI11Export.isExported(myElement)) return;
      XMI11Export.addExportedElement(myElement, myID);

      string name = myElement.getPropertyValue("$name");
      Diagnostic.print("Writing out " + myName + ", name = "
          + name + ", id = " + myID);

      myWriter.writeStartTag(XMINames.NAMESPACE_UML, myName);

      myWriter.writeAttribute("xmi.id", myID);
      myWriter.writeAttribute(XMINames.NAME, name, true);
      myWriter.writeAttribute(XMINames.VISIBILITY, visibilityValue());
      myWriter.writeAttribute(XMINames.IS_SPECIFICATION, isSpecificationValue());
      writeStereotype();

      // Uses the entity's children, not the collected lists, to choose the form. A node whose
      // children all fall outside the recognised kinds still gets a start and end tag, possibly
      // with nothing between them.
      if (myElement.childEntities().hasMoreElements())
      {
        myWriter.writeCloseBrasket();
        writeXMI11Content();
        myWriter.writeEndTag(XMINames.NAMESPACE_UML, myName);
        
        // Dependencies and associations become siblings after the Node end tag, not children of
        // it. These lists are filled only by the collectElements call inside writeXMI11Content
        // just above, so this order must be kept.
        for (int i = 0; i < myDependencies.size(); i++)
          ElementWriter.writeElement(myWriter, (Entity)myDependencies.elementAt(i), myDiagram);
        for (int i = 0; i < myAssociations.size(); i++)
          ElementWriter.writeElement(myWriter, (Entity)myAssociations.elementAt(i), myDiagram);
      }
      else
        myWriter.writeCloseBrasket(true);
    }

    /// <summary>
    /// A null parent, or a parent that refuses a Node child, throws XMIException. If
    /// createChildEntity returns null, that is only logged and null is returned.
    /// </summary>
    public override Entity createRwiElement(Entity parent)
    {
      if (parent == null)
        throw new XMIException("xmi.import.error.cannot.create", NODE);

      if (parent.canCreateChildEntity(NODE, null))
        myElement = parent.createChildEntity(NODE, null);
      else
        throw new XMIException("xmi.import.error.cannot.create", myName);

      if (myElement != null)
      {
        Diagnostic.print(myElement.getUniqueName().getMetaclass() + " '" +
        myElement.getPropertyValue("$name") + "' created successfully");
      }
      else
      {
        Diagnostic.print("Failed to create RwiElement");
      }
      return myElement;
    }


    /// <summary>
    /// A null or empty name, or a null value, throws. An xmi.id with an empty value is ignored. The
    /// return value is the entity after a possible rename, so callers should use it instead of any
    /// earlier reference.
    /// </summary>
    public override Entity setProperty(string name, string value)
    {
      if (name == null || StringImpl.length(name) == 0 || value == null)
        throw new XMIException("xmi.import.error.cannot.set.property", name);

      if (StringImpl.equals(XMINames.XMI_ID, name) && StringImpl.length(value) != 0)
      {
        myID = value;
        XMI11Import.addElement(value, myElement);
      }

      if (StringImpl.equals(XMINames.NAME, name))
      {
        // setRwiName may return a different entity. replaceElement swaps it into the import maps
        // so that ids registered earlier still resolve to it.
        Entity oldElement = myElement;
        myElement = XMIAbstractElement.setRwiName(myElement, value);
        XMI11Import.replaceElement(oldElement, myElement);
      }

      return myElement;
    }

    /* ***************************************************

    <!ELEMENT Node.deployedComponent ((Component|Node)*) >

    ******************************************************/

    /* ***************************************************

    Namespace.ownedelement

    ::=
    Artifact |
    Behavioral_Elements.Collaborations.Collaboration |
    Behavioral_Elements.Collaborations.Message |
    Behavioral_Elements..Common_Behavior.Action |
    Behavioral_Elements.Common_Behavior.Signal |
    Behavioral_Elements.Use_Cases.UseCase |
    Comment |
    Component |
    Constraint |
    DataType |
    Dependency |
    Generalization |
    InteractionState |
    Machine |
    Model |
    Node |
    Object |
    Package |
    TaggedValue |
    UseCaseInstance |

    ******************************************************/

    public virtual void writeXMI11Content()
    {
      // collectElements appends to the lists without clearing them, so each further call to this
      // method adds a second set of children.
      collectElements();

      /* Ordered by DTD definition */
      if (!myComponents.isEmpty())
      {
        myWriter.writeStartTag(XMINames.NAMESPACE_UML, NODE_DEPLOYEDCOMPONENT, true);

        for (int i = 0; i < myComponents.size(); i++)
          ((XMIComponent)myComponents.elementAt(i)).writeXMI11Element();

        myWriter.writeEndTag(XMINames.NAMESPACE_UML, NODE_DEPLOYEDCOMPONENT);
      }

      // Associations do not count here because they are written only after the Node end tag.
      if (!myComments.isEmpty() || !myDependencies.isEmpty() ||
        !myNodes.isEmpty() || !myClasses.isEmpty() || !myClassifierRoles.isEmpty())
      {
        myWriter.writeStartTag(XMINames.NAMESPACE_UML,
          XMINames.NAMESPACE_OWNEDELEMENT, true);

        for (int i = 0; i < myComments.size(); i++)
          ((XMIComment)myComments.elementAt(i)).writeXMI11Element();

        // Under Unisys export, each dependency is also referenced by xmi.idref inside this
        // wrapper. The dependency itself is still written after the end tag.
        if (XMI11Export.isUnisysExport())
        {
          for (int i = 0; i < myDependencies.size(); i++)
          {
            Entity rwiElement = (Entity)myDependencies.elementAt(i);
            myWriter.writeStartTag(XMINames.NAMESPACE_UML,
              XMINames.MODELELEMENT_SUPPLIERDEPENDENCY, true);
            myWriter.writeStartTag(XMINames.FOUNDATION_CORE_DEPENDENCY);
            myWriter.writeAttribute(XMINames.XMI_IDREF,
              XMI11Export.getModelID(rwiElement));
            myWriter.writeCloseBrasket(true);
            myWriter.writeEndTag(XMINames.NAMESPACE_UML,
              XMINames.MODELELEMENT_SUPPLIERDEPENDENCY);
          }
        }

        for (int i = 0; i < myNodes.size(); i++)
          ((XMIElement)myNodes.elementAt(i)).writeXMI11Element();

        for (int i = 0; i < myClasses.size(); i++)
          ((XMIElement)myClasses.elementAt(i)).writeXMI11Element();

        for (int i = 0; i < myClassifierRoles.size(); i++)
          ((XMIClassifierRole)myClassifierRoles.elementAt(i)).writeXMI11Element();

        /* ***************************************************

        <!ELEMENT NamespaceOwnedElement (Artifact |
          Comment |
          Component |
          Constraint |
          DataType |
          Dependency |
          Generalization |
          Machine |
          Model |
          Node |
          Object |
          Package |
          TaggedValue |
          UseCaseInstance)* >

        ******************************************************/
        myWriter.writeEndTag(XMINames.NAMESPACE_UML,
          XMINames.NAMESPACE_OWNEDELEMENT);
      }
    }

    /// <summary>
    /// Sorts each child by its metaclass text. For example, an "Aggregates Link" child goes to
    /// myAssociations as a raw entity, and an "EcoClass" child is wrapped as an XMIClass. An
    /// unmatched metaclass is recorded as incompatible under Rose-specific export; otherwise it is
    /// wrapped as an XMIAssociation and handed to XMI11Export.
    /// </summary>
    public virtual void collectElements()
    {
      EntityEnumeration elements = myElement.childEntities();
      while (elements.hasMoreElements())
      {
        Entity element = elements.next();
        string elementType = element.getUniqueName().getMetaclass();
        Diagnostic.print("Node child = " + elementType);

        if (StringImpl.equals("Component", elementType))
          myComponents.addElement(new XMIComponent(myWriter, element, myDiagram));
        else if (StringImpl.equals(NODE, elementType))
          myNodes.addElement(new XMINode(myWriter, element, myDiagram));
        else if (StringImpl.equals("EcoClass", elementType))
          myClasses.addElement(new XMIClass(myWriter, element, myDiagram));
        else if (StringImpl.equals("Note", elementType))
          myComments.addElement(new XMIComment(myWriter, element, myDiagram));
        else if (StringImpl.equals("Object", elementType))
          myClassifierRoles.addElement(new XMIClassifierRole(myWriter, element, myDiagram));
        else if (StringImpl.equals("Dependency Link", elementType))
          myDependencies.addElement(element);
        else if (StringImpl.equals("EcoAssociation Link", elementType) ||
                 StringImpl.equals("Aggregates Link", elementType))
          myAssociations.addElement(element);
        else if (XMI11Export.isRoseSpecificExport())
          XMI11Export.addIncompatibleElement(element, null);
        else
          XMI11Export.addAssociation(new XMIAssociation(myWriter, element, myDiagram));
      }
    }
  }
}
