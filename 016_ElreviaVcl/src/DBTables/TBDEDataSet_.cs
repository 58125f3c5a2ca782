/*
 * Maps the generic dataset machinery onto a native BDE cursor. Each record buffer is TotalBufSize
 * bytes, laid out by ReadCursorLayout: native record data, a calculated-field area, one pointer
 * per cached blob, a record-info block (record number, update status byte, bookmark flag byte) and
 * the bookmark. GetRecord, InitRecord and the bookmark methods read and write those offsets.
 * InternalOpen stacks delayed updates and an optional constraint layer on the cursor and then
 * builds field definitions, key buffers and filters; InternalClose tears them down. Search keys
 * and ranges are edited in key buffers whose header holds a modified byte, an exclusive byte and a
 * field count.
 */
using System;
using System.Runtime.InteropServices;
using Elrevia.Vcl.BDE;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Contnrs;
using Elrevia.Vcl.DBCommon;
using Elrevia.Vcl.Db;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.DBTables
{
  public partial class TBDEDataSet : TDataSet
  {
    /// <summary>
    /// Native cursor handle. Several native calls take it by reference and can replace it, and zero
    /// means closed.
    /// </summary>
    internal IntPtr CursorHandle;
    internal IntPtr StatementHandle;
    internal RECProps RecordProps;
    internal IntPtr LocaleCode;
    internal IntPtr ExprFilterHandle;
    internal IntPtr FuncFilterHandle;
    /// <summary>
    /// Keeps the filter callback delegate reachable for as long as the native filter can call it.
    /// </summary>
    internal pfGENFilter FuncFilterDelegate;
    internal IntPtr FilterBuffer;
    internal ushort[] KeyFieldNos;
    internal bool ExpIndexActive;
    internal bool IndexCaseInsensitive;
    internal bool CachedUpdatesEnabled;
    internal TBDECallbackEvent CallbackEvent;
    internal bool UseDelayedBuffers;
    internal bool ReadOnlyCursor;
    internal bool BlobCacheEnabled;
    internal ushort KeyLength;
    internal DELAYUPDCbDesc DelayedUpdDesc;
    internal TBDECallback CallbackObject;
    /// <summary>
    /// Six key buffers indexed by TKeyIndex. Slots 1 and 2 hold the range being edited, 3 and 4 the
    /// range last applied by SetCursorRange, and 5 the save copy used to undo key edits.
    /// </summary>
    internal IntPtr[] KeyBuffers;
    internal IntPtr CurrentKeyBuffer;
    internal TRecNoStatus RecNoStatus;
    internal int IndexFieldCount2;
    internal int ConstraintsDisableCount;
    internal ushort RecordBufSize;
    internal ushort BookmarkOffset;
    internal ushort RecInfoOffset;
    internal ushort BlobOffset;
    internal ushort TotalBufSize;
    internal bool ConstraintLayerActive;
    internal pfDataSourcesCallback ConstraintCallback;
    /// <summary>
    /// BlockRecordCount is the block buffer's capacity in records, BlockReadCount how many the last
    /// native read returned, BlockPos the current slot and BlockTotalRead a running total.
    /// </summary>
    internal int BlockRecordCount;
    internal int BlockPos;
    internal int BlockReadCount;
    internal int BlockTotalRead;
    /// <summary>
    /// Byte sum of the master bookmark last seen by SyncMasterPosition; zero means none has been
    /// seen yet.
    /// </summary>
    internal int LastBookmarkSum;
    internal IntPtr BlockBuffer;
    internal TBDEDataSet MasterDataSet;
    internal TDataSetUpdateObject UpdateObjectField;
    internal TUpdateErrorEvent UpdateErrorHandler;
    internal TUpdateRecordEvent UpdateRecordHandler;

    /// <summary>
    /// Null is treated as empty and characters are compared ordinally, so 0 means equal.
    /// </summary>
    private static int CompareStr(string S1, string S2)
    {
      return string.CompareOrdinal(S1 == null ? string.Empty : S1, S2 == null ? string.Empty : S2);
    }

    /// <summary>
    /// Frees each cached blob block referenced from the buffer's pointer slots and zeroes the slot,
    /// so a reused buffer cannot free the same block twice or show an old blob. Does nothing while
    /// blob caching is off.
    /// </summary>
    internal void FreeBlobBuffers(IntPtr Buffer)
    {
      if (BlobCacheEnabled)
      {
        for (int i = 0; i < BlobFieldCount; i++)
        {
          IntPtr P = Marshal.ReadIntPtr(Buffer, BlobOffset + i * Marshal.SizeOf(typeof(IntPtr)));
          if (P != IntPtr.Zero)
          {
            Unit.BufferList.FreeHGlobal(P);
            Marshal.WriteIntPtr(Buffer, BlobOffset + i * Marshal.SizeOf(typeof(IntPtr)), IntPtr.Zero);
          }
        }
      }
    }

    /// <summary>
    /// Zeroes the slots without freeing anything, for a buffer whose pointer area does not yet own
    /// any blocks, such as a newly allocated one.
    /// </summary>
    internal void ClearBlobPointers(IntPtr Buffer)
    {
      if (BlobCacheEnabled)
      {
        for (int i = 0; i < BlobFieldCount; i++)
          Marshal.WriteIntPtr(Buffer, BlobOffset + i * Marshal.SizeOf(typeof(IntPtr)), IntPtr.Zero);
      }
    }

    /// <summary>
    /// Chooses the record buffer that field reads and writes use in the current state, and returns
    /// false when there is none. Browse on an empty dataset gives zero. dsSetKey points past the
    /// key header into the current key buffer. Old values use the delayed-update buffer or, without
    /// one, a fetched copy of the original record.
    /// </summary>
    internal bool TryGetStateBuffer(ref IntPtr Buffer)
    {
      switch (State)
      {
        case TDataSetState.dsBlockRead:
          Buffer = (IntPtr)(BlockBuffer.ToInt64() + BlockPos * RecordBufSize);
          break;
        case TDataSetState.dsBrowse:
          if (IsEmpty())
            Buffer = IntPtr.Zero;
          else
            Buffer = ActiveBuffer();
          break;
        case TDataSetState.dsEdit:
        case TDataSetState.dsInsert:
          Buffer = ActiveBuffer();
          break;
        case TDataSetState.dsSetKey:
          Buffer = (IntPtr)(CurrentKeyBuffer.ToInt64() + Marshal.SizeOf(typeof(TKeyBuffer)));
          break;
        case TDataSetState.dsCalcFields:
          Buffer = CalcBuffer;
          break;
        case TDataSetState.dsFilter:
          Buffer = FilterBuffer;
          break;
        case TDataSetState.dsNewValue:
          if (UseDelayedBuffers)
            Buffer = DelayedUpdDesc.pNewRecBuf;
          else
            Buffer = ActiveBuffer();
          break;
        case TDataSetState.dsOldValue:
          if (UseDelayedBuffers)
            Buffer = DelayedUpdDesc.pOldRecBuf;
          else
            Buffer = FetchOldRecord();
          break;
        case TDataSetState.dsInactive:
        default:
          Buffer = IntPtr.Zero;
          break;
      }
      return !(Buffer == IntPtr.Zero);
    }

    /// <summary>
    /// Each cached blob is a native block holding a 4-byte length followed by the bytes, and
    /// Field.Offset picks its slot. A zero slot or a zero length returns null.
    /// </summary>
    internal byte[] GetBlobBytes(TField Field, IntPtr Buffer)
    {
      byte[] Result = null;
      IntPtr P = Marshal.ReadIntPtr(Buffer, BlobOffset + Field.Offset * Marshal.SizeOf(typeof(IntPtr)));
      if (P != IntPtr.Zero)
      {
        int BlobLen = Marshal.ReadInt32(P);
        if (BlobLen > 0)
        {
          Result = new byte[BlobLen];
          Marshal.Copy((IntPtr)(P.ToInt64() + 4), Result, 0, BlobLen);
        }
      }
      return Result;
    }

    internal int GetBlobSize(TField Field, IntPtr Buffer)
    {
      int Result = 0;
      IntPtr P = Marshal.ReadIntPtr(Buffer, BlobOffset + Field.Offset * Marshal.SizeOf(typeof(IntPtr)));
      if (P != IntPtr.Zero)
        Result = Marshal.ReadInt32(P);
      return Result;
    }

    /// <summary>
    /// Reads the record at the cursor position into pOldRecBuf, with a cursor property switched on
    /// for the read and off again in finally. When the property cannot be set, zero is returned, so
    /// TryGetStateBuffer reports no buffer.
    /// </summary>
    internal IntPtr FetchOldRecord()
    {
      UpdateCursorPos();
      if (Unit.SetBoolProp(Handle, 84213764, unchecked((LongBool)(-1))))
      {
        try
        {
          Unit.Check(Elrevia.Vcl.BDE.Unit.DbiGetRecord(CursorHandle, DBILockType.dbiNOLOCK, DelayedUpdDesc.pOldRecBuf, IntPtr.Zero));
          return DelayedUpdDesc.pOldRecBuf;
        }
        finally
        {
          Unit.SetBoolProp(Handle, 84213764, (LongBool)0);
        }
      }
      else
        return IntPtr.Zero;
    }

    /// <summary>
    /// Computes the record buffer layout. With RefreshBufSize, the bookmark and record sizes are
    /// first reloaded from the cursor. Example: RecordBufSize 100, CalcFieldsSize 10 and two blob
    /// fields in a 64-bit process give BlobOffset 110 and RecInfoOffset 126. BookmarkOffset then
    /// adds the size of TRecInfo and TotalBufSize adds BookmarkSize, each truncated to ushort.
    /// </summary>
    internal void ReadCursorLayout(bool RefreshBufSize)
    {
      CURProps CursorProps = default(CURProps);
      CursorProps.__Initialize__();
      if (RefreshBufSize)
      {
        Unit.Check(Elrevia.Vcl.BDE.Unit.DbiGetCursorProps(CursorHandle, out CursorProps));
        BookmarkSize = (int)CursorProps.iBookMarkSize;
        RecordBufSize = CursorProps.iRecBufSize;
      }
      BlobOffset = (ushort)(RecordBufSize + CalcFieldsSize);
      RecInfoOffset = (ushort)(BlobOffset + BlobFieldCount * Marshal.SizeOf(typeof(IntPtr)));
      BookmarkOffset = (ushort)(RecInfoOffset + Marshal.SizeOf(typeof(TRecInfo)));
      TotalBufSize = (ushort)(BookmarkOffset + BookmarkSize);
    }

    internal bool HasBlobData(TField Field, IntPtr Buffer)
    {
      IntPtr P = Marshal.ReadIntPtr(Buffer, BlobOffset + Field.Offset * Marshal.SizeOf(typeof(IntPtr)));
      return !(P == IntPtr.Zero);
    }

    /// <summary>
    /// Native filter callback for OnFilterRecord. dsFilter state and FilterBuffer expose the
    /// candidate record, so the handler reads its fields, and the handler's Accept value becomes 1
    /// or 0. An exception goes to HandleException, and Accept keeps whatever value it held,
    /// starting from true.
    /// </summary>
    internal short ApplyFilterRecord(int ClientData, IntPtr RecBuf, int PhyRecNum)
    {
      TDataSetState SaveState = SetTempState(TDataSetState.dsFilter);
      FilterBuffer = RecBuf;
      bool LocalAccept = false;
      try
      {
        LocalAccept = true;
        base.get_OnFilterRecord().Invoke(this, ref LocalAccept);
      }
      catch (Exception)
      {
        Unit.HandleException(this);
      }
      RestoreState(SaveState);
      return (short)(LocalAccept ? 1 : 0);
    }

    /// <summary>
    /// Replaces the cached blob only when Buffer is the active buffer; any other buffer is left as
    /// it is. The old block is freed and a new one of Len + 4 bytes stores the length and then the
    /// bytes. A 3-byte value gives a 7-byte block with length 3, and null stores a length of 0.
    /// </summary>
    internal void SetBlobBytes(TField Field, IntPtr Buffer, byte[] Value)
    {
      IntPtr P;
      int Len;
      if (Buffer == ActiveBuffer())
      {
        Len = (Value != null) ? Value.Length : 0;
        P = Marshal.ReadIntPtr(Buffer, BlobOffset + Field.Offset * Marshal.SizeOf(typeof(IntPtr)));
        if (P != IntPtr.Zero)
          Unit.BufferList.FreeHGlobal(P);
        P = Unit.BufferList.AllocHGlobal(Len + 4);
        Marshal.WriteInt32(P, 0, Len);
        if (Value != null)
          Marshal.Copy(Value, 0, (IntPtr)(P.ToInt64() + 4), Len);
        Marshal.WriteIntPtr(Buffer, BlobOffset + Field.Offset * Marshal.SizeOf(typeof(IntPtr)), P);
      }
    }

    /// <summary>
    /// True when there is a table constraint or any field has constraints. InternalOpen uses it to
    /// decide whether to start the constraint layer.
    /// </summary>
    internal bool HasFieldConstraints()
    {
      bool Result = true;
      if (Constraints.Count <= 0)
      {
        for (int i = 0; i < FieldCount; i++)
        {
          if (Fields.get_Fields(i).HasConstraints)
            return Result;
        }
        Result = false;
      }
      return Result;
    }
    
    /// <summary>
    /// A stored filter handle that fails to activate is dropped and rebuilt, from the current
    /// Filter text or from a new delegate, and then activated with errors raised.
    /// </summary>
    protected internal void ActivateFilters()
    {
      if (ExprFilterHandle != IntPtr.Zero && Elrevia.Vcl.BDE.Unit.DbiActivateFilter(CursorHandle, ExprFilterHandle) != 0)
      {
        Elrevia.Vcl.BDE.Unit.DbiDropFilter(CursorHandle, ExprFilterHandle);
        ExprFilterHandle = CreateExprFilter(Filter, FilterOptions, 0);
        Unit.Check(Elrevia.Vcl.BDE.Unit.DbiActivateFilter(CursorHandle, ExprFilterHandle));
      }
      if (FuncFilterHandle != IntPtr.Zero && Elrevia.Vcl.BDE.Unit.DbiActivateFilter(CursorHandle, FuncFilterHandle) != 0)
      {
        Elrevia.Vcl.BDE.Unit.DbiDropFilter(CursorHandle, FuncFilterHandle);
        FuncFilterDelegate = new pfGENFilter(ApplyFilterRecord);
        FuncFilterHandle = CreateFuncFilter(FuncFilterDelegate, 1);
        Unit.Check(Elrevia.Vcl.BDE.Unit.DbiActivateFilter(CursorHandle, FuncFilterHandle));
      }
    }

    /// <summary>
    /// Turns the descriptor at DescNo into a FieldDef and advances DescNo and FieldID. ADT and
    /// array fields recurse to consume child descriptors. Duplicate names get a numeric suffix: a
    /// second Name becomes Name_1 and a third Name_2.
    /// </summary>
    protected internal void AddFieldDesc(FLDDesc[] FieldDescs, ref int DescNo, ref int FieldID, TBits RequiredFields, TFieldDefs FieldDefs)
    {
      TFieldDef FieldDef;
      TFieldType FieldType;
      ushort FieldSize;
      bool Required;
      int Precision, i;
      string fldname = null;
      FLDDesc FieldDesc = default(FLDDesc);
      FieldDesc.__Initialize__();
      FieldDesc = FieldDescs[DescNo];
      FieldDesc.CloneUnusedArray();
      DescNo = DescNo + 1;
      Unit.NativeToAnsi(Locale, FieldDesc.szName, ref fldname);
      i = 0;
      string fieldName = fldname;
      while (FieldDefs.IndexOf(fieldName) >= 0)
      {
        i = i + 1;
        fieldName = Elrevia.Vcl.SysUtils.Unit.Format("%s_%d", new object[] { fldname, i });
      }
      // Type codes outside the map become ftUnknown.
      if (FieldDesc.iFldType < 25)
        FieldType = Unit.DataTypeMap[(int)FieldDesc.iFldType];
      else
        FieldType = TFieldType.ftUnknown;
      FieldSize = 0;
      Precision = 0;
      // RequiredFields is indexed by field number, and numbers beyond its size count as not
      // required.
      if (RequiredFields.Size > FieldID)
        Required = RequiredFields.get_Bits(FieldID);
      else
        Required = false;
      switch (FieldDesc.iFldType)
      {
        // For these type codes iUnits1 is the size, and a zero size makes the field unknown.
        case 1:
        case 9:
        case 15:
        case 20:
        case 21:
        case 22:
          if (FieldDesc.iUnits1 == 0)
            FieldType = TFieldType.ftUnknown;
          else
            FieldSize = (ushort)FieldDesc.iUnits1;
          break;
        case 5:
        case 12:
          // These codes keep their mapped type only when iLen is 2; any other length gives
          // ftUnknown.
          if (FieldDesc.iLen != 2)
            FieldType = TFieldType.ftUnknown;
          break;
        case 6:
          if (FieldDesc.iSubType == 29)
          {
            FieldType = TFieldType.ftAutoInc;
            // An auto-increment subtype overrides the required bit.
            Required = false;
          }
          break;
        case 7:
          if (FieldDesc.iSubType == 21)
            FieldType = TFieldType.ftCurrency;
          break;
        case 8:
          // Size is the absolute value of iUnits2 and precision is iUnits1.
          FieldSize = (ushort)System.Math.Abs((int)FieldDesc.iUnits2);
          Precision = FieldDesc.iUnits1;
          break;
        case 3:
          FieldSize = (ushort)FieldDesc.iUnits1;
          // Subtypes 22 to 36 index BlobTypeMap from 0; other subtypes keep the mapped type.
          if (FieldDesc.iSubType >= 22 && FieldDesc.iSubType <= 36)
            FieldType = Unit.BlobTypeMap[FieldDesc.iSubType - 22];
          break;
        case 0:
          break;
      }
      FieldDef = FieldDefs.AddFieldDef();
      FieldDef.FieldNo = FieldID;
      FieldID = FieldID + 1;
      FieldDef.Name = fieldName;
      FieldDef.DataType = FieldType;
      FieldDef.Size = (int)FieldSize;
      FieldDef.Precision = Precision;
      // faRequired replaces the attribute set, and the later flags are OR-ed on top of it.
      if (Required)
        FieldDef.Attributes = TFieldAttributes.faRequired;
      if (FieldDesc.efldrRights == FLDRights.fldrREADONLY)
        FieldDef.Attributes = FieldDef.Attributes | TFieldAttributes.faReadonly;
      if (FieldDesc.iSubType == 31)
        FieldDef.Attributes = FieldDef.Attributes | TFieldAttributes.faFixed;
      FieldDef.InternalCalcField = (bool)FieldDesc.bCalcField;
      switch (FieldType)
      {
        case TFieldType.ftADT:
          {
            if (FieldDesc.iSubType == 35)
              FieldDef.Attributes = FieldDef.Attributes | TFieldAttributes.faUnNamed;
            // An ADT descriptor is followed by iUnits1 child descriptors, each consumed by one
            // recursive call and numbered from FieldID.
            for (int Child = 0; Child < FieldDesc.iUnits1; Child++)
              AddFieldDesc(FieldDescs, ref DescNo, ref FieldID, RequiredFields, FieldDef.ChildDefs);
          }
          break;
        case TFieldType.ftArray:
          {
            // Only the first element gets a child definition, named with "[0]" and numbered from a
            // separate counter; FieldID then skips iUnits2 numbers. Example: an array numbered 4
            // with iUnits2 3 gives its element number 5, and the next field starts at 8.
            int ChildID = FieldID;
            FieldDescs[DescNo].szName = string.Concat(FieldDesc.szName, "[0]");
            AddFieldDesc(FieldDescs, ref DescNo, ref ChildID, RequiredFields, FieldDef.ChildDefs);
            FieldID = FieldID + FieldDesc.iUnits2;
          }
          break;
      }
    }

    /// <summary>
    /// Both buffers are TotalBufSize bytes and follow the normal record layout, so ReadCursorLayout
    /// must have run first.
    /// </summary>
    protected internal void AllocCachedUpdateBuffers(bool Allocate)
    {
      if (Allocate)
      {
        DelayedUpdDesc.pNewRecBuf = Unit.BufferList.AllocHGlobal((int)TotalBufSize);
        DelayedUpdDesc.pOldRecBuf = Unit.BufferList.AllocHGlobal((int)TotalBufSize);
        DelayedUpdDesc.iRecBufSize = RecordBufSize;
      }
      else
      {
        if (DelayedUpdDesc.pNewRecBuf != IntPtr.Zero)
          Unit.BufferList.FreeHGlobal(DelayedUpdDesc.pNewRecBuf);
        if (DelayedUpdDesc.pOldRecBuf != IntPtr.Zero)
          Unit.BufferList.FreeHGlobal(DelayedUpdDesc.pOldRecBuf);
      }
    }

    /// <summary>
    /// Allocates one zeroed, natively initialized buffer (key header plus a record) for each slot
    /// from kiLookup to kiSave. If any allocation fails, all slots are released and the exception
    /// rethrown.
    /// </summary>
    protected internal void AllocKeyBuffers()
    {
      try
      {
        TKeyIndex iKey = TKeyIndex.kiLookup;
        do
        {
          KeyBuffers[(int)iKey] = InitKeyBuffer(Unit.BufferList.AllocHGlobal(Marshal.SizeOf(typeof(TKeyBuffer)) + RecordBufSize));
          iKey = (TKeyIndex)((byte)iKey + 1);
        } while (iKey <= TKeyIndex.kiSave);
      }
      catch (Exception)
      {
        FreeKeyBuffers();
        throw;
      }
    }

    /// <summary>
    /// Blob slots are zeroed so that FreeBlobBuffers finds nothing to free in a new buffer.
    /// </summary>
    protected internal override IntPtr AllocRecordBuffer()
    {
      IntPtr Result = Unit.BufferList.AllocHGlobal((int)TotalBufSize);
      ClearBlobPointers(Result);
      return Result;
    }

    protected internal void CheckCachedUpdateMode()
    {
      if (!CachedUpdates)
        Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Vcl.BDEConst.Unit.SNoCachedUpdates, this);
    }

    protected internal void CheckSetKeyMode()
    {
      if (State != TDataSetState.dsSetKey)
        Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Vcl.DBConsts.Unit.SNotEditing, this);
    }

    /// <summary>
    /// Zeroes the calculated-field area that follows the record data.
    /// </summary>
    protected internal override void ClearCalcFields(IntPtr Buffer)
    {
      for (int i = 0; i < CalcFieldsSize; i++)
        Marshal.WriteByte(Buffer, i + RecordSize, (byte)0);
    }

    /// <summary>
    /// After the base close, the locale goes back to the session's, the native cursor is destroyed
    /// and the master link is cleared.
    /// </summary>
    protected internal override void CloseCursor()
    {
      base.CloseCursor();
      SetLocale(Unit.GetSession().Locale);
      if (CursorHandle != IntPtr.Zero)
      {
        DestroyHandle();
        CursorHandle = IntPtr.Zero;
      }
      MasterDataSet = null;
    }

    protected internal override void CloseBlob(TField Field)
    {
      Elrevia.Vcl.BDE.Unit.DbiFreeBlob(Handle, ActiveBuffer(), (ushort)Field.FieldNo);
    }

    /// <summary>
    /// Compiles Expr into native filter data and registers a filter with the given priority. The
    /// parser is freed in all cases and a native failure raises. The filter is not activated here.
    /// </summary>
    protected internal IntPtr CreateExprFilter(string Expr, TFilterOptions Options, int Priority)
    {
      IntPtr Result;
      TExprParser Parser = new TExprParser(this, Expr, Options, default(TParserOptions), "", (TBits)null, Unit.FldTypeMap);
      try
      {
        Unit.Check(Elrevia.Vcl.BDE.Unit.DbiAddFilter(CursorHandle, 0, (ushort)Priority, (LongBool)0, Parser.FilterData, (pfGENFilter)null, out Result));
      }
      finally
      {
        Parser.Free();
      }
      return Result;
    }

    protected internal IntPtr CreateFuncFilter(pfGENFilter FilterFunc, int Priority)
    {
      IntPtr Result;
      Unit.Check(Elrevia.Vcl.BDE.Unit.DbiAddFilter(CursorHandle, 0, (ushort)Priority, (LongBool)0, (byte[])null, FilterFunc, out Result));
      return Result;
    }

    protected internal virtual IntPtr CreateHandle()
    {
      return IntPtr.Zero;
    }

    /// <summary>
    /// Builds an equality filter for LocateRecord. A single field compares against Values itself.
    /// Several fields each take element i of the variant array and are joined left-deep with AND. A
    /// partial key marks only the last compare node as partial.
    /// </summary>
    protected internal IntPtr CreateLookupFilter(TList Fields, [Elrevia.Vcl.Variants.Variant] object Values, TLocateOptions Options, int Priority)
    {
      TFilterOptions FilterOptions;
      TFilterExpr Expr;
      TExprNode CNode = null;
      TExprNode Node = null;
      IntPtr Result;
      if ((Options & TLocateOptions.loCaseInsensitive) != 0)
        FilterOptions = TFilterOptions.foCaseInsensitive | TFilterOptions.foNoPartialCompare;
      else
        FilterOptions = TFilterOptions.foNoPartialCompare;
      Expr = new TFilterExpr(this, FilterOptions, default(TParserOptions), "", (TBits)null, Unit.FldTypeMap);
      try
      {
        if (Fields.Count == 1)
        {
          CNode = Expr.NewCompareNode(Fields.get_Items(0) as TField, TCANOperator.coEQ, Values);
          Node = CNode;
        }
        else
        {
          for (int i = 0; i < Fields.Count; i++)
          {
            CNode = Expr.NewCompareNode(Fields.get_Items(i) as TField, TCANOperator.coEQ, Elrevia.Vcl.Variants.VariantHelper.get_Items(Values, new int[] { i }));
            if (i == 0)
              Node = CNode;
            else
              Node = Expr.NewNode(TExprNodeKind.enOperator, TCANOperator.coAND, Elrevia.Vcl.Variants.Unit.Unassigned(), Node, CNode);
          }
        }
        if ((Options & TLocateOptions.loPartialKey) != 0)
          CNode.FPartial = true;
        Unit.Check(Elrevia.Vcl.BDE.Unit.DbiAddFilter(CursorHandle, 0, (ushort)Priority, (LongBool)0, Expr.GetFilterData(Node), (pfGENFilter)null, out Result));
      }
      finally
      {
        Expr.Free();
      }
      return Result;
    }

    /// <summary>
    /// A parent-scroll notification repositions this dataset before the base handling runs.
    /// </summary>
    protected internal override void DataEvent(TDataEvent Event, object Info)
    {
      if (Event == TDataEvent.deParentScroll)
        SyncMasterPosition(this);
      base.DataEvent(Event, Info);
    }

    /// <summary>
    /// Deactivates without dropping, so ActivateFilters can turn the same handles on again.
    /// </summary>
    protected internal void DeactivateFilters()
    {
      if (FuncFilterHandle != IntPtr.Zero)
        Unit.Check(Elrevia.Vcl.BDE.Unit.DbiDeactivateFilter(CursorHandle, FuncFilterHandle));
      if (ExprFilterHandle != IntPtr.Zero)
        Unit.Check(Elrevia.Vcl.BDE.Unit.DbiDeactivateFilter(CursorHandle, ExprFilterHandle));
    }

    /// <summary>
    /// The record lock is released before the cursor is closed; the close takes the handle by
    /// reference.
    /// </summary>
    protected internal virtual void DestroyHandle()
    {
      Elrevia.Vcl.BDE.Unit.DbiRelRecordLock(CursorHandle, (LongBool)0);
      Elrevia.Vcl.BDE.Unit.DbiCloseCursor(ref CursorHandle);
    }

    protected internal virtual void DestroyLookupCursor()
    {
    }

    /// <summary>
    /// When Filtered is off, the filters are turned on for this one step, so the search still
    /// honours them, and turned off again in finally. Restart first moves to the start or the end.
    /// A hit centres the record and sets Found, and AfterScroll fires only then.
    /// </summary>
    protected internal override bool FindRecord(bool Restart, bool GoForward)
    {
      CheckBrowseMode();
      DoBeforeScroll();
      SetFound(false);
      UpdateCursorPos();
      CursorPosChanged();
      if (!Filtered)
        ActivateFilters();
      ushort R;
      try
      {
        if (GoForward)
        {
          if (Restart)
            Unit.Check(Elrevia.Vcl.BDE.Unit.DbiSetToBegin(CursorHandle));
          R = Elrevia.Vcl.BDE.Unit.DbiGetNextRecord(CursorHandle, DBILockType.dbiNOLOCK, IntPtr.Zero, IntPtr.Zero);
        }
        else
        {
          if (Restart)
            Unit.Check(Elrevia.Vcl.BDE.Unit.DbiSetToEnd(CursorHandle));
          R = Elrevia.Vcl.BDE.Unit.DbiGetPriorRecord(CursorHandle, DBILockType.dbiNOLOCK, IntPtr.Zero, IntPtr.Zero);
        }
      }
      finally
      {
        if (!Filtered)
          DeactivateFilters();
      }
      if (R == 0)
      {
        Resync(TResyncMode.rmExact | TResyncMode.rmCenter);
        SetFound(true);
      }
      bool Result = Found;
      if (Result)
        DoAfterScroll();
      return Result;
    }

    /// <summary>
    /// True when cached updates are on and an update-record handler or an update object can apply
    /// the changes.
    /// </summary>
    protected internal bool ForceUpdateCallback()
    {
      return CachedUpdatesEnabled && (UpdateRecordHandler != null || UpdateObjectField != null);
    }

    protected internal void FreeKeyBuffers()
    {
      TKeyIndex iKey = TKeyIndex.kiLookup;
      do
      {
        Unit.BufferList.FreeHGlobal(KeyBuffers[(int)iKey]);
        iKey = (TKeyIndex)((byte)iKey + 1);
      } while (iKey <= TKeyIndex.kiSave);
    }

    protected internal override void FreeRecordBuffer(ref IntPtr Buffer)
    {
      FreeBlobBuffers(Buffer);
      Unit.BufferList.FreeHGlobal(Buffer);
    }

    protected internal override void GetBookmarkData(IntPtr Buffer, ref IntPtr Data)
    {
      Elrevia.Vcl.DBCommon.Unit.CopyBuffer((IntPtr)(Buffer.ToInt64() + BookmarkOffset), Data, (uint)BookmarkSize);
    }

    protected internal override TBookmarkFlag GetBookmarkFlag(nint Buffer)
    {
      // The bookmark flag is the byte at RecInfoOffset + 5.
      return (TBookmarkFlag)Marshal.ReadByte(Buffer, RecInfoOffset + 5);
    }

    protected internal override bool GetCanModify()
    {
      return ReadOnlyCursor || ForceUpdateCallback();
    }

    /// <summary>
    /// Physical fields get their full name from the cursor through a 1025-byte native buffer, freed
    /// in finally, converted with the dataset locale. Other fields use the base name.
    /// </summary>
    protected internal override string GetFieldFullName(TField Field)
    {
      string Result = null;
      if (Field.FieldNo > 0)
      {
        ushort Len;
        ObjAttrDesc attr;
        attr.iFldNum = (ushort)Field.FieldNo;
        attr.pszAttributeName = Marshal.AllocHGlobal(1025);
        try
        {
          Unit.Check(Elrevia.Vcl.BDE.Unit.DbiGetProp(Handle, (int)Elrevia.Vcl.BDE.Unit.curFIELDFULLNAME, out attr, (ushort)1025, out Len));
          string S = Marshal.PtrToStringAnsi(attr.pszAttributeName);
          Unit.NativeToAnsi(Locale, S, ref Result);
        }
        finally
        {
          Marshal.FreeHGlobal(attr.pszAttributeName);
        }
      }
      else
        Result = base.GetFieldFullName(Field);
      return Result;
    }

    protected internal IntPtr GetHandle()
    {
      return CursorHandle;
    }

    /// <summary>
    /// Raises for an index outside the key fields. A key field with no TField raises using the
    /// field definition's name, found at FieldNo - 1.
    /// </summary>
    protected internal TField GetIndexField(int Index)
    {
      if (Index < 0 || Index >= IndexFieldCount2)
        Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Vcl.DBConsts.Unit.SFieldIndexError, this);
      int FieldNo = KeyFieldNos[Index];
      TField Result = FieldByNumber(FieldNo);
      if (Result == null)
      {
        Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(Elrevia.Vcl.DBConsts.Unit.SIndexFieldMissing, new object[] { FieldDefs.get_Items(FieldNo - 1).Name }, this);
      }
      return Result;
    }

    protected internal int GetIndexFieldCount()
    {
      return IndexFieldCount2;
    }

    /// <summary>
    /// When a key is being edited on an expression index with no field list, every field counts as
    /// an index field. Otherwise the field's number must be among the first IndexFieldCount2 key
    /// field numbers.
    /// </summary>
    protected internal override bool GetIsIndexField(TField Field)
    {
      bool Result;
      if (State == TDataSetState.dsSetKey && IndexFieldCount2 == 0 && ExpIndexActive)
        Result = true;
      else
      {
        Result = false;
        if (Field.FieldNo > 0)
        {
          for (int j = 0; j < IndexFieldCount2; j++)
          {
            if (KeyFieldNos[j] == Field.FieldNo)
            {
              Result = true;
              break;
            }
          }
        }
      }
      return Result;
    }

    protected internal IntPtr GetKeyBuffer(TKeyIndex KeyIndex)
    {
      return KeyBuffers[(int)KeyIndex];
    }

    /// <summary>
    /// Key buffer header: byte 0 is the modified flag, byte 1 the exclusive flag, and the int at
    /// offset 2 the number of key fields.
    /// </summary>
    protected internal bool GetKeyExclusive()
    {
      CheckSetKeyMode();
      return Marshal.ReadByte(CurrentKeyBuffer, 1) != 0;
    }

    protected internal int GetKeyFieldCount()
    {
      CheckSetKeyMode();
      return Marshal.ReadInt32(CurrentKeyBuffer, 2);
    }

    protected internal virtual IntPtr GetLookupCursor(string KeyFields, bool CaseInsensitive)
    {
      return IntPtr.Zero;
    }

    /// <summary>
    /// Moves the native cursor as GetMode says and reads into Buffer. A success fills the
    /// record-info block: the physical number for rnDbase, the sequence number for rnParadox, else
    /// -1. It then writes the status byte, clears the flag byte, frees cached blobs, computes
    /// calculated fields and stores the bookmark. Codes 8705 and 8706 map to BOF and EOF, and other
    /// codes raise only when DoCheck is set.
    /// </summary>
    protected internal override TGetResult GetRecord(IntPtr Buffer, TGetMode GetMode, bool DoCheck)
    {
      ushort R;
      switch (GetMode)
      {
        case TGetMode.gmCurrent:
          R = Elrevia.Vcl.BDE.Unit.DbiGetRecord(CursorHandle, DBILockType.dbiNOLOCK, Buffer, out RecordProps);
          break;
        case TGetMode.gmNext:
          R = Elrevia.Vcl.BDE.Unit.DbiGetNextRecord(CursorHandle, DBILockType.dbiNOLOCK, Buffer, out RecordProps);
          break;
        case TGetMode.gmPrior:
          R = Elrevia.Vcl.BDE.Unit.DbiGetPriorRecord(CursorHandle, DBILockType.dbiNOLOCK, Buffer, out RecordProps);
          break;
        default:
          R = 0;
          break;
      }
      TGetResult Result;
      switch (R)
      {
        case 0:
          int v;
          if (RecNoStatus == TRecNoStatus.rnDbase)
            v = RecordProps.iPhyRecNum;
          else if (RecNoStatus == TRecNoStatus.rnParadox)
            v = RecordProps.iSeqNum;
          else
            v = -1;
          Marshal.WriteInt32(Buffer, (int)RecInfoOffset, v);
          Marshal.WriteByte(Buffer, RecInfoOffset + 4, (byte)RecordProps.iRecStatus);
          Marshal.WriteByte(Buffer, RecInfoOffset + 5, (byte)0);
          FreeBlobBuffers(Buffer);
          GetCalcFields(Buffer);
          Unit.Check(Elrevia.Vcl.BDE.Unit.DbiGetBookMark(CursorHandle, (IntPtr)(Buffer.ToInt64() + BookmarkOffset)));
          Result = TGetResult.grOK;
          break;
        case 8705:
          Result = TGetResult.grBOF;
          break;
        case 8706:
          Result = TGetResult.grEOF;
          break;
        default:
          Result = TGetResult.grError;
          if (DoCheck)
            Unit.Check(R);
          break;
      }
      return Result;
    }

    /// <summary>
    /// Tries the exact count, then the approximate one, and returns -1 when both fail.
    /// </summary>
    protected internal override int GetRecordCount()
    {
      CheckActive();
      int Result = 0;
      if (Elrevia.Vcl.BDE.Unit.DbiGetExactRecordCount(CursorHandle, ref Result) != 0 && Elrevia.Vcl.BDE.Unit.DbiGetRecordCount(CursorHandle, ref Result) != 0)
        Result = -1;
      return Result;
    }

    /// <summary>
    /// Reads the record number that GetRecord stored in the active or calc buffer; InitRecord gives
    /// inserted records -1.
    /// </summary>
    protected internal override int GetRecNo()
    {
      IntPtr Buffer;
      CheckActive();
      if (State == TDataSetState.dsCalcFields)
        Buffer = CalcBuffer;
      else
        Buffer = ActiveBuffer();
      return Marshal.ReadInt32(Buffer, (int)RecInfoOffset);
    }

    protected internal override ushort GetRecordSize()
    {
      return RecordBufSize;
    }

    /// <summary>
    /// Reading a field's value for another state requires cached updates.
    /// </summary>
    [return: Elrevia.Vcl.Variants.Variant]
    protected internal override object GetStateFieldValue(TDataSetState State, TField Field)
    {
      CheckCachedUpdateMode();
      return base.GetStateFieldValue(State, Field);
    }

    /// <summary>
    /// Fills ObjectType for object fields from the cursor and recurses into ADT and array children.
    /// For a sparse array of ADTs, the element's own fields are walked.
    /// </summary>
    protected internal void GetObjectTypeNames(TFields Fields)
    {
      ushort ObjDescLen;
      ObjTypeDesc objDesc = default(ObjTypeDesc);
      for (int i = 0; i < Fields.Count; i++)
      {
        if (Fields.get_Fields(i) is TObjectField)
        {
          TObjectField DSField = Fields.get_Fields(i) as TObjectField;
          objDesc.iFldNum = (ushort)DSField.FieldNo;
          if (Elrevia.Vcl.BDE.Unit.DbiGetProp(Handle, (int)Elrevia.Vcl.BDE.Unit.curFIELDTYPENAME, out objDesc, (ushort)Marshal.SizeOf(objDesc.GetType()), out ObjDescLen) == 0 && ObjDescLen > 0)
            DSField.ObjectType = objDesc.szTypeName;
          if (DSField.DataType == TFieldType.ftADT || DSField.DataType == TFieldType.ftArray)
          {
            if (DSField.DataType == TFieldType.ftArray && SparseArrays && DSField.Fields.get_Fields(0).DataType == TFieldType.ftADT)
              GetObjectTypeNames((DSField.Fields.get_Fields(0) as TObjectField).Fields);
            else
              GetObjectTypeNames(DSField.Fields);
          }
        }
      }
    }

    /// <summary>
    /// Updates count as pending when a cursor integer property is greater than zero.
    /// </summary>
    protected internal bool GetUpdatesPending()
    {
      return Unit.GetIntProp(CursorHandle, 84213765) > 0;
    }

    protected internal TUpdateRecordTypes GetUpdateRecordSet()
    {
      if (Active)
      {
        CheckCachedUpdateMode();
        return (TUpdateRecordTypes)(byte)Unit.GetIntProp(CursorHandle, 84213763);
      }
      else
        return default(TUpdateRecordTypes);
    }

    /// <summary>
    /// Zeroes the header and the record area, then has the cursor initialize the record part that
    /// follows the TKeyBuffer header. Returns the same pointer.
    /// </summary>
    protected internal IntPtr InitKeyBuffer(IntPtr Buffer)
    {
      Elrevia.Vcl.DBCommon.Unit.InitializeBuffer(Buffer, Marshal.SizeOf(typeof(TKeyBuffer)) + RecordBufSize, (byte)0);
      Elrevia.Vcl.BDE.Unit.DbiInitRecord(CursorHandle, (IntPtr)(Buffer.ToInt64() + Marshal.SizeOf(typeof(TKeyBuffer))));
      return Buffer;
    }

    /// <summary>
    /// A new record gets record number -1, status usInserted and flag bfInserted, and its cached
    /// blobs are released.
    /// </summary>
    protected internal override void InitRecord(IntPtr Buffer)
    {
      base.InitRecord(Buffer);
      FreeBlobBuffers(Buffer);
      Marshal.WriteInt32(Buffer, (int)RecInfoOffset, -1);
      Marshal.WriteByte(Buffer, RecInfoOffset + 4, (byte)TUpdateStatus.usInserted);
      Marshal.WriteByte(Buffer, RecInfoOffset + 5, (byte)TBookmarkFlag.bfInserted);
    }

    protected internal override void InternalAddRecord(IntPtr Buffer, bool Append)
    {
      if (Append)
        Unit.Check(Elrevia.Vcl.BDE.Unit.DbiAppendRecord(CursorHandle, Buffer));
      else
        Unit.Check(Elrevia.Vcl.BDE.Unit.DbiInsertRecord(CursorHandle, DBILockType.dbiNOLOCK, Buffer));
    }

    /// <summary>
    /// Only an edit holds the write lock taken in InternalEdit, so only then is it released.
    /// </summary>
    protected internal override void InternalCancel()
    {
      if (State == TDataSetState.dsEdit)
        Elrevia.Vcl.BDE.Unit.DbiRelRecordLock(CursorHandle, (LongBool)0);
    }

    /// <summary>
    /// Filter handles are cleared without any native calls.
    /// </summary>
    protected internal override void InternalClose()
    {
      FuncFilterHandle = IntPtr.Zero;
      ExprFilterHandle = IntPtr.Zero;
      FreeKeyBuffers();
      // Teardown runs in the reverse of InternalOpen's order. The callback and the delayed-update
      // buffers go first, then the constraint layer, then delayed updates; each of the last two
      // can replace CursorHandle.
      if (CachedUpdates)
      {
        SetupCallBack(false);
        AllocCachedUpdateBuffers(false);
        if (ConstraintLayerActive)
          Elrevia.Vcl.BDE.Unit.DbiEndConstraintLayer(ref CursorHandle);
        if (CursorHandle != IntPtr.Zero)
          Elrevia.Vcl.BDE.Unit.DbiEndDelayedUpdates(ref CursorHandle);
      }
      BindFields(false);
      if (DefaultFields)
        DestroyFields();
      // Index information is reset, so a reopen starts from GetIndexInfo.
      IndexFieldCount2 = 0;
      KeyLength = 0;
      ExpIndexActive = false;
      IndexCaseInsensitive = false;
      ReadOnlyCursor = false;
    }

    /// <summary>
    /// Errors in category 34 are ignored; all others raise.
    /// </summary>
    protected internal override void InternalDelete()
    {
      ushort Error = Elrevia.Vcl.BDE.Unit.DbiDeleteRecord(CursorHandle, null);
      if (Error != 0 && Elrevia.Vcl.BDE.Unit.ErrCat(Error) != 34)
        Unit.Check(Error);
    }

    /// <summary>
    /// The record is reread with a write lock into the active buffer. Cached blobs are dropped so
    /// blob reads come from the newly read record.
    /// </summary>
    protected internal override void InternalEdit()
    {
      Unit.Check(Elrevia.Vcl.BDE.Unit.DbiGetRecord(CursorHandle, DBILockType.dbiWRITELOCK, ActiveBuffer(), IntPtr.Zero));
      FreeBlobBuffers(ActiveBuffer());
    }

    protected internal override void InternalFirst()
    {
      Unit.Check(Elrevia.Vcl.BDE.Unit.DbiSetToBegin(CursorHandle));
    }

    protected internal override void InternalGotoBookmark(nint Bookmark)
    {
      Unit.Check(Elrevia.Vcl.BDE.Unit.DbiSetToBookMark(CursorHandle, Bookmark));
    }

    protected internal override void InternalHandleException()
    {
      Unit.HandleException(this);
    }

    /// <summary>
    /// Builds FieldDefs from the cursor's field descriptors. When hidden fields are wanted, a
    /// cursor property exposes them and HFldCount counts the extra ones. A field is required only
    /// if a validity check marks it required and gives it no default. The bit array has one more
    /// entry than the field count, so the largest field number fits.
    /// </summary>
    protected internal override void InternalInitFieldDefs()
    {
      TBits RequiredFields;
      int FieldCount;
      int Len, FieldID, DescNo;
      FLDDesc[] FieldDescs;
      IntPtr FieldBuf;
      VCHKDesc varchk = default(VCHKDesc);
      varchk.__Initialize__();
      CURProps cProps = default(CURProps);
      cProps.__Initialize__();
      Elrevia.Vcl.BDE.Unit.DbiGetCursorProps(CursorHandle, out cProps);
      FieldCount = cProps.iFields;
      int TempCount;
      int HFldCount = 0;
      if (FieldDefs.HiddenFields && Unit.SetBoolProp(Handle, 67436548, unchecked((LongBool)(-1))))
      {
        Elrevia.Vcl.BDE.Unit.DbiGetCursorProps(CursorHandle, out cProps);
        HFldCount = cProps.iFields - FieldCount;
        FieldCount = cProps.iFields;
      }
      RequiredFields = new TBits();
      try
      {
        TempCount = Unit.GetIntProp(Handle, 327695);
        if (TempCount > 0)
          RequiredFields.Size = TempCount + 1;
        else
          RequiredFields.Size = FieldCount + 1;
        for (int i = 1; i <= cProps.iValChecks; i++)
        {
          Elrevia.Vcl.BDE.Unit.DbiGetVchkDesc(CursorHandle, (ushort)i, out varchk);
          if (varchk.bRequired != (WordBool)0 && varchk.bHasDefVal == (WordBool)0)
            RequiredFields.set_Bits((int)varchk.iFldNum, true);
        }
        FieldDescs = new FLDDesc[FieldCount];
        for (int i = 0; i < FieldCount; i++)
          FieldDescs[i].__Initialize__();
        Len = Marshal.SizeOf(typeof(FLDDesc));
        FieldBuf = Marshal.AllocHGlobal(FieldCount * Len);
        try
        {
          Elrevia.Vcl.BDE.Unit.DbiGetFieldDescs(CursorHandle, FieldBuf);
          // The native descriptors are copied into the managed array, and the native buffer is
          // freed even if reading fails.
          FieldDescs = Elrevia.Vcl.WinUtils.Unit.NativeBufToArray(FieldBuf, FieldDescs) as FLDDesc[];
        }
        finally
        {
          Marshal.FreeHGlobal(FieldBuf);
        }
        // Descriptors are consumed from position FieldNoOfs - 1. AddFieldDesc advances DescNo by
        // one plus any child descriptors it takes.
        FieldID = FieldNoOfs;
        DescNo = FieldID - 1;
        FieldDefs.Clear();
        if (DescNo < FieldCount)
        {
          do
          {
            AddFieldDesc(FieldDescs, ref DescNo, ref FieldID, RequiredFields, FieldDefs);
          } while (DescNo < FieldCount);
        }
        if (FieldDefs.HiddenFields)
        {
          Unit.SetBoolProp(Handle, 67436548, (LongBool)0);
          if (HFldCount > 0)
          {
            // Hidden fields are the last HFldCount definitions and are flagged faHiddenCol. The
            // cursor property has already been switched off again.
            for (int i = FieldCount - HFldCount; i < FieldCount; i++)
              FieldDefs.get_Items(i).Attributes = FieldDefs.get_Items(i).Attributes | TFieldAttributes.faHiddenCol;
          }
        }
      }
      finally
      {
        RequiredFields.Free();
      }
    }

    protected internal override void InternalInitRecord(IntPtr Buffer)
    {
      Elrevia.Vcl.BDE.Unit.DbiInitRecord(CursorHandle, Buffer);
    }

    protected internal override void InternalInsert()
    {
      Unit.SetBoolProp(Handle, 327700, unchecked((LongBool)(-1)));
      CursorPosChanged();
    }

    protected internal override void InternalLast()
    {
      Unit.Check(Elrevia.Vcl.BDE.Unit.DbiSetToEnd(CursorHandle));
    }

    /// <summary>
    /// The order matters. Delayed updates and the constraint layer wrap the cursor first and may
    /// replace CursorHandle. Record sizes must be known before field definitions, the layout, the
    /// cached-update buffers and the key buffers. Filters are created last and activated only when
    /// Filtered is set.
    /// </summary>
    protected internal override void InternalOpen()
    {
      CURProps CursorProps = default(CURProps);
      CursorProps.__Initialize__();
      if (CachedUpdates)
        Unit.Check(Elrevia.Vcl.BDE.Unit.DbiBeginDelayedUpdates(ref CursorHandle));
      Elrevia.Vcl.BDE.Unit.DbiGetCursorProps(CursorHandle, out CursorProps);
      RecordBufSize = CursorProps.iRecBufSize;
      BookmarkSize = (int)CursorProps.iBookMarkSize;
      ReadOnlyCursor = CursorProps.eOpenMode == DBIOpenMode.dbiREADWRITE && CursorProps.bTempTable == (WordBool)0;
      ConstraintLayerActive = HasFieldConstraints() && CanModify;
      // The delegate is kept in a field so it stays reachable while the native layer holds it.
      ConstraintCallback = new pfDataSourcesCallback(ConstraintCallBack);
      if (ConstraintLayerActive)
        Unit.Check(Elrevia.Vcl.BDE.Unit.DbiBeginConstraintLayer(IntPtr.Zero, ref CursorHandle, ConstraintCallback, 0));
      RecNoStatus = (TRecNoStatus)(byte)CursorProps.iSeqNums;
      FieldDefs.Updated = false;
      FieldDefs.Update();
      GetIndexInfo();
      if (DefaultFields)
        CreateFields();
      BindFields(true);
      if (ObjectView)
        GetObjectTypeNames(Fields);
      // The argument is false because RecordBufSize and BookmarkSize were loaded above, so only
      // the offsets are recomputed.
      ReadCursorLayout(false);
      if (CachedUpdates)
      {
        AllocCachedUpdateBuffers(true);
        SetupCallBack(UpdateCallbackRequired());
      }
      AllocKeyBuffers();
      Elrevia.Vcl.BDE.Unit.DbiSetToBegin(CursorHandle);
      PrepareCursor();
      if (CompareStr(Filter, "") != 0)
        ExprFilterHandle = CreateExprFilter(Filter, FilterOptions, 0);
      if (base.get_OnFilterRecord() != null)
      {
        FuncFilterDelegate = new pfGENFilter(ApplyFilterRecord);
        FuncFilterHandle = CreateFuncFilter(FuncFilterDelegate, 1);
      }
      if (Filtered)
        ActivateFilters();
    }

    /// <summary>
    /// An edit modifies the locked record; any other state inserts ActiveBuffer.
    /// </summary>
    protected internal override void InternalPost()
    {
      base.InternalPost();
      if (State == TDataSetState.dsEdit)
        Unit.Check(Elrevia.Vcl.BDE.Unit.DbiModifyRecord(CursorHandle, ActiveBuffer(), unchecked((LongBool)(-1))));
      else
        Unit.Check(Elrevia.Vcl.BDE.Unit.DbiInsertRecord(CursorHandle, DBILockType.dbiNOLOCK, ActiveBuffer()));
    }

    /// <summary>
    /// When the dataset belongs to a reference field, only the active record is reread; otherwise
    /// the whole cursor is.
    /// </summary>
    protected internal override void InternalRefresh()
    {
      if (DataSetField != null && DataSetField.DataType == TFieldType.ftReference)
        Unit.Check(Elrevia.Vcl.BDE.Unit.DbiForceRecordReread(CursorHandle, ActiveBuffer()));
      else
        Unit.Check(Elrevia.Vcl.BDE.Unit.DbiForceReread(CursorHandle));
    }

    /// <summary>
    /// Positions the cursor with the bookmark stored at BookmarkOffset inside the buffer.
    /// </summary>
    protected internal override void InternalSetToRecord(IntPtr Buffer)
    {
      InternalGotoBookmark((IntPtr)(Buffer.ToInt64() + BookmarkOffset));
    }

    protected internal override bool IsCursorOpen()
    {
      return !(Handle == IntPtr.Zero);
    }

    /// <summary>
    /// Finds the first record matching KeyValues, reads it into TempBuffer and returns whether one
    /// was found. An index lookup is used when cached updates are off and either the fields match
    /// the active index or GetLookupCursor supplies a cursor. Otherwise a temporary filter scans
    /// from the start of the main cursor.
    /// </summary>
    protected internal bool LocateRecord(string KeyFields, [Elrevia.Vcl.Variants.Variant] object KeyValues, TLocateOptions Options, bool SyncCursor)
    {
      TObjectList Fields;
      IntPtr Filter;
      ushort R;
      int n, KeyLen;
      CheckBrowseMode();
      CursorPosChanged();
      IntPtr Buffer = TempBuffer();
      Fields = new TObjectList(false);
      try
      {
        GetFieldList(Fields, KeyFields);
        IntPtr L;
        bool CaseInsensitive = (Options & TLocateOptions.loCaseInsensitive) != 0;
        if (CachedUpdates)
          L = IntPtr.Zero;
        else if (MapsToIndex(Fields, CaseInsensitive))
          L = CursorHandle;
        else
          L = GetLookupCursor(KeyFields, CaseInsensitive);
        if (L != IntPtr.Zero)
        {
          // In dsFilter state field writes go to FilterBuffer, so assigning the key values builds
          // a search record in Buffer.
          SetTempState(TDataSetState.dsFilter);
          FilterBuffer = Buffer;
          try
          {
            Elrevia.Vcl.BDE.Unit.DbiInitRecord(L, Buffer);
            n = Fields.Count;
            if (n == 1)
            {
              if (Elrevia.Vcl.Variants.Unit.VarIsArray(KeyValues))
                (Fields.First() as TField).Value = Elrevia.Vcl.Variants.VariantHelper.get_Items(KeyValues, new int[] { 0 });
              else
                (Fields.First() as TField).Value = KeyValues;
            }
            else
            {
              for (int j = 0; j < n; j++)
                (Fields.get_Items(j) as TField).Value = Elrevia.Vcl.Variants.VariantHelper.get_Items(KeyValues, new int[] { j });
            }
            KeyLen = 0;
            // A partial key on a string last field searches n - 1 whole fields plus a prefix of
            // the last one. Example: keys ("A1", "xy") with loPartialKey give n = 1 and KeyLen =
            // 2.
            if ((Options & TLocateOptions.loPartialKey) != 0 && (Fields.Last() as TField).DataType == TFieldType.ftString)
            {
              n = n - 1;
              string LastValue = (Fields.Last() as TField).AsString;
              KeyLen = LastValue != null ? LastValue.Length : 0;
            }
            R = Elrevia.Vcl.BDE.Unit.DbiGetRecordForKey(L, (LongBool)0, (ushort)n, (ushort)KeyLen, Buffer, Buffer);
          }
          finally
          {
            RestoreState(TDataSetState.dsBrowse);
          }
          // The main cursor is moved to the found record only when the search used a separate
          // lookup cursor and SyncCursor asks for it.
          if (R == 0 & SyncCursor && L != CursorHandle)
            R = Elrevia.Vcl.BDE.Unit.DbiSetToCursor(CursorHandle, L);
        }
        else
        {
          Unit.Check(Elrevia.Vcl.BDE.Unit.DbiSetToBegin(CursorHandle));
          // Priority 2 keeps it apart from the expression and function filters at 0 and 1. It is
          // dropped right after the first matching record is read.
          Filter = CreateLookupFilter(Fields, KeyValues, Options, 2);
          Elrevia.Vcl.BDE.Unit.DbiActivateFilter(CursorHandle, Filter);
          R = Elrevia.Vcl.BDE.Unit.DbiGetNextRecord(CursorHandle, DBILockType.dbiNOLOCK, Buffer, IntPtr.Zero);
          Elrevia.Vcl.BDE.Unit.DbiDropFilter(CursorHandle, Filter);
        }
      }
      finally
      {
        Fields.Free();
      }
      return R == 0;
    }

    /// <summary>
    /// True when the fields are the leading key fields of the active index, in order. A string
    /// field blocks the match when the requested case sensitivity differs from the index's.
    /// Example: with key fields 3 and 5, fields (3) or (3, 5) match, while (5) or (3, 5, 7) do not.
    /// </summary>
    protected internal bool MapsToIndex(TList Fields, bool CaseInsensitive)
    {
      bool Result = false;
      bool Found = false;
      for (int i = 0; i < Fields.Count; i++)
      {
        TFieldType DataType = (Fields.get_Items(i) as TField).DataType;
        Found = DataType == TFieldType.ftString || DataType == TFieldType.ftFixedChar || DataType == TFieldType.ftWideString;
        if (Found)
          break;
      }
      if (!(CaseInsensitive != IndexCaseInsensitive && Found) && Fields.Count <= IndexFieldCount2)
      {
        for (int i = 0; i < Fields.Count; i++)
        {
          if ((Fields.get_Items(i) as TField).FieldNo != KeyFieldNos[i])
            return false;
        }
        Result = true;
      }
      return Result;
    }

    /// <summary>
    /// A missing handle is created through CreateHandle. If that still gives none, the cursor timer
    /// is stopped and ENoResultSet is raised. The cursor's own locale replaces the session locale
    /// when the cursor reports one.
    /// </summary>
    protected internal override void OpenCursor(bool InfoQuery)
    {
      if (CursorHandle == IntPtr.Zero)
        CursorHandle = CreateHandle();
      if (CursorHandle == IntPtr.Zero)
      {
        Unit.KillCursorTimer(true);
        throw new ENoResultSet(Elrevia.Vcl.BDEConst.Unit.SHandleError);
      }
      IntPtr DBILocale;
      if (Elrevia.Vcl.BDE.Unit.DbiGetLdObj(CursorHandle, out DBILocale) == 0)
        SetLocale(DBILocale);
      base.OpenCursor(InfoQuery);
    }

    /// <summary>
    /// Committing writes Modified into byte 0 of the key buffer. Cancelling copies back the save
    /// slot that SetKeyBuffer filled. Either way the dataset returns to browse.
    /// </summary>
    protected internal void PostKeyBuffer(bool Commit)
    {
      DataEvent(TDataEvent.deCheckBrowseMode, null);
      if (Commit)
        Marshal.WriteByte(CurrentKeyBuffer, (byte)(Modified ? 1 : 0));
      else
        Elrevia.Vcl.DBCommon.Unit.CopyBuffer(KeyBuffers[5], CurrentKeyBuffer, (uint)(Marshal.SizeOf(typeof(TKeyBuffer)) + RecordBufSize));
      SetState(TDataSetState.dsBrowse);
      DataEvent(TDataEvent.deDataSetChange, 0);
    }

    protected internal virtual void PrepareCursor()
    {
    }

    /// <summary>
    /// Requires cached updates and syncs the native cursor to the active record before running the
    /// command. The native code is returned unchecked.
    /// </summary>
    protected internal ushort ProcessUpdates(DBIDelayedUpdCmd UpdCmd)
    {
      CheckCachedUpdateMode();
      UpdateCursorPos();
      return Elrevia.Vcl.BDE.Unit.DbiApplyDelayedUpdates(Handle, UpdCmd);
    }

    /// <summary>
    /// When the first byte of either applied range buffer is set, the native range is removed, both
    /// buffers are reinitialized and any lookup cursor is dropped. Returns whether a range was
    /// cleared.
    /// </summary>
    protected internal bool ResetCursorRange()
    {
      bool Result = false;
      if (Marshal.ReadByte(KeyBuffers[3]) != 0 || Marshal.ReadByte(KeyBuffers[4]) != 0)
      {
        Unit.Check(Elrevia.Vcl.BDE.Unit.DbiResetRange(CursorHandle));
        InitKeyBuffer(KeyBuffers[3]);
        InitKeyBuffer(KeyBuffers[4]);
        DestroyLookupCursor();
        Result = true;
      }
      return Result;
    }

    /// <summary>
    /// Advances one record in block-read mode; within a block only BlockPos moves. At the last
    /// slot, a block that came back short means the data ended, so Last is called; otherwise the
    /// next block is read. Example: capacity 10 with 4 read moves to Last after slot 3.
    /// </summary>
    protected internal override void BlockReadNext()
    {
      if (BlockPos >= BlockReadCount - 1)
      {
        if (BlockReadCount < BlockRecordCount)
          Last();
        else
        {
          ushort code = Elrevia.Vcl.BDE.Unit.DbiReadBlock(CursorHandle, ref BlockReadCount, BlockBuffer);
          switch (code)
          {
            case 0:
            case 8706:
              break;
            default:
              Unit.Check(code);
              break;
          }
          // EOF with no records read also ends block reading at Last.
          if (BlockReadCount == 0 && code == 8706)
            Last();
          BlockTotalRead = BlockTotalRead + BlockReadCount;
          BlockPos = 0;
        }
      }
      else
        BlockPos = BlockPos + 1;
      // Calculated fields are computed into TempBuffer, where GetFieldData reads them in
      // block-read state.
      if (CalcFieldsSize > 0)
        GetCalcFields(TempBuffer());
      DataEvent(TDataEvent.deDataSetScroll, -1);
    }

    protected internal override void SetBookmarkData(IntPtr Buffer, IntPtr Data)
    {
      Elrevia.Vcl.DBCommon.Unit.CopyBuffer(Data, (IntPtr)(Buffer.ToInt64() + BookmarkOffset), (uint)BookmarkSize);
    }

    protected internal override void SetBookmarkFlag(IntPtr Buffer, TBookmarkFlag Value)
    {
      Marshal.WriteByte(Buffer, RecInfoOffset + 5, (byte)Value);
    }

    /// <summary>
    /// While inactive or in design mode, only the flag changes. Otherwise the constraint layer is
    /// removed, delayed updates are toggled underneath it and the layer is restored on top. Then
    /// the buffers, the cached-update buffers and the callback are rebuilt for the new mode.
    /// </summary>
    protected internal void SetCachedUpdates(bool Value)
    {
      if (State == TDataSetState.dsInactive || (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0)
        CachedUpdatesEnabled = Value;
      else if (CachedUpdatesEnabled != Value)
      {
        CheckBrowseMode();
        UpdateCursorPos();
        if (ConstraintLayerActive)
          Elrevia.Vcl.BDE.Unit.DbiEndConstraintLayer(ref CursorHandle);
        if (CachedUpdatesEnabled)
          Unit.Check(Elrevia.Vcl.BDE.Unit.DbiEndDelayedUpdates(ref CursorHandle));
        else
          Unit.Check(Elrevia.Vcl.BDE.Unit.DbiBeginDelayedUpdates(ref CursorHandle));
        if (ConstraintLayerActive)
        {
          ConstraintCallback = new pfDataSourcesCallback(ConstraintCallBack);
          Unit.Check(Elrevia.Vcl.BDE.Unit.DbiBeginConstraintLayer(IntPtr.Zero, ref CursorHandle, ConstraintCallback, 0));
        }
        CachedUpdatesEnabled = Value;
        RebuildBuffers(this);
        AllocCachedUpdateBuffers(Value);
        SetupCallBack(UpdateCallbackRequired());
        Resync(default(TResyncMode));
      }
    }

    /// <summary>
    /// Applies the start bound (slot 1) and end bound (slot 2) when they differ from the applied
    /// copies in slots 3 and 4. Each bound whose first byte is set is turned into a native key in
    /// RangeKeyBuf, which holds two keys of KeySize bytes. With KeySize 12 the buffer is 24 bytes
    /// and the end key starts at offset 12.
    /// </summary>
    protected internal bool SetCursorRange()
    {
      bool Result;
      bool RangeSet = false;
      IntPtr p1, p2;
      IntPtr k1, k2;
      if (!Elrevia.Vcl.Db.Unit.BuffersEqual(KeyBuffers[1], KeyBuffers[3], Marshal.SizeOf(typeof(TKeyBuffer)) + RecordBufSize) || !Elrevia.Vcl.Db.Unit.BuffersEqual(KeyBuffers[2], KeyBuffers[4], Marshal.SizeOf(typeof(TKeyBuffer)) + RecordBufSize))
      {
        bool StartOk, EndOk;
        IntPtr RangeKeyBuf = Marshal.AllocHGlobal(KeySize << 1);
        try
        {
          StartOk = true;
          EndOk = true;
          p1 = KeyBuffers[1];
          if (Marshal.ReadByte(p1) != 0)
          {
            k1 = (IntPtr)(p1.ToInt64() + Marshal.SizeOf(typeof(TKeyBuffer)));
            StartOk = Elrevia.Vcl.BDE.Unit.DbiExtractKey(Handle, k1, RangeKeyBuf) == 0;
          }
          else
            k1 = IntPtr.Zero;
          p2 = KeyBuffers[2];
          if (Marshal.ReadByte(p2) != 0)
          {
            k2 = (IntPtr)(p2.ToInt64() + Marshal.SizeOf(typeof(TKeyBuffer)));
            EndOk = Elrevia.Vcl.BDE.Unit.DbiExtractKey(Handle, k2, (IntPtr)(RangeKeyBuf.ToInt64() + KeySize)) == 0;
          }
          else
            k2 = IntPtr.Zero;
          // If every set bound extracted, the key copies are passed. Otherwise k1 and k2 still
          // point at the record areas and the first flag given to DbiSetRange is false. Unset
          // bounds stay zero. Field counts come from offset 2, and a bound is inclusive when its
          // exclusive byte is 0.
          Result = StartOk & EndOk;
          if (Result)
          {
            if (k1 != IntPtr.Zero)
              k1 = RangeKeyBuf;
            if (k2 != IntPtr.Zero)
              k2 = (IntPtr)(RangeKeyBuf.ToInt64() + KeySize);
          }
          Unit.Check(Elrevia.Vcl.BDE.Unit.DbiSetRange(CursorHandle, (LongBool)(Result ? -1 : 0), (ushort)Marshal.ReadInt32(p1, 2), 0, k1, (LongBool)(Marshal.ReadByte(p1, 1) == 0 ? -1 : 0), (ushort)Marshal.ReadInt32(p2, 2), 0, k2, (LongBool)(Marshal.ReadByte(p2, 1) == 0 ? -1 : 0)));
          // The applied copies are updated, so a later call with unchanged bounds does nothing.
          Elrevia.Vcl.DBCommon.Unit.CopyBuffer(KeyBuffers[1], KeyBuffers[3], (uint)(Marshal.SizeOf(typeof(TKeyBuffer)) + RecordBufSize));
          Elrevia.Vcl.DBCommon.Unit.CopyBuffer(KeyBuffers[2], KeyBuffers[4], (uint)(Marshal.SizeOf(typeof(TKeyBuffer)) + RecordBufSize));
          DestroyLookupCursor();
          RangeSet = true;
        }
        finally
        {
          Marshal.FreeHGlobal(RangeKeyBuf);
        }
      }
      return RangeSet;
    }

    /// <summary>
    /// A positive size starts block reading only when not at Eof and the dataset is simple;
    /// otherwise the request is ignored. Example: Value 10 with RecordBufSize 200 allocates 2000
    /// bytes for 10 records, and int.MaxValue allocates 65536 bytes. BlockPos starts equal to the
    /// capacity, so the first BlockReadNext reads a block.
    /// </summary>
    protected internal override void SetBlockReadSize(int Value)
    {
      int Size;
      if (Value != BlockReadSize)
      {
        if (Value > 0)
        {
          if (!Eof && IsSimpleDataSet(this))
          {
            FreeBlockBuffer(this);
            UpdateCursorPos();
            Elrevia.Vcl.BDE.Unit.DbiSetProp(CursorHandle, (int)Elrevia.Vcl.BDE.Unit.curMAKECRACK, 0);
            if (Value == int.MaxValue)
              Size = 65536;
            else
              Size = Value * RecordBufSize;
            BlockBuffer = Unit.BufferList.AllocHGlobal(Size);
            BlockRecordCount = Size / RecordBufSize;
            BlockPos = BlockRecordCount;
            BlockReadCount = BlockRecordCount;
            BlockTotalRead = 0;
            base.SetBlockReadSize(Value);
            BlockReadNext();
          }
        }
        else
        {
          base.SetBlockReadSize(Value);
          FreeBlockBuffer(this);
        }
      }
    }

    /// <summary>
    /// Writes the value in Buffer into the buffer for the current state, raising when that state
    /// does not allow editing.
    /// </summary>
    protected internal override void SetFieldData(TField Field, IntPtr Buffer)
    {
      IntPtr RecBuf = IntPtr.Zero;
      LongBool Verified;
      if (State < TDataSetState.dsEdit || (State > TDataSetState.dsNewValue && State != TDataSetState.dsInternalCalc))
        Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Vcl.DBConsts.Unit.SNotEditing, this);
      if (State == TDataSetState.dsSetKey)
      {
        // While a key is being edited, only index fields may be set; when the index has no field
        // list, any field with a non-negative number may be set.
        if (Field.FieldNo < 0 || IndexFieldCount2 > 0 && !Field.IsIndexField)
        {
          Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(Elrevia.Vcl.DBConsts.Unit.SNotIndexField, new object[] { Field.DisplayName }, null);
        }
      }
      TryGetStateBuffer(ref RecBuf);
      if (Field.FieldNo > 0)
      {
        if (State == TDataSetState.dsCalcFields)
          Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Vcl.DBConsts.Unit.SNotEditing, this);
        // Read-only fields may still be set as search keys or filter values.
        if (Field.ReadOnly)
          if (!(State == TDataSetState.dsSetKey || State == TDataSetState.dsFilter))
          {
            Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(Elrevia.Vcl.DBConsts.Unit.SFieldReadOnly, new object[] { Field.DisplayName }, null);
          }
        Field.Validate(Buffer);
        if (Field.FieldKind != TFieldKind.fkInternalCalc)
        {
          // With the constraint layer active, a constrained field is checked natively before the
          // value is stored, but only while editing or inserting.
          if (ConstraintLayerActive)
          {
            if (Field.HasConstraints)
            {
              if (State == TDataSetState.dsEdit || State == TDataSetState.dsInsert)
                Unit.Check(Elrevia.Vcl.BDE.Unit.DbiVerifyField(CursorHandle, (ushort)Field.FieldNo, Buffer, out Verified));
            }
          }
          Unit.Check(Elrevia.Vcl.BDE.Unit.DbiPutField(CursorHandle, (ushort)Field.FieldNo, RecBuf, Buffer));
        }
      }
      else
      {
        // Non-physical fields use the calculated area: a flag byte, 1 when Buffer is set, followed
        // by DataSize bytes.
        RecBuf = (IntPtr)(RecBuf.ToInt64() + RecordBufSize + Field.Offset);
        Marshal.WriteByte(RecBuf, (byte)(Buffer != IntPtr.Zero ? 1 : 0));
        if (Buffer != IntPtr.Zero)
          Elrevia.Vcl.DBCommon.Unit.CopyBuffer(Buffer, (IntPtr)(RecBuf.ToInt64() + 1), (uint)Field.DataSize);
      }
      // No field-change event is raised in states from dsCalcFields to dsNewValue.
      if (State < TDataSetState.dsCalcFields || State > TDataSetState.dsNewValue)
        DataEvent(TDataEvent.deFieldChange, Field);
    }

    /// <summary>
    /// While open, a new native expression filter replaces the old one only if the text or options
    /// changed, and empty text leaves no filter. The base values are then stored, and a filtered
    /// open dataset moves to its first record.
    /// </summary>
    protected internal void SetFilterData(string Text, TFilterOptions Options)
    {
      IntPtr Filter;
      if (Active)
      {
        CheckBrowseMode();
        if (CompareStr(base.Filter, Text) != 0 || FilterOptions != Options)
        {
          if (CompareStr(Text, "") != 0)
            Filter = CreateExprFilter(Text, Options, 0);
          else
            Filter = IntPtr.Zero;
          SetFilterHandle(ref ExprFilterHandle, Filter);
        }
      }
      base.SetFilterText(Text);
      base.SetFilterOptions(Options);
      if (Active && Filtered)
        First();
    }

    /// <summary>
    /// Swaps the native filter held in Filter for Value. When filtering is on, the cursor goes back
    /// to the start and the new filter is activated. Otherwise the filter is only stored for
    /// ActivateFilters.
    /// </summary>
    protected internal void SetFilterHandle(ref IntPtr Filter, IntPtr Value)
    {
      if (Filtered)
      {
        CursorPosChanged();
        DestroyLookupCursor();
        Elrevia.Vcl.BDE.Unit.DbiSetToBegin(CursorHandle);
        if (Filter != IntPtr.Zero)
          Elrevia.Vcl.BDE.Unit.DbiDropFilter(CursorHandle, Filter);
        Filter = Value;
        if (Filter != IntPtr.Zero)
          Elrevia.Vcl.BDE.Unit.DbiActivateFilter(CursorHandle, Filter);
      }
      else
      {
        if (Filter != IntPtr.Zero)
          Elrevia.Vcl.BDE.Unit.DbiDropFilter(CursorHandle, Filter);
        Filter = Value;
      }
    }

    /// <summary>
    /// While open, the native filters are switched only if the value changes, but the dataset
    /// always moves to First afterwards.
    /// </summary>
    protected internal override void SetFiltered(bool Value)
    {
      if (Active)
      {
        CheckBrowseMode();
        if (Filtered != Value)
        {
          DestroyLookupCursor();
          Elrevia.Vcl.BDE.Unit.DbiSetToBegin(CursorHandle);
          if (Value)
            ActivateFilters();
          else
            DeactivateFilters();
          base.SetFiltered(Value);
        }
        First();
      }
      else
        base.SetFiltered(Value);
    }

    protected internal override void SetFilterOptions(TFilterOptions Value)
    {
      SetFilterData(Filter, Value);
    }

    protected internal override void SetFilterText(string Value)
    {
      SetFilterData(Value, FilterOptions);
    }

    protected internal void SetIndexField(int Index, TField Value)
    {
      GetIndexField(Index).Assign(Value);
    }

    /// <summary>
    /// Makes the slot current for key editing, first saving its contents to slot 5 so a cancel can
    /// restore them, and optionally clearing it. Modified starts from the slot's stored flag.
    /// </summary>
    protected internal void SetKeyBuffer(TKeyIndex KeyIndex, bool Clear)
    {
      CheckBrowseMode();
      CurrentKeyBuffer = KeyBuffers[(int)KeyIndex];
      Elrevia.Vcl.DBCommon.Unit.CopyBuffer(CurrentKeyBuffer, KeyBuffers[5], (uint)(Marshal.SizeOf(typeof(TKeyBuffer)) + RecordBufSize));
      if (Clear)
        InitKeyBuffer(CurrentKeyBuffer);
      SetState(TDataSetState.dsSetKey);
      SetModified(Marshal.ReadByte(CurrentKeyBuffer) != 0);
      DataEvent(TDataEvent.deDataSetChange, 0);
    }

    protected internal void SetKeyExclusive(bool Value)
    {
      CheckSetKeyMode();
      Marshal.WriteByte(CurrentKeyBuffer, 1, (byte)(Value ? 1 : 0));
    }

    protected internal void SetKeyFieldCount(int Value)
    {
      CheckSetKeyMode();
      Marshal.WriteInt32(CurrentKeyBuffer, 2, Value);
    }

    /// <summary>
    /// Fills the key slot with Values for the leading index fields in dsSetKey state and stores
    /// their count and the Modified flag. Expression indexes and indexes without fields are
    /// rejected. Example: two values set the first two index fields and store 2.
    /// </summary>
    protected internal void SetKeyFields(TKeyIndex KeyIndex, params object[] Values)
    {
      if (ExpIndex)
        Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Vcl.BDEConst.Unit.SCompositeIndexError, this);
      if (IndexFieldCount2 == 0)
        Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Vcl.DBConsts.Unit.SNoFieldIndexes, this);
      TDataSetState SaveState = SetTempState(TDataSetState.dsSetKey);
      try
      {
        CurrentKeyBuffer = InitKeyBuffer(KeyBuffers[(int)KeyIndex]);
        int Count = Values != null ? Values.Length : 0;
        for (int i = 0; i < Count; i++)
          GetIndexField(i).AssignValue(Values[i]);
        Marshal.WriteInt32(CurrentKeyBuffer, 2, Count);
        Marshal.WriteByte(CurrentKeyBuffer, (byte)(Modified ? 1 : 0));
      }
      finally
      {
        RestoreState(SaveState);
      }
    }

    /// <summary>
    /// Builds an exact range for a detail dataset. The start key gets the master field values and
    /// is marked, then it is copied to the end key so both bounds are equal.
    /// </summary>
    protected internal void SetLinkRanges(TList MasterFields)
    {
      TDataSetState SaveState = SetTempState(TDataSetState.dsSetKey);
      try
      {
        CurrentKeyBuffer = InitKeyBuffer(KeyBuffers[1]);
        Marshal.WriteByte(CurrentKeyBuffer, (byte)1);
        for (int i = 0; i < MasterFields.Count; i++)
          GetIndexField(i).Assign(MasterFields.get_Items(i) as TField);
        Marshal.WriteInt32(CurrentKeyBuffer, 2, MasterFields.Count);
      }
      finally
      {
        RestoreState(SaveState);
      }
      Elrevia.Vcl.DBCommon.Unit.CopyBuffer(KeyBuffers[1], KeyBuffers[2], (uint)(Marshal.SizeOf(typeof(TKeyBuffer)) + RecordBufSize));
    }

    protected internal void SetLocale(IntPtr Value)
    {
      LocaleCode = Value;
    }

    protected internal override void SetStateFieldValue(TDataSetState State, TField Field, [Elrevia.Vcl.Variants.Variant] object Value)
    {
      CheckCachedUpdateMode();
      base.SetStateFieldValue(State, Field, Value);
    }

    /// <summary>
    /// While open, a function filter is created or dropped only when a handler is added where there
    /// was none, or removed. Swapping one handler for another keeps the native filter, which
    /// reaches the current handler through ApplyFilterRecord.
    /// </summary>
    protected internal override void SetOnFilterRecord(TFilterRecordEvent Value)
    {
      if (Active)
      {
        CheckBrowseMode();
        if ((base.get_OnFilterRecord() != null) != (Value != null))
        {
          IntPtr Filter;
          if (Value != null)
          {
            FuncFilterDelegate = new pfGENFilter(ApplyFilterRecord);
            Filter = CreateFuncFilter(FuncFilterDelegate, 1);
          }
          else
            Filter = IntPtr.Zero;
          SetFilterHandle(ref FuncFilterHandle, Filter);
        }
        base.SetOnFilterRecord(Value);
        if (Filtered)
          First();
      }
      else
        base.SetOnFilterRecord(Value);
    }

    protected internal void SetOnUpdateError(TUpdateErrorEvent UpdateEvent)
    {
      if (Active)
        SetupCallBack(UpdateCallbackRequired());
      UpdateErrorHandler = UpdateEvent;
    }

    /// <summary>
    /// Record numbers can be set only on rnParadox cursors; on other cursors, or for the current
    /// number, nothing happens. AfterScroll fires only when the native move succeeds.
    /// </summary>
    protected internal override void SetRecNo(int Value)
    {
      CheckBrowseMode();
      if (RecNoStatus == TRecNoStatus.rnParadox && Value != RecNo)
      {
        DoBeforeScroll();
        if (Elrevia.Vcl.BDE.Unit.DbiSetToSeqNo(Handle, Value) == 0)
        {
          Resync(TResyncMode.rmCenter);
          DoAfterScroll();
        }
      }
    }

    /// <summary>
    /// At most one callback object exists, and none is made at design time. A copy of
    /// DelayedUpdDesc is placed in native memory for the callback, which calls
    /// CachedUpdateCallBack. Passing false disposes the object.
    /// </summary>
    protected internal void SetupCallBack(bool Value)
    {
      if (Value)
      {
        if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && CallbackObject == null)
        {
          CallbackEvent = new TBDECallbackEvent(CachedUpdateCallBack);
          IntPtr CallbackBuf = Unit.BufferList.AllocHGlobal(Marshal.SizeOf(typeof(DELAYUPDCbDesc)));
          Marshal.StructureToPtr(DelayedUpdDesc, CallbackBuf, false);
          CallbackObject = new TBDECallback(this, Handle, CBType.cbDELAYEDUPD, CallbackBuf, Marshal.SizeOf(typeof(DELAYUPDCbDesc)), CallbackEvent, true);
        }
      }
      else if (CallbackObject != null)
      {
        CallbackObject.Dispose();
        CallbackObject = null;
      }
    }

    protected internal void SetUpdateRecordSet(TUpdateRecordTypes RecordTypes)
    {
      CheckCachedUpdateMode();
      CheckBrowseMode();
      UpdateCursorPos();
      Unit.Check(Elrevia.Vcl.BDE.Unit.DbiSetProp(Handle, (int)Elrevia.Vcl.BDE.Unit.curDELAYUPDDISPLAYOPT, (int)RecordTypes));
      Resync(default(TResyncMode));
    }

    /// <summary>
    /// Keeps the pairing one-to-one. The old object drops its link to this dataset, and a new
    /// object already serving another BDE dataset is taken from that dataset before being linked
    /// here.
    /// </summary>
    protected internal void SetUpdateObject(TDataSetUpdateObject Value)
    {
      if (!object.Equals(Value, UpdateObjectField))
      {
        if (UpdateObjectField != null && object.Equals(UpdateObjectField.DataSet, this))
          UpdateObjectField.DataSet = null;
        UpdateObjectField = Value;
        if (UpdateObjectField != null)
        {
          if (UpdateObjectField.DataSet != null && UpdateObjectField.DataSet is TBDEDataSet && !object.Equals(UpdateObjectField.DataSet, this))
            (UpdateObjectField.DataSet as TBDEDataSet).UpdateObject = null;
          UpdateObjectField.DataSet = this;
        }
      }
    }

    /// <summary>
    /// Any range is removed before switching. Code 8709 from the first attempt triggers a second
    /// attempt with the last flag false, and other failures raise. The layout may change, so index
    /// info is cleared, buffers are resized from a fresh layout and index info is reread; a buffer
    /// failure closes the dataset.
    /// </summary>
    protected internal void SwitchToIndex(string IndexName, string TagName)
    {
      ResetCursorRange();
      UpdateCursorPos();
      ushort DBIResult = Elrevia.Vcl.BDE.Unit.DbiSwitchToIndex(ref CursorHandle, IndexName, TagName, 0, unchecked((LongBool)(-1)));
      if (DBIResult == 8709)
        DBIResult = Elrevia.Vcl.BDE.Unit.DbiSwitchToIndex(ref CursorHandle, IndexName, TagName, 0, (LongBool)0);
      Unit.Check(DBIResult);
      KeyLength = 0;
      ExpIndexActive = false;
      IndexCaseInsensitive = false;
      IndexFieldCount2 = 0;
      SetBufListSize(0);
      ReadCursorLayout(true);
      try
      {
        SetBufListSize(BufferCount + 1);
      }
      catch (Exception)
      {
        SetState(TDataSetState.dsInactive);
        CloseCursor();
        throw;
      }
      GetIndexInfo();
    }

    /// <summary>
    /// Unlike ForceUpdateCallback, an update-error handler on its own also requires the callback.
    /// </summary>
    protected internal bool UpdateCallbackRequired()
    {
      return CachedUpdatesEnabled && (UpdateErrorHandler != null || UpdateRecordHandler != null || UpdateObjectField != null);
    }
  }
}
