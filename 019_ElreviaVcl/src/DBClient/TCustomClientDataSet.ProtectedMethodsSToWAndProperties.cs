/*
 * Implements the write side of the client dataset: it stores field values into record or key
 * buffers, applies filters, prepares search keys and ranges, switches or builds indexes, reloads
 * index definitions from the cursor and writes data packets to a stream. Most operations go
 * through the DSCursor and DSBase handles, and nonzero status codes are routed through Check.
 * Filter and key changes follow a fixed order: check browse mode, change the cursor, drop the
 * lookup cursor, then return to the first record. Key entry works on the KeyBuffers array, using
 * CurrentKeyIndex to pick the buffer that SetKeyExclusive, SetKeyFieldCount and SetKeyFields
 * change. The properties at the end mostly re-publish base members or forward to private getters
 * and setters.
 */
using System;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.DBClient
{
    public partial class TCustomClientDataSet : Elrevia.Vcl.Db.TDataSet
    {
        /// <summary>
        /// Status that SwitchToIndex treats as an unknown index name. On this status it builds the
        /// index from IndexDefs and retries instead of raising.
        /// </summary>
        private const ushort IndexNotFoundError = 9997;

        /// <summary>
        /// Passes the DBConsts unit type and the qualified key to the helper and returns its text,
        /// which is used as the message for DatabaseError and DatabaseErrorFmt.
        /// </summary>
        private static string DBConstsText(string key)
        {
            return Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), key);
        }

        /// <summary>
        /// Stores one field value from Buffer into the active record buffer and raises
        /// deFieldChange where the state allows it. Data and internal-calc fields go through the
        /// cursor with validation. Calculated and lookup fields are copied by hand into the
        /// calculated area of the record buffer.
        /// </summary>
        protected internal override void SetFieldData(Elrevia.Vcl.Db.TField Field, nint Buffer)
        {
            Elrevia.Vcl.Db.TDataSetState state = State;
            // Writing is allowed only in states ordered from dsEdit through dsNewValue, plus
            // dsInternalCalc; every other state raises SNotEditing before anything is touched.
            if (state < Elrevia.Vcl.Db.TDataSetState.dsEdit
                || (state > Elrevia.Vcl.Db.TDataSetState.dsNewValue && state != Elrevia.Vcl.Db.TDataSetState.dsInternalCalc))
                Elrevia.Vcl.Db.Unit.DatabaseError(DBConstsText("Elrevia.Vcl.DBConsts:SNotEditing"), this);
            if (State == Elrevia.Vcl.Db.TDataSetState.dsSetKey)
            {
                // In key entry, a field with a negative FieldNo is always rejected, and a
                // non-index field is rejected once ChangeTally is positive.
                if (Field.FieldNo < 0 || (ChangeTally > 0 && !Field.IsIndexField))
                    Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(DBConstsText("Elrevia.Vcl.DBConsts:SNotIndexField"), new object[] { Field.DisplayName }, null);
            }
            nint recBuf = default;
            // recBuf stays zero if no buffer is active; both branches below write through it.
            TryGetActiveBuffer(ref recBuf);
            Elrevia.Vcl.Db.TFieldKind kind = Field.FieldKind;
            if (kind == Elrevia.Vcl.Db.TFieldKind.fkData || kind == Elrevia.Vcl.Db.TFieldKind.fkInternalCalc)
            {
                // Read-only fields can still receive search-key and filter values, because those
                // states write to scratch buffers rather than to the record.
                if (Field.ReadOnly && State != Elrevia.Vcl.Db.TDataSetState.dsSetKey && State != Elrevia.Vcl.Db.TDataSetState.dsFilter)
                    Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(DBConstsText("Elrevia.Vcl.DBConsts:SFieldReadOnly"), new object[] { Field.DisplayName }, null);
                Field.Validate(Buffer);
                // The cursor checks the value only when a real record is being edited or inserted;
                // key and filter values skip this check.
                if (State == Elrevia.Vcl.Db.TDataSetState.dsEdit || State == Elrevia.Vcl.Db.TDataSetState.dsInsert)
                    Check(DSCursor.VerifyField((uint)Field.FieldNo, Buffer));
                Check(DSCursor.PutField(recBuf, (uint)Field.FieldNo, Buffer));
                // FieldNo is 1-based and the bit set is 0-based, so field 3 sets bit 2.
                if (ChangedFields != null)
                    ChangedFields.set_Bits(Field.FieldNo - 1, true);
            }
            else
            {
                // During internal calculation, non-data fields are not stored; the early return
                // also skips the field-change event at the end.
                if (State == Elrevia.Vcl.Db.TDataSetState.dsInternalCalc)
                    return;
                // The calculated area starts KeyFieldCount2 bytes into the record buffer. For
                // example, with KeyFieldCount2 = 100 and Offset = 8, the flag goes to byte 108.
                recBuf = recBuf + KeyFieldCount2 + Field.Offset;
                bool hasValue = Buffer != IntPtr.Zero;
                // Layout per field: one flag byte (1 = has value, 0 = null), then DataSize bytes
                // of value. A null Buffer (the field cleared) stores the null flag and leaves the
                // value bytes untouched.
                Marshal.WriteByte(recBuf, (byte)(hasValue ? 1 : 0));
                if (hasValue)
                {
                    int size = Field.DataSize;
                    // Byte i of the slot gets byte i-1 of Buffer. With DataSize 4, slot bytes 1..4
                    // receive Buffer bytes 0..3.
                    for (int i = 1; i <= size; i++)
                        Marshal.WriteByte(recBuf, i, Marshal.ReadByte(Buffer, i - 1));
                }
            }
            state = State;
            // The change event fires only for states ordered before dsCalcFields, for states after
            // dsNewValue, and not for dsInternalCalc, so calculation passes do not trigger it.
            if (state < Elrevia.Vcl.Db.TDataSetState.dsCalcFields
                || (state > Elrevia.Vcl.Db.TDataSetState.dsNewValue && state != Elrevia.Vcl.Db.TDataSetState.dsInternalCalc))
                DataEvent(Elrevia.Vcl.Db.TDataEvent.deFieldChange, Field);
        }

        /// <summary>
        /// Shared by SetFilterText and SetFilterOptions so that a change to either one goes through
        /// the same path.
        /// </summary>
        protected internal void SetFilterData(string Text, Elrevia.Vcl.Db.TFilterOptions Options)
        {
            if (Active && Filtered)
            {
                CheckBrowseMode();
                // This comparison runs before the base update below, so Filter still holds the old
                // text. The expression filter is rebuilt only when the helper returns nonzero for
                // old and new text, or when the options differ.
                if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(Filter, Text) != 0 || FilterOptions != Options)
                    SetExprFilter(Text, Options);
                // The lookup cursor is dropped and the dataset returns to the first record
                // whenever the filter is active, even when nothing changed.
                DestroyLookupCursor();
                First();
            }
            // The text and options are always stored, including when the dataset is inactive or
            // unfiltered.
            base.SetFilterText(Text);
            base.SetFilterOptions(Options);
        }

        protected internal override void SetFiltered(bool Value)
        {
            if (Active)
            {
                CheckBrowseMode();
                if (Filtered != Value)
                {
                    DestroyLookupCursor();
                    // The cursor is moved to BOF before filters are switched, so it does not stay
                    // on a row the new filter excludes.
                    DSCursor.MoveToBOF();
                    if (Value)
                        ActivateFilters();
                    else
                        DeactivateFilters();
                    base.SetFiltered(Value);
                }
                // Repositions to the first record whenever the dataset is active, even if Value
                // equals the current setting.
                First();
            }
            else
                base.SetFiltered(Value);
        }

        protected internal override void SetFilterOptions(Elrevia.Vcl.Db.TFilterOptions Value)
        {
            SetFilterData(Filter, Value);
        }

        protected internal override void SetFilterText(string Value)
        {
            SetFilterData(Value, FilterOptions);
        }

        protected internal void SetIndexField(int Index, Elrevia.Vcl.Db.TField Value)
        {
            // Copies Value into the index field at position Index; GetIndexField decides which
            // field that is.
            GetIndexField(Index).Assign(Value);
        }

        /// <summary>
        /// Selects a key buffer and enters dsSetKey so that later field writes go to that key. The
        /// selected buffer is first copied into KeyBuffers[5], so its previous contents are still
        /// kept after Clear resets it.
        /// </summary>
        protected internal void SetKeyBuffer(TKeyIndex KeyIndex, bool Clear)
        {
            CheckBrowseMode();
            CurrentKeyIndex = KeyIndex;
            CopyKeyBuffer(KeyBuffers[(int)CurrentKeyIndex], ref KeyBuffers[5]);
            if (Clear)
                InitKeyBuffer(ref KeyBuffers[(int)CurrentKeyIndex]);
            SetState(Elrevia.Vcl.Db.TDataSetState.dsSetKey);
            // Modified is restored from the buffer, so it reflects earlier key edits and not the
            // last record edit.
            SetModified(KeyBuffers[(int)CurrentKeyIndex].Modified);
            DataEvent(Elrevia.Vcl.Db.TDataEvent.deDataSetChange, 0);
        }

        protected internal void SetKeyExclusive(bool Value)
        {
            // Needs dsSetKey; it changes only the buffer chosen by the last SetKeyBuffer or
            // SetKeyFields call.
            CheckSetKeyMode();
            KeyBuffers[(int)CurrentKeyIndex].Exclusive = Value;
        }

        protected internal void SetKeyFieldCount(int Value)
        {
            CheckSetKeyMode();
            KeyBuffers[(int)CurrentKeyIndex].FieldCount = Value;
        }

        protected internal void SetKeyFields(TKeyIndex KeyIndex, params object[] Values)
        {
            // Fails at once when ChangeTally is zero, before any buffer or state is changed.
            if (ChangeTally == 0)
                Elrevia.Vcl.Db.Unit.DatabaseError(DBConstsText("Elrevia.Vcl.DBConsts:SNoFieldIndexes"), this);
            // dsSetKey is entered only temporarily. The finally block restores the prior state
            // even if assigning a value throws.
            Elrevia.Vcl.Db.TDataSetState savedState = SetTempState(Elrevia.Vcl.Db.TDataSetState.dsSetKey);
            try
            {
                CurrentKeyIndex = KeyIndex;
                InitKeyBuffer(ref KeyBuffers[(int)CurrentKeyIndex]);
                // A null Values array is treated as zero values, which leaves an empty key with
                // FieldCount 0, or 1 when there is a master.
                int count = Values != null ? Values.Length : 0;
                // With a master dataset, index field 0 is taken by the link, so values start at
                // index field 1 and FieldCount counts the link too.
                if (MasterDataSet == null)
                {
                    for (int i = 0; i < count; i++)
                        GetIndexField(i).AssignValue(Values[i]);
                    KeyBuffers[(int)CurrentKeyIndex].FieldCount = count;
                }
                else
                {
                    // Example with a master: Values {10, "A"} fill index fields 1 and 2, and
                    // FieldCount becomes 3.
                    for (int i = 0; i < count; i++)
                        GetIndexField(i + 1).AssignValue(Values[i]);
                    KeyBuffers[(int)CurrentKeyIndex].FieldCount = count + 1;
                }
                // Records whether the assignments marked the dataset modified, so that
                // SetKeyBuffer can restore that flag later.
                KeyBuffers[(int)CurrentKeyIndex].Modified = Modified;
            }
            finally
            {
                RestoreState(savedState);
            }
        }

        /// <summary>
        /// Builds a range key from the master's link fields. Field i of MasterFields goes into
        /// index field i, and the count becomes FieldCount.
        /// </summary>
        protected internal void SetLinkRanges(Elrevia.Vcl.Classes.TList MasterFields)
        {
            Elrevia.Vcl.Db.TDataSetState savedState = SetTempState(Elrevia.Vcl.Db.TDataSetState.dsSetKey);
            try
            {
                CurrentKeyIndex = TKeyIndex.kiRangeStart;
                InitKeyBuffer(ref KeyBuffers[(int)CurrentKeyIndex]);
                // The range-start buffer is marked modified without comparing values.
                KeyBuffers[(int)CurrentKeyIndex].Modified = true;
                for (int i = 0; i < MasterFields.Count; i++)
                    GetIndexField(i).Assign(MasterFields.get_Items(i) as Elrevia.Vcl.Db.TField);
                KeyBuffers[(int)CurrentKeyIndex].FieldCount = MasterFields.Count;
            }
            finally
            {
                RestoreState(savedState);
            }
            // Runs after the state is restored, and copies KeyBuffers[1] into KeyBuffers[2] so
            // both buffers hold the same link values.
            CopyKeyBuffer(KeyBuffers[1], ref KeyBuffers[2]);
        }

        protected internal override void SetOnFilterRecord(Elrevia.Vcl.Db.TFilterRecordEvent Value)
        {
            if (Active && Filtered)
            {
                CheckBrowseMode();
                // The cursor filter changes only when a handler is added or removed; swapping one
                // handler for another keeps the existing filter.
                if ((OnFilterRecord != null) != (Value != null))
                {
                    if (Value != null)
                    {
                        // The handler is stored before SetFuncFilter runs, so the filter set up
                        // there can see it.
                        base.SetOnFilterRecord(Value);
                        SetFuncFilter();
                    }
                    else if (CursorHolder != null && CursorHolder.b != IntPtr.Zero)
                    {
                        // The function filter is dropped only while CursorHolder.b is nonzero, and
                        // b is zeroed right after so that it is not dropped a second time.
                        DSCursor.DropFilter(FuncFilter);
                        CursorHolder.b = IntPtr.Zero;
                    }
                }
                DestroyLookupCursor();
                First();
            }
            // Runs in every case, which also covers the inactive and unfiltered paths.
            base.SetOnFilterRecord(Value);
        }

        protected internal override void SetRecNo(int Value)
        {
            CheckBrowseMode();
            // Setting the current number again does nothing and fires no scroll events.
            if (Value != RecNo)
            {
                DoBeforeScroll();
                // MoveToSeqNo takes an unsigned value, so Value is cast to uint; a failing status
                // is raised through Check before Resync.
                Check(DSCursor.MoveToSeqNo((uint)Value));
                Resync(Elrevia.Vcl.Db.TResyncMode.rmCenter);
                DoAfterScroll();
            }
        }

        /// <summary>
        /// Does nothing when Value equals the current server. Otherwise it detaches the old server
        /// and registers with the new one.
        /// </summary>
        protected internal virtual void SetRemoteServer(TCustomRemoteServer Value)
        {
            if (!object.Equals(Value, RemoteServerRef))
            {
                // Assigning a server clears any connection broker; assigning null leaves the
                // broker as it is.
                if (Value != null && ConnectionBroker != null)
                    SetConnectionBroker(null);
                AppServer = null;
                // The old server unregisters this client before the reference is replaced.
                if (RemoteServerRef != null)
                    RemoteServerRef.UnRegisterClient(this);
                RemoteServerRef = Value;
                if (Value != null)
                {
                    CheckInactive();
                    Value.RegisterClient(this, null);
                    FreePacketBuffer();
                    // Asks Value to send a notification when it is freed.
                    Value.FreeNotification(this);
                }
                RemoteServerRef = Value;
            }
        }

        /// <summary>
        /// Makes IndexName the active cursor order. If the cursor reports IndexNotFoundError, it
        /// creates the index from the matching IndexDefs entry and tries once more.
        /// </summary>
        protected internal void SwitchToIndex(string IndexName)
        {
            ushort status;
            Elrevia.Vcl.DSIntf.DSIDXDesc indexDesc = default;
            indexDesc.__Initialize__();
            // Any active range is reset before the order changes.
            ResetCursorRange();
            // The cursor takes the name as an unmanaged ANSI string. Each copy is freed in
            // finally, including when UseIndexOrder throws.
            nint namePtr = Marshal.StringToHGlobalAnsi(IndexName);
            try
            {
                status = DSCursor.UseIndexOrder(namePtr);
            }
            finally
            {
                Marshal.FreeHGlobal(namePtr);
            }
            if (status != 0)
            {
                if (status == IndexNotFoundError)
                {
                    // The definition's name, fields, descending fields, case-insensitive fields
                    // and options fill the descriptor used by CreateIndex.
                    Elrevia.Vcl.Db.TIndexDef indexDef = IndexDefs.Find(IndexName);
                    FillIndexDesc(ref indexDesc, indexDef.Name, indexDef.Fields, indexDef.DescFields, indexDef.CaseInsFields, indexDef.Options);
                    Check(DSBase.CreateIndex(ref indexDesc));
                    namePtr = Marshal.StringToHGlobalAnsi(IndexName);
                    try
                    {
                        // The second attempt goes through Check, so any failure on the retry is
                        // raised.
                        Check(DSCursor.UseIndexOrder(namePtr));
                    }
                    finally
                    {
                        Marshal.FreeHGlobal(namePtr);
                    }
                }
                else
                    Check(status);
            }
            // Index information is refreshed only after the order has been switched.
            GetIndexInfo(IndexName);
        }

        /// <summary>
        /// Moves Cursor1 to the current record of Cursor2 through a bookmark held in a temporary
        /// unmanaged buffer sized to DSBOOKMRK.
        /// </summary>
        protected internal void SyncCursors(Elrevia.Vcl.DSIntf.IDSCursor Cursor1, Elrevia.Vcl.DSIntf.IDSCursor Cursor2)
        {
            nint bookmark = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Elrevia.Vcl.DSIntf.DSBOOKMRK)));
            try
            {
                Cursor2.GetCurrentBookMark(bookmark);
                Cursor1.MoveToBookMark(bookmark);
            }
            finally
            {
                Marshal.FreeHGlobal(bookmark);
            }
        }

        /// <summary>
        /// Rebuilds IndexDefs from the indexes the open cursor reports. It does nothing at design
        /// time when IndexDefs already has entries, and nothing when the dataset is inactive or
        /// IndexDefs.Updated is already set.
        /// </summary>
        protected internal override void UpdateIndexDefs()
        {
            Elrevia.Vcl.DSIntf.DSProps props = default;
            props.__Initialize__();
            Elrevia.Vcl.DSIntf.DSIDXDesc indexDesc = default;
            indexDesc.__Initialize__();
            Elrevia.Vcl.Db.TIndexOptions options = default;
            string name = null, fields = null, descFields = null, caseInsFields = null;
            if ((Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Elrevia.Vcl.Classes.TComponentState.csDesigning) == 0
                || IndexDefs.Count <= 0)
            {
                if (Active && !IndexDefs.Updated)
                {
                    // Field definitions are updated first, before the index descriptions are
                    // decoded.
                    FieldDefs.Update();
                    Check(DSCursor.GetCursorProps(ref props));
                    IndexDefs.Clear();
                    int descSize = Marshal.SizeOf(typeof(Elrevia.Vcl.DSIntf.DSIDXDesc));
                    // One block holds every descriptor. For example, 3 indexes with a 200-byte
                    // descriptor give a 600-byte buffer, read at offsets 0, 200 and 400.
                    nint descBuffer = Marshal.AllocHGlobal(props.iIndexes * descSize);
                    try
                    {
                        Check(DSBase.GetIndexDescs(descBuffer));
                        nint descPtr = descBuffer;
                        for (int i = 0; i < props.iIndexes; i++)
                        {
                            indexDesc = (Elrevia.Vcl.DSIntf.DSIDXDesc)Marshal.PtrToStructure(descPtr, typeof(Elrevia.Vcl.DSIntf.DSIDXDesc));
                            indexDesc.bx();
                            // Each descriptor is decoded into name, fields, descending fields,
                            // case-insensitive fields and options, then copied onto a new
                            // TIndexDef.
                            DecodeIndexDesc(indexDesc, ref name, ref fields, ref descFields, ref caseInsFields, ref options);
                            Elrevia.Vcl.Db.TIndexDef indexDef = IndexDefs.AddIndexDef();
                            indexDef.Name = name;
                            indexDef.Fields = fields;
                            indexDef.DescFields = descFields;
                            indexDef.CaseInsFields = caseInsFields;
                            indexDef.Options = options;
                            descPtr = descPtr + descSize;
                        }
                    }
                    finally
                    {
                        Marshal.FreeHGlobal(descBuffer);
                    }
                    // Setting Updated keeps later calls from reading the cursor again until
                    // something clears the flag.
                    IndexDefs.Updated = true;
                }
            }
        }

        /// <summary>
        /// Writes the current data packet to Stream, optionally preceded by its size. If there is
        /// no packet, nothing is written.
        /// </summary>
        protected internal void WriteDataPacket(Elrevia.Vcl.Classes.TStream Stream, bool WriteSize, TDataPacketFormat Format = TDataPacketFormat.dfBinary)
        {
            if (Active)
                CheckBrowseMode();
            // With an open cursor, further records are fetched as needed, then the packet is built
            // in the requested format.
            if (IsCursorOpen())
            {
                FetchNextPacketIfNeeded();
                FetchDataPacket(Format);
            }
            if (DataPacket != null && DataPacket.DataPacket != IntPtr.Zero)
            {
                int size = Elrevia.Vcl.DSIntf.Unit.DataPacketSize(DataPacket.DataPacket);
                object data = null;
                Elrevia.Vcl.DSIntf.Unit.DataPacketToVariant(DataPacket.DataPacket, ref data);
                if (WriteSize)
                    Stream.Write(System.BitConverter.GetBytes(size), 4);
                // Writes size bytes taken from the variant form of the packet.
                Stream.Write(Elrevia.Vcl.Variants.OleVariantHelper.op_Implicit(data), size);
                // The packet buffer is released only while the dataset is active.
                if (Active)
                    FreePacketBuffer();
            }
        }

        protected internal bool ConstraintsStored()
        {
            // Returns true only when at least one constraint exists.
            return Constraints.Count > 0;
        }

        protected internal new bool Active
        {
            get => base.Active;
            set => base.Active = value;
        }

        /// <summary>
        /// Reads return the stored collection; writes go through SetAggregates.
        /// </summary>
        protected internal TAggregates Aggregates
        {
            get => Aggregates2;
            set => SetAggregates(value);
        }

        /// <summary>
        /// Reads return AggregatesEnabled; writes go through SetGroupingActive.
        /// </summary>
        protected internal bool AggregatesActive
        {
            get => AggregatesEnabled;
            set => SetGroupingActive(value);
        }

        protected internal new bool AutoCalcFields
        {
            get => base.AutoCalcFields;
            set => base.AutoCalcFields = value;
        }

        protected internal string CommandText
        {
            get => CommandString;
            set => SetCommandText(value);
        }

        protected internal new Elrevia.Vcl.Db.TCheckConstraints Constraints
        {
            get => base.Constraints;
            set => base.Constraints = value;
        }

        protected internal bool stored_Constraints()
        {
            return ConstraintsStored();
        }

        protected internal new Elrevia.Vcl.Db.TDataSetField DataSetField
        {
            get => base.DataSetField;
            set => base.DataSetField = value;
        }

        /// <summary>
        /// This property reads PersistOnClose and writes through SetPersistOnClose.
        /// </summary>
        protected internal bool DisableStringTrim
        {
            get => PersistOnClose;
            set => SetPersistOnClose(value);
        }

        /// <summary>
        /// The DSBase and DSCursor handles used throughout this class are read through these
        /// accessors and replaced through SetDSBase and SetDSCursor.
        /// </summary>
        protected internal Elrevia.Vcl.DSIntf.IDSBase DSBase
        {
            get => GetBaseHandle();
            set => SetDSBase(value);
        }

        protected internal Elrevia.Vcl.DSIntf.IDSCursor DSCursor
        {
            get => GetCursorHandle();
            set => SetDSCursor(value);
        }

        /// <summary>
        /// Read-only; the value comes from GetCursorPointer.
        /// </summary>
        protected internal nint ExprFilter
        {
            get => GetCursorPointer();
        }

        /// <summary>
        /// Read-only; the value comes from GetCursorBookmark. SetOnFilterRecord passes it to
        /// DropFilter.
        /// </summary>
        protected internal nint FuncFilter
        {
            get => GetCursorBookmark();
        }

        /// <summary>
        /// Reads return LoadedFileName; writes go through SetProviderFilter.
        /// </summary>
        protected internal string FileName
        {
            get => LoadedFileName;
            set => SetProviderFilter(value);
        }

        protected internal new string Filter
        {
            get => base.Filter;
            set => base.Filter = value;
        }

        protected internal new bool Filtered
        {
            get => base.Filtered;
            set => base.Filtered = value;
        }

        protected internal new Elrevia.Vcl.Db.TFilterOptions FilterOptions
        {
            get => base.FilterOptions;
            set => base.FilterOptions = value;
        }

        protected internal new Elrevia.Vcl.Db.TFieldDefs FieldDefs
        {
            get => base.FieldDefs;
            set => base.FieldDefs = value;
        }

        /// <summary>
        /// FieldDefs and IndexDefs are both governed by the single StoreDefinitions flag.
        /// </summary>
        protected internal bool stored_FieldDefs()
        {
            return StoreDefinitions;
        }

        protected internal Elrevia.Vcl.Db.TIndexDefs IndexDefs
        {
            get => GetIndexDefs();
            set => AssignIndexDefs(value);
        }

        protected internal bool stored_IndexDefs()
        {
            return StoreDefinitions;
        }

        /// <summary>
        /// Reads come from GetOtherText; assigning a name goes through SelectIndexAscending.
        /// </summary>
        protected internal string IndexName
        {
            get => GetOtherText();
            set => SelectIndexAscending(value);
        }

        protected internal bool FetchOnDemand
        {
            get => FetchOnDemandFlag;
            set => FetchOnDemandFlag = value;
        }

        protected internal Elrevia.Vcl.Db.TDataSource MasterSource
        {
            get => GetDataSource();
            set => SetMasterSource(value);
        }

        protected internal new bool ObjectView
        {
            get => base.ObjectView;
            set => base.ObjectView = value;
        }

        protected internal Elrevia.Vcl.Db.TParams Params
        {
            get => CommandParams;
            set => AssignParams(value);
        }

        /// <summary>
        /// Reads call CheckProviderEof each time; writes go through SetProviderEndOfFile.
        /// </summary>
        protected internal bool ProviderEOF
        {
            get => CheckProviderEof();
            set => SetProviderEndOfFile(value);
        }

        protected internal string ProviderName
        {
            get => LastProviderName;
            set => SetProviderName(value);
        }

        /// <summary>
        /// Reads return IsReadOnly; writes go through SetRemoteReadOnly.
        /// </summary>
        protected internal bool ReadOnly
        {
            get => IsReadOnly;
            set => SetRemoteReadOnly(value);
        }

        protected internal bool StoreDefs
        {
            get => StoreDefinitions;
            set => StoreDefinitions = value;
        }

        /// <summary>
        /// This property and the event properties after it re-publish the base class handlers
        /// unchanged through its get_ and set_ accessors.
        /// </summary>
        protected internal new Elrevia.Vcl.Db.TDataSetNotifyEvent BeforeOpen
        {
            get => base.get_BeforeOpen();
            set => base.set_BeforeOpen(value);
        }

        protected internal new Elrevia.Vcl.Db.TDataSetNotifyEvent AfterOpen
        {
            get => base.get_AfterOpen();
            set => base.set_AfterOpen(value);
        }

        protected internal new Elrevia.Vcl.Db.TDataSetNotifyEvent BeforeClose
        {
            get => base.get_BeforeClose();
            set => base.set_BeforeClose(value);
        }

        protected internal new Elrevia.Vcl.Db.TDataSetNotifyEvent AfterClose
        {
            get => base.get_AfterClose();
            set => base.set_AfterClose(value);
        }

        protected internal new Elrevia.Vcl.Db.TDataSetNotifyEvent BeforeInsert
        {
            get => base.get_BeforeInsert();
            set => base.set_BeforeInsert(value);
        }

        protected internal new Elrevia.Vcl.Db.TDataSetNotifyEvent AfterInsert
        {
            get => base.get_AfterInsert();
            set => base.set_AfterInsert(value);
        }

        protected internal new Elrevia.Vcl.Db.TDataSetNotifyEvent BeforeEdit
        {
            get => base.get_BeforeEdit();
            set => base.set_BeforeEdit(value);
        }

        protected internal new Elrevia.Vcl.Db.TDataSetNotifyEvent AfterEdit
        {
            get => base.get_AfterEdit();
            set => base.set_AfterEdit(value);
        }

        protected internal new Elrevia.Vcl.Db.TDataSetNotifyEvent BeforePost
        {
            get => base.get_BeforePost();
            set => base.set_BeforePost(value);
        }

        protected internal new Elrevia.Vcl.Db.TDataSetNotifyEvent AfterPost
        {
            get => base.get_AfterPost();
            set => base.set_AfterPost(value);
        }

        protected internal new Elrevia.Vcl.Db.TDataSetNotifyEvent BeforeCancel
        {
            get => base.get_BeforeCancel();
            set => base.set_BeforeCancel(value);
        }

        protected internal new Elrevia.Vcl.Db.TDataSetNotifyEvent AfterCancel
        {
            get => base.get_AfterCancel();
            set => base.set_AfterCancel(value);
        }

        protected internal new Elrevia.Vcl.Db.TDataSetNotifyEvent BeforeDelete
        {
            get => base.get_BeforeDelete();
            set => base.set_BeforeDelete(value);
        }

        protected internal new Elrevia.Vcl.Db.TDataSetNotifyEvent AfterDelete
        {
            get => base.get_AfterDelete();
            set => base.set_AfterDelete(value);
        }

        protected internal new Elrevia.Vcl.Db.TDataSetNotifyEvent BeforeScroll
        {
            get => base.get_BeforeScroll();
            set => base.set_BeforeScroll(value);
        }

        protected internal new Elrevia.Vcl.Db.TDataSetNotifyEvent AfterScroll
        {
            get => base.get_AfterScroll();
            set => base.set_AfterScroll(value);
        }

        protected internal new Elrevia.Vcl.Db.TDataSetNotifyEvent BeforeRefresh
        {
            get => base.get_BeforeRefresh();
            set => base.set_BeforeRefresh(value);
        }

        protected internal new Elrevia.Vcl.Db.TDataSetNotifyEvent AfterRefresh
        {
            get => base.get_AfterRefresh();
            set => base.set_AfterRefresh(value);
        }

        protected internal new Elrevia.Vcl.Db.TDataSetNotifyEvent OnCalcFields
        {
            get => base.get_OnCalcFields();
            set => base.set_OnCalcFields(value);
        }

        protected internal new Elrevia.Vcl.Db.TDataSetErrorEvent OnDeleteError
        {
            get => base.get_OnDeleteError();
            set => base.set_OnDeleteError(value);
        }

        protected internal new Elrevia.Vcl.Db.TDataSetErrorEvent OnEditError
        {
            get => base.get_OnEditError();
            set => base.set_OnEditError(value);
        }

        protected internal new Elrevia.Vcl.Db.TFilterRecordEvent OnFilterRecord
        {
            get => base.get_OnFilterRecord();
            set => base.set_OnFilterRecord(value);
        }

        protected internal new Elrevia.Vcl.Db.TDataSetNotifyEvent OnNewRecord
        {
            get => base.get_OnNewRecord();
            set => base.set_OnNewRecord(value);
        }

        protected internal new Elrevia.Vcl.Db.TDataSetErrorEvent OnPostError
        {
            get => base.get_OnPostError();
            set => base.set_OnPostError(value);
        }

        /// <summary>
        /// Returns the stored reconcile-error handler.
        /// </summary>
        protected internal TReconcileErrorEvent get_OnReconcileError()
        {
            return ReconcileErrorHandler;
        }
    }
}
