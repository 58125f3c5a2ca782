/*
 * Design-time dialog that fills a client dataset's Data from another dataset the designer knows
 * about. Edit collects every TDataSet component name the designer reports, through AddDataSetName,
 * and shows the form modally. OkBtnClick then loads the chosen dataset's data, either copied
 * directly from a client dataset or read through a temporary provider, and keeps the form open if
 * loading fails. FDataSet and FDesigner must be set before Edit is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Elrevia.Vcl;
using Elrevia.Delphi;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.StdCtrls;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.DBClient;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.TypInfo;
using Elrevia.Vcl.Provider;

namespace Elrevia.Vcl.Design.CDSEdit
{
	public partial class TClientDataForm : Elrevia.Vcl.Forms.TForm
	{
		public Elrevia.Vcl.StdCtrls.TGroupBox GroupBox1;
		public Elrevia.Vcl.StdCtrls.TListBox DataSetList;
		public Elrevia.Vcl.StdCtrls.TButton OkBtn;
		public Elrevia.Vcl.StdCtrls.TButton CancelBtn;
		public Elrevia.Vcl.StdCtrls.TButton HelpBtn;
        internal Elrevia.Vcl.DBClient.TCustomClientDataSet FDataSet;
        internal Elrevia.Vcl.Design.DesignIntf.IDesigner FDesigner;
		
		public void FormCreate(System.Object Sender)
		{
			this.HelpContext = (Elrevia.Vcl.Classes.THelpContext)(27250);
		}
		
		public void OkBtnClick(System.Object Sender)
		{
			try
			{
				if (DataSetList.ItemIndex >= 0)
				{
					Elrevia.Vcl.Forms.Unit.Screen.Cursor = Elrevia.Vcl.Controls.Unit.crHourGlass;
					try
					{
						Elrevia.Vcl.Db.TDataSet NewData;
						Elrevia.Vcl.StdCtrls.TListBox List = DataSetList;
						// The list text, either a bare name or Owner.Name, is resolved back to the
						// component by the designer.
						NewData = (Elrevia.Vcl.Db.TDataSet)(((Elrevia.Vcl.Design.DesignIntf.IDesigner60)FDesigner).GetComponent(List.Items.get_Strings(List.ItemIndex)));
						if (NewData is Elrevia.Vcl.DBClient.TCustomClientDataSet)
							FDataSet.Data = (NewData as Elrevia.Vcl.DBClient.TCustomClientDataSet).Data;
						else
						{
							Elrevia.Vcl.Provider.TDataSetProvider DP;
							// Any other kind of dataset is read through a provider created without
							// an owner, which is why the finally frees it explicitly.
							DP = new Elrevia.Vcl.Provider.TDataSetProvider((System.ComponentModel.Component)null);
							try
							{
								DP.DataSet = NewData;
								FDataSet.Data = ((Elrevia.Vcl.Provider.TCustomProvider)DP).Data;
							}
							finally
							{
								((Elrevia.Vcl.Provider.TCustomProvider)DP).Free();
							}
						}
					}
					finally
					{
						Elrevia.Vcl.Forms.Unit.Screen.Cursor = Elrevia.Vcl.Controls.Unit.crDefault;
					}
				}
				else
					FDataSet.Data = null;
			}
			catch
			{
				// Resetting ModalResult keeps the modal form open after a failed load, before the
				// exception propagates.
				this.ModalResult = Elrevia.Vcl.Controls.Unit.mrNone;
				throw;
			}
		}
		
		public void HelpBtnClick(System.Object Sender)
		{
			Elrevia.Vcl.Forms.Unit.Application.HelpCommand(1, (int)this.HelpContext);
		}

		/// <summary>
		/// Double click and Enter reuse the OK path, but only while OkBtn is enabled.
		/// </summary>
		public void DataSetListDblClick(System.Object Sender)
		{
			if (OkBtn.Enabled)
				OkBtn.Click();
		}
		
		public void DataSetListKeyPress(System.Object Sender, ref char Key)
		{
			if ((Key == '\r') && OkBtn.Enabled)
				OkBtn.Click();
		}
		
		internal void AddDataSetName(System.String S)
		{
			Elrevia.Vcl.Db.TDataSet DS;
			DS = ((Elrevia.Vcl.Design.DesignIntf.IDesigner60)FDesigner).GetComponent(S) as Elrevia.Vcl.Db.TDataSet;
			// Datasets with a different owner are listed as OwnerName.DatasetName, for example
			// Form2.Orders. Datasets sharing the target's owner are listed by bare name, and the
			// target itself is skipped by a case-insensitive name comparison.
			if(!System.Object.Equals(Elrevia.Vcl.Classes.TComponentHelper.get_Owner(DS), Elrevia.Vcl.Classes.TComponentHelper.get_Owner(FDataSet)))
				DataSetList.Items.Add(Elrevia.Vcl.Classes.TComponentHelper.get_Name(Elrevia.Vcl.Classes.TComponentHelper.get_Owner(DS)) + "." + DS.Name);
			else
			{
				if (Elrevia.Vcl.SysUtils.Unit.AnsiCompareText(DS.Name, ((Elrevia.Vcl.Db.TDataSet)FDataSet).Name) != 0)
					DataSetList.Items.Add(DS.Name);
			}
		}
		
		internal System.Boolean Edit()
		{
			((Elrevia.Vcl.StdCtrls.TCustomListBox)DataSetList).Clear();
			((Elrevia.Vcl.Design.DesignIntf.IDesigner60)FDesigner).GetComponentNames(Elrevia.Vcl.TypInfo.Unit.GetTypeData(typeof(Elrevia.Vcl.Db.TDataSet)), new Elrevia.Vcl.Classes.TGetStrProc(this.AddDataSetName));
			// The list and OK are enabled here only when at least one candidate was found, with
			// the first entry preselected; otherwise focus goes to Cancel.
			if(DataSetList.Items.Count > 0)
			{
				DataSetList.Enabled = true;
				DataSetList.ItemIndex = 0;
				OkBtn.Enabled = true;
				this.ActiveControl = DataSetList;
			}
			else
				this.ActiveControl = CancelBtn;
			return this.ShowModal() == Elrevia.Vcl.Controls.Unit.mrOk;
		}

        public TClientDataForm(System.ComponentModel.Component AOwner)
            : base(AOwner)
        {
        }

        public TClientDataForm(System.ComponentModel.Component AOwner, int Dummy = 0, Elrevia.Vcl.Forms.__n5282dcb73b7e25acd120ba7d Marker = 0)
            : base(AOwner, Dummy, Marker)
        {
        }
    }
}
