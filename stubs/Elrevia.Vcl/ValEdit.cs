// Stand-in for the component library's ValEdit unit: the classes that form files name, windows of their own with no
// behaviour beyond the base's (nothing in the parts calls more of them).
using Elrevia.Vcl.Controls;

namespace Elrevia.Vcl.ValEdit
{
    public partial class TValueListEditor : Grids.TCustomGrid
    {
        public TValueListEditor(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __n7fa9f5738170cfc992a67995 : TComponentClassRef
        {
            public static __n7fa9f5738170cfc992a67995 __nb235c1e93c71e7796b98d39c = new __n7fa9f5738170cfc992a67995();
            public __n7fa9f5738170cfc992a67995() { FInstanceTypeHandle = typeof(TValueListEditor).TypeHandle; }
        }
    }

    public partial class Unit { }
}
