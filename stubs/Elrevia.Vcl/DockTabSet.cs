// Stand-in for the component library's DockTabSet unit: the classes that form files name, windows of their own with no
// behaviour beyond the base's (nothing in the parts calls more of them).
using Elrevia.Vcl.Controls;

namespace Elrevia.Vcl.DockTabSet
{
    public partial class TDockTabSet : Tabs.TTabSet
    {
        public TDockTabSet(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __nf725bd5d4d1bec5c26d3edd0 : TComponentClassRef
        {
            public static __nf725bd5d4d1bec5c26d3edd0 __nb235c1e93c71e7796b98d39c = new __nf725bd5d4d1bec5c26d3edd0();
            public __nf725bd5d4d1bec5c26d3edd0() { FInstanceTypeHandle = typeof(TDockTabSet).TypeHandle; }
        }
    }

    public partial class Unit { }
}
