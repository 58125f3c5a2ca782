/*
 * Drives the design-time packages the way an IDE would, writing every step to the console. Load
 * runs each package's Register and prints only what that call added to the IDE registries. With
 * command-line arguments the program hands over to DatabaseDesignJobs.Run and skips all of this.
 * Otherwise it builds a data module holding client data sets, an ADO.NET connector and a data
 * source, and works their property editors, component editors and dialogs through TFormDesigner.
 * Each dialog is answered by a Modal callback that is set up before the call that opens it. The
 * steps build on each other: the persistent fields made by the fields editor are later used for
 * the calculated field, the grid columns and the drag-and-drop.
 */
using System;
using System.ComponentModel;
using System.Data;
using Elrevia.Vcl.ADONETDb;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBClient;
using Elrevia.Vcl.Design.DesignEditors;
using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.Design.StandIn;
using Elrevia.Vcl.Forms;
using static Elrevia.Vcl.Design.Example.DatabaseDesignJobs;

namespace Elrevia.Vcl.Design.Example
{
	/// <summary>
	/// Plays the IDE for the design-time packages: loads each package (its Register), opens a data module with
	/// an orders data set and a data source in a designer, and works the registered editors as the IDE would.
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// Asks the designer which editor it picks for this property of this component, then prints
		/// the editor's class, its attributes and its value list from Values.
		/// </summary>
		static void ShowEditor(TFormDesigner designer, string prop, MarshalByRefObject component)
		{
			TPropertyEditor editor = designer.GetPropertyEditor(prop, component);
			Console.WriteLine("  " + TComponentHelper.get_Name((Component)component) + "." + prop + ": " + editor.GetType().Name
				+ " [" + editor.GetAttributes() + "] values: " + Values(editor));
		}

		/// <summary>Loads a package as the IDE does (its Register), then prints what the package added to the IDE's registries.</summary>
		static void Load(string package, Action register)
		{
			// Snapshot taken before register() so that only additions are printed afterwards. Each
			// registry is printed from its old count to its new count, so this assumes Register
			// only appends. For example, a palette page that held 3 classes and now holds 5 prints
			// entries 3 and 4.
			var palette = new System.Collections.Generic.Dictionary<string, int>();
			foreach (var page in TIde.Palette) palette[page.Key] = page.Value.Count;
			int noIcons = TIde.NoIcons.Count, properties = DesignIntf.Unit.PropertyEditors.Count, components = DesignIntf.Unit.ComponentEditors.Count,
				categories = DesignIntf.Unit.PropertyCategories.Count;
			register();
			Console.WriteLine("Register " + package);
			foreach (var page in TIde.Palette)
			{
				// A palette page that did not exist before register() gets 0 here, so all of its
				// classes are printed.
				int known = palette.TryGetValue(page.Key, out int n) ? n : 0;
				if (page.Value.Count > known) Console.WriteLine("  palette " + page.Key + ": " + string.Join(", ", page.Value.GetRange(known, page.Value.Count - known).ConvertAll(c => c.InstanceType.Name)));
			}
			if (TIde.NoIcons.Count > noIcons) Console.WriteLine("  no icon: " + string.Join(", ", TIde.NoIcons.GetRange(noIcons, TIde.NoIcons.Count - noIcons).ConvertAll(c => c.InstanceType.Name)));
			for (int i = properties; i < DesignIntf.Unit.PropertyEditors.Count; i++)
			{
				var e = DesignIntf.Unit.PropertyEditors[i];
				// An empty PropertyName means the editor was registered for a property type, so
				// the type is shown in parentheses. A null ComponentClass is printed as "any".
				Console.WriteLine("  property editor " + e.EditorClass.InstanceType.Name + " for " + (e.ComponentClass?.InstanceType.Name ?? "any") + "." + (e.PropertyName == "" ? "(" + e.PropertyType.Name + ")" : e.PropertyName));
			}
			for (int i = components; i < DesignIntf.Unit.ComponentEditors.Count; i++)
				Console.WriteLine("  component editor " + DesignIntf.Unit.ComponentEditors[i].EditorClass.InstanceType.Name + " for " + DesignIntf.Unit.ComponentEditors[i].ComponentClass.InstanceType.Name);
			// Only the number of new category filters is printed, not their contents.
			if (DesignIntf.Unit.PropertyCategories.Count > categories) Console.WriteLine("  category filters: " + (DesignIntf.Unit.PropertyCategories.Count - categories));
		}

		public static int Main(string[] args)
		{
			TIde.Start();
			// Every message dialog is echoed to the console and answered with mrOk, so no step
			// waits for a user.
			Dialogs.Unit.OnMessageDlg = (msg, type, buttons) => { Console.WriteLine("  message: " + msg); return Dialogs.Unit.mrOk; };
			// With any argument, the jobs' exit code is returned and none of the steps below run.
			if (args.Length > 0) return DatabaseDesignJobs.Run(args);
			// The application links the client-dataset engine in, as MidasLib does.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.MidasLib.Unit).TypeHandle);
			// Each Load compares against whatever the earlier packages left behind, so the
			// additions printed per package depend on this order.
			Load("043 (data design core)", Elrevia.Vcl.Design.DbRtlReg.Unit.Register);
			Load("028 (ADO.NET connector)", Elrevia.Vcl.Design.AdoNetReg.Unit.Register);
			Load("042 (compatibility)", Elrevia.Vcl.Design.CompatReg.Unit.Register);
			Load("045 (DataSnap)", Elrevia.Vcl.Design.DataSnapReg.Unit.Register);
			Load("014 (XML document)", Elrevia.Vcl.Design.XmlReg.Unit.Register);
			Load("036 (data controls)", Elrevia.Vcl.Design.DbCtrlsReg.Unit.Register);
			Load("024 (client data sets)", Elrevia.Vcl.Design.MyBaseReg.Unit.Register);
			// Printed once, after all packages are loaded, with the class that holds each
			// category's defaults.
			foreach (var category in TIde.Actions)
				Console.WriteLine("  actions " + category.Key + ": " + string.Join(", ", category.Value.ConvertAll(c => c.InstanceType.Name)) + " (defaults in " + TIde.ActionResources[category.Key].InstanceType.Name + ")");

			var module = Named(new TDataModule(null), "DataModule1");
			var ordersSet = Named(new TClientDataSet(module), "Orders");
			// Field definitions must be in place before CreateDataSet. AppendRecord then fills the
			// fields in definition order, so the values 1, "Ada", 120.5, true go to ID, CUSTOMER,
			// AMOUNT and PAID.
			ordersSet.FieldDefs.Add("ID", TFieldType.ftInteger, 0, true);
			ordersSet.FieldDefs.Add("CUSTOMER", TFieldType.ftString, 20);
			ordersSet.FieldDefs.Add("AMOUNT", TFieldType.ftFloat);
			ordersSet.FieldDefs.Add("PAID", TFieldType.ftBoolean);
			ordersSet.CreateDataSet();
			ordersSet.AppendRecord(new object[] { 1, "Ada", 120.5, true });
			ordersSet.AppendRecord(new object[] { 2, "Brian", 80.0, false });
			// The connector wraps a table with one column and no rows. It is used only to show its
			// component editor and verb count.
			var customers = new DataTable("CUSTOMERS");
			customers.Columns.Add("NAME", typeof(string));
			var customersSet = Named(new TADONETConnector(module), "Customers");
			customersSet.DataTable = customers;
			var source = Named(new TDataSource(module), "OrdersSource");
			var designer = new TFormDesigner(module);

			Console.WriteLine("Property editors");
			ShowEditor(designer, "DataSet", source);
			TPropertyEditor dataSetEditor = designer.GetPropertyEditor("DataSet", source);
			// The editor takes a component name. "Orders" resolves to ordersSet within the module,
			// and ModifiedCount shows that the designer was notified.
			dataSetEditor.SetValue("Orders");
			Console.WriteLine("  OrdersSource.DataSet := " + dataSetEditor.GetValue() + " (designer modified " + designer.ModifiedCount + ")");
			// No component in the module is named Invoices, so the refusal comes as
			// EDesignPropertyError. Any other exception type would end the program.
			try { dataSetEditor.SetValue("Invoices"); }
			catch (EDesignPropertyError e) { Console.WriteLine("  OrdersSource.DataSet := Invoices refused: " + e.Message); }

			Console.WriteLine("Component editor of Customers: " + designer.GetComponentEditor(customersSet).GetType().Name + ", verbs " + designer.GetComponentEditor(customersSet).GetVerbCount());
			Console.WriteLine("Component editor of Orders");
			TComponentEditor compEditor = designer.GetComponentEditor(ordersSet);
			for (int i = 0; i < compEditor.GetVerbCount(); i++) Console.WriteLine("  verb " + i + ": " + compEditor.GetVerb(i));
			// Verb 0 is expected to open the fields editor. If it does not leave a TDSDesigner on
			// Orders, the cast or the FieldsEditor access on the next line fails.
			compEditor.ExecuteVerb(0);
			var fieldsEditor = ((Elrevia.Vcl.Design.DSDesign.TDSDesigner)ordersSet.Designer).FieldsEditor;
			Console.WriteLine("  fields editor open: " + fieldsEditor.Caption);
			// Turns the four field definitions into persistent fields, which Fields then lists
			// with their classes.
			fieldsEditor.DoAddFields(true);
			Console.WriteLine("  persistent fields: " + string.Join(", ", Fields(ordersSet)));

			// Queued before DoNewField opens the dialog. It names the field Total with type Float
			// and picks FieldKind item 1. Fields marks the new field "(calc)" only if that choice
			// gives fkCalculated.
			Modal<Elrevia.Vcl.Design.DSDefine.TDefineField>(dialog =>
			{
				dialog.FieldNameEdit.Text = "Total";
				dialog.FieldTypeList.Text = "Float";
				dialog.FieldKind.ItemIndex = 1;
				Press(dialog.OkBtn);
			});
			fieldsEditor.DoNewField();
			Console.WriteLine("  after the new calculated field: " + string.Join(", ", Fields(ordersSet)));
			ShowEditor(designer, "KeyFields", ordersSet.FieldByName("Total"));

			Console.WriteLine("Client data set editor's verbs");
			// Archive starts empty. Its verbs are searched by caption rather than by index, and
			// the verb runs only if one matches. If none matches, Archive is never filled from
			// Orders.
			var archive = Named(new TClientDataSet(module), "Archive");
			TComponentEditor archiveEditor = designer.GetComponentEditor(archive);
			for (int i = 0; i < archiveEditor.GetVerbCount(); i++)
				if (archiveEditor.GetVerb(i) == Elrevia.Vcl.Design.DsnDBCst.Unit.SClientDSAssignData)
				{
					Modal<Elrevia.Vcl.Design.CDSEdit.TClientDataForm>(dialog =>
					{
						// Picks Orders in the dialog's data set list by name. Orders' two appended
						// records should then show as Archive's record count.
						dialog.DataSetList.ItemIndex = dialog.DataSetList.Items.IndexOf("Orders");
						Press(dialog.OkBtn);
					});
					archiveEditor.ExecuteVerb(i);
				}
			Console.WriteLine("  Archive after \"" + Elrevia.Vcl.Design.DsnDBCst.Unit.SClientDSAssignData + "\" from Orders: " + archive.RecordCount + " records");
			// Gives Orders an index on CUSTOMER, so the IndexName editor has a name to offer.
			ordersSet.AddIndex("ByCustomer", "CUSTOMER", 0, "", "", 0);
			ShowEditor(designer, "IndexName", ordersSet);

			Console.WriteLine("Field links");
			var items = Named(new TClientDataSet(module), "Items");
			items.FieldDefs.Add("ORDER_ID", TFieldType.ftInteger);
			items.FieldDefs.Add("ITEM", TFieldType.ftString, 20);
			items.CreateDataSet();
			// The master source is set before the link dialog, which needs it to list the master's
			// fields such as ID.
			items.MasterSource = source;
			Modal<Elrevia.Vcl.Design.FldLinks.TLinkFields>(dialog =>
			{
				// Pairs ORDER_ID with ID, adds the pair with AddButtonClick, and closes with
				// Button1. Edit on the MasterFields editor below opens this dialog, and the
				// resulting MasterFields and IndexFieldNames are printed.
				dialog.DetailList.ItemIndex = dialog.DetailList.Items.IndexOf("ORDER_ID");
				dialog.MasterList.ItemIndex = dialog.MasterList.Items.IndexOf("ID");
				dialog.BindingListClick(dialog.DetailList);
				dialog.AddButtonClick(dialog.AddButton);
				Press(dialog.Button1);
			});
			designer.GetPropertyEditor("MasterFields", items).Edit();
			Console.WriteLine("  Items.MasterFields = " + items.MasterFields + ", IndexFieldNames = " + items.IndexFieldNames);

			Console.WriteLine("Form with a grid");
			var form1 = Named(new TForm(null, 0, 0), "Form1");
			var formDesigner = new TFormDesigner(form1);
			// Both designers make the module linkable. The form's DataSource editor is then given
			// the qualified name "DataModule1.OrdersSource", module name first.
			designer.MakeComponentLinkable(module);
			formDesigner.MakeComponentLinkable(module);
			var grid = Named(new Elrevia.Vcl.DBGrids.TDBGrid(form1) { Parent = form1 }, "DBGrid1");
			ShowEditor(formDesigner, "DataSource", grid);
			formDesigner.GetPropertyEditor("DataSource", grid).SetValue("DataModule1.OrdersSource");
			TComponentEditor gridEditor = formDesigner.GetComponentEditor(grid);
			Console.WriteLine("  DBGrid1 verb 0: " + gridEditor.GetVerb(0));
			// The columns editor opens as a form without a reference being returned, so the loop
			// finds it among Screen's forms.
			gridEditor.ExecuteVerb(0);
			for (int i = 0; i < Forms.Unit.Screen.FormCount; i++)
				if (Forms.Unit.Screen.get_Forms(i) is Elrevia.Vcl.Design.DbColnEd.TDBGridColumnsEditor columnsEditor)
				{
					columnsEditor.AddAllFieldsClick(null);
					Console.WriteLine("  columns editor, Add All Fields: " + columnsEditor.ListView1.Items.Count + " columns, " + grid.get_Columns().State);
				}

			// Fields dragged from the fields editor of Orders and dropped on the form become data controls there.
			var fieldList = fieldsEditor.FieldListBox;
			// Selects CUSTOMER, AMOUNT and PAID and clears every other entry, so ID and Total are
			// not dragged.
			for (int i = 0; i < fieldList.Items.Count; i++) fieldList.set_Selected(i, Array.IndexOf(new[] { "CUSTOMER", "AMOUNT", "PAID" }, fieldList.Items.get_Strings(i)) >= 0);
			Elrevia.Vcl.Controls.TDragObject drag = null;
			// StartDrag creates the drag object through the ref argument. The drag target class is
			// then looked up by that object's class name and created for the form's designer.
			fieldsEditor.FieldListBoxStartDrag(fieldList, ref drag);
			var target = (TDragTarget)((TDragTarget.DragTargetClassRef)DesignIntf.Unit.DragTargets[Elrevia.Vcl.Controls.TDragObject.ClassName(Elrevia.Delphi.System.TObjectHelper.ClassType(drag))]).CreateInstance(formDesigner);
			// Drops at (10, 120) only if DragOver accepts. The walk below prints the new labels,
			// TDBEdit and TDBCheckBox controls and skips every other component, including the
			// grid.
			if (target.DragOver(form1, drag, 10, 120, Elrevia.Vcl.Controls.TDragState.dsDragMove)) target.DragDrop(form1, drag, 10, 120);
			for (int i = 0; i < TComponentHelper.get_ComponentCount(form1); i++)
			{
				var c = TComponentHelper.get_Components(form1, i);
				if (c is Elrevia.Vcl.StdCtrls.TLabel label) Console.WriteLine("  dropped: label " + label.Caption + " at " + label.Left + "," + label.Top);
				else if (c is Elrevia.Vcl.DBCtrls.TDBEdit edit) Console.WriteLine("  dropped: " + TComponentHelper.get_Name(edit) + " on " + TComponentHelper.get_Name(edit.DataSource) + "." + edit.DataField + " at " + edit.Left + "," + edit.Top + ", text '" + edit.Text + "'");
				else if (c is Elrevia.Vcl.DBCtrls.TDBCheckBox check) Console.WriteLine("  dropped: " + TComponentHelper.get_Name(check) + " on " + TComponentHelper.get_Name(check.DataSource) + "." + check.DataField + " at " + check.Left + "," + check.Top + ", caption '" + check.Caption + "'");
			}

			Console.WriteLine("XML document");
			var document = Named(new Elrevia.Vcl.XmlDoc.TXMLDocument(module), "XMLDocument1");
			ShowEditor(designer, "DOMVendor", document);
			TPropertyEditor xmlEditor = designer.GetPropertyEditor("XML", document);
			// Queued before Edit opens the string list dialog. It adds one line, then OK, so the
			// printed first line of XML should be that line.
			Modal<Elrevia.Vcl.Design.StrEdit.TStrEditDlg>(dialog =>
			{
				dialog.Memo.Lines.Add("<orders count=\"2\"/>");
				Press(dialog.OKButton);
			});
			Console.WriteLine("  XML before " + xmlEditor.GetValue());
			xmlEditor.Edit();
			Console.WriteLine("  XML after the string list dialog " + xmlEditor.GetValue() + ": " + document.XML.get_Strings(0));
			return 0;
		}

		/// <summary>
		/// Lists each field as name, colon, class name, with "(calc)" added for calculated fields.
		/// For example, the Total field prints as Total:&lt;its class&gt;(calc).
		/// </summary>
		static System.Collections.Generic.List<string> Fields(TDataSet ds)
		{
			var list = new System.Collections.Generic.List<string>();
			for (int i = 0; i < ds.Fields.Count; i++)
				list.Add(TComponentHelper.get_Name(ds.Fields[i]) + ":" + ds.Fields[i].GetType().Name + (ds.Fields[i].FieldKind == TFieldKind.fkCalculated ? "(calc)" : ""));
			return list;
		}
	}
}
