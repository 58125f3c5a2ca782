/*
 * Shows the same departments and employees through two TADONETConnector datasets linked as master
 * and detail, reading them either from an XML data file or, for any other mode, from a freshly
 * created database reached through RenverelConnection. In database mode each table is filled by a
 * RenverelAdapter that is also handed to its connector, so ApplyUpdates writes the changes back to
 * the database. In file mode there is no adapter, and the changed tables are written back as XML
 * instead. The master is opened and wrapped in a TDataSource before the detail is opened against
 * it, and conn staying null is what later tells the two modes apart.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using Elrevia.Data.Common;
using Elrevia.Data.Provider;
using Elrevia.Data.Schema;
using Elrevia.Vcl.ADONETDb;
using Elrevia.Vcl.Db;

namespace Elrevia.Vcl.ADONETDb.Example
{
	/// <summary>
	/// Runs the connector's jobs on two connectors, departments (master) and employees (detail):
	///   Elrevia.VclAdoNet.Example.exe file company.xml [saved.xml]   the tables of an XML data file
	///   Elrevia.VclAdoNet.Example.exe msaccess database.db           the same rows in a database, through
	///                                                                 RenverelConnection and the Access driver
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// Joins FIELD=value pairs of the current record with spaces and writes null for an empty
		/// field, for example ID=1 NAME=Sales.
		/// </summary>
		static string Row(TDataSet ds)
		{
			string s = "";
			for (int i = 0; i < ds.Fields.Count; i++)
				s += (i == 0 ? "" : " ") + ds.Fields[i].FieldName + "=" + (ds.Fields[i].IsNull ? "null" : ds.Fields[i].AsString);
			return s;
		}

		/// <summary>
		/// Walks from First to Eof, so it leaves the cursor past the last record; on the detail it
		/// lists only the current master's rows.
		/// </summary>
		static void List(string title, TDataSet ds)
		{
			Console.WriteLine(title + ":");
			ds.First();
			while (!ds.Eof)
			{
				Console.WriteLine("  " + Row(ds));
				ds.Next();
			}
		}

		public static int Main(string[] args)
		{
			// Any first argument other than file takes the database branch, not only msaccess.
			string mode = args.Length > 0 ? args[0] : "file";
			DataTable depts, emps;
			RenverelConnection conn = null;
			TADONETConnector deptSet = new TADONETConnector(null), empSet = new TADONETConnector(null);
			if (mode == "file")
			{
				DataSet data = new DataSet();
				// The data file must hold tables named DEPTS and EMPS, and its inline schema
				// supplies the column types.
				data.ReadXml(args.Length > 1 ? args[1] : "company.xml", XmlReadMode.ReadSchema);
				depts = data.Tables["DEPTS"];
				emps = data.Tables["EMPS"];
			}
			else
			{
				// The database gets the data file's rows, then the tables are filled from it through the adapters.
				string path = Path.GetFullPath(args.Length > 1 ? args[1] : "company.db");
				// Replaces any earlier file with an empty one, so the CREATE TABLE statements
				// below run on a new database each time.
				File.WriteAllBytes(path, new byte[0]);
				RenverelConnectionString cs = new Elrevia.Data.MSAccess.MSAConnectionString();
				cs.PropertyDictionary["Database"] = path;
				conn = new RenverelConnection(cs.ConnectionString, cs.ConnectionOptions);
				conn.Open();
				new RenverelCommand("CREATE TABLE DEPTS (ID INTEGER PRIMARY KEY, NAME VARCHAR(20) NOT NULL)", conn).ExecuteNonQuery();
				new RenverelCommand("CREATE TABLE EMPS (ID INTEGER PRIMARY KEY, DEPT_ID INTEGER NOT NULL, NAME VARCHAR(20) NOT NULL, "
					+ "SALARY DECIMAL(10,2), HIRED TIMESTAMP, ACTIVE BIT)", conn).ExecuteNonQuery();
				new RenverelCommand("CREATE UNIQUE INDEX IX_EMPS_NAME ON EMPS (NAME)", conn).ExecuteNonQuery();
				foreach (string sql in new[] { "INSERT INTO DEPTS VALUES (1, 'Sales')", "INSERT INTO DEPTS VALUES (2, 'Research')",
					"INSERT INTO DEPTS VALUES (3, 'Support')",
					"INSERT INTO EMPS VALUES (10, 1, 'Ada', 5200.50, '2019-03-01 09:00:00', 1)",
					"INSERT INTO EMPS VALUES (11, 1, 'Brian', 4100, '2021-11-15 09:00:00', 0)",
					"INSERT INTO EMPS VALUES (12, 2, 'Chen', NULL, NULL, NULL)",
					"INSERT INTO EMPS VALUES (13, 2, 'Dora', 6300.25, '2015-07-20 09:00:00', 1)" })
					new RenverelCommand(sql, conn).ExecuteNonQuery();
				RenverelAdapter deptAdapter = new RenverelAdapter(conn, "DEPTS", "ID, NAME");
				RenverelAdapter empAdapter = new RenverelAdapter(conn, "EMPS", "ID, DEPT_ID, NAME, SALARY, HIRED, ACTIVE");
				depts = new DataTable("DEPTS");
				emps = new DataTable("EMPS");
				deptAdapter.Fill(depts);
				empAdapter.Fill(emps);
				// Only this branch gives the connectors an adapter, which ApplyUpdates uses to
				// reach the database.
				deptSet.DataAdapter = deptAdapter;
				empSet.DataAdapter = empAdapter;
			}

			// Open the master, then the detail linked to it through a data source.
			deptSet.DataTable = depts;
			deptSet.IndexFieldNames = "ID";
			deptSet.Open();
			TDataSource deptSource = new TDataSource(null);
			deptSource.DataSet = deptSet;
			empSet.DataTable = emps;
			// The detail's index starts with DEPT_ID so that MasterFields ID can be matched
			// against it. The detail then shows only employees whose DEPT_ID equals the current
			// department's ID, ordered by NAME.
			empSet.IndexFieldNames = "DEPT_ID, NAME";
			empSet.MasterFields = "ID";
			empSet.MasterSource = deptSource;
			empSet.Open();
			Console.WriteLine("opened: " + deptSet.RecordCount + " departments, fields " + string.Join(",", FieldTypes(empSet)));

			// Navigation.
			deptSet.Last();
			Console.WriteLine("last: " + Row(deptSet) + " (eof " + deptSet.Eof + ")");
			deptSet.Prior();
			Console.WriteLine("prior: " + Row(deptSet));
			deptSet.First();
			Console.WriteLine("first: " + Row(deptSet) + " (bof " + deptSet.Bof + ")");
			deptSet.Next();
			Console.WriteLine("next: " + Row(deptSet));
			// A partial, case-insensitive search: with the database rows, sup matches Support, so
			// the cursor lands on department 3.
			Console.WriteLine("locate support: " + deptSet.Locate("NAME", "sup", TLocateOptions.loCaseInsensitive | TLocateOptions.loPartialKey) + ", " + Row(deptSet));

			// Master/detail and typed values.
			deptSet.First();
			// The master is back on department 1, so with the database rows the list holds only
			// Ada and Brian. The typed read that follows uses whichever employee record the loop
			// left current.
			List("employees of " + deptSet.FieldByName("NAME").AsString, empSet);
			Console.WriteLine("typed: " + empSet.FieldByName("NAME").AsString + " salary " + empSet.FieldByName("SALARY").AsFloat
				+ " hired " + empSet.FieldByName("HIRED").AsDateTime.ToDateTime().ToString("yyyy-MM-dd")
				+ " active " + empSet.FieldByName("ACTIVE").AsBoolean + " id " + empSet.FieldByName("ID").AsInteger);
			// Moving the master to department 2 switches the detail to that department's
			// employees, which is where Chen can be found.
			deptSet.Next();
			empSet.Locate("NAME", "Chen", 0);
			Console.WriteLine("nulls of Chen: salary " + empSet.FieldByName("SALARY").IsNull + ", hired " + empSet.FieldByName("HIRED").IsNull
				+ ", value " + (empSet.FieldByName("SALARY").Value is DBNull ? "Null" : "?"));

			// Insert into the detail (it takes the master's key), edit, cancel, delete, a refused insert.
			empSet.Append();
			empSet.FieldByName("ID").AsInteger = 14;
			empSet.FieldByName("NAME").AsString = "Emil";
			empSet.FieldByName("SALARY").AsFloat = 3900.75;
			empSet.Post();
			Console.WriteLine("inserted: " + Row(empSet));
			empSet.Locate("NAME", "Dora", 0);
			empSet.Edit();
			empSet.FieldByName("SALARY").AsFloat = 6500;
			empSet.Post();
			// The second edit is cancelled, so the row printed keeps the name Dora and the posted
			// salary 6500.
			empSet.Edit();
			empSet.FieldByName("NAME").AsString = "Dorothea";
			empSet.Cancel();
			Console.WriteLine("edited, then cancelled: " + Row(empSet));
			empSet.Locate("NAME", "Chen", 0);
			empSet.Delete();
			List("employees of " + deptSet.FieldByName("NAME").AsString + " after the changes", empSet);
			empSet.Append();
			// Only ID is set and NAME stays unset. The refused post is caught, and the Cancel
			// below drops the pending append so the dataset leaves insert state before
			// ApplyUpdates.
			empSet.FieldByName("ID").AsInteger = 15;
			try { empSet.Post(); }
			catch (EDatabaseError e) { Console.WriteLine("refused: " + e.Message); }
			empSet.Cancel();

			// Apply the changes back.
			empSet.BeforeUpdateError += (TDataSet ds, DataRow row, TUpdateKind kind, ref TBeforeUpdateAction action, ref bool clear) =>
			{
				// Called for each row the apply fails on; buaRevert reverts that row, and the
				// clear flag is left as passed in.
				Console.WriteLine("update error (" + kind + "): " + row.RowError + "; reverted");
				action = TBeforeUpdateAction.buaRevert;
			};
			empSet.ApplyUpdates();
			if (conn == null)
			{
				string saved = args.Length > 2 ? args[2] : "saved.xml";
				// Both tables belong to the DataSet read from the file, so writing it saves DEPTS
				// and EMPS together with their schema.
				depts.DataSet.WriteXml(saved, XmlWriteMode.WriteSchema);
				Console.WriteLine("applied, saved to " + saved + ": " + emps.Rows.Count + " employees");
			}
			else
			{
				// Makes Emil's row current so its key can be printed beside the ID the database
				// holds; RenverelAdapter copies a database-made key into an inserted row when the
				// schema marks a column as auto-increment.
				empSet.Locate("NAME", "Emil", 0);
				Console.WriteLine("applied: " + new RenverelCommand("SELECT COUNT(*) FROM EMPS", conn).ExecuteScalar() + " employees in the database, "
					+ "Dora's salary " + new RenverelCommand("SELECT SALARY FROM EMPS WHERE ID = 13", conn).ExecuteScalar()
					+ ", Emil's key " + new RenverelCommand("SELECT ID FROM EMPS WHERE NAME = 'Emil'", conn).ExecuteScalar() + " (read back: " + empSet.FieldByName("ID").AsInteger + ")");
				// A change the database refuses: the row was deleted there meanwhile, so the update finds nothing.
				new RenverelCommand("DELETE FROM EMPS WHERE ID = 13", conn).ExecuteNonQuery();
				empSet.Locate("NAME", "Dora", 0);
				empSet.Edit();
				empSet.FieldByName("SALARY").AsFloat = 7000;
				empSet.Post();
				// The update finds no row in the database, and the handler above reverts the row,
				// so the next line shows Dora's values from before this edit.
				empSet.ApplyUpdates();
				Console.WriteLine("after the refused change: " + Row(empSet));
				conn.Close();
			}
			empSet.Close();
			deptSet.Close();
			return 0;
		}

		/// <summary>
		/// Lists NAME:type for each field, for the opened line.
		/// </summary>
		static string[] FieldTypes(TDataSet ds)
		{
			string[] types = new string[ds.Fields.Count];
			for (int i = 0; i < types.Length; i++) types[i] = ds.Fields[i].FieldName + ":" + ds.Fields[i].DataType;
			return types;
		}
	}
}
