      /*
       * Turns each changed record of a provider's update tree into a parameterized insert, update,
       * delete or select statement and runs it through the IProviderSupport of the provider's
       * dataset. InitTreeData fills each tree's TSQLInfo first: the quote character, the quoted
       * table, the column prefix and whether object fields exist. Every builder reads that info as
       * tree.Data, so InitTreeData must run before DoUpdate, DoInsert, DoDelete or
       * InitializeConflictBuffer. Those entry points clear the shared sqlText and sqlParams, let a
       * Build method append SQL lines and positional parameters in the order of their ? marks, and
       * pass both to DoExecSQL or DoGetValues. Per-field work goes to the recursive AddWhereField,
       * AddInsertField and AddUpdateField, which descend into object, array and nested fields.
       * ftOraBlob and ftOraClob columns are written as empty locators, and their values are bound
       * through a RETURNING ... INTO tail.
       */
      using System;
      using System.Text;
      using System.ComponentModel;
      using Elrevia.Vcl;
      using Elrevia.Vcl.Classes;
      using Elrevia.Vcl.Db;
      using Elrevia.Vcl.MidConst;
      using Elrevia.Vcl.DBConsts;
      using Elrevia.Vcl.SysUtils;
      using Elrevia.Vcl.StrUtils;
      using Elrevia.Vcl.Variants;
      using Elrevia.Delphi;
      using Elrevia.Delphi.System;
      namespace Elrevia.Vcl.Provider {
      // Summary:
      //     SQL resolver.
      public partial class TSQLResolver : TCustomResolver
      {
    /// <summary>
    /// Statement text reused for every record and conflict read. ApplyUpdate and
    /// InitializeConflictBuffer clear it before each build. Builders add one entry per SQL
    /// fragment, which is why trailing separators are always cut from the last entry.
    /// </summary>
    private TStringList sqlText;
    /// <summary>
    /// Positional parameters gathered while the text is built. The n-th added parameter feeds the
    /// n-th ? in sqlText, so every builder must add parameters in text order.
    /// </summary>
    private TParams sqlParams;
    /// <summary>
    /// Set by the first Dispose, so that later calls free nothing a second time.
    /// </summary>
    private bool Disposed_;

    /// <summary>
    /// Casts the base Provider to TDataSetProvider with as, which yields null when the provider is
    /// of another type.
    /// </summary>
    internal TDataSetProvider AsDataSetProvider()
    {
      return base.Provider as TDataSetProvider;
    }

        /// <summary>
        /// Hides the base Provider with the TDataSetProvider view, whose UpdateMode, Options and
        /// DataSet the builders and executors read.
        /// </summary>
        protected internal TDataSetProvider Provider
        {
          get
          {
            return AsDataSetProvider()
            ;
          }
        }

    /// <summary>
    /// Returns the first count characters, clipped to the string's length, and "" for null or a
    /// count of zero or less. The builders use it to cut trailing separators: CopyLeft("a, ", 1)
    /// gives "a".
    /// </summary>
    private static string CopyLeft(string s, int count)
    {
      if (s == null || count <= 0)
        return "";
      return s.Substring(0, System.Math.Min(count, s.Length));
    }

    /// <summary>
    /// Appends "where" and one condition line per usable field, each ending in " and", then cuts
    /// those four characters from the last line, so " ID = ? and" becomes " ID = ?". Conditions
    /// compare against old values, which is why a row changed since it was read matches nothing. If
    /// no field yields a condition, DatabaseError is called before the cut.
    /// </summary>
    internal void AppendWhereClause(TUpdateTree tree, TStrings sql, TParams parameters, TUpdateMode updateMode, string alias)
    {
      // GeneratedUpdateInfo is a struct handed to AddWhereField by ref, so recursive calls for
      // object children write into the same SQL list, parameters and alias.
      GeneratedUpdateInfo info;
      info.Alias = alias;
      info.GenUpdateMode = updateMode;
      info.Params = parameters;
      info.SQL = sql;
      info.Tree = tree;
      int last;
      int index;
      bool anyField;
      string lastLine;
      info.SQL.Add("where");
      anyField = false;
      last = info.Tree.Delta.FieldCount - 1;
      index = 0;
      // last is raised to FieldCount, so the do-while visits indexes 0 to FieldCount-1. With no
      // fields the loop is skipped and the no-key error follows.
      if (last >= index)
      {
        last++;
        do
        {
          // Only the nested alias "B" selects the alias.name form. The alias "A" used for tables
          // with object fields still gets the table-prefix form for top-level fields.
          if (AddWhereField(this, ref info, info.Tree.Delta.Fields[index], info.Alias == "B"))
            anyField = true;
          index++;
        } while (index != last);
      }
      if (!anyField)
        Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Vcl.MidConst.Unit.SNoKeySpecified, (System.ComponentModel.Component) null);
      lastLine = info.SQL[info.SQL.Count - 1];
      info.SQL[info.SQL.Count - 1] = CopyLeft(lastLine, (lastLine == null ? 0 : lastLine.Length) - 4);
    }

    /// <summary>
    /// Rewrites sql as one insert of the current record. A nested tree inserts into the table
    /// expression "the (select &lt;column&gt; FROM &lt;parent table&gt; A where &lt;parent
    /// key&gt;)" and writes no column list. Any other tree inserts into its quoted table with a
    /// column list. Parameters follow text order: parent key values for the nested case, then one
    /// per ? in values, then link values, then one per LOB for the INTO tail.
    /// </summary>
    internal void BuildInsertStatement(TUpdateTree tree, TStrings sql, TParams parameters)
    {
      UpdateTreeParams treeParams;
      treeParams.Params = parameters;
      treeParams.Tree = tree;
      int index;
      int last;
      int lobCount = 0;
      int lobsLeft;
      string columns;
      string values;
      object value;
      TSQLInfo info = treeParams.Tree.Data;
      // Like the delete builder, and unlike the update and select builders, this one clears sql
      // itself.
      sql.Clear();
      int lastField;
      if (treeParams.Tree.IsNested) {
        object[] args = new object[3];
        args[0] = Unit.QuoteIdentifier(treeParams.Tree.Name, info.QuoteChar);
        args[1] = treeParams.Tree.Parent.Data.QuotedTable;
        args[2] = 'A';
        sql.Add(Elrevia.Vcl.SysUtils.Unit.Format("insert into the (select %s FROM %s %s", args));
        // The parent's key conditions always use key fields only, and their parameters are added
        // before any field parameter, matching their earlier place in the text.
        this.AppendWhereClause(treeParams.Tree.Parent, sql, treeParams.Params, TUpdateMode.upWhereKeyOnly, "A");
        sql.Add(")");
      }
      else sql.Add(Elrevia.Vcl.SysUtils.Unit.Format("insert into %s", new object[1] {
        info.QuotedTable
      }));
      // Both lists start as "  (" and every AddInsertField entry ends in ", ". That ending is cut
      // when a list is closed: "  (ID, NAME, " becomes "  (ID, NAME)".
      columns = "  (";
      values = columns;
      last = treeParams.Tree.Delta.FieldCount - 1;
      index = 0;
      if (last >= index) {
        last++;
        do {
          AddInsertField(this, ref treeParams, treeParams.Tree.Delta.Fields[index], ref columns, ref values);
          TFieldType dataType = treeParams.Tree.Delta.Fields[index].DataType;
          // Counts top-level LOB columns that AddInsertField wrote as EMPTY_BLOB() or
          // EMPTY_CLOB(). Their real values are bound later through RETURNING ... INTO.
          if ((dataType == TFieldType.ftOraBlob || dataType == TFieldType.ftOraClob) && this.UseFieldInUpdate(treeParams.Tree.Delta.Fields[index]) && !Unit.InformixLob)
            lobCount++;
          index++;
        } while (index != last);
      }
      // A detail linked by its parameters (a query on its master's fields) takes their values, which its packet
      // leaves out, from its master's record.
      TParams links = treeParams.Tree.Parent == null || treeParams.Tree.IsNested ? null : (treeParams.Tree.Source as IProviderSupport).PSGetParams();
      // links stays null for a root or nested tree, which ends this loop at once.
      for (index = 0; links != null && index < links.Count; index++) {
        TField master = treeParams.Tree.Parent.Delta.FindField(links[index].Name);
        // A link is skipped when the master has no field of that name or when the detail already
        // carries it, so no column is named twice.
        if (master == null || treeParams.Tree.Delta.FindField(links[index].Name) != null) continue;
        columns = columns + info.QuotedTableDot + info.QuoteChar + links[index].Name + info.QuoteChar + ", ";
        values = values + "?, ";
        // NewValue is clear when the delta recorded no new value for the field, and then the old
        // value is sent instead.
        value = master.NewValue;
        (treeParams.Params.Add() as TParam).AssignFieldValue(master, Elrevia.Vcl.Variants.Unit.VarIsClear(value) ? master.OldValue : value);
      }
      // A nested insert writes only the values list, without naming columns.
      if (!treeParams.Tree.IsNested)
        sql.Add(CopyLeft(columns, (columns == null ? 0 : columns.Length) - 2) + ")");
      sql.Add("values");
      sql.Add(CopyLeft(values, (values == null ? 0 : values.Length) - 2) + ")");
      // Builds the tail line by line. With LOB fields A and B the lines are " RETURNING ", "A ",
      // ", ", "B ", "INTO ", "? ", ", ", "? ". Each listed field adds one parameter, matched to
      // one ? after INTO.
      if (lobCount > 0) {
        sql.Add(" RETURNING ");
        lobsLeft = lobCount;
        lastField = treeParams.Tree.Delta.FieldCount - 1;
        index = 0;
        if (lastField >= index) {
          lastField++;
          do {
            TFieldType lobType = treeParams.Tree.Delta.Fields[index].DataType;
            if ((lobType == TFieldType.ftOraBlob || lobType == TFieldType.ftOraClob) && this.UseFieldInUpdate(treeParams.Tree.Delta.Fields[index])) {
              lobsLeft--;
              sql.Add(Elrevia.Vcl.SysUtils.Unit.Format("%s ", new object[1] {
                treeParams.Tree.Delta.Fields[index].FullName
              }));
              if (lobsLeft > 0)
                sql.Add(", ");
              value = treeParams.Tree.Delta.Fields[index].NewValue;
              if (Elrevia.Vcl.Variants.Unit.VarIsClear(value)) {
                value = treeParams.Tree.Delta.Fields[index].OldValue;
              }
              (treeParams.Params.Add() as TParam).AssignFieldValue(treeParams.Tree.Delta.Fields[index], value);
            }
            index++;
          } while (index != lastField);
        }
        sql.Add("INTO ");
        if (lobCount > 0)
          do {
            sql.Add("? ");
            lobCount--;
            if (lobCount > 0)
              sql.Add(", ");
          } while (lobCount > 0);
      }
    }

    /// <summary>
    /// Rewrites sql as a delete of the current record. A nested tree deletes from "the (select
    /// &lt;column&gt; FROM &lt;parent table&gt; A where &lt;parent key&gt;) B", forcing the alias
    /// to "B" so its own conditions use B.&lt;column&gt;. Other trees delete from the quoted table
    /// with the caller's alias. The record's own where clause follows Provider.UpdateMode, while
    /// the parent lookup always uses key fields only.
    /// </summary>
    internal void BuildDeleteStatement(TUpdateTree tree, TStrings sql, TParams parameters, string alias)
    {
      TSQLInfo info = tree.Data;
      sql.Clear();
      if (tree.IsNested) {
        alias = "B";
        object[] args = new object[3];
        args[0] = Unit.QuoteIdentifier(tree.Name, info.QuoteChar);
        args[1] = tree.Parent.Data.QuotedTable;
        args[2] = 'A';
        sql.Add(Elrevia.Vcl.SysUtils.Unit.Format("delete the (select %s FROM %s %s", args));
        this.AppendWhereClause(tree.Parent, sql, parameters, TUpdateMode.upWhereKeyOnly, "A");
        sql.Add(Elrevia.Vcl.SysUtils.Unit.Format(") %s", new object[1] {
          alias
        }));
      }
      else
        sql.Add(Elrevia.Vcl.SysUtils.Unit.Format("delete from %s %s", new object[2] {
          info.QuotedTable,
          alias
        }));
      this.AppendWhereClause(tree, sql, parameters, this.Provider.UpdateMode, alias);
    }

    /// <summary>
    /// Appends an update of the current record to sql without clearing it, so the caller must clear
    /// first. The target is chosen as in BuildDeleteStatement, and every AddUpdateField line ends
    /// in a comma; only the last comma is cut before the where clause. LOB columns are set to empty
    /// locators and get their values through the RETURNING ... INTO tail, so their parameters come
    /// after the where parameters.
    /// </summary>
    internal void BuildUpdateStatement(TUpdateTree tree, TStrings sql, TParams parameters, string alias)
    {
      // UpdateStatementInfo is a struct passed by ref into the recursive AddUpdateField, which
      // appends to its SQL and Params.
      UpdateStatementInfo statement;
      statement.Alias = alias;
      statement.Params = parameters;
      statement.SQL = sql;
      statement.Tree = tree;
      int index;
      int last;
      int lobCount = 0;
      int lobsLeft;
      string lastLine;
      object value;
      TSQLInfo info = statement.Tree.Data;
      int lastField;
      if (statement.Tree.IsNested) {
        statement.Alias = "B";
        object[] args = new object[3];
        args[0] = Unit.QuoteIdentifier(statement.Tree.Name, info.QuoteChar);
        args[1] = statement.Tree.Parent.Data.QuotedTable;
        args[2] = 'A';
        statement.SQL.Add(Elrevia.Vcl.SysUtils.Unit.Format("update the (select %s FROM %s %s", args));
        this.AppendWhereClause(statement.Tree.Parent, statement.SQL, statement.Params, TUpdateMode.upWhereKeyOnly, "A");
        statement.SQL.Add(Elrevia.Vcl.SysUtils.Unit.Format(") %s set", new object[1] {
          statement.Alias
        }));
      }
      else
        statement.SQL.Add(Elrevia.Vcl.SysUtils.Unit.Format("update %s %s set", new object[2] {
          info.QuotedTable,
          statement.Alias
        }));
      last = statement.Tree.Delta.FieldCount - 1;
      index = 0;
      if (last >= index) {
        last++;
        do {
          TFieldType dataType = statement.Tree.Delta.Fields[index].DataType;
          if ((dataType == TFieldType.ftOraBlob || dataType == TFieldType.ftOraClob) && this.UseFieldInUpdate(statement.Tree.Delta.Fields[index]) && !Unit.InformixLob)
            lobCount++;
          AddUpdateField(this, ref statement, statement.Tree.Delta.Fields[index], statement.Alias == "B", false);
          index++;
        } while (index != last);
      }
      // Removes the comma after the last assignment, so " NAME = ?," becomes " NAME = ?".
      lastLine = statement.SQL[statement.SQL.Count - 1];
      statement.SQL[statement.SQL.Count - 1] = CopyLeft(lastLine, (lastLine == null ? 0 : lastLine.Length) - 1);
      this.AppendWhereClause(statement.Tree, statement.SQL, statement.Params, this.Provider.UpdateMode, statement.Alias);
      // Same RETURNING ... INTO tail as in BuildInsertStatement. Here it follows the where clause,
      // so its parameters follow the key parameters.
      if (lobCount > 0) {
        statement.SQL.Add(" RETURNING ");
        lobsLeft = lobCount;
        lastField = statement.Tree.Delta.FieldCount - 1;
        index = 0;
        if (lastField >= index) {
          lastField++;
          do {
            TFieldType lobType = statement.Tree.Delta.Fields[index].DataType;
            if ((lobType == TFieldType.ftOraBlob || lobType == TFieldType.ftOraClob) && this.UseFieldInUpdate(statement.Tree.Delta.Fields[index])) {
              lobsLeft--;
              statement.SQL.Add(Elrevia.Vcl.SysUtils.Unit.Format("%s ", new object[1] {
                statement.Tree.Delta.Fields[index].FullName
              }));
              if (lobsLeft > 0)
                statement.SQL.Add(", ");
              value = statement.Tree.Delta.Fields[index].NewValue;
              if (Elrevia.Vcl.Variants.Unit.VarIsClear(value)) {
                value = statement.Tree.Delta.Fields[index].OldValue;
              }
              (statement.Params.Add() as TParam).AssignFieldValue(statement.Tree.Delta.Fields[index], value);
            }
            index++;
          } while (index != lastField);
        }
        statement.SQL.Add("INTO ");
        if (lobCount > 0)
          do {
            statement.SQL.Add("? ");
            lobCount--;
            if (lobCount > 0)
              statement.SQL.Add(", ");
          } while (lobCount > 0);
      }
    }

    /// <summary>
    /// Appends a select of the current record to sql; the caller clears sql first. Only data fields
    /// flagged pfInWhere are listed, and reference and nested dataset fields are skipped. Each
    /// listed line ends in a comma, which is cut from the last one. The where clause uses key
    /// fields unless another mode is passed.
    /// </summary>
    internal void BuildSelectStatement(TUpdateTree tree, TStrings sql, TParams parameters, string alias, TUpdateMode updateMode = TUpdateMode.upWhereKeyOnly)
    {
      TField field;
      int last;
      int index;
      string lastLine;
      TSQLInfo info = tree.Data;
      sql.Add("select");
      last = tree.Delta.FieldCount - 1;
      index = 0;
      TFieldType dataType;
      object[] args;
      if (last >= index) {
        last++;
        do {
          field = tree.Delta.Fields[index];
          dataType = field.DataType;
          if (dataType != TFieldType.ftReference && dataType != TFieldType.ftDataSet)
            if (field.FieldKind == TFieldKind.fkData && (field.ProviderFlags & TProviderFlags.pfInWhere) != 0) {
              args = new object[3];
              args[0] = info.QuotedTableDot;
              args[1] = info.QuoteChar;
              args[2] = field.Origin;
              // %1:s repeats the quote character. With QuotedTableDot "" and quote '"', an Origin
              // of NAME gives the line ` "NAME",`.
              sql.Add(Elrevia.Vcl.SysUtils.Unit.Format(" %s%s%s%1:s,", args));
            }
          index++;
        } while (index != last);
      }
      lastLine = sql[sql.Count - 1];
      sql[sql.Count - 1] = CopyLeft(lastLine, (lastLine == null ? 0 : lastLine.Length) - 1);
      sql.Add(Elrevia.Vcl.SysUtils.Unit.Format(" from %s %s", new object[2] {
        info.QuotedTable,
        alias
      }));
      this.AppendWhereClause(tree, sql, parameters, updateMode, alias);
    }

    /// <summary>
    /// Lets the source dataset apply the record itself through PSUpdateRecord, and generates SQL
    /// only when that call returns false. A root tree then needs a table name, while a nested tree
    /// is reached through its parent. Alias "A" is used when the table has object-typed fields,
    /// otherwise no alias.
    /// </summary>
    internal void ApplyUpdate(TUpdateTree tree, TUpdateKind updateKind)
    {
      if (!((tree.Source as IProviderSupport).PSUpdateRecord(updateKind, (TDataSet) tree.Delta)))
      {
        if (string.IsNullOrEmpty(tree.Data.QuotedTable) && !tree.IsNested)
          Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Vcl.MidConst.Unit.SNoTableName, (System.ComponentModel.Component) null);
        string alias;
        if (tree.Data.HasObjects)
          alias = "A";
        else
          alias = "";
        // Both buffers are cleared here because BuildUpdateStatement does not clear sql, and all
        // builders only add parameters, which would otherwise pile up across records.
        sqlText.Clear();
        ((TCollection) sqlParams).Clear();
        switch (updateKind)
        {
          case TUpdateKind.ukModify:
          this.BuildUpdateStatement(tree, sqlText, sqlParams, alias);
          break;
          case TUpdateKind.ukInsert:
          this.BuildInsertStatement(tree, sqlText, sqlParams);
          break;
          case TUpdateKind.ukDelete:
          this.BuildDeleteStatement(tree, sqlText, sqlParams, alias);
          break;
        }
        DoExecSQL(sqlText, sqlParams);
      }
    }

    /// <summary>
    /// Reads the record's current database row into the delta. It runs a select by key fields over
    /// the shared buffers, and DoGetValues copies the returned row in as current values.
    /// </summary>
    protected internal override void InitializeConflictBuffer(TUpdateTree Tree)
    {
      string alias;
      if (Tree.Data.HasObjects)
        alias = "A";
      else
        alias = "";
      sqlText.Clear();
      ((TCollection) sqlParams).Clear();
      this.BuildSelectStatement(Tree, sqlText, sqlParams, alias, TUpdateMode.upWhereKeyOnly);
      DoGetValues(sqlText, sqlParams, Tree.Delta);
    }

    /// <summary>
    /// Runs the statement on the provider's dataset and frees any result set at once. More than one
    /// affected row without poAllowMultiRecordUpdates ends the transaction with false, marks it as
    /// not started and calls DatabaseError with STooManyRecordsModified. Zero rows means the where
    /// clause built from old values matched nothing, and SRecordChanged is reported.
    /// </summary>
    protected internal virtual void DoExecSQL(TStringList SQL, TParams Params)
    {
      int rowsAffected;
      object resultSet = null;
      rowsAffected = (this.Provider.DataSet as IProviderSupport).PSExecuteStatement(SQL.Text, Params, ref resultSet);
      Elrevia.Delphi.System.TObjectHelper.Free(resultSet);
      if ((this.Provider.Options & TProviderOptions.poAllowMultiRecordUpdates) == 0 && rowsAffected > 1) {
        (this.Provider.DataSet as IProviderSupport).PSEndTransaction(false);
        this.Provider.TransactionStarted = false;
        Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Vcl.MidConst.Unit.STooManyRecordsModified, (System.ComponentModel.Component) null);
      }
      if (rowsAffected < 1)
        Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Vcl.DBConsts.Unit.SRecordChanged, (System.ComponentModel.Component) null);
    }

    /// <summary>
    /// Runs SQL and expects a result set. When a TDataSet comes back, its row is copied into
    /// DataSet as current values, and DataSet must be a TPacketDataSet for that. The result set is
    /// freed even if the copy fails. Any other result leaves DataSet unchanged.
    /// </summary>
    protected internal virtual void DoGetValues(TStringList SQL, TParams Params, TDataSet DataSet)
    {
      object resultSet = Elrevia.Vcl.Variants.Unit.Null();
      (this.Provider.DataSet as IProviderSupport).PSExecuteStatement(SQL.Text, Params, ref resultSet);
      if (resultSet != null && resultSet is TDataSet) {
        try {
          (DataSet as TPacketDataSet).AssignCurValues(resultSet as TDataSet);
        }
        finally {
          Elrevia.Delphi.System.TObjectHelper.Free(resultSet);
        }
      }
    }

    /// <summary>
    /// Creates the two shared buffers that every build reuses. They live until Dispose.
    /// </summary>
    public TSQLResolver(TDataSetProvider AProvider) : 
        base(AProvider)
    {
      sqlText = new TStringList();
      sqlParams = new TParams((System.MarshalByRefObject) null);
    }

    /// <summary>
    /// Frees both buffers, setting the fields to null through FreeAndNil, then disposes the base.
    /// After the first call, the flag makes later calls do nothing.
    /// </summary>
    public override void Dispose()
    {
      if (!Disposed_) {
        var textList = sqlText as object;
        Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref textList);
        sqlText = textList as TStringList;
        var paramList = sqlParams as object;
        Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref paramList);
        sqlParams = paramList as TParams;
        base.Dispose();
        Disposed_ = true;
      }
    }

    /// <summary>
    /// Computes the TSQLInfo that all builders read for this tree. The table name comes from the
    /// delta's TABLE_NAME optional parameter, else from the source, and the provider's
    /// DoGetTableName may still change it. For SQL-based sources columns get no table prefix, so
    /// QuotedTableDot is "". Otherwise every column is prefixed with the quoted table and a dot.
    /// </summary>
    protected internal override void InitTreeData(TUpdateTree Tree)
    {
      TSQLInfo info = default(TSQLInfo);
      info.IsSQLBased = (Tree.Source as IProviderSupport).PSIsSQLBased();
      // Without poUseQuoteChar the quote character is empty, so QuoteTableName and every column
      // format leave names bare.
      if ((Provider.Options & TProviderOptions.poUseQuoteChar) != 0) {
        info.QuoteChar = (Tree.Source as IProviderSupport).PSGetQuoteChar();
      }
      else {
        info.QuoteChar = "";
      }
      // An empty result here falls back to the name the source reports.
      string tableName = Elrevia.Vcl.Variants.Unit.VarToStr(Tree.Delta.GetOptionalParam("TABLE_NAME"));
      if (string.IsNullOrEmpty(tableName)) {
        tableName = (Tree.Source as IProviderSupport).PSGetTableName();
      }
      this.Provider.DoGetTableName(Tree.Source, ref tableName);
      if (!string.IsNullOrEmpty(tableName))
        info.QuotedTable = QuoteTableName(info.IsSQLBased, info.QuoteChar, 
        tableName);
      if (info.IsSQLBased)
        info.QuotedTableDot = "";
      else
        info.QuotedTableDot = info.QuotedTable + ".";
      // HasObjects looks only at top-level fields and stops at the first object field that has an
      // ObjectType. ApplyUpdate and InitializeConflictBuffer use it to pick alias "A".
      info.HasObjects = false;
      int index;
      int last;
      last = Tree.Delta.FieldCount - 1;
      index = 0;
      if (last >= index) {
        last++;
        do {
          var field = Tree.Delta.Fields[index];
          if (field is TObjectField) {
            var objectField = field as TObjectField;
            if (!string.IsNullOrEmpty(objectField.ObjectType)) {
              info.HasObjects = true;
              break;
            }
          }
          index++;
        } while (index != last);
      }
      Tree.Data = info;
    }

    protected internal override void FreeTreeData(TUpdateTree Tree)
    {
    }

    /// <summary>
    /// DoUpdate, DoDelete and DoInsert each pass their own update kind to ApplyUpdate.
    /// </summary>
    protected internal override void DoUpdate(TUpdateTree Tree)
    {
      this.ApplyUpdate(Tree, TUpdateKind.ukModify);
    }

    protected internal override void DoDelete(TUpdateTree Tree)
    {
      this.ApplyUpdate(Tree, TUpdateKind.ukDelete);
    }

    protected internal override void DoInsert(TUpdateTree Tree)
    {
      this.ApplyUpdate(Tree, TUpdateKind.ukInsert);
    }

    /// <summary>
    /// Quotes a table name with quoteChar. For SQL-based sources it also quotes each dot-separated
    /// part, up to three parts. A name that already starts or ends with a quote is returned
    /// unchanged, and an empty name gives "".
    /// </summary>
    private static string QuoteTableName(bool sqlBased, string quoteChar, string tableName)
    {
      System.Text.StringBuilder builder;
      int firstDot;
      int secondDot;
      string result = "";
      if ((tableName == null ? 0 : tableName.Length) > 0) {
        char first = tableName[0];
        char last = tableName[tableName.Length - 1];
        if (first == '"' || first == '\'' || first == '`' || last == '"' || last == '\'' || last == '`') {
          return tableName;
        }
        // The capacity leaves room for six inserted quote characters, the most that three parts
        // need.
        builder = new System.Text.StringBuilder(tableName.Length + 6);
        builder.Append(tableName);
        if (sqlBased) {
          // The "+ 1 - 1" keeps the index zero-based, so firstDot is -1 when there is no dot.
          firstDot = (tableName).IndexOf(".", 0) + 1 - 1;
          // The second dot is searched from the 1-based position just after the first one. The -1
          // turns PosEx's 1-based result, or 0 when no dot is found, into a zero-based index or
          // -1. A dot at the very end is not followed.
          if (firstDot != -1 && firstDot < tableName.Length - 1)
            secondDot = Elrevia.Vcl.StrUtils.Unit.PosEx(".", tableName, firstDot + 2) - 1;
          else
            secondDot = -1;
          if (secondDot != -1) {
            // The later dot is quoted first, so the index firstDot of the earlier dot stays valid.
            // Example: with quoteChar '"', s.t becomes "s"."t".
            builder.Insert(secondDot + 1, quoteChar);
            builder.Insert(secondDot, quoteChar);
          }
          if (firstDot != -1) {
            builder.Insert(firstDot + 1, quoteChar);
            builder.Insert(firstDot, quoteChar);
          }
        }
        // Worked example with quote '"': a.b.c has dots at 1 and 3, and quoting 3 then 1 gives
        // a"."b"."c. The outer quotes then make "a"."b"."c". With an empty quoteChar every insert
        // adds nothing and the name stays as it was.
        builder.Insert(0, quoteChar);
        builder.Append(quoteChar);
        result = builder.ToString();
      }
      return result;
    }

    /// <summary>
    /// Appends one condition ending in " and" for field, compared against its OldValue, and returns
    /// whether anything was added. An ADT field adds no condition of its own but recurses into its
    /// children with the alias form. Any other field takes part only when UseFieldInWhere allows it
    /// for the mode and its DataSize is under 8192. A null or empty-array old value becomes "is
    /// null" with no parameter; any other value becomes "= ?" plus one parameter.
    /// </summary>
    private static bool AddWhereField(TSQLResolver resolver, ref GeneratedUpdateInfo info, TField field, bool useAlias)
    {
      int last;
      int index;
      bool added = false;
      object oldValue;
      string condition;
      TSQLInfo sqlInfo = info.Tree.Data;
      if (field.DataType == TFieldType.ftADT) {
        last = (field as TObjectField).FieldCount - 1;
        index = 0;
        if (last >= index) {
          last = last + 1;
          do {
            if (TSQLResolver.AddWhereField(resolver, ref info, (field as TObjectField).Fields
            [index], true)) {
              added = true;
            }
            index = index + 1;
          } while (index != last);
        }
      }
      else if (resolver.UseFieldInWhere(field, info.GenUpdateMode) && field.DataSize < 8192) {
        added = true;
        TSQLInfo nullInfo, valueInfo;
        // The alias form writes the alias, a dot and FullName passed through QuoteIdentifier. The
        // other form writes the table prefix and the quoted Origin.
        if (useAlias) {
          oldValue = field.OldValue;
          if (Elrevia.Vcl.Variants.Unit.VarIsNull(oldValue) || Elrevia.Vcl.Variants.Unit.VarIsArray(oldValue) && (oldValue as System.Array).Length == 0) {
            object[] args = new object[2];
            args[0] = info.Alias;
            args[1] = Unit.QuoteIdentifier(field.FullName, sqlInfo.QuoteChar);
            condition = Elrevia.Vcl.SysUtils.Unit.Format(" %s.%s is null and", args);
          }
          else {
            object[] args = new object[2];
            args[0] = info.Alias;
            args[1] = Unit.QuoteIdentifier(field.FullName, sqlInfo.QuoteChar);
            condition = Elrevia.Vcl.SysUtils.Unit.Format(" %s.%s = ? and", args);
            ((info.Params.Add() as TParam)).AssignFieldValue(field, oldValue);
          }
        }
        else {
          oldValue = field.OldValue;
          string oldText;
          bool isNull = Elrevia.Vcl.Variants.Unit.VarIsNull(oldValue) || Elrevia.Vcl.Variants.Unit.VarIsArray(oldValue) && (oldValue as System.Array).Length == 0;
          // For non-SQL-based sources an empty string is also matched with "is null". An old NAME
          // of "" in table T with quote '"' gives ` "T"."NAME" is null and`.
          if (!isNull && !sqlInfo.IsSQLBased && field.DataType == TFieldType.ftString) {
            oldText = Elrevia.Vcl.Variants.Unit.VarToStr(field.OldValue);
            isNull = (oldText == null ? 0 : oldText.Length) == 0;
          }
          if (isNull) {
            object[] args = new object[3];
            nullInfo = info.Tree.Data;
            args[0] = nullInfo.QuotedTableDot;
            args[1] = sqlInfo.QuoteChar;
            args[2] = field.Origin;
            condition = Elrevia.Vcl.SysUtils.Unit.Format(" %s%s%s%1:s is null and", args);
          }
          else {
            object[] args = new object[3];
            valueInfo = info.Tree.Data;
            args[0] = valueInfo.QuotedTableDot;
            args[1] = sqlInfo.QuoteChar;
            args[2] = field.Origin;
            condition = Elrevia.Vcl.SysUtils.Unit.Format(" %s%s%s%1:s = ? and", args);
            ((info.Params.Add() as TParam)).AssignFieldValue(field, oldValue);
          }
        }
        info.SQL.Add(condition);
      }
      return added;
    }

    /// <summary>
    /// Appends one field to the insert's column and value lists, each entry ending in ", ", and
    /// adds a parameter for each ? it writes. A nested dataset field with an object type becomes an
    /// empty ObjectType() call with no parameter. LOB fields get EMPTY_BLOB() or EMPTY_CLOB() and
    /// no parameter here, since BuildInsertStatement binds their values in the RETURNING tail.
    /// </summary>
    private static void AddInsertField(TSQLResolver resolver, ref UpdateTreeParams treeParams, TField field, ref string columns, ref string values)
    {
      int last;
      int index;
      object value;
      string childColumns = "";
      TSQLInfo info = treeParams.Tree.Data;
      TFieldType dataType = field.DataType;
      // A structured value is written as ObjectType(child values). The child column names go into
      // the local childColumns and are discarded, so only the parent column is named.
      if (dataType == TFieldType.ftADT || dataType == TFieldType.ftArray) {
        object[] columnArgs = new object[4];
        columnArgs[0] = columns;
        columnArgs[1] = treeParams.Tree.Data.QuotedTableDot;
        columnArgs[2] = info.QuoteChar;
        columnArgs[3] = field.Origin;
        columns = Elrevia.Vcl.SysUtils.Unit.Format("%s%s%s%s%2:s, ", columnArgs);
        object[] valueArgs = new object[2];
        valueArgs[0] = values;
        valueArgs[1] = (field as TObjectField).ObjectType;
        values = Elrevia.Vcl.SysUtils.Unit.Format("%s%s(", valueArgs);
        last = (field as TObjectField).FieldCount - 1;
        index = 0;
        if (last >= index) {
          last++;
          do {
            TSQLResolver.AddInsertField(resolver, ref treeParams, (field as TObjectField).Fields
            [index], ref childColumns, ref values);
            index++;
          } while (index != last);
        }
        // Cuts the last child's ", " and closes the call, so "ADDR_T(?, ?, " becomes "ADDR_T(?,
        // ?), ".
        values = CopyLeft(values, (values == null ? 0 : values.Length) - 2) + "), ";
      }
      else if (field.DataType == TFieldType.ftDataSet && !string.IsNullOrEmpty((field as TObjectField).ObjectType)) {
        object[] columnArgs = new object[4];
        columnArgs[0] = columns;
        columnArgs[1] = treeParams.Tree.Data.QuotedTableDot;
        columnArgs[2] = info.QuoteChar;
        columnArgs[3] = field.Origin;
        columns = Elrevia.Vcl.SysUtils.Unit.Format("%s%s%s%s%2:s, ", columnArgs);
        object[] valueArgs = new object[2];
        valueArgs[0] = values;
        valueArgs[1] = (field as TDataSetField).ObjectType;
        values = Elrevia.Vcl.SysUtils.Unit.Format("%s%s(), ", valueArgs);
      }
      else {
        // A field that UseFieldInUpdate rejects is dropped, except a child of an ADT, array or
        // reference parent whose value is null or an empty array; that child is still written
        // below.
        if (!resolver.UseFieldInUpdate(field)) {
          if (field.ParentField == null) {
            return;
          }
          TFieldType parentType = ((TField) field.ParentField).DataType;
          if (parentType != TFieldType.ftADT && parentType != TFieldType.ftArray && parentType != TFieldType.ftReference)
            return;
          if (!Elrevia.Vcl.Variants.Unit.VarIsNull(field.Value) && (!Elrevia.Vcl.Variants.Unit.VarIsArray(field.Value) || (field.Value as System.Array).Length != 0))
            return;
        }
        if (field.DataType == TFieldType.ftOraBlob && !Unit.InformixLob) {
          object[] args = new object[4];
          args[0] = columns;
          args[1] = treeParams.Tree.Data.QuotedTableDot;
          args[2] = info.QuoteChar;
          args[3] = field.Origin;
          columns = Elrevia.Vcl.SysUtils.Unit.Format("%s%s%s%s%2:s, ", args);
          values = values + "EMPTY_BLOB(), ";
        }
        else if (field.DataType == TFieldType.ftOraClob && !Unit.InformixLob) {
          object[] args = new object[4];
          args[0] = columns;
          args[1] = treeParams.Tree.Data.QuotedTableDot;
          args[2] = info.QuoteChar;
          args[3] = field.Origin;
          columns = Elrevia.Vcl.SysUtils.Unit.Format("%s%s%s%s%2:s, ", args);
          values = values + "EMPTY_CLOB(), ";
        }
        else if (field.ParentField != null && (Elrevia.Vcl.Variants.Unit.VarIsNull(field.Value) || Elrevia.Vcl.Variants.Unit.VarIsArray(field.Value) && (field.Value as System.Array).
        Length == 0)) {
          object[] args = new object[4];
          args[0] = columns;
          args[1] = treeParams.Tree.Data.QuotedTableDot;
          args[2] = info.QuoteChar;
          args[3] = field.Origin;
          columns = Elrevia.Vcl.SysUtils.Unit.Format("%s%s%s%s%2:s, ", args);
          values = values + "null, ";
        }
        else {
          object[] args = new object[4];
          args[0] = columns;
          args[1] = treeParams.Tree.Data.QuotedTableDot;
          args[2] = info.QuoteChar;
          args[3] = field.Origin;
          columns = Elrevia.Vcl.SysUtils.Unit.Format("%s%s%s%s%2:s, ", args);
          values = values + "?, ";
          value = field.NewValue;
          if (Elrevia.Vcl.Variants.Unit.VarIsClear(value)) value = field.OldValue;
          ((treeParams.Params.Add() as TParam)).AssignFieldValue(field, value);
        }
      }
    }

    /// <summary>
    /// Appends one line of the set list for field, each line ending in a comma, plus a parameter
    /// for each ? it writes. ADT children are recursed in the alias form. An array becomes FullName
    /// = ObjectType(...), and its elements are visited with inArray true. Outside arrays, fields
    /// that UseFieldInUpdate rejects write nothing, and LOBs are set to EMPTY_CLOB() or
    /// EMPTY_BLOB().
    /// </summary>
    private static void AddUpdateField(TSQLResolver resolver, ref UpdateStatementInfo statement, TField field, bool useAlias, bool inArray)
    {
      int index;
      int last;
      int lastElement;
      bool isLob = false;
      string lastLine;
      object value;
      TSQLInfo info = statement.Tree.Data;
      TSQLInfo clobInfo;
      TSQLInfo blobInfo;
      TSQLInfo tableInfo;
      // inArray is true inside an array constructor. There an ADT becomes ObjectType(...),
      // with its last comma swapped for "),".
      if (field.DataType == TFieldType.ftADT) {
        if (inArray) {
          statement.SQL.Add(Elrevia.Vcl.SysUtils.Unit.Format(" %s(", new object[1] {
            (field as TObjectField).ObjectType
          }));
        }
        last = (field as TObjectField).FieldCount - 1;
        index = 0;
        if (last >= index) {
          last++;
          do {
            TSQLResolver.AddUpdateField(resolver, ref statement, (field as TObjectField).Fields
            [index], true, inArray);
            index++;
          } while (index != last);
        }
        if (inArray) {
          lastLine = statement.SQL[statement.SQL.Count - 1];
          statement.SQL[statement.SQL.Count - 1] = CopyLeft(lastLine, (lastLine == null ? 0 : lastLine.Length) - 1);
          statement.SQL.Add("),");
        }
      }
      else if (field.DataType == TFieldType.ftArray) {
        statement.SQL.Add(Elrevia.Vcl.SysUtils.Unit.Format("%s = %s(", new object[2] {
          field.FullName,
          (field as TObjectField).ObjectType
        }));
        lastElement = (field as TObjectField).FieldCount - 1;
        index = 0;
        if (lastElement >= index) {
          lastElement++;
          do {
            TSQLResolver.AddUpdateField(resolver, ref statement, (field as TObjectField).Fields
            [index], useAlias, true);
            index++;
          } while (index != lastElement);
        }
        // Trace for an array COL of type NUMS_T with two scalars: the lines "COL = NUMS_T(", "
        // ?,", " ?," are written, the last comma is cut to " ?", and ")," closes the call after
        // two parameters were added.
        lastLine = statement.SQL[statement.SQL.Count - 1];
        statement.SQL[statement.SQL.Count - 1] = CopyLeft(lastLine, (lastLine == null ? 0 : lastLine.Length) - 1);
        statement.SQL.Add("),");
      }
      else if (inArray) {
        // Inside an array UseFieldInUpdate is not consulted, so every element scalar gets a ? and
        // a parameter.
        statement.SQL.Add(" ?,");
        value = field.NewValue;
        if (Elrevia.Vcl.Variants.Unit.VarIsClear(value))
          value = field.OldValue;
        ((statement.Params.Add() as TParam)).AssignFieldValue(field, value);
      }
      else if (resolver.UseFieldInUpdate(field))
      {
        if (field.DataType == TFieldType.ftOraClob && !Unit.InformixLob) {
          isLob = true;
          // With useAlias the column is the alias plus FullName passed through QuoteIdentifier.
          // Otherwise it is the table prefix and quoted Origin, as in the where clause.
          if (useAlias) {
            statement.SQL.Add(Elrevia.Vcl.SysUtils.Unit.Format(" %s.%s = EMPTY_CLOB()," +
            "", new object[3] {
              statement.Alias,
              Unit.QuoteIdentifier(field.FullName, info.QuoteChar),
              field.FullName
            }));
          }
          else {
            clobInfo = statement.Tree.Data;
            statement.SQL.Add(Elrevia.Vcl.SysUtils.Unit.Format(" %s%s%s%1:s = EMPTY_CLOB()," +
            "", new object[3] {
              clobInfo.QuotedTableDot,
              info.QuoteChar,
              field.Origin
            }));
          }
        }
        else if (field.DataType == TFieldType.ftOraBlob && !Unit.InformixLob) {
          isLob = true;
          if (useAlias) {
            statement.SQL.Add(Elrevia.Vcl.SysUtils.Unit.Format(" %s.%s = EMPTY_BLOB()," +
            "", new object[3] {
              statement.Alias,
              Unit.QuoteIdentifier(field.FullName, info.QuoteChar),
              field.FullName
            }));
          }
          else {
            blobInfo = statement.Tree.Data;
            statement.SQL.Add(Elrevia.Vcl.SysUtils.Unit.Format(" %s%s%s%1:s = EMPTY_BLOB()," +
            "", new object[3] {
              blobInfo.QuotedTableDot,
              info.QuoteChar,
              field.Origin
            }));
          }
        }
        else if (useAlias) {
          object[] args = new object[3];
          args[0] = statement.Alias;
          args[1] = Unit.QuoteIdentifier(field.FullName, info.QuoteChar);
          args[2] = field.FullName;
          statement.SQL.Add(Elrevia.Vcl.SysUtils.Unit.Format(" %s.%s = ?,", args));
        }
        else {
          object[] args = new object[3];
          tableInfo = statement.Tree.Data;
          args[0] = tableInfo.QuotedTableDot;
          args[1] = info.QuoteChar;
          args[2] = field.Origin;
          statement.SQL.Add(Elrevia.Vcl.SysUtils.Unit.Format(" %s%s%s%1:s = ?,", args));
        }
        // LOB assignments carry no ?, so no parameter is added for them here.
        if (!isLob) {
          value = field.NewValue;
          if (Elrevia.Vcl.Variants.Unit.VarIsClear(value)) value = field.OldValue;
          ((statement.Params.Add() as TParam)).AssignFieldValue(field, value);
        }
      }
    }
      }
      }
