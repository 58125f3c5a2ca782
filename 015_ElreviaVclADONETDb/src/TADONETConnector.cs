/*
 * Re-exposes members of TCustomADONETConnector with Browsable and DefaultValue attributes, and
 * each one forwards straight to the base member. Properties such as Active, Filter and
 * MasterSource read and write base state, so the hiding members add attributes but no state of
 * their own. The dataset event handlers are reached through accessors marked Synchronized, which
 * lock on this instance while a handler is read, replaced, added or removed. A static constructor
 * runs the type initializer of ADONETDb.Unit before this class is first used, and the instance
 * constructor only hands the owner to the base.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Elrevia.Vcl.Db;

namespace Elrevia.Vcl.ADONETDb
{
    public partial class TADONETConnector : TCustomADONETConnector
    {
        /// <summary>
        /// DefaultValue only tells designers and serializers what counts as the default. It never
        /// assigns the value, so the real starting state of Active is whatever the base sets.
        /// </summary>
        [DefaultValue((short)0)]
        [Browsable(true)]
        public  new bool Active
        {
            get{ return base.Active; }
            set{ base.Active = value; }
        }

        /// <summary>
        /// Like Active, the attribute is designer metadata. Reads and writes go to
        /// base.AutoCalcFields unchanged.
        /// </summary>
        [DefaultValue((short)(-1))]
        [Browsable(true)]
        public  new bool AutoCalcFields
        {
            get{ return base.AutoCalcFields; }
            set{ base.AutoCalcFields = value; }
        }

        /// <summary>
        /// Filter carries no DefaultValue attribute, unlike Active, AutoCalcFields and Filtered.
        /// Any string, null included, is passed on to the base setter as given.
        /// </summary>
        [Browsable(true)]
        public  new string Filter
        {
            get{ return base.Filter; }
            set{ base.Filter = value; }
        }

        /// <summary>
        /// Because this property hides the base member with new, a caller holding a base-typed
        /// reference reaches base.Filtered directly. Both paths end in the same state, and only the
        /// attributes differ.
        /// </summary>
        [Browsable(true)]
        [DefaultValue((short)0)]
        public  new bool Filtered
        {
            get{ return base.Filtered; }
            set{ base.Filtered = value; }
        }

        /// <summary>
        /// The FieldDefs collection object belongs to the base. The getter returns whatever the
        /// base holds, and the setter hands the new value to the base.
        /// </summary>
        public  new TFieldDefs FieldDefs
        {
            get{ return base.FieldDefs; }
            set{ base.FieldDefs = value; }
        }

        /// <summary>
        /// Returns the base result unchanged, so any change to how FieldDefs is judged must be made
        /// in the base.
        /// </summary>
        public new bool stored_FieldDefs()
        {
            return base.stored_FieldDefs();
        }

        [Browsable(true)]
        public  new string IndexFieldNames
        {
            get{ return base.IndexFieldNames; }
            set{ base.IndexFieldNames = value; }
        }

        [Browsable(true)]
        public  new string MasterFields
        {
            get{ return base.MasterFields; }
            set{ base.MasterFields = value; }
        }

        /// <summary>
        /// The value comes from GetDataSource and is cast to TDataSource. The cast passes null
        /// through, but it throws InvalidCastException if the base holds some other object type.
        /// The setter passes its argument to SetDataSource.
        /// </summary>
        [Browsable(true)]
        public TDataSource MasterSource
        {
            get{ return (TDataSource)GetDataSource(); }
            set{ SetDataSource(value); }
        }

        public  new TDataSetNotifyEvent BeforeOpen
        {
            // Synchronized on an instance accessor takes a lock on this object for the whole call.
            // All such accessors on one connector are therefore serialized against each other and
            // against any other code that locks the same instance.
            [MethodImpl(MethodImplOptions.Synchronized)]
            get{ return base.get_BeforeOpen(); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set{ base.set_BeforeOpen(value); }
        }

        public  new TDataSetNotifyEvent AfterOpen
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get{ return base.get_AfterOpen(); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set{ base.set_AfterOpen(value); }
        }

        public  new TDataSetNotifyEvent BeforeClose
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get{ return base.get_BeforeClose(); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set{ base.set_BeforeClose(value); }
        }

        public  new TDataSetNotifyEvent AfterClose
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get{ return base.get_AfterClose(); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set{ base.set_AfterClose(value); }
        }

        public  new TDataSetNotifyEvent BeforeInsert
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get{ return base.get_BeforeInsert(); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set{ base.set_BeforeInsert(value); }
        }

        public  new TDataSetNotifyEvent AfterInsert
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get{ return base.get_AfterInsert(); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set{ base.set_AfterInsert(value); }
        }

        public  new TDataSetNotifyEvent BeforeEdit
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get{ return base.get_BeforeEdit(); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set{ base.set_BeforeEdit(value); }
        }

        public  new TDataSetNotifyEvent AfterEdit
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get{ return base.get_AfterEdit(); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set{ base.set_AfterEdit(value); }
        }

        /// <summary>
        /// The same forwarding and locking pattern repeats for each notify event down to
        /// OnNewRecord. Only the handler type changes, to TDataSetErrorEvent or TFilterRecordEvent,
        /// for the error and filter events.
        /// </summary>
        public new TDataSetNotifyEvent BeforePost
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get{ return base.get_BeforePost(); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set{ base.set_BeforePost(value); }
        }

        public  new TDataSetNotifyEvent AfterPost
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get{ return base.get_AfterPost(); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set{ base.set_AfterPost(value); }
        }

        public  new TDataSetNotifyEvent BeforeCancel
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get{ return base.get_BeforeCancel(); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set{ base.set_BeforeCancel(value); }
        }

        public  new TDataSetNotifyEvent AfterCancel
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get{ return base.get_AfterCancel(); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set{ base.set_AfterCancel(value); }
        }

        public  new TDataSetNotifyEvent BeforeDelete
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get{ return base.get_BeforeDelete(); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set{ base.set_BeforeDelete(value); }
        }

        public  new TDataSetNotifyEvent AfterDelete
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get{ return base.get_AfterDelete(); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set{ base.set_AfterDelete(value); }
        }

        public  new TDataSetNotifyEvent BeforeScroll
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get{ return base.get_BeforeScroll(); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set{ base.set_BeforeScroll(value); }
        }

        public  new TDataSetNotifyEvent AfterScroll
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get{ return base.get_AfterScroll(); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set{ base.set_AfterScroll(value); }
        }

        public  new TDataSetNotifyEvent BeforeRefresh
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get{ return base.get_BeforeRefresh(); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set{ base.set_BeforeRefresh(value); }
        }

        public  new TDataSetNotifyEvent AfterRefresh
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get{ return base.get_AfterRefresh(); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set{ base.set_AfterRefresh(value); }
        }

        public new TDataSetNotifyEvent OnCalcFields
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get{ return base.get_OnCalcFields(); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set{ base.set_OnCalcFields(value); }
        }

        public new TDataSetErrorEvent OnDeleteError
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get{ return base.get_OnDeleteError(); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set{ base.set_OnDeleteError(value); }
        }

        public new TDataSetErrorEvent OnEditError
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get{ return base.get_OnEditError(); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set{ base.set_OnEditError(value); }
        }

        public  new TFilterRecordEvent OnFilterRecord
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get{ return base.get_OnFilterRecord(); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set{ base.set_OnFilterRecord(value); }
        }

        public  new TDataSetNotifyEvent OnNewRecord
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get{ return base.get_OnNewRecord(); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set{ base.set_OnNewRecord(value); }
        }

        public  new TDataSetErrorEvent OnPostError
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get{ return base.get_OnPostError(); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set{ base.set_OnPostError(value); }
        }

        /// <summary>
        /// The apply-updates handlers are exposed in two ways: a get_/set_ method pair and an event
        /// with add/remove accessors. Each way forwards to its own base member.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TDataSetNotifyEvent get_BeforeApplyUpdates()
        {
            return base.get_BeforeApplyUpdates();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_BeforeApplyUpdates(TDataSetNotifyEvent Value)
        {
            base.set_BeforeApplyUpdates(Value);
        }

        /// <summary>
        /// += and -= here call the base event's add and remove accessors while this instance is
        /// locked. Whether they change the same handler that get_BeforeApplyUpdates returns depends
        /// on the base.
        /// </summary>
        public new event TDataSetNotifyEvent BeforeApplyUpdates
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add{ base.BeforeApplyUpdates += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove{ base.BeforeApplyUpdates -= value; }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TDataSetNotifyEvent get_AfterApplyUpdates()
        {
            return base.get_AfterApplyUpdates();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_AfterApplyUpdates(TDataSetNotifyEvent Value)
        {
            base.set_AfterApplyUpdates(Value);
        }

        /// <summary>
        /// The AfterApplyUpdates accessors mirror BeforeApplyUpdates exactly.
        /// </summary>
        public new event TDataSetNotifyEvent AfterApplyUpdates
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add{ base.AfterApplyUpdates += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove{ base.AfterApplyUpdates -= value; }
        }

        /// <summary>
        /// The same three-part pattern is used here with TADONETUpdateErrorEvent in place of
        /// TDataSetNotifyEvent.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TADONETUpdateErrorEvent get_BeforeUpdateError()
        {
            return base.get_BeforeUpdateError();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_BeforeUpdateError(TADONETUpdateErrorEvent Value)
        {
            base.set_BeforeUpdateError(Value);
        }

        public new event TADONETUpdateErrorEvent BeforeUpdateError
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add{ base.BeforeUpdateError += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove{ base.BeforeUpdateError -= value; }
        }

        /// <summary>
        /// RunClassConstructor makes the runtime run the type initializer of ADONETDb.Unit if it
        /// has not run yet. The runtime runs a type initializer at most once, so creating many
        /// connectors triggers that initialization only once.
        /// </summary>
        static TADONETConnector()
        {
            RuntimeHelpers.RunClassConstructor(typeof(ADONETDb.Unit).TypeHandle);
        }

        /// <summary>
        /// No members are set here. All defaults, including the real initial values behind the
        /// DefaultValue attributes above, come from the base constructor given AOwner.
        /// </summary>
        public TADONETConnector(Component AOwner) : base(AOwner)
        {
        }
    }
}
