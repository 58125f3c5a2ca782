using System;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.XMIExchange.util
{
    /// <summary>
    /// Collects the elements of a part of the export and writes them together.
    /// </summary>
    public interface ElementCollector
    {
        void addElement(Entity element);
        bool getUnique();
        void write(XMLWriter writer);
        bool isEmpty();
        int getCount();
    }
}
