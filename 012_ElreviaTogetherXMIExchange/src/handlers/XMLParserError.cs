using System;

namespace Elrevia.Together.XMIExchange.handlers
{
    /// <summary>
    /// An error of the XML reader: its message and where in the document it was found.
    /// </summary>
    public class XMLParserError
    {
        private String message;
        private int line;
        private int column;

        public XMLParserError(String message, int line, int column)
        {
            this.message = message;
            this.line = line;
            this.column = column;
        }

        public virtual String getMessage()
        {
            return message;
        }

        public virtual int getLine()
        {
            return line;
        }

        public virtual int getColumn()
        {
            return column;
        }
    }
}
