/*
 * Holds one connection to the database engine's service manager and the unmanaged buffers it talks
 * through. The constructor loads the client library and allocates a pointer-sized cell for the
 * service handle and an output buffer of FBufferSize bytes. Attach builds the service name from
 * Protocol and ServerName, packs Params with GenerateSPB and lets the engine fill the handle cell;
 * Active is true while that cell is non-zero. InternalServiceQuery sends the bytes of
 * FQueryParams, after which OutputByte, ParseString and ParseInteger read the answer from the
 * buffer.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.IB;
using Elrevia.Vcl.IBDatabase;
using Elrevia.Vcl.IBIntf;

namespace Elrevia.Vcl.IBServices
{
    /// <summary>
    /// Base of the service components: an attachment to the engine's service manager
    /// ("service_mgr", on ServerName unless Protocol is Local) with the parameter block made from
    /// Params (user_name, password ...), and the queries whose answers it reads from OutputBuffer.
    /// </summary>
    public abstract partial class TIBCustomService : Component
    {
        internal TTraceFlags FTraceFlags;
        internal string FServerName = "";
        internal TProtocol FProtocol = TProtocol.Local;
        internal TStrings FParams;
        /// <summary>
        /// Address of a pointer-sized unmanaged cell; the engine writes the service handle into it
        /// on attach, and a zero in the cell means not attached.
        /// </summary>
        internal IntPtr FHandle;
        internal IntPtr FOutputBuffer;
        /// <summary>
        /// Size of the unmanaged output buffer; InternalServiceQuery passes this same number to the
        /// engine as the buffer's length, so it must match the allocation made in the constructor.
        /// </summary>
        internal int FBufferSize = Unit.DefaultBufferSize;
        internal int FOutputBufferPos;
        internal byte[] FQueryParams = new byte[0];
        internal IGDSLibrary FGDSLibrary;
        internal bool FDisposed;

        public const byte isc_spb_version = 2, isc_spb_current_version = 2, isc_info_end = 1, isc_info_truncated = 2;

        protected TIBCustomService(Component AOwner)
        {
            TComponentHelper.Create(this, AOwner);
            FGDSLibrary = Elrevia.Vcl.IBIntf.Unit.GetGDSLibrary();
            FGDSLibrary.CheckIBLoaded();
            FParams = new TStringList();
            // The cell is zeroed right away so Active reads false until Attach succeeds.
            FHandle = Marshal.AllocHGlobal(IntPtr.Size);
            Marshal.WriteIntPtr(FHandle, IntPtr.Zero);
            FOutputBuffer = Marshal.AllocHGlobal(FBufferSize);
        }

        protected override void Dispose(bool disposing)
        {
            // FDisposed turns a second Dispose into a no-op, so the unmanaged blocks are never
            // freed twice.
            if (disposing && !FDisposed)
            {
                FDisposed = true;
                if (Active) Detach();
                FParams.Free();
                Marshal.FreeHGlobal(FHandle);
                FHandle = IntPtr.Zero;
                Marshal.FreeHGlobal(FOutputBuffer);
            }
            base.Dispose(disposing);
        }

        public void Free() => Dispose();

        public int Call(int ErrCode, bool RaiseError)
        {
            // Only positive codes count as errors; with RaiseError false the code is just returned
            // for the caller to handle, as Attach does.
            if (RaiseError && ErrCode > 0) Elrevia.Vcl.IB.Unit.IBDataBaseError();
            return ErrCode;
        }

        public void CheckActive()
        {
            if (!Active) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeServiceInActive, null);
        }

        public void CheckInactive()
        {
            if (Active) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeServiceActive, null);
        }

        /// <summary>The service parameter block: version, then each known name of Params with its value.</summary>
        internal byte[] GenerateSPB()
        {
            var spb = new System.Collections.Generic.List<byte> { isc_spb_version, isc_spb_current_version };
            for (int i = 0; i < FParams.Count; i++)
            {
                // Names are matched in lower case, with the prefix from Unit.SPBPrefix removed
                // when present; lines without a name are skipped and unknown names raise
                // ibxeSPBConstantUnknown.
                string name = FParams.get_Names(i).Trim().ToLowerInvariant();
                if (name == "") continue;
                if (name.StartsWith(Unit.SPBPrefix, StringComparison.Ordinal)) name = name.Substring(Unit.SPBPrefix.Length);
                int k = Array.IndexOf(Unit.SPBConstantNames, name);
                if (k < 0) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeSPBConstantUnknown, new object[] { FParams.get_Names(i) });
                string line = FParams.get_Strings(i);
                // The value is all text after the first '=': the line "user_name=abc" adds the
                // constant for user_name, then the length 3, then the three bytes of "abc".
                byte[] value = Elrevia.Delphi.System.Unit.BytesOf(line.Substring(line.IndexOf('=') + 1));
                spb.Add((byte)Unit.SPBConstantValues[k]);
                spb.Add((byte)value.Length);
                spb.AddRange(value);
            }
            return spb.ToArray();
        }

        /// <summary>Attaches to the service manager.</summary>
        public void Attach()
        {
            CheckInactive();
            string service = "service_mgr";
            if (FProtocol != TProtocol.Local)
            {
                if (string.IsNullOrEmpty(FServerName)) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeServerNameMissing, null);
                // With ServerName "srv": NamedPipe gives \\srv\service_mgr, SPX gives
                // srv@service_mgr, and any other non-local protocol gives srv:service_mgr.
                service = FProtocol == TProtocol.NamedPipe ? @"\\" + FServerName + @"\service_mgr" : FProtocol == TProtocol.SPX ? FServerName + "@service_mgr" : FServerName + ":service_mgr";
            }
            byte[] spb = GenerateSPB();
            IntPtr name = TIBDatabase.AnsiBuffer(service), block = Marshal.AllocHGlobal(spb.Length);
            try
            {
                Marshal.Copy(spb, 0, block, spb.Length);
                // RaiseError is false here so the handle cell can be zeroed before raising,
                // leaving the component inactive after a failed attach.
                if (Call(FGDSLibrary.isc_service_attach(Elrevia.Vcl.IB.Unit.StatusVector(), (ushort)service.Length, name, FHandle, (ushort)spb.Length, block), false) > 0)
                {
                    Marshal.WriteIntPtr(FHandle, IntPtr.Zero);
                    Elrevia.Vcl.IB.Unit.IBDataBaseError();
                }
            }
            finally
            {
                Marshal.FreeHGlobal(name);
                Marshal.FreeHGlobal(block);
            }
            Elrevia.Vcl.IBSQLMonitor.Unit.MonitorHook()?.ServiceAttach(this);
        }

        public void Detach()
        {
            CheckActive();
            // Call raises on a failing detach before the cell is zeroed, so in that case the
            // handle is kept and Active stays true.
            Call(FGDSLibrary.isc_service_detach(Elrevia.Vcl.IB.Unit.StatusVector(), FHandle), true);
            Marshal.WriteIntPtr(FHandle, IntPtr.Zero);
            Elrevia.Vcl.IBSQLMonitor.Unit.MonitorHook()?.ServiceDetach(this);
        }

        /// <summary>Asks the service manager for the items of QueryParams; the answer fills OutputBuffer.</summary>
        protected internal void InternalServiceQuery()
        {
            CheckActive();
            // At least one byte is allocated so an empty FQueryParams never asks for a zero-size
            // block.
            IntPtr items = Marshal.AllocHGlobal(System.Math.Max(FQueryParams.Length, 1));
            try
            {
                Marshal.Copy(FQueryParams, 0, items, FQueryParams.Length);
                Call(FGDSLibrary.isc_service_query(Elrevia.Vcl.IB.Unit.StatusVector(), FHandle, IntPtr.Zero, 0, IntPtr.Zero, (ushort)FQueryParams.Length, items, (ushort)FBufferSize, FOutputBuffer), true);
            }
            finally
            {
                Marshal.FreeHGlobal(items);
            }
            // Parsing starts again at the beginning of the freshly filled buffer.
            FOutputBufferPos = 0;
            Elrevia.Vcl.IBSQLMonitor.Unit.MonitorHook()?.ServiceQuery(this);
        }

        // reading the answer

        internal byte OutputByte(int Pos) => Marshal.ReadByte(FOutputBuffer, Pos);

        /// <summary>A 2-byte length, then that many bytes of text.</summary>
        internal string ParseString(ref int Pos)
        {
            // isc_vax_integer reads the length little-endian: the bytes 05 00 followed by "hello"
            // return "hello" and move Pos from 0 to 7. The text is read as ANSI.
            int len = FGDSLibrary.isc_vax_integer(FOutputBuffer + Pos, 2);
            Pos += 2;
            string s = len == 0 ? "" : Marshal.PtrToStringAnsi(FOutputBuffer + Pos, len);
            Pos += len;
            return s;
        }

        /// <summary>A 4-byte integer in the engine's byte order.</summary>
        internal int ParseInteger(ref int Pos)
        {
            int value = FGDSLibrary.isc_vax_integer(FOutputBuffer + Pos, 4);
            Pos += 4;
            return value;
        }

        /// <summary>
        /// Needs both the cell itself (zeroed after Dispose) and a non-zero handle inside it.
        /// </summary>
        [Browsable(false)] public bool Active => FHandle != IntPtr.Zero && Marshal.ReadIntPtr(FHandle) != IntPtr.Zero;
        [Browsable(false)] public IntPtr Handle => FHandle;
        public string Name { get => TComponentHelper.get_Name(this); set => TComponentHelper.SetName(this, value); }
        public TTraceFlags TraceFlags { get => FTraceFlags; set => FTraceFlags = value; }
        /// <summary>
        /// Server and protocol may change only while detached; a null name is stored as "".
        /// </summary>
        public string ServerName { get => FServerName; set { CheckInactive(); FServerName = value ?? ""; } }
        public TProtocol Protocol { get => FProtocol; set { CheckInactive(); FProtocol = value; } }
        public TStrings Params { get => FParams; set => FParams.Assign(value); }

        static TIBCustomService()
        {
            // Runs the class constructor of IBServices.Unit, which supplies the buffer size and
            // the SPB names and values used here, before this type is first used.
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBServices.Unit).TypeHandle);
        }
    }
}
