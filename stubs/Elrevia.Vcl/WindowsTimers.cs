// Stand-in for the Windows unit's timers (SetTimer, KillTimer) that the data units start: the timer
// procedure is called on a thread-pool timer every uElapse milliseconds until the timer is killed.
using System.Collections.Generic;
using System.Threading;

namespace Elrevia.Vcl.Windows
{
    public delegate void TFNTimerProc(uint hWnd, uint uMsg, uint idEvent, uint dwTime);

    public partial class Unit
    {
        static readonly Dictionary<uint, Timer> timers = new Dictionary<uint, Timer>();
        static uint lastTimer;

        public static uint SetTimer(uint hWnd, uint nIDEvent, uint uElapse, TFNTimerProc lpTimerFunc)
        {
            lock (timers)
            {
                uint id = nIDEvent != 0 ? nIDEvent : ++lastTimer;
                KillTimer(hWnd, id);
                timers[id] = new Timer(_ => lpTimerFunc(hWnd, 0x113, id, GetTickCount()), null, uElapse, uElapse);
                return id;
            }
        }

        public static bool KillTimer(uint hWnd, uint uIDEvent)
        {
            lock (timers)
            {
                if (!timers.TryGetValue(uIDEvent, out Timer t)) return false;
                t.Dispose();
                timers.Remove(uIDEvent);
                return true;
            }
        }
    }
}
