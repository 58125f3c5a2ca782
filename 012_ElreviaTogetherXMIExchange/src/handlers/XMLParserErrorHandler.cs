using System;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.handlers
{
    /// <summary>
    /// Receives what goes wrong while a document is read: the handlers' warnings and errors, and
    /// the parser's own errors; isCritical tells the parser whether an error stops the reading.
    /// </summary>
    public interface XMLParserErrorHandler
    {
        void warning(XMIException exc);
        void error(XMIException exc);
        void fatalError(XMIException exc);
        bool isCritical(XMLParserError error);
    }
}
