/*
 * Metadata declarations for the Eco package and class diagrams. Each class's constructor registers
 * the metaclass name it describes, the child metaclasses it may contain, the links it may start
 * with their allowed targets, and the properties it exposes. Node and association classes also
 * append the default tagged values of a matching model metaclass through AddTaggedValues, so their
 * property lists depend on what the tagged value store defines. The metaclass and property strings
 * must match those used elsewhere: ClassShape and PackageShape route child shapes by these names,
 * ActionUtils looks for "Dependency Link", and AssociationNameInplace edits "@label".
 */
using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Metamodel;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.OpenAPI3.Util;
using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.EcoPerformers
{
    /// <summary>
    /// Defines package in the package diagram.
    /// </summary>
    public class PackageData: EcoNodeMetaData
    {
        /// <summary>
        /// Registered under "EcoPackage", but its tagged values are looked up under the model name
        /// "Package", not the Eco metaclass name.
        /// </summary>
        public PackageData() : base("EcoPackage")
        {
            // *** child definitions ***
            addChild("EcoClass");
            // Packages may hold both plain and Eco packages, so packages can nest; PackageShape
            // places only EcoPackage and EcoClass children into its compartments.
            addChild("Package");
            addChild("EcoPackage");

            // *** outgoing link definitions ***
            addOutgoing("Note Link", new String[] { "Note" });

            // *** property definitions ***
            addProperty("Alias", false);
            addProperty("$name", false);
            addProperty("@stereotype", false);
            addProperty("@url", false);

            // *** tagged values ***
            AddTaggedValues("Package", "");
        }
    }

    //---------------------------------------------------------

    /// <summary>
    /// Defines the default package diagram.
    /// </summary>
    public class DefaultClassDiagramData : DiagramMetaData
    {
        /// <summary>
        /// Registered as "Package Diagram" even though the class name says class diagram. It
        /// differs from ClassDiagramData only in that name and in the flag passed with "$name".
        /// </summary>
        public DefaultClassDiagramData() : base("Package Diagram")
        {
            // *** child definitions ***
            addChild("EcoClass");
            addChild("EcoPackage");
            addChild("Note");

            // *** property definitions ***
            addProperty("Alias", false);
            addProperty("$name", true);
            addProperty("Package", true);
            addProperty("@stereotype", false);
            addProperty("$type", true);
            addProperty("@url", false);
        }
    }

    //---------------------------------------------------------

    /// <summary>
    /// Defines the class diagram.
    /// </summary>
    public class ClassDiagramData : DiagramMetaData
    {
        /// <summary>
        /// Same children and properties as the package diagram, except that "$name" is registered
        /// with false.
        /// </summary>
        public ClassDiagramData() : base("Class Diagram")
        {
            // *** child definitions ***
            addChild("EcoClass");
            addChild("EcoPackage");
            addChild("Note");

            // *** property definitions ***
            addProperty("Alias", false);
            addProperty("$name", false);
            addProperty("Package", true);
            addProperty("@stereotype", false);
            addProperty("$type", true);
            addProperty("@url", false);
        }
    }

    //---------------------------------------------------------

    /// <summary>
    /// Defines class in the class diagram.
    /// </summary>
    public class ClassData : EcoNodeMetaData
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ClassData() : base("EcoClass")
        {
            // *** child definitions ***
            addChild("EcoClass");
            // These two names must match the cases in ClassShape.addElementShape, which ignores
            // any other metaclass without placing the shape.
            addChild("EcoAttribute");
            addChild("EcoOperation");

            // *** outgoing link definitions ***
            addOutgoing("EcoGeneralization Link",
                new String[] { "EcoClass", "Interface" });

            // Each outgoing entry pairs a link metaclass with the node metaclasses allowed at its
            // far end; an implementation link may only point to an Interface.
            addOutgoing("Implementation Link",
                new String[] { "Interface" });

            addOutgoing("EcoAssociation Link",
                new String[] { "EcoClass", "Interface" });

            // ActionUtils.GetInstantiatedClass looks for this link kind with an EcoClass or
            // Interface supplier; Object is allowed as a target here but is not accepted there.
            addOutgoing("Dependency Link",
                new String[] { "EcoClass", "Interface", "Object" });

            addOutgoing("Note Link", new String[] { "Note" });

            // Allows an association whose two ends are the same class.
            addSelfLink("EcoAssociation Link");

            // *** property definitions ***
            addProperty("$abstract", false);
            addProperty("Alias", false);
            addProperty("$name", false);
            addProperty("$persistence", false);
            addProperty("Sealed", false);
            addProperty("@stereotype", false);
            addProperty("$constraint", false);
            addProperty("Visibility", false);
            addProperty("@url", false);

            // used for attribute diagram
            addProperty("association_id", true);

            // *** tagged values ***
            AddTaggedValues("Class", "");
        }
    }

    /// <summary>
    /// Metadata for EcoOperation.
    /// </summary>
    public class OperationData : EcoNodeMetaData
    {
        /// <summary>
        /// Operations declare no children or links, and the Constructor property is registered
        /// after the tagged value properties.
        /// </summary>
        public OperationData()
            : base("EcoOperation")
        {
            addProperty("$abstract", false);
            addProperty("Alias", false);
            addProperty("Override", false);
            addProperty("Params", false);
            addProperty("ReturnTypeName", false);
            addProperty("Static", false);
            addProperty("Sealed", false);
            addProperty("@stereotype", false);
            addProperty("Virtual", false);
            addProperty("Visibility", false);
            addProperty("@url", false);

            // *** tagged values ***
            AddTaggedValues("Operation", "");

            addProperty("Constructor", true);
        }
    }

    /// <summary>
    /// Metadata for EcoAttribute.
    /// </summary>
    public class AttributeData : EcoNodeMetaData
    {
        /// <summary>
        /// Tagged values come from the "Attribute" definitions and are added without a sub-name.
        /// </summary>
        public AttributeData()
            : base("EcoAttribute")
        {
            addProperty("Alias", false);
            addProperty("@stereotype", false);
            addProperty("InitialValue", false);
            addProperty("$name", false);
            addProperty("TypeName", false);
            addProperty("Visibility", false);
            addProperty("@url", false);

            // *** tagged values ***
            AddTaggedValues("Attribute", "");
        }
    }

    /// <summary>
    /// Metadata for EcoAssociationEnd
    /// </summary>
    public class AssociationEndData : EcoNodeMetaData
    {
        /// <summary>
        /// Association ends use the unprefixed form, so a tag shows here as "[TV]testTag", while
        /// AssociationLinkData registers the same definitions as "[TV][Client]testTag" and
        /// "[TV][Supplier]testTag".
        /// </summary>
        public AssociationEndData()
            : base("EcoAssociationEnd")
        {
            // *** property definitions ***
            addProperty("Alias", false);
            addProperty("$name", false);
            addProperty("Visibility", false);

            // extra properties for 'AssociationEnd' helper class
            addProperty("@clientCardinality", false);
            addProperty("@link", false);
            addProperty("Navigable", false);
            addProperty("@stereotype", false);
            addProperty("@url", false);

            // *** tagged values ***
            AddTaggedValues("AssociationEnd", "");
        }
    }

    /// <summary>
    /// Metadata for EcoAssociation Link
    /// </summary>
    public class AssociationLinkData : EcoLinkMetaData
    {
        public AssociationLinkData()
            : base("EcoAssociation Link")
        {
            // *** property definitions ***
            addProperty("@label", false);
            addProperty("$name", false);
            addProperty("@stereotype", false);
            // The client and supplier properties mirror each other, one set for each association
            // end.
            addProperty("@associationAsClass", false);
            addProperty("@clientRole", false);
            addProperty("@clientCardinality", false);
            addProperty("@clientQualifier", false);
            addProperty("@clientVisibility", false);
            addProperty("@clientStereotype", false);
            addProperty("@supplierRole", false);
            addProperty("@supplierCardinality", false);
            addProperty("@supplierQualifier", false);
            addProperty("@supplierVisibility", false);
            addProperty("@supplierStereotype", false);

            // extra properties for 'AssociationEnd' helper class
            addProperty("SupplierNavigable", false);
            addProperty("ClientNavigable", false);
            addProperty("ClientLinkType", false);
            addProperty("SupplierLinkType", false);
            addProperty("@link", false);
            addProperty("@url", false);

            // *** tagged values ***
            AddTaggedValues("Association", "");
            // Calling the helper once per end keeps the two ends' tag sets apart: a tag "testTag"
            // yields both "[TV][Client]testTag" and "[TV][Supplier]testTag" on the link.
            AddTaggedValues("AssociationEnd", "Client");
            AddTaggedValues("AssociationEnd", "Supplier");
        }
    }

    /// <summary>
    /// Metadata for a generalization link.
    /// </summary>
    public class GeneralizationLinkData : LinkMetaData
    {
        public GeneralizationLinkData()
          : base("EcoGeneralization Link")
        {
            addProperty("@url", false);
        }
    }

    /// <summary>
    /// Metadata for an implementation link.
    /// </summary>
    public class ImplementationLinkData : LinkMetaData
    {
        public ImplementationLinkData()
          : base("Implementation Link")
        {
            addProperty("@url", false);
        }
    }
}
