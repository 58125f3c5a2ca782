using System;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.XMIExchange.util;

namespace Elrevia.Together.XMIExchange.handlers
{
    /// <summary>
    /// A tagged value: its tag, owner and value are read in both passes (see storeElement); the
    /// value is the text of its data value, and a reference (xmi.idref) inside it names its owner.
    /// </summary>
    public class XMITaggedValueHandler : XMIHandler
    {
        public XMITaggedValueHandler(Entity parent) : base(parent)
        {
            XMITaggedValue taggedValue = new XMITaggedValue();
            taggedValue.allowReference(true);
            myXMIElement = taggedValue;
        }
    }
}
