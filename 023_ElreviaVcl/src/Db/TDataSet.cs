/*
 * Implements the abstract dataset on which concrete datasets build, driving a cursor that
 * descendants supply through virtual Internal*, record-buffer and bookmark hooks. It keeps a
 * window of record buffers in step with that cursor. buffers holds bufferCount slots plus one
 * spare at index filledBuffers, and activeRecord, currentRecord, bofFlag and eofFlag track the
 * position. Navigation (First, Last, MoveBy, Resync) fills the window through GetNextRecord and
 * GetPriorRecord. Editing moves through dsEdit or dsInsert to Post or Cancel, with Before/After
 * handler pairs and error handlers that can retry. State changes made through SetState, and field
 * changes, go through DataEvent, which passes them to attached data sources unless DisableControls
 * has raised its counter.
 */
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Contnrs;
using Elrevia.Vcl.FMTBcd;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Variants;
using SystemUnit = Elrevia.Delphi.System.Unit;
using ClassesUnit = Elrevia.Vcl.Classes.Unit;
using DBCommonUnit = Elrevia.Vcl.DBCommon.Unit;
using DBConstsUnit = Elrevia.Vcl.DBConsts.Unit;
using SysUtilsUnit = Elrevia.Vcl.SysUtils.Unit;
using VariantsUnit = Elrevia.Vcl.Variants.Unit;

namespace Elrevia.Vcl.Db
{
    [System.ComponentModel.Design.Serialization.RootDesignerSerializer("", "", false)]
    public abstract partial class TDataSet : System.ComponentModel.Component, IProviderSupport, System.IDisposable, IComponentDesignHooks, IPersistentHooks
    {
        /// <summary>
        /// Registers a data source. The source is added to dataSources before UpdateBufferCount
        /// runs, because that method sizes the window from the links of every registered source, so
        /// the new source's links count toward the largest requested buffer count. RefreshState is
        /// called last, after the window has been resized.
        /// </summary>
        internal void AttachSource(TDataSource Value)
        {
            dataSources.Add(Value);
            Value.dataSetRef = this;
            UpdateBufferCount();
            Value.RefreshState();
        }

        /// <summary>
        /// Inserts or appends a complete record from Values in one call, on behalf of InsertRecord
        /// and AppendRecord. The spare buffer is rotated into the active slot to hold the new
        /// record, and its fields are set from Values by position. InternalAddRecord then writes
        /// it. filledBuffers is not raised here, because Resync(0) rebuilds the whole window
        /// afterwards. Controls stay disabled for the whole sequence, so attached sources see only
        /// the final result.
        /// </summary>
        internal void InsertValues([In] object[] Values, bool Append)
        {
            PrepareForInsert();
            // Only insertion at the current position needs the underlying cursor placed on the
            // active record first. An append adds at the end wherever the cursor is.
            if (!Append) UpdateCursorPos();
            DisableControls();
            try
            {
                // With buffers A,B,C,D, filledBuffers 3 and activeRecord 1, the spare D moves to
                // slot 1 and B and C shift up, giving A,D,B,C. The active slot now holds the
                // buffer that will become the new record.
                MoveBuffer(filledBuffers, activeRecord);
                try
                {
                    nint Buffer = ActiveBuffer();
                    InitRecord(Buffer);
                    // The state is assigned directly rather than through SetState, so no
                    // deUpdateState event goes out while the record is built. OnNewRecord handlers
                    // and SetFields still see dsInsert.
                    stateValue = TDataSetState.dsInsert;
                    try
                    {
                        DoOnNewRecord();
                        DoAfterInsert();
                        SetFields(Values);
                        DoBeforePost();
                        InternalAddRecord(Buffer, Append);
                    }
                    finally
                    {
                        // Runs whether or not the add succeeded. Field buffers are released and
                        // the dataset returns to browse with Modified cleared, so a failing
                        // BeforePost handler or InternalAddRecord does not leave it in dsInsert.
                        FreeFieldBuffers();
                        stateValue = TDataSetState.dsBrowse;
                        modifiedFlag = false;
                    }
                }
                catch
                {
                    // On failure the rotation is reversed (A,D,B,C back to A,B,C,D in the example
                    // above), so the window matches the cursor again before the exception
                    // propagates. Resync and AfterPost are skipped on this path.
                    MoveBuffer(activeRecord, filledBuffers);
                    throw;
                }
                // Reached only on success. The window is refetched around the cursor, and
                // AfterPost fires once the window is correct.
                Resync(0);
                DoAfterPost();
            }
            finally
            {
                EnableControls();
            }
        }

        /// <summary>
        /// Opening steps shared by Insert, Append and InsertValues. A pending edit is posted or
        /// cancelled, a read-only dataset is rejected, BeforeInsert fires, the parent of a nested
        /// dataset is put into edit, and BeforeScroll fires. An exception from any step stops the
        /// insert before any buffer is touched.
        /// </summary>
        internal void PrepareForInsert()
        {
            CheckBrowseMode();
            EnsureModifiable();
            DoBeforeInsert();
            EditParentDataSet();
            DoBeforeScroll();
        }

        /// <summary>
        /// CanModify comes from the virtual GetCanModify, which returns true in this class. A
        /// descendant that returns false makes every insert and edit path stop here with
        /// SDataSetReadOnly.
        /// </summary>
        internal void EnsureModifiable()
        {
            if (!CanModify) Unit.DatabaseError(SystemUnit.LoadResString(typeof(DBConstsUnit), "Elrevia.Vcl.DBConsts:SDataSetReadOnly"), this);
        }

        /// <summary>
        /// Runs Operation and lets ErrorEvent decide what happens when it raises an EDatabaseError.
        /// The cursor is repositioned before each attempt, so a repeated attempt works on the
        /// active record again. Action starts as daFail: with no handler, or a handler that leaves
        /// it unchanged, the original exception is rethrown. daAbort turns it into the Abort
        /// exception. Any other value leaves Done false, and the loop runs Operation again.
        /// Exceptions of other types are not caught and end the loop at once.
        /// </summary>
        internal void ExecuteWithErrorHandling(TDataOperation Operation, TDataSetErrorEvent ErrorEvent)
        {
            bool Done = false;
            do
            {
                try
                {
                    UpdateCursorPos();
                    Operation();
                    Done = true;
                }
                catch (EDatabaseError E)
                {
                    TDataAction Action = TDataAction.daFail;
                    if (ErrorEvent != null) ErrorEvent(this, E, ref Action);
                    if (Action == TDataAction.daFail) throw;
                    if (Action == TDataAction.daAbort) SysUtilsUnit.Abort();
                }
            } while (!Done);
        }

        /// <summary>
        /// Changing a nested dataset's record changes the parent's dataset field, so the parent is
        /// put into edit first.
        /// </summary>
        internal void EditParentDataSet()
        {
            if (DataSetField != null) DataSetField.DataSet.Edit();
        }

        /// <summary>
        /// Checks every field before a post. A field fails only if it is required, writable, stored
        /// in the record (fkData) and null. Calculated, lookup and read-only fields are skipped
        /// even when marked Required. The failing field receives focus and its display name goes
        /// into the SFieldRequired message, which is passed with a null component.
        /// </summary>
        internal void ValidateRequiredFields()
        {
            for (int I = 0; I < fields.Count; I++)
            {
                TField Field = fields[I];
                if (Field.Required && !Field.ReadOnly && Field.FieldKind == TFieldKind.fkData && Field.IsNull)
                {
                    Field.FocusControl();
                    Unit.DatabaseErrorFmt(SystemUnit.LoadResString(typeof(DBConstsUnit), "Elrevia.Vcl.DBConsts:SFieldRequired"), new object[] { Field.DisplayName }, null);
                }
            }
        }

        /// <summary>
        /// defaultFieldsFlag is computed before InternalOpen, so it records whether the dataset
        /// started without fields. A dataset with persistent fields leaves DefaultFields false.
        /// cursorOpenFlag is set only after InternalOpen returns, so if InternalOpen raises,
        /// OpenCursorComplete still sees the flag false and closes the cursor. UpdateBufferCount
        /// then sizes the window from the links and fills it.
        /// </summary>
        internal void OpenInternal()
        {
            defaultFieldsFlag = FieldCount == 0;
            InternalOpen();
            cursorOpenFlag = true;
            UpdateBufferCount();
            bofFlag = true;
        }

        /// <summary>
        /// Final step shared by Insert and Append once the buffer is prepared. If the OnNewRecord
        /// handler raises, the insert is undone: the cursor is repositioned, field buffers are
        /// freed, the state returns to browse, and Resync(0) rebuilds the window before the
        /// exception continues. Modified is cleared only after OnNewRecord, so defaults assigned by
        /// that handler do not count as changes.
        /// </summary>
        internal void BeginInsertState()
        {
            SetState(TDataSetState.dsInsert);
            try
            {
                DoOnNewRecord();
            }
            catch
            {
                UpdateCursorPos();
                FreeFieldBuffers();
                SetState(TDataSetState.dsBrowse);
                Resync(0);
                throw;
            }
            modifiedFlag = false;
            DataEvent(TDataEvent.deDataSetChange, 0);
            DoAfterInsert();
            DoAfterScroll();
        }

        /// <summary>
        /// dsOpening counts as not open, so Active reads false while an open is deferred.
        /// </summary>
        internal bool IsOpen()
        {
            TDataSetState LState = State;
            return LState != TDataSetState.dsInactive && LState != TDataSetState.dsOpening;
        }

        /// <summary>
        /// An index past the end of the list gives a zero pointer instead of an exception. With no
        /// list allocated, every index from 0 upward gives zero.
        /// </summary>
        internal nint GetBufferPointer(int Index)
        {
            if (Index <= (buffers != null ? buffers.Length : 0) - 1) return buffers[Index];
            else return System.IntPtr.Zero;
        }

        internal int GetFieldCount() => fields.Count;

        /// <summary>
        /// Reads one value or several. When FieldName contains a semicolon, such as "Name;City",
        /// each listed field is looked up through FieldByName, so a missing name raises. The result
        /// is then an object array of matching length, two elements here, in the order listed.
        /// Without a semicolon, the single field's Value is returned as is, not wrapped in an
        /// array.
        /// </summary>
        internal object GetFieldValues([In] string FieldName)
        {
            object Result;
            if (SystemUnit.Pos(";", FieldName) != 0)
            {
                // The list is created with false for ownership, and only the list is freed
                // afterwards.
                TObjectList List = new TObjectList(false);
                try
                {
                    GetFieldList(List, FieldName);
                    Result = System.Array.CreateInstance(typeof(object), List.Count);
                    int Count = List.Count;
                    for (int I = 0; I < Count; I++)
                        VariantHelper.set_Items(Result, new int[] { I }, ((TField)List.get_Items(I)).Value);
                }
                finally
                {
                    List.Free();
                }
            }
            else Result = FieldByName(FieldName).Value;
            return Result;
        }

        internal bool GetFound() => foundFlag;

        /// <summary>
        /// The list is created on first access. HandleDataSetScroll, CheckNestedBrowseMode,
        /// CancelNestedDataSets and DestroyFields read nestedDataSetList directly and skip their
        /// nested work while it is still null.
        /// </summary>
        internal TObjectList GetNestedDataSets()
        {
            if (nestedDataSetList == null) nestedDataSetList = new TObjectList(false);
            return nestedDataSetList;
        }

        /// <summary>
        /// Moves one buffer pointer from CurIndex to NewIndex and shifts the pointers between them
        /// by one slot to close the gap; no record data is copied. With A,B,C,D, MoveBuffer(0, 3)
        /// gives B,C,D,A and MoveBuffer(3, 0) gives D,A,B,C. The call does nothing for a
        /// unidirectional dataset or when both indexes are equal.
        /// </summary>
        internal void MoveBuffer(int CurIndex, int NewIndex)
        {
            if (!IsUniDirectional && CurIndex != NewIndex)
            {
                nint Buffer = buffers[CurIndex];
                if (CurIndex < NewIndex)
                {
                    for (int I = CurIndex; I < NewIndex; I++) buffers[I] = buffers[I + 1];
                }
                else
                {
                    for (int I = CurIndex; I > NewIndex; I--) buffers[I] = buffers[I - 1];
                }
                buffers[NewIndex] = Buffer;
            }
        }

        /// <summary>
        /// Reverses AttachSource. The source is unlinked and removed before UpdateBufferCount, so
        /// its links no longer count toward the window size.
        /// </summary>
        internal void DetachSource(TDataSource Value)
        {
            Value.dataSetRef = null;
            dataSources.Remove(Value);
            Value.RefreshState();
            UpdateBufferCount();
        }

        /// <summary>
        /// Resizes the window to Value buffers while keeping the visible records where possible.
        /// When shrinking a filled window, Delta is the lowest of activeRecord and the first
        /// records of active links, and the records from Delta onward slide to the front. Example:
        /// 10 buffers shrunk to 3, activeRecord 5, one link with firstRecord 4. Delta is 4, buffers
        /// 4 to 6 move to slots 0 to 2, activeRecord becomes 1, the link's firstRecord becomes 0,
        /// and filledBuffers is capped at 3.
        /// </summary>
        internal void SetBufferCount(int Value)
        {
            if (bufferCount != Value)
            {
                if (bufferCount > Value && filledBuffers > 0)
                {
                    int Delta = activeRecord;
                    TDataLink DataLink = firstDataLink;
                    while (DataLink != null)
                    {
                        if (DataLink.Active && DataLink.firstRecord < Delta) Delta = DataLink.firstRecord;
                        DataLink = DataLink.nextLink;
                    }
                    // Delta is capped so that Value buffers starting at Delta end before the old
                    // list's last slot. With 11 slots, Value 3 and Delta 9, Delta becomes 7 and
                    // slots 7 to 9 move to the front.
                    if (Delta + Value >= (buffers != null ? buffers.Length : 0))
                        Delta = (buffers != null ? buffers.Length : 0) - Value - 1;
                    // Each MoveBuffer rotates one buffer to the front of the remaining range, so
                    // after Value steps the chosen run sits in slots 0 to Value-1 in its original
                    // order.
                    for (int I = 0; I < Value; I++) MoveBuffer(I + Delta, I);
                    activeRecord -= Delta;
                    if (currentRecord != -1) currentRecord -= Delta;
                    if (filledBuffers > Value) filledBuffers = Value;
                    AdjustLinkRecords(this, -Delta);
                }
                // The slot beyond Value is the spare buffer that GetNextRecord, GetPriorRecord and
                // Resync fetch into at index filledBuffers.
                SetBufListSize(Value + 1);
                bufferCount = Value;
                // While the component is being destroyed, no records are fetched. Otherwise the
                // window fills forward first and then backward. Links shift by the number of prior
                // records added, since each one pushes the existing records one slot down.
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDestroying) == 0)
                {
                    GetNextRecords();
                    AdjustLinkRecords(this, GetPriorRecords());
                }
            }
        }

        internal void SetConstraints(TCheckConstraints Value) => constraintList.Assign(Value);

        internal void SetFieldDefs(TFieldDefs Value) => FieldDefs.Assign(Value);

        internal void SetFieldValues([In] string FieldName, [In] object Value)
        {
            if (SystemUnit.Pos(";", FieldName) != 0)
            {
                TObjectList List = new TObjectList(false);
                try
                {
                    GetFieldList(List, FieldName);
                    int Count = List.Count;
                    for (int I = 0; I < Count; I++)
                    {
                        TField Field = List.get_Items(I) as TField;
                        Field.Value = VariantHelper.get_Items(Value, new int[] { I });
                    }
                }
                finally
                {
                    List.Free();
                }
            }
            else FieldByName(FieldName).Value = Value;
        }

        /// <summary>
        /// Can change only while the dataset is closed. CheckInactive closes it at design time or
        /// during updating and raises otherwise.
        /// </summary>
        internal void SetSparseArrays(bool Value)
        {
            CheckInactive();
            sparseArraysFlag = Value;
        }

        /// <summary>
        /// The provider-support methods from here on are virtual defaults. Each is reached through
        /// an explicit IProviderSupport member that only forwards to it. The defaults report no
        /// transaction, no SQL support, no table name or quote character, and no parameters,
        /// default order or indexes. The transaction, reset and setter hooks do nothing.
        /// </summary>
        protected internal virtual void PSEndTransaction(bool Commit)
        {
        }

        void IProviderSupport.PSEndTransaction(bool Commit)
        {
            PSEndTransaction(Commit);
        }

        /// <summary>
        /// Executing is unsupported here and raises SProviderExecuteNotSupported; descendants that
        /// can execute override this.
        /// </summary>
        protected internal virtual void PSExecute()
        {
            Unit.DatabaseError(SystemUnit.LoadResString(typeof(DBConstsUnit), "Elrevia.Vcl.DBConsts:SProviderExecuteNotSupported"), this);
        }

        void IProviderSupport.PSExecute()
        {
            PSExecute();
        }

        /// <summary>
        /// Raises SProviderSQLNotSupported. Descendants that run SQL override this and supply their
        /// own result.
        /// </summary>
        protected internal virtual int PSExecuteStatement([In] string ASQL, TParams AParams, ref object ResultSet)
        {
            int Result = 0;
            Unit.DatabaseError(SystemUnit.LoadResString(typeof(DBConstsUnit), "Elrevia.Vcl.DBConsts:SProviderSQLNotSupported"), this);
            return Result;
        }

        int IProviderSupport.PSExecuteStatement(string ASQL, TParams AParams, ref object ResultSet)
        {
            return PSExecuteStatement(ASQL, AParams, ref ResultSet);
        }

        protected internal virtual void PSGetAttributes(TList List)
        {
        }

        void IProviderSupport.PSGetAttributes(TList List)
        {
            PSGetAttributes(List);
        }

        protected internal virtual TIndexDef PSGetDefaultOrder() => null;

        TIndexDef IProviderSupport.PSGetDefaultOrder()
        {
            return PSGetDefaultOrder();
        }

        /// <summary>
        /// Builds the key-field list from the fields whose ProviderFlags include pfInKey, in field
        /// order, joined by semicolons. Example: flagged fields ID and Code give "ID;Code". With
        /// none flagged, the result stays null, not an empty string.
        /// </summary>
        protected internal virtual string PSGetKeyFields()
        {
            string Result = default;
            for (int I = 0; I < Fields.Count; I++)
            {
                if ((Fields[I].ProviderFlags & TProviderFlags.pfInKey) != 0)
                {
                    if (!string.IsNullOrEmpty(Result)) Result = Result + ";";
                    Result = Result + Fields[I].FieldName;
                }
            }
            return Result;
        }

        string IProviderSupport.PSGetKeyFields()
        {
            return PSGetKeyFields();
        }

        protected internal virtual TParams PSGetParams() => null;

        TParams IProviderSupport.PSGetParams()
        {
            return PSGetParams();
        }

        protected internal virtual string PSGetQuoteChar() => "";

        string IProviderSupport.PSGetQuoteChar()
        {
            return PSGetQuoteChar();
        }

        protected internal virtual string PSGetTableName() => "";

        string IProviderSupport.PSGetTableName()
        {
            return PSGetTableName();
        }

        protected internal virtual TIndexDefs PSGetIndexDefs(TIndexOptions IndexTypes) => null;

        TIndexDefs IProviderSupport.PSGetIndexDefs(TIndexOptions IndexTypes)
        {
            return PSGetIndexDefs(IndexTypes);
        }

        /// <summary>
        /// Wraps any exception as an EUpdateError carrying E's message, an empty second text and E
        /// itself as the inner exception. Prev's ErrorCode, or 0 when there is no Prev, is passed
        /// as the fourth argument.
        /// </summary>
        protected internal virtual EUpdateError PSGetUpdateException(System.Exception E, EUpdateError Prev)
        {
            int I;
            if (Prev != null) I = Prev.ErrorCode;
            else I = 0;
            return new EUpdateError(E.Message, "", 1, I, E);
        }

        EUpdateError IProviderSupport.PSGetUpdateException(System.Exception E, EUpdateError Prev)
        {
            return PSGetUpdateException(E, Prev);
        }

        protected internal virtual bool PSInTransaction() => false;

        bool IProviderSupport.PSInTransaction()
        {
            return PSInTransaction();
        }

        protected internal virtual bool PSIsSQLBased() => false;

        bool IProviderSupport.PSIsSQLBased()
        {
            return PSIsSQLBased();
        }

        protected internal virtual bool PSIsSQLSupported() => false;

        bool IProviderSupport.PSIsSQLSupported()
        {
            return PSIsSQLSupported();
        }

        protected internal virtual void PSReset()
        {
        }

        void IProviderSupport.PSReset()
        {
            PSReset();
        }

        protected internal virtual void PSSetParams(TParams AParams)
        {
        }

        void IProviderSupport.PSSetParams(TParams AParams)
        {
            PSSetParams(AParams);
        }

        protected internal virtual void PSSetCommandText([In] string CommandText)
        {
        }

        void IProviderSupport.PSSetCommandText(string CommandText)
        {
            PSSetCommandText(CommandText);
        }

        protected internal virtual void PSStartTransaction()
        {
        }

        void IProviderSupport.PSStartTransaction()
        {
            PSStartTransaction();
        }

        /// <summary>
        /// No record is applied by default, so the false result leaves the update to the caller.
        /// </summary>
        protected internal virtual bool PSUpdateRecord(TUpdateKind UpdateKind, TDataSet Delta) => false;

        bool IProviderSupport.PSUpdateRecord(TUpdateKind UpdateKind, TDataSet Delta)
        {
            return PSUpdateRecord(UpdateKind, Delta);
        }

        /// <summary>
        /// Empty hook for descendants that keep aggregate values.
        /// </summary>
        protected internal virtual void ResetAggField(TField Field)
        {
        }

        /// <summary>
        /// Binds or unbinds all fields, nested object fields included. The calculated-field size,
        /// blob count and internal-calc flag are reset first because BindFieldList rebuilds all
        /// three while walking the fields. Binding twice therefore gives the same totals instead of
        /// doubling them.
        /// </summary>
        protected internal void BindFields(bool Binding)
        {
            BindContext Context;
            Context.Binding = Binding;
            calcFieldsSize = 0;
            blobFieldCount = 0;
            hasInternalCalcFields = false;
            BindFieldList(this, ref Context, Fields);
        }

        /// <summary>
        /// A bookmark exists only when all of these hold: the dataset is bidirectional, it is
        /// browsing, editing or inserting, a record is in the active slot, and the active buffer is
        /// flagged bfCurrent. InitRecord, Insert and Append give new records bfInserted, bfBOF or
        /// bfEOF, so a record still being inserted has no bookmark.
        /// </summary>
        protected internal bool BookmarkAvailable()
        {
            if (IsUniDirectional) return false;
            else
            {
                TDataSetState LState = State;
                return (LState == TDataSetState.dsBrowse || LState == TDataSetState.dsEdit || LState == TDataSetState.dsInsert)
                    && !IsEmpty() && GetBookmarkFlag(ActiveBuffer()) == TBookmarkFlag.bfCurrent;
            }
        }

        /// <summary>
        /// Runs calculation and lookup logic for one record buffer and stores the buffer in
        /// calcBuffer, exposed as CalcBuffer. Except in dsInternalCalc state or on a unidirectional
        /// dataset, calculated values are first cleared and every lookup field updates its value.
        /// The OnCalcFields handler then runs in every case.
        /// </summary>
        protected internal virtual void CalculateFields(nint Buffer)
        {
            calcBuffer = Buffer;
            if (State != TDataSetState.dsInternalCalc && !IsUniDirectional)
            {
                ClearCalcFields(CalcBuffer);
                for (int I = 0; I < fields.Count; I++)
                {
                    TField Temp = fields[I];
                    if (Temp.FieldKind == TFieldKind.fkLookup) Temp.UpdateLookupValue();
                }
            }
            DoOnCalcFields();
        }

        /// <summary>
        /// Only dsInactive fails this check. A dataset in dsOpening passes here even though Active
        /// reads false.
        /// </summary>
        protected internal virtual void CheckActive()
        {
            if (State == TDataSetState.dsInactive) Unit.DatabaseError(SystemUnit.LoadResString(typeof(DBConstsUnit), "Elrevia.Vcl.DBConsts:SDataSetClosed"), this);
        }

        protected internal void CheckBiDirectional()
        {
            if (IsUniDirectional) Unit.DatabaseError(SystemUnit.LoadResString(typeof(DBConstsUnit), "Elrevia.Vcl.DBConsts:SDataSetUnidirectional"), this);
        }

        /// <summary>
        /// Checks a bound field against its definition. Each type is first reduced to its category
        /// in FieldTypeTable, so two types in the same category pass, and a category mismatch
        /// raises SFieldTypeMismatch with both type names. For BCD, bytes, var-bytes and reference
        /// fields, the field Size must also equal the definition's Size.
        /// </summary>
        protected internal virtual void CheckFieldCompatibility(TField Field, TFieldDef FieldDef)
        {
            // Types past the end of the table (ftTimeStamp, ftFMTBcd, ...) are their own category.
            if (((int)Field.DataType < Unit.FieldTypeTable.Length ? Unit.FieldTypeTable[(int)Field.DataType] : Field.DataType) != ((int)FieldDef.DataType < Unit.FieldTypeTable.Length ? Unit.FieldTypeTable[(int)FieldDef.DataType] : FieldDef.DataType))
            {
                Unit.DatabaseErrorFmt(SystemUnit.LoadResString(typeof(DBConstsUnit), "Elrevia.Vcl.DBConsts:SFieldTypeMismatch"),
                    new object[] { Field.DisplayName, Unit.FieldTypeNames[(int)Field.DataType], Unit.FieldTypeNames[(int)FieldDef.DataType] }, this);
            }
            TFieldType DataType = Field.DataType;
            if (DataType == TFieldType.ftBCD || DataType == TFieldType.ftBytes || DataType == TFieldType.ftVarBytes || DataType == TFieldType.ftReference)
            {
                if (Field.Size != FieldDef.Size)
                {
                    Unit.DatabaseErrorFmt(SystemUnit.LoadResString(typeof(DBConstsUnit), "Elrevia.Vcl.DBConsts:SFieldSizeMismatch"),
                        new object[] { Field.DisplayName, Field.Size, FieldDef.Size }, this);
                }
            }
        }

        /// <summary>
        /// Used by setters that need a closed dataset. While designing or updating, an open dataset
        /// is closed quietly; otherwise an open dataset raises SDataSetOpen. A closed dataset
        /// passes with no effect.
        /// </summary>
        protected internal virtual void CheckInactive()
        {
            if (Active) if ((TComponentHelper.get_ComponentState(this) & (TComponentState.csUpdating | TComponentState.csDesigning)) != 0) Close();
                else Unit.DatabaseError(SystemUnit.LoadResString(typeof(DBConstsUnit), "Elrevia.Vcl.DBConsts:SDataSetOpen"), this);
        }

        /// <summary>
        /// Empties the window: no filled buffers, active slot 0, cursor position unknown (-1), and
        /// both Bof and Eof true. The record buffers themselves stay allocated.
        /// </summary>
        protected internal virtual void ClearBuffers()
        {
            filledBuffers = 0;
            activeRecord = 0;
            currentRecord = -1;
            bofFlag = true;
            eofFlag = true;
        }

        protected internal virtual void ClearCalcFields(nint Buffer)
        {
        }

        protected internal virtual void CloseBlob(TField Field)
        {
        }

        /// <summary>
        /// Undoes an open in a fixed order. Block reading ends and the cursor flag drops. Field
        /// buffers and the window are cleared, and every record buffer is freed through
        /// SetBufListSize(0) before InternalClose runs. bufferCount and DefaultFields reset, so the
        /// next open sizes and decides afresh.
        /// </summary>
        protected internal virtual void CloseCursor()
        {
            BlockReadSize = 0;
            cursorOpenFlag = false;
            FreeFieldBuffers();
            ClearBuffers();
            SetBufListSize(0);
            InternalClose();
            bufferCount = 0;
            defaultFieldsFlag = false;
        }

        /// <summary>
        /// Creates fields from definitions. In object view only the top-level definitions are
        /// walked, each creating its field with an empty name. Otherwise the flat FieldDefList is
        /// used with each entry's listed name, and ADT, array, reference and nested-dataset
        /// definitions are skipped. Unknown types are skipped, and hidden columns are skipped
        /// unless HiddenFields is set. Key flags are then marked from PSGetKeyFields.
        /// </summary>
        protected internal virtual void CreateFields()
        {
            if (ObjectView)
            {
                int Count = FieldDefs.Count;
                for (int I = 0; I < Count; I++)
                {
                    TFieldDef FieldDef = FieldDefs[I];
                    if (FieldDef.DataType != TFieldType.ftUnknown)
                        if ((FieldDef.Attributes & TFieldAttributes.faHiddenCol) == 0 || FieldDefs.HiddenFields)
                            FieldDef.CreateField(this, null, "", true);
                }
            }
            else
            {
                int Count = FieldDefList.Count;
                for (int I = 0; I < Count; I++)
                {
                    TFieldDef FieldDef = FieldDefList[I];
                    if (FieldDef.DataType != TFieldType.ftUnknown)
                    {
                        TFieldType DataType = FieldDef.DataType;
                        if (DataType != TFieldType.ftADT && DataType != TFieldType.ftArray && DataType != TFieldType.ftReference && DataType != TFieldType.ftDataSet)
                            if ((FieldDef.Attributes & TFieldAttributes.faHiddenCol) == 0 || FieldDefs.HiddenFields)
                                FieldDef.CreateField(this, null, FieldDefList.get_Strings(I), true);
                    }
                }
            }
            MarkKeyFields(this);
        }

        /// <summary>
        /// Creates a dataset of NestedDataSetClass owned by the dataset field, switches it to
        /// object view and attaches it to the field. If either assignment raises, the new dataset
        /// is freed before the exception continues, so the caller never receives a half-attached
        /// dataset.
        /// </summary>
        protected internal virtual TDataSet CreateNestedDataSet(TDataSetField DataSetField)
        {
            TDataSet Result = NestedDataSetClass.CreateDataSet(DataSetField) as TDataSet;
            try
            {
                Result.ObjectView = true;
                Result.DataSetField = DataSetField;
            }
            catch
            {
                Result.Free();
                throw;
            }
            return Result;
        }

        /// <summary>
        /// Converts one field value between the caller's layout and the native record layout. With
        /// ToNative true, Source holds the caller's value and Dest receives the native one; with
        /// false it goes the other way. Types not listed are left unconverted. Dates, times and
        /// date-times pass through a time stamp: natively, a date keeps only the day count, a time
        /// keeps only the time part, and a date-time is stored as a millisecond count held in a
        /// double.
        /// </summary>
        protected internal virtual void DataConvert(TField Field, nint Source, nint Dest, bool ToNative)
        {
            int I;
            ushort Len;
            byte[] B;
            TTimeStamp TS;
            switch (Field.DataType)
            {
                case TFieldType.ftBCD:
                    if (ToNative)
                    {
                        // The 8-byte currency read from Source becomes a BCD with precision 32 and
                        // the field's Size as scale, and its 34-byte image is copied to Dest. With
                        // Size 2, for example, the value keeps two decimal places.
                        TBcd Bcd = new TBcd(Currency.FromOACurrency(Marshal.ReadInt64(Source)), 32, Field.Size);
                        Bcd.CloneDigits();
                        B = TBcd.ToBytes(Bcd);
                        Marshal.Copy(B, 0, Dest, 34);
                    }
                    else
                    {
                        B = new byte[34];
                        // The reverse reads the 34-byte BCD image and writes it back as an 8-byte
                        // currency value.
                        Marshal.Copy(Source, B, 0, 34);
                        Currency C = (Currency)TBcd.FromBytes(B);
                        Marshal.WriteInt64(Dest, C.ToOACurrency());
                    }
                    break;
                case TFieldType.ftDate:
                    if (ToNative)
                    {
                        TS = SysUtilsUnit.DateTimeToTimeStamp((TDateTime)System.BitConverter.Int64BitsToDouble(Marshal.ReadInt64(Source)));
                        Marshal.WriteInt32(Dest, TS.Date);
                    }
                    else
                    {
                        // Only the day count is stored natively, so the time part is zero when the
                        // value is rebuilt.
                        TS.Time = 0;
                        TS.Date = Marshal.ReadInt32(Source);
                        Marshal.WriteInt64(Dest, System.BitConverter.DoubleToInt64Bits((double)SysUtilsUnit.TimeStampToDateTime(TS)));
                    }
                    break;
                case TFieldType.ftTime:
                    if (ToNative)
                    {
                        TS = SysUtilsUnit.DateTimeToTimeStamp((TDateTime)System.BitConverter.Int64BitsToDouble(Marshal.ReadInt64(Source)));
                        Marshal.WriteInt32(Dest, TS.Time);
                    }
                    else
                    {
                        TS.Time = Marshal.ReadInt32(Source);
                        TS.Date = 693594;
                        Marshal.WriteInt64(Dest, System.BitConverter.DoubleToInt64Bits((double)SysUtilsUnit.TimeStampToDateTime(TS)));
                    }
                    break;
                case TFieldType.ftDateTime:
                    if (ToNative)
                    {
                        // The double read from Source is a date-time. It is turned into a time
                        // stamp and then into a millisecond total, which is what the native buffer
                        // stores.
                        double RealSize = (double)SysUtilsUnit.TimeStampToMSecs(SysUtilsUnit.DateTimeToTimeStamp((TDateTime)System.BitConverter.Int64BitsToDouble(Marshal.ReadInt64(Source))));
                        // A NaN or infinite millisecond total is refused with OverflowException
                        // before anything is written to Dest.
                        if (double.IsNaN(RealSize) || double.IsInfinity(RealSize)) throw new System.OverflowException();
                        Marshal.WriteInt64(Dest, System.BitConverter.DoubleToInt64Bits(RealSize));
                    }
                    else
                    {
                        TS = SysUtilsUnit.MSecsToTimeStamp(SystemUnit.DoubleToComp(System.BitConverter.Int64BitsToDouble(Marshal.ReadInt64(Source))));
                        Marshal.WriteInt64(Dest, System.BitConverter.DoubleToInt64Bits((double)SysUtilsUnit.TimeStampToDateTime(TS)));
                    }
                    break;
                case TFieldType.ftBytes:
                    Field.CopyData(Source, Dest);
                    break;
                case TFieldType.ftVarBytes:
                    // The native var-bytes layout is a 2-byte length followed by the data.
                    // Example: with dataLength 5, the length 5 goes to bytes 0 and 1 and the five
                    // data bytes to bytes 2 to 6. The reverse reads the length, records it in
                    // dataLength and copies that many bytes from offset 2.
                    if (ToNative)
                    {
                        Len = (ushort)((TVarBytesField)Field).dataLength;
                        B = System.BitConverter.GetBytes(Len);
                        Marshal.Copy(B, 0, Dest, 2);
                        for (I = 0; I < Len; I++)
                            Marshal.WriteByte(Dest, I + 2, Marshal.ReadByte(Source, I));
                    }
                    else
                    {
                        Len = (ushort)Marshal.ReadInt16(Source);
                        ((TVarBytesField)Field).dataLength = Len;
                        for (I = 0; I < Len; I++)
                            Marshal.WriteByte(Dest, I, Marshal.ReadByte(Source, I + 2));
                    }
                    break;
                // Time stamps and FMTBcd values are passed through CopyData in both directions,
                // with no change of layout.
                case TFieldType.ftTimeStamp:
                    Field.CopyData(Source, Dest);
                    break;
                case TFieldType.ftFMTBcd:
                    Field.CopyData(Source, Dest);
                    break;
            }
        }

        /// <summary>
        /// Central dispatcher for dataset notifications. Each event first updates local state.
        /// Field changes mark data and internal-calc fields modified and trigger recalculation,
        /// list and property changes mark field lists or definitions out of date, browse checks
        /// reach nested datasets, and scrolls reach nested datasets. The event then goes to each
        /// attached source and to the designer, unless controls are disabled or block reading is
        /// active.
        /// </summary>
        protected internal virtual void DataEvent(TDataEvent Event, object Info)
        {
            DataEventContext Sender;
            Sender.Info = Info;
            Sender.Event = Event;
            bool Notify = !(ControlsDisabled() || State == TDataSetState.dsBlockRead);
            switch (Sender.Event)
            {
                case TDataEvent.deFieldChange:
                    TFieldKind Kind = ((TField)Sender.Info).FieldKind;
                    if (Kind == TFieldKind.fkData || Kind == TFieldKind.fkInternalCalc) SetModified(true);
                    HandleFieldChange(ref Sender, this);
                    break;
                case TDataEvent.deFieldListChange:
                    FieldList.Updated = false;
                    break;
                case TDataEvent.dePropertyChange:
                    FieldDefs.Updated = false;
                    break;
                case TDataEvent.deCheckBrowseMode:
                    CheckNestedBrowseMode(this);
                    break;
                case TDataEvent.deDataSetChange:
                case TDataEvent.deDataSetScroll:
                    HandleDataSetScroll(ref Sender, this);
                    break;
                case TDataEvent.deLayoutChange:
                    FieldList.Updated = false;
                    // A layout change while controls are disabled is kept in pendingLayoutEvent,
                    // so EnableControls sends it once the last DisableControls is undone.
                    if (ControlsDisabled()) pendingLayoutEvent = TDataEvent.deLayoutChange;
                    break;
                case TDataEvent.deUpdateState:
                    // Even with controls disabled, a state change goes out as
                    // deDisabledStateChange carrying whether the dataset is open. Sources can
                    // follow opening and closing while other events are held back, and a full
                    // layout change is queued for EnableControls.
                    if (ControlsDisabled())
                    {
                        Sender.Event = TDataEvent.deDisabledStateChange;
                        Sender.Info = State != TDataSetState.dsInactive;
                        Notify = true;
                        pendingLayoutEvent = TDataEvent.deLayoutChange;
                    }
                    break;
            }
            if (Notify)
            {
                int Count = dataSources.Count;
                for (int I = 0; I < Count; I++)
                    (dataSources.get_Items(I) as TDataSource).RaiseDataEvent(Sender.Event, Sender.Info);
                if (designer != null) designer.DataEvent(Sender.Event, Sender.Info);
            }
        }

        protected internal virtual void DefChanged(object Sender)
        {
        }

        /// <summary>
        /// nestedDataSetList is only emptied, not freed, so the same list object is used again
        /// later.
        /// </summary>
        protected internal virtual void DestroyFields()
        {
            fields.Clear();
            if (nestedDataSetList != null) nestedDataSetList.Clear();
        }

        /// <summary>
        /// Each Do* method below calls its handler when one is assigned; descendants override these
        /// methods to add behaviour around the events.
        /// </summary>
        protected internal virtual void DoAfterCancel()
        {
            if (afterCancelHandler != null) afterCancelHandler(this);
        }

        protected internal virtual void DoAfterClose()
        {
            if (afterCloseHandler != null) afterCloseHandler(this);
        }

        protected internal virtual void DoAfterDelete()
        {
            if (afterDeleteHandler != null) afterDeleteHandler(this);
        }

        protected internal virtual void DoAfterEdit()
        {
            if (afterEditHandler != null) afterEditHandler(this);
        }

        protected internal virtual void DoAfterInsert()
        {
            if (afterInsertHandler != null) afterInsertHandler(this);
        }

        protected internal virtual void DoAfterOpen()
        {
            if (afterOpenHandler != null) afterOpenHandler(this);
            // Opening a dataset with a record in the active slot also counts as a scroll, so
            // AfterScroll follows AfterOpen in that case.
            if (!IsEmpty()) DoAfterScroll();
        }

        protected internal virtual void DoAfterPost()
        {
            if (afterPostHandler != null) afterPostHandler(this);
        }

        protected internal virtual void DoAfterRefresh()
        {
            if (afterRefreshHandler != null) afterRefreshHandler(this);
        }

        protected internal virtual void DoAfterScroll()
        {
            if (afterScrollHandler != null) afterScrollHandler(this);
        }

        protected internal virtual void DoBeforeCancel()
        {
            if (beforeCancelHandler != null) beforeCancelHandler(this);
        }

        protected internal virtual void DoBeforeClose()
        {
            if (beforeCloseHandler != null) beforeCloseHandler(this);
        }

        protected internal virtual void DoBeforeDelete()
        {
            if (beforeDeleteHandler != null) beforeDeleteHandler(this);
        }

        protected internal virtual void DoBeforeEdit()
        {
            if (beforeEditHandler != null) beforeEditHandler(this);
        }

        protected internal virtual void DoBeforeInsert()
        {
            if (beforeInsertHandler != null) beforeInsertHandler(this);
        }

        protected internal virtual void DoBeforeOpen()
        {
            if (beforeOpenHandler != null) beforeOpenHandler(this);
        }

        protected internal virtual void DoBeforePost()
        {
            if (beforePostHandler != null) beforePostHandler(this);
        }

        protected internal virtual void DoBeforeRefresh()
        {
            if (beforeRefreshHandler != null) beforeRefreshHandler(this);
        }

        protected internal virtual void DoBeforeScroll()
        {
            if (beforeScrollHandler != null) beforeScrollHandler(this);
        }

        protected internal virtual void DoOnCalcFields()
        {
            if (calcFieldsHandler != null) calcFieldsHandler(this);
        }

        protected internal virtual void DoOnNewRecord()
        {
            if (newRecordHandler != null) newRecordHandler(this);
        }

        protected internal TField FieldByNumber(int FieldNo)
        {
            return fields.FieldByNumber(FieldNo);
        }

        protected internal virtual bool FindRecord(bool Restart, bool GoForward) => false;

        protected internal virtual void FreeFieldBuffers()
        {
            for (int I = 0; I < fields.Count; I++) fields[I].FreeBuffers();
        }

        protected internal virtual object GetAggregateValue(TField Field) => VariantsUnit.Null();

        protected internal virtual int GetAggRecordCount(TGroupPosInd Grp) => 0;

        /// <summary>
        /// Marks the window as holding exactly one record in slot 0, with the cursor on it and
        /// neither end reached. The callers first place the fetched record in slot 0.
        /// </summary>
        protected internal virtual void ActivateBuffers()
        {
            filledBuffers = 1;
            activeRecord = 0;
            currentRecord = 0;
            bofFlag = false;
            eofFlag = false;
        }

        /// <summary>
        /// A bookmark's bytes carried as a string, one byte to one character, so that every byte
        /// comes back as it was (the ANSI conversions are UTF-8 under Mono).
        /// </summary>
        internal static string BookmarkToStr(nint Bookmark, int Size)
        {
            char[] chars = new char[Size];
            for (int i = 0; i < Size; i++) chars[i] = (char)Marshal.ReadByte(Bookmark, i);
            return new string(chars);
        }

        /// <summary>The bytes of a bookmark string in a new block (zero-ended), freed with FreeHGlobal.</summary>
        internal static nint StrToBookmark(string Value)
        {
            // A null string gives a zero pointer, which GotoBookmark ignores.
            if (Value == null) return 0;
            nint Result = Marshal.AllocHGlobal(Value.Length + 1);
            StrToBytes(Value, Result);
            Marshal.WriteByte(Result, Value.Length, 0);
            return Result;
        }

        /// <summary>A string's characters written to Dest one byte a character, as a bookmark's are carried.</summary>
        internal static void StrToBytes(string Value, nint Dest)
        {
            // Each character is cut to its low byte, undoing the widening in BookmarkToStr; a
            // character above 255 would lose its high byte.
            for (int i = 0; i < Value.Length; i++) Marshal.WriteByte(Dest, i, (byte)Value[i]);
        }

        /// <summary>A string's characters as bytes, one byte a character (a binary blob's value as it is carried).</summary>
        internal static byte[] StrToBytes(string Value)
        {
            // A null string gives an empty array.
            byte[] Result = new byte[Value?.Length ?? 0];
            for (int i = 0; i < Result.Length; i++) Result[i] = (byte)Value[i];
            return Result;
        }

        /// <summary>The first Size bytes carried as a string, one character a byte, as BookmarkToStr carries a bookmark's.</summary>
        internal static string BytesToStr(byte[] Bytes, int Size)
        {
            char[] chars = new char[Size];
            for (int i = 0; i < Size; i++) chars[i] = (char)Bytes[i];
            return new string(chars);
        }

        /// <summary>
        /// The bookmark is copied into a zero-filled temporary block of BookmarkSize bytes, read
        /// back as a string of the same length, and the block is freed before returning. Without an
        /// available bookmark, the result is the empty string.
        /// </summary>
        protected internal virtual string GetBookmarkStr()
        {
            if (BookmarkAvailable())
            {
                nint TempBookmark = Marshal.AllocHGlobal(BookmarkSize);
                try
                {
                    DBCommonUnit.InitializeBuffer(TempBookmark, BookmarkSize, 0);
                    GetBookmarkData(ActiveBuffer(), ref TempBookmark);
                    return BookmarkToStr(TempBookmark, BookmarkSize);
                }
                finally
                {
                    Marshal.FreeHGlobal(TempBookmark);
                }
            }
            else return "";
        }

        /// <summary>
        /// Calculates fields for Buffer while State reports dsCalcFields, and restores the previous
        /// state in a finally block even if calculation raises. Nothing happens unless there are
        /// calculated fields (calcFieldsSize above zero) or internal calc fields. For an inactive
        /// dataset, eofFlag is cleared for the duration and restored in the same finally block.
        /// </summary>
        protected internal virtual void GetCalcFields(nint Buffer)
        {
            TDataSetState SaveState;
            bool SaveEof = default;
            if (stateValue == TDataSetState.dsInactive)
            {
                SaveEof = eofFlag;
                eofFlag = false;
            }
            if (calcFieldsSize > 0 || hasInternalCalcFields)
            {
                SaveState = stateValue;
                stateValue = TDataSetState.dsCalcFields;
                try
                {
                    CalculateFields(Buffer);
                }
                finally
                {
                    stateValue = SaveState;
                    if (stateValue == TDataSetState.dsInactive) eofFlag = SaveEof;
                }
            }
        }

        protected internal virtual bool GetCanModify() => true;

        protected internal virtual TDataSource GetDataSource() => null;

        /// <summary>
        /// The field class is taken from DefaultFieldClasses at the type's ordinal; descendants
        /// override to substitute their own classes.
        /// </summary>
        protected internal virtual TField.FieldClass GetFieldClass(TFieldType FieldType) => Unit.DefaultFieldClasses[(int)FieldType];

        /// <summary>
        /// Qualifies a field name with its parents' names, outermost first, skipping array parents
        /// and unnamed ones. Example: Street inside ADT Address inside ADT Customer gives
        /// "Customer.Address.Street". If Address were an array field, the result would be
        /// "Customer.Street".
        /// </summary>
        protected internal virtual string GetFieldFullName(TField Field)
        {
            string Result = Field.FieldName;
            TObjectField ParentField = Field.ParentField;
            while (ParentField != null)
            {
                if (ParentField.DataType != TFieldType.ftArray && !ParentField.UnNamed)
                {
                    Result = SysUtilsUnit.Format("%s.%s", new object[] { ParentField.FieldName, Result });
                }
                ParentField = ParentField.ParentField;
            }
            return Result;
        }

        /// <summary>
        /// Reads Field as seen in another state by setting stateValue to State for the read and
        /// restoring it in a finally block. No DataEvent is raised by the switch. Only data and
        /// internal-calc fields are read; other kinds give Null.
        /// </summary>
        protected internal virtual object GetStateFieldValue(TDataSetState State, TField Field)
        {
            TDataSetState SaveState;
            TFieldKind Kind = Field.FieldKind;
            if (Kind == TFieldKind.fkData || Kind == TFieldKind.fkInternalCalc)
            {
                SaveState = stateValue;
                stateValue = State;
                try
                {
                    return Field.AsVariant;
                }
                finally
                {
                    stateValue = SaveState;
                }
            }
            else return VariantsUnit.Null();
        }

        protected internal virtual bool GetIsIndexField(TField Field) => false;

        /// <summary>
        /// Returns a copy of IndexDefs, after IndexDefs.Update, keeping only the entries whose
        /// Options share a bit with IndexTypes (all of them when IndexTypes is zero) and whose
        /// every field name resolves through GetFieldList. An unexpected failure clears the copy.
        /// An empty copy is freed and null is returned, as it is when the source has no entries.
        /// </summary>
        protected internal TIndexDefs GetIndexDefs(TIndexDefs IndexDefs, TIndexOptions IndexTypes)
        {
            TIndexDefs Result = null;
            try
            {
                IndexDefs.Update();
                if (IndexDefs.Count == 0) return null;
                Result = new TIndexDefs(null);
                Result.Assign(IndexDefs);
                for (int I = Result.Count - 1; I >= 0; I--)
                {
                    if (IndexTypes != 0 && (Result[I].Options & IndexTypes) == 0) Result[I].Free();
                    else
                    {
                        try
                        {
                            GetFieldList(null, Result[I].Fields);
                        }
                        catch
                        {
                            Result[I].Free();
                        }
                    }
                }
            }
            catch
            {
                Result?.Clear();
            }
            if (Result != null && Result.Count == 0)
            {
                Result.Free();
                Result = null;
            }
            return Result;
        }

        /// <summary>
        /// Fetches forward until the window is full or no record follows, and returns how many
        /// records were added.
        /// </summary>
        protected internal virtual int GetNextRecords()
        {
            int Result = 0;
            while (filledBuffers < bufferCount && GetNextRecord()) Result++;
            return Result;
        }

        /// <summary>
        /// Fetches the record after the last buffered one into the spare slot. The cursor is first
        /// placed on the last filled buffer; for an empty window of a nested dataset, the parent's
        /// cursor is synchronised instead. On success the window grows by one, or, when full, the
        /// oldest buffer rotates into the spare position; currentRecord then points at the new
        /// record. On failure the cursor position is marked unknown.
        /// </summary>
        protected internal virtual bool GetNextRecord()
        {
            bool Result;
            TGetMode GetMode = TGetMode.gmNext;
            if (filledBuffers > 0)
            {
                SetCurrentRecord(filledBuffers - 1);
                // While an inserted record sits in the active slot flagged bfCurrent and the
                // cursor is on it, the record at the cursor is fetched instead of the one after
                // it.
                if (State == TDataSetState.dsInsert && currentRecord == activeRecord && GetBookmarkFlag(ActiveBuffer()) == TBookmarkFlag.bfCurrent)
                {
                    GetMode = TGetMode.gmCurrent;
                }
            }
            else if (DataSetField != null && DataSetField.DataSet.State != TDataSetState.dsInsert)
                DataSetField.DataSet.UpdateCursorPos();
            Result = GetRecord(this[filledBuffers], GetMode, true) == TGetResult.grOK;
            if (Result)
            {
                // Example with bufferCount 3 and filledBuffers 3: the record fetched into slot 3
                // ends in slot 2 after MoveBuffer(0, 3), and the old slot-0 record becomes the
                // spare.
                if (filledBuffers == 0) ActivateBuffers();
                else if (filledBuffers < bufferCount) filledBuffers++;
                else MoveBuffer(0, filledBuffers);
                currentRecord = filledBuffers - 1;
                Result = true;
            }
            else CursorPosChanged();
            return Result;
        }

        /// <summary>
        /// The backward counterpart of GetNextRecords; a unidirectional dataset adds nothing and
        /// returns 0.
        /// </summary>
        protected internal virtual int GetPriorRecords()
        {
            int Result = 0;
            if (!IsUniDirectional) while (filledBuffers < bufferCount && GetPriorRecord()) Result++;
            return Result;
        }

        /// <summary>
        /// Fetches the record before the first buffered one into the spare slot and rotates it to
        /// slot 0. If the window was not full, it grows and activeRecord rises by one, so it keeps
        /// pointing at the same record. If it was full, the last record drops into the spare
        /// position and activeRecord keeps its index. Example: a full window with activeRecord 0
        /// ends with the new record in slot 0 as the active record. Raises on a unidirectional
        /// dataset.
        /// </summary>
        protected internal virtual bool GetPriorRecord()
        {
            CheckBiDirectional();
            if (filledBuffers > 0) SetCurrentRecord(0);
            bool Result = GetRecord(this[filledBuffers], TGetMode.gmPrior, true) == TGetResult.grOK;
            if (Result)
            {
                if (filledBuffers == 0) ActivateBuffers();
                else
                {
                    MoveBuffer(filledBuffers, 0);
                    if (filledBuffers < bufferCount)
                    {
                        filledBuffers++;
                        activeRecord++;
                    }
                }
                currentRecord = 0;
            }
            else CursorPosChanged();
            return Result;
        }

        protected internal virtual int GetRecordCount() => -1;

        protected internal virtual int GetRecNo() => -1;

        /// <summary>
        /// Loads the field definitions. With an open cursor, or when the designer reports the
        /// dataset was active, InternalInitFieldDefs reads them directly. Otherwise a cursor is
        /// opened only to read the definitions, and a finally block closes it again even if reading
        /// fails.
        /// </summary>
        protected internal virtual void InitFieldDefs()
        {
            if (IsCursorOpen() || (designer != null && designer.WasActive)) InternalInitFieldDefs();
            else
            {
                try
                {
                    OpenCursor(true);
                }
                finally
                {
                    CloseCursor();
                }
            }
        }

        /// <summary>
        /// Builds definitions from the existing fields, but only when none exist yet. Both update
        /// counts are raised before building and lowered in a finally block, so they stay balanced
        /// even if building raises.
        /// </summary>
        protected internal void InitFieldDefsFromFields()
        {
            if (FieldDefs.Count == 0)
            {
                FieldDefs.internalUpdateCount++;
                FieldDefs.BeginUpdate();
                try
                {
                    AddFieldDefsFromFields(fields, FieldDefs);
                }
                finally
                {
                    FieldDefs.EndUpdate();
                    FieldDefs.internalUpdateCount--;
                }
            }
        }

        /// <summary>
        /// Prepares a blank record: the descendant initialises the buffer, calculated values are
        /// cleared, and the buffer is flagged bfInserted. Insert and Append change the flag
        /// afterwards when the record needs a BOF or EOF position.
        /// </summary>
        protected internal virtual void InitRecord(nint Buffer)
        {
            InternalInitRecord(Buffer);
            ClearCalcFields(Buffer);
            SetBookmarkFlag(Buffer, TBookmarkFlag.bfInserted);
        }

        protected internal virtual void InternalCancel()
        {
        }

        protected internal virtual void InternalEdit()
        {
        }

        protected internal virtual void InternalInsert()
        {
        }

        protected internal virtual void InternalRefresh()
        {
        }

        /// <summary>
        /// After streaming, an Active value read from the stream (kept in activateOnLoad by
        /// SetActive) takes effect here. At design time an open failure goes to
        /// InternalHandleException and loading continues; otherwise it propagates.
        /// </summary>
        protected internal virtual void Loaded()
        {
            TComponentHelper.Loaded(this);
            try
            {
                if (activateOnLoad) Active = true;
            }
            catch
            {
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0) InternalHandleException();
                else throw;
            }
        }

        void IComponentDesignHooks.Loaded()
        {
            Loaded();
        }

        /// <summary>
        /// With InfoQuery, only field definitions are read and no cursor is opened. Otherwise the
        /// cursor opens now, unless the state is dsOpening, in which case OpenCursorComplete opens
        /// it later.
        /// </summary>
        protected internal virtual void OpenCursor([DefaultParameterValue(false)] bool InfoQuery)
        {
            if (InfoQuery) InternalInitFieldDefs();
            else if (State != TDataSetState.dsOpening) OpenInternal();
        }

        /// <summary>
        /// Finishes an open started by SetActive, performing a deferred open when the state is
        /// still dsOpening. The finally block settles the state whatever happened. With
        /// cursorOpenFlag set, the dataset goes to browse and AfterOpen fires. Otherwise it returns
        /// to inactive, the cursor is closed, and any exception continues.
        /// </summary>
        protected internal void OpenCursorComplete()
        {
            try
            {
                if (State == TDataSetState.dsOpening) OpenInternal();
            }
            finally
            {
                if (cursorOpenFlag)
                {
                    SetState(TDataSetState.dsBrowse);
                    DoAfterOpen();
                }
                else
                {
                    SetState(TDataSetState.dsInactive);
                    CloseCursor();
                }
            }
        }

        /// <summary>
        /// Opens a nested dataset's parent when the parent's cursor is closed, with this dataset
        /// reporting dsOpening during that open and dsInactive after it. The parent's cursor is
        /// then synchronised to its active record, unless the parent is inserting.
        /// </summary>
        protected internal void OpenParentDataSet(TDataSet ParentDataSet)
        {
            if (!ParentDataSet.IsCursorOpen())
            {
                stateValue = TDataSetState.dsOpening;
                try
                {
                    ParentDataSet.Open();
                }
                finally
                {
                    stateValue = TDataSetState.dsInactive;
                }
            }
            if (ParentDataSet.State != TDataSetState.dsInsert) ParentDataSet.UpdateCursorPos();
        }

        /// <summary>
        /// Each internal calculated field is assigned its own value, which sends the value through
        /// the field's setter again.
        /// </summary>
        protected internal virtual void RefreshInternalCalcFields(nint Buffer)
        {
            int Count = FieldCount;
            for (int I = 0; I < Count; I++)
            {
                TField Temp = Fields[I];
                if (Temp.FieldKind == TFieldKind.fkInternalCalc) Temp.Value = Temp.Value;
            }
        }

        /// <summary>
        /// Undoes SetTempState: restores the saved state, lowers the disable counter raised there,
        /// and clears Modified. It sends none of the events that EnableControls would, so the two
        /// methods are called as a pair.
        /// </summary>
        protected internal void RestoreState([In] TDataSetState Value)
        {
            stateValue = Value;
            disableControlsCount--;
            modifiedFlag = false;
        }

        protected internal virtual void BlockReadNext() => MoveBy(1);

        /// <summary>
        /// Opens or closes the dataset. While the component is being read from a stream, the value
        /// is only stored for Loaded. Opening fires BeforeOpen, opens the cursor and then completes
        /// the open even if OpenCursor raised, unless the state was left at dsOpening to finish
        /// later. Closing switches to inactive before the cursor is released; BeforeClose and
        /// AfterClose fire except during destruction.
        /// </summary>
        protected internal virtual void SetActive(bool Value)
        {
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csReading) != 0) activateOnLoad = Value;
            else if (Active != Value) if (Value)
                {
                    DoBeforeOpen();
                    try
                    {
                        OpenCursor(false);
                    }
                    finally
                    {
                        if (State != TDataSetState.dsOpening) OpenCursorComplete();
                    }
                }
                else
                {
                    if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDestroying) == 0) DoBeforeClose();
                    SetState(TDataSetState.dsInactive);
                    CloseCursor();
                    if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDestroying) == 0) DoAfterClose();
                }
        }

        /// <summary>
        /// The string becomes a temporary byte block, which the finally block frees whether or not
        /// GotoBookmark succeeds.
        /// </summary>
        protected internal virtual void SetBookmarkStr([In] string Value)
        {
            nint TempBookmark = default;
            try
            {
                TempBookmark = StrToBookmark(Value);
                GotoBookmark(TempBookmark);
            }
            finally
            {
                Marshal.FreeHGlobal(TempBookmark);
            }
        }

        /// <summary>
        /// A positive size requires an open dataset and enters dsBlockRead, in which DataEvent
        /// holds back source notifications and Next moves through BlockReadNext. Zero or a negative
        /// value returns to browse if block reading was active.
        /// </summary>
        protected internal virtual void SetBlockReadSize(int Value)
        {
            if (Value > 0)
            {
                CheckActive();
                SetState(TDataSetState.dsBlockRead);
            }
            else if (State == TDataSetState.dsBlockRead) SetState(TDataSetState.dsBrowse);
            blockReadSize = Value;
        }

        /// <summary>
        /// Resizes the buffer list to Value slots, with negative sizes treated as zero. Shrinking
        /// keeps the first Value pointers and frees the rest through FreeRecordBuffer. Growing
        /// keeps the existing pointers and fills the new slots through AllocRecordBuffer; for
        /// example, 4 slots grown to 6 allocate slots 4 and 5. If an allocation raises, the cleanup
        /// loop runs, the exception continues, and buffers is not replaced.
        /// </summary>
        protected internal virtual void SetBufListSize(int Value)
        {
            int OldSize = buffers != null ? buffers.Length : 0;
            if (OldSize != Value)
            {
                nint[] NewList = null;
                if (Value <= 0) Value = 0;
                if (OldSize > Value)
                {
                    if (Value != 0)
                    {
                        NewList = new nint[Value];
                        System.Array.Copy(buffers, NewList, Value);
                    }
                    for (int I = Value; I < OldSize; I++) FreeRecordBuffer(ref buffers[I]);
                }
                else
                {
                    NewList = new nint[Value];
                    if (OldSize != 0) System.Array.Copy(buffers, NewList, OldSize);
                    int I = OldSize;
                    try
                    {
                        for (; I < Value; I++) NewList[I] = AllocRecordBuffer();
                    }
                    catch
                    {
                        while (I > OldSize)
                        {
                            FreeRecordBuffer(ref NewList[I]);
                            I--;
                        }
                        throw;
                    }
                }
                buffers = NewList;
            }
        }

        /// <summary>
        /// Reorders a field at design time. A component that is not in the field list keeps its
        /// place; a component that is not a TField makes the cast raise.
        /// </summary>
        protected internal virtual void SetChildOrder(System.ComponentModel.Component Component, int Order)
        {
            TField Field = (TField)Component;
            if (fields.IndexOf(Field) >= 0) Field.set_Index(Order);
        }

        void IComponentDesignHooks.SetChildOrder(System.ComponentModel.Component Component, int Order)
        {
            SetChildOrder(Component, Order);
        }

        /// <summary>
        /// Moves the underlying cursor to match buffer Index, using that buffer's bookmark flag.
        /// Current and inserted records are located directly, a BOF placeholder goes to the first
        /// record and an EOF placeholder to the last. currentRecord caches which buffer the cursor
        /// matches, so the work is skipped when it already matches, except for nested datasets,
        /// whose parent is resynchronised first.
        /// </summary>
        protected internal virtual void SetCurrentRecord(int Index)
        {
            if (currentRecord != Index || dataSetFieldLink != null)
            {
                if (DataSetField != null && DataSetField.DataSet.State != TDataSetState.dsInsert) DataSetField.DataSet.UpdateCursorPos();
                if (!IsUniDirectional)
                {
                    nint Buffer = buffers[Index];
                    switch (GetBookmarkFlag(Buffer))
                    {
                        case TBookmarkFlag.bfCurrent:
                        case TBookmarkFlag.bfInserted:
                            InternalSetToRecord(Buffer);
                            break;
                        case TBookmarkFlag.bfBOF:
                            InternalFirst();
                            break;
                        case TBookmarkFlag.bfEOF:
                            InternalLast();
                            break;
                    }
                }
                currentRecord = Index;
            }
        }

        /// <summary>
        /// Attaches this dataset to a parent's dataset field, making it nested. Linking to itself,
        /// or to a dataset whose data source points back here, raises SCircularDataLink. A class
        /// not derived from the parent's NestedDataSetClass raises SNestedDataSetClass. The dataset
        /// is then closed, released from its old field and registered with the new one, and
        /// reopened when the parent is open. Passing null only detaches.
        /// </summary>
        protected internal virtual void SetDataSetField([In] TDataSetField Value)
        {
            if (!object.Equals(Value, dataSetFieldLink))
            {
                if (Value != null) if (object.Equals(Value.DataSet, this) || (Value.DataSet.GetDataSource() != null && object.Equals(Value.DataSet.GetDataSource().DataSet, this)))
                        Unit.DatabaseError(SystemUnit.LoadResString(typeof(DBConstsUnit), "Elrevia.Vcl.DBConsts:SCircularDataLink"), this);
                if (Value != null && !InheritsFrom(ClassType() as DataSetClass, Value.DataSet.nestedDataSetClassRef))
                {
                    Unit.DatabaseErrorFmt(SystemUnit.LoadResString(typeof(DBConstsUnit), "Elrevia.Vcl.DBConsts:SNestedDataSetClass"),
                        new object[] { ClassName(Value.DataSet.nestedDataSetClassRef) }, this);
                }
                if (Active) Close();
                if (dataSetFieldLink != null) dataSetFieldLink.SetNestedDataSet(null);
                dataSetFieldLink = Value;
                if (Value != null)
                {
                    Value.SetNestedDataSet(this);
                    if (Value.DataSet.Active) Open();
                }
            }
        }

        protected internal void SetDefaultFields([In] bool Value)
        {
            defaultFieldsFlag = Value;
        }

        /// <summary>
        /// Unidirectional datasets are refused only when filtering is turned on; turning it off
        /// passes.
        /// </summary>
        protected internal virtual void SetFiltered(bool Value)
        {
            if (Value) CheckBiDirectional();
            filteredFlag = Value;
        }

        protected internal virtual void SetFilterOptions(TFilterOptions Value)
        {
            CheckBiDirectional();
            filterOptionsValue = Value;
        }

        protected internal virtual void SetFilterText([In] string Value)
        {
            CheckBiDirectional();
            filterText = Value;
        }

        protected internal void SetFound([In] bool Value)
        {
            foundFlag = Value;
        }

        protected internal void SetModified(bool Value)
        {
            modifiedFlag = Value;
        }

        /// <summary>
        /// Renames the component. At design time, when the name actually changed, fields whose
        /// names start with the old name are renamed too. Example: renaming Orders to Sales turns
        /// field OrdersID into SalesID, in both Fields and AggFields.
        /// </summary>
        protected internal virtual void SetName([In] [TComponentName] string Value)
        {
            NameChangeContext Temp;
            Temp.Value = Value;
            Temp.OldName = Name;
            TComponentHelper.SetName(this, Temp.Value);
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 && !string.Equals(Name ?? "", Temp.OldName ?? ""))
            {
                RenameFields(ref Temp, this, Fields);
                RenameFields(ref Temp, this, AggFields);
            }
        }

        void IComponentDesignHooks.SetName(string Value)
        {
            SetName(Value);
        }

        protected internal void SetObjectView([In] bool Value)
        {
            CheckInactive();
            objectViewFlag = Value;
        }

        protected internal virtual void SetOnFilterRecord([In] TFilterRecordEvent Value)
        {
            CheckBiDirectional();
            filterRecordHandler = Value;
        }

        protected internal virtual void SetRecNo(int Value)
        {
        }

        /// <summary>
        /// Setting the current state again does nothing, so Modified is kept and no event goes out.
        /// </summary>
        protected internal void SetState(TDataSetState Value)
        {
            if (stateValue != Value)
            {
                stateValue = Value;
                modifiedFlag = false;
                DataEvent(TDataEvent.deUpdateState, null);
            }
        }

        /// <summary>
        /// Writes Field as seen in another state, restoring stateValue in a finally block. Only
        /// fkData fields are written; other kinds, internal calculated fields included, are
        /// ignored.
        /// </summary>
        protected internal virtual void SetStateFieldValue(TDataSetState State, TField Field, [In] object Value)
        {
            if (Field.FieldKind == TFieldKind.fkData)
            {
                TDataSetState SaveState = stateValue;
                stateValue = State;
                try
                {
                    Field.AsVariant = Value;
                }
                finally
                {
                    stateValue = SaveState;
                }
            }
        }

        /// <summary>
        /// Switches the state without notification and returns the previous state for RestoreState.
        /// The disable counter rises by one, so DataEvent holds back notifications in the meantime.
        /// </summary>
        protected internal TDataSetState SetTempState([In] TDataSetState Value)
        {
            TDataSetState Temp = stateValue;
            stateValue = Value;
            disableControlsCount++;
            modifiedFlag = false;
            return Temp;
        }

        protected internal void SetUniDirectional([In] bool Value)
        {
            uniDirectional = Value;
        }

        /// <summary>
        /// The spare slot just past the filled records, which serves as scratch space for fetching.
        /// </summary>
        protected internal nint TempBuffer() => buffers[filledBuffers];

        /// <summary>
        /// Rebuilds the chain of data links and sizes the window. Sources and their links are
        /// walked from the end, and each link is placed at the front of the chain, so the chain
        /// ends up in registration order. The window gets the largest linkBufferCount requested,
        /// with a minimum of 1. Example: links asking for 1, 5 and 3 give a window of 5. Nothing
        /// happens while the cursor is closed.
        /// </summary>
        protected internal void UpdateBufferCount()
        {
            if (IsCursorOpen())
            {
                int MaxBufferCount = 1;
                firstDataLink = null;
                for (int I = dataSources.Count - 1; I >= 0; I--)
                {
                    TDataSource TempSource = dataSources.get_Items(I) as TDataSource;
                    for (int J = ((TList)TempSource.dataLinks).Count - 1; J >= 0; J--)
                    {
                        TDataLink Link = (TDataLink)((TList)TempSource.dataLinks).get_Items(J);
                        Link.nextLink = firstDataLink;
                        firstDataLink = Link;
                        if (Link.linkBufferCount > MaxBufferCount) MaxBufferCount = Link.linkBufferCount;
                    }
                }
                SetBufferCount(MaxBufferCount);
            }
        }

        protected internal virtual void UpdateIndexDefs()
        {
        }

        protected internal int ActiveRecord
        {
            get => activeRecord;
        }

        protected internal int CurrentRecord
        {
            get => currentRecord;
        }

        protected internal int BlobFieldCount
        {
            get => blobFieldCount;
        }

        protected internal int BookmarkSize
        {
            get
            {
                return bookmarkSize;
            }
            set
            {
                bookmarkSize = value;
            }
        }

        /// <summary>
        /// Reads a buffer pointer by slot through GetBufferPointer, giving zero past the end of the
        /// list.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Buffers")]
        protected internal nint this[int Index]
        {
            get => GetBufferPointer(Index);
        }

        protected internal int BufferCount
        {
            get => bufferCount;
        }

        protected internal nint CalcBuffer
        {
            get => calcBuffer;
        }

        protected internal int CalcFieldsSize
        {
            get => calcFieldsSize;
        }

        protected internal TCheckConstraints Constraints
        {
            get => constraintList;
            set => SetConstraints(value);
        }

        /// <summary>
        /// Added to a definition's position in FieldDefList to form a field number. The constructor
        /// sets it to 1, so the first definition binds as field 1.
        /// </summary>
        protected internal int FieldNoOfs
        {
            get => fieldNoOffset;
            set => fieldNoOffset = value;
        }

        protected internal bool InternalCalcFields
        {
            get => hasInternalCalcFields;
        }

        protected internal TObjectList NestedDataSets
        {
            get => GetNestedDataSets();
        }

        protected internal DataSetClass NestedDataSetClass
        {
            get => nestedDataSetClassRef;
            set => nestedDataSetClassRef = value;
        }

        protected internal object Reserved
        {
            get => reservedValue;
            set => reservedValue = value;
        }

        /// <summary>
        /// The base class allocates zero pointers and frees nothing, so a descendant that stores
        /// record data overrides AllocRecordBuffer and FreeRecordBuffer together.
        /// </summary>
        protected internal virtual nint AllocRecordBuffer() => System.IntPtr.Zero;

        protected internal virtual void FreeRecordBuffer(ref nint Buffer)
        {
        }

        protected internal virtual void GetBookmarkData(nint Buffer, ref nint Bookmark)
        {
        }

        /// <summary>
        /// Every buffer counts as bfCurrent unless a descendant keeps flags, which makes
        /// BookmarkAvailable and SetCurrentRecord treat every record as fetched.
        /// </summary>
        protected internal virtual TBookmarkFlag GetBookmarkFlag(nint Buffer) => TBookmarkFlag.bfCurrent;

        protected internal virtual ushort GetRecordSize() => 0;

        protected internal virtual void InternalAddRecord(nint Buffer, bool Append)
        {
        }

        protected internal virtual void InternalDelete()
        {
        }

        protected internal virtual void InternalFirst()
        {
        }

        protected internal virtual void InternalGotoBookmark([In] nint Bookmark)
        {
        }

        protected internal virtual void InternalHandleException()
        {
            if (ClassesUnit.ApplicationHandleException != null) ClassesUnit.ApplicationHandleException(this);
        }

        protected internal virtual void InternalInitRecord(nint Buffer)
        {
        }

        protected internal virtual void InternalLast()
        {
        }

        /// <summary>
        /// The default post only validates required fields. An override that skips this call also
        /// skips that check.
        /// </summary>
        protected internal virtual void InternalPost()
        {
            ValidateRequiredFields();
        }

        protected internal virtual void InternalSetToRecord(nint Buffer)
        {
        }

        protected internal virtual void SetBookmarkFlag(nint Buffer, TBookmarkFlag Value)
        {
        }

        protected internal virtual void SetBookmarkData(nint Buffer, [In] nint Bookmark)
        {
        }

        protected internal virtual void SetFieldData(TField Field, nint Buffer)
        {
        }

        /// <summary>
        /// Caller data that is not native and has a nonzero DataSize is converted into a temporary
        /// native block of DataSize bytes, which is freed afterwards. Native data, or fields with
        /// zero DataSize, go straight to the two-argument overload.
        /// </summary>
        protected internal virtual void SetFieldData(TField Field, nint Buffer, bool NativeFormat)
        {
            if (NativeFormat || Field.DataSize == 0) SetFieldData(Field, Buffer);
            else
            {
                nint NativeBuffer = Marshal.AllocHGlobal(Field.DataSize);
                try
                {
                    DataConvert(Field, Buffer, NativeBuffer, true);
                    SetFieldData(Field, NativeBuffer);
                }
                finally
                {
                    Marshal.FreeHGlobal(NativeBuffer);
                }
            }
        }

        /// <summary>
        /// Creates the empty field, definition, constraint and source collections. Calculated
        /// fields compute automatically, nested datasets default to this dataset's own class,
        /// aggregate fields are limited to fkAggregate, and field numbering starts at 1. The window
        /// starts empty, and the buffer list stays unallocated until a cursor opens.
        /// </summary>
        public TDataSet(System.ComponentModel.Component AOwner)
        {
            TComponentHelper.Create(this, AOwner);
            uniDirectional = false;
            fieldDefs = new TFieldDefs(this);
            fieldDefList = new TFieldDefList(this);
            fields = new TFields(this);
            fieldList = new TFieldList(this);
            dataSources = new TObjectList(false);
            autoCalcFieldsFlag = true;
            constraintList = new TCheckConstraints(this);
            nestedDataSetClassRef = ClassType() as DataSetClass;
            aggFields = new TFields(this);
            aggFields.ValidFieldKinds = TFieldKinds.fkAggregate;
            fieldNoOffset = 1;
            ClearBuffers();
            Unit.NoOp();
        }

        /// <summary>
        /// Tears down in dependency order: Destroying marks the component, Close releases the
        /// cursor and buffers, and SetDataSetField(null) detaches from any parent. Each remaining
        /// data source is detached before the collections are freed and the references set to null.
        /// Disposed_ stops a second call from repeating the work.
        /// </summary>
        public virtual void Dispose()
        {
            if (!Disposed_)
            {
                Destroying();
                Close();
                SetDataSetField(null);
                object Temp = designer;
                SysUtilsUnit.FreeAndNil(ref Temp);
                designer = Temp as TDataSetDesigner;
                // Sources are detached from the last one backward, each call removing the entry it
                // was given.
                if (dataSources != null) while (dataSources.Count > 0) DetachSource((TDataSource)dataSources.Last());
                Temp = dataSources;
                SysUtilsUnit.FreeAndNil(ref Temp);
                dataSources = Temp as TObjectList;
                Temp = fields;
                SysUtilsUnit.FreeAndNil(ref Temp);
                fields = Temp as TFields;
                Temp = aggFields;
                SysUtilsUnit.FreeAndNil(ref Temp);
                aggFields = Temp as TFields;
                Temp = fieldList;
                SysUtilsUnit.FreeAndNil(ref Temp);
                fieldList = Temp as TFieldList;
                Temp = fieldDefList;
                SysUtilsUnit.FreeAndNil(ref Temp);
                fieldDefList = Temp as TFieldDefList;
                Temp = fieldDefs;
                SysUtilsUnit.FreeAndNil(ref Temp);
                fieldDefs = Temp as TFieldDefs;
                Temp = constraintList;
                SysUtilsUnit.FreeAndNil(ref Temp);
                constraintList = Temp as TCheckConstraints;
                Temp = nestedDataSetList;
                SysUtilsUnit.FreeAndNil(ref Temp);
                nestedDataSetList = Temp as TObjectList;
                base.Dispose();
                Disposed_ = true;
            }
        }

        public nint ActiveBuffer() => buffers[activeRecord];

        /// <summary>
        /// Starts a new record after the last one. The window is cleared, and slot 0 receives the
        /// blank record flagged bfEOF. GetPriorRecords then fills backward from the end of the
        /// data, pushing the new record down below the last existing records. Example: a window of
        /// 4 over 10 records puts records 8, 9 and 10 in slots 0 to 2 and the new record in slot 3,
        /// with activeRecord 3.
        /// </summary>
        public void Append()
        {
            PrepareForInsert();
            ClearBuffers();
            nint Buffer = buffers[0];
            InitRecord(Buffer);
            SetBookmarkFlag(Buffer, TBookmarkFlag.bfEOF);
            filledBuffers = 1;
            bofFlag = false;
            GetPriorRecords();
            InternalInsert();
            BeginInsertState();
        }

        public void AppendRecord([In] params object[] Values)
        {
            InsertValues(Values, true);
        }

        public virtual bool BookmarkValid([In] nint Bookmark) => false;

        /// <summary>
        /// Abandons an edit or insert. Nested datasets cancel first, sources get a browse check,
        /// and the descendant discards the changes before the window is refetched. Scroll events
        /// surround the cancel only for an insert, because the inserted record disappears and a
        /// different record becomes active. In any other state the call does nothing.
        /// </summary>
        public virtual void Cancel()
        {
            TDataSetState LState = State;
            if (LState == TDataSetState.dsEdit || LState == TDataSetState.dsInsert)
            {
                CancelNestedDataSets(this);
                DataEvent(TDataEvent.deCheckBrowseMode, null);
                DoBeforeCancel();
                bool DoScroll = State == TDataSetState.dsInsert;
                if (DoScroll) DoBeforeScroll();
                UpdateCursorPos();
                InternalCancel();
                FreeFieldBuffers();
                SetState(TDataSetState.dsBrowse);
                Resync(0);
                DoAfterCancel();
                if (DoScroll) DoAfterScroll();
            }
        }

        /// <summary>
        /// Settles any pending edit before an operation that moves or changes records. It requires
        /// an open dataset, lets sources flush their edits, and then posts a modified record or
        /// cancels an unchanged one. A key-entry state is ended with Post.
        /// </summary>
        public void CheckBrowseMode()
        {
            CheckActive();
            DataEvent(TDataEvent.deCheckBrowseMode, null);
            switch (State)
            {
                case TDataSetState.dsEdit:
                case TDataSetState.dsInsert:
                    UpdateRecord();
                    if (Modified) Post();
                    else Cancel();
                    break;
                case TDataSetState.dsSetKey:
                    Post();
                    break;
            }
        }

        /// <summary>
        /// Blanks every field of the record being edited. Field buffers are released, the active
        /// buffer is reinitialised, calculated fields are recomputed except during key entry, and
        /// sources are told the record changed. Raises unless editing, inserting or entering keys.
        /// </summary>
        public void ClearFields()
        {
            TDataSetState LState = State;
            if (LState != TDataSetState.dsEdit && LState != TDataSetState.dsInsert && LState != TDataSetState.dsSetKey)
                Unit.DatabaseError(SystemUnit.LoadResString(typeof(DBConstsUnit), "Elrevia.Vcl.DBConsts:SNotEditing"), this);
            DataEvent(TDataEvent.deCheckBrowseMode, null);
            FreeFieldBuffers();
            InternalInitRecord(ActiveBuffer());
            if (State != TDataSetState.dsSetKey) GetCalcFields(ActiveBuffer());
            DataEvent(TDataEvent.deRecordChange, null);
        }

        public void Close()
        {
            Active = false;
        }

        public bool ControlsDisabled() => disableControlsCount != 0;

        public virtual int CompareBookmarks([In] nint Bookmark1, [In] nint Bookmark2) => 0;

        public virtual TStream CreateBlobStream(TField Field, TBlobStreamMode Mode) => null;

        /// <summary>
        /// Marks the cursor position unknown, so the next SetCurrentRecord repositions it even for
        /// the same buffer.
        /// </summary>
        public void CursorPosChanged()
        {
            currentRecord = -1;
        }

        /// <summary>
        /// In insert or key-entry state the record was never stored, so cancelling it counts as the
        /// delete. An empty window raises SDataSetEmpty. InternalDelete runs under the
        /// OnDeleteError handler, after which the window is refetched and AfterDelete and
        /// AfterScroll fire.
        /// </summary>
        public void Delete()
        {
            CheckActive();
            TDataSetState LState = State;
            if (LState == TDataSetState.dsInsert || LState == TDataSetState.dsSetKey) Cancel();
            else
            {
                if (filledBuffers == 0) Unit.DatabaseError(SystemUnit.LoadResString(typeof(DBConstsUnit), "Elrevia.Vcl.DBConsts:SDataSetEmpty"), this);
                DataEvent(TDataEvent.deCheckBrowseMode, null);
                DoBeforeDelete();
                DoBeforeScroll();
                ExecuteWithErrorHandling(InternalDelete, deleteErrorHandler);
                FreeFieldBuffers();
                SetState(TDataSetState.dsBrowse);
                Resync(0);
                DoAfterDelete();
                DoAfterScroll();
            }
        }

        /// <summary>
        /// Calls nest through a counter. Only the outermost call saves the state and queues a full
        /// data-set change to send once controls are enabled again.
        /// </summary>
        public void DisableControls()
        {
            if (disableControlsCount == 0)
            {
                savedState = stateValue;
                pendingLayoutEvent = TDataEvent.deDataSetChange;
            }
            disableControlsCount++;
        }

        /// <summary>
        /// With no records, Edit becomes Insert; when already editing or inserting it does nothing.
        /// Otherwise pending edits are settled, the dataset must be modifiable, and InternalEdit
        /// runs under the OnEditError handler. Calculated fields are refreshed before the state
        /// changes, and AfterEdit fires last.
        /// </summary>
        public void Edit()
        {
            TDataSetState LState = State;
            if (LState != TDataSetState.dsEdit && LState != TDataSetState.dsInsert)
                if (filledBuffers == 0) Insert();
                else
                {
                    CheckBrowseMode();
                    EnsureModifiable();
                    DoBeforeEdit();
                    EditParentDataSet();
                    ExecuteWithErrorHandling(InternalEdit, editErrorHandler);
                    GetCalcFields(ActiveBuffer());
                    SetState(TDataSetState.dsEdit);
                    DataEvent(TDataEvent.deRecordChange, null);
                    DoAfterEdit();
                }
        }

        /// <summary>
        /// Undoes one DisableControls; a call with the counter at zero is ignored. When the last
        /// one is undone, any state change made in between is announced. The queued event is then
        /// sent if the dataset was open both when disabled and now. Example: disable, scroll
        /// several times, enable sends one deDataSetChange instead of a scroll event per move.
        /// </summary>
        public void EnableControls()
        {
            if (disableControlsCount != 0)
            {
                disableControlsCount--;
                if (disableControlsCount == 0)
                {
                    if (savedState != stateValue) DataEvent(TDataEvent.deUpdateState, null);
                    if (savedState != TDataSetState.dsInactive && stateValue != TDataSetState.dsInactive) DataEvent(pendingLayoutEvent, 0);
                }
            }
        }

        /// <summary>
        /// Unlike FindField, an unknown name raises SFieldNotFound instead of giving null.
        /// </summary>
        public TField FieldByName([In] string FieldName)
        {
            TField Field = FindField(FieldName);
            if (Field == null)
            {
                Unit.DatabaseErrorFmt(SystemUnit.LoadResString(typeof(DBConstsUnit), "Elrevia.Vcl.DBConsts:SFieldNotFound"), new object[] { FieldName }, this);
            }
            return Field;
        }

        /// <summary>
        /// Searches the top-level fields first, then, in object view, nested fields by full name,
        /// then aggregate fields. Returns null when none match.
        /// </summary>
        public TField FindField([In] string FieldName)
        {
            TField Result;
            Result = fields.FindField(FieldName);
            if (Result == null && ObjectView) Result = FieldList.Find(FieldName);
            if (Result == null) Result = aggFields.FindField(FieldName);
            return Result;
        }

        public bool FindFirst() => FindRecord(true, true);

        public bool FindLast() => FindRecord(true, false);

        public bool FindNext() => FindRecord(false, true);

        public bool FindPrior() => FindRecord(false, false);

        /// <summary>
        /// For a unidirectional dataset not already at the start, the cursor is reopened by closing
        /// and opening. The reopen refills the window, so no records are fetched here; Cached is
        /// set even when already at Bof. Otherwise the window is cleared and filled forward after
        /// InternalFirst. Bof is set and sources are notified in the finally block, so they refresh
        /// even if a fetch raises.
        /// </summary>
        public void First()
        {
            CheckBrowseMode();
            DoBeforeScroll();
            bool Cached = false;
            if (IsUniDirectional)
            {
                if (!Bof)
                {
                    Active = false;
                    Active = true;
                }
                Cached = true;
            }
            else ClearBuffers();
            try
            {
                InternalFirst();
                if (!Cached)
                {
                    GetNextRecord();
                    GetNextRecords();
                }
            }
            finally
            {
                bofFlag = true;
                DataEvent(TDataEvent.deDataSetChange, 0);
                DoAfterScroll();
            }
        }

        /// <summary>
        /// Releases a block from GetBookmark, which allocates it with AllocHGlobal.
        /// </summary>
        public virtual void FreeBookmark(ref nint Bookmark)
        {
            Marshal.FreeHGlobal(Bookmark);
        }

        /// <summary>
        /// Reports fields and then aggregate fields, limited to those whose owner is Root.
        /// </summary>
        public virtual void GetChildren(TGetChildProc Proc, System.ComponentModel.Component Root)
        {
            TField Field;
            for (int I = 0; I < fields.Count; I++)
            {
                Field = fields[I];
                if (object.Equals(TComponentHelper.get_Owner(Field), Root)) Proc(Field);
            }
            for (int I = 0; I < aggFields.Count; I++)
            {
                Field = aggFields[I];
                if (object.Equals(TComponentHelper.get_Owner(Field), Root)) Proc(Field);
            }
        }

        /// <summary>
        /// Returns a new block of bookmarkSize bytes that the caller releases with FreeBookmark, or
        /// a zero pointer when no bookmark is available.
        /// </summary>
        public virtual nint GetBookmark()
        {
            nint Result;
            if (BookmarkAvailable())
            {
                Result = Marshal.AllocHGlobal(bookmarkSize);
                GetBookmarkData(ActiveBuffer(), ref Result);
            }
            else Result = System.IntPtr.Zero;
            return Result;
        }

        public virtual bool GetCurrentRecord(nint Buffer) => false;

        /// <summary>
        /// Clears List and fills it with datasets reached through detail data links of this
        /// dataset's sources, walked from the last source and link, skipping nested datasets.
        /// </summary>
        public virtual void GetDetailDataSets(TObjectList List)
        {
            List.Clear();
            for (int I = dataSources.Count - 1; I >= 0; I--)
            {
                TDataSource Source = dataSources.get_Items(I) as TDataSource;
                TList Links = (TList)Source.dataLinks;
                for (int J = Links.Count - 1; J >= 0; J--)
                {
                    TDetailDataLink Link = Links.get_Items(J) as TDetailDataLink;
                    if (Link != null && Link.DetailDataSet != null && Link.DetailDataSet.DataSetField == null)
                        List.Add(Link.DetailDataSet);
                }
            }
        }

        public virtual void GetDetailLinkFields(TObjectList MasterFields, TObjectList DetailFields)
        {
        }

        /// <summary>
        /// Reads a blob into Buffer and returns its size. The array is enlarged only when it is not
        /// already longer than the blob, and then to a quarter more than needed. A 100-byte blob
        /// with a null or 100-byte array gets a 125-byte array, while a 200-byte array is reused. A
        /// zero size leaves Buffer as it was.
        /// </summary>
        public virtual int GetBlobFieldData(int FieldNo, ref byte[] Buffer)
        {
            int Result;
            TStream Stream = CreateBlobStream((TBlobField)FieldByNumber(FieldNo), TBlobStreamMode.bmRead);
            try
            {
                Result = (int)Stream.Size;
                if (Result > 0)
                {
                    if ((Buffer != null ? Buffer.Length : 0) <= Result) System.Array.Resize(ref Buffer, Result + Result / 4);
                    Stream.Read(ref Buffer, Result);
                }
            }
            finally
            {
                Stream.Free();
            }
            return Result;
        }

        public virtual bool GetFieldData(TField Field, nint Buffer) => false;

        public virtual bool GetFieldData(int FieldNo, nint Buffer)
        {
            return GetFieldData(FieldByNumber(FieldNo), Buffer);
        }

        /// <summary>
        /// Mirrors SetFieldData. The value is fetched into a temporary native block and converted
        /// into Buffer only when data was found, and the block is freed either way.
        /// </summary>
        public virtual bool GetFieldData(TField Field, nint Buffer, bool NativeFormat)
        {
            bool Result;
            if (NativeFormat || Field.DataSize == 0) Result = GetFieldData(Field, Buffer);
            else
            {
                nint NativeBuffer = Marshal.AllocHGlobal(Field.DataSize);
                try
                {
                    Result = GetFieldData(Field, NativeBuffer);
                    if (Result) DataConvert(Field, NativeBuffer, Buffer, false);
                }
                finally
                {
                    Marshal.FreeHGlobal(NativeBuffer);
                }
            }
            return Result;
        }

        /// <summary>
        /// Resolves a semicolon-separated list of field names. ExtractFieldName advances Pos past
        /// each name, and each name goes through FieldByName, so an unknown name raises. With a
        /// null List the names are only checked, as GetIndexDefs does. The Add sits in the loop's
        /// iterator, so it runs after each lookup.
        /// </summary>
        public void GetFieldList(TObjectList List, [In] string FieldNames)
        {
            TField Field;
            int Pos = 1;
            for (; Pos <= (FieldNames?.Length ?? 0); List?.Add(Field))
            {
                Field = FieldByName(Unit.ExtractFieldName(FieldNames, ref Pos));
            }
        }

        /// <summary>
        /// With fields present, the names come from the field list. Otherwise the definitions are
        /// updated and their names used, so names are available before any field exists.
        /// </summary>
        public virtual void GetFieldNames(TStrings List)
        {
            if (fields.Count > 0) List.Assign(FieldList);
            else
            {
                FieldDefs.Update();
                List.Assign(FieldDefList);
            }
        }

        /// <summary>
        /// A zero pointer does nothing. Otherwise, after settling any edit, the cursor moves to the
        /// bookmark and the window is rebuilt centred on it. rmExact makes a vanished record raise
        /// SRecordNotFound.
        /// </summary>
        public void GotoBookmark(nint Bookmark)
        {
            if (Bookmark != (nint)System.IntPtr.Zero)
            {
                CheckBrowseMode();
                DoBeforeScroll();
                InternalGotoBookmark(Bookmark);
                Resync(TResyncMode.rmExact | TResyncMode.rmCenter);
                DoAfterScroll();
            }
        }

        /// <summary>
        /// Starts a new record before the active one. The current bookmark string is read before
        /// the spare buffer rotates into the active slot, because afterwards ActiveBuffer is the
        /// blank record. The blank record takes that bookmark, so the cursor can be placed there;
        /// in an empty window it is flagged bfBOF instead. filledBuffers grows only while there is
        /// room, and in a full window the last record is pushed into the spare slot.
        /// </summary>
        public void Insert()
        {
            PrepareForInsert();
            nint Buffer;
            string Temp;
            nint TempBookmark;
            Temp = Bookmark;
            MoveBuffer(filledBuffers, activeRecord);
            Buffer = ActiveBuffer();
            InitRecord(Buffer);
            TempBookmark = default;
            if (filledBuffers == 0) SetBookmarkFlag(Buffer, TBookmarkFlag.bfBOF);
            else
            {
                try
                {
                    TempBookmark = StrToBookmark(Temp);
                    SetBookmarkData(Buffer, TempBookmark);
                }
                finally
                {
                    Marshal.FreeHGlobal(TempBookmark);
                }
            }
            if (filledBuffers < bufferCount) filledBuffers++;
            InternalInsert();
            BeginInsertState();
        }

        public void InsertRecord([In] params object[] Values)
        {
            InsertValues(Values, false);
        }

        /// <summary>
        /// True when the active slot holds no filled record; after ClearBuffers both values are 0,
        /// so a cleared window counts as empty.
        /// </summary>
        public bool IsEmpty() => activeRecord >= filledBuffers;

        /// <summary>
        /// Follows the master chain: the source's dataset, then that dataset's own DataSource, and
        /// so on. It returns true when a step reaches this dataset, directly or as the parent of a
        /// nested dataset. It stops at a source without a dataset.
        /// </summary>
        public bool IsLinkedTo(TDataSource DataSource)
        {
            while (DataSource != null)
            {
                TDataSet DataSet = DataSource.DataSet;
                if (DataSet == null) break;
                if (object.Equals(DataSet, this) || (DataSet.DataSetField != null && object.Equals(DataSet.DataSetField.DataSet, this)))
                    return true;
                DataSource = DataSet.DataSource;
            }
            return false;
        }

        public virtual bool IsSequenced() => true;

        /// <summary>
        /// Needs a bidirectional dataset. The window is cleared and filled backward from the last
        /// record. Eof is set and sources are notified in the finally block, even if a fetch
        /// raises.
        /// </summary>
        public void Last()
        {
            CheckBiDirectional();
            CheckBrowseMode();
            DoBeforeScroll();
            ClearBuffers();
            try
            {
                InternalLast();
                GetPriorRecord();
                GetPriorRecords();
            }
            finally
            {
                eofFlag = true;
                DataEvent(TDataEvent.deDataSetChange, 0);
                DoAfterScroll();
            }
        }

        public virtual bool Locate([In] string KeyFields, [In] object KeyValues, TLocateOptions Options) => false;

        public virtual object Lookup([In] string KeyFields, [In] object KeyValues, [In] string ResultFields)
        {
            return false;
        }

        /// <summary>
        /// Moves the active record Distance records and returns how far it actually moved, negative
        /// when backward. Inside the window only activeRecord changes. At an edge records are
        /// fetched, and each fetch into a full window shifts it by one, which ScrollBy counts,
        /// negative when moving forward. Example: a full window of 3 with activeRecord 2, MoveBy(2)
        /// and two more records: both fetches shift the window, the result is 2 and sources get
        /// deDataSetScroll with -2.
        /// </summary>
        public int MoveBy(int Distance)
        {
            CheckBrowseMode();
            int Result = 0;
            DoBeforeScroll();
            // Moving forward at Eof, or backward at Bof, returns 0 without AfterScroll, although
            // BeforeScroll has already fired.
            if (Distance > 0 && !eofFlag || Distance < 0 && !bofFlag)
            {
                bofFlag = false;
                eofFlag = false;
                int Full;
                int OldRecordCount = filledBuffers;
                int ScrollBy = 0;
                try
                {
                    while (Distance > 0)
                    {
                        if (activeRecord < filledBuffers - 1) activeRecord++;
                        else
                        {
                            Full = filledBuffers < bufferCount ? 0 : 1;
                            if (GetNextRecord())
                            {
                                ScrollBy -= Full;
                                if (activeRecord < filledBuffers - 1) activeRecord++;
                            }
                            else
                            {
                                eofFlag = true;
                                break;
                            }
                        }
                        Distance--;
                        Result++;
                    }
                    while (Distance < 0)
                    {
                        if (activeRecord > 0) activeRecord--;
                        else
                        {
                            Full = filledBuffers < bufferCount ? 0 : 1;
                            if (GetPriorRecord())
                            {
                                ScrollBy += Full;
                                if (activeRecord > 0) activeRecord--;
                            }
                            else
                            {
                                bofFlag = true;
                                break;
                            }
                        }
                        Distance++;
                        Result--;
                    }
                }
                finally
                {
                    // If the window grew or shrank, sources get a full data-set change instead of
                    // a scroll by ScrollBy.
                    if (filledBuffers != OldRecordCount) DataEvent(TDataEvent.deDataSetChange, 0);
                    else DataEvent(TDataEvent.deDataSetScroll, ScrollBy);
                    DoAfterScroll();
                }
            }
            return Result;
        }

        public void Next()
        {
            if (BlockReadSize > 0) BlockReadNext();
            else MoveBy(1);
        }

        public void Open()
        {
            Active = true;
        }

        /// <summary>
        /// UpdateRecord comes first and raises unless editing, inserting or entering keys. Key
        /// entry passes that check but skips the post itself. InternalPost runs under the
        /// OnPostError handler, after which the window is refetched and AfterPost fires.
        /// </summary>
        public virtual void Post()
        {
            UpdateRecord();
            TDataSetState LState = State;
            if (LState == TDataSetState.dsEdit || LState == TDataSetState.dsInsert)
            {
                DataEvent(TDataEvent.deCheckBrowseMode, null);
                DoBeforePost();
                ExecuteWithErrorHandling(InternalPost, postErrorHandler);
                FreeFieldBuffers();
                SetState(TDataSetState.dsBrowse);
                Resync(0);
                DoAfterPost();
            }
        }

        public void Prior()
        {
            MoveBy(-1);
        }

        /// <summary>
        /// Resync(0) and AfterRefresh run in the finally block, so the window is rebuilt even if
        /// InternalRefresh raises; BeforeRefresh fires before edits are settled.
        /// </summary>
        public void Refresh()
        {
            DoBeforeRefresh();
            CheckBrowseMode();
            UpdateCursorPos();
            try
            {
                InternalRefresh();
            }
            finally
            {
                Resync(0);
                DoAfterRefresh();
            }
        }

        /// <summary>
        /// Rebuilds the window around the cursor's current record, fetched into the spare slot.
        /// With rmExact, a missing record raises SRecordNotFound. Without rmExact, the next or the
        /// prior record is tried in turn. If none is found, the window is cleared and sources are
        /// notified. The found record then becomes slot 0, prior records are fetched ahead of it,
        /// and the rest of the window is filled forward and then backward.
        /// </summary>
        public virtual void Resync(TResyncMode Mode)
        {
            if (!IsUniDirectional)
            {
                if ((Mode & TResyncMode.rmExact) != 0)
                {
                    CursorPosChanged();
                    if (GetRecord(buffers[filledBuffers], TGetMode.gmCurrent, true) != TGetResult.grOK)
                        Unit.DatabaseError(SystemUnit.LoadResString(typeof(DBConstsUnit), "Elrevia.Vcl.DBConsts:SRecordNotFound"), this);
                }
                else if (GetRecord(buffers[filledBuffers], TGetMode.gmCurrent, false) != TGetResult.grOK
                    && GetRecord(buffers[filledBuffers], TGetMode.gmNext, false) != TGetResult.grOK
                    && GetRecord(buffers[filledBuffers], TGetMode.gmPrior, false) != TGetResult.grOK)
                {
                    ClearBuffers();
                    DataEvent(TDataEvent.deDataSetChange, 0);
                    return;
                }
                int NumRecords;
                // With rmCenter and bufferCount 7, up to 3 records are fetched before the current
                // one, so it lands in slot 3. Without rmCenter it returns to its previous slot
                // index.
                if ((Mode & TResyncMode.rmCenter) != 0) NumRecords = (bufferCount - 1) / 2;
                else NumRecords = activeRecord;
                MoveBuffer(filledBuffers, 0);
                ActivateBuffers();
                try
                {
                    while (NumRecords > 0 && GetPriorRecord()) NumRecords--;
                    GetNextRecords();
                    GetPriorRecords();
                }
                finally
                {
                    DataEvent(TDataEvent.deDataSetChange, 0);
                }
            }
        }

        /// <summary>
        /// Values are assigned to fields by position, starting with the first field. A shorter
        /// array leaves the remaining fields unchanged, and a null array assigns nothing.
        /// </summary>
        public void SetFields([In] params object[] Values)
        {
            int Count = Values != null ? Values.Length : 0;
            for (int I = 0; I < Count; I++)
                Fields[I].AssignValue(Values[I]);
        }

        /// <summary>
        /// Copies Src into Dest unless they are the same instance and returns the byte count of
        /// Dest with NUL characters trimmed from both ends. A null or empty Src returns 0 and
        /// leaves Dest untouched.
        /// </summary>
        public virtual int Translate([In] string Src, ref string Dest, bool ToOem)
        {
            if ((Src?.Length ?? 0) != 0)
            {
                if (!object.ReferenceEquals(Src, Dest)) Dest = Src;
                byte[] Bytes = SystemUnit.BytesOf(Dest.Trim('\0'));
                return Bytes != null ? Bytes.Length : 0;
            }
            else return 0;
        }

        /// <summary>
        /// With records buffered, the cursor is placed on the active record; an empty window leaves
        /// it where it is.
        /// </summary>
        public void UpdateCursorPos()
        {
            if (filledBuffers > 0) SetCurrentRecord(activeRecord);
        }

        /// <summary>
        /// Sends deUpdateRecord so sources can write pending control values into the fields. Raises
        /// SNotEditing unless editing, inserting or entering keys.
        /// </summary>
        public void UpdateRecord()
        {
            TDataSetState LState = State;
            if (LState != TDataSetState.dsEdit && LState != TDataSetState.dsInsert && LState != TDataSetState.dsSetKey)
                Unit.DatabaseError(SystemUnit.LoadResString(typeof(DBConstsUnit), "Elrevia.Vcl.DBConsts:SNotEditing"), this);
            DataEvent(TDataEvent.deUpdateRecord, null);
        }

        public virtual TUpdateStatus UpdateStatus() => TUpdateStatus.usUnmodified;

        [System.ComponentModel.Browsable(false)]
        public TFields AggFields
        {
            get => aggFields;
        }

        [System.ComponentModel.Browsable(false)]
        public bool Bof
        {
            get => bofFlag;
        }

        /// <summary>
        /// The bookmark as a string of one character per byte, read through GetBookmarkStr and
        /// applied through SetBookmarkStr, which moves to it.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string Bookmark
        {
            get
            {
                return GetBookmarkStr();
            }
            [param: In]
            set
            {
                SetBookmarkStr(value);
            }
        }

        [System.ComponentModel.Browsable(false)]
        public bool CanModify
        {
            get => GetCanModify();
        }

        [System.ComponentModel.Browsable(false)]
        public TDataSetField DataSetField
        {
            get
            {
                return dataSetFieldLink;
            }
            [param: In]
            set
            {
                SetDataSetField(value);
            }
        }

        [System.ComponentModel.Browsable(false)]
        public TDataSource DataSource
        {
            get => GetDataSource();
        }

        [System.ComponentModel.Browsable(false)]
        public bool DefaultFields
        {
            get => defaultFieldsFlag;
        }

        [System.ComponentModel.Browsable(false)]
        public TDataSetDesigner Designer
        {
            get => designer;
        }

        [System.ComponentModel.Browsable(false)]
        public bool Eof
        {
            get => eofFlag;
        }

        [System.ComponentModel.Browsable(false)]
        public int BlockReadSize
        {
            get
            {
                return blockReadSize;
            }
            set
            {
                SetBlockReadSize(value);
            }
        }

        [System.ComponentModel.Browsable(false)]
        public int FieldCount
        {
            get => GetFieldCount();
        }

        [System.ComponentModel.Browsable(false)]
        public TFieldDefs FieldDefs
        {
            get
            {
                return fieldDefs;
            }
            set
            {
                SetFieldDefs(value);
            }
        }

        [System.ComponentModel.Browsable(false)]
        public TFieldDefList FieldDefList
        {
            get => fieldDefList;
        }

        [System.ComponentModel.Browsable(false)]
        public TFields Fields
        {
            get => fields;
        }

        [System.ComponentModel.Browsable(false)]
        public TFieldList FieldList
        {
            get => fieldList;
        }

        public object get_FieldValues([In] string FieldName)
        {
            return GetFieldValues(FieldName);
        }

        public void set_FieldValues([In] string FieldName, [In] object Value)
        {
            SetFieldValues(FieldName, Value);
        }

        [System.ComponentModel.Browsable(false)]
        public bool Found
        {
            get => GetFound();
        }

        [System.ComponentModel.Browsable(false)]
        public bool IsUniDirectional
        {
            get => uniDirectional;
        }

        [System.ComponentModel.Browsable(false)]
        public bool Modified
        {
            get => modifiedFlag;
        }

        [System.ComponentModel.Browsable(false)]
        public bool ObjectView
        {
            get => objectViewFlag;
            [param: In]
            set => SetObjectView(value);
        }

        [System.ComponentModel.Browsable(false)]
        public int RecordCount
        {
            get => GetRecordCount();
        }

        [System.ComponentModel.Browsable(false)]
        public int RecNo
        {
            get => GetRecNo();
            set => SetRecNo(value);
        }

        [System.ComponentModel.Browsable(false)]
        public ushort RecordSize
        {
            get => GetRecordSize();
        }

        [System.ComponentModel.Browsable(false)]
        public bool SparseArrays
        {
            get => sparseArraysFlag;
            set => SetSparseArrays(value);
        }

        [System.ComponentModel.Browsable(false)]
        public TDataSetState State
        {
            get => stateValue;
        }

        [System.ComponentModel.Browsable(false)]
        public string Filter
        {
            get => filterText;
            [param: In]
            set => SetFilterText(value);
        }

        [System.ComponentModel.Browsable(false)]
        public bool Filtered
        {
            get => filteredFlag;
            set => SetFiltered(value);
        }

        [System.ComponentModel.Browsable(false)]
        public TFilterOptions FilterOptions
        {
            get => filterOptionsValue;
            set => SetFilterOptions(value);
        }

        /// <summary>
        /// Reading goes through IsOpen, so dsOpening reads as false. Writing opens or closes
        /// through SetActive.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool Active
        {
            get => IsOpen();
            set => SetActive(value);
        }

        [System.ComponentModel.Browsable(false)]
        public bool AutoCalcFields
        {
            get => autoCalcFieldsFlag;
            set => autoCalcFieldsFlag = value;
        }

        public TDataSetNotifyEvent get_BeforeOpen() => beforeOpenHandler;

        public void set_BeforeOpen(TDataSetNotifyEvent Value) => beforeOpenHandler = Value;

        /// <summary>
        /// Each event keeps a single handler. Adding replaces any previous handler, and removing
        /// clears it only when the same delegate is passed. The get_ and set_ pairs read and write
        /// the stored handler directly.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public event TDataSetNotifyEvent BeforeOpen
        {
            add { set_BeforeOpen(value); }
            remove { if (object.ReferenceEquals(get_BeforeOpen(), value)) set_BeforeOpen(null); }
        }

        public TDataSetNotifyEvent get_AfterOpen() => afterOpenHandler;

        public void set_AfterOpen(TDataSetNotifyEvent Value) => afterOpenHandler = Value;

        [System.ComponentModel.Browsable(false)]
        public event TDataSetNotifyEvent AfterOpen
        {
            add { set_AfterOpen(value); }
            remove { if (object.ReferenceEquals(get_AfterOpen(), value)) set_AfterOpen(null); }
        }

        public TDataSetNotifyEvent get_BeforeClose() => beforeCloseHandler;

        public void set_BeforeClose(TDataSetNotifyEvent Value) => beforeCloseHandler = Value;

        [System.ComponentModel.Browsable(false)]
        public event TDataSetNotifyEvent BeforeClose
        {
            add { set_BeforeClose(value); }
            remove { if (object.ReferenceEquals(get_BeforeClose(), value)) set_BeforeClose(null); }
        }

        public TDataSetNotifyEvent get_AfterClose() => afterCloseHandler;

        public void set_AfterClose(TDataSetNotifyEvent Value) => afterCloseHandler = Value;

        [System.ComponentModel.Browsable(false)]
        public event TDataSetNotifyEvent AfterClose
        {
            add { set_AfterClose(value); }
            remove { if (object.ReferenceEquals(get_AfterClose(), value)) set_AfterClose(null); }
        }

        public TDataSetNotifyEvent get_BeforeInsert() => beforeInsertHandler;

        public void set_BeforeInsert(TDataSetNotifyEvent Value) => beforeInsertHandler = Value;

        [System.ComponentModel.Browsable(false)]
        public event TDataSetNotifyEvent BeforeInsert
        {
            add { set_BeforeInsert(value); }
            remove { if (object.ReferenceEquals(get_BeforeInsert(), value)) set_BeforeInsert(null); }
        }

        public TDataSetNotifyEvent get_AfterInsert() => afterInsertHandler;

        public void set_AfterInsert(TDataSetNotifyEvent Value) => afterInsertHandler = Value;

        [System.ComponentModel.Browsable(false)]
        public event TDataSetNotifyEvent AfterInsert
        {
            add { set_AfterInsert(value); }
            remove { if (object.ReferenceEquals(get_AfterInsert(), value)) set_AfterInsert(null); }
        }

        public TDataSetNotifyEvent get_BeforeEdit() => beforeEditHandler;

        public void set_BeforeEdit(TDataSetNotifyEvent Value) => beforeEditHandler = Value;

        [System.ComponentModel.Browsable(false)]
        public event TDataSetNotifyEvent BeforeEdit
        {
            add { set_BeforeEdit(value); }
            remove { if (object.ReferenceEquals(get_BeforeEdit(), value)) set_BeforeEdit(null); }
        }

        public TDataSetNotifyEvent get_AfterEdit() => afterEditHandler;

        public void set_AfterEdit(TDataSetNotifyEvent Value) => afterEditHandler = Value;

        [System.ComponentModel.Browsable(false)]
        public event TDataSetNotifyEvent AfterEdit
        {
            add { set_AfterEdit(value); }
            remove { if (object.ReferenceEquals(get_AfterEdit(), value)) set_AfterEdit(null); }
        }

        public TDataSetNotifyEvent get_BeforePost() => beforePostHandler;

        public void set_BeforePost(TDataSetNotifyEvent Value) => beforePostHandler = Value;

        [System.ComponentModel.Browsable(false)]
        public event TDataSetNotifyEvent BeforePost
        {
            add { set_BeforePost(value); }
            remove { if (object.ReferenceEquals(get_BeforePost(), value)) set_BeforePost(null); }
        }

        public TDataSetNotifyEvent get_AfterPost() => afterPostHandler;

        public void set_AfterPost(TDataSetNotifyEvent Value) => afterPostHandler = Value;

        [System.ComponentModel.Browsable(false)]
        public event TDataSetNotifyEvent AfterPost
        {
            add { set_AfterPost(value); }
            remove { if (object.ReferenceEquals(get_AfterPost(), value)) set_AfterPost(null); }
        }

        public TDataSetNotifyEvent get_BeforeCancel() => beforeCancelHandler;

        public void set_BeforeCancel(TDataSetNotifyEvent Value) => beforeCancelHandler = Value;

        [System.ComponentModel.Browsable(false)]
        public event TDataSetNotifyEvent BeforeCancel
        {
            add { set_BeforeCancel(value); }
            remove { if (object.ReferenceEquals(get_BeforeCancel(), value)) set_BeforeCancel(null); }
        }

        public TDataSetNotifyEvent get_AfterCancel() => afterCancelHandler;

        public void set_AfterCancel(TDataSetNotifyEvent Value) => afterCancelHandler = Value;

        [System.ComponentModel.Browsable(false)]
        public event TDataSetNotifyEvent AfterCancel
        {
            add { set_AfterCancel(value); }
            remove { if (object.ReferenceEquals(get_AfterCancel(), value)) set_AfterCancel(null); }
        }

        public TDataSetNotifyEvent get_BeforeDelete() => beforeDeleteHandler;

        public void set_BeforeDelete(TDataSetNotifyEvent Value) => beforeDeleteHandler = Value;

        [System.ComponentModel.Browsable(false)]
        public event TDataSetNotifyEvent BeforeDelete
        {
            add { set_BeforeDelete(value); }
            remove { if (object.ReferenceEquals(get_BeforeDelete(), value)) set_BeforeDelete(null); }
        }

        public TDataSetNotifyEvent get_AfterDelete() => afterDeleteHandler;

        public void set_AfterDelete(TDataSetNotifyEvent Value) => afterDeleteHandler = Value;

        [System.ComponentModel.Browsable(false)]
        public event TDataSetNotifyEvent AfterDelete
        {
            add { set_AfterDelete(value); }
            remove { if (object.ReferenceEquals(get_AfterDelete(), value)) set_AfterDelete(null); }
        }

        public TDataSetNotifyEvent get_BeforeScroll() => beforeScrollHandler;

        public void set_BeforeScroll(TDataSetNotifyEvent Value) => beforeScrollHandler = Value;

        [System.ComponentModel.Browsable(false)]
        public event TDataSetNotifyEvent BeforeScroll
        {
            add { set_BeforeScroll(value); }
            remove { if (object.ReferenceEquals(get_BeforeScroll(), value)) set_BeforeScroll(null); }
        }

        public TDataSetNotifyEvent get_AfterScroll() => afterScrollHandler;

        public void set_AfterScroll(TDataSetNotifyEvent Value) => afterScrollHandler = Value;

        [System.ComponentModel.Browsable(false)]
        public event TDataSetNotifyEvent AfterScroll
        {
            add { set_AfterScroll(value); }
            remove { if (object.ReferenceEquals(get_AfterScroll(), value)) set_AfterScroll(null); }
        }

        public TDataSetNotifyEvent get_BeforeRefresh() => beforeRefreshHandler;

        public void set_BeforeRefresh(TDataSetNotifyEvent Value) => beforeRefreshHandler = Value;

        [System.ComponentModel.Browsable(false)]
        public event TDataSetNotifyEvent BeforeRefresh
        {
            add { set_BeforeRefresh(value); }
            remove { if (object.ReferenceEquals(get_BeforeRefresh(), value)) set_BeforeRefresh(null); }
        }

        public TDataSetNotifyEvent get_AfterRefresh() => afterRefreshHandler;

        public void set_AfterRefresh(TDataSetNotifyEvent Value) => afterRefreshHandler = Value;

        [System.ComponentModel.Browsable(false)]
        public event TDataSetNotifyEvent AfterRefresh
        {
            add { set_AfterRefresh(value); }
            remove { if (object.ReferenceEquals(get_AfterRefresh(), value)) set_AfterRefresh(null); }
        }

        public TDataSetNotifyEvent get_OnCalcFields() => calcFieldsHandler;

        public void set_OnCalcFields(TDataSetNotifyEvent Value) => calcFieldsHandler = Value;

        [System.ComponentModel.Browsable(false)]
        public event TDataSetNotifyEvent OnCalcFields
        {
            add { set_OnCalcFields(value); }
            remove { if (object.ReferenceEquals(get_OnCalcFields(), value)) set_OnCalcFields(null); }
        }

        public TDataSetErrorEvent get_OnDeleteError() => deleteErrorHandler;

        public void set_OnDeleteError(TDataSetErrorEvent Value) => deleteErrorHandler = Value;

        [System.ComponentModel.Browsable(false)]
        public event TDataSetErrorEvent OnDeleteError
        {
            add { set_OnDeleteError(value); }
            remove { if (object.ReferenceEquals(get_OnDeleteError(), value)) set_OnDeleteError(null); }
        }

        public TDataSetErrorEvent get_OnEditError() => editErrorHandler;

        public void set_OnEditError(TDataSetErrorEvent Value) => editErrorHandler = Value;

        [System.ComponentModel.Browsable(false)]
        public event TDataSetErrorEvent OnEditError
        {
            add { set_OnEditError(value); }
            remove { if (object.ReferenceEquals(get_OnEditError(), value)) set_OnEditError(null); }
        }

        public TFilterRecordEvent get_OnFilterRecord() => filterRecordHandler;

        /// <summary>
        /// Assignment goes through SetOnFilterRecord, so on a unidirectional dataset even clearing
        /// the handler raises SDataSetUnidirectional.
        /// </summary>
        public void set_OnFilterRecord([In] TFilterRecordEvent Value) => SetOnFilterRecord(Value);

        [System.ComponentModel.Browsable(false)]
        public event TFilterRecordEvent OnFilterRecord
        {
            add { set_OnFilterRecord(value); }
            remove { if (object.ReferenceEquals(get_OnFilterRecord(), value)) set_OnFilterRecord(null); }
        }

        public TDataSetNotifyEvent get_OnNewRecord() => newRecordHandler;

        public void set_OnNewRecord(TDataSetNotifyEvent Value) => newRecordHandler = Value;

        [System.ComponentModel.Browsable(false)]
        public event TDataSetNotifyEvent OnNewRecord
        {
            add { set_OnNewRecord(value); }
            remove { if (object.ReferenceEquals(get_OnNewRecord(), value)) set_OnNewRecord(null); }
        }

        public TDataSetErrorEvent get_OnPostError() => postErrorHandler;

        public void set_OnPostError(TDataSetErrorEvent Value) => postErrorHandler = Value;

        [System.ComponentModel.Browsable(false)]
        public event TDataSetErrorEvent OnPostError
        {
            add { set_OnPostError(value); }
            remove { if (object.ReferenceEquals(get_OnPostError(), value)) set_OnPostError(null); }
        }

        /// <summary>
        /// The members from here on forward component, persistence and object behaviour to
        /// TComponentHelper, TPersistentHelper and TObjectHelper. The explicit interface members
        /// route design hooks to the overridable methods.
        /// </summary>
        protected internal string GetName() => TComponentHelper.GetName(this);

        public string Name
        {
            get => GetName();
            [param: In]
            set => SetName(value);
        }

        public bool stored_Name() => TComponentHelper.stored_Name(this);

        protected internal object GetTag() => TComponentHelper.GetTag(this);

        [System.ComponentModel.Browsable(true)]
        public object Tag
        {
            get => GetTag();
            set => SetTag(value);
        }

        protected internal void SetTag(object Value) => TComponentHelper.SetTag(this, Value);

        protected internal void ChangeName([In] [TComponentName] string NewName) => TComponentHelper.ChangeName(this, NewName);

        protected internal virtual void DefineProperties(TFiler Filer) => TComponentHelper.DefineProperties(this, Filer);

        void IPersistentHooks.DefineProperties(TFiler Filer)
        {
            DefineProperties(Filer);
        }

        protected internal virtual System.ComponentModel.Component GetChildOwner() => TComponentHelper.GetChildOwner(this);

        System.ComponentModel.Component IComponentDesignHooks.GetChildOwner()
        {
            return GetChildOwner();
        }

        protected internal virtual System.ComponentModel.Component GetChildParent() => TComponentHelper.GetChildParent(this);

        System.ComponentModel.Component IComponentDesignHooks.GetChildParent()
        {
            return GetChildParent();
        }

        protected internal virtual System.MarshalByRefObject GetOwner() => TComponentHelper.GetOwner(this);

        System.MarshalByRefObject IPersistentHooks.GetOwner()
        {
            return GetOwner();
        }

        protected internal TComponentSite GetSiteObject() => TComponentHelper.GetSiteObject(this);

        protected internal void HandleDisposed(object Sender, System.EventArgs Args) => TComponentHelper.HandleDisposed(this, Sender, Args);

        protected internal virtual void Notification(System.ComponentModel.Component AComponent, TOperation Operation) => TComponentHelper.Notification(this, AComponent, Operation);

        void IComponentDesignHooks.Notification(System.ComponentModel.Component AComponent, TOperation Operation)
        {
            Notification(AComponent, Operation);
        }

        protected internal virtual void PaletteCreated() => TComponentHelper.PaletteCreated(this);

        void IComponentDesignHooks.PaletteCreated()
        {
            PaletteCreated();
        }

        protected internal virtual void ReadState(TReader Reader) => TComponentHelper.ReadState(this, Reader);

        void IComponentDesignHooks.ReadState(TReader Reader)
        {
            ReadState(Reader);
        }

        protected internal void SetAncestor(bool Value) => TComponentHelper.SetAncestor(this, Value);

        protected internal void SetDesigning(bool Value, [DefaultParameterValue(true)] bool SetChildren) => TComponentHelper.SetDesigning(this, Value, SetChildren);

        protected internal void SetInline(bool Value) => TComponentHelper.SetInline(this, Value);

        protected internal void SetDesignInstance(bool Value) => TComponentHelper.SetDesignInstance(this, Value);

        protected internal virtual void Updating() => TComponentHelper.Updating(this);

        void IComponentDesignHooks.Updating()
        {
            Updating();
        }

        protected internal virtual void Updated() => TComponentHelper.Updated(this);

        void IComponentDesignHooks.Updated()
        {
            Updated();
        }

        protected internal virtual void ValidateRename(System.ComponentModel.Component AComponent, [In] string CurName, [In] string NewName) => TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);

        void IComponentDesignHooks.ValidateRename(System.ComponentModel.Component AComponent, string CurName, string NewName)
        {
            ValidateRename(AComponent, CurName, NewName);
        }

        protected internal virtual void ValidateContainer(System.ComponentModel.Component AComponent) => TComponentHelper.ValidateContainer(this, AComponent);

        void IComponentDesignHooks.ValidateContainer(System.ComponentModel.Component AComponent)
        {
            ValidateContainer(AComponent);
        }

        protected internal virtual void ValidateInsert(System.ComponentModel.Component AComponent) => TComponentHelper.ValidateInsert(this, AComponent);

        void IComponentDesignHooks.ValidateInsert(System.ComponentModel.Component AComponent)
        {
            ValidateInsert(AComponent);
        }

        protected internal virtual void WriteState(TWriter Writer) => TComponentHelper.WriteState(this, Writer);

        void IComponentDesignHooks.WriteState(TWriter Writer)
        {
            WriteState(Writer);
        }

        public void DestroyComponents()
        {
            TComponentHelper.DestroyComponents(this);
        }

        public void Destroying()
        {
            TComponentHelper.Destroying(this);
        }

        public virtual bool ExecuteAction(TBasicAction Action)
        {
            return TComponentHelper.ExecuteAction(this, Action);
        }

        public System.ComponentModel.Component FindComponent([In] string AName)
        {
            return TComponentHelper.FindComponent(this, AName);
        }

        public void FreeNotification(System.ComponentModel.Component AComponent) => TComponentHelper.FreeNotification(this, AComponent);

        public void RemoveFreeNotification(System.ComponentModel.Component AComponent) => TComponentHelper.RemoveFreeNotification(this, AComponent);

        public virtual System.ComponentModel.Component GetParentComponent() => TComponentHelper.GetParentComponent(this);

        public virtual string GetNamePath() => TComponentHelper.GetNamePath(this);

        public virtual bool HasParent() => TComponentHelper.HasParent(this);

        public void InsertComponent(System.ComponentModel.Component AComponent) => TComponentHelper.InsertComponent(this, AComponent);

        public void RemoveComponent(System.ComponentModel.Component AComponent) => TComponentHelper.RemoveComponent(this, AComponent);

        public virtual void SetParentComponent(System.ComponentModel.Component Value) => TComponentHelper.SetParentComponent(this, Value);

        public void SetSubComponent(bool IsSubComponent) => TComponentHelper.SetSubComponent(this, IsSubComponent);

        public virtual bool UpdateAction(TBasicAction Action) => TComponentHelper.UpdateAction(this, Action);

        public bool IsImplementorOf([In] object I) => TComponentHelper.IsImplementorOf(this, I);

        public bool ReferenceInterface([In] object I, TOperation Operation) => TComponentHelper.ReferenceInterface(this, I, Operation);

        public static void ChangeComponentName(System.ComponentModel.Component Instance, [In] string NewName) => TComponentHelper.ChangeComponentName(Instance, NewName);

        public static void SetComponentParent(System.ComponentModel.Component Instance, System.ComponentModel.Component Parent) => TComponentHelper.SetComponentParent(Instance, Parent);

        protected internal virtual void AssignTo(System.MarshalByRefObject Dest) => TPersistentHelper.AssignTo(this, Dest);

        void IPersistentHooks.AssignTo(System.MarshalByRefObject Dest)
        {
            AssignTo(Dest);
        }

        public virtual void Assign(System.MarshalByRefObject Source) => TPersistentHelper.Assign(this, Source);

        public virtual IDesignerNotify GetRootDesigner() => TPersistentHelper.GetRootDesigner(this);

        public void Free() => TObjectHelper.Free(this);

        public ClassReference ClassType() => TObjectHelper.ClassType(this);

        public static string ClassName(DataSetClass Self) => TObjectHelper.ClassName(Self);

        public static bool ClassNameIs(DataSetClass Self, [In] string Name) => TObjectHelper.ClassNameIs(Self, Name);

        public static ClassReference ClassParent(DataSetClass Self) => TObjectHelper.ClassParent(Self);

        public static System.Type ClassInfo(DataSetClass Self) => TObjectHelper.ClassInfo(Self);

        public static bool InheritsFrom(DataSetClass Self, ClassReference AClass) => TObjectHelper.InheritsFrom(Self, AClass);

        public static System.Reflection.MemberInfo MethodAddress(DataSetClass Self, [In] string AName) => TObjectHelper.MethodAddress(Self, AName);

        public static string MethodName(DataSetClass Self, System.Reflection.MemberInfo ACode) => TObjectHelper.MethodName(Self, ACode);

        public object FieldAddress([In] string AName) => TObjectHelper.FieldAddress(this, AName);

        public void Dispatch(ref object Message) => TObjectHelper.Dispatch(this, ref Message);

        /// <summary>
        /// Forces Unit's static constructor to run before TDataSet code reads its tables, such as
        /// FieldTypeTable and DefaultFieldClasses.
        /// </summary>
        static TDataSet()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        /// <summary>
        /// Renames fields that share the dataset's owner and whose names begin with the old dataset
        /// name, compared without regard to case, and are longer than it. The prefix is replaced by
        /// the new name. Object fields are walked recursively whether or not they were renamed.
        /// </summary>
        private static void RenameFields([In] ref NameChangeContext Context, [In] TDataSet DataSet, TFields Fields)
        {
            for (int I = 0; I < Fields.Count; I++)
            {
                TField Field = Fields[I];
                if (object.Equals(TComponentHelper.get_Owner(Field), TComponentHelper.get_Owner(DataSet)))
                {
                    string FieldName = Field.get_Name();
                    int OldLength = Context.OldName?.Length ?? 0;
                    if ((FieldName?.Length ?? 0) > OldLength)
                    {
                        if (SysUtilsUnit.CompareText(Context.OldName, FieldName.Substring(0, OldLength)) == 0)
                        {
                            // Positions are 1-based here: the first OldLength characters are
                            // deleted and the new name is inserted at position 1. For example,
                            // OrdersID with old name Orders and new name Sales becomes SalesID.
                            Unit.DeleteChars(ref FieldName, 1, OldLength);
                            Unit.InsertString(Context.Value, ref FieldName, 1);
                            try
                            {
                                // A rejected name raises EComponentError, which is swallowed, so
                                // that field keeps its name and the others are still processed.
                                Field.set_Name(FieldName);
                            }
                            catch (EComponentError)
                            {
                            }
                        }
                    }
                    TFieldType DataType = Field.DataType;
                    if (DataType == TFieldType.ftADT || DataType == TFieldType.ftArray) RenameFields(ref Context, DataSet, ((TObjectField)Field).Fields);
                }
            }
        }

        /// <summary>
        /// Only fields stored in the record (data and internal calculated fields) become
        /// definitions. faRequired is assigned (replacing any attributes), then faReadonly is OR-ed
        /// in. Object fields recurse into child definitions.
        /// </summary>
        private static void AddFieldDefsFromFields(TFields Fields, TFieldDefs FieldDefs)
        {
            for (int I = 0; I < Fields.Count; I++)
            {
                TField Field = Fields[I];
                if (Field.FieldKind == TFieldKind.fkData || Field.FieldKind == TFieldKind.fkInternalCalc)
                {
                    TFieldDef FieldDef = FieldDefs.AddFieldDef();
                    FieldDef.Name = Field.FieldName;
                    FieldDef.DataType = Field.DataType;
                    FieldDef.InternalCalcField = Field.FieldKind == TFieldKind.fkInternalCalc;
                    FieldDef.Size = Field.Size;
                    if (Field.Required) FieldDef.Attributes = TFieldAttributes.faRequired;
                    if (Field.ReadOnly) FieldDef.Attributes = FieldDef.Attributes | TFieldAttributes.faReadonly;
                    if (Field.DataType == TFieldType.ftBCD && Field is TBCDField) FieldDef.Precision = ((TBCDField)Field).Precision;
                    else if (Field.DataType == TFieldType.ftFMTBcd && Field is TFMTBCDField) FieldDef.Precision = ((TFMTBCDField)Field).Precision;
                    if (Field is TObjectField) AddFieldDefsFromFields(((TObjectField)Field).Fields, FieldDef.ChildDefs);
                }
            }
        }

        /// <summary>
        /// Sets pfInKey on each field named in PSGetKeyFields. Names are compared without regard to
        /// case, and only the first matching field is flagged. A null or empty list flags nothing.
        /// </summary>
        private static void MarkKeyFields([In] TDataSet DataSet)
        {
            string KeyFields = DataSet.PSGetKeyFields();
            int Pos = 1;
            while (Pos <= (KeyFields?.Length ?? 0))
            {
                string FieldName = Unit.ExtractFieldName(KeyFields, ref Pos);
                int Count = DataSet.FieldCount;
                for (int I = 0; I < Count; I++)
                {
                    if (SysUtilsUnit.WideCompareText(FieldName, DataSet.Fields[I].FieldName) == 0)
                    {
                        DataSet.Fields[I].ProviderFlags = DataSet.Fields[I].ProviderFlags | TProviderFlags.pfInKey;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Binds or unbinds each field and recurses into ADT and array fields. Calculated and
        /// lookup fields must have a supported type and get field number -1 and an offset in the
        /// calculated area. Aggregates get -1 only. Data and internal-calc fields are matched to a
        /// definition by full name and checked for compatibility. Unbinding calls Bind(false) and
        /// sets the field number to 0.
        /// </summary>
        private static void BindFieldList([In] TDataSet DataSet, [In] ref BindContext Context, TFields Fields)
        {
            for (int I = 0; I < Fields.Count; I++)
            {
                TField Field = Fields[I];
                if (Context.Binding)
                {
                    TFieldKind Kind = Field.FieldKind;
                    if (Kind == TFieldKind.fkCalculated || Kind == TFieldKind.fkLookup)
                    {
                        TFieldType DataType = Field.DataType;
                        bool ValidType = (DataType >= TFieldType.ftString && DataType <= TFieldType.ftDateTime)
                            || DataType == TFieldType.ftWideString || DataType == TFieldType.ftLargeint
                            || DataType == TFieldType.ftVariant || DataType == TFieldType.ftTimeStamp || DataType == TFieldType.ftFMTBcd;
                        if (!ValidType)
                        {
                            Unit.DatabaseErrorFmt(SystemUnit.LoadResString(typeof(DBConstsUnit), "Elrevia.Vcl.DBConsts:SInvalidCalcType"), new object[] { Field.DisplayName }, DataSet);
                        }
                        Field.fieldNoValue = -1;
                        // Each calculated field takes DataSize plus one byte. Example: calculated
                        // fields of sizes 4 and 8 get offsets 0 and 5, and calcFieldsSize ends at
                        // 14.
                        Field.offsetValue = DataSet.calcFieldsSize;
                        DataSet.calcFieldsSize += Field.DataSize + 1;
                    }
                    else if (Field.FieldKind == TFieldKind.fkAggregate) Field.fieldNoValue = -1;
                    else
                    {
                        TFieldDef FieldDef = null;
                        int Index = DataSet.FieldDefList.IndexOf(Field.FullName);
                        if (Index != -1) FieldDef = DataSet.FieldDefList[Index];
                        else
                        {
                            Unit.DatabaseErrorFmt(SystemUnit.LoadResString(typeof(DBConstsUnit), "Elrevia.Vcl.DBConsts:SFieldNotFound"), new object[] { Field.DisplayName }, DataSet);
                        }
                        // Internal calculated fields keep the definition's own FieldNo. Other data
                        // fields get their list position plus FieldNoOfs, so position 0 becomes
                        // field 1 by default.
                        if (Field.FieldKind == TFieldKind.fkInternalCalc) Field.fieldNoValue = FieldDef.FieldNo;
                        else Field.fieldNoValue = Index + DataSet.fieldNoOffset;
                        DataSet.CheckFieldCompatibility(Fields[I], FieldDef);
                        if (FieldDef.InternalCalcField) DataSet.hasInternalCalcFields = true;
                        // Blob fields take their size from the definition and a running index
                        // among blob fields as offset: the first blob gets 0, the next 1, and
                        // blobFieldCount ends at the total.
                        if ((TObjectHelper.ClassType(Field) as TField.FieldClass).IsBlob())
                        {
                            Field.sizeValue = FieldDef.Size;
                            Field.offsetValue = DataSet.blobFieldCount;
                            DataSet.blobFieldCount++;
                        }
                    }
                    Field.Bind(true);
                }
                else
                {
                    Field.Bind(false);
                    Field.fieldNoValue = 0;
                }
                TFieldType FieldType = Fields[I].DataType;
                if (FieldType == TFieldType.ftADT || FieldType == TFieldType.ftArray) BindFieldList(DataSet, ref Context, ((TObjectField)Fields[I]).Fields);
            }
        }

        /// <summary>
        /// Ignored during key entry. A data-field change refreshes internal calculated fields when
        /// there are any. Otherwise it recalculates calculated fields if there are some and
        /// AutoCalcFields is on. The field's own Change runs last.
        /// </summary>
        private static void HandleFieldChange([In] ref DataEventContext Context, [In] TDataSet DataSet)
        {
            if (DataSet.State != TDataSetState.dsSetKey)
            {
                TField Field = (TField)Context.Info;
                if (DataSet.hasInternalCalcFields && Field.FieldKind == TFieldKind.fkData) DataSet.RefreshInternalCalcFields(DataSet.ActiveBuffer());
                else if (DataSet.calcFieldsSize != 0 && DataSet.autoCalcFieldsFlag && Field.FieldKind == TFieldKind.fkData) DataSet.CalculateFields(DataSet.ActiveBuffer());
                Field.Change();
            }
        }

        /// <summary>
        /// Nested datasets follow a scroll of their parent. The cursor is synchronised unless
        /// inserting, and each open nested dataset gets deParentScroll. In block-read mode,
        /// DataEvent sends nothing to sources, so their links are notified here directly.
        /// </summary>
        private static void HandleDataSetScroll([In] ref DataEventContext Context, [In] TDataSet DataSet)
        {
            if (DataSet.nestedDataSetList != null)
            {
                if (DataSet.State != TDataSetState.dsInsert) DataSet.UpdateCursorPos();
                int Count = DataSet.nestedDataSetList.Count;
                for (int I = 0; I < Count; I++)
                {
                    TDataSet NestedDataSet = DataSet.nestedDataSetList.get_Items(I) as TDataSet;
                    if (NestedDataSet.Active) NestedDataSet.DataEvent(TDataEvent.deParentScroll, null);
                }
            }
            if (DataSet.State == TDataSetState.dsBlockRead)
            {
                int Count = DataSet.dataSources.Count;
                for (int I = 0; I < Count; I++)
                    (DataSet.dataSources.get_Items(I) as TDataSource).NotifyLinks(Context.Event, Context.Info, false);
            }
        }

        /// <summary>
        /// Asks each open nested dataset to settle its pending edit before the parent leaves its
        /// record.
        /// </summary>
        private static void CheckNestedBrowseMode([In] TDataSet DataSet)
        {
            if (DataSet.nestedDataSetList != null)
            {
                int Count = DataSet.nestedDataSetList.Count;
                for (int I = 0; I < Count; I++)
                {
                    TDataSet NestedDataSet = DataSet.nestedDataSetList.get_Items(I) as TDataSet;
                    if (NestedDataSet.Active) NestedDataSet.CheckBrowseMode();
                }
            }
        }

        /// <summary>
        /// Shifts the first record of every active link by Distance, keeping link views on the same
        /// records after the window moves; inactive links are left unchanged.
        /// </summary>
        private static void AdjustLinkRecords([In] TDataSet DataSet, int Distance)
        {
            if (Distance != 0)
            {
                TDataLink DataLink = DataSet.firstDataLink;
                while (DataLink != null)
                {
                    if (DataLink.Active) DataLink.firstRecord += Distance;
                    DataLink = DataLink.nextLink;
                }
            }
        }

        /// <summary>
        /// Cancels the edits of open nested datasets before their parent cancels its own.
        /// </summary>
        private static void CancelNestedDataSets([In] TDataSet DataSet)
        {
            if (DataSet.nestedDataSetList != null)
            {
                int Count = DataSet.nestedDataSetList.Count;
                for (int I = 0; I < Count; I++)
                {
                    TDataSet NestedDataSet = DataSet.nestedDataSetList.get_Items(I) as TDataSet;
                    if (NestedDataSet.Active) NestedDataSet.Cancel();
                }
            }
        }

        public partial class DataSetClass : ClassReference
        {
            /// <summary>
            /// Sets this class reference's instance type to TDataSet.
            /// </summary>
            public DataSetClass()
            {
                FInstanceTypeHandle = typeof(TDataSet).TypeHandle;
            }

            static DataSetClass()
            {
                // The static constructor creates DefaultInstance and makes sure TDataSet's own
                // static setup, and so Unit's, has run.
                DefaultInstance = new DataSetClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TDataSet).TypeHandle);
            }

            /// <summary>
            /// Creates an instance of InstanceType through a constructor that takes the owner as
            /// its only argument.
            /// </summary>
            public virtual object CreateDataSet(System.ComponentModel.Component AOwner) => System.Activator.CreateInstance(InstanceType, new object[] { AOwner });

            protected internal virtual void UpdateRegistry(bool Register, [In] string ClassID, [In] string ProgID) => TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
        }
    }
}
