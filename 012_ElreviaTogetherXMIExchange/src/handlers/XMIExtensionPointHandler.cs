/*
 * Imports use-case extension points over the two passes. Pass 1 creates an XMIExtensionPoint and
 * appends it to the ordered list. Pass 2 takes the next element from that list and creates its
 * model element under the parent resolved by findParent.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.handlers
{
    public class XMIExtensionPointHandler : XMIHandler
    {
        public XMIExtensionPointHandler(Entity parent)
        {
            if (XMI11Import.getPass() == 1)
            {
                myXMIElement = new XMIExtensionPoint();
                XMI11Import.addXMIElementInOrder(myXMIElement);
            }
            else
            {
                myXMIElement =
                        (XMIElement)XMI11Import.getXMIElementInOrder();
                myRwiElement =
                        myXMIElement.createRwiElement(findParent(parent));
            }
        }
    }
}
