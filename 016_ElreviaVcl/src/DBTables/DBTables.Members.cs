/*
 * Engine-facing members of several BDE classes, which exchange data with the engine through raw
 * buffers, descriptor arrays and status codes. EDBEngineError reads the engine's error stack once,
 * in a static helper that runs before the base constructor, so the joined message and the
 * per-entry TDBError objects come from the same list. TParamList and TStoredProc lay out parameter
 * records in unmanaged memory taken from the buffer list, with field descriptors giving offsets
 * and lengths. The cached-update callback passes each engine request to OnUpdateRecord or the
 * update object, then OnUpdateError, and maps the resulting action back to a CBRType. TTable
 * members reset cached names and definitions on a name change and turn engine index descriptors
 * into IndexDefs strings.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Elrevia.Delphi.System;
using Elrevia.Vcl.BDE;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;

namespace Elrevia.Vcl.DBTables
{
    /// <summary>The session class reference's instance.</summary>
    public partial class TSession
    {
        public partial class SessionClass
        {
            /// <summary>
            /// A single static slot shared by every session; as a reference field it starts out
            /// null.
            /// </summary>
            public static SessionClass Instance;
        }
    }

    public partial class TDatabase
    {
        /// <summary>Closes every dataset that is open on this database.</summary>
        internal void CloseDataSets()
        {
            // Walks from the last index down, so a Close that takes a dataset out of the list
            // cannot shift entries that are still to be visited; null entries are passed over.
            for (int I = DataSetCount - 1; I >= 0; I--)
                if (this[I] != null) this[I].Close();
        }
    }

    public partial class EDBEngineError
    {
        /// <summary>
        /// The engine's error: the text of the code, then each entry of the engine's error stack
        /// (its code, native code and text); the message joins the texts line by line.
        /// </summary>
        public EDBEngineError(ushort ErrorCode) : this(ReadErrors(ErrorCode))
        {
        }

        /// <summary>
        /// Takes the holder ReadErrors built, so the base message and ErrorList are made from the
        /// same messages.
        /// </summary>
        EDBEngineError(MessagesHolder Holder) : base(JoinMessages(Holder.Messages))
        {
            // Each message line becomes one TDBError in stack order; the new error receives this
            // exception and is not stored in a local here.
            ErrorList = new TList();
            for (int I = 0; I < Holder.Messages.Count; I++)
            {
                // The object attached to each message line carries that line's engine code and
                // native code.
                TDBErrorCodes Codes = Holder.Messages.get_Objects(I) as TDBErrorCodes;
                new TDBError(this, Codes.FErrorCode, Codes.FNativeErr, Holder.Messages.get_Strings(I));
            }
        }

        /// <summary>
        /// The first message is the text of ErrorCode itself with native code 0, followed by
        /// entries 1, 2, … until DbiGetErrorEntry returns 0. An engine stack of two entries
        /// therefore gives three messages.
        /// </summary>
        static MessagesHolder ReadErrors(ushort ErrorCode)
        {
            MessagesHolder Holder;
            Holder.Messages = new TStringList();
            AddErrorMessage(ref Holder, GetErrorString(ErrorCode), ErrorCode, 0);
            // One 128-character buffer is reused for every entry; each text is trimmed before it
            // is stored.
            StringBuilder Text = new StringBuilder(128);
            int NativeError;
            for (ushort Entry = 1; ; Entry++)
            {
                ushort Code = BDE.Unit.DbiGetErrorEntry(Entry, out NativeError, Text);
                if (Code == 0) break;
                AddErrorMessage(ref Holder, Elrevia.Vcl.SysUtils.Unit.Trim(Text.ToString()), Code, NativeError);
            }
            return Holder;
        }

        /// <summary>
        /// Empty texts are dropped, and a newline goes only between non-empty ones: "A", "", "B"
        /// joins to "A\nB".
        /// </summary>
        static string JoinMessages(TStrings Messages)
        {
            StringBuilder Result = new StringBuilder();
            for (int I = 0; I < Messages.Count; I++)
                if (Messages.get_Strings(I).Length > 0) Result.Append(Result.Length > 0 ? "\n" : "").Append(Messages.get_Strings(I));
            return Result.ToString();
        }
    }

    public partial class TParamList
    {
        /// <summary>The NAME=VALUE lines as zero-terminated string fields of one record.</summary>
        public TParamList(TStrings Params)
        {
            // Each NAME=VALUE line becomes one field of the record, numbered from 1.
            FieldTotal = Params.Count;
            FieldDescriptors = new FLDDesc[FieldTotal];
            int Offset = 0;
            for (int I = 0; I < FieldTotal; I++)
            {
                FieldDescriptors[I].__Initialize__();
                FieldDescriptors[I].iFldNum = (ushort)(I + 1);
                FieldDescriptors[I].szName = Params.get_Names(I);
                FieldDescriptors[I].iFldType = BDE.Unit.fldZSTRING;
                FieldDescriptors[I].iOffset = (ushort)Offset;
                // The length is the value's byte count plus one for the zero terminator; "abc"
                // takes 4 bytes.
                FieldDescriptors[I].iLen = (ushort)(Elrevia.Delphi.System.Unit.BytesOf(Params.get_Values(Params.get_Names(I))).Length + 1);
                FieldDescriptors[I].iUnits1 = (short)FieldDescriptors[I].iLen;
                // Fields are packed back to back: values "ab" and "xyz" sit at offsets 0 and 3,
                // and RecordSize is 7.
                Offset += FieldDescriptors[I].iLen;
            }
            RecordSize = (ushort)Offset;
            // At least one byte is allocated, so an empty parameter list still gets a valid
            // buffer.
            BufferHandle = Unit.BufferList.AllocHGlobal(System.Math.Max(Offset, 1));
            for (int I = 0; I < FieldTotal; I++)
            {
                byte[] Value = Elrevia.Delphi.System.Unit.BytesOf(Params.get_Values(Params.get_Names(I)));
                Marshal.Copy(Value, 0, BufferHandle + FieldDescriptors[I].iOffset, Value.Length);
                // The terminator goes right after the copied bytes, at the end of that field's
                // slot.
                Marshal.WriteByte(BufferHandle, FieldDescriptors[I].iOffset + Value.Length, 0);
            }
        }
    }

    public partial class TNestedTable
    {
        public class NestedTableClassInfo : TDataSet.DataSetClass
        {
            /// <summary>
            /// A shared prototype whose CreateDataSet builds a TNestedTable for the given owner.
            /// </summary>
            public static NestedTableClassInfo Prototype = new NestedTableClassInfo();

            public NestedTableClassInfo() { FInstanceTypeHandle = typeof(TNestedTable).TypeHandle; }

            public override object CreateDataSet(System.ComponentModel.Component AOwner) => new TNestedTable(AOwner);
        }
    }

    public partial class TUpdateSQL
    {
        /// <summary>Fills the parameters of the kind's statement from the dataset's fields (OLD_X: the old value of X).</summary>
        public void SetParams(TUpdateKind UpdateKind)
        {
            // Parameters are filled from FDataSet's fields by the shared helper, using the params
            // of the statement for this update kind.
            TDBDataSet.AssignParamsFromFields(FDataSet, GetQuery(UpdateKind).Params);
        }

        /// <summary>Runs the kind's statement; one row must be affected.</summary>
        public void ExecSQL(TUpdateKind UpdateKind)
        {
            TQuery Query = GetQuery(UpdateKind);
            // The statement is prepared before each run, and any row count other than exactly one,
            // zero or several, raises SUpdateFailed.
            Query.Prepare();
            Query.ExecSQL();
            if (Query.RowsAffected != 1)
                Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.LoadResString(typeof(BDEConst.Unit), BDEConst.Unit.SUpdateFailed), null);
        }
    }

    public partial class TBDEDataSet
    {
        /// <summary>
        /// The engine asks before applying each cached update (iErrCode 0) and again when an
        /// update failed: the record's new and old images are in the callback buffers. OnUpdateRecord
        /// or the update object applies it (the engine then skips it); a failure goes to
        /// OnUpdateError, whose action tells the engine to skip, retry or abort.
        /// </summary>
        protected internal CBRType CachedUpdateCallBack(IntPtr CBInfo)
        {
            // Desc is a managed copy of the callback buffer; changes to it reach the engine only
            // through the StructureToPtr call below.
            DELAYUPDCbDesc Desc = (DELAYUPDCbDesc)Marshal.PtrToStructure(CBInfo, typeof(DELAYUPDCbDesc));
            // Insert and delete map directly, and every other operation type counts as a
            // modification.
            TUpdateKind UpdateKind = Desc.eDelayUpdOpType == DelayUpdErrOpType.delayupdINSERT ? TUpdateKind.ukInsert
                : Desc.eDelayUpdOpType == DelayUpdErrOpType.delayupdDELETE ? TUpdateKind.ukDelete : TUpdateKind.ukModify;
            TUpdateAction Action = TUpdateAction.uaFail;
            EDatabaseError Error = null;
            // The delayed buffers stay in use only while the callback runs; the finally block
            // clears the flag on every return and on any exception.
            UseDelayedBuffers = true;
            try
            {
                if (Desc.iErrCode == 0)
                {
                    // With neither an OnUpdateRecord handler nor an update object, cbrUSEDEF lets
                    // the engine apply the update itself.
                    if (UpdateRecordHandler == null && UpdateObjectField == null) return CBRType.cbrUSEDEF;
                    try
                    {
                        // The handler takes precedence over the update object; a successful Apply
                        // counts as uaApplied.
                        if (UpdateRecordHandler != null) UpdateRecordHandler(this, UpdateKind, ref Action);
                        else { UpdateObjectField.Apply(UpdateKind); Action = TUpdateAction.uaApplied; }
                    }
                    catch (EDatabaseError E)
                    {
                        // Only EDatabaseError is caught and sent on to OnUpdateError; other
                        // exceptions leave the callback.
                        Error = E;
                        Action = TUpdateAction.uaFail;
                    }
                    // Applied or skipped gives cbrSKIP, so the engine does not apply the record
                    // again; abort gives cbrABORT; uaFail and uaRetry give cbrUSEDEF.
                    if (Error == null) return Action == TUpdateAction.uaApplied || Action == TUpdateAction.uaSkip ? CBRType.cbrSKIP
                        : Action == TUpdateAction.uaAbort ? CBRType.cbrABORT : CBRType.cbrUSEDEF;
                }
                else Error = new EDBEngineError(Desc.iErrCode);
                // A failure from the engine or from the handler reaches OnUpdateError; if none is
                // set, Action stays uaFail.
                if (UpdateErrorHandler != null) UpdateErrorHandler(this, Error, UpdateKind, ref Action);
                switch (Action)
                {
                    case TUpdateAction.uaSkip:
                    case TUpdateAction.uaApplied: return CBRType.cbrSKIP;
                    case TUpdateAction.uaRetry: return CBRType.cbrRETRY;
                    case TUpdateAction.uaAbort: return CBRType.cbrABORT;
                }
                // Not handled: the engine ends the apply with the error.
                Desc.iErrCode = Error is EDBEngineError && (Error as EDBEngineError).ErrorCount > 0 ? (Error as EDBEngineError)[0].ErrorCode : (ushort)13059;
                // Copies the changed Desc back into the engine's callback buffer so the engine
                // sees the new error code.
                Marshal.StructureToPtr(Desc, CBInfo, false);
                return CBRType.cbrABORT;
            }
            finally
            {
                UseDelayedBuffers = false;
            }
        }
    }

    public partial class TTable
    {
        internal void SetTableName(string Value)
        {
            // CheckInactive runs only when the component-state bit with value 2 is clear;
            // otherwise the name can change on an active table.
            if (((int)TComponentHelper.get_ComponentState(this) & 2) == 0) CheckInactive();
            TableNameValue = Value;
            // Clearing the native-name cache and the Updated flags makes the next use fetch names,
            // field definitions and index definitions again.
            NativeTableNameCache = null;
            FieldDefs.Updated = false;
            IndexDefs.Updated = false;
        }

        /// <summary>An index descriptor of the engine as IndexDefs hold it.</summary>
        internal void ReadIndexDesc(IDXDesc IndexDesc, ref string Source, ref string Name, ref string Fields, ref string DescFields, ref TIndexOptions Options)
        {
            Source = "";
            Name = "";
            // A non-empty tag name becomes Name, and the index's own name then goes into Source
            // unconverted; without a tag, szName is the Name and Source stays empty.
            Unit.NativeToAnsi(Locale, string.IsNullOrEmpty(IndexDesc.szTagName) ? IndexDesc.szName : IndexDesc.szTagName, ref Name);
            if (!string.IsNullOrEmpty(IndexDesc.szTagName)) Source = IndexDesc.szName;
            Options = 0;
            if (IndexDesc.bPrimary) Options |= TIndexOptions.ixPrimary;
            if (IndexDesc.bUnique) Options |= TIndexOptions.ixUnique;
            if (IndexDesc.bDescending) Options |= TIndexOptions.ixDescending;
            if (IndexDesc.bCaseInsensitive) Options |= TIndexOptions.ixCaseInsensitive;
            // ixNonMaintained is set when the engine reports the index as not maintained.
            if (!IndexDesc.bMaintained) Options |= TIndexOptions.ixNonMaintained;
            Fields = "";
            DescFields = "";
            // An expression index puts its key expression into Fields through the locale and
            // returns with DescFields empty.
            if (IndexDesc.bExpIdx)
            {
                Options |= TIndexOptions.ixExpression;
                Unit.NativeToAnsi(Locale, IndexDesc.szKeyExp, ref Fields);
                return;
            }
            for (int I = 0; I < IndexDesc.iFldsInKey; I++)
            {
                // aiKeyFld holds field numbers that start at 1, hence the minus one for the
                // FieldDefs position.
                string FieldName = FieldDefs.get_Items(IndexDesc.aiKeyFld[I] - 1).Name;
                Fields = I == 0 ? FieldName : Fields + ";" + FieldName;
                // A field marked descending goes into DescFields, except when the whole index is
                // descending and every key field is too; ixDescending then covers them all. With
                // key (A descending, B ascending) on a descending index, DescFields is "A".
                if (IndexDesc.abDescending != null && IndexDesc.abDescending[I] != 0 && !(IndexDesc.bDescending && DescFields.Length == 0 && AllDescending(IndexDesc)))
                    DescFields = DescFields.Length == 0 ? FieldName : DescFields + ";" + FieldName;
            }
        }

        /// <summary>
        /// True when every key field is marked descending, and also for a key with no fields.
        /// </summary>
        static bool AllDescending(IDXDesc IndexDesc)
        {
            for (int I = 0; I < IndexDesc.iFldsInKey; I++) if (IndexDesc.abDescending[I] == 0) return false;
            return true;
        }

        /// <summary>The parameters, in order, as the values of the key fields being edited (range start or end).</summary>
        static void AssignParamsToKeys(TTable Table, ref ParamsHolder Holder)
        {
            // Values are matched by position and stop at whichever is shorter, the parameter count
            // or IndexFieldCount; extra parameters are ignored.
            for (int I = 0; I < Holder.AParams.Count && I < Table.IndexFieldCount; I++)
                Table.GetIndexField(I).Value = Holder.AParams[I].Value;
        }
    }
}

namespace Elrevia.Vcl.DBTables
{
    public partial class TStoredProc
    {
        /// <summary>
        /// Describes the parameters to the engine: each takes its slot of the parameter record in
        /// collection order (strings 255 bytes), and the record ends with one 16-bit null
        /// indicator per parameter, counted backwards from the end.
        /// </summary>
        internal void BindServerParams()
        {
            int Count = (paramsCollection as TCollection).Count;
            paramDescs = new SPParamDesc[Count];
            serverDescs = new TServerDesc[Count];
            int Offset = 0;
            for (int I = 0; I < Count; I++)
            {
                TParam Param = Params[I];
                // Strings and fixed chars always get a 255-byte slot; other types take
                // GetParamSize.
                int Size = Param.DataType == TFieldType.ftString || Param.DataType == TFieldType.ftFixedChar ? 255 : Unit.GetParamSize(Param);
                paramDescs[I].uParamNum = (ushort)(I + 1);
                // The parameter name is converted to the database locale and cut to 31 bytes.
                paramDescs[I].szName = Unit.AnsiToNative(DBLocale, Param.Name, 31);
                // The parameter type's numeric value is reused directly as the engine's parameter
                // type.
                paramDescs[I].eParamType = (STMTParamType)(byte)Param.ParamType;
                paramDescs[I].uFldType = Unit.FldTypeMap[(int)Param.DataType];
                paramDescs[I].uSubType = Unit.FldSubTypeMap[(int)Param.DataType];
                paramDescs[I].iUnits1 = (short)Size;
                paramDescs[I].uOffset = (ushort)Offset;
                paramDescs[I].uLen = (ushort)Size;
                serverDescs[I].__Initialize__();
                serverDescs[I].BindType = Param.DataType;
                Offset += Size;
            }
            // The null indicators go after the values, with the first parameter's at the very end.
            // For sizes 255 and 4, values end at 259, the buffer is 263 bytes, and the null
            // offsets are 261 for parameter 1 and 259 for parameter 2.
            resultBufferSize = Offset + 2 * Count;
            for (int I = 0; I < Count; I++) paramDescs[I].uNullOffset = (ushort)(resultBufferSize - 2 * (I + 1));
            // Any earlier record is freed first, so rebinding does not keep two buffers.
            if (resultBuffer != IntPtr.Zero) Unit.BufferList.FreeHGlobal(resultBuffer);
            resultBuffer = Unit.BufferList.AllocHGlobal(System.Math.Max(resultBufferSize, 1));
        }

        internal void PrepareStatement()
        {
            IntPtr Handle;
            // The procedure name is cut to 64 bytes, and the count is 0 when no descriptors were
            // bound. StmtHandle changes only if Check does not throw.
            Unit.Check(BDE.Unit.DbiQPrepareProc(DBHandle, Unit.AnsiToNative(DBLocale, StoredProcName, 64), (ushort)(paramDescs == null ? 0 : paramDescs.Length), paramDescs, resultBuffer, out Handle));
            StmtHandle = Handle;
        }

        /// <summary>Writes the input values and their null indicators into the parameter record.</summary>
        internal void BindParams()
        {
            // Needs BindServerParams to have built paramDescs and resultBuffer, and
            // PrepareStatement to have set StmtHandle.
            for (int I = 0; I < paramDescs.Length; I++)
            {
                TParam Param = Params[I];
                IntPtr Data = resultBuffer + paramDescs[I].uOffset;
                // Each slot is zeroed first so no bytes from an earlier call remain.
                for (int B = 0; B < paramDescs[I].uLen; B++) Marshal.WriteByte(Data, B, 0);
                bool Input = Param.ParamType == TParamType.ptInput || Param.ParamType == TParamType.ptInputOutput;
                // The indicator is -1 only for an input or input-output parameter whose value is
                // null; output parameters always get 0.
                Marshal.WriteInt16(resultBuffer, paramDescs[I].uNullOffset, (short)(Input && Param.IsNull ? -1 : 0));
                if (!Input || Param.IsNull) continue;
                if (Param.DataType == TFieldType.ftString || Param.DataType == TFieldType.ftFixedChar)
                {
                    // Text is cut to 254 bytes, so the zeroed 255th byte of the slot stays as the
                    // terminator.
                    byte[] Text = Elrevia.Delphi.System.Unit.BytesOf(Unit.AnsiToNative(Locale, Param.AsString, 254));
                    Marshal.Copy(Text, 0, Data, Text.Length);
                }
                else Param.GetData(Data);
            }
            Unit.Check(BDE.Unit.DbiQSetProcParams(StmtHandle, (ushort)paramDescs.Length, paramDescs, resultBuffer));
        }
    }
}
