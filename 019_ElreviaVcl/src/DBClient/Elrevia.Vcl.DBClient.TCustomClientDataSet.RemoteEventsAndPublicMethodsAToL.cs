/*
 * Holds the remote event accessors, the constructor and Dispose, and the first group of public
 * operations of the client dataset. The operations wrap a native dataset base (DSBase) and cursor
 * (DSCursor) and turn nonzero status codes into exceptions through Check. Each event stores one
 * handler under a synchronized lock: adding replaces the current handler, and removing clears it
 * only when the same delegate is passed. The constructor builds the key buffers, master link,
 * params, aggregates and lists, and Dispose frees them once. Packets, updates and parameters are
 * sent and fetched through AppServer under ProviderName.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl;
using Elrevia.Vcl.Db;
using Elrevia.Delphi;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Variants;
using Elrevia.Vcl.Classes;
using Elrevia.Delphi.System;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.WinUtils;
using Elrevia.Vcl.DBClient;
using Elrevia.Vcl.DSIntf;
using Elrevia.Vcl.MidConst;
using Elrevia.Vcl.FMTBcd;
using Elrevia.Vcl.DBCommon;
namespace Elrevia.Vcl.DBClient
{
	public partial class TCustomClientDataSet : TDataSet
	{
		/// <summary>
		/// Synchronized on the instance, so the setter and the event accessors below cannot
		/// interleave on the same dataset.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnReconcileError(TReconcileErrorEvent Value)
		{
			ReconcileErrorHandler = Value;
		}
		
		[BrowsableAttribute(false)]
		protected internal event TReconcileErrorEvent OnReconcileError
		{
			// Add overwrites rather than combines, so only the last subscribed handler is ever
			// held.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_OnReconcileError(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				// Compares by reference, so removing a different delegate leaves the current
				// handler in place.
				if ((object)get_OnReconcileError() == (object)value)
					set_OnReconcileError(null);
			}
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TRemoteEvent get_BeforeApplyUpdates()
		{
			return BeforeApplyUpdatesHandler;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_BeforeApplyUpdates(TRemoteEvent Value)
		{
			BeforeApplyUpdatesHandler = Value;
		}
		
		[BrowsableAttribute(false)]
		protected internal event TRemoteEvent BeforeApplyUpdates
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_BeforeApplyUpdates(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if ((object)get_BeforeApplyUpdates() == (object)value)
					set_BeforeApplyUpdates(null);
			}
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TRemoteEvent get_AfterApplyUpdates()
		{
			return AfterApplyUpdatesHandler;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_AfterApplyUpdates(TRemoteEvent Value)
		{
			AfterApplyUpdatesHandler = Value;
		}
		
		[BrowsableAttribute(false)]
		protected internal event TRemoteEvent AfterApplyUpdates
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_AfterApplyUpdates(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if ((object)get_AfterApplyUpdates() == (object)value)
					set_AfterApplyUpdates(null);
			}
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TRemoteEvent get_BeforeGetRecords()
		{
			return BeforeGetRecordsHandler;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_BeforeGetRecords(TRemoteEvent Value)
		{
			BeforeGetRecordsHandler = Value;
		}
		
		[BrowsableAttribute(false)]
		protected internal event TRemoteEvent BeforeGetRecords
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_BeforeGetRecords(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if ((object)get_BeforeGetRecords() == (object)value)
					set_BeforeGetRecords(null);
			}
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TRemoteEvent get_AfterGetRecords()
		{
			return AfterGetRecordsHandler;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_AfterGetRecords(TRemoteEvent Value)
		{
			AfterGetRecordsHandler = Value;
		}
		
		[BrowsableAttribute(false)]
		protected internal event TRemoteEvent AfterGetRecords
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_AfterGetRecords(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if ((object)get_AfterGetRecords() == (object)value)
					set_AfterGetRecords(null);
			}
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TRemoteEvent get_BeforeRowRequest()
		{
			return onBeforeExecute;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_BeforeRowRequest(TRemoteEvent Value)
		{
			onBeforeExecute = Value;
		}
		
		[BrowsableAttribute(false)]
		protected internal event TRemoteEvent BeforeRowRequest
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_BeforeRowRequest(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if ((object)get_BeforeRowRequest() == (object)value)
					set_BeforeRowRequest(null);
			}
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TRemoteEvent get_AfterRowRequest()
		{
			return onAfterExecute;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_AfterRowRequest(TRemoteEvent Value)
		{
			onAfterExecute = Value;
		}
		
		[BrowsableAttribute(false)]
		protected internal event TRemoteEvent AfterRowRequest
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_AfterRowRequest(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if ((object)get_AfterRowRequest() == (object)value)
					set_AfterRowRequest(null);
			}
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TRemoteEvent get_BeforeExecute()
		{
			return onBeforeApplyUpdates;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_BeforeExecute(TRemoteEvent Value)
		{
			onBeforeApplyUpdates = Value;
		}
		
		[BrowsableAttribute(false)]
		protected internal event TRemoteEvent BeforeExecute
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_BeforeExecute(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if ((object)get_BeforeExecute() == (object)value)
					set_BeforeExecute(null);
			}
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TRemoteEvent get_AfterExecute()
		{
			return onAfterApplyUpdates;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_AfterExecute(TRemoteEvent Value)
		{
			onAfterApplyUpdates = Value;
		}
		
		[BrowsableAttribute(false)]
		protected internal event TRemoteEvent AfterExecute
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_AfterExecute(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if ((object)get_AfterExecute() == (object)value)
					set_AfterExecute(null);
			}
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TRemoteEvent get_BeforeGetParams()
		{
			return BeforeGetParamsHandler;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_BeforeGetParams(TRemoteEvent Value)
		{
			BeforeGetParamsHandler = Value;
		}
		
		[BrowsableAttribute(false)]
		protected internal event TRemoteEvent BeforeGetParams
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_BeforeGetParams(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if ((object)get_BeforeGetParams() == (object)value)
					set_BeforeGetParams(null);
			}
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TRemoteEvent get_AfterGetParams()
		{
			return AfterGetParamsHandler;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_AfterGetParams(TRemoteEvent Value)
		{
			AfterGetParamsHandler = Value;
		}
		
		[BrowsableAttribute(false)]
		protected internal event TRemoteEvent AfterGetParams
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				set_AfterGetParams(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				if ((object)get_AfterGetParams() == (object)value)
					set_AfterGetParams(null);
			}
		}
		
		/// <summary>
		/// Sets up the helpers that later calls rely on before any cursor exists. Dispose frees
		/// them again.
		/// </summary>
		public TCustomClientDataSet(Component AOwner) : base(AOwner)
		{
			// Sixteen slots match the 16 key field numbers that GetIndexInfo copies in.
			indexFieldNumbers = new int[16];
			// Key buffers indexed by TKeyIndex. GotoKey and GotoNearest read slot 0 as the lookup
			// key.
			KeyBuffers = new TKeyBuffer[6];
			bufferList = new TDBBufferList();
			MasterLink = new TMasterDataLink(this);
			// Master record changes resync this detail and master disable cancels its range, so
			// both handlers must be wired before the dataset opens.
			MasterLink.set_OnMasterChange(new TNotifyEvent(SyncToMasterRecord));
			MasterLink.set_OnMasterDisable(new TNotifyEvent(CancelMasterRange));
			// This field backs PacketRecords, so a new dataset starts with a packet size of -1.
			NestedSourceState = -1;
			FetchOnDemandFlag = true;
			CommandParams = new TParams(this);
			Aggregates2 = new TAggregates(this);
			GroupLists = new TList();
			LoadingFromFile = false;
			PersistOnClose = false;
			ObjectView = true;
		}
		
		/// <summary>
		/// The Disposed_ flag makes repeated calls do nothing after the first one.
		/// </summary>
		public override void Dispose()
		{
			if (!Disposed_)
			{
				// Cleared before base.Dispose runs, so the base teardown does not treat the cursor
				// as open.
				CursorOpened = false;
				base.Dispose();
				FreePacketBuffer();
				// The held data packet is released only when a holder exists.
				if (DataPacketHolder != null)
					DSIntf.Unit.FreeDataPacket(ref DataPacketHolder.DataPacket);
				// Detaching the server and broker before dropping AppServer releases any links
				// they hold back to this dataset.
				SetRemoteServer(null);
				SetConnectionBroker(null);
				AppServer = null;
				// FreeAndNil takes an object by ref, so each field goes through a temporary and
				// gets back whatever value the call leaves.
				object masterLink = MasterLink;
				SysUtils.Unit.FreeAndNil(ref masterLink);
				MasterLink = (TMasterDataLink)masterLink;
				object defs = indexDefs;
				SysUtils.Unit.FreeAndNil(ref defs);
				indexDefs = (TIndexDefs)defs;
				object commandParams = CommandParams;
				SysUtils.Unit.FreeAndNil(ref commandParams);
				CommandParams = (TParams)commandParams;
				object aggregates = Aggregates2;
				SysUtils.Unit.FreeAndNil(ref aggregates);
				Aggregates2 = (TAggregates)aggregates;
				object buffers = bufferList;
				SysUtils.Unit.FreeAndNil(ref buffers);
				bufferList = (TDBBufferList)buffers;
				// Child lists are freed before the GroupLists container that follows.
				FreeChildLists();
				object groupLists = GroupLists;
				SysUtils.Unit.FreeAndNil(ref groupLists);
				GroupLists = (TList)groupLists;
				object changedFields = ChangedFields;
				SysUtils.Unit.FreeAndNil(ref changedFields);
				ChangedFields = (TBits)changedFields;
				Disposed_ = true;
			}
		}
		
		[BrowsableAttribute(false)]
		public TConnectionBroker ConnectionBroker
		{
			get
			{
				return ConnectionBroker2;
			}
			// The setter routes through SetConnectionBroker rather than writing ConnectionBroker2
			// directly.
			[param: In]
			set
			{
				SetConnectionBroker(value);
			}
		}
		
		[BrowsableAttribute(false)]
		public string IndexFieldNames
		{
			get
			{
				return GetAlternateText();
			}
			[param: In]
			set
			{
				SelectIndexWithDefault(value);
			}
		}
		
		[BrowsableAttribute(false)]
		public string MasterFields
		{
			get
			{
				return GetFieldNames();
			}
			[param: In]
			set
			{
				SetMasterFieldNames(value);
			}
		}
		
		/// <summary>
		/// Backed by NestedSourceState, which is the same value GetNextPacket requests and compares
		/// against to detect the end of data.
		/// </summary>
		[BrowsableAttribute(false)]
		public int PacketRecords
		{
			get
			{
				return NestedSourceState;
			}
			set
			{
				NestedSourceState = value;
			}
		}
		
		[BrowsableAttribute(false)]
		public TCustomRemoteServer RemoteServer
		{
			get
			{
				return GetRemoteServer();
			}
			set
			{
				SetRemoteServer(value);
			}
		}
		
		/// <summary>
		/// Builds an index on the open dataset. The grouping level can only be stored on an
		/// IndexDef after the defs have been refreshed to include the new index.
		/// </summary>
		public void AddIndex([In] string Name, [In] string Fields, TIndexOptions Options, [In][DefaultParameterValue("")] string DescFields, [In][DefaultParameterValue("")] string CaseInsFields, [In][DefaultParameterValue(0)] int GroupingLevel)
		{
			TIndexDef lIndexDef;
			DSIDXDesc iDX = new DSIDXDesc();
			iDX.__Initialize__();
			// Indexes can only be added outside edit or insert, and FieldDefs must be current for
			// FillIndexDesc to resolve the field names.
			CheckBrowseMode();
			FieldDefs.Update();
			FillIndexDesc(ref iDX, Name, Fields, DescFields, CaseInsFields, Options);
			// The native index change moves the cursor, so the cached position is marked stale
			// first.
			CursorPosChanged();
			Check(DSBase.CreateIndex(ref iDX));
			if (GroupingLevel > 0)
			{
				IndexDefs.Update();
				lIndexDef = IndexDefs.Find(Name);
				if (lIndexDef != null)
				{
					lIndexDef.GroupingLevel = GroupingLevel;
				}
			}
			else
			{
				// Without a grouping level the defs are only marked stale and are refreshed on
				// their next use.
				IndexDefs.Updated = false;
			}
		}
		
		/// <summary>
		/// When the dataset is closed the packet becomes the whole Data, and when it is open the
		/// packet is merged into the current records.
		/// </summary>
		public void AppendData([In][OleVariant] object Data, bool HitEOF)
		{
			if (!Active)
			{
				this.Data = Data;
				// Without HitEOF the data is flagged partial, so more packets can still be
				// requested.
				if (!HitEOF)
					DSBase.SetProp(DSProp.dspropDSISPARTIAL, 0);
			}
			else
			{
				AddDataPacket(DSIntf.Unit.VarToDataPacket(Data), HitEOF);
				// In browse mode, an empty result goes to the first record, and otherwise the
				// buffers are resynced around the current cursor position.
				if (State == TDataSetState.dsBrowse)
					if (IsEmpty())
						First();
					else
					{
						UpdateCursorPos();
						Resync(default(TResyncMode));
					}
			}
		}
		
		public void ApplyRange()
		{
			CheckBrowseMode();
			// Moves to the first record only when SetCursorRange reports that a range was set.
			if (SetCursorRange())
				First();
		}
		
		/// <summary>
		/// Updates are always applied from the top-most master: with master A and detail B, calling
		/// B.ApplyUpdates sends A.Delta and reconciles A.
		/// </summary>
		public virtual int ApplyUpdates(int MaxErrors)
		{
			int result;
			TCustomClientDataSet lClientDataSet;
			CheckBrowseMode();
			lClientDataSet = this;
			while (lClientDataSet.MasterDataSet != null)
			{
				lClientDataSet = lClientDataSet.MasterDataSet;
			}
			// With no pending changes the server is not called and 0 is returned.
			if (lClientDataSet.ChangeCount == 0)
				result = 0;
			else
				lClientDataSet.Reconcile(lClientDataSet.DoApplyUpdates(lClientDataSet.Delta, MaxErrors, out result));
			return result;
		}
		
		/// <summary>
		/// A bookmark counts as valid only if the cursor can move to it and then read the record
		/// there, which needs both calls to return status 0.
		/// </summary>
		public override bool BookmarkValid([In] nint Bookmark)
		{
			bool result = DSCursor != null;
			if (result)
			{
				// Moving to the bookmark shifts the native cursor, so the cached position is
				// marked stale first.
				CursorPosChanged();
				result = !((DSCursor.MoveToBookMark(Bookmark) != 0) || (DSCursor.GetCurrentRecord(IntPtr.Zero) != 0));
			}
			return result;
		}
		
		public override void Cancel()
		{
			base.Cancel();
			// If the dataset is still in key-editing state after the base cancel, the key buffer
			// is discarded without posting.
			if (State == TDataSetState.dsSetKey)
				PostKeyBuffer(false);
		}
		
		public void CancelRange()
		{
			CheckBrowseMode();
			UpdateCursorPos();
			// Resync runs only when ResetCursorRange reports that a range was actually removed.
			if (ResetCursorRange())
				Resync(default(TResyncMode));
		}
		
		public void CancelUpdates()
		{
			// A rollback to 0 discards every pending change.
			RollBackUpdates(0);
		}
		
		public override TStream CreateBlobStream(TField Field, TBlobStreamMode Mode)
		{
			ushort lStatus;
			uint lLen = 0;
			IntPtr lBookmark = IntPtr.Zero;
			// Blob length is probed only when an active record buffer exists.
			if (TryGetActiveBuffer(ref lBookmark))
			{
				lStatus = DSCursor.GetBlobLen(lBookmark, unchecked((uint)Field.FieldNo), ref lLen);
				// When GetBlobLen returns status 16393 and FetchOnDemand is set, blobs are fetched
				// from the provider before the stream is built.
				if ((lStatus == 16393) && FetchOnDemand)
					FetchBlobs();
			}
			return new TClientBlobStream((TBlobField)Field, Mode);
		}
		
		/// <summary>
		/// Creates an empty in-memory dataset from FieldDefs, or from Fields when no defs exist,
		/// and then opens it.
		/// </summary>
		public void CreateDataSet()
		{
			int lFieldCount;
			int lFieldNo;
			DSFLDDesc[] lFlds;
			IntPtr lFldBuf;
			CheckInactive();
			InitFieldDefsFromFields();
			lFieldCount = 0;
			ValidateFieldDefs(FieldDefs, ref lFieldCount);
			// A dataset with zero fields is rejected before any native object is created.
			if (lFieldCount == 0)
				Db.Unit.DatabaseError(MidConst.Unit.SCannotCreateDataSet, null);
			lFlds = new DSFLDDesc[lFieldCount];
			lFieldNo = 0;
			FillFieldDescs(this, FieldDefs, lFlds, ref lFieldNo);
			DSBase = CreateDSBase();
			try
			{
				// The native descriptor buffer is freed in the finally block, whether Create
				// succeeds or fails.
				lFldBuf = WinUtils.Unit.ArrayToNativeBuf(lFlds, IntPtr.Zero);
				try
				{
					Check(DSBase.Create(unchecked((uint)lFieldCount), lFldBuf, Name));
				}
				finally
				{
					Marshal.FreeHGlobal(lFldBuf);
				}
				BuildIndexDescs(this);
			}
			catch
			{
				// On any failure the half-built base and clone origin are dropped before
				// rethrowing, so a later Open does not reuse them.
				DSBase = null;
				CloneOrigin = null;
				throw;
			}
			Open();
		}
		
		/// <summary>
		/// The clone shares Source's DSBase and gets its own cursor. Reset clears the filter,
		/// index, master and server settings, KeepSettings keeps this dataset's own settings, and
		/// otherwise the settings are copied from Source.
		/// </summary>
		public virtual void CloneCursor(TCustomClientDataSet Source, bool Reset, [DefaultParameterValue(false)] bool KeepSettings)
		{
			Source.CheckActive();
			// The dataset must be closed before its base is swapped for the shared one.
			Close();
			DSBase = Source.DSBase;
			// Source's cursor position is flushed so the clone opens on the same data state.
			Source.UpdateCursorPos();
			CloneOrigin = Source;
			MasterDataSet = Source.MasterDataSet;
			if (Reset)
			{
				Filtered = false;
				Filter = "";
				set_OnFilterRecord(null);
				IndexName = "";
				MasterSource = null;
				MasterFields = "";
				ReadOnly = false;
				RemoteServer = null;
				ProviderName = "";
				AppServer = null;
			}
			else if (!KeepSettings)
			{
				Filter = Source.Filter;
				set_OnFilterRecord(Source.get_OnFilterRecord());
				FilterOptions = Source.FilterOptions;
				Filtered = Source.Filtered;
				// An index is copied by name when Source has one, and otherwise by its field list.
				if (Source.IndexName != "")
					IndexName = Source.IndexName;
				else
					IndexFieldNames = Source.IndexFieldNames;
				MasterSource = Source.MasterSource;
				MasterFields = Source.MasterFields;
				ReadOnly = Source.ReadOnly;
				RemoteServer = Source.RemoteServer;
				ProviderName = Source.ProviderName;
				// AppServer is copied only if Source already holds one.
				if (Source.HasAppServer)
					AppServer = Source.AppServer;
			}
			Open();
			if (Reset)
			{
				// After a reset, the source's expression and function filters are dropped from the
				// new cursor and the buffers are resynced.
				if (Source.ExprFilter != IntPtr.Zero)
					DSCursor.DropFilter(Source.ExprFilter);
				if (Source.FuncFilter != IntPtr.Zero)
					DSCursor.DropFilter(Source.FuncFilter);
				Resync(default(TResyncMode));
			}
			// Both datasets register for notification because they share one base.
			RegisterNotifyCallback();
			Source.RegisterNotifyCallback();
		}
		
		public override int CompareBookmarks([In] nint Bookmark1, [In] nint Bookmark2)
		{
			int lFlag1;
			lFlag1 = an.a[Convert.ToInt32(Bookmark1 == IntPtr.Zero), Convert.ToInt32(Bookmark2 == IntPtr.Zero)];
			// Only a lookup result of 2 leads to a native comparison, and a comparison result of 2
			// is then reported as 0.
			if (lFlag1 == 2)
			{
				Check(DSCursor.CompareBookMarks(Bookmark1, Bookmark2, ref lFlag1));
				if (lFlag1 == 2)
					lFlag1 = 0;
			}
			return lFlag1;
		}
		
		/// <summary>
		/// Constraints stay disabled while the nesting count from DisableConstraints is above zero.
		/// </summary>
		public bool ConstraintsDisabled()
		{
			return reconcileCount > 0;
		}
		
		[return: OleVariant]
		public virtual object DataRequest([OleVariant] object Data)
		{
			return AppServer.AS_DataRequest(ProviderName, Data);
		}
		
		public void DeleteIndex([In] string Name)
		{
			IntPtr lName;
			CheckBrowseMode();
			// Deleting the active index (compared case-insensitively) first switches to the
			// default order.
			if (SysUtils.Unit.AnsiCompareText(Name, IndexName) == 0)
				IndexName = "";
			// The name is passed to the native call as an ANSI buffer and freed in finally.
			lName = Marshal.StringToHGlobalAnsi(Name);
			try
			{
				Check(DSBase.RemoveIndex(lName));
			}
			finally
			{
				Marshal.FreeHGlobal(lName);
			}
			IndexDefs.Updated = false;
		}
		
		/// <summary>
		/// Nested calls are counted. The native property is set only on the first call, so calling
		/// Disable twice and then Enable once leaves constraints still disabled.
		/// </summary>
		public void DisableConstraints()
		{
			if (reconcileCount == 0)
				Check(DSBase.SetProp(DSProp.dspropCONSTRAINTS_DISABLED, 1));
			reconcileCount++;
		}
		
		public void EnableConstraints()
		{
			// Calling Enable when the count is already 0 has no effect. The property is cleared
			// only when the count drops back to 0.
			if (reconcileCount != 0)
			{
				reconcileCount--;
				if (reconcileCount == 0)
					Check(DSBase.SetProp(DSProp.dspropCONSTRAINTS_DISABLED, 0));
			}
		}
		
		public void EditKey()
		{
			SetKeyBuffer(TKeyIndex.kiLookup, false);
		}
		
		public void EditRangeEnd()
		{
			SetKeyBuffer(TKeyIndex.kiRangeEnd, false);
		}
		
		public void EditRangeStart()
		{
			SetKeyBuffer(TKeyIndex.kiRangeStart, false);
		}
		
		/// <summary>
		/// Removes all records but marks the data as changed. ProviderEOF is set so that
		/// GetNextPacket will not fetch the records back.
		/// </summary>
		public void EmptyDataSet()
		{
			CheckBrowseMode();
			Check(DSBase.Reset());
			DSBase.SetProp(DSProp.dspropDATAHASCHANGED, 1);
			ProviderEOF = true;
			Resync(default(TResyncMode));
			InitRecord(ActiveBuffer());
		}
		
		public virtual void Execute()
		{
			// Every parameter type flag is passed, so all of Params is packaged.
			DoExecute(Unit.PackageParams(Params, TParamTypes.ptUnknown | TParamTypes.ptInput | TParamTypes.ptOutput | TParamTypes.ptInputOutput | TParamTypes.ptResult));
		}
		
		public void FetchBlobs()
		{
			RefreshRowRequest(TFetchOptions.foBlobs);
		}
		
		public void FetchDetails()
		{
			RefreshRowRequest(TFetchOptions.foDetails);
		}
		
		/// <summary>
		/// Unlike FetchBlobs and FetchDetails, this also resyncs so the refreshed values reach the
		/// record buffers.
		/// </summary>
		public void RefreshRecord()
		{
			RefreshRowRequest(TFetchOptions.foRecord);
			Resync(default(TResyncMode));
		}
		
		public void FetchParams()
		{
			// The owner value is passed by ref through the before hook, the server call and the
			// after hook, so the hooks can exchange data with the server.
			object lOwner = null;
			DoBeforeGetParams(ref lOwner);
			Unit.UnpackParams(AppServer.AS_GetParams(ProviderName, ref lOwner), Params);
			DoAfterGetParams(ref lOwner);
		}
		
		public virtual bool FindKey([In] params object[] KeyValues)
		{
			CheckBrowseMode();
			// Fills the lookup key buffer from KeyValues before GotoKey searches on it.
			SetKeyFields(TKeyIndex.kiLookup, KeyValues);
			return GotoKey();
		}
		
		public void FindNearest([In] params object[] KeyValues)
		{
			CheckBrowseMode();
			SetKeyFields(TKeyIndex.kiLookup, KeyValues);
			GotoNearest();
		}
		
		public override bool GetCurrentRecord(nint Buffer)
		{
			// Returns false for an empty dataset or when the active buffer is not on a current
			// record, such as a BOF, EOF or inserted placeholder.
			if (!IsEmpty() && (GetBookmarkFlag(ActiveBuffer()) == TBookmarkFlag.bfCurrent))
			{
				UpdateCursorPos();
				return DSCursor.GetCurrentRecord(Buffer) == 0;
			}
			else
			{
				return false;
			}
		}
		
		public override bool GetFieldData(TField Field, nint Buffer)
		{
			bool result = false;
			int retVal = 0, i;
			IntPtr lRecPtr = IntPtr.Zero;
			// Data and internal-calc fields are read from the native cursor. Other field kinds are
			// read from the calculated area of the record buffer, and only in browse, edit, insert
			// and calc-fields states.
			if (TryGetActiveBuffer(ref lRecPtr))
				switch (Field.FieldKind)
				{
					case TFieldKind.fkData:
					case TFieldKind.fkInternalCalc:
						Check(DSCursor.GetField(lRecPtr, unchecked((uint)Field.FieldNo), Buffer, ref retVal));
						result = retVal == 0;
						break;
					default:
						switch (State)
						{
							case TDataSetState.dsBrowse:
							case TDataSetState.dsEdit:
							case TDataSetState.dsInsert:
							case TDataSetState.dsCalcFields:
								// The calculated area starts at KeyFieldCount2 past the record
								// start. Its first byte at the field offset is a nonzero flag when
								// the field holds a value.
								lRecPtr = (IntPtr)((lRecPtr) + KeyFieldCount2 + Field.Offset);
								result = Marshal.ReadByte(lRecPtr) != 0;
								if (result && (Buffer != IntPtr.Zero))
								{
									// The value bytes follow the flag. With DataSize 4, retVal
									// becomes 5 and the loop copies record bytes 1 through 4 into
									// Buffer bytes 0 through 3.
									i = 1;
									retVal = Field.DataSize;
									if (retVal >= i)
									{
										retVal = retVal + 1;
										do
										{
											Marshal.WriteByte(Buffer, i - 1, Marshal.ReadByte(lRecPtr, i));
											i = i + 1;
										}
										while (!(i == retVal));
									}
								}
								break;
						}
						break;
				}
			return result;
		}
		
		public override bool GetFieldData(int FieldNo, nint Buffer)
		{
			bool result;
			IntPtr lRecPtr = IntPtr.Zero;
			result = TryGetActiveBuffer(ref lRecPtr);
			int retVal = 0;
			if (result)
			{
				Check(DSCursor.GetField(lRecPtr, unchecked((uint)FieldNo), Buffer, ref retVal));
				result = retVal == 0;
			}
			return result;
		}
		
		public TGroupPosInds GetGroupState(int Level)
		{
			// Returns the default value when the dataset is inactive, aggregates are off or no
			// index is active, and raises when Level exceeds GroupingDepth.
			if (!Active || !AggregatesActive || ActiveIndexName == "")
				return default(TGroupPosInds);
			if (Level > GroupingDepth)
				Db.Unit.DatabaseError(MidConst.Unit.SAggsNoSuchLevel, this);
			UpdateCursorPos();
			return GetGroupPosition(Level);
		}
		
		public void GetIndexInfo(string IndexName)
		{
			int Index;
			DSIDXDesc IDXDesc = new DSIDXDesc();
			IDXDesc.__Initialize__();
			// On success this caches the field count, 16 key field numbers and key length of the
			// active index.
			if (DSCursor.GetIndexDescs(unchecked((LongBool)(-1)), ref IDXDesc) == 0)
			{
				ChangeTally = IDXDesc.iFields;
				Array.Copy(IDXDesc.iKeyFields, indexFieldNumbers, 16);
				KeyLength = unchecked((ushort)IDXDesc.iKeyLen);
			}
			Index = IndexDefs.IndexOf(IndexName);
			// A name missing from IndexDefs gives MinGroupLevel 0.
			if (Index != -1)
				MinGroupLevel = IndexDefs[Index].GroupingLevel;
			else
				MinGroupLevel = 0;
		}
		
		public void GetIndexNames(TStrings List)
		{
			IndexDefs.Update();
			IndexDefs.GetItemNames(List);
		}
		
		public int GetNextPacket()
		{
			int result = 0;
			CheckActive();
			// After the provider reports end of data, no further request is made and 0 is
			// returned.
			if (ProviderEOF)
				result = 0;
			else
			{
				UpdateCursorPos();
				// With PacketRecords 0 and an active master link, this only checks the detail
				// records and leaves the result at 0.
				if ((NestedSourceState == 0) && MasterLink.Active && (MasterLink.Fields.Count > 0))
				{
					CheckDetailRecords();
				}
				else
				{
					// A count different from the request marks the end of data: asking for 50 and
					// getting 30 sets ProviderEOF.
					AddDataPacket(DoGetRecords(NestedSourceState, out result, 0, "", Variants.Unit.Unassigned()), result != NestedSourceState);
					ProviderEOF = result != NestedSourceState;
				}
				Resync(default(TResyncMode));
			}
			return result;
		}
		
		[return: Variant]
		public object GetOptionalParam([In] string ParamName)
		{
			return InternalGetOptionalParam(ParamName, 0);
		}
		
		public void GotoCurrent(TCustomClientDataSet DataSet)
		{
			CheckBrowseMode();
			// The next pending packet is fetched before positioning, then the bookmark is taken
			// from the other dataset.
			FetchNextPacketIfNeeded();
			DataSet.CheckActive();
			Bookmark = DataSet.Bookmark;
		}
		
		public bool GotoKey()
		{
			IntPtr pData;
			CheckBrowseMode();
			DoBeforeScroll();
			CursorPosChanged();
			FetchNextPacketIfNeeded();
			bool result;
			// Slot 0 holds the lookup key filled by SetKeyFields or EditKey.
			pData = KeyBuffers[0].Data;
			result = DSCursor.GetRecordForKey((uint)KeyBuffers[0].FieldCount, 0, pData, IntPtr.Zero) == 0;
			// On a miss the position and buffers are left as they were and AfterScroll does not
			// fire.
			if (result)
			{
				Resync(TResyncMode.rmExact | TResyncMode.rmCenter);
				DoAfterScroll();
			}
			return result;
		}
		
		public void GotoNearest()
		{
			IntPtr pData;
			DBSearchCond lSearchCond;
			CheckBrowseMode();
			DoBeforeScroll();
			FetchNextPacketIfNeeded();
			pData = KeyBuffers[0].Data;
			// An exclusive key moves to the first record strictly greater than the key, and
			// otherwise to the first record greater than or equal to it.
			if (KeyBuffers[0].Exclusive)
				lSearchCond = DBSearchCond.keySEARCHGT;
			else
				lSearchCond = DBSearchCond.keySEARCHGEQ;
			Check(DSCursor.MoveToKey(lSearchCond, (uint)KeyBuffers[0].FieldCount, 0, pData));
			// Resync and AfterScroll always run here, because a failed MoveToKey has already
			// raised through Check.
			Resync(TResyncMode.rmCenter);
			DoAfterScroll();
		}
		
		[BrowsableAttribute(false)]
		public bool HasAppServer
		{
			get
			{
				return HasAppServerObject();
			}
		}
		
		public override bool Locate([In] string KeyFields, [In][Variant] object KeyValues, TLocateOptions Options)
		{
			bool result;
			// BeforeScroll always fires, but AfterScroll and the centered resync happen only when
			// a record is found.
			DoBeforeScroll();
			result = LocateRecord(KeyFields, KeyValues, Options, true);
			if (result)
			{
				Resync(TResyncMode.rmExact | TResyncMode.rmCenter);
				DoAfterScroll();
			}
			return result;
		}
	}
}
