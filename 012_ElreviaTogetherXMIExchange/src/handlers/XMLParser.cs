using System;
using System.Collections;
using System.Xml;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.handlers
{
    /// <summary>
    /// Reads an XML document with .NET's XML reader and hands it to a tree of handlers: the root
    /// handler gets the document element, and each handler the elements that the handler above it
    /// answers it for (see XMLParserHandler). A handler's XMIException is reported to its error
    /// handler and the reading goes on; an error of the reader ends the reading: the reader's
    /// XmlException, with its message, goes on to the caller.
    /// </summary>
    public class XMLParser
    {
        public virtual void parse(InputSource source, XMLParserHandler root)
        {
            Stack handlers = new Stack();
            XMLParserHandler current = root;
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Ignore;
            XmlReader reader = XmlReader.Create(source.getSystemId(), settings);
            try
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        bool empty = reader.IsEmptyElement;
                        handlers.Push(current);
                        XMLParserHandler parent = current;
                        current = call(parent, delegate { return parent.startElement(reader.NamespaceURI, reader.LocalName, reader.Name); }) ?? parent;
                        XMLParserHandler handler = current;
                        for (bool more = reader.MoveToFirstAttribute(); more; more = reader.MoveToNextAttribute())
                        {
                            if (reader.Prefix == "xmlns" || reader.Name == "xmlns")
                                continue;
                            string localName = reader.LocalName, value = reader.Value, uri = reader.NamespaceURI;
                            call(handler, delegate { handler.setAttribute(uri, localName, value); return null; });
                        }
                        reader.MoveToElement();
                        if (empty)
                            current = end(handlers, current, reader);
                    }
                    else if (reader.NodeType == XmlNodeType.Text || reader.NodeType == XmlNodeType.CDATA)
                    {
                        XMLParserHandler handler = current;
                        string value = reader.Value;
                        call(handler, delegate { handler.setValue(value); return null; });
                    }
                    else if (reader.NodeType == XmlNodeType.EndElement)
                    {
                        current = end(handlers, current, reader);
                    }
                }
            }
            finally
            {
                reader.Close();
            }
        }

        private static XMLParserHandler end(Stack handlers, XMLParserHandler current, XmlReader reader)
        {
            call(current, delegate { current.endElement(reader.NamespaceURI, reader.LocalName, reader.Name); return null; });
            return (XMLParserHandler)handlers.Pop();
        }

        private delegate XMLParserHandler Call();

        private static XMLParserHandler call(XMLParserHandler handler, Call call)
        {
            try
            {
                return call();
            }
            catch (XMIException exc)
            {
                XMLParserErrorHandler errorHandler = handler.getErrorHandler();
                if (errorHandler != null)
                    errorHandler.error(exc);
                Diagnostic.printError(exc);
                return null;
            }
        }
    }
}
