// Stand-in for the Windows unit's window, painting and input calls that the screen code makes, with no window
// system behind them: a window handle is an entry of one table naming its control (or a plain window made by
// CreateWindowEx, whose procedure gets its messages), SendMessage hands the message to it at once and PostMessage
// queues it for PeekMessage; a device context draws through System.Drawing on the bitmap it was made for (a
// control's device context draws on its top control's bitmap, moved to the control's place); fonts, brushes and
// bitmaps are entries of the same table. The focus and the capture are kept here; keys have no state of their own.
using System;
using System.Collections.Generic;
using System.Drawing;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.WinUtils;

namespace Elrevia.Vcl.Windows
{
    [AttributeUsage(AttributeTargets.All)] public class HDCAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public class HPALETTEAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public class HMENUAttribute : Attribute { }
    public class HWND { }
    public class HPALETTE { }

    public struct tagPAINTSTRUCT
    {
        public uint hdc;
        public void __Initialize__() { }
    }

    public struct tagTEXTMETRIC
    {
        public int tmOverhang, tmHeight;
    }

    public struct tagWINDOWPOS
    {
        public int x, y, cx, cy;
        public uint flags;
    }

    public struct tagSCROLLINFO
    {
        public uint cbSize, fMask;
        public int nMin, nMax;
        public uint nPage;
        public int nPos, nTrackPos;
    }

    public struct tagMSG
    {
        public uint hwnd, message;
        public int wParam, lParam;
        public uint time;
        public TPoint pt;
    }

    public struct TWndClassInfo { public string ClassName; public uint style; }

    /// <summary>A window made by CreateWindowEx for no control: its class, text, place and procedure.</summary>
    public class TPlainWindow
    {
        public string ClassName, Text;
        public TRect Bounds;
        public TFNWndProc Proc;
        public uint Parent;
        public int ExStyle, Style;
    }

    /// <summary>A device context: the System.Drawing surface it draws on, its origin there, the font selected and its saved states.</summary>
    public class TDeviceContext
    {
        public System.Drawing.Graphics Graphics;
        public Bitmap Bitmap;
        public int X, Y;
        public uint Font, Brush, Palette;
        public int BkMode = 2;
        public uint BkColor = 0xFFFFFF;
        public bool OwnsGraphics;
        public Stack<System.Drawing.Drawing2D.GraphicsState> Saved = new Stack<System.Drawing.Drawing2D.GraphicsState>();
    }

    public partial class Unit
    {
        public const uint SWP_NOSIZE = 1, SWP_NOMOVE = 2, SWP_NOZORDER = 4, SWP_NOREDRAW = 8, SWP_NOACTIVATE = 16, SWP_SHOWWINDOW = 64, SWP_HIDEWINDOW = 128;
        public const int DFC_SCROLL = 3, DFCS_SCROLLCOMBOBOX = 5, DFCS_INACTIVE = 0x100, DFCS_PUSHED = 0x200, DFCS_FLAT = 0x4000;
        public const uint BDR_RAISEDINNER = 4, BF_RECT = 15, RDW_INVALIDATE = 1, RDW_ERASE = 4, RDW_FRAME = 0x400, RDW_ALLCHILDREN = 0x80;
        public const int DLGC_WANTARROWS = 1, DLGC_WANTTAB = 2, DLGC_WANTALLKEYS = 4, DLGC_WANTCHARS = 0x80;
        public const int SB_HORZ = 0, SB_VERT = 1, SB_LINEUP = 0, SB_LINEDOWN = 1, SB_PAGEUP = 2, SB_PAGEDOWN = 3,
            SB_THUMBPOSITION = 4, SB_TOP = 6, SB_BOTTOM = 7;
        public const uint SIF_RANGE = 1, SIF_PAGE = 2, SIF_POS = 4, SIF_ALL = 23;
        public const int SM_CXVSCROLL = 2, SM_CYHSCROLL = 3;
        public const int BM_SETCHECK = 241;
        public const uint SRCCOPY = 0xCC0020, MF_STRING = 0, MF_SEPARATOR = 0x800, CS_VREDRAW = 1, CS_HREDRAW = 2;
        public const uint WS_BORDER = 0x800000, WS_CLIPCHILDREN = 0x2000000, WS_EX_CLIENTEDGE = 0x200;
        public const int HS_BDIAGONAL = 3;
        public const ushort VK_BACK = 8, VK_TAB = 9, VK_RETURN = 13, VK_SPACE = 32, VK_SHIFT = 16, VK_CONTROL = 17, VK_MENU = 18, VK_ESCAPE = 27,
            VK_PRIOR = 33, VK_NEXT = 34, VK_END = 35, VK_HOME = 36, VK_LEFT = 37, VK_UP = 38, VK_RIGHT = 39, VK_DOWN = 40,
            VK_INSERT = 45, VK_DELETE = 46, VK_F2 = 113;

        static readonly Dictionary<int, object> screenObjects = new Dictionary<int, object>();
        static readonly Dictionary<int, tagWINDOWPOS> windowPositions = new Dictionary<int, tagWINDOWPOS>();
        static readonly Queue<tagMSG> posted = new Queue<tagMSG>();
        static int nextScreenObject = 0x10000;
        static uint focus, capture, foreground;

        /// <summary>Puts an object in the window table for the length of a message; its number goes in an LParam.</summary>
        public static int KeepObject(object Value)
        {
            lock (screenObjects) { int key = nextScreenObject++; screenObjects[key] = Value; return key; }
        }
        public static void DropObject(int Key) { lock (screenObjects) screenObjects.Remove(Key); }
        public static object ObjectOf(int Key) { lock (screenObjects) return screenObjects.TryGetValue(Key, out object v) ? v : null; }
        internal static uint RegisterWindow(object Window) => (uint)KeepObject(Window);
        internal static void UnregisterWindow(uint Handle)
        {
            DropObject((int)Handle);
            if (focus == Handle) focus = 0;
            if (capture == Handle) capture = 0;
        }
        public static tagWINDOWPOS WindowPosOf(int Key) { lock (windowPositions) return windowPositions.TryGetValue(Key, out var p) ? p : default; }
        public static void SetWindowPosOf(int Key, tagWINDOWPOS Value) { lock (windowPositions) windowPositions[Key] = Value; }

        // Messages.
        public static int SendMessage(uint hWnd, uint Msg, int wParam, int lParam)
        {
            switch (ObjectOf((int)hWnd))
            {
                case TControl control: return control.Perform(Msg, wParam, lParam);
                case TPlainWindow window: return CallWindowProc(window, hWnd, Msg, wParam, lParam);
                default: return 0;
            }
        }
        public static int SendMessage(uint hWnd, uint Msg, int wParam, string lParam) => Messages.Unit.SendTextMessage(hWnd, Msg, wParam, lParam);
        public static bool PostMessage(uint hWnd, uint Msg, int wParam, int lParam)
        {
            if (ObjectOf((int)hWnd) is MessageWindow) return PostMessage(hWnd, Msg, wParam, (IntPtr)lParam);
            lock (posted) posted.Enqueue(new tagMSG { hwnd = hWnd, message = Msg, wParam = wParam, lParam = lParam, time = GetTickCount() });
            return true;
        }
        /// <summary>The first posted message for the window in the range; with PM_REMOVE (1) it leaves the queue.</summary>
        public static LongBool PeekMessage(out tagMSG lpMsg, uint hWnd, uint wMsgFilterMin, uint wMsgFilterMax, uint wRemoveMsg)
        {
            lock (posted)
            {
                foreach (tagMSG m in posted)
                    if ((hWnd == 0 || m.hwnd == hWnd) && (wMsgFilterMin == 0 && wMsgFilterMax == 0 || m.message >= wMsgFilterMin && m.message <= wMsgFilterMax))
                    {
                        lpMsg = m;
                        if ((wRemoveMsg & 1) != 0)
                        {
                            var rest = new List<tagMSG>(posted);
                            rest.Remove(m);
                            posted.Clear();
                            foreach (tagMSG r in rest) posted.Enqueue(r);
                        }
                        return (LongBool)1;
                    }
            }
            lpMsg = default;
            return (LongBool)0;
        }
        /// <summary>Delivers the posted messages, as the application's message loop does.</summary>
        public static void ProcessPostedMessages()
        {
            while (PeekMessage(out tagMSG m, 0, 0, 0, 1)) SendMessage(m.hwnd, m.message, m.wParam, m.lParam);
        }
        /// <summary>
        /// Posts nothing in this stub, so no WM_QUIT ever reaches the queue that PeekMessage reads,
        /// unlike Windows, which posts WM_QUIT to the thread's queue.
        /// </summary>
        public static void PostQuitMessage(int nExitCode) { }

        // Plain windows.
        public static uint CreateWindowEx(uint dwExStyle, string lpClassName, string lpWindowName, uint dwStyle, int X, int Y, int nWidth, int nHeight,
            uint hWndParent, uint hMenu, uint hInstance, IntPtr lpParam)
        {
            // No WM_NCCREATE or WM_CREATE is sent and the class name is not checked against
            // registered classes, unlike Windows; a handle always comes back.
            var window = new TPlainWindow { ClassName = lpClassName, Text = lpWindowName ?? "", Bounds = new TRect(X, Y, X + nWidth, Y + nHeight), Parent = hWndParent, ExStyle = (int)dwExStyle, Style = (int)dwStyle };
            return RegisterWindow(window);
        }
        public static bool DestroyWindow(uint hWnd)
        {
            // A plain window leaves the table without receiving WM_DESTROY or WM_NCDESTROY, which
            // Windows sends before destroying a window.
            if (ObjectOf((int)hWnd) is TControl c && c is TWinControl w) w.DestroyHandle();
            else UnregisterWindow(hWnd);
            return true;
        }
        const int GWL_WNDPROC = -4, GWL_STYLE = -16, GWL_EXSTYLE = -20;
        static readonly Dictionary<(uint, int), int> windowLongs = new Dictionary<(uint, int), int>();
        public static int GetWindowLong(uint hWnd, int nIndex)
        {
            // Each read of the window procedure puts the procedure in the table again under a new
            // number, so two reads give different values, unlike Windows, which returns the same
            // address.
            if (nIndex == GWL_WNDPROC) return ObjectOf((int)hWnd) is TPlainWindow window && window.Proc != null ? KeepObject(window.Proc) : 0;
            lock (windowLongs) return windowLongs.TryGetValue((hWnd, nIndex), out int v) ? v : ObjectOf((int)hWnd) is TPlainWindow p ? (nIndex == GWL_EXSTYLE ? p.ExStyle : nIndex == GWL_STYLE ? p.Style : 0) : 0;
        }
        public static int SetWindowLong(uint hWnd, int nIndex, int dwNewLong)
        {
            int old = GetWindowLong(hWnd, nIndex);
            lock (windowLongs) windowLongs[(hWnd, nIndex)] = dwNewLong;
            return old;
        }
        public static int SetWindowLong(uint hWnd, int nIndex, TFNWndProc dwNewLong)
        {
            if (ObjectOf((int)hWnd) is TPlainWindow window) { int old = GetWindowLong(hWnd, nIndex); window.Proc = dwNewLong; return old; }
            return 0;
        }
        /// <summary>Calls a window procedure; the plain window's own procedure keeps its text and draws it.</summary>
        public static int CallWindowProc(IntPtr lpPrevWndFunc, uint hWnd, uint Msg, int wParam, int lParam)
        {
            if (ObjectOf((int)lpPrevWndFunc) is TFNWndProc proc) return Invoke(proc, Msg, wParam, lParam);
            return ObjectOf((int)hWnd) is TPlainWindow window ? DefWindowProc(window, Msg, wParam, lParam) : 0;
        }
        static int CallWindowProc(TPlainWindow window, uint hWnd, uint Msg, int wParam, int lParam) =>
            window.Proc != null ? Invoke(window.Proc, Msg, wParam, lParam) : DefWindowProc(window, Msg, wParam, lParam);
        static int Invoke(TFNWndProc proc, uint Msg, int wParam, int lParam)
        {
            var message = new TMessage(Msg, wParam, lParam);
            proc(ref message);
            return message.Result;
        }
        static int DefWindowProc(TPlainWindow window, uint Msg, int wParam, int lParam)
        {
            switch (Msg)
            {
                // WM_SETTEXT reads its text from the object table by the lParam key rather than
                // from a string pointer; WM_GETTEXT falls to the default and copies nothing,
                // unlike Windows' default procedure.
                case Messages.Unit.WM_SETTEXT: window.Text = ObjectOf(lParam) as string ?? ""; return 1;
                case Messages.Unit.WM_GETTEXTLENGTH: return window.Text.Length;
                case Messages.Unit.WM_PAINT:
                    if (wParam != 0)
                        CanvasOf((uint)wParam).DrawString(window.Text, FontOf(0), System.Drawing.Brushes.Black, OriginOf((uint)wParam).X + 2, OriginOf((uint)wParam).Y + 2);
                    return 0;
                default: return 0;
            }
        }
        /// <summary>
        /// Always 0 in this stub, where Windows returns the related window that uCmd asks for, or
        /// NULL when there is none.
        /// </summary>
        public static uint GetWindow(uint hWnd, uint uCmd) => 0;
        public static bool IsChild(uint hWndParent, uint hWnd) =>
            ObjectOf((int)hWndParent) is TWinControl parent && ObjectOf((int)hWnd) is TControl child && child != parent && parent.ContainsControl(child);
        public static bool SetWindowPos(uint hWnd, uint hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags)
        {
            if (ObjectOf((int)hWnd) is TControl c)
            {
                c.SetBounds((uFlags & SWP_NOMOVE) != 0 ? c.Left : X, (uFlags & SWP_NOMOVE) != 0 ? c.Top : Y,
                    (uFlags & SWP_NOSIZE) != 0 ? c.Width : cx, (uFlags & SWP_NOSIZE) != 0 ? c.Height : cy);
                if ((uFlags & SWP_SHOWWINDOW) != 0) c.Visible = true;
                if ((uFlags & SWP_HIDEWINDOW) != 0) c.Visible = false;
            }
            else if (ObjectOf((int)hWnd) is TPlainWindow w)
            {
                if ((uFlags & SWP_NOMOVE) == 0) Types.Unit.OffsetRect(ref w.Bounds, X - w.Bounds.Left, Y - w.Bounds.Top);
                if ((uFlags & SWP_NOSIZE) == 0) { w.Bounds.Right = w.Bounds.Left + cx; w.Bounds.Bottom = w.Bounds.Top + cy; }
            }
            return true;
        }
        public static bool GetClientRect(uint hWnd, out TRect lpRect)
        {
            // A plain window gives an empty rectangle here, while Windows gives the client size of
            // any window.
            lpRect = ObjectOf((int)hWnd) is TControl c ? c.ClientRect : default;
            return true;
        }
        /// <summary>
        /// The rectangle is left as it is, where Windows enlarges it by the frame, caption and
        /// borders that the styles call for.
        /// </summary>
        public static bool AdjustWindowRectEx(ref TRect lpRect, uint dwStyle, bool bMenu, uint dwExStyle) => true;
        /// <summary>
        /// These invalidating, validating, redrawing and scrolling calls do nothing here: no update
        /// region is kept, no WM_PAINT follows and ScrollWindowEx moves no pixels, unlike Windows.
        /// </summary>
        public static bool InvalidateRect(uint hWnd, ref TRect lpRect, bool bErase) => true;
        public static bool InvalidateRect(uint hWnd, IntPtr lpRect, bool bErase) => true;
        public static bool ValidateRect(uint hWnd, ref TRect lpRect) => true;
        public static bool ValidateRect(uint hWnd, IntPtr lpRect) => true;
        public static bool RedrawWindow(uint hWnd, IntPtr lprcUpdate, uint hrgnUpdate, uint flags) => true;
        public static int ScrollWindowEx(uint hWnd, int dx, int dy, ref TRect prcScroll, ref TRect prcClip, uint hrgnUpdate, IntPtr prcUpdate, uint flags) => 1;
        public static bool ScreenToClient(uint hWnd, ref TPoint lpPoint)
        {
            if (ObjectOf((int)hWnd) is TControl c) lpPoint = c.ScreenToClient(lpPoint);
            return true;
        }
        public static bool ClientToScreen(uint hWnd, ref TPoint lpPoint)
        {
            if (ObjectOf((int)hWnd) is TControl c) lpPoint = c.ClientToScreen(lpPoint);
            return true;
        }
        public static int MapWindowPoints(uint hWndFrom, uint hWndTo, TPoint[] lpPoints, uint cPoints)
        {
            for (int i = 0; i < cPoints && i < lpPoints.Length; i++)
            {
                if (hWndFrom != 0 && ObjectOf((int)hWndFrom) is TControl from) lpPoints[i] = from.ClientToScreen(lpPoints[i]);
                if (hWndTo != 0 && ObjectOf((int)hWndTo) is TControl to) lpPoints[i] = to.ScreenToClient(lpPoints[i]);
            }
            // Always 0, where Windows returns the horizontal offset in the low word and the
            // vertical offset in the high word.
            return 0;
        }
        /// <summary>The deepest visible window control under a screen point.</summary>
        public static uint WindowFromPoint(TPoint Point)
        {
            uint found = 0;
            lock (screenObjects)
                foreach (var entry in screenObjects)
                    if (entry.Value is TWinControl c && c.HandleAllocated() && c.Showing)
                    {
                        TPoint p = c.ScreenToClient(Point);
                        if (p.X >= 0 && p.Y >= 0 && p.X < c.Width && p.Y < c.Height &&
                            (found == 0 || ((TWinControl)ObjectOf((int)found)).ContainsControl(c))) found = (uint)entry.Key;
                    }
            return found;
        }

        // Focus, capture, keys.
        public static uint GetFocus() => focus;
        /// <summary>Moves the focus: the old window gets WM_KILLFOCUS, the new one WM_SETFOCUS.</summary>
        public static uint SetFocus(uint hWnd)
        {
            uint old = focus;
            if (old == hWnd) return old;
            focus = hWnd;
            if (old != 0) SendMessage(old, Messages.Unit.WM_KILLFOCUS, (int)hWnd, 0);
            if (hWnd != 0) SendMessage(hWnd, Messages.Unit.WM_SETFOCUS, (int)old, 0);
            return old;
        }
        public static uint GetCapture() => capture;
        /// <summary>
        /// Only clears the stored handle; Windows also sends WM_CAPTURECHANGED to the window losing
        /// the capture.
        /// </summary>
        public static bool ReleaseCapture() { capture = 0; return true; }
        public static uint GetForegroundWindow() => foreground;
        public static bool SetForegroundWindow(uint hWnd) { foreground = hWnd; return true; }
        /// <summary>A key that keybd_event pressed and has not released yet is down (a negative state).</summary>
        public static short GetKeyState(int nVirtKey) => (short)(nVirtKey >= 0 && nVirtKey < keysDown.Length && keysDown[nVirtKey] ? -128 : 0);
        static readonly bool[] keysDown = new bool[256];
        /// <summary>
        /// Returns the layout it is given, where Windows returns the layout that was active before.
        /// </summary>
        public static uint ActivateKeyboardLayout(uint hkl, uint Flags) => hkl;
        public static bool MessageBeep(uint uType) => true;
        /// <summary>
        /// A key pressed (or, with KEYEVENTF_KEYUP (2), released) on the keyboard: the window with the focus gets
        /// WM_KEYDOWN and, when no control took the key as it went down (a result of 0), the character it types
        /// (Backspace, Tab, Enter, Escape, Space, digits and letters) as WM_CHAR; then WM_KEYUP when released.
        /// </summary>
        public static void keybd_event(byte bVk, byte bScan, uint dwFlags, UIntPtr dwExtraInfo)
        {
            uint window = focus;
            // Windows queues the input for the system to translate; here the messages go at once
            // to the focused window, no WM_SYSKEYDOWN is made, and letters come out lowercase
            // whatever the Shift state.
            keysDown[bVk] = (dwFlags & 2) == 0;
            if ((dwFlags & 2) != 0) { SendMessage(window, Messages.Unit.WM_KEYUP, bVk, unchecked((int)0xC0000001)); return; }
            if (SendMessage(window, Messages.Unit.WM_KEYDOWN, bVk, 1) != 0) return;
            char ch = bVk == VK_BACK || bVk == VK_TAB || bVk == VK_RETURN || bVk == VK_ESCAPE || bVk == VK_SPACE ? (char)bVk
                : bVk >= '0' && bVk <= '9' ? (char)bVk : bVk >= 'A' && bVk <= 'Z' ? char.ToLower((char)bVk) : '\0';
            if (ch != 0 && ObjectOf((int)window) != null) SendMessage(window, Messages.Unit.WM_CHAR, ch, 1);
        }
        /// <summary>
        /// No cursors are loaded or shown: both calls give 0, unlike Windows.
        /// </summary>
        public static uint LoadCursor(uint hInstance, int lpCursorName) => 0;
        public static uint SetCursor(uint hCursor) => 0;
        /// <summary>
        /// Three indexes get a fixed 16 and all others 0, where Windows reports the system's real
        /// metrics.
        /// </summary>
        public static int GetSystemMetrics(int nIndex) => nIndex == SM_CXVSCROLL || nIndex == SM_CYHSCROLL || nIndex == 21 ? 16 : 0;
        public static int MulDiv(int nNumber, int nNumerator, int nDenominator) =>
            nDenominator == 0 ? -1 : (int)System.Math.Round((long)nNumber * nNumerator / (double)nDenominator, MidpointRounding.AwayFromZero);
        public static bool SetRect(out TRect lprc, int xLeft, int yTop, int xRight, int yBottom)
        {
            lprc = new TRect(xLeft, yTop, xRight, yBottom);
            return true;
        }
        public static bool InflateRect(ref TRect lprc, int dx, int dy)
        {
            lprc.Left -= dx; lprc.Top -= dy; lprc.Right += dx; lprc.Bottom += dy;
            return true;
        }
        public static TPoint SmallPointToPoint(TSmallPoint P) => new TPoint(P.x, P.y);
        public static TSmallPoint PointToSmallPoint(TPoint P) => new TSmallPoint { x = (short)P.X, y = (short)P.Y };

        // Scroll bars: kept per window and bar.
        static readonly Dictionary<(uint, int), tagSCROLLINFO> scrollBars = new Dictionary<(uint, int), tagSCROLLINFO>();
        public static bool GetScrollInfo(uint hWnd, int BarFlag, ref tagSCROLLINFO ScrollInfo)
        {
            lock (scrollBars)
            {
                scrollBars.TryGetValue((hWnd, BarFlag), out tagSCROLLINFO kept);
                if ((ScrollInfo.fMask & SIF_RANGE) != 0) { ScrollInfo.nMin = kept.nMin; ScrollInfo.nMax = kept.nMax; }
                if ((ScrollInfo.fMask & SIF_PAGE) != 0) ScrollInfo.nPage = kept.nPage;
                if ((ScrollInfo.fMask & SIF_POS) != 0) ScrollInfo.nPos = kept.nPos;
                // nTrackPos always gets the stored position, whatever the mask, so it never
                // differs from nPos as it does during a thumb drag in Windows.
                ScrollInfo.nTrackPos = kept.nPos;
            }
            return true;
        }
        public static int SetScrollInfo(uint hWnd, int BarFlag, ref tagSCROLLINFO ScrollInfo, bool Redraw)
        {
            lock (scrollBars)
            {
                scrollBars.TryGetValue((hWnd, BarFlag), out tagSCROLLINFO kept);
                if ((ScrollInfo.fMask & SIF_RANGE) != 0) { kept.nMin = ScrollInfo.nMin; kept.nMax = ScrollInfo.nMax; }
                if ((ScrollInfo.fMask & SIF_PAGE) != 0) kept.nPage = ScrollInfo.nPage;
                if ((ScrollInfo.fMask & SIF_POS) != 0) kept.nPos = ScrollInfo.nPos;
                scrollBars[(hWnd, BarFlag)] = kept;
                // The position is stored as given, without the clamping to the range and page that
                // Windows applies.
                return kept.nPos;
            }
        }
        public static bool SetScrollRange(uint hWnd, int nBar, int nMinPos, int nMaxPos, bool bRedraw)
        {
            var info = new tagSCROLLINFO { fMask = SIF_RANGE, nMin = nMinPos, nMax = nMaxPos };
            SetScrollInfo(hWnd, nBar, ref info, bRedraw);
            return true;
        }

        // Menus of windows: the system menu is a list of items kept per window.
        public static uint GetSystemMenu(uint hWnd, bool bRevert) => hWnd;
        public static bool AppendMenu(uint hMenu, uint uFlags, uint uIDNewItem, string lpNewItem) => true;
        public static uint CheckMenuItem(uint hMenu, uint uIDCheckItem, uint uCheck) => 0;

        // Device contexts.
        internal static uint CreateDeviceContext(System.Drawing.Graphics G, int X, int Y, int Width, int Height) =>
            (uint)KeepObject(new TDeviceContext { Graphics = G, X = 0, Y = 0 });
        public static TDeviceContext DeviceContextOf(uint DC) => ObjectOf((int)DC) as TDeviceContext;
        public static System.Drawing.Graphics CanvasOf(uint DC) => DeviceContextOf(DC)?.Graphics ?? scratch;
        internal static TPoint OriginOf(uint DC) { TDeviceContext dc = DeviceContextOf(DC); return dc == null ? default : new TPoint(dc.X, dc.Y); }
        static readonly System.Drawing.Graphics scratch = System.Drawing.Graphics.FromImage(new Bitmap(1, 1));

        /// <summary>A control's device context: it draws on its top control's bitmap (made at its size), moved to the control's place.</summary>
        internal static uint ControlDC(TControl Control)
        {
            TControl top = Control;
            int x = 0, y = 0;
            while (top.Parent != null) { x += top.Left; y += top.Top; top = top.Parent; }
            Bitmap surface = SurfaceOf(top);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(surface);
            g.TranslateTransform(x, y);
            g.SetClip(new Rectangle(0, 0, System.Math.Max(0, Control.Width), System.Math.Max(0, Control.Height)));
            return (uint)KeepObject(new TDeviceContext { Graphics = g, OwnsGraphics = true });
        }
        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<TControl, Bitmap> surfaces = new System.Runtime.CompilerServices.ConditionalWeakTable<TControl, Bitmap>();
        internal static Bitmap SurfaceOf(TControl Top)
        {
            if (surfaces.TryGetValue(Top, out Bitmap b) && b.Width == System.Math.Max(1, Top.Width) && b.Height == System.Math.Max(1, Top.Height)) return b;
            surfaces.Remove(Top);
            b = new Bitmap(System.Math.Max(1, Top.Width), System.Math.Max(1, Top.Height));
            surfaces.Add(Top, b);
            return b;
        }
        /// <summary>
        /// With no window the context draws on a 1×1 bitmap, where Windows gives a context for the
        /// whole screen.
        /// </summary>
        public static uint GetDC(uint hWnd) => hWnd != 0 && ObjectOf((int)hWnd) is TControl c ? ControlDC(c) : (uint)KeepObject(new TDeviceContext { Graphics = System.Drawing.Graphics.FromImage(new Bitmap(1, 1)), OwnsGraphics = true });
        public static int ReleaseDC(uint hWnd, uint hDC) { DeleteDC(hDC); return 1; }
        public static uint BeginPaint(uint hWnd, out tagPAINTSTRUCT lpPaint)
        {
            lpPaint = new tagPAINTSTRUCT { hdc = GetDC(hWnd) };
            return lpPaint.hdc;
        }
        public static bool EndPaint(uint hWnd, ref tagPAINTSTRUCT lpPaint) { DeleteDC(lpPaint.hdc); return true; }
        /// <summary>
        /// The new context has no bitmap selected, so BitBlt from it fails until SelectObject gives
        /// it one; a Windows memory context starts with a 1×1 monochrome bitmap.
        /// </summary>
        public static uint CreateCompatibleDC(uint hdc) => (uint)KeepObject(new TDeviceContext { Graphics = System.Drawing.Graphics.FromImage(new Bitmap(1, 1)), OwnsGraphics = true });
        public static uint CreateCompatibleBitmap(uint hdc, int cx, int cy) => (uint)KeepObject(new Bitmap(System.Math.Max(1, cx), System.Math.Max(1, cy)));
        public static bool DeleteDC(uint hdc)
        {
            if (DeviceContextOf(hdc) is TDeviceContext dc)
            {
                if (dc.OwnsGraphics) dc.Graphics.Dispose();
                DropObject((int)hdc);
            }
            return true;
        }
        public static bool DeleteObject(uint ho) { DropObject((int)ho); return true; }
        /// <summary>Selects a font, brush or bitmap into the device context; the one it replaces is returned.</summary>
        public static uint SelectObject(uint hdc, uint h)
        {
            TDeviceContext dc = DeviceContextOf(hdc);
            if (dc == null) return 0;
            object o = ObjectOf((int)h);
            uint old = 0;
            switch (o)
            {
                case Bitmap bitmap:
                    // The previous bitmap goes back under a new table number rather than its first
                    // handle, unlike Windows, which returns the original handle.
                    old = dc.Bitmap == null ? 0 : (uint)KeepObject(dc.Bitmap);
                    if (dc.OwnsGraphics) dc.Graphics.Dispose();
                    dc.Bitmap = bitmap; dc.Graphics = System.Drawing.Graphics.FromImage(bitmap); dc.OwnsGraphics = true;
                    break;
                case Font _: old = dc.Font; dc.Font = h; break;
                case System.Drawing.Brush _: old = dc.Brush; dc.Brush = h; break;
            }
            return old;
        }
        internal static Font FontOf(uint h) => ObjectOf((int)h) as Font ?? SystemFonts.DefaultFont;
        public static bool GetTextMetrics(uint hdc, out tagTEXTMETRIC lptm)
        {
            TDeviceContext dc = DeviceContextOf(hdc);
            Font font = FontOf(dc?.Font ?? 0);
            // Only tmHeight is filled; every other metric stays 0, unlike Windows.
            int height = (int)System.Math.Ceiling(font.GetHeight(96));
            lptm = new tagTEXTMETRIC { tmHeight = height };
            return true;
        }
        public static int SaveDC(uint hdc)
        {
            TDeviceContext dc = DeviceContextOf(hdc);
            if (dc == null) return 0;
            dc.Saved.Push(dc.Graphics.Save());
            return dc.Saved.Count;
        }
        public static bool RestoreDC(uint hdc, int nSavedDC)
        {
            TDeviceContext dc = DeviceContextOf(hdc);
            if (dc == null) return false;
            while (dc.Saved.Count > 0 && (nSavedDC < 0 ? nSavedDC++ < 0 : dc.Saved.Count >= nSavedDC)) dc.Graphics.Restore(dc.Saved.Pop());
            return true;
        }
        public static int IntersectClipRect(uint hdc, int left, int top, int right, int bottom)
        {
            CanvasOf(hdc).IntersectClip(new Rectangle(left, top, right - left, bottom - top));
            // The clip calls return a fixed region kind instead of the kind of the resulting
            // region, as Windows does.
            return 2;
        }
        public static int ExcludeClipRect(uint hdc, int left, int top, int right, int bottom)
        {
            CanvasOf(hdc).ExcludeClip(new Rectangle(left, top, right - left, bottom - top));
            return 2;
        }
        /// <summary>
        /// A nonzero region is ignored, where Windows makes a copy of it the new clipping region.
        /// </summary>
        public static int SelectClipRgn(uint hdc, uint hrgn) { if (hrgn == 0) CanvasOf(hdc).ResetClip(); return 1; }
        /// <summary>
        /// The origin always reads as (0,0), and SetWindowOrgEx shifts the drawing again on every
        /// call instead of setting the origin, nor does it write the old origin to lpPoint as
        /// Windows does.
        /// </summary>
        public static bool GetWindowOrgEx(uint hdc, out TPoint lppt) { lppt = default; return true; }
        public static bool SetWindowOrgEx(uint hdc, int X, int Y, IntPtr lpPoint) { CanvasOf(hdc).TranslateTransform(-X, -Y); return true; }
        public static int SetBkMode(uint hdc, int mode) { TDeviceContext dc = DeviceContextOf(hdc); int old = dc?.BkMode ?? 0; if (dc != null) dc.BkMode = mode; return old; }
        public static uint SetBkColor(uint hdc, uint color) { TDeviceContext dc = DeviceContextOf(hdc); uint old = dc?.BkColor ?? 0; if (dc != null) dc.BkColor = color; return old; }
        public static uint GetNearestColor(uint hdc, uint color) => color;
        public static uint SelectPalette(uint hdc, uint hpal, LongBool bForceBkgd) => 0;
        public static uint RealizePalette(uint hdc) => 0;
        public static uint CreateSolidBrush(uint color) => (uint)KeepObject(new SolidBrush(Graphics.Unit.RGBToColor(color)));
        /// <summary>
        /// iHatch is ignored and the pattern is always backward diagonal on a transparent
        /// background; Windows picks the pattern from iHatch and fills the gaps with the background
        /// color.
        /// </summary>
        public static uint CreateHatchBrush(int iHatch, uint color) =>
            (uint)KeepObject(new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal, Graphics.Unit.RGBToColor(color), System.Drawing.Color.Transparent));
        public static int FillRect(uint hDC, ref TRect lprc, uint hbr)
        {
            // A handle not found in the table, such as the system color index plus one that
            // Windows accepts, paints white here.
            CanvasOf(hDC).FillRectangle(ObjectOf((int)hbr) as System.Drawing.Brush ?? Brushes.White, lprc.Left, lprc.Top, lprc.Right - lprc.Left, lprc.Bottom - lprc.Top);
            return 1;
        }
        public static bool DrawFocusRect(uint hDC, ref TRect lprc)
        {
            // Drawn in solid black dots, not by XOR as in Windows, so drawing the same rectangle
            // twice does not erase it.
            using (var pen = new Pen(System.Drawing.Color.Black) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dot })
                CanvasOf(hDC).DrawRectangle(pen, lprc.Left, lprc.Top, lprc.Right - lprc.Left - 1, lprc.Bottom - lprc.Top - 1);
            return true;
        }
        /// <summary>A raised or sunken edge: light on the top and left, dark on the bottom and right (the other way when sunken).</summary>
        public static bool DrawEdge(uint hdc, ref TRect qrc, uint edge, uint grfFlags)
        {
            System.Drawing.Graphics g = CanvasOf(hdc);
            // Each edge is drawn as a single line of pixels, where Windows draws an outer and an
            // inner line for each edge.
            bool raised = (edge & 5) != 0;
            Pen light = raised ? SystemPens.ControlLightLight : SystemPens.ControlDark, dark = raised ? SystemPens.ControlDark : SystemPens.ControlLightLight;
            if ((grfFlags & 1) != 0) g.DrawLine(light, qrc.Left, qrc.Top, qrc.Left, qrc.Bottom - 1);
            if ((grfFlags & 2) != 0) g.DrawLine(light, qrc.Left, qrc.Top, qrc.Right - 1, qrc.Top);
            if ((grfFlags & 4) != 0) g.DrawLine(dark, qrc.Right - 1, qrc.Top, qrc.Right - 1, qrc.Bottom - 1);
            if ((grfFlags & 8) != 0) g.DrawLine(dark, qrc.Left, qrc.Bottom - 1, qrc.Right - 1, qrc.Bottom - 1);
            if ((grfFlags & 0x2000) != 0) InflateRect(ref qrc, -1, -1);
            return true;
        }
        /// <summary>A button face with a down arrow for the combo-box and scroll kinds.</summary>
        public static bool DrawFrameControl(uint hdc, ref TRect lprc, uint uType, uint uState)
        {
            System.Drawing.Graphics g = CanvasOf(hdc);
            var r = new Rectangle(lprc.Left, lprc.Top, lprc.Right - lprc.Left, lprc.Bottom - lprc.Top);
            g.FillRectangle(SystemBrushes.Control, r);
            DrawEdge(hdc, ref lprc, (uState & DFCS_PUSHED) != 0 ? 10u : 5u, BF_RECT);
            // Only the down arrow is drawn for the scroll kind, whichever arrow the state names,
            // and the flat flag is ignored, unlike Windows.
            if (uType == DFC_SCROLL)
            {
                int cx = r.Left + r.Width / 2, cy = r.Top + r.Height / 2;
                g.FillPolygon((uState & DFCS_INACTIVE) != 0 ? Brushes.Gray : Brushes.Black, new[] { new Point(cx - 3, cy - 1), new Point(cx + 4, cy - 1), new Point(cx, cy + 3) });
            }
            return true;
        }
        /// <summary>Text in a rectangle: DT_CENTER (1), DT_RIGHT (2), DT_VCENTER (4), DT_SINGLELINE (32), DT_CALCRECT (1024).</summary>
        public static int DrawText(uint hDC, string lpString, int nCount, ref TRect lpRect, uint uFormat)
        {
            TDeviceContext dc = DeviceContextOf(hDC);
            System.Drawing.Graphics g = CanvasOf(hDC);
            Font font = FontOf(dc?.Font ?? 0);
            string text = nCount < 0 || lpString == null ? lpString ?? "" : lpString.Substring(0, System.Math.Min(nCount, lpString.Length));
            var format = new StringFormat
            {
                Alignment = (uFormat & 1) != 0 ? StringAlignment.Center : (uFormat & 2) != 0 ? StringAlignment.Far : StringAlignment.Near,
                LineAlignment = (uFormat & 4) != 0 ? StringAlignment.Center : StringAlignment.Near
            };
            if ((uFormat & 32) != 0) format.FormatFlags |= StringFormatFlags.NoWrap;
            var rect = new RectangleF(lpRect.Left, lpRect.Top, lpRect.Right - lpRect.Left, lpRect.Bottom - lpRect.Top);
            SizeF size = g.MeasureString(text, font, (int)System.Math.Max(1, rect.Width), format);
            if ((uFormat & 1024) != 0)
            {
                lpRect.Right = lpRect.Left + (int)System.Math.Ceiling(size.Width);
                lpRect.Bottom = lpRect.Top + (int)System.Math.Ceiling(size.Height);
            }
            else
                using (var brush = new SolidBrush(dc != null && Elrevia.Vcl.Graphics.TCanvas.TextColorOf(hDC) is System.Drawing.Color c ? c : System.Drawing.Color.Black))
                    g.DrawString(text, font, brush, rect, format);
            return (int)System.Math.Ceiling(size.Height);
        }
        public static bool BitBlt(uint hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, uint hdcSrc, int nXSrc, int nYSrc, uint dwRop)
        {
            TDeviceContext source = DeviceContextOf(hdcSrc);
            // dwRop is ignored and the pixels are always copied, and only a context with a
            // selected bitmap can be the source, where Windows can also copy from a window's
            // context.
            if (source?.Bitmap == null) return false;
            CanvasOf(hdcDest).DrawImage(source.Bitmap, new Rectangle(nXDest, nYDest, nWidth, nHeight), new Rectangle(nXSrc, nYSrc, nWidth, nHeight), GraphicsUnit.Pixel);
            return true;
        }
    }
}

namespace Elrevia.Vcl.WinUtils
{
    /// <summary>A window procedure made from a method.</summary>
    public delegate void TFNWndProc(ref TMessage Message);
    public delegate void TWndMethod(ref TMessage Message);

    public partial class Unit
    {
        public static TFNWndProc MakeObjectInstance(TWndMethod Method) => (ref TMessage m) => Method(ref m);
        public static void FreeObjectInstance(TFNWndProc ObjectInstance) { }
        /// <summary>
        /// A fixed value, where the real call gives the instance handle of the running module.
        /// </summary>
        public static uint HInstance() => 0x400000;
        public static int PointToLParam(TPoint P) => (P.X & 0xFFFF) | (P.Y << 16);
    }
}
