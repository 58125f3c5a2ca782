/*
 * Checks, without a database, how the resolver helpers build the column, SET and WHERE lists from
 * a schema table and a changed row, and how a table name is read from a command's text. It also
 * checks that connections, commands and parameters refuse misuse or carry their settings. Schema()
 * and ChangedRow() build fresh inputs for each test, so a test can alter its copy without
 * affecting the others. Each list test sets the resolver's Row before calling the helper, since
 * changed columns and values are read from that row.
 */
using System;
using System.Data;
using Elrevia.Data.Common;
using Elrevia.Data.Interbase;
using Elrevia.Data.Provider;
using Elrevia.Data.Schema;
using Xunit;

/// <summary>
/// The rules of the provider core that the jobs rest on, without a database.
/// </summary>
public class ResolverRuleTests
{
	/// <summary>
	/// Each array is name, IsKeyColumn, IsLong, IsRowVersion, IsReadOnly in that order. ID is the
	/// only key, NOTES the only long column, and STAMP is both a row version and read-only.
	/// </summary>
	static DataTable Schema()
	{
		DataTable s = RenverelMetaDataHelper.CreateSchemaTable();
		foreach (object[] c in new[] {
			new object[] { "ID", true, false, false, false },
			new object[] { "QTY", false, false, false, false },
			new object[] { "NAME", false, false, false, false },
			new object[] { "NOTES", false, true, false, false },
			new object[] { "STAMP", false, false, true, true } })
		{
			DataRow r = s.NewRow();
			r["ColumnName"] = c[0]; r["IsKeyColumn"] = c[1]; r["IsLong"] = c[2]; r["IsRowVersion"] = c[3]; r["IsReadOnly"] = c[4];
			r["ProviderType"] = (short)RenverelType.String;
			s.Rows.Add(r);
		}
		return s;
	}

	/// <summary>
	/// AcceptChanges makes "2" the original QTY, so the later assignment leaves QTY as the only
	/// column whose current value ("3") differs from its original.
	/// </summary>
	static DataRow ChangedRow()
	{
		DataTable t = new DataTable();
		foreach (string n in new[] { "ID", "QTY", "NAME", "NOTES", "STAMP" }) t.Columns.Add(n);
		t.Rows.Add("1", "2", "old", "n", "s");
		t.AcceptChanges();
		t.Rows[0]["QTY"] = "3";
		return t.Rows[0];
	}

	[Fact]
	public void WhereListFollowsTheUpdateModeAndSkipsLongColumns()
	{
		IBResolver resolver = new IBResolver(null);
		resolver.Row = ChangedRow();
		DataRowCollection cols = Schema().Rows;
		// WhereChanged gives the key plus the one changed column. WhereKey gives the key alone.
		// WhereAll gives every column except the long NOTES, with the read-only STAMP still in it.
		Assert.Equal("ID = ? AND QTY = ?", RenverelResolverHelper.GenerateColList(resolver, cols, null, ColumnListType.NameEqQuestion, true, RenverelUpdateMode.WhereChanged));
		Assert.Equal("ID = ?", RenverelResolverHelper.GenerateColList(resolver, cols, null, ColumnListType.NameEqQuestion, true, RenverelUpdateMode.WhereKey));
		Assert.Equal("ID = ? AND QTY = ? AND NAME = ? AND STAMP = ?", RenverelResolverHelper.GenerateColList(resolver, cols, null, ColumnListType.NameEqQuestion, true, RenverelUpdateMode.WhereAll));
		DataTable noKey = Schema();
		noKey.Rows[0]["IsKeyColumn"] = false;
		// Without a key column, WhereKey cannot locate the row and is not searchable, while
		// WhereAll still is.
		Assert.False(RenverelResolverHelper.IsSearchable(noKey.Rows, RenverelUpdateMode.WhereKey));
		Assert.True(RenverelResolverHelper.IsSearchable(noKey.Rows, RenverelUpdateMode.WhereAll));
	}

	[Fact]
	public void SetListLeavesOutReadOnlyExcludedAndServerSetColumns()
	{
		IBResolver resolver = new IBResolver(null);
		resolver.Row = ChangedRow();
		// The lower-case "name" still removes NAME. With NOTES excluded and STAMP server-set, the
		// SET list (false) keeps only ID and QTY.
		resolver.ReadOnly = new[] { "name" };
		resolver.ExcludeFilter = new[] { "NOTES" };
		Assert.Equal("ID = ?, QTY = ?", RenverelResolverHelper.GenerateColList(resolver, Schema().Rows, null, ColumnListType.NameEqQuestion, false, RenverelUpdateMode.WhereAll));
	}

	[Fact]
	public void NamedMarkersAddParametersWithCurrentAndOriginalValues()
	{
		IBResolver resolver = new IBResolver(null);
		resolver.Row = ChangedRow();
		// Both quote strings are a double quote, so every name comes out as "NAME".
		resolver.QuotePrefix = resolver.QuoteSuffix = "\"";
		RenverelCommand cmd = new RenverelCommand();
		DataRowCollection cols = Schema().Rows;
		Assert.Equal("\"QTY\"", RenverelResolverHelper.GenerateSelectList(resolver, cols, null, ColumnListType.NameOnly).Split(',')[1].Trim());
		// When a command is passed, each marker adds a parameter. SET markers take the column's
		// name and current value, while WHERE markers get the OLD_ prefix and the row's original
		// value.
		string set = RenverelResolverHelper.GenerateColList(resolver, cols, cmd, ColumnListType.NameEqParam, false, RenverelUpdateMode.WhereKey);
		string where = RenverelResolverHelper.GenerateColList(resolver, cols, cmd, ColumnListType.NameEqParam, true, RenverelUpdateMode.WhereChanged);
		Assert.StartsWith("\"ID\" = :ID, \"QTY\" = :QTY", set);
		Assert.Equal("\"ID\" = :OLD_ID AND \"QTY\" = :OLD_QTY", where);
		Assert.Equal("3", cmd.Parameters["QTY"].Value);
		Assert.Equal("2", cmd.Parameters["OLD_QTY"].Value);
		Assert.Equal(DataRowVersion.Original, cmd.Parameters["OLD_QTY"].SourceVersion);
		Assert.Equal(RenverelType.String, cmd.Parameters["OLD_QTY"].RenverelType);
	}

	[Fact]
	public void TableNameIsTakenFromTheCommand()
	{
		// The name after FROM is returned, a quoted name keeps its quotes, TableDirect returns the
		// text as it is, and a procedure call yields an empty string.
		Assert.Equal("ITEMS", RenverelMetaDataHelper.GetTableName("select a, b from ITEMS where a = ?", CommandType.Text));
		Assert.Equal("\"Mixed\"", RenverelMetaDataHelper.GetTableName("SELECT * FROM \"Mixed\"", CommandType.Text));
		Assert.Equal("ITEMS", RenverelMetaDataHelper.GetTableName("ITEMS", CommandType.TableDirect));
		Assert.Equal("", RenverelMetaDataHelper.GetTableName("EXECUTE PROCEDURE P", CommandType.Text));
	}
}

public class ProviderRuleTests
{
	[Fact]
	public void AnAssemblyWithoutDriverOrAClosedConnectionIsRefused()
	{
		// The connection string names an assembly that holds no driver, so Open fails. The
		// connection then stays closed, and the metadata and command calls are refused too.
		RenverelConnection conn = new RenverelConnection("Assembly=Elrevia.Data;Database=x");
		Assert.Equal("No driver found in assembly Elrevia.Data.", Assert.Throws<RenverelException>(() => conn.Open()).Message);
		Assert.Equal("The connection is not open.", Assert.Throws<RenverelException>(() => conn.GetMetaData()).Message);
		Assert.Throws<RenverelException>(() => new RenverelCommand("SELECT 1 FROM RDB$DATABASE", conn).ExecuteNonQuery());
	}

	[Fact]
	public void ACommandKeepsItsTimeout()
	{
		Assert.Equal(5, new RenverelCommand { CommandTimeout = 5 }.CommandTimeout);
	}

	[Fact]
	public void DbTypeSetsTheRenverelTypeAndSubtype()
	{
		RenverelParameter p = new RenverelParameter();
		p.DbType = DbType.Binary;
		Assert.Equal(RenverelType.Blob, p.RenverelType);
		Assert.Equal((int)BlobSubType.Binary, (int)p.RenverelSubType);
		p.DbType = DbType.StringFixedLength;
		Assert.Equal(RenverelType.String, p.RenverelType);
		Assert.Equal((int)RenverelSubType.FixedChar, (int)p.RenverelSubType);
		p.DbType = DbType.DateTime;
		Assert.Equal(RenverelType.DateTime, p.RenverelType);
		Assert.Equal(RenverelType.Unknown, p.RenverelSubType);
	}
}
