namespace Elrevia.Together.XMIExchange.handlers
{
    /// <summary>
    /// An error of the XML reader, as an error handler is asked whether it is critical
    /// (XMIErrorHandler.isCritical). The parser asks nothing: a reader's error ends the reading.
    /// </summary>
    public class XMLParserError
    {
    }
}
