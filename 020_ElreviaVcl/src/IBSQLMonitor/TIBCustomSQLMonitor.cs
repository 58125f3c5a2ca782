using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.IB;
using Elrevia.Vcl.Messages;

namespace Elrevia.Vcl.IBSQLMonitor
{
    /// <summary>
    /// One trace as the monitor threads pass it on: its text, its kind and when it was written. It
    /// crosses to a monitor's window as an unmanaged copy of this layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal class TTraceObject
    {
        public string FMsg;
        public TTraceFlag FDataType;
        public TDateTime FTimeStamp;

        public TTraceObject() { }

        public TTraceObject(string Msg, TTraceFlag DataType)
        {
            FMsg = Msg;
            FDataType = DataType;
            FTimeStamp = Elrevia.Vcl.SysUtils.Unit.Now();
        }

        public TTraceObject(TTraceObject Obj)
        {
            FMsg = Obj.FMsg;
            FDataType = Obj.FDataType;
            FTimeStamp = Obj.FTimeStamp;
        }

        public void Free() => TObjectHelper.Free(this);
    }

    /// <summary>
    /// Receives the traces that the monitor hook writes (from any component, in this or another
    /// thread) through its hidden window, and hands those of its TraceFlags to OnSQL.
    /// </summary>
    public class TIBCustomSQLMonitor : Component
    {
        internal uint FHWnd;
        internal uint FSQLMonitorHandle;
        internal TSQLEvent FOnSQLEvent;
        internal TTraceFlags FTraceFlags = TTraceFlags.tfQPrepare | TTraceFlags.tfQExecute | TTraceFlags.tfQFetch | TTraceFlags.tfError |
            TTraceFlags.tfStmt | TTraceFlags.tfConnect | TTraceFlags.tfTransact | TTraceFlags.tfBlob | TTraceFlags.tfService | TTraceFlags.tfMisc;
        internal bool FEnabled;
        internal bool FDisposed;

        /// <summary>The window message that releases the window once the traces queued before it are delivered.</summary>
        internal const uint CM_RELEASE = 45089;

        public TIBCustomSQLMonitor(Component AOwner)
        {
            TComponentHelper.Create(this, AOwner);
            FHWnd = Elrevia.Vcl.Classes.Unit.AllocateHWnd(MonitorWndProc);
            FSQLMonitorHandle = FHWnd;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !FDisposed)
            {
                FDisposed = true;
                if (FEnabled) Unit.MonitorHook()?.UnregisterMonitor(this);
                IIBSQLMonitorHook hook = Unit.MonitorHook();
                if (FEnabled && hook != null && Unit.WriterThread != null) hook.ReleaseMonitor(this);
                else Elrevia.Vcl.Classes.Unit.DeallocateHWnd(FHWnd);
            }
            base.Dispose(disposing);
        }

        public void Free() => Dispose();

        public string Name { get => TComponentHelper.get_Name(this); set => TComponentHelper.SetName(this, value); }

        /// <summary>The window procedure: a trace message carries an unmanaged TTraceObject, freed here once read.</summary>
        protected internal void MonitorWndProc(ref TMessage Message)
        {
            if (Message.Msg == Unit.WM_IBSQL_SQL_EVENT)
            {
                TTraceObject trace = new TTraceObject();
                Marshal.PtrToStructure(Message.LParam, trace);
                Marshal.DestroyStructure(Message.LParam, typeof(TTraceObject));
                Marshal.FreeHGlobal(Message.LParam);
                if (FEnabled && (((int)FTraceFlags) & (1 << (int)trace.FDataType)) != 0 && FOnSQLEvent != null)
                    FOnSQLEvent(trace.FMsg, trace.FTimeStamp);
            }
            else if (Message.Msg == CM_RELEASE)
                Elrevia.Vcl.Classes.Unit.DeallocateHWnd(FHWnd);
        }

        protected internal void SetEnabled(bool Value)
        {
            if (Value == FEnabled) return;
            FEnabled = Value;
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0) return;
            if (Value) Unit.MonitorHook().RegisterMonitor(this);
            else Unit.MonitorHook().UnregisterMonitor(this);
        }

        [Browsable(false)] public uint Handle => FHWnd;
        public TSQLEvent OnSQL { get => FOnSQLEvent; set => FOnSQLEvent = value; }
        public TTraceFlags TraceFlags { get => FTraceFlags; set => FTraceFlags = value; }
        public bool Enabled { get => FEnabled; set => SetEnabled(value); }

        static TIBCustomSQLMonitor()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }

    /// <summary>The SQL monitor component.</summary>
    public class TIBSQLMonitor : TIBCustomSQLMonitor
    {
        public TIBSQLMonitor(Component AOwner) : base(AOwner) { }
    }
}
