// Stand-in for the component library's hidden message windows (Classes' AllocateHWnd/DeallocateHWnd) and the
// Windows unit's PostMessage to such a window. Each window is an entry of the window table with its own queue,
// and a thread of its own hands the posted messages to its procedure in order, as a message loop would.
using System;
using System.Collections.Concurrent;
using System.Threading;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.WinUtils;

namespace Elrevia.Vcl.Classes
{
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
            public TWndMethod Method;
            public readonly BlockingCollection<TMessage> Queue = new BlockingCollection<TMessage>();
        }

        internal static uint CreateMessageWindow(TWndMethod Method)
        {
            var window = new MessageWindow { Method = Method };
            uint handle = RegisterWindow(window);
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
            if (!(ObjectOf((int)Wnd) is MessageWindow window)) return;
            UnregisterWindow(Wnd);
            window.Queue.CompleteAdding();
        }

        /// <summary>Queues the message for a hidden window's procedure; false when no such window exists.</summary>
        public static LongBool PostMessage(uint hWnd, uint Msg, int wParam, IntPtr lParam)
        {
            if (!(ObjectOf((int)hWnd) is MessageWindow window) || window.Queue.IsAddingCompleted) return (LongBool)0;
            try { window.Queue.Add(new TMessage { Msg = Msg, WParam = wParam, LParam = lParam }); }
            catch (InvalidOperationException) { return (LongBool)0; }
            return (LongBool)1;
        }
    }
}
