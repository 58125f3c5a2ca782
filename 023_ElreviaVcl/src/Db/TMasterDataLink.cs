/*
 * Links a detail dataset to fields of a master source: the link keeps a list of master fields
 * named by FieldNames and tells its owner through OnMasterChange or OnMasterDisable when the
 * master record changes or the link has no usable fields. ActiveChanged rebuilds the field list
 * from the inherited DataSet and is also reached from SetFieldNames and LayoutChanged, while
 * RecordChanged reacts to single-field edits. FDataSet is the detail side returned by
 * GetDetailDataSet, and notifications are raised only while it is active.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Contnrs;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.SysUtils;


namespace Elrevia.Vcl.Db
{
  public class TMasterDataLink : TDetailDataLink
  {
    private Elrevia.Vcl.Db.TDataSet FDataSet;
    private string FFieldNames;
    /// <summary>
    /// Refilled from scratch on every ActiveChanged and left empty while the link is inactive.
    /// </summary>
    private Elrevia.Vcl.Contnrs.TObjectList FFields;
    private Elrevia.Vcl.Classes.TNotifyEvent FOnMasterChange;
    private Elrevia.Vcl.Classes.TNotifyEvent FOnMasterDisable;

    internal void SetFieldNames([In]string Value)
    {
      // Only a changed string triggers ActiveChanged, which rebuilds the field list at once;
      // setting the same names does nothing.
      if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(FFieldNames, Value) != 0)
      {
        FFieldNames = Value;
        ActiveChanged();
      }
    }
    protected internal override void ActiveChanged()
    {
      this.FFields.Clear();
      if (Active)
      {
        try
        {
          DataSet.GetFieldList(this.FFields, this.FFieldNames);
        }
        catch (System.Exception e)
        {
          object exceptionObject = e is RuntimeWrappedException ? ((RuntimeWrappedException)e).WrappedException : e;
          Elrevia.Delphi.System.Unit.__n27183e02080b4dd4d85181a9 = exceptionObject;
          // Cleared again on failure so no partly filled list survives; the exception then
          // propagates.
          this.FFields.Clear();
          throw;
        }
      }
      // Notifications go out only when the detail dataset is active and not being destroyed. The
      // else pairs with the inner if, so an active link whose names resolved to two fields raises
      // OnMasterChange, while an inactive link or one with no fields raises OnMasterDisable.
      if (this.FDataSet.Active && ((int)Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this.FDataSet) &
          (int)Elrevia.Vcl.Classes.TComponentState.csDestroying) == 0)
        if (this.Active && this.FFields.Count > 0)
        {
          if (this.FOnMasterChange != null)
            this.FOnMasterChange(this);
        }
        else if (this.FOnMasterDisable != null)
            this.FOnMasterDisable(this);
    }
    protected internal override void CheckBrowseMode()
    {
      // Skips the check while the detail dataset is closed.
      if (this.FDataSet.Active)
        this.FDataSet.CheckBrowseMode();
    }
    // Function GetDetailDataSet: TDataSet
    protected internal override Elrevia.Vcl.Db.TDataSet GetDetailDataSet()
    { return this.FDataSet; }
    // Procedure LayoutChanged
    protected internal override void LayoutChanged()
    { ActiveChanged(); }
    // Procedure RecordChanged
    protected internal override void RecordChanged(Elrevia.Vcl.Db.TField Field)
    {
      // Ignored while the master source is in dsSetKey, the detail is closed or no fields are
      // linked. A null Field stands for a whole-record change and notifies; otherwise only a field
      // in FFields notifies, so editing an unlinked master field raises nothing.
      if (DataSource.State != TDataSetState.dsSetKey && this.FDataSet.Active && this.FFields.Count > 0)
        if (Field == null ||
            this.FFields.IndexOf(Field) >= 0)
          if (this.FOnMasterChange != null)
            this.FOnMasterChange(this);
    }
    public TMasterDataLink(Elrevia.Vcl.Db.TDataSet DataSet)
    {
      this.FDataSet = DataSet;
      this.FFields = new Elrevia.Vcl.Contnrs.TObjectList(false);
    }
    public override /* destructor */void Dispose()
    {
      // Disposed_ turns repeat calls into no-ops: FFields is freed and base.Dispose runs only on
      // the first call.
      if (!Disposed_)
      {
        // FreeAndNil takes an object by ref, so the list travels through an object local and the
        // result is cast back into FFields.
        object fields = this.FFields;
        Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref fields);
        this.FFields = fields as Elrevia.Vcl.Contnrs.TObjectList;
        base.Dispose();
        Disposed_ = true;
      }
    }
    #region Nested type: MasterDataLinkFactory
    [ComVisibleAttribute(false)]
    [CLSCompliant(false)]
    public class MasterDataLinkFactory : Elrevia.Vcl.Db.TDetailDataLink.DetailDataLinkFactory
    {
      /// <summary>
      /// Class reference that builds a TMasterDataLink for a detail dataset, chained under the
      /// detail-data-link factory; its static constructor publishes Instance and runs
      /// TMasterDataLink's static constructor.
      /// </summary>
      public static MasterDataLinkFactory Instance;
      public MasterDataLinkFactory()
      {
        this.FInstanceTypeHandle = typeof(Elrevia.Vcl.Db.TMasterDataLink).TypeHandle;
        this.FClassParent = Elrevia.Vcl.Db.TDetailDataLink.DetailDataLinkFactory.oh;
      }
      static MasterDataLinkFactory()
      {
        Instance = new Elrevia.Vcl.Db.TMasterDataLink.MasterDataLinkFactory();
        RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.TMasterDataLink).TypeHandle);
      }
      public virtual object CreateInstance(Elrevia.Vcl.Db.TDataSet DataSet)
      { return new Elrevia.Vcl.Db.TMasterDataLink(DataSet); }
    }
    #endregion

    [Browsable(false)]
    public string FieldNames
    {
      get { return FFieldNames;}
      [param: In]
      set { SetFieldNames(value);}
    }
    [Browsable(false)]
    public Elrevia.Vcl.Contnrs.TObjectList Fields
    {
      get { return this.FFields;}
    }
    #region Events
    [Browsable(false)]
    public event Elrevia.Vcl.Classes.TNotifyEvent OnMasterChange
    {
      // add stores the handler in place of any previous one instead of combining, and remove
      // clears only when the same delegate reference is passed: adding A then B leaves just B, and
      // removing A afterwards does nothing. OnMasterDisable follows the same rule.
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { set_OnMasterChange(value);}
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        if (object.ReferenceEquals(get_OnMasterChange(), value))
          set_OnMasterChange(null);
      }
    }
    /// <summary>
    /// Synchronized locks on this instance, so these accessors and the event's add and remove do
    /// not interleave.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public Elrevia.Vcl.Classes.TNotifyEvent get_OnMasterChange()
    { return this.FOnMasterChange; }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnMasterChange(Elrevia.Vcl.Classes.TNotifyEvent Value)
    { this.FOnMasterChange = Value; }
    [Browsable(false)]
    public event Elrevia.Vcl.Classes.TNotifyEvent OnMasterDisable
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add { set_OnMasterDisable(value);}
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        if (object.ReferenceEquals(get_OnMasterDisable(), value))
          set_OnMasterDisable(null);
      }
    }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public Elrevia.Vcl.Classes.TNotifyEvent get_OnMasterDisable()
    { return this.FOnMasterDisable; }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnMasterDisable(Elrevia.Vcl.Classes.TNotifyEvent Value)
    { this.FOnMasterDisable = Value; }
    #endregion

    // Initialization section
    static TMasterDataLink()
    { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
  }

}
