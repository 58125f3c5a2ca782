// Stand-in for the component library's MPlayer unit: the classes that form files name, windows of their own with no
// behaviour beyond the base's (nothing in the parts calls more of them).
using Elrevia.Vcl.Controls;

namespace Elrevia.Vcl.MPlayer
{
    public partial class TMediaPlayer : TCustomControl
    {
        public TMediaPlayer(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __n589e75e978871e6b3ab979d0 : TComponentClassRef
        {
            public static __n589e75e978871e6b3ab979d0 __nb235c1e93c71e7796b98d39c = new __n589e75e978871e6b3ab979d0();
            public __n589e75e978871e6b3ab979d0() { FInstanceTypeHandle = typeof(TMediaPlayer).TypeHandle; }
        }
    }

    public partial class Unit { }
}
