/*
 * Action that calls RevertRecord on the target's client dataset, enabled only while that dataset
 * is open and its current record has an update status other than unmodified.
 */
using System;
using System.ComponentModel;
using Elrevia.Vcl;
using Elrevia.Delphi;
using Elrevia.Vcl.DBClient;
using Elrevia.Vcl.DBActns;

namespace Elrevia.Vcl.DBClientActns
{
	public partial class TClientDataSetRevert : Elrevia.Vcl.DBActns.TDataSetAction
	{
		public override void ExecuteTarget(System.Object Target)
		{
			if (GetDataSet(Target) is Elrevia.Vcl.DBClient.TClientDataSet)
				(GetDataSet(Target) as Elrevia.Vcl.DBClient.TClientDataSet).RevertRecord();
		}
		
		public override void UpdateTarget(System.Object Target)
		{
			// Other dataset types and closed datasets disable the action. For example, a current
			// record that was inserted or modified reports a status other than usUnmodified and
			// enables it.
			if (GetDataSet(Target) is Elrevia.Vcl.DBClient.TClientDataSet
                && ((Elrevia.Vcl.Db.TDataSet)((Elrevia.Vcl.DBClient.TClientDataSet)GetDataSet(Target))).Active)
				base.Enabled = ((Elrevia.Vcl.DBClient.TCustomClientDataSet)(GetDataSet(Target) as Elrevia.Vcl.DBClient.TClientDataSet)).UpdateStatus()
                    != Elrevia.Vcl.Db.TUpdateStatus.usUnmodified;
			else
				base.Enabled = false;
		}
		
		/// <summary>
		/// Redeclared with Browsable(true) so the inherited DataSource shows in the property list;
		/// both accessors go straight to the base.
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		public Elrevia.Vcl.Db.TDataSource DataSource
		{
            get { return base.DataSource; }
            set { base.DataSource = value; }
		}

        public TClientDataSetRevert(System.ComponentModel.Component AOwner)
            : base(AOwner)
        {
        }
	}
}
