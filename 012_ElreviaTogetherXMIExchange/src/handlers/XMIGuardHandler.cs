/*
 * Handler that creates a fresh XMIGuard in each constructor, outside the ordered element list, and
 * ignores every attribute of the guard tag. The second constructor also takes the parent.
 */
using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.handlers
{
    public class XMIGuardHandler : XMIHandler
    {
        public XMIGuardHandler()
        {
            myXMIElement = new XMIGuard();
        }

        public XMIGuardHandler(Entity parent)
                   : base(parent)
        {
            myXMIElement = new XMIGuard();
        }

        public override void setAttribute(String url, String localName, String value)
        {
        }
    }
}
