/*
 * Turns a script into executed statements. TIBSQLParser cuts the text at the current terminator,
 * skipping quotes and comments, classifies each piece by its leading words and raises OnParse.
 * TIBScript hooks that event, so running Parse drives execution one statement at a time, in script
 * order, before the rest of the text is read. An error therefore stops the walk unless
 * OnExecuteError sets its ignore flag. SET TERM, SET AUTODDL, SET SQL DIALECT and CONNECT change
 * state that every later statement sees.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.IB;
using Elrevia.Vcl.IBDatabase;
using Elrevia.Vcl.IBSQL;

namespace Elrevia.Vcl.IBScript
{
    /// <summary>
    /// Splits a script into statements at its terminator (outside quotes and comments; SET TERM
    /// changes it) and tells OnParse the kind and text of each.
    /// </summary>
    public class TIBSQLParser : Component
    {
        /// <summary>
        /// The script text; Script's setter copies lines into this list rather than replacing it.
        /// </summary>
        internal readonly TStrings FScript = new TStringList();
        /// <summary>
        /// Current terminator, compared ordinally; it starts as ';', is replaced by each SET TERM
        /// statement, and is not reset when Parse starts again.
        /// </summary>
        internal string FTerminator = ";";
        internal TIBSQLParseStmt FOnParse;
        /// <summary>
        /// Zero-based line of the first non-blank character of the statement last handed to
        /// Statement; TIBScript reads it back through CurrentLine for its error event.
        /// </summary>
        internal int FLineIndex;

        public TIBSQLParser(Component AOwner)
        {
            TComponentHelper.Create(this, AOwner);
        }

        /// <summary>The kind of a statement from its first words.</summary>
        public static TIBParseKind KindOf(string SQLText)
        {
            // The text is uppercased, so keywords match in any case, and '(' splits words too, so
            // 'create table t(a int)' still yields CREATE and TABLE as its first two words.
            string[] w = SQLText.Trim().ToUpperInvariant().Split(new[] { ' ', '\t', '\r', '\n', '(' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return TIBParseKind.stmtEMPTY;
            string second = w.Length > 1 ? w[1] : "";
            switch (w[0])
            {
                case "SET":
                    // SET TERM changes the terminator; SET GENERATOR and SET STATISTICS run as
                    // DDL; any other SET is left to TIBScript's own SET handling.
                    return second == "TERM" ? TIBParseKind.stmtTERM : second == "GENERATOR" || second == "STATISTICS" ? TIBParseKind.stmtDDL : TIBParseKind.stmtSET;
                case "COMMIT": return TIBParseKind.stmtCOMMIT;
                // 'ROLLBACK TO sp' undoes work back to a savepoint, while a bare ROLLBACK ends the
                // transaction.
                case "ROLLBACK": return second == "TO" ? TIBParseKind.stmtRollbackSavePoint : TIBParseKind.stmtROLLBACK;
                case "RELEASE": return TIBParseKind.stmtReleaseSavePoint;
                case "SAVEPOINT": return TIBParseKind.stmtStartSavepoint;
                case "CONNECT": return TIBParseKind.stmtCONNECT;
                case "RECONNECT": return TIBParseKind.stmtReconnect;
                case "INPUT": return TIBParseKind.stmtINPUT;
                case "CREATE":
                case "ALTER":
                case "RECREATE":
                case "DROP":
                    // Only CREATE DATABASE and DROP DATABASE (or SCHEMA) get their own kinds;
                    // ALTER or RECREATE DATABASE fall back to DDL, as do all other objects.
                    if (second == "DATABASE" || second == "SCHEMA")
                        return w[0] == "CREATE" ? TIBParseKind.stmtCREATE : w[0] == "DROP" ? TIBParseKind.stmtDrop : TIBParseKind.stmtDDL;
                    return TIBParseKind.stmtDDL;
                case "DECLARE":
                case "GRANT":
                case "REVOKE":
                case "COMMENT":
                    return TIBParseKind.stmtDDL;
                case "INSERT":
                case "UPDATE":
                case "DELETE":
                case "SELECT":
                case "EXECUTE":
                case "MERGE":
                    return TIBParseKind.stmtDML;
                // TIBScript still executes unrecognized statements as ordinary SQL.
                default:
                    return TIBParseKind.stmtUNK;
            }
        }

        /// <summary>Walks the script and hands each statement on; an unterminated quote or comment is a parse error.</summary>
        public void Parse()
        {
            // The whole script is read as one string; the line counting below relies on the '\n'
            // characters in it.
            string text = FScript.Text;
            StringBuilder stmt = new StringBuilder();
            // stmtLine stays -1 until the current statement gets its first non-blank or quoted
            // character.
            int line = 0, stmtLine = -1;
            int i = 0;
            while (i < text.Length)
            {
                char c = text[i];
                if (c == '\n') line++;
                if (c == '\'' || c == '"')
                {
                    // A quote runs to the next occurrence of the same quote character, with no
                    // escape handling; a doubled quote, as in 'it''s', is read as two adjacent
                    // quoted runs, both appended, so the text reaches the statement unchanged.
                    int end = text.IndexOf(c, i + 1);
                    if (end < 0) { Error(Elrevia.Vcl.IB.Unit.IBErrorMessages[(int)TIBClientError.ibxeEOFInString], stmt.ToString(), line); return; }
                    if (stmtLine < 0) stmtLine = line;
                    string quoted = text.Substring(i, end - i + 1);
                    // Newlines inside the quoted run are counted here because the run is copied
                    // whole and the main loop never sees them.
                    foreach (char q in quoted) if (q == '\n') line++;
                    stmt.Append(quoted);
                    i = end + 1;
                    continue;
                }
                if (c == '/' && i + 1 < text.Length && text[i + 1] == '*')
                {
                    int end = text.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    if (end < 0) { Error(Elrevia.Vcl.IB.Unit.IBErrorMessages[(int)TIBClientError.ibxeEOFInComment], stmt.ToString(), line); return; }
                    string comment = text.Substring(i, end + 2 - i);
                    foreach (char q in comment) if (q == '\n') line++;
                    // A block comment is kept only once the statement already has non-blank text,
                    // so comments before a statement are dropped and do not set its start line.
                    if (stmt.ToString().Trim().Length > 0) stmt.Append(comment);
                    i = end + 2;
                    continue;
                }
                if (c == '-' && i + 1 < text.Length && text[i + 1] == '-')
                {
                    // A line comment is skipped up to, not past, its newline, so the loop still
                    // counts that newline and appends it to the statement.
                    int end = text.IndexOf('\n', i);
                    i = end < 0 ? text.Length : end;
                    continue;
                }
                // The terminator is matched at every position outside quotes and comments and is
                // not itself appended: under ';', the text 'select 1 from t;' gives Statement
                // 'select 1 from t'.
                if (string.CompareOrdinal(text, i, FTerminator, 0, FTerminator.Length) == 0)
                {
                    i += FTerminator.Length;
                    // A statement made only of blanks uses the current line; Statement then drops
                    // it as empty.
                    Statement(stmt.ToString(), stmtLine < 0 ? line : stmtLine);
                    stmt.Clear();
                    stmtLine = -1;
                    continue;
                }
                if (stmtLine < 0 && !char.IsWhiteSpace(c)) stmtLine = line;
                stmt.Append(c);
                i++;
            }
            // Text after the last terminator is still handed on as a final statement when it is
            // not blank.
            if (stmt.ToString().Trim().Length > 0) Statement(stmt.ToString(), stmtLine);
        }

        void Statement(string SQLText, int Line)
        {
            // The trimmed text is what KindOf, OnParse and execution all see.
            SQLText = SQLText.Trim();
            FLineIndex = Line;
            TIBParseKind kind = KindOf(SQLText);
            if (kind == TIBParseKind.stmtEMPTY) return;
            if (kind == TIBParseKind.stmtTERM)
            {
                // The third word becomes the new terminator: under ';', 'SET TERM ^ ;' arrives
                // here as 'SET TERM ^', so later statements end at '^' until 'SET TERM ; ^'
                // switches back.
                string[] w = SQLText.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                if (w.Length < 3) { Error(Elrevia.Vcl.IB.Unit.IBErrorMessages[(int)TIBClientError.ibxeSQLParseError], SQLText, Line); return; }
                FTerminator = w[2];
            }
            // A TERM statement is still reported to OnParse; TIBScript's Execute has no case for
            // it, so nothing is run.
            FOnParse?.Invoke(this, kind, SQLText);
        }

        void Error(string Message, string SQLText, int Line)
        {
            // The exception is raised inside Parse and before OnParse, so parse errors never reach
            // TIBScript's OnExecuteError handling.
            throw new EIBClientError((int)TIBClientError.ibxeSQLParseError, Message);
        }

        /// <summary>
        /// Assigning copies the lines into the owned list.
        /// </summary>
        public TStrings Script { get => FScript; set => FScript.Assign(value); }
        public TIBSQLParseStmt OnParse { get => FOnParse; set => FOnParse = value; }
        [Browsable(false)] public int CurrentLine => FLineIndex;
    }

    /// <summary>
    /// Runs a script of statements on its database and transaction: DDL (committed at once with
    /// AutoDDL), DML, COMMIT and ROLLBACK, SET AUTODDL and SET SQL DIALECT, CREATE/CONNECT/DROP
    /// DATABASE. A failing statement goes to OnExecuteError, which may let the script go on.
    /// </summary>
    public class TIBScript : Component
    {
        internal readonly TIBBase FBase;
        internal readonly TIBSQLParser FParser;
        /// <summary>
        /// One TIBSQL is reused for every statement; Execute points it at the current database and
        /// transaction each time.
        /// </summary>
        internal readonly TIBSQL FQuery;
        /// <summary>
        /// Starts true, so each DDL statement is committed as soon as it runs, until SET AUTODDL
        /// sets something other than ON.
        /// </summary>
        internal bool FAutoDDL = true;
        internal TIBSQLExecuteError FOnExecuteError;
        internal TIBSQLParseStmt FOnParse;

        public TIBScript(Component AOwner)
        {
            TComponentHelper.Create(this, AOwner);
            FBase = new TIBBase(this);
            FParser = new TIBSQLParser(this);
            // Wiring ParserParse here is what makes Parse execute statements; without it, parsing
            // would only report them.
            FParser.OnParse = ParserParse;
            FQuery = new TIBSQL(this) { ParamCheck = false };
        }

        public void ExecuteScript()
        {
            // Statements are executed one by one from inside Parse, through ParserParse.
            FParser.Parse();
        }

        void ParserParse(object Sender, TIBParseKind AKind, string SQLText)
        {
            // The user's OnParse sees each statement, SET TERM included, before it runs.
            FOnParse?.Invoke(this, AKind, SQLText);
            try
            {
                Execute(AKind, SQLText);
            }
            catch (Exception e) when (e is EIBError && FOnExecuteError != null)
            {
                // Only EIBError failures reach OnExecuteError. Setting ignore to true swallows the
                // error, and Parse moves on to the next statement; otherwise the exception stops
                // the script. Other exceptions always propagate.
                bool ignore = false;
                FOnExecuteError(this, e.Message, SQLText, FParser.CurrentLine, ref ignore);
                if (!ignore) throw;
            }
        }

        void StartTransaction()
        {
            if (FBase.Transaction == null) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeTransactionNotAssigned, null);
            // A running transaction is reused, so consecutive statements share it until a COMMIT,
            // a ROLLBACK or an AutoDDL commit.
            if (!FBase.Transaction.InTransaction) FBase.Transaction.StartTransaction();
        }

        /// <summary>The quoted name (path) that a CREATE/CONNECT statement begins with, and the clauses after it.</summary>
        static string QuotedName(string SQLText, out string Rest)
        {
            // Example: "CONNECT 'a.fdb' USER 'u'" gives start 8 and end 14, so the name is a.fdb
            // and Rest is "USER 'u'".
            int start = SQLText.IndexOf('\''), end = start < 0 ? -1 : SQLText.IndexOf('\'', start + 1);
            if (end < 0) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeSQLParseError, new object[] { SQLText });
            Rest = SQLText.Substring(end + 1).Trim();
            return SQLText.Substring(start + 1, end - start - 1);
        }

        protected internal virtual void Execute(TIBParseKind AKind, string SQLText)
        {
            TIBDatabase db = FBase.Database;
            // Uppercased words serve the SET cases; the terminator is already gone, so 'SET
            // AUTODDL OFF' yields exactly three words.
            string[] words = SQLText.ToUpperInvariant().Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            switch (AKind)
            {
                case TIBParseKind.stmtDDL:
                case TIBParseKind.stmtDML:
                case TIBParseKind.stmtUNK:
                // Savepoint statements and unrecognized text take this path too and run as plain
                // SQL in the script's transaction.
                case TIBParseKind.stmtStartSavepoint:
                case TIBParseKind.stmtReleaseSavePoint:
                case TIBParseKind.stmtRollbackSavePoint:
                    StartTransaction();
                    FQuery.Database = db;
                    FQuery.Transaction = FBase.Transaction;
                    FQuery.SQL.Text = SQLText;
                    FQuery.ExecQuery();
                    FQuery.Close();
                    // With AutoDDL, this commit also commits any DML run earlier in the same
                    // transaction.
                    if (AKind == TIBParseKind.stmtDDL && FAutoDDL) FBase.Transaction.Commit();
                    break;
                case TIBParseKind.stmtCOMMIT:
                    // COMMIT and ROLLBACK do nothing when no transaction is running.
                    if (FBase.Transaction.InTransaction) FBase.Transaction.Commit();
                    break;
                case TIBParseKind.stmtROLLBACK:
                    if (FBase.Transaction.InTransaction) FBase.Transaction.Rollback();
                    break;
                case TIBParseKind.stmtSET:
                    // Any value other than ON turns AutoDDL off. 'SET SQL DIALECT 3' sets the
                    // database dialect to 3; a non-numeric value makes int.Parse throw a
                    // FormatException, which is not an EIBError and so stops the script.
                    if (words.Length >= 3 && words[1] == "AUTODDL") FAutoDDL = words[2] == "ON";
                    else if (words.Length >= 4 && words[1] == "SQL" && words[2] == "DIALECT") db.SQLDialect = int.Parse(words[3]);
                    break;
                case TIBParseKind.stmtCREATE:
                {
                    // Example: "CREATE DATABASE 'x.fdb' USER 'u' PASSWORD 'p'" closes any open
                    // connection, sets DatabaseName to x.fdb and puts "USER 'u' PASSWORD 'p'" into
                    // Params as written, all before creating the database.
                    string path = QuotedName(SQLText, out string rest);
                    if (db.Connected) db.Close();
                    db.DatabaseName = path;
                    db.Params.Text = rest;
                    db.CreateDatabase();
                    break;
                }
                case TIBParseKind.stmtCONNECT:
                case TIBParseKind.stmtReconnect:
                {
                    // RECONNECT skips the parsing below and reopens with the name and Params
                    // already set.
                    if (db.Connected) db.Close();
                    if (AKind == TIBParseKind.stmtCONNECT)
                    {
                        db.DatabaseName = QuotedName(SQLText, out string rest);
                        string[] clauses = rest.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                        db.Params.Clear();
                        // Clauses are read as keyword and value pairs. A matched keyword also
                        // consumes its value, while an unknown word is skipped alone. Example:
                        // USER 'u' PASSWORD 'p' adds user_name=u and password=p.
                        for (int i = 0; i + 1 < clauses.Length; i++)
                        {
                            string value = clauses[i + 1].Trim('\'', '"');
                            switch (clauses[i].ToUpperInvariant())
                            {
                                case "USER": db.Params.Add("user_name=" + value); i++; break;
                                case "PASSWORD": db.Params.Add("password=" + value); i++; break;
                                case "ROLE": db.Params.Add("sql_role_name=" + value); i++; break;
                            }
                        }
                    }
                    db.Open();
                    break;
                }
                case TIBParseKind.stmtDrop:
                    // The database currently set on Database is dropped; no name in the statement
                    // is read.
                    db.DropDatabase();
                    break;
            }
        }

        public TIBDatabase Database { get => FBase.Database; set => FBase.Database = value; }
        public TIBTransaction Transaction { get => FBase.Transaction; set => FBase.Transaction = value; }
        public TStrings Script { get => FParser.Script; set => FParser.Script = value; }
        public TIBSQLExecuteError OnExecuteError { get => FOnExecuteError; set => FOnExecuteError = value; }
        public TIBSQLParseStmt OnParse { get => FOnParse; set => FOnParse = value; }

        static TIBScript()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
}
