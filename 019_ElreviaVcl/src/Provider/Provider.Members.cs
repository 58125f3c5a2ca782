// The Provider unit's classes that TDataSetProvider, the resolvers and the client dataset use and no file holds: the
// base provider (packets out through a packet writer, deltas in through a resolver, its events), the packet writer
// over the engine's IDSWriter, the local application server over one provider, the provider container, the
// resolver's and update tree's own members.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Contnrs;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBClient;
using Elrevia.Vcl.DSIntf;
using Elrevia.Vcl.Midas;
using Elrevia.Vcl.Variants;

namespace Elrevia.Vcl.Provider
{
    /// <summary>A component that holds providers and hands their names to clients (a remote data module).</summary>
    public interface IProviderContainer
    {
        void RegisterProvider(TCustomProvider Value);
        void UnRegisterProvider(TCustomProvider Value);
    }

    /// <summary>Where a field's value goes in the packet being written.</summary>
    public struct TPutFieldInfo
    {
        public TField Field;
        public int FieldNo;
        public int Size;
    }

    public abstract partial class TCustomProvider
    {
        protected internal bool Disposed_;
        internal bool exported;
        internal TDataRequestEvent onDataRequestHandler;
        internal TRemoteEvent beforeApplyUpdatesHandler, afterApplyUpdatesHandler, beforeGetRecordsHandler, afterGetRecordsHandler,
            beforeRowRequestHandler, afterRowRequestHandler, beforeExecuteHandler, afterExecuteHandler,
            beforeGetParamsHandler, afterGetParamsHandler;

        [return: OleVariant]
        protected internal abstract object InternalApplyUpdates([OleVariant] object Delta, int MaxErrors, out int ErrorCount);

    }

    /// <summary>A provider that writes packets (CreateDataPacket) and applies deltas through its resolver.</summary>
    public class TBaseProvider : TCustomProvider
    {
        TCustomResolver resolver;
        TProviderOptions options;
        TUpdateMode updateMode;
        protected internal TPacketDataSet FMetaData;
        protected internal TProviderDataEvent OnGetData, OnUpdateData;
        protected internal TResolverErrorEvent OnUpdateError;
        protected internal TBeforeUpdateRecordEvent BeforeUpdateRecord;
        protected internal TAfterUpdateRecordEvent AfterUpdateRecord;

        public TBaseProvider(Component AOwner) : base(AOwner) { }

        public override void Dispose()
        {
            if (!Disposed_) FreeResolver();
            base.Dispose();
        }

        protected internal TCustomResolver Resolver => resolver;
        protected internal TProviderOptions Options { get => options; set => options = value; }
        protected internal TUpdateMode UpdateMode { get => updateMode; set => updateMode = value; }

        protected internal virtual TCustomResolver CreateResolver() => null;
        protected internal void CheckResolver() { if (resolver == null) resolver = CreateResolver(); }
        protected internal void FreeResolver()
        {
            if (resolver != null) { resolver.Dispose(); resolver = null; }
        }

        protected internal virtual void CreateDataPacket(TGetRecordOptions PacketOpts, TProviderOptions ProvOpts, ref int RecsOut, ref object Data) { }
        protected internal virtual void LocateRecord(TDataSet Source, TDataSet Delta) { }
        protected internal virtual void UpdateRecord(TDataSet Source, TDataSet Delta, bool BlobsOnly, bool KeyOnly) { }
        protected internal virtual void FetchDetails(TDataSet Source, TDataSet Delta) { }

        /// <summary>Lets OnGetData see and change the packet before it leaves.</summary>
        protected internal virtual void DoOnGetData(ref object Data)
        {
            if (OnGetData == null) return;
            TPacketDataSet packet = new TPacketDataSet(null);
            try
            {
                packet.Data = Data;
                packet.LogChanges = false;
                OnGetData(this, packet);
                Data = packet.Data;
            }
            finally { packet.Free(); }
        }

        protected internal virtual void DoOnUpdateData(TPacketDataSet Delta)
        {
            if (OnUpdateData == null) return;
            Delta.LogChanges = false;
            OnUpdateData(this, Delta);
        }

        [return: OleVariant]
        protected internal override object InternalGetRecords(int Count, out int RecsOut, TGetRecordOptions Options, string CommandText, ref object Params)
        {
            object data = null;
            RecsOut = Count;
            CreateDataPacket(Options, options, ref RecsOut, ref data);
            DoOnGetData(ref data);
            return data;
        }

        [return: OleVariant]
        protected internal override object InternalApplyUpdates(object Delta, int MaxErrors, out int ErrorCount)
        {
            CheckResolver();
            return resolver.ApplyUpdates(Delta, MaxErrors, out ErrorCount);
        }

        [return: OleVariant]
        protected internal override object InternalRowRequest(object Row, TFetchOptions RequestType)
        {
            CheckResolver();
            return resolver.RowRequest(Row, RequestType);
        }

        public TProviderDataEvent get_OnGetData() => OnGetData;
        public void set_OnGetData(TProviderDataEvent Value) => OnGetData = Value;
        public TProviderDataEvent get_OnUpdateData() => OnUpdateData;
        public void set_OnUpdateData(TProviderDataEvent Value) => OnUpdateData = Value;
        public TResolverErrorEvent get_OnUpdateError() => OnUpdateError;
        public void set_OnUpdateError(TResolverErrorEvent Value) => OnUpdateError = Value;
        public TAfterUpdateRecordEvent get_AfterUpdateRecord() => AfterUpdateRecord;
        public void set_AfterUpdateRecord(TAfterUpdateRecordEvent Value) => AfterUpdateRecord = Value;
        public TBeforeUpdateRecordEvent get_BeforeUpdateRecord() => BeforeUpdateRecord;
        public void set_BeforeUpdateRecord(TBeforeUpdateRecordEvent Value) => BeforeUpdateRecord = Value;

        [CLSCompliant(false), ComVisible(false)]
        public class BaseProviderFactory : ClassReference
        {
            public static BaseProviderFactory Instance = new BaseProviderFactory();
            public BaseProviderFactory() { FInstanceTypeHandle = typeof(TBaseProvider).TypeHandle; }
            public virtual object CreateProvider(Component AOwner) => new TBaseProvider(AOwner);
        }
    }

    /// <summary>
    /// Writes a dataset's records into a data packet through the engine's packet writer: one column a field (with
    /// its provider flags and origin as column attributes), a nested column (with its own columns) for each dataset
    /// field and each detail data set linked to the dataset, the provider's attributes, then the rows, each with the
    /// records of its nested columns: from the first record when the packet starts a stream (it carries the
    /// metadata), else from the current one.
    /// </summary>
    public class TDataPacketWriter : IDisposable
    {
        IDSWriter writer;
        TGetParamsEvent onGetParams;
        public bool Constraints;
        public TGetRecordOptions PacketOptions;
        public TProviderOptions Options;

        public void set_OnGetParams(TGetParamsEvent Value) => onGetParams = Value;

        /// <summary>A column of the packet: a field, or a nested column (a dataset field's or a detail's records) with its own columns.</summary>
        class Column
        {
            public string Name;
            public TField Field;
            public TDataSet Nested;
            public List<Column> Columns;
        }

        /// <summary>
        /// The columns of DataSet, less LinkFields: its data fields, a dataset field as a nested column, then a nested
        /// column named after each detail data set linked to it, without the detail's link fields (a record of
        /// the detail takes them from its master).
        /// </summary>
        static List<Column> Columns(TDataSet DataSet, TObjectList LinkFields)
        {
            var columns = new List<Column>();
            for (int i = 0; i < DataSet.FieldCount; i++)
            {
                TField field = DataSet.Fields[i];
                if (field.FieldKind != TFieldKind.fkData || LinkFields != null && LinkFields.IndexOf(field) >= 0) continue;
                if (field is TDataSetField dataSetField) columns.Add(Nested(field.FieldName, dataSetField.NestedDataSet, null));
                else if (ColumnType(field) != 0) columns.Add(new Column { Name = field.FieldName, Field = field });
            }
            TObjectList details = new TObjectList(false), masterFields = new TObjectList(false), detailFields = new TObjectList(false);
            try
            {
                DataSet.GetDetailDataSets(details);
                for (int i = 0; i < details.Count; i++)
                {
                    TDataSet detail = (TDataSet)details.get_Items(i);
                    // A detail that its master closed (as a dbExpress query closes its details) is opened again.
                    if (!detail.Active) detail.Open();
                    detail.GetDetailLinkFields(masterFields, detailFields);
                    columns.Add(Nested(detail.Name, detail, detailFields));
                }
            }
            finally { details.Free(); masterFields.Free(); detailFields.Free(); }
            return columns;
        }

        static Column Nested(string Name, TDataSet DataSet, TObjectList LinkFields) =>
            new Column { Name = Name, Nested = DataSet, Columns = Columns(DataSet, LinkFields) };

        /// <summary>Describes the columns to the writer: a nested column (its size the count of its columns) is followed by its own.</summary>
        void Describe(List<Column> columns)
        {
            foreach (Column column in columns)
            {
                TDSDataPacketFldDesc desc = default(TDSDataPacketFldDesc);
                desc.szFieldName = column.Name;
                if (column.Nested != null)
                {
                    desc.iFieldType = (Elrevia.Vcl.DSIntf.Unit.dsfldEMBEDDEDTBL << 16) | column.Columns.Count;
                    Check(writer.AddColumnDesc(ref desc));
                    // The nested data set's own constraints are attributes of its column, numbered by its own columns.
                    if (Constraints) AddConstraints(column.Nested, column.Columns, TPcktAttrArea.fldAttrArea);
                    Describe(column.Columns);
                    continue;
                }
                TField field = column.Field;
                desc.iFieldType = ColumnType(field);
                int attributes = 0;
                if (field.ReadOnly || (Options & TProviderOptions.poReadOnly) != 0) attributes |= Elrevia.Vcl.DSIntf.Unit.fldAttrREADONLY;
                if (field.Required) attributes |= Elrevia.Vcl.DSIntf.Unit.fldAttrREQUIRED;
                if ((field.ProviderFlags & TProviderFlags.pfHidden) != 0) attributes |= Elrevia.Vcl.DSIntf.Unit.fldAttrHIDDEN;
                desc.iAttributes = (short)attributes;
                Check(writer.AddColumnDesc(ref desc));
                AddAttribute(TPcktAttrArea.fldAttrArea, Elrevia.Vcl.DSIntf.Unit.szSUBTYPE, (int)SubType(field));
                AddAttribute(TPcktAttrArea.fldAttrArea, Elrevia.Vcl.DSIntf.Unit.szPROVFLAGS, (int)(byte)field.ProviderFlags);
                AddAttribute(TPcktAttrArea.fldAttrArea, Elrevia.Vcl.DSIntf.Unit.szORIGIN, string.IsNullOrEmpty(field.Origin) ? field.FieldName : field.Origin);
            }
        }

        /// <summary>Writes the current record's values; a nested column's value is each of its records, then the end of its rows.</summary>
        void PutRow(List<Column> columns)
        {
            foreach (Column column in columns)
            {
                if (column.Nested == null) { PutField(column.Field); continue; }
                Check(writer.PutField(TPcktFldStatus.fldIsChanged, 0, IntPtr.Zero));
                // A detail that its master's move reopened has made its default fields anew: they are found by name.
                foreach (Column inner in column.Columns) if (inner.Field != null) inner.Field = column.Nested.FieldByName(inner.Name);
                for (column.Nested.First(); !column.Nested.Eof; column.Nested.Next()) PutRow(column.Columns);
                Check(writer.EndOfNestedRows());
            }
        }

        public void Reset() { if (writer != null) writer.Reset(); }
        public void Dispose() { writer = null; }

        static int ColumnType(TField Field)
        {
            int size = Field.DataSize, type;
            // Bytes of no fixed size (a data table's byte array) go as a blob.
            if ((Field.DataType == TFieldType.ftBytes || Field.DataType == TFieldType.ftVarBytes) && Field.Size == 0)
                return (Elrevia.Vcl.DSIntf.Unit.dsfldBYTES << 16) | (int)Elrevia.Vcl.DSIntf.Unit.dsVaryingFldType | 4;
            switch (Field.DataType)
            {
                case TFieldType.ftString: case TFieldType.ftFixedChar: case TFieldType.ftGuid:
                    return (Elrevia.Vcl.DSIntf.Unit.dsfldZSTRING << 16) | (int)Elrevia.Vcl.DSIntf.Unit.dsVaryingFldType | Field.Size;
                case TFieldType.ftWideString:
                    return (Elrevia.Vcl.DSIntf.Unit.dsfldUNICODE << 16) | (int)Elrevia.Vcl.DSIntf.Unit.dsVaryingFldType | (Field.Size * 2);
                case TFieldType.ftSmallint: case TFieldType.ftInteger: case TFieldType.ftAutoInc: case TFieldType.ftLargeint:
                    type = Elrevia.Vcl.DSIntf.Unit.dsfldINT; break;
                case TFieldType.ftWord: type = Elrevia.Vcl.DSIntf.Unit.dsfldUINT; break;
                case TFieldType.ftBoolean: type = Elrevia.Vcl.DSIntf.Unit.dsfldBOOL; break;
                case TFieldType.ftFloat: case TFieldType.ftCurrency: type = Elrevia.Vcl.DSIntf.Unit.dsfldFLOATIEEE; break;
                case TFieldType.ftBCD: type = Elrevia.Vcl.DSIntf.Unit.dsfldBCD; size = Field.Size; break;
                case TFieldType.ftFMTBcd: type = Elrevia.Vcl.DSIntf.Unit.dsfldFMTBCD; size = Field.Size; break;
                case TFieldType.ftDate: type = Elrevia.Vcl.DSIntf.Unit.dsfldDATE; break;
                case TFieldType.ftTime: type = Elrevia.Vcl.DSIntf.Unit.dsfldTIME; break;
                case TFieldType.ftDateTime: type = Elrevia.Vcl.DSIntf.Unit.dsfldTIMESTAMP; break;
                case TFieldType.ftTimeStamp: type = Elrevia.Vcl.DSIntf.Unit.dsfldDATETIME; break;
                case TFieldType.ftBytes: type = Elrevia.Vcl.DSIntf.Unit.dsfldBYTES; size = Field.Size; break;
                case TFieldType.ftVarBytes:
                    return (Elrevia.Vcl.DSIntf.Unit.dsfldBYTES << 16) | (int)Elrevia.Vcl.DSIntf.Unit.dsVaryingFldType | Field.Size;
                default:
                    if ((Elrevia.Delphi.System.Unit.ClassRefOf(Field) as TField.FieldClass).IsBlob())
                        return (Elrevia.Vcl.DSIntf.Unit.dsfldBYTES << 16) | (int)Elrevia.Vcl.DSIntf.Unit.dsVaryingFldType | 4;
                    return 0;
            }
            return (type << 16) | size;
        }

        static ushort SubType(TField Field)
        {
            int i = (int)Field.DataType;
            return i < Elrevia.Vcl.DSIntf.Unit.FldSubTypeMap.Length ? Elrevia.Vcl.DSIntf.Unit.FldSubTypeMap[i] : (ushort)0;
        }

        void AddAttribute(TPcktAttrArea Area, string Name, object Value)
        {
            // An OLE variant made by an implicit conversion arrives wrapped; the packet takes its value.
            if (Value is VariantValue variant) Value = variant.Value;
            IntPtr name = Marshal.StringToHGlobalAnsi(Name);
            try
            {
                if (Value is string s)
                {
                    byte[] bytes = Elrevia.Delphi.System.Unit.BytesOf(s);
                    IntPtr p = Marshal.AllocHGlobal(bytes.Length + 1);
                    Marshal.Copy(bytes, 0, p, bytes.Length);
                    Marshal.WriteByte(p, bytes.Length, 0);
                    try { writer.AddAttribute(Area, name, (uint)(Elrevia.Vcl.DSIntf.Unit.dsfldZSTRING << 16) | (uint)Elrevia.Vcl.DSIntf.Unit.dsVaryingFldType, (uint)bytes.Length + 1, p); }
                    finally { Marshal.FreeHGlobal(p); }
                }
                else
                {
                    IntPtr p = Marshal.AllocHGlobal(8);
                    try
                    {
                        bool isBool = Value is bool;
                        long n = isBool ? ((bool)Value ? 1 : 0) : Convert.ToInt64(Value);
                        Marshal.WriteInt64(p, n);
                        uint type = isBool ? (uint)(Elrevia.Vcl.DSIntf.Unit.dsfldBOOL << 16) | 2 : (uint)(Elrevia.Vcl.DSIntf.Unit.dsfldINT << 16) | 4;
                        writer.AddAttribute(Area, name, type, isBool ? 2u : 4u, p);
                    }
                    finally { Marshal.FreeHGlobal(p); }
                }
            }
            finally { Marshal.FreeHGlobal(name); }
        }

        /// <summary>Writes the packet of DataSet: its columns and, unless only the metadata is asked, RecsOut rows (all when -1).</summary>
        public void GetDataPacket(TDataSet DataSet, ref int RecsOut, out object Data)
        {
            object instance;
            Elrevia.Vcl.DSIntf.Unit.CreateDbClientObject(new Guid(Elrevia.Vcl.DSIntf.Unit.CLSID_DSWriter), new Guid(Elrevia.Vcl.DSIntf.Unit.GUID_DSWriter), out instance);
            writer = (IDSWriter)instance;
            int mode = (PacketOptions & TGetRecordOptions.grXMLUTF8) != 0 ? Elrevia.Vcl.DSIntf.Unit.xmlUTF8
                : (PacketOptions & TGetRecordOptions.grXML) != 0 ? Elrevia.Vcl.DSIntf.Unit.xmlON : 0;
            writer.SetXMLMode(mode);
            List<Column> columns = Columns(DataSet, null);
            Check(writer.Init_Sequential(Elrevia.Vcl.DSIntf.Unit.PACKETVERSION_3, (ushort)columns.Count));
            Describe(columns);
            if (Constraints) AddConstraints(DataSet, columns);
            if ((Options & TProviderOptions.poReadOnly) != 0) AddAttribute(TPcktAttrArea.pcktAttrArea, Elrevia.Vcl.DSIntf.Unit.szREADONLY, true);
            if ((Options & TProviderOptions.poDisableInserts) != 0) AddAttribute(TPcktAttrArea.pcktAttrArea, Elrevia.Vcl.DSIntf.Unit.szDISABLE_INSERTS, true);
            if ((Options & TProviderOptions.poDisableEdits) != 0) AddAttribute(TPcktAttrArea.pcktAttrArea, Elrevia.Vcl.DSIntf.Unit.szDISABLE_EDITS, true);
            if ((Options & TProviderOptions.poDisableDeletes) != 0) AddAttribute(TPcktAttrArea.pcktAttrArea, Elrevia.Vcl.DSIntf.Unit.szDISABLE_DELETES, true);
            if (onGetParams != null)
            {
                TList list = new TList();
                try
                {
                    onGetParams(DataSet, list);
                    for (int i = 0; i < list.Count; i++)
                        if (list[i] is TPacketAttribute attribute && !Elrevia.Vcl.Variants.Unit.VarIsClear(attribute.Value))
                            AddAttribute(TPcktAttrArea.pcktAttrArea, attribute.Name, attribute.Value);
                }
                finally { list.Free(); }
            }
            int written = 0;
            // A packet with metadata starts a fresh stream, from the first record.
            if ((PacketOptions & TGetRecordOptions.grMetaData) != 0 && !DataSet.IsUniDirectional) DataSet.First();
            while (RecsOut != 0 && !DataSet.Eof && (RecsOut == -1 || written < RecsOut))
            {
                PutRow(columns);
                written++;
                if (RecsOut == -1 || written < RecsOut) DataSet.Next();
            }
            if (RecsOut == -1 || written < RecsOut) RecsOut = written;
            IntPtr packet = IntPtr.Zero;
            Check(writer.GetDataPacket(ref packet));
            Data = null;
            Elrevia.Vcl.DSIntf.Unit.DataPacketToVariant(packet, ref Data);
            Elrevia.Vcl.DSIntf.Unit.FreeDataPacket(ref packet);
        }

        void PutField(TField Field)
        {
            if (Field.IsNull) { Check(writer.PutField(TPcktFldStatus.fldIsNull, 0, IntPtr.Zero)); return; }
            byte[] bytes;
            if ((Elrevia.Delphi.System.Unit.ClassRefOf(Field) as TField.FieldClass).IsBlob())
            {
                // With poFetchBlobsOnDemand a blob is left out of the packet: the client fetches it with a row request.
                if ((Options & TProviderOptions.poFetchBlobsOnDemand) != 0) { Check(writer.PutField(TPcktFldStatus.fldIsUnChanged, 0, IntPtr.Zero)); return; }
                bytes = Field.Value is string text ? (TBlobField.IsBinary(Field.DataType) ? TDataSet.StrToBytes(text) : Elrevia.Delphi.System.Unit.BytesOf(text)) : (byte[])Field.Value ?? new byte[0];
            }
            else if (Field.DataType == TFieldType.ftString || Field.DataType == TFieldType.ftFixedChar || Field.DataType == TFieldType.ftGuid)
                bytes = Elrevia.Delphi.System.Unit.BytesOf(Field.AsString);
            else if (Field.DataType == TFieldType.ftWideString)
                bytes = System.Text.Encoding.Unicode.GetBytes(Field.AsString);
            else
                switch (Field.DataType)
                {
                    case TFieldType.ftSmallint: bytes = BitConverter.GetBytes((short)Field.AsInteger); break;
                    case TFieldType.ftWord: bytes = BitConverter.GetBytes((ushort)Field.AsInteger); break;
                    case TFieldType.ftBoolean: bytes = BitConverter.GetBytes((short)(Field.AsBoolean ? 1 : 0)); break;
                    case TFieldType.ftLargeint: bytes = BitConverter.GetBytes(Convert.ToInt64(Field.Value)); break;
                    case TFieldType.ftFloat: case TFieldType.ftCurrency: bytes = BitConverter.GetBytes(Field.AsFloat); break;
                    case TFieldType.ftBCD: case TFieldType.ftFMTBcd: bytes = Elrevia.Vcl.FMTBcd.TBcd.ToBytes(Field.AsBCD); break;
                    case TFieldType.ftDate: bytes = BitConverter.GetBytes(Elrevia.Vcl.SysUtils.Unit.DateTimeToTimeStamp(Field.AsDateTime).Date); break;
                    case TFieldType.ftTime: bytes = BitConverter.GetBytes(Elrevia.Vcl.SysUtils.Unit.DateTimeToTimeStamp(Field.AsDateTime).Time); break;
                    case TFieldType.ftDateTime:
                        bytes = BitConverter.GetBytes((double)Elrevia.Vcl.SysUtils.Unit.TimeStampToMSecs(Elrevia.Vcl.SysUtils.Unit.DateTimeToTimeStamp(Field.AsDateTime)));
                        break;
                    case TFieldType.ftTimeStamp: bytes = Elrevia.Vcl.SqlTimSt.TSQLTimeStamp.ToBytes(Field.AsSQLTimeStamp); break;
                    case TFieldType.ftBytes: case TFieldType.ftVarBytes: bytes = Field.Value as byte[] ?? new byte[0]; break;
                    default: bytes = BitConverter.GetBytes(Field.AsInteger); break;
                }
            IntPtr p = Marshal.AllocHGlobal(System.Math.Max(bytes.Length, 1));
            try
            {
                Marshal.Copy(bytes, 0, p, bytes.Length);
                Check(writer.PutField(TPcktFldStatus.fldIsChanged, (uint)bytes.Length, p));
            }
            finally { Marshal.FreeHGlobal(p); }
        }

        void Check(ushort Status)
        {
            if (Status == 0) return;
            IntPtr p = Marshal.AllocHGlobal(2048);
            try
            {
                writer.GetErrorString(Status, p);
                throw new EDSWriter(Marshal.PtrToStringAnsi(p));
            }
            finally { Marshal.FreeHGlobal(p); }
        }

        /// <summary>
        /// The dataset's record constraints and its columns' defaults and constraints as packet attributes (a nested
        /// data set's as its column's), as a client dataset hands its own to the engine (BDERECORD_X, BDEDEFAULT_X, BDEDOMAIN_X).
        /// </summary>
        void AddConstraints(TDataSet DataSet, List<Column> Columns, TPcktAttrArea Area = TPcktAttrArea.pcktAttrArea)
        {
            var parser = new Elrevia.Vcl.DBCommon.TExprParser(DataSet, "", default(TFilterOptions), default(Elrevia.Vcl.DBCommon.TParserOptions), "", null, Elrevia.Vcl.DSIntf.Unit.FieldTypeMap);
            try
            {
                for (int i = 0; i < DataSet.Constraints.Count; i++)
                {
                    AddExpression(parser, DataSet.Constraints[i].ImportedConstraint, DataSet.Constraints[i].ErrorMessage, "", 0, TConstraintType.ctRecord, Area);
                    AddExpression(parser, DataSet.Constraints[i].CustomConstraint, DataSet.Constraints[i].ErrorMessage, "", 0, TConstraintType.ctRecord, Area);
                }
                for (int i = 0; i < Columns.Count; i++)
                {
                    TField field = Columns[i].Field;
                    if (field == null) continue;
                    AddExpression(parser, field.DefaultExpression, "", field.FullName, i + 1, TConstraintType.ctDefault, Area);
                    AddExpression(parser, field.ImportedConstraint, field.ConstraintErrorMessage, field.FullName, i + 1, TConstraintType.ctField, Area);
                    AddExpression(parser, field.CustomConstraint, field.ConstraintErrorMessage, field.FullName, i + 1, TConstraintType.ctField, Area);
                }
            }
            finally { parser.Free(); }
        }

        void AddExpression(Elrevia.Vcl.DBCommon.TExprParser Parser, string ExprText, string ErrorMessage, string FieldName, int FieldIndex, TConstraintType ConstraintType, TPcktAttrArea Area)
        {
            Check(Elrevia.Vcl.DBClient.TCustomClientDataSet.ExpressionAttr(Parser, ExprText, ErrorMessage, FieldName, FieldIndex, ConstraintType, false,
                (name, type, size, value) => writer.AddAttribute(Area, name, type, size, value)));
        }
    }

    /// <summary>The application server a client dataset talks to when its provider is a component beside it.</summary>
    public class TLocalAppServer : IAppServer, Elrevia.Vcl.ActiveX.ISupportErrorInfo
    {
        TCustomProvider provider;
        TDataSetProvider ownedProvider;

        public TLocalAppServer(TCustomProvider AProvider) { provider = AProvider; }

        /// <summary>Serves a dataset through a provider of its own.</summary>
        public TLocalAppServer(TDataSet ADataSet)
        {
            ownedProvider = new TDataSetProvider(null);
            ownedProvider.DataSet = ADataSet;
            provider = ownedProvider;
        }

        [return: OleVariant]
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData) =>
            provider.ApplyUpdates(Delta, MaxErrors, out ErrorCount, ref OwnerData);

        public TVarArrayData AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData) =>
            Elrevia.Vcl.DSIntf.Unit.VarToVarArrayData(provider.GetRecords(Count, out RecsOut, Options, CommandText, ref Params, ref OwnerData));

        [return: OleVariant]
        public object AS_DataRequest(string ProviderName, object Data) => provider.DataRequest(Data);

        [return: OleVariant]
        public object AS_GetProviderNames() => Elrevia.Vcl.Variants.Unit.Null();

        [return: OleVariant]
        public object AS_GetParams(string ProviderName, ref object OwnerData) => provider.GetParams(ref OwnerData);

        [return: OleVariant]
        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData) =>
            provider.RowRequest(Row, RequestType, ref OwnerData);

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData) =>
            provider.Execute(CommandText, ref Params, ref OwnerData);

        public int InterfaceSupportsErrorInfo(Guid iid) => 1;
    }

    public abstract partial class TCustomResolver
    {
        internal TBaseProvider FProvider;
        internal TUpdateTree FTree;
        internal TResolverResponse FPrevResponse;
        internal int MaxErrors, ErrorCount;
        protected internal bool Disposed_;

        protected internal TUpdateTree UpdateTree => FTree;

        protected internal abstract void DoUpdate(TUpdateTree Tree);
        protected internal abstract void DoDelete(TUpdateTree Tree);
        protected internal abstract void DoInsert(TUpdateTree Tree);
        protected internal abstract void InitializeConflictBuffer(TUpdateTree Tree);

        [CLSCompliant(false), ComVisible(false)]
        public class ResolverMetaClass : ClassReference
        {
            public static ResolverMetaClass ik = new ResolverMetaClass();
            public static ResolverMetaClass ir;
            public ResolverMetaClass() { FInstanceTypeHandle = typeof(TCustomResolver).TypeHandle; }
            public virtual object CreateResolver(TDataSetProvider AProvider) => throw new MemberAccessException(InstanceType.Name);
        }
    }

    public partial class TUpdateTree
    {
        internal TCustomResolver resolver;

        internal TUpdateTree GetDetailByName(string Name)
        {
            for (int i = 0; i < details.Count; i++)
                if (Elrevia.Vcl.SysUtils.Unit.AnsiCompareText((details[i] as TUpdateTree).Name, Name) == 0)
                    return details[i] as TUpdateTree;
            TUpdateTree detail = new TUpdateTree(this, resolver);
            detail.Name = Name;
            details.Add(detail);
            return detail;
        }

        /// <summary>Empties the delta and the error packet, and the details' ones.</summary>
        protected internal void Clear()
        {
            for (int i = 0; i < details.Count; i++) (details[i] as TUpdateTree).Clear();
            if (errorDataSet != null && Parent == null) errorDataSet.Free();
            errorDataSet = null;
            if (deltaDataSet != null && Parent == null) deltaDataSet.Close();
        }

        /// <summary>
        /// Applies each change of the delta to the source: an original record is paired with its modified one, and
        /// the resolver applies the pair, an insert or a delete; stops when the resolver reports too many errors.
        /// </summary>
        protected internal bool DoUpdates()
        {
            Delta.First();
            while (!Delta.Eof)
            {
                Delta.InitAltRecBuffers(true);
                resolver.InternalBeforeResolve(this);
                if (!resolver.InternalUpdateRecord(this)) return false;
                for (int i = 0; i < details.Count; i++)
                {
                    TUpdateTree detail = details[i] as TUpdateTree;
                    if (detail.Delta.Active && !detail.DoUpdates()) return false;
                }
                Delta.Next();
            }
            return true;
        }

        public class UpdateTreeFactory : ClassReference
        {
            public static UpdateTreeFactory Instance = new UpdateTreeFactory();
            public UpdateTreeFactory() { FInstanceTypeHandle = typeof(TUpdateTree).TypeHandle; }
        }
    }
}

namespace Elrevia.Vcl.Provider
{
    public abstract partial class TCustomProvider
    {
        public partial class ProviderMetaclass
        {
            public static ProviderMetaclass Instance2;
        }
    }

    public partial class TPacketDataSet
    {
        /// <summary>Takes the server's current values of the delta's fields from Source (a conflict's other side) where they differ from the old ones.</summary>
        public void AssignCurValues(TDataSet Source)
        {
            WritingCurValues = true;
            try
            {
                for (int i = 0; i < FieldCount; i++)
                {
                    TField source = Source.FindField(Fields[i].FieldName);
                    if (source != null && Fields[i].DataType != TFieldType.ftDataSet && !Equals(source.Value, Fields[i].OldValue)) Fields[i].Assign(source);
                }
            }
            finally { writingCurValues = false; }
        }

        /// <summary>Whether a field changed here was also changed on the server (its current value differs from the old one).</summary>
        public bool HasMergeConflicts()
        {
            if (!HasCurValues()) return false;
            for (int i = 0; i < FieldCount; i++)
            {
                TField field = Fields[i];
                object newValue = field.NewValue, curValue = field.CurValue;
                if (!Elrevia.Vcl.Variants.Unit.VarIsClear(newValue) && !Elrevia.Vcl.Variants.Unit.VarIsClear(curValue)
                    && !Equals(curValue, field.OldValue))
                    return true;
            }
            return false;
        }
    }

    public partial class TDataSetProvider
    {
        protected internal bool TransactionStarted { get => transactionStarted; set => transactionStarted = value; }
    }

    public partial class TSQLResolver
    {
        /// <summary>A data field (not a client's internal calculated one) goes into an UPDATE or INSERT when the provider lets it and it carries a new value.</summary>
        protected internal bool UseFieldInUpdate(TField Field) => Field.FieldKind == TFieldKind.fkData &&
            (Field.ProviderFlags & TProviderFlags.pfInUpdate) != 0 && !Elrevia.Vcl.Variants.Unit.VarIsClear(Field.NewValue);

        /// <summary>
        /// A field goes into the WHERE clause by the update mode: every where field, the changed ones, or the key; a blob
        /// or memo (and a field that is not a data field) never, as GetKeyFields leaves it out.
        /// </summary>
        protected internal bool UseFieldInWhere(TField Field, TUpdateMode Mode)
        {
            if (Field.FieldKind != TFieldKind.fkData || (Elrevia.Delphi.System.Unit.ClassRefOf(Field) as TField.FieldClass).IsBlob()) return false;
            switch (Mode)
            {
                case TUpdateMode.upWhereAll: return (Field.ProviderFlags & TProviderFlags.pfInWhere) != 0;
                case TUpdateMode.upWhereChanged:
                    return (Field.ProviderFlags & TProviderFlags.pfInKey) != 0
                        || ((Field.ProviderFlags & TProviderFlags.pfInWhere) != 0 && !Elrevia.Vcl.Variants.Unit.VarIsClear(Field.NewValue));
                default: return (Field.ProviderFlags & TProviderFlags.pfInKey) != 0;
            }
        }
    }
}
