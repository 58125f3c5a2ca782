/*
 * Handler for classifier feature tags that only takes the parent as its current model element and
 * otherwise keeps the base behaviour.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.handlers
{
    public class XMIClassifierFeatureHandler : XMIHandler
    {
        public XMIClassifierFeatureHandler(Entity parent) : base(parent)
        {
        }
    }
}
