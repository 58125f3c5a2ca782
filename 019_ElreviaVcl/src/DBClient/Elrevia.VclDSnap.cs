/*
 * Connects a client dataset to its data provider and turns the provider's packets into field
 * definitions, record buffers and cursor moves. Provider calls (records, row requests, execute)
 * run between a before and an after hook that share one OwnerData value, and parameters are packed
 * before the call and unpacked after it. Packets are appended to DSBase, and navigation runs
 * through DSCursor, which fills each record buffer with data, a TRecInfo at RecInfoOffset and a
 * bookmark at BookmarkOffset. Key buffers, filters, a lookup cursor and aggregate values all live
 * in unmanaged memory laid out from those same offsets.
 */
namespace Elrevia.Vcl.DBClient
{
    using System;
    using System.Runtime.InteropServices;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.Db;
    using Elrevia.Vcl.DSIntf;
    using Elrevia.Vcl.Midas;
    using Elrevia.Vcl.Provider;
    using Elrevia.Vcl.Variants;

    public partial class TCustomClientDataSet : Elrevia.Vcl.Db.TDataSet
    {
        /// <summary>
        /// Fetches up to Count records from the provider and returns them as a data packet pointer;
        /// RecsOut receives how many came back. CheckDetailRecords passes -1 and CloseCursor passes
        /// 0 with the reset option.
        /// </summary>
        protected internal virtual IntPtr DoGetRecords(int Count, out int RecsOut, int Options, [In] string CommandText, [OleVariant] object Params)
        {
            IntPtr Result;
            // OwnerData starts null and is passed by reference through the before hook, the server
            // call and the after hook, so a value set in one can be read in the next.
            object OwnerData = null;
            DoBeforeGetRecords(ref OwnerData);
            // Explicit Params win. Only an empty argument is replaced, and only when the component
            // has parameters of its own, which are then packed with every parameter type included.
            if (Elrevia.Vcl.Variants.Unit.VarIsEmpty(Params) && this.Params.Count > 0)
                Params = Unit.PackageParams(this.Params, TParamTypes.ptUnknown | TParamTypes.ptInput | TParamTypes.ptOutput | TParamTypes.ptInputOutput | TParamTypes.ptResult);
            Result = Elrevia.Vcl.DSIntf.Unit.VarArrayDataToDataPacket(AppServer.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref Params, ref OwnerData));
            // Values the server wrote back into Params, such as output parameters, are copied into
            // the component's Params before the after hook runs.
            Unit.UnpackParams(Params, this.Params);
            DoAfterGetRecords(ref OwnerData);
            return Result;
        }

        /// <summary>
        /// Fires onAfterExecute, if assigned, with the OwnerData that DoRowRequest passed through
        /// AS_RowRequest.
        /// </summary>
        protected internal virtual void DoAfterRowRequest([OleVariant] ref object OwnerData)
        {
            if (onAfterExecute != null)
                onAfterExecute(this, ref OwnerData);
        }

        /// <summary>
        /// Fires onBeforeExecute, if assigned, so the handler can set the OwnerData that
        /// DoRowRequest then sends with the row request.
        /// </summary>
        protected internal virtual void DoBeforeRowRequest([OleVariant] ref object OwnerData)
        {
            if (onBeforeExecute != null)
                onBeforeExecute(this, ref OwnerData);
        }

        [return: OleVariant]
        protected internal virtual object DoRowRequest([OleVariant] object Row, int RequestType)
        {
            // Follows the same before, server call, after order as DoGetRecords, but no parameters
            // are packed or unpacked.
            object result, OwnerData = null;

            DoBeforeRowRequest(ref OwnerData);
            result = AppServer.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            DoAfterRowRequest(ref OwnerData);
            return result;
        }

        /// <summary>
        /// Fires onAfterApplyUpdates, if assigned, once AS_Execute has returned and the parameters
        /// have been copied back.
        /// </summary>
        protected internal virtual void DoAfterExecute([OleVariant] ref object OwnerData)
        {
            if (onAfterApplyUpdates != null)
                onAfterApplyUpdates(this, ref OwnerData);
        }

        /// <summary>
        /// Fires onBeforeApplyUpdates, if assigned, so the handler can prepare the OwnerData that
        /// DoExecute then passes to AS_Execute.
        /// </summary>
        protected internal virtual void DoBeforeExecute([OleVariant] ref object OwnerData)
        {
            if (onBeforeApplyUpdates != null)
                onBeforeApplyUpdates(this, ref OwnerData);
        }

        /// <summary>
        /// Runs CommandText on the provider with the given Params. Unlike DoGetRecords, an empty
        /// Params is sent as it is, but the results are still unpacked into this.Params.
        /// </summary>
        protected internal virtual void DoExecute([OleVariant] object Params)
        {
            object OwnerData = null;

            DoBeforeExecute(ref OwnerData);
            AppServer.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            Unit.UnpackParams(Params, this.Params);
            DoAfterExecute(ref OwnerData);
        }

        /// <summary>
        /// Looks for Field among AggFields. For a match, its aggregate is switched off and then
        /// reloaded from the field's current settings, so the aggregate follows any changes made to
        /// the field.
        /// </summary>
        protected internal override void ResetAggField(Elrevia.Vcl.Db.TField Field)
        {
            int I;
            for (I = 0; I <= this.AggFields.Count - 1; I++)
            {
                if (object.Equals(this.AggFields[I], Field))
                {
                    TAggregate Handle;
                    Elrevia.Vcl.Db.TAggregateField tempCast = (Elrevia.Vcl.Db.TAggregateField)this.AggFields[I];
                    Handle = tempCast.Handle as TAggregate;
                    // Aggregate fields whose Handle is not a TAggregate are left untouched.
                    if (Handle != null)
                    {
                        Handle.Active = false;
                        Handle.Assign(tempCast);
                    };
                };
            };
        }

        /// <summary>
        /// Installs an expression filter when Filter is non-empty and a function filter when
        /// OnFilterRecord is assigned. FindRecord calls this just before cloning DSCursor and then
        /// calls DeactivateFilters.
        /// </summary>
        protected internal void ActivateFilters()
        {
            if (!string.IsNullOrEmpty(Filter))
                SetExprFilter(Filter, FilterOptions);
            if (OnFilterRecord != null)
                SetFuncFilter();
        }

        /// <summary>
        /// Appends a fetched packet to DSBase, and Check raises EDBClient on a non-zero status.
        /// </summary>
        protected internal virtual void AddDataPacket([In] IntPtr Data, bool HitEOF)
        {
            // HitEOF becomes the LongBool -1 for true and 0 for false.
            Check(DSBase.AppendData(Data, (Elrevia.Delphi.System.LongBool)(-(HitEOF ? 1 : 0))));
        }

        /// <summary>
        /// Reads the descriptor at DescNo, moves DescNo past it and, unless it is skipped, adds a
        /// matching TFieldDef with FieldNo set to FieldID. ADT and array fields call this method
        /// again for the descriptors that follow them, so one call can use up several entries.
        /// </summary>
        protected internal void AddFieldDesc(DSFLDDesc[] FieldDescs, ref int DescNo, ref int FieldID, Elrevia.Vcl.Db.TFieldDefs FieldDefs)
        {
            int i, iFieldSize, iPrecision, I;
            Elrevia.Vcl.Db.TFieldType FieldType;
            TFieldDef FieldDef;
            string FieldName;
            DSFLDDesc FieldDesc = FieldDescs[DescNo];
            DescNo = DescNo + 1;
            // A field with the link attribute (fldAttrLINK) gets no definition, but its field id is
            // still used, so FieldNo values stay in step with the packet.
            if ((FieldDesc.iFldAttr & Elrevia.Vcl.DSIntf.Unit.fldAttrLINK) != 0)
            {
                FieldID = FieldID + 1;
            }
            else
            {
                FieldName = FieldDesc.szName;
                FieldName = Elrevia.Vcl.SysUtils.Unit.TrimRight(FieldDesc.szName);
                // i keeps the length of the trimmed name, so each retry rebuilds the suffix from
                // the bare name and does not stack suffixes.
                i = (FieldName != null) ? FieldName.Length : 0;
                iPrecision = 0;
                // A duplicate name gets a counter. If "NAME" is taken, i is 4 and the first pass
                // gives "NAME_1". If that is taken too, the name is cut back to "NAME" and
                // "NAME_2" is tried.
                while (FieldDefs.IndexOf(FieldName) >= 0)
                {
                    iPrecision++;
                    if (FieldName == null)
                        FieldName = string.Empty;
                    if (i > FieldName.Length)
                        FieldName = FieldName.PadRight(i);
                    else
                        FieldName = FieldName.Substring(0, i);
                    FieldName = Elrevia.Vcl.SysUtils.Unit.Format("%s_%d", new object[] { FieldName, iPrecision });
                };
                // Types 0 to 25 are looked up in DataTypeMap. 4103 is mapped to ftWideString, and
                // any other type becomes ftUnknown, which means no definition is added.
                if (FieldDesc.iFldType < 26)
                    FieldType = Elrevia.Vcl.DSIntf.Unit.DataTypeMap[FieldDesc.iFldType];
                else if (FieldDesc.iFldType == 4103)
                    FieldType = Elrevia.Vcl.Db.TFieldType.ftWideString;
                else
                    FieldType = Elrevia.Vcl.Db.TFieldType.ftUnknown;
                // iPrecision held the rename counter above and is reset here before use as the
                // real precision.
                iFieldSize = 0;
                iPrecision = 0;

                switch (FieldDesc.iFldType)
                {
                    case 1:
                    case 9:
                    case 15:
                    case 20:
                    case 21:
                        iFieldSize = FieldDesc.iUnits1;
                        if (FieldDesc.iFldSubType == 38) FieldType = Elrevia.Vcl.Db.TFieldType.ftGuid;
                        break;
                    case 4103:
                        // For this type iUnits1 counts bytes, so the size is half of it: an
                        // iUnits1 of 40 gives a Size of 20.
                        iFieldSize = FieldDesc.iUnits1 / 2;
                        break;
                    case 5:
                    case 12:
                        // These types map only when the stored length is 2. Any other length makes
                        // the field ftUnknown, so it gets no definition.
                        if (FieldDesc.iFldLen != 2)
                            FieldType = Elrevia.Vcl.Db.TFieldType.ftUnknown;
                        break;
                    case 6:
                        if (FieldDesc.iFldSubType == 29) FieldType = Elrevia.Vcl.Db.TFieldType.ftAutoInc;
                        break;
                    case 7:
                        if (FieldDesc.iFldSubType == 21) FieldType = Elrevia.Vcl.Db.TFieldType.ftCurrency;
                        break;
                    case 8:
                    case 25:
                        // iUnits2 becomes the size as an absolute value and iUnits1 becomes the
                        // precision. Type 25 is then turned into ftFMTBcd.
                        iFieldSize = System.Math.Abs(FieldDesc.iUnits2);
                        iPrecision = FieldDesc.iUnits1;
                        if (FieldDesc.iFldType == 25) FieldType = Elrevia.Vcl.Db.TFieldType.ftFMTBcd;
                        break;
                    case 3:
                        iFieldSize = FieldDesc.iUnits1;
                        // Only subtypes 22 to 28, 33 and 34 pick from BlobTypeMap, at subtype
                        // minus 22, so 33 reads index 11 and 34 reads index 12. Other subtypes
                        // keep the type from DataTypeMap.
                        if ((FieldDesc.iFldSubType >= 22 && FieldDesc.iFldSubType <= 28) || (FieldDesc.iFldSubType == 33) || (FieldDesc.iFldSubType == 34))
                            FieldType = Elrevia.Vcl.DSIntf.Unit.BlobTypeMap[FieldDesc.iFldSubType - 22];
                        break;
                    case 23:
                        if (FieldDesc.iFldSubType == 70) FieldType = Elrevia.Vcl.Db.TFieldType.ftReference;
                        break;
                }

                // A field that ended as ftUnknown takes no FieldID, so the next definition reuses
                // the same number.
                if (FieldType != Elrevia.Vcl.Db.TFieldType.ftUnknown)
                {
                    FieldDef = FieldDefs.AddFieldDef();
                    FieldDef.FieldNo = FieldID;
                    FieldID = FieldID + 1;
                    FieldDef.Name = FieldName;
                    FieldDef.DataType = FieldType;
                    FieldDef.Size = iFieldSize;
                    FieldDef.Precision = iPrecision;
                    // The attributes are taken from the low byte of iFldAttr through this helper.
                    // Subtype 31 then adds faFixed.
                    FieldDef.Attributes = (Elrevia.Vcl.Db.TFieldAttributes)(int)(byte)Elrevia.Delphi.System.Unit.__n6ffda8d2dab056e496fa4ef9((ulong)(byte)FieldDesc.iFldAttr, 1, 0, 1, 0);
                    if (FieldDesc.iFldSubType == 31) FieldDef.Attributes = FieldDef.Attributes | Elrevia.Vcl.Db.TFieldAttributes.faFixed;
                    FieldDef.InternalCalcField = (int)FieldDesc.bCalculated != 0;

                    switch (FieldType)
                    {
                        case Elrevia.Vcl.Db.TFieldType.ftADT:
                            // An ADT descriptor is followed by iUnits1 child descriptors. Each one
                            // is read into ChildDefs and takes the next field ids.
                            for (iPrecision = 0; iPrecision <= FieldDesc.iUnits1 - 1; iPrecision++)
                            {
                                AddFieldDesc(FieldDescs, ref DescNo, ref FieldID, FieldDef.ChildDefs);
                            };
                            break;
                        case Elrevia.Vcl.Db.TFieldType.ftArray:
                            // An array's element descriptor is read with a copy of FieldID.
                            // FieldID then moves forward by iUnits2 no matter how many ids the
                            // element used. For example, if FieldID is 5 here and iUnits2 is 3,
                            // the next field gets 8.
                            I = FieldID;
                            AddFieldDesc(FieldDescs, ref DescNo, ref I, FieldDef.ChildDefs);
                            FieldID = FieldID + FieldDesc.iUnits2;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Gets one buffer of KeyFieldCount2 bytes for each key index from kiLookup to kiSave. A
        /// clone copies the key buffers of CloneOrigin.
        /// </summary>
        protected internal void AllocKeyBuffers()
        {
            TKeyIndex I;

            try
            {
                // Every slot is zeroed first, so if an allocation fails partway, FreeKeyBuffers
                // only frees the slots that were actually allocated before the exception is
                // rethrown.
                for (I = TKeyIndex.kiLookup; I <= TKeyIndex.kiSave; I++)
                    KeyBuffers[(int)I].Data = IntPtr.Zero;
                for (I = TKeyIndex.kiLookup; I <= TKeyIndex.kiSave; I++)
                    KeyBuffers[(int)I].Data = bufferList.AllocHGlobal(KeyFieldCount2);
                if (CloneOrigin != null)
                {
                    for (I = TKeyIndex.kiLookup; I <= TKeyIndex.kiSave; I++)
                        CopyKeyBuffer(CloneOrigin.KeyBuffers[(int)I], ref KeyBuffers[(int)I]);
                }
            }
            catch
            {
                FreeKeyBuffers();
                throw;
            }
        }

        /// <summary>
        /// Record buffers are totalBufferSize bytes from bufferList and must be given back through
        /// FreeRecordBuffer.
        /// </summary>
        protected internal override nint AllocRecordBuffer()
        {
            return bufferList.AllocHGlobal(totalBufferSize);
        }

        /// <summary>
        /// A status of 0 passes. Any other status is turned into an EDBClient carrying the DSBase
        /// error text and the status code.
        /// </summary>
        protected internal void Check(ushort Status)
        {
            if (Status != 0)
            {
                string S;
                IntPtr P;
                // The error text is read into a 2048-byte unmanaged block, which is freed in the
                // finally block before the exception is thrown.
                P = Marshal.AllocHGlobal(2048);
                DSBase.GetErrorString(Status, P);
                try
                {
                    S = Marshal.PtrToStringAnsi(P);
                }
                finally
                {
                    Marshal.FreeHGlobal(P);
                }
                throw new EDBClient(S, Status);
            }
        }

        /// <summary>
        /// Makes sure a detail dataset has records for the current master row. A nested dataset
        /// asks its master to fetch details when the count call returns status 16394 and
        /// FetchOnDemand is on. A linked dataset with no records asks the provider for them
        /// instead.
        /// </summary>
        protected internal virtual void CheckDetailRecords()
        {
            int RecCount, i;
            Elrevia.Vcl.Db.TField F;
            object Params;
            ushort Status;
            RecCount = 0;
            Status = DSCursor.GetRecordCount(ref RecCount);
            if (DataSetField != null)
            {
                if (Status == 16394 && FetchOnDemand)
                    MasterDataSet.FetchDetails();
            }
            else if (RecCount == 0 && HasAppServer && !ProviderEOF && NestedSourceState == 0 && !MasterSource.DataSet.IsEmpty() && MasterSource.DataSet.State != TDataSetState.dsInsert)
            {
                // Builds one variant array entry for each master link field, as a triple of index
                // field name, master value and index field type. These become the parameters of
                // the detail fetch.
                Params = Elrevia.Vcl.Variants.Unit.VarArrayCreate(new int[] { 0, MasterLink.Fields.Count - 1 }, Elrevia.Vcl.Variants.Unit.varVariant);
                for (i = 0; i <= MasterLink.Fields.Count - 1; i++)
                {
                    F = MasterLink.Fields[i] as Elrevia.Vcl.Db.TField;
                    Elrevia.Vcl.Variants.OleVariantHelper.set_Items(Params, new int[] { i }, Elrevia.Vcl.Variants.Unit.VarArrayOf(new object[] { get_IndexFields(i).FieldName, F.Value, get_IndexFields(i).DataType }));
                };
                // Count -1 asks the provider for all matching records.
                AddDataPacket(DoGetRecords(-1, out RecCount, 0, "", Params), false);
                if (Active)
                {
                    First();
                }
            };
        }

        /// <summary>
        /// Raises a DatabaseError with the SNotEditing message unless the dataset is in dsSetKey.
        /// The key getters below call this first.
        /// </summary>
        protected internal void CheckSetKeyMode()
        {
            if (this.State != Elrevia.Vcl.Db.TDataSetState.dsSetKey)
                Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SNotEditing"), this);
        }

        /// <summary>
        /// Clears CalcFieldsSize bytes starting at offset KeyFieldCount2 in the buffer, where the
        /// calculated fields follow the record data.
        /// </summary>
        protected internal override void ClearCalcFields(nint Buffer)
        {
            int i;
            for (i = 0; i <= this.CalcFieldsSize - 1; i++)
            {
                Marshal.WriteByte(Buffer, KeyFieldCount2 + i, 0);
            };
        }

        /// <summary>
        /// Before base.CloseCursor it may save to FileName. After it, it resets or releases the
        /// provider, and then drops DSBase, CloneOrigin and MasterDataSet.
        /// </summary>
        protected internal override void CloseCursor()
        {
            bool DataHasChanges;
            int Rslt;
            if (DSBase != null)
            {
                // The changed flag is read as a 4-byte integer from DSBase. With no DSBase at all,
                // the data is taken as changed.
                IntPtr LocalDataHasChanges = Marshal.AllocHGlobal(4);
                try
                {
                    DSBase.GetProp(DSProp.dspropDATAHASCHANGED, LocalDataHasChanges);
                    DataHasChanges = Marshal.ReadInt32(LocalDataHasChanges) != 0;
                }
                finally
                {
                    Marshal.FreeHGlobal(LocalDataHasChanges);
                };
            }
            else
                DataHasChanges = true;
            if (!string.IsNullOrEmpty(FileName))
            {
                if ((Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Elrevia.Vcl.Classes.TComponentState.csDesigning) == 0)
                {
                    // Outside design time, the file is written in binary when the data changed or
                    // the file does not exist yet.
                    if ((DataHasChanges) || (!Elrevia.Vcl.SysUtils.Unit.FileExists(FileName)))
                    {
                        SaveToFile(FileName, TDataPacketFormat.dfBinary);
                    };
                };
            };
            base.CloseCursor();
            if (HasAppServer)
            {
                if ((Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(this) & Elrevia.Vcl.Classes.TComponentState.csDestroying) == 0)
                {
                    // Unless doNoResetCall is set, a zero-count request with grReset is sent to
                    // the provider before the server reference is dropped. None of this happens
                    // while the component is being destroyed.
                    if ((Options & TDataSetOptions.doNoResetCall) == 0)
                    {
                        DoGetRecords(0, out Rslt, (byte)Elrevia.Vcl.Provider.TGetRecordOptions.grReset, "", Elrevia.Vcl.Variants.Unit.Unassigned());
                    };
                    AppServerRef = null;
                };
            }
            else if (CursorOpened)
            {
                // A cursor with no file, provider or dataset field has nowhere else to keep its
                // data, so FetchDataPacket is called before the base is cleared.
                if (string.IsNullOrEmpty(FileName) && string.IsNullOrEmpty(ProviderName) && DataSetField == null)
                {
                    FetchDataPacket(TDataPacketFormat.dfBinary);
                };
            };
            DSBase = null;
            CloneOrigin = null;
            MasterDataSet = null;
        }

        /// <summary>
        /// Wide strings are stored natively as a 16-bit byte count followed by UTF-16 code units.
        /// All other types go to the base conversion.
        /// </summary>
        protected internal override void DataConvert(Elrevia.Vcl.Db.TField Field, nint Source, nint Dest, bool ToNative)
        {
            int iLimit;
            int iField1;

            if (Field.DataType == Elrevia.Vcl.Db.TFieldType.ftWideString)
            {
                if (ToNative)
                {
                    string S;
                    S = Marshal.PtrToStringUni(Source);
                    // To native: "AB" writes the count 4 at offset 0, 'A' at offset 2 and 'B' at
                    // offset 4.
                    Marshal.WriteInt16(Dest, (short)(((S != null) ? S.Length : 0) << 1));
                    for (iLimit = 1; iLimit <= (S != null ? S.Length : 0); iLimit++)
                        Marshal.WriteInt16(Dest, iLimit << 1, (short)S[iLimit - 1]);
                }
                else
                {
                    // From native: a count of 4 gives 2 characters, copied from offsets 2 and 4 to
                    // 0 and 2, with a zero terminator written at offset 4.
                    iLimit = Marshal.ReadInt16(Source) / 2;
                    for (iField1 = 1; iField1 <= iLimit; iField1++)
                        Marshal.WriteInt16(Dest, 2 * (iField1 - 1), Marshal.ReadInt16(Source, iField1 << 1));
                    Marshal.WriteInt16(Dest, iLimit << 1, (short)0);
                }
            }
            else
                base.DataConvert(Field, Source, Dest, ToNative);
        }

        protected internal override void DataEvent(Elrevia.Vcl.Db.TDataEvent Event, object Info)
        {
            // A change or scroll clears the alternate record buffers, a field list change marks
            // the aggregates for rebuilding, a parent scroll resyncs to the master, and a
            // disconnect releases AppServer.
            switch (Event)
            {
                case TDataEvent.deDataSetChange:
                case TDataEvent.deDataSetScroll:
                    SetAltRecBuffers(IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
                    break;
                case TDataEvent.deFieldListChange:
                    AggregatesBuilt = false;
                    break;
                case TDataEvent.deParentScroll:
                    SyncToMasterRecord(this);
                    break;
                case Elrevia.Vcl.Db.TDataEvent.deConnectChange:
                    if (!((bool)Info))
                        AppServer = null;
                    break;
            };
            base.DataEvent(Event, Info);
        }

        /// <summary>
        /// Drops whichever filters ActivateFilters installed, so DSCursor goes back to unfiltered
        /// browsing.
        /// </summary>
        protected internal void DeactivateFilters()
        {
            if (FuncFilter != IntPtr.Zero)
            {
                DSCursor.DropFilter(FuncFilter);
                CursorHolder.b = IntPtr.Zero;
            }
            if (ExprFilter != IntPtr.Zero)
            {
                DSCursor.DropFilter(ExprFilter);
                CursorHolder.fo = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Any change to field or index definitions marks them to be stored.
        /// </summary>
        protected internal override void DefChanged(object Sender)
        {
            StoreDefinitions = true;
        }

        /// <summary>
        /// Registers the binary "Data" property, read by LoadDataPacket and written by
        /// SaveDataPacket. IsDefinitionChanged decides whether it is written.
        /// </summary>
        protected internal override void DefineProperties(Elrevia.Vcl.Classes.TFiler Filer)
        {
            FilerHolder HasData;
            HasData.Filer = Filer;
            base.DefineProperties(HasData.Filer);
            HasData.Filer.DefineBinaryProperty("Data", new Elrevia.Vcl.Classes.TStreamProc(LoadDataPacket), new Elrevia.Vcl.Classes.TStreamProc(SaveDataPacket), IsDefinitionChanged(ref HasData, this));
        }

        /// <summary>
        /// Releasing the lookup cursor makes the next FindRecord build a new clone.
        /// </summary>
        protected internal virtual void DestroyLookupCursor()
        {
            Cursor = null;
        }

        /// <summary>
        /// Raises SNoInsertsAllowed when doDisableInserts is set. A nested dataset whose parent is
        /// being inserted posts the parent first, so the new child row has a saved parent row.
        /// </summary>
        protected internal override void DoBeforeInsert()
        {
            if ((this.Options & TDataSetOptions.doDisableInserts) != 0)
                Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.MidConst.Unit), "Elrevia.Vcl.MidConst:SNoInsertsAllowed"), this);
            base.DoBeforeInsert();
            if (DataSetField != null && DataSetField.DataSet.State == TDataSetState.dsInsert)
            {
                DataSetField.DataSet.Post();
            };
        }

        protected internal override void DoOnNewRecord()
        {
            int i;
            // For a linked detail that is not nested, the new record's index fields are set from
            // the master link fields in order, so the row belongs to the current master.
            if (DataSetField == null && this.MasterLink.Active && this.MasterLink.Fields.Count > 0)
            {
                for (i = 0; i <= this.MasterLink.Fields.Count - 1; i++)
                    set_IndexFields(i, this.MasterLink.Fields[i] as Elrevia.Vcl.Db.TField);
            };
            if (AggFields.Count > 0 && AggregatesActive)
                UpdateAggregateFlags(base.ActiveBuffer());
            base.DoOnNewRecord();
        }

        /// <summary>
        /// Moves to the first, last, next or prior record that passes the filter. For an unfiltered
        /// dataset a separate lookup cursor is used, so the dataset itself stays unfiltered.
        /// </summary>
        protected internal override bool FindRecord(bool Restart, bool GoForward)
        {
            ushort Status;
            bool result;
            Elrevia.Vcl.DSIntf.IDSCursor SavedCursor;
            base.CheckBrowseMode();
            base.SetFound(false);
            base.UpdateCursorPos();
            base.CursorPosChanged();
            FetchNextPacketIfNeeded();
            DoBeforeScroll();
            // When the dataset is unfiltered, Filter and OnFilterRecord are switched on only while
            // the lookup cursor is being cloned. The clone keeps them and DSCursor does not.
            if (!base.Filtered)
            {
                if (Restart)
                    Cursor = null;
                if (Cursor == null)
                {
                    ActivateFilters();
                    try
                    {
                        Cursor = CreateCursorClone(DSCursor);
                    }
                    finally
                    {
                        DeactivateFilters();
                    };
                }
                else if (!Restart)
                    SyncCursors(Cursor, DSCursor);
                SavedCursor = Cursor;
            }
            else
                SavedCursor = DSCursor;
            if (GoForward)
            {
                if (Restart)
                    Check(SavedCursor.MoveToBOF());
                Status = SavedCursor.MoveRelative(1);
            }
            else
            {
                if (Restart)
                    Check(SavedCursor.MoveToEOF());
                Status = SavedCursor.MoveRelative(-1);
            };
            // The lookup cursor's position is copied back to DSCursor, and reading the current
            // record then gives the final status.
            if (SavedCursor != DSCursor)
            {
                SyncCursors(DSCursor, Cursor);
                Status = DSCursor.GetCurrentRecord(IntPtr.Zero);
            };
            // Only status 0 counts as found. The view is then resynced with the found record
            // centered, and the after-scroll event fires.
            if (Status == 0)
            {
                Resync(TResyncMode.rmExact | TResyncMode.rmCenter);
                base.SetFound(true);
            };
            result = Found;
            if (result)
                DoAfterScroll();
            return result;
        }

        /// <summary>
        /// Frees each allocated key buffer and sets every slot back to zero. This makes it safe to
        /// call again, and AllocKeyBuffers calls it after a failed allocation.
        /// </summary>
        protected internal void FreeKeyBuffers()
        {
            TKeyIndex I;
            for (I = TKeyIndex.kiLookup; I <= TKeyIndex.kiSave; I++)
            {
                if (KeyBuffers[(int)I].Data != IntPtr.Zero)
                {
                    bufferList.FreeHGlobal(KeyBuffers[(int)I].Data);
                };
                KeyBuffers[(int)I].Data = IntPtr.Zero;
            };
        }

        /// <summary>
        /// The caller's pointer is set to zero after it is freed.
        /// </summary>
        protected internal override void FreeRecordBuffer(ref nint Buffer)
        {
            bufferList.FreeHGlobal(Buffer);
            Buffer = IntPtr.Zero;
        }

        [return: Elrevia.Vcl.Variants.Variant]
        protected internal override object GetAggregateValue(Elrevia.Vcl.Db.TField Field)
        {
            TAggregate Aggregate;
            object ValuePtr = Elrevia.Vcl.Variants.Unit.Null();
            IntPtr Buffer = IntPtr.Zero;
            if (AggregatesEnabled)
            {
                if (TryGetActiveBuffer(ref Buffer))
                {
                    // The aggregate value sits at aggregateOffset + RecBufOfs in the record
                    // buffer. A leading byte of 1 means null, and the value itself starts
                    // one byte later. An aggregate that is disabled, not in use or missing yields
                    // Null.
                    Aggregate = (Field as Elrevia.Vcl.Db.TAggregateField).Handle as TAggregate;
                    if (Aggregate != null)
                        if (Aggregate.InUse)
                            if (Marshal.ReadByte(Buffer, aggregateOffset + Aggregate.RecBufOfs) == 1)
                                ValuePtr = Elrevia.Vcl.Variants.Unit.Null();
                            else
                                ValuePtr = Unit.FieldValueFromPointer(Aggregate, (IntPtr)(Buffer + aggregateOffset + Aggregate.RecBufOfs + 1));
                        else
                            ValuePtr = Elrevia.Vcl.Variants.Unit.Null();
                };
            };
            return ValuePtr;
        }

        /// <summary>
        /// Returns the cached provider interface and, when there is none, resolves one.
        /// RemoteServer is tried first, then ConnectionBroker, then a provider component of the
        /// owner named ProviderName.
        /// </summary>
        protected internal virtual Elrevia.Vcl.Midas.IAppServer GetAppServer()
        {
            if (!HasAppServer)
            {
                if (!string.IsNullOrEmpty(ProviderName))
                    if (RemoteServer != null)
                        AppServerRef = RemoteServer.GetServer();
                    else if (ConnectionBroker != null)
                        AppServerRef = ConnectionBroker.GetServer();
                    else if (Elrevia.Vcl.Classes.TComponentHelper.get_Owner(this) != null)
                    {
                        System.ComponentModel.Component Component;
                        object ProviderDataSet;
                        Component = Elrevia.Vcl.Classes.TComponentHelper.FindComponent(Elrevia.Vcl.Classes.TComponentHelper.get_Owner(this), ProviderName);
                        // The named component must be a TCustomProvider. If its DataSet is this
                        // dataset, SNoCircularReference is raised before it is wrapped in a
                        // TLocalAppServer.
                        if (Component != null && Component is Elrevia.Vcl.Provider.TCustomProvider)
                        {
                            ProviderDataSet = Elrevia.Vcl.Provider.Unit.GetObjectProperty(Component, "DataSet");
                            if (ProviderDataSet != null && object.Equals(ProviderDataSet, this))
                                Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.MidConst.Unit), "Elrevia.Vcl.MidConst:SNoCircularReference"), this);
                            AppServerRef = new Elrevia.Vcl.Provider.TLocalAppServer(Component as Elrevia.Vcl.Provider.TCustomProvider) as Elrevia.Vcl.Midas.IAppServer;
                        };
                    };
                // Raises SNoDataProvider when nothing could be resolved, which includes the case
                // of an empty ProviderName.
                if (!HasAppServer)
                    Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.MidConst.Unit), "Elrevia.Vcl.MidConst:SNoDataProvider"), this);
            };
            return AppServerRef;
        }

        /// <summary>
        /// Copies BookmarkSize bytes from BookmarkOffset in the record buffer to Bookmark, byte by
        /// byte.
        /// </summary>
        protected internal override void GetBookmarkData(nint Buffer, ref nint Bookmark)
        {
            int i;
            for (i = 0; i <= this.BookmarkSize - 1; i++)
            {
                Marshal.WriteByte(Bookmark, i, Marshal.ReadByte(Buffer, BookmarkOffset + i));
            };
        }

        protected internal override Elrevia.Vcl.Db.TBookmarkFlag GetBookmarkFlag(nint Buffer)
        {
            // Reads the TRecInfo that GetRecord or InitRecord stored at RecInfoOffset.
            return ((TRecInfo)Marshal.PtrToStructure((IntPtr)(Buffer + RecInfoOffset), typeof(TRecInfo))).BookmarkFlag;
        }

        protected internal override bool GetCanModify()
        {
            return IsWritable && !ReadOnly;
        }

        protected internal override Elrevia.Vcl.Db.TDataSource GetDataSource()
        {
            return MasterLink.DataSource;
        }

        /// <summary>
        /// Index must lie between 0 and ChangeTally minus 1. indexFieldNumbers holds FieldNo values
        /// counted from 1, so the error for a missing field reads FieldDefs[refDI - 1]. For
        /// example, a field number of 3 names FieldDefs[2].
        /// </summary>
        protected internal Elrevia.Vcl.Db.TField GetIndexField(int Index)
        {
            int refDI;
            Elrevia.Vcl.Db.TField Result;
            if (Index < 0 || Index >= ChangeTally)
                Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SFieldIndexError"), this);
            refDI = indexFieldNumbers[Index];
            Result = base.FieldByNumber(refDI);
            if (Result == null)
                Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SIndexFieldMissing"), new object[] { FieldDefs[refDI - 1].Name }, this);
            return Result;
        }

        protected internal int GetIndexFieldCount()
        {
            return ChangeTally;
        }

        protected internal override bool GetIsIndexField(Elrevia.Vcl.Db.TField Field)
        {
            int I;
            bool Result = false;
            // Fields with a FieldNo of 0 or below never count as index fields.
            if (Field.FieldNo > 0)
            {
                for (I = 0; I <= ChangeTally - 1; I++)
                {
                    if (indexFieldNumbers[I] == Field.FieldNo)
                    {
                        Result = true;
                        break;
                    };
                };
            };
            return Result;
        }

        protected internal bool GetKeyExclusive()
        {
            CheckSetKeyMode();
            return KeyBuffers[(int)CurrentKeyIndex].Exclusive;
        }

        protected internal int GetKeyFieldCount()
        {
            CheckSetKeyMode();
            return KeyBuffers[(int)CurrentKeyIndex].FieldCount;
        }

        /// <summary>
        /// Reads the next, prior or current record into Buffer and returns grOK, grBOF, grEOF or
        /// grError. With DoCheck set, any other status raises an error.
        /// </summary>
        protected internal override Elrevia.Vcl.Db.TGetResult GetRecord(IntPtr Buffer, Elrevia.Vcl.Db.TGetMode GetMode, bool DoCheck)
        {
            uint iSequenceNum = 0;
            TRecInfo Info = new TRecInfo();
            ushort RetCode;
            Elrevia.Vcl.Db.TGetResult Result;
            Elrevia.Vcl.DSIntf.IDSCursor CurCursor = DSCursor;
            switch (GetMode)
            {
                case TGetMode.gmNext:
                    RetCode = CurCursor.MoveRelative(1);
                    // When the next move returns the status mapped to grEOF but the provider may
                    // have more rows and fetch-on-demand is on, the cursor steps back, one more
                    // packet is fetched and the move is tried again.
                    if (RetCode == 8706 && !ProviderEOF && FetchOnDemandFlag)
                    {
                        CurCursor.MoveRelative(-1);
                        FetchPacketRecords(false);
                        RetCode = CurCursor.MoveRelative(1);
                    };
                    break;
                case TGetMode.gmPrior:
                    RetCode = CurCursor.MoveRelative(-1);
                    break;
                default:
                    RetCode = 0;
                    break;
            };
            if (RetCode == 0)
                RetCode = CurCursor.GetCurrentRecord(Buffer);
            switch (RetCode)
            {
                case 0:
                    if (AggFields.Count > 0 && AggregatesActive)
                        UpdateAggregateFlags(Buffer);
                    // After a read succeeds, the aggregate flags, the TRecInfo at RecInfoOffset,
                    // the calculated fields and the bookmark at BookmarkOffset are all refreshed
                    // in the same buffer.
                    Info.BookmarkFlag = TBookmarkFlag.bfCurrent;
                    CurCursor.GetSequenceNumber(ref iSequenceNum);
                    Info.RecordNumber = (int)iSequenceNum;
                    CurCursor.GetRecordAttribute(ref Info.Attribute);
                    Marshal.StructureToPtr(Info, (IntPtr)(Buffer + RecInfoOffset), false);
                    GetCalcFields(Buffer);
                    Check(CurCursor.GetCurrentBookMark((IntPtr)(Buffer + BookmarkOffset)));
                    Result = Elrevia.Vcl.Db.TGetResult.grOK;
                    break;
                case 8705:
                    Result = Elrevia.Vcl.Db.TGetResult.grBOF;
                    break;
                case 8706:
                    Result = TGetResult.grEOF;
                    break;
                default:
                    Result = Elrevia.Vcl.Db.TGetResult.grError;
                    if (DoCheck)
                        Check(RetCode);
                    break;
            };
            return Result;
        }

        protected internal override int GetRecordCount()
        {
            ushort RecCntErr;
            CheckActive();
            // A detail first brings the master's cursor to its current row, unless the master is
            // inserting, so the count is for the right master record.
            if (MasterDataSet != null && (MasterDataSet.State != Elrevia.Vcl.Db.TDataSetState.dsInsert))
                MasterDataSet.UpdateCursorPos();
            int RecCount = 0;
            RecCntErr = DSCursor.GetRecordCount(ref RecCount);
            // Status 16394 is not raised. RecCount is returned as the cursor left it, and it
            // starts at 0.
            if (RecCntErr != 16394)
                Check(RecCntErr);
            return RecCount;
        }

        protected internal override int GetRecNo()
        {
            IntPtr Buffer;
            CheckActive();
            // dsInternalCalc has no record number and gives -1. dsCalcFields reads from CalcBuffer
            // and not from the active buffer.
            if (base.State == Elrevia.Vcl.Db.TDataSetState.dsInternalCalc)
                return -1;
            else
            {
                if (base.State == Elrevia.Vcl.Db.TDataSetState.dsCalcFields)
                    Buffer = base.CalcBuffer;
                else
                    Buffer = ActiveBuffer();
                return ((TRecInfo)Marshal.PtrToStructure((IntPtr)(Buffer + RecInfoOffset), typeof(TRecInfo))).RecordNumber;
            };
        }

        protected internal override ushort GetRecordSize()
        {
            return (ushort)KeyFieldCount2;
        }

        protected internal virtual TCustomRemoteServer GetRemoteServer()
        {
            return RemoteServerRef;
        }

        [return: Elrevia.Vcl.Variants.Variant]
        protected internal override object GetStateFieldValue(Elrevia.Vcl.Db.TDataSetState State, Elrevia.Vcl.Db.TField Field)
        {
            // dsNewValue reads AltRecBufferNew. When that is not set, the active buffer is used
            // just for this read and the field is reset to zero in finally. dsCurValue reads
            // AltRecBufferCur.
            object Value;
            FieldStateRecord world;
            world.Field = Field;
            world.State = State;
            switch (world.State)
            {
                case TDataSetState.dsNewValue:
                    if (AltRecBufferNew == IntPtr.Zero)
                    {
                        AltRecBufferNew = ActiveBuffer();
                        try
                        {
                            Value = ReadFieldValue(ref world, this, AltRecBufferNew);
                        }
                        finally
                        {
                            AltRecBufferNew = IntPtr.Zero;
                        };
                        break;
                    };
                    Value = ReadFieldValue(ref world, this, AltRecBufferNew);
                    break;
                case TDataSetState.dsCurValue:
                    Value = ReadFieldValue(ref world, this, AltRecBufferCur);
                    break;
                default:
                    Value = base.GetStateFieldValue(world.State, world.Field);
                    break;
            };
            return Value;
        }

        /// <summary>
        /// Clears the key buffer's flags and field count, then lets DSCursor fill Data as an empty
        /// record.
        /// </summary>
        protected internal void InitKeyBuffer(ref TKeyBuffer Buffer)
        {
            Buffer.Modified = false;
            Buffer.Exclusive = false;
            Buffer.FieldCount = 0;
            Check(DSCursor.InitRecord(Buffer.Data));
        }

        /// <summary>
        /// A new buffer is marked bfInserted with RecordNumber -1, so GetRecNo gives -1 until
        /// GetRecord overwrites the info.
        /// </summary>
        protected internal override void InitRecord(nint Buffer)
        {
            TRecInfo Info = new TRecInfo();
            base.InitRecord(Buffer);
            Info.BookmarkFlag = TBookmarkFlag.bfInserted;
            Info.RecordNumber = -1;
            Info.Attribute = 4;
            Marshal.StructureToPtr(Info, (IntPtr)(Buffer + RecInfoOffset), false);
        }

        protected internal override void InternalAddRecord(nint Buffer, bool Append)
        {
            // Append first moves DSCursor to the end, so the inserted record goes last and not at
            // the current position.
            if (Append)
                DSCursor.MoveToEOF();
            Check(DSCursor.InsertRecord(Buffer));
        }
    }
}
