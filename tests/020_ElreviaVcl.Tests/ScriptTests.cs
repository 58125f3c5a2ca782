/*
 * Runs a multi-statement SQL script through TIBScript against the database held by an IBFile, then
 * checks three things: the parse kind reported for each statement, the rows the script stored, and
 * the DDL that TIBExtract writes back. Other tests check how failing statements are routed and
 * read page size and version through TIBDatabaseInfo. xUnit builds a new instance for each test,
 * so each test gets its own IBFile from the field initializer and disposes it afterwards.
 */
using System;
using System.Collections.Generic;
using Elrevia.Vcl.IB;
using Elrevia.Vcl.IBDatabase;
using Elrevia.Vcl.IBDatabaseInfo;
using Elrevia.Vcl.IBExtract;
using Elrevia.Vcl.IBScript;
using Xunit;

namespace Elrevia.Vcl.IB.Tests
{
    public class ScriptTests : IDisposable
    {
        readonly IBFile file = new IBFile();
        public void Dispose() => file.Dispose();

        /// <summary>
        /// The script mixes several cases the splitter must handle: a block comment, a trailing
        /// line comment, a semicolon inside a quoted string, a COMMIT, and a SET TERM pair that
        /// switches the terminator to !! around the procedure body.
        /// </summary>
        const string Script = @"/* a script */
CREATE GENERATOR GEN_ORDERS;
CREATE TABLE ORDERS (ID INTEGER NOT NULL, ITEM_ID INTEGER DEFAULT 0 NOT NULL, QTY NUMERIC(9,2), NOTE VARCHAR(20) DEFAULT 'none',
  CONSTRAINT PK_ORDERS PRIMARY KEY (ID));
INSERT INTO ORDERS (ID, ITEM_ID, QTY) VALUES (1, 7, 2.5); -- a row
INSERT INTO ORDERS (ID, NOTE) VALUES (2, 'semi;colon');
COMMIT;
SET TERM !! ;CREATE PROCEDURE ORDER_COUNT (MIN_QTY NUMERIC(9,2)) RETURNS (N INTEGER) AS
BEGIN
  SELECT COUNT(*) FROM ORDERS WHERE QTY >= :MIN_QTY INTO :N;
END!!
SET TERM ; !!
";

        [Fact]
        public void ScriptRunsEachStatementAndExtractWritesTheDDLBack()
        {
            TIBTransaction tr = file.NewTransaction();
            var kinds = new List<TIBParseKind>();
            TIBScript script = new TIBScript(null) { Database = file.Db, Transaction = tr };
            script.Script.Text = Script;
            // OnParse fires once per statement, so the list records the kind of every statement in
            // script order.
            script.OnParse = (s, kind, text) => kinds.Add(kind);
            script.ExecuteScript();
            // There are eight entries for eight statements: generator and table are DDL, the two
            // inserts DML, then COMMIT, SET TERM, the procedure as DDL and the closing SET TERM.
            // The block comment and the line comment add no entries.
            Assert.Equal(new[] { TIBParseKind.stmtDDL, TIBParseKind.stmtDDL, TIBParseKind.stmtDML, TIBParseKind.stmtDML, TIBParseKind.stmtCOMMIT,
                TIBParseKind.stmtTERM, TIBParseKind.stmtDDL, TIBParseKind.stmtTERM }, kinds.ToArray());
            // The script's own COMMIT can leave the transaction ended, so it is restarted only
            // when needed before querying.
            if (!tr.InTransaction) tr.StartTransaction();
            var rows = file.Sql(tr, "SELECT COUNT(*), MAX(NOTE) FROM ORDERS WHERE ID = 2");
            rows.ExecQuery();
            Assert.Equal(1, rows.get_Fields(0).AsInteger);
            // Reading back the whole value shows that the semicolon inside quotes did not end the
            // INSERT statement.
            Assert.Equal("semi;colon", rows.get_Fields(1).AsString);
            rows.Close();

            TIBExtract extract = new TIBExtract(null) { Database = file.Db, Transaction = tr };
            extract.ExtractObject(TExtractObjectTypes.eoTable, "ORDERS");
            string table = extract.Items.Text;
            Assert.Contains("CREATE TABLE ORDERS (", table);
            Assert.Contains("  ITEM_ID INTEGER DEFAULT 0 NOT NULL,", table);
            // The extractor writes NUMERIC with a space after the comma, unlike the script source,
            // so these checks follow the extractor's layout.
            Assert.Contains("  QTY NUMERIC(9, 2),", table);
            Assert.Contains("  NOTE VARCHAR(20) DEFAULT 'none',", table);
            Assert.Contains("CONSTRAINT PK_ORDERS PRIMARY KEY (ID)", table);
            // Items keeps the lines of earlier extracts, so it is cleared before the procedure is
            // extracted.
            extract.Items.Clear();
            extract.ExtractObject(TExtractObjectTypes.eoProcedure, "ORDER_COUNT");
            string proc = extract.Items.Text;
            Assert.Contains("CREATE PROCEDURE ORDER_COUNT (MIN_QTY NUMERIC(9, 2))", proc);
            Assert.Contains("RETURNS (N INTEGER)", proc);
            Assert.Contains("SELECT COUNT(*) FROM ORDERS", proc);
            tr.Commit();
        }

        [Fact]
        public void FailingStatementsGoToTheErrorHandlerOrStopTheScript()
        {
            TIBTransaction tr = file.NewTransaction();
            TIBScript script = new TIBScript(null) { Database = file.Db, Transaction = tr };
            script.Script.Text = "INSERT INTO NO_SUCH VALUES (1);\nINSERT INTO ITEMS (ID) VALUES (1);";
            var errors = new List<int>();
            script.OnExecuteError = (object s, string error, string text, int line, ref bool ignore) => { errors.Add(line); ignore = true; };
            script.ExecuteScript();
            Assert.Equal(new[] { 0 }, errors);
            // The second INSERT still ran after the ignored error.
            Assert.Equal(1, file.Count(tr, "WHERE ID = 1"));
            script.OnExecuteError = null;
            // With no handler, the first failing statement raises the engine error out of
            // ExecuteScript.
            Assert.Throws<EIBInterBaseError>(() => script.ExecuteScript());
            tr.Rollback();
            // An unclosed quote is rejected while the text is parsed, so the error is a client
            // error, not an engine one.
            script.Script.Text = "SELECT 'unterminated FROM RDB$DATABASE;";
            Assert.Throws<EIBClientError>(() => script.ExecuteScript());
        }

        [Fact]
        public void DatabaseInfoReadsPageSizeAndVersion()
        {
            TIBDatabaseInfo info = new TIBDatabaseInfo(null) { Database = file.Db };
            // This passes for any page size that is a multiple of 8192; for any other size the
            // failure message shows the actual value.
            Assert.Equal(8192, info.PageSize % 8192 == 0 ? 8192 : info.PageSize);
            Assert.True(info.PageSize >= 4096);
            Assert.Contains("Firebird", info.Version);
            file.Db.Close();
            // Once the connection is closed, reading info fails on the client side.
            Assert.Throws<EIBClientError>(() => info.PageSize);
        }
    }
}
