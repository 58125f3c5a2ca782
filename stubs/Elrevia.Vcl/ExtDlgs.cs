// Stand-in for the component library's ExtDlgs unit: the classes that form files name, windows of their own with no
// behaviour beyond the base's (nothing in the parts calls more of them).
using Elrevia.Vcl.Controls;

namespace Elrevia.Vcl.ExtDlgs
{
    public partial class TOpenPictureDialog : Dialogs.TOpenDialog
    {
        public TOpenPictureDialog(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __n0904bedfa306854d094baca7 : TComponentClassRef
        {
            public static __n0904bedfa306854d094baca7 __nb235c1e93c71e7796b98d39c = new __n0904bedfa306854d094baca7();
            public __n0904bedfa306854d094baca7() { FInstanceTypeHandle = typeof(TOpenPictureDialog).TypeHandle; }
        }
    }

    public partial class TSavePictureDialog : Dialogs.TSaveDialog
    {
        public TSavePictureDialog(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __n3f89e825d946db7ea448ae12 : TComponentClassRef
        {
            public static __n3f89e825d946db7ea448ae12 __nb235c1e93c71e7796b98d39c = new __n3f89e825d946db7ea448ae12();
            public __n3f89e825d946db7ea448ae12() { FInstanceTypeHandle = typeof(TSavePictureDialog).TypeHandle; }
        }
    }

    public partial class Unit { }
}
