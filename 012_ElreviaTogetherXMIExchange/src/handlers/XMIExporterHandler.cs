/*
 * Records the exporter name from the tag's text, trimmed, in the import's shared state rather than
 * on an element. A null value is passed on as is.
 */
namespace Elrevia.Together.XMIExchange.handlers
{
    using System;
    using Elrevia.Together.XMIExchange.util;

    public class XMIExporterHandler : XMIHandler
    {
        public override void setValue(String value)
        {
            if (value != null)
            {
                value = value.Trim();
            }
            XMI11Import.setExporterName(value);
        }
    }
}
