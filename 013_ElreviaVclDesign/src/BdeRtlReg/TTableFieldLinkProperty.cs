/*
 * Property editor that edits a TTable's master-detail field links through the base
 * TFieldLinkProperty editor. Edit builds a temporary TTable that copies the session, database,
 * table name, index and master fields, then opens it. The overridden Get and Set methods route the
 * base editor's reads and writes to that copy. Master fields and the index are copied back to the
 * real table only if the base reports Changed, and the copy is freed in every case.
 */
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.BDEConst;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Design.DesignEditors;
using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBTables;
using Elrevia.Vcl.Design.DsnDBCst;
using Elrevia.Vcl.Design.FldLinks;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.Design.BdeRtlReg {
public partial class TTableFieldLinkProperty : TFieldLinkProperty
{
	/// <summary>
	/// Assigned at the start of Edit; every override below reads it, so they rely on Edit having
	/// run.
	/// </summary>
	internal TTable table;
	
	protected internal override void GetFieldNamesForIndex(TStrings List)
	{
		// Adds table[i].FieldName for each i below IndexFieldCount, in that order.
		int Count = this.table.IndexFieldCount;
		for (int i = 0; i < Count; i++)
		{
			List.Add(this.table[i].FieldName);
		}
		
	}
	
	protected internal override bool GetIndexBased()
	{
		// The link counts as index based when the table's provider support reports that it is not
		// SQL based.
		return !((Elrevia.Vcl.Db.IProviderSupport)(this.table)).PSIsSQLBased();
	}
	
	protected internal override TIndexDefs GetIndexDefs()
	{
		return this.table.IndexDefs;
	}
	
	protected internal override string GetIndexFieldNames()
	{
		return this.table.IndexFieldNames;
	}
	
	protected internal override string GetIndexName()
	{
		return this.table.IndexName;
	}
	
	protected internal override string GetMasterFields()
	{
		return this.table.MasterFields;
	}
	
	protected internal override void SetIndexFieldNames(string Value)
	{
		this.table.IndexFieldNames = Value;
	}
	
	protected internal override void SetIndexName(string Value)
	{
		// When Value equals the resource text fetched for SPrimary, IndexName is set to empty
		// instead of to that text.
		if (Value == Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.Design.DsnDBCst.Unit), "Elrevia.Vcl.Design.DsnDBCst:SPrimary"))
			this.table.IndexName = "";
		else
			this.table.IndexName = Value;
	}
	
	protected internal override void SetMasterFields(string Value)
	{
		this.table.MasterFields = Value;
	}
	
	[Browsable(false)]
	public bool IndexBased
	{
		get
		{
			return this.GetIndexBased();
		}
	}
	
	[Browsable(false)]
	public TIndexDefs IndexDefs
	{
		get
		{
			return this.GetIndexDefs();
		}
	}
	
	[Browsable(false)]
	public string IndexFieldNames
	{
		get
		{
			return this.GetIndexFieldNames();
		}
		[param: In]
		set
		{
			this.SetIndexFieldNames(value);
		}
	}
	
	[Browsable(false)]
	public string IndexName
	{
		get
		{
			return this.GetIndexName();
		}
		[param: In]
		set
		{
			this.SetIndexName(value);
		}
	}
	
	[Browsable(false)]
	public string MasterFields
	{
		get
		{
			return this.GetMasterFields();
		}
		[param: In]
		set
		{
			this.SetMasterFields(value);
		}
	}
	
	public override void Edit()
	{
		TTable Table = (TTable) base.DataSet;
		this.table = new TTable((System.ComponentModel.Component)null);
		try
		{
			((TDBDataSet) this.table).SessionName = ((TDBDataSet) Table).SessionName;
			((TDBDataSet) this.table).DatabaseName = ((TDBDataSet) Table).DatabaseName;
			this.table.TableName = Table.TableName;
			// IndexFieldNames takes precedence: IndexName is copied only when no field names are
			// set, and the same rule applies when writing back.
			if (Table.IndexFieldNames != null && Table.IndexFieldNames.Length != 0)
				this.table.IndexFieldNames = Table.IndexFieldNames;
			else
				this.table.IndexName = Table.IndexName;
			this.table.MasterFields = Table.MasterFields;
			// The copy is opened before base.Edit runs, so the editor reads index and field
			// information from an open dataset.
			this.table.Open();
			base.Edit();
			if (base.Changed)
			{
				Table.MasterFields = this.table.MasterFields;
				if (this.table.IndexFieldNames != null && this.table.IndexFieldNames.Length != 0)
					Table.IndexFieldNames = this.table.IndexFieldNames;
				else
					Table.IndexName = this.table.IndexName;
			}
			
		}
		finally
		{
			this.table.Free();
		}
		
	}
	
	public TTableFieldLinkProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
	{
	}
}}
