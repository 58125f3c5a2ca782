/*
 * Connects one data set to a list of data links, turning the data set's events into link
 * notifications and user events. Links register through AddLink and RemoveLink, and each call
 * makes the data set recompute its buffer count. State changes arrive in RaiseDataEvent as
 * deUpdateState and pass through RefreshState and SetState, which take Enabled and DataSet into
 * account. Other events reach the links only while State is not dsInactive, non-visual links
 * before visual ones, and then fire OnDataChange or OnUpdateData. The remaining members forward
 * component, persistence and class-reference work to helper classes, and the nested metaclass
 * creates instances.
 */
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Contnrs;
using Elrevia.Vcl.SysUtils;
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.Db
{
    [RootDesignerSerializerAttribute("", "", false)]
    public partial class TDataSource : System.ComponentModel.Component, System.IDisposable, Elrevia.Vcl.Classes.IComponentDesignHooks, Elrevia.Vcl.Classes.IPersistentHooks
    {
        /// <summary>
        /// Adds the link and points its im at this source. Only then does the data set recompute
        /// its buffer count and the link update its edit state.
        /// </summary>
        internal void AddLink(TDataLink DataLink)
        {
            DataLinks.Add(DataLink);
            DataLink.im = this;
            if ((System.Object) (DataSet) != null)
                DataSet.UpdateBufferCount();
            DataLink.UpdateEditState();
        }
        
        
        
        internal void RaiseDataEvent(TDataEvent Event, System.Object Info)
        {
            // deUpdateState does not go to the links directly. RefreshState recomputes State, and
            // SetState notifies the links only if the state really changed. Every other event is
            // dropped while State is dsInactive.
            if (Event == TDataEvent.deUpdateState)
                RefreshState();
            else
                if ((iz != TDataSetState.dsInactive))
            {
                    // Links are notified before the user handlers below, so OnDataChange and
                    // OnUpdateData run after every link has seen the event.
                    NotifyDataLinks(Event, Info);
                    switch (Event)
                    {
                        // Info is cast to TField here, so whoever raises deFieldChange passes the
                        // changed field, and the handler receives it as its second argument.
                        case TDataEvent.deFieldChange:
                            if ((System.Object) (jb) == null)
                                return;
                            jb(this, ((TField) (Info)));
                            return;
                        // These four events share one call of OnDataChange with a null field
                        // argument.
                        case TDataEvent.deRecordChange:
                        case TDataEvent.deDataSetChange:
                        case TDataEvent.deDataSetScroll:
                        case TDataEvent.deLayoutChange:
                            if ((System.Object) (jb) == null)
                                return;
                            jb(this, null);
                            return;
                        // deUpdateRecord goes to OnUpdateData, after the links have already been
                        // notified above.
                        case TDataEvent.deUpdateRecord:
                            if ((System.Object) (jc) != null)
                                jc(this);
                            return;
                        // Any other event reaches only the links.
                        default:
                            return;
                    }
                }
        }
        
        
        
        internal void NotifyDataLinks(TDataEvent Event, System.Object Info)
        {
            // Two passes over DataLinks: first the links whose VisualControl is false, then those
            // whose VisualControl is true. Example: with A (visual), B (non-visual) and C (visual)
            // in that order, the calls go B, then C, then A.
            NotifyLinks(Event, Info, false);
            NotifyLinks(Event, Info, true);
        }
        
        
        
        internal void NotifyLinks(TDataEvent Event, System.Object Info, System.Boolean Visual)
        {
            System.Int32 I;
            I = DataLinks.Count - 1;
            if ((I >= 0))
                do
                {
                    TDataLink DataLink;
                    
                    DataLink = ((Elrevia.Vcl.Classes.TList) DataLinks).get_Items(I) as TDataLink;
                    if ((Visual == DataLink.VisualControl))
                        DataLink.DataEvent(Event, Info);
                    I = (I - 1);
                }
                while ((I != (-1)));
        }
        
        
        
        internal void RemoveLink(TDataLink DataLink)
        {
            // Undoes AddLink in reverse order: the link is cut from this source before it leaves
            // the list and updates its edit state, and the buffer count is recomputed last.
            DataLink.im = null;
            DataLinks.Remove(DataLink);
            DataLink.UpdateEditState();
            if ((System.Object) (DataSet) != null)
                DataSet.UpdateBufferCount();
        }
        
        
        
        internal void SetDataSet(Elrevia.Vcl.Db.TDataSet ADataSet)
        {
            // The circular check comes first, so a DatabaseError leaves the current data set
            // attached. This method does not write iv itself: it asks the current data set to
            // detach this source and the new one to attach it. Passing null only detaches.
            if ((IsLinkedTo(ADataSet)))
                Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SCircularDataLink"), this);
            if ((System.Object) (iv) != null)
                iv.DetachSource(this);
            if ((System.Object) ADataSet != null)
                ADataSet.AttachSource(this);
        }
        
        
        
        internal void SetEnabled(System.Boolean Value)
        {
            // Stores the flag and recomputes State at once. Disabling makes State dsInactive, and
            // enabling takes the data set's state.
            ix = Value;
            RefreshState();
        }
        
        
        
        internal void SetState(Elrevia.Vcl.Db.TDataSetState Value)
        {
            // When Value equals the current state nothing happens, so repeated refreshes do not
            // notify anyone twice.
            if ((iz != Value))
            {
                Elrevia.Vcl.Db.TDataSetState PriorState;
                PriorState = iz;
                iz = Value;
                // Links always hear about the state change, even while the component is being
                // destroyed (csDestroying). Only the user events below are held back then.
                NotifyDataLinks(TDataEvent.deUpdateState, null);
                // csDestroying is tested as one bit of the component state flags.
                if ((((int) Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & (int)Elrevia.Vcl.Classes.TComponentState.csDestroying) == 0))
                {
                    if ((System.Object) (ja) != null)
                        ja(this);
                    // OnDataChange with a null field fires only when leaving dsInactive, for
                    // example dsInactive to dsBrowse, but not dsBrowse to dsEdit.
                    if (((PriorState == TDataSetState.dsInactive) && (System.Object) (jb) != null))
                        jb(this, null);
                }
            }
        }
        
        
        
        internal void RefreshState()
        {
            // State follows DataSet.State only while Enabled is true and a data set is assigned.
            // Otherwise it becomes dsInactive; for example, Enabled false with an open data set
            // gives dsInactive.
            if (((Enabled) && (System.Object) (DataSet) != null))
                SetState(DataSet.State);
            else
                SetState(TDataSetState.dsInactive);
        }
        
        
        
        /// <summary>
        /// The registered data links. AddLink, RemoveLink and the notify methods all work on this
        /// list.
        /// </summary>
        protected internal TObjectList DataLinks
        {
            
            
            get
            {
                return iw;
            }
        }
        
        
        public TDataSource(System.ComponentModel.Component AOwner)
        {
            // Registers the component with AOwner through TComponentHelper, creates the empty link
            // list with false passed to TObjectList, and starts with Enabled and AutoEdit true.
            Elrevia.Vcl.Classes.TComponentHelper.Create(this, AOwner);
            iw = new TObjectList(false);
            ix = true;
            iy = true;
            Elrevia.Vcl.Db.Unit.NoOp();
        }
        
        
        public virtual void Dispose()
        {
            // Disposed_ makes later calls do nothing. OnStateChange is cleared first, so a
            // SetState reached while detaching from the data set finds no handler for it;
            // OnDataChange is left in place.
            if ((!Disposed_))
            {
                ja = null;
                SetDataSet(((Elrevia.Vcl.Db.TDataSet) null));
                if ((System.Object) iw != null)
                {
                    // Each pass hands the last item to RemoveLink, which takes it out of the list,
                    // so Count drops by one until the list is empty.
                    while ((iw.Count > 0))
                        RemoveLink(((Elrevia.Vcl.Db.TDataLink) iw.Last()));
                    System.Object __tmp_local_iw;
                    __tmp_local_iw = iw;
                    // FreeAndNil takes a ref System.Object, so the list passes through a local and
                    // is cast back afterwards.
                    Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref __tmp_local_iw);
                    iw = __tmp_local_iw as Elrevia.Vcl.Contnrs.TObjectList;
                }
                base.Dispose();
                Disposed_ = true;
            }
        }
        
        
        public void Edit()
        {
            // Puts the data set into edit mode only when AutoEdit is true and State is dsBrowse.
            // In any other state, including dsEdit and dsInactive, nothing happens.
            if (((AutoEdit) && (State == TDataSetState.dsBrowse)))
                DataSet.Edit();
        }
        
        
        
        /// <summary>
        /// Follows the chain of sources upward from DataSet. A step returns true if the data set is
        /// nested in a field whose parent data set uses this source, or if the data set's own
        /// source is this one; otherwise it moves on to that source's data set. It returns false
        /// when DataSet is null or a data set has no source. Example: A uses source S1, S1.DataSet
        /// is B, and B uses this source, so the second step returns true.
        /// </summary>
        public System.Boolean IsLinkedTo(Elrevia.Vcl.Db.TDataSet DataSet)
        {
            Elrevia.Vcl.Db.TDataSource LDataSource;
            
            while ((System.Object) (DataSet) != null)
            {
                // Also reports a nested data set as linked when its parent data set is fed by this
                // source.
                if (((System.Object) (DataSet.DataSetField) != null) 
                            && (object.Equals(DataSet.DataSetField.DataSet.GetDataSource(), this)))
                    return true;
                
                LDataSource = DataSet.GetDataSource();
                
                if ((System.Object) LDataSource == null)
                    break;
                
                if ((object.Equals(LDataSource, this)))
                    return true;
                
                // The parameter is reused as the loop cursor.
                DataSet = LDataSource.DataSet;
            }
            
            return false;
        }
        
        
        [BrowsableAttribute(false)]
        public Elrevia.Vcl.Db.TDataSetState State
        {
            
            
            // The state last stored by SetState. It can differ from DataSet.State, for example
            // while Enabled is false.
            get
            {
                return iz;
            }
        }
        
        
        [BrowsableAttribute(true)]
        [DefaultValueAttribute((short)(-1))]
        public System.Boolean AutoEdit
        {
            
            
            get
            {
                return iy;
            }
            
            
            set
            {
                iy = value;
            }
        }
        
        
        [BrowsableAttribute(true)]
        public Elrevia.Vcl.Db.TDataSet DataSet
        {
            
            
            get
            {
                return iv;
            }
            
            
            // Goes through SetDataSet, so assigning a data set can raise DatabaseError for a
            // circular link.
            set
            {
                SetDataSet(value);
            }
        }
        
        
        [BrowsableAttribute(true)]
        [DefaultValueAttribute((short)(-1))]
        public System.Boolean Enabled
        {
            
            
            get
            {
                return ix;
            }
            
            
            // Goes through SetEnabled, so State is recomputed at once.
            set
            {
                SetEnabled(value);
            }
        }
        
        
        
        /// <summary>
        /// Synchronized accessors lock on this instance, and the event's add and remove call them.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Classes.TNotifyEvent get_OnStateChange()
        {
            return ja;
        }
        
        
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public void set_OnStateChange(Elrevia.Vcl.Classes.TNotifyEvent Value)
        {
            ja = Value;
        }
        
        
        /// <summary>
        /// add replaces the stored handler instead of combining delegates, so only the most
        /// recently added delegate is kept. remove clears it only when the given delegate is the
        /// one stored.
        /// </summary>
        public event Elrevia.Vcl.Classes.TNotifyEvent OnStateChange
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { set_OnStateChange(value); }
            
            
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { if (((System.Object) get_OnStateChange() == (System.Object) value)) set_OnStateChange(null); }
        }
        
        
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Db.TDataChangeEvent get_OnDataChange()
        {
            return jb;
        }
        
        
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public void set_OnDataChange(Elrevia.Vcl.Db.TDataChangeEvent Value)
        {
            jb = Value;
        }
        
        
        /// <summary>
        /// Same single-handler add and remove as OnStateChange. RaiseDataEvent and SetState call
        /// the stored handler.
        /// </summary>
        public event Elrevia.Vcl.Db.TDataChangeEvent OnDataChange
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { set_OnDataChange(value); }
            
            
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { if (((System.Object) get_OnDataChange() == (System.Object) value)) set_OnDataChange(null); }
        }
        
        
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public Elrevia.Vcl.Classes.TNotifyEvent get_OnUpdateData()
        {
            return jc;
        }
        
        
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public void set_OnUpdateData(Elrevia.Vcl.Classes.TNotifyEvent Value)
        {
            jc = Value;
        }
        
        
        /// <summary>
        /// Same single-handler pattern. RaiseDataEvent calls the stored handler for deUpdateRecord.
        /// </summary>
        public event Elrevia.Vcl.Classes.TNotifyEvent OnUpdateData
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { set_OnUpdateData(value); }
            
            
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { if (((System.Object) get_OnUpdateData() == (System.Object) value)) set_OnUpdateData(null); }
        }
        
        
        /// <summary>
        /// This member and those down to Dispatch forward to TComponentHelper, TPersistentHelper or
        /// TObjectHelper, passing this instance as the component.
        /// </summary>
        [return: Elrevia.Vcl.Classes.TComponentName]
        protected internal string GetName()
        {
            return Elrevia.Vcl.Classes.TComponentHelper.GetName(this);
        }
        
        
        [SpecialName]
        [return: Elrevia.Vcl.Classes.TComponentName]
        public string get_Name()
        {
            return GetName();
        }
        
        
        /// <summary>
        /// SetName is virtual, so set_Name and the IComponentDesignHooks path both reach an
        /// override in a subclass.
        /// </summary>
        protected internal virtual void SetName([InAttribute] [Elrevia.Vcl.Classes.TComponentName] System.String NewName)
        {
            Elrevia.Vcl.Classes.TComponentHelper.SetName(this, NewName);
        }
        
        /// <summary>
        /// Explicit interface members like this one send calls made through IComponentDesignHooks
        /// or IPersistentHooks to the protected virtual members, so a subclass override is reached
        /// either way.
        /// </summary>
        void Elrevia.Vcl.Classes.IComponentDesignHooks.SetName(System.String NewName)
        {
            this.SetName(NewName);
        }
        
        
        
        [SpecialName]
        public void set_Name([InAttribute] [Elrevia.Vcl.Classes.TComponentName] System.String NewName)
        {
            SetName(NewName);
        }
        
        
        
        public System.Boolean stored_Name()
        {
            return Elrevia.Vcl.Classes.TComponentHelper.stored_Name(this);
        }
        
        
        
        [return: Elrevia.Vcl.Variants.Variant]
        protected internal System.Object GetTag()
        {
            return Elrevia.Vcl.Classes.TComponentHelper.GetTag(this);
        }
        
        
        /// <summary>
        /// Tag is read and written through TComponentHelper instead of a field of this class.
        /// </summary>
        [BrowsableAttribute(true)]
        [Elrevia.Vcl.Variants.Variant]
        public System.Object Tag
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
        
        
        
        protected internal void SetTag([Elrevia.Vcl.Variants.Variant] System.Object Value)
        {
            Elrevia.Vcl.Classes.TComponentHelper.SetTag(this, Value);
        }
        
        
        
        protected internal void ChangeName([InAttribute] [Elrevia.Vcl.Classes.TComponentName] System.String NewName)
        {
            Elrevia.Vcl.Classes.TComponentHelper.ChangeName(this, NewName);
        }
        
        
        
        /// <summary>
        /// Persistence hook; the explicit IPersistentHooks member below calls this virtual one.
        /// </summary>
        protected internal virtual void DefineProperties(TFiler Filer)
        {
            Elrevia.Vcl.Classes.TComponentHelper.DefineProperties(this, Filer);
        }
        
        void Elrevia.Vcl.Classes.IPersistentHooks.DefineProperties(TFiler Filer)
        {
            this.DefineProperties(Filer);
        }
        
        
        
        protected internal virtual void GetChildren(Elrevia.Vcl.Classes.TGetChildProc Proc, System.ComponentModel.Component Root)
        {
            Elrevia.Vcl.Classes.TComponentHelper.GetChildren(this, Proc, Root);
        }
        
        
        
        void Elrevia.Vcl.Classes.IComponentDesignHooks.GetChildren(Elrevia.Vcl.Classes.TGetChildProc Proc, System.ComponentModel.Component Root)
        {
            this.GetChildren(Proc, Root);
        }
        
        
        
        protected internal virtual System.ComponentModel.Component GetChildOwner()
        {
            return Elrevia.Vcl.Classes.TComponentHelper.GetChildOwner(this);
        }
        
        
        System.ComponentModel.Component Elrevia.Vcl.Classes.IComponentDesignHooks.GetChildOwner()
        {
            return this.GetChildOwner();
        }
        
        
        
        protected internal virtual System.ComponentModel.Component GetChildParent()
        {
            return Elrevia.Vcl.Classes.TComponentHelper.GetChildParent(this);
        }
        
        
        System.ComponentModel.Component Elrevia.Vcl.Classes.IComponentDesignHooks.GetChildParent()
        {
            return this.GetChildParent();
        }
        
        
        protected internal virtual System.MarshalByRefObject GetOwner()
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
        
        
        /// <summary>
        /// Disposal notifications for other components are handled by TComponentHelper on behalf of
        /// this instance.
        /// </summary>
        protected internal void HandleDisposed(System.Object Sender, System.EventArgs Args)
        {
            Elrevia.Vcl.Classes.TComponentHelper.HandleDisposed(this, Sender, Args);
        }
        
        
        /// <summary>
        /// Runs after the component is read from a stream; the work is done by TComponentHelper.
        /// </summary>
        protected internal virtual void Loaded()
        {
            Elrevia.Vcl.Classes.TComponentHelper.Loaded(this);
        }
        
        
        void Elrevia.Vcl.Classes.IComponentDesignHooks.Loaded()
        {
            this.Loaded();
        }
        
        
        
        protected internal virtual void Notification(System.ComponentModel.Component AComponent, Elrevia.Vcl.Classes.TOperation Operation)
        {
            Elrevia.Vcl.Classes.TComponentHelper.Notification(this, AComponent, Operation);
        }
        
        
        
        void Elrevia.Vcl.Classes.IComponentDesignHooks.Notification(System.ComponentModel.Component AComponent, Elrevia.Vcl.Classes.TOperation Operation)
        {
            this.Notification(AComponent, Operation);
        }
        
        protected internal virtual void PaletteCreated()
        {
            Elrevia.Vcl.Classes.TComponentHelper.PaletteCreated(this);
        }
        
        
        void Elrevia.Vcl.Classes.IComponentDesignHooks.PaletteCreated()
        {
            this.PaletteCreated();
        }
        
        
        
        protected internal virtual void ReadState(Elrevia.Vcl.Classes.TReader Reader)
        {
            Elrevia.Vcl.Classes.TComponentHelper.ReadState(this, Reader);
        }
        
        
        void Elrevia.Vcl.Classes.IComponentDesignHooks.ReadState(Elrevia.Vcl.Classes.TReader Reader)
        {
            this.ReadState(Reader);
        }
        
        
        protected internal void SetAncestor(System.Boolean Value)
        {
            Elrevia.Vcl.Classes.TComponentHelper.SetAncestor(this, Value);
        }
        
        
        
        
        protected internal void SetDesigning(
            System.Boolean Value,
            [DefaultParameterValueAttribute(true)] System.Boolean SetChildren)
        {
            Elrevia.Vcl.Classes.TComponentHelper.SetDesigning(this, Value, SetChildren);
        }
        
        protected internal void SetInline(System.Boolean Value)
        {
            Elrevia.Vcl.Classes.TComponentHelper.SetInline(this, Value);
        }
        
        protected internal void SetDesignInstance(System.Boolean Value)
        {
            Elrevia.Vcl.Classes.TComponentHelper.SetDesignInstance(this, Value);
        }
        
        protected internal virtual void SetChildOrder(System.ComponentModel.Component Child, System.Int32 Order)
        {
            Elrevia.Vcl.Classes.TComponentHelper.SetChildOrder(this, Child, Order);
        }
        
        void Elrevia.Vcl.Classes.IComponentDesignHooks.SetChildOrder(System.ComponentModel.Component Child, System.Int32 Order)
        {
            this.SetChildOrder(Child, Order);
        }
        
        
        
        protected internal virtual void Updating()
        {
            Elrevia.Vcl.Classes.TComponentHelper.Updating(this);
        }
        
        
        void Elrevia.Vcl.Classes.IComponentDesignHooks.Updating()
        {
            this.Updating();
        }
        
        
        protected internal virtual void Updated()
        {
            Elrevia.Vcl.Classes.TComponentHelper.Updated(this);
        }
        
        void Elrevia.Vcl.Classes.IComponentDesignHooks.Updated()
        {
            this.Updated();
        }
        
        
        protected internal virtual void ValidateRename(System.ComponentModel.Component AComponent, [InAttribute()] System.String CurName, [InAttribute()] System.String NewName)
        {
            Elrevia.Vcl.Classes.TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
        }
        
        void Elrevia.Vcl.Classes.IComponentDesignHooks.ValidateRename(System.ComponentModel.Component AComponent, System.String CurName, System.String NewName)
        {
            this.ValidateRename(AComponent, CurName, NewName);
        }
        
        
        protected internal virtual void ValidateContainer(System.ComponentModel.Component AComponent)
        {
            Elrevia.Vcl.Classes.TComponentHelper.ValidateContainer(this, AComponent);
        }
        
        
        void Elrevia.Vcl.Classes.IComponentDesignHooks.ValidateContainer(System.ComponentModel.Component AComponent)
        {
            this.ValidateContainer(AComponent);
        }
        
        
        protected internal virtual void ValidateInsert(System.ComponentModel.Component AComponent)
        {
            Elrevia.Vcl.Classes.TComponentHelper.ValidateInsert(this, AComponent);
        }
        
        
        void Elrevia.Vcl.Classes.IComponentDesignHooks.ValidateInsert(System.ComponentModel.Component AComponent)
        {
            this.ValidateInsert(AComponent);
        }
        
        
        protected internal virtual void WriteState(Elrevia.Vcl.Classes.TWriter Writer)
        {
            Elrevia.Vcl.Classes.TComponentHelper.WriteState(this, Writer);
        }
        
        
        void Elrevia.Vcl.Classes.IComponentDesignHooks.WriteState(Elrevia.Vcl.Classes.TWriter Writer)
        {
            this.WriteState(Writer);
        }
        
        /// <summary>
        /// Public component operations, such as destroying owned components and free notifications,
        /// forwarded with this instance.
        /// </summary>
        public void DestroyComponents()
        {
            Elrevia.Vcl.Classes.TComponentHelper.DestroyComponents(this);
        }
        
        public void Destroying()
        {
            Elrevia.Vcl.Classes.TComponentHelper.Destroying(this);
        }
        
        public virtual System.Boolean ExecuteAction(Elrevia.Vcl.Classes.TBasicAction Action)
        {
            return Elrevia.Vcl.Classes.TComponentHelper.ExecuteAction(this, Action);
        }
        
        
        public System.ComponentModel.Component FindComponent([InAttribute()] System.String AName)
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
        
        
        public virtual System.ComponentModel.Component GetParentComponent()
        {
            return Elrevia.Vcl.Classes.TComponentHelper.GetParentComponent(this);
        }
        
        
        
        public virtual System.String GetNamePath()
        {
            return Elrevia.Vcl.Classes.TComponentHelper.GetNamePath(this);
        }
        
        
        public virtual System.Boolean HasParent()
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
        
        
        public virtual void SetParentComponent(System.ComponentModel.Component Value)
        {
            Elrevia.Vcl.Classes.TComponentHelper.SetParentComponent(this, Value);
        }
        
        
        public void SetSubComponent(System.Boolean IsSubComponent)
        {
            Elrevia.Vcl.Classes.TComponentHelper.SetSubComponent(this, IsSubComponent);
        }
        
        
        public virtual System.Boolean UpdateAction(Elrevia.Vcl.Classes.TBasicAction Action)
        {
            return Elrevia.Vcl.Classes.TComponentHelper.UpdateAction(this, Action);
        }
        
        
        public System.Boolean IsImplementorOf([InAttribute()] System.Object I)
        {
            return Elrevia.Vcl.Classes.TComponentHelper.IsImplementorOf(this, I);
        }
        
        
        
        public System.Boolean ReferenceInterface([InAttribute()] System.Object I, Elrevia.Vcl.Classes.TOperation Operation)
        {
            return Elrevia.Vcl.Classes.TComponentHelper.ReferenceInterface(this, I, Operation);
        }
        
        
        
        /// <summary>
        /// These static helpers take the target component as a parameter and do not use this
        /// instance.
        /// </summary>
        public static void ChangeComponentName(System.ComponentModel.Component Instance, [InAttribute()] System.String NewName)
        {
            Elrevia.Vcl.Classes.TComponentHelper.ChangeComponentName(Instance, NewName);
        }
        
        
        public static void SetComponentParent(System.ComponentModel.Component Instance, System.ComponentModel.Component Parent)
        {
            Elrevia.Vcl.Classes.TComponentHelper.SetComponentParent(Instance, Parent);
        }
        
        /// <summary>
        /// Assign and AssignTo go to TPersistentHelper rather than TComponentHelper.
        /// </summary>
        protected internal virtual void AssignTo(System.MarshalByRefObject Dest)
        {
            Elrevia.Vcl.Classes.TPersistentHelper.AssignTo(this, Dest);
        }
        
        
        void Elrevia.Vcl.Classes.IPersistentHooks.AssignTo(System.MarshalByRefObject Dest)
        {
            this.AssignTo(Dest);
        }
        
        
        public virtual void Assign(System.MarshalByRefObject Source)
        {
            Elrevia.Vcl.Classes.TPersistentHelper.Assign(this, Source);
        }
        
        
        public virtual Elrevia.Vcl.Classes.IDesignerNotify GetRootDesigner()
        {
            return Elrevia.Vcl.Classes.TPersistentHelper.GetRootDesigner(this);
        }
        
        
        public void Free()
        {
            Elrevia.Delphi.System.TObjectHelper.Free(this);
        }
        
        
        [return: Elrevia.Delphi.System.TAliasTypeAttribute(typeof(Elrevia.Delphi.System.TClass))]
        
        public Elrevia.Delphi.System.ClassReference ClassType()
        {
            // Returns the class reference of this instance as computed by TObjectHelper.
            return Elrevia.Delphi.System.TObjectHelper.ClassType(this);
        }
        
        
        
        /// <summary>
        /// These static members take a DataSourceMetaclass as Self and pass it, cast to
        /// ClassReference, to the matching TObjectHelper method.
        /// </summary>
        public static System.String ClassName(TDataSource.DataSourceMetaclass Self)
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassName(((Elrevia.Delphi.System.ClassReference)(Self)));
        }
        
        
        public static System.Boolean ClassNameIs(TDataSource.DataSourceMetaclass Self, [InAttribute()] System.String Name)
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassNameIs(((Elrevia.Delphi.System.ClassReference)(Self)), Name);
        }
        
        
        
        [return: Elrevia.Delphi.System.TAliasTypeAttribute(typeof(Elrevia.Delphi.System.TClass))]
        public static Elrevia.Delphi.System.ClassReference ClassParent(TDataSource.DataSourceMetaclass Self)
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassParent(((Elrevia.Delphi.System.ClassReference)(Self)));
        }
        
        
        
        public static System.Type ClassInfo(TDataSource.DataSourceMetaclass Self)
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassInfo(((Elrevia.Delphi.System.ClassReference)(Self)));
        }
        
        
        public static System.Boolean InheritsFrom(TDataSource.DataSourceMetaclass Self, Elrevia.Delphi.System.ClassReference AClass)
        {
            return Elrevia.Delphi.System.TObjectHelper.InheritsFrom(((Elrevia.Delphi.System.ClassReference)(Self)), AClass);
        }
        
        
        
        public static System.Reflection.MemberInfo MethodAddress(TDataSource.DataSourceMetaclass Self, [InAttribute()] System.String AName)
        {
            return Elrevia.Delphi.System.TObjectHelper.MethodAddress(((Elrevia.Delphi.System.ClassReference)(Self)), AName);
        }
        
        
        public static System.String MethodName(TDataSource.DataSourceMetaclass Self, System.Reflection.MemberInfo ACode)
        {
            return Elrevia.Delphi.System.TObjectHelper.MethodName(((Elrevia.Delphi.System.ClassReference)(Self)), ACode);
        }
        
        
        
        public System.Object FieldAddress([InAttribute()] System.String AName)
        {
            return Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName);
        }
        
        
        /// <summary>
        /// Message is passed by ref, so TObjectHelper can replace the caller's object.
        /// </summary>
        public void Dispatch(ref System.Object Message)
        {
            Elrevia.Delphi.System.TObjectHelper.Dispatch(this, ref Message);
        }
        
        
        static TDataSource()
        {
            // Forces the static constructor of Elrevia.Vcl.Db.Unit to run before TDataSource is
            // used.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle);
        }
        
        
        [System.CLSCompliantAttribute(false)]
        
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        public partial class DataSourceMetaclass : Elrevia.Delphi.System.ClassReference
        {
            
            
            public DataSourceMetaclass()
            {
                // Records TDataSource as the type this metaclass describes.
                FInstanceTypeHandle = typeof(Elrevia.Vcl.Db.TDataSource).TypeHandle;
            }
            
            
            
            public static DataSourceMetaclass ns;
            static DataSourceMetaclass()
            {
                // ns is assigned before the static constructor of TDataSource is forced to run.
                ns = new Elrevia.Vcl.Db.TDataSource.DataSourceMetaclass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.TDataSource).TypeHandle);
            }
            
            
            public virtual System.Object CreateInstance(System.ComponentModel.Component AOwner)
            {
                // Virtual; this version returns a new TDataSource owned by AOwner.
                return new Elrevia.Vcl.Db.TDataSource(AOwner);
            }


            
            protected internal virtual void UpdateRegistry(System.Boolean Register, [InAttribute()] System.String ClassID, [InAttribute()] System.String ProgID)
            {
                // Passes this metaclass, as a ClassReference, with the registration flag and the
                // identifiers to TComponentHelper.UpdateRegistry.
                Elrevia.Vcl.Classes.TComponentHelper.UpdateRegistry((Elrevia.Delphi.System.ClassReference)this, Register, ClassID, ProgID);
            }
        }

    }
    
}
