// Stand-in for the component library's ToolWin unit: the classes that form files name, windows of their own with no
// behaviour beyond the base's (nothing in the parts calls more of them).
using Elrevia.Vcl.Controls;

namespace Elrevia.Vcl.ToolWin
{
    public partial class TToolDockForm : Forms.TCustomDockForm
    {
        public TToolDockForm(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __n5b9ad1005382f98885b67eff : TComponentClassRef
        {
            public static __n5b9ad1005382f98885b67eff __nb235c1e93c71e7796b98d39c = new __n5b9ad1005382f98885b67eff();
            public __n5b9ad1005382f98885b67eff() { FInstanceTypeHandle = typeof(TToolDockForm).TypeHandle; }
        }
    }

    public partial class Unit { }
}
