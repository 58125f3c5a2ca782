using Elrevia.Eco.Internal.BoldIndexableList;

namespace Elrevia.Eco.Internal.BoldPMapperLists
{
  /// <summary>
  /// Description of a global persistence mapper (one that is registered into the environment)
  /// </summary>
  public class TBoldPersistenceMapperDescriptor
  {
    public readonly string Name;

    /// <summary>
    /// Create a new mapper description for use when install mappers
    /// </summary>
    public TBoldPersistenceMapperDescriptor(string name)
    {
      Name = name;
    }
  }

  /// <summary>
  /// Description of a member persistence mapper
  /// </summary>
  public abstract class TBoldMemberPersistenceMapperDescriptor : TBoldPersistenceMapperDescriptor
  {
    /// <summary>
    /// Abstract: only concrete member mapper descriptors can be created.
    /// </summary>
    public TBoldMemberPersistenceMapperDescriptor(string Name)
      : base(Name)
    {
    }
  }

  /// <summary>
  /// A list of TBoldPersistenceMapperDescriptor
  /// </summary>
  public class TBoldMemberPersistenceMapperDescriptorList : TBoldIndexableList
  {
  }
}
