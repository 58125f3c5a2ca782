// Stand-in for the component library's CategoryButtons unit: the classes that form files name, windows of their own with no
// behaviour beyond the base's (nothing in the parts calls more of them).
using Elrevia.Vcl.Controls;

namespace Elrevia.Vcl.CategoryButtons
{
    public partial class TCategoryButtons : TCustomControl
    {
        public TCategoryButtons(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __n02657656dfda051ae6d7ecb6 : TComponentClassRef
        {
            public static __n02657656dfda051ae6d7ecb6 __nb235c1e93c71e7796b98d39c = new __n02657656dfda051ae6d7ecb6();
            public __n02657656dfda051ae6d7ecb6() { FInstanceTypeHandle = typeof(TCategoryButtons).TypeHandle; }
        }
    }

    public partial class Unit { }
}
