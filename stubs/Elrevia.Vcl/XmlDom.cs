// Stand-in for the component library's XmlDom unit, as the XML document's property editors call it: the registered
// DOM vendors. One vendor is registered, the one over System.Xml.
using System.Collections.Generic;

namespace Elrevia.Vcl.XmlDom
{
    public class TDOMVendor
    {
        readonly string description;
        public TDOMVendor(string Description) { description = Description; }
        public string Description() => description;
    }

    public class TDOMVendorList
    {
        readonly List<TDOMVendor> vendors = new List<TDOMVendor>();
        public int Count() => vendors.Count;
        public TDOMVendor get_Vendors(int Index) => vendors[Index];
        public void Add(TDOMVendor Vendor) => vendors.Add(Vendor);
        /// <summary>The vendor of that description, compared without case; null when none is registered.</summary>
        public TDOMVendor Find(string VendorDesc) => vendors.Find(v => string.Equals(v.Description(), VendorDesc, System.StringComparison.OrdinalIgnoreCase));
    }

    public class Unit
    {
        public const string SXmlNetVendor = "System.Xml";
        public static readonly TDOMVendorList DOMVendors = new TDOMVendorList();
        static Unit() { DOMVendors.Add(new TDOMVendor(SXmlNetVendor)); }
    }
}
