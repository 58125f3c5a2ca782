/*
 * Collects the fixed element and attribute names of XMI 1.1 in one place, so that writers and
 * importers emit and compare exactly the same text. Element names are passed together with
 * NAMESPACE_UML to the XML writer, as XMINode does for Node, and attribute names are written or
 * matched as they stand. Dotted names follow the same Owner.property form as Multiplicity.range in
 * XMIMultiplicity. The longer Foundation and Behavioral_Elements names are full metaclass paths.
 * Because every value is matched exactly, a change in case or spelling here changes what is
 * produced and what is recognised on import.
 */
namespace Elrevia.Together.XMIExchange.elements
{
  public class XMINames
  {

    /* Namespace names */
    public const string NAMESPACE_UML = "UML";
    /// <summary>
    /// A colon, the separator between prefix and local part in a qualified XML name such as
    /// UML:Node.
    /// </summary>
    public const string NAMESPACE_SEPARATOR = ":";

    /* Basic element names */
    public const string XMI = "XMI";
    /// <summary>
    /// These XMI.* names have no dot-free owner; they are written as given, with the XMI. part
    /// included in the text.
    /// </summary>
    public const string XMI_HEADER = "XMI.header";
    public const string XMI_DOCUMENTATION = "XMI.documentation";
    public const string XMI_EXPORTER = "XMI.exporter";
    public const string XMI_EXPORTERVERSION = "XMI.exporterVersion";
    public const string XMI_METAMODEL = "XMI.metamodel";
    public const string XMI_CONTENT = "XMI.content";
    public const string XMI_EXTENSIONS = "XMI.extensions";
    public const string XMI_EXTENSION = "XMI.extension";
    /// <summary>
    /// XMINode opens this wrapper only when it has comments, dependencies, nested nodes, classes or
    /// classifier roles to put inside.
    /// </summary>
    public const string NAMESPACE_OWNEDELEMENT = "Namespace.ownedElement";
    public const string MODEL = "Model";
    public const string ATTRIBUTE = "Attribute";
    public const string PARAMETER = "Parameter";
    /// <summary>
    /// Holds only the part after the dot, unlike the full Owner.property names around it.
    /// </summary>
    public const string DOT_OPERATION = ".operation";
    public const string CLASSIFIER = "Classifier";
    public const string CLASSIFIER_FEATURE = "Classifier.feature";
    public const string MODELELEMENT = "ModelElement";
    public const string MODELELEMENT_NAME = "ModelElement.name";
    public const string MODELELEMENT_VISIBILITY = "ModelElement.visibility";
    public const string MODELELEMENT_ISSPECIFICATION = "ModelElement.isSpecification";
    public const string MODELELEMENT_NAMESPACE = "ModelElement.namespace";
    public const string MODELELEMENT_CLIENTDEPENDENCY = "ModelElement.clientDependency";
    /// <summary>
    /// XMINode uses this, under Unisys export, to wrap an xmi.idref reference to each dependency it
    /// owns.
    /// </summary>
    public const string MODELELEMENT_SUPPLIERDEPENDENCY = "ModelElement.supplierDependency";
    public const string MODELELEMENT_CONSTRAINT = "ModelElement.constraint";
    public const string MODELELEMENT_TARGETFLOW = "ModelElement.targetFlow";
    public const string MODELELEMENT_SOURCEFLOW = "ModelElement.sourceFlow";
    public const string MODELELEMENT_COMMENT = "ModelElement.comment";
    public const string MODELELEMENT_TEMPLATEPARAMETER = "ModelElement.templateParameter";
    public const string MODELELEMENT_STEREOTYPE = "ModelElement.stereotype";
    public const string MODELELEMENT_TAGGEDVALUE = "ModelElement.taggedValue";
    public const string NAMESPACE = "Namespace";

    /* Attribute names */
    public const string XMI_ID = "xmi.id";
    /// <summary>
    /// Written by XMINode as the reference to another element's xmi.id, here the id returned by
    /// getModelID.
    /// </summary>
    public const string XMI_IDREF = "xmi.idref";
    public const string XMI_VALUE = "xmi.value";
    /// <summary>
    /// XMINode writes its name under this attribute and, on import, compares incoming attribute
    /// names against it to decide when to rename its entity.
    /// </summary>
    public const string NAME = "name";
    public const string TYPE = "type";
    /// <summary>
    /// Despite the XMI_ prefix, its text is the plain word with no xmi. part.
    /// </summary>
    public const string XMI_TRIGGER = "trigger";
    public const string ASSOCIATION_ATTRIBUTE = "associationattribute";
    public const string VISIBILITY = "visibility";
    public const string IS_SPECIFICATION = "isSpecification";
    /// <summary>
    /// Same text as A_NAMESPACE below, so both constants match the same attribute.
    /// </summary>
    public const string NAMESPACE_ = "namespace";
    public const string CLIENT_DEPENDENCY = "clientDependency";
    public const string CONSTRAINT = "constraint";
    public const string TARGET_FLOW = "targetFlow";
    public const string SOURCE_FLOW = "sourceFlow";
    public const string COMMENT = "comment";
    public const string STEREOTYPE = "stereotype";
    public const string IS_ROOT = "isRoot";
    public const string IS_LEAF = "isLeaf";
    public const string IS_ABSTRACT = "isAbstract";
    public const string GENERALIZATION = "generalization";
    public const string POWERTYPE_RANGE = "powertypeRange";
    public const string IS_ACTIVE = "isActive";
    public const string DISCRIMINATOR = "discriminator";
    public const string BASECLASS = "baseClass";
    public const string ICON = "icon";
    public const string AGGREGATION = "aggregation";
    public const string IS_NAVIGABLE = "isNavigable";
    public const string ORDERING = "ordering";
    public const string OWNERSCOPE = "ownerScope";
    public const string OWNER = "owner";
    public const string BASE = "base";
    public const string ACTION = "action";
    public const string TARGETSCOPE = "targetScope";
    public const string CHANGEABILITY = "changeability";
    public const string TAG = "tag";
    public const string VALUE = "value";
    public const string A_MODELELEMENT = "modelElement";
    public const string A_NAMESPACE = "namespace";
    public const string SPECIFICATION = "specification";
    public const string PARENT = "parent";
    public const string CHILD = "child";
    public const string PARTICIPANT = "participant";
    public const string SUPPLIER = "supplier";
    public const string CLIENT = "client";
    public const string SENDER = "sender";
    public const string RECEIVER = "receiver";
    public const string SOURCE = "source";
    public const string TARGET = "target";
    public const string EXTENDEDELEMENT = "extendedElement";

    /* other names */
    public const string GENERALIZABLEELEMENT_GENERALIZATION ="GeneralizableElement.generalization";
    /// <summary>
    /// Owner.property names for structural features, in the same dotted form as the element names
    /// above.
    /// </summary>
    public const string STRUCTURALFEATURE_MULTIPLICITY = "StructuralFeature.multiplicity";
    public const string STRUCTURALFEATURE_TYPE = "StructuralFeature.type";

    /// <summary>
    /// XMINode writes FOUNDATION_CORE_DEPENDENCY through the one-argument writeStartTag, without
    /// the NAMESPACE_UML argument used for the short names.
    /// </summary>
    public const string FOUNDATION_CORE_NAMESPACE = "Foundation.Core.Namespace";
    public const string FOUNDATION_CORE_MODELELEMENT = "Foundation.Core.ModelElement";
    public const string FOUNDATION_CORE_GENERALIZATION = "Foundation.Core.Generalization";
    public const string FOUNDATION_CORE_GENERALIZABLEELEMENT = "Foundation.Core.GeneralizableElement";
    public const string FOUNDATION_CORE_CLASSIFIER = "Foundation.Core.Classifier";
    public const string FOUNDATION_CORE_DEPENDENCY = "Foundation.Core.Dependency";
    public const string FOUNDATION_CORE_OPERATION = "Foundation.Core.Operation";
    public const string BEHAVIORIALFEATURE_PARAMETER = "BehavioralFeature.parameter";
    /// <summary>
    /// Behavioral_Elements paths keep their underscores; a name that differs only in an underscore
    /// or in case will not match.
    /// </summary>
    public const string BEHAVIORIALELEMENTS_STATEMACHINES_TRANSITION = "Behavioral_Elements.State_Machines.Transition";
    public const string BEHAVIORIALELEMENTS_STATEMACHINES_STATEVERTEX = "Behavioral_Elements.State_Machines.StateVertex";
    public const string BEHAVIORIALELEMENTS_STATEMACHINES_EVENT = "Behavioral_Elements.State_Machines.Event";
    public const string BEHAVIORIALELEMENTS_COLLABORATIONS_CLASSIFIERROLE = "Behavioral_Elements.Collaborations.ClassifierRole";
    public const string BEHAVIORIALELEMENTS_COLLABORATIONS_ASSOCIATIONROLE = "Behavioral_Elements.Collaborations.AssociationRole";
    public const string BEHAVIORIALELEMENTS_COLLABORATIONS_MESSAGE = "Behavioral_Elements.Collaborations.Message";
    public const string BEHAVIORIALELEMENTS_COMMONBEHAVIOR_ACTION = "Behavioral_Elements.Common_Behavior.Action";
    public const string BEHAVIORIALELEMENTS_COMMONBEHAVIOR_SIGNAL = "Behavioral_Elements.Common_Behavior.Signal";

    /// <summary>
    /// Every member is const and is reached through the class name, so an instance created here
    /// carries no state.
    /// </summary>
    public XMINames()
    {
    }
  }
}
