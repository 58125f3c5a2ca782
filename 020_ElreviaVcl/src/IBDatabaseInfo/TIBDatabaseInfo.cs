/*
 * Queries a connected database for single information items through the client library's
 * isc_database_info and decodes the reply. Each property goes through AskFor, which writes one
 * item code into a one-byte command buffer and has the library fill a 32000-byte response buffer;
 * GetLongDatabaseInfo and GetCountedString then read that buffer. Both buffers are unmanaged,
 * allocated in the constructor, freed in Dispose and shared by every call, so each read must
 * finish before the next AskFor.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.IB;
using Elrevia.Vcl.IBDatabase;
using Elrevia.Vcl.IBIntf;

namespace Elrevia.Vcl.IBDatabaseInfo
{
    /// <summary>What a connected database tells of itself through isc_database_info, one item per property.</summary>
    public class TIBDatabaseInfo : Component
    {
        internal TIBDatabase FDatabase;
        internal IGDSLibrary FGDSLibrary;
        internal IntPtr FDatabaseInfoCommand;
        internal IntPtr FDatabaseInfoResponse;
        /// <summary>
        /// Fits the short length parameter of isc_database_info, whose largest value is 32767.
        /// </summary>
        const int ResponseSize = 32000;

        public TIBDatabaseInfo(Component AOwner)
        {
            TComponentHelper.Create(this, AOwner);
            FGDSLibrary = Elrevia.Vcl.IBIntf.Unit.GetGDSLibrary();
            FDatabaseInfoCommand = Marshal.AllocHGlobal(1);
            FDatabaseInfoResponse = Marshal.AllocHGlobal(ResponseSize);
        }

        protected override void Dispose(bool disposing)
        {
            // Setting FDatabaseInfoCommand to zero marks the buffers as freed, so a second Dispose
            // does not free them again.
            if (disposing && FDatabaseInfoCommand != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(FDatabaseInfoCommand);
                Marshal.FreeHGlobal(FDatabaseInfoResponse);
                FDatabaseInfoCommand = IntPtr.Zero;
            }
            base.Dispose(disposing);
        }

        public int Call(int ErrCode, bool RaiseError)
        {
            // Only positive codes are treated as errors; zero and negative codes are returned as
            // they are.
            if (RaiseError && ErrCode > 0) Elrevia.Vcl.IB.Unit.IBDataBaseError();
            return ErrCode;
        }

        /// <summary>Asks the database for one item; its answer is in the response buffer.</summary>
        protected internal void AskFor(byte Item)
        {
            if (FDatabase == null) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeDatabaseNotAssigned, null);
            FDatabase.CheckActive();
            Marshal.WriteByte(FDatabaseInfoCommand, Item);
            // The item list is one byte long, so the reply holds that one item followed by the
            // library's terminator.
            Call(FGDSLibrary.isc_database_info(Elrevia.Vcl.IB.Unit.StatusVector(), FDatabase.Handle, 1, FDatabaseInfoCommand, ResponseSize, FDatabaseInfoResponse), true);
        }

        /// <summary>A numeric item: its length, then the value in the engine's byte order.</summary>
        public int GetLongDatabaseInfo(byte DatabaseInfoCommand)
        {
            AskFor(DatabaseInfoCommand);
            // The reply starts with the item byte, a two-byte length at offset 1 and the value at
            // offset 3; e.g. bytes 14, 4, 0, 0, 16, 0, 0 give length 4 and value 4096.
            int len = FGDSLibrary.isc_vax_integer(FDatabaseInfoResponse + 1, 2);
            return FGDSLibrary.isc_vax_integer(FDatabaseInfoResponse + 3, (short)len);
        }

        /// <summary>A text item made of counted strings: the Index-th of them.</summary>
        internal string GetCountedString(byte Item, int Index)
        {
            AskFor(Item);
            // After the item byte and its two-byte length, byte 3 holds how many strings follow,
            // each a length byte and then that many bytes; an Index past the count yields an empty
            // string.
            int count = Marshal.ReadByte(FDatabaseInfoResponse, 3), pos = 4;
            for (int i = 0; i < count; i++)
            {
                int len = Marshal.ReadByte(FDatabaseInfoResponse, pos);
                if (i == Index) return Marshal.PtrToStringAnsi(FDatabaseInfoResponse + pos + 1, len);
                pos += 1 + len;
            }
            return "";
        }

        public TIBDatabase Database { get => FDatabase; set => FDatabase = value; }
        [Browsable(false)] public int PageSize => GetLongDatabaseInfo(14);
        [Browsable(false)] public string Version => GetCountedString(12, 0);
        [Browsable(false)] public int ODSMajorVersion => GetLongDatabaseInfo(32);
        [Browsable(false)] public int ODSMinorVersion => GetLongDatabaseInfo(33);

        static TIBDatabaseInfo()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
}
