/*
 * Defines persistence states as positions and as a flags set, and declares a value whose content
 * is exchanged as an object along with its type.
 */
using Elrevia.Delphi;
using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;

namespace Elrevia.Eco.Internal.BoldValueInterfaces
{

    public enum TBoldValuePersistenceState : byte
    {
        bvpsCurrent,
        bvpsModified,
        bvpsInvalid,
        bvpsTransient
    }

    [System.Serializable]
    [Elrevia.Delphi.System.TSetElementType(typeof(TBoldValuePersistenceState))]
    [System.Flags]
    public enum TBoldValuePersistenceStateSet : byte
    {
        /// <summary>
        /// Each flag is 1 shifted by the position of the matching state, so bvpsModified (position
        /// 1) is 2, and current plus modified is 3.
        /// </summary>
        bvpsCurrent = 1,
        bvpsModified = 2,
        bvpsInvalid = 4,
        bvpsTransient = 8
    }

    public interface IBoldValue
    {
        object BoxedContent { get; set; }
        System.Type BoxedType { get; }
        TBoldValuePersistenceState BoldPersistenceState { get; set; }

        void AssignContent(IBoldValue Source);
    }

}
