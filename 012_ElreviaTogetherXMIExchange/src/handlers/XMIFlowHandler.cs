/*
 * Handler that creates a fresh XMIFlow each time, outside the ordered element list, with the
 * parent as its current model element.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.handlers
{
    public class XMIFlowHandler : XMIHandler
    {
        private int tag_num;

        public XMIFlowHandler(Entity parent) : base(parent)
        {
            tag_num = 0;
            myXMIElement = new XMIFlow();
            tag_num = 0;
        }
    }
}
