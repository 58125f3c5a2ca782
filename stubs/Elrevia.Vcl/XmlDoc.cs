// Stand-in for the component library's XmlDoc unit, as the XML document's property editors call it: the XML
// document component with its DOM vendor, its file name and its XML text.
using System.ComponentModel;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.XmlDom;

namespace Elrevia.Vcl.XmlDoc
{
    public class TXMLDocument : Component
    {
        readonly TStringList xml = new TStringList();
        public TXMLDocument(Component AOwner) { TComponentHelper.Create(this, AOwner); DOMVendor = XmlDom.Unit.DOMVendors.get_Vendors(0); }
        public TDOMVendor DOMVendor { get; set; }
        public string FileName { get; set; } = "";
        /// <summary>The characters a node's children are indented by when the document is written.</summary>
        public string NodeIndentStr { get; set; } = "  ";
        public TStrings XML { get => xml; set => xml.Assign(value); }
    }
}
