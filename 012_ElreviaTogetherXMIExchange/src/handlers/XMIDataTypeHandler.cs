/*
 * Handler that creates a fresh XMIDataType in each constructor. The element is not added to the
 * ordered list, so a new one is made in every pass.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.handlers
{
    public class XMIDataTypeHandler : XMIHandler
    {
        public XMIDataTypeHandler()
        {
            myXMIElement = new XMIDataType();
        }

        public XMIDataTypeHandler(Entity parent)
                   : base(parent)
        {
            myXMIElement = new XMIDataType();
        }
    }
}
