// Stand-in for the component library's FileCtrl unit: the classes that form files name, windows of their own with no
// behaviour beyond the base's (nothing in the parts calls more of them).
using Elrevia.Vcl.Controls;

namespace Elrevia.Vcl.FileCtrl
{
    public partial class TDirectoryListBox : StdCtrls.TCustomListBox
    {
        /// <summary>
        /// Starts empty and reads no directories, unlike the real box, which fills itself with the
        /// folders of its current directory.
        /// </summary>
        public TDirectoryListBox(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __n3100c88dc6580e7e1aeb0165 : TComponentClassRef
        {
            public static __n3100c88dc6580e7e1aeb0165 __nb235c1e93c71e7796b98d39c = new __n3100c88dc6580e7e1aeb0165();
            public __n3100c88dc6580e7e1aeb0165() { FInstanceTypeHandle = typeof(TDirectoryListBox).TypeHandle; }
        }
    }

    public partial class TDriveComboBox : StdCtrls.TCustomComboBox
    {
        public TDriveComboBox(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __ne226346a63446468bd305f72 : TComponentClassRef
        {
            public static __ne226346a63446468bd305f72 __nb235c1e93c71e7796b98d39c = new __ne226346a63446468bd305f72();
            public __ne226346a63446468bd305f72() { FInstanceTypeHandle = typeof(TDriveComboBox).TypeHandle; }
        }
    }

    public partial class TFileListBox : StdCtrls.TCustomListBox
    {
        public TFileListBox(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __n3e916316482ebb1b5db63391 : TComponentClassRef
        {
            public static __n3e916316482ebb1b5db63391 __nb235c1e93c71e7796b98d39c = new __n3e916316482ebb1b5db63391();
            public __n3e916316482ebb1b5db63391() { FInstanceTypeHandle = typeof(TFileListBox).TypeHandle; }
        }
    }

    public partial class TFilterComboBox : StdCtrls.TCustomComboBox
    {
        public TFilterComboBox(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __n56f6dbe1a4cff3fa8629726c : TComponentClassRef
        {
            public static __n56f6dbe1a4cff3fa8629726c __nb235c1e93c71e7796b98d39c = new __n56f6dbe1a4cff3fa8629726c();
            public __n56f6dbe1a4cff3fa8629726c() { FInstanceTypeHandle = typeof(TFilterComboBox).TypeHandle; }
        }
    }

    public partial class Unit { }
}
