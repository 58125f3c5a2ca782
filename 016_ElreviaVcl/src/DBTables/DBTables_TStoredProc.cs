/*
 * Runs a stored procedure through BDE calls as a dataset and moves its parameters both ways.
 * Preparing fills Params from the server's parameter list when Params is empty, and otherwise
 * binds the existing entries. ExecProc, and opening through CreateHandle, bind the inputs and
 * execute the statement. GetResults then copies output values back out of one result buffer.
 * GetDbSession releases the statement handle, the descriptor arrays and that buffer, and every
 * reset of the name, overload or prepared state goes through it. Params are saved and loaded
 * through a ParamData stream property instead of the ordinary property.
 */
namespace Elrevia.Vcl.DBTables {
    using Elrevia.Delphi.System;
    using Elrevia.Vcl.BDE;
    using Elrevia.Vcl.BDEConst;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.Db;
    using Elrevia.Vcl.DBConsts;
    using Elrevia.Vcl.DBTables;
    using Elrevia.Vcl.Variants;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Holds one server parameter's name bytes and its bound field type. The struct's default
    /// ParamName is null, so __Initialize__ must run before the array is used. CloneParamName gives
    /// a copy its own array, so two copies no longer share one buffer.
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Auto)]
    public struct TServerDesc
    {
        public byte[] ParamName;
        
        public TFieldType BindType;
        
        public void __Initialize__()
        {
            ParamName = new byte[65];
        }
        
        public void CloneParamName()
        {
            ParamName = (byte[]) (this.ParamName.Clone());
        }
        
        static TServerDesc()
        {
            // Forces the class constructor of Unit to run before this type is used.
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
    
    public partial class TStoredProc : TDBDataSet
    {
        /// <summary>
        /// Backing field for StoredProcName; only SetProcName changes it once the component is set
        /// up.
        /// </summary>
        internal string storedProcName;
        
        internal TParams paramsCollection;
        
        /// <summary>
        /// Cleared by GetDbSession together with serverDescs whenever the prepared state is
        /// dropped.
        /// </summary>
        internal SPParamDesc[] paramDescs;
        
        internal TServerDesc[] serverDescs;
        
        /// <summary>
        /// Total byte size of resultBuffer. GetResults locates the null and truncation indicators
        /// by counting back from this end.
        /// </summary>
        internal int resultBufferSize;
        
        /// <summary>
        /// Unmanaged block holding the output values, with one 16-bit indicator per parameter at
        /// its tail; GetDbSession frees it and sets it to zero.
        /// </summary>
        internal IntPtr resultBuffer;
        
        internal ushort overloadValue;
        
        internal bool isPrepared;
        
        /// <summary>
        /// True only inside CopyParams, so preparing reads the parameter list but skips
        /// PrepareStatement.
        /// </summary>
        internal bool isCopyingParams;
        
        internal TParamBindMode bindMode;
        
        public TStoredProc(Component AOwner) : 
                base(AOwner)
        {
            this.paramsCollection = new TParams(this);
        }
        
        internal IntPtr ReadCursorLayout([In] bool i)
        {
            // Prepares first, which does nothing if already prepared, and then executes. When the
            // call on StoredProcName and "" returns 0, nothing runs and Zero is returned.
            if (0 != Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(this.StoredProcName, ""))
            {
                this.SetPrepared(true);
                return this.RunStatement(i);
            }
            else
            {
                return System.IntPtr.Zero;
            }
        }
        
        internal void GetDatabaseLocale()
        {
            TParam x = default(TParam);
            TFieldType d = default(TFieldType);
            SPParamDesc s = default(SPParamDesc);
            IntPtr h = default(IntPtr);
            
            // The procedure name is converted to the database locale with a limit of 64, the same
            // as in DescriptionsAvailable.
            string b = Unit.AnsiToNative(this.DBLocale, this.StoredProcName, 64);
            string k = default(string);
            // If the list cannot be opened, no params are added, no error is raised here, and
            // BindServerParams is not reached.
            if (Elrevia.Vcl.BDE.Unit.DbiOpenSPParamList(this.DBHandle, b, (LongBool)0, this.Overload, out h) 
                        == 0)
            {
                try
                {
                    // Each record read adds one TParam, and the loop ends at the first nonzero
                    // result from DbiGetNextRecord.
                    while (Elrevia.Vcl.BDE.Unit.DbiGetNextRecord(h, DBILockType.dbiNOLOCK, out s, IntPtr.Zero) 
                                == 0)
                    {
                        Unit.NativeToAnsi(this.DBLocale, s.szName, ref k);
                        // A result parameter the server reports with no name gets the SResultName
                        // resource string as its name, so ParamByName can still find it.
                        if (((TParamType) ((byte) ((uint) (s.eParamType))) == TParamType.ptResult) 
                                    && (0 == Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(k, "")))
                        {
                            k = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(BDEConst.Unit), "Elrevia.Vcl.BDEConst:SResultName");
                        }

                        // Codes below 25 index DataTypeMap directly; any other code becomes
                        // ftUnknown before the subtype checks below.
                        if (s.uFldType < 25)
                        {
                            d =Unit.DataTypeMap[s.uFldType];
                        }
                        else
                        {
                            d = TFieldType.ftUnknown;
                        }

                        switch (s.uFldType)
                        {
                            case 3:
                                // Subtypes 22 to 36 of code 3 index BlobTypeMap from zero; for
                                // example, subtype 25 uses entry 3.
                                if ((s.uSubType >= 22) && (s.uSubType <= 36))
                                {
                                    d =Unit.BlobTypeMap[s.uSubType - 22];
                                }

                                break;
                            case 7:
                                if ((s.uSubType == 21))
                                {
                                    d = TFieldType.ftCurrency;
                                }

                                break;
                        }

                        x = (this.paramsCollection as TCollection).Add() as TParam;
                        x.ParamType = ((TParamType) ((byte) ((uint) (s.eParamType))));
                        x.DataType = d;
                        x.Name = k;
                    }

                    // Runs after the whole list is read, so server binding sees every parameter at
                    // once.
                    this.BindServerParams();
                }
                finally
                {
                    // The parameter-list cursor is closed even when reading or binding throws.
                    Elrevia.Vcl.BDE.Unit.DbiCloseCursor(ref h);
                }
            }
        }
        
        internal void GetDbSession()
        {
            // Releases everything a prepare built; the Params entries themselves are kept. Because
            // resultBuffer is reset to zero here, a second call frees nothing twice.
            if (this.StmtHandle != System.IntPtr.Zero)
            {
                Elrevia.Vcl.BDE.Unit.DbiQFree(ref this.StatementHandle);
            }

            this.paramDescs =  null;
            this.serverDescs =  null;
            if (this.resultBuffer != System.IntPtr.Zero)
            {
                Unit.BufferList.FreeHGlobal(this.resultBuffer);
            }

            this.resultBuffer = System.IntPtr.Zero;
            this.isPrepared = false;
        }
        
        internal IntPtr RunStatement([In] bool i)
        {
            IntPtr j = System.IntPtr.Zero;
            IntPtr k;
            // k is an out argument of DbiQExec, so these starting values are overwritten. The
            // cursor comes back only when i is true.
            if (i)
            {
                k = j;
            }
            else
            {
                k = System.IntPtr.Zero;
            }

            // Inputs are bound before execution, and outputs are read right after it.
            this.BindParams();
            Unit.Check(Elrevia.Vcl.BDE.Unit.DbiQExec(this.StmtHandle, out k));
            try
            {
                this.GetResults();
            }
            finally
            {
                // A cursor opened by the server but not asked for is closed here.
                if (!i && k != System.IntPtr.Zero)
                {
                    Elrevia.Vcl.BDE.Unit.DbiCloseCursor(ref k);
                }
            }
            if (i)
            {
                j = k;
            }

            return j;
        }
        
        internal void ReadParams([In] TReader i)
        {
            // Consumes one value from the stream ahead of the collection, which WriteParams writes
            // directly.
            i.ReadValue();
            i.ReadCollection(this.Params);
        }
        
        internal void AssignParams([In] TParams i)
        {
            // Only allowed while the dataset is inactive. A prepared procedure is unprepared and
            // prepared again, so server binding is rebuilt for the new entries.
            this.CheckInactive();
            if (this.Prepared)
            {
                this.SetPrepared(false);

                (this.paramsCollection as TCollection).Assign(i);
                this.SetPrepared(true);
            }
            else
            {

                (this.paramsCollection as TCollection).Assign(i);
            }
        }
        
        internal void WriteParams([In] TWriter i)
        {

            i.WriteCollection(this.Params);
        }
        
        protected internal override void PSExecute()
        {
            this.ExecProc();
        }

        protected internal override string PSGetTableName()
        {

            return base.PSGetTableName();
        }

        protected internal override TParams PSGetParams()
        {
            return this.Params;
        }
        
        protected internal override void PSSetCommandText([In] string CommandText)
        {
            // The name changes only when the call on CommandText and "" returns nonzero; otherwise
            // the current StoredProcName stays.
            if ((0 != Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(CommandText, "")))
            {
                this.StoredProcName = CommandText;
            }
        }
        
        protected internal override void PSSetParams([In] TParams AParams)
        {
            // An empty AParams leaves the current entries in place, but the dataset is closed in
            // either case.
            if ((AParams as TCollection).Count > 0)
            {

                (this.Params as TCollection).Assign(AParams);
            }

            this.Close();
        }
        
        protected internal override IntPtr CreateHandle()
        {
            // Passing true keeps the cursor the execution returns, and that cursor becomes the
            // dataset's handle.
            return this.ReadCursorLayout(true);
        }
        
        protected internal override void DefineProperties([In] TFiler Filer)
        {
            FilerState state = default(FilerState);
            state.Filer = Filer;
            base.DefineProperties(state.Filer);
            // ParamData is written only when ParamsDifferFromAncestor says the params differ.
            state.Filer.DefineProperty("ParamData", new TReaderProc(this.ReadParams), new TWriterProc(this.WriteParams), ParamsDifferFromAncestor(this, ref state));
        }
        
        protected internal override void Disconnect()
        {
            // Closing comes before UnPrepare, because SetPrepared raises an error while Handle is
            // nonzero.
            this.Close();
            this.UnPrepare();
        }
        
        protected internal ushort GetParamsCount()
        {
            // Count is cut to 16 bits, so 65536 entries would report 0.
            return ((ushort) ((this.paramsCollection as TCollection).Count));
        }
        
        protected internal void SetOverLoad([In] ushort Value)
        {
            // While bit 2 of ComponentState is set, the value is only stored. Otherwise a changed
            // value drops the prepared state and clears Params, so the next prepare reads the list
            // for the new overload.
            if (0 == ((int) (TComponentHelper.get_ComponentState(this)) & 2))
            {
                this.CheckInactive();
                if ((Value != this.Overload))
                {
                    this.overloadValue = Value;
                    this.GetDbSession();
                    (this.paramsCollection as TCollection).Clear();
                }
            }
            else
            {
                this.overloadValue = Value;
            }
        }
        
        protected internal void SetProcName([In] string Value)
        {
            // Same rule as SetOverLoad: a changed name while bit 2 is clear frees prepared state
            // and empties Params. An equal name changes nothing.
            if (0 == ((int) (TComponentHelper.get_ComponentState(this)) & 2))
            {
                this.CheckInactive();
                if ((0 != Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(Value, this.storedProcName)))
                {
                    this.storedProcName = Value;
                    this.GetDbSession();
                    (this.paramsCollection as TCollection).Clear();
                }
            }
            else
            {
                this.storedProcName = Value;
            }
        }
        
        protected internal void SetPrepared(bool Value)
        {
            // Changing the prepared state of an open dataset raises SDataSetOpen before anything
            // else runs.
            if ((this.Handle != System.IntPtr.Zero))
            {
                Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(DBConsts.Unit), "Elrevia.Vcl.DBConsts:SDataSetOpen"), this);
            }

            if ((Prepared != Value))
            {
                if (Value)
                {
                    try
                    {
                        // Empty Params are loaded from the server, and existing entries are only
                        // bound, so entries the caller set keep their values.
                        if ((this.paramsCollection as TCollection).Count == 0)
                        {
                            this.GetDatabaseLocale();
                        }
                        else
                        {
                            this.BindServerParams();
                        }

                        if ((!this.isCopyingParams))
                        {
                            this.PrepareStatement();
                        }

                        this.isPrepared = true;
                    }
                    catch (Exception ex)
                    {
                        // The thrown object is kept in a static field and half-built state is
                        // released before the original exception is rethrown.
                        object wrapped = ex is RuntimeWrappedException ? ((RuntimeWrappedException) ex).WrappedException : ex;
                        Elrevia.Delphi.System.Unit.__n27183e02080b4dd4d85181a9 = wrapped;
                        this.GetDbSession();
                        throw;
                    }
                }
                else
                {
                    this.GetDbSession();
                }
            }
        }
        
        protected internal void SetPrepare([In] bool Value)
        {
            if (Value)
            {
                this.Prepare();
            }
            else
            {
                this.UnPrepare();
            }
        }
        
        public override void Dispose()
        {
            // Disposed_ makes repeated calls do nothing. Disconnect runs before the params
            // collection is freed, because unpreparing still reads it.
            if (!this.Disposed_)
            {
                base.Destroying();
                this.Disconnect();

                (this.paramsCollection as TCollection).Free();
                base.Dispose();
                this.Disposed_ = true;
            }
        }
        
        public void CopyParams([In] TParams Value)
        {
            // With no params and no prepare, the procedure is prepared only to read its parameter
            // list, then unprepared. The list copied into Value also stays in this component's
            // Params, because GetDbSession does not clear them.
            if (((!this.Prepared) 
                        && ((this.paramsCollection as TCollection).Count == 0)))
            {
                try
                {
                    this.isCopyingParams = true;
                    this.Prepare();

                    (Value as TCollection).Assign(this.paramsCollection);
                }
                finally
                {
                    this.UnPrepare();
                    this.isCopyingParams = false;
                }
            }
            else
            {

                (Value as TCollection).Assign(this.paramsCollection);
            }
        }
        
        public bool DescriptionsAvailable()
        {
            // Flag 8 is set only while the list is probed, and the finally block clears it even if
            // opening throws.
            this.SetDBFlag(8, true);
            bool user;
            try
            {
                IntPtr h;
                string b = Unit.AnsiToNative(this.DBLocale, this.StoredProcName, 64);
                // Success means the server could open the list for this name and overload. The
                // cursor is closed at once, and no params are read.
                user = 0 == Elrevia.Vcl.BDE.Unit.DbiOpenSPParamList(this.DBHandle, b, (LongBool)0, this.Overload, out h);
                if (user)
                {
                    Elrevia.Vcl.BDE.Unit.DbiCloseCursor(ref h);
                }
            }
            finally
            {
                this.SetDBFlag(8, false);
            }

            return user;
        }
        
        public void ExecProc()
        {
            this.CheckInactive();
            // Flag 7 surrounds the run, and false tells RunStatement to close any cursor the call
            // opens.
            this.SetDBFlag(7, true);
            try
            {
                this.ReadCursorLayout(false);
            }
            finally
            {
                this.SetDBFlag(7, false);
            }
        }
        
        public TParam ParamByName([In] string Value)
        {
            return this.paramsCollection.ParamByName(Value);
        }
        
        public void Prepare()
        {
            // Flag 6 is set before preparing; UnPrepare clears it after the prepared state is
            // dropped.
            this.SetDBFlag(6, true);
            this.SetPrepared(true);
        }
        
        public void GetResults()
        {
            TParam j = default(TParam);
            int x, b, m;
            
            if ((this.resultBuffer != System.IntPtr.Zero))
            {
                IntPtr n = this.resultBuffer;
                int v = 0;
                // Walks Params in order with a pointer n that moves through the buffer in step
                // with the index, so every entry moves the pointer, inputs included.
                m = (this.paramsCollection as TCollection).Count-1;
                x = v;
                if ((m >= x))
                {
                    m = m + 1;
                    do
                    {
                        j = this.Params[x];
                        
                        switch (j.ParamType)
                        {
                            case TParamType.ptOutput:
                            case TParamType.ptInputOutput:
                            case TParamType.ptResult:
                                switch (j.DataType)
                                {
                                    case TFieldType.ftString:
                                    case TFieldType.ftFixedChar:

                                        b = 0;
                                        // The string's length is counted up to its zero byte, and
                                        // only those bytes are converted from the native locale in
                                        // place.
                                        while ((Marshal.ReadByte(n, b) != 0))
                                        {
                                            b=b+1;
                                        }

                                        Unit.NativeToAnsiBuf(this.Locale, n, n, b);
                                        break;
                                }

                                // Indicators are 16-bit values stored backward from the end, one
                                // per param. With resultBufferSize 100, param 0 reads offset 98
                                // and param 1 reads offset 96.
                                IntPtr l = this.resultBuffer + (this.resultBufferSize - (2 * (x + 1)));
                                ushort k = (ushort)Marshal.ReadInt16(l);
                                // 65535 sets the value to Null, 65534 raises STruncationError with
                                // the param name, and any other value copies the data at n.
                                if ((k == 65535))
                                {
                                    j.Value = Variants.Unit.Null();
                                }
                                else
                                {
                                    if ((k == 65534))
                                    {
                                        string d = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(BDEConst.Unit), "Elrevia.Vcl.BDEConst:STruncationError");
                                        object[] args = new Object[1] { j.Name };
                                        Db.Unit.DatabaseErrorFmt(d, args, null);
                                    }
                                    else
                                    {
                                        j.SetData(n);
                                    }
                                }

                                break;
                        }

                        switch (j.DataType)
                        {
                            case TFieldType.ftString:
                            case TFieldType.ftFixedChar:
                                // String slots always take 255 bytes, whatever their actual
                                // length. Other types move by GetParamSize.
                                n = n + 255;
                                break;
                            default:
                                n = n + Unit.GetParamSize(this.Params[x]);
                                break;
                        }

                        x=x+1;
                    } while ((x != m));
                }
            }
        }
        
        public void UnPrepare()
        {
            this.SetPrepared(false);
            // The flag is cleared only after SetPrepared returns, so it stays set if that call
            // raises.
            this.SetDBFlag(6, false);
        }

        [Browsable(false)]
        public IntPtr Handle
        {
            get
            {
                return this.GetHandle();
            }
        }

        [Browsable(false)]
        public ushort ParamCount
        {
            get
            {
                return this.GetParamsCount();
            }
        }

        [Browsable(false)]
        public IntPtr StmtHandle
        {
            get
            {
                return base.StmtHandle;
            }
            set
            {
                base.StmtHandle = value;
            }
        }

        [Browsable(false)]
        public bool Prepared
        {
            get
            {
                return this.isPrepared;
            }
            set
            {
                this.SetPrepare(value);
            }
        }

        [Browsable(true)]
        public string StoredProcName
        {
            get
            {
                return this.storedProcName;
            }
            set
            {
                this.SetProcName(value);
            }
        }

        [Browsable(true)]
        [DefaultValue(((short) (0)))]
        public ushort Overload
        {
            get
            {
                return this.overloadValue;
            }
            set
            {
                this.SetOverLoad(value);
            }
        }

        public TParams Params
        {
            get
            {
                return this.paramsCollection;
            }
            set
            {
                this.AssignParams(value);
            }
        }
        
        /// <summary>
        /// Params are persisted through the ParamData property in DefineProperties.
        /// </summary>
        public bool stored_Params()
        {
            return false;
        }

        [DefaultValue(((short) (0)))]
        [Browsable(true)]
        public TParamBindMode ParamBindMode
        {
            get
            {
                return this.bindMode;
            }
            set
            {
                this.bindMode = value;
            }
        }

        [Browsable(true)]
        public TDataSetUpdateObject UpdateObject
        {
            get
            {
                return base.UpdateObject;
            }
            set
            {
                base.UpdateObject = value;
            }
        }
        
        static TStoredProc()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
        
        private static bool ParamsDifferFromAncestor([In] TStoredProc i, [In] ref FilerState j)
        {
            // With an ancestor, params are stored when they differ from the ancestor's. Without
            // one, they are stored only when there are any.
            if ((j.Filer.Ancestor != null))
            {
                return !i.paramsCollection.IsEqual((j.Filer.Ancestor as TStoredProc).paramsCollection);
            }
            else
            {

                return (i.paramsCollection as TCollection).Count > 0;
            }
        }
    }
}
