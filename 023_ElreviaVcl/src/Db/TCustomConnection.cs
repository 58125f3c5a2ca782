/*
 * Provides a base component for a connection that keeps track of registered clients and data sets
 * and runs a connect or disconnect sequence. Open, Close and the Connected setter all call
 * SetConnected. SetConnected calls the matching Before handler, the overridable DoConnect or
 * DoDisconnect, SendConnectEvent for the registered clients, and then the After handler. While the
 * component state has the reading bit set, a request to connect is only recorded in
 * connectPending, and Loaded carries it out afterwards. Clients come in through RegisterClient,
 * which also keeps data sets in a separate list for the DataSets indexer and DataSetCount, and
 * leave through UnRegisterClient. The remaining members hand component and object plumbing to
 * shared helper classes, passing this instance.
 */
using System;
using System.Collections.Generic;

namespace Elrevia.Vcl.Db
{
    [System.ComponentModel.Design.Serialization.RootDesignerSerializerAttribute("", "", false)]
    public partial class TCustomConnection : System.ComponentModel.Component, System.IDisposable, Elrevia.Vcl.Classes.IComponentDesignHooks, Elrevia.Vcl.Classes.IPersistentHooks
    {
        /// <summary>
        /// Bit mask tested against the component state in SetConnected. When the bit is set, a
        /// request to connect is only recorded for Loaded and is not carried out at once.
        /// </summary>
        private const int ReadingState = 2;
        /// <summary>
        /// Bit mask tested against the component state in Loaded. When the bit is set, a failure to
        /// connect is reported and loading goes on; when it is clear, the failure is rethrown.
        /// </summary>
        private const int DesigningState = 16;

        /// <summary>
        /// Overridable hook for the connect work. SetConnected calls it after BeforeConnect and
        /// before clients are notified. It is empty here.
        /// </summary>
        virtual protected internal void DoConnect()
        {
        }
        /// <summary>
        /// Overridable hook for the disconnect work. SetConnected calls it after clients have been
        /// notified of the disconnect and before AfterDisconnect. It is empty here.
        /// </summary>
        virtual protected internal void DoDisconnect()
        {
        }
        /// <summary>
        /// Both SetConnected's change check and the Connected getter read this. With this base
        /// version returning false, every Open runs the full connect path and Close finds no
        /// change, so it does nothing. An override that reports the real state is what lets repeat
        /// requests be skipped and disconnects happen.
        /// </summary>
        virtual protected internal bool GetConnected()
        {
            return false;
        }
        /// <summary>
        /// Index counts positions among data sets only, in registration order. The cast holds
        /// because RegisterClient adds only TDataSet clients to this list.
        /// </summary>
        virtual protected internal TDataSet GetDataSet(int Index)
        {
            return (TDataSet)dataSets.get_Items(Index);
        }
        /// <summary>
        /// Counts only the clients that were a TDataSet when registered, not all clients.
        /// </summary>
        virtual protected internal int GetDataSetCount()
        {
            return dataSets.Count;
        }
        /// <summary>
        /// Runs the helper's load step first and then carries out a connect that SetConnected put
        /// off during reading. If the connect throws in design state, the error is reported and
        /// loading finishes normally. Outside design state the same exception propagates to the
        /// caller.
        /// </summary>
        virtual protected internal void Loaded()
        {
            Elrevia.Vcl.Classes.TComponentHelper.Loaded(this);
            try { if (connectPending) SetConnected(true); }
            catch (System.Exception __E)
            {
                // The runtime wraps a thrown object that is not an Exception in
                // RuntimeWrappedException. Unwrapping it gives the handler the thrown object
                // itself.
                object E = __E is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)__E).WrappedException : __E;
                Elrevia.Delphi.System.Unit.CurrentExceptObject = E;
                // For example, a state value of 16 gives 16 & 16 = 16, so the design branch
                // reports the error. A state of 2 gives 0, so the exception is rethrown.
                if (((int)Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & DesigningState) != 0)
                {
                    if (Elrevia.Vcl.Classes.Unit.ApplicationHandleException != null) Elrevia.Vcl.Classes.Unit.ApplicationHandleException.Invoke(Elrevia.Delphi.System.Unit.ExceptObject());
                    else Elrevia.Vcl.SysUtils.Unit.ShowException(Elrevia.Delphi.System.Unit.ExceptObject(), System.IntPtr.Zero);
                }
                else
                    throw;
                // This is reached only from the design branch, because the other branch rethrows.
                // It clears the stored exception once it has been reported.
                Elrevia.Delphi.System.Unit.CurrentExceptObject = null;
            }
        }
        /// <summary>
        /// Explicit interface member that forwards to the virtual Loaded, so a caller using the
        /// interface still reaches a subclass override.
        /// </summary>
        void Elrevia.Vcl.Classes.IComponentDesignHooks.Loaded()
        {
            this.Loaded();
        }
        /// <summary>
        /// Each call appends a new entry. Registering the same client twice therefore gives two
        /// entries, two notices per change, and for a data set two places in DataSets. Event may be
        /// null, and a data set client then still receives DataEvent calls.
        /// </summary>
        virtual protected internal void RegisterClient(object Client, TConnectChangeEvent Event = null)
        {
            clientEntries.Add(new TClientEntry(Client, Event));
            if (Client is TDataSet)
                dataSets.Add(Client);
        }
        /// <summary>
        /// Setting true while the reading bit is on only sets connectPending. For example,
        /// Connected = true during loading with state 2 gives 2 &amp; 2 = 2, so nothing connects
        /// yet. Otherwise nothing runs unless Value differs from GetConnected. On disconnect,
        /// clients are told before DoDisconnect runs. An exception from any step stops the steps
        /// after it, so the After handler is then skipped.
        /// </summary>
        virtual protected internal void SetConnected(bool Value)
        {
            if (((int)Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & ReadingState) != 0 && Value)
            {
                connectPending = true;
            }
            else
            {
                if (Value != GetConnected())
                {
                    if (Value)
                    {
                        if (get_BeforeConnect() != null) get_BeforeConnect()(this);
                        DoConnect();
                        SendConnectEvent(true);
                        if (get_AfterConnect() != null) get_AfterConnect()(this);
                    }
                    else
                    {
                        if (get_BeforeDisconnect() != null) get_BeforeDisconnect()(this);
                        SendConnectEvent(false);
                        DoDisconnect();
                        if (get_AfterDisconnect() != null) get_AfterDisconnect()(this);
                    }
                }
            }
        }
        /// <summary>
        /// Walks the entries in registration order. For each entry, its own callback runs first,
        /// and a data set client then also gets a deConnectChange data event carrying the same
        /// flag. Last is read once before the loop, so the range is the count at the start.
        /// </summary>
        protected internal void SendConnectEvent(bool Connecting)
        {
            int Last = clientEntries.Count - 1;
            for (int I = 0; I <= Last; I++)
            {
                TClientEntry Entry = (TClientEntry)clientEntries.get_Items(I);
                if (Entry.get_ConnectChangeEvent() != null)
                    Entry.get_ConnectChangeEvent()(this, Connecting);
                if (Entry.Client is TDataSet)
                    ((TDataSet)(Entry.Client)).DataEvent(TDataEvent.deConnectChange, Connecting);
            }
        }

        /// <summary>
        /// Exposes the deferred-connect flag that SetConnected sets during reading and that Loaded
        /// checks.
        /// </summary>
        protected internal bool StreamedConnected
        {
            get
            {
                return connectPending;
            }
            set
            {
                connectPending = value;
            }
        }
        /// <summary>
        /// A data set is first removed from the data set list. The entry search then runs from the
        /// end and stops at the first match, so with duplicate registrations each call removes and
        /// frees only the most recent entry. A client that was never registered leaves the entries
        /// unchanged.
        /// </summary>
        virtual protected internal void UnRegisterClient(object Client)
        {
            if (Client is TDataSet)
                dataSets.Remove(Client);
            for (int I = clientEntries.Count - 1; I >= 0; I--)
            {
                TClientEntry item = (TClientEntry)clientEntries.get_Items(I);
                // Matching is by reference, so a different object that compares equal is not
                // removed.
                if (object.ReferenceEquals(Client, item.Client))
                {
                    clientEntries.Delete(I);
                    // The entry was already deleted from the list above, so freeing it through
                    // this object-typed local leaves the list with no reference to it.
                    object freed = item;
                    Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref freed);
                    item = freed as TClientEntry;
                    break;
                }
            }
        }
        /// <summary>
        /// Reads and writes go through GetConnected and SetConnected. Setting it therefore behaves
        /// the same as Open or Close, including the deferral while reading.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        public bool Connected // Property
        { 
            get 
            { 
                return GetConnected();
            } 
            set 
            { 
                SetConnected(value);
            } 
        }
        /// <summary>
        /// Named DataSets for callers that see the indexer by name. It reads the data set list, not
        /// the full client list.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("DataSets")]
        [System.ComponentModel.BrowsableAttribute(false)]
        public TDataSet this[int Index] // DefaultProperty
        { 
            get 
            { 
                return GetDataSet(Index);
            } 
        }
        [System.ComponentModel.BrowsableAttribute(false)]
        public int DataSetCount // Property
        { 
            get 
            { 
                return GetDataSetCount();
            } 
        }
        [System.ComponentModel.BrowsableAttribute(false)]
        public bool LoginPrompt // Property
        { 
            get 
            { 
                return this.loginPrompt;
            } 
            set 
            { 
                this.loginPrompt = value;
            } 
        }
        /// <summary>
        /// Synchronized makes each accessor lock on this instance, so reads and writes of the
        /// handler do not interleave. The handler is held in a single delegate field, not a list.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Classes.TNotifyEvent get_AfterConnect()
        {
            return afterConnectHandler;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void set_AfterConnect(Elrevia.Vcl.Classes.TNotifyEvent Value)
        {
            afterConnectHandler = Value;
        }
        /// <summary>
        /// Adding a handler replaces the stored one, so a second subscriber displaces the first.
        /// Removing clears the field only when it holds that same delegate.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        public event Elrevia.Vcl.Classes.TNotifyEvent AfterConnect
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                set_AfterConnect(value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                // Casting both sides to object compares references, so a separate delegate
                // instance that is equal in value does not clear the field.
                if ((object)get_AfterConnect() == (object)value) set_AfterConnect(null);
            }
        }
        /// <summary>
        /// Same single-field pattern as AfterConnect. SetConnected calls this handler before
        /// DoConnect.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Classes.TNotifyEvent get_BeforeConnect()
        {
            return beforeConnectHandler;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void set_BeforeConnect(Elrevia.Vcl.Classes.TNotifyEvent Value)
        {
            beforeConnectHandler = Value;
        }
        /// <summary>
        /// Same add and remove rules as AfterConnect: adding replaces, and removing clears only on
        /// the same reference.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        public event Elrevia.Vcl.Classes.TNotifyEvent BeforeConnect
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                set_BeforeConnect(value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                if ((object)get_BeforeConnect() == (object)value) set_BeforeConnect(null);
            }
        }
        /// <summary>
        /// Same single-field pattern. SetConnected calls this handler last on disconnect, after
        /// DoDisconnect.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Classes.TNotifyEvent get_AfterDisconnect()
        {
            return afterDisconnectHandler;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void set_AfterDisconnect(Elrevia.Vcl.Classes.TNotifyEvent Value)
        {
            afterDisconnectHandler = Value;
        }
        /// <summary>
        /// Same add and remove rules: adding replaces, and removing clears only on the same
        /// reference.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        public event Elrevia.Vcl.Classes.TNotifyEvent AfterDisconnect
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                set_AfterDisconnect(value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                if ((object)get_AfterDisconnect() == (object)value) set_AfterDisconnect(null);
            }
        }
        /// <summary>
        /// Same single-field pattern. SetConnected calls this handler first on disconnect, before
        /// clients are notified.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Classes.TNotifyEvent get_BeforeDisconnect()
        {
            return beforeDisconnectHandler;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void set_BeforeDisconnect(Elrevia.Vcl.Classes.TNotifyEvent Value)
        {
            beforeDisconnectHandler = Value;
        }
        /// <summary>
        /// Same add and remove rules: adding replaces, and removing clears only on the same
        /// reference.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        public event Elrevia.Vcl.Classes.TNotifyEvent BeforeDisconnect
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                set_BeforeDisconnect(value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                if ((object)get_BeforeDisconnect() == (object)value) set_BeforeDisconnect(null);
            }
        }
        /// <summary>
        /// Same single-field pattern. SetConnected does not read this handler.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public TLoginEvent get_OnLogin()
        {
            return onLoginHandler;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void set_OnLogin(TLoginEvent Value)
        {
            onLoginHandler = Value;
        }
        /// <summary>
        /// Same add and remove rules: adding replaces, and removing clears only on the same
        /// reference.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        public event TLoginEvent OnLogin
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                set_OnLogin(value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                if ((object)get_OnLogin() == (object)value) set_OnLogin(null);
            }
        }
        /// <summary>
        /// Sets up the component state through the helper and then creates the two lists that
        /// RegisterClient fills. A data set client ends up in both lists: once inside an entry and
        /// once in the data set list.
        /// </summary>
        public TCustomConnection(System.ComponentModel.Component AOwner)
        { // Constructor
            Elrevia.Vcl.Classes.TComponentHelper.Create(this, AOwner);
            this.dataSets = new Elrevia.Vcl.Contnrs.TObjectList(false);
            this.clientEntries = new Elrevia.Vcl.Contnrs.TObjectList(true);
        }
        /// <summary>
        /// Disposed_ makes repeat calls do nothing. After the base disposal, it asks for a
        /// disconnect, which runs the handlers and client notices only if GetConnected reports
        /// true. It then frees both lists, each through an object-typed local.
        /// </summary>
        public new virtual void Dispose()
        { // Destructor
            if (!Disposed_)
            {
                base.Dispose();
                SetConnected(false);
                object entries = this.clientEntries;
                Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref entries);
                this.clientEntries = entries as Elrevia.Vcl.Contnrs.TObjectList;
                object sets = this.dataSets;
                Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref sets);
                this.dataSets = sets as Elrevia.Vcl.Contnrs.TObjectList;
                Disposed_ = true;
            }
        }
        /// <summary>
        /// Same as setting Connected to true. While reading, the connect is only recorded for
        /// Loaded.
        /// </summary>
        public void Open()
        {
            SetConnected(true);
        }
        /// <summary>
        /// Same as setting Connected to false. With the base GetConnected it finds no change and
        /// does nothing.
        /// </summary>
        public void Close()
        {
            SetConnected(false);
        }
        /// <summary>
        /// Name and Tag read and write through the component helper, passing this instance.
        /// </summary>
        [return: Elrevia.Vcl.Classes.TComponentName]
        protected internal string GetName()
        {
            return Elrevia.Vcl.Classes.TComponentHelper.GetName(this);
        }
        public string Name // Property
        { 
            [return: Elrevia.Vcl.Classes.TComponentName]
            get 
            { 
                return GetName();
            } 
            [param: Elrevia.Vcl.Classes.TComponentName]
            set 
            { 
                 SetName(value);
            } 
        }
        virtual protected internal void SetName([Elrevia.Vcl.Classes.TComponentName] string NewName)
        {
            Elrevia.Vcl.Classes.TComponentHelper.SetName(this, NewName);
        }
        /// <summary>
        /// Every explicit interface member in this class forwards to the matching virtual method,
        /// so a subclass override is what an interface caller reaches.
        /// </summary>
        void Elrevia.Vcl.Classes.IComponentDesignHooks.SetName(string NewName)
        {
            this.SetName(NewName);
        }
        public bool stored_Name()
        {
            return Elrevia.Vcl.Classes.TComponentHelper.stored_Name(this);
        }
        [return: Elrevia.Vcl.Variants.Variant]
        protected internal object GetTag()
        {
            return Elrevia.Vcl.Classes.TComponentHelper.GetTag(this);
        }
        [System.ComponentModel.BrowsableAttribute(true)]
        [Elrevia.Vcl.Variants.Variant]
        public object Tag // Property
        { 
            [return: Elrevia.Vcl.Variants.Variant]
            get 
            { 
                return GetTag();
            } 
            [param: Elrevia.Vcl.Variants.Variant]
            set 
            { 
                 SetTag(value);
            } 
        }
        protected internal void SetTag([Elrevia.Vcl.Variants.Variant] object Value)
        {
            Elrevia.Vcl.Classes.TComponentHelper.SetTag(this, Value);
        }
        protected internal void ChangeName([Elrevia.Vcl.Classes.TComponentName] string NewName)
        {
            Elrevia.Vcl.Classes.TComponentHelper.ChangeName(this, NewName);
        }
        /// <summary>
        /// The members from here to ChangeComponentName are one-line forwards to TComponentHelper
        /// with this instance as the first argument. The virtual ones let a subclass replace one
        /// step.
        /// </summary>
        virtual protected internal void DefineProperties(Elrevia.Vcl.Classes.TFiler Filer)
        {
            Elrevia.Vcl.Classes.TComponentHelper.DefineProperties(this, Filer);
        }
        void Elrevia.Vcl.Classes.IPersistentHooks.DefineProperties(Elrevia.Vcl.Classes.TFiler Filer)
        {
            this.DefineProperties(Filer);
        }
        virtual protected internal void GetChildren(Elrevia.Vcl.Classes.TGetChildProc Proc, System.ComponentModel.Component Root)
        {
            Elrevia.Vcl.Classes.TComponentHelper.GetChildren(this, Proc, Root);
        }
        void Elrevia.Vcl.Classes.IComponentDesignHooks.GetChildren(Elrevia.Vcl.Classes.TGetChildProc Proc, System.ComponentModel.Component Root)
        {
            this.GetChildren(Proc, Root);
        }
        virtual protected internal System.ComponentModel.Component GetChildOwner()
        {
            return Elrevia.Vcl.Classes.TComponentHelper.GetChildOwner(this);
        }
        System.ComponentModel.Component Elrevia.Vcl.Classes.IComponentDesignHooks.GetChildOwner()
        {
            return this.GetChildOwner();
        }
        virtual protected internal System.ComponentModel.Component GetChildParent()
        {
            return Elrevia.Vcl.Classes.TComponentHelper.GetChildParent(this);
        }
        System.ComponentModel.Component Elrevia.Vcl.Classes.IComponentDesignHooks.GetChildParent()
        {
            return this.GetChildParent();
        }
        virtual protected internal System.MarshalByRefObject GetOwner()
        {
            return Elrevia.Vcl.Classes.TComponentHelper.GetOwner(this);
        }
        System.MarshalByRefObject Elrevia.Vcl.Classes.IPersistentHooks.GetOwner()
        {
            return this.GetOwner();
        }
        protected internal Elrevia.Vcl.Classes.TComponentSite GetSiteObject()
        {
            return Elrevia.Vcl.Classes.TComponentHelper.GetSiteObject(this);
        }
        protected internal void HandleDisposed(object Sender, System.EventArgs Args)
        {
            Elrevia.Vcl.Classes.TComponentHelper.HandleDisposed(this, Sender, Args);
        }
        /// <summary>
        /// Forwards with no connection-specific handling. A removed component is not taken out of
        /// the client or data set lists here.
        /// </summary>
        virtual protected internal void Notification(System.ComponentModel.Component AComponent, Elrevia.Vcl.Classes.TOperation Operation)
        {
            Elrevia.Vcl.Classes.TComponentHelper.Notification(this, AComponent, Operation);
        }
        void Elrevia.Vcl.Classes.IComponentDesignHooks.Notification(System.ComponentModel.Component AComponent, Elrevia.Vcl.Classes.TOperation Operation)
        {
            this.Notification(AComponent, Operation);
        }
        virtual protected internal void PaletteCreated()
        {
            Elrevia.Vcl.Classes.TComponentHelper.PaletteCreated(this);
        }
        void Elrevia.Vcl.Classes.IComponentDesignHooks.PaletteCreated()
        {
            this.PaletteCreated();
        }
        virtual protected internal void ReadState(Elrevia.Vcl.Classes.TReader Reader)
        {
            Elrevia.Vcl.Classes.TComponentHelper.ReadState(this, Reader);
        }
        void Elrevia.Vcl.Classes.IComponentDesignHooks.ReadState(Elrevia.Vcl.Classes.TReader Reader)
        {
            this.ReadState(Reader);
        }
        protected internal void SetAncestor(bool Value)
        {
            Elrevia.Vcl.Classes.TComponentHelper.SetAncestor(this, Value);
        }
        protected internal void SetDesigning(bool Value, bool SetChildren = true)
        {
            Elrevia.Vcl.Classes.TComponentHelper.SetDesigning(this, Value, SetChildren);
        }
        protected internal void SetInline(bool Value)
        {
            Elrevia.Vcl.Classes.TComponentHelper.SetInline(this, Value);
        }
        protected internal void SetDesignInstance(bool Value)
        {
            Elrevia.Vcl.Classes.TComponentHelper.SetDesignInstance(this, Value);
        }
        virtual protected internal void SetChildOrder(System.ComponentModel.Component Child, int Order)
        {
            Elrevia.Vcl.Classes.TComponentHelper.SetChildOrder(this, Child, Order);
        }
        void Elrevia.Vcl.Classes.IComponentDesignHooks.SetChildOrder(System.ComponentModel.Component Child, int Order)
        {
            this.SetChildOrder(Child, Order);
        }
        virtual protected internal void Updating()
        {
            Elrevia.Vcl.Classes.TComponentHelper.Updating(this);
        }
        void Elrevia.Vcl.Classes.IComponentDesignHooks.Updating()
        {
            this.Updating();
        }
        virtual protected internal void Updated()
        {
            Elrevia.Vcl.Classes.TComponentHelper.Updated(this);
        }
        void Elrevia.Vcl.Classes.IComponentDesignHooks.Updated()
        {
            this.Updated();
        }
        virtual protected internal void ValidateRename(System.ComponentModel.Component AComponent, string CurName, string NewName)
        {
            Elrevia.Vcl.Classes.TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
        }
        void Elrevia.Vcl.Classes.IComponentDesignHooks.ValidateRename(System.ComponentModel.Component AComponent, string CurName, string NewName)
        {
            this.ValidateRename(AComponent, CurName, NewName);
        }
        virtual protected internal void ValidateContainer(System.ComponentModel.Component AComponent)
        {
            Elrevia.Vcl.Classes.TComponentHelper.ValidateContainer(this, AComponent);
        }
        void Elrevia.Vcl.Classes.IComponentDesignHooks.ValidateContainer(System.ComponentModel.Component AComponent)
        {
            this.ValidateContainer(AComponent);
        }
        virtual protected internal void ValidateInsert(System.ComponentModel.Component AComponent)
        {
            Elrevia.Vcl.Classes.TComponentHelper.ValidateInsert(this, AComponent);
        }
        void Elrevia.Vcl.Classes.IComponentDesignHooks.ValidateInsert(System.ComponentModel.Component AComponent)
        {
            this.ValidateInsert(AComponent);
        }
        virtual protected internal void WriteState(Elrevia.Vcl.Classes.TWriter Writer)
        {
            Elrevia.Vcl.Classes.TComponentHelper.WriteState(this, Writer);
        }
        void Elrevia.Vcl.Classes.IComponentDesignHooks.WriteState(Elrevia.Vcl.Classes.TWriter Writer)
        {
            this.WriteState(Writer);
        }
        /// <summary>
        /// Public component operations forwarded to the helper with this instance. None of them
        /// touches the connection state or the client lists.
        /// </summary>
        public void DestroyComponents()
        {
            Elrevia.Vcl.Classes.TComponentHelper.DestroyComponents(this);
        }
        public void Destroying()
        {
            Elrevia.Vcl.Classes.TComponentHelper.Destroying(this);
        }
        virtual public bool ExecuteAction(Elrevia.Vcl.Classes.TBasicAction Action)
        {
            return Elrevia.Vcl.Classes.TComponentHelper.ExecuteAction(this, Action);
        }
        public System.ComponentModel.Component FindComponent(string AName)
        {
            return Elrevia.Vcl.Classes.TComponentHelper.FindComponent(this, AName);
        }
        public void FreeNotification(System.ComponentModel.Component AComponent)
        {
            Elrevia.Vcl.Classes.TComponentHelper.FreeNotification(this, AComponent);
        }
        public void RemoveFreeNotification(System.ComponentModel.Component AComponent)
        {
            Elrevia.Vcl.Classes.TComponentHelper.RemoveFreeNotification(this, AComponent);
        }
        virtual public System.ComponentModel.Component GetParentComponent()
        {
            return Elrevia.Vcl.Classes.TComponentHelper.GetParentComponent(this);
        }
        virtual public string GetNamePath()
        {
            return Elrevia.Vcl.Classes.TComponentHelper.GetNamePath(this);
        }
        virtual public bool HasParent()
        {
            return Elrevia.Vcl.Classes.TComponentHelper.HasParent(this);
        }
        public void InsertComponent(System.ComponentModel.Component AComponent)
        {
            Elrevia.Vcl.Classes.TComponentHelper.InsertComponent(this, AComponent);
        }
        public void RemoveComponent(System.ComponentModel.Component AComponent)
        {
            Elrevia.Vcl.Classes.TComponentHelper.RemoveComponent(this, AComponent);
        }
        virtual public void SetParentComponent(System.ComponentModel.Component Value)
        {
            Elrevia.Vcl.Classes.TComponentHelper.SetParentComponent(this, Value);
        }
        public void SetSubComponent(bool IsSubComponent)
        {
            Elrevia.Vcl.Classes.TComponentHelper.SetSubComponent(this, IsSubComponent);
        }
        virtual public bool UpdateAction(Elrevia.Vcl.Classes.TBasicAction Action)
        {
            return Elrevia.Vcl.Classes.TComponentHelper.UpdateAction(this, Action);
        }
        public bool IsImplementorOf(object I)
        {
            return Elrevia.Vcl.Classes.TComponentHelper.IsImplementorOf(this, I);
        }
        public bool ReferenceInterface(object I, Elrevia.Vcl.Classes.TOperation Operation)
        {
            return Elrevia.Vcl.Classes.TComponentHelper.ReferenceInterface(this, I, Operation);
        }
        /// <summary>
        /// These static forwards take the target component as a parameter instead of using this
        /// instance.
        /// </summary>
        static public void ChangeComponentName(System.ComponentModel.Component Instance, string NewName)
        {
            Elrevia.Vcl.Classes.TComponentHelper.ChangeComponentName(Instance, NewName);
        }
        static public void SetComponentParent(System.ComponentModel.Component Instance, System.ComponentModel.Component Parent)
        {
            Elrevia.Vcl.Classes.TComponentHelper.SetComponentParent(Instance, Parent);
        }
        /// <summary>
        /// Copy operations go to the persistent helper rather than to the component helper.
        /// </summary>
        virtual protected internal void AssignTo(System.MarshalByRefObject Dest)
        {
            Elrevia.Vcl.Classes.TPersistentHelper.AssignTo(this, Dest);
        }
        void Elrevia.Vcl.Classes.IPersistentHooks.AssignTo(System.MarshalByRefObject Dest)
        {
            this.AssignTo(Dest);
        }
        virtual public void Assign(System.MarshalByRefObject Source)
        {
            Elrevia.Vcl.Classes.TPersistentHelper.Assign(this, Source);
        }
        virtual public Elrevia.Vcl.Classes.IDesignerNotify GetRootDesigner()
        {
            return Elrevia.Vcl.Classes.TPersistentHelper.GetRootDesigner(this);
        }
        /// <summary>
        /// Free, ClassType and the class-level queries below go to the object helper. The static
        /// ones take a ConnectionClassRef in place of an instance.
        /// </summary>
        public void Free()
        {
            Elrevia.Delphi.System.TObjectHelper.Free(this);
        }
        [return: Elrevia.Delphi.System.TAliasTypeAttribute(typeof(Elrevia.Delphi.System.TClass))]
        public Elrevia.Delphi.System.ClassReference ClassType()
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassType(this);
        }
        static public string ClassName(TCustomConnection.ConnectionClassRef Self)
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassName(Self);
        }
        static public bool ClassNameIs(TCustomConnection.ConnectionClassRef Self, string Name)
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassNameIs(Self, Name);
        }
        [return: Elrevia.Delphi.System.TAliasTypeAttribute(typeof(Elrevia.Delphi.System.TClass))]
        static public Elrevia.Delphi.System.ClassReference ClassParent(TCustomConnection.ConnectionClassRef Self)
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassParent(Self);
        }
        static public System.Type ClassInfo(TCustomConnection.ConnectionClassRef Self)
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassInfo(Self);
        }
        static public bool InheritsFrom(TCustomConnection.ConnectionClassRef Self, Elrevia.Delphi.System.ClassReference AClass)
        {
            return Elrevia.Delphi.System.TObjectHelper.InheritsFrom(Self, AClass);
        }
        static public System.Reflection.MemberInfo MethodAddress(TCustomConnection.ConnectionClassRef Self, string AName)
        {
            return Elrevia.Delphi.System.TObjectHelper.MethodAddress(Self, AName);
        }
        static public string MethodName(TCustomConnection.ConnectionClassRef Self, System.Reflection.MemberInfo ACode)
        {
            return Elrevia.Delphi.System.TObjectHelper.MethodName(Self, ACode);
        }
        public object FieldAddress(string AName)
        {
            return Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName);
        }
        public void Dispatch(ref object Message)
        {
            Elrevia.Delphi.System.TObjectHelper.Dispatch(this, ref Message);
        }
        /// <summary>
        /// Forces the static constructor of Unit to run before this class is first used.
        /// </summary>
        static TCustomConnection() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
        /// <summary>
        /// Class reference object whose FInstanceTypeHandle names TCustomConnection.
        /// CreateConnection builds an instance from it and is virtual, so a derived reference can
        /// build another type.
        /// </summary>
        [System.CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public class ConnectionClassRef : Elrevia.Delphi.System.ClassReference
        {
            /// <summary>
            /// Single shared instance, created by the static constructor.
            /// </summary>
            public static ConnectionClassRef Prototype;
            public ConnectionClassRef()
            {
                this.FInstanceTypeHandle = typeof(TCustomConnection).TypeHandle;
            }
            /// <summary>
            /// Creates Prototype first and then forces TCustomConnection's static constructor,
            /// which in turn runs Unit's.
            /// </summary>
            static ConnectionClassRef()
            {
                Prototype = new ConnectionClassRef();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCustomConnection).TypeHandle);
            }
            /// <summary>
            /// Returns object, so callers must cast the result. This base version builds a
            /// TCustomConnection with the given owner.
            /// </summary>
            virtual public object CreateConnection(System.ComponentModel.Component AOwner)
            {
                return new TCustomConnection(AOwner);
            }
            /// <summary>
            /// Forwards to the component helper, passing the class reference rather than an
            /// instance.
            /// </summary>
            virtual protected internal void UpdateRegistry(bool Register, string ClassID, string ProgID)
            {
                Elrevia.Vcl.Classes.TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
            }
        }
    }
}
