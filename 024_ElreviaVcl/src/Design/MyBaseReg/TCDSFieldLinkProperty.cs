/*
 * Field-link property editor for client datasets. The four overrides read and write
 * IndexFieldNames and MasterFields, and Edit makes sure the dataset has fields while the inherited
 * link editor runs.
 */
using System;
using Elrevia.Vcl;
using Elrevia.Delphi;
using Elrevia.Vcl.Design.FldLinks;
using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.DBClient;
using Elrevia.Vcl.Db;

namespace Elrevia.Vcl.Design.MyBaseReg
{
	public partial class TCDSFieldLinkProperty : Elrevia.Vcl.Design.FldLinks.TFieldLinkProperty
	{
        internal Elrevia.Vcl.DBClient.TCustomClientDataSet FClientDataSet;
		
		protected internal override string GetIndexFieldNames()
		{
			return FClientDataSet.IndexFieldNames;
		}
		
		protected internal override string GetMasterFields()
		{
			return FClientDataSet.MasterFields;
		}
		
		protected internal override void SetIndexFieldNames(string Value)
		{
			FClientDataSet.IndexFieldNames = Value;
		}
		
		protected internal override void SetMasterFields(string Value)
		{
			FClientDataSet.MasterFields = Value;
		}
		
		public override void Edit()
		{
			this.FClientDataSet = base.DataSet as Elrevia.Vcl.DBClient.TCustomClientDataSet;
			System.Int32 SavedPacketRecords = 0;
			System.Boolean OpenedCDS = false;
			SavedPacketRecords = this.FClientDataSet.PacketRecords;
			// A dataset with no fields is treated as closed and is opened only for this edit, with
			// PacketRecords lowered to 0 for the open.
			OpenedCDS = ((Elrevia.Vcl.Db.TDataSet)FClientDataSet).FieldCount == 0;
			try
			{
				if(OpenedCDS)
				{
					this.FClientDataSet.PacketRecords = 0;
					((Elrevia.Vcl.Db.TDataSet)FClientDataSet).Open();
				}
				base.Edit();
			}
			finally
			{
				// Only a dataset opened here is closed again and has its saved PacketRecords
				// restored, and this happens even if the base editor throws.
				if(OpenedCDS)
				{
					((Elrevia.Vcl.Db.TDataSet)FClientDataSet).Close();
					this.FClientDataSet.PacketRecords = SavedPacketRecords;
				}
			}
		}

        public TCDSFieldLinkProperty(Elrevia.Vcl.Design.DesignIntf.IDesigner ADesigner, System.Int32 APropCount)
            : base(ADesigner,APropCount)
        {
        }
	}
}
