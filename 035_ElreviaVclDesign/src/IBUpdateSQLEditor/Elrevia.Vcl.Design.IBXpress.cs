/*
 * Edits the modify, insert, delete and refresh SQL of an update component in a modal dialog. Edit
 * copies the component's statements into working string lists, fills the table combo box and both
 * field lists, shows the form, and copies the lists back only on OK; it frees them in every case.
 * On the fields page the user picks an update table, key fields and update fields, and GenerateSQL
 * writes all four statements into the working lists before switching to the SQL page. The
 * StatementType radio group swaps the memo between those lists and saves any memo edits first. The
 * flags FSettingsChanged and FDatasetDefaults decide which buttons are enabled and whether closing
 * with OK asks for confirmation.
 */
namespace Elrevia.Vcl.Design.IBUpdateSQLEditor {
    using Elrevia.Delphi;

    public partial class TIBUpdateSQLEditForm : Elrevia.Vcl.Forms.TForm {
        public Elrevia.Vcl.StdCtrls.TButton OkButton;
        public Elrevia.Vcl.StdCtrls.TButton CancelButton;
        public Elrevia.Vcl.StdCtrls.TButton HelpButton;
        public Elrevia.Vcl.StdCtrls.TButton GenerateButton;
        public Elrevia.Vcl.StdCtrls.TButton PrimaryKeyButton;
        public Elrevia.Vcl.StdCtrls.TButton DefaultButton;
        public Elrevia.Vcl.StdCtrls.TComboBox UpdateTableName;
        public Elrevia.Vcl.ComCtrls.TTabSheet FieldsPage;
        public Elrevia.Vcl.ComCtrls.TTabSheet SQLPage;
        public Elrevia.Vcl.ComCtrls.TPageControl PageControl;
        public Elrevia.Vcl.StdCtrls.TListBox KeyFieldList;
        public Elrevia.Vcl.StdCtrls.TListBox UpdateFieldList;
        public Elrevia.Vcl.StdCtrls.TGroupBox GroupBox1;
        public Elrevia.Vcl.StdCtrls.TLabel Label1;
        public Elrevia.Vcl.StdCtrls.TMemo SQLMemo;
        public Elrevia.Vcl.ExtCtrls.TRadioGroup StatementType;
        public Elrevia.Vcl.StdCtrls.TCheckBox QuoteFields;
        public Elrevia.Vcl.StdCtrls.TButton GetTableFieldsButton;
        public Elrevia.Vcl.Menus.TPopupMenu FieldListPopup;
        public Elrevia.Vcl.Menus.TMenuItem miSelectAll;
        public Elrevia.Vcl.Menus.TMenuItem miClearAll;
        /// <summary>
        /// Helper table kept pointed at the table named in UpdateTableName by TempTable; field
        /// names, index definitions and refresh columns are read from it.
        /// </summary>
        public Elrevia.Vcl.IBTable.TIBTable FTempTable;
        /// <summary>
        /// Statement shown in the memo: 0 to 2 index FSQL, and any higher value means FRefreshSQL.
        /// It always matches the StatementType item that was last loaded.
        /// </summary>
        internal int FStmtIndex;
        internal Elrevia.Vcl.IBCustomDataSet.TIBCustomDataSet FDataSet;
        internal Elrevia.Vcl.IBDatabase.TIBDatabase FDatabase;
        internal bool FDatabaseOpened;
        internal Elrevia.Vcl.IBUpdateSQL.TIBUpdateSQL FUpdateSQL;
        /// <summary>
        /// When set, the caption and field lookups use the result of the name helper called with
        /// 12, instead of the dataset name as it stands.
        /// </summary>
        internal bool FNested;
        /// <summary>
        /// Set by any change to table or field choices and cleared by GenerateButtonClick;
        /// FormCloseQuery asks for confirmation while it is set.
        /// </summary>
        internal bool FSettingsChanged;
        /// <summary>
        /// True while the field lists hold the dataset's own defaults; SetDefaultSelections then
        /// selects everything, and SetButtonStates disables the Default button.
        /// </summary>
        internal bool FDatasetDefaults;
        /// <summary>
        /// Working copies indexed by TUpdateKind: 0 modify, 1 insert, 2 delete. Edit creates them,
        /// GenerateSQL overwrites them, and Edit frees them.
        /// </summary>
        internal Elrevia.Vcl.Classes.TStrings[] FSQL = new Elrevia.Vcl.Classes.TStrings[3];
        /// <summary>
        /// Working copy of the refresh statement, shown in the memo when StatementType's index is 3
        /// or more.
        /// </summary>
        internal Elrevia.Vcl.Classes.TStrings FRefreshSQL;

        /// <summary>
        /// Carries the output list and the field names, so AddFieldList can build both the column
        /// list and the parameter list of an insert.
        /// </summary>
        private struct InsertSQLFrame {
            public Elrevia.Vcl.Classes.TStrings SQL;
            public Elrevia.Vcl.Classes.TStrings UpdateFields;
        }

        /// <summary>
        /// Bundles everything AddRefreshWhereClause needs, so GenRefreshSQL passes a single
        /// argument.
        /// </summary>
        private struct RefreshSQLFrame {
            public Elrevia.Vcl.Classes.TStrings RefreshSQL;
            public Elrevia.Vcl.Classes.TStrings KeyFields;
            public string QuoteChar;
            public string TableRef;
        }

        /// <summary>
        /// Holds the table name that GetSQLTableFields parses out of the modify statement;
        /// InitGenerateOptions and SelectFieldsFromSQL share it by reference.
        /// </summary>
        private struct UpdateTableFrame {
            public string UpdTabName;
        }

        public void FormCreate(object Sender) {
        }

        public void HelpButtonClick(object Sender) {
        }

        /// <summary>
        /// Before changing statements, saves the memo into the slot it was showing, but only if the
        /// user edited it, so unedited text never overwrites a generated statement. It then loads
        /// the newly chosen slot. Edit calls this to show the first statement.
        /// </summary>
        public void StatementTypeClick(object Sender) {
            if (this.SQLMemo.Modified) {
                // The previous FStmtIndex decides the slot to save into, because it still names
                // the statement the memo holds.
                if (this.FStmtIndex < 3) {
                    this.FSQL[this.FStmtIndex].Assign(this.SQLMemo.Lines);
                } else {
                    this.FRefreshSQL.Assign(this.SQLMemo.Lines);
                }
            }
            this.FStmtIndex = this.StatementType.ItemIndex;
            if (this.FStmtIndex < 3) {
                this.SQLMemo.Lines.Assign(this.FSQL[this.FStmtIndex]);
            } else {
                this.SQLMemo.Lines.Assign(this.FRefreshSQL);
            }
        }

        /// <summary>
        /// Commits the memo's pending edits to the current slot, so that Edit's write-back after
        /// mrOk includes text typed into the memo.
        /// </summary>
        public void OkButtonClick(object Sender) {
            if (this.SQLMemo.Modified) {
                if (this.FStmtIndex < 3) {
                    this.FSQL[this.FStmtIndex].Assign(this.SQLMemo.Lines);
                } else {
                    this.FRefreshSQL.Assign(this.SQLMemo.Lines);
                }
            }
        }

        /// <summary>
        /// Resets to the dataset's own fields. It picks the first candidate table, reloads field
        /// names from the dataset and marks them as defaults. SetDefaultSelections then selects
        /// every field, and SetButtonStates disables this button until some setting changes.
        /// </summary>
        public void DefaultButtonClick(object Sender) {
            Elrevia.Vcl.StdCtrls.TComboBox t = this.UpdateTableName;
            if (t.Items.Count > 0) {
                t.ItemIndex = 0;
            }
            this.Wait(new Elrevia.Vcl.Design.IBUpdateSQLEditor.TWaitMethod(this.GetDataSetFieldNames));
            this.FDatasetDefaults = true;
            this.SetDefaultSelections();
            this.KeyFieldList.SetFocus();
            this.SetButtonStates();
        }

        /// <summary>
        /// Clearing FSettingsChanged only after GenerateSQL returns leaves it set when generation
        /// throws because a list has no selection, so the close prompt still appears.
        /// </summary>
        public void GenerateButtonClick(object Sender) {
            this.GenerateSQL();
            this.FSettingsChanged = false;
        }

        /// <summary>
        /// Picking the primary key counts as a change in settings, so the SQL has to be generated
        /// again before closing with OK passes without a prompt.
        /// </summary>
        public void PrimaryKeyButtonClick(object Sender) {
            this.Wait(new Elrevia.Vcl.Design.IBUpdateSQLEditor.TWaitMethod(this.SelectPrimaryKeyFields));
            this.SettingsChanged(Sender);
        }

        /// <summary>
        /// Stops the user leaving the first page, the fields page, while the SQL page is disabled;
        /// on other pages the change is allowed.
        /// </summary>
        public void PageControlChanging(object Sender, ref bool AllowChange) {
            if ((global::System.Object)(this.PageControl.ActivePage) == (global::System.Object)(this.PageControl.get_Pages(0)) && !this.SQLPage.Enabled) {
                AllowChange = false;
            }
        }

        /// <summary>
        /// Closes the database only if FDatabaseOpened marks it as opened by this form, and leaves
        /// an existing connection alone.
        /// </summary>
        public void FormDestroy(object Sender) {
            if (this.FDatabaseOpened) {
                this.FDatabase.Close();
            }
        }

        /// <summary>
        /// Loads every column of the named table into both lists and applies the default
        /// selections. It is also triggered by choosing a table in the combo box.
        /// </summary>
        public void GetTableFieldsButtonClick(object Sender) {
            this.Wait(new Elrevia.Vcl.Design.IBUpdateSQLEditor.TWaitMethod(this.GetTableFieldNames));
            this.SetDefaultSelections();
            this.SettingsChanged(Sender);
        }

        /// <summary>
        /// Called from each control that alters generation options. Clearing FDatasetDefaults
        /// re-enables the Default button through SetButtonStates.
        /// </summary>
        public void SettingsChanged(object Sender) {
            this.FSettingsChanged = true;
            this.FDatasetDefaults = false;
            this.SetButtonStates();
        }

        /// <summary>
        /// When the form closes with OK while settings have changed since the last generation, it
        /// asks the user. Only Yes lets it close, and No and Cancel both keep it open. Closing by
        /// any other result never prompts.
        /// </summary>
        public void FormCloseQuery(object Sender, ref bool CanClose) {
            if (this.ModalResult == Elrevia.Vcl.Controls.Unit.mrOk && this.FSettingsChanged) {
                CanClose = Elrevia.Vcl.Dialogs.Unit.MessageDlg(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.IBXConst.Unit), "Elrevia.Vcl.IBXConst:SSQLNotGenerated"), Elrevia.Vcl.Dialogs.TMsgDlgType.mtConfirmation, Elrevia.Vcl.Dialogs.TMsgDlgButtons.mbYes | Elrevia.Vcl.Dialogs.TMsgDlgButtons.mbNo | Elrevia.Vcl.Dialogs.TMsgDlgButtons.mbCancel, 0) == Elrevia.Vcl.Controls.Unit.mrYes;
            }
        }

        public void UpdateTableNameChange(object Sender) {
            this.SettingsChanged(Sender);
        }

        /// <summary>
        /// Skipped while the form is hidden, for example during Edit's setup before ShowModal, so
        /// field loading runs only for a choice the user makes.
        /// </summary>
        public void UpdateTableNameClick(object Sender) {
            if (this.Visible) {
                this.GetTableFieldsButtonClick(Sender);
            }
        }

        /// <summary>
        /// PopupComponent is the list box the shared popup menu was opened on, so one handler
        /// serves both field lists.
        /// </summary>
        public void SelectAllClick(object Sender) {
            Unit.PickListSelectAll(((Elrevia.Vcl.StdCtrls.TListBox)this.FieldListPopup.PopupComponent));
        }

        /// <summary>
        /// Deselects every item in the list box the popup was opened on. Updates are batched
        /// between BeginUpdate and EndUpdate, and an empty list skips the loop.
        /// </summary>
        public void ClearAllClick(object Sender) {
            int i = 0;
            int j = 0;
            Elrevia.Vcl.StdCtrls.TListBox t = ((Elrevia.Vcl.StdCtrls.TListBox)this.FieldListPopup.PopupComponent);
            t.Items.BeginUpdate();
            try {
                i = 0;
                j = t.Items.Count - 1;
                int i_ = i;
                int j_ = j;
                // An empty list gives j = -1, so the loop does not run. Otherwise it visits
                // indices 0 to j and stops on equality, not on overflow.
                if (i_ <= j_) {
                    do {
                        t.set_Selected(i, false);
                        if (i == j) {
                            break;
                        }
                        checked {
                            ++i;
                        }
                    } while (true);
                }
            } finally {
                t.Items.EndUpdate();
            }
        }

        /// <summary>
        /// Key 27 is the Escape character; it closes the form from inside the memo.
        /// </summary>
        public void SQLMemoKeyPress(object Sender, ref char Key) {
            if (Key == 27) {
                this.Close();
            }
        }

        /// <summary>
        /// Builds the table qualifier that is put before each column name. For example, QuoteChar "
        /// and TabName EMP give "EMP". followed by the dot. In the other branch the empty result
        /// leaves columns unqualified.
        /// </summary>
        internal string GetTableRef(string TabName, string QuoteChar) {
            if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(QuoteChar, "") != 0) {
                return string.Format("{0}{1}{0}.", QuoteChar, TabName);
            } else {
                return "";
            }
        }

        /// <summary>
        /// Runs the whole edit session and returns true only when the user confirmed with OK. It
        /// works on copies of the component's statements, so cancelling leaves the component as it
        /// was.
        /// </summary>
        internal bool Edit() {
            checked {
                Elrevia.Vcl.Db.TUpdateKind u;
                bool result = false;
                string title = null;
                if (this.FUpdateSQL.DataSet != null && this.FUpdateSQL.DataSet != null) {
                    this.FDataSet = this.FUpdateSQL.DataSet;
                    this.QuoteFields.Enabled = false;
                    // Quoting is offered only when the dataset has a database with SQL dialect 3
                    // or higher; for dialects 1 and 2 the checkbox stays disabled.
                    if (this.FDataSet.Database != null) {
                        this.FTempTable.Database = this.FDataSet.Database;
                        if (this.FDataSet.Database.SQLDialect < 3) {
                            this.QuoteFields.Enabled = false;
                        } else {
                            this.QuoteFields.Enabled = true;
                        }
                    }
                    // The title shows the dataset as owner name, DotSep and dataset name, and it
                    // appears in the non-nested caption.
                    title = string.Format("{0}{1}{2}", new object[] { Elrevia.Vcl.Classes.TComponentHelper.get_Name(Elrevia.Vcl.Classes.TComponentHelper.get_Owner(this.FDataSet)), Elrevia.Vcl.TypInfo.Unit.DotSep, this.FDataSet.Name });
                } else {
                    title = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.IBXConst.Unit), "Elrevia.Vcl.IBXConst:SNoDataSet");
                }
                // A nested dataset is named through its owner's owner and a shortened form of its
                // own name, not through the update component.
                if (this.FNested) {
                    title = Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(this.FDataSet.Name, 12, (this.FDataSet.Name == null) ? 0 : this.FDataSet.Name.Length);
                    this.Caption = string.Format("{0}{1}{2}", new object[] { Elrevia.Vcl.Classes.TComponentHelper.get_Name(Elrevia.Vcl.Classes.TComponentHelper.get_Owner(Elrevia.Vcl.Classes.TComponentHelper.get_Owner(this.FDataSet))), Elrevia.Vcl.TypInfo.Unit.DotSep, title });
                } else {
                    this.Caption = string.Format("{0}{1}{2} ({3})", new object[] { Elrevia.Vcl.Classes.TComponentHelper.get_Name(Elrevia.Vcl.Classes.TComponentHelper.get_Owner(this.FUpdateSQL)), Elrevia.Vcl.TypInfo.Unit.DotSep, Elrevia.Vcl.Classes.TComponentHelper.get_Name(this.FUpdateSQL), title });
                }
                try {
                    // TUpdateKind runs from ukModify to ukDelete, which is indices 0 to 2 and
                    // matches the three FSQL slots.
                    for (u = Elrevia.Vcl.Db.TUpdateKind.ukModify; u <= Elrevia.Vcl.Db.TUpdateKind.ukDelete; u++) {
                        this.FSQL[(int)u] = new Elrevia.Vcl.Classes.TStringList();
                        this.FSQL[(int)u].Assign(this.FUpdateSQL.GetSQL(u));
                    }
                    this.FRefreshSQL = new Elrevia.Vcl.Classes.TStringList();
                    this.FRefreshSQL.Assign(this.FUpdateSQL.RefreshSQL);
                    // Order matters here: the memo is loaded first, then the candidate tables, and
                    // then InitGenerateOptions, which needs both the table names and FSQL[0].
                    this.StatementTypeClick(this);
                    this.InitUpdateTableNames();
                    this.Wait(new Elrevia.Vcl.Design.IBUpdateSQLEditor.TWaitMethod(this.InitGenerateOptions));
                    this.PageControl.ActivePage = this.PageControl.get_Pages(0);
                    // The edited copies are only written back to the update component when the
                    // dialog returns mrOk; on any other result the component keeps its old SQL.
                    if (this.ShowModal() == Elrevia.Vcl.Controls.Unit.mrOk) {
                        for (u = Elrevia.Vcl.Db.TUpdateKind.ukModify; u <= Elrevia.Vcl.Db.TUpdateKind.ukDelete; u++) {
                            this.FUpdateSQL.GetSQL(u).Assign(this.FSQL[(int)u]);
                        }
                        // The refresh statement goes back through the RefreshSQL property rather
                        // than through GetSQL, because it is not one of the TUpdateKind slots.
                        this.FUpdateSQL.RefreshSQL = this.FRefreshSQL;
                        result = true;
                    }
                } finally {
                    // Runs even when setup or ShowModal throws, so the working lists never outlive
                    // the session; the component has already received its own copies by Assign.
                    for (u = Elrevia.Vcl.Db.TUpdateKind.ukModify; u <= Elrevia.Vcl.Db.TUpdateKind.ukDelete; u++) {
                        this.FSQL[(int)u].Free();
                    }
                    this.FRefreshSQL.Free();
                }
                return result;
            }
        }

        /// <summary>
        /// Adds a where clause that matches each key field to its OLD_ parameter and joins them
        /// with and. For example, alias "EMP". with quote " and keys ID and DEPT give   "EMP"."ID"
        /// = :"OLD_ID" and  followed by   "EMP"."DEPT" = :"OLD_DEPT". With no key fields only the
        /// word where is added.
        /// </summary>
        internal void GenWhereClause(string TabAlias, string QuoteChar, Elrevia.Vcl.Classes.TStrings KeyFields, Elrevia.Vcl.Classes.TStrings SQL) {
            SQL.Add("where");
            checked {
                int i = 0;
                int j = KeyFields.Count - 1;
                int i_ = i;
                int j_ = j;
                if (i_ <= j_) {
                    do {
                        string line;
                        string fieldName = KeyFields.get_Strings(i);
                        line = string.Format("  {0}{1}{2}{1} = :{1}OLD_{2}{1}", TabAlias, QuoteChar, fieldName);
                        // Every line except the last gets a trailing and, so the clause never ends
                        // on a dangling conjunction.
                        if (i < KeyFields.Count - 1) {
                            line = string.Format("{0} and", line);
                        }
                        SQL.Add(line);
                        if (i == j) {
                            break;
                        }
                        ++i;
                    } while (true);
                }
            }
        }

        /// <summary>
        /// Replaces SQL with a delete for the table, quoted as a whole, and a where clause on the
        /// old key values.
        /// </summary>
        internal void GenDeleteSQL(string TableName, string QuoteChar, Elrevia.Vcl.Classes.TStrings KeyFields, Elrevia.Vcl.Classes.TStrings SQL) {
            SQL.Clear();
            SQL.Add(string.Format("delete from {0}{1}{0}", QuoteChar, TableName));
            this.GenWhereClause(this.GetTableRef(TableName, QuoteChar), QuoteChar, KeyFields, SQL);
        }

        /// <summary>
        /// Replaces SQL with an insert: one parenthesized list of qualified columns, then values
        /// and the same fields as colon parameters, for example   ("EMP"."NAME") values
        /// (:"NAME").
        /// </summary>
        internal void GenInsertSQL(string TableName, string QuoteChar, Elrevia.Vcl.Classes.TStrings UpdateFields, Elrevia.Vcl.Classes.TStrings SQL) {
            InsertSQLFrame frame;
            frame.SQL = SQL;
            frame.UpdateFields = UpdateFields;
            frame.SQL.Clear();
            frame.SQL.Add(string.Format("insert into {0}{1}{0}", QuoteChar, TableName));
            AddFieldList(ref frame, this.GetTableRef(TableName, QuoteChar), "", QuoteChar);
            frame.SQL.Add("values");
            AddFieldList(ref frame, "", ":", QuoteChar);
        }

        /// <summary>
        /// Replaces SQL with an update that sets each update field from its new-value parameter and
        /// then restricts rows by the old key values. For example, fields NAME and SALARY on EMP
        /// with quote " give   "EMP"."NAME" = :"NAME", and then   "EMP"."SALARY" = :"SALARY".
        /// </summary>
        internal void GenModifySQL(string TableName, string QuoteChar, Elrevia.Vcl.Classes.TStrings KeyFields, Elrevia.Vcl.Classes.TStrings UpdateFields, Elrevia.Vcl.Classes.TStrings SQL) {
            checked {
                SQL.Clear();
                SQL.Add(string.Format("update {0}{1}{0}", QuoteChar, TableName));
                SQL.Add("set");
                string separator = ",";
                string tableRef = this.GetTableRef(TableName, QuoteChar);
                int first = 0;
                int last = UpdateFields.Count - 1;
                int i = first;
                int j = last;
                if (i <= j) {
                    do {
                        // The comma is dropped on the last assignment, so the set list never ends
                        // with a separator before where.
                        if (i == UpdateFields.Count - 1) {
                            separator = "";
                        }
                        SQL.Add(string.Format("  {0}{1}{2}{1} = :{1}{2}{1}{3}", new object[] { tableRef, QuoteChar, UpdateFields.get_Strings(i), separator }));
                        if (i == last) {
                            break;
                        }
                        ++i;
                    } while (true);
                }
                this.GenWhereClause(tableRef, QuoteChar, KeyFields, SQL);
            }
        }

        /// <summary>
        /// Replaces SQL with a select of every column of the update table, read fresh from the
        /// helper table rather than from the update-field selection, filtered by the current key
        /// values. The parameters carry no OLD_ prefix, unlike GenWhereClause's.
        /// </summary>
        internal void GenRefreshSQL(string TableName, string QuoteChar, Elrevia.Vcl.Classes.TStrings KeyFields, Elrevia.Vcl.Classes.TStrings SQL) {
            checked {
                RefreshSQLFrame frame = default(RefreshSQLFrame);
                frame.RefreshSQL = SQL;
                frame.KeyFields = KeyFields;
                frame.QuoteChar = QuoteChar;
                int last = 0;
                Elrevia.Vcl.Classes.TStrings fieldNames = new Elrevia.Vcl.Classes.TStringList();
                try {
                    Unit.OpenDataSet(((Elrevia.Vcl.Db.TDataSet)this.TempTable()), this.TempTable().TableName, fieldNames, true);
                    int i = 0;
                    string separator = ",";
                    frame.TableRef = this.GetTableRef(TableName, frame.QuoteChar);
                    frame.RefreshSQL.Clear();
                    frame.RefreshSQL.Add("Select ");
                    // Only a TIBTable dataset also selects RDB$DB_KEY under the alias
                    // IBX_INTERNAL_DBKEY, placed ahead of the ordinary columns.
                    if (this.FDataSet is Elrevia.Vcl.IBTable.TIBTable) {
                        frame.RefreshSQL.Add("  RDB$DB_KEY as IBX_INTERNAL_DBKEY, ");
                    }
                    i = 0;
                    last = fieldNames.Count - 1;
                    int i_ = i;
                    int last_ = last;
                    if (i_ <= last_) {
                        do {
                            if (i == fieldNames.Count - 1) {
                                separator = "";
                            }
                            frame.RefreshSQL.Add(string.Format("  {0}{1}{2}{1}{3}", new object[] { frame.TableRef, frame.QuoteChar, fieldNames.get_Strings(i), separator }));
                            if (i == last) {
                                break;
                            }
                            ++i;
                        } while (true);
                    }
                    frame.RefreshSQL.Add(string.Format("from {0}{1}{0} ", frame.QuoteChar, TableName));
                    AddRefreshWhereClause(ref frame);
                } finally {
                    fieldNames.Free();
                }
            }
        }

        /// <summary>
        /// Builds the delete, insert, modify and refresh statements from the current selections. It
        /// throws unless each list has at least one selected field, and it connects the database
        /// only for the duration if it was disconnected.
        /// </summary>
        internal void GenerateSQL() {
            if (this.KeyFieldList.SelCount == 0 || this.UpdateFieldList.SelCount == 0) {
                throw new global::System.Exception(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.IBXConst.Unit), "Elrevia.Vcl.IBXConst:SSQLGenSelect"));
            }
            Elrevia.Vcl.Classes.TStringList keyFields = new Elrevia.Vcl.Classes.TStringList();
            Elrevia.Vcl.Classes.TStringList updateFields;
            // Remembers whether this call made the connection, so the finally block disconnects
            // only a connection it opened itself.
            bool connect = (this.FDataSet.Database.Connected == false);
            if (connect) {
                this.FDataSet.Database.Connected = true;
            }
            try {
                Unit.PickListToStrings(this.KeyFieldList, (keyFields));
                updateFields = new Elrevia.Vcl.Classes.TStringList();
                try {
                    Unit.PickListToStrings(this.UpdateFieldList, (updateFields));
                    string quoteChar = null;
                    string tableName = this.UpdateTableName.Text;
                    // A checked QuoteFields passes a double quote, which wraps table and column
                    // names; unchecked passes an empty quote string.
                    if (this.QuoteFields.Checked) {
                        quoteChar = "\"";
                    } else {
                        quoteChar = "";
                    }
                    // The slots follow TUpdateKind order: 2 is delete, 1 is insert and 0 is
                    // modify.
                    this.GenDeleteSQL(tableName, quoteChar, (keyFields), this.FSQL[2]);
                    this.GenInsertSQL(tableName, quoteChar, (updateFields), this.FSQL[1]);
                    this.GenModifySQL(tableName, quoteChar, (keyFields), (updateFields), this.FSQL[0]);
                    this.GenRefreshSQL(tableName, quoteChar, (keyFields), this.FRefreshSQL);
                    // Clearing Modified first stops StatementTypeClick from copying the memo's old
                    // text over the statement just generated. It then shows the new text and moves
                    // to the SQL page.
                    this.SQLMemo.Modified = false;
                    this.StatementTypeClick(this);
                    this.PageControl.SelectNextPage(true, true);
                } finally {
                    updateFields.Free();
                }
            } finally {
                keyFields.Free();
                if (connect) {
                    this.FDataSet.Database.Connected = false;
                }
            }
        }

        /// <summary>
        /// Fills both field lists from the dataset itself, with the key list marked by true and the
        /// update list by false in OpenDataSet. It does nothing when there is no dataset.
        /// </summary>
        internal void GetDataSetFieldNames() {
            checked {
                if (this.FDataSet != null) {
                    if (this.FNested) {
                        Unit.OpenDataSet(((Elrevia.Vcl.Db.TDataSet)this.FDataSet), Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(this.FDataSet.Name, 12, (this.FDataSet.Name == null) ? 0 : this.FDataSet.Name.Length), this.KeyFieldList.Items, true);
                        Unit.OpenDataSet(((Elrevia.Vcl.Db.TDataSet)this.FDataSet), Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(this.FDataSet.Name, 12, (this.FDataSet.Name == null) ? 0 : this.FDataSet.Name.Length), this.UpdateFieldList.Items, false);
                    } else {
                        Unit.OpenDataSet(((Elrevia.Vcl.Db.TDataSet)this.FDataSet), this.FDataSet.Name, this.KeyFieldList.Items, true);
                        Unit.OpenDataSet(((Elrevia.Vcl.Db.TDataSet)this.FDataSet), this.FDataSet.Name, this.UpdateFieldList.Items, false);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the helper table's columns into the key list, copies the same names into the
        /// update list, and marks the lists as no longer the dataset defaults.
        /// </summary>
        internal void GetTableFieldNames() {
            Unit.OpenDataSet(((Elrevia.Vcl.Db.TDataSet)this.TempTable()), this.TempTable().TableName, this.KeyFieldList.Items, true);
            this.UpdateFieldList.Items.Assign(this.KeyFieldList.Items);
            this.FDatasetDefaults = false;
        }

        /// <summary>
        /// Sets the starting table and field selections. If the modify statement names a table that
        /// is among the candidates, its fields are selected from that SQL. Otherwise the defaults
        /// are loaded, and any table name parsed from the SQL is added to the combo box.
        /// </summary>
        internal void InitGenerateOptions() {
            checked {
                UpdateTableFrame frame = default(UpdateTableFrame);
                if (this.FSQL[0].Count > 0) {
                    Unit.GetSQLTableFields(this.FSQL[0].Text, ref frame.UpdTabName, null, null);
                    if (this.UpdateTableName.Items.Count > 0 && this.UpdateTableName.Items.IndexOf(frame.UpdTabName) > -1) {
                        this.UpdateTableName.Text = frame.UpdTabName;
                        SelectFieldsFromSQL(ref frame, this);
                    } else {
                        LoadDefaultFields(this);
                        this.UpdateTableName.Items.Add(frame.UpdTabName);
                    }
                } else {
                    LoadDefaultFields(this);
                }
                this.SetButtonStates();
            }
        }

        /// <summary>
        /// Rebuilds the candidate update tables from the dataset: from a query's SQL, from a
        /// dataset's SelectSQL, or from a table's own TableName. The first candidate is selected
        /// when there is one.
        /// </summary>
        internal void InitUpdateTableNames() {
            this.UpdateTableName.Items.Clear();
            if (this.FDataSet != null) {
                if (this.FDataSet is Elrevia.Vcl.IBQuery.TIBQuery) {
                    Unit.GetSQLTableName(((this.FDataSet as Elrevia.Vcl.IBQuery.TIBQuery).SQL.Text), (this.UpdateTableName.Items));
                } else {
                    if (this.FDataSet is Elrevia.Vcl.IBCustomDataSet.TIBDataSet) {
                        Unit.GetSQLTableName(((this.FDataSet as Elrevia.Vcl.IBCustomDataSet.TIBDataSet).SelectSQL.Text), (this.UpdateTableName.Items));
                    } else {
                        if (this.FDataSet is Elrevia.Vcl.IBTable.TIBTable && Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747((this.FDataSet as Elrevia.Vcl.IBTable.TIBTable).TableName, "") != 0) {
                            this.UpdateTableName.Items.Add((this.FDataSet as Elrevia.Vcl.IBTable.TIBTable).TableName);
                        }
                    }
                }
            }
            if (this.UpdateTableName.Items.Count > 0) {
                this.UpdateTableName.ItemIndex = 0;
            }
        }

        /// <summary>
        /// The field button needs a table name, the primary-key button also needs key fields,
        /// Generate needs fields in both lists, and Default needs a dataset whose lists are not
        /// already the defaults.
        /// </summary>
        internal void SetButtonStates() {
            this.GetTableFieldsButton.Enabled = (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(this.UpdateTableName.Text, "") != 0);
            checked {
                this.PrimaryKeyButton.Enabled = (this.GetTableFieldsButton.Enabled && this.KeyFieldList.Items.Count > 0);
                this.GenerateButton.Enabled = (this.GetTableFieldsButton.Enabled && this.UpdateFieldList.Items.Count > 0 && this.KeyFieldList.Items.Count > 0);
                this.DefaultButton.Enabled = (this.FDataSet != null && this.FDatasetDefaults == false);
            }
        }

        /// <summary>
        /// Replaces the key selection with the columns of the first primary index of the named
        /// table. Names that are not in the key list are skipped, and a missing index list or an
        /// empty key list leaves the selection untouched.
        /// </summary>
        internal void SelectPrimaryKeyFields() {
            checked {
                if (this.KeyFieldList.Items.Count >= 1) {
                    int pos = 0;
                    int last = 0;
                    int i = 0;
                    string fieldName = null;
                    string fields = null;
                    // The index definitions are read anew, so the primary key reflects the table
                    // named right now; a table with no index definitions has no primary key to offer.
                    Elrevia.Vcl.Db.TIndexDefs indexDefs = Elrevia.Vcl.Design.IBDBReg.Unit.GetIndexDefs(this.TempTable());
                    if (indexDefs == null) return;
                    i = 0;
                    last = this.KeyFieldList.Items.Count - 1;
                    if (i <= last) {
                        do {
                            this.KeyFieldList.set_Selected(i, false);
                            if (i == last) {
                                break;
                            }
                            ++i;
                        } while (true);
                    }
                    i = 0;
                    last = indexDefs.Count - 1;
                    if (i <= last) {
                        do {
                            if ((indexDefs.get_Items(i).Options & Elrevia.Vcl.Db.TIndexOptions.ixPrimary) != 0) {
                                // Appending a semicolon makes the last name end with a separator
                                // like the others, for example ID;DEPT becomes ID;DEPT;. Pos then
                                // finds a terminator for every name, and the inner loop stops when
                                // none is left.
                                fields = indexDefs.get_Items(i).Fields + ";";
                                while (((fields == null) ? 0 : fields.Length) > 0) {
                                    pos = Elrevia.Delphi.System.Unit.Pos(";", fields);
                                    if (pos < 1) {
                                        break;
                                    }
                                    fieldName = Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(fields, 1, pos - 1);
                                    Elrevia.Delphi.System.Unit.__n69a0037439630d3c9fbaef53(ref fields, 1, pos);
                                    int index = this.KeyFieldList.Items.IndexOf(fieldName);
                                    if (index > -1) {
                                        this.KeyFieldList.set_Selected(index, true);
                                    }
                                }
                                // Only the first index marked ixPrimary is used; the outer loop
                                // ends after it.
                                break;
                            }
                            if (i == last) {
                                break;
                            }
                            ++i;
                        } while (true);
                    }
                }
            }
        }

        /// <summary>
        /// With dataset defaults, or with no dataset, every field is selected in both lists.
        /// Otherwise, if the dataset has field definitions, only the names OpenDataSet returns for
        /// it are selected in each list.
        /// </summary>
        internal void SetDefaultSelections() {
            if (this.FDatasetDefaults || this.FDataSet == null) {
                Unit.PickListSelectAll(this.UpdateFieldList);
                Unit.PickListSelectAll(this.KeyFieldList);
            } else {
                if (this.FDataSet.FieldDefs.Count > 0) {
                    Elrevia.Vcl.Classes.TStringList fieldNames = new Elrevia.Vcl.Classes.TStringList();
                    try {
                        Unit.OpenDataSet(((Elrevia.Vcl.Db.TDataSet)this.FDataSet), "", (fieldNames), true);
                        Unit.StringsToPickList(this.KeyFieldList, (fieldNames));
                        Unit.StringsToPickList(this.UpdateFieldList, (fieldNames));
                    } finally {
                        fieldNames.Free();
                    }
                }
            }
        }

        /// <summary>
        /// Runs AMethod under an hourglass cursor. On the way out it restores the default cursor
        /// only if it found the default, and only if the cursor is still the hourglass, so a nested
        /// Wait or a cursor the method set itself is left in place.
        /// </summary>
        internal void Wait(Elrevia.Vcl.Design.IBUpdateSQLEditor.TWaitMethod AMethod) {
            bool restoreCursor = (Elrevia.Vcl.Forms.Unit.Screen.Cursor == Elrevia.Vcl.Controls.TCursor.crDefault);
            if (restoreCursor) {
                Elrevia.Vcl.Forms.Unit.Screen.Cursor = Elrevia.Vcl.Controls.TCursor.crHourGlass;
            }
            Elrevia.Vcl.Forms.Unit.Screen.Cursor = Elrevia.Vcl.Controls.TCursor.crHourGlass;
            try {
                AMethod();
            } finally {
                if (restoreCursor && Elrevia.Vcl.Forms.Unit.Screen.Cursor == Elrevia.Vcl.Controls.TCursor.crHourGlass) {
                    Elrevia.Vcl.Forms.Unit.Screen.Cursor = Elrevia.Vcl.Controls.TCursor.crDefault;
                }
            }
        }

        /// <summary>
        /// Points the helper table at the table named in the combo box, closing it before the
        /// rename only when the name differs, and returns it.
        /// </summary>
        internal Elrevia.Vcl.IBTable.TIBTable TempTable() {
            if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(this.FTempTable.TableName, this.UpdateTableName.Text) != 0) {
                this.FTempTable.Close();
                this.FTempTable.TableName = this.UpdateTableName.Text;
            }
            return this.FTempTable;
        }

        public TIBUpdateSQLEditForm(global::System.ComponentModel.Component AOwner) : base(AOwner)
        {
        }

        public TIBUpdateSQLEditForm(global::System.ComponentModel.Component AOwner, int Dummy = 0, Elrevia.Vcl.Forms.__n5282dcb73b7e25acd120ba7d Dummy2 = default(Elrevia.Vcl.Forms.__n5282dcb73b7e25acd120ba7d)) : base(AOwner, Dummy, Dummy2)
        {
            // Gives each instance its own three-slot array for the modify, insert and delete
            // working lists.
            this.FSQL = new Elrevia.Vcl.Classes.TStrings[3];
        }

        /// <summary>
        /// Adds a parenthesized, comma-separated field list, prefixing each name with TableRef and
        /// ParamChar inside the quotes. When a line grows past 70 characters and more fields
        /// follow, that line is emitted and a new one starts with three spaces. With no fields the
        /// result is just   ().
        /// </summary>
        private static void AddFieldList(ref InsertSQLFrame Frame, string TableRef, string ParamChar, string QuoteChar) {
            checked {
                string line = "  (";
                string separator = ", ";
                int first = 0;
                int last = Frame.UpdateFields.Count - 1;
                int i = first;
                int j = last;
                if (i <= j) {
                    do {
                        if (i == Frame.UpdateFields.Count - 1) {
                            separator = "";
                        }
                        line = string.Format("{0}{1}{2}{3}{4}{3}{5}", new object[] { line, TableRef, ParamChar, QuoteChar, Frame.UpdateFields.get_Strings(i), separator });
                        if (line.Length > 70 && i != Frame.UpdateFields.Count - 1) {
                            Frame.SQL.Add(line);
                            line = "   ";
                        }
                        if (i == last) {
                            break;
                        }
                        ++i;
                    } while (true);
                }
                Frame.SQL.Add(string.Format("{0})", line));
            }
        }

        /// <summary>
        /// Adds the refresh where clause. Each key field is compared with a parameter of its own
        /// name, with no OLD_ prefix, and all lines but the last end in and.
        /// </summary>
        private static void AddRefreshWhereClause(ref RefreshSQLFrame Frame)
        {
            Frame.RefreshSQL.Add("where");
            int first = 0;
            int last = Frame.KeyFields.Count - 1;
            int i = first;
            int j = last;
            if (i <= j)
            {
                do
                {
                    string line;
                    string fieldName = Frame.KeyFields.get_Strings(i);
                    line = string.Format("  {0}{1}{2}{1} = :{1}{2}{1}", Frame.TableRef, Frame.QuoteChar, fieldName);
                    if (i < Frame.KeyFields.Count - 1)
                    {
                        line = string.Format("{0} and", line);
                    }
                    Frame.RefreshSQL.Add(line);
                    if (i == last)
                    {
                        break;
                    }
                    ++i;
                } while (true);
            }
        }

        /// <summary>
        /// With more than one candidate table, fields come from the chosen table. Otherwise they
        /// come from the dataset and are marked as defaults. SetDefaultSelections then applies the
        /// matching selection.
        /// </summary>
        private static void LoadDefaultFields(Elrevia.Vcl.Design.IBUpdateSQLEditor.TIBUpdateSQLEditForm Form) {
            if (Form.UpdateTableName.Items.Count > 1) {
                Form.GetTableFieldNames();
            } else {
                Form.GetDataSetFieldNames();
                Form.FDatasetDefaults = true;
            }
            Form.SetDefaultSelections();
        }

        /// <summary>
        /// Parses the existing modify statement into update fields and key fields, reloads the
        /// dataset's field names, and selects the parsed names. For each list, a StringsToPickList
        /// result below 1 falls back to selecting every item.
        /// </summary>
        private static void SelectFieldsFromSQL(ref UpdateTableFrame Frame, Elrevia.Vcl.Design.IBUpdateSQLEditor.TIBUpdateSQLEditForm Form) {
            Elrevia.Vcl.Classes.TStrings updateFields = new Elrevia.Vcl.Classes.TStringList();
            try {
                Elrevia.Vcl.Classes.TStrings keyFields = new Elrevia.Vcl.Classes.TStringList();
                try {
                    Unit.GetSQLTableFields(Form.FSQL[0].Text, ref Frame.UpdTabName, (updateFields), (keyFields));
                    Form.GetDataSetFieldNames();
                    if (Unit.StringsToPickList(Form.UpdateFieldList, (updateFields)) < 1) {
                        Unit.PickListSelectAll(Form.UpdateFieldList);
                    }
                    if (Unit.StringsToPickList(Form.KeyFieldList, (keyFields)) < 1) {
                        Unit.PickListSelectAll(Form.KeyFieldList);
                    }
                    return;
                } finally {
                    keyFields.Free();
                }
            } finally {
                updateFields.Free();
            }
        }
    }
}
