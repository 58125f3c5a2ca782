using System;
using System.Collections.Generic;
using Elrevia.Eco.Internal.BoldCondition;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldMeta;
using Elrevia.Eco.Internal.BoldPSDescriptions;
using Elrevia.Eco.Internal.BoldPSParams;
using Elrevia.Eco.Internal.BoldUpdatePrecondition;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
using Elrevia.Eco.Services;

// The persistence mappers, written from their callers: the database controller, the SQL and default mappers that
// derive from them, the database handle. A system mapper holds one object mapper for each class of the model (by
// its top-sorted index; none for a class that is not stored), and each object mapper one member mapper for each
// member of its class (by the member's index; none for a member that is not stored).
namespace Elrevia.Eco.Internal.BoldPMappers
{
	public class TBoldObjectPersistenceMapperList : List<TBoldObjectPersistenceMapper>
	{
	}

	public class TBoldMemberPersistenceMapperList : List<TBoldMemberPersistenceMapper>
	{
		public bool OwnsEntries = true;
		public void Free() { }
	}

	public abstract class TBoldSystemPersistenceMapper : IDisposable
	{
		internal TMoldModel fMoldModel;
		internal bool fUpdateWholeObjects;
		protected internal bool fUseTimeStamp;
		protected internal bool Disposed_;
		internal readonly TBoldObjectPersistenceMapperList fObjectPersistenceMappers = new TBoldObjectPersistenceMapperList();
		internal TBoldPSSystemDescription fPSSystemDescription;
		internal TBoldPreparePSParams fOnPreparePSParams;
		internal GetTimeEvent fOnGetCurrentTime;
		public TimeSpan ClockLogGranularity;

		protected TBoldSystemPersistenceMapper(TMoldModel MoldModel, bool UpdateWholeObjects)
		{
			fMoldModel = MoldModel;
			fUpdateWholeObjects = UpdateWholeObjects;
		}

		public TMoldModel MoldModel => fMoldModel;
		public bool UpdateWholeObjects => fUpdateWholeObjects;
		public bool UseTimeStamp => fUseTimeStamp;
		public TBoldObjectPersistenceMapperList ObjectPersistenceMappers => fObjectPersistenceMappers;
		public TBoldObjectPersistenceMapper RootClassObjectPersistenceMapper => fObjectPersistenceMappers.Count > 0 ? fObjectPersistenceMappers[0] : null;

		public TBoldPSSystemDescription PSSystemDescription
		{
			get
			{
				EnsurePSDescription();
				return fPSSystemDescription;
			}
		}

		public void set_OnPreparePSParams(TBoldPreparePSParams Value) => fOnPreparePSParams = Value;
		public GetTimeEvent get_OnGetCurrentTime() => fOnGetCurrentTime;
		public void set_OnGetCurrentTime(GetTimeEvent Value) => fOnGetCurrentTime = Value;

		protected internal abstract TBoldObjectPersistenceMapper CreateObjectPersistenceMapper(TMoldClass MoldClass, int TopSortedIndex);
		protected internal abstract TBoldMemberPersistenceMapper CreateMemberPersistenceMapper(TBoldObjectPersistenceMapper ObjectMapper, TMoldMember MoldMember, int MemberIndex);
		protected internal abstract TBoldPSSystemDescription CreatePSSystemDescription();
		protected internal abstract TBoldPSParams CreatePSParams();
		protected internal abstract void FillPSParams(TBoldPSParams PSParams);
		protected internal abstract void StartTransaction(IBoldValueSpace ValueSpace);
		protected internal abstract void Commit(IBoldValueSpace ValueSpace);
		protected internal abstract void RollBack(IBoldValueSpace ValueSpace);
		public abstract void ReserveNewIds(IBoldValueSpace ValueSpace, TBoldObjectIdList ObjectIdList, TBoldIDTranslationList TranslationList);

		/// <summary>An object mapper for each stored class of the model, in top-sorted order, then their member mappers.</summary>
		public virtual void Initialize(TMoldModel MoldModel)
		{
			MoldModel.EnsureTopSorted();
			for (int i = 0; i < MoldModel.Classes.Count; i++)
				fObjectPersistenceMappers.Add(MoldModel.Classes[i].Persistent ? CreateObjectPersistenceMapper(MoldModel.Classes[i], i) : null);
			foreach (TBoldObjectPersistenceMapper objectMapper in fObjectPersistenceMappers)
				objectMapper?.InitializeMemberMappers();
		}

		/// <summary>The description of the storage is made when first asked for, from each object mapper's part.</summary>
		public void EnsurePSDescription()
		{
			if (fPSSystemDescription != null)
				return;
			fPSSystemDescription = CreatePSSystemDescription();
			InitializePSDescriptions();
			foreach (TBoldObjectPersistenceMapper objectMapper in fObjectPersistenceMappers)
				objectMapper?.InitializePSDescriptions();
		}

		protected internal virtual void InitializePSDescriptions() { }

		public virtual void CreatePersistentStorage()
		{
			TBoldPSParams psParams = CreatePSParams();
			fOnPreparePSParams?.Invoke(psParams);
			PSSystemDescription.CreatePersistentStorage(psParams);
		}

		public TBoldObjectPersistenceMapper ObjectMapperForId(TBoldObjectId Id) => fObjectPersistenceMappers[Id.TopSortedIndex];

		/// <summary>Each object is read by the mapper of its class.</summary>
		public virtual void PMFetch(TBoldObjectIdList ObjectIDList, IBoldValueSpace ValueSpace, TBoldMemberIdList MemberIdList, int FetchMode, TBoldIDTranslationList TranslationList)
		{
			for (int i = 0; i < ObjectIDList.Count; i++)
				ObjectMapperForId(ObjectIDList.get_ObjectIds(i)).PMFetch(ObjectIDList.get_ObjectIds(i), ValueSpace, MemberIdList, FetchMode, TranslationList);
		}

		/// <summary>The ids of the objects that the condition selects; a condition with a class selects all objects of the class and its subclasses.</summary>
		public virtual void PMFetchClassWithCondition(TBoldObjectIdList ObjectIDList, IBoldValueSpace ValueSpace, AbstractCondition Condition, int FetchMode, TBoldIDTranslationList TranslationList)
		{
			TBoldConditionWithClass condition = Condition as TBoldConditionWithClass;
			if (condition == null)
				throw new EcoException(Elrevia.Eco.Internal.BoldDBConst.Unit.sUnknownConditionType, new object[] { Condition?.GetType().Name });
			fObjectPersistenceMappers[condition.TopSortedIndex].PMFetchExtent(ObjectIDList, condition);
		}

		/// <summary>
		/// Writes the objects in one transaction: new objects get ids first, the precondition is checked before
		/// anything is written (a failed one writes nothing), then each object is inserted, updated or deleted.
		/// </summary>
		public virtual void PMUpdate(TBoldObjectIdList ObjectIdList, IBoldValueSpace ValueSpace, IBoldValueSpace Old_Values, TBoldUpdatePrecondition Precondition, TBoldIDTranslationList TranslationList, ref int TimeStamp)
		{
			StartTransaction(ValueSpace);
			try
			{
				ReserveNewIds(ValueSpace, ObjectIdList, TranslationList);
				if (Precondition is TBoldOptimisticLockingPrecondition)
				{
					PMCheckOptimisticLocks((TBoldOptimisticLockingPrecondition)Precondition, TranslationList);
					if (Precondition.Failed)
					{
						RollBack(ValueSpace);
						return;
					}
				}
				if (fUseTimeStamp)
					TimeStamp = NewTimeStamp();
				for (int i = 0; i < ObjectIdList.Count; i++)
				{
					TBoldObjectId id = ObjectIdList.get_ObjectIds(i);
					IBoldObjectContents contents = ValueSpace.get_ObjectContentsByObjectId(id);
					if (contents == null)
						continue;
					TBoldObjectPersistenceMapper mapper = ObjectMapperForId(id);
					if (mapper == null)
						continue;
					if (!id.IsStorable)
					{
						if (contents.BoldExistenceState == TBoldExistenceState.besExisting)
							mapper.PMCreate(TranslationList.get_TranslateToNewId(id), contents, ValueSpace, TranslationList, TimeStamp);
					}
					else if (contents.BoldExistenceState == TBoldExistenceState.besDeleted)
						mapper.PMDelete(id, contents, TimeStamp);
					else
						mapper.PMUpdate(id, contents, ValueSpace, TranslationList, TimeStamp);
				}
				Commit(ValueSpace);
			}
			catch
			{
				RollBack(ValueSpace);
				throw;
			}
		}

		/// <summary>Each object in the precondition must still hold the values it was read with; those that do not fail it.</summary>
		protected internal virtual void PMCheckOptimisticLocks(TBoldOptimisticLockingPrecondition Precondition, TBoldIDTranslationList TranslationList)
		{
			TBoldObjectIdList ids = new TBoldObjectIdList();
			Precondition.ValueSpace.AllObjectIds(ids, true);
			for (int i = 0; i < ids.Count; i++)
			{
				TBoldObjectId id = ids.get_ObjectIds(i);
				if (!ObjectMapperForId(id).CompareObject(id, Precondition.ValueSpace.get_ObjectContentsByObjectId(id), TranslationList))
				{
					Precondition.Failed = true;
					Precondition.FailureList.Add(id);
				}
			}
			if (Precondition.Failed)
				Precondition.FailureReason = Elrevia.Eco.Internal.PmappersDefaultConst.Unit.sOptimisticLockingFailedOnColumn;
		}

		/// <summary>The stamp of a new update; a mapper without stamps has none.</summary>
		protected internal virtual int NewTimeStamp() => -1;

		public virtual void PMTimestampForTime(DateTime ClockTime, ref int Timestamp) { }
		public virtual void PMTimeForTimestamp(int Timestamp, ref DateTime ClockTime) { }

		public virtual void PMTranslateToGlobalIds(TBoldObjectIdList ObjectIdList, TBoldIDTranslationList TranslationList)
		{
			throw new EcoException(Elrevia.Eco.Internal.BoldDBConst.Unit.sNotImplemented);
		}

		public virtual void PMTranslateToLocalIds(TBoldObjectIdList GlobalIdList, TBoldIDTranslationList TranslationList)
		{
			throw new EcoException(Elrevia.Eco.Internal.BoldDBConst.Unit.sNotImplemented);
		}

		/// <summary>Objects are not marked read-only in the store.</summary>
		public virtual void PMSetReadonlyness(TBoldObjectIdList ReadOnlyList, TBoldObjectIdList WriteableList) { }

		public virtual void SubscribeToPersistenceEvents(object Subscriber) { }

		public virtual void Dispose()
		{
			Disposed_ = true;
		}

		public void Free() => Dispose();
	}

	public abstract class TBoldObjectPersistenceMapper
	{
		internal readonly TMoldClass fMoldClass;
		internal readonly TBoldSystemPersistenceMapper fSystemPersistenceMapper;
		internal readonly int fTopSortedIndex;
		internal readonly TBoldMemberPersistenceMapperList fMemberPersistenceMappers = new TBoldMemberPersistenceMapperList();

		protected TBoldObjectPersistenceMapper(TMoldClass MoldClass, TBoldSystemPersistenceMapper SystemPersistenceMapper, int TopSortedIndex)
		{
			fMoldClass = MoldClass;
			fSystemPersistenceMapper = SystemPersistenceMapper;
			fTopSortedIndex = TopSortedIndex;
		}

		public TMoldClass MoldClass => fMoldClass;
		public int TopSortedIndex => fTopSortedIndex;
		public string ExpressionName => fMoldClass.ExpandedExpressionName;
		public TBoldMemberPersistenceMapperList MemberPersistenceMappers => fMemberPersistenceMappers;
		public TBoldSystemPersistenceMapper SystemPersistenceMapper => fSystemPersistenceMapper;
		public TBoldObjectPersistenceMapper SuperClass => fMoldClass.SuperClass == null ? null : fSystemPersistenceMapper.ObjectPersistenceMappers[fSystemPersistenceMapper.MoldModel.Classes.IndexOf(fMoldClass.SuperClass)];

		/// <summary>A member mapper for each member of the class, in the order of the class's members.</summary>
		internal void InitializeMemberMappers()
		{
			List<TMoldMember> members = fMoldClass.AllBoldMembers;
			for (int i = 0; i < members.Count; i++)
				fMemberPersistenceMappers.Add(members[i].EffectivePersistent ? fSystemPersistenceMapper.CreateMemberPersistenceMapper(this, members[i], i) : null);
		}

		protected internal abstract void InitializePSDescriptions();
		public abstract void PMFetch(TBoldObjectId ObjectId, IBoldValueSpace ValueSpace, TBoldMemberIdList MemberIdList, int FetchMode, TBoldIDTranslationList TranslationList);
		public abstract void PMFetchExtent(TBoldObjectIdList ObjectIdList, TBoldConditionWithClass Condition);
		public abstract void PMCreate(TBoldObjectId ObjectId, IBoldObjectContents ObjectContents, IBoldValueSpace ValueSpace, TBoldIDTranslationList TranslationList, int TimeStamp);
		public abstract void PMUpdate(TBoldObjectId ObjectId, IBoldObjectContents ObjectContents, IBoldValueSpace ValueSpace, TBoldIDTranslationList TranslationList, int TimeStamp);
		public abstract void PMDelete(TBoldObjectId ObjectId, IBoldObjectContents ObjectContents, int TimeStamp);
		/// <summary>Whether the stored object holds the given values.</summary>
		public abstract bool CompareObject(TBoldObjectId ObjectId, IBoldObjectContents ObjectContents, TBoldIDTranslationList TranslationList);
		public abstract void EnsureIDsExact(TBoldObjectIdList ObjectIdList, TBoldIDTranslationList TranslationList);
	}

	public abstract class TBoldMemberPersistenceMapper
	{
		internal readonly TMoldMember fMoldMember;
		internal readonly TBoldObjectPersistenceMapper fObjectPersistenceMapper;
		internal readonly int fMemberIndex;

		protected TBoldMemberPersistenceMapper(TMoldMember MoldMember, TMoldClass MoldClass, TBoldObjectPersistenceMapper Owner, int MemberIndex)
		{
			fMoldMember = MoldMember;
			fObjectPersistenceMapper = Owner;
			fMemberIndex = MemberIndex;
		}

		public TMoldMember MoldMember => fMoldMember;
		public int MemberIndex => fMemberIndex;
		public string ExpressionName => fMoldMember?.ExpandedExpressionName ?? "";
		public TBoldObjectPersistenceMapper ObjectPersistenceMapper => fObjectPersistenceMapper;

		/// <summary>Whether the member has a change to write.</summary>
		public virtual bool IsDirty(IBoldObjectContents ObjectContent)
		{
			IBoldValue value = ObjectContent[fMemberIndex];
			return value != null && (value.BoldPersistenceState == TBoldValuePersistenceState.bvpsModified || fObjectPersistenceMapper.SystemPersistenceMapper.UpdateWholeObjects);
		}

		/// <summary>Whether a fetch reads the member.</summary>
		public virtual bool ShouldFetch(IBoldObjectContents ObjectContent) => true;
	}
}
