/*
 * Defines the contracts for undo. A named block reports its value space and whether it contains
 * changes. A handler undoes or redoes the latest or a named block and sets checkpoints. A list of
 * blocks can be indexed, moved, merged, renamed and removed.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;

namespace Elrevia.Eco.Internal.BoldUndoInterfaces
{
    #region Interfaces
    public interface IBoldUndoBlock
    {
        /// <summary>
        /// Browsable(false) keeps these properties out of design-time property grids.
        /// </summary>
        [Browsable(false)]
        string Name { get; }
        [Browsable(false)]
        IBoldValueSpace ValueSpace { get; }
        [Browsable(false)]
        bool ContainsChanges { get; }
    }

    public interface IBoldUndoHandler
    {
        string GetUniqueBlockName(string SuggestedName);
        bool CanUndoBlock(string BlockName);
        bool CanRedoBlock(string BlockName);
        void UndoLatest();
        void RedoLatest();
        void UndoBlock(string BlockName);
        void RedoBlock(string BlockName);
        void SetNamedCheckPoint(string CheckPointName);
        void SetCheckPoint();
        void ClearAllUndoBlocks();
        [Browsable(false)]
        IBoldUndoList UndoList { get; }
        [Browsable(false)]
        IBoldUndoList RedoList { get; }
    }

    public interface IBoldUndoList
    {
        int IndexOf(string BlockName);
        bool CanMoveBlock(int CurIndex, int NewIndex);
        void MergeBlocks(string DestinationBlockName, string SourceBlockName);
        void MoveToTop(string BlockName);
        void MoveBlock(int CurIndex, int NewIndex);
        void RenameBlock(string OldName, string NewName);
        bool RemoveBlock(string BlockName);
        [Browsable(false)]
        int Count { get; }
        /// <summary>
        /// IndexerName makes the indexer appear as Items to other .NET languages. get_ItemsByName
        /// is an ordinary method that looks a block up by name rather than by position.
        /// </summary>
        [IndexerName("Items")]
        [Browsable(false)]
        IBoldUndoBlock this[int Index] { get; }
        IBoldUndoBlock get_ItemsByName(string Name);
        [Browsable(false)]
        IBoldUndoBlock TopBlock { get; }
    }
    #endregion
}
