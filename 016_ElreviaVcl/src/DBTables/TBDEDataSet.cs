/*
 * Exposes the update-error and update-record handlers as single-handler events and supplies three
 * provider hooks. The hooks report SQL support, make a reset also force the open cursor to reread,
 * and pass the applying of a delta record to the update-record handler.
 */
using System;
using System.Runtime.CompilerServices;
using Elrevia.Vcl.Db;

namespace Elrevia.Vcl.DBTables
{
  public partial class TBDEDataSet : TDataSet
  {
    
    #region Events
    
    #region OnUpdateError
    [MethodImpl(MethodImplOptions.Synchronized)]
    public TUpdateErrorEvent get_OnUpdateError()
    {
      return UpdateErrorHandler;
    }
    
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnUpdateError(TUpdateErrorEvent UpdateEvent)
    {
      SetOnUpdateError(UpdateEvent);
    }
    
    /// <summary>
    /// Only one handler is kept. Adding replaces any current handler, and removing clears it only
    /// when the given handler is the stored one. Setting goes through SetOnUpdateError, which calls
    /// SetupCallBack before storing the handler while the dataset is active.
    /// </summary>
    public event TUpdateErrorEvent OnUpdateError
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        set_OnUpdateError(value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        if (get_OnUpdateError() == value)
          set_OnUpdateError(null);
      }
    }
    #endregion
    
    #region OnUpdateRecord
    [MethodImpl(MethodImplOptions.Synchronized)]
    public TUpdateRecordEvent get_OnUpdateRecord()
    {
      return UpdateRecordHandler;
    }
    
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnUpdateRecord(TUpdateRecordEvent Value)
    {
      UpdateRecordHandler = Value;
    }
    
    public event TUpdateRecordEvent OnUpdateRecord
    {
      [MethodImpl(MethodImplOptions.Synchronized)]
      add
      {
        set_OnUpdateRecord(value);
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      remove
      {
        if (get_OnUpdateRecord() == value)
          set_OnUpdateRecord(null);
      }
    }
    #endregion
    #endregion
    
    #region Overriden methods
    
    protected internal override bool PSIsSQLSupported()
    {
      return true;
    }
    
    
    protected internal override void PSReset()
    {
      base.PSReset();
      if (Handle != System.IntPtr.Zero)
        Elrevia.Vcl.BDE.Unit.DbiForceReread(Handle);
    }
    
    
    protected internal override bool PSUpdateRecord(TUpdateKind UpdateKind, TDataSet Delta)
    {
      bool Result = false;
      if (get_OnUpdateRecord() != null)
      {
        // Action starts as uaFail, so the record counts as applied only if the handler sets
        // uaApplied. With no handler the result stays false.
        TUpdateAction Action = TUpdateAction.uaFail;
        if (UpdateRecordHandler != null)
        {
          UpdateRecordHandler(Delta, UpdateKind, ref Action);
          Result = Action == TUpdateAction.uaApplied;
        }
      }
      return Result;
    }
    #endregion
    
  }
}
