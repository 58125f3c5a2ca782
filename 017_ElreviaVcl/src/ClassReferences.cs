// The class reference type, under the name the code gives it.
global using __na21253d601aa31a4612b438b = Elrevia.Delphi.System.ClassReference;

// The class references of the data controls and dataset actions, under the names the design packages call;
// each links to its parent class's class reference.

namespace Elrevia.Vcl.DBGrids
{
    public partial class TCustomDBGrid
    {
        /// <summary>
        /// Class reference for TCustomDBGrid. It derives from TCustomDBGridClass, so it can be used
        /// wherever a grid class reference is expected. TDBGrid's reference below derives from this
        /// type in turn.
        /// </summary>
        public class __n52750580a5ebd5a018771f00 : TCustomDBGridClass
        {
            /// <summary>
            /// Shared instance, built by the static field initializer before the field is first
            /// read. TDBGrid's reference constructor reads this field to link to its parent, rather
            /// than building a second TCustomDBGrid reference.
            /// </summary>
            public static __n52750580a5ebd5a018771f00 __nb235c1e93c71e7796b98d39c = new __n52750580a5ebd5a018771f00();
            /// <summary>
            /// The base constructor runs first; this body then sets the handle to TCustomDBGrid.
            /// The parent is resolved at construction time by passing TCustomDBGrid's runtime base
            /// type to TObjectHelper.ClassOf, so the link follows whatever class TCustomDBGrid
            /// actually derives from.
            /// </summary>
            public __n52750580a5ebd5a018771f00() { FInstanceTypeHandle = typeof(TCustomDBGrid).TypeHandle; FClassParent = Elrevia.Delphi.System.TObjectHelper.ClassOf(typeof(TCustomDBGrid).BaseType); }
        }
    }
    public partial class TDBGrid
    {
        /// <summary>
        /// Deriving from TCustomDBGrid's reference means that constructing this object first runs
        /// that constructor, which sets the handle and parent for TCustomDBGrid. The body below
        /// then overwrites both values.
        /// </summary>
        public class __n41cd478a75ed3a80308c98d9 : TCustomDBGrid.__n52750580a5ebd5a018771f00
        {
            /// <summary>
            /// Initializing this field runs the constructor, which reads TCustomDBGrid's static
            /// field. That makes the runtime initialize that type's field first, so the parent
            /// instance exists before it is linked.
            /// </summary>
            public static __n41cd478a75ed3a80308c98d9 __nb235c1e93c71e7796b98d39c = new __n41cd478a75ed3a80308c98d9();
            /// <summary>
            /// The parent is linked directly to the shared TCustomDBGrid reference, with no lookup
            /// by base type. Traced: TDBGrid's reference has handle TDBGrid and parent
            /// TCustomDBGrid's reference, whose parent is whatever ClassOf returned for
            /// TCustomDBGrid's base type.
            /// </summary>
            public __n41cd478a75ed3a80308c98d9() { FInstanceTypeHandle = typeof(TDBGrid).TypeHandle; FClassParent = TCustomDBGrid.__n52750580a5ebd5a018771f00.__nb235c1e93c71e7796b98d39c; }
        }
    }
}

namespace Elrevia.Vcl.DBCtrls
{
    public partial class TDBNavigator
    {
        /// <summary>
        /// TDBNavigator's reference derives from TWinControl's class reference type, the same base
        /// as most data controls here. This fixes only the C# type of the reference; the parent
        /// link is set separately in the constructor.
        /// </summary>
        public class __ndc3a037685dae0ff12e253df : Elrevia.Vcl.Controls.TWinControl.__n5ba6374a88a2a02f3be7817a
        {
            public static __ndc3a037685dae0ff12e253df __nb235c1e93c71e7796b98d39c = new __ndc3a037685dae0ff12e253df();
            /// <summary>
            /// Handle names TDBNavigator. The parent comes from ClassOf on TDBNavigator's runtime
            /// base type, looked up when the static field is initialized.
            /// </summary>
            public __ndc3a037685dae0ff12e253df() { FInstanceTypeHandle = typeof(TDBNavigator).TypeHandle; FClassParent = Elrevia.Delphi.System.TObjectHelper.ClassOf(typeof(TDBNavigator).BaseType); }
        }
    }
    public partial class TDBText
    {
        /// <summary>
        /// TDBText's reference derives from TControl's reference type rather than TWinControl's,
        /// unlike the other data controls in this namespace.
        /// </summary>
        public class __nc68374dc9ff6222fe48aa2bd : Elrevia.Vcl.Controls.TControl.__n4ca8c4fc9c8d6b046098b255
        {
            public static __nc68374dc9ff6222fe48aa2bd __nb235c1e93c71e7796b98d39c = new __nc68374dc9ff6222fe48aa2bd();
            /// <summary>
            /// The parent is computed from TDBText's base type, so the parent link does not follow
            /// from the reference base class chosen above.
            /// </summary>
            public __nc68374dc9ff6222fe48aa2bd() { FInstanceTypeHandle = typeof(TDBText).TypeHandle; FClassParent = Elrevia.Delphi.System.TObjectHelper.ClassOf(typeof(TDBText).BaseType); }
        }
    }
    public partial class TDBEdit
    {
        public class __n87f1e056d8a5142d36044729 : Elrevia.Vcl.Controls.TWinControl.__n5ba6374a88a2a02f3be7817a
        {
            public static __n87f1e056d8a5142d36044729 __nb235c1e93c71e7796b98d39c = new __n87f1e056d8a5142d36044729();
            public __n87f1e056d8a5142d36044729() { FInstanceTypeHandle = typeof(TDBEdit).TypeHandle; FClassParent = Elrevia.Delphi.System.TObjectHelper.ClassOf(typeof(TDBEdit).BaseType); }
        }
    }
    public partial class TDBMemo
    {
        public class __nb4114ed77bcae196ca2e253b : Elrevia.Vcl.Controls.TWinControl.__n5ba6374a88a2a02f3be7817a
        {
            public static __nb4114ed77bcae196ca2e253b __nb235c1e93c71e7796b98d39c = new __nb4114ed77bcae196ca2e253b();
            public __nb4114ed77bcae196ca2e253b() { FInstanceTypeHandle = typeof(TDBMemo).TypeHandle; FClassParent = Elrevia.Delphi.System.TObjectHelper.ClassOf(typeof(TDBMemo).BaseType); }
        }
    }
    public partial class TDBImage
    {
        public class __n615650e30e088a6ce55677a3 : Elrevia.Vcl.Controls.TWinControl.__n5ba6374a88a2a02f3be7817a
        {
            public static __n615650e30e088a6ce55677a3 __nb235c1e93c71e7796b98d39c = new __n615650e30e088a6ce55677a3();
            public __n615650e30e088a6ce55677a3() { FInstanceTypeHandle = typeof(TDBImage).TypeHandle; FClassParent = Elrevia.Delphi.System.TObjectHelper.ClassOf(typeof(TDBImage).BaseType); }
        }
    }
    public partial class TDBListBox
    {
        public class __n17dfc3d0bcfe919e5461e7f8 : Elrevia.Vcl.Controls.TWinControl.__n5ba6374a88a2a02f3be7817a
        {
            public static __n17dfc3d0bcfe919e5461e7f8 __nb235c1e93c71e7796b98d39c = new __n17dfc3d0bcfe919e5461e7f8();
            public __n17dfc3d0bcfe919e5461e7f8() { FInstanceTypeHandle = typeof(TDBListBox).TypeHandle; FClassParent = Elrevia.Delphi.System.TObjectHelper.ClassOf(typeof(TDBListBox).BaseType); }
        }
    }
    public partial class TDBComboBox
    {
        public class __nac9c5332ae8d6fb917082239 : Elrevia.Vcl.Controls.TWinControl.__n5ba6374a88a2a02f3be7817a
        {
            public static __nac9c5332ae8d6fb917082239 __nb235c1e93c71e7796b98d39c = new __nac9c5332ae8d6fb917082239();
            public __nac9c5332ae8d6fb917082239() { FInstanceTypeHandle = typeof(TDBComboBox).TypeHandle; FClassParent = Elrevia.Delphi.System.TObjectHelper.ClassOf(typeof(TDBComboBox).BaseType); }
        }
    }
    public partial class TDBCheckBox
    {
        public class __n46f7eeced1fa32cafe4c9078 : Elrevia.Vcl.Controls.TWinControl.__n5ba6374a88a2a02f3be7817a
        {
            public static __n46f7eeced1fa32cafe4c9078 __nb235c1e93c71e7796b98d39c = new __n46f7eeced1fa32cafe4c9078();
            public __n46f7eeced1fa32cafe4c9078() { FInstanceTypeHandle = typeof(TDBCheckBox).TypeHandle; FClassParent = Elrevia.Delphi.System.TObjectHelper.ClassOf(typeof(TDBCheckBox).BaseType); }
        }
    }
    public partial class TDBRadioGroup
    {
        public class __ndc8c52b535a2b4b216025d2f : Elrevia.Vcl.Controls.TWinControl.__n5ba6374a88a2a02f3be7817a
        {
            public static __ndc8c52b535a2b4b216025d2f __nb235c1e93c71e7796b98d39c = new __ndc8c52b535a2b4b216025d2f();
            public __ndc8c52b535a2b4b216025d2f() { FInstanceTypeHandle = typeof(TDBRadioGroup).TypeHandle; FClassParent = Elrevia.Delphi.System.TObjectHelper.ClassOf(typeof(TDBRadioGroup).BaseType); }
        }
    }
    public partial class TDBLookupControl
    {
        /// <summary>
        /// TDBLookupControl's reference is the C# base type of the lookup list box and lookup combo
        /// box references below.
        /// </summary>
        public class __n19f1aa82261550a0a2ea91c9 : Elrevia.Vcl.Controls.TWinControl.__n5ba6374a88a2a02f3be7817a
        {
            /// <summary>
            /// Both lookup references read this one instance as their parent, so their parent links
            /// point to the same object.
            /// </summary>
            public static __n19f1aa82261550a0a2ea91c9 __nb235c1e93c71e7796b98d39c = new __n19f1aa82261550a0a2ea91c9();
            public __n19f1aa82261550a0a2ea91c9() { FInstanceTypeHandle = typeof(TDBLookupControl).TypeHandle; FClassParent = Elrevia.Delphi.System.TObjectHelper.ClassOf(typeof(TDBLookupControl).BaseType); }
        }
    }
    public partial class TDBLookupListBox
    {
        public class __nb82cba3976e0f1da9ff2acd8 : TDBLookupControl.__n19f1aa82261550a0a2ea91c9
        {
            public static __nb82cba3976e0f1da9ff2acd8 __nb235c1e93c71e7796b98d39c = new __nb82cba3976e0f1da9ff2acd8();
            /// <summary>
            /// Linked straight to TDBLookupControl's shared reference. Reading that static field
            /// here forces TDBLookupControl's reference to be built first.
            /// </summary>
            public __nb82cba3976e0f1da9ff2acd8() { FInstanceTypeHandle = typeof(TDBLookupListBox).TypeHandle; FClassParent = TDBLookupControl.__n19f1aa82261550a0a2ea91c9.__nb235c1e93c71e7796b98d39c; }
        }
    }
    public partial class TDBLookupComboBox
    {
        public class __nbe42a1a06b7cda000ec0340f : TDBLookupControl.__n19f1aa82261550a0a2ea91c9
        {
            public static __nbe42a1a06b7cda000ec0340f __nb235c1e93c71e7796b98d39c = new __nbe42a1a06b7cda000ec0340f();
            /// <summary>
            /// Same parent object as TDBLookupListBox's reference. A maintainer changing how
            /// TDBLookupControl's instance is created affects both lookup references at once.
            /// </summary>
            public __nbe42a1a06b7cda000ec0340f() { FInstanceTypeHandle = typeof(TDBLookupComboBox).TypeHandle; FClassParent = TDBLookupControl.__n19f1aa82261550a0a2ea91c9.__nb235c1e93c71e7796b98d39c; }
        }
    }
    public partial class TDBRichEdit
    {
        public class __nd0d0e4bd8dab1471bda36f79 : Elrevia.Vcl.Controls.TWinControl.__n5ba6374a88a2a02f3be7817a
        {
            public static __nd0d0e4bd8dab1471bda36f79 __nb235c1e93c71e7796b98d39c = new __nd0d0e4bd8dab1471bda36f79();
            public __nd0d0e4bd8dab1471bda36f79() { FInstanceTypeHandle = typeof(TDBRichEdit).TypeHandle; FClassParent = Elrevia.Delphi.System.TObjectHelper.ClassOf(typeof(TDBRichEdit).BaseType); }
        }
    }
}

namespace Elrevia.Vcl.DBCGrids
{
    public partial class TDBCtrlGrid
    {
        /// <summary>
        /// TDBCtrlGrid's reference derives from TWinControl's reference type, like the data
        /// controls in the DBCtrls namespace.
        /// </summary>
        public class __n6886ca57f838f438dbb2fd70 : Elrevia.Vcl.Controls.TWinControl.__n5ba6374a88a2a02f3be7817a
        {
            public static __n6886ca57f838f438dbb2fd70 __nb235c1e93c71e7796b98d39c = new __n6886ca57f838f438dbb2fd70();
            /// <summary>
            /// The data controls call ClassOf on their base type, but here the parent is
            /// TWinControl's shared reference itself, read from that type's static field.
            /// </summary>
            public __n6886ca57f838f438dbb2fd70() { FInstanceTypeHandle = typeof(TDBCtrlGrid).TypeHandle; FClassParent = Elrevia.Vcl.Controls.TWinControl.__n5ba6374a88a2a02f3be7817a.__nb235c1e93c71e7796b98d39c; }
        }
    }
}

namespace Elrevia.Vcl.DBActns
{
    public partial class TDataSetFirst
    {
        /// <summary>
        /// Each of the ten dataset action references in this namespace derives from
        /// TDataSetAction's reference type. They all follow this first one, with only the action
        /// type changing.
        /// </summary>
        public class __nf7e7b2c758a690839da0ef3d : TDataSetAction.__n2bd18979d5b0297d6caef719
        {
            public static __nf7e7b2c758a690839da0ef3d __nb235c1e93c71e7796b98d39c = new __nf7e7b2c758a690839da0ef3d();
            /// <summary>
            /// TDataSetAction's reference constructor runs first and sets the handle to
            /// TDataSetAction. This body then replaces the handle with TDataSetFirst and links the
            /// parent to TDataSetAction's shared reference.
            /// </summary>
            public __nf7e7b2c758a690839da0ef3d() { FInstanceTypeHandle = typeof(TDataSetFirst).TypeHandle; FClassParent = TDataSetAction.__n2bd18979d5b0297d6caef719.__nb235c1e93c71e7796b98d39c; }
        }
    }
    public partial class TDataSetPrior
    {
        public class __n68c3b7cfb403ebe9fdc71dc6 : TDataSetAction.__n2bd18979d5b0297d6caef719
        {
            public static __n68c3b7cfb403ebe9fdc71dc6 __nb235c1e93c71e7796b98d39c = new __n68c3b7cfb403ebe9fdc71dc6();
            public __n68c3b7cfb403ebe9fdc71dc6() { FInstanceTypeHandle = typeof(TDataSetPrior).TypeHandle; FClassParent = TDataSetAction.__n2bd18979d5b0297d6caef719.__nb235c1e93c71e7796b98d39c; }
        }
    }
    public partial class TDataSetNext
    {
        public class __n14f0f94e23888acbe5f4bbe5 : TDataSetAction.__n2bd18979d5b0297d6caef719
        {
            public static __n14f0f94e23888acbe5f4bbe5 __nb235c1e93c71e7796b98d39c = new __n14f0f94e23888acbe5f4bbe5();
            public __n14f0f94e23888acbe5f4bbe5() { FInstanceTypeHandle = typeof(TDataSetNext).TypeHandle; FClassParent = TDataSetAction.__n2bd18979d5b0297d6caef719.__nb235c1e93c71e7796b98d39c; }
        }
    }
    public partial class TDataSetLast
    {
        public class __nb0ac9a83426cd261063229ca : TDataSetAction.__n2bd18979d5b0297d6caef719
        {
            public static __nb0ac9a83426cd261063229ca __nb235c1e93c71e7796b98d39c = new __nb0ac9a83426cd261063229ca();
            public __nb0ac9a83426cd261063229ca() { FInstanceTypeHandle = typeof(TDataSetLast).TypeHandle; FClassParent = TDataSetAction.__n2bd18979d5b0297d6caef719.__nb235c1e93c71e7796b98d39c; }
        }
    }
    public partial class TDataSetInsert
    {
        public class __na575d03f541c79944c65d722 : TDataSetAction.__n2bd18979d5b0297d6caef719
        {
            public static __na575d03f541c79944c65d722 __nb235c1e93c71e7796b98d39c = new __na575d03f541c79944c65d722();
            /// <summary>
            /// The parent here is the same object every action reference in this namespace links
            /// to, so a parent walk from any of them reaches one TDataSetAction reference instance.
            /// </summary>
            public __na575d03f541c79944c65d722() { FInstanceTypeHandle = typeof(TDataSetInsert).TypeHandle; FClassParent = TDataSetAction.__n2bd18979d5b0297d6caef719.__nb235c1e93c71e7796b98d39c; }
        }
    }
    public partial class TDataSetDelete
    {
        public class __nb0043db40f88b246c1d63226 : TDataSetAction.__n2bd18979d5b0297d6caef719
        {
            public static __nb0043db40f88b246c1d63226 __nb235c1e93c71e7796b98d39c = new __nb0043db40f88b246c1d63226();
            public __nb0043db40f88b246c1d63226() { FInstanceTypeHandle = typeof(TDataSetDelete).TypeHandle; FClassParent = TDataSetAction.__n2bd18979d5b0297d6caef719.__nb235c1e93c71e7796b98d39c; }
        }
    }
    public partial class TDataSetEdit
    {
        public class __n4f6b355a87b178810c874cf1 : TDataSetAction.__n2bd18979d5b0297d6caef719
        {
            public static __n4f6b355a87b178810c874cf1 __nb235c1e93c71e7796b98d39c = new __n4f6b355a87b178810c874cf1();
            public __n4f6b355a87b178810c874cf1() { FInstanceTypeHandle = typeof(TDataSetEdit).TypeHandle; FClassParent = TDataSetAction.__n2bd18979d5b0297d6caef719.__nb235c1e93c71e7796b98d39c; }
        }
    }
    public partial class TDataSetPost
    {
        public class __n4aaafc40a7be544de3328884 : TDataSetAction.__n2bd18979d5b0297d6caef719
        {
            public static __n4aaafc40a7be544de3328884 __nb235c1e93c71e7796b98d39c = new __n4aaafc40a7be544de3328884();
            public __n4aaafc40a7be544de3328884() { FInstanceTypeHandle = typeof(TDataSetPost).TypeHandle; FClassParent = TDataSetAction.__n2bd18979d5b0297d6caef719.__nb235c1e93c71e7796b98d39c; }
        }
    }
    public partial class TDataSetCancel
    {
        public class __n892748cfa297de52b30644cb : TDataSetAction.__n2bd18979d5b0297d6caef719
        {
            public static __n892748cfa297de52b30644cb __nb235c1e93c71e7796b98d39c = new __n892748cfa297de52b30644cb();
            public __n892748cfa297de52b30644cb() { FInstanceTypeHandle = typeof(TDataSetCancel).TypeHandle; FClassParent = TDataSetAction.__n2bd18979d5b0297d6caef719.__nb235c1e93c71e7796b98d39c; }
        }
    }
    public partial class TDataSetRefresh
    {
        public class __nd4959f8515b9c6935b0370fd : TDataSetAction.__n2bd18979d5b0297d6caef719
        {
            public static __nd4959f8515b9c6935b0370fd __nb235c1e93c71e7796b98d39c = new __nd4959f8515b9c6935b0370fd();
            /// <summary>
            /// Handle TDataSetRefresh, parent TDataSetAction's shared reference. As with every
            /// action reference above, reading that field forces TDataSetAction's reference type to
            /// initialize before this instance is complete.
            /// </summary>
            public __nd4959f8515b9c6935b0370fd() { FInstanceTypeHandle = typeof(TDataSetRefresh).TypeHandle; FClassParent = TDataSetAction.__n2bd18979d5b0297d6caef719.__nb235c1e93c71e7796b98d39c; }
        }
    }
}
