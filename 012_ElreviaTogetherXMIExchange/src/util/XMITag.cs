using System;
using System.Text;

namespace Elrevia.Together.XMIExchange.util
{
    /// <summary>
    /// A tag the export writes as it stands (see DataTypeCollector.write): a start tag, or an end
    /// tag when made with XMI_END_TAG; a tag given attributes (references such as xmi.idref) is
    /// written as an empty element.
    /// </summary>
    public class XMITag
    {
        public const int XMI_START_TAG = 0;
        public const int XMI_END_TAG = 1;

        private String name;
        private int kind;
        private StringBuilder attributes = new StringBuilder();

        public XMITag(String name) : this(name, XMI_START_TAG)
        {
        }

        public XMITag(String name, int kind)
        {
            this.name = name;
            this.kind = kind;
        }

        public virtual XMITag addAttr(String name, String value)
        {
            attributes.Append(" ").Append(name).Append(" = '").Append(value).Append("'");
            return this;
        }

        public override String ToString()
        {
            if (kind == XMI_END_TAG)
                return "\n</" + name + ">";
            return "\n<" + name + attributes + (attributes.Length != 0 ? "/>" : ">");
        }

        public static implicit operator String(XMITag tag)
        {
            return tag.ToString();
        }
    }
}
