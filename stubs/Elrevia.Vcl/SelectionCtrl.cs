// Stand-in for the component library's SelectionCtrl unit: the classes that form files name, windows of their own with no
// behaviour beyond the base's (nothing in the parts calls more of them).
using Elrevia.Vcl.Controls;

namespace Elrevia.Vcl.SelectionCtrl
{
    public partial class TSelectionControl : TCustomControl
    {
        public TSelectionControl(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __na79b2e91f12dd58602d1e11a : TComponentClassRef
        {
            public static __na79b2e91f12dd58602d1e11a __nb235c1e93c71e7796b98d39c = new __na79b2e91f12dd58602d1e11a();
            public __na79b2e91f12dd58602d1e11a() { FInstanceTypeHandle = typeof(TSelectionControl).TypeHandle; }
        }
    }

    public partial class Unit { }
}
