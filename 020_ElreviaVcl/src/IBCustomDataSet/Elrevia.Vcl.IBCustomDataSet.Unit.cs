/*
 * Defines two persistent objects for a dataset layer: an abstract update object that owns a string
 * list of refresh SQL and reaches its dataset through GetDataSet and SetDataSet, and a
 * generator-field settings object that records which generator fills which field, by what
 * increment and on which apply event. Most members of both classes forward to TComponentHelper,
 * TPersistentHelper or TObjectHelper, passing the current object (or a class reference) as the
 * first argument, so component, streaming and class-identity behaviour lives in those helpers.
 * Each class has a nested class-reference type whose static Instance and CreateInstance give
 * class-level access and construction. Static constructors chain so that Unit's class constructor
 * runs before either class is used.
 */
namespace Elrevia.Vcl.IBCustomDataSet {
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.Windows;
    using Elrevia.Vcl.SysUtils;
    using Elrevia.Vcl.Db;
    using Elrevia.Vcl.IBCustomDataSet;
    using Elrevia.Vcl.IBDatabase;
    using Elrevia.Delphi.System;
    using System;
    using System.IO;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System.Diagnostics.CodeAnalysis;
    using Elrevia.Vcl;
    using Elrevia.Vcl.Consts;
    using Elrevia.Vcl.Registry;
    using Elrevia.Vcl.IBServices;
    using Elrevia.Vcl.IBUpdateSQL;
    #region Interface

    #region Class implementations

    #region TIBDataSetUpdateObject
    public abstract partial class TIBDataSetUpdateObject : System.ComponentModel.Component, System.IDisposable, Elrevia.Vcl.Classes.IComponentDesignHooks, Elrevia.Vcl.Classes.IPersistentHooks {
        /// <summary>
        /// Created in the constructor and released in Dispose; the RefreshSQL setter hands its
        /// value to Assign on this existing list rather than storing the reference, so the field
        /// keeps the list built in the constructor for the object's whole life.
        /// </summary>
        Elrevia.Vcl.Classes.TStrings FRefreshSQL;
        /// <summary>
        /// Guards Dispose so its body runs at most once; a second call finds the flag set and does
        /// nothing.
        /// </summary>
        bool Disposed_;

        /// <summary>
        /// Used by the RefreshSQL setter; the incoming list is passed to Assign on the held list,
        /// and the caller keeps ownership of Value.
        /// </summary>
        internal void AssignRefreshSql(Elrevia.Vcl.Classes.TStrings Value) {
            FRefreshSQL.Assign(Value);
        }
        /// <summary>
        /// Both accessors delegate to GetDataSet and SetDataSet, so any linking to or unlinking
        /// from a dataset happens there rather than in this property.
        /// </summary>
        protected internal TIBCustomDataSet DataSet {
            get { return GetDataSet(); }
            set { SetDataSet(value); }
        }
        /// <summary>
        /// Component registration with AOwner through the helper comes first, then the refresh SQL
        /// list is created, so the list exists before any caller can reach RefreshSQL.
        /// </summary>
        public TIBDataSetUpdateObject(System.ComponentModel.Component AOwner) {
            Elrevia.Vcl.Classes.TComponentHelper.Create(this, AOwner);
            FRefreshSQL = new Elrevia.Vcl.Classes.TStringList();
        }
        /// <summary>
        /// Frees the owned list before handing off to the base Dispose; the flag is set only after
        /// both steps have run.
        /// </summary>
        public virtual void Dispose() {
            if (!Disposed_) {
                FRefreshSQL.Free();
                base.Dispose();
                Disposed_ = true;
            }
        }
        /// <summary>
        /// Browsable so the list shows up for editing; reading returns the live list, and writing
        /// goes through AssignRefreshSql.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(true)]
        public Elrevia.Vcl.Classes.TStrings RefreshSQL {
            get { return FRefreshSQL; }
            set { AssignRefreshSql(value); }
        }
        /// <summary>
        /// Name is read and written through helper calls instead of stored in a field here, so the
        /// helper owns the name's storage and its rules.
        /// </summary>
        [return: Elrevia.Vcl.Classes.TComponentName]
        protected internal string GetName() {
            return Elrevia.Vcl.Classes.TComponentHelper.GetName(this);
        }
        /// <summary>
        /// SpecialName with the get_/set_ prefixes marks these as accessor-style methods for Name,
        /// both routed to GetName and SetName.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        [return: Elrevia.Vcl.Classes.TComponentName]
        public string get_Name() {
            return GetName();
        }
        /// <summary>
        /// Virtual so descendants can intercept renames; the explicit interface member below routes
        /// the hook call here, so an override also takes effect when the name is set through
        /// IComponentDesignHooks.
        /// </summary>
        protected internal virtual void SetName([System.Runtime.InteropServices.In] [Elrevia.Vcl.Classes.TComponentName] string NewName) {
            Elrevia.Vcl.Classes.TComponentHelper.SetName(this, NewName);
        }
        /// <summary>
        /// Each explicit IComponentDesignHooks or IPersistentHooks member in this class just calls
        /// the matching virtual method, which lets the helpers reach overridable behaviour through
        /// the interface.
        /// </summary>
        void Elrevia.Vcl.Classes.IComponentDesignHooks.SetName(string NewName) {
            this.SetName(NewName);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void set_Name([System.Runtime.InteropServices.In] [Elrevia.Vcl.Classes.TComponentName] string NewName) {
            SetName(NewName);
        }
        /// <summary>
        /// Lets the helper decide whether Name is written when the component is streamed.
        /// </summary>
        public bool stored_Name() {
            return Elrevia.Vcl.Classes.TComponentHelper.stored_Name(this);
        }
        /// <summary>
        /// Tag is typed as object and marked as a Variant, and its value is held by the helper, not
        /// by a field of this class.
        /// </summary>
        [return: Elrevia.Vcl.Variants.Variant]
        protected internal object GetTag() {
            return Elrevia.Vcl.Classes.TComponentHelper.GetTag(this);
        }
        [System.ComponentModel.BrowsableAttribute(true)]
        [Elrevia.Vcl.Variants.Variant]
        public object Tag {
            [return: Elrevia.Vcl.Variants.Variant]
            get { return GetTag(); }
            [param: Elrevia.Vcl.Variants.Variant]
            set { SetTag(value); }
        }
        protected internal void SetTag([Elrevia.Vcl.Variants.Variant] object Value) {
            Elrevia.Vcl.Classes.TComponentHelper.SetTag(this, Value);
        }
        /// <summary>
        /// Goes to the helper's ChangeName rather than SetName, so whatever checks SetName's helper
        /// path applies are not taken through this call.
        /// </summary>
        protected internal void ChangeName([System.Runtime.InteropServices.In] [Elrevia.Vcl.Classes.TComponentName] string NewName) {
            Elrevia.Vcl.Classes.TComponentHelper.ChangeName(this, NewName);
        }
        /// <summary>
        /// Streaming hook: the helper registers any extra stored properties on Filer; descendants
        /// override to add their own and can call this for the default set.
        /// </summary>
        protected internal virtual void DefineProperties(Elrevia.Vcl.Classes.TFiler Filer) {
            Elrevia.Vcl.Classes.TComponentHelper.DefineProperties(this, Filer);
        }
        void Elrevia.Vcl.Classes.IPersistentHooks.DefineProperties(Elrevia.Vcl.Classes.TFiler Filer) {
            this.DefineProperties(Filer);
        }
        /// <summary>
        /// Together with GetChildOwner and GetChildParent, this lets the helper enumerate child
        /// components during streaming, calling Proc for each.
        /// </summary>
        protected internal virtual void GetChildren(Elrevia.Vcl.Classes.TGetChildProc Proc, System.ComponentModel.Component Root) {
            Elrevia.Vcl.Classes.TComponentHelper.GetChildren(this, Proc, Root);
        }
        void Elrevia.Vcl.Classes.IComponentDesignHooks.GetChildren(Elrevia.Vcl.Classes.TGetChildProc Proc, System.ComponentModel.Component Root) {
            this.GetChildren(Proc, Root);
        }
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
        protected internal virtual System.MarshalByRefObject GetOwner() {
            return Elrevia.Vcl.Classes.TComponentHelper.GetOwner(this);
        }
        System.MarshalByRefObject Elrevia.Vcl.Classes.IPersistentHooks.GetOwner() {
            return this.GetOwner();
        }
        protected internal Elrevia.Vcl.Classes.TComponentSite GetSiteObject() {
            return Elrevia.Vcl.Classes.TComponentHelper.GetSiteObject(this);
        }
        /// <summary>
        /// Its (object, EventArgs) signature matches System.EventHandler, so it can be attached to
        /// a Disposed event and forward the notice to the helper.
        /// </summary>
        protected internal void HandleDisposed(object Sender, System.EventArgs Args) {
            Elrevia.Vcl.Classes.TComponentHelper.HandleDisposed(this, Sender, Args);
        }
        /// <summary>
        /// Called after streaming finishes loading the component; the helper does the default work
        /// and descendants override to react once all properties are read.
        /// </summary>
        protected internal virtual void Loaded() {
            Elrevia.Vcl.Classes.TComponentHelper.Loaded(this);
        }
        void Elrevia.Vcl.Classes.IComponentDesignHooks.Loaded() {
            this.Loaded();
        }
        /// <summary>
        /// Receives insert and remove notices about other components; descendants that hold
        /// references to other components override this to drop them when Operation reports
        /// removal.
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
        /// ReadState and WriteState are the streaming entry points, and both go through the
        /// interface hooks so overrides are used by the reader and writer.
        /// </summary>
        protected internal virtual void ReadState(Elrevia.Vcl.Classes.TReader Reader) {
            Elrevia.Vcl.Classes.TComponentHelper.ReadState(this, Reader);
        }
        void Elrevia.Vcl.Classes.IComponentDesignHooks.ReadState(Elrevia.Vcl.Classes.TReader Reader) {
            this.ReadState(Reader);
        }
        protected internal void SetAncestor(bool Value) {
            Elrevia.Vcl.Classes.TComponentHelper.SetAncestor(this, Value);
        }
        /// <summary>
        /// The attribute records true as the default value of SetChildren in metadata; the helper
        /// receives whatever value the caller actually passes.
        /// </summary>
        protected internal void SetDesigning(bool Value, [System.Runtime.InteropServices.DefaultParameterValue(true)] bool SetChildren) {
            Elrevia.Vcl.Classes.TComponentHelper.SetDesigning(this, Value, SetChildren);
        }
        protected internal void SetInline(bool Value) {
            Elrevia.Vcl.Classes.TComponentHelper.SetInline(this, Value);
        }
        protected internal void SetDesignInstance(bool Value) {
            Elrevia.Vcl.Classes.TComponentHelper.SetDesignInstance(this, Value);
        }
        protected internal virtual void SetChildOrder(System.ComponentModel.Component Child, int Order) {
            Elrevia.Vcl.Classes.TComponentHelper.SetChildOrder(this, Child, Order);
        }
        void Elrevia.Vcl.Classes.IComponentDesignHooks.SetChildOrder(System.ComponentModel.Component Child, int Order) {
            this.SetChildOrder(Child, Order);
        }
        /// <summary>
        /// Updating and Updated bracket a change made by the streaming or design system; both are
        /// virtual so descendants can hook either end.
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
        /// Validation hooks: the helper decides whether a rename, container change or insert is
        /// accepted, and descendants can add checks by overriding.
        /// </summary>
        protected internal virtual void ValidateRename(System.ComponentModel.Component AComponent, [System.Runtime.InteropServices.In] string CurName, [System.Runtime.InteropServices.In] string NewName) {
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
        protected internal virtual void WriteState(Elrevia.Vcl.Classes.TWriter Writer) {
            Elrevia.Vcl.Classes.TComponentHelper.WriteState(this, Writer);
        }
        void Elrevia.Vcl.Classes.IComponentDesignHooks.WriteState(Elrevia.Vcl.Classes.TWriter Writer) {
            this.WriteState(Writer);
        }
        /// <summary>
        /// The public component operations from here on each make one helper call with this object
        /// as the subject, adding no logic of their own.
        /// </summary>
        public void DestroyComponents() {
            Elrevia.Vcl.Classes.TComponentHelper.DestroyComponents(this);
        }
        public void Destroying() {
            Elrevia.Vcl.Classes.TComponentHelper.Destroying(this);
        }
        public virtual bool ExecuteAction(Elrevia.Vcl.Classes.TBasicAction Action) {
            return Elrevia.Vcl.Classes.TComponentHelper.ExecuteAction(this, Action);
        }
        public System.ComponentModel.Component FindComponent([System.Runtime.InteropServices.In] string AName) {
            return Elrevia.Vcl.Classes.TComponentHelper.FindComponent(this, AName);
        }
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
        public bool IsImplementorOf([System.Runtime.InteropServices.In] object I) {
            return Elrevia.Vcl.Classes.TComponentHelper.IsImplementorOf(this, I);
        }
        public bool ReferenceInterface([System.Runtime.InteropServices.In] object I, Elrevia.Vcl.Classes.TOperation Operation) {
            return Elrevia.Vcl.Classes.TComponentHelper.ReferenceInterface(this, I, Operation);
        }
        /// <summary>
        /// Unlike the instance members, these static forms act on the Instance passed in, not on an
        /// update object.
        /// </summary>
        public static void ChangeComponentName(System.ComponentModel.Component Instance, [System.Runtime.InteropServices.In] string NewName) {
            Elrevia.Vcl.Classes.TComponentHelper.ChangeComponentName(Instance, NewName);
        }
        public static void SetComponentParent(System.ComponentModel.Component Instance, System.ComponentModel.Component Parent) {
            Elrevia.Vcl.Classes.TComponentHelper.SetComponentParent(Instance, Parent);
        }
        /// <summary>
        /// Assign and AssignTo use TPersistentHelper rather than TComponentHelper, so copying
        /// follows persistent-object rules; descendants override Assign to copy their own state.
        /// </summary>
        protected internal virtual void AssignTo(System.MarshalByRefObject Dest) {
            Elrevia.Vcl.Classes.TPersistentHelper.AssignTo(this, Dest);
        }
        void Elrevia.Vcl.Classes.IPersistentHooks.AssignTo(System.MarshalByRefObject Dest) {
            this.AssignTo(Dest);
        }
        public virtual void Assign(System.MarshalByRefObject Source) {
            Elrevia.Vcl.Classes.TPersistentHelper.Assign(this, Source);
        }
        public virtual Elrevia.Vcl.Classes.IDesignerNotify GetRootDesigner() {
            return Elrevia.Vcl.Classes.TPersistentHelper.GetRootDesigner(this);
        }
        /// <summary>
        /// Release goes through TObjectHelper.Free, separate from the Dispose path above.
        /// </summary>
        public void Free() {
            Elrevia.Delphi.System.TObjectHelper.Free(this);
        }
        [return: Elrevia.Delphi.System.TAliasTypeAttribute(typeof(Elrevia.Delphi.System.TClass))]
        public Elrevia.Delphi.System.ClassReference ClassType() {
            return Elrevia.Delphi.System.TObjectHelper.ClassType(this);
        }
        /// <summary>
        /// Class-level queries take the class reference explicitly as Self, so they answer for the
        /// class passed in, such as UpdateObjectClass.Instance, rather than for an object.
        /// </summary>
        public static string ClassName(UpdateObjectClass Self) {
            return Elrevia.Delphi.System.TObjectHelper.ClassName(Self);
        }
        public static bool ClassNameIs(UpdateObjectClass Self, [System.Runtime.InteropServices.In] string Name) {
            return Elrevia.Delphi.System.TObjectHelper.ClassNameIs(Self, Name);
        }
        [return: Elrevia.Delphi.System.TAliasTypeAttribute(typeof(Elrevia.Delphi.System.TClass))]
        public static Elrevia.Delphi.System.ClassReference ClassParent(UpdateObjectClass Self) {
            return Elrevia.Delphi.System.TObjectHelper.ClassParent(Self);
        }
        public static System.Type ClassInfo(UpdateObjectClass Self) {
            return Elrevia.Delphi.System.TObjectHelper.ClassInfo(Self);
        }
        public static bool InheritsFrom(UpdateObjectClass Self, Elrevia.Delphi.System.ClassReference AClass) {
            return Elrevia.Delphi.System.TObjectHelper.InheritsFrom(Self, AClass);
        }
        public static System.Reflection.MemberInfo MethodAddress(UpdateObjectClass Self, [System.Runtime.InteropServices.In] string AName) {
            return Elrevia.Delphi.System.TObjectHelper.MethodAddress(Self, AName);
        }
        public static string MethodName(UpdateObjectClass Self, System.Reflection.MemberInfo ACode) {
            return Elrevia.Delphi.System.TObjectHelper.MethodName(Self, ACode);
        }
        public object FieldAddress([System.Runtime.InteropServices.In] string AName) {
            return Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName);
        }
        public void Dispatch(ref object Message) {
            Elrevia.Delphi.System.TObjectHelper.Dispatch(this, ref Message);
        }
        /// <summary>
        /// Forces Unit's class constructor to run before any member of this type is used, so
        /// unit-level initialization is in place first.
        /// </summary>
        static TIBDataSetUpdateObject() {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        /// <summary>
        /// Class-reference type for the update object: the constructor stores this class's type
        /// handle in the inherited FInstanceTypeHandle, which the TObjectHelper class-level calls
        /// can read.
        /// </summary>
        [System.CLSCompliantAttribute(false)]
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        public class UpdateObjectClass : Elrevia.Delphi.System.ClassReference {
            public static UpdateObjectClass Instance;

            public UpdateObjectClass() {
                FInstanceTypeHandle = typeof(TIBDataSetUpdateObject).TypeHandle;
            }
            /// <summary>
            /// Instance is assigned before the outer type's class constructor is triggered, so that
            /// constructor, and Unit's after it, run with Instance already set.
            /// </summary>
            static UpdateObjectClass() {
                Instance = new UpdateObjectClass();
                RuntimeHelpers.RunClassConstructor(typeof(TIBDataSetUpdateObject).TypeHandle);
            }
            /// <summary>
            /// Builds the object through reflection, passing AOwner as the only constructor
            /// argument; it is virtual so a descendant reference can construct its own type.
            /// </summary>
            public virtual object CreateInstance(System.ComponentModel.Component AOwner) {
                return System.Activator.CreateInstance(typeof(TIBDataSetUpdateObject), new object[] { AOwner });
            }
            /// <summary>
            /// Passes the class reference itself, not an instance, to the helper together with the
            /// register flag and both identifiers.
            /// </summary>
            protected internal virtual void UpdateRegistry(bool Register, [System.Runtime.InteropServices.In] string ClassID, [System.Runtime.InteropServices.In] string ProgID) {
                Elrevia.Vcl.Classes.TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
            }
        }
    }

    #endregion

    #region TIBGeneratorField
    /// <summary>
    /// Settings object: FDataSet is taken from the constructor and no member here releases it,
    /// while the other four fields are the settings that Assign copies between objects.
    /// </summary>
    public class TIBGeneratorField : System.MarshalByRefObject, Elrevia.Vcl.Classes.IPersistentHooks {
        string FField;
        string FGenerator;
        int FIncrementBy;
        TIBGeneratorApplyEvent FApplyEvent;
        Elrevia.Vcl.IBCustomDataSet.TIBCustomDataSet FDataSet;

        /// <summary>
        /// True only when both the generator and the field name are non-empty; null or empty in
        /// either one gives false, for example Generator "G" with Field "" is not configured.
        /// </summary>
        internal bool IsConfigured() {
            bool result = false;
            result = !(System.String.IsNullOrEmpty(FGenerator) || System.String.IsNullOrEmpty(FField));
            return result;
        }
        /// <summary>
        /// Fresh objects start unconfigured (both names empty), with an increment of 1 and
        /// gamOnNewRecord as the apply event.
        /// </summary>
        public TIBGeneratorField(Elrevia.Vcl.IBCustomDataSet.TIBCustomDataSet ADataSet) {
            Elrevia.Vcl.Classes.TPersistentHelper.Create(this);
            FField = @"";
            FGenerator = @"";
            FIncrementBy = 1;
            FApplyEvent = TIBGeneratorApplyEvent.gamOnNewRecord;
            FDataSet = ADataSet;
        }
        /// <summary>
        /// Builds a one-line summary only when IsConfigured passes; for example Generator "G1",
        /// Field "ID" and IncrementBy 5 give "G1 -&gt; ID By 5", and an unconfigured object gives
        /// "".
        /// </summary>
        public string ValueName() {
            string result;
            if (IsConfigured()) result = FGenerator + @" -> " + FField + @" By " + SysUtils.Unit.IntToStr(FIncrementBy); else result = @"";
            return result;
        }
        /// <summary>
        /// From another generator field it copies the four settings through their properties but
        /// leaves FDataSet alone, so the target stays bound to its own dataset; any other source
        /// goes to the helper's Assign.
        /// </summary>
        public virtual void Assign(System.MarshalByRefObject Source) {
            if (Source is TIBGeneratorField) {
                Elrevia.Vcl.IBCustomDataSet.TIBGeneratorField Src;
                Src = ((TIBGeneratorField)(object)Source);
                FField = Src.Field;
                FGenerator = Src.Generator;
                FIncrementBy = Src.IncrementBy;
                FApplyEvent = Src.ApplyEvent;
            }
            else Elrevia.Vcl.Classes.TPersistentHelper.Assign(this, Source);
        }
        /// <summary>
        /// Field, Generator and IncrementBy are plain stored values with no checks; empty names
        /// only matter through IsConfigured, and an increment of 0 or a negative one is kept as
        /// given.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(true)]
        public string Field {
            get { return FField; }
            set { FField = value; }
        }
        [System.ComponentModel.BrowsableAttribute(true)]
        public string Generator {
            get { return FGenerator; }
            set { FGenerator = value; }
        }
        /// <summary>
        /// The default value of 1 matches the constructor's initial value, so property serializers
        /// that compare against DefaultValue treat a fresh object's increment as unchanged.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute(1)]
        [System.ComponentModel.BrowsableAttribute(true)]
        public int IncrementBy {
            get { return FIncrementBy; }
            set { FIncrementBy = value; }
        }
        [System.ComponentModel.DefaultValueAttribute((short)0)]
        [System.ComponentModel.BrowsableAttribute(true)]
        public TIBGeneratorApplyEvent ApplyEvent {
            get { return FApplyEvent; }
            set { FApplyEvent = value; }
        }
        /// <summary>
        /// The persistent-object hooks from here on forward to TPersistentHelper or TObjectHelper
        /// with this object or the given class reference.
        /// </summary>
        protected internal virtual void AssignTo(System.MarshalByRefObject Dest) {
            Elrevia.Vcl.Classes.TPersistentHelper.AssignTo(this, Dest);
        }
        void Elrevia.Vcl.Classes.IPersistentHooks.AssignTo(System.MarshalByRefObject Dest) {
            this.AssignTo(Dest);
        }
        protected internal virtual void DefineProperties(Elrevia.Vcl.Classes.TFiler Filer) {
            Elrevia.Vcl.Classes.TPersistentHelper.DefineProperties(this, Filer);
        }
        void Elrevia.Vcl.Classes.IPersistentHooks.DefineProperties(Elrevia.Vcl.Classes.TFiler Filer) {
            this.DefineProperties(Filer);
        }
        protected internal virtual System.MarshalByRefObject GetOwner() {
            return Elrevia.Vcl.Classes.TPersistentHelper.GetOwner(this);
        }
        System.MarshalByRefObject Elrevia.Vcl.Classes.IPersistentHooks.GetOwner() {
            return this.GetOwner();
        }
        public virtual string GetNamePath() {
            return Elrevia.Vcl.Classes.TPersistentHelper.GetNamePath(this);
        }
        public virtual Elrevia.Vcl.Classes.IDesignerNotify GetRootDesigner() {
            return Elrevia.Vcl.Classes.TPersistentHelper.GetRootDesigner(this);
        }
        public void Free() {
            Elrevia.Delphi.System.TObjectHelper.Free(this);
        }
        [return: Elrevia.Delphi.System.TAliasTypeAttribute(typeof(Elrevia.Delphi.System.TClass))]
        public Elrevia.Delphi.System.ClassReference ClassType() {
            return Elrevia.Delphi.System.TObjectHelper.ClassType(this);
        }
        public static string ClassName(GeneratorFieldClass Self) {
            return Elrevia.Delphi.System.TObjectHelper.ClassName(Self);
        }
        public static bool ClassNameIs(GeneratorFieldClass Self, [System.Runtime.InteropServices.In] string Name) {
            return Elrevia.Delphi.System.TObjectHelper.ClassNameIs(Self, Name);
        }
        [return: Elrevia.Delphi.System.TAliasTypeAttribute(typeof(Elrevia.Delphi.System.TClass))]
        public static Elrevia.Delphi.System.ClassReference ClassParent(GeneratorFieldClass Self) {
            return Elrevia.Delphi.System.TObjectHelper.ClassParent(Self);
        }
        public static System.Type ClassInfo(GeneratorFieldClass Self) {
            return Elrevia.Delphi.System.TObjectHelper.ClassInfo(Self);
        }
        public static bool InheritsFrom(GeneratorFieldClass Self, Elrevia.Delphi.System.ClassReference AClass) {
            return Elrevia.Delphi.System.TObjectHelper.InheritsFrom(Self, AClass);
        }
        public static System.Reflection.MemberInfo MethodAddress(GeneratorFieldClass Self, [System.Runtime.InteropServices.In] string AName) {
            return Elrevia.Delphi.System.TObjectHelper.MethodAddress(Self, AName);
        }
        public static string MethodName(GeneratorFieldClass Self, System.Reflection.MemberInfo ACode) {
            return Elrevia.Delphi.System.TObjectHelper.MethodName(Self, ACode);
        }
        public object FieldAddress([System.Runtime.InteropServices.In] string AName) {
            return Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName);
        }
        public void Dispatch(ref object Message) {
            Elrevia.Delphi.System.TObjectHelper.Dispatch(this, ref Message);
        }
        /// <summary>
        /// Runs Unit's class constructor before this type is first used, the same chaining as in
        /// the update object.
        /// </summary>
        static TIBGeneratorField() {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.CLSCompliantAttribute(false)]
        public class GeneratorFieldClass : Elrevia.Delphi.System.ClassReference {
            public static GeneratorFieldClass Instance;

            public GeneratorFieldClass() {
                FInstanceTypeHandle = typeof(TIBGeneratorField).TypeHandle;
            }
            /// <summary>
            /// Sets Instance first, then triggers the outer class's static constructor, which in
            /// turn runs Unit's.
            /// </summary>
            static GeneratorFieldClass() {
                Instance = new GeneratorFieldClass();
                RuntimeHelpers.RunClassConstructor(typeof(TIBGeneratorField).TypeHandle);
            }
            public virtual object CreateInstance(Elrevia.Vcl.IBCustomDataSet.TIBCustomDataSet ADataSet) {
                return new TIBGeneratorField(ADataSet);
            }
        }
    }

    #endregion

    #endregion
    #endregion
}
