/*
 * Handler for interactions inside a collaboration. It holds no XMI element unless it is given an
 * existing XMICollaboration, which then receives text passed through setValue. Attributes are
 * ignored.
 */
using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.handlers
{
    public class XMICollaborationInteractionHandler : XMIHandler
    {
        public XMICollaborationInteractionHandler()
        {
        }

        public XMICollaborationInteractionHandler(Entity parent) : base(parent)
        {
        }

        public XMICollaborationInteractionHandler(XMICollaboration xmiCollaboration)
        {
            myXMIElement = xmiCollaboration;
        }

        public override void setAttribute(String url, String localName, String value)
        {
        }
    }
}
