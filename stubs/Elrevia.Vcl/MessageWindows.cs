// Stand-in for the component library's hidden message windows (Classes' AllocateHWnd/DeallocateHWnd), the
// Messages unit's TMessage and the Windows unit's PostMessage to such a window. Each window has its own queue,
// and a thread of its own hands the posted messages to its procedure in order, as a message loop would.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Messages;

namespace Elrevia.Vcl.Messages
{
    /// <summary>A window message: its number, its two parameters and the answer.</summary>
    public struct TMessage
    {
        public uint Msg;
        public int WParam;
        public IntPtr LParam;
        public int Result;
    }
}

namespace Elrevia.Vcl.Classes
{
    public delegate void TWndMethod(ref TMessage Message);

    public partial class Unit
    {
        /// <summary>A hidden window whose messages go to Method; its handle for PostMessage.</summary>
        public static uint AllocateHWnd(TWndMethod Method) => Elrevia.Vcl.Windows.Unit.CreateMessageWindow(Method);

        /// <summary>Destroys the window; messages still queued are dropped.</summary>
        public static void DeallocateHWnd(uint Wnd) => Elrevia.Vcl.Windows.Unit.DestroyMessageWindow(Wnd);
    }
}

namespace Elrevia.Vcl.Windows
{
    public partial class Unit
    {
        sealed class MessageWindow
        {
            public Classes.TWndMethod Method;
            public readonly BlockingCollection<TMessage> Queue = new BlockingCollection<TMessage>();
        }

        static readonly Dictionary<uint, MessageWindow> windows = new Dictionary<uint, MessageWindow>();
        static uint nextWindow = 0x10000;

        internal static uint CreateMessageWindow(Classes.TWndMethod Method)
        {
            var window = new MessageWindow { Method = Method };
            uint handle;
            lock (windows) { handle = nextWindow++; windows[handle] = window; }
            var loop = new Thread(() =>
            {
                foreach (TMessage m in window.Queue.GetConsumingEnumerable())
                {
                    TMessage message = m;
                    window.Method(ref message);
                }
            }) { IsBackground = true, Name = "window " + handle };
            loop.Start();
            return handle;
        }

        internal static void DestroyMessageWindow(uint Wnd)
        {
            MessageWindow window;
            lock (windows)
            {
                if (!windows.TryGetValue(Wnd, out window)) return;
                windows.Remove(Wnd);
            }
            window.Queue.CompleteAdding();
        }

        /// <summary>Queues the message for the window's procedure; false when no such window exists.</summary>
        public static LongBool PostMessage(uint hWnd, uint Msg, int wParam, IntPtr lParam)
        {
            MessageWindow window;
            lock (windows) windows.TryGetValue(hWnd, out window);
            if (window == null || window.Queue.IsAddingCompleted) return (LongBool)0;
            try { window.Queue.Add(new TMessage { Msg = Msg, WParam = wParam, LParam = lParam }); }
            catch (InvalidOperationException) { return (LongBool)0; }
            return (LongBool)1;
        }

        public static LongBool PostMessage(uint hWnd, uint Msg, int wParam, int lParam) => PostMessage(hWnd, Msg, wParam, (IntPtr)lParam);
    }
}
