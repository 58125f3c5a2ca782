/*
 * Imports a UML association class over two passes by pairing a class element with an association
 * element that points back to it. In pass 1 the constructor appends the class, then the
 * association, to the shared ordered element list and links them. In pass 2 it reads both back in
 * that same order and creates the class's model element under the given parent. setAttribute lets
 * the class handle each attribute and, in pass 2, also copies it to the association.
 */
using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.handlers
{
    public class XMIAssociationClassHandler : XMIHandler
    {
        private bool isAssociationClass;
        private XMIAssociation associationObject;

        public XMIAssociationClassHandler(Entity parent, String name)
        {
            if (XMI11Import.getPass() == 1)
            {
                myXMIElement = new XMIClass(name);
                // The class is appended before the association, and pass 2 reads them back in this
                // order. If the order differed, the casts there would fail.
                XMI11Import.addXMIElementInOrder(myXMIElement);

                associationObject = new XMIAssociation();
                XMI11Import.addXMIElementInOrder(associationObject);
                associationObject.SetAssociationClass((XMIClass)myXMIElement);
            }
            else
            {
                myXMIElement =
                        (XMIElement)XMI11Import.getXMIElementInOrder();
                myRwiElement =
                        myXMIElement.createRwiElement(parent);
                associationObject =
                        (XMIAssociation)
                                XMI11Import.getXMIElementInOrder();
                isAssociationClass = false;
            }
        }

        public override void setAttribute(String url, String localName, String value)
        {
            try
            {
                // In pass 1, storeElement records the id on the class and returns true, so nothing
                // below runs and the association gets no attributes until pass 2.
                if (storeElement(localName, value))
                {
                    return;
                }

                if (localName.Equals("xmi.value"))
                {
                    if (isAssociationClass)
                    {
                        myXMIElement.setProperty("isActive", value);
                    }
                }
                base.setAttribute(url, localName, value);

                if (associationObject != null)
                {
                    associationObject.setProperty(localName, value);
                }

                if (localName.Equals("xmi.id") ||
                        localName.Equals("stereotype"))
                {
                    // Re-reads the model element held by the XMI element after an id or stereotype
                    // attribute, so myRwiElement matches it.
                    myRwiElement =
                            ((XMIElementImpl)myXMIElement).getRwiElement();
                }
            }
            catch (XMIException exc)
            {
                Diagnostic.printError(exc);
                error(exc);
            }
        }
    }
}
