/*
 * Holds the process-wide state of SQL monitoring: one lazily created monitor hook, the reader and
 * writer threads, and the handles and counters they share. The static constructor resets that
 * state and registers Finalization to run at process exit, so the hook is released and the threads
 * are stopped without any explicit call. The enable, disable and query calls all go through
 * MonitorHook, which creates the hook on first use.
 */
using System;

using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.WinUtils;
using Elrevia.Vcl.TypInfo;
using Elrevia.Vcl.Contnrs;
using Elrevia.Vcl.Variants;

using Elrevia.Vcl.IBHeader;
using Elrevia.Vcl.IB;
using Elrevia.Vcl.IBIntf;
using Elrevia.Vcl.IBSQL;
using Elrevia.Vcl.IBUtils;
using Elrevia.Vcl.IBServices;
using Elrevia.Vcl.IBExternals;
using Elrevia.Vcl.IBCustomDataSet;
using Elrevia.Vcl.IBErrorCodes;
using Elrevia.Vcl.IBXConst;
using Elrevia.Vcl.IBDatabaseInfo;
using Elrevia.Vcl.IBDatabase;
using Elrevia.Vcl.IBSQLMonitor;

namespace Elrevia.Vcl.IBSQLMonitor
{
    public class Unit
    {
        public const UInt16 WM_MIN_IBSQL_MONITOR = 1024;
        public const UInt16 WM_MAX_IBSQL_MONITOR = 1536;

        /// <summary>
        /// The event id is 1025, the first value above the start of the monitor message range.
        /// </summary>
        public const UInt16 WM_IBSQL_SQL_EVENT = WM_MIN_IBSQL_MONITOR + 1;

        /// <summary>
        /// Names of the shared objects, in the same order as the handle fields below: the mutex,
        /// the shared memory, then the write, write-finished, read and read-finished events.
        /// </summary>
        internal static readonly string[] MonitorObjectNames = new string[] { "IB.SQL.MONITOR.Mutex4_1", "IB.SQL.MONITOR.SharedMem4_1", "IB.SQL.MONITOR.WriteEvent4_1", "IB.SQL.MONITOR.WriteFinishedEvent4_1", "IB.SQL.MONITOR.ReadEvent4_1", "IB.SQL.MONITOR.ReadFinishedEvent4_1" };

        internal static int SharedMemorySize;
        internal static int ReadPosition;
        internal static int WritePosition;
        internal static int RecordCount;
        internal static int RecordSize;
        internal static int ErrorCode;
        internal static int RetryCount;
        internal static IntPtr MutexHandle;
        internal static IntPtr SharedMemHandle;
        internal static IntPtr WriteEventHandle;
        internal static IntPtr WriteFinishedEventHandle;
        internal static IntPtr ReadEventHandle;
        internal static IntPtr ReadFinishedEventHandle;
        internal static TWriterThread WriterThread;
        internal static TReaderThread ReaderThread;
        internal static TIBSQLMonitorHook MonitorHookInstance;
        internal static bool Finalizing;
        internal static _RTL_CRITICAL_SECTION MonitorCriticalSection;

        static Unit()
        {
            AppDomain.CurrentDomain.ProcessExit += delegate { Finalization(); };
            InitializeState();
        }

        /// <summary>
        /// Uses double-checked creation. The unlocked test skips the critical section once the hook
        /// exists, and the repeated test inside it stops two threads from each creating a hook.
        /// Once Finalizing is set no new hook is made, so a call during shutdown can return null.
        /// </summary>
        public static IIBSQLMonitorHook MonitorHook()
        {
            if (MonitorHookInstance == null && !Finalizing)
            {
                Windows.Unit.EnterCriticalSection(ref MonitorCriticalSection);
                if (MonitorHookInstance == null && !Finalizing)
                    MonitorHookInstance = new TIBSQLMonitorHook();
                Windows.Unit.LeaveCriticalSection(ref MonitorCriticalSection);
            }
            return MonitorHookInstance as IIBSQLMonitorHook;
        }

        public static void EnableMonitoring()
        {
            MonitorHook().Enabled = true;
        }

        public static void DisableMonitoring()
        {
            MonitorHook().Enabled = false;
        }

        public static bool MonitoringEnabled()
        {
            return MonitorHook().Enabled;
        }

        /// <summary>
        /// The reader is waited for, then freed and set to null. The writer is only asked to
        /// terminate and remains referenced.
        /// </summary>
        internal static void StopThreads()
        {
            if (ReaderThread != null)
            {
                ReaderThread.Terminate();
                ReaderThread.WaitFor();
                object thread = ReaderThread;
                SysUtils.Unit.FreeAndNil(ref thread);
                ReaderThread = thread as TReaderThread;
            }
            if (WriterThread != null)
                WriterThread.Terminate();
        }

        /// <summary>
        /// Finalizing is set first so that MonitorHook cannot create a new hook during teardown. If
        /// a reader exists, a blank tfMisc record is written before the threads stop, and a writer
        /// is created for this if there is none. The finally block clears the hook and deletes the
        /// critical section even if stopping the threads throws.
        /// </summary>
        public static void Finalization()
        {
            try
            {
                Finalizing = true;
                if (ReaderThread != null) // wake the reader thread so it can shut down
                {
                    if (WriterThread == null)
                        WriterThread = new TWriterThread();
                    WriterThread.WriteSQLData(" ", TTraceFlag.tfMisc);
                }
                StopThreads();
                if (MonitorHookInstance != null)
                    MonitorHookInstance.Free();
            }
            finally
            {
                MonitorHookInstance = null;
                Windows.Unit.DeleteCriticalSection(ref MonitorCriticalSection);
            }
        }

        public unsafe static void InitializeState()
        {
            // The critical section must exist before MonitorHook is first called, and the static
            // constructor runs this before any member is used.
            Windows.Unit.InitializeCriticalSection(out MonitorCriticalSection);
            MonitorHookInstance = null;
            WriterThread = null;
            ReaderThread = null;
            Finalizing = false;
            SharedMemorySize = 1008 - sizeof(Elrevia.Delphi.System.TDateTime);
        }
    }
}
