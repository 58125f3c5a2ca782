/*
 * Holds the whole result of a SELECT in memory as a list of rows. Each row keeps its columns as
 * native byte arrays, and the TDataSet machinery reaches them through record buffers keyed by a
 * one-byte native allocation. Opening connects, prepares and runs the select, reads every row,
 * then closes the cursor, so navigation, filtering, locating and bookmarks only walk that list.
 * Posting and deleting either write at once through the insert, modify and delete statements (or
 * the update object), or, with CachedUpdates, only mark the row's status and keep its old values
 * until ApplyUpdates writes them and CommitUpdates or CancelUpdates settles them. Each row carries
 * a stable Id that serves as its bookmark, and FApplyRow hands the row being written to the code
 * that fills the statement parameters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.FMTBcd;
using Elrevia.Vcl.IB;
using Elrevia.Vcl.IBDatabase;
using Elrevia.Vcl.IBSQL;
using Elrevia.Vcl.SysUtils;
using DbUnit = Elrevia.Vcl.Db.Unit;

namespace Elrevia.Vcl.IBCustomDataSet
{
    /// <summary>
    /// Base of the Interbase data sets: a TDataSet whose rows come from a SELECT run by a TIBSQL and
    /// whose changes go back through the insert, modify and delete statements (its own, or those of
    /// its update object). Each record holds its fields in their native form; blobs are read with
    /// the row. With CachedUpdates the changes are kept with their old values until ApplyUpdates.
    /// </summary>
    public abstract partial class TIBCustomDataSet : TDataSet
    {
        /// <summary>A fetched (or inserted) row: each field's native bytes (null for SQL null) and, once changed, its old values.</summary>
        internal sealed class TRow
        {
            /// <summary>
            /// One slot per field definition, at index FieldNo - 1; a null slot stands for SQL
            /// null.
            /// </summary>
            public byte[][] Values;
            /// <summary>
            /// The values before the first change since the rows were fetched or last committed. It
            /// is set on the first cached modify or delete and kept through later edits, so the
            /// statements match the row as it was read.
            /// </summary>
            public byte[][] Old;
            /// <summary>
            /// Cached-update state; rows marked deleted or uninserted stay in FRows but Visible
            /// hides them.
            /// </summary>
            public TCachedUpdateStatus Status;
            /// <summary>
            /// Taken from FNextId and never reused within the data set; this is what a bookmark
            /// stores, so a bookmark still finds its row after rows are inserted or removed around
            /// it.
            /// </summary>
            public int Id;
        }

        /// <summary>What a record buffer holds: a working copy of a row's values.</summary>
        internal sealed class TBuffer
        {
            /// <summary>
            /// The row the buffer shows; null for a new record that has not been posted yet.
            /// </summary>
            public TRow Row;
            /// <summary>
            /// GetRecord gives the buffer a copy of the row's array, so edits stay in the buffer
            /// until InternalPost; Accepted and LocateRecord instead point it at the row's own
            /// array without copying.
            /// </summary>
            public byte[][] Values;
            public TBookmarkFlag Flag;
            /// <summary>
            /// Values of fields that are not data fields with a positive FieldNo (calculated and
            /// similar); cleared each time the buffer is loaded with another row.
            /// </summary>
            public Dictionary<TField, byte[]> Calc = new Dictionary<TField, byte[]>();
        }

        /// <summary>
        /// Holds the database and transaction and raises the connection events the constructor
        /// subscribes to.
        /// </summary>
        internal TIBBase FBase;
        internal TIBDataLink FDataLink;
        /// <summary>
        /// One statement per task, all made by NewSQL; SetDatabase and SetTransaction give all five
        /// the same connection.
        /// </summary>
        internal TIBSQL FQSelect, FQRefresh, FQInsert, FQModify, FQDelete;
        internal TIBDataSetUpdateObject FUpdateObject;
        internal TIBGeneratorField FGeneratorField;
        internal bool FCachedUpdates;
        internal bool FOpen;
        /// <summary>
        /// Every fetched and inserted row in display order, hidden ones included.
        /// </summary>
        internal readonly List<TRow> FRows = new List<TRow>();
        /// <summary>
        /// Maps each native handle from AllocRecordBuffer to the managed state it stands for; the
        /// handle's own byte is never read or written.
        /// </summary>
        internal readonly Dictionary<nint, TBuffer> FBuffers = new Dictionary<nint, TBuffer>();
        /// <summary>
        /// Cursor index into FRows: -1 is before the first row and FRows.Count is after the last,
        /// the positions where GetRecord reports BOF and EOF.
        /// </summary>
        internal int FCurrent = -1;
        /// <summary>
        /// The last Id handed out; it is pre-incremented, so the first row gets 1 and 0 never names
        /// a row, which GetBookmarkData relies on for a buffer without a row.
        /// </summary>
        internal int FNextId;
        /// <summary>
        /// Consulted by ApplyUpdates only when a change raises EDatabaseError.
        /// </summary>
        internal TIBUpdateErrorEvent FOnUpdateError;

        /// <summary>
        /// Creates the five statements and wires the connection events. A disconnect closes an
        /// active data set, while a transaction ending closes it only without cached updates, so
        /// cached rows and their pending changes outlive the transaction.
        /// </summary>
        protected TIBCustomDataSet(Component AOwner) : base(AOwner)
        {
            FBase = new TIBBase(this);
            FDataLink = new TIBDataLink(this);
            FQSelect = NewSQL();
            FQRefresh = NewSQL();
            FQInsert = NewSQL();
            FQModify = NewSQL();
            FQDelete = NewSQL();
            FGeneratorField = new TIBGeneratorField(this);
            FBase.BeforeDatabaseDisconnect = s => { if (Active) Close(); };
            FBase.BeforeTransactionEnd = s => { if (Active && !FCachedUpdates) Close(); };
        }

        /// <summary>
        /// With GoToFirstRecordOnExecute off, ExecQuery does not move to a row, so every reading
        /// loop here calls Next before reading.
        /// </summary>
        TIBSQL NewSQL()
        {
            TIBSQL q = new TIBSQL(this);
            q.GoToFirstRecordOnExecute = false;
            return q;
        }

        public override void Dispose()
        {
            // A second call returns at once. An active data set is closed before base disposal,
            // and FBase is freed after it.
            if (Disposed_) return;
            if (Active) Close();
            base.Dispose();
            FBase.Free();
        }

        // connection

        protected internal virtual void SetDatabase(TIBDatabase Value)
        {
            // The database can change only while closed; each statement follows it so all five run
            // on the same connection.
            CheckInactive();
            FBase.Database = Value;
            foreach (TIBSQL q in Statements()) q.Database = Value;
        }

        /// <summary>
        /// Unlike SetDatabase, this setter makes no inactive check; each statement is given the new
        /// transaction.
        /// </summary>
        protected internal virtual void SetTransaction(TIBTransaction Value)
        {
            FBase.Transaction = Value;
            foreach (TIBSQL q in Statements()) q.Transaction = Value;
        }

        /// <summary>
        /// Fixed order; both connection setters walk it.
        /// </summary>
        IEnumerable<TIBSQL> Statements() => new[] { FQSelect, FQRefresh, FQInsert, FQModify, FQDelete };

        /// <summary>Opens the database and starts the transaction when they are not yet.</summary>
        protected internal void ActivateConnection()
        {
            // Both must be assigned; a database already connected and a transaction already
            // started are left as they are.
            if (FBase.Database == null) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeDatabaseNotAssigned, null);
            if (FBase.Transaction == null) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeTransactionNotAssigned, null);
            if (!FBase.Database.Connected) FBase.Database.Open();
            if (!FBase.Transaction.InTransaction) FBase.Transaction.StartTransaction();
        }

        // opening and closing

        /// <summary>Gives the select its parameters before it runs (the master's fields, for a detail).</summary>
        protected internal virtual void SetParams()
        {
            // Without a master, or with a closed one, parameters keep the values they had.
            // Otherwise each parameter takes the master field of the same name: a parameter
            // CUST_ID gets the master's CUST_ID value, or null when that field is null. Names the
            // master lacks are left untouched.
            TDataSet master = FDataLink.DataSource?.DataSet;
            if (master == null || !master.Active) return;
            for (int i = 0; i < FQSelect.Params.Count; i++)
            {
                TField f = master.FindField(FQSelect.Params[i].Name);
                if (f != null) FQSelect.Params[i].Value = f.IsNull ? null : f.Value;
            }
        }

        /// <summary>
        /// The connection must be open before Prepare. The SQL must be non-empty and, once
        /// prepared, a select. Field definitions and fields are built before BindFields, and the
        /// bookmark is sized for the int row Id. FOpen turns true only after FetchAll has read
        /// every row, so a failing fetch leaves the data set closed.
        /// </summary>
        protected internal override void InternalOpen()
        {
            ActivateConnection();
            if (string.IsNullOrEmpty(FQSelect.SQL.Text.Trim())) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeEmptySQLStatement, null);
            FQSelect.Prepare();
            if (FQSelect.SQLType != TIBSQLTypes.SQLSelect && FQSelect.SQLType != TIBSQLTypes.SQLSelectForUpdate)
                Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeIsASelectStatement, null);
            SetParams();
            InternalInitFieldDefs();
            if (DefaultFields) CreateFields();
            BindFields(true);
            BookmarkSize = sizeof(int);
            FetchAll();
            FOpen = true;
        }

        /// <summary>Runs the select and reads every row into the data set.</summary>
        protected internal void FetchAll()
        {
            // FNextId is not reset here, so Ids keep growing across refetches, and a bookmark
            // taken before a refetch matches no new row.
            FRows.Clear();
            FCurrent = -1;
            // The finally closes the select even when a row fails to read; the rows read before
            // the failure stay in FRows.
            FQSelect.ExecQuery();
            try
            {
                while (FQSelect.Next() != null)
                    FRows.Add(new TRow { Values = ReadRow(FQSelect.Current()), Id = ++FNextId });
            }
            finally
            {
                FQSelect.Close();
            }
        }

        protected internal override void InternalClose()
        {
            // Rows go, but FNextId is kept for the next open.
            FQSelect.Close();
            BindFields(false);
            if (DefaultFields) DestroyFields();
            FRows.Clear();
            FCurrent = -1;
            FOpen = false;
        }

        /// <summary>
        /// Becomes true only at the end of InternalOpen and false in InternalClose.
        /// </summary>
        protected internal override bool IsCursorOpen() => FOpen;

        /// <summary>A field definition for each column of the select; a NOT NULL column is required unless the server fills it.</summary>
        protected internal override void InternalInitFieldDefs()
        {
            // Field definitions may be asked for while closed, so the connection is opened and the
            // select prepared on demand; column descriptions come from the prepared statement's
            // Current().
            if (!FQSelect.Prepared) { ActivateConnection(); FQSelect.Prepare(); }
            FieldDefs.Clear();
            TIBXSQLDA cols = FQSelect.Current();
            for (int i = 0; i < cols.Count; i++)
            {
                TIBXSQLVAR v = cols[i];
                int size = 0;
                TFieldType type = FieldTypeOf(v, ref size);
                // A column the server fills (a default or a computed value) is not required of the user.
                bool required = !v.IsNullable && !(v.Data.RelName != "" && (Database.Has_DEFAULT_VALUE(v.Data.RelName, v.Data.SqlName) || Database.Has_COMPUTED_BLR(v.Data.RelName, v.Data.SqlName)));
                // size stays 0 unless FieldTypeOf sets it, which it does for strings and scaled
                // integers.
                FieldDefs.Add(v.Name, type, size, required);
            }
        }

        /// <summary>The field type (and size) that shows a column of the given SQL type.</summary>
        internal static TFieldType FieldTypeOf(TIBXSQLVAR v, ref int Size)
        {
            // The column's SQL type code and scale choose the field type. Size is written only for
            // strings (their length) and for integer codes with a negative scale, where it becomes
            // the number of decimal places. Codes not listed give ftUnknown.
            short scale = v.Data.SqlScale;
            switch (v.SQLType)
            {
                case 448:
                case 452: Size = v.Data.SqlLen; return TFieldType.ftString;
                // A negative scale turns an integer column into a decimal. Scale -2 gives ftBCD
                // with Size 2, while scale -6 gives ftFMTBcd with Size 6, because ftBCD is kept
                // only down to four places, the precision of Currency.
                case 500: if (scale < 0) { Size = -scale; return scale < -4 ? TFieldType.ftFMTBcd : TFieldType.ftBCD; } return TFieldType.ftSmallint;
                case 496: if (scale < 0) { Size = -scale; return scale < -4 ? TFieldType.ftFMTBcd : TFieldType.ftBCD; } return TFieldType.ftInteger;
                case 580: if (scale < 0) { Size = -scale; return scale < -4 ? TFieldType.ftFMTBcd : TFieldType.ftBCD; } return TFieldType.ftLargeint;
                case 480:
                case 482:
                case 530: return TFieldType.ftFloat;
                case 510: return TFieldType.ftDateTime;
                case 570: return TFieldType.ftDate;
                case 560: return TFieldType.ftTime;
                // Subtype 1 shows as a memo; any other subtype shows as a plain blob.
                case 520: return v.Data.SqlSubtype == 1 ? TFieldType.ftMemo : TFieldType.ftBlob;
                case 590: return TFieldType.ftBoolean;
                default: return TFieldType.ftUnknown;
            }
        }

        /// <summary>
        /// Uses the unit's own class for the field type when its table has one, else the base
        /// class's choice.
        /// </summary>
        protected internal override TField.FieldClass GetFieldClass(TFieldType FieldType) =>
            Unit.DefaultFieldClasses[(int)FieldType] ?? base.GetFieldClass(FieldType);

        // native values

        /// <summary>Each column of the current row in the native form of its field.</summary>
        internal byte[][] ReadRow(TIBXSQLDA Cols)
        {
            // The result has one slot per column. A null column stays null, and so does a column
            // whose type the switch does not list, such as ftUnknown. Each byte form here is what
            // WriteParam and GetFieldData expect for the same field type.
            byte[][] values = new byte[Cols.Count][];
            for (int i = 0; i < Cols.Count; i++)
            {
                TIBXSQLVAR v = Cols[i];
                if (v.IsNull) continue;
                int size = 0;
                switch (FieldTypeOf(v, ref size))
                {
                    case TFieldType.ftString:
                        // A zero byte is appended to the text's bytes, so "AB" is stored as 3
                        // bytes ending in 0; SetFieldData and WriteParam both look for that
                        // terminator.
                        byte[] text = Elrevia.Delphi.System.Unit.BytesOf(v.AsString);
                        values[i] = new byte[text.Length + 1];
                        Array.Copy(text, values[i], text.Length);
                        break;
                    case TFieldType.ftSmallint: values[i] = BitConverter.GetBytes((short)v.AsInteger); break;
                    case TFieldType.ftInteger: values[i] = BitConverter.GetBytes(v.AsInteger); break;
                    case TFieldType.ftLargeint: values[i] = BitConverter.GetBytes(v.AsInt64); break;
                    // ftBCD is stored as the 64-bit integer that ToOACurrency gives; WriteParam
                    // turns it back with FromOACurrency.
                    case TFieldType.ftBCD: values[i] = BitConverter.GetBytes(v.AsCurrency.ToOACurrency()); break;
                    case TFieldType.ftFMTBcd: values[i] = TBcd.ToBytes(v.AsBcd); break;
                    case TFieldType.ftFloat: values[i] = BitConverter.GetBytes(v.AsDouble); break;
                    // Booleans are two bytes, -1 for true and 0 for false.
                    case TFieldType.ftBoolean: values[i] = BitConverter.GetBytes((short)(v.AsBoolean ? -1 : 0)); break;
                    // A date keeps only the day count of its time stamp, and a time (next line)
                    // only the milliseconds part.
                    case TFieldType.ftDate: values[i] = BitConverter.GetBytes(Elrevia.Vcl.SysUtils.Unit.DateTimeToTimeStamp(v.AsDateTime).Date); break;
                    case TFieldType.ftTime: values[i] = BitConverter.GetBytes(Elrevia.Vcl.SysUtils.Unit.DateTimeToTimeStamp(v.AsDateTime).Time); break;
                    // A date-time is stored as its time stamp's total milliseconds, as a double.
                    case TFieldType.ftDateTime: values[i] = BitConverter.GetBytes((double)Elrevia.Vcl.SysUtils.Unit.TimeStampToMSecs(Elrevia.Vcl.SysUtils.Unit.DateTimeToTimeStamp(v.AsDateTime))); break;
                    case TFieldType.ftMemo:
                    case TFieldType.ftBlob:
                        // The column's content is written to a stream, and the stream's memory
                        // becomes the slot.
                        TMemoryStream blob = new TMemoryStream();
                        v.SaveToStream(blob);
                        values[i] = blob.Memory;
                        blob.Free();
                        break;
                }
            }
            return values;
        }

        /// <summary>Sets a statement parameter from a field's native bytes (null for SQL null).</summary>
        internal static void WriteParam(TIBXSQLVAR Param, TField Field, byte[] Value)
        {
            // The reverse of ReadRow, chosen by the field's DataType rather than the column's SQL
            // type; a null Value makes a null parameter whatever the type.
            if (Value == null) { Param.IsNull = true; return; }
            switch (Field.DataType)
            {
                case TFieldType.ftString:
                    // The text ends at the first zero byte, or at the end of the array when there
                    // is none.
                    int len = Array.IndexOf(Value, (byte)0);
                    Param.AsString = Elrevia.Delphi.System.Unit.AnsiEncoding.GetString(Value, 0, len < 0 ? Value.Length : len);
                    break;
                case TFieldType.ftSmallint: Param.AsShort = BitConverter.ToInt16(Value, 0); break;
                case TFieldType.ftInteger: Param.AsInteger = BitConverter.ToInt32(Value, 0); break;
                case TFieldType.ftLargeint: Param.AsInt64 = BitConverter.ToInt64(Value, 0); break;
                case TFieldType.ftBCD: Param.AsCurrency = Currency.FromOACurrency(BitConverter.ToInt64(Value, 0)); break;
                case TFieldType.ftFMTBcd: Param.AsBcd = TBcd.FromBytes(Value); break;
                case TFieldType.ftFloat: Param.AsDouble = BitConverter.ToDouble(Value, 0); break;
                // Any nonzero value is true.
                case TFieldType.ftBoolean: Param.AsBoolean = BitConverter.ToInt16(Value, 0) != 0; break;
                case TFieldType.ftDate:
                    Param.AsDate = Elrevia.Vcl.SysUtils.Unit.TimeStampToDateTime(new TTimeStamp { Date = BitConverter.ToInt32(Value, 0) });
                    break;
                case TFieldType.ftTime:
                    // Only the time part comes from Value; the day number is a fixed constant.
                    Param.AsTime = Elrevia.Vcl.SysUtils.Unit.TimeStampToDateTime(new TTimeStamp { Date = 693594, Time = BitConverter.ToInt32(Value, 0) });
                    break;
                case TFieldType.ftDateTime:
                    Param.AsDateTime = Elrevia.Vcl.SysUtils.Unit.TimeStampToDateTime(Elrevia.Vcl.SysUtils.Unit.MSecsToTimeStamp(BitConverter.ToDouble(Value, 0)));
                    break;
                case TFieldType.ftMemo:
                    // A memo's bytes are turned into the parameter's string with StringOf.
                    Param.AsString = Elrevia.Delphi.System.Unit.StringOf(Value);
                    break;
                default:
                    // ftBlob and any type not listed are loaded into the parameter through a
                    // stream.
                    TMemoryStream blob = new TMemoryStream();
                    blob.Write(Value, Value.Length);
                    Param.LoadFromStream(blob);
                    blob.Free();
                    break;
            }
        }

        /// <summary>
        /// Gives each parameter of Qry the value of the field it names in Row, or for a name
        /// "OLD_field", the field's value before the change.
        /// </summary>
        protected internal void SetInternalSQLParams(TIBSQL Qry, byte[][] Values, byte[][] Old)
        {
            // Values are always indexed by FieldNo - 1. Parameters that name no field, or a field
            // with FieldNo 0 or below, keep their previous value.
            for (int i = 0; i < Qry.Params.Count; i++)
            {
                TIBXSQLVAR p = Qry.Params[i];
                string name = p.Name;
                // For OLD_ID, the value comes from field ID's old values.
                bool old = name.StartsWith("OLD_", StringComparison.OrdinalIgnoreCase);
                TField f = FindField(old ? name.Substring(4) : name);
                // When no field matches the part after OLD_, a field whose whole name is OLD_...
                // is tried and read from the current values.
                if (f == null && old) { f = FindField(name); old = false; }
                if (f == null || f.FieldNo <= 0) continue;
                // Old is null for inserts, so OLD_ parameters then take the new values.
                byte[][] source = old && Old != null ? Old : Values;
                WriteParam(p, f, source[f.FieldNo - 1]);
            }
        }

        // record buffers

        protected internal override nint AllocRecordBuffer()
        {
            // The one-byte allocation only provides a unique handle for FBuffers; all record data
            // lives in the TBuffer it maps to.
            nint buffer = Marshal.AllocHGlobal(1);
            FBuffers[buffer] = new TBuffer { Values = new byte[FieldDefs.Count][] };
            return buffer;
        }

        protected internal override void FreeRecordBuffer(ref nint Buffer)
        {
            // The entry is removed before the memory is freed, so a later allocation at the same
            // address starts with a fresh TBuffer.
            FBuffers.Remove(Buffer);
            Marshal.FreeHGlobal(Buffer);
            Buffer = IntPtr.Zero;
        }

        /// <summary>
        /// Clone is shallow: the outer array is new while the byte arrays are shared. Every change
        /// in this class replaces a slot and never writes into a shared array.
        /// </summary>
        static byte[][] Copy(byte[][] Values) => (byte[][])Values.Clone();

        /// <summary>
        /// Rows deleted under cached updates, or inserted then deleted, are hidden before the
        /// filter is asked.
        /// </summary>
        internal bool Visible(TRow Row) => Row.Status != TCachedUpdateStatus.cusDeleted && Row.Status != TCachedUpdateStatus.cusUninserted && Accepted(Row);

        /// <summary>False for a row that OnFilterRecord refuses while Filtered; the handler reads the row through the scratch buffer.</summary>
        bool Accepted(TRow Row)
        {
            // Without Filtered or a handler, every row passes.
            TFilterRecordEvent handler = get_OnFilterRecord();
            if (!Filtered || handler == null) return true;
            // The scratch buffer is loaded with the row, and dsFilter makes CurrentBuffer return
            // it, so the handler's field reads see this row. The state is restored even when the
            // handler throws.
            TBuffer b = FBuffers[TempBuffer()];
            b.Row = Row;
            b.Values = Row.Values;
            b.Calc.Clear();
            bool accept = true;
            TDataSetState state = SetTempState(TDataSetState.dsFilter);
            try { handler(this, ref accept); }
            finally { RestoreState(state); }
            return accept;
        }

        protected internal override void SetFiltered(bool Value)
        {
            // Moves to the first row after the filter changes, so the buffers reflect the new set
            // of visible rows.
            base.SetFiltered(Value);
            if (Active) First();
        }

        protected internal override TGetResult GetRecord(IntPtr Buffer, TGetMode GetMode, bool DoCheck)
        {
            // gmNext and gmPrior step from FCurrent over hidden rows, while gmCurrent stays put.
            // For example, with FCurrent 1 and row 2 deleted, gmNext lands on row 3. Stepping past
            // either end parks the cursor at -1 or Count and reports BOF or EOF.
            int next = FCurrent;
            if (GetMode == TGetMode.gmNext) do next++; while (next < FRows.Count && !Visible(FRows[next]));
            else if (GetMode == TGetMode.gmPrior) do next--; while (next >= 0 && !Visible(FRows[next]));
            if (next < 0) { FCurrent = -1; return TGetResult.grBOF; }
            if (next >= FRows.Count) { FCurrent = FRows.Count; return TGetResult.grEOF; }
            FCurrent = next;
            TBuffer b = FBuffers[Buffer];
            b.Row = FRows[FCurrent];
            // The buffer works on a copy of the row's values, so edits reach the row only in
            // InternalPost.
            b.Values = Copy(b.Row.Values);
            b.Flag = TBookmarkFlag.bfCurrent;
            // Calculated values from the previous row are dropped before GetCalcFields fills them
            // again.
            b.Calc.Clear();
            GetCalcFields(Buffer);
            return TGetResult.grOK;
        }

        /// <summary>
        /// The record size is the same int size as the bookmark.
        /// </summary>
        protected internal override ushort GetRecordSize() => (ushort)sizeof(int);
        /// <summary>
        /// Row stays null for a new record until InternalPost links the posted row; all value slots
        /// start null.
        /// </summary>
        protected internal override void InternalInitRecord(nint Buffer)
        {
            TBuffer b = FBuffers[Buffer];
            b.Row = null;
            b.Values = new byte[FieldDefs.Count][];
            b.Calc.Clear();
        }
        protected internal override TBookmarkFlag GetBookmarkFlag(nint Buffer) => FBuffers[Buffer].Flag;
        protected internal override void SetBookmarkFlag(nint Buffer, TBookmarkFlag Value) => FBuffers[Buffer].Flag = Value;
        /// <summary>
        /// Writes the row's Id into the bookmark, or 0 for a buffer without a row, an Id no row
        /// has.
        /// </summary>
        protected internal override void GetBookmarkData(nint Buffer, ref nint Bookmark) => Marshal.WriteInt32(Bookmark, FBuffers[Buffer].Row?.Id ?? 0);
        /// <summary>
        /// Nothing is stored here: GetBookmarkData reads the bookmark back from the buffer's row
        /// Id.
        /// </summary>
        protected internal override void SetBookmarkData(nint Buffer, nint Bookmark) { }
        /// <summary>
        /// Parks the cursor before the first row, so the next gmNext lands on the first visible
        /// row; InternalLast parks it after the last row for gmPrior.
        /// </summary>
        protected internal override void InternalFirst() => FCurrent = -1;
        protected internal override void InternalLast() => FCurrent = FRows.Count;
        protected internal override void InternalGotoBookmark(nint Bookmark)
        {
            // An Id that no longer exists leaves the cursor where it was; visibility is not
            // checked here.
            int id = Marshal.ReadInt32(Bookmark);
            int i = FRows.FindIndex(r => r.Id == id);
            if (i >= 0) FCurrent = i;
        }
        protected internal override void InternalSetToRecord(nint Buffer)
        {
            // Found by reference; a buffer whose row has been removed from FRows leaves the cursor
            // unchanged.
            TRow row = FBuffers[Buffer].Row;
            int i = row == null ? -1 : FRows.IndexOf(row);
            if (i >= 0) FCurrent = i;
        }
        /// <summary>
        /// A bookmark counts as valid only while its row exists and is visible.
        /// </summary>
        public override bool BookmarkValid(nint Bookmark) => Bookmark != IntPtr.Zero && FRows.Exists(r => r.Id == Marshal.ReadInt32(Bookmark) && Visible(r));
        public override int CompareBookmarks(nint Bookmark1, nint Bookmark2)
        {
            // A zero pointer sorts first; otherwise bookmarks compare by the list position of
            // their Ids, and an Id that is not found counts as position -1.
            if (Bookmark1 == IntPtr.Zero || Bookmark2 == IntPtr.Zero) return Bookmark1 == Bookmark2 ? 0 : Bookmark1 == IntPtr.Zero ? -1 : 1;
            return FRows.FindIndex(r => r.Id == Marshal.ReadInt32(Bookmark1)).CompareTo(FRows.FindIndex(r => r.Id == Marshal.ReadInt32(Bookmark2)));
        }

        /// <summary>
        /// Counts only visible rows, so with Filtered every row goes through the filter handler on
        /// each call.
        /// </summary>
        protected internal override int GetRecordCount()
        {
            int n = 0;
            foreach (TRow r in FRows) if (Visible(r)) n++;
            return n;
        }

        /// <summary>
        /// Gives the 1-based position among visible rows. With rows A, deleted B and C, C gives 2.
        /// A new record, which has no row, gives -1.
        /// </summary>
        protected internal override int GetRecNo()
        {
            TRow row = FBuffers.TryGetValue(ActiveBuffer(), out TBuffer b) ? b.Row : null;
            if (row == null) return -1;
            int n = 0;
            foreach (TRow r in FRows)
            {
                if (Visible(r)) n++;
                if (r == row) return n;
            }
            return -1;
        }

        /// <summary>
        /// Chooses the buffer by state: CalcBuffer while calculating, the scratch buffer that
        /// Accepted and LocateRecord load while filtering, otherwise the active record.
        /// </summary>
        nint CurrentBuffer() => State == TDataSetState.dsCalcFields ? CalcBuffer : State == TDataSetState.dsFilter ? TempBuffer() : ActiveBuffer();

        /// <summary>
        /// Data fields read their slot at FieldNo - 1, and other fields read Calc. A null slot
        /// returns false, which the field takes as null. A zero Buffer only tests for null;
        /// otherwise the whole array is copied, including a string's terminator.
        /// </summary>
        public override bool GetFieldData(TField Field, nint Buffer)
        {
            if (!FBuffers.TryGetValue(CurrentBuffer(), out TBuffer b)) return false;
            byte[] bytes;
            if (Field.FieldNo > 0 && Field.FieldKind == TFieldKind.fkData) bytes = b.Values[Field.FieldNo - 1];
            else if (!b.Calc.TryGetValue(Field, out bytes)) bytes = null;
            if (bytes == null) return false;
            if (Buffer != IntPtr.Zero) Marshal.Copy(bytes, 0, Buffer, bytes.Length);
            return true;
        }

        /// <summary>A BCD field's native form is its Currency, as the Interbase BCD field reads it: it is passed on unconverted.</summary>
        public override bool GetFieldData(TField Field, nint Buffer, bool NativeFormat) =>
            base.GetFieldData(Field, Buffer, NativeFormat || Field.DataType == TFieldType.ftBCD);

        /// <summary>
        /// As with GetFieldData's NativeFormat overload, a BCD field's bytes pass through
        /// unconverted, matching the Currency form that ReadRow stores.
        /// </summary>
        protected internal override void SetFieldData(TField Field, nint Buffer, bool NativeFormat) =>
            base.SetFieldData(Field, Buffer, NativeFormat || Field.DataType == TFieldType.ftBCD);

        /// <summary>
        /// Writes into the buffer chosen by state, never into the row, so a change reaches FRows
        /// only at InternalPost.
        /// </summary>
        protected internal override void SetFieldData(TField Field, nint Buffer)
        {
            TBuffer b = FBuffers[CurrentBuffer()];
            // Validation and the field-change event are skipped while calculated fields are being
            // filled.
            if (State != TDataSetState.dsCalcFields) Field.Validate(Buffer);
            byte[] bytes = null;
            if (Buffer != IntPtr.Zero)
            {
                int size = Field.DataSize;
                if (Field.DataType == TFieldType.ftString)
                {
                    // For a string, the bytes are counted up to the first zero, capped at
                    // DataSize, plus one for the terminator: "AB" followed by a zero gives 3
                    // bytes. Other types copy DataSize bytes.
                    size = 0;
                    while (size < Field.DataSize && Marshal.ReadByte(Buffer, size) != 0) size++;
                    size++;
                }
                bytes = new byte[size];
                Marshal.Copy(Buffer, bytes, 0, size);
                // The last byte is forced to zero, so every stored string ends with the terminator
                // WriteParam looks for.
                if (Field.DataType == TFieldType.ftString) bytes[size - 1] = 0;
            }
            // A zero Buffer stores null, which reads back as a null field.
            if (Field.FieldNo > 0 && Field.FieldKind == TFieldKind.fkData) b.Values[Field.FieldNo - 1] = bytes;
            else b.Calc[Field] = bytes;
            if (State != TDataSetState.dsCalcFields) DataEvent(TDataEvent.deFieldChange, Field);
        }

        /// <summary>A stream over a blob field's bytes in the current record; written, the record takes its content.</summary>
        public override TStream CreateBlobStream(TField Field, TBlobStreamMode Mode) => new TIBDSBlobStream(this, Field, Mode);

        /// <summary>
        /// Reads the active record's slot, not the state-chosen buffer, and gives null when no
        /// buffer is registered or the field is null.
        /// </summary>
        internal byte[] GetBlobValue(TField Field) => FBuffers.TryGetValue(ActiveBuffer(), out TBuffer b) ? b.Values[Field.FieldNo - 1] : null;

        /// <summary>
        /// Replaces the active record's slot and raises the field-change event, as SetFieldData
        /// does.
        /// </summary>
        internal void SetBlobValue(TField Field, byte[] Value)
        {
            FBuffers[ActiveBuffer()].Values[Field.FieldNo - 1] = Value;
            DataEvent(TDataEvent.deFieldChange, Field);
        }

        // locating

        public override bool Locate(string KeyFields, [Elrevia.Vcl.Variants.Variant] object KeyValues, TLocateOptions Options)
        {
            // BeforeScroll fires even when nothing is found. Only on success are the buffers
            // rebuilt around the FCurrent set by LocateRecord, and AfterScroll fired.
            DoBeforeScroll();
            bool Result = LocateRecord(KeyFields, KeyValues, Options, true);
            if (Result)
            {
                Resync(TResyncMode.rmExact | TResyncMode.rmCenter);
                DoAfterScroll();
            }
            return Result;
        }

        /// <summary>The result fields of the first record whose key fields hold KeyValues, without moving the cursor; Null when none does.</summary>
        [return: Elrevia.Vcl.Variants.Variant]
        public override object Lookup(string KeyFields, [Elrevia.Vcl.Variants.Variant] object KeyValues, string ResultFields)
        {
            // Null unless a row matches. The found row is still in the scratch buffer, and its
            // calculated fields are computed there before the result fields are read. The cursor
            // does not move, and the state goes back to dsBrowse even on failure.
            object Result = Elrevia.Vcl.Variants.Unit.Null();
            if (LocateRecord(KeyFields, KeyValues, default(TLocateOptions), false))
            {
                SetTempState(TDataSetState.dsCalcFields);
                try
                {
                    CalculateFields(TempBuffer());
                    Result = get_FieldValues(ResultFields);
                }
                finally
                {
                    RestoreState(TDataSetState.dsBrowse);
                }
            }
            return Result;
        }

        /// <summary>
        /// Scans the rows for the first whose key fields hold KeyValues (strings without case or as a prefix, as
        /// Options ask; two nulls match), reading each in the scratch buffer, where the found row stays; with
        /// SyncCursor it becomes the current row.
        /// </summary>
        protected internal bool LocateRecord(string KeyFields, object KeyValues, TLocateOptions Options, bool SyncCursor)
        {
            // CheckBrowseMode runs first, before any row is scanned.
            CheckBrowseMode();
            Elrevia.Vcl.Contnrs.TObjectList fields = new Elrevia.Vcl.Contnrs.TObjectList(false);
            TBuffer b = FBuffers[TempBuffer()];
            // dsFilter makes field reads go to the scratch buffer loaded with each row in turn.
            SetTempState(TDataSetState.dsFilter);
            try
            {
                GetFieldList(fields, KeyFields);
                for (int i = 0; i < FRows.Count; i++)
                {
                    // Hidden rows are never matched.
                    if (!Visible(FRows[i])) continue;
                    b.Row = FRows[i];
                    b.Values = FRows[i].Values;
                    b.Calc.Clear();
                    bool match = true;
                    // With an array of keys, element f is compared with the f-th key field; a
                    // single value is compared with every key field. The check stops at the first
                    // field that fails.
                    for (int f = 0; f < fields.Count && match; f++)
                        match = Matches((TField)fields.get_Items(f), Elrevia.Vcl.Variants.Unit.VarIsArray(KeyValues) ? Elrevia.Vcl.Variants.VariantHelper.get_Items(KeyValues, new int[] { f }) : KeyValues, Options);
                    if (!match) continue;
                    // Only when SyncCursor is set does the found row become the current one; in
                    // either case the finally restores dsBrowse and frees the list.
                    if (SyncCursor) FCurrent = i;
                    return true;
                }
                return false;
            }
            finally
            {
                RestoreState(TDataSetState.dsBrowse);
                fields.Free();
            }
        }

        /// <summary>
        /// A null matches only a null, where a key counts as null when it is a C# null or a variant
        /// Null.
        /// </summary>
        static bool Matches(TField Field, object Key, TLocateOptions Options)
        {
            bool keyNull = Key == null || Elrevia.Vcl.Variants.Unit.VarIsNull(Key);
            if (Field.IsNull || keyNull) return Field.IsNull && keyNull;
            string text = Field.AsString, wanted = Elrevia.Vcl.Variants.Unit.VarToStr(Key);
            // A non-string field matches by value or by text, so an integer field holding 5
            // matches the key "5".
            if (Field.DataType != TFieldType.ftString) return Equals(Field.Value, Key) || text == wanted;
            StringComparison comparison = (Options & TLocateOptions.loCaseInsensitive) != 0 ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            // Options apply to string fields only; with loPartialKey, the key "Sm" matches
            // "Smith".
            return (Options & TLocateOptions.loPartialKey) != 0 ? text.StartsWith(wanted, comparison) : string.Equals(text, wanted, comparison);
        }

        // changes

        protected internal override void InternalEdit()
        {
            // Editing is refused only when there is no update object, no modify SQL and no cached
            // updates. Under cached updates, a missing statement is reported by ExecUpdateSQL when
            // ApplyUpdates writes the change. InternalInsert below applies the same rule to
            // inserts.
            if (FUpdateObject == null && string.IsNullOrEmpty(FQModify.SQL.Text.Trim()) && !FCachedUpdates)
                Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeCannotUpdate, null);
        }

        protected internal override void InternalInsert()
        {
            if (FUpdateObject == null && string.IsNullOrEmpty(FQInsert.SQL.Text.Trim()) && !FCachedUpdates)
                Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeCannotInsert, null);
        }

        protected internal override void DoOnNewRecord()
        {
            // The generator fills the field before base.DoOnNewRecord, so its value is already in
            // place when that runs.
            if (FGeneratorField.IsConfigured() && FGeneratorField.ApplyEvent == TIBGeneratorApplyEvent.gamOnNewRecord)
                ApplyGenerator();
            base.DoOnNewRecord();
        }

        /// <summary>Fills the generator's field with the generator's next value.</summary>
        protected internal void ApplyGenerator()
        {
            // Uses a separate statement on the data set's database and transaction, freed even
            // when the query fails.
            TField f = FieldByName(FGeneratorField.Field);
            TIBSQL q = new TIBSQL(null) { Database = Database, Transaction = Transaction };
            try
            {
                // The generator name is quoted for the database's dialect and advanced by
                // IncrementBy; the first column of the single result row is the new value.
                q.SQL.Text = "SELECT GEN_ID(" + Elrevia.Vcl.IBUtils.Unit.QuoteIdentifier(Database.SQLDialect, FGeneratorField.Generator) + ", " + FGeneratorField.IncrementBy + ") FROM RDB$DATABASE";
                q.ExecQuery();
                f.Value = q.get_Fields(0).AsInt64;
                q.Close();
            }
            finally
            {
                q.Free();
            }
        }

        protected internal override void InternalPost()
        {
            // the generator fills a null key before the required fields are checked
            if (State == TDataSetState.dsInsert && FGeneratorField.IsConfigured() && FGeneratorField.ApplyEvent == TIBGeneratorApplyEvent.gamOnPost && FieldByName(FGeneratorField.Field).IsNull)
                ApplyGenerator();
            // Runs the base checks before anything is written or added to FRows.
            base.InternalPost();
            TBuffer b = FBuffers[ActiveBuffer()];
            if (State == TDataSetState.dsInsert)
            {
                // The posted values are copied, so the new row and the buffer do not share an
                // outer array.
                TRow row = new TRow { Values = Copy(b.Values), Id = ++FNextId, Status = TCachedUpdateStatus.cusInserted };
                // Without cached updates, the row is written before it joins FRows, so a failing
                // insert throws and leaves the list unchanged.
                if (!FCachedUpdates) ApplyRow(TUpdateKind.ukInsert, row);
                // The new row goes at the cursor's position, pushing the row there down: with
                // FCurrent 2 it takes index 2 and the old row 2 moves to 3. It is appended when
                // the buffer was at EOF or the cursor is before the first row.
                int at = b.Flag == TBookmarkFlag.bfEOF || FCurrent < 0 ? FRows.Count : System.Math.Min(FCurrent, FRows.Count);
                FRows.Insert(at, row);
                FCurrent = at;
                b.Row = row;
                // A row already written counts as unmodified.
                if (!FCachedUpdates) row.Status = TCachedUpdateStatus.cusUnmodified;
            }
            else
            {
                TRow row = b.Row;
                // A row edited twice before ApplyUpdates keeps the old values from its first edit.
                byte[][] old = row.Old ?? Copy(row.Values);
                if (!FCachedUpdates)
                {
                    // The change is written from a temporary row, and the real row takes the new
                    // values only after ApplyRow succeeds.
                    TRow changed = new TRow { Values = Copy(b.Values), Old = old };
                    ApplyRow(TUpdateKind.ukModify, changed);
                    row.Values = changed.Values;
                }
                else
                {
                    // A cached row that was inserted stays cusInserted, so ApplyUpdates inserts
                    // its final values; only an unmodified row records Old and becomes
                    // cusModified.
                    if (row.Status == TCachedUpdateStatus.cusUnmodified)
                    {
                        row.Old = old;
                        row.Status = TCachedUpdateStatus.cusModified;
                    }
                    row.Values = Copy(b.Values);
                }
            }
        }

        protected internal override void InternalDelete()
        {
            TRow row = FBuffers[ActiveBuffer()].Row;
            // A record without a row has nothing to delete.
            if (row == null) return;
            // Without cached updates, the delete is written first and the row removed only after
            // it succeeds. A cached insert becomes uninserted, since it was never written, while
            // any other cached row keeps its old values and is marked deleted; Visible hides both.
            if (!FCachedUpdates)
            {
                ApplyRow(TUpdateKind.ukDelete, row);
                FRows.Remove(row);
            }
            else if (row.Status == TCachedUpdateStatus.cusInserted) row.Status = TCachedUpdateStatus.cusUninserted;
            else
            {
                if (row.Old == null) row.Old = Copy(row.Values);
                row.Status = TCachedUpdateStatus.cusDeleted;
            }
        }

        /// <summary>
        /// Nothing to undo here: edits were made on the buffer's copy of the values, and rows
        /// change only in InternalPost.
        /// </summary>
        protected internal override void InternalCancel() { }

        protected internal override void InternalHandleException() { }

        /// <summary>The statement that writes a change of this kind: the update object's, else the data set's own.</summary>
        protected internal virtual TIBSQL GetUpdateSQL(TUpdateKind UpdateKind)
        {
            // Picks the data set's own statement by kind; any kind other than insert and delete
            // gets FQModify.
            switch (UpdateKind)
            {
                case TUpdateKind.ukInsert: return FQInsert;
                case TUpdateKind.ukDelete: return FQDelete;
                default: return FQModify;
            }
        }

        /// <summary>
        /// The row being written, set only for the duration of ApplyRow; ExecUpdateSQL reads its
        /// values from here.
        /// </summary>
        internal TRow FApplyRow;

        /// <summary>Writes one change to the database: through the update object, or the data set's statement.</summary>
        internal void ApplyRow(TUpdateKind UpdateKind, TRow Row)
        {
            // The connection is opened before anything runs, and FApplyRow is cleared in the
            // finally even when the write fails.
            ActivateConnection();
            FApplyRow = Row;
            try
            {
                if (FUpdateObject != null) FUpdateObject.Apply(UpdateKind);
                else ExecUpdateSQL(GetUpdateSQL(UpdateKind), UpdateKind);
            }
            finally
            {
                FApplyRow = null;
            }
        }

        /// <summary>Runs Qry with the parameters of the row being written.</summary>
        protected internal void ExecUpdateSQL(TIBSQL Qry, TUpdateKind UpdateKind)
        {
            // An empty statement raises the error of its kind before anything is prepared.
            if (string.IsNullOrEmpty(Qry.SQL.Text.Trim()))
                Elrevia.Vcl.IB.Unit.IBError(UpdateKind == TUpdateKind.ukInsert ? TIBClientError.ibxeCannotInsert : UpdateKind == TUpdateKind.ukDelete ? TIBClientError.ibxeCannotDelete : TIBClientError.ibxeCannotUpdate, null);
            // The statement is always given the data set's current database and transaction before
            // it is prepared.
            Qry.Database = Database;
            Qry.Transaction = Transaction;
            if (!Qry.Prepared) Qry.Prepare();
            TRow row = FApplyRow;
            // An insert passes no old values, so its OLD_ parameters take the new ones. Modify and
            // delete use Old, or the current values when the row has none, as for a delete without
            // cached updates.
            SetInternalSQLParams(Qry, row.Values, UpdateKind == TUpdateKind.ukInsert ? null : row.Old ?? row.Values);
            Qry.ExecQuery();
            // A modify or delete that affects no row raises an error; procedure calls and inserts
            // are exempt.
            if (Qry.SQLType != TIBSQLTypes.SQLExecProcedure && Qry.RowsAffected == 0 && UpdateKind != TUpdateKind.ukInsert)
                Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeNoRecordsAffected, null);
        }

        /// <summary>
        /// Writes every cached change to the database; the changes stay cached until CommitUpdates.
        /// A change that fails goes to OnUpdateError, which may skip it, retry it or stop here.
        /// </summary>
        public void ApplyUpdates()
        {
            // Usable only with cached updates; an edit in progress is posted first, so it is
            // written too.
            if (!FCachedUpdates) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeNotCachedUpdates, null);
            if (State == TDataSetState.dsEdit || State == TDataSetState.dsInsert) Post();
            // Loops over a snapshot, in list order, so the error handler may change FRows without
            // disturbing the loop.
            foreach (TRow row in FRows.ToArray())
            {
                TUpdateKind kind;
                switch (row.Status)
                {
                    case TCachedUpdateStatus.cusInserted: kind = TUpdateKind.ukInsert; break;
                    case TCachedUpdateStatus.cusModified: kind = TUpdateKind.ukModify; break;
                    case TCachedUpdateStatus.cusDeleted: kind = TUpdateKind.ukDelete; break;
                    // Unmodified and uninserted rows have nothing to write.
                    default: continue;
                }
                // Only EDatabaseError reaches the handler, and only when one is set; any other
                // error, or any error without a handler, propagates. Statuses are not changed
                // here, so rows already written stay cached until CommitUpdates.
                for (bool retry = true; retry;)
                {
                    retry = false;
                    try
                    {
                        ApplyRow(kind, row);
                    }
                    catch (EDatabaseError e) when (FOnUpdateError != null)
                    {
                        TIBUpdateAction action = TIBUpdateAction.uaFail;
                        FOnUpdateError(this, e, kind, ref action);
                        // uaFail rethrows the original error, and uaAbort stops with the remaining
                        // rows unwritten.
                        if (action == TIBUpdateAction.uaFail) throw;
                        if (action == TIBUpdateAction.uaAbort) return;
                        // uaRetry runs the same row again; any other action skips to the next row.
                        retry = action == TIBUpdateAction.uaRetry;
                    }
                }
            }
        }

        /// <summary>Forgets the cached changes as applied: they become the rows' values.</summary>
        public void CommitUpdates()
        {
            // Hidden rows are dropped for good, and the rest become unmodified with no old values.
            // This is not restricted to cached updates.
            FRows.RemoveAll(r => r.Status == TCachedUpdateStatus.cusDeleted || r.Status == TCachedUpdateStatus.cusUninserted);
            foreach (TRow r in FRows)
            {
                r.Status = TCachedUpdateStatus.cusUnmodified;
                r.Old = null;
            }
            // Rebuilds the buffers from the rows as they now stand.
            Resync(0);
        }

        /// <summary>Drops the cached changes: rows get their old values back, inserted rows go.</summary>
        public void CancelUpdates()
        {
            // An edit in progress is cancelled first, so it is dropped too.
            if (State == TDataSetState.dsEdit || State == TDataSetState.dsInsert) Cancel();
            // Cached inserts go, including those deleted again.
            FRows.RemoveAll(r => r.Status == TCachedUpdateStatus.cusInserted || r.Status == TCachedUpdateStatus.cusUninserted);
            foreach (TRow r in FRows)
            {
                // Modified and deleted rows get back the values they had before their first
                // change.
                if (r.Old != null) r.Values = r.Old;
                r.Old = null;
                r.Status = TCachedUpdateStatus.cusUnmodified;
            }
            // The cursor is clamped to the shortened list, then moved to the first visible row
            // when active.
            FCurrent = System.Math.Min(FCurrent, FRows.Count);
            if (Active) { First(); Resync(0); }
        }

        /// <summary>
        /// True while any row is not unmodified, including rows inserted and then deleted.
        /// </summary>
        public bool UpdatesPending => FRows.Exists(r => r.Status != TCachedUpdateStatus.cusUnmodified);

        /// <summary>
        /// Reads the active record's row; a new record, or a row inserted then deleted, reports
        /// unmodified.
        /// </summary>
        public override TUpdateStatus UpdateStatus()
        {
            TRow row = FBuffers.TryGetValue(ActiveBuffer(), out TBuffer b) ? b.Row : null;
            if (row == null) return TUpdateStatus.usUnmodified;
            switch (row.Status)
            {
                case TCachedUpdateStatus.cusModified: return TUpdateStatus.usModified;
                case TCachedUpdateStatus.cusInserted: return TUpdateStatus.usInserted;
                case TCachedUpdateStatus.cusDeleted: return TUpdateStatus.usDeleted;
                default: return TUpdateStatus.usUnmodified;
            }
        }

        /// <summary>The current record read again through RefreshSQL (the update object's, when the data set has none); without one, every row is read again.</summary>
        protected internal override void InternalRefresh()
        {
            // When the data set has no refresh SQL, the update object's RefreshSQL is copied into
            // FQRefresh and stays there for later refreshes.
            TRow row = FBuffers.TryGetValue(ActiveBuffer(), out TBuffer b) ? b.Row : null;
            if (row != null && FUpdateObject != null && string.IsNullOrEmpty(FQRefresh.SQL.Text.Trim()))
                FQRefresh.SQL.Assign(FUpdateObject.RefreshSQL);
            if (row != null && !string.IsNullOrEmpty(FQRefresh.SQL.Text.Trim()))
            {
                ActivateConnection();
                if (!FQRefresh.Prepared) FQRefresh.Prepare();
                // Both plain and OLD_ parameters take the current row values.
                SetInternalSQLParams(FQRefresh, row.Values, row.Values);
                FQRefresh.ExecQuery();
                try
                {
                    // Only result columns named like a field overwrite that field's slot in the
                    // row. When no row comes back, the row is left unchanged; a cached row's Old
                    // is never touched here.
                    if (FQRefresh.Next() != null)
                    {
                        byte[][] fresh = ReadRow(FQRefresh.Current());
                        for (int i = 0; i < FQRefresh.Current().Count; i++)
                        {
                            TField f = FindField(FQRefresh.Current()[i].Name);
                            if (f != null && f.FieldNo > 0) row.Values[f.FieldNo - 1] = fresh[i];
                        }
                    }
                }
                finally
                {
                    FQRefresh.Close();
                }
            }
            else
            {
                int id = row?.Id ?? 0;
                // Without a row or refresh SQL, every row is read again with fresh master
                // parameters. FetchAll clears the list, so cached changes and hidden rows are
                // dropped and the cursor returns before the first row.
                SetParams();
                FetchAll();
            }
        }

        /// <summary>
        /// Posts or raises on a pending edit, then reopens so the select runs again with the
        /// master's new values; InternalClose drops the rows, cached changes included.
        /// </summary>
        protected internal virtual void ReopenOnMasterChange()
        {
            CheckBrowseMode();
            Close();
            Open();
        }

        /// <summary>
        /// Null when there is no data link or the link has no source.
        /// </summary>
        protected internal override TDataSource GetDataSource() => FDataLink?.DataSource;

        protected internal void SetDataSource(TDataSource Value)
        {
            // A data source whose data set is this one is refused before the link changes.
            if (Value != null && Value.DataSet == this) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeCircularReference, null);
            FDataLink.DataSource = Value;
        }

        protected internal void SetUpdateObject(TIBDataSetUpdateObject Value)
        {
            // Setting the same object does nothing. The old object is detached only if it still
            // points here, and the new one is attached only if it does not already.
            if (FUpdateObject == Value) return;
            TIBDataSetUpdateObject old = FUpdateObject;
            FUpdateObject = Value;
            if (old != null && old.DataSet == this) old.DataSet = null;
            if (Value != null && Value.DataSet != this) Value.DataSet = this;
        }

        protected internal void SetCachedUpdates(bool Value)
        {
            // Turning cached updates off while open with pending changes cancels those changes
            // rather than writing them.
            if (Value == FCachedUpdates) return;
            if (!Value && Active && UpdatesPending) CancelUpdates();
            FCachedUpdates = Value;
        }

        [Browsable(false)] public TIBDataLink MasterLink { get => FDataLink; set => FDataLink = value; }
        public TIBDatabase Database { get => FBase.Database; set => SetDatabase(value); }
        public TIBTransaction Transaction { get => FBase.Transaction; set => SetTransaction(value); }
        public bool CachedUpdates { get => FCachedUpdates; set => SetCachedUpdates(value); }
        public TIBDataSetUpdateObject UpdateObject { get => FUpdateObject; set => SetUpdateObject(value); }
        /// <summary>
        /// The setter copies settings into the instance made by the constructor instead of
        /// replacing it.
        /// </summary>
        public TIBGeneratorField GeneratorField { get => FGeneratorField; set => FGeneratorField.Assign(value); }
        public TIBUpdateErrorEvent OnUpdateError { get => FOnUpdateError; set => FOnUpdateError = value; }

        static TIBCustomDataSet()
        {
            // Runs Unit's static constructor before this class is used, so Unit's static state,
            // such as the DefaultFieldClasses table that GetFieldClass reads, is set up first.
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }

    /// <summary>A blob field's content in the current record as a stream; what is written goes back to the record when the stream is freed.</summary>
    public class TIBDSBlobStream : TStream
    {
        /// <summary>
        /// The data set and field whose active-record slot the stream reads and replaces.
        /// </summary>
        readonly TIBCustomDataSet FDataSet;
        readonly TField FField;
        readonly TBlobStreamMode FMode;
        /// <summary>
        /// Working copy of the blob's bytes; the record changes only when the stream is disposed.
        /// </summary>
        readonly System.IO.MemoryStream FStream = new System.IO.MemoryStream();
        /// <summary>
        /// True from the start in write mode, so disposing a write-mode stream that was never
        /// written still clears the field.
        /// </summary>
        bool FModified;

        /// <summary>
        /// Read and read-write modes load the current bytes and rewind to the start; write mode
        /// starts empty.
        /// </summary>
        public TIBDSBlobStream(TIBCustomDataSet ADataSet, TField AField, TBlobStreamMode Mode)
        {
            FDataSet = ADataSet;
            FField = AField;
            FMode = Mode;
            if (Mode != TBlobStreamMode.bmWrite)
            {
                byte[] value = ADataSet.GetBlobValue(AField);
                if (value != null) FStream.Write(value, 0, value.Length);
                FStream.Position = 0;
            }
            else FModified = true;
        }

        /// <summary>
        /// The base stream operations work on this in-memory copy.
        /// </summary>
        protected override System.IO.Stream Inner => FStream;

        /// <summary>
        /// Marks the stream changed before the base write.
        /// </summary>
        public override int Write(byte[] Buffer, int Offset, int Count)
        {
            FModified = true;
            return base.Write(Buffer, Offset, Count);
        }

        public override void Dispose()
        {
            // A read-mode stream never writes back. An empty stream makes the field null, and
            // resetting FModified keeps a second Dispose from writing again.
            if (FModified && FMode != TBlobStreamMode.bmRead)
            {
                FModified = false;
                FDataSet.SetBlobValue(FField, FStream.Length == 0 ? null : FStream.ToArray());
            }
        }
    }
}
