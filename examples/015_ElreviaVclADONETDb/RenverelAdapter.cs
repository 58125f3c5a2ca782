using System.Data;
using System.Data.Common;
using Elrevia.Data.Common;
using Elrevia.Data.Provider;
using Elrevia.Data.Schema;

namespace Elrevia.Vcl.ADONETDb.Example
{
	/// <summary>
	/// The host's adapter over the provider's commands (the provider has none of its own): the table's rows,
	/// ordered by ID, and the statements that the connection's resolver writes for saving them.
	/// </summary>
	public class RenverelAdapter : DbDataAdapter
	{
		public RenverelAdapter(RenverelConnection conn, string table, string columns)
		{
			IDbDataAdapter a = this;
			a.SelectCommand = new RenverelCommand("SELECT " + columns + " FROM " + table + " ORDER BY ID", conn);
			DataTable schema;
			using (RenverelDataReader r = ((RenverelCommand)a.SelectCommand).ExecuteReader(CommandBehavior.KeyInfo))
				schema = r.GetSchemaTable();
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
	}
}
