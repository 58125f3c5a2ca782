/*
 * Collects trace messages from a TSQLConnection into a string list and, optionally, a log file.
 * Setting SQLConnection registers the monitor with that connection. Turning Active on hands the
 * connection the stored callbackEvent delegate, and each callback then runs through
 * InvokeCallBack. InvokeCallBack filters by traceFlags, lets OnTrace change the decision, appends
 * to traceList up to MaxTraceCount, raises OnLogTrace and may auto-save. An Active value read
 * during streaming waits in streamedActive until SetStreamedActive applies it. Most remaining
 * members forward component and persistence behaviour to TComponentHelper, TPersistentHelper and
 * TObjectHelper.
 */
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.DBXpress;
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;


namespace Elrevia.Vcl.SqlExpr
{
    [RootDesignerSerializer("", "", false)]
    public class TSQLMonitor : Component, IDisposable, __nf5c2e5201f92e8f1eee2e061, __n25f2fd84ce619450d147d096
    {
        /// <summary>
        /// Bit masks tested against the value from TComponentHelper.get_ComponentState. Each check
        /// ANDs in one mask and compares with zero, so several states can hold at once.
        /// </summary>
        private const int ComponentStateLoading = 1;
        private const int ComponentStateReading = 2;
        private const int ComponentStateDestroying = 8;
        private const int ComponentStateDesigning = 16;

        /// <summary>
        /// Set only during SwitchConnection, and tells SetSQLConnection not to unregister from the
        /// outgoing connection.
        /// </summary>
        private bool switchingConnection;
        /// <summary>
        /// Active value read while the component is being streamed in; SetStreamedActive applies it
        /// later.
        /// </summary>
        private bool streamedActive;
        private bool active;
        private bool autoSave;
        private string fileName;
        /// <summary>
        /// The constructor sets this to -1, which means no limit on stored messages.
        /// </summary>
        private int maxTraceCount;
        private TTraceEvent onTrace;
        private TTraceLogEvent onLogTrace;
        private TSQLConnection sqlConnection;
        /// <summary>
        /// Treated as a bit set indexed by TSQLTraceFlag values to select which callback types are
        /// logged; zero means every type is logged.
        /// </summary>
        private TSQLTraceFlags traceFlags;
        private TStrings traceList;
        /// <summary>
        /// Bound to InvokeCallBack once in the constructor, so the same delegate instance is handed
        /// to the connection on every activation.
        /// </summary>
        private TSQLCallbackEvent callbackEvent;
        /// <summary>
        /// Stops Dispose from running its teardown a second time.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// While Active at run time, calls DatabaseError with the SMonitorActive entry. In the
        /// designer or while loading, it switches the monitor off instead so the caller can
        /// continue. SetSQLConnection calls this before it swaps connections.
        /// </summary>
        internal void CheckInactive()
        {
            if (Active)
            {
                if (((int)TComponentHelper.get_ComponentState(this) & ComponentStateDesigning) != 0 || ((int)TComponentHelper.get_ComponentState(this) & ComponentStateLoading) != 0)
                    SetActive(false);
                else
                    Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.SqlConst.Unit), "Elrevia.Vcl.SqlConst:SMonitorActive"), this);
            }
        }
        internal int GetTraceCount()
        {
            return this.traceList.Count;
        }
        /// <summary>
        /// The connection calls this for each trace message. CBInfo points at unmanaged memory
        /// holding a SQLTRACEDesc, which is copied into a managed struct before use. Every path
        /// returns cbrUSEDEF, including the destroying case, where the message is ignored.
        /// </summary>
        protected internal CBRType InvokeCallBack(int CallType, IntPtr CBInfo)
        {
            bool logTrace = false;
            CBRType result = CBRType.cbrUSEDEF;
            if (((int)TComponentHelper.get_ComponentState(this) & ComponentStateDestroying) == 0)
            {
                SQLTRACEDesc desc = (SQLTRACEDesc)Marshal.PtrToStructure(CBInfo, typeof(SQLTRACEDesc));
                // Only the low byte of CallType is used as the flag number.
                TSQLTraceFlag flag = (TSQLTraceFlag)(byte)CallType;
                int traced;
                // A message is traced when its flag's bit is set in the low 16 bits of traceFlags,
                // or when traceFlags is zero; flags 16 and above always test as unset. Example:
                // with only bit 3 set (traceFlags 8), CallType 3 gives 8 & 8 = 8 and is traced.
                // CallType 5 gives 8 & 32 = 0 with nonzero flags and is skipped. With traceFlags
                // 0, both are traced.
                if (((byte)flag < 16 ? (int)(ushort)this.traceFlags & (1 << (int)(byte)flag) : 0) == 0 && this.traceFlags != 0)
                    traced = 0;
                else
                    traced = 1;
                logTrace = traced != 0;
                // OnTrace always fires, even for filtered-out messages, and gets the decision by
                // ref. The value it writes back is carried into logTrace.
                Trace(ref desc, ref logTrace);
                if (logTrace)
                {
                    // The cap limits storage only. With MaxTraceCount 2 and two lines held, a
                    // third message is not added, yet OnLogTrace still fires and auto-save still
                    // runs. -1 disables the cap; 0 or any other negative value stores nothing
                    // because TraceCount < value never holds.
                    if (this.maxTraceCount == -1 || this.TraceCount < this.maxTraceCount)
                        this.traceList.Add(desc.pszTrace);
                    // OnLogTrace gets the descriptor by ref after the list update, so anything it
                    // changes in desc does not reach the stored line.
                    if (this.onLogTrace != null)
                        this.onLogTrace(this, ref desc);
                    // Auto-save passes an empty name so SaveToFile falls back to the FileName
                    // property, and the list is saved again after every logged message.
                    if (this.autoSave && Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(this.fileName, "") != 0)
                        this.SaveToFile("");
                }
            }
            return result;
        }
        /// <summary>
        /// Applies a change to Active. While reading from a stream the value is only remembered.
        /// Outside destruction, a missing SQLConnection is reported through DatabaseError with
        /// SConnectionNameMissing. Otherwise activation first makes sure the log file exists, then
        /// the trace callback is hooked or unhooked on the connection, and only then is the new
        /// state recorded.
        /// </summary>
        protected internal void SetActive(bool Value)
        {
            if (this.active != Value)
            {
                if (((int)TComponentHelper.get_ComponentState(this) & ComponentStateReading) != 0)
                    this.streamedActive = Value;
                else if (((int)TComponentHelper.get_ComponentState(this) & ComponentStateDestroying) == 0 && this.sqlConnection == null)
                    Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.SqlConst.Unit), "Elrevia.Vcl.SqlConst:SConnectionNameMissing"), (Component)null);
                else
                {
                    // When activating and the named file does not exist yet, it is created and
                    // closed at once, so the log file is present before any message arrives; an
                    // existing file is left untouched.
                    if (Value && Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(this.FileName, "") != 0 && !Elrevia.Vcl.SysUtils.Unit.FileExists(this.FileName))
                    {
                        FileStream stream = Elrevia.Vcl.SysUtils.Unit.FileCreate(this.FileName);
                        // A null stream from FileCreate means creation failed; DatabaseErrorFmt
                        // gets the SCannotCreateFile format with the file name as its single
                        // argument.
                        if (stream == null)
                        {
                            string format = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.SqlConst.Unit), "Elrevia.Vcl.SqlConst:SCannotCreateFile");
                            object[] args = new object[1];
                            args[0] = this.FileName;
                            Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(format, args, (Component)null);
                        }
                        else
                            Elrevia.Vcl.SysUtils.Unit.FileClose(stream);
                    }
                    // This null check matters during destruction, where the missing-connection
                    // check above is skipped and the state can change with no connection.
                    if (this.sqlConnection != null)
                    {
                        // Deactivation passes a null delegate and 0, which detaches this monitor's
                        // callback from the connection.
                        if (Value)
                            this.sqlConnection.SetTraceCallbackEvent(this.callbackEvent, 1);
                        else
                            this.sqlConnection.SetTraceCallbackEvent((TSQLCallbackEvent)null, 0);
                    }
                    this.active = Value;
                }
            }
        }
        /// <summary>
        /// Moves the monitor to another connection and keeps its Active state. CheckInactive runs
        /// first, so at run time an active monitor hits the SMonitorActive error; SwitchConnection
        /// deactivates first to avoid that. The old connection is unregistered unless a switch is
        /// in progress. The new one is then registered, and Active is restored to wasActive.
        /// </summary>
        protected internal void SetSQLConnection(TSQLConnection Value)
        {
            // Setting the current connection again does nothing, so the monitor is not registered
            // twice.
            if (!object.Equals((object)Value, (object)this.sqlConnection))
            {
                bool wasActive = this.Active;
                CheckInactive();
                if (this.sqlConnection != null && !this.switchingConnection)
                    this.SQLConnection.UnregisterTraceMonitor((object)this);
                this.sqlConnection = Value;
                if (this.sqlConnection != null)
                {
                    this.sqlConnection.RegisterTraceMonitor((object)this);
                    // Restoring goes through SetActive, so reactivating hooks the callback on the
                    // new connection. With a null Value this block is skipped and Active stays as
                    // CheckInactive left it.
                    this.Active = wasActive;
                }
            }
        }
        /// <summary>
        /// Only a streamed true is applied, because the monitor starts inactive.
        /// </summary>
        protected internal void SetStreamedActive()
        {
            if (this.streamedActive)
                SetActive(true);
        }
        /// <summary>
        /// Copies Value's contents into the existing list instead of adopting Value. The monitor
        /// keeps owning traceList and the caller keeps Value. EndUpdate sits in finally so the list
        /// does not stay in update mode if Assign fails.
        /// </summary>
        protected internal void SetTraceList(TStrings Value)
        {
            if (!object.Equals((object)this.traceList, (object)Value))
            {
                this.traceList.BeginUpdate();
                try
                {
                    this.traceList.Assign((MarshalByRefObject)Value);
                }
                finally
                {
                    this.traceList.EndUpdate();
                }
            }
        }
        /// <summary>
        /// Only stores the name; the file is created on the next activation, not here.
        /// </summary>
        protected internal void SetFileName([In] string Value)
        {
            this.fileName = Value;
        }
        /// <summary>
        /// Moves an active monitor to another connection. It deactivates first so CheckInactive
        /// passes, and it sets switchingConnection so SetSQLConnection leaves the outgoing
        /// connection registered. It reactivates only when the new connection is not null; with a
        /// null Value, the monitor ends up inactive.
        /// </summary>
        protected internal void SwitchConnection([In] TSQLConnection Value)
        {
            this.switchingConnection = true;
            bool wasActive = this.Active;
            if (wasActive)
                this.SetActive(false);
            // SetSQLConnection sees Active already false and leaves the monitor off; the SetActive
            // call that follows turns it back on.
            this.SQLConnection = Value;
            if (wasActive && Value != null)
                this.SetActive(true);
            this.switchingConnection = false;
        }
        /// <summary>
        /// Subclasses may override this to change the descriptor or the log decision. The default
        /// forwards both by ref to OnTrace when a handler is set.
        /// </summary>
        protected internal virtual void Trace(ref SQLTRACEDesc Desc, ref bool LogTrace)
        {
            if (this.onTrace != null)
                this.onTrace(this, ref Desc, ref LogTrace);
        }
        /// <summary>
        /// Forces the static constructor of the Unit type before any monitor is used.
        /// </summary>
        static TSQLMonitor()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
        /// <summary>
        /// Sets up the component through TComponentHelper.Create, then creates the owned trace
        /// list. It sets MaxTraceCount to -1 (unlimited) and builds the callback delegate once.
        /// </summary>
        public TSQLMonitor(Component AOwner)
        {
            TComponentHelper.Create(this, AOwner);
            this.traceList = (TStrings)new TStringList();
            this.maxTraceCount = -1;
            this.callbackEvent = new TSQLCallbackEvent(this.InvokeCallBack);
        }
        /// <summary>
        /// Tears down in an order that avoids errors. Deactivating first unhooks the callback, and
        /// it lets SetSQLConnection(null) pass CheckInactive at run time and unregister from the
        /// connection. base.Dispose follows, and the trace list is freed last.
        /// </summary>
        public new virtual void Dispose()
        {
            if (this.disposed)
                return;
            if (this.Active)
                this.SetActive(false);
            this.SetSQLConnection((TSQLConnection)null);
            base.Dispose();
            // FreeAndNil takes a ref object, so the list goes through a local, and the cast back
            // stores whatever FreeAndNil left in it.
            object list = this.traceList;
            Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref list);
            this.traceList = list as TStrings;
            this.disposed = true;
        }
        /// <summary>
        /// Uses AFileName first and the FileName property as the fallback. DatabaseError is called
        /// with SFileNameBlank only when both fail the check against "".
        /// </summary>
        public void LoadFromFile(string AFileName)
        {
            if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(AFileName, "") != 0)
                this.traceList.LoadFromFile(AFileName);
            else if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(this.fileName, "") != 0)
                this.traceList.LoadFromFile(this.fileName);
            else
                Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SFileNameBlank"), (Component)null);
        }
        /// <summary>
        /// Same fallback as LoadFromFile; InvokeCallBack calls this with an empty name so auto-save
        /// goes to FileName.
        /// </summary>
        public void SaveToFile(string AFileName)
        {
            if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(AFileName, "") != 0)
                this.traceList.SaveToFile(AFileName);
            else if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(this.fileName, "") != 0)
                this.traceList.SaveToFile(this.fileName);
            else
                Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SFileNameBlank"), (Component)null);
        }
        /// <summary>
        /// Not validated. -1 means unlimited, and 0 or any other negative value prevents storing.
        /// Lowering it below TraceCount keeps the existing lines but adds no more.
        /// </summary>
        [Browsable(false)]
        public int MaxTraceCount
        {
            get
            {
                return this.maxTraceCount;
            }
            set
            {
                this.maxTraceCount = value;
            }
        }
        /// <summary>
        /// Live count of traceList, not of messages received; filtered and capped messages are not
        /// included.
        /// </summary>
        [Browsable(false)]
        public int TraceCount
        {
            get
            {
                return this.GetTraceCount();
            }
        }
        /// <summary>
        /// Setting goes through SetActive, so during streaming the value is only recorded, and
        /// without a connection an error is reported.
        /// </summary>
        [Browsable(true)]
        [DefaultValue((short)0)]
        public bool Active
        {
            get
            {
                return this.active;
            }
            set
            {
                this.SetActive(value);
            }
        }
        [Browsable(true)]
        [DefaultValue((short)0)]
        public bool AutoSave
        {
            get
            {
                return this.autoSave;
            }
            set
            {
                this.autoSave = value;
            }
        }
        /// <summary>
        /// Changing the name while active does not create the new file; that happens only on
        /// activation.
        /// </summary>
        [Browsable(true)]
        public string FileName
        {
            get
            {
                return this.fileName;
            }
            [param: In]
            set
            {
                this.SetFileName(value);
            }
        }
        /// <summary>
        /// MethodImplOptions.Synchronized makes these accessors lock on this instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TTraceLogEvent get_OnLogTrace()
        {
            return this.onLogTrace;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnLogTrace(TTraceLogEvent Value)
        {
            this.onLogTrace = Value;
        }
        /// <summary>
        /// Holds one handler only. Add replaces any previous handler instead of combining
        /// delegates, and remove clears it only when given the stored delegate itself, compared by
        /// reference.
        /// </summary>
        public event TTraceLogEvent OnLogTrace
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.set_OnLogTrace(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if ((object)this.get_OnLogTrace() == (object)value)
                    this.set_OnLogTrace((TTraceLogEvent)null);
            }
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TTraceEvent get_OnTrace()
        {
            return this.onTrace;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnTrace(TTraceEvent Value)
        {
            this.onTrace = Value;
        }
        /// <summary>
        /// Same single-handler rule as OnLogTrace: a second add replaces the first.
        /// </summary>
        public event TTraceEvent OnTrace
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.set_OnTrace(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                if ((object)this.get_OnTrace() == (object)value)
                    this.set_OnTrace((TTraceEvent)null);
            }
        }
        /// <summary>
        /// Returns the live list, so callers can read or edit the stored messages directly.
        /// </summary>
        public TStrings get_TraceList()
        {
            return this.traceList;
        }
        public void set_TraceList(TStrings Value)
        {
            this.SetTraceList(Value);
        }
        public bool stored_TraceList()
        {
            return false;
        }
        /// <summary>
        /// Assignment goes through SetSQLConnection and therefore through CheckInactive; at run
        /// time, use SwitchConnection while Active.
        /// </summary>
        [Browsable(true)]
        public TSQLConnection SQLConnection
        {
            get
            {
                return this.sqlConnection;
            }
            set
            {
                this.SetSQLConnection(value);
            }
        }
        /// <summary>
        /// Name, Tag and the lifecycle members below pass this monitor to TComponentHelper, which
        /// does the work.
        /// </summary>
        [return: TComponentName]
        protected internal string GetName()
        {
            return TComponentHelper.GetName(this);
        }
        [return: TComponentName]
        public string get_Name()
        {
            return this.GetName();
        }
        protected internal virtual void SetName([In][TComponentName] string NewName)
        {
            TComponentHelper.SetName(this, NewName);
        }
        /// <summary>
        /// The explicit __nf5c2e5201f92e8f1eee2e061 implementations forward to the protected
        /// virtual methods, so subclass overrides are reached through the interface as well.
        /// </summary>
        void __nf5c2e5201f92e8f1eee2e061.SetName(string NewName)
        {
            this.SetName(NewName);
        }
        public void set_Name([In][TComponentName] string NewName)
        {
            this.SetName(NewName);
        }
        public bool stored_Name()
        {
            return TComponentHelper.stored_Name(this);
        }
        [return: Elrevia.Vcl.Variants.Variant]
        protected internal object GetTag()
        {
            return TComponentHelper.GetTag(this);
        }
        [Browsable(true)]
        [Elrevia.Vcl.Variants.Variant]
        public object Tag
        {
            [return: Elrevia.Vcl.Variants.Variant]
            get
            {
                return this.GetTag();
            }
            [param: Elrevia.Vcl.Variants.Variant]
            set
            {
                this.SetTag(value);
            }
        }
        protected internal void SetTag([Elrevia.Vcl.Variants.Variant] object Value)
        {
            TComponentHelper.SetTag(this, Value);
        }
        protected internal void ChangeName([In][TComponentName] string NewName)
        {
            TComponentHelper.ChangeName(this, NewName);
        }
        protected internal virtual void DefineProperties(TFiler Filer)
        {
            TComponentHelper.DefineProperties(this, Filer);
        }
        /// <summary>
        /// The __n25f2fd84ce619450d147d096 members forward in the same way, to DefineProperties,
        /// GetOwner and AssignTo.
        /// </summary>
        void __n25f2fd84ce619450d147d096.DefineProperties(TFiler Filer)
        {
            this.DefineProperties(Filer);
        }
        protected internal virtual void GetChildren(TGetChildProc Proc, Component Root)
        {
            TComponentHelper.GetChildren(this, Proc, Root);
        }
        void __nf5c2e5201f92e8f1eee2e061.GetChildren(TGetChildProc Proc, Component Root)
        {
            this.GetChildren(Proc, Root);
        }
        protected internal virtual Component GetChildOwner()
        {
            return TComponentHelper.GetChildOwner(this);
        }
        Component __nf5c2e5201f92e8f1eee2e061.GetChildOwner()
        {
            return this.GetChildOwner();
        }
        protected internal virtual Component GetChildParent()
        {
            return TComponentHelper.GetChildParent(this);
        }
        Component __nf5c2e5201f92e8f1eee2e061.GetChildParent()
        {
            return this.GetChildParent();
        }
        protected internal virtual MarshalByRefObject GetOwner()
        {
            return TComponentHelper.GetOwner(this);
        }
        MarshalByRefObject __n25f2fd84ce619450d147d096.GetOwner()
        {
            return this.GetOwner();
        }
        protected internal TComponentSite GetSiteObject()
        {
            return TComponentHelper.GetSiteObject(this);
        }
        protected internal void HandleDisposed(object Sender, EventArgs Args)
        {
            TComponentHelper.HandleDisposed(this, Sender, Args);
        }
        protected internal virtual void Loaded()
        {
            TComponentHelper.Loaded(this);
        }
        void __nf5c2e5201f92e8f1eee2e061.Loaded()
        {
            this.Loaded();
        }
        protected internal virtual void Notification(Component AComponent, TOperation Operation)
        {
            TComponentHelper.Notification(this, AComponent, Operation);
        }
        void __nf5c2e5201f92e8f1eee2e061.Notification(Component AComponent, TOperation Operation)
        {
            this.Notification(AComponent, Operation);
        }
        protected internal virtual void PaletteCreated()
        {
            TComponentHelper.PaletteCreated(this);
        }
        void __nf5c2e5201f92e8f1eee2e061.PaletteCreated()
        {
            this.PaletteCreated();
        }
        protected internal virtual void ReadState(TReader Reader)
        {
            TComponentHelper.ReadState(this, Reader);
        }
        void __nf5c2e5201f92e8f1eee2e061.ReadState(TReader Reader)
        {
            this.ReadState(Reader);
        }
        protected internal void SetAncestor(bool Value)
        {
            TComponentHelper.SetAncestor(this, Value);
        }
        protected internal void SetDesigning(bool Value, [DefaultParameterValue(true)] bool SetChildren)
        {
            TComponentHelper.SetDesigning(this, Value, SetChildren);
        }
        protected internal void SetInline(bool Value)
        {
            TComponentHelper.SetInline(this, Value);
        }
        protected internal void SetDesignInstance(bool Value)
        {
            TComponentHelper.SetDesignInstance(this, Value);
        }
        protected internal virtual void SetChildOrder(Component Child, int Order)
        {
            TComponentHelper.SetChildOrder(this, Child, Order);
        }
        void __nf5c2e5201f92e8f1eee2e061.SetChildOrder(Component Child, int Order)
        {
            this.SetChildOrder(Child, Order);
        }
        protected internal virtual void Updating()
        {
            TComponentHelper.Updating(this);
        }
        void __nf5c2e5201f92e8f1eee2e061.Updating()
        {
            this.Updating();
        }
        protected internal virtual void Updated()
        {
            TComponentHelper.Updated(this);
        }
        void __nf5c2e5201f92e8f1eee2e061.Updated()
        {
            this.Updated();
        }
        protected internal virtual void ValidateRename(Component AComponent, [In] string CurName, [In] string NewName)
        {
            TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
        }
        void __nf5c2e5201f92e8f1eee2e061.ValidateRename(Component AComponent, string CurName, string NewName)
        {
            this.ValidateRename(AComponent, CurName, NewName);
        }
        protected internal virtual void ValidateContainer(Component AComponent)
        {
            TComponentHelper.ValidateContainer(this, AComponent);
        }
        void __nf5c2e5201f92e8f1eee2e061.ValidateContainer(Component AComponent)
        {
            this.ValidateContainer(AComponent);
        }
        protected internal virtual void ValidateInsert(Component AComponent)
        {
            TComponentHelper.ValidateInsert(this, AComponent);
        }
        void __nf5c2e5201f92e8f1eee2e061.ValidateInsert(Component AComponent)
        {
            this.ValidateInsert(AComponent);
        }
        protected internal virtual void WriteState(TWriter Writer)
        {
            TComponentHelper.WriteState(this, Writer);
        }
        void __nf5c2e5201f92e8f1eee2e061.WriteState(TWriter Writer)
        {
            this.WriteState(Writer);
        }
        public void DestroyComponents()
        {
            TComponentHelper.DestroyComponents(this);
        }
        public void Destroying()
        {
            TComponentHelper.Destroying(this);
        }
        public virtual bool ExecuteAction(TBasicAction Action)
        {
            return TComponentHelper.ExecuteAction(this, Action);
        }
        public Component FindComponent([In] string AName)
        {
            return TComponentHelper.FindComponent(this, AName);
        }
        public void FreeNotification(Component AComponent)
        {
            TComponentHelper.FreeNotification(this, AComponent);
        }
        public void RemoveFreeNotification(Component AComponent)
        {
            TComponentHelper.RemoveFreeNotification(this, AComponent);
        }
        public virtual Component GetParentComponent()
        {
            return TComponentHelper.GetParentComponent(this);
        }
        public virtual string GetNamePath()
        {
            return TComponentHelper.GetNamePath(this);
        }
        public virtual bool HasParent()
        {
            return TComponentHelper.HasParent(this);
        }
        public void InsertComponent(Component AComponent)
        {
            TComponentHelper.InsertComponent(this, AComponent);
        }
        public void RemoveComponent(Component AComponent)
        {
            TComponentHelper.RemoveComponent(this, AComponent);
        }
        public virtual void SetParentComponent(Component Value)
        {
            TComponentHelper.SetParentComponent(this, Value);
        }
        public void SetSubComponent(bool IsSubComponent)
        {
            TComponentHelper.SetSubComponent(this, IsSubComponent);
        }
        public virtual bool UpdateAction(TBasicAction Action)
        {
            return TComponentHelper.UpdateAction(this, Action);
        }
        public bool IsImplementorOf([In] object I)
        {
            return TComponentHelper.IsImplementorOf(this, I);
        }
        public bool ReferenceInterface([In] object I, TOperation Operation)
        {
            return TComponentHelper.ReferenceInterface(this, I, Operation);
        }
        public static void ChangeComponentName(Component Instance, [In] string NewName)
        {
            TComponentHelper.ChangeComponentName(Instance, NewName);
        }
        public static void SetComponentParent(Component Instance, Component Parent)
        {
            TComponentHelper.SetComponentParent(Instance, Parent);
        }
        protected internal virtual void AssignTo(MarshalByRefObject Dest)
        {
            TPersistentHelper.AssignTo((MarshalByRefObject)this, Dest);
        }
        void __n25f2fd84ce619450d147d096.AssignTo(MarshalByRefObject Dest)
        {
            this.AssignTo(Dest);
        }
        public virtual void Assign(MarshalByRefObject Source)
        {
            TPersistentHelper.Assign((MarshalByRefObject)this, Source);
        }
        public virtual IDesignerNotify GetRootDesigner()
        {
            return TPersistentHelper.GetRootDesigner((MarshalByRefObject)this);
        }
        public void Free()
        {
            TObjectHelper.Free((object)this);
        }
        [return: TAliasType(typeof(TClass))]
        public __na21253d601aa31a4612b438b ClassType()
        {
            return TObjectHelper.ClassType((object)this);
        }
        /// <summary>
        /// Class-level queries take the monitor's class reference as Self and cast it to
        /// __na21253d601aa31a4612b438b for TObjectHelper.
        /// </summary>
        public static string ClassName(TSQLMonitor.MetaTSQLMonitor Self)
        {
            return TObjectHelper.ClassName((__na21253d601aa31a4612b438b)Self);
        }
        public static bool ClassNameIs(TSQLMonitor.MetaTSQLMonitor Self, [In] string Name)
        {
            return TObjectHelper.ClassNameIs((__na21253d601aa31a4612b438b)Self, Name);
        }
        [return: TAliasType(typeof(TClass))]
        public static __na21253d601aa31a4612b438b ClassParent(TSQLMonitor.MetaTSQLMonitor Self)
        {
            return TObjectHelper.ClassParent((__na21253d601aa31a4612b438b)Self);
        }
        public static Type ClassInfo(TSQLMonitor.MetaTSQLMonitor Self)
        {
            return TObjectHelper.ClassInfo((__na21253d601aa31a4612b438b)Self);
        }
        public static bool InheritsFrom(TSQLMonitor.MetaTSQLMonitor Self, __na21253d601aa31a4612b438b AClass)
        {
            return TObjectHelper.InheritsFrom((__na21253d601aa31a4612b438b)Self, AClass);
        }
        public static MemberInfo MethodAddress(TSQLMonitor.MetaTSQLMonitor Self, [In] string AName)
        {
            return TObjectHelper.MethodAddress((__na21253d601aa31a4612b438b)Self, AName);
        }
        public static string MethodName(TSQLMonitor.MetaTSQLMonitor Self, MemberInfo ACode)
        {
            return TObjectHelper.MethodName((__na21253d601aa31a4612b438b)Self, ACode);
        }
        public object FieldAddress([In] string AName)
        {
            return TObjectHelper.FieldAddress((object)this, AName);
        }
        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch((object)this, ref Message);
        }
        /// <summary>
        /// Class reference for TSQLMonitor. The shared Instance records the type handle and
        /// constructs owned monitors through __n44d8890f883820620ec58307. It forwards registry
        /// updates to TComponentHelper.UpdateRegistry.
        /// </summary>
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class MetaTSQLMonitor : __na21253d601aa31a4612b438b
        {
            internal static MetaTSQLMonitor Instance;

            public MetaTSQLMonitor()
            {
                this.FInstanceTypeHandle = typeof(TSQLMonitor).TypeHandle;
            }
            public virtual object __n44d8890f883820620ec58307(Component AOwner)
            {
                return new TSQLMonitor(AOwner);
            }
            protected internal virtual void UpdateRegistry(bool Register, [In] string ClassID, [In] string ProgID)
            {
                TComponentHelper.UpdateRegistry((__na21253d601aa31a4612b438b)this, Register, ClassID, ProgID);
            }
            static MetaTSQLMonitor()
            {
                // Instance is assigned before TSQLMonitor's static constructor is forced, and that
                // constructor in turn forces Unit's.
                MetaTSQLMonitor.Instance = new MetaTSQLMonitor();
                RuntimeHelpers.RunClassConstructor(typeof(TSQLMonitor).TypeHandle);
            }
        }
    }
}
