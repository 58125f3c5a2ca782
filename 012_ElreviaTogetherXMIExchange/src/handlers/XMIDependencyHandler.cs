/*
 * Handler that creates a fresh XMIDependency each time, outside the ordered element list, with the
 * parent as its current model element.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.handlers
{
    public class XMIDependencyHandler : XMIHandler
    {
        private int tag_num;

        public XMIDependencyHandler(Entity parent) : base(parent)
        {
            myXMIElement = new XMIDependency();
        }
    }
}
