/*
 * Connects a client dataset to an in-memory record store reached through the IDSBase and IDSCursor
 * interfaces, and moves data between that store and the TDataSet record-buffer model. Filters are
 * attached to the cursor either as a parsed expression or as a callback into DoFilterRecord; both
 * first pull pending provider records through FetchNextPacketIfNeeded. InitBufferLayout computes
 * the offsets of each record buffer, and UpdateAggregateFlags and SyncToMasterRecord later read
 * through those offsets. Aggregates, group lists, data packets and store properties are all held
 * in the fields declared here. Many methods call DSCursor or DSBase directly, so those handles
 * must exist first.
 */
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBCommon;
using Elrevia.Vcl.DSIntf;
using Elrevia.Vcl.Midas;
using Elrevia.Vcl.Provider;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Variants;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using TBitset = Elrevia.Vcl.Classes.TBits;
using ClassesUnit = Elrevia.Vcl.Classes.Unit;
using DbUnit = Elrevia.Vcl.Db.Unit;
using DSIntfUnit = Elrevia.Vcl.DSIntf.Unit;
using SystemUnit = Elrevia.Delphi.System.Unit;
using SysUtilsUnit = Elrevia.Vcl.SysUtils.Unit;
using VariantUnit = Elrevia.Vcl.Variants.Unit;

namespace Elrevia.Vcl.DBClient
{
	public partial class TCustomClientDataSet : TDataSet
	{
		/// <summary>
		/// Holds one TList per grouping level. FreeChildLists frees each non-null entry and empties
		/// the list but keeps the list itself.
		/// </summary>
		internal TList GroupLists;

		/// <summary>
		/// Marks changed fields. UpdateAggregates tests it against each aggregate's dependent
		/// fields and then clears every bit.
		/// </summary>
		internal TBitset ChangedFields;

		internal bool AggregatesBuilt;

		/// <summary>
		/// Bytes reserved at the end of each record buffer for aggregate slots; it is the last term
		/// of totalBufferSize.
		/// </summary>
		internal int AggregateBufferSize;

		/// <summary>
		/// Start of the grouping-level area: BookmarkOffset plus BookmarkSize.
		/// </summary>
		internal int bookmarkOffset;

		/// <summary>
		/// Start of the aggregate area. Each aggregate's RecBufOfs is added to it to find that
		/// aggregate's flag byte.
		/// </summary>
		internal int aggregateOffset;

		/// <summary>
		/// Bytes placed between the bookmark area and the aggregate area.
		/// </summary>
		internal int MaxGroupingLevel;

		/// <summary>
		/// ResetAggregates clears each entry's AggHandle and InUse, and UpdateAggregates fires
		/// their OnUpdate handlers.
		/// </summary>
		internal TAggregates Aggregates2;

		internal bool AggregatesEnabled;

		internal TDBBufferList bufferList;

		internal string CommandString;

		internal bool PersistOnClose;

		internal TDSBaseWrapper DSBaseHolder;

		/// <summary>
		/// Created on demand by both filter setters, which write the handles returned by the cursor
		/// into it; the GetCursor* accessors return zero or null while it is null.
		/// </summary>
		internal TCursorWrapper CursorHolder;

		internal TDataSetOptions Options;

		internal IDSCursor Cursor;

		/// <summary>
		/// When set, CheckProviderEof copies its end-of-data state instead of using the local
		/// cache.
		/// </summary>
		internal TCustomClientDataSet CloneOrigin;

		internal TCustomClientDataSet DeltaDataSet;

		/// <summary>
		/// Packet used by GetDataPacket and GetDataPacketSize while inactive; FreePacketBuffer
		/// releases its memory.
		/// </summary>
		internal TDataPacketWrapper DataPacket;

		/// <summary>
		/// Holds the last delta streamed by GetDelta. The previous delta is freed on each call, so
		/// only the newest one stays alive.
		/// </summary>
		internal TDataPacketWrapper DataPacketHolder;

		internal TParams CommandParams;

		internal TIndexDefs indexDefs;

		/// <summary>
		/// Returned by GetAlternateText when DescendingOrder is set and by GetOtherText otherwise,
		/// so exactly one of the two yields it.
		/// </summary>
		internal string ActiveIndexName;

		internal string LoadedFileName;

		/// <summary>
		/// Record being tested by DoFilterRecord; TryGetActiveBuffer returns it in dsFilter state.
		/// </summary>
		internal IntPtr filterRecordBuffer;

		internal int GroupingDepth;

		/// <summary>
		/// Sized to BookmarkSize by InitBufferLayout. SyncToMasterRecord keeps the master's last
		/// bookmark here to detect when the master moves.
		/// </summary>
		internal byte[] bookmarkData;

		internal TMasterDataLink MasterLink;

		internal int[] indexFieldNumbers;

		internal TKeyBuffer[] KeyBuffers;

		internal TKeyIndex CurrentKeyIndex;

		internal IntPtr AltRecBufferNew;

		internal IntPtr AltRecBufferOld;

		internal IntPtr AltRecBufferCur;

		internal int ChangeTally;

		internal int MinGroupLevel;

		internal IAppServer AppServerRef;

		internal string LastProviderName;

		internal TCustomRemoteServer RemoteServerRef;

		/// <summary>
		/// Records requested per packet by FetchPacketRecords(false); zero blocks both on-demand
		/// and partial fetches.
		/// </summary>
		internal int NestedSourceState;

		internal int reconcileCount;

		internal int HighestGroupLevel;

		/// <summary>
		/// RefreshRowRequest follows this chain up to its root, and SyncToMasterRecord reads this
		/// dataset's bookmark.
		/// </summary>
		internal TCustomClientDataSet MasterDataSet;

		internal ushort KeyLength;

		/// <summary>
		/// Receives the cursor's iRecBufSize, the first region of every record buffer.
		/// </summary>
		internal int KeyFieldCount2;

		/// <summary>
		/// Offset of the bookmark inside a record buffer. SyncToMasterRecord also reads it from the
		/// master.
		/// </summary>
		internal int BookmarkOffset;

		internal int RecInfoOffset;

		internal int totalBufferSize;

		internal bool IsReadOnly;

		internal bool DescendingOrder;

		internal bool IsWritable;

		internal bool Reconciling;

		internal bool IsOpen;

		internal bool LoadingFromFile;

		internal bool ProviderAtEof;

		internal bool FetchOnDemandFlag;

		internal bool StoreDefinitions;

		internal bool CursorOpened;

		internal TReconcileErrorEvent ReconcileErrorHandler;

		internal TUpdateStatusSet UpdateStatusFlags;

		internal TRemoteEvent BeforeApplyUpdatesHandler;

		internal TRemoteEvent AfterApplyUpdatesHandler;

		internal TRemoteEvent BeforeGetRecordsHandler;

		internal TRemoteEvent AfterGetRecordsHandler;

		internal TRemoteEvent onBeforeExecute;

		internal TRemoteEvent onAfterExecute;

		internal TRemoteEvent onBeforeApplyUpdates;

		internal TRemoteEvent onAfterApplyUpdates;

		internal TRemoteEvent BeforeGetParamsHandler;

		internal TRemoteEvent AfterGetParamsHandler;

		internal TConnectionBroker ConnectionBroker2;

		/// <summary>
		/// Any existing expression filter is dropped first, so filters never stack. With null or
		/// empty text the method only drops, which leaves no expression filter.
		/// </summary>
		internal void SetExprFilter([In] string text, TFilterOptions options)
		{
			if (ExprFilter != IntPtr.Zero)
				DSCursor.DropFilter(ExprFilter);
			if (CursorHolder == null)
				CursorHolder = new TCursorWrapper();
			if (!string.IsNullOrEmpty(text))
			{
				// The parser compiles the text into a block of filter bytes.
				TExprParser parser = new TExprParser(this, text, options, (TParserOptions)1, "", (TBits)null, DSIntfUnit.FieldTypeMap);
				try
				{
					FetchNextPacketIfNeeded();
					// AddFilter takes a native pointer, so the bytes are copied to unmanaged
					// memory. The finally frees that memory whether AddFilter succeeds or Check
					// throws.
					IntPtr filterData = Marshal.AllocHGlobal(parser.DataSize);
					try
					{
						Marshal.Copy(parser.FilterData, 0, filterData, parser.DataSize);
						Check(DSCursor.AddFilter(filterData, (uint)parser.DataSize, ref CursorHolder.fo));
					}
					finally
					{
						Marshal.FreeHGlobal(filterData);
					}
				}
				finally
				{
					parser.Free();
				}
			}
		}

		/// <summary>
		/// Replaces any previous callback filter with one that calls DoFilterRecord for each record
		/// the cursor tests.
		/// </summary>
		internal void SetFuncFilter()
		{
			if (FuncFilter != IntPtr.Zero)
				DSCursor.DropFilter(FuncFilter);
			FetchNextPacketIfNeeded();
			if (CursorHolder == null)
				CursorHolder = new TCursorWrapper();
			Check(DSCursor.AddFilterCallBack(0u, new pfDSFilter(DoFilterRecord), ref CursorHolder.b));
		}

		/// <summary>
		/// Callback used by the store to fill calculated fields. The temporary dsInternalCalc state
		/// is restored in finally. Any exception is caught and stored in, then cleared from, a
		/// SystemUnit field, so it never reaches the caller, and the result is always 0.
		/// </summary>
		internal ushort CalculateFieldsSafe(int clientData, IntPtr recordBuffer)
		{
			try
			{
				TDataSetState savedState = base.SetTempState(TDataSetState.dsInternalCalc);
				try
				{
					CalculateFields(recordBuffer);
				}
				finally
				{
					base.RestoreState(savedState);
				}
			}
			catch (System.Exception e)
			{
				object exceptObject = e is RuntimeWrappedException ? ((RuntimeWrappedException)e).WrappedException : e;
				SystemUnit.__n27183e02080b4dd4d85181a9 = exceptObject;
				SystemUnit.__n27183e02080b4dd4d85181a9 = null;
			}
			return 0;
		}

		/// <summary>
		/// Reads three optional per-field parameters from the store and applies them to each field.
		/// A null or clear variant leaves that property untouched. One memory stream is reused for
		/// every field and cleared after each use.
		/// </summary>
		internal void ReadFieldProperties()
		{
			object value;
			TPropReader reader;
			TMemoryStream stream = new TMemoryStream();
			try
			{
				int count = base.FieldCount;
				for (int i = 0; i < count; i++)
				{
					if (base.Fields.get_Fields(i) is TObjectField)
					{
						// Object fields are resolved before their own parameters are read.
						ResolveObjectFields(this, base.Fields.get_Fields(i) as TObjectField);
					}
					value = InternalGetOptionalParam("ORIGIN", base.Fields.get_Fields(i).FieldNo);
					if (!VariantUnit.VarIsNull(value) && !VariantUnit.VarIsClear(value))
					{
						base.Fields.get_Fields(i).Origin = VariantUnit.VarToStr(value);
					}
					value = InternalGetOptionalParam("PROVFLAGS", base.Fields.get_Fields(i).FieldNo);
					if (!VariantUnit.VarIsNull(value) && !VariantUnit.VarIsClear(value))
					{
						// The integer is passed through a SystemUnit helper and narrowed to a byte
						// before it becomes ProviderFlags.
						int flags = VariantHelper.op_Implicit(value);
						base.Fields.get_Fields(i).ProviderFlags = (TProviderFlags)(int)(byte)
							SystemUnit.__n6ffda8d2dab056e496fa4ef9((ulong)(uint)flags, 1, 0, 4, 0);
					}
					value = InternalGetOptionalParam("FIELDPROPS", base.Fields.get_Fields(i).FieldNo);
					if (!VariantUnit.VarIsNull(value) && !VariantUnit.VarIsClear(value) && VariantUnit.VarIsArray(value))
					{
						// FIELDPROPS must be an array variant. Its bytes are written to the stream
						// and the stream is rewound, then the reader applies each stored property
						// to the field until the list ends.
						byte[] props = VariantHelper.op_Implicit(value);
						((TStream)stream).Size = (long)(props == null ? 0 : props.Length);
						((TStream)stream).Position = 0L;
						((TStream)stream).Write(props, (int)((TStream)stream).Size);
						((TStream)stream).Position = 0L;
						value = VariantUnit.Null();
						reader = new TPropReader(stream, 1024);
						try
						{
							reader.ReadListBegin();
							while (!reader.EndOfList())
							{
								reader.ReadProperty(base.Fields.get_Fields(i));
							}
						}
						finally
						{
							stream.Clear();
							((TFiler)reader).Free();
						}
					}
				}
			}
			finally
			{
				((TStream)stream).Free();
			}
		}

		/// <summary>
		/// Does nothing unless the master link is active and names at least one field.
		/// </summary>
		internal void RefreshDetailRanges()
		{
			if (((TDataLink)MasterLink).Active && ((TList)MasterLink.Fields).Count > 0)
			{
				SetLinkRanges(MasterLink.Fields);
				SetCursorRange();
				if (FetchOnDemand)
					CheckDetailRecords();
			}
		}

		/// <summary>
		/// Fetches only when an app server exists, the provider is not at end of data,
		/// fetch-on-demand is on and the packet size is nonzero. It then requests all remaining
		/// records.
		/// </summary>
		internal void FetchNextPacketIfNeeded()
		{
			if (HasAppServer && !ProviderEOF && FetchOnDemandFlag && NestedSourceState != 0)
				FetchPacketRecords(true);
		}

		internal void FreeChildLists()
		{
			if (GroupLists != null)
			{
				int count = GroupLists.Count;
				for (int i = 0; i < count; i++)
				{
					if (GroupLists.get_Items(i) != null)
						(GroupLists.get_Items(i) as TList).Free();
				}
				GroupLists.Clear();
			}
		}

		internal void FreePacketBuffer()
		{
			if (DataPacket != null)
				DSIntfUnit.FreeDataPacket(ref DataPacket.DataPacket);
		}

		/// <summary>
		/// Cursor handles are dropped only when a cursor exists, but AggHandle and InUse are reset
		/// in every case. Aggregate field handles are freed and set to null.
		/// </summary>
		internal void ResetAggregates()
		{
			int count = Aggregates2.Count;
			for (int i = 0; i < count; i++)
			{
				if (Aggregates2[i].AggHandle != 0 && DSCursor != null)
					DSCursor.DropAggregate(Aggregates2[i].AggHandle);
				Aggregates2[i].AggHandle = 0;
				Aggregates2[i].InUse = false;
			}
			TAggregateField field;
			count = base.AggFields.Count;
			for (int i = 0; i < count; i++)
			{
				field = (TAggregateField)base.AggFields.get_Fields(i);
				if (field.Handle != null)
				{
					(field.Handle as TAggregate).Free();
					field.Handle = null;
				}
			}
			AggregatesBuilt = false;
		}

		/// <summary>
		/// The object is created from a class id and an interface id. The as cast yields null if
		/// the result is not an IDSBase.
		/// </summary>
		internal IDSBase CreateDSBase()
		{
			object instance;
			DSIntfUnit.CreateDbClientObject(SysUtilsUnit.StringToGUID(DSIntfUnit.CLSID_DSBase), SysUtilsUnit.StringToGUID("{9E8D2FA2-591C-11D0-BF52-0020AF32BD64}"), out instance);
			return instance as IDSBase;
		}

		/// <summary>
		/// With a source the new cursor clones it; otherwise it is opened on DSBase.
		/// </summary>
		internal IDSCursor CreateCursorClone(IDSCursor source)
		{
			IDSCursor cursor;
			object instance;
			DSIntfUnit.CreateDbClientObject(SysUtilsUnit.StringToGUID(DSIntfUnit.CLSID_DSCursor), SysUtilsUnit.StringToGUID("{9E8D2FA4-591C-11D0-BF52-0020AF32BD64}"), out instance);
			cursor = instance as IDSCursor;
			if (source != null)
				Check(cursor.CloneCursor(source));
			else
				Check(cursor.InitCursor(DSBase));
			return cursor;
		}

		/// <summary>
		/// Wide strings get a fixed type code; every other type is mapped through FieldTypeMap.
		/// Wide sizes are doubled: size 20 gives iUnits1 40. For BCD, precision must be 1 to 32 or
		/// it becomes 32 (precision 0 or 40 gives 32), and size goes to iUnits2. Types not listed
		/// leave the units unchanged.
		/// </summary>
		internal void FillFieldDesc(ref DSFLDDesc desc, [In] string name, TFieldType fieldType, int size, int precision, bool calculated, TFieldAttributes attributes)
		{
			desc.szName = name;
			if (fieldType == TFieldType.ftWideString)
				desc.iFldType = 4103;
			else
				desc.iFldType = DSIntfUnit.FieldTypeMap[(int)fieldType];
			desc.iFldSubType = DSIntfUnit.FldSubTypeMap[(int)fieldType];
			desc.bCalculated = (LongBool)(calculated ? -1 : 0);
			desc.iFldAttr = (int)attributes;
			switch (fieldType)
			{
				case TFieldType.ftString:
				case TFieldType.ftBytes:
				case TFieldType.ftVarBytes:
				case TFieldType.ftBlob:
				case TFieldType.ftMemo:
				case TFieldType.ftGraphic:
				case TFieldType.ftFmtMemo:
				case TFieldType.ftParadoxOle:
				case TFieldType.ftDBaseOle:
				case TFieldType.ftTypedBinary:
				case TFieldType.ftFixedChar:
				case TFieldType.ftADT:
				case TFieldType.ftArray:
				case TFieldType.ftDataSet:
				case TFieldType.ftOraBlob:
				case TFieldType.ftOraClob:
				case TFieldType.ftGuid:
					desc.iUnits1 = size;
					break;
				case TFieldType.ftWideString:
					desc.iUnits1 = size << 1;
					break;
				case TFieldType.ftBCD:
				case TFieldType.ftFMTBcd:
					if (precision > 0 && precision <= 32)
						desc.iUnits1 = precision;
					else
						desc.iUnits1 = 32;
					desc.iUnits2 = size;
					break;
				case TFieldType.ftUnknown:
					break;
			}
		}

		/// <summary>
		/// Index-wide descending or case-insensitive options apply only when no per-field list is
		/// given. Field lists are parsed from 1-based positions that ExtractFieldName advances. Key
		/// fields are appended after any already in desc, up to 16. For example, "A;B" adds two
		/// keys.
		/// </summary>
		internal void FillIndexDesc(ref DSIDXDesc desc, [In] string name, [In] string fields, [In] string descFields, [In] string caseInsFields, TIndexOptions options)
		{
			desc.szName = name;
			desc.bUnique = (LongBool)(((options & TIndexOptions.ixUnique) != 0) ? -1 : 0);
			LongBool descending = (LongBool)(((options & TIndexOptions.ixDescending) != 0 && string.IsNullOrEmpty(descFields)) ? -1 : 0);
			LongBool caseInsensitive = (LongBool)(((options & TIndexOptions.ixCaseInsensitive) != 0 && string.IsNullOrEmpty(caseInsFields)) ? -1 : 0);
			int pos = 1;
			while (pos <= (fields?.Length ?? 0) && desc.iFields < 16)
			{
				desc.iKeyFields[desc.iFields] = base.FieldDefList.FieldByName(DbUnit.ExtractFieldName(fields, ref pos)).FieldNo;
				desc.bDescending[desc.iFields] = (int)descending;
				desc.bCaseInsensitive[desc.iFields] = (int)caseInsensitive;
				desc.iFields = desc.iFields + 1;
			}
			// The per-field lists set flags on the key positions already filled in.
			pos = 1;
			while (pos <= (descFields?.Length ?? 0))
				desc.bDescending[FindIndexFieldPosition(ref desc, this, DbUnit.ExtractFieldName(descFields, ref pos))] = 1;
			pos = 1;
			while (pos <= (caseInsFields?.Length ?? 0))
				desc.bCaseInsensitive[FindIndexFieldPosition(ref desc, this, DbUnit.ExtractFieldName(caseInsFields, ref pos))] = 1;
		}

		/// <summary>
		/// A count of -1 asks for all records; otherwise the packet size is used. A return smaller
		/// than the request marks end of data: asking for 50 and getting 12 sets ProviderEOF.
		/// </summary>
		internal void FetchPacketRecords(bool all)
		{
			int count;
			if (all)
			{
				count = -1;
			}
			else
			{
				count = NestedSourceState;
			}
			if (count != 0)
			{
				int recsOut;
				AddDataPacket(DoGetRecords(count, out recsOut, 0, "", (VariantUnit.Unassigned())), recsOut != count);
				ProviderEOF = recsOut != count;
			}
		}

		/// <summary>
		/// accept starts as true before the handler runs, so an exception keeps whatever value it
		/// last held. The exception goes to ApplicationHandleException when that is assigned. The
		/// state is restored after the catch and the bool is returned as -1 or 0.
		/// </summary>
		internal LongBool DoFilterRecord(int clientData, IntPtr recordBuffer)
		{
			TDataSetState savedState = base.SetTempState(TDataSetState.dsFilter);
			filterRecordBuffer = recordBuffer;
			bool accept = false;
			try
			{
				accept = true;
				get_OnFilterRecord().Invoke(this, ref accept);
			}
			catch (System.Exception e)
			{
				object exceptObject = e is RuntimeWrappedException ? ((RuntimeWrappedException)e).WrappedException : e;
				SystemUnit.__n27183e02080b4dd4d85181a9 = exceptObject;
				if (ClassesUnit.ApplicationHandleException != null)
					ClassesUnit.ApplicationHandleException.Invoke(this);
				SystemUnit.__n27183e02080b4dd4d85181a9 = null;
			}
			base.RestoreState(savedState);
			return (LongBool)(accept ? -1 : 0);
		}

		/// <summary>
		/// With changedOnly, only aggregates whose dependent fields overlap ChangedFields are
		/// updated. The bits are cleared in either case.
		/// </summary>
		internal void UpdateAggregates(bool changedOnly)
		{
			TAggregate aggregate;
			int count = Aggregates2.Count;
			for (int i = 0; i < count; i++)
			{
				aggregate = Aggregates2[i];
				if (aggregate.get_OnUpdate() != null && aggregate.Active && aggregate.InUse)
					if (!changedOnly || BitsOverlap(ChangedFields, aggregate.DependentFields))
						aggregate.get_OnUpdate().Invoke(aggregate);
			}
			count = ChangedFields.Size;
			for (int i = 0; i < count; i++)
			{
				ChangedFields.set_Bits(i, false);
			}
		}

		internal TList GetChildList(int level)
		{
			if (level < GroupLists.Count)
				return GroupLists.get_Items(level) as TList;
			else
				return null;
		}

		/// <summary>
		/// Maps the current state to the buffer that field reads should use. An empty browse
		/// dataset, an inactive state and unlisted states give zero, and the method returns true
		/// only for a nonzero buffer.
		/// </summary>
		internal bool TryGetActiveBuffer(ref IntPtr buffer)
		{
			switch (base.State)
			{
				case TDataSetState.dsBrowse:
				case TDataSetState.dsBlockRead:
					if (base.IsEmpty())
						buffer = IntPtr.Zero;
					else
						buffer = base.ActiveBuffer();
					break;
				case TDataSetState.dsEdit:
				case TDataSetState.dsInsert:
					buffer = base.ActiveBuffer();
					break;
				case TDataSetState.dsSetKey:
					buffer = KeyBuffers[(int)CurrentKeyIndex].Data;
					break;
				case TDataSetState.dsCalcFields:
				case TDataSetState.dsInternalCalc:
					buffer = base.CalcBuffer;
					break;
				case TDataSetState.dsFilter:
					buffer = filterRecordBuffer;
					break;
				case TDataSetState.dsNewValue:
					buffer = AltRecBufferNew;
					break;
				case TDataSetState.dsOldValue:
					// If no old-value buffer is held, the current record buffer is used instead.
					if (AltRecBufferOld != IntPtr.Zero)
						buffer = AltRecBufferOld;
					else
						buffer = FetchCurrentBuffer(this);
					break;
				case TDataSetState.dsCurValue:
					buffer = AltRecBufferCur;
					break;
				case TDataSetState.dsInactive:
					buffer = IntPtr.Zero;
					break;
				default:
					buffer = IntPtr.Zero;
					break;
			}
			return buffer != IntPtr.Zero;
		}

		/// <summary>
		/// Each aggregate slot is a flag byte followed by its value. With aggregateOffset 120 and
		/// RecBufOfs 8, the flag is at 128 and the value is read into 129. The flag is 0 only when
		/// the value was read and is not blank; otherwise it is 1.
		/// </summary>
		internal void UpdateAggregateFlags(IntPtr buffer)
		{
			TAggregate aggregate;
			int count = base.AggFields.Count;
			LongBool isBlank = default(LongBool);
			for (int i = 0; i < count; i++)
			{
				aggregate = (base.AggFields.get_Fields(i) as TAggregateField).Handle as TAggregate;
				if (aggregate != null && aggregate.InUse)
				{
					IntPtr flagPtr = (IntPtr)(buffer + aggregateOffset + aggregate.RecBufOfs);
					if (aggregate.InUse && aggregate.Active && DSCursor.GetAggregateValue(aggregate.AggHandle, (IntPtr)(flagPtr + 1), ref isBlank) == 0 && isBlank == (LongBool)0)
						Marshal.WriteByte(flagPtr, 0);
					else
						Marshal.WriteByte(flagPtr, 1);
				}
			}
		}

		/// <summary>
		/// Reads the 4-byte change count through an unmanaged slot; an inactive dataset reports 0.
		/// </summary>
		internal int GetChangeCount()
		{
			if (Active)
			{
				IntPtr value = Marshal.AllocHGlobal(4);
				try
				{
					Check(DSBase.GetProp(DSProp.dspropNOOFCHANGES, value));
					return Marshal.ReadInt32(value);
				}
				finally
				{
					Marshal.FreeHGlobal(value);
				}
			}
			else
				return 0;
		}

		/// <summary>
		/// While active, the current contents are streamed with XML stream mode set to 0, and that
		/// stream is freed after conversion. While inactive, the held packet is converted and kept.
		/// </summary>
		[return: OleVariant]
		internal object GetDataPacket()
		{
			object result = null;
			IntPtr packet;
			if (Active)
			{
				base.CheckBrowseMode();
				DSBase.SetProp(DSProp.dspropXML_STREAMMODE, 0u);
				Check(DSBase.StreamDS(out packet));
			}
			else if (DataPacket != null)
				packet = DataPacket.DataPacket;
			else
				packet = IntPtr.Zero;
			DSIntfUnit.DataPacketToVariant(packet, ref result);
			if (Active)
				DSIntfUnit.FreeDataPacket(ref packet);
			return result;
		}

		/// <summary>
		/// A nested dataset reports -1. While active, a binary packet is fetched into DataPacket
		/// only to be measured, and is then freed.
		/// </summary>
		internal int GetDataPacketSize()
		{
			int size;
			if (DataSetField != null)
				size = -1;
			else if (Active)
			{
				FetchDataPacket(TDataPacketFormat.dfBinary);
				if (DataPacket != null && DataPacket.DataPacket != IntPtr.Zero)
					size = DSIntfUnit.DataPacketSize(DataPacket.DataPacket);
				else
					size = 0;
				FreePacketBuffer();
			}
			else if (DataPacket != null && DataPacket.DataPacket != IntPtr.Zero)
				size = DSIntfUnit.DataPacketSize(DataPacket.DataPacket);
			else
				size = 0;
			return size;
		}

		/// <summary>
		/// Requires browse mode. The delta packet is kept in DataPacketHolder until the next call.
		/// </summary>
		[return: OleVariant]
		internal object GetDelta()
		{
			base.CheckBrowseMode();
			object result = null;
			IDSBase delta;
			Check(DSBase.GetDelta(out delta));
			if (DataPacketHolder != null)
				DSIntfUnit.FreeDataPacket(ref DataPacketHolder.DataPacket);
			else
				DataPacketHolder = new TDataPacketWrapper();
			Check(delta.StreamDS(out DataPacketHolder.DataPacket));
			DSIntfUnit.DataPacketToVariant(DataPacketHolder.DataPacket, ref result);
			return result;
		}

		internal IDSBase GetBaseHandle()
		{
			if (DSBaseHolder != null)
				return DSBaseHolder.DSBase;
			else
				return null;
		}

		internal IDSCursor GetCursorHandle()
		{
			if (CursorHolder != null)
				return CursorHolder.a;
			else
				return null;
		}

		internal IntPtr GetCursorPointer()
		{
			if (CursorHolder != null)
				return CursorHolder.fo;
			else
				return IntPtr.Zero;
		}

		internal IntPtr GetCursorBookmark()
		{
			if (CursorHolder != null)
				return CursorHolder.b;
			else
				return IntPtr.Zero;
		}

		internal TIndexDefs GetIndexDefs()
		{
			if (indexDefs == null)
				indexDefs = new TIndexDefs(this);
			return indexDefs;
		}

		internal string GetAlternateText()
		{
			if (DescendingOrder)
				return ActiveIndexName;
			else
				return "";
		}

		internal string GetOtherText()
		{
			if (DescendingOrder)
				return "";
			else
				return ActiveIndexName;
		}

		internal bool GetLogChanges()
		{
			base.CheckBrowseMode();
			IntPtr value = Marshal.AllocHGlobal(4);
			try
			{
				Check(DSBase.GetProp(DSProp.dspropLOGCHANGES, value));
				return Marshal.ReadInt32(value) != 0;
			}
			finally
			{
				Marshal.FreeHGlobal(value);
			}
		}

		internal string GetFieldNames() => MasterLink.FieldNames;

		internal bool CheckProviderEof()
		{
			if (CloneOrigin != null)
				ProviderAtEof = CloneOrigin.ProviderEOF;
			return ProviderAtEof;
		}

		/// <summary>
		/// Reads the savepoint count through a 4-byte unmanaged slot.
		/// </summary>
		internal int GetSavePointCount()
		{
			base.CheckBrowseMode();
			IntPtr value = Marshal.AllocHGlobal(4);
			try
			{
				DSBase.GetProp(DSProp.dspropGETSAVEPOINT, value);
				return Marshal.ReadInt32(value);
			}
			finally
			{
				Marshal.FreeHGlobal(value);
			}
		}

		internal bool HasAppServerObject() => AppServerRef != null;

		/// <summary>
		/// Layout of a record buffer: record data, calculated fields, TRecInfo, bookmark, grouping
		/// bytes, aggregates. With record size 100, calc size 20, a 12-byte TRecInfo, an 8-byte
		/// bookmark, 2 grouping bytes and 16 aggregate bytes, the offsets are 120, 132, 140 and
		/// 142, for a total of 158. Without readProps, the earlier sizes are reused.
		/// </summary>
		internal unsafe void InitBufferLayout(bool readProps)
		{
			DSProps props = default(DSProps);
			props.__Initialize__();
			if (readProps)
			{
				Check(DSCursor.GetCursorProps(ref props));
				base.BookmarkSize = props.iBookMarkSize;
				System.Array.Resize(ref bookmarkData, System.Math.Max(0, base.BookmarkSize));
				KeyFieldCount2 = props.iRecBufSize;
			}
			RecInfoOffset = KeyFieldCount2 + base.CalcFieldsSize;
			BookmarkOffset = RecInfoOffset + sizeof(TRecInfo);
			bookmarkOffset = BookmarkOffset + base.BookmarkSize;
			aggregateOffset = bookmarkOffset + MaxGroupingLevel;
			totalBufferSize = aggregateOffset + AggregateBufferSize;
		}

		/// <summary>
		/// Three status codes are accepted and mapped to position flags. Any other status, or an
		/// unlisted group state, gives 0.
		/// </summary>
		internal TGroupPosInds GetGroupPosition(int level)
		{
			TGroupPosInds position = default(TGroupPosInds);
			GROUPSTATE groupState = default(GROUPSTATE);
			ushort status = DSCursor.GetSubGroupState((uint)level, ref groupState);
			if (status == 0 || status == 8705 || status == 8706)
			{
				switch (groupState)
				{
					case GROUPSTATE.grSTATEMIDDLE:
						position = (TGroupPosInds)2;
						break;
					case GROUPSTATE.grSTATEFIRST:
						position = (TGroupPosInds)1;
						break;
					case GROUPSTATE.grSTATELAST:
						position = (TGroupPosInds)4;
						break;
					case GROUPSTATE.grSTATEFIRSTLAST:
						position = (TGroupPosInds)5;
						break;
				}
			}
			else
				position = (TGroupPosInds)0;
			return position;
		}

		/// <summary>
		/// Builds a request packet for the current row from the option flags and sends it through
		/// the top-most master's DoRowRequest. The cursor position is synced again before the reply
		/// is applied. A dataset change event is raised only when the options equal foDetails
		/// alone.
		/// </summary>
		internal void RefreshRowRequest(TFetchOptions options)
		{
			if (DSCursor == null)
				CheckActive();
			base.UpdateCursorPos();
			TCustomClientDataSet root;
			TDataPacketWrapper packet = new TDataPacketWrapper();
			Check(DSCursor.GetRowRequestPacket((LongBool)((options & TFetchOptions.foRecord) != 0 ? -1 : 0), (LongBool)((options & TFetchOptions.foBlobs) != 0 ? -1 : 0), (LongBool)((options & TFetchOptions.foDetails) != 0 ? -1 : 0), unchecked((LongBool)(-1)), out packet.DataPacket));
			object request = null;
			DSIntfUnit.DataPacketToVariant(packet.DataPacket, ref request);
			DSIntfUnit.FreeDataPacket(ref packet.DataPacket);
			root = this;
			while (root.MasterDataSet != null)
				root = root.MasterDataSet;
			request = root.DoRowRequest(request, (byte)options);
			base.UpdateCursorPos();
			Check(DSCursor.RefreshRecord(DSIntfUnit.VarToDataPacket(request)));
			if (Active)
			{
				DSCursor.GetCurrentRecord(base.ActiveBuffer());
				if (options == TFetchOptions.foDetails)
					DataEvent(TDataEvent.deDataSetChange, 0);
			}
		}

		/// <summary>
		/// A linked detail gets a range from the master link fields. A nested detail goes to its
		/// first record while the master is inserting. Otherwise it reloads only when the master's
		/// bookmark differs from the saved copy and just resyncs when it matches.
		/// </summary>
		internal void SyncToMasterRecord(object sender)
		{
			base.CheckBrowseMode();
			byte[] masterBookmark = null;
			if (DataSetField == null)
			{
				SetLinkRanges(MasterLink.Fields);
				ApplyRange();
				if (FetchOnDemand)
					CheckDetailRecords();
			}
			else if (MasterDataSet.State == TDataSetState.dsInsert)
				base.First();
			else
			{
				IntPtr masterBuffer;
				masterBookmark = new byte[System.Math.Max(0, MasterDataSet.BookmarkSize)];
				masterBuffer = MasterDataSet.ActiveBuffer();
				Marshal.Copy((IntPtr)(masterBuffer + MasterDataSet.BookmarkOffset), masterBookmark, 0, MasterDataSet.BookmarkSize);
				if (!Unit.ByteArraysEqual(bookmarkData, masterBookmark))
				{
					if (FetchOnDemand)
						CheckDetailRecords();
					base.First();
					System.Array.Resize(ref bookmarkData, System.Math.Max(0, MasterDataSet.BookmarkSize));
					masterBuffer = MasterDataSet.ActiveBuffer();
					Marshal.Copy((IntPtr)(masterBuffer + MasterDataSet.BookmarkOffset), bookmarkData, 0, MasterDataSet.BookmarkSize);
				}
				else
				{
					base.UpdateCursorPos();
					Resync((TResyncMode)0);
				}
			}
		}

		internal void CancelMasterRange(object sender) => CancelRange();

		/// <summary>
		/// Callback that resyncs only in browse state. Exceptions are caught and stored in, then
		/// cleared from, a SystemUnit field, so they never reach the caller.
		/// </summary>
		internal void ResyncCurrentRecord(int clientData)
		{
			try
			{
				if (base.State == TDataSetState.dsBrowse)
				{
					base.UpdateCursorPos();
					Resync((TResyncMode)0);
					base.UpdateCursorPos();
				}
			}
			catch (System.Exception e)
			{
				object exceptObject = e is RuntimeWrappedException ? ((RuntimeWrappedException)e).WrappedException : e;
				SystemUnit.__n27183e02080b4dd4d85181a9 = exceptObject;
				SystemUnit.__n27183e02080b4dd4d85181a9 = null;
			}
		}

		internal void LoadDataPacket(TStream stream) => ReadDataPacket(stream, true);
	}
}
