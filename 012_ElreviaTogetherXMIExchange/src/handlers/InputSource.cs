using System;

namespace Elrevia.Together.XMIExchange.handlers
{
    /// <summary>
    /// The document XMLParser reads: a file, named by its path.
    /// </summary>
    public class InputSource
    {
        private String systemId;

        public InputSource(String systemId)
        {
            this.systemId = systemId;
        }

        public virtual String getSystemId()
        {
            return systemId;
        }
    }
}
