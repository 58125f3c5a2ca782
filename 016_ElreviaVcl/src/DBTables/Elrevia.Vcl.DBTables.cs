/*
 * Gives TDataSetUpdateObject its component, persistence and object behaviour by forwarding nearly
 * every member to TComponentHelper, TPersistentHelper or TObjectHelper with the instance as first
 * argument. Virtual methods are paired with explicit IComponentDesignHooks or IPersistentHooks
 * entries that call them, so a call through either interface lands on a subclass override.
 * Class-level operations take a DataSetUpdateObjectMetaclass as Self, and that metaclass is the
 * root of the chain the TSQLUpdateObject and TUpdateSQL metaclasses extend. The DataSet property
 * reads and writes through GetDataSet and SetDataSet, which TUpdateSQL overrides to keep the
 * reference in a field.
 */
namespace Elrevia.Vcl.DBTables
{
    [System.ComponentModel.Design.Serialization.RootDesignerSerializerAttribute("", "", false)]
    public abstract partial class TDataSetUpdateObject : System.ComponentModel.Component, Elrevia.Vcl.Classes.IComponentDesignHooks, Elrevia.Vcl.Classes.IPersistentHooks
    {
        /// <summary>
        /// Access goes through GetDataSet and SetDataSet, so the storage belongs to the subclass;
        /// TUpdateSQL hides this with a public property that calls back into it.
        /// </summary>
        protected internal Elrevia.Vcl.Db.TDataSet DataSet
        {
            get { return GetDataSet(); }
            set { SetDataSet(value); }
        }
        [return: Elrevia.Vcl.Classes.TComponentName()]
        protected internal string GetName()
        {
            return Elrevia.Vcl.Classes.TComponentHelper.GetName(this);
        }

        /// <summary>
        /// get_Name and set_Name are marked SpecialName as accessor methods; both go through
        /// GetName and the virtual SetName.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [return: Elrevia.Vcl.Classes.TComponentName()]
        public string get_Name()
        {
            return GetName();
        }

        /// <summary>
        /// Virtual so a subclass can react to renames; set_Name and the IComponentDesignHooks entry
        /// below both call it, so an override sees renames made through either route.
        /// </summary>
        protected internal virtual void SetName([System.Runtime.InteropServices.InAttribute()][Elrevia.Vcl.Classes.TComponentName()] string NewName)
        {
            Elrevia.Vcl.Classes.TComponentHelper.SetName(this, NewName);
        }

        /// <summary>
        /// Each explicit hook entry in this class calls the virtual method, never the helper
        /// directly, which keeps subclass overrides in effect when the hooks are used.
        /// </summary>
        void Elrevia.Vcl.Classes.IComponentDesignHooks.SetName(string NewName)
        {
            this.SetName(NewName);
        }

        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        public void set_Name([System.Runtime.InteropServices.InAttribute()][Elrevia.Vcl.Classes.TComponentName()] string NewName)
        {
            SetName(NewName);
        }

        public bool stored_Name()
        {
            return Elrevia.Vcl.Classes.TComponentHelper.stored_Name(this);
        }

        /// <summary>
        /// The tag value is held by the helper, not in a field of this class.
        /// </summary>
        [return: Elrevia.Vcl.Variants.Variant()]
        protected internal object GetTag()
        {
            return Elrevia.Vcl.Classes.TComponentHelper.GetTag(this);
        }
        
        [Elrevia.Vcl.Variants.Variant()]
        [System.ComponentModel.BrowsableAttribute(true)]
        public object Tag
        {
            [return: Elrevia.Vcl.Variants.Variant()]
            get { return GetTag(); }
            [param: Elrevia.Vcl.Variants.Variant()]
            set { SetTag(value); }
        }

        protected internal void SetTag([Elrevia.Vcl.Variants.Variant()] object Value)
        {
            Elrevia.Vcl.Classes.TComponentHelper.SetTag(this, Value);
        }

        /// <summary>
        /// Unlike set_Name, ChangeName calls the helper directly and skips the virtual SetName, so
        /// an override of SetName doesn't see this route.
        /// </summary>
        protected internal void ChangeName([System.Runtime.InteropServices.InAttribute()][Elrevia.Vcl.Classes.TComponentName()] string NewName)
        {
            Elrevia.Vcl.Classes.TComponentHelper.ChangeName(this, NewName);
        }

        /// <summary>
        /// DefineProperties lets a subclass stream extra data, and the IPersistentHooks entry
        /// below forwards to it.
        /// </summary>
        protected internal virtual void DefineProperties(Elrevia.Vcl.Classes.TFiler Filer)
        {
            Elrevia.Vcl.Classes.TComponentHelper.DefineProperties(this, Filer);
        }

        void Elrevia.Vcl.Classes.IPersistentHooks.DefineProperties(Elrevia.Vcl.Classes.TFiler Filer)
        {
            this.DefineProperties(Filer);
        }

        /// <summary>
        /// GetChildren hands Proc and Root to the helper unchanged; an override replaces which
        /// children are reported.
        /// </summary>
        protected internal virtual void GetChildren(Elrevia.Vcl.Classes.TGetChildProc Proc, System.ComponentModel.Component Root)
        {
            Elrevia.Vcl.Classes.TComponentHelper.GetChildren(this, Proc, Root);
        }

        void Elrevia.Vcl.Classes.IComponentDesignHooks.GetChildren(Elrevia.Vcl.Classes.TGetChildProc Proc, System.ComponentModel.Component Root)
        {
            this.GetChildren(Proc, Root);
        }

        /// <summary>
        /// GetChildOwner and GetChildParent are separate virtuals with separate hook entries, so
        /// overriding one leaves the other on the helper's answer.
        /// </summary>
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

        /// <summary>
        /// Returns MarshalByRefObject rather than Component, matching the IPersistentHooks
        /// signature it backs.
        /// </summary>
        protected internal virtual System.MarshalByRefObject GetOwner()
        {
            return Elrevia.Vcl.Classes.TComponentHelper.GetOwner(this);
        }

        System.MarshalByRefObject Elrevia.Vcl.Classes.IPersistentHooks.GetOwner()
        {
            return this.GetOwner();
        }

        /// <summary>
        /// Non-virtual and with no hook entry, so a subclass can't change how the site object is
        /// found.
        /// </summary>
        protected internal Elrevia.Vcl.Classes.TComponentSite GetSiteObject()
        {
            return Elrevia.Vcl.Classes.TComponentHelper.GetSiteObject(this);
        }

        /// <summary>
        /// Shaped as an EventHandler taking object and EventArgs, so it can be attached to an event
        /// of that type; the helper does the work.
        /// </summary>
        protected internal void HandleDisposed(object Sender, System.EventArgs Args)
        {
            Elrevia.Vcl.Classes.TComponentHelper.HandleDisposed(this, Sender, Args);
        }

        /// <summary>
        /// Loaded, Notification, PaletteCreated and ReadState follow the same pattern: a virtual
        /// default that calls the helper plus a hook entry that calls the virtual.
        /// </summary>
        protected internal virtual void Loaded()
        {
            Elrevia.Vcl.Classes.TComponentHelper.Loaded(this);
        }

        void Elrevia.Vcl.Classes.IComponentDesignHooks.Loaded()
        {
            this.Loaded();
        }

        /// <summary>
        /// AComponent and Operation go to the helper unchanged; an override that still wants the
        /// default behaviour has to call this base method.
        /// </summary>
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

        /// <summary>
        /// SetAncestor, SetDesigning, SetInline and SetDesignInstance are non-virtual setters with
        /// no hook entries; the state they change lives only in the helper.
        /// </summary>
        protected internal void SetAncestor(bool Value)
        {
            Elrevia.Vcl.Classes.TComponentHelper.SetAncestor(this, Value);
        }

        /// <summary>
        /// DefaultParameterValue records true as the default for SetChildren; the value actually
        /// passed goes on to the helper unchanged.
        /// </summary>
        protected internal void SetDesigning(bool Value, [System.Runtime.InteropServices.DefaultParameterValueAttribute(true)] bool SetChildren)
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

        /// <summary>
        /// This layer adds no check on Order; any range rule for it belongs to the helper or to an
        /// override.
        /// </summary>
        protected internal virtual void SetChildOrder(System.ComponentModel.Component Child, int Order)
        {
            Elrevia.Vcl.Classes.TComponentHelper.SetChildOrder(this, Child, Order);
        }

        void Elrevia.Vcl.Classes.IComponentDesignHooks.SetChildOrder(System.ComponentModel.Component Child, int Order)
        {
            this.SetChildOrder(Child, Order);
        }

        /// <summary>
        /// Updating and Updated are separate virtuals, so overriding one leaves the other on the
        /// helper default; a subclass that pairs them has to override both.
        /// </summary>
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

        /// <summary>
        /// ValidateRename, ValidateContainer and ValidateInsert are virtual so a subclass can add
        /// its own checks; how a failed check is reported is up to the helper.
        /// </summary>
        protected internal virtual void ValidateRename(System.ComponentModel.Component AComponent, [System.Runtime.InteropServices.InAttribute()] string CurName, [System.Runtime.InteropServices.InAttribute()] string NewName)
        {
            Elrevia.Vcl.Classes.TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
        }

        void Elrevia.Vcl.Classes.IComponentDesignHooks.ValidateRename(System.ComponentModel.Component AComponent, string CurName, string NewName)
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

        /// <summary>
        /// WriteState is the write-side counterpart of ReadState; an override of one has to be
        /// matched in the other for streamed state to read back.
        /// </summary>
        protected internal virtual void WriteState(Elrevia.Vcl.Classes.TWriter Writer)
        {
            Elrevia.Vcl.Classes.TComponentHelper.WriteState(this, Writer);
        }

        void Elrevia.Vcl.Classes.IComponentDesignHooks.WriteState(Elrevia.Vcl.Classes.TWriter Writer)
        {
            this.WriteState(Writer);
        }
        
        /// <summary>
        /// The owner constructor registers the instance with the helper under AOwner; the
        /// parameterless constructor further down makes no such call.
        /// </summary>
        public TDataSetUpdateObject(System.ComponentModel.Component AOwner)
        {
            Elrevia.Vcl.Classes.TComponentHelper.Create(this, AOwner);
        }

        /// <summary>
        /// DestroyComponents and Destroying are public and non-virtual; both act through the helper
        /// on this instance.
        /// </summary>
        public void DestroyComponents()
        {
            Elrevia.Vcl.Classes.TComponentHelper.DestroyComponents(this);
        }

        public void Destroying()
        {
            Elrevia.Vcl.Classes.TComponentHelper.Destroying(this);
        }

        /// <summary>
        /// ExecuteAction and UpdateAction return the helper's bool unless a subclass overrides
        /// them.
        /// </summary>
        public virtual bool ExecuteAction(Elrevia.Vcl.Classes.TBasicAction Action)
        {
            return Elrevia.Vcl.Classes.TComponentHelper.ExecuteAction(this, Action);
        }

        /// <summary>
        /// AName is passed to the helper as given; the result comes back as a plain Component.
        /// </summary>
        public System.ComponentModel.Component FindComponent([System.Runtime.InteropServices.InAttribute()] string AName)
        {
            return Elrevia.Vcl.Classes.TComponentHelper.FindComponent(this, AName);
        }

        /// <summary>
        /// FreeNotification and RemoveFreeNotification form a pair; both pass AComponent to the
        /// helper.
        /// </summary>
        public void FreeNotification(System.ComponentModel.Component AComponent)
        {
            Elrevia.Vcl.Classes.TComponentHelper.FreeNotification(this, AComponent);
        }

        public void RemoveFreeNotification(System.ComponentModel.Component AComponent)
        {
            Elrevia.Vcl.Classes.TComponentHelper.RemoveFreeNotification(this, AComponent);
        }

        /// <summary>
        /// GetParentComponent, HasParent and SetParentComponent are independent virtuals, so
        /// overriding one does not keep the others consistent with it.
        /// </summary>
        public virtual System.ComponentModel.Component GetParentComponent()
        {
            return Elrevia.Vcl.Classes.TComponentHelper.GetParentComponent(this);
        }

        public virtual string GetNamePath()
        {
            return Elrevia.Vcl.Classes.TComponentHelper.GetNamePath(this);
        }

        public virtual bool HasParent()
        {
            return Elrevia.Vcl.Classes.TComponentHelper.HasParent(this);
        }

        /// <summary>
        /// InsertComponent and RemoveComponent are non-virtual, so a subclass can't intercept them
        /// at this level.
        /// </summary>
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

        public void SetSubComponent(bool IsSubComponent)
        {
            Elrevia.Vcl.Classes.TComponentHelper.SetSubComponent(this, IsSubComponent);
        }

        public virtual bool UpdateAction(Elrevia.Vcl.Classes.TBasicAction Action)
        {
            return Elrevia.Vcl.Classes.TComponentHelper.UpdateAction(this, Action);
        }

        public bool IsImplementorOf([System.Runtime.InteropServices.InAttribute()] object I)
        {
            return Elrevia.Vcl.Classes.TComponentHelper.IsImplementorOf(this, I);
        }

        public bool ReferenceInterface([System.Runtime.InteropServices.InAttribute()] object I, Elrevia.Vcl.Classes.TOperation Operation)
        {
            return Elrevia.Vcl.Classes.TComponentHelper.ReferenceInterface(this, I, Operation);
        }

        /// <summary>
        /// Static and taking any Component, so these also work on instances that are not update
        /// objects.
        /// </summary>
        public static void ChangeComponentName(System.ComponentModel.Component Instance, [System.Runtime.InteropServices.InAttribute()] string NewName)
        {
            Elrevia.Vcl.Classes.TComponentHelper.ChangeComponentName(Instance, NewName);
        }

        public static void SetComponentParent(System.ComponentModel.Component Instance, System.ComponentModel.Component Parent)
        {
            Elrevia.Vcl.Classes.TComponentHelper.SetComponentParent(Instance, Parent);
        }
        
        /// <summary>
        /// AssignTo is reached through IPersistentHooks while Assign is the public entry; both are
        /// virtual and forward to TPersistentHelper.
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
        
        /// <summary>
        /// Free is separate from Dispose here and forwards to TObjectHelper with this instance.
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

        /// <summary>
        /// Class-level methods are static and take a metaclass as Self instead of an instance, so
        /// they can be called with DataSetUpdateObjectMetaclass.DefaultInstance or a subclass
        /// metaclass without any object.
        /// </summary>
        public static string ClassName(DataSetUpdateObjectMetaclass Self)
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassName(Self);
        }

        public static bool ClassNameIs(DataSetUpdateObjectMetaclass Self, [System.Runtime.InteropServices.InAttribute()] string Name)
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassNameIs(Self, Name);
        }

        [return: Elrevia.Delphi.System.TAliasTypeAttribute(typeof(Elrevia.Delphi.System.TClass))]
        public static Elrevia.Delphi.System.ClassReference ClassParent(DataSetUpdateObjectMetaclass Self)
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassParent(Self);
        }

        public static System.Type ClassInfo(DataSetUpdateObjectMetaclass Self)
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassInfo(Self);
        }

        public static bool InheritsFrom(DataSetUpdateObjectMetaclass Self, Elrevia.Delphi.System.ClassReference AClass)
        {
            return Elrevia.Delphi.System.TObjectHelper.InheritsFrom(Self, AClass);
        }

        /// <summary>
        /// MethodAddress turns a name into a MemberInfo and MethodName turns a MemberInfo back into
        /// a string, both through the helper.
        /// </summary>
        public static System.Reflection.MemberInfo MethodAddress(DataSetUpdateObjectMetaclass Self, [System.Runtime.InteropServices.InAttribute()] string AName)
        {
            return Elrevia.Delphi.System.TObjectHelper.MethodAddress(Self, AName);
        }

        public static string MethodName(DataSetUpdateObjectMetaclass Self, System.Reflection.MemberInfo ACode)
        {
            return Elrevia.Delphi.System.TObjectHelper.MethodName(Self, ACode);
        }

        /// <summary>
        /// Unlike MethodAddress, this works on the instance rather than a metaclass, and returns a
        /// plain object.
        /// </summary>
        public object FieldAddress([System.Runtime.InteropServices.InAttribute()] string AName)
        {
            return Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName);
        }

        /// <summary>
        /// Message is passed by ref, so any change the helper makes to it reaches the caller.
        /// </summary>
        public void Dispatch(ref object Message)
        {
            Elrevia.Delphi.System.TObjectHelper.Dispatch(this, ref Message);
        }

        /// <summary>
        /// Runs Unit's static setup before this type is used; both subclasses do the same.
        /// </summary>
        static TDataSetUpdateObject()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        /// <summary>
        /// Calls no helper, unlike the owner constructor; the parameterless constructors of
        /// TSQLUpdateObject and TUpdateSQL end up here.
        /// </summary>
        public TDataSetUpdateObject()
        {
        }
        
        /// <summary>
        /// Root of the metaclass chain: it sets no FClassParent here, while the TSQLUpdateObject
        /// and TUpdateSQL metaclasses each point to their parent's DefaultInstance.
        /// </summary>
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.CLSCompliantAttribute(false)]
        public class DataSetUpdateObjectMetaclass : Elrevia.Delphi.System.ClassReference
        {
            public static DataSetUpdateObjectMetaclass DefaultInstance;

            public DataSetUpdateObjectMetaclass()
            {
                this.FInstanceTypeHandle = typeof(TDataSetUpdateObject).TypeHandle;
            }

            static DataSetUpdateObjectMetaclass()
            {
                // DefaultInstance is assigned before the component's class constructor runs, so
                // code run from there can already read it.
                DefaultInstance = new DataSetUpdateObjectMetaclass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TDataSetUpdateObject).TypeHandle);
            }

            /// <summary>
            /// ClassID and ProgID go to the helper unchanged; a subclass metaclass can override
            /// this to change the registration step.
            /// </summary>
            protected internal virtual void UpdateRegistry(bool Register, [System.Runtime.InteropServices.InAttribute()] string ClassID, [System.Runtime.InteropServices.InAttribute()] string ProgID)
            {
                Elrevia.Vcl.Classes.TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
            }
            
            /// <summary>
            /// Virtual so each subclass metaclass can supply its own construction; TUpdateSQL's
            /// metaclass overrides both forms with direct constructor calls.
            /// </summary>
            public virtual object CreateInstance(System.ComponentModel.Component AOwner)
            {
                return System.Activator.CreateInstance(typeof(TDataSetUpdateObject), new object[] { AOwner });
            }

            public virtual object CreateInstance()
            {
                return System.Activator.CreateInstance(typeof(TDataSetUpdateObject));
            }
        }
    }
}
