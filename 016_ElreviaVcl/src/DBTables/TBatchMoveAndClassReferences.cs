/*
 * Runs one batch copy of records between two BDE datasets, and defines class reference objects for
 * several database types. TBatchMove keeps its settings in fields exposed as properties. Execute
 * opens both datasets and, in copy mode, rebuilds the destination table from Source field
 * definitions or the Mappings list. It then builds a field number map with ParseMapping and passes
 * everything to DbiBatchMove, which writes the problem, key violation, changed and moved counts
 * back into the fields. Most remaining members forward to shared helper classes, and each nested
 * metaclass sets its Instance in a static constructor before forcing the described type's static
 * constructor to run.
 */
using System;

namespace Elrevia.Vcl.DBTables
{
  using Elrevia.Delphi.System;

  using Elrevia.Vcl.Db;
  using Elrevia.Vcl.SysUtils;
  using Elrevia.Vcl.Classes;
  using Elrevia.Vcl.Variants;
  using Elrevia.Vcl.BDE;

  using System.ComponentModel;
  using System.ComponentModel.Design.Serialization;
  using System.Reflection;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;

  /** 
   Used to copy tables and entire datasets 
  */
  [RootDesignerSerializer("", "", false)]
  public class TBatchMove : Component, IDisposable, IComponentDesignHooks, IPersistentHooks
  {
    /// <summary>
    /// Set to true in the constructor and sent to DbiBatchMove as a LongBool of -1 or 0.
    /// </summary>
    private bool abortOnKeyViol;
    private bool abortOnProblem;
    private bool transliterate;
    /// <summary>
    /// problemCount, keyViolCount and changedCount are written only as out arguments of the
    /// DbiBatchMove call in Execute, so they stay 0 until the first Execute.
    /// </summary>
    private int problemCount;
    private int changedCount;
    /// <summary>
    /// Used only when greater than 0, in which case Execute sets dbBATCHCOUNT on the destination
    /// database handle before the move.
    /// </summary>
    private int commitCount;
    private TTable destination;
    private TBDEDataSet source;
    private TBatchMode mode;
    /// <summary>
    /// A value of 0 or less makes Execute rewind Source and move with no limit; a positive value
    /// starts at Source's current record and caps the move at that many records.
    /// </summary>
    private int recordCount;
    /// <summary>
    /// Both input and output of DbiBatchMove: Execute seeds it with the limit and passes it by ref,
    /// so afterwards it holds the value the call wrote back.
    /// </summary>
    private int movedCount;
    private int keyViolCount;
    /// <summary>
    /// Owned list created in the constructor and freed in Dispose; the Mappings setter copies into
    /// it rather than replacing it.
    /// </summary>
    private TStrings mappings;
    /// <summary>
    /// The three table names may be left empty, and ToNativeString turns an empty name into null
    /// before the engine call.
    /// </summary>
    private string keyViolTableName;
    private string problemTableName;
    private string changedTableName;
    /// <summary>
    /// Lets Dispose run its body once; later calls do nothing.
    /// </summary>
    private bool Disposed_;

    /// <summary>
    /// Forces Unit's static constructor to run before TBatchMove is used.
    /// </summary>
    static TBatchMove() 
      => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);  

    #region TBatchMove.Create
    /** Creates and initializes an instance of TBatchMove. */
    public TBatchMove(Component AOwner)
    {
      // The owner link is set up through the helper before the defaults are applied.
      TComponentHelper.Create(this, AOwner);
      // The three flags start true, matching their DefaultValue(-1) attributes.
      AbortOnKeyViol = true;
      AbortOnProblem = true;
      Transliterate = true;
      // Created once here; because later assignments go through AssignMappings, this same instance
      // is the one Dispose frees.
      mappings = new TStringList();
    }

    #endregion

    #region TBatchMove.Destroy
    /** Destroys an instance of TBatchMove. */
    public new virtual void Dispose()
    {
      if(!Disposed_) 
      {
        // The owned mappings list is freed before the base component is disposed.
        Mappings.Free();
        base.Dispose();
        
        Disposed_ = true;
      }
    }

    #endregion

    #region TBatchMove.Execute
    /** Performs the batch move operation. */
    public void Execute()
    {
      TableCopySpec MapSpec = default(TableCopySpec);
      bool SourceActive, DestActive;
      ushort iFldCount;
      ushort[] iFldNums;
      TBatchMode Mode_;
      TFieldDef Field_;
      // Rejects a missing Source or Destination, or a move of a dataset onto itself, by raising
      // the SInvalidBatchMove resource message through DatabaseError.
      if(Destination == null || Source == null || Destination == Source)
        Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.GetResourceString(
          typeof(Elrevia.Vcl.BDEConst.Unit), "Elrevia.Vcl.BDEConst:SInvalidBatchMove"), this);
      // The prior open states are kept so that the outer finally leaves each dataset open or
      // closed as it was found.
      SourceActive = Source.Active;
      DestActive = Destination.Active;
      iFldCount = 0;
      iFldNums = null;
      try
      {
        // Controls stay disabled for the whole move and are re-enabled in the outer finally, in
        // reverse order.
        Source.DisableControls();
        Destination.DisableControls();
        // Source is opened and taken out of edit or insert state, and its handle cursor is synced
        // to the current record, before the handle is used directly below.
        Source.Open();
        Source.CheckBrowseMode();
        Source.UpdateCursorPos();
        // The mode is held in a local so that copy mode can switch to append without changing the
        // Mode property.
        Mode_ = Mode;
        if(Mode_ == TBatchMode.batCopy)
        {
          // Destination is closed so that its field definitions can be replaced and the table
          // recreated.
          Destination.Close();
          // With no mappings the new table takes all of Source's field definitions; otherwise it
          // gets one field per mapping, named by the left side and taking data type, size and
          // Required from the source field on the right.
          if(Mappings.Count == 0)
            Destination.FieldDefs = Source.FieldDefs;
          else
          {
            Destination.FieldDefs.Clear();
            for(MapSpec.I = 0; MapSpec.I <= Mappings.Count - 1; ++MapSpec.I)
            {
              ParseMapping(ref MapSpec, this);
              Field_ = Source.FieldDefs.Find(MapSpec.SourceName);
              Destination.FieldDefs.Add(MapSpec.DestName, Field_.DataType, Field_.Size, Field_.Required);
            }
          }
          // Index definitions are cleared, so the recreated table is built without any.
          Destination.IndexDefs.Clear();
          Destination.CreateTable();
          // Once the empty table exists, records are added in append mode.
          Mode_ = TBatchMode.batAppend;
        }
        Destination.Open();
        Destination.CheckBrowseMode();
        // A field map is built only when Mappings has entries; otherwise iFldCount stays 0 and
        // iFldNums stays null for the engine call.
        if(Mappings.Count != 0)
        {
          // One slot per destination field; slots that no mapping fills keep 0.
          iFldCount = (ushort)Destination.FieldDefs.Count;
          System.Array.Resize(ref iFldNums, iFldCount);
          for(MapSpec.I = 0; MapSpec.I <= Mappings.Count - 1; ++MapSpec.I)
          {
            ParseMapping(ref MapSpec, this);
            // The slot index is the destination FieldNo minus 1, turning a 1-based number into a
            // 0-based index, and the value is the source FieldNo. For example, mapping
            // TOTAL=AMOUNT with TOTAL as third destination field and AMOUNT as fifth source field
            // sets iFldNums[2] = 5.
            iFldNums[Destination.FieldDefs.Find(MapSpec.DestName).FieldNo - 1] = 
              (ushort)Source.FieldDefs.Find(MapSpec.SourceName).FieldNo;
          }
        }
        // A positive RecordCount moves from Source's current record up to that many records;
        // otherwise the handle cursor is rewound to the beginning and int.MaxValue serves as the
        // limit.
        if(RecordCount > 0)
        {
          Source.UpdateCursorPos();
          movedCount = RecordCount;
        }
        else
        {
          Unit.Check(Elrevia.Vcl.BDE.Unit.DbiSetToBegin(Source.Handle));
          movedCount = int.MaxValue;
        }
        // Marks Source's cursor position as changed after the direct handle calls above.
        Source.CursorPosChanged();
        try
        {
          // A CommitCount of 0 or less leaves the destination database's batch count property
          // untouched.
          if(CommitCount > 0)
            Unit.Check(Elrevia.Vcl.BDE.Unit.DbiSetProp(Destination.DBHandle, 
              (int)Elrevia.Vcl.BDE.Unit.dbBATCHCOUNT, CommitCount));
          // Each flag is sent as LongBool of -(flag ? 1 : 0), so true gives -1 and false gives 0.
          // Mode_ is narrowed through byte into eBATMode, and each table name passes through
          // ToNativeString. The three counts come back as out arguments and movedCount comes back
          // through ref.
          Unit.Check(Elrevia.Vcl.BDE.Unit.DbiBatchMove(IntPtr.Zero, Source.Handle, IntPtr.Zero,
            Destination.Handle, (eBATMode)(byte)Mode_, iFldCount, iFldNums, IntPtr.Zero, 
            IntPtr.Zero, 0, ToNativeString(KeyViolTableName), ToNativeString(ProblemTableName), 
            ToNativeString(ChangedTableName), 
            out problemCount, out keyViolCount, out changedCount, 
            (LongBool)(-(AbortOnProblem ? 1 : 0)), (LongBool)(-(AbortOnKeyViol ? 1 : 0)), ref movedCount, 
            (LongBool)(-(Transliterate ? 1 : 0))));
        }
        finally
        {
          // Runs even if the move fails; a destination that was already open before Execute is
          // moved back to its first record.
          if(DestActive)
            Destination.First();
        }
      }
      finally
      {
        // Datasets that Execute opened are closed again, whether or not the move succeeded.
        if(!DestActive)
          Destination.Close();
        if(!SourceActive)
          Source.Close();
        Destination.EnableControls();
        Source.EnableControls();
      }
    }

    #endregion

    /** Receives the number of records placed in the changed table. */
    [Browsable(false)]
    public int ChangedCount { 
      get {
        return changedCount;
      }
    }
    /** Receives the number of records skipped due to key violations. */
    [Browsable(false)]
    public int KeyViolCount { 
      get {
        return keyViolCount;
      }
    }
    /** Indicates the number of records successfully moved to the destination table. */
    [Browsable(false)]
    public int MovedCount { 
      // Zero before any Execute; afterwards holds what DbiBatchMove wrote into movedCount.
      get {
        return movedCount;
      }
    }
    /** Receives the number of records moved to the problem table. */
    [Browsable(false)]
    public int ProblemCount { 
      get {
        return problemCount;
      }
    }
    /** True: fail if key violations occur in moving records to destination table (default = True) */
    [Browsable(true)]
    [DefaultValue((short)(-1))]
    public bool AbortOnKeyViol {
      get { return abortOnKeyViol; }
      set { abortOnKeyViol = value; }
    }
    /** True: fail if problems occur in moving records to destination table (default = True) */
    [Browsable(true)]
    [DefaultValue((short)(-1))]
    public bool AbortOnProblem {
      get { return abortOnProblem; }
      set { abortOnProblem = value; }
    }
    /** Specifies how often BDE performs a commit operation while moving records to the destination table. */
    [Browsable(true)]
    [DefaultValue(0)]
    public int CommitCount {
      get { return commitCount; }
      set { commitCount = value; }
    }
    /** Directory and file name of dataset where changed records are placed */
    [Browsable(true)]
    [TFileName]
    public string ChangedTableName {
      [return: TFileName]
      get { return changedTableName; }
      [param: TFileName]
      set { changedTableName = value; }
    }
    /// <summary>
    /// In batCopy mode Execute closes this table, replaces its field and index definitions and
    /// recreates it.
    /// </summary>
    [Browsable(true)]
    public TTable Destination {
      get { return destination; }
      set { destination = value; }
    }
    /** Directory and file name of dataset where key violations occur. */
    [Browsable(true)]
    [TFileName]
    public string KeyViolTableName {
      [return: TFileName]
      get { return keyViolTableName; }
      [param: TFileName]
      set { keyViolTableName = value; }
    }
    /** Names of the fields to move. */
    [Browsable(true)]
    public TStrings Mappings {
      get { return mappings; }
      // The getter returns the owned list; the setter copies the given strings into it through
      // AssignMappings.
      set { AssignMappings(value); }
    }
    /** How to move records to destination dataset. */
    [Browsable(true)]
    [DefaultValue((short)0)]
    public TBatchMode Mode {
      get { return mode; }
      set { mode = value; }
    }
    /** Directory and file name of dataset where problems occur. */
    [Browsable(true)]
    [TFileName]
    public string ProblemTableName {
      [return: TFileName]
      get { return problemTableName; }
      [param: TFileName]
      set { problemTableName = value; }
    }
    /** Number of records to move.  Default 0 will move all records. */
    [Browsable(true)]
    [DefaultValue(0)]
    public int RecordCount {
      get { return recordCount; }
      set { recordCount = value; }
    }
    [Browsable(true)]
    public TBDEDataSet Source {
      get { return source; }
      // Routed through SetSource so the new dataset is registered for free notification.
      set { SetSource(value); }
    }
    [Browsable(true)]
    [DefaultValue((short)(-1))]
    public bool Transliterate {
      get { return transliterate; }
      set { transliterate = value; }
    }

    #region TGetStrProc
    /** Subroutine to parse mappings field definitions into destination/source names */
    private static void ParseMapping([In] ref TableCopySpec Spec, [In] TBatchMove BatchMove) {
      int EqualPos;
      // Spec.I selects the Mappings entry, and the calling loop in Execute advances it.
      string Mapping = BatchMove.Mappings[Spec.I];
      // Pos is 1-based and returns 0 when the entry has no '='.
      EqualPos = Elrevia.Delphi.System.Unit.Pos("=", Mapping);
      if(EqualPos > 0) {
        // The entry is split at the first '='. For CUST_ID=ID, Pos is 8, so Copy(…, 1, 7) gives
        // CUST_ID as destination and Copy(…, 9, 255) gives ID as source. At most 255 characters
        // are taken for the source name.
        Spec.DestName = Elrevia.Delphi.System.Unit.Copy(Mapping, 1, EqualPos - 1);
        Spec.SourceName = Elrevia.Delphi.System.Unit.Copy(Mapping, EqualPos + 1, 255);
      }
      else {
        // An entry without '=' maps a field to the field of the same name.
        Spec.DestName = Mapping;
        Spec.SourceName = Mapping;
      }
     }
    #endregion

    #region ClassInfo

    [CLSCompliant(false)]
    [ComVisible(false)]
    public class TBatchMoveMetaclass : ClassReference {
      /// <summary>
      /// One shared instance, set in the static constructor.
      /// </summary>
      public static TBatchMoveMetaclass Instance;

      public TBatchMoveMetaclass() {
        // Records the type this class reference describes.
        FInstanceTypeHandle = typeof(TBatchMove).TypeHandle;
      }
      static TBatchMoveMetaclass() {
        // Instance is set first, then TBatchMove's static constructor is forced, which in turn
        // runs Unit's.
        Instance = new TBatchMove.TBatchMoveMetaclass();
        RuntimeHelpers.RunClassConstructor(typeof(TBatchMove).TypeHandle);
      }

      public virtual object CreateInstance(Component AOwner) {
        // Factory that lets code holding this class reference create a TBatchMove with the given
        // owner.
        return new TBatchMove(AOwner);
      }

      protected internal virtual void UpdateRegistry(bool Register, [In] string ClassID, 
        [In] string ProgID) => 
        TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
    }

    #endregion
	
    internal string ToNativeString([In] string Value) {
      string NativeName = null;
      // An empty value gives null; any other value is converted by AnsiToNative, passing 260 as
      // its length limit.
      if(Elrevia.Delphi.System.Unit.CompareStr(Value, "") != 0)
        NativeName = Unit.AnsiToNative(IntPtr.Zero, Value, 260);
      return NativeName;
    }

    /// <summary>
    /// Copies the items of Value into the existing list, casting Value to the MarshalByRefObject
    /// that Assign takes.
    /// </summary>
    internal void AssignMappings(TStrings Value) => 
      mappings.Assign((MarshalByRefObject)Value);
	  
    internal void SetSource(TBDEDataSet Value) {
      // Stores the dataset and then asks it for free notification; a null value only clears the
      // reference.
      source = Value;
      Value?.FreeNotification(this);
    }

    protected internal virtual void Notification(Component AComponent, TOperation Operation) {
      // Base handling runs first. On opRemove, any Source or Destination reference to the removed
      // component is set to null, so Execute's null check then applies.
      TComponentHelper.Notification(this, AComponent, Operation);
      if(Operation == TOperation.opRemove) {
        if(Equals(Destination, AComponent))
          Destination = null;
        if(Equals(Source, AComponent))
          Source = null;
      }
    }

    /// <summary>
    /// The explicit interface member routes to the virtual method, so subclass overrides are what
    /// the design hooks call.
    /// </summary>
    void IComponentDesignHooks.Notification(Component AComponent, TOperation Operation) 
    {
      this.Notification(AComponent, Operation);
    }

    #region Component helpers

    /// <summary>
    /// Name reading, writing and storage checks all forward to TComponentHelper.
    /// </summary>
    [return: TComponentName]
    protected internal string GetName() => TComponentHelper.GetName(this);

    /// <summary>
    /// The accessor-style names carry SpecialName and simply call GetName and SetName.
    /// </summary>
    [SpecialName]
    [return: TComponentName]
    public string get_Name() => GetName();

    protected internal virtual void SetName([In] [TComponentName] string NewName) => 
      TComponentHelper.SetName(this, NewName);

    void IComponentDesignHooks.SetName(string NewName)
    {
      this.SetName(NewName);
    }

    [SpecialName]
    public void set_Name([In] [TComponentName] string NewName) => SetName(NewName);

    public bool stored_Name() => TComponentHelper.stored_Name(this);

    [return: Variant]
    protected internal object GetTag() => TComponentHelper.GetTag(this);

    /// <summary>
    /// Tag's value is held by TComponentHelper, not by a field of this class.
    /// </summary>
    [Variant]
    [Browsable(true)]
    public object Tag {
      [return: Variant]
      get { return GetTag(); }
      [param: Variant]
      set { SetTag(value); }
    }

    protected internal void SetTag([Variant] object Value) => TComponentHelper.SetTag(this, Value);

    protected internal void ChangeName([In] [TComponentName] string NewName) => 
      TComponentHelper.ChangeName(this, NewName);

    /// <summary>
    /// Filer-based persistence is forwarded to the helper, and the IPersistentHooks member routes
    /// back here.
    /// </summary>
    protected internal virtual void DefineProperties(TFiler Filer) => 
      TComponentHelper.DefineProperties(this, Filer);

    void IPersistentHooks.DefineProperties(TFiler Filer)
    {
      this.DefineProperties(Filer);
    }

    protected internal virtual void GetChildren(TGetChildProc Proc, Component Root) => 
      TComponentHelper.GetChildren(this, Proc, Root);

    void IComponentDesignHooks.GetChildren(TGetChildProc Proc, Component Root)
    {
      this.GetChildren(Proc, Root);
    }

    protected internal virtual Component GetChildOwner() => TComponentHelper.GetChildOwner(this);

    Component IComponentDesignHooks.GetChildOwner()
    {
      return this.GetChildOwner();
    }

    protected internal virtual Component GetChildParent() => TComponentHelper.GetChildParent(this);

    Component IComponentDesignHooks.GetChildParent()
    {
      return this.GetChildParent();
    }

    protected internal virtual MarshalByRefObject GetOwner() => TComponentHelper.GetOwner(this);

    MarshalByRefObject IPersistentHooks.GetOwner()
    {
      return this.GetOwner();
    }

    protected internal TComponentSite GetSiteObject() => TComponentHelper.GetSiteObject(this);

    protected internal void HandleDisposed(object Sender, EventArgs Args) => 
      TComponentHelper.HandleDisposed(this, Sender, Args);

    /// <summary>
    /// Loaded, PaletteCreated and ReadState each pair a virtual forwarder with an explicit hook
    /// that calls it.
    /// </summary>
    protected internal virtual void Loaded() => TComponentHelper.Loaded(this);

    void IComponentDesignHooks.Loaded()
    {
      this.Loaded();
    }

    protected internal virtual void PaletteCreated() => TComponentHelper.PaletteCreated(this);

    void IComponentDesignHooks.PaletteCreated()
    {
      this.PaletteCreated();
    }

    protected internal virtual void ReadState(TReader Reader) => TComponentHelper.ReadState(this, Reader);

    void IComponentDesignHooks.ReadState(TReader Reader)
    {
      this.ReadState(Reader);
    }

    protected internal void SetAncestor(bool Value) => TComponentHelper.SetAncestor(this, Value);

    protected internal void SetDesigning(bool Value, [DefaultParameterValue(true)] bool SetChildren) => 
      TComponentHelper.SetDesigning(this, Value, SetChildren);

    protected internal void SetInline(bool Value) => TComponentHelper.SetInline(this, Value);

    protected internal void SetDesignInstance(bool Value) => TComponentHelper.SetDesignInstance(this, Value);

    protected internal virtual void SetChildOrder(Component Child, int Order) => 
      TComponentHelper.SetChildOrder(this, Child, Order);

    void IComponentDesignHooks.SetChildOrder(Component Child, int Order)
    {
      this.SetChildOrder(Child, Order);
    }

    protected internal virtual void Updating() => TComponentHelper.Updating(this);

    void IComponentDesignHooks.Updating()
    {
      this.Updating();
    }

    protected internal virtual void Updated() => TComponentHelper.Updated(this);

    void IComponentDesignHooks.Updated()
    {
      this.Updated();
    }

    protected internal virtual void ValidateRename(Component AComponent, [In] string CurName, [In] string NewName) => 
      TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);

    void IComponentDesignHooks.ValidateRename(Component AComponent, string CurName, string NewName)
    {
      this.ValidateRename(AComponent, CurName, NewName);
    }

    protected internal virtual void ValidateContainer(Component AComponent) => 
      TComponentHelper.ValidateContainer(this, AComponent);

    void IComponentDesignHooks.ValidateContainer(Component AComponent)
    {
      this.ValidateContainer(AComponent);
    }

    protected internal virtual void ValidateInsert(Component AComponent) => 
      TComponentHelper.ValidateInsert(this, AComponent);

    void IComponentDesignHooks.ValidateInsert(Component AComponent)
    {
      this.ValidateInsert(AComponent);
    }

    protected internal virtual void WriteState(TWriter Writer) => TComponentHelper.WriteState(this, Writer);

    void IComponentDesignHooks.WriteState(TWriter Writer)
    {
      this.WriteState(Writer);
    }

    /// <summary>
    /// The remaining public component members pass this instance to the matching TComponentHelper
    /// method.
    /// </summary>
    public void DestroyComponents() => TComponentHelper.DestroyComponents(this);

    public void Destroying() => TComponentHelper.Destroying(this);

    public virtual bool ExecuteAction(TBasicAction Action) => TComponentHelper.ExecuteAction(this, Action);

    public Component FindComponent([In] string AName) => TComponentHelper.FindComponent(this, AName);

    public void FreeNotification(Component AComponent) => TComponentHelper.FreeNotification(this, AComponent);

    public void RemoveFreeNotification(Component AComponent) => 
      TComponentHelper.RemoveFreeNotification(this, AComponent);

    public virtual Component GetParentComponent() => TComponentHelper.GetParentComponent(this);

    public virtual string GetNamePath() => TComponentHelper.GetNamePath(this);

    public virtual bool HasParent() => TComponentHelper.HasParent(this);

    public void InsertComponent(Component AComponent) => TComponentHelper.InsertComponent(this, AComponent);

    public void RemoveComponent(Component AComponent) => TComponentHelper.RemoveComponent(this, AComponent);

    public virtual void SetParentComponent(Component Value) => TComponentHelper.SetParentComponent(this, Value);

    public void SetSubComponent(bool IsSubComponent) => TComponentHelper.SetSubComponent(this, IsSubComponent);

    public virtual bool UpdateAction(TBasicAction Action) => TComponentHelper.UpdateAction(this, Action);

    public bool IsImplementorOf([In] object I) => TComponentHelper.IsImplementorOf(this, I);

    public bool ReferenceInterface([In] object I, TOperation Operation) => 
      TComponentHelper.ReferenceInterface(this, I, Operation);

    public static void ChangeComponentName(Component Instance, [In] string NewName) => 
      TComponentHelper.ChangeComponentName(Instance, NewName);

    public static void SetComponentParent(Component Instance, Component Parent) => 
      TComponentHelper.SetComponentParent(Instance, Parent);

    /// <summary>
    /// Assignment and root designer lookups forward to TPersistentHelper.
    /// </summary>
    protected internal virtual void AssignTo(MarshalByRefObject Dest) => TPersistentHelper.AssignTo(this, Dest);

    void IPersistentHooks.AssignTo(MarshalByRefObject Dest)
    {
      this.AssignTo(Dest);
    }

    public virtual void Assign(MarshalByRefObject Source) => TPersistentHelper.Assign(this, Source);

    public virtual IDesignerNotify GetRootDesigner() => TPersistentHelper.GetRootDesigner(this);

    /// <summary>
    /// Object-level members forward to TObjectHelper; the static ones take a TBatchMoveMetaclass as
    /// Self in place of an instance.
    /// </summary>
    public void Free() => TObjectHelper.Free(this);

    [return: TAliasType(typeof(TClass))]
    public ClassReference ClassType() => TObjectHelper.ClassType(this);

    public static string ClassName(TBatchMove.TBatchMoveMetaclass Self) => TObjectHelper.ClassName(Self);

    public static bool ClassNameIs(TBatchMove.TBatchMoveMetaclass Self, [In] string Name) => 
      TObjectHelper.ClassNameIs(Self, Name);

    [return: TAliasType(typeof(TClass))]
    public static ClassReference ClassParent(TBatchMove.TBatchMoveMetaclass Self) => TObjectHelper.ClassParent(Self);

    public static System.Type ClassInfo(TBatchMove.TBatchMoveMetaclass Self) => TObjectHelper.ClassInfo(Self);

    public static bool InheritsFrom(TBatchMove.TBatchMoveMetaclass Self, ClassReference AClass) => 
      TObjectHelper.InheritsFrom(Self, AClass);

    public static MemberInfo MethodAddress(TBatchMove.TBatchMoveMetaclass Self, [In] string AName) => 
      TObjectHelper.MethodAddress(Self, AName);

    public static string MethodName(TBatchMove.TBatchMoveMetaclass Self, MemberInfo ACode) => 
      TObjectHelper.MethodName(Self, ACode);

    public object FieldAddress([In] string AName) => TObjectHelper.FieldAddress(this, AName);

    public void Dispatch(ref object Message) => TObjectHelper.Dispatch(this, ref Message);

    #endregion
  }//type TBatchMove

  #region TTimerWrapper
  internal partial class TTimerWrapper
  {
    #region ClassInfo

    /** Holds class reference information and static fields for the TTimerWrapper class type. */
    [CLSCompliant(false)]
    [ComVisible(false)]
    protected internal class ObjectHandle : ClassReference
    {
      /// <summary>
      /// Set by the static constructor, following the same pattern as TBatchMoveMetaclass.
      /// </summary>
      public static ObjectHandle Instance;

      /** Initializes the TTimerWrapper class reference object. */
      public ObjectHandle()
      {
        FInstanceTypeHandle = typeof(TTimerWrapper).TypeHandle;
      }

      static ObjectHandle()
      {
        Instance = new TTimerWrapper.ObjectHandle();
        // TTimerWrapper's static constructor is forced only after Instance is set.
        RuntimeHelpers.RunClassConstructor(typeof(TTimerWrapper).TypeHandle);
      }
      /** Creates a TTimerWrapper instance. */
      public virtual object CreateInstance()
      {
        return new TTimerWrapper();
      }
    }

    #endregion
  }

  #endregion

  #region TSessionFinalizer
  /** Finalizer for TSessionList. */
  public partial class TSessionFinalizer
  {
  #region ClassInfo

    /** Holds class reference information and static fields for the TSessionFinalizer class type. */
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class SessionFinalizerRef : ClassReference
    {
      /// <summary>
      /// Single shared reference for TSessionFinalizer.
      /// </summary>
      public static SessionFinalizerRef Instance;

      /** Initializes the TSessionFinalizer class reference object. */
      public SessionFinalizerRef()
      
      {
	    FInstanceTypeHandle = typeof(TSessionFinalizer).TypeHandle;
      }

      static SessionFinalizerRef()
      {
	    Instance = new TSessionFinalizer.SessionFinalizerRef();
	    RuntimeHelpers.RunClassConstructor(typeof(TSessionFinalizer).TypeHandle);
      }
      /** Creates a TSessionFinalizer instance for the given session list. */
      public virtual object CreateInstance(TSessionList SessionList) {
      	// The session list is passed straight to the TSessionFinalizer constructor.
      	return new TSessionFinalizer(SessionList);
      }
    }


    #endregion
  }
  #endregion

  #region TSessionList
  /** List of TSessions. */
  public partial class TSessionList : IDisposable
  {

    #region ClassInfo

    /** Holds class reference information and static fields for the TSessionList class type. */
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class SessionListRef : ClassReference
    {
      public static SessionListRef Instance;

      /** Initializes the TSessionList class reference object. */
      public SessionListRef()
      
      {
	    FInstanceTypeHandle = typeof(TSessionList).TypeHandle;
      }

      static SessionListRef()
      {
	    Instance = new TSessionList.SessionListRef();
	    // Forces TSessionList's static constructor after Instance is set.
	    RuntimeHelpers.RunClassConstructor(typeof(TSessionList).TypeHandle);
      }
      /** Creates a TSessionList instance. */
      public virtual object CreateInstance()
      {
      	return new TSessionList();
      }
    }


    #endregion

  }
  #endregion
  #region EDBEngineError
  public partial class EDBEngineError : EDatabaseError, IDisposable
  {

    #region ClassInfo

    /** Holds class reference information and static fields for the EDBEngineError class type. */
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class EDBEngineErrorMetaclass : EDatabaseError.DatabaseErrorClassRef
    {
      /// <summary>
      /// Declared new so that this level has its own Instance, separate from the inherited one on
      /// DatabaseErrorClassRef.
      /// </summary>
      public static new EDBEngineErrorMetaclass Instance;

      /** Initializes the EDBEngineError class reference object. */
      public EDBEngineErrorMetaclass()
      
      {
	    FInstanceTypeHandle = typeof(EDBEngineError).TypeHandle;
	    // Links to the parent class reference. Reading the parent's static Instance triggers that
	    // type's static constructor if it has not already run.
	    FClassParent = EDatabaseError.DatabaseErrorClassRef.Instance;
      }

      static EDBEngineErrorMetaclass()
      {
	    Instance = new EDBEngineError.EDBEngineErrorMetaclass();
	    RuntimeHelpers.RunClassConstructor(typeof(EDBEngineError).TypeHandle);
      }
      /** Creates an EDBEngineError instance for the given error code. */
      public virtual object CreateInstance(ushort ErrorCode) {
      	// The error code is passed straight to the EDBEngineError constructor.
      	return new EDBEngineError(ErrorCode);
      }
    }


    #endregion
  }
  #endregion

  #region TDBError

  public partial class TDBError 
  {
    #region ClassInfo


    /** Holds class reference information and static fields for the TDBError class type. */
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class DBErrorRef : ClassReference
    {
      public static DBErrorRef Instance;

      /** Initializes the TDBError class reference object. */
      public DBErrorRef()
      
      {
	    FInstanceTypeHandle = typeof(TDBError).TypeHandle;
      }

      static DBErrorRef()
      {
	    Instance = new TDBError.DBErrorRef();
	    RuntimeHelpers.RunClassConstructor(typeof(TDBError).TypeHandle);
      }
      /** Creates a TDBError instance. */
      public virtual object CreateInstance(EDBEngineError Owner, 
        ushort ErrorCode, int NativeError, string Message) {
      	// All four arguments are passed straight to the TDBError constructor.
      	return new TDBError(Owner, ErrorCode, NativeError, Message);
      }
    }


    #endregion

  }
  #endregion

  #region TDBErrorCodes
  internal partial class TDBErrorCodes
  {
    #region ClassInfo


    /** Holds class reference information and static fields for the TDBErrorCodes class type. */
    [ComVisible(false)]
    [CLSCompliant(false)]
    protected internal class DBErrorCodesRef : ClassReference
    {
      public static DBErrorCodesRef Instance;

      /** Initializes the TDBErrorCodes class reference object. */
      public DBErrorCodesRef()
      
      {
	    FInstanceTypeHandle = typeof(TDBErrorCodes).TypeHandle;
      }

      static DBErrorCodesRef()
      {
	    Instance = new TDBErrorCodes.DBErrorCodesRef();
	    // Forces TDBErrorCodes' static constructor after Instance is set.
	    RuntimeHelpers.RunClassConstructor(typeof(TDBErrorCodes).TypeHandle);
      }
      /** Creates a TDBErrorCodes instance. */
      public virtual object CreateInstance() {
      	return new TDBErrorCodes();
      }
    }


    #endregion
  }
  #endregion
  #region TDatabase
  /** Database connection component */
  public partial class TDatabase : TCustomConnection
  {
    #region ClassInfo

    /** Holds class reference information and static fields for the TDatabase class type. */
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class TDatabaseMetaclass : TCustomConnection.ConnectionClassRef
    {
      /// <summary>
      /// Declared new to hide the inherited reference, as in EDBEngineErrorMetaclass.
      /// </summary>
      public static new TDatabaseMetaclass Instance;

      /** Initializes the TDatabase class reference object. */
      public TDatabaseMetaclass()
      
      {
	    FInstanceTypeHandle = typeof(TDatabase).TypeHandle;
	    // Unlike EDBEngineErrorMetaclass, the parent link is read from Prototype rather than
	    // Instance.
	    FClassParent = TCustomConnection.ConnectionClassRef.Prototype;
      }

      static TDatabaseMetaclass()
      {
	    Instance = new TDatabase.TDatabaseMetaclass();
	    RuntimeHelpers.RunClassConstructor(typeof(TDatabase).TypeHandle);
      }
      /** Creates a TDatabase instance owned by the given component. */
      public override object CreateConnection(Component AOwner) {
      	// Overrides the base factory, so connection creation through this reference yields a
      	// TDatabase owned by AOwner.
      	return new TDatabase(AOwner);
      }
    }


    #endregion
  }
  #endregion

  #region TDatabaseFinalizer

  /** Finalizer for database component */
  public partial class TDatabaseFinalizer 
  {

    #region ClassInfo

    /** Holds class reference information and static fields for the TDatabaseFinalizer class type. */
    [ComVisible(false)]
    [CLSCompliant(false)]
    public class ClassRef : ClassReference
    {
      public static ClassRef Instance;

      /** Initializes the TDatabaseFinalizer class reference object. */
      public ClassRef()
      
      {
	    FInstanceTypeHandle = typeof(TDatabaseFinalizer).TypeHandle;
      }

      static ClassRef()
      {
	    Instance = new TDatabaseFinalizer.ClassRef();
	    RuntimeHelpers.RunClassConstructor(typeof(TDatabaseFinalizer).TypeHandle);
      }
      /** Creates a TDatabaseFinalizer instance. */
      public virtual object CreateInstance() {
      	// Parameterless factory for TDatabaseFinalizer.
      	return new TDatabaseFinalizer();
      }
    }


    #endregion

  }
  #endregion

}//namespace Elrevia.Vcl.DBTables
