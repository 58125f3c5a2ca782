using System;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.XMIExchange.elements
{
    /// <summary>
    /// An element of an XMI 1.1 document: written from its model element on export; on import it
    /// takes the document's attributes and text and creates its model element under a parent.
    /// </summary>
    public interface XMIElement
    {
        void writeXMI11Element();
        Entity createRwiElement(Entity parent);
        Entity setProperty(String name, String value);
        void setValue(String value);
        String getId();
    }
}
