/*
 * Binds record-navigation and editing commands to a TDataSource. TDataSetAction holds the optional
 * DataSource link and decides which targets an action accepts, and ten subclasses each wrap one
 * TDataSet call. In every subclass, ExecuteTarget gets the dataset through GetDataSet and calls
 * one method (First, Prior, Next, Last, Insert, Delete, Edit, Post, Cancel or Refresh).
 * UpdateTarget sets Enabled from Active combined with Bof, Eof, CanModify or State. Neither method
 * checks its input, so both rely on HandlesTarget having accepted a TDataSource with a non-null
 * DataSet. FreeNotification in SetDataSource and the opRemove branch of Notification keep the link
 * from pointing at a destroyed source.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Elrevia.Delphi.System;
using Elrevia.Delphi;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.ActnList;


namespace Elrevia.Vcl.DBActns
{
    public partial class TDataSetAction : TAction
    {
        /// <summary>
        /// Backing store for DataSource. Null means the action is unbound, and HandlesTarget then
        /// accepts any TDataSource whose DataSet is set.
        /// </summary>
        internal TDataSource FDataSource;

        /// <summary>
        /// Assigning the source that is already held does nothing. Registering FreeNotification on
        /// a new source lets Notification clear the reference when that source is destroyed, and
        /// assigning null simply unbinds.
        /// </summary>
        internal void SetDataSource(TDataSource Value)
        {
            if (!Equals(Value, this.FDataSource))
            {
                this.FDataSource = Value;
                if (Value != null)
                {
                    Value.FreeNotification(this);
                }
            }
        }

        /// <summary>
        /// Casts Target to TDataSource with no type check, so a target of any other type throws
        /// InvalidCastException. Every subclass reaches its dataset through this virtual, so an
        /// override changes how targets map to datasets for all of them.
        /// </summary>
        protected internal virtual TDataSet GetDataSet(object Target)
        {
            return ((TDataSource)Target).DataSet;
        }

        /// <summary>
        /// When the bound source is being removed, the DataSource setter clears FDataSource, so
        /// later HandlesTarget and GetDataSet calls no longer reach the freed component.
        /// </summary>
        protected internal override void Notification(Component AComponent, TOperation Operation)
        {
            base.Notification(AComponent, Operation);
            if (Operation == TOperation.opRemove && Equals(AComponent, this.DataSource))
            {
                this.DataSource = null;
            }
        }

        /// <summary>
        /// Accepts a target in two cases. A bound action accepts only its own DataSource, and only
        /// while it has a DataSet. An unbound action accepts any TDataSource with a DataSet. For
        /// example, an action bound to source A returns false for source B even when B has a
        /// dataset, while an unbound action returns true for B. The subclasses' UpdateTarget and
        /// ExecuteTarget dereference GetDataSet with no null check, so they rely on this test.
        /// </summary>
        public override bool HandlesTarget(object Target)
        {
            int Handled;
            if ((this.DataSource != null && Equals(Target, this.DataSource) && this.DataSource.DataSet != null) || 
                (this.DataSource == null && (Target is TDataSource) && (Target as TDataSource).DataSet != null))
            {
                Handled = 1;
            }
            else
            {
                Handled = 0;
            }
            return Handled != 0;
        }

        /// <summary>
        /// Hidden from the designer at this level. Each subclass redeclares DataSource with
        /// Browsable(true) and forwards to this property, so every assignment still goes through
        /// SetDataSource.
        /// </summary>
        [Browsable(false)]
        public TDataSource DataSource
        {
            get
            {
                return this.FDataSource;
            }
            set
            {
                this.SetDataSource(value);
            }
        }

        /// <summary>
        /// Forces the class constructor of Unit to run before this type is first used, and each
        /// subclass repeats the same call.
        /// </summary>
        static TDataSetAction() 
        { 
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public TDataSetAction(Component AOwner)
            : base(AOwner)
        {
        }
    }
    public partial class TDataSetFirst : TDataSetAction
    {
        public override void ExecuteTarget(object Target)
        {
            GetDataSet(Target).First();
        }

        /// <summary>
        /// Enabled only on an open dataset that is not at Bof. TDataSetPrior uses the identical
        /// test, so both are disabled together at the first record.
        /// </summary>
        public override void UpdateTarget(object Target)
        {
            TDataSet DataSet = GetDataSet(Target);
            int IsEnabled;
            if (DataSet.Active && !DataSet.Bof)
            {
                IsEnabled = 1;
            }
            else
            {
                IsEnabled = 0;
            }
            Enabled = IsEnabled != 0;
        }

        /// <summary>
        /// Redeclares the base property with Browsable(true) so it appears in the designer, and its
        /// getter and setter go straight to TDataSetAction.DataSource.
        /// </summary>
        [Browsable(true)]
        public TDataSource DataSource
        {
            get
            {
                return base.DataSource;
            }
            set
            {
                base.DataSource = value;
            }
        }

        static TDataSetFirst()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public TDataSetFirst(Component AOwner)
            : base(AOwner)
        {
        }

    }

    public partial class TDataSetPrior : TDataSetAction
    {
        public override void ExecuteTarget(object Target)
        {
            GetDataSet(Target).Prior();
        }

        public override void UpdateTarget(object Target)
        {
            TDataSet DataSet = GetDataSet(Target);
            int IsEnabled;
            if (DataSet.Active && !DataSet.Bof)
            {
                IsEnabled = 1;
            }
            else
            {
                IsEnabled = 0;
            }
            Enabled = IsEnabled != 0;
        }

        [Browsable(true)]
        public TDataSource DataSource
        {
            get
            {
                return base.DataSource;
            }
            set
            {
                base.DataSource = value;
            }
        }

        static TDataSetPrior()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public TDataSetPrior(Component AOwner)
            : base(AOwner)
        {
        }

    }

    public partial class TDataSetNext : TDataSetAction
    {
        public override void ExecuteTarget(object Target)
        {
            GetDataSet(Target).Next();
        }

        /// <summary>
        /// Mirrors the First/Prior rule with Eof: enabled while the dataset is open and not at Eof.
        /// TDataSetLast uses the same test, so both are disabled together at the end.
        /// </summary>
        public override void UpdateTarget(object Target)
        {
            TDataSet DataSet = GetDataSet(Target);
            int IsEnabled;
            if (DataSet.Active && !DataSet.Eof)
            {
                IsEnabled = 1;
            }
            else
            {
                IsEnabled = 0;
            }
            Enabled = IsEnabled != 0;
        }

        [Browsable(true)]
        public TDataSource DataSource
        {
            get
            {
                return base.DataSource;
            }
            set
            {
                base.DataSource = value;
            }
        }

        static TDataSetNext()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public TDataSetNext(Component AOwner)
            : base(AOwner)
        {
        }

    }

    public partial class TDataSetLast : TDataSetAction
    {
        public override void ExecuteTarget(object Target)
        {
            GetDataSet(Target).Last();
        }

        public override void UpdateTarget(object Target)
        {
            TDataSet DataSet = GetDataSet(Target);
            int IsEnabled;
            if (DataSet.Active && !DataSet.Eof)
            {
                IsEnabled = 1;
            }
            else
            {
                IsEnabled = 0;
            }
            Enabled = IsEnabled != 0;
        }

        [Browsable(true)]
        public TDataSource DataSource
        {
            get
            {
                return base.DataSource;
            }
            set
            {
                base.DataSource = value;
            }
        }

        static TDataSetLast()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public TDataSetLast(Component AOwner)
            : base(AOwner)
        {
        }

    }

    public partial class TDataSetInsert : TDataSetAction
    {
        public override void ExecuteTarget(object Target)
        {
            GetDataSet(Target).Insert();
        }

        /// <summary>
        /// Needs only an open, modifiable dataset. The cursor position and the dataset State are
        /// not checked.
        /// </summary>
        public override void UpdateTarget(object Target)
        {
            TDataSet DataSet = GetDataSet(Target);
            int IsEnabled;
            if (DataSet.Active && DataSet.CanModify)
            {
                IsEnabled = 1;
            }
            else
            {
                IsEnabled = 0;
            }
            Enabled = IsEnabled != 0;
        }

        [Browsable(true)]
        public TDataSource DataSource
        {
            get
            {
                return base.DataSource;
            }
            set
            {
                base.DataSource = value;
            }
        }

        static TDataSetInsert()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public TDataSetInsert(Component AOwner)
            : base(AOwner)
        {
        }

    }

    public partial class TDataSetDelete : TDataSetAction
    {
        /// <summary>
        /// Deletes the current record at once, and no confirmation is asked at this point.
        /// </summary>
        public override void ExecuteTarget(object Target)
        {
            GetDataSet(Target).Delete();
        }

        /// <summary>
        /// The !(Bof &amp;&amp; Eof) term disables deletion when both flags are set, as on an empty
        /// dataset. For example, Active=true, CanModify=true, Bof=true and Eof=true gives false.
        /// With only Bof true, on the first record of a non-empty set, the action stays enabled.
        /// </summary>
        public override void UpdateTarget(object Target)
        {
            TDataSet DataSet = GetDataSet(Target);
            int IsEnabled;
            if (DataSet.Active && DataSet.CanModify && !(DataSet.Bof && DataSet.Eof))
            {
                IsEnabled = 1;
            }
            else
            {
                IsEnabled = 0;
            }
            Enabled = IsEnabled != 0;
        }

        [Browsable(true)]
        public TDataSource DataSource
        {
            get
            {
                return base.DataSource;
            }
            set
            {
                base.DataSource = value;
            }
        }

        static TDataSetDelete()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public TDataSetDelete(Component AOwner)
            : base(AOwner)
        {
        }

    }
    public partial class TDataSetEdit : TDataSetAction
    {
        public override void ExecuteTarget(object Target)
        {
            GetDataSet(Target).Edit();
        }

        /// <summary>
        /// Enabled on an open, modifiable dataset that is not already in dsEdit, dsInsert or
        /// dsSetKey. This makes it the complement of TDataSetPost and TDataSetCancel: in dsBrowse
        /// Edit is enabled while Post and Cancel are disabled, and once the state becomes dsEdit
        /// the three flip.
        /// </summary>
        public override void UpdateTarget(object Target)
        {
            TDataSet DataSet = GetDataSet(Target);
            if (DataSet.Active && DataSet.CanModify && 
                DataSet.State != TDataSetState.dsEdit && DataSet.State != TDataSetState.dsInsert && DataSet.State != TDataSetState.dsSetKey)
            {
                Enabled = true;
            }
            else
            {
                Enabled = false;
            }
        }

        [Browsable(true)]
        public TDataSource DataSource
        {
            get
            {
                return base.DataSource;
            }
            set
            {
                base.DataSource = value;
            }
        }

        static TDataSetEdit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public TDataSetEdit(Component AOwner)
            : base(AOwner)
        {
        }

    }

    public partial class TDataSetPost : TDataSetAction
    {
        public override void ExecuteTarget(object Target)
        {
            GetDataSet(Target).Post();
        }

        /// <summary>
        /// Enabled only while a change is pending, meaning State is dsEdit, dsInsert or dsSetKey on
        /// an open, modifiable dataset. TDataSetCancel applies the identical condition.
        /// </summary>
        public override void UpdateTarget(object Target)
        {
            TDataSet DataSet = GetDataSet(Target);
            if (DataSet.Active && DataSet.CanModify && 
                (DataSet.State == TDataSetState.dsEdit || DataSet.State == TDataSetState.dsInsert || DataSet.State == TDataSetState.dsSetKey))
            {
                Enabled = true;
            }
            else
            {
                Enabled = false;
            }
        }

        [Browsable(true)]
        public TDataSource DataSource
        {
            get
            {
                return base.DataSource;
            }
            set
            {
                base.DataSource = value;
            }
        }

        static TDataSetPost()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public TDataSetPost(Component AOwner)
            : base(AOwner)
        {
        }

    }

    public partial class TDataSetCancel : TDataSetAction
    {
        /// <summary>
        /// Discards the pending change. UpdateTarget keeps this action disabled in every state
        /// other than dsEdit, dsInsert and dsSetKey.
        /// </summary>
        public override void ExecuteTarget(object Target)
        {
            GetDataSet(Target).Cancel();
        }

        public override void UpdateTarget(object Target)
        {
            TDataSet DataSet = GetDataSet(Target);
            if ((DataSet.Active && DataSet.CanModify) &&
                (DataSet.State == TDataSetState.dsEdit || DataSet.State == TDataSetState.dsInsert || DataSet.State == TDataSetState.dsSetKey))
            {
                Enabled = true;
            }
            else
            {
                Enabled = false;
            }
        }

        [Browsable(true)]
        public TDataSource DataSource
        {
            get
            {
                return base.DataSource;
            }
            set
            {
                base.DataSource = value;
            }
        }

        static TDataSetCancel()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public TDataSetCancel(Component AOwner)
            : base(AOwner)
        {
        }

    }
    public partial class TDataSetRefresh : TDataSetAction
    {
        public override void ExecuteTarget(object Target)
        {
            GetDataSet(Target).Refresh();
        }

        /// <summary>
        /// Uses the same Active &amp;&amp; CanModify test as TDataSetInsert, so a read-only dataset
        /// also disables Refresh.
        /// </summary>
        public override void UpdateTarget(object Target)
        {
            TDataSet DataSet = GetDataSet(Target);
            int IsEnabled;
            if (DataSet.Active && DataSet.CanModify)
            {
                IsEnabled = 1;
            }
            else
            {
                IsEnabled = 0;
            }
            Enabled = IsEnabled != 0;
        }

        [Browsable(true)]
        public TDataSource DataSource
        {
            get
            {
                return base.DataSource;
            }
            set
            {
                base.DataSource = value;
            }
        }

        static TDataSetRefresh()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public TDataSetRefresh(Component AOwner)
            : base(AOwner)
        {
        }

    }
}
