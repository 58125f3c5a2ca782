/*
 * Reads the GOODS table of an XML data file through a TADONETConnector, places a TDataSetProvider
 * named GoodsProvider over it on the form, and drives TClientDataSet instances against that
 * provider. The client goes through opening, index order, a filter, aggregates, cached edits with
 * undo, applying, reconciling a change made on both sides, and saving and loading packets. The
 * same provider name is then reached through a TLocalConnection, and through a TDCOMConnection
 * with an object broker on GoodsServer, which builds its own provider over a second connector
 * reading DataFile. Main sets DataFile first, and that server copy sees the file's rows, not the
 * changes applied here.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl.ADONETDb;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.DataBkr;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBClient;
using Elrevia.Vcl.MConnect;
using Elrevia.Vcl.ObjBrkr;
using Elrevia.Vcl.Provider;
using Elrevia.Vcl.TConnect;

namespace Elrevia.Vcl.DBClient.Example
{
	/// <summary>The program's form: the component that owns the provider, its source and the client datasets.</summary>
	public class Form : Component { }

	/// <summary>An application server (a remote data module) serving the goods of the data file, made by its CLSID.</summary>
	[ComVisible(true), Guid("B3C1F0E2-7D4A-4E55-9A0B-1C2D3E4F5A6B")]
	public class GoodsServer : TRemoteDataModule
	{
		public static string DataFile;

		public GoodsServer() : base(null, 0, default(ModuleCreateOptions))
		{
			// ResolveToDataSet sends applied updates to the connector's dataset.
			TComponentHelper.SetName(new TDataSetProvider(this) { DataSet = Program.Goods(this, DataFile), ResolveToDataSet = true }, "GoodsProvider");
		}
	}

	/// <summary>
	/// Client datasets on goods read by the ADO.NET connector (015) from an XML data file:
	///   Elrevia.Vcl.DBClient.Example.exe goods.xml output-directory
	/// </summary>
	public static class Program
	{
		/// <summary>The connector over the GOODS table of the data file.</summary>
		internal static TADONETConnector Goods(Component owner, string file)
		{
			// The data file must hold a table named GOODS, and the connector is returned already
			// open.
			var data = new DataSet();
			data.ReadXml(file, XmlReadMode.ReadSchema);
			var goods = new TADONETConnector(owner) { DataTable = data.Tables["GOODS"] };
			goods.Open();
			return goods;
		}

		/// <summary>
		/// Rewinds and walks to Eof, joining NAME PRICExQTY for each record with commas.
		/// </summary>
		static string Rows(TDataSet ds)
		{
			string s = "";
			ds.First();
			while (!ds.Eof)
			{
				s += (s == "" ? "" : ", ") + ds.FieldByName("NAME").AsString + " " + ds.FieldByName("PRICE").AsString + "x" + ds.FieldByName("QTY").AsString;
				ds.Next();
			}
			return s;
		}

		/// <summary>
		/// A cleared variant prints as a dash, which the reconcile handler shows for values that
		/// have not changed.
		/// </summary>
		static string Value(object value) => Elrevia.Vcl.Variants.Unit.VarIsClear(value) ? "-" : Convert.ToString(value);

		public static int Main(string[] args)
		{
			// Linking the engine in, as a program that uses MidasLib does.
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.MidasLib.Unit).TypeHandle);
			string file = args.Length > 0 ? args[0] : "goods.xml", output = args.Length > 1 ? args[1] : Path.GetTempPath();
			GoodsServer.DataFile = Path.GetFullPath(file);
			var form = new Form();
			TADONETConnector source = Goods(form, file);
			TComponentHelper.SetName(new TDataSetProvider(form) { DataSet = source, ResolveToDataSet = true }, "GoodsProvider");

			var client = new TClientDataSet(form) { ProviderName = "GoodsProvider" };
			// Opening and closing once fetches the field definitions. A persistent field is then
			// made from each definition, so the two aggregate fields can be added beside them
			// before the real open.
			client.Open();
			client.Close();
			for (int i = 0; i < client.FieldDefs.Count; i++) client.FieldDefs[i].CreateField(client, null, client.FieldDefs[i].Name, true);
			var total = new TAggregateField(form) { FieldName = "TOTAL", Expression = "SUM(PRICE * QTY)", Active = true };
			total.DataSet = client;
			var count = new TAggregateField(form) { FieldName = "COUNT", Expression = "COUNT(*)", Active = true };
			count.DataSet = client;
			// TOTAL sums PRICE times QTY over the records and COUNT counts them; AggregatesActive
			// switches their upkeep on for the dataset.
			client.AggregatesActive = true;
			client.Open();
			Console.WriteLine("opened: " + client.RecordCount + " records from the provider: " + Rows(client));
			client.First();
			client.Next();
			string second = client.FieldByName("NAME").AsString;
			client.Last();
			Console.WriteLine("second: " + second + "; last: " + client.FieldByName("NAME").AsString + " (eof " + client.Eof + ")");
			// Ordering by NAME also gives FindKey an index on NAME to search.
			client.IndexFieldNames = "NAME";
			Console.WriteLine("by name: " + Rows(client));
			Console.WriteLine("find melon: " + client.FindKey(new object[] { "melon" }) + ", id " + client.FieldByName("ID").AsInteger);
			client.Filter = "PRICE > 5";
			client.Filtered = true;
			// While Filtered is on, RecordCount and Rows see only records whose PRICE is above 5.
			Console.WriteLine("filter PRICE > 5: " + client.RecordCount + " records: " + Rows(client));
			client.Filtered = false;
			Console.WriteLine("aggregates: total " + total.Value + ", count " + count.Value);

			client.Locate("NAME", "pear", default(TLocateOptions));
			client.Edit();
			client.FieldByName("QTY").AsInteger = 12;
			client.Post();
			client.Append();
			client.FieldByName("ID").AsInteger = 6;
			client.FieldByName("NAME").AsString = "plum";
			client.FieldByName("PRICE").AsFloat = 3;
			client.FieldByName("QTY").AsInteger = 4;
			client.Post();
			client.Locate("NAME", "kiwi", default(TLocateOptions));
			client.Delete();
			// There are three cached changes here; UndoLastChange reverts the most recent one, the
			// delete of kiwi, which brings the record back.
			Console.WriteLine("edit, insert, delete: " + client.ChangeCount + " changes; aggregates: total " + total.Value + ", count " + count.Value);
			client.UndoLastChange(true);
			Console.WriteLine("undo the delete: " + client.ChangeCount + " changes, " + client.RecordCount + " records");
			// Writes the cached changes to the source connector and prints the error count.
			Console.WriteLine("apply: " + client.ApplyUpdates(-1) + " errors; source: " + Rows(source));

			// Changing apple's price on the source directly means the client's old values no
			// longer match when it applies its own QTY change to the same record.
			source.Locate("NAME", "apple", default(TLocateOptions));
			source.Edit();
			source.FieldByName("PRICE").AsFloat = 1.75;
			source.Post();
			client.Locate("NAME", "apple", default(TLocateOptions));
			client.Edit();
			client.FieldByName("QTY").AsInteger = 25;
			client.Post();
			client.set_OnReconcileError((TCustomClientDataSet ds, EReconcileError e, TUpdateKind kind, ref TReconcileAction action) =>
			{
				// Each field's new, current (the server's, found by the key) and old value; clear when unchanged.
				string values = "";
				for (int i = 0; i < ds.FieldCount; i++)
					values += " " + ds.Fields[i].FieldName + " " + Value(ds.Fields[i].NewValue) + "/" + Value(ds.Fields[i].CurValue) + "/" + Value(ds.Fields[i].OldValue);
				Console.WriteLine("reconcile error: " + kind + " of " + ds.FieldByName("NAME").AsString + ": " + e.Message + "; new/current/old:" + values + "; merged");
				// raMerge keeps the client's change for the next apply, which the second call
				// below sends.
				action = TReconcileAction.raMerge;
			});
			Console.WriteLine("apply a change made on both sides: " + client.ApplyUpdates(-1) + " error, " + client.ChangeCount + " change left: " + Rows(client));
			Console.WriteLine("apply the merged change: " + client.ApplyUpdates(-1) + " errors; source: " + Rows(source));

			foreach (var format in new[] { TDataPacketFormat.dfBinary, TDataPacketFormat.dfXML })
			{
				// Binary packets go to goods.cds and XML packets to goods-packet.xml in the output
				// directory. Each file is loaded into a new dataset so its records can be printed.
				string saved = Path.Combine(output, format == TDataPacketFormat.dfBinary ? "goods.cds" : "goods-packet.xml");
				client.SaveToFile(saved, format);
				var loaded = new TClientDataSet(form);
				loaded.LoadFromFile(saved);
				Console.WriteLine("saved " + Path.GetFileName(saved) + " (" + new FileInfo(saved).Length + " bytes), loaded: " + loaded.RecordCount + " records: " + Rows(loaded));
			}

			var local = new TLocalConnection(form);
			string names = "";
			// Provider names are appended with no separator.
			local.GetProviderNames(name => names += name);
			var viaLocal = new TClientDataSet(form) { RemoteServer = local, ProviderName = "GoodsProvider" };
			viaLocal.Open();
			Console.WriteLine("local connection: providers " + names + "; " + viaLocal.RecordCount + " records");

			var broker = new TSimpleObjectBroker(form);
			// The warehouse entry is added first; the printout reports whether it failed and which
			// computer the connection ended on.
			foreach (string computer in new[] { "warehouse", "localhost" })
				((TServerItem)broker.Servers.Add()).ComputerName = computer;
			// The GUID is the one declared on GoodsServer, so that class serves this connection.
			var dcom = new TDCOMConnection(form) { ServerGUID = "{B3C1F0E2-7D4A-4E55-9A0B-1C2D3E4F5A6B}", ObjectBroker = broker };
			var viaBroker = new TClientDataSet(form) { RemoteServer = dcom, ProviderName = "GoodsProvider" };
			viaBroker.Open();
			Console.WriteLine("object broker: warehouse failed " + broker.Servers[0].HasFailed + ", connected to " + dcom.ComputerName + "; "
				+ viaBroker.RecordCount + " records: " + Rows(viaBroker));
			return 0;
		}
	}
}
