using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldValueInterfaces;

namespace Elrevia.Eco.Internal.BoldValueSpaceInterfaces
{
	/// <summary>The unit's initialization, which the units that use it start first, and its routines.</summary>
	public class Unit
	{
		/// <summary>
		/// Copies the given objects (their existence and persistence state) and their given members (all when
		/// MemberIdList is null) from Source to Destination, which makes the objects it has not got. A member that
		/// the source has not got, or whose state is in PersistenceStatesToIgnore, is left as it is; with
		/// IgnorePersistenceState the content is copied alone, else the member's state comes along.
		/// Written from its callers, the persistence controllers' fetch and update.
		/// </summary>
		public static void BoldApplyPartialValueSpace(IBoldValueSpace Destination, IBoldValueSpace Source, TBoldObjectIdList ObjectIdList, TBoldMemberIdList MemberIdList, bool IgnorePersistenceState, TBoldValuePersistenceStateSet PersistenceStatesToIgnore)
		{
			for (int i = 0; i < ObjectIdList.Count; i++)
			{
				TBoldObjectId id = ObjectIdList.get_ObjectIds(i);
				IBoldObjectContents source = Source.get_ObjectContentsByObjectId(id);
				if (source == null)
					continue;
				IBoldObjectContents destination = Destination.get_EnsuredObjectContentsByObjectId(id);
				destination.BoldExistenceState = source.BoldExistenceState;
				destination.BoldPersistenceState = source.BoldPersistenceState;
				destination.TimeStamp = source.TimeStamp;
				int count = MemberIdList == null ? source.BoldMemberCount : MemberIdList.Count;
				for (int m = 0; m < count; m++)
				{
					int index = MemberIdList == null ? m : MemberIdList.get_MemberIds(m).MemberIndex;
					IBoldValue value = index < source.BoldMemberCount ? source[index] : null;
					if (value == null || (PersistenceStatesToIgnore & (TBoldValuePersistenceStateSet)(1 << (int)value.BoldPersistenceState)) != 0)
						continue;
					IBoldValue target = destination.EnsureMemberByType(index, value.BoxedType);
					if (IgnorePersistenceState)
						target.BoxedContent = value.BoxedContent;
					else
						target.AssignContent(value);
				}
			}
		}
	}
}
