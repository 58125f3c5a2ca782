/*
 * Exposes a single database table as a dataset and builds its SELECT text from the table, index
 * and master-link settings. PrepareStatement either builds " select * from <table>" with an
 * optional order by, or a parameterized detail query whose where clause pairs MasterFields with
 * IndexFieldNames. The result is cached in FNativeCommand until a setter for the table, index or
 * master fields clears it, which forces the next prepare to rebuild. Index fields are resolved
 * lazily: setting IndexName marks indexFieldCount as stale, and the index accessors then rebuild
 * indexFields from IndexDefs.
 */
namespace Elrevia.Vcl.SqlExpr {
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Text;

    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.Db;

    public partial class TSQLTable : TCustomSQLDataSet {

        /// <summary>
        /// Bit masks tested against ComponentState cast to Int32, so the design-time checks can
        /// apply or skip while loading.
        /// </summary>
        private const Int32 csLoading = 1;

        private const Int32 csDesigning = 16;
        
        /// <summary>
        /// Set by PrepareStatement when it builds a master/detail query; OpenCursor then skips
        /// loading index definitions.
        /// </summary>
        internal Boolean isDetailQuery;
        
        /// <summary>
        /// Holds the TField objects of the current index, filled by RefreshIndexFields, owned by
        /// this object and freed in Dispose.
        /// </summary>
        internal TList indexFields;
        
        /// <summary>
        /// Semicolon-separated names; PrepareStatement pairs them by position with MasterFields,
        /// and as sort fields they take precedence over indexName.
        /// </summary>
        internal String indexFieldNames;
        
        internal String indexName;
        
        internal TMasterDataLink masterLink;
        
        internal String tableName;
        
        /// <summary>
        /// -1 marks the index fields as stale so that GetIndexField refreshes indexFields before
        /// reading it; the constructor and SetIndexName set it.
        /// </summary>
        internal Int32 indexFieldCount;
        
        static TSQLTable() {
            // Forces Unit's static initializer to run before this class is used, because
            // PrepareStatement relies on Unit.SQLResourceMgr and Unit.AddQuoteCharToObjectName.
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        #region Methods

        /// <summary>
        /// Runs only when NativeCommand contains no '?' (Pos returns 0). It then appends one
        /// condition per parameter, e.g. params A (set) and B (null) give "... where (A = ?) and (B
        /// is NULL)".
        /// </summary>
        internal void AddParamsToNativeCommand() {
            if (Elrevia.Delphi.System.Unit .Pos("?",NativeCommand)==0) {
                Int32 paramIndex;
                Int32 paramEnd;
                paramEnd=((TCollection)(Params)).Count-1;
                paramIndex=0;
                // paramEnd is incremented to form an exclusive bound for the do-while; with zero
                // params the loop is skipped entirely.
                if (paramEnd>=paramIndex) {
                    paramEnd++;
                    do {
                        String comparison;
                        if (Params[paramIndex].IsNull) comparison="is NULL"; else comparison="= ?";
                        if (paramIndex==0) {
                            NativeCommand=Elrevia.Vcl.SysUtils.Unit .Format("%s%s(%s %s)",new Object[]{NativeCommand, " where ", Params[paramIndex].Name, comparison});
                        }
                        else {
                            NativeCommand=Elrevia.Vcl.SysUtils.Unit .Format("%s%s(%s %s)",new Object[]{NativeCommand, " and ", Params[paramIndex].Name, comparison});
                        }
                        paramIndex++;
                    } while (paramIndex != paramEnd);
                }
            }
        }

        internal String GetMasterFields() {
            return masterLink.FieldNames;
        }

        /// <summary>
        /// Returns null whenever IndexName is empty, even if IndexFieldNames is set.
        /// </summary>
        internal TField GetIndexField(Int32 i) {
            if (String.IsNullOrEmpty(IndexName)) {
                return null;
            }
            if (indexFieldCount==-1) {
                RefreshIndexFields();
            }
            return indexFields[i] as TField;
        }

        /// <summary>
        /// Yields 0 without an index name and the cached count when one is stored; otherwise it
        /// rescans IndexDefs through RefreshIndexFields.
        /// </summary>
        internal Int32 GetIndexFieldCount() {
            if (String.IsNullOrEmpty(IndexName)) {
                return 0;
            }
            else if (indexFieldCount>=0) {
                return indexFieldCount;
            }
            return RefreshIndexFields();
        }

        /// <summary>
        /// Loads the index definitions if there are none yet, then finds the first IndexDef whose
        /// name matches IndexName case-insensitively and adds its fields to indexFields in order.
        /// The count is returned to the caller, and indexFieldCount is not changed.
        /// </summary>
        internal Int32 RefreshIndexFields() {
            TField field;
            Int32 defIndex;
            Int32 defEnd;
            Int32 count;
            count=0;
            if (!FIndexDefsExist) AddIndexDefs(this,"");
            indexFields.Clear();
            defEnd=((TCollection)(IndexDefs)).Count-1;
            defIndex=0;
            if (defEnd>=defIndex) {
                defEnd++;
                do {
                    if (Elrevia.Vcl.SysUtils.Unit .WideCompareText(((TNamedItem)(IndexDefs[defIndex])).Name,IndexName)==0) {
                        Int32 pos;
                        String fields;
                        fields=IndexDefs[defIndex].Fields;
                        pos=1;
                        // pos is 1-based and ExtractFieldName advances it past each separator, so
                        // Fields "ID;NAME" yields ID and then NAME; a null Fields string gives no
                        // iterations.
                        while (pos<=(fields==null ? 0 : fields.Length)) {
                            field=FindField(Elrevia.Vcl.Db.Unit .ExtractFieldName(fields,ref pos));
                            // Stops at the first name with no matching field, so the list and
                            // count cover only the fields before it.
                            if (((Object)(field))==null) {
                                break;
                            }
                            indexFields.Add((Object)(field));
                            count++;
                        }
                        // Only the first matching definition is used.
                        break;
                    }
                    defIndex++;
                } while (defIndex != defEnd);
            }
            return count;
        }

        /// <summary>
        /// Has no effect when the value is unchanged, with null treated as "". At design time
        /// outside loading, it raises SNoTableName if no table is set.
        /// </summary>
        internal void SetIndexFieldNames(String Value) {
            if ((indexFieldNames ?? "")!=(Value ?? "")) {
                if ((((Int32)(TComponentHelper.get_ComponentState(this))) & csDesigning)!=0 && (((Int32)(TComponentHelper.get_ComponentState(this))) & csLoading)==0 && String.IsNullOrEmpty(TableName)) Elrevia.Vcl.Db.Unit .DatabaseError(Elrevia.Vcl.SqlConst.Unit .SNoTableName, this);
                indexFieldNames=Value;
                // Field names and an index name are kept exclusive. SetIndexName("") does not call
                // back here because it clears field names only for a non-empty value.
                if (!String.IsNullOrEmpty(indexFieldNames)) SetIndexName("");
                // Clearing the cached text and unpreparing makes the next PrepareStatement rebuild
                // the order by.
                FNativeCommand="";
                SetPrepared(false);
            }
        }

        /// <summary>
        /// The design-time table check runs before the equality test, so it also fires when the
        /// same value is assigned.
        /// </summary>
        internal void SetIndexName(String Value) {
            if ((((Int32)(TComponentHelper.get_ComponentState(this))) & csDesigning)!=0 && (((Int32)(TComponentHelper.get_ComponentState(this))) & csLoading)==0 && String.IsNullOrEmpty(TableName)) Elrevia.Vcl.Db.Unit .DatabaseError(Elrevia.Vcl.SqlConst.Unit .SNoTableName, this);
            if ((indexName ?? "")!=(Value ?? "")) {
                indexName=Value;
                FNativeCommand="";
                // IndexFieldNames is cleared only when a connection is assigned, and index
                // definitions are fetched for the new name only at design time outside loading.
                if (((Object)(FSQLConnection))!=((Object)(null)) && !String.IsNullOrEmpty(Value)) {
                    this.SetIndexFieldNames("");
                    if ((((Int32)(TComponentHelper.get_ComponentState(this))) & csDesigning)!=0 && (((Int32)(TComponentHelper.get_ComponentState(this))) & csLoading)==0) AddIndexDefs(this,Value);
                }
                SetPrepared(false);
            }
            // Reset even when the name is unchanged, so the next index-field access rescans.
            indexFieldCount=-1;
        }

        internal void SetMasterFields(String Value) {
            masterLink.FieldNames=Value;
            // During loading the dataset is not closed. Outside loading, the statement is freed
            // and FNativeCommand cleared, so the next open rebuilds the where clause from the new master
            // fields.
            if ((((Int32)(TComponentHelper.get_ComponentState(this))) & csLoading)==0) {
                Close();
                FreeStatement();
                FNativeCommand="";
            }
        }

        /// <summary>
        /// The table name also becomes the base command text. The cached statement is cleared so
        /// that PrepareStatement rebuilds it for the new table.
        /// </summary>
        internal void SetTableName(String Value) {
            if ((tableName ?? "")!=(Value ?? "")) {
                FNativeCommand="";
                tableName=Value;
                SetCommandText(Value);
            }
        }

        /// <summary>
        /// Returns the cached FNativeCommand when present, and falls back to the base query only
        /// while it is empty.
        /// </summary>
        internal override String GetQueryFromType() {
            if (!String.IsNullOrEmpty(FNativeCommand)) {
                return FNativeCommand;
            }
            return base.GetQueryFromType();
        }

        /// <summary>
        /// The master source is stored as the dataset's own DataSource. PrepareStatement checks
        /// FDataLink.DataSource to decide between a detail query and a plain table select.
        /// </summary>
        internal void SetMasterSource(TDataSource Value) {
            base.SetDataSource(Value);
        }

        /// <summary>
        /// After the cursor opens, index definitions are loaded once for plain table queries;
        /// detail queries skip this.
        /// </summary>
        protected internal override void OpenCursor(Boolean InfoQuery) {
            base.OpenCursor(InfoQuery);
            if (!isDetailQuery && !FIndexDefsExist) AddIndexDefs(this,"");
        }

        /// <summary>
        /// Reads the index schema of the table and joins, with ';', the COLUMN_NAME of every row
        /// whose INDEX_NAME equals name case-sensitively. Rows (PK,ID), (IX,NAME) and (PK,SEQ) with
        /// name PK give "ID;SEQ".
        /// </summary>
        private static String GetIndexNameFields(TSQLTable table, String name) {
            TCustomSQLDataSet schema=table.FSQLConnection.OpenSchemaTable(TSchemaType.stIndexes, table.TableName, "", "", "");
            // A null schema dataset is reported as a metadata error through SQLError.
            if (((Object)(schema))==null) {
                table.FSQLConnection.SQLError(65535, TSQLExceptionType.exceptMetaData, IntPtr.Zero);
            }
            StringBuilder fields;
            String result;
            try {
                fields=new StringBuilder(256);
                while (!schema.Eof) {
                    String current=Convert.ToString(schema.FieldByName("INDEX_NAME").Value);
                    if ((current ?? "")==(name ?? "")) {
                        if (fields.Length>0) {
                            fields.Append(';');
                        }
                        fields.Append(schema.FieldByName("COLUMN_NAME").AsString);
                    }
                    schema.Next();
                }
                result=fields.ToString();
            }
            finally {
                // The schema dataset is handed back to FSQLConnection even if reading it throws.
                table.FSQLConnection.FreeSchemaTable(schema);
            }
            return result;
        }

        /// <summary>
        /// Explicit field names win over an index name. Both empty gives "", and only the
        /// index-name case queries the schema.
        /// </summary>
        private static String GetTableIndexFields(TSQLTable table, String fieldNames, String name) {
            if (String.IsNullOrEmpty(fieldNames) && String.IsNullOrEmpty(name)) return "";
            else if (!String.IsNullOrEmpty(fieldNames)) return fieldNames;
            else return GetIndexNameFields(table, name);
        }

        #endregion Methods
        
        #region Properties

        [BrowsableAttribute(true)]
        [DefaultValueAttribute((Int16)(0))]
        public Boolean Active {
            get {
                return base.Active;
            }
            set {
                base.Active=value;
            }
        }

        [BrowsableAttribute(true)]
        public String IndexFieldNames {
            get {
                return indexFieldNames;
            }
            set {
                SetIndexFieldNames(value);
            }
        }

        [BrowsableAttribute(true)]
        public String IndexName {
            get {
                return indexName;
            }
            set {
                SetIndexName(value);
            }
        }

        /// <summary>
        /// The indexer is exposed under the name IndexFields, so callers read index fields by
        /// position through GetIndexField.
        /// </summary>
        [IndexerName("IndexFields")]
        [BrowsableAttribute(false)]
        public TField this[Int32 Index] {
            get {
                return GetIndexField(Index);
            }
            set {
                SetIndexField(Index, value);
            }
        }

        /// <summary>
        /// Copies Value into the field already at that position through Assign; the entry in
        /// indexFields is not replaced.
        /// </summary>
        protected internal void SetIndexField(Int32 Index, TField Value) {
            ((TField)(this[Index])).Assign(Value);
        }

        /// <summary>
        /// Computed on every read through GetIndexFieldCount, which may rescan IndexDefs.
        /// </summary>
        [BrowsableAttribute(false)]
        public Int32 IndexFieldCount {
            get {
                return  GetIndexFieldCount();
            }
        }

        protected internal TMasterDataLink MasterLink {
            get {
                return masterLink;
            }
        }

        [BrowsableAttribute(true)]
        public String MasterFields {
            get {
                return GetMasterFields();
            }
            set {
                SetMasterFields(value);
            }
        }

        [BrowsableAttribute(true)]
        public TDataSource MasterSource {
            get {
                return GetDataSource();
            }
            set {
                SetMasterSource(value);
            }
        }

        [BrowsableAttribute(true)]
        [DefaultValueAttribute(0)]
        public Int32 MaxBlobSize {
            get {
                return base.MaxBlobSize;
            }
            set {
                base.MaxBlobSize=value;
            }
        }

        [BrowsableAttribute(true)]
        public TSQLConnection SQLConnection {
            get {
                return base.SQLConnection;
            }
            [param: In]
            set {
                base.SQLConnection=value;
            }
        }

        [BrowsableAttribute(true)]
        public String TableName {
            get {
                return tableName;
            }
            set {
                SetTableName(value);
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Starts in table command mode with metadata retrieval on and the index fields marked
        /// stale. It creates the master link and field list that Dispose frees.
        /// </summary>
        public TSQLTable(Component AOwner) : base(AOwner) {
            FCommandType=TSQLCommandType.ctTable;
            FGetMetadata=true;
            indexFieldCount=-1;
            masterLink=(new TMasterDataLink(this));
            indexFields=(new TList());
        }

        /// <summary>
        /// Disposed_ guards against a second run. The owned link and list are freed before
        /// base.Dispose.
        /// </summary>
        public override void Dispose() {
            if (!Disposed_) {
                Object link;
                Object list;
                // FreeAndNil takes an Object by ref, so each field goes through a local, and the
                // field is then read back from that local.
                link=((Object)(masterLink));
                Elrevia.Vcl.SysUtils.Unit .FreeAndNil(ref link);
                masterLink=link as TMasterDataLink;
                list=((Object)(indexFields));
                Elrevia.Vcl.SysUtils.Unit .FreeAndNil(ref list);
                indexFields=list as TList;
                base.Dispose();
                Disposed_=true;
            }
        }

        #endregion Constructors
        
        #region Members

        /// <summary>
        /// Needs a non-empty table name, otherwise it raises SEmptySQLStatement. It builds the
        /// statement only when none is cached; a cached one gets its parameters appended instead.
        /// Either way the statement is prepared and registered, and the command type and text are
        /// restored to the table form.
        /// </summary>
        public override void PrepareStatement() {
            String quote;
            String table;
            String orderFields;
            Int32 condition;
            Int32 masterPos;
            Int32 detailPos;
            StringBuilder sql;
            String masterField;
            String detailField;
            String masterFields;
            String detailFields;
            table=tableName;
            if (String.IsNullOrEmpty(table)) Elrevia.Vcl.Db.Unit .DatabaseError(Elrevia.Vcl.SqlConst.Unit .SEmptySQLStatement, this);
            // A non-empty FNativeCommand means the statement text is already built. Every setter that changes
            // the table, index or master fields clears FNativeCommand, which forces a rebuild here.
            if (String.IsNullOrEmpty(FNativeCommand)) {
                quote=FSQLConnection.QuoteChar;
                sql=(new StringBuilder(" select * from ",512));
                // A detail query needs both a data source and MasterFields; missing either one
                // gives the ordered table select.
                if (((Object)(FDataLink.DataSource))!=((Object)(null)) && !String.IsNullOrEmpty(MasterFields)) {
                    sql.Append(Unit.AddQuoteCharToObjectName((TCustomSQLDataSet)(this),tableName,quote));
                    isDetailQuery=true;
                    masterPos=1;
                    detailPos=1;
                    condition=1;
                    masterFields=MasterFields;
                    detailFields=IndexFieldNames ?? "";
                    // masterPos and detailPos walk their lists independently. MasterFields
                    // "CustID;Region" with IndexFieldNames "CUST" gives " where CUST = :CustID and
                    // Region = :Region".
                    while (masterPos<=(masterFields==null ? 0 : masterFields.Length)) {
                        masterField=Elrevia.Vcl.Db.Unit .ExtractFieldName(masterFields,ref masterPos);
                        detailField=Elrevia.Vcl.Db.Unit .ExtractFieldName(detailFields,ref detailPos);
                        // An empty master name ends the where clause.
                        if (String.IsNullOrEmpty(masterField)) break;
                        if (condition==1) sql.Append(" where "); else sql.Append(" and ");
                        // If the detail list runs out, the master field name is also used as the
                        // detail column.
                        if (!String.IsNullOrEmpty(detailField)) sql.Append(detailField); else sql.Append(masterField);
                        sql.Append(" = :");
                        sql.Append(masterField);
                        condition++;
                    }
                    // The command type is switched to ctQuery before SetCommandText receives the
                    // built SQL, and the end of the method switches it back to ctTable.
                    FCommandType=TSQLCommandType.ctQuery;
                    SetCommandText(sql.ToString());
                }
                else {
                    isDetailQuery=false;
                    // The order by comes from IndexFieldNames, or from the schema columns of
                    // IndexName; ';' separators are turned into commas.
                    orderFields=GetTableIndexFields(this,IndexFieldNames,IndexName);
                    // Prefixes the table with FSchemaName and a dot only when FSchemaName is non-empty. Unit.AddQuoteCharToObjectName is
                    // given the quote character, so the whole name is passed through it.
                    if (!String.IsNullOrEmpty(FSchemaName)) sql.Append(Unit.AddQuoteCharToObjectName((TCustomSQLDataSet)(this),FSchemaName+"."+tableName,quote)); else sql.Append(Unit.AddQuoteCharToObjectName((TCustomSQLDataSet)(this),tableName,quote));
                    if (!String.IsNullOrEmpty(orderFields)) {
                        sql.Append(" order by ");
                        sql.Append(Elrevia.Vcl.SysUtils.Unit .StringReplace(orderFields,";",",",Elrevia.Vcl.SysUtils.TReplaceFlags.rfReplaceAll));
                    }
                    FCommandText=sql.ToString();
                }
            }
            else if (((TCollection)(Params)).Count>0) this.AddParamsToNativeCommand();
            // Each prepared table select is counted on the connection.
            FSQLConnection.FSelectStatements++;
            base.CheckStatement(false);
            // Prepares FNativeCommand, the text built above or the cached one. For a detail query that text
            // came from SetCommandText. The parameter count is the number of params, so each
            // ":field" written into the where clause must match a master-link parameter.
            Check(Elrevia.Vcl.DBXpress.Unit .ISQLCommand_prepare(FStatement,FNativeCommand,(UInt16)(ParamCount)),TSQLExceptionType.exceptCommand);
            Unit.SQLResourceMgr.AddCommand(FStatement);
            // Restoring ctTable and the table name keeps CommandType and CommandText showing the
            // table rather than the generated SQL.
            FCommandType=TSQLCommandType.ctTable;
            FCommandText=tableName;
        }

        /// <summary>
        /// Removes every row of the table with an unconditional delete, sent through
        /// SQLConnection.ExecuteDirect with TableName concatenated as given.
        /// </summary>
        public void DeleteRecords() {
            SQLConnection.ExecuteDirect("delete from "+TableName);
        }

        /// <summary>
        /// Fills List with the index names of tableName as reported by the connection.
        /// </summary>
        public void GetIndexNames(TStrings List) {
            FSQLConnection.GetIndexNames(tableName,List);
        }

        #endregion Members
    }
}
