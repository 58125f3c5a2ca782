/*
 * Handler that holds no XMI element and ignores attributes. The subvertex tag and its text change
 * nothing, and the parent stays the current model element.
 */
using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.handlers
{
    public class XMICompositeStateSubvertexHandler : XMIHandler
    {
        public XMICompositeStateSubvertexHandler(Entity parent) : base(parent)
        {
            myXMIElement = null;
        }

        public override void setAttribute(String url, String localName, String value)
        {
        }
    }
}
