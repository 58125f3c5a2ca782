/*
 * Collects an expression's language and body into an XMIExpression. startElement returns the
 * handler itself, so nested tags create no child handlers and are handled here too, and ending a
 * tag does nothing. The getters return null when no expression is held.
 */
using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.handlers
{
    public class XMIExpressionHandler : XMIHandler
    {
        public XMIExpressionHandler(String name)
        {
            myXMIElement = new XMIExpression(name);
        }

        public override XMLParserHandler startElement(String uri, String localName, String qName)
        {
            // Use myself for any further extraction.
            return this;
        }

        public override void endElement(String uri, String localName, String qName)
        {
        }

        public virtual XMIExpression getXMIExpression()
        {
            // The cast assumes myXMIElement still holds the XMIExpression set in the constructor.
            return (XMIExpression)myXMIElement;
        }

        public virtual String getLanguage()
        {
            if (myXMIElement != null)
            {
                return ((XMIExpression)myXMIElement).getLanguage();
            }
            return null;
        }

        public virtual String getBody()
        {
            if (myXMIElement != null)
            {
                return ((XMIExpression)myXMIElement).getBody();
            }
            return null;
        }
    }
}
