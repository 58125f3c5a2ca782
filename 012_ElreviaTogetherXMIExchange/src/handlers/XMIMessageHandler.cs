/*
 * Handler that creates a fresh XMIMessage in each constructor, outside the ordered element list.
 * The second constructor also takes the parent as its current model element.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.handlers
{
    public class XMIMessageHandler : XMIHandler
    {
        private int tag_num;

        public XMIMessageHandler()
        {
            myXMIElement = new XMIMessage();
            tag_num = 0;
        }

        public XMIMessageHandler(Entity parent) : base(parent)
        {
            myXMIElement = new XMIMessage();
            tag_num = 0;
        }
    }
}
