/*
 * Implements the engine-facing overrides of a client dataset, which keeps its rows in a DSBase
 * engine object and moves through them with DSCursor. OpenCursor fills DSBase from one of four
 * sources: a file, the embedded data of a master dataset's field, a stored DataPacket, or a
 * provider request. It then calls the base open. Navigation, editing, posting, refresh and locate
 * all work through DSCursor, so they need the open state that IsCursorOpen reports. KeyBuffers are
 * shared by range and key-editing code: slots 1 and 2 hold requested bounds and slots 3 and 4 the
 * bounds last applied. InternalClose clears DSCursor at its end.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Contnrs;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBCommon;
using Elrevia.Vcl.DBConsts;
using Elrevia.Vcl.DSIntf;
using Elrevia.Vcl.Midas;
using Elrevia.Vcl.MidConst;
using Elrevia.Vcl.Provider;
using Elrevia.Vcl.SqlTimSt;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Variants;
using Elrevia.Vcl.WinUtils;

namespace Elrevia.Vcl.DBClient
{
    public partial class
        TCustomClientDataSet : TDataSet
    {
        #region
        protected internal override void InternalCancel()
        {
            // Cancel calls ReleaseBlobs on DSBase only when the dataset has at least one blob
            // field; otherwise it does nothing.
            if (BlobFieldCount > 0)
                DSBase.ReleaseBlobs(0);
        }

        /// <summary>
        /// Close runs in a fixed order. Filters are deactivated and key buffers freed before
        /// DSCursor is cleared. Fields are unbound, and destroyed only when they are default
        /// fields. Provider registration is undone only for a dataset that is not a clone.
        /// </summary>
        protected internal override void InternalClose()
        {
            if (Filtered)
                DeactivateFilters();
            FreeKeyBuffers();
            if (CloneOrigin == null)
                RegisterFieldsWithProvider(false);
            BindFields(false);
            if (DefaultFields)
                DestroyFields();
            ResetAggregates();
            ChangeTally = 0;
            KeyLength = 0;
            // Clearing DSCursor is what makes IsCursorOpen return false from here on.
            DSCursor = null;
            Cursor = null;
            IsOpen = false;
        }
        protected internal override void InternalDelete()
        {
            // The option test comes before DeleteRecord, so with doDisableDeletes set the error is
            // raised before the cursor is asked to delete anything.
            if ((Options & TDataSetOptions.doDisableDeletes) != 0)
                Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Vcl.MidConst.Unit.SNoDeletesAllowed, this);
            Check(DSCursor.DeleteRecord());
            // Aggregates are refreshed after a delete only when active; false is passed, the same
            // flag InternalPost uses for inserts.
            if (AggregatesActive)
                UpdateAggregates(false);
        }

        protected internal override void InternalEdit()
        {
            // Edit does no engine work; its only effect is rejecting the edit when doDisableEdits
            // is set.
            if ((Options & TDataSetOptions.doDisableEdits) != 0)
                Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Vcl.MidConst.Unit.SNoEditsAllowed, this);
        }

        protected internal override void InternalFirst()
        { Check(DSCursor.MoveToBOF()); }
        
        /// <summary>
        /// Reads a named optional parameter for the given FieldNo, which defaults to 0, and turns
        /// the raw bytes into a managed value. When the engine call returns nonzero, result is
        /// still its default, so null comes back.
        /// </summary>
        [return: Elrevia.Vcl.Variants.Variant]
        protected internal object InternalGetOptionalParam(
            [In] string ParamName,
            [DefaultParameterValue(0)]
            int FieldNo )
        {
            object result = default;	// Elrevia.Vcl.Variants.Variant;
            uint pdwValueType = default, pdwValueSize = default;	// Integer;
            System.IntPtr pvValue = default;	// Pointer;
            IntPtr NameBuf;
            IntPtr MarshalTemp1 = IntPtr.Zero;
            byte[] bytes = null;
            // With no DSBase, CheckActive is called before DSBase is used below.
            if (DSBase == null)
            {
                CheckActive();
            }
            // A zero character is appended to the name before it is copied into unmanaged memory
            // for the engine call.
            byte[] bytes2 = Elrevia.Delphi.System.Unit.BytesOf(ParamName + "\x0");
            NameBuf = Marshal.AllocHGlobal(bytes2.Length);
            try
            {
                Marshal.Copy(bytes2, 0, NameBuf, bytes2.Length);
                MarshalTemp1 = NameBuf;
                if (DSBase.GetOptParameter(0, (uint)FieldNo, ref NameBuf, ref pdwValueType, ref pdwValueSize, ref pvValue) != 0)
                    return result;
            }
            finally
            {
                // The finally block frees the name buffer on both paths, including the early
                // return above.
                Marshal.FreeHGlobal(MarshalTemp1);
            }
            // The type code is taken from the upper part of the raw type word: it is masked, then
            // shifted right by 16, and the branches below test the result.
            pdwValueType = pdwValueType & 4128768;
            pdwValueType = (uint)((int)pdwValueType >> (int)(16)); // Word;
            TTimeStamp MarshalTempStruct2;TTimeStamp MarshalTempStruct3;long MarshalTempI4;TTimeStamp MarshalTempStruct4;double MarshalTempR8;
            // Type 11, and types 1 or 2 longer than four bytes, become a byte array that skips the
            // first four bytes. For a size of 10, bytes pvValue+4 through pvValue+9 give a 6-byte
            // array.
            if ((pdwValueType == 11) || ((pdwValueType >= 1) && (pdwValueType < 3) && (pdwValueSize > 4)))
            {
                Array.Resize(ref bytes, (int)(pdwValueSize - 4));
                Marshal.Copy((IntPtr)(pvValue + 4), bytes, 0, (int)pdwValueSize - 4);
                result = bytes;
            }
            else
            {
                switch (pdwValueType)
                {
                    case 0: result = Variants.Unit.Unassigned(); break;
                    case 1:
                    case 2:
                        // Sizes 1, 2 and 4 are read as integers of that width. Any other size
                        // reaching here, such as 3, leaves result null.
                        switch (pdwValueSize)
                        {
                            case 1: result = Marshal.ReadByte(pvValue); break;
                            case 2: result = Marshal.ReadInt16(pvValue); break;
                            case 4: result = Marshal.ReadInt32(pvValue); break;
                        }
                        break;
                    // A 16-bit value is read, and any nonzero value becomes true.
                    case 3: result = Marshal.ReadInt16(pvValue) != 0; break;
                    case 4:
                        // The 8 bytes are reinterpreted bit for bit as a double, not converted
                        // numerically.
                        MarshalTempI4 = Marshal.ReadInt64(pvValue);
                        MarshalTempR8 = BitConverter.Int64BitsToDouble(MarshalTempI4);
                        result = MarshalTempR8; break;
                    case 5:
                        // FromOACurrency treats the 64-bit integer as scaled by 10000, so a stored
                        // 123450 becomes 12.345m.
                        result = decimal.FromOACurrency(Marshal.ReadInt64(pvValue)); break;
                    case 6:
                        // A 32-bit value becomes the Date part with Time 0, so the result falls at
                        // midnight of that day.
                        MarshalTempStruct2 = new TTimeStamp
                        {
                          Time = 0,
                          Date = Marshal.ReadInt32(pvValue)
                        };
                        ;
                        result = SysUtils.Unit.TimeStampToDateTime(MarshalTempStruct2); break;
                    case 7:
                        // A 32-bit value becomes the Time part, paired with a fixed Date constant.
                        MarshalTempStruct3 = new TTimeStamp
                        {
                          Time = Marshal.ReadInt32(pvValue),
                          Date = 693594
                        };
                        ;
                        result = SysUtils.Unit.TimeStampToDateTime(MarshalTempStruct3); break;
                    case 8:
                        // The double is treated as milliseconds and split into a timestamp by
                        // MSecsToTimeStamp before conversion to a DateTime.
                        MarshalTempI4 = Marshal.ReadInt64(pvValue);
                        MarshalTempR8 = BitConverter.Int64BitsToDouble(MarshalTempI4);
                        MarshalTempStruct4 = SysUtils.Unit.MSecsToTimeStamp(MarshalTempR8);
                        result = SysUtils.Unit.TimeStampToDateTime(MarshalTempStruct4); break;
                    // Reads pdwValueSize minus one ANSI bytes, so a value of size 6 yields a
                    // 5-character string.
                    case 9: result = Marshal.PtrToStringAnsi(pvValue, (int)(pdwValueSize - 1)); break;
                    // Type 17 is read as a TSQLTimeStamp structure and wrapped as a variant.
                    case 17: result = Elrevia.Vcl.SqlTimSt.Unit.VarSQLTimeStampCreate((TSQLTimeStamp)Marshal.PtrToStructure(pvValue, typeof(TSQLTimeStamp))); break;
                    default: result = Elrevia.Vcl.Variants.Unit.Unassigned(); break;
                }
            }
            return result;
        }

        protected internal override void InternalGotoBookmark([In] nint Bookmark)
        { Check(DSCursor.MoveToBookMark(Bookmark)); }

        /// <summary>
        /// Rebuilds FieldDefs from the engine's field descriptors. COMPRESSARRAYS is set before the
        /// props are read, and the descriptors are copied out of an unmanaged buffer sized iFields
        /// times the descriptor size.
        /// </summary>
        protected internal override void InternalInitFieldDefs()
        {
            int I, i;	// Integer;
            DSProps AProps = default;	// DSProps;
            DSFLDDesc[] DSFD = default;	// array of DSFLDDesc;
            AProps.__Initialize__();
            DSBase.SetProp(DSProp.dspropCOMPRESSARRAYS, 1);
            Check(DSBase.GetProps(ref AProps));
            DSFD = new DSFLDDesc[AProps.iFields];
            IntPtr MarshalTemp4;
            MarshalTemp4 = Marshal.AllocHGlobal(AProps.iFields * Marshal.SizeOf(typeof(DSFLDDesc)));
            try
            {
                Check(DSBase.GetFieldDescs(MarshalTemp4));
                DSFD = (Elrevia.Vcl.WinUtils.Unit.NativeBufToArray(MarshalTemp4, DSFD) as Elrevia.Vcl.DSIntf.DSFLDDesc[]);
            }
            finally
            {
                Marshal.FreeHGlobal(MarshalTemp4);
            }
            FieldDefs.Clear();
            I = 0;
            i = 1;
            while (I < AProps.iFields)
                AddFieldDesc(DSFD, ref I, ref i, FieldDefs);
        }

        protected internal override void InternalInitRecord(nint Buffer)
        {  Check(DSCursor.InitRecord(Buffer)); }

        protected internal override void InternalInsert()
        { 
            // The cursor property is set before CursorPosChanged is called, so both happen before
            // any record is positioned for the insert.
            DSCursor.SetProp(CURProp.curpropSETCRACK, 0);
            CursorPosChanged();
        }
        
        protected internal override void InternalLast()
        { 
            // FetchNextPacketIfNeeded runs before MoveToEOF, so the move to the end covers
            // whatever that call fetched.
            FetchNextPacketIfNeeded();
            Check(DSCursor.MoveToEOF());
        }
        
        protected internal override void InternalRefresh()
        {
            uint CurWid = default;	// UInt32;
            CheckBrowseMode();
            // Refresh raises SRefreshError while ChangeCount is above zero, before any reset or
            // fetch runs.
            if (ChangeCount > 0)
                Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Vcl.MidConst.Unit.SRefreshError, this);
            // A detail dataset whose master link is active and has link fields is refreshed by
            // resetting DSBase, when it is nested or fetches in packets (PacketRecords other than
            // -1). CheckDetailRecords follows only when FetchOnDemand is set; no new packet is
            // requested on this path.
            if ((MasterLink.Active) && (MasterLink.Fields.Count > 0) &&
                ((DataSetField != null) || (PacketRecords != -1)))
            {
                DSBase.Reset();
                if (FetchOnDemand)
                    CheckDetailRecords();
            }
            else
            {
                // The sequence number is saved so MoveToSeqNo can return the cursor to the same
                // position after the reload.
                DSCursor.GetSequenceNumber(ref CurWid);
                IntPtr MarshalTemp5;int OtherRecords = default;	// Integer;
                int I = default;	// Integer;
                TDataPacketWrapper NewBuffer = default;	// TDataPacketWrapper;
                // The request asks for as many records as the engine now holds while the provider
                // still has more, or -1 once the provider is at its end.
                if (!ProviderEOF)
                {
                    MarshalTemp5 = Marshal.AllocHGlobal(4);
                    try
                    {
                        DSBase.GetProp(DSProp.dspropRECORDSINDS, MarshalTemp5);
                        OtherRecords = Marshal.ReadInt32(MarshalTemp5);
                    }
                    finally
                    {
                        Marshal.FreeHGlobal(MarshalTemp5);
                    }
                }
                else
                    OtherRecords = -1;
                NewBuffer = new TDataPacketWrapper();
                NewBuffer.DataPacket = DoGetRecords(OtherRecords, out I, (byte)TGetRecordOptions.grReset, "", Elrevia.Vcl.Variants.Unit.Unassigned());
                // ProviderEOF becomes true when the returned count differs from the request.
                // Asking for 50 and getting 50 leaves it false, getting 42 sets it true, and with
                // -1 requested any count other than -1 sets it true.
                ProviderEOF = I != OtherRecords;
                DSBase.Reset();
                DSBase.SetProp(DSProp.dspropDSISPARTIAL, 0);
                // The LongBool is built as -1 for true and 0 for false, so the appended packet
                // carries the current ProviderEOF.
                Check(DSBase.AppendData(NewBuffer.DataPacket, (Elrevia.Delphi.System.LongBool)(-(ProviderEOF ? 1 : 0))));
                DSCursor.MoveToSeqNo(CurWid);
            }
        }

        protected internal override void InternalPost()
        {
            // The base post runs first. Then State picks ModifyRecord for edits and InsertRecord
            // for everything else.
            base.InternalPost();
            if (State == TDataSetState.dsEdit)
                Check(DSCursor.ModifyRecord(ActiveBuffer()));
            else
                Check(DSCursor.InsertRecord(ActiveBuffer()));
            // UpdateAggregates is passed true after an edit and false after an insert.
            if (AggregatesActive)
                UpdateAggregates(State == TDataSetState.dsEdit);
        }
       
        /// <summary>
        /// Each record buffer carries its bookmark at BookmarkOffset, so setting the cursor to a
        /// record means going to that embedded bookmark.
        /// </summary>
        protected internal override void InternalSetToRecord(nint Buffer)
        {  InternalGotoBookmark((IntPtr)(Buffer + BookmarkOffset)); }
        
        protected internal override bool IsCursorOpen()
        { return DSCursor != null; }
		
		/// <summary>
		/// After loading, the dataset opens only if Active is set and DataPacket holds a non-zero
		/// packet pointer. Without one, Open is not called here.
		/// </summary>
		protected internal override void Loaded()
        {
            base.Loaded();
            if (Active && DataPacket != null && DataPacket.DataPacket != IntPtr.Zero)
                Open();
        }
        
        /// <summary>
        /// Locates by building a filter expression from the key fields and values and searching
        /// with it. KeyFields "Name;Age" with values "Smith" and 30 gives [Name]='Smith' and
        /// [Age]=30. Returns true only when the engine reports a match.
        /// </summary>
        protected internal bool LocateRecord([In] string KeyFields,
            [In] [Elrevia.Vcl.Variants.Variant] object KeyValues,
            TLocateOptions Options,
            bool SyncCursor)
        {
            // The dataset is put into browse mode and pending packets are fetched before the
            // expression is built and the cursor is moved.
            CheckBrowseMode();
            UpdateCursorPos();
            CursorPosChanged();
            FetchNextPacketIfNeeded();
            int J = default;	// Integer;
            // The list is created with false, so freeing it in the finally block leaves the TField
            // objects alone.
            TObjectList LookupFields = new TObjectList(false);
            try
            {
                GetFieldList(LookupFields, KeyFields);
                string Expr = "";
                int I;	// Integer;
                object KeyVal = default;	// Object;
                string S = default;	// string;
                int blt0lim = LookupFields.Count - 1;
                I = 0;
                while (I <= blt0lim)
                {
                    if ((LookupFields.Count == 1) && (!Elrevia.Vcl.Variants.Unit.VarIsArray(KeyValues)))
                        KeyVal = KeyValues;
                    else
                        KeyVal = VariantHelper.get_Items(KeyValues, new int[] { I });
                    switch (((TField)LookupFields[I]).DataType)
                    {
                        case TFieldType.ftString:
                        case TFieldType.ftFixedChar:
                        case TFieldType.ftGuid:
                        case TFieldType.ftWideString:
                            // Only the last key field, and only with loPartialKey, gets "*"
                            // appended, so Smi becomes 'Smi*'.
                            if ((I == LookupFields.Count - 1) && (Options & TLocateOptions.loPartialKey) != 0)
                                S = SysUtils.Unit.QuotedStr(Elrevia.Vcl.Variants.Unit.VarToStr(KeyVal) + "*");
                            else
                                S = SysUtils.Unit.QuotedStr(Elrevia.Vcl.Variants.Unit.VarToStr(KeyVal));
                            break;
                        case TFieldType.ftDate:
                        case TFieldType.ftTime:
                        case TFieldType.ftDateTime:
                        case TFieldType.ftTimeStamp:
                            // Date and time values are placed inside single quotes around their
                            // VarToStr text.
                            S = SysUtils.Unit.Format("'%s'", new object[] { Elrevia.Vcl.Variants.Unit.VarToStr(KeyVal) });
                            break;
                        case TFieldType.ftSmallint:
                        case TFieldType.ftInteger:
                        case TFieldType.ftWord:
                        case TFieldType.ftAutoInc:
                        case TFieldType.ftFloat:
                        case TFieldType.ftCurrency:
                        case TFieldType.ftBCD:
                        case TFieldType.ftBoolean:
                        case TFieldType.ftLargeint:
                        case TFieldType.ftFMTBcd:
                            // Numeric and boolean values go into the expression unquoted.
                            S = Elrevia.Vcl.Variants.Unit.VarToStr(KeyVal);
                            break;
                        case TFieldType.ftUnknown:
                        case TFieldType.ftBlob:
                        case TFieldType.ftMemo:
                        case TFieldType.ftBytes:
                        case TFieldType.ftVarBytes:
                        case TFieldType.ftGraphic:
                        case TFieldType.ftFmtMemo:
                        case TFieldType.ftParadoxOle:
                        case TFieldType.ftDBaseOle:
                        case TFieldType.ftTypedBinary:
                        case TFieldType.ftCursor:
                        case TFieldType.ftADT:
                        case TFieldType.ftArray:
                        case TFieldType.ftReference:
                        case TFieldType.ftDataSet:
                        case TFieldType.ftOraBlob:
                        case TFieldType.ftOraClob:
                        case TFieldType.ftVariant:
                        case TFieldType.ftInterface:
                        case TFieldType.ftIDispatch:
                        default:
                            // Every other type, including blobs and nested or object types, raises
                            // SBadFieldType naming the field.
                            Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(Elrevia.Vcl.DBConsts.Unit.SBadFieldType, new object[] { ((TField)LookupFields[I]).FieldName }, null);
                            break;
                    }
                    if (Expr != "")
                        Expr = Expr + " and ";
                    // A null key value produces an IS NULL test instead of a comparison. A null
                    // Name with Age 30 gives [Name] IS NULL and [Age]=30.
                    if (Variants.Unit.VarIsNull(KeyVal))
                        Expr = Expr + SysUtils.Unit.Format("[%s] IS NULL", new object[] { ((TField)LookupFields[I]).FieldName });
                    else
                        Expr = Expr + SysUtils.Unit.Format("[%s]=%s", new object[] { ((TField)LookupFields[I]).FieldName, S });
                    I = 1 + I;
                }
                // Opts starts empty. loCaseInsensitive sets foCaseInsensitive, and
                // foNoPartialCompare is added whenever loPartialKey is not requested.
                TFilterOptions Opts = (TFilterOptions)0;
                if ((Options & TLocateOptions.loCaseInsensitive) != 0)
                    Opts = TFilterOptions.foCaseInsensitive;
                if ((Options & TLocateOptions.loPartialKey) == 0)
                    Opts = Opts | TFilterOptions.foNoPartialCompare;
                TExprParser Parser = new TExprParser(this, Expr, Opts, (TParserOptions)0, "", null, Elrevia.Vcl.DSIntf.Unit.FieldTypeMap);
                try
                {
                    // The search starts from BOF, and the parser's filter bytes are copied into an
                    // unmanaged buffer of DataSize bytes for LocateWithFilter.
                    DSCursor.MoveToBOF();
                    IntPtr MarshalTemp6;
                    MarshalTemp6 = Marshal.AllocHGlobal(Parser.DataSize);
                    try
                    {
                        System.Runtime.InteropServices.Marshal.Copy(Parser.FilterData, 0, MarshalTemp6, Parser.DataSize);
                        J = DSCursor.LocateWithFilter(MarshalTemp6, (uint)Parser.DataSize);
                    }
                    finally
                    {
                        Marshal.FreeHGlobal(MarshalTemp6);
                    }
                    // A zero result means a match. The found record is read into TempBuffer.
                    if (J == 0)
                        DSCursor.GetCurrentRecord(TempBuffer());
                }
                finally
                {
                    Parser.Free();
                }
            }
            finally
            {
                LookupFields.Free();
            }
            return J == 0;
        }

        protected internal override void OpenCursor(bool InfoQuery)
        {
            // CursorOpened stays false for the whole open and is set true only at the very end.
            ProviderAtEof = true;
            CursorOpened = false;
            CheckCircularDataLink(this);
            // The file is read only when not already loading from a file, FileName is not empty
            // and the file exists; the rest of the stream becomes DataPacket.
            if (!LoadingFromFile && !string.IsNullOrEmpty(FileName) && Elrevia.Vcl.SysUtils.Unit.FileExists(FileName))
            {
                TFileStream aStream = new TFileStream(FileName, 32);
                try
                {
                    ReadDataPacket(aStream, false);
                }
                finally
                {
                    aStream.Free();
                }
            }
            // A nested dataset opens its master first, then gets the master's embedded DSBase for
            // this field's FieldNo and shares the master's hidden field definitions.
            if (DataSetField != null)
            {
                MasterDataSet = (TCustomClientDataSet)DataSetField.DataSet;
                OpenParentDataSet(MasterDataSet);
                if (DSBaseHolder == null)
                    DSBaseHolder = new TDSBaseWrapper();
                Check(MasterDataSet.DSBase.GetEmbeddedDS((uint)((TField)DataSetField).FieldNo, out DSBaseHolder.DSBase));
                FieldDefs.HiddenFields = MasterDataSet.FieldDefs.HiddenFields;
            }
            else if (DSBase == null)
            {
                IntPtr InData;int OtherRecords = default;	// Integer;
                // Without a DSBase, the stored DataPacket is used when present. Otherwise the
                // provider is asked for metadata and NestedSourceState records, with CommandText
                // and params of every listed type.
                if ((DataPacket != null) && (DataPacket.DataPacket != IntPtr.Zero))
                    InData = DataPacket.DataPacket;
                else
                {
                    TGetRecordOptions Options = TGetRecordOptions.grMetaData;
                    InData = DoGetRecords(NestedSourceState, out OtherRecords, (byte)Options, CommandText, Unit.PackageParams(Params, TParamTypes.ptUnknown | TParamTypes.ptInput | TParamTypes.ptOutput | TParamTypes.ptInputOutput | TParamTypes.ptResult));
                    // As in refresh, ProviderEOF is true when the provider returned a different
                    // count than NestedSourceState.
                    ProviderEOF = OtherRecords != NestedSourceState;
                }
                // A missing packet raises SNoDataProvider before DSBase is created.
                if (InData == IntPtr.Zero)
                    Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Vcl.MidConst.Unit.SNoDataProvider, this);
                DSBase = CreateDSBase();
                Check(DSBase.AppendData(InData, (Elrevia.Delphi.System.LongBool)(-(ProviderEOF ? 1 : 0))));
            }
            base.OpenCursor(InfoQuery);
            // A clone whose origin is not at BOF is moved to the origin's cursor position and
            // resynchronized, but not during an info query.
            if (!InfoQuery && (CloneOrigin != null) && !CloneOrigin.Bof)
            {
                SyncCursors(DSCursor, CloneOrigin.DSCursor);
                CursorPosChanged();
                Resync((TResyncMode)0);
            }
            // The packet buffer is freed only after the base open.
            FreePacketBuffer();
            CursorOpened = true;
        }

        protected internal override void Notification(Component AComponent, TOperation Operation)
        {
            base.Notification(AComponent, Operation);
            // References to removed components are cleared. For CloneOrigin, its ProviderEOF is
            // copied into ProviderAtEof first, because the reference is dropped right after.
            if (Operation == TOperation.opRemove)
                if (object.Equals(AComponent, RemoteServer))
                    RemoteServer = null;
            if (Operation == TOperation.opRemove)
            {
                if (object.Equals(AComponent, CloneOrigin))
                {
                    ProviderAtEof = CloneOrigin.ProviderEOF;
                    CloneOrigin = null;
                }
            }
            if (Operation == TOperation.opRemove)
                if (object.Equals(AComponent, ConnectionBroker2))
                    ConnectionBroker2 = null;
        }
        
        /// <summary>
        /// Ends key editing. Commit records the Modified flag in the current key buffer; otherwise
        /// that buffer is restored from slot 5. Then the state goes back to browse and a
        /// dataset-change event is raised.
        /// </summary>
        protected internal void PostKeyBuffer(bool Commit)
        {
            DataEvent(TDataEvent.deCheckBrowseMode, null);
            if (Commit)
                KeyBuffers[(int)CurrentKeyIndex].Modified = Modified;
            else
                CopyKeyBuffer(KeyBuffers[5], ref KeyBuffers[(int)CurrentKeyIndex]);
            SetState(TDataSetState.dsBrowse);
            DataEvent(TDataEvent.deDataSetChange, 0);
        }

        protected internal override void RefreshInternalCalcFields(nint Buffer)
        { CalculateFields(Buffer); }

        /// <summary>
        /// With ReadSize, a 4-byte length prefix gives the packet size. Otherwise the rest of the
        /// stream is taken, so a 1000-byte stream at position 200 gives 800 bytes. A size of zero
        /// or less leaves DataPacket unchanged.
        /// </summary>
        protected internal void ReadDataPacket(TStream Stream, bool ReadSize)
        {
            int Size = default;	// Integer;
            byte[] tmpBuf = default;	// DynamicByteArray;
            if (ReadSize)
            {
                Stream.ReadBuffer(ref Size, 4);
            }
            else
            {
                Size = (int)(Stream.Size - Stream.Position);
            }
            if (Size > 0)
            {
                // The old packet buffer is freed before the new bytes are read.
                FreePacketBuffer();
                tmpBuf = new byte[Size];
                Stream.Read(ref tmpBuf, Size);
                if (DataPacket == null)
                {
                    DataPacket = new TDataPacketWrapper();
                }
                DataPacket.DataPacket = Elrevia.Vcl.DSIntf.Unit.VarToDataPacket(tmpBuf);
            }
        }
        
        /// <summary>
        /// Drops the applied range only when slot 3 or 4 is marked modified. Both are reinitialized
        /// and the lookup cursor is destroyed; returns true when a range was dropped.
        /// </summary>
        protected internal bool ResetCursorRange()
        {
            bool Result = false;
            if (KeyBuffers[3].Modified || KeyBuffers[4].Modified)
            {
                Check(DSCursor.DropRange());
                InitKeyBuffer(ref KeyBuffers[3]);
                InitKeyBuffer(ref KeyBuffers[4]);
                DestroyLookupCursor();
                Result = true;
            }
            return Result;
        }

        protected internal virtual void SetAggregates(TAggregates Value)
        { Aggregates2.Assign(Value); }
        
        /// <summary>
        /// Assigning a server reference frees any held packet buffer; assigning null keeps it.
        /// </summary>
        protected internal virtual void SetAppServer(IAppServer Value)
        {
            AppServerRef = Value;
            if (Value != null)
                FreePacketBuffer();
        }
        
        protected internal override void SetBookmarkData(nint Buffer, [In] nint Bookmark)
        {
            int I = 0;
            // With a BookmarkSize of 0 the loop body never runs and the buffer is unchanged.
            int blt1lim = BookmarkSize - 1;
            I = 0;
            while (I <= blt1lim)
            {
                // The bookmark is copied byte by byte into the given buffer at its offset.
                Marshal.WriteByte(Buffer, BookmarkOffset + I, Marshal.ReadByte(Bookmark, I));
                I = 1 + I;
            }
        }

        protected internal override void SetBookmarkFlag(nint Buffer, TBookmarkFlag Value)
        {
            // The record info is read, only BookmarkFlag is changed, and the whole structure is
            // written back, so its other fields keep their values.
            TRecInfo R;IntPtr MarshalTemp7;
            MarshalTemp7 = (IntPtr)(Buffer + RecInfoOffset);
            R = (TRecInfo)Marshal.PtrToStructure(MarshalTemp7, typeof(TRecInfo));
            R.BookmarkFlag = Value;
            Marshal.StructureToPtr(R, MarshalTemp7, false);
        }
        
        /// <summary>
        /// Runs only when the text really changes, with null and empty treated alike. New text is
        /// parsed for parameters, AssignValues carries values over from existing params of the same
        /// name, and the result replaces CommandParams. Empty text simply clears them.
        /// </summary>
        protected internal virtual void SetCommandText(string Value)
        {
            if (!string.Equals(CommandString ?? "", Value ?? ""))
            {
                CommandString = Value;
                if (!string.IsNullOrEmpty(Value))
                {
                    TParams RPCParams = new TParams(this);
                    try
                    {
                        string PText = Value;
                        RPCParams.ParseSQL(PText, true);
                        RPCParams.AssignValues(CommandParams);
                        CommandParams.Clear();
                        CommandParams.Assign(RPCParams);
                    }
                    finally
                    {
                        RPCParams.Free();
                    }
                }
                else
                    CommandParams.Clear();
            }
        }
        
        /// <summary>
        /// Applies a range only when the requested bounds in slots 1 and 2 differ from the applied
        /// ones in slots 3 and 4 over KeyFieldCount2 fields. Returns true when a range was applied.
        /// </summary>
        protected internal bool SetCursorRange()
        {
            bool Result = false;
            if (!Unit.KeyBuffersEqual(KeyBuffers[1], KeyBuffers[3], KeyFieldCount2) ||
                !Unit.KeyBuffersEqual(KeyBuffers[2], KeyBuffers[4], KeyFieldCount2))
            {
                FetchNextPacketIfNeeded();
                TKeyBuffer StartBuffer = KeyBuffers[1];
                TKeyBuffer EndBuffer = KeyBuffers[2];
                IntPtr StartData = StartBuffer.Data;
                // An unmodified bound is passed as IntPtr.Zero, so a range set with only a start
                // buffer has no end limit.
                if (!StartBuffer.Modified)
                    StartData = IntPtr.Zero;
                IntPtr EndData = EndBuffer.Data;
                if (!EndBuffer.Modified)
                    EndData = IntPtr.Zero;
                // Exclusive is inverted into the engine's inclusive flag, so a non-exclusive bound
                // is passed as -1.
                Check(DSCursor.SetRange((uint)StartBuffer.FieldCount, StartData, (Elrevia.Delphi.System.LongBool)(-(!StartBuffer.Exclusive ? 1 : 0)), EndData, (Elrevia.Delphi.System.LongBool)(-(!EndBuffer.Exclusive ? 1 : 0))));
                // Copying the requested bounds into the applied slots makes a repeat call with the
                // same keys return false.
                CopyKeyBuffer(KeyBuffers[1], ref KeyBuffers[3]);
                CopyKeyBuffer(KeyBuffers[2], ref KeyBuffers[4]);
                DestroyLookupCursor();
                Result = true;
            }
            return Result;
        }
        
        protected internal override void SetDataSetField([In] TDataSetField Value)
        {
            // Attaching to a dataset field closes the dataset and clears ProviderName,
            // RemoteServer and FileName, so data comes only from the master. Passing null skips
            // this and goes straight to the base setter.
            if (Value != null)
            {
                Close();
                ProviderName = "";
                RemoteServer = null;
                FileName = "";
            }
            base.SetDataSetField(Value);
        }
        #endregion
    }
}
