/*
 * Republishes the members of TCustomClientDataSet on TClientDataSet. Each property, stored_
 * method, event and get_/set_ method here hides its base member with new and forwards straight to
 * base, adding no logic of its own. Browsable(true) marks most properties for property browsers,
 * and some also carry DefaultValue metadata. Each event accessor and get_/set_ method is marked
 * Synchronized, so it holds the instance lock while it forwards. Because members are hidden and
 * not overridden, code that holds a TCustomClientDataSet reference binds to the base member, so
 * logic added here runs only for calls typed as TClientDataSet.
 */
using System;
using System.ComponentModel;
using Elrevia.Vcl;
using Elrevia.Vcl.Db;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Vcl.DBClient;

namespace Elrevia.Vcl.DBClient
{
    // unit DBClient

    public partial class TClientDataSet : TCustomClientDataSet
    {
        /// <summary>
        /// Reads and writes go straight to base.Active, so the data set opens and closes exactly as
        /// the base class decides. DefaultValueAttribute is only designer and serializer metadata
        /// and never sets the field's starting value; that starting value comes from the base
        /// constructor.
        /// </summary>
        [DefaultValue((short)0), Browsable(true)]
        new public bool Active
        {
            get { return base.Active; }
            // The value goes through unchanged, so any check, exception or side effect of changing
            // Active belongs to the base setter, not to this wrapper.
            set { base.Active = value; }
        }

        /// <summary>
        /// No DefaultValue is given for this collection property. The getter returns whatever
        /// object base holds, and the setter hands the new reference to base.Aggregates, which
        /// decides whether to replace the collection or copy from it.
        /// </summary>
        [Browsable(true)]
        new public TAggregates Aggregates
        {
            get { return base.Aggregates; }
            set { base.Aggregates = value; }
        }

        /// <summary>
        /// Forwards to base.AggregatesActive in both directions. Turning the flag on or off here
        /// has no effect beyond what the base setter does with it.
        /// </summary>
        [DefaultValue((short)0), Browsable(true)]
        new public bool AggregatesActive
        {
            get { return base.AggregatesActive; }
            set { base.AggregatesActive = value; }
        }

        /// <summary>
        /// The -1 in the attribute is designer metadata only. The value a fresh instance actually
        /// reports is whatever base.AutoCalcFields holds after construction.
        /// </summary>
        [DefaultValue((short)(-1)), Browsable(true)]
        new public bool AutoCalcFields
        {
            get { return base.AutoCalcFields; }
            set { base.AutoCalcFields = value; }
        }

        /// <summary>
        /// The string goes to base unchanged, and no trimming or null check happens here, so an
        /// empty or null CommandText reaches base as given.
        /// </summary>
        [Browsable(true)]
        new public String CommandText
        {
            get { return base.CommandText; }
            set { base.CommandText = value; }
        }

        /// <summary>
        /// The value parameter of the setter carries InAttribute, which affects only interop
        /// marshaling. Ordinary managed callers see plain pass-through to base.ConnectionBroker.
        /// </summary>
        [Browsable(true)]
        new public TConnectionBroker ConnectionBroker
        {
            get { return base.ConnectionBroker; }
            [param: In]
            set { base.ConnectionBroker = value; }
        }

        /// <summary>
        /// This property has no Browsable attribute in its own declaration, unlike most of its
        /// neighbours. It pairs with stored_Constraints just below.
        /// </summary>
        new public TCheckConstraints Constraints
        {
            get { return base.Constraints; }
            set { base.Constraints = value; }
        }

        /// <summary>
        /// Returns the base answer unchanged. Any rule for when it is true lives in
        /// TCustomClientDataSet, and the same pattern repeats for FieldDefs and IndexDefs.
        /// </summary>
        new public bool stored_Constraints()
        {
            return base.stored_Constraints();
        }

        /// <summary>
        /// The setter forwards the field reference as is, so assigning null or a new field goes to
        /// base.DataSetField with no check in this class.
        /// </summary>
        [Browsable(true)]
        new public TDataSetField DataSetField
        {
            get { return base.DataSetField; }
            [param: In]
            set { base.DataSetField = value; }
        }

        /// <summary>
        /// A plain bool pass-through. Any effect it has on string field values is applied by base
        /// code, not by this wrapper.
        /// </summary>
        [DefaultValue((short)0), Browsable(true)]
        new public bool DisableStringTrim
        {
            get { return base.DisableStringTrim; }
            set { base.DisableStringTrim = value; }
        }

        /// <summary>
        /// The path string is passed to base untouched. An empty or null name is not rejected here,
        /// and any loading or saving tied to it runs in base.
        /// </summary>
        [Browsable(true)]
        new public String FileName
        {
            get { return base.FileName; }
            [param: In]
            set { base.FileName = value; }
        }

        /// <summary>
        /// Filter text is forwarded on its own. Setting it does not change Filtered here, so any
        /// interplay between the two properties comes only from base.
        /// </summary>
        [Browsable(true)]
        new public String Filter
        {
            get { return base.Filter; }
            [param: In]
            set { base.Filter = value; }
        }

        /// <summary>
        /// Forwards the flag to base.Filtered. Whether the current Filter text or OnFilterRecord
        /// handler is applied as a result is decided by base.
        /// </summary>
        [DefaultValue((short)0), Browsable(true)]
        new public bool Filtered
        {
            get { return base.Filtered; }
            set { base.Filtered = value; }
        }

        /// <summary>
        /// The options value is passed through unchanged, and no combination of options is checked
        /// or normalised in this class.
        /// </summary>
        [DefaultValue((short)0), Browsable(true)]
        new public TFilterOptions FilterOptions
        {
            get { return base.FilterOptions; }
            set { base.FilterOptions = value; }
        }

        /// <summary>
        /// Like Constraints, this property has no Browsable attribute of its own. It is paired with
        /// stored_FieldDefs below.
        /// </summary>
        new public TFieldDefs FieldDefs
        {
            get { return base.FieldDefs; }
            set { base.FieldDefs = value; }
        }

        /// <summary>
        /// Forwards the decision to base.stored_FieldDefs. Changing the result here would affect
        /// only callers that reach it through a TClientDataSet reference.
        /// </summary>
        new public bool stored_FieldDefs()
        {
            return base.stored_FieldDefs();
        }
        
        /// <summary>
        /// Returns and assigns the base IndexDefs object directly, so changes made through the
        /// returned object are changes to the base collection.
        /// </summary>
        new public TIndexDefs IndexDefs
        {
            get { return base.IndexDefs; }
            set { base.IndexDefs = value; }
        }

        /// <summary>
        /// Mirrors stored_FieldDefs for IndexDefs and returns the base result unchanged.
        /// </summary>
        new public bool stored_IndexDefs()
        {
            return base.stored_IndexDefs();
        }

        /// <summary>
        /// IndexFieldNames and IndexName below are forwarded separately. Neither setter clears the
        /// other here, so which one wins when both are set is up to base.
        /// </summary>
        [Browsable(true)]
        new public String IndexFieldNames
        {
            get { return base.IndexFieldNames; }
            [param: In]
            set { base.IndexFieldNames = value; }
        }

        /// <summary>
        /// The index name string reaches base.IndexName as given, including empty or null, with no
        /// lookup against IndexDefs in this class.
        /// </summary>
        [Browsable(true)]
        new public String IndexName
        {
            get { return base.IndexName; }
            [param: In]
            set { base.IndexName = value; }
        }

        /// <summary>
        /// The attribute still applies to FetchOnDemand despite the blank line that follows it,
        /// since attributes attach to the next declaration.
        /// </summary>
        [DefaultValue((short)(-1)), Browsable(true)]

        new public bool FetchOnDemand
        {
            get { return base.FetchOnDemand; }
            set { base.FetchOnDemand = value; }
        }

        /// <summary>
        /// The field-name list is passed through as a single string; any splitting or matching
        /// against MasterSource fields happens in base.
        /// </summary>
        [Browsable(true)]
        new public String MasterFields
        {
            get { return base.MasterFields; }
            [param: In]
            set { base.MasterFields = value; }
        }

        /// <summary>
        /// The data source reference is forwarded unchanged, so linking or unlinking a master,
        /// including assigning null, is handled entirely by base.MasterSource.
        /// </summary>
        [Browsable(true)]
        new public TDataSource MasterSource
        {
            get { return base.MasterSource; }
            set { base.MasterSource = value; }
        }

        /// <summary>
        /// The setter's value parameter carries InAttribute like the other reference-style setters,
        /// but this one is a bool; it still only forwards to base.ObjectView.
        /// </summary>
        [DefaultValue((short)(-1)), Browsable(true)]
        new public bool ObjectView
        {
            get { return base.ObjectView; }
            [param: In]
            set { base.ObjectView = value; }
        }

        /// <summary>
        /// The int is forwarded with no range check, so zero, negative or very large counts reach
        /// base.PacketRecords exactly as given.
        /// </summary>
        [DefaultValue(-1), Browsable(true)]
        new public int PacketRecords
        {
            get { return base.PacketRecords; }
            set { base.PacketRecords = value; }
        }

        /// <summary>
        /// Returns and assigns the base TParams object, so editing the returned collection edits
        /// the parameters base uses.
        /// </summary>
        [Browsable(true)]
        new public TParams Params
        {
            get { return base.Params; }
            set { base.Params = value; }
        }

        /// <summary>
        /// The provider name string goes to base as given. Matching it against a provider or
        /// RemoteServer happens in base code.
        /// </summary>
        [Browsable(true)]
        new public String ProviderName
        {
            get { return base.ProviderName; }
            [param: In]
            set { base.ProviderName = value; }
        }

        /// <summary>
        /// A plain pass-through. Whether edits are blocked once ReadOnly is true is enforced by
        /// base, not by this property.
        /// </summary>
        [DefaultValue((short)0), Browsable(true)]
        new public bool ReadOnly
        {
            get { return base.ReadOnly; }
            set { base.ReadOnly = value; }
        }

        /// <summary>
        /// The server reference is forwarded unchanged, and assigning null here is not guarded.
        /// </summary>
        [Browsable(true)]
        new public TCustomRemoteServer RemoteServer
        {
            get { return base.RemoteServer; }
            set { base.RemoteServer = value; }
        }

        /// <summary>
        /// Forwards to base.StoreDefs. It is separate from the stored_FieldDefs and
        /// stored_IndexDefs methods, and any link between them lives in base.
        /// </summary>
        [DefaultValue((short)0), Browsable(true)]
        new public bool StoreDefs
        {
            get { return base.StoreDefs; }
            set { base.StoreDefs = value; }
        }

        /// <summary>
        /// The custom add and remove accessors pass each handler to the base event, so handlers are
        /// kept in base storage. Subscribing through either type reaches the same handler list.
        /// Synchronized makes each accessor lock this instance while it runs.
        /// </summary>
        new public event Elrevia.Vcl.Db.TDataSetNotifyEvent BeforeOpen
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { base.BeforeOpen += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { base.BeforeOpen -= value; }
        }

        /// <summary>
        /// Synchronized takes the same instance lock as the event accessors above, so a read waits
        /// for an add or remove already running on another thread through this class.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public Elrevia.Vcl.Db.TDataSetNotifyEvent get_BeforeOpen()
        {
            return base.get_BeforeOpen();
        }

        /// <summary>
        /// Value, null included, is passed to base.set_BeforeOpen unchanged. Whether that replaces
        /// handlers added with += or combines with them is decided by base.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public void set_BeforeOpen(Elrevia.Vcl.Db.TDataSetNotifyEvent Value)
        {
            base.set_BeforeOpen(Value);
        }

        /// <summary>
        /// This event follows the same forwarding pattern as BeforeOpen. The order in which the
        /// Before and After events fire is set by base, not here.
        /// </summary>
        new public event Elrevia.Vcl.Db.TDataSetNotifyEvent AfterOpen
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { base.AfterOpen += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { base.AfterOpen -= value; }
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public Elrevia.Vcl.Db.TDataSetNotifyEvent get_AfterOpen()
        {
            return base.get_AfterOpen();
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public void set_AfterOpen(Elrevia.Vcl.Db.TDataSetNotifyEvent Value)
        {
            base.set_AfterOpen(Value);
        }

        /// <summary>
        /// BeforeClose through AfterRefresh repeat the same three-part pattern: event accessors,
        /// get_ and set_, each forwarding to the same-named base member under the instance lock.
        /// </summary>
        new public event Elrevia.Vcl.Db.TDataSetNotifyEvent BeforeClose
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { base.BeforeClose += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { base.BeforeClose -= value; }
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public Elrevia.Vcl.Db.TDataSetNotifyEvent get_BeforeClose()
        {
            return base.get_BeforeClose();
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public void set_BeforeClose(Elrevia.Vcl.Db.TDataSetNotifyEvent Value)
        {
            base.set_BeforeClose(Value);
        }

        /// <summary>
        /// The handler is stored only in base. Removing it through a TCustomClientDataSet reference
        /// therefore also removes it for callers of this class.
        /// </summary>
        new public event Elrevia.Vcl.Db.TDataSetNotifyEvent AfterClose
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { base.AfterClose += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { base.AfterClose -= value; }
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public Elrevia.Vcl.Db.TDataSetNotifyEvent get_AfterClose()
        {
            return base.get_AfterClose();
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public void set_AfterClose(Elrevia.Vcl.Db.TDataSetNotifyEvent Value)
        {
            base.set_AfterClose(Value);
        }

        /// <summary>
        /// The insert, edit, post, cancel and delete events below are forwarded one-to-one. No
        /// event here raises or suppresses another.
        /// </summary>
        new public event Elrevia.Vcl.Db.TDataSetNotifyEvent BeforeInsert
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { base.BeforeInsert += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { base.BeforeInsert -= value; }
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public Elrevia.Vcl.Db.TDataSetNotifyEvent get_BeforeInsert()
        {
            return base.get_BeforeInsert();
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public void set_BeforeInsert(Elrevia.Vcl.Db.TDataSetNotifyEvent Value)
        {
            base.set_BeforeInsert(Value);
        }

        new public event Elrevia.Vcl.Db.TDataSetNotifyEvent AfterInsert
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { base.AfterInsert += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { base.AfterInsert -= value; }
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public Elrevia.Vcl.Db.TDataSetNotifyEvent get_AfterInsert()
        {
            return base.get_AfterInsert();
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public void set_AfterInsert(Elrevia.Vcl.Db.TDataSetNotifyEvent Value)
        {
            base.set_AfterInsert(Value);
        }

        new public event Elrevia.Vcl.Db.TDataSetNotifyEvent BeforeEdit
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { base.BeforeEdit += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { base.BeforeEdit -= value; }
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public Elrevia.Vcl.Db.TDataSetNotifyEvent get_BeforeEdit()
        {
            return base.get_BeforeEdit();
        }

        /// <summary>
        /// Like the other set_ methods, this one neither validates Value nor raises BeforeEdit; it
        /// only stores the handler through base.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public void set_BeforeEdit(Elrevia.Vcl.Db.TDataSetNotifyEvent Value)
        {
            base.set_BeforeEdit(Value);
        }

        new public event Elrevia.Vcl.Db.TDataSetNotifyEvent AfterEdit
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { base.AfterEdit += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { base.AfterEdit -= value; }
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public Elrevia.Vcl.Db.TDataSetNotifyEvent get_AfterEdit()
        {
            return base.get_AfterEdit();
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public void set_AfterEdit(Elrevia.Vcl.Db.TDataSetNotifyEvent Value)
        {
            base.set_AfterEdit(Value);
        }

        /// <summary>
        /// BeforePost and AfterPost forward to base. An exception thrown by a handler propagates
        /// through whatever base code raises the event, since this class does not catch anything.
        /// </summary>
        new public event Elrevia.Vcl.Db.TDataSetNotifyEvent BeforePost
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { base.BeforePost += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { base.BeforePost -= value; }
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public Elrevia.Vcl.Db.TDataSetNotifyEvent get_BeforePost()
        {
            return base.get_BeforePost();
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public void set_BeforePost(Elrevia.Vcl.Db.TDataSetNotifyEvent Value)
        {
            base.set_BeforePost(Value);
        }

        new public event Elrevia.Vcl.Db.TDataSetNotifyEvent AfterPost
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { base.AfterPost += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { base.AfterPost -= value; }
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public Elrevia.Vcl.Db.TDataSetNotifyEvent get_AfterPost()
        {
            return base.get_AfterPost();
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public void set_AfterPost(Elrevia.Vcl.Db.TDataSetNotifyEvent Value)
        {
            base.set_AfterPost(Value);
        }

        /// <summary>
        /// The cancel events keep the same locking and forwarding pattern as the post events above.
        /// </summary>
        new public event Elrevia.Vcl.Db.TDataSetNotifyEvent BeforeCancel
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { base.BeforeCancel += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { base.BeforeCancel -= value; }
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public Elrevia.Vcl.Db.TDataSetNotifyEvent get_BeforeCancel()
        {
            return base.get_BeforeCancel();
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public void set_BeforeCancel(Elrevia.Vcl.Db.TDataSetNotifyEvent Value)
        {
            base.set_BeforeCancel(Value);
        }

        new public event Elrevia.Vcl.Db.TDataSetNotifyEvent AfterCancel
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { base.AfterCancel += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { base.AfterCancel -= value; }
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public Elrevia.Vcl.Db.TDataSetNotifyEvent get_AfterCancel()
        {
            return base.get_AfterCancel();
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public void set_AfterCancel(Elrevia.Vcl.Db.TDataSetNotifyEvent Value)
        {
            base.set_AfterCancel(Value);
        }

        /// <summary>
        /// Delete notifications forward to base. OnDeleteError further down is a separate
        /// TDataSetErrorEvent member with its own accessors.
        /// </summary>
        new public event Elrevia.Vcl.Db.TDataSetNotifyEvent BeforeDelete
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { base.BeforeDelete += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { base.BeforeDelete -= value; }
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public Elrevia.Vcl.Db.TDataSetNotifyEvent get_BeforeDelete()
        {
            return base.get_BeforeDelete();
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public void set_BeforeDelete(Elrevia.Vcl.Db.TDataSetNotifyEvent Value)
        {
            base.set_BeforeDelete(Value);
        }

        new public event Elrevia.Vcl.Db.TDataSetNotifyEvent AfterDelete
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { base.AfterDelete += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { base.AfterDelete -= value; }
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public Elrevia.Vcl.Db.TDataSetNotifyEvent get_AfterDelete()
        {
            return base.get_AfterDelete();
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public void set_AfterDelete(Elrevia.Vcl.Db.TDataSetNotifyEvent Value)
        {
            base.set_AfterDelete(Value);
        }

        /// <summary>
        /// The scroll events use the same TDataSetNotifyEvent type as the open and close events,
        /// and their accessors forward under the instance lock.
        /// </summary>
        new public event Elrevia.Vcl.Db.TDataSetNotifyEvent BeforeScroll
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { base.BeforeScroll += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { base.BeforeScroll -= value; }
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public Elrevia.Vcl.Db.TDataSetNotifyEvent get_BeforeScroll()
        {
            return base.get_BeforeScroll();
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public void set_BeforeScroll(Elrevia.Vcl.Db.TDataSetNotifyEvent Value)
        {
            base.set_BeforeScroll(Value);
        }

        new public event Elrevia.Vcl.Db.TDataSetNotifyEvent AfterScroll
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { base.AfterScroll += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { base.AfterScroll -= value; }
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public Elrevia.Vcl.Db.TDataSetNotifyEvent get_AfterScroll()
        {
            return base.get_AfterScroll();
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public void set_AfterScroll(Elrevia.Vcl.Db.TDataSetNotifyEvent Value)
        {
            base.set_AfterScroll(Value);
        }

        /// <summary>
        /// The refresh events are the last of the TDataSetNotifyEvent Before/After pairs in this
        /// class.
        /// </summary>
        new public event Elrevia.Vcl.Db.TDataSetNotifyEvent BeforeRefresh
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { base.BeforeRefresh += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { base.BeforeRefresh -= value; }
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public Elrevia.Vcl.Db.TDataSetNotifyEvent get_BeforeRefresh()
        {
            return base.get_BeforeRefresh();
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public void set_BeforeRefresh(Elrevia.Vcl.Db.TDataSetNotifyEvent Value)
        {
            base.set_BeforeRefresh(Value);
        }

        new public event Elrevia.Vcl.Db.TDataSetNotifyEvent AfterRefresh
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { base.AfterRefresh += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { base.AfterRefresh -= value; }
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public Elrevia.Vcl.Db.TDataSetNotifyEvent get_AfterRefresh()
        {
            return base.get_AfterRefresh();
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public void set_AfterRefresh(Elrevia.Vcl.Db.TDataSetNotifyEvent Value)
        {
            base.set_AfterRefresh(Value);
        }

        /// <summary>
        /// OnCalcFields uses the short type name while its accessors use the fully qualified one.
        /// Both resolve to the same Elrevia.Vcl.Db type through the using directives.
        /// </summary>
        new public event TDataSetNotifyEvent OnCalcFields
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { base.OnCalcFields += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { base.OnCalcFields -= value; }
        }

        /// <summary>
        /// The get_ and set_ methods share the instance lock with the OnCalcFields event accessors
        /// above.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public Elrevia.Vcl.Db.TDataSetNotifyEvent get_OnCalcFields()
        {
            return base.get_OnCalcFields();
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public void set_OnCalcFields(Elrevia.Vcl.Db.TDataSetNotifyEvent Value)
        {
            base.set_OnCalcFields(Value);
        }

        /// <summary>
        /// This event uses TDataSetErrorEvent instead of TDataSetNotifyEvent, and OnEditError and
        /// OnPostError below do the same; handlers are still kept in base.
        /// </summary>
        new public event Elrevia.Vcl.Db.TDataSetErrorEvent OnDeleteError
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { base.OnDeleteError += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { base.OnDeleteError -= value; }
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public Elrevia.Vcl.Db.TDataSetErrorEvent get_OnDeleteError()
        {
            return base.get_OnDeleteError();
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public void set_OnDeleteError(Elrevia.Vcl.Db.TDataSetErrorEvent Value)
        {
            base.set_OnDeleteError(Value);
        }

        /// <summary>
        /// The event is declared with the short type name while its get_ and set_ methods use the
        /// qualified one. Both resolve to the same type.
        /// </summary>
        new public event TDataSetErrorEvent OnEditError
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { base.OnEditError += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { base.OnEditError -= value; }
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public Elrevia.Vcl.Db.TDataSetErrorEvent get_OnEditError()
        {
            return base.get_OnEditError();
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public void set_OnEditError(Elrevia.Vcl.Db.TDataSetErrorEvent Value)
        {
            base.set_OnEditError(Value);
        }

        /// <summary>
        /// The filter callback is forwarded like the other events. Whether it is consulted depends
        /// on base and the Filtered flag.
        /// </summary>
        new public event TFilterRecordEvent OnFilterRecord
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { base.OnFilterRecord += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { base.OnFilterRecord -= value; }
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public Elrevia.Vcl.Db.TFilterRecordEvent get_OnFilterRecord()
        {
            return base.get_OnFilterRecord();
        }

        /// <summary>
        /// InAttribute on the parameter matters only to interop marshaling. Managed callers simply
        /// pass the delegate through to base.set_OnFilterRecord.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public void set_OnFilterRecord([In]Elrevia.Vcl.Db.TFilterRecordEvent Value)
        {
            base.set_OnFilterRecord(Value);
        }

        new public event Elrevia.Vcl.Db.TDataSetNotifyEvent OnNewRecord
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { base.OnNewRecord += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { base.OnNewRecord -= value; }
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public Elrevia.Vcl.Db.TDataSetNotifyEvent get_OnNewRecord()
        {
            return base.get_OnNewRecord();
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public void set_OnNewRecord(Elrevia.Vcl.Db.TDataSetNotifyEvent Value)
        {
            base.set_OnNewRecord(Value);
        }

        /// <summary>
        /// The post-error handler is kept in base and reached through this wrapper, just as
        /// OnDeleteError and OnEditError are.
        /// </summary>
        new public event Elrevia.Vcl.Db.TDataSetErrorEvent OnPostError
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { base.OnPostError += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { base.OnPostError -= value; }
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public Elrevia.Vcl.Db.TDataSetErrorEvent get_OnPostError()
        {
            return base.get_OnPostError();
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public void set_OnPostError(Elrevia.Vcl.Db.TDataSetErrorEvent Value)
        {
            base.set_OnPostError(Value);
        }

        /// <summary>
        /// TReconcileErrorEvent is named without qualification and resolves through this file's
        /// using directives. The accessors forward to base like the others.
        /// </summary>
        new public event TReconcileErrorEvent OnReconcileError
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { base.OnReconcileError += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { base.OnReconcileError -= value; }
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public TReconcileErrorEvent get_OnReconcileError()
        {
            return base.get_OnReconcileError();
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public void set_OnReconcileError(TReconcileErrorEvent Value)
        {
            base.set_OnReconcileError(Value);
        }

        /// <summary>
        /// From here to AfterGetParams, each event uses TRemoteEvent and forwards to the same-named
        /// base member under the instance lock.
        /// </summary>
        new public event TRemoteEvent BeforeApplyUpdates
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { base.BeforeApplyUpdates += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { base.BeforeApplyUpdates -= value; }
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public TRemoteEvent get_BeforeApplyUpdates()
        {
            return base.get_BeforeApplyUpdates();
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public void set_BeforeApplyUpdates(TRemoteEvent Value)
        {
            base.set_BeforeApplyUpdates(Value);
        }

        new public event TRemoteEvent AfterApplyUpdates
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { base.AfterApplyUpdates += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { base.AfterApplyUpdates -= value; }
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public TRemoteEvent get_AfterApplyUpdates()
        {
            return base.get_AfterApplyUpdates();
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public void set_AfterApplyUpdates(TRemoteEvent Value)
        {
            base.set_AfterApplyUpdates(Value);
        }

        /// <summary>
        /// Forwards the record-fetch hooks to base. Any link between these events and PacketRecords
        /// or FetchOnDemand lives in base.
        /// </summary>
        new public event TRemoteEvent BeforeGetRecords
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { base.BeforeGetRecords += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { base.BeforeGetRecords -= value; }
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public TRemoteEvent get_BeforeGetRecords()
        {
            return base.get_BeforeGetRecords();
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public void set_BeforeGetRecords(TRemoteEvent Value)
        {
            base.set_BeforeGetRecords(Value);
        }

        new public event TRemoteEvent AfterGetRecords
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { base.AfterGetRecords += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { base.AfterGetRecords -= value; }
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public TRemoteEvent get_AfterGetRecords()
        {
            return base.get_AfterGetRecords();
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public void set_AfterGetRecords(TRemoteEvent Value)
        {
            base.set_AfterGetRecords(Value);
        }

        new public event TRemoteEvent BeforeRowRequest
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { base.BeforeRowRequest += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { base.BeforeRowRequest -= value; }
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public TRemoteEvent get_BeforeRowRequest()
        {
            return base.get_BeforeRowRequest();
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public void set_BeforeRowRequest(TRemoteEvent Value)
        {
            base.set_BeforeRowRequest(Value);
        }

        new public event TRemoteEvent AfterRowRequest
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { base.AfterRowRequest += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { base.AfterRowRequest -= value; }
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public TRemoteEvent get_AfterRowRequest()
        {
            return base.get_AfterRowRequest();
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public void set_AfterRowRequest(TRemoteEvent Value)
        {
            base.set_AfterRowRequest(Value);
        }

        /// <summary>
        /// The execute pair forwards handler storage to base; this class never raises the events
        /// itself.
        /// </summary>
        new public event TRemoteEvent BeforeExecute
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { base.BeforeExecute += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { base.BeforeExecute -= value; }
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public TRemoteEvent get_BeforeExecute()
        {
            return base.get_BeforeExecute();
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public void set_BeforeExecute(TRemoteEvent Value)
        {
            base.set_BeforeExecute(Value);
        }

        new public event TRemoteEvent AfterExecute
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { base.AfterExecute += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { base.AfterExecute -= value; }
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public TRemoteEvent get_AfterExecute()
        {
            return base.get_AfterExecute();
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public void set_AfterExecute(TRemoteEvent Value)
        {
            base.set_AfterExecute(Value);
        }

        /// <summary>
        /// These are the last Before/After pair forwarded here, and they follow the same pattern
        /// with no extra state.
        /// </summary>
        new public event TRemoteEvent BeforeGetParams
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { base.BeforeGetParams += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { base.BeforeGetParams -= value; }
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public TRemoteEvent get_BeforeGetParams()
        {
            return base.get_BeforeGetParams();
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public void set_BeforeGetParams(TRemoteEvent Value)
        {
            base.set_BeforeGetParams(Value);
        }

        new public event TRemoteEvent AfterGetParams
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { base.AfterGetParams += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { base.AfterGetParams -= value; }
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public TRemoteEvent get_AfterGetParams()
        {
            return base.get_AfterGetParams();
        }

        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        new public void set_AfterGetParams(TRemoteEvent Value)
        {
            base.set_AfterGetParams(Value);
        }

        /// <summary>
        /// The static constructor runs once per type before the first instance is made or any
        /// static member is used.
        /// </summary>
        static TClientDataSet()
        {
            // RunClassConstructor runs the static initializer of the Unit type if it has not run
            // yet, so that type's static setup is finished before TClientDataSet is used. Calling
            // it again has no further effect.
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DBClient.Unit).TypeHandle);
        }

        /// <summary>
        /// Passes AOwner straight to the TCustomClientDataSet constructor. Ownership handling and a
        /// null owner are left to base, and no extra state is set up here.
        /// </summary>
        public TClientDataSet(Component AOwner)
            : base(AOwner)
        {
        }
    }
}
