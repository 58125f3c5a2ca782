/*
 * Imports UML comments over the two passes. Pass 1 creates an XMIComment and appends it to the
 * shared ordered list. Pass 2 takes the next element from that list and creates its model element
 * under the parent that findParent resolves.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.handlers
{
    public class XMICommentHandler : XMIHandler
    {
        public XMICommentHandler(Entity parent)
        {
            if (XMI11Import.getPass() == 1)
            {
                myXMIElement = new XMIComment();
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
