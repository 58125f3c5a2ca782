/*
 * Action that undoes the last logged change of the target's client dataset, passing the
 * FollowChange flag to UndoLastChange, and is enabled whenever the change log holds at least one
 * entry.
 */
using System;
using System.ComponentModel;
using Elrevia.Vcl;
using Elrevia.Delphi;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBClient;
using Elrevia.Vcl.DBActns;

namespace Elrevia.Vcl.DBClientActns
{
	public partial class TClientDataSetUndo : Elrevia.Vcl.DBActns.TDataSetAction
	{
        /// <summary>
        /// Backing store for FollowChange, read on every ExecuteTarget; as a plain field it starts
        /// false.
        /// </summary>
        internal System.Boolean FFollowChange;

        public override void ExecuteTarget(System.Object Target)
		{
			if (GetDataSet(Target) is Elrevia.Vcl.DBClient.TClientDataSet)
				(GetDataSet(Target) as Elrevia.Vcl.DBClient.TClientDataSet).UndoLastChange(this.FFollowChange);
		}
		
		public override void UpdateTarget(System.Object Target)
		{
			// Unlike the revert action, this does not test Active: a ChangeCount above zero is
			// enough to enable it, and any other dataset type disables it.
			if (GetDataSet(Target) is Elrevia.Vcl.DBClient.TClientDataSet)
				base.Enabled = (GetDataSet(Target) as Elrevia.Vcl.DBClient.TClientDataSet).ChangeCount > 0;
			else
				base.Enabled = false;
		}

        [System.ComponentModel.Browsable(true)]
        public Elrevia.Vcl.Db.TDataSource DataSource
        {
            get { return base.DataSource; }
            set { base.DataSource = value; }
        }

        [System.ComponentModel.Browsable(true)]
        public System.Boolean FollowChange { get { return this.FFollowChange; } set { this.FFollowChange = value; } }

        public TClientDataSetUndo(System.ComponentModel.Component AOwner)
            : base(AOwner)
        {
        }
	}
}
