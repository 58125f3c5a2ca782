/*
 * Handler that creates a fresh XMIGeneralization in each constructor, outside the ordered element
 * list. The second constructor also takes the parent as its current model element.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.handlers
{
    public class XMIGeneralizationHandler : XMIHandler
    {
        public XMIGeneralizationHandler()
        {
            myXMIElement = new XMIGeneralization();
        }

        public XMIGeneralizationHandler(Entity parent)
                   : base(parent)
        {
            myXMIElement = new XMIGeneralization();
        }
    }
}
