/*
 * Imports composite states over the two passes unless the flag says the tag owns no model element.
 * In that case the handler holds no XMI element, takes nothing from the ordered list and ignores
 * attributes.
 */
using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.handlers
{
    public class XMICompositeStateHandler : XMIHandler
    {
        private bool isNotMyRwiElement;

        public XMICompositeStateHandler(Entity parent, bool @bool) : base(parent)
        {
            isNotMyRwiElement = @bool;
            // Both passes must pass the same flag for a given tag. Skipping the list here in one
            // pass but not the other would shift every later element read back from it.
            if (isNotMyRwiElement)
            {
                myXMIElement = null;
                return;
            }

            if (XMI11Import.getPass() == 1)
            {
                myXMIElement = new XMIState("CompositeState");
                XMI11Import.addXMIElementInOrder(myXMIElement);
            }
            else
            {
                myXMIElement = (XMIElement)XMI11Import.getXMIElementInOrder();
                myRwiElement = myXMIElement.createRwiElement(findParent(parent));
            }
        }

        public override void setAttribute(String url, String localName, String value)
        {
            if (isNotMyRwiElement)
            {
                return;
            }
            base.setAttribute(url, localName, value);
        }
    }
}
