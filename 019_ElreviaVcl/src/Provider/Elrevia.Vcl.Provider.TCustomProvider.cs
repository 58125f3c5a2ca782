/*
 * Wraps a data provider's five request paths (records, single row, execute, parameters, applying
 * updates) in a fixed sequence of a before-hook, a virtual worker, and an after-hook. Each public
 * request method first calls a DoBefore… method, then the matching Internal… virtual, then a
 * DoAfter… method. The caller's OwnerData travels by reference through both hooks, so a
 * before-handler can leave a value for the after-handler. Each hook raises at most one handler,
 * stored in a private field behind a synchronized get_/set_ pair and an event whose add replaces
 * rather than combines. The rest of the class forwards component, persistence and class-reference
 * services to the TComponentHelper, TPersistentHelper and TObjectHelper helpers, and registers the
 * provider with an owning IProviderContainer for its lifetime.
 */
namespace Elrevia.Vcl.Provider {
    using System;
    using Elrevia.Delphi;
    using Elrevia.Vcl;
    using Elrevia.Vcl.Classes;
    using System.Runtime.CompilerServices;
    using System.Reflection;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using Elrevia.Vcl.Db;
    using Elrevia.Vcl.Variants;
    using System.ComponentModel.Design.Serialization;
    using Elrevia.Delphi.System;
    using Elrevia.Vcl.DBClient;
    
    
    [RootDesignerSerializerAttribute("", "", false)]
    public abstract partial class TCustomProvider : System.ComponentModel.Component, System.IDisposable, Elrevia.Vcl.Classes.IComponentDesignHooks, Elrevia.Vcl.Classes.IPersistentHooks {
        
        /// <summary>
        /// Fetches only the metadata packet by running the full GetRecords pipeline with a count of
        /// -1 and the grMetaData option. The before/after GetRecords handlers therefore fire here
        /// too, and any Params are replaced afterwards just as in a normal fetch.
        /// </summary>
        [return: Elrevia.Vcl.Variants.OleVariant()]
        internal object GetMetaData() {
            // The enum is held as a typed local and then cast to int, because the public
            // GetRecords overload takes options as a plain int.
            Elrevia.Vcl.Provider.TGetRecordOptions _Options = Elrevia.Vcl.Provider.TGetRecordOptions.grMetaData;
            int _RecsOut;
            // The record count returned through _RecsOut is discarded; only the packet itself is
            // returned.
            return this.GetRecords(-1, out _RecsOut, ((int)(_Options)));
        }
        
        /// <summary>
        /// Worker that subclasses override to produce the record packet. This base version reports
        /// zero records and returns the null variant, so a provider that does not override it
        /// yields an empty result rather than an error. Params is passed by reference so an
        /// override may rewrite it before the after-hook runs.
        /// </summary>
        [return: Elrevia.Vcl.Variants.OleVariant()]
        protected internal virtual object InternalGetRecords(int Count, out int RecsOut, Elrevia.Vcl.Provider.TGetRecordOptions Options, [ System.Runtime.InteropServices.InAttribute()] string CommandText, [ Elrevia.Vcl.Variants.OleVariantAttribute()] ref object Params) {
            // RecsOut is an out parameter, so it must be assigned on every path, even when no data
            // is produced.
            RecsOut = 0;
            return Elrevia.Vcl.Variants.Unit.Null();
        }
        
        /// <summary>
        /// Base row fetch for RowRequest: returns the null variant and ignores both arguments until
        /// a subclass overrides it.
        /// </summary>
        [return: Elrevia.Vcl.Variants.OleVariant()]
        protected internal virtual object InternalRowRequest([ System.Runtime.InteropServices.InAttribute()] [ Elrevia.Vcl.Variants.OleVariantAttribute()] object Row, Elrevia.Vcl.DBClient.TFetchOptions RequestType) {
            return Elrevia.Vcl.Variants.Unit.Null();
        }
        
        /// <summary>
        /// Base command execution does nothing, so Execute on an unextended provider only raises
        /// its hooks and then reads back parameters.
        /// </summary>
        protected internal virtual void InternalExecute([ System.Runtime.InteropServices.InAttribute()] string CommandText, [ Elrevia.Vcl.Variants.OleVariantAttribute()] ref object Params) {
        }
        
        /// <summary>
        /// Returns the provider's parameters filtered by the Types set. The default parameter value
        /// includes every parameter kind, so a call without an argument asks for all of them. This
        /// base version always returns the null variant, whatever Types contains.
        /// </summary>
        [return: Elrevia.Vcl.Variants.OleVariant()]
        protected internal virtual object InternalGetParams([ System.Runtime.InteropServices.DefaultParameterValueAttribute(Elrevia.Vcl.Db.TParamTypes.ptUnknown | Elrevia.Vcl.Db.TParamTypes.ptInput | Elrevia.Vcl.Db.TParamTypes.ptOutput | Elrevia.Vcl.Db.TParamTypes.ptInputOutput | Elrevia.Vcl.Db.TParamTypes.ptResult)] Elrevia.Vcl.Db.TParamTypes Types) {
            return Elrevia.Vcl.Variants.Unit.Null();
        }
        
        /// <summary>
        /// Raises AfterApplyUpdates when a handler is set. It runs after InternalApplyUpdates has
        /// returned, and any change the handler makes to OwnerData flows back to the ApplyUpdates
        /// caller.
        /// </summary>
        protected internal virtual void DoAfterApplyUpdates([ Elrevia.Vcl.Variants.OleVariantAttribute()] ref object OwnerData) {
            if ((afterApplyUpdatesHandler != null)) {
                afterApplyUpdatesHandler(this, ref OwnerData);
            }
        }
        
        /// <summary>
        /// Raises BeforeApplyUpdates. A handler can set OwnerData here, and that value is passed on
        /// to InternalApplyUpdates' after-hook and back to the caller.
        /// </summary>
        protected internal virtual void DoBeforeApplyUpdates([ Elrevia.Vcl.Variants.OleVariantAttribute()] ref object OwnerData) {
            if ((beforeApplyUpdatesHandler != null)) {
                beforeApplyUpdatesHandler(this, ref OwnerData);
            }
        }
        
        /// <summary>
        /// Raises AfterExecute once InternalExecute has finished and before Execute reads back
        /// output parameters.
        /// </summary>
        protected internal virtual void DoAfterExecute([ Elrevia.Vcl.Variants.OleVariantAttribute()] ref object OwnerData) {
            if ((afterExecuteHandler != null)) {
                afterExecuteHandler(this, ref OwnerData);
            }
        }
        
        /// <summary>
        /// CommandText and Params are accepted but not passed on to the handler, which receives
        /// only the sender and OwnerData. An override of this method can still inspect or change
        /// Params before InternalExecute runs, because Params is passed by reference.
        /// </summary>
        protected internal virtual void DoBeforeExecute([ System.Runtime.InteropServices.InAttribute()] string CommandText, [ Elrevia.Vcl.Variants.OleVariantAttribute()] ref object Params, [ Elrevia.Vcl.Variants.OleVariantAttribute()] ref object OwnerData) {
            if ((beforeExecuteHandler != null)) {
                beforeExecuteHandler(this, ref OwnerData);
            }
        }
        
        /// <summary>
        /// Raises AfterGetParams after InternalGetParams has built the result that GetParams
        /// returns.
        /// </summary>
        protected internal virtual void DoAfterGetParams([ Elrevia.Vcl.Variants.OleVariantAttribute()] ref object OwnerData) {
            if ((afterGetParamsHandler != null)) {
                afterGetParamsHandler(this, ref OwnerData);
            }
        }
        
        /// <summary>
        /// Raises BeforeGetParams ahead of InternalGetParams.
        /// </summary>
        protected internal virtual void DoBeforeGetParams([ Elrevia.Vcl.Variants.OleVariantAttribute()] ref object OwnerData) {
            if ((beforeGetParamsHandler != null)) {
                beforeGetParamsHandler(this, ref OwnerData);
            }
        }
        
        /// <summary>
        /// Raises AfterGetRecords between InternalGetRecords and the step that overwrites Params
        /// with output parameters. A handler therefore still sees OwnerData before Params is
        /// replaced.
        /// </summary>
        protected internal virtual void DoAfterGetRecords([ Elrevia.Vcl.Variants.OleVariantAttribute()] ref object OwnerData) {
            if ((afterGetRecordsHandler != null)) {
                afterGetRecordsHandler(this, ref OwnerData);
            }
        }
        
        /// <summary>
        /// As with DoBeforeExecute, Count, Options, CommandText and Params reach only an override
        /// of this method; the handler itself gets just the sender and OwnerData.
        /// </summary>
        protected internal virtual void DoBeforeGetRecords(int Count, int Options, [ System.Runtime.InteropServices.InAttribute()] string CommandText, [ Elrevia.Vcl.Variants.OleVariantAttribute()] ref object Params, [ Elrevia.Vcl.Variants.OleVariantAttribute()] ref object OwnerData) {
            if ((beforeGetRecordsHandler != null)) {
                beforeGetRecordsHandler(this, ref OwnerData);
            }
        }
        
        /// <summary>
        /// Raises AfterRowRequest once InternalRowRequest has produced the row result.
        /// </summary>
        protected internal virtual void DoAfterRowRequest([ Elrevia.Vcl.Variants.OleVariantAttribute()] ref object OwnerData) {
            if ((afterRowRequestHandler != null)) {
                afterRowRequestHandler(this, ref OwnerData);
            }
        }
        
        /// <summary>
        /// Raises BeforeRowRequest before the row is fetched.
        /// </summary>
        protected internal virtual void DoBeforeRowRequest([ Elrevia.Vcl.Variants.OleVariantAttribute()] ref object OwnerData) {
            if ((beforeRowRequestHandler != null)) {
                beforeRowRequestHandler(this, ref OwnerData);
            }
        }
        
        /// <summary>
        /// Synchronized on an instance method locks on this object, so reads and writes of the
        /// handler fields are serialized with one another and with the event accessors.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        protected internal Elrevia.Vcl.Provider.TDataRequestEvent get_OnDataRequest() {
            return onDataRequestHandler;
        }
        
        /// <summary>
        /// Stores the DataRequest handler outright; whatever was stored before is dropped.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        protected internal void set_OnDataRequest(Elrevia.Vcl.Provider.TDataRequestEvent _arg_Value) {
            onDataRequestHandler = _arg_Value;
        }
        
        /// <summary>
        /// Single-handler event: at most one delegate is ever stored, and DataRequest calls it
        /// directly.
        /// </summary>
        [BrowsableAttribute(false)]
        protected internal event Elrevia.Vcl.Provider.TDataRequestEvent OnDataRequest {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add {
                // Subscribing overwrites any earlier handler instead of combining delegates, so a
                // second += replaces the first.
                this.set_OnDataRequest(value);
            }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove {
                // Unsubscribing clears the slot only when the given delegate equals the stored
                // one; removing a different handler leaves the current one in place.
                if ((this.get_OnDataRequest() == value)) {
                    this.set_OnDataRequest(null);
                }
            }
        }
        
        
        /// <summary>
        /// Getter for the BeforeApplyUpdates slot that DoBeforeApplyUpdates reads.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        protected internal Elrevia.Vcl.DBClient.TRemoteEvent get_BeforeApplyUpdates() {
            return beforeApplyUpdatesHandler;
        }
        
        /// <summary>
        /// Replaces the BeforeApplyUpdates handler; passing null disables the hook.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        protected internal void set_BeforeApplyUpdates(Elrevia.Vcl.DBClient.TRemoteEvent _arg_Value) {
            beforeApplyUpdatesHandler = _arg_Value;
        }
        
        /// <summary>
        /// Hook raised first in ApplyUpdates. It follows the same replace-on-add,
        /// clear-if-equal-on-remove rule as the other events.
        /// </summary>
        [BrowsableAttribute(false)]
        protected internal event Elrevia.Vcl.DBClient.TRemoteEvent BeforeApplyUpdates {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add {
                // A later subscription replaces the earlier one.
                this.set_BeforeApplyUpdates(value);
            }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove {
                // Only the currently stored delegate can be removed.
                if ((this.get_BeforeApplyUpdates() == value)) {
                    this.set_BeforeApplyUpdates(null);
                }
            }
        }
        
        
        /// <summary>
        /// Getter for the handler that DoAfterApplyUpdates reads.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        protected internal Elrevia.Vcl.DBClient.TRemoteEvent get_AfterApplyUpdates() {
            return afterApplyUpdatesHandler;
        }
        
        /// <summary>
        /// Stores the AfterApplyUpdates handler, replacing any earlier one.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        protected internal void set_AfterApplyUpdates(Elrevia.Vcl.DBClient.TRemoteEvent _arg_Value) {
            afterApplyUpdatesHandler = _arg_Value;
        }
        
        /// <summary>
        /// Hook raised last in ApplyUpdates, once the update result has been computed.
        /// </summary>
        [BrowsableAttribute(false)]
        protected internal event Elrevia.Vcl.DBClient.TRemoteEvent AfterApplyUpdates {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add {
                this.set_AfterApplyUpdates(value);
            }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove {
                if ((this.get_AfterApplyUpdates() == value)) {
                    this.set_AfterApplyUpdates(null);
                }
            }
        }
        
        
        /// <summary>
        /// Getter for the handler that DoBeforeGetRecords reads.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        protected internal Elrevia.Vcl.DBClient.TRemoteEvent get_BeforeGetRecords() {
            return beforeGetRecordsHandler;
        }
        
        /// <summary>
        /// Stores the BeforeGetRecords handler, replacing any earlier one.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        protected internal void set_BeforeGetRecords(Elrevia.Vcl.DBClient.TRemoteEvent _arg_Value) {
            beforeGetRecordsHandler = _arg_Value;
        }
        
        /// <summary>
        /// Hook raised first in GetRecords, and so also for every Data read via GetMetaData.
        /// </summary>
        [BrowsableAttribute(false)]
        protected internal event Elrevia.Vcl.DBClient.TRemoteEvent BeforeGetRecords {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add {
                this.set_BeforeGetRecords(value);
            }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove {
                if ((this.get_BeforeGetRecords() == value)) {
                    this.set_BeforeGetRecords(null);
                }
            }
        }
        
        
        /// <summary>
        /// Getter for the handler that DoAfterGetRecords reads.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        protected internal Elrevia.Vcl.DBClient.TRemoteEvent get_AfterGetRecords() {
            return afterGetRecordsHandler;
        }
        
        /// <summary>
        /// Stores the AfterGetRecords handler, replacing any earlier one.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        protected internal void set_AfterGetRecords(Elrevia.Vcl.DBClient.TRemoteEvent _arg_Value) {
            afterGetRecordsHandler = _arg_Value;
        }
        
        /// <summary>
        /// Hook raised after the record packet is built and before output parameters replace
        /// Params.
        /// </summary>
        [BrowsableAttribute(false)]
        protected internal event Elrevia.Vcl.DBClient.TRemoteEvent AfterGetRecords {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add {
                this.set_AfterGetRecords(value);
            }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove {
                if ((this.get_AfterGetRecords() == value)) {
                    this.set_AfterGetRecords(null);
                }
            }
        }
        
        
        /// <summary>
        /// Getter for the handler that DoBeforeRowRequest reads.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        protected internal Elrevia.Vcl.DBClient.TRemoteEvent get_BeforeRowRequest() {
            return beforeRowRequestHandler;
        }
        
        /// <summary>
        /// Stores the BeforeRowRequest handler, replacing any earlier one.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        protected internal void set_BeforeRowRequest(Elrevia.Vcl.DBClient.TRemoteEvent _arg_Value) {
            beforeRowRequestHandler = _arg_Value;
        }
        
        /// <summary>
        /// Hook raised first in RowRequest.
        /// </summary>
        [BrowsableAttribute(false)]
        protected internal event Elrevia.Vcl.DBClient.TRemoteEvent BeforeRowRequest {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add {
                this.set_BeforeRowRequest(value);
            }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove {
                if ((this.get_BeforeRowRequest() == value)) {
                    this.set_BeforeRowRequest(null);
                }
            }
        }
        
        
        /// <summary>
        /// Getter for the handler that DoAfterRowRequest reads.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        protected internal Elrevia.Vcl.DBClient.TRemoteEvent get_AfterRowRequest() {
            return afterRowRequestHandler;
        }
        
        /// <summary>
        /// Stores the AfterRowRequest handler, replacing any earlier one.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        protected internal void set_AfterRowRequest(Elrevia.Vcl.DBClient.TRemoteEvent _arg_Value) {
            afterRowRequestHandler = _arg_Value;
        }
        
        /// <summary>
        /// Hook raised once InternalRowRequest has returned.
        /// </summary>
        [BrowsableAttribute(false)]
        protected internal event Elrevia.Vcl.DBClient.TRemoteEvent AfterRowRequest {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add {
                this.set_AfterRowRequest(value);
            }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove {
                if ((this.get_AfterRowRequest() == value)) {
                    this.set_AfterRowRequest(null);
                }
            }
        }
        
        
        /// <summary>
        /// Getter for the handler that DoBeforeExecute reads.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        protected internal Elrevia.Vcl.DBClient.TRemoteEvent get_BeforeExecute() {
            return beforeExecuteHandler;
        }
        
        /// <summary>
        /// Stores the BeforeExecute handler, replacing any earlier one.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        protected internal void set_BeforeExecute(Elrevia.Vcl.DBClient.TRemoteEvent _arg_Value) {
            beforeExecuteHandler = _arg_Value;
        }
        
        /// <summary>
        /// Hook raised first in Execute.
        /// </summary>
        [BrowsableAttribute(false)]
        protected internal event Elrevia.Vcl.DBClient.TRemoteEvent BeforeExecute {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add {
                this.set_BeforeExecute(value);
            }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove {
                if ((this.get_BeforeExecute() == value)) {
                    this.set_BeforeExecute(null);
                }
            }
        }
        
        
        /// <summary>
        /// Getter for the handler that DoAfterExecute reads.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        protected internal Elrevia.Vcl.DBClient.TRemoteEvent get_AfterExecute() {
            return afterExecuteHandler;
        }
        
        /// <summary>
        /// Stores the AfterExecute handler, replacing any earlier one.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        protected internal void set_AfterExecute(Elrevia.Vcl.DBClient.TRemoteEvent _arg_Value) {
            afterExecuteHandler = _arg_Value;
        }
        
        /// <summary>
        /// Hook raised after InternalExecute and before output parameters are copied into Params.
        /// </summary>
        [BrowsableAttribute(false)]
        protected internal event Elrevia.Vcl.DBClient.TRemoteEvent AfterExecute {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add {
                this.set_AfterExecute(value);
            }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove {
                if ((this.get_AfterExecute() == value)) {
                    this.set_AfterExecute(null);
                }
            }
        }
        
        
        /// <summary>
        /// Getter for the handler that DoBeforeGetParams reads.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        protected internal Elrevia.Vcl.DBClient.TRemoteEvent get_BeforeGetParams() {
            return beforeGetParamsHandler;
        }
        
        /// <summary>
        /// Stores the BeforeGetParams handler, replacing any earlier one.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        protected internal void set_BeforeGetParams(Elrevia.Vcl.DBClient.TRemoteEvent _arg_Value) {
            beforeGetParamsHandler = _arg_Value;
        }
        
        /// <summary>
        /// Hook raised first in GetParams.
        /// </summary>
        [BrowsableAttribute(false)]
        protected internal event Elrevia.Vcl.DBClient.TRemoteEvent BeforeGetParams {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add {
                this.set_BeforeGetParams(value);
            }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove {
                if ((this.get_BeforeGetParams() == value)) {
                    this.set_BeforeGetParams(null);
                }
            }
        }
        
        
        /// <summary>
        /// Getter for the handler that DoAfterGetParams reads.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        protected internal Elrevia.Vcl.DBClient.TRemoteEvent get_AfterGetParams() {
            return afterGetParamsHandler;
        }
        
        /// <summary>
        /// Stores the AfterGetParams handler, replacing any earlier one.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        protected internal void set_AfterGetParams(Elrevia.Vcl.DBClient.TRemoteEvent _arg_Value) {
            afterGetParamsHandler = _arg_Value;
        }
        
        /// <summary>
        /// Hook raised after the parameter list has been built in GetParams.
        /// </summary>
        [BrowsableAttribute(false)]
        protected internal event Elrevia.Vcl.DBClient.TRemoteEvent AfterGetParams {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add {
                this.set_AfterGetParams(value);
            }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove {
                if ((this.get_AfterGetParams() == value)) {
                    this.set_AfterGetParams(null);
                }
            }
        }
        
        
        /// <summary>
        /// Sets up component ownership through the helper, marks the provider as exported, and,
        /// when the owner is a provider container, registers with it. Dispose undoes the
        /// registration.
        /// </summary>
        public TCustomProvider(System.ComponentModel.Component AOwner) {
            // Component initialization runs first, so ownership is in place before anything else
            // reads it.
            Elrevia.Vcl.Classes.TComponentHelper.Create(this, AOwner);
            // Every new provider starts exported; the Exported property is the only other place
            // this flag changes.
            exported = true;
            // A null owner or an owner that is not an IProviderContainer skips registration
            // without error.
            if (((AOwner != null) 
                        && (AOwner is Elrevia.Vcl.Provider.IProviderContainer))) {
                ((Elrevia.Vcl.Provider.IProviderContainer)(AOwner)).RegisterProvider(this);
            }
        }
        
        /// <summary>
        /// Idempotent teardown: the Disposed_ flag makes a second call do nothing. The provider is
        /// unregistered from its container owner before base.Dispose runs.
        /// </summary>
        public virtual void Dispose() {
            // Guards against repeated Dispose calls, so the container sees at most one
            // UnRegisterProvider for this instance.
            if (!(Disposed_)) {
                // The owner is looked up again at disposal, so a provider whose owner changed
                // since construction unregisters from its current container.
                if (((Elrevia.Vcl.Classes.TComponentHelper.get_Owner(this) != null) 
                            && (Elrevia.Vcl.Classes.TComponentHelper.get_Owner(this) is Elrevia.Vcl.Provider.IProviderContainer))) {
                    ((Elrevia.Vcl.Provider.IProviderContainer)(Elrevia.Vcl.Classes.TComponentHelper.get_Owner(this))).UnRegisterProvider(this);
                }
                // Component-level cleanup happens only after the container no longer lists this
                // provider.
                base.Dispose();
                // The flag is set only after base.Dispose has returned.
                Disposed_ = true;
            }
        }
        
        /// <summary>
        /// Convenience overload that supplies a fresh null OwnerData, so handlers start with no
        /// carried value and the caller never sees what they stored.
        /// </summary>
        [return: Elrevia.Vcl.Variants.OleVariant()]
        public object ApplyUpdates([ System.Runtime.InteropServices.InAttribute()] [ Elrevia.Vcl.Variants.OleVariantAttribute()] object Delta, int MaxErrors, out int ErrorCount) {
            object OwnerData = default(object);
            return this.ApplyUpdates(Delta, MaxErrors, out ErrorCount, ref OwnerData);
        }
        
        /// <summary>
        /// Applies a client delta: before-hook, then InternalApplyUpdates with the delta and error
        /// limit, then after-hook. ErrorCount is whatever InternalApplyUpdates reports, and the
        /// return value is its result, unchanged by the hooks.
        /// </summary>
        [return: Elrevia.Vcl.Variants.OleVariant()]
        public object ApplyUpdates([ System.Runtime.InteropServices.InAttribute()] [ Elrevia.Vcl.Variants.OleVariantAttribute()] object Delta, int MaxErrors, out int ErrorCount, [ Elrevia.Vcl.Variants.OleVariantAttribute()] ref object OwnerData) {
            // Runs before the work so a handler can prepare OwnerData. If it throws, no update is
            // attempted.
            this.DoBeforeApplyUpdates(ref OwnerData);
            // The result is held in a local so the after-hook can run before it is returned.
            object Result = this.InternalApplyUpdates(Delta, MaxErrors, out ErrorCount);
            // Any change the after-handler makes to OwnerData reaches the caller through the ref
            // parameter.
            this.DoAfterApplyUpdates(ref OwnerData);
            return Result;
        }
        
        /// <summary>
        /// Short GetRecords form with an empty command text and null Params and OwnerData; the
        /// Params written back by the full overload are discarded.
        /// </summary>
        [return: Elrevia.Vcl.Variants.OleVariant()]
        public object GetRecords(int Count, out int RecsOut, int Options) {
            object Params = default(object);
            object OwnerData = default(object);
            // Params and OwnerData are locals, so output parameters and handler data stay inside
            // this call.
            return this.GetRecords(Count, out RecsOut, Options, "", ref Params, ref OwnerData);
        }
        
        /// <summary>
        /// Fetches a record packet through the hook pipeline. Params goes in by reference to the
        /// worker and, on return, is replaced by the provider's output and input-output parameters.
        /// </summary>
        [return: Elrevia.Vcl.Variants.OleVariant()]
        public object GetRecords(int Count, out int RecsOut, int Options, [ System.Runtime.InteropServices.InAttribute()] string CommandText, [ Elrevia.Vcl.Variants.OleVariantAttribute()] ref object Params, [ Elrevia.Vcl.Variants.OleVariantAttribute()] ref object OwnerData) {
            // Count, Options, CommandText and Params are all handed to the before-hook, which an
            // override can use.
            this.DoBeforeGetRecords(Count, Options, CommandText, ref Params, ref OwnerData);
            // Options is narrowed to a byte before the enum cast, so only its low eight bits
            // survive in the default unchecked context; for example, 0x103 becomes 0x03.
            object Result = this.InternalGetRecords(Count, out RecsOut, ((Elrevia.Vcl.Provider.TGetRecordOptions)(((byte)(Options))))
                        , CommandText, ref Params);
            // The after-hook runs before Params is overwritten, so a handler in an override still
            // sees the Params left by the worker.
            this.DoAfterGetRecords(ref OwnerData);
            // Whatever the worker left in Params is replaced here by the output and input-output
            // parameters only. With the base InternalGetParams this always sets Params to the null
            // variant.
            Params = this.InternalGetParams(Elrevia.Vcl.Db.TParamTypes.ptOutput | Elrevia.Vcl.Db.TParamTypes.ptInputOutput);
            return Result;
        }
        
        /// <summary>
        /// Fetches a single row through the hook pipeline; unlike GetRecords it does not touch
        /// parameters afterwards.
        /// </summary>
        [return: Elrevia.Vcl.Variants.OleVariant()]
        public object RowRequest([ System.Runtime.InteropServices.InAttribute()] [ Elrevia.Vcl.Variants.OleVariantAttribute()] object Row, int RequestType, [ Elrevia.Vcl.Variants.OleVariantAttribute()] ref object OwnerData) {
            this.DoBeforeRowRequest(ref OwnerData);
            // RequestType is cut to its low byte before becoming TFetchOptions, the same narrowing
            // GetRecords applies to Options.
            object Result = this.InternalRowRequest(Row, ((Elrevia.Vcl.DBClient.TFetchOptions)(((byte)(RequestType)))))
                        ;
            this.DoAfterRowRequest(ref OwnerData);
            return Result;
        }
        
        /// <summary>
        /// Runs a command through the hook pipeline and then hands back output parameters through
        /// Params. There is no return value; results come back only through Params and OwnerData.
        /// </summary>
        public void Execute([ System.Runtime.InteropServices.InAttribute()] string CommandText, [ Elrevia.Vcl.Variants.OleVariantAttribute()] ref object Params, [ Elrevia.Vcl.Variants.OleVariantAttribute()] ref object OwnerData) {
            this.DoBeforeExecute(CommandText, ref Params, ref OwnerData);
            this.InternalExecute(CommandText, ref Params);
            this.DoAfterExecute(ref OwnerData);
            // Overwrites the caller's Params with the output and input-output parameters after the
            // after-hook, as GetRecords does.
            Params = this.InternalGetParams(Elrevia.Vcl.Db.TParamTypes.ptOutput | Elrevia.Vcl.Db.TParamTypes.ptInputOutput);
        }
        
        /// <summary>
        /// Returns the full parameter list between its before- and after-hooks; this is the only
        /// path here that asks InternalGetParams for every parameter kind.
        /// </summary>
        [return: Elrevia.Vcl.Variants.OleVariant()]
        public object GetParams([ Elrevia.Vcl.Variants.OleVariantAttribute()] ref object OwnerData) {
            this.DoBeforeGetParams(ref OwnerData);
            // The explicit union of all five kinds equals the default of InternalGetParams, so the
            // result covers input, output, result and unknown parameters alike.
            object Result = this.InternalGetParams(Elrevia.Vcl.Db.TParamTypes.ptUnknown | Elrevia.Vcl.Db.TParamTypes.ptInput | Elrevia.Vcl.Db.TParamTypes.ptOutput | Elrevia.Vcl.Db.TParamTypes.ptInputOutput | Elrevia.Vcl.Db.TParamTypes.ptResult);
            this.DoAfterGetParams(ref OwnerData);
            return Result;
        }
        
        /// <summary>
        /// Forwards arbitrary client data to the OnDataRequest handler and returns its answer. With
        /// no handler it returns the null variant and does not raise an error.
        /// </summary>
        [return: Elrevia.Vcl.Variants.OleVariant()]
        public virtual object DataRequest([ Elrevia.Vcl.Variants.OleVariantAttribute()] object Input) {
            object Result;
            // The field is read directly, so the stored handler, if any, is invoked exactly once.
            if ((onDataRequestHandler != null)) {
                Result = onDataRequestHandler.Invoke(this, Input);
            }
            else {
                // The null variant is the reply whenever no handler is set.
                Result = Elrevia.Vcl.Variants.Unit.Null();
            }
            return Result;
        }
        
        /// <summary>
        /// Reading Data runs a full metadata fetch each time, including the GetRecords hooks; the
        /// value is not cached.
        /// </summary>
        [BrowsableAttribute(false)]
        public object Data {
            [return: Elrevia.Vcl.Variants.OleVariant()]
            get {
                return this.GetMetaData();
            }
        }
        
        /// <summary>
        /// Plain flag, true from the constructor onward; no code in this class reads it apart from
        /// the getter.
        /// </summary>
        [BrowsableAttribute(false)]
        public bool Exported {
            get {
                return exported;
            }
            set {
                exported = value;
            }
        }
        
        /// <summary>
        /// Name access is kept in the component helper, so this class keeps no name of its own.
        /// </summary>
        [return: Elrevia.Vcl.Classes.TComponentName()]
        protected internal string GetName() {
            return Elrevia.Vcl.Classes.TComponentHelper.GetName(this);
        }
        
        /// <summary>
        /// Public getter that goes through the same helper as GetName.
        /// </summary>
        [return: Elrevia.Vcl.Classes.TComponentName()]
        public string get_Name() {
            return this.GetName();
        }
        
        /// <summary>
        /// Virtual so that a subclass can intercept renames; set_Name and the IComponentDesignHooks
        /// implementation both route through it.
        /// </summary>
        protected internal virtual void SetName([ System.Runtime.InteropServices.InAttribute()] [ Elrevia.Vcl.Classes.TComponentName()] string NewName) {
            Elrevia.Vcl.Classes.TComponentHelper.SetName(this, NewName);
        }
        
        /// <summary>
        /// The explicit interface members forward to the protected virtual methods. This way, the
        /// framework's calls through IComponentDesignHooks and IPersistentHooks reach any override in a
        /// subclass.
        /// </summary>
        void Elrevia.Vcl.Classes.IComponentDesignHooks.SetName(string NewName) {
            this.SetName(NewName);
        }
        
        /// <summary>
        /// Public setter that reaches SetName, and so any override of it.
        /// </summary>
        public void set_Name([ System.Runtime.InteropServices.InAttribute()] [ Elrevia.Vcl.Classes.TComponentName()] string NewName) {
            this.SetName(NewName);
        }
        
        /// <summary>
        /// Whether the name is stored during streaming is decided by the helper.
        /// </summary>
        public bool stored_Name() {
            return Elrevia.Vcl.Classes.TComponentHelper.stored_Name(this);
        }
        
        /// <summary>
        /// The tag value lives in the helper, not in a field of this class.
        /// </summary>
        [return: Elrevia.Vcl.Variants.VariantAttribute()]
        protected internal object GetTag() {
            return Elrevia.Vcl.Classes.TComponentHelper.GetTag(this);
        }
        
        /// <summary>
        /// The one property here marked Browsable(true); its getter and setter go through GetTag
        /// and SetTag.
        /// </summary>
        [BrowsableAttribute(true)]
        [Elrevia.Vcl.Variants.VariantAttribute()]
        public object Tag {
            [return: Elrevia.Vcl.Variants.VariantAttribute()]
            get {
                return this.GetTag();
            }
            [param: Elrevia.Vcl.Variants.VariantAttribute()]
            set {
                this.SetTag(value);
            }
        }
        
        /// <summary>
        /// Stores the tag through the helper; GetTag reads the same store.
        /// </summary>
        protected internal void SetTag([ Elrevia.Vcl.Variants.VariantAttribute()] object Value) {
            Elrevia.Vcl.Classes.TComponentHelper.SetTag(this, Value);
        }
        
        /// <summary>
        /// Unlike SetName, ChangeName is not virtual and goes straight to the helper's ChangeName.
        /// </summary>
        protected internal void ChangeName([ System.Runtime.InteropServices.InAttribute()] [ Elrevia.Vcl.Classes.TComponentName()] string NewName) {
            Elrevia.Vcl.Classes.TComponentHelper.ChangeName(this, NewName);
        }
        
        /// <summary>
        /// Virtual so a subclass can add streamed properties; IPersistentHooks.DefineProperties
        /// routes the framework's call here.
        /// </summary>
        protected internal virtual void DefineProperties(Elrevia.Vcl.Classes.TFiler Filer) {
            Elrevia.Vcl.Classes.TComponentHelper.DefineProperties(this, Filer);
        }
        
        /// <summary>
        /// Forwards the persistence framework's call to the virtual DefineProperties.
        /// </summary>
        void Elrevia.Vcl.Classes.IPersistentHooks.DefineProperties(Elrevia.Vcl.Classes.TFiler Filer) {
            this.DefineProperties(Filer);
        }
        
        /// <summary>
        /// Child enumeration for streaming is handled by the helper unless a subclass overrides it.
        /// </summary>
        protected internal virtual void GetChildren(Elrevia.Vcl.Classes.TGetChildProc Proc, System.ComponentModel.Component Root) {
            Elrevia.Vcl.Classes.TComponentHelper.GetChildren(this, Proc, Root);
        }
        
        void Elrevia.Vcl.Classes.IComponentDesignHooks.GetChildren(Elrevia.Vcl.Classes.TGetChildProc Proc, System.ComponentModel.Component Root) {
            this.GetChildren(Proc, Root);
        }
        
        /// <summary>
        /// Owner and parent lookups for children come from the helper by default.
        /// </summary>
        protected internal virtual System.ComponentModel.Component GetChildOwner() {
            return Elrevia.Vcl.Classes.TComponentHelper.GetChildOwner(this);
        }
        
        System.ComponentModel.Component Elrevia.Vcl.Classes.IComponentDesignHooks.GetChildOwner() {
            return this.GetChildOwner();
        }
        
        protected internal virtual System.ComponentModel.Component GetChildParent() {
            return Elrevia.Vcl.Classes.TComponentHelper.GetChildParent(this);
        }
        
        System.ComponentModel.Component Elrevia.Vcl.Classes.IComponentDesignHooks.GetChildParent() {
            return this.GetChildParent();
        }
        
        /// <summary>
        /// The owner here is typed as MarshalByRefObject, as IPersistentHooks requires, and is
        /// obtained from the helper.
        /// </summary>
        protected internal virtual System.MarshalByRefObject GetOwner() {
            return Elrevia.Vcl.Classes.TComponentHelper.GetOwner(this);
        }
        
        System.MarshalByRefObject Elrevia.Vcl.Classes.IPersistentHooks.GetOwner() {
            return this.GetOwner();
        }
        
        /// <summary>
        /// Not virtual and not part of either hook interface; callers always get the helper's site
        /// object.
        /// </summary>
        protected internal Elrevia.Vcl.Classes.TComponentSite GetSiteObject() {
            return Elrevia.Vcl.Classes.TComponentHelper.GetSiteObject(this);
        }
        
        /// <summary>
        /// Event-handler-shaped method that passes the sender and arguments on to the helper's
        /// disposal handling.
        /// </summary>
        protected internal void HandleDisposed(object Sender, System.EventArgs Args) {
            Elrevia.Vcl.Classes.TComponentHelper.HandleDisposed(this, Sender, Args);
        }
        
        /// <summary>
        /// Called after streaming in finishes; an override should keep the helper call so shared
        /// loading work still runs.
        /// </summary>
        protected internal virtual void Loaded() {
            Elrevia.Vcl.Classes.TComponentHelper.Loaded(this);
        }
        
        void Elrevia.Vcl.Classes.IComponentDesignHooks.Loaded() {
            this.Loaded();
        }
        
        /// <summary>
        /// Receives insert and remove notices about other components. The helper's handling runs
        /// unless an override skips it.
        /// </summary>
        protected internal virtual void Notification(System.ComponentModel.Component AComponent, Elrevia.Vcl.Classes.TOperation Operation) {
            Elrevia.Vcl.Classes.TComponentHelper.Notification(this, AComponent, Operation);
        }
        
        void Elrevia.Vcl.Classes.IComponentDesignHooks.Notification(System.ComponentModel.Component AComponent, Elrevia.Vcl.Classes.TOperation Operation) {
            this.Notification(AComponent, Operation);
        }
        
        protected internal virtual void PaletteCreated() {
            Elrevia.Vcl.Classes.TComponentHelper.PaletteCreated(this);
        }
        
        void Elrevia.Vcl.Classes.IComponentDesignHooks.PaletteCreated() {
            this.PaletteCreated();
        }
        
        /// <summary>
        /// Streaming in and out are routed through the helper, ReadState here and WriteState below,
        /// each reachable via IComponentDesignHooks.
        /// </summary>
        protected internal virtual void ReadState(Elrevia.Vcl.Classes.TReader Reader) {
            Elrevia.Vcl.Classes.TComponentHelper.ReadState(this, Reader);
        }
        
        void Elrevia.Vcl.Classes.IComponentDesignHooks.ReadState(Elrevia.Vcl.Classes.TReader Reader) {
            this.ReadState(Reader);
        }
        
        /// <summary>
        /// The design-state setters below are not virtual and go straight to the helper.
        /// </summary>
        protected internal void SetAncestor(bool Value) {
            Elrevia.Vcl.Classes.TComponentHelper.SetAncestor(this, Value);
        }
        
        /// <summary>
        /// SetChildren defaults to true, so by default the designing flag is also applied to
        /// children.
        /// </summary>
        protected internal void SetDesigning(bool Value, [ System.Runtime.InteropServices.DefaultParameterValueAttribute(true)] bool SetChildren) {
            Elrevia.Vcl.Classes.TComponentHelper.SetDesigning(this, Value, SetChildren);
        }
        
        protected internal void SetInline(bool Value) {
            Elrevia.Vcl.Classes.TComponentHelper.SetInline(this, Value);
        }
        
        protected internal void SetDesignInstance(bool Value) {
            Elrevia.Vcl.Classes.TComponentHelper.SetDesignInstance(this, Value);
        }
        
        /// <summary>
        /// Child ordering defaults to the helper's behaviour; the interface member below routes to
        /// this override point.
        /// </summary>
        protected internal virtual void SetChildOrder(System.ComponentModel.Component Child, int Order) {
            Elrevia.Vcl.Classes.TComponentHelper.SetChildOrder(this, Child, Order);
        }
        
        void Elrevia.Vcl.Classes.IComponentDesignHooks.SetChildOrder(System.ComponentModel.Component Child, int Order) {
            this.SetChildOrder(Child, Order);
        }
        
        /// <summary>
        /// Updating and Updated bracket a batch of changes and both go to the helper unless
        /// overridden.
        /// </summary>
        protected internal virtual void Updating() {
            Elrevia.Vcl.Classes.TComponentHelper.Updating(this);
        }
        
        void Elrevia.Vcl.Classes.IComponentDesignHooks.Updating() {
            this.Updating();
        }
        
        protected internal virtual void Updated() {
            Elrevia.Vcl.Classes.TComponentHelper.Updated(this);
        }
        
        void Elrevia.Vcl.Classes.IComponentDesignHooks.Updated() {
            this.Updated();
        }
        
        /// <summary>
        /// Rename and insert validation default to the helper; overrides can add their own checks
        /// and then call the base.
        /// </summary>
        protected internal virtual void ValidateRename(System.ComponentModel.Component AComponent, [ System.Runtime.InteropServices.InAttribute()] string CurName, [ System.Runtime.InteropServices.InAttribute()] string NewName) {
            Elrevia.Vcl.Classes.TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
        }
        
        void Elrevia.Vcl.Classes.IComponentDesignHooks.ValidateRename(System.ComponentModel.Component AComponent, string CurName, string NewName) {
            this.ValidateRename(AComponent, CurName, NewName);
        }
        
        protected internal virtual void ValidateContainer(System.ComponentModel.Component AComponent) {
            Elrevia.Vcl.Classes.TComponentHelper.ValidateContainer(this, AComponent);
        }
        
        void Elrevia.Vcl.Classes.IComponentDesignHooks.ValidateContainer(System.ComponentModel.Component AComponent) {
            this.ValidateContainer(AComponent);
        }
        
        protected internal virtual void ValidateInsert(System.ComponentModel.Component AComponent) {
            Elrevia.Vcl.Classes.TComponentHelper.ValidateInsert(this, AComponent);
        }
        
        void Elrevia.Vcl.Classes.IComponentDesignHooks.ValidateInsert(System.ComponentModel.Component AComponent) {
            this.ValidateInsert(AComponent);
        }
        
        /// <summary>
        /// Writes this component's state through the helper, reached by the framework via
        /// IComponentDesignHooks.WriteState.
        /// </summary>
        protected internal virtual void WriteState(Elrevia.Vcl.Classes.TWriter Writer) {
            Elrevia.Vcl.Classes.TComponentHelper.WriteState(this, Writer);
        }
        
        void Elrevia.Vcl.Classes.IComponentDesignHooks.WriteState(Elrevia.Vcl.Classes.TWriter Writer) {
            this.WriteState(Writer);
        }
        
        /// <summary>
        /// The public component-tree operations from here down pass this instance straight to
        /// TComponentHelper and return its result unchanged.
        /// </summary>
        public void DestroyComponents() {
            Elrevia.Vcl.Classes.TComponentHelper.DestroyComponents(this);
        }
        
        public void Destroying() {
            Elrevia.Vcl.Classes.TComponentHelper.Destroying(this);
        }
        
        /// <summary>
        /// Virtual, so a subclass can handle an action before or instead of the helper.
        /// </summary>
        public virtual bool ExecuteAction(Elrevia.Vcl.Classes.TBasicAction Action) {
            return Elrevia.Vcl.Classes.TComponentHelper.ExecuteAction(this, Action);
        }
        
        /// <summary>
        /// Looks up an owned component by name through the helper.
        /// </summary>
        public System.ComponentModel.Component FindComponent([ System.Runtime.InteropServices.InAttribute()] string AName) {
            return Elrevia.Vcl.Classes.TComponentHelper.FindComponent(this, AName);
        }
        
        /// <summary>
        /// FreeNotification and RemoveFreeNotification add and drop this component's interest in
        /// another component's removal, both through the helper.
        /// </summary>
        public void FreeNotification(System.ComponentModel.Component AComponent) {
            Elrevia.Vcl.Classes.TComponentHelper.FreeNotification(this, AComponent);
        }
        
        public void RemoveFreeNotification(System.ComponentModel.Component AComponent) {
            Elrevia.Vcl.Classes.TComponentHelper.RemoveFreeNotification(this, AComponent);
        }
        
        public virtual System.ComponentModel.Component GetParentComponent() {
            return Elrevia.Vcl.Classes.TComponentHelper.GetParentComponent(this);
        }
        
        public virtual string GetNamePath() {
            return Elrevia.Vcl.Classes.TComponentHelper.GetNamePath(this);
        }
        
        public virtual bool HasParent() {
            return Elrevia.Vcl.Classes.TComponentHelper.HasParent(this);
        }
        
        public void InsertComponent(System.ComponentModel.Component AComponent) {
            Elrevia.Vcl.Classes.TComponentHelper.InsertComponent(this, AComponent);
        }
        
        public void RemoveComponent(System.ComponentModel.Component AComponent) {
            Elrevia.Vcl.Classes.TComponentHelper.RemoveComponent(this, AComponent);
        }
        
        public virtual void SetParentComponent(System.ComponentModel.Component Value) {
            Elrevia.Vcl.Classes.TComponentHelper.SetParentComponent(this, Value);
        }
        
        public void SetSubComponent(bool IsSubComponent) {
            Elrevia.Vcl.Classes.TComponentHelper.SetSubComponent(this, IsSubComponent);
        }
        
        public virtual bool UpdateAction(Elrevia.Vcl.Classes.TBasicAction Action) {
            return Elrevia.Vcl.Classes.TComponentHelper.UpdateAction(this, Action);
        }
        
        public bool IsImplementorOf([ System.Runtime.InteropServices.InAttribute()] object I) {
            return Elrevia.Vcl.Classes.TComponentHelper.IsImplementorOf(this, I);
        }
        
        public bool ReferenceInterface([ System.Runtime.InteropServices.InAttribute()] object I, Elrevia.Vcl.Classes.TOperation Operation) {
            return Elrevia.Vcl.Classes.TComponentHelper.ReferenceInterface(this, I, Operation);
        }
        
        /// <summary>
        /// Static form that renames any component, not only providers, through the helper.
        /// </summary>
        public static void ChangeComponentName(System.ComponentModel.Component Instance, [ System.Runtime.InteropServices.InAttribute()] string NewName) {
            Elrevia.Vcl.Classes.TComponentHelper.ChangeComponentName(Instance, NewName);
        }
        
        public static void SetComponentParent(System.ComponentModel.Component Instance, System.ComponentModel.Component Parent) {
            Elrevia.Vcl.Classes.TComponentHelper.SetComponentParent(Instance, Parent);
        }
        
        /// <summary>
        /// Assignment support comes from TPersistentHelper rather than the component helper.
        /// </summary>
        protected internal virtual void AssignTo(System.MarshalByRefObject Dest) {
            Elrevia.Vcl.Classes.TPersistentHelper.AssignTo(this, Dest);
        }
        
        void Elrevia.Vcl.Classes.IPersistentHooks.AssignTo(System.MarshalByRefObject Dest) {
            this.AssignTo(Dest);
        }
        
        /// <summary>
        /// Copies state from Source via the persistent helper; a subclass overrides it to copy its
        /// own fields.
        /// </summary>
        public virtual void Assign(System.MarshalByRefObject Source) {
            Elrevia.Vcl.Classes.TPersistentHelper.Assign(this, Source);
        }
        
        /// <summary>
        /// Finds the root designer, if any, through the persistent helper.
        /// </summary>
        public virtual Elrevia.Vcl.Classes.IDesignerNotify GetRootDesigner() {
            return Elrevia.Vcl.Classes.TPersistentHelper.GetRootDesigner(this);
        }
        
        /// <summary>
        /// Ends the object's life through TObjectHelper.Free rather than by calling Dispose
        /// directly.
        /// </summary>
        public void Free() {
            Elrevia.Delphi.System.TObjectHelper.Free(this);
        }
        
        /// <summary>
        /// Returns the class reference for this instance's runtime type, obtained from
        /// TObjectHelper.
        /// </summary>
        [return: Elrevia.Delphi.System.TAliasTypeAttribute(typeof(Elrevia.Delphi.System.TClass))]
        public Elrevia.Delphi.System.ClassReference ClassType() {
            return Elrevia.Delphi.System.TObjectHelper.ClassType(this);
        }
        
        /// <summary>
        /// The class-level helpers below take a ProviderMetaclass as Self and cast it to its
        /// ClassReference base before calling TObjectHelper.
        /// </summary>
        public static string ClassName(Elrevia.Vcl.Provider.TCustomProvider.ProviderMetaclass Self) {
            return Elrevia.Delphi.System.TObjectHelper.ClassName(((Elrevia.Delphi.System.ClassReference)(Self)));
        }
        
        public static bool ClassNameIs(Elrevia.Vcl.Provider.TCustomProvider.ProviderMetaclass Self, [ System.Runtime.InteropServices.InAttribute()] string Name) {
            return Elrevia.Delphi.System.TObjectHelper.ClassNameIs(((Elrevia.Delphi.System.ClassReference)(Self)), Name);
        }
        
        [return: Elrevia.Delphi.System.TAliasTypeAttribute(typeof(Elrevia.Delphi.System.TClass))]
        public static Elrevia.Delphi.System.ClassReference ClassParent(Elrevia.Vcl.Provider.TCustomProvider.ProviderMetaclass Self) {
            return Elrevia.Delphi.System.TObjectHelper.ClassParent(((Elrevia.Delphi.System.ClassReference)(Self)));
        }
        
        public static System.Type ClassInfo(Elrevia.Vcl.Provider.TCustomProvider.ProviderMetaclass Self) {
            return Elrevia.Delphi.System.TObjectHelper.ClassInfo(((Elrevia.Delphi.System.ClassReference)(Self)));
        }
        
        /// <summary>
        /// Tests whether the class referenced by Self descends from AClass.
        /// </summary>
        public static bool InheritsFrom(Elrevia.Vcl.Provider.TCustomProvider.ProviderMetaclass Self, Elrevia.Delphi.System.ClassReference AClass) {
            return Elrevia.Delphi.System.TObjectHelper.InheritsFrom(((Elrevia.Delphi.System.ClassReference)(Self)), AClass);
        }
        
        /// <summary>
        /// Looks a method up by name on the referenced class and returns it as reflection
        /// MemberInfo.
        /// </summary>
        public static System.Reflection.MemberInfo MethodAddress(Elrevia.Vcl.Provider.TCustomProvider.ProviderMetaclass Self, [ System.Runtime.InteropServices.InAttribute()] string AName) {
            return Elrevia.Delphi.System.TObjectHelper.MethodAddress(((Elrevia.Delphi.System.ClassReference)(Self)), AName);
        }
        
        /// <summary>
        /// Reverse of MethodAddress: maps a MemberInfo back to its method name.
        /// </summary>
        public static string MethodName(Elrevia.Vcl.Provider.TCustomProvider.ProviderMetaclass Self, System.Reflection.MemberInfo ACode) {
            return Elrevia.Delphi.System.TObjectHelper.MethodName(((Elrevia.Delphi.System.ClassReference)(Self)), ACode);
        }
        
        /// <summary>
        /// Instance-level field lookup by name, delegated to TObjectHelper.
        /// </summary>
        public object FieldAddress([ System.Runtime.InteropServices.InAttribute()] string AName) {
            return Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName);
        }
        
        /// <summary>
        /// Message is passed by reference, so the handler that TObjectHelper dispatches to can
        /// replace it.
        /// </summary>
        public void Dispatch(ref object Message) {
            Elrevia.Delphi.System.TObjectHelper.Dispatch(this, ref Message);
        }
        
        /// <summary>
        /// Forces the Unit type's static constructor to run before any TCustomProvider member is
        /// used, so whatever that type initializes is ready first.
        /// </summary>
        static TCustomProvider() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
        
        [CLSCompliantAttribute(false)]
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        public partial class ProviderMetaclass : Elrevia.Delphi.System.ClassReference {
            
            /// <summary>
            /// Binds this class reference to TCustomProvider's runtime type handle; that stored
            /// handle is what the class-level helpers above act on.
            /// </summary>
            public ProviderMetaclass() {
                this.FInstanceTypeHandle = typeof(TCustomProvider).TypeHandle;
            }
            
            /// <summary>
            /// Type initializer for the metaclass. It creates the shared Instance2 reference and
            /// then makes sure TCustomProvider's own static constructor has run.
            /// </summary>
            static ProviderMetaclass() {
                // Instance2 is assigned once, on first use of the metaclass type.
                Instance2 = new TCustomProvider.ProviderMetaclass();
                // This also triggers, through TCustomProvider's static constructor, the Unit
                // initialization chained there.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCustomProvider).TypeHandle);
            }
            
            /// <summary>
            /// Creates an instance through reflection with AOwner as the only constructor argument;
            /// being virtual, a derived metaclass can return its own type instead.
            /// </summary>
            public virtual object CreateInstance(System.ComponentModel.Component AOwner) {
                return System.Activator.CreateInstance(typeof(TCustomProvider), new object[] { AOwner });
            }
            
            /// <summary>
            /// Registry updates for this class reference, passed on to the component helper with
            /// the class and program identifiers unchanged.
            /// </summary>
            protected internal virtual void UpdateRegistry(bool Register, [ System.Runtime.InteropServices.InAttribute()] string ClassID, [ System.Runtime.InteropServices.InAttribute()] string ProgID) {
                Elrevia.Vcl.Classes.TComponentHelper.UpdateRegistry(((Elrevia.Delphi.System.ClassReference)(this)), Register, ClassID, ProgID);
            }
        }
    }
}
