using System;
using System.ComponentModel;
using System.Data;
using Elrevia.Vcl.ADONETDb;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Design.DesignEditors;
using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.Design.StandIn;
using Elrevia.Vcl.Forms;

namespace Elrevia.Vcl.Design.Example
{
	/// <summary>
	/// Plays the IDE for the design-time packages: loads each package (its Register), opens a data module with
	/// an orders data set and a data source in a designer, and works the registered editors as the IDE would.
	/// </summary>
	public static class Program
	{
		static TADONETConnector NewConnector(Component owner, string name, DataTable table)
		{
			var ds = new TADONETConnector(owner);
			TComponentHelper.SetName(ds, name);
			ds.DataTable = table;
			return ds;
		}

		static void ShowEditor(TFormDesigner designer, string prop, MarshalByRefObject component)
		{
			TPropertyEditor editor = designer.GetPropertyEditor(prop, component);
			var values = new System.Collections.Generic.List<string>();
			editor.GetValues(s => values.Add(s));
			Console.WriteLine("  " + TComponentHelper.get_Name((Component)component) + "." + prop + ": " + editor.GetType().Name
				+ " [" + editor.GetAttributes() + "] values: " + string.Join(", ", values));
		}

		public static int Main(string[] args)
		{
			TIde.Start();
			Dialogs.Unit.OnMessageDlg = (msg, type, buttons) => { Console.WriteLine("  message: " + msg); return Dialogs.Unit.mrOk; };
			Console.WriteLine("Register 043 (data design core)");
			Elrevia.Vcl.Design.DbRtlReg.Unit.Register();
			foreach (var page in TIde.Palette) Console.WriteLine("  palette " + page.Key + ": " + string.Join(", ", page.Value.ConvertAll(c => c.InstanceType.Name)));
			Console.WriteLine("  no icon: " + string.Join(", ", TIde.NoIcons.ConvertAll(c => c.InstanceType.Name)));
			Console.WriteLine("  property editors " + DesignIntf.Unit.PropertyEditors.Count + ", component editors " + DesignIntf.Unit.ComponentEditors.Count
				+ ", category filters " + DesignIntf.Unit.PropertyCategories.Count);

			var orders = new DataTable("ORDERS");
			orders.Columns.Add("ID", typeof(int));
			orders.Columns.Add("CUSTOMER", typeof(string)).MaxLength = 20;
			orders.Columns.Add("AMOUNT", typeof(double));
			orders.Rows.Add(1, "Ada", 120.5);
			orders.Rows.Add(2, "Brian", 80.0);

			var module = new TDataModule(null);
			TComponentHelper.SetName(module, "DataModule1");
			TADONETConnector ordersSet = NewConnector(module, "Orders", orders);
			var source = new TDataSource(module);
			TComponentHelper.SetName(source, "OrdersSource");
			var designer = new TFormDesigner(module);

			Console.WriteLine("Property editors");
			ShowEditor(designer, "DataSet", source);
			TPropertyEditor dataSetEditor = designer.GetPropertyEditor("DataSet", source);
			dataSetEditor.SetValue("Orders");
			Console.WriteLine("  OrdersSource.DataSet := " + dataSetEditor.GetValue() + " (designer modified " + designer.ModifiedCount + ")");
			try { dataSetEditor.SetValue("Customers"); }
			catch (EDesignPropertyError e) { Console.WriteLine("  OrdersSource.DataSet := Customers refused: " + e.Message); }

			Console.WriteLine("Component editor of Orders");
			TComponentEditor compEditor = designer.GetComponentEditor(ordersSet);
			for (int i = 0; i < compEditor.GetVerbCount(); i++) Console.WriteLine("  verb " + i + ": " + compEditor.GetVerb(i));
			compEditor.ExecuteVerb(0);
			var fieldsEditor = ((Elrevia.Vcl.Design.DSDesign.TDSDesigner)ordersSet.Designer).FieldsEditor;
			Console.WriteLine("  fields editor open: " + fieldsEditor.Caption);
			fieldsEditor.DoAddFields(true);
			Console.WriteLine("  persistent fields: " + string.Join(", ", Fields(ordersSet)));

			Forms.Unit.Application.OnModalBegin = form =>
			{
				var dialog = (Elrevia.Vcl.Design.DSDefine.TDefineField)form;
				dialog.FieldNameEdit.Text = "Total";
				dialog.FieldTypeList.Text = "Float";
				dialog.FieldKind.ItemIndex = 1;
				dialog.OkBtn.Perform(Elrevia.Vcl.Messages.Unit.CM_DIALOGKEY, 13, 0);
			};
			fieldsEditor.DoNewField();
			Forms.Unit.Application.OnModalBegin = null;
			Console.WriteLine("  after the new calculated field: " + string.Join(", ", Fields(ordersSet)));
			ShowEditor(designer, "KeyFields", ordersSet.FieldByName("Total"));
			return 0;
		}

		static System.Collections.Generic.List<string> Fields(TDataSet ds)
		{
			var list = new System.Collections.Generic.List<string>();
			for (int i = 0; i < ds.Fields.Count; i++)
				list.Add(TComponentHelper.get_Name(ds.Fields[i]) + ":" + ds.Fields[i].GetType().Name + (ds.Fields[i].FieldKind == TFieldKind.fkCalculated ? "(calc)" : ""));
			return list;
		}
	}
}
