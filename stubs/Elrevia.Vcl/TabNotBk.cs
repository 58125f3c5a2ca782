// Stand-in for the component library's TabNotBk unit: the classes that form files name, windows of their own with no
// behaviour beyond the base's (nothing in the parts calls more of them).
using Elrevia.Vcl.Controls;

namespace Elrevia.Vcl.TabNotBk
{
    public partial class TTabbedNotebook : TCustomControl
    {
        public TTabbedNotebook(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __n99d4afa96ca2fb978749a0db : TComponentClassRef
        {
            public static __n99d4afa96ca2fb978749a0db __nb235c1e93c71e7796b98d39c = new __n99d4afa96ca2fb978749a0db();
            public __n99d4afa96ca2fb978749a0db() { FInstanceTypeHandle = typeof(TTabbedNotebook).TypeHandle; }
        }
    }

    public partial class Unit { }
}
