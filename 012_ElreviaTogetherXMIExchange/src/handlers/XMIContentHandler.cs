/*
 * Generic handler that keeps the base behaviour, optionally starting with a given model element as
 * its current one.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.handlers
{
    public class XMIContentHandler : XMIHandler
    {
        public XMIContentHandler()
        {
        }

        public XMIContentHandler(Entity rwiElement) : base(rwiElement)
        {
        }
    }
}
