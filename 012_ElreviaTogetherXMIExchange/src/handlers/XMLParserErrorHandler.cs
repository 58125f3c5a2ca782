using System;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.handlers
{
    /// <summary>
    /// Receives what goes wrong while a document is read: the parser reports each handler's error
    /// (XMIErrorHandler).
    /// </summary>
    public interface XMLParserErrorHandler
    {
        void error(XMIException exc);
    }
}
