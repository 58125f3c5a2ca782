/*
 * Binds datasets to SQL text, parameter lists and stored procedures, all running on a DBXpress
 * command handle. TSQLDataLink refreshes a detail dataset's parameters when its master changes,
 * but only while the detail is open. TSQLParams first rewrites the text through ParseSQL and then
 * chooses a scanner from the statement's first word. The scanners walk NextSQLToken output, record
 * the names of fields compared with a "?" placeholder and return a table name. TSQLQuery reparses
 * whenever its SQL list changes, rebuilding Params and the command text, and TSQLStoredProc sets
 * stored-procedure and package options before preparing.
 */
namespace Elrevia.Vcl.SqlExpr {
  using Elrevia.Vcl.DBCommon;
using Elrevia.Vcl;
using Elrevia.Delphi.System;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.StrUtils;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.SqlTimSt;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.FMTBcd;
using Elrevia.Vcl.SqlConst;
using Elrevia.Vcl.DBXpress;
using Elrevia.Vcl.SqlExpr;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
  /// <summary>
  /// Field order, Pack=1 and the fixed 1024-character inline string define the unmanaged layout, so
  /// reordering or resizing fields changes what native code reads.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Pack=1)]
  public struct SQLTRACEDesc {
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst=1024)]
    public string pszTrace;
    public int eTraceCat;
    public int ClientData;
    public ushort uTotalMsgLen;
  }

  /// <summary>
  /// Auto layout lets the runtime reorder fields, so this struct is for managed use and not for
  /// passing to native code.
  /// </summary>
  [StructLayout(LayoutKind.Auto)]
  public struct TSQLSchemaInfo {
    public TSchemaType FType;
    public string ObjectName, Pattern;
    public string PackageName;
  }

  public partial class TSQLDataLink : TDetailDataLink {
    internal TCustomSQLDataSet FDataSet;

    /// <summary>
    /// Refreshes parameters when the master's active state changes, but only if this detail dataset
    /// is already open.
    /// </summary>
    protected internal override void ActiveChanged() {
      if (FDataSet.Active)
        FDataSet.RefreshParams();
    }

    protected internal override void CheckBrowseMode() {
      if (FDataSet.Active)
        FDataSet.CheckBrowseMode();
    }

    protected internal override TDataSet GetDetailDataSet() {
      return FDataSet;
    }

    /// <summary>
    /// Only a null Field triggers a refresh, so editing a single master field leaves the detail
    /// parameters alone.
    /// </summary>
    protected internal override void RecordChanged(TField Field) {
      if ((Field == null) && FDataSet.Active)
        FDataSet.RefreshParams();
    }

    public TSQLDataLink(TCustomSQLDataSet ADataSet) {
      FDataSet = ADataSet;
    }
  }

  internal partial class TSQLParams : TParams {
    /// <summary>
    /// Names of fields matched to "?" placeholders, in the order found; it may hold fewer entries
    /// than Count.
    /// </summary>
    internal TStrings FFieldNames;
    internal bool FHasWhereClause;
    /// <summary>
    /// Returns the table name and appends placeholder field names to FFieldNames. A non-delete
    /// statement with " select " found from position 9 on is treated as containing a subquery and
    /// yields "". A delete with " select " beyond position 1 also yields "". Otherwise its first
    /// seven characters become " select *", so "delete from T where a = ?" is scanned as " select *
    /// from T where a = ?".
    /// </summary>
    internal string Check_select(string SQL, bool CheckWhereClause) {
      string Result;
      TSQLToken Token, LastTokenType, NextToken;
      bool ValuesMode;
      string NextTokenS = null;
      Result = "";
      if (!CheckWhereClause) {
        if (StrUtils.Unit.PosEx(" select ", SysUtils.Unit.LowerCase(SQL), 9) > 1)
          return Result;
      } else {
        if (Elrevia.Delphi.System.Unit.Pos(" select ", SysUtils.Unit.LowerCase(SQL)) > 1)
          return Result;
        SQL = " select * " + (SQL != null && SQL.Length >= 7 ? SQL.Substring(7) : "");
      }
      int I = 1;
      LastTokenType = TSQLToken.stUnknown;
      NextToken = TSQLToken.stUnknown;
      ValuesMode = false;
      string S;
      int J = 0;
      while (true) {
        Token = DBCommon.Unit.NextSQLToken(SQL, ref I, out S, LastTokenType);
        if (Token == TSQLToken.stWhere) {
          ValuesMode = true;
          NextToken = TSQLToken.stWhere;
        }
        else if (Token == TSQLToken.stTableName)
        {
          // A '.' right after the table token means the name is qualified, so the next token is
          // read and "S.T" yields "T".
          if ((I <= SQL.Length) && SQL[I - 1] == '.')
            DBCommon.Unit.NextSQLToken(SQL, ref I, out S, LastTokenType);
          Result = S;
        }
        else if ((Token == TSQLToken.stValue) && (NextToken == TSQLToken.stWhere))
          Token = TSQLToken.stFieldName;
        // LastTokenType keeps only clause-level tokens, giving NextSQLToken context for
        // classifying the next identifier.
        if ((Token >= TSQLToken.stSelect) && (Token < TSQLToken.stEnd)) LastTokenType = Token;
        if ((Token != TSQLToken.stFieldName) && (Token != TSQLToken.stEnd))
          continue;
        // Reads ahead past operators to the value compared with this field, stopping at the next
        // field name, the end, or a token in the value range below stLike.
        if (ValuesMode && (Token == TSQLToken.stFieldName))
          do
          {
            Token = DBCommon.Unit.NextSQLToken(SQL, ref I, out NextTokenS, LastTokenType);
            if ((Token >= TSQLToken.stSelect) && (Token < TSQLToken.stEnd)) LastTokenType = Token;
          } while ((Token != TSQLToken.stFieldName) && (Token != TSQLToken.stEnd) && ((Token < TSQLToken.stValue) || (Token >= TSQLToken.stLike)));
        // NextTokenS keeps its value across loop passes and is only reassigned by the read-ahead.
        if (NextTokenS == "?")
        {
          FFieldNames.Add(S);
          ++J;
        }
        // Stops once every parameter has a field name or the text runs out.
        if ((J == Count) || (Token == TSQLToken.stEnd))
          break;
      }
      // Falls back to the shared table-name extractor when no table token was seen.
      if (string.IsNullOrEmpty(Result)) Result = DBCommon.Unit.GetTableNameFromSQL(SQL);
      return Result;
    }

    /// <summary>
    /// Scans an update statement unless " select " occurs beyond position 1. The first two tokens
    /// are the keyword and the table name, with a qualified name handled as in Check_select. One
    /// more token is then consumed before setting LastTokenType to stSelect, so the following
    /// identifiers are read as field names. Field tokens containing "values(" or "values (" are
    /// skipped, and "?" matches are collected up to Count.
    /// </summary>
    internal string Check_update(string SQL) {
      TSQLToken Token, LastTokenType;
      string S;
      int I, J;
      string NextTokenS = null;
      string Result;
      Result = "";
      if (Elrevia.Delphi.System.Unit.Pos(" select ", SysUtils.Unit.LowerCase(SQL)) <= 1) {
        I = 1;
        LastTokenType = TSQLToken.stUnknown;
        DBCommon.Unit.NextSQLToken(SQL, ref I, out S, LastTokenType);
        DBCommon.Unit.NextSQLToken(SQL, ref I, out S, LastTokenType);
        if ((I <= SQL.Length) && SQL[I - 1] == '.')
          DBCommon.Unit.NextSQLToken(SQL, ref I, out S, LastTokenType);
        Result = S;
        DBCommon.Unit.NextSQLToken(SQL, ref I, out S, LastTokenType);
        J = 0;
        LastTokenType = TSQLToken.stSelect;
        while (true) {
          Token = DBCommon.Unit.NextSQLToken(SQL, ref I, out S, LastTokenType);
          if ((Token >= TSQLToken.stSelect) && (Token < TSQLToken.stEnd)) LastTokenType = Token;
          if ((Token != TSQLToken.stFieldName) && (Token != TSQLToken.stEnd))
            continue;
          if (Elrevia.Delphi.System.Unit.Pos("values(", SysUtils.Unit.LowerCase(S)) <= 0 && Elrevia.Delphi.System.Unit.Pos("values (", SysUtils.Unit.LowerCase(S)) <= 0)
          {
            if (Token == TSQLToken.stFieldName)
              do
              {
                Token = DBCommon.Unit.NextSQLToken(SQL, ref I, out NextTokenS, LastTokenType);
                if ((Token >= TSQLToken.stSelect) && (Token < TSQLToken.stEnd)) LastTokenType = Token;
              } while ((Token != TSQLToken.stFieldName) && (Token != TSQLToken.stEnd) && ((Token < TSQLToken.stValue) || (Token >= TSQLToken.stLike)));
            if (NextTokenS == "?")
            {
              FFieldNames.Add(S);
              ++J;
            }
          }
          if ((J == Count) || (Token == TSQLToken.stEnd))
            break;
        }
      }
      return Result;
    }

    /// <summary>
    /// Reads three tokens for the keyword, INTO and the table name, and returns the table name
    /// without collecting field names. If the token after the table is VALUES, it sets
    /// FHasWhereClause, which BindAllFields exposes.
    /// </summary>
    internal string Check_insert(string SQL) {
      string Result;
      TSQLToken Token;
      string S;
      int I;
      Result = "";
      if (Elrevia.Delphi.System.Unit.Pos(" select ", SysUtils.Unit.LowerCase(SQL)) <= 1) {
        I = 1;
        Token = TSQLToken.stUnknown;
        DBCommon.Unit.NextSQLToken(SQL, ref I, out S, Token);
        DBCommon.Unit.NextSQLToken(SQL, ref I, out S, Token);
        DBCommon.Unit.NextSQLToken(SQL, ref I, out S, Token);
        if ((I <= SQL.Length) && SQL[I - 1] == '.')
          DBCommon.Unit.NextSQLToken(SQL, ref I, out S, Token);
        Result = S;
        DBCommon.Unit.NextSQLToken(SQL, ref I, out S, Token);
        if (SysUtils.Unit.LowerCase(S) == "values")
          FHasWhereClause = true;
      }
      return Result;
    }

    public TSQLParams(MarshalByRefObject Owner) : base(Owner) {
      FHasWhereClause = false;
      FFieldNames = new TStringList();
    }

    /// <summary>
    /// Disposed_ makes repeat calls do nothing; the base is disposed before the name list is freed.
    /// </summary>
    public override void Dispose() {
      if (!Disposed_) {
        base.Dispose();
        object Obj = FFieldNames;
        SysUtils.Unit.FreeAndNil(ref Obj);
        FFieldNames = Obj as TStrings;
        Disposed_ = true;
      }
    }

    public string GetFieldName(int index) {
      return FFieldNames[index];
    }

    /// <summary>
    /// SQL is passed by ref so the caller receives ParseSQL's rewritten text. The scanner is chosen
    /// from the lowercased first six characters, so text with leading spaces or another first word
    /// returns "".
    /// </summary>
    public string Parse(ref string SQL, bool DoCreate) 
    {
      SQL = ParseSQL(SQL, DoCreate);
      string S = SysUtils.Unit.LowerCase(SQL != null && SQL.Length > 6 ? SQL.Substring(0, 6) : SQL);
      if (S == "select")
        return Check_select(SQL, false);
      else if (S == "delete")
        return Check_select(SQL, true);
      else if (S == "insert")
        return Check_insert(SQL);
      else if (S == "update")
        return Check_update(SQL);
      else return "";
    }

    [Browsable(false)]
    public bool BindAllFields {
      get {
        return FHasWhereClause;
      }
    }
  }

  public partial class TSQLDataSet : TCustomSQLDataSet {
    /// <summary>
    /// Datasets created here default to the query command type and start read-only.
    /// </summary>
    public TSQLDataSet(Component AOwner) : base(AOwner) {
      FCommandType = TSQLCommandType.ctQuery;
      FReadOnly = true;
    }

    public int ExecSQL([Optional, DefaultParameterValue(false)] bool ExecDirect) {
      return InternalExecSQL(ExecDirect);
    }

    /// <summary>
    /// These wrappers republish the inherited members with designer-visible attributes and add no
    /// behaviour of their own.
    /// </summary>
    [Browsable(true)]
    public string CommandText {
      get {
        return base.CommandText;
      }
      set {
        base.CommandText = value;
      }
    }

    [Browsable(true), DefaultValue((short)0)]
    public TSQLCommandType CommandType {
      get {
        return base.CommandType;
      }
      set {
        base.CommandType = value;
      }
    }

    [Browsable(true)]
    public TDataSource DataSource {
      get {
        return base.DataSource;
      }
      set {
        base.DataSource = value;
      }
    }

    [Browsable(true), DefaultValue(0)]
    public int MaxBlobSize {
      get {
        return base.MaxBlobSize;
      }
      set {
        base.MaxBlobSize = value;
      }
    }

    [Browsable(true), DefaultValue((short)(-1))]
    public bool ParamCheck {
      get {
        return base.ParamCheck;
      }
      set {
        base.ParamCheck = value;
      }
    }

    [Browsable(true)]
    public TParams Params {
      get {
        return base.Params;
      }
      set {
        base.Params = value;
      }
    }

    [Browsable(true)]
    public string SortFieldNames {
      get {
        return base.SortFieldNames;
      }
      set {
        base.SortFieldNames = value;
      }
    }

    [Browsable(true)]
    public TSQLConnection SQLConnection {
      get {
        return base.SQLConnection;
      }
      set {
        base.SQLConnection = value;
      }
    }
  }

  public partial class TSQLQuery : TCustomSQLDataSet {
    internal TStrings FQuery;
    internal string FText;
    /// <summary>
    /// OnChange handler for the SQL list. While the component is being read, it only rewrites the
    /// text and keeps the loaded Params. Otherwise it closes and unprepares the dataset and builds
    /// fresh parameters. AssignValues copies the old values onto the new set before FParams is
    /// replaced, so matching values survive an edit. Every path ends by storing the resulting text
    /// as the command text.
    /// </summary>
    internal void sql_changing(object Sender) {
      if ((TComponentHelper.get_ComponentState(this) & TComponentState.csReading) == 0) {
        Close();
        SetPrepared(false);
        if (ParamCheck || ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0)) {
          TSQLParams P = new TSQLParams(this);
          try {
            FText = SQL.Text;
            P.Parse(ref FText, true);
            P.AssignValues(FParams);
            FParams.Clear();
            FParams.Assign(P);
          } finally {
            P.Free();
          }
        } else FText = SQL.Text;
        // Notifies attached controls that a property changed after the parameter list was
        // replaced.
        DataEvent(TDataEvent.dePropertyChange, null);
      } else FText = FParams.ParseSQL(SQL.Text, false);
      SetFCommandText(FText);
    }

    /// <summary>
    /// Identical text is ignored, so no close or reparse happens. BeginUpdate/EndUpdate makes the
    /// assignment reach sql_changing as one change rather than one per line.
    /// </summary>
    internal void SetSQL(TStrings Value) {
      if (SQL.Text != Value.Text) {
        Close();
        SQL.BeginUpdate();
        try {
          SQL.Assign(Value);
        } finally {
          SQL.EndUpdate();
        }
      }
    }

    /// <summary>
    /// The OnChange hook is attached after FQuery exists, because SQL returns FQuery.
    /// </summary>
    public TSQLQuery(Component AOwner) : base(AOwner) {
      FCommandType = TSQLCommandType.ctQuery;
      FQuery = new TStringList();
      FReadOnly = false;
      (SQL as TStringList).OnChange = sql_changing;
    }

    /// <summary>
    /// FQuery is freed before the base is disposed, which is the reverse of TSQLParams' order.
    /// </summary>
    public override void Dispose() {
      if (!Disposed_) {
        object Obj = FQuery;
        SysUtils.Unit.FreeAndNil(ref Obj);
        FQuery = Obj as TStrings;
        base.Dispose();
        Disposed_ = true;
      }
    }

    public int ExecSQL([Optional, DefaultParameterValue(false)] bool ExecDirect) {
      return InternalExecSQL(ExecDirect);
    }

    /// <summary>
    /// Raises a database error for empty command text. A leading SELECT increments the connection's
    /// select counter before the statement is checked. It then prepares the native command with the
    /// current parameter count and registers the handle with the resource manager.
    /// </summary>
    public override void PrepareStatement() {
      if (string.IsNullOrEmpty(FCommandText))
        SetSQL(SQL);
      TSQLToken Token = TSQLToken.stUnknown;
      int I;
      string S;
      string SQLText = CommandText;
      if (string.IsNullOrEmpty(SQLText))
        Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.LoadResString(typeof(SqlConst.Unit), "Elrevia.Vcl.SqlConst:SEmptySQLStatement"), this);
      I = 1;
      Token = DBCommon.Unit.NextSQLToken(CommandText, ref I, out S, Token);
      if (Token == TSQLToken.stSelect)
        FSQLConnection.FSelectStatements++;
      CheckStatement(false);
      Check(DBXpress.Unit.ISQLCommand_prepare(FStatement, FNativeCommand, (ushort)ParamCount), TSQLExceptionType.exceptCommand);
      Unit.SQLResourceMgr.AddCommand(FStatement);
    }

    [Browsable(false)]
    public int RowsAffected {
      get {
        return base.RowsAffected;
      }
    }

    /// <summary>
    /// Holds the text produced by sql_changing, after parameter parsing when ParamCheck or design
    /// mode applies.
    /// </summary>
    [Browsable(false)]
    public string Text {
      get {
        return FText;
      }
    }

    [Browsable(true)]
    public TDataSource DataSource {
      get {
        return base.DataSource;
      }
      set {
        base.DataSource = value;
      }
    }

    [Browsable(true), DefaultValue((short)0)]
    public bool GetMetadata {
      get {
        return base.GetMetadata;
      }
      set {
        base.GetMetadata = value;
      }
    }

    [Browsable(true), DefaultValue(0)]
    public int MaxBlobSize {
      get {
        return base.MaxBlobSize;
      }
      set {
        base.MaxBlobSize = value;
      }
    }

    [DefaultValue((short)(-1)), Browsable(true)]
    public bool ParamCheck {
      get {
        return base.ParamCheck;
      }
      set {
        base.ParamCheck = value;
      }
    }

    [Browsable(true)]
    public TParams Params {
      get {
        return base.Params;
      }
      set {
        base.Params = value;
      }
    }

    [Browsable(true)]
    public TStrings SQL {
      get {
        return FQuery;
      }
      set {
        SetSQL(value);
      }
    }

    [Browsable(true)]
    public TSQLConnection SQLConnection {
      get {
        return base.SQLConnection;
      }
      set {
        base.SQLConnection = value;
      }
    }
  }

  public partial class TSQLStoredProc : TCustomSQLDataSet {
    internal string FProcedureName;
    internal string FPackageName;
    /// <summary>
    /// Changing the name discards the cached procedure parameters so they are fetched again for the
    /// new procedure.
    /// </summary>
    internal void set_name(string Value) {
      FProcedureName = Value;
      SetCommandText(Value);
      if (FProcParams != null) Unit.FreeProcParams(ref FProcParams);
    }

    /// <summary>
    /// A null package name equals "", and the comparison is case-sensitive. A change clears the
    /// procedure name and command text, so PackageName has to be set before StoredProcName.
    /// </summary>
    internal void SetPackageName(string Value) {
      if ((FPackageName ?? "") != (Value ?? "")) {
        FPackageName = Value;
        FSchemaInfo.PackageName = Value;
        if (FProcParams != null) Unit.FreeProcParams(ref FProcParams);
        FProcedureName = "";
        SetCommandText("");
      }
    }

    public TSQLStoredProc(Component AOwner) : base(AOwner) {
      FCommandType = TSQLCommandType.ctStoredProc;
      FReadOnly = true;
    }

    /// <summary>
    /// Always executes through the prepared path, with direct execution off.
    /// </summary>
    public virtual int ExecProc() {
      return InternalExecSQL(false);
    }

    public TCustomSQLDataSet NextRecordSet() {
      // FGetNextRecordSet stays set only while the next result set is opened and is reset even if
      // opening throws.
      FGetNextRecordSet = true;
      // Going inactive, closing the cursor and marking FieldDefs stale lets the reopen rebuild
      // fields for the next result's columns; the same component is returned.
      SetState(TDataSetState.dsInactive);
      CloseCursor();
      if (FieldDefs != null) FieldDefs.Updated = false;
      try {
        Active = true;
      } finally {
        FGetNextRecordSet = false;
      }
      return this;
    }

    /// <summary>
    /// Sets the stored-procedure and package options on the handle before preparing. With schema
    /// "S" and command "P", the text "S.P" is quoted using the connection's quote character. The
    /// prepared handle is then registered with the resource manager.
    /// </summary>
    public override void PrepareStatement() {
      string quote = FSQLConnection.QuoteChar;
      if (string.IsNullOrEmpty(FCommandText)) set_name(FProcedureName);
      string SQLCommand;
      string SQLText = CommandText;
      if (string.IsNullOrEmpty(SQLText))
        Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.LoadResString(typeof(SqlConst.Unit), "Elrevia.Vcl.SqlConst:SEmptySQLStatement"), this);
      CheckStatement(false);
      Check(DBXpress.Unit.ISQLCommand_SetOption(FStatement, TSQLCommandOption.eCommStoredProc, 1), TSQLExceptionType.exceptCommand);
      Check(DBXpress.Unit.ISQLCommand_SetOption(FStatement, TSQLCommandOption.eCommPackageName, FPackageName), TSQLExceptionType.exceptCommand);
      if (!string.IsNullOrEmpty(FSchemaName)) 
        SQLCommand = Unit.AddQuoteCharToObjectName(this, FSchemaName + "." + FNativeCommand, quote);
      else SQLCommand = Unit.AddQuoteCharToObjectName(this, FNativeCommand, quote);
      Check(DBXpress.Unit.ISQLCommand_prepare(FStatement, SQLCommand, (ushort)ParamCount), TSQLExceptionType.exceptCommand);
      Unit.SQLResourceMgr.AddCommand(FStatement);
    }

    [Browsable(true), DefaultValue(0)]
    public int MaxBlobSize {
      get {
        return base.MaxBlobSize;
      }
      set {
        base.MaxBlobSize = value;
      }
    }

    [Browsable(true), DefaultValue((short)(-1))]
    public bool ParamCheck {
      get {
        return base.ParamCheck;
      }
      set {
        base.ParamCheck = value;
      }
    }

    [Browsable(true)]
    public TParams Params {
      get {
        return base.Params;
      }
      set {
        base.Params = value;
      }
    }

    [Browsable(true)]
    public string PackageName {
      get {
        return FPackageName;
      }
      set {
        SetPackageName(value);
      }
    }

    [Browsable(true)]
    public TSQLConnection SQLConnection {
      get {
        return base.SQLConnection;
      }
      set {
        base.SQLConnection = value;
      }
    }

    [Browsable(true)]
    public string StoredProcName {
      get {
        return FProcedureName;
      }
      set {
        set_name(value);
      }
    }
  }
}
