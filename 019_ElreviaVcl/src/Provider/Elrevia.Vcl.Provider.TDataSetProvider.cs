/*
 * Serves a TDataSet's rows to clients as data packets and writes client changes back to it,
 * through a TBaseProvider subclass and a nested factory. Row fetches go InternalGetRecords, then
 * the base class, then CreateDataPacket, which hands a reused TDataPacketWriter the data set.
 * Updates go InternalApplyUpdates, then the resolver picked by ResolveToDataSet, then back to
 * LocateRecord, UpdateRecord and FetchDetails. The flag dataSetOpened and the recordsSent count
 * are shared across calls, so ResetDataSet closes the data set only when the provider opened it.
 * Command text and parameters must be applied through the Before hooks before any fetch or execute
 * reads the data set.
 */
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DSIntf;
using Elrevia.Vcl.Variants;
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Elrevia.Vcl.DBClient;
using Elrevia.Vcl.SysUtils;
namespace Elrevia.Vcl.Provider
{
	using TField = Elrevia.Vcl.Db.TField;
	
	/// <summary>
	/// A TDataSetProvider component obtains data from an underlying TDataSet component.
	/// </summary>
	public partial class TDataSetProvider : TBaseProvider
	{
		/// <summary>
		/// Chooses which resolver CreateResolver builds: TDataSetResolver when true, TSQLResolver
		/// when false.
		/// </summary>
		private bool resolveToDataSet;
		private bool constraints;
		/// <summary>
		/// Records whether InternalApplyUpdates began the transaction itself, so it ends only a
		/// transaction it started.
		/// </summary>
		private bool transactionStarted;
		private TDataSet dataSet;
		/// <summary>
		/// Set when the provider opened the data set itself; ResetDataSet closes the data set only
		/// while this is true.
		/// </summary>
		private bool dataSetOpened;
		/// <summary>
		/// Created lazily by CreateDataPacket and kept across packets; Dispose frees it.
		/// </summary>
		private TDataPacketWriter dataPacketWriter;
		private TGetDSProps onGetDataSetProperties;
		/// <summary>
		/// Created on first use by SetParams and refilled in place on later calls.
		/// </summary>
		private TParams providerParams;
		/// <summary>
		/// Running count of rows sent since the last reset or metadata request.
		/// </summary>
		private int recordsSent;
		private TGetTableNameEvent onGetTableName;
		private TUpdateMode updateMode;
		
		/// <summary>
		/// Positions Source on the row that Delta describes by locating on the key fields chosen
		/// for Mode. For a delta packet the old field values are used, since they identify the row
		/// as it stood before the change; otherwise current values are used. Returns what Locate
		/// returns, and raises SNoKeySpecified when Mode selects no fields.
		/// </summary>
		internal bool LocateMatchingRecord(TDataSet Source, TDataSet Delta, TUpdateMode Mode)
		{
			bool Result = false;
			TList Fields;
			bool IsDelta;
			{
				// The ISDELTA property is read into a 4-byte unmanaged buffer, which the finally
				// block always frees. A nonzero value marks a delta packet.
				IntPtr DeltaProp = Marshal.AllocHGlobal(4);
				try
				{
					(Delta as TPacketDataSet).DSBase.GetProp(DSProp.dspropISDELTA, DeltaProp);
					IsDelta = Marshal.ReadInt32(DeltaProp) != 0;
				}
				finally
				{
					Marshal.FreeHGlobal(DeltaProp);
				}
			}
			Fields = new TList();
			try
			{
				GetKeyFields(Delta, Mode, Fields);
				// Several keys need a variant array of values and a semicolon-separated name list.
				// For fields ID and Name this gives "ID;Name" with values in slots 0 and 1.
				if (Fields.Count > 1)
				{
					int[] Bounds = new int[2] {0, Fields.Count - 1};
					object KeyValues = null;
					KeyValues = Variants.Unit.VarArrayCreate(Bounds, Variants.Unit.varVariant);
					string KeyNames = "";
					for (int i = 0; i <= Fields.Count - 1; i++)
					{
						TField Field = ((Fields[i]) as TField);
						if (IsDelta)
						{
							Variants.VariantHelper.set_Items(KeyValues, new int[] { i }, Field.OldValue);
						}
						else
						{
							Variants.VariantHelper.set_Items(KeyValues, new int[] { i }, Field.Value);
						}
						// The separator goes in before every name but the first, so no trailing
						// semicolon is left.
						if (KeyNames != "")
						{
							KeyNames = KeyNames + (";");
						}
						KeyNames = KeyNames + (Field.FieldName);
					}
					Result = Source.Locate(KeyNames, KeyValues, 0);
				}
				else
				{
					if (Fields.Count == 1)
					{
						TField Field = ((Fields[0]) as TField);
						if (IsDelta)
						{
							Result = Source.Locate(Field.FieldName, (Field.OldValue), 0);
						}
						else
						{
							Result = Source.Locate(Field.FieldName, (Field.Value), 0);
						}
					}
					else
					{
						Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.MidConst.Unit), "Elrevia.Vcl.MidConst:SNoKeySpecified"), null);
					}
				}
			}
			finally
			{
				Fields.Free();
			}
			return Result;
		}
		
		/// <summary>
		/// Returns the provider to the first row for a fresh fetch. It closes the data set and
		/// resets the packet writer only when the provider opened it, then calls PSReset. If the
		/// data set is still active, it moves to the first row and zeroes recordsSent.
		/// </summary>
		internal void ResetDataSet()
		{
			CheckDataSet();
			if (dataSetOpened)
			{
				if (dataPacketWriter != null)
				{
					dataPacketWriter.Reset();
				}
				DataSet.Close();
				dataSetOpened = false;
			}
			(((DataSet) as Elrevia.Vcl.Db.IProviderSupport)).PSReset();
			if (DataSet.Active)
			{
				DataSet.First();
			}
			recordsSent = 0;
		}
		
		/// <summary>
		/// An empty or null command leaves the current command in place. Any other text requires
		/// poAllowCommandText in Options, otherwise it raises SCannotChangeCommandText before the
		/// data set is touched.
		/// </summary>
		internal void SetCommandText([In] string CommandText)
		{
			if (!string.IsNullOrEmpty(CommandText))
			{
				if ((Options & TProviderOptions.poAllowCommandText) == 0)
				{
					Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.MidConst.Unit), "Elrevia.Vcl.MidConst:SCannotChangeCommandText"), null);
				}
				CheckDataSet();
				(((DataSet) as Elrevia.Vcl.Db.IProviderSupport)).PSSetCommandText(CommandText);
			}
		}
		
		internal void AssignDataSet(TDataSet Value)
		{
			dataSet = Value;
		}
		
		/// <summary>
		/// When the setting changes, the existing resolver is freed, so that a later CreateResolver
		/// call can build the matching kind.
		/// </summary>
		internal void SetResolveToDataSet(bool Value)
		{
			if (Value != resolveToDataSet && Resolver != null)
			{
				FreeResolver();
			}
			resolveToDataSet = Value;
		}
		
		/// <summary>
		/// The handler may rewrite TableName through the ref argument; with no handler the name
		/// passes through unchanged.
		/// </summary>
		protected internal virtual void DoGetTableName([In] TDataSet DataSet, ref string TableName)
		{
			if (get_OnGetTableName() != null)
			{
				get_OnGetTableName()(this, DataSet, ref TableName);
			}
		}
		
		public TDataSetProvider(System.ComponentModel.Component AOwner)
			: base(AOwner)
		{
			resolveToDataSet = false;
			updateMode = TUpdateMode.upWhereAll;
			dataPacketWriter = null;
			constraints = true;
			recordsSent = 0;
		}
		
		/// <summary>
		/// Command text and parameters are applied before the base handler runs, so the fetch that
		/// follows works on the updated query.
		/// </summary>
		protected internal override void DoBeforeGetRecords(int Count, int Options, [In] string CommandText, ref object Params, ref object OwnerData)
		{
			SetCommandText(CommandText);
			SetParams(Params);
			base.DoBeforeGetRecords(Count, Options, CommandText, ref Params, ref OwnerData);
		}
		
		protected internal override void DoBeforeExecute([In] string CommandText, ref object Params, ref object OwnerData)
		{
			SetCommandText(CommandText);
			SetParams(Params);
			base.DoBeforeExecute(CommandText, ref Params, ref OwnerData);
		}
		
		protected internal void CheckDataSet()
		{
			if (DataSet == null)
			{
				Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.MidConst.Unit), "Elrevia.Vcl.MidConst:SMissingDataSet"), null);
			}
		}
		
		/// <summary>
		/// A clear variant leaves the current parameters as they are. Otherwise the list is
		/// emptied, refilled by unpacking Values, and pushed to the data set.
		/// </summary>
		protected internal void SetParams([In] object Values)
		{
			if (!Variants.Unit.VarIsClear(Values))
			{
				CheckDataSet();
				if (providerParams == null)
				{
					providerParams = new TParams();
				}
				providerParams.Clear();
				Elrevia.Vcl.DBClient.Unit.UnpackParams(Values, providerParams);
				(((DataSet) as Elrevia.Vcl.Db.IProviderSupport)).PSSetParams(providerParams);
			}
		}
		
		/// <summary>
		/// The data set's own attributes are added first, then any that the OnGetDataSetProperties
		/// handler returns. Each returned item must itself be an array of exactly three elements
		/// (high bound minus low bound equals 2, as with bounds 0..2). Items of any other shape,
		/// and a non-array result, are skipped without error.
		/// </summary>
		protected internal virtual void DoGetProviderAttributes([In] TDataSet DataSet, [In] TList List)
		{
			 (((DataSet) as Elrevia.Vcl.Db.IProviderSupport)).PSGetAttributes(List);
			if (onGetDataSetProperties != null)
			{
				object Props;
				onGetDataSetProperties(this, DataSet, out Props);
				if (Variants.Unit.VarIsArray(Props))
				{
					int Low = Variants.Unit.VarArrayLowBound(Props, 1);
					int High = Variants.Unit.VarArrayHighBound(Props, 1);
					for (int i = Low; i <= High; i++)
					{
						if (Variants.Unit.VarIsArray(Variants.OleVariantHelper.get_Items(Props, new int[] { i })))
						{
							if (Variants.Unit.VarArrayHighBound(Variants.OleVariantHelper.get_Items(Props, new int[] { i }), 1) - Variants.Unit.VarArrayLowBound(Variants.OleVariantHelper.get_Items(Props, new int[] { i }), 1) == 2)
							{
								AddAttribute(Variants.OleVariantHelper.get_Items(Props, new int[] { i }), List);
							}
						}
					}
				}
			}
		}
		
		[Browsable(true)]
		public TDataSet DataSet { get{return dataSet;}
				set{AssignDataSet(value);} }
		
		[Browsable(true)]
		[DefaultValue((short)(-1))]
		public bool Constraints { get{return constraints;} set{constraints = value;} }
		
		[DefaultValue((short)0)]
		[Browsable(true)]
		public bool ResolveToDataSet { get{return resolveToDataSet;}
				set{SetResolveToDataSet(value);} }
		
		protected internal override TCustomResolver CreateResolver()
		{
			if (ResolveToDataSet)
			{
				return new TDataSetResolver(this);
			}
			else
			{
				return new TSQLResolver(this);
			}
		}
		
		/// <summary>
		/// The Disposed_ guard makes repeat calls do nothing. FreeAndNil runs through an object
		/// local, and the local is cast back so both fields end up null.
		/// </summary>
		public override void Dispose()
		{
			if (!Disposed_)
			{
				object Writer = dataPacketWriter;
				Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref Writer);
				dataPacketWriter = Writer as TDataPacketWriter;
				if (providerParams != null)
				{
					object ParamList = providerParams;
					Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref ParamList);
					providerParams = ParamList as TParams;
				}
				base.Dispose();
				Disposed_ = true;
			}
		}
		
		/// <summary>
		/// Writer settings are reapplied on every call, so changes to Constraints or the options
		/// take effect on the next packet. The writer calls DoGetProviderAttributes back for
		/// attributes.
		/// </summary>
		protected internal override void CreateDataPacket(TGetRecordOptions PacketOpts, TProviderOptions ProvOpts, ref int RecsOut, ref object Data)
		{
			if (dataPacketWriter == null)
			{
				dataPacketWriter = new TDataPacketWriter();
			}
			dataPacketWriter.Constraints = Constraints;
			dataPacketWriter.set_OnGetParams(new TGetParamsEvent(DoGetProviderAttributes));
			dataPacketWriter.PacketOptions = PacketOpts;
			dataPacketWriter.Options = ProvOpts;
			dataPacketWriter.GetDataPacket(DataSet, ref RecsOut, out Data);
		}
		
		/// <summary>
		/// Used when Source is unidirectional and cannot Locate. The resolver builds a select
		/// statement for the row, which runs on Source. When the result is already at Eof, the row
		/// no longer matches and SRecordChanged is raised. The caller owns the returned data set
		/// and frees it.
		/// </summary>
		protected internal TDataSet GetDataSetFromDelta([In] TUpdateTree ATree, [In] TDataSet Source, [In] TDataSet Delta, [In] TUpdateMode Mode)
		{
			TDataSet Result = null;
			object RecordSet = Variants.Unit.Null();
			TStringList SQL = new TStringList();
			TParams Params = new TParams();
			try
			{
				CheckResolver();
				string Extended;
				// Extended is "A" only when the update tree data reports objects, and empty
				// otherwise; the value is passed through to BuildSelectStatement.
				if (Resolver.UpdateTree.Data.HasObjects)
				{
					Extended = "A";
				}
				else
				{
					Extended = "";
				}
				(((Resolver) as TSQLResolver)).BuildSelectStatement(ATree, SQL, Params, Extended, Mode);
				 (((Source) as Elrevia.Vcl.Db.IProviderSupport)).PSExecuteStatement(SQL.Text, Params, ref RecordSet);
				Result = ((RecordSet) as TDataSet);
				if (Result.Eof)
				{
					Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SRecordChanged"), null);
				}
			}
			finally
			{
				SQL.Free();
				Params.Free();
			}
			return Result;
		}
		
		/// <summary>
		/// Drops the reference to the data set when that component is removed, so the provider
		/// holds no freed component.
		/// </summary>
		protected internal override void Notification([In] System.ComponentModel.Component AComponent, [In] TOperation Operation)
		{
			base.Notification(AComponent, Operation);
			if (Operation == TOperation.opRemove)
			{
				if ((((dataSet != null) && Object.Equals(AComponent, dataSet))))
				{
					dataSet = null;
				}
			}
		}
		
		[Browsable(true)]
		[DefaultValue((short)0)]
		public TUpdateMode UpdateMode { get{return base.UpdateMode;} set{base.UpdateMode = value;} }
		
		[DefaultValue((short)0)]
		[Browsable(true)]
		public TProviderOptions Options { get{return base.Options;} set{base.Options = value;} }
		
		[Browsable(true)]
		[DefaultValue((short)(-1))]
		public bool Exported { get{return base.Exported;} set{base.Exported = value;} }
		
		/// <summary>
		/// Opens Source if needed, noting that in dataSetOpened, and raises SRecordChanged when the
		/// delta row cannot be found.
		/// </summary>
		protected internal override void LocateRecord([In] TDataSet Source, [In] TDataSet Delta)
		{
			dataSetOpened = (!Source.Active);
			if (dataSetOpened)
			{
				Source.Open();
			}
			if (!LocateMatchingRecord(Source, Delta, UpdateMode))
			{
				Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SRecordChanged"), null);
			}
		}
		
		/// <summary>
		/// Refreshes the delta row from the current source row. KeyOnly forces upWhereKeyOnly
		/// matching. Lookup and calculated fields are never copied. With BlobsOnly set, only blob
		/// fields whose new delta value is null or an empty array are filled. For a unidirectional
		/// Source, the row comes from a separate select whose data set is freed after Post.
		/// </summary>
		protected internal override void UpdateRecord([In] TDataSet Source, [In] TDataSet Delta, bool BlobsOnly, bool KeyOnly)
		{
			TField FSource;
			TDataSet SourceDS;
			TUpdateMode Mode;
			if (KeyOnly)
			{
				Mode = TUpdateMode.upWhereKeyOnly;
			}
			else
			{
				Mode = UpdateMode;
			}
			if (Source.IsUniDirectional)
			{
				SourceDS = (Resolver.Provider as TDataSetProvider).GetDataSetFromDelta(Resolver.UpdateTree, Source, Delta, Mode);
			}
			else
			{
				if (!LocateMatchingRecord(Source, Delta, Mode))
				{
					Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SRecordChanged"), null);
				}
				SourceDS = Source;
			}
			Delta.Edit();
			for (int i = 0; i <= Delta.FieldCount - 1; i++)
			{
				FSource = SourceDS.FindField(Delta.Fields[i].FieldName);
				if (FSource != null)
				{
					if ( !FSource.Lookup &&  !FSource.Calculated)
					{
						// Read as: copy when BlobsOnly is false, or when the field is a blob and
						// its delta NewValue is null or a zero-length array.
						if ( !BlobsOnly || (Elrevia.Delphi.System.Unit.ClassRefOf(FSource) as TField.FieldClass).IsBlob() && (Variants.Unit.VarIsNull(Delta.Fields[i].NewValue) || Variants.Unit.VarIsArray(Delta.Fields[i].NewValue) && (Delta.Fields[i].NewValue as System.Array).Length == 0))
						{
							Delta.Fields[i].Assign(FSource);
						}
					}
				}
			}
			Delta.Post();
			if (Source.IsUniDirectional)
			{
				SourceDS.Free();
			}
		}
		
		/// <summary>
		/// Opens Source if needed, then appends every source row to Delta from the first, copying
		/// fields matched by name. Delta fields with no same-named source field stay unset.
		/// </summary>
		protected internal override void FetchDetails([In] TDataSet Source, [In] TDataSet Delta)
		{
			TField FSource;
			dataSetOpened = (!Source.Active);
			if (dataSetOpened)
			{
				Source.Open();
			}
			Source.First();
			while (!Source.Eof)
			{
				Delta.Insert();
				for (int i = 0; i <= Delta.FieldCount - 1; i++)
				{
					FSource = Source.FindField(Delta.Fields[i].FieldName);
					if (FSource != null)
					{
						Delta.Fields[i].Assign(FSource);
					}
				}
				Delta.Post();
				Source.Next();
			}
		}
		
		/// <summary>
		/// The update tree is bound to the data set only while the base class handles the row
		/// request. A data set opened just for this call is closed again, even when the request
		/// fails; one already open goes back to the row it stood on, where the next packet starts.
		/// </summary>
		protected internal override object InternalRowRequest([In] object Row, TFetchOptions Options)
		{
			object Result = null;
			bool openedHere = false;
			string place = null;
			// The resolver must exist before its update tree can be bound to the data set.
			CheckResolver();
			CheckDataSet();
			Resolver.UpdateTree.InitData(DataSet);
			try
			{
				if (!DataSet.Active)
				{
					DataSet.Open();
					dataSetOpened = true;
					openedHere = true;
				}
				else
				{
					place = DataSet.Bookmark;
				}
				Result = base.InternalRowRequest(Row, Options);
			}
			finally
			{
				Resolver.UpdateTree.InitData(null);
				if (openedHere)
				{
					if (dataPacketWriter != null)
					{
						dataPacketWriter.Reset();
					}
					DataSet.Close();
					dataSetOpened = false;
				}
				else if (!string.IsNullOrEmpty(place))
				{
					// An empty bookmark is never restored, since there would be no row to return
					// to.
					DataSet.Bookmark = place;
				}
			}
			return Result;
		}
		
		/// <summary>
		/// Returns a null variant when the data set has no parameters or an empty list, otherwise
		/// the parameters packed for the requested types.
		/// </summary>
		protected internal override object InternalGetParams(TParamTypes Types)
		{
			object Result;
			CheckDataSet();
			TParams Parms = (((DataSet) as Elrevia.Vcl.Db.IProviderSupport)).PSGetParams();
			if ((Parms == null) || Parms.Count == 0)
			{
				Result = Variants.Unit.Null();
			}
			else
			{
				Result = Elrevia.Vcl.DBClient.Unit.PackageParams(Parms, Types);
			}
			return Result;
		}
		
		protected internal override void InternalExecute([In] string CommandText, ref object Params)
		{
			CheckDataSet();
			 (((DataSet) as Elrevia.Vcl.Db.IProviderSupport)).PSExecute();
		}
		
		/// <summary>
		/// Fetches up to Count rows into one packet. grReset first rewinds through ResetDataSet,
		/// and a reset with Count zero returns null at once. Count zero or grMetaData also drops
		/// cached metadata and zeroes recordsSent. After a full packet the data set steps past the
		/// last row sent. For example, Count 10 and RecsOut 10 adds 10 to recordsSent and moves to
		/// row 11. A short packet such as 7 calls ResetDataSet, which zeroes recordsSent again.
		/// </summary>
		protected internal override object InternalGetRecords(int Count, out int RecsOut, [In] TGetRecordOptions Options, [In] string CommandText, ref object Params)
		{
			object Result = default(object);
			RecsOut = 0;
			try
			{
				if ((Options & TGetRecordOptions.grReset) != 0)
				{
					ResetDataSet();
					if (Count == 0)
					{
						// Clears the shared exception slot that the catch block below fills, so a
						// prior failure is not left behind.
						Elrevia.Delphi.System.Unit.__n27183e02080b4dd4d85181a9 = null;
						return Result;
					}
				}
				if (!DataSet.Active)
				{
					DataSet.Open();
					dataSetOpened = true;
				}
				if ((Count == 0) || ((Options & TGetRecordOptions.grMetaData) != 0))
				{
					FMetaData?.Free();
					FMetaData = null;
					recordsSent = 0;
				}
				// Pending edits must be resolved before reading, and BlockReadSize is set to Count
				// for the read, then reset to 0 in the finally block.
				DataSet.CheckBrowseMode();
				DataSet.BlockReadSize = Count;
				try
				{
					Result = base.InternalGetRecords(Count, out RecsOut, Options, CommandText, ref Params);
					recordsSent = recordsSent + (RecsOut);
					if (RecsOut != Count)
					{
						ResetDataSet();
					}
				}
				finally
				{
					// After a short packet, ResetDataSet may have closed the data set, so the
					// cleanup applies only while it is still active.
					if (DataSet.Active)
					{
						DataSet.BlockReadSize = 0;
						if ((Count != 0) && (RecsOut == Count))
						{
							DataSet.Next();
						}
					}
				}
			}
			catch (System.Exception E)
			{
				// The exception is stored in the static slot, unwrapped from
				// RuntimeWrappedException when needed. The data set is then rewound so the next
				// fetch starts clean, and the original exception is rethrown.
				Elrevia.Delphi.System.Unit.__n27183e02080b4dd4d85181a9 = (E is RuntimeWrappedException ? ((RuntimeWrappedException)E).WrappedException : E);
				ResetDataSet(); 
				throw;
			}
			return Result;
		}
		
		[OleVariant]
		protected internal override object InternalApplyUpdates([In] [OleVariant] object Delta, int MaxErrors, out int ErrorCount)
		{
			object Result;
			ErrorCount = 0;
			CheckDataSet();
			// A transaction starts here only when the data set is not already in one; an outer
			// transaction is left for its owner to end.
			transactionStarted = (!(((DataSet) as Elrevia.Vcl.Db.IProviderSupport)).PSInTransaction());
			if (transactionStarted)
			{
				 (((DataSet) as Elrevia.Vcl.Db.IProviderSupport)).PSStartTransaction();
			}
			try
			{
				CheckResolver();
				Resolver.UpdateTree.InitData(DataSet);
				try
				{
					Result = base.InternalApplyUpdates(Delta, MaxErrors, out ErrorCount);
				}
				finally
				{
					Resolver.UpdateTree.InitData(null);
				}
			}
			finally
			{
				if (transactionStarted)
				{
					(((DataSet) as Elrevia.Vcl.Db.IProviderSupport)).PSEndTransaction(!((ErrorCount > MaxErrors) && (MaxErrors != -1)));
				}
			}
			return Result;
		}
		
		protected internal TParams Params { get{return providerParams;} }
		
		/// <summary>
		/// Each accessor here is Synchronized, so it locks on the provider instance while
		/// delegating to the base class.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TDataRequestEvent get_OnDataRequest()
		{
			return base.get_OnDataRequest();
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnDataRequest(TDataRequestEvent Value)
		{
			base.set_OnDataRequest(Value);
		}
		
		/// <summary>
		/// The event forwards add and remove to the base event, so handlers are kept in one place.
		/// </summary>
		public event TDataRequestEvent OnDataRequest
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			
			{
				base.OnDataRequest += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			
			{
				base.OnDataRequest -= value;
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TProviderDataEvent get_OnGetData()
		{
			return base.get_OnGetData();
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnGetData(TProviderDataEvent Value)
		{
			base.set_OnGetData(Value);
		}
		
		public event TProviderDataEvent OnGetData
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			
			{
				base.OnGetData += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			
			{
				base.OnGetData -= value;
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TProviderDataEvent get_OnUpdateData()
		{
			return base.get_OnUpdateData();
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnUpdateData(TProviderDataEvent Value)
		{
			base.set_OnUpdateData(Value);
		}
		
		public event TProviderDataEvent OnUpdateData
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			
			{
				base.OnUpdateData += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			
			{
				base.OnUpdateData -= value;
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TResolverErrorEvent get_OnUpdateError()
		{
			return base.get_OnUpdateError();
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnUpdateError(TResolverErrorEvent Value)
		{
			base.set_OnUpdateError(Value);
		}
		
		public event TResolverErrorEvent OnUpdateError
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			
			{
				base.OnUpdateError += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			
			{
				base.OnUpdateError -= value;
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TAfterUpdateRecordEvent get_AfterUpdateRecord()
		{
			return base.get_AfterUpdateRecord();
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_AfterUpdateRecord(TAfterUpdateRecordEvent Value)
		{
			base.set_AfterUpdateRecord(Value);
		}
		
		public event TAfterUpdateRecordEvent AfterUpdateRecord
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			
			{
				base.AfterUpdateRecord += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			
			{
				base.AfterUpdateRecord -= value;
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TBeforeUpdateRecordEvent get_BeforeUpdateRecord()
		{
			return base.get_BeforeUpdateRecord();
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_BeforeUpdateRecord(TBeforeUpdateRecordEvent Value)
		{
			base.set_BeforeUpdateRecord(Value);
		}
		
		public event TBeforeUpdateRecordEvent BeforeUpdateRecord
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			
			{
				base.BeforeUpdateRecord += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			
			{
				base.BeforeUpdateRecord -= value;
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TRemoteEvent get_BeforeApplyUpdates()
		{
			return base.get_BeforeApplyUpdates();
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_BeforeApplyUpdates(TRemoteEvent Value)
		{
			base.set_BeforeApplyUpdates(Value);
		}
		
		public event TRemoteEvent BeforeApplyUpdates
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			
			{
				base.BeforeApplyUpdates += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			
			{
				base.BeforeApplyUpdates -= value;
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TRemoteEvent get_AfterApplyUpdates()
		{
			return base.get_AfterApplyUpdates();
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_AfterApplyUpdates(TRemoteEvent Value)
		{
			base.set_AfterApplyUpdates(Value);
		}
		
		public event TRemoteEvent AfterApplyUpdates
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			
			{
				base.AfterApplyUpdates += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			
			{
				base.AfterApplyUpdates -= value;
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TRemoteEvent get_BeforeGetRecords()
		{
			return base.get_BeforeGetRecords();
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_BeforeGetRecords(TRemoteEvent Value)
		{
			base.set_BeforeGetRecords(Value);
		}
		
		public event TRemoteEvent BeforeGetRecords
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			
			{
				base.BeforeGetRecords += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			
			{
				base.BeforeGetRecords -= value;
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TRemoteEvent get_AfterGetRecords()
		{
			return base.get_AfterGetRecords();
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_AfterGetRecords(TRemoteEvent Value)
		{
			base.set_AfterGetRecords(Value);
		}
		
		public event TRemoteEvent AfterGetRecords
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			
			{
				base.AfterGetRecords += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			
			{
				base.AfterGetRecords -= value;
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TRemoteEvent get_BeforeRowRequest()
		{
			return base.get_BeforeRowRequest();
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_BeforeRowRequest(TRemoteEvent Value)
		{
			base.set_BeforeRowRequest(Value);
		}
		
		public event TRemoteEvent BeforeRowRequest
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			
			{
				base.BeforeRowRequest += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			
			{
				base.BeforeRowRequest -= value;
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TRemoteEvent get_AfterRowRequest()
		{
			return base.get_AfterRowRequest();
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_AfterRowRequest(TRemoteEvent Value)
		{
			base.set_AfterRowRequest(Value);
		}
		
		public event TRemoteEvent AfterRowRequest
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			
			{
				base.AfterRowRequest += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			
			{
				base.AfterRowRequest -= value;
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TRemoteEvent get_BeforeExecute()
		{
			return base.get_BeforeExecute();
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_BeforeExecute(TRemoteEvent Value)
		{
			base.set_BeforeExecute(Value);
		}
		
		public event TRemoteEvent BeforeExecute
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			
			{
				base.BeforeExecute += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			
			{
				base.BeforeExecute -= value;
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TRemoteEvent get_AfterExecute()
		{
			return base.get_AfterExecute();
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_AfterExecute(TRemoteEvent Value)
		{
			base.set_AfterExecute(Value);
		}
		
		public event TRemoteEvent AfterExecute
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			
			{
				base.AfterExecute += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			
			{
				base.AfterExecute -= value;
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TRemoteEvent get_BeforeGetParams()
		{
			return base.get_BeforeGetParams();
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_BeforeGetParams(TRemoteEvent Value)
		{
			base.set_BeforeGetParams(Value);
		}
		
		public event TRemoteEvent BeforeGetParams
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			
			{
				base.BeforeGetParams += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			
			{
				base.BeforeGetParams -= value;
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TRemoteEvent get_AfterGetParams()
		{
			return base.get_AfterGetParams();
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_AfterGetParams(TRemoteEvent Value)
		{
			base.set_AfterGetParams(Value);
		}
		
		public event TRemoteEvent AfterGetParams
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			
			{
				base.AfterGetParams += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			
			{
				base.AfterGetParams -= value;
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TGetTableNameEvent get_OnGetTableName()
		{
			return onGetTableName;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnGetTableName(TGetTableNameEvent Value)
		{
			onGetTableName = Value;
		}
		
		/// <summary>
		/// Unlike the forwarded events, add replaces any current handler rather than combining.
		/// Remove clears it only when the given delegate is the stored one.
		/// </summary>
		public event TGetTableNameEvent OnGetTableName
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			
			{
				set_OnGetTableName(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			
			{
				if ((object)get_OnGetTableName() == (object)value)
				{
					set_OnGetTableName(null);
				}
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TGetDSProps get_OnGetDataSetProperties()
		{
			return onGetDataSetProperties;
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnGetDataSetProperties(TGetDSProps Value)
		{
			onGetDataSetProperties = Value;
		}
		
		/// <summary>
		/// Single-handler semantics as for OnGetTableName: adding replaces, and removing a
		/// different delegate does nothing.
		/// </summary>
		public event TGetDSProps OnGetDataSetProperties
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			
			{
				set_OnGetDataSetProperties(value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			
			{
				if ((object)get_OnGetDataSetProperties() == (object)value)
				{
					set_OnGetDataSetProperties(null);
				}
			}
		}
		
		/// <summary>
		/// Forces the Unit type's static constructor to run before any provider is used.
		/// </summary>
		static TDataSetProvider()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
		
		/// <summary>
		/// Collects the fields used to match a delta row. Bytes, VarBytes, blob and object fields
		/// are always skipped. upWhereAll keeps pfInWhere fields and upWhereKeyOnly keeps pfInKey
		/// fields. upWhereChanged keeps key fields plus any whose NewValue is not clear, that is,
		/// changed ones. Any other mode adds nothing.
		/// </summary>
		private static void GetKeyFields(TDataSet DataSet, TUpdateMode Mode, TList Fields)
		{
			for (int i = 0; i <= DataSet.FieldCount - 1; i++)
			{
				TField Field = DataSet.Fields[i];
				TFieldType FieldType = Field.DataType;
				if (FieldType != TFieldType.ftBytes && FieldType != TFieldType.ftVarBytes)
				{
					if (!(Elrevia.Delphi.System.Unit.ClassRefOf(Field) as TField.FieldClass).IsBlob() && !(Field.DataSet.Fields[i] is TObjectField))
					{
						switch (Mode)
						{
							case TUpdateMode.upWhereAll:
								if ((Field.ProviderFlags & TProviderFlags.pfInWhere) != 0)
								{
									Fields.Add(Field.DataSet.Fields[i]);
								}
								break;
							case TUpdateMode.upWhereChanged:
								if ((Field.ProviderFlags & TProviderFlags.pfInKey) != 0 || !Variants.Unit.VarIsClear(Field.NewValue))
								{
									Fields.Add(Field.DataSet.Fields[i]);
								}
								break;
							case TUpdateMode.upWhereKeyOnly:
								if ((Field.ProviderFlags & TProviderFlags.pfInKey) != 0)
								{
									Fields.Add(Field.DataSet.Fields[i]);
								}
								break;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Reads a three-element variant array relative to its low bound. With bounds 0..2, slot 0
		/// becomes the name, slot 1 the value, and slot 2 the IncludeInDelta flag.
		/// </summary>
		private static void AddAttribute(object Item, TList List)
		{
			int Low = Variants.Unit.VarArrayLowBound(Item, 1);
			TPacketAttribute Attribute = new TPacketAttribute();
			Attribute.Name = Convert.ToString(Variants.VariantHelper.get_Items(Item, new int[] { Low }));
			Attribute.Value = Variants.VariantHelper.get_Items(Item, new int[] { Low + 1 });
			Attribute.IncludeInDelta = Convert.ToBoolean(Variants.VariantHelper.get_Items(Item, new int[] { Low + 2 }));
			List.Add(Attribute);
		}
		
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class DataSetProviderFactory : TBaseProvider.BaseProviderFactory
		{
			/// <summary>
			/// Set once by the static constructor; it hides the base factory's Instance.
			/// </summary>
			internal static new DataSetProviderFactory Instance;
			
			/// <summary>
			/// Links this factory to the base provider factory as its parent and records
			/// TDataSetProvider as the type it makes.
			/// </summary>
			public DataSetProviderFactory()
			{
				FInstanceTypeHandle = typeof(TDataSetProvider).TypeHandle;
				FClassParent = TBaseProvider.BaseProviderFactory.Instance;
			}
			
			static DataSetProviderFactory()
			{
				Instance = new TDataSetProvider.DataSetProviderFactory();
				// Running TDataSetProvider's static constructor here makes Unit's class
				// constructor run as soon as the factory does.
				RuntimeHelpers.RunClassConstructor(typeof(TDataSetProvider).TypeHandle);
			}
			
			public override object CreateProvider(System.ComponentModel.Component AOwner)
			{
				return new TDataSetProvider(AOwner);
			}
		}
	}
}
