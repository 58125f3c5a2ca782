using Elrevia.Delphi;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldValueInterfaces;

namespace Elrevia.Eco.Internal.BoldValueSpaceInterfaces
{
    #region Enums
    /// <summary>
    /// besNotCreated is 0 and is the default value.
    /// </summary>
    public enum TBoldExistenceState : byte
    {
        besNotCreated,
        besExisting,
        besDeleted
    }
    #endregion

    #region Interfaces
    public interface IBoldObjectContents
    {
        TBoldExistenceState BoldExistenceState { get; set; }
        TBoldValuePersistenceState BoldPersistenceState { get; set; }
        int BoldMemberCount { get; }
        [System.Runtime.CompilerServices.IndexerName("ValueByIndex")]
        IBoldValue this[int I] { get; }

        /// <summary>
        /// Returns the member at Index; BoxedType gives the type to use for it.
        /// </summary>
        IBoldValue EnsureMemberByType(int Index, System.Type BoxedType);
    }

    public interface IBoldValueSpace
    {
        /// <summary>
        /// Fills resultList with object ids; OnlyLoaded limits the ids to loaded objects.
        /// </summary>
        void AllObjectIds(TBoldObjectIdList resultList, bool OnlyLoaded);
        void ApplytranslationList(TBoldIDTranslationList IdTranslationList);
        /// <summary>
        /// IgnorePersistenceState controls whether each value's persistence state is taken into
        /// account when the values are applied.
        /// </summary>
        void ApplyValueSpace(IBoldValueSpace ValueSpace, bool IgnorePersistenceState);
        void EnsureObjectContents(TBoldObjectId ObjectId);
        void EnsureObjectId(TBoldObjectId ObjectId);
        void ExactifyIDs(TBoldIDTranslationList TranslationList);
        IBoldObjectContents get_ObjectContentsByObjectId(TBoldObjectId ObjectId);
        IBoldObjectContents get_EnsuredObjectContentsByObjectId(TBoldObjectId ObjectId);
    }
    #endregion
}
