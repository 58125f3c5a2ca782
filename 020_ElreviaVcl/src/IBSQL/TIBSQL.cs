/*
 * Runs one SQL statement through the client library and tracks its state. Prepare rewrites ":name"
 * parameters into positional markers and allocates and prepares the statement. It then reads the
 * statement type and describes the parameters and result columns into two descriptors. ExecQuery
 * executes the statement in a way that depends on that type. For a SELECT, Next fetches rows one
 * at a time into the output descriptor until Eof, and Close ends the cursor. FreeHandle drops the
 * statement, and it is also triggered by SQL edits, database disconnects and disposal.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.IB;
using Elrevia.Vcl.IBDatabase;
using Elrevia.Vcl.IBIntf;
using Elrevia.Vcl.IBSQLMonitor;
using Header = Elrevia.Vcl.IBHeader.Unit;

namespace Elrevia.Vcl.IBSQL
{
    /// <summary>
    /// One SQL statement on the client library: prepared from SQL (":name" parameters become
    /// positional markers whose names Params keeps), executed in the transaction, and for a
    /// SELECT fetched row by row into the output descriptor that Current returns.
    /// </summary>
    public class TIBSQL : Component
    {
        /// <summary>
        /// Holds the database and transaction links; the constructor wires its disconnect, free and
        /// transaction-end callbacks to this statement.
        /// </summary>
        internal TIBBase FBase;
        internal TStringList FSQL;
        /// <summary>
        /// An unmanaged pointer-sized cell whose address goes to the library calls, which write the
        /// statement handle into it; zero inside the cell means no statement is allocated.
        /// </summary>
        internal IntPtr FHandle;
        internal TIBXSQLDA FSQLParams;
        /// <summary>
        /// The output descriptor, reused for every row: each fetch overwrites the previous row's
        /// values.
        /// </summary>
        internal TIBXSQLDA FSQLRecord;
        /// <summary>
        /// Read from the engine at prepare time; ExecQuery, RowsAffected, Plan and
        /// UniqueRelationName all branch on it.
        /// </summary>
        internal TIBSQLTypes FSQLType;
        internal bool FPrepared;
        internal bool FOpen;
        internal bool FBOF;
        internal bool FEOF;
        /// <summary>
        /// Counts rows fetched since the last execute; Close and ExecQuery reset it to 0.
        /// </summary>
        internal int FRecordCount;
        internal bool FGoToFirstRecordOnExecute = true;
        internal bool FParamCheck = true;
        /// <summary>
        /// The text after PreprocessSQL; this, not FSQL, is what the library prepares.
        /// </summary>
        internal string FProcessedSQL = "";
        /// <summary>
        /// One name per "?" in FProcessedSQL, in order, later handed to FSQLParams.Initialize so
        /// parameters can be looked up by name.
        /// </summary>
        internal List<string> FParamNames = new List<string>();
        internal IGDSLibrary FGDSLibrary;
        internal bool FDisposed;

        public TIBSQL(Component AOwner)
        {
            TComponentHelper.Create(this, AOwner);
            FGDSLibrary = Elrevia.Vcl.IBIntf.Unit.GetGDSLibrary();
            FBase = new TIBBase(this);
            // A disconnect or database free both close the cursor and drop the handle, since the
            // handle belongs to that connection; a transaction end only closes an open cursor.
            FBase.BeforeDatabaseDisconnect = DoBeforeDatabaseDisconnect;
            FBase.OnDatabaseFree = DoBeforeDatabaseDisconnect;
            FBase.BeforeTransactionEnd = BeforeTransactionEnd;
            FSQL = new TStringList();
            // Fires before the text changes and frees a prepared handle, so the next execution
            // prepares the new text.
            FSQL.OnChanging = SQLChanging;
            FSQLParams = new TIBXSQLDA(this);
            FSQLRecord = new TIBXSQLDA(this);
            // Allocates and zeroes the handle cell here; it lives until Dispose frees it.
            FHandle = Marshal.AllocHGlobal(IntPtr.Size);
            Marshal.WriteIntPtr(FHandle, IntPtr.Zero);
            // An owning database or transaction becomes the default link.
            if (AOwner is TIBDatabase db) Database = db;
            else if (AOwner is TIBTransaction tr) Transaction = tr;
        }

        public TIBSQL() : this(null) { }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !FDisposed)
            {
                FDisposed = true;
                // The library is called only while connected; otherwise the handle is simply
                // forgotten.
                if (FHandle != IntPtr.Zero && Marshal.ReadIntPtr(FHandle) != IntPtr.Zero && Database != null && Database.Connected)
                    FreeHandle();
                FBase.Free();
                FSQL.Free();
                FSQLParams.Free();
                FSQLRecord.Free();
                // The cell is freed last, after FreeHandle has read it, and the field is zeroed so
                // the check above fails on any later call.
                Marshal.FreeHGlobal(FHandle);
                FHandle = IntPtr.Zero;
            }
            base.Dispose(disposing);
        }

        public void Free() => Dispose();

        public string Name { get => TComponentHelper.get_Name(this); set => TComponentHelper.SetName(this, value); }

        void DoBeforeDatabaseDisconnect(object Sender)
        {
            if (Marshal.ReadIntPtr(FHandle) != IntPtr.Zero)
            {
                // Closes the cursor before dropping the statement, so an open SELECT is ended
                // first.
                Close();
                FreeHandle();
            }
        }

        void BeforeTransactionEnd(object Sender)
        {
            if (FOpen) Close();
        }

        void SQLChanging(object Sender)
        {
            if (Marshal.ReadIntPtr(FHandle) != IntPtr.Zero) FreeHandle();
        }

        /// <summary>Hands ErrCode to the transaction (or, without one, raises it when asked).</summary>
        public int Call(int ErrCode, bool RaiseError)
        {
            // With a transaction, that transaction decides what happens to the code; without one,
            // only a positive code is raised, and only when RaiseError is set.
            if (FBase.Transaction != null) return FBase.Transaction.Call(ErrCode, RaiseError);
            if (RaiseError && ErrCode > 0) Elrevia.Vcl.IB.Unit.IBDataBaseError();
            return ErrCode;
        }

        public void CheckClosed()
        {
            if (FOpen) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeSQLOpen, null);
        }

        public void CheckOpen()
        {
            if (!FOpen) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeSQLClosed, null);
        }

        public void CheckValidStatement()
        {
            FBase.CheckTransaction();
            if (Marshal.ReadIntPtr(FHandle) == IntPtr.Zero) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeInvalidStatementHandle, null);
        }

        /// <summary>
        /// Replaces each ":name" outside quotes and comments by "?" and records the names in order;
        /// a name may be quoted (":"Name"") to keep its case. A "?" of the text is named by its
        /// position ("?1", "?2" ...), so that it takes a value of its own.
        /// </summary>
        protected internal void PreprocessSQL()
        {
            string text = FSQL.Text;
            StringBuilder sb = new StringBuilder(text.Length);
            FParamNames.Clear();
            // Example: "select * from T where A = :a and B = ?" becomes "... A = ? and B = ?" with
            // names ["A", "?2"].
            int i = 0;
            while (i < text.Length)
            {
                char c = text[i];
                if (c == '\'' || c == '"')
                {
                    // A doubled quote such as 'it''s' works out as two adjacent quoted runs, which
                    // are copied unchanged; an unterminated quote copies the rest of the text.
                    int end = text.IndexOf(c, i + 1);
                    if (end < 0) end = text.Length - 1;
                    sb.Append(text, i, end - i + 1);
                    i = end + 1;
                }
                else if (c == '/' && i + 1 < text.Length && text[i + 1] == '*')
                {
                    int end = text.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    // An unterminated block comment runs to the end of the text.
                    end = end < 0 ? text.Length : end + 2;
                    sb.Append(text, i, end - i);
                    i = end;
                }
                else if (c == '-' && i + 1 < text.Length && text[i + 1] == '-')
                {
                    // Copies up to, but not including, the newline, which the final branch then
                    // copies.
                    int end = text.IndexOf('\n', i);
                    if (end < 0) end = text.Length;
                    sb.Append(text, i, end - i);
                    i = end;
                }
                else if (c == ':' && FParamCheck && i + 1 < text.Length && (char.IsLetter(text[i + 1]) || text[i + 1] == '_' || text[i + 1] == '"'))
                {
                    int start = i + 1, end;
                    string name;
                    if (text[start] == '"')
                    {
                        end = text.IndexOf('"', start + 1);
                        // A quoted name with no closing quote raises a parse error that includes
                        // the text.
                        if (end < 0) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeSQLParseError, new object[] { text });
                        name = text.Substring(start + 1, end - start - 1);
                        // Steps past the closing quote of the name.
                        end++;
                    }
                    else
                    {
                        end = start;
                        while (end < text.Length && (char.IsLetterOrDigit(text[end]) || text[end] == '_' || text[end] == '$')) end++;
                        // Unquoted names are uppercased, so ":abc" and ":ABC" share one parameter,
                        // while a quoted name keeps its case.
                        name = text.Substring(start, end - start).ToUpperInvariant();
                    }
                    FParamNames.Add(name);
                    sb.Append('?');
                    i = end;
                }
                else
                {
                    // The position counts every marker seen so far, named ones included, which is
                    // why "?" after ":a" in the example becomes "?2".
                    if (c == '?') FParamNames.Add("?" + (FParamNames.Count + 1));
                    sb.Append(c);
                    i++;
                }
            }
            FProcessedSQL = sb.ToString();
        }

        /// <summary>Prepares the statement, describing its parameters and, for a query or procedure, its columns.</summary>
        public void Prepare()
        {
            CheckClosed();
            FBase.CheckDatabase();
            FBase.CheckTransaction();
            // An already prepared statement is left as it is; SQL edits free the handle and so
            // clear this flag.
            if (FPrepared) return;
            if (string.IsNullOrEmpty(FSQL.Text.Trim())) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeEmptyQuery, null);
            PreprocessSQL();
            if (string.IsNullOrEmpty(FProcessedSQL.Trim())) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeEmptyQuery, null);
            IntPtr status = Elrevia.Vcl.IB.Unit.StatusVector();
            ushort dialect = (ushort)Database.SQLDialect;
            // The ANSI copy is zero-terminated, which matches the length 0 passed to
            // isc_dsql_prepare, and the finally block frees it.
            IntPtr text = Marshal.StringToHGlobalAnsi(FProcessedSQL);
            try
            {
                Call(FGDSLibrary.isc_dsql_alloc_statement2(status, DBHandle, FHandle), true);
                Call(FGDSLibrary.isc_dsql_prepare(status, TRHandle, FHandle, 0, text, dialect, IntPtr.Zero), true);
                FSQLType = (TIBSQLTypes)StatementInfo(Header.isc_info_sql_stmt_type);
                Describe(FSQLParams, true, dialect);
                // Pairs the described parameters with the preprocessed names in order.
                FSQLParams.Initialize(FParamNames);
                switch (FSQLType)
                {
                    case TIBSQLTypes.SQLSelect:
                    case TIBSQLTypes.SQLSelectForUpdate:
                    case TIBSQLTypes.SQLExecProcedure:
                        // Only queries and procedures yield values; for other statements the
                        // output descriptor is emptied, so FieldCount is 0.
                        Describe(FSQLRecord, false, dialect);
                        FSQLRecord.Initialize(null);
                        break;
                    default:
                        FSQLRecord.Count = 0;
                        break;
                }
                FPrepared = true;
            }
            catch
            {
                // A failed prepare drops any half-made handle, leaving FPrepared false so that a
                // retry starts from allocation.
                if (Marshal.ReadIntPtr(FHandle) != IntPtr.Zero) FreeHandle();
                throw;
            }
            finally
            {
                Marshal.FreeHGlobal(text);
            }
            MonitorHook()?.SQLPrepare(this);
        }

        /// <summary>Describes the parameters (Bind) or the columns into Da, growing it when one entry is not enough.</summary>
        void Describe(TIBXSQLDA Da, bool Bind, ushort Dialect)
        {
            IntPtr status = Elrevia.Vcl.IB.Unit.StatusVector();
            // The descriptor starts with a single slot and is grown if needed. Example: three
            // columns give described 3 on pass 0, so Count becomes 3 and pass 1 fills all three. A
            // described count of 0 empties the descriptor; a count of 1 fits the first pass.
            Da.Count = 1;
            for (int pass = 0; pass < 2; pass++)
            {
                if (Bind) Call(FGDSLibrary.isc_dsql_describe_bind(status, FHandle, Dialect, Da.FXSQLDA), true);
                else Call(FGDSLibrary.isc_dsql_describe(status, FHandle, Dialect, Da.FXSQLDA), true);
                int described = Da.Described;
                if (described == 0) Da.Count = 0;
                if (described <= 1) break;
                if (pass == 0) Da.Count = described;
            }
        }

        static IIBSQLMonitorHook MonitorHook() => Elrevia.Vcl.IBSQLMonitor.Unit.MonitorHook();

        /// <summary>One numeric answer of isc_dsql_sql_info.</summary>
        int StatementInfo(byte Item)
        {
            IntPtr items = Marshal.AllocHGlobal(1), buffer = Marshal.AllocHGlobal(16);
            try
            {
                Marshal.WriteByte(items, Item);
                Call(FGDSLibrary.isc_dsql_sql_info(Elrevia.Vcl.IB.Unit.StatusVector(), FHandle, 1, items, 16, buffer), true);
                // The reply is the item byte, a 2-byte little-endian length, then the value; any
                // other first byte yields 0.
                if (Marshal.ReadByte(buffer) != Item) return 0;
                int len = FGDSLibrary.isc_vax_integer(buffer + 1, 2);
                return FGDSLibrary.isc_vax_integer(buffer + 3, (short)len);
            }
            finally
            {
                Marshal.FreeHGlobal(items);
                Marshal.FreeHGlobal(buffer);
            }
        }

        /// <summary>Executes the prepared statement; a SELECT opens its cursor and (GoToFirstRecordOnExecute) fetches the first row.</summary>
        public void ExecQuery()
        {
            CheckClosed();
            if (!FPrepared) Prepare();
            CheckValidStatement();
            IntPtr status = Elrevia.Vcl.IB.Unit.StatusVector();
            ushort dialect = (ushort)Database.SQLDialect;
            switch (FSQLType)
            {
                case TIBSQLTypes.SQLSelect:
                case TIBSQLTypes.SQLSelectForUpdate:
                    // Opens a cursor without output; rows come later through Next.
                    Call(FGDSLibrary.isc_dsql_execute2(status, TRHandle, FHandle, dialect, FSQLParams.AsXSQLDA, IntPtr.Zero), true);
                    FOpen = true;
                    FBOF = true;
                    FEOF = false;
                    FRecordCount = 0;
                    MonitorHook()?.SQLExecute(this);
                    if (FGoToFirstRecordOnExecute) Next();
                    break;
                case TIBSQLTypes.SQLExecProcedure:
                    // A procedure returns its single output row directly into FSQLRecord; no
                    // cursor opens, so FOpen stays false.
                    Call(FGDSLibrary.isc_dsql_execute2(status, TRHandle, FHandle, dialect, FSQLParams.AsXSQLDA, FSQLRecord.AsXSQLDA), true);
                    MonitorHook()?.SQLExecute(this);
                    break;
                default:
                    Call(FGDSLibrary.isc_dsql_execute(status, TRHandle, FHandle, dialect, FSQLParams.AsXSQLDA), true);
                    MonitorHook()?.SQLExecute(this);
                    break;
            }
        }

        /// <summary>Fetches the next row into Current; past the last row Eof is set and null is returned.</summary>
        public TIBXSQLDA Next()
        {
            if (FEOF) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeEOF, null);
            CheckOpen();
            // Errors are not raised here so that code 100, which marks the end of the stream, can
            // be told apart from real errors.
            int fetch = Call(FGDSLibrary.isc_dsql_fetch(Elrevia.Vcl.IB.Unit.StatusVector(), FHandle, (ushort)Database.SQLDialect, FSQLRecord.AsXSQLDA), false);
            if (fetch == 100) FEOF = true;
            else if (fetch > 0) Elrevia.Vcl.IB.Unit.IBDataBaseError();
            else
            {
                // Bof is true only for the first row: the first fetch sees count 0 and sets it,
                // and the second sees count 1 and clears it.
                FBOF = FRecordCount == 0;
                FRecordCount++;
            }
            MonitorHook()?.SQLFetch(this);
            // Returns the same FSQLRecord object on every row; callers must read its values before
            // the next fetch.
            return FEOF ? null : FSQLRecord;
        }

        /// <summary>Closes an open cursor; the statement stays prepared.</summary>
        public void Close()
        {
            // DSQL_close ends the cursor but keeps the prepared statement; the flags reset even
            // when the library is not called.
            if (FOpen && Marshal.ReadIntPtr(FHandle) != IntPtr.Zero && Database != null && Database.Connected)
                Call(FGDSLibrary.isc_dsql_free_statement(Elrevia.Vcl.IB.Unit.StatusVector(), FHandle, Header.DSQL_close), false);
            FOpen = false;
            FEOF = false;
            FBOF = false;
            FRecordCount = 0;
        }

        /// <summary>Drops the statement handle; the next execution prepares again.</summary>
        public void FreeHandle()
        {
            FOpen = false;
            FPrepared = false;
            if (Marshal.ReadIntPtr(FHandle) != IntPtr.Zero && Database != null && Database.Connected)
                Call(FGDSLibrary.isc_dsql_free_statement(Elrevia.Vcl.IB.Unit.StatusVector(), FHandle, Header.DSQL_drop), false);
            // DSQL_drop releases the statement; zeroing the cell and both descriptor counts
            // discards the old parameter and column layout.
            Marshal.WriteIntPtr(FHandle, IntPtr.Zero);
            FSQLParams.Count = 0;
            FSQLRecord.Count = 0;
        }

        /// <summary>The rows the last execution inserted, updated or deleted (selected, for a query).</summary>
        public int RowsAffected
        {
            get
            {
                if (!FPrepared) return -1;
                IntPtr items = Marshal.AllocHGlobal(1), buffer = Marshal.AllocHGlobal(64);
                try
                {
                    Marshal.WriteByte(items, Header.isc_info_sql_records);
                    Call(FGDSLibrary.isc_dsql_sql_info(Elrevia.Vcl.IB.Unit.StatusVector(), FHandle, 1, items, 64, buffer), true);
                    if (Marshal.ReadByte(buffer) != Header.isc_info_sql_records) return -1;
                    int select = 0, insert = 0, update = 0, delete = 0;
                    // Skips the item byte and 2-byte length of the outer reply. Each sub-item is
                    // then a code, a 2-byte length and a value, so pos advances by 3 plus that
                    // length until isc_info_end or the buffer limit.
                    int pos = 3;
                    while (pos < 64 && Marshal.ReadByte(buffer, pos) != Header.isc_info_end)
                    {
                        byte item = Marshal.ReadByte(buffer, pos);
                        int len = FGDSLibrary.isc_vax_integer(buffer + pos + 1, 2);
                        int value = FGDSLibrary.isc_vax_integer(buffer + pos + 3, (short)len);
                        switch (item)
                        {
                            case Header.isc_info_req_select_count: select = value; break;
                            case Header.isc_info_req_insert_count: insert = value; break;
                            case Header.isc_info_req_update_count: update = value; break;
                            case Header.isc_info_req_delete_count: delete = value; break;
                        }
                        pos += 3 + len;
                    }
                    switch (FSQLType)
                    {
                        case TIBSQLTypes.SQLSelect: return select;
                        case TIBSQLTypes.SQLInsert: return insert;
                        case TIBSQLTypes.SQLUpdate: return update;
                        case TIBSQLTypes.SQLDelete: return delete;
                        // Other statement types sum the counts: a procedure that inserted 2 rows
                        // and deleted 1 reports 3.
                        default: return insert + update + delete;
                    }
                }
                finally
                {
                    Marshal.FreeHGlobal(items);
                    Marshal.FreeHGlobal(buffer);
                }
            }
        }

        /// <summary>The access plan of a prepared query, as the engine gives it.</summary>
        public string Plan
        {
            get
            {
                if (!FPrepared || (FSQLType != TIBSQLTypes.SQLSelect && FSQLType != TIBSQLTypes.SQLSelectForUpdate)) return "";
                const int size = 16384;
                IntPtr items = Marshal.AllocHGlobal(1), buffer = Marshal.AllocHGlobal(size);
                try
                {
                    Marshal.WriteByte(items, Header.isc_info_sql_get_plan);
                    Call(FGDSLibrary.isc_dsql_sql_info(Elrevia.Vcl.IB.Unit.StatusVector(), FHandle, 1, items, size, buffer), true);
                    if (Marshal.ReadByte(buffer) != Header.isc_info_sql_get_plan) return "";
                    int len = FGDSLibrary.isc_vax_integer(buffer + 1, 2);
                    // The plan text starts after the item byte and its 2-byte length; trimming
                    // removes surrounding whitespace.
                    return Marshal.PtrToStringAnsi(buffer + 3, len).Trim();
                }
                finally
                {
                    Marshal.FreeHGlobal(items);
                    Marshal.FreeHGlobal(buffer);
                }
            }
        }

        public TIBXSQLDA Current() => FSQLRecord;

        public TIBXSQLVAR FieldByName(string FieldName) => FSQLRecord.ByName(FieldName);

        public TIBXSQLVAR ParamByName(string Idx)
        {
            // Prepares on demand so that parameter names exist before the lookup.
            if (!FPrepared) Prepare();
            return FSQLParams.ByName(Idx);
        }

        public TIBXSQLVAR get_Fields(int Idx)
        {
            // Rejects indexes outside the described columns, reporting the index that was asked
            // for.
            if (Idx < 0 || Idx >= FSQLRecord.Count) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeFieldNotFound, new object[] { Idx });
            return FSQLRecord[Idx];
        }

        protected internal void SetSQL(TStrings Value)
        {
            // The comparison is ordinal, so a change of case alone counts as new SQL.
            if (!string.Equals(FSQL.Text, Value.Text, StringComparison.Ordinal)) FSQL.Assign(Value);
        }

        public TIBDatabase Database { get => FBase.Database; set => FBase.Database = value; }
        public TIBTransaction Transaction { get => FBase.Transaction; set => FBase.Transaction = value; }
        [Browsable(false)] public IntPtr DBHandle => FBase.DBHandle;
        [Browsable(false)] public IntPtr TRHandle => FBase.TRHandle;
        [Browsable(false)] public IntPtr Handle => FHandle;
        public TStrings SQL { get => FSQL; set => SetSQL(value); }
        [Browsable(false)] public TIBXSQLDA Params { get { if (!FPrepared) Prepare(); return FSQLParams; } }
        [Browsable(false)] public int FieldCount => FSQLRecord.Count;
        [Browsable(false)] public bool Bof => FBOF;
        [Browsable(false)] public bool Eof => FEOF;
        [Browsable(false)] public bool Open => FOpen;
        [Browsable(false)] public bool Prepared => FPrepared;
        [Browsable(false)] public int RecordCount => FRecordCount;
        [Browsable(false)] public TIBSQLTypes SQLType => FSQLType;
        /// <summary>
        /// Only a plain SELECT reports a relation name; every other case, prepared or not, gives
        /// null.
        /// </summary>
        [Browsable(false)] public string UniqueRelationName => FPrepared && FSQLType == TIBSQLTypes.SQLSelect ? FSQLRecord.UniqueRelationName : null;
        public bool GoToFirstRecordOnExecute { get => FGoToFirstRecordOnExecute; set => FGoToFirstRecordOnExecute = value; }
        public bool ParamCheck { get => FParamCheck; set => FParamCheck = value; }

        static TIBSQL()
        {
            // Runs the static initializer of the Unit class referenced here before any TIBSQL
            // member is used.
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
}
