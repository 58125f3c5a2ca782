using Elrevia.Eco.Persistence;
using Elrevia.Eco.Internal.BoldCondition;
using Elrevia.Eco.Internal.BoldSQLCondition;

// Runtime packages always have to have initialization sections to be loaded.
namespace Elrevia.Eco.Internal.BoldSQLCondition
{
  /// <summary>
  /// like the old initialization section
  /// </summary>
  public class TBoldSqlConditionXMLStreamersInitialization
  {
    /// <summary>
    /// The old runtime initialization section
    /// </summary>
    public TBoldSqlConditionXMLStreamersInitialization()
    {
    }
  }
  /// <summary>
  /// This is a TBoldConditionXMLStreamer for TBoldSQLCondition. <BR/>
  /// Handles serialization/deserialization of objects of type TBoldSQLCondition to/from XML.<BR/>
  /// <BR/>
  /// This XMLStreamer is automatically created by the TBoldConditionXMLStreamer-type declared in TBoldSQLCondition,
  /// and does not have to be manually created for any reason.
  /// </summary>
  public class TBoldXMLSQLConditionStreamer : TBoldXMLConditionWithClassStreamer
  {
  }

  /// <summary>
  /// A TBoldSQLCondition is an TBoldCondition providing persistence-specific context for persistence-specific Conditions (e.g. TBoldSQLConditions)
  /// </summary>
  public class TBoldSQLCondition : TBoldConditionWithClass
  {
  }

}
