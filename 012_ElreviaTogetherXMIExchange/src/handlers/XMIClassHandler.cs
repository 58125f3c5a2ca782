/*
 * Builds UML class and interface elements over the two import passes. Pass 1 creates an XMIClass
 * and appends it to the shared ordered list. Pass 2 takes the next element from that list, so both
 * passes must construct these handlers in the same document order. In setAttribute, storeElement
 * keeps ids in pass 1, and only in pass 2 are attributes passed on and the model element
 * refreshed.
 */
using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.handlers
{
    public class XMIClassHandler : XMIHandler
    {
        private bool isAssociationClass;

        public XMIClassHandler(Entity parent, String name)
        {
            if (XMI11Import.getPass() == 1)
            {
                myXMIElement = new XMIClass(name);
                XMI11Import.addXMIElementInOrder(myXMIElement);
            }
            else
            {
                myXMIElement =
                        (XMIElement)XMI11Import.getXMIElementInOrder();
                // Tags named Class or Interface create their model element directly under the
                // given parent. Any other tag goes through findParent, which swaps a project or
                // package parent for the owner collection registered for this element's id.
                if (name.Equals("Class") || name.Equals("Interface"))
                {
                    myRwiElement = myXMIElement.createRwiElement(parent);
                }
                else
                {
                    myRwiElement =
                            myXMIElement.createRwiElement(findParent(parent));
                }
                isAssociationClass = false;
            }
        }

        public override void setAttribute(String url, String localName, String value)
        {
            try
            {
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

                if (localName.Equals("xmi.id") ||
                        localName.Equals("stereotype"))
                {
                    // After an id or stereotype attribute, re-reads the model element held by the
                    // XMI element so myRwiElement stays the same object.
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
