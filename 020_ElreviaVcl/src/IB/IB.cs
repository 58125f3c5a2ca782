using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.IBIntf;
using Elrevia.Vcl.IBDatabase;
using Elrevia.Vcl.IBSQLMonitor;

namespace Elrevia.Vcl.IB
{
    /// <summary>
    /// Base of the Interbase errors: a database error that also carries the SQL code and the
    /// engine's error code of the status vector that raised it.
    /// </summary>
    public class EIBError : EDatabaseError
    {
        internal int FSQLCode;
        internal int FIBErrorCode;

        public EIBError(int ASQLCode, string Msg) : base(Msg)
        {
            FSQLCode = ASQLCode;
        }

        public EIBError(int ASQLCode, int AIBErrorCode, string Msg) : base(Msg)
        {
            FSQLCode = ASQLCode;
            FIBErrorCode = AIBErrorCode;
        }

        public EIBError() { }
        public EIBError(string message) : base(message) { }
        public EIBError(string message, Exception innerException) : base(message, innerException) { }

        public int SQLCode => FSQLCode;
        public int IBErrorCode => FIBErrorCode;
    }

    internal partial class TISC_STATUS
    {
        /// <summary>Class reference of TISC_STATUS.</summary>
        public class TISCStatusSelf : ClassReference
        {
            public TISCStatusSelf() { FInstanceTypeHandle = typeof(TISC_STATUS).TypeHandle; }
        }
    }

    /// <summary>
    /// The IB unit: the per-thread status vector that every client call fills in, the errors raised
    /// from it or from the components' own checks, and the buffer allocation the descriptors use.
    /// </summary>
    public class Unit
    {
        /// <summary>Resource keys of the client errors, in the order of TIBClientError.</summary>
        public static readonly string[] IBErrorMessages;

        /// <summary>The parts of the engine's report that IBDataBaseError puts into its message.</summary>
        internal static TIBDataBaseErrorMessages DataBaseErrorMessages = TIBDataBaseErrorMessages.ShowSQLMessage | TIBDataBaseErrorMessages.ShowIBMessage;

        [ThreadStatic] static TISC_STATUS statusVector;

        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
            string[] names = Enum.GetNames(typeof(TIBClientError));
            IBErrorMessages = new string[names.Length];
            for (int i = 0; i < names.Length; i++)
                IBErrorMessages[i] = "Elrevia.Vcl.IBXConst:S" + names[i].Substring(4);
        }

        /// <summary>This thread's status vector, created on first use and zeroed.</summary>
        public static IntPtr StatusVector()
        {
            if (statusVector == null)
            {
                statusVector = new TISC_STATUS();
                for (int i = 0; i < 20; i++)
                    Marshal.WriteIntPtr(statusVector.StatusVector, i * IntPtr.Size, IntPtr.Zero);
            }
            return statusVector.StatusVector;
        }

        /// <summary>Entry Index of the status vector.</summary>
        public static long StatusVectorArray(int Index) => Marshal.ReadIntPtr(StatusVector(), Index * IntPtr.Size).ToInt64();

        /// <summary>The error code of the status vector (its second entry); 0 when the call succeeded.</summary>
        public static int CheckStatusVector() => (int)StatusVectorArray(1);

        /// <summary>Raises the client error ErrMess, its message formatted with Args.</summary>
        public static void IBError(TIBClientError ErrMess, object[] Args)
        {
            string msg = Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.IBXConst.Unit), IBErrorMessages[(int)ErrMess]), Args ?? new object[0]);
            IIBSQLMonitorHook hook = Elrevia.Vcl.IBSQLMonitor.Unit.MonitorHook();
            if (hook != null) hook.SendError(msg);
            throw new EIBClientError((int)ErrMess, msg);
        }

        /// <summary>
        /// Raises the error that the status vector holds, as an EIBInterBaseError with its SQL code,
        /// its error code and the message made of what IBDataBaseErrorMessages asks for.
        /// </summary>
        public static void IBDataBaseError()
        {
            ErrorState state = new ErrorState();
            IGDSLibrary gds = Elrevia.Vcl.IBIntf.Unit.GetGDSLibrary();
            state.status_vector = StatusVector();
            state.IBErrorCode = CheckStatusVector();
            state.IBDataBaseErrorMessages = DataBaseErrorMessages;
            state.sqlcode = gds.isc_sqlcode(state.status_vector);
            state.usr_msg = "";
            state.local_buffer = Marshal.AllocHGlobal(512);
            try
            {
                if ((state.IBDataBaseErrorMessages & TIBDataBaseErrorMessages.ShowSQLMessage) != 0)
                {
                    gds.isc_sql_interprete((short)state.sqlcode, state.local_buffer, 512);
                    AddLine(ref state.usr_msg, Marshal.PtrToStringAnsi(state.local_buffer));
                }
                if ((state.IBDataBaseErrorMessages & TIBDataBaseErrorMessages.ShowIBMessage) != 0)
                {
                    // isc_interprete walks the vector through a pointer to its current position.
                    IntPtr cursor = Marshal.AllocHGlobal(IntPtr.Size);
                    try
                    {
                        Marshal.WriteIntPtr(cursor, state.status_vector);
                        while (gds.isc_interprete(state.local_buffer, cursor) > 0)
                            AddLine(ref state.usr_msg, Marshal.PtrToStringAnsi(state.local_buffer));
                    }
                    finally
                    {
                        Marshal.FreeHGlobal(cursor);
                    }
                }
            }
            finally
            {
                Marshal.FreeHGlobal(state.local_buffer);
            }
            IIBSQLMonitorHook hook = Elrevia.Vcl.IBSQLMonitor.Unit.MonitorHook();
            if (hook != null) hook.SendError(state.usr_msg);
            throw new EIBInterBaseError(state.sqlcode, state.IBErrorCode, state.usr_msg);
        }

        static void AddLine(ref string Text, string Line)
        {
            if (string.IsNullOrEmpty(Line)) return;
            Text = string.IsNullOrEmpty(Text) ? Line : Text + "\r\n" + Line;
        }

        /// <summary>
        /// Grows or shrinks the unmanaged block P from OldSize to NewSize bytes; the bytes past
        /// OldSize start zeroed. A zero pointer gets a new block; NewSize 0 frees it.
        /// </summary>
        public static void IBAlloc(ref IntPtr P, int OldSize, int NewSize)
        {
            if (NewSize <= 0)
            {
                if (P != IntPtr.Zero) Marshal.FreeHGlobal(P);
                P = IntPtr.Zero;
                return;
            }
            if (P == IntPtr.Zero)
            {
                P = Marshal.AllocHGlobal(NewSize);
                OldSize = 0;
            }
            else
                P = Marshal.ReAllocHGlobal(P, (IntPtr)NewSize);
            for (int i = System.Math.Max(OldSize, 0); i < NewSize; i++)
                Marshal.WriteByte(P, i, 0);
        }
    }
}
