/*
 * Root handler for the document: it starts with the owning model element as its current one, keeps
 * it in a field and does nothing when an element ends.
 */
using System;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.XMIExchange.handlers
{
    public class XMIDocumentHandler : XMIHandler
    {
        private Entity rwiOwner;

        public XMIDocumentHandler(Entity rwiOwner) : base(rwiOwner)
        {
            this.rwiOwner = rwiOwner;
        }

        public override void endElement(String uri, String localName, String qName)
        {
        }
    }
}
