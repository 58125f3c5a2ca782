// Stand-in for the component library's Messages unit: the message record as a class, the typed views of it that
// message handlers take (each reads and writes the one message it wraps), and the message numbers the screen code
// names.
using Elrevia.Vcl.Types;

namespace Elrevia.Vcl.Messages
{
    /// <summary>A message's LParam: a number, or a pointer that a posted message carries (both ways without a cast).</summary>
    public struct TMessageParam
    {
        readonly long value;
        TMessageParam(long Value) { value = Value; }
        public static implicit operator TMessageParam(int Value) => new TMessageParam(Value);
        public static implicit operator TMessageParam(System.IntPtr Value) => new TMessageParam((long)Value);
        public static implicit operator int(TMessageParam Value) => (int)Value.value;
        public static implicit operator System.IntPtr(TMessageParam Value) => (System.IntPtr)Value.value;
    }

    public class TMessage
    {
        public uint Msg;
        public int WParam, Result;
        public TMessageParam LParam;
        public TMessage() { }
        public TMessage(uint Msg, int WParam, int LParam) { this.Msg = Msg; this.WParam = WParam; this.LParam = LParam; }
    }

    /// <summary>A typed view of one message: reads and writes go to the message it wraps.</summary>
    public class TWMBase
    {
        public readonly TMessage OriginalMessage;
        public TWMBase(TMessage Message) { OriginalMessage = Message ?? new TMessage(); }
        public uint Msg { get => OriginalMessage.Msg; set => OriginalMessage.Msg = value; }
        public int Result { get => OriginalMessage.Result; set => OriginalMessage.Result = value; }
        protected int W { get => OriginalMessage.WParam; set => OriginalMessage.WParam = value; }
        protected int L { get => OriginalMessage.LParam; set => OriginalMessage.LParam = value; }
    }

    public class TWMNoParams : TWMBase { public TWMNoParams(TMessage M) : base(M) { } }
    public class TWMKey : TWMNoParams
    {
        public TWMKey(TMessage M) : base(M) { }
        public ushort CharCode { get => (ushort)W; set => W = value; }
        public int KeyData { get => L; set => L = value; }
    }
    public class TWMPosition : TWMBase
    {
        public TWMPosition(TMessage M) : base(M) { }
        public int Keys { get => W; set => W = value; }
        public short XPos { get => (short)(L & 0xFFFF); set => L = (L & ~0xFFFF) | (ushort)value; }
        public short YPos { get => (short)(L >> 16); set => L = (L & 0xFFFF) | (value << 16); }
        public TSmallPoint Pos { get => new TSmallPoint { x = XPos, y = YPos }; set { XPos = value.x; YPos = value.y; } }
    }
    public class TWMMouse : TWMPosition { public TWMMouse(TMessage M) : base(M) { } }
    /// <summary>
    /// This view gives only Msg and Result; the component library's TWMSetCursor also reads
    /// CursorWnd from WParam and HitTest and MouseMsg from LParam.
    /// </summary>
    public class TWMSetCursor : TWMBase
    {
        public TWMSetCursor(TMessage M) : base(M) { }
    }
    public class TWMPaint : TWMBase
    {
        public TWMPaint(TMessage M) : base(M) { }
        public uint DC { get => (uint)W; set => W = (int)value; }
    }
    public class TWMEraseBkgnd : TWMPaint { public TWMEraseBkgnd(TMessage M) : base(M) { } }
    /// <summary>
    /// Only Width and Height are read, and neither can be set; the component library's TWMSize also
    /// gives SizeType, the kind of resize held in WParam.
    /// </summary>
    public class TWMSize : TWMBase
    {
        public TWMSize(TMessage M) : base(M) { }
        public short Width => (short)(L & 0xFFFF);
        public short Height => (short)(L >> 16);
    }
    public class TWMScroll : TWMBase
    {
        public TWMScroll(TMessage M) : base(M) { }
        public short ScrollCode { get => (short)(W & 0xFFFF); set => W = (W & ~0xFFFF) | (ushort)value; }
        public short Pos { get => (short)(W >> 16); set => W = (W & 0xFFFF) | (value << 16); }
    }
    public class TWMSetFocus : TWMBase
    {
        public TWMSetFocus(TMessage M) : base(M) { }
        public uint FocusedWnd => (uint)W;
    }
    public class TWMKillFocus : TWMSetFocus { public TWMKillFocus(TMessage M) : base(M) { } }
    public class TWMTimer : TWMBase
    {
        public TWMTimer(TMessage M) : base(M) { }
        public int TimerID => W;
    }
    /// <summary>
    /// Only NotifyCode, the high word of WParam, is read; the component library's TWMCommand also
    /// gives ItemID, the low word, and Ctl, the control window in LParam.
    /// </summary>
    public class TWMCommand : TWMBase
    {
        public TWMCommand(TMessage M) : base(M) { }
        public ushort NotifyCode => (ushort)(W >> 16);
    }
    /// <summary>A window's new place: LParam names a record kept in the window table.</summary>
    public class TWMWindowPosMsg : TWMBase
    {
        public TWMWindowPosMsg(TMessage M) : base(M) { }
        public Elrevia.Vcl.Windows.tagWINDOWPOS WindowPos
        {
            get => Elrevia.Vcl.Windows.Unit.WindowPosOf(L);
            set => Elrevia.Vcl.Windows.Unit.SetWindowPosOf(L, value);
        }
    }
    /// <summary>CM_ messages whose LParam names a control: the control is kept in the window table.</summary>
    public class TCMCancelMode : TWMBase
    {
        public TCMCancelMode(TMessage M) : base(M) { }
        public object Sender => Elrevia.Vcl.Windows.Unit.ObjectOf(L);
    }
    public class TCMChildKey : TWMBase
    {
        public TCMChildKey(TMessage M) : base(M) { }
        public ushort CharCode { get => (ushort)W; set => W = value; }
        /// <summary>
        /// Sender is LParam taken as a number, where the component library's TCMChildKey gives the
        /// control that sent the key.
        /// </summary>
        public uint Sender => (uint)L;
    }
    public class TCMParentFontChanged : TWMBase
    {
        public TCMParentFontChanged(TMessage M) : base(M) { }
        public object Font => Elrevia.Vcl.Windows.Unit.ObjectOf(L);
    }
    public class TCMFocusChanged : TWMBase
    {
        public TCMFocusChanged(TMessage M) : base(M) { }
        public object Sender => Elrevia.Vcl.Windows.Unit.ObjectOf(L);
    }

    public partial class Unit
    {
        public const int WM_SIZE = 5, WM_SETFOCUS = 7, WM_KILLFOCUS = 8, WM_SETTEXT = 12, WM_GETTEXTLENGTH = 14,
            WM_PAINT = 15, WM_ERASEBKGND = 20, WM_CANCELMODE = 31, WM_SETCURSOR = 32, WM_WINDOWPOSCHANGING = 70,
            WM_WINDOWPOSCHANGED = 71, WM_GETDLGCODE = 135, WM_KEYDOWN = 256, WM_KEYUP = 257, WM_CHAR = 258,
            WM_IME_STARTCOMPOSITION = 269, WM_TIMER = 275, WM_HSCROLL = 276, WM_VSCROLL = 277,
            WM_MOUSEMOVE = 512, WM_LBUTTONDOWN = 513, WM_LBUTTONUP = 514, WM_LBUTTONDBLCLK = 515, WM_RBUTTONDOWN = 516,
            WM_RBUTTONUP = 517, WM_MBUTTONUP = 520, WM_CUT = 768, WM_COPY = 769, WM_PASTE = 770, WM_CLEAR = 771,
            WM_UNDO = 772;
        public const int CM_BASE = 0xB000, CM_CANCELMODE = CM_BASE + 4, CM_DIALOGKEY = CM_BASE + 5,
            CM_PARENTFONTCHANGED = CM_BASE + 8, CM_PARENTCOLORCHANGED = CM_BASE + 9,
            CM_VISIBLECHANGED = CM_BASE + 11, CM_ENABLEDCHANGED = CM_BASE + 12, CM_COLORCHANGED = CM_BASE + 13,
            CM_FONTCHANGED = CM_BASE + 14, CM_CTL3DCHANGED = CM_BASE + 16, CM_PARENTCTL3DCHANGED = CM_BASE + 17,
            CM_TEXTCHANGED = CM_BASE + 18, CM_MOUSEENTER = CM_BASE + 19, CM_MOUSELEAVE = CM_BASE + 20,
            CM_ENTER = CM_BASE + 26, CM_EXIT = CM_BASE + 27, CM_DESIGNHITTEST = CM_BASE + 28,
            CM_RELEASE = CM_BASE + 33, CM_TABSTOPCHANGED = CM_BASE + 40, CM_CHILDKEY = CM_BASE + 46,
            CM_RECREATEWND = CM_BASE + 51, CM_CONTROLCHANGE = CM_BASE + 54, CM_CHANGED = CM_BASE + 55,
            CM_BIDIMODECHANGED = CM_BASE + 60, CM_CONTROLLISTCHANGING = CM_BASE + 76;

        /// <summary>The message itself, also when a typed view of it was handed on.</summary>
        public static TMessage UnwrapMessage(object Msg) => Msg as TMessage ?? (Msg as TWMBase)?.OriginalMessage ?? new TMessage();

        /// <summary>Sends a message whose LParam is a string: the string is kept in the window table for the call.</summary>
        public static int SendTextMessage(uint Handle, uint Msg, int WParam, string LParam)
        {
            int key = Elrevia.Vcl.Windows.Unit.KeepObject(LParam ?? "");
            try { return Elrevia.Vcl.Windows.Unit.SendMessage(Handle, Msg, WParam, key); }
            finally { Elrevia.Vcl.Windows.Unit.DropObject(key); }
        }
    }
}
