/*
 * Gives TCustomObjectBroker component behaviour by forwarding its members to static helpers,
 * passing itself as the first argument. TComponentHelper handles component members,
 * TPersistentHelper handles persistence and TObjectHelper handles object-level ones. Each
 * overridable hook is a protected virtual method paired with an explicit IComponentDesignHooks or
 * IPersistentHooks implementation that calls it, so a helper holding the object by interface still
 * reaches a descendant's override. Name and tag are read and written only through the helpers.
 * Static class-level members take a Metaclass, whose singleton Instance stands for the class
 * reference and can create brokers.
 */
namespace Elrevia.Vcl.ObjBrkr
{
    using System;

    public class Unit
    {
        /// <summary>
        /// Forces the listed units' type initializers to run, ending with the MConnect unit and its
        /// own chain, before this unit's StaticConstruction.
        /// </summary>
        static Unit()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Variants.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.MConnect.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.MidConst.Unit).TypeHandle);
            StaticConstruction();
        }

        /// <summary>
        /// Empty hook, run last by the static constructor.
        /// </summary>
        public static void StaticConstruction()
        {
        }
    }
}

namespace Elrevia.Vcl.MConnect
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.ComponentModel.Design.Serialization;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [System.ComponentModel.Design.Serialization.RootDesignerSerializerAttribute("", "", false)]
    public partial class TCustomObjectBroker : System.ComponentModel.Component, Elrevia.Vcl.Classes.IComponentDesignHooks, Elrevia.Vcl.Classes.IPersistentHooks
    {
        static TCustomObjectBroker()
        {
            // Inside namespace Elrevia.Vcl.MConnect the name Unit resolves to
            // Elrevia.Vcl.MConnect.Unit, not the ObjBrkr unit. First use of the broker type
            // therefore initialises MConnect and the units it depends on.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        /// <summary>
        /// Unlike the overload below, this constructor never calls TComponentHelper.Create and so
        /// never hands an owner to it.
        /// </summary>
        public TCustomObjectBroker() : base()
        {
        }

        /// <summary>
        /// Hands itself and AOwner to TComponentHelper.Create for ownership setup. The
        /// System.ComponentModel.Component base constructor has already run by this point.
        /// </summary>
        public TCustomObjectBroker(System.ComponentModel.Component AOwner) : base()
        {
            Elrevia.Vcl.Classes.TComponentHelper.Create(this, AOwner);
        }

        [return: Elrevia.Vcl.Classes.TComponentName]
        protected string GetName()
        {
            return Elrevia.Vcl.Classes.TComponentHelper.GetName(this);
        }

        /// <summary>
        /// Both accessors go through the protected methods, so a descendant that overrides SetName
        /// also sees plain assignments to Name.
        /// </summary>
        public string Name
        {
            [return: Elrevia.Vcl.Classes.TComponentName]
            get
            {
                return GetName();
            }

            [param: System.Runtime.InteropServices.In]
            [param: Elrevia.Vcl.Classes.TComponentName]
            set
            {
                SetName(value);
            }
        }

        /// <summary>
        /// Virtual so descendants can react to renames. The IComponentDesignHooks.SetName implementation
        /// routes here, so overrides also see renames made through the interface.
        /// </summary>
        protected virtual void SetName([System.Runtime.InteropServices.In] [Elrevia.Vcl.Classes.TComponentName] string NewName)
        {
            Elrevia.Vcl.Classes.TComponentHelper.SetName(this, NewName);
        }

        void Elrevia.Vcl.Classes.IComponentDesignHooks.SetName(string NewName)
        {
            this.SetName(NewName);
        }

        /// <summary>
        /// Public wrapper whose result comes entirely from TComponentHelper.stored_Name for this
        /// instance.
        /// </summary>
        public bool stored_Name()
        {
            return Elrevia.Vcl.Classes.TComponentHelper.stored_Name(this);
        }

        [return: Elrevia.Vcl.Variants.Variant]
        protected object GetTag()
        {
            return Elrevia.Vcl.Classes.TComponentHelper.GetTag(this);
        }

        /// <summary>
        /// Typed as object and marked Variant, so any value can be stored. Browsable(true) keeps it
        /// visible in property grids, and get and set reach the helper through GetTag and SetTag.
        /// </summary>
        [Elrevia.Vcl.Variants.Variant]
        [System.ComponentModel.Browsable(true)]
        public object Tag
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

        protected void SetTag([Elrevia.Vcl.Variants.Variant] object Value)
        {
            Elrevia.Vcl.Classes.TComponentHelper.SetTag(this, Value);
        }

        /// <summary>
        /// This method is not virtual and does not route through SetName, so SetName overrides are
        /// not called from here.
        /// </summary>
        protected void ChangeName([System.Runtime.InteropServices.In] [Elrevia.Vcl.Classes.TComponentName] string NewName)
        {
            Elrevia.Vcl.Classes.TComponentHelper.ChangeName(this, NewName);
        }

        /// <summary>
        /// Protected virtual hook paired with the explicit IPersistentHooks.DefineProperties below.
        /// The explicit implementation can be called only through the interface and just forwards
        /// here, so overriding this method changes what a helper calling through the interface
        /// gets.
        /// </summary>
        protected virtual void DefineProperties(Elrevia.Vcl.Classes.TFiler Filer)
        {
            Elrevia.Vcl.Classes.TComponentHelper.DefineProperties(this, Filer);
        }

        void Elrevia.Vcl.Classes.IPersistentHooks.DefineProperties(Elrevia.Vcl.Classes.TFiler Filer)
        {
            this.DefineProperties(Filer);
        }

        /// <summary>
        /// Overrides of GetChildren, GetChildOwner and GetChildParent take effect for callers using
        /// IComponentDesignHooks, because each explicit implementation forwards to the virtual
        /// method.
        /// </summary>
        protected virtual void GetChildren(Elrevia.Vcl.Classes.TGetChildProc Proc, System.ComponentModel.Component Root)
        {
            Elrevia.Vcl.Classes.TComponentHelper.GetChildren(this, Proc, Root);
        }

        void Elrevia.Vcl.Classes.IComponentDesignHooks.GetChildren(Elrevia.Vcl.Classes.TGetChildProc Proc, System.ComponentModel.Component Root)
        {
            this.GetChildren(Proc, Root);
        }

        protected virtual System.ComponentModel.Component GetChildOwner()
        {
            return Elrevia.Vcl.Classes.TComponentHelper.GetChildOwner(this);
        }

        System.ComponentModel.Component Elrevia.Vcl.Classes.IComponentDesignHooks.GetChildOwner()
        {
            return this.GetChildOwner();
        }

        protected virtual System.ComponentModel.Component GetChildParent()
        {
            return Elrevia.Vcl.Classes.TComponentHelper.GetChildParent(this);
        }

        System.ComponentModel.Component Elrevia.Vcl.Classes.IComponentDesignHooks.GetChildParent()
        {
            return this.GetChildParent();
        }

        /// <summary>
        /// Returns MarshalByRefObject rather than Component, matching IPersistentHooks.GetOwner,
        /// which forwards here.
        /// </summary>
        protected virtual System.MarshalByRefObject GetOwner()
        {
            return Elrevia.Vcl.Classes.TComponentHelper.GetOwner(this);
        }

        System.MarshalByRefObject Elrevia.Vcl.Classes.IPersistentHooks.GetOwner()
        {
            return this.GetOwner();
        }

        /// <summary>
        /// GetSiteObject, HandleDisposed, SetAncestor, SetDesigning, SetInline and
        /// SetDesignInstance have no interface counterpart and are not virtual. Descendants can
        /// call them but cannot override them.
        /// </summary>
        protected Elrevia.Vcl.Classes.TComponentSite GetSiteObject()
        {
            return Elrevia.Vcl.Classes.TComponentHelper.GetSiteObject(this);
        }

        /// <summary>
        /// Has the (object, EventArgs) shape of System.EventHandler, so it can be attached to an
        /// event of that type. The sender and args reach the helper unchanged.
        /// </summary>
        protected void HandleDisposed(System.Object Sender, System.EventArgs Args)
        {
            Elrevia.Vcl.Classes.TComponentHelper.HandleDisposed(this, Sender, Args);
        }

        /// <summary>
        /// Loaded, Notification, ReadState, Updating, Updated and WriteState follow the same
        /// virtual-plus-explicit-interface pattern. A descendant that overrides one must still call
        /// the base method if it wants the helper's behaviour kept.
        /// </summary>
        protected virtual void Loaded()
        {
            Elrevia.Vcl.Classes.TComponentHelper.Loaded(this);
        }

        void Elrevia.Vcl.Classes.IComponentDesignHooks.Loaded()
        {
            this.Loaded();
        }

        protected virtual void Notification(System.ComponentModel.Component AComponent, Elrevia.Vcl.Classes.TOperation Operation)
        {
            Elrevia.Vcl.Classes.TComponentHelper.Notification(this, AComponent, Operation);
        }

        void Elrevia.Vcl.Classes.IComponentDesignHooks.Notification(System.ComponentModel.Component AComponent, Elrevia.Vcl.Classes.TOperation Operation)
        {
            this.Notification(AComponent, Operation);
        }

        protected virtual void PaletteCreated()
        {
            Elrevia.Vcl.Classes.TComponentHelper.PaletteCreated(this);
        }

        void Elrevia.Vcl.Classes.IComponentDesignHooks.PaletteCreated()
        {
            this.PaletteCreated();
        }

        protected virtual void ReadState(Elrevia.Vcl.Classes.TReader Reader)
        {
            Elrevia.Vcl.Classes.TComponentHelper.ReadState(this, Reader);
        }

        void Elrevia.Vcl.Classes.IComponentDesignHooks.ReadState(Elrevia.Vcl.Classes.TReader Reader)
        {
            this.ReadState(Reader);
        }

        protected void SetAncestor(bool Value)
        {
            Elrevia.Vcl.Classes.TComponentHelper.SetAncestor(this, Value);
        }

        /// <summary>
        /// DefaultParameterValue records true as SetChildren's default in metadata; the value is
        /// passed straight to the helper.
        /// </summary>
        protected void SetDesigning(bool Value, [System.Runtime.InteropServices.DefaultParameterValue(true)]
 bool SetChildren)
        {
            Elrevia.Vcl.Classes.TComponentHelper.SetDesigning(this, Value, SetChildren);
        }

        protected void SetInline(bool Value)
        {
            Elrevia.Vcl.Classes.TComponentHelper.SetInline(this, Value);
        }

        protected void SetDesignInstance(bool Value)
        {
            Elrevia.Vcl.Classes.TComponentHelper.SetDesignInstance(this, Value);
        }

        protected virtual void SetChildOrder(System.ComponentModel.Component Child, System.Int32 Order)
        {
            Elrevia.Vcl.Classes.TComponentHelper.SetChildOrder(this, Child, Order);
        }

        void Elrevia.Vcl.Classes.IComponentDesignHooks.SetChildOrder(System.ComponentModel.Component Child, System.Int32 Order)
        {
            this.SetChildOrder(Child, Order);
        }

        protected virtual void Updating()
        {
            Elrevia.Vcl.Classes.TComponentHelper.Updating(this);
        }

        void Elrevia.Vcl.Classes.IComponentDesignHooks.Updating()
        {
            this.Updating();
        }

        protected virtual void Updated()
        {
            Elrevia.Vcl.Classes.TComponentHelper.Updated(this);
        }

        void Elrevia.Vcl.Classes.IComponentDesignHooks.Updated()
        {
            this.Updated();
        }

        /// <summary>
        /// CurName and NewName are passed through unchanged; any rejection of the rename is left to
        /// TComponentHelper.ValidateRename or an override.
        /// </summary>
        protected virtual void ValidateRename(System.ComponentModel.Component AComponent, [System.Runtime.InteropServices.In()]
 string CurName, [System.Runtime.InteropServices.In()]
 string NewName)
        {
            Elrevia.Vcl.Classes.TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
        }

        void Elrevia.Vcl.Classes.IComponentDesignHooks.ValidateRename(System.ComponentModel.Component AComponent, System.String CurName, System.String NewName)
        {
            this.ValidateRename(AComponent, CurName, NewName);
        }

        protected virtual void ValidateContainer(System.ComponentModel.Component AComponent)
        {
            Elrevia.Vcl.Classes.TComponentHelper.ValidateContainer(this, AComponent);
        }

        void Elrevia.Vcl.Classes.IComponentDesignHooks.ValidateContainer(System.ComponentModel.Component AComponent)
        {
            this.ValidateContainer(AComponent);
        }

        protected virtual void ValidateInsert(System.ComponentModel.Component AComponent)
        {
            Elrevia.Vcl.Classes.TComponentHelper.ValidateInsert(this, AComponent);
        }

        void Elrevia.Vcl.Classes.IComponentDesignHooks.ValidateInsert(System.ComponentModel.Component AComponent)
        {
            this.ValidateInsert(AComponent);
        }

        protected virtual void WriteState(Elrevia.Vcl.Classes.TWriter Writer)
        {
            Elrevia.Vcl.Classes.TComponentHelper.WriteState(this, Writer);
        }

        void Elrevia.Vcl.Classes.IComponentDesignHooks.WriteState(Elrevia.Vcl.Classes.TWriter Writer)
        {
            this.WriteState(Writer);
        }

        /// <summary>
        /// DestroyComponents, Destroying and the public members below are thin forwards, so their
        /// effects are whatever TComponentHelper does for this instance.
        /// </summary>
        public void DestroyComponents()
        {
            Elrevia.Vcl.Classes.TComponentHelper.DestroyComponents(this);
        }

        public void Destroying()
        {
            Elrevia.Vcl.Classes.TComponentHelper.Destroying(this);
        }

        public virtual bool ExecuteAction(Elrevia.Vcl.Classes.TBasicAction Action)
        {
            return Elrevia.Vcl.Classes.TComponentHelper.ExecuteAction(this, Action);
        }

        /// <summary>
        /// Returns whatever component the helper finds for AName, typed as
        /// System.ComponentModel.Component.
        /// </summary>
        public System.ComponentModel.Component FindComponent([System.Runtime.InteropServices.In] string AName)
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

        public virtual bool HasParent()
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

        public void SetSubComponent(bool IsSubComponent)
        {
            Elrevia.Vcl.Classes.TComponentHelper.SetSubComponent(this, IsSubComponent);
        }

        public virtual bool UpdateAction(Elrevia.Vcl.Classes.TBasicAction Action)
        {
            return Elrevia.Vcl.Classes.TComponentHelper.UpdateAction(this, Action);
        }

        public bool IsImplementorOf([System.Runtime.InteropServices.In] object I)
        {
            return Elrevia.Vcl.Classes.TComponentHelper.IsImplementorOf(this, I);
        }

        public bool ReferenceInterface([System.Runtime.InteropServices.In] object I, Elrevia.Vcl.Classes.TOperation Operation)
        {
            return Elrevia.Vcl.Classes.TComponentHelper.ReferenceInterface(this, I, Operation);
        }

        /// <summary>
        /// Static and taking Instance, so it works on any Component, not only on brokers.
        /// </summary>
        public static void ChangeComponentName(System.ComponentModel.Component Instance, [System.Runtime.InteropServices.In] string NewName)
        {
            Elrevia.Vcl.Classes.TComponentHelper.ChangeComponentName(Instance, NewName);
        }

        public static void SetComponentParent(System.ComponentModel.Component Instance, System.ComponentModel.Component Parent)
        {
            Elrevia.Vcl.Classes.TComponentHelper.SetComponentParent(Instance, Parent);
        }

        /// <summary>
        /// AssignTo is the overridable hook reached through IPersistentHooks. Assign is public
        /// virtual and goes to TPersistentHelper directly.
        /// </summary>
        protected virtual void AssignTo(System.MarshalByRefObject Dest)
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
            return Elrevia.Delphi.System.TObjectHelper.ClassType(this);
        }

        /// <summary>
        /// Class-level members are static and take the Metaclass as Self, since C# static methods
        /// have no class reference of their own. Callers pass
        /// TCustomObjectBroker.Metaclass.Instance or an instance of a derived metaclass.
        /// </summary>
        public static System.String ClassName(TCustomObjectBroker.Metaclass Self)
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassName(Self);
        }

        public static System.Boolean ClassNameIs(TCustomObjectBroker.Metaclass Self, [System.Runtime.InteropServices.In] string Name)
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassNameIs(Self, Name);
        }

        [return: Elrevia.Delphi.System.TAliasTypeAttribute(typeof(Elrevia.Delphi.System.TClass))]
        public static Elrevia.Delphi.System.ClassReference ClassParent(TCustomObjectBroker.Metaclass Self)
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassParent(Self);
        }

        public static System.Type ClassInfo(TCustomObjectBroker.Metaclass Self)
        {
            return Elrevia.Delphi.System.TObjectHelper.ClassInfo(Self);
        }

        public static System.Boolean InheritsFrom(TCustomObjectBroker.Metaclass Self, Elrevia.Delphi.System.ClassReference AClass)
        {
            return Elrevia.Delphi.System.TObjectHelper.InheritsFrom(Self, AClass);
        }

        /// <summary>
        /// Returns reflection MemberInfo for AName, and MethodName takes such a MemberInfo back to
        /// a name.
        /// </summary>
        public static System.Reflection.MemberInfo MethodAddress(TCustomObjectBroker.Metaclass Self, [System.Runtime.InteropServices.In] string AName)
        {
            return Elrevia.Delphi.System.TObjectHelper.MethodAddress(Self, AName);
        }

        public static System.String MethodName(TCustomObjectBroker.Metaclass Self, System.Reflection.MemberInfo ACode)
        {
            return Elrevia.Delphi.System.TObjectHelper.MethodName(Self, ACode);
        }

        public System.Object FieldAddress([System.Runtime.InteropServices.In] string AName)
        {
            return Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName);
        }

        /// <summary>
        /// Message is passed by ref, so the helper can replace it and the caller sees the change.
        /// </summary>
        public void Dispatch(ref System.Object Message)
        {
            Elrevia.Delphi.System.TObjectHelper.Dispatch(this, ref Message);
        }

        /// <summary>
        /// Class reference for TCustomObjectBroker, marked not CLS-compliant and not COM-visible.
        /// It subclasses ClassReference and records the instance type handle.
        /// </summary>
        [System.CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public class Metaclass : Elrevia.Delphi.System.ClassReference
        {
            public static Metaclass Instance;

            public Metaclass() : base()
            {
                // Sets the inherited FInstanceTypeHandle to TCustomObjectBroker, so every object
                // built by this constructor refers to the broker class.
                FInstanceTypeHandle = typeof(TCustomObjectBroker).TypeHandle;
            }

            static Metaclass()
            {
                // Instance is created before TCustomObjectBroker's static constructor runs; that
                // constructor then pulls in the MConnect unit chain.
                Instance = new TCustomObjectBroker.Metaclass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCustomObjectBroker).TypeHandle);
            }

            protected virtual void UpdateRegistry(System.Boolean Register, [System.Runtime.InteropServices.In()]
 string ClassID, [System.Runtime.InteropServices.In()]
 string ProgID)
            {
                // Passes the metaclass itself, not a broker instance, to the helper along with the
                // Register flag and the two ID strings.
                Elrevia.Vcl.Classes.TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
            }

            /// <summary>
            /// Virtual and returning object, so a derived metaclass can override both factories to
            /// build its own type. These two build a TCustomObjectBroker with or without an owner.
            /// </summary>
            public virtual System.Object Create(System.ComponentModel.Component AOwner)
            {
                return new TCustomObjectBroker(AOwner);
            }

            public virtual System.Object Create()
            {
                return new TCustomObjectBroker();
            }
        }
    }
}
