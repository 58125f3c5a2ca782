/*
 * Public surface of a client data set whose records, change log, indexes and optional parameters
 * live in a native engine reached through DSBase and DSCursor, plus static helpers used by the
 * rest of the class. Loading goes through a stream into ReadDataPacket and Open, and saving goes
 * through WriteDataPacket. Edits are kept in a change log that MergeChangeLog, Reconcile,
 * RevertRecord, UndoLastChange and the SavePoint setter accept or roll back, each finishing with
 * Resync so the visible buffers match the engine. The helpers validate field definitions, build
 * field and index descriptors and lay out aggregate buffers.
 */
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DSIntf;
using Elrevia.Vcl.Midas;
using Elrevia.Vcl.Provider;
using Elrevia.Vcl.SqlTimSt;
using Elrevia.Vcl.Variants;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using DBUnit = Elrevia.Vcl.Db.Unit;
using DSIntfUnit = Elrevia.Vcl.DSIntf.Unit;
using LongBool = Elrevia.Delphi.System.LongBool;
using SystemUnit = Elrevia.Delphi.System.Unit;
using SysUtilsUnit = Elrevia.Vcl.SysUtils.Unit;
using VariantUnit = Elrevia.Vcl.Variants.Unit;

namespace Elrevia.Vcl.DBClient
{
	public partial class TCustomClientDataSet : TDataSet
	{
		/// <summary>
		/// Indexer published under the name ActiveAggs; each index yields the list returned by
		/// GetChildList.
		/// </summary>
		[IndexerName("ActiveAggs")]
		[Browsable(false)]
		public TList this[int Index]
		{
			get
			{
				return GetChildList(Index);
			}
		}

		[Browsable(false)]
		public int ChangeCount => GetChangeCount();

		/// <summary>
		/// Exposes CloneOrigin, the data set this one was cloned from; stays null for a data set
		/// that was not cloned.
		/// </summary>
		[Browsable(false)]
		public TCustomClientDataSet CloneSource
		{
			get
			{
				return CloneOrigin;
			}
		}

		/// <summary>
		/// Reading builds a data packet from the current contents; assigning one goes through
		/// LoadFromVariant.
		/// </summary>
		[Browsable(false)]
		public object Data
		{
			get
			{
				return GetDataPacket();
			}
			set
			{
				LoadFromVariant(value);
			}
		}

		/// <summary>
		/// Same packet as Data, carried as a string through GetDataPacketString and LoadFromString.
		/// </summary>
		[Browsable(false)]
		public string XMLData
		{
			get
			{
				return GetDataPacketString();
			}
			set
			{
				LoadFromString(value);
			}
		}

		[Browsable(false)]
		public IAppServer AppServer
		{
			get
			{
				return GetAppServer();
			}
			set
			{
				SetAppServer(value);
			}
		}

		[Browsable(false)]
		public int DataSize => GetDataPacketSize();

		[Browsable(false)]
		public object Delta => GetDelta();

		[Browsable(false)]
		public int GroupingLevel => GroupingDepth;

		[Browsable(false)]
		public int IndexFieldCount => GetIndexFieldCount();

		public TField get_IndexFields(int Index)
		{
			return GetIndexField(Index);
		}

		public void set_IndexFields(int Index, TField Value)
		{
			SetIndexField(Index, Value);
		}

		[Browsable(false)]
		public bool KeyExclusive
		{
			get
			{
				return GetKeyExclusive();
			}
			set
			{
				SetKeyExclusive(value);
			}
		}

		[Browsable(false)]
		public int KeyFieldCount
		{
			get
			{
				return GetKeyFieldCount();
			}
			set
			{
				SetKeyFieldCount(value);
			}
		}

		[Browsable(false)]
		public ushort KeySize => KeyLength;

		[Browsable(false)]
		public bool LogChanges
		{
			get
			{
				return GetLogChanges();
			}
			set
			{
				SetLogChanges(value);
			}
		}

		/// <summary>
		/// Reading gives the current save point count; assigning one rolls the change log back to
		/// it through RollBackUpdates.
		/// </summary>
		[Browsable(false)]
		public int SavePoint
		{
			get
			{
				return GetSavePointCount();
			}
			set
			{
				RollBackUpdates(value);
			}
		}

		/// <summary>
		/// The getter returns the stored flags directly, while the setter goes through
		/// SetUpdateStatus.
		/// </summary>
		[Browsable(false)]
		public TUpdateStatusSet StatusFilter
		{
			get
			{
				return UpdateStatusFlags;
			}
			set
			{
				SetUpdateStatus(value);
			}
		}

		/// <summary>
		/// Returns Null when no record matches. On a match the located record's calculated fields
		/// are filled in the temporary buffer under dsCalcFields, so ResultFields can include
		/// calculated fields. The state returns to dsBrowse even when reading the values throws.
		/// </summary>
		public override object Lookup(string KeyFields, object KeyValues, string ResultFields)
		{
			object result = VariantUnit.Null();
			if (LocateRecord(KeyFields, KeyValues, default(TLocateOptions), false))
			{
				SetTempState(TDataSetState.dsCalcFields);
				try
				{
					CalculateFields(TempBuffer());
					result = get_FieldValues(ResultFields);
				}
				finally
				{
					RestoreState(TDataSetState.dsBrowse);
				}
			}
			return result;
		}

		/// <summary>
		/// Closes first, then reads from FileName or from the FileName property when the argument
		/// is empty.
		/// </summary>
		public void LoadFromFile(string FileName = "")
		{
			Close();
			TStream stream;
			if (string.IsNullOrEmpty(FileName))
			{
				stream = new TFileStream(this.FileName, 0);
			}
			else
			{
				stream = new TFileStream(FileName, 0);
			}
			try
			{
				// LoadingFromFile stays true only while LoadFromStream runs and is reset in the
				// inner finally; the outer finally frees the stream even if loading fails.
				LoadingFromFile = true;
				try
				{
					LoadFromStream(stream);
				}
				finally
				{
					LoadingFromFile = false;
				}
			}
			finally
			{
				stream.Free();
			}
		}

		/// <summary>
		/// Any open data is discarded: the packet replaces the contents and the data set reopens on
		/// it.
		/// </summary>
		public void LoadFromStream(TStream Stream)
		{
			Close();
			ReadDataPacket(Stream, false);
			Open();
		}

		/// <summary>
		/// Accepts every logged change in the engine, so ChangeCount falls to zero, then re-reads
		/// the buffers around the cursor.
		/// </summary>
		public void MergeChangeLog()
		{
			CheckBrowseMode();
			DSBase.AcceptChanges();
			UpdateCursorPos();
			Resync(default(TResyncMode));
		}

		/// <summary>
		/// When the engine reports the data as a delta, an edit or insert is written straight
		/// through InternalPost and the state set to dsBrowse, skipping base.Post.
		/// </summary>
		public override void Post()
		{
			DSProps props = default(DSProps);
			props.__Initialize__();
			Check(DSBase.GetProps(ref props));
			if (props.bDelta != (LongBool)0)
			{
				TDataSetState state = State;
				if (state == TDataSetState.dsEdit || state == TDataSetState.dsInsert)
				{
					UpdateRecord();
					InternalPost();
					SetState(TDataSetState.dsBrowse);
					return;
				}
			}
			base.Post();
			// After a normal post, a data set still in key-editing state commits its key buffer.
			if (State == TDataSetState.dsSetKey)
			{
				PostKeyBuffer(true);
			}
		}

		/// <summary>
		/// Null results mean everything was applied, so the whole log is merged. Otherwise the
		/// engine is cloned into a temporary DeltaDataSet and the server results are matched
		/// against it, with HandleReconcileError called for each failed record. Returns true only
		/// when no logged changes remain.
		/// </summary>
		public bool Reconcile(object Results)
		{
			if (VariantUnit.VarIsNull(Results))
			{
				MergeChangeLog();
			}
			else
			{
				UpdateCursorPos();
				DeltaDataSet = new TCustomClientDataSet(this);
				try
				{
					DeltaDataSet.DSBaseHolder = new TDSBaseWrapper();
					Check(DSBase.Clone(0u, unchecked((LongBool)(-1)), (LongBool)0, ref DeltaDataSet.DSBaseHolder.DSBase));
					DeltaDataSet.ObjectView = true;
					DeltaDataSet.Open();
					// Fields of the delta copy take the display labels of same-named fields here;
					// fields that do not exist here keep their own.
					for (int i = 0; i < DeltaDataSet.FieldCount; i++)
					{
						TField field = FindField(DeltaDataSet.Fields.get_Fields(i).FieldName);
						if (field != null)
						{
							DeltaDataSet.Fields.get_Fields(i).set_DisplayLabel(field.get_DisplayLabel());
						}
					}
					Check(DSBase.Reconcile_MD(DeltaDataSet.DSBase, DataPacketHolder.DataPacket, DSIntfUnit.VarToDataPacket(Results), 0u,
						new pfDSReconcile_MD(HandleReconcileError)));
				}
				finally
				{
					// The temporary delta data set is freed and cleared even when reconciling
					// throws, so DeltaDataSet is set only while Reconcile_MD runs.
					DeltaDataSet.Free();
					DeltaDataSet = null;
				}
				Resync(default(TResyncMode));
			}
			return ChangeCount == 0;
		}

		/// <summary>
		/// Pending edits are cancelled first, then the engine restores the current record to its
		/// state before it was changed.
		/// </summary>
		public void RevertRecord()
		{
			Cancel();
			CheckBrowseMode();
			UpdateCursorPos();
			Check(DSCursor.RevertRecord());
			Resync(default(TResyncMode));
		}

		/// <summary>
		/// Does nothing when the data set is inactive, unless it has a DSBase and is not nested in
		/// a data set field.
		/// </summary>
		public void SaveToFile(string FileName = "", TDataPacketFormat Format = TDataPacketFormat.dfBinary)
		{
			if (Active || DSBase != null && DataSetField == null)
			{
				string fileName;
				if (string.IsNullOrEmpty(FileName))
				{
					fileName = this.FileName;
				}
				else
				{
					fileName = FileName;
				}
				TStream stream = new TFileStream(fileName, 0xFFFF);
				try
				{
					// A binary request is switched to XML when the file extension is .xml in any
					// letter case; other explicit formats are kept.
					if (Format == TDataPacketFormat.dfBinary && SysUtilsUnit.LowerCase(SysUtilsUnit.ExtractFileExt(fileName)) == ".xml")
					{
						Format = TDataPacketFormat.dfXML;
					}
					SaveToStream(stream, Format);
				}
				finally
				{
					stream.Free();
				}
			}
		}

		public void SaveToStream(TStream Stream, TDataPacketFormat Format = TDataPacketFormat.dfBinary)
		{
			WriteDataPacket(Stream, false, Format);
		}

		/// <summary>
		/// Stores the three buffer pointers as given; the caller keeps ownership of the memory they
		/// point to.
		/// </summary>
		public void SetAltRecBuffers(IntPtr Old, IntPtr New, IntPtr Cur)
		{
			AltRecBufferOld = Old;
			AltRecBufferNew = New;
			AltRecBufferCur = Cur;
		}

		public void SetKey()
		{
			SetKeyBuffer(TKeyIndex.kiLookup, true);
		}

		/// <summary>
		/// Encodes Value into unmanaged memory as a typed, sized parameter and stores it in the
		/// engine under ParamName, replacing any parameter already stored under that name. Each
		/// allocated block is freed in the finally blocks whether or not the engine accepts it.
		/// </summary>
		public void SetOptionalParam(string ParamName, object Value, bool IncludeInDelta = false)
		{
			uint existingType = 0;
			uint existingLength = 0;
			IntPtr existingValue = IntPtr.Zero;
			TSQLTimeStamp timeStamp = default(TSQLTimeStamp);
			CheckActive();
			// Scalar variants must be of a type allowed by the bit mask; arrays whose element type
			// is varByte skip this check.
			if (!VariantUnit.VarIsArray(Value) || VariantUnit.VarArrayElementsType(Value) != VariantUnit.varByte)
			{
				int varType = VariantUnit.VarType(Value);
				if ((uint)varType >= 64u || (10373436ul & (1ul << varType)) == 0ul)
				{
					DBUnit.DatabaseError(SystemUnit.LoadResString(typeof(Elrevia.Vcl.MidConst.Unit), "Elrevia.Vcl.MidConst:SInvalidOptParamType"), this);
					return;
				}
			}
			// The mask varTypeMask strips the array and by-reference flags from the variant type code.
			uint paramType = (uint)Unit.ParamTypeFromVarType(VariantUnit.VarType(Value) & VariantUnit.varTypeMask);
			uint paramLength = (uint)Unit.ParamLenFromVarType(VariantUnit.VarType(Value) & VariantUnit.varTypeMask);
			IntPtr valuePtr = IntPtr.Zero;
			try
			{
				// A byte array is stored with its length first: 3 bytes give a 7-byte block
				// holding 3 followed by the bytes, and paramLength 7.
				if (VariantUnit.VarIsArray(Value))
				{
					paramType = DSIntfUnit.dsfldBYTES;
					byte[] bytes = Value as byte[];
					int count = bytes == null ? 0 : bytes.Length;
					paramLength = (uint)count;
					valuePtr = Marshal.AllocHGlobal(count + 4);
					Marshal.WriteInt32(valuePtr, count);
					for (int i = 0; i < count; i++)
					{
						Marshal.WriteByte(valuePtr, 4 + i, bytes[i]);
					}
					paramLength += 4u;
				}
				else if (VariantUnit.VarType(Value) != VariantUnit.varOleStr)
				{
					valuePtr = Marshal.AllocHGlobal((int)paramLength);
					if (!Unit.WriteVariantToPointer(Value, VariantUnit.VarType(Value), valuePtr))
					{
						DBUnit.DatabaseError(SystemUnit.LoadResString(typeof(Elrevia.Vcl.MidConst.Unit), "Elrevia.Vcl.MidConst:SInvalidOptParamType"), this);
					}
				}
				else if (TSQLTimeStamp.TryParse(Convert.ToString(Value), ref timeStamp))
				{
					paramType = DSIntfUnit.dsfldDATETIME;
					paramLength = (uint)Marshal.SizeOf(typeof(TSQLTimeStamp));
					valuePtr = Marshal.AllocHGlobal((int)paramLength);
					Marshal.StructureToPtr(timeStamp, valuePtr, false);
				}
				else
				{
					// Other strings are stored as bytes with a terminating zero: "abc" gives
					// length 4.
					byte[] textBytes = SystemUnit.BytesOf(Convert.ToString(Value));
					int count = textBytes == null ? 0 : textBytes.Length;
					paramLength = (uint)(count + 1);
					byte[] terminated = new byte[paramLength];
					if (count > 0)
					{
						Array.Copy(textBytes, terminated, count);
					}
					valuePtr = Marshal.AllocHGlobal((int)paramLength);
					Marshal.Copy(terminated, 0, valuePtr, (int)paramLength);
				}
				// Type goes into the upper 16 bits and length into the lower: type 5 with length 8
				// gives 0x00050008. IncludeInDelta then sets the top bit.
				paramType = paramType << 16 | paramLength;
				if (IncludeInDelta)
				{
					paramType |= 0x80000000u;
				}
				byte[] nameBytes = SystemUnit.BytesOf(ParamName + "\0");
				int nameLength = nameBytes == null ? 0 : nameBytes.Length;
				IntPtr namePtr = Marshal.AllocHGlobal(nameLength);
				try
				{
					Marshal.Copy(nameBytes, 0, namePtr, nameLength);
					// A zero result means a parameter of that name already exists; it is dropped
					// first so AddOptParameter adds a fresh entry.
					if (DSBase.GetOptParameter(0u, 0u, ref namePtr, ref existingType, ref existingLength, ref existingValue) == 0)
					{
						Marshal.Copy(nameBytes, 0, namePtr, nameLength);
						Check(DSBase.DropOptParameter(0u, namePtr));
					}
					Check(DSBase.AddOptParameter(0u, namePtr, paramType, paramLength, valuePtr));
				}
				finally
				{
					Marshal.FreeHGlobal(namePtr);
				}
			}
			finally
			{
				if (valuePtr != IntPtr.Zero)
				{
					Marshal.FreeHGlobal(valuePtr);
				}
			}
		}

		/// <summary>
		/// A provider or plain data set is wrapped in a local app server; any other component, or
		/// null, clears AppServer.
		/// </summary>
		public void SetProvider(Component Provider)
		{
			if (Provider is TCustomProvider)
			{
				AppServer = new TLocalAppServer(Provider as TCustomProvider) as IAppServer;
			}
			else if (Provider is TDataSet)
			{
				AppServer = new TLocalAppServer(Provider as TDataSet) as IAppServer;
			}
			else
			{
				AppServer = null;
			}
		}

		/// <summary>
		/// Both key buffers are filled before ApplyRange, so the range applies start and end
		/// together.
		/// </summary>
		public void SetRange(object[] StartValues, object[] EndValues)
		{
			CheckBrowseMode();
			SetKeyFields(TKeyIndex.kiRangeStart, StartValues);
			SetKeyFields(TKeyIndex.kiRangeEnd, EndValues);
			ApplyRange();
		}

		public void SetRangeEnd()
		{
			SetKeyBuffer(TKeyIndex.kiRangeEnd, true);
		}

		public void SetRangeStart()
		{
			SetKeyBuffer(TKeyIndex.kiRangeStart, true);
		}

		/// <summary>
		/// Returns false, leaving the buffers untouched, when the engine reports a nonzero result.
		/// With FollowChange the cursor moves to the undone record, so the position is marked
		/// changed before resyncing.
		/// </summary>
		public bool UndoLastChange(bool FollowChange)
		{
			Cancel();
			CheckBrowseMode();
			UpdateCursorPos();
			bool result = DSCursor.UndoLastChange((LongBool)(FollowChange ? -1 : 0)) == 0;
			if (result)
			{
				if (FollowChange)
				{
					CursorPosChanged();
				}
				Resync(default(TResyncMode));
			}
			return result;
		}

		/// <summary>
		/// Inside internal calculation every record counts as unmodified. The modified flag is
		/// tested first, so a record flagged both modified and new reports usModified.
		/// </summary>
		public override TUpdateStatus UpdateStatus()
		{
			CheckActive();
			if (State == TDataSetState.dsInternalCalc)
			{
				return TUpdateStatus.usUnmodified;
			}
			IntPtr buffer;
			if (State == TDataSetState.dsCalcFields)
			{
				buffer = CalcBuffer;
			}
			else
			{
				buffer = ActiveBuffer();
			}
			// The status byte is read from the record info at RecInfoOffset.
			byte attribute = ((TRecInfo)Marshal.PtrToStructure((IntPtr)(buffer + RecInfoOffset), typeof(TRecInfo))).Attribute;
			if ((attribute & DSIntfUnit.dsRecModified) != 0)
			{
				return TUpdateStatus.usModified;
			}
			if ((attribute & DSIntfUnit.dsRecDeleted) != 0)
			{
				return TUpdateStatus.usDeleted;
			}
			if ((attribute & DSIntfUnit.dsRecNew) != 0)
			{
				return TUpdateStatus.usInserted;
			}
			return TUpdateStatus.usUnmodified;
		}

		/// <summary>
		/// Raises an error naming the master's data set when the provider found by ProviderName on
		/// the owner is a TDataSetProvider over the same data set as the master source. The check
		/// is skipped for remote servers, connection brokers, an empty ProviderName or no owner.
		/// </summary>
		private static void CheckCircularDataLink(TCustomClientDataSet self)
		{
			if ((self.MasterSource != null) && (TComponentHelper.get_Owner(self) != null) && (self.RemoteServer == null) && !string.IsNullOrEmpty(self.ProviderName)
				&& (self.ConnectionBroker == null))
			{
				Component provider = TComponentHelper.FindComponent(TComponentHelper.get_Owner(self), self.ProviderName);
				if ((provider != null) && (provider is TDataSetProvider) && (self.MasterSource.DataSet != null) && ((provider as TDataSetProvider).DataSet != null)
					&& Equals((provider as TDataSetProvider).DataSet, self.MasterSource.DataSet))
				{
					DBUnit.DatabaseError(SystemUnit.LoadResString(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SCircularDataLink"), self.MasterSource.DataSet);
				}
			}
		}

		/// <summary>
		/// Sets ObjectType from the field's TYPENAME optional parameter when one is present, then
		/// walks ADT and array fields recursively so nested object fields get theirs too.
		/// </summary>
		private static void ResolveObjectFields(TCustomClientDataSet ACDS, TObjectField AField)
		{
			object typeName = ACDS.InternalGetOptionalParam("TYPENAME", AField.FieldNo);
			if (!VariantUnit.VarIsNull(typeName) && !VariantUnit.VarIsClear(typeName))
			{
				AField.ObjectType = Convert.ToString(typeName);
			}
			TFieldType dataType = AField.DataType;
			if (dataType == TFieldType.ftADT || dataType == TFieldType.ftArray)
			{
				for (int i = 0; i < AField.FieldCount; i++)
				{
					if (AField.Fields.get_Fields(i) is TObjectField)
					{
						ResolveObjectFields(ACDS, AField.Fields.get_Fields(i) as TObjectField);
					}
				}
			}
		}

		private static bool GetOptionalBool(TCustomClientDataSet ACDS, string ParamName)
		{
			object value = ACDS.GetOptionalParam(ParamName);
			// Only a varBoolean variant counts as a boolean; any other type gives false.
			bool result = !VariantUnit.VarIsNull(value) && !VariantUnit.VarIsClear(value) && VariantUnit.VarType(value) == VariantUnit.varBoolean;
			if (result)
			{
				result = (bool)value;
			}
			return result;
		}

		[return: Variant]
		private static object ReadFieldValue(ref FieldStateRecord Af, TCustomClientDataSet ACDS, IntPtr ARecBuf)
		{
			int Len = 0;
			if (ARecBuf == IntPtr.Zero)
			{
				Len = 2;
			}
			else
			{
				ACDS.Check(ACDS.DSCursor.GetField(ARecBuf, (uint)Af.Field.FieldNo, IntPtr.Zero, ref Len));
			}
			if (Len == 2)
			{
				return VariantUnit.Unassigned();
			}
			if (Len == 1)
			{
				return VariantUnit.Null();
			}
			return ACDS.BaseStateFieldValue(Af.State, Af.Field);
		}

		/// <summary>
		/// True for an active, standalone data set with no app server, provider name, clone origin
		/// or data set field. Against an ancestor it is false when the ancestor is also active and
		/// standalone with an equal DataSize.
		/// </summary>
		private static bool IsDefinitionChanged(ref FilerHolder AFiler, TCustomClientDataSet ACDS)
		{
			bool result = ACDS.Active && ACDS.DataSetField == null && !ACDS.HasAppServer && string.IsNullOrEmpty(ACDS.ProviderName)
				&& ACDS.CloneOrigin == null;
			if (result && AFiler.Filer.Ancestor != null)
			{
				TCustomClientDataSet ancestor = AFiler.Filer.Ancestor as TCustomClientDataSet;
				result = !(ancestor.Active && !ancestor.HasAppServer && string.IsNullOrEmpty(ancestor.ProviderName)
					&& ancestor.DataSize == ACDS.DataSize);
			}
			return result;
		}

		/// <summary>
		/// Adds the count of every definition at every depth to FieldCount. A name of 32 or more
		/// characters raises EDSWriter quoting the 31-character limit.
		/// </summary>
		private static void ValidateFieldDefs(TFieldDefs AFieldDefs, ref int FieldCount)
		{
			FieldCount += AFieldDefs.Count;
			for (int i = 0; i < AFieldDefs.Count; i++)
			{
				TFieldDef tFieldDef = AFieldDefs.get_Items(i);
				string name = tFieldDef.Name;
				if ((name?.Length ?? 0) >= 32)
				{
					throw EDSWriter.CreateFmt(EDSWriter.EDSWriterFactory.Instance,
						SystemUnit.LoadResString(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SFieldNameTooLarge"),
						new object[2] { tFieldDef.Name, (byte)31 });
				}
				if (tFieldDef.HasChildDefs())
				{
					ValidateFieldDefs(tFieldDef.ChildDefs, ref FieldCount);
				}
			}
		}

		/// <summary>
		/// Fills descriptors depth-first, each parent before its children, advancing DestIndex once
		/// per definition; ADestDefs must hold every nested definition.
		/// </summary>
		private static void FillFieldDescs(TCustomClientDataSet AClientDataSet, TFieldDefs ASourceDefs, DSFLDDesc[] ADestDefs, ref int DestIndex)
		{
			for (int i = 0; i < ASourceDefs.Count; i++)
			{
				TFieldDef tFieldDef = ASourceDefs.get_Items(i);
				AClientDataSet.FillFieldDesc(ref ADestDefs[DestIndex], tFieldDef.Name, tFieldDef.DataType, tFieldDef.Size, tFieldDef.Precision, tFieldDef.InternalCalcField, tFieldDef.Attributes);
				DestIndex++;
				if (tFieldDef.HasChildDefs())
				{
					// A data set field's iUnits2 receives its nested definition count: two
					// children, one with its own child, add 3.
					if (tFieldDef.DataType == TFieldType.ftDataSet)
					{
						ValidateFieldDefs(tFieldDef.ChildDefs, ref ADestDefs[DestIndex - 1].iUnits2);
					}
					FillFieldDescs(AClientDataSet, tFieldDef.ChildDefs, ADestDefs, ref DestIndex);
				}
			}
		}

		private static void BuildIndexDescs(TCustomClientDataSet AClientDataSet)
		{
			for (int i = 0; i < AClientDataSet.IndexDefs.Count; i++)
			{
				// Each index starts from an empty descriptor: FillIndexDesc adds its fields after those already there.
				DSIDXDesc indexDesc = default(DSIDXDesc);
				indexDesc.__Initialize__();
				TIndexDef tIndexDef = AClientDataSet.IndexDefs.get_Items(i);
				AClientDataSet.FillIndexDesc(ref indexDesc, tIndexDef.Name, tIndexDef.Fields, tIndexDef.DescFields, tIndexDef.CaseInsFields, tIndexDef.Options);
				AClientDataSet.Check(AClientDataSet.DSBase.CreateIndex(ref indexDesc));
			}
		}

		/// <summary>
		/// Fills the temporary buffer with the original version of the current record; when the
		/// cursor cannot supply it, the current record is copied instead.
		/// </summary>
		private static IntPtr FetchCurrentBuffer(TCustomClientDataSet AClientDataSet)
		{
			AClientDataSet.UpdateCursorPos();
			IntPtr result = AClientDataSet.TempBuffer();
			if (AClientDataSet.DSCursor.GetProp(CURProp.curpropGETORG_RECBUF, result) != 0)
			{
				AClientDataSet.GetCurrentRecord(result);
			}
			return result;
		}

		/// <summary>
		/// Joins with a semicolon: "A" then "B" gives "A;B"; an empty list simply takes the new
		/// text.
		/// </summary>
		private static void AppendToList(ref string AppendTo, string ExprText)
		{
			if (string.IsNullOrEmpty(AppendTo))
			{
				AppendTo = ExprText;
			}
			else
			{
				AppendTo = SysUtilsUnit.Format("%s;%s", new object[2] { AppendTo, ExprText });
			}
		}

		/// <summary>
		/// Returns the field's position among the index key fields; a field not in the index raises
		/// SIndexFieldMissing.
		/// </summary>
		private static int FindIndexFieldPosition(ref DSIDXDesc Idx, TCustomClientDataSet CDS, string FieldName)
		{
			int fieldNo = CDS.FieldDefs.Find(FieldName).FieldNo;
			for (int i = 0; i < Idx.iFields; i++)
			{
				if (Idx.iKeyFields[i] == fieldNo)
				{
					return i;
				}
			}
			DBUnit.DatabaseErrorFmt(SystemUnit.LoadResString(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SIndexFieldMissing"),
				new object[1] { FieldName }, CDS);
			return -1;
		}

		/// <summary>
		/// With Exclusive zero no memory is allocated. Otherwise each field gets a 4-byte flag of 1
		/// in unmanaged memory, mirrored in Exclude, which must hold at least that many entries;
		/// the caller frees the block, and it is freed here only if filling throws.
		/// </summary>
		private static IntPtr AllocFieldFlags(ref FieldListHolder Def, LongBool Exclusive, ref int[] Exclude)
		{
			IntPtr result;
			if (Exclusive == (LongBool)0)
			{
				result = IntPtr.Zero;
			}
			else
			{
				result = Marshal.AllocHGlobal(Def.FieldList.Count * 4);
				try
				{
					for (int i = 0; i < Def.FieldList.Count; i++)
					{
						Exclude[i] = 1;
						Marshal.WriteInt32(result, i * 4, 1);
					}
				}
				catch
				{
					Marshal.FreeHGlobal(result);
					throw;
				}
			}
			return result;
		}

		private static bool HasGroupingLevel(TCustomClientDataSet ACDS, int Level)
		{
			for (int i = 0; i < ACDS.Aggregates2.Count; i++)
			{
				if (ACDS.Aggregates2[i].GroupingLevel == Level)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Keeps only aggregates at grouping level 0 or tied to the active index. Each new one gets
		/// a TAggregate built from its field, then each takes the next buffer offset plus one extra
		/// byte: sizes 8 and 4 give offsets 0 and 9 and a total of 14.
		/// </summary>
		private static void RebuildAggregates(TCustomClientDataSet ACDS)
		{
			int maxLevel = 0;
			ACDS.AggregateBufferSize = 0;
			for (int i = 0; i < ACDS.AggFields.Count; i++)
			{
				TAggregateField field = (TAggregateField)ACDS.AggFields.get_Fields(i);
				if (field.GroupingLevel == 0 || (field.IndexName ?? "") == (ACDS.ActiveIndexName ?? ""))
				{
					if (field.GroupingLevel > maxLevel)
					{
						maxLevel = field.GroupingLevel;
					}
					TAggregate aggregate;
					if (field.Handle == null)
					{
						aggregate = new TAggregate((TAggregates)null, ACDS);
						aggregate.Assign(field);
						// An inactive aggregate with an expression is switched on and off again
						// before its DataType is copied to the field.
						if (!aggregate.Active && !string.IsNullOrEmpty(aggregate.Expression))
						{
							aggregate.Active = true;
							aggregate.Active = false;
						}
						field.Handle = aggregate;
						field.ResultType = aggregate.DataType;
					}
					else
					{
						aggregate = field.Handle as TAggregate;
						field.ResultType = aggregate.DataType;
					}
					aggregate.RecBufOfs = ACDS.AggregateBufferSize;
					ACDS.AggregateBufferSize += aggregate.DataSize + 1;
				}
			}
			ACDS.MaxGroupingLevel = maxLevel;
			ACDS.AggregatesBuilt = true;
		}

		/// <summary>
		/// Tests bit indexes from 0 up to the size of ABits1 and stops at the first index set in
		/// both.
		/// </summary>
		private static bool BitsOverlap(TBits ABits1, TBits ABits2)
		{
			for (int i = 0; i < ABits1.Size; i++)
			{
				if (ABits1.get_Bits(i) && ABits2.get_Bits(i))
				{
					return true;
				}
			}
			return false;
		}
	}
}
