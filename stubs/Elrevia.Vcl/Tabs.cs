// Stand-in for the component library's Tabs unit: the classes that form files name, windows of their own with no
// behaviour beyond the base's (nothing in the parts calls more of them).
using Elrevia.Vcl.Controls;

namespace Elrevia.Vcl.Tabs
{
    public partial class TTabSet : TCustomControl
    {
        public TTabSet(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __nf4c3dc9316997e486adf364c : TComponentClassRef
        {
            public static __nf4c3dc9316997e486adf364c __nb235c1e93c71e7796b98d39c = new __nf4c3dc9316997e486adf364c();
            public __nf4c3dc9316997e486adf364c() { FInstanceTypeHandle = typeof(TTabSet).TypeHandle; }
        }
    }

    public partial class Unit { }
}
