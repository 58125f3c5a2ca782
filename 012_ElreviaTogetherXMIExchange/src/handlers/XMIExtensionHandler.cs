/*
 * Swallows an extension tag and everything inside it. Nested tags return this same handler without
 * creating child handlers, and attributes are ignored. With no XMI element held, text changes
 * nothing.
 */
using System;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.handlers
{
    public class XMIExtensionHandler : XMIHandler
    {
        public XMIExtensionHandler()
        {
        }

        public override XMLParserHandler startElement(String uri, String localName, String qName)
        {
            return this;
        }

        public override void endElement(String uri, String localName, String qName)
        {
        }

        public override void setAttribute(String url, String localName, String value)
        {
        }
    }
}
