/*
 * Connects a client-dataset apply action to reconcile-error handling. While DisplayErrorDlg is on,
 * the apply action owns a TReconcileActionLink. ExecuteTarget attaches that link to the target
 * data source around ApplyUpdates, so each deReconcileError data event the link receives is passed
 * to DoReconcileError, which stores the action returned by HandleReconcileError in the event's
 * info. The link is detached after the apply, whether it succeeds or throws. It is freed when the
 * flag is turned off or the action is destroyed.
 */
using System;
using System.ComponentModel;
using Elrevia.Vcl;
using Elrevia.Delphi;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBClient;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.recerror;

namespace Elrevia.Vcl.DBClientActns
{
	public partial class TReconcileActionLink : Elrevia.Vcl.Db.TDataLink
	{
        /// <summary>
        /// Back reference to the owning apply action; while it is null, this link ignores reconcile
        /// errors.
        /// </summary>
        internal TClientDataSetApply FApplyAction;

        protected internal override void DataEvent(Elrevia.Vcl.Db.TDataEvent Event, System.Object Info)
		{
			base.DataEvent(Event, Info);
			// The base handling runs first. Info is cast with as, so info of any other type
			// reaches DoReconcileError as null.
			if(Event == Elrevia.Vcl.Db.TDataEvent.deReconcileError && this.FApplyAction != null)
				this.FApplyAction.DoReconcileError(Info as Elrevia.Vcl.DBClient.TReconcileInfo);
		}
		
		[System.ComponentModel.Browsable(false)]
		public TClientDataSetApply ApplyAction
		{
            get { return this.FApplyAction; }
            set { this.FApplyAction = value; }
		}

        public TReconcileActionLink()
        {
        }
	}
	public partial class TClientDataSetApply : Elrevia.Vcl.DBActns.TDataSetAction
	{
        internal TReconcileActionLink FReconcileLink;

        internal System.Int32 FMaxErrors;

        internal System.Boolean FDisplayErrorDlg;
		
		internal void SetDisplayErrorDlg(System.Boolean Value)
		{
			// Does nothing when the value is unchanged, so setting true twice keeps the existing
			// link instead of building a second one.
			if(this.FDisplayErrorDlg != Value)
			{
				this.FDisplayErrorDlg = Value;
				if(this.FDisplayErrorDlg)
				{
					this.FReconcileLink = new TReconcileActionLink();
					this.FReconcileLink.ApplyAction = this;
				}
				else
				{
					// FreeAndNil takes an object by reference, so the field is copied into a
					// local, freed there, and the nulled local is cast back into the field.
					System.Object Link = this.FReconcileLink;
					Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref Link);
					this.FReconcileLink = Link as TReconcileActionLink;
				}
			}
		}
		
		protected internal void DoReconcileError(Elrevia.Vcl.DBClient.TReconcileInfo ReconcileInfo)
		{
			// The action that HandleReconcileError returns for this dataset, update kind and error
			// is handed back through ActionRef.
			ReconcileInfo.ActionRef = Elrevia.Vcl.recerror.Unit.HandleReconcileError(ReconcileInfo.DataSet, ReconcileInfo.UpdateKind, ReconcileInfo.ReconcileError);
		}

        public TClientDataSetApply(System.ComponentModel.Component Owner)
            : base(Owner)
        {
            FMaxErrors = 0;
        }

        public override void Destroy()
        {
            // Disposed_ makes a second Destroy call do nothing; the link is freed before the base
            // teardown runs.
            if (!Disposed_)
            {
                System.Object Link = FReconcileLink;
                Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref Link);
                FReconcileLink = Link as TReconcileActionLink;
                base.Destroy();
                Disposed_ = true;
            }
        }

        public override void ExecuteTarget(System.Object Target)
        {
            Elrevia.Vcl.Db.TDataSet DataSet_ = GetDataSet(Target);
            if (DataSet_ is Elrevia.Vcl.DBClient.TClientDataSet)
                if (FDisplayErrorDlg)
                {
                    // Target must be a TDataSource here. The link is attached to it only for the
                    // duration of ApplyUpdates, and the finally detaches it even when ApplyUpdates
                    // throws.
                    try
                    {
                        FReconcileLink.DataSource = (Elrevia.Vcl.Db.TDataSource)Target;
                        (DataSet_ as Elrevia.Vcl.DBClient.TClientDataSet).ApplyUpdates(FMaxErrors);
                    }
                    finally
                    {
                        FReconcileLink.DataSource = null;
                    }
                }
                else
                    (DataSet_ as Elrevia.Vcl.DBClient.TClientDataSet).ApplyUpdates(FMaxErrors);
        }

        public override void UpdateTarget(System.Object Target)
        {
            Elrevia.Vcl.Db.TDataSet DataSet_ = GetDataSet(Target);
            if (DataSet_ is Elrevia.Vcl.DBClient.TClientDataSet)
            {
                Elrevia.Vcl.DBClient.TClientDataSet Cds = ((Elrevia.Vcl.DBClient.TClientDataSet)(DataSet_));
                // Enabled only when the client dataset is open, can be modified and has at least
                // one pending change; for example, an open dataset with ChangeCount 0 stays
                // disabled.
                base.Enabled = (DataSet_ as Elrevia.Vcl.DBClient.TClientDataSet).Active
                    && ((Elrevia.Vcl.Db.TDataSet)Cds).CanModify
                    && ((Elrevia.Vcl.DBClient.TCustomClientDataSet)Cds).ChangeCount > 0;
            }
            else
                base.Enabled = false;
        }

        [System.ComponentModel.Browsable(true)]
        public Elrevia.Vcl.Db.TDataSource DataSource
        {
            get { return base.DataSource; }
            set { base.DataSource = value; }
        }

        /// <summary>
        /// Passed unchanged to ApplyUpdates; it starts at 0 from the constructor, matching the
        /// DefaultValue attribute.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(0)]
        public System.Int32 MaxErrors { get { return this.FMaxErrors; } set { this.FMaxErrors = value; } }

        [System.ComponentModel.Browsable(true)]
        public System.Boolean DisplayErrorDlg
        {
            get { return this.FDisplayErrorDlg; }
            set { this.SetDisplayErrorDlg(value); }
        }
	}
}
