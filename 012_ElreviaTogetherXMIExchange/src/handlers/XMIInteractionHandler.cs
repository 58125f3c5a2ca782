/*
 * Handler that creates a fresh XMIInteraction from the parent, outside the ordered element list.
 * The parent also becomes its current model element.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.handlers
{
    public class XMIInteractionHandler : XMIHandler
    {
        public XMIInteractionHandler(Entity parent) : base(parent)
        {
            myXMIElement = new XMIInteraction(parent);
        }
    }
}
