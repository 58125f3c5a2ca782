using System;

namespace Elrevia.Together.XMIExchange.handlers
{
    /// <summary>
    /// A handler of the elements that XMLParser reads: each element start goes to the handler of
    /// the enclosing element, which answers the handler for the new element (itself when it reads
    /// the element's content too); the element's attributes, text and end go to that handler.
    /// </summary>
    public interface XMLParserHandler
    {
        XMLParserHandler startElement(String uri, String localName, String qName);
        void setAttribute(String url, String localName, String value);
        void setValue(String value);
        void endElement(String uri, String localName, String qName);
        XMLParserErrorHandler getErrorHandler();
    }
}
