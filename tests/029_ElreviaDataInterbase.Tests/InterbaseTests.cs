/*
 * Tests the Interbase driver against a Firebird database file that the Db fixture creates, fills
 * with a schema and deletes on Dispose. Through IClassFixture each test class gets its own Db,
 * shared by all its tests, so one class's rows and objects never reach another's file. Tests open
 * connections through Db.Open, whose option string carries the driver options under test, and bind
 * values through Exec and Scalar as unnamed positional parameters. Tests that change rows mostly
 * use an ID range of their own, and many delete those rows again at the end.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Threading;
using Elrevia.Data.Common;
using Elrevia.Data.Interbase;
using Elrevia.Data.Interbase.Example;
using Elrevia.Data.Provider;
using Elrevia.Data.Schema;
using Xunit;

/// <summary>
/// A database file made for the tests, with a table, a view, a procedure and a role.
/// </summary>
public class Db : IDisposable
{
	/// <summary>
	/// A GUID in the file name gives every fixture instance, and so every test class, a separate
	/// file.
	/// </summary>
	public readonly string Path;

	public Db()
	{
		Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ib-tests-" + Guid.NewGuid().ToString("N") + ".fdb");
		// The file has to exist before Open below can connect to it, and the user given here is
		// the one Options writes into every connection string.
		FirebirdFile.Create(Path, "SYSDBA", "masterkey");
		using (RenverelConnection conn = Open())
		{
			// The order matters: ITEMS uses the D_QTY domain, the view and the procedure read
			// ITEMS, and the grant needs the role. The domain's DEFAULT 1 is why the metadata
			// tests report QTY as the one column with a default value.
			foreach (string sql in new[] {
				"CREATE DOMAIN D_QTY SMALLINT DEFAULT 1",
				"CREATE TABLE ITEMS (ID INTEGER NOT NULL PRIMARY KEY, QTY D_QTY, PRICE DOUBLE PRECISION, WEIGHT FLOAT, CODE CHAR(4), " +
				"NAME VARCHAR(40) NOT NULL, MADE TIMESTAMP, DAY_MADE DATE, TIME_MADE TIME, TOTAL NUMERIC(12,2), NOTES BLOB SUB_TYPE 1, PICTURE BLOB SUB_TYPE 0, " +
				"TWICE COMPUTED BY (QTY * 2))",
				"ALTER TABLE ITEMS ADD CONSTRAINT ITEMS_NAME UNIQUE (NAME)",
				"CREATE VIEW CHEAP AS SELECT ID, NAME FROM ITEMS WHERE PRICE < 1",
				"CREATE PROCEDURE ADD_QTY (ITEM_ID INTEGER, EXTRA SMALLINT) RETURNS (NEW_QTY INTEGER, ITEM_NAME VARCHAR(40)) AS BEGIN " +
				"UPDATE ITEMS SET QTY = QTY + :EXTRA WHERE ID = :ITEM_ID; SELECT QTY, NAME FROM ITEMS WHERE ID = :ITEM_ID INTO :NEW_QTY, :ITEM_NAME; END",
				"CREATE ROLE CLERK",
				"GRANT CLERK TO SYSDBA" })
				Exec(conn, sql);
		}
	}

	/// <summary>
	/// RoleName is cleared because a new IBConnectionString starts with a non-empty role, as
	/// EditedConnectionStringOpensTheDriverItNames shows. Without a role option the server then
	/// reports NONE. The options text holds name=value pairs split by semicolons, such as
	/// SQLDialect=1.
	/// </summary>
	public IBConnectionString Options(string options = "")
	{
		IBConnectionString cs = new IBConnectionString();
		cs.Database = Path;
		cs.UserName = "SYSDBA";
		cs.RoleName = "";
		cs.ConnectionOptions = options;
		return cs;
	}

	/// <summary>
	/// The caller owns the open connection and must dispose it. Bad option values, such as
	/// SQLDialect=4, surface as a RenverelException from this call.
	/// </summary>
	public RenverelConnection Open(string options = "")
	{
		IBConnectionString cs = Options(options);
		RenverelConnection conn = new RenverelConnection(cs.ConnectionString, cs.ConnectionOptions);
		conn.Open();
		return conn;
	}

	/// <summary>
	/// Each value binds to the next ? marker in order. A RenverelParameter is added as it is, so
	/// callers can set its DbType or blob subtype; any other value is wrapped in a new unnamed
	/// parameter. The method returns the count of affected rows.
	/// </summary>
	public static int Exec(RenverelConnection conn, string sql, params object[] values)
	{
		using (RenverelCommand cmd = new RenverelCommand(sql, conn))
		{
			foreach (object v in values)
				cmd.Parameters.Add(v as RenverelParameter ?? new RenverelParameter("", v));
			return cmd.ExecuteNonQuery();
		}
	}

	/// <summary>
	/// Binds like Exec, except that every value is wrapped in a new unnamed parameter. It returns
	/// the first column of the first row.
	/// </summary>
	public static object Scalar(RenverelConnection conn, string sql, params object[] values)
	{
		using (RenverelCommand cmd = new RenverelCommand(sql, conn))
		{
			foreach (object v in values) cmd.Parameters.Add(new RenverelParameter("", v));
			return cmd.ExecuteScalar();
		}
	}

	/// <summary>
	/// xUnit calls this once, after the last test of the class that owns the fixture.
	/// </summary>
	public void Dispose()
	{
		File.Delete(Path);
	}
}

/// <summary>
/// Checks how each driver option changes the connection's behaviour; every test opens connections
/// with the options it tests.
/// </summary>
public class ConnectTests : IClassFixture<Db>
{
	readonly Db db;
	public ConnectTests(Db db) { this.db = db; }

	[Fact]
	public void BadPathIsReportedWithTheDriversOwnError()
	{
		IBConnectionString cs = db.Options();
		// The directory does not exist, so Open fails, and the message carries both the server's
		// I/O error and the path.
		cs.Database = "/no/such/dir/none.fdb";
		RenverelConnection conn = new RenverelConnection(cs.ConnectionString, cs.ConnectionOptions);
		RenverelException e = Assert.Throws<RenverelException>(() => conn.Open());
		Assert.Contains("I/O error", e.Message);
		Assert.Contains("/no/such/dir/none.fdb", e.Message);
		// A failed Open leaves the connection Closed.
		Assert.Equal(ConnectionState.Closed, conn.State);
	}

	[Fact]
	public void DialectDecidesWhatDoubleQuotesMean()
	{
		// In dialect 1 a double-quoted token is a string literal, so the query returns x. In
		// dialect 3 it is a quoted identifier, so the unknown column x makes the query fail.
		using (RenverelConnection conn = db.Open("SQLDialect=1"))
			Assert.Equal("x", Db.Scalar(conn, "SELECT \"x\" FROM RDB$DATABASE"));
		using (RenverelConnection conn = db.Open("SQLDialect=3"))
			Assert.Throws<RenverelException>(() => Db.Scalar(conn, "SELECT \"x\" FROM RDB$DATABASE"));
	}

	[Fact]
	public void BadDialectAndIsolationOptionsAreRefused()
	{
		// Both bad values are refused with the driver's own messages, on the same call that opens
		// the connection.
		Assert.Equal("Invalid SQL dialect: use 1, 2 or 3.", Assert.Throws<RenverelException>(() => db.Open("SQLDialect=4")).Message);
		Assert.Equal("Invalid transaction isolation level.", Assert.Throws<RenverelException>(() => db.Open("TransactionIsolation=DirtyRead")).Message);
		// On a valid connection, BeginTransaction still refuses Serializable.
		using (RenverelConnection conn = db.Open())
			Assert.Throws<RenverelException>(() => conn.BeginTransaction(IsolationLevel.Serializable));
	}

	[Fact]
	public void RoleOptionSetsTheSqlRole()
	{
		// Trim drops any padding on the role name the server returns.
		using (RenverelConnection conn = db.Open("RoleName=CLERK"))
			Assert.Equal("CLERK", Db.Scalar(conn, "SELECT CURRENT_ROLE FROM RDB$DATABASE").ToString().Trim());
		using (RenverelConnection conn = db.Open())
			Assert.Equal("NONE", Db.Scalar(conn, "SELECT CURRENT_ROLE FROM RDB$DATABASE").ToString().Trim());
	}

	[Fact]
	public void WaitOnLocksWaitsForTheOtherTransactionElseFailsAtOnce()
	{
		using (RenverelConnection a = db.Open())
		{
			// The row is inserted outside t, so the other connections can see it while t holds the
			// lock.
			Db.Exec(a, "INSERT INTO ITEMS (ID, NAME) VALUES (?, ?)", 900, "locked");
			RenverelTransaction t = a.BeginTransaction();
			Db.Exec(a, "UPDATE ITEMS SET QTY = 5 WHERE ID = 900");
			// With WaitOnLocks=False, updating the row that t holds fails at once with the
			// server's update conflict.
			using (RenverelConnection nowait = db.Open("WaitOnLocks=False"))
				Assert.Contains("update conflicts with concurrent update", Assert.Throws<RenverelException>(() => Db.Exec(nowait, "UPDATE ITEMS SET QTY = 6 WHERE ID = 900")).Message);
			using (RenverelConnection wait = db.Open("WaitOnLocks=True"))
			{
				int updated = -1;
				// The update that blocks runs on its own thread so that this thread can still roll
				// back t; updated stays -1 until that update returns.
				Thread other = new Thread(() => updated = Db.Exec(wait, "UPDATE ITEMS SET QTY = 7 WHERE ID = 900"));
				other.Start();
				// The Join timing out after 700 ms shows the update is still waiting for t's lock.
				Assert.False(other.Join(700));
				// The rollback frees the lock. The waiting update then goes through within the 10
				// seconds allowed and reports one row.
				t.Rollback();
				Assert.True(other.Join(10000));
				Assert.Equal(1, updated);
			}
			// Row 900 is removed so that later tests in this class do not see it.
			Db.Exec(a, "DELETE FROM ITEMS WHERE ID = 900");
		}
	}

	[Fact]
	public void CommitRetainingKeepsTheOpenCursor()
	{
		using (RenverelConnection conn = db.Open())
			for (int i = 0; i < 3; i++) Db.Exec(conn, "INSERT INTO ITEMS (ID, NAME) VALUES (?, ?)", 910 + i, "row" + i);
		// With CommitRetain=True the commit keeps the open cursor, so the next Read still finds
		// row 911. With False the cursor ends and Read returns false.
		foreach (bool retain in new[] { true, false })
			using (RenverelConnection conn = db.Open("CommitRetain=" + retain))
			using (RenverelCommand cmd = new RenverelCommand("SELECT ID FROM ITEMS WHERE ID >= 910 ORDER BY ID", conn))
			{
				RenverelTransaction t = conn.BeginTransaction();
				RenverelDataReader r = cmd.ExecuteReader();
				Assert.True(r.Read());
				t.Commit();
				Assert.Equal(retain, r.Read());
				r.Close();
			}
		using (RenverelConnection conn = db.Open())
			Db.Exec(conn, "DELETE FROM ITEMS WHERE ID >= 910");
	}

	[Fact]
	public void QuoteObjectsQuotesResolverNamesInDialectThreeOnly()
	{
		// Only dialect 3 has quoted identifiers, so QuoteObjects in dialect 1 leaves the quote
		// prefix empty. Without the option the prefix is empty even in the default dialect 3.
		using (RenverelConnection conn = db.Open("QuoteObjects=True"))
			Assert.Equal("\"", conn.GetResolver().QuotePrefix);
		using (RenverelConnection conn = db.Open("QuoteObjects=True;SQLDialect=1"))
			Assert.Equal("", conn.GetResolver().QuotePrefix);
		using (RenverelConnection conn = db.Open())
			Assert.Equal("", conn.GetResolver().QuotePrefix);
	}

	[Fact]
	public void BlobSizeCapsTheBytesReadOfOneBlob()
	{
		// 3000 zero bytes: more than a capped read returns, so a cap shows up as a shorter array.
		byte[] picture = new byte[3000];
		using (RenverelConnection conn = db.Open())
			Db.Exec(conn, "INSERT INTO ITEMS (ID, NAME, PICTURE) VALUES (?, ?, ?)", 920, "pic", picture);
		foreach (string options in new[] { "BlobSize=1", "" })
			using (RenverelConnection conn = db.Open(options))
			using (RenverelDataReader r = new RenverelCommand("SELECT PICTURE FROM ITEMS WHERE ID = 920", conn).ExecuteReader())
			{
				Assert.True(r.Read());
				// Under BlobSize=1 the read stops at 1024 of the 3000 stored bytes. With no option
				// all 3000 come back.
				Assert.Equal(options == "" ? 3000 : 1024, ((byte[])r.GetValue(0)).Length);
			}
		using (RenverelConnection conn = db.Open())
			Db.Exec(conn, "DELETE FROM ITEMS WHERE ID = 920");
	}
}

/// <summary>
/// Checks binding and reading for every column type of ITEMS, the output parameters of stored
/// procedures, and server errors.
/// </summary>
public class SqlTests : IClassFixture<Db>
{
	readonly Db db;
	public SqlTests(Db db) { this.db = db; }

	/// <summary>
	/// The milliseconds let the round trips through TIMESTAMP, DATE and TIME be checked to the
	/// millisecond.
	/// </summary>
	static readonly DateTime Made = new DateTime(2024, 5, 17, 13, 45, 30, 250);

	[Fact]
	public void TypedParametersRoundTripThroughEveryTypedGetter()
	{
		// CODE is CHAR(4), so the two letters come back padded to "AB" plus two spaces.
		RenverelParameter code = new RenverelParameter("", "AB") { DbType = DbType.AnsiStringFixedLength };
		// NOTES is a text blob (BLOB SUB_TYPE 1); bound as a blob of the text subtype, it reads
		// back as a string.
		RenverelParameter notes = new RenverelParameter("", "a note") { RenverelType = RenverelType.Blob, RenverelSubType = (RenverelType)BlobSubType.Text };
		// The same DateTime bound as a Date keeps only the day, and bound as a Time keeps only the
		// time of day. The reads below show the dropped part as midnight or as day one of year 1.
		RenverelParameter day = new RenverelParameter("", Made) { DbType = DbType.Date };
		RenverelParameter time = new RenverelParameter("", Made) { DbType = DbType.Time };
		byte[] picture = { 0, 1, 2, 255 };
		using (RenverelConnection conn = db.Open())
		{
			// The twelve values fill the twelve ? markers in order; code, day, time and notes go
			// in as the typed parameters built above.
			Assert.Equal(1, Db.Exec(conn, "INSERT INTO ITEMS (ID, QTY, PRICE, WEIGHT, CODE, NAME, MADE, DAY_MADE, TIME_MADE, TOTAL, NOTES, PICTURE) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
				100, (short)-5, 2.5, 1.25f, code, "Bolt", Made, day, time, -12.5, notes, picture));
			using (RenverelCommand cmd = new RenverelCommand("SELECT ID, QTY, PRICE, WEIGHT, CODE, NAME, MADE, DAY_MADE, TIME_MADE, TOTAL, NOTES, PICTURE, TWICE FROM ITEMS WHERE ID = ?", conn))
			{
				cmd.Parameters.Add(new RenverelParameter("", 100));
				using (RenverelDataReader r = cmd.ExecuteReader())
				{
					// Thirteen fields: the twelve inserted columns plus TWICE, which the server
					// computes.
					Assert.Equal(13, r.FieldCount);
					Assert.True(r.Read());
					Assert.Equal(100, r.GetInt32(0));
					Assert.Equal((short)-5, r.GetInt16(1));
					Assert.Equal(2.5, r.GetDouble(2));
					Assert.Equal(1.25f, r.GetFloat(3));
					Assert.Equal("AB  ", r.GetString(4));
					Assert.Equal("Bolt", r.GetString(5));
					Assert.Equal(Made, r.GetDateTime(6));
					Assert.Equal(Made.Date, r.GetDateTime(7));
					Assert.Equal(new DateTime(1, 1, 1, 13, 45, 30, 250), r.GetDateTime(8));
					// -12.5 stored in NUMERIC(12,2) reads back as the exact decimal -12.50.
					Assert.Equal(-12.50m, r.GetDecimal(9));
					Assert.Equal("a note", r.GetValue(10));
					Assert.Equal(picture, r.GetValue(11));
					// TWICE is QTY * 2, so the stored QTY of -5 gives -10.
					Assert.Equal(-10, Convert.ToInt32(r.GetValue(12)));
					Assert.Equal("NAME", r.GetName(5));
					Assert.Equal(typeof(decimal), r.GetFieldType(9));
					Assert.False(r.Read());
				}
			}
		}
	}

	[Fact]
	public void A64BitIntegerGoesAsAnExactNumber()
	{
		using (RenverelConnection conn = db.Open())
		{
			// 4000000000 is beyond Int32, so it is sent as Int64; stored in TOTAL, a
			// NUMERIC(12,2), it reads back as the exact decimal.
			Db.Exec(conn, "INSERT INTO ITEMS (ID, NAME, TOTAL) VALUES (?, ?, ?)", 103, "Pin", new RenverelParameter("", 4000000000L) { DbType = DbType.Int64 });
			Assert.Equal(4000000000m, Db.Scalar(conn, "SELECT TOTAL FROM ITEMS WHERE ID = ?", 103));
			// 4000000000 * 1250 = 5000000000000, which GetInt64 reads back exactly.
			using (RenverelDataReader r = new RenverelCommand("SELECT CAST(TOTAL AS BIGINT) * 1250 FROM ITEMS WHERE ID = 103", conn).ExecuteReader())
			{
				Assert.True(r.Read());
				Assert.Equal(5000000000000L, r.GetInt64(0));
			}
		}
	}

	[Fact]
	public void NullsReadAsDbNull()
	{
		using (RenverelConnection conn = db.Open())
		{
			// NAME is NOT NULL, so it alone gets a value, and every other listed column is bound
			// to DBNull.
			Db.Exec(conn, "INSERT INTO ITEMS (ID, QTY, PRICE, CODE, NAME, MADE, NOTES, PICTURE) VALUES (?, ?, ?, ?, ?, ?, ?, ?)",
				101, DBNull.Value, DBNull.Value, DBNull.Value, "Nut", DBNull.Value, DBNull.Value, DBNull.Value);
			using (RenverelDataReader r = new RenverelCommand("SELECT QTY, PRICE, CODE, NAME, MADE, NOTES, PICTURE FROM ITEMS WHERE ID = 101", conn).ExecuteReader())
			{
				Assert.True(r.Read());
				// Only index 3, NAME, is non-null; the other six columns read as null.
				for (int i = 0; i < 7; i++)
					Assert.Equal(i == 3, !r.IsDBNull(i));
				// A null blob gives DBNull from GetValue, not an empty array.
				Assert.Equal(DBNull.Value, r.GetValue(6));
			}
		}
	}

	[Fact]
	public void StoredProcedureReturnsItsOutputParameters()
	{
		using (RenverelConnection conn = db.Open())
		{
			// QTY starts at 4 and EXTRA adds 3, so NEW_QTY comes back as 7 and the stored row
			// holds 7.
			Db.Exec(conn, "INSERT INTO ITEMS (ID, QTY, NAME) VALUES (?, ?, ?)", 102, (short)4, "Washer");
			using (RenverelCommand proc = new RenverelCommand("ADD_QTY", conn))
			{
				proc.CommandType = CommandType.StoredProcedure;
				proc.Parameters.Add(new RenverelParameter("ITEM_ID", 102));
				proc.Parameters.Add(new RenverelParameter("EXTRA", (short)3));
				RenverelParameter qty = proc.Parameters.Add("NEW_QTY", RenverelType.Int32);
				qty.Direction = ParameterDirection.Output;
				RenverelParameter name = proc.Parameters.Add("ITEM_NAME", RenverelType.String);
				name.Direction = ParameterDirection.Output;
				// A string output needs its Size; OutputStringWithoutSizeIsRefused shows the error
				// without it.
				name.Size = 40;
				proc.ExecuteNonQuery();
				Assert.Equal(7, qty.Value);
				Assert.Equal("Washer", name.Value);
			}
			// QTY is a SMALLINT, so Scalar returns a short, while the INTEGER output came back as
			// an int.
			Assert.Equal((short)7, Db.Scalar(conn, "SELECT QTY FROM ITEMS WHERE ID = ?", 102));
		}
	}

	[Fact]
	public void OutputParameterAddedBeforeTheInputsIsFilledToo()
	{
		using (RenverelConnection conn = db.Open())
		{
			Db.Exec(conn, "INSERT INTO ITEMS (ID, QTY, NAME) VALUES (?, ?, ?)", 105, (short)1, "Rivet");
			using (RenverelCommand proc = new RenverelCommand("ADD_QTY", conn))
			{
				proc.CommandType = CommandType.StoredProcedure;
				// The output is added ahead of both inputs and still receives its value, so the
				// parameters' order in the collection does not decide which is input and which is
				// output. QTY 1 plus EXTRA 2 gives 3.
				RenverelParameter qty = proc.Parameters.Add("NEW_QTY", RenverelType.Int32);
				qty.Direction = ParameterDirection.Output;
				proc.Parameters.Add(new RenverelParameter("ITEM_ID", 105));
				proc.Parameters.Add(new RenverelParameter("EXTRA", (short)2));
				proc.ExecuteNonQuery();
				Assert.Equal(3, qty.Value);
			}
		}
	}

	[Fact]
	public void ExactOutputsComeBackAsTheirTypesAndNullOnesAsDbNull()
	{
		using (RenverelConnection conn = db.Open())
		{
			// The procedure exists only in this class's database file, so the metadata tests,
			// which list ADD_QTY alone, never see it.
			Db.Exec(conn, "CREATE PROCEDURE FEE_OF (ITEM_ID INTEGER) RETURNS (FEE NUMERIC(18,2), BIG BIGINT, MADE TIMESTAMP, NAME VARCHAR(40)) AS BEGIN " +
				"SELECT TOTAL, ID * 1000000000, MADE, NAME FROM ITEMS WHERE ID = :ITEM_ID INTO :FEE, :BIG, :MADE, :NAME; END");
			Db.Exec(conn, "INSERT INTO ITEMS (ID, NAME, TOTAL, MADE) VALUES (?, ?, ?, ?)", 104, "Clip", 12.34m, Made);
			using (RenverelCommand proc = new RenverelCommand("FEE_OF", conn))
			{
				proc.CommandType = CommandType.StoredProcedure;
				RenverelParameter id = proc.Parameters.Add(new RenverelParameter("ITEM_ID", 104));
				RenverelParameter[] outs = { proc.Parameters.Add("FEE", RenverelType.Decimal), proc.Parameters.Add("BIG", RenverelType.Int64),
					proc.Parameters.Add("MADE", RenverelType.DateTime), proc.Parameters.Add("NAME", RenverelType.String) };
				foreach (RenverelParameter p in outs) p.Direction = ParameterDirection.Output;
				outs[3].Size = 40;
				proc.ExecuteNonQuery();
				// BIG is 104 * 1000000000 = 104000000000, too large for Int32, and it comes back
				// as a long.
				Assert.Equal(new object[] { 12.34m, 104000000000L, Made, "Clip" }, Array.ConvertAll(outs, p => p.Value));
				// Run again with an ID that has no row, every output reads DBNull rather than
				// keeping the previous call's values.
				id.Value = 999;
				proc.ExecuteNonQuery();
				Assert.All(outs, p => Assert.Equal(DBNull.Value, p.Value));
			}
		}
	}

	[Fact]
	public void OutputStringWithoutSizeIsRefused()
	{
		using (RenverelConnection conn = db.Open())
		using (RenverelCommand proc = new RenverelCommand("ADD_QTY", conn))
		{
			proc.CommandType = CommandType.StoredProcedure;
			proc.Parameters.Add(new RenverelParameter("ITEM_ID", 1));
			proc.Parameters.Add(new RenverelParameter("EXTRA", (short)1));
			proc.Parameters.Add("NEW_QTY", RenverelType.Int32).Direction = ParameterDirection.Output;
			proc.Parameters.Add("ITEM_NAME", RenverelType.String).Direction = ParameterDirection.Output;
			// The driver's message speaks of precision for the value set through Size.
			Assert.Equal("An output parameter needs a precision (its size).", Assert.Throws<RenverelException>(() => proc.ExecuteNonQuery()).Message);
		}
	}

	[Fact]
	public void SqlErrorsCarryTheServersMessage()
	{
		// The server's error text reaches the exception message.
		using (RenverelConnection conn = db.Open())
			Assert.Contains("Table unknown", Assert.Throws<RenverelException>(() => Db.Exec(conn, "SELECT * FROM NO_SUCH_TABLE")).Message);
	}
}

public class TransactionTests : IClassFixture<Db>
{
	readonly Db db;
	public TransactionTests(Db db) { this.db = db; }

	/// <summary>
	/// Counts only the rows this class inserts, IDs 200 and up, of which this fixture's file holds
	/// none to begin with.
	/// </summary>
	static int Count(RenverelConnection conn) => Convert.ToInt32(Db.Scalar(conn, "SELECT COUNT(*) FROM ITEMS WHERE ID >= 200"));

	[Fact]
	public void RollbackUndoesAndCommitKeeps()
	{
		using (RenverelConnection conn = db.Open())
		{
			// Inside t the connection sees its own uncommitted insert, so the count is 1; after
			// the rollback the row is gone and the count is 0.
			RenverelTransaction t = conn.BeginTransaction();
			Db.Exec(conn, "INSERT INTO ITEMS (ID, NAME) VALUES (?, ?)", 200, "a");
			Assert.Equal(1, Count(conn));
			t.Rollback();
			Assert.Equal(0, Count(conn));
			t = conn.BeginTransaction();
			Db.Exec(conn, "INSERT INTO ITEMS (ID, NAME) VALUES (?, ?)", 200, "a");
			t.Commit();
		}
		// A fresh connection sees the row, which shows the commit reached the file; it then
		// deletes the row so that the other test starts from zero.
		using (RenverelConnection other = db.Open())
		{
			Assert.Equal(1, Count(other));
			Db.Exec(other, "DELETE FROM ITEMS WHERE ID >= 200");
		}
	}

	[Fact]
	public void RepeatableReadSeesASnapshotReadCommittedDoesNot()
	{
		// Under RepeatableRead the reader keeps the count it first read, even after the writer
		// inserts row 210. Under ReadCommitted it sees one row more.
		foreach (IsolationLevel level in new[] { IsolationLevel.RepeatableRead, IsolationLevel.ReadCommitted })
			using (RenverelConnection reader = db.Open())
			using (RenverelConnection writer = db.Open())
			{
				RenverelTransaction t = reader.BeginTransaction(level);
				int before = Count(reader);
				Db.Exec(writer, "INSERT INTO ITEMS (ID, NAME) VALUES (?, ?)", 210, "b");
				Assert.Equal(level == IsolationLevel.RepeatableRead ? before : before + 1, Count(reader));
				t.Commit();
				// Row 210 is removed so the next level starts from the same count.
				Db.Exec(writer, "DELETE FROM ITEMS WHERE ID >= 200");
			}
	}
}

public class MetaDataTests : IClassFixture<Db>
{
	readonly Db db;
	public MetaDataTests(Db db) { this.db = db; }

	/// <summary>
	/// Returns one column of the table as strings, in row order, so lists of names compare with a
	/// plain array.
	/// </summary>
	static string[] Col(DataTable dt, string name)
	{
		string[] s = new string[dt.Rows.Count];
		for (int i = 0; i < s.Length; i++) s[i] = dt.Rows[i][name].ToString();
		return s;
	}

	[Fact]
	public void TablesViewsAndSystemTablesAreTold()
	{
		using (RenverelConnection conn = db.Open())
		{
			ISQLMetaData meta = conn.GetMetaData();
			// An empty pattern lists every user table, and the view CHEAP is not among them.
			Assert.Equal(new[] { "ITEMS" }, Col(meta.GetTables("", TableType.Table), "TableName"));
			DataTable views = meta.GetTables("CH", TableType.View);
			Assert.Equal(new[] { "CHEAP" }, Col(views, "TableName"));
			// TableType comes back as the int value of the enum.
			Assert.Equal((int)TableType.View, views.Rows[0]["TableType"]);
			DataTable system = meta.GetTables("RDB$RELATIONS", TableType.SystemTable);
			Assert.Equal((int)TableType.SystemTable, system.Rows[0]["TableType"]);
			// Synonyms are not a kind the driver lists, so asking for them throws.
			Assert.Throws<RenverelException>(() => meta.GetTables("", TableType.Synonym));
			DataTable objects = meta.GetObjectList(ObjectType.Procedure);
			Assert.Equal(new[] { "ADD_QTY" }, Col(objects, "ObjectName"));
		}
	}

	[Fact]
	public void NameAndOwnerFiltersHoldForEveryKindAsked()
	{
		using (RenverelConnection conn = db.Open())
		{
			ISQLMetaData meta = conn.GetMetaData();
			// With both tables and views asked for, the IT pattern still holds for each kind, so
			// CHEAP is left out.
			Assert.Equal(new[] { "ITEMS" }, Col(meta.GetTables("IT", TableType.Table | TableType.View), "TableName"));
			// The owner given in lower case still finds objects owned by SYSDBA.
			meta.SetProperty(MetaDataProps.CatalogName, "sysdba");
			Assert.Equal(new[] { "ADD_QTY" }, Col(meta.GetObjectList(ObjectType.Procedure), "ObjectName"));
			Assert.Contains("CLERK", Col(meta.GetObjectList(ObjectType.Role), "ObjectName"));
		}
	}

	[Fact]
	public void ColumnsTellTypeLengthNullabilityAndKind()
	{
		using (RenverelConnection conn = db.Open())
		{
			// The table name in lower case still finds ITEMS, and ColumnType.Unknown asks for
			// every column, in declared order.
			DataTable cols = conn.GetMetaData().GetColumns("items", "", ColumnType.Unknown);
			Assert.Equal(new[] { "ID", "QTY", "PRICE", "WEIGHT", "CODE", "NAME", "MADE", "DAY_MADE", "TIME_MADE", "TOTAL", "NOTES", "PICTURE", "TWICE" }, Col(cols, "ColumnName"));
			DataRow name = cols.Rows[5];
			Assert.Equal("VARCHAR", name["ColumnTypeName"]);
			Assert.Equal(41, name["ColumnLength"]);
			// ColumnNullable is a short: 0 for NAME, which is NOT NULL, and 1 for QTY.
			Assert.Equal((short)0, name["ColumnNullable"]);
			Assert.Equal((short)1, cols.Rows[1]["ColumnNullable"]);
			// QTY counts as DefaultValue through its D_QTY domain, TWICE as calculated, and ID as
			// a plain base column.
			Assert.Equal((int)ColumnType.DefaultValue, cols.Rows[1]["ColumnType"]);
			Assert.Equal((int)ColumnType.CalculatedColumn, cols.Rows[12]["ColumnType"]);
			Assert.Equal((int)ColumnType.Base, cols.Rows[0]["ColumnType"]);
			// NOTES, a text blob, reports the Memo subtype.
			Assert.Equal((short)RenverelDataSubType.Memo, cols.Rows[10]["ColumnSubtype"]);
			Assert.Equal(new[] { "QTY" }, Col(conn.GetMetaData().GetColumns("ITEMS", "", ColumnType.DefaultValue), "ColumnName"));
		}
	}

	[Fact]
	public void ProceduresAndTheirParameters()
	{
		using (RenverelConnection conn = db.Open())
		{
			ISQLMetaData meta = conn.GetMetaData();
			DataTable procs = meta.GetProcedures("ADD", ProcedureType.Procedure);
			Assert.Equal("ADD_QTY", procs.Rows[0]["ProcName"]);
			// ADD_QTY declares two inputs, ITEM_ID and EXTRA, and two outputs, NEW_QTY and
			// ITEM_NAME.
			Assert.Equal((short)2, procs.Rows[0]["InParams"]);
			Assert.Equal((short)2, procs.Rows[0]["OutParams"]);
			DataTable ps = meta.GetProcedureParams("ADD_QTY", "");
			// The parameters come back sorted by name, not in declared order; ParamType is 1 for
			// an input and 2 for an output.
			Assert.Equal(new[] { "EXTRA", "ITEM_ID", "ITEM_NAME", "NEW_QTY" }, Col(ps, "ParamName"));
			Assert.Equal(new[] { "1", "1", "2", "2" }, Col(ps, "ParamType"));
			Assert.Equal(new[] { "SMALLINT", "INTEGER", "VARCHAR", "INTEGER" }, Col(ps, "ParamTypeName"));
		}
	}

	[Fact]
	public void IndicesByKind()
	{
		using (RenverelConnection conn = db.Open())
		{
			ISQLMetaData meta = conn.GetMetaData();
			// Kind 0 lists every index of ITEMS: ITEMS_NAME from the unique constraint and
			// RDB$PRIMARY1, the server-named index of the primary key.
			Assert.Equal(new[] { "ITEMS_NAME", "RDB$PRIMARY1" }, Col(meta.GetIndices("ITEMS", 0), "IndexName"));
			DataTable pk = meta.GetIndices("ITEMS", IndexType.PrimaryKey);
			Assert.Equal(new[] { "ID" }, Col(pk, "ColumnName"));
			Assert.Equal("RDB$PRIMARY1", pk.Rows[0]["PKeyName"]);
		}
	}

	[Fact]
	public void SchemaTableHoldsOnlyTheProjectedColumnsWithKeys()
	{
		using (RenverelConnection conn = db.Open())
		using (RenverelCommand cmd = new RenverelCommand("SELECT NAME, ID FROM ITEMS", conn))
		using (RenverelDataReader r = cmd.ExecuteReader())
		{
			// Rows come back as ID then NAME, not in select-list order. ID is the key and reads as
			// an int; NAME is unique through ITEMS_NAME and not nullable.
			DataTable schema = r.GetSchemaTable();
			Assert.Equal(new[] { "ID", "NAME" }, Col(schema, "ColumnName"));
			Assert.Equal(true, schema.Rows[0]["IsKeyColumn"]);
			Assert.Equal(typeof(int), schema.Rows[0]["DataType"]);
			Assert.Equal(true, schema.Rows[1]["IsUnique"]);
			Assert.Equal(false, schema.Rows[1]["AllowDBNull"]);
		}
	}
}

public class ResolverTests : IClassFixture<Db>
{
	readonly Db db;
	public ResolverTests(Db db) { this.db = db; }

	[Fact]
	public void ChangedDataSetIsSavedByTheGeneratedStatements()
	{
		// QuoteObjects in the default dialect 3 makes the resolver put every table and column name
		// in double quotes, as the expected statements show.
		using (RenverelConnection conn = db.Open("QuoteObjects=True"))
		{
			Db.Exec(conn, "INSERT INTO ITEMS (ID, QTY, NAME) VALUES (?, ?, ?)", 300, (short)1, "keep");
			// Row 301 has a null QTY, so the WhereAll delete must test QTY with IS NULL rather
			// than = ?.
			Db.Exec(conn, "INSERT INTO ITEMS (ID, QTY, NAME) VALUES (?, ?, ?)", 301, DBNull.Value, "drop");
			DataTable items = new DataTable("ITEMS");
			DataTable schema;
			using (RenverelCommand read = new RenverelCommand("SELECT ID, QTY, NAME FROM ITEMS WHERE ID >= 300", conn))
			using (RenverelDataReader r = read.ExecuteReader())
			{
				// The schema table is read before Load uses up the reader, and its rows give the
				// column lists of every generated statement.
				schema = r.GetSchemaTable();
				items.Load(r);
			}
			// One change of each kind: 300 modified, 301 deleted and 302 added. GetChanges returns
			// just these three rows.
			items.Select("ID = 300")[0]["QTY"] = 9;
			items.Select("ID = 301")[0].Delete();
			items.Rows.Add(302, 2, "new");
			ISQLResolver resolver = conn.GetResolver();
			string[] sql = new string[3];
			foreach (DataRow row in items.GetChanges().Rows)
				using (RenverelCommand save = new RenverelCommand("", conn))
				{
					// The resolver takes values from Row, so Row is set before each statement is
					// made; each Get call also fills the save command's parameters.
					resolver.Row = row;
					// WhereKey finds the updated row by ID alone, though SET still lists every
					// column, ID included. WhereAll makes the delete match all three columns.
					if (row.RowState == DataRowState.Added) save.CommandText = sql[0] = resolver.GetInsertSQL(conn, save, schema.Rows, "ITEMS");
					else if (row.RowState == DataRowState.Modified) save.CommandText = sql[1] = resolver.GetUpdateSQL(conn, save, schema.Rows, "ITEMS", RenverelUpdateMode.WhereKey);
					else save.CommandText = sql[2] = resolver.GetDeleteSQL(conn, save, schema.Rows, "ITEMS", RenverelUpdateMode.WhereAll);
					Assert.Equal(1, save.ExecuteNonQuery());
				}
			Assert.Equal("INSERT INTO \"ITEMS\" (\"ID\", \"QTY\", \"NAME\") VALUES (?, ?, ?)", sql[0]);
			Assert.Equal("UPDATE \"ITEMS\" SET \"ID\" = ?, \"QTY\" = ?, \"NAME\" = ? WHERE \"ID\" = ?", sql[1]);
			Assert.Equal("DELETE FROM \"ITEMS\" WHERE \"ID\" = ? AND \"QTY\" IS NULL AND \"NAME\" = ?", sql[2]);
			// 300 now holds QTY 9, 301 is gone and 302 exists.
			using (RenverelDataReader r = new RenverelCommand("SELECT ID, QTY FROM ITEMS WHERE ID >= 300 ORDER BY ID", conn).ExecuteReader())
			{
				Assert.True(r.Read()); Assert.Equal(300, r.GetInt32(0)); Assert.Equal((short)9, r.GetInt16(1));
				Assert.True(r.Read()); Assert.Equal(302, r.GetInt32(0));
				Assert.False(r.Read());
			}
		}
	}
}

public class AdapterTests : IClassFixture<Db>
{
	readonly Db db;
	public AdapterTests(Db db) { this.db = db; }

	/// <summary>
	/// DbDataAdapter is abstract, so this empty subclass is enough to get an instance.
	/// </summary>
	class Adapter : DbDataAdapter {}

	/// <summary>
	/// An adapter over the resolver's statements (as 015's example sets its rows) fills a table
	/// with the schema table's types and keys (a text blob a string, as the reader reads it), and its update of a row finds the row by all its values.
	/// </summary>
	[Fact]
	public void AnAdapterFillsWithTheSchemaAndUpdatesARowWithAScaledColumn()
	{
		using (RenverelConnection conn = db.Open())
		{
			Db.Exec(conn, "INSERT INTO ITEMS (ID, NAME, TOTAL, NOTES) VALUES (?, ?, ?, ?)", 400, "Hinge", 12.34m,
				new RenverelParameter("", "oiled") { RenverelType = RenverelType.Blob, RenverelSubType = (RenverelType)BlobSubType.Text });
			RenverelCommand select = new RenverelCommand("SELECT ID, NAME, TOTAL, NOTES FROM ITEMS", conn), update = new RenverelCommand("", conn);
			DataTable schema, items = new DataTable();
			using (RenverelDataReader r = select.ExecuteReader())
				schema = r.GetSchemaTable();
			// WhereAll puts every selected column, TOTAL among them, into the WHERE clause. The
			// update only finds the row if the original 12.34 is bound exactly.
			update.CommandText = conn.GetResolver().GetUpdateSQL(conn, update, schema.Rows, "ITEMS", RenverelUpdateMode.WhereAll);
			// AddWithKey makes Fill take column types and keys from the schema, so TOTAL becomes a
			// decimal column.
			Adapter a = new Adapter { MissingSchemaAction = MissingSchemaAction.AddWithKey };
			((IDbDataAdapter)a).SelectCommand = select;
			((IDbDataAdapter)a).UpdateCommand = update;
			a.Fill(items);
			Assert.Equal(typeof(decimal), items.Columns["TOTAL"].DataType);
			Assert.Equal("oiled", items.Rows[0]["NOTES"]);
			items.Rows[0]["NAME"] = "Hook";
			items.Rows[0]["NOTES"] = "greased";
			// The one modified row runs the update command once, and Update reports 1.
			Assert.Equal(1, a.Update(items));
			Assert.Equal("Hook", Db.Scalar(conn, "SELECT NAME FROM ITEMS WHERE ID = ?", 400));
			Assert.Equal("greased", Db.Scalar(conn, "SELECT NOTES FROM ITEMS WHERE ID = ?", 400));
		}
	}
}

public class ConnectionStringTests : IClassFixture<Db>
{
	readonly Db db;
	public ConnectionStringTests(Db db) { this.db = db; }

	[Fact]
	public void EditedConnectionStringOpensTheDriverItNames()
	{
		IBConnectionString cs = new IBConnectionString();
		// A new connection string starts with a role name already set and with dialect 3.
		Assert.Equal("myrole", cs.RoleName);
		Assert.Equal(3, cs.SQLDialect);
		// Setting ConnectionString and then ConnectionOptions fills the typed properties from
		// both. The text also keeps an Assembly key naming the driver's assembly.
		cs.ConnectionString = "Database=" + db.Path + ";UserName=SYSDBA";
		cs.ConnectionOptions = "SQLDialect=1;RoleName=CLERK;WaitOnLocks=true";
		Assert.Equal(db.Path, cs.Database);
		Assert.Equal(1, cs.SQLDialect);
		Assert.True(cs.WaitOnLocks);
		Assert.Contains("Assembly=Elrevia.Data.Interbase", cs.ConnectionString);
		using (RenverelConnection conn = new RenverelConnection(cs.ConnectionString, cs.ConnectionOptions))
		{
			conn.Open();
			// The options' role CLERK and dialect 1 take effect, so the role is set and the
			// double-quoted "x" reads as a string.
			Assert.Equal("CLERK", Db.Scalar(conn, "SELECT CURRENT_ROLE FROM RDB$DATABASE").ToString().Trim());
			Assert.Equal("x", Db.Scalar(conn, "SELECT \"x\" FROM RDB$DATABASE"));
		}
	}
}
