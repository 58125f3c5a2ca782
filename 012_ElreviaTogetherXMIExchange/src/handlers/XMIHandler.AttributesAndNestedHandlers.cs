namespace Elrevia.Together.XMIExchange.handlers
{
    using System;
    using Elrevia.Together.OpenAPI3.Model.Elements;
    using Elrevia.Together.XMIExchange.elements;
    using Elrevia.Together.XMIExchange.util;

    /// <summary>
    /// The rest of XMIHandler: the attributes of an element go to its XMI element, and the
    /// handlers of the nested elements are made here by the elements' local names. Both passes
    /// make them in document order, so the handlers that queue their XMI element in pass 1 take
    /// it back in pass 2. An element with no handler of its own (a property element such as
    /// ModelElement.stereotype, or one this import does not read) stays with the enclosing handler.
    /// </summary>
    public partial class XMIHandler
    {
        private String multiplicityLower;

        public virtual void setAttribute(String url, String localName, String value)
        {
            // In pass 1 only the ids are stored (see storeElement); the model items are made and
            // named in pass 2.
            if (storeElement(localName, value))
            {
                return;
            }
            // A multiplicity range inside the element gives its lower bound, then its upper one.
            if (XMIMultiplicity.MULTIPLICITYRANGE.Equals(myCurrentElement) && myXMIElement != null)
            {
                if (localName.Equals(XMIMultiplicity.LOWER))
                {
                    multiplicityLower = value;
                }
                else if (localName.Equals(XMIMultiplicity.UPPER))
                {
                    XMIMultiplicity.setMultiplicity(myXMIElement, multiplicityLower, value);
                }
                return;
            }
            if (myXMIElement != null)
            {
                myXMIElement.setProperty(localName, value);
                // A reference (xmi.idref) inside an element's property element, such as an
                // association end's participant, goes to the element too.
                if (localName.Equals("xmi.idref"))
                {
                    ((XMIAbstractElement)myXMIElement).setReference(value);
                }
            }
        }

        private XMIHandler createHandler(String localName)
        {
            // The content of an attribute (its multiplicity, initial value and type reference), of
            // a parameter, an association end, a generalization and the other leaves stays with
            // its handler; which reference an xmi.idref in it is, is known from the property
            // element it is in.
            if (myXMIElement is XMIAttribute)
            {
                if (localName.Equals("StructuralFeature.type"))
                    ((XMIAttribute)myXMIElement).setAllowType(true);
                if (localName.Equals("Attribute.initialValue"))
                    ((XMIAttribute)myXMIElement).setAllowValue(true);
            }
            if (myXMIElement is XMIParameter && localName.Equals("Parameter.type"))
            {
                ((XMIParameter)myXMIElement).setAllowType(true);
            }
            if (myXMIElement is XMIAssociationEnd && (localName.Equals("AssociationEnd.participant") || localName.Equals("AssociationEnd.type")))
            {
                ((XMIAssociationEnd)myXMIElement).setAllowReference(true);
            }
            if (myXMIElement is XMIGeneralization && (localName.Equals("Generalization.parent") || localName.Equals("Generalization.child")))
            {
                ((XMIGeneralization)myXMIElement).setCurrentRole(localName.Equals("Generalization.parent") ? XMIGeneralization.ROLE_PARENT : XMIGeneralization.ROLE_CHILD);
                ((XMIGeneralization)myXMIElement).setAllowRole(true);
            }
            if (myXMIElement != null && !(myXMIElement is XMIPackage || myXMIElement is XMIClass || myXMIElement is XMIOperation || myXMIElement is XMIAssociation))
            {
                return null;
            }
            XMIHandler handler = null;
            switch (localName)
            {
                case "XMI.content":
                case "Namespace.ownedElement":
                    handler = new XMIContentHandler(myRwiElement);
                    break;
                case "BehavioralFeature.parameter":
                    // The parameters are read for their operation.
                    handler = new XMIContentHandler(myRwiElement);
                    handler.myXMIElement = myXMIElement;
                    break;
                case "Classifier.feature":
                    handler = new XMIClassifierFeatureHandler(myRwiElement);
                    break;
                case "Model":
                    handler = new XMIContentHandler(myRwiElement);
                    handler.myXMIElement = new XMIModel(myRwiElement);
                    break;
                case "Package":
                    handler = new XMIContentHandler();
                    if (XMI11Import.getPass() == 1)
                    {
                        handler.myXMIElement = new XMIPackage();
                        XMI11Import.addPackageInOrder(handler.myXMIElement);
                    }
                    else
                    {
                        handler.myXMIElement = (XMIElement)XMI11Import.getPackageInOrder();
                        handler.myRwiElement = handler.myXMIElement.createRwiElement(myRwiElement);
                    }
                    break;
                case "Class":
                case "Interface":
                    handler = new XMIClassHandler(myRwiElement, localName);
                    break;
                case "Attribute":
                    handler = new XMIAttributeHandler(myRwiElement);
                    break;
                case "Operation":
                    handler = createInOrder(new XMIOperation());
                    break;
                case "Parameter":
                    // The parameters of an operation the model refused stay with the enclosing
                    // handler, unread.
                    if (!(myXMIElement is XMIOperation))
                        break;
                    handler = new XMIContentHandler(myRwiElement);
                    handler.myXMIElement = new XMIParameter((XMIOperation)myXMIElement);
                    if (XMI11Import.getPass() == 2)
                    {
                        XMI11Import.addParameter((XMIParameter)handler.myXMIElement, myRwiElement);
                    }
                    break;
                case "Association":
                    handler = new XMIAssociationHandler(myRwiElement);
                    break;
                case "Association.connection":
                    handler = new XMIAssociationConnectionHandler(myXMIElement);
                    break;
                case "AssociationEnd":
                    handler = new XMIAssociationEndHandler(myXMIElement);
                    break;
                case "Generalization":
                    handler = new XMIGeneralizationHandler(myRwiElement);
                    break;
                case "Dependency":
                    handler = new XMIDependencyHandler(myRwiElement);
                    break;
                case "Stereotype":
                    handler = new XMIContentHandler(myRwiElement);
                    handler.myXMIElement = new XMIStereotype();
                    break;
                case "TaggedValue":
                    handler = new XMITaggedValueHandler(myRwiElement);
                    break;
                case "DataType":
                    handler = new XMIDataTypeHandler(myRwiElement);
                    break;
                case "Comment":
                    handler = new XMICommentHandler(myRwiElement);
                    break;
                case "XMI.exporter":
                    handler = new XMIExporterHandler();
                    break;
                case "XMI.exporterVersion":
                    handler = new XMIExporterVersionHandler();
                    break;
                case "XMI.extension":
                case "XMI.extensions":
                    handler = new XMIExtensionHandler();
                    break;
            }
            if (handler != null)
            {
                handler.setErrorHandler(myErrorHandler);
            }
            return handler;
        }

        /// <summary>
        /// A handler of an element that is queued in pass 1 and made under this handler's model
        /// item in pass 2.
        /// </summary>
        private XMIHandler createInOrder(XMIElement xmiElement)
        {
            XMIHandler handler = new XMIContentHandler();
            if (XMI11Import.getPass() == 1)
            {
                handler.myXMIElement = xmiElement;
                XMI11Import.addXMIElementInOrder(xmiElement);
            }
            else
            {
                handler.myXMIElement = (XMIElement)XMI11Import.getXMIElementInOrder();
                handler.myRwiElement = handler.myXMIElement.createRwiElement(handler.findParent(myRwiElement));
            }
            return handler;
        }
    }
}
