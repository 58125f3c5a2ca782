/*
 * Unit-wide routines and static state for the BDE tables layer. The static constructor first makes
 * sure the DB screens exist, then creates the session list, the buffer list that depends on it,
 * and the "Default" session. Engine calls return a status that Check turns into an EDBEngineError.
 * Text moves through the engine's locale conversions, and a zero locale or zero length falls back
 * to a plain byte copy. The type maps are indexed by TFieldType or engine type ordinals, SetParams
 * lays out parameter records, and a Win32 timer puts the screen cursor back after SQL waits.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Elrevia.Delphi.System;
using Elrevia.Vcl.BDE;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;

namespace Elrevia.Vcl.DBTables
{
    /// <summary>
    /// The DBTables unit's routines and globals: the session list and the default session, the
    /// buffer list, engine status checks, text conversions through a locale, the type maps between
    /// the engine's field types and TFieldType, and the mode tables the components index.
    /// </summary>
    public partial class Unit
    {
        public static TSessionList Sessions;
        public static TSession Session;
        internal static TBDEBufferList BufferList;
        public static object SyncRoot;
        public static TList BDEInitProcs;
        internal static TTimerWrapper CursorTimer;
        internal static uint TimerStartTick;
        /// <summary>
        /// Milliseconds, because the timer compares against GetTickCount.
        /// </summary>
        internal const uint TimeoutTicks = 250;
        /// <summary>
        /// Static readonly delegates stay reachable for the life of the process, so a function
        /// pointer taken from them for native code stays valid.
        /// </summary>
        internal static readonly Elrevia.Vcl.Windows.TFNTimerProc TimerProcDelegate = TimerCallBack;
        internal static int SessionCounter;
        internal static readonly pfDBICallBack CallBackDelegate = DetachCallBack;

        // The engine's logical field types (fldUNKNOWN .. fldDATETIME) as field types.
        public static readonly TFieldType[] DataTypeMap = {
            TFieldType.ftUnknown, TFieldType.ftString, TFieldType.ftDate, TFieldType.ftBlob, TFieldType.ftBoolean,
            TFieldType.ftSmallint, TFieldType.ftInteger, TFieldType.ftFloat, TFieldType.ftBCD, TFieldType.ftBytes,
            TFieldType.ftTime, TFieldType.ftDateTime, TFieldType.ftWord, TFieldType.ftInteger, TFieldType.ftUnknown,
            TFieldType.ftVarBytes, TFieldType.ftUnknown, TFieldType.ftCursor, TFieldType.ftLargeint, TFieldType.ftLargeint,
            TFieldType.ftADT, TFieldType.ftArray, TFieldType.ftReference, TFieldType.ftDataSet, TFieldType.ftTimeStamp };

        // Blob subtypes fldstMEMO (22) .. fldstBFILE (36) as field types.
        public static readonly TFieldType[] BlobTypeMap = {
            TFieldType.ftMemo, TFieldType.ftBlob, TFieldType.ftFmtMemo, TFieldType.ftParadoxOle, TFieldType.ftGraphic,
            TFieldType.ftDBaseOle, TFieldType.ftTypedBinary, TFieldType.ftBlob, TFieldType.ftBlob, TFieldType.ftBlob,
            TFieldType.ftBlob, TFieldType.ftOraClob, TFieldType.ftOraBlob, TFieldType.ftBlob, TFieldType.ftBlob };

        // Field types (ftUnknown .. ftFMTBcd) as the engine's logical types and subtypes.
        public static readonly byte[] FldTypeMap = {
            BDE.Unit.fldUNKNOWN, BDE.Unit.fldZSTRING, BDE.Unit.fldINT16, BDE.Unit.fldINT32, BDE.Unit.fldUINT16,
            BDE.Unit.fldBOOL, BDE.Unit.fldFLOAT, BDE.Unit.fldFLOAT, BDE.Unit.fldBCD, BDE.Unit.fldDATE,
            BDE.Unit.fldTIME, BDE.Unit.fldTIMESTAMP, BDE.Unit.fldBYTES, BDE.Unit.fldVARBYTES, BDE.Unit.fldINT32,
            BDE.Unit.fldBLOB, BDE.Unit.fldBLOB, BDE.Unit.fldBLOB, BDE.Unit.fldBLOB, BDE.Unit.fldBLOB,
            BDE.Unit.fldBLOB, BDE.Unit.fldBLOB, BDE.Unit.fldCURSOR, BDE.Unit.fldZSTRING, BDE.Unit.fldZSTRING,
            BDE.Unit.fldINT64, BDE.Unit.fldADT, BDE.Unit.fldARRAY, BDE.Unit.fldREF, BDE.Unit.fldTABLE,
            BDE.Unit.fldBLOB, BDE.Unit.fldBLOB, BDE.Unit.fldUNKNOWN, BDE.Unit.fldUNKNOWN, BDE.Unit.fldUNKNOWN,
            BDE.Unit.fldZSTRING, BDE.Unit.fldDATETIME, BDE.Unit.fldBCD };

        /// <summary>
        /// Parallel to FldTypeMap, entry for entry; 0 means no subtype. Index 7 pairs fldFLOAT with
        /// the money subtype.
        /// </summary>
        public static readonly ushort[] FldSubTypeMap = {
            0, 0, 0, 0, 0, 0, 0, BDE.Unit.fldstMONEY, 0, 0,
            0, 0, 0, 0, BDE.Unit.fldstAUTOINC, BDE.Unit.fldstBINARY, BDE.Unit.fldstMEMO, BDE.Unit.fldstGRAPHIC, BDE.Unit.fldstFMTMEMO, BDE.Unit.fldstOLEOBJ,
            BDE.Unit.fldstDBSOLEOBJ, BDE.Unit.fldstTYPEDBINARY, 0, BDE.Unit.fldstFIXED, BDE.Unit.fldstUNICODE,
            0, 0, 0, 0, 0, BDE.Unit.fldstHBINARY, BDE.Unit.fldstHMEMO, 0, 0, 0,
            BDE.Unit.fldstGUID, 0, 0 };

        // Indexed by TTableType.
        public static readonly AnsiString[] DriverNames = {
            (AnsiString)BDE.Unit.szPARADOX, (AnsiString)BDE.Unit.szPARADOX, (AnsiString)BDE.Unit.szDBASE, (AnsiString)BDE.Unit.szFOXPRO, (AnsiString)BDE.Unit.szASCII };
        /// <summary>
        /// Parallel to DriverNames by TTableType; the first table type has no extension.
        /// </summary>
        public static readonly string[] TableExtensions = { "", ".DB", ".DBF", ".DBF", ".TXT" };

        // [read-only], [exclusive], [commit], [live], [auto-generated value kind]
        public static readonly DBIOpenMode[] OpenModes = { DBIOpenMode.dbiREADWRITE, DBIOpenMode.dbiREADONLY };
        public static readonly DBIShareMode[] ShareModes = { DBIShareMode.dbiOPENSHARED, DBIShareMode.dbiOPENEXCL };
        public static readonly eXEnd[] EndTransactionModes = { eXEnd.xendABORT, eXEnd.xendCOMMIT };
        public static readonly int[] DefaultLevels = { (int)LIVENESS.wantCANNED, (int)LIVENESS.wantLIVE };
        public static readonly int[] StatusCodes = { 0, (int)BDE.Unit.curFIELDISAUTOINCR, (int)BDE.Unit.curFIELDISDEFAULT };
        // [first bookmark missing, second bookmark missing]: 2 asks the engine to compare.
        public static readonly int[,] ConversionTable = { { 2, 1 }, { -1, 0 } };

        /// <summary>
        /// The order matters: BufferList is built from Sessions, and the default session is created
        /// only after both exist.
        /// </summary>
        static Unit()
        {
            // The DB unit's screens, which its own initialization would set up, are there before a session starts.
            if (Elrevia.Vcl.Db.Unit.DBScreen == null) Elrevia.Vcl.Db.Unit.InitializeScreens();
            Sessions = new TSessionList();
            BufferList = new TBDEBufferList(Sessions);
            Session = new TSession(null);
            Session.set_SessionName("Default");
        }

        public static TSession GetSession() => Session;

        /// <summary>Raises the engine's error for any status but 0 (DBIERR_NONE).</summary>
        public static void Check(ushort Status)
        {
            // Any non-zero status throws; nothing is returned on failure.
            if (Status != 0) DbiError(Status);
        }

        public static void CheckDbiStatus(ushort Status) => Check(Status);

        public static void DbiError(ushort ErrorCode)
        {
            throw new EDBEngineError(ErrorCode);
        }

        internal static void HandleException(object Sender)
        {
            if (Elrevia.Vcl.Classes.Unit.ApplicationHandleException != null) Elrevia.Vcl.Classes.Unit.ApplicationHandleException(Sender);
        }

        /// <summary>
        /// True is passed as -1 and false as 0; a failed DbiSetProp gives false and does not throw.
        /// </summary>
        internal static bool SetBoolProp(IntPtr Handle, int Prop, LongBool Value) => BDE.Unit.DbiSetProp(Handle, Prop, Value ? -1 : 0) == 0;

        internal static int GetIntProp(IntPtr Handle, int PropName)
        {
            int Result = 0;
            ushort Length;
            // Reads exactly 4 bytes; a failing status throws through Check.
            Check(BDE.Unit.DbiGetProp(Handle, PropName, out Result, 4, out Length));
            return Result;
        }

        public static string AnsiToOem(string S)
        {
            // A null S is treated as an empty string.
            StringBuilder Buffer = new StringBuilder((S ?? "").Length + 1);
            Elrevia.Vcl.Windows.Unit.CharToOemA(S ?? "", Buffer);
            return Buffer.ToString();
        }

        /// <summary>Converts S to the locale's character set, cut to MaxLen bytes.</summary>
        public static string AnsiToNative(IntPtr Locale, string S, int MaxLen)
        {
            byte[] Src = Elrevia.Delphi.System.Unit.BytesOf(S);
            // The cut is in bytes, not characters: a 40-byte name with MaxLen 31 keeps its first
            // 31 bytes.
            if (Src.Length > MaxLen) Array.Resize(ref Src, MaxLen);
            byte[] Dest = new byte[Src.Length];
            AnsiToNativeBuf(Locale, Src, ref Dest, Src.Length);
            return Elrevia.Delphi.System.Unit.StringOf(Dest);
        }

        public static void NativeToAnsi(IntPtr Locale, string NativeStr, ref string AnsiStr)
        {
            byte[] Src = Elrevia.Delphi.System.Unit.BytesOf(NativeStr);
            byte[] Dest = new byte[Src.Length];
            NativeToAnsiBuf(Locale, Src, ref Dest, Src.Length);
            AnsiStr = Elrevia.Delphi.System.Unit.StringOf(Dest);
        }

        public static void AnsiToNativeBuf(IntPtr Locale, byte[] Source, ref byte[] Dest, int Len)
        {
            LongBool DataLoss;
            // With no locale or a length of 0, the bytes are copied unchanged unless Source and
            // Dest are the same array.
            if (Locale != IntPtr.Zero && Len > 0) BDE.Unit.DbiAnsiToNative(Locale, Dest, Source, Len, out DataLoss);
            else if (!object.ReferenceEquals(Source, Dest)) Array.Copy(Source, Dest, Len);
        }

        public static void NativeToAnsiBuf(IntPtr Locale, byte[] Source, ref byte[] Dest, int Len)
        {
            LongBool DataLoss;
            if (Locale != IntPtr.Zero && Len > 0) BDE.Unit.DbiNativeToAnsi(Locale, Dest, Source, Len, out DataLoss);
            else if (!object.ReferenceEquals(Source, Dest)) Array.Copy(Source, Dest, Len);
        }

        public static void AnsiToNativeBuf(IntPtr Locale, string Source, ref string Dest, int Len)
        {
            byte[] Src = Elrevia.Delphi.System.Unit.BytesOf(Source), Buf = new byte[Src.Length];
            // Only the first Min(Len, length) bytes are converted; the rest of Buf stays zero. A
            // 10-byte source with Len 4 gives 4 converted bytes followed by 6 zero bytes.
            AnsiToNativeBuf(Locale, Src, ref Buf, System.Math.Min(Len, Src.Length));
            Dest = Elrevia.Delphi.System.Unit.StringOf(Buf);
        }

        public static void NativeToAnsiBuf(IntPtr Locale, string Source, ref string Dest, int Len)
        {
            byte[] Src = Elrevia.Delphi.System.Unit.BytesOf(Source), Buf = new byte[Src.Length];
            NativeToAnsiBuf(Locale, Src, ref Buf, System.Math.Min(Len, Src.Length));
            Dest = Elrevia.Delphi.System.Unit.StringOf(Buf);
        }

        public static void NativeToAnsiBuf(IntPtr Locale, IntPtr Source, IntPtr Dest, int Len)
        {
            LongBool DataLoss;
            if (Locale != IntPtr.Zero && Len > 0) BDE.Unit.DbiNativeToAnsi(Locale, Dest, Source, Len, out DataLoss);
            else if (Source != Dest && Len > 0)
            {
                // Without a locale, the bytes are copied through a managed array, and nothing
                // happens when both pointers are the same or Len is 0.
                byte[] Buf = new byte[Len];
                Marshal.Copy(Source, Buf, 0, Len);
                Marshal.Copy(Buf, 0, Dest, Len);
            }
        }

        /// <summary>Alias and driver parameters as the engine takes them: "NAME:VALUE" joined by ';'.</summary>
        internal static string BuildParameterString(TStrings List)
        {
            StringBuilder Result = new StringBuilder();
            for (int I = 0; I < List.Count; I++)
            {
                if (I > 0) Result.Append(';');
                // Lines "A=1" and "B=2" become "A:1;B:2".
                Result.Append(List.get_Names(I)).Append(':').Append(List.get_Values(List.get_Names(I)));
            }
            return Result.ToString();
        }

        internal static bool IsDesktopDatabase(string DriverName)
        {
            // CompareText matches without regard to case; "STANDARD" counts as desktop along with
            // the four driver names.
            foreach (string Name in new[] { "STANDARD", BDE.Unit.szPARADOX, BDE.Unit.szDBASE, BDE.Unit.szFOXPRO, BDE.Unit.szASCII })
                if (Elrevia.Vcl.SysUtils.Unit.CompareText(DriverName, Name) == 0) return true;
            return false;
        }

        internal static bool IsPathQualified(string Name) =>
            !string.IsNullOrEmpty(Name) && (Name.IndexOf(':') >= 0 || Name.IndexOf('\\') >= 0 || Name.IndexOf('/') >= 0);

        /// <summary>The size a parameter takes in a parameter record buffer.</summary>
        internal static int GetParamSize(TParam Param)
        {
            int Result = Param.GetDataSize();
            // Strings get one extra byte for the zero terminator.
            if (Param.DataType == TFieldType.ftString || Param.DataType == TFieldType.ftFixedChar) Result++;
            return Result;
        }

        /// <summary>
        /// Hands the parameters to a prepared statement: one field descriptor per parameter, its
        /// value in a record buffer, and a 16-bit null indicator after the values (-1: null).
        /// </summary>
        internal static void SetParams(System.ComponentModel.Component Owner, IntPtr StmtHandle, TParams Params)
        {
            int Count = Params.Count;
            FLDDesc[] Descs = new FLDDesc[Count];
            int Offset = 0;
            for (int I = 0; I < Count; I++)
            {
                TParam Param = Params[I];
                Descs[I].__Initialize__();
                Descs[I].iFldNum = (ushort)(I + 1);
                Descs[I].szName = Param.Name;
                Descs[I].iFldType = FldTypeMap[(int)Param.DataType];
                Descs[I].iSubType = FldSubTypeMap[(int)Param.DataType];
                Descs[I].iOffset = (ushort)Offset;
                Descs[I].iLen = (ushort)GetParamSize(Param);
                Descs[I].iUnits1 = (short)Descs[I].iLen;
                Offset += Descs[I].iLen;
            }
            for (int I = 0; I < Count; I++)
            {
                // The null indicators follow all the values, in parameter order. Sizes 4 and 6
                // give value offsets 0 and 4, null offsets 10 and 12, and a 14-byte record.
                Descs[I].iNullOffset = (ushort)Offset;
                Offset += 2;
            }
            // Both buffers come straight from the unmanaged heap and are freed in the finally
            // block, even when an error is raised.
            IntPtr RecBuf = Marshal.AllocHGlobal(System.Math.Max(Offset, 1));
            IntPtr DescBuf = Elrevia.Vcl.WinUtils.Unit.ArrayToNativeBuf(Descs, IntPtr.Zero);
            try
            {
                // The whole record is zeroed, so every non-null parameter's indicator reads 0.
                for (int I = 0; I < Offset; I++) Marshal.WriteByte(RecBuf, I, 0);
                for (int I = 0; I < Count; I++)
                {
                    TParam Param = Params[I];
                    if (Param.IsNull)
                        Marshal.WriteInt16(RecBuf, Descs[I].iNullOffset, -1);
                    else
                    {
                        // A non-null parameter of unknown type raises SUnknownFieldType with its
                        // name before any data is written.
                        if (Param.DataType == TFieldType.ftUnknown)
                            Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SUnknownFieldType"), new object[] { Param.Name }, Owner);
                        Param.GetData(RecBuf + Descs[I].iOffset);
                    }
                }
                Check(BDE.Unit.DbiQSetParams(StmtHandle, (ushort)Count, DescBuf, RecBuf));
            }
            finally
            {
                Marshal.FreeHGlobal(DescBuf);
                Marshal.FreeHGlobal(RecBuf);
            }
        }

        /// <summary>Where a field's data come from, as its Origin ("TABLE.FIELD") names it.</summary>
        internal static bool GetFieldSource(TBDEDataSet DataSet, ref DataSources Sources)
        {
            TField Field = DataSet.FindField(Sources.szSourceFldName);
            // Only an existing data field with a non-empty Origin gives a source.
            if (Field == null || Field.FieldKind != TFieldKind.fkData || string.IsNullOrEmpty(Field.Origin)) return false;
            // The split is at the last dot: "A.B.C" gives table "A.B" and field "C". Without a
            // dot, or with the dot first, the table is empty and the whole Origin is the field.
            int Dot = Field.Origin.LastIndexOf('.');
            Sources.szTblName = Dot > 0 ? Field.Origin.Substring(0, Dot) : "";
            Sources.szOrigFldName = Dot > 0 ? Field.Origin.Substring(Dot + 1) : Field.Origin;
            Sources.szDbName = DataSet is TDBDataSet ? (DataSet as TDBDataSet).DatabaseName : "";
            return true;
        }

        /// <summary>Puts the default cursor back once SQL calls stopped for TimeoutTicks, and kills the timer.</summary>
        internal static void KillCursorTimer(bool Restore)
        {
            // Acts only while a timer is running; resetting the ID makes later calls do nothing.
            if (CursorTimer != null && CursorTimer.TimerID != 0)
            {
                Elrevia.Vcl.Windows.Unit.KillTimer(0, CursorTimer.TimerID);
                CursorTimer.TimerID = 0;
                // The default cursor comes back only if the SQL-wait cursor is still shown, so a
                // cursor set by other code is left alone.
                if (Restore && Elrevia.Vcl.Db.Unit.DBScreen != null && Elrevia.Vcl.Db.Unit.DBScreen.GetCursor() == TDBScreenCursor.dcrSQLWait)
                    Elrevia.Vcl.Db.Unit.DBScreen.SetCursor(TDBScreenCursor.dcrDefault);
            }
        }

        static void TimerCallBack(uint hWnd, uint uMsg, uint idEvent, uint dwTime)
        {
            // The unsigned subtraction gives the elapsed ticks even across a tick-count rollover;
            // the cursor is restored once more than 250 have passed.
            if (Elrevia.Vcl.Windows.Unit.GetTickCount() - TimerStartTick > TimeoutTicks) KillCursorTimer(true);
        }

        /// <summary>The engine detaches from a library: the sessions' handles are gone.</summary>
        static CBRType DetachCallBack(CBType ecbType, int iClientData, IntPtr CbInfo)
        {
            // Returns cbrUSEDEF and does nothing else.
            return CBRType.cbrUSEDEF;
        }
    }
}
