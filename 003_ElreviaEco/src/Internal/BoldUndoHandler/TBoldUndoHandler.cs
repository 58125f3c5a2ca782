using System.Collections;
using Elrevia.Eco.Internal.BoldDomainElement;
using Elrevia.Eco.Internal.BoldFreeStandingValues;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.Services;

namespace Elrevia.Eco.Internal.BoldUndoHandler
{
	/// <summary>
	/// The system's undo handler, made when the system is first asked for it, written from the system's calls and
	/// the undo service it stands for. When a change's transaction is committed the system hands it each member's
	/// value from before the transaction; the handler keeps the first one of each member in the newest undo block,
	/// with whether the object existed. Undoing a block puts those values back (a deleted object comes back, an object
	/// made in it goes) and keeps the values it replaces in a redo block, and the other way round.
	/// </summary>
	public class TBoldUndoHandler : TBoldAbstractUndoHandler, IUndoService
	{
		internal TBoldUndoState fUndoState;
		internal TBoldUndoBlockList fUndoList = new TBoldUndoBlockList();
		internal TBoldUndoBlockList fRedoList = new TBoldUndoBlockList();

		public TBoldUndoHandler(TBoldSystem System) : base(System) { }

		public TBoldUndoState UndoState { get { return fUndoState; } }
		public IUndoBlockList UndoList { get { return fUndoList; } }
		public IUndoBlockList RedoList { get { return fRedoList; } }

		/// <summary>The block that takes the changes: the newest undo block, one made when there is none.</summary>
		TBoldUndoBlock CurrentBlock
		{
			get
			{
				if (fUndoList.Count == 0)
					StartUndoBlock();
				return fUndoList.Top;
			}
		}

		public override void HandleMember(IBoldObjectContents ObjectContents, int MemberIndex, IBoldValue MemberValue)
		{
			TBoldFreeStandingObjectContents contents = CurrentBlock.fValueSpace.GetEnsuredFSObjectContentsByObjectId(((TBoldFreeStandingObjectContents)ObjectContents).ObjectId);
			if (contents[MemberIndex] == null)
				contents.EnsureMemberByType(MemberIndex, MemberValue.BoxedType).AssignContent(MemberValue);
		}

		public override void HandleObject(IBoldObjectContents Obj, bool RegardAsExisting)
		{
			TBoldFreeStandingValueSpace space = CurrentBlock.fValueSpace;
			TBoldObjectId id = ((TBoldFreeStandingObjectContents)Obj).ObjectId;
			if (space.GetFSObjectContentsByObjectId(id) == null)
				space.GetEnsuredFSObjectContentsByObjectId(id).BoldExistenceState = Obj.BoldExistenceState;
		}

		/// <summary>
		/// Before a save: the store is to hold the saved objects as they are now, so the values the blocks keep for them
		/// are no longer the stored ones, and a block that puts them back leaves them to be written.
		/// </summary>
		public override void PrepareUpdate(IObjectList ObjectList)
		{
			foreach (TBoldUndoBlockList list in new[] { fUndoList, fRedoList })
				foreach (TBoldUndoBlock block in list)
					for (int i = 0; i < ((IObjectContainer)ObjectList).Count; i++)
					{
						TBoldFreeStandingObjectContents contents = block.fValueSpace.GetFSObjectContentsByObjectId(TBoldSystemUtils.IdForIObject(ObjectList[i]));
						for (int m = 0; contents != null && m < contents.BoldMemberCount; m++)
							if (contents[m] != null && contents[m].BoldPersistenceState == TBoldValuePersistenceState.bvpsCurrent)
								contents[m].BoldPersistenceState = TBoldValuePersistenceState.bvpsModified;
					}
		}

		/// <summary>After a save: the blocks take the ids the store gave the new objects.</summary>
		public override void ApplytranslationList(TBoldIDTranslationList IdTranslationList)
		{
			foreach (TBoldUndoBlockList list in new[] { fUndoList, fRedoList })
				foreach (TBoldUndoBlock block in list)
					block.fValueSpace.ApplytranslationList(IdTranslationList);
		}

		public string GetUniqueBlockName(string SuggestedName)
		{
			string name = SuggestedName;
			for (int i = 1; fUndoList.IndexOf(name) != -1 || fRedoList.IndexOf(name) != -1; i++)
				name = SuggestedName + i;
			return name;
		}

		public bool CanUndoBlock(string BlockName) { return fUndoList.IndexOf(BlockName) != -1; }
		public bool CanRedoBlock(string BlockName) { return fRedoList.IndexOf(BlockName) != -1; }

		public void StartUndoBlock(string BlockName) { fUndoList.Add(new TBoldUndoBlock(GetUniqueBlockName(BlockName))); }
		public void StartUndoBlock() { StartUndoBlock("Block"); }

		public void UndoLatest()
		{
			if (fUndoList.Count > 0)
				UndoBlock(fUndoList.Top.Name);
		}

		public void RedoLatest()
		{
			if (fRedoList.Count > 0)
				RedoBlock(fRedoList.Top.Name);
		}

		public void UndoBlock(string BlockName)
		{
			fRedoList.Add(Apply(fUndoList, BlockName, TBoldUndoState.busUndoing));
		}

		public void RedoBlock(string BlockName)
		{
			fUndoList.Add(Apply(fRedoList, BlockName, TBoldUndoState.busRedoing));
		}

		/// <summary>
		/// Puts the values of the block back and takes it from its list; the values they replace go into the block
		/// that is returned, under the same name.
		/// </summary>
		TBoldUndoBlock Apply(TBoldUndoBlockList List, string BlockName, TBoldUndoState State)
		{
			TBoldUndoBlock block = List.get_ItemsByName(BlockName) as TBoldUndoBlock;
			TBoldUndoBlock opposite = new TBoldUndoBlock(block.Name);
			TBoldObjectIdList ids = new TBoldObjectIdList();
			block.fValueSpace.AllObjectIds(ids, false);
			fUndoState = State;
			try
			{
				// An object whose deletion was saved has left the space: it is made again as a new object, deleted until
				// it is brought back below, and the blocks take its new id. The next save stores it.
				TBoldIDTranslationList madeAgain = new TBoldIDTranslationList();
				for (int i = 0; i < ids.Count; i++)
					if (System.Locators[ids.get_ObjectIds(i)] == null)
					{
						TBoldObject made = TBoldObject.CreateByTypeInfo(System.BoldSystemTypeInfo.TopSortedClasses[ids.get_ObjectIds(i).TopSortedIndex], System, true);
						made.CreateLoopBackObject();
						made.DirectSetExistenceState(TBoldExistenceState.besDeleted);
						System.ExtentHandler.ObjectDeleted(made.AsIObject());
						madeAgain.AddTranslation(ids.get_ObjectIds(i), made.BoldObjectLocator.BoldObjectID);
					}
				ApplytranslationList(madeAgain);
				ids = new TBoldObjectIdList();
				block.fValueSpace.AllObjectIds(ids, false);
				for (int i = 0; i < ids.Count; i++)
				{
					TBoldObject boldObject = System.Locators.GetObjectByID(ids.get_ObjectIds(i));
					TBoldFreeStandingObjectContents values = block.fValueSpace.GetFSObjectContentsByObjectId(ids.get_ObjectIds(i));
					TBoldFreeStandingObjectContents replaced = opposite.fValueSpace.GetEnsuredFSObjectContentsByObjectId(ids.get_ObjectIds(i));
					replaced.BoldExistenceState = boldObject.BoldExistenceState;
					// An object made in the block goes again with its links; the opposite block keeps its members to make it again.
					if (values.BoldExistenceState == TBoldExistenceState.besNotCreated && !boldObject.BoldObjectIsDeleted)
					{
						for (int m = 0; m < boldObject.BoldMemberCount; m++)
							if (boldObject.get_BoldMemberAssigned(m) && boldObject.get_BoldMembers(m).StoreInUndo())
							{
								IBoldValue current = boldObject.get_BoldMembers(m)[TBoldDomainElementProxyMode.bdepContents];
								replaced.EnsureMemberByType(m, current.BoxedType).AssignContent(current);
							}
						boldObject.Delete();
						continue;
					}
					// A deleted object comes back (or goes again) with its place in its class's extent.
					if (values.BoldExistenceState != boldObject.BoldExistenceState && values.BoldExistenceState != TBoldExistenceState.besNotCreated)
					{
						boldObject.DirectSetExistenceState(values.BoldExistenceState);
						if (values.BoldExistenceState == TBoldExistenceState.besExisting)
							System.ExtentHandler.ObjectCreated(boldObject.AsIObject());
						else
							System.ExtentHandler.ObjectDeleted(boldObject.AsIObject());
					}
					for (int m = 0; m < values.BoldMemberCount; m++)
						if (values[m] != null)
						{
							TBoldMember member = boldObject.get_BoldMembers(m);
							IBoldValue current = member[TBoldDomainElementProxyMode.bdepContents];
							replaced.EnsureMemberByType(m, current.BoxedType).AssignContent(current);
							member[TBoldDomainElementProxyMode.bdepUnDo].AssignContent(values[m]);
							if (member.BoldDirty)
								System.MakeObjectDirty(boldObject);
						}
				}
			}
			finally
			{
				fUndoState = TBoldUndoState.busNormal;
			}
			List.Remove(block);
			return opposite;
		}

		public void ClearAllUndoBlocks()
		{
			fUndoList.Clear();
			fRedoList.Clear();
		}

		public void StartTransaction() { System.StartTransaction(TBoldSystemTransactionMode.stmNormal); }
		public void CommitTransaction() { System.CommitTransaction(TBoldSystemTransactionMode.stmNormal); }
		public void RollbackTransaction() { System.RollbackTransaction(TBoldSystemTransactionMode.stmNormal); }
	}

	/// <summary>A named block of undo (or redo): the values its members are to get back, by object.</summary>
	public class TBoldUndoBlock : IUndoBlock
	{
		internal string fName;
		internal TBoldFreeStandingValueSpace fValueSpace = new TBoldFreeStandingValueSpace();

		public TBoldUndoBlock(string Name) { fName = Name; }

		public string Name { get { return fName; } }

		public bool ContainsChanges
		{
			get
			{
				TBoldObjectIdList ids = new TBoldObjectIdList();
				fValueSpace.AllObjectIds(ids, false);
				return ids.Count > 0;
			}
		}
	}

	/// <summary>The undo or the redo blocks, the newest last.</summary>
	public class TBoldUndoBlockList : ArrayList, IUndoBlockList
	{
		internal TBoldUndoBlock Top { get { return Count > 0 ? (TBoldUndoBlock)this[Count - 1] : null; } }

		public int IndexOf(string BlockName)
		{
			for (int i = 0; i < Count; i++)
				if (((TBoldUndoBlock)this[i]).Name == BlockName)
					return i;
			return -1;
		}

		public IUndoBlock get_ItemsByName(string Name)
		{
			int index = IndexOf(Name);
			return index != -1 ? (IUndoBlock)this[index] : null;
		}

		public void RenameBlock(string OldName, string NewName) { ((TBoldUndoBlock)get_ItemsByName(OldName)).fName = NewName; }

		public bool RemoveBlock(string BlockName)
		{
			int index = IndexOf(BlockName);
			if (index != -1)
				RemoveAt(index);
			return index != -1;
		}

		public void MoveToTop(string BlockName) { MoveBlock(IndexOf(BlockName), Count - 1); }
		public bool CanMoveBlock(int CurIndex, int NewIndex) { return CurIndex >= 0 && CurIndex < Count && NewIndex >= 0 && NewIndex < Count; }

		public void MoveBlock(int CurIndex, int NewIndex)
		{
			object block = this[CurIndex];
			RemoveAt(CurIndex);
			Insert(NewIndex, block);
		}

		/// <summary>The source block's values join the destination's where the destination has none of its own.</summary>
		public void MergeBlocks(string DestinationBlockName, string SourceBlockName)
		{
			TBoldUndoBlock destination = (TBoldUndoBlock)get_ItemsByName(DestinationBlockName);
			TBoldUndoBlock source = (TBoldUndoBlock)get_ItemsByName(SourceBlockName);
			TBoldObjectIdList ids = new TBoldObjectIdList();
			source.fValueSpace.AllObjectIds(ids, false);
			for (int i = 0; i < ids.Count; i++)
			{
				TBoldFreeStandingObjectContents values = source.fValueSpace.GetFSObjectContentsByObjectId(ids.get_ObjectIds(i));
				TBoldFreeStandingObjectContents into = destination.fValueSpace.GetEnsuredFSObjectContentsByObjectId(ids.get_ObjectIds(i));
				for (int m = 0; m < values.BoldMemberCount; m++)
					if (values[m] != null && into[m] == null)
						into.EnsureMemberByType(m, values[m].BoxedType).AssignContent(values[m]);
			}
			Remove(source);
		}

		IUndoBlock IUndoBlockList.this[int index] { get { return (IUndoBlock)this[index]; } }
		IUndoBlock IUndoBlockList.this[string name] { get { return get_ItemsByName(name); } }
		IUndoBlock IUndoBlockList.TopBlock { get { return Top; } }
	}
}
