/*
 * Implements the public dataset surface over a native BDE cursor: field and blob reads from the
 * record buffer picked for the current state, locate and lookup, bookmarks, constraint enabling,
 * and the cached-update commands that pass through ProcessUpdates. A native constraint layer calls
 * ConstraintCallBack to ask for field sources, domain constraints, defaults and table constraints,
 * which the private helpers copy out of the dataset's fields and Constraints. Block reading shares
 * BlockBuffer, BlockPos and RecordBufSize with the record-buffer code, and most properties forward
 * to fields kept there. The event accessors are synchronized wrappers over the base class.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl.BDE;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.DBTables
{
  public partial class TBDEDataSet : TDataSet
  {

    /// <summary>
    /// Called by the native constraint layer registered in InternalOpen. Each handled request fills
    /// ADataSources and sets the result to 0 on success. An unhandled request, a failed lookup or
    /// any exception leaves the nonzero default, because exceptions are swallowed and reported only
    /// through that code.
    /// </summary>
    public ushort ConstraintCallBack(int lUserVal, DsInfoReq Req, ref DataSources ADataSources)
    {
      ushort Result = 10756;
      try
      {
        switch (Req)
        {
          case DsInfoReq.dsFieldSource:
            if (Unit.GetFieldSource(this, ref ADataSources))
              Result = 0;
            break;
          case DsInfoReq.dsFieldDomainExpr:
            if (TryLoadFieldConstraint(ref ADataSources, this))
              Result = 0;
            break;
          case DsInfoReq.dsFieldDefault:
            if (TryLoadDefaultExpr(ref ADataSources, this))
              Result = 0;
            break;
          case DsInfoReq.dsNumTblConstraint:
            // LoadTableConstraint later reads iNumElem as a 1-based index into Constraints, so
            // this count is the highest valid element.
            ADataSources.iNumElem = (ushort)Constraints.Count;
            Result = 0;
            break;
          case DsInfoReq.dsTblConstraint:
            LoadTableConstraint(ref ADataSources, this);
            Result = 0;
            break;
        }
      }
      catch (Exception)
      {
      }
      return Result;
    }

    public bool ConstraintsDisabled()
    {
      return ConstraintsDisableCount > 0;
    }

    public override TStream CreateBlobStream(TField Field, TBlobStreamMode Mode)
    {
      return new TBlobStream((TBlobField)Field, Mode);
    }

    /// <summary>
    /// Calls nest. Only the first disable turns the cursor property off, and EnableConstraints
    /// turns it back on only when the count returns to zero. Example: two disables and one enable
    /// leave constraints off; a second enable turns them on, and further enables at zero are
    /// ignored.
    /// </summary>
    public void DisableConstraints()
    {
      if (ConstraintsDisableCount == 0)
        Unit.SetBoolProp(Handle, 67436699, (LongBool)0);
      ConstraintsDisableCount = ConstraintsDisableCount + 1;
    }

    public void EnableConstraints()
    {
      if (ConstraintsDisableCount != 0)
      {
        ConstraintsDisableCount = ConstraintsDisableCount - 1;
        if (ConstraintsDisableCount == 0)
          Unit.SetBoolProp(Handle, 67436699, unchecked((LongBool)(-1)));
      }
    }

    public void FetchAll()
    {
      if (!Eof)
      {
        CheckBrowseMode();
        // Moving to the end and stepping back one record reads through the whole result and leaves
        // the native cursor on the last record. CursorPosChanged then marks the dataset's own
        // position as stale, so the next access resynchronizes.
        Unit.Check(Elrevia.Vcl.BDE.Unit.DbiSetToEnd(Handle));
        Unit.Check(Elrevia.Vcl.BDE.Unit.DbiGetPriorRecord(CursorHandle, DBILockType.dbiNOLOCK, IntPtr.Zero, IntPtr.Zero));
        CursorPosChanged();
      }
    }

    public void FlushBuffers()
    {
      CheckBrowseMode();
      // CheckBrowseMode runs first so the dataset is back in browse state before the native save.
      Unit.Check(Elrevia.Vcl.BDE.Unit.DbiSaveChanges(Handle));
    }

    /// <summary>
    /// Only a record that already exists in the cursor, with bookmark flag bfCurrent, can be
    /// reread. An empty dataset or an inserted buffer returns false. The native cursor is moved to
    /// the active record before it is read into Buffer.
    /// </summary>
    public override bool GetCurrentRecord(nint Buffer)
    {
      if (!IsEmpty() && GetBookmarkFlag(ActiveBuffer()) == TBookmarkFlag.bfCurrent)
      {
        UpdateCursorPos();
        return Elrevia.Vcl.BDE.Unit.DbiGetRecord(CursorHandle, DBILockType.dbiNOLOCK, Buffer, IntPtr.Zero) == 0;
      }
      return false;
    }

    /// <summary>
    /// Reads a blob into Buffer and returns its byte count, or 0 when the blob is empty or the read
    /// fails. In block-read mode the record comes from the current slot of BlockBuffer and native
    /// errors are not raised. Otherwise the state buffer is used, and errors raise after the blob
    /// has been freed.
    /// </summary>
    public override int GetBlobFieldData(int FieldNo, ref byte[] Buffer)
    {
      IntPtr RecBuf = IntPtr.Zero;
      ushort Result;
      bool Cached;
      int Size = 0;
      Cached = BlockReadSize == 0;
      if (BlockReadSize > 0)
        RecBuf = (IntPtr)(BlockBuffer.ToInt64() + BlockPos * RecordBufSize);
      else if (!TryGetStateBuffer(ref RecBuf))
        return Size;
      Result = Elrevia.Vcl.BDE.Unit.DbiOpenBlob(CursorHandle, RecBuf, (ushort)FieldNo, DBIOpenMode.dbiREADONLY);
      if (Result == 0)
      {
        try
        {
          Result = Elrevia.Vcl.BDE.Unit.DbiGetBlobSize(CursorHandle, RecBuf, (ushort)FieldNo, out Size);
          if (Result == 0 && Size != 0)
          {
            // Buffer grows with a quarter of headroom whenever it is not larger than the blob: a
            // 100-byte blob and a 100-byte array give a 125-byte array. DbiGetBlob then writes the
            // number of bytes actually read back into Size.
            if ((Buffer != null ? Buffer.Length : 0) <= Size)
              Array.Resize(ref Buffer, Size + Size / 4);
            Result = Elrevia.Vcl.BDE.Unit.DbiGetBlob(CursorHandle, RecBuf, (ushort)FieldNo, 0, Size, Buffer, out Size);
          }
        }
        finally
        {
          // The blob handle is freed on every path. A failing code zeroes Size first, so callers
          // see an empty result.
          if (Result != 0)
            Size = 0;
          Elrevia.Vcl.BDE.Unit.DbiFreeBlob(CursorHandle, RecBuf, (ushort)FieldNo);
          if (Cached)
            Unit.Check(Result);
        }
      }
      return Size;
    }

    /// <summary>
    /// Fields with a positive FieldNo are physical and are read natively. Other fields live after
    /// the record data at RecordBufSize + Offset, as a one-byte not-null flag followed by DataSize
    /// bytes of value. SetFieldData writes the same layout.
    /// </summary>
    public override bool GetFieldData(TField Field, IntPtr Buffer)
    {
      bool Result;
      IntPtr Buffer2 = IntPtr.Zero;
      if (Field.FieldNo > 0)
        Result = GetFieldData(Field.FieldNo, Buffer);
      else
      {
        // During block reads BlockReadNext computes calculated values into TempBuffer, so that
        // buffer is read instead of the block slot.
        if (State == TDataSetState.dsBlockRead)
        {
          Buffer2 = TempBuffer();
          Result = true;
        }
        else
          Result = TryGetStateBuffer(ref Buffer2);
        if (Result)
        {
          TDataSetState lState = State;
          // Only browse through insert, calc-fields and block-read states have their calculated
          // area read here. In other states the result is just whether a state buffer exists.
          if (lState >= TDataSetState.dsBrowse)
            if (lState <= TDataSetState.dsInsert || lState == TDataSetState.dsCalcFields || lState == TDataSetState.dsBlockRead)
            {
              Buffer2 = (IntPtr)(Buffer2.ToInt64() + RecordBufSize + Field.Offset);
              // A zero flag byte means null and gives false. Buffer may be zero when the caller
              // only tests for null.
              Result = Marshal.ReadByte(Buffer2) != 0;
              if (Result && Buffer != IntPtr.Zero)
                Elrevia.Vcl.DBCommon.Unit.CopyBuffer((IntPtr)(Buffer2.ToInt64() + 1), Buffer, (uint)Field.DataSize);
            }
        }
      }
      return Result;
    }

    /// <summary>
    /// Reads a physical field by number. Block-read mode reads from the current block slot and
    /// reports a native failure as false. Other states use TryGetStateBuffer and raise on a native
    /// failure. The result is true only when the flag returned by DbiGetField is zero.
    /// </summary>
    public override bool GetFieldData(int FieldNo, nint Buffer)
    {
      bool Result;
      ushort DBIResult;
      LongBool InUse;
      IntPtr Buffer2 = IntPtr.Zero;
      if (BlockReadSize > 0)
      {
        DBIResult = Elrevia.Vcl.BDE.Unit.DbiGetField(CursorHandle, (ushort)FieldNo, (IntPtr)(BlockBuffer.ToInt64() + BlockPos * RecordBufSize), Buffer, out InUse);
        Result = DBIResult == 0 && InUse == (LongBool)0;
      }
      else
      {
        Result = TryGetStateBuffer(ref Buffer2);
        if (Result)
        {
          Unit.Check(Elrevia.Vcl.BDE.Unit.DbiGetField(CursorHandle, (ushort)FieldNo, Buffer2, Buffer, out InUse));
          Result = InUse == (LongBool)0;
        }
      }
      return Result;
    }

    /// <summary>
    /// Reads the description of index number 0. Key field numbers are copied only for a
    /// non-expression index: ExpIndex returns ExpIndexActive, which was just set from the same
    /// description. KeyFieldNos has the 16 entries allocated in the constructor.
    /// </summary>
    public void GetIndexInfo()
    {
      IDXDesc IndexDesc = default(IDXDesc);
      IndexDesc.__Initialize__();
      if (Elrevia.Vcl.BDE.Unit.DbiGetIndexDesc(CursorHandle, 0, out IndexDesc) == 0)
      {
        ExpIndexActive = (bool)IndexDesc.bExpIdx;
        IndexCaseInsensitive = (bool)IndexDesc.bCaseInsensitive;
        if (!ExpIndex)
        {
          IndexFieldCount2 = IndexDesc.iFldsInKey;
          Array.Copy(IndexDesc.aiKeyFld, KeyFieldNos, 16);
        }
        KeyLength = IndexDesc.iKeyLen;
      }
    }

    /// <summary>
    /// BeforeScroll fires even when the search fails. AfterScroll, and the resync that centres the
    /// found record, happen only on success. LocateRecord is told to move the main cursor.
    /// </summary>
    public override bool Locate(string KeyFields, [Elrevia.Vcl.Variants.Variant] object KeyValues, TLocateOptions Options)
    {
      DoBeforeScroll();
      bool Result = LocateRecord(KeyFields, KeyValues, Options, true);
      if (Result)
      {
        Resync(TResyncMode.rmExact | TResyncMode.rmCenter);
        DoAfterScroll();
      }
      return Result;
    }

    [return: Elrevia.Vcl.Variants.Variant]
    public override object Lookup(string KeyFields, [Elrevia.Vcl.Variants.Variant] object KeyValues, string ResultFields)
    {
      object Result = Elrevia.Vcl.Variants.Unit.Null();
      // The result stays Null when nothing matches. LocateRecord is told not to move the main
      // cursor, so the match is left in TempBuffer. CalculateFields runs over that buffer in
      // calc-fields state before ResultFields are read, and browse state is restored even if
      // reading fails.
      if (LocateRecord(KeyFields, KeyValues, default(TLocateOptions), false))
      {
        SetTempState(TDataSetState.dsCalcFields);
        try
        {
          CalculateFields(TempBuffer());
          Result = get_FieldValues(ResultFields);
        }
        finally
        {
          RestoreState(TDataSetState.dsBrowse);
        }
      }
      return Result;
    }

    /// <summary>
    /// Only rnParadox cursors count as sequenced, and only while no filter is on.
    /// </summary>
    public override bool IsSequenced()
    {
      return RecNoStatus == TRecNoStatus.rnParadox && !Filtered;
    }

    /// <summary>
    /// When a search key is being edited, posting commits the key buffer and returns to browse
    /// state.
    /// </summary>
    public override void Post()
    {
      base.Post();
      if (State == TDataSetState.dsSetKey)
        PostKeyBuffer(true);
    }

    /// <summary>
    /// Any edit in progress is cancelled first, then only the current record's cached change is
    /// discarded. Codes 0 and 12289 are accepted and any other code raises. The resync redisplays
    /// the reverted record.
    /// </summary>
    public void RevertRecord()
    {
      ushort code;
      TDataSetState lState = State;
      if (lState >= TDataSetState.dsEdit && lState <= TDataSetState.dsSetKey)
        Cancel();
      code = ProcessUpdates(DBIDelayedUpdCmd.dbiDelayedUpdCancelCurrent);
      switch (code)
      {
        case 0:
        case 12289:
          break;
        default:
          Unit.Check(code);
          break;
      }
      Resync(default(TResyncMode));
    }

    /// <summary>
    /// With cached updates the status is the byte at RecInfoOffset + 4 of the active or calc
    /// buffer. GetRecord writes it from the native record status and InitRecord sets it to
    /// usInserted. Without cached updates every record reports usUnmodified.
    /// </summary>
    public override TUpdateStatus UpdateStatus()
    {
      IntPtr Rec;
      TUpdateStatus Result;
      if (CachedUpdates)
      {
        if (State == TDataSetState.dsCalcFields)
          Rec = CalcBuffer;
        else
          Rec = ActiveBuffer();
        Result = (TUpdateStatus)Marshal.ReadByte(Rec, RecInfoOffset + 4);
      }
      else
        Result = TUpdateStatus.usUnmodified;
      return Result;
    }

    /// <summary>
    /// Converts Src between the locale's native and ANSI forms into Dest and returns the byte
    /// length of Src. When the conversion changed the text, a null character is appended to Dest.
    /// </summary>
    public override int Translate(string Src, ref string Dest, bool ToOem)
    {
      int Result;
      byte[] SrcBytes = Elrevia.Delphi.System.Unit.BytesOf(Src);
      Result = SrcBytes != null ? SrcBytes.Length : 0;
      if (ToOem)
        Unit.AnsiToNativeBuf(Locale, Src, ref Dest, Result);
      else
        Unit.NativeToAnsiBuf(Locale, Src, ref Dest, Result);
      if (CompareStr(Src, Dest) != 0)
        Dest = string.Concat(Dest, "\0");
      return Result;
    }

    /// <summary>
    /// Posts any edit, then has the native layer prepare the cached updates; CommitUpdates finishes
    /// them. Code 13062 becomes a silent Abort, and any other nonzero code raises a database error.
    /// </summary>
    public void ApplyUpdates()
    {
      if (State != TDataSetState.dsBrowse)
        Post();
      ushort code = ProcessUpdates(DBIDelayedUpdCmd.dbiDelayedUpdPrepare);
      if (code != 0)
      {
        if (code == 13062)
          Elrevia.Vcl.SysUtils.Unit.Abort();
        else
          Unit.DbiError(code);
      }
    }

    /// <summary>
    /// Returns false when no cursor is open. The check moves the native cursor to the bookmark and
    /// reads the record there, so the dataset position is marked stale first.
    /// </summary>
    public override bool BookmarkValid(IntPtr Bookmark)
    {
      bool Result = !(Handle == IntPtr.Zero);
      if (Result)
      {
        CursorPosChanged();
        Result = Elrevia.Vcl.BDE.Unit.DbiSetToBookMark(CursorHandle, Bookmark) == 0 && Elrevia.Vcl.BDE.Unit.DbiGetRecord(CursorHandle, DBILockType.dbiNOLOCK, IntPtr.Zero, IntPtr.Zero) == 0;
      }
      return Result;
    }

    public override void Cancel()
    {
      base.Cancel();
      if (State == TDataSetState.dsSetKey)
        PostKeyBuffer(false);
    }

    /// <summary>
    /// Leaves any edit, discards all cached changes and, if the dataset is still open, reloads the
    /// displayed records from the cursor. The native result code is not checked.
    /// </summary>
    public void CancelUpdates()
    {
      Cancel();
      ProcessUpdates(DBIDelayedUpdCmd.dbiDelayedUpdCancel);
      if (Active)
        Resync(default(TResyncMode));
    }

    /// <summary>
    /// ConversionTable is indexed by whether each bookmark is zero. When the entry is 2, the native
    /// comparison writes the result. If no cursor is open or the native call leaves 2, the result
    /// becomes 0.
    /// </summary>
    public override int CompareBookmarks(IntPtr Bookmark1, IntPtr Bookmark2)
    {
      int Result = Unit.ConversionTable[Bookmark1 == IntPtr.Zero ? 1 : 0, Bookmark2 == IntPtr.Zero ? 1 : 0];
      if (Result == 2)
      {
        if (Handle != IntPtr.Zero)
          Elrevia.Vcl.BDE.Unit.DbiCompareBookMarks(Handle, Bookmark1, Bookmark2, ref Result);
        if (Result == 2)
          Result = 0;
      }
      return Result;
    }

    /// <summary>
    /// Unlike CancelUpdates, a failing commit raises before the resync.
    /// </summary>
    public void CommitUpdates()
    {
      Unit.Check(ProcessUpdates(DBIDelayedUpdCmd.dbiDelayedUpdCommit));
      Resync(default(TResyncMode));
    }

    /// <summary>
    /// Block reading is allowed only for a dataset with one record buffer, no parent dataset field,
    /// and no reference or nested-dataset fields.
    /// </summary>
    private static bool IsSimpleDataSet(TBDEDataSet DataSet)
    {
      bool Result = !(DataSet.BufferCount > 1 || DataSet.DataSetField != null);
      if (Result)
      {
        for (int i = 0; i < DataSet.FieldCount; i++)
        {
          TFieldType DataType = DataSet.Fields.get_Fields(i).DataType;
          if (DataType == TFieldType.ftReference || DataType == TFieldType.ftDataSet)
          {
            Result = false;
            break;
          }
        }
      }
      return Result;
    }

    /// <summary>
    /// BlockBuffer is zeroed after freeing, so repeated calls and Dispose skip it.
    /// </summary>
    private static void FreeBlockBuffer(TBDEDataSet DataSet)
    {
      if (DataSet.BlockBuffer != IntPtr.Zero)
      {
        Unit.BufferList.FreeHGlobal(DataSet.BlockBuffer);
        DataSet.BlockBuffer = IntPtr.Zero;
      }
    }

    /// <summary>
    /// Answers a field domain request for szSourceFldName. It succeeds only when the field is
    /// required or has a non-empty imported or custom constraint. The one ConstraintErrorMessage
    /// fills both message slots, and bRequired is -1 for true.
    /// </summary>
    private static bool TryLoadFieldConstraint(ref DataSources Sources, TBDEDataSet DataSet)
    {
      bool Result = false;
      TField Field = DataSet.FindField(Sources.szSourceFldName);
      if (Field != null)
        if (Field.Required || CompareStr(Field.ImportedConstraint, "") != 0 || CompareStr(Field.CustomConstraint, "") != 0)
        {
          Sources.szSQLExprImport = Field.ImportedConstraint;
          Sources.szSQLExprCustom = Field.CustomConstraint;
          Sources.szErrStrCustom = Field.ConstraintErrorMessage;
          Sources.szErrStrImport = Field.ConstraintErrorMessage;
          Sources.bRequired = (LongBool)(Field.Required ? -1 : 0);
          Result = true;
        }
      return Result;
    }

    /// <summary>
    /// iNumElem is 1-based here, so element 1 is Constraints item 0.
    /// </summary>
    private static void LoadTableConstraint(ref DataSources Sources, TBDEDataSet DataSet)
    {
      TCheckConstraint Constraint = DataSet.Constraints.get_Items(Sources.iNumElem - 1);
      Sources.szSQLExprImport = Constraint.ImportedConstraint;
      Sources.szSQLExprCustom = Constraint.CustomConstraint;
      Sources.szErrStrCustom = Constraint.ErrorMessage;
      Sources.szErrStrImport = Constraint.ErrorMessage;
    }

    /// <summary>
    /// A default is reported only when the field exists and its DefaultExpression is not empty. It
    /// is passed in the import expression slot.
    /// </summary>
    private static bool TryLoadDefaultExpr(ref DataSources Sources, TBDEDataSet DataSet)
    {
      bool Result = false;
      TField Field = DataSet.FindField(Sources.szSourceFldName);
      if (Field != null && CompareStr(Field.DefaultExpression, "") != 0)
      {
        Sources.szSQLExprImport = Field.DefaultExpression;
        Result = true;
      }
      return Result;
    }

    /// <summary>
    /// Rebuilds buffers after the record layout changes. Field and key buffers are released and the
    /// buffer list is emptied before ReadCursorLayout reloads sizes from the cursor, so new buffers
    /// get the new TotalBufSize. On failure the dataset is closed and the exception rethrown.
    /// </summary>
    private static void RebuildBuffers(TBDEDataSet DataSet)
    {
      DataSet.FreeFieldBuffers();
      DataSet.FreeKeyBuffers();
      DataSet.SetBufListSize(0);
      try
      {
        DataSet.ReadCursorLayout(true);
        DataSet.SetBufListSize(DataSet.BufferCount + 1);
        DataSet.AllocKeyBuffers();
      }
      catch (Exception)
      {
        DataSet.SetState(TDataSetState.dsInactive);
        DataSet.CloseCursor();
        throw;
      }
    }

    /// <summary>
    /// Detects whether the master moved by summing the bytes of its current bookmark; an empty
    /// master gives 0. A zero stored sum, or a changed sum, reloads this dataset from its first
    /// record, and an unchanged sum only resynchronizes. Example: bookmark bytes 1, 2, 3 give 6,
    /// and a stored 6 keeps the position.
    /// </summary>
    private static void SyncMasterPosition(TBDEDataSet DataSet)
    {
      int Sum = 0;
      TBDEDataSet Master = DataSet.MasterDataSet;
      if (!Master.IsEmpty())
      {
        for (int i = 0; i < Master.BookmarkSize; i++)
          Sum += Marshal.ReadByte(Master.ActiveBuffer(), Master.BookmarkOffset + i);
      }
      if (DataSet.LastBookmarkSum == 0 || Sum != DataSet.LastBookmarkSum)
      {
        DataSet.First();
        DataSet.LastBookmarkSum = Sum;
      }
      else
      {
        DataSet.UpdateCursorPos();
        DataSet.Resync(default(TResyncMode));
      }
    }
    
    #region Properties
    
    protected internal IntPtr StmtHandle
    {
      get
      {
        return StatementHandle;
      }
      set
      {
        StatementHandle = value;
      }
    }
    
    
    /// <summary>
    /// KeyFieldNos holds up to 16 key field numbers filled by GetIndexInfo. KeyBuffers has six
    /// slots for the key, range and save logic. The locale starts as the session's, and OpenCursor
    /// replaces it with the cursor's own.
    /// </summary>
    public TBDEDataSet(Component AOwner) : base(AOwner)
    {
      KeyFieldNos = new ushort[16];
      KeyBuffers = new IntPtr[6];
      SetLocale(Unit.GetSession().Locale);
      BlobCacheEnabled = true;
      NestedDataSetClass = TNestedTable.NestedTableClassInfo.Prototype;
    }
    
    /// <summary>
    /// Disposed_ makes repeated calls do nothing. After the base dispose, the block buffer is
    /// released and the update object is detached so it no longer points at this dataset.
    /// </summary>
    public override void Dispose()
    {
      if (!Disposed_)
      {
        base.Dispose();
        if (BlockBuffer != IntPtr.Zero)
        {
          Unit.BufferList.FreeHGlobal(BlockBuffer);
          BlockBuffer = IntPtr.Zero;
        }
        SetUpdateObject(null);
        Disposed_ = true;
      }
    }
    
    /// <summary>
    /// When off, ClearBlobPointers and FreeBlobBuffers skip the per-record blob pointer slots.
    /// </summary>
    [Browsable(false)]
    public bool CacheBlobs
    {
      get
      {
        return BlobCacheEnabled;
      }
      set
      {
        BlobCacheEnabled = value;
      }
    }
    
    [Browsable(false)]
    public bool ExpIndex
    {
      get
      {
        return ExpIndexActive;
      }
    }
    
    /// <summary>
    /// Same value as CursorHandle. Zero means closed, which IsCursorOpen and BookmarkValid test.
    /// </summary>
    [Browsable(false)]
    public IntPtr Handle
    {
      get
      {
        return CursorHandle;
      }
    }
    
    [Browsable(false)]
    public ushort KeySize
    {
      get
      {
        return KeyLength;
      }
    }
    
    [Browsable(false)]
    public IntPtr Locale
    {
      get
      {
        return LocaleCode;
      }
    }
    
    /// <summary>
    /// Setting goes through SetUpdateObject, which keeps the object's DataSet link pointing back at
    /// a single dataset.
    /// </summary>
    [Browsable(false)]
    public TDataSetUpdateObject UpdateObject
    {
      get
      {
        return UpdateObjectField;
      }
      set
      {
        SetUpdateObject(value);
      }
    }
    
    [Browsable(false)]
    public bool UpdatesPending
    {
      get
      {
        return GetUpdatesPending();
      }
    }
    
    /// <summary>
    /// Reading while closed gives an empty set. Reading while open, and any setting, require cached
    /// updates.
    /// </summary>
    [Browsable(false)]
    public TUpdateRecordTypes UpdateRecordTypes
    {
      get
      {
        return GetUpdateRecordSet();
      }
      set
      {
        SetUpdateRecordSet(value);
      }
    }
    
    /// <summary>
    /// Active, AutoCalcFields and ObjectView are redeclared to carry browsing and default-value
    /// attributes, and they forward to the base.
    /// </summary>
    [Browsable(true)]
    [DefaultValue((short)0)]
    public new bool Active
    {
      get
      {
        return base.Active;
      }
      set
      {
        base.Active = value;
      }
    }
    
    [Browsable(true)]
    [DefaultValue((short)(-1))]
    public new bool AutoCalcFields
    {
      get
      {
        return base.AutoCalcFields;
      }
      set
      {
        base.AutoCalcFields = value;
      }
    }
    
    /// <summary>
    /// Changing this while open switches the native cursor between delayed and direct updates
    /// through SetCachedUpdates.
    /// </summary>
    [DefaultValue((short)0)]
    [Browsable(true)]
    public bool CachedUpdates
    {
      get
      {
        return CachedUpdatesEnabled;
      }
      set
      {
        SetCachedUpdates(value);
      }
    }
    
    [Browsable(true)]
    [DefaultValue((short)0)]
    public new bool ObjectView
    {
      get
      {
        return base.ObjectView;
      }
      set
      {
        base.ObjectView = value;
      }
    }
    
    #endregion
    
    #region Event accessors
    
    /// <summary>
    /// Each accessor forwards to the base event. MethodImplOptions.Synchronized locks this instance
    /// around each call.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public TDataSetNotifyEvent get_BeforeOpen() { return base.get_BeforeOpen(); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_BeforeOpen(TDataSetNotifyEvent Value) { base.set_BeforeOpen(Value); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public TDataSetNotifyEvent get_AfterOpen() { return base.get_AfterOpen(); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_AfterOpen(TDataSetNotifyEvent Value) { base.set_AfterOpen(Value); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public TDataSetNotifyEvent get_BeforeClose() { return base.get_BeforeClose(); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_BeforeClose(TDataSetNotifyEvent Value) { base.set_BeforeClose(Value); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public TDataSetNotifyEvent get_AfterClose() { return base.get_AfterClose(); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_AfterClose(TDataSetNotifyEvent Value) { base.set_AfterClose(Value); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public TDataSetNotifyEvent get_BeforeInsert() { return base.get_BeforeInsert(); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_BeforeInsert(TDataSetNotifyEvent Value) { base.set_BeforeInsert(Value); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public TDataSetNotifyEvent get_AfterInsert() { return base.get_AfterInsert(); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_AfterInsert(TDataSetNotifyEvent Value) { base.set_AfterInsert(Value); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public TDataSetNotifyEvent get_BeforeEdit() { return base.get_BeforeEdit(); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_BeforeEdit(TDataSetNotifyEvent Value) { base.set_BeforeEdit(Value); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public TDataSetNotifyEvent get_AfterEdit() { return base.get_AfterEdit(); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_AfterEdit(TDataSetNotifyEvent Value) { base.set_AfterEdit(Value); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public TDataSetNotifyEvent get_BeforePost() { return base.get_BeforePost(); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_BeforePost(TDataSetNotifyEvent Value) { base.set_BeforePost(Value); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public TDataSetNotifyEvent get_AfterPost() { return base.get_AfterPost(); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_AfterPost(TDataSetNotifyEvent Value) { base.set_AfterPost(Value); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public TDataSetNotifyEvent get_BeforeCancel() { return base.get_BeforeCancel(); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_BeforeCancel(TDataSetNotifyEvent Value) { base.set_BeforeCancel(Value); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public TDataSetNotifyEvent get_AfterCancel() { return base.get_AfterCancel(); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_AfterCancel(TDataSetNotifyEvent Value) { base.set_AfterCancel(Value); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public TDataSetNotifyEvent get_BeforeDelete() { return base.get_BeforeDelete(); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_BeforeDelete(TDataSetNotifyEvent Value) { base.set_BeforeDelete(Value); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public TDataSetNotifyEvent get_AfterDelete() { return base.get_AfterDelete(); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_AfterDelete(TDataSetNotifyEvent Value) { base.set_AfterDelete(Value); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public TDataSetNotifyEvent get_BeforeScroll() { return base.get_BeforeScroll(); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_BeforeScroll(TDataSetNotifyEvent Value) { base.set_BeforeScroll(Value); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public TDataSetNotifyEvent get_AfterScroll() { return base.get_AfterScroll(); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_AfterScroll(TDataSetNotifyEvent Value) { base.set_AfterScroll(Value); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public TDataSetNotifyEvent get_BeforeRefresh() { return base.get_BeforeRefresh(); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_BeforeRefresh(TDataSetNotifyEvent Value) { base.set_BeforeRefresh(Value); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public TDataSetNotifyEvent get_AfterRefresh() { return base.get_AfterRefresh(); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_AfterRefresh(TDataSetNotifyEvent Value) { base.set_AfterRefresh(Value); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public TDataSetNotifyEvent get_OnCalcFields() { return base.get_OnCalcFields(); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnCalcFields(TDataSetNotifyEvent Value) { base.set_OnCalcFields(Value); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public TDataSetErrorEvent get_OnDeleteError() { return base.get_OnDeleteError(); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnDeleteError(TDataSetErrorEvent Value) { base.set_OnDeleteError(Value); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public TDataSetErrorEvent get_OnEditError() { return base.get_OnEditError(); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnEditError(TDataSetErrorEvent Value) { base.set_OnEditError(Value); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public TDataSetNotifyEvent get_OnNewRecord() { return base.get_OnNewRecord(); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnNewRecord(TDataSetNotifyEvent Value) { base.set_OnNewRecord(Value); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public TDataSetErrorEvent get_OnPostError() { return base.get_OnPostError(); }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void set_OnPostError(TDataSetErrorEvent Value) { base.set_OnPostError(Value); }
    
    #endregion
  }
}
