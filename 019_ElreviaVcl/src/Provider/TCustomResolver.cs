/*
 * Applies a client delta packet to a data source through the owning provider and refreshes single
 * rows, reusing one update tree held in FTree. ApplyUpdates loads the delta into that tree, runs
 * its DoUpdates and returns either the error dataset as a packet or Null. InternalUpdateRecord
 * sends one record through the provider's events and DoUpdate, DoInsert or DoDelete, and routes
 * failures through HandleUpdateError, which asks OnUpdateError for a resolution and logs the
 * error. MaxErrors, ErrorCount and FPrevResponse are instance state shared across these calls
 * during one ApplyUpdates. Both entry points wrap their work in BeginUpdate/EndUpdate and clear
 * the tree afterwards.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Elrevia.Vcl.DBClient;
using System.ComponentModel;
using System.IO;
using Elrevia.Vcl.Variants;
using VCL = Elrevia.Vcl;
using NM = Elrevia.Vcl.Provider;
using Elrevia.Vcl.Db;

namespace Elrevia.Vcl.Provider {
  public abstract partial class TCustomResolver : System.ComponentModel.Component, System.IDisposable {

    /// <summary>
    /// Stores the provider and creates the one update tree that RowRequest and ApplyUpdates reuse;
    /// each of them clears it when done.
    /// </summary>
    public TCustomResolver(TBaseProvider AProvider) {
      Elrevia.Vcl.Classes.TComponentHelper.Create(this, AProvider);
      FProvider = AProvider;
      FTree = new TUpdateTree(null, this);
    }

    /// <summary>
    /// Release the update tree
    /// </summary>
    public new virtual void Dispose() {
      // The Disposed_ flag makes a second Dispose call do nothing.
      if (!Disposed_) {
        object Tree = FTree;
        // FreeAndNil takes an object by ref, so the tree goes through a local and the result is
        // cast back into FTree.
        Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref Tree);
        FTree = Tree as TUpdateTree;
        base.Dispose();
        Disposed_ = true;
      }
    }

    protected internal TBaseProvider Provider {
      get {
        return FProvider;
      }  
    }

    /// <summary>
    /// Handle an error from sending an individual update
    /// </summary>
    /// <param name="Tree"> Update tree </param>
    /// <param name="E"> The update exception</param>
    /// <param name="MaxErrors"> Maximum errors allowed, Modified if resolver aborts </param>
    /// <param name="ErrorCount"> Number of errors so far, incremented for each logged error </param>
    ///    <returns>True to retry the update, False to skip it </returns>
    protected internal bool HandleUpdateError(TUpdateTree Tree, EUpdateError E, ref int MaxErrors, ref int ErrorCount) {
      Elrevia.Vcl.Db.TUpdateKind UpdateKind;
      TResolverResponse Resolution;

      UpdateKind = Tree.Delta.UpdateKind();
      // The default resolution is skip while the error budget has room and abort once it is used
      // up; with MaxErrors 0 and ErrorCount 0 the handler is offered rrAbort.
      if (ErrorCount < MaxErrors) {
        Resolution = TResolverResponse.rrSkip;
      }
      else {
        Resolution = TResolverResponse.rrAbort;
      }

      // A failure while filling the conflict buffer is ignored so that OnUpdateError still runs.
      try {
        InitializeConflictBuffer(Tree);
      }
      catch (Exception ) {
      }

      if (Provider.OnUpdateError != null) {
        Provider.OnUpdateError(Provider, Tree.Delta, E, UpdateKind,
          ref Resolution);
      }

      // Only responses ordered at or below rrAbort count as errors; merge and apply lead to a
      // retry instead.
      if ((int)Resolution <= (int)TResolverResponse.rrAbort) {
        ErrorCount = ErrorCount + 1;
        // With MaxErrors 2 and ErrorCount 2, a skip raises the count to 3, which exceeds the limit
        // and is forced to abort.
        if (ErrorCount > MaxErrors) {
          Resolution = TResolverResponse.rrAbort;
        }
        if (Resolution == TResolverResponse.rrAbort) {
          // Lowering MaxErrors below ErrorCount makes the ErrorCount <= MaxErrors test in
          // InternalUpdateRecord fail. For example, MaxErrors 5 and an abort at count 2 set
          // MaxErrors to 1, so 2 <= 1 is false.
          MaxErrors = ErrorCount - 1;
        }
        /*
         * Let provider decide how to handle processing of this
         * row during onReconcileError event
         */
        if ((int)Resolution <= (int)TResolverResponse.rrAbort) {
          LogUpdateError(Tree, E, Resolution);
        }
      }
      // The response is kept so that the retry in InternalUpdateRecord can reject a merge or apply
      // that is not valid for the record.
      FPrevResponse = Resolution;
      return (Resolution == TResolverResponse.rrMerge ||
        Resolution == TResolverResponse.rrApply)? true : false;
    }

    /// <summary>
    /// Build new dsErrors data
    /// </summary>
    /// <param name="Tree">Update tree</param>
    protected internal void LogUpdateRecord(TUpdateTree Tree) {
      // Starts an error packet entry marked rrApply and copies each non-clear new value into it.
      // Blob fields and types from ftBytes through ftVarBytes are skipped.
      Tree.InitErrorPacket(null, TResolverResponse.rrApply);
      for (int iField = 0; iField < Tree.Delta.FieldCount; iField++) {
        if ((Elrevia.Delphi.System.TObjectHelper.ClassType(Tree.Delta.Fields[iField]) as TField.FieldClass).IsBlob()) continue;
        if (Tree.Delta.Fields[iField].DataType >= TFieldType.ftBytes && 
            Tree.Delta.Fields[iField].DataType <= TFieldType.ftVarBytes) {
              continue;
        }
        object NewValue = Tree.Delta.Fields[iField].NewValue;
        if (!Elrevia.Vcl.Variants.Unit.VarIsClear(NewValue))
          Tree.ErrorDS.FieldByName(Tree.Delta.Fields[iField].FieldName).Value = NewValue;
      }
      Tree.ErrorDS.Post();
    }

    /// <summary>
    /// Build new dsErrors data
    /// </summary>
    /// <param name="Tree">Update tree</param>
    /// <param name="E">Exception object</param>
    /// <param name="Response">Resolver response</param>
    protected internal void LogUpdateError(TUpdateTree Tree, EUpdateError E, TResolverResponse Response) {
      // Records the exception and response, then copies the current values when the delta has
      // them, with the same blob and byte-type exclusions as LogUpdateRecord.
      Tree.InitErrorPacket(E, Response);
      if (Tree.Delta.HasCurValues()) {
        for (int iField = 0; iField < Tree.Delta.FieldCount; iField++) {
          if ((Elrevia.Delphi.System.TObjectHelper.ClassType(Tree.Delta.Fields[iField]) as TField.FieldClass).IsBlob()) continue;
          if (Tree.Delta.Fields[iField].DataType >= TFieldType.ftBytes && 
            Tree.Delta.Fields[iField].DataType <= TFieldType.ftVarBytes) {
              continue;
          }
          object CurValue = Tree.Delta.Fields[iField].CurValue;
          if (!Elrevia.Vcl.Variants.Unit.VarIsClear(CurValue))
            Tree.ErrorDS.FieldByName(Tree.Delta.Fields[iField].FieldName).Value = CurValue;
        }
      }
      Tree.ErrorDS.Post();
    }

    /// <summary>
    /// Mark the delta fields whose origin is one of the source's key fields
    /// </summary>
    /// <param name="Tree">Update tree</param>
    protected internal void InitKeyFields(TUpdateTree Tree, TPacketDataSet ADelta) {
      // A null key string gives a loop bound of 0, so no field is marked.
      String Key = (Tree.Source as IProviderSupport).PSGetKeyFields();
      String FieldName;
      // Pos is 1-based, and ExtractFieldName advances it past each name, which ends the loop.
      int Pos = 1;
      while (Pos <= (Key == null ? 0 : Key.Length)) {
        FieldName = Elrevia.Vcl.Db.Unit.ExtractFieldName(Key, ref Pos);
        for (int iField = 0; iField < ADelta.FieldCount; iField++) {
          // Names are matched case-insensitively against Origin, not FieldName, and only the first
          // matching field is flagged.
          if (Elrevia.Vcl.SysUtils.Unit.CompareText(FieldName, ADelta.Fields[iField].Origin) == 0) {
            ADelta.Fields[iField].ProviderFlags
              = ADelta.Fields[iField].ProviderFlags | TProviderFlags.pfInKey;
            break;
          }
        }
      }
    }

    protected internal virtual void InternalBeforeResolve(TUpdateTree Tree) {
    }

    /// <summary>
    /// Send one record update to server
    /// </summary>
    ///<param name="Tree"> Update tree </param>
    protected internal bool InternalUpdateRecord(TUpdateTree Tree) {
      TUpdateKind UpdateKind;
      EUpdateError Error = null;
      EUpdateError E = null;

      // The first attempt uses new values; a retry after a merge or apply sets UseCurValues to
      // true.
      Tree.Delta.UseCurValues = false;
      while (true) {
        try {
          UpdateKind = Tree.Delta.UpdateKind();
          // An insert cannot be retried with merge or apply, and a merge cannot go ahead while
          // merge conflicts remain. This raises an error, which the catch below handles like any
          // other update failure.
          if (UpdateKind == TUpdateKind.ukInsert && 
            (FPrevResponse == TResolverResponse.rrMerge || FPrevResponse == TResolverResponse.rrApply) ||
            FPrevResponse == TResolverResponse.rrMerge && Tree.Delta.HasMergeConflicts()) {
              Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.MidConst.Unit), "Elrevia.Vcl.MidConst:SInvalidResponse"), null);
          }
          {
            bool Handled = false;
            // The record number is restored after BeforeUpdateRecord because the handler may move
            // the delta cursor, and later steps act on the current record.
            int iRecNo = (Tree.Delta.RecNo);
            try {
              if (Provider.BeforeUpdateRecord != null) {
                Provider.BeforeUpdateRecord(Provider, Tree.Source, Tree.Delta, UpdateKind, ref Handled);
              }
            } finally {
              if (Tree.Delta.RecNo != iRecNo)
                Tree.Delta.RecNo = iRecNo;
            }
            // When BeforeUpdateRecord sets Handled, the built-in update is skipped, but
            // AfterUpdateRecord still runs.
            if (!Handled) {
              switch (UpdateKind) {
                case TUpdateKind.ukModify:
                  if ((Provider.Options & TProviderOptions.poDisableEdits) != 0) {
                    throw (new Exception(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.MidConst.Unit), "Elrevia.Vcl.MidConst:SNoEditsAllowed")));
                  }
                  DoUpdate(Tree);
                  break;
                case TUpdateKind.ukInsert:
                  if ((Provider.Options & TProviderOptions.poDisableInserts) != 0) {
                    throw (new Exception(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.MidConst.Unit), "Elrevia.Vcl.MidConst:SNoInsertsAllowed")));
                  }
                  DoInsert(Tree);
                  break;
                case TUpdateKind.ukDelete:
                  if ((Provider.Options & TProviderOptions.poDisableDeletes) != 0) {
                    throw (new Exception(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.MidConst.Unit), "Elrevia.Vcl.MidConst:SNoDeletesAllowed")));
                  }
                  DoDelete(Tree);
                  break;
              }
            }
            if (Provider.AfterUpdateRecord != null) {
              Provider.AfterUpdateRecord(Provider, Tree.Source, Tree.Delta, UpdateKind);
            }
          }
          // Changed new values are logged only when poPropogateChanges is set, so the client can
          // receive them.
          if ((Provider.Options & TProviderOptions.poPropogateChanges) != 0 &&
            Tree.Delta.NewValuesModified) {
              LogUpdateRecord(Tree);
          }
        }
        catch(Exception EObj) {
          // The previous exception is kept in Error and passed to PSGetUpdateException so it can
          // be chained; the one before it is freed here.
          Elrevia.Delphi.System.TObjectHelper.Free(Error);
          Error = E;
          E = (Tree.Source as IProviderSupport).PSGetUpdateException(EObj, Error);
          // A true result means merge or apply, so the record is sent again.
          if (HandleUpdateError(Tree, E, ref MaxErrors, ref ErrorCount)) {
            Tree.Delta.UseCurValues = true;
            continue;
          }
        }
        // Reached after a success or after a skip or abort response, which both end the attempts
        // for this record.
        break;
      }
      Elrevia.Delphi.System.TObjectHelper.Free(Error);
      Elrevia.Delphi.System.TObjectHelper.Free(E);
      // Resetting the response keeps one record's merge or apply from affecting the checks for the
      // next record.
      FPrevResponse = TResolverResponse.rrSkip;
      // False tells the caller that the error budget is used up or the resolution was abort.
      return ErrorCount <= MaxErrors;
    }

    /// <summary>
    /// Aquire resources for Update processing
    /// </summary>
    protected internal virtual void BeginUpdate() {
    }

    /// <summary>
    /// Release resources after Update processing
    /// </summary>
    protected internal virtual void EndUpdate() {
    }

    /// <summary>
    /// Allocate tree level resources
    /// </summary>
    /// <param name="Tree">Update tree</param>
    protected internal virtual void InitTreeData(TUpdateTree Tree) {
    }

    /// <summary>
    /// Release tree level resources
    /// </summary>
    /// <param name="Tree">Update tree</param>
    protected internal virtual void FreeTreeData(TUpdateTree Tree) {
    }

    /// <summary>
    /// Refresh one record of data
    /// </summary>
    /// <param name="Row">Row variant</param>
    /// <param name="Options">Fetch options</param>
    [return: OleVariant] protected internal virtual object RowRequest([OleVariant] object Row, TFetchOptions Options) {
      BeginUpdate();
      try {
        // Loads the row into the tree's delta, refreshes it from the source and returns the
        // refreshed packet. The tree is cleared before EndUpdate runs.
        FTree.InitDelta(Row);
        try {
          FTree.RefreshData(Options);
          return FTree.Delta.Data;
        } finally {
          FTree.Clear();
        }
      } finally {
        EndUpdate();
      }
    }

    /// <summary>
    /// Apply list of updates
    /// </summary>
    ///<param name="Delta">Update DataPacket</param>
    ///<param name="MaxErrors">Max small errors allowed</param>
    ///<param name="ErrorCount">Number of errors encountered</param>
    [return: OleVariant] protected internal virtual object ApplyUpdates([In] [OleVariant] object Delta, int MaxErrors, out int ErrorCount) {
      int rc;
      IntPtr hg;
      object ResultData = null;
      BeginUpdate();
      try {
        FTree.InitDelta(Delta);
        try {
          Provider.DoOnUpdateData(FTree.Delta);
          FPrevResponse = TResolverResponse.rrSkip;
          // A MaxErrors of -1 means no limit.
          if (MaxErrors == -1) {
            MaxErrors = int.MaxValue;
          }
          // The limit and count are stored on the instance so that HandleUpdateError, called
          // through InternalUpdateRecord, can update them.
          this.MaxErrors = MaxErrors;
          this.ErrorCount = 0;
          FTree.DoUpdates();
          // out value
          ErrorCount = this.ErrorCount;
          if (FTree.HasErrors) {
            // A 4-byte buffer receives the integer value of the XML stream-mode property.
            hg = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
            try {
              rc = FTree.ErrorDS.DSBase.GetProp(DSIntf.DSProp.dspropXML_STREAMMODE, hg);
              // If the property query fails or the mode is 0, the dataset's Data is returned
              // directly. Otherwise the dataset is streamed into a packet, converted to a variant,
              // and the native packet is freed.
              if (rc != 0 || System.Runtime.InteropServices.Marshal.ReadInt32(hg) == 0) {
                ResultData = FTree.ErrorDS.Data;
              } else {
                IntPtr papDS;
                FTree.ErrorDS.Check(FTree.ErrorDS.DSBase.StreamDS(out papDS));
                DSIntf.Unit.DataPacketToVariant(papDS, ref ResultData);
                DSIntf.Unit.FreeDataPacket(ref papDS);
              }
            } finally {
              Marshal.FreeHGlobal(hg);
            }
          } else {
            // When no update failed, the result is Null rather than an empty packet.
            ResultData = Elrevia.Vcl.Variants.Unit.Null();
          }
        } finally {
          FTree.Clear();
        }
      } finally {
        EndUpdate();
      }
      return ResultData;
    }

  }

}
