// The class references that form files and their readers name: each visual class's reference under the name the
// code gives it, its one instance in __nb235c1e93c71e7796b98d39c.
using Elrevia.Vcl.Controls;
namespace Elrevia.Vcl.Buttons
{
    public partial class TBitBtn
    {
        public class __n1b5a4640948e13a4e780c698 : TComponentClassRef
        {
            public static __n1b5a4640948e13a4e780c698 __nb235c1e93c71e7796b98d39c = new __n1b5a4640948e13a4e780c698();
            public __n1b5a4640948e13a4e780c698() { FInstanceTypeHandle = typeof(TBitBtn).TypeHandle; }
        }
    }

    public partial class TSpeedButton
    {
        public class __nb6f97c0e7e9e7df0cf518e23 : TComponentClassRef
        {
            public static __nb6f97c0e7e9e7df0cf518e23 __nb235c1e93c71e7796b98d39c = new __nb6f97c0e7e9e7df0cf518e23();
            public __nb6f97c0e7e9e7df0cf518e23() { FInstanceTypeHandle = typeof(TSpeedButton).TypeHandle; }
        }
    }
}

namespace Elrevia.Vcl.ComCtrls
{
    public partial class TRichEdit
    {
        public class __ne31051555fe33a8dd31d8904 : TComponentClassRef
        {
            public static __ne31051555fe33a8dd31d8904 __nb235c1e93c71e7796b98d39c = new __ne31051555fe33a8dd31d8904();
            public __ne31051555fe33a8dd31d8904() { FInstanceTypeHandle = typeof(TRichEdit).TypeHandle; }
        }
    }
}

namespace Elrevia.Vcl.Dialogs
{
    public partial class TOpenDialog
    {
        public class __nac3beaadc9793ab5a4ad2a45 : TComponentClassRef
        {
            public static __nac3beaadc9793ab5a4ad2a45 __nb235c1e93c71e7796b98d39c = new __nac3beaadc9793ab5a4ad2a45();
            public __nac3beaadc9793ab5a4ad2a45() { FInstanceTypeHandle = typeof(TOpenDialog).TypeHandle; }
        }
    }

    public partial class TSaveDialog
    {
        public class __nc0a5dfa1b8ba21630b570b18 : TComponentClassRef
        {
            public static __nc0a5dfa1b8ba21630b570b18 __nb235c1e93c71e7796b98d39c = new __nc0a5dfa1b8ba21630b570b18();
            public __nc0a5dfa1b8ba21630b570b18() { FInstanceTypeHandle = typeof(TSaveDialog).TypeHandle; }
        }
    }
}

namespace Elrevia.Vcl.ExtCtrls
{
    public partial class TBevel
    {
        public class __n3b1e84a1d84fafa019be5920 : TComponentClassRef
        {
            public static __n3b1e84a1d84fafa019be5920 __nb235c1e93c71e7796b98d39c = new __n3b1e84a1d84fafa019be5920();
            public __n3b1e84a1d84fafa019be5920() { FInstanceTypeHandle = typeof(TBevel).TypeHandle; }
        }
    }

    public partial class TImage
    {
        public class __n6286b23cf01703ff235a3721 : TComponentClassRef
        {
            public static __n6286b23cf01703ff235a3721 __nb235c1e93c71e7796b98d39c = new __n6286b23cf01703ff235a3721();
            public __n6286b23cf01703ff235a3721() { FInstanceTypeHandle = typeof(TImage).TypeHandle; }
        }
    }

    public partial class TPaintBox
    {
        public class __n30da007be47f6bd8132ff0e5 : TComponentClassRef
        {
            public static __n30da007be47f6bd8132ff0e5 __nb235c1e93c71e7796b98d39c = new __n30da007be47f6bd8132ff0e5();
            public __n30da007be47f6bd8132ff0e5() { FInstanceTypeHandle = typeof(TPaintBox).TypeHandle; }
        }
    }

    public partial class TPanel
    {
        public class __n861fcff202ffccfb11eab08b : TComponentClassRef
        {
            public static __n861fcff202ffccfb11eab08b __nb235c1e93c71e7796b98d39c = new __n861fcff202ffccfb11eab08b();
            public __n861fcff202ffccfb11eab08b() { FInstanceTypeHandle = typeof(TPanel).TypeHandle; }
        }
    }

    public partial class TRadioGroup
    {
        public class __nb1e9f1d7a87c2891c22d3646 : TComponentClassRef
        {
            public static __nb1e9f1d7a87c2891c22d3646 __nb235c1e93c71e7796b98d39c = new __nb1e9f1d7a87c2891c22d3646();
            public __nb1e9f1d7a87c2891c22d3646() { FInstanceTypeHandle = typeof(TRadioGroup).TypeHandle; }
        }
    }

    public partial class TShape
    {
        public class __n3a9c3bd391576e5d3407e733 : TComponentClassRef
        {
            public static __n3a9c3bd391576e5d3407e733 __nb235c1e93c71e7796b98d39c = new __n3a9c3bd391576e5d3407e733();
            public __n3a9c3bd391576e5d3407e733() { FInstanceTypeHandle = typeof(TShape).TypeHandle; }
        }
    }

    public partial class TSplitter
    {
        public class __n4d647bc90ac5f7f39425edee : TComponentClassRef
        {
            public static __n4d647bc90ac5f7f39425edee __nb235c1e93c71e7796b98d39c = new __n4d647bc90ac5f7f39425edee();
            public __n4d647bc90ac5f7f39425edee() { FInstanceTypeHandle = typeof(TSplitter).TypeHandle; }
        }
    }

    public partial class TTimer
    {
        public class __n1d1129b7f3667fc128046816 : TComponentClassRef
        {
            public static __n1d1129b7f3667fc128046816 __nb235c1e93c71e7796b98d39c = new __n1d1129b7f3667fc128046816();
            public __n1d1129b7f3667fc128046816() { FInstanceTypeHandle = typeof(TTimer).TypeHandle; }
        }
    }
}

namespace Elrevia.Vcl.Forms
{
    public partial class TCustomDockForm
    {
        public class __ndbace885b3d44000446a4aac : TComponentClassRef
        {
            public static __ndbace885b3d44000446a4aac __nb235c1e93c71e7796b98d39c = new __ndbace885b3d44000446a4aac();
            public __ndbace885b3d44000446a4aac() { FInstanceTypeHandle = typeof(TCustomDockForm).TypeHandle; }
        }
    }

    public partial class TScrollBox
    {
        public class __n94a25b5193f8c31ce6b2fe1f : TComponentClassRef
        {
            public static __n94a25b5193f8c31ce6b2fe1f __nb235c1e93c71e7796b98d39c = new __n94a25b5193f8c31ce6b2fe1f();
            public __n94a25b5193f8c31ce6b2fe1f() { FInstanceTypeHandle = typeof(TScrollBox).TypeHandle; }
        }
    }
}

namespace Elrevia.Vcl.Grids
{
    public partial class TDrawGrid
    {
        public class __nbb7245de1e6f18235579348f : TComponentClassRef
        {
            public static __nbb7245de1e6f18235579348f __nb235c1e93c71e7796b98d39c = new __nbb7245de1e6f18235579348f();
            public __nbb7245de1e6f18235579348f() { FInstanceTypeHandle = typeof(TDrawGrid).TypeHandle; }
        }
    }

    public partial class TStringGrid
    {
        public class __n97f1551c32173fca2b8d2238 : TComponentClassRef
        {
            public static __n97f1551c32173fca2b8d2238 __nb235c1e93c71e7796b98d39c = new __n97f1551c32173fca2b8d2238();
            public __n97f1551c32173fca2b8d2238() { FInstanceTypeHandle = typeof(TStringGrid).TypeHandle; }
        }
    }
}

namespace Elrevia.Vcl.Mask
{
    public partial class TMaskEdit
    {
        public class __ne96ab9710f6c84ba8dc1bd51 : TComponentClassRef
        {
            public static __ne96ab9710f6c84ba8dc1bd51 __nb235c1e93c71e7796b98d39c = new __ne96ab9710f6c84ba8dc1bd51();
            public __ne96ab9710f6c84ba8dc1bd51() { FInstanceTypeHandle = typeof(TMaskEdit).TypeHandle; }
        }
    }
}

namespace Elrevia.Vcl.Menus
{
    public partial class TMainMenu
    {
        public class __n716c54643490fb1e5464a17f : TComponentClassRef
        {
            public static __n716c54643490fb1e5464a17f __nb235c1e93c71e7796b98d39c = new __n716c54643490fb1e5464a17f();
            public __n716c54643490fb1e5464a17f() { FInstanceTypeHandle = typeof(TMainMenu).TypeHandle; }
        }
    }

    public partial class TPopupMenu
    {
        public class __ne245b52842d0394e2aab1438 : TComponentClassRef
        {
            public static __ne245b52842d0394e2aab1438 __nb235c1e93c71e7796b98d39c = new __ne245b52842d0394e2aab1438();
            public __ne245b52842d0394e2aab1438() { FInstanceTypeHandle = typeof(TPopupMenu).TypeHandle; }
        }
    }
}

namespace Elrevia.Vcl.StdCtrls
{
    public partial class TButton
    {
        public class __n83d918592905676aaf8a239e : TComponentClassRef
        {
            public static __n83d918592905676aaf8a239e __nb235c1e93c71e7796b98d39c = new __n83d918592905676aaf8a239e();
            public __n83d918592905676aaf8a239e() { FInstanceTypeHandle = typeof(TButton).TypeHandle; }
        }
    }

    public partial class TCheckBox
    {
        public class __n0f88f974a697c0c66d749be4 : TComponentClassRef
        {
            public static __n0f88f974a697c0c66d749be4 __nb235c1e93c71e7796b98d39c = new __n0f88f974a697c0c66d749be4();
            public __n0f88f974a697c0c66d749be4() { FInstanceTypeHandle = typeof(TCheckBox).TypeHandle; }
        }
    }

    public partial class TComboBox
    {
        public class __nc661df2845af8e87fc34a356 : TComponentClassRef
        {
            public static __nc661df2845af8e87fc34a356 __nb235c1e93c71e7796b98d39c = new __nc661df2845af8e87fc34a356();
            public __nc661df2845af8e87fc34a356() { FInstanceTypeHandle = typeof(TComboBox).TypeHandle; }
        }
    }

    public partial class TEdit
    {
        public class __nf879fcaef5ed11a2535ec8ac : TComponentClassRef
        {
            public static __nf879fcaef5ed11a2535ec8ac __nb235c1e93c71e7796b98d39c = new __nf879fcaef5ed11a2535ec8ac();
            public __nf879fcaef5ed11a2535ec8ac() { FInstanceTypeHandle = typeof(TEdit).TypeHandle; }
        }
    }

    public partial class TGroupBox
    {
        public class __n65a02d5c92cfb8255811b249 : TComponentClassRef
        {
            public static __n65a02d5c92cfb8255811b249 __nb235c1e93c71e7796b98d39c = new __n65a02d5c92cfb8255811b249();
            public __n65a02d5c92cfb8255811b249() { FInstanceTypeHandle = typeof(TGroupBox).TypeHandle; }
        }
    }

    public partial class TLabel
    {
        public class __n29524f62e61f484d5a4c28e4 : TComponentClassRef
        {
            public static __n29524f62e61f484d5a4c28e4 __nb235c1e93c71e7796b98d39c = new __n29524f62e61f484d5a4c28e4();
            public __n29524f62e61f484d5a4c28e4() { FInstanceTypeHandle = typeof(TLabel).TypeHandle; }
        }
    }

    public partial class TListBox
    {
        public class __nc9aa52b87b0ed6aa1569e71a : TComponentClassRef
        {
            public static __nc9aa52b87b0ed6aa1569e71a __nb235c1e93c71e7796b98d39c = new __nc9aa52b87b0ed6aa1569e71a();
            public __nc9aa52b87b0ed6aa1569e71a() { FInstanceTypeHandle = typeof(TListBox).TypeHandle; }
        }
    }

    public partial class TMemo
    {
        public class __n89bab51e7b029a15624f0e55 : TComponentClassRef
        {
            public static __n89bab51e7b029a15624f0e55 __nb235c1e93c71e7796b98d39c = new __n89bab51e7b029a15624f0e55();
            public __n89bab51e7b029a15624f0e55() { FInstanceTypeHandle = typeof(TMemo).TypeHandle; }
        }
    }

    public partial class TRadioButton
    {
        public class __neeb37b7ea3ee471d7c232c20 : TComponentClassRef
        {
            public static __neeb37b7ea3ee471d7c232c20 __nb235c1e93c71e7796b98d39c = new __neeb37b7ea3ee471d7c232c20();
            public __neeb37b7ea3ee471d7c232c20() { FInstanceTypeHandle = typeof(TRadioButton).TypeHandle; }
        }
    }

    public partial class TScrollBar
    {
        public class __ne1278b032ca4d51d2abd14bd : TComponentClassRef
        {
            public static __ne1278b032ca4d51d2abd14bd __nb235c1e93c71e7796b98d39c = new __ne1278b032ca4d51d2abd14bd();
            public __ne1278b032ca4d51d2abd14bd() { FInstanceTypeHandle = typeof(TScrollBar).TypeHandle; }
        }
    }

    public partial class TStaticText
    {
        public class __n1e3f350f0d7142581404fb49 : TComponentClassRef
        {
            public static __n1e3f350f0d7142581404fb49 __nb235c1e93c71e7796b98d39c = new __n1e3f350f0d7142581404fb49();
            public __n1e3f350f0d7142581404fb49() { FInstanceTypeHandle = typeof(TStaticText).TypeHandle; }
        }
    }
}
