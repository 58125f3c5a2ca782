/*
 * Handler for collaboration tags that creates a fresh XMICollaboration each time, outside the
 * ordered element list, and ignores every attribute of the tag.
 */
using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.handlers
{
    public class XMICollaborationHandler : XMIHandler
    {
        public XMICollaborationHandler(Entity parent) : base(parent)
        {
            myXMIElement = new XMICollaboration();
        }

        public override void setAttribute(String url, String localName, String value)
        {
        }
    }
}
