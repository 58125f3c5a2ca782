/*
 * Carries out persistence controller operations by forwarding them to a TBoldSystemDefaultMapper
 * that is built on first use from the model, a SQL configuration and a database callback.
 * OpenDatabase must succeed before the PM methods and ReserveNewIds, which call CheckActive and
 * throw while fActive is false. Fetch and update calls are bracketed by start and end events. The
 * end event is sent from a finally block, so it still goes out when the mapper throws. Fetches and
 * updates both apply the mapper's ID translations back onto the caller's value space.
 */
namespace Elrevia.Eco.Internal.BoldPersistenceControllerDefault
{
	using System;
	using System.ComponentModel;
	using System.Runtime.CompilerServices;
	using Elrevia.Eco.Services;
	using Elrevia.Eco.Persistence.Configuration;
	using Elrevia.Eco.Internal.BoldDBInterfaces;
	using Elrevia.Eco.Internal.BoldDefs;
	using Elrevia.Eco.Internal.BoldId;
	using Elrevia.Eco.Internal.BoldMeta;
	using Elrevia.Eco.Internal.BoldPersistenceController;
	using Elrevia.Eco.Internal.BoldPMappers;
	using Elrevia.Eco.Internal.BoldPMappersDefault;
	using Elrevia.Eco.Internal.BoldPMappersSQL;
	using Elrevia.Eco.Internal.BoldUpdatePrecondition;
	using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
	
	/// <remarks>
	/// You should never instantiate this class directly. It is created and
	/// used internally by AbstractPersistenceHandleDB.
	/// </remarks>
	public class TBoldPersistenceControllerDefault : TBoldPersistenceController, IDisposable
	{
		/// <summary>
		/// Start and end codes sent in pairs around the work: 1024/1025 for fetch, 1026/1027 for
		/// update, and 1033/1034 for conditional fetch.
		/// </summary>
		private const int FetchStartEvent = 1024;
		private const int FetchEndEvent = 1025;
		private const int UpdateStartEvent = 1026;
		private const int UpdateEndEvent = 1027;
		private const int FetchWithConditionStartEvent = 1033;
		private const int FetchWithConditionEndEvent = 1034;
		
		/// <summary>
		/// Created lazily by GetDefaultMapper. It is freed in Dispose, and also when OpenDatabase
		/// fails, so the next access builds a new one.
		/// </summary>
		internal TBoldSystemDefaultMapper fPersistenceMapper;
		internal bool fActive;
		internal TMoldModel fMoldModel;
		internal SqlDatabaseConfig fSQLDataBaseConfig;
		internal TBoldGetDatabaseEvent fGetDatabaseFunc;
		protected internal bool Disposed_;
		
		internal void CheckActive(string Context)
		{
			if (!fActive)
				throw new EcoException(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldDBConst.Unit), "Elrevia.Eco.Internal.BoldDBConst:sNotActiveMessage"), new object[]{GetType().Name, Context});
		}
		
		/// <summary>
		/// Builds and initializes the mapper with the same model on first call, then returns the
		/// cached one. Any member that reads PersistenceMapper, including the transaction helpers,
		/// can trigger this construction.
		/// </summary>
		internal TBoldSystemDefaultMapper GetDefaultMapper()
		{
			if (fPersistenceMapper == null)
			{
				fPersistenceMapper = new TBoldSystemDefaultMapper(fMoldModel, SQLDataBaseConfig, fGetDatabaseFunc, UpdateWholeObjects);
				fPersistenceMapper.Initialize(fMoldModel);
			}
			return fPersistenceMapper;
		}
		
		/// <summary>
		/// The controller owns a separate SqlDatabaseConfig instance filled through AssignConfig,
		/// which Dispose frees; no mapper is built here.
		/// </summary>
		public TBoldPersistenceControllerDefault(TMoldModel MoldModel, SqlDatabaseConfig SQLDataBaseConfig, TBoldGetDatabaseEvent GetDatabaseFunc)
		{
			fMoldModel = MoldModel;
			fActive = false;
			fSQLDataBaseConfig = new SqlDatabaseConfig();
			fSQLDataBaseConfig.AssignConfig(SQLDataBaseConfig);
			fGetDatabaseFunc = GetDatabaseFunc;
		}
		
		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				// FreeAndNil takes a ref object, so each field goes through an object local and is
				// reassigned from that local afterwards.
				object mapper = fPersistenceMapper;
				Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref mapper);
				fPersistenceMapper = mapper as TBoldSystemDefaultMapper;
				object config = fSQLDataBaseConfig;
				Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref config);
				fSQLDataBaseConfig = config as SqlDatabaseConfig;
				Disposed_ = true;
			}
		}
		
		public override void PMExactifyIds(TBoldObjectIdList ObjectIdList, TBoldIDTranslationList TranslationList)
		{
			CheckActive("PMExactifyIDs");
			PersistenceMapper.RootClassObjectPersistenceMapper.EnsureIDsExact(ObjectIdList, TranslationList);
		}
		
		/// <summary>
		/// IDs are exactified first, and that translation is applied to the value space, the
		/// caller's list and a private clone, so the SQL fetch and the caller see the same IDs. The
		/// fetch's own translation is applied to the value space afterwards.
		/// </summary>
		public override void PMFetch(TBoldObjectIdList ObjectIdList, IBoldValueSpace ValueSpace, TBoldMemberIdList MemberIdList, int FetchMode, int BoldClientID)
		{
			CheckActive("PMFetch");
			int eventId = FetchStartEvent;
			var eventArgs = new object[]{ObjectIdList, MemberIdList};
			SendExtendedEvent(eventId, eventArgs);
			TBoldIDTranslationList fetchTranslationList = new TBoldIDTranslationList();
			TBoldIDTranslationList exactifyTranslationList = new TBoldIDTranslationList();
			TBoldMemberPersistenceMapperList associatedMemberMappers = new TBoldMemberPersistenceMapperList();
			associatedMemberMappers.OwnsEntries = false;
			// The SQL mapper reads this clone, not the caller's list; the clone is freed in the
			// finally block.
			TBoldObjectIdList idList = ObjectIdList.Clone();
			try
			{
				InFetchTransaction(() =>
				{
					PMExactifyIds(idList, exactifyTranslationList);
					ValueSpace.ExactifyIDs(exactifyTranslationList);
					ObjectIdList.ExactifyIds(exactifyTranslationList);
					idList.ExactifyIds(exactifyTranslationList);
					((TBoldSystemSQLMapper)PersistenceMapper).PMFetch(idList, ValueSpace, MemberIdList, FetchMode, fetchTranslationList);
					ValueSpace.ApplytranslationList(fetchTranslationList);
				});
			}
			finally
			{
				// Runs on success and on failure, so the temporary lists are released and
				// FetchEndEvent follows FetchStartEvent either way.
				fetchTranslationList.Free();
				exactifyTranslationList.Free();
				associatedMemberMappers.Free();
				idList.Free();
				SendEvent(FetchEndEvent);
			}
		}
		
		/// <summary>
		/// Fills ObjectIdList with the IDs matching Condition and applies the resulting translation
		/// to ValueSpace, using the same transaction handling as PMFetch.
		/// </summary>
		public override void PMFetchIDListWithCondition(TBoldObjectIdList ObjectIdList, IBoldValueSpace ValueSpace, int FetchMode, AbstractCondition Condition, int BoldClientID)
		{
			CheckActive("PMFetchIdListWithCondition");
			int eventId = FetchWithConditionStartEvent;
			var eventArgs = new object[]{Condition};
			SendExtendedEvent(eventId, eventArgs);
			TBoldIDTranslationList translationList = new TBoldIDTranslationList();
			try
			{
				InFetchTransaction(() =>
				{
					PersistenceMapper.PMFetchClassWithCondition(ObjectIdList, ValueSpace, Condition, FetchMode, translationList);
					ValueSpace.ApplytranslationList(translationList);
				});
			}
			finally
			{
				SendEvent(FetchWithConditionEndEvent);
			}
		}

		/// <summary>
		/// Runs a fetch. A transaction that the fetch started is committed when it succeeds and
		/// rolled back when it throws; a transaction an outer caller already had open is left alone.
		/// </summary>
		void InFetchTransaction(Action fetch)
		{
			// Read before the fetch, so the method can tell afterwards whether the fetch itself
			// opened the transaction.
			bool wasInTransaction = PersistenceMapper.Database.InTransaction;
			try
			{
				fetch();
				if (!wasInTransaction && PersistenceMapper.Database.InTransaction)
					PersistenceMapper.Database.Commit();
			}
			catch
			{
				if (!wasInTransaction && PersistenceMapper.Database.InTransaction)
					PersistenceMapper.Database.RollBack();
				throw;
			}
		}
		
		/// <summary>
		/// When a precondition was supplied and reports Failed, TimeStamp keeps the caller's value
		/// and ValueSpace is not translated. Otherwise the mapper's new timestamp is copied out.
		/// </summary>
		public override void PMUpdate(TBoldObjectIdList ObjectIdList, IBoldValueSpace ValueSpace, IBoldValueSpace Old_Values, TBoldUpdatePrecondition Precondition, TBoldIDTranslationList TranslationList, ref int TimeStamp, int BoldClientID)
		{
			CheckActive("PMUpdate");
			int eventId = UpdateStartEvent;
			var eventArgs = new object[]{ObjectIdList, ValueSpace};
			SendExtendedEvent(eventId, eventArgs);
			TBoldIDTranslationList translationList;
			// A caller-supplied list receives the translations and stays the caller's; otherwise a
			// temporary list is made here and freed in the finally block.
			if (TranslationList != null)
				translationList = TranslationList;
			else
				translationList = new TBoldIDTranslationList();
			int newTimeStamp = default;
			try
			{
				PersistenceMapper.PMUpdate(ObjectIdList, ValueSpace, Old_Values, Precondition, translationList, ref newTimeStamp);
				if (Precondition == null || !Precondition.Failed)
				{
					TimeStamp = newTimeStamp;
					ValueSpace.ApplytranslationList(translationList);
				}
			}
			finally
			{
				if (TranslationList == null)
					translationList.Free();
				SendEvent(UpdateEndEvent);
			}
		}
		
		/// <summary>
		/// fActive is set only after the mapper opens without throwing; ReadMappingFromDb is passed
		/// through with the first argument fixed to true.
		/// </summary>
		public void OpenDatabase(bool ReadMappingFromDb)
		{
			try
			{
				PersistenceMapper.OpenDatabase(true, ReadMappingFromDb);
			}
			catch (Exception E)
			{
				Elrevia.Delphi.System.Unit.__n27183e02080b4dd4d85181a9 = E is RuntimeWrappedException ? ((RuntimeWrappedException)E).WrappedException : E;
				// Freeing the mapper makes the next PersistenceMapper access build a fresh one;
				// the exception is rethrown with fActive still false.
				object mapper = fPersistenceMapper;
				Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref mapper);
				fPersistenceMapper = mapper as TBoldSystemDefaultMapper;
				throw;
			}
			fActive = true;
		}
		
		/// <summary>
		/// No CheckActive test here, and the mapper is created if none exists; if closing throws,
		/// fActive keeps its value.
		/// </summary>
		public void CloseDataBase()
		{
			PersistenceMapper.CloseDataBase();
			fActive = false;
		}
		
		public override void PMTranslateToGlobalIds(TBoldObjectIdList ObjectIdList, TBoldIDTranslationList TranslationList)
		{
			CheckActive("PMTranslateToGlobalIds");
			PersistenceMapper.PMTranslateToGlobalIds(ObjectIdList, TranslationList);
		}
		
		public override void PMTranslateToLocalIds(TBoldObjectIdList GlobalIdList, TBoldIDTranslationList TranslationList)
		{
			CheckActive("PMTranslateToLocalIds");
			PersistenceMapper.PMTranslateToLocalIds(GlobalIdList, TranslationList);
		}
		
		public override void PMSetReadOnlyness(TBoldObjectIdList ReadOnlyList, TBoldObjectIdList WriteableList)
		{
			CheckActive("PMSetReadonlyness");
			PersistenceMapper.PMSetReadonlyness(ReadOnlyList, WriteableList);
		}
		
		public override void SubscribeToPeristenceEvents(object Subscriber)
		{
			base.SubscribeToPeristenceEvents(Subscriber);
			PersistenceMapper.SubscribeToPersistenceEvents(Subscriber);
		}
		
		public override void ReserveNewIds(IBoldValueSpace ValueSpace, TBoldObjectIdList ObjectIdList, TBoldIDTranslationList TranslationList)
		{
			CheckActive("ReserveNewIds");
			PersistenceMapper.ReserveNewIds(ValueSpace, ObjectIdList, TranslationList);
		}
		
		[Browsable(false)]
		public TBoldSystemDefaultMapper PersistenceMapper
		{
			get {return GetDefaultMapper();}
		}
		
		public override void PMTimestampForTime(System.DateTime ClockTime, ref int Timestamp)
		{
			CheckActive("PMTimestampForTime");
			PersistenceMapper.PMTimestampForTime(ClockTime, ref Timestamp);
		}
		
		public override void PMTimeForTimestamp(int Timestamp, ref System.DateTime ClockTime)
		{
			CheckActive("PMTimeForTimeStamp");
			PersistenceMapper.PMTimeForTimestamp(Timestamp, ref ClockTime);
		}
		
		/// <summary>
		/// The transaction members do not call CheckActive; they act directly on the mapper's
		/// database.
		/// </summary>
		public void StartTransaction()
		{
			PersistenceMapper.Database.StartTransaction();
		}
		
		public void CommitTransaction()
		{
			PersistenceMapper.Database.Commit();
		}
		
		public void RollbackTransaction()
		{
			PersistenceMapper.Database.RollBack();
		}
		
		public bool InTransaction()
		{
			return PersistenceMapper.Database.InTransaction;
		}
		
		[Browsable(false)]
		public bool Active
		{
			get {return fActive;}
		}
		
		[Browsable(false)]
		public SqlDatabaseConfig SQLDataBaseConfig
		{
			get {return fSQLDataBaseConfig;}
		}
		
		static TBoldPersistenceControllerDefault()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
}
