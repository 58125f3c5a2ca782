/*
 * Extends a client dataset to hold provider delta packets, and builds a tree of these deltas that
 * mirrors a source dataset and its nested and detail datasets so a resolver can apply changes and
 * record errors. TPacketDataSet keeps two extra record buffers, allocated on open and freed on
 * close, which supply old and current values through SetAltRecBuffers; it can also redirect field
 * writes into the current-values buffer. TUpdateTree holds one delta per node. InitData binds each
 * node to its source dataset, and InitDelta loads each delta field's provider flags, origin and
 * streamed properties, then recurses into nested dataset fields. Each node's error dataset is
 * created on first use, either from the root delta or from the parent's error dataset, and
 * children are matched to fields and detail datasets by name.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Variants;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Contnrs;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBCommon;
using Elrevia.Vcl.DBClient;
using Elrevia.Vcl.DSIntf;

namespace Elrevia.Vcl.Provider
{
    public partial class TPacketDataSet: TCustomClientDataSet
    {
        /// <summary>
        /// Receives a copy of the current record when its update status is unmodified or deleted,
        /// and is passed as the old-value buffer to SetAltRecBuffers.
        /// </summary>
        internal IntPtr oldRecordBuffer; 
        /// <summary>
        /// Receives field writes while writingCurValues is set, and is the current-value buffer
        /// passed to SetAltRecBuffers; both buffers live from InternalOpen to InternalClose.
        /// </summary>
        internal IntPtr curValuesBuffer;
        /// <summary>
        /// Becomes non-zero only when UpdateAggregates(true) points it at curValuesBuffer;
        /// HasCurValues tests it and DataEvent resets it to zero.
        /// </summary>
        internal IntPtr currentRecordBuffer;
        internal bool useCurValues;
        internal bool writingCurValues;
        /// <summary>
        /// Set by any field write in dsNewValue state and cleared by the data events handled in
        /// DataEvent.
        /// </summary>
        internal bool newValuesModified;
        /// <summary>
        /// Reads the don't-include-metadata property and returns true when it is zero, so the
        /// result means metadata is included; StreamMetaData reads through it.
        /// </summary>
        internal bool SetFuncFilter()
        {
          bool result;
          IntPtr buffer;
          // A four-byte native buffer receives the property value and is freed even if the read
          // fails. The stored property means "don't include metadata", so its value is inverted.
          buffer = Marshal.AllocHGlobal(4);
          try {
            DSBase.GetProp(DSProp.dspropDONTINCLMETADATA, buffer);
            result = Marshal.ReadInt32(buffer) == 0;
          } finally {
            Marshal.FreeHGlobal(buffer);
          }
        return result;
        }

        internal void FetchPacketRecords(bool value)
        {
          // Stores the negation of value, so true writes 0 and false writes 1, matching the
          // inverted read in SetFuncFilter.
          DSBase.SetProp(DSProp.dspropDONTINCLMETADATA, Convert.ToUInt32(!value));
      
        }
      
        /// <summary>
        /// Backs the WritingCurValues setter: turning it on points currentRecordBuffer at the
        /// current-values buffer and initializes it, so HasCurValues becomes true; turning it off
        /// rebuilds the alternate buffers with the modified check.
        /// </summary>
        internal void UpdateAggregates([In] bool value)
        {
          if (value) {
            currentRecordBuffer = curValuesBuffer;
            InitRecord(currentRecordBuffer);
          }
          else
            InitAltRecBuffers(true);
          // From here on SetFieldData sends writes to curValuesBuffer instead of the record.
          writingCurValues = value;
        }
      
        protected internal override void DataEvent(TDataEvent Event, object Info)
        {
          UInt32 eventValue = unchecked((UInt32)(int)Event);
          // The unsigned compare keeps only events whose ordinal lies from deDataSetChange up to
          // but not including deLayoutChange; for these the current-values state is dropped before
          // the base class handles the event.
          if (eventValue >= unchecked((UInt32)(int)TDataEvent.deDataSetChange) && eventValue < unchecked((UInt32)(int)TDataEvent.deLayoutChange)) {
            newValuesModified = false;
            currentRecordBuffer = System.IntPtr.Zero;
          }
          base.DataEvent(Event, Info);
        }
      
        protected internal override object GetStateFieldValue(TDataSetState State, TField Field)
        {
          object result;
          // With UseCurValues on and current values present, a request for an old value returns
          // the current value instead, unless that value is clear; otherwise the requested state
          // is read normally.
          if (useCurValues && State == TDataSetState.dsOldValue && HasCurValues()) {
            result = base.GetStateFieldValue(TDataSetState.dsCurValue, Field);
            if (!Elrevia.Vcl.Variants.Unit.VarIsClear(result))
              return result;
          }
          result = base.GetStateFieldValue(State, Field);
          return result;
        }

        protected internal override void InternalClose()
        {
          // The base close runs first, then both alternate buffers are released; FreeRecordBuffer
          // takes them by reference.
          base.InternalClose();
          FreeRecordBuffer(ref oldRecordBuffer);
          FreeRecordBuffer(ref curValuesBuffer);
        }
      
        protected internal override void InternalOpen()
        {
          UInt32 semantics;
          IntPtr buffer;
          base.InternalOpen();
          // Both buffers are allocated after the base open and freed again by InternalClose.
          oldRecordBuffer = AllocRecordBuffer();
          curValuesBuffer = AllocRecordBuffer();
          buffer = Marshal.AllocHGlobal(4);
          try {
            DSBase.GetProp(DSProp.dspropMD_SEMANTICS, buffer);
            // Keeps only the bit selected by mask 8 from the metadata semantics and writes that
            // back, clearing every other bit.
            semantics = (UInt32)(Marshal.ReadInt32(buffer) & 8);
          } finally {
            Marshal.FreeHGlobal(buffer);
          }
          DSBase.SetProp(DSProp.dspropMD_SEMANTICS, semantics);
        }

        protected internal override void InternalInitRecord(nint Buffer)
        {
          base.InternalInitRecord(Buffer);
          int fieldCount = FieldCount;
          // Each field number from 1 to FieldCount is passed to PutBlank with the same arguments;
          // with no fields the loop does not run.
          for (int fieldNo = 1; fieldNo <= fieldCount; fieldNo++)
            DSBase.PutBlank(Buffer, 0, (UInt32)fieldNo, 2);
        }

        protected internal override void SetFieldData(TField Field, nint Buffer)
        {
          // Any write in dsNewValue state flags NewValuesModified, whichever buffer receives it.
          if (State == TDataSetState.dsNewValue)
            newValuesModified = true;
          // While writingCurValues is set, the value goes straight into curValuesBuffer through
          // the cursor, Check raises on a failing result, and the base path is skipped.
          if (writingCurValues)
            Check(DSCursor.PutField(curValuesBuffer, (UInt32)Field.FieldNo, Buffer));
          else
            base.SetFieldData(Field, Buffer);
        }

        protected internal bool WritingCurValues {
            get { return writingCurValues; }
            [param: In]
            set { UpdateAggregates(value); }
        }
      
        public TPacketDataSet(Component AOwner)
            : base(AOwner)
        {
          // Records are not fetched on demand.
          FetchOnDemand = false;
        }

        public void CreateFromDelta(TPacketDataSet Source)
        {
          IDSBase clone = default(IDSBase);
          // The clone is made and checked on Source, so a failing clone raises before this
          // dataset's DSBase is replaced and opened.
          Source.Check(Source.DSBase.Clone(2, unchecked((LongBool)(-1)), (LongBool)0, ref clone));
          DSBase = clone;
          Open();
        }

        public bool HasCurValues()
        {
          // True from UpdateAggregates(true) until DataEvent resets the pointer;
          // UpdateAggregates(false) leaves it as it is.
          return !(currentRecordBuffer == System.IntPtr.Zero);
        }

        public void InitAltRecBuffers([DefaultParameterValue(true)] bool CheckModified)
        {
          int recNo;
          TUpdateStatus us = UpdateStatus();
          // Only unmodified or deleted records are copied into oldRecordBuffer; for other statuses
          // it keeps its previous content.
          if (us == TUpdateStatus.usUnmodified || us == TUpdateStatus.usDeleted)
            GetCurrentRecord(oldRecordBuffer);
          // With CheckModified, an unmodified record moves to the next one, and the cursor stays
          // there only when that record is usModified; otherwise RecNo restores the saved
          // position. Example: at record 3, if record 4 is modified the cursor stays at 4.
          if (CheckModified && UpdateStatus() == TUpdateStatus.usUnmodified) {
            recNo = RecNo;
            Next();
            if (UpdateStatus() != TUpdateStatus.usModified)
              RecNo = recNo;
          }
          // An inserted record uses the active buffer as both old and new values; other records
          // use oldRecordBuffer as old.
          if (UpdateStatus() == TUpdateStatus.usInserted)
            SetAltRecBuffers(ActiveBuffer(), ActiveBuffer(), curValuesBuffer);
          else
            SetAltRecBuffers(oldRecordBuffer, ActiveBuffer(), curValuesBuffer);
        }

        public TUpdateKind UpdateKind()
        {
          // Unmodified and modified records both map to ukModify.
          switch (UpdateStatus()) {
            case TUpdateStatus.usInserted:
              return TUpdateKind.ukInsert;
            case TUpdateStatus.usDeleted:
              return TUpdateKind.ukDelete;
          }
          return TUpdateKind.ukModify;
        }

        [Browsable(false)]
        public bool NewValuesModified {
            get { return newValuesModified; }
        }
      
        [Browsable(false)]
        public bool StreamMetaData {
            // Reads and writes go through SetFuncFilter and FetchPacketRecords; true means
            // metadata is included.
            get { return SetFuncFilter(); }
            set { FetchPacketRecords(value); }
        }
      
        [Browsable(false)]
        public bool UseCurValues {
            // When true, GetStateFieldValue answers dsOldValue requests with current values where
            // they exist.
            get { return useCurValues; }
            set { useCurValues = value; }
        }
    }
      
    /// <summary>
    /// A value type: the tree's Data property returns a copy, so changing a member means assigning
    /// a whole value back through Data.
    /// </summary>
    public struct TSQLInfo
        {
            public bool IsSQLBased;
            public string QuoteChar;
            public string QuotedTable;
            public string QuotedTableDot;
            public bool Opened;
            public bool HasObjects;
        }
      
    public partial class TUpdateTree: IDisposable
        {
            /// <summary>
            /// The constructor creates this node's delta; InitDelta replaces it and frees the
            /// previous one unless the same object is passed.
            /// </summary>
            internal TPacketDataSet deltaDataSet;
        
            /// <summary>
            /// Stays null until CreateErrorDataSet first runs; HasErrors is true once it exists.
            /// </summary>
            internal TPacketDataSet errorDataSet;
        
            /// <summary>
            /// True when InitData opened the source itself, so that InitData(null) closes it again.
            /// </summary>
            internal bool sourceOpenedHere;
        
            internal TDataSet source;
        
            internal TUpdateTree parent;
        
            /// <summary>
            /// Holds the child nodes, read by index through Details and looked up by name
            /// elsewhere.
            /// </summary>
            internal TList details;
        
            internal TSQLInfo data;
        
            internal string name;
        
            protected internal bool Disposed_;
        
            internal int GetDetailCount()
            {
              return details.Count;
            }
        
            internal TUpdateTree GetDetail(int index)
            {
              // Returns null when the item is not a TUpdateTree.
              return details.get_Items(index) as TUpdateTree;
            }
        
            internal TPacketDataSet CreateErrorDataSet()
            {
              if (errorDataSet == null) {
                // The root builds its error dataset as a clone of its own delta's engine.
                if (Parent == null) {
                  errorDataSet = new TPacketDataSet(null );
                  errorDataSet.ObjectView = true;
                  errorDataSet.CreateFromDelta(Delta);
                }
                else {
                  // A child uses the nested dataset behind the field in the parent's error dataset
                  // that is named like this delta's DataSetField; reading Parent.ErrorDS creates
                  // the parent's error dataset first, and so on up to the root.
                  TField field = Parent.ErrorDS.FieldByName(Delta.DataSetField.FieldName);
                  errorDataSet = (TPacketDataSet)((TDataSetField)field).NestedDataSet;
                }
                // For both kinds, change logging is turned off so that rows written by
                // InitErrorPacket are not logged, and the auto-increment-disabled property is set
                // to 1.
                errorDataSet.LogChanges = false;
                errorDataSet.DSBase.SetProp(DSProp.dspropAUTOINC_DISABLED, Convert.ToUInt32(1));
              }
              return errorDataSet;
            }
        
            internal bool IsErrorDataSetCreated()
            {
              return errorDataSet != null;
            }
        
            internal bool CheckNestedSource()
            {
              // True only when a source is bound and that source is itself reached through a
              // dataset field.
              return Source != null && Source.DataSetField != null;
            }
        
            protected internal void RefreshData(TFetchOptions Options)
            {
              bool refreshed;
              refreshed = false;
              // Refreshes the whole record when foRecord is requested and the delta has records;
              // setting refreshed also suppresses the blob refresh and the locate below.
              if ((Options & TFetchOptions.foRecord) != 0 && Delta.RecordCount > 0) {
                refreshed = true;
                resolver.Provider.UpdateRecord(Source, Delta, false, true);
              }
              int lastIndex = Delta.FieldCount - 1;
              for (int i = 0; i <= lastIndex; i++) {
                TField field = Delta.Fields.get_Fields(i);
                // A blob refresh runs only for a blob field whose new value is null or an empty
                // array; the first such field refreshes the record, and later ones are skipped
                // because refreshed is then set.
                if (!refreshed && (Options & TFetchOptions.foBlobs) != 0 && (Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(field) as TField.FieldClass).IsBlob()) {
                  if (Elrevia.Vcl.Variants.Unit.VarIsNull(field.NewValue) || Elrevia.Vcl.Variants.Unit.VarIsArray(field.NewValue) && (field.NewValue as Array).Length == 0) {
                    refreshed = true;
                    resolver.Provider.UpdateRecord(Source, Delta, true, false);
                  }
                }
                // For nested dataset fields the source is positioned on the delta's record unless
                // a refresh already did so, then the child of the same name is handled.
                if (field is TDataSetField) {
                  if (!refreshed)
                    resolver.Provider.LocateRecord(Source, Delta);
                  TUpdateTree detail = GetDetailByName(field.FieldName);
                  if (detail != null) {
                    // A non-null new value means the child has its own delta records to refresh; a
                    // null one means the child's rows are fetched again through FetchDetails.
                    if (!Elrevia.Vcl.Variants.Unit.VarIsNull(field.NewValue)) {
                      if (detail.Delta.RecordCount > 0)
                        detail.RefreshData(Options);
                    }
                    else {
                      resolver.Provider.FetchDetails(detail.Source, detail.Delta);
                    }
                  }
                }
              }
            }
        
            /// <summary>
            /// Writes or updates the error row keyed by the engine record number of the delta's
            /// current record.
            /// </summary>
            protected internal void InitErrorPacket(EUpdateError E, TResolverResponse Response)
            {
              TPacketDataSet errorDS;
              uint recordNo = default(uint);
              errorDS = ErrorDS;
              // Ancestors are written first with no exception and rrSkip, so each one gets a
              // posted row holding only its record number; the call recurses up to the root.
              if (Parent != null) {
                Parent.InitErrorPacket(null, TResolverResponse.rrSkip);
              }
              // Syncs the delta's cursor before the engine record number is read.
              Delta.UpdateCursorPos();
              Delta.DSCursor.GetRecordNumber(ref recordNo);
              // An existing row for this record number is edited, otherwise a new one is appended,
              // so repeated errors on one record reuse its row.
              if (!errorDS.Locate("ERROR_RECORDNO", (object)(int)recordNo, default(TLocateOptions))) {
                errorDS.Append();
              }
              else {
                errorDS.Edit();
              }
              if (E == null) {
                // The rrSkip path sets only the first field and posts the row.
                if (Response == TResolverResponse.rrSkip) {
                  errorDS.SetFields(new object[] { recordNo });
                  errorDS.Post();
                }
                else {
                  // Without an exception the remaining five fields are set to zeros and empty
                  // strings.
                  errorDS.SetFields(new object[] { recordNo, (byte)0, String.Empty, String.Empty, (byte)0, (byte)0 });
                }
              }
              else {
                // With an exception the response is stored as its ordinal plus one, so ordinal 0
                // becomes 1, followed by the message, an empty string, 1 and the error code.
                errorDS.SetFields(new object[] { recordNo, (sbyte)(byte)Response + 1, E.Message, String.Empty, (byte)1, E.ErrorCode });
              }
            }
        
            protected internal void InitData(TDataSet ASource)
            {
              int i;
              TObjectList detailDataSets;
              TUpdateTree detail;
              // A null source unbinds every child first, then closes this source only if it was
              // opened here.
              if (ASource == null) {
                int lastIndex = details.Count - 1;
                for (i = 0; i <= lastIndex; i++) {
                  (details.get_Items(i) as TUpdateTree).InitData(null );
                }
                if (sourceOpenedHere)
                  source.Close();
                sourceOpenedHere = false;
              }
              else {
                source = ASource;
                // The source is opened here only when it has no fields yet, uses ObjectView and is
                // not unidirectional; a source that already has fields is left as it is.
                this.sourceOpenedHere = (source.FieldCount == 0) && source.ObjectView && !source.IsUniDirectional;
                if (sourceOpenedHere)
                  source.Open();
                // Each nested dataset field binds the child node of the same field name to its
                // nested dataset.
                if (source.ObjectView) {
                  int lastFieldIndex = source.FieldCount - 1;
                  for (i = 0; i <= lastFieldIndex; i++) {
                    TFieldType fieldType = source.Fields.get_Fields(i).DataType;
                    if (fieldType == TFieldType.ftDataSet) {
                      TDataSetField dataSetField = source.Fields.get_Fields(i) as TDataSetField;
                      detail = GetDetailByName(source.Fields.get_Fields(i).FieldName);
                      detail.InitData(dataSetField.NestedDataSet);
                    }
                  }
                }
                // Detail datasets linked to the source are matched to children by component Name;
                // the list does not own them, so freeing it leaves them intact.
                detailDataSets = new TObjectList(false);
                try {
                  source.GetDetailDataSets(detailDataSets);
                  int lastDetailIndex = detailDataSets.Count - 1;
                  for (i = 0; i <= lastDetailIndex; i++) {
                    detail = GetDetailByName((detailDataSets.get_Items(i) as TDataSet).Name);
                    detail.InitData(detailDataSets.get_Items(i) as TDataSet);
                  }
                } finally {
                  detailDataSets.Free();
                }
              }
            }
        
            protected internal void InitDelta(object ADelta)
            {
              // An active delta is cleared first, then the packet is loaded into the same dataset
              // and processed by the overload below.
              if (deltaDataSet.Active)
                Clear();
              deltaDataSet.Data = ADelta;
              InitDelta(deltaDataSet);
            }
        
            protected internal void InitDelta(TPacketDataSet ADelta)
            {
              const int varBoolean = 11;
              // A different previous delta is freed; passing the current one again keeps it.
              if (deltaDataSet != null && !Equals(deltaDataSet, ADelta)) {
                deltaDataSet.Free();
              }
              deltaDataSet = ADelta;
              deltaDataSet.LogChanges = false;
              bool hasKeyField;
              object value;
              int i;
              TPropReader reader;
              TMemoryStream stream;
              TFieldInfo fieldInfo = default(TFieldInfo);
              hasKeyField = false;
              stream = new TMemoryStream();
              try {
                int lastIndex = deltaDataSet.FieldCount - 1;
                for (i = 0; i <= lastIndex; i++) {
                  TField field = deltaDataSet.Fields.get_Fields(i);
                  value = deltaDataSet.InternalGetOptionalParam("PROVFLAGS", field.FieldNo);
                  if (!Elrevia.Vcl.Variants.Unit.VarIsNull(value) && !Elrevia.Vcl.Variants.Unit.VarIsClear(value)) {
                    // Only the low four bits become provider flags; for example, a stored 0x13
                    // gives 0x03.
                    field.ProviderFlags = (TProviderFlags)(Convert.ToByte(value) & 0x0F);
                  }
                  value = deltaDataSet.InternalGetOptionalParam("ORIGIN", field.FieldNo);
                  if (!Elrevia.Vcl.Variants.Unit.VarIsNull(value) && !Elrevia.Vcl.Variants.Unit.VarIsClear(value)) {
                    field.Origin = Convert.ToString(value);
                  }
                  value = deltaDataSet.InternalGetOptionalParam("SERVER_CALC", field.FieldNo);
                  // The field is marked with Tag 1 only when the parameter is a Variant of type
                  // varBoolean that holds true.
                  if (!Elrevia.Vcl.Variants.Unit.VarIsClear(value) && !Elrevia.Vcl.Variants.Unit.VarIsNull(value) && Elrevia.Vcl.Variants.Unit.VarType(value) == varBoolean && Convert.ToBoolean(value)) {
                    field.Tag = (sbyte)1;
                  }
                  value = deltaDataSet.InternalGetOptionalParam("FIELDPROPS", field.FieldNo);
                  if (!Elrevia.Vcl.Variants.Unit.VarIsNull(value) && !Elrevia.Vcl.Variants.Unit.VarIsClear(value) && Elrevia.Vcl.Variants.Unit.VarIsArray(value)) {
                    // The stream is sized to the array's length and rewound for each field; the
                    // property list is then read back into the field.
                    stream.Size = Elrevia.Vcl.Variants.Unit.VarArrayHighBound(value, 1) + 1;
                    stream.Position = 0;
                    // For a byte array with high bound 9, Size is 10 and all ten bytes are copied.
                    stream.Write((byte[])value, Convert.ToInt32(stream.Size));
                    stream.Position = 0;
                    value = Elrevia.Vcl.Variants.Unit.Null();
                    // Properties are read until the end-of-list marker and each is applied to the
                    // same field; the reader is freed even if a read fails.
                    reader = new TPropReader(stream, 1024);
                    try {
                      reader.ReadListBegin();
                      while (!reader.EndOfList()) {
                        reader.ReadProperty(deltaDataSet.Fields.get_Fields(i));
                      }
                    } finally {
                      reader.Free();
                    }
                  }
                  // Origin is reduced to the original field name when GetFieldInfo can parse it;
                  // otherwise the field name is used.
                  if (Elrevia.Vcl.DBCommon.Unit.GetFieldInfo(field.Origin, ref fieldInfo)) {
                    field.Origin = fieldInfo.OriginalFieldName;
                  }
                  else {
                    field.Origin = field.FieldName;
                  }
                  // Any field with pfInKey set counts as a key; when no field has it, the resolver
                  // picks key fields after InitTreeData.
                  if (((int)field.ProviderFlags & (1 << (int)TProviderFlag.pfInKey)) != 0) {
                    hasKeyField = true;
                  }
                  // A nested dataset field passes its nested packet dataset to the child of the
                  // same name, so each child finishes InitDelta, including its own resolver setup,
                  // before this node's InitTreeData runs.
                  if (Delta.Fields.get_Fields(i).DataType == TFieldType.ftDataSet ) {
                    TDataSetField dataSetField = Delta.Fields.get_Fields(i) as TDataSetField;
                    TUpdateTree detail = GetDetailByName(Delta.Fields.get_Fields(i).FieldName);
                    // A linked detail's records are no column of this source's table: no statement names them.
                    if (detail.Source != null && detail.Source.DataSetField == null) field.ProviderFlags = 0;
                    detail.InitDelta(dataSetField.NestedDataSet as TPacketDataSet);
                  }
                }
              } finally {
                stream.Free();
              }
              // Runs after every field and child has been processed.
              resolver.InitTreeData(this);
              if (!hasKeyField) {
                resolver.InitKeyFields(this, deltaDataSet);
              }
            }
        
            protected internal TSQLInfo Data {
                get { return data; }
                set { data = value; }
            }
        
            protected internal TPacketDataSet Delta {
                get { return deltaDataSet; }
            }
        
            protected internal int DetailCount {
                get { return GetDetailCount(); }
            }
        
            [IndexerName("Details")]
            protected internal TUpdateTree this[int Index] {
                get { return this.GetDetail(Index); }
            }
        
            protected internal TPacketDataSet ErrorDS {
                get { return CreateErrorDataSet(); }
            }
        
            protected internal bool HasErrors {
                get { return IsErrorDataSetCreated(); }
            }
        
            protected internal string Name {
                get { return name; }
                set { name = value; }
            }
        
            protected internal TUpdateTree Parent {
                get { return parent; }
            }
        
            protected internal TDataSet Source {
                get { return source; }
            }
        
            protected internal bool IsNested {
                get { return CheckNestedSource(); }
            }
        
                /// <summary>
                /// Each node starts with its own empty delta that shows object fields and hidden
                /// fields, an empty child list and an empty name.
                /// </summary>
                public TUpdateTree(TUpdateTree AParent, TCustomResolver AResolver)
                {
                  resolver = AResolver;
                  parent = AParent;
                  deltaDataSet = new TPacketDataSet(null );
                  deltaDataSet.ObjectView = true;
                  deltaDataSet.FieldDefs.HiddenFields = true;
                  details = new TList();
                  name = String.Empty;
                }
      
            public virtual void Dispose()
            {
              // The body runs once, and later calls do nothing; resolver data for the node is
              // released before Clear and before the child list is freed.
              if (!Disposed_) {
                if (resolver != null)
                  resolver.FreeTreeData(this);
                Clear();
                object list = details;
                Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref list);
                details = list as TList;
                // Only the root frees its delta; a child's delta is normally a nested dataset
                // taken from the parent's delta by InitDelta.
                if (Parent == null) {
                  object delta = deltaDataSet;
                  Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref delta);
                  deltaDataSet = delta as TPacketDataSet;
                }
                Disposed_ = true;
              }
            }

           /// <summary>
           /// These members forward object-helper operations to TObjectHelper, either for this
           /// instance or for a class reference.
           /// </summary>
           public void Free() { TObjectHelper.Free(this); }
           
           public  ClassReference ClassType() { return TObjectHelper.ClassType(this); }
           
           public static  string ClassName(UpdateTreeFactory Self) {  return TObjectHelper.ClassName((ClassReference)Self); }
           
           public static  bool ClassNameIs(UpdateTreeFactory Self , [In] string Name) {  return TObjectHelper.ClassNameIs((ClassReference)Self , Name); }
           
           public static  ClassReference ClassParent(UpdateTreeFactory Self) {  return TObjectHelper.ClassParent((ClassReference)Self); }
           
           public static  Type ClassInfo(UpdateTreeFactory Self) {  return TObjectHelper.ClassInfo((ClassReference)Self); }
           
           public static  bool InheritsFrom(UpdateTreeFactory Self , ClassReference AClass) {  return TObjectHelper.InheritsFrom((ClassReference)Self , AClass); }
           
           public static  System.Reflection.MemberInfo MethodAddress(UpdateTreeFactory Self , [In] string AName) {  return TObjectHelper.MethodAddress((ClassReference)Self , AName); }
           
           public static  string MethodName(UpdateTreeFactory Self , System.Reflection.MemberInfo ACode) {  return TObjectHelper.MethodName((ClassReference)Self , ACode); }
           
           public  object FieldAddress([In] string AName) {  return TObjectHelper.FieldAddress(this , AName); }
           
           public  void Dispatch(ref object Message) {  TObjectHelper.Dispatch(this , ref Message); }

            /// <summary>
            /// Reports whether a non-empty dataset has a nested dataset field whose new value is
            /// null or an empty array, at any depth; the first match ends the scan with true.
            /// </summary>
            private static bool HasNestedChanges(TDataSet dataSet)
            {
              bool result = false;
              if (dataSet.RecordCount != 0) {
                int lastIndex = dataSet.FieldCount - 1;
                for (int i = 0; i <= lastIndex; i++) {
                  TField field = dataSet.Fields.get_Fields(i);
                  result = field is TDataSetField
                    && (Elrevia.Vcl.Variants.Unit.VarIsNull(field.NewValue)
                      || Elrevia.Vcl.Variants.Unit.VarIsArray(field.NewValue) && (field.NewValue as Array).Length == 0
                      || HasNestedChanges(((TDataSetField)field).NestedDataSet));
                  if (result)
                    break;
                }
              }
              return result;
            }
    }
    /// <summary>
    /// Exposes TReader's ReadProperty so that InitDelta can apply a streamed property list to a
    /// delta field.
    /// </summary>
    internal class TPropReader: TReader
        {
            protected internal void ReadProperty(System.MarshalByRefObject AInstance)
            {
              base.ReadProperty(AInstance);
            }
        
                public TPropReader(TStream Stream, int BufSize)
                    : base(Stream, BufSize)
                {
                }
        }
}
