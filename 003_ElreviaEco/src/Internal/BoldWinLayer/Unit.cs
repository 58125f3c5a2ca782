/*
 * Exposes the user32 PostMessage and SendMessage calls and kernel32's GetCurrentThreadId to
 * managed code. PostMessage queues a message and returns at once, while SendMessage waits for the
 * window's handler and returns its result.
 */
namespace Elrevia.Eco.Internal.BoldWinLayer
{
    using Elrevia.Delphi;
    using Elrevia.Delphi.System;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public class Unit
    {
        public const byte WM_PAINT = 15;

        [DllImport("user32.dll", CharSet=CharSet.Auto, SetLastError=true)]
        public static extern LongBool PostMessage([HWND] uint hWnd, uint Msg, int wParam, int lParam);
        [DllImport("user32.dll", CharSet=CharSet.Auto, SetLastError=true)]
        public static extern int SendMessage([HWND] uint hWnd, uint Msg, int wParam, int lParam);
        [DllImport("kernel32.dll", CharSet=CharSet.Ansi, SetLastError=true)]
        public static extern uint GetCurrentThreadId();

        static Unit()
        {
            // The System unit's static setup runs first, before this unit's empty Initialization.
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            Initialization();
        }

        public static void Initialization()
        {
        }
    }
}

