// Stand-in for the component library's CheckLst unit: the classes that form files name, windows of their own with no
// behaviour beyond the base's (nothing in the parts calls more of them).
using Elrevia.Vcl.Controls;

namespace Elrevia.Vcl.CheckLst
{
    public partial class TCheckListBox : StdCtrls.TCustomListBox
    {
        public TCheckListBox(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __nf7a4727297a872cf977386bc : TComponentClassRef
        {
            public static __nf7a4727297a872cf977386bc __nb235c1e93c71e7796b98d39c = new __nf7a4727297a872cf977386bc();
            public __nf7a4727297a872cf977386bc() { FInstanceTypeHandle = typeof(TCheckListBox).TypeHandle; }
        }
    }

    public partial class Unit { }
}
