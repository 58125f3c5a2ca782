// Stand-in for the component library's ButtonGroup unit: the classes that form files name, windows of their own with no
// behaviour beyond the base's (nothing in the parts calls more of them).
using Elrevia.Vcl.Controls;

namespace Elrevia.Vcl.ButtonGroup
{
    public partial class TButtonGroup : TCustomControl
    {
        public TButtonGroup(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __nd8add4a7991e0fdd203ad8b3 : TComponentClassRef
        {
            public static __nd8add4a7991e0fdd203ad8b3 __nb235c1e93c71e7796b98d39c = new __nd8add4a7991e0fdd203ad8b3();
            public __nd8add4a7991e0fdd203ad8b3() { FInstanceTypeHandle = typeof(TButtonGroup).TypeHandle; }
        }
    }

    public partial class Unit { }
}
