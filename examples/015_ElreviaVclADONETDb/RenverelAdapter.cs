using System.Data;
using System.Data.Common;
using Elrevia.Data.Common;
using Elrevia.Data.Provider;
using Elrevia.Data.Schema;

namespace Elrevia.Vcl.ADONETDb.Example
{
	/// <summary>
	/// The host's adapter over the provider's commands (the provider has none of its own): the table's rows,
	/// ordered by ID, and the statements that the connection's resolver writes for saving them; the key the
	/// database makes for an inserted row is read back into the row.
	/// </summary>
	public class RenverelAdapter : DbDataAdapter
	{
		readonly RenverelConnection conn;
		string identity;

		public RenverelAdapter(RenverelConnection conn, string table, string columns)
		{
			this.conn = conn;
			IDbDataAdapter a = this;
			a.SelectCommand = new RenverelCommand("SELECT " + columns + " FROM " + table + " ORDER BY ID", conn);
			DataTable schema;
			using (RenverelDataReader r = ((RenverelCommand)a.SelectCommand).ExecuteReader(CommandBehavior.KeyInfo))
				schema = r.GetSchemaTable();
			foreach (DataRow column in schema.Rows)
				if (true.Equals(column["IsAutoIncrement"])) identity = (string)column["ColumnName"];
			ISQLResolver resolver = conn.GetResolver();
			RenverelCommand insert = new RenverelCommand("", conn), update = new RenverelCommand("", conn), delete = new RenverelCommand("", conn);
			insert.CommandText = resolver.GetInsertSQL(conn, insert, schema.Rows, table);
			update.CommandText = resolver.GetUpdateSQL(conn, update, schema.Rows, table, RenverelUpdateMode.WhereKey);
			delete.CommandText = resolver.GetDeleteSQL(conn, delete, schema.Rows, table, RenverelUpdateMode.WhereKey);
			a.InsertCommand = insert;
			a.UpdateCommand = update;
			a.DeleteCommand = delete;
			MissingSchemaAction = MissingSchemaAction.AddWithKey;
		}

		protected override void OnRowUpdated(RowUpdatedEventArgs value)
		{
			if (value.StatementType == StatementType.Insert && value.Status == UpdateStatus.Continue && identity != null)
			{
				// The key column is read-only to the user, not to the adapter.
				DataColumn key = value.Row.Table.Columns[identity];
				bool readOnly = key.ReadOnly;
				key.ReadOnly = false;
				value.Row[key] = new RenverelCommand("SELECT @@IDENTITY", conn).ExecuteScalar();
				key.ReadOnly = readOnly;
			}
			base.OnRowUpdated(value);
		}
	}
}
