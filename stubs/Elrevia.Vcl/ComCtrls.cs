// Stand-in for the component library's ComCtrls unit: the rich edit (a memo that keeps its text as plain text or
// as the rich text it was given) and the common controls that form files name.
using System;
using System.ComponentModel;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.StdCtrls;
using Elrevia.Vcl.Types;

namespace Elrevia.Vcl.ComCtrls
{
    public delegate void TRichEditResizeEvent(object Sender, TRect Rect);
    public delegate void TRichEditProtectChange(object Sender, int StartPos, int EndPos, ref bool AllowChange);
    public delegate void TRichEditSaveClipboard(object Sender, int NumObjects, int NumChars, ref bool SaveClipboard);

    public class TCustomRichEdit : TCustomMemo
    {
        internal bool FPlainText, FHideScrollBars = true;
        public TRichEditResizeEvent OnResizeRequest;
        public TRichEditProtectChange OnProtectChange;
        public TRichEditSaveClipboard OnSaveClipboard;
        /// <summary>
        /// Nothing in this class raises it; the component library raises OnSelectionChange each
        /// time the rich edit's selection moves.
        /// </summary>
        public TNotifyEvent OnSelectionChange;
        public TCustomRichEdit(Component AOwner) : base(AOwner) { }
        /// <summary>
        /// The setter only stores the flag; in the component library changing PlainText switches
        /// how Lines are loaded and saved, as plain text or as rich text.
        /// </summary>
        public bool PlainText { get => FPlainText; set => FPlainText = value; }
        /// <summary>
        /// The setter only stores the value; in the component library a change recreates the window
        /// so that the scroll bars follow the new setting.
        /// </summary>
        public bool HideScrollBars { get => FHideScrollBars; set => FHideScrollBars = value; }
    }

    public partial class TRichEdit : TCustomRichEdit
    {
        public TRichEdit(Component AOwner) : base(AOwner) { }
    }

    public partial class Unit { }
}

// The other classes of the unit that form files name: windows of their own with no behaviour beyond the base's
// (nothing in the parts calls more of them).
namespace Elrevia.Vcl.ComCtrls
{
    public partial class TAnimate : TWinControl
    {
        public TAnimate(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __n7837eacc60306ef97503b412 : TComponentClassRef
        {
            public static __n7837eacc60306ef97503b412 __nb235c1e93c71e7796b98d39c = new __n7837eacc60306ef97503b412();
            public __n7837eacc60306ef97503b412() { FInstanceTypeHandle = typeof(TAnimate).TypeHandle; }
        }
    }

    public partial class TComboBoxEx : StdCtrls.TCustomComboBox
    {
        public TComboBoxEx(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __n308890d4d3577092500c2128 : TComponentClassRef
        {
            public static __n308890d4d3577092500c2128 __nb235c1e93c71e7796b98d39c = new __n308890d4d3577092500c2128();
            public __n308890d4d3577092500c2128() { FInstanceTypeHandle = typeof(TComboBoxEx).TypeHandle; }
        }
    }

    public partial class TCoolBar : TWinControl
    {
        public TCoolBar(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __n00eba5f6b25d42abfb1d7555 : TComponentClassRef
        {
            public static __n00eba5f6b25d42abfb1d7555 __nb235c1e93c71e7796b98d39c = new __n00eba5f6b25d42abfb1d7555();
            public __n00eba5f6b25d42abfb1d7555() { FInstanceTypeHandle = typeof(TCoolBar).TypeHandle; }
        }
    }

    public partial class TDateTimePicker : TWinControl
    {
        public TDateTimePicker(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __n45fb3f737fa64862473efa7b : TComponentClassRef
        {
            public static __n45fb3f737fa64862473efa7b __nb235c1e93c71e7796b98d39c = new __n45fb3f737fa64862473efa7b();
            public __n45fb3f737fa64862473efa7b() { FInstanceTypeHandle = typeof(TDateTimePicker).TypeHandle; }
        }
    }

    public partial class THeaderControl : TWinControl
    {
        public THeaderControl(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __neeab75f030a223a16060e309 : TComponentClassRef
        {
            public static __neeab75f030a223a16060e309 __nb235c1e93c71e7796b98d39c = new __neeab75f030a223a16060e309();
            public __neeab75f030a223a16060e309() { FInstanceTypeHandle = typeof(THeaderControl).TypeHandle; }
        }
    }

    public partial class THotKey : TWinControl
    {
        public THotKey(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __ncca3525a755cab40ecb7cd63 : TComponentClassRef
        {
            public static __ncca3525a755cab40ecb7cd63 __nb235c1e93c71e7796b98d39c = new __ncca3525a755cab40ecb7cd63();
            public __ncca3525a755cab40ecb7cd63() { FInstanceTypeHandle = typeof(THotKey).TypeHandle; }
        }
    }

    public partial class TListView
    {
        public class __n0e1eda7f5ad56f2173dfc869 : TComponentClassRef
        {
            public static __n0e1eda7f5ad56f2173dfc869 __nb235c1e93c71e7796b98d39c = new __n0e1eda7f5ad56f2173dfc869();
            public __n0e1eda7f5ad56f2173dfc869() { FInstanceTypeHandle = typeof(TListView).TypeHandle; }
        }
    }

    public partial class TMonthCalendar : TWinControl
    {
        public TMonthCalendar(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __na4fefdfc58dc13ba6d139133 : TComponentClassRef
        {
            public static __na4fefdfc58dc13ba6d139133 __nb235c1e93c71e7796b98d39c = new __na4fefdfc58dc13ba6d139133();
            public __na4fefdfc58dc13ba6d139133() { FInstanceTypeHandle = typeof(TMonthCalendar).TypeHandle; }
        }
    }

    public partial class TPageControl : TWinControl
    {
        public TPageControl(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __ne75938d8f0337acbf550edc5 : TComponentClassRef
        {
            public static __ne75938d8f0337acbf550edc5 __nb235c1e93c71e7796b98d39c = new __ne75938d8f0337acbf550edc5();
            public __ne75938d8f0337acbf550edc5() { FInstanceTypeHandle = typeof(TPageControl).TypeHandle; }
        }
    }

    public partial class TPageScroller : TWinControl
    {
        public TPageScroller(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __n1040ec23db0204d359cc9c48 : TComponentClassRef
        {
            public static __n1040ec23db0204d359cc9c48 __nb235c1e93c71e7796b98d39c = new __n1040ec23db0204d359cc9c48();
            public __n1040ec23db0204d359cc9c48() { FInstanceTypeHandle = typeof(TPageScroller).TypeHandle; }
        }
    }

    public partial class TProgressBar : TWinControl
    {
        /// <summary>
        /// Made with no Min, Max or Position; the component library's progress bar starts with Min
        /// 0, Max 100 and Position 0.
        /// </summary>
        public TProgressBar(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __n891e40ac394cb041b5613b35 : TComponentClassRef
        {
            public static __n891e40ac394cb041b5613b35 __nb235c1e93c71e7796b98d39c = new __n891e40ac394cb041b5613b35();
            public __n891e40ac394cb041b5613b35() { FInstanceTypeHandle = typeof(TProgressBar).TypeHandle; }
        }
    }

    public partial class TStatusBar : TWinControl
    {
        public TStatusBar(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __n654c12621ba63ce09014d0c5 : TComponentClassRef
        {
            public static __n654c12621ba63ce09014d0c5 __nb235c1e93c71e7796b98d39c = new __n654c12621ba63ce09014d0c5();
            public __n654c12621ba63ce09014d0c5() { FInstanceTypeHandle = typeof(TStatusBar).TypeHandle; }
        }
    }

    public partial class TTabControl : TWinControl
    {
        public TTabControl(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __n29267e02bae3f84100f94a31 : TComponentClassRef
        {
            public static __n29267e02bae3f84100f94a31 __nb235c1e93c71e7796b98d39c = new __n29267e02bae3f84100f94a31();
            public __n29267e02bae3f84100f94a31() { FInstanceTypeHandle = typeof(TTabControl).TypeHandle; }
        }
    }

    public partial class TTabSheet : TWinControl
    {
        public TTabSheet(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __n25a50bfd01e7b8d8d1a04b56 : TComponentClassRef
        {
            public static __n25a50bfd01e7b8d8d1a04b56 __nb235c1e93c71e7796b98d39c = new __n25a50bfd01e7b8d8d1a04b56();
            public __n25a50bfd01e7b8d8d1a04b56() { FInstanceTypeHandle = typeof(TTabSheet).TypeHandle; }
        }
    }

    public partial class TToolBar
    {
        public class __nd8e3cdae275639cbc3d2abce : TComponentClassRef
        {
            public static __nd8e3cdae275639cbc3d2abce __nb235c1e93c71e7796b98d39c = new __nd8e3cdae275639cbc3d2abce();
            public __nd8e3cdae275639cbc3d2abce() { FInstanceTypeHandle = typeof(TToolBar).TypeHandle; }
        }
    }

    public partial class TToolButton
    {
        public class __n7bbb1d9c8cfd5424f56a1fba : TComponentClassRef
        {
            public static __n7bbb1d9c8cfd5424f56a1fba __nb235c1e93c71e7796b98d39c = new __n7bbb1d9c8cfd5424f56a1fba();
            public __n7bbb1d9c8cfd5424f56a1fba() { FInstanceTypeHandle = typeof(TToolButton).TypeHandle; }
        }
    }

    public partial class TTrackBar : TWinControl
    {
        public TTrackBar(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __ne86008852ff9c630d9e76906 : TComponentClassRef
        {
            public static __ne86008852ff9c630d9e76906 __nb235c1e93c71e7796b98d39c = new __ne86008852ff9c630d9e76906();
            public __ne86008852ff9c630d9e76906() { FInstanceTypeHandle = typeof(TTrackBar).TypeHandle; }
        }
    }

    public partial class TTreeView : TCustomControl
    {
        public TTreeView(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __n190e8fae5689e8acbda323b6 : TComponentClassRef
        {
            public static __n190e8fae5689e8acbda323b6 __nb235c1e93c71e7796b98d39c = new __n190e8fae5689e8acbda323b6();
            public __n190e8fae5689e8acbda323b6() { FInstanceTypeHandle = typeof(TTreeView).TypeHandle; }
        }
    }

    public partial class TUpDown : TWinControl
    {
        public TUpDown(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __n64525266f5977d4e9471ca4d : TComponentClassRef
        {
            public static __n64525266f5977d4e9471ca4d __nb235c1e93c71e7796b98d39c = new __n64525266f5977d4e9471ca4d();
            public __n64525266f5977d4e9471ca4d() { FInstanceTypeHandle = typeof(TUpDown).TypeHandle; }
        }
    }
}
