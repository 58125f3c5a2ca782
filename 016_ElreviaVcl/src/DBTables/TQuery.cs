/*
 * Runs an SQL statement through BDE statement handles, covering preparing, executing, counting
 * affected rows and tying parameters to a master dataset. Setting SQL or editing its lines fires
 * ParseSqlText, which disconnects and rebuilds Params. Preparing goes SetPreparedState →
 * SetDatabaseName → GetStatementHandle, which allocates and prepares the handle. Opening
 * (CreateHandle) and ExecSQL both reach ReadCursorLayout, which prepares, binds master parameters
 * and calls ExecuteStatement, with or without a result cursor. TQueryDataLink reopens the query
 * when its master moves, and DefineProperties streams the binary data and parameters.
 */
using System;
using System.ComponentModel;
using Elrevia.Vcl.BDE;
using Elrevia.Vcl.BDEConst;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Contnrs;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBCommon;
using Elrevia.Vcl.DBConsts;
using Elrevia.Delphi;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.DBTables
{
    public class TQuery : TDBDataSet
    {
        /// <summary>
        /// Bit masks tested with &amp; against the component state; the two flags below are passed
        /// to SetDBFlag.
        /// </summary>
        private const int ReadingState = 2;
        private const int DestroyingState = 8;
        private const int DesigningState = 16;
        private const int PreparedFlag = 1;
        private const int ExecFlag = 2;

        /// <summary>
        /// Setting this goes through Prepare or UnPrepare, so the DB flag changes along with the
        /// prepared state.
        /// </summary>
        [Browsable(false)]
        public bool Prepared
        {
            get { return IsPrepared; }
            set { ApplyPrepared(value); }
        }

        [Browsable(false)]
        public ushort ParamCount
        {
            get { return GetParamsCount(); }
        }

        [Browsable(false)]
        public bool Local
        {
            get { return IsLocal; }
        }

        [Browsable(false)]
        public new IntPtr StmtHandle
        {
            get { return base.StmtHandle; }
            set { base.StmtHandle = value; }
        }

        [Browsable(false)]
        public string Text
        {
            get { return ParsedText; }
        }

        /// <summary>
        /// While prepared, the count is read from the statement handle; otherwise it is the value
        /// cached at unprepare time, or -1 if none was cached.
        /// </summary>
        [Browsable(false)]
        public int RowsAffected
        {
            get { return FetchOldRecord(); }
        }

        [Browsable(false)]
        public byte[] SQLBinary
        {
            get { return SqlBinaryData; }
            set { SqlBinaryData = value; }
        }

        [DefaultValue((short)0)]
        [Browsable(true)]
        public bool Constrained
        {
            get { return ConstrainedFlag; }
            set { ConstrainedFlag = value; }
        }

        public new TCheckConstraints Constraints
        {
            get { return base.Constraints; }
            set { base.Constraints = value; }
        }

        public bool stored_Constraints()
        {
            return ConstraintsStored();
        }

        [Browsable(true)]
        public TDataSource DataSource
        {
            get { return GetDataSource(); }
            set { SetDataSource(value); }
        }

        [Browsable(true)]
        [DefaultValue((short)(-1))]
        public bool ParamCheck
        {
            get { return ParamCheckFlag; }
            set { ParamCheckFlag = value; }
        }

        [Browsable(true)]
        [DefaultValue((short)0)]
        public bool RequestLive
        {
            get { return RequestLiveFlag; }
            set { RequestLiveFlag = value; }
        }

        [Browsable(true)]
        public TStrings SQL
        {
            get { return SqlStrings; }
            set { SetSqlStrings(value); }
        }

        public TParams Params
        {
            get { return ParamValues; }
            set { AssignParams(value); }
        }

        /// <summary>
        /// Always false because Params is streamed through the ParamData property that
        /// DefineProperties registers.
        /// </summary>
        public bool stored_Params()
        {
            return false;
        }

        [Browsable(true)]
        [DefaultValue((short)0)]
        public bool UniDirectional
        {
            get { return UniDirectionalEnabled; }
            set { UniDirectionalEnabled = value; }
        }

        [Browsable(true)]
        [DefaultValue((short)0)]
        public new TUpdateMode UpdateMode
        {
            get { return base.UpdateMode; }
            set { base.UpdateMode = value; }
        }

        [Browsable(true)]
        public new TDataSetUpdateObject UpdateObject
        {
            get { return base.UpdateObject; }
            set { base.UpdateObject = value; }
        }

        protected internal TDataLink DataLink
        {
            get { return MasterLink; }
        }

        /// <summary>
        /// Owned by the query; the constructor wires its OnChange to ParseSqlText and Dispose frees
        /// it.
        /// </summary>
        internal TStrings SqlStrings;

        internal bool IsPrepared;

        internal TParams ParamValues;

        internal string ParsedText;

        internal TDataLink MasterLink;

        internal bool IsLocal;

        /// <summary>
        /// Stays -1 until SetPreparedState(false) saves RowsAffected while RowCountPending is set.
        /// </summary>
        internal int CachedRowCount;

        internal bool UniDirectionalEnabled;

        internal bool RequestLiveFlag;

        internal byte[] SqlBinaryData;

        internal bool ConstrainedFlag;

        internal bool ParamCheckFlag;

        /// <summary>
        /// True only while ReadCursorLayout prepares for an exec without a cursor; it makes
        /// GetStatementHandle skip the liveness property.
        /// </summary>
        internal bool SkipStatementProps;

        /// <summary>
        /// Set on prepare. After ReadCursorLayout it stays true only when no cursor came back, so
        /// only statements run without a result set get their row count cached.
        /// </summary>
        internal bool RowCountPending;

        /// <summary>
        /// With an ancestor, parameters are written only when they differ from the ancestor's;
        /// without one, only when at least one exists.
        /// </summary>
        private static bool ShouldWriteParams(TQuery Self, ref FilerReference Reference)
        {
            if (Reference.Filer.Ancestor != null)
                return !Self.ParamValues.IsEqual(((TQuery)Reference.Filer.Ancestor).ParamValues);
            else
                return Self.ParamValues.Count > 0;
        }

        /// <summary>
        /// Adds the field to the list only when found, and reports whether it was found.
        /// </summary>
        private static bool AddMatchingField(string FieldName, TDataSet DataSet, TList Fields)
        {
            TField Field = DataSet.FindField(FieldName);
            if (Field != null)
                Fields.Add(Field);
            return Field != null;
        }

        /// <summary>
        /// With GenHandle true (opening) it returns the result cursor; with false (ExecSQL) no
        /// cursor is requested and the result is IntPtr.Zero.
        /// </summary>
        internal IntPtr ReadCursorLayout(bool GenHandle)
        {
            IntPtr Result = default(IntPtr);
            if (SQL.Count > 0)
            {
                // Reset in finally so a failed prepare cannot leave later prepares skipping
                // properties. If the query is already prepared, SetPreparedState does nothing and
                // the existing handle is reused.
                SkipStatementProps = !GenHandle;
                try
                {
                    SetPreparedState(true);
                }
                finally
                {
                    SkipStatementProps = false;
                }
                // Master values are copied into the parameters before execution, so the statement
                // sees the current master record.
                if (MasterLink.DataSource != null)
                    BindMasterParams();
                Result = ExecuteStatement(GenHandle);
            }
            else
            {
                Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.BDEConst.Unit), "Elrevia.Vcl.BDEConst:SEmptySQLStatement"), this);
                Result = IntPtr.Zero;
            }
            // Example: ExecSQL gets IntPtr.Zero, so the flag becomes true and UnPrepare later
            // caches the affected-row count.
            RowCountPending = Result == IntPtr.Zero;
            return Result;
        }

        /// <summary>
        /// Parameter values are pushed onto the handle only if there are any; without ResultCursor,
        /// Cursor stays IntPtr.Zero.
        /// </summary>
        internal IntPtr ExecuteStatement(bool ResultCursor)
        {
            IntPtr Cursor = IntPtr.Zero;
            if (ParamValues.Count > 0)
                Unit.SetParams(this, StmtHandle, Params);
            if (ResultCursor)
                Unit.Check(Elrevia.Vcl.BDE.Unit.DbiQExec(StmtHandle, out Cursor));
            else
                Unit.Check(Elrevia.Vcl.BDE.Unit.DbiQExec(StmtHandle));
            return Cursor;
        }

        /// <summary>
        /// Reads the 4-byte row-count property of the prepared statement and returns -1 if that
        /// call fails; when unprepared it returns the cached count.
        /// </summary>
        internal int FetchOldRecord()
        {
            int Result = default(int);
            if (Prepared)
            {
                ushort tempVar = 0;
                var RetCode = Elrevia.Vcl.BDE.Unit.DbiGetProp(StmtHandle, (int)Elrevia.Vcl.BDE.Unit.stmtROWCOUNT, out Result, 4, out tempVar);
                if (RetCode != 0)
                    Result = -1;
            }
            else
            {
                Result = CachedRowCount;
            }
            return Result;
        }

        /// <summary>
        /// Receives the parsed SQL text from SetPreparedState and uses it to build the statement
        /// handle. For non-local queries it then sets a boolean statement property from
        /// UniDirectional (-1 for true, 0 for false).
        /// </summary>
        internal void SetDatabaseName(string value)
        {
            GetStatementHandle(value);
            if (!Local)
                Unit.SetBoolProp(StmtHandle, 393232, (Elrevia.Delphi.System.LongBool)(UniDirectional ? -1 : 0));
        }

        /// <summary>
        /// OnChange handler for SQL. While the component is being read from a stream it only
        /// reparses the text against the existing ParamValues, passing false, so streamed
        /// parameters stay as they were.
        /// </summary>
        internal void ParseSqlText(object Sender)
        {
            if (((int)TComponentHelper.get_ComponentState(this) & ReadingState) == 0)
            {
                Disconnect();
                SqlBinaryData = new byte[0];
                // Parameters are rebuilt only when ParamCheck is on or at design time: the text is
                // parsed into a fresh list, existing values are carried over from ParamValues, and
                // the result replaces ParamValues. Otherwise the raw text is used and Params is
                // left untouched.
                if (ParamCheck || ((int)TComponentHelper.get_ComponentState(this) & DesigningState) != 0)
                {
                    var List = new TParams(this);
                    try
                    {
                        ParsedText = List.ParseSQL(SQL.Text, true);
                        List.AssignValues(ParamValues);
                        ParamValues.Clear();
                        ParamValues.Assign(List);
                    }
                    finally
                    {
                        List.Free();
                    }
                }
                else
                    ParsedText = SQL.Text;
                // Tells attached components that a property of the dataset changed.
                DataEvent(TDataEvent.dePropertyChange, null);
            }
            else
                ParsedText = ParamValues.ParseSQL(SQL.Text, false);
        }

        /// <summary>
        /// Consumes the leading value before reading the collection into ParamValues.
        /// </summary>
        internal void ReadParamData(TReader Reader)
        {
            Reader.ReadValue();
            Reader.ReadCollection(ParamValues);
        }

        /// <summary>
        /// Sizes the array to the whole stream and reads it all into SQLBinary.
        /// </summary>
        internal void LoadSqlBinary(TStream Stream)
        {
            int Count = (int)Stream.Size;
            SqlBinaryData = new byte[Count > 0 ? Count : 0];
            Stream.ReadBuffer(SQLBinary, Count);
        }

        /// <summary>
        /// Called by TQueryDataLink. When the master dataset is active and not in dsSetKey, it
        /// closes and reopens the query, so CreateHandle runs again and rebinds the master
        /// parameters. Controls are disabled across both steps.
        /// </summary>
        internal void HasFieldConstraints()
        {
            DisableControls();
            try
            {
                var DataSet = MasterLink.DataSource != null ? MasterLink.DataSource.DataSet : null;
                if (DataSet != null && DataSet.Active && DataSet.State != TDataSetState.dsSetKey)
                {
                    Close();
                    Open();
                }
            }
            finally
            {
                EnableControls();
            }
        }

        internal void SetDataSource(TDataSource Value)
        {
            // Rejects a data source that would make the link circular.
            if (IsLinkedTo(Value))
                Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SCircularDataLink"), this);
            MasterLink.DataSource = Value;
        }

        internal void SetSqlStrings(TStrings Value)
        {
            // An ordinal text comparison: identical text returns early, so the query is neither
            // disconnected nor reparsed.
            if (string.CompareOrdinal(SQL.Text, Value.Text) == 0)
                return;
            Disconnect();
            // BeginUpdate/EndUpdate bracket the Assign, so the change handler (ParseSqlText)
            // reacts to the finished text rather than to each step.
            SQL.BeginUpdate();
            try
            {
                SQL.Assign(Value);
            }
            finally
            {
                SQL.EndUpdate();
            }
        }

        internal void AssignParams(TParams Value)
        {
            // Copies values into the existing parameters; their structure comes from parsing SQL.
            ParamValues.AssignValues(Value);
        }

        /// <summary>
        /// Binds master field values. Only params not marked Bound receive
        /// the master field of the same name. Bound is reset to false so the next master record
        /// refreshes them again.
        /// </summary>
        internal void BindMasterParams()
        {
            TDataSet DataSet;
            if (MasterLink.DataSource != null)
            {
                {
                    var withBlock = MasterLink.DataSource.DataSet;
                    DataSet = withBlock;
                    if (withBlock != null)
                    {
                        {
                            var withBlock1 = withBlock.FieldDefs;
                            // FieldDefs of the master are updated before the parameters are
                            // matched to its fields by name.
                            withBlock1.Update();
                            int I;
                            var loopTo = ParamValues.Count - 1;
                            for (I = 0; I <= loopTo; I++)
                            {
                                {
                                    var withBlock2 = ParamValues[I];
                                    if (!withBlock2.Bound)
                                    {
                                        withBlock2.AssignField(withBlock.FieldByName(withBlock2.Name));
                                        withBlock2.Bound = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        internal void SetPreparedState(bool Value)
        {
            // Changing the prepared state while a cursor handle is open raises an error.
            if (Handle != IntPtr.Zero)
                Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SDataSetOpen"), this);
            if (Value != Prepared)
            {
                if (Value)
                {
                    CachedRowCount = -1;
                    RowCountPending = true;
                    // The text must be longer than one character: "" and "x" both raise the
                    // empty-statement error.
                    if ((Text?.Length ?? 0) > 1)
                        SetDatabaseName(Text);
                    else
                        Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.BDEConst.Unit), "Elrevia.Vcl.BDEConst:SEmptySQLStatement"), this);
                }
                else
                {
                    // This runs while IsPrepared is still true, so RowsAffected reads the live
                    // handle before FreeStatement releases it.
                    if (RowCountPending)
                        CachedRowCount = RowsAffected;
                    FreeStatement();
                }
                // Updated last, so a failure while preparing leaves the query unprepared.
                IsPrepared = Value;
            }
        }

        internal void ApplyPrepared(bool PrepareOn)
        {
            if (PrepareOn)
                Prepare();
            else
                UnPrepare();
        }

        internal void SaveSqlBinary(TStream Stream)
        {
            {
                var withBlock = Stream;
                var SQLBinary1 = SQLBinary;
                // A null SQLBinary writes zero bytes.
                withBlock.WriteBuffer(SQLBinary1, (SQLBinary1 != null ? SQLBinary1.Length : 0));
            }
        }

        internal void WriteParamData(TWriter Writer)
        {
            Writer.WriteCollection(Params);
        }

        protected internal override void PSExecute()
        {
            ExecSQL();
        }

        protected internal override TIndexDef PSGetDefaultOrder()
        {
            TIndexDef PSGetDefaultOrderRet = default(TIndexDef);
            PSGetDefaultOrderRet = base.PSGetDefaultOrder();
            // Without an index default, the order is derived from the ORDER BY clause of the SQL
            // text.
            if (PSGetDefaultOrderRet == null)
                PSGetDefaultOrderRet = DBCommon.Unit.GetIndexForOrderBy(SQL.Text, this);
            return PSGetDefaultOrderRet;
        }

        protected internal override TParams PSGetParams()
        {
            return Params;
        }

        protected internal override string PSGetTableName()
        {
            return DBCommon.Unit.GetTableNameFromSQL(SQL.Text);
        }

        protected internal override void PSSetCommandText([System.Runtime.InteropServices.In] string CommandText)
        {
            // Empty or null command text leaves SQL unchanged.
            if (!string.IsNullOrEmpty(CommandText))
                SQL.Text = CommandText;
        }

        protected internal override void PSSetParams(TParams AParams)
        {
            // Parameters are replaced only when AParams has entries, but the dataset is closed
            // either way.
            if (AParams.Count > 0)
                Params.Assign(AParams);
            base.Close();
        }

        protected internal override IntPtr CreateHandle()
        {
            // Opening the dataset prepares and executes the statement, asking for a result cursor.
            return ReadCursorLayout(true);
        }

        protected internal override void DefineProperties(TFiler Filer)
        {
            FilerReference Reference = new FilerReference();
            Reference.Filer = Filer;
            base.DefineProperties(Reference.Filer);
            var SQLBinary1 = SQLBinary;
            // Data is written only when the binary array is non-empty; ParamData follows
            // ShouldWriteParams.
            Reference.Filer.DefineBinaryProperty("Data", LoadSqlBinary, SaveSqlBinary, (SQLBinary1 != null ? SQLBinary1.Length : 0) > 0);
            Reference.Filer.DefineProperty("ParamData", ReadParamData, WriteParamData, ShouldWriteParams(this, ref Reference));
        }

        protected internal override void Disconnect()
        {
            // Close must come first: SetPreparedState, reached through UnPrepare, raises while a
            // cursor handle is open.
            base.Close();
            UnPrepare();
        }

        protected internal virtual void FreeStatement()
        {
            if (!(StmtHandle == IntPtr.Zero))
            {
                // During destruction the result is not checked, so a failing free cannot raise
                // while the component is torn down.
                var Result = Elrevia.Vcl.BDE.Unit.DbiQFree(ref StatementHandle);
                if (((int)TComponentHelper.get_ComponentState(this) & DestroyingState) == 0)
                    Unit.Check(Result);
            }
        }

        protected internal override TDataSource GetDataSource()
        {
            return DataLink.DataSource;
        }

        protected internal ushort GetParamsCount()
        {
            return (ushort) Params.Count;
        }

        protected internal virtual void GetStatementHandle(string SQLText)
        {
            // Allocates an SQL-language statement on the database handle; the statement properties
            // are set before DbiQPrepare.
            Unit.Check(Elrevia.Vcl.BDE.Unit.DbiQAlloc(DBHandle, Elrevia.Vcl.BDE.DBIQryLang.qrylangSQL, out StatementHandle));
            try
            {
                // Liveness level index 0 is used when RequestLive is off or ForceUpdateCallback
                // returns true, and index 1 otherwise.
                if (!SkipStatementProps)
                    Unit.Check(Elrevia.Vcl.BDE.Unit.DbiSetProp(StmtHandle, (int)Elrevia.Vcl.BDE.Unit.stmtLIVENESS, Unit.DefaultLevels[!RequestLive || ForceUpdateCallback() ? 0 : 1]));
                if (Local)
                {
                    Unit.SetBoolProp(StmtHandle, 393254, (Elrevia.Delphi.System.LongBool)0);
                    if (RequestLive && Constrained)
                        Unit.SetBoolProp(StmtHandle, 393265, (Elrevia.Delphi.System.LongBool)(-1));
                    Unit.SetBoolProp(StmtHandle, 393282, (Elrevia.Delphi.System.LongBool)(-1));
                }
                // Repeats DbiQPrepare until CheckOpen accepts its result code.
                do
                {
                }
                while (!CheckOpen(Elrevia.Vcl.BDE.Unit.DbiQPrepare(StatementHandle, SQLText)));
            }
            catch
            {
                // On any failure the partly built handle is freed and zeroed before the exception
                // is rethrown, so StmtHandle never holds a half-prepared statement.
                Elrevia.Vcl.BDE.Unit.DbiQFree(ref StatementHandle);
                StatementHandle = IntPtr.Zero;
                throw;
            }
        }

        public TQuery(System.ComponentModel.Component AOwner) : base(AOwner)
        {
            // OnChange is wired right after creation, so every later SQL edit goes through
            // ParseSqlText.
            SqlStrings = new TStringList();
            (SQL as TStringList).OnChange = ParseSqlText;
            ParamValues = new TParams(this);
            MasterLink = new TQueryDataLink(this);
            RequestLive = false;
            ParamCheck = true;
            CachedRowCount = -1;
        }

        public override void Dispose() {
            if (!Disposed_) {
                // Marks the component as destroying, which FreeStatement tests so that
                // disconnecting here does not raise on a failed free.
                Destroying();
                Disconnect();
                SQL.Free();
                ParamValues.Free();
                MasterLink.Free();
                base.Dispose();
                Disposed_ = true;
            }
        }

        public void ExecSQL()
        {
            // Fails if the dataset is open; ExecFlag is set only for the duration of the exec and
            // is cleared in finally.
            CheckInactive();
            SetDBFlag(ExecFlag, true);
            try
            {
                ReadCursorLayout(false);
            }
            finally
            {
                SetDBFlag(ExecFlag, false);
            }
        }

        public override void GetDetailLinkFields(TObjectList MasterFields, TObjectList DetailFields)
        {
            MasterFields.Clear();
            DetailFields.Clear();
            // For each parameter that names a field of the master dataset, the master field is
            // added, then the same-named field of this query if it has one.
            if (DataSource != null && DataSource.DataSet != null)
            {
                int J;
                var loopTo = Params.Count - 1;
                for (J = 0; J <= loopTo; J++)
                {
                    if (AddMatchingField(Params[J].Name, DataSource.DataSet, MasterFields))
                        AddMatchingField(Params[J].Name, this, DetailFields);
                }
            }
        }

        public TParam ParamByName(string Value)
        {
            return Params.ParamByName(Value);
        }

        public void Prepare()
        {
            // The flag is set before preparing, and UnPrepare clears it only after unpreparing.
            SetDBFlag(PreparedFlag, true);
            SetPreparedState(true);
        }

        public void UnPrepare()
        {
            SetPreparedState(false);
            SetDBFlag(PreparedFlag, false);
        }
    }

    /// <summary>
    /// Ties the query to its master data source: it forwards browse-mode checks and reopens the
    /// query when the master is activated or moves to another record.
    /// </summary>
    internal class TQueryDataLink : TDetailDataLink
    {
        internal TQuery Query;

        protected internal override void ActiveChanged()
        {
            if (Query.Active)
                Query.HasFieldConstraints();
        }

        protected internal override void RecordChanged(TField Field)
        {
            // A null field means the whole record changed; edits to single fields do not reopen
            // the query.
            if (Field == null)
            {
                if (Query.Active)
                    Query.HasFieldConstraints();
            }
        }

        protected internal override TDataSet GetDetailDataSet()
        {
            return Query;
        }

        protected internal override void CheckBrowseMode()
        {
            if (Query.Active)
                Query.CheckBrowseMode();
        }

        public TQueryDataLink(TQuery AQuery)
        {
            Query = AQuery;
        }
    }

    public partial class TParamList : System.IDisposable
    {
        internal int FieldTotal;

        [Browsable(false)]
        public int FieldCount
        {
            get {return FieldTotal;}
        }

        internal FLDDesc[] FieldDescriptors;

        [Browsable(false)]
        public FLDDesc[] FieldDescs
        {
            get {return FieldDescriptors;}
        }

        internal IntPtr BufferHandle;

        [Browsable(false)]
        public IntPtr Buffer
        {
            get {return BufferHandle;}
        }

        internal ushort RecordSize;

        protected internal bool Disposed_;
        /// <summary>
        /// The Disposed_ guard makes the buffer be freed through BufferList only once, even if
        /// Dispose is called again.
        /// </summary>
        public virtual void Dispose()
        {
            if (!Disposed_)
            {
                Unit.BufferList.FreeHGlobal(BufferHandle);
                Disposed_ = true;
            }
        }
    }

    public class TIndexName : TUniqueTypeModifier
    {
        /// <summary>
        /// Gives string as the type behind TIndexName.
        /// </summary>
        public static Type GetImplType()
        {
            return typeof(string);
        }
    }
}
