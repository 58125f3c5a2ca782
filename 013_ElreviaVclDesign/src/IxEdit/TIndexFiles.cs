/*
 * Dialog that lists index file names for a TTable. An empty list holds a single placeholder line
 * with the SNoIndexFiles text, tracked by noItems; AddNoItemsEntry and RemoveNoItemsEntry keep
 * that line and the flag in step. Add, Delete and Clear change the list and then call
 * UpdateButtons. UpdateButtons adjusts the Clear and Delete buttons only for dBASE tables.
 */
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.BDEConst;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.DBTables;
using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.StdCtrls;
using System.ComponentModel;

namespace Elrevia.Vcl.Design.IxEdit {
public partial class TIndexFiles : TForm
{
	public TGroupBox GroupBox1;

	public TListBox ListBox1;

	public TButton Add;

	public TButton Delete;

	public TButton Ok;

	public TButton Cancel;

	public TButton Help;

	public TButton Clear;

	public TOpenDialog OpenDialog;

	/// <summary>
	/// IsDBaseTable reads this through Table, so it must be set before UpdateButtons runs.
	/// </summary>
	internal TTable table;

	internal bool noItems;

	internal string noIndexFilesText;

	public void ListBox1Click(object Sender)
	{
		this.UpdateButtons();
	}
	
	public void AddClick(object Sender)
	{
		TOpenDialog OpenDialog_1 = this.OpenDialog;
		TStrings Complete = this.ListBox1.Items;
		if (OpenDialog_1.Execute())
		{
			if (Complete.IndexOf(OpenDialog_1.FileName) == -1)
			{
				// The placeholder is removed before the first real entry goes in, and only the
				// bare file name without its path is stored.
				this.RemoveNoItemsEntry();
				Complete.Add(Elrevia.Vcl.SysUtils.Unit.ExtractFileName(OpenDialog_1.FileName));
			}
			this.UpdateButtons();
		}
		
	}
	
	public void DeleteClick(object Sender)
	{
		TListBox ListBox = this.ListBox1;
		// The loop walks from the end so deleting an item does not shift indices still to be
		// checked.
		for (int i = ListBox.Items.Count - 1; i >= 0; i += (-1))
		{
			if (ListBox.get_Selected(i)) ListBox.Items.Delete(i);
		}
		
		// An emptied list gets the placeholder back.
		if (ListBox.Items.Count == 0) this.AddNoItemsEntry();
		this.UpdateButtons();
	}
	
	public void ClearClick(object Sender)
	{
		TListBox ListBox = this.ListBox1;
		ListBox.Clear();
		this.AddNoItemsEntry();
		this.UpdateButtons();
	}
	
	public void FormCreate(object Sender)
	{
		this.noIndexFilesText = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.BDEConst.Unit), "Elrevia.Vcl.BDEConst:SNoIndexFiles");
		this.HelpContext = ((THelpContext) 26080);
	}
	
	[Browsable(false)]
	public TTable Table
	{
		get
		{
			return this.table;
		}
	}
	
	[Browsable(false)]
	public bool NoItems
	{
		get
		{
			return this.noItems;
		}
	}
	
	public void HelpClick(object Sender)
	{
		((Elrevia.Vcl.Forms.Unit.Application)).HelpCommand(((ushort) 1), (int)(base.HelpContext));
	}
	
	internal void AddNoItemsEntry()
	{
		if (!this.noItems)
		{
			((this.ListBox1.Items)).Add(this.noIndexFilesText);
			this.noItems = true;
		}
		
	}
	
	internal bool IsDBaseTable()
	{
		// A table counts as dBASE by its TableType or by a .DBF extension compared without regard
		// to case, for example CUSTOMER.dbf.
		return this.Table.TableType == TTableType.ttDBase || Elrevia.Vcl.SysUtils.Unit.CompareText(Elrevia.Vcl.SysUtils.Unit.ExtractFileExt(this.Table.TableName), ".DBF") == 0;
	}
	
	internal void RemoveNoItemsEntry()
	{
		if (this.noItems)
		{
			((this.ListBox1.Items)).Delete(0);
			this.noItems = false;
		}
		
	}
	
	internal void UpdateButtons()
	{
		if (this.IsDBaseTable())
		{
			this.Clear.Enabled = !this.NoItems;
			if (this.NoItems) this.Delete.Enabled = false;
			else
			{
				TListBox ListBox = this.ListBox1;
				// Searches from the last item for any selection; i ends at -1 when nothing is
				// selected, which disables Delete.
				int i = ListBox.Items.Count - 1;
				if (i >= 0)
				{
					do
					{
						if (ListBox.get_Selected(i))
						{
							break;
						}
						i--;
					}
					while (i != -1);
				}
				
				this.Delete.Enabled = i != -1;
			}
			
		}
		
	}
	
	public TIndexFiles(System.ComponentModel.Component AOwner) : base(AOwner)
	{
	}
}}
