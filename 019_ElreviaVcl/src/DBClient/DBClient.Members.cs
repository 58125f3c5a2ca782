// The DBClient unit's classes and records that TCustomClientDataSet and the provider use and no file holds: the
// key buffers and record information kept in each record buffer, the holders of the engine's interfaces and packets,
// aggregates, the remote-server base and connection broker, reconcile information and the unit's exceptions, and the
// blob stream over the engine's blobs.
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBCommon;
using Elrevia.Vcl.DSIntf;
using Elrevia.Vcl.Midas;
using Elrevia.Vcl.Variants;

namespace Elrevia.Vcl.DBClient
{
    /// <summary>A key being edited (SetKey, SetRange): its record image and how it is searched.</summary>
    public struct TKeyBuffer
    {
        public bool Modified;
        public bool Exclusive;
        public int FieldCount;
        public IntPtr Data;
    }

    /// <summary>What each record buffer keeps after its record data: the engine's attributes and sequence.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TRecInfo
    {
        public int RecordNumber;
        public TBookmarkFlag BookmarkFlag;
        [DSAttr] public byte Attribute;
    }

    /// <summary>Holds the dataset's engine base; fn is set while the engine calls back for internal calculated fields.</summary>
    public class TDSBaseWrapper
    {
        public IDSBase DSBase;
        public bool fn;
    }

    /// <summary>Holds the dataset's engine cursor (a) with its expression filter (fo) and record-callback filter (b).</summary>
    public class TCursorWrapper
    {
        public IDSCursor a;
        public IntPtr fo;
        public IntPtr b;
    }

    /// <summary>Holds a data packet (a byte safe array) the dataset owns.</summary>
    public class TDataPacketWrapper
    {
        public IntPtr DataPacket;
    }

    /// <summary>An engine error, with the engine's status code.</summary>
    public class EDBClient : EDatabaseError
    {
        internal ushort errorCode;
        public EDBClient(string Message, ushort ErrorCode) : base(Message) { errorCode = ErrorCode; }
        public ushort ErrorCode => errorCode;
    }

    /// <summary>An update the provider could not apply, handed to OnReconcileError.</summary>
    public class EReconcileError : EUpdateError
    {
        public EReconcileError(string NativeError, string Context, ushort ErrCode, ushort PrevError)
            : base(NativeError, Context, ErrCode, PrevError, null) { }
    }

    /// <summary>A constraint or default expression that could not be written for the engine.</summary>
    public class EDSWriter : Exception
    {
        public EDSWriter(string Message) : base(Message) { }

        public static Exception CreateFmt(EDSWriterFactory Self, string Msg, params object[] Args) =>
            Elrevia.Vcl.SysUtils.ExceptionHelper.CreateFmt(Self, Msg, Args);

        public class EDSWriterFactory : ClassReference
        {
            public static EDSWriterFactory Instance = new EDSWriterFactory();
            public EDSWriterFactory() { FInstanceTypeHandle = typeof(EDSWriter).TypeHandle; }
        }
    }

    /// <summary>What a reconcile error event sends to the dataset's links (deReconcileError).</summary>
    public class TReconcileInfo
    {
        public TCustomClientDataSet DataSet;
        public TUpdateKind UpdateKind;
        public EReconcileError ReconcileError;
        public TReconcileAction ActionRef;
    }

    /// <summary>A summary kept by the engine over the records (or over each group of an index).</summary>
    public class TAggregate : TCollectionItem
    {
        string expression = "", indexName = "";
        int groupingLevel;
        bool active;
        TCustomClientDataSet dataSet;
        TFieldType dataType;
        int dataSize;
        internal int AggHandle;
        internal int RecBufOfs;
        bool inUse;
        internal TBits DependentFields;
        byte[] filterData;
        TAggUpdateEvent onUpdate;

        public TAggregate(TAggregates Aggregates, TCustomClientDataSet DataSet) : base(Aggregates)
        {
            dataSet = DataSet;
            DependentFields = new TBits();
        }

        public TCustomClientDataSet DataSet { get => dataSet; internal set => dataSet = value; }

        /// <summary>Whether the dataset keeps this aggregate; taking it into use hands it to the cursor.</summary>
        public bool InUse
        {
            get => inUse;
            internal set { inUse = value; if (value && active) Activate(); }
        }
        public string Expression { get => expression; set { expression = value; Reset(); } }
        public int GroupingLevel { get => groupingLevel; set { groupingLevel = value; Reset(); } }
        public string IndexName { get => indexName; set { indexName = value; Reset(); } }
        public TFieldType DataType => dataType;
        public int DataSize => dataSize;
        public TAggUpdateEvent get_OnUpdate() => onUpdate;
        public void set_OnUpdate(TAggUpdateEvent Value) => onUpdate = Value;

        /// <summary>
        /// Turning an aggregate on parses its expression (its type and the fields it reads) once the dataset has a cursor;
        /// one of the dataset's aggregates, on an open dataset with aggregates active, is taken into use (or out of it) at once.
        /// </summary>
        public bool Active
        {
            get => active;
            set
            {
                active = value;
                if (value && filterData == null && dataSet?.DSCursor != null) Parse();
                if (!value && AggHandle != 0 && dataSet?.DSCursor != null)
                {
                    dataSet.DSCursor.DropAggregate(AggHandle);
                    AggHandle = 0;
                }
                if (Collection != null && dataSet != null && dataSet.Active && dataSet.AggregatesActive) dataSet.UpdateAggregate(this, true);
            }
        }

        /// <summary>A new expression, grouping level or index: the aggregate is parsed and handed to the cursor anew.</summary>
        void Reset()
        {
            filterData = null;
            if (AggHandle != 0 && dataSet?.DSCursor != null) dataSet.DSCursor.DropAggregate(AggHandle);
            AggHandle = 0;
            Active = active;
        }

        void Parse()
        {
            if (string.IsNullOrEmpty(expression)) return;
            TExprParser parser = new TExprParser(dataSet, expression, default(TFilterOptions),
                TParserOptions.poExtSyntax | TParserOptions.poAggregate | TParserOptions.poFieldDepend, "", DependentFields, Elrevia.Vcl.DSIntf.Unit.FieldTypeMap);
            try
            {
                filterData = new byte[parser.DataSize];
                Array.Copy(parser.FilterData, filterData, parser.DataSize);
            }
            finally { parser.Free(); }
            if (dataSet.DSCursor != null)
            {
                Activate();
                dataSet.DSCursor.DropAggregate(AggHandle);
                AggHandle = 0;
            }
        }

        /// <summary>Hands the expression to the dataset's cursor, which keeps the value from then on.</summary>
        public void Activate()
        {
            if (filterData == null && dataSet?.DSCursor != null) Parse();
            if (AggHandle != 0 || filterData == null || dataSet?.DSCursor == null) return;
            IntPtr data = Marshal.AllocHGlobal(filterData.Length);
            try
            {
                Marshal.Copy(filterData, 0, data, filterData.Length);
                dataSet.Check(dataSet.DSCursor.AddAggregate((uint)groupingLevel, (uint)filterData.Length, data, ref AggHandle));
            }
            finally { Marshal.FreeHGlobal(data); }
            DSFLDDesc desc = default(DSFLDDesc);
            dataSet.Check(dataSet.DSCursor.GetAggregateDesc(AggHandle, ref desc));
            dataType = desc.iFldType < Elrevia.Vcl.DSIntf.Unit.DataTypeMap.Length ? Elrevia.Vcl.DSIntf.Unit.DataTypeMap[desc.iFldType] : TFieldType.ftUnknown;
            dataSize = desc.iFldLen;
        }

        /// <summary>The current value (of the current record's group), Null when blank or with the dataset's aggregates off.</summary>
        public object Value()
        {
            if (AggHandle == 0 || dataSet?.DSCursor == null || !dataSet.AggregatesActive) return Elrevia.Vcl.Variants.Unit.Null();
            dataSet.UpdateCursorPos();
            IntPtr buffer = Marshal.AllocHGlobal(System.Math.Max(dataSize, 8) + 34);
            try
            {
                LongBool blank = default(LongBool);
                dataSet.Check(dataSet.DSCursor.GetAggregateValue(AggHandle, buffer, ref blank));
                return blank ? Elrevia.Vcl.Variants.Unit.Null() : Unit.FieldValueFromPointer(this, buffer);
            }
            finally { Marshal.FreeHGlobal(buffer); }
        }

        /// <summary>Takes the settings of an aggregate field (or another aggregate).</summary>
        public override void Assign(MarshalByRefObject Source)
        {
            if (Source is TAggregateField field)
            {
                filterData = null;
                expression = field.Expression;
                groupingLevel = field.GroupingLevel;
                indexName = field.IndexName;
                Active = field.Active;
            }
            else if (Source is TAggregate aggregate)
            {
                filterData = null;
                expression = aggregate.expression;
                groupingLevel = aggregate.groupingLevel;
                indexName = aggregate.indexName;
                onUpdate = aggregate.onUpdate;
                Active = aggregate.active;
            }
            else base.Assign(Source);
        }

        public class AggregateClass : CollectionItemClass
        {
            public static new AggregateClass __nb235c1e93c71e7796b98d39c = new AggregateClass();
            public AggregateClass() { FInstanceTypeHandle = typeof(TAggregate).TypeHandle; }
            public override object CreateInstance(TCollection Collection) =>
                new TAggregate((TAggregates)Collection, ((TAggregates)Collection).GetOwner() as TCustomClientDataSet);
        }
    }

    public class TAggregates : TOwnedCollection
    {
        public TAggregates(MarshalByRefObject Owner) : base(Owner, TAggregate.AggregateClass.__nb235c1e93c71e7796b98d39c) { }

        public new TAggregate Add() => (TAggregate)base.Add();
        public TAggregate a(int Index) => (TAggregate)get_Items(Index);
        public TAggregate this[int Index] => (TAggregate)get_Items(Index);
    }

    /// <summary>A connection to an application server whose providers client datasets read and update.</summary>
    public class TCustomRemoteServer : TCustomConnection
    {
        IAppServer appServer;

        public TCustomRemoteServer(Component AOwner) : base(AOwner) { }

        protected internal IAppServer AppServer => appServer;
        protected internal virtual void SetAppServer(IAppServer Value) => appServer = Value;

        public virtual IAppServer GetServer() => appServer;

        [return: OleVariant]
        public virtual object GetServerList() => Elrevia.Vcl.Variants.Unit.Null();

        /// <summary>Hands each provider name the server exports to Proc.</summary>
        public virtual void GetProviderNames(TGetStrProc Proc)
        {
            object names = GetServer().AS_GetProviderNames();
            if (Elrevia.Vcl.Variants.Unit.VarIsArray(names))
                for (int i = Elrevia.Vcl.Variants.Unit.VarArrayLowBound(names, 1); i <= Elrevia.Vcl.Variants.Unit.VarArrayHighBound(names, 1); i++)
                    Proc(Elrevia.Vcl.Variants.Unit.VarToStr(Elrevia.Vcl.Variants.VariantHelper.get_Items(names, new int[] { i })));
        }

        [CLSCompliant(false), ComVisible(false)]
        public class __n160d4c74e5497ec96cc07b88 : ConnectionClassRef
        {
            public static __n160d4c74e5497ec96cc07b88 __nb235c1e93c71e7796b98d39c = new __n160d4c74e5497ec96cc07b88();
            public __n160d4c74e5497ec96cc07b88() { FInstanceTypeHandle = typeof(TCustomRemoteServer).TypeHandle; }
            public virtual object __n44d8890f883820620ec58307(Component AOwner) => new TCustomRemoteServer(AOwner);
            public override object CreateConnection(Component AOwner) => __n44d8890f883820620ec58307(AOwner);
        }
    }

    /// <summary>Lets client datasets share one connection, which can be swapped for another.</summary>
    public partial class TConnectionBroker : TCustomRemoteServer
    {
        Elrevia.Vcl.MConnect.TDispatchConnection connection;

        public TConnectionBroker(Component AOwner) : base(AOwner) { }

        public Elrevia.Vcl.MConnect.TDispatchConnection Connection
        {
            get => connection;
            set
            {
                if (value == connection) return;
                Connected = false;
                connection?.UnRegisterClient(this);
                connection = value;
                if (value != null) { value.RegisterClient(this, null); value.FreeNotification(this); }
            }
        }

        protected internal override bool GetConnected() => connection != null && connection.Connected;
        protected internal override void SetConnected(bool Value)
        {
            if (connection != null) connection.Connected = Value;
        }

        public override IAppServer GetServer() => connection?.GetServer();

        protected internal override void Notification(Component AComponent, TOperation Operation)
        {
            base.Notification(AComponent, Operation);
            if (Operation == TOperation.opRemove && AComponent == connection) connection = null;
        }
    }
}

namespace Elrevia.Vcl.DBClient
{
    /// <summary>CompareBookmarks' answer when one or both bookmarks are missing ([first missing, second missing]); 2 asks the cursor.</summary>
    internal static class an
    {
        internal static readonly int[,] a = { { 2, 1 }, { -1, 0 } };
    }

    /// <summary>The engine's stream mode (dspropXML_STREAMMODE) for each packet format: binary, XML, XML in UTF-8.</summary>
    internal static class PacketFormatMap
    {
        internal static readonly uint[] a = { 0, Elrevia.Vcl.DSIntf.Unit.xmlON, Elrevia.Vcl.DSIntf.Unit.xmlUTF8 };
    }

    /// <summary>The header of a constraint or default written for the engine: message length, field, required flag.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TSQLExprInfo
    {
        public int ErrLen;
        public int FieldIndex;
        public byte Required;
    }

    /// <summary>A blob of the active record, read from the engine when opened and written back when freed after a write.</summary>
    public class TClientBlobStream : TMemoryStream
    {
        readonly TBlobField field;
        readonly TCustomClientDataSet dataSet;
        readonly IntPtr buffer;
        readonly TBlobStreamMode mode;
        bool modified;

        public TClientBlobStream(TBlobField Field, TBlobStreamMode Mode)
        {
            field = Field;
            mode = Mode;
            dataSet = (TCustomClientDataSet)Field.DataSet;
            IntPtr recBuf = IntPtr.Zero;
            if (!dataSet.TryGetActiveBuffer(ref recBuf)) return;
            buffer = recBuf;
            if (Mode == TBlobStreamMode.bmWrite) { modified = true; return; }
            uint length = 0;
            ushort status = dataSet.DSCursor.GetBlobLen(buffer, (uint)field.FieldNo, ref length);
            // A blob not fetched yet (and not fetched on demand) reads empty.
            if (status != DSIntf.Unit.DBERR_BLOBNOTFETCHED) dataSet.Check(status);
            if (length == 0) return;
            IntPtr data = Marshal.AllocHGlobal((int)length);
            try
            {
                uint read = length;
                dataSet.Check(dataSet.DSCursor.GetBlob(buffer, (uint)field.FieldNo, 0, data, ref read));
                byte[] bytes = new byte[read];
                Marshal.Copy(data, bytes, 0, (int)read);
                base.Write(bytes, 0, bytes.Length);
                Position = 0;
            }
            finally { Marshal.FreeHGlobal(data); }
        }

        public override int Write(byte[] Buffer, int Offset, int Count)
        {
            modified = true;
            return base.Write(Buffer, Offset, Count);
        }

        public override void Dispose()
        {
            if (modified && buffer != IntPtr.Zero && mode != TBlobStreamMode.bmRead)
            {
                byte[] bytes = Memory;
                IntPtr data = Marshal.AllocHGlobal(System.Math.Max(bytes.Length, 1));
                try
                {
                    Marshal.Copy(bytes, 0, data, bytes.Length);
                    dataSet.Check(dataSet.DSCursor.PutBlob(buffer, (uint)field.FieldNo, 0, data, (uint)bytes.Length));
                }
                finally { Marshal.FreeHGlobal(data); }
                field.Modified = true;
                dataSet.DataEvent(TDataEvent.deFieldChange, field);
                modified = false;
            }
            base.Dispose();
        }
    }

    public partial class TCustomClientDataSet
    {
        /// <summary>Writes a constraint or default expression for the engine as an optional parameter of the base.</summary>
        internal void AddExpressionConstraint(TCustomClientDataSet DataSet, TExprParser Parser, string ExprText, string ErrorMessage, string FieldName, int FieldIndex, TConstraintType ConstraintType, bool Required)
        {
            Check(ExpressionAttr(Parser, ExprText, ErrorMessage, FieldName, FieldIndex, ConstraintType, Required,
                (name, type, size, value) => DataSet.DSBase.AddOptParameter(0, name, type, size, value)));
        }

        /// <summary>
        /// Hands a constraint or default expression, under its parameter name (BDEDEFAULT_X, BDEDOMAIN_X or
        /// BDERECORD_X), to Add: the base's optional parameters or a packet's attributes. An empty one is not handed.
        /// </summary>
        internal static ushort ExpressionAttr(TExprParser Parser, string ExprText, string ErrorMessage, string FieldName, int FieldIndex, TConstraintType ConstraintType, bool Required, Func<IntPtr, uint, uint, IntPtr, ushort> Add)
        {
            if (string.IsNullOrEmpty(ExprText)) return 0;
            int size = 8192;
            IntPtr mem = Marshal.AllocHGlobal(size);
            IntPtr name = Marshal.StringToHGlobalAnsi(ConstraintType == TConstraintType.ctDefault ? Elrevia.Vcl.DSIntf.Unit.szBDEDEFX
                : ConstraintType == TConstraintType.ctField ? Elrevia.Vcl.DSIntf.Unit.szBDEDOMX : Elrevia.Vcl.DSIntf.Unit.szBDERECX);
            try
            {
                Unit.AddSQLExprAttr(Parser, ExprText, ErrorMessage, FieldName, FieldIndex, ConstraintType, Required, mem, ref size);
                return Add(name, (uint)(Elrevia.Vcl.DSIntf.Unit.dsfldBYTES << 16) | Elrevia.Vcl.DSIntf.Unit.dsVaryingFldType, (uint)size, mem);
            }
            finally
            {
                Marshal.FreeHGlobal(name);
                Marshal.FreeHGlobal(mem);
            }
        }
    }
}
