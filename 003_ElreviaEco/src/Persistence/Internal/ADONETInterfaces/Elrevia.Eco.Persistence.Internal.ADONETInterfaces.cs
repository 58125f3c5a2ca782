/*
 * Wraps an ADO.NET connection as the database interface used by the persistence layer. It hands
 * out command adapters bound to whichever transaction is active, and rewrites command text that
 * marks parameters as ":Name" into the form the ParameterMode selects. CreateCommand counts each
 * command it hands out and ReleaseQuery counts each one returned; Close compares these counters,
 * commits any implicit transaction still open, resets the counters and reports any mismatch
 * through Assert. Explicit transactions run through StartTransaction and then Commit or RollBack.
 * Implicit ones run through StartImplicitTransaction and EndImplicitTransaction, and
 * StartTransaction asserts if an implicit one is still open. Every parameter rewrite scans the
 * text with FindFirstParam, which uses 1-based positions.
 */
#pragma warning disable 109
namespace Elrevia.Eco.Persistence.Internal.ADONETInterfaces {
  using Elrevia.Delphi.System;
  using Elrevia.Eco;
  using Elrevia.Eco.Internal;
  using Elrevia.Eco.Internal.BoldDBInterfaces;
  using Elrevia.Eco.Internal.BoldDefs;
  using Elrevia.Eco.Internal.PersistenceConst;
  using Elrevia.Eco.Persistence;
  using Elrevia.Eco.Persistence.Configuration;
  using System;
  using System.ComponentModel;
  using System.Collections;
  using System.Collections.Generic;
  using System.Collections.Specialized;
  using System.Data;
  using System.Data.Common;
  using System.Windows.Forms;
  using System.Runtime;
  using System.Runtime.InteropServices;
  using System.Runtime.CompilerServices;
  using System.Reflection;
  using Elrevia.Vcl;
  public abstract partial class AbstractDbConnectionAdapter : global::Elrevia.Eco.Internal.BoldDBInterfaces.IBoldDataBase {
    
    /// <summary>
    /// The explicit transaction, or null when none is open; InTransaction is derived from it, and
    /// CreateCommand binds new commands to it first.
    /// </summary>
    internal IDbTransaction Transaction;
    internal IDbConnection m_DBConnection;
    internal global::Elrevia.Eco.Persistence.Configuration.SqlDatabaseConfig m_SQLDatabaseConfig;
    /// <summary>
    /// Bookkeeping counters that Close compares and then resets to zero; CreateCommand raises
    /// FAllocatedQueries and ReleaseQuery raises FDeAllocatedQueries.
    /// </summary>
    internal int FAllocatedQueries;
    internal int FDeAllocatedQueries;
    internal int FOpenedQueries;
    internal int FClosedQueries;
    internal int FUncommitedQueries;
    /// <summary>
    /// Set by StartImplicitTransaction and cleared by EndImplicitTransaction or by Close, which
    /// commits it if it is still open.
    /// </summary>
    internal IDbTransaction FImplicitTransaction;
    /// <summary>
    /// While true, commands created outside an explicit transaction are bound to
    /// FImplicitTransaction.
    /// </summary>
    internal bool FUseImplicitTransactions;
    /// <summary>
    /// The constructor sets this to pmUnknown, so HandleCommandParameters throws until a concrete
    /// mode is assigned.
    /// </summary>
    internal QueryParameterMode FParameterMode;
    
    #region AbstractDbConnectionAdapter STANDARD VIRTUAL METHODS
    protected internal abstract void MakeParameterNullable(IDataParameter Parameter);
    
    /// <summary>
    /// Selects the rewrite for the current mode; pmUnknown throws, and a mode outside the four
    /// cases leaves the result null.
    /// </summary>
    protected internal virtual string HandleCommandParameters(string CommandText, IDataParameterCollection Parameters) {
      string Result = default(string);
      switch (ParameterMode) {
        case QueryParameterMode.pmLiterals:
          Result = ConvertParametersToLiterals(CommandText, Parameters);
          break;
        case QueryParameterMode.pmQuestionMarks:
          Result = ConvertParametersToQuestionMarks(CommandText, Parameters);
          break;
        case QueryParameterMode.pmAtPrefix:
          Result = ConvertParametersToAtPrefix(CommandText, Parameters);
          break;
        case QueryParameterMode.pmUnknown:
          throw new EcoException(global::Elrevia.Eco.Internal.PersistenceConst.Unit.sUnknownParameterMode);
      }
      
      return Result;
    }
    
    protected internal virtual bool AlwaysReadInTransactions() {
      return false;
    }
    
    /// <summary>
    /// Providers that don't override this throw, with the runtime class name and the method name in
    /// the message.
    /// </summary>
    public virtual string GetPrimaryIndexColumnsForTable(string TableName) {
      throw new EcoException(global::Elrevia.Eco.Internal.PersistenceConst.Unit.sGetPrimaryIndexNotImplemented, new object[] {
        ClassName(ClassType() as MetaClass),
        "GetPrimaryIndexColumnsForTable"}, default);
    }
    public virtual DataTable GetIndexDefsForTable(string TableName) {
      throw new EcoException(global::Elrevia.Eco.Internal.PersistenceConst.Unit.sGetPrimaryIndexNotImplemented, new object[] {
        ClassName(ClassType() as MetaClass),
        "GetIndexDefsForTable"}, default);
    }
    /// <summary>
    /// An explicit transaction takes precedence over the implicit one. Every command made here must
    /// go back through ReleaseQuery, or Close reports a mismatch between allocated and returned
    /// queries.
    /// </summary>
    protected internal virtual AbstractDbCommandAdapter CreateCommand() {
      AbstractDbCommandAdapter Result = default(AbstractDbCommandAdapter);
      IDbCommand Command = DbConnection.CreateCommand();
      Command.Connection = DbConnection;
      if (InTransaction) {
        Command.Transaction = CurrentTransaction;
      }
      else if (FUseImplicitTransactions) {
        Command.Transaction = ImplicitTransaction;
      }
      
      Result = new AbstractDbCommandAdapter(Command, this);
      FAllocatedQueries = FAllocatedQueries + 1;
      return Result;
    }
    #endregion
    
    /// <summary>
    /// Positions are 1-based, so Text[start - 1] is the character at position start. On success,
    /// start points at the colon and stop at the first position after the name. For example, in
    /// "a=:Id1 " with start 1, the colon is at 3 and stop runs over I, d and 1 to 7, so callers
    /// take Substring(3, 7 - 3 - 1), which is "Id1". Any colon counts, even one followed by no name
    /// character, which yields an empty name. When nothing is found, start ends at Length + 1; null
    /// or empty text returns false at once.
    /// </summary>
    protected internal bool FindFirstParam(string Text, ref int start, ref int stop) {
      bool Result = default(bool);
      int EndPos = default(int);
      Result = false;
      EndPos = (Text == null) ? 0 : Text.Length;
      while (!Result && (start <= EndPos)) {
        if ((Text[start - 1] == ':')) {
          stop = start + 1;
          while ((stop <= EndPos) && (((Text[stop - 1] >= '0') && (Text[stop - 1] <= '9')) || ((Text[stop - 1] >= 'A') && (Text[stop - 1] <= 'Z')) || (Text[stop - 1] == '_') || ((Text[stop - 1] >= 'a') && (Text[stop - 1] <= 'z')))) {
            stop = stop + 1;
          }
          
          Result = true;
          break;
        }
        
        start = start + 1;
      }
      
      return Result;
    }
    
    /// <summary>
    /// The returned transaction must later be passed to EndImplicitTransaction. Setting the flag
    /// makes later CreateCommand calls outside an explicit transaction attach to it.
    /// </summary>
    protected internal IDbTransaction StartImplicitTransaction() {
      IDbTransaction Result = default(IDbTransaction);
      if ((FImplicitTransaction != null)) {
        Elrevia.Delphi.System.Unit.Assert("Multiple implicit transactions", "C:\\Builds\\TP\\bold\\Source\\Persistence\\ADONET\\Elrevia.Eco.Persistence.Internal.ADONETinterfaces.pas", 391);
      }
      
      FImplicitTransaction = m_DBConnection.BeginTransaction();
      Result = FImplicitTransaction;
      FUseImplicitTransactions = true;
      return Result;
    }
    
    /// <summary>
    /// The flag is cleared before the commit, so if Commit throws, the field still holds the
    /// transaction while the flag is off.
    /// </summary>
    protected internal void EndImplicitTransaction(IDbTransaction t) {
      if ((t != FImplicitTransaction)) {
        Elrevia.Delphi.System.Unit.Assert("Unexpected implicit transaction", "C:\\Builds\\TP\\bold\\Source\\Persistence\\ADONET\\Elrevia.Eco.Persistence.Internal.ADONETinterfaces.pas", 399);
      }
      
      FUseImplicitTransactions = false;
      t.Commit();
      FImplicitTransaction = null;
    }
    
    /// <summary>
    /// Replaces each ":Name" with "?" and reorders the collection so that position matches order of
    /// appearance. For example, "x=:B and y=:A" with parameters [A, B] first moves B to slot 0,
    /// giving [B, A]; A is then already at slot 1, and the text becomes "x=? and y=?".
    /// </summary>
    protected internal string ConvertParametersToQuestionMarks(string CommandText, IDataParameterCollection Parameters) {
      string Result = default(string);
      IList PList = default(IList);
      string ParamName = default(string);
      string SourceText = default(string);
      int FirstPos = default(int);
      int UsedParams = default(int);
      int Index = default(int);
      int StopPos = default(int);
      IDataParameter p = default(IDataParameter);
      int NumberOfParams = Parameters.Count;
      SourceText = CommandText;
      FirstPos = 1;
      UsedParams = 0;
      PList = Parameters as IList;
      // FirstPos isn't advanced because the "?" that replaced the colon is not a colon, so the
      // next scan moves past it.
      while (FindFirstParam(SourceText, ref FirstPos, ref StopPos)) {
        ParamName = SourceText.Substring(FirstPos + 1 - 1, StopPos - FirstPos - 1);
        // Removes the colon together with the name (StopPos - FirstPos characters), then puts the
        // single "?" in its place.
        SourceText = SourceText.Remove(FirstPos - 1, StopPos - FirstPos);
        SourceText = SourceText.Insert(FirstPos - 1, "?");
        Index = Parameters.IndexOf(ParamName);
        if (Index == -1) {
          throw new EBoldInternal("Unable to find parameter %s in the paramlist", new object[] {
			ParamName}, default);
        }
        
        // An index below UsedParams means the parameter was already bound to an earlier "?", so
        // using a name twice throws.
        if (Index != UsedParams) {
          if (Index < UsedParams) {
            throw new EcoException(global::Elrevia.Eco.Internal.PersistenceConst.Unit.sCannotReuseParameters);
          }
          
          p = PList[Index] as IDataParameter;
          PList.RemoveAt(Index);
          Parameters.Insert(UsedParams, p as object);
        }
        
        UsedParams = UsedParams + 1;
      }
      
      Result = SourceText;
      // Moving items must leave the count unchanged; any difference throws.
      if ((NumberOfParams != Parameters.Count)) {
        throw new EBoldInternal("Wrong number if parameters in list now");
      }
      
      return Result;
    }
    
    /// <summary>
    /// Keeps the names in the text but swaps each leading ":" for "@", and gives the matching
    /// parameter the same "@" prefix.
    /// </summary>
    protected internal string ConvertParametersToAtPrefix(string CommandText, IDataParameterCollection Parameters) {
      string Result = default(string);
      string ParamName = default(string);
      int FirstPos = default(int);
      int StopPos = default(int);
      IList PList = default(IList);
      int Index = default(int);
      IDataParameter p = default(IDataParameter);
      Result = CommandText;
      FirstPos = 1;
      PList = Parameters as IList;
      while (FindFirstParam(Result, ref FirstPos, ref StopPos)) {
        ParamName = Result.Substring(FirstPos + 1 - 1, StopPos - FirstPos - 1);
        // Substring(FirstPos) starts just after the colon, because the colon sits at 0-based index
        // FirstPos - 1.
        Result = Result.Substring(0, FirstPos - 1) + "@" + Result.Substring(FirstPos);
        Index = Parameters.IndexOf(ParamName);
        if (Index == -1) {
          throw new EBoldInternal("Unable to find parameter %s in the paramlist", new object[] {
			ParamName}, default);
        }
        
        p = PList[Index] as IDataParameter;
        p.ParameterName = "@" + p.ParameterName;
        // Resumes after the name, since the "@" left in place would not stop the scan anyway.
        FirstPos = StopPos;
      }
      
      return Result;
    }
    
    /// <summary>
    /// Inlines parameter values into the text and then empties the collection, since the text no
    /// longer refers to it.
    /// </summary>
    protected internal string ConvertParametersToLiterals(string CommandText, IDataParameterCollection Parameters) {
      string Result = default(string);
      string ParamName = default(string);
      string ReplaceWith = default(string);
      int FirstPos = default(int);
      int StopPos = default(int);
      IDataParameter p = default(IDataParameter);
      Result = CommandText;
      FirstPos = 1;
      while (FindFirstParam(Result, ref FirstPos, ref StopPos)) {
        ParamName = Result.Substring(FirstPos + 1 - 1, StopPos - FirstPos - 1);
        Result = Result.Remove(FirstPos - 1, StopPos - FirstPos);
        p = Parameters[ParamName] as IDataParameter;
        // DBNull becomes the keyword NULL without quotes.
        if (p.Value is DBNull) {
          ReplaceWith = "NULL";
        }
        else if (((p.DbType == DbType.AnsiString) || (p.DbType == DbType.String) || (p.DbType == DbType.AnsiStringFixedLength) || (p.DbType == DbType.StringFixedLength))) {
          // Embedded single quotes are doubled, so a value of O'Brien becomes 'O''Brien'.
          ReplaceWith = "'" + p.Value.ToString().Replace("'", "''") + "'";
        }
        else if (((p.DbType == DbType.Date) || (p.DbType == DbType.Time) || (p.DbType == DbType.DateTime))) {
          // Date and time values are quoted as ToString renders them, which follows the current
          // culture.
          ReplaceWith = "'" + p.Value.ToString() + "'";
        }
        else {
          ReplaceWith = p.Value.ToString();
        }
        
        Result = Result.Insert(FirstPos - 1, ReplaceWith);
        // Skips past the inserted literal, so a colon inside a value is never taken as a
        // parameter.
        FirstPos = FirstPos + ReplaceWith.Length;
      }
      
      Parameters.Clear();
      return Result;
    }
    
    protected internal IDbTransaction CurrentTransaction {
      get { return Transaction; }
    }
    
    protected internal IDbTransaction ImplicitTransaction {
      get { return FImplicitTransaction; }
    }
    
    protected internal bool InImplicitTransaction {
      get { return FUseImplicitTransactions; }
    }
    
    protected internal int AllocatedQueries {
      get { return FAllocatedQueries; }
      set { FAllocatedQueries = value; }
    }
    
    /// <summary>
    /// Both checks run before BeginTransaction, so only one transaction, explicit or implicit, is
    /// open at a time.
    /// </summary>
    public void StartTransaction() {
      if ((FImplicitTransaction != null)) {
        Elrevia.Delphi.System.Unit.Assert("An implicit read transaction is already in progress", "C:\\Builds\\TP\\bold\\Source\\Persistence\\ADONET\\Elrevia.Eco.Persistence.Internal.ADONETinterfaces.pas", 349);
      }
      
      if ((Transaction != null)) {
        Elrevia.Delphi.System.Unit.Assert("A transaction is already in progress", "C:\\Builds\\TP\\bold\\Source\\Persistence\\ADONET\\Elrevia.Eco.Persistence.Internal.ADONETinterfaces.pas", 350);
      }
      
      Transaction = m_DBConnection.BeginTransaction();
    }
    
    /// <summary>
    /// Clearing the field makes InTransaction false, so later commands are no longer bound to it;
    /// if Commit throws, the field keeps the transaction.
    /// </summary>
    public void Commit() {
      if ((Transaction == null)) {
        Elrevia.Delphi.System.Unit.Assert("Assertion failure", "C:\\Builds\\TP\\bold\\Source\\Persistence\\ADONET\\Elrevia.Eco.Persistence.Internal.ADONETinterfaces.pas", 226);
      }
      
      Transaction.Commit();
      Transaction = null;
    }
    
    public void RollBack() {
      if ((Transaction == null)) {
        Elrevia.Delphi.System.Unit.Assert("Assertion failure", "C:\\Builds\\TP\\bold\\Source\\Persistence\\ADONET\\Elrevia.Eco.Persistence.Internal.ADONETinterfaces.pas", 342);
      }
      
      Transaction.Rollback();
      Transaction = null;
    }
    
    public void Open() {
      m_DBConnection.Open();
    }
    
    /// <summary>
    /// Builds a report of unbalanced counters and of a leftover implicit transaction, which it
    /// commits. It closes the connection and resets the counters before asserting, so the
    /// connection is closed whether or not Assert raises. For example, 3 allocated and 2 returned
    /// adds "Allocated queries: 3 returned: 2".
    /// </summary>
    public void Close() {
      string StatusMsg = default(string);
      StatusMsg = "";
      if (FAllocatedQueries != FDeAllocatedQueries) {
        StatusMsg = StatusMsg + Elrevia.Vcl.SysUtils.Unit.Format("Allocated queries: %d returned: %d\r\n", new object[] {
																														  FAllocatedQueries,
																														  FDeAllocatedQueries});
      }
      
      if (FOpenedQueries != FClosedQueries) {
        StatusMsg = StatusMsg + Elrevia.Vcl.SysUtils.Unit.Format("Opened queries: %d Closed: %d\r\n", new object[] {
																													 FOpenedQueries,
																													 FClosedQueries});
      }
      
      if ((FImplicitTransaction != null)) {
        FImplicitTransaction.Commit();
        FImplicitTransaction = null;
        StatusMsg = StatusMsg + "Uncommited implicit transactions active" + "\r\n";
      }
      
      m_DBConnection.Close();
      FAllocatedQueries = 0;
      FDeAllocatedQueries = 0;
      FOpenedQueries = 0;
      FClosedQueries = 0;
      FUncommitedQueries = 0;
      if (StatusMsg != "") {
        Elrevia.Delphi.System.Unit.Assert(StatusMsg, "C:\\Builds\\TP\\bold\\Source\\Persistence\\ADONET\\Elrevia.Eco.Persistence.Internal.ADONETinterfaces.pas", 221);
      }
      
    }
    
    public bool InTransaction {
      get {
        return Transaction != null;
      }
    }
    
    /// <summary>
    /// Equality with Open means that combined states such as Open together with Executing read as
    /// false.
    /// </summary>
    public bool get_Connected() {
      return m_DBConnection.State == ConnectionState.Open;
    }
    
    public IBoldQuery GetQuery() {
      return CreateCommand() as IBoldQuery;
    }
    /// <summary>
    /// Query must be an AbstractDbCommandAdapter; any other object leaves C null and fails at
    /// IsOpen. The underlying command is disposed and the caller's reference is set to null.
    /// </summary>
    public void ReleaseQuery(ref IBoldQuery Query) {
      AbstractDbCommandAdapter C = default(AbstractDbCommandAdapter);
      object Temp = default(object);
      Temp = Query as object;
      C = Temp as AbstractDbCommandAdapter;
      if (C.IsOpen()) {
        C.Close();
      }
      
      // While an implicit transaction exists, the command is detached from it before disposal.
      if ((FImplicitTransaction != null)) {
        C.ClearTransaction();
      }
      
      C.FQuery.Dispose();
      C.FQuery = null;
      Query = null;
      FDeAllocatedQueries = FDeAllocatedQueries + 1;
    }
    public IBoldExecQuery GetExecQuery() {
      return GetQuery() as IBoldExecQuery;
    }
    /// <summary>
    /// The exec query is released as a plain query; afterwards Q is null, so the caller's reference
    /// ends up null too.
    /// </summary>
    public void ReleaseExecQuery(ref IBoldExecQuery Query) {
      IBoldQuery Q = default(IBoldQuery);
      Q = Query as IBoldQuery;
      Query = null;
      ReleaseQuery(ref Q);
      Query = Q as IBoldExecQuery;
    }
    public void ReleaseCachedObjects() {
    }
    /// <summary>
    /// Looks for an exact entry in the full list of names; StringCollection.IndexOf uses string
    /// equality, so the match is case-sensitive.
    /// </summary>
    public bool TableExists([In] string TableName) {
      bool Result = default(bool);
      StringCollection s = default(StringCollection);
      s = new StringCollection();
      AllTableNames("", false, s);
      Result = !(s.IndexOf(TableName) == -1);
      return Result;
    }
    public SqlDatabaseConfig SQLDatabaseConfig {
      get {
        return m_SQLDatabaseConfig;
      }
    }
    
    #region Properties
    [Browsable(false)]
    public IDbConnection DbConnection {
      get { return m_DBConnection; }
    }
    #endregion
    bool global::Elrevia.Eco.Internal.BoldDBInterfaces.IBoldDataBase.IsSqlBased {
      get {
        return true;
      }
    }
    
    /// <summary>
    /// Only stores the config and the connection; the connection is opened later through Open.
    /// </summary>
    public AbstractDbConnectionAdapter(SqlDatabaseConfig SQLDatabaseConfig, IDbConnection DbConnection) : 
        base() {
      m_SQLDatabaseConfig = SQLDatabaseConfig;
      m_DBConnection = DbConnection;
      FParameterMode = QueryParameterMode.pmUnknown;
    }
    
    #region Properties
    [Browsable(false)]
    public QueryParameterMode ParameterMode {
      get { return FParameterMode; }
      [param: In]
      set { FParameterMode = value; }
    }
    #endregion
    public void Free() {
      Elrevia.Delphi.System.TObjectHelper.Free(this);
    }
    
    [return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TClass))]
    public _TClass ClassType() {
      return Elrevia.Delphi.System.TObjectHelper.ClassType(this);
    }
    
    public static string ClassName(MetaClass Self) {
      return Elrevia.Delphi.System.TObjectHelper.ClassName(Self);
    }
    
    public static bool ClassNameIs(MetaClass Self, [In] string Name) {
      return Elrevia.Delphi.System.TObjectHelper.ClassNameIs(Self, Name);
    }
    
    [return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TClass))]
    public static _TClass ClassParent(MetaClass Self) {
      return Elrevia.Delphi.System.TObjectHelper.ClassParent(Self);
    }
    
    public static global::System.Type ClassInfo(MetaClass Self) {
      return Elrevia.Delphi.System.TObjectHelper.ClassInfo(Self);
    }
    
    public static bool InheritsFrom(MetaClass Self, _TClass AClass) {
      return Elrevia.Delphi.System.TObjectHelper.InheritsFrom(Self, AClass);
    }
    
    public static global::System.Reflection.MemberInfo MethodAddress(MetaClass Self, [In] string AName) {
      return Elrevia.Delphi.System.TObjectHelper.MethodAddress(Self, AName);
    }
    
    public static string MethodName(MetaClass Self, global::System.Reflection.MemberInfo ACode) {
      return Elrevia.Delphi.System.TObjectHelper.MethodName(Self, ACode);
    }
    
    public object FieldAddress([In] string AName) {
      return Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName);
    }
    
    public void Dispatch(ref object Message) {
      Elrevia.Delphi.System.TObjectHelper.Dispatch(this, ref Message);
    }
    
    /// <summary>
    /// Makes the static initializer of the Unit type in this namespace run before this class is
    /// first used.
    /// </summary>
    static AbstractDbConnectionAdapter() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Persistence.Internal.ADONETInterfaces.Unit).TypeHandle);
    }
  }
}
#pragma warning restore 109
