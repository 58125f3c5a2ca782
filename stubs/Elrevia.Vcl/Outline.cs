// Stand-in for the component library's Outline unit: the classes that form files name, windows of their own with no
// behaviour beyond the base's (nothing in the parts calls more of them).
using Elrevia.Vcl.Controls;

namespace Elrevia.Vcl.Outline
{
    public partial class TOutline : TCustomControl
    {
        public TOutline(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __nb1b93425f11fde8595522411 : TComponentClassRef
        {
            public static __nb1b93425f11fde8595522411 __nb235c1e93c71e7796b98d39c = new __nb1b93425f11fde8595522411();
            public __nb1b93425f11fde8595522411() { FInstanceTypeHandle = typeof(TOutline).TypeHandle; }
        }
    }

    public partial class Unit { }
}
