using Elrevia.Eco.Internal.BoldHashIndexes;
using Elrevia.Eco.Internal.BoldIndexableList;

namespace Elrevia.Eco.Internal.BoldPMapperLists
{
	internal class TBoldPersistenceMapperDescriptorNameIndex : TBoldStringHashIndex
	{
		protected internal override string ItemAsKeyString(object Item) => ((TBoldPersistenceMapperDescriptor)Item).Name;
	}

	/// <summary>
	/// The mappers installed in the environment, found by name without regard to case.
	/// </summary>
	public class TBoldPersistenceMapperDescriptorList : TBoldIndexableList
	{
		readonly int nameIndexIndex;

		public TBoldPersistenceMapperDescriptorList()
		{
			nameIndexIndex = AddIndex(new TBoldPersistenceMapperDescriptorNameIndex());
		}

		public TBoldPersistenceMapperDescriptor this[string Name] =>
			((TBoldStringHashIndex)base[nameIndexIndex]).FindByString(Name) as TBoldPersistenceMapperDescriptor;
	}

	/// <summary>
	/// The registries of the mappers for whole models, for classes and for members.
	/// </summary>
	public class Unit
	{
		static readonly TBoldPersistenceMapperDescriptorList systemPersistenceMappers = new TBoldPersistenceMapperDescriptorList();
		static readonly TBoldPersistenceMapperDescriptorList objectPersistenceMappers = new TBoldPersistenceMapperDescriptorList();

		public static TBoldPersistenceMapperDescriptorList BoldSystemPersistenceMappers() => systemPersistenceMappers;
		public static TBoldPersistenceMapperDescriptorList BoldObjectPersistenceMappers() => objectPersistenceMappers;

		static readonly TBoldPersistenceMapperDescriptorList memberPersistenceMappers = new TBoldPersistenceMapperDescriptorList();

		/// <summary>The mappers for members (the link mappers) installed in the environment.</summary>
		public static TBoldPersistenceMapperDescriptorList BoldMemberPersistenceMappers() => memberPersistenceMappers;
	}
}
