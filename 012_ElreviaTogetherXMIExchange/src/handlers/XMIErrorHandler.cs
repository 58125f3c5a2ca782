/*
 * Error handler that accepts warnings, errors and fatal errors without acting on them. It reports
 * every parser error as not critical and renders as an empty string.
 */
using System;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.handlers
{
    public class XMIErrorHandler : XMLParserErrorHandler
    {
        public XMIErrorHandler()
        {
        }

        public virtual void warning(XMIException exc)
        {
        }

        public virtual void error(XMIException exc)
        {
        }

        public virtual void fatalError(XMIException exc)
        {
        }

        public virtual bool isCritical(XMLParserError error)
        {
            return false;
        }

        private void handleXMLError(XMIException exc, int error)
        {
        }

        public override String ToString()
        {
            return "";
        }
    }
}
